/*
 * Parses a fixed-width pin pad identity string into serial, system, application and kernel
 * versions, brand and model, and returns "00" on success or "03" when the string is too short.
 */
using System;

namespace MerchantPOS.Verifone.Vx820
{
    public class DatosTerminal
    {
        public string SerialTerminal { get; set; }
        public string VersionSistemaOp { get; set; }
        public string VersionAplicacion { get; set; }
        public string VersionKernel { get; set; }
        public string MarcaTerminal { get; set; }
        public string ModeloTerminal { get; set; }

        public string DatosTemporalPinPad(string datosPinPad)
        {
            string DescripcionResul = string.Empty;
            try
            {
                // Offsets 0–10, 11–18, 19–24, 25–31, 32 and 33–34 are read, so at least 35
                // characters are needed; hyphens are removed from the serial only.
                this.SerialTerminal = datosPinPad.Substring(0, 11).Replace("-", "");
                this.VersionSistemaOp = datosPinPad.Substring(11, 8);
                this.VersionAplicacion = datosPinPad.Substring(19, 6);
                this.VersionKernel = datosPinPad.Substring(25, 7);
                this.MarcaTerminal = datosPinPad.Substring(32, 1);
                this.ModeloTerminal = datosPinPad.Substring(33, 2);

                DescripcionResul = "00";
            }
            catch (ArgumentOutOfRangeException)
            {   DescripcionResul = "03";   }

            // On "03", properties assigned before the failing Substring keep their new values;
            // null input throws NullReferenceException, which is not caught here.
            return DescripcionResul;
        }
    }
}
