using System;
using System.Data;
using System.Windows.Forms;

namespace TELVORIX._Forms
{
    /// <summary>
    /// Asks how the selected invoices are written off: verbuchen is true when the user writes them
    /// off; with zahlungSetzen the open amount is also booked in the ERP as a payment of the payment
    /// method kZahlungsart (NameZahlart, from the tenant's dbo.tZahlungsart), with the note hinweis
    /// and the account cSKR.
    /// </summary>
    public partial class ausbuchen : Form
    {
        public bool verbuchen;
        public bool zahlungSetzen;
        public string hinweis = "";
        public int kZahlungsart;
        public string NameZahlart = "";
        public string cSKR = "";

        public ausbuchen()
        {
            InitializeComponent();
        }

        private void ausbuchen_Load(object sender, EventArgs e)
        {
            cbZahlart.DisplayMember = "cName";
            cbZahlart.ValueMember = "kZahlungsart";
            cbZahlart.DataSource = Program.core.config.getZahlarten();
            SetEnabled();
        }

        private void SetEnabled()
        {
            cbZahlart.Enabled = cbxZahlung.Checked;
            tbHinweis.Enabled = cbxZahlung.Checked;
            tbSKR.Enabled = cbxZahlung.Checked;
        }

        private void cbxZahlung_CheckedChanged(object sender, EventArgs e)
        {
            SetEnabled();
        }

        private void btnAusbuchen_Click(object sender, EventArgs e)
        {
            var zahlart = cbZahlart.SelectedItem as DataRowView;
            if (cbxZahlung.Checked && zahlart == null)
            {
                MessageBox.Show("Bitte wählen Sie die Zahlungsart des Ausgleichs.", "Ausbuchen", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            zahlungSetzen = cbxZahlung.Checked;
            if (zahlungSetzen)
            {
                kZahlungsart = Convert.ToInt32(zahlart["kZahlungsart"]);
                NameZahlart = zahlart["cName"].ToString();
                hinweis = tbHinweis.Text.Trim();
                cSKR = tbSKR.Text.Trim();
            }
            verbuchen = true;
            Close();
        }

        private void btnAbbrechen_Click(object sender, EventArgs e)
        {
            verbuchen = false;
            Close();
        }
    }
}
