/*
 * Builds command payloads for the PIN pad. Text fields are turned into hex with StringToHexa,
 * joined with fixed hex indicators and separators, and converted to bytes with HexToByteArray. The
 * constructor precomputes the constant parts. validacionDatos must run before any builder that
 * uses mensajeMonto or LlaveTrabajo, which are E02, E0B and Z62. Some builders return the next
 * operation code through an out parameter. A leading '*' on that code is what
 * Principal.llamadosPinPad checks in order to strip and rerun it or to hand over to key loading.
 */
using System;
using MerchantPOS.Properties;

namespace MerchantPOS.Verifone.Vx820
{
    class ConstruirMensajeVerifone
    {
        /// <summary>
        /// Holds the amount already formatted and hex-encoded by the mensajeMonto setter.
        /// </summary>
        string MontoTransaccion;

        //inicializacion de algunos datos de comando
        internal ConstruirMensajeVerifone()
        {
            // Stored as hex text so that builders only concatenate. For example, "04" is stored as
            // "3034".
            minPIN = Utilidades.StringToHexa("04");
            maxPIN = Utilidades.StringToHexa("06");
            nullFlag = Utilidades.StringToHexa("N");
            mensajeCompra = Utilidades.StringToHexa("COMPRA MAESTRO");
            mensajeTransaccion = Utilidades.StringToHexa("  TRANSACCION  ");
            mensajeCompletada = Utilidades.StringToHexa("     COMPLETADA");
            mensajePkActualizada = Utilidades.StringToHexa(" PK ACTUALIZADA");
            mensajePkCargada = Utilidades.StringToHexa(" /CARGADA      ");
            MensajeInicial = Utilidades.StringToHexa("** SolvaTia **");
            MensajeProcesado = Utilidades.StringToHexa("PROCESANDO");
            Flag3DES = Utilidades.StringToHexa("1");
            IndicadorMonto = "4D54";
            IndicadorMontoAdicional = "4D41";
            // Twelve '0' characters give 24 hex characters.
            MontoMontoAdicionalEMV = Utilidades.StringToHexa("0".PadLeft(12, '0'));
            separador = "1C";
            limpiarMsj = "1A";
        }

        #region Propiedades
        internal string TimeOutMensaje { get; set; }
        internal string minPIN { get; set; }
        internal string maxPIN { get; set; }
        internal string nullFlag { get; set; }
        internal string LlaveTrabajo { get; set; }
        internal string mensajeCompra { get; set; }
        internal string mensajeTransaccion { get; set; }
        internal string mensajeCompletada { get; set; }

        internal string MensajeInicial { get; set; }
        internal string MensajeProcesado { get; set; }
        internal string Flag3DES { get; set; }
        internal string separador { get; set; }
        internal string limpiarMsj { get; set; }
        #region Indicadores de Monto
        internal string IndicadorMonto { get; set; }
        internal string IndicadorMontoAdicional { get; set; }
        internal string MontoMontoAdicionalEMV { get; set; }
        internal string TipoTransaccionEMV { get; set; }
        #endregion
        internal string IndiceMasterKey { get; private set; }
        internal string mensajePkActualizada { get; set; }
        internal string mensajePkCargada { get; set; }

        internal string mensajeMonto
        {
            get { return MontoTransaccion; }
            // Takes cents as text and divides by 100 before formatting with N2 under the current
            // culture. For example, "000000012345" becomes "123.45", which is stored as
            // "3132332E3435". Amounts of 1000 or more also gain group separators.
            set { MontoTransaccion = Utilidades.StringToHexa((Convert.ToDecimal(value) / 100).ToString("N2")).ToUpper(); }
        }

        #endregion

        #region construcción de mensajes

        #region Operaciones E... 
        internal byte[] E01(MerchantPOS.Trazas.MensajeISO __trazaVpos)
        {
            TipoTransaccionEMV = Utilidades.StringToHexa(Settings.Default.TipoTransaccionEMV);
            // DE004 goes in unchanged as text, unlike mensajeMonto, which is reformatted.
            return Utilidades.HexToByteArray(TipoTransaccionEMV + IndicadorMonto + Utilidades.StringToHexa(__trazaVpos.DE004) + IndicadorMontoAdicional + MontoMontoAdicionalEMV);
        }

        /*se la adicion de los bytes de inicio y finalizacion se realiza en el ensamblador de paquete general*/
        internal byte[] E02(MerchantPOS.Trazas.MensajeISO __trazaVpos)
        {
            // The master key index is read from settings on each call, and validacionDatos then
            // fills in the amount and the working key.
            IndiceMasterKey = Utilidades.StringToHexa(Settings.Default.IndiceMasterKey);
            validacionDatos(ref __trazaVpos);
            return Utilidades.HexToByteArray(IndiceMasterKey + LlaveTrabajo + minPIN + maxPIN + nullFlag + mensajeCompra +
                    separador + mensajeMonto + separador + MensajeProcesado + separador + Flag3DES);
        }
        /* solo aplica para envio de EMV tarjeta con chip */
        internal byte[] E0B(MerchantPOS.Trazas.MensajeISO __trazaVpos)
        {
            TipoTransaccionEMV = Utilidades.StringToHexa(Settings.Default.TipoTransaccionEMV);
            IndiceMasterKey = Utilidades.StringToHexa(Settings.Default.IndiceMasterKey);
            validacionDatos(ref __trazaVpos);
            // Joins the E01 amount block and the E02 PIN block into one payload.
            return Utilidades.HexToByteArray(TipoTransaccionEMV + IndicadorMonto + Utilidades.StringToHexa(__trazaVpos.DE004) + IndicadorMontoAdicional + MontoMontoAdicionalEMV + IndiceMasterKey 
                +LlaveTrabajo + minPIN + maxPIN + nullFlag + mensajeCompra +separador + mensajeMonto + separador + MensajeProcesado + separador + Flag3DES);
        }

        internal byte[] E03(MerchantPOS.Trazas.MensajeISO __trazaVpos)
        {
            char action;
            string datosEMV = string.Empty;
            TAGS idTag = TAGS.T4F;
            // Cleared so that tags from an earlier response are not sent again when the new
            // response carries none.
            TagEMV.T91 = TagEMV.T71 = TagEMV.T72 = null;
            switch (__trazaVpos.DE039)
            {
                case "00":
                    action = '0';
                    if (__trazaVpos.DE055 != null && __trazaVpos.DE055 != "")
                    {
                        // Adds the three-digit decimal character count that DesgloseChip expects
                        // for device 'V'.
                        TagEMV.DesgloseChip(0, __trazaVpos.DE055.Length.ToString().PadLeft(3, '0') + __trazaVpos.DE055, ref idTag, 'V');
                    }
                    break;

                case "90":
                case "91":
                case "96":
                case "97":
                    // These four response codes are sent out as "FF" with action '2'. Any other
                    // code other than "00" gets action '1'.
                    __trazaVpos.DE039 = "FF";
                    action = '2';
                    break;
                default:
                    action = '1';
                    break;
            }
            System.Collections.Generic.Dictionary<string, string> tagMensaje = new System.Collections.Generic.Dictionary<string, string>();
            tagMensaje.Add("0091", TagEMV.T91);
            tagMensaje.Add("0071", TagEMV.T71);
            tagMensaje.Add("0072", TagEMV.T72);
            foreach (var item in tagMensaje)
            {
                // A missing tag is written as its id plus the fixed "0100". Otherwise the byte
                // count is encoded through StringToArrayInt and EnteroToHexa: a 20-character value
                // gives "10", then {10}, then "0a", before the value itself.
                datosEMV += ((item.Value == null) ? item.Key + "0100" : item.Key + Utilidades.EnteroToHexa(Utilidades.StringToArrayInt((item.Value.Length / 2).ToString(), 2)) + item.Value);
            }
            // The assembled text, including tag ids and values, is hex-encoded once more, so each
            // character is sent as its character code.
            return Utilidades.HexToByteArray(Utilidades.StringToHexa(__trazaVpos.DE039 + action.ToString() + datosEMV));
        }

        internal byte[] Z62(MerchantPOS.Trazas.MensajeISO __trazaVpos)
        {
            validacionDatos(ref __trazaVpos);
            // Same layout as E02, except the card field DE002 and a separator replace the master
            // key index.
            return Utilidades.HexToByteArray("2E"+Utilidades.StringToHexa(__trazaVpos.DE002) + separador + LlaveTrabajo + minPIN + maxPIN + nullFlag + mensajeCompra +
                    separador + mensajeMonto + separador + MensajeProcesado + separador + Flag3DES);
        }

        internal byte[] Z90()
        {
            string ModoLecturaH, DispositivoLecturaH;

            // PadLeft(2) only changes an empty or one-digit result.
            ModoLecturaH = Utilidades.StringToHexa(Settings.Default.ModoLecura).PadLeft(2, '0');
            DispositivoLecturaH = Utilidades.StringToHexa(Settings.Default.DispositivoLectura).PadLeft(2, '0');

            return Utilidades.HexToByteArray(ModoLecturaH + DispositivoLecturaH);
        }

        internal void validacionDatos(ref MerchantPOS.Trazas.MensajeISO __trazaVpos)
        {
            // A missing amount becomes twelve zeros and a missing DE056 gets a fixed fallback.
            // Both are written back into the message.
            if (__trazaVpos.DE004 == null) __trazaVpos.DE004 = "0".PadLeft(12, '0');
            mensajeMonto = __trazaVpos.DE004;
            if (__trazaVpos.DE056 == null) __trazaVpos.DE056 = "1234567890ABCDEF1234567890ABCDEF";
            LlaveTrabajo = Utilidades.StringToHexa(__trazaVpos.DE056);
        }
        
        internal byte[] SeleccionVerificacionLlaves(out string __siguienteOperacion)
        {
            // In financial mode the start code comes back with '*' so that the loop strips it and
            // runs it next. Otherwise Z8 follows.
            if (Principal.financiero)
                __siguienteOperacion = "*" + Principal.detalles.codigoInicio;
            else
                __siguienteOperacion = "Z8";
            return Utilidades.HexToByteArray(Utilidades.StringToHexa(Settings.Default.IndiceMasterKey));
        }

        internal byte[] Z3(int __texto, out string __siguienteOperacion)
        {
            if (__texto != 3)
                __siguienteOperacion = "FIN";
            else
                __siguienteOperacion = "E07";
            // A text code of 1 shows the transaction-completed lines, and any other value shows
            // the key-update lines. Only 3 leads on to E07.
            return Utilidades.HexToByteArray(Utilidades.StringToHexa("3") + limpiarMsj + separador + ((__texto == 1) ? mensajeTransaccion : mensajePkActualizada) + separador + ((__texto == 1) ? mensajeCompletada : mensajePkCargada));
        }

        internal byte[] Z8(out string __siguienteOperacion)
        {
            // Outside financial mode with key loading enabled, "*E06" routes the loop into key
            // loading. Otherwise this switches Principal into financial mode for later calls.
            if (!Principal.financiero && Settings.Default.Solicitud_CargaPk)
                __siguienteOperacion = "*E06";
            else
            {
                Principal.financiero = true;
                __siguienteOperacion = "FIN";
            }
            return Utilidades.HexToByteArray(MensajeInicial);
        }

        #endregion
        #endregion
    }
}
