// Plain stand-in for SQL Server with the ERP's databases, which cannot be had on these machines.
// This file: the server — the listener on 127.0.0.1, the data folder with one SQLite file per
// database, and its first setup from the program's schema (003_DebitConnectCore/sql) and the
// ERP seed (stubs/SqlServer/seed: the tables of a mandant in mandant/, one T-SQL file per database).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace SqlServerStandIn
{
    /// <summary>
    /// A plain stand-in for SQL Server: speaks TDS on 127.0.0.1 and runs the statements on SQLite.
    /// <code>var server = new Server(dataFolder); server.Start(port); … server.Stop();</code>
    /// </summary>
    public sealed class Server : IDisposable
    {
        /// <summary>The ERP's main database: holds the system tables and the program's own tables.</summary>
        public const string MainDatabaseName = "eazybusiness";

        private const string SeededMarker = ".seeded";

        private readonly string _schemaFolder;
        private readonly string _seedFolder;
        private readonly List<TdsConnection> _connections = new List<TdsConnection>();
        private readonly Dictionary<string, long> _keys = new Dictionary<string, long>(StringComparer.OrdinalIgnoreCase);
        private TcpListener _listener;
        private Thread _acceptThread;
        private volatile bool _stopping;

        /// <summary>A server on the given data folder; the schema and seed are found beside the exe or in the repo.</summary>
        public Server(string dataFolder) : this(dataFolder, null, null) { }

        /// <summary>A server on the given data folder, with the folders of the schema and seed files (null: found).</summary>
        public Server(string dataFolder, string schemaFolder, string seedFolder)
        {
            DataFolder = Path.GetFullPath(dataFolder);
            _schemaFolder = schemaFolder ?? FindFolder(Path.Combine("003_DebitConnectCore", "sql"), "sql");
            _seedFolder = seedFolder ?? FindFolder(Path.Combine("stubs", "SqlServer", "seed"), "seed");
            Verbose = Environment.GetEnvironmentVariable("SQLSTANDIN_VERBOSE") == "1";
        }

        /// <summary>The folder with one SQLite file per database.</summary>
        public string DataFolder { get; }

        /// <summary>The port the server listens on (after Start).</summary>
        public int Port { get; private set; }

        /// <summary>Logs each batch, its SQLite form and errors to stderr.</summary>
        public bool Verbose { get; set; }

        internal Catalog Catalog { get; private set; }

        internal string DefaultDatabase => MainDatabaseName;

        /// <summary>Creates the databases if the data folder has none yet, then listens on 127.0.0.1:port (0: a free port).</summary>
        public void Start(int port)
        {
            EnsureDatabases();
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            _acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "SqlServerStandIn accept" };
            _acceptThread.Start();
        }

        /// <summary>Stops listening and closes every connection.</summary>
        public void Stop()
        {
            _stopping = true;
            try { _listener?.Stop(); } catch { }
            List<TdsConnection> open;
            lock (_connections) open = _connections.ToList();
            foreach (var c in open) c.Close();
            _acceptThread?.Join(2000);
        }

        public void Dispose() => Stop();

        private void AcceptLoop()
        {
            while (!_stopping)
            {
                TcpClient client;
                try { client = _listener.AcceptTcpClient(); }
                catch { if (_stopping) return; continue; }
                var conn = new TdsConnection(this, client);
                lock (_connections) _connections.Add(conn);
                new Thread(conn.Run) { IsBackground = true, Name = "SqlServerStandIn connection" }.Start();
            }
        }

        internal void Forget(TdsConnection c) { lock (_connections) _connections.Remove(c); }

        internal void Log(string message)
        {
            if (Verbose) Console.Error.WriteLine("[sqlserver] " + message);
        }

        /// <summary>The next key of a table for spGetAndUpdatePK: above every key handed out and every key in the table.</summary>
        internal long NextKey(Session s, string db, string table)
        {
            long max = s.MaxKey(db, table, out _);
            lock (_keys)
            {
                string k = db + "." + table;
                long last = _keys.TryGetValue(k, out var v) ? v : 0;
                long next = Math.Max(last, max) + 1;
                _keys[k] = next;
                return next;
            }
        }

        // ------------------------------------------------------------------ databases

        private void EnsureDatabases()
        {
            Directory.CreateDirectory(DataFolder);
            string marker = Path.Combine(DataFolder, SeededMarker);
            if (!File.Exists(marker))
            {
                foreach (var f in Directory.GetFiles(DataFolder, "*" + Catalog.FileExtension + "*")) File.Delete(f);
                if (_seedFolder == null || !Directory.Exists(_seedFolder))
                    throw new InvalidOperationException("SQL Server stand-in: seed folder not found (stubs/SqlServer/seed); give it with --seed.");
                var seeds = Directory.GetFiles(_seedFolder, "*.sql").OrderBy(f => Path.GetFileNameWithoutExtension(f).Equals(MainDatabaseName, StringComparison.OrdinalIgnoreCase) ? 0 : 1).ThenBy(f => f).ToList();
                var names = seeds.Select(Path.GetFileNameWithoutExtension).ToList();
                if (!names.Contains(MainDatabaseName, StringComparer.OrdinalIgnoreCase)) names.Insert(0, MainDatabaseName);
                foreach (var name in names)
                {
                    string file = Path.Combine(DataFolder, name + Catalog.FileExtension);
                    using (var con = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + file + ";Version=3;Pooling=False"))
                    {
                        con.Open();
                        using (var cmd = con.CreateCommand()) { cmd.CommandText = "pragma journal_mode = wal"; cmd.ExecuteNonQuery(); }
                    }
                }
                Catalog = new Catalog(DataFolder);
                if (_schemaFolder != null && Directory.Exists(_schemaFolder))
                    foreach (var f in Directory.GetFiles(_schemaFolder, "*.sql").OrderBy(x => x))
                        RunFile(MainDatabaseName, f);
                string mandantFolder = Path.Combine(_seedFolder, "mandant");
                var mandantTables = Directory.Exists(mandantFolder) ? Directory.GetFiles(mandantFolder, "*.sql").OrderBy(x => x).ToList() : new List<string>();
                foreach (var f in seeds)
                {
                    foreach (var t in mandantTables) RunFile(Path.GetFileNameWithoutExtension(f), t);
                    RunFile(Path.GetFileNameWithoutExtension(f), f);
                }
                File.WriteAllText(marker, DateTime.Now.ToString("s"));
            }
            Catalog = new Catalog(DataFolder);
        }

        /// <summary>Runs a T-SQL file (batches separated by GO lines) on a database.</summary>
        public void RunFile(string database, string file)
        {
            string text = File.ReadAllText(file, Encoding.UTF8);
            var batches = Regex.Split(text, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            using (var s = new Session(this, database))
            {
                foreach (var b in batches)
                {
                    if (string.IsNullOrWhiteSpace(b)) continue;
                    var events = s.ExecuteBatch(b, null);
                    var err = events.FirstOrDefault(e => e.Kind == EventKind.Error);
                    if (err != null)
                        throw new InvalidOperationException("SQL Server stand-in: " + Path.GetFileName(file) + " failed on database " + database + ": " + err.Error.Message);
                }
                Catalog.Reload(s.Connection);
            }
        }

        /// <summary>Finds a folder by walking up from the exe's folder to the repo root; else a copy beside the exe.</summary>
        private static string FindFolder(string repoRelative, string besideExe)
        {
            var starts = new List<string>();
            try { starts.Add(Path.GetDirectoryName(typeof(Server).Assembly.Location)); } catch { }
            starts.Add(AppDomain.CurrentDomain.BaseDirectory);
            starts.Add(Directory.GetCurrentDirectory());
            foreach (var start in starts.Where(x => !string.IsNullOrEmpty(x)))
            {
                var d = new DirectoryInfo(start);
                while (d != null)
                {
                    string candidate = Path.Combine(d.FullName, repoRelative);
                    if (Directory.Exists(candidate) && Directory.Exists(Path.Combine(d.FullName, "003_DebitConnectCore"))) return candidate;
                    d = d.Parent;
                }
            }
            foreach (var start in starts.Where(x => !string.IsNullOrEmpty(x)))
            {
                string candidate = Path.Combine(start, besideExe);
                if (Directory.Exists(candidate)) return candidate;
            }
            return null;
        }
    }
}
