using System;
using System.Data.SqlClient;

namespace DebitConnectCore
{
    /// <summary>
    /// The helpers the follow-up dialog (Wiedervorlage) uses: quoting a text for a T-SQL string
    /// literal and running a prepared command that returns the key of the row it wrote.
    /// </summary>
    public partial class db
    {
        /// <summary>
        /// Doubles single quotes so the value stays inside a T-SQL string literal; null becomes "".
        /// </summary>
        public string escape(string value)
        {
            return (value ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Runs the command on a new connection and returns the first column of its first row as a
        /// number (the key an OUTPUT clause gives back), 0 when it returns no row, -1 on an error.
        /// </summary>
        public int insertSQLReturnID(SqlCommand command)
        {
            try
            {
                using (var connection = new SqlConnection(stringbuilder()))
                {
                    command.Connection = connection;
                    connection.Open();
                    var value = command.ExecuteScalar();
                    return value == null || value == DBNull.Value ? 0 : Convert.ToInt32(value);
                }
            }
            catch (Exception ex)
            {
                logExceptions(ex, false, "insertSQLReturnID", "0");
                return -1;
            }
        }
    }
}
