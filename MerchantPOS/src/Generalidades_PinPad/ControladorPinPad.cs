/*
 * Turns a pinpad message code into either a request frame or a parsed response, for both Verifone
 * ('V') and Ingenico ('I') devices. The constructor parses the code string once into the codigo
 * enum. solicitudOperacion then picks the matching message builder and wraps its output through
 * Metodos.Funciones_PinPad. respuestaOperacion instead routes a raw response trace to the matching
 * Verifone or Ingenico parser. Both methods build a dictionary covering every supported code, but
 * the conditional in each entry means only the entry for codigo actually runs its builder or
 * parser. As a side effect, some builders fill idCierrePinPad and read texto.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MerchantPOS.Trazas;
using MerchantPOS.Verifone.Vx820;
using MerchantPOS.Ingenico.iPP320;

namespace MerchantPOS.Generalidades_PinPad
{
    /// <summary>
    /// An instance is tied to the single code given to its constructor. Handling a different code
    /// needs a new instance.
    /// </summary>
    internal class ControladorPinPad
    {
        /// <summary>
        /// The single Metodos instance that frames every request this controller produces.
        /// </summary>
        private Metodos metodo = new Metodos();
        /// <summary>
        /// Stays "00" unless the constructor cannot parse the code, in which case it becomes "D1".
        /// Nothing in this class reads it afterwards.
        /// </summary>
        internal string evaluacionCodigo = "00";
        /// <summary>
        /// Filled through the out parameter of the V04, V08, Z3, Z8, DSP and RMV builders. Because
        /// only the builder for codigo runs, it keeps its previous value for every other code.
        /// </summary>
        internal string idCierrePinPad = string.Empty;
        /// <summary>
        /// Input to the Z3, DSP and RMV builders. Callers must set it before calling
        /// solicitudOperacion for those codes.
        /// </summary>
        internal int texto = 0;
        
        /// <summary>
        /// Esta función permite definir la solicitud de la operación que se desea realizar la pinpad
        /// </summary>
        internal ControladorPinPad(String __tipo)
        {
            try
            {
                // Enum.Parse is case-sensitive here and also accepts a numeric string. A null or
                // unknown name throws, and the catch below handles that.
                codigo = (TipoMensaje.idMensaje)Enum.Parse(typeof(TipoMensaje.idMensaje), __tipo);
            }
            catch
            {
                // After a failed parse, codigo keeps the enum's default value, the member whose
                // value is zero. The methods below still run against that value.
                evaluacionCodigo = "D1";
            }
        }

        /// <summary>
        /// Private auto-property that every dictionary lookup below compares against. The
        /// constructor is the only place that sets it.
        /// </summary>
        private TipoMensaje.idMensaje codigo { get; set; }

        /// <summary>
        /// Esta función define la operación que se realiza en la pinpad (Diferentes fabricantes)
        /// </summary>
        internal Byte[] solicitudOperacion(MensajeISO __iso)
        {
            // Every entry's value is guarded by codigo.Equals(key), so only the matching builder
            // runs and all other values are null. For example, with codigo E02 only
            // ConstruirMensajeVerifone().E02 is called. The V04, V06, V08 and V11 entries pass the
            // code with leading 'V' characters removed, so "V04" becomes "04". Adding a key twice
            // would make the initializer throw, so each code may appear only once.
            var conjunto = new Dictionary<TipoMensaje.idMensaje, Byte[]>
            {
                { TipoMensaje.idMensaje.E0B, codigo.Equals(TipoMensaje.idMensaje.E0B) ? metodo.Funciones_PinPad(true, "02", "03", false, 'V', codigo.ToString(),
                    new ConstruirMensajeVerifone().E0B(__iso)) : null },
                { TipoMensaje.idMensaje.E01, codigo.Equals(TipoMensaje.idMensaje.E01) ?  metodo.Funciones_PinPad(true, "02", "03", false, 'V', codigo.ToString(),
                    new ConstruirMensajeVerifone().E01(__iso)) : null },
                { TipoMensaje.idMensaje.E02, codigo.Equals(TipoMensaje.idMensaje.E02) ? metodo.Funciones_PinPad(true, "02", "03", false, 'V', codigo.ToString(),
                    new ConstruirMensajeVerifone().E02(__iso)) : null },
                { TipoMensaje.idMensaje.E03, codigo.Equals(TipoMensaje.idMensaje.E03) ? metodo.Funciones_PinPad(true, "02", "03", false, 'V', codigo.ToString(),
                    new ConstruirMensajeVerifone().E03(__iso)) : null },
                { TipoMensaje.idMensaje.E06, codigo.Equals(TipoMensaje.idMensaje.E06) ? metodo.Funciones_PinPad(false, "02", "03", false, 'V', codigo.ToString(),
                    LlavesPinPad.ObtenerCapk()) : null },
                { TipoMensaje.idMensaje.E07, codigo.Equals(TipoMensaje.idMensaje.E07) ? metodo.Funciones_PinPad(false, "02", "03", false, 'V', codigo.ToString(),
                    LlavesPinPad.CargarIdAplicacion()) : null },
                { TipoMensaje.idMensaje.V04, codigo.Equals(TipoMensaje.idMensaje.V04) ? metodo.Funciones_PinPad(false, "0F", "0E", false, 'V', codigo.ToString().TrimStart('V'),
                    new ConstruirMensajeVerifone().SeleccionVerificacionLlaves(out idCierrePinPad)) : null },
                { TipoMensaje.idMensaje.V06, codigo.Equals(TipoMensaje.idMensaje.V06) ? metodo.Funciones_PinPad(false, "0F", "0E", true, 'V', codigo.ToString().TrimStart('V'), null) : null },
                { TipoMensaje.idMensaje.V08, codigo.Equals(TipoMensaje.idMensaje.V08) ? metodo.Funciones_PinPad(false, "0F", "0E", false, 'V', codigo.ToString().TrimStart('V'),
                    new ConstruirMensajeVerifone().SeleccionVerificacionLlaves(out idCierrePinPad)) : null },
                { TipoMensaje.idMensaje.V11, codigo.Equals(TipoMensaje.idMensaje.V11) ? metodo.Funciones_PinPad(true, "02", "03", true, 'V', codigo.ToString().TrimStart('V'), null) : null },
                { TipoMensaje.idMensaje.Z62, codigo.Equals(TipoMensaje.idMensaje.Z62) ? metodo.Funciones_PinPad(false, "02", "03", false, 'V', codigo.ToString(),
                    new ConstruirMensajeVerifone().Z62(__iso)) : null },
                { TipoMensaje.idMensaje.Z90, codigo.Equals(TipoMensaje.idMensaje.Z90) ? metodo.Funciones_PinPad(false, "02", "03", false, 'V', codigo.ToString(),
                    new ConstruirMensajeVerifone().Z90()) : null },
                { TipoMensaje.idMensaje.Z1, codigo.Equals(TipoMensaje.idMensaje.Z1) ? metodo.Funciones_PinPad(true, "02", "03", true, 'V', codigo.ToString(), null) : null },
                { TipoMensaje.idMensaje.Z3, codigo.Equals(TipoMensaje.idMensaje.Z3) ? metodo.Funciones_PinPad(true, "02", "03", false, 'V', codigo.ToString(),
                    new ConstruirMensajeVerifone().Z3(texto, out idCierrePinPad)) : null },
                { TipoMensaje.idMensaje.Z8, codigo.Equals(TipoMensaje.idMensaje.Z8) ? metodo.Funciones_PinPad(false, "02", "03", false, 'V', codigo.ToString(),
                    new ConstruirMensajeVerifone().Z8(out idCierrePinPad)) : null },
                { TipoMensaje.idMensaje.aid, codigo.Equals(TipoMensaje.idMensaje.aid) ? metodo.Funciones_PinPad(false, "02", "03", false, 'I', codigo.ToString(),
                    LlavesPinPad.CargarIdAplicacion()) : null },
                { TipoMensaje.idMensaje.CF0, codigo.Equals(TipoMensaje.idMensaje.CF0) ? metodo.Funciones_PinPad(false, "02", "03", false, 'I', codigo.ToString(),
                    new ConstruirMensajeIngenico().CF0(true)) : null },
                { TipoMensaje.idMensaje.CF1, codigo.Equals(TipoMensaje.idMensaje.CF1) ? metodo.Funciones_PinPad(false, "02", "03", false, 'I', codigo.ToString(),
                    new ConstruirMensajeIngenico().CF0(false)) : null },
                { TipoMensaje.idMensaje.DSP, codigo.Equals(TipoMensaje.idMensaje.DSP) ? metodo.Funciones_PinPad(false, "02", "03", false, 'I', codigo.ToString(),
                    new ConstruirMensajeIngenico().Mostrar(texto, out idCierrePinPad)) : null },
                { TipoMensaje.idMensaje.IC0, codigo.Equals(TipoMensaje.idMensaje.IC0) ? metodo.Funciones_PinPad(false, "02", "03", false, 'I', codigo.ToString(),
                    new ConstruirMensajeIngenico().ICA(__iso)) : null },
                { TipoMensaje.idMensaje.IC1, codigo.Equals(TipoMensaje.idMensaje.IC1) ? metodo.Funciones_PinPad(false, "02", "03", false, 'I', codigo.ToString(),
                    new ConstruirMensajeIngenico().IC1(__iso)) : null },
                { TipoMensaje.idMensaje.ICA, codigo.Equals(TipoMensaje.idMensaje.ICA) ? metodo.Funciones_PinPad(false, "02", "03", false, 'I', codigo.ToString(),
                    new ConstruirMensajeIngenico().ICA(__iso)) : null },
                { TipoMensaje.idMensaje.ICB, codigo.Equals(TipoMensaje.idMensaje.ICB) ? metodo.Funciones_PinPad(false, "02", "03", false, 'I', codigo.ToString(),
                    new ConstruirMensajeIngenico().OtrasSolicitudes(__iso)) : null },
                { TipoMensaje.idMensaje.KEY, codigo.Equals(TipoMensaje.idMensaje.KEY) ? metodo.Funciones_PinPad(false, "02", "03", false, 'I', codigo.ToString(),
                    LlavesPinPad.ObtenerCapk()) : null },
                { TipoMensaje.idMensaje.LWK, codigo.Equals(TipoMensaje.idMensaje.LWK) ? metodo.Funciones_PinPad(false, "02", "03", false, 'I', codigo.ToString(),
                    new ConstruirMensajeIngenico().LWK(__iso)) : null },
                { TipoMensaje.idMensaje.PIN, codigo.Equals(TipoMensaje.idMensaje.PIN) ? metodo.Funciones_PinPad(false, "02", "03", false, 'I', codigo.ToString(),
                    new ConstruirMensajeIngenico().OtrasSolicitudes(__iso)) : null },
                { TipoMensaje.idMensaje.RMV, codigo.Equals(TipoMensaje.idMensaje.RMV) ? metodo.Funciones_PinPad(false, "02", "03", false, 'I', codigo.ToString(),
                    new ConstruirMensajeIngenico().Mostrar(texto, out idCierrePinPad)) : null }
            };

            // The query can yield at most one pair because dictionary keys are unique. It is
            // enumerated twice, once by Count and once by First.
            var resultado = from solicitud in conjunto where solicitud.Key.Equals(codigo) select solicitud;
            // Returns null when codigo has no entry, for example a response-only code such as E1A
            // or a failed parse whose default value is not a key. A matched entry passes on
            // whatever Funciones_PinPad produced.
            return resultado.Count() > 0 ? resultado.First().Value : null;
        }


        /// <summary>
        /// Esta función define el tipo de respuesta dependiendo de la operación que se solicitó en la pinpad
        /// </summary>
        internal string respuestaOperacion(string __traza, ref MensajeISO __ingresoVPOS, ref OpenIsoLanverix.Iso8583 __trazaISO, ref string __codigoAdicional, TagEMV __tagemv, MerchantPOS.Modo_Captura.Track __banda)
        {
            // Set before the dictionary is built, so the Ingenico parsers receive the code name
            // both in their constructor and through ref. The selected parser may then overwrite
            // it; V06 replaces it through out.
            __codigoAdicional = codigo.ToString();
            // As with requests, only the entry matching codigo runs its parser. E1A and E10 insert
            // "E" at index 2 of the trace, and Z91 inserts "B", before parsing. For example, a
            // trace "ABCD" becomes "ABECD". Insert throws if the trace is null or shorter than two
            // characters, but only when one of those codes is selected. The ref parameters let the
            // chosen parser update the caller's ISO message, ISO 8583 trace, EMV tags and track
            // data in place.
            var conjunto = new Dictionary<TipoMensaje.idMensaje, string>
            {
                { TipoMensaje.idMensaje.E1A, codigo.Equals(TipoMensaje.idMensaje.E1A) ? new DesgloseMensajeVerifone(__traza.Insert(2,"E"),2,true).
                    Compras(ref __ingresoVPOS,ref __trazaISO,ref __tagemv,ref __banda,ref __codigoAdicional) : null },
                { TipoMensaje.idMensaje.E1B, codigo.Equals(TipoMensaje.idMensaje.E1B) ? new DesgloseMensajeVerifone(__traza,2,true).
                    Compras(ref __ingresoVPOS,ref __trazaISO,ref __tagemv,ref __banda,ref __codigoAdicional) : null },
                { TipoMensaje.idMensaje.E10, codigo.Equals(TipoMensaje.idMensaje.E10) ? new DesgloseMensajeVerifone(__traza.Insert(2,"E"),2,true).
                    Compras(ref __ingresoVPOS,ref __trazaISO,ref __tagemv,ref __banda,ref __codigoAdicional) : null },
                { TipoMensaje.idMensaje.E12, codigo.Equals(TipoMensaje.idMensaje.E12) ? new DesgloseMensajeVerifone(__traza,2,false).
                    OperacionChip(false, ref __tagemv,ref __ingresoVPOS,ref __trazaISO,ref __codigoAdicional) : null },
                { TipoMensaje.idMensaje.E13, codigo.Equals(TipoMensaje.idMensaje.E13) ? new DesgloseMensajeVerifone(__traza,2,false).
                    OperacionChip(false, ref __tagemv,ref __ingresoVPOS,ref __trazaISO,ref __codigoAdicional) : null },
                { TipoMensaje.idMensaje.E16, codigo.Equals(TipoMensaje.idMensaje.E16) ? new DesgloseMensajeVerifone(__traza,2,false).
                    LlavesPublicas(__traza,ref __codigoAdicional) : null },
                { TipoMensaje.idMensaje.E17, codigo.Equals(TipoMensaje.idMensaje.E17) ? new DesgloseMensajeVerifone(__traza,2,false).
                    LlavesPublicas(__traza,ref __codigoAdicional) : null },
                { TipoMensaje.idMensaje.V04, codigo.Equals(TipoMensaje.idMensaje.V04) ? new DesgloseMensajeVerifone(__traza,0,false).
                    ValidacionDeLlaves(__traza) : null },
                { TipoMensaje.idMensaje.V06, codigo.Equals(TipoMensaje.idMensaje.V06) ? new DesgloseMensajeVerifone(__traza,0,false).
                    ParametrosPinPad(__traza, out __codigoAdicional) : null },
                { TipoMensaje.idMensaje.V71, codigo.Equals(TipoMensaje.idMensaje.V71) ? new DesgloseMensajeVerifone(__traza,1,false).
                    OperacionBanda(true,__banda, ref __ingresoVPOS,ref __trazaISO,ref __codigoAdicional) : null },
                { TipoMensaje.idMensaje.Z91, codigo.Equals(TipoMensaje.idMensaje.Z91) ? new DesgloseMensajeVerifone(__traza.Insert(2,"B"),2,true).
                    Compras(ref __ingresoVPOS,ref __trazaISO,ref __tagemv,ref __banda,ref __codigoAdicional) : null },
                { TipoMensaje.idMensaje.aid, codigo.Equals(TipoMensaje.idMensaje.aid) ? new DesgloseMensajeIngenico(__traza,__codigoAdicional).
                    OtrasRespuestas(ref __codigoAdicional) : null },
                { TipoMensaje.idMensaje.CF0, codigo.Equals(TipoMensaje.idMensaje.CF0) ? new DesgloseMensajeIngenico(__traza,__codigoAdicional).
                    configuracionPinPad(ref __ingresoVPOS,ref __codigoAdicional) : null },
                { TipoMensaje.idMensaje.CF1, codigo.Equals(TipoMensaje.idMensaje.CF1) ? new DesgloseMensajeIngenico(__traza,__codigoAdicional).
                    configuracionPinPad(ref __ingresoVPOS,ref __codigoAdicional) : null },
                { TipoMensaje.idMensaje.IC0, codigo.Equals(TipoMensaje.idMensaje.IC0) ? new DesgloseMensajeIngenico(__traza,__codigoAdicional).
                    Compras(true,__banda, ref __ingresoVPOS,ref __trazaISO, ref __codigoAdicional) : null },
                { TipoMensaje.idMensaje.IC1, codigo.Equals(TipoMensaje.idMensaje.IC1) ? new DesgloseMensajeIngenico(__traza,__codigoAdicional).
                    Cierre_Chip(__ingresoVPOS,__tagemv,ref __codigoAdicional) : null },
                { TipoMensaje.idMensaje.ICA, codigo.Equals(TipoMensaje.idMensaje.ICA) ? new DesgloseMensajeIngenico(__traza,__codigoAdicional).
                    Compras(true,__banda,ref __ingresoVPOS,ref __trazaISO,ref __codigoAdicional) : null },
                { TipoMensaje.idMensaje.ICB, codigo.Equals(TipoMensaje.idMensaje.ICB) ? new DesgloseMensajeIngenico(__traza,__codigoAdicional).
                    Compras(true,__banda,ref __ingresoVPOS,ref __trazaISO,ref __codigoAdicional) : null },
                { TipoMensaje.idMensaje.KEY, codigo.Equals(TipoMensaje.idMensaje.KEY) ? new DesgloseMensajeIngenico(__traza,__codigoAdicional).
                    OtrasRespuestas(ref __codigoAdicional) : null },
                { TipoMensaje.idMensaje.LWK, codigo.Equals(TipoMensaje.idMensaje.LWK) ? new DesgloseMensajeIngenico(__traza,__codigoAdicional).
                    OtrasRespuestas(ref __codigoAdicional) : null },
                { TipoMensaje.idMensaje.PIN, codigo.Equals(TipoMensaje.idMensaje.PIN) ? new DesgloseMensajeIngenico(__traza,__codigoAdicional).
                    Compras(false,__banda, ref __ingresoVPOS, ref __trazaISO,ref __codigoAdicional) : null },
                { TipoMensaje.idMensaje.RMV, codigo.Equals(TipoMensaje.idMensaje.RMV) ? new DesgloseMensajeIngenico(__traza,__codigoAdicional).
                    OtrasRespuestas(ref __codigoAdicional) : null }
            };

            // Yields at most one pair, since dictionary keys are unique.
            var resultado = from respuesta in conjunto where respuesta.Key.Equals(codigo) select respuesta;
            // "**" is returned only when codigo has no key. If a matching parser itself returns
            // null, the caller receives null rather than "**".
            return resultado.Count() > 0 ? resultado.First().Value : "**";      //Codigo de operación inválida
        }
    }
}
