// Stand-in (stubs/) de un PinPad Verifone Vx820 o Ingenico iPP320 en un puerto serie virtual (pty).
// No es el equipo: atiende las tramas que MerchantPOS le envia con las respuestas que sus
// analizadores leen, calculadas de la solicitud y de la tarjeta y el terminal que se le dan.
// Guarda lo recibido (llave de trabajo, llaves publicas, AID, textos mostrados, acciones de cierre).
// MerchantPOS abre el pty con SerialPort de Mono, que necesita libioctl_pty.so en LD_PRELOAD.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace PinPadSimulado
{
    /// <summary>Tarjeta en el lector: con Aid es de chip, sin Aid es de banda.</summary>
    public class Tarjeta
    {
        public string Pan = "4111111111111111";
        public string Vence = "2812";               // AAMM
        public string Aid;                          // null = banda magnetica
        public string CodigoServicio = "101";       // banda: 101 en linea, 120/220 piden PIN
        public string Pin;                          // null = sin PIN
        public string Nombre = "TARJETAHABIENTE/PRUEBA";
    }

    public class PinPad : IDisposable
    {
        public string Modelo = "Vx820";             // Vx820 o iPP320
        public string Serial = "123-456-789";       // Vx820: NNN-NNN-NNN; iPP320: 8 digitos
        public Tarjeta Tarjeta = new Tarjeta();
        public int Rechazos;                        // Vx820: cuantas lecturas (E0B) o cargas de AID (E07) responde con estado 05

        // Lo recibido
        public string LlaveTrabajo;
        public string IndiceLlaveMaestra;
        public readonly List<string> Comandos = new List<string>();
        public readonly List<string> LlavesPublicas = new List<string>();   // RID + indice
        public readonly List<string> Aids = new List<string>();
        public readonly List<string> Textos = new List<string>();
        public readonly List<string> Cierres = new List<string>();          // "APROBADA" / "DECLINADA"
        public string DatosEmisor;                                          // Vx820: etiquetas 91/71/72 del ultimo E03

        public string Puerto { get; private set; }

        private readonly int maestro, esclavo;
        private readonly Thread lector;
        private volatile bool activo = true;
        private readonly List<byte> entrada = new List<byte>();
        private string monto = "000000000000";
        private int contador;                       // ATC de la tarjeta

        public PinPad()
        {
            maestro = posix_openpt(O_RDWR | O_NOCTTY);
            if (maestro < 0 || grantpt(maestro) != 0 || unlockpt(maestro) != 0)
                throw new InvalidOperationException("No se pudo crear el pty");
            Puerto = Marshal.PtrToStringAnsi(ptsname(maestro));
            esclavo = open(Puerto, O_RDWR | O_NOCTTY);      // mantiene el pty vivo entre aperturas del host
            byte[] modos = new byte[256];                   // struct termios: modo crudo desde el inicio
            tcgetattr(esclavo, modos);
            cfmakeraw(modos);
            tcsetattr(esclavo, 0, modos);
            lector = new Thread(Leer) { IsBackground = true };
            lector.Start();
        }

        public void Dispose()
        {
            activo = false;
            lector.Join();
        }

        // El hilo lector cierra el pty al terminar, para que su descriptor no se reutilice mientras lee
        private void Leer()
        {
            byte[] bloque = new byte[4096];
            int[] espera = { maestro, 1 };             // struct pollfd { fd; events = POLLIN; revents }
            int leidos = 1;
            while (activo && leidos > 0)
            {
                if (poll(espera, (IntPtr)1, 100) <= 0)
                    continue;
                leidos = (int)read(maestro, bloque, (IntPtr)bloque.Length);
                lock (this)
                {
                    entrada.AddRange(bloque.Take(leidos));
                    try
                    {
                        while (Procesar()) { }
                    }
                    catch (Exception ex)
                    {
                        Console.Error.WriteLine("PinPad simulado: " + ex);
                    }
                }
            }
            close(esclavo);
            close(maestro);
        }

        // Extrae una trama completa de la entrada y la atiende; false si falta por llegar
        private bool Procesar()
        {
            while (entrada.Count > 0 && entrada[0] != 0x02 && entrada[0] != 0x0F)
                entrada.RemoveAt(0);                // ACK/EOT del host entre tramas
            if (entrada.Count < 2)
                return false;
            int fin;
            if (Modelo == "iPP320")
            {
                if (entrada.Count < 6)
                    return false;
                fin = 6 + (entrada[4] << 8 | entrada[5]);
                if (entrada.Count < fin + 2)
                    return false;
            }
            else
            {
                fin = entrada.IndexOf(entrada[0] == 0x02 ? (byte)0x03 : (byte)0x0E);
                if (fin < 0 || entrada.Count < fin + 2)
                    return false;
            }
            byte[] trama = entrada.Take(fin + 2).ToArray();
            entrada.RemoveRange(0, fin + 2);
            byte lrc = 0;
            for (int i = 1; i <= fin; i++)
                lrc ^= trama[i];
            if (lrc != trama[fin + 1])
            {
                Escribir(new byte[] { 0x15 });
                return true;
            }
            string codigo = Encoding.ASCII.GetString(trama, 1, 2);
            if (Modelo == "iPP320" || codigo[0] == 'E' || codigo == "Z6" || codigo == "Z9")
                codigo = Encoding.ASCII.GetString(trama, 1, 3);
            byte[] datos = trama.Skip(1 + codigo.Length + (Modelo == "iPP320" ? 2 : 0)).Take(fin - 1 - codigo.Length - (Modelo == "iPP320" ? 2 : 0)).ToArray();
            Comandos.Add(codigo);
            byte[] respuesta = Modelo == "iPP320" ? Ingenico(codigo, datos) : Verifone(codigo, Encoding.ASCII.GetString(datos));
            Escribir(new byte[] { 0x06 }.Concat(respuesta ?? new byte[0]).ToArray());
            return true;
        }

        #region Vx820
        private byte[] Verifone(string codigo, string datos)
        {
            if ((codigo == "E0B" || codigo == "E07") && Rechazos > 0)
            {
                Rechazos--;
                return Trama(0x02, codigo.Replace('0', '1') + "05", 0x03);
            }
            switch (codigo)
            {
                case "06":
                    return Trama(0x0F, "06" + Serial + "OS010203" + "APP001" + "KERN001" + "V" + "20", 0x0E);
                case "08":
                    IndiceLlaveMaestra = datos;
                    return Trama(0x0F, "08" + datos, 0x0E);
                case "Z8":
                    Textos.Add(datos);
                    return null;
                case "Z3":
                    Textos.Add(string.Join(" ", datos.Substring(2).Split('\x1C').Select(t => t.Trim()).Where(t => t != "")));
                    return null;
                case "E06":
                    LlavesPublicas.Add(datos.Substring(0, 12));
                    return Trama(0x02, "E1600", 0x03);
                case "E07":
                    Aids.Add(datos.Substring(12, int.Parse(datos.Substring(10, 2))));
                    return Trama(0x02, "E1700", 0x03);
                case "E0B":
                case "E01":
                    monto = datos.Substring(datos.IndexOf("MT") + 2, 12);
                    if (codigo == "E0B")
                        LlaveTrabajo = datos.Substring(datos.IndexOf("MA") + 15, 32);
                    if (Tarjeta.Aid == null)
                        return Trama(0x02, "E1B00B" + Track2(';', '=') + "?", 0x03);
                    if (codigo == "E0B")
                        return Trama(0x02, "E1B00E" + ChipVerifone(true), 0x03);
                    return Trama(0x02, (Tarjeta.Pin != null ? "E1A00" : "E1000") + ChipVerifone(false), 0x03);
                case "E02":
                    LlaveTrabajo = datos.Substring(1, 32);
                    return Trama(0x02, "E1200" + ChipVerifone(true), 0x03);
                case "E03":
                    DatosEmisor = datos.Substring(3);
                    string tlv = Cierre(datos.Substring(0, 2), datos[2] == '0');
                    return Trama(0x02, "E1300" + (tlv.Length).ToString("000") + tlv, 0x03);
                case "Z62":
                    LlaveTrabajo = datos.Substring(datos.IndexOf('\x1C') + 1, 32);
                    return Trama(0x02, "71." + "1" + Tarjeta.Pin.Length.ToString("00") + "01" + BloquePin(), 0x03);
                case "Z90":
                    return Trama(0x02, "Z9100" + Track2(';', '=') + "?", 0x03);
            }
            return null;
        }

        // Datos del chip: longitud decimal de 3 digitos, TLV y, si la tarjeta pide PIN, el PIN cifrado
        private string ChipVerifone(bool conPin)
        {
            string tlv = Etiquetas();
            return tlv.Length.ToString("000") + tlv + (conPin && Tarjeta.Pin != null ? Tarjeta.Pin.Length.ToString("00") + "00" + BloquePin() : "");
        }
        #endregion

        #region iPP320
        private byte[] Ingenico(string codigo, byte[] datos)
        {
            string hex = BitConverter.ToString(datos).Replace("-", "");
            switch (codigo)
            {
                case "CF0":
                case "CF1":
                    return Binario(codigo, "0100" + Serial + Hexa("iPP320 SIMULADO".PadRight(20)) + Hexa("APP00100"));
                case "LWK":
                    LlaveTrabajo = hex;
                    return Binario(codigo, "");
                case "KEY":
                    LlavesPublicas.Add(hex.Substring(4, 10) + hex.Substring(2, 2));
                    return Binario(codigo, "");
                case "aid":
                    for (int i = 0; i < hex.Length; i += 2 + Convert.ToInt32(hex.Substring(i, 2), 16) * 2 + 46)
                        Aids.Add(hex.Substring(i + 2, Convert.ToInt32(hex.Substring(i, 2), 16) * 2));
                    return Binario(codigo, "");
                case "DSP":
                case "RMV":
                    Textos.Add(Encoding.ASCII.GetString(datos).Trim());
                    return codigo == "RMV" ? Binario(codigo, "") : null;
                case "ICA":
                case "IC0":
                    monto = hex.Substring(78, 12);
                    LlaveTrabajo = hex.Substring(hex.Length - 32);
                    return Binario(codigo, Lectura(), Tarjeta.Aid == null ? "06" : "00");
                case "ICB":
                    string tlv = Etiquetas();
                    return Binario(codigo, Lectura() + "0000000000" + "00" + (Tarjeta.Pin != null ? BloquePin() : "0000000000000000")
                                           + (tlv.Length / 2).ToString("X4") + tlv);
                case "PIN":
                    return Binario(codigo, BloquePin());
                case "IC1":
                    string cierre = Cierre(Encoding.ASCII.GetString(datos, 1, 2), datos[0] == 0 && Encoding.ASCII.GetString(datos, 1, 2) == "00");
                    return Binario(codigo, cierre.Substring(6, 2) + Criptograma() + new string('0', 66) + (cierre.Length / 2).ToString("X4") + cierre);
            }
            return null;
        }

        // Lectura de la tarjeta: criptograma, datos, PAN, pista 2 y pista 1 (121 bytes)
        private string Lectura()
        {
            string pista2 = (Track2('D', 'D') + new string('F', 40)).Substring(0, 40);
            string pista1 = Tarjeta.Aid == null ? "%B" + Tarjeta.Pan + "^" + Tarjeta.Nombre + "^" + Tarjeta.Vence + Tarjeta.CodigoServicio + "?" : "";
            return "80" + Criptograma() + (Tarjeta.Pan + new string('F', 20)).Substring(0, 20) + "13" + pista2
                   + (pista1.Length).ToString("X2") + Hexa(pista1).PadRight(160, '0');
        }

        private byte[] Binario(string codigo, string datos, string estado = "00")
        {
            string cuerpo = Hexa(codigo) + (datos.Length / 2 + 1).ToString("X4") + estado + datos;
            byte[] bytes = Enumerable.Range(0, cuerpo.Length / 2).Select(i => Convert.ToByte(cuerpo.Substring(i * 2, 2), 16)).ToArray();
            return new byte[] { 0x02 }.Concat(bytes).Concat(new byte[] { 0x03, (byte)bytes.Concat(new byte[] { 0x03 }).Aggregate(0, (a, b) => a ^ b) }).ToArray();
        }
        #endregion

        #region Tarjeta
        private string Track2(char inicio, char separador)
        {
            string servicio = Tarjeta.Aid == null ? Tarjeta.CodigoServicio : "201";
            return (inicio == 'D' ? "" : inicio.ToString()) + Tarjeta.Pan + separador + Tarjeta.Vence + servicio + "00000000";
        }

        // Etiquetas EMV de la lectura (primer GENERATE AC: ARQC)
        private string Etiquetas()
        {
            contador++;
            DateTime ahora = DateTime.Now;
            string pista = Track2('D', 'D');
            // TVR, CVM results, terminal capabilities and the other terminal tags are fixed values
            // here. 9F37 is cut from the cryptogram rather than being random, as an unpredictable
            // number is on a real reader.
            return Tlv("4F", Tarjeta.Aid) + Tlv("50", Hexa(Tarjeta.Aid.StartsWith("A000000004") ? "MASTERCARD" : "VISA"))
                 + Tlv("57", pista.Length % 2 == 1 ? pista + "F" : pista) + Tlv("5F24", Tarjeta.Vence + "31") + Tlv("5F2A", "0937")
                 + Tlv("5F34", "01") + Tlv("82", "5800") + Tlv("84", Tarjeta.Aid) + Tlv("95", "0000048000") + Tlv("9A", ahora.ToString("yyMMdd"))
                 + Tlv("9C", "00") + Tlv("9F02", monto) + Tlv("9F03", "000000000000") + Tlv("9F09", "0002") + Tlv("9F10", "06010A03A00000")
                 + Tlv("9F1A", "0862") + Tlv("9F1E", Hexa("SIM00001")) + Tlv("9F21", ahora.ToString("HHmmss")) + Tlv("9F26", Criptograma())
                 + Tlv("9F27", "80") + Tlv("9F33", "E0F8C8") + Tlv("9F34", Tarjeta.Pin != null ? "410302" : "1F0302") + Tlv("9F35", "22")
                 + Tlv("9F36", contador.ToString("X4")) + Tlv("9F37", Criptograma().Substring(0, 8)) + Tlv("9F39", "05") + Tlv("9B", "E800");
        }

        // Segundo GENERATE AC: TC (40) si el host aprobo, AAC (00) si no
        private string Cierre(string respuestaHost, bool aprobada)
        {
            // The outcome here follows only the host answer, whereas a real card may still answer
            // AAC after the host approves.
            contador++;
            Cierres.Add(aprobada ? "APROBADA" : "DECLINADA");
            return Tlv("9F27", aprobada ? "40" : "00") + Tlv("9F26", Criptograma()) + Tlv("95", "0000048000") + Tlv("9B", "F800")
                 + Tlv("8A", Hexa(respuestaHost)) + Tlv("9F36", contador.ToString("X4")) + Tlv("84", Tarjeta.Aid);
        }

        /// <summary>
        /// The 9F26 value is the first 8 bytes of a SHA-256 over PAN, amount and ATC, not a
        /// cryptogram computed with a card key as a real EMV card does.
        /// </summary>
        private string Criptograma()
        {
            using (SHA256 sha = SHA256.Create())
                return BitConverter.ToString(sha.ComputeHash(Encoding.ASCII.GetBytes(Tarjeta.Pan + monto + contador)), 0, 8).Replace("-", "");
        }

        // PIN block ISO 9564 formato 0 cifrado con 3DES (ECB) bajo la llave de trabajo recibida
        private string BloquePin()
        {
            string pin = ("0" + Tarjeta.Pin.Length.ToString("X") + Tarjeta.Pin).PadRight(16, 'F');
            string pan = "0000" + Tarjeta.Pan.Substring(Tarjeta.Pan.Length - 13, 12);
            byte[] bloque = new byte[8];
            for (int i = 0; i < 8; i++)
                bloque[i] = (byte)(Convert.ToByte(pin.Substring(i * 2, 2), 16) ^ Convert.ToByte(pan.Substring(i * 2, 2), 16));
            return BitConverter.ToString(TripleDes(LlaveTrabajo, bloque, true)).Replace("-", "");
        }

        public static byte[] TripleDes(string llave, byte[] bloque, bool cifrar)
        {
            byte[] k = Enumerable.Range(0, 16).Select(i => Convert.ToByte(llave.Substring(i * 2, 2), 16)).ToArray();
            byte[] k1 = k.Take(8).ToArray(), k2 = k.Skip(8).ToArray();
            return Des(k1, Des(k2, Des(k1, bloque, cifrar), !cifrar), cifrar);
        }

        private static byte[] Des(byte[] llave, byte[] bloque, bool cifrar)
        {
            using (DES des = DES.Create())
            {
                des.Mode = CipherMode.ECB;
                des.Padding = PaddingMode.None;
                using (ICryptoTransform t = cifrar ? des.CreateEncryptor(llave, null) : des.CreateDecryptor(llave, null))
                    return t.TransformFinalBlock(bloque, 0, 8);
            }
        }

        private static string Tlv(string etiqueta, string valor)
        {
            return etiqueta + (valor.Length / 2).ToString("X2") + valor;
        }

        private static string Hexa(string texto)
        {
            return BitConverter.ToString(Encoding.ASCII.GetBytes(texto)).Replace("-", "");
        }
        #endregion

        private static byte[] Trama(byte inicio, string cuerpo, byte fin)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(cuerpo).Concat(new[] { fin }).ToArray();
            return new[] { inicio }.Concat(bytes).Concat(new[] { (byte)bytes.Aggregate(0, (a, b) => a ^ b) }).ToArray();
        }

        private void Escribir(byte[] bytes)
        {
            write(maestro, bytes, (IntPtr)bytes.Length);
        }

        private const int O_RDWR = 2, O_NOCTTY = 0x100;
        [DllImport("libc")] private static extern int posix_openpt(int flags);
        [DllImport("libc")] private static extern int grantpt(int fd);
        [DllImport("libc")] private static extern int unlockpt(int fd);
        [DllImport("libc")] private static extern IntPtr ptsname(int fd);
        [DllImport("libc")] private static extern int open(string ruta, int flags);
        [DllImport("libc")] private static extern int close(int fd);
        [DllImport("libc")] private static extern int poll(int[] fds, IntPtr cantidad, int milisegundos);
        [DllImport("libc")] private static extern int tcgetattr(int fd, byte[] modos);
        [DllImport("libc")] private static extern void cfmakeraw(byte[] modos);
        [DllImport("libc")] private static extern int tcsetattr(int fd, int accion, byte[] modos);
        [DllImport("libc")] private static extern IntPtr read(int fd, byte[] buffer, IntPtr cantidad);
        [DllImport("libc")] private static extern IntPtr write(int fd, byte[] buffer, IntPtr cantidad);
    }
}
