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

        public string DatosTemporalPinPad(string Parm03)
        {
            string DescripcionResul = string.Empty;
            try
            {
                this.SerialTerminal = Parm03.Substring(0, 11).Replace("-", "");
                this.VersionSistemaOp = Parm03.Substring(11, 8);
                this.VersionAplicacion = Parm03.Substring(19, 6);
                this.VersionKernel = Parm03.Substring(25, 7);
                this.MarcaTerminal = Parm03.Substring(32, 1);
                this.ModeloTerminal = Parm03.Substring(33, 2);

                DescripcionResul = "00";
            }
            catch (ArgumentOutOfRangeException)
            {   DescripcionResul = "03";   }

            return DescripcionResul;
        }
    }
}
