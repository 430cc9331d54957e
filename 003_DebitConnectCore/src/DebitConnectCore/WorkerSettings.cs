/*
 * Edits the settings of the automatic run in one dialog: the login, interval and start mode held
 * by the worker object, the report mail, and per company the hand-over options kept in
 * belmefenWorker and belmefenSelectedPaymentWorker. Loading fills the option lists from the
 * mandant's ERP tables and binds the company box, and selecting a company loads its row. Switching
 * company first saves the company being left, so _kFirma names the company whose settings the
 * controls show. Command reads _kFirma for every @kFirma parameter. Saving writes the current
 * company, then the worker settings, then the mail row, and closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace DebitConnectCore
{
    /// <summary>
    /// The settings of the automatic run: the worker's login and interval (this machine), the
    /// report mail, and per company of the current mandant what the worker hands over
    /// (dbo.belmefenWorker) and for which payment methods (dbo.belmefenSelectedPaymentWorker).
    /// </summary>
    public partial class WorkerSettings : Form
    {
        private readonly db dbconn = new db();
        private readonly worker _worker = new worker();
        private string _kFirma;

        public WorkerSettings()
        {
            InitializeComponent();
        }

        private void WorkerSettings_Load(object sender, EventArgs e)
        {
            cbxAutoLogin.Checked = _worker.useAutoLogin;
            tbUser.Text = _worker.user;
            tbPasswort.Text = _worker.passwort;
            tbMandant.Text = _worker.mandant != "" ? _worker.mandant : userClass.mandName;
            // The "0" prefix turns an empty interval into "0" instead of a format error; "3"
            // becomes "03", which is 3. The result is clamped to the five entries 0..4, so "7"
            // selects entry 4.
            cbIntervall.SelectedIndex = Math.Max(0, Math.Min(4, Convert.ToInt32("0" + _worker.intervall)));
            cbxSofort.Checked = _worker.startNowOrIntervall == "0";
            // The mail settings read here are stored by btnSpeichern_Click as the belmefenWorker
            // row with kMandant 0 and kFirma 0.
            _worker.getIntervallEmail();
            cbxEmail.Checked = _worker.useIntervallEmail;
            tbEmail.Text = _worker.intervallEmail;

            FillCheckedList(clbZahlarten, "use " + userClass.mandDB + "; select kZahlungsart, cName from dbo.tZahlungsart order by cName");
            // Both customer-group lists get the same entries. Each is checked separately, for the
            // dunning and the collection hand-over.
            FillCheckedList(clbGruppenMahnung, "use " + userClass.mandDB + "; select kKundenGruppe, cName from dbo.tKundenGruppe order by cName");
            FillCheckedList(clbGruppenInkasso, "use " + userClass.mandDB + "; select kKundenGruppe, cName from dbo.tKundenGruppe order by cName");

            // DisplayMember and ValueMember are set before DataSource so SelectedValue is the
            // kFirma key. Assigning the data source selects the first company, which raises
            // cbFirma_SelectedIndexChanged and loads it.
            var firmen = dbconn.getSQLResults("use " + userClass.mandDB + "; select kFirma, cName from dbo.tFirma order by kFirma", false);
            cbFirma.DisplayMember = "cName";
            cbFirma.ValueMember = "kFirma";
            cbFirma.DataSource = firmen;
        }

        private void cbFirma_SelectedIndexChanged(object sender, EventArgs e)
        {
            // While binding is still in progress, SelectedValue can be null or the whole row
            // instead of the key. Those events are ignored so no row is loaded or saved under a
            // wrong key.
            if (cbFirma.SelectedValue == null || cbFirma.SelectedValue is DataRowView)
            {
                return;
            }
            if (_kFirma != null)
            {
                // This must run before _kFirma is overwritten, because SaveFirma writes under the
                // old key through Command.
                SaveFirma();
            }
            _kFirma = cbFirma.SelectedValue.ToString();
            LoadFirma();
        }

        private void LoadFirma()
        {
            var rows = Query(@"use eazybusiness;
                select ze, zeArt, zeBCC, zeRG, ma, ""in"", komplettAusgeliefert, useMinBetrag, mindestbetrag, MSkKundengruppe, INkKundengruppe
                from dbo.belmefenWorker where kMandant = @kMandant and kFirma = @kFirma");
            // With no stored row, text returns "" for every column, so the controls fall back to
            // their defaults: all boxes unchecked, zeArt index 0, 50 as the minimum amount, and no
            // groups or payment methods.
            var row = rows.Rows.Count > 0 ? rows.Rows[0] : null;
            Func<int, string> text = i => row == null || row[i] == DBNull.Value ? "" : row[i].ToString();
            cbxZe.Checked = text(0) == "1";
            // Stored zeArt 2 maps to index 1, and any other value to index 0. SaveFirma maps back:
            // index 1 gives 2, anything else gives 1.
            cbZeArt.SelectedIndex = text(1) == "2" ? 1 : 0;
            cbxZeBCC.Checked = text(2) == "1";
            cbxZeRG.Checked = text(3) == "1";
            cbxMa.Checked = text(4) == "1";
            cbxIn.Checked = text(5) == "1";
            cbxKomplett.Checked = text(6) == "1";
            cbxMinBetrag.Checked = text(7) == "1";
            // The stored amount is capped at the control's Maximum, because NumericUpDown.Value
            // rejects values above it.
            numMinBetrag.Value = row == null || row[8] == DBNull.Value ? 50 : Math.Min(Convert.ToDecimal(row[8]), numMinBetrag.Maximum);
            // The group columns hold comma-separated keys, as SaveFirma writes them. Check trims
            // each part, so "3, 5" checks groups 3 and 5.
            Check(clbGruppenMahnung, text(9).Split(','));
            Check(clbGruppenInkasso, text(10).Split(','));

            // Payment methods are one row per method, not a list column like the groups.
            var zahlarten = Query("use eazybusiness; select kZahlungsArt from dbo.belmefenSelectedPaymentWorker where kMandant = @kMandant and kFirma = @kFirma");
            Check(clbZahlarten, zahlarten.Rows.Cast<DataRow>().Select(r => r[0].ToString()));
        }

        private void SaveFirma()
        {
            var commands = new List<SqlCommand>();
            var command = Command(@"use eazybusiness;
                delete from dbo.belmefenWorker where kMandant = @kMandant and kFirma = @kFirma;
                insert into dbo.belmefenWorker
                    (kMandant, kFirma, ze, zeArt, zeBCC, zeRG, ma, ""in"", komplettAusgeliefert, useMinBetrag, mindestbetrag, MSkKundengruppe, INkKundengruppe)
                values
                    (@kMandant, @kFirma, @ze, @zeArt, @zeBCC, @zeRG, @ma, @in, @komplett, @useMinBetrag, @mindestbetrag, @gruppenMahnung, @gruppenInkasso);
                delete from dbo.belmefenSelectedPaymentWorker where kMandant = @kMandant and kFirma = @kFirma;");
            // One command replaces the company row by delete and insert and clears its payment
            // methods. The inserts below re-add the checked ones, and all of it goes through one
            // transaction call.
            command.Parameters.AddWithValue("@ze", cbxZe.Checked ? 1 : 0);
            command.Parameters.AddWithValue("@zeArt", cbZeArt.SelectedIndex == 1 ? 2 : 1);
            command.Parameters.AddWithValue("@zeBCC", cbxZeBCC.Checked ? 1 : 0);
            command.Parameters.AddWithValue("@zeRG", cbxZeRG.Checked ? 1 : 0);
            command.Parameters.AddWithValue("@ma", cbxMa.Checked ? 1 : 0);
            command.Parameters.AddWithValue("@in", cbxIn.Checked ? 1 : 0);
            command.Parameters.AddWithValue("@komplett", cbxKomplett.Checked ? 1 : 0);
            command.Parameters.AddWithValue("@useMinBetrag", cbxMinBetrag.Checked ? 1 : 0);
            command.Parameters.AddWithValue("@mindestbetrag", numMinBetrag.Value);
            command.Parameters.AddWithValue("@gruppenMahnung", string.Join(",", Checked(clbGruppenMahnung)));
            command.Parameters.AddWithValue("@gruppenInkasso", string.Join(",", Checked(clbGruppenInkasso)));
            commands.Add(command);
            foreach (var kZahlungsart in Checked(clbZahlarten))
            {
                command = Command("use eazybusiness; insert into dbo.belmefenSelectedPaymentWorker (kMandant, kFirma, kZahlungsArt) values (@kMandant, @kFirma, @kZahlungsArt)");
                command.Parameters.AddWithValue("@kZahlungsArt", Convert.ToInt32(kZahlungsart));
                commands.Add(command);
            }
            // A true result from insertCommandListTransaction is treated as failure, and the user
            // gets a message.
            if (dbconn.insertCommandListTransaction(commands, "WorkerSettings"))
            {
                MessageBox.Show("Die Einstellungen der Firma konnten nicht gespeichert werden.");
            }
        }

        private void btnSpeichern_Click(object sender, EventArgs e)
        {
            if (_kFirma != null)
            {
                SaveFirma();
            }
            _worker.useAutoLogin = cbxAutoLogin.Checked;
            _worker.user = tbUser.Text;
            _worker.passwort = tbPasswort.Text;
            _worker.mandant = tbMandant.Text;
            // The interval is stored as the list index, which the load step reads back and clamps
            // to 0..4.
            _worker.intervall = cbIntervall.SelectedIndex.ToString();
            _worker.startNowOrIntervall = cbxSofort.Checked ? "0" : "1";
            _worker.speichern();

            // The report mail is not per company: it lives in the belmefenWorker row keyed
            // kMandant 0, kFirma 0, and that row is replaced on each save.
            var command = new SqlCommand(@"use eazybusiness;
                delete from dbo.belmefenWorker where kMandant = 0 and kFirma = 0;
                insert into dbo.belmefenWorker (kMandant, kFirma, nIntervallEmail, cIntervallEmail) values (0, 0, @nIntervallEmail, @cIntervallEmail);");
            command.Parameters.AddWithValue("@nIntervallEmail", cbxEmail.Checked ? 1 : 0);
            command.Parameters.AddWithValue("@cIntervallEmail", tbEmail.Text);
            dbconn.insertCommandListTransaction(new List<SqlCommand> { command }, "WorkerSettings");
            Close();
        }

        private void btnAbbrechen_Click(object sender, EventArgs e)
        {
            Close();
        }

        private DataTable Query(string sql)
        {
            var table = new DataTable();
            // Command adds @kMandant and @kFirma to every query. Fill opens and closes the
            // connection itself.
            using (var connection = new SqlConnection(dbconn.stringbuilder()))
            using (var adapter = new SqlDataAdapter(Command(sql)))
            {
                adapter.SelectCommand.Connection = connection;
                adapter.Fill(table);
            }
            return table;
        }

        private SqlCommand Command(string sql)
        {
            var command = new SqlCommand(sql);
            command.Parameters.AddWithValue("@kMandant", userClass.mandID);
            // Convert.ToInt32 of a null string gives 0, so before any company is selected the key
            // is 0.
            command.Parameters.AddWithValue("@kFirma", Convert.ToInt32(_kFirma));
            return command;
        }

        private void FillCheckedList(CheckedListBox list, string sql)
        {
            list.Items.Clear();
            foreach (DataRow row in dbconn.getSQLResults(sql, false).Rows)
            {
                list.Items.Add(new Eintrag { Key = row[0].ToString(), Name = row[1].ToString() });
            }
        }

        private static void Check(CheckedListBox list, IEnumerable<string> keys)
        {
            var set = new HashSet<string>(keys.Select(k => k.Trim()));
            for (var i = 0; i < list.Items.Count; i++)
            {
                // Every item is set explicitly, so entries not in keys are unchecked. The same
                // lists are reused when switching company, which makes this necessary.
                list.SetItemChecked(i, set.Contains(((Eintrag)list.Items[i]).Key));
            }
        }

        private static IEnumerable<string> Checked(CheckedListBox list)
        {
            // ToList takes a copy of the checked keys at this moment.
            return list.CheckedItems.Cast<Eintrag>().Select(entry => entry.Key).ToList();
        }

        /// <summary>
        /// A list entry holding the database key next to its display name. ToString returns the
        /// name, which is what the CheckedListBox shows.
        /// </summary>
        private class Eintrag
        {
            public string Key;
            public string Name;

            public override string ToString()
            {
                return Name;
            }
        }
    }
}
