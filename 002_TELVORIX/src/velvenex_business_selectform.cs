using System;
using System.Windows.Forms;

namespace TELVORIX
{
    /// <summary>
    /// The gateway found several companies for a company check: the user picks the one meant
    /// (listView1, filled by velvenex_boniform; each item's Name is the entry's id). The chosen id
    /// goes to velvenex_boniform.request; "stop" when the user wants no check for this company.
    /// </summary>
    public partial class velvenex_business_selectform : Form
    {
        private bool _gewaehlt;

        public velvenex_business_selectform()
        {
            InitializeComponent();
        }

        private void Uebernehmen()
        {
            if (listView1.SelectedItems.Count == 0)
            {
                MessageBox.Show("Bitte wählen Sie einen Eintrag aus.", "Firmenauskunft", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            velvenex_boniform.request = listView1.SelectedItems[0].Name;
            _gewaehlt = true;
            Close();
        }

        private void btnUebernehmen_Click(object sender, EventArgs e)
        {
            Uebernehmen();
        }

        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            Uebernehmen();
        }

        private void btnKeine_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void velvenex_business_selectform_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!_gewaehlt)
            {
                velvenex_boniform.request = "stop";
            }
        }
    }
}
