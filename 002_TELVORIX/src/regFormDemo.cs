using System;
using System.Windows.Forms;

namespace TELVORIX
{
    /// <summary>
    /// The registration menu item in the demo: a company cannot be registered from a demo
    /// session.
    /// </summary>
    public partial class regFormDemo : Form
    {
        public regFormDemo()
        {
            InitializeComponent();
        }

        private void ok_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
