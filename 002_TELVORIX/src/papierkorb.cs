using System;
using System.Windows.Forms;

namespace TELVORIX
{
    /// <summary>
    /// Asks whether the selected invoices of the list "from" go to the trash, and whether they
    /// leave all lists. The answer is in the static delete (moved) and deleteAll (from all lists);
    /// both are false until the user confirms. statusAfter is the state a restore gives back
    /// ("NULL": none, the invoice is proposed again).
    /// </summary>
    public partial class papierkorb : Form
    {
        public static bool delete;
        public static bool deleteAll;

        public papierkorb(string statusAfter, string from)
        {
            InitializeComponent();
            delete = false;
            deleteAll = false;

            lblListe.Text = "Liste: " + from;
            lblWiederherstellen.Text = statusAfter == "NULL"
                ? "Wiederhergestellte Rechnungen erscheinen wieder in der Vorschlagsliste."
                : "Wiederhergestellte Rechnungen erhalten wieder ihren bisherigen Status.";
        }

        private void btnVerschieben_Click(object sender, EventArgs e)
        {
            delete = true;
            deleteAll = cbxAlle.Checked;
            Close();
        }

        private void btnAbbrechen_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
