/*
 * Shows the reminder-sending options preset from the debitConnect.ze* statics, offers the form
 * templates from dbo.vopFormularVorlage and writes the choices back only when the user sends.
 * SetEnabled ties the template box to the invoice checkbox and the CC field to the CC checkbox,
 * and runs again on each change of either.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DebitConnectCore;

namespace TELVORIX
{
    /// <summary>
    /// Asks how the selected payment reminders are sent: by e-mail or by post, with the invoice
    /// (printed with which form template) and with a copy to a CC address. The choice goes to
    /// debitConnect.ze*; debitConnect.zeVersenden is true only when the user sends.
    /// </summary>
    public partial class ZahlungserrinerungAuswahl : Form
    {
        public ZahlungserrinerungAuswahl()
        {
            InitializeComponent();
        }

        private void ZahlungserrinerungAuswahl_Load(object sender, EventArgs e)
        {
            // Cleared on load so that closing the window without either button also counts as not
            // sending.
            debitConnect.zeVersenden = false;

            // Stored value 2 (post) maps to index 1; any other value, including an unset 0, shows
            // index 0.
            cbVersandArt.SelectedIndex = debitConnect.zeVersandArt == 2 ? 1 : 0;
            cbxRechnung.Checked = debitConnect.zeRechnungVersenden;
            cbxCC.Checked = debitConnect.zeCCBenutzen;
            tbCC.Text = debitConnect.zeCCAdresse ?? "";
            vopEmailClass email;
            // The company's BCC address is proposed only when no CC address was kept from an
            // earlier run.
            if (tbCC.Text == "" && userClass.belmefenEmailData.TryGetValue(userClass.kFirma, out email))
            {
                tbCC.Text = email.cBCC;
            }

            // The form templates the invoice PDF can be printed with; the standard one is preset.
            var vorlagen = Program.core.dbsettings.getSQLResults("use eazybusiness; select kFormularVorlage, cName, nStandard from dbo.vopFormularVorlage order by cName", false);
            cbVorlage.DisplayMember = "cName";
            cbVorlage.ValueMember = "kFormularVorlage";
            cbVorlage.DataSource = vorlagen;
            foreach (DataRow vorlage in vorlagen.Rows)
            {
                // With no stored template the row whose nStandard is "1" is chosen, otherwise the
                // stored key; if several rows match, the last one wins.
                if (string.IsNullOrEmpty(debitConnect.zekFormularVorlage) ? vorlage[2].ToString() == "1" : vorlage[0].ToString() == debitConnect.zekFormularVorlage)
                {
                    cbVorlage.SelectedValue = vorlage[0];
                }
            }

            SetEnabled();
        }

        private void SetEnabled()
        {
            cbVorlage.Enabled = cbxRechnung.Checked;
            tbCC.Enabled = cbxCC.Checked;
        }

        private void cbxRechnung_CheckedChanged(object sender, EventArgs e)
        {
            SetEnabled();
        }

        private void cbxCC_CheckedChanged(object sender, EventArgs e)
        {
            SetEnabled();
        }

        private void btnSenden_Click(object sender, EventArgs e)
        {
            // A checked CC box with an empty or blank address blocks sending and leaves all
            // statics unchanged.
            if (cbxCC.Checked && tbCC.Text.Trim() == "")
            {
                MessageBox.Show("Bitte geben Sie die CC-Adresse an.", "CC-Adresse", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            debitConnect.zeVersandArt = cbVersandArt.SelectedIndex == 1 ? 2 : 1;
            debitConnect.zeRechnungVersenden = cbxRechnung.Checked;
            // The template key is "" when no invoice is attached or no template is selected.
            debitConnect.zekFormularVorlage = cbxRechnung.Checked && cbVorlage.SelectedValue != null ? cbVorlage.SelectedValue.ToString() : "";
            debitConnect.zeCCBenutzen = cbxCC.Checked;
            debitConnect.zeCCAdresse = tbCC.Text.Trim();
            debitConnect.zeVersenden = true;
            Close();
        }

        private void btnAbbrechen_Click(object sender, EventArgs e)
        {
            debitConnect.zeVersenden = false;
            Close();
        }
    }
}
