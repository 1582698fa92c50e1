/*
 * Exposes PIN pad operations as a WCF service class, and each operation runs through
 * Principal.inicio with an ISO 8583 message built from the request. Purchases first read the card
 * with the pad, then set processing code field 3 from the card type and the account type. After
 * that, one path posts the message to a REST endpoint taken from settings, and the other returns
 * it as hex for the caller. ProcesarRespuesta feeds the host reply, or a built-in default when
 * none came back, to the pad as operation E03 and fills the returned reply with receipt data.
 * Messages cross between methods as uppercase hex strings, made by BitConverter.ToString and read
 * back by BinaryGetBytes.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.ServiceModel;
using Newtonsoft.Json;
using MerchantPOS.Modo_Captura;
using System.IO.Ports;
using System.Management;
using MerchantPOS.Generalidades_PinPad;

namespace MerchantPOS.POS
{
    /// <summary>
    /// Each public method builds its own message and result object, and every result carries a
    /// numeric CodigoRespuesta, an Exito flag and a Mensaje text.
    /// </summary>
    public class Cliente : ICliente
    {

        /// <summary>
        /// Carga la nueva llave para la zona segura (PinPad)
        /// </summary>
        /// <param name="LlavePinPad">Llave para la zona segura</param>
        /// <returns></returns>
        public Objetos.RespuestaSolvaTia CargarLLaveTrabajo(string LlavePinPad)
        {
            // The pad is cleared and given 2000 ms before the key load, and the clearing result is
            // not checked.
            LimpiarPinPad();
            System.Threading.Thread.Sleep(2000);
            Objetos.RespuestaSolvaTia __result = new Objetos.RespuestaSolvaTia();
            LlavesPinPad.PublicKey();

            try
            {
                //Establezco el codigo ISO
                OpenIsoLanverix.Iso8583 __iso = new OpenIsoLanverix.Iso8583();

                //Se le informa el tipo de operacion CODIGO DE PROCESAMIENTO
                __iso[3] = "004000";

                //Se le informa la Llave para la zona segura
                __iso[56] = LlavePinPad;

                string __operacion = String.Empty;
                DetalleRecibo recibo = new DetalleRecibo();
                
                string __responsePOS = Principal.inicio(ref __iso, ref __operacion, ref recibo, false);

                if(__responsePOS != "00")
                {
                    // A numeric device code becomes the result code, so "05" gives 5, while codes
                    // such as "C1" that do not parse as int become 99.
                    __result.CodigoRespuesta = int.TryParse(__responsePOS, out int __codigo) ? __codigo : 99;
                    __result.Exito = false;
                    __result.Mensaje = "Error del dispositivo al cargar la llave. Respuesta => " + __responsePOS;
                }
                else
                {
                    __result.CodigoRespuesta = 0;
                    __result.Exito = true;
                    __result.Mensaje = "Exito!";
                }

                return __result;
            }
            catch (Exception __ex)
            {
                // Exceptions from building, sending or reading the key-load message give code 99;
                // those from the clearing step, which runs before the try, are not caught here.
                __result.CodigoRespuesta = 99;
                __result.Exito = false;
                __result.Mensaje = "Error al cargar la llave. Debe desconectar y conectar nuevamente el dispositivo. Respuesta => " + __ex.Message;
                return __result;
            }
        }

        /// <summary>
        /// Pocesar compra con SolvaTia POS
        /// </summary>
        /// <param name="LLavePublica">Llave publica de su cuenta de solvatia, obligatorio</param>
        /// <param name="Cedula">Numero de Cedula Obligatorio</param>
        /// <param name="Monto">Monto a ser cobrado. Obligatorio</param>
        /// <param name="LlavePinPad">Llave de la zona segura (LLave para cifrar el PIN). Obligatorio</param>
        /// <param name="TipoCuenta">Tipo de Cuenta</param>
        /// <returns></returns>
        public Objetos.RespuestaSolvaTia CompraSolvaTia(string LLavePublica, string LLavePrivada, string Cedula, decimal Monto, string LlavePinPad, Objetos.TipoCuenta TipoCuenta)
        {
            // Reads the card once it succeeds, posts the message to the endpoint in settings, and
            // returns what ProcesarRespuesta makes of the host reply.
            Objetos.RespuestaSolvaTia __result = new Objetos.RespuestaSolvaTia();

            // intentos turns true only on a "00" card read, so a full pass runs once, and every
            // other outcome either returns or continues the loop.
            bool intentos = false;
            OpenIsoLanverix.Iso8583 __iso = new OpenIsoLanverix.Iso8583();
            DetalleRecibo recibo = new DetalleRecibo();

            string __responsePOS = String.Empty;
            string __tipoTarjeta = String.Empty;

            // Counts failed reads for the retry branch. Starting at 1 with a limit of 10 allows 11
            // reads in total, about 50 seconds of pauses, before giving up.
            int _reintentos = 1;

            while(!intentos)
            {
                //Se le informa el tipo de operacion CODIGO DE PROCESAMIENTO
                __iso[3] = "004000";

                //Se le informa el monto de la transaccion
                __iso[4] = (Monto * 100).ToString("000000000000").Replace(".", "").Replace(",", "");

                //Se le informa el modo de lectura (Banda Magnetica, Chip)
                __iso[22] = "051";

                //Se le informa la Llave para la zona segura
                __iso[56] = LlavePinPad;

                // __tipoTarjeta fills the operation slot and comes back holding the card type
                // compared with "DEB" below. The message is passed by ref and comes back with card
                // fields such as field 2, which is read later.
                __responsePOS = Principal.inicio(ref __iso, ref __tipoTarjeta, ref recibo, true);

                switch (__responsePOS)
                {
                    case "00":

                        #region Se configura el tipo de cuenta

                        // Debit cards take the processing code from the account type: Ahorro gives
                        // 004010, Corriente 004020, FAL 004040, and any other value 004020.
                        // Non-debit cards keep 004000.
                        if (__tipoTarjeta == "DEB")
                        {
                            switch (TipoCuenta)
                            {
                                case Objetos.TipoCuenta.Ahorro:

                                    //Se le informa el tipo de cuenta
                                    __iso[3] = "004010";

                                    break;

                                case Objetos.TipoCuenta.Corriente:

                                    //Se le informa el tipo de cuenta
                                    __iso[3] = "004020";

                                    break;

                                case Objetos.TipoCuenta.FAL:

                                    //Se le informa el tipo de cuenta
                                    __iso[3] = "004040";

                                    break;

                                default:
                                    //Se le informa el tipo de cuenta
                                    __iso[3] = "004020";

                                    break;
                            }
                        }
                        else
                        {
                            __iso[3] = "004000";
                        }

                        #endregion


                        intentos = true;
                        __result.Exito = true;

                        break;
                    // Codes "02" and "C1" fail at once with result codes 1 and 2, and no retry
                    // follows.
                    case "02":
                        __result.CodigoRespuesta = 1;
                        __result.Exito = false;
                        __result.Mensaje = "Lo sentimos, debe reiniciar la aplicación para volver a cargar las llaves de trabajo para el PinPad. De continuar con el inconveniente, por favor contáctenos a través del correo electronico soporte@pasarela.example";
                        break;

                    case "C1":
                        __result.CodigoRespuesta = 2;
                        __result.Exito = false;
                        __result.Mensaje = "Lo sentimos, debe reiniciar la aplicación para volver a cargar las llaves de trabajo para el PinPad. De continuar con el inconveniente, por favor contáctenos a través del correo electronico soporte@pasarela.example";
                        break;

                    default:

                        // Any other pad code waits 5000 ms and reads again; the eleventh failure
                        // gives result code 3.
                        if(_reintentos <= 10)
                        {
                            _reintentos++;

                            System.Threading.Thread.Sleep(5000);
                            continue;
                        }
                        else
                        {
                            __result.CodigoRespuesta = 3;
                            __result.Exito = false;
                            __result.Mensaje = "No se pudo procesar la transacción. Por favor intente nuevamente. De continuar con el inconveniente, por favor contáctenos a través del correo electronico soporte@pasarela.example";
                        }

                        break;
                }

                // Every failure branch above sets Exito to false, so only a "00" read gets past
                // this check.
                if(!__result.Exito)
                {
                    return __result;
                }

                //Se le informa el monto de la transaccion
                __iso[4] = (Monto * 100).ToString("000000000000").Replace(".", "").Replace(",", "");

                //Se limpian los campos no utilizados
                __iso[14] = null;
                // Fields 41 and 49 are cleared together with field 14 before packing, so the
                // posted block carries none of them.
                __iso[41] = null;
                __iso[49] = null;

                // The card number is kept aside. It goes into the CardNumber form field, is
                // removed before the DataBlock is packed, and is then put back so the message
                // handed to ProcesarRespuesta still has it.
                string __tarjeta = __iso[2];

                // The endpoint, the POST verb and the form content type are set here; the content
                // type is set again after the body is built.
                REST.RestClient client = new REST.RestClient()
                {
                    EndPoint = Properties.Settings.Default.UrlSolvaTia,
                    Method = REST.HttpVerb.POST,
                    ContentType = "application/x-www-form-urlencoded"
                };

                StringBuilder __paramsPost = new StringBuilder();

                __paramsPost.Append("KeyId=" + LLavePrivada + "&");
                __paramsPost.Append("internalKeyId=" + LLavePublica + "&");
                // The amount is posted with a dot separator whatever the culture, so 12,5 under a
                // comma culture is sent as 12.5. ISO field 4 holds whole minor units instead, so
                // 12.50 becomes 000000001250.
                __paramsPost.Append("Amount=" + Monto.ToString().Replace(",", ".") + "&");
                __paramsPost.Append("CardNumber=" + __iso[2] + "&");
                // The holder name, CVC, expiry, status, IP and description fields are the same
                // fixed text in every request.
                __paramsPost.Append("CardHolder=TARJETAHABIENTE&");
                __paramsPost.Append("CardHolderId=" + Cedula + "&");
                __paramsPost.Append("CVC=000&");
                __paramsPost.Append("ExpirationDate=05/2028&");
                __paramsPost.Append("StatusId=2&");
                __paramsPost.Append("IP=127.0.0.1&");
                __paramsPost.Append("Description=Test&");

                //Se limpia el numero de tarjeta
                __iso[2] = null;

                // DataBlock is the packed message as uppercase hex without dashes; for example,
                // bytes 0x0A 0x1B become 0A1B.
                __paramsPost.Append("DataBlock=" + BitConverter.ToString(__iso.ToMsg()).Replace("-", ""));

                __iso[2] = __tarjeta;

                client.PostData = __paramsPost.ToString();
                client.ContentType = "application/x-www-form-urlencoded";

                // An empty string comes back when the request raises a WebException, and
                // ProcesarRespuesta then uses its default reply.
                string __responseApi = client.MakeRequest("");

                //Se entrega la respuesta de la pasarela al PinPad para cerrar la transaccion
                __result = ProcesarRespuesta(BitConverter.ToString(__iso.ToMsg()).Replace("-", ""), __responseApi);
            }

            return __result;
        }

        /// <summary>
        /// Generar paquete para comprar
        /// </summary>
        /// <param name="Cedula">Numero de Cedula Obligatorio</param>
        /// <param name="Monto">Monto a ser cobrado. Obligatorio</param>
        /// <param name="LlavePinPad">Llave de la zona segura (LLave para cifrar el PIN). Obligatorio</param>
        /// <param name="TipoCuenta">Tipo de Cuenta</param>
        /// <param name="Terminal">Terminal en la cual se realizará la acción</param>
        /// <returns></returns>
        public Objetos.DataBlockSolvaTia GenerarPaqueteCompra(string Cedula, decimal Monto, string LlavePinPad, Objetos.TipoCuenta TipoCuenta, bool Anulacion, string Terminal)
        {
            // Performs the same card read as the posting path, but posts nothing and returns the
            // packed message as hex in Paquete.
            Objetos.DataBlockSolvaTia __result = new Objetos.DataBlockSolvaTia();

            bool intentos = false;
            OpenIsoLanverix.Iso8583 __iso = new OpenIsoLanverix.Iso8583();
            DetalleRecibo recibo = new DetalleRecibo();

            string __responsePOS = String.Empty;
            string __tipoTarjeta = String.Empty;
            // Allows 6 reads: a failed read is retried while _reintentos is 1 to 5, each time
            // after 5000 ms.
            int _reintentos = 1;

            while (!intentos)
            {
                // Mensaje records progress and is overwritten by each later step, so only the last
                // value reaches the caller.
                __result.Mensaje = "Iniciado Bucle";

                //Se le informa el tipo de operacion CODIGO DE PROCESAMIENTO
                __iso[3] = "004000";

                //Se le informa el monto de la transaccion
                __iso[4] = (Monto * 100).ToString("000000000000").Replace(".", "").Replace(",", "");

                //Se le informa La Terminal
                __iso[41] = Terminal;

                //Se le informa la Llave para la zona segura
                __iso[56] = LlavePinPad;

                __result.Mensaje = "Iniciado el LLamado al POS";

                __responsePOS = Principal.inicio(ref __iso, ref __tipoTarjeta, ref recibo, true);

                __result.Mensaje = "LLamado Terminado => " + __responsePOS;

                #region Se valida que el tipo de cuenta coincida con la banda del plastico
                // The card-type check runs before the pad code is examined. A credit request on a
                // debit card fails with code 4 whatever the pad returned, while a non-credit
                // request fails only when the read succeeded with a non-debit card.
                if (TipoCuenta == Objetos.TipoCuenta.Credito)
                {
                    if(__tipoTarjeta == "DEB")
                    {
                        // On a mismatch the message goes back to the pad through ProcesarRespuesta
                        // with an empty reply, so the pad receives the built-in default; that
                        // call's result is dropped and code 4 is returned.
                        __result.CodigoRespuesta = 4;
                        __result.Exito = false;
                        __result.Mensaje = "No se pudo procesar la transacción. El tipo de cuenta no coincide con la tarjeta utilizada.";

                        //ENVIAR ANULACION RETROACTIVA
                        ProcesarRespuesta(BitConverter.ToString(__iso.ToMsg()).Replace("-", ""), "");

                        return __result;
                    }
                }
                else
                {
                    if(__tipoTarjeta != "DEB" && __responsePOS == "00")
                    {
                        __result.CodigoRespuesta = 4;
                        __result.Exito = false;
                        __result.Mensaje = "No se pudo procesar la transacción. El tipo de cuenta no coincide con la tarjeta utilizada.";

                        //ENVIAR ANULACION RETROACTIVA
                        ProcesarRespuesta(BitConverter.ToString(__iso.ToMsg()).Replace("-", ""), "");

                        return __result;
                    }
                }
                #endregion

                switch (__responsePOS)
                {
                    // "C0" fails at once with result code 99 and no retry.
                    case "C0":
                        __result.CodigoRespuesta = 99;
                        __result.Exito = false;
                        __result.Mensaje = "El pinpad no se encuentra conectado al equipo. Verifique la conexion e intente nuevamente.";
                        break;

                    case "00":

                        #region Se configura el tipo de cuenta


                        // Anulacion uses processing codes starting 020 instead of 004, with the
                        // same endings: Ahorro 010, FAL 040, Corriente and any other debit account
                        // 020, and 000 for non-debit cards.
                        if(Anulacion)
                        {
                            if (__tipoTarjeta == "DEB")
                            {
                                switch (TipoCuenta)
                                {
                                    case Objetos.TipoCuenta.Ahorro:

                                        //Se le informa el tipo de cuenta
                                        __iso[3] = "020010";

                                        break;

                                    case Objetos.TipoCuenta.Corriente:

                                        //Se le informa el tipo de cuenta
                                        __iso[3] = "020020";

                                        break;

                                    case Objetos.TipoCuenta.FAL:

                                        //Se le informa el tipo de cuenta
                                        __iso[3] = "020040";

                                        break;

                                    default:

                                        //Se le informa el tipo de cuenta
                                        __iso[3] = "020020";

                                        break;
                                }
                            }
                            else
                            {
                                __iso[3] = "020000";
                            }
                        }
                        else
                        {
                            if (__tipoTarjeta == "DEB")
                            {
                                switch (TipoCuenta)
                                {
                                    case Objetos.TipoCuenta.Ahorro:

                                        //Se le informa el tipo de cuenta
                                        __iso[3] = "004010";

                                        break;

                                    case Objetos.TipoCuenta.Corriente:

                                        //Se le informa el tipo de cuenta
                                        __iso[3] = "004020";

                                        break;

                                    case Objetos.TipoCuenta.FAL:

                                        //Se le informa el tipo de cuenta
                                        __iso[3] = "004040";

                                        break;

                                    default:

                                        //Se le informa el tipo de cuenta
                                        __iso[3] = "004020";

                                        break;
                                }
                            }
                            else
                            {
                                __iso[3] = "004000";
                            }
                        }

                        #endregion

                        intentos = true;
                        __result.Exito = true;

                        break;

                    case "02":
                        __result.CodigoRespuesta = 1;
                        __result.Exito = false;
                        __result.Mensaje = "Lo sentimos, no se pudo capturar los datos de la tarjeta. Por favor verifique el terminal y vuelva a intentar la transacción.";
                        break;

                    case "C1":
                        __result.CodigoRespuesta = 2;
                        __result.Exito = false;
                        __result.Mensaje = "Lo sentimos, debe reiniciar la aplicación para volver a cargar las llaves de trabajo para el PinPad.";
                        break;

                    default:

                        if (_reintentos <= 5)
                        {
                            _reintentos++;

                            System.Threading.Thread.Sleep(5000); 
                            continue;
                        }
                        else
                        {
                            __result.CodigoRespuesta = 3;
                            __result.Exito = false;
                            __result.Mensaje = "No se pudo procesar la transacción. Por favor intente nuevamente. Estatus => " + __responsePOS;
                        }

                        break;
                }

                // Every failure branch above sets Exito to false and returns here.
                if (!__result.Exito)
                {
                    return __result;
                }

                //Se le informa el monto de la transaccion
                __iso[4] = (Monto * 100).ToString("000000000000").Replace(".", "").Replace(",", "");

                //Se limpian los campos no utilizados
                __iso[14] = null;
                __iso[49] = null;

                // Field 63 holds the Cedula as a 12-digit number, so "0912345678" becomes
                // 000912345678. Non-numeric text or a value above int.MaxValue throws, and nothing
                // in this method catches it.
                __iso[63] = int.Parse(Cedula).ToString("000000000000");
            }

            // Field 41 is set to Terminal again just before packing.
            __iso[41] = Terminal;

            __result.CodigoRespuesta = 0;
            __result.Exito = true;
            // Paquete uses the same hex form that ProcesarRespuesta accepts as Datablock.
            __result.Paquete = BitConverter.ToString(__iso.ToMsg()).Replace("-", "");
            __result.Mensaje = "Exito";

            return __result;
        }

        /// <summary>
        /// Procesar respuesta de compra con SolvaTia POS
        /// </summary>
        /// <param name="Datablock"></param>
        /// <param name="Respuesta"></param>
        /// <returns></returns>
        public Objetos.RespuestaSolvaTia ProcesarRespuesta(string Datablock, string Respuesta)
        {
            // Hands a host reply back to the pad as operation E03 and returns the parsed reply in
            // Paquete, filled with receipt and terminal data.
            Objetos.RespuestaSolvaTia __result = new Objetos.RespuestaSolvaTia();

            try
            {
                //RESPUESTA POR DEFECTO CUANDO EL HOST NO RESPONDE

                if (String.IsNullOrEmpty(Respuesta))
                {
                    // An empty or null reply is replaced by a default JSON whose responsecode is
                    // not "00", so field 55 stays unset and datetime is stamped with the current
                    // time below.
                    Respuesta = "{\r\n" +
                     "    \"success\": false,\r\n" +
                     "    \"message\": \"SIN RESP. DEL HOST\",\r\n" +
                     "    \"id\": \"" + Guid.Empty.ToString() + "\",\r\n" +
                     "    \"code\": \"403\",\r\n" +
                     "    \"reference\": \"000000\",\r\n" +
                     "    \"voucher\": null,\r\n" +
                     "    \"ordernumber\": null,\r\n" +
                     "    \"sequence\": null,\r\n" +
                     "    \"approval\": null,\r\n" +
                     "    \"lote\": null,\r\n" +
                     "    \"responsecode\": \"96\",\r\n" +
                     "    \"deferred\": false,\r\n" +
                     "    \"datetime\": \"1-1-1990 0:00:00 PM\",\r\n" +
                     "    \"amount\": \"0.00\",\r\n" +
                     "    \"authid\": \"\"\r\n" +
                     "}";
                }

                OpenIsoLanverix.Iso8583 __iso = new OpenIsoLanverix.Iso8583();

                // Datablock must be an even-length hex string; BinaryGetBytes throws on odd length
                // or non-hex text, and the catch below turns that into code 1.
                __iso.Unpack(BinaryGetBytes(Datablock), 0);

                REST.SolvaTiaResponse __SolvaTiaResponse = JsonConvert.DeserializeObject<REST.SolvaTiaResponse>(Respuesta);

                DetalleRecibo recibo = new DetalleRecibo();

                string __operacion = "E03";

                // Field 39 carries the host response code to the pad, and only a "00" code also
                // places the authid value in field 55.
                __iso[39] = __SolvaTiaResponse.responsecode;

                //Se coloca el REQ con el cifrado
                if (__iso[39].Equals("00"))
                {
                    __iso[55] = __SolvaTiaResponse.authid;
                }

                // Any pad code other than "00" returns code 4 with Exito false and Mensaje left
                // unset.
                string __responsePOS = Principal.inicio(ref __iso, ref __operacion, ref recibo, true);

                if (!__responsePOS.Equals("00"))
                {
                    __result.Exito = false;
                    __result.CodigoRespuesta = 4;
                    return __result;
                }

                // Receipt values come from the DetalleRecibo filled by Principal.inicio; terminal
                // comes from field 41 and idcomercio from field 42 of the unpacked message.
                __SolvaTiaResponse.cardtype = recibo.productoTarjeta;
                __SolvaTiaResponse.tvr = recibo.tvr;
                __SolvaTiaResponse.arqc = recibo.arqc;
                __SolvaTiaResponse.tc = recibo.tc;
                __SolvaTiaResponse.tsi = recibo.tsi;
                __SolvaTiaResponse.na = recibo.na;
                __SolvaTiaResponse.aid = recibo.aid;
                __SolvaTiaResponse.terminal = __iso[41];
                __SolvaTiaResponse.idcomercio = __iso[42];

                // Missing or non-"00" codes get the local time in dd/MM/yyyy hh:mm:ss tt format.
                // Approved replies keep the host datetime and have the separators stripped from
                // amount, so "12.50" becomes "1250"; a null amount there throws and ends in code
                // 1.
                if (__SolvaTiaResponse.responsecode == null || __SolvaTiaResponse.responsecode != "00")
                {
                    //Anulado
                    __SolvaTiaResponse.datetime = DateTime.Now.ToString("dd/MM/yyyy hh:mm:ss tt");
                }
                else
                {
                    __SolvaTiaResponse.amount = __SolvaTiaResponse.amount.Replace(".", "").Replace(",", "");
                }

                __result.Paquete = __SolvaTiaResponse;

                __result.Exito = true;
                __result.CodigoRespuesta = 0;
                __result.Mensaje = "Exito";
            }
            catch (Exception __ex)
            {
                // Hex, JSON, pad and receipt errors all end here with code 1 and the exception
                // message.
                __result.Exito = false;
                __result.CodigoRespuesta = 1;
                __result.Mensaje = __ex.Message;
            }

            return __result;
        }

        /// <summary>
        /// Obtener Serial Precibo
        /// </summary>
        /// <returns></returns>
        public Objetos.RespuestaSolvaTia ObtenerSerial()
        {
            // The serial is always returned in Mensaje, and a serial of ten zeros is reported as a
            // failure with code 1.
            Objetos.RespuestaSolvaTia __result = new Objetos.RespuestaSolvaTia();

            #region Se busca el fabricante del dispositivo
            DetalleDispositivos disp = new DetalleDispositivos();
            __result.Mensaje = disp.NumeroSerialTerminal();
            __result.CodigoRespuesta = 0;
            __result.Exito = true;

            if (__result.Mensaje == "0000000000")
            {
                __result.Exito = false;
                __result.CodigoRespuesta = 1;
            }
            #endregion

            return __result;
        }

        /// <summary>
        /// Hacer prueba para saber si el pinpad se encuentra conectado al dispositivo
        /// </summary>
        /// <returns></returns>
        public Objetos.RespuestaSolvaTia TestConexion()
        {
            Objetos.RespuestaSolvaTia __result = new Objetos.RespuestaSolvaTia();

            #region Se busca el fabricante del dispositivo
            DetalleDispositivos disp = new DetalleDispositivos();
            // The boolean from PruebaConexion becomes code 0 with "OK", or code 1 with a fixed
            // message.
            __result.Exito = disp.PruebaConexion();

            __result.CodigoRespuesta = 0;

            if (!__result.Exito)
            {
                __result.CodigoRespuesta = 1;
                __result.Mensaje = "El dispositivo no se encuentra conectado / Controladores no instalados";
            }
            else
            {
                __result.CodigoRespuesta = 0;
                __result.Mensaje = "OK";
            }
            #endregion

            return __result;
        }

        public Objetos.RespuestaSolvaTia LimpiarPinPad()
        {
            Objetos.RespuestaSolvaTia __result = new Objetos.RespuestaSolvaTia();

            #region Se busca el fabricante del dispositivo
            DetalleDispositivos disp = new DetalleDispositivos();
            // Same mapping as TestConexion, using LimpiarDispositivo; CargarLLaveTrabajo calls
            // this method and ignores its result.
            __result.Exito = disp.LimpiarDispositivo();

            __result.CodigoRespuesta = 0;

            if (!__result.Exito)
            {
                __result.CodigoRespuesta = 1;
                __result.Mensaje = "El dispositivo no se encuentra conectado / Controladores no instalados";
            }
            else
            {
                __result.CodigoRespuesta = 0;
                __result.Mensaje = "OK";
            }
            #endregion

            return __result;
        }

        /// <summary>
        /// Turns hex text into bytes two characters at a time, so "0A1B" gives 0x0A 0x1B and an
        /// empty string gives an empty array. An odd length throws when the last single character
        /// is cut, and non-hex characters throw FormatException.
        /// </summary>
        internal static byte[] BinaryGetBytes(String value)
        {
            int l = value.Length;
            byte[] data = new byte[l / 2];
            for (int i = 0; i < l; i += 2)
                data[i / 2] = Convert.ToByte(value.Substring(i, 2), 16);
            return data;
        }
    }

    #region Consumo de Iso
    /// <summary>
    /// Groups the HTTP verb list, the host reply shape and the small web client used by the posting
    /// purchase path.
    /// </summary>
    public class REST
    {
        /// <summary>
        /// The names are sent as the HTTP method text, since MakeRequest uses Method.ToString().
        /// </summary>
        public enum HttpVerb
        {
            GET,
            POST,
            PUT,
            DELETE
        }

        /// <summary>
        /// Shape of the host JSON reply, whose keys Json.NET matches to these properties.
        /// ProcesarRespuesta overwrites cardtype, tvr, arqc, tc, tsi, na, aid, terminal and
        /// idcomercio with pad and message data.
        /// </summary>
        public class SolvaTiaResponse
        {
            public bool success { get; set; }
            /// <summary>
            /// Respuesta del host
            /// </summary>
            public string message { get; set; }
            public string id { get; set; }
            /// <summary>
            /// La oss enviada por el comercio
            /// </summary>
            public string code { get; set; }
            /// <summary>
            /// Nro. de referencia para procesar la oss con el servicio de aprobar la transaccion
            /// </summary>
            public string reference { get; set; }
            /// <summary>
            /// Nro. de voucher
            /// </summary>
            public string voucher { get; set; }
            /// <summary>
            /// La orden enviada por el comercio
            /// </summary>
            public string ordernumber { get; set; }
            /// <summary>
            /// Secuencial de la transaccion
            /// </summary>
            public string sequence { get; set; }
            /// <summary>
            /// Nro. de aprobación de la compra 
            /// </summary>
            public string approval { get; set; }
            /// <summary>
            /// Lote de la transaccion la cual se utilizara al hacer el cierre de lote
            /// </summary>
            public string lote { get; set; }
            /// <summary>
            /// Codigo de respuesta del acquirer 
            /// Referir al juego de caracteres de respuesta de codigo 
            /// </summary>
            public string responsecode { get; set; }
            public string deferred { get; set; }
            /// <summary>
            /// Fecha y hora de la transacción
            /// </summary>
            public string datetime { get; set; }
            /// <summary>
            /// Monto de la compra
            /// </summary>
            public string amount { get; set; }
            /// <summary>
            /// Nombre de la aplicacion que recibe la transaccion
            /// </summary>
            public string name { get; set; }
            /// <summary>
            /// Empresa que proceso la compra
            /// </summary>
            public string commerce { get; set; }
            /// <summary>
            /// Nombre del tipo de tarjeta
            /// </summary>
            public string cardtype { get; set; }
            /// <summary>
            /// EMV ARQC de autorizacion 
            /// </summary>
            public string authid { get; set; }
            /// <summary>
            /// Nro. de tarjeta enmascarado
            /// </summary>
            public string cardnumber { get; set; }
            /// <summary>
            /// Cedula del tarjetahabiente
            /// </summary>
            public string cardholderid { get; set; }
            /// <summary>
            /// Descripcion de la trasaccion
            /// </summary>
            public string description { get; set; }
            /// <summary>
            /// Terminal Verification Results
            /// </summary>
            public string tvr { get; set; }
            /// <summary>
            /// Application Request Cryptogram
            /// </summary>
            public string arqc { get; set; }
            /// <summary>
            /// Transaction Certificate
            /// </summary>
            public string tc { get; set; }
            /// <summary>
            /// Transaction Status Information
            /// </summary>
            public string tsi { get; set; }
            public string na { get; set; }
            /// <summary>
            /// Application Identifier
            /// </summary>
            public string aid { get; set; }
            public string idcomercio { get; set; }
            public string terminal { get; set; }
        }


        /// <summary>
        /// Each constructor starts from GET, text/xml and an empty body unless given other values;
        /// the purchase path sets the properties directly instead.
        /// </summary>
        internal class RestClient
        {
            internal string EndPoint { get; set; }
            internal HttpVerb Method { get; set; }
            internal string ContentType { get; set; }
            internal string PostData { get; set; }

            internal RestClient()
            {
                EndPoint = "";
                Method = HttpVerb.GET;
                ContentType = "text/xml";
                PostData = "";
            }

            internal RestClient(string endpoint)
            {
                EndPoint = endpoint;
                Method = HttpVerb.GET;
                ContentType = "text/xml";
                PostData = "";
            }

            internal RestClient(string endpoint, HttpVerb method)
            {
                EndPoint = endpoint;
                Method = method;
                ContentType = "text/xml";
                PostData = "";
            }

            internal RestClient(string endpoint, HttpVerb method, string postData)
            {
                EndPoint = endpoint;
                Method = method;
                ContentType = "text/xml";
                PostData = postData;
            }

            /// <summary>
            /// parameters is appended to EndPoint as is. A body is sent only for POST or DELETE
            /// with non-empty PostData, as UTF-8 with a matching ContentLength; otherwise
            /// ContentLength stays 0.
            /// </summary>
            internal string MakeRequest(string parameters)
            {
                var request = (HttpWebRequest)WebRequest.Create(EndPoint + parameters);

                request.Method = Method.ToString();
                request.ContentLength = 0;
                request.ContentType = ContentType;

                try
                {
                    if (!string.IsNullOrEmpty(PostData))
                    {
                        if (Method == HttpVerb.POST || Method == HttpVerb.DELETE)
                        {
                            var encoding = new UTF8Encoding();
                            var bytes = encoding.GetBytes(PostData);
                            request.ContentLength = bytes.Length;

                            using (var writeStream = request.GetRequestStream())
                            {
                                writeStream.Write(bytes, 0, bytes.Length);
                            }
                        }
                    }

                    using (var response = (HttpWebResponse)request.GetResponse())
                    {
                        var responseValue = string.Empty;

                        // A non-200 success status throws ApplicationException, which this method
                        // does not catch. A WebException, raised for failed connections and error
                        // statuses, returns an empty string.
                        if (response.StatusCode != HttpStatusCode.OK)
                        {
                            throw new ApplicationException(string.Format("Request failed. Received HTTP {0}", response.StatusCode));
                        }

                        using (var responseStream = response.GetResponseStream())
                        {
                            // A null response stream leaves the result as an empty string.
                            if (responseStream != null)
                                using (var reader = new StreamReader(responseStream))
                                {
                                    responseValue = reader.ReadToEnd();
                                }
                        }
                        return responseValue;
                    }
                }
                catch (System.Net.WebException)
                {
                    return String.Empty;
                }
            }
        }
    }
    #endregion

    class Servidor
    {
        /// <summary>
        /// Hospeda el servicio Cliente (ICliente) en la dirección del app.config hasta que se detenga el proceso
        /// </summary>
        static void Main()
        {
            // Endpoints come from configuration, and the printed address is that of the first one.
            // The infinite sleep keeps the process, and so the open host, alive.
            ServiceHost __host = new ServiceHost(typeof(Cliente));
            __host.Open();
            Console.WriteLine("MerchantPOS escuchando en " + __host.Description.Endpoints[0].Address);
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }
    }
}
