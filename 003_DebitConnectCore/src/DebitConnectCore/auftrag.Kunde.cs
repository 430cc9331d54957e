using System;
using System.Data.SqlClient;

namespace DebitConnectCore
{
    /// <summary>
    /// The customer of an invoice: how many invoices the customer has (all, open) and lifting the
    /// block that a dunning or collection case set on the customer.
    /// </summary>
    public partial class auftrag
    {
        /// <summary>
        /// The number of the customer's invoices in the tenant (cancelled ones left out).
        /// </summary>
        public string GetCountRechnungKunde(string kKunde)
        {
            return AnzahlRechnungen(kKunde, "");
        }

        /// <summary>
        /// The number of the customer's invoices that still have an open amount.
        /// </summary>
        public string GetCountOffeneRechnungKunde(string kKunde)
        {
            return AnzahlRechnungen(kKunde, @"
                    and round(eckdaten.fWert - eckdaten.fZahlung - eckdaten.fGutschrift - eckdaten.fGutschein, 2) > 0");
        }

        /// <summary>
        /// Lifts the customer block of the invoice's case (nSperre, the level it was set at); the
        /// number of rows changed, 0 when nothing was lifted.
        /// </summary>
        public int entsperreKunde(int kRechnung, int nSperre)
        {
            return new upload().EntsperreKunde(kRechnung, nSperre);
        }

        private string AnzahlRechnungen(string kKunde, string bedingung)
        {
            try
            {
                using (var connection = new SqlConnection(dbconn.stringbuilder()))
                using (var command = new SqlCommand("use " + userClass.mandDB + @";

                    select
                        count(*)
                    from
                        dbo.trechnung
                        inner join dbo.vBestellungEckDaten as eckdaten
                            on eckdaten.kBestellung = dbo.trechnung.tBestellung_kBestellung
                    where
                        dbo.trechnung.tKunde_kKunde = @kKunde
                        and isnull(dbo.trechnung.nStorno, 0) = 0" + bedingung, connection))
                {
                    command.Parameters.AddWithValue("@kKunde", ToInt(kKunde));
                    connection.Open();
                    return Convert.ToString(command.ExecuteScalar());
                }
            }
            catch (Exception ex)
            {
                dbconn.logExceptions(ex, false, "AnzahlRechnungenKunde", "0");
                return "0";
            }
        }
    }
}
