using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using DebitConnectCore;

namespace pluginInfo
{
    /// <summary>
    /// The plug-in's SQL helper on the connection the host handed over; plug-in values (under
    /// "PRIVERELS"), the log book and the MD5 hash come from the core.
    /// </summary>
    public class tool
    {
        private readonly string _connectionString;

        public tool(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// Puts the keys into the command as parameters @k0, @k1, ... where it says
        /// "in (@schluessel)".
        /// </summary>
        public static void schluesselListe(SqlCommand command, IEnumerable<string> schluessel)
        {
            var namen = new List<string>();
            foreach (var k in schluessel)
            {
                namen.Add("@k" + namen.Count);
                command.Parameters.AddWithValue(namen[namen.Count - 1], Convert.ToInt32(k));
            }
            command.CommandText = command.CommandText.Replace("@schluessel", string.Join(", ", namen));
        }

        /// <summary>
        /// The rows of a query; an empty table on an error.
        /// </summary>
        public DataTable getSQLResults(string sql)
        {
            var table = new DataTable();
            try
            {
                using (var connection = new SqlConnection(_connectionString))
                using (var adapter = new SqlDataAdapter(sql, connection))
                {
                    adapter.Fill(table);
                }
            }
            catch (Exception ex)
            {
                insertLogBuch(run.kMandant, run.kUser, "Zahlungsabgleich", "0", "0", ex.Message, DateTime.Now.ToString(Common.Constants.DefaultCultureInfo), "10");
            }
            return table;
        }

        /// <summary>
        /// First column of the first row as text, "" when there is none or on an error.
        /// </summary>
        public string getSingleSQLResult(string sql)
        {
            try
            {
                using (var connection = new SqlConnection(_connectionString))
                using (var command = new SqlCommand(sql, connection))
                {
                    connection.Open();
                    var value = command.ExecuteScalar();
                    return value == null || value == DBNull.Value ? "" : value.ToString();
                }
            }
            catch (Exception ex)
            {
                insertLogBuch(run.kMandant, run.kUser, "Zahlungsabgleich", "0", "0", ex.Message, DateTime.Now.ToString(Common.Constants.DefaultCultureInfo), "10");
                return "";
            }
        }

        /// <summary>
        /// Runs a statement; true when it changed at least one row. An error is shown when
        /// showError is set and written to the log book when logError is set.
        /// </summary>
        public bool insertSQL(string sql, bool showError, bool logError)
        {
            try
            {
                using (var connection = new SqlConnection(_connectionString))
                using (var command = new SqlCommand(sql, connection))
                {
                    connection.Open();
                    return command.ExecuteNonQuery() > 0;
                }
            }
            catch (Exception ex)
            {
                if (showError)
                {
                    MessageBox.Show(ex.Message, "Zahlungsabgleich");
                }
                if (logError)
                {
                    insertLogBuch(run.kMandant, run.kUser, "Zahlungsabgleich", "0", "0", ex.Message, DateTime.Now.ToString(Common.Constants.DefaultCultureInfo), "10");
                }
                return false;
            }
        }

        public string getPluginValue(string key, string defaultValue)
        {
            return new tools().getPluginValue(key, defaultValue, run.pluginID);
        }

        /// <summary>
        /// All stored values of the plug-in at once (key → value); empty on an error.
        /// </summary>
        public Dictionary<string, string> getPluginValues()
        {
            var values = new Dictionary<string, string>();
            try
            {
                using (var connection = new SqlConnection(_connectionString))
                using (var command = new SqlCommand("use eazybusiness; select cKey, cValue from dbo.vopPluginValue where cPluginID = @cPluginID", connection))
                {
                    command.Parameters.AddWithValue("@cPluginID", run.pluginID);
                    connection.Open();
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            values[reader[0].ToString()] = reader[1].ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                insertLogBuch(run.kMandant, run.kUser, "Zahlungsabgleich", "0", "0", ex.Message, DateTime.Now.ToString(Common.Constants.DefaultCultureInfo), "10");
            }
            return values;
        }

        public void setPluginValue(string key, string value)
        {
            new tools().setPluginValue(key, value, run.pluginID);
        }

        /// <summary>
        /// Lower-case hex MD5; "" for an empty text.
        /// </summary>
        public string getMD5Hash(string text)
        {
            return string.IsNullOrEmpty(text) ? "" : Core.GetMD5Hash(text);
        }

        /// <summary>
        /// A row in dbo.vopLOG; returns true (the core's log never fails the caller).
        /// </summary>
        public bool insertLogBuch(string kMandant, string kUser, string cAction, string kFirma, string kRechnung, string cData, string dErstellt, string nLogLevel)
        {
            new db().insertLogBuch(kMandant, kUser, cAction, kFirma, kRechnung, cData, dErstellt, nLogLevel);
            return true;
        }
    }
}
