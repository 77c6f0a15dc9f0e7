// Stand-in for Microsoft SQL Server (not the real server): a small TDS server on 127.0.0.1 that takes
// what System.Data.SqlClient sends (SQL batch, RPC sp_executesql), turns each
// "[EXEC] quarimex$2013..proc args" into a call of the PostgreSQL function "quarimex$2013"."proc"(args)
// and sends its rows back, every column as NVARCHAR. A PostgreSQL error goes back as a TDS ERROR token.
// Settings: QUARIMEX_TDS_PORT (1433 by default), QUARIMEX_PG (the PostgreSQL connection string).
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;

var puerto = int.Parse(Environment.GetEnvironmentVariable("QUARIMEX_TDS_PORT") ?? "1433");
var pg = NpgsqlDataSource.Create(Environment.GetEnvironmentVariable("QUARIMEX_PG")
    ?? "Host=127.0.0.1;Port=5432;Username=postgres;Database=quarimex");
var escucha = new TcpListener(IPAddress.Loopback, puerto);
escucha.Start();
Console.WriteLine($"SqlServer stand-in on 127.0.0.1:{puerto}");
while (true)
{
    var cliente = await escucha.AcceptTcpClientAsync();
    _ = Task.Run(() => new Sesion(cliente, pg).Atender());
}

class Sesion(TcpClient cliente, NpgsqlDataSource pg)
{
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    static readonly Regex Llamada = new(@"^\s*(?:EXEC(?:UTE)?\s+)?quarimex\$2013\.\.([\w$#@]+)\s*(.*?)\s*;?\s*$",
        RegexOptions.IgnoreCase | RegexOptions.Singleline);
    readonly NetworkStream red = cliente.GetStream();

    public async Task Atender()
    {
        try
        {
            while (true)
            {
                var (tipo, datos) = await Leer();
                if (tipo < 0) break;
                var salida = new MemoryStream();
                try
                {
                    switch (tipo)
                    {
                        // Prelogin gets a fixed reply saying encryption is not supported, whatever
                        // the client sent, where SQL Server negotiates encryption and can require
                        // it.
                        case 0x12: Prelogin(salida); break;
                        // Login accepts every connection without reading the login record, so
                        // user, password and database are never checked, unlike SQL Server, which
                        // authenticates and can refuse.
                        case 0x10: Login(salida); break;
                        case 0x01: await Ejecutar(salida, Lote(datos), new()); break;
                        case 0x03: await Rpc(salida, datos); break;
                        case 0x06: Done(salida, 0x20, 0); break;
                        default: Error(salida, $"Tipo de paquete no soportado: {tipo}"); break;
                    }
                }
                catch (Exception e) when (e is not IOException)
                {
                    salida.SetLength(0);
                    Error(salida, e.Message);
                }
                await Enviar(salida.ToArray());
            }
        }
        catch (IOException) { }
        finally { cliente.Close(); }
    }

    async Task<(int, byte[])> Leer()
    {
        var mensaje = new MemoryStream();
        var cabeza = new byte[8];
        int tipo;
        do
        {
            if (!await Completo(cabeza)) return (-1, null);
            tipo = cabeza[0];
            var cuerpo = new byte[(cabeza[2] << 8 | cabeza[3]) - 8];
            if (!await Completo(cuerpo)) return (-1, null);
            mensaje.Write(cuerpo);
        } while ((cabeza[1] & 0x01) == 0);
        return (tipo, mensaje.ToArray());
    }

    async Task<bool> Completo(byte[] b)
    {
        for (int n = 0, r; n < b.Length; n += r)
            if ((r = await red.ReadAsync(b.AsMemory(n))) == 0) return false;
        return true;
    }

    async Task Enviar(byte[] datos)
    {
        // Packets are cut at 4096 bytes whatever packet size the client asked for at login, while
        // SQL Server uses the negotiated size.
        const int Max = 4096 - 8;
        byte id = 1;
        for (int n = 0; n < datos.Length || n == 0; n += Max)
        {
            int largo = Math.Min(Max, datos.Length - n);
            bool fin = n + largo >= datos.Length;
            var p = new byte[largo + 8];
            p[0] = 0x04; p[1] = (byte)(fin ? 1 : 0); p[2] = (byte)(p.Length >> 8); p[3] = (byte)p.Length; p[6] = id++;
            Array.Copy(datos, n, p, 8, largo);
            await red.WriteAsync(p);
            if (fin) break;
        }
    }

    static int Encabezados(byte[] d) => BitConverter.ToInt32(d, 0);

    // a SQL batch: the text after ALL_HEADERS, UTF-16LE
    static string Lote(byte[] d)
    {
        int i = Encabezados(d);
        return Encoding.Unicode.GetString(d, i, d.Length - i);
    }

    static void Prelogin(MemoryStream s)
    {
        // VERSION (6 bytes at 11) and ENCRYPTION = NOT_SUP (1 byte at 17)
        s.Write(new byte[] { 0x00, 0, 11, 0, 6, 0x01, 0, 17, 0, 1, 0xFF, 15, 0, 0x07, 0xD0, 0, 0, 0x02 });
    }

    static void Login(MemoryStream s)
    {
        s.Write(new byte[] { 0xE3, 0x08, 0x00, 0x07, 0x05 }); s.Write(Collation); s.WriteByte(0);
        var nombre = Encoding.Unicode.GetBytes("quarimex");
        Corto(s, 0xAD, (ushort)(1 + 4 + 1 + nombre.Length + 4));
        s.Write(new byte[] { 0x01, 0x74, 0x00, 0x00, 0x04, (byte)(nombre.Length / 2) });
        s.Write(nombre);
        s.Write(new byte[] { 15, 0, 0x07, 0xD0 });
        Done(s, 0, 0);
    }

    async Task Rpc(MemoryStream s, byte[] d)
    {
        int i = Encabezados(d);
        // Only sp_executesql (special procedure id 10) is run and any other RPC gets an error,
        // while SQL Server runs any procedure.
        if (BitConverter.ToUInt16(d, i) != 0xFFFF || BitConverter.ToUInt16(d, i + 2) != 10)
        {
            Error(s, "Solo se atiende sp_executesql");
            return;
        }
        i += 6;
        string sql = null;
        var parametros = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        for (int n = 0; i < d.Length; n++)
        {
            string nombre = Encoding.Unicode.GetString(d, i + 1, d[i] * 2);
            i += 1 + d[i] * 2 + 1;
            object valor = Valor(d, ref i);
            if (n == 0) sql = (string)valor;
            else if (nombre.Length > 0) parametros[nombre] = valor;
        }
        await Ejecutar(s, sql, parametros);
    }

    static object Valor(byte[] d, ref int i)
    {
        byte tipo = d[i++];
        switch (tipo)
        {
            case 0xE7: case 0xEF: case 0xA7: case 0xAF:
                ushort max = BitConverter.ToUInt16(d, i);
                i += 2 + 5;
                var enc = tipo is 0xE7 or 0xEF ? Encoding.Unicode : Encoding.Latin1;
                if (max == 0xFFFF)
                {
                    ulong total = BitConverter.ToUInt64(d, i);
                    i += 8;
                    if (total == ulong.MaxValue) return DBNull.Value;
                    var plp = new MemoryStream();
                    for (int trozo; (trozo = BitConverter.ToInt32(d, i)) != 0; i += 4 + trozo) plp.Write(d, i + 4, trozo);
                    i += 4;
                    return enc.GetString(plp.ToArray());
                }
                ushort largo = BitConverter.ToUInt16(d, i);
                i += 2;
                if (largo == 0xFFFF) return DBNull.Value;
                i += largo;
                return enc.GetString(d, i - largo, largo);
            case 0x26:
                i++;
                int n = d[i++];
                i += n;
                return n switch { 0 => DBNull.Value, 1 => d[i - 1], 2 => BitConverter.ToInt16(d, i - 2), 4 => BitConverter.ToInt32(d, i - 4), _ => BitConverter.ToInt64(d, i - 8) };
            case 0x38: i += 4; return BitConverter.ToInt32(d, i - 4);
            // A parameter of any type other than those above fails the whole request, where SQL
            // Server accepts every TDS type.
            default: throw new NotSupportedException($"Tipo de parametro no soportado: {tipo:X2}");
        }
    }

    async Task Ejecutar(MemoryStream s, string sql, Dictionary<string, object> parametros)
    {
        var m = Llamada.Match(sql ?? "");
        if (!m.Success)
        {
            // Any other statement gets an error instead of being run, unlike SQL Server.
            Error(s, "Solo se atienden llamadas quarimex$2013..procedimiento");
            return;
        }
        await using var comando = pg.CreateCommand();
        var argumentos = new List<string>();
        foreach (var arg in Argumentos(m.Groups[2].Value))
        {
            object valor = arg;
            if (arg.StartsWith('@'))
                valor = parametros.TryGetValue(arg, out var v) ? v : throw new ArgumentException($"Falta el parametro {arg}");
            else if (arg.StartsWith('\''))
                valor = arg[1..^1].Replace("''", "'");
            else
                valor = int.Parse(arg);
            comando.Parameters.Add(new NpgsqlParameter { Value = valor });
            argumentos.Add("$" + comando.Parameters.Count);
        }
        comando.CommandText = $"SELECT * FROM \"quarimex$2013\".\"{m.Groups[1].Value}\"({string.Join(",", argumentos)})";
        await using var lector = await comando.ExecuteReaderAsync();
        Corto(s, 0x81, (ushort)lector.FieldCount);
        for (int c = 0; c < lector.FieldCount; c++)
        {
            s.Write(new byte[] { 0, 0, 0, 0, 0x09, 0x00, 0xE7, 0x40, 0x1F }); s.Write(Collation);
            var nombre = Encoding.Unicode.GetBytes(lector.GetName(c));
            s.WriteByte((byte)(nombre.Length / 2)); s.Write(nombre);
        }
        long filas = 0;
        while (await lector.ReadAsync())
        {
            s.WriteByte(0xD1);
            for (int c = 0; c < lector.FieldCount; c++)
            {
                if (lector.IsDBNull(c)) { s.Write(new byte[] { 0xFF, 0xFF }); continue; }
                var texto = Encoding.Unicode.GetBytes(Convert.ToString(lector.GetValue(c), System.Globalization.CultureInfo.InvariantCulture));
                // Values longer than 8000 bytes are cut short, where SQL Server returns the whole
                // value.
                s.Write(BitConverter.GetBytes((ushort)Math.Min(texto.Length, 8000)));
                s.Write(texto, 0, Math.Min(texto.Length, 8000));
            }
            filas++;
        }
        Done(s, 0x10, filas);
    }

    static IEnumerable<string> Argumentos(string texto)
    {
        for (int i = 0; i < texto.Length;)
        {
            if (char.IsWhiteSpace(texto[i]) || texto[i] == ',') { i++; continue; }
            int inicio = i++;
            if (texto[inicio] == '\'')
                for (; i < texto.Length; i++)
                {
                    if (texto[i] != '\'') continue;
                    if (i + 1 < texto.Length && texto[i + 1] == '\'') { i++; continue; }
                    i++;
                    break;
                }
            else
                while (i < texto.Length && texto[i] != ',' && !char.IsWhiteSpace(texto[i])) i++;
            yield return texto[inicio..i];
        }
    }

    static void Corto(MemoryStream s, byte token, ushort n)
    {
        s.WriteByte(token); s.Write(BitConverter.GetBytes(n));
    }

    static void Done(MemoryStream s, ushort estado, long filas)
    {
        s.WriteByte(0xFD); s.Write(BitConverter.GetBytes(estado)); s.Write(new byte[] { 0xC1, 0x00 }); s.Write(BitConverter.GetBytes(filas));
    }

    static void Error(MemoryStream s, string mensaje)
    {
        var texto = Encoding.Unicode.GetBytes(mensaje);
        var servidor = Encoding.Unicode.GetBytes("quarimex");
        Corto(s, 0xAA, (ushort)(4 + 1 + 1 + 2 + texto.Length + 1 + servidor.Length + 1 + 4));
        // Every error goes out as number 50000, state 1, class 16, not with the number and
        // severity SQL Server would give.
        s.Write(BitConverter.GetBytes(50000)); s.WriteByte(1); s.WriteByte(16);
        s.Write(BitConverter.GetBytes((ushort)(texto.Length / 2))); s.Write(texto);
        s.WriteByte((byte)(servidor.Length / 2)); s.Write(servidor);
        s.WriteByte(0); s.Write(BitConverter.GetBytes(0));
        Done(s, 0x02, 0);
    }
}
