using System.Collections.Generic;

namespace MerchantPOS.Verifone.Vx820
{
    public class TipoOperacion
    {
        public bool tipoOperacion(string Parm05)
        {
            var c = new List<string> { "Z1", "Z2", "Z3", "Z8", "V11", "DSP" };
            string encontrado = c.Find(r => r == Parm05);
            
            if (encontrado == null)
                return true;

            return false;
        }
    }
}
