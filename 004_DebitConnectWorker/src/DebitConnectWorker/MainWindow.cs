/*
 * Runs a tray-resident worker that, after login, repeatedly processes every mandant listed in the
 * worker configuration table. For each one it does payment matching through a plugin, then
 * per-firm reminder, dunning and collection orders, then synchronisation and document upload, and
 * at the end it mails a status report. A System.Timers.Timer, or an immediate start, calls
 * TickTimer, which starts DoAllTasks on its own thread; that thread drives the other steps in
 * sequence and reaches the controls only through Invoke. The static flags _stopWorker and IsBusy
 * tie the pieces together: stop handlers set _stopWorker and the loops check it between items,
 * while IsBusy blocks closing, logout and overlapping ticks and lets WorkerEnde wait for the run
 * to end. SwitchMand must run before StartUploadTasks because it fills _settings for the current
 * mandant, and TickTimer must run before CreateReport because it creates _log and
 * _globaleEinstellungen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Threading;
using System.IO;

namespace DebitConnectWorker
{
    /// <summary>
    /// Lives for the whole session: minimizing hides it to the tray, logout re-runs the login
    /// dialog on the same instance, and the static fields keep their values across both.
    /// </summary>
    public class MainWindow : System.Windows.Forms.Form
    {
        public static bool Usecc = false;
        public static bool Rgbenutzen = false;
        public static int Zeversandart = 1;
        /// <summary>
        /// Set by InitWorkerData on the first auto-login start. Form1_Load and InitWorkerData take
        /// the auto-login path only while it is false, so later starts in the same process ask the
        /// user instead.
        /// </summary>
        static bool _firstStart = false;
        /// <summary>
        /// Handed with CurrentPass to config.init on every SwitchMand; this class never assigns
        /// either of them.
        /// </summary>
        public static string CurrentUser;
        public static string CurrentPass;
        /// <summary>
        /// Name of the mandant being processed. SetMandant sets it, and WriteProtokoll and
        /// WriteSysProtokoll copy it into their rows.
        /// </summary>
        public static string CurrentMandant;
        /// <summary>
        /// Mandant that automatischerLaufToolStripMenuItem_Click switches to before it opens the
        /// settings dialog; it is not assigned in this class.
        /// </summary>
        public static string LoginMand;
        /// <summary>
        /// Only set to false here, by logout. CheckLoginState treats a value still false after the
        /// login dialog closes as a failed login and closes the window.
        /// </summary>
        public static bool LoggedIn;
        /// <summary>
        /// True while a run is in progress: TickTimer starts no second run, WaitforStop cancels
        /// closing and logout is refused. The run steps keep setting it to true, and DoAllTasks
        /// clears it only at its end.
        /// </summary>
        public static bool IsBusy;
        /// <summary>
        /// Set when a reminder, dunning or collection order fails. While it is true,
        /// CheckAktionErlaubt rejects every further row and DoAllTasks skips StartUploadTasks for
        /// later mandants of the same run. DoAllTasks and StarteWorker reset it.
        /// </summary>
        private bool _errorInMahnwesen = false;

        /// <summary>
        /// Starts true, so a tick does nothing until StarteWorker or the tray start clears it. Stop
        /// handlers set it and the loops check it between items, so an order already being sent
        /// finishes before the run ends.
        /// </summary>
        private static bool _stopWorker = true;
        /// <summary>
        /// Stored worker settings from the caller. useAutoLogin, startNowOrIntervall and intervall
        /// decide how Form1_Load and InitWorkerData start, and the object is handed to the login
        /// dialog.
        /// </summary>
        private readonly DebitConnectCore.worker _autologin;
        /// <summary>
        /// Machine name passed with every setWorkerStarted and setWorkerRunning call, so the stored
        /// flags refer to this host.
        /// </summary>
        string _host = System.Net.Dns.GetHostName();
        /// <summary>
        /// Holds the plugin that StarteZahlungsabgleich checks and LoopZabgleich drives; created
        /// once per window.
        /// </summary>
        DebitConnectCore.ZaAbgleich _abgleich = new DebitConnectCore.ZaAbgleich();
        /// <summary>
        /// Recreated on each tick and by the email test. CreateReport reads useIntervallEmail and
        /// intervallEmail from it, so a report needs one of these to have run first.
        /// </summary>
        private DebitConnectCore.worker _globaleEinstellungen;

        /// <summary>
        /// Die erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.NotifyIcon trayicon;
        private System.Windows.Forms.ContextMenu cxTray;
        private System.Windows.Forms.MenuItem menuItem1;
        /// <summary>
        /// Per-firm settings of the current mandant, keyed by kFirma as text. LadeSettings rebuilds
        /// it on every successful SwitchMand and StartUploadTasks walks it.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, SettingsClass> _settings;
        private System.Windows.Forms.MenuStrip mainMenu;
        private System.Windows.Forms.ToolStripMenuItem dateiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem logoutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem beendenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem einstellungenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem automatischerLaufToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem startStopToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem startenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stopToolStripMenuItem;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem starttray;
        private System.Windows.Forms.MenuItem stoptray;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.ToolStripMenuItem intervallToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem interval3HMenuItem;
        private System.Windows.Forms.ToolStripMenuItem interval6HMenuItem;
        private System.Windows.Forms.ToolStripMenuItem interval12HMenuItem;
        private System.Windows.Forms.ToolStripMenuItem interval24HMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lOCKEntfernenToolStripMenuItem;
        private System.Windows.Forms.GroupBox firmengrp;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label statustext;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.TextBox firma;
        private System.Windows.Forms.TextBox mandant;
        private System.Windows.Forms.TextBox usr;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox workergrp;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage8;
        private System.Windows.Forms.ListView lvALF;
        private System.Windows.Forms.ColumnHeader columnHeader12;
        private System.Windows.Forms.ColumnHeader columnHeader13;
        private System.Windows.Forms.ColumnHeader columnHeader14;
        private System.Windows.Forms.ColumnHeader columnHeader15;
        private System.Windows.Forms.ColumnHeader columnHeader16;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.ListView lvZE;
        private System.Windows.Forms.ColumnHeader columnHeader17;
        private System.Windows.Forms.ColumnHeader columnHeader18;
        private System.Windows.Forms.ColumnHeader columnHeader19;
        private System.Windows.Forms.ColumnHeader columnHeader20;
        private System.Windows.Forms.ColumnHeader columnHeader21;
        private System.Windows.Forms.TabPage tabPage6;
        private System.Windows.Forms.ListView lvMA;
        private System.Windows.Forms.ColumnHeader columnHeader22;
        private System.Windows.Forms.ColumnHeader columnHeader23;
        private System.Windows.Forms.ColumnHeader columnHeader24;
        private System.Windows.Forms.ColumnHeader columnHeader25;
        private System.Windows.Forms.ColumnHeader columnHeader26;
        private System.Windows.Forms.TabPage tabPage7;
        private System.Windows.Forms.ListView lvIN;
        private System.Windows.Forms.ColumnHeader columnHeader27;
        private System.Windows.Forms.ColumnHeader columnHeader28;
        private System.Windows.Forms.ColumnHeader columnHeader29;
        private System.Windows.Forms.ColumnHeader columnHeader30;
        private System.Windows.Forms.ColumnHeader columnHeader31;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.ListView syncView;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.ListView protView;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ToolStripMenuItem emailtestToolStripMenuItem;
        /// <summary>
        /// Interval in milliseconds: 21600000 = 6 * 60 * 60 * 1000, matching the 6-hour item
        /// checked in the designer. Zero means a single run; DoAllTasks then stops the worker and
        /// WorkerEnde exits the application.
        /// </summary>
        private int _timerWaitCountMillis = 21600000;
        /// <summary>
        /// Thread of the current run, started by TickTimer with DoAllTasks. It is never joined;
        /// WorkerEnde polls IsBusy instead.
        /// </summary>
        private System.Threading.Thread _thread;
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, which is why every UI update
        /// goes through Invoke. InitWorkerData replaces it on each start with one using the
        /// interval current at that moment.
        /// </summary>
        private System.Timers.Timer _timer;
        /// <summary>
        /// Refreshed on each tick from istBELMEFEN. When true, orders are not sent but are counted
        /// as sent, and payments are fetched from one year back instead of three days.
        /// </summary>
        private bool _voptestmode;
        /// <summary>
        /// Limits CheckPrintLogError to one protocol entry per run; DoAllTasks resets it.
        /// </summary>
        private bool _printLogErrorOutput;
        /// <summary>
        /// Counters of one run. TickTimer creates a fresh instance so each report starts from zero.
        /// </summary>
        private workerStatus _log;
        /// <summary>
        /// Last filter built by GetZa; each SettingsClass also keeps its own copy in WhereZahlart.
        /// </summary>
        private string _whereZahlart;


        /// <summary>
        /// Registers this host as started before anything else; WaitforStop undoes that when the
        /// window really closes. The timer built here has no Elapsed handler and is disabled, so it
        /// never ticks, but it lets the stop handlers set Enabled before InitWorkerData has
        /// replaced it.
        /// </summary>
        public MainWindow(DebitConnectCore.worker settings)
        {
            _autologin = settings;
            InitializeComponent();
            Program.core.setWorkerStarted(true, _host);

            this.SizeChanged += Form1_Resize;
            trayicon.MouseDoubleClick += trayicon_MouseDoubleClick;
            _timer = new System.Timers.Timer(_timerWaitCountMillis);
            IsBusy = false;
            // Closing is cancelled while a run is active; see WaitforStop.
            this.FormClosing += WaitforStop;
            trayicon.Visible = true;
        }
       


        #region Init
        /// <summary>
        /// Calls config.init with the mandant name, an empty string, 0 and the login credentials,
        /// and reloads _settings only when init reports no error. On failure it returns false and
        /// _settings still holds the previous mandant's firms.
        /// </summary>
        private bool SwitchMand(string mand)
        {
            bool returner = false;

            if (!Program.core.config.init(mand, "", 0, CurrentUser, CurrentPass).isError)
            {
                LadeSettings();
                returner = true;
            }

            return returner;

        }

        /// <summary>
        /// Refuses to close while IsBusy is set, because the run thread is still using the window.
        /// When closing proceeds, the timer is disabled and the host's started flag is cleared in
        /// the database.
        /// </summary>
        private void WaitforStop(object sender, FormClosingEventArgs e)
        {
            if (IsBusy)
            {
                MessageBox.Show("Bitte Stoppen Sie erst den Worker");
                e.Cancel = true;

                return;
            }

            _timer.Enabled = false;
            Program.core.setWorkerStarted(false, _host);
        }

        
      
        /// <summary>
        /// Reads one row per firm of the worker table for userClass.mandID and turns each into a
        /// SettingsClass. The outer catch swallows every error, so a failure leaves the rows read
        /// so far, or an empty dictionary.
        /// </summary>
        private void LadeSettings()
        {
            
            _settings = new Dictionary<string, SettingsClass>();
            try
            {

                // The select list order fixes the rdr indexes used below: 0 kFirma, 1 ze, 2 zeArt,
                // 3 zeBCC, 4 zeRG, 5 ma, 6 in, 7 komplettAusgeliefert, 8 useMinBetrag, 9
                // mindestbetrag, and 10 and 11 the customer-group lists.
                var sql = @"
                    use eazybusiness;

                    select
                        kFirma,
                        ze,
                        zeArt,
                        zeBCC,
                        zeRG,
                        ma,
                        ""in"",
                        komplettAusgeliefert,
                        useMinBetrag,
                        mindestbetrag,
                        MSkKundengruppe,
                        INkKundengruppe
                    from
                        dbo.belmefenWorker
                    where
                        kMandant = @kMandant";

               SqlConnection conn = new SqlConnection(Program.core.dbsettings.stringbuilder());
                SqlCommand cmd = new SqlCommand();

                cmd.CommandText = sql;
                cmd.Parameters.AddWithValue("@kMandant", DebitConnectCore.userClass.mandID);
                conn.Open();

                cmd.CommandType = CommandType.Text;
                cmd.Connection = conn;
                SqlDataReader rdr = cmd.ExecuteReader();
                while (rdr.Read())
                {
                    SettingsClass input = new SettingsClass();

                   
                    // Only the exact text "1" sets a flag; any other value, including an empty
                    // one, leaves it false.
                    if (rdr[1].ToString() == "1")
                    {
                        input.Ze = true;
                    }

                    // Convert.ToInt32 throws on an empty or non-numeric value, which ends the
                    // whole load in the outer catch.
                    input.ZeArt = Convert.ToInt32(rdr[2].ToString());


                    if (rdr[4].ToString() == "1")
                    {
                        input.Rg = true;
                    }
                    if (rdr[5].ToString() == "1")
                    {
                        input.Ma = true;
                    }

                    if (rdr[6].ToString() == "1")
                    {
                        input.Inkasso = true;
                    }


                    if (rdr[7].ToString() == "1")
                    {
                        input.KomplettAusgeliefert = true;
                    }

                    if (rdr[8].ToString() == "1")
                    {
                        input.UseMinBetrag = true;
                    }

                    // double.Parse uses the current culture. If it fails, MinBetrag keeps its
                    // default and the row is still added.
                    try
                    {
                        input.MinBetrag = double.Parse(rdr[9].ToString());
                    }
                    catch (Exception)
                    {
                        

                    }

                    input.kFirma = Convert.ToInt32(rdr[0].ToString());
                   
                    // Runs a second query on its own connection while this reader is still open.
                    input.WhereZahlart = GetZa(input.kFirma.ToString());

                    try
                    {
                        // A firm missing from belmefenEmailData throws here, and the catch then
                        // leaves CcAdresse at its default and Cc false.
                        input.CcAdresse = DebitConnectCore.userClass.belmefenEmailData[rdr[0].ToString()].cBCC;

                        // Cc needs both the zeBCC flag and a non-empty address.
                        if (rdr[3].ToString() == "1" && !string.IsNullOrEmpty(input.CcAdresse))
                        {
                            input.Cc = true;
                        }
                    }
                    catch (Exception) { }


                    // An empty column splits into a list holding one empty string, not an empty
                    // list. Split(',') keeps spaces, so "3, 4" yields "3" and " 4".
                    input.OhnekKundenGruppeMahnservice = rdr[10].ToString().Split(',').ToList();
                    input.OhnekKundenGruppeInkasso = rdr[11].ToString().Split(',').ToList();


                    // Add throws on a duplicate kFirma, and the outer catch then stops loading at
                    // that row.
                    _settings.Add(rdr[0].ToString(), input);
                }


                rdr.Close();
                conn.Close();



            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds the payment-type filter for the proposal queries from the firm's selected payment
        /// types, reading the third column of each row. Example: rows with 5 and 7 give " (
        /// dbo.tbestellung.kZahlungsArt = 0 OR ... = 5 OR ... = 7  ) ", so type 0 is always allowed
        /// once any row exists. With no rows the result is " 1=1 ", which filters nothing. The
        /// result is also stored in _whereZahlart.
        /// </summary>
        private string GetZa(string kFirma)
        {
            string returner = " ( ";
            SqlConnection conn = new SqlConnection(Program.core.dbsettings.stringbuilder());
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = @"
                use eazybusiness;

                select
                    *
                from
                    eazybusiness.dbo.belmefenSelectedPaymentWorker
                where
                    kMandant = @kMandant
                    and kFirma = @kFirma";
            cmd.Parameters.AddWithValue("@kMandant", DebitConnectCore.userClass.mandID);
            cmd.Parameters.AddWithValue("@kFirma", kFirma);
            cmd.CommandType = CommandType.Text;
            cmd.Connection = conn;
            conn.Open();
            SqlDataReader rdr = cmd.ExecuteReader();


            int i = 0;
            returner +=" dbo.tbestellung.kZahlungsArt = 0 OR ";
            while (rdr.Read())
            {


                // The value is concatenated into the SQL text, not passed as a parameter.
                returner = returner + " dbo.tbestellung.kZahlungsArt = " + rdr[2] + " OR ";
                i++;





            }

            if (i < 1)
            {
                returner = " 1=1 ";
            }
            else
            {
                // Cuts the last three characters, "OR ", of the trailing " OR " before the closing
                // bracket is added.
                returner = returner.Substring(0, returner.Length - 3);
                returner += " ) ";
            }


            rdr.Close();
            conn.Close();

            _whereZahlart = returner;

            return _whereZahlart;
        }

        /// <summary>
        /// Switches through every mandant that has worker rows, in kMandant order, so the
        /// configuration ends on the last one. SwitchMand already reloads the settings on success,
        /// so LadeSettings runs twice per mandant. Afterwards the lists are cleared, the user and
        /// mandant names are shown and the panels are made visible.
        /// </summary>
        private void ShowForm()
        {
            var results = Program.core.dbsettings.getSQLResults(@"
                use eazybusiness;

                select
                    cName
                from
                    dbo.belmefenWorker
                    left join dbo.tMandant
                        on dbo.belmefenWorker.kMandant = dbo.tMandant.kMandant
                where
                    dbo.belmefenWorker.kMandant > 0
                group by
                    dbo.belmefenWorker.kMandant,
                    dbo.tMandant.cName
                order by
                    dbo.belmefenWorker.kMandant");
            foreach (DataRow result in results.Rows)
            {
                if (SwitchMand(result[0].ToString()))
                {
                    this.LadeSettings();
                }
            }
            protView.Items.Clear();
            syncView.Items.Clear();
            usr.Text = Program.core.config.user.userName;
            mandant.Text = Program.core.config.user.mandantName;
            firmengrp.Visible = true;
            workergrp.Visible = true;
            Visible = true;

        }

        /// <summary>
        /// Without a login, the window hides its panels and shows the modal login dialog with the
        /// stored settings. If LoggedIn is still false afterwards, the window closes, which passes
        /// through WaitforStop.
        /// </summary>
        private void CheckLoginState()
        {
            if (!LoggedIn)
            {

                this.Visible = false;
               
                firmengrp.Visible = false;
                workergrp.Visible = false;
                loginForm form = new loginForm(_autologin);
                
                form.ShowDialog();
                if (!LoggedIn)
                {
                    this.Close();
                    return;
                }

                ShowForm();





            }
            else
            {
                ShowForm();


            }
        }

        #endregion Init


        /// <summary>
        /// Called from the timer thread, or directly from InitWorkerData on the UI thread. It
        /// reloads the interval email settings every time, even when no run starts, and starts
        /// DoAllTasks only while the worker is not stopped and no run is active.
        /// </summary>
        private void TickTimer()
        {
            _globaleEinstellungen = new DebitConnectCore.worker();
            _globaleEinstellungen.getIntervallEmail();


            if (!_stopWorker)
            {

                if (!IsBusy)
                {
                   
                    _voptestmode=Program.core.istBELMEFEN();
                    _log = new workerStatus();
                    // IsBusy is set before the thread starts, so a tick arriving meanwhile does
                    // not start a second run.
                    IsBusy = true;
                    _thread = new Thread(DoAllTasks);
                    _thread.Start();
                }

            }
        }


        private void _timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            TickTimer();
        }

        /// <summary>
        /// Runs on its own thread so the information box does not hold up InitWorkerData, which
        /// creates the timer right after starting it. With the 6-hour default and a start at 08:00,
        /// it names 14:00 as the next run.
        /// </summary>
        private void MessageBoxtoThread()
        {
            string message = "Worker gestartet, nächster Intervall am ";
            DateTime nextTick = DateTime.Now.AddMilliseconds(_timerWaitCountMillis);
            MessageBox.Show(message + nextTick.ToString());
        }
        /// <summary>
        /// Has two paths. The first auto-login start runs at once when startNowOrIntervall is "0"
        /// or intervall is "4", otherwise it waits; it creates a timer only when intervall is not
        /// "4", because that single run ends the application itself. Every other start asks whether
        /// to run now and always builds a timer. In both paths TickTimer runs before the timer
        /// exists, so the first timer tick comes a full interval after the start.
        /// </summary>
        private void InitWorkerData()
        {
            if (_autologin.useAutoLogin && !_firstStart)
            {
                _firstStart = true;
                // Example: startNowOrIntervall "1" with intervall "2" logs that the interval is
                // awaited, and the first run comes after the 12 hours that Form1_Load set.
                if (_autologin.startNowOrIntervall == "0" || _autologin.intervall == "4")
                {
                    WriteSysProtokoll("Autologin - Intervall wird ausgeführt", "System");
                    TickTimer();
                    
                }
                else
                {
                    WriteSysProtokoll("Autologin - Intervall wird abgewartet", "System");
                }

                
                if (_autologin.intervall != "4")
                {
                    try
                    {
                        // A fresh timer replaces the previous one and takes the current
                        // _timerWaitCountMillis; errors while building it are swallowed.
                        _timer = null;
                        _timer = new System.Timers.Timer(_timerWaitCountMillis);
                        _timer.Elapsed += _timer_Elapsed;
                        _timer.Enabled = true;

                    }
                    catch (Exception)
                    {

                       
                    }
                }
            }
            else
            {
              if (DialogResult.Yes == MessageBox.Show("Möchten Sie mit dem ersten Lauf jetzt beginnen?", "Erste Ausführung des Intervalls", MessageBoxButtons.YesNo,  MessageBoxIcon.Question)) {
                  TickTimer();
              }
              else
              {
                  Thread hinweis = new Thread(MessageBoxtoThread);
                  hinweis.Start();
              }
                
                    try
                    {
                        // Same timer setup as the auto-login path, here without the single-run
                        // exception.
                        _timer = null;
                        _timer = new System.Timers.Timer(_timerWaitCountMillis);
                        _timer.Elapsed += _timer_Elapsed;
                        _timer.Enabled = true;

                    }
                    catch (Exception)
                    {


                    }
                
            }


            
        }

        /// <summary>
        /// When minimized, the window leaves the taskbar and hides. The tray menu is attached here,
        /// and trayicon_MouseDoubleClick or the tray's show item bring the window back.
        /// </summary>
        private void Form1_Resize(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Minimized)
            {
                trayicon.ContextMenu = cxTray;
                ShowInTaskbar = false;
                WindowState = FormWindowState.Minimized;
                trayicon.Visible = true;
                Hide();
            }
        }

        /// <summary>
        /// Login comes first, because InitWorkerData and the settings need a logged-in user. Stored
        /// interval codes map "0" to 3 h, "2" to 12 h, "3" to 24 h and "4" to 0, a single run. Any
        /// other code gives 6 h. Passing null unchecks every interval menu item.
        /// </summary>
        private void Form1_Load(object sender, System.EventArgs e)
        {
            CheckLoginState();
            // Only the first auto-login start in the process takes this path; InitWorkerData,
            // reached through StarteWorker, sets _firstStart. The interval is set before
            // StarteWorker because InitWorkerData builds the timer from _timerWaitCountMillis; for
            // code "2" that is 12 * 3600000 = 43200000 ms.
            if (_autologin.useAutoLogin && !_firstStart)
            {
                int hours = 6;
                switch (_autologin.intervall)
                {
                    case "0":
                        hours = 3;
                        break;
                    case "2":
                        hours = 12;
                        break;
                    case "3":
                        hours = 24;
                        break;
                    case "4":
                        hours = 0;
                        break;
                }
                Switchintervall(hours,null);
                this.StarteWorker();
            }
        
        }

        private void trayicon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Restores the window only after login; before that the double-click does nothing.
            if (LoggedIn)
            {
                WindowState = FormWindowState.Normal;
                Show();
            }
        }

        /// <summary>
        /// Refused during a run. Otherwise the login dialog appears again, and if it ends without a
        /// login the window closes.
        /// </summary>
        private void logoutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (IsBusy)
            {
                MessageBox.Show("Bitte Stoppen Sie erst den Worker");
                return;
            }
            LoggedIn = false;

            CheckLoginState();
        }

        /// <summary>
        /// Invoke runs the update on the UI thread and waits for it. Any exception, for example
        /// once the window is gone, is swallowed so the run continues.
        /// </summary>
        private void UpdateStatusText(string msg)
        {
            try
            {
                statustext.Invoke((MethodInvoker)(() => statustext.Text = msg));
            }
            catch (Exception)
            {


            }

        }

        /// <summary>
        /// Adds one row to a result list with time, current mandant, firm, invoice number and
        /// amount, matching the columns of lvZE, lvMA and lvIN. Errors are swallowed, as in
        /// UpdateStatusText.
        /// </summary>
        private void WriteProtokoll(string firmaText, string cRechnungsNr, string betrag, ListView lv)
        {
            try
            {
                lv.Invoke((MethodInvoker)(() =>
                {
                    var row = new ListViewItem(DateTime.Now.ToString(Common.Constants.DefaultCultureInfo));
                    row.SubItems.Add(CurrentMandant);
                    row.SubItems.Add(firmaText);
                    row.SubItems.Add(cRechnungsNr);
                    row.SubItems.Add(betrag);
                    lv.Items.Add(row);
                }));
            }
            catch (Exception)
            {


            }

        }

        /// <summary>
        /// Adds a row to the protocol list with mandant, time, type and text. Type "System" shows
        /// "System" as the mandant and is not stored. Every other type uses CurrentMandant and is
        /// also written to the mandant log book.
        /// </summary>
        private void WriteSysProtokoll(string message, string art)
        {
            try
            {
                protView.Invoke((MethodInvoker)(() =>
                {
                    string mand;
                    if (art == "System")
                    {
                        mand = "System";
                    }
                    else
                    {
                        mand = CurrentMandant;
                    }


                    var row = new ListViewItem(mand);
                    // CreateReport parses this column back with DateTime.Parse, so the formatting
                    // culture and the current culture must agree on the date format.
                    row.SubItems.Add(DateTime.Now.ToString(Common.Constants.DefaultCultureInfo));
                    row.SubItems.Add(art);
                    row.SubItems.Add(message);

                    protView.Items.Add(row);
                    if (art != "System")
                    {
                        // The log-book insert runs inside the Invoke, on the UI thread. A failure
                        // there ends in the outer catch after the row has been added.
                        Program.core.dbsettings.insertLogBuchMandant("Worker", "0", message, "1");
                    }
                }));
                



               
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Runs on its own thread after a stop. It waits in one-second steps, calling itself again,
        /// until IsBusy is false and _stopWorker is true; a run that needs 90 more seconds adds
        /// about 90 nested calls. Then it re-enables the start controls, clears the running flag
        /// for this host, logs and resets the status text. With an interval of 0 it ends the
        /// application.
        /// </summary>
        private void WorkerEnde()
        {
            try
            {
                if (!IsBusy && _stopWorker)
                {

                    mainMenu.Invoke((MethodInvoker)(() =>
                    {
                        startenToolStripMenuItem.Enabled = true;
                        this.starttray.Enabled = true;
                        this.automatischerLaufToolStripMenuItem.Enabled = true;
                        this.intervallToolStripMenuItem.Enabled = true;
                        this.lOCKEntfernenToolStripMenuItem.Enabled = true;

                    }));
                   
                    Program.core.setWorkerRunning(false, _host, "0");
                    WriteSysProtokoll("Worker wird beendet...", "System");
                    this.UpdateStatusText("Bitte starten Sie den Worker...");
                    if (_timerWaitCountMillis == 0)
                    {
                        Application.Exit();
                    }

                }
                else
                {

                    Thread.Sleep(1000);
                    this.WorkerEnde();
                }
            }
            catch (Exception)
            {


            }


        }



        /// <summary>
        /// Resets the bar for a new phase: value 0, one unit per step, maximum as given. A maximum
        /// of 0 from an empty list is accepted.
        /// </summary>
        private void DrawProgressbar(int maximum)
        {
            try
            {
                progressBar1.Invoke((MethodInvoker)(() =>
                {
                    this.progressBar1.Value = 0;
                    this.progressBar1.Step = 1;
                    this.progressBar1.Maximum = maximum;
                }));
            }
            catch (Exception)
            {


            }
        }

        /// <summary>
        /// Advances by one. ProgressBar keeps the value at Maximum, so extra steps do nothing.
        /// </summary>
        private void UpdateProgressbar()
        {
            try
            {

            progressBar1.Invoke((MethodInvoker)(() => this.progressBar1.PerformStep()));
            }
            catch (Exception)
            {


            }
        }

        /// <summary>
        /// Appends a subitem to the row at index, which for syncView fills the status column, and
        /// colours the row when highlight is set. A missing index throws inside the Invoke and is
        /// swallowed.
        /// </summary>
        private void UpdateListView(ListView inputView, int index, string message, bool highlight)
        {
            try
            {
                inputView.Invoke((MethodInvoker)(() =>
                {
                    inputView.Items[index].SubItems.Add(message);
                    if (highlight)
                    {
                        inputView.Items[index].BackColor = System.Drawing.Color.LightCoral;
                    }
                }));
            }
            catch (Exception)
            {


            }

        }
        /// <summary>
        /// Makes up to ten passes, 15 seconds apart, by calling itself with versuch + 1. Each pass
        /// lists the mandant's upload tasks that have data, oldest next attempt first, raises each
        /// task's attempt counter and uploads it. The sleep also follows the tenth pass, so without
        /// a stop the method takes at least 10 * 15 = 150 seconds per mandant. A print-log file on
        /// the desktop ends it before any pass.
        /// </summary>
        private void UploadDokumente(int versuch = 1)
        {
            if (CheckPrintLogError())
            {
                return;
            }
            // Checked before each pass, so after a stop the recursion ends at the next call.
            if (!_stopWorker && versuch < 11)
            {
                try
                {
                WriteSysProtokoll("Suche Dokumente " +versuch+" / 10 ","Upload");
                SqlConnection conn = new SqlConnection(Stringbuilder());

                SqlCommand cmd = new SqlCommand();
                string sql = @"
                        use eazybusiness;

                        select
                            dbo.belmefenUploadTask.kMandant,
                            dbo.belmefenUploadTask.kFirma,
                            dbo.vopfirma.cNameFirma,
                            dbo.belmefenUploadTask.kRechnung,
                            dbo.belmefenUploadTask.cArt,
                            dbo.belmefenUploadTask.cRechnungsNr,
                            dbo.belmefenUploadTask.kUploadTask,
                            dbo.vopfirma.cAuthCode,
                            dbo.vopfirma.iInternID1,
                            dbo.vopfirma.iInternID2,
                            dbo.vopfirma.iInternID3,
                            dbo.belmefenUploadTask.cKorrekturNr,
                            dbo.belmefenUploadTask.kKorrektur,
                            dbo.belmefenUploadTask.kBELMEFENArt,
                            dbo.belmefenUploadTask.nVersuch,
                            dbo.belmefenUploadTask.bDaten
                        from
                            dbo.belmefenUploadTask
                            inner join dbo.vopfirma
                                on dbo.belmefenUploadTask.kMandant = dbo.vopfirma.kMandant
                                and dbo.belmefenUploadTask.kFirma = dbo.vopfirma.kFirma
                        where
                            dbo.belmefenUploadTask.bDaten is not null
                            and dbo.belmefenUploadTask.nUpload = 1
                            and dbo.belmefenUploadTask.kMandant = @kMandant
                        order by
                            eazybusiness.dbo.belmefenUploadTask.dNextVersuch asc";
                cmd.CommandText = sql;
                cmd.Parameters.AddWithValue("@kMandant", DebitConnectCore.userClass.mandID);
                cmd.CommandType = CommandType.Text;
                cmd.Connection = conn;
                conn.Open();

                DataTable dt = new DataTable();
                // The reader is fully loaded into the table, so the connection can close before
                // the uploads run.
                dt.Load(cmd.ExecuteReader());
                conn.Close();
                if (dt.Rows.Count > 0)
                {

                   WriteSysProtokoll("Starte PDF Upload  "+ dt.Rows.Count +" ", "Upload");
                    DrawProgressbar(dt.Rows.Count);
                    UpdateStatusText(
                        "Rechnungen (PDF) werden übertragen... ( " + dt.Rows.Count +
                        " )");
                    foreach (DataRow row in dt.Rows)
                    {
                        IsBusy = true;

                            // A missing or non-numeric counter counts as 0, so the task's counter
                            // becomes 1.
                            int.TryParse(row[14].ToString(), out int bisherigeVersuche);
                            int newCounter = bisherigeVersuche + 1;
                            // Both values come from the integer counter and the selected row and
                            // are placed straight into the SQL text.
                            string sqlVersuch = $@"
                                use eazybusiness;

                                update
                                    dbo.belmefenUploadTask
                                set
                                    nVersuch = {newCounter}
                                where
                                    kUploadTask = {row[6]}";
                            // The attempt is counted before the upload, so it is recorded even
                            // when the upload fails or is skipped.
                            Program.core.dbsettings.insertSQL(sqlVersuch);

                            // Column 15 is bDaten. The upload is tried only while the worker is
                            // not stopped and when that column's text is non-empty.
                            if (!_stopWorker && row[15].ToString().Length>0)
                            {
                                // Only success is logged. A failed task is still selected by the
                                // query and is tried again in the next pass.
                                if (Program.core.export.uploadfromDB(row[6].ToString()))
                                {
                                
                                    WriteSysProtokoll("Dokument zu " + row[5] + " wurde übermittelt", "Upload");
                                }
                            }
                     
                        UpdateProgressbar();

                    }
           




                }
                }
                catch (Exception)
                {
               

                }
                versuch++;
                Thread.Sleep(15000);
                this.UploadDokumente(versuch);

                
            }
        }
        /// <summary>
        /// Works through the sync list synchronously on the calling thread. Row i of syncView must
        /// belong to item i, because UpdateListView writes the result by index. Items reached after
        /// a stop are marked as aborted in red instead of being synced. Document upload and the
        /// waiting display follow the loop.
        /// </summary>
        private void RunSyncThread(List<DebitConnectCore.syncVorgang> syncListe)
        {
            int i = 0;
            foreach (DebitConnectCore.syncVorgang sVorgang in syncListe)
            {
                IsBusy = true;
                int iRow = i+1;
                // Example: the second of five items shows "Synchronisiere... ( 2 / 5 )".
                UpdateStatusText("Synchronisiere... ( " + iRow+ " / "+syncListe.Count+ " )");

               
                if (!_stopWorker)
                {
                  
                    
                    SetFirmaTextBox(sVorgang.kFirma);
                    DebitConnectCore.syncVorgang output = Program.core.getsync.getSyncStatus(sVorgang);
                    this.UpdateListView(syncView, i, output.ergebnis.StatusText, false);
                }
                else
                {
                    this.UpdateListView(syncView, i, "Abbruch durch Benutzer", true);
                }

                UpdateProgressbar();
                // Called after every item, including aborted ones.
                Program.core.getsync.BereinigeErledigte();
                i++;
            }

                    WriteSysProtokoll("Synchronisierung abgeschlossen" +syncListe.Count+ " Vorgänge" , "Synchronisierung");
            // Upload runs after sync, so every mandant's sync is followed by up to ten upload
            // passes.
            UploadDokumente();
               
            this.SetIntervallWarteanzeige();
        }

        /// <summary>
        /// Shows an empty bar with maximum 1000 and the waiting text between runs.
        /// </summary>
        private void SetIntervallWarteanzeige()
        {
            this.DrawProgressbar(1000);
            this.UpdateStatusText("Warte auf nächsten Intervall...");

        }

        /// <summary>
        /// Looks the firm name up in belmefenLoginData by kFirma and writes it only when it
        /// differs. A missing key throws inside the Invoke, and the catch keeps the previous name.
        /// </summary>
        private void SetFirmaTextBox(string kFirma)
        {
            try
            {
                firma.Invoke((MethodInvoker)(() =>
                {
                    if (firma.Text != Program.core.config.user.belmefenLoginData[kFirma].NameFirma)
                    {
                        firma.Text = Program.core.config.user.belmefenLoginData[kFirma].NameFirma;
                    }
                }));
            }
            catch (Exception)
            {


            }
        }


        /// <summary>
        /// No catch here, so a failure reaches the caller; StarteSyncVorgang wraps each call in its
        /// own try.
        /// </summary>
        private void AddLvItem(ListView view, ListViewItem item)
        {
         


            view.Invoke((MethodInvoker)(() => view.Items.Add(item)));
        }

        /// <summary>
        /// Exceptions are not caught and leave StarteSyncVorgang.
        /// </summary>
        private void ClearLv(ListView lv)
        {
        

            lv.Invoke((MethodInvoker)(() =>
            {
                lv.Items.Clear();
            }));
        }

        /// <summary>
        /// Fetches the sync list, clears the view, sets the bar to the list length and adds one row
        /// per item before RunSyncThread fills the status column. A firm missing from
        /// belmefenLoginData throws before its row is added, so that item gets no row.
        /// </summary>
        private void StarteSyncVorgang()
        {

            List<DebitConnectCore.syncVorgang> syncListe = Program.core.getsync.getSyncList();
            WriteSysProtokoll("Starte Synchronisierung " + syncListe.Count + " Vorgänge", "Synchronisierung");

          
            ClearLv(this.syncView);
            DrawProgressbar(syncListe.Count);
            foreach (DebitConnectCore.syncVorgang vorgang in syncListe)
            {

                try
                {
                    var row = new ListViewItem(CurrentMandant);
                    row.SubItems.Add(
                        Program.core.config.user.belmefenLoginData[vorgang.kFirma].NameFirma);
                    row.SubItems.Add(vorgang.cRechnungsNr);
                    AddLvItem(syncView, row);
                }
                catch (Exception )
                {


                }

            }

            this.RunSyncThread(syncListe);
        }

        /// <summary>
        /// Menu start on the UI thread. It clears the error and stop flags, marks this host as
        /// running, resets IsBusy and hands over to InitWorkerData, which may start the first run
        /// at once, before the menus switch to the running state.
        /// </summary>
        private void StarteWorker()
        {
            this.UpdateStatusText("Worker gestartet...");
            _errorInMahnwesen = false;

            lOCKEntfernenToolStripMenuItem.Enabled = false;
            _stopWorker = false;
            // WorkerEnde and the LOCK menu item clear this flag again.
            Program.core.setWorkerRunning(true, _host, "0");
            IsBusy = false;
            InitWorkerData();
            Startbuttons();
            syncView.Items.Clear();
        }

        private void startenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StarteWorker();
        }

        /// <summary>
        /// _stopWorker is set first so the run stops at its next check, and the timer is disabled
        /// so no new tick starts a run. WorkerEnde runs on its own thread because it sleeps until
        /// the run has ended, and meanwhile the run thread needs the UI thread for its Invoke
        /// calls.
        /// </summary>
        private void stopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _stopWorker = true;

            StopButtons();
            _timer.Enabled = false;

            Thread stopDB = new Thread(WorkerEnde);
            stopDB.Start();
        }


        /// <summary>
        /// Tray start: like StarteWorker, but it also reloads the payment types and leaves IsBusy
        /// and _errorInMahnwesen as they are.
        /// </summary>
        private void starttray_Click(object sender, EventArgs e)
        {
            this.UpdateStatusText("Worker gestartet...");

            lOCKEntfernenToolStripMenuItem.Enabled = false;
            _stopWorker = false;
            Program.core.setWorkerRunning(true, _host, "0");
            Program.core.config.getZahlarten();
            InitWorkerData();
            Startbuttons();
            syncView.Items.Clear();
        }

       

        /// <summary>
        /// Disables the settings and start entries while running and enables stop; WorkerEnde
        /// re-enables the start side after a stop.
        /// </summary>
        private void Startbuttons()
        {
            

            mainMenu.Invoke((MethodInvoker)(() =>
            {
                automatischerLaufToolStripMenuItem.Enabled = false;
                intervallToolStripMenuItem.Enabled = false;
                startenToolStripMenuItem.Enabled = false;
                stopToolStripMenuItem.Enabled = true;

            }));
            starttray.Enabled = false;
            stoptray.Enabled = true;
        }

        /// <summary>
        /// Only disables the stop entries. The start entries wait for WorkerEnde, which enables
        /// them once the run has ended. Failures are swallowed.
        /// </summary>
        private void StopButtons()
        {
            try
            {
                mainMenu.Invoke((MethodInvoker)(() => stopToolStripMenuItem.Enabled = false));

              
                this.stoptray.Enabled = false;
            }
            catch (Exception)
            {


            }


        }

        /// <summary>
        /// CurrentMandant is set before the label, so protocol rows written afterwards carry the
        /// new mandant. There is no catch around the Invoke.
        /// </summary>
        private void SetMandant(string mand)
        {
            CurrentMandant = mand;
            mandant.Invoke((MethodInvoker)(() => mandant.Text = mand));

        }



        /// <summary>
        /// Same sequence as stopToolStripMenuItem_Click.
        /// </summary>
        private void stoptray_Click(object sender, EventArgs e)
        {
            _stopWorker = true;

            StopButtons();
            _timer.Enabled = false;
            Thread stopDB = new Thread(WorkerEnde);
            stopDB.Start();
        }

        /// <summary>
        /// Builds an HTML table and mails it. The table has the payment-matching counts, one
        /// section each for reminders, dunning and collection with red error cells when errors
        /// occurred, and the protocol rows since _log.startIntervall. It needs _log and
        /// _globaleEinstellungen from TickTimer or the email test.
        /// </summary>
        private void CreateReport()
        {
            _log.endIntervall = DateTime.Now.ToString(Common.Constants.DefaultCultureInfo);
            string subject = "DebitConnectWorker Statusmeldung " + DateTime.Now;
            string message = @"<table width=""100%"" cellspacing=""0"" cellpadding=""0""> ";
            message += @"<tr><td colspan=""4""><h3>Zahlungsabgleich</h3></td></tr> ";
            message += @" <tr>";
            message += @"   <td>Umsätze</td>";
            message += @"   <td>Verbucht</td>";
            message += "<td>Blacklist</td>";
            message += @"   <td>Betrag</td>";
            message += @" </tr>";
            message += @"   <tr>";
            message += "   <td>" + _log.Zahlungsabgleich.vorschlagcount + "</td>";
            message += "   <td>" + _log.Zahlungsabgleich.count + "</td>";
            message += "<td>" + _log.Zahlungsabgleich.blackList + "</td>";
            message += "   <td>" + _log.Zahlungsabgleich.gesamtVerbucht + "</td>";
            message += " </tr>";
            // Rows left for manual checking are fetched minus blacklisted minus booked; 20
            // fetched, 3 blacklisted and 12 booked give 5.
            message += "<tr><td colspan=\"4\">Zur Kontrolle " + (_log.Zahlungsabgleich.vorschlagcount - _log.Zahlungsabgleich.blackList - _log.Zahlungsabgleich.count) + "</td></tr>";
            message += @" <tr><td colspan=""4""><h3><br />";
            message += @"   Zahlungserinnerungen</h3></td></tr>";
            message += @" <tr>";
            message += @"   <td>Vorschlagsliste</td>";
            message += @"   <td>Übertragen</td>";
            message += @"   <td>Fehler</td>";
            message += @"   <td>Gesamtbetrag</td>";
            message += @" </tr>";
            message += @"   <tr>";
            message += "   <td>" + _log.zahlungserinnerung.vorschlagcount + "</td>";
            message += "   <td>" + _log.zahlungserinnerung.count + "</td>";
            // An error cell turns red once at least one order of that kind has failed.
            if (_log.zahlungserinnerung.fehlercount > 0)
            {
                message += "   <td style=\"background-color:red;\">" + _log.zahlungserinnerung.fehlercount + "</td>";
            }
            else
            {
                message += "   <td>" + _log.zahlungserinnerung.fehlercount + "</td>";
            }
            // "0.00" always shows two decimals, so 12.5 becomes 12.50 with the current culture's
            // separator.
            message += "   <td>" + _log.zahlungserinnerung.gsbetrag.ToString("0.00") + "</td>";
            message += " </tr>";
            message += @" <tr><td colspan=""4""><h3><br />";
            message += @"   Mahnservice</h3></td></tr>";
            message += @" <tr>";
            message += @"   <td>Vorschlagsliste</td>";
            message += @"   <td>Übertragen</td>";
            message += @"   <td>Fehler</td>";
            message += @"   <td>Gesamtbetrag</td>";
            message += @" </tr>";
            message += @"   <tr>";
            message += "   <td>" + _log.mahnungen.vorschlagcount + "</td>";
            message += "   <td>" + _log.mahnungen.count + "</td>";
            if (_log.mahnungen.fehlercount > 0)
            {
                message += "   <td style=\"background-color:red;\">" + _log.mahnungen.fehlercount + "</td>";
            }
            else
            {
                message += "   <td>" + _log.mahnungen.fehlercount + "</td>";
            }

            message += "   <td>" + _log.mahnungen.gsbetrag.ToString("0.00") + "</td>";
            message += " </tr>";
            message += @" <tr><td colspan=""4""><h3><br />";
            message += @"   Inkasso</h3></td></tr>";
            message += @" <tr>";
            message += @"    <td>Vorschlagsliste</td>";
            message += @"   <td>Übertragen</td>";
            message += @"   <td>Fehler</td>";
            message += @"   <td>Gesamtbetrag</td>";
            message += @" </tr>";
            message += @"   <tr>";
            message += "   <td>" + _log.inkasso.vorschlagcount + "</td>";
            message += "   <td>" + _log.inkasso.count + "</td>";
            if (_log.inkasso.fehlercount > 0)
            {
                message += "   <td style=\"background-color:red;\">" + _log.inkasso.fehlercount + "</td>";
            }
            else
            {
                message += "   <td>" + _log.inkasso.fehlercount + "</td>";
            }
            message += "   <td>" + _log.inkasso.gsbetrag.ToString("0.00") + "</td>";
            message += " </tr>";
            message += @"   <tr><td colspan=""4""><h3><br />";
            message += @"     Systemprotokoll</h3></td></tr>";
            message += @" <tr>";
            message += @"    <td>Datum</td>";
            message += @"   <td>Mandant</td>";
            message += @"   <td>Art</td>";
            message += @"   <td>Text</td>";
            message += @" </tr>";
            // The rows are read on the UI thread. Invoke waits, so message holds all protocol rows
            // when the table is closed below.
            protView.Invoke((MethodInvoker)(() =>
            {
                foreach (ListViewItem item in protView.Items)
                {
                    // Keeps rows written since the run began by comparing parsed timestamps. A row
                    // that cannot be parsed throws out of CreateReport.
                    if (DateTime.Parse(item.SubItems[1].Text) >= DateTime.Parse(_log.startIntervall))
                    {
                        string sTag = "";
                        // Rows whose type contains "Fehler", such as "Fehler Mahnung", get a red
                        // background in every cell.
                        if (item.SubItems[2].Text.Contains("Fehler"))
                        {
                            sTag = "style=\"background-color:red\"";
                        }

                        message += @"  <tr>";
                        message += "    <td " + sTag + ">" + item.SubItems[1].Text + "</td>";
                        message += "   <td " + sTag + ">" + item.SubItems[0].Text + "</td>";
                        message += "   <td " + sTag + ">" + item.SubItems[2].Text + "</td>";
                        message += "   <td " + sTag + ">" + item.SubItems[3].Text + "</td>";
                        message += @" </tr>";
                    }
                }
            }));

            message += @"</table>     ";


            var template = DebitConnectCore.templates.workerStatusTemplate.getTemplate(message);
            string submitFirma = "";
            // The firm name is read on the UI thread for the subject of the first mail.
            firma.Invoke((MethodInvoker)(() =>
            {
               
                    submitFirma= firma.Text;
            }));
            // The first mail always goes out, with the firm name in its subject; the same template
            // serves as both body arguments.
            Program.core.tools.sendmailfromBELMEFEN("info@reports.example", "reminder@mailer.example",
                "Worker Statusmeldung " + submitFirma, template, template);
            // A second copy goes to the configured address only when the interval email is
            // enabled.
            if (_globaleEinstellungen.useIntervallEmail)
            {
                Program.core.tools.sendmailfromBELMEFEN(_globaleEinstellungen.intervallEmail, "reminder@mailer.example", subject, template, template);
            }

        }
        /// <summary>
        /// Body of one run, on its own thread. For each mandant with worker rows, in kMandant
        /// order, it shows the mandant, switches to it and loads the payment types. It then runs
        /// payment matching, order creation unless an order error has occurred earlier in the run,
        /// and synchronisation with document upload, with a 30-second pause after each mandant.
        /// Finally it logs when the next run is due and mails the report.
        /// </summary>
        private void DoAllTasks()
        {
            if (!_stopWorker)
            {
                _errorInMahnwesen = false;
                WriteSysProtokoll("Intervall wurde gestartet", "System");
                _printLogErrorOutput = false;
                var results = Program.core.dbsettings.getSQLResults(@"
                    use eazybusiness;

                    select
                        cName
                    from
                        dbo.belmefenWorker
                        left join dbo.tMandant
                            on dbo.belmefenWorker.kMandant = dbo.tMandant.kMandant
                    where
                        dbo.belmefenWorker.kMandant > 0
                    group by
                        dbo.belmefenWorker.kMandant,
                        dbo.tMandant.cName
                    order by
                        dbo.belmefenWorker.kMandant");
                // Checked once, before the mandant loop.
                Program.core.export.checkVorlageVorhanden();
                foreach (DataRow result in results.Rows)
                {
                    IsBusy = true;
                    this.SetMandant(result[0].ToString());

                    // A stop skips the remaining mandants, but SetMandant above still runs for
                    // each of them.
                    if (!_stopWorker)
                    {
                        if (SwitchMand(result[0].ToString()))
                        {
                            Program.core.config.getZahlarten();
                            if (!_stopWorker)
                            {
                                this.StarteZahlungsabgleich();
                            }

                            // _errorInMahnwesen is not reset per mandant, so after an order error
                            // the later mandants of this run only get matching and sync.
                            if (!_stopWorker && !_errorInMahnwesen)
                            {
                               this.StartUploadTasks();
                            }

                            if (!_stopWorker)
                            {
                               this.StarteSyncVorgang();
                            }

                            if (!_stopWorker)
                            {
                                WriteSysProtokoll(
                                    "Nächster Mandant Startet in 30 Sekunden...", "System");
                                // The pause also follows the last mandant; three mandants add 90
                                // seconds.
                                Thread.Sleep(30000);
                            }
                        }
                    }
                }
                if (_timerWaitCountMillis == 0)
                {
                    WriteSysProtokoll("Intervall wurde beendet nächster Aufruf über Aufgabenplanung", "System");
                }else
                {
                    // With the 6-hour default and an end at 10:00 this names 16:00. The timer
                    // itself counts from the moment it was enabled, not from here.
                    WriteSysProtokoll("Intervall wurde beendet nächste ausführung am " + DateTime.Now.AddMilliseconds(_timerWaitCountMillis), "System");

                }
                
                CreateReport();
                

            }
            // The run ends only here: the steps above leave IsBusy set, so closing, logout and
            // the next tick wait for the report.
            IsBusy = false;
            // Single-run mode stops itself like the stop menu. With IsBusy already false,
            // WorkerEnde finishes at once and exits the application.
            if (_timerWaitCountMillis == 0)
            {
                _stopWorker = true;

                StopButtons();
                _timer.Enabled = false;
                Thread stopDB = new Thread(WorkerEnde);
                stopDB.Start();
            }


          
          
        }

        /// <summary>
        /// Runs only when the import type setting is "1", the plugin is loaded and its licence
        /// check passes; getLicence is not called when the plugin is missing. Both payment rights
        /// are required, otherwise an error row is logged. Plugin set-up, fetch and the filling of
        /// lvALF run inside one Invoke on the UI thread, and LoopZabgleich then runs on the run
        /// thread. Any exception shows a message box from the run thread, which holds the run until
        /// it is dismissed.
        /// </summary>
        private void StarteZahlungsabgleich()
        {
        
        // Payment-type value stored per mandant under "Zahlart" plus mandID and passed to the
        // fetch below.
        var alfZahlart = Program.core.tools.getPluginValue("Zahlart" + DebitConnectCore.userClass.mandID, "", "PRIVERELS");

            if ((Program.core.tools.getPluginValue("importArt","", "PRIVERELS") == "1") && _abgleich.PluginLoaded && _abgleich.AlfPlugin.getLicence())
            {

                try
                {


                    if (
                        !(DebitConnectCore.userClass.JTLUserRechte.GetRecht(
                              DebitConnectCore.JtlRechte.Rechte.VNET_MODUL_ZAHLUNGSEINGAENGE_ABRUFEN) &&
                          DebitConnectCore.userClass.JTLUserRechte.GetRecht(
                              DebitConnectCore.JtlRechte.Rechte.VNET_MODUL_ZAHLUNGSEINGAENGE_BEARBEITEN)))
                    {
                    
                        WriteSysProtokoll("Berechtigungsfehler Umsatzabruf/Zahlung bearbeiten","Fehler");
                    
                    }
                    else {
                    
                    
                    
                        WriteSysProtokoll("Umsätze werden abgerufen","Zahlungsabgleich");
                        lvALF.Invoke((MethodInvoker)(() => lvALF.Items.Clear()));

                        this.Invoke(new Action(() =>
                        {
                            _abgleich.AlfPlugin.initRechte(
                                DebitConnectCore.userClass.JTLUserRechte.GetRecht(
                                    DebitConnectCore.JtlRechte.Rechte
                                        .VNET_MODUL_ZAHLUNGSEINGAENGE_ABRUFEN), DebitConnectCore.userClass.JTLUserRechte.GetRecht(
                                    DebitConnectCore.JtlRechte.Rechte
                                        .VNET_MODUL_ZAHLUNGSEINGAENGE_BEARBEITEN));
                            _abgleich.AlfPlugin.runPluginWorker(DebitConnectCore.userClass.mandDB, DebitConnectCore.userClass.userID, "0", DebitConnectCore.userClass.mandID.ToString());

                            if (_abgleich.AlfPlugin.worker != null)
                            {
                                List<ListViewItem> result;
                                // Normal runs fetch payments from the last 3 days; test mode
                                // reaches one year back.
                                if (!_voptestmode)
                                {
                                     result = _abgleich.AlfPlugin.worker.getPaymentsFinApi(DateTime.Now.AddDays(-3), alfZahlart);
                                }
                                else
                                {
                                     result =_abgleich.AlfPlugin.worker.getPaymentsFinApi(DateTime.Now.AddYears(-1), alfZahlart);
                                }
                                
                                // The fetched count becomes the report's proposal count for
                                // matching.
                                _log.Zahlungsabgleich.vorschlagcount = result.Count;
                                lvALF.Items.AddRange(result.ToArray());
                            }
                        }));
                        this.LoopZabgleich();



                    }

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }

            }
        }

        /// <summary>
        /// Compares each fetched payment by index and marks rows with a high enough score in lvALF.
        /// It then books all matches and copies the plugin's counts into _log. Row i of lvALF is
        /// taken to be payment i; a missing row throws and is swallowed by the per-item catch.
        /// </summary>
        private void LoopZabgleich()
        {
            int anzahlUmsaetze = _abgleich.AlfPlugin.worker.returnAnzahlUmsaetze();
            this.DrawProgressbar(anzahlUmsaetze);
            WriteSysProtokoll(anzahlUmsaetze+" Umsätze abgerufen","Zahlungsabgleich");
            _abgleich.AlfPlugin.worker.ResetDefiniteMatches();
            for (int i = 0; i < anzahlUmsaetze; i++)
            {
                try
                {
                // Shows the 1-based number, so index 0 appears as Umsatz #1.
                this.UpdateStatusText("Zahlungsabgleich Umsatz #" + (i + 1));
                // After a stop, the remaining items only advance the bar, and the booking below
                // still runs for the matches found so far.
                if (!_stopWorker)
                {
                    int punkte = _abgleich.AlfPlugin.worker.compare(i);
                    
                    // A row turns green once its score reaches the plugin's threshold (>=).
                    if (punkte >= _abgleich.AlfPlugin.worker.returnEindeutig())
                    {

                        // Invoke runs the delegate before returning, so it sees the current value
                        // of i.
                        lvALF.Invoke((MethodInvoker)(() =>
                        {
                            lvALF.Items[i].SubItems[4].Text = "Eindeutig";
                            lvALF.Items[i].BackColor = System.Drawing.Color.LightGreen;

                        }));

                    }
                }
                }
                catch (Exception)
                {
                
                
                }


                this.UpdateProgressbar();
            }


            // Booking happens once, after all comparisons.
            _abgleich.AlfPlugin.worker.verbucheBestellungen();
            int verbucht = _abgleich.AlfPlugin.worker.getCountLastVerbucht();
            this._log.Zahlungsabgleich.count = verbucht;
            this._log.Zahlungsabgleich.gsbetrag = _abgleich.AlfPlugin.worker.getCountVerbuchterUmsatz();
            this._log.Zahlungsabgleich.gesamtVerbucht = _abgleich.AlfPlugin.worker.getVerbuchterUmsatz();
            this._log.Zahlungsabgleich.blackList = _abgleich.AlfPlugin.worker.returnBlackListCount();

            WriteSysProtokoll(verbucht+" Umsätze verbucht", "Zahlungsabgleich");

        }

        /// <summary>
        /// Opens one connection, used only for the log-book entries, and walks the firms of the
        /// current mandant. For each firm it writes a log entry, then runs reminders, dunning and
        /// collection in that order, each only when enabled for the firm and while not stopped. The
        /// log entry is written even after a stop.
        /// </summary>
        private void StartUploadTasks()
        {
       
            using (SqlConnection conn = new SqlConnection(Program.core.dbsettings.stringbuilder()))
            {
                conn.Open();
                foreach (KeyValuePair<string, SettingsClass> setting in _settings)
                {
                    Common.BELMEFENLog.InsertLogBuch(conn, DebitConnectCore.userClass.mandID.ToString(), DebitConnectCore.userClass.userID,"StartUploadTasks()", setting.Value.kFirma.ToString(), "", "", DateTime.Now, "10");
                    if (!_stopWorker)
                    {
                        if (setting.Value.Ze)
                            this.StartZe(setting.Value, setting.Key);
                    }

                    if (!_stopWorker)
                    {
                        if (setting.Value.Ma)
                            this.StartMa(setting.Value, setting.Key);
                    }

                    if (!_stopWorker)
                    {
                        if (setting.Value.Inkasso)
                            this.StartIn(setting.Value, setting.Key);
                    }
                }

            }



        }



        private string Stringbuilder()
        {
            return Program.core.dbsettings.stringbuilder();
        }

        /// <summary>
        /// Lists the firm's reminder proposals and sends one order per allowed row. The query uses
        /// type "0", the firm's payment-type filter and a date 36500 days before today, about 100
        /// years back. Column ordinals are read from the reader before loading, and DataTable.Load
        /// keeps the column order, so they stay valid on the table. Any exception is logged to the
        /// database under "Worker-ZE" and ends this firm's reminders.
        /// </summary>
        private void StartZe(SettingsClass input, string kFirma)
        {

            try
            {

                
                Program.core.config.initFirma(kFirma);
                SetFirmaTextBox(kFirma);

                SqlConnection conn = new SqlConnection(Stringbuilder());
                SqlCommand cmd = new SqlCommand();
                string sql =Program.core.auftrag.GetVorschlagListe("0", "1=1", input.WhereZahlart,
                    "CONVERT(DATETIME,'" + DateTime.Today.AddDays(-36500).ToString("yyyy-MM-dd HH:mm:ss") +"',102) ",
                    "1",true);
                cmd.CommandText = sql;
                conn.Open();

                cmd.CommandType = CommandType.Text;
                cmd.Connection = conn;
                SqlDataReader rdr = cmd.ExecuteReader();
                var prozentIndex =rdr.GetOrdinal("prozentGeliefert");
                var fRestIndex =rdr.GetOrdinal("fRestWert");
                DataTable dt = new DataTable();
                dt.Load(rdr);
                rdr.Close();

                conn.Close();

                // The proposal count grows even for rows that are skipped later.
                _log.zahlungserinnerung.vorschlagcount += dt.Rows.Count;
                if (dt.Rows.Count > 0)
                {

                    DrawProgressbar(dt.Rows.Count);

                    foreach (DataRow row in dt.Rows)
                    {
                        IsBusy = true;
                        // double.Parse uses the current culture; a value it cannot read throws and
                        // ends the loop in the catch.
                        if (!_stopWorker && CheckAktionErlaubt(input, double.Parse(row[fRestIndex].ToString()), row[prozentIndex].ToString()))
                        {
                            // Columns 7, 5 and 1 are read by position, so the proposal query's
                            // column order matters.
                            UpdateStatusText("Zahlungserinnerung "+ row[7] +" "+ row[5]+" "+row[1]);
                            // Starts as success, so in test mode every allowed row counts as sent
                            // with the default amount.
                            DebitConnectCore.auftragError status = new DebitConnectCore.auftragError {isError = false};
                            if (!_voptestmode)
                            {
                                status = Program.core.auftrag.ZeAuftrag(row[0].ToString(),
                                    input.ZeArt, input.CcAdresse, input.Rg, input.Cc);
                            }
                            if (!status.isError)
                            {
                                this.WriteProtokoll(firma.Text, row[1].ToString(), row[fRestIndex].ToString(),lvZE);
                                _log.zahlungserinnerung.count++;
                                _log.zahlungserinnerung.gsbetrag = _log.zahlungserinnerung.gsbetrag + status.betrag;
                            }
                            else
                            {
                                    WriteSysProtokoll(status.cRechnungsNr + " " + status.errMsg, "Fehler Zahlungserinnerung");
                                _log.zahlungserinnerung.fehlercount++;

                                // Failures whose message is about a missing email address are
                                // counted but do not stop order creation for the run; any other
                                // failure does.
                                if (
                                    !status.errMsg.Contains(
                                        "address must not be an empty string.")
                                    && !status.errMsg.Contains("keine E-Mailadresse gesetzt"))
                                {
                                    _errorInMahnwesen = true;
                                    WriteSysProtokoll("Achtung! - Intervall Mahnwesen wird beendet", "Fehler");
                                }
                            }

                        }
                        UpdateProgressbar();
                    }
                }



            }
            catch (Exception ex)
            {
                Program.core.dbsettings.logExceptions(ex, false, "Worker-ZE", "0");
            }
        }

        /// <summary>
        /// Works like StartZe, but with type "1", the firm's excluded customer groups for dunning
        /// and a country check. Every failure sets _errorInMahnwesen. initFirma and the connection
        /// set-up lie outside the try, so their exceptions leave the method; the rest is logged
        /// under "STARTMA".
        /// </summary>
        private void StartMa(SettingsClass input, string kFirma)
        {
            
          
                Program.core.config.initFirma(kFirma);
                SetFirmaTextBox(kFirma);

                SqlConnection conn = new SqlConnection(Stringbuilder());
                SqlCommand cmd = new SqlCommand();

            try
            {

                string sql = Program.core.auftrag.GetVorschlagListe("1", "1=1", input.WhereZahlart,
                    "CONVERT(DATETIME,'" + DateTime.Today.AddDays(-36500).ToString("yyyy-MM-dd HH:mm:ss")+"',102) "  ," 1 ",true, input.OhnekKundenGruppeMahnservice);
                cmd.CommandText = sql;
                conn.Open();

                cmd.CommandType = CommandType.Text;
                cmd.Connection = conn;
                SqlDataReader rdr = cmd.ExecuteReader();
                var prozentIndex  =rdr.GetOrdinal("prozentGeliefert");
                var fRestIndex = rdr.GetOrdinal("fRestWert");
                var landIndex = rdr.GetOrdinal("cLand");
                DataTable dt = new DataTable();
                dt.Load(rdr);
                rdr.Close();
                conn.Close();

                // Proposal counts add up across all firms and mandants of the run.
                _log.mahnungen.vorschlagcount = _log.mahnungen.vorschlagcount + dt.Rows.Count;
                if (dt.Rows.Count > 0)
                {

                    DrawProgressbar(dt.Rows.Count);

                    foreach (DataRow row in dt.Rows)
                    {
                        IsBusy = true;
                        // CheckLand comes first, so rows from other countries are skipped without
                        // parsing the open amount.
                        if (CheckLand(row[landIndex].ToString()) && !_stopWorker && CheckAktionErlaubt(input, double.Parse(row[fRestIndex].ToString()),row[prozentIndex].ToString()))
                        {
                            DebitConnectCore.auftragError status = new DebitConnectCore.auftragError { isError = false };
                            if (!_voptestmode)
                            {
                                status = Program.core.auftrag.MaAuftrag(row[0].ToString());
                            }
                            if (!status.isError)
                            {
                                _log.mahnungen.count++;
                                this.WriteProtokoll(firma.Text, row[1].ToString(), row[fRestIndex].ToString(),lvMA);
                                _log.mahnungen.gsbetrag += status.betrag;
                            }
                            else
                            {
                                WriteSysProtokoll(status.cRechnungsNr + " " + status.errMsg, "Fehler Mahnung");
                                _log.mahnungen.fehlercount++;
                                _errorInMahnwesen = true;
                                WriteSysProtokoll("Achtung! - Intervall Mahnwesen wird beendet", "Fehler");
                            }
                        }
                        UpdateProgressbar();
                    }
                }
            }
            catch (Exception ex)
            {
                Program.core.dbsettings.logExceptions(ex, false, "STARTMA", "0");
               
            }

        }

        /// <summary>
        /// Decides whether an order may be sent for a row. With neither rule set, any row passes.
        /// With only complete delivery, the text must be exactly "100"; with only a minimum, the
        /// open amount must be strictly greater; with both, both must hold. Example: with minimum
        /// 50 and complete delivery on, open 60 with "100" passes, while open 50 or "99" fails.
        /// </summary>
        private bool CheckAktionErlaubt(SettingsClass input, double betragoffen, string prozentgeliefert)
        {
            bool returnvalue=false;
            try
            {
                if (!input.KomplettAusgeliefert && !input.UseMinBetrag)
                {
                    returnvalue = true;

                }

                if (input.KomplettAusgeliefert && prozentgeliefert == "100")
                {
                    returnvalue = true;

                }

                if (input.UseMinBetrag &&  betragoffen > input.MinBetrag)
                {
                    returnvalue = true;


                }

                // The combined rule overrides the single-rule results above, which would let a row
                // pass on either condition alone.
                if (input.UseMinBetrag && input.KomplettAusgeliefert)
                {
                    if (betragoffen > input.MinBetrag && prozentgeliefert == "100")
                    {
                        returnvalue = true;

                    }
                    else
                    {
                        returnvalue = false;

                    }


                }

                if (_errorInMahnwesen)
                {
                    return false;

                }

                // Scans the desktop on every call, so once per row.
                if (CheckPrintLogError())
                {
                    return false;

                }

               

           
            }
            catch (Exception)
            {

                returnvalue = false;

            }

            return returnvalue;
        }

        /// <summary>
        /// Looks on the current user's desktop for files matching the print-log pattern; any match
        /// blocks orders and uploads. The protocol entry is written only once per run.
        /// </summary>
        private bool CheckPrintLogError()
        {
            bool returner = false;
            var files = Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "WawiPrintLog*");
            if (files.Length != 0)
            {
                if (!_printLogErrorOutput)
                {
                    WriteSysProtokoll("Achtung! - Printlog gefunden- Vorgang übersprungen", "Fehler");
                    _printLogErrorOutput = true;

                }
              
                returner = true;
            }

            return returner;
        }

        /// <summary>
        /// Exact, case-sensitive match against nine country names as spelled here; any other
        /// spelling or an empty value fails. Used for dunning and collection, not for reminders.
        /// </summary>
        private bool CheckLand(string cLand)
        {
            return cLand == "Deutschland"
                                        || cLand == "Niederlande"
                                        || cLand == "Polen"
                                        || cLand == "Österreich"
                                        || cLand == "Belgien"
                                        || cLand == "Luxemburg"
                                        || cLand == "Dänemark"
                                        || cLand == "Frankreich"
                                        || cLand == "Liechtenstein";
        }

        /// <summary>
        /// Works like StartMa, but with type "2" and the excluded customer groups for collection.
        /// There is no try, so a failed query, a missing column or an unreadable amount leaves the
        /// method and reaches StartUploadTasks.
        /// </summary>
        private void StartIn(SettingsClass input, string kFirma)
        {

            
                Program.core.config.initFirma(kFirma);
                SetFirmaTextBox(kFirma);

                SqlConnection conn = new SqlConnection(Stringbuilder());
                SqlCommand cmd = new SqlCommand();
                string sql = Program.core.auftrag.GetVorschlagListe("2", "1=1", input.WhereZahlart,
                    "CONVERT(DATETIME,'" + DateTime.Today.AddDays(-36500).ToString("yyyy-MM-dd HH:mm:ss")+"',102) "  ,"1",true,input.OhnekKundenGruppeInkasso);
                cmd.CommandText = sql;
                conn.Open();

                cmd.CommandType = CommandType.Text;
                cmd.Connection = conn;
                SqlDataReader rdr = cmd.ExecuteReader();
                var prozentIndex  =rdr.GetOrdinal("prozentGeliefert");
                var fRestIndex = rdr.GetOrdinal("fRestWert");
                var landIndex = rdr.GetOrdinal("cLand");
                DataTable dt = new DataTable();
                dt.Load(rdr);
                rdr.Close();

                conn.Close();

                _log.inkasso.vorschlagcount+=dt.Rows.Count;
                if (dt.Rows.Count > 0)
                {

                    DrawProgressbar(dt.Rows.Count);

                    foreach (DataRow row in dt.Rows)
                    {
                        IsBusy = true;
                        if (CheckLand(row[landIndex].ToString())
                            && !_stopWorker && CheckAktionErlaubt(input, double.Parse(row[fRestIndex].ToString()),row[prozentIndex].ToString()))
                        {
                            UpdateStatusText("Inkasso " + row[7] + " " + row[5] + " " + row[1]);
                            DebitConnectCore.auftragError status = new DebitConnectCore.auftragError { isError = false };
                            if (!_voptestmode)
                            {
                                status = Program.core.auftrag.InAuftrag(row[0].ToString());
                            }


                            if (!status.isError)
                            {
                                this.WriteProtokoll(firma.Text, row[1].ToString(), row[fRestIndex].ToString(),lvIN);
                                _log.inkasso.count++;
                                _log.inkasso.gsbetrag = _log.inkasso.gsbetrag + status.betrag;
                            }
                            else
                            {
                                // Error rows use the type "Fehler Inkasso", which CreateReport
                                // colours red.
                                WriteSysProtokoll(status.cRechnungsNr + " " + status.errMsg, "Fehler Inkasso");
                                _log.inkasso.fehlercount++;
                                _errorInMahnwesen = true;
                                WriteSysProtokoll("Achtung! - Intervall Mahnwesen wird beendet", "Fehler");
                            }
                        }
                        UpdateProgressbar();
                    }
                }

          
        }

        /// <summary>
        /// Close goes through WaitforStop, so it is refused during a run.
        /// </summary>
        private void beendenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }


        /// <summary>
        /// Switches the configuration to LoginMand and opens the settings dialog only if that
        /// succeeds; the configuration stays on LoginMand afterwards.
        /// </summary>
        private void automatischerLaufToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.SwitchMand(LoginMand))
            {
                DebitConnectCore.WorkerSettings form = new DebitConnectCore.WorkerSettings();

                form.ShowDialog();
            }
        }


        /// <summary>
        /// Tray item that shows and restores the hidden window; unlike the double-click, it does
        /// not check LoggedIn.
        /// </summary>
        private void menuItem3_Click(object sender, EventArgs e)
        {
            this.Show();
            WindowState = FormWindowState.Normal;
        }

        private void interval3HMenuItem_Click(object sender, EventArgs e)
        {
            Switchintervall(3, sender);
        }

        private void interval6HMenuItem_Click(object sender, EventArgs e)
        {
            Switchintervall(6, sender);
        }

        private void interval12HMenuItem_Click(object sender, EventArgs e)
        {
            Switchintervall(12, sender);
        }

        private void interval24HMenuItem_Click(object sender, EventArgs e)
        {
            Switchintervall(24, sender);
        }

        /// <summary>
        /// Sets the interval in milliseconds (3 hours gives 3 * 60 * 60 * 1000 = 10800000) and
        /// checks only the item equal to clickedMenuItem. The new value reaches the timer on the
        /// next start, because InitWorkerData builds the timer; the menu is disabled while running.
        /// </summary>
        private void Switchintervall(int intervalHours, Object clickedMenuItem)
        {
            _timerWaitCountMillis = intervalHours * 60 * 60 * 1000;
            foreach (ToolStripItem item in intervallToolStripMenuItem.DropDownItems)
            {
                bool itemIsClicked = false;
                if (clickedMenuItem != null)
                {
                    // Equals compares the menu item references.
                    itemIsClicked = item.Equals(clickedMenuItem);

                }
                ((ToolStripMenuItem)item).Checked = itemIsClicked;

            }
        }

        /// <summary>
        /// Tray exit; closing is refused during a run.
        /// </summary>
        private void menuItem1_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Clears the running flag for this host in the database without stopping anything; the
        /// item is disabled while the worker runs.
        /// </summary>
        private void lOCKEntfernenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Program.core.setWorkerRunning(false, _host, "0");
        }

        /// <summary>
        /// Sends a report for an empty run; the menu item is hidden in the designer.
        /// </summary>
        private void emailtestToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _globaleEinstellungen = new DebitConnectCore.worker();
            this._globaleEinstellungen.getIntervallEmail();
            _log = new workerStatus();
            this.CreateReport();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the stop entries start disabled, the 6-hour item starts checked to
        /// match _timerWaitCountMillis, and both panels stay hidden until ShowForm.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));
            this.trayicon = new System.Windows.Forms.NotifyIcon(this.components);
            this.cxTray = new System.Windows.Forms.ContextMenu();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.starttray = new System.Windows.Forms.MenuItem();
            this.stoptray = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.dateiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lOCKEntfernenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.logoutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.beendenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.emailtestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.einstellungenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.automatischerLaufToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.intervallToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.interval3HMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.interval6HMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.interval12HMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.interval24HMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startStopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.firmengrp = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.statustext = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.firma = new System.Windows.Forms.TextBox();
            this.mandant = new System.Windows.Forms.TextBox();
            this.usr = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.workergrp = new System.Windows.Forms.GroupBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage8 = new System.Windows.Forms.TabPage();
            this.lvALF = new System.Windows.Forms.ListView();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.lvZE = new System.Windows.Forms.ListView();
            this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader20 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader21 = new System.Windows.Forms.ColumnHeader();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.lvMA = new System.Windows.Forms.ListView();
            this.columnHeader22 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader23 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader24 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader25 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader26 = new System.Windows.Forms.ColumnHeader();
            this.tabPage7 = new System.Windows.Forms.TabPage();
            this.lvIN = new System.Windows.Forms.ListView();
            this.columnHeader27 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader28 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader29 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader30 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader31 = new System.Windows.Forms.ColumnHeader();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.syncView = new System.Windows.Forms.ListView();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.protView = new System.Windows.Forms.ListView();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.mainMenu.SuspendLayout();
            this.firmengrp.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.workergrp.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage8.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.tabPage6.SuspendLayout();
            this.tabPage7.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // trayicon
            // 
            this.trayicon.Icon = ((System.Drawing.Icon)(resources.GetObject("trayicon.Icon")));
            this.trayicon.Text = "DebitConnectWorker";
            this.trayicon.Visible = true;
            this.trayicon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.trayicon_MouseDoubleClick);
            // 
            // cxTray
            // 
            this.cxTray.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem3,
            this.menuItem2,
            this.menuItem1});
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 0;
            this.menuItem3.Text = "Anzeigen";
            this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 1;
            this.menuItem2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.starttray,
            this.stoptray});
            this.menuItem2.Text = "Start/Stop";
            // 
            // starttray
            // 
            this.starttray.Index = 0;
            this.starttray.Text = "Start";
            this.starttray.Click += new System.EventHandler(this.starttray_Click);
            // 
            // stoptray
            // 
            this.stoptray.Enabled = false;
            this.stoptray.Index = 1;
            this.stoptray.Text = "Stop";
            this.stoptray.Click += new System.EventHandler(this.stoptray_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 2;
            this.menuItem1.Text = "Beenden";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // mainMenu
            // 
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dateiToolStripMenuItem,
            this.einstellungenToolStripMenuItem,
            this.startStopToolStripMenuItem});
            this.mainMenu.Location = new System.Drawing.Point(0, 0);
            this.mainMenu.Name = "mainMenu";
            this.mainMenu.Size = new System.Drawing.Size(769, 24);
            this.mainMenu.TabIndex = 0;
            this.mainMenu.Text = "mainMenu";
            // 
            // dateiToolStripMenuItem
            // 
            this.dateiToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lOCKEntfernenToolStripMenuItem,
            this.logoutToolStripMenuItem,
            this.beendenToolStripMenuItem,
            this.emailtestToolStripMenuItem});
            this.dateiToolStripMenuItem.Name = "dateiToolStripMenuItem";
            this.dateiToolStripMenuItem.Size = new System.Drawing.Size(46, 20);
            this.dateiToolStripMenuItem.Text = "Datei";
            // 
            // lOCKEntfernenToolStripMenuItem
            // 
            this.lOCKEntfernenToolStripMenuItem.Name = "lOCKEntfernenToolStripMenuItem";
            this.lOCKEntfernenToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.lOCKEntfernenToolStripMenuItem.Text = "LOCK entfernen";
            this.lOCKEntfernenToolStripMenuItem.Click += new System.EventHandler(this.lOCKEntfernenToolStripMenuItem_Click);
            // 
            // logoutToolStripMenuItem
            // 
            this.logoutToolStripMenuItem.Name = "logoutToolStripMenuItem";
            this.logoutToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.logoutToolStripMenuItem.Text = "Logout";
            this.logoutToolStripMenuItem.Click += new System.EventHandler(this.logoutToolStripMenuItem_Click);
            // 
            // beendenToolStripMenuItem
            // 
            this.beendenToolStripMenuItem.Name = "beendenToolStripMenuItem";
            this.beendenToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.beendenToolStripMenuItem.Text = "Beenden";
            this.beendenToolStripMenuItem.Click += new System.EventHandler(this.beendenToolStripMenuItem_Click);
            // 
            // emailtestToolStripMenuItem
            // 
            this.emailtestToolStripMenuItem.Name = "emailtestToolStripMenuItem";
            this.emailtestToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.emailtestToolStripMenuItem.Text = "emailtest";
            this.emailtestToolStripMenuItem.Visible = false;
            this.emailtestToolStripMenuItem.Click += new System.EventHandler(this.emailtestToolStripMenuItem_Click);
            // 
            // einstellungenToolStripMenuItem
            // 
            this.einstellungenToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.automatischerLaufToolStripMenuItem,
            this.intervallToolStripMenuItem});
            this.einstellungenToolStripMenuItem.Name = "einstellungenToolStripMenuItem";
            this.einstellungenToolStripMenuItem.Size = new System.Drawing.Size(90, 20);
            this.einstellungenToolStripMenuItem.Text = "Einstellungen";
            // 
            // automatischerLaufToolStripMenuItem
            // 
            this.automatischerLaufToolStripMenuItem.Name = "automatischerLaufToolStripMenuItem";
            this.automatischerLaufToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.automatischerLaufToolStripMenuItem.Text = "Automatischer Lauf";
            this.automatischerLaufToolStripMenuItem.Click += new System.EventHandler(this.automatischerLaufToolStripMenuItem_Click);
            // 
            // intervallToolStripMenuItem
            // 
            this.intervallToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.interval3HMenuItem,
            this.interval6HMenuItem,
            this.interval12HMenuItem,
            this.interval24HMenuItem});
            this.intervallToolStripMenuItem.Name = "intervallToolStripMenuItem";
            this.intervallToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.intervallToolStripMenuItem.Text = "Intervall";
            // 
            // interval3HMenuItem
            // 
            this.interval3HMenuItem.Name = "interval3HMenuItem";
            this.interval3HMenuItem.Size = new System.Drawing.Size(152, 22);
            this.interval3HMenuItem.Text = "3 Stunden";
            this.interval3HMenuItem.Click += new System.EventHandler(this.interval3HMenuItem_Click);
            // 
            // interval6HMenuItem
            // 
            this.interval6HMenuItem.Checked = true;
            this.interval6HMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.interval6HMenuItem.Name = "interval6HMenuItem";
            this.interval6HMenuItem.Size = new System.Drawing.Size(152, 22);
            this.interval6HMenuItem.Text = "6 Stunden";
            this.interval6HMenuItem.Click += new System.EventHandler(this.interval6HMenuItem_Click);
            // 
            // interval12HMenuItem
            // 
            this.interval12HMenuItem.Name = "interval12HMenuItem";
            this.interval12HMenuItem.Size = new System.Drawing.Size(152, 22);
            this.interval12HMenuItem.Text = "12 Stunden";
            this.interval12HMenuItem.Click += new System.EventHandler(this.interval12HMenuItem_Click);
            // 
            // interval24HMenuItem
            // 
            this.interval24HMenuItem.Name = "interval24HMenuItem";
            this.interval24HMenuItem.Size = new System.Drawing.Size(152, 22);
            this.interval24HMenuItem.Text = "24 Stunden";
            this.interval24HMenuItem.Click += new System.EventHandler(this.interval24HMenuItem_Click);
            // 
            // startStopToolStripMenuItem
            // 
            this.startStopToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.startenToolStripMenuItem,
            this.stopToolStripMenuItem});
            this.startStopToolStripMenuItem.Name = "startStopToolStripMenuItem";
            this.startStopToolStripMenuItem.Size = new System.Drawing.Size(72, 20);
            this.startStopToolStripMenuItem.Text = "Start/Stop";
            // 
            // startenToolStripMenuItem
            // 
            this.startenToolStripMenuItem.Name = "startenToolStripMenuItem";
            this.startenToolStripMenuItem.Size = new System.Drawing.Size(111, 22);
            this.startenToolStripMenuItem.Text = "Starten";
            this.startenToolStripMenuItem.Click += new System.EventHandler(this.startenToolStripMenuItem_Click);
            // 
            // stopToolStripMenuItem
            // 
            this.stopToolStripMenuItem.Enabled = false;
            this.stopToolStripMenuItem.Name = "stopToolStripMenuItem";
            this.stopToolStripMenuItem.Size = new System.Drawing.Size(111, 22);
            this.stopToolStripMenuItem.Text = "Stop";
            this.stopToolStripMenuItem.Click += new System.EventHandler(this.stopToolStripMenuItem_Click);
            // 
            // firmengrp
            // 
            this.firmengrp.Controls.Add(this.groupBox1);
            this.firmengrp.Controls.Add(this.firma);
            this.firmengrp.Controls.Add(this.mandant);
            this.firmengrp.Controls.Add(this.usr);
            this.firmengrp.Controls.Add(this.label3);
            this.firmengrp.Controls.Add(this.label2);
            this.firmengrp.Controls.Add(this.label1);
            this.firmengrp.Location = new System.Drawing.Point(9, 32);
            this.firmengrp.Name = "firmengrp";
            this.firmengrp.Size = new System.Drawing.Size(748, 109);
            this.firmengrp.TabIndex = 6;
            this.firmengrp.TabStop = false;
            this.firmengrp.Text = "Firmeninformationen";
            this.firmengrp.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.statustext);
            this.groupBox1.Controls.Add(this.progressBar1);
            this.groupBox1.Location = new System.Drawing.Point(245, 13);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(493, 79);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Fortschritt";
            // 
            // statustext
            // 
            this.statustext.AutoSize = true;
            this.statustext.Location = new System.Drawing.Point(7, 55);
            this.statustext.Name = "statustext";
            this.statustext.Size = new System.Drawing.Size(112, 13);
            this.statustext.TabIndex = 1;
            this.statustext.Text = "Worker nicht gestartet";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(6, 19);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(481, 29);
            this.progressBar1.TabIndex = 0;
            // 
            // firma
            // 
            this.firma.Location = new System.Drawing.Point(65, 72);
            this.firma.Name = "firma";
            this.firma.ReadOnly = true;
            this.firma.Size = new System.Drawing.Size(162, 20);
            this.firma.TabIndex = 5;
            // 
            // mandant
            // 
            this.mandant.Location = new System.Drawing.Point(65, 45);
            this.mandant.Name = "mandant";
            this.mandant.ReadOnly = true;
            this.mandant.Size = new System.Drawing.Size(162, 20);
            this.mandant.TabIndex = 4;
            // 
            // usr
            // 
            this.usr.Location = new System.Drawing.Point(65, 19);
            this.usr.Name = "usr";
            this.usr.ReadOnly = true;
            this.usr.Size = new System.Drawing.Size(162, 20);
            this.usr.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(27, 75);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(32, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Firma";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(49, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Mandant";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Benutzer";
            // 
            // workergrp
            // 
            this.workergrp.Controls.Add(this.tabControl1);
            this.workergrp.Location = new System.Drawing.Point(9, 147);
            this.workergrp.Name = "workergrp";
            this.workergrp.Size = new System.Drawing.Size(748, 405);
            this.workergrp.TabIndex = 7;
            this.workergrp.TabStop = false;
            this.workergrp.Text = "Workerinformationen";
            this.workergrp.Visible = false;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage8);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Controls.Add(this.tabPage6);
            this.tabControl1.Controls.Add(this.tabPage7);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(3, 16);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(742, 386);
            this.tabControl1.TabIndex = 1;
            // 
            // tabPage8
            // 
            this.tabPage8.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage8.Controls.Add(this.lvALF);
            this.tabPage8.Location = new System.Drawing.Point(4, 22);
            this.tabPage8.Name = "tabPage8";
            this.tabPage8.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage8.Size = new System.Drawing.Size(734, 360);
            this.tabPage8.TabIndex = 6;
            this.tabPage8.Text = "Zahlungsabgleich";
            // 
            // lvALF
            // 
            this.lvALF.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader12,
            this.columnHeader13,
            this.columnHeader14,
            this.columnHeader15,
            this.columnHeader16});
            this.lvALF.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvALF.GridLines = true;
            this.lvALF.HideSelection = false;
            this.lvALF.Location = new System.Drawing.Point(3, 3);
            this.lvALF.Name = "lvALF";
            this.lvALF.Size = new System.Drawing.Size(728, 354);
            this.lvALF.TabIndex = 0;
            this.lvALF.UseCompatibleStateImageBehavior = false;
            this.lvALF.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "Buchungsdatum";
            this.columnHeader12.Width = 89;
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "Name";
            // 
            // columnHeader14
            // 
            this.columnHeader14.Text = "Betrag";
            this.columnHeader14.Width = 83;
            // 
            // columnHeader15
            // 
            this.columnHeader15.Text = "Verwendungszweck";
            this.columnHeader15.Width = 373;
            // 
            // columnHeader16
            // 
            this.columnHeader16.Text = "";
            this.columnHeader16.Width = 90;
            // 
            // tabPage5
            // 
            this.tabPage5.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage5.Controls.Add(this.lvZE);
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(734, 360);
            this.tabPage5.TabIndex = 3;
            this.tabPage5.Text = "Zahlungserinnerungen";
            // 
            // lvZE
            // 
            this.lvZE.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader17,
            this.columnHeader18,
            this.columnHeader19,
            this.columnHeader20,
            this.columnHeader21});
            this.lvZE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvZE.GridLines = true;
            this.lvZE.HideSelection = false;
            this.lvZE.Location = new System.Drawing.Point(3, 3);
            this.lvZE.Name = "lvZE";
            this.lvZE.Size = new System.Drawing.Size(728, 354);
            this.lvZE.TabIndex = 0;
            this.lvZE.UseCompatibleStateImageBehavior = false;
            this.lvZE.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader17
            // 
            this.columnHeader17.Text = "Datum";
            this.columnHeader17.Width = 106;
            // 
            // columnHeader18
            // 
            this.columnHeader18.Text = "Mandant";
            this.columnHeader18.Width = 109;
            // 
            // columnHeader19
            // 
            this.columnHeader19.Text = "Firma";
            this.columnHeader19.Width = 162;
            // 
            // columnHeader20
            // 
            this.columnHeader20.Text = "RechnungsNr";
            this.columnHeader20.Width = 181;
            // 
            // columnHeader21
            // 
            this.columnHeader21.Text = "Betrag";
            // 
            // tabPage6
            // 
            this.tabPage6.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage6.Controls.Add(this.lvMA);
            this.tabPage6.Location = new System.Drawing.Point(4, 22);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage6.Size = new System.Drawing.Size(734, 360);
            this.tabPage6.TabIndex = 4;
            this.tabPage6.Text = "Mahnungen";
            // 
            // lvMA
            // 
            this.lvMA.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader22,
            this.columnHeader23,
            this.columnHeader24,
            this.columnHeader25,
            this.columnHeader26});
            this.lvMA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvMA.GridLines = true;
            this.lvMA.HideSelection = false;
            this.lvMA.Location = new System.Drawing.Point(3, 3);
            this.lvMA.Name = "lvMA";
            this.lvMA.Size = new System.Drawing.Size(728, 354);
            this.lvMA.TabIndex = 1;
            this.lvMA.UseCompatibleStateImageBehavior = false;
            this.lvMA.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader22
            // 
            this.columnHeader22.Text = "Datum";
            this.columnHeader22.Width = 106;
            // 
            // columnHeader23
            // 
            this.columnHeader23.Text = "Mandant";
            this.columnHeader23.Width = 109;
            // 
            // columnHeader24
            // 
            this.columnHeader24.Text = "Firma";
            this.columnHeader24.Width = 162;
            // 
            // columnHeader25
            // 
            this.columnHeader25.Text = "RechnungsNr";
            this.columnHeader25.Width = 181;
            // 
            // columnHeader26
            // 
            this.columnHeader26.Text = "Betrag";
            // 
            // tabPage7
            // 
            this.tabPage7.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage7.Controls.Add(this.lvIN);
            this.tabPage7.Location = new System.Drawing.Point(4, 22);
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage7.Size = new System.Drawing.Size(734, 360);
            this.tabPage7.TabIndex = 5;
            this.tabPage7.Text = "Inkasso";
            // 
            // lvIN
            // 
            this.lvIN.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader27,
            this.columnHeader28,
            this.columnHeader29,
            this.columnHeader30,
            this.columnHeader31});
            this.lvIN.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvIN.GridLines = true;
            this.lvIN.HideSelection = false;
            this.lvIN.Location = new System.Drawing.Point(3, 3);
            this.lvIN.Name = "lvIN";
            this.lvIN.Size = new System.Drawing.Size(728, 354);
            this.lvIN.TabIndex = 1;
            this.lvIN.UseCompatibleStateImageBehavior = false;
            this.lvIN.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader27
            // 
            this.columnHeader27.Text = "Datum";
            this.columnHeader27.Width = 106;
            // 
            // columnHeader28
            // 
            this.columnHeader28.Text = "Mandant";
            this.columnHeader28.Width = 109;
            // 
            // columnHeader29
            // 
            this.columnHeader29.Text = "Firma";
            this.columnHeader29.Width = 162;
            // 
            // columnHeader30
            // 
            this.columnHeader30.Text = "RechnungsNr";
            this.columnHeader30.Width = 181;
            // 
            // columnHeader31
            // 
            this.columnHeader31.Text = "Betrag";
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.syncView);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(734, 360);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Synchronisierung";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // syncView
            // 
            this.syncView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader10,
            this.columnHeader1,
            this.columnHeader5,
            this.columnHeader6});
            this.syncView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.syncView.GridLines = true;
            this.syncView.HideSelection = false;
            this.syncView.Location = new System.Drawing.Point(3, 3);
            this.syncView.Name = "syncView";
            this.syncView.Size = new System.Drawing.Size(728, 354);
            this.syncView.TabIndex = 0;
            this.syncView.UseCompatibleStateImageBehavior = false;
            this.syncView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "Mandant";
            this.columnHeader10.Width = 107;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Firma";
            this.columnHeader1.Width = 182;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "RechnungsNr";
            this.columnHeader5.Width = 158;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Status";
            this.columnHeader6.Width = 287;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.protView);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(734, 360);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Protokoll";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // protView
            // 
            this.protView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader11,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.protView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.protView.GridLines = true;
            this.protView.HideSelection = false;
            this.protView.Location = new System.Drawing.Point(3, 3);
            this.protView.Name = "protView";
            this.protView.Size = new System.Drawing.Size(728, 354);
            this.protView.TabIndex = 1;
            this.protView.UseCompatibleStateImageBehavior = false;
            this.protView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "Mandant";
            this.columnHeader11.Width = 106;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Datum";
            this.columnHeader2.Width = 121;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Art";
            this.columnHeader3.Width = 159;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Protokoll";
            this.columnHeader4.Width = 459;
            // 
            // MainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(769, 561);
            this.Controls.Add(this.firmengrp);
            this.Controls.Add(this.workergrp);
            this.Controls.Add(this.mainMenu);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.mainMenu;
            this.MaximizeBox = false;
            this.Name = "MainWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DebitConnectWorker";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            this.firmengrp.ResumeLayout(false);
            this.firmengrp.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.workergrp.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage8.ResumeLayout(false);
            this.tabPage5.ResumeLayout(false);
            this.tabPage6.ResumeLayout(false);
            this.tabPage7.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
