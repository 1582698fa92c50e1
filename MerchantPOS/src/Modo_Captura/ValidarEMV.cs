/*
 * Extension helpers for EMV data: one serializes the tag table into a tag-length-value hex string,
 * the other tests single bits of a byte.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace MerchantPOS.Modo_Captura
{
    static class ValidarEmv
    {
        /// <summary>
        /// Each key is appended without its T. A flagged entry with a value adds its byte length as
        /// two lowercase hex digits, then the value, e.g. 9F1A with 1234 gives 9F1A021234. 9C
        /// without a value becomes 9C0100; any other entry removes the tag just appended.
        /// </summary>
        public static string Objeto <T> (this IDictionary <string, EtiquetadoEmv> __origen) where T : class, new() {
            StringBuilder _datosEmv = new StringBuilder();
            String _etiquetaEmv = String.Empty;
            foreach (KeyValuePair<string, EtiquetadoEmv> item in __origen) {
                _datosEmv.Append(item.Key).Remove(_datosEmv.ToString().LastIndexOf('T'), 1);
                _etiquetaEmv = item.Key.Remove(0,1);
                if (item.Value.Flag && item.Value.Valor != null) {
                    _datosEmv.Append(Convert.ToString(item.Value.Valor.Length / 2, 16).PadLeft(2, '0'));
                    _datosEmv.Append(item.Value.Valor);
                } else if (_etiquetaEmv.Equals("9C") && item.Value.Valor == null) {
                    _datosEmv.Append("0100");
                } else {
                    _datosEmv.Remove(_datosEmv.ToString().LastIndexOf(_etiquetaEmv), _etiquetaEmv.Length);
                }
            }
            return _datosEmv.ToString();
        }

        /// <summary>
        /// pos 0 is the least significant bit, e.g. 0x80 with pos 7 is true; positions outside 0 to
        /// 7 throw.
        /// </summary>
        internal static bool IsBitSet(this byte b, int pos) {
            if (pos < 0 || pos > 7 ) { throw new ArgumentOutOfRangeException("pos", "El indice debe estar entre el rango 0 al 7."); }
            return (b & (1 << pos)) != 0;
        }
    }
}
