// Test support: starts the plain SQL Server stand-in (stubs/SqlServer: SQL Server with the ERP's
// databases cannot be had here) in-process on a free port with a fresh data folder, and points the
// program's settings at it (HKCU\Software\DebitConnect: sqlServer, sqlUser, sqlPassword).
using System;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Microsoft.Win32;
using Xunit;

namespace DebitConnect.Tests.Support
{
    /// <summary>
    /// One stand-in server with freshly seeded databases (eazybusiness, Mandant_2). Use it through the
    /// "StandIns" collection, so that the tests that share the registry settings do not run at once.
    /// </summary>
    public sealed class SqlServerFixture : IDisposable
    {
        public const string RegistryPath = @"Software\DebitConnect";
        public const string User = "sa";
        public const string Password = "stand-in";

        public SqlServerStandIn.Server Server { get; private set; }
        public int Port { get; }
        public string DataFolder { get; }

        /// <summary>A connection string to the main database, as the program builds it from the settings.</summary>
        public string ConnectionString => "Data Source=127.0.0.1," + Port + ";Initial Catalog=eazybusiness;User ID=" + User + ";Password=" + Password + ";";

        public SqlServerFixture()
        {
            DataFolder = Path.Combine(Path.GetTempPath(), "debitconnect-sqlserver-" + Guid.NewGuid().ToString("N"));
            Port = FreePort();
            Server = new SqlServerStandIn.Server(DataFolder);
            Server.Start(Port);
            Server.Stop();
            CopyFolder(DataFolder, DataFolder + "-seed");
            Server = new SqlServerStandIn.Server(DataFolder);
            Server.Start(Port);
            using (var key = Registry.CurrentUser.CreateSubKey(RegistryPath))
            {
                key.SetValue("sqlServer", "127.0.0.1," + Port);
                key.SetValue("sqlUser", User);
                key.SetValue("sqlPassword", Password);
            }
        }

        /// <summary>
        /// Puts the databases back to the freshly seeded state, so that each test starts from it.
        /// </summary>
        public void Reset()
        {
            Server.Stop();
            SqlConnection.ClearAllPools();
            Directory.Delete(DataFolder, true);
            CopyFolder(DataFolder + "-seed", DataFolder);
            Server = new SqlServerStandIn.Server(DataFolder);
            Server.Start(Port);
        }

        public void Dispose()
        {
            Server.Stop();
            foreach (var folder in new[] { DataFolder, DataFolder + "-seed" })
            {
                try { Directory.Delete(folder, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
            }
        }

        private static void CopyFolder(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (var file in Directory.GetFiles(from))
            {
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
            }
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }

}
