using System;
using System.Data.SqlClient;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace DebitConnectCore
{
    public partial class Core
    {
        private const string RegistryPath = @"Software\DebitConnect";

        /// <summary>
        /// Folder of the running program; the plug-ins lie in its subfolder "plugins".
        /// </summary>
        public static string WorkingDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');

        /// <summary>
        /// True when the tenant's ERP is version 1.0 or newer (set by config.init from dbo.tversion).
        /// </summary>
        public static bool neueJTLWawi = false;

        /// <summary>
        /// Marks payments that the collection service's realisation booked into the ERP.
        /// </summary>
        public static string RealsierungVOPHinweisText = "DebitConnect Realisierung";

        /// <summary>
        /// Folder for the documents the program writes to open them (ends with a separator).
        /// </summary>
        public static readonly string DOC_TMP_PATH = Path.Combine(Path.GetTempPath(), "DebitConnect") + Path.DirectorySeparatorChar;

        /// <summary>
        /// The kinds of work a worker run takes over; a running worker blocks them in the main
        /// program.
        /// </summary>
        public enum auftragArt
        {
            zugang,
            sendVorgang,
            inVor
        }

        public config config = new config();
        public db dbsettings = new db();
        public auftrag auftrag = new auftrag();
        public export export = new export();
        public sync getsync = new sync();
        public workFlowQueue workflows = new workFlowQueue();
        public tools tools = new tools();

        public Core()
        {
            Directory.CreateDirectory(DOC_TMP_PATH);
        }

        /// <summary>
        /// True on the maker's own test installation (a file voptestmodus.txt beside the program):
        /// the worker then submits nothing and fetches a year of payments.
        /// </summary>
        public bool istBELMEFEN()
        {
            return File.Exists(Path.Combine(WorkingDir, "voptestmodus.txt"));
        }

        /// <summary>
        /// Registers (or deregisters) the worker program running on host.
        /// </summary>
        public void setWorkerStarted(bool started, string host)
        {
            WorkerZeile(host, "nGestartet = @wert" + (started ? "" : ", nLaeuft = 0"), started ? 1 : 0, "0");
        }

        /// <summary>
        /// Marks the worker on host as running (or idle); art is the kind of work it does, "0" all.
        /// </summary>
        public void setWorkerRunning(bool running, string host, string art)
        {
            WorkerZeile(host, "nLaeuft = @wert, cArt = @cArt", running ? 1 : 0, art);
        }

        /// <summary>
        /// Whether a worker run is going on, and on which host.
        /// </summary>
        public workerData workerRunning()
        {
            return WorkerLaeuft("1 = 1");
        }

        /// <summary>
        /// Whether a running worker does this kind of work.
        /// </summary>
        public workerData workerRunningAuftrag(auftragArt art)
        {
            return WorkerLaeuft("cArt in ('0', @cArt)", new SqlParameter("@cArt", art.ToString()));
        }

        private workerData WorkerLaeuft(string bedingung, params SqlParameter[] parameter)
        {
            var result = new workerData();
            var hosts = dbsettings.getSQLResults("use eazybusiness; select cHost from dbo.vopWorker where nLaeuft = 1 and " + bedingung, false, parameter);
            if (hosts.Rows.Count > 0)
            {
                result.isRunning = true;
                result.runningOn = hosts.Rows[0][0].ToString();
            }
            return result;
        }

        private void WorkerZeile(string host, string set, int wert, string art)
        {
            try
            {
                using (var connection = new SqlConnection(dbsettings.stringbuilder()))
                using (var command = new SqlCommand(@"
                    use eazybusiness;

                    if not exists (select cHost from dbo.vopWorker where cHost = @cHost)
                        insert into dbo.vopWorker (cHost, nGestartet, nLaeuft, cArt) values (@cHost, 0, 0, '0');

                    update dbo.vopWorker set " + set + ", dGeaendert = @jetzt where cHost = @cHost;", connection))
                {
                    command.Parameters.AddWithValue("@cHost", host);
                    command.Parameters.AddWithValue("@wert", wert);
                    command.Parameters.AddWithValue("@cArt", art ?? "0");
                    command.Parameters.AddWithValue("@jetzt", DateTime.Now);
                    connection.Open();
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                dbsettings.logExceptions(ex, false, "Worker", "0");
            }
        }

        /// <summary>
        /// Mono's registry may read a value as missing while another thread opens the same key (the
        /// sync reads the settings from a second thread), so the settings are read one at a time.
        /// </summary>
        private static readonly object RegistryLock = new object();

        public static string getRegKey(string name)
        {
            lock (RegistryLock)
            {
                using (var key = Registry.CurrentUser.OpenSubKey(RegistryPath))
                {
                    var value = key?.GetValue(name);
                    return value == null ? "" : value.ToString();
                }
            }
        }

        public static void setRegKey(string value, string name)
        {
            lock (RegistryLock)
            {
                using (var key = Registry.CurrentUser.CreateSubKey(RegistryPath))
                {
                    key.SetValue(name, value);
                }
            }
        }

        /// <summary>
        /// Decrypts a value that was stored with the Windows data protection (per user, or per
        /// machine when machineScope is set).
        /// </summary>
        public static string StringEntschluesseln(byte[] data, bool machineScope)
        {
            if (data == null || data.Length == 0)
            {
                return "";
            }

            var plain = ProtectedData.Unprotect(data, null, machineScope ? DataProtectionScope.LocalMachine : DataProtectionScope.CurrentUser);
            return Encoding.UTF8.GetString(plain);
        }

        public static string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(input ?? ""));
                var sb = new StringBuilder();
                foreach (var b in hash)
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }

        public static string StringBase64Encode(string input)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(input ?? ""));
        }
    }
}
