using System;

namespace MerchantPOS.Generalidades_PinPad
{
    /// <summary>
    /// Trama de solicitud hacia el PinPad: inicio (STX/SI), código, [longitud de los datos en 2 bytes, solo Ingenico],
    /// datos, fin (ETX/SO) y LRC (XOR de todo lo que sigue al byte de inicio, hasta el byte de fin inclusive).
    /// </summary>
    class Mensaje_PinPad
    {
        internal bool Cabecera { get; set; }        //comando de cabecera de sesión (E0x, V11, Z1, Z3); no altera la trama
        internal string InicioMensaje { get; set; }
        internal string FinMensaje { get; set; }
        internal bool SinDatos { get; set; }
        internal char Terminal { get; set; }        //'V' Verifone, 'I' Ingenico
        internal byte[] Tipo { get; set; }
        internal byte[] Data { get; set; }

        internal byte[] Mensaje_de_Solicitud()
        {
            // SinDatos and null Data both give an empty body; Ingenico still carries the length
            // "0000".
            string __datos = (SinDatos || Data == null) ? string.Empty : BitConverter.ToString(Data).Replace("-", "");
            // Body length in bytes as four hex digits; e.g. 300 bytes gives "012C".
            string __longitud = (Terminal == 'I') ? (__datos.Length / 2).ToString("X4") : string.Empty;
            string __trama = BitConverter.ToString(Tipo).Replace("-", "") + __longitud + __datos + FinMensaje;
            // InicioMensaje stays outside the LRC, which covers the code through FinMensaje.
            return Utilidades.HexToByteArray(InicioMensaje + __trama + Utilidades.Calculo_LRC(Utilidades.ConvierteHexaaBinario(__trama)).ToString("X2"));
        }
    }
}
