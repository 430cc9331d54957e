// Plain stand-in for an SMTP server (the report mails of DebitConnectCore.tools.sendmailfromBELMEFEN),
// which cannot be had here: it takes every mail on 127.0.0.1 and writes it, as received, into a
// .eml file of the mail folder (with X-Envelope-From/-To headers in front). Nothing is delivered.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ServicesStandIn
{
    public class ReceivedMail
    {
        public string File;
        public string From;
        public List<string> To = new List<string>();
        public DateTime Received;
        /// <summary>The message as received (headers and body).</summary>
        public string Data;
    }

    public class SmtpSink
    {
        private readonly string _folder;
        private readonly List<ReceivedMail> _mails = new List<ReceivedMail>();
        private TcpListener _listener;
        private Thread _thread;
        private volatile bool _running;
        private int _counter;

        public SmtpSink(string folder)
        {
            _folder = folder;
            Directory.CreateDirectory(folder);
        }

        public string Folder => _folder;

        public int Port { get; private set; }

        public List<ReceivedMail> Mails
        {
            get
            {
                lock (_mails)
                {
                    return _mails.ToList();
                }
            }
        }

        public void Start(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            _running = true;
            _thread = new Thread(Accept) { IsBackground = true, Name = "smtp-sink" };
            _thread.Start();
        }

        public void Stop()
        {
            _running = false;
            try
            {
                _listener?.Stop();
            }
            catch (SocketException)
            {
            }
            _thread?.Join(2000);
        }

        private void Accept()
        {
            while (_running)
            {
                TcpClient client;
                try
                {
                    client = _listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    if (!_running) return;
                    continue;
                }
                var t = new Thread(() => Session(client)) { IsBackground = true, Name = "smtp-session" };
                t.Start();
            }
        }

        private void Session(TcpClient client)
        {
            using (client)
            {
                try
                {
                    client.ReceiveTimeout = 60000;
                    var network = client.GetStream();
                    // Reads go through a buffer; answers are written to the socket directly.
                    var stream = new BufferedStream(network);
                    Action<string> send = line =>
                    {
                        var bytes = Encoding.ASCII.GetBytes(line + "\r\n");
                        network.Write(bytes, 0, bytes.Length);
                    };
                    send("220 localhost SMTP stand-in ready");
                    string from = null;
                    var to = new List<string>();
                    while (true)
                    {
                        var raw = ReadLine(stream);
                        if (raw == null) return;
                        var line = Encoding.ASCII.GetString(raw);
                        var verb = line.Split(' ')[0].ToUpperInvariant();
                        if (verb == "EHLO")
                        {
                            send("250-localhost");
                            send("250-8BITMIME");
                            send("250-AUTH PLAIN LOGIN");
                            // The SIZE limit offered here is never enforced. DATA takes a message
                            // of any length and MAIL ignores a SIZE= parameter, whereas a server
                            // keeping RFC 1870 refuses an over-size message with 552.
                            send("250 SIZE 52428800");
                        }
                        else if (verb == "HELO")
                        {
                            send("250 localhost");
                        }
                        else if (verb == "AUTH")
                        {
                            // Any login is taken: the sink only collects.
                            var parts = line.Split(' ');
                            if (parts.Length >= 2 && parts[1].ToUpperInvariant() == "LOGIN")
                            {
                                if (parts.Length < 3)
                                {
                                    send("334 VXNlcm5hbWU6");
                                    if (ReadLine(stream) == null) return;
                                }
                                send("334 UGFzc3dvcmQ6");
                                if (ReadLine(stream) == null) return;
                            }
                            else if (parts.Length == 2)
                            {
                                send("334 ");
                                if (ReadLine(stream) == null) return;
                            }
                            send("235 2.7.0 Authentication successful");
                        }
                        else if (verb == "MAIL")
                        {
                            from = Address(line);
                            to.Clear();
                            send("250 2.1.0 OK");
                        }
                        else if (verb == "RCPT")
                        {
                            if (from == null)
                            {
                                send("503 5.5.1 MAIL first");
                                continue;
                            }
                            to.Add(Address(line));
                            send("250 2.1.5 OK");
                        }
                        else if (verb == "DATA")
                        {
                            if (from == null || to.Count == 0)
                            {
                                send("503 5.5.1 MAIL and RCPT first");
                                continue;
                            }
                            send("354 End data with <CR><LF>.<CR><LF>");
                            var data = new MemoryStream();
                            while (true)
                            {
                                var dl = ReadLine(stream);
                                if (dl == null) return;
                                if (dl.Length == 1 && dl[0] == (byte)'.') break;
                                var start = dl.Length > 0 && dl[0] == (byte)'.' ? 1 : 0;
                                data.Write(dl, start, dl.Length - start);
                                data.Write(new byte[] { 13, 10 }, 0, 2);
                            }
                            // The stored message gets only the X-Envelope-From/-To lines in front
                            // of it, and Data holds the content without them. No Received trace
                            // line is added, whereas RFC 5321 has a receiving server insert one at
                            // the start of the content.
                            var file = Store(from, to, data.ToArray());
                            send("250 2.0.0 OK queued as " + Path.GetFileNameWithoutExtension(file));
                            from = null;
                            to.Clear();
                        }
                        else if (verb == "RSET")
                        {
                            from = null;
                            to.Clear();
                            send("250 2.0.0 OK");
                        }
                        else if (verb == "NOOP")
                        {
                            send("250 2.0.0 OK");
                        }
                        else if (verb == "QUIT")
                        {
                            send("221 2.0.0 Bye");
                            return;
                        }
                        else if (verb == "STARTTLS")
                        {
                            // EHLO never offers STARTTLS, and this command is always refused with
                            // 454. A client that requires TLS therefore cannot hand over a mail
                            // here, unlike with a server that supports TLS.
                            send("454 4.7.0 TLS not available");
                        }
                        else
                        {
                            send("502 5.5.2 Command not recognized");
                        }
                    }
                }
                catch (IOException)
                {
                }
                catch (SocketException)
                {
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }

        private string Store(string from, List<string> to, byte[] data)
        {
            var n = Interlocked.Increment(ref _counter);
            var now = DateTime.Now;
            var file = Path.Combine(_folder, now.ToString("yyyyMMdd-HHmmss-fff") + "-" + n.ToString("0000") + ".eml");
            var head = Encoding.ASCII.GetBytes("X-Envelope-From: <" + from + ">\r\nX-Envelope-To: " + string.Join(", ", to.Select(t => "<" + t + ">")) + "\r\n");
            using (var fs = new FileStream(file, FileMode.CreateNew))
            {
                fs.Write(head, 0, head.Length);
                fs.Write(data, 0, data.Length);
            }
            lock (_mails)
            {
                _mails.Add(new ReceivedMail { File = file, From = from, To = to.ToList(), Received = now, Data = Encoding.UTF8.GetString(data) });
            }
            return file;
        }

        private static string Address(string line)
        {
            var colon = line.IndexOf(':');
            var rest = colon >= 0 ? line.Substring(colon + 1).Trim() : "";
            var lt = rest.IndexOf('<');
            var gt = rest.IndexOf('>');
            if (lt >= 0 && gt > lt)
            {
                return rest.Substring(lt + 1, gt - lt - 1);
            }
            return rest.Split(' ')[0];
        }

        /// <summary>
        /// One line without its CRLF (or LF); null at the end of the stream.
        /// </summary>
        private static byte[] ReadLine(Stream stream)
        {
            var buffer = new MemoryStream();
            while (true)
            {
                var b = stream.ReadByte();
                if (b < 0)
                {
                    return buffer.Length > 0 ? buffer.ToArray() : null;
                }
                if (b == '\n')
                {
                    var bytes = buffer.ToArray();
                    return bytes.Length > 0 && bytes[bytes.Length - 1] == '\r' ? bytes.Take(bytes.Length - 1).ToArray() : bytes;
                }
                buffer.WriteByte((byte)b);
            }
        }
    }
}
