/*
 * Declares a WCF service contract: its operations cover loading a key, building and processing
 * purchase data blocks, reading a serial, testing the connection and clearing the device, and all
 * but one return RespuestaSolvaTia.
 */
using System.ServiceModel;
using static MerchantPOS.Objetos;

namespace MerchantPOS.POS
{
    /// <summary>
    /// Identifica la interfaz de entrada del servicio de cara al posnet para SolvaTia.
    /// </summary>
    [ServiceContract]
    public interface ICliente
    {
        [OperationContract]
        RespuestaSolvaTia CargarLLaveTrabajo(string LlavePinPad);

        /// <summary>
        /// Monto is decimal, so amounts stay exact without binary floating-point rounding.
        /// </summary>
        [OperationContract]
        RespuestaSolvaTia CompraSolvaTia(string LLavepublica, string LLavePrivada, string Cedula, decimal Monto, string LlavePinPad, TipoCuenta TipoCuenta);

        /// <summary>
        /// Only this operation returns a DataBlockSolvaTia and takes the Anulacion flag and
        /// Terminal.
        /// </summary>
        [OperationContract]
        DataBlockSolvaTia GenerarPaqueteCompra(string Cedula, decimal Monto, string LlavePinPad, TipoCuenta TipoCuenta, bool Anulacion, string Terminal);

        [OperationContract]
        RespuestaSolvaTia ObtenerSerial();

        [OperationContract]
        RespuestaSolvaTia ProcesarRespuesta(string Datablock, string Respuesta);

        [OperationContract]
        RespuestaSolvaTia TestConexion();

        [OperationContract]
        RespuestaSolvaTia LimpiarPinPad();
    }
}
