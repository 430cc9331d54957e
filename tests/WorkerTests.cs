using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DebitConnect.Tests.Support;
using DebitConnectCore;
using DebitConnectWorker;
using Xunit;
using static DebitConnect.Tests.Support.Formulare;

namespace DebitConnect.Tests
{
    /// <summary>
    /// The worker's jobs through its window, as its timer thread runs them, on the seed: mandant
    /// "Muster Handel" has reminders and dunning switched on for company 1 and nothing for company 2.
    /// </summary>
    public class WorkerTests : StandInTest, IDisposable
    {
        private readonly ServicesFixture _services;
        private readonly MainWindow _window;
        private readonly db _db = new db();

        /// <summary>
        /// The base constructor runs first, so the databases are back at the seed before the window
        /// reads any settings.
        /// </summary>
        public WorkerTests(SqlServerFixture sqlServer, ServicesFixture services) : base(sqlServer)
        {
            _services = services;
            // The desktop folder need not exist under the test account, and the sync test writes
            // its print log there.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
            // A new Core in the static field each time, so no state of an earlier test's Core
            // carries over.
            typeof(MainWindow).Assembly.GetType("DebitConnectWorker.Program").GetField("core").SetValue(null, new Core());
            // These are static: they outlive this window, and the login test relies on them being
            // reset here.
            MainWindow.CurrentUser = "admin";
            MainWindow.CurrentPass = "admin";
            MainWindow.LoginMand = "Muster Handel";
            MainWindow.LoggedIn = true;
            _window = new MainWindow(new worker());
            // Forces the handle of the window and of every nested control without showing the
            // window.
            CreateHandles(_window);
            // A test that ends a run sets this flag, so each new window starts with it cleared.
            Set("_stopWorker", false);
            // A fresh log, so the counts that tests assert start at zero.
            Set("_log", new workerStatus());
            // Loads the mandant's settings per company into the window; the settings test reads
            // them from _settings after another switch.
            Assert.True((bool)Call("SwitchMand", "Muster Handel"));
        }

        public void Dispose()
        {
            // Tells any run still going to stop before the window goes away.
            Set("_stopWorker", true);
            _window.Dispose();
        }

        [Fact]
        public void Run_HandsOverRemindersAndDunningOfTheCompaniesThatHaveThemOn()
        {
            // Runs on the test thread, so every assertion below sees the finished hand-over.
            Call("StartUploadTasks");

            // Open, overdue and never handed over: reminders with the invoice attached, waiting for
            // its upload.
            Assert.Equal("R-1003 R-1007 R-1002", string.Join(" ", Get<ListView>("lvZE").Items.Cast<ListViewItem>().Select(i => i.SubItems[3].Text)));
            Assert.Equal(new[] { "35", "35", "35" }, new[] { Status(2), Status(3), Status(7) });
            // R-1008/R-1009: reminders older than the company's deadline go on to dunning.
            Assert.Equal("55", Status(8));
            Assert.Equal("55", Status(9));
            // R-1018 of company 2 (nothing switched on), R-1001 (not yet due) and R-1005 (the ERP
            // is past the first dunning level) stay untouched.
            Assert.Equal("", Status(18));
            Assert.Equal("", Status(1));
            Assert.Equal("", Status(5));
            // Only the orders sent with company 1's login; company 2's login would have its own.
            var orders = _services.Server.Orders.Where(o => o.User == ServicesFixture.User).ToList();
            Assert.Contains(orders, o => o.KRechnung == "3" && o.Art == "ZE");
            Assert.Contains(orders, o => o.KRechnung == "9" && o.Art == "MA");
            // Three reminders (invoices 2, 3, 7) and two dunnings (invoices 8, 9) match the status
            // checks above.
            var log = Get<workerStatus>("_log");
            Assert.Equal(3, log.zahlungserinnerung.count);
            Assert.Equal(2, log.mahnungen.count);
            Assert.Equal(0, log.inkasso.count);
        }

        [Fact]
        public void Run_WithOnlyCollectionOn_HandsOverToCollectionAndSendsNoReminder()
        {
            // Switches company 1 from reminders and dunning to collection only. The settings are
            // held in the window, so SwitchMand must reload them before the run sees the change.
            _db.insertSQL("use eazybusiness; update dbo.belmefenWorker set ze = 0, ma = 0, \"in\" = 1 where kMandant = 1 and kFirma = 1");
            Assert.True((bool)Call("SwitchMand", "Muster Handel"));
            // Set as a running worker would have it; the last assertion checks that the jobs leave
            // it set.
            MainWindow.IsBusy = true;

            Call("StartUploadTasks");

            // The five invoices that would otherwise get a reminder or dunning all take the
            // collection status.
            Assert.Equal(new[] { "95", "95", "95", "95", "95" }, new[] { Status(2), Status(3), Status(7), Status(8), Status(9) });
            var log = Get<workerStatus>("_log");
            Assert.Equal(0, log.zahlungserinnerung.vorschlagcount);
            Assert.Equal(5, log.inkasso.count);
            Assert.Contains(_services.Server.Orders, o => o.User == ServicesFixture.User && o.KRechnung == "2" && o.Art == "IN");
            // the run goes on with the sync and the uploads: closing, logout and the next tick wait
            Assert.True(MainWindow.IsBusy);
        }

        [Fact]
        public void Run_AfterADunningError_HandsOverNoMore()
        {
            // With this flag set, invoice 3 gets nothing and invoice 8 keeps its seeded status
            // instead of moving on to dunning.
            Set("_errorInMahnwesen", true);

            Call("StartUploadTasks");

            Assert.Equal("", Status(3));
            Assert.Equal("35", Status(8));
        }

        [Fact]
        public void Upload_SendsTheQueuedInvoiceAndTheReminderCountsAsSent()
        {
            // Invoice 8 has an upload task queued in the seed; after the upload, its task's
            // nUpload reads 0.
            Call("UploadDokumente", 10);

            Assert.Equal("39", Status(8));
            Assert.Contains(_services.Server.Snapshot().Documents, d => d.KRechnung == "8" && d.RechnungsNr == "R-1008");
            Assert.Equal("0", _db.getSingleSQLResult("use eazybusiness; select nUpload from dbo.belmefenUploadTask where kRechnung = 8"));
        }

        [Fact]
        public void Sync_ListsTheRunningCasesAndWritesBackTheirStatus()
        {
            // The sync runs with an empty print log on the desktop, and the finally removes it
            // even when the sync throws.
            var printLog = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "WawiPrintLog-test.txt");
            File.WriteAllText(printLog, "");
            try
            {
                Call("StarteSyncVorgang");
            }
            finally
            {
                File.Delete(printLog);
            }

            var syncView = Get<ListView>("syncView");
            // Sorted before comparing, so the test does not depend on the order of the rows.
            Assert.Equal(new[] { "R-1010", "R-1012", "R-1013" }, syncView.Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text).OrderBy(t => t));
            Assert.All(syncView.Items.Cast<ListViewItem>(), i => Assert.Equal("Muster Handels GmbH", i.SubItems[1].Text));
            var offen = _services.Server.StatusOf(ServicesFixture.User, "12")["gsoffen"];
            Assert.Equal(decimal.Parse(offen, System.Globalization.CultureInfo.InvariantCulture),
                decimal.Parse(_db.getSingleSQLResult("use eazybusiness; select fOffen from dbo.vopStatus where kMandant = 1 and kRechnung = 12")));
        }

        [Fact]
        public void Report_MailsTheRunsCountsAlsoToTheReportAddress()
        {
            // A row for mandant 0 and company 0 carries the address that the report also goes to.
            _db.insertSQL("use eazybusiness; insert into dbo.belmefenWorker (kMandant, kFirma, nIntervallEmail, cIntervallEmail) values (0, 0, 1, 'chef@muster.example.invalid')");
            var before = _services.Server.Mails.Count;
            Call("StartUploadTasks");
            // Loaded after the insert, so CreateReport finds the report address.
            Set("_globaleEinstellungen", LoadedWorkerSettings());

            Call("CreateReport");

            var mails = _services.Server.Mails.Skip(before).ToList();
            // Sorted because the order in which the two mails arrive is not fixed.
            Assert.Equal(new[] { "chef@muster.example.invalid", "info@reports.example" }, mails.SelectMany(m => m.To).OrderBy(t => t));
            // Only the first mail is decoded; both are expected to carry the same counts.
            var text = QuotedPrintable(mails[0].Data);
            // reminders: 3 proposed, 3 handed over, no error, 421,20 in all; dunning: 2 of 2
            Assert.Contains("<td>3</td>   <td>3</td>   <td>0</td>   <td>421,20</td>", text);
            // German decimal comma, as the test culture formats it.
            Assert.Contains("<td>2</td>   <td>2</td>   <td>0</td>   <td>202,30</td>", text);
        }

        [Fact]
        public void Login_RefusesAWrongPassword_AndLogsInWithTheRightOne()
        {
            // Cleared so that the final check proves the login itself set it.
            MainWindow.LoggedIn = false;
            using (var form = new loginForm(new worker()))
            {
                // Reading Handle creates the form's controls without showing it.
                _ = form.Handle;
                Feld<TextBox>(form, "tbServer").Text = Core.getRegKey("sqlServer");
                Feld<ComboBox>(form, "cbMandant").Text = "Muster Handel";
                Feld<TextBox>(form, "tbUser").Text = "buchhaltung";
                Feld<TextBox>(form, "tbPasswort").Text = "falsch";
                // A wrong password returns false and leaves the static login state untouched.
                Assert.False(Anmelden(form));
                Assert.False(MainWindow.LoggedIn);

                Feld<TextBox>(form, "tbPasswort").Text = "buchhaltung";
                Assert.True(Anmelden(form));
            }
            Assert.True(MainWindow.LoggedIn);
            Assert.Equal("buchhaltung", MainWindow.CurrentUser);
            Assert.Equal("Muster Handel", MainWindow.LoginMand);
            // The seed's user id of "buchhaltung".
            Assert.Equal("2", userClass.userID);
        }

        [Fact]
        public void Settings_StoreWhatTheCompanyHandsOver()
        {
            using (var form = new WorkerSettings())
            {
                _ = form.Handle;
                // The form is never shown, so its Load event never fires: the handler is called
                // directly.
                Handler(form, "WorkerSettings_Load");
                Feld<ComboBox>(form, "cbFirma").SelectedValue = 2;
                Feld<CheckBox>(form, "cbxMa").Checked = true;
                // Checks the first payment type, which gives the single row counted below.
                Feld<CheckedListBox>(form, "clbZahlarten").SetItemChecked(0, true);
                Handler(form, "btnSpeichern_Click");
            }

            Assert.Equal("1", _db.getSingleSQLResult("use eazybusiness; select ma from dbo.belmefenWorker where kMandant = 1 and kFirma = 2"));
            // company 1, shown first and saved on the switch, keeps its minimum amount
            Assert.Equal("10,00", _db.getSingleSQLResult("use eazybusiness; select mindestbetrag from dbo.belmefenWorker where kMandant = 1 and kFirma = 1"));
            Assert.Equal("1", _db.getSingleSQLResult("use eazybusiness; select count(*) from dbo.belmefenSelectedPaymentWorker where kMandant = 1 and kFirma = 2"));
            // Reloads _settings from the database to show that the saved flag is read back.
            Call("SwitchMand", "Muster Handel");
            Assert.True(Get<System.Collections.Generic.Dictionary<string, SettingsClass>>("_settings")["2"].Ma);
        }

        [Fact]
        public void CheckAktionErlaubt_FollowsDeliveryAndMinimumAmount()
        {
            var beide = new SettingsClass { KomplettAusgeliefert = true, UseMinBetrag = true, MinBetrag = 10 };
            var keins = new SettingsClass();
            var mindest = new SettingsClass { UseMinBetrag = true, MinBetrag = 10 };

            // Without a minimum or the delivery rule, any amount is allowed. With a minimum of 10,
            // an open 10 is refused while 10.01 passes, so the amount must exceed the minimum.
            Assert.True(Erlaubt(keins, 1, "0"));
            Assert.False(Erlaubt(mindest, 10, "100"));
            Assert.True(Erlaubt(mindest, 10.01, "0"));
            // Requiring complete delivery, 80 percent is refused and 100 is accepted even above
            // the minimum.
            Assert.False(Erlaubt(beide, 50, "80"));
            Assert.True(Erlaubt(beide, 50, "100"));
            // After a dunning error, even the settings that allow everything refuse.
            Set("_errorInMahnwesen", true);
            Assert.False(Erlaubt(keins, 50, "100"));
        }

        [Fact]
        public void CheckLand_TakesTheNineCountriesOnly()
        {
            // Country names are the German ones as they stand in the data.
            Assert.True((bool)Call("CheckLand", "Deutschland"));
            Assert.True((bool)Call("CheckLand", "Österreich"));
            Assert.False((bool)Call("CheckLand", "Schweiz"));
            Assert.False((bool)Call("CheckLand", ""));
        }

        [Fact]
        public void Intervall_TheChosenHoursAreTheTimersWait_AndOnlyItsItemIsChecked()
        {
            var zwoelf = Get<ToolStripMenuItem>("interval12HMenuItem");

            Call("interval12HMenuItem_Click", zwoelf, EventArgs.Empty);

            // Twelve hours in milliseconds: 12 × 60 × 60 × 1000 = 43,200,000.
            Assert.Equal(12 * 60 * 60 * 1000, Get<int>("_timerWaitCountMillis"));
            Assert.True(zwoelf.Checked);
            Assert.False(Get<ToolStripMenuItem>("interval6HMenuItem").Checked);

            // autologin with the single run ("einmalig"): no wait, so the run ends the worker
            Set("_autologin", new worker { useAutoLogin = true, intervall = "4" });
            try
            {
                // With autologin and interval "4", Form1_Load sets no wait and starts a run on
                // _thread.
                Call("Form1_Load", _window, EventArgs.Empty);
                Assert.Equal(0, Get<int>("_timerWaitCountMillis"));
            }
            finally
            {
                // the run it started ends at once, and without ending the tests
                Set("_stopWorker", true);
                // Replaces the zero wait that Form1_Load set.
                Set("_timerWaitCountMillis", 6 * 60 * 60 * 1000);
                var lauf = Get<System.Threading.Thread>("_thread");
                // Pumps messages while the run's thread lives; a blocking join could hang if that
                // thread waits on the UI thread.
                while (lauf != null && lauf.IsAlive)
                {
                    Application.DoEvents();
                }
                // Cleared so later code does not treat the window as starting for the first time.
                Set("_firstStart", false);
            }
        }

        [Fact]
        public void Lock_StartMarksThisHostRunning_AndLockEntfernenClearsIt()
        {
            // Marks this host as running through the program's own Core, the instance the window
            // also reaches.
            Program(core => core.setWorkerRunning(true, System.Net.Dns.GetHostName(), "0"));
            Assert.True(new Core().workerRunningAuftrag(Core.auftragArt.zugang).isRunning);

            // Called with a null sender, as the handler does not need one here.
            Call("lOCKEntfernenToolStripMenuItem_Click", null, EventArgs.Empty);

            Assert.False(new Core().workerRunning().isRunning);
        }

        private bool Erlaubt(SettingsClass settings, double offen, string prozent)
        {
            return (bool)Call("CheckAktionErlaubt", settings, offen, prozent);
        }

        private string Status(int kRechnung)
        {
            // kRechnung is an int, so the appended text holds only digits.
            return _db.getSingleSQLResult("use eazybusiness; select nVOPStatus from dbo.vopAuftrag where kMandant = 1 and kRechnung = " + kRechnung);
        }

        private static string QuotedPrintable(string data)
        {
            // Soft line breaks ("=" at a line end) are removed first, so escapes split across
            // lines join again.
            var text = System.Text.RegularExpressions.Regex.Replace(data, "=\r?\n", "");
            // Each =XX becomes the char of that byte; only upper-case hex is matched, as
            // quoted-printable writes it.
            var bytes = System.Text.RegularExpressions.Regex.Replace(text, "=([0-9A-F]{2})", m => ((char)Convert.ToByte(m.Groups[1].Value, 16)).ToString());
            // The chars are narrowed back to bytes and read as UTF-8, so "=C3=B6" becomes the
            // single "ö".
            return System.Text.Encoding.UTF8.GetString(bytes.Select(c => (byte)c).ToArray());
        }

        private static bool Anmelden(loginForm form)
        {
            // Anmelden is private; it is invoked with false as its one argument and returns
            // whether the login succeeded.
            return (bool)typeof(loginForm).GetMethod("Anmelden", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { false });
        }

        private static worker LoadedWorkerSettings()
        {
            var settings = new worker();
            // Fills the object with the report settings from the database, as the worker holds
            // them in _globaleEinstellungen.
            settings.getIntervallEmail();
            return settings;
        }

        private void Program(Action<Core> action)
        {
            // Reads the same static core field that the constructor filled.
            action((Core)typeof(MainWindow).Assembly.GetType("DebitConnectWorker.Program").GetField("core").GetValue(null));
        }

        private object Call(string name, params object[] args)
        {
            // Looks up public and private instance methods by name; an overloaded name throws
            // AmbiguousMatchException, and exceptions inside come wrapped in
            // TargetInvocationException.
            return typeof(MainWindow).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(_window, args);
        }

        private void Set(string name, object value)
        {
            // The flags also find static fields; for those, the window passed as target is
            // ignored.
            typeof(MainWindow).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).SetValue(_window, value);
        }

        private T Get<T>(string name)
        {
            return (T)typeof(MainWindow).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).GetValue(_window);
        }

        private static void CreateHandles(Control control)
        {
            // Reading Handle creates it; recursion covers controls nested at any depth.
            _ = control.Handle;
            foreach (Control child in control.Controls)
            {
                CreateHandles(child);
            }
        }
    }
}
