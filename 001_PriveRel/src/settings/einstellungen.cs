/*
 * The dialog loads the stored settings through felder.getSettings and shows them in check boxes,
 * the payment-method list and three grids: score weights, accounts and blacklist. On save it first
 * checks every grid row, then writes each value back as a plug-in value and reloads felder. The
 * table _zahlarten ties everything together: its row order is the item order of clbZahlarten and,
 * shifted by one for "(alle)", of cbZahlart. Saving maps the selected indexes back to kZahlungsart
 * through that table. A failed check switches to the tab concerned and returns before anything is
 * written.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace PriveRel.settings
{
    /// <summary>
    /// The settings dialog of the matching: import kind and matching options, the score weights,
    /// the accounts per booking type and the blacklist; saved as plug-in values.
    /// </summary>
    public partial class einstellungen : Form
    {
        /// <summary>
        /// Payment methods with cName and kZahlungsart, taken from ALFmain.Zahlarten or queried
        /// when that is null. Row i is item i of clbZahlarten and item i+1 of cbZahlart.
        /// </summary>
        private readonly DataTable _zahlarten;

        public einstellungen()
        {
            InitializeComponent();
            // The settings load first, so that felder, punkte and the blacklist are filled before
            // the controls and grids read them.
            felder.getSettings();

            _zahlarten = ALFmain.Zahlarten ?? pluginInfo.run.tool.getSQLResults("use " + pluginInfo.run.dbName + "; select cName, kZahlungsart from dbo.tZahlungsart");

            // Any stored value other than 1 shows as CSV import.
            cbImportArt.SelectedIndex = felder.importArt == 1 ? 1 : 0;
            chkAusgang.Checked = felder.ausgang > 0;
            // Clamped to the combo's four entries, so a stored 7 selects 3 and -1 selects 0
            // instead of an out-of-range index.
            cbBezahlt.SelectedIndex = Math.Max(0, Math.Min(3, felder.bezahltAbgleichen));
            chkArtikel.Checked = felder.artikelmatching > 0;
            chkMahngebuehr.Checked = felder.mahngebuehr > 0;
            chkMahnNegativ.Checked = felder.mahnKostenNegativbuchung;
            chkRundung.Checked = felder.rundungsdifferenz;
            chkTeilzahlung.Checked = felder.teilZahlungen;
            chkWorkflows.Checked = felder.workFlows > 0;
            chkPerformance.Checked = felder.performanceLog;
            txtGwUser.Text = pluginInfo.run.tool.getPluginValue("gwuser", "");
            txtGwPwd.Text = pluginInfo.run.tool.getPluginValue("gwpwd", "");

            // Stored per kMandant; an empty value means all payment methods.
            var workerZahlart = pluginInfo.run.tool.getPluginValue("Zahlart" + pluginInfo.run.kMandant, "");
            cbZahlart.Items.Add("(alle)");
            cbZahlart.SelectedIndex = 0;
            foreach (DataRow zahlart in _zahlarten.Rows)
            {
                cbZahlart.Items.Add(zahlart["cName"].ToString());
                // Compared as strings; if no row matches, "(alle)" stays selected.
                if (zahlart["kZahlungsart"].ToString() == workerZahlart)
                    cbZahlart.SelectedIndex = cbZahlart.Items.Count - 1;

                clbZahlarten.Items.Add(zahlart["cName"].ToString(),
                                       blacklist.checkBlackliste.Zahlarten.Contains(Convert.ToInt32(zahlart["kZahlungsart"])));
            }

            foreach (var punkt in punkte.values.alle())
            {
                dgvPunkte.Rows.Add(punkt.Key, punkt.Value.ToString());
            }

            foreach (var skr in felder.SachKontenRahmenListe)
            {
                dgvSKR.Rows.Add(skr.nType.ToString(), skr.kFirma.ToString(), skr.kZahlungsart.ToString(), skr.SKR);
            }

            foreach (var eintrag in blacklist.checkBlackliste.Eintraege)
            {
                dgvBlacklist.Rows.Add(eintrag.feld, eintrag.suchtext, eintrag.cSKR, eintrag.bezeichnung);
            }
        }

        private static string Zelle(DataGridViewRow row, int spalte)
        {
            var wert = row.Cells[spalte].Value;
            // A null cell becomes "". Tabs and line breaks become spaces because
            // SachKontenRahmen.schreiben separates fields by tabs and entries by newlines, and a
            // stray tab would shift fields when lesen reads them back.
            return wert == null ? "" : wert.ToString().Trim().Replace("\t", " ").Replace("\n", " ").Replace("\r", "");
        }

        /// <summary>
        /// Checks the tables and saves everything; a wrong number keeps the dialog open.
        /// </summary>
        private void btnSpeichern_Click(object sender, EventArgs e)
        {
            var werte = new Dictionary<string, string>();
            foreach (DataGridViewRow row in dgvPunkte.Rows)
            {
                if (row.IsNewRow)
                    continue;

                int wert;
                // A weight that is not a whole number stops the save. If a name appears twice, the
                // later row wins in werte.
                if (!int.TryParse(Zelle(row, 1), out wert))
                {
                    Fehler(tabPunkte, "Punkte für " + Zelle(row, 0) + " müssen eine ganze Zahl sein.");
                    return;
                }
                werte[Zelle(row, 0)] = wert.ToString();
            }

            var skrListe = new List<SachKontenRahmen>();
            foreach (DataGridViewRow row in dgvSKR.Rows)
            {
                if (row.IsNewRow)
                    continue;

                int nType, kFirma, kZahlungsart;
                // An empty payment-method cell counts as 0, so a row "0, 1, (empty), 1360" is
                // stored with kZahlungsart 0. The account must not be empty.
                if (!int.TryParse(Zelle(row, 0), out nType) || !int.TryParse(Zelle(row, 1), out kFirma) ||
                    !int.TryParse(Zelle(row, 2) == "" ? "0" : Zelle(row, 2), out kZahlungsart) || Zelle(row, 3) == "")
                {
                    Fehler(tabSKR, "Zeile " + (row.Index + 1) + ": Typ und Firma sind Zahlen, das Sachkonto darf nicht leer sein.");
                    return;
                }
                skrListe.Add(new SachKontenRahmen { nType = nType, kFirma = kFirma, kZahlungsart = kZahlungsart, SKR = Zelle(row, 3) });
            }

            var eintraege = new List<blacklist.blacklistEintrag>();
            foreach (DataGridViewRow row in dgvBlacklist.Rows)
            {
                if (row.IsNewRow)
                    continue;

                var feld = Zelle(row, 0);
                // && binds tighter than ||, so the row is rejected when the field is not one of
                // the three exact names or the search text is empty.
                if (feld != "Name" && feld != "IBAN" && feld != "Verwendungszweck" || Zelle(row, 1) == "")
                {
                    Fehler(tabBlacklist, "Zeile " + (row.Index + 1) + ": Feld ist Name, IBAN oder Verwendungszweck, der Suchtext darf nicht leer sein.");
                    return;
                }
                eintraege.Add(new blacklist.blacklistEintrag { feld = feld, suchtext = Zelle(row, 1), cSKR = Zelle(row, 2), bezeichnung = Zelle(row, 3) });
            }

            var gesperrt = new List<string>();
            for (var i = 0; i < clbZahlarten.Items.Count; i++)
            {
                // Item i maps to _zahlarten row i because the items were added in row order.
                if (clbZahlarten.GetItemChecked(i))
                    gesperrt.Add(_zahlarten.Rows[i]["kZahlungsart"].ToString());
            }

            var tool = pluginInfo.run.tool;
            tool.setPluginValue("importArt", cbImportArt.SelectedIndex.ToString());
            tool.setPluginValue("ausgang", chkAusgang.Checked ? "1" : "0");
            tool.setPluginValue("bezahltAbgleichen", cbBezahlt.SelectedIndex.ToString());
            tool.setPluginValue("artikelmatching", chkArtikel.Checked ? "1" : "0");
            tool.setPluginValue("mahngebuehr", chkMahngebuehr.Checked ? "1" : "0");
            tool.setPluginValue("mahnKostenNegativbuchung", chkMahnNegativ.Checked ? "1" : "0");
            tool.setPluginValue("rundungsdifferenz", chkRundung.Checked ? "1" : "0");
            tool.setPluginValue("teilZahlungen", chkTeilzahlung.Checked ? "1" : "0");
            tool.setPluginValue("workFlows", chkWorkflows.Checked ? "1" : "0");
            tool.setPluginValue("performanceLog", chkPerformance.Checked ? "1" : "0");
            tool.setPluginValue("gwuser", txtGwUser.Text.Trim());
            tool.setPluginValue("gwpwd", txtGwPwd.Text);
            // SelectedIndex minus one skips "(alle)"; index 0 stores an empty value.
            tool.setPluginValue("Zahlart" + pluginInfo.run.kMandant,
                                cbZahlart.SelectedIndex > 0 ? _zahlarten.Rows[cbZahlart.SelectedIndex - 1]["kZahlungsart"].ToString() : "");
            foreach (var wert in werte)
            {
                tool.setPluginValue(wert.Key, wert.Value);
            }
            tool.setPluginValue("SachKontenRahmen", SachKontenRahmen.schreiben(skrListe));
            // The new entries are assigned first so that eintraegeText builds the text from them.
            blacklist.checkBlackliste.Eintraege = eintraege;
            tool.setPluginValue("blacklist", blacklist.checkBlackliste.eintraegeText());
            tool.setPluginValue("blacklistZahlart", string.Join(",", gesperrt));

            // Reloaded so the static settings, weights and blacklist match what was just stored.
            felder.getSettings();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void Fehler(TabPage seite, string text)
        {
            // Shows the tab that holds the wrong row before the message appears.
            tabControl1.SelectedTab = seite;
            MessageBox.Show(text, "Einstellungen", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void btnAbbrechen_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
