using System;
using System.Collections.Generic;
using System.Management;

namespace MerchantPOS.Comunicacion
{
    /// <summary>
    /// La clase permite obtener la información de todos los dispositivos USB conectados al equipo, 
    /// la descripción y puerto. Se utiliza de informacion para interactuar con el USB seleccionado.
    /// </summary>
    public class infoUSB
    {
        /// <summary>
        /// Static and overwritten by every call to ObtenerInfoUSB, so it stays unset until the
        /// first call and reflects only the most recent one.
        /// </summary>
        public static string ambiente { get; private set; }

        public infoUSB(string deviceID, string description, string caption)
        {
            IdDispositivo = deviceID;
            Descripcion = description;
            IdPuerto = caption;
        }

        /// <summary>
        /// Elemento publico de solo lectura donde se alamacena el ID del dispositivo USB. 
        /// Ejemplo "USB\VID_22A3&PID_005A\B" este quiere decir que en dicho USB tiene un PINPAD conectado.
        /// Nota. Este punto debe de cambiarse cuando se vaya a interactuar con otro tipo de PINPAD, 
        /// ya que el fabricante define un USB específico para sus PINPAD.
        /// </summary>
        public string IdDispositivo { get; private set; }

        /// <summary>
        /// Elemento publico de solo lectura donde se alamacena la descripción del USB conectado al dispositivo. 
        /// Ejemplo "USB Serial Port (COM15)", donde se enuentra el puerto COM asignado.
        /// </summary>
        public string Descripcion { get; private set; }

        /// <summary>
        /// Elemento publico de solo lectura donde se alamacena el caption (identificador del perfil)
        /// del dispositivo USB conectado al equipo. 
        /// </summary>
        public string IdPuerto { get; private set; }

        /// <summary>
        /// Función que nos trae toda la información del USB retornando una lista. 
        /// Nota. Solo se incluyen aquellos dispositivos USB que contenga un COM en su
        /// proifile y no cuales quiera otro dispositivo conectado.
        /// </summary>
        public static List<infoUSB> ObtenerInfoUSB()
        {
            
            List<infoUSB> listaDispositivosUSB = new List<infoUSB>();

            ambiente = Environment.OSVersion.Platform.ToString();

            ManagementObjectCollection collection;
         
            // On Unix there is no WMI query. The list always holds exactly one entry built from
            // settings, whether or not a device is connected.
            if (ambiente.Equals("Unix"))
            {
                string idPinPad = string.Empty;

                // Any model other than these three leaves idPinPad as an empty string.
                switch (MerchantPOS.Properties.Settings.Default.ModeloPinPad)
                {
                    case "Vx810":
                        idPinPad = MerchantPOS.Properties.Settings.Default.idVx810;
                        break;
                    case "Vx820":
                        idPinPad = MerchantPOS.Properties.Settings.Default.idVx820;
                        break;
                    case "iPP320":
                        idPinPad = MerchantPOS.Properties.Settings.Default.idIpp320;
                        break;
                }

                // Description is fixed to "1", and IdPuerto holds the configured Unix port rather
                // than a device caption.
                listaDispositivosUSB.Add(new infoUSB(idPinPad, "1", MerchantPOS.Properties.Settings.Default.PuertoUnix));
               
            }
            else
            {
                //trae los dispositivos USB conectados al sistema.
                using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity WHERE Caption like '%(COM%'"))
                {
                    // Only entries whose Caption contains "(COM" are returned, so devices without
                    // an assigned COM port are excluded. The result is an empty list when none
                    // match.
                    collection = searcher.Get();
                }
                //recorre cada uno de ellos 
                foreach (ManagementBaseObject device in collection)
                {
                    //adiciona a la lista del mismo tipo infoUSB la información de los usb con sus caracterirticas
                    listaDispositivosUSB.Add(new infoUSB((string)device.GetPropertyValue("DeviceID"), (string)device.GetPropertyValue("Description"), (string)device.GetPropertyValue("Caption")));
                }

                //elimina el query de memoria.
                collection.Dispose();
            }

            //retorna la lista de todos los dispositivos USB conectados.
            return listaDispositivosUSB;
        }

    }
}
