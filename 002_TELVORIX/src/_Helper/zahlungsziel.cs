/*
 * Changes the payment term of one invoice, stored as a number of days counted from the invoice
 * date. The constructor reads the invoice date and the current term (a null term counts as 0),
 * shows the old due date, and presets numTage within its range. Every change of numTage
 * recalculates the new due date from rechnungsDatum. Saving writes the days back, records the
 * change through insertLogBuchMandant, and closes the form with DialogResult.OK; if the save
 * fails, an error message is shown and the form stays open.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using DebitConnectCore;

namespace TELVORIX._Helper
{
    /// <summary>
    /// Changes the payment term of an invoice in the ERP (dbo.trechnung.nZahlungsziel, days from
    /// the invoice date), so the invoice falls due, and is proposed, on the new day.
    /// </summary>
    public partial class zahlungsziel : Form
    {
        private readonly db dbconn = new db();
        private readonly lvItemData data;
        /// <summary>
        /// Only the date part is kept, so due dates are whole days. If loading fails, it keeps its
        /// default value and saving is disabled.
        /// </summary>
        private DateTime rechnungsDatum;

        public zahlungsziel(lvItemData data)
        {
            InitializeComponent();
            this.data = data;
            lblRechnung.Text = "Rechnung " + data.cRechnungsNr + "   " + (data.cVorname + " " + data.cName).Trim();
            try
            {
                var rechnung = new DataTable();
                using (var connection = new SqlConnection(dbconn.stringbuilder()))
                using (var adapter = new SqlDataAdapter("use " + userClass.mandDB + "; select dErstellt, isnull(nZahlungsziel, 0) from dbo.trechnung where kRechnung = @kRechnung", connection))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@kRechnung", Convert.ToInt32(data.kRechnung));
                    adapter.Fill(rechnung);
                }
                // If the invoice does not exist, Rows[0] throws. The catch below then reports that
                // the invoice was not found.
                rechnungsDatum = Convert.ToDateTime(rechnung.Rows[0][0]).Date;
                var tage = Convert.ToInt32(rechnung.Rows[0][1]);
                lblDatum.Text = "Rechnungsdatum: " + rechnungsDatum.ToString("dd.MM.yyyy");
                lblBisher.Text = "Bisheriges Zahlungsziel: " + tage + " Tage, fällig am " + rechnungsDatum.AddDays(tage).ToString("dd.MM.yyyy");
                // The value is clamped because setting NumericUpDown.Value outside
                // Minimum..Maximum throws. With the designer's range of 0 to 365, a stored 400
                // becomes 365 and a stored -5 becomes 0.
                numTage.Value = Math.Max(numTage.Minimum, Math.Min(numTage.Maximum, tage));
                // Called directly because setting Value fires ValueChanged only when the value
                // actually changes, for example not when the term is 0.
                ZeigeFaelligkeit();
            }
            catch (Exception ex)
            {
                dbconn.logExceptions(ex, false, "Zahlungsziel", data.kRechnung);
                lblBisher.Text = "Die Rechnung wurde nicht gefunden.";
                btnSpeichern.Enabled = false;
            }
        }

        private void ZeigeFaelligkeit()
        {
            // Example: invoice date plus 14 days gives the due date two weeks after the invoice.
            lblNeu.Text = "fällig am " + rechnungsDatum.AddDays((int)numTage.Value).ToString("dd.MM.yyyy");
        }

        private void numTage_ValueChanged(object sender, EventArgs e)
        {
            ZeigeFaelligkeit();
        }

        private void btnSpeichern_Click(object sender, EventArgs e)
        {
            try
            {
                int geaendert;
                using (var connection = new SqlConnection(dbconn.stringbuilder()))
                using (var command = new SqlCommand("use " + userClass.mandDB + "; update dbo.trechnung set nZahlungsziel = @nZahlungsziel where kRechnung = @kRechnung", connection))
                {
                    command.Parameters.AddWithValue("@nZahlungsziel", (int)numTage.Value);
                    command.Parameters.AddWithValue("@kRechnung", Convert.ToInt32(data.kRechnung));
                    connection.Open();
                    // The affected row count distinguishes a missing invoice from a successful
                    // update.
                    geaendert = command.ExecuteNonQuery();
                }
                if (geaendert > 0)
                {
                    // The log entry is written only after at least one row was changed.
                    dbconn.insertLogBuchMandant("Zahlungsziel", data.kRechnung, "Zahlungsziel auf " + (int)numTage.Value + " Tage gesetzt", "0");
                    DialogResult = DialogResult.OK;
                    Close();
                    return;
                }
            }
            catch (Exception ex)
            {
                dbconn.logExceptions(ex, false, "Zahlungsziel", data.kRechnung);
            }
            // Reached both after an exception and when no row was updated.
            MessageBox.Show("Das Zahlungsziel konnte nicht gespeichert werden.", "Zahlungsziel", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void btnAbbrechen_Click(object sender, EventArgs e)
        {
            // btnAbbrechen is the CancelButton with DialogResult.Cancel, so the dialog reports
            // Cancel.
            Close();
        }
    }
}
