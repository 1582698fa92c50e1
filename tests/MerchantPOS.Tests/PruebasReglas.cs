/*
 * Checks the card-reading and PIN pad rules against fixed inputs, with no device attached: the
 * text returned for status and key codes, parsing of terminal data, chip TLV and magnetic tracks,
 * building of field 55, the banding decision, and identifying the card scheme. Several of these
 * APIs keep their results in static members such as TagEMV.T9F27 or Track.CodigoServicio. Each
 * assertion therefore reads the value left by the parse just before it, and the order of calls
 * inside a test matters.
 */
using MerchantPOS.Modo_Captura;
using MerchantPOS.Properties;
using MerchantPOS.Trazas;
using MerchantPOS.Verifone.Vx820;
using VPOS_Comercios;
using Xunit;

namespace MerchantPOS.Tests
{
    public class PruebasReglas
    {
        [Fact]
        public void ConsultasDeEstadoDelVerifone()
        {
            // Codes map to fixed messages, and a code with no entry ("ZZ") falls back to a generic
            // text. Only the start of the Verifone messages is pinned down, so anything they
            // append can change without breaking the test.
            Assert.StartsWith("Tiempo Expirado, PinPad no responde", new EstadoOperacionVx().statusOperacionVx("73"));
            Assert.StartsWith("No se pudo procesar la transacción", new EstadoOperacionVx().statusOperacionVx("ZZ"));
            // An empty response gets its own message, which differs from the one for an unknown
            // code.
            Assert.Equal("Operación No Exítosa, Sin respuesta", new StatusOperacion().statusOperacion(""));
            Assert.Equal("Operación Invalida", new StatusOperacion().statusOperacion("ZZ"));
            Assert.Equal("Pulso el boton ENTER", new TeclaPresionada().teclaPresionada("15"));
            // An unknown key code returns null rather than a message, so callers must handle null.
            Assert.Null(new TeclaPresionada().teclaPresionada("99"));
            Assert.True(new BinesExcepcion().binesExcepcion("540138"));
            Assert.False(new BinesExcepcion().binesExcepcion("411111"));
            Assert.False(new TipoOperacion().tipoOperacion("Z3"));
            Assert.True(new TipoOperacion().tipoOperacion("E0B"));

            DatosTerminal datos = new DatosTerminal();
            // The terminal reply yields the serial with its hyphens removed ("123456789"), the
            // kernel "KERN001" and the model "20", and the call returns "00". A reply holding only
            // the serial returns "03" instead.
            Assert.Equal("00", datos.DatosTemporalPinPad("123-456-789OS010203APP001KERN001V20"));
            Assert.Equal("123456789", datos.SerialTerminal);
            Assert.Equal("KERN001", datos.VersionKernel);
            Assert.Equal("20", datos.ModeloTerminal);
            Assert.Equal("03", new DatosTerminal().DatosTemporalPinPad("123-456-789"));
        }

        [Fact]
        public void DesgloseChipLeeEtiquetasDeVerifoneEIngenico()
        {
            TAGS etiqueta = TAGS.T4F;
            // The Verifone form puts the TLV length in three decimal digits before the data. Here
            // that is "042": 10 characters for 9F27, 18 for 9F02 and 14 for 95.
            string tlv = "9F2701809F02060000000150000095050000048000";
            Assert.Equal("00", TagEMV.DesgloseChip(0, tlv.Length.ToString("000") + tlv + "0400PINBLOCK", ref etiqueta, 'V'));
            Assert.Equal("80", TagEMV.T9F27);
            Assert.Equal("000000015000", TagEMV.T9F02);
            Assert.Equal("0000048000", TagEMV.T95);
            // After parsing, posicionEmv points just past the TLV block, at index 3 + 42 = 45, so
            // the PIN block that follows can be read from there.
            Assert.Equal("0400PINBLOCK", (tlv.Length.ToString("000") + tlv + "0400PINBLOCK").Substring(TagEMV.posicionEmv));

            string ingenico = "9F2701409F3602000A";
            // The Ingenico form puts the length in bytes as four hex digits. The 18 characters
            // here are 9 bytes, giving the prefix "0009".
            Assert.Equal("00", TagEMV.DesgloseChip(1, (ingenico.Length / 2).ToString("X4") + ingenico, ref etiqueta, 'I'));
            Assert.Equal("40", TagEMV.T9F27);
            Assert.Equal("000A", TagEMV.T9F36);

            // An empty payload returns "E0". A ten-character payload whose only tag is DF01
            // returns "E1", and no value is checked for it.
            Assert.Equal("E0", TagEMV.DesgloseChip(0, "000", ref etiqueta, 'V'));
            Assert.Equal("E1", TagEMV.DesgloseChip(0, "010DF01020000", ref etiqueta, 'V'));
        }

        [Fact]
        public void ValidarEmvArmaElCampo55ConLasEtiquetasMarcadas()
        {
            // Etiquetas() returns a fresh dictionary, so the values set here do not leak into
            // other tests.
            var lista = EtiquetadoEmv.Etiquetas();
            lista["T9F27"].Valor = "80";
            lista["T57"].Valor = "4111111111111111D2812";
            lista["T9F02"].Valor = "000000015000";
            // The result holds 9C with value 00 although nothing was assigned to it, and leaves
            // out T57 although it has a value. A tag's marking, not whether it holds a value,
            // decides whether it enters field 55.
            Assert.Equal("9C01009F02060000000150009F270180", lista.Objeto<EtiquetadoEmv>());
        }

        [Fact]
        public void DesgloseBandaLeePistasDosYUno()
        {
            MensajeISO iso = new MensajeISO();
            // From track 2 the test expects the PAN before "=", the expiry 2812 and the service
            // code 101. DE035 drops the start sentinel and has the end sentinel replaced by F.
            Track.DesgloseBanda(";4111111111111111=2812101123?", ref iso);
            Assert.Equal("4111111111111111", iso.DE002);
            Assert.Equal("2812", iso.DE014);
            Assert.Equal("4111111111111111=2812101123F", iso.DE035);
            Assert.Equal(101, Track.CodigoServicio);

            iso = new MensajeISO();
            // This track 1 input starts with a NUL and fills only the PAN and the service code
            // (120). DE035 stays null.
            Track.DesgloseBanda("\0%B5412345678901232^PRUEBA/TARJETA^2812120000?", ref iso);
            Assert.Equal("5412345678901232", iso.DE002);
            Assert.Null(iso.DE035);
            Assert.Equal(120, Track.CodigoServicio);

            // The MensajeISO from the previous case is reused. Input with no track resets the
            // static service code to 0.
            Track.DesgloseBanda("sin pista", ref iso);
            Assert.Equal(0, Track.CodigoServicio);
        }

        /// <summary>
        /// Each case pairs a service code, a PAN, a terminal type and the Fallback setting with the
        /// code and operation that ValidacionBanda must leave behind. The inputs start as "00" and
        /// "E1B".
        /// </summary>
        [Theory]
        [InlineData("101", "4111111111111111", 'V', false, "00", "HOST")]
        [InlineData("101", "6012345678901234", 'V', false, "00", "DEB")]
        [InlineData("120", "6012345678901234", 'V', false, "00", "Z62")]
        [InlineData("120", "6012345678901234", 'I', false, "00", "PIN")]
        [InlineData("201", "4111111111111111", 'V', true, "F2", "E1B")]
        [InlineData("999", "4111111111111111", 'V', false, "78", "E1B")]
        public void ValidacionBandaDecidePorCodigoDeServicio(string servicio, string pan, char terminal, bool fallback, string codigo, string operacion)
        {
            // Settings.Default is shared state, so Fallback is set back to false before the
            // asserts run, and a failed assertion cannot leave it set for other tests.
            Settings.Default["Fallback"] = fallback;
            MensajeISO iso = new MensajeISO();
            // This builds a track 2 with expiry 2812 and the service code under test in the next
            // three digits.
            Track.DesgloseBanda(";" + pan + "=2812" + servicio + "1234?", ref iso);
            string codigoOperacion = "00", tipoOperacion = "E1B";
            Track.ValidacionBanda(ref iso, ref codigoOperacion, ref tipoOperacion, new Mensaje_Mercury(), terminal);
            Settings.Default["Fallback"] = false;
            Assert.Equal(codigo, codigoOperacion);
            Assert.Equal(operacion, tipoOperacion);
        }

        [Fact]
        public void EsquemaTarjetaIdentificaPorAidRidYBin()
        {
            EsquemaTarjeta esquema = new EsquemaTarjeta();
            // A full AID resolves to a type and a product, and Existe reports whether a match was
            // found.
            esquema.IdentificadorTarjeta("A0000000043060");
            Assert.True(esquema.Existe);
            Assert.Equal("DEBITO", esquema.Tipo);
            Assert.Equal("MAESTRO", esquema.Producto);

            // A ten-character RID resolves the product and fills ciclos with the AIDs listed under
            // it.
            esquema.IdentificadorTarjeta("A000000003");
            Assert.Equal("VISA", esquema.Producto);
            Assert.Equal(new[] { "A0000000031010", "A0000000032010" }, esquema.ciclos);

            esquema.IdentificadorTarjeta("A0000000039999");
            Assert.False(esquema.Existe);

            // AccionTerminal fills the denial and online action codes for the scheme name it is
            // given.
            esquema.AccionTerminal("VISA");
            Assert.Equal("0010000000", esquema.Tdenial);
            Assert.Equal("DC4004F800", esquema.Tonline);

            // IdentificadorEmisor matches on a numeric BIN and resets Existe when nothing matches.
            esquema.IdentificadorEmisor(541234);
            Assert.Equal("CREDITO", esquema.Tipo);
            Assert.Equal("MASTERCARD", esquema.Producto);
            esquema.IdentificadorEmisor(601234);
            Assert.Equal("DEBITO", esquema.Tipo);
            esquema.IdentificadorEmisor(100000);
            Assert.False(esquema.Existe);
        }
    }
}
