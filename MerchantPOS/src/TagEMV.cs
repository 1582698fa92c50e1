/*
 * Splits a hex-text TLV chip record into static string properties named after its tags.
 * DesgloseChip reads a three-character length prefix, then repeats four steps: BitsToRead decides
 * whether the tag spans two or four hex characters, the tag is parsed into TAGS, a one-byte length
 * is doubled into a character count, and the value is stored by reflection if the tag is listed in
 * EtiquetadoEmv.Etiquetas(). The outcome goes into the static fields respuestaEmv and posicionEmv.
 * Values persist between calls until a caller resets them, as E03 does for T91, T71 and T72.
 */
using System.Collections.Generic;
using System.Linq;
using System;

namespace MerchantPOS
{
    public class TagEMV
    {
        //Colocar aqui los Tag para el EMV
        #region Atributos
        internal static string respuestaEmv;
        /// <summary>
        /// Reloaded at the start of every DesgloseChip call.
        /// </summary>
        internal static Dictionary<String, MerchantPOS.Modo_Captura.EtiquetadoEmv> lista;
        internal static int posicionEmv;

        #region Lista de Posibles Tags       
        /// <summary>
        /// Property names must match the dictionary keys exactly, because values are stored through
        /// GetProperty by name. A listed key with no property here makes the lookup return null,
        /// and the exception that follows ends in "E1".
        /// </summary>
        public static string T5F2A { get; set; }
        public static string T5F24 { get; set; }
        public static string T5F34 { get; set; }
        public static string T82 { get; set; }
        public static string T84 { get; set; }
        public static string T4F { get; set; }
        public static string T95 { get; set; }
        public static string T9A { get; set; }
        public static string T9C { get; set; }
        public static string T9F02 { get; set; }
        public static string T9F03 { get; set; }
        public static string T9F09 { get; set; }
        public static string T9F10 { get; set; }
        public static string T9F1A { get; set; }
        public static string T9F1E { get; set; }
        public static string T9F26 { get; set; }
        public static string T9F27 { get; set; }
        public static string T9F33 { get; set; }
        public static string T9F34 { get; set; }
        public static string T9F35 { get; set; }
        public static string T9F36 { get; set; }
        public static string T9F37 { get; set; }
        public static string T9F53 { get; set; }
        public static string T5F28 { get; set; }
        public static string T50 { get; set; }
        public static string T57 { get; set; }
        public static string T9F06 { get; set; }
        public static string T9F07 { get; set; }
        public static string T8A { get; set; }
        public static string T9B { get; set; }
        public static string T9F12 { get; set; }
        public static string T9F0D { get; set; }
        public static string T9F0E { get; set; }
        public static string T9F0F { get; set; }
        public static string T9F21 { get; set; }
        public static string T9F39 { get; set; }
        public static string T9F40 { get; set; }
        public static string T9F41 { get; set; }
        public static string T91 { get; set; }
        public static string T71 { get; set; }
        public static string T72 { get; set; }
        public static string T9F5B { get; set; }

        #endregion
        #endregion

        #region funciones
        //version con diferenciador de tag EMV VERIFONE e INGENICO
        internal static string DesgloseChip(int __posicion, string __dataChip, ref TAGS tag, char __dispositivo)
        {
            lista = MerchantPOS.Modo_Captura.EtiquetadoEmv.Etiquetas();
            int limiteCiclo;

            // For device 'V' the prefix is a decimal count of characters. Otherwise it is a hex
            // count of bytes doubled, so "01A" gives 26 bytes, which is 52 characters.
            if (__dispositivo == 'V')
                limiteCiclo = Convert.ToInt32(__dataChip.Substring(__posicion, 3));
            else
                limiteCiclo = Int32.Parse(__dataChip.Substring(__posicion, 3), System.Globalization.NumberStyles.HexNumber) * 2;
            if (limiteCiclo == 0)
                respuestaEmv = "E0";
            else
            {
                // Skips the prefix. From here on, the loop compares absolute string positions
                // against limiteCiclo.
                __posicion = __posicion + 3;

                try
                {
                    //analiza primero si el Tag de las respuesta 
                    while (__posicion < limiteCiclo)
                    {
                        int numbitsLeer = BitsToRead(ref __posicion, ref __dataChip, __dispositivo);
                        // Enum.Parse throws for a tag that is not in TAGS, and that exception is
                        // caught below as "E1".
                        tag = (TAGS)Enum.Parse(typeof(TAGS), "T" + __dataChip.Substring(__posicion, numbitsLeer).PadLeft(numbitsLeer, '0'));

                        __posicion = __posicion + numbitsLeer;
                        // The length byte counts bytes, so it is doubled into hex characters. For
                        // example, "08" gives 16.
                        int longitud = Convert.ToInt32(__dataChip.Substring(__posicion, 2), 16) * 2;
                        __posicion = __posicion + 2;

                        foreach (var item in lista)
                        {
                            if (item.Key.Equals(tag.ToString()))
                            {
                                item.Value.Valor = __dataChip.Substring(__posicion, longitud);
                                // Null is the target because the properties are static.
                                typeof(TagEMV).GetProperty(item.Key).SetValue(null, item.Value.Valor, null);
                                break;
                            }
                        }
                        __posicion = __posicion + longitud;
                    }
                    respuestaEmv = "00";
                    // Records where parsing stopped, so a caller can continue from that point.
                    posicionEmv = __posicion;
                }
                catch
                {   //Si la posicion de captura excede las posibilidades ocurre una exepcion
                    // Reached by any failure in the loop, including a Substring that runs past the
                    // end of the data.
                    respuestaEmv = "E1";
                }
            }
            return respuestaEmv;
        }
        /// <summary>
        /// For device 'V', a "00" byte in front of a tag is skipped, and the caller's position
        /// moves with it through ref. If IsBitSet reports all five checked bits of the first tag
        /// byte as set, the tag is treated as four hex characters; otherwise as two.
        /// </summary>
        public static int BitsToRead(ref int __posicion, ref string __dataChip, char __equipo)
        {
            int totalBit = 0;
            //Ingenico vs Castmobil recibe data diferente del Chip
            if (__equipo == 'V' && (__dataChip.Substring(__posicion, 2) == "00"))
                __posicion = __posicion + 2;

            //analisis de los 5 primeors bits en el tag
            for (int p = 0; p < 5; p++)
                if (Modo_Captura.ValidarEmv.IsBitSet(Utilidades.HexToByteArray(__dataChip.Substring(__posicion, 2)).First(), p))
                    totalBit++;
            if (totalBit != 5)
                return 2;
            else
                return 4;
        }
        #endregion
    }
}
