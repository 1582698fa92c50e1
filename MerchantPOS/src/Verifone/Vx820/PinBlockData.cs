/*
 * Cuts a 16-character PIN block out of a pin pad payload whose layout depends on the read mode,
 * and stores the header fields it passes over in properties.
 */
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

        internal string ObtienePinblock(string datos, char lectura)
        {
            string pinBlock =string.Empty;
            switch (lectura)
            {
                // Band layout: 1-character keyboard option, 2-character PIN length, 2-character
                // format, then the block at offset 5; at least 21 characters are needed.
                case 'B':
                    this.OpcionesTeclado = datos.Substring(0, 1);
                    this.LongitudPin = datos.Substring(1, 2);
                    this.FormatoEncripcion = datos.Substring(3, 2);
                    pinBlock = datos.Substring(5, 16);
                    break;

                // Chip layout: 2-character length, 2-character parameter, then the block at offset
                // 4; at least 20 characters are needed.
                case 'C':
                    this.longitudPIN = datos.Substring(0, 2);
                    this.parametroPIN = datos.Substring(2, 2);
                    pinBlock = datos.Substring(4, 16);
                    break;

                default:
                    // Any other mode returns sixteen zeros and leaves every property unchanged.
                    pinBlock = "0".PadLeft(16, '0');
                    break;
            }
            return pinBlock;
        }
    }

}
