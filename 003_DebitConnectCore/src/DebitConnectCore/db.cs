using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Windows.Forms;

namespace DebitConnectCore
{
    /// <summary>
    /// Access to the ERP's SQL Server and to the program's log table dbo.vopLOG.
    /// </summary>
    public partial class db
    {
        /// <summary>
        /// The database the connection starts in; the statements switch with "use".
        /// </summary>
        public static string database = "eazybusiness";

        /// <summary>
        /// The connection string from the settings (server, SQL login).
        /// </summary>
        public static string globalConnString
        {
            get { return new db().stringbuilder(); }
        }

        public string stringbuilder()
        {
            var builder = new SqlConnectionStringBuilder
            {
                DataSource = Core.getRegKey("sqlServer"),
                InitialCatalog = database,
                UserID = Core.getRegKey("sqlUser"),
                Password = Core.getRegKey("sqlPassword")
            };
            return builder.ConnectionString;
        }

        /// <summary>
        /// Runs a query with its parameters and returns its rows. On an error the error is logged
        /// (and shown when showError is set) and an empty table is returned.
        /// </summary>
        public DataTable getSQLResults(string sql, bool showError = true, params SqlParameter[] parameter)
        {
            var table = new DataTable();
            try
            {
                using (var connection = new SqlConnection(stringbuilder()))
                using (var adapter = new SqlDataAdapter(sql, connection))
                {
                    adapter.SelectCommand.Parameters.AddRange(parameter);
                    adapter.Fill(table);
                }
            }
            catch (Exception ex)
            {
                logExceptions(ex, showError, "getSQLResults", "0");
            }
            return table;
        }

        /// <summary>
        /// First column of the first row as text, "" when there is none or on an error.
        /// </summary>
        public string getSingleSQLResult(string sql, params SqlParameter[] parameter)
        {
            try
            {
                using (var connection = new SqlConnection(stringbuilder()))
                using (var command = new SqlCommand(sql, connection))
                {
                    command.Parameters.AddRange(parameter);
                    connection.Open();
                    var value = command.ExecuteScalar();
                    return value == null || value == DBNull.Value ? "" : value.ToString();
                }
            }
            catch (Exception ex)
            {
                logExceptions(ex, false, "getSingleSQLResult", "0");
                return "";
            }
        }

        /// <summary>
        /// Runs a statement; returns the number of rows it changed, or -1 on an error.
        /// </summary>
        public int insertSQL(string sql)
        {
            try
            {
                using (var connection = new SqlConnection(stringbuilder()))
                using (var command = new SqlCommand(sql, connection))
                {
                    connection.Open();
                    return command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                logExceptions(ex, false, "insertSQL", "0");
                return -1;
            }
        }

        /// <summary>
        /// Runs all commands in one transaction. Returns true when an error occurred (everything
        /// is then rolled back), false when all were committed.
        /// </summary>
        public bool insertCommandListTransaction(List<SqlCommand> commands, string transactionName)
        {
            using (var connection = new SqlConnection(stringbuilder()))
            {
                connection.Open();
                var transaction = connection.BeginTransaction(transactionName);
                try
                {
                    foreach (var command in commands)
                    {
                        command.Connection = connection;
                        command.Transaction = transaction;
                        command.ExecuteNonQuery();
                    }
                    transaction.Commit();
                    return false;
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    logExceptions(ex, false, transactionName, "0");
                    return true;
                }
            }
        }

        public void insertLogBuch(string kMandant, string userID, string action, string kFirma, string kRechnung, string text, string date, string level)
        {
            try
            {
                using (var connection = new SqlConnection(stringbuilder()))
                using (var command = new SqlCommand(@"
                    use eazybusiness;

                    insert into dbo.vopLOG (kMandant, kBenutzer, cAction, kFirma, kRechnung, cData, dErstellt, nLoglevel)
                    values (@kMandant, @kBenutzer, @cAction, @kFirma, @kRechnung, @cData, @dErstellt, @nLoglevel)", connection))
                {
                    command.Parameters.AddWithValue("@kMandant", ToInt(kMandant));
                    command.Parameters.AddWithValue("@kBenutzer", ToInt(userID));
                    command.Parameters.AddWithValue("@cAction", action ?? "");
                    command.Parameters.AddWithValue("@kFirma", ToInt(kFirma));
                    command.Parameters.AddWithValue("@kRechnung", ToInt(kRechnung));
                    command.Parameters.AddWithValue("@cData", text ?? "");
                    command.Parameters.AddWithValue("@dErstellt", ToDate(date));
                    command.Parameters.AddWithValue("@nLoglevel", ToInt(level));
                    connection.Open();
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception)
            {
                // The log must never break the job that writes it.
            }
        }

        /// <summary>
        /// A log row for the current session's mandant, user and company.
        /// </summary>
        public void insertLogBuchMandant(string action, string kRechnung, string text, string level)
        {
            insertLogBuch(userClass.mandID.ToString(), userClass.userID, action, userClass.kFirma, kRechnung, text, DateTime.Now.ToString(Common.Constants.DefaultCultureInfo), level);
        }

        public void logExceptions(Exception ex, bool showMessage, string function, string kRechnung)
        {
            if (showMessage)
            {
                MessageBox.Show(ex.Message, function);
            }
            insertLogBuch(userClass.mandID.ToString(), userClass.userID, function, userClass.kFirma, kRechnung, ex.Message, DateTime.Now.ToString(Common.Constants.DefaultCultureInfo), "10");
        }

        private static int ToInt(string value)
        {
            int result;
            return int.TryParse(value, out result) ? result : 0;
        }

        private static DateTime ToDate(string value)
        {
            DateTime result;
            if (DateTime.TryParse(value, Common.Constants.DefaultCultureInfo, DateTimeStyles.None, out result)
                || DateTime.TryParse(value, out result))
            {
                return result;
            }
            return DateTime.Now;
        }
    }
}
