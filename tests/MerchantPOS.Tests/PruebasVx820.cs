/*
 * Runs the Cliente operations against the PIN pad the base class sets up for "Vx820". The field
 * pinpad records the commands, texts, keys and AIDs it receives, so each test asserts on the
 * command sequence as well as on the response. One test hosts Cliente as a SOAP service and calls
 * it over HTTP. Another points the port setting at a path with no device.
 */
using System.Linq;
using System.Net;
using System.ServiceModel;
using MerchantPOS.POS;
using MerchantPOS.Properties;
using Xunit;

namespace MerchantPOS.Tests
{
    public class PruebasVx820 : PruebaPinPad
    {
        public PruebasVx820() : base("Vx820") { }

        [Fact]
        public void TestConexion()
        {
            var respuesta = new Cliente().TestConexion();
            Assert.True(respuesta.Exito, respuesta.Mensaje);
            Assert.Equal("OK", respuesta.Mensaje);
            // A connection test sends "11" and then "Z1", with no other command.
            Assert.Equal(new[] { "11", "Z1" }, pinpad.Comandos);
        }

        [Fact]
        public void ServicioRespondeTestConexionPorSoap()
        {
            ServiceHost servicio = new ServiceHost(typeof(Cliente));
            servicio.Open();
            try
            {
                WebClient cliente = new WebClient();
                cliente.Headers["Content-Type"] = "text/xml; charset=utf-8";
                cliente.Headers["SOAPAction"] = "\"http://tempuri.org/ICliente/TestConexion\"";
                // The request is posted to the first endpoint configured for the host, using the
                // SOAP action for ICliente.TestConexion. The check looks for the serialized Exito
                // and Mensaje elements under their d4p1 prefix.
                string respuesta = cliente.UploadString(servicio.Description.Endpoints[0].Address.Uri,
                    "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><TestConexion xmlns=\"http://tempuri.org/\"/></s:Body></s:Envelope>");
                Assert.Contains("<d4p1:Exito>true</d4p1:Exito>", respuesta);
                Assert.Contains("<d4p1:Mensaje>OK</d4p1:Mensaje>", respuesta);
            }
            finally
            {
                // The finally block closes the host even if an assertion fails, so the endpoint is
                // released for later tests.
                servicio.Close();
            }
        }

        [Fact]
        public void SinPinPadEnElPuertoFallan()
        {
            // With the port setting pointed at a path that has no device, both operations fail.
            // ObtenerSerial reports response code 1.
            Settings.Default["PuertoUnix"] = "/dev/null-sin-pinpad";
            var conexion = new Cliente().TestConexion();
            Assert.False(conexion.Exito);
            Assert.StartsWith("El dispositivo no se encuentra conectado", conexion.Mensaje);
            var serial = new Cliente().ObtenerSerial();
            Assert.False(serial.Exito);
            Assert.Equal(1, serial.CodigoRespuesta);
        }

        [Fact]
        public void ObtenerSerial()
        {
            var respuesta = new Cliente().ObtenerSerial();
            Assert.True(respuesta.Exito);
            Assert.Equal("123456789", respuesta.Mensaje);
            // Only the first command is checked, and "06" is what requests the serial.
            Assert.Equal("06", pinpad.Comandos.First());
        }

        [Fact]
        public void LimpiarPinPad()
        {
            var respuesta = new Cliente().LimpiarPinPad();
            Assert.True(respuesta.Exito);
            Assert.Equal("Z3", pinpad.Comandos.First());
            // Cleaning sends "Z3" first and shows exactly one text on the screen.
            Assert.Single(pinpad.Textos);
        }

        [Fact]
        public void CargarLLaveTrabajo()
        {
            var respuesta = new Cliente().CargarLLaveTrabajo("0123456789ABCDEFFEDCBA9876543210");
            Assert.True(respuesta.Exito, respuesta.Mensaje);
            // Loading the working key sends four commands, "Z3", "06", "08" and "Z8", each
            // followed by "Z1". The master key index used is the one in the settings.
            Assert.Equal(new[] { "Z3", "Z1", "06", "Z1", "08", "Z1", "Z8", "Z1" }, pinpad.Comandos);
            Assert.Equal(Settings.Default.IndiceMasterKey, pinpad.IndiceLlaveMaestra);
            Assert.Contains("** SolvaTia **", pinpad.Textos);
        }

        [Fact]
        public void CargarLLaveTrabajoConLlavesPublicas()
        {
            // Solicitud_CargaPk enables loading the public keys and AIDs, and the setting is not
            // reset within this test.
            Settings.Default["Solicitud_CargaPk"] = true;
            pinpad.Rechazos = 3;    // el primer AID se carga al cuarto intento
            var respuesta = new Cliente().CargarLLaveTrabajo("0123456789ABCDEFFEDCBA9876543210");
            Assert.True(respuesta.Exito, respuesta.Mensaje);
            Assert.Equal(new[] { "A00000000405", "A00000000406", "A00000000307", "A00000000308", "A00000000309", "A0000000250E" }, pinpad.LlavesPublicas);
            Assert.Equal(new[] { "A0000000041010", "A0000000043060", "A0000000041010", "A0000000043060", "A0000000031010", "A0000000032010",
                                 "A0000000031010", "A0000000032010", "A0000000031010", "A0000000032010", "A00000002501" }, pinpad.Aids);
            // The test expects more "Z3" commands than AIDs loaded, with three rejections applied.
            Assert.True(pinpad.Comandos.Count(c => c == "Z3") > pinpad.Aids.Count);
        }
    }
}
