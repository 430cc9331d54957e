using System;
using System.Windows.Forms;

namespace DebitConnectCore.texte
{
    /// <summary>
    /// A small window with one help text (texte.text).
    /// </summary>
    public partial class noticeForm : Form
    {
        public noticeForm(designVorlage vorlage)
        {
            InitializeComponent();
            Text = vorlage.titel;
            titel.Text = vorlage.titel;
            hinweis.Text = vorlage.text;
        }

        private void ok_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
