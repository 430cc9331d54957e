using System;
using System.Windows.Forms;
using DebitConnectCore.texte;

namespace DebitConnectCore.forms
{
    /// <summary>
    /// Shows a notice (a text of texte.text, e.g. the one on collection abroad) as a question; the
    /// answer is in the static returnValue (true: yes). With nurHinweis it is a plain notice with
    /// an OK button.
    /// </summary>
    public partial class hinweise : Form
    {
        public static bool returnValue;

        public hinweise(designVorlage vorlage) : this(vorlage, null, false)
        {
        }

        public hinweise(designVorlage vorlage, Form owner, bool nurHinweis)
        {
            InitializeComponent();
            returnValue = false;
            Owner = owner;
            Text = vorlage.titel;
            titel.Text = vorlage.titel;
            hinweis.Text = vorlage.text;
            btnJa.Text = nurHinweis ? "OK" : "Ja";
            btnNein.Visible = !nurHinweis;
        }

        private void btnJa_Click(object sender, EventArgs e)
        {
            returnValue = true;
            Close();
        }

        private void btnNein_Click(object sender, EventArgs e)
        {
            returnValue = false;
            Close();
        }
    }
}
