/*
 * Loads and saves the note text of one invoice in a dialog. The constructor reads any stored text
 * into the text box as the form opens. Saving first deletes the stored row for the same kMandant,
 * kFirma and kRechnung, then inserts a new one in the same batch only when the trimmed text is not
 * empty. Parameter supplies the three key values to both commands, so reading and saving address
 * the same row.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using DebitConnectCore;

namespace TELVORIX
{
    /// <summary>
    /// The note of one invoice (kRechnung) of the current company (eazybusiness.dbo.vopNotizen),
    /// which the lists show in their column "Notiz"; an empty note removes it.
    /// </summary>
    public partial class Notiz : Form
    {
        private readonly db dbconn = new db();
        private readonly int kRechnung;

        public Notiz(string kRechnung)
        {
            InitializeComponent();
            // kRechnung must be a numeric string; this conversion runs before the try block, so
            // bad input throws out of the constructor.
            this.kRechnung = Convert.ToInt32(kRechnung);
            try
            {
                using (var connection = new SqlConnection(dbconn.stringbuilder()))
                using (var command = new SqlCommand(@"
                    use eazybusiness;

                    select cText from dbo.vopNotizen where kMandant = @kMandant and kFirma = @kFirma and kRechnung = @kRechnung", connection))
                {
                    Parameter(command);
                    connection.Open();
                    // With no stored row, ExecuteScalar yields null and Convert.ToString turns it
                    // into an empty string.
                    tbNotiz.Text = Convert.ToString(command.ExecuteScalar());
                }
            }
            catch (Exception ex)
            {
                // A failed read is only logged, so the dialog opens with an empty box.
                dbconn.logExceptions(ex, false, "Notiz", kRechnung);
            }
        }

        private void Parameter(SqlCommand command)
        {
            command.Parameters.AddWithValue("@kMandant", userClass.mandID);
            command.Parameters.AddWithValue("@kFirma", Convert.ToInt32(userClass.kFirma));
            command.Parameters.AddWithValue("@kRechnung", kRechnung);
        }

        private void btnSpeichern_Click(object sender, EventArgs e)
        {
            try
            {
                // Whitespace-only text trims to empty, so saving it removes the note.
                var text = tbNotiz.Text.Trim();
                using (var connection = new SqlConnection(dbconn.stringbuilder()))
                using (var command = new SqlCommand(@"
                    use eazybusiness;

                    delete from dbo.vopNotizen where kMandant = @kMandant and kFirma = @kFirma and kRechnung = @kRechnung;" + (text != "" ? @"

                    insert into dbo.vopNotizen (kMandant, kFirma, kRechnung, cText) values (@kMandant, @kFirma, @kRechnung, @cText);" : ""), connection))
                {
                    Parameter(command);
                    // @cText is added even when the insert is left out.
                    command.Parameters.AddWithValue("@cText", text);
                    connection.Open();
                    command.ExecuteNonQuery();
                }
                // OK is set only after the write succeeds; on failure the dialog stays open with
                // the text kept.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                dbconn.logExceptions(ex, false, "Notiz", kRechnung.ToString());
                MessageBox.Show("Die Notiz konnte nicht gespeichert werden.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnAbbrechen_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
