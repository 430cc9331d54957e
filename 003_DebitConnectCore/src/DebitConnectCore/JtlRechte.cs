/*
 * Answers whether one user holds a right. Administrators pass without a query, and other users are
 * looked up by user key and right name in tBenutzerRecht.
 */
using System;
using System.Data.SqlClient;

namespace DebitConnectCore
{
    /// <summary>
    /// A user's rights in the ERP: an administrator has all, everybody else those listed for him in
    /// dbo.tBenutzerRecht.
    /// </summary>
    public class JtlRechte
    {
        /// <summary>
        /// Each name is matched as text, because GetRecht passes recht.ToString(); renaming a
        /// member changes which rows match.
        /// </summary>
        public enum Rechte
        {
            VNET_MODUL_ZAHLUNGSEINGAENGE_ABRUFEN,
            VNET_MODUL_ZAHLUNGSEINGAENGE_BEARBEITEN,
            PLUGIN_SHOW_VIEW,
            PLUGIN_EXEC_
        }

        private readonly int _kBenutzer;
        private readonly bool _admin;

        public JtlRechte(int kBenutzer, bool admin)
        {
            _kBenutzer = kBenutzer;
            _admin = admin;
        }

        public bool GetRecht(Rechte recht)
        {
            if (_admin)
            {
                return true;
            }
            try
            {
                using (var connection = new SqlConnection(new db().stringbuilder()))
                using (var command = new SqlCommand("use eazybusiness; select count(*) from dbo.tBenutzerRecht where kBenutzer = @kBenutzer and cRecht = @cRecht", connection))
                {
                    command.Parameters.AddWithValue("@kBenutzer", _kBenutzer);
                    command.Parameters.AddWithValue("@cRecht", recht.ToString());
                    connection.Open();
                    // Any row with this user and right counts as granted.
                    return Convert.ToInt32(command.ExecuteScalar()) > 0;
                }
            }
            catch (Exception)
            {
                // Any failure, such as an unreachable database, reports the right as not granted.
                return false;
            }
        }
    }
}
