namespace MerchantPOS.Verifone.Vx820
{
    internal class PinBlockData
    {
        public string OpcionesTeclado { get; set; }
        public string LongitudPin { get; set; }
        public string FormatoEncripcion { get; set; }
        public string longitudPIN { get; set; }
        public string parametroPIN { get; set; }
        public string PinBlock { get; set; }

        internal string ObtienePinblock(string parm01, char parm02)
        {
            string pinBlock =string.Empty;
            switch (parm02)
            {
                case 'B':
                    this.OpcionesTeclado = parm01.Substring(0, 1);
                    this.LongitudPin = parm01.Substring(1, 2);
                    this.FormatoEncripcion = parm01.Substring(3, 2);
                    pinBlock = parm01.Substring(5, 16);
                    break;

                case 'C':
                    this.longitudPIN = parm01.Substring(0, 2);
                    this.parametroPIN = parm01.Substring(2, 2);
                    pinBlock = parm01.Substring(4, 16);
                    break;

                default:
                    pinBlock = "0".PadLeft(16, '0');
                    break;
            }
            return pinBlock;
        }
    }

}
