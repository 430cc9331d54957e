/*
 * Runs one consumer credit check through the gateway's SCHUFA B2C call for a person entered in the
 * form, and shows the verdict. The check button validates the fields, normalises the birth date
 * and amount, calls getSCHUFAB2C with the login's user and auth code, and hands the answer to
 * ZeigeErgebnis. The follow-up button sends getSCHUFAnachb the follow-up ID that ZeigeErgebnis
 * stored from the last answer. Both paths log an exception and pass it to ZeigeFehler, which also
 * disables the follow-up button.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DebitConnectCore;

namespace TELVORIX._Bonitätsprüfung
{
    /// <summary>
    /// A single consumer credit check (SCHUFA B2C through the credit gateway) for a person typed
    /// in, under the company's login with the collection service.
    /// </summary>
    public partial class consumerCheckPlugin : Form
    {
        private readonly vopLoginClass login;
        /// <summary>
        /// Set by ZeigeErgebnis from each result it displays, with null stored as empty, and sent
        /// by the follow-up button.
        /// </summary>
        private string nachbehandlungID = "";

        public consumerCheckPlugin(vopLoginClass login)
        {
            InitializeComponent();
            this.login = login;
            // Preselects the first salutation, so one is chosen before the first check reads
            // cbAnrede.Text.
            cbAnrede.SelectedIndex = 0;
            lblFirma.Text = login.NameFirma;
        }

        private void btnPruefen_Click(object sender, EventArgs e)
        {
            // Fields holding only whitespace count as empty. Birth date, amount and country are
            // not required here.
            if (tbVorname.Text.Trim() == "" || tbNachname.Text.Trim() == "" || tbStrasse.Text.Trim() == "" || tbPLZ.Text.Trim() == "" || tbOrt.Text.Trim() == "")
            {
                MessageBox.Show("Bitte geben Sie Vorname, Nachname und Anschrift an.", "Bonitätsprüfung", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Birth dates typed the German way go to the gateway as yyyy-MM-dd.
            DateTime geburtstag;
            // A text that does not parse in the default culture is sent trimmed but otherwise as
            // typed, so the gateway decides what to do with it.
            var gebdatum = DateTime.TryParse(tbGeburtsdatum.Text, Common.Constants.DefaultCultureInfo, DateTimeStyles.None, out geburtstag)
                ? geburtstag.ToString("yyyy-MM-dd")
                : tbGeburtsdatum.Text.Trim();
            // "1" a man, "2" anyone else, as for the checks of the order list.
            var typeOfPerson = cbAnrede.Text == "Herr" ? "1" : "2";

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                var gateway = new gatewayAPI.VOPservice();
                // The amount's decimal comma becomes a point, so "12,50" is sent as "12.50". The
                // empty strings fill positional parameters that this check leaves unset.
                var ergebnis = gateway.getSCHUFAB2C(login.user, login.authCode, "0", "DebitConnect", tbVorname.Text.Trim(), tbNachname.Text.Trim(),
                    typeOfPerson, gebdatum, tbStrasse.Text.Trim(), tbPLZ.Text.Trim(), tbOrt.Text.Trim(), "", "", "", tbBetrag.Text.Trim().Replace(',', '.'),
                    "", "", "", "", "", tbLand.Text.Trim(), "", "", "");
                // Reset before the result is shown. The catch block resets the cursor again
                // because an exception skips this line.
                Cursor.Current = Cursors.Default;
                ZeigeErgebnis(ergebnis);
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;
                Program.core.dbsettings.logExceptions(ex, false, "Bonitätsprüfung", "0");
                ZeigeFehler("Die Bonitätsprüfung ist derzeit nicht erreichbar.");
            }
        }

        /// <summary>
        /// Fetches the result of a check that the gateway answers later (Nachbehandlung).
        /// </summary>
        private void btnNachbehandlung_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                var ergebnis = new gatewayAPI.VOPservice().getSCHUFAnachb(login.user, login.authCode, nachbehandlungID);
                Cursor.Current = Cursors.Default;
                // "wait" means the answer is not ready yet. Only the hint changes, so the earlier
                // result and its follow-up ID stay for another try.
                if (ergebnis.Error == "wait")
                {
                    lblHinweis.Text = "Das Ergebnis liegt noch nicht vor, bitte versuchen Sie es später noch einmal.";
                    return;
                }
                ZeigeErgebnis(ergebnis);
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;
                Program.core.dbsettings.logExceptions(ex, false, "Bonitätsprüfung", "0");
                ZeigeFehler("Die Bonitätsprüfung ist derzeit nicht erreichbar.");
            }
        }

        /// <summary>
        /// A non-null Error takes precedence over every other field. Only the value ":green" counts
        /// as sufficient credit; any other value, including null, shows red.
        /// </summary>
        private void ZeigeErgebnis(gatewayAPI.schufaArray ergebnis)
        {
            if (ergebnis.Error != null)
            {
                ZeigeFehler(ergebnis.Error);
                return;
            }

            var gruen = ergebnis.ergebnis == ":green";
            lblErgebnis.Text = gruen ? "Bonität in Ordnung" : "Bonität nicht ausreichend";
            lblErgebnis.ForeColor = gruen ? Color.Green : Color.Red;
            lblScore.Text = "Scorewert: " + ergebnis.Scorewert + "   Scorebereich: " + ergebnis.Scorebereich;
            // The ID is stored even when no follow-up is announced, but the button is enabled only
            // when nachbehandlung is exactly "Ja".
            nachbehandlungID = ergebnis.nachbehandlungID ?? "";
            var nachbehandlung = ergebnis.nachbehandlung == "Ja";
            btnNachbehandlung.Enabled = nachbehandlung;
            lblHinweis.Text = nachbehandlung ? "Das endgültige Ergebnis wird nachgereicht." : "";
        }

        /// <summary>
        /// Clears the verdict and score and disables the follow-up button, but leaves
        /// nachbehandlungID as the last result set it.
        /// </summary>
        private void ZeigeFehler(string text)
        {
            lblErgebnis.Text = "Keine Auskunft";
            lblErgebnis.ForeColor = Color.Red;
            lblScore.Text = "";
            lblHinweis.Text = text;
            btnNachbehandlung.Enabled = false;
        }

        private void btnSchliessen_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
