using System;
using System.Collections.Generic;
using PriveRel;

namespace pluginInfo
{
    /// <summary>
    /// The plug-in's start class, which both programs create by reflection from
    /// plugins/PriveRel.dll: it keeps the connection and the session (mandant, user, rights) in the
    /// statics ALFmain reads, answers the plug-in management and the licence check, and opens the
    /// payment matching, on screen (runPlugin) or for the worker (runPluginWorker).
    /// </summary>
    public class run
    {
        public const string pluginID = "PRIVERELS";

        public static string connectionString;
        public static string dbName;
        public static string kMandant = "0";
        public static string kUser = "0";
        public static tool tool;
        public static bool rechtUmsatzAbruf;
        public static bool rechtUmsatzMatching;
        public static bool neueWawi;

        public string vopLizenz;
        public string vopSecurityHandle;

        public string hersteller = "DebitConnect";
        public string beschreibung = "Bankumsätze importieren, offenen Aufträgen zuordnen und als Zahlungen verbuchen";
        public string hersteller_url = "";
        public string versionsinfo = "1.0";
        public string pluginName = "Zahlungsabgleich";
        public string PluginID = pluginID;

        /// <summary>
        /// The matching for the worker; null until runPluginWorker.
        /// </summary>
        public worker worker;

        // The plug-in adds no entries to the main program's context menus.
        public hook ZE_Vorschlag = new hook();
        public hook ZE_Bearbeitung = new hook();
        public hook ZE_Versand = new hook();
        public hook MA_Vorschlag = new hook();
        public hook MA_Bearbeitung = new hook();
        public hook MA_Erledigt = new hook();
        public hook IN_Vorschlag = new hook();
        public hook IN_Bearbeitung = new hook();
        public hook IN_Erledigt = new hook();

        public run(string connectionString, string database, string premiumKey)
        {
            run.connectionString = connectionString;
            dbName = database;
            vopLizenz = premiumKey;
            tool = new tool(connectionString);
        }

        public void setWawi(bool neueJtlWawi)
        {
            neueWawi = neueJtlWawi;
        }

        /// <summary>
        /// Whether the plug-in is switched on in the plug-in management (plug-in value "aktiv").
        /// </summary>
        public bool getPluginActive()
        {
            return tool.getPluginValue("aktiv", "1") == "1";
        }

        /// <summary>
        /// Asks the gateway whether the licence key is valid for this plug-in; false on any error.
        /// </summary>
        public bool getLicence()
        {
            try
            {
                var service = new PriveRel.wsvop.VOPservice();
                return service.checkLizenz(PluginID, vopLizenz ?? "");
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// abrufen: import bank transactions; bearbeiten: see and book them.
        /// </summary>
        public void initRechte(bool abrufen, bool bearbeiten)
        {
            rechtUmsatzAbruf = abrufen;
            rechtUmsatzMatching = bearbeiten;
        }

        /// <summary>
        /// Opens the payment matching for the host's mandant and user; returns when it is closed.
        /// </summary>
        public void runPlugin(string mandDB, string userID, string kFirma, string mandID)
        {
            SetSession(mandDB, userID, mandID);
            var alf = new ALFmain(connectionString, userID, mandID, mandDB);
            alf.ShowDialog();
        }

        /// <summary>
        /// Sets up the matching without a screen for the worker (see worker).
        /// </summary>
        public void runPluginWorker(string mandDB, string userID, string kFirma, string mandID)
        {
            SetSession(mandDB, userID, mandID);
            worker = new worker(new ALFmain(connectionString, userID, mandID, mandDB, true));
        }

        /// <summary>
        /// Called for the entries of the context-menu hooks; the plug-in has none in use.
        /// </summary>
        public void runPluginContextMenu(string mandDB, string userID, string kFirma, string mandID, hook hookEntry, List<int> kRechnung)
        {
        }

        private static void SetSession(string mandDB, string userID, string mandID)
        {
            dbName = mandDB;
            kUser = userID;
            kMandant = mandID;
        }
    }

    /// <summary>
    /// One context-menu hook of the main program: whether the plug-in uses it, the entry's text
    /// and whether the list is refreshed after the plug-in ran.
    /// </summary>
    public class hook
    {
        public bool useHook;
        public string Text = "";
        public bool refreshListView;
    }
}
