/*
 * Loads the plugin DLL from the plugins folder when it exists and creates its pluginInfo.run type,
 * passing the database connection details and a decrypted registry value.
 */
using System;

namespace DebitConnectCore
{
    public class ZAAbgleich
    {
        private readonly System.IO.FileInfo finfo = new System.IO.FileInfo(Core.WorkingDir + "/plugins/PriveRel.dll");
        public object ALFPlugin;
        /// <summary>
        /// Stays false, and ALFPlugin null, when the DLL is missing.
        /// </summary>
        public bool pluginLoaded = false;
        tools tool = new tools();

        public ZAAbgleich()
        {
            if (finfo.Exists)
            {
                System.Type tp = System.Reflection.Assembly.LoadFrom(Core.WorkingDir + "/plugins/PriveRel.dll")
                    .GetType("pluginInfo.run");
                // CreateSubKey opens the key, creating it first if absent.
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\DebitConnect\");
                ALFPlugin = Activator.CreateInstance(tp, new object[] { db.globalConnString, db.database, Core.StringEntschluesseln((byte[])key.GetValue("key4"), false) });
                key.Close();

                pluginLoaded = true;
            }
        }
    }
}
