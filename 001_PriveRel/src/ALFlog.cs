/*
 * Shows the matching log for one mandant over a date range, as one of two views in a shared
 * ListView: payments booked from bank transactions, or transactions marked as not to be booked.
 * The constructor sets a 30-day window and the first view, then fills the list once the form
 * loads; the Anzeigen button reloads it. Anzeigen clears the list and branches on the combo index
 * to VerbuchteZeigen or NichtVerbuchteZeigen. Both read through Lesen, which binds the mandant and
 * date bounds to every query. The booked view runs two further key lookups in the mandant's
 * database to turn order and payment keys into order numbers and accounts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace PriveRel
{
    /// <summary>
    /// The matching's protocol for a mandant: the payments booked from bank transactions
    /// (dbo.vopZAbgleich) and the transactions put aside as not booked in the ERP, by the day they
    /// were reconciled.
    /// </summary>
    public partial class ALFlog : Form
    {
        /// <summary>
        /// Kept as a string and converted in Lesen on each query, so a non-numeric key throws
        /// there; Anzeigen catches it and shows a message.
        /// </summary>
        private readonly string _kMandant;

        public ALFlog(string kMandant)
        {
            InitializeComponent();
            _kMandant = kMandant;
            // The default window is the last 30 days, today included.
            dtpVon.Value = DateTime.Today.AddDays(-30);
            dtpBis.Value = DateTime.Today;
            // This must be set before Load fires, because Anzeigen picks the view from
            // SelectedIndex.
            cbAnsicht.SelectedIndex = 0;
            Load += (s, e) => Anzeigen();
        }

        private void btnAnzeigen_Click(object sender, EventArgs e)
        {
            Anzeigen();
        }

        private void btnSchliessen_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Codes without a case are shown as their number, e.g. 12 gives "12".
        /// </summary>
        public static string BuchungsArtText(int nType)
        {
            switch (nType)
            {
                case 0: return "Zahlung";
                case 1: return "Mahnkosten";
                case 2: return "Skonto";
                case 3: return "Überzahlung";
                case 4: return "Rücklastkosten";
                case 5: return "Erstattung";
                case 6: return "Rücklastschrift / Mahnkosten negativ";
                case 7: return "Steuererstattung";
                case 8: return "Rundungsdifferenz";
                case 9: return "Vorschuss";
                default: return nType.ToString();
            }
        }

        /// <summary>
        /// 0 has no case, but NichtVerbuchteZeigen only reads rows with nNichtverbuchen &gt; 0.
        /// </summary>
        public static string NichtVerbuchtText(int nNichtverbuchen)
        {
            switch (nNichtverbuchen)
            {
                case 1: return "Nicht in Wawi verbucht";
                case 2: return "Bereits in Wawi bezahlt";
                case 3: return "Ausgeschlossen (Blacklist)";
                case 4: return "Gutschrift ausgezahlt";
                default: return nNichtverbuchen.ToString();
            }
        }

        private void Anzeigen()
        {
            // The catch below swallows errors, so the cursor reset and the count update at the end
            // still run after a failed load.
            Cursor.Current = Cursors.WaitCursor;
            lvLog.Items.Clear();
            try
            {
                if (cbAnsicht.SelectedIndex == 0)
                    VerbuchteZeigen();
                else
                    NichtVerbuchteZeigen();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Das Protokoll konnte nicht geladen werden.\n" + ex.Message, "Protokoll");
            }
            // The list was cleared first, so after a failure the count covers only the rows added
            // before the exception.
            lblAnzahl.Text = lvLog.Items.Count + " Einträge";
            Cursor.Current = Cursors.Default;
        }

        private DataTable Lesen(string sql, List<string> schluessel = null)
        {
            var table = new DataTable();
            using (var connection = new SqlConnection(pluginInfo.run.connectionString))
            using (var adapter = new SqlDataAdapter(sql, connection))
            {
                pluginInfo.tool.schluesselListe(adapter.SelectCommand, schluessel ?? new List<string>());
                adapter.SelectCommand.Parameters.AddWithValue("@kMandant", Convert.ToInt32(_kMandant));
                adapter.SelectCommand.Parameters.AddWithValue("@von", dtpVon.Value.Date);
                // The upper bound is midnight after the chosen day and the queries compare with <,
                // so the whole bis day is included. For example, bis = day D gives dAbgleich < D+1
                // 00:00.
                adapter.SelectCommand.Parameters.AddWithValue("@bis", dtpBis.Value.Date.AddDays(1));
                adapter.Fill(table);
            }
            return table;
        }

        private void VerbuchteZeigen()
        {
            // Both views share the columns, so indexes 5 to 7 are relabelled on every load.
            lvLog.Columns[5].Text = "Art";
            lvLog.Columns[6].Text = "Auftrag";
            lvLog.Columns[7].Text = "Sachkonto";

            var buchungen = Lesen(@"
                use eazybusiness;

                select
                    a.kBuchung, a.buchungsDate, a.buchungVName, u.fWert, a.betrag, a.nType, a.kBestellung, a.kZahlung,
                    u.cVerwendungszweck, u.dAbgleich
                from
                    dbo.vopZAbgleich as a
                    join dbo.vopZAUmsatz as u
                        on u.kUmsatz = a.kUmsatz
                where
                    a.kMandant = @kMandant
                    and u.dAbgleich >= @von
                    and u.dAbgleich < @bis
                order by
                    a.kBuchung desc");

            // Order numbers and accounts lie in the mandant's database.
            var auftraege = new Dictionary<string, string>();
            // Keys are stored as strings so that later lookups by row[...].ToString() can match
            // them.
            var konten = new Dictionary<string, string>();
            var kAuftrag = new List<string>();
            var kZahlung = new List<string>();
            foreach (DataRow row in buchungen.Rows)
            {
                if (row["kBestellung"] != DBNull.Value) kAuftrag.Add(Convert.ToInt32(row["kBestellung"]).ToString());
                if (row["kZahlung"] != DBNull.Value) kZahlung.Add(Convert.ToInt32(row["kZahlung"]).ToString());
            }
            // The lookup runs only when there are keys, so the IN list is never empty; duplicate
            // keys are harmless because the results are written by indexer.
            if (kAuftrag.Count > 0)
            {
                foreach (DataRow row in Lesen("use " + pluginInfo.run.dbName + "; select kAuftrag, cAuftragsNr from Verkauf.tAuftrag where kAuftrag in (@schluessel)", kAuftrag).Rows)
                    auftraege[row[0].ToString()] = row[1].ToString();
            }
            if (kZahlung.Count > 0)
            {
                foreach (DataRow row in Lesen("use " + pluginInfo.run.dbName + "; select kZahlung, cSKRManuell from dbo.tZahlung where kZahlung in (@schluessel)", kZahlung).Rows)
                    konten[row[0].ToString()] = row[1].ToString();
            }

            foreach (DataRow row in buchungen.Rows)
            {
                var eintrag = new zahlungLog
                {
                    kBuchung = row["kBuchung"].ToString(),
                    kZahlung = row["kZahlung"].ToString(),
                };
                string konto;
                // A null kZahlung turns into "" through ToString, finds no entry and shows an
                // empty account.
                eintrag.SKRkZahlung = konten.TryGetValue(eintrag.kZahlung, out konto) ? konto : "";
                string auftrag;

                var item = new ListViewItem(row["dAbgleich"] == DBNull.Value ? "" : Convert.ToDateTime(row["dAbgleich"]).ToString("g", Common.Constants.DefaultCultureInfo));
                item.SubItems.Add(row["buchungsDate"] == DBNull.Value ? "" : Convert.ToDateTime(row["buchungsDate"]).ToShortDateString());
                item.SubItems.Add(row["buchungVName"].ToString());
                item.SubItems.Add(Betrag(row["fWert"]));
                item.SubItems.Add(Betrag(row["betrag"]));
                item.SubItems.Add(BuchungsArtText(Convert.ToInt32(row["nType"])));
                // Falls back to the raw order key when no order number was found, and to "" when
                // kBestellung is null.
                item.SubItems.Add(auftraege.TryGetValue(row["kBestellung"].ToString(), out auftrag) ? auftrag : row["kBestellung"].ToString());
                item.SubItems.Add(eintrag.SKRkZahlung);
                item.SubItems.Add(row["cVerwendungszweck"].ToString());
                item.Tag = eintrag;
                lvLog.Items.Add(item);
            }
        }

        private void NichtVerbuchteZeigen()
        {
            // In this view column 4 ("Gebucht") stays empty, as added below.
            lvLog.Columns[5].Text = "Grund";
            lvLog.Columns[6].Text = "Bezeichnung";
            lvLog.Columns[7].Text = "Sachkonto";

            var umsaetze = Lesen(@"
                use eazybusiness;

                select
                    kUmsatz, dBuchung, cVorname, cName, fWert, nNichtverbuchen, cExportText, cSKR, cVerwendungszweck, dAbgleich
                from
                    dbo.vopZAUmsatz
                where
                    kMandant = @kMandant
                    and nNichtverbuchen > 0
                    and dAbgleich >= @von
                    and dAbgleich < @bis
                order by
                    dAbgleich desc");

            foreach (DataRow row in umsaetze.Rows)
            {
                // No DBNull check is needed here: rows with a null dAbgleich fail the >= @von
                // filter and never arrive.
                var item = new ListViewItem(Convert.ToDateTime(row["dAbgleich"]).ToString("g", Common.Constants.DefaultCultureInfo));
                item.SubItems.Add(row["dBuchung"] == DBNull.Value ? "" : Convert.ToDateTime(row["dBuchung"]).ToShortDateString());
                // Trim drops the joining space when one part is empty, e.g. "" + " " + "X" gives
                // "X".
                item.SubItems.Add((row["cVorname"] + " " + row["cName"]).Trim());
                item.SubItems.Add(Betrag(row["fWert"]));
                item.SubItems.Add("");
                item.SubItems.Add(NichtVerbuchtText(Convert.ToInt32(row["nNichtverbuchen"])));
                item.SubItems.Add(row["cExportText"].ToString());
                item.SubItems.Add(row["cSKR"].ToString());
                item.SubItems.Add(row["cVerwendungszweck"].ToString());
                lvLog.Items.Add(item);
            }
        }

        private static string Betrag(object wert)
        {
            // A null value gives ""; otherwise the amount shows two decimals with group
            // separators, formatted by Common.Constants.DefaultCultureInfo.
            return wert == DBNull.Value ? "" : Convert.ToDecimal(wert).ToString("N2", Common.Constants.DefaultCultureInfo);
        }
    }
}
