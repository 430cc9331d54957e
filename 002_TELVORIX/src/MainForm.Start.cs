using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DebitConnectCore;
using DebitConnectCore.ws;
using texte = DebitConnectCore.texte;

namespace TELVORIX
{
    /// <summary>
    /// The window's start: login, the company's session and tree, and the state the views share
    /// (taken over from the older mainForm.StartAktionen.cs where it stood there).
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// Marks a log entry of the detail view that has no document.
        /// </summary>
        private const int NOIMAGE = 999;

        public static string UserId;

        // The credit gateway's login, set by boniLoginForm for one run of the credit check.
        public static bool GwLogin;
        public static string GwUser;
        public static string GwPasswd;

        // The company's login at the collection service (GetBelmefenIds).
        private string InternId1 = "";
        private string InternId2 = "";
        private string AuthCode = "";

        private bool _fixNoticeShowed;
        private string _sqlOrderBack = StandartSqlSort;
        private string SqlOrderRichtung = "asc";
        private mainUploadFormDLL _uploadForm;

        // Filter, columns and sort of the shown list.
        private string SqlFilter = "1 = 1";
        private string Datesqlfilter = "";
        private List<sqlSorter> _sqlOrder = new List<sqlSorter>();
        private List<string> _columns = new List<string>();
        private string _firstColumn = "";
        private List<object> _mainViewobj = new List<object>();
        private int _colRgnr = 9999;
        private int _colOffen = 9999;
        private int _colBetrag = 9999;
        private int _noticeIndex;
        private bool _comeFromTreeView;
        private List<ExPandLvData> _zusammengelegteAkten = new List<ExPandLvData>();
        private Dictionary<string, velvenex_auskunftClass> _auskuenfte = new Dictionary<string, velvenex_auskunftClass>();

        // The case file and the statistics, loaded on _mOWorker while detailSplash shows.
        private string SplashAction = "";
        private string DetailName = "";
        private bool HasDetailError;
        private DetailForm _detailForm;
        private detailSplash _detailSplash;
        private statistikForm _stat;
        private string wegen = "";

        private velvenex_boniform _autoBoni;
        private vopKosten _vopKostenBuchen;

        private Timer _exportTimer;

        public MainForm()
        {
            InitializeComponent();
            MessageOfTheDay = new TELVORIX._Klassen.MessageOfTheDay();
        }

        /// <summary>
        /// The payment method chosen in the filter as a condition on the order ("1=1": all).
        /// </summary>
        private string WhereZahlart
        {
            get
            {
                if (fzahlart.SelectedValue == null || fzahlart.SelectedValue is DataRowView || fzahlart.SelectedValue.ToString() == "0")
                {
                    return "1=1";
                }
                return "dbo.tbestellung.kZahlungsArt = " + Convert.ToInt32(fzahlart.SelectedValue);
            }
        }

        private string StringBuilder()
        {
            return Program.core.dbsettings.stringbuilder();
        }

        /// <summary>
        /// Order matters: login is checked first, the close request is handled next, and only then
        /// is the normal or demo content built. Both the normal and the demo block can run, since
        /// IsDemoLogin is tested separately from CanLogIn.
        /// </summary>
        private void EnableAll()
        {

            debitConnect.neustart = false;
            Action = Actions.Empty;
            debitConnect.checkOnlineStatus();
            treeView1.ExpandAll();
            // The login dialog is modal; CanLogIn and DoCloseProgram are static flags it is
            // expected to set before it returns.
            if (!CanLogIn)
            {
                tableLayoutPanel1.Visible = false;
                loginForm lf = new loginForm();
                lf.ShowDialog();
            }
            //====Schliessen prüfen======
            if (DoCloseProgram == true)
            {
                // CloseDebitConnect may show the login again; if the user logs in there, execution
                // falls through to the normal start below.
                CloseDebitConnect();
            }
            //====Normaler Programmablauf===
            if (CanLogIn == true)
            {
                enableContent();
                // Index 0 requires at least one entry in CompanySelectionDropDown; an empty combo
                // box throws here.
                CompanySelectionDropDown.SelectedIndex = 0;
                Program.core.config.getZahlarten();
                this.Text = "DebitConnect - Version " + debitConnect.getVersionShortText() + " - " + DebitConnectCore.userClass.mandName + " ( " + DebitConnectCore.userClass.userName + " )" + debitConnect.poweredby;
                this.tableLayoutPanel1.Visible = true;

                // Plugins, the background worker, the export timer, version statistics and the
                // update check run only for a real login.
                if (IsDemoLogin == false)
                {
                    InitPlugins();
                    debitConnect.stopWorker = false;
                    // stopWorker is cleared while isStopped is set, so the worker starts out idle
                    // but allowed to run.
                    debitConnect.isStopped = true;
                    // The timer is only started for the newer program version and when invoice
                    // export is allowed.
                    if (DebitConnectCore.Core.neueJTLWawi == true && (Program.core.export.rgExportAllowed() == true))
                    {
                        initTimer();
                    }
                    PushVersionLog();
                    texte.text.showWelcomeForm(texte.text.tWillkommen, null);
                    CheckUpdate();
                }
            }
            //====DEMO Starten====
            if (IsDemoLogin == true)
            {
                this.Text = "DebitConnect LIGHT - Version " + debitConnect.DebitConnectVersion + " - Demozugang";
                // Demo mode uses company "0"; queries that filter on kFirma then see only rows
                // stored under that key.
                KFirma = "0";
                this.treeView1.Nodes[0].Text = "Demofirma";
                DemoContent();
                CompanySelectionDropDown.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// After a login: the session's mandant and user, the mandant's companies (choosing one
        /// builds its tree) and the payment methods of the filter.
        /// </summary>
        private void enableContent()
        {
            UserId = userClass.userID;
            MandId = userClass.mandID;
            MandDb = userClass.mandDB;
            // The lists group returns by the tenant's return states (and the returns entry shows)
            // where the tenant has them.
            _rmaEnabled = Program.core.retoure.RMA_STATUS_CODES.Count > 0;

            // The companies first: binding the payment methods reloads the list (fzahlart's
            // SelectedIndexChanged), which needs a chosen company and its settings.
            var firmen = Program.core.dbsettings.getSQLResults("use " + userClass.mandDB + "; select kFirma, cName from dbo.tFirma order by kFirma", false);
            CompanySelectionDropDown.DisplayMember = "cName";
            CompanySelectionDropDown.ValueMember = "kFirma";
            CompanySelectionDropDown.DataSource = firmen;

            var zahlarten = Program.core.config.getZahlarten();
            var alle = zahlarten.NewRow();
            alle[0] = 0;
            alle[1] = "Alle Zahlarten";
            zahlarten.Rows.InsertAt(alle, 0);
            fzahlart.DisplayMember = "cName";
            fzahlart.ValueMember = "kZahlungsart";
            fzahlart.DataSource = zahlarten;
        }

        /// <summary>
        /// Hands the upload queue (invoices for the print service) on every five minutes.
        /// </summary>
        private void initTimer()
        {
            if (_exportTimer != null)
            {
                _exportTimer.Stop();
            }
            _exportTimer = new Timer();
            _exportTimer.Interval = 5 * 60 * 1000;
            _exportTimer.Tick += (sender, e) => CheckWarteschlange(false);
            _exportTimer.Start();
        }

        /// <summary>
        /// Switches the session to the company kFirma (its settings and service login) and builds
        /// its tree; each node's Name is the Actions member its list shows.
        /// </summary>
        private void GenerateTreeView(string kFirma)
        {
            KFirma = kFirma;
            GetBelmefenIds();
            GetSettings();

            treeView1.BeginUpdate();
            treeView1.Nodes.Clear();

            var firma = new TreeNode(CompanySelectionDropDown.GetItemText(CompanySelectionDropDown.SelectedItem)) { Name = Actions.Firma.ToString() };

            var ze = new TreeNode("Zahlungserinnerungen") { Name = Actions.ZahlungsErinnerungMain.ToString() };
            ze.Nodes.Add(new TreeNode("Vorschlagsliste") { Name = Actions.ZahlungsErinnerungVor.ToString() });
            ze.Nodes.Add(new TreeNode("In Bearbeitung") { Name = Actions.ZahlungsErinnerungBear.ToString() });
            ze.Nodes.Add(new TreeNode("Versendet") { Name = Actions.ZahlungsErinnerungEr.ToString() });
            firma.Nodes.Add(ze);

            var ma = new TreeNode("Mahnungen") { Name = Actions.MahnungMain.ToString() };
            ma.Nodes.Add(new TreeNode("Vorschlagsliste") { Name = Actions.MahnungVor.ToString() });
            ma.Nodes.Add(new TreeNode("In Bearbeitung") { Name = Actions.MahnungBear.ToString() });
            ma.Nodes.Add(new TreeNode("Erledigt") { Name = Actions.MahnungErl.ToString() });
            firma.Nodes.Add(ma);

            firma.Nodes.Add(new TreeNode("Inkasso") { Name = Actions.InkassoMain.ToString() });
            firma.Nodes.Add(new TreeNode("Rechnungsdruck") { Name = Actions.RechnungDruck.ToString() });
            firma.Nodes.Add(new TreeNode("Bonitätsprüfung") { Name = Actions.BoniList.ToString() });
            firma.Nodes.Add(new TreeNode("Uneinbringlich") { Name = Actions.Uneinbringlich.ToString() });
            firma.Nodes.Add(new TreeNode("Papierkorb") { Name = Actions.Papierkorb.ToString() });

            treeView1.Nodes.Add(firma);
            treeView1.ExpandAll();
            treeView1.EndUpdate();
        }

        /// <summary>
        /// Loads the settings of the chosen company (dbo.vopfirma) into the session.
        /// </summary>
        private void GetSettings()
        {
            int kFirma;
            if (int.TryParse(KFirma, out kFirma))
            {
                Program.core.config.initFirma(KFirma);
            }
        }

        /// <summary>
        /// Takes the chosen company's login at the collection service from the session
        /// (userClass.belmefenLoginData); a registered company counts as activated.
        /// </summary>
        private void GetBelmefenIds()
        {
            InternId1 = "";
            InternId2 = "";
            AuthCode = "";
            BsId = "";
            ProductActivated = 0;
            HasBelmefenData = false;

            vopLoginClass login;
            if (KFirma != null && userClass.belmefenLoginData.TryGetValue(KFirma, out login))
            {
                InternId1 = login.internID1;
                InternId2 = login.internID2;
                AuthCode = login.authCode;
                BsId = login.internID3;
                ProductActivated = 1;
                HasBelmefenData = true;
            }
        }

        /// <summary>
        /// Fetches the state of the company's cases from the collection service ("start": the first
        /// visit of the list, "button": asked for by the user) while no worker does it.
        /// </summary>
        private void CheckSync(string art)
        {
            if (Program.core.workerRunning().isRunning || !debitConnect.checkOnlineStatus())
            {
                return;
            }

            Cursor.Current = Cursors.WaitCursor;
            foreach (syncVorgang vorgang in Program.core.getsync.getSyncList())
            {
                if (vorgang.kFirma == KFirma)
                {
                    Program.core.getsync.getSyncStatus(vorgang);
                }
            }
            Program.core.getsync.BereinigeErledigte();
            IsSynced = true;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Runs at most once per company choice: the flag is set before the query, so a declined
        /// prompt or a failed query is not offered again until the company is chosen again.
        /// </summary>
        private void FixMahnstufen1204()
        {

            if (_fixNoticeShowed) { return; }
            _fixNoticeShowed = true;

            // The query switches to the tenant database first because the NOT IN subquery reads
            // dbo.tZahlungserinnerung unqualified, while vopAuftrag is addressed through
            // eazybusiness explicitly.
            string query = "use " + DebitConnectCore.userClass.mandDB + ";";
            query += "select * from eazybusiness.dbo.vopAuftrag ";
            // Selects orders in status 39 (the list ZeEr shows) whose invoice has no reminder row
            // at or above the configured level, i.e. reminders recorded here but not on the
            // invoice side.
            query += " where kMandant = " + DebitConnectCore.userClass.mandID.ToString() + " AND kFirma =" + KFirma + " AND nVOPStatus = 39 and dbo.vopAuftrag.kRechnung ";
            // The level comes from userClass, while KFirma in the line above comes from this
            // form's static field; both must describe the same company or the comparison mixes
            // tenants.
            query += " NOT IN ( SELECT kRechnung from dbo.tZahlungserinnerung where nMahnstufeAktuell >= " + userClass.JTLstufeZahlungsziel + " group by kRechnung ";
            query += "  ) ";
            DataTable results = Program.core.dbsettings.getSQLResults(query, false);
            if (results.Rows.Count > 0)
            {
                if (System.Windows.Forms.MessageBox.Show("Es wurden " + results.Rows.Count.ToString() + " Zahlungserinnerungen ohne Mahnstufe erkannt, möchten Sie diese jetzt Bereinigen?", "Zahlungserinnerungen ohne Mahnstufe erkannt", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    int inserts = 0;
                    foreach (DataRow row in results.Rows)
                    {
                        // One insert per invoice; only calls returning a positive count are
                        // tallied, so a partial failure shows a smaller number and the rest are
                        // found again on the next start.
                        if (new DebitConnectCore.upload().InsertMahnstufe(row["kRechnung"].ToString(), userClass.userID, userClass.kFirma, "DebitConnect Zahlungserinnerung", userClass.JTLstufeZahlungsziel, userClass.FristZahlungsziel, userClass.JTLkeyZahlungsziel, DebitConnectCore.upload.auftragArt.ZE) > 0)
                        {
                            inserts++;
                        }
                    }

                    // Nothing is shown when every insert returned zero, so a silent result means
                    // no rows were written.
                    if (inserts > 0) { System.Windows.Forms.MessageBox.Show(inserts.ToString() + " Mahnstufen hinzugefügt"); }
                }
            }
        }

        /// <summary>
        /// Failures in the version lookup or the web service call are swallowed on purpose so that
        /// statistics never block startup.
        /// </summary>
        private void PushVersionLog()
        {
            try
            {
                string query = "use " + DebitConnectCore.userClass.mandDB + "; SELECT cVersion from dbo.tversion ";
                string JFVersion = Program.core.dbsettings.getSingleSQLResult(query);
                VOPservice vService = new VOPservice();
                // CompanySelectionDropDown.Text is sent as is; EnableAll sets its index to 0
                // before calling this, so the first entry is what is reported.
                vService.version_statistic(debitConnect.ws_secure_token, debitConnect.DebitConnectVersion, JFVersion, this.CompanySelectionDropDown.Text, "DebitConnectJTL");
            }
            catch { }
        }
    }
}
