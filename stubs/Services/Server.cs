// Plain stand-in for what cannot be had here: the maker's web services (the collection service and
// the credit gateway, SOAP), the bank-data API, the message-of-the-day file (all over HTTP) and an
// SMTP server for the report mails. This file: the server and its public API (also used by the
// tests, which start it in-process).
//
//   http://127.0.0.1:<http>/VOPservice.asmx   collection service (setting serviceUrl)
//   http://127.0.0.1:<http>/gateway.asmx      credit gateway (setting gatewayUrl)
//   http://127.0.0.1:<http>/bank/...          bank-data API (setting bankApiUrl), see BankApi.cs
//   http://127.0.0.1:<http>/motd.json         message of the day (setting motdUrl)
//   http://127.0.0.1:<http>/state             what the stand-in holds, as JSON
//   127.0.0.1:<smtp>                          SMTP sink (settings smtpServer, smtpPort)
//
// The data folder holds state.json (accounts, cases, changes, gateway users ...), bank.json,
// motd.json, documents/ (uploaded documents) and mails/ (each received mail as .eml).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace ServicesStandIn
{
    public class Server : IDisposable
    {
        public const int DefaultHttpPort = 8085;
        public const int DefaultSmtpPort = 2525;

        private readonly object _sync = new object();
        private readonly string _stateFile;
        private HttpListener _listener;
        private Thread _thread;
        private volatile bool _running;

        public Server(string dataFolder)
        {
            DataFolder = Path.GetFullPath(dataFolder);
            Directory.CreateDirectory(DataFolder);
            _stateFile = Path.Combine(DataFolder, "state.json");
            State = StateStore.Load(_stateFile);
            Collection = new CollectionService(this);
            Gateway = new Gateway(this);
            Bank = new BankApi(DataFolder);
            Motd.EnsureFile(DataFolder);
            Smtp = new SmtpSink(Path.Combine(DataFolder, "mails"));
        }

        public string DataFolder { get; }

        /// <summary>Writes one line per call when set (the command line sets it with --verbose).</summary>
        public TextWriter Log { get; set; }

        internal ServiceState State { get; private set; }

        public CollectionService Collection { get; }

        public Gateway Gateway { get; }

        public BankApi Bank { get; }

        public SmtpSink Smtp { get; }

        public int HttpPort { get; private set; }

        public int SmtpPort => Smtp.Port;

        public string BaseUrl => "http://127.0.0.1:" + HttpPort + "/";

        /// <summary>The value for the setting serviceUrl.</summary>
        public string ServiceUrl => BaseUrl + "VOPservice.asmx";

        /// <summary>The value for the setting gatewayUrl.</summary>
        public string GatewayUrl => BaseUrl + "gateway.asmx";

        /// <summary>The value for the setting bankApiUrl.</summary>
        public string BankApiUrl => BaseUrl + "bank";

        /// <summary>The value for the setting motdUrl.</summary>
        public string MotdUrl => BaseUrl + "motd.json";

        /// <summary>Where each received mail is written as .eml.</summary>
        public string MailFolder => Smtp.Folder;

        /// <summary>The mails received since Start.</summary>
        public List<ReceivedMail> Mails => Smtp.Mails;

        public void Start(int httpPort = DefaultHttpPort, int smtpPort = DefaultSmtpPort)
        {
            HttpPort = httpPort;
            _listener = new HttpListener();
            _listener.Prefixes.Add(BaseUrl);
            _listener.Prefixes.Add("http://localhost:" + httpPort + "/");
            _listener.Start();
            Smtp.Start(smtpPort);
            _running = true;
            _thread = new Thread(Accept) { IsBackground = true, Name = "http" };
            _thread.Start();
        }

        public void Stop()
        {
            _running = false;
            try
            {
                _listener?.Stop();
                _listener?.Close();
            }
            catch (Exception)
            {
            }
            _listener = null;
            _thread?.Join(2000);
            Smtp.Stop();
        }

        public void Dispose()
        {
            Stop();
        }

        // ------------------------------------------------------------------ what it holds

        /// <summary>A copy of everything the stand-in holds.</summary>
        public ServiceState Snapshot()
        {
            lock (_sync)
            {
                return StateStore.Copy(State);
            }
        }

        public List<Account> Accounts => Snapshot().Accounts;
        public List<ReceivedOrder> Orders => Snapshot().Orders;
        public List<Case> Cases => Snapshot().Cases;
        public List<Change> Changes => Snapshot().Changes;
        public List<UploadedDocument> Documents => Snapshot().Documents;
        public List<VersionReport> VersionReports => Snapshot().VersionReports;
        public List<GatewayRequest> GatewayRequests => Snapshot().GatewayRequests;
        public List<KreditlimitReset> KreditlimitResets => Snapshot().KreditlimitResets;

        /// <summary>
        /// The getStatus record SynchRechnung would send for the case (user "internID1:internID2"),
        /// or null when the stand-in does not hold it.
        /// </summary>
        public Dictionary<string, string> StatusOf(string user, string kRechnung)
        {
            lock (_sync)
            {
                var c = Collection.FindCase(user, kRechnung);
                return c == null ? null : Collection.StatusRecord(c);
            }
        }

        /// <summary>
        /// Changes what the stand-in holds (e.g. sets a case's titel/tzv flags, adds a service
        /// invoice, an account or a gateway user) and saves it.
        /// </summary>
        public void Update(Action<ServiceState> change)
        {
            lock (_sync)
            {
                change(State);
                Save();
            }
        }

        /// <summary>Replaces the message-of-the-day file.</summary>
        public void SetMotd(List<MotdMessage> messages)
        {
            Motd.Write(DataFolder, messages);
        }

        internal void Save()
        {
            StateStore.Save(_stateFile, State);
        }

        // ------------------------------------------------------------------ HTTP

        private void Accept()
        {
            while (_running)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    if (!_running) return;
                    continue;
                }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            try
            {
                var path = request.Url.AbsolutePath.TrimEnd('/').ToLowerInvariant();
                if (path.EndsWith("/vopservice.asmx") || path.EndsWith("/gateway.asmx"))
                {
                    var collection = path.EndsWith("/vopservice.asmx");
                    if (request.HttpMethod != "POST")
                    {
                        Send(response, 200, "text/plain; charset=utf-8",
                            (collection ? "Collection service stand-in" : "Credit gateway stand-in") + " (SOAP 1.1, http://tempuri.org/): "
                            + string.Join(", ", collection ? CollectionService.Methods : Gateway.Methods) + "\n");
                        return;
                    }
                    string body;
                    using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                    {
                        body = reader.ReadToEnd();
                    }
                    Soap(response, body, collection);
                }
                else if (path == "/motd.json" && request.HttpMethod == "GET")
                {
                    Send(response, 200, "application/json; charset=utf-8", File.ReadAllText(Motd.FileName(DataFolder)));
                }
                else if (path == "/bank/transactions" && request.HttpMethod == "GET")
                {
                    DateTime? from = null, to = null;
                    DateTime d;
                    var error = "";
                    foreach (var name in new[] { "from", "to" })
                    {
                        var value = request.QueryString[name];
                        if (string.IsNullOrEmpty(value)) continue;
                        if (!DateTime.TryParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
                        {
                            error = name + " must be yyyy-MM-dd";
                            continue;
                        }
                        if (name == "from") from = d; else to = d;
                    }
                    if (error != "")
                    {
                        Send(response, 400, "application/json; charset=utf-8", JsonConvert.SerializeObject(new { error }));
                        return;
                    }
                    Send(response, 200, "application/json; charset=utf-8", JsonConvert.SerializeObject(Bank.Transactions(from, to), Formatting.Indented));
                }
                else if (path == "/bank/accounts" && request.HttpMethod == "GET")
                {
                    Send(response, 200, "application/json; charset=utf-8", JsonConvert.SerializeObject(Bank.Accounts(), Formatting.Indented));
                }
                else if (path == "/state" && request.HttpMethod == "GET")
                {
                    Send(response, 200, "application/json; charset=utf-8", StateStore.ToJson(Snapshot()));
                }
                else if (path == "")
                {
                    Send(response, 200, "text/plain; charset=utf-8",
                        "Services stand-in: /VOPservice.asmx, /gateway.asmx, /bank/transactions?from=yyyy-MM-dd, /bank/accounts, /motd.json, /state; SMTP on port " + SmtpPort + "\n");
                }
                else
                {
                    Send(response, 404, "text/plain; charset=utf-8", "not found\n");
                }
            }
            catch (Exception ex)
            {
                try
                {
                    Send(response, 500, "text/plain; charset=utf-8", ex.Message + "\n");
                }
                catch (Exception)
                {
                }
            }
        }

        private void Soap(HttpListenerResponse response, string body, bool collection)
        {
            SoapRequest call;
            try
            {
                call = SoapRequest.Parse(body);
            }
            catch (Exception ex)
            {
                Send(response, 500, "text/xml; charset=utf-8", ServicesStandIn.Soap.Fault("Anfrage nicht lesbar: " + ex.Message));
                return;
            }
            string answer;
            var status = 200;
            try
            {
                object result;
                lock (_sync)
                {
                    // Licence, premium and "all functions" questions are refused on both services.
                    result = Gateway.IsLicenceQuestion(call.Method) ? false
                        : collection ? Collection.Handle(call) : Gateway.Handle(call);
                }
                answer = ServicesStandIn.Soap.Response(call.Method, result);
            }
            catch (SoapFaultException ex)
            {
                answer = ServicesStandIn.Soap.Fault(ex.Message);
                status = 500;
            }
            catch (Exception ex)
            {
                answer = ServicesStandIn.Soap.Fault(ex.GetType().Name + ": " + ex.Message);
                status = 500;
            }
            Log?.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + (collection ? "service" : "gateway") + " " + call.Method + " -> " + status);
            Send(response, status, "text/xml; charset=utf-8", answer);
        }

        private static void Send(HttpListenerResponse response, int status, string contentType, string text)
        {
            var bytes = new UTF8Encoding(false).GetBytes(text);
            response.StatusCode = status;
            response.ContentType = contentType;
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.OutputStream.Close();
        }
    }
}
