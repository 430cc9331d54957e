using System;
using System.Windows.Forms;

namespace TELVORIX
{
    /// <summary>
    /// Tells that this version no longer works with the collection service and must be updated.
    /// </summary>
    public partial class UpdForm : Form
    {
        public UpdForm()
        {
            InitializeComponent();
            hinweis.Text = "Ihre Version " + debitConnect.DebitConnectVersion + " ist nicht mehr mit dem Dienst kompatibel.\r\nBitte installieren Sie die aktuelle Version von DebitConnect.";
        }

        /// <summary>
        /// Whether an update is required.
        /// </summary>
        public bool MustUpdate
        {
            get { return !debitConnect.isCompatible; }
        }

        private void ok_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
