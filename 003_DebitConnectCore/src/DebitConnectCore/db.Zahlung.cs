using System;
using System.Data.SqlClient;

namespace DebitConnectCore
{
    public partial class db
    {
        /// <summary>
        /// Books a payment of betrag on the invoice kRechnung of order kBestellung into the tenant's
        /// ERP (dbo.tZahlung), on the caller's connection inside the caller's transaction: text is
        /// the payment's note, cName the name of the payment method kZahlungsart, cSKR the account
        /// it is booked to (empty: the payment method's). Returns false when it could not be booked;
        /// the caller then rolls its transaction back. Nothing is logged here, because a log row
        /// written on another connection would wait for the caller's open transaction.
        /// </summary>
        public bool Zahlungbuchen(int kBestellung, double betrag, string text, SqlConnection connection, SqlTransaction transaction, int kZahlungsart, string cName, DateTime dDatum, string cSKR, int kRechnung)
        {
            try
            {
                using (var command = new SqlCommand(@"
                    use eazybusiness;

                    insert into " + userClass.mandDB + @".dbo.tZahlung
                        (kBestellung, kRechnung, cName, dDatum, fBetrag, kBenutzer, nAnzahlung, cHinweis, kZahlungsart, nKeinExport, cSKRManuell)
                    values
                        (@kBestellung, @kRechnung, @cName, @dDatum, @fBetrag, @kBenutzer, 0, @cHinweis, @kZahlungsart, 0, @cSKRManuell)", connection, transaction))
                {
                    command.Parameters.AddWithValue("@kBestellung", kBestellung);
                    command.Parameters.AddWithValue("@kRechnung", kRechnung);
                    command.Parameters.AddWithValue("@cName", (object)cName ?? DBNull.Value);
                    command.Parameters.AddWithValue("@dDatum", dDatum);
                    command.Parameters.AddWithValue("@fBetrag", Math.Round((decimal)betrag, 2));
                    command.Parameters.AddWithValue("@kBenutzer", ToInt(userClass.userID));
                    command.Parameters.AddWithValue("@cHinweis", text ?? "");
                    command.Parameters.AddWithValue("@kZahlungsart", kZahlungsart);
                    command.Parameters.AddWithValue("@cSKRManuell", string.IsNullOrEmpty(cSKR) ? (object)DBNull.Value : cSKR);
                    return command.ExecuteNonQuery() > 0;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
