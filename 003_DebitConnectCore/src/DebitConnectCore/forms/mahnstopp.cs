/*
 * Lets the user put a dunning stop (level 1) on one invoice or on its customer, or lift it (level
 * 0). The constructor calls LadeStatus, which reads both stop levels and their latest reset dates
 * in one query and shows them. Both action buttons go through Speichern, which passes the choice
 * to tools.setzeMahnstopp. On success it writes a logbook entry and closes with DialogResult.OK;
 * on failure the dialog stays open with an error message.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace DebitConnectCore.forms
{
    /// <summary>
    /// Sets or lifts the ERP's dunning stop of an invoice or of its customer, optionally lifted
    /// again on a given day (tools.setzeMahnstopp).
    /// </summary>
    public partial class mahnstopp : Form
    {
        private readonly db dbconn = new db();
        /// <summary>
        /// Invoice key as text; it must parse as an integer, since both LadeStatus and
        /// tools.setzeMahnstopp convert it with Convert.ToInt32.
        /// </summary>
        private readonly string kRechnung;
        private readonly string cRechnungsNr;

        public mahnstopp(string kRechnung, string cRechnungsNr)
        {
            InitializeComponent();
            this.kRechnung = kRechnung;
            this.cRechnungsNr = cRechnungsNr;
            lblRechnung.Text = "Rechnung " + cRechnungsNr;
            // The reset date defaults to two weeks from today and stays disabled until cbReset is
            // checked, which cbReset_CheckedChanged keeps in step.
            dtReset.Value = DateTime.Today.AddDays(14);
            dtReset.Enabled = false;
            LadeStatus();
        }

        /// <summary>
        /// Shows the dunning stops the invoice and its customer have now, and the day each is lifted.
        /// </summary>
        private void LadeStatus()
        {
            try
            {
                var status = new DataTable();
                // Columns 0 and 1 are the invoice's and the customer's stop levels, set to 0 when
                // null, including when the left join finds no customer. Columns 2 and 3 are the
                // latest reset dates stored under this invoice for nArt 1 (invoice) and 2
                // (customer), the codes setzeMahnstopp writes, or null when there is none.
                using (var connection = new SqlConnection(dbconn.stringbuilder()))
                using (var adapter = new SqlDataAdapter("use " + userClass.mandDB + @";

                    select
                        isnull(dbo.trechnung.nMahnstop, 0),
                        isnull(dbo.tkunde.nMahnstopp, 0),
                        (select max(dReset) from eazybusiness.dbo.vopResetMahnstopp
                            where kMandant = @kMandant and kRechnung = @kRechnung and nArt = 1),
                        (select max(dReset) from eazybusiness.dbo.vopResetMahnstopp
                            where kMandant = @kMandant and kRechnung = @kRechnung and nArt = 2)
                    from
                        dbo.trechnung
                        left outer join dbo.tkunde
                            on dbo.tkunde.kKunde = dbo.trechnung.tKunde_kKunde
                    where
                        dbo.trechnung.kRechnung = @kRechnung", connection))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@kRechnung", Convert.ToInt32(kRechnung));
                    adapter.SelectCommand.Parameters.AddWithValue("@kMandant", userClass.mandID);
                    adapter.Fill(status);
                }
                // No row means the key matches no invoice; disabling both buttons keeps Speichern
                // from running for it.
                if (status.Rows.Count == 0)
                {
                    lblStatusRechnung.Text = "Rechnung nicht gefunden";
                    lblStatusKunde.Text = "";
                    btnSetzen.Enabled = false;
                    btnAufheben.Enabled = false;
                    return;
                }
                var row = status.Rows[0];
                lblStatusRechnung.Text = "Rechnung: " + StatusText(row[0], row[2]);
                lblStatusKunde.Text = "Kunde: " + StatusText(row[1], row[3]);
            }
            catch (Exception ex)
            {
                // A read failure is logged under the invoice key, and the buttons stay enabled.
                dbconn.logExceptions(ex, false, "Mahnstopp", kRechnung);
                lblStatusRechnung.Text = "Der Mahnstopp konnte nicht gelesen werden";
                lblStatusKunde.Text = "";
            }
        }

        /// <summary>
        /// Level 0 or below gives "kein Mahnstopp" whatever the date. A positive level with reset
        /// DBNull gives "Mahnstopp aktiv"; with a date, the date is appended as dd.MM.yyyy.
        /// </summary>
        private static string StatusText(object stufe, object reset)
        {
            if (Convert.ToInt32(stufe) <= 0)
            {
                return "kein Mahnstopp";
            }
            return reset == DBNull.Value
                ? "Mahnstopp aktiv"
                : "Mahnstopp aktiv bis " + Convert.ToDateTime(reset).ToString("dd.MM.yyyy");
        }

        private void Speichern(int stufe)
        {
            var art = rbKunde.Checked ? tools.mahnstopp.kunde : tools.mahnstopp.auftrag;
            // A reset date is stored only when setting a stop; lifting (stufe 0) ignores the
            // checkbox.
            var mitReset = stufe > 0 && cbReset.Checked;
            if (new tools().setzeMahnstopp(art, stufe, mitReset, dtReset.Value.Date, kRechnung, cRechnungsNr))
            {
                // Example: customer chosen, stufe 1 and reset checked give "Mahnstopp gesetzt
                // (Kunde) bis " followed by the picked date.
                var text = (stufe > 0 ? "Mahnstopp gesetzt" : "Mahnstopp aufgehoben") + " (" + (art == tools.mahnstopp.kunde ? "Kunde" : "Rechnung") + ")"
                    + (mitReset ? " bis " + dtReset.Value.ToString("dd.MM.yyyy") : "");
                dbconn.insertLogBuchMandant("Mahnstopp", kRechnung, text, "0");
                // OK is set only after a successful write, so the caller can tell a change from a
                // cancel.
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                MessageBox.Show("Der Mahnstopp konnte nicht gespeichert werden.", "Mahnstopp", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnSetzen_Click(object sender, EventArgs e)
        {
            Speichern(1);
        }

        private void btnAufheben_Click(object sender, EventArgs e)
        {
            Speichern(0);
        }

        private void cbReset_CheckedChanged(object sender, EventArgs e)
        {
            dtReset.Enabled = cbReset.Checked;
        }

        private void btnAbbrechen_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
