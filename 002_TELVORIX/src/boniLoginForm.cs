using System;
using System.Windows.Forms;
using DebitConnectCore;

namespace TELVORIX
{
    /// <summary>
    /// The login to the credit-check gateway before a credit check (art 1 private persons, 2
    /// companies). On success the login is in MainForm.GwLogin, GwUser and GwPasswd (the password as
    /// the gateway takes it, MD5), and the account's projects and Kennziffern are in Projects and
    /// kennziffern.
    /// </summary>
    public partial class boniLoginForm : Form
    {
        public static gatewayAPI.projectZeile[] Projects;
        public static gatewayAPI.kennziffer[] kennziffern;

        public boniLoginForm(int art)
        {
            InitializeComponent();
            Text = art == 2 ? "Anmeldung BoniGateway: Firmenauskunft" : "Anmeldung BoniGateway";
            MainForm.GwLogin = false;
        }

        private void btnAnmelden_Click(object sender, EventArgs e)
        {
            var user = tbUser.Text.Trim();
            if (user == "" || tbPasswort.Text == "")
            {
                lblFehler.Text = "Bitte geben Sie Benutzer und Passwort an.";
                return;
            }

            Cursor.Current = Cursors.WaitCursor;
            try
            {
                var gateway = new gatewayAPI.VOPservice();
                var passwort = Core.GetMD5Hash(tbPasswort.Text);
                if (!gateway.checkLogin(user, passwort))
                {
                    lblFehler.Text = "Benutzer oder Passwort ist falsch.";
                    return;
                }

                Projects = gateway.getProject(user, passwort, "0");
                kennziffern = gateway.getKennziffern(user, passwort);
                MainForm.GwUser = user;
                MainForm.GwPasswd = passwort;
                MainForm.GwLogin = true;
                Close();
            }
            catch (Exception ex)
            {
                lblFehler.Text = "Das BoniGateway ist derzeit nicht erreichbar. Bitte versuchen Sie es später noch einmal.";
                Program.core.dbsettings.logExceptions(ex, false, "BoniGateway Anmeldung", "0");
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void btnAbbrechen_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
