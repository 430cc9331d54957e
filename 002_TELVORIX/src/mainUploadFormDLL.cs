/*
 * Runs a batch of per-invoice orders against the V.O.P web service and shows one result row per
 * invoice plus a progress bar. Callers set the static aktion, inputItems, syncErg and mandID
 * before the form loads. Load checks the service with a handshake and then starts getSync on a new
 * thread. getSync sizes the progress bar to syncErg and sends each invoice through
 * uploadDataToBELMEFENThread, either on the thread pool (payment reminders) or one after another;
 * that method picks one of the four *VorSend methods by aktion. Those methods end in
 * insertListView or insertListViewFehler, which add a row on the UI thread and step the bar; once
 * the bar is full, isBusy clears and the cancel button becomes a close button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DebitConnectCore;

namespace TELVORIX
{
    public partial class mainUploadFormDLL : Form
    {
        public mainUploadFormDLL()
        {
            InitializeComponent();
            // Hooked after InitializeComponent so that every close attempt, including the Close
            // call from the button, goes through waitforStop.
            this.FormClosing += new FormClosingEventHandler(waitforStop);
        }

        /// <summary>
        /// Number of invoices expected; it becomes the progress bar's Maximum and must equal the
        /// count of inputItems. If it is larger, the bar never fills and isBusy stays true; if it
        /// is smaller, the bar fills before the last invoices finish.
        /// </summary>
        public static int syncErg { get; set; }
        /// <summary>
        /// Only zeVorSend in this class reads it; it is passed unchanged to ZeAuftrag.
        /// </summary>
        public static bool updateMahnstufe = false;
        public static int mandID { get; set; }
        /// <summary>
        /// Rows to send; each supplies kRechnung, mahnstopplvl and cLand to the send path.
        /// </summary>
        public static List<lvItemData> inputItems { get; set; }
        /// <summary>
        /// Selects the send path; the accepted values are the four case labels in
        /// uploadDataToBELMEFENThread, and "Zahlungserrinerungen" also switches getSync to the
        /// thread pool. Any other value sends nothing and steps no progress.
        /// </summary>
        public static string aktion { get; set; }
        private static int _threadCounter = 0;
        /// <summary>
        /// Set by the cancel button on the UI thread and read by each send method before it sends.
        /// Once it is set, the remaining invoices get an "Abbruch durch Benutzer" row, which still
        /// steps the bar so the run can finish.
        /// </summary>
        private bool abbrechen = false;
        private bool isBusy = false;

        /// <summary>
        /// Closing is refused while isBusy is true; the flag clears once the progress bar reaches
        /// its Maximum, so the form can only close after every invoice has produced a result row,
        /// or after the run has stopped on an error that getSync shows.
        /// </summary>
        private void waitforStop(object sender, FormClosingEventArgs e)
        {
            if (isBusy == true)
            {
                MessageBox.Show("Bitte warten Sie, bis alle Vorgänge abgeschlossen wurden. " + progressBar1.Value + "/" + progressBar1.Maximum);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Creates a fresh service proxy per call and returns the status field of its handshake
        /// reply. Any exception is logged to the log book and turned into the string "Error", so
        /// callers never see an exception from here.
        /// </summary>
        private string handshake()
        {
            try
            {
                ws.VOPservice belmefenSRV = new ws.VOPservice();
                return belmefenSRV.handshake().status;
            }
            catch
            {
                debitConnect.insertLogBuch("0", MainForm.UserId, "Kommunikation", "0", "0", "Webservice Offline", debitConnect.dtNow, "10");

                return "Error";
            }
        }

        private void mainSyncForm_Load(object sender, EventArgs e)
        {
            // Only "OK" counts as reachable; "Error" and any other status get the unreachable
            // text.
            switch (handshake())
            {
                case "OK":
                    status.Text = "V.O.P Server erreichbar";
                    status.ForeColor = System.Drawing.Color.Green;
                    break;

                case "Error":
                    status.Text = "V.O.P Server leider nicht erreichbar.";
                    status.ForeColor = System.Drawing.Color.Green;
                    break;

                default:
                    status.ForeColor = System.Drawing.Color.Green;
                    status.Text = "V.O.P Server leider nicht erreichbar.";
                    break;
            }

            // Replaced with an empty dictionary before the worker starts, so this run begins with
            // no entries in it.
            debitConnect.zeDocumentList = new Dictionary<string, List<string>>();

            // getSync runs on its own thread so the handshakes and database calls don't block the
            // form; every UI update from it goes through Invoke.
            System.Threading.Thread m_Thread = new System.Threading.Thread(getSync);
            m_Thread.Start();
            isBusy = true;
        }

        /// <summary>
        /// Adds a red row with the name, the invoice number and "Fehler : " plus msg for the given
        /// invoice key, then steps the progress bar. The query runs inside Invoke, so on the UI
        /// thread, and only when the caller is off the UI thread; the progress step happens either
        /// way. If the key matches no invoice, no row appears but the bar still moves, and each
        /// matching result row is added separately.
        /// </summary>
        private void insertListViewFehler(string krechnung, string msg)
        {
            if (listView1.InvokeRequired)
            {
                listView1.Invoke(new MethodInvoker(delegate ()
                {
                    System.Data.SqlClient.SqlConnection sqlConnection1 = new System.Data.SqlClient.SqlConnection(debitConnect.stringbuilder());
                    System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();

                    sqlConnection1.Open();

                    // The database name is bracket-quoted with any ] doubled, so the name cannot
                    // end the quoted identifier early; the invoice key goes in as a parameter. The
                    // left joins keep the invoice even when no order or billing address (nTyp = 1)
                    // exists, and DBNull.ToString then gives empty name cells.
                    cmd.CommandText = @"
                            use [" + MainForm.MandDb.Replace("]", "]]") + @"];

                            select
                                rechnungsadresse.cVorname,
                                rechnungsadresse.cName,
                                dbo.tRechnung.cRechnungsNr
                            from
                                dbo.trechnung
                                left join dbo.tBestellung
                                    on dbo.tBestellung.kBestellung = dbo.tRechnung.tBestellung_kBestellung
                                left join Verkauf.tAuftragAdresse as rechnungsadresse
                                    on rechnungsadresse.nTyp = 1
                                    and rechnungsadresse.kAuftrag = dbo.tBestellung.kBestellung
                                left join dbo.tkunde
                                    on dbo.trechnung.tKunde_kKunde = dbo.tkunde.kKunde
                            where
                                dbo.trechnung.kRechnung = @kRechnung";
                    // A null key becomes SQL NULL, which the = comparison does not match under
                    // default settings, so no row is added.
                    cmd.Parameters.AddWithValue("@kRechnung", (object)krechnung ?? DBNull.Value);
                    cmd.CommandType = System.Data.CommandType.Text;
                    cmd.Connection = sqlConnection1;

                    System.Data.SqlClient.SqlDataReader SqlDataReader = cmd.ExecuteReader();
                    while (SqlDataReader.Read())
                    {
                        ListViewItem item = new ListViewItem(SqlDataReader[0].ToString());

                        item.SubItems.Add(SqlDataReader[1].ToString());
                        item.SubItems.Add(SqlDataReader[2].ToString());
                        item.SubItems.Add("Fehler : " + msg);
                        item.BackColor = System.Drawing.Color.LightCoral;

                        listView1.Items.Add(item);
                    }
                    SqlDataReader.Close();
                    sqlConnection1.Close();
                }));
            }

            SetProgressBarValueTHREAD();
        }

        /// <summary>
        /// Same lookup, threading and progress step as insertListViewFehler, but the row reads
        /// "Abgeschlossen" and keeps the default background.
        /// </summary>
        private void insertListView(string krechnung)
        {
            if (listView1.InvokeRequired)
            {
                listView1.Invoke(new MethodInvoker(delegate ()
                {
                    System.Data.SqlClient.SqlConnection sqlConnection1 = new System.Data.SqlClient.SqlConnection(debitConnect.stringbuilder());
                    System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();

                    sqlConnection1.Open();

                    cmd.CommandText = @"
                            use [" + MainForm.MandDb.Replace("]", "]]") + @"];

                            select
                                rechnungsadresse.cVorname,
                                rechnungsadresse.cName,
                                dbo.tRechnung.cRechnungsNr
                            from
                                dbo.trechnung
                                left join dbo.tBestellung
                                    on dbo.tBestellung.kBestellung = dbo.tRechnung.tBestellung_kBestellung
                                left join Verkauf.tAuftragAdresse as rechnungsadresse
                                    on rechnungsadresse.nTyp = 1
                                    and rechnungsadresse.kAuftrag = dbo.tBestellung.kBestellung
                                left join dbo.tkunde
                                    on dbo.trechnung.tKunde_kKunde = dbo.tkunde.kKunde
                            where
                                dbo.trechnung.kRechnung = @kRechnung";
                    cmd.Parameters.AddWithValue("@kRechnung", (object)krechnung ?? DBNull.Value);
                    cmd.CommandType = System.Data.CommandType.Text;
                    cmd.Connection = sqlConnection1;

                    System.Data.SqlClient.SqlDataReader SqlDataReader = cmd.ExecuteReader();
                    while (SqlDataReader.Read())
                    {
                        ListViewItem item = new ListViewItem(SqlDataReader[0].ToString()); // Vorname
                        item.SubItems.Add(SqlDataReader[1].ToString()); // Nachname
                        item.SubItems.Add(SqlDataReader[2].ToString()); // RechNr
                        item.SubItems.Add("Abgeschlossen"); // Fehlermsg

                        listView1.Items.Add(item);
                    }
                    SqlDataReader.Close();
                    sqlConnection1.Close();
                }));
            }

            SetProgressBarValueTHREAD();
        }

        /// <summary>
        /// Each invoice repeats the handshake before sending. If the service is not "OK", nothing
        /// is sent and the invoice gets an error row, so the progress bar still moves.
        /// </summary>
        private void uploadDataToBELMEFENThread(object input)
        {
            if (handshake() == "OK")
            {
                // Each case's method decides per invoice between sending and an error row, and all
                // four end by stepping the bar.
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

                    case "Druckservice":
                        rgVorSend(input);
                        break;
                }
            }
            else
            {
                insertListViewFehler(((UploadData)input).kRechnung, "V.O.P Server leider nicht erreichbar.");
            }
        }

        private void getSync()
        {
            // Runs before any invoice so that Maximum is set before the first step arrives; Invoke
            // blocks until the UI thread has applied it.
            setProgressbarStart();
            // Only payment reminders are processed in parallel; the other actions send one invoice
            // after another on this thread, in inputItems order.
            bool zahlungserinnerung = false;

            if (aktion == "Zahlungserrinerungen")
            {
                zahlungserinnerung = true;
            }

            try
            {
                // The indexer runs for every run, so a company without login data fails here before
                // any invoice is sent. The thrown exception is shown and logged by the catch below.
                var kLvCheck = userClass.belmefenLoginData[MainForm.KFirma];

                // For reminders this loop only queues work and ends, and exceptions inside pool
                // callbacks do not reach the catch below. For the other actions, an exception from
                // a send stops the loop at that invoice.
                foreach (lvItemData row in inputItems)
                {
                    if (zahlungserinnerung == true)
                        startMultiThreading(row.kRechnung, mandID.ToString(), MainForm.KFirma, row.mahnstopplvl, row.cLand);
                    else
                        startSingleThread(row.kRechnung, mandID.ToString(), MainForm.KFirma, row.mahnstopplvl, row.cLand);

                    continue;
                }
            }
            catch (System.Exception e)
            {
                MessageBox.Show(e.ToString());
                Program.core.dbsettings.logExceptions(e, false, "bootstrapGetSync", "0");
                // The invoices that remain get no step, so the form is let go here.
                isBusy = false;
                enableButton();
            }
        }

        /// <summary>
        /// Returns true at once for the nine listed countries; matching is exact and
        /// case-sensitive. For any other value, null included, a modal notice is shown and its
        /// static returnValue decides.
        /// </summary>
        private bool checkLand(string cLand)
        {
            bool allowInkasso = true;

            if (cLand != "Deutschland" &&
                cLand != "Niederlande" &&
                cLand != "Polen" &&
                cLand != "Österreich" &&
                cLand != "Belgien" &&
                cLand != "Luxemburg" &&
                cLand != "Dänemark" &&
                cLand != "Frankreich" &&
                cLand != "Liechtenstein")
            {
                DebitConnectCore.forms.hinweise inkassoDialog = new DebitConnectCore.forms.hinweise(DebitConnectCore.texte.text.aauslandsinkasso);

                inkassoDialog.ShowDialog();
                if (DebitConnectCore.forms.hinweise.returnValue == false)
                {
                    allowInkasso = false;
                }
            }

            return allowInkasso;
        }

        /// <summary>
        /// Unlike checkLand, this sets one of two flags: land for the nine listed countries, or
        /// inkasso when the user agrees in the notice for any other country. If the user declines,
        /// neither flag is set here.
        /// </summary>
        private validMahnservice checkLandMahnservice(string cLand)
        {
            validMahnservice validForms = new validMahnservice();

            if (cLand != "Deutschland" &&
                cLand != "Niederlande" &&
                cLand != "Polen" &&
                cLand != "Österreich" &&
                cLand != "Belgien" &&
                cLand != "Luxemburg" &&
                cLand != "Dänemark" &&
                cLand != "Frankreich" &&
                cLand != "Liechtenstein")
            {
                DebitConnectCore.forms.hinweise inkassoDialog = new DebitConnectCore.forms.hinweise(DebitConnectCore.texte.text.amahnservice);

                inkassoDialog.ShowDialog();

                if (DebitConnectCore.forms.hinweise.returnValue == true)
                {
                    validForms.inkasso = true;
                }
            }
            else
            {
                validForms.land = true;
            }

            return validForms;
        }

        /// <summary>
        /// Checks run in this order: the cancel flag, then mahnstopp, then the country. mahnstopp
        /// must be exactly "0" to send; any other value, null included, yields an "Achtung
        /// Mahnstopp!" row. Listed countries go to MaAuftrag, a foreign invoice the user accepts
        /// goes to InAuftrag, and otherwise the row reads "Inkasso International".
        /// </summary>
        private void maVorSend(object input)
        {
            UploadData inputData = (UploadData)input;

            if (!abbrechen)
            {
                if (inputData.mahnstopp == "0")
                {
                    validMahnservice valid = checkLandMahnservice(inputData.land);

                    if (valid.land)
                    {
                        auftragError result = Program.core.auftrag.MaAuftrag(inputData.kRechnung);

                        if (!result.isError)
                        {
                            insertListView(inputData.kRechnung);
                        }
                        else
                        {
                            insertListViewFehler(inputData.kRechnung, result.errMsg);
                        }
                    }
                    else if (valid.inkasso)
                    {
                        // Foreign invoice accepted in the notice: it is sent through InAuftrag
                        // instead of MaAuftrag.
                        auftragError result = Program.core.auftrag.InAuftrag(inputData.kRechnung);

                        if (!result.isError)
                        {
                            insertListView(inputData.kRechnung);
                        }
                        else
                        {
                            insertListViewFehler(inputData.kRechnung, result.errMsg);
                        }
                    }
                    else
                    {
                        insertListViewFehler(inputData.kRechnung, "Inkasso International");
                    }
                }
                else
                {
                    insertListViewFehler(inputData.kRechnung, "Achtung Mahnstopp!");
                }
            }
            else
            {
                insertListViewFehler(inputData.kRechnung, "Abbruch durch Benutzer");
            }
        }

        /// <summary>
        /// Same order of checks as maVorSend. Listed countries and foreign ones the user accepts in
        /// checkLand go to InAuftrag; a declined foreign country gets "Inkasso International".
        /// </summary>
        private void inVorSend(object input)
        {
            UploadData inputData = (UploadData)input;
            if (!abbrechen)
            {
                if (inputData.mahnstopp == "0")
                {
                    if (checkLand(inputData.land))
                    {
                        auftragError result = Program.core.auftrag.InAuftrag(inputData.kRechnung);

                        if (!result.isError)
                        {
                            insertListView(inputData.kRechnung);
                        }
                        else
                        {
                            insertListViewFehler(inputData.kRechnung, result.errMsg);
                        }
                    }
                    else
                    {
                        insertListViewFehler(inputData.kRechnung, "Inkasso International");
                    }
                }
                else
                {
                    insertListViewFehler(inputData.kRechnung, "Achtung Mahnstopp!");
                }
            }
            else
            {
                insertListViewFehler(inputData.kRechnung, "Abbruch durch Benutzer");
            }
        }

        /// <summary>
        /// Checks only the cancel flag; mahnstopp and the country are not looked at for this
        /// action.
        /// </summary>
        private void rgVorSend(object input)
        {
            UploadData inputData = (UploadData)input;

            if (!abbrechen)
            {
                auftragError result = Program.core.auftrag.RgAuftrag(inputData.kRechnung);

                if (!result.isError)
                {
                    insertListView(inputData.kRechnung);
                }
                else
                {
                    insertListViewFehler(inputData.kRechnung, result.errMsg);
                }
            }
            else
            {
                insertListViewFehler(inputData.kRechnung, "Abbruch durch Benutzer");
            }
        }

        private void zeVorSend(object input)
        {
            UploadData inputData = (UploadData)input;
            if (!abbrechen)
            {
                if (inputData.mahnstopp == "0")
                {
                    // Apart from the invoice key, the send settings come from static fields on
                    // debitConnect and from updateMahnstufe. They must be set before the run and
                    // apply alike to every invoice in it.
                    auftragError result = Program.core.auftrag.ZeAuftrag(inputData.kRechnung, debitConnect.zeVersandArt, debitConnect.zeCCAdresse, debitConnect.zeRechnungVersenden, debitConnect.zeCCBenutzen, updateMahnstufe, debitConnect.zekFormularVorlage);

                    if (!result.isError)
                    {
                        insertListView(inputData.kRechnung);
                    }
                    else
                    {
                        insertListViewFehler(inputData.kRechnung, result.errMsg);
                    }
                }
                else
                {
                    insertListViewFehler(inputData.kRechnung, "Achtung Mahnstopp!");
                }
            }
            else
            {
                insertListViewFehler(inputData.kRechnung, "Abbruch durch Benutzer");
            }
        }

        /// <summary>
        /// Runs the send on the calling thread, so getSync waits for each invoice before starting
        /// the next.
        /// </summary>
        private void startSingleThread(string kRechnung, string kMandant, string kFirma, string mahnstopp, string land)
        {
            UploadData inputData = new UploadData();

            inputData.kRechnung = kRechnung;
            inputData.kMandant = kMandant;
            inputData.kFirma = kFirma;
            inputData.mahnstopp = mahnstopp;
            inputData.land = land;

            uploadDataToBELMEFENThread(inputData);
        }

        /// <summary>
        /// _threadCounter is raised atomically because queued items run in parallel. Nothing reads
        /// it.
        /// </summary>
        private void startMultiThreading(string kRechnung, string kMandant, string kFirma, string mahnstopp, string land)
        {
            UploadData inputData = new UploadData();

            inputData.kRechnung = kRechnung;
            inputData.kMandant = kMandant;
            inputData.kFirma = kFirma;
            inputData.mahnstopp = mahnstopp;
            inputData.land = land;

            System.Threading.Interlocked.Increment(ref _threadCounter);
            // inputData is the state object handed to uploadDataToBELMEFENThread; the pool decides
            // when it runs, so rows may appear out of inputItems order.
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(uploadDataToBELMEFENThread), inputData);
        }

        /// <summary>
        /// Touches the button directly, so it must run on the UI thread, which enableButton
        /// ensures. The text "Schliessen" is what Schliessen_Click checks to close rather than
        /// cancel.
        /// </summary>
        private void closeButton()
        {
            Schliessen.Enabled = true;
            Schliessen.Text = "Schliessen";
        }

        private void enableButton()
        {
            if (Schliessen.InvokeRequired)
            {
                Schliessen.Invoke(new MethodInvoker(delegate ()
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
        /// Example: with Maximum 5, x = 3 shows "3 / 5  Datensätze Übertragen", and x = 5 shows the
        /// success text with syncErg and aktion. The success text appears even when some rows were
        /// errors.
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
        /// Must run on the UI thread, which setProgressbarStart ensures. A negative syncErg makes
        /// the Maximum setter throw.
        /// </summary>
        private void setStartValue()
        {
            progressBar1.Maximum = syncErg;
            progressBar1.Step = 1;
        }

        private void setProgressbarStart()
        {
            if (progressBar1.InvokeRequired)
            {
                progressBar1.Invoke(new MethodInvoker(delegate ()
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
        /// Called once per finished invoice, possibly from several pool threads. The step, the
        /// completion checks and the label update are marshalled to the UI thread.
        /// </summary>
        private void SetProgressBarValueTHREAD()
        {
            try
            {
                progressBar1.Invoke(new MethodInvoker(delegate ()
                {
                    // PerformStep adds Step (1) and stops at Maximum, so extra calls cannot push
                    // Value past it.
                    progressBar1.PerformStep();
                    // Both completion checks run inside the same UI-thread callback, so steps from
                    // parallel workers are applied one at a time and only the last one sees Value
                    // equal to Maximum.
                    if (progressBar1.Maximum == progressBar1.Value)
                    {
                        isBusy = false;
                    }

                    // Because Maximum was set from syncErg, this normally fires together with the
                    // check above. enableButton is already on the UI thread here and calls
                    // closeButton directly.
                    if (progressBar1.Value == syncErg)
                    {
                        enableButton();
                    }
                }));

                // The label reads Value in a second Invoke, so with parallel workers it may show a
                // later count than this step's.
                label4.Invoke(new MethodInvoker(delegate ()
                {
                    changelabeltext(progressBar1.Value);
                }));
            }
            catch (System.Exception e)
            {
                // An exception from either Invoke is logged under "PROGRESSBAR" and not rethrown,
                // so the calling send method returns normally.
                Program.core.dbsettings.logExceptions(e, false, "PROGRESSBAR", "0");
            }
        }

        private void Schliessen_Click(object sender, EventArgs e)
        {
            // While the button reads "Abbrechen", a click only sets abbrechen. The form stays open
            // until the run ends and the text changes to "Schliessen".
            if (Schliessen.Text == "Schliessen")
                this.Close();
            else
                this.abbrechen = true;
        }
    }
}
