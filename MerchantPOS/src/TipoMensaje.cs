/*
 * Message identifiers held as an enum whose member names are the literal codes, such as E01 or
 * Z62, so ToString yields the code text.
 */
namespace MerchantPOS
{
    public class TipoMensaje
    {
        #region Tipo Mensaje del Json
        public enum idMensaje { Z40, Z41, Z50, Z51, Z90, Z91, E01, E1A, E10, E02, E12, E03, E13, E06, E16, E07, E17, E08, E18, E0B, E1B, E0C, E1C, V04, V06, V11, Z1, Z2, Z3, Z8, Z62, V71, V08, aid, CF0, CF1, DSP, IC0, IC1, ICA, ICB, KEY, LWK, PIN, RMV };
        #endregion
    }
}
