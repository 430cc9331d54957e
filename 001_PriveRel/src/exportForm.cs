/*
 * Shows a chosen bank account's transactions booked in a date range, each with what was reconciled
 * against it, first in a list view and then, on request, as a PDF table. A click on Anzeigen runs
 * Laden, which reads the transactions with their balances, then their reconciliation entries, then
 * the orders, invoices, credit notes and payment accounts those entries point to. From these it
 * builds the shared lists _zeilen and _salden. Zeigen and PdfSchreiben both render _zeilen through
 * Werte, so the screen and the PDF show the same cells. The PDF button is enabled only after a
 * load that produced lines, so PdfSchreiben works on the last loaded result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace PriveRel
{
    /// <summary>
    /// The export of a bank account's transactions in a period with what was booked from them
    /// (invoice, customer, discount, dunning fee, overpayment, credit notes, account) and the
    /// balance after each, on screen and as PDF. The accounts are those with balances in
    /// dbo.vopZASalden (nKontoIban, nKontoID).
    /// </summary>
    public partial class exportForm : Form
    {
        /// <summary>
        /// Its row order matches the combo box items because the constructor adds one item per row
        /// in order, so KontoID can index rows by SelectedIndex.
        /// </summary>
        private readonly DataTable _konten;
        /// <summary>
        /// Replaced by a new list on every Laden call, never appended to across loads.
        /// </summary>
        private List<pdfRow> _zeilen = new List<pdfRow>();
        /// <summary>
        /// Holds only transactions whose fSaldo is not null; Saldo() shows an empty cell for the
        /// others.
        /// </summary>
        private List<saldoResponse> _salden = new List<saldoResponse>();

        public exportForm(DataTable exportsaldo)
        {
            InitializeComponent();
            _konten = exportsaldo;
            foreach (DataRow konto in _konten.Rows)
            {
                cbKonto.Items.Add(konto["nKontoIban"].ToString());
            }
            // With an empty table nothing is selected, SelectedIndex stays -1 and
            // btnAnzeigen_Click returns before loading.
            if (cbKonto.Items.Count > 0)
            {
                cbKonto.SelectedIndex = 0;
            }
            // Default period runs from the first day of the previous month to today; on the 15th
            // of a month it starts on the 1st of the month before. AddMonths handles the step back
            // across a year boundary.
            dtpVon.Value = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(-1);
            dtpBis.Value = DateTime.Today;
        }

        private int KontoID
        {
            // Rows[-1] would throw, so callers must check that an account is selected first, as
            // btnAnzeigen_Click does.
            get { return Convert.ToInt32(_konten.Rows[cbKonto.SelectedIndex]["nKontoID"]); }
        }

        private void btnAnzeigen_Click(object sender, EventArgs e)
        {
            if (cbKonto.SelectedIndex < 0)
                return;

            // The exception is caught inside, so the cursor reset below runs after a failure as
            // well.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                Laden();
                Zeigen();
                // An empty period leaves the PDF button disabled.
                btnPdf.Enabled = _zeilen.Count > 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Die Umsätze konnten nicht geladen werden.\n" + ex.Message, "Export");
            }
            Cursor.Current = Cursors.Default;
        }

        private DataTable Lesen(string sql, int kontoID = 0, List<string> schluessel = null)
        {
            var table = new DataTable();
            using (var connection = new SqlConnection(pluginInfo.run.connectionString))
            using (var adapter = new SqlDataAdapter(sql, connection))
            {
                pluginInfo.tool.schluesselListe(adapter.SelectCommand, schluessel ?? new List<string>());
                adapter.SelectCommand.Parameters.AddWithValue("@kMandant", Convert.ToInt32(pluginInfo.run.kMandant));
                adapter.SelectCommand.Parameters.AddWithValue("@nKontoID", kontoID);
                // Date drops the time part the picker may carry, so the period starts at midnight.
                adapter.SelectCommand.Parameters.AddWithValue("@von", dtpVon.Value.Date);
                // The end bound is exclusive and one day later, so with "< @bis" the whole last
                // day counts: a bis date of the 10th gives midnight of the 11th.
                adapter.SelectCommand.Parameters.AddWithValue("@bis", dtpBis.Value.Date.AddDays(1));
                adapter.Fill(table);
            }
            return table;
        }

        /// <summary>
        /// One line per transaction and order booked (dunning fee, discount and overpayment join
        /// the line of the invoice amount; other parts get their own line), one per transaction
        /// put aside, and one per transaction not yet reconciled.
        /// </summary>
        private void Laden()
        {
            // Ordered by booking date, then kUmsatz; this order becomes the line order on screen
            // and in the PDF.
            var umsaetze = Lesen(@"
                use eazybusiness;

                select
                    u.kUmsatz, u.dBuchung, u.cVorname, u.cName, u.fWert, u.cVerwendungszweck, u.nNichtverbuchen,
                    u.cSKR, u.cExportText, u.dAbgleich, s.fSaldo
                from
                    dbo.vopZASalden as s
                    join dbo.vopZAUmsatz as u
                        on u.kUmsatz = s.kUmsatz
                where
                    s.kMandant = @kMandant
                    and s.nKontoID = @nKontoID
                    and u.dBuchung >= @von
                    and u.dBuchung < @bis
                order by
                    u.dBuchung, u.kUmsatz", KontoID);

            // Both lists are cleared before the early return, so a period without transactions
            // also removes lines from an earlier load.
            _zeilen = new List<pdfRow>();
            _salden = new List<saldoResponse>();
            if (umsaetze.Rows.Count == 0)
                return;

            // Keys are passed as strings because Lesen takes the key list as List<string>.
            var kUmsatz = umsaetze.Rows.Cast<DataRow>().Select(x => Convert.ToInt32(x["kUmsatz"]).ToString()).ToList();
            // Ordered by kBuchung, so within each transaction the entries keep their booking
            // order; the grouping below relies on this to decide which entry opens a line.
            var buchungen = Lesen("use eazybusiness; select kUmsatz, kBestellung, nType, kZahlung, betrag from dbo.vopZAbgleich where kMandant = @kMandant and kUmsatz in (@schluessel) order by kBuchung",
                                  schluessel: kUmsatz);

            // Only non-null, distinct order and payment ids are looked up, and each lookup is
            // skipped when its list is empty.
            var kAuftrag = buchungen.Rows.Cast<DataRow>().Where(x => x["kBestellung"] != DBNull.Value)
                                    .Select(x => Convert.ToInt32(x["kBestellung"]).ToString()).Distinct().ToList();
            var kZahlung = buchungen.Rows.Cast<DataRow>().Where(x => x["kZahlung"] != DBNull.Value)
                                    .Select(x => Convert.ToInt32(x["kZahlung"]).ToString()).Distinct().ToList();

            var auftraege = new Dictionary<int, DataRow>();
            var gutschriften = new Dictionary<string, List<gutschrift>>();
            var konten = new Dictionary<string, string>();
            if (kAuftrag.Count > 0)
            {
                // The invoice is the highest kRechnung among invoice positions tied to the order's
                // positions; left joins keep orders without a customer or an invoice, with DBNull
                // in those fields.
                foreach (DataRow row in Lesen("use " + pluginInfo.run.dbName + @";

                    select
                        auftrag.kAuftrag, auftrag.cAuftragsNr, dbo.tKunde.cKundenNr, rechnung.kRechnung, rechnung.cRechnungsNr,
                        rechnung.dErstellt, auftrageckdaten.fWertBrutto
                    from
                        Verkauf.vAuftrag as auftrag
                        join Verkauf.vAuftragEckdaten as auftrageckdaten
                            on auftrag.kAuftrag = auftrageckdaten.kAuftrag
                        left join dbo.tKunde
                            on isnull(auftrag.kKunde, 0) = dbo.tKunde.kKunde
                        left outer join Rechnung.tRechnung as rechnung
                            on rechnung.kRechnung = (
                                                         select
                                                             max(tRechnungPosition.kRechnung)
                                                         from
                                                             Rechnung.tRechnungPosition
                                                             join Verkauf.vAuftragPosition
                                                                 on vAuftragPosition.kAuftragPosition = tRechnungPosition.kAuftragPosition
                                                         where vAuftragPosition.kAuftrag = auftrag.kAuftrag
                                                    )
                    where
                        auftrag.kAuftrag in (@schluessel)", schluessel: kAuftrag).Rows)
                {
                    // Keyed by the order id, which Zeile looks up through kBestellung.
                    auftraege[Convert.ToInt32(row["kAuftrag"])] = row;
                }

                // Only orders that found an invoice take part in the credit note query.
                var kRechnung = auftraege.Values.Where(x => x["kRechnung"] != DBNull.Value)
                                         .Select(x => Convert.ToInt32(x["kRechnung"]).ToString()).ToList();
                if (kRechnung.Count > 0)
                {
                    foreach (DataRow row in Lesen("use " + pluginInfo.run.dbName + "; select kRechnung, cGutschriftNr, fPreis from dbo.tgutschrift where kRechnung in (@schluessel)",
                                                  schluessel: kRechnung).Rows)
                    {
                        // The string form of kRechnung is the key, matching the
                        // auftrag["kRechnung"].ToString() lookup in Zeile.
                        var schluessel = row["kRechnung"].ToString();
                        if (!gutschriften.ContainsKey(schluessel))
                            gutschriften[schluessel] = new List<gutschrift>();
                        // Several credit notes per invoice are collected; a null fPreis counts as
                        // 0.
                        gutschriften[schluessel].Add(new gutschrift
                        {
                            Number = row["cGutschriftNr"].ToString(),
                            value = row["fPreis"] == DBNull.Value ? 0 : Convert.ToDouble(row["fPreis"])
                        });
                    }
                }
            }
            if (kZahlung.Count > 0)
            {
                foreach (DataRow row in Lesen("use " + pluginInfo.run.dbName + "; select kZahlung, cSKRManuell from dbo.tZahlung where kZahlung in (@schluessel)",
                                              schluessel: kZahlung).Rows)
                {
                    // A null cSKRManuell becomes an empty string through ToString on DBNull.
                    konten[row["kZahlung"].ToString()] = row["cSKRManuell"].ToString();
                }
            }

            foreach (DataRow umsatz in umsaetze.Rows)
            {
                var turnoverId = umsatz["kUmsatz"].ToString();
                if (umsatz["fSaldo"] != DBNull.Value)
                {
                    _salden.Add(new saldoResponse { TurnoverId = Convert.ToInt32(umsatz["kUmsatz"]), saldovalue = Convert.ToDouble(umsatz["fSaldo"]) });
                }

                // Trim removes the joining space when first name or last name is empty.
                var name = (umsatz["cVorname"] + " " + umsatz["cName"]).Trim();
                // Each transaction scans all entries again to find its own.
                var eigene = buchungen.Rows.Cast<DataRow>().Where(x => x["kUmsatz"].ToString() == turnoverId).ToList();
                if (eigene.Count == 0)
                {
                    // Without entries, a transaction marked with nNichtverbuchen > 0 becomes type
                    // -1 and shows its export text and cSKR; otherwise it becomes type -2 with
                    // empty voucher and account. ArtText turns these codes into text.
                    var nichtVerbucht = umsatz["nNichtverbuchen"] != DBNull.Value && Convert.ToInt32(umsatz["nNichtverbuchen"]) > 0;
                    _zeilen.Add(new pdfRow
                    {
                        TurnoverId = turnoverId,
                        row = umsatz,
                        name = name,
                        value = Convert.ToDouble(umsatz["fWert"]),
                        typeBuchung = nichtVerbucht ? -1 : -2,
                        belegNr = nichtVerbucht ? umsatz["cExportText"].ToString() : "",
                        ChartOfAccounts = nichtVerbucht ? umsatz["cSKR"].ToString() : "",
                        konto = cbKonto.Text
                    });
                    continue;
                }

                // Entries are grouped per order; entries with a null kBestellung share the group
                // "". GroupBy keeps the order in which groups first appear.
                foreach (var gruppe in eigene.GroupBy(x => x["kBestellung"].ToString()))
                {
                    // The first line made in the group; dunning fee, discount and overpayment
                    // entries are added to it whenever it exists.
                    pdfRow hauptzeile = null;
                    foreach (var buchung in gruppe)
                    {
                        var nType = Convert.ToInt32(buchung["nType"]);
                        var betrag = buchung["betrag"] == DBNull.Value ? 0 : Convert.ToDouble(buchung["betrag"]);
                        var zeile = hauptzeile;
                        // A new line opens for each entry that is not a fee, discount or
                        // overpayment, and for one of those only when the group has no line yet.
                        // Entries [payment 100, Skonto 3, Mahnkosten 5] give one line: value 100,
                        // discount 3, fee 5. Entries [Skonto 3, payment 100] give two lines: the
                        // first with value 0 and discount 3, the second with value 100.
                        if (zeile == null || (nType != (int)ALFmain.BuchungsArt.Mahnkosten && nType != (int)ALFmain.BuchungsArt.Skonto && nType != (int)ALFmain.BuchungsArt.Ueberzahlung))
                        {
                            zeile = Zeile(umsatz, turnoverId, name, buchung, nType, auftraege, gutschriften, konten);
                            _zeilen.Add(zeile);
                            // Set once, so with two main entries later fees still go to the first
                            // line, not the latest.
                            if (hauptzeile == null)
                                hauptzeile = zeile;
                            // A main entry's amount becomes the line value; only fee-type entries
                            // fall through to the sums below.
                            if (nType != (int)ALFmain.BuchungsArt.Mahnkosten && nType != (int)ALFmain.BuchungsArt.Skonto && nType != (int)ALFmain.BuchungsArt.Ueberzahlung)
                            {
                                zeile.value = betrag;
                                continue;
                            }
                        }

                        // Amounts add up, so two discount entries in one group total in one cell;
                        // rowMahnkosten and rowUeberzahlung keep the last entry seen.
                        if (nType == (int)ALFmain.BuchungsArt.Mahnkosten)
                        {
                            zeile.mahnkosten += betrag;
                            zeile.rowMahnkosten = buchung;
                        }
                        else if (nType == (int)ALFmain.BuchungsArt.Skonto)
                            zeile.skontovalue += betrag;
                        else
                        {
                            zeile.ueberzahlung += betrag;
                            zeile.rowUeberzahlung = buchung;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the line from the order, invoice, credit notes and payment account; the value is
        /// left for Laden to set.
        /// </summary>
        private pdfRow Zeile(DataRow umsatz, string turnoverId, string name, DataRow buchung, int nType, Dictionary<int, DataRow> auftraege,
                             Dictionary<string, List<gutschrift>> gutschriften, Dictionary<string, string> konten)
        {
            var zeile = new pdfRow
            {
                TurnoverId = turnoverId,
                row = umsatz,
                name = name,
                typeBuchung = nType,
                konto = cbKonto.Text,
                kBestellung = buchung["kBestellung"] == DBNull.Value ? 0 : Convert.ToInt32(buchung["kBestellung"])
            };

            string skr;
            // A null kZahlung gives the key "", which is never in the dictionary, so the account
            // stays unset.
            if (konten.TryGetValue(buchung["kZahlung"].ToString(), out skr))
                zeile.ChartOfAccounts = skr;

            DataRow auftrag;
            // A null order id becomes 0, and the lookup then finds nothing unless an order with id
            // 0 was loaded.
            if (auftraege.TryGetValue(zeile.kBestellung, out auftrag))
            {
                zeile.kundenNr = auftrag["cKundenNr"].ToString();
                // The invoice number is shown when there is one, otherwise the order number.
                zeile.belegNr = auftrag["cRechnungsNr"] == DBNull.Value ? auftrag["cAuftragsNr"].ToString() : auftrag["cRechnungsNr"].ToString();
                zeile.belegValue = auftrag["fWertBrutto"] == DBNull.Value ? 0 : Convert.ToDouble(auftrag["fWertBrutto"]);
                // dErstellt comes from the invoice join, so orders without an invoice get no
                // voucher date or year.
                if (auftrag["dErstellt"] != DBNull.Value)
                {
                    var datum = Convert.ToDateTime(auftrag["dErstellt"]);
                    zeile.belegDatum = datum.ToShortDateString();
                    zeile.rechnungsJahr = datum.Year.ToString();
                }

                List<gutschrift> liste;
                // Several credit notes are shown as a comma-separated list of numbers with their
                // summed amount.
                if (gutschriften.TryGetValue(auftrag["kRechnung"].ToString(), out liste))
                {
                    zeile.gutschriftNr = string.Join(", ", liste.Select(x => x.Number));
                    zeile.gutschriftvalue = liste.Sum(x => x.value);
                }
            }
            return zeile;
        }

        /// <summary>
        /// Codes -1 and -2 are set only by Laden for unreconciled transactions; all other codes go
        /// to ALFlog.BuchungsArtText.
        /// </summary>
        private static string ArtText(int typeBuchung)
        {
            if (typeBuchung == -1)
                return "Nicht verbucht";
            if (typeBuchung == -2)
                return "Offen";
            return ALFlog.BuchungsArtText(typeBuchung);
        }

        private static string Zahl(double wert, bool leerBeiNull = true)
        {
            // Zero becomes an empty cell unless leerBeiNull is false; other values get two
            // decimals in the culture from Common.Constants.
            return leerBeiNull && wert == 0 ? "" : wert.ToString("N2", Common.Constants.DefaultCultureInfo);
        }

        private string Saldo(pdfRow zeile)
        {
            // Matches by comparing the int id as a string with the line's string id, with a linear
            // search per call.
            var saldo = _salden.Find(x => x.TurnoverId.ToString() == zeile.TurnoverId);
            return saldo == null ? "" : Zahl(saldo.saldovalue, false);
        }

        /// <summary>
        /// Order and count must match both the cells returned by Werte and the list view columns;
        /// PdfSchreiben aligns cells by index in this order.
        /// </summary>
        private static readonly string[] Spalten =
            { "Buchungstag", "Name", "Art", "Beleg", "Belegdatum", "Kunde", "Betrag", "Skonto", "Mahnkosten", "Überzahlung", "Gutschrift", "Sachkonto", "Saldo" };

        private string[] Werte(pdfRow zeile, string letzterUmsatz)
        {
            // The balance is written only on the first line of a transaction. This relies on a
            // transaction's lines being adjacent in _zeilen, which Laden ensures by appending them
            // transaction by transaction.
            var ersteZeile = zeile.TurnoverId != letzterUmsatz;
            return new[]
            {
                Convert.ToDateTime(zeile.row["dBuchung"]).ToShortDateString(),
                zeile.name,
                ArtText(zeile.typeBuchung),
                zeile.belegNr ?? "",
                zeile.belegDatum ?? "",
                zeile.kundenNr ?? "",
                Zahl(zeile.value, false),
                Zahl(zeile.skontovalue),
                Zahl(zeile.mahnkosten),
                Zahl(zeile.ueberzahlung),
                string.IsNullOrEmpty(zeile.gutschriftNr) ? "" : zeile.gutschriftNr + " " + Zahl(zeile.gutschriftvalue),
                zeile.ChartOfAccounts,
                ersteZeile ? Saldo(zeile) : ""
            };
        }

        private void Zeigen()
        {
            lvExport.Items.Clear();
            var letzter = "";
            foreach (var zeile in _zeilen)
            {
                var werte = Werte(zeile, letzter);
                // Cell 0 is the item text and the other twelve are sub-items, giving the 13
                // designer columns.
                var item = new ListViewItem(werte[0]);
                for (var i = 1; i < werte.Length; i++)
                    item.SubItems.Add(werte[i]);
                // Each item carries its pdfRow in Tag.
                item.Tag = zeile;
                lvExport.Items.Add(item);
                letzter = zeile.TurnoverId;
            }
            // Counts distinct transactions and all lines: three transactions with five lines give
            // "3 Umsätze, 5 Zeilen".
            lblAnzahl.Text = _zeilen.Select(x => x.TurnoverId).Distinct().Count() + " Umsätze, " + _zeilen.Count + " Zeilen";
        }

        private void btnPdf_Click(object sender, EventArgs e)
        {
            // The default name joins the IBAN shown and both dates in yyyyMMdd.
            using (var dialog = new SaveFileDialog
            {
                Filter = "PDF-Dateien (*.pdf)|*.pdf",
                FileName = "Umsaetze_" + cbKonto.Text + "_" + dtpVon.Value.ToString("yyyyMMdd") + "_" + dtpBis.Value.ToString("yyyyMMdd") + ".pdf"
            })
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;

                try
                {
                    PdfSchreiben(dialog.FileName);
                    MessageBox.Show("Die Datei wurde gespeichert:\n" + dialog.FileName, "Export");
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Die PDF-Datei konnte nicht geschrieben werden.\n" + ex.Message, "Export");
                }
            }
        }

        /// <summary>
        /// Writes the lines shown as a landscape A4 table, with the account and period as title
        /// and page numbers at the foot.
        /// </summary>
        public void PdfSchreiben(string datei)
        {
            using (var stream = new FileStream(datei, FileMode.Create))
            {
                // Landscape A4 with 30-point margins on three sides and 50 at the bottom.
                var document = new Document(PageSize.A4.Rotate(), 30, 30, 30, 50);
                var writer = PdfWriter.GetInstance(document, stream);
                writer.PageEvent = new HeaderFooter();
                document.Open();

                var titel = new Paragraph("Umsätze Konto " + cbKonto.Text + ", " + dtpVon.Value.ToShortDateString() + " bis " + dtpBis.Value.ToShortDateString(),
                                          new sizedFont(12));
                titel.SpacingAfter = 10;
                document.Add(titel);

                // HeaderRows = 1 makes iTextSharp repeat the heading row on every page.
                var tabelle = new PdfPTable(Spalten.Length) { WidthPercentage = 100, HeaderRows = 1 };
                // Thirteen relative widths, one per entry in Spalten; the name column gets the
                // most room.
                tabelle.SetWidths(new float[] { 7, 14, 9, 9, 7, 7, 7, 6, 6, 6, 9, 6, 7 });
                var kopf = new sizedFont(7);
                kopf.SetStyle(iTextSharp.text.Font.BOLD);
                foreach (var spalte in Spalten)
                {
                    tabelle.AddCell(new PdfPCell(new Phrase(spalte, kopf)) { BackgroundColor = new BaseColor(230, 230, 230) });
                }

                // Tracks the last transaction id, the same way Zeigen does, so the balance appears
                // only on each transaction's first row.
                var letzter = "";
                var text = new sizedFont();
                foreach (var zeile in _zeilen)
                {
                    var werte = Werte(zeile, letzter);
                    for (var i = 0; i < werte.Length; i++)
                    {
                        var zelle = new PdfPCell(new Phrase(werte[i], text));
                        // Right-aligns the amount columns from Betrag (index 6) on, except
                        // Gutschrift (10) and Sachkonto (11), which hold text.
                        if (i >= 6 && i != 10 && i != 11)
                            zelle.HorizontalAlignment = Element.ALIGN_RIGHT;
                        tabelle.AddCell(zelle);
                    }
                    letzter = zeile.TurnoverId;
                }

                document.Add(tabelle);
                // The document is closed inside the using block, before the file stream is
                // disposed.
                document.Close();
            }
        }

        private void btnSchliessen_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
