/*
 * Sends a free-text message about one case to the collection service's case worker and records it
 * in the log book once the service accepts it. The send button checks that the text is not blank,
 * then picks the company key: the invoice's own key, or the current user's key if the invoice has
 * none. It looks up that company's login in userClass.belmefenLoginData and calls
 * VOPservice.nachichtSB. Only a status of "OK" writes the log entry and closes the dialog with
 * DialogResult.OK. Any other status, or an exception, leaves the dialog open so the user can try
 * again.
 */
using System;
using System.Windows.Forms;
using DebitConnectCore;
using DebitConnectCore.ws;

namespace TELVORIX
{
    /// <summary>
    /// A message to the collection service's case worker about one handed-over invoice (the case
    /// wegen, its kRechnung), sent through the service.
    /// </summary>
    public partial class nachichtSB : Form
    {
        private readonly lvItemData data;
        /// <summary>
        /// Passed unchanged to the service, the log book and the exception log as the case
        /// reference.
        /// </summary>
        private readonly string wegen;

        public nachichtSB(lvItemData data, string wegen)
        {
            InitializeComponent();
            this.data = data;
            this.wegen = wegen;
            // Trim removes the stray space when a name part is empty, so an empty first name with
            // surname "Muster" shows "Muster" rather than " Muster".
            lblVorgang.Text = "Rechnung " + data.cRechnungsNr + "   " + (data.cVorname + " " + data.cName).Trim();
        }

        private void btnSenden_Click(object sender, EventArgs e)
        {
            // Whitespace-only input counts as empty, but the untrimmed text is what gets sent and
            // logged.
            if (tbNachricht.Text.Trim() == "")
            {
                MessageBox.Show("Bitte geben Sie eine Nachricht ein.", "Nachricht an den Sachbearbeiter", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            vopLoginClass login;
            var kFirma = string.IsNullOrEmpty(data.kFirma) ? userClass.kFirma : data.kFirma;
            // Having no login entry for the key means the company is not registered, so the method
            // stops before any service call.
            if (!userClass.belmefenLoginData.TryGetValue(kFirma, out login))
            {
                MessageBox.Show("Registrierung der Firma erforderlich", "Nicht registrierte Firma", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                var ret = new VOPservice().nachichtSB(login.user, login.authCode, MainForm.BsId, wegen, tbNachricht.Text);
                // The cursor is reset here and again in the catch block, so it is restored whether
                // or not the call throws.
                Cursor.Current = Cursors.Default;
                if (ret.status == "OK")
                {
                    // The log entry is written only after the service returns "OK", and the
                    // timestamp uses the shared culture so it is formatted the same everywhere.
                    Program.core.dbsettings.insertLogBuch(userClass.mandID.ToString(), userClass.userID, "Nachricht Sachbearbeiter", kFirma, wegen,
                        tbNachricht.Text, DateTime.Now.ToString(Common.Constants.DefaultCultureInfo), "0");
                    MessageBox.Show("Ihre Nachricht wurde an den Sachbearbeiter gesendet.", "Nachricht an den Sachbearbeiter", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // Setting OK tells the caller the message went out; the cancel button closes
                    // without setting it.
                    DialogResult = DialogResult.OK;
                    Close();
                }
                else
                {
                    MessageBox.Show("Die Nachricht konnte nicht gesendet werden: " + ret.statusmsg, "Nachricht an den Sachbearbeiter", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;
                Program.core.dbsettings.logExceptions(ex, false, "Nachricht Sachbearbeiter", wegen);
                MessageBox.Show("Die Nachricht konnte nicht gesendet werden, bitte versuchen Sie es später noch einmal.", "Nachricht an den Sachbearbeiter", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnAbbrechen_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
