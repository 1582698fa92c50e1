using MerchantPOS.Comunicacion;
using MerchantPOS.Ingenico.iPP320;
using OpenIsoLanverix;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Ports;
using System.Threading;

namespace MerchantPOS.Generalidades_PinPad
{
    /// <summary>
    /// Holds the command codes of one pinpad manufacturer. The serial port and both ISO messages
    /// are static, so every new instance replaces the ones that all instances share.
    /// </summary>
    public class DetalleDispositivos
    {
        internal Fabricante idFabricante;

        public enum Fabricante { BBPos, Ingenico, NewPOS, Verifone };
        internal string codigoInicio;
        internal string codigoCierreChip;
        internal string codigoCierreBanda;
        internal string codigoLimpiar;
        private string codigoConexPinPad;

        //Información del puerto COM
        private static SerialPort puerto;

        //Mensaje de solicitud de operación (Formato ISO 8583)
        private static MerchantPOS.Trazas.MensajeISO isoMerchant;

        //Mensaje de respuesta de operación (Formato ISO 8583)
        private static Iso8583 isoMultiComercio;

        //Comunicación de la pinpad
        private ConexionUSB comPinPad;
        private string idOperacion;
        private string idPuerto;
        private string respuesta;
        public DetalleDispositivos()
        {
            puerto = new SerialPort();
            isoMerchant = new Trazas.MensajeISO();
            isoMultiComercio = new Iso8583();
            idOperacion = string.Empty;
            idPuerto = string.Empty;
            respuesta = string.Empty;
        }

        /// <summary>
        /// Método que permite identificar la pinpad con su respectivo fabricante (COM - USB)
        /// </summary>
        internal void OperacionInicialPinPad(ref DetalleDispositivos __detalles)
        {

            // Set before the lookup because CierreSesion and LlavesPinPad read this static value,
            // not the instance.
            LlavesPinPad.fabricante = __detalles.idFabricante;

            // Only Verifone and Ingenico have codes. For BBPos or NewPOS nothing matches, and the
            // caller's instance stays as it was.
            var conjunto = new Dictionary<DetalleDispositivos.Fabricante, DetalleDispositivos>
            {
                { Fabricante.Verifone, new DetalleDispositivos { codigoInicio= Principal.financiero ? Properties.Settings.Default.idInicioVx : "V06"
                    ,codigoCierreChip = "E03" ,codigoCierreBanda = "Z3"
                    ,codigoConexPinPad = "V11", codigoLimpiar = "Z3" }
                },
                { Fabricante.Ingenico, new DetalleDispositivos {codigoInicio=Principal.financiero? Properties.Settings.Default.idInicioIg : "CF0", codigoCierreChip="IC1", codigoCierreBanda="DSP",
                    codigoConexPinPad = "CF1", codigoLimpiar = "RMV"  }
                }
            };

            var tupla = from operacion in conjunto where operacion.Key.Equals(LlavesPinPad.fabricante) select operacion;
            foreach (var transaccion in tupla)
            {
                // Dictionary keys are unique, so this runs at most once and replaces the caller's
                // reference with the table entry.
                __detalles = transaccion.Value;
                // The object initializer leaves idFabricante at its default, so it is copied from
                // the key.
                __detalles.idFabricante = transaccion.Key;
            }
        }


        /// <summary>
        /// Metodo para cerrar la conexión de la PinPad
        /// </summary>
        internal static void CierreSesion(SerialPort __port, ConexionUSB __comunicacion)
        {
            // Only Verifone receives Z1 before the port closes. Its answer is discarded, and the
            // port is closed either way.
            if (LlavesPinPad.fabricante.Equals(Fabricante.Verifone))
            {
                Thread.Sleep(300);
                var tipoMensaje = "Z1";
                __comunicacion.ConexionPinPad(ref tipoMensaje, ref isoMerchant, ref __port, ref isoMultiComercio);
            }
            __port.Close();
        }


        /// <summary>
        /// Método para generar el codigo dependiendo de la solicitud que se envía
        /// </summary>
        internal string CodigoOperacionDebito(string __solicitud)
        {
            // An unlisted request leaves respuesta untouched, so the value from the previous call
            // is returned.
            switch (__solicitud)
            {
                case "VB":      //Líneas de debito de las redes IMPULSO y VISANET
                    respuesta = "Z62";
                    break;
                case "VC":      //Línea de crédito de la red VISANET
                    respuesta = "E02";
                    break;
                case "IB":      //Línea de debito de la red IMPULSO
                    respuesta = "PIN";
                    break;
            }
            return respuesta;
        }


        //Metodo para saludar a la pinpad y validar su conexión USB
        public bool LimpiarDispositivo()
        {
            if (!UtilsDispositivo(2).Equals("00")) { return false; }
            return true;
        }
        public bool PruebaConexion()
        {
            if (!UtilsDispositivo(0).Equals("00")) { return false; }
            return true;
        }


        //Parámetros estándar para la comunicación con la pinpad
        private string UtilsDispositivo(int __solicitud)
        {
            DetalleDispositivos dispositivo = new DetalleDispositivos();

            //Parametro universal para la identificación de la pinpad
            Principal.financiero = false;
            // financiero is left false after this method returns.
            Principal.DetallesPuertoUniversal(MerchantPOS.Comunicacion.infoUSB.ObtenerInfoUSB(), ref dispositivo, ref idPuerto);

            // Without a detected port nothing is sent and respuesta keeps its earlier value. On a
            // fresh instance that value is empty, so the "00" checks fail.
            if (!idPuerto.Equals(string.Empty))
            {
                puerto = Principal.seteo(idPuerto);
                comPinPad = new MerchantPOS.Comunicacion.ConexionUSB(dispositivo.idFabricante);
                // The switch below overrides this for 0, 1 and 2. Only other values keep it, and
                // they get codigoInicio.
                idOperacion = __solicitud.Equals(0) ? dispositivo.codigoConexPinPad : dispositivo.codigoInicio;

                switch (__solicitud)
                {
                    case 0:     //Realizar conexión con la pinpad
                        idOperacion = dispositivo.codigoConexPinPad;
                        break;
                    case 1:     //Realizar operación inicial de la pinpad - limpiar sesión todas las pinpad
                        idOperacion = dispositivo.codigoInicio;
                        break;
                    case 2:     //Realizar operación para limpiar los datos de la pinpad
                        idOperacion = dispositivo.codigoLimpiar;
                        break;
                }                
                respuesta = comPinPad.ConexionPinPad(ref idOperacion, ref isoMerchant, ref puerto, ref isoMultiComercio);
                // Every command ends with its session closed.
                CierreSesion(puerto, comPinPad);
                Thread.Sleep(500);
            }

            return respuesta;
        }

        public string NumeroSerialTerminal() {
            // On failure this returns ten zeros, "0000000000".
            if (!UtilsDispositivo(1).Equals("00")) { return "0".PadRight(10, '0'); }
            return Principal.SerialTerminal;
        }
    }
}
