/*
 * Shows all payments recorded for the order behind one invoice, together with the invoice amount
 * and the amount still open. The constructor does all the work on a single connection, which it
 * opens implicitly through two adapters. The first query lists the payments by date, reaching
 * tZahlung through the invoice's order key. The second reads the order's key figures from
 * vBestellungEckDaten. Afterwards the list and labels are filled from whatever was loaded. If a
 * query fails, the error is logged and the form still opens.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using DebitConnectCore;

namespace TELVORIX._Forms
{
    /// <summary>
    /// The payments the ERP holds (dbo.tZahlung) for the order behind an invoice, with the
    /// invoice's amount and what is still open.
    /// </summary>
    public partial class zahlungseingang : Form
    {
        private readonly db dbconn = new db();

        /// <summary>
        /// data must carry kRechnung as a string that converts to an int; cRechnungsNr, cVorname
        /// and cName are only used for display.
        /// </summary>
        public zahlungseingang(lvItemData data)
        {
            InitializeComponent();
            Text = "Zahlungseingänge Rechnung " + data.cRechnungsNr;
            var culture = Common.Constants.DefaultCultureInfo;
            var zahlungen = new DataTable();
            var eckdaten = new DataTable();
            try
            {
                using (var connection = new SqlConnection(dbconn.stringbuilder()))
                {
                    // The inner join means an invoice without payments returns no rows. The
                    // payment method name falls back to the payment's own cName, then to an empty
                    // string.
                    using (var adapter = new SqlDataAdapter("use " + userClass.mandDB + @";

                        select
                            dbo.tZahlung.dDatum,
                            dbo.tZahlung.fBetrag,
                            isnull(dbo.tZahlungsart.cName, isnull(dbo.tZahlung.cName, '')),
                            isnull(dbo.tZahlung.cHinweis, '')
                        from
                            dbo.trechnung
                            inner join dbo.tZahlung
                                on dbo.tZahlung.kBestellung = dbo.trechnung.tBestellung_kBestellung
                            left outer join dbo.tZahlungsart
                                on dbo.tZahlungsart.kZahlungsart = dbo.tZahlung.kZahlungsart
                        where
                            dbo.trechnung.kRechnung = @kRechnung
                        order by
                            dbo.tZahlung.dDatum", connection))
                    {
                        adapter.SelectCommand.Parameters.AddWithValue("@kRechnung", Convert.ToInt32(data.kRechnung));
                        adapter.Fill(zahlungen);
                    }
                    // Here the open amount subtracts payments, credit notes and vouchers of any
                    // date from the value. For a value of 100, 50 paid, 20 credited and 10 in
                    // vouchers, it shows 20 open.
                    using (var adapter = new SqlDataAdapter("use " + userClass.mandDB + @";

                        select
                            eckdaten.fWert,
                            eckdaten.fWert - eckdaten.fZahlung - eckdaten.fGutschrift - eckdaten.fGutschein
                        from
                            dbo.trechnung
                            inner join dbo.vBestellungEckDaten as eckdaten
                                on eckdaten.kBestellung = dbo.trechnung.tBestellung_kBestellung
                        where
                            dbo.trechnung.kRechnung = @kRechnung", connection))
                    {
                        adapter.SelectCommand.Parameters.AddWithValue("@kRechnung", Convert.ToInt32(data.kRechnung));
                        adapter.Fill(eckdaten);
                    }
                }
            }
            catch (Exception ex)
            {
                // The invoice key goes into the log entry. Tables filled before the failure are
                // still shown below.
                dbconn.logExceptions(ex, false, "Zahlungseingänge", data.kRechnung);
            }

            decimal summe = 0;
            foreach (DataRow row in zahlungen.Rows)
            {
                // A payment without an amount counts as 0, and one without a date shows an empty
                // date cell.
                var betrag = row[1] == DBNull.Value ? 0 : Convert.ToDecimal(row[1]);
                summe += betrag;
                var itm = new ListViewItem(row[0] == DBNull.Value ? "" : Convert.ToDateTime(row[0]).ToString("dd.MM.yyyy"));
                itm.SubItems.Add(betrag.ToString("N2", culture));
                itm.SubItems.Add(row[2].ToString());
                itm.SubItems.Add(row[3].ToString());
                lvZahlungen.Items.Add(itm);
            }

            // Trim removes the leading space when the first name is empty.
            lblRechnung.Text = "Rechnung " + data.cRechnungsNr + "   " + (data.cVorname + " " + data.cName).Trim();
            // Without a key-figure row, lblBetrag keeps its empty designer text.
            if (eckdaten.Rows.Count > 0)
            {
                lblBetrag.Text = "Rechnungsbetrag: " + Convert.ToDecimal(eckdaten.Rows[0][0]).ToString("N2", culture) + " €   offen: "
                    + Convert.ToDecimal(eckdaten.Rows[0][1]).ToString("N2", culture) + " €";
            }
            // The sum counts every listed payment, including negative amounts, so refunds reduce
            // it.
            lblSumme.Text = zahlungen.Rows.Count > 0
                ? "Summe der Zahlungen: " + summe.ToString("N2", culture) + " €"
                : "Zu dieser Rechnung sind keine Zahlungen erfasst.";
        }

        private void btnSchliessen_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
