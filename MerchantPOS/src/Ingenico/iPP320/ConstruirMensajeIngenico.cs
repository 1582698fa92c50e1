/*
 * Builds the byte messages sent to the PinPad: configuration (CF0), display text, card start
 * (ICA), chip close (IC1), the DE056 payload for LWK and an amount-only payload. Each builder
 * joins fixed-width hex-string fields in a set order and turns the joined string into bytes with
 * Utilidades.HexToByteArray, so every field's width and position matters. ICA and IC1 write their
 * date-time and tag list into static properties shared by all instances, so the most recent call
 * wins. The instance field RFU is overwritten by each of CF0, ICA and IC1 before it is used.
 */
using System;
using OpenIsoLanverix;
using VPOS_Comercios;
using MerchantPOS.Properties;
using MerchantPOS.Trazas;

namespace MerchantPOS.Ingenico.iPP320 {
    class ConstruirMensajeIngenico {

        // Propiedades externas de la clase 
        public static String FechaHoraTxn { get; set; }
        public static String OperacionesDeValidacion { get; set; }
        /// <summary>
        /// Replaced by ICA and again by IC1, so after a close it holds the shorter IC1 list.
        /// </summary>
        public static String TLV { get; set; }

        // propiedades Privadas
        // internas de la clase
        private String mensajeInserteTarjeta;
        private String mensajeCompletada, mensajeRetireTarjeta, mensajeTerminalListo;
        // usadas solamente en la similitud de los mensajes enviados a la interfaces
        private String RFU;

        internal ConstruirMensajeIngenico() {
            // This 32-character text, trailing spaces included, is a fixed-width ICA field;
            // changing its length shifts every later field.
            mensajeInserteTarjeta = Utilidades.StringToHexa("Inserte tarjeta Monto:          ");
            mensajeCompletada = "  TRANSACCION       COMPLETADA";
            mensajeRetireTarjeta = " Retire Tarjeta";
            mensajeTerminalListo = " Terminal Listo               ";
        }

        /*
         * Rutina para la interaccion del operador
         * Muestra los mensajes en el PinPad
         */
        internal Byte[] Mostrar(Int32 __texto, out String __siguienteOperacion)
        {
            // Display requests always end the exchange: the next operation is FIN whatever text is
            // shown.
            __siguienteOperacion = "FIN";
            return Utilidades.HexToByteArray(Utilidades.StringToHexa(this.Texto(__texto)));
        }

        /*
         *  Consigue el mensaje a mostrar en el PinPad
         */
        private String Texto(Int32 __texto)
        {
            // 1 selects the completed text, 2 the remove-card text, and any other value, 0 and
            // negatives included, the terminal-ready text.
            if (__texto == 1)
                return this.mensajeCompletada;
            else if (__texto == 2)
                return this.mensajeRetireTarjeta;

            return this.mensajeTerminalListo;
        }

        /*
         * Constructor del Mensaje que Config. el PinPad (CF0)
         */
        internal Byte[] CF0(Boolean __configurar) {
            // With no configuration requested an empty array is returned and no settings are read.
            if (__configurar) {
                // Estructura de datos del Mensaje de Configuración del PinPad
                string _initialData = "0937";
                string _amountLabel = Utilidades.StringToHexa("Bs ");
                string _amounts = "6000F0F040";
                // The Op1b settings are combined from b7 down to b0, passed to BinToHex and
                // left-padded to two characters.
                string _amounts1 = Utilidades.BinToHex(Settings.Default.Op1b7+Settings.Default.Op1b6+Settings.Default.Op1b5+Settings.Default.Op1b4+Settings.Default.Op1b3+Settings.Default.Op1b2+Settings.Default.Op1b1+Settings.Default.Op1b0, 4).PadLeft(2, '0');
                // Each timeout becomes lowercase hex padded to two digits, e.g. 30 gives "1e"; a
                // value above 255 gives three or more digits and shifts every later field.
                string _FallbackTimeout = Convert.ToString(Settings.Default.TimeoutFallback, 16).PadLeft(2, '0');
                string _PictureTimeout = Convert.ToString(Settings.Default.TimeoutWaitInsertCard, 16).PadLeft(2, '0');
                string _TCTimeout = Convert.ToString(Settings.Default.TimeoutToCapture, 16).PadLeft(2, '0');
                string _BitmapTimeout = Convert.ToString(Settings.Default.Target, 16).PadLeft(2, '0');
                string _MaximumBitmapInstructionTarget = Convert.ToString(Settings.Default.MaxTarget, 16).PadLeft(2, '0');
                string _RFU = Convert.ToString(0).PadLeft(12, '0');
                string _DebugControlMask = Settings.Default.DebugControl.PadLeft(2, '0');
                // Each prompt is exactly 16 characters (the last one 32) because the fields are
                // positional; keep those widths when editing the text.
                string _msg1 = Utilidades.StringToHexa("Espere...       ");
                string _msg2 = Utilidades.StringToHexa("Inserte Tarjeta ");
                string _msg3 = Utilidades.StringToHexa("Ingrese PIN:    ");
                string _msg4 = Utilidades.StringToHexa("Ultimo Intento  ");
                string _msg5 = Utilidades.StringToHexa("FIRM.ELECTRONICA   INCORRECTA   ");
                string _Unused = Convert.ToString(1).PadLeft(2, '0');
                string _otherConfig = Utilidades.BinToHex(Settings.Default.Op2b1+Settings.Default.Op2b0, 2).PadLeft(2, '0');
                RFU = Convert.ToString(0).PadLeft(60, '0');

                // The order of this concatenation is the message layout; resizing or reordering
                // any part moves every field after it.
                return Utilidades.HexToByteArray(_initialData + _amountLabel + _amounts + _amounts1 + _FallbackTimeout + _PictureTimeout + _TCTimeout + _BitmapTimeout + _MaximumBitmapInstructionTarget + _RFU + _DebugControlMask + _msg1 + _msg2 + _msg3 + _msg4 + _msg5 + _Unused + _otherConfig + RFU);
            } else {
                return (new Byte[0]);
            }
        }

        /*
         * Constructor del Mensaje para (ICA)
         */
        internal Byte[] ICA(MensajeISO __mensaje) {
            // Refreshes the shared transaction time before it is embedded below; IC1 refreshes it
            // again.
            FechaHoraTxn = Utilidades.TiempoTxn();
            // Twelve zero digits fill this field; the amount itself comes from DE004.
            string _Amount = (0).ToString().PadLeft(12, '0');
            string _forceOnline = Settings.Default.ForzarEnLinea.PadLeft(2, '0');   //lo enviamos en un mismo byte
            OperacionesDeValidacion = Utilidades.BinToHex(Settings.Default.OpVb1 + Settings.Default.OpVb0, 2).PadLeft(2, '0'); //ponemos los parametros de salidas de lon campo dataIn
            RFU = Convert.ToString(0).PadLeft(62, '0');
            TLV = "002A9F395F348A5F2A578284959A9B9C9F029F039F099F109F1A9F1E9F269F279F339F349F359F369F379F41";
            string _suffix1 = "03";
            string _suffix2 = "01";  //Las opciones son 0x00 Fallback reglas , 0x01 Fallback TC , 0x02 Cancelar
            string _suffix3 = "16";

            // DE004 is joined without padding here, unlike in OtrasSolicitudes, so it must already
            // have the width the layout expects; a null DE004 or DE056 adds nothing, since C#
            // concatenation treats null as empty.
            return Utilidades.HexToByteArray(mensajeInserteTarjeta + FechaHoraTxn + __mensaje.DE004 + _Amount + _forceOnline + OperacionesDeValidacion + RFU + TLV + _suffix1 + _suffix2 + _suffix3 + __mensaje.DE056);
        }

        /*
         * Constructor del Mensaje ICC de Cierre
         */
        internal Byte[] IC1(MensajeISO __mensaje) {
            TAGS tags = TAGS.T4F;
            string _cierreOp = "00";
            // The host response code picks the close option: 00 keeps 00 and parses DE055, 90
            // gives 01, 91, 96 and 97 give 02, and any other code also leaves 00.
            switch (__mensaje.DE039) {
                case "00":
                    if (__mensaje.DE055 != null && __mensaje.DE055 != "") {
                        // DE055 is prefixed with its length as three digits, e.g. 86 characters
                        // gives "086" followed by the data, before TagEMV parses it in mode V.
                        TagEMV.DesgloseChip(0, (__mensaje.DE055.Length.ToString().PadLeft(3, '0') + __mensaje.DE055), ref tags, 'V');
                    }
                    break;

                case "90":
                    _cierreOp = "01";
                    break;

                case "91":
                case "96":
                case "97":
                    _cierreOp = "02";
                    break;

                default:
                    break;
            }
            // Only an approval is sent as 00; every other code goes as XX. DE039 must not be null:
            // the switch sends null to default, but Equals here would throw.
            string _Reserved = Utilidades.StringToHexa((__mensaje.DE039.Equals("00")) ? __mensaje.DE039 : "XX");
            // A missing DE038 is replaced by six zeros.
            string _AmountAut = Utilidades.StringToHexa((__mensaje.DE038==null) ? "000000" : __mensaje.DE038);
            FechaHoraTxn = Utilidades.TiempoTxn();
            RFU = ("0").PadLeft(64, '0');
            TLV = "00099F269F27959F369F41";

            return Utilidades.HexToByteArray(_cierreOp + _Reserved + _AmountAut + FechaHoraTxn + RFU + TLV);
        }

        /*
         * Construye el Mensaje que consulta la loacalzacion del pin en el teclado
         */
        internal byte[] LWK(MensajeISO __mensaje) {
            // A null DE056 yields 16 zero bytes; otherwise DE056 is sent as given.
            if (__mensaje.DE056==null) {
                return Utilidades.HexToByteArray("00000000000000000000000000000000");
            } else {
                return Utilidades.HexToByteArray(__mensaje.DE056);
            }
        }

        /*
         * Construye el Mensaje RMV para remover la Tarjeta del PinPad
         */
        internal byte[] OtrasSolicitudes(MensajeISO __mensaje)
        {
            // The amount is left-padded to 12 digits, e.g. "1500" becomes "000000001500", giving 6
            // bytes; a null DE004 throws here.
            return Utilidades.HexToByteArray((__mensaje.DE004).PadLeft(12, '0'));
        }
    }
}
