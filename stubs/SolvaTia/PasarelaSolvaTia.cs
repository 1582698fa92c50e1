// Stand-in (stubs/) de la pasarela SolvaTia a la que CompraSolvaTia envia la compra (setting UrlSolvaTia).
// HTTP simple en 127.0.0.1: recibe el formulario, desempaca el DataBlock (ISO 8583) y responde un
// SolvaTiaResponse en JSON calculado de lo recibido, el que CompraSolvaTia entrega a ProcesarRespuesta.
// Regla: aprueba ("00") hasta 10000.00 inclusive; por encima declina ("51", fondos insuficientes).
// Uso: mono PasarelaSolvaTia.exe [puerto]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using OpenIsoLanverix;

namespace PasarelaSolvaTia
{
    public class Pasarela : IDisposable
    {
        public readonly List<Dictionary<string, string>> Solicitudes = new List<Dictionary<string, string>>();
        public readonly List<Iso8583> Bloques = new List<Iso8583>();
        public string Url { get; private set; }

        private readonly HttpListener servidor = new HttpListener();
        private int secuencia;

        public Pasarela(int puerto)
        {
            Url = "http://127.0.0.1:" + puerto + "/pos";
            servidor.Prefixes.Add("http://127.0.0.1:" + puerto + "/");
            servidor.Start();
            servidor.BeginGetContext(Atender, null);
        }

        public void Dispose()
        {
            servidor.Close();
        }

        private void Atender(IAsyncResult resultado)
        {
            HttpListenerContext contexto;
            try
            {
                contexto = servidor.EndGetContext(resultado);
                servidor.BeginGetContext(Atender, null);
            }
            catch (Exception)
            {
                return;                 // servidor cerrado
            }
            string cuerpo = new StreamReader(contexto.Request.InputStream).ReadToEnd();
            byte[] respuesta = Encoding.UTF8.GetBytes(Responder(cuerpo));
            contexto.Response.ContentType = "application/json";
            contexto.Response.OutputStream.Write(respuesta, 0, respuesta.Length);
            contexto.Response.Close();
        }

        public string Responder(string formulario)
        {
            lock (this)
            {
                var campos = formulario.Split('&').Select(p => p.Split(new[] { '=' }, 2))
                                       .ToDictionary(p => p[0], p => p.Length > 1 ? Uri.UnescapeDataString(p[1]) : "");
                Iso8583 bloque = new Iso8583();
                string hexa = campos["DataBlock"];
                bloque.Unpack(Enumerable.Range(0, hexa.Length / 2).Select(i => Convert.ToByte(hexa.Substring(i * 2, 2), 16)).ToArray(), 0);
                decimal monto = decimal.Parse(bloque[4]) / 100;
                bool aprobada = monto <= 10000m;
                string tarjeta = campos["CardNumber"];
                string aprobacion = Hash(tarjeta + monto + secuencia).Substring(0, 6);
                secuencia++;
                string json = JsonConvert.SerializeObject(new
                {
                    success = aprobada,
                    message = aprobada ? "APROBADA" : "FONDOS INSUFICIENTES",
                    id = Guid.NewGuid().ToString(),
                    code = aprobada ? "200" : "402",
                    reference = secuencia.ToString("000000"),
                    voucher = secuencia.ToString("000000"),
                    ordernumber = campos["Description"],
                    sequence = secuencia.ToString(),
                    approval = aprobada ? aprobacion : null,
                    lote = "000001",
                    responsecode = aprobada ? "00" : "51",
                    deferred = "false",
                    datetime = DateTime.Now.ToString("dd/MM/yyyy hh:mm:ss tt"),
                    amount = monto.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture),
                    name = "SolvaTia POS",
                    commerce = campos["internalKeyId"],
                    authid = aprobada ? "910A" + Hash(hexa).Substring(0, 16) + "3030" : "",
                    cardnumber = tarjeta.Substring(0, 6) + new string('*', tarjeta.Length - 10) + tarjeta.Substring(tarjeta.Length - 4),
                    cardholderid = campos["CardHolderId"],
                    description = campos["Description"]
                });
                Solicitudes.Add(campos);
                Bloques.Add(bloque);
                return json;
            }
        }

        private static string Hash(string texto)
        {
            using (SHA256 sha = SHA256.Create())
                return BitConverter.ToString(sha.ComputeHash(Encoding.ASCII.GetBytes(texto))).Replace("-", "");
        }
    }

    static class Program
    {
        static void Main(string[] args)
        {
            Pasarela pasarela = new Pasarela(args.Length > 0 ? int.Parse(args[0]) : 8734);
            Console.WriteLine("Pasarela SolvaTia simulada en " + pasarela.Url);
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }
    }
}
