using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace DebitConnectCore
{
    public class Core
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

        public static string getRegKey(string name)
        {
            using (var key = Registry.CurrentUser.OpenSubKey(RegistryPath))
            {
                var value = key?.GetValue(name);
                return value == null ? "" : value.ToString();
            }
        }

        public static void setRegKey(string value, string name)
        {
            using (var key = Registry.CurrentUser.CreateSubKey(RegistryPath))
            {
                key.SetValue(name, value);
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
