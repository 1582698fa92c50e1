// Reemplazo propio (stubs/) de la libreria ISO 8583 OpenIsoLanverix, que ningun registro sirve.
// Solo lo que MerchantPOS llama: constructor, indice por numero de campo, ToMsg() y Unpack().
// Formato: MTI (4 ASCII), mapa de bits binario (primario y, si hace falta, secundario) y los
// campos en ASCII con los formatos de ISO 8583:1987 de los campos que usa el programa.
// Los campos variables (LL, LLL) aceptan lo que cabe en su indicador de longitud: la pista 2 del
// iPP320 llega con 38 caracteres. El campo 41 es LLVAR: el serial del Vx820 (sin guiones) tiene 9.
using System;
using System.Collections.Generic;
using System.Text;

namespace OpenIsoLanverix
{
    public class Iso8583
    {
        // Formato de cada campo: tipo ('n' numerico, 'a' alfanumerico, 'b' binario),
        // digitos del indicador de longitud (0 = fijo) y longitud (fija, o maxima: la que cabe en el indicador)
        private static readonly Dictionary<int, Tuple<char, int, int>> formatos = new Dictionary<int, Tuple<char, int, int>>
        {
            { 2, Tuple.Create('n', 2, 99) }, { 3, Tuple.Create('n', 0, 6) }, { 4, Tuple.Create('n', 0, 12) },
            { 7, Tuple.Create('n', 0, 10) }, { 14, Tuple.Create('n', 0, 4) }, { 19, Tuple.Create('n', 0, 3) },
            { 22, Tuple.Create('n', 0, 3) }, { 23, Tuple.Create('n', 0, 3) }, { 24, Tuple.Create('n', 0, 3) },
            { 25, Tuple.Create('n', 0, 2) }, { 35, Tuple.Create('a', 2, 99) }, { 38, Tuple.Create('a', 0, 6) },
            { 39, Tuple.Create('a', 0, 2) }, { 41, Tuple.Create('a', 2, 99) }, { 42, Tuple.Create('a', 0, 15) },
            { 45, Tuple.Create('a', 2, 99) }, { 49, Tuple.Create('n', 0, 3) }, { 52, Tuple.Create('b', 0, 8) },
            { 55, Tuple.Create('a', 3, 999) }, { 56, Tuple.Create('a', 3, 999) }, { 60, Tuple.Create('a', 3, 999) },
            { 61, Tuple.Create('a', 3, 999) }, { 63, Tuple.Create('a', 3, 999) }
        };

        private readonly SortedDictionary<int, string> campos = new SortedDictionary<int, string>();
        private string tipoMensaje;

        public Iso8583()
        {
            tipoMensaje = "0200";
        }

        public string this[int campo]
        {
            get { string valor; return campos.TryGetValue(campo, out valor) ? valor : null; }
            set
            {
                if (!formatos.ContainsKey(campo))
                    throw new ArgumentException("Campo ISO 8583 no soportado: " + campo);
                if (value == null)
                    campos.Remove(campo);
                else
                    campos[campo] = value;
            }
        }

        public byte[] ToMsg()
        {
            List<byte> mensaje = new List<byte>(Encoding.ASCII.GetBytes(tipoMensaje));
            bool secundario = false;
            foreach (int campo in campos.Keys)
                secundario |= campo > 64;
            byte[] mapa = new byte[secundario ? 16 : 8];
            if (secundario)
                mapa[0] = 0x80;
            foreach (int campo in campos.Keys)
                mapa[(campo - 1) / 8] |= (byte)(0x80 >> ((campo - 1) % 8));
            mensaje.AddRange(mapa);
            foreach (KeyValuePair<int, string> campo in campos)
                mensaje.AddRange(Empacar(campo.Key, campo.Value));
            return mensaje.ToArray();
        }

        public void Unpack(byte[] msg, int offset)
        {
            campos.Clear();
            tipoMensaje = Encoding.ASCII.GetString(msg, offset, 4);
            int posicion = offset + 4;
            int largoMapa = (msg[posicion] & 0x80) != 0 ? 16 : 8;
            int inicioMapa = posicion;
            posicion += largoMapa;
            for (int campo = 2; campo <= largoMapa * 8; campo++)
            {
                if ((msg[inicioMapa + (campo - 1) / 8] & (0x80 >> ((campo - 1) % 8))) == 0)
                    continue;
                if (!formatos.ContainsKey(campo))
                    throw new FormatException("Campo ISO 8583 no soportado: " + campo);
                Tuple<char, int, int> formato = formatos[campo];
                int largo = formato.Item3;
                if (formato.Item2 > 0)
                {
                    largo = int.Parse(Encoding.ASCII.GetString(msg, posicion, formato.Item2));
                    posicion += formato.Item2;
                }
                campos[campo] = formato.Item1 == 'b'
                    ? BitConverter.ToString(msg, posicion, largo).Replace("-", "")
                    : Encoding.ASCII.GetString(msg, posicion, largo);
                posicion += largo;
            }
        }

        private static byte[] Empacar(int campo, string valor)
        {
            Tuple<char, int, int> formato = formatos[campo];
            if (formato.Item1 == 'b')
            {
                byte[] binario = new byte[formato.Item3];
                for (int i = 0; i < binario.Length; i++)
                    binario[i] = Convert.ToByte(valor.Substring(i * 2, 2), 16);
                return binario;
            }
            if (formato.Item2 == 0)
                valor = formato.Item1 == 'n'
                    ? valor.TrimStart('0').PadLeft(formato.Item3, '0')
                    : valor.PadRight(formato.Item3);
            if (valor.Length > formato.Item3)
                throw new ArgumentException("El campo " + campo + " excede su longitud de " + formato.Item3);
            string indicador = formato.Item2 > 0 ? valor.Length.ToString().PadLeft(formato.Item2, '0') : "";
            return Encoding.ASCII.GetBytes(indicador + valor);
        }
    }
}
