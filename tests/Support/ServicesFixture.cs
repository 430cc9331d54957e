using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Microsoft.Win32;
using ServicesStandIn;
using Xunit;

namespace DebitConnect.Tests.Support
{
    /// <summary>
    /// Starts the services stand-in (stubs/Services: collection service, credit gateway, bank-data
    /// API, message of the day, SMTP sink) in this process on free ports with a fresh data folder,
    /// and points the program's settings (HKCU\Software\DebitConnect: serviceUrl, gatewayUrl,
    /// bankApiUrl, motdUrl, smtpServer, smtpPort) at it. Dispose stops it and puts the settings
    /// back as they were.
    /// </summary>
    public sealed class ServicesFixture : IDisposable
    {
        /// <summary>The collection-service login of company 1 of mandant 1 in the sample data.</summary>
        public const string User = "10001:20001";
        /// <summary>Its auth code (dbo.vopfirma.cAuthCode); calls send Core.GetMD5Hash of it.</summary>
        public const string AuthCode = "demo-muster-1";
        /// <summary>The login of company 1 of mandant 2 in the sample data.</summary>
        public const string User2 = "10002:20002";
        public const string AuthCode2 = "demo-nordlicht-1";
        /// <summary>A credit-gateway user with two projects and the Kennziffer KZ-1001.</summary>
        public const string GatewayUser = "gateway-demo";
        public const string GatewayPassword = "demo-gateway-1";

        private const string RegistryPath = @"Software\DebitConnect";
        private static readonly string[] SettingNames = { "serviceUrl", "gatewayUrl", "bankApiUrl", "motdUrl", "smtpServer", "smtpPort" };

        private readonly Dictionary<string, object> _previous = new Dictionary<string, object>();

        public ServicesFixture()
        {
            DataFolder = Path.Combine(Path.GetTempPath(), "dc-services-" + Guid.NewGuid().ToString("N"));
            Server = new Server(DataFolder);

            // A free port can be taken by someone else before the server binds it: try again.
            for (var attempt = 1; ; attempt++)
            {
                try
                {
                    Server.Start(FreePort(), FreePort());
                    break;
                }
                catch (Exception) when (attempt < 5)
                {
                    Server.Stop();
                }
            }

            using (var key = Registry.CurrentUser.CreateSubKey(RegistryPath))
            {
                foreach (var name in SettingNames)
                {
                    _previous[name] = key.GetValue(name);
                }
                key.SetValue("serviceUrl", Server.ServiceUrl);
                key.SetValue("gatewayUrl", Server.GatewayUrl);
                key.SetValue("bankApiUrl", Server.BankApiUrl);
                key.SetValue("motdUrl", Server.MotdUrl);
                key.SetValue("smtpServer", "127.0.0.1");
                key.SetValue("smtpPort", Server.SmtpPort.ToString());
            }
        }

        /// <summary>The running stand-in: its URLs, what it holds (Cases, Changes, Orders,
        /// StatusOf, Snapshot, Update), the mails it received (Mails, MailFolder), its bank data (Bank).</summary>
        public Server Server { get; }

        public string DataFolder { get; }

        public int HttpPort => Server.HttpPort;

        public int SmtpPort => Server.SmtpPort;

        public string MailFolder => Server.MailFolder;

        public void Dispose()
        {
            Server.Stop();
            using (var key = Registry.CurrentUser.CreateSubKey(RegistryPath))
            {
                foreach (var entry in _previous)
                {
                    if (entry.Value == null)
                    {
                        key.DeleteValue(entry.Key, false);
                    }
                    else
                    {
                        key.SetValue(entry.Key, entry.Value);
                    }
                }
            }
            try
            {
                Directory.Delete(DataFolder, true);
            }
            catch (Exception)
            {
            }
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }

}
