using System;
using System.Collections.Generic;
using System.Diagnostics;
using DebitConnectCore;

namespace TELVORIX
{
    /// <summary>
    /// The main program's shared state and helpers: the service check, the connection string,
    /// the log, the version texts, the options of the reminder run and the licence flags.
    /// </summary>
    public static partial class debitConnect
    {
        public static string DebitConnectVersion = "1.0.0";
        public static string poweredby = "";

        /// <summary>
        /// False when the service no longer accepts this version; the tree then offers the update.
        /// </summary>
        public static bool isCompatible = true;

        // Licence flags: nothing in the program sets them.
        public static string premiumKey = null;
        public static bool alleFunktionen = false;
        public static bool proVersion = false;

        /// <summary>
        /// The security handle the program hands to plug-ins and the version statistics.
        /// </summary>
        public static string ws_secure_token = "";

        /// <summary>
        /// Set by a dialog (registration, licence) that needs a new login.
        /// </summary>
        public static bool neustart = false;
        public static bool stopWorker = false;
        public static bool isStopped = false;

        // The reminder run's options, set by the ZahlungserrinerungAuswahl dialog.
        public static bool zeVersenden = false;
        public static int zeVersandArt;
        public static string zeCCAdresse = "";
        public static bool zeRechnungVersenden;
        public static bool zeCCBenutzen;
        public static string zekFormularVorlage = "";
        public static Dictionary<string, List<string>> zeDocumentList = new Dictionary<string, List<string>>();

        /// <summary>
        /// The safe payment method chosen for orders of the credit-check list ("" = none).
        /// </summary>
        public static string sichZahlArt = "";

        public static Dictionary<string, copyClass> copyRechnung = new Dictionary<string, copyClass>();

        /// <summary>
        /// The last statement that failed in a trash action.
        /// </summary>
        public static string oldQuery = "";

        /// <summary>
        /// The tenant database of the session.
        /// </summary>
        public static string mandDB => userClass.mandDB;

        /// <summary>
        /// The lowest credit score of the company at which an order counts as safe.
        /// </summary>
        public static int csafe_boniValue => userClass.csafe_boniValue;

        /// <summary>
        /// Now, as the log book takes it.
        /// </summary>
        public static string dtNow => DateTime.Now.ToString(Common.Constants.DefaultCultureInfo);

        public static string getVersionShortText()
        {
            return DebitConnectVersion;
        }

        /// <summary>
        /// Whether the collection service answers its handshake.
        /// </summary>
        public static bool checkOnlineStatus()
        {
            try
            {
                return new ws.VOPservice().handshake().status == "OK";
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static string stringbuilder()
        {
            return Program.core.dbsettings.stringbuilder();
        }

        /// <summary>
        /// Traces a statement that a list runs.
        /// </summary>
        public static void sql_logging(string sql)
        {
            Trace.WriteLine(sql);
        }

        public static string GetMD5Hash(string input)
        {
            return Core.GetMD5Hash(input);
        }

        public static void insertLogBuch(string kMandant, string userID, string action, string kFirma, string kRechnung, string text, string date, string level)
        {
            Program.core.dbsettings.insertLogBuch(kMandant, userID, action, kFirma, kRechnung, text, date, level);
        }
    }
}
