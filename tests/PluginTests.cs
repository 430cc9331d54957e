/*
 * Tests the payment-matching plug-in by opening its screen through pluginInfo.run, pressing its
 * handlers, and then reading both the plug-in's static lists and the eazybusiness tables. Im runs
 * runPlugin and uses Antwort to answer the modal ALFmain, so each test body runs while that screen
 * is open. Inside the body, further Antwort scopes answer the detail, import and settings dialogs.
 * A failure inside any answer is kept in _fehler and thrown once the screen has closed. Settings
 * go through Einstellung, extra bank rows through NeuerUmsatz, and query results are compared as
 * flat strings built by Zeilen. The worker and matchClass tests call the plug-in's matching and
 * booking code directly, without opening the screen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using ComponentOwl.BetterListView;
using DebitConnect.Tests.Support;
using DebitConnectCore;
using PriveRel;
using Xunit;
using static DebitConnect.Tests.Support.Formulare;

namespace DebitConnect.Tests
{
    /// <summary>
    /// The payment-matching plug-in on the seed, its screen opened through pluginInfo.run as the
    /// main program does (mandant 1, user 1). Open bank transactions: TX-0001 (R-1002 in full),
    /// TX-0002 (rest of R-1007), TX-0003 (prepayment of AU-1021), TX-0005 (unknown payer), TX-0006
    /// (a payout of the collection service), and outgoing TX-0004 (rent), TX-0007 (returned debit of
    /// R-1008 with 3,00 costs), TX-0008 (credit GU-1001 of R-1007 paid back).
    /// </summary>
    public class PluginTests : StandInTest
    {
        /// <summary>
        /// Its server keeps a list of the credit-limit resets it received; tests take the count
        /// first and then compare only the entries added after it.
        /// </summary>
        private readonly ServicesFixture _services;
        private readonly pluginInfo.run _plugin;
        private readonly db _db = new db();
        /// <summary>
        /// Holds the first exception thrown inside a dialog answer. Im rethrows it after runPlugin
        /// returns, so an assertion that fails inside a modal dialog still fails the test.
        /// </summary>
        private ExceptionDispatchInfo _fehler;

        public PluginTests(SqlServerFixture sqlServer, ServicesFixture services) : base(sqlServer)
        {
            _services = services;
            // Built on the same connection string and database that the db helper uses.
            _plugin = new pluginInfo.run(db.globalConnString, db.database, "");
            // Grants both rights for each test; the no-rights test withdraws them before opening
            // the screen.
            _plugin.initRechte(true, true);
        }

        [Fact]
        public void Oeffnen_ListetDieOffenenEingaengeUndAuftraege()
        {
            Assert.True(_plugin.getPluginActive());
            Im(alf =>
            {
                Assert.Contains("Muster Handel", alf.Text);
                // Only the incoming transactions are loaded. The outgoing TX-0004, TX-0007 and
                // TX-0008 appear only once the outgoing setting is on; the settings test then
                // counts eight rows.
                Assert.Equal("TX-0001 TX-0002 TX-0003 TX-0005 TX-0006", string.Join(" ", ALFmain.Umsatzliste.Select(u => u.identity)));
                Assert.Equal(5, Liste(alf).Items.Count);
                // Compare.bestellung holds the orders that the matching may pick: the open ones,
                // without the paid and cancelled orders.
                var auftraege = ALFmain.Compare.bestellung.Select(b => b.BestellNr).ToList();
                Assert.Contains("AU-1002", auftraege);
                // paid, cancelled
                Assert.DoesNotContain("AU-1004", auftraege);
                Assert.DoesNotContain("AU-1006", auftraege);
            });
        }

        [Fact]
        public void Oeffnen_OhneRechte_ZeigtKeineUmsaetze_UndRuftKeineAb()
        {
            // Withdraws both rights before Im opens the screen.
            _plugin.initRechte(false, false);
            var texte = new List<string>();
            Im(alf =>
            {
                Assert.Empty(Liste(alf).Items);
                // The empty list shows the missing right in its EmptyText instead of listing
                // transactions.
                Assert.Contains("keine Berechtigung", Liste(alf).EmptyText.Text);
                using (Dialoge.MessageBoxes(DialogResult.OK, texte))
                {
                    Handler(alf, "btnUmsatz_Click");
                }
            });
            // Checked after the screen has closed, from the texts collected while its message
            // boxes were answered.
            Assert.Contains(texte, t => t.Contains("Sie haben keine Berechtigung"));
        }

        [Fact]
        public void CsvImport_EineDateiMitFehlerhafterZeileWirdAbgewiesen_EineGuteEinmalImportiert()
        {
            var kaputt = Datei("Buchungstag;Betrag;Verwendungszweck;Beguenstigter/Zahlungspflichtiger;IBAN;BIC",
                               "12.12.2026;119,00;R-1002;Erika Beispiel;DE89370400440532013000;COBADEFFXXX",
                               "12.12.2026;abc;Kaputt;Max Mustermann;DE50120300001000123456;BYLADEM1001");
            // Dated today, so that this row falls inside the import's date range.
            var gut = Datei("Buchungstag;Betrag;Verwendungszweck;Beguenstigter/Zahlungspflichtiger;IBAN;BIC",
                            DateTime.Today.ToString("dd.MM.yyyy") + ";59,50;Rechnung R-1001;Max Mustermann;DE50120300001000123456;BYLADEM1001");
            var texte = new List<string>();
            Im(alf =>
            {
                using (Dialoge.MessageBoxes(DialogResult.OK, texte))
                using (Antwort<csvImport>(csv =>
                {
                    // A single bad line rejects the whole file and leaves the import button
                    // disabled, so the valid R-1002 row of that file is not imported either.
                    Assert.False(csv.DateiLesen(kaputt));
                    Assert.False(Feld<Button>(csv, "btnImport").Enabled);
                    Assert.True(csv.DateiLesen(gut));
                    Handler(csv, "btnImport_Click");
                }))
                {
                    Handler(alf, "btnUmsatz_Click");
                }
                // The amount was written with a comma in the file and is stored with a decimal
                // point.
                Assert.Contains(ALFmain.Umsatzliste, u => u.Vzweck == "Rechnung R-1001" && u.Name == "Max Mustermann" && u.Betrag == "59.50");
            });

            Assert.Contains(texte, t => t.Contains("Zeile 3: \"abc\" ist kein Betrag."));
            Assert.Contains(texte, t => t.Contains("1 Umsätze importiert"));
            // The good row is in the table once, and nothing from the rejected file is there.
            Assert.Equal("1", Zeilen("select count(*) from dbo.vopZAUmsatz where cVerwendungszweck = 'Rechnung R-1001'"));
            Assert.Equal("0", Zeilen("select count(*) from dbo.vopZAUmsatz where cVerwendungszweck in ('R-1002', 'Kaputt')"));
            // the same file again: nothing new
            csvImport.Importieren(csvImport.Lesen(File.ReadAllLines(gut), out _), "", out var neu, out var vorhanden);
            Assert.Equal(new[] { 0, 1 }, new[] { neu, vorhanden });
        }

        [Fact]
        public void OnlineImport_HoltDieUmsaetzeDerBankSchnittstelle_UndMeldetIhrenAusfall()
        {
            // Import type 1 makes the import button open the online import dialog instead of the
            // CSV dialog.
            Einstellung("importArt", "1");
            var texte = new List<string>();
            // Saved here, so the finally block can restore the service address.
            var url = Core.getRegKey("bankApiUrl");
            Im(alf =>
            {
                using (Antwort<PriveRel.import.finAPIImport>(fin =>
                {
                    Handler(fin, "btnAbrufen_Click");
                    // The fetch reports five new transactions on the dialog's status label.
                    Assert.Equal("5 neue Umsätze abgerufen", Feld<Label>(fin, "lblStatus").Text);
                    fin.Close();
                }))
                {
                    Handler(alf, "btnUmsatz_Click");
                }
                Assert.Contains(ALFmain.Umsatzliste, u => u.identity == "BANK-0003" && u.Vzweck == "Auftrag AU-1020" && u.Betrag == "595.00");

                // Points the bank service at a local address where the fetch fails, so the dialog
                // reports the failure.
                Core.setRegKey("http://127.0.0.1:9/bank", "bankApiUrl");
                try
                {
                    using (Dialoge.MessageBoxes(DialogResult.OK, texte))
                    using (Antwort<PriveRel.import.finAPIImport>(fin => { Handler(fin, "btnAbrufen_Click"); fin.Close(); }))
                    {
                        Handler(alf, "btnUmsatz_Click");
                    }
                }
                finally
                {
                    // Restores the saved address even if an assertion fails, so later tests reach
                    // the bank service again.
                    Core.setRegKey(url, "bankApiUrl");
                }
            });

            Assert.Contains(texte, t => t.Contains("Die Umsätze konnten nicht abgerufen werden"));
            // the account's balance after each transaction
            Assert.Equal("5754,94", Zeilen("select s.fSaldo from dbo.vopZASalden s join dbo.vopZAUmsatz u on u.kUmsatz = s.kUmsatz where u.cIdentity = 'BANK-0003'"));
        }

        [Fact]
        public void Suchen_MarkiertDieEindeutigenPaare_UndLaesstDenUnbekanntenZahlerOffen()
        {
            Im(alf =>
            {
                Handler(alf, "btnSuche_Click");
                // Paare lists each transaction marked for booking together with its assigned
                // orders. The three unique pairs are marked, while TX-0005 and TX-0006 are not.
                Assert.Equal("TX-0001 AU-1002, TX-0002 AU-1007, TX-0003 AU-1021", Paare());
                var unbekannt = Umsatz("TX-0005");
                Assert.Empty(unbekannt.positivBuchung);
                // Column 6 shows "Ja" for a transaction that has a match and "Nein" for the
                // unknown payer.
                Assert.Equal("Nein", Zeile(alf, "TX-0005").SubItems[6].Text);
                Assert.Equal("Ja", Zeile(alf, "TX-0001").SubItems[6].Text);
                // the collection service's payout is left to its own dialog
                Assert.Empty(Umsatz("TX-0006").positivBuchung);
            });
        }

        [Fact]
        public void Verbuchen_BuchtJedesPaarEinmal_MitZahlungProtokollUndStatus()
        {
            Im(alf =>
            {
                Handler(alf, "btnSuche_Click");
                // Booking a second time adds nothing: the counts below show one payment for order
                // 2 and three log lines for three pairs.
                Handler(alf, "btnVerbuchen_Click");
                Handler(alf, "btnVerbuchen_Click");
                Assert.Equal("Umsatz verbucht", Zeile(alf, "TX-0001").Group.Header);
                // A transaction that was not booked keeps no group.
                Assert.Null(Zeile(alf, "TX-0005").Group);
            });

            // The full 119,00 of R-1002 goes on order key 2.
            Assert.Equal("119,00", Zeilen("select cast(fBetrag as decimal(28,2)) from dbo.tZahlung where kBestellung = 2"));
            // The payment for order 21 is named as a prepayment, with the transferred 452,20.
            Assert.Equal("Vorkasse 452,20", Zeilen("select cName, cast(fBetrag as decimal(28,2)) from dbo.tZahlung where kBestellung = 21"));
            // The match record ties the payment to the transaction's identity and to the payer's
            // first name.
            Assert.Equal("0 TX-0001 Erika Beispiel", Zeilen("select a.nType, a.BuchungID, a.buchungVName from dbo.vopZAbgleich a join dbo.tZahlung z on z.kZahlung = a.kZahlung where z.kBestellung = 2"));
            Assert.Equal("1", Zeilen("select nVerbucht from dbo.vopZAUmsatz where cIdentity = 'TX-0001' and dAbgleich is not null"));
            Assert.Equal("3", Zeilen("select count(*) from dbo.vopLOG where cAction = 'Zahlungsabgleich' and cData = 'Zahlung eingebucht'"));
            // Zeilen turns a NULL into an empty string, so "" means TX-0005 has no match date.
            Assert.Equal("", Zeilen("select dAbgleich from dbo.vopZAUmsatz where cIdentity = 'TX-0005'"));
        }

        [Fact]
        public void Verbuchen_NimmtAllesEinesUmsatzesZurueck_WennSeinStatusNichtGeschriebenWerdenKann()
        {
            Im(alf =>
            {
                Handler(alf, "btnSuche_Click");
                // meanwhile TX-0001 was removed from the imported transactions
                _db.insertSQL("use eazybusiness; delete from dbo.vopZAUmsatz where cIdentity = 'TX-0001'");
                Handler(alf, "btnVerbuchen_Click");
                // Only TX-0001 stays unbooked; TX-0002 in the same run is still booked.
                Assert.False(Umsatz("TX-0001").verbucht);
                Assert.True(Umsatz("TX-0002").verbucht);
            });

            // Neither a payment nor a match record remains for order 2, so the whole booking of
            // TX-0001 was undone.
            Assert.Equal("0 0", Zeilen("select (select count(*) from dbo.tZahlung where kBestellung = 2), (select count(*) from dbo.vopZAbgleich where kBestellung = 2)"));
        }

        [Fact]
        public void Verbuchen_StelltDieWorkflowsEin_UndGibtDasKreditlimitDesAuftragsFrei()
        {
            Einstellung("workFlows", "1");
            NeuerUmsatz("TX-0009", "Max", "Mustermann", "Rechnung R-1001 Kunde K-10001", "59.50");
            // Counts the earlier resets, so only resets from this test are checked.
            var vorher = _services.Server.KreditlimitResets.Count;

            Im(alf =>
            {
                Handler(alf, "btnSuche_Click");
                Handler(alf, "btnVerbuchen_Click");
            });

            // Booking queues two workflows for object 1, both with event 10, for workflows 1 and
            // 2.
            Assert.Equal("10 1, 10 2", Zeilen("select nEvent, kWorkflow from dbo.tWorkflowQueue where kObjektPk = 1 and nStatus = 1 order by kWorkflow"));
            // The reset is sent with the order's external number and the booked amount.
            var reset = _services.Server.KreditlimitResets.Skip(vorher).Single(r => r.ExtBestellNr == "SHOP-1001");
            Assert.Equal("59.50", reset.Betrag);
            // A credit-limit log line is written for invoice 1.
            Assert.Equal("1", Zeilen("select count(*) from dbo.vopLOG where cAction = 'Kreditlimit' and kRechnung = 1"));
        }

        [Fact]
        public void Verbuchen_BuchtAuch_WennDieWorkflowsErstNachDemOeffnenEingeschaltetWurden()
        {
            Im(alf =>
            {
                // meanwhile another session turns the workflows on; the import reloads the settings
                Einstellung("workFlows", "1");
                using (Antwort<csvImport>(csv => csv.Close()))
                {
                    Handler(alf, "btnUmsatz_Click");
                }
                Handler(alf, "btnSuche_Click");
                // Any message raised by the booking with workflows on is answered OK.
                using (Dialoge.MessageBoxes(DialogResult.OK))
                {
                    Handler(alf, "btnVerbuchen_Click");
                }
                Assert.True(Umsatz("TX-0001").verbucht);
            });

            // Exactly one payment is written for order 2.
            Assert.Equal("1", Zeilen("select count(*) from dbo.tZahlung where kBestellung = 2"));
        }

        [Fact]
        public void Verbuchen_GibtDasKreditlimitEinesNurAehnlichenAuftragsNichtFrei()
        {
            // Max Mustermann pays R-1002 of another customer (Erika Beispiel's TX-0001 was booked
            // before); his own AU-1001 is only similar
            _db.insertSQL("use eazybusiness; update dbo.vopZAUmsatz set dAbgleich = getdate() where cIdentity = 'TX-0001'");
            NeuerUmsatz("TX-0009", "Max", "Mustermann", "R-1002 K-10001", "119.00");
            var vorher = _services.Server.KreditlimitResets.Count;

            Im(alf =>
            {
                Handler(alf, "btnSuche_Click");
                // The payer's own order AU-1001 shows up as a candidate, but it is not assigned.
                Assert.Contains(Umsatz("TX-0009").positivBuchung, p => p.bestellung.BestellNr == "AU-1001" && !p.zugeordnet);
                Handler(alf, "btnVerbuchen_Click");
            });

            // The payment goes to order 2 of R-1002, order 1 gets none, and no credit-limit reset
            // is sent.
            Assert.Equal("1", Zeilen("select count(*) from dbo.tZahlung where kBestellung = 2"));
            Assert.Equal("0", Zeilen("select count(*) from dbo.tZahlung where kBestellung = 1"));
            Assert.Empty(_services.Server.KreditlimitResets.Skip(vorher));
        }

        [Fact]
        public void Details_EineVonHandZugeordneteBestellungWirdGebucht()
        {
            Im(alf =>
            {
                // The detail dialog searches for AU-1005, adds the single hit and saves. Opening
                // TX-0005 below triggers it.
                using (Antwort<alfDetail>(detail =>
                {
                    Feld<TextBox>(detail, "txtSuche").Text = "AU-1005";
                    Handler(detail, "btnSuchen_Click");
                    var suche = Feld<ListView>(detail, "lvSuche");
                    Assert.Equal("AU-1005", suche.Items.Cast<ListViewItem>().Single().Text);
                    suche.Items[0].Selected = true;
                    Handler(detail, "btnHinzufuegen_Click");
                    Handler(detail, "btnSpeichern_Click");
                }))
                {
                    Oeffne(alf, "TX-0005");
                }
                // The manual assignment marks the unknown payer's transaction for booking.
                Assert.True(Umsatz("TX-0005").verbucheUmsatz);
                Handler(alf, "btnVerbuchen_Click");
            });

            // The payment for order 5 carries the transaction's amount and the hint text.
            Assert.Equal("37,10 DebitConnect  Danke", Zeilen("select cast(fBetrag as decimal(28,2)), cHinweis from dbo.tZahlung where kBestellung = 5"));
        }

        [Fact]
        public void VopZahlung_BuchtDieAuszahlungAufDieRechnungDesBelegs()
        {
            Im(alf =>
            {
                using (Antwort<VOPZahlung>(vop =>
                {
                    // the receipt whose transaction reference is in the purpose is ticked
                    Assert.True(Feld<ListView>(vop, "lvBelege").Items.Cast<ListViewItem>().Single().Checked);
                    // Saving with the ticked receipt assigns the payout.
                    Handler(vop, "btnSpeichern_Click");
                }))
                {
                    Oeffne(alf, "TX-0006");
                }
                Handler(alf, "btnVerbuchen_Click");
            });

            // The filter kZahlung > 7 leaves out earlier payments, so the row found is the one
            // booked here.
            Assert.Equal("200", Zeilen("select cast(fBetrag as int) from dbo.tZahlung where kBestellung = 10 and kZahlung > 7"));
            // The receipt gets transaction key 6 and a booking date.
            Assert.Equal("6", Zeilen("select kUmsatz from dbo.vopRechnung where nRechNr = 4711 and dGebucht is not null"));
        }

        [Fact]
        public void Ausgang_GutschriftAuszahlungWirdAbgelegt_RuecklastschriftNachBestaetigungGebucht()
        {
            Einstellung("ausgang", "1");
            // the rest of R-1007 (TX-0002) was booked before; its credit is paid back now
            _db.insertSQL("use eazybusiness; update dbo.vopZAUmsatz set dAbgleich = getdate() where cIdentity = 'TX-0002'");
            Im(alf =>
            {
                Handler(alf, "btnSuche_Click");
                // TX-0008's assigned negative match is flagged as a credit payout.
                Assert.True(Umsatz("TX-0008").negativBuchung.Single(p => p.zugeordnet).bGutschriftAuszahlung);
                // The rent has no match and is not marked for booking.
                Assert.False(Umsatz("TX-0004").verbucheUmsatz);
                var ruecklast = Umsatz("TX-0007").negativBuchung.Single(p => p.zugeordnet);
                // The returned debit is matched to AU-1008, with 95.20 written off and 3.00 bank
                // costs.
                Assert.Equal(new[] { "AU-1008", "95.20", "3.00" }, new[] { ruecklast.bestellung.BestellNr, ruecklast.bankruecklastkosten.ausbuchung.fWert, ruecklast.bankruecklastkosten.fWert });
                // Confirms the outgoing detail dialog for the returned debit without changing it.
                using (Antwort<alfDetailAusgang>(detail => Handler(detail, "btnSpeichern_Click")))
                {
                    Oeffne(alf, "TX-0007");
                }
                Handler(alf, "btnVerbuchen_Click");
                Assert.Equal("Gutschrift ausbezahlt", Zeile(alf, "TX-0008").Group.Header);
            });

            // Order 8 gets two match records: type 6 for the returned amount and type 4 for the
            // costs, both negative.
            Assert.Equal("6 -95,20, 4 -3,00", Zeilen("select nType, cast(betrag as decimal(28,2)) from dbo.vopZAbgleich where kBestellung = 8 order by kBuchung"));
            // The credit payout is filed with nNichtverbuchen 4, and no match record is written
            // for its order 7.
            Assert.Equal("4 0", Zeilen("select nNichtverbuchen, (select count(*) from dbo.vopZAbgleich where kBestellung = 7) from dbo.vopZAUmsatz where cIdentity = 'TX-0008'"));
            Assert.Equal("", Zeilen("select dAbgleich from dbo.vopZAUmsatz where cIdentity = 'TX-0004'"));
        }

        [Fact]
        public void Ausgang_RuecklastschriftMitSteuererstattungWirdGebucht()
        {
            Einstellung("ausgang", "1");
            Im(alf =>
            {
                Handler(alf, "btnSuche_Click");
                using (Antwort<alfDetailAusgang>(detail => Handler(detail, "btnSpeichern_Click")))
                {
                    Oeffne(alf, "TX-0007");
                }
                // Sets a tax refund on the confirmed match before booking.
                Umsatz("TX-0007").negativBuchung.Single(p => p.zugeordnet).steuererstattung.fWert = "15.20";
                using (Dialoge.MessageBoxes(DialogResult.OK))
                {
                    Handler(alf, "btnVerbuchen_Click");
                }
                Assert.True(Umsatz("TX-0007").verbucht);
            });

            // The refund adds a third record of type 7 with the negative 15,20.
            Assert.Equal("6 -95,20, 4 -3,00, 7 -15,20", Zeilen("select nType, cast(betrag as decimal(28,2)) from dbo.vopZAbgleich where kBestellung = 8 order by kBuchung"));
        }

        [Fact]
        public void NichtVerbuchen_MitSachkonto_LegtDenUmsatzAb()
        {
            Im(alf =>
            {
                Handler(alf, "btnSuche_Click");
                // The menu handler works on the selected row, so TX-0005 is selected first.
                Liste(alf).SelectedItems.Set(new[] { Zeile(alf, "TX-0005") });
                // The dialog takes the account number and its label, and saving closes the choice.
                using (Antwort<skrForm>(skr =>
                {
                    Feld<TextBox>(skr, "txtSKR").Text = "1890";
                    Feld<TextBox>(skr, "txtBezeichnung").Text = "Privateinlage";
                    Handler(skr, "btnSpeichern_Click");
                }))
                {
                    Handler(alf, "umsatzNichtInWawiVerbuchenSKRToolStripMenuItem_Click");
                }
                Assert.Equal("Umsatz nicht verbucht", Zeile(alf, "TX-0005").Group.Header);
            });

            // Filing by hand stores nNichtverbuchen 1 together with the chosen account and text.
            Assert.Equal("1 1890 Privateinlage", Zeilen("select nNichtverbuchen, cSKR, cExportText from dbo.vopZAUmsatz where cIdentity = 'TX-0005' and dAbgleich is not null"));
            // No payment is written for a filed transaction.
            Assert.Equal("0", Zeilen("select count(*) from dbo.tZahlung where kZahlung > 7"));
        }

        [Fact]
        public void Blacklist_SchliesstUmsatzUndZahlartAus_UndLegtMitIhremSachkontoAb()
        {
            // A blacklist entry is tab-separated: the field, the value, the account and the text.
            Einstellung("blacklist", "Name\tUnbekannt\t1890\tSpende");
            // Vorkasse (AU-1021 of TX-0003) is never booked automatically
            Einstellung("blacklistZahlart", "5");
            Im(alf =>
            {
                Handler(alf, "btnSuche_Click");
                // Payment method 5 removes the prepayment pair of TX-0003, so only two pairs
                // remain.
                Assert.Equal("TX-0001 AU-1002, TX-0002 AU-1007", Paare());
                Assert.True(Umsatz("TX-0003").blackListEntry);
                Assert.Equal("Ausgeschlossene Umsätze", Zeile(alf, "TX-0005").Group.Header);
                Liste(alf).SelectedItems.Set(new[] { Zeile(alf, "TX-0005") });
                // Deleting a blacklisted row files it with the blacklist's own account and text,
                // stored as nNichtverbuchen 3.
                Handler(alf, "löschenToolStripMenuItem_Click");
            });

            Assert.Equal("3 1890 Spende", Zeilen("select nNichtverbuchen, cSKR, cExportText from dbo.vopZAUmsatz where cIdentity = 'TX-0005'"));
        }

        [Fact]
        public void BereitsBezahlt_AusDerGruppeGeloeschtWirdBereitZumVerbuchen()
        {
            // With this setting on, a transaction for an invoice that is already paid is grouped,
            // not dropped.
            Einstellung("bezahltAbgleichen", "1");
            // R-1004 was paid by PayPal already
            NeuerUmsatz("TX-0009", "Lena", "Weber", "R-1004", "100.00");
            Im(alf =>
            {
                Handler(alf, "btnSuche_Click");
                var zeile = Zeile(alf, "TX-0009");
                Assert.Equal("Bereits in JTL Wawi Bezahlt", zeile.Group.Header);
                Liste(alf).SelectedItems.Set(new[] { zeile });
                // Removing the row from that group moves it to the ready-to-book group.
                Handler(alf, "ausGruppeLöschenToolStripMenuItem_Click");
                Assert.Equal("Bereit zum verbuchen", zeile.Group.Header);
            });
        }

        [Fact]
        public void Protokoll_ZeigtDieGebuchtenUndDieAbgelegtenUmsaetze()
        {
            NeuerUmsatz("TX-0009", "Karl", "Unbekannt", "Spende", "20.00");
            // Blacklists the new transaction by its purpose, so it can be filed with the delete
            // menu after booking.
            Einstellung("blacklist", "Verwendungszweck\tSpende\t1890\tSpende");
            var gebucht = new List<string>();
            var abgelegt = new List<string>();
            Im(alf =>
            {
                Handler(alf, "btnSuche_Click");
                Handler(alf, "btnVerbuchen_Click");
                Liste(alf).SelectedItems.Set(new[] { Zeile(alf, "TX-0009") });
                Handler(alf, "löschenToolStripMenuItem_Click");
                using (Antwort<ALFlog>(log =>
                {
                    // The default view lists booked transactions with the order number in column
                    // 6. View index 1 lists the filed ones with the reason in column 5.
                    gebucht.AddRange(Texte(Feld<ListView>(log, "lvLog"), 6));
                    Feld<ComboBox>(log, "cbAnsicht").SelectedIndex = 1;
                    Handler(log, "btnAnzeigen_Click");
                    abgelegt.AddRange(Texte(Feld<ListView>(log, "lvLog"), 5));
                    log.Close();
                }))
                {
                    Handler(alf, "btnLog_Click");
                }
            });

            // Sorted, because the log's row order is not checked.
            Assert.Equal(new[] { "AU-1002", "AU-1007", "AU-1021" }, gebucht.OrderBy(t => t));
            Assert.Equal(new[] { "Ausgeschlossen (Blacklist)" }, abgelegt);
        }

        [Fact]
        public void Einstellungen_WeisenEineFalscheZahlAb_UndWirkenNachDemSpeichernSofort()
        {
            var texte = new List<string>();
            try
            {
                Im(alf =>
                {
                    using (Dialoge.MessageBoxes(DialogResult.OK, texte))
                    using (Antwort<PriveRel.settings.einstellungen>(dialog =>
                    {
                        var eindeutig = Feld<DataGridView>(dialog, "dgvPunkte").Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "eindeutig");
                        // A value that is not an integer is refused, and the dialog stays open.
                        eindeutig.Cells[1].Value = "viel";
                        Handler(dialog, "btnSpeichern_Click");
                        Assert.True(dialog.Visible);
                        eindeutig.Cells[1].Value = "200";
                        Feld<CheckBox>(dialog, "chkAusgang").Checked = true;
                        Handler(dialog, "btnSpeichern_Click");
                    }))
                    {
                        Handler(alf, "btnSetup_Click");
                    }
                    // outgoing transactions are loaded now, and no pair reaches 200 points
                    Assert.Equal(8, Liste(alf).Items.Count);
                    Handler(alf, "btnSuche_Click");
                    // No pair reaches the raised threshold of 200 points, so nothing is assigned.
                    Assert.DoesNotContain(ALFmain.Umsatzliste, u => u.positivBuchung.Any(p => p.zugeordnet));
                });
            }
            finally
            {
                // Saving sets this static threshold for the whole process, so it is restored even
                // when the test fails.
                PriveRel.punkte.values.eindeutig = 100;
            }

            Assert.Contains(texte, t => t.Contains("Punkte für eindeutig müssen eine ganze Zahl sein."));
            // Both saved values are read back in key order: ausgang, then eindeutig.
            Assert.Equal("1, 200", Zeilen("select cValue from dbo.vopPluginValue where cPluginID = 'PRIVERELS' and cKey in ('ausgang', 'eindeutig') order by cKey"));
        }

        [Fact]
        public void Export_ZeigtDieUmsaetzeMitSaldo_UndSchreibtSieAlsPdf()
        {
            // A unique temp file, deleted again in the finally block below.
            var pdf = Path.Combine(Path.GetTempPath(), "export-" + Guid.NewGuid().ToString("N") + ".pdf");
            var zeilen = new List<string>();
            Im(alf =>
            {
                Handler(alf, "btnSuche_Click");
                Handler(alf, "btnVerbuchen_Click");
                using (Antwort<exportForm>(export =>
                {
                    // A window starting a week back takes in the transactions booked just before.
                    Feld<DateTimePicker>(export, "dtpVon").Value = DateTime.Today.AddDays(-7);
                    Handler(export, "btnAnzeigen_Click");
                    // Takes four cells of each export row; the last one, column 12, is the
                    // balance.
                    zeilen.AddRange(Feld<ListView>(export, "lvExport").Items.Cast<ListViewItem>()
                        .Select(i => i.SubItems[1].Text + " " + i.SubItems[2].Text + " " + i.SubItems[3].Text + " " + i.SubItems[12].Text));
                    export.PdfSchreiben(pdf);
                    export.Close();
                }))
                {
                    Handler(alf, "btnExport_Click");
                }
            });

            try
            {
                Assert.Equal("Erika Beispiel Zahlung R-1002 12.119,00", zeilen[0]);
                Assert.Contains("Karl Unbekannt Offen  11.922,50", zeilen);
                // The export lists five rows.
                Assert.Equal(5, zeilen.Count);
                // The written file starts with the PDF header.
                Assert.StartsWith("%PDF", File.ReadAllText(pdf));
            }
            finally
            {
                File.Delete(pdf);
            }
        }

        [Fact]
        public void Export_OhneSalden_VerweistAufDenUmsatzabruf()
        {
            // Removes all stored balances, so the export has nothing to show.
            _db.insertSQL("use eazybusiness; delete from dbo.vopZASalden");
            var texte = new List<string>();
            Im(alf =>
            {
                using (Dialoge.MessageBoxes(DialogResult.OK, texte))
                {
                    Handler(alf, "btnExport_Click");
                }
            });
            Assert.Contains(texte, t => t.Contains("Es sind derzeit keine Salden gespeichert"));
        }

        [Fact]
        public void Worker_RuftAbVergleichtUndBuchtWieDerWorkerEsAufruft()
        {
            // Sets up the worker for the eazybusiness database, as the worker program calls it.
            _plugin.runPluginWorker("eazybusiness", "1", "0", "1");
            var worker = _plugin.worker;

            // Fetches the bank's transactions of the last three days; an empty payment method
            // leaves orders of every method in play.
            var zeilen = worker.getPaymentsFinApi(DateTime.Now.AddDays(-3), "");

            // the bank's incoming transactions; row i is transaction i
            Assert.Equal(4, worker.returnAnzahlUmsaetze());
            // Row i of the result shows transaction i's purpose in column 3, so an index can be
            // passed to compare.
            Assert.Equal(ALFmain.Umsatzliste.Select(u => u.Vzweck), zeilen.Select(z => z.SubItems[3].Text));
            // Clears earlier unique matches before scoring each row.
            worker.ResetDefiniteMatches();
            var punkte = Enumerable.Range(0, 4).ToDictionary(i => zeilen[i].SubItems[3].Text, i => worker.compare(i));
            Assert.Equal(0, punkte["Gutschrift"]);
            // The transaction naming both invoice and customer scores at least the unique
            // threshold; the one with purpose "Gutschrift" scores 0.
            Assert.True(punkte["Rechnung R-1001 Kunde K-10001"] >= worker.returnEindeutig());
            worker.verbucheBestellungen();
            // Three transactions are booked, totalling 792.50, compared to two decimals.
            Assert.Equal(3, worker.getCountLastVerbucht());
            Assert.Equal(792.50, worker.getCountVerbuchterUmsatz(), 2);
            Assert.Equal(792.50, worker.getVerbuchterUmsatz(), 2);
            Assert.Equal(0, worker.returnBlackListCount());
            // The worker's payment carries its own hint and the transaction's purpose.
            Assert.Equal("DebitConnectWorker   Auftrag AU-1020", Zeilen("select cHinweis from dbo.tZahlung where kBestellung = 20"));
        }

        [Fact]
        public void Worker_MitZahlart_GleichtNurAuftraegeDieserZahlartAb()
        {
            _plugin.runPluginWorker("eazybusiness", "1", "0", "1");

            // Payment method "2" leaves only orders of that method for matching.
            _plugin.worker.getPaymentsFinApi(DateTime.Now.AddDays(-3), "2");

            // payment method 2 (Rechnung), so not AU-1003 (Überweisung) of "R-1003 Restzahlung"
            Assert.All(ALFmain.Compare.bestellung, b => Assert.Equal(2, b.kZahlungsart));
            // The residual payment for R-1003 scores 0, because its order has a different payment
            // method.
            Assert.Equal(0, _plugin.worker.compare(ALFmain.Umsatzliste.FindIndex(u => u.Vzweck == "R-1003 Restzahlung")));
        }

        [Fact]
        public void Worker_OhneLizenz_UeberspringtDenZahlungsabgleich()
        {
            var plugins = Path.Combine(Core.WorkingDir, "plugins");
            Directory.CreateDirectory(plugins);
            // The worker loads the plug-in from the plugins folder under the working directory, so
            // the test assembly is copied there.
            File.Copy(typeof(pluginInfo.run).Assembly.Location, Path.Combine(plugins, "PriveRel.dll"), true);
            new tools().setPluginValue("importArt", "1", "PRIVERELS");
            // Makes sure the desktop folder exists before the worker window is created.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
            // Sets the worker program's static core field through reflection before the window is
            // built.
            typeof(DebitConnectWorker.MainWindow).Assembly.GetType("DebitConnectWorker.Program").GetField("core").SetValue(null, new Core());
            // Static login state that the window expects to have been set by its own login.
            DebitConnectWorker.MainWindow.CurrentUser = "admin";
            DebitConnectWorker.MainWindow.CurrentPass = "admin";
            DebitConnectWorker.MainWindow.LoginMand = "Muster Handel";
            DebitConnectWorker.MainWindow.LoggedIn = true;
            try
            {
                using (var fenster = new DebitConnectWorker.MainWindow(new worker()))
                {
                    // Reading Handle creates the window without showing it.
                    _ = fenster.Handle;
                    // Switching the mandant loads the plug-in and reports success.
                    Assert.True((bool)Handler(fenster, "SwitchMand", "Muster Handel"));
                    var abgleich = Feld<ZaAbgleich>(fenster, "_abgleich");
                    Assert.True(abgleich.PluginLoaded);
                    // The plug-in is loaded but has no licence.
                    Assert.False(abgleich.AlfPlugin.getLicence());

                    Handler(fenster, "StarteZahlungsabgleich");

                    // Without a licence no worker is created, and the list stays empty.
                    Assert.Null(abgleich.AlfPlugin.worker);
                    Assert.Empty(Feld<ListView>(fenster, "lvALF").Items);
                }
            }
            finally
            {
                // Removes the copied file, and the folder only when nothing else is left in it.
                File.Delete(Path.Combine(plugins, "PriveRel.dll"));
                if (!Directory.EnumerateFileSystemEntries(plugins).Any())
                {
                    Directory.Delete(plugins);
                }
            }
            // The eight transactions are unchanged, so nothing was imported.
            Assert.Equal("8", Zeilen("select count(*) from dbo.vopZAUmsatz"));
        }

        [Fact]
        public void MatchClass_NamenUndNummern_GanzOderEnthalten()
        {
            // The third and fourth arguments are the points given: 20 for a whole-word match
            // regardless of case, 10 when the name is only part of a word, and 0 for the
            // one-letter name.
            Assert.Equal(20, matchClass.getMatchPerson("Erika Beispiel", "beispiel", 20, 10, 2, true));
            Assert.Equal(10, matchClass.getMatchPerson("Beispielgasse 1", "Beispiel", 20, 10, 2, true));
            Assert.Equal(0, matchClass.getMatchPerson("Al Bundy", "A", 20, 10, 2, true));
            Assert.Equal(60, matchClass.getMatch("Rechnung R-1002", "R-1002", 60, 30, "RechnungsNr", 6, true));
            // Without the hyphen, "R1002" earns the partial 30 instead of the full 60.
            Assert.Equal(30, matchClass.getMatch("Rechnung R1002 bezahlt", "R-1002", 60, 30, "RechnungsNr", 6, true));
            // A two-digit customer number scores 0 here, even though it stands as a whole word in
            // the text.
            Assert.Equal(0, matchClass.getMatch("Kunde 12", "12", 40, 20, "KundenNummer", 2, true));
        }

        [Fact]
        public void MatchClass_BetragGanzMitSkontoOderAlsTeilsummeNurBeiWeiteremTreffer()
        {
            var bestellung = new bestellungen
            {
                Betrag = "119.00", Betragoffen = "119.00", BetragSkonto = 2.38,
                einzelArtikel = new List<artikel> { new artikel { cBetrag = "59.50" }, new artikel { cBetrag = "35.70" }, new artikel { cBetrag = "23.80" } }
            };

            // The full amount scores the full 30.
            Assert.Equal(30, matchClass.getMatchTeilbetrag("119.00", "119.00", bestellung, 30, 15, 0, true, false).punkte);
            // 119.00 minus the 2.38 discount is 116.62; the negative sign does not stop the full
            // 30.
            Assert.Equal(30, matchClass.getMatchTeilbetrag("-116.62", "119.00", bestellung, 30, 15, 0, true, false).punkte);
            // With the last flag set, even the exact amount scores 0.
            Assert.Equal(0, matchClass.getMatchTeilbetrag("119.00", "119.00", bestellung, 30, 15, 0, true, true).punkte);
            // 83.30 is 59.50 plus 23.80, a sum of items, which scores 15 only when the seventh
            // argument is above 0.
            Assert.Equal(15, matchClass.getMatchTeilbetrag("83.30", "119.00", bestellung, 30, 15, 20, true, false).punkte);
            Assert.Equal(0, matchClass.getMatchTeilbetrag("83.30", "119.00", bestellung, 30, 15, 0, true, false).punkte);
            // 83.31 matches no sum of items and scores 0.
            Assert.Equal(0, matchClass.getMatchTeilbetrag("83.31", "119.00", bestellung, 30, 15, 20, true, false).punkte);
        }

        [Fact]
        public void MatchClass_PayPalTransaktionUndEbayArtikel()
        {
            var bestellung = new bestellungen { extBestellNr = "", cBestellHinweisText = "eBay 123456789012", einzelArtikel = new List<artikel>() };

            var paypal = matchClass.getMatchPayPalTransactionID("max@example.invalid Payment Completed 4X1234567AB12345C", "PAYID-4X1234567AB12345C", 80, 16, false);
            // The ID after "PAYID-" is found whole in the text, so it is returned with 80 points.
            Assert.Equal("4X1234567AB12345C 80", paypal.TransactionID + " " + paypal.returnPunkte);
            // A truncated ID in the text scores 0.
            Assert.Equal(0, matchClass.getMatchPayPalTransactionID("Payment 4X12345", "PAYID-4X1234567AB12345C", 80, 16, false).returnPunkte);
            Assert.Equal("123456789012", matchClass.getMatchEbayArtikel("Artikel 123456789012 bezahlt", bestellung, 80, 12, false).TransactionID);
            // A 13-digit number does not match the order's 12-digit number.
            Assert.Equal(0, matchClass.getMatchEbayArtikel("Artikel 1234567890123", bestellung, 80, 12, false).returnPunkte);
        }

        private static string Paare()
        {
            // Joins each transaction marked for booking with its assigned orders, taking both
            // positive and negative matches into account.
            return string.Join(", ", ALFmain.Umsatzliste.Where(u => u.verbucheUmsatz)
                .Select(u => u.identity + " " + string.Join("+", u.positivBuchung.Concat(u.negativBuchung).Where(p => p.zugeordnet).Select(p => p.bestellung.BestellNr))));
        }

        private static BankTransaction Umsatz(string identity)
        {
            // Single throws if the identity is missing or appears more than once.
            return ALFmain.Umsatzliste.Single(u => u.identity == identity);
        }

        private static BetterListViewItem Zeile(ALFmain alf, string identity)
        {
            // Each row's Tag is the BankTransaction it shows.
            return Liste(alf).Items.Single(i => ((BankTransaction)i.Tag).identity == identity);
        }

        /// <summary>
        /// Opens the details of a transaction as a double click on its row does.
        /// </summary>
        private static void Oeffne(ALFmain alf, string identity)
        {
            // Selects the row first, because the menu handler acts on the selection.
            Liste(alf).SelectedItems.Set(new[] { Zeile(alf, identity) });
            Handler(alf, "detailsToolStripMenuItem1_Click");
        }

        private static IEnumerable<string> Texte(ListView liste, int spalte)
        {
            // Copied into a list right away, so the texts survive when the dialog is closed
            // afterwards.
            return liste.Items.Cast<ListViewItem>().Select(i => i.SubItems[spalte].Text).ToList();
        }

        /// <summary>
        /// Opens the screen as the main program does (runPlugin shows it modally), runs the job in it
        /// as the user would and closes it.
        /// </summary>
        private void Im(Action<ALFmain> job)
        {
            // runPlugin shows ALFmain modally. Closing it after the job ends the modal loop, so
            // runPlugin returns.
            using (Antwort<ALFmain>(alf => { job(alf); alf.Close(); }))
            {
                _plugin.runPlugin("eazybusiness", "1", "1", "1");
            }
            // Rethrows the first failure from any dialog answer with its original stack trace.
            _fehler?.Throw();
        }

        /// <summary>
        /// Answers each dialog of type T that opens; a failure in the answer closes the dialog and is
        /// thrown when the screen is closed (Im).
        /// </summary>
        private Dialoge Antwort<T>(Action<T> antwort) where T : Form
        {
            // Remembers answered forms, so each dialog instance is answered only once, however
            // often the check runs for it.
            var beantwortet = new List<Form>();
            return new Dialoge(form =>
            {
                if (!(form is T) || beantwortet.Contains(form))
                {
                    return false;
                }
                beantwortet.Add(form);
                try
                {
                    antwort((T)form);
                }
                catch (Exception ex)
                {
                    // Keeps only the first failure; later ones are dropped.
                    _fehler = _fehler ?? ExceptionDispatchInfo.Capture(ex);
                    // Closing ends the dialog's modal loop, so the code that opened it can go on.
                    form.Close();
                }
                // A failed answer still counts as answered.
                return true;
            });
        }

        private static BetterListView Liste(ALFmain alf)
        {
            return Feld<BetterListView>(alf, "lvALF");
        }

        private static void Einstellung(string key, string value)
        {
            // Writes the value under the plug-in's PRIVERELS ID, where the plug-in reads its
            // settings.
            new tools().setPluginValue(key, value, "PRIVERELS");
        }

        private void NeuerUmsatz(string identity, string vorname, string name, string zweck, string betrag)
        {
            // Inserts an incoming transaction (nType 1) for mandant 1 and account 1, booked today,
            // with fixed bank details.
            _db.insertSQL("use eazybusiness; insert into dbo.vopZAUmsatz (kMandant, cIdentity, nKontoID, dImport, dBuchung, cVorname, cName, cVerwendungszweck, cIBAN, cBIC, fWert, nType) values (1, '"
                          + identity + "', 1, getdate(), convert(date, getdate()), '" + vorname + "', '" + name + "', '" + zweck + "', 'DE50120300001000123456', 'BYLADEM1001', " + betrag + ", 1)");
        }

        private static string Datei(params string[] zeilen)
        {
            // A unique file name, so tests do not share files.
            var datei = Path.Combine(Path.GetTempPath(), "umsaetze-" + Guid.NewGuid().ToString("N") + ".csv");
            File.WriteAllLines(datei, zeilen);
            return datei;
        }

        /// <summary>
        /// The rows of a query in eazybusiness, columns joined by a space, rows by a comma.
        /// </summary>
        private string Zeilen(string sql)
        {
            // Each column's value is turned into text, so a NULL becomes "".
            return string.Join(", ", _db.getSQLResults("use eazybusiness; " + sql).Rows.Cast<System.Data.DataRow>().Select(r => string.Join(" ", r.ItemArray)));
        }
    }
}
