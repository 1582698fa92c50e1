/*
 * Parses PinPad replies, given as hex strings, and copies their fields into a MensajeISO, an
 * outgoing Iso8583 for the host and the caller's next-step code. The constructor strips the length
 * and response-code header and records whether the reply is a stripe read (code 06). Each parsing
 * method then reads fixed-width fields by advancing the shared posicion cursor, and hands TLV data
 * to TagEMV, whose static fields Compras and Cierre_Chip then read. The returned string is the
 * response code, which stripe validation or a failed tag parse can replace. The cursor is never
 * reset, so a second parsing call on the same instance continues where the first stopped.
 */
using System;
using System.Collections.Generic;
using OpenIsoLanverix;
using VPOS_Comercios;
using MerchantPOS.Modo_Captura;
using MerchantPOS.Properties;
using MerchantPOS.Trazas;

namespace MerchantPOS.Ingenico.iPP320 {
    class DesgloseMensajeIngenico {

        // propiedades Privadas
        private TAGS tags = TAGS.T4F;
        /// <summary>
        /// posicion is the read cursor into traza, in hex characters; longitud is where the payload
        /// ends once the header is removed.
        /// </summary>
        private Int32 posicion = 0,
                longitud = 0;
        private String
            traza = "",
            codigoRespuesta = "",
            delimitador = "",
            iniciador = "";
        /// <summary>
        /// 'B' routes Compras through the Track stripe path; 'C' is the default.
        /// </summary>
        private Char lecturaDispositivo = 'C';
        private static String Ksn { get; set; }

        /// <summary>
        /// Compras and Cierre_Chip take the built host message from irHost.messageIso_VPOS.
        /// </summary>
        private Mensaje_Mercury irHost = new Mensaje_Mercury();
        private EsquemaTarjeta esquema = new EsquemaTarjeta();
        private DetalleRecibo detalle = new DetalleRecibo();

        /// <summary>
        /// Characters skipped before the DE045 block: 2 for stripe replies, 0 otherwise.
        /// </summary>
        private Int32 desplazamiento = 0;

        internal DesgloseMensajeIngenico(String __traza, String __codigo) {
            this.traza = __traza;
            // The first four hex digits give the byte count after them; doubling it and adding
            // those 4 digits gives the total in hex characters. E.g. "0005" gives 14, and once the
            // 6 header characters are removed, 8 remain for data.
            this.longitud = Int32.Parse(__traza.Substring(0, 4), System.Globalization.NumberStyles.HexNumber) * 2 + 4;
            this.codigoRespuesta = __traza.Substring(4, 2);
            this.traza = this.traza.Remove(0, 6);   // Eliminamos el Longitud y tipo de mensaje
            this.longitud = this.longitud - 6;
            // Code 06 marks a stripe read: it sets the ; and ? sentinels, the 2-character skip and
            // mode B, and is then treated as success (00).
            if (this.codigoRespuesta.Equals("06")) {
                this.delimitador = "?";
                this.iniciador = ";";
                this.desplazamiento = 2;
                this.codigoRespuesta = "00";
                this.lecturaDispositivo = 'B';
            }
        }

        /*
         * Des-estructura el Mensaje recibido de configuración del Pinpad
         * [i] Respuesta del Mensaje enviado   [o]Codigo de Respuesta
         */
        internal String configuracionPinPad(ref MensajeISO __datosVpos, ref String __codigoAdicional) {
            // The next step becomes LWK whatever the response code.
            __codigoAdicional = __codigoAdicional.Replace("CF0", "LWK");
            if (this.codigoRespuesta.Equals("00")) {
                // The serial is the 8 hex characters after the first 4; the cursor then moves past
                // that 12-character header and a 40-character block.
                Principal.SerialTerminal = this.traza.Substring(this.posicion + 4, 8);
                this.posicion = this.posicion + 12;
                Utilidades.StringHexToIntToChar(this.traza.Substring(this.posicion, 40));
                this.posicion = this.posicion + 40;
                // The tail is read only when characters remain before longitud.
                if ((this.longitud - this.posicion) > 0) {
                    Utilidades.StringHexToIntToChar(this.traza.Substring(this.posicion, this.longitud - this.posicion));
                }
            }
            return this.codigoRespuesta;
        }

        /*
         * Des-estructura el Mensaje recibido del Pinpad
         * [i] Respuesta del Mensaje enviado   [o]Codigo de Respuesta
         */
        internal String OtrasRespuestas(ref String __codigoAdicional)
        {
            // Steps the exchange forward. LWK goes to *KEY when Solicitud_CargaPk is set;
            // otherwise it sets Principal.financiero and ends with FIN. KEY goes to aid, and RMV,
            // set by Cierre_Chip, goes to FIN. Any other code is left unchanged.
            switch (__codigoAdicional) {
                case "LWK":
                    if (Settings.Default.Solicitud_CargaPk) {
                        __codigoAdicional = "*KEY";
                    } else {
                        Principal.financiero = true;
                        __codigoAdicional = "FIN";
                    }
                    break;

                case "KEY":
                    __codigoAdicional = "aid";
                    break;

                case "RMV":
                    __codigoAdicional = "FIN";
                    break;
            }
            return this.codigoRespuesta;
        }

        /*
         * Des-estructura el Mensaje recibido del Pinpad
         * [i] Respuesta del Mensaje enviado   [o]Codigo de Respuesta
         */
        internal String Compras(Boolean __noSolicitoPIN, Track __banda, ref MensajeISO __datosVpos, ref Iso8583 __trazaToMercury, ref String __tipoOperacion) {
            // _cripAut stays XX unless the first reply field is read.
            String _cripAut = "XX",
                        _cripDums = "";
            // When false, the reply's 16 characters at the cursor become DE052 through
            // ObtenerPinData instead of the card fields below.
            if (__noSolicitoPIN) {
                if (this.codigoRespuesta == "00") {
                    if (Settings.Default.ActivarTrazas) System.Console.WriteLine("TRAZA => " + this.traza.Length + " caracteres");
                    _cripAut = this.traza.Substring(this.posicion, 2);
                    this.posicion = this.posicion + 2;
                    _cripDums = this.traza.Substring(this.posicion, 16);
                    this.posicion = this.posicion + 16;
                    // The 20-character PAN field has its F fill trimmed from both ends.
                    __datosVpos.DE002 = this.traza.Substring(this.posicion, 20).Trim('F');
                    this.posicion = this.posicion + 20;
                    // Track data is the 37 characters after a 2-character skip, with D turned into
                    // =; the cursor moves 42, covering 3 more characters. For stripe reads the ;
                    // and ? sentinels wrap it; otherwise they are empty.
                    __datosVpos.DE035 = this.iniciador + this.traza.Substring(this.posicion + 2, 37).Replace('D', '=') + this.delimitador;
                    this.posicion = this.posicion + 42;
                    // The 162-character block is read from the cursor plus desplazamiento, so a
                    // stripe read converts 160 characters; NUL characters become the delimiter.
                    // The cursor still advances the full 162.
                    __datosVpos.DE045 = Utilidades.StringHexToIntToChar(this.traza.Substring(this.posicion + this.desplazamiento, 162 - this.desplazamiento)).Replace("\0", this.delimitador);
                    this.posicion = this.posicion + 162;
                    if (this.lecturaDispositivo.Equals('B')) {
                        //se verifica que no haya un no. de tarjeta en la banda si es asi se elimina
                        Int32 _indexCaracter = __datosVpos.DE045.IndexOf(this.delimitador);
                        // Keeps DE045 up to and including the first ?, dropping anything after it.
                        if (_indexCaracter >= 0) {
                            __datosVpos.DE045 = __datosVpos.DE045.Remove(_indexCaracter + 1);
                        }
                        __datosVpos.DE022 = "020";
                        // DesgloseBanda must run before ValidacionBanda, which switches on the
                        // service code it stores; ValidacionBanda writes F2 or 78 straight into
                        // this reply's response code.
                        MerchantPOS.Modo_Captura.Track.DesgloseBanda(__datosVpos.DE045 + __datosVpos.DE035, ref __datosVpos);
                        MerchantPOS.Modo_Captura.Track.ValidacionBanda(ref __datosVpos, ref this.codigoRespuesta, ref __tipoOperacion, this.irHost, 'I');
                        __trazaToMercury = this.irHost.messageIso_VPOS;
                    } else if (__tipoOperacion.Equals("ICB")) {
                        //DE052
                        String _reservado = this.traza.Substring(this.posicion, 10);
                        // After the card fields come a 10-character and a 2-character field that
                        // are skipped, the 16-character DE052 block, and TLV data up to longitud.
                        this.posicion = this.posicion + 10;
                        //DE055-InformacionEMV

                        String _iccRev = this.traza.Substring(this.posicion, 2);
                        this.posicion = this.posicion + 2;
                        __datosVpos.DE052 = this.traza.Substring(this.posicion, 16);
                        this.posicion = this.posicion + 16;
                        String __respuestaTags = TagEMV.DesgloseChip(1, this.traza.Substring(this.posicion, this.longitud - this.posicion), ref this.tags, 'I');
                        if (__respuestaTags.Equals("00")) {
                            //Pistas
                            __datosVpos.DE002 = TagEMV.T57.Substring(0, TagEMV.T57.IndexOf("D"));
                            __datosVpos.DE007 = TagEMV.T9A.Substring(2, 4) + TagEMV.T9F21;
                            __datosVpos.DE014 = TagEMV.T57.Substring(TagEMV.T57.LastIndexOf("D") + 1, 4).PadLeft(4, '0');
                            __datosVpos.DE022 = TagEMV.T9F39 + "1";
                            // A missing T5F34 gives 000; a present one is left-padded to 3.
                            __datosVpos.DE023 = TagEMV.T5F34 != null ? TagEMV.T5F34.PadLeft(3, '0') : ("0").PadLeft(3, '0');
                            __datosVpos.DE035 = TagEMV.T57;
                            // DE055 is the tag table serialized by ValidarEmv.Objeto.
                            __datosVpos.DE055 = TagEMV.lista.Objeto<EtiquetadoEmv>();

                            if (Settings.Default.ActivarTrazas) {
                                Console.WriteLine("InfoCriptograma => " + _cripAut);
                                Console.WriteLine("ID APP => " + TagEMV.T84);
                            }

                            // A host message is built only when the first field is 80 or T84
                            // equals this one identifier; otherwise __trazaToMercury is left as it
                            // was and the operation stays ICB.
                            if (_cripAut.Equals("80") || TagEMV.T84 == "A0000000043060") {
                                this.esquema.IdentificadorTarjeta(TagEMV.T84);

                                if (Settings.Default.ActivarTrazas) {
                                    Console.WriteLine("ESQUEMA => " + this.esquema.Tipo + " - " + this.esquema.Producto);
                                }
                                    
                                this.irHost.ArmarMensaje(this.esquema.Tipo, __datosVpos);
                                __trazaToMercury = this.irHost.messageIso_VPOS;
                                // DEBITO routes to DEB and every other scheme type to HOST.
                                __tipoOperacion = (this.esquema.Tipo.Equals("DEBITO")) ? "DEB" : "HOST";
                            }

                        }//Termino correcto
                        else {
                            // A failed tag parse returns TagEMV's code instead of the reply code.
                            return TagEMV.respuestaEmv;
                        }
                    } else {
                        // A non-stripe reply seen outside ICB sets the operation to ICB, so a
                        // later call takes the chip branch; the fields read above are already
                        // stored.
                        __tipoOperacion = "ICB";
                    }//fin si es lectura de chip
                }//Fin si codigoRespuesta
            } else {
                if (this.traza.Length > 0) {
                    __datosVpos.DE052 = this.ObtenerPinData();
                    MerchantPOS.Modo_Captura.Track.InformacionComplementaria(this.irHost, ref __datosVpos, ref __tipoOperacion);
                    __trazaToMercury = this.irHost.messageIso_VPOS;
                } else {
                    // An empty reply on the PIN path is reported as 73.
                    this.codigoRespuesta = "73";
                }
            }

            return this.codigoRespuesta;
        }

        /*
         * Des-estructura el Mensaje recibido del Pinpad
         * [i] Respuesta del Mensaje enviado   [o]Codigo de Respuesta
         * [ii] Datos de la ISO8583 del Mensaje a ser enviado y Procesado
         */
        internal string Cierre_Chip(MensajeISO __ingresoVPOS, TagEMV datosEmv, ref string __codigoAdicional)
        {
            if (this.codigoRespuesta.Equals("00"))
            {
                string _cripAut = this.traza.Substring(this.posicion, 2); this.posicion += 2;
                string _cripDums = this.traza.Substring(this.posicion, 16); this.posicion += 16;
                // TLV data is read from the fixed offset 84, wherever the two reads above left the
                // cursor.
                this.posicion = 84;
                TagEMV.DesgloseChip(1, this.traza.Substring(this.posicion, this.longitud - this.posicion), ref this.tags, 'I');
                // RMV makes OtrasRespuestas finish with FIN on the next step.
                __codigoAdicional = "RMV";
                // T84 is copied into T4F before the scheme lookup, so later reads of T4F see the
                // same value.
                this.esquema.IdentificadorTarjeta(TagEMV.T4F = TagEMV.T84);
                __ingresoVPOS.infoRecibo = this.detalle.detalleRecibo(this.detalle, datosEmv, this.esquema);
            }
            return this.codigoRespuesta;
        }

        /*
        * Obtiene el Pin de los datos recibidos
        */
        internal string ObtenerPinData()
        {
            // Reads 16 characters at the cursor; with fewer left, Substring throws
            // ArgumentOutOfRangeException.
            return this.traza.Substring(this.posicion, 16);
        }
    }
}
