/*
 * Lists the invoices of the current company that were still open on a chosen key date, and can
 * save that list as a CSV file. btnAnzeigen_Click runs a single query. For each invoice, it takes
 * the invoice value and subtracts the payments and credit notes dated before the day after the key
 * date. It then fills lvPosten and the summary label, and enables the export only when rows came
 * back. btnCsv_Click writes no data of its own: it reads back the column headers and cell texts of
 * lvPosten, so a file holds exactly what the last display showed, with the same number formatting.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DebitConnectCore;

namespace TELVORIX._Forms
{
    /// <summary>
    /// The open items of the current company on a key date: every invoice written by then that,
    /// counting only the payments and credit notes up to that day, was not yet settled. The list
    /// can be saved as a CSV file.
    /// </summary>
    public partial class opStichtag : Form
    {
        /// <summary>
        /// Supplies the connection string for each query and the error logging used when a query
        /// fails.
        /// </summary>
        private readonly db dbconn = new db();

        public opStichtag()
        {
            InitializeComponent();
            // The key date starts at today; nothing is loaded until the user clicks the display
            // button.
            dtStichtag.Value = DateTime.Today;
        }

        private void btnAnzeigen_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // The list is cleared before the query, so a failed query leaves an empty list rather
            // than the previous result.
            lvPosten.Items.Clear();
            var posten = new DataTable();
            try
            {
                // The subquery builds one row per invoice that is not cancelled (nStorno null or
                // 0). Payments are matched by the invoice's order key, and credit notes by the
                // invoice key, each counted only when dated before @bis. The customer name joins
                // company, first name and last name, skipping missing parts. The outer filter
                // rounds the remainder to cents, so for a value of 100 with 60 paid and 39.996
                // credited, the remainder 0.004 becomes 0.00 and the invoice is not listed.
                using (var connection = new SqlConnection(dbconn.stringbuilder()))
                using (var adapter = new SqlDataAdapter("use " + userClass.mandDB + @";

                    select
                        op.cRechnungsNr,
                        op.dErstellt,
                        op.cKundenNr,
                        op.cName,
                        op.fWert,
                        op.fWert - op.fZahlung - op.fGutschrift as fOffen
                    from
                        (
                            select
                                dbo.trechnung.cRechnungsNr,
                                dbo.trechnung.dErstellt,
                                dbo.tkunde.cKundenNr,
                                ltrim(isnull(adresse.cFirma + ' ', '') + isnull(adresse.cVorname + ' ', '') + isnull(adresse.cName, '')) as cName,
                                eckdaten.fWert,
                                isnull((select sum(dbo.tZahlung.fBetrag) from dbo.tZahlung
                                    where dbo.tZahlung.kBestellung = dbo.trechnung.tBestellung_kBestellung
                                    and dbo.tZahlung.dDatum < @bis), 0) as fZahlung,
                                isnull((select sum(dbo.tgutschrift.fPreis) from dbo.tgutschrift
                                    where dbo.tgutschrift.kRechnung = dbo.trechnung.kRechnung
                                    and dbo.tgutschrift.dErstellt < @bis), 0) as fGutschrift
                            from
                                dbo.trechnung
                                inner join dbo.vBestellungEckDaten as eckdaten
                                    on eckdaten.kBestellung = dbo.trechnung.tBestellung_kBestellung
                                left outer join dbo.tkunde
                                    on dbo.tkunde.kKunde = dbo.trechnung.tKunde_kKunde
                                left outer join Verkauf.tAuftragAdresse as adresse
                                    on adresse.kAuftrag = dbo.trechnung.tBestellung_kBestellung
                                    and adresse.nTyp = 1
                            where
                                dbo.trechnung.kFirma = @kFirma
                                and isnull(dbo.trechnung.nStorno, 0) = 0
                                and dbo.trechnung.dErstellt < @bis
                        ) as op
                    where
                        round(op.fWert - op.fZahlung - op.fGutschrift, 2) > 0
                    order by
                        op.dErstellt", connection))
                {
                    // Everything dated on the key date itself still counts.
                    adapter.SelectCommand.Parameters.AddWithValue("@bis", dtStichtag.Value.Date.AddDays(1));
                    // kFirma is converted to int so the parameter is sent as a number.
                    adapter.SelectCommand.Parameters.AddWithValue("@kFirma", Convert.ToInt32(userClass.kFirma));
                    adapter.Fill(posten);
                }
            }
            catch (Exception ex)
            {
                // After logging, the method continues with the empty table, so the label reports 0
                // items and the CSV button is disabled.
                dbconn.logExceptions(ex, false, "Offene Posten zum Stichtag", "0");
            }

            var culture = Common.Constants.DefaultCultureInfo;
            decimal summe = 0;
            foreach (DataRow row in posten.Rows)
            {
                // Column 5 is fOffen. It is rounded to cents before it is added, so the total
                // equals the sum of the displayed amounts.
                var offen = Math.Round(Convert.ToDecimal(row[5]), 2);
                summe += offen;
                var itm = new ListViewItem(row[0].ToString());
                // The date format is fixed and does not depend on the culture, unlike the amounts
                // below.
                itm.SubItems.Add(Convert.ToDateTime(row[1]).ToString("dd.MM.yyyy"));
                itm.SubItems.Add(row[2].ToString());
                itm.SubItems.Add(row[3].ToString());
                itm.SubItems.Add(Convert.ToDecimal(row[4]).ToString("N2", culture));
                // These formatted texts are also what the CSV export writes, so the file carries
                // the culture's thousands and decimal separators.
                itm.SubItems.Add(offen.ToString("N2", culture));
                lvPosten.Items.Add(itm);
            }
            lblSumme.Text = posten.Rows.Count + " offene Posten am " + dtStichtag.Value.ToString("dd.MM.yyyy") + ", zusammen " + summe.ToString("N2", culture) + " €";
            // Export is possible only while the list holds at least one row.
            btnCsv.Enabled = posten.Rows.Count > 0;
            Cursor.Current = Cursors.Default;
        }

        private void btnCsv_Click(object sender, EventArgs e)
        {
            using (var dlg = new SaveFileDialog())
            {
                dlg.Filter = "CSV-Dateien (*.csv)|*.csv";
                dlg.Title = "Offene Posten als CSV speichern";
                // The proposed file name uses the date picker's value at the time the dialog
                // opens.
                dlg.FileName = "OffenePosten_" + dtStichtag.Value.ToString("yyyy-MM-dd") + ".csv";
                // A cancelled dialog or an empty name ends the export without writing anything.
                if (dlg.ShowDialog() != DialogResult.OK || dlg.FileName == "")
                {
                    return;
                }
                var csv = new StringBuilder();
                // The first line holds the column header texts, separated by semicolons. Every
                // line ends with CRLF.
                csv.Append(string.Join(";", lvPosten.Columns.Cast<ColumnHeader>().Select(c => c.Text))).Append("\r\n");
                foreach (ListViewItem itm in lvPosten.Items)
                {
                    csv.Append(string.Join(";", itm.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).Append("\r\n");
                }
                try
                {
                    // Encoding.UTF8 makes the file start with a UTF-8 byte order mark.
                    File.WriteAllText(dlg.FileName, csv.ToString(), Encoding.UTF8);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Die Datei konnte nicht gespeichert werden: " + ex.Message, "CSV-Export", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Returning here means a file that failed to save is never opened.
                    return;
                }
                // By this point the file is already saved, so a failure to open it is ignored.
                try
                {
                    // Opens the file with the program the system has for CSV files, where there is one.
                    Process.Start(dlg.FileName);
                }
                catch (Exception)
                {
                }
            }
        }

        private void btnSchliessen_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
