using System;
using System.Windows.Forms;

namespace TELVORIX
{
    /// <summary>
    /// Chooses the safe payment method that the selected orders of the credit-check list get
    /// (debitConnect.sichZahlArt, its kZahlungsart; "" when cancelled) and whether the ERP's
    /// workflow "Auftrag geändert" runs for them (doWorkFlow).
    /// </summary>
    public partial class sichereZahlartWaehlen : Form
    {
        public bool doWorkFlow;

        public sichereZahlartWaehlen()
        {
            InitializeComponent();
            debitConnect.sichZahlArt = "";
            cbZahlart.DisplayMember = "cName";
            cbZahlart.ValueMember = "kZahlungsart";
            cbZahlart.DataSource = Program.core.config.getZahlarten();
        }

        private void btnUebernehmen_Click(object sender, EventArgs e)
        {
            if (cbZahlart.SelectedValue == null)
            {
                MessageBox.Show("Bitte wählen Sie eine Zahlart aus.", Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            debitConnect.sichZahlArt = cbZahlart.SelectedValue.ToString();
            doWorkFlow = cbxWorkflow.Checked;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnAbbrechen_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
