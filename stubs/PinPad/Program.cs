// Stand-in (stubs/): arranque de consola del PinPad simulado.
// Uso: mono PinPadSimulado.exe [--modelo Vx820|iPP320] [--serial S] [--pan P] [--vence AAMM] [--aid AID]
//      [--servicio 101] [--pin 1234] [--enlace /ruta/del/puerto]
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

namespace PinPadSimulado
{
    static class Program
    {
        static void Main(string[] args)
        {
            var opciones = Enumerable.Range(0, args.Length / 2).ToDictionary(i => args[2 * i].TrimStart('-'), i => args[2 * i + 1]);
            Func<string, string, string> opcion = (nombre, defecto) => opciones.ContainsKey(nombre) ? opciones[nombre] : defecto;
            PinPad pinpad = new PinPad();
            pinpad.Modelo = opcion("modelo", pinpad.Modelo);
            pinpad.Serial = opcion("serial", pinpad.Modelo == "iPP320" ? "12345678" : pinpad.Serial);
            pinpad.Tarjeta = new Tarjeta { Aid = opcion("aid", null), Pin = opcion("pin", null) };
            pinpad.Tarjeta.Pan = opcion("pan", pinpad.Tarjeta.Pan);
            pinpad.Tarjeta.Vence = opcion("vence", pinpad.Tarjeta.Vence);
            pinpad.Tarjeta.CodigoServicio = opcion("servicio", pinpad.Tarjeta.CodigoServicio);
            string puerto = pinpad.Puerto;
            if (opciones.ContainsKey("enlace"))
            {
                unlink(opciones["enlace"]);
                symlink(pinpad.Puerto, opciones["enlace"]);
                puerto = opciones["enlace"] + " -> " + pinpad.Puerto;
            }
            Console.WriteLine("PinPad simulado " + pinpad.Modelo + " en " + puerto);
            for (int vistos = 0; ; Thread.Sleep(200))
                lock (pinpad)
                    for (; vistos < pinpad.Comandos.Count; vistos++)
                        Console.WriteLine("<= " + pinpad.Comandos[vistos]);
        }

        [DllImport("libc")] private static extern int symlink(string destino, string enlace);
        [DllImport("libc")] private static extern int unlink(string ruta);
    }
}
