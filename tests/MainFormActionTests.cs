/*
 * Drives the main window through MainFormHost, which opens views and calls its members by name.
 * Waehle opens a view and selects items by invoice key. Antworte calls a member while Dialoge
 * answers dialogs and message boxes, and it records the message texts. Results are read from two
 * places: the vopAuftrag status, read straight from the database, and the orders and documents the
 * services fixture received after the snapshot taken in the constructor. Dispose sets the services
 * fixture back to that snapshot, so tests sharing it do not see each other's orders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ComponentOwl.BetterListView;
using DebitConnect.Tests.Support;
using DebitConnectCore;
using TELVORIX;
using Xunit;
using static DebitConnect.Tests.Support.Formulare;

namespace DebitConnect.Tests
{
    /// <summary>
    /// The main window's actions on the selected invoices (sending, trash, print service,
    /// registration, credit check, write-off) from their buttons and context menu items, on the
    /// seed: company 1 of "Muster Handel" is registered, company 2 is not.
    /// </summary>
    public class MainFormActionTests : StandInTest, IDisposable
    {
        /// <summary>
        /// The shared services fixture; tests read what its Server received and change its users
        /// through Update.
        /// </summary>
        private readonly ServicesFixture _services;
        private readonly MainFormHost _host;
        /// <summary>
        /// Reads the eazybusiness tables directly to check what the window's actions wrote.
        /// </summary>
        private readonly db _db = new db();
        /// <summary>
        /// Collects the texts of the message boxes answered in Antworte and in some tests directly,
        /// so assertions can look for a message.
        /// </summary>
        private readonly List<string> _meldungen = new List<string>();
        /// <summary>
        /// Auftraege and Dokumente skip as many entries as this snapshot holds, so they list only
        /// what this test caused.
        /// </summary>
        private readonly ServicesStandIn.ServiceState _dienstVorher;

        public MainFormActionTests(SqlServerFixture sqlServer, ServicesFixture services) : base(sqlServer)
        {
            _services = services;
            // The snapshot is taken before the window exists, so anything it sends while starting
            // also counts as part of this test.
            _dienstVorher = services.Server.Snapshot();
            // a window before this one leaves the session's settings behind, so its start may
            // already ask about reminders without a dunning level
            using (Dialoge.MessageBoxes(DialogResult.No))
            {
                // Only the window's start is answered with No here; later message boxes get their
                // answer from each test.
                _host = new MainFormHost();
            }
        }

        public void Dispose()
        {
            // The window goes first. The line below then sets every public field of the live
            // service state back to the snapshot's value through reflection.
            _host.Dispose();
            // the service stand-in is shared: it gets back what it held before this test
            _services.Server.Update(s => typeof(ServicesStandIn.ServiceState).GetFields().ToList().ForEach(f => f.SetValue(s, f.GetValue(_dienstVorher))));
        }

        [Fact]
        public void Reminder_FromTheContextMenu_HandsOverWithTheInvoice_WhichTheQueueThenUploads()
        {
            // The send button is checked right after selecting, before any answer is given.
            Waehle(MainForm.Actions.ZahlungsErinnerungVor, "3");
            // the send button stays closed without the licence flag; the menu item is open
            Assert.False(_host.Get<Button>("sendbutton").Enabled);

            // Only the ZahlungserrinerungAuswahl dialog is handled: cbxRechnung is ticked before
            // btnSenden, and the "3 RG" document expected below comes with that box.
            Antworte("ctx_Zahlungserinnerung_Click", f => f is ZahlungserrinerungAuswahl && Setze(f, "cbxRechnung", true) && Klick(f, "btnSenden"));

            Assert.Empty(_meldungen);
            // After the handover, invoice 3 has status 39. The service received exactly one order,
            // "3 ZE", plus the invoice document. The item has left the proposals list.
            Assert.Equal("39", Status(3));
            Assert.Equal(new[] { "3 ZE" }, Auftraege);
            Assert.Contains("3 RG", Dokumente);
            Assert.DoesNotContain("3", Namen());
        }

        [Fact]
        public void Reminder_CancelledOrWhileTheWorkerSends_HandsNothingOver()
        {
            Waehle(MainForm.Actions.ZahlungsErinnerungVor, "3");
            // First path: the selection dialog is cancelled.
            Antworte("ZeVorSend", f => f is ZahlungserrinerungAuswahl && Klick(f, "btnAbbrechen"));

            // Second path: a worker is marked as running, and ZeVorSend is called again with every
            // opened form recorded.
            new Core().setWorkerRunning(true, "worker-pc", Core.auftragArt.zugang.ToString());
            var geoeffnet = new List<Form>();
            using (new Dialoge(f => { geoeffnet.Add(f); return Klick(f, "btnAbbrechen"); }))
            {
                _host.Call("ZeVorSend");
            }

            // No form opened while the worker ran, and neither path changed the status or sent an
            // order.
            Assert.Empty(geoeffnet);
            Assert.Equal("", Status(3));
            Assert.Empty(Auftraege);
        }

        [Fact]
        public void UploadAssistant_CancelledReminders_AreEachMarkedAndTheAssistantCanBeClosed()
        {
            Waehle(MainForm.Actions.ZahlungsErinnerungVor, "2", "3");
            // The assistant takes its action and its items from static fields of uploadThreadForm,
            // filled here from the window's current selection.
            uploadThreadForm.aktion = "Zahlungserrinerungen";
            uploadThreadForm.inputItems = _host.List.SelectedItems.Select(i => (TELVORIX.lvItemData)i.Tag).ToList();
            // The private abbrechen field is declared on mainUploadFormDLL, which the reflection
            // below sets on this assistant before it is shown.
            var upload = new uploadThreadForm();
            // the user cancelled before the assistant came to these invoices
            typeof(mainUploadFormDLL).GetField("abbrechen", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(upload, true);

            // the reminders run on the pool; as .NET does under a debugger, a control touched from
            // another thread throws
            var pruefen = Control.CheckForIllegalCrossThreadCalls;
            // Switched on only for this run and restored in finally, since the setting is
            // process-wide.
            Control.CheckForIllegalCrossThreadCalls = true;
            try
            {
                // Fertig closes the assistant once its Schliessen button shows the text
                // "Schliessen".
                using (new Dialoge(f => f is mainUploadFormDLL && Fertig(f)))
                {
                    upload.ShowDialog();
                }
            }
            finally
            {
                Control.CheckForIllegalCrossThreadCalls = pruefen;
            }

            var zeilen = ((ListView)upload.Controls.Find("listView1", true).Single()).Items.Cast<ListViewItem>();
            // Each of the two rows carries the cancel error in its fourth column. The progress bar
            // reaches 2, one step per item. Neither status changed.
            Assert.Equal(new[] { "Fehler : Abbruch durch Benutzer", "Fehler : Abbruch durch Benutzer" }, zeilen.Select(z => z.SubItems[3].Text));
            Assert.Equal(2, ((ProgressBar)upload.Controls.Find("progressBar1", true).Single()).Value);
            Assert.Equal(new[] { "", "" }, new[] { Status(2), Status(3) });
        }

        [Fact]
        public void UploadAssistant_ForACompanyWithoutLoginData_ShowsTheErrorAndCanBeClosed()
        {
            Waehle(MainForm.Actions.ZahlungsErinnerungVor, "2", "3");
            uploadThreadForm.aktion = "Zahlungserrinerungen";
            uploadThreadForm.inputItems = _host.List.SelectedItems.Select(i => (TELVORIX.lvItemData)i.Tag).ToList();
            // Removing company 1's login data makes the run fail with KeyNotFoundException, which
            // shows in a message box; finally puts the entry back.
            var login = userClass.belmefenLoginData["1"];
            userClass.belmefenLoginData.Remove("1");
            try
            {
                using (Dialoge.MessageBoxes(DialogResult.OK, _meldungen))
                using (new Dialoge(f => f is mainUploadFormDLL && Fertig(f)))
                {
                    new uploadThreadForm().ShowDialog();
                }
            }
            finally
            {
                userClass.belmefenLoginData["1"] = login;
            }

            // The error was shown, and no order or status change came of it.
            Assert.Contains(_meldungen, m => m.Contains("KeyNotFoundException"));
            Assert.Empty(Auftraege);
            Assert.Equal(new[] { "", "" }, new[] { Status(2), Status(3) });
        }

        [Fact]
        public void Dunning_AsksForEachInvoiceWithoutReminder_AndHandsOverOnlyTheConfirmed()
        {
            Waehle(MainForm.Actions.MahnungVor, "3", "9");

            // No dialog is handled and every message box gets Cancel. So the question for R-1003,
            // invoice 3, is declined, and only invoice 9 is handed over with status 55.
            Antworte("ctx_Mahnung_Click", f => false, DialogResult.Cancel);

            Assert.Contains(_meldungen, m => m.Contains("R-1003: Noch keine Zahlungserinnerung versandt"));
            Assert.Equal("55", Status(9));
            Assert.Equal("", Status(3));
            Assert.Equal(new[] { "9 MA" }, Auftraege);
        }

        [Fact]
        public void Collection_FromTheSendButton_SetsTheStatusAndTheServiceHoldsTheOrder()
        {
            Waehle(MainForm.Actions.InkassoMain, "2");

            // Explicit arguments are passed here, so the handler sees the button as its sender
            // instead of null.
            Antworte("sendbutton_Click", f => false, DialogResult.OK, _host.Get<Button>("sendbutton"), EventArgs.Empty);

            Assert.Equal("95", Status(2));
            // The handover also writes nMandart 1 for the invoice in vopStatus.
            Assert.Equal("1", _db.getSingleSQLResult("use eazybusiness; select nMandart from dbo.vopStatus where kMandant = 1 and kRechnung = 2"));
            Assert.Equal(new[] { "2 IN" }, Auftraege);
            Assert.DoesNotContain("2", Namen());
        }

        [Fact]
        public void Collection_Abroad_IsHandedOverOnlyWhenTheNoticeIsAccepted()
        {
            Waehle(MainForm.Actions.InkassoMain, "2", "3");
            ((DebitConnectCore.lvItemData)_host.List.SelectedItems[0].Tag).cLand = "Schweiz";
            ((DebitConnectCore.lvItemData)_host.List.SelectedItems[1].Tag).cLand = "Schweiz";
            // Both invoices are set abroad, so each raises a hinweise notice. The notices take
            // these answers in the order they appear. Only the invoice whose notice gets btnJa,
            // here invoice 2, is handed over.
            var antworten = new Queue<string>(new[] { "btnNein", "btnJa" });

            Antworte("InVorSend", f => f is DebitConnectCore.forms.hinweise && Klick(f, antworten.Dequeue()));

            Assert.Equal(new[] { "95", "" }, new[] { Status(2), Status(3) });
        }

        [Fact]
        public void Sending_WhileTheServiceIsUnreachable_SaysSoAndHandsNothingOver()
        {
            var serviceUrl = Core.getRegKey("serviceUrl");
            // Points the service URL at port 1 on the local machine, where the test expects no
            // answer; finally restores the stored URL.
            Core.setRegKey("http://127.0.0.1:1/VOPservice.asmx", "serviceUrl");
            try
            {
                Waehle(MainForm.Actions.InkassoMain, "2");
                Antworte("InVorSend", f => false);
            }
            finally
            {
                Core.setRegKey(serviceUrl, "serviceUrl");
            }

            // The unreachable service is reported before anything is handed over, so invoice 2
            // keeps no status.
            Assert.Contains(_meldungen, m => m.Contains("Dienst nicht verfügbar"));
            Assert.Equal("", Status(2));
        }

        [Fact]
        public void Sending_WhenTheServiceFailsDuringTheRun_MarksEachInvoiceAndTheAssistantCanBeClosed()
        {
            Waehle(MainForm.Actions.MahnungVor, "3", "9");
            uploadThreadForm.aktion = "Mahnungen";
            uploadThreadForm.inputItems = _host.List.SelectedItems.Select(i => (TELVORIX.lvItemData)i.Tag).ToList();
            // The assistant is created before the URL changes. The failure therefore comes during
            // its run and marks each row, instead of stopping the handover before the run.
            var upload = new uploadThreadForm();
            var serviceUrl = Core.getRegKey("serviceUrl");
            Core.setRegKey("http://127.0.0.1:1/VOPservice.asmx", "serviceUrl");
            try
            {
                using (new Dialoge(f => f is mainUploadFormDLL && Fertig(f)))
                {
                    upload.ShowDialog();
                }
            }
            finally
            {
                Core.setRegKey(serviceUrl, "serviceUrl");
            }

            var zeilen = ((ListView)upload.Controls.Find("listView1", true).Single()).Items.Cast<ListViewItem>();
            // Both rows get the unreachable-server error, and no order reaches the service.
            Assert.Equal(new[] { "Fehler : V.O.P Server leider nicht erreichbar.", "Fehler : V.O.P Server leider nicht erreichbar." }, zeilen.Select(z => z.SubItems[3].Text));
            Assert.Empty(Auftraege);
        }

        [Fact]
        public void Trash_TakesAProposalOutOfTheList_AndRestoringBringsItBack()
        {
            Waehle(MainForm.Actions.ZahlungsErinnerungVor, "2");
            // Moving the proposal to the trash gives it status 40 and drops it from the list.
            // Restoring clears the status and brings it back into the proposals view.
            Antworte("ctx_Papierkorb_entfernen_Click", f => f is papierkorb && Klick(f, "btnVerschieben"));

            Assert.DoesNotContain("2", Namen());
            Assert.Equal("40", Status(2));

            Waehle(MainForm.Actions.Papierkorb, "2");
            Antworte("ctx_Papierkorb_Wiederherstellen_Click", f => false);

            Assert.Equal("", Status(2));
            _host.Open(MainForm.Actions.ZahlungsErinnerungVor);
            Assert.Contains("2", Namen());
        }

        [Fact]
        public void Trash_FromAllLists_TakesTheChoiceOfThisDialog_AndRestoringGivesBackTheEarlierStatus()
        {
            Waehle(MainForm.Actions.ZahlungsErinnerungEr, "9");
            // With cbxAlle ticked the status becomes 1000. Restoring gives back 39. Moving it
            // again without cbxAlle gives 40.
            Antworte("deletebtn_Click", f => f is papierkorb && Setze(f, "cbxAlle", true) && Klick(f, "btnVerschieben"));
            Assert.Equal("1000", Status(9));

            Waehle(MainForm.Actions.Papierkorb, "9");
            Antworte("ctx_Papierkorb_Wiederherstellen_Click", f => false);
            Assert.Equal("39", Status(9));

            Waehle(MainForm.Actions.ZahlungsErinnerungEr, "9");
            Antworte("deletebtn_Click", f => f is papierkorb && Klick(f, "btnVerschieben"));
            Assert.Equal("40", Status(9));
        }

        [Fact]
        public void Trash_DeletingForGood_RemovesTheCaseAndNotesItInTheTrashTable()
        {
            Waehle(MainForm.Actions.Papierkorb, "15");

            // Deleting for good leaves no status. It adds one belmefenTrash row, and the invoice
            // is gone from the trash and from all three proposal views.
            Antworte("ctx_Papierkorb_Trash_Click", f => false);

            Assert.Equal("", Status(15));
            Assert.Equal("1", _db.getSingleSQLResult("use eazybusiness; select count(*) from dbo.belmefenTrash where kMandant = 1 and kFirma = 1 and kRechnung = 15"));
            Assert.DoesNotContain("15", Namen());
            foreach (var vorschlaege in new[] { MainForm.Actions.ZahlungsErinnerungVor, MainForm.Actions.MahnungVor, MainForm.Actions.InkassoMain })
            {
                _host.Open(vorschlaege);
                Assert.DoesNotContain("15", Namen());
            }
        }

        [Fact]
        public void PrintService_NeedsTheInvoiceTemplate_ThenSendsTheInvoicesToBePrinted()
        {
            Waehle(MainForm.Actions.ZahlungsErinnerungVor, "2", "3");
            // The first run stops with a message about the invoice export settings.
            Antworte("ctx_Druckservice_Click", f => false);
            Assert.Contains(_meldungen, m => m.Contains("Einstellungen zum Rechnungsexport"));

            Assert.True(new export().checkVorlageVorhanden());
            // The selection is made again for the second run. That run accepts the terms in
            // rechnungsdruckAGB and expects one DRUCK document per invoice.
            Waehle(MainForm.Actions.ZahlungsErinnerungVor, "2", "3");
            Antworte("ctx_Druckservice_Click", f => f is TELVORIX._Helper.rechnungsdruckAGB && Setze(f, "cbxAkzeptiert", true) && Klick(f, "btnBeauftragen"));

            Assert.Equal(new[] { "2 DRUCK", "3 DRUCK" }, Dokumente.Where(d => d.EndsWith("DRUCK")).OrderBy(d => d));
        }

        [Fact]
        public void Registration_OfTheUnregisteredCompany_ActivatesIt()
        {
            // Switching the tree to company 2, the unregistered one of the seed, leaves
            // ProductActivated at 0.
            _host.Call("GenerateTreeView", "2");
            Assert.Equal(0, _host.Get<int>("ProductActivated"));

            // After registering with a phone number, the window counts the company as activated.
            // The service then holds an account for company 2's login user under its company name.
            Antworte("ctx_FirmaRegistriern_Click", f => f is regForm && Setze(f, "tbTelefon", "0421 123456") && Klick(f, "btnRegistrieren"));

            Assert.Equal(1, _host.Get<int>("ProductActivated"));
            var login = userClass.belmefenLoginData["2"];
            Assert.Contains(_services.Server.Accounts, a => a.User == login.user && a.Firma == "Beispiel Versand KG");
        }

        [Fact]
        public void CreditCheck_OfPrivateCustomers_LogsTheGatewaysScore()
        {
            _host.Open(MainForm.Actions.BoniList);
            // the menu needs the pro version, which stays closed
            Assert.False(_host.Get<ToolStripMenuItem>("ctx_Boni").Visible);
            // The handler is called by name below, so the hidden menu item does not stop the test.
            Waehle(MainForm.Actions.BoniList, "21");

            // Two dialogs follow in turn. The login form gets the gateway credentials. The result
            // form is closed once its schliessen button is enabled, a check that replaces the
            // default text check.
            Antworte("ctx_Boni_Privat_Click", f => f is boniLoginForm ? Setze(f, "tbUser", ServicesFixture.GatewayUser) && Setze(f, "tbPasswort", ServicesFixture.GatewayPassword) && Klick(f, "btnAnmelden")
                : f is velvenex_boniform && Fertig(f, "schliessen", b => b.Enabled));

            // The private check logs one row for order 21 with cArt 1.
            Assert.Equal("1", _db.getSingleSQLResult("use eazybusiness; select cArt from dbo.vopBoniLog where kMandant = 1 and kBestellung = 21"));
        }

        [Fact]
        public void CreditCheck_OfCompaniesWithoutKennziffern_SaysSoAndChecksNothing()
        {
            // The gateway user loses all Kennziffern, so a check for companies has none to use.
            _services.Server.Update(s => s.GatewayUsers.Single(u => u.User == ServicesFixture.GatewayUser).Kennziffern.Clear());
            Waehle(MainForm.Actions.BoniList, "21");
            var abstuerze = new List<object>();
            // Records exceptions that no thread handles, so a failure after the login form closes
            // still fails the test; the handler is removed in finally.
            UnhandledExceptionEventHandler absturz = (sender, e) => abstuerze.Add(e.ExceptionObject);
            AppDomain.CurrentDomain.UnhandledException += absturz;
            try
            {
                Antworte("ctx_Boni_Firmen_Click", f => f is boniLoginForm && Setze(f, "tbUser", ServicesFixture.GatewayUser) && Setze(f, "tbPasswort", ServicesFixture.GatewayPassword) && Klick(f, "btnAnmelden"));
                // a check started behind the closed form would fail on it within this second
                for (var start = DateTime.Now; DateTime.Now - start < TimeSpan.FromSeconds(1);)
                {
                    // DoEvents keeps the test thread handling window messages while it waits, so
                    // work posted to it can run and fail.
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }
            }
            finally
            {
                AppDomain.CurrentDomain.UnhandledException -= absturz;
            }

            // No unhandled exception occurred, the missing Kennziffern were reported, and no check
            // was logged.
            Assert.Empty(abstuerze);
            Assert.Contains(_meldungen, m => m.Contains("Bitte hinterlegen Sie ihre Kennziffern"));
            Assert.Equal("0", _db.getSingleSQLResult("use eazybusiness; select count(*) from dbo.vopBoniLog where kMandant = 1 and kBestellung = 21"));
        }

        [Fact]
        public void WriteOff_FromTheTrash_BooksTheOpenAmountOnceAsAPayment()
        {
            Waehle(MainForm.Actions.Papierkorb, "15");

            // Writing off with cbxZahlung books the open 59.5 as exactly one payment, plus one
            // vopRechnung row with the text "Ausbuchung".
            Antworte("cbx_Ausgleichen_Click", f => f is TELVORIX._Forms.ausbuchen && Setze(f, "cbxZahlung", true) && Klick(f, "btnAusbuchen"));

            Assert.Empty(_meldungen);
            Assert.Equal("1", _db.getSingleSQLResult("use eazybusiness; select count(*) from dbo.tZahlung where kRechnung = 15 and fBetrag = 59.5"));
            Assert.Equal("1", _db.getSingleSQLResult("use eazybusiness; select count(*) from dbo.vopRechnung where kRechnung = 15 and cRechtext = 'Ausbuchung'"));
        }

        [Fact]
        public void WriteOff_AFailedInvoiceIsRolledBack_AndTheNextIsStillBooked()
        {
            Waehle(MainForm.Actions.ZahlungsErinnerungVor, "2", "3");
            // R-1003 comes first; its order cannot be read, so its payment fails after its row is in
            ((DebitConnectCore.lvItemData)_host.List.SelectedItems[0].Tag).kbestellung = "keine";

            // Invoice 3 gets 0 Ausbuchung rows, so its row was rolled back after its payment
            // failed. Invoice 2, booked after it, still gets its row and a payment of 119.
            Antworte("cbx_Ausgleichen_Click", f => f is TELVORIX._Forms.ausbuchen && Setze(f, "cbxZahlung", true) && Klick(f, "btnAusbuchen"));

            Assert.Equal(new[] { "0", "1" }, new[] { 3, 2 }.Select(k => _db.getSingleSQLResult("use eazybusiness; select count(*) from dbo.vopRechnung where cRechtext = 'Ausbuchung' and kRechnung = " + k)));
            Assert.Equal("1", _db.getSingleSQLResult("use eazybusiness; select count(*) from dbo.tZahlung where kRechnung = 2 and fBetrag = 119"));
        }

        [Fact]
        public void SelectAll_AndCopyTheCustomerNumber()
        {
            Waehle(MainForm.Actions.ZahlungsErinnerungVor);
            // Called with explicit arguments; afterwards every item of the view is selected.
            _host.Call("ctx_AlleAuswaehlen_Click", null, EventArgs.Empty);
            Assert.Equal(_host.List.Items.Count, _host.List.SelectedItems.Count);

            Waehle(MainForm.Actions.ZahlungsErinnerungVor, "2");
            // Invoice 2's customer number, K-10002, is expected on the clipboard.
            Antworte("ctx_Werkzeuge_Zwischenablage_KDNR_Click", f => false);

            Assert.Equal("K-10002", Clipboard.GetText());
        }

        // ------------------------------------------------------------------ helpers

        private void Waehle(MainForm.Actions ansicht, params string[] kRechnungen)
        {
            // With no keys given, the selection becomes empty. The count check fails at once if a
            // key is not in the view, so a missing seed row shows up here and not in a later
            // assertion.
            _host.Open(ansicht);
            _host.List.SelectedItems.Set(_host.List.Items.Cast<BetterListViewItem>().Where(i => kRechnungen.Contains(i.Name)));
            Assert.Equal(kRechnungen.Length, _host.List.SelectedItems.Count);
        }

        private string[] Namen()
        {
            // The invoice keys of the items the current view shows.
            return _host.List.Items.Cast<BetterListViewItem>().Select(i => i.Name).ToArray();
        }

        /// <summary>
        /// Runs a member of the window while dialog answers its dialogs, message boxes get meldung
        /// (their texts go to _meldungen) and the upload assistant is closed once it is done.
        /// </summary>
        private void Antworte(string methode, Func<Form, bool> dialog, DialogResult meldung = DialogResult.OK, params object[] args)
        {
            // An upload assistant is always closed by Fertig before the test's own handler sees
            // any form.
            using (Dialoge.MessageBoxes(meldung, _meldungen))
            using (new Dialoge(f => f is mainUploadFormDLL ? Fertig(f) : dialog(f)))
            {
                // Explicit arguments win. Otherwise a _Click handler gets a null sender and
                // EventArgs.Empty, and any other member gets none. Example: "ctx_Mahnung_Click"
                // gets (null, EventArgs.Empty), while "ZeVorSend" is called without arguments.
                _host.Call(methode, args.Length > 0 ? args : methode.EndsWith("_Click") ? new object[] { null, EventArgs.Empty } : new object[0]);
            }
        }

        /// <summary>
        /// Closes a dialog that works on its own thread once its close button says it is done.
        /// </summary>
        private static bool Fertig(Form form, string knopf = "Schliessen", Func<Button, bool> fertig = null)
        {
            // Single throws if no button, or more than one, carries this name.
            var schliessen = (Button)form.Controls.Find(knopf, true).Single();
            // The button is clicked only after the check passes; until then false is returned.
            return (fertig ?? (b => b.Text == "Schliessen"))(schliessen) && Klick(form, knopf);
        }

        /// <summary>
        /// What the service stand-in received during this test.
        /// </summary>
        private string[] Auftraege => _services.Server.Orders.Skip(_dienstVorher.Orders.Count).Select(o => o.KRechnung + " " + o.Art).ToArray();

        /// <summary>
        /// Like Auftraege, but for documents, written as "invoice key and kind", for example "3
        /// RG".
        /// </summary>
        private string[] Dokumente => _services.Server.Documents.Skip(_dienstVorher.Documents.Count).Select(d => d.KRechnung + " " + d.Art).ToArray();

        private string Status(int kRechnung)
        {
            // Reads the status for company 1. The tests expect "" where an invoice has no
            // handed-over or trashed status.
            return _db.getSingleSQLResult("use eazybusiness; select nVOPStatus from dbo.vopAuftrag where kMandant = 1 and kRechnung = " + kRechnung);
        }
    }
}
