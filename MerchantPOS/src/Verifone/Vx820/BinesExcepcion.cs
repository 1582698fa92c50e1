/*
 * Returns true only when the given BIN exactly equals one of two listed six-digit values; longer
 * strings, null or any other value give false.
 */
using System.Collections.Generic;

namespace MerchantPOS.Verifone.Vx820
{
    public class BinesExcepcion
    {
        public bool binesExcepcion(string bin)
        {
            bool LimiteValidacion = false;


            var c = new List<string> { "540138", "540139" };
            string encontrado = c.Find(r => r == bin);

            if (encontrado != null)
            {
                LimiteValidacion = true;
            }

            return LimiteValidacion;
        }
    }
}
