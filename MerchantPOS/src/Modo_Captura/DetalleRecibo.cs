namespace MerchantPOS.Modo_Captura
{
    /// <summary>
    /// Datos de la tarjeta y de la lectura EMV que se imprimen en el recibo
    /// </summary>
    public class DetalleRecibo
    {
        public string productoTarjeta { get; set; }
        public string tipoTarjeta { get; set; }
        public string tvr { get; set; }
        public string arqc { get; set; }
        public string tc { get; set; }
        public string tsi { get; set; }
        public string na { get; set; }
        public string aid { get; set; }

        /// <summary>
        /// Llena el recibo con el esquema de la tarjeta y las etiquetas EMV leídas;
        /// el criptograma (9F26) es ARQC o TC según su tipo (9F27)
        /// </summary>
        internal DetalleRecibo detalleRecibo(DetalleRecibo __recibo, TagEMV __tags, EsquemaTarjeta __esquema)
        {
            __recibo.productoTarjeta = __esquema.Producto;
            __recibo.tipoTarjeta = __esquema.Tipo;
            __recibo.aid = TagEMV.T4F;
            __recibo.tvr = TagEMV.T95;
            __recibo.tsi = TagEMV.T9B;
            __recibo.arqc = (TagEMV.T9F27 == "80") ? TagEMV.T9F26 : null;
            __recibo.tc = (TagEMV.T9F27 == "40") ? TagEMV.T9F26 : null;
            // The application label arrives hex-encoded; it is decoded to text, or left null when
            // absent.
            __recibo.na = (TagEMV.T50 == null) ? null : Utilidades.StringHexToIntToChar(TagEMV.T50);
            return __recibo;
        }
    }
}
