// Test support: starts the plain SQL Server stand-in (stubs/SqlServer: SQL Server with the ERP's
// databases cannot be had here) in-process on a free port with a fresh data folder, and points the
// program's settings at it (HKCU\Software\DebitConnect: sqlServer, sqlUser, sqlPassword).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Microsoft.Win32;
using Xunit;

namespace DebitConnect.Tests.Support
{
    /// <summary>
    /// One stand-in server with freshly seeded databases (eazybusiness, Mandant_2). Use it through the
    /// "SqlServer" collection, so that the tests that share the registry settings do not run at once.
    /// </summary>
    public sealed class SqlServerFixture : IDisposable
    {
        public const string RegistryPath = @"Software\DebitConnect";
        public const string User = "sa";
        public const string Password = "stand-in";

        public SqlServerStandIn.Server Server { get; }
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
            using (var key = Registry.CurrentUser.CreateSubKey(RegistryPath))
            {
                key.SetValue("sqlServer", "127.0.0.1," + Port);
                key.SetValue("sqlUser", User);
                key.SetValue("sqlPassword", Password);
            }
        }

        public void Dispose()
        {
            Server.Stop();
            try { Directory.Delete(DataFolder, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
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
