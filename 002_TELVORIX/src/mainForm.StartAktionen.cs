/*
 * Runs the main window's startup and its list and send handlers. Form1_Load resets state and calls
 * enableAll, which shows the login dialog and then sets up either the full session or the demo.
 * Each list handler sets filterTable and action, calls checksubAction before changing action,
 * clears the view, rebuilds the columns and loads rows for its status codes. The send handlers
 * check the worker, the online state, the selection and mahnSpeichern, then hand the selected
 * items' Tag data to an upload form through static fields. moveToPapierKorb writes one
 * insert-or-update batch per selected invoice into belmefenAuftrag.
 */
using ComponentOwl.BetterListView;
using DebitConnectCore;
using TELVORIX.login;
using TELVORIX.settings.Registrierung;
using TELVORIX.ws;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Control = System.Windows.Forms.Control;
using Image = System.Drawing.Image;

namespace TELVORIX
{
    public partial class mainForm : Form
    {
        private TableLayoutPanel tableLayoutPanel1;
        private Button sendbutton;
        private Button akteneinsicht;
        private Button Auskunftei;
        /// <summary>
        /// Set to its first entry after every login or demo start; its Text is also sent with the
        /// version statistic.
        /// </summary>
        private ComboBox comboBox1;

        /// <summary>
        /// Table behind the current list: "trechnung" or "belmefenAuftrag", as set by each list
        /// handler.
        /// </summary>
        public string filterTable { get; set; }
        public static bool belmefenData { get; set; }
        public static string bsid { get; set; }
        /// <summary>
        /// While false, maBear and inBear call checkSync("start") before loading; demoContent sets
        /// it to true, so the demo never syncs there.
        /// </summary>
        public bool isSynced { get; set; }
        /// <summary>
        /// maVor and inVor enable the send button only when this is above zero and the session is
        /// not the demo.
        /// </summary>
        public int activated { get; set; }
        /// <summary>
        /// Key of the list now shown. checksubAction reads it before each handler overwrites it,
        /// and moveToPapierKorb's switch maps it to status codes.
        /// </summary>
        public string action { get; set; }
        /// <summary>
        /// Null when the same list is loaded again and "neu" when the list changed; maBear and
        /// inErl also set "neu" after loading.
        /// </summary>
        public string subAction { get; set;  }
        /// <summary>
        /// Sort column that checksubAction writes back into both auftrag sort fields when the user
        /// leaves a list that keeps its own sort.
        /// </summary>
        public const string standartSqlSort = "dErstelltSort";
        public static string mandName;
        public static string mandDB;
        public static string userID;
        public static int mandID;
        public static string kFirma;
        public static bool demoLogin { get; set; }
        /// <summary>
        /// When enableAll finds this set after the login dialog, it calls closeDebitConnect, which
        /// clears it again if the user declines to exit.
        /// </summary>
        public static bool close { get; set; }
        public static string FristZahlungsziel { get; set; }
        public static string JTLstufeZahlungsziel { get; set; }
        public static string JTLkeyZahlungsziel { get; set; }
        public static string mahnSpeichern { get; set; }
        public static bool login { get; set; }
        /// <summary>
        /// Assigned to mainView.ImageList by several list handlers.
        /// </summary>
        private ImageList emptylist;
        private Button syncbtn;
        private TreeView treeView1;
        private Button deletebtn;
        /// <summary>
        /// demoContent shows the _demo menu variants and hides these normal ones; the two sets are
        /// never visible together after a demo start.
        /// </summary>
        private ToolStripMenuItem spaltensortierung;
        private ToolStripMenuItem spaltensortierung_demo;
        private ToolStripMenuItem registrierung;
        private ToolStripMenuItem registrierung_demo;
        /// <summary>
        /// Compared with action in checksubAction to decide whether the list changed and whether
        /// the stored sort must be reset.
        /// </summary>
        public string lastAction;
        public string sqlOrderBack;
        private BetterListView mainView;
        
        /// <summary>
        /// Lets fixMahnstufen_1204 run its check once per form instance.
        /// </summary>
        public bool fixNoticeShowed;
        /// <summary>
        /// nurInkassoBeauftragen stores a new upload form here on each call before showing it.
        /// </summary>
        public mainUploadFormDLL uploadForm;

        /// <summary>
        /// Finds belmefenAuftrag rows of the current tenant and firm with status 39 whose invoice
        /// has no tZahlungserinnerung row at or above the configured level, offers to repair them,
        /// and after a Yes adds a level for each row through upload.insertMahnstufe.
        /// </summary>
        private void fixMahnstufen_1204()
        {

            // The flag is set before the query runs, so a No answer or a failing query does not
            // bring the prompt back on later calls.
            if (fixNoticeShowed) { return; }
            fixNoticeShowed = true;
   
            // The query switches to the tenant database first because the NOT IN subquery reads
            // dbo.tZahlungserinnerung unqualified, while belmefenAuftrag is addressed through
            // eazybusiness explicitly.
            string query = "use " + DebitConnectCore.userClass.mandDB + ";";
            query += "select * from eazybusiness.dbo.belmefenAuftrag ";
            query += " where kMandant = " + DebitConnectCore.userClass.mandID.ToString() + " AND kFirma =" + kFirma + " AND nBELMEFENStatus = 39 and dbo.belmefenAuftrag.kRechnung ";
            // GROUP BY yields one kRechnung per invoice. With a configured level of 2, an invoice
            // whose reminder rows reach levels 1 and 2 is excluded, while one with only level 1
            // rows is listed.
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
                        // Only calls returning more than zero are counted; with five rows of which
                        // three return a positive value, the message reports 3.
                        if (new DebitConnectCore.upload().insertMahnstufe(row["kRechnung"].ToString(), userClass.userID, userClass.kFirma, "DebitConnect Zahlungserinnerung", userClass.JTLstufeZahlungsziel, userClass.FristZahlungsziel, userClass.JTLkeyZahlungsziel, DebitConnectCore.upload.auftragArt.ZE) > 0)
                        {
                            inserts++;
                        }
                    }

                    // Nothing is shown when no insert succeeded.
                    if (inserts > 0) { System.Windows.Forms.MessageBox.Show(inserts.ToString() + " Mahnstufen hinzugefügt"); }
                }
            }
        }

        /// <summary>
        /// Reads cVersion from the tenant's tversion table and sends it with the client version,
        /// the combo box text and a fixed label to the version statistic service. Every exception
        /// is swallowed, so a failing query or service call never stops startup.
        /// </summary>
        private void push_version_log()
        {
            try
            {
                string query = "use " + DebitConnectCore.userClass.mandDB + "; SELECT cVersion from dbo.tversion ";
                string JFVersion = Program.core.dbsettings.getSingleSQLResult(query);
                VOPservice vService = new VOPservice();
                vService.version_statistic(debitConnect.ws_secure_token, debitConnect.DebitConnectVersion, JFVersion, this.comboBox1.Text, "DebitConnectJTL");
            }
            catch { }
        }
       
        /// <summary>
        /// Order matters here: the login dialog runs first, then the close flag is checked, then
        /// the full or the demo setup runs. In a full session, plugins and worker flags are set,
        /// the timer starts only when both the new-Wawi flag and rgExportAllowed hold, then the
        /// version log, welcome form and update check follow.
        /// </summary>
        private void enableAll()
        {
           
            // Clearing action means the first list handler after startup always sees a change in
            // checksubAction.
            debitConnect.neustart = false;
            action = "";
            debitConnect.checkOnlineStatus();
            treeView1.ExpandAll();
            if (!login)
            {
                // The main panel stays hidden while the modal login dialog is open; it is shown
                // again only in the logged-in branch.
                tableLayoutPanel1.Visible = false;
                loginForm lf = new loginForm();
                lf.ShowDialog();
            }
            //====Schliessen prüfen======
            if (close == true)
            {
                closeDebitConnect();
            }
            //====Normaler Programmablauf===
            if (login == true)
            {
                enableContent();
                // Setting SelectedIndex raises SelectedIndexChanged when the index changes, so the
                // first combo entry's handler runs here.
                comboBox1.SelectedIndex = 0;
                Program.core.config.getZahlarten();
                this.Text = "DebitConnect - Version " + debitConnect.getVersionShortText() + " - " + DebitConnectCore.userClass.mandName + " ( " + DebitConnectCore.userClass.userName + " )" + debitConnect.poweredby;
                this.tableLayoutPanel1.Visible = true;
                
                if (demoLogin == false)
                {
                    initPlugins();
                    // These two worker flags are set before initTimer so that the timer starts
                    // with a running-allowed but stopped worker.
                    debitConnect.stopWorker = false;
                    debitConnect.isStopped = true;
                    if (DebitConnectCore.Core.neueJTLWawi == true && (Program.core.export.rgExportAllowed() == true))
                    {
                        initTimer();
                    }
                    push_version_log();
                    texte.text.showWelcomeForm(texte.text.tWillkommen, null);
                    checkUpdate();
                }
            }
            //====DEMO Starten====
            if (demoLogin == true)
            {
                this.Text = "DebitConnect LIGHT - Version " + debitConnect.DebitConnectVersion + " - Demozugang";
                // Replaces the "x" placeholder from Form1_Load so demo queries use firm 0.
                kFirma = "0";
                this.treeView1.Nodes[0].Text = "Demofirma";
                demoContent();
                comboBox1.SelectedIndex = 0;
            }
        }
        
        /// <summary>
        /// An empty step keeps the wizard built with two empty strings; any other step replaces it
        /// with one built from the step and the current kFirma, and that instance is shown modally.
        /// </summary>
        private void showWizard(string step)
        {
            TELVORIX.wizard.startWizard wizard = new TELVORIX.wizard.startWizard("","");
            if (step.Length > 0)
            {
                wizard = new TELVORIX.wizard.startWizard(step, kFirma);
            }
            wizard.ShowDialog(); 
        }

        /// <summary>
        /// Flags are reset before enableAll, so each load starts unsynced with kFirma at the "x"
        /// placeholder until login or demo sets it.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            isSynced = false;
            belmefenData = false;
            kFirma = "x";
            enableAll();
        }

        /// <summary>
        /// Switches the window to demo mode: Auskunftei is disabled, the demo menu items replace
        /// the normal ones and bsid is set to "2".
        /// </summary>
        private void demoContent()
        {
            Auskunftei.Enabled = false;
            registrierung_demo.Visible = true;
            spaltensortierung_demo.Visible = true;
            registrierung.Visible = false;
            spaltensortierung.Visible = false;
            syncbtn.Enabled = true;
            // Marks the session as synced so maBear and inBear skip checkSync in the demo.
            this.isSynced = true;
            bsid = "2";
        }
        /// <summary>
        /// Yes ends the application; No clears close and shows the login dialog again, and while
        /// login stays false the method calls itself, so the user is asked again until they log in
        /// or exit.
        /// </summary>
        private void closeDebitConnect()
        {
            DialogResult result;

            result = System.Windows.Forms.MessageBox.Show(null, "Möchten Sie DebitConnect wirklich schliessen?", "DebitConnect Beenden", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (result == DialogResult.Yes)
            {
                Application.Exit();
            }
            else if (result == DialogResult.No)
            {
                close = false;
                loginForm lf = new loginForm();
                lf.ShowDialog();
                if (login == false)
                {
                    closeDebitConnect();
                }

            }
        }

        /// <summary>
        /// Appends one line "func ex" to the relative path DebitConnect\debug.log under the working
        /// directory; the StreamWriter creates the file when it is missing but throws when the
        /// folder does not exist.
        /// </summary>
        private void saveDebug(string func, string ex)
        {
            StreamWriter sw = new StreamWriter("DebitConnect\\debug.log", true);
            string text = func + " " + ex;
            sw.WriteLine(text);
            sw.Close();
        }

        /// <summary>
        /// Loads the list for status 39 from trechnung with sending and file view disabled; the
        /// delete button is enabled only outside the demo.
        /// </summary>
        private void zeEr()
        {
            if (demoLogin == false) { deletebtn.Enabled = true; }
            filterTable = "trechnung";
            mainView.ImageList = emptylist;
            checksubAction();
            action = "zeEr";
            akteneinsicht.Enabled = false;
            sendbutton.Enabled = false;
            mainView.Items.Clear();
            getColumns();
            fillListeBELMEFEN("39");
            texte.text.showWelcomeForm(texte.text.tZeErledigt, null);
        }

        /// <summary>
        /// Nothing happens while the ZE worker runs. The selection is checked before the choice
        /// dialog, which sets debitConnect.zeVersenden; the send then needs the service online and
        /// checkMahnSpeichern to leave userClass.mahnSpeichern exactly "True". The selected items
        /// reach uploadThreadForm through static fields set before ShowDialog, and any exception is
        /// swallowed before the cursor is reset.
        /// </summary>
        private void zeVorSend()
        {
            if (Program.core.workerRunningAuftrag(DebitConnectCore.Core.auftragArt.ZE).isRunning == false)
            {
                if (mainView.SelectedItems.Count > 0)
                {
                    ZahlungserrinerungAuswahl frm = new ZahlungserrinerungAuswahl();
                    frm.ShowDialog();

                    if (debitConnect.zeVersenden == true)
                    {
                        if (debitConnect.checkOnlineStatus() == true)
                        {
                            Cursor.Current = Cursors.WaitCursor;
                            try
                            {
                                checkMahnSpeichern();

                                if (userClass.mahnSpeichern == "True")
                                {
                                    List<string> cRechnungsNr = new List<string>();

                                    int erg = mainView.SelectedItems.Count;

                                    SqlConnection sqlCon = new SqlConnection(stringbuilder());
                                    SqlCommand sql = new SqlCommand();
                                    sqlCon.Open();
                                    // Nothing below uses the connection, so it is closed again at once.
                                    sqlCon.Close();
                                    uploadThreadForm uForm = new uploadThreadForm();
                                    uploadThreadForm.aktion = "Zahlungserrinerungen";
                                    uploadThreadForm.mandDB = mandDB;
                                    uploadThreadForm.mandID = mandID;
                                    List<lvItemData> items = new List<lvItemData>();
                                    foreach (BetterListViewItem item in mainView.SelectedItems)
                                    {
                                        // Each item's Tag holds its lvItemData; a Tag of another
                                        // type throws InvalidCastException, which the empty catch
                                        // below absorbs, and no form is shown then.
                                        items.Add((lvItemData)item.Tag);
                                    }
                                    uploadThreadForm.inputItems = items;

                                   
                                    uForm.ShowDialog();
                                }
                            }
                            catch { }
                            Cursor.Current = Cursors.Default;
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show(null, "Leider ist der Dienst gerade nicht verfügbar. Bitte versuchen Sie es später noch einmal", "Dienst nicht verfügbar", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(null, "Es wurde kein Datensatz ausgewählt", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Loads fillListe("1", "MAX") from trechnung. Sending is allowed only when activated is
        /// above zero, the session is not the demo and debitConnect.alleFunktionen is set.
        /// </summary>
        private void maVor()
        {
            if (demoLogin == false) { deletebtn.Enabled = true; }
            filterTable = "trechnung";
            mainView.ImageList = emptylist;
            checksubAction();
            action = "maVor";
            // The send button's Name is changed per list along with action.
            this.sendbutton.Name = "maVorSend";
            akteneinsicht.Enabled = true;
            if ((activated > 0) && (demoLogin == false) && (debitConnect.alleFunktionen))
            {
                sendbutton.Enabled = true;
            } else
            {
                sendbutton.Enabled = false;
            }
            mainView.Items.Clear();
            getColumns();
            fillListe("1", "MAX");
        }

        /// <summary>
        /// Loads status 35 from belmefenAuftrag; unlike the other list handlers it leaves deletebtn
        /// as the previous list set it.
        /// </summary>
        private void zeBear()
        {
            filterTable = "belmefenAuftrag";
            mainView.ImageList = emptylist;
            checksubAction();
            akteneinsicht.Enabled = false;
            action = "zeBear";
            this.sendbutton.Name = "zeBearsend";
            sendbutton.Enabled = false;
            mainView.Items.Clear();
            getColumns();
            fillListeBELMEFEN("35");
            texte.text.showWelcomeForm(texte.text.tZeBearbeitung, null);
        }
        /// <summary>
        /// Loads statuses 55 and 95 and then forces subAction to "neu" whatever checksubAction
        /// decided.
        /// </summary>
        private void maBear()
        {
            filterTable = "belmefenAuftrag";
            mainView.ImageList = emptylist;
            // Lists backed by belmefenAuftrag sync once per session before loading, so status
            // changes from the service are shown.
            if (!isSynced)
            {
                checkSync("start");
            }
            checksubAction();
            akteneinsicht.Enabled = true;
            action = "maBear";
            this.sendbutton.Name = "maBearSend";
            sendbutton.Enabled = false;
            mainView.Items.Clear();
            getColumns();
            fillListeBELMEFEN("55,95");
            subAction = "neu";
            texte.text.showWelcomeForm(texte.text.tMaBearbeitung, null);
        }
        /// <summary>
        /// Loads statuses 59 and 99; it does not reset mainView.ImageList, so the previous list's
        /// image list stays in place.
        /// </summary>
        private void maErl()
        {
            filterTable = "belmefenAuftrag";
            if (demoLogin == false) { deletebtn.Enabled = true; }
            checksubAction();
            action = "maErl";
            this.sendbutton.Name = "maErlsend";
            sendbutton.Enabled = false;
            akteneinsicht.Enabled = true;
            mainView.Items.Clear();
            getColumns();
            fillListeBELMEFEN("59,99");
            texte.text.showWelcomeForm(texte.text.tMaErledigt, null);
        }
        /// <summary>
        /// Loads fillListe("2", "MAX"); unlike maVor, sending needs only activated above zero and a
        /// non-demo session, not alleFunktionen.
        /// </summary>
        private void inVor()
        {
            if (demoLogin == false) { deletebtn.Enabled = true; }
            filterTable = "trechnung";
            checksubAction();
            action = "inVor";
            this.sendbutton.Name = "inVorSend";
            akteneinsicht.Enabled = false;
            if ((activated > 0) && (demoLogin == false))
            {
                sendbutton.Enabled = true;
            } else
            {
                sendbutton.Enabled = false;
            }
            mainView.Items.Clear();
            getColumns();
            fillListe("2","MAX");

        }

        /// <summary>
        /// Same flow as inVorSend, but the online check comes before the selection check, the items
        /// go to a mainUploadFormDLL kept in uploadForm, and checkAktion runs at the end in every
        /// case, even while the IN worker is running.
        /// </summary>
        private void nurInkassoBeauftragen()
        {
            if (Program.core.workerRunningAuftrag(DebitConnectCore.Core.auftragArt.IN).isRunning == false)
            {

                if (debitConnect.checkOnlineStatus() == true)
                {
                    Cursor.Current = Cursors.WaitCursor;

                    if (mainView.SelectedItems.Count > 0)
                    {
                        try
                        {

                            checkMahnSpeichern();

                            if (userClass.mahnSpeichern == "True")
                            {
                                List<string> cRechnungsNr = new List<string>();
                                int erg = mainView.SelectedItems.Count;
                                int ca = 0;

                                SqlConnection sqlCon = new SqlConnection(stringbuilder());
                                SqlCommand sql = new SqlCommand();
                                sqlCon.Open();
                                // Nothing below uses the connection, so it is closed again at once.
                                sqlCon.Close();

                                uploadForm = new mainUploadFormDLL();
                                mainUploadFormDLL.aktion = "Inkasso Aufträge";
                                mainUploadFormDLL.mandDB = mandDB;
                                mainUploadFormDLL.mandID = mandID;
                                List<lvItemData> items = new List<lvItemData>();
                                foreach (BetterListViewItem item in mainView.SelectedItems)
                                {
                                    items.Add((lvItemData)item.Tag);
                                    // ca counts the selected items, so three selected rows give
                                    // syncErg = 3.
                                    ca = ca + 1;
                                }
                                mainUploadFormDLL.inputItems = items;
                                mainUploadFormDLL.syncErg = ca;

                                uploadForm.ShowDialog();


                            }
                        }
                        catch { }
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(null, "Es wurde kein Datensatz ausgewählt", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    Cursor.Current = Cursors.Default;
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(null, "Leider ist der Dienst gerade nicht verfügbar. Bitte versuchen Sie es später noch einmal", "Dienst nicht verfügbar", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            // Runs whether or not anything was sent.
            checkAktion();
        }

        /// <summary>
        /// Sends the selected rows to uploadThreadForm under the label "Inkasso Aufträge", provided
        /// the IN worker is idle, the service is online, something is selected and mahnSpeichern is
        /// "True"; exceptions inside are swallowed.
        /// </summary>
        private void inVorSend()
        {
            if (Program.core.workerRunningAuftrag(DebitConnectCore.Core.auftragArt.IN).isRunning == false)
            {
                if (debitConnect.checkOnlineStatus() == true)
                {
                    Cursor.Current = Cursors.WaitCursor;

                    if (mainView.SelectedItems.Count > 0)
                    {
                        try
                        {

                            checkMahnSpeichern();

                            if (userClass.mahnSpeichern == "True")
                            {
                                List<string> cRechnungsNr = new List<string>();
                                int erg = mainView.SelectedItems.Count;
                                int ca = 0;

                                SqlConnection sqlCon = new SqlConnection(stringbuilder());
                                SqlCommand sql = new SqlCommand();
                                sqlCon.Open();
                                // Nothing below uses the connection, so it is closed again at once.
                                sqlCon.Close();

                                uploadThreadForm uForm = new uploadThreadForm();
                                uploadThreadForm.aktion = "Inkasso Aufträge";
                                uploadThreadForm.mandDB = mandDB;
                                uploadThreadForm.mandID = mandID;
                                List<lvItemData> items = new List<lvItemData>();
                                foreach (BetterListViewItem item in mainView.SelectedItems)
                                {
                                    items.Add((lvItemData)item.Tag);
                                    ca = ca + 1;
                                }
                                uploadThreadForm.inputItems = items;
                                // syncErg receives the number of items handed over, equal to the
                                // selection count.
                                uploadThreadForm.syncErg = ca;

                                uForm.ShowDialog();
                            }
                        }
                        catch { }
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(null, "Es wurde kein Datensatz ausgewählt", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    Cursor.Current = Cursors.Default;
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(null, "Leider ist der Dienst gerade nicht verfügbar. Bitte versuchen Sie es später noch einmal", "Dienst nicht verfügbar", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Loads status 95 after a one-time sync; outside the demo it disables the delete button,
        /// while most other lists enable it.
        /// </summary>
        private void inBear()
        {
            if (demoLogin == false) { deletebtn.Enabled = false; }
            filterTable = "belmefenAuftrag";
            if (!isSynced)
            {
                checkSync("start");
            }
            checksubAction();
            action = "inBear";
            this.sendbutton.Name = "inBearSend";
            sendbutton.Enabled = false;
            akteneinsicht.Enabled = true;
            mainView.Items.Clear();
            getColumns();
            fillListeBELMEFEN("95");
            texte.text.showWelcomeForm(texte.text.tInBearbeitung, null);
        }
        /// <summary>
        /// Loads status 99 and forces subAction to "neu" after loading.
        /// </summary>
        private void inErl()
        {
            if (demoLogin == false) { deletebtn.Enabled = true; }
            filterTable = "belmefenAuftrag";
            checksubAction();
            action = "inErl";
            this.sendbutton.Name = "inErlSend";
            sendbutton.Enabled = false;
            akteneinsicht.Enabled = true;
            mainView.Items.Clear();
            getColumns();
            fillListeBELMEFEN("99");
            subAction = "neu";
            texte.text.showWelcomeForm(texte.text.tInErledigt, null);
        }

        /// <summary>
        /// Runs before the handler assigns action, so action still holds the previous list's key.
        /// Leaving BoniList for any other list, or leaving maBear/maErl for a list outside that
        /// pair, resets both sorts to dErstelltSort. For example, maBear to maErl keeps the sort,
        /// BoniList to inVor resets it, and a change sets subAction to "neu".
        /// </summary>
        private void checksubAction()
        {
            // Null stays when the same list is reloaded.
            subAction = null;
            if (lastAction != action)
            {
                if (lastAction == "maBear" || lastAction == "maErl" || lastAction == "BoniList")
                {
                    if (lastAction == "BoniList")
                    {
                        if (action != "BoniList")
                        {
                            Program.core.auftrag.sqlOrderCurrent = standartSqlSort;
                            Program.core.auftrag.sqlOrderBack = standartSqlSort;
                        }
                    }
                    if (lastAction == "maBear" || lastAction == "maErl")
                    {
                        if (action != "maBear" && action != "maErl")
                        {
                            Program.core.auftrag.sqlOrderCurrent = standartSqlSort;
                            Program.core.auftrag.sqlOrderBack = standartSqlSort;
                        }
                    }
                }
                subAction = "neu";
            }
        }

        /// <summary>
        /// Loads the Bestellung list with sending and file view disabled; unlike the others it does
        /// not clear the view or call getColumns here.
        /// </summary>
        private void BoniList()
        {
            filterTable = "belmefenAuftrag";
            checksubAction();
            action = "BoniList";
            this.sendbutton.Name = "BoniList";
            sendbutton.Enabled = false;
            akteneinsicht.Enabled = false;
            fillListeBestellung();

        }
        private void papierKorb()
        {
            filterTable = "belmefenAuftrag";
            checksubAction();
            action = "papierKorb";
            this.sendbutton.Name = "papierKorb";
            sendbutton.Enabled = false;
            akteneinsicht.Enabled = false;
            mainView.Items.Clear();
            getColumns();
            fillListePapierkorb();

        }

        /// <summary>
        /// Moves the selected invoices into the bin, or into status 1000 when the dialog asks for
        /// deleteAll. For each item one batch either copies the invoice with customer, address and
        /// payment data from the tenant database into belmefenAuftrag, or updates the existing
        /// row's status, saving the previous status in oldnBELMEFENStatus.
        /// </summary>
        private void moveToPapierKorb()
        {
            if (this.mainView.SelectedItems.Count > 0)
            {
                // Kept as the SQL literal NULL, so for zeVor the old-status column is written as
                // NULL.
                string nOldBELMEFENStatus = "NULL";
                string grund = "";
                string nBELMEFENStatus = "";
                // Actions without a case, such as zeBear or maBear, leave nBELMEFENStatus empty,
                // which makes the generated SQL invalid; that error is only caught per item below.
                switch (action)
                {
                    case "zeVor":
                        nBELMEFENStatus = "40";
                        grund = "Zahlungserinnerung Vorschlagsliste";
                        break;
                    case "zeEr":
                        nOldBELMEFENStatus = "39";
                        nBELMEFENStatus = "40";
                        grund = "Zahlungserinnerung Versandt";
                        break;
                    case "maVor":
                        nOldBELMEFENStatus = "41";
                        nBELMEFENStatus = "49";
                        grund = "Mahnung Vorschlagsliste";
                        break;
                    case "maErl":
                        nOldBELMEFENStatus = "59";
                        nBELMEFENStatus = "1000";
                        grund = "Mahnung Erledigt";
                        break;
                    case "inErl":
                        nOldBELMEFENStatus = "99";
                        nBELMEFENStatus = "1000";
                        grund = "Inkasso Erledigt";
                        break;
                    case "inVor":
                        nOldBELMEFENStatus = "41";
                        nBELMEFENStatus = "52";
                        grund = "Inkasso Vorschlagsliste";
                        break;

                }
                // The dialog receives the old status and reason and reports its decision through
                // the static delete and deleteAll flags read below.
                papierkorb frm = new papierkorb(nOldBELMEFENStatus, grund);
                frm.ShowDialog();
                if (papierkorb.delete == true && mainView.SelectedItems.Count > 0)
                {
                    SqlConnection sqlCon = new SqlConnection(stringbuilder());
                    // One command object is reused for all items; its parameters are cleared
                    // before each batch.
                    SqlCommand sql = new SqlCommand();
                    sqlCon.Open();

                    foreach (BetterListViewItem item in this.mainView.SelectedItems)
                    {

                        string command = "";
                        // Runtime errors inside TRY roll back and come back only as a result set,
                        // which ExecuteNonQuery does not return, so the C# catch below sees only
                        // errors outside that block, such as a batch that does not parse.
                        command += " use eazybusiness; BEGIN TRANSACTION; BEGIN TRY ";
                        command += " DECLARE @check INT  ";
                        // @check counts the matching rows for this tenant, firm and invoice; zero
                        // selects the insert branch, anything else the update.
                        command += " select @check = COUNT(kMandant) FROM [dbo].[belmefenAuftrag] WHERE kMandant = " + mandID.ToString() + " AND kFirma = @kFirma  AND kRechnung = @kRechnung";
                        command += " IF (@check = 0) ";
                        command += " BEGIN ";
                        command += " INSERT INTO [dbo].[belmefenAuftrag] ";
                        command += " ([kMandant],[kFirma],[kRechnung],[nBELMEFENStatus],[cRechnungsNr],[dErstellt],[Mahnstufe],[cKundenNr],[cFirma],[cAnrede],[cTitel] ";
                        command += " ,[cVorname],[cName],[cStrasse],[cPLZ],[cOrt],[cLand],[cTel],[cFax],[cEMail],[cMobil] ,[cEbayName] ,[nDebitorennr] ,[cSperre] ";
                        command += " ,[cKundedat],[cHaendler],[cGeburtstag],[kKundenGruppe],[fMahnkosten] ,[fZahlung] ,[fGutschrift] ,[fGutschein] ";
                        command += " ,[fwert],[fRestWert],[oldnBELMEFENStatus]) ";

                        // deleteAll writes status 1000 whatever the action; otherwise the switch's
                        // status is used. For maVor a plain delete inserts 49 with old status 41,
                        // while deleteAll inserts 1000 with old status 41.
                        if (papierkorb.deleteAll)
                        {
                            // Mahnstufe is the highest tmahnung.nStuffe; tmahnung is LEFT OUTER
                            // JOINed, so an invoice without reminders still yields a row with NULL
                            // Mahnstufe and fMahnkosten.
                            command += " SELECT " + mandID.ToString() + ",@kFirma," + mandDB + ".dbo.trechnung.kRechnung,1000," + mandDB + ".dbo.trechnung.cRechnungsNr," + mandDB + ".dbo.trechnung.dErstellt, MAX(" + mandDB + ".dbo.tmahnung.nStuffe) AS Mahnstufe, " + mandDB + ".dbo.tkunde.cKundenNr, rechnungsadresse.cFirma,rechnungsadresse.cAnrede,rechnungsadresse.cTitel, ";
                        }
                        else
                        {
                            command += " SELECT " + mandID.ToString() + ",@kFirma," + mandDB + ".dbo.trechnung.kRechnung," + nBELMEFENStatus + "," + mandDB + ".dbo.trechnung.cRechnungsNr," + mandDB + ".dbo.trechnung.dErstellt, MAX(" + mandDB + ".dbo.tmahnung.nStuffe) AS Mahnstufe, " + mandDB + ".dbo.tkunde.cKundenNr, rechnungsadresse.cFirma,rechnungsadresse.cAnrede,rechnungsadresse.cTitel, ";
                        }
                        
                        command += " rechnungsadresse.cVorname, rechnungsadresse.cName, rechnungsadresse.cStrasse, rechnungsadresse.cPLZ, rechnungsadresse.cOrt, rechnungsadresse.cLand, rechnungsadresse.cTel, rechnungsadresse.cFax,  ";
                        command += " rechnungsadresse.cMail, rechnungsadresse.cMobil, '',   " + mandDB + ".dbo.tkunde.nDebitorennr, " + mandDB + ".dbo.tkunde.cSperre,  ";
                        command += " " + mandDB + ".dbo.tkunde.dErstellt AS cKundedat, '' as cHaendler, " + mandDB + ".dbo.tkunde.cGeburtstag, " + mandDB + ".dbo.tkunde.kKundenGruppe,   ";
                        command += " SUM(" + mandDB + ".dbo.tmahnung.fBruttoBetrag) AS fMahnkosten, " + mandDB + ".dbo.vBestellungEckdaten.fZahlung, " + mandDB + ".dbo.vBestellungEckdaten.fGutschrift, " + mandDB + ".dbo.vBestellungEckdaten.fGutschein, " + mandDB + ".dbo.vBestellungEckdaten.fWert, ";
                        // Open amount is value minus payments minus credits plus vouchers: with
                        // 100, 30, 10 and 5 it is 65.
                        command += " " + mandDB + ".dbo.vBestellungEckdaten.fWert - " + mandDB + ".dbo.vBestellungEckdaten.fZahlung - " + mandDB + ".dbo.vBestellungEckdaten.fGutschrift + " + mandDB + ".dbo.vBestellungEckdaten.fGutschein AS fRestWert, " + nOldBELMEFENStatus + "";
                        command += " FROM  " + mandDB + ".dbo.trechnung INNER JOIN ";
                        // The order address row with nTyp = 1 supplies the contact columns.
                        command += " " + mandDB + ".dbo.tbestellung on " + mandDB + ".dbo.tbestellung.kBestellung = " + mandDB + ".dbo.tRechnung.tBestellung_kBestellung INNER JOIN " + mandDB + ".Verkauf.tAuftragAdresse as rechnungsadresse on rechnungsadresse.nTyp = 1 and rechnungsadresse.kAuftrag = " + mandDB + ".dbo.tBestellung.kBestellung INNER JOIN ";
                        command += " " + mandDB + ".dbo.vBestellungEckdaten ON " + mandDB + ".dbo.trechnung.tBestellung_kBestellung = " + mandDB + ".dbo.vBestellungEckdaten.kBestellung INNER JOIN ";
                        command += " " + mandDB + ".dbo.tkunde ON " + mandDB + ".dbo.trechnung.tKunde_kKunde = " + mandDB + ".dbo.tkunde.kKunde LEFT OUTER JOIN ";
                        command += " " + mandDB + ".dbo.tmahnung ON " + mandDB + ".dbo.trechnung.kRechnung = " + mandDB + ".dbo.tmahnung.kRechnung ";
                        // item.Name must hold the invoice key as an integer; the same Name is also
                        // bound as @kRechnung.
                        command += " WHERE (" + mandDB + ".dbo.trechnung.kFirma = @kFirma) AND (" + mandDB + ".dbo.trechnung.kRechnung = " + Convert.ToInt32(item.Name) + ") ";
                        // Every non-aggregated column is grouped, so MAX and SUM over the
                        // reminders collapse to one row per invoice.
                        command += " GROUP BY " + mandDB + ".dbo.trechnung.kRechnung, " + mandDB + ".dbo.trechnung.cRechnungsNr, " + mandDB + ".dbo.trechnung.dErstellt, " + mandDB + ".dbo.vBestellungEckdaten.fWert, rechnungsadresse.cFirma, rechnungsadresse.cName,  ";
                        command += " " + mandDB + ".dbo.tkunde.cKundenNr, rechnungsadresse.cVorname, rechnungsadresse.cStrasse, rechnungsadresse.cPLZ, rechnungsadresse.cOrt, rechnungsadresse.cLand, rechnungsadresse.cTel, rechnungsadresse.cFax,  ";
                        command += " rechnungsadresse.cMail, rechnungsadresse.cMobil, " + mandDB + ".dbo.tkunde.cEbayName, rechnungsadresse.cAnrede, rechnungsadresse.cTitel, " + mandDB + ".dbo.tkunde.nDebitorennr, " + mandDB + ".dbo.tkunde.cSperre,  ";
                        command += " " + mandDB + ".dbo.tkunde.dErstellt, " + mandDB + ".dbo.tkunde.cGeburtstag, " + mandDB + ".dbo.tkunde.kKundenGruppe, " + mandDB + ".dbo.vBestellungEckdaten.fZahlung,  ";
                        command += " " + mandDB + ".dbo.vBestellungEckdaten.fGutschrift, " + mandDB + ".dbo.vBestellungEckdaten.fGutschein ";
                        command += " END ";
                        command += " ELSE ";
                        command += " BEGIN ";
                        // The update branch applies the same deleteAll choice as the insert above.
                        if (papierkorb.deleteAll)
                        {
                            command += " UPDATE [dbo].[belmefenAuftrag] SET nBELMEFENStatus = 1000, oldnBELMEFENStatus = " + nOldBELMEFENStatus + " WHERE kMandant = " + mandID.ToString() + " AND kFirma = @kFirma  AND kRechnung = @kRechnung";
                        }
                        else
                        {
                            command += " UPDATE [dbo].[belmefenAuftrag] SET nBELMEFENStatus = " + nBELMEFENStatus + ", oldnBELMEFENStatus = " + nOldBELMEFENStatus + " WHERE kMandant = " + mandID.ToString() + " AND kFirma = @kFirma  AND kRechnung = @kRechnung";
                        }
                            command += " END ";
                        command += " END TRY BEGIN CATCH ";
                        command += " SELECT ERROR_NUMBER() AS ErrorNumber, ERROR_SEVERITY() AS ErrorServerity, ERROR_STATE() AS ErrorState, ";
                        command += " ERROR_PROCEDURE() AS ErrorProcedure, ERROR_LINE() AS ErrorLine, ERROR_MESSAGE() AS ErrorMessage; ";
                        command += " IF @@TRANCOUNT > 0 ROLLBACK TRANSACTION; ";
                        command += " END CATCH; ";
                        // Commits only if the transaction is still open, that is, when the CATCH
                        // block did not roll it back.
                        command += " IF @@TRANCOUNT > 0 COMMIT TRANSACTION;  ";
                        
                        try
                        {
                            sql.CommandText = command;
                            sql.CommandType = CommandType.Text;
                            sql.Connection = sqlCon;
                            sql.Parameters.Clear();
                            // A null kFirma is sent as DBNull.
                            sql.Parameters.AddWithValue("@kFirma", (object)kFirma ?? DBNull.Value);
                            sql.Parameters.AddWithValue("@kRechnung", (object)item.Name ?? DBNull.Value);
                            sql.ExecuteNonQuery();
                        }
                        catch {
                            // The failing batch text is stored in debitConnect.oldQuery and the
                            // loop goes on with the next item.
                            debitConnect.oldQuery = command;
                        }
                    }
                    sqlCon.Close();
                    // Runs once after all items are processed.
                    checkAktion();
                }
                
            }
            else
            {
                // Called when nothing is selected.
                nurEinenDatensatzAuswaehlen();
            }

        }
    }
}
