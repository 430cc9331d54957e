/*
 * Authenticates a user against the central eazybusiness database and fills the static userClass
 * session that the rest of the program reads. init resolves the mandant and the user and checks
 * the MD5 hash of the password. It then stores the keys and rights, detects the tenant's ERP
 * version, loads the companies' service logins and, if a firma is given, selects it through
 * initFirma. Queries here go through Abfrage, which binds its arguments by position as @p0, @p1
 * and so on, and lets errors propagate so init can report them. loginUser exposes the same static
 * session as live read-only properties.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;

namespace DebitConnectCore
{
    /// <summary>
    /// Logs a user into a mandant and loads the session (userClass): the tenant database, the
    /// user's rights, the companies' service logins and, per company, its settings.
    /// </summary>
    public partial class config
    {
        private readonly db dbconn = new db();

        /// <summary>
        /// The logged-in session as an object.
        /// </summary>
        public readonly loginUser user = new loginUser();

        /// <summary>
        /// Logs user with password into the mandant named mandant (dbo.tMandant.cName). With demo 1
        /// the session is a demo session; a firma other than "" is selected right away.
        /// </summary>
        public errorClass init(string mandant, string firma, int demo, string benutzer, string passwort)
        {
            var result = new errorClass();
            try
            {
                var mandanten = Abfrage("use eazybusiness; select kMandant, cName, cDB from dbo.tMandant where cName = @p0", mandant);
                if (mandanten.Rows.Count == 0)
                {
                    return Fehler(result, "Mandant " + mandant + " nicht gefunden");
                }
                var benutzerRows = Abfrage("use eazybusiness; select kBenutzer, cLogin, cPasswort, isnull(nAdmin, 0) from dbo.tBenutzer where cLogin = @p0", benutzer ?? "");
                // The stored cPasswort is compared case-insensitively with the MD5 hash of the
                // entered password. An empty login, an unknown login and a wrong password all give
                // the same message.
                if (string.IsNullOrEmpty(benutzer) || benutzerRows.Rows.Count == 0
                    || !string.Equals(benutzerRows.Rows[0][2].ToString(), Core.GetMD5Hash(passwort ?? ""), StringComparison.OrdinalIgnoreCase))
                {
                    return Fehler(result, "Benutzername oder Passwort falsch");
                }

                // mandID and mandDB must be set before the version query, generatevopLoginData and
                // initFirma, because all of them read these values from userClass.
                userClass.mandID = Convert.ToInt32(mandanten.Rows[0][0]);
                userClass.mandName = mandanten.Rows[0][1].ToString();
                userClass.mandDB = mandanten.Rows[0][2].ToString();
                userClass.userID = benutzerRows.Rows[0][0].ToString();
                userClass.userName = benutzerRows.Rows[0][1].ToString();
                userClass.demoLogin = demo == 1;
                userClass.JTLUserRechte = new JtlRechte(Convert.ToInt32(benutzerRows.Rows[0][0]), Convert.ToInt32(benutzerRows.Rows[0][3]) == 1);

                int version;
                // Only the part of cVersion before the first dot counts: "1.5.2" gives 1 and sets
                // neueJTLWawi, while "0.9" gives 0. An empty result, which getSingleSQLResult
                // returns on an error, fails to parse and gives false.
                Core.neueJTLWawi = int.TryParse(dbconn.getSingleSQLResult("use " + userClass.mandDB + "; select cVersion from dbo.tversion").Split('.')[0],
                    out version) && version >= 1;

                generatevopLoginData();
                if (!string.IsNullOrEmpty(firma))
                {
                    initFirma(firma);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a non-numeric firma reaching initFirma, is logged without
                // a message box and returned as an error. userClass fields assigned before the
                // failure stay set.
                dbconn.logExceptions(ex, false, "Login", "0");
                return Fehler(result, ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Selects the company kFirma and loads its settings (dbo.vopfirma).
        /// </summary>
        public void initFirma(string kFirma)
        {
            // kFirma is stored before the lookup, so when vopfirma has no row the company is still
            // selected but the earlier settings remain. Convert.ToInt32 below throws on a
            // non-numeric key.
            userClass.kFirma = kFirma;
            var settings = Abfrage(@"use eazybusiness;
                select mahnSpeichern, JTLstufeZahlungsziel, FristZahlungsziel, JTLkeyZahlungsziel, JTLstufeMahnung, FristMahnung,
                       JTLkeyMahnung, clearLevel, sperreAb, Sperre, ueberAllInkasso, csafe_boniValue
                from dbo.vopfirma where kMandant = @p0 and kFirma = @p1", userClass.mandID, Convert.ToInt32(kFirma));
            if (settings.Rows.Count == 0)
            {
                return;
            }
            var row = settings.Rows[0];
            // Maps DBNull to "", so the defaults below also apply to missing values.
            Func<int, string> text = i => row[i] == DBNull.Value ? "" : row[i].ToString();
            // Only "1" yields "True", and the setting is kept as text.
            userClass.mahnSpeichern = text(0) == "1" ? "True" : "False";
            userClass.JTLstufeZahlungsziel = text(1);
            userClass.FristZahlungsziel = text(2);
            userClass.JTLkeyZahlungsziel = text(3);
            userClass.JTLstufeMahnung = text(4);
            userClass.FristMahnung = text(5);
            userClass.JTLkeyMahnung = text(6);
            // Non-numeric or empty values become 0 through ToInt, while sperreAb and Sperre
            // default to the text "0".
            userClass.clearLevel = ToInt(text(7));
            userClass.sperreAb = text(8) == "" ? "0" : text(8);
            userClass.Sperre = text(9) == "" ? "0" : text(9);
            userClass.ueberAllInkasso = text(10) == "1";
            userClass.csafe_boniValue = ToInt(text(11));
        }

        /// <summary>
        /// The tenant's payment methods (kZahlungsart, cName).
        /// </summary>
        public DataTable getZahlarten()
        {
            // Reads the tenant database named in userClass.mandDB, so it needs a completed init.
            // On an error it logs without a message box and returns an empty table.
            return dbconn.getSQLResults("use " + userClass.mandDB + "; select kZahlungsart, cName from dbo.tZahlungsart order by cName", false);
        }

        /// <summary>
        /// Loads the service logins of the mandant's registered companies (dbo.vopfirma) into
        /// userClass.belmefenLoginData and their mail settings into userClass.belmefenEmailData.
        /// </summary>
        public void generatevopLoginData()
        {
            // New dictionaries replace the previous ones, so a second login does not keep the
            // companies of an earlier mandant. Only companies with a non-empty cAuthCode get an
            // entry, keyed by kFirma as text.
            userClass.belmefenLoginData = new Dictionary<string, vopLoginClass>();
            userClass.belmefenEmailData = new Dictionary<string, vopEmailClass>();
            var firmen = Abfrage(@"use eazybusiness;
                select kFirma, cNameFirma, cAuthCode, iInternID1, iInternID2, iInternID3, cBCC
                from dbo.vopfirma where kMandant = @p0 and cAuthCode is not null and cAuthCode <> ''", userClass.mandID);
            foreach (DataRow row in firmen.Rows)
            {
                var kFirma = row[0].ToString();
                // authCode holds the MD5 hash of the plain code, and user joins the first two
                // intern IDs; for example, 12 and 7 give "12:7".
                userClass.belmefenLoginData[kFirma] = new vopLoginClass
                {
                    NameFirma = row[1].ToString(),
                    authcodeplain = row[2].ToString(),
                    authCode = Core.GetMD5Hash(row[2].ToString()),
                    internID1 = row[3].ToString(),
                    internID2 = row[4].ToString(),
                    internID3 = row[5].ToString(),
                    user = row[3] + ":" + row[4]
                };
                userClass.belmefenEmailData[kFirma] = new vopEmailClass { cBCC = row[6].ToString() };
            }
        }

        private DataTable Abfrage(string sql, params object[] werte)
        {
            var table = new DataTable();
            // Uses a new connection per call, which Fill opens and closes itself. Exceptions are
            // not caught here, so they reach the caller.
            using (var connection = new SqlConnection(dbconn.stringbuilder()))
            using (var adapter = new SqlDataAdapter(sql, connection))
            {
                for (var i = 0; i < werte.Length; i++)
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@p" + i, werte[i]);
                }
                adapter.Fill(table);
            }
            return table;
        }

        /// <summary>
        /// Marks the given result object as failed and returns that same object, so callers can
        /// return it directly.
        /// </summary>
        private static errorClass Fehler(errorClass result, string message)
        {
            result.isError = true;
            result.errMsg = message;
            return result;
        }

        private static int ToInt(string value)
        {
            int result;
            // Null, empty or non-numeric text gives 0; for example, "abc" becomes 0.
            return int.TryParse(value, out result) ? result : 0;
        }
    }

    /// <summary>
    /// The logged-in session (userClass) as the object config.user.
    /// </summary>
    public class loginUser
    {
        /// <summary>
        /// Each property reads userClass on every access, so later changes such as a company chosen
        /// by initFirma are visible through config.user.
        /// </summary>
        public string userID => userClass.userID;
        public string userName => userClass.userName;
        public int mandID => userClass.mandID;
        public string mandDB => userClass.mandDB;
        public string mandantName => userClass.mandName;
        public string kFirma => userClass.kFirma;
        public Dictionary<string, vopLoginClass> belmefenLoginData => userClass.belmefenLoginData;
    }
}
