/*
 * Loads the PriveRel.dll assembly from the plugins folder under Core.WorkingDir, if present, and
 * creates its pluginInfo.run type with the connection string, database name and the registry value
 * key4 passed through Core.StringEntschluesseln.
 */
namespace DebitConnectCore
{
    using System;
    using System.IO;
    using System.Reflection;
    using Microsoft.Win32;

    public class ZaAbgleich
    {
        private readonly FileInfo _finfo = new FileInfo(Core.WorkingDir + "/plugins/PriveRel.dll");
        public readonly dynamic AlfPlugin = null;
        public readonly bool PluginLoaded = false;

        public ZaAbgleich()
        {
            if (_finfo.Exists)
            {
                Type mytype = Assembly.LoadFrom(Core.WorkingDir + "/plugins/PriveRel.dll").GetType("pluginInfo.run");
                // read Encryption Passwort

                RegistryKey sk = Registry.CurrentUser.CreateSubKey(@"Software\DebitConnect\");

                AlfPlugin = Activator.CreateInstance(mytype, db.globalConnString, db.database, Core.StringEntschluesseln((byte[])sk.GetValue("key4"), false));
                sk.Close();

                // Set only after instantiation succeeds; when the DLL is absent, AlfPlugin stays
                // null.
                PluginLoaded = true;
            }
        }
    }
}
