/*
 * Checks the event bridge between a simulated scale control and .NET handlers. Adding a handler to
 * the provider registers a sink on the control, and Disparar calls each registered sink. Removing
 * a handler or disposing the provider takes sinks off the control again.
 */
using System.Collections.Generic;
using ControlZaldetorSimulado;
using TellaZa;
using Xunit;

namespace MerchantPOS.Tests
{
    public class PruebasTellaZa
    {
        [Fact]
        public void LosEventosDelControlLleganALosManejadores()
        {
            ControlZaldetor control = new ControlZaldetor();
            var proveedor = new _DZaldetorScaleEvents_EventProvider(control);
            var recibidos = new List<string>();
            // Each handler joins its arguments with "|", so the assertion can compare the exact
            // order of the arguments as received.
            _DZaldetorScaleEvents_RecvEventStringEventHandler recv = (ip, balanza, resultado, tipo, datos, modelo, texto) =>
                recibidos.Add(string.Join("|", ip, balanza, resultado, tipo, datos, modelo, texto));
            _DZaldetorScaleEvents_StateEventEventHandler estado = (ip, balanza, valor, texto) =>
                recibidos.Add(string.Join("|", ip, balanza, valor, texto));
            proveedor.RecvEventString += recv;
            proveedor.StateEvent += estado;

            control.Disparar(s => s.RecvEventString("192.0.2.10", 1, 0, 3, 4, 5, "PLU 0001"));
            control.Disparar(s => s.StateEvent("192.0.2.10", 1, 2, "CONECTADA"));
            Assert.Equal(new[] { "192.0.2.10|1|0|3|4|5|PLU 0001", "192.0.2.10|1|2|CONECTADA" }, recibidos);

            // With recv removed and the StateEvent handler still attached, one sink is left. This
            // shows that a sink is removed when its handler is.
            proveedor.RecvEventString -= recv;
            Assert.Single(control.Sumideros);
            control.Disparar(s => s.RecvEventString("192.0.2.10", 1, 0, 3, 4, 5, "OTRO"));
            // The string event sent after removal reaches no handler, so the count stays at 2.
            Assert.Equal(2, recibidos.Count);
            proveedor.Dispose();
            // Dispose detaches the sinks that remain.
            Assert.Empty(control.Sumideros);
        }
    }
}
