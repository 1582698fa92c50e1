using System;

namespace MerchantPOS.Comunicacion
{
    /// <summary>
    /// Estructura que permite almacenar los datos correspondientes a la interaccion con el PINPAD. 
    /// Esto es: si va a seguir con el proceso, bytes enviados al PINPAD y recibidos del PINPAD, 
    /// si se detectaron timeouts entre otros.
    /// </summary> 
    class InteraccionPinPad
    {
        public byte[] dataPinPadSnd { get; set; }
        public byte[] dataPinPadRcv { get; set; }
        public string codigoRespuesta { get; set; }
        public bool seguirProceso { get; set; }
        public bool intentosRcv { get; set; }
        public InteraccionPinPad()
        {
            this.codigoRespuesta = String.Empty;
            this.seguirProceso = true;
            this.intentosRcv = true;
            // The received buffer starts as an empty array rather than null, so callers can read
            // its Length before anything arrives; the sent buffer stays null.
            this.dataPinPadRcv = new byte[0];
        }
    }
}
