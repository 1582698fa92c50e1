/*
 * Splits a pin pad response into a leading operation code and the remaining payload, then turns a
 * purchase payload into ISO 8583 fields on a MensajeISO and an outgoing message built by
 * Mensaje_Mercury. The constructor fixes the code, the payload and, for purchases, the read mode.
 * Compras then routes by that mode to OperacionChip or OperacionBanda, which act only while the
 * code is "00" and may overwrite it. PIN blocks are cut out by the PinBlockData instance, while
 * the key and parameter helpers work on a trace passed in by the caller.
 */
namespace MerchantPOS.Verifone.Vx820
{
    using MerchantPOS.Trazas;
    using VPOS_Comercios;
    using System;

    internal class DesgloseMensajeVerifone
    {
        /// <summary>
        /// Payload left after the operation code is removed; chip and band parsing read from it.
        /// </summary>
        internal string trazaCompra;
        /// <summary>
        /// Offset in trazaCompra where card data starts: 1 for purchases, to skip the read-mode
        /// character, otherwise 0.
        /// </summary>
        private int posicion;
        /// <summary>
        /// Flow status: "00" means continue, and the chip or band steps may replace it with a code
        /// that callers return.
        /// </summary>
        internal string codigoOperacion;
        /// <summary>
        /// First payload character for purchases; 'E' selects the chip path in Compras, and any
        /// other value, including the default '\0' when not a purchase, selects the band path.
        /// </summary>
        private char lecturaDispositivo;

        /// <summary>
        /// Creates the message builder and PIN helper, then treats the first __elementos characters
        /// of the trace as the code and the rest as the payload.
        /// </summary>
        internal DesgloseMensajeVerifone(string __traza, int __elementos, bool __compras)
        {
            this.irHost = new Mensaje_Mercury();
            this.pinData = new PinBlockData();
            this.posicion = 0;
            // Example: traza ".E…" with __elementos 1 gives "." here, which the Replace below
            // turns into "00"; __elementos 0 skips the Substring. Remove throws if __elementos
            // exceeds the trace length.
            this.codigoOperacion = __elementos == 0 ? "00" : __traza.Substring(0, __elementos);
            this.trazaCompra = __traza.Remove(0, __elementos);
            this.codigoOperacion = this.codigoOperacion.Replace(".", "00");
            if (__compras && this.codigoOperacion.Equals("00"))
            {
                this.posicion = 1;
                // Example: payload "E…" stores 'E', and card data is then read from offset 1.
                this.lecturaDispositivo = Convert.ToChar(this.trazaCompra.Substring(0, 1));
            }
        }

        /// <summary>
        /// Parses EMV tags into the static TagEMV members and, when no PIN is requested, fills ISO
        /// fields according to the value of T9F27. Returns TagEMV.respuestaEmv when DesgloseChip
        /// does not give "00", otherwise the stored code.
        /// </summary>
        internal string OperacionChip(bool SolicitoPIN, ref TagEMV TagEMVFlujo, ref MensajeISO __datosVpos, ref OpenIsoLanverix.Iso8583 __trazaToMercury, ref string __tipoOperacion)
        {
            
            if (this.codigoOperacion == "00")
            {
                TAGS t4f = TAGS.T4F;
                
                if (TagEMV.DesgloseChip(this.posicion, this.trazaCompra, ref t4f, 'V').Equals("00"))
                {
                    if (SolicitoPIN)
                    {
                        // With a PIN pending, only the next operation is set to "E02"; no fields
                        // are filled and "00" is returned.
                        __tipoOperacion = "E02";
                    }
                    else
                    {
                        Modo_Captura.EsquemaTarjeta tarjeta = new Modo_Captura.EsquemaTarjeta();
                        Modo_Captura.DetalleRecibo recibo = new Modo_Captura.DetalleRecibo();

                        tarjeta.IdentificadorTarjeta(TagEMV.T4F);
                        switch (TagEMV.T9F27)
                        {
                            case "80":
                                if (tarjeta.Tipo == "DEBITO")
                                {
                                    // The debit PIN block is read from trazaCompra starting at
                                    // TagEMV.posicionEmv, using the chip layout ('C').
                                    __datosVpos.DE052 = this.pinData.ObtienePinblock(this.trazaCompra.Substring(TagEMV.posicionEmv, this.trazaCompra.Length - TagEMV.posicionEmv), 'C');
                                    __tipoOperacion = "DEB";
                                }
                                else
                                {
                                    __tipoOperacion = "HOST";
                                }

                                // The PAN is T57 up to the first "D"; if T57 has no "D", IndexOf
                                // gives -1 and Substring throws.
                                __datosVpos.DE002 = TagEMV.T57.Substring(0, TagEMV.T57.IndexOf("D"));
                                // Characters 2–5 of T9A followed by T9F21.
                                __datosVpos.DE007 = TagEMV.T9A.Substring(2, 4) + TagEMV.T9F21;
                                __datosVpos.DE014 = TagEMV.T5F24.Substring(0, 4).PadLeft(4, '0');
                                // A missing T5F34 becomes "000"; "1" becomes "001".
                                __datosVpos.DE023 = ((TagEMV.T5F34 != null) ? TagEMV.T5F34 : "0").PadLeft(3, '0');
                                __datosVpos.DE035 = TagEMV.T57;
                                __datosVpos.DE055 = Modo_Captura.ValidarEmv.Objeto<Modo_Captura.EtiquetadoEmv>(TagEMV.lista);
                                
                                // The message is built for the card type and read back from
                                // irHost.messageIso_VPOS.
                                this.irHost.ArmarMensaje(tarjeta.Tipo, __datosVpos);
                                __trazaToMercury = this.irHost.messageIso_VPOS;
                                break;

                            case "40":
                                // Acts only when the caller's next operation is "E13"; without
                                // receipt detail, the returned code becomes T8A.
                                if (__tipoOperacion.Equals("E13"))
                                {
                                    if (tarjeta.Existe && MerchantPOS.Properties.Settings.Default.flagDetalle)
                                        __datosVpos.infoRecibo = recibo.detalleRecibo(recibo, TagEMVFlujo, tarjeta);
                                    else
                                        this.codigoOperacion = TagEMV.T8A;
                                }
                                break;

                            case "00":
                                __datosVpos.infoRecibo = recibo.detalleRecibo(recibo, TagEMVFlujo, tarjeta);

                                // T8A "00" switches the next operation to "REV".
                                if (TagEMV.T8A.Equals("00"))
                                    __tipoOperacion = "REV";

                                break;

                            default:
                                __tipoOperacion = "FIN";
                                break;
                        }
                    }

                    return this.codigoOperacion;
                }

                return TagEMV.respuestaEmv;
            }
            return this.codigoOperacion;
        }

        /// <summary>
        /// For a PIN, stores a band-layout ('B') PIN block taken from trazaCompra at posicion and
        /// lets Track add the remaining data. Otherwise it parses the track and lets
        /// ValidacionBanda update codigoOperacion and the next operation by ref. Either way the
        /// outgoing message is copied from irHost, and a code other than "00" on entry skips
        /// everything and is returned unchanged.
        /// </summary>
        internal string OperacionBanda(bool SolicitoPIN, Modo_Captura.Track __banda, ref MensajeISO __datosVpos, ref OpenIsoLanverix.Iso8583 __trazaToMercury, ref string __tipoOperacion)
        {
            if (this.codigoOperacion == "00")
            {
                if (SolicitoPIN)
                {
                    __datosVpos.DE052 = null;
                    __datosVpos.DE052 = this.pinData.ObtienePinblock(this.trazaCompra.Substring(this.posicion, this.trazaCompra.Length - this.posicion), 'B');
                    Modo_Captura.Track.InformacionComplementaria(this.irHost, ref __datosVpos, ref __tipoOperacion);
                }
                else
                {
                    Modo_Captura.Track.DesgloseBanda(this.trazaCompra.Substring(this.posicion, this.trazaCompra.Length - this.posicion), ref __datosVpos);
                    Modo_Captura.Track.ValidacionBanda(ref __datosVpos, ref this.codigoOperacion, ref __tipoOperacion, this.irHost, 'V');
                }
                __trazaToMercury = this.irHost.messageIso_VPOS;
            }
            return this.codigoOperacion;
        }

        /// <summary>
        /// Sets DE022 by read mode ("051" chip, "020" band) before delegating; the chip path
        /// requests a PIN only when __codigoAdicional is "E1A", and the band path never does. The
        /// delegate's return becomes the stored code.
        /// </summary>
        internal string Compras(ref MensajeISO __datosVpos, ref OpenIsoLanverix.Iso8583 __trazaToMercury, ref TagEMV __tagEMV, ref Modo_Captura.Track __banda, ref string __codigoAdicional)
        {
            if (this.codigoOperacion.Equals("00"))
            {
                if (this.lecturaDispositivo == 'E')
                {
                    __datosVpos.DE022 = "051";
                    this.codigoOperacion = this.OperacionChip(__codigoAdicional.Equals("E1A"), ref __tagEMV, ref __datosVpos, ref __trazaToMercury, ref __codigoAdicional);
                }
                else
                {
                    __datosVpos.DE022 = "020";
                    this.codigoOperacion = this.OperacionBanda(false, __banda, ref __datosVpos, ref __trazaToMercury, ref __codigoAdicional);
                }
            }
            return this.codigoOperacion;
        }

        internal string ValidacionDeLlaves(string __traza)
        {
            // String.Compare gives nonzero when the first character is not "F", which converts to
            // true: a trace starting with "F" gives "00", anything else "18". An empty trace
            // throws.
            if (Convert.ToBoolean(String.Compare("F", __traza.Substring(0, 1))))
                return "18";

            return "00";
        }

        internal string LlavesPublicas(string __traza, ref string __rsp)
        {
            // Both "E16" and "E17" in the response become "E07"; the first two characters of the
            // trace are returned as the code.
            __rsp = __rsp.Replace("E16", "E07").Replace("E17", "E07");
            return __traza.Substring(0, 2);
        }

        internal string ParametrosPinPad(string __traza, out string __siguienteOperacion)
        {
            // The fields span 11+8+6+7+1+2 = 35 characters; a shorter trace throws
            // ArgumentOutOfRangeException, which is not caught here.
            Principal.SerialTerminal = __traza.Substring(0, 11).Replace("-", "");
            int posicion_ = 11;

            string __versionSO = __traza.Substring(posicion_, 8);
            posicion_ = posicion_ + __versionSO.Length;

            string __versionAppli = __traza.Substring(posicion_, 6);
            posicion_ = posicion_ + __versionAppli.Length;

            string __versionKernel = __traza.Substring(posicion_, 7);
            posicion_ = posicion_ + __versionKernel.Length;

            string __marcaTerminal = __traza.Substring(posicion_, 1);
            posicion_ = posicion_ + __marcaTerminal.Length;

            string __modeloTerminal = __traza.Substring(posicion_, 2);

            // The next operation is always "V08", and the stored code is returned unchanged.
            __siguienteOperacion = "V08";

            return this.codigoOperacion;
        }

        /// <summary>
        /// Created in the constructor; irHost holds the last message built by the chip or band
        /// steps.
        /// </summary>
        private Mensaje_Mercury irHost {get; set; }
        private PinBlockData pinData {get; set; }
    }
}
