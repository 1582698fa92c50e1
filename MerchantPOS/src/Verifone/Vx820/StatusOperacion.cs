/*
 * Maps a pin pad or connection status code to a Spanish description. Each call builds a fresh list
 * of StatusOperacion entries, each holding one code and its text, and returns the description of
 * the entry whose code is exactly equal. Only the properties of the list entries are used; those
 * of the instance the method is called on are neither read nor written. The table includes "03",
 * which DatosTerminal returns on a short payload, and "18", which ValidacionDeLlaves returns for a
 * key trace not starting with "F".
 */
using System.Collections.Generic;
using System.Linq;

namespace MerchantPOS.Verifone.Vx820
{
    public class StatusOperacion
    {
        /// <summary>
        /// Two-character code: two digits, or a letter followed by a digit for the A, B, C and F
        /// families.
        /// </summary>
        public string Codigo{ get;set;}
        public string Descripcion { get; set; }

        /// <summary>
        /// An empty input is treated as "99", the no-response entry; any code missing from the
        /// table gives "Operación Invalida".
        /// </summary>
        public string statusOperacion(string codigo)
        {
            // Only the empty string is remapped; null passes through and, since Equals(null) is
            // false, ends as "Operación Invalida".
            if (codigo == "") codigo = "99";

            // The list is rebuilt on every call; each code appears once, so entry order does not
            // affect the result.
            var a = new List<StatusOperacion>{
               new StatusOperacion{Codigo = "00",Descripcion = "Operación Exítosa, Transacción Completada"},
               new StatusOperacion{Codigo = "01",Descripcion = "Operación No Exítosa, Fallo la Ejecución de la Selección de Aplicación"},
               new StatusOperacion{Codigo = "02",Descripcion = "Operación No Exítosa, Fallo el proceso de inicio flujo EMV"},
               new StatusOperacion{Codigo = "03",Descripcion = "Operación No Exítosa, Fallo la ejecución de la lectura de datos"},
               new StatusOperacion{Codigo = "04",Descripcion = "Operación No Exítosa, LA CAGASTE RATA"},
               new StatusOperacion{Codigo = "05",Descripcion = "Operación No Exítosa, Transacción Cancelada desde el terminal"},
               new StatusOperacion{Codigo = "06",Descripcion = "Operación No Exítosa, Tarjeta extraída del lector inteligente"},
               new StatusOperacion{Codigo = "08",Descripcion = "Operación No Exítosa, Falló Ejecución del 2do GENERATE AC"},
               new StatusOperacion{Codigo = "09",Descripcion = "Operación No Exítosa, Transacción Cancelada por vencimiento del tiempo en la espera del ingreso del Pin fuera de línea"},
               new StatusOperacion{Codigo = "10",Descripcion = "Operación No Exítosa, Falló Autenticación Externa"},
               new StatusOperacion{Codigo = "15",Descripcion = "Operación No Exítosa, El número de paquetes de datos enviados por el ECR no coincide con lo calculado por el PinPad."},
               new StatusOperacion{Codigo = "16",Descripcion = "Operación No Exítosa, El número de paquetes de datos enviados por PinPad es incompleta, Se le agradece volver a intentar"},
               new StatusOperacion { Codigo = "17", Descripcion = "Operación No Exítosa, El código de Operación utilizado es invalido..." },
               new StatusOperacion { Codigo = "18", Descripcion = "Operación No Exítosa, EL Indice utilizado es Incorrecto..." },  
               new StatusOperacion{Codigo = "70",Descripcion = "Operación No Exítosa, Error de Formato"},
               new StatusOperacion{Codigo = "71",Descripcion = "Operación No Exítosa, Error Inicio Banda Magnética"},
               new StatusOperacion{Codigo = "72",Descripcion = "Operación No Exítosa, Apertura de Banda Magnética"},
               new StatusOperacion{Codigo = "73",Descripcion = "Operación No Exítosa, Tiempo Expirado   "},
               new StatusOperacion{Codigo = "74",Descripcion = "Operación No Exítosa, Error en Lectura de Banda"},
               new StatusOperacion { Codigo = "75", Descripcion = "Operación No Exítosa, Comando cancelado desde el Dispositivo Maestro" },
               new StatusOperacion{Codigo = "76",Descripcion = "Operación No Exítosa, Error en el monto de la transacción"},
               new StatusOperacion { Codigo = "77", Descripcion = "Operación No Exítosa, Error en la ejecución del comando E01/E0B" },
               new StatusOperacion{Codigo = "80",Descripcion = "Operación No Exítosa, Error Inicio Tarjeta CHIP"},
               new StatusOperacion{Codigo = "99",Descripcion = "Operación No Exítosa, Sin respuesta"},

               new StatusOperacion{Codigo = "A1",Descripcion = "Operación Exítosa, AID se encuentra Restringido"},
               new StatusOperacion{Codigo = "A3",Descripcion = "Operación No Exítosa, Inconsistencia en la información generada durante el proceso de lectura del CHIP"},
               new StatusOperacion{Codigo = "B1",Descripcion = "Operación No Exítosa, Tarjeta CHIP se encuentra Restringida"},
               new StatusOperacion{Codigo = "C1",Descripcion = "Operación No Exítosa, Acceso denegado, no cuenta con los privilegios suficientes para realizar la conexión."},
               new StatusOperacion{Codigo = "C2",Descripcion = "Operación No Exítosa, El nombre del puerto configurado es inválido, el mismo debe comenzar por COM más su correlativo correspondiente."},
               new StatusOperacion { Codigo = "C3", Descripcion = "Operación No Exítosa, El terminal esta conectado a un puerto distinto al parametrizado...Se le recomienda validar el puerto de conexión desde la PC  a través del menu Administrador de Dispositivos."},
               new StatusOperacion{Codigo = "C4",Descripcion = "Operación No Exítosa, No se puede aperturar la conexión, ya que el puerto seleccionado se encuentra ocupado, se sugiere reiniciar el terminal."},
               new StatusOperacion { Codigo = "C5", Descripcion = "Operación No Exítosa, Se esta intentando enviar una información nula hacia el Dispositivo de Pago. Se recomienda reiniciar el terminal y realizar una nueva Operación."}, 
               new StatusOperacion { Codigo = "C6", Descripcion = "Operación No Exítosa, Tiempo Expirado en el envío de la información hacia el Disposito de Pago. Se recomienda realizar una nueva Operación."},
               new StatusOperacion { Codigo = "C7", Descripcion = "Operación No Exítosa, No se recibe respuesta de parte del terminal, durante el proceso de lectura de la tarjeta. "},
               new StatusOperacion { Codigo = "C8", Descripcion = "Operación No Exítosa, Error en la Data recibida por el Dispositivo de Pago. "}, 
               new StatusOperacion { Codigo = "C9", Descripcion = "Operación No Exítosa, Puerto Cerrado. "}, 
            
               new StatusOperacion{Codigo = "F1",Descripcion = "Operación No Exítosa, Falla en la ejecución del Fallback por los dígitos incorrectos del Código de Servicio. "}
            
                };
            // Ordinal, case-sensitive match: "c1" does not find "C1".
            var z = a.Where(v => v.Codigo.Equals(codigo));
            // Example: "07" and "11" are not in the table, so they return "Operación Invalida".
            if (z.Count() <= 0)
                return "Operación Invalida";

            // Example: "C4" returns the busy-port description, and "" returns the no-response
            // text.
            return z.First().Descripcion;
        }
    }
}
