/*
 * Returns false when the operation code is one of six listed codes, and true for any other value,
 * including null.
 */
using System.Collections.Generic;

namespace MerchantPOS.Verifone.Vx820
{
    public class TipoOperacion
    {
        public bool tipoOperacion(string operacion)
        {
            var c = new List<string> { "Z1", "Z2", "Z3", "Z8", "V11", "DSP" };
            string encontrado = c.Find(r => r == operacion);
            
            if (encontrado == null)
                return true;

            return false;
        }
    }
}
