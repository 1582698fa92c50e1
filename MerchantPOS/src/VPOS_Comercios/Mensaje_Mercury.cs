using System;
using OpenIsoLanverix;
using MerchantPOS.Trazas;

namespace VPOS_Comercios
{
    /// <summary>
    /// Arma el mensaje ISO 8583 para el host con los elementos de datos leídos en el PinPad.
    /// </summary>
    class Mensaje_Mercury
    {
        internal Iso8583 messageIso_VPOS { get; set; } = new Iso8583();

        /// <summary>
        /// Cada elemento DEnnn con valor pasa al campo nnn del mensaje
        /// </summary>
        /// <param name="__tipo">Tipo de tarjeta (CREDITO / DEBITO)</param>
        /// <param name="__mensaje">Elementos de datos de la solicitud</param>
        internal void ArmarMensaje(string __tipo, MensajeISO __mensaje)
        {
            // A fresh message on each call keeps fields from an earlier request from carrying
            // over.
            messageIso_VPOS = new Iso8583();
            foreach (ElementosSolicitudAutorización elemento in Enum.GetValues(typeof(ElementosSolicitudAutorización)))
            {
                var propiedad = typeof(MensajeISO).GetProperty(elemento.ToString());
                object valor = (propiedad == null) ? null : propiedad.GetValue(__mensaje, null);
                if (valor != null)
                    messageIso_VPOS[Convert.ToInt32(elemento.ToString().Substring(2))] = valor.ToString();
            }
        }
    }
}
