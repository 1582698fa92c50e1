using System.Collections.Generic;
using System.Linq;
using MerchantPOS.Verifone.Vx820;

namespace MerchantPOS.Modo_Captura
{
    /// <summary>
    /// Tabla de esquemas de tarjeta: aplicaciones EMV (AID) por RID, tipo de tarjeta, versión de la aplicación,
    /// códigos de acción del terminal (TAC) y rangos de BIN para las lecturas por banda.
    /// </summary>
    public class EsquemaTarjeta
    {
        public string Producto { get; set; }
        public string Tipo { get; set; }
        public bool Existe { get; set; }
        public string VersionApl { get; set; }
        public List<string> ciclos { get; set; }
        public string Tdefault { get; set; }
        public string Tdenial { get; set; }
        public string Tonline { get; set; }

        //AID, producto, tipo, versión de la aplicación, TAC default, TAC denial, TAC online
        private static readonly List<string[]> aplicaciones = new List<string[]>
        {
            new[] { "A0000000031010", "VISA", "CREDITO", "008C", "DC4000A800", "0010000000", "DC4004F800" },
            new[] { "A0000000032010", "VISA ELECTRON", "DEBITO", "008C", "DC4000A800", "0010000000", "DC4004F800" },
            new[] { "A0000000041010", "MASTERCARD", "CREDITO", "0002", "FE50BCA000", "0000000000", "FE50BCF800" },
            new[] { "A0000000043060", "MAESTRO", "DEBITO", "0002", "FE50BCA000", "0000800000", "FE50BCF800" },
            new[] { "A00000002501", "AMEX", "CREDITO", "0001", "DC50FC9800", "0010000000", "DE00FC9800" }
        };

        /// <summary>
        /// BIN ranges used for band reads. They do not overlap, so the first match is the only
        /// match. Example: BIN 222100 gives MASTERCARD CREDITO, and 505000 gives MAESTRO DEBITO.
        /// </summary>
        private static readonly List<serieFranquicia> series = new List<serieFranquicia>
        {
            new serieFranquicia { serieInicial = 400000, serieFinal = 499999, tipoTarjeta = "CREDITO", Descripcion = "VISA" },
            new serieFranquicia { serieInicial = 510000, serieFinal = 559999, tipoTarjeta = "CREDITO", Descripcion = "MASTERCARD" },
            new serieFranquicia { serieInicial = 222100, serieFinal = 272099, tipoTarjeta = "CREDITO", Descripcion = "MASTERCARD" },
            new serieFranquicia { serieInicial = 340000, serieFinal = 349999, tipoTarjeta = "CREDITO", Descripcion = "AMEX" },
            new serieFranquicia { serieInicial = 370000, serieFinal = 379999, tipoTarjeta = "CREDITO", Descripcion = "AMEX" },
            new serieFranquicia { serieInicial = 500000, serieFinal = 509999, tipoTarjeta = "DEBITO", Descripcion = "MAESTRO" },
            new serieFranquicia { serieInicial = 560000, serieFinal = 699999, tipoTarjeta = "DEBITO", Descripcion = "MAESTRO" }
        };

        /// <summary>
        /// Identifica la aplicación por su AID, o por su RID (primera aplicación del RID)
        /// </summary>
        public void IdentificadorTarjeta(string __identificador)
        {
            // The RID is the first 10 hex chars (5 bytes) of the AID, and shorter input throws.
            // Example: "A0000000043060" gives RID "A000000004", so ciclos holds both the
            // Mastercard and the Maestro AIDs.
            string __rid = __identificador.Substring(0, 10);
            ciclos = aplicaciones.Where(a => a[0].StartsWith(__rid)).Select(a => a[0]).ToList();
            // A bare 10-char RID takes the first table row of that RID (MASTERCARD for
            // "A000000004"), so row order matters. A full AID needs an exact match.
            string[] __aplicacion = aplicaciones.FirstOrDefault(a => __identificador.Length == 10 ? a[0].StartsWith(__rid) : a[0] == __identificador);
            Existe = __aplicacion != null;
            // On a miss, Producto, Tipo and VersionApl keep the values from the previous lookup on
            // this instance.
            if (Existe)
            {
                Producto = __aplicacion[1];
                Tipo = __aplicacion[2];
                VersionApl = __aplicacion[3];
            }
        }

        /// <summary>
        /// Identifica el tipo y el producto de la tarjeta por el rango de su BIN
        /// </summary>
        public void IdentificadorEmisor(int __bin)
        {
            // The ranges are 6 digits, so __bin must be a 6-digit BIN; a shorter prefix matches
            // nothing and leaves Producto and Tipo unchanged.
            serieFranquicia __serie = series.FirstOrDefault(s => __bin >= s.serieInicial && __bin <= s.serieFinal);
            Existe = __serie != null;
            if (Existe)
            {
                Producto = __serie.Descripcion;
                Tipo = __serie.tipoTarjeta;
            }
        }

        /// <summary>
        /// Códigos de acción del terminal del producto
        /// </summary>
        public void AccionTerminal(string __producto)
        {
            // Looks the product up by name (column 1, e.g. "VISA"), not by AID. An unknown name
            // leaves the previous TAC values in place.
            string[] __aplicacion = aplicaciones.FirstOrDefault(a => a[1] == __producto);
            if (__aplicacion != null)
            {
                Tdefault = __aplicacion[4];
                Tdenial = __aplicacion[5];
                Tonline = __aplicacion[6];
            }
        }
    }
}
