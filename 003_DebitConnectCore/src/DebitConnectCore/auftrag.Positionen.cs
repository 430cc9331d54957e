/*
 * Fetches the order positions behind one invoice from a mandant's ERP database and either shows
 * them in a read-only grid or saves them as a CSV file and opens it. GetAuftragPos runs the query
 * and handles the empty and failing cases, then passes the filled table to one of the two output
 * helpers. The invoice number taken from the first row titles the window or names the file.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace DebitConnectCore
{
    /// <summary>
    /// The positions of the order behind an invoice, shown as a table or written to a CSV file.
    /// </summary>
    public partial class auftrag
    {
        /// <summary>
        /// Reads the order positions of invoice kRechnung of company kFirma in mandant kMandant's
        /// database, with the customer's name from the order address of type nAdressTyp ("1" the
        /// invoice address). anzeigen shows them in a table (the query); otherwise they are written
        /// to a CSV file the user picks, which is then opened.
        /// </summary>
        public void GetAuftragPos(string kRechnung, string kFirma, string kMandant, string nAdressTyp, bool anzeigen)
        {
            var positionen = new DataTable();
            try
            {
                // The mandant's database name comes from eazybusiness.dbo.tMandant. A non-numeric
                // kMandant becomes 0, and an empty result falls back to the current mandant's
                // database.
                var mandDB = dbconn.getSingleSQLResult("use eazybusiness; select cDB from dbo.tMandant where kMandant = @kMandant", new SqlParameter("@kMandant", ToInt(kMandant)));
                if (mandDB == "")
                {
                    mandDB = userClass.mandDB;
                }

                // The name is placed in brackets with any ] doubled, so it is read as one quoted
                // identifier. Kunde joins company, first name and name, and a null part drops out
                // together with its trailing space. Brutto is quantity × net × (100 + VAT) / 100:
                // 2 × 10.00 at 19 gives 23.80. The address join is an outer join, so positions
                // still appear when the order has no address of that type.
                using (var connection = new SqlConnection(dbconn.stringbuilder()))
                using (var adapter = new SqlDataAdapter("use [" + mandDB.Replace("]", "]]") + @"];

                    select
                        dbo.trechnung.cRechnungsNr as Rechnung,
                        dbo.tbestellung.cBestellNr as Auftrag,
                        ltrim(isnull(adresse.cFirma + ' ', '') + isnull(adresse.cVorname + ' ', '') + isnull(adresse.cName, '')) as Kunde,
                        dbo.tbestellpos.cString as Position,
                        cast(round(dbo.tbestellpos.nAnzahl, 2) as decimal(18,2)) as Anzahl,
                        cast(round(dbo.tbestellpos.fVkNetto, 2) as decimal(18,2)) as Netto,
                        cast(round(dbo.tbestellpos.fMwSt, 2) as decimal(18,2)) as MwSt,
                        cast(round(dbo.tbestellpos.nAnzahl * dbo.tbestellpos.fVkNetto * (100 + dbo.tbestellpos.fMwSt) / 100, 2) as decimal(18,2)) as Brutto
                    from
                        dbo.trechnung
                        inner join dbo.tbestellung
                            on dbo.tbestellung.kBestellung = dbo.trechnung.tBestellung_kBestellung
                        inner join dbo.tbestellpos
                            on dbo.tbestellpos.tBestellung_kBestellung = dbo.tbestellung.kBestellung
                        left outer join Verkauf.tAuftragAdresse as adresse
                            on adresse.kAuftrag = dbo.tbestellung.kBestellung
                            and adresse.nTyp = @nTyp
                    where
                        dbo.trechnung.kRechnung = @kRechnung
                        and dbo.trechnung.kFirma = @kFirma
                    order by
                        dbo.tbestellpos.kBestellPos", connection))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@kRechnung", ToInt(kRechnung));
                    // The invoice must also belong to kFirma, so an invoice of another company
                    // gives no rows and leads to the message below.
                    adapter.SelectCommand.Parameters.AddWithValue("@kFirma", ToInt(kFirma));
                    adapter.SelectCommand.Parameters.AddWithValue("@nTyp", ToInt(nAdressTyp));
                    adapter.Fill(positionen);
                }
            }
            catch (Exception ex)
            {
                // On any database error, nothing is shown or written after logging.
                dbconn.logExceptions(ex, true, "Auftragspositionen", kRechnung);
                return;
            }

            if (positionen.Rows.Count == 0)
            {
                MessageBox.Show("Zu dieser Rechnung wurden keine Auftragspositionen gefunden.", "Auftragspositionen", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Every row belongs to the same invoice, so the first row's number stands for all of
            // them.
            var cRechnungsNr = positionen.Rows[0]["Rechnung"].ToString();
            if (anzeigen)
            {
                PositionenAnzeigen(positionen, cRechnungsNr);
            }
            else
            {
                PositionenAlsCsv(positionen, cRechnungsNr, kRechnung);
            }
        }

        private static void PositionenAnzeigen(DataTable positionen, string cRechnungsNr)
        {
            // Both the window and the grid are disposed once the modal dialog closes.
            using (var form = new Form())
            using (var grid = new DataGridView())
            {
                grid.Dock = DockStyle.Fill;
                grid.ReadOnly = true;
                grid.AllowUserToAddRows = false;
                grid.AllowUserToDeleteRows = false;
                grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                grid.RowHeadersVisible = false;
                grid.BackgroundColor = System.Drawing.SystemColors.Window;
                grid.DataSource = positionen;
                form.Text = "Auftragspositionen der Rechnung " + cRechnungsNr;
                form.StartPosition = FormStartPosition.CenterParent;
                form.ClientSize = new System.Drawing.Size(760, 300);
                form.Controls.Add(grid);
                form.ShowDialog();
            }
        }

        private void PositionenAlsCsv(DataTable positionen, string cRechnungsNr, string kRechnung)
        {
            using (var dlg = new SaveFileDialog())
            {
                dlg.Filter = "CSV-Dateien (*.csv)|*.csv";
                dlg.Title = "Auftragspositionen als CSV speichern";
                dlg.FileName = "Auftragspositionen_" + cRechnungsNr + ".csv";
                // A cancelled dialog or an empty name writes nothing.
                if (dlg.ShowDialog() != DialogResult.OK || dlg.FileName == "")
                {
                    return;
                }

                var csv = new StringBuilder();
                // Semicolon-separated with CRLF line ends. The header is the query's column names,
                // Rechnung;Auftrag;Kunde;Position;Anzahl;Netto;MwSt;Brutto.
                csv.Append(string.Join(";", positionen.Columns.Cast<DataColumn>().Select(c => c.ColumnName))).Append("\r\n");
                foreach (DataRow row in positionen.Rows)
                {
                    // Values are converted with Common.Constants.DefaultCultureInfo, so decimals
                    // and any dates follow that culture's format.
                    csv.Append(string.Join(";", row.ItemArray.Select(v => Convert.ToString(v, Common.Constants.DefaultCultureInfo)))).Append("\r\n");
                }
                try
                {
                    // Encoding.UTF8 writes a byte order mark at the start of the file. A write
                    // error is logged, and the file is then not opened.
                    File.WriteAllText(dlg.FileName, csv.ToString(), Encoding.UTF8);
                }
                catch (Exception ex)
                {
                    dbconn.logExceptions(ex, true, "Auftragspositionen CSV", kRechnung);
                    return;
                }
                // A failure to open the file is ignored, since the file is already saved.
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
    }
}
