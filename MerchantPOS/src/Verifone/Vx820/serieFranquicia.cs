/*
 * Plain data holder for a long start and end series, a card type and a description.
 */
namespace MerchantPOS.Verifone.Vx820
{
    public class serieFranquicia
    {
        public long serieInicial { get;set; }
        public long serieFinal { get;set; }
        public string tipoTarjeta { get;set; }
        public string Descripcion { get; set; }
    }
}
