/*
 * Holds the per-command settings for pinpad requests: tipoOperacion builds a fixed table of
 * entries keyed by command code, looks up the entry for the given code and copies its Condicion,
 * Datos, Espera, MismoPuerto and EsperaAdicional values onto the current instance. Seguir reports
 * whether the lookup succeeded. The same class serves both as the table rows and as the holder of
 * the chosen settings. Callers must call tipoOperacion with a code before reading the copied
 * properties, and must check Seguir first.
 */
using System;
using System.Collections.Generic;

namespace MerchantPOS.Generalidades_PinPad
{
    internal class ControlOperaciones
    {
        /// <summary>
        /// Set only on the table rows; tipoOperacion never copies it, so on the instance the caller
        /// holds it stays null.
        /// </summary>
        public string IdControl { get; set; }

        /// <summary>
        /// Nothing sets this until tipoOperacion runs, so it starts false; it becomes true only
        /// after a successful lookup.
        /// </summary>
        public bool Seguir { get; set; }

        public bool Condicion { get; set; }

        public int Datos { get; set; }

        public int Espera { get; set; }

        public bool MismoPuerto { get; set; }

        public bool EsperaAdicional { get; set; }

        /// <summary>
        /// Seguir, MismoPuerto and EsperaAdicional are left at their default false. This
        /// constructor also runs for every table row, just before that row's initializer overrides
        /// the values.
        /// </summary>
        public ControlOperaciones()
        {
            Condicion = false;
            Datos = 0;
            Espera = 0;
        }


        /// <summary>
        /// The result is reported only through this instance's properties; the method returns
        /// nothing and throws nothing for an unknown code.
        /// </summary>
        internal void tipoOperacion(String operacion) {

            // The table is rebuilt on every call and has 28 entries with unique IdControl values,
            // so Find can match at most one. Codes are case-sensitive as written, including the
            // lowercase "aid".
            var conjunto = new List<ControlOperaciones>
            {
                new ControlOperaciones { IdControl = "E01", Condicion = true, Datos = 8, Espera = 5500, MismoPuerto = false, EsperaAdicional = true },
                new ControlOperaciones { IdControl = "E02", Condicion = true, Datos = 300, Espera = 2500, MismoPuerto = true, EsperaAdicional = true },
                new ControlOperaciones { IdControl = "E03", Condicion = true, Datos = 80, Espera = 2000, MismoPuerto = true, EsperaAdicional = true },
                new ControlOperaciones { IdControl = "E0B", Condicion = true, Datos = 8, Espera = 4200, MismoPuerto = false, EsperaAdicional = true },
                new ControlOperaciones { IdControl = "E06", Condicion = true, Datos = 8, Espera = 2200, MismoPuerto = false, EsperaAdicional = false },
                new ControlOperaciones { IdControl = "E07", Condicion = true, Datos = 8, Espera = 1300, MismoPuerto = false, EsperaAdicional = false },
                new ControlOperaciones { IdControl = "V04", Condicion = true, Datos = 7, Espera = 900, MismoPuerto = false, EsperaAdicional = false },
                new ControlOperaciones { IdControl = "V06", Condicion = true, Datos = 40, Espera = 1350, MismoPuerto = false, EsperaAdicional = false },
                new ControlOperaciones { IdControl = "V08", Condicion = false, Datos = 1, Espera = 900, MismoPuerto = true, EsperaAdicional = false },
                new ControlOperaciones { IdControl = "V11", Condicion = false, Datos = 0, Espera = 300, MismoPuerto = false, EsperaAdicional = false },
                new ControlOperaciones { IdControl = "Z1", Condicion = false, Datos = 0, Espera = 300, MismoPuerto = true, EsperaAdicional = false },
                new ControlOperaciones { IdControl = "Z2", Condicion = false, Datos = 0, Espera = 300, MismoPuerto = true, EsperaAdicional = false },
                new ControlOperaciones { IdControl = "Z3", Condicion = false, Datos = 0, Espera = 1000, MismoPuerto = true, EsperaAdicional = false },
                new ControlOperaciones { IdControl = "Z8", Condicion = false, Datos = 0, Espera = 600, MismoPuerto = false, EsperaAdicional = false },
                new ControlOperaciones { IdControl = "Z62", Condicion = true, Datos = 1, Espera = 2000, MismoPuerto = true, EsperaAdicional = true },
                new ControlOperaciones { IdControl = "Z90", Condicion = true, Datos = 8, Espera = 2000, MismoPuerto = false, EsperaAdicional = true },
                new ControlOperaciones { IdControl = "aid", Condicion = true, Datos = 9, Espera = 2000, MismoPuerto = false, EsperaAdicional = false },
                new ControlOperaciones { IdControl = "CF0", Condicion = true, Datos = 32, Espera = 3100, MismoPuerto = false, EsperaAdicional = false },
                new ControlOperaciones { IdControl = "CF1", Condicion = true, Datos = 40, Espera = 1350, MismoPuerto = false, EsperaAdicional = false },
                new ControlOperaciones { IdControl = "DSP", Condicion = false, Datos = 0, Espera = 1000, MismoPuerto = true, EsperaAdicional = false },
                new ControlOperaciones { IdControl = "IC0", Condicion = true, Datos = 9, Espera = 5500, MismoPuerto = false, EsperaAdicional = true },
                new ControlOperaciones { IdControl = "IC1", Condicion = true, Datos = 90, Espera = 2800, MismoPuerto = true, EsperaAdicional = true },
                new ControlOperaciones { IdControl = "ICA", Condicion = true, Datos = 8, Espera = 7500, MismoPuerto = false, EsperaAdicional = true },
                new ControlOperaciones { IdControl = "ICB", Condicion = true, Datos = 9, Espera = 7500, MismoPuerto = true, EsperaAdicional = true },
                new ControlOperaciones { IdControl = "KEY", Condicion = true, Datos = 9, Espera = 3000, MismoPuerto = false, EsperaAdicional = false },
                new ControlOperaciones { IdControl = "LWK", Condicion = true, Datos = 9, Espera = 1750, MismoPuerto = false, EsperaAdicional = false },
                new ControlOperaciones { IdControl = "PIN", Condicion = true, Datos = 15, Espera = 2500, MismoPuerto = true, EsperaAdicional = false },
                new ControlOperaciones { IdControl = "RMV", Condicion = true, Datos = 9, Espera = 1500, MismoPuerto = true, EsperaAdicional = false }
            };


            // string.Equals here is an ordinal, case-sensitive comparison, so "e01" finds nothing.
            // A null operacion also matches no row, because Equals(null) returns false.
            ControlOperaciones control = conjunto.Find(c => c.IdControl.Equals(operacion));
            // On a miss only Seguir changes. Condicion, Datos, Espera and the flags keep whatever
            // an earlier call or the constructor left in them.
            if (control == null)
            {
                Seguir = false;
                return;
            }

            // Example: tipoOperacion("E02") copies Condicion true, Datos 300, Espera 2500,
            // MismoPuerto true and EsperaAdicional true, then sets Seguir true.
            Condicion = control.Condicion;
            Datos = control.Datos;
            Espera = control.Espera;
            MismoPuerto = control.MismoPuerto;
            EsperaAdicional = control.EsperaAdicional;
            Seguir = true;
        }
    }
}
