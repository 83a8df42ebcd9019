// SQL Server stand-in used by the tests and the example (this is not SQL Server).
// Tds.cs: the TDS 7.4 protocol as System.Data.SqlClient speaks it: packets, PRELOGIN (no
// encryption), LOGIN7, SQL batches, RPC calls with typed parameters, transaction manager
// requests, attention, and the response tokens.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>A column of a result set: name and type.</summary>
    public sealed class Column
    {
        public string Name; public SqlType Type;
        public Column(string name, SqlType type) { Name = name ?? ""; Type = type; }
    }

    /// <summary>A parameter of an RPC call as received from the client.</summary>
    public sealed class RpcParam
    {
        public string Name; public bool Output, Default; public SqlType Type; public object Value;
    }

    public sealed class RpcCall
    {
        public string Name; public List<RpcParam> Params = new List<RpcParam>();
    }

    /// <summary>One client connection: reads requests, hands them to its Session, writes the answers.</summary>
    public sealed class Tds
    {
        // Chinese_PRC_CI_AS: LCID 0x0804, ignore case/kana/width; the client encodes varchar parameters in code page 936.
        public static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };
        public static Encoding Ansi;
        static Tds()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            // Code page 936 is fixed here to go with the fixed collation, while SQL Server takes
            // the code page from its own collation.
            Ansi = Encoding.GetEncoding(936);
        }

        const byte PktBatch = 1, PktRpc = 3, PktReply = 4, PktAttention = 6, PktTransMgr = 14, PktLogin7 = 16, PktPrelogin = 18;

        readonly TcpClient client;
        readonly Stream stream;
        readonly Server server;
        int packetSize = 4096;
        Session session;
        public readonly TokenWriter Out = new TokenWriter();
        // While a request runs, a one-byte read waits for the next packet: the client sends
        // nothing during a request except an attention, so its arrival cancels the request.
        System.Threading.Tasks.Task<int> watch;
        readonly byte[] watchByte = new byte[1];

        public Tds(TcpClient client, Server server)
        {
            this.client = client; this.server = server;
            client.NoDelay = true;
            stream = client.GetStream();
        }

        public void Run()
        {
            try
            {
                while (true)
                {
                    var (type, status, data) = ReadMessage();
                    if (data == null) break;
                    watch = stream.ReadAsync(watchByte, 0, 1);
                    try { Handle(type, status, data); }
                    catch (CancelledException)
                    {   // answer the attention: drop what was produced, acknowledge with DONE(ATTN)
                        Out.Clear();
                        var (t2, _, d2) = ReadMessage();
                        if (d2 == null) break;
                        Out.Done(0xFD, 0x20, 0, 0);
                    }
                    Out.Send(stream, packetSize);
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            catch (Exception e) { Console.Error.WriteLine("connection error: " + e); }
            finally
            {
                try { session?.Close(); } catch (Exception e) { Console.Error.WriteLine("close error: " + e.Message); }
                client.Close();
            }
        }

        (byte, byte, byte[]) ReadMessage()
        {
            var ms = new MemoryStream();
            byte type = 0, first = 0; bool any = false;
            var hdr = new byte[8];
            while (true)
            {
                if (!ReadFull(hdr, 8)) return (0, 0, null);
                int len = (hdr[2] << 8) | hdr[3];
                var body = new byte[len - 8];
                if (!ReadFull(body, body.Length)) return (0, 0, null);
                if (!any) { type = hdr[0]; first = hdr[1]; any = true; }
                ms.Write(body, 0, body.Length);
                if ((hdr[1] & 1) != 0) return (type, first, ms.ToArray());
            }
        }

        bool ReadFull(byte[] buf, int n)
        {
            int off = 0;
            if (watch != null && n > 0)
            {
                int got = watch.Result; watch = null;
                if (got <= 0) return false;
                buf[0] = watchByte[0]; off = 1;
            }
            while (off < n) { int r = stream.Read(buf, off, n - off); if (r <= 0) return false; off += r; }
            return true;
        }

        void Handle(byte type, byte status, byte[] data)
        {
            if (session != null && (status & 0x18) != 0)
            {   // pooled connection re-used: reset the session (0x10 keeps the transaction)
                session.Reset((status & 0x10) != 0);
                Out.EnvChange(18, new byte[0], new byte[0]);
            }
            switch (type)
            {
                case PktPrelogin: Prelogin(); break;
                case PktLogin7: Login(data); break;
                case PktBatch:
                    {
                        int off = SkipAllHeaders(data);
                        string sql = Encoding.Unicode.GetString(data, off, data.Length - off);
                        session.RunBatch(sql);
                        break;
                    }
                case PktRpc: session.RunRpc(ParseRpc(data)); break;
                case PktTransMgr: TransMgr(data); break;
                case PktAttention: Out.Done(0xFD, 0x20, 0, 0); break;
                default:
                    Out.Error(new SqlError(40000, "Unsupported TDS request type " + type, 20), 0);
                    Out.Done(0xFD, 0x02, 0, 0); break;
            }
        }

        static int SkipAllHeaders(byte[] d)
        {
            if (d.Length < 4) return 0;
            int total = BitConverter.ToInt32(d, 0);
            return total >= 4 && total <= d.Length ? total : 0;
        }

        void Prelogin()
        {
            var w = Out;
            // option tokens: VERSION, ENCRYPTION, INSTOPT, THREADID, MARS; data follows the 26-byte table
            int off = 26;
            void Opt(byte token, int len) { w.Byte(token); w.Byte((byte)(off >> 8)); w.Byte((byte)off); w.Byte((byte)(len >> 8)); w.Byte((byte)len); off += len; }
            Opt(0, 6); Opt(1, 1); Opt(2, 1); Opt(3, 0); Opt(4, 1); w.Byte(0xFF);
            // A fixed version, 16.0.2000, is sent to every client, while SQL Server reports its
            // own build.
            w.Bytes(new byte[] { 16, 0, 0x07, 0xD0, 0, 0 }); // version 16.0.2000
            // SQL Server instead answers ENCRYPT_OFF or ENCRYPT_ON and then always encrypts at
            // least the LOGIN7 packet with TLS.
            w.Byte(2);  // ENCRYPT_NOT_SUP: login and everything after it in clear
            w.Byte(0);  // INSTOPT
            w.Byte(0);  // MARS off
        }

        void Login(byte[] d)
        {
            int size = BitConverter.ToInt32(d, 8);
            if (size >= 512 && size <= 32767) packetSize = size;
            string Str(int at) { int o = BitConverter.ToUInt16(d, at), n = BitConverter.ToUInt16(d, at + 2); return n == 0 ? "" : Encoding.Unicode.GetString(d, o, n * 2); }
            // Only the database name is read from LOGIN7. User name and password are ignored, so
            // every login succeeds, while SQL Server authenticates it.
            string database = Str(68);
            if (database == "") database = "master";
            // A database that was not loaded at start is created empty on the spot, whereas SQL
            // Server rejects the login with error 4060.
            var db = server.GetDatabase(database);
            session = new Session(server, db, Out) { CancelRequested = () => watch != null && watch.IsCompleted };
            Out.EnvChange(1, database, "master");
            Out.Info(5701, $"Changed database context to '{database}'.");
            Out.EnvChange(7, Collation, new byte[0]);
            // The language is fixed whatever language the login asked for, while SQL Server
            // switches to the one requested.
            Out.EnvChange(2, "us_english", "");
            Out.LoginAck();
            Out.EnvChange(4, packetSize.ToString(), "4096");
            Out.Done(0xFD, 0, 0, 0);
        }

        void TransMgr(byte[] d)
        {
            int off = SkipAllHeaders(d);
            int req = BitConverter.ToUInt16(d, off);
            switch (req)
            {
                // The isolation level and transaction name carried by TM_BEGIN_XACT are not read,
                // whereas SQL Server applies them to the new transaction.
                case 5: session.TmBegin(); break;                       // TM_BEGIN_XACT
                case 7: session.TmEnd(true, d.Length > off + 2 && BeginFlag(d, off + 2)); break;  // TM_COMMIT_XACT
                case 8: session.TmEnd(false, d.Length > off + 2 && BeginFlag(d, off + 2)); break; // TM_ROLLBACK_XACT
                case 9: session.TmSave(d.Length > off + 3 ? Encoding.Unicode.GetString(d, off + 3, d[off + 2] * 2) : ""); break;
                // The DTC requests that SQL Server also serves (get DTC address, propagate,
                // promote) get this error here.
                default: Out.Error(new SqlError(40000, "Unsupported transaction manager request " + req), 0); Out.Done(0xFD, 2, 0, 0); break;
            }
        }

        static bool BeginFlag(byte[] d, int at)
        {   // name (B_VARCHAR) then fBeginXact
            int n = d[at]; int f = at + 1 + n * 2;
            return f < d.Length && d[f] != 0;
        }

        // ---- RPC ----

        List<RpcCall> ParseRpc(byte[] d)
        {
            var r = new Reader(d, SkipAllHeaders(d));
            var calls = new List<RpcCall>();
            while (r.Pos < d.Length)
            {
                var call = new RpcCall();
                int n = r.UShort();
                if (n == 0xFFFF)
                {
                    int id = r.UShort();
                    // Other IDs, such as the cursor procedures 1 to 9 and sp_prepexecrpc (14), get
                    // a made-up name instead of running the system procedure as SQL Server would.
                    call.Name = id switch { 10 => "sp_executesql", 12 => "sp_execute", 13 => "sp_prepexec", 11 => "sp_prepare", 15 => "sp_unprepare", _ => "sp_procid_" + id };
                }
                else call.Name = r.Unicode(n);
                // These flags, the no-metadata one included, have no effect here, while SQL Server
                // honours them.
                r.UShort(); // option flags
                while (r.Pos < d.Length && d[r.Pos] != 0x80 && d[r.Pos] != 0xFF && d[r.Pos] != 0xFE)
                {
                    var p = new RpcParam { Name = r.Unicode(r.Byte()) };
                    byte status = r.Byte();
                    p.Output = (status & 1) != 0;
                    p.Default = (status & 2) != 0;
                    var ti = r.TypeInfo();
                    p.Type = ti.Type;
                    p.Value = SqlType.Store(r.Value(ti));
                    call.Params.Add(p);
                }
                calls.Add(call);
                if (r.Pos < d.Length) r.Byte(); // batch separator
            }
            return calls;
        }

        public sealed class TypeInfo { public byte Tds; public int MaxLen; public byte Prec, Scale; public Encoding Enc; public SqlType Type; }

        /// <summary>Reads the little-endian fields of a request.</summary>
        sealed class Reader
        {
            readonly byte[] d; public int Pos;
            public Reader(byte[] d, int pos) { this.d = d; Pos = pos; }
            public byte Byte() => d[Pos++];
            public int UShort() { int v = BitConverter.ToUInt16(d, Pos); Pos += 2; return v; }
            public int Int() { int v = BitConverter.ToInt32(d, Pos); Pos += 4; return v; }
            public byte[] Take(int n) { var b = new byte[n]; Array.Copy(d, Pos, b, 0, n); Pos += n; return b; }
            public string Unicode(int chars) { var s = Encoding.Unicode.GetString(d, Pos, chars * 2); Pos += chars * 2; return s; }

            static Encoding EncodingOf(byte[] coll)
            {
                int lcid = coll[0] | (coll[1] << 8) | ((coll[2] & 0x0F) << 16);
                // Any nonzero sort ID, which marks a SQL collation, is read as code page 1252, and
                // unlisted LCIDs also fall back to 1252. SQL Server uses each collation's own code
                // page.
                if (coll[4] != 0) return Encoding.GetEncoding(1252);
                int cp = (lcid & 0xFFFF) switch { 0x0804 or 0x1004 => 936, 0x0404 or 0x0C04 or 0x1404 => 950, 0x0411 => 932, 0x0412 => 949, 0x0419 => 1251, _ => 1252 };
                return Encoding.GetEncoding(cp);
            }

            public TypeInfo TypeInfo()
            {
                var t = new TypeInfo { Tds = Byte() };
                switch (t.Tds)
                {
                    case 0x30: t.MaxLen = 1; t.Type = SqlType.TinyInt; break;
                    case 0x32: t.MaxLen = 1; t.Type = SqlType.Bit; break;
                    case 0x34: t.MaxLen = 2; t.Type = SqlType.SmallInt; break;
                    case 0x38: t.MaxLen = 4; t.Type = SqlType.Int; break;
                    case 0x7F: t.MaxLen = 8; t.Type = SqlType.BigInt; break;
                    case 0x3A: t.MaxLen = 4; t.Type = SqlType.DateTime; break;
                    case 0x3D: t.MaxLen = 8; t.Type = SqlType.DateTime; break;
                    case 0x3B: t.MaxLen = 4; t.Type = SqlType.Real; break;
                    case 0x3E: t.MaxLen = 8; t.Type = SqlType.Float; break;
                    case 0x3C: t.MaxLen = 8; t.Type = SqlType.Money; break;
                    case 0x7A: t.MaxLen = 4; t.Type = SqlType.Money; break;
                    case 0x26: t.MaxLen = Byte(); t.Type = t.MaxLen == 1 ? SqlType.TinyInt : t.MaxLen == 2 ? SqlType.SmallInt : t.MaxLen == 4 ? SqlType.Int : SqlType.BigInt; break;
                    case 0x68: t.MaxLen = Byte(); t.Type = SqlType.Bit; break;
                    case 0x6D: t.MaxLen = Byte(); t.Type = t.MaxLen == 4 ? SqlType.Real : SqlType.Float; break;
                    case 0x6E: t.MaxLen = Byte(); t.Type = SqlType.Money; break;
                    case 0x6F: t.MaxLen = Byte(); t.Type = SqlType.DateTime; break;
                    case 0x24: t.MaxLen = Byte(); t.Type = SqlType.Guid; break;
                    case 0x6A: case 0x6C: case 0x37: case 0x3F:
                        t.MaxLen = Byte(); t.Prec = Byte(); t.Scale = Byte(); t.Type = SqlType.Decimal(t.Prec, t.Scale); break;
                    case 0x28: t.Type = SqlType.Date; break;
                    // A time parameter becomes its TimeSpan text in a 16-character string type,
                    // where SQL Server types it as time.
                    case 0x29: t.Scale = Byte(); t.Type = SqlType.Str(16, false); break;
                    // For datetimeoffset the offset is later added to the stored UTC time and then
                    // lost, while SQL Server keeps it with the value.
                    case 0x2A: case 0x2B: t.Scale = Byte(); t.Type = SqlType.DateTime; break;
                    case 0xA7: case 0xAF: case 0xE7: case 0xEF:
                        {
                            t.MaxLen = UShort(); var coll = Take(5);
                            bool uni = t.Tds == 0xE7 || t.Tds == 0xEF;
                            t.Enc = uni ? Encoding.Unicode : EncodingOf(coll);
                            t.Type = SqlType.Str(t.MaxLen == 0xFFFF ? -1 : uni ? t.MaxLen / 2 : t.MaxLen, uni); break;
                        }
                    case 0xA5: case 0xAD: t.MaxLen = UShort(); t.Type = new SqlType(TK.Binary, t.MaxLen == 0xFFFF ? -1 : t.MaxLen); break;
                    case 0x23: case 0x63:
                        {
                            t.MaxLen = Int(); var coll = Take(5);
                            t.Enc = t.Tds == 0x63 ? Encoding.Unicode : EncodingOf(coll);
                            t.Type = SqlType.Str(-1, t.Tds == 0x63); break;
                        }
                    case 0x22: t.MaxLen = Int(); t.Type = SqlType.VarBinaryMax; break;
                    // xml is taken as nvarchar(max), and any schema collection names are read and
                    // dropped, whereas SQL Server validates the value against that collection.
                    case 0xF1: if (Byte() != 0) { Unicode(Byte()); Unicode(Byte()); Unicode(UShort()); } t.Enc = Encoding.Unicode; t.MaxLen = 0xFFFF; t.Type = SqlType.NVarCharMax; break;
                    // Table-valued (0xF3), sql_variant (0x62) and CLR type (0xF0) parameters end
                    // here, though SQL Server accepts them.
                    default: throw new SqlError(8016, $"The stand-in does not support parameters of TDS type 0x{t.Tds:X2}.");
                }
                return t;
            }

            byte[] Plp()
            {
                ulong total = BitConverter.ToUInt64(d, Pos); Pos += 8;
                if (total == ulong.MaxValue) return null;
                var ms = new MemoryStream();
                while (true) { int n = Int(); if (n == 0) break; ms.Write(d, Pos, n); Pos += n; }
                return ms.ToArray();
            }

            public object Value(TypeInfo t)
            {
                int len;
                switch (t.Tds)
                {
                    case 0x30: case 0x32: case 0x34: case 0x38: case 0x7F: case 0x3A: case 0x3D: case 0x3B: case 0x3E: case 0x3C: case 0x7A:
                        len = t.MaxLen; break;
                    case 0xA7: case 0xAF: case 0xE7: case 0xEF: case 0xA5: case 0xAD:
                        {
                            byte[] b;
                            if (t.MaxLen == 0xFFFF) b = Plp();
                            else { int n = UShort(); b = n == 0xFFFF ? null : Take(n); }
                            if (b == null) return null;
                            return t.Enc != null ? t.Enc.GetString(b) : b;
                        }
                    case 0xF1: { var b = Plp(); return b == null ? null : Encoding.Unicode.GetString(b); }
                    case 0x23: case 0x63: case 0x22:
                        {
                            int n = Int(); if (n == -1) return null;
                            var b = Take(n);
                            return t.Enc != null ? t.Enc.GetString(b) : b;
                        }
                    default: len = Byte(); break;
                }
                if (len == 0) return null;
                int at = Pos; Pos += len;
                switch (t.Tds)
                {
                    case 0x30: case 0x32: case 0x34: case 0x38: case 0x7F: case 0x26: case 0x68:
                        return len == 1 ? d[at] : len == 2 ? BitConverter.ToInt16(d, at) : len == 4 ? BitConverter.ToInt32(d, at) : BitConverter.ToInt64(d, at);
                    case 0x3B: case 0x3E: case 0x6D: return len == 4 ? BitConverter.ToSingle(d, at) : BitConverter.ToDouble(d, at);
                    case 0x3C: case 0x7A: case 0x6E:
                        return len == 4 ? BitConverter.ToInt32(d, at) / 10000m
                            : (((long)BitConverter.ToInt32(d, at) << 32) | BitConverter.ToUInt32(d, at + 4)) / 10000m;
                    case 0x3A: case 0x3D: case 0x6F:
                        if (len == 4) return new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(d, at)).AddMinutes(BitConverter.ToUInt16(d, at + 2));
                        return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(d, at)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(d, at + 4) / 0.3));
                    case 0x24: { var g = new byte[16]; Array.Copy(d, at, g, 0, 16); return new Guid(g); }
                    case 0x6A: case 0x6C: case 0x37: case 0x3F:
                        {
                            var mag = new byte[len]; Array.Copy(d, at + 1, mag, 0, len - 1);
                            var bi = new BigInteger(mag);
                            decimal m = (decimal)bi / (decimal)BigInteger.Pow(10, t.Scale);
                            return d[at] == 0 ? -m : m;
                        }
                    case 0x28: return new DateTime(1, 1, 1).AddDays(d[at] | (d[at + 1] << 8) | (d[at + 2] << 16));
                    case 0x29: case 0x2A: case 0x2B:
                        {
                            int tl = len - (t.Tds == 0x29 ? 0 : 3) - (t.Tds == 0x2B ? 2 : 0);
                            long units = 0; for (int i = tl - 1; i >= 0; i--) units = (units << 8) | d[at + i];
                            var time = TimeSpan.FromTicks(units * (long)Math.Pow(10, 7 - t.Scale));
                            if (t.Tds == 0x29) return time.ToString();
                            int dp = at + tl;
                            var dt = new DateTime(1, 1, 1).AddDays(d[dp] | (d[dp + 1] << 8) | (d[dp + 2] << 16)).Add(time);
                            if (t.Tds == 0x2B) dt = dt.AddMinutes(BitConverter.ToInt16(d, dp + 3));
                            return dt;
                        }
                }
                throw new SqlError(8016, "Unsupported parameter type.");
            }
        }
    }

    /// <summary>Builds the response tokens of one request and sends them as packets.</summary>
    public sealed class TokenWriter
    {
        readonly MemoryStream ms = new MemoryStream();
        public void Byte(byte b) => ms.WriteByte(b);
        public void Clear() => ms.SetLength(0);
        public void Bytes(byte[] b) => ms.Write(b, 0, b.Length);
        public void UShort(int v) { Byte((byte)v); Byte((byte)(v >> 8)); }
        public void Int(int v) => Bytes(BitConverter.GetBytes(v));
        public void Long(long v) => Bytes(BitConverter.GetBytes(v));
        public void BVarChar(string s) { s ??= ""; Byte((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public void UsVarChar(string s) { s ??= ""; UShort(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

        public void Send(Stream s, int packetSize)
        {
            if (ms.Length == 0) return;
            var data = ms.ToArray(); ms.SetLength(0);
            int max = packetSize - 8, off = 0; byte id = 1;
            var buf = new byte[packetSize];
            do
            {
                int n = Math.Min(max, data.Length - off);
                bool last = off + n >= data.Length;
                buf[0] = 4; buf[1] = (byte)(last ? 1 : 0); buf[2] = (byte)((n + 8) >> 8); buf[3] = (byte)(n + 8);
                // Every reply packet carries SPID 51 in its header, while SQL Server puts the
                // session's own SPID there.
                buf[4] = 0; buf[5] = 51; buf[6] = id++; buf[7] = 0;
                Array.Copy(data, off, buf, 8, n);
                s.Write(buf, 0, n + 8);
                off += n;
            } while (off < data.Length);
            s.Flush();
        }

        public void EnvChange(byte type, string newV, string oldV)
        {
            var n = Encoding.Unicode.GetBytes(newV); var o = Encoding.Unicode.GetBytes(oldV);
            Byte(0xE3); UShort(3 + n.Length + o.Length); Byte(type);
            Byte((byte)newV.Length); Bytes(n); Byte((byte)oldV.Length); Bytes(o);
        }

        public void EnvChange(byte type, byte[] newV, byte[] oldV)
        {
            Byte(0xE3); UShort(3 + newV.Length + oldV.Length); Byte(type);
            Byte((byte)newV.Length); Bytes(newV); Byte((byte)oldV.Length); Bytes(oldV);
        }

        public void LoginAck()
        {
            const string prog = "Microsoft SQL Server";
            Byte(0xAD); UShort(1 + 4 + 1 + prog.Length * 2 + 4);
            Byte(1); Bytes(new byte[] { 0x74, 0, 0, 4 }); BVarChar(prog); Bytes(new byte[] { 16, 0, 0x07, 0xD0 });
        }

        public void Done(byte token, int status, int curCmd, long count)
        {
            Byte(token); UShort(status); UShort(curCmd); Long(count);
        }

        void Message(byte token, int number, int state, int cls, string msg, string proc, int line)
        {
            msg ??= ""; proc ??= "";
            const string srv = "127.0.0.1";
            Byte(token);
            UShort(4 + 1 + 1 + 2 + msg.Length * 2 + 1 + srv.Length * 2 + 1 + proc.Length * 2 + 4);
            Int(number); Byte((byte)state); Byte((byte)cls); UsVarChar(msg); BVarChar(srv); BVarChar(proc); Int(line);
        }

        public void Error(SqlError e, int line, string proc = null) => Message(0xAA, e.Number, e.State, e.Class, e.Message, proc, line);
        public void Info(int number, string msg, int line = 1) => Message(0xAB, number, 1, 0, msg, null, line);

        public void ReturnStatus(int v) { Byte(0x79); Int(v); }

        public void ReturnValue(int ordinal, string name, SqlType t, object v)
        {
            Byte(0xAC); UShort(ordinal); BVarChar(name.StartsWith("@") ? name : "@" + name); Byte(1);
            Int(0); UShort(0x0009); TypeInfo(t); Value(t, v);
        }

        public void ColMetadata(IList<Column> cols)
        {
            Byte(0x81); UShort(cols.Count);
            foreach (var c in cols)
            {
                // Every column is flagged nullable here, while SQL Server flags NOT NULL columns
                // as not nullable.
                Int(0); UShort(0x0009); // user type; nullable, updatability unknown
                TypeInfo(c.Type);
                BVarChar(c.Name.Length > 128 ? c.Name.Substring(0, 128) : c.Name);
            }
        }

        public void Row(IList<Column> cols, object[] values)
        {
            Byte(0xD1);
            for (int i = 0; i < cols.Count; i++) Value(cols[i].Type, values[i]);
        }

        static bool IsPlp(SqlType t) => t.Length < 0 || (t.Kind == TK.String ? t.Length > 4000 : t.Length > 8000);

        static int DecLen(int p) => p <= 9 ? 5 : p <= 19 ? 9 : p <= 28 ? 13 : 17;

        public void TypeInfo(SqlType t)
        {
            switch (t.Kind)
            {
                case TK.Bit: Byte(0x68); Byte(1); break;
                case TK.TinyInt: Byte(0x26); Byte(1); break;
                case TK.SmallInt: Byte(0x26); Byte(2); break;
                case TK.Int: Byte(0x26); Byte(4); break;
                case TK.BigInt: Byte(0x26); Byte(8); break;
                // Money goes out as decimal, where SQL Server sends MONEYN.
                case TK.Decimal: case TK.Money: Byte(0x6A); Byte((byte)DecLen(t.Prec)); Byte(t.Prec); Byte(t.Scale); break;
                case TK.Float: Byte(0x6D); Byte(8); break;
                case TK.Real: Byte(0x6D); Byte(4); break;
                // A date goes out as datetime, where SQL Server sends DATEN.
                case TK.DateTime: case TK.Date: Byte(0x6F); Byte(8); break;
                case TK.Guid: Byte(0x24); Byte(16); break;
                case TK.Binary: Byte(0xA5); UShort(IsPlp(t) ? 0xFFFF : Math.Max(1, t.Length)); break;
                // Every other kind, varchar included, goes out as nvarchar with the fixed
                // collation, while SQL Server sends varchar as BIGVARCHAR.
                default: Byte(0xE7); UShort(IsPlp(t) ? 0xFFFF : Math.Max(1, t.Length) * 2); Bytes(Tds.Collation); break;
            }
        }

        /// <summary>Writes a .NET value (from SqlType.ToClr) in the wire form of its type.</summary>
        public void Value(SqlType t, object v)
        {
            switch (t.Kind)
            {
                case TK.Bit: if (v == null) Byte(0); else { Byte(1); Byte((byte)((bool)v ? 1 : 0)); } break;
                case TK.TinyInt: if (v == null) Byte(0); else { Byte(1); Byte((byte)v); } break;
                case TK.SmallInt: if (v == null) Byte(0); else { Byte(2); UShort((short)v); } break;
                case TK.Int: if (v == null) Byte(0); else { Byte(4); Int((int)v); } break;
                case TK.BigInt: if (v == null) Byte(0); else { Byte(8); Long((long)v); } break;
                case TK.Float: if (v == null) Byte(0); else { Byte(8); Bytes(BitConverter.GetBytes((double)v)); } break;
                case TK.Real: if (v == null) Byte(0); else { Byte(4); Bytes(BitConverter.GetBytes((float)v)); } break;
                case TK.Guid: if (v == null) Byte(0); else { Byte(16); Bytes(((Guid)v).ToByteArray()); } break;
                case TK.DateTime: case TK.Date:
                    if (v == null) { Byte(0); break; }
                    {
                        var d = (DateTime)v;
                        if (d < new DateTime(1753, 1, 1)) d = new DateTime(1753, 1, 1);
                        int days = (int)(d.Date - new DateTime(1900, 1, 1)).TotalDays;
                        uint ticks = (uint)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3);
                        if (ticks >= 25920000) { days++; ticks = 0; }
                        Byte(8); Int(days); Bytes(BitConverter.GetBytes(ticks));
                    }
                    break;
                case TK.Decimal: case TK.Money:
                    if (v == null) { Byte(0); break; }
                    {
                        decimal m = Math.Round((decimal)v, t.Scale, MidpointRounding.AwayFromZero);
                        int[] bits = decimal.GetBits(m);
                        int scale = (bits[3] >> 16) & 0xFF;
                        var mant = new BigInteger((uint)bits[0]) | (new BigInteger((uint)bits[1]) << 32) | (new BigInteger((uint)bits[2]) << 64);
                        mant *= BigInteger.Pow(10, t.Scale - scale);
                        int len = DecLen(t.Prec);
                        var mb = mant.ToByteArray(); // little endian, may carry a sign byte
                        var outb = new byte[len - 1];
                        Array.Copy(mb, outb, Math.Min(mb.Length, outb.Length));
                        Byte((byte)len); Byte((byte)(m < 0 ? 0 : 1)); Bytes(outb);
                    }
                    break;
                case TK.Binary:
                    PlpOrShort(t, (byte[])v); break;
                default:
                    PlpOrShort(t, v == null ? null : Encoding.Unicode.GetBytes((string)v)); break;
            }
        }

        void PlpOrShort(SqlType t, byte[] b)
        {
            if (IsPlp(t))
            {
                if (b == null) { Long(-1); return; }
                Long(b.Length);
                if (b.Length > 0) { Int(b.Length); Bytes(b); }
                Int(0);
            }
            else if (b == null) UShort(0xFFFF);
            else { UShort(b.Length); Bytes(b); }
        }
    }
}
