using System;
using System.Windows.Forms;

namespace PriveRel
{
    /// <summary>
    /// The wait window while orders load, the search runs or payments are booked; the search
    /// style shows the number of orders and a button that stops the search.
    /// </summary>
    public partial class splashScreen : Form
    {
        public splashScreen(string text, bool searchStyle, int anzOrders)
        {
            InitializeComponent();
            lblText.Text = text;
            lblOrders.Text = anzOrders > 0 ? anzOrders + " Bestellungen" : "";
            btnStop.Visible = searchStyle;
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            ALFmain.StopAktion = true;
            btnStop.Enabled = false;
            lblText.Text = "Suche wird beendet ...";
        }
    }
}
