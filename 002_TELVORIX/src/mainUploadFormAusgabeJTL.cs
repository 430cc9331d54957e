/*
 * Runs a batch of invoice orders against a remote web service and shows one result row per
 * invoice. On load the form checks the service with a handshake, then starts getSync on a
 * background thread that walks the static inputItems list. For payment reminders each item is
 * queued to the thread pool; for the other two actions items run one after another on that thread.
 * Each item repeats the handshake, then checks the cancel flag, its dunning stop and, for dunning
 * and collection, its country, and ends in a success or error row whose names and invoice number
 * are read from the client database. Each row advances a progress bar whose maximum is syncErg.
 * When the bar fills, isBusy clears so the close guard allows closing, and the button changes from
 * Abbrechen to Schliessen.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace TELVORIX
{
    public class mainUploadFormAusgabeJTL : Form
    {
        /// <summary>
        /// Passed unchanged to zeAuftragDLL for every payment-reminder order; being static, it
        /// holds the same value for every instance of the form.
        /// </summary>
        public static bool updateMahnstufe;
        /// <summary>
        /// Raised with Interlocked.Increment once per item queued to the thread pool; only the
        /// payment-reminder path queues items.
        /// </summary>
        private static int _threadCounter;
        /// <summary>
        /// Set by the Abbrechen button. Each item that starts after this reads true and gets an
        /// 'Abbruch durch Benutzer' error row instead of being sent, while items already past the
        /// check still run.
        /// </summary>
        public bool abbrechen;
        /// <summary>
        /// Drives the close guard in waitforStop; set right after the worker thread starts and
        /// cleared when the progress bar reaches its maximum or getSync catches an exception.
        /// </summary>
        public bool isBusy;
        public System.Diagnostics.Stopwatch stopwatch;
        private System.ComponentModel.IContainer components;
        private Label label2;
        private Label status;
        private Label label3;
        private ProgressBar progressBar1;
        private Button Schliessen;
        private Label label4;
        private ListView listView1;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader5;
        /// <summary>
        /// Keys returned by successful payment-reminder orders, filled from pool threads under a
        /// lock on the list itself.
        /// </summary>
        public List<int> kListe = new List<int>();
        public int threadSize = 75;
        private Panel panel1;
        private Label headlineText;
        private PictureBox pictureBox1;

        /// <summary>
        /// Hooks waitforStop to FormClosing so a running batch blocks every close request,
        /// including the window's close box.
        /// </summary>
        public mainUploadFormAusgabeJTL()
        {
            InitializeComponent();
            isError = false;
            FormClosing += waitforStop;
        }

        /// <summary>
        /// Number of items expected; it becomes the progress bar maximum and appears in the
        /// completion text.
        /// </summary>
        public static int syncErg { get; set; }
        public static string mandDB { get; set; }
        /// <summary>
        /// Handed to each UploadData as its kMandant string.
        /// </summary>
        public static int mandID { get; set; }
        public bool isError { get; set; }
        public string user { get; set; }
        public string authCode { get; set; }
        public string BSid { get; set; }
        public bool dataMissing { get; set; }
        public static int readySynced { get; set; }
        /// <summary>
        /// Items the batch walks in getSync; each supplies kRechnung, mahnstopplvl and cLand.
        /// </summary>
        public static List<lvItemData> inputItems { get; set; }
        /// <summary>
        /// Selects the per-item path: 'Zahlungserrinerungen', 'Mahnungen' or 'Inkasso Aufträge';
        /// only the first runs items on the thread pool.
        /// </summary>
        public static string aktion { get; set; }

        public string stringbuilder()
        {
            return debitConnect.stringbuilder();
        }

        /// <summary>
        /// Cancels the close request while isBusy is true, after telling the user to wait.
        /// </summary>
        private void waitforStop(object sender, FormClosingEventArgs e)
        {
            if (isBusy)
            {
                MessageBox.Show("Bitte warten Sie, bis alle Vorgänge abgeschlossen wurden.");
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Asks the web service for its status and returns the status string. Any exception is
        /// logged as the service being offline and becomes 'Error', so callers only need to test
        /// for 'OK'. It runs once at load and once for every item.
        /// </summary>
        private string handshake()
        {
            try
            {
                ws.VOPservice paymentEBService = new ws.VOPservice();
                ws.handshakearray endresult = new ws.handshakearray();
                endresult = paymentEBService.handshake();
                return endresult.status;
            }
            catch
            {
                debitConnect.insertLogBuch("0", MainForm.UserId, "Kommunikation", "0", "0", "Webservice Offline", debitConnect.dtNow, "10");//log
                return "Error";
            }
        }

        /// <summary>
        /// Shows the server status, resets the shared zeDocumentList to an empty dictionary, and
        /// starts getSync on a new thread so the window stays responsive while items run.
        /// </summary>
        private void mainSyncForm_Load(object sender, EventArgs e)
        {
            switch (handshake())
            {
                case "OK":
                    status.Text = "V.O.P Server erreichbar";
                    status.ForeColor = Color.Green;
                    break;

                case "Error":
                    status.Text = "V.O.P Server leider nicht erreichbar.";
                    status.ForeColor = Color.Green;
                    break;

                default:
                    status.ForeColor = Color.Green;
                    status.Text = "V.O.P Server leider nicht erreichbar.";
                    break;
            }

            debitConnect.zeDocumentList = null;
            debitConnect.zeDocumentList = new Dictionary<string, List<string>>();

            // The batch starts whatever the handshake above returned; each item does its own
            // handshake and fails on its own if the server cannot be reached.
            var t = new System.Threading.Thread(getSync);
            t.Start();
            isBusy = true;
        }

        /// <summary>
        /// Adds a red error row for one invoice and advances the progress bar. The lookup and the
        /// row run through Invoke on the UI thread, so they only happen when the caller is a worker
        /// thread, as every caller here is. The left join from tRechnung gives empty names for an
        /// invoice without a customer, and an unknown kRechnung adds no row but still steps the
        /// bar.
        /// </summary>
        private void insertListViewFehler(string krechnung, string msg)
        {
            if (listView1.InvokeRequired)
            {
                listView1.Invoke(new MethodInvoker(delegate
                {
                    var con = new SqlConnection(debitConnect.stringbuilder());
                    var sqlComm = new SqlCommand();
                    con.Open();

                    // Switches to the client database MainForm.MandDb before the select; kRechnung
                    // goes in as a parameter, and null becomes DBNull.
                    sqlComm.CommandText = "use " + MainForm.MandDb + "; select dbo.tKunde.cVorname,dbo.tKunde.cName,dbo.tRechnung.cRechnungsNr from dbo.trechnung left join dbo.tkunde on dbo.trechnung.tKunde_kKunde = dbo.tkunde.kKunde where dbo.trechnung.kRechnung = @krechnung";
                    sqlComm.CommandType = System.Data.CommandType.Text;
                    sqlComm.Parameters.AddWithValue("@krechnung", (object)krechnung ?? DBNull.Value);
                    sqlComm.Connection = con;

                    var sqlReader = sqlComm.ExecuteReader();

                    while (sqlReader.Read())
                    {
                        var lvItem = new ListViewItem(sqlReader[0].ToString());
                        lvItem.SubItems.Add(sqlReader[1].ToString());
                        lvItem.SubItems.Add(sqlReader[2].ToString());
                        lvItem.SubItems.Add("Fehler : " + msg);
                        lvItem.BackColor = Color.LightCoral;
                        listView1.Items.Add(lvItem);
                    }

                    sqlReader.Close();
                    con.Close();
                }));
            }
            // Every item reaches this method or insertListView exactly once, so one invoice
            // advances the bar by one step.
            SetProgressBarValueTHREAD();
        }

        /// <summary>
        /// Same lookup as insertListViewFehler, but adds a plain row marked 'Abgeschlossen' for an
        /// invoice that was sent, then steps the bar.
        /// </summary>
        private void insertListView(string krechnung)
        {
            if (listView1.InvokeRequired)
            {
                listView1.Invoke(new MethodInvoker(delegate
                {
                    var con = new SqlConnection(debitConnect.stringbuilder());
                    var sqlComm = new SqlCommand();
                    con.Open();

                    sqlComm.CommandText = "use " + MainForm.MandDb + "; select dbo.tKunde.cVorname,dbo.tKunde.cName,dbo.tRechnung.cRechnungsNr from dbo.trechnung left join dbo.tkunde on dbo.trechnung.tKunde_kKunde = dbo.tkunde.kKunde where dbo.trechnung.kRechnung = @krechnung";
                    sqlComm.CommandType = System.Data.CommandType.Text;
                    sqlComm.Parameters.AddWithValue("@krechnung", (object)krechnung ?? DBNull.Value);
                    sqlComm.Connection = con;

                    var sqlReader = sqlComm.ExecuteReader();

                    while (sqlReader.Read())
                    {
                        var lvItem = new ListViewItem(sqlReader[0].ToString());
                        lvItem.SubItems.Add(sqlReader[1].ToString());
                        lvItem.SubItems.Add(sqlReader[2].ToString());
                        lvItem.SubItems.Add("Abgeschlossen");
                        listView1.Items.Add(lvItem);
                    }

                    sqlReader.Close();
                    con.Close();
                }));
            }
            SetProgressBarValueTHREAD();
        }

        private void uploadDataToBELMEFENThread(object input)
        {
            // Any handshake answer other than "OK" sends nothing; the item gets an error row and
            // its progress step.
            switch (handshake())
            {
                case "OK":
                    switch (aktion)
                    {
                        case "Zahlungserrinerungen":
                            zeVorSend(input);
                            break;

                        case "Mahnungen":
                            maVorSend(input);
                            break;

                        case "Inkasso Aufträge":
                            inVorSend(input);
                            break;
                    }
                    break;

                default:
                    insertListViewFehler(((UploadData)input).kRechnung, "V.O.P Server leider nicht erreichbar.");
                    break;
            }
        }

        /// <summary>
        /// Sets the bar maximum to syncErg on the UI thread, then hands each input item to the
        /// single-threaded or pooled path. For payment reminders the loop only queues work and ends
        /// at once, so completion is detected by the bar reaching syncErg, not by this method
        /// returning.
        /// </summary>
        private void getSync()
        {
            setProgressbarStart();
            var multiThread = false;
            if (aktion == "Zahlungserrinerungen")
            {
                multiThread = true;
            }
            // Any exception stops the remaining items; the catch shows it and lets the form close,
            // as the progress bar then never reaches syncErg.
            try
            {
                // Throws if the current KFirma has no login entry, before any item is processed.
                var userData = DebitConnectCore.userClass.belmefenLoginData[MainForm.KFirma];

                foreach (var lvItem in inputItems)
                {
                    if (multiThread)
                    {
                        // mahnstopplvl travels on as UploadData.mahnstopp and is compared with '0'
                        // in the send methods.
                        startMultiThreading(lvItem.kRechnung, mandID.ToString(), MainForm.KFirma, lvItem.mahnstopplvl, lvItem.cLand);
                    }
                    else
                    {
                        startSingleThread(lvItem.kRechnung, mandID.ToString(), MainForm.KFirma, lvItem.mahnstopplvl, lvItem.cLand);
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.ToString());
                Program.core.dbsettings.logExceptions(exception, false, "bootstrapGetSync", "0");
                isBusy = false;
                enableButton();
            }
        }

        /// <summary>
        /// Returns true without asking for the nine listed countries. For any other country it
        /// shows the foreign-collection notice and returns what the dialog left in
        /// hinweise.returnValue. Example: 'Schweiz' opens the dialog, and declining makes inVorSend
        /// record 'Inkasso International'.
        /// </summary>
        private bool checkLand(string cLand)
        {
            var returnval = true;
            switch (cLand)
            {
                case "Deutschland":
                case "Niederlande":
                case "Polen":
                case "Österreich":
                case "Belgien":
                case "Luxemburg":
                case "Dänemark":
                case "Frankreich":
                case "Liechtenstein":
                    break;

                default:
                    var x = new DebitConnectCore.forms.hinweise(DebitConnectCore.texte.text.aauslandsinkasso, null, false);
                    x.ShowDialog();
                    if (!DebitConnectCore.forms.hinweise.returnValue)
                    {
                        returnval = false;
                    }
                    break;
            }

            return returnval;
        }

        /// <summary>
        /// Uses the same country list as checkLand, but for dunning. A listed country sets land;
        /// any other opens the dunning notice, and accepting it sets inkasso so maVorSend files a
        /// collection order instead of a dunning order.
        /// </summary>
        private validMahnservice checkLandMahnservice(string cLand)
        {
            var returnval = new validMahnservice();
            switch (cLand)
            {
                case "Deutschland":
                case "Niederlande":
                case "Polen":
                case "Österreich":
                case "Belgien":
                case "Luxemburg":
                case "Dänemark":
                case "Frankreich":
                case "Liechtenstein":
                    returnval.land = true;
                    break;

                default:
                    var x = new DebitConnectCore.forms.hinweise(DebitConnectCore.texte.text.amahnservice, null, false);
                    x.ShowDialog();
                    if (DebitConnectCore.forms.hinweise.returnValue)
                    {
                        returnval.inkasso = true;
                    }
                    break;
            }

            return returnval;
        }

        /// <summary>
        /// Handles one item on the dunning path. It checks the cancel flag, then the dunning stop
        /// (only mahnstopp '0' is sent), then the country. A listed country gets maAuftrag, an
        /// accepted foreign one gets inAuftrag, and a declined one gets an 'Inkasso International'
        /// error row.
        /// </summary>
        private void maVorSend(object input)
        {
            var data = (UploadData)input;
            if (!abbrechen)
            {
                // Nur übermitteln wenn kein MS vorhanden.
                if (data.mahnstopp == "0")
                {
                    var land = checkLandMahnservice(data.land);
                    if (land.land)
                    {
                        var ergData = Program.core.auftrag.maAuftrag(data.kRechnung, false, false);
                        if (!ergData.isError)
                        {
                            insertListView(data.kRechnung);
                        }
                        else
                        {
                            insertListViewFehler(data.kRechnung, ergData.errMsg);
                        }
                    }
                    else
                    {
                        if (land.inkasso)
                        {
                            var ergData = Program.core.auftrag.inAuftrag(data.kRechnung, false, false);
                            if (!ergData.isError)
                            {
                                insertListView(data.kRechnung);
                            }
                            else
                            {
                                insertListViewFehler(data.kRechnung, ergData.errMsg);
                            }
                        }
                        else
                        {
                            insertListViewFehler(data.kRechnung, "Inkasso International");
                        }
                    }
                }
                else
                {
                    insertListViewFehler(data.kRechnung, "Achtung Mahnstopp!");
                }
            }
            else
            {
                insertListViewFehler(data.kRechnung, "Abbruch durch Benutzer");
            }
        }

        /// <summary>
        /// Handles one item on the collection path with the same cancel and dunning-stop checks as
        /// maVorSend; checkLand then decides whether inAuftrag is called, and a declined foreign
        /// country gets 'Inkasso International'.
        /// </summary>
        private void inVorSend(object input)
        {
            var data = (UploadData)input;
            if (!abbrechen)
            {
                if (data.mahnstopp == "0")
                {
                    if (checkLand(data.land))
                    {
                        var ergData = Program.core.auftrag.inAuftrag(data.kRechnung, false, false);
                        if (!ergData.isError)
                        {
                            insertListView(data.kRechnung);
                        }
                        else
                        {
                            insertListViewFehler(data.kRechnung, ergData.errMsg);
                        }
                    }
                    else
                    {
                        insertListViewFehler(data.kRechnung, "Inkasso International");
                    }
                }
                else
                {
                    insertListViewFehler(data.kRechnung, "Achtung Mahnstopp!");
                }
            }
            else
            {
                insertListViewFehler(data.kRechnung, "Abbruch durch Benutzer");
            }
        }

        private void startAusgabeAsync()
        {
        }

        /// <summary>
        /// Handles one item on the payment-reminder path, run on pool threads. The mailing options
        /// are read from debitConnect's static fields when each item runs, and no country check is
        /// made here.
        /// </summary>
        private void zeVorSend(object input)
        {
            var data = (UploadData)input;
            if (!abbrechen)
            {
                // Nur übermitteln wenn kein MS vorhanden.
                if (data.mahnstopp == "0")
                {
                    var ergData = Program.core.auftrag.zeAuftragDLL(data.kRechnung,
                        debitConnect.zeVersandArt,
                        debitConnect.zeCCAdresse,
                        debitConnect.zeRechnungVersenden,
                        debitConnect.zeCCBenutzen, updateMahnstufe, debitConnect.zekFormularVorlage);
                    if (!ergData.isError)
                    {
                        // kListe is a plain List<int> written from several thread-pool threads at
                        // once in the payment-reminder path, so each write takes its lock.
                        lock (kListe)
                        {
                            kListe.Add(ergData.returnKey);
                        }
                        insertListView(data.kRechnung);
                    }
                    else
                    {
                        insertListViewFehler(data.kRechnung, ergData.errMsg);
                    }
                }
                else
                {
                    insertListViewFehler(data.kRechnung, "Achtung Mahnstopp!");
                }
            }
            else
            {
                insertListViewFehler(data.kRechnung, "Abbruch durch Benutzer");
            }
        }

        /// <summary>
        /// Packs the item into UploadData and runs it on the calling thread, which is getSync's
        /// thread. Items therefore finish in input order, and a country dialog holds back the next
        /// item until it is answered.
        /// </summary>
        private void startSingleThread(string kRechnung, string kMandant, string kFirma, string mahnstopp, string land)
        {
            var data =
                new UploadData
                {
                    kRechnung = kRechnung,
                    kMandant = kMandant,
                    kFirma = kFirma,
                    mahnstopp = mahnstopp,
                    land = land
                };
            uploadDataToBELMEFENThread(data);
        }

        /// <summary>
        /// Packs the item and queues it on the thread pool. Items may run in parallel and finish in
        /// any order, so rows and progress steps arrive out of input order.
        /// </summary>
        private void startMultiThreading(string kRechnung, string kMandant, string kFirma, string mahnstopp, string land)
        {
            var data =
                new UploadData
                {
                    kRechnung = kRechnung,
                    kMandant = kMandant,
                    kFirma = kFirma,
                    mahnstopp = mahnstopp,
                    land = land
                };
            System.Threading.Interlocked.Increment(ref _threadCounter);
            System.Threading.ThreadPool.QueueUserWorkItem(uploadDataToBELMEFENThread, data);
        }

        private void closeButton()
        {
            Schliessen.Enabled = true;
            Schliessen.Text = "Schliessen";
        }

        /// <summary>
        /// Runs closeButton on the UI thread when called from a worker. The button then reads
        /// 'Schliessen', so the next click closes the form instead of setting abbrechen.
        /// </summary>
        private void enableButton()
        {
            if (Schliessen.InvokeRequired)
            {
                Schliessen.Invoke(new MethodInvoker(delegate
                {
                    closeButton();
                }));
            }
            else
            {
                closeButton();
            }
        }

        /// <summary>
        /// Example: with Maximum 10, x = 3 shows '3 / 10  Datensätze Übertragen', and x = 10 shows
        /// the success text with syncErg and aktion.
        /// </summary>
        private void changelabeltext(int x)
        {
            if (x == progressBar1.Maximum)
            {
                label4.Text = "Daten erfolgreich übertragen. (" + syncErg + " " + aktion + ")";
            }
            else
            {
                label4.Text = x + " / " + progressBar1.Maximum + "  Datensätze Übertragen";
            }
        }

        /// <summary>
        /// Setting Maximum to syncErg with Step 1 makes each result row one unit of the bar;
        /// PerformStep stops at Maximum, so extra steps do not push the value past it.
        /// </summary>
        private void setStartValue()
        {
            progressBar1.Maximum = syncErg;
            progressBar1.Step = 1;
        }

        private void close()
        {
            this.Close();
        }

        /// <summary>
        /// Sets the bar range on the UI thread. getSync calls this from its worker thread before
        /// any item runs, so the first step already counts against syncErg.
        /// </summary>
        private void setProgressbarStart()
        {
            if (progressBar1.InvokeRequired)
            {
                progressBar1.Invoke(new MethodInvoker(delegate
                {
                    setStartValue();
                }));
            }
            else
            {
                setStartValue();
            }
        }

        /// <summary>
        /// Variant that steps the bar and shows countx instead of the bar value; unlike
        /// SetProgressBarValueTHREAD it does not clear isBusy.
        /// </summary>
        private void SetProgressBarValue(int countx)
        {
            if (progressBar1.InvokeRequired)
            {
                progressBar1.Invoke(new MethodInvoker(delegate
                {
                    progressBar1.PerformStep();
                }));
                label4.Invoke(new MethodInvoker(delegate
                {
                    changelabeltext(countx);
                }));
                if (progressBar1.Value == syncErg)
                {
                    enableButton();
                }
            }
            else
            {
                progressBar1.PerformStep();
            }
        }

        /// <summary>
        /// Advances the bar by one from a worker thread and, once it is full, clears isBusy and
        /// enables the close button. Each Invoke waits for the UI thread, so the value read
        /// afterwards already includes this step. Called on the UI thread, it only steps the bar.
        /// Exceptions are logged rather than thrown, so a failed update does not break the calling
        /// item.
        /// </summary>
        private void SetProgressBarValueTHREAD()
        {
            try
            {
                if (progressBar1.InvokeRequired)
                {
                    progressBar1.Invoke(new MethodInvoker(delegate
                    {
                        progressBar1.PerformStep();
                    }));
                    // Runs on a worker thread after the step above, so the step that fills the
                    // bar clears isBusy and the FormClosing guard lets the form close.
                    if (progressBar1.Maximum == progressBar1.Value)
                    {
                        isBusy = false;
                    }

                    label4.Invoke(new MethodInvoker(delegate
                    {
                        changelabeltext(progressBar1.Value);
                    }));
                    if (progressBar1.Value == syncErg)
                    {
                        enableButton();
                    }
                }
                else
                {
                    progressBar1.PerformStep();
                }
            }
            catch (Exception exception)
            {
                Program.core.dbsettings.logExceptions(exception, false, "PROGRESSBAR", "0");
            }
        }

        /// <summary>
        /// The button text holds the state: while it reads 'Abbrechen' a click sets abbrechen, and
        /// once enableButton renames it to 'Schliessen' a click closes the form.
        /// </summary>
        private void Schliessen_Click(object sender, EventArgs e)
        {
            if (Schliessen.Text == "Schliessen")
            {
                this.Close();
            }
            else
            {
                abbrechen = true;
            }
        }

        /// <summary>
        /// Disposes the designer's component container before the base form disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a header panel with status labels, a four-column details list (first
        /// name, last name, invoice number, status) matching the rows the insert methods add, the
        /// progress bar, and the button, which starts as 'Abbrechen'.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(mainUploadFormAusgabeJTL));
            this.label2 = new System.Windows.Forms.Label();
            this.status = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.Schliessen = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = (new System.Windows.Forms.ColumnHeader());
            this.columnHeader2 = (new System.Windows.Forms.ColumnHeader());
            this.columnHeader3 = (new System.Windows.Forms.ColumnHeader());
            this.columnHeader5 = (new System.Windows.Forms.ColumnHeader());
            this.panel1 = new System.Windows.Forms.Panel();
            this.headlineText = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(59, 28);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(206, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Verfolgen Sie hier den Übermittlungsstatus";
            // 
            // status
            // 
            this.status.AutoSize = true;
            this.status.Location = new System.Drawing.Point(457, 40);
            this.status.Name = "status";
            this.status.Size = new System.Drawing.Size(119, 13);
            this.status.TabIndex = 3;
            this.status.Text = "V.O.P Server erreichbar";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 44);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(43, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Status :";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(9, 343);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(446, 23);
            this.progressBar1.TabIndex = 5;
            // 
            // Schliessen
            // 
            this.Schliessen.Location = new System.Drawing.Point(466, 343);
            this.Schliessen.Name = "Schliessen";
            this.Schliessen.Size = new System.Drawing.Size(106, 23);
            this.Schliessen.TabIndex = 6;
            this.Schliessen.Text = "Abbrechen";
            this.Schliessen.UseVisualStyleBackColor = true;
            this.Schliessen.Click += new EventHandler(this.Schliessen_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(59, 44);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(168, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Datenübertragung wird gestartet...";
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader5});
            this.listView1.GridLines = true;
            this.listView1.Location = new System.Drawing.Point(9, 68);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(562, 269);
            this.listView1.TabIndex = 8;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Vorname";
            this.columnHeader1.Width = 80;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Nachname";
            this.columnHeader2.Width = 82;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "RechnungsNr";
            this.columnHeader3.Width = 89;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Status";
            this.columnHeader5.Width = 151;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.headlineText);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.status);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(588, 62);
            this.panel1.TabIndex = 9;
            // 
            // headlineText
            // 
            this.headlineText.AutoSize = true;
            this.headlineText.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.headlineText.ForeColor = System.Drawing.Color.Maroon;
            this.headlineText.Location = new System.Drawing.Point(59, 7);
            this.headlineText.Name = "headlineText";
            this.headlineText.Size = new System.Drawing.Size(141, 18);
            this.headlineText.TabIndex = 3;
            this.headlineText.Text = "Datenübertragung";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::TELVORIX.Properties.Resources.VELVENEX_logo_kl;
            this.pictureBox1.Location = new System.Drawing.Point(8, 6);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(47, 35);
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // mainUploadFormAusgabeJTL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.ClientSize = new System.Drawing.Size(588, 377);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.Schliessen);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "mainUploadFormAusgabeJTL";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Beauftragungsassistent";
            this.Load += new EventHandler(this.mainSyncForm_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
