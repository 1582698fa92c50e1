/*
 * Translates a pin pad key code into a Spanish description of the key pressed. Each call builds a
 * fresh list of TeclaPresionada entries and returns the description whose code matches exactly, or
 * null when none does.
 */
using System.Collections.Generic;
using System.Linq;

namespace MerchantPOS.Verifone.Vx820
{
    public class TeclaPresionada
    {
        /// <summary>
        /// Two-character code as the device reports it; the codes are not the key digits.
        /// </summary>
        public string CodigoTeclado { get; set; }
        public string DescripcionTeclado { get; set; }

        /// <summary>
        /// The codes are not in key order: "05" is key 4, "09" is key 7, "14" is key 0, "13" is
        /// "*", and "0&amp;" and "0?" are CLEAR and CANCELAR. Unmatched codes such as "04" or "12",
        /// and null, return null instead of throwing.
        /// </summary>
        public string teclaPresionada(string codigoTecla)
        {

            var a = new List<TeclaPresionada>{
                    new TeclaPresionada{CodigoTeclado = "01",DescripcionTeclado = "Pulso el boton 1"},
                    new TeclaPresionada{CodigoTeclado = "02",DescripcionTeclado = "Pulso el boton 2"},
                    new TeclaPresionada{CodigoTeclado = "03",DescripcionTeclado = "Pulso el boton 3"},
                    new TeclaPresionada{CodigoTeclado = "05",DescripcionTeclado = "Pulso el boton 4"},
                    new TeclaPresionada{CodigoTeclado = "06",DescripcionTeclado = "Pulso el boton 5"},
                    new TeclaPresionada{CodigoTeclado = "07",DescripcionTeclado = "Pulso el boton 6"},
                    new TeclaPresionada{CodigoTeclado = "09",DescripcionTeclado = "Pulso el boton 7"},
                    new TeclaPresionada{CodigoTeclado = "10",DescripcionTeclado = "Pulso el boton 8"},
                    new TeclaPresionada{CodigoTeclado = "11",DescripcionTeclado = "Pulso el boton 9"},
                    new TeclaPresionada{CodigoTeclado = "14",DescripcionTeclado = "Pulso el boton 0"},
                    new TeclaPresionada{CodigoTeclado = "15",DescripcionTeclado = "Pulso el boton ENTER"},
                    new TeclaPresionada{CodigoTeclado = "0&",DescripcionTeclado = "Pulso el boton CLEAR"},
                    new TeclaPresionada{CodigoTeclado = "16",DescripcionTeclado = "Pulso el boton Barra Espaciadora"},
                    new TeclaPresionada{CodigoTeclado = "17",DescripcionTeclado = "Pulso el boton A"},
                    new TeclaPresionada{CodigoTeclado = "18",DescripcionTeclado = "Pulso el boton B"},
                    new TeclaPresionada{CodigoTeclado = "19",DescripcionTeclado = "Pulso el boton C"},
                    new TeclaPresionada{CodigoTeclado = "20",DescripcionTeclado = "Pulso el boton D"},
                    new TeclaPresionada{CodigoTeclado = "21",DescripcionTeclado = "Pulso el boton F1"},
                    new TeclaPresionada{CodigoTeclado = "22",DescripcionTeclado = "Pulso el boton F2"},
                    new TeclaPresionada{CodigoTeclado = "23",DescripcionTeclado = "Pulso el boton F3"},
                    new TeclaPresionada{CodigoTeclado = "24",DescripcionTeclado = "Pulso el boton F4"},
                    new TeclaPresionada{CodigoTeclado = "13",DescripcionTeclado = "Pulso el boton *"},
                    new TeclaPresionada{CodigoTeclado = "25",DescripcionTeclado = "Pulso el boton #"},
                    new TeclaPresionada{CodigoTeclado = "0?",DescripcionTeclado = "Pulso el boton CANCELAR"},
                   };
            // SingleOrDefault would throw on a duplicate code, but each code in the list appears
            // once, so it gives one entry or null, and ?. turns null into a null description.
            return a.Where(u => u.CodigoTeclado.Equals(codigoTecla)).SingleOrDefault()?.DescripcionTeclado;
        }
    }
}
