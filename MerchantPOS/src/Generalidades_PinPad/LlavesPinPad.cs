/*
 * Builds the key and application-ID payloads sent to the PinPad, drives their upload with retries,
 * and parses the PinPad's replies. CargaActualizacionLlaves walks listaPk and calls
 * ValidacionLlaves for each key. ValidacionLlaves stores the request code and key in static
 * fields, then opens a PinPad exchange. ObtenerCapk and CargarIdAplicacion build their byte
 * payloads from that shared static state. ObtenerCapk is the only place that assigns esquema, and
 * the AID loop and CargarIdAplicacion both read it. Metodos fills one reused Mensaje_PinPad to
 * build outgoing frames. ReceptorPinPad checks the LRC of an incoming frame, strips its header and
 * hands the rest to ControladorPinPad.
 */
using System;
using System.Collections.Generic;
using MerchantPOS.Trazas;
using MerchantPOS.Comunicacion;
using MerchantPOS.Modo_Captura;
using System.Threading;
using System.IO.Ports;
using System.Linq;
using MerchantPOS;
using System.Management;
using OpenIsoLanverix;

namespace MerchantPOS.Generalidades_PinPad
{
    public static class LlavesPinPad
    {
        private static string respuesta = string.Empty;
        private static string idAuxiliar = string.Empty;
        /// <summary>
        /// Assigned only by ObtenerCapk, so the AID loop in CargaActualizacionLlaves and
        /// CargarIdAplicacion need ObtenerCapk to have run first.
        /// </summary>
        private static EsquemaTarjeta esquema;
        private static string idAplicacion;            //guarda lo enviado desde el portamenú de la aplicación del PinPad
        private static string llavePublica;            //guarda las llaves publicas enviadas desde el portamenú y su función y la transformación hasta su envío
        private static string rid;                     //guarda lo enviado desde el portamenú
        /// <summary>
        /// Request code stored by ValidacionLlaves; when it is "00", the Ingenico payload in
        /// ObtenerCapk is that code alone.
        /// </summary>
        private static string solicitudKEY;
        private static string IdentificadorAID;        //guarda lo enviado desde el portamenú de la aplicación del PinPad
        /// <summary>
        /// Shared result buffer; a maker with no matching case returns whatever the previous call
        /// left here.
        /// </summary>
        private static byte[] retorno = new byte[]{};
        internal static ConexionUSB comPinPad;
        internal static SerialPort portPinPad = null;
        public static DetalleDispositivos.Fabricante fabricante;
        internal static MensajeISO isoMerchant;       
        internal static Iso8583 isoToMercury;        
        /// <summary>
        /// Filled by PublicKey; while it is null, CargaActualizacionLlaves sends nothing and only
        /// closes the session.
        /// </summary>
        public static List<string> listaPk;

        /// <summary>
        /// Metodo que crea la respuesta al llamado del pinPad con la estructura de la llave para ser enviada
        /// </summary>
        /// <returns>Localización de la llave enviada al PinPad</returns>
        internal static byte[] ObtenerCapk()
        {
            // A fresh scheme object is made on every call, so values from the previous key do not
            // carry over.
            esquema = new EsquemaTarjeta();
            string __longitud;
            // Strips the 4-character length prefix from llavePublica itself and returns the key
            // length in hex characters; what remains is the key, then 10 RID characters, 2 scheme
            // characters and 2 security-indicator characters, read in that order.
            int __indice = obtieneLongitud(ref llavePublica, out __longitud);
            string __llave = llavePublica.Substring(0, __indice);
            rid = llavePublica.Substring(__indice, 10);
            __indice += 10;
            string __esquema = llavePublica.Substring(__indice, 2);
            __indice += 2;
            string __indicadordeseguridad = llavePublica.Substring(__indice, 2);
            __indice += 2;
            // The scheme is identified from the RID before the Verifone branch reads Producto and
            // the action thresholds from it.
            esquema.IdentificadorTarjeta(rid);

            switch (fabricante)
            {
                case DetalleDispositivos.Fabricante.Ingenico:
                    // Ingenico gets either the bare request code "00" or the code followed by
                    // scheme index, RID and key, all read as hex.
                    retorno = solicitudKEY == "00" 
                                ? Utilidades.HexToByteArray(solicitudKEY) 
                                : Utilidades.HexToByteArray(solicitudKEY + __esquema + rid + __llave);
                    break;
                case DetalleDispositivos.Fabricante.Verifone:
                    // Verifone also takes a 40-character hash and an 8-character exponent that
                    // follow the security indicator.
                    string __hash = Utilidades.StringToHexa(llavePublica.Substring(__indice, 40));
                    __indice += 40;
                    string __exponente = Utilidades.StringToHexa(llavePublica.Substring(__indice, 8));
                    //Denial, default y online
                    string __producto = Utilidades.StringToHexa(esquema.Producto);
                    // Name length is the byte count of the hex product name as two decimal digits;
                    // for example, 8 hex digits give "04".
                    string __longitudNombre = Utilidades.StringToHexa((__producto.Length / 2).ToString().PadLeft(2, '0'));

                    esquema.AccionTerminal(esquema.Producto);
                    string __tdefault = Utilidades.StringToHexa(esquema.Tdefault);
                    string __tdenial = Utilidades.StringToHexa(esquema.Tdenial);
                    string __tonline = Utilidades.StringToHexa(esquema.Tonline);

                    // RID through security indicator are converted together here, whereas the
                    // later fields were already converted one by one above.
                    retorno = Utilidades.HexToByteArray(Utilidades.StringToHexa(rid + __esquema + __longitud + __llave + __indicadordeseguridad) +
                                                        __longitudNombre + __producto + __hash + __exponente +
                                                        __tdefault + __tdenial + __tonline);
                    break;
            }
            return retorno;
        }

        /// <summary>
        /// The first four characters are cut from cadena by ref, the leading one is dropped, and
        /// the remaining three are read as decimal and doubled into hex characters. For example, a
        /// prefix "0128" yields 256. Text shorter than four characters, or non-digit text, makes
        /// the Substring or Convert call throw.
        /// </summary>
        private static int obtieneLongitud(ref string cadena, out string longitud)
        {
            longitud = cadena.Substring(0, 4);
            cadena = cadena.Remove(0, longitud.Length);
            longitud = longitud.Remove(0, 1);
            return Convert.ToInt32(longitud) * 2;
        }

        /// <summary>
        /// Metodo de solicitud de llaves y la confirmación de las mismas por el POS
        /// </summary>
        /// <param name="__operacion">Listado de llaves</param>
        /// <returns></returns>
        internal static string CargaActualizacionLlaves(string __operacion)
        {
            // Hashes of AID blocks already appended to idAplicacion, so the same block is not
            // added twice.
            List<int> __listaAID = new List<int>();
            bool __cargaAID = false;
            bool __interrumpido = false;
            if (listaPk != null)
            {
                // Iterates a copy of listaPk, so the loop is unaffected if the list is replaced
                // during it.
                foreach (string __llave_a_enviar in listaPk.ToList())
                {
                    int __totalIntentos = 0;
                    // Each key gets up to three attempts; the AID loop below shares and advances
                    // this same counter.
                    for (; __totalIntentos < 3; __totalIntentos++)
                    {
                        // Reset on each attempt because the exchange can rewrite idAuxiliar
                        // through ref.
                        idAuxiliar = __operacion;
                        respuesta = ValidacionLlaves("01", ref idAuxiliar, __llave_a_enviar.ToUpper(),false);

                        if (respuesta.Equals("00"))
                        {
                            foreach (string __aid in esquema.ciclos)
                            {
                                while (true)
                                {
                                    Thread.Sleep(75);
                                    IdentificadorAID = __aid;
                                    // When the PinPad asks for "aid", the AID block is built
                                    // locally; otherwise the key is resent with the band-close
                                    // step enabled.
                                    if (idAuxiliar.Equals("aid"))
                                    {
                                        esquema.AccionTerminal(esquema.Producto);
                                        // Block layout is the AID byte length as two hex digits,
                                        // the AID, twelve zeros, the application version, then
                                        // denial, online and default actions. For example, a
                                        // 14-character AID gives "07".
                                        string __contenidoAid = (IdentificadorAID.Length / 2).ToString("X").PadLeft(2, '0') +
                                                                IdentificadorAID + "000000000000" +
                                                                esquema.VersionApl +
                                                                esquema.Tdenial + esquema.Tonline + esquema.Tdefault;
                                        int __aidhash = __contenidoAid.GetHashCode();
                                        if (__listaAID.FirstOrDefault(a => a.Equals(__aidhash)).Equals(0))
                                        {
                                            __listaAID.Add(__aidhash);
                                            idAplicacion += __contenidoAid;
                                        }
                                            // Set even for a duplicate block, so the closing
                                            // exchange after all keys is still sent.
                                            __cargaAID = true;
                                    }
                                    else
                                        respuesta = ValidacionLlaves("01", ref idAuxiliar, __llave_a_enviar.ToUpper(),true);
                                    // A "00" reply ends the wait for this AID. Otherwise, once the
                                    // shared counter reaches three, the whole upload is marked
                                    // interrupted.
                                    if (respuesta.Equals("00"))
                                        break;
                                    else
                                        if (__totalIntentos >= 3)
                                        {
                                            __interrumpido = true;
                                            break;
                                        }
                                    __totalIntentos++;
                                }
                                if (__interrumpido)
                                    break;
                            }
                            // Zeroing the counter keeps a successful key from being mistaken below
                            // for three failed attempts.
                            __totalIntentos = 0;
                            break;
                        }
                        else
                        {
                            // Any reply other than "00" waits 1.5 seconds. A "16" reply is
                            // followed by a resend with request code "00" before the next attempt.
                            Thread.Sleep(1500);
                            if (respuesta.Equals("16"))
                            {
                                idAuxiliar = __operacion;
                                respuesta = ValidacionLlaves("00", ref idAuxiliar, __llave_a_enviar.ToUpper(),false);
                            }
                        }
                    }
                    // Three failures or an interruption stop processing the remaining keys.
                    if (__totalIntentos == 3 || __interrumpido)
                    {
                        __interrumpido = true;
                        break;
                    }
                }
                // The final exchange carries an empty key and runs only when some AID was loaded
                // and nothing was interrupted.
                if (__cargaAID && !__interrumpido)
                    respuesta = ValidacionLlaves("01", ref idAuxiliar, "",true);
            }

            // The session is closed on every path. The returned value is the static respuesta, so
            // when listaPk is null it is whatever an earlier call left there.
            DetalleDispositivos.CierreSesion(portPinPad, comPinPad);
            return respuesta;
        }

        /// <summary>
        /// Método de validación de actualización de llaves
        /// </summary>
        /// <param name="codigoSolicitud">Código de solicitud de la llave</param>
        /// <param name="codigoOperacion">Código de operación</param>
        /// <param name="llave">Clave a consultar en el PinPad</param>
        /// <param name="cerrarBanda">Indica si se envía el cierre de banda al obtener respuesta correcta</param>
        /// <returns></returns>
        private static string ValidacionLlaves(string codigoSolicitud, ref string codigoOperacion, string llave, bool cerrarBanda)
        {
            // These fields must be set before connecting, because ObtenerCapk reads them to build
            // the payload.
            solicitudKEY = codigoSolicitud;
            llavePublica = llave;
            // Any open session is closed before each exchange.
            DetalleDispositivos.CierreSesion(portPinPad, comPinPad);
            string __codigo = comPinPad.ConexionPinPad(ref codigoOperacion, ref isoMerchant, ref portPinPad, ref isoToMercury);
            // On success, a second exchange sends the band-close code with text type 3. Through
            // ref, the caller's operation code becomes that close code. The second exchange's
            // result is ignored and only the first code is returned.
            if (cerrarBanda && __codigo.Equals("00"))
            {
                ConexionUSB.tipoTexto = 3;
                codigoOperacion = Principal.detalles.codigoCierreBanda;
                DetalleDispositivos.CierreSesion(portPinPad, comPinPad);
                comPinPad.ConexionPinPad(ref codigoOperacion, ref isoMerchant, ref portPinPad, ref isoToMercury);
            }
            return __codigo;
        }

        /// <summary>
        /// Carga de AID's
        /// </summary>
        /// <returns>Localización de el/los AID's a ser enviados al PinPad</returns>
        internal static byte[] CargarIdAplicacion()
        {
            // Verifone rebuilds a single AID record from rid and the last IdentificadorAID set in
            // the AID loop. Ingenico sends every block accumulated in idAplicacion. BBPos leaves
            // retorno as it was.
            switch (fabricante)
            {
                case DetalleDispositivos.Fabricante.Verifone:
                    esquema.IdentificadorTarjeta(rid);
                    esquema.AccionTerminal(esquema.Producto);
                    // Unlike the Ingenico block, these lengths are unpadded decimal character
                    // counts, and the whole record is converted from text to hex.
                    retorno = Utilidades.HexToByteArray(Utilidades.StringToHexa(rid + IdentificadorAID.Length.ToString() + IdentificadorAID +
                                                    "2" + esquema.VersionApl + esquema.Producto.Length.ToString() + esquema.Producto + 
                                                    esquema.Tdefault + esquema.Tdenial + esquema.Tonline));
                    break;
                case DetalleDispositivos.Fabricante.Ingenico:
                    retorno = Utilidades.HexToByteArray(idAplicacion);
                    break;
                case DetalleDispositivos.Fabricante.BBPos:
                    break;
            }
            return retorno;
        }

        /// <summary>
        /// Replaces listaPk with a fixed set of entries, each in the length-prefixed layout that
        /// ObtenerCapk parses.
        /// </summary>
        internal static void PublicKey()
        {
            listaPk = new List<string> { "0176B8048ABC30C90D976336543E3FD7091C8FE4800DF820ED55E7E94813ED00555B573FECA3D84AF6131A651D66CFF4284FB13B635EDD0EE40176D8BF04B7FD1C7BACF9AC7327DFAA8AA72D10DB3B8E70B2DDD811CB4196525EA386ACC33C0D9D4575916469C4E4F53E8E1C912CC618CB22DDE7C3568E90022E6BBA770202E4522A2DD623D180E215BD1D1507FE3DC90CA310D27B3EFCCD8F83DE3052CAD1E48938C68D095AAC91B5F37E28BB49EC7ED597A0000000040503EBFA0D5D06D8CE702DA3EAE890701D45E274C84520241231",
                                         "0248CB26FC830B43785B2BCE37C81ED334622F9622F4C89AAE641046B2353433883F307FB7C974162DA72F7A4EC75D9D657336865B8D3023D3D645667625C9A07A6B7A137CF0C64198AE38FC238006FB2603F41F4F3BB9DA1347270F2F5D8C606E420958C5F7D50A71DE30142F70DE468889B5E3A08695B938A50FC980393A9CBCE44AD2D64F630BB33AD3F5F5FD495D31F37818C1D94071342E07F1BEC2194F6035BA5DED3936500EB82DFDA6E8AFB655B1EF3D0D7EBF86B66DD9F29F6B1D324FE8B26CE38AB2013DD13F611E7A594D675C4432350EA244CC34F3873CBA06592987A1D7E852ADC22EF5A2EE28132031E48F74037E3B34AB747FA0000000040603F910A1504D5FFB793D94F3B500765E1ABCAD72D920261231",
                                         "0144A89F25A56FA6DA258C8CA8B40427D927B4A1EB4D7EA326BBB12F97DED70AE5E4480FC9C5E8A972177110A1CC318D06D2F8F5C4844AC5FA79A4DC470BB11ED635699C17081B90F1B984F12E92C1C529276D8AF8EC7F28492097D8CD5BECEA16FE4088F6CFAB4A1B42328A1B996F9278B0B7E3311CA5EF856C2F888474B83612A82E4E00D0CD4069A6783140433D50725FA0000000030703B4BC56CC4E88324932CBC643D6898F6FE593B17220171231",
                                         "0176D9FD6ED75D51D0E30664BD157023EAA1FFA871E4DA65672B863D255E81E137A51DE4F72BCC9E44ACE12127F87E263D3AF9DD9CF35CA4A7B01E907000BA85D24954C2FCA3074825DDD4C0C8F186CB020F683E02F2DEAD3969133F06F7845166ACEB57CA0FC2603445469811D293BFEFBAFAB57631B3DD91E796BF850A25012F1AE38F05AA5C4D6D03B1DC2E568612785938BBC9B3CD3A910C1DA55A5A9218ACE0F7A21287752682F15832A678D6E1ED0BA000000003080320D213126955DE205ADC2FD2822BD22DE21CF9A820241231",
                                         "02489D912248DE0A4E39C1A7DDE3F6D2588992C1A4095AFBD1824D1BA74847F2BC4926D2EFD904B4B54954CD189A54C5D1179654F8F9B0D2AB5F0357EB642FEDA95D3912C6576945FAB897E7062CAA44A4AA06B8FE6E3DBA18AF6AE3738E30429EE9BE03427C9D64F695FA8CAB4BFE376853EA34AD1D76BFCAD15908C077FFE6DC5521ECEF5D278A96E26F57359FFAEDA19434B937F1AD999DC5C41EB11935B44C18100E857F431A4A5A6BB65114F174C2D7B59FDF237D6BB1DD0916E644D709DED56481477C75D95CDD68254615F7740EC07F330AC5D67BCD75BF23D28A140826C026DBDE971A37CD3EF9B8DF644AC385010501EFC6509D7A41A00000000309031FF80A40173F52D7D27E0F26A146A1C8CCB2904620251231",
                                         "0144AA94A8C6DAD24F9BA56A27C09B01020819568B81A026BE9FD0A3416CA9A71166ED5084ED91CED47DD457DB7E6CBCD53E560BC5DF48ABC380993B6D549F5196CFA77DFB20A0296188E969A2772E8C4141665F8BB2516BA2C7B5FC91F8DA04E8D512EB0F6411516FB86FC021CE7E969DA94D33937909A53A57F907C40C22009DA7532CB3BE509AE173B39AD6A01BA5BB85A0000000250E03A7266ABAE64B42A3668851191D49856E17F8FBCD20171231"};
        }
    }

    /// <summary>
    /// Holds one Mensaje_PinPad and overwrites all of its properties on every call before building
    /// the request frame.
    /// </summary>
    class Metodos
    {
        private Mensaje_PinPad construir;

        internal Metodos()
        {
            construir = new Mensaje_PinPad();
        }

        internal byte[] Funciones_PinPad(bool cabecera, string inicioMensaje, string finMensaje, bool sinDatos, char terminal, string __codigo, byte[] __datos)
        {
            construir.Cabecera = cabecera;
            construir.InicioMensaje = inicioMensaje;
            construir.FinMensaje = finMensaje;
            construir.SinDatos = sinDatos;
            construir.Terminal = terminal;
            // The message code is converted from text to hex and then to the bytes stored as the
            // message type.
            construir.Tipo = Utilidades.HexToByteArray(Utilidades.StringToHexa(__codigo));
            construir.Data = __datos;
            return construir.Mensaje_de_Solicitud();
        }
    }

    class ReceptorPinPad
    {
        /// <summary>
        /// Number of header characters in an incoming trace. It starts at 3, and IdMensaje can
        /// lower it to 2 or 0; the change persists for later calls on the same instance.
        /// </summary>
        private int CaracteresPorLeer = 3;
        internal TagEMV __tagemv;
        internal Modo_Captura.Track __banda;
        private DetalleDispositivos.Fabricante terminal;

        internal ReceptorPinPad(DetalleDispositivos.Fabricante __terminal)
        {
            __tagemv = new TagEMV();
            __banda = new Modo_Captura.Track();
            terminal = __terminal;
        }

        internal void TrazaVerix(ref string __valor)
        {
            // The hex trace is turned into characters and the header characters are removed.
            __valor = Utilidades.StringHexToIntToChar(__valor).Remove(0, CaracteresPorLeer);
        }

        /// <summary>
        /// Strips the header from __traza by ref and returns the message identifier read from the
        /// untouched copy.
        /// </summary>
        internal string IdMensaje(ref string __traza)
        {
            char __v = ' ';
            string _trazaAuxiliar = __traza;
            if (__traza.Length > 4)
            {
                string __especialactualizaciondellaves = __traza.Substring(0, 4);
                switch (terminal)
                {
                    case DetalleDispositivos.Fabricante.Verifone:
                        // A Verifone trace whose first four hex characters match none of these
                        // prefixes has a 2-character header and is tagged 'V'; a matching trace
                        // keeps the current header length.
                        if (!__especialactualizaciondellaves.Equals("4330") &&
                            !__especialactualizaciondellaves.Equals("4331") &&
                            !__especialactualizaciondellaves.Equals("4531") &&
                            !__especialactualizaciondellaves.Equals("4B30") &&
                            !__especialactualizaciondellaves.Equals("5A34") &&
                            !__especialactualizaciondellaves.Equals("5A35") &&
                            !__especialactualizaciondellaves.Equals("5A39"))
                        {
                            CaracteresPorLeer = 2;
                            __v = 'V';
                        }
                        TrazaVerix(ref __traza);
                        break;
                    case DetalleDispositivos.Fabricante.Ingenico:
                        // Ingenico traces stay in hex, so the header is removed at two hex
                        // characters per character.
                        __traza = __traza.Remove(0, CaracteresPorLeer * 2);
                        break;
                    case DetalleDispositivos.Fabricante.BBPos:

                        break;
                }
            }
            else
                CaracteresPorLeer = 0;
            // For example, a Verifone trace outside the list returns "V" plus its first 2
            // characters. Other makers return a space plus the header characters, and traces of 4
            // hex characters or fewer return just a space.
            return __v + Utilidades.StringHexToIntToChar(_trazaAuxiliar).Substring(0, CaracteresPorLeer);
        }

        internal string leerTrazaPinPad(byte[] traza, ref MensajeISO __trazaEntrada_VPOS, ref Iso8583 __trazaSalida_VPOS, ref string __solicitudAdicional)
        {
            // The last byte of the frame is the received LRC.
            int lrcRecibido = traza[traza.Length - 1];
            // Counts how many of the first two bytes are among 2, 4, 6 and 15, giving an offset of
            // 0 to 2. For example, 0x02 followed by 0x41 gives 1. Intersect removes duplicates, so
            // two 0x02 bytes also give 1.
            int indiceInicialEstructura = ValidaArreglo(new int[] { traza[0], traza[1] });
            byte[] __copiaArreglo = new byte[traza.Length - indiceInicialEstructura];
            Array.Copy(traza, indiceInicialEstructura, __copiaArreglo, 0, (traza.Length - indiceInicialEstructura));

            // The remaining bytes, from that offset, become one uppercase hex string without
            // separators.
            string auxiliar = BitConverter.ToString(__copiaArreglo).Replace("-", "");
            #region verificación lrc
            // On a mismatch the method returns "15" without evaluating the message.
            if (lrcRecibido == Convert.ToInt32(Utilidades.ValidaLrcRcv(ref auxiliar)))
            {
                #region verifica que id del mensaje sea correcto y proceso de Evalua Código
                // IdMensaje removes the header from auxiliar before the controller works on it.
                ControladorPinPad __controlador = new ControladorPinPad(IdMensaje(ref auxiliar));
                // Only an evaluation of "00" goes on to full processing; any other code is
                // returned unchanged.
                if (__controlador.evaluacionCodigo.Equals("00"))
                    return __controlador.respuestaOperacion(auxiliar, ref __trazaEntrada_VPOS, ref __trazaSalida_VPOS, ref __solicitudAdicional, __tagemv, __banda);
                else
                    return __controlador.evaluacionCodigo;
                #endregion
            }
            else
                return "15";//error en el lrc se responde con Error de Checksum
            #endregion
        }

        private int ValidaArreglo(int[] __arreglo)
        {
            return new int[] { 2, 4, 6, 15 }.Intersect(__arreglo).Count();
        }
    }
}
