/*
 * Collects server, mandant, user and password and keeps the server name in the registry key
 * "sqlServer". Changing the server reloads the mandant names from that server. Anmelden calls
 * Program.core.config.init and, on success, sets the MainForm flags before closing. Closing by any
 * other path leaves CanLogIn false, so FormClosed sets DoCloseProgram.
 */
using System;
using System.Windows.Forms;
using DebitConnectCore;

namespace TELVORIX
{
    /// <summary>
    /// The main program's login: the SQL Server and the ERP user of a mandant, optionally as a
    /// demo session. It sets MainForm.CanLogIn, or MainForm.DoCloseProgram when it is closed
    /// without a login.
    /// </summary>
    public partial class loginForm : Form
    {
        public loginForm()
        {
            InitializeComponent();
        }

        private void loginForm_Load(object sender, EventArgs e)
        {
            // Starting with false means a close without a successful login counts as a cancel,
            // even if an earlier login had set it.
            MainForm.CanLogIn = false;
            tbServer.Text = Core.getRegKey("sqlServer");
            LadeMandanten();
        }

        private void tbServer_Leave(object sender, EventArgs e)
        {
            // Only a changed server name is stored and triggers a new mandant query.
            if (tbServer.Text != Core.getRegKey("sqlServer"))
            {
                Core.setRegKey(tbServer.Text.Trim(), "sqlServer");
                LadeMandanten();
            }
        }

        private void LadeMandanten()
        {
            // The current mandant text survives the reload; the first entry (lowest kMandant) is
            // used only when the text was empty and the list is not.
            var text = cbMandant.Text;
            cbMandant.Items.Clear();
            foreach (System.Data.DataRow row in Program.core.dbsettings.getSQLResults("use eazybusiness; select cName from dbo.tMandant order by kMandant", false).Rows)
            {
                cbMandant.Items.Add(row[0].ToString());
            }
            cbMandant.Text = text != "" || cbMandant.Items.Count == 0 ? text : cbMandant.Items[0].ToString();
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            // The password is not trimmed, so spaces count as part of it.
            if (tbServer.Text.Trim() == "" || tbUser.Text.Trim() == "" || tbPasswort.Text == "" || cbMandant.Text.Trim() == "")
            {
                MessageBox.Show("Bitte füllen Sie alle Felder aus.", "Anmeldung");
                return;
            }
            Core.setRegKey(tbServer.Text.Trim(), "sqlServer");

            var result = Program.core.config.init(cbMandant.Text.Trim(), "", cbDemo.Checked ? 1 : 0, tbUser.Text.Trim(), tbPasswort.Text);
            if (result.isError)
            {
                MessageBox.Show(result.errMsg, "Anmeldung");
                return;
            }

            // The demo flag is taken from userClass after init, not from the checkbox.
            MainForm.IsDemoLogin = userClass.demoLogin;
            // CanLogIn must be true before Close, because FormClosed checks it.
            MainForm.CanLogIn = true;
            MainForm.DoCloseProgram = false;
            Close();
        }

        private void btnAbbrechen_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void loginForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (!MainForm.CanLogIn)
            {
                MainForm.DoCloseProgram = true;
            }
        }
    }
}
