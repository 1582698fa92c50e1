/*
 * Static conversions for a protocol carried as hex text: hex to binary or bytes, characters and
 * integers to hex, and binary back to hex. It also computes an XOR checksum over a binary string,
 * masks card numbers and builds a timestamp. ValidaLrcRcv chains several of these, turning hex
 * into binary and then into a checksum.
 */
using System.Linq;
using System.Collections.Generic;
using System;
using System.Text;
using MerchantPOS.Modo_Captura;
using MerchantPOS.Properties;

namespace MerchantPOS
{
    public class Utilidades
    {
        /// <summary>
        /// Joins decimal values from index posicion onward. For example, {1, 23, 4} from position 1
        /// gives "234".
        /// </summary>
        public static string ConvertirArreglosaString(Int32[] ArrLista, int posicion)
        {
            StringBuilder sb = new StringBuilder();
            for (int x = posicion; x < ArrLista.Length; x++)
                sb.Append(ArrLista[x]);
            return sb.ToString();
        }

        /// <summary>
        /// Each pair of hex characters becomes 8 bits, so "4A" gives "01001010". An odd length
        /// throws at the last Substring.
        /// </summary>
        public static string ConvierteHexaaBinario(string CadenaS)
        {


            String CadenaFiltrada = "";
            for (int i = 0; i < CadenaS.Length; i += 2)
            {
                string s = CadenaS.Substring(i, 2);
                int decval = Convert.ToInt32(s, 16);
                string bin = Convert.ToString(decval, 2).PadLeft(8, '0');
                CadenaFiltrada += bin;
            }
            return CadenaFiltrada;

        }
        /// <summary>
        /// Groups the bits by eight, ignores any shorter tail, and XORs the bytes. For example,
        /// "0000000100000011" gives 1 ^ 3 = 2.
        /// </summary>
        public static int Calculo_LRC(String input)
        {

            int size = input.Length / 8;
            var arr2 = new byte[size];

            for (int i = 0; i < size; i++)
            {
                arr2[i] = Convert.ToByte(input.Substring(8 * i, 8), 2);
            }
            int LRC = 0;
            for (int i = 0; i < arr2.Length; i++)
                LRC ^= arr2[i];

            return LRC;
        }
        /// <summary>
        /// Takes every even index as the start of a pair. An odd-length input throws on its last
        /// pair.
        /// </summary>
        public static byte[] HexToByteArray(string hex)
        {
            return Enumerable.Range(0, hex.Length)
                .Where(x => x % 2 == 0)
                .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
                .ToArray();
        }

        /// <summary>
        /// Writes lowercase hex per character with no padding. "04" gives "3034", but a character
        /// below 0x10 yields a single digit.
        /// </summary>
        public static String StringToHexa(String txt)
        {
            char[] a = txt.ToCharArray();
            String chars = string.Empty;
            for (int i = 0; i < a.Length; i++)
                chars += Convert.ToString((Int32)a[i], 16);
            return chars;
        }
        /// <summary>
        /// Each group of posiciones bits becomes one uppercase hex digit. The bit length must be a
        /// multiple of posiciones, or Substring throws.
        /// </summary>
        public static String BinToHex(String bin, Int32 posiciones)
        {
            int cicle = 0;
            string result = string.Empty;
            while (cicle < bin.Length)
            {
                result += Convert.ToInt32(bin.Substring(cicle, posiciones), 2).ToString("X");
                cicle += posiciones;
            }
            return result;
        }
        //obtinene la fecha y hora con un formato espesifico
        public static string TiempoTxn()
        {
            string s;
            DateTime d = DateTime.Now;

            s = ((d.Year * 10000) + (d.Month * 100) + d.Day).ToString();

            s += ((d.Hour * 10000) + (d.Minute * 100) + d.Second).ToString().PadLeft(6, '0');
            return s;
        }
        /// <summary>
        /// Each value becomes two lowercase hex digits, so 10 gives "0a". Values above 255 give
        /// more digits.
        /// </summary>
        public static String EnteroToHexa(Int32[] txt)
        {
            String chars = string.Empty;
            foreach (int t in txt)
            {
                char a = (char)t;

                chars += Convert.ToString((Int32)a, 16).PadLeft(2, '0');
            }
            return chars;
        }
        /// <summary>
        /// Cuts the text into decimal pieces of factor characters. When a short tail throws, the
        /// catch goes back and rereads the last piece through to the end. For example, "123" with
        /// factor 2 gives {123}.
        /// </summary>
        public static int[] StringToArrayInt(string CadenaChar, Int32 factor)
        {
            int j = 0;
            int[] Valores = new int[CadenaChar.Length / factor];
            for (int i = 0; i < CadenaChar.Length; i += factor)
            {
                try
                {
                    Valores[j] = Convert.ToInt32(CadenaChar.Substring(i, factor));
                }
                catch (System.ArgumentOutOfRangeException)
                {
                    i = i - factor;
                    j = j - 1;
                    Valores[j] = Convert.ToInt32(CadenaChar.Substring(i, (CadenaChar.Length - i)));
                    i = i + factor;
                }
                j = j + 1;
            }
            return Valores;

        }

        /// <summary>
        /// Each hex pair becomes the character with that code point.
        /// </summary>
        public static String StringHexToIntToChar(String input2)
        {
            String stroutput = string.Empty;

            for (int i = 0; i < input2.Length; i += 2)
            {
                int decval2 = Convert.ToInt32(input2.Substring(i, 2), 16);
                stroutput += Char.ConvertFromUtf32(decval2);
            }
            return stroutput;
        }

        /// <summary>
        /// Masks the zero-based positions strictly between the two settings. With 5 and 12 on 16
        /// digits, indexes 0–5 and 12–15 stay visible.
        /// </summary>
        public static string CifrarTarjeta(string numeroTarjeta)
        {
            string salida = string.Empty;
            for (int i = 0; i < numeroTarjeta.Length; i++)
            {
                if (i > Settings.Default.PrimerosDigitos && i < Settings.Default.UltimosDigitos)
                    salida += "*";
                else
                    salida += numeroTarjeta.Substring(i, 1);
            }
            return salida;
        }
        /// <summary>
        /// Computes the XOR over every hex pair except the last, which is treated as the received
        /// check byte, and returns it as decimal text. It also trims the last four hex characters
        /// from the caller's string through ref.
        /// </summary>
        public static string ValidaLrcRcv(ref string __trazaHexa)
        {
            string __dataBinaria;
            __dataBinaria = Utilidades.ConvierteHexaaBinario(__trazaHexa.Substring(0, __trazaHexa.Length - 2));
            string lrc = System.Convert.ToString(Utilidades.Calculo_LRC(__dataBinaria));
            __trazaHexa = __trazaHexa.Remove(__trazaHexa.Length - 4, 4);
            return lrc;
        }
    }
}
