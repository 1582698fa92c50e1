/*
 * Tests the Vx820 purchase flow against the simulated PinPad. Each test loads a Tarjeta into the
 * simulator and calls Cliente.GenerarPaqueteCompra. Desempacar turns the resulting ISO 8583 packet
 * back into fields to check them. A canned host JSON from Respuesta then goes to
 * ProcesarRespuesta, and the test checks the receipt and how the PinPad closed (Cierres, Textos,
 * Comandos). The static helpers are reused by PruebasIngenico. The last test replaces the canned
 * JSON with the local SolvaTia gateway and runs once more after disposing it.
 */
using System;
using System.Linq;
using MerchantPOS.POS;
using MerchantPOS.Properties;
using OpenIsoLanverix;
using PasarelaSolvaTia;
using PinPadSimulado;
using Xunit;

namespace MerchantPOS.Tests
{
    public class PruebasCompraVx820 : PruebaPinPad
    {
        /// <summary>
        /// 32 hex digits, so a 16-byte double-length 3DES key. It is passed to Cliente as the
        /// working key, compared with what the PinPad received (LlaveTrabajo), and used by
        /// PinDelBloque to decrypt field 52.
        /// </summary>
        internal const string Llave = "0123456789ABCDEFFEDCBA9876543210";

        public PruebasCompraVx820() : base("Vx820") { }

        /// <summary>
        /// The packet string becomes bytes through Cliente.BinaryGetBytes and is unpacked from
        /// offset 0. Fields are then read by number, for example iso[3] for the processing code.
        /// </summary>
        internal static Iso8583 Desempacar(string paquete)
        {
            Iso8583 iso = new Iso8583();
            iso.Unpack(Cliente.BinaryGetBytes(paquete), 0);
            return iso;
        }

        /// <summary>
        /// Only "00" gives success true. Approval, amount "150.00" and authid are fixed whatever
        /// the code, so a declined response still carries them.
        /// </summary>
        internal static string Respuesta(string codigo)
        {
            return "{\"success\": " + (codigo == "00" ? "true" : "false") + ", \"responsecode\": \"" + codigo + "\", \"approval\": \"123456\","
                 + " \"amount\": \"150.00\", \"authid\": \"910A1122334455667788" + "3030\"}";
        }

        // PIN en claro del bloque ISO 9564 formato 0 cifrado con la llave de trabajo
        internal static string PinDelBloque(string bloque, string pan)
        {
            // Decrypting the 8-byte PIN block gives the PIN field XORed with the PAN field.
            byte[] claro = PinPad.TripleDes(Llave, Cliente.BinaryGetBytes(bloque), false);
            // Takes the 12 rightmost PAN digits without the check digit. For 6012345678901234,
            // Substring(3, 12) is "234567890123", giving "0000234567890123". The PAN needs at
            // least 13 digits.
            string panBloque = "0000" + pan.Substring(pan.Length - 13, 12);
            // The byte-wise XOR undoes the PAN mixing. For PIN 4321 the result is
            // "044321FFFFFFFFFF": a format nibble, a length nibble, the digits, then F padding.
            string pin = string.Concat(claro.Select((b, i) => (b ^ Convert.ToByte(panBloque.Substring(i * 2, 2), 16)).ToString("X2")));
            // The second hex digit is the PIN length (4), so the digits start at index 2. With
            // "044321FFFFFFFFFF" this returns "4321".
            return pin.Substring(2, Convert.ToInt32(pin.Substring(1, 1), 16));
        }

        [Fact]
        public void ChipCreditoGeneraPaqueteYProcesaRespuestaAprobada()
        {
            // Setting an Aid makes this a chip read. Field 22 comes out "051" here, against "020"
            // in the stripe test without an Aid.
            pinpad.Tarjeta = new Tarjeta { Aid = "A0000000031010", Pan = "4111111111111111" };
            var paquete = new Cliente().GenerarPaqueteCompra("12345678", 150.00m, Llave, Objetos.TipoCuenta.Credito, false, "TERM0001");
            Assert.True(paquete.Exito, paquete.Mensaje);
            Iso8583 iso = Desempacar(paquete.Paquete);
            Assert.Equal("4111111111111111", iso[2]);
            Assert.Equal("004000", iso[3]);
            // 150.00 in minor units is 15000, zero-padded to 12 digits. The 9F02 tag in field 55
            // carries the same twelve digits.
            Assert.Equal("000000015000", iso[4]);
            Assert.Equal("TERM0001", iso[41]);
            // Field 63 is the first argument "12345678" left-padded with zeros to 12 digits.
            Assert.Equal("000012345678", iso[63]);
            Assert.Equal("051", iso[22]);
            Assert.Contains("9F270180", iso[55]);
            Assert.Contains("9F0206000000015000", iso[55]);
            Assert.Equal(Llave, pinpad.LlaveTrabajo);

            var recibo = new Cliente().ProcesarRespuesta(paquete.Paquete, Respuesta("00"));
            Assert.True(recibo.Exito, recibo.Mensaje);
            Assert.Equal("APROBADA", pinpad.Cierres.Single());
            Assert.Equal("VISA", recibo.Paquete.cardtype);
            Assert.Equal("A0000000031010", recibo.Paquete.aid);
            Assert.Equal("VISA", recibo.Paquete.na);
            Assert.NotNull(recibo.Paquete.tc);
            Assert.Equal("0000048000", recibo.Paquete.tvr);
            Assert.Equal("F800", recibo.Paquete.tsi);
            Assert.Equal("TERM0001", recibo.Paquete.terminal);
            // The receipt amount is 15000 even though the canned JSON says "150.00".
            Assert.Equal("15000", recibo.Paquete.amount);
            // Only the last two commands are checked, and their order matters: E03, then Z1.
            Assert.Equal(new[] { "E03", "Z1" }, pinpad.Comandos.Skip(pinpad.Comandos.Count - 2));
        }

        [Fact]
        public void AnulacionUsaCodigoDeProcesamiento020000()
        {
            pinpad.Tarjeta = new Tarjeta { Aid = "A0000000041010", Pan = "5412345678901232" };
            var paquete = new Cliente().GenerarPaqueteCompra("12345678", 20.50m, Llave, Objetos.TipoCuenta.Credito, true, "TERM0001");
            Assert.True(paquete.Exito, paquete.Mensaje);
            // The fifth argument true changes the processing code to 020000, where a plain credit
            // purchase gives 004000.
            Assert.Equal("020000", Desempacar(paquete.Paquete)[3]);
        }

        [Fact]
        public void RespuestaDeclinadaCierraConAac()
        {
            // No Pan is given, so the simulator's default Tarjeta.Pan is used.
            pinpad.Tarjeta = new Tarjeta { Aid = "A0000000031010" };
            var paquete = new Cliente().GenerarPaqueteCompra("12345678", 150.00m, Llave, Objetos.TipoCuenta.Credito, false, "TERM0001");
            Assert.True(paquete.Exito, paquete.Mensaje);
            var recibo = new Cliente().ProcesarRespuesta(paquete.Paquete, Respuesta("51"));
            // A declined host answer still yields Exito true; the decline shows as a null tc and
            // the DECLINADA close.
            Assert.True(recibo.Exito, recibo.Mensaje);
            Assert.Equal("DECLINADA", pinpad.Cierres.Single());
            Assert.Null(recibo.Paquete.tc);
            Assert.NotNull(recibo.Paquete.datetime);
        }

        [Fact]
        public void BandaDebitoPidePinYCierraConTexto()
        {
            pinpad.Tarjeta = new Tarjeta { Pan = "6012345678901234", CodigoServicio = "120", Pin = "4321" };
            // With one rejection plus the retry, the start command E0B set by the fixture is sent
            // exactly twice.
            pinpad.Rechazos = 1;    // la primera lectura falla y se reintenta
            var paquete = new Cliente().GenerarPaqueteCompra("12345678", 150.00m, Llave, Objetos.TipoCuenta.Ahorro, false, "TERM0001");
            Assert.True(paquete.Exito, paquete.Mensaje);
            Assert.Equal(2, pinpad.Comandos.Count(c => c == "E0B"));
            Assert.Contains("Z62", pinpad.Comandos);
            Iso8583 iso = Desempacar(paquete.Paquete);
            // The account type sets digits 3-4 of the processing code. Credito gives 004000,
            // Ahorro 004010 and Corriente 004020 (see InicioE01ConPinPasaPorE02).
            Assert.Equal("004010", iso[3]);
            Assert.Equal("020", iso[22]);
            // The PIN recovered from field 52 must equal Tarjeta.Pin, which proves the block was
            // built with Llave and this PAN.
            Assert.Equal("4321", PinDelBloque(iso[52], "6012345678901234"));

            var recibo = new Cliente().ProcesarRespuesta(paquete.Paquete, Respuesta("00"));
            Assert.True(recibo.Exito, recibo.Mensaje);
            Assert.Equal("MAESTRO", recibo.Paquete.cardtype);
            Assert.Equal("TRANSACCION COMPLETADA", pinpad.Textos.Last());
        }

        [Fact]
        public void TipoDeCuentaQueNoCoincideDeclinaEnElPinPad()
        {
            // The same card and PIN succeed with Corriente in the next test. With Credito the
            // PinPad closes DECLINADA and Cliente reports code 4 with Exito false.
            pinpad.Tarjeta = new Tarjeta { Aid = "A0000000043060", Pan = "6799998900000000018", Pin = "1234" };
            var paquete = new Cliente().GenerarPaqueteCompra("12345678", 150.00m, Llave, Objetos.TipoCuenta.Credito, false, "TERM0001");
            Assert.False(paquete.Exito);
            Assert.Equal(4, paquete.CodigoRespuesta);
            Assert.StartsWith("No se pudo procesar la transacción. El tipo de cuenta no coincide", paquete.Mensaje);
            Assert.Equal("DECLINADA", pinpad.Cierres.Single());
        }

        [Fact]
        public void InicioE01ConPinPasaPorE02()
        {
            // This overrides the fixture's E0B. xUnit builds a new class instance per test, so the
            // next constructor restores it.
            Settings.Default["idInicioVx"] = "E01";
            pinpad.Tarjeta = new Tarjeta { Aid = "A0000000043060", Pan = "6799998900000000018", Pin = "1234" };
            var paquete = new Cliente().GenerarPaqueteCompra("12345678", 150.00m, Llave, Objetos.TipoCuenta.Corriente, false, "TERM0001");
            Assert.True(paquete.Exito, paquete.Mensaje);
            Assert.Equal(new[] { "E01", "E02" }, pinpad.Comandos.Take(2));
            Iso8583 iso = Desempacar(paquete.Paquete);
            Assert.Equal("6799998900000000018", iso[2]);
            Assert.Equal("004020", iso[3]);
            // For a 19-digit PAN the PAN field uses Substring(6, 12), "890000000001".
            Assert.Equal("1234", PinDelBloque(iso[52], iso[2]));
        }

        [Fact]
        public void CompraSolvaTiaEntregaLaRespuestaDeLaPasarelaYCierraEnElPinPad()
        {
            using (Pasarela pasarela = new Pasarela(18734))
            {
                Settings.Default["UrlSolvaTia"] = pasarela.Url;
                pinpad.Tarjeta = new Tarjeta { Aid = "A0000000031010", Pan = "4111111111111111" };
                pinpad.Rechazos = 1;
                var aprobada = new Cliente().CompraSolvaTia("PUBLICA", "PRIVADA", "12345678", 150.00m, Llave, Objetos.TipoCuenta.Credito);
                Assert.True(aprobada.Exito, aprobada.Mensaje);
                Assert.Equal("00", aprobada.Paquete.responsecode);
                Assert.Equal(Llave, pinpad.LlaveTrabajo);
                // The form's CardNumber carries the full PAN. Field 35 of the unpacked DataBlock
                // starts with the PAN followed by the track 2 separator D.
                Assert.Equal("4111111111111111", pasarela.Solicitudes[0]["CardNumber"]);
                Assert.StartsWith("4111111111111111D", pasarela.Bloques[0][35]);

                // la siguiente compra lee la tarjeta de nuevo y la pasarela la declina
                var declinada = new Cliente().CompraSolvaTia("PUBLICA", "PRIVADA", "12345678", 20000.00m, Llave, Objetos.TipoCuenta.Credito);
                // 20000.00 is above the gateway's approval limit of 10000.00 inclusive, so it
                // answers "51". Field 4 holds 2000000 minor units.
                Assert.Equal("51", declinada.Paquete.responsecode);
                Assert.Equal("000002000000", pasarela.Bloques[1][4]);
                Assert.Equal(new[] { "APROBADA", "DECLINADA" }, pinpad.Cierres);
                Assert.Equal("009101000071010000720100", pinpad.DatosEmisor);
            }

            // con la pasarela caida el PinPad cierra sin respuesta del host
            var sinHost = new Cliente().CompraSolvaTia("PUBLICA", "PRIVADA", "12345678", 15.00m, Llave, Objetos.TipoCuenta.Credito);
            // UrlSolvaTia still points at the closed listener, so no JSON comes back and Cliente
            // reports 96 with the no-host message.
            Assert.Equal("96", sinHost.Paquete.responsecode);
            Assert.Equal("SIN RESP. DEL HOST", sinHost.Paquete.message);
            Assert.Equal("DECLINADA", pinpad.Cierres.Last());
        }
    }
}
