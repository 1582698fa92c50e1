/*
 * Runs a PIN pad session in two calls to inicio that share static state. The first call runs while
 * continuar is false. It fills an ISO message from the host message, finds the USB device and its
 * serial port, and runs the operation loop. A later call, made after continuar was set, adds the
 * host's approval fields and runs a closing operation for either chip or stripe. llamadosPinPad
 * repeatedly exchanges with the PIN pad through ConexionPinPad and branches on the returned code.
 * An operation code with a leading '*' chains a follow-up step. The second call relies on
 * detalles, IsoMerchant, puerto, comunicacion and chip as the first call left them.
 */
using System.Linq;
using System.Collections.Generic;
using System.IO.Ports;
using OpenIsoLanverix;
using MerchantPOS.Properties;
using MerchantPOS.Modo_Captura;
using MerchantPOS.Trazas;
using MerchantPOS.Comunicacion;
using MerchantPOS.Generalidades_PinPad;

namespace MerchantPOS
{
    public class Principal
    {
        #region atributos
        internal static ConexionUSB comunicacion;
        public static bool financiero { get; set; } = false;
        public static bool chip = false;
        public static string SerialTerminal;
        /// <summary>
        /// Set to true only when a HOST or DEB operation answers "00". It routes the next inicio
        /// call into the closing branch.
        /// </summary>
        public static bool continuar = false;
        internal static DetalleDispositivos detalles = null;
        internal static MensajeISO IsoMerchant = null;
        internal static SerialPort puerto = null;
        /// <summary>
        /// Last response code from the PIN pad, which inicio returns. operacionAuxiliar holds the
        /// last operation that answered "00".
        /// </summary>
        private static string resultado;
        private static string operacionAuxiliar;

        #endregion

        #region sobrecarga de funciones

        /// <summary>
        /// Returns the last PIN pad response code, or "C0" when no configured device id matches any
        /// USB entry.
        /// </summary>
        public static string inicio(ref Iso8583 msgISO_VPOS, ref string Operacion, ref DetalleRecibo infoAdicional, bool __flag)
        {
            //msgISO_VPOS: respuesta del Iso de la operacion
            //operacion: clave para operar en el PinPad
            //infoAdicional: solo aplica para recibos
            //__flag: comportamiento del ciclo cerrado (enclausurado)
            #region Variables
            string puertoEncontrado = string.Empty;
            // Reset on every call so that a code from an earlier session is not returned or reused
            // as the next operation.
            resultado = string.Empty;
            operacionAuxiliar = string.Empty;
            #endregion


            financiero = __flag;
            if (!continuar)
            {
                detalles = new DetalleDispositivos();
                IsoMerchant = new MensajeISO();
                #region carga data ISO
                IsoMerchant.DE003 = msgISO_VPOS[3];
                IsoMerchant.DE004 = msgISO_VPOS[4];
                IsoMerchant.DE019 = 862;
                IsoMerchant.DE024 = "0121";
                IsoMerchant.DE025 = "00";
                IsoMerchant.DE041 = SerialTerminal;
                IsoMerchant.DE049 = 937;
                IsoMerchant.DE056 = msgISO_VPOS[56];
                IsoMerchant.DE060 = msgISO_VPOS[60];
                IsoMerchant.DE061 = "00000002005";
                #endregion


                #region carag de settings x modelo de equipo

                // Picks the manufacturer and port from the first matching USB entry.
                // puertoEncontrado stays empty if nothing matches.
                DetallesPuertoUniversal(infoUSB.ObtenerInfoUSB(), ref detalles, ref puertoEncontrado);
                comunicacion = new ConexionUSB(detalles.idFabricante);

                #endregion
                if (!puertoEncontrado.Equals(""))
                {
                    puerto = seteo(puertoEncontrado);
                    Operacion = detalles.codigoInicio;
                    llamadosPinPad(ref IsoMerchant, ref msgISO_VPOS, ref Operacion);
                    // operacionAuxiliar stays empty if no exchange answered "00". In that case
                    // Operacion keeps whatever the loop last reached.
                    if (!operacionAuxiliar.Equals(string.Empty))
                        Operacion = operacionAuxiliar;
                }
                else
                { resultado = "C0"; }
            }
            else
            {
                #region carga data ISO
                IsoMerchant.DE038 = msgISO_VPOS[38];
                IsoMerchant.DE039 = msgISO_VPOS[39];
                #endregion
                // chip was set in the first call from field 22 of the host message.
                if (chip)
                {
                    IsoMerchant.DE055 = msgISO_VPOS[55];
                    Operacion = detalles.codigoCierreChip;
                    ConexionUSB.tipoTexto = 2;
                }
                else
                {
                    ConexionUSB.tipoTexto = 1;
                    Operacion = detalles.codigoCierreBanda;
                }
                llamadosPinPad(ref IsoMerchant, ref msgISO_VPOS, ref Operacion);
                infoAdicional = IsoMerchant.infoRecibo;
                // Unlike the first branch, this always overwrites Operacion, even with an empty
                // string when nothing answered "00".
                Operacion = operacionAuxiliar;
            }

            return resultado;
        }

        #endregion

        #region control de llamados

        /// <summary>
        /// Outer loop: choose controls for the current operation, then exchange with the PIN pad
        /// until Seguir turns false. ConexionPinPad may rewrite __operacion through ref, and that
        /// new value drives the next pass.
        /// </summary>
        private static void llamadosPinPad(ref MensajeISO mVpos, ref Iso8583 msgISO_VPOS, ref string __operacion)
        {
            ControlOperaciones controlOperaciones = new ControlOperaciones();
            while (true)
            {
                controlOperaciones.tipoOperacion(__operacion);
                while (controlOperaciones.Seguir)
                {
                    // Cleared before each exchange so that only a "00" on the latest HOST or DEB
                    // operation leaves it true.
                    continuar = false;
                    resultado = comunicacion.ConexionPinPad(ref __operacion, ref mVpos, ref puerto, ref msgISO_VPOS);
                    controlOperaciones.tipoOperacion(__operacion);
                    //swtich por respuesta 
                    switch (resultado)
                    {
                        case "77":
                            // A "77" answer switches to V08 and keeps the inner loop running.
                            __operacion = "V08";
                            break;
                        case "00":
                            #region Solo aplica para transacciones finacieras
                            if (__operacion.Equals("HOST") || __operacion.Equals("DEB"))
                            { 
                                // Chip mode holds when the first two characters of field 22 are
                                // "05". For example, "051" gives true and "021" gives false.
                                chip = msgISO_VPOS[22].Substring(0, 2) == "05";
                                continuar = true;
                            }
                            #endregion
                            operacionAuxiliar = __operacion;
                            // In financial mode the inner loop keeps going with whatever operation
                            // ConexionPinPad set. Otherwise one success ends it.
                            if (financiero)
                                break;
                            controlOperaciones.Seguir = false;
                            break;
                        default:
                            controlOperaciones.Seguir = false;
                            break;
                    }
                }
                // The session is left open so that the closing call of inicio can reuse the port
                // and device.
                if (continuar)
                    break;
                else
                    DetalleDispositivos.CierreSesion(puerto, comunicacion);
                // A non-financial success resumes from the last successful operation. If key
                // loading is enabled and that code starts with '*', key loading takes over with
                // the '*' removed and the loop ends.
                if (resultado.Equals("00") && !financiero)
                {
                    __operacion = operacionAuxiliar;
                    if (Settings.Default.Solicitud_CargaPk && __operacion.Contains("*"))
                    {
                        #region aplicativo para actualizar o hacer carga de llves en equipo
                        LlavesPinPad.comPinPad = comunicacion;
                        LlavesPinPad.portPinPad = puerto;
                        LlavesPinPad.isoMerchant = mVpos;
                        LlavesPinPad.isoToMercury = msgISO_VPOS;
                        resultado = LlavesPinPad.CargaActualizacionLlaves(__operacion.Remove(0, 1));
                        break;
                        #endregion
                    }
                    continue;
                }
                // A '*' prefix means run the rest of the code next. For example, "*E06" becomes
                // "E06" and the outer loop repeats.
                if (__operacion.Contains("*"))
                {
                    __operacion = __operacion.Remove(0, 1); continue;
                }
                else break;
            }
        }
        #endregion

        #region Detalles PinPad
        //definiciones de acceso y configuraciones x equipo

        internal static SerialPort seteo(string caption)
        {
            return new SerialPort(caption);
        }

        /// <summary>
        /// Each USB entry is checked against the three configured device ids, and the first entry
        /// whose id contains one of them wins. Outside Unix the port is the text between
        /// parentheses, so "USB Serial (COM3)" gives "COM3". OperacionInicialPinPad runs even when
        /// nothing matched.
        /// </summary>
        public static void DetallesPuertoUniversal(List<infoUSB> lista, ref DetalleDispositivos __dispositivos, ref string __puerto)
        {
            bool consegido = false;

            Dictionary<string, DetalleDispositivos.Fabricante> settingsFabricantes = new Dictionary<string, DetalleDispositivos.Fabricante> {
                {Settings.Default.idVx810, DetalleDispositivos.Fabricante.Verifone},
                {Settings.Default.idVx820,DetalleDispositivos.Fabricante.Verifone},
                {Settings.Default.idIpp320,DetalleDispositivos.Fabricante.Ingenico }
            };

            foreach (infoUSB item in lista)
            {
                // Stops scanning once the first match has been taken.
                if (consegido)
                    break;

                foreach (KeyValuePair<string, DetalleDispositivos.Fabricante> kvp in settingsFabricantes)
                    if (item.IdDispositivo.Contains(kvp.Key))
                    {
                        __dispositivos.idFabricante = kvp.Value;
                        if(!infoUSB.ambiente.Equals("Unix"))
                            __puerto = item.IdPuerto.Substring(item.IdPuerto.IndexOf('(') + 1, item.IdPuerto.IndexOf(')') - (item.IdPuerto.IndexOf('(') + 1));
                        else
                            __puerto = item.IdPuerto;
                        consegido = true;
                        break;
                    }
            }
            __dispositivos.OperacionInicialPinPad(ref __dispositivos);
        }
        #endregion
    }
}
