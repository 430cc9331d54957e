/*
 * Shows the Kennziffern fetched at gateway login in a list and hands back the one picked. The
 * button and a double-click both accept the selection, and the caller reads doBoni and kennziffer
 * once the dialog has closed.
 */
using System;
using System.Windows.Forms;

namespace TELVORIX
{
    /// <summary>
    /// Lets the user pick the Kennziffer (of boniLoginForm.kennziffern) a company check runs with.
    /// doBoni is true and kennziffer the choice when the user starts the check.
    /// </summary>
    public partial class kennziffern : Form
    {
        public bool doBoni;
        public gatewayAPI.kennziffer kennziffer;

        public kennziffern()
        {
            InitializeComponent();
        }

        private void kennziffern_Load(object sender, EventArgs e)
        {
            // boniLoginForm.kennziffern must be filled by a successful login before this form
            // loads. Items are added in array order, so a list index is also an array index.
            foreach (var k in boniLoginForm.kennziffern)
            {
                lbKennziffern.Items.Add(string.IsNullOrEmpty(k.bezeichnung) ? k.id : k.id + " - " + k.bezeichnung);
            }
            if (lbKennziffern.Items.Count > 0)
            {
                lbKennziffern.SelectedIndex = 0;
            }
        }

        private void Auswaehlen()
        {
            // With nothing selected, as when the list is empty, the dialog stays open.
            if (lbKennziffern.SelectedIndex < 0)
            {
                return;
            }
            kennziffer = boniLoginForm.kennziffern[lbKennziffern.SelectedIndex];
            doBoni = true;
            Close();
        }

        private void btnPruefen_Click(object sender, EventArgs e)
        {
            Auswaehlen();
        }

        private void lbKennziffern_DoubleClick(object sender, EventArgs e)
        {
            Auswaehlen();
        }

        private void btnAbbrechen_Click(object sender, EventArgs e)
        {
            doBoni = false;
            Close();
        }
    }
}
