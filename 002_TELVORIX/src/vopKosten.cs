/*
 * Lets the user book or remove costs on the invoice named by the static kRechnung, which must be
 * set before the form is built. The constructor reads the invoice number and any stored amount.
 * Speichern rewrites the invoice's row in vopKosten and writes a log entry. The buttons close with
 * OK only after Speichern succeeds, so the caller reads kosten once the dialog has closed.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using DebitConnectCore;

namespace TELVORIX
{
    /// <summary>
    /// Books the dunning costs of one invoice (kRechnung) in eazybusiness.dbo.vopKosten, or removes
    /// them; the proposal lists show such invoices highlighted (kostenHighLight). kosten tells the
    /// caller afterwards whether the invoice has costs booked.
    /// </summary>
    public partial class vopKosten : Form
    {
        public static int kRechnung;
        public static bool kosten;

        private readonly db dbconn = new db();

        public vopKosten(MainForm.Actions action)
        {
            InitializeComponent();
            // MahnungVor gets the dunning-cost title and every other action the general one; the
            // title also heads the message boxes.
            Text = action == MainForm.Actions.MahnungVor ? "Mahnkosten buchen" : "Kosten buchen";
            // kosten is static, so it is cleared here; otherwise a previous invoice's result would
            // carry over when this one has no costs.
            kosten = false;
            try
            {
                // The invoice is read from the tenant database and the costs from eazybusiness;
                // the subquery yields NULL when this tenant has no cost row for the invoice.
                using (var connection = new SqlConnection(dbconn.stringbuilder()))
                using (var command = new SqlCommand("use " + userClass.mandDB + @";

                    select
                        dbo.trechnung.cRechnungsNr,
                        (select kosten from eazybusiness.dbo.vopKosten where kMandant = @kMandant and kRechnung = @kRechnung)
                    from
                        dbo.trechnung
                    where
                        dbo.trechnung.kRechnung = @kRechnung", connection))
                {
                    command.Parameters.AddWithValue("@kMandant", userClass.mandID);
                    command.Parameters.AddWithValue("@kRechnung", kRechnung);
                    connection.Open();
                    using (var reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            lblRechnung.Text = "Rechnung " + reader[0];
                            if (reader[1] != DBNull.Value)
                            {
                                kosten = true;
                                // The amount is clamped to the control's Maximum so that a larger
                                // stored amount doesn't throw; for example, a stored 250 with a
                                // Maximum of 100 shows 100.
                                numKosten.Value = Math.Min(numKosten.Maximum, Convert.ToDecimal(reader[1]));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure the label keeps its designer text, kosten stays false and the remove
                // button stays disabled.
                dbconn.logExceptions(ex, false, "Kosten buchen", kRechnung.ToString());
            }
            btnEntfernen.Enabled = kosten;
        }

        /// <summary>
        /// Writes the costs of the invoice (one row per invoice): an amount books them, null removes
        /// them.
        /// </summary>
        private bool Speichern(decimal? betrag)
        {
            try
            {
                // Deleting first and then inserting keeps at most one row per tenant and invoice;
                // without an amount only the delete runs, which removes the costs.
                using (var connection = new SqlConnection(dbconn.stringbuilder()))
                using (var command = new SqlCommand(@"
                    use eazybusiness;

                    delete from dbo.vopKosten where kMandant = @kMandant and kRechnung = @kRechnung;" + (betrag.HasValue ? @"

                    insert into dbo.vopKosten (kMandant, kRechnung, kosten) values (@kMandant, @kRechnung, @kosten);" : ""), connection))
                {
                    command.Parameters.AddWithValue("@kMandant", userClass.mandID);
                    command.Parameters.AddWithValue("@kRechnung", kRechnung);
                    command.Parameters.AddWithValue("@kosten", betrag ?? 0);
                    connection.Open();
                    command.ExecuteNonQuery();
                }
                // The amount is written with two decimals in the German culture; for example, 12.5
                // becomes "12,50 € gebucht".
                dbconn.insertLogBuchMandant("Kosten", kRechnung.ToString(),
                    betrag.HasValue ? "Kosten " + betrag.Value.ToString("N2", Common.Constants.DefaultCultureInfo) + " € gebucht" : "Kosten entfernt", "0");
                // This is reached only after the write succeeded, so kosten changes only when the
                // database changed.
                kosten = betrag.HasValue;
                return true;
            }
            catch (Exception ex)
            {
                dbconn.logExceptions(ex, false, "Kosten buchen", kRechnung.ToString());
                MessageBox.Show("Die Kosten konnten nicht gespeichert werden.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        private void btnBuchen_Click(object sender, EventArgs e)
        {
            // Zero or less is refused before anything is written.
            if (numKosten.Value <= 0)
            {
                MessageBox.Show("Bitte geben Sie die Kosten an.", Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (Speichern(numKosten.Value))
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void btnEntfernen_Click(object sender, EventArgs e)
        {
            // Null means removal, so Speichern runs only the delete.
            if (Speichern(null))
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void btnAbbrechen_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
