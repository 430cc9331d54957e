using System;
using System.Windows.Forms;

namespace TELVORIX
{
    /// <summary>
    /// The extended search of the main list: company, name, street, postcode and town. The values
    /// stay in the static fields until they are reset; search tells whether the dialog was
    /// closed with "Suchen".
    /// </summary>
    public partial class erwSuche : Form
    {
        public static string f_firma = "";
        public static string f_nachname = "";
        public static string f_vorname = "";
        public static string f_strasse = "";
        public static string f_plz = "";
        public static string f_ort = "";
        public static bool search;

        public erwSuche()
        {
            InitializeComponent();
        }

        private void erwSuche_Load(object sender, EventArgs e)
        {
            search = false;
            tbFirma.Text = f_firma;
            tbNachname.Text = f_nachname;
            tbVorname.Text = f_vorname;
            tbStrasse.Text = f_strasse;
            tbPlz.Text = f_plz;
            tbOrt.Text = f_ort;
        }

        private void btnSuchen_Click(object sender, EventArgs e)
        {
            f_firma = tbFirma.Text.Trim();
            f_nachname = tbNachname.Text.Trim();
            f_vorname = tbVorname.Text.Trim();
            f_strasse = tbStrasse.Text.Trim();
            f_plz = tbPlz.Text.Trim();
            f_ort = tbOrt.Text.Trim();
            search = true;
            Close();
        }

        private void btnAbbrechen_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
