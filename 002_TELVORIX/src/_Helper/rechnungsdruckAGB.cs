using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace TELVORIX._Helper
{
    /// <summary>
    /// Before invoices go to the print service: shows how many are printed and the address of the
    /// print service's terms (url), which the user must accept. beauftragen is true when the user
    /// places the order.
    /// </summary>
    public partial class rechnungsdruckAGB : Form
    {
        public bool beauftragen;
        private readonly string _url;

        public rechnungsdruckAGB(string url, int anzahl)
        {
            InitializeComponent();
            _url = url;
            tbUrl.Text = url;
            lblAnzahl.Text = anzahl == 1
                ? "1 Rechnung wird vom Druckservice gedruckt und per Post versendet."
                : anzahl + " Rechnungen werden vom Druckservice gedruckt und per Post versendet.";
        }

        private void lnkOeffnen_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process.Start(_url);
            }
            catch (Exception)
            {
                Clipboard.SetText(_url);
                MessageBox.Show("Leider konnte ihr Browser nicht geöffnet werden. Der Link befindet sich in ihrer Zwischenablage");
            }
        }

        private void cbxAkzeptiert_CheckedChanged(object sender, EventArgs e)
        {
            btnBeauftragen.Enabled = cbxAkzeptiert.Checked;
        }

        private void btnBeauftragen_Click(object sender, EventArgs e)
        {
            beauftragen = true;
            Close();
        }

        private void btnAbbrechen_Click(object sender, EventArgs e)
        {
            beauftragen = false;
            Close();
        }
    }
}
