/*
 * Logs the worker in to a mandant, either by itself from the saved settings or by the user's
 * entries. On load, the server comes from the registry and the user and mandant come from the
 * settings, then the mandant list is read from the database. Anmelden is the one login path for
 * the automatic login and the button. It checks the fields, saves the server, and calls
 * Program.core.config.init. Only when that init succeeds does it set MainWindow's static user,
 * password, mandant and LoggedIn fields.
 */
using System;
using System.Windows.Forms;
using DebitConnectCore;

namespace DebitConnectWorker
{
    /// <summary>
    /// The worker's login: the SQL Server and the ERP user of a mandant. With the automatic login
    /// of the settings it logs in by itself and shows only when that fails.
    /// </summary>
    public partial class loginForm : Form
    {
        /// <summary>
        /// Gives the user, mandant, password and auto-login flag, which are read only while
        /// loading.
        /// </summary>
        private readonly worker _settings;

        public loginForm(worker settings)
        {
            InitializeComponent();
            _settings = settings;
        }

        private void loginForm_Load(object sender, EventArgs e)
        {
            tbServer.Text = Core.getRegKey("sqlServer");
            tbUser.Text = _settings.user;
            cbMandant.Text = _settings.mandant;
            LadeMandanten();

            // Anmelden(false) shows no messages, so a failed automatic login just leaves the form
            // open for manual entry.
            if (_settings.useAutoLogin && _settings.user != "" && _settings.mandant != "")
            {
                tbPasswort.Text = _settings.passwort;
                if (Anmelden(false))
                {
                    // Closing inside Load would stop the dialog before it is shown.
                    BeginInvoke(new MethodInvoker(Close));
                }
            }
        }

        private void tbServer_Leave(object sender, EventArgs e)
        {
            // Only a changed server is saved and the mandant list reloaded.
            if (tbServer.Text != Core.getRegKey("sqlServer"))
            {
                Core.setRegKey(tbServer.Text.Trim(), "sqlServer");
                LadeMandanten();
            }
        }

        private void LadeMandanten()
        {
            var text = cbMandant.Text;
            cbMandant.Items.Clear();
            foreach (System.Data.DataRow row in new db().getSQLResults("use eazybusiness; select cName from dbo.tMandant order by kMandant", false).Rows)
            {
                cbMandant.Items.Add(row[0].ToString());
            }
            // A typed mandant is kept even if it is not listed; an empty one takes the first
            // entry, e.g. "" with ["A","B"] gives "A".
            cbMandant.Text = text != "" || cbMandant.Items.Count == 0 ? text : cbMandant.Items[0].ToString();
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            if (Anmelden(true))
            {
                Close();
            }
        }

        private bool Anmelden(bool meldungen)
        {
            // A password of only blanks counts as filled, since it is not trimmed like the other
            // fields.
            if (tbServer.Text.Trim() == "" || tbUser.Text.Trim() == "" || tbPasswort.Text == "" || cbMandant.Text.Trim() == "")
            {
                if (meldungen)
                {
                    MessageBox.Show("Bitte füllen Sie alle Felder aus.", "Anmeldung");
                }
                return false;
            }
            // Saved before init, so the server stays stored even when the login fails.
            Core.setRegKey(tbServer.Text.Trim(), "sqlServer");

            var result = Program.core.config.init(cbMandant.Text.Trim(), "", 0, tbUser.Text.Trim(), tbPasswort.Text);
            if (result.isError)
            {
                if (meldungen)
                {
                    MessageBox.Show(result.errMsg, "Anmeldung");
                }
                return false;
            }

            MainWindow.CurrentUser = tbUser.Text.Trim();
            MainWindow.CurrentPass = tbPasswort.Text;
            MainWindow.LoginMand = cbMandant.Text.Trim();
            MainWindow.LoggedIn = true;
            return true;
        }

        private void btnAbbrechen_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
