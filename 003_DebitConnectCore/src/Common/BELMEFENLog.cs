/*
 * Inserts one row into vopLOG from string arguments. Every key and the level pass through Zahl, so
 * malformed input is stored as 0 instead of failing.
 */
using System;
using System.Data.SqlClient;

namespace Common
{
    /// <summary>
    /// Writes a row of the program's log (eazybusiness.dbo.vopLOG) on a connection the caller holds.
    /// </summary>
    public static class BELMEFENLog
    {
        public static void InsertLogBuch(SqlConnection connection, string kMandant, string kBenutzer, string action, string kFirma, string kRechnung, string text, DateTime datum, string level)
        {
            using (var command = new SqlCommand(@"
                insert into eazybusiness.dbo.vopLOG (kMandant, kBenutzer, cAction, kFirma, kRechnung, cData, dErstellt, nLoglevel)
                values (@kMandant, @kBenutzer, @cAction, @kFirma, @kRechnung, @cData, @dErstellt, @nLoglevel)", connection))
            {
                command.Parameters.AddWithValue("@kMandant", Zahl(kMandant));
                command.Parameters.AddWithValue("@kBenutzer", Zahl(kBenutzer));
                // A null action or text is stored as an empty string.
                command.Parameters.AddWithValue("@cAction", action ?? "");
                command.Parameters.AddWithValue("@kFirma", Zahl(kFirma));
                command.Parameters.AddWithValue("@kRechnung", Zahl(kRechnung));
                command.Parameters.AddWithValue("@cData", text ?? "");
                command.Parameters.AddWithValue("@dErstellt", datum);
                command.Parameters.AddWithValue("@nLoglevel", Zahl(level));
                // The caller owns the connection: a closed one is opened here and left open
                // afterwards, so several entries can share it.
                if (connection.State != System.Data.ConnectionState.Open)
                {
                    connection.Open();
                }
                command.ExecuteNonQuery();
            }
        }

        private static int Zahl(string value)
        {
            int result;
            // TryParse fails on null, empty or non-numeric text; for example, "12" gives 12, while
            // "abc" or null gives 0.
            return int.TryParse(value, out result) ? result : 0;
        }
    }
}
