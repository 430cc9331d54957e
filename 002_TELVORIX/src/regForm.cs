/*
 * Loading fills the company list from the tenant database and preselects the user's current
 * company. ShowFirma then copies the selected row into the text boxes and turns registration off
 * for companies that already have a login. The register click checks the input and sends the
 * fields to the web service. A rejection is shown and logged, and the form stays open; an accepted
 * answer is written into vopfirma, logged, confirmed to the user, and the form closes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using DebitConnectCore;

namespace TELVORIX
{
    /// <summary>
    /// Registers a company of the mandant with the collection service: the company's data come from
    /// the tenant's dbo.tFirma (the user adds telephone and contact person), go through the
    /// service's registration, and the login the service answers with (auth code, intern IDs) is
    /// kept in the company's row of eazybusiness.dbo.vopfirma. The caller loads the logins again
    /// afterwards (config.generatevopLoginData).
    /// </summary>
    public partial class regForm : Form
    {
        /// <summary>
        /// The tenant database name selects where tFirma is read; the user ID and mandant number go
        /// into the log book and the vopfirma key.
        /// </summary>
        private readonly string _mandDb;
        private readonly string _userId;
        private readonly int _mandId;

        public regForm(string mandDb, string userId, int mandId)
        {
            InitializeComponent();
            _mandDb = mandDb;
            _userId = userId;
            _mandId = mandId;
        }

        private void regForm_Load(object sender, EventArgs e)
        {
            // Any "]" in the database name is doubled so the name stays inside the brackets of the
            // use statement.
            var firmen = Program.core.dbsettings.getSQLResults("use [" + _mandDb.Replace("]", "]]") + "]; select kFirma, cName, cStrasse, cPLZ, cOrt, cLand, cMail from dbo.tFirma order by kFirma", false);
            cbFirma.DisplayMember = "cName";
            cbFirma.ValueMember = "kFirma";
            cbFirma.DataSource = firmen;
            // Matches by the string form of kFirma against userClass.kFirma; if no row matches,
            // the selection the binding made stays in place.
            foreach (DataRow firma in firmen.Rows)
            {
                if (firma[0].ToString() == userClass.kFirma)
                {
                    cbFirma.SelectedValue = firma[0];
                }
            }
            // Called explicitly so the fields match the final selection, whichever events the
            // binding and preselection raised before.
            ShowFirma();
        }

        private void cbFirma_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowFirma();
        }

        private void ShowFirma()
        {
            var firma = cbFirma.SelectedItem as DataRowView;
            // An empty tFirma gives no selected item; the button is then disabled and the fields
            // keep their text.
            if (firma == null)
            {
                btnRegistrieren.Enabled = false;
                return;
            }

            tbName.Text = firma["cName"].ToString();
            tbStrasse.Text = firma["cStrasse"].ToString();
            tbPLZ.Text = firma["cPLZ"].ToString();
            tbOrt.Text = firma["cOrt"].ToString();
            tbLand.Text = firma["cLand"].ToString();
            tbMail.Text = firma["cMail"].ToString();

            // Registration counts as done when kFirma is a key of belmefenLoginData; for example,
            // with key "3" present, company 3 shows the notice and cannot be registered again.
            var registriert = userClass.belmefenLoginData.ContainsKey(firma["kFirma"].ToString());
            lblStatus.Text = registriert ? "Diese Firma ist bereits registriert." : "";
            btnRegistrieren.Enabled = !registriert;
        }

        private void btnRegistrieren_Click(object sender, EventArgs e)
        {
            var firma = cbFirma.SelectedItem as DataRowView;
            if (firma == null)
            {
                return;
            }
            // Only name and e-mail are required; every other field may be sent empty.
            if (tbName.Text.Trim() == "" || tbMail.Text.Trim() == "")
            {
                lblStatus.Text = "Bitte geben Sie mindestens den Namen und die E-Mail-Adresse der Firma an.";
                return;
            }

            // Kept as a string for the log entries and converted to int only for the SQL
            // parameter.
            var kFirma = firma["kFirma"].ToString();
            // The finally block restores the cursor on every path, including the early returns
            // inside try.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                var answer = new DebitConnectCore.ws.VOPservice().registerFirma(tbName.Text.Trim(), tbStrasse.Text.Trim(), tbPLZ.Text.Trim(),
                    tbOrt.Text.Trim(), tbLand.Text.Trim(), tbMail.Text.Trim(), tbTelefon.Text.Trim(), tbAnsprechpartner.Text.Trim());
                if (answer.status != "OK")
                {
                    lblStatus.Text = "Die Registrierung wurde abgelehnt: " + answer.statusmsg;
                    // A rejection is logged with "10" as the last argument, a success with "0".
                    Program.core.dbsettings.insertLogBuch(_mandId.ToString(), _userId, "Registrierung", kFirma, "0", "Registrierung abgelehnt: " + answer.statusmsg, DateTime.Now.ToString(Common.Constants.DefaultCultureInfo), "10");
                    return;
                }

                // Upsert keyed on mandant and company: an existing row keeps its other settings,
                // while a new row gets 0 for each of them; cBCC takes the entered e-mail.
                var command = new SqlCommand(@"
                    use eazybusiness;

                    if exists (select kFirma from dbo.vopfirma where kMandant = @kMandant and kFirma = @kFirma)
                        update dbo.vopfirma
                        set cNameFirma = @cNameFirma, cAuthCode = @cAuthCode, iInternID1 = @iInternID1,
                            iInternID2 = @iInternID2, iInternID3 = @iInternID3, cBCC = @cBCC
                        where kMandant = @kMandant and kFirma = @kFirma;
                    else
                        insert into dbo.vopfirma
                            (kMandant, kFirma, cNameFirma, cAuthCode, iInternID1, iInternID2, iInternID3, cBCC,
                             mahnSpeichern, clearLevel, sperreAb, Sperre, ueberAllInkasso, csafe_boniValue)
                        values
                            (@kMandant, @kFirma, @cNameFirma, @cAuthCode, @iInternID1, @iInternID2, @iInternID3, @cBCC,
                             0, 0, 0, 0, 0, 0);");
                command.Parameters.AddWithValue("@kMandant", _mandId);
                command.Parameters.AddWithValue("@kFirma", Convert.ToInt32(kFirma));
                command.Parameters.AddWithValue("@cNameFirma", tbName.Text.Trim());
                // Null values in the answer are stored as empty strings.
                command.Parameters.AddWithValue("@cAuthCode", answer.authCode ?? "");
                command.Parameters.AddWithValue("@iInternID1", answer.internID1 ?? "");
                command.Parameters.AddWithValue("@iInternID2", answer.internID2 ?? "");
                command.Parameters.AddWithValue("@iInternID3", answer.internID3 ?? "");
                command.Parameters.AddWithValue("@cBCC", tbMail.Text.Trim());
                // A true result is handled as a failed save, so the form stays open and shows the
                // message.
                if (Program.core.dbsettings.insertCommandListTransaction(new List<SqlCommand> { command }, "Registrierung"))
                {
                    lblStatus.Text = "Die Registrierung konnte nicht gespeichert werden.";
                    return;
                }

                Program.core.dbsettings.insertLogBuch(_mandId.ToString(), _userId, "Registrierung", kFirma, "0", "Firma " + tbName.Text.Trim() + " registriert", DateTime.Now.ToString(Common.Constants.DefaultCultureInfo), "0");
                MessageBox.Show("Die Firma " + tbName.Text.Trim() + " wurde registriert.", "Registrierung", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
            }
            catch (Exception ex)
            {
                // Service and database errors both end here, and the text always reports the
                // service as unreachable.
                lblStatus.Text = "Der Inkassodienst ist derzeit nicht erreichbar. Bitte versuchen Sie es später noch einmal.";
                Program.core.dbsettings.logExceptions(ex, false, "Registrierung", "0");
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
