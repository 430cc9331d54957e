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
    /// The main window's case file, statistics, follow-ups, context tools, tools menu and plug-ins
    /// from their menu items and buttons, on the seed: company 1 of "Muster Handel" is registered
    /// with the service, which holds the dunning case R-1010 (Anna Koch, 952,00 with 200,00 paid)
    /// and the collection case R-1012.
    /// </summary>
    public class MainFormToolTests : StandInTest, IDisposable
    {
        private readonly ServicesFixture _services;
        private readonly MainFormHost _host;
        /// <summary>
        /// A connection of the test's own, used for seeding rows and, through Sql, for reading
        /// single values.
        /// </summary>
        private readonly db _db = new db();
        /// <summary>
        /// Gathers the message box texts of all Antworte calls in one test, so an assertion with
        /// Single expects exactly one box in the whole test.
        /// </summary>
        private readonly List<string> _meldungen = new List<string>();
        /// <summary>
        /// The copied plug-in's path. Only Plugins sets it, so Dispose deletes nothing in tests
        /// that never load plug-ins.
        /// </summary>
        private string _pluginKopie;

        public MainFormToolTests(SqlServerFixture sqlServer, ServicesFixture services) : base(sqlServer)
        {
            _services = services;
            // the window's first list may ask about reminders without a dunning level (the
            // session's settings stay from an earlier test)
            using (Dialoge.MessageBoxes(DialogResult.No))
            {
                // Because the host is built inside the No scope, any message box raised while the
                // window loads is answered No.
                _host = new MainFormHost();
            }
        }

        public void Dispose()
        {
            _host.Dispose();
            // the other tests find no plug-in beside the program
            if (_pluginKopie != null)
            {
                System.IO.File.Delete(_pluginKopie);
            }
        }

        [Fact]
        public void CaseFile_ShowsTheDebtorClaimAndHistoryTheServiceHolds_AndTakesTheHighlightOff()
        {
            // Opens the dunning-in-progress view with invoice 10 (R-1010) selected, since the
            // context handler works on the selection.
            Waehle(MainForm.Actions.MahnungBear, "10");
            var akte = new List<string>();

            // Lies and Verlauf always return true, so the chain only orders the steps: the four
            // fields first, then column 2 of the history, then the close click.
            Antworte("ctx_Akteneinsicht_Click", f => f is DetailForm d && Lies(f, akte, "nameZeile1", "anschriftZeile", "hssaldo", "saldensoll")
                && Verlauf(d.listView1, akte) && Klick(f, "btnSchliessen"));

            // what is open of the claim as the service holds it (other tests may report payments)
            var offen = decimal.Parse(_services.Server.StatusOf(ServicesFixture.User, "10")["gsoffen"], System.Globalization.CultureInfo.InvariantCulture);
            // akte holds the fields in the order Lies read them: name line (with its trailing
            // space), address, hssaldo, saldensoll. ToString("0.00") formats the open amount in
            // the current culture, as the window shows it.
            Assert.Equal(new[] { "Anna Koch ", "Wiesenweg 15", offen.ToString("0.00"), "952,00" }, akte.Take(4));
            Assert.Contains("Sachbearbeitung - Zahlung gemeldet", akte);
            // lastLea set to 0 is the highlight being taken off after the file was viewed.
            Assert.Equal("0", Sql("select lastLea from dbo.vopStatus where kMandant = 1 and kRechnung = 10"));
        }

        [Fact]
        public void CaseFile_WhileTheServiceIsUnreachable_ShowsAnErrorInsteadOfTheFile()
        {
            Waehle(MainForm.Actions.MahnungBear, "10");
            // The old service address is kept so the finally block can restore it for the tests
            // that follow.
            var serviceUrl = Core.getRegKey("serviceUrl");
            // Points the service at port 1 on the local machine, where the test expects nothing to
            // answer.
            Core.setRegKey("http://127.0.0.1:1/VOPservice.asmx", "serviceUrl");
            try
            {
                // The callback would close a DetailForm if one opened; the test's outcome is the
                // error message instead.
                Antworte("akteneinsicht_Click", f => f is DetailForm && Klick(f, "btnSchliessen"));
            }
            finally
            {
                Core.setRegKey(serviceUrl, "serviceUrl");
            }

            // The error comes as a message box whose text contains "fehler passiert".
            Assert.Contains(_meldungen, m => m.Contains("fehler passiert"));
        }

        [Fact]
        public void Statistics_ShowTheFiguresTheServiceHolds()
        {
            var zahlen = new List<string>();
            // zahlen[0] is the _insgesamt total, and each later entry is column 0 of one list row.
            Antworte("statistik_Click", f => f is statistikForm s && Lies(f, zahlen, "_insgesamt")
                && Verlauf(s.listView1, zahlen, 0) && Klick(f, "schliessen"));

            // the company's dunning and collection cases (on the seed R-1010 to R-1013, in four months)
            var faelle = _services.Server.Cases.Where(c => c.User == ServicesFixture.User && (c.Art == "MA" || c.Art == "IN")).ToList();
            // The total must equal the count of the user's MA and IN cases.
            Assert.Equal(faelle.Count.ToString(), zahlen[0]);
            // There must be one list row per distinct receiving month: cases in four months give
            // four rows after the total.
            Assert.Equal(faelle.Select(c => c.Received.ToString("yyyyMM")).Distinct().Count(), zahlen.Count - 1);
        }

        [Fact]
        public void CaseSync_FromTheContextMenu_TakesTheCasesStateFromTheServiceAgain()
        {
            Waehle(MainForm.Actions.MahnungBear, "10");

            // The callback answers no window, because the sync runs without a dialog.
            Antworte("ctx_Auftrag_Synch_Click", f => false);

            // marked as collection (95) for the sync, which sets the service's state again: dunning
            Assert.Equal("55", Sql("select nVOPStatus from dbo.vopAuftrag where kMandant = 1 and kRechnung = 10"));
            // The sync also takes the highlight off the invoice.
            Assert.Equal("0", Sql("select lastLea from dbo.vopStatus where kMandant = 1 and kRechnung = 10"));
        }

        [Fact]
        public void CompanyNotRegistered_GetsNoStatisticsConsumerCheckOrPortal_ButIsAskedToRegister()
        {
            // Selects the second company in the drop-down, which these checks expect to be
            // unregistered.
            _host.Get<ComboBox>("CompanySelectionDropDown").SelectedIndex = 1;

            Antworte("statistik_Click", f => false);
            Antworte("consumerCheckToolStripMenuItem_Click", f => false);
            Antworte("rechnungsdruckToolStripMenuItem_Click", f => false);

            // The three handlers each raise one message box, and the boxes come in call order.
            Assert.Equal(3, _meldungen.Count);
            Assert.Contains("noch nicht zur Verfügung", _meldungen[0]);
            Assert.Contains("registrieren Sie zuerst Ihre Firma", _meldungen[1]);
            Assert.Contains("Registrierung der Firma erforderlich", _meldungen[2]);
        }

        [Fact]
        public void FollowUp_ANewOneAppearsInTheListOnItsDay_AndTheButtonShowsItIsDue()
        {
            // Marks every follow-up as done, so CheckWvl finds none due and the button is not red.
            _db.insertSQL("use eazybusiness; update dbo.vopWVL set dErledigt = getdate()");
            _host.Call("CheckWvl");
            Assert.NotEqual(System.Drawing.Color.Red, _host.Get<Button>("btnWVL").ForeColor);
            var liste = new List<string>();

            // NeueWiedervorlage creates the entry and copies the list into liste.
            Antworte("btnWVL_Click", f => f is TELVORIX._Forms.Wiedervorlage w && NeueWiedervorlage(w, liste));

            // Each entry reads as "dd.MM.yyyy Title", so today's new one is today's date plus
            // "Rückruf".
            Assert.Contains(DateTime.Today.ToString("dd.MM.yyyy") + " Rückruf", liste);
            // The button turns red without another CheckWvl call, so the create flow updates it by
            // itself.
            Assert.Equal(System.Drawing.Color.Red, _host.Get<Button>("btnWVL").ForeColor);

            // one for an invoice's order, with the note option: the order's note gets it on lines of its own
            Waehle(MainForm.Actions.ZahlungsErinnerungVor, "3");
            // Nachher queues the close after the create click, so the entry is saved before the
            // form goes.
            Antworte("ctx_Wiedervorlagen_NeueWiedervorlage_Click", f => f is TELVORIX._Forms.Wiedervorlage w && Setze(w, "cbxAnlegenAnmerkungAuftrag", true)
                && Setze(w, "tbAnlegenTitel", "Rückruf") && Setze(w, "rtb_anlegen_nachricht", "Kunde zurückrufen") && Klick(w, "btn_erstellen") && Nachher(w, () => w.Close()));
            // The order note starts with a line break, the "---- WVL ----" marker line, and then "
            // admin - ".
            Assert.StartsWith("\r\n---- WVL ----\r\n admin - ", Sql("select cAnmerkung from Verkauf.tAuftragText where kAuftrag = 3"));
        }

        [Fact]
        public void MessageToTheCaseWorker_GoesToTheServiceWithTheCase()
        {
            Waehle(MainForm.Actions.MahnungBear, "10");

            // nachichtSB gets the text, and the send button passes it to the service.
            Antworte("ctx_Auftrag_SachB_Click", f => f is nachichtSB && Setze(f, "tbNachricht", "Bitte Ratenzahlung prüfen") && Klick(f, "btnSenden"));

            // The server snapshot must hold a message for invoice "10" with exactly this text.
            Assert.Contains(_services.Server.Snapshot().Nachrichten, n => n.KRechnung == "10" && n.Text == "Bitte Ratenzahlung prüfen");
            Assert.Contains("an den Sachbearbeiter gesendet", _meldungen.Single());
        }

        [Fact]
        public void Logbook_ListsTheInvoicesEntries()
        {
            Waehle(MainForm.Actions.MahnungBear, "10");
            var eintraege = new List<string>();

            // Column 3 of lvLog holds each entry's text.
            Antworte("ctx_Logbuch_Click", f => f is logbuch && Verlauf((ListView)f.Controls.Find("lvLog", true).Single(), eintraege, 3) && Klick(f, "btnSchliessen"));

            Assert.Equal(new[] { "Rechnung R-1010 übergeben" }, eintraege);
        }

        [Fact]
        public void DunningStop_SetOnAnInvoice_MovesItIntoTheGroupWithStop()
        {
            Waehle(MainForm.Actions.ZahlungsErinnerungVor, "3");

            // The mahnstopp form's set button puts the stop on invoice 3.
            Antworte("ctx_Werkzeuge_Mahnstopp_Click", f => f is DebitConnectCore.forms.mahnstopp && Klick(f, "btnSetzen"));

            // After the stop, the list regroups invoice 3 under the stop group header.
            Assert.Equal("Rechnungen mit Mahnstopp", _host.List.Items.Cast<BetterListViewItem>().Single(i => i.Name == "3").Group.Header);
        }

        [Fact]
        public void Returns_ListTheReturnsOfTheInvoicesOrder()
        {
            // Invoice 9 is selected in the ZahlungsErinnerungEr view.
            Waehle(MainForm.Actions.ZahlungsErinnerungEr, "9");
            var retouren = new List<string>();

            // Column 1 of lvRetouren is the order number of each return.
            Antworte("ctx_Retoure_Click", f => f is TELVORIX._Forms.RMAHistory && Verlauf((ListView)f.Controls.Find("lvRetouren", true).Single(), retouren, 1)
                && Klick(f, "btnSchliessen"));

            Assert.Equal(new[] { "AU-1009" }, retouren);
        }

        [Fact]
        public void Documents_ListTheServicesStatementsOfTheInvoice()
        {
            Waehle(MainForm.Actions.MahnungBear, "10");
            var belege = new List<string>();

            // Column 0 of lvBelege holds the invoice number of each statement.
            Antworte("btnBelege_Click", f => f is TELVORIX._Forms.belmefenRechnungen && Verlauf((ListView)f.Controls.Find("lvBelege", true).Single(), belege, 0)
                && Klick(f, "btnSchliessen"));

            Assert.Equal(new[] { "R-1010" }, belege);
        }

        [Fact]
        public void Costs_BookedOnAnInvoice_HighlightItInTheProposals_AndCanBeRemoved()
        {
            Waehle(MainForm.Actions.ZahlungsErinnerungVor, "2");

            // Books a cost of 5,50 on invoice 2.
            Antworte("ctx_Werkzeuge_Kosten_Click", f => f is vopKosten && Setze(f, "numKosten", "5,50") && Klick(f, "btnBuchen"));
            Assert.Equal("5,50", Sql("select kosten from dbo.vopKosten where kMandant = 1 and kRechnung = 2"));
            // CheckAktion colours the list, and PeachPuff marks the invoice that carries costs.
            _host.Call("CheckAktion");
            Assert.Equal(System.Drawing.Color.PeachPuff, _host.List.Items.Cast<BetterListViewItem>().Single(i => i.Name == "2").BackColor);

            // Opens the view again and selects invoice 2 once more before the second run of the
            // cost tool.
            Waehle(MainForm.Actions.ZahlungsErinnerungVor, "2");
            Antworte("ctx_Werkzeuge_Kosten_Click", f => f is vopKosten && Klick(f, "btnEntfernen"));
            // Once the cost is removed there is no row, which the Sql helper returns as an empty
            // string.
            Assert.Equal("", Sql("select kosten from dbo.vopKosten where kMandant = 1 and kRechnung = 2"));
            // The highlight goes off right after removal, with no CheckAktion call in between.
            Assert.Equal(System.Drawing.SystemColors.Window, _host.List.SelectedItems[0].BackColor);
        }

        [Fact]
        public void PaymentMethod_ChangedInTheCreditCheckList_IsSetOnTheOrdersWithTheStateOfTheirCheck()
        {
            // Seeds a green credit check for order 20 only. Order 21 has none, so the two log
            // lines must differ.
            _db.insertSQL(@"use eazybusiness; insert into dbo.vopBoniLog (kMandant, kFirma, kBestellung, kKunde, cScorebereich, cScorewert, cArt, cBewertung, cNachbehandlung, cNachbehandlungID, cHide)
                values (1, 1, 20, 10, 'B', '120', '1', ':green', 'Nein', '', 0)");
            Waehle(MainForm.Actions.BoniList, "20", "21");

            // Both orders are selected, so choosing Vorkasse sets kZahlungsart 5 on each of them.
            Antworte("zahlartÄndernToolStripMenuItem_Click", f => f is sichereZahlartWaehlen && Setze(f, "cbZahlart", "Vorkasse") && Klick(f, "btnUebernehmen"));

            Assert.Equal("5", Sql("select kZahlungsart from Verkauf.tAuftrag where kAuftrag = 20"));
            Assert.Equal("Zahlart 5 gesetzt, Bonitätsprüfung des Auftrags positiv", Sql("select cData from dbo.vopLOG where kRechnung = 20"));
            Assert.Equal("Zahlart 5 gesetzt, ohne Bonitätsprüfung", Sql("select cData from dbo.vopLOG where kRechnung = 21"));
        }

        [Fact]
        public void PaymentMethod_NotChosen_ChangesNoOrder()
        {
            Waehle(MainForm.Actions.BoniList, "20");

            // Cancelling leaves the order's seeded payment method, 2, as it was.
            Antworte("zahlartÄndernToolStripMenuItem_Click", f => f is sichereZahlartWaehlen && Klick(f, "btnAbbrechen"));

            Assert.Equal("2", Sql("select kZahlungsart from Verkauf.tAuftrag where kAuftrag = 20"));
        }

        [Fact]
        public void UnlockCustomer_LiftsTheBlockTheCaseSet()
        {
            // Blocks customer 2, whose block invoice 12's case also carries in vopAuftrag.
            _db.insertSQL("use eazybusiness; update dbo.tkunde set cSperre = 'Y' where kKunde = 2");
            Waehle(MainForm.Actions.MahnungBear, "12");

            Antworte("ctx_Werkzeuge_entsperren_Click", f => false);

            // Trim drops the whitespace around the message text.
            Assert.Equal("Kunde wurde entsperrt", _meldungen.Single().Trim());
            Assert.Equal("N", Sql("select cSperre from dbo.tkunde where kKunde = 2"));
            // The unlock clears the customer's cSperre and also the case's nSperre.
            Assert.Equal("0", Sql("select nSperre from dbo.vopAuftrag where kMandant = 1 and kRechnung = 12"));
        }

        [Fact]
        public void Help_ShowsTheTextOfTheView()
        {
            var titel = new List<string>();
            // Each view has its own help text, and the form title shows which one appeared.
            foreach (var ansicht in new[] { MainForm.Actions.MahnungBear, MainForm.Actions.MahnungErl })
            {
                _host.Open(ansicht);
                Antworte("ctx_Hilfe_Click", f => false);
                // DoEvents lets the pending window messages run, so the notice form is open before
                // OpenForms is read.
                Application.DoEvents();
                // Last picks the newest notice form, because the form from the first view may
                // still be open.
                titel.Add(Application.OpenForms.Cast<Form>().Last(f => f is DebitConnectCore.texte.noticeForm).Text);
            }

            Assert.Equal(new[] { "Mahnungen und Inkasso in Bearbeitung", "Erledigte Akten" }, titel);
        }

        [Fact]
        public void Note_WrittenOnAnInvoice_ShowsInTheList()
        {
            // Invoice 7 gets the note through the notes dialog.
            Waehle(MainForm.Actions.ZahlungsErinnerungVor, "7");

            Antworte("ctx_Werkzeuge_Notizen_Click", f => f is Notiz && Setze(f, "tbNotiz", "Zahlt Ende des Monats") && Klick(f, "btnSpeichern"));

            Assert.Equal("Zahlt Ende des Monats", Sql("select cText from dbo.vopNotizen where kMandant = 1 and kFirma = 1 and kRechnung = 7"));
            // The Notiz column shows the note as "Zahlt Ende...", shorter than the saved text.
            Assert.Contains("Zahlt Ende...", _host.Column("Notiz"));
        }

        [Fact]
        public void PaymentTerm_ChangedForAnInvoice_IsSavedInTheErp()
        {
            Waehle(MainForm.Actions.ZahlungsErinnerungVor, "7");

            // Sets a 60-day payment term for invoice 7.
            Antworte("zahlungszielToolStripMenuItem_Click", f => f is TELVORIX._Helper.zahlungsziel && Setze(f, "numTage", "60") && Klick(f, "btnSpeichern"));

            Assert.Equal("60", Sql("select nZahlungsziel from dbo.trechnung where kRechnung = 7"));
            // After the change, invoice 7 is no longer among the proposals shown.
            Assert.DoesNotContain("7", _host.List.Items.Cast<BetterListViewItem>().Select(i => i.Name));
        }

        [Fact]
        public void PaymentsAndCustomerOverview_ShowWhatTheErpHolds()
        {
            Waehle(MainForm.Actions.ZahlungsErinnerungVor, "3");
            var texte = new List<string>();

            // texte[0] is the payment sum. The customer overview then adds its customer label as
            // texte[1] and its sum as texte[2].
            Antworte("zahlungseingängeToolStripMenuItem_Click", f => f is TELVORIX._Forms.zahlungseingang && Lies(f, texte, "lblSumme") && Klick(f, "btnSchliessen"));
            Antworte("kundendetailsToolStripMenuItem_Click", f => f is TELVORIX._Forms.kundenUebersicht && Lies(f, texte, "lblKunde", "lblSumme") && Klick(f, "btnSchliessen"));

            Assert.Equal("Summe der Zahlungen: 100,00 €", texte[0]);
            Assert.Equal("Kunde K-10003   Schmidt Bürobedarf, Herr Jonas Schmidt", texte[1]);
            Assert.StartsWith("Rechnungen: 2   davon offen: 2", texte[2]);
        }

        [Fact]
        public void OpenItemsOnAKeyDate_ListTheInvoicesOpenThen()
        {
            var summe = new List<string>();

            // Queued steps run in order: the Anzeigen click, then reading lblSumme, then the close
            // click.
            Antworte("btnOpStichtag_Click", f => f is TELVORIX._Forms.opStichtag && Klick(f, "btnAnzeigen") && Nachher(f, () => Lies(f, summe, "lblSumme"))
                && Klick(f, "btnSchliessen"));

            // On the seed, 13 items are open as of today.
            Assert.StartsWith("13 offene Posten am " + DateTime.Today.ToString("dd.MM.yyyy"), summe.Single());
        }

        [Fact]
        public void ConsumerCheck_AsksTheGatewayUnderTheCompanysAccount_AndShowsTheResult()
        {
            var ergebnis = new List<string>();

            // Fills the person's data and runs the check. The labels are read afterwards:
            // ergebnis[0] is lblErgebnis and ergebnis[1] is lblScore.
            Antworte("consumerCheckToolStripMenuItem_Click", f => f is TELVORIX._Bonitätsprüfung.consumerCheckPlugin
                && Setze(f, "tbVorname", "Max") && Setze(f, "tbNachname", "Mustermann") && Setze(f, "tbGeburtsdatum", "12.04.1980")
                && Setze(f, "tbStrasse", "Hauptstraße 1") && Setze(f, "tbPLZ", "10115") && Setze(f, "tbOrt", "Berlin")
                && Klick(f, "btnPruefen") && Nachher(f, () => Lies(f, ergebnis, "lblErgebnis", "lblScore")) && Klick(f, "btnSchliessen"));

            // The last gateway request recorded must have been made under the company's service
            // account.
            var anfrage = _services.Server.GatewayRequests.Last();
            Assert.Equal(ServicesFixture.User, anfrage.User);
            Assert.Contains("Scorewert: ", ergebnis[1]);
            Assert.StartsWith("Bonität ", ergebnis[0]);
        }

        [Fact]
        public void OrderXml_OfAnInvoice_IsCheckedByTheServiceAndSaved()
        {
            Waehle(MainForm.Actions.ZahlungsErinnerungVor, "3");

            // Exceptions from the handler come wrapped in TargetInvocationException. Only a
            // wrapped Win32Exception is caught, so any other failure still fails the test.
            try
            {
                Antworte("orderXMLToolStripMenuItem_Click", f => false);
            }
            catch (System.Reflection.TargetInvocationException e) when (e.InnerException is System.ComponentModel.Win32Exception)
            {
                // no program here opens the saved file
            }

            // The service must have received invoice 3's XML as an AUFTRAG order.
            Assert.Equal("AUFTRAG", _services.Server.Orders.Last(o => o.KRechnung == "3").Art);
            Assert.StartsWith("OK ", _meldungen.Single());
            // The saved file, orderXml3.xml in DOC_TMP_PATH, must hold the invoice number R-1003.
            Assert.Contains("R-1003", System.IO.File.ReadAllText(Core.DOC_TMP_PATH + "orderXml3.xml"));
        }

        [Fact]
        public void DatabaseCleanup_EmptiesTheUploadQueue_AndClosesRemindersInProgress()
        {
            Antworte("bereinigenToolStripMenuItem1_Click", f => false);

            Assert.Equal("0", Sql("select count(*) from dbo.belmefenUploadTask"));
            // The cleanup closes the reminder in progress on invoice 8 by setting its status to
            // 39.
            Assert.Equal("39", Sql("select nVOPStatus from dbo.vopAuftrag where kMandant = 1 and kRechnung = 8"));
            Assert.Contains("Datenbankbereinigung ausgeführt", _meldungen.Single());
        }

        [Fact]
        public void OrderPositions_ShowAsTable_OrAreWrittenToCsv()
        {
            Waehle(MainForm.Actions.ZahlungsErinnerungVor, "3");
            var zeilen = 0;
            // Guid "N" gives 32 hex digits without dashes, so each run writes a file of its own.
            var datei = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "positionen-" + Guid.NewGuid().ToString("N") + ".csv");

            // Matches any form with a top-level DataGridView, counts its rows once the form has
            // loaded, then closes it.
            Antworte("auftragPosQueryToolStripMenuItem_Click", f => f.Controls.OfType<DataGridView>().Any() && Nachher(f, () =>
            {
                zeilen = f.Controls.OfType<DataGridView>().Single().Rows.Count;
                f.Close();
            }));
            // Speichere only answers the file dialog, and returns false for any other form.
            Antworte("auftragPosCSVToolStripMenuItem_Click", f => Speichere(f, datei));

            Assert.True(zeilen > 0);
            var csv = System.IO.File.ReadAllLines(datei);
            System.IO.File.Delete(datei);
            Assert.Equal("Rechnung;Auftrag;Kunde;Position;Anzahl;Netto;MwSt;Brutto", csv[0]);
            // The file holds the header plus one line per grid row: for example, 4 rows give 5
            // lines.
            Assert.Equal(zeilen + 1, csv.Length);
        }

        [Fact]
        public void Settings_SavedForTheCompany_AreTheSessionsSettings()
        {
            // Saves a payment-term deadline of 21 through the company settings form.
            Antworte("einstellungen_Click", f => f is newSettingsForm && Setze(f, "numFristZE", "21") && Klick(f, "btnSpeichern"));

            Assert.Equal("21", Sql("select FristZahlungsziel from dbo.vopfirma where kMandant = 1 and kFirma = 1"));
            // userClass holds the session's settings, so the save also updates them in memory.
            Assert.Equal("21", userClass.FristZahlungsziel);
        }

        [Fact]
        public void WorkerSettings_SavedFromTheFileMenu_AreTheWorkersSettings()
        {
            // The column is quoted because in is a keyword in SQL.
            Antworte("einstellungenToolStripMenuItem_Click", f => f is WorkerSettings && Setze(f, "cbxIn", true) && Klick(f, "btnSpeichern"));

            Assert.Equal("1", Sql("select \"in\" from dbo.belmefenWorker where kMandant = 1 and kFirma = 1"));
        }

        [Fact]
        public void ExtendedSearch_ByName_ListsOnlyThatCustomersInvoices()
        {
            _host.Open(MainForm.Actions.ZahlungsErinnerungVor);
            try
            {
                Antworte("eSuchebtn_Click", f => f is erwSuche && Setze(f, "tbNachname", "Beispiel") && Klick(f, "btnSuchen"));

                // Every name shown must be "Beispiel".
                Assert.Equal(new[] { "Beispiel" }, _host.Column("Name").Distinct());
            }
            finally
            {
                // f_nachname is a static filter, so it is cleared here to keep the search out of
                // later tests.
                erwSuche.f_nachname = "";
            }
        }

        [Fact]
        public void MessageOfTheDay_FromTheHelpMenu_ShowsTheNewestMessage()
        {
            // Of the two messages, the one with the later timestamp must be shown.
            _services.Server.SetMotd(new List<ServicesStandIn.MotdMessage>
            {
                new ServicesStandIn.MotdMessage { timestamp = "2026-11-02T08:00:00", caption = "Alt", text = "Neue Version" },
                new ServicesStandIn.MotdMessage { timestamp = "2026-12-10T09:00:00", caption = "Wartung", text = "Wartung am Freitag" }
            });

            // Called without a Dialoge scope, so the form stays open and can be found in
            // OpenForms.
            _host.Call("messageOfTheDayToolStripMenuItem_Click", null, EventArgs.Empty);

            var form = Application.OpenForms.OfType<DebitConnectCore.forms.MessageOfTheDayForm>().Last();
            Assert.Equal("Wartung am Freitag", form.Controls.Find("tbText", true).Single().Text);
            form.Close();
        }

        [Fact]
        public void DunningLevels_MissingForSentReminders_AreAddedWhenConfirmed()
        {
            _host.Set("_fixNoticeShowed", false);

            // The Yes answer confirms the question that comes before the levels are added.
            Antworte("FixMahnstufen1204", f => false, DialogResult.Yes);

            Assert.Equal("1 Mahnstufen hinzugefügt", _meldungen.Last().Trim());
            // Invoice 9 gets exactly one reminder row.
            Assert.Equal("1", Sql("select count(*) from dbo.tZahlungserinnerung where kRechnung = 9"));
        }

        [Fact]
        public void UpdateCheck_ShowsTheUpdateNoticeOnlyForAnIncompatibleVersion()
        {
            var geoeffnet = new List<Form>();
            // Records every form that opens and closes it after its pending steps.
            Func<Form, bool> merke = f =>
            {
                geoeffnet.Add(f);
                return Nachher(f, f.Close);
            };
            // Two runs share one list: the first expects no form and the second an update notice.
            // Single proves that only the second run opened a form.
            Antworte("CheckUpdate", merke);
            debitConnect.isCompatible = false;
            try
            {
                Antworte("CheckUpdate", merke);
            }
            finally
            {
                // isCompatible is static, so it is set back even when the call fails.
                debitConnect.isCompatible = true;
            }

            Assert.IsType<UpdForm>(geoeffnet.Single());
        }

        [Fact]
        public void VersionLog_TellsTheServiceTheVersionsAndTheCompany()
        {
            _host.Call("PushVersionLog");

            var bericht = _services.Server.VersionReports.Last();
            // Comparing the values as two arrays checks all four fields in one assertion.
            Assert.Equal(new[] { debitConnect.DebitConnectVersion, "1.6", "Muster Handels GmbH", "DebitConnectJTL" },
                new[] { bericht.Version, bericht.ErpVersion, bericht.Firma, bericht.Produkt });
        }

        [Fact]
        public void Plugins_FromThePluginsFolder_FillTheMenu_AndTheMatchingScreenOpensInTheWindow()
        {
            // Loads the plug-ins and returns the plug-in menu.
            var menu = Plugins();
            Assert.Equal(new[] { "Pluginverwaltung", "Zahlungsabgleich" }, menu.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
            var geoeffnet = new List<string>();

            // the window, hidden while the screen is open, is shown afterwards (here for the first
            // time: it loads as at the start, which may ask about reminders without dunning level)
            using (Dialoge.MessageBoxes(DialogResult.No))
            using (new Dialoge(f => f.GetType().Name == "ALFmain" && Nachher(f, () =>
            {
                geoeffnet.Add(f.GetType().FullName);
                f.Close();
            })))
            {
                // Clicking the plug-in's entry opens its screen, which the callback records and
                // closes.
                menu.DropDownItems["PRIVERELS"].PerformClick();
            }

            Assert.Equal(new[] { "PriveRel.ALFmain" }, geoeffnet);
            // The host window is shown again once the plug-in screen has closed.
            Assert.True(_host.Form.Visible);
        }

        [Fact]
        public void PluginManagement_SwitchingAPluginOff_TakesItOutOfTheMenus()
        {
            var menu = Plugins();

            using (new Dialoge(f => f is pluginSetup && Nachher(f, () =>
            {
                ((ListView)f.Controls.Find("lvPlugins", true).Single()).Items[0].Checked = false;
                // Unchecks the first plug-in and saves before the setup form returns.
                Klick(f, "btnSpeichern");
            })))
            {
                menu.DropDownItems["p_verwaltung"].PerformClick();
            }

            // Switching off hides the plug-in's entry in the plug-in menu and also the alfjtl menu
            // item.
            Assert.False(menu.DropDownItems["PRIVERELS"].Available);
            Assert.False(_host.Get<ToolStripMenuItem>("alfjtl").Available);
            // The plug-in setting aktiv for company "1" is stored as "0".
            Assert.Equal("0", new tools().getPluginValue("aktiv", "1", "PRIVERELS"));
        }

        [Fact]
        public void PluginHook_OfAView_AddsTheEntryToItsContextMenu_WhichRunsThePlugin()
        {
            Plugins();
            // CustomPlugins is keyed by plug-in name, here PRIVERELS.
            var plugin = MainForm.CustomPlugins["PRIVERELS"].instance;
            // Turns on the hook for the MA_Vorschlag view, gives it a menu text, and asks for the
            // list to be reloaded after it runs.
            plugin.MA_Vorschlag.useHook = true;
            plugin.MA_Vorschlag.Text = "Zahlungen abgleichen";
            plugin.MA_Vorschlag.refreshListView = true;

            Waehle(MainForm.Actions.MahnungVor, "9");
            // The hook adds exactly one entry to the ctx_Plugins menu.
            var eintrag = _host.Get<ToolStripMenuItem>("ctx_Plugins").DropDownItems.Cast<ToolStripItem>().Single();
            // The list is emptied first, so items after the click can only come from a reload.
            _host.List.Items.Clear();
            eintrag.PerformClick();

            // the plug-in ran for the selection and asked for the list to be loaded again
            Assert.Equal("Zahlungen abgleichen", eintrag.Text);
            Assert.NotEmpty(_host.List.Items.Cast<BetterListViewItem>());
        }

        // ------------------------------------------------------------------ helpers

        /// <summary>
        /// Loads the plug-ins as the window's start does, with 001's PriveRel.dll in the folder
        /// plugins beside the program, and returns the plug-in menu.
        /// </summary>
        private ToolStripMenuItem Plugins()
        {
            // CreateDirectory does nothing if the folder already exists.
            var ordner = System.IO.Path.Combine(Core.WorkingDir, "plugins");
            System.IO.Directory.CreateDirectory(ordner);
            _pluginKopie = System.IO.Path.Combine(ordner, "PriveRel.dll");
            // Copies the assembly that holds pluginInfo.run and overwrites any earlier copy, so
            // every test can copy it again.
            System.IO.File.Copy(typeof(pluginInfo.run).Assembly.Location, _pluginKopie, true);
            // InitPlugins loads the folder's plug-ins into the menus.
            _host.Call("InitPlugins");
            return _host.Get<ToolStripMenuItem>("pluginsToolStripMenuItem");
        }

        private void Waehle(MainForm.Actions ansicht, params string[] kRechnungen)
        {
            _host.Open(ansicht);
            // Selects the items whose Name equals one of the given kRechnung values.
            _host.List.SelectedItems.Set(_host.List.Items.Cast<BetterListViewItem>().Where(i => kRechnungen.Contains(i.Name)));
            // The count check fails the test early when an id is missing from the view.
            Assert.Equal(kRechnungen.Length, _host.List.SelectedItems.Count);
        }

        /// <summary>
        /// Runs a handler of the window while dialog answers its dialogs and message boxes get
        /// meldung (their texts go to _meldungen).
        /// </summary>
        private void Antworte(string methode, Func<Form, bool> dialog, DialogResult meldung = DialogResult.OK)
        {
            using (Dialoge.MessageBoxes(meldung, _meldungen))
            using (new Dialoge(dialog))
            {
                // Handlers named with "_Click" get a null sender and EventArgs.Empty. Others, such
                // as CheckUpdate or FixMahnstufen1204, get no arguments.
                _host.Call(methode, methode.Contains("_Click") ? new object[] { null, EventArgs.Empty } : new object[0]);
            }
        }

        /// <summary>
        /// Runs a step on the dialog's thread after the clicks queued before it.
        /// </summary>
        private static bool Nachher(Form form, Action schritt)
        {
            // BeginInvoke posts the step to the form's message queue behind earlier posted clicks.
            // It returns true so it can end a && chain.
            form.BeginInvoke(schritt);
            return true;
        }

        private static bool Nachher(Form form, Func<bool> schritt)
        {
            // Wraps the Func so its result is dropped.
            return Nachher(form, () => { schritt(); });
        }

        /// <summary>
        /// Makes a free follow-up due today on the dialog's second page and reads the list it
        /// then shows (date and title of each entry).
        /// </summary>
        private static bool NeueWiedervorlage(TELVORIX._Forms.Wiedervorlage form, List<string> liste)
        {
            ((TabControl)form.Controls.Find("tabControl1", true).Single()).SelectedIndex = 1;
            // A free follow-up needs no invoice. Its date is set to now below, so it is due today.
            Setze(form, "cbx_freieWvl", true);
            Setze(form, "tbAnlegenTitel", "Rückruf");
            Setze(form, "rtb_anlegen_nachricht", "Kunde zurückrufen");
            ((DateTimePicker)form.Controls.Find("dtAnlegen", true).Single()).Value = DateTime.Now;
            Klick(form, "btn_erstellen");
            // The list is read only after the create click has run. SubItems[1] is the date and
            // SubItems[2] the title.
            return Nachher(form, () =>
            {
                var wvl = (BetterListView)form.Controls.Find("lvWVL", true).Single();
                liste.AddRange(wvl.Items.Cast<BetterListViewItem>().Select(i => i.SubItems[1].Text + " " + i.SubItems[2].Text));
                form.Close();
            });
        }

        /// <summary>
        /// Answers a file dialog with the file name datei and "Save".
        /// </summary>
        private static bool Speichere(Form form, string datei)
        {
            // The file name box is taken as the first editable combo box. The Save button is
            // matched with its & mnemonic removed.
            var alle = Alle(form).ToList();
            var name = alle.OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
            var speichern = alle.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Save");
            // Returns false for any form without both controls, so forms other than the file
            // dialog are left alone.
            if (name == null || speichern == null)
            {
                return false;
            }
            name.Text = datei;
            // The click is posted so it runs after the name has been set and the callback has
            // returned.
            form.BeginInvoke(new Action(speichern.PerformClick));
            return true;
        }

        private static IEnumerable<Control> Alle(Control control)
        {
            // Lists the controls depth-first: each control comes before its descendants.
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Alle(c)));
        }

        private static bool Verlauf(ListView liste, List<string> texte, int spalte = 2)
        {
            // Column 2 is the default column.
            texte.AddRange(liste.Items.Cast<ListViewItem>().Select(i => i.SubItems[spalte].Text));
            return true;
        }

        private static bool Lies(Form form, List<string> texte, params string[] felder)
        {
            // Searches all child controls; Single throws if a field is missing or its name appears
            // twice.
            texte.AddRange(felder.Select(feld => form.Controls.Find(feld, true).Single().Text));
            return true;
        }

        private string Sql(string abfrage)
        {
            // Every query runs against the eazybusiness database.
            return _db.getSingleSQLResult("use eazybusiness; " + abfrage);
        }
    }
}
