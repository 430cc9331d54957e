using System;
using System.Windows.Forms;

namespace PriveRel
{
    /// <summary>
    /// Asks for the account and label with which the selected transactions are put aside as not
    /// booked in the ERP.
    /// </summary>
    public partial class skrForm : Form
    {
        public bool save;
        public string SKR = "";
        public string bezeichnung = "";

        public skrForm()
        {
            InitializeComponent();
        }

        private void btnSpeichern_Click(object sender, EventArgs e)
        {
            if (txtSKR.Text.Trim().Length == 0)
            {
                MessageBox.Show("Bitte ein Sachkonto angeben", "Sachkonto", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            SKR = txtSKR.Text.Trim();
            bezeichnung = txtBezeichnung.Text.Trim();
            save = true;
            Close();
        }

        private void btnAbbrechen_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
