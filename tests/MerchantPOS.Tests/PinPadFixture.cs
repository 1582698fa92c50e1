/*
 * Shared setup for the PinPad test classes. Each derived class passes a model; the constructor
 * creates a fresh simulated PinPad, points the global Settings at its model and port, and closes
 * any port Principal still holds, and Dispose releases the PinPad. The assembly attribute runs
 * tests one at a time, since these settings and Principal's members are process-wide.
 */
using System;
using MerchantPOS;
using MerchantPOS.Properties;
using PinPadSimulado;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MerchantPOS.Tests
{
    /// <summary>
    /// Crea el PinPad simulado y apunta MerchantPOS a su puerto (PuertoUnix) con el modelo indicado.
    /// </summary>
    public abstract class PruebaPinPad : IDisposable
    {
        protected readonly PinPad pinpad = new PinPad();

        protected PruebaPinPad(string modelo)
        {
            pinpad.Modelo = modelo;
            // The iPP320 serial is the value PruebasIngenico.TestConexionYObtenerSerial expects
            // ObtenerSerial to return.
            if (modelo == "iPP320")
                pinpad.Serial = "87654321";
            Settings.Default["ModeloPinPad"] = modelo;
            Settings.Default["PuertoUnix"] = pinpad.Puerto;
            Settings.Default["Solicitud_CargaPk"] = false;
            Settings.Default["idInicioVx"] = "E0B";
            Principal.continuar = false;
            if (Principal.puerto != null)
                Principal.puerto.Close();
        }

        public void Dispose()
        {
            pinpad.Dispose();
        }
    }
}
