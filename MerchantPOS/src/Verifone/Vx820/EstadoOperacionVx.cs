/*
 * Turns a pin pad error code into a Spanish user message with a fixed support-contact sentence
 * appended. Each call rebuilds the code table and sets the appended text, then looks up the code.
 * Unknown codes fall back to a generic retry message followed by the same sentence.
 */
namespace MerchantPOS.Verifone.Vx820
{
    using System.Collections.Generic;
    using System.Linq;

    public class EstadoOperacionVx
    {
        public string statusOperacionVx(string __codigo)
        {
            // Set on every call before use, so the field holds the same text whether or not a code
            // matches.
            this.__textoAdicional = "De continuar con el inconveniente, por favor contáctenos a través del correo electronico soporte@pagos.example";
            // Keys are distinct, so at most one entry can match; these codes and their wording
            // differ from the StatusOperacion table.
            var a = new Dictionary<string, string>
            {
                {"02", "Falla en la ejecución del inicio de la aplicación EMV ..."},
                {"03", "Fallo la ejecución de la lectura de datos..."},
                {"05", "Transacción Cancelada desde el terminal..."},
                {"06", "Tarjeta extraída del lector inteligente..."},
                {"08", "Falló Ejecución del 1er o 2do GENERATE AC..."},
                {"09", "Transacción Cancelada por vencimiento del tiempo en la espera del ingreso del Pin fuera de línea..."},
                {"15", "El número de paquetes de datos enviados por el ECR no coincide con lo calculado por el PinPad..."},
                {"70", "Error de Formato..."},
                {"72", "Error en la Apertura de Banda Magnética..."},
                {"73", "Tiempo Expirado, PinPad no responde la solicitud de compra..."},
                {"74", "Error en Lectura de Banda..."},
                {"76", "Error en el monto de la transacción..."},
                {"77", "No se ha podido procesar su solicitud de pago para tarjeta de DEBITO, FAVOR intentar de nuevo..."},
                {"80", "Error Inicio Tarjeta CHIP..."},
 
                {"A1", "ID de la aplicación se encuentra Restringido..."},
                {"A3", "Inconsistencia en la información generada durante el proceso de lectura del CHIP..."},
                {"B1", "Tarjeta CHIP se encuentra Restringida..."},
                {"C0", "La operación que desea realizar no puede ser procesada, verifique que el Dispositivo de pago se encuentre conectado..."},
                {"C1", "Acceso denegado, no cuenta con los privilegios suficientes para realizar la conexión..."},
                {"C2", "El nombre del puerto configurado es inválido..."},
                {"C4", "No se puede aperturar la conexión, el PUERTO seleccionado se encuentra ocupado..."},
                {"E0", "Longitud inválida durante el proceso de lectura Emv..."},
                {"E1", "Error durante el proceso de lectura del Chip..."},
                {"F1", "Falla en la ejecución del Fallback por los dígitos incorrectos del Código de Servicio..."},
                {"F2", "No se permiten Fallback en las solicitudes de compra..."}
 
            };
        
            // Ordinal, case-sensitive match over the entries: "a1" misses "A1", and null matches
            // nothing and falls through to the fallback.
            var d = a.Where(b => b.Key.Equals(__codigo));
            if (d.Count() > 0)
            {return d.First().Value + this.__textoAdicional;}
            // Example: "99" is not in this table, so it returns the generic message plus the
            // support sentence.
            return "No se pudo procesar la transacción. Por favor intente nuevamente..." + this.__textoAdicional;
        }
        
        private string __textoAdicional;
    }


}
