/*
 * Defines the EMV tag table used to build DE055, each entry pairing a key with a flag and a value.
 * Etiquetas returns a fresh dictionary with every value null, keyed by the tag prefixed with T;
 * TagEMV fills values and ValidarEmv.Objeto walks the table, writing flagged tags that have values
 * and dropping the rest. The one exception is 9C, which is written with a single zero byte when it
 * has no value.
 */
using System;
using System.Collections.Generic;

namespace MerchantPOS.Modo_Captura
{
    /// <summary>
    /// One table entry; both properties are settable, so values can be filled after Etiquetas
    /// builds the table.
    /// </summary>
    class EtiquetadoEmv
    {
        /// <summary>
        /// When false, Objeto never writes the tag, even if it has a value.
        /// </summary>
        public bool Flag { get; set; }
        /// <summary>
        /// Hex string of the tag's value; null means no value, and half its length becomes the
        /// written length byte.
        /// </summary>
        public String Valor { get; set; }

        /// <summary>
        /// A new dictionary is built on each call, so filling one table never affects the next.
        /// Objeto writes tags in enumeration order, which for a Dictionary filled once with no
        /// removals follows the insertion order below in current .NET, though the type does not
        /// promise it.
        /// </summary>
        public static Dictionary<string, EtiquetadoEmv> Etiquetas() {
            // Keys must start with T, which Objeto strips; changing a Flag changes which tags
            // reach the host.
            return new Dictionary<string, EtiquetadoEmv> {
                { "T5F2A", new EtiquetadoEmv { Flag = true, Valor = null } },
                { "T5F24", new EtiquetadoEmv { Flag = false, Valor = null } },
                { "T5F34", new EtiquetadoEmv { Flag = true, Valor = null } },
                { "T82", new EtiquetadoEmv { Flag = true, Valor = null } },
                { "T84", new EtiquetadoEmv { Flag = true, Valor = null } },
                { "T4F", new EtiquetadoEmv { Flag = true, Valor = null } },
                { "T95", new EtiquetadoEmv { Flag = true, Valor = null } },
                { "T9A", new EtiquetadoEmv { Flag = true, Valor = null } },
                { "T9C", new EtiquetadoEmv { Flag = true, Valor = null } },
                { "T9F02", new EtiquetadoEmv { Flag = true, Valor = null } },
                { "T9F03", new EtiquetadoEmv { Flag = true, Valor = null } },
                { "T9F09", new EtiquetadoEmv { Flag = true, Valor = null } },
                { "T9F10", new EtiquetadoEmv { Flag = true, Valor = null } },
                { "T9F1A", new EtiquetadoEmv { Flag = true, Valor = null } },
                { "T9F1E", new EtiquetadoEmv { Flag = true, Valor = null } },
                { "T9F26", new EtiquetadoEmv { Flag = true, Valor = null } },
                { "T9F27", new EtiquetadoEmv { Flag = true, Valor = null } },
                { "T9F33", new EtiquetadoEmv { Flag = true, Valor = null } },
                { "T9F34", new EtiquetadoEmv { Flag = true, Valor = null } },
                { "T9F35", new EtiquetadoEmv { Flag = true, Valor = null } },
                { "T9F36", new EtiquetadoEmv { Flag = true, Valor = null } },
                { "T9F37", new EtiquetadoEmv { Flag = true, Valor = null } },
                { "T9F53", new EtiquetadoEmv { Flag = true, Valor = null } },

                { "T50", new EtiquetadoEmv { Flag = false, Valor = null } },
                { "T57", new EtiquetadoEmv { Flag = false, Valor = null } },
                { "T71", new EtiquetadoEmv { Flag = true, Valor = null } },
                { "T72", new EtiquetadoEmv { Flag = true, Valor = null } },
                { "T8A", new EtiquetadoEmv { Flag = false, Valor = null } },
                { "T91", new EtiquetadoEmv { Flag = true, Valor = null } },
                { "T9B", new EtiquetadoEmv { Flag = false, Valor = null } },
                { "T5F28", new EtiquetadoEmv { Flag = false, Valor = null } },
                { "T9F06", new EtiquetadoEmv { Flag = false, Valor = null } },
                { "T9F07", new EtiquetadoEmv { Flag = false, Valor = null } },
                { "T9F0D", new EtiquetadoEmv { Flag = false, Valor = null } },
                { "T9F0E", new EtiquetadoEmv { Flag = false, Valor = null } },
                { "T9F0F", new EtiquetadoEmv { Flag = false, Valor = null } },
                { "T9F12", new EtiquetadoEmv { Flag = false, Valor = null } },
                { "T9F21", new EtiquetadoEmv { Flag = false, Valor = null } },
                { "T9F39", new EtiquetadoEmv { Flag = false, Valor = null } },
                { "T9F40", new EtiquetadoEmv { Flag = false, Valor = null } },
                { "T9F41", new EtiquetadoEmv { Flag = false, Valor = null } },
                { "T9F5B", new EtiquetadoEmv { Flag = false, Valor = null } },
            };
        }
    }
}
