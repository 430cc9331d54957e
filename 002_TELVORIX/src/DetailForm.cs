using System;
using System.Drawing;
using System.Windows.Forms;

namespace TELVORIX
{
    /// <summary>
    /// The case file of an invoice at the collection service: debtor, case worker, claim account,
    /// enforcement details and the case's history. The main window's worker fills the public
    /// controls (GetSchuldner, GetDetailVop, GetLea, GetVbDaten) before it is shown.
    /// </summary>
    public partial class DetailForm : Form
    {
        private readonly lvItemData data;

        /// <summary>
        /// The service's file number of the case.
        /// </summary>
        public string vopAktenzeichen = "";

        public DetailForm(lvItemData data)
        {
            InitializeComponent();
            this.data = data;

            // Blank placeholders: the history rows use image 0 for an entry with a document and
            // image 3 for the others.
            for (var i = 0; i < 4; i++)
            {
                imageList1.Images.Add(new Bitmap(16, 16));
            }

            lblRechnung.Text = "Rechnung " + data.cRechnungsNr + "   Kunde " + data.cKundenNr + "   " + (data.cVorname + " " + data.cName).Trim();
        }

        private void DetailForm_Load(object sender, EventArgs e)
        {
            Text = "Akteneinsicht Rechnung " + data.cRechnungsNr;
            lblAktenzeichen.Text = "Aktenzeichen: " + vopAktenzeichen;
        }

        /// <summary>
        /// The case worker's name opens the message to the case worker.
        /// </summary>
        private void nachichtsb_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var nachricht = new nachichtSB(data, data.kRechnung);
            nachricht.ShowDialog();
        }

        private void btnSchliessen_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
