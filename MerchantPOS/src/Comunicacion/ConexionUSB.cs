/*
 * Drives a serial-port exchange with a PIN pad, one requested operation per call. ConexionPinPad
 * is the entry point. It asks ControladorPinPad for the request bytes and opens the port through
 * Conexion. It then loops: Escribir writes dataPinPadSnd, and Recibir, SolicitudExpirada and
 * ValidacionEntrada read and judge the reply, until seguirProceso is cleared. All state is held in
 * static members, so the port, the InteraccionPinPad record, the retry counter and the
 * ControlOperaciones object are shared by every instance and every call. Results are short string
 * codes: "00" is success, and the others come from caught exceptions, timeouts, retries or the
 * parsed reply.
 */
using System;
using System.IO.Ports;
using MerchantPOS.Generalidades_PinPad;

namespace MerchantPOS.Comunicacion
{
    /// <summary>
    /// Every field and property that the methods touch is static, so calls made through different
    /// instances act on the same port and the same exchange record.
    /// </summary>
    class ConexionUSB
    {
        /// <summary>
        /// The port is handed in by the caller of ConexionPinPad and stored there; this class
        /// configures and opens it but never creates it, so that call must come before any path
        /// that uses the port.
        /// </summary>
        static SerialPort puertoCom;
        /// <summary>
        /// Operation code of the current exchange, stored at the start of ConexionPinPad and read
        /// again by RecibirParalelo.
        /// </summary>
        private static String operacionSolicitada;

        #region Propiedades de la clase
        /// <summary>
        /// Device maker set by the constructor; ConexionPinPad passes it to each ReceptorPinPad
        /// that parses a reply frame.
        /// </summary>
        internal static DetalleDispositivos.Fabricante idProveedor { get; set; }
        /// <summary>
        /// Exchange record for the current call, replaced at the start of each ConexionPinPad. Its
        /// seguirProceso flag keeps the send loop running, dataPinPadSnd holds the next bytes to
        /// write, dataPinPadRcv the last bytes read, and codigoRespuesta the running result code.
        /// </summary>
        static InteraccionPinPad interaccionPP { get; set; }
        static ControladorPinPad solicitudVpos { get; set; }
        /// <summary>
        /// Counter for 0x15 and 0x21 replies. It is reset to 1 before each send loop, and
        /// ValidacionEntrada ends the exchange once it reaches 3.
        /// </summary>
        static int intentos { get; set; }
        /// <summary>
        /// Receives the operation code through tipoOperacion, after which Condicion, Espera, Datos,
        /// EsperaAdicional and MismoPuerto are read from it; the constructor creates it and all
        /// static methods share it.
        /// </summary>
        static ControlOperaciones control { get; set; }
        /// <summary>
        /// Copied into the ControladorPinPad before it builds the request bytes.
        /// </summary>
        internal static int tipoTexto { get; set; }
        #endregion

        #region Constructor de la clase
        /// <summary>
        /// Because the members it sets are static, building a second instance replaces the maker
        /// and the control object that the first instance uses as well.
        /// </summary>
        public ConexionUSB(DetalleDispositivos.Fabricante idFabricante)
        {
            idProveedor = idFabricante;
            control = new ControlOperaciones();

        }
        #endregion

        #region Funciones de la clase

        #region Conexion con el Serial Port
        /// <summary>
        /// Returns "00" when the port opens, or when it is already open and control.MismoPuerto is
        /// true. It returns "C4" when the port is open and MismoPuerto is false, and C1, C2 or C3
        /// for the three exception types that Open can raise here.
        /// </summary>
        private static String Conexion(String operacionSolicitada)
        {
            // The operation is handed to control first, so MismoPuerto is read only after
            // tipoOperacion has seen this operation.
            control.tipoOperacion(operacionSolicitada);
            String __codigoTransaccion;
            if (!puertoCom.IsOpen)
            {
                // Line settings are applied only while the port is closed, since the already-open
                // branch returns without touching them: 19200 baud, no parity, 8 data bits, 1 stop
                // bit, a 2200 ms write timeout and a 6000 ms read timeout.
                puertoCom.BaudRate = 19200;
                puertoCom.Parity = Parity.None;
                puertoCom.DataBits = 8;
                puertoCom.StopBits = StopBits.One;
                puertoCom.WriteTimeout = 2200;
                puertoCom.ReadTimeout = 6000;
                try
                {
                    puertoCom.Open();
                    __codigoTransaccion = "00";
                }
                catch (UnauthorizedAccessException)
                {
                    __codigoTransaccion = "C1";
                }
                catch (ArgumentException)
                {
                    __codigoTransaccion = "C2";
                }
                catch (System.IO.IOException)
                {
                    __codigoTransaccion = "C3";
                }
            }
            else
            {
                if (!control.MismoPuerto)
                {
                    return "C4";
                }
                else
                {
                    return "00";
                }

            }

            return __codigoTransaccion;
        }
        #endregion

        #region Escritura en la zona segura
        /// <summary>
        /// Writes the whole buffer in one call and maps the four caught exception types to C5, C6,
        /// C9 and C10; any other exception goes on to the caller.
        /// </summary>
        private static String Escribir(byte[] __trazaEnviar)
        {
            // A 1300 ms pause is added before the write, but only when the Solicitud_CargaPk
            // setting and Principal.financiero are both true.
            if (Properties.Settings.Default.Solicitud_CargaPk && Principal.financiero)
            {
                System.Threading.Thread.Sleep(1300);
            }

            try
            {
                puertoCom.Write(__trazaEnviar, 0, __trazaEnviar.Length);
                return "00";
            }
            catch (ArgumentNullException)
            {
                return "C5";
            }
            catch (TimeoutException)
            {
                return "C6";
            }

            catch (InvalidOperationException)
            {
                return "C9";
            }
            catch (NullReferenceException)
            {
                return "C10";
            }
        }
        #endregion

        #region Expiracion del tiempo de respuesta
        /// <summary>
        /// Espera hasta que haya la cantidad de información indicada en el puerto o se agote el tiempo.
        /// </summary>
        /// <param name="__tiempo">Tiempo de espera en milisegundos</param>
        /// <param name="__data">Cantidad de información a recibir</param>
        /// <returns>Si se agota el tiempo retorna true (expiró), de caso contrario retorna false (no ha expirado el tiempo)</returns>
        private static bool SolicitudExpirada(int __tiempo, int __data)
        {
            // Polls BytesToRead in a tight loop with no pause between checks. When __data is 0 the
            // first check passes and false comes back at once. On timeout it sets code "73",
            // queues bytes 06 04 and clears seguirProceso, so the send loop ends after its closing
            // write.
            bool tiempoExpirado = false;
            System.Diagnostics.Stopwatch cronometro = new System.Diagnostics.Stopwatch();
            cronometro.Start();

            while (!tiempoExpirado)
            {
                if (puertoCom.BytesToRead >= __data)
                {
                    break;
                }
                if (cronometro.ElapsedMilliseconds >= __tiempo)
                {
                    interaccionPP.codigoRespuesta = "73";
                    interaccionPP.dataPinPadSnd = Utilidades.HexToByteArray("0604");
                    interaccionPP.seguirProceso = false;
                    tiempoExpirado = true;

                }
            }

            return tiempoExpirado;
        }
        #endregion

        #region Lectura de la zona segura
        /// <summary>
        /// Esta Funcion recibe que fue lo que responde la zona segura sobre las operaciones realizadas.
        /// </summary>
        /// <param name="operacionSolicitada"></param>
        /// <param name="__validarAckPinpad"></param>
        private static void Recibir(String operacionSolicitada, bool __validarAckPinpad)
        {
            // Waits up to 2500 ms for at least one byte. When __validarAckPinpad is false, the
            // byte is left unread and the reply is taken as 0x15, which sends the exchange back
            // into the retry branch.
            if (!SolicitudExpirada(2500, 1))
            {
                ValidacionEntrada(__validarAckPinpad ? puertoCom.ReadByte().ToString("X2") : "15", operacionSolicitada, false);
            }
        }
        #endregion

        #region Validaciones de Respuestas
        /// <summary>
        /// Validacion de que opcion de respuestas tenemos a la recibida por la zona segura.
        /// </summary>
        /// <param name="__respuestaAck">Visto bueno de la zona segura en base a una solicitud</param>
        /// <param name="operacionSolicitada"></param>
        /// <param name="__rspControlador">Se verifica si los datos en el buffer del operativo son correctos</param>
        private static void ValidacionEntrada(String __respuestaAck, String operacionSolicitada, bool __rspControlador)
        {
            // The reply code is stored and also converted into the next bytes to send, so any
            // branch that does not overwrite dataPinPadSnd echoes the reply; on "06" this queues
            // the single byte 0x06.
            interaccionPP.codigoRespuesta = __respuestaAck;
            interaccionPP.dataPinPadSnd = Utilidades.HexToByteArray(__respuestaAck);

            // In controller mode the code has come from ReceptorPinPad, and only the closing bytes
            // are chosen.
            if (__rspControlador)
            {
                RespuestaControlador(interaccionPP.codigoRespuesta);
            }
            else
            {
                if (Properties.Settings.Default.ActivarTrazas)
                {
                    Console.WriteLine("RSP ACK = > " + __respuestaAck);
                }


                switch (__respuestaAck)
                {
                    case "06":

                        // The operation is handed to control again, and its Condicion decides
                        // whether the send loop goes on after this reply.
                        control.tipoOperacion(operacionSolicitada);

                        interaccionPP.codigoRespuesta = "00";
                        interaccionPP.seguirProceso = control.Condicion;

                        // On a host whose infoUSB.ambiente is "Unix" with EsperaAdicional set, the
                        // shared control.Espera is doubled in place before the pause; for example,
                        // 500 ms becomes 1000 ms.
                        if (infoUSB.ambiente.Equals("Unix") && control.EsperaAdicional)
                        {
                            control.Espera *= 2;
                        }

                        System.Threading.Thread.Sleep(control.Espera);

                        // When no further exchange follows and control.Datos is 0, only 0x04 is
                        // queued and nothing is read.
                        if (!interaccionPP.seguirProceso && control.Datos == 0)
                        {
                            interaccionPP.dataPinPadSnd = Utilidades.HexToByteArray("04");
                            break;
                        }

                        // Waits up to 25000 ms for control.Datos bytes, then reads all bytes
                        // waiting, which may be more than Datos. On timeout, SolicitudExpirada has
                        // already set code 73.
                        if (!SolicitudExpirada(25000, control.Datos))
                        {
                            interaccionPP.dataPinPadRcv = new byte[puertoCom.BytesToRead];
                            puertoCom.Read(interaccionPP.dataPinPadRcv, 0, interaccionPP.dataPinPadRcv.Length);

                            if (Properties.Settings.Default.ActivarTrazas)
                            {
                                Console.WriteLine(operacionSolicitada + " RSP => " + interaccionPP.dataPinPadRcv.Length + " bytes");
                            }

                            // For operation Z62, a one-byte reply becomes code "77" and stops the
                            // exchange.
                            if (interaccionPP.dataPinPadRcv.Length == 1 && operacionSolicitada.Equals("Z62"))
                            {
                                interaccionPP.codigoRespuesta = "77";
                                interaccionPP.seguirProceso = false;
                            }
                        }

                        break;
                    case "15":
                    case "21":

                        // intentos starts at 1. A 0x15 reply moves it 1 → 2 and queues 06 15. The
                        // next reply is then assumed to be 0x15 by Recibir, which moves it 2 → 3.
                        // The third pass queues 04, stops the loop and leaves codigoRespuesta
                        // holding the reply code.
                        if (intentos == 3)
                        {
                            interaccionPP.dataPinPadSnd = Utilidades.HexToByteArray("04");
                            interaccionPP.seguirProceso = false;
                        }
                        else
                        {
                            // Only 0x15 rearms the send: the code is reset to "00", bytes 06 15
                            // are queued, and intentosRcv is cleared. For 0x21, codigoRespuesta
                            // stays "21" and the queued bytes are the single 0x21 set above.
                            if (__respuestaAck.Equals("15"))
                            {
                                interaccionPP.codigoRespuesta = "00";
                                interaccionPP.dataPinPadSnd = Utilidades.HexToByteArray("06" + __respuestaAck);
                                System.Threading.Thread.Sleep(175);
                                interaccionPP.intentosRcv = false;
                            }

                            intentos++;
                        }

                        break;
                    default:
                        // Any other reply byte ends the exchange through RespuestaControlador, and
                        // since that code is not "00", bytes 06 04 are queued.
                        RespuestaControlador(interaccionPP.codigoRespuesta);
                        break;
                }
            }
        }
        #endregion

        #region Verificacion del controlador y puertos
        /// <summary>
        /// Verificacion de si los datos reicibios son correctos.
        /// </summary>
        /// <param name="__codigo">Valor de respuesta de la zona segura</param>
        private static void RespuestaControlador(String __codigo)
        {
            // A "00" code queues 0x06, while any other code queues 06 04; the exchange stops in
            // both cases, and the 100 ms pause comes before the caller's closing write.
            interaccionPP.dataPinPadSnd = Utilidades.HexToByteArray(__codigo.Equals("00") ? "06" : "0604");
            interaccionPP.seguirProceso = false;
            System.Threading.Thread.Sleep(100);

        }
        #endregion

        #endregion

        /// <summary>
        /// Returns the final codigoRespuesta. __operacion can be replaced for the caller, first by
        /// idCierrePinPad and later by a follow-up operation that ReceptorPinPad returns. The
        /// message objects travel by ref so that the receptor can fill them.
        /// </summary>
        internal String ConexionPinPad(ref String __operacion, ref Trazas.MensajeISO __trazaEntrada_VPOS, ref SerialPort puerto, ref OpenIsoLanverix.Iso8583 __trazaSalida_VPOS)
        {

            String __datRespuesta = String.Empty;
            // A fresh exchange record per call keeps flags and buffers left by an earlier call out
            // of this one.
            interaccionPP = new InteraccionPinPad();
            operacionSolicitada = __operacion;
            puertoCom = puerto;
            solicitudVpos = new ControladorPinPad(operacionSolicitada);

            // If ControladorPinPad rejects the operation, its code becomes the result, and the
            // port is neither opened nor written.
            if (solicitudVpos.evaluacionCodigo.Equals("00"))
            {

                solicitudVpos.texto = tipoTexto;

                interaccionPP.dataPinPadSnd = solicitudVpos.solicitudOperacion(__trazaEntrada_VPOS);

                if (solicitudVpos.idCierrePinPad != "")
                {
                    __operacion = solicitudVpos.idCierrePinPad;
                }

                interaccionPP.codigoRespuesta = Conexion(operacionSolicitada);
            }
            else
            {
                interaccionPP.codigoRespuesta = solicitudVpos.evaluacionCodigo;
            }

            // The send loop runs only after a successful open. Each pass writes dataPinPadSnd and
            // waits for a reply; if the exchange is still going with code "00", it hands the
            // received frame to ReceptorPinPad.
            if (interaccionPP.codigoRespuesta == "00")
            {
                intentos = 1;
                while (interaccionPP.seguirProceso)
                {

                    if (Properties.Settings.Default.ActivarTrazas)
                    {
                        Console.WriteLine(operacionSolicitada + " REQ => " + interaccionPP.dataPinPadSnd.Length + " bytes");
                    }

                    interaccionPP.codigoRespuesta = Escribir(interaccionPP.dataPinPadSnd);

                    if (interaccionPP.codigoRespuesta == "00")
                    {
                        // intentosRcv decides whether Recibir reads the reply byte or assumes 0x15
                        // without reading.
                        Recibir(operacionSolicitada, interaccionPP.intentosRcv);


                        if (Properties.Settings.Default.ActivarTrazas)
                        {
                            Console.WriteLine("RSP COD = > " + interaccionPP.codigoRespuesta);
                        }

                        if (interaccionPP.seguirProceso && interaccionPP.codigoRespuesta == "00")
                        {
                            var receptor = new ReceptorPinPad(idProveedor);

                            // Only frames longer than 4 bytes are parsed. The parsed code passes
                            // through ValidacionEntrada in controller mode, which queues the
                            // closing bytes and stops the loop; shorter frames leave the loop
                            // writing the bytes already queued.
                            if (interaccionPP.dataPinPadRcv.Length > 4)
                            {
                                ValidacionEntrada(receptor.leerTrazaPinPad(interaccionPP.dataPinPadRcv, ref __trazaEntrada_VPOS, ref __trazaSalida_VPOS, ref __datRespuesta), __datRespuesta, true);
                            }

                            if (Properties.Settings.Default.ActivarTrazas)
                            {
                                Console.WriteLine("SOL ADD = > " + __datRespuesta);
                            }

                            if (__datRespuesta != "")
                            {
                                __operacion = __datRespuesta;
                            }

                            // Emptied after each handled frame, so the length check above sees 0
                            // unless a later pass reads a new frame.
                            interaccionPP.dataPinPadRcv = new byte[0];
                        }
                    }
                    else
                    {
                        // A failed write ends the loop with the write's C code as the result; the
                        // closing write below still runs, and its code is ignored.
                        interaccionPP.seguirProceso = false;
                    }
                }

                // Closing write of whatever the last step queued, such as 06, 06 04 or 04; its
                // result code is not kept.
                Escribir(interaccionPP.dataPinPadSnd);
            }

            return interaccionPP.codigoRespuesta;
        }

        /// <summary>
        /// Reads a reply in one step, like the 0x06 branch of ValidacionEntrada. It uses
        /// control.Espera both as the pause and as the time limit, and it reads as soon as
        /// BytesToRead reaches control.Datos; when Datos is 0 that happens at once and can yield an
        /// empty array.
        /// </summary>
        private void RecibirParalelo()
        {
            control.tipoOperacion(operacionSolicitada);

            interaccionPP.codigoRespuesta = "00";
            interaccionPP.seguirProceso = control.Condicion;

            System.Threading.Thread.Sleep(control.Espera);

            // Queues 0x04 when no further exchange and no data are expected, but still goes on to
            // the read loop.
            if (!interaccionPP.seguirProceso && control.Datos == 0)
            {
                interaccionPP.dataPinPadSnd = Utilidades.HexToByteArray("04");
            }

            System.Diagnostics.Stopwatch cronometro = new System.Diagnostics.Stopwatch();
            cronometro.Start();
            bool tiempoVencido = false;

            while (!tiempoVencido)
            {
                if (puertoCom.BytesToRead >= control.Datos)
                {

                    interaccionPP.dataPinPadRcv = new byte[puertoCom.BytesToRead];
                    puertoCom.Read(interaccionPP.dataPinPadRcv, 0, interaccionPP.dataPinPadRcv.Length);
                    return;
                }
                // On timeout the code becomes "73", and RespuestaControlador queues 06 04 and
                // stops the exchange.
                if (cronometro.ElapsedMilliseconds >= control.Espera)
                {
                    interaccionPP.codigoRespuesta = "73";
                    interaccionPP.dataPinPadSnd = Utilidades.HexToByteArray("0604");
                    interaccionPP.seguirProceso = false;
                    tiempoVencido = true;

                    RespuestaControlador(interaccionPP.codigoRespuesta);

                }
            }
        }
    }
}
