/*
 * Runs the same Cliente operations against the simulator in iPP320 mode, whose serial the fixture
 * sets to 87654321. Unlike the Vx820 tests, most checks compare the full ordered list of commands
 * the PinPad received. The tests reuse Llave, Desempacar, Respuesta and PinDelBloque from
 * PruebasCompraVx820, so the expected packet fields match across both models.
 */
using System;
using System.IO;
using System.Linq;
using MerchantPOS.POS;
using MerchantPOS.Properties;
using OpenIsoLanverix;
using PinPadSimulado;
using Xunit;

namespace MerchantPOS.Tests
{
    public class PruebasIngenico : PruebaPinPad
    {
        /// <summary>
        /// The same key as the Vx820 tests, so PruebasCompraVx820.PinDelBloque can decrypt field 52
        /// here.
        /// </summary>
        private const string Llave = PruebasCompraVx820.Llave;

        public PruebasIngenico() : base("iPP320") { }

        [Fact]
        public void TestConexionYObtenerSerial()
        {
            var conexion = new Cliente().TestConexion();
            Assert.True(conexion.Exito, conexion.Mensaje);
            var serial = new Cliente().ObtenerSerial();
            Assert.True(serial.Exito);
            Assert.Equal("87654321", serial.Mensaje);
            // Two calls and exactly two commands, in order: TestConexion sends CF1 and
            // ObtenerSerial sends CF0.
            Assert.Equal(new[] { "CF1", "CF0" }, pinpad.Comandos);
        }

        [Fact]
        public void LimpiarPinPad()
        {
            Assert.True(new Cliente().LimpiarPinPad().Exito);
            Assert.Equal("RMV", pinpad.Comandos.Single());
        }

        [Fact]
        public void CargarLLaveTrabajoConLlavesPublicas()
        {
            // Turning on Solicitud_CargaPk makes CargarLLaveTrabajo also load public keys and AIDs
            // after LWK.
            Settings.Default["Solicitud_CargaPk"] = true;
            var respuesta = new Cliente().CargarLLaveTrabajo(Llave);
            Assert.True(respuesta.Exito, respuesta.Mensaje);
            Assert.Equal(Llave, pinpad.LlaveTrabajo);
            // There are six KEY commands, one per entry in LlavesPublicas. A single "aid" command
            // carries all five AIDs, and DSP closes the sequence.
            Assert.Equal(new[] { "RMV", "CF0", "LWK", "KEY", "KEY", "KEY", "KEY", "KEY", "KEY", "aid", "DSP" }, pinpad.Comandos);
            Assert.Equal(new[] { "A00000000405", "A00000000406", "A00000000307", "A00000000308", "A00000000309", "A0000000250E" }, pinpad.LlavesPublicas);
            Assert.Equal(new[] { "A0000000041010", "A0000000043060", "A0000000031010", "A0000000032010", "A00000002501" }, pinpad.Aids);
            Assert.Equal("Terminal Listo", pinpad.Textos.Last());
        }

        [Fact]
        public void ChipGeneraPaqueteYCierraConRetireTarjeta()
        {
            pinpad.Tarjeta = new Tarjeta { Aid = "A0000000041010", Pan = "5412345678901232" };
            TextWriter consola = Console.Out;
            StringWriter trazas = new StringWriter();
            // Console.Out is captured while tracing is on. It is restored, and tracing turned off,
            // before any assertion runs.
            Settings.Default["ActivarTrazas"] = true;
            Console.SetOut(trazas);
            var paquete = new Cliente().GenerarPaqueteCompra("12345678", 150.00m, Llave, Objetos.TipoCuenta.Credito, false, "TERM0001");
            Console.SetOut(consola);
            Settings.Default["ActivarTrazas"] = false;
            Assert.True(paquete.Exito, paquete.Mensaje);
            Assert.Contains("ICB RSP =>", trazas.ToString());
            // The trace must show the ICB response marker but never the full PAN.
            Assert.DoesNotContain("5412345678901232", trazas.ToString());
            // In iPP320 mode a chip read sends only ICA and ICB. The stripe test below sends ICA
            // and then PIN.
            Assert.Equal(new[] { "ICA", "ICB" }, pinpad.Comandos);
            Iso8583 iso = PruebasCompraVx820.Desempacar(paquete.Paquete);
            Assert.Equal("5412345678901232", iso[2]);
            Assert.Equal("000000015000", iso[4]);
            Assert.Equal("051", iso[22]);
            Assert.Contains("9F270180", iso[55]);
            Assert.Contains("9F0206000000015000", iso[55]);

            var recibo = new Cliente().ProcesarRespuesta(paquete.Paquete, PruebasCompraVx820.Respuesta("00"));
            Assert.True(recibo.Exito, recibo.Mensaje);
            Assert.Equal("APROBADA", pinpad.Cierres.Single());
            Assert.Equal("MASTERCARD", recibo.Paquete.cardtype);
            // A chip close shows only "Retire Tarjeta". The stripe close goes through DSP with its
            // own text.
            Assert.Equal("Retire Tarjeta", pinpad.Textos.Single());
        }

        [Fact]
        public void BandaDebitoPidePinYCierraConTexto()
        {
            // No Aid means a stripe read. Without Rechazos the card is read once, so ICA appears
            // once.
            pinpad.Tarjeta = new Tarjeta { Pan = "6012345678901234", CodigoServicio = "120", Pin = "4321" };
            var paquete = new Cliente().GenerarPaqueteCompra("12345678", 150.00m, Llave, Objetos.TipoCuenta.Ahorro, false, "TERM0001");
            Assert.True(paquete.Exito, paquete.Mensaje);
            Assert.Equal(new[] { "ICA", "PIN" }, pinpad.Comandos);
            Iso8583 iso = PruebasCompraVx820.Desempacar(paquete.Paquete);
            Assert.Equal("004010", iso[3]);
            Assert.Equal("4321", PruebasCompraVx820.PinDelBloque(iso[52], "6012345678901234"));

            var recibo = new Cliente().ProcesarRespuesta(paquete.Paquete, PruebasCompraVx820.Respuesta("00"));
            Assert.True(recibo.Exito, recibo.Mensaje);
            Assert.Equal("DSP", pinpad.Comandos.Last());
            // The run of spaces is matched exactly and differs from the Vx820 text "TRANSACCION
            // COMPLETADA".
            Assert.Equal("TRANSACCION       COMPLETADA", pinpad.Textos.Single());
        }
    }
}
