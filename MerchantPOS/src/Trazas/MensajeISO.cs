using MerchantPOS.Modo_Captura;

namespace MerchantPOS.Trazas
{
    /// <summary>
    /// Elementos de datos (DE) de la solicitud de autorización que se arma con lo leído en el PinPad.
    /// </summary>
    public class MensajeISO
    {
        /// <summary>
        /// Each name is "DE" plus the three-digit field number. Mensaje_Mercury finds these
        /// properties by name and takes the digits as the ISO field, so renaming one drops that
        /// field.
        /// </summary>
        public string DE002 { get; set; }
        public string DE003 { get; set; }
        public string DE004 { get; set; }
        public string DE007 { get; set; }
        public string DE014 { get; set; }
        /// <summary>
        /// The int fields are never null, so they are always sent whenever the enum lists them.
        /// </summary>
        public int DE019 { get; set; }
        public string DE022 { get; set; }
        public string DE023 { get; set; }
        public string DE024 { get; set; }
        public string DE025 { get; set; }
        public string DE035 { get; set; }
        public string DE038 { get; set; }
        public string DE039 { get; set; }
        public string DE041 { get; set; }
        public string DE045 { get; set; }
        public int DE049 { get; set; }
        public string DE052 { get; set; }
        public string DE055 { get; set; }
        public string DE056 { get; set; }
        public string DE060 { get; set; }
        public string DE061 { get; set; }

        /// <summary>
        /// Datos de la tarjeta para el recibo
        /// </summary>
        public DetalleRecibo infoRecibo { get; set; }
    }
}
