using System.Collections.Generic;

namespace MerchantPOS.Verifone.Vx820
{
    public class BinesExcepcion
    {
        public bool binesExcepcion(string Parm06)
        {
            bool LimiteValidacion = false;


            var c = new List<string> { "540138", "540139" };
            string encontrado = c.Find(r => r == Parm06);

            if (encontrado != null)
            {
                LimiteValidacion = true;
            }

            return LimiteValidacion;
        }
    }
}
