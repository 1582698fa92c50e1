/*
 * Response containers for a remote call. Each one carries a success flag, a message, a numeric
 * response code and a payload, which is typed in one class and raw text in the other. An
 * account-type enum sits beside them.
 */
using static MerchantPOS.POS.REST;

namespace MerchantPOS
{
    public class Objetos
    {
        #region Objetos
        public class RespuestaSolvaTia
        {
            public string Mensaje { get; set; }
            public bool Exito { get; set; }
            public SolvaTiaResponse Paquete { get; set; }
            public int CodigoRespuesta { get; set; }

        }

        public class DataBlockSolvaTia
        {
            public string Mensaje { get; set; }
            public bool Exito { get; set; }
            public string Paquete { get; set; }
            public int CodigoRespuesta { get; set; }
        }

        #endregion

        public enum TipoCuenta { Ahorro, Corriente, FAL, Credito };
    }
}
