// Plain stand-in for SQL Server with the ERP's databases, which cannot be had on these machines.
// This file: the TDS side (packets, PRELOGIN, LOGIN7, SQL batch, RPC sp_executesql, transaction
// manager requests, attention) as Mono's System.Data.SqlClient speaks it (see shared/tds-notes.md).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>One client connection: reads requests, lets the session run them, writes the tokens.</summary>
    internal sealed class TdsConnection
    {
        /// <summary>
        /// Every response is split into packets of this fixed size. The packet size the client asks
        /// for in LOGIN7 is ignored, and no packet-size ENVCHANGE is sent. SQL Server instead
        /// agrees on the requested size and reports it.
        /// </summary>
        private const int PacketSize = 4096;
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        private readonly Server _server;
        private readonly TcpClient _client;
        private readonly NetworkStream _stream;
        private Session _session;
        private byte _packetId;
        private long _transactionDescriptor;

        public TdsConnection(Server server, TcpClient client)
        {
            _server = server;
            _client = client;
            _client.NoDelay = true;
            _stream = client.GetStream();
        }

        public void Close()
        {
            try { _client.Close(); } catch { }
            try { _session?.Dispose(); } catch { }
        }

        public void Run()
        {
            try
            {
                while (true)
                {
                    byte type, status;
                    byte[] payload = ReadMessage(out type, out status);
                    if (payload == null) break;
                    if ((status & 0x08) != 0 && _session != null) _session.Reset();
                    switch (type)
                    {
                        case 0x12: SendPrelogin(); break;
                        case 0x10: if (!Login(payload)) return; break;
                        case 0x01: SqlBatch(payload); break;
                        case 0x03: Rpc(payload); break;
                        case 0x0E: TransactionManager(payload); break;
                        case 0x06: Attention(); break;
                        default:
                            var w = new TokenWriter();
                            w.Error(50000, 1, 16, "Unsupported TDS packet type 0x" + type.ToString("X2"));
                            w.Done(0x02, 0, 0);
                            Send(w);
                            break;
                    }
                }
            }
            catch (IOException) { }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            catch (Exception ex)
            {
                _server.Log("connection error: " + ex);
            }
            finally
            {
                Close();
                _server.Forget(this);
            }
        }

        // ------------------------------------------------------------------ packets

        private byte[] ReadMessage(out byte type, out byte status)
        {
            var ms = new MemoryStream();
            type = 0; status = 0;
            var header = new byte[8];
            while (true)
            {
                if (!ReadExact(header, 8)) return null;
                type = header[0];
                status = (byte)(status | header[1]);
                int length = (header[2] << 8) | header[3];
                var body = new byte[Math.Max(0, length - 8)];
                if (!ReadExact(body, body.Length)) return null;
                ms.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0) break;
            }
            return ms.ToArray();
        }

        private bool ReadExact(byte[] buffer, int count)
        {
            int off = 0;
            while (off < count)
            {
                int n = _stream.Read(buffer, off, count - off);
                if (n <= 0) return false;
                off += n;
            }
            return true;
        }

        private void Send(TokenWriter w) { SendRaw(0x04, w.ToArray()); }

        private void SendRaw(byte type, byte[] data)
        {
            int max = PacketSize - 8;
            int off = 0;
            do
            {
                int n = Math.Min(max, data.Length - off);
                bool last = off + n >= data.Length;
                var packet = new byte[n + 8];
                packet[0] = type;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((n + 8) >> 8);
                packet[3] = (byte)((n + 8) & 0xFF);
                // Every connection puts the same fixed SPID in the packet header. SQL Server puts
                // each session's own SPID there.
                packet[4] = 0; packet[5] = 0x33;
                packet[6] = ++_packetId;
                packet[7] = 0;
                Buffer.BlockCopy(data, off, packet, 8, n);
                _stream.Write(packet, 0, packet.Length);
                off += n;
            } while (off < data.Length);
            _stream.Flush();
        }

        // ------------------------------------------------------------------ login

        private void SendPrelogin()
        {
            // options: VERSION (6), ENCRYPTION (1) = 0x02 not supported, INSTOPT (1), THREADID (4), MARS (1)
            var opts = new List<Tuple<byte, byte[]>>
            {
                Tuple.Create((byte)0x00, new byte[] { 0x0F, 0x00, 0x07, 0xD0, 0x00, 0x00 }),
                Tuple.Create((byte)0x01, new byte[] { 0x02 }),
                Tuple.Create((byte)0x02, new byte[] { 0x00 }),
                Tuple.Create((byte)0x03, new byte[] { 0, 0, 0, 0 }),
                Tuple.Create((byte)0x04, new byte[] { 0x00 }),
            };
            int headerLen = opts.Count * 5 + 1;
            var ms = new MemoryStream();
            int offset = headerLen;
            foreach (var o in opts)
            {
                ms.WriteByte(o.Item1);
                ms.WriteByte((byte)(offset >> 8)); ms.WriteByte((byte)offset);
                ms.WriteByte((byte)(o.Item2.Length >> 8)); ms.WriteByte((byte)o.Item2.Length);
                offset += o.Item2.Length;
            }
            ms.WriteByte(0xFF);
            foreach (var o in opts) ms.Write(o.Item2, 0, o.Item2.Length);
            SendRaw(0x04, ms.ToArray());
        }

        private static string LoginString(byte[] p, int fieldOffset)
        {
            int off = p[fieldOffset] | (p[fieldOffset + 1] << 8);
            int len = p[fieldOffset + 2] | (p[fieldOffset + 3] << 8);
            if (len == 0 || off + len * 2 > p.Length) return "";
            return Encoding.Unicode.GetString(p, off, len * 2);
        }

        private bool Login(byte[] p)
        {
            // The password is never read, so any login name and password are accepted. SQL Server
            // authenticates the login and answers bad credentials with error 18456. In this stub a
            // login fails only when the Session constructor throws. The application name is read
            // but never used.
            string user = LoginString(p, 40);
            string database = LoginString(p, 68);
            string app = LoginString(p, 48);
            var w = new TokenWriter();
            string dbName;
            try
            {
                _session = new Session(_server, string.IsNullOrEmpty(database) ? _server.DefaultDatabase : database);
                dbName = _session.CurrentDatabase;
            }
            catch (TsqlException ex)
            {
                w.Error(4060, 1, 11, "Cannot open database \"" + database + "\" requested by the login. The login failed.");
                w.Error(18456, 1, 14, "Login failed for user '" + user + "'. (" + ex.Message + ")");
                w.Done(0x02, 0, 0);
                Send(w);
                return false;
            }
            w.EnvChangeString(1, dbName, "master");
            w.EnvChangeBytes(7, Collation, new byte[0]);
            w.EnvChangeString(2, "us_english", "");
            // LOGINACK
            var ack = new TokenWriter();
            ack.Byte(0x01);
            // The LOGINACK always carries these fixed TDS-version bytes, whatever version the
            // client's LOGIN7 asked for. SQL Server acknowledges a version the client supports.
            ack.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            ack.BVarchar("Microsoft SQL Server");
            ack.Bytes(new byte[] { 0x0F, 0x00, 0x07, 0xD0 });
            var ackBytes = ack.ToArray();
            w.Byte(0xAD); w.UShort(ackBytes.Length); w.Bytes(ackBytes);
            w.Done(0x00, 0, 0);
            Send(w);
            return true;
        }

        // ------------------------------------------------------------------ requests

        private static int SkipAllHeaders(byte[] p)
        {
            if (p.Length < 4) return 0;
            int total = BitConverter.ToInt32(p, 0);
            if (total < 4 || total > p.Length) return 0;
            return total;
        }

        private void SqlBatch(byte[] p)
        {
            int off = SkipAllHeaders(p);
            string sql = Encoding.Unicode.GetString(p, off, p.Length - off);
            var events = _session.ExecuteBatch(sql, null);
            WriteEvents(events, false);
        }

        private void Rpc(byte[] p)
        {
            int off = SkipAllHeaders(p);
            var r = new PayloadReader(p, off);
            var w = new TokenWriter();
            List<ResultEvent> events;
            try
            {
                int nameLen = r.UShort();
                string procName = null;
                int procId = 0;
                if (nameLen == 0xFFFF) procId = r.UShort();
                else procName = r.UnicodeChars(nameLen);
                r.UShort(); // option flags
                var args = new List<KeyValuePair<string, object>>();
                while (!r.End)
                {
                    if (r.Peek() == 0x80 || r.Peek() == 0xFF) break; // next RPC in a batch: not used
                    string name = r.BVarchar();
                    r.Byte(); // status flags
                    object value = ParamReader.ReadTypedValue(r);
                    args.Add(new KeyValuePair<string, object>(name, value));
                }
                if (procId == 10 || (procName != null && procName.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase)))
                {
                    string sql = args.Count > 0 ? Convert.ToString(args[0].Value) : "";
                    var pars = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                    for (int i = 2; i < args.Count; i++)
                    {
                        string n = args[i].Key ?? "";
                        if (!n.StartsWith("@")) n = "@" + n;
                        pars[n] = args[i].Value;
                    }
                    events = _session.ExecuteBatch(sql ?? "", pars);
                }
                else if (procName != null)
                {
                    events = _session.ExecuteProcedure(procName, args);
                }
                else
                {
                    // Only procedure id 10 is run. Other special procedure ids that SQL Server
                    // accepts, such as the prepare, execute and cursor procedures, get error 2812
                    // here.
                    events = new List<ResultEvent> { ResultEvent.MakeError(new TsqlException(2812, "Could not find stored procedure with id " + procId + ".")) };
                }
            }
            catch (Exception ex)
            {
                events = new List<ResultEvent> { ResultEvent.MakeError(new TsqlException(50000, "Bad RPC request: " + ex.Message)) };
            }
            WriteEvents(events, true);
        }

        private void TransactionManager(byte[] p)
        {
            int off = SkipAllHeaders(p);
            var r = new PayloadReader(p, off);
            int request = r.UShort();
            var w = new TokenWriter();
            try
            {
                switch (request)
                {
                    case 5: // begin
                        _session.BeginTransaction();
                        w.EnvChangeBytes(8, NewDescriptor(), new byte[0]);
                        break;
                    case 7: // commit
                        {
                            var old = Descriptor();
                            _session.CommitAll();
                            w.EnvChangeBytes(9, new byte[0], old);
                            break;
                        }
                    case 8: // rollback (optionally to a savepoint)
                        {
                            string name = r.End ? "" : r.BVarchar();
                            if (!string.IsNullOrEmpty(name) && _session.HasSavepoint(name))
                            {
                                _session.RollbackToSavepoint(name);
                            }
                            else
                            {
                                var old = Descriptor();
                                _session.Rollback();
                                w.EnvChangeBytes(10, new byte[0], old);
                            }
                            break;
                        }
                    case 9: // save
                        {
                            string name = r.End ? "" : r.BVarchar();
                            _session.Savepoint(name);
                            break;
                        }
                    // Any other transaction manager request gets a plain DONE with no ENVCHANGE
                    // and no error. This includes the distributed transaction and promote
                    // requests, which SQL Server actually carries out.
                    default:
                        break;
                }
                w.Done(0x00, 0, 0);
            }
            catch (TsqlException ex)
            {
                w.Error(ex.Number, ex.State, ex.Class, ex.Message);
                w.Done(0x02, 0, 0);
            }
            Send(w);
        }

        private byte[] NewDescriptor()
        {
            _transactionDescriptor++;
            return BitConverter.GetBytes(_transactionDescriptor);
        }

        private byte[] Descriptor() { return BitConverter.GetBytes(_transactionDescriptor); }

        private void Attention()
        {
            var w = new TokenWriter();
            // This stub does not cancel anything. Messages are handled one at a time, so any
            // earlier request has already finished and written its full answer before the
            // attention is read. Only the DONE with the attention bit is sent back.
            w.Done(0x20, 0, 0);
            Send(w);
        }

        // ------------------------------------------------------------------ results

        private void WriteEvents(List<ResultEvent> events, bool rpc)
        {
            var w = new TokenWriter();
            int lastDone = -1;
            for (int i = 0; i < events.Count; i++) if (events[i].Kind == EventKind.Done) lastDone = i;
            bool anyError = false;
            for (int i = 0; i < events.Count; i++)
            {
                var e = events[i];
                switch (e.Kind)
                {
                    case EventKind.Columns:
                        w.ColMetadata(e.Columns);
                        foreach (var row in e.Rows) w.Row(e.Columns, row);
                        break;
                    case EventKind.Done:
                        {
                            ushort status = 0;
                            if (e.HasCount) status |= 0x10;
                            if (e.IsError) { status |= 0x02; anyError = true; }
                            if (i != lastDone || rpc) status |= 0x01;
                            if (rpc) w.DoneInProc(status, e.CurCmd, e.Count);
                            else w.Done(status, e.CurCmd, e.Count);
                            break;
                        }
                    case EventKind.Error:
                        w.Error(e.Error.Number, e.Error.State, e.Error.Class, e.Error.Message);
                        break;
                    case EventKind.EnvDatabase:
                        w.EnvChangeString(1, e.NewValue, e.OldValue);
                        break;
                    case EventKind.BeginTran:
                        w.EnvChangeBytes(8, NewDescriptor(), new byte[0]);
                        break;
                    case EventKind.CommitTran:
                        w.EnvChangeBytes(9, new byte[0], Descriptor());
                        break;
                    case EventKind.RollbackTran:
                        w.EnvChangeBytes(10, new byte[0], Descriptor());
                        break;
                }
            }
            if (rpc)
            {
                // The RETURNSTATUS is 1 if any event was an error and 0 otherwise. SQL Server
                // returns the value the procedure itself returned.
                w.Byte(0x79); w.Int(anyError ? 1 : 0);
                w.DoneProc((ushort)(anyError ? 0x02 : 0x00), 0xE0, 0);
            }
            else if (lastDone < 0)
            {
                w.Done(0, 0, 0);
            }
            Send(w);
        }
    }

    /// <summary>Reads the client's payload (little-endian).</summary>
    internal sealed class PayloadReader
    {
        private readonly byte[] _p;
        public int Pos;
        public PayloadReader(byte[] p, int pos) { _p = p; Pos = pos; }
        public bool End => Pos >= _p.Length;
        public byte Peek() => _p[Pos];
        public byte Byte() => _p[Pos++];
        public int UShort() { int v = _p[Pos] | (_p[Pos + 1] << 8); Pos += 2; return v; }
        public int Int() { int v = BitConverter.ToInt32(_p, Pos); Pos += 4; return v; }
        public uint UInt() { uint v = BitConverter.ToUInt32(_p, Pos); Pos += 4; return v; }
        public long Long() { long v = BitConverter.ToInt64(_p, Pos); Pos += 8; return v; }
        public ulong ULong() { ulong v = BitConverter.ToUInt64(_p, Pos); Pos += 8; return v; }
        public byte[] Bytes(int n) { var b = new byte[n]; Buffer.BlockCopy(_p, Pos, b, 0, n); Pos += n; return b; }
        public string UnicodeChars(int n) { var s = Encoding.Unicode.GetString(_p, Pos, n * 2); Pos += n * 2; return s; }
        public string BVarchar() { int n = Byte(); return UnicodeChars(n); }
    }

    /// <summary>Decodes the typed parameter values of an RPC request.</summary>
    internal static class ParamReader
    {
        private static readonly DateTime Base1900 = new DateTime(1900, 1, 1);

        private static Encoding _ansi;
        private static Encoding Ansi
        {
            get
            {
                if (_ansi == null)
                {
                    try { _ansi = Encoding.GetEncoding(1252); } catch { _ansi = Encoding.GetEncoding(28591); }
                }
                return _ansi;
            }
        }

        public static object ReadTypedValue(PayloadReader r)
        {
            byte type = r.Byte();
            switch (type)
            {
                // fixed-length types
                case 0x1F: return DBNull.Value;
                case 0x30: return (int)r.Byte();
                case 0x34: return (int)(short)r.UShort();
                case 0x38: return r.Int();
                case 0x7F: return r.Long();
                case 0x32: return r.Byte() != 0;
                case 0x3B: return (double)BitConverter.ToSingle(r.Bytes(4), 0);
                case 0x3E: return BitConverter.ToDouble(r.Bytes(8), 0);
                case 0x3C: return Money(r.Bytes(8));
                case 0x7A: return (decimal)r.Int() / 10000m;
                case 0x3D: return DateTime8(r.Bytes(8));
                case 0x3A: return SmallDateTime(r.Bytes(4));

                case 0x26: // INTN
                    {
                        r.Byte();
                        int len = r.Byte();
                        if (len == 0) return DBNull.Value;
                        var b = r.Bytes(len);
                        switch (len)
                        {
                            case 1: return (int)b[0];
                            case 2: return (int)BitConverter.ToInt16(b, 0);
                            case 4: return BitConverter.ToInt32(b, 0);
                            default: return BitConverter.ToInt64(b, 0);
                        }
                    }
                case 0x68: // BITN
                    {
                        r.Byte();
                        int len = r.Byte();
                        if (len == 0) return DBNull.Value;
                        return r.Bytes(len)[0] != 0;
                    }
                case 0x6D: // FLTN
                    {
                        r.Byte();
                        int len = r.Byte();
                        if (len == 0) return DBNull.Value;
                        var b = r.Bytes(len);
                        return len == 4 ? (double)BitConverter.ToSingle(b, 0) : BitConverter.ToDouble(b, 0);
                    }
                case 0x6A:
                case 0x6C: // DECIMALN / NUMERICN
                    {
                        r.Byte(); // max length
                        r.Byte(); // precision
                        int scale = r.Byte();
                        int len = r.Byte();
                        if (len == 0) return DBNull.Value;
                        var b = r.Bytes(len);
                        bool positive = b[0] == 1;
                        var mag = new byte[16];
                        Buffer.BlockCopy(b, 1, mag, 0, Math.Min(16, len - 1));
                        int lo = BitConverter.ToInt32(mag, 0), mid = BitConverter.ToInt32(mag, 4), hi = BitConverter.ToInt32(mag, 8);
                        int top = BitConverter.ToInt32(mag, 12);
                        if (top != 0)
                        {
                            // beyond System.Decimal: fall back to a double
                            double d = 0;
                            for (int i = 15; i >= 0; i--) d = d * 256 + mag[i];
                            d /= Math.Pow(10, scale);
                            return positive ? d : -d;
                        }
                        while (scale > 28) { scale--; } // not expected
                        return new decimal(lo, mid, hi, !positive, (byte)scale);
                    }
                case 0x6E: // MONEYN
                    {
                        r.Byte();
                        int len = r.Byte();
                        if (len == 0) return DBNull.Value;
                        var b = r.Bytes(len);
                        return len == 4 ? (decimal)BitConverter.ToInt32(b, 0) / 10000m : Money(b);
                    }
                case 0x6F: // DATETIMN
                    {
                        r.Byte();
                        int len = r.Byte();
                        if (len == 0) return DBNull.Value;
                        var b = r.Bytes(len);
                        return len == 4 ? SmallDateTime(b) : DateTime8(b);
                    }
                case 0x28: // DATEN
                    {
                        int len = r.Byte();
                        if (len == 0) return DBNull.Value;
                        return Date3(r.Bytes(3));
                    }
                case 0x29: // TIMEN
                    {
                        int scale = r.Byte();
                        int len = r.Byte();
                        if (len == 0) return DBNull.Value;
                        var b = r.Bytes(len);
                        return new DateTime(1900, 1, 1).Add(Time(b, len, scale));
                    }
                case 0x2A: // DATETIME2N
                    {
                        int scale = r.Byte();
                        int len = r.Byte();
                        if (len == 0) return DBNull.Value;
                        var b = r.Bytes(len);
                        var tb = new byte[len - 3];
                        Buffer.BlockCopy(b, 0, tb, 0, len - 3);
                        var db = new byte[3];
                        Buffer.BlockCopy(b, len - 3, db, 0, 3);
                        return Date3(db).Add(Time(tb, len - 3, scale));
                    }
                case 0x2B: // DATETIMEOFFSETN
                    {
                        int scale = r.Byte();
                        int len = r.Byte();
                        if (len == 0) return DBNull.Value;
                        var b = r.Bytes(len);
                        int tl = len - 5;
                        var tb = new byte[tl];
                        Buffer.BlockCopy(b, 0, tb, 0, tl);
                        var db = new byte[3];
                        Buffer.BlockCopy(b, tl, db, 0, 3);
                        int offsetMin = BitConverter.ToInt16(b, tl + 3);
                        // The UTC date and time plus the offset gives a plain local DateTime, and
                        // the offset itself is lost. SQL Server keeps datetimeoffset values with
                        // their offset.
                        return Date3(db).Add(Time(tb, tl, scale)).AddMinutes(offsetMin);
                    }
                case 0x24: // GUIDN
                    {
                        r.Byte();
                        int len = r.Byte();
                        if (len == 0) return DBNull.Value;
                        return new Guid(r.Bytes(16)).ToString();
                    }
                case 0xE7: case 0xEF: // NVARCHAR / NCHAR
                case 0xA7: case 0xAF: // VARCHAR / CHAR
                    {
                        int max = r.UShort();
                        r.Bytes(5); // collation
                        bool unicode = type == 0xE7 || type == 0xEF;
                        byte[] data = max == 0xFFFF ? ReadPlp(r) : ReadShortLen(r);
                        if (data == null) return DBNull.Value;
                        return unicode ? Encoding.Unicode.GetString(data) : Ansi.GetString(data);
                    }
                case 0xA5: case 0xAD: // VARBINARY / BINARY
                    {
                        int max = r.UShort();
                        byte[] data = max == 0xFFFF ? ReadPlp(r) : ReadShortLen(r);
                        if (data == null) return DBNull.Value;
                        return data;
                    }
                case 0x23: case 0x63: case 0x22: // TEXT / NTEXT / IMAGE (in RPC parameters: length + data, no text pointer)
                    {
                        r.Int(); // max length
                        if (type != 0x22) r.Bytes(5);
                        int len = r.Int();
                        if (len == -1) return DBNull.Value;
                        var data = r.Bytes(len);
                        if (type == 0x22) return data;
                        return type == 0x63 ? Encoding.Unicode.GetString(data) : Ansi.GetString(data);
                    }
                default:
                    // Other types are rejected. These include xml, sql_variant, user-defined types
                    // and table-valued parameters, which SQL Server accepts as RPC parameters. Rpc
                    // catches the exception and returns it as a "Bad RPC request" error.
                    throw new NotSupportedException("parameter type 0x" + type.ToString("X2"));
            }
        }

        private static byte[] ReadShortLen(PayloadReader r)
        {
            int len = r.UShort();
            if (len == 0xFFFF) return null;
            return r.Bytes(len);
        }

        private static byte[] ReadPlp(PayloadReader r)
        {
            ulong total = r.ULong();
            if (total == 0xFFFFFFFFFFFFFFFF) return null;
            var ms = new MemoryStream();
            while (true)
            {
                int chunk = (int)r.UInt();
                if (chunk == 0) break;
                var b = r.Bytes(chunk);
                ms.Write(b, 0, b.Length);
            }
            return ms.ToArray();
        }

        private static decimal Money(byte[] b)
        {
            long high = BitConverter.ToInt32(b, 0);
            uint low = BitConverter.ToUInt32(b, 4);
            return ((high << 32) | low) / 10000m;
        }

        private static DateTime DateTime8(byte[] b)
        {
            int days = BitConverter.ToInt32(b, 0);
            uint ticks = BitConverter.ToUInt32(b, 4);
            return Base1900.AddDays(days).AddMilliseconds(Math.Round(ticks * 10.0 / 3.0));
        }

        private static DateTime SmallDateTime(byte[] b)
        {
            int days = BitConverter.ToUInt16(b, 0);
            int minutes = BitConverter.ToUInt16(b, 2);
            return Base1900.AddDays(days).AddMinutes(minutes);
        }

        private static DateTime Date3(byte[] b)
        {
            int days = b[0] | (b[1] << 8) | (b[2] << 16);
            return new DateTime(1, 1, 1).AddDays(days);
        }

        private static TimeSpan Time(byte[] b, int len, int scale)
        {
            long v = 0;
            for (int i = len - 1; i >= 0; i--) v = (v << 8) | b[i];
            for (int i = scale; i < 7; i++) v *= 10;
            return TimeSpan.FromTicks(v);
        }
    }

    /// <summary>Builds the token stream of one answer.</summary>
    internal sealed class TokenWriter
    {
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        private static readonly DateTime Base1900 = new DateTime(1900, 1, 1);
        private readonly MemoryStream _ms = new MemoryStream();

        public byte[] ToArray() => _ms.ToArray();
        public void Byte(int b) => _ms.WriteByte((byte)b);
        public void Bytes(byte[] b) => _ms.Write(b, 0, b.Length);
        public void UShort(int v) { _ms.WriteByte((byte)v); _ms.WriteByte((byte)(v >> 8)); }
        public void Int(int v) => Bytes(BitConverter.GetBytes(v));
        public void Long(long v) => Bytes(BitConverter.GetBytes(v));
        public void BVarchar(string s) { s = s ?? ""; if (s.Length > 255) s = s.Substring(0, 255); Byte(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public void USVarchar(string s) { s = s ?? ""; UShort(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

        public void EnvChangeString(int type, string newValue, string oldValue)
        {
            var body = new TokenWriter();
            body.Byte(type); body.BVarchar(newValue); body.BVarchar(oldValue);
            var b = body.ToArray();
            Byte(0xE3); UShort(b.Length); Bytes(b);
        }

        public void EnvChangeBytes(int type, byte[] newValue, byte[] oldValue)
        {
            var body = new TokenWriter();
            body.Byte(type);
            body.Byte(newValue.Length); body.Bytes(newValue);
            body.Byte(oldValue.Length); body.Bytes(oldValue);
            var b = body.ToArray();
            Byte(0xE3); UShort(b.Length); Bytes(b);
        }

        public void Done(ushort status, ushort curCmd, long count) { Byte(0xFD); UShort(status); UShort(curCmd); Long(count); }
        public void DoneInProc(ushort status, ushort curCmd, long count) { Byte(0xFF); UShort(status); UShort(curCmd); Long(count); }
        public void DoneProc(ushort status, ushort curCmd, long count) { Byte(0xFE); UShort(status); UShort(curCmd); Long(count); }

        public void Error(int number, byte state, byte cls, string message)
        {
            var body = new TokenWriter();
            body.Int(number); body.Byte(state); body.Byte(cls);
            body.USVarchar(message ?? "");
            // The server name is fixed and the procedure name is left empty. The line number is
            // always 1. SQL Server reports its own instance name and the line where the error was
            // raised.
            body.BVarchar("SQLSTANDIN");
            body.BVarchar("");
            body.Int(1);
            var b = body.ToArray();
            Byte(0xAA); UShort(b.Length); Bytes(b);
        }

        public void ColMetadata(List<OutColumn> cols)
        {
            Byte(0x81);
            UShort(cols.Count);
            foreach (var c in cols)
            {
                Int(0);          // user type
                // Every column is described as nullable, whatever the result source is. SQL Server
                // reports each column's real nullability.
                UShort(0x0009);  // nullable, updateable unknown
                switch (c.Type)
                {
                    case OutType.Int: Byte(0x26); Byte(4); break;
                    case OutType.BigInt: Byte(0x26); Byte(8); break;
                    case OutType.Bit: Byte(0x68); Byte(1); break;
                    case OutType.Float: Byte(0x6D); Byte(8); break;
                    // Decimals always report precision 38 and a length of 17 bytes. SQL Server
                    // reports the declared precision and the storage length that goes with it.
                    case OutType.Decimal: Byte(0x6A); Byte(17); Byte(38); Byte(c.Scale); break;
                    case OutType.DateTime: Byte(0x6F); Byte(8); break;
                    case OutType.NVarChar: Byte(0xE7); UShort(8000); Bytes(Collation); break;
                    case OutType.NVarCharMax: Byte(0xE7); UShort(0xFFFF); Bytes(Collation); break;
                    case OutType.VarBinary: Byte(0xA5); UShort(8000); break;
                    case OutType.VarBinaryMax: Byte(0xA5); UShort(0xFFFF); break;
                }
                BVarchar(c.Name ?? "");
            }
        }

        public void Row(List<OutColumn> cols, object[] values)
        {
            Byte(0xD1);
            for (int i = 0; i < cols.Count; i++)
            {
                object v = values[i];
                bool isNull = v == null || v is DBNull;
                var c = cols[i];
                switch (c.Type)
                {
                    case OutType.Int:
                        if (isNull) Byte(0); else { Byte(4); Int((int)v); }
                        break;
                    case OutType.BigInt:
                        if (isNull) Byte(0); else { Byte(8); Long((long)v); }
                        break;
                    case OutType.Bit:
                        if (isNull) Byte(0); else { Byte(1); Byte((bool)v ? 1 : 0); }
                        break;
                    case OutType.Float:
                        if (isNull) Byte(0); else { Byte(8); Bytes(BitConverter.GetBytes((double)v)); }
                        break;
                    case OutType.Decimal:
                        if (isNull) Byte(0); else { Byte(17); DecimalBytes((decimal)v, c.Scale); }
                        break;
                    case OutType.DateTime:
                        if (isNull) Byte(0); else { Byte(8); DateTimeBytes((DateTime)v); }
                        break;
                    case OutType.NVarChar:
                        if (isNull) UShort(0xFFFF);
                        else { var b = Encoding.Unicode.GetBytes((string)v); UShort(b.Length); Bytes(b); }
                        break;
                    case OutType.VarBinary:
                        if (isNull) UShort(0xFFFF);
                        else { var b = (byte[])v; UShort(b.Length); Bytes(b); }
                        break;
                    case OutType.NVarCharMax:
                    case OutType.VarBinaryMax:
                        if (isNull) { Long(-1); }
                        else
                        {
                            var b = c.Type == OutType.NVarCharMax ? Encoding.Unicode.GetBytes((string)v) : (byte[])v;
                            Long(b.Length);
                            if (b.Length > 0) { Int(b.Length); Bytes(b); }
                            Int(0);
                        }
                        break;
                }
            }
        }

        private void DecimalBytes(decimal v, int scale)
        {
            v = Math.Round(v, scale, MidpointRounding.AwayFromZero);
            decimal scaled = decimal.Truncate(v * Pow10(scale));
            int[] bits = decimal.GetBits(scaled);
            bool negative = (bits[3] & unchecked((int)0x80000000)) != 0;
            Byte(negative ? 0 : 1);
            Int(bits[0]); Int(bits[1]); Int(bits[2]); Int(0);
        }

        private static decimal Pow10(int n) { decimal r = 1; for (int i = 0; i < n; i++) r *= 10; return r; }

        private void DateTimeBytes(DateTime v)
        {
            int days = (int)Math.Floor((v.Date - Base1900).TotalDays);
            long ticks = (long)Math.Round(v.TimeOfDay.TotalMilliseconds * 0.3);
            if (ticks >= 25920000) { days++; ticks = 0; }
            Int(days);
            Int((int)ticks);
        }
    }
}
