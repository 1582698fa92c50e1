/*
 * Decodes a magnetic-stripe track into PAN, expiry and service code, then picks the processing
 * route from that code. DesgloseBanda fills the MensajeISO and the static CodigoServicio, and
 * ValidacionBanda must follow it, since it switches on that stored value.
 * InformacionComplementaria identifies the card from the first six PAN digits, builds the host
 * message and sets the operation type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OpenIsoLanverix;
using VPOS_Comercios;
using MerchantPOS.Trazas;
using MerchantPOS.Generalidades_PinPad;

namespace MerchantPOS.Modo_Captura
{
    class Track
    {
        /// <summary>
        /// Static and shared: the last DesgloseBanda call decides what ValidacionBanda sees; it is
        /// 0 after a failed parse.
        /// </summary>
        internal static int CodigoServicio { get; set; }

        internal static void DesgloseBanda(String __traza, ref MensajeISO __datosVpos) {
            /**
            * Tracks con 16 digitos - Ejemplo Track 2
            * Estructura ISO 07
            * Delimitador Inicial : ;
            * 5415800048930158=370610
            * Delimitador FINAL : ?
            * ;5415800048930158=3706101930012345?
            * ;5239190110170467=470610193201?
            */
            String track = __traza.Replace("'", "?").
                                        Replace("$", "?").
                                        Replace("\x02", "?").
                                        Replace("\x03", "?").
                                        Replace("\x12", "?").
                                        Replace("]", "?").
                                        Replace("\x00", ";");

            // Terminator characters were turned into ? and NUL into ;, so the span runs from just
            // after the first ; to the last ?. With no ; the span starts at 0; with no ? Substring
            // throws and the catch sets the code to 0.
            Int32 inicio = track.IndexOf(';') + 1,
            final = track.LastIndexOf('?');
            Char separador = '=';
            Int32 contieneSeparador = 0;
            try {
                String pan_split = track.Substring(inicio, final - inicio);

                // An = means the =-separated format, stored in DE035 and padded with F to an even
                // length; otherwise the ^-separated format goes to DE045, padded with 0.
                if (pan_split.Contains(separador)) {
                    contieneSeparador = pan_split.IndexOf(separador);
                    __datosVpos.DE002 = pan_split.Substring(0, contieneSeparador);
                    __datosVpos.DE045 = null;
                    __datosVpos.DE035 = (pan_split.Length % 2 == 1) ? pan_split + "F" : pan_split;
                } else {
                    separador = '^';
                    if (pan_split.Contains('%')) {
                        // Drops the first character, wherever the % was found.
                        pan_split = pan_split.Remove(0, 1);
                    }
                    contieneSeparador = pan_split.LastIndexOf(separador);
                    // The PAN starts at index 1, skipping the leading format character, and ends
                    // at the first ^; expiry and service code follow the last ^.
                    __datosVpos.DE002 = pan_split.Substring(1, pan_split.IndexOf(separador) - 1);
                    String titular = pan_split.Substring(pan_split.IndexOf(separador) + 1, contieneSeparador - 1 - pan_split.IndexOf(separador));
                    __datosVpos.DE035 = null;
                    __datosVpos.DE045 = (pan_split.Length % 2 == 1) ? pan_split + "0" : pan_split;
                }
                // For the first sample above, the = sits at index 16: DE014 is the next 4
                // characters, and the 3 after them, 101, become CodigoServicio.
                __datosVpos.DE014 = pan_split.Substring(contieneSeparador + 1, 4);
                CodigoServicio = Convert.ToInt32(pan_split.Substring(contieneSeparador + 5, 3));
                String discrecional = pan_split.Substring(contieneSeparador + 8, (pan_split.Length - (contieneSeparador + 8)));
            } catch {
                Track.CodigoServicio = 0;
            }
        }

        internal static void ValidacionBanda(ref MensajeISO __datosVpos, ref String codigoOperacion, ref String __tipoOperacion, Mensaje_Mercury irHost, char __terminal) {
            DetalleDispositivos detalleDispositivos_ = new DetalleDispositivos();
            switch (CodigoServicio) {
                case 101:
                    InformacionComplementaria(irHost, ref __datosVpos, ref __tipoOperacion);

                    break;

                case 121:
                    __datosVpos.DE022 = "021";
                    InformacionComplementaria(irHost, ref __datosVpos, ref __tipoOperacion);
                    break;

                case 201:
                case 220:
                case 621:
                    __datosVpos.DE022 = "801";

                    if (Properties.Settings.Default.Fallback) {
                        //Verificar que el Tipo fallback sea True, para Forzar el Ingreso de la Trarjeta
                        codigoOperacion = "F2";
                    } else if (CodigoServicio == 220) {
                        __tipoOperacion = detalleDispositivos_.CodigoOperacionDebito(__terminal + "B");
                    } else {
                        InformacionComplementaria(irHost, ref __datosVpos, ref __tipoOperacion);
                    }

                    break;

                case 120:
                    __tipoOperacion = detalleDispositivos_.CodigoOperacionDebito(__terminal + "B");
                    break;

                default:
                    codigoOperacion = "78";
                    break;
            }
        }

        internal static void InformacionComplementaria(Mensaje_Mercury irHost, ref MensajeISO __datosVpos, ref String __tipoOperacion) {
            EsquemaTarjeta esquema = new EsquemaTarjeta();
            DetalleRecibo infoRecibo = new DetalleRecibo();
            // DE002 needs at least six characters and they must be digits; fewer throw
            // ArgumentOutOfRangeException and non-digits a FormatException.
            esquema.IdentificadorEmisor(Convert.ToInt32(__datosVpos.DE002.Substring(0, 6)));
            irHost.ArmarMensaje(esquema.Tipo, __datosVpos);

            infoRecibo.productoTarjeta = esquema.Producto;
            infoRecibo.tipoTarjeta = esquema.Tipo;
            __datosVpos.infoRecibo = infoRecibo;

            // Only CREDITO routes to HOST; any other type, known or not, becomes DEB.
            __tipoOperacion = (esquema.Tipo.Equals("CREDITO")) ? "HOST" : "DEB";
        }
    }
}
