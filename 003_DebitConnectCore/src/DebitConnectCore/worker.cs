using System;
using System.Data;

namespace DebitConnectCore
{
    /// <summary>
    /// The settings of the automatic run. The login and the start behaviour belong to the machine
    /// the worker runs on (registry); the report mail is kept for all machines in the row of
    /// dbo.belmefenWorker with kMandant 0.
    /// </summary>
    public class worker
    {
        public bool useAutoLogin;
        /// <summary>
        /// "0": the first run starts at once, otherwise after the first interval.
        /// </summary>
        public string startNowOrIntervall = "0";
        /// <summary>
        /// "0" 3 hours, "1" 6 hours, "2" 12 hours, "3" 24 hours, "4" a single run.
        /// </summary>
        public string intervall = "1";
        public string sqlServer = "";
        public string user = "";
        public string passwort = "";
        public string mandant = "";

        public bool useIntervallEmail;
        public string intervallEmail = "";

        public worker()
        {
            useAutoLogin = Core.getRegKey("workerAutoLogin") == "1";
            startNowOrIntervall = Wert("workerStartNowOrIntervall", startNowOrIntervall);
            intervall = Wert("workerIntervall", intervall);
            sqlServer = Core.getRegKey("sqlServer");
            user = Core.getRegKey("workerUser");
            passwort = Core.getRegKey("workerPasswort");
            mandant = Core.getRegKey("workerMandant");
        }

        /// <summary>
        /// Stores the machine's part of the settings.
        /// </summary>
        public void speichern()
        {
            Core.setRegKey(useAutoLogin ? "1" : "0", "workerAutoLogin");
            Core.setRegKey(startNowOrIntervall, "workerStartNowOrIntervall");
            Core.setRegKey(intervall, "workerIntervall");
            Core.setRegKey(user ?? "", "workerUser");
            Core.setRegKey(passwort ?? "", "workerPasswort");
            Core.setRegKey(mandant ?? "", "workerMandant");
        }

        /// <summary>
        /// Loads the report mail settings (address, and whether the report goes there).
        /// </summary>
        public void getIntervallEmail()
        {
            var table = new db().getSQLResults("use eazybusiness; select nIntervallEmail, cIntervallEmail from dbo.belmefenWorker where kMandant = 0 and kFirma = 0", false);
            if (table.Rows.Count > 0)
            {
                useIntervallEmail = table.Rows[0][0].ToString() == "1";
                intervallEmail = table.Rows[0][1] == DBNull.Value ? "" : table.Rows[0][1].ToString();
            }
        }

        private static string Wert(string name, string standard)
        {
            var value = Core.getRegKey(name);
            return value == "" ? standard : value;
        }
    }
}
