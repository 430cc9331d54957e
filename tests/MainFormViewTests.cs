/*
 * Drives the main window through a MainFormHost and checks what each list shows against the seeded
 * database. Each test logs in, opens a tree action, and compares invoice numbers, group headers,
 * columns and the status label. Some tests change the database before logging in, so the window
 * loads the changed rows. Others set static MainForm and userClass flags, such as CanLogIn,
 * IsDemoLogin, demoLogin and DoCloseProgram; these outlive the window and carry into later tests
 * in the same process, so the demo flags are reset afterwards.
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
    /// The main window's views as a user opens them from the tree, on the seed: company 1 of
    /// "Muster Handel" (invoices R-10xx, cases 35 to 1000, a return of order AU-1009);
    /// mandant "Nordlicht" holds a customer whose collection file merges RN-2008 and RN-2009.
    /// </summary>
    public class MainFormViewTests : StandInTest
    {
        public MainFormViewTests(SqlServerFixture sqlServer) : base(sqlServer)
        {
        }

        /// <summary>
        /// Passes the user name as both login name and password. Message boxes are answered No only
        /// while the host is being built; questions raised after the return fall outside this
        /// scope.
        /// </summary>
        private static MainFormHost Anmelden(string user = "admin", string mandant = "Muster Handel")
        {
            // a window before this one leaves the session behind, so the start may already ask
            // about reminders without a dunning level
            using (Dialoge.MessageBoxes(DialogResult.No))
            {
                return new MainFormHost(user, user, mandant);
            }
        }

        /// <summary>
        /// Opens a list of cases as it is after their sync with the service (which is another job).
        /// </summary>
        private static void OeffneOhneSync(MainFormHost host, MainForm.Actions liste)
        {
            // Marks the host's session as already synced before Open, so the list loads the cases
            // as they stand without starting a sync.
            host.Set("IsSynced", true);
            host.Open(liste);
        }

        private static BetterListViewItem Zeile(MainFormHost host, string rechnungsNr)
        {
            // Matches on the lvItemData in each row's Tag, not on the shown text, so a merged row
            // whose cell reads "RN-2008,RN-2009" is still found by "RN-2008". Single throws if no
            // row, or more than one row, carries the number.
            return host.List.Items.Cast<BetterListViewItem>().Single(i => ((TELVORIX.lvItemData)i.Tag).cRechnungsNr == rechnungsNr);
        }

        [Fact]
        public void Proposals_ListTheOpenOverdueInvoicesTheirStepMayTake()
        {
            using (var host = Anmelden())
            {
                // reminders: no case yet; R-1001 is not due, R-1004 paid, R-1006 cancelled
                host.Open(MainForm.Actions.ZahlungsErinnerungVor);
                // Column returns the cells of the named column in the list's own row order, so
                // this also checks the ordering, which is not by invoice number.
                Assert.Equal(new[] { "R-1005", "R-1003", "R-1007", "R-1002" }, host.Column("RechnungsNr"));
                // dunning and collection (its node reloads as InkassoVor): also the reminders
                // past the company's deadline
                host.Open(MainForm.Actions.MahnungVor);
                // The dunning list adds R-1009 and R-1008 to the four reminder proposals; these
                // are the reminder cases that the in-progress and sent lists show further down.
                Assert.Equal(new[] { "R-1005", "R-1003", "R-1009", "R-1007", "R-1008", "R-1002" }, host.Column("RechnungsNr"));
                host.Open(MainForm.Actions.InkassoMain);
                // The collection node lists the same six invoices in the same order as the dunning
                // proposals.
                Assert.Equal(new[] { "R-1005", "R-1003", "R-1009", "R-1007", "R-1008", "R-1002" }, host.Column("RechnungsNr"));
                // The status label counts the rows shown: six here.
                Assert.Equal("Positionen : 6", host.Get<ToolStripStatusLabel>("allepos").Text);
            }
        }

        [Fact]
        public void Proposals_GroupInvoicesByDunningStopAndByTheirOrdersReturn()
        {
            // Runs before login, so the proposals load with the dunning stop set on customer 3.
            // That customer's R-1003 then lands in the "with dunning stop" group, while R-1005
            // stays in the other one.
            new db().insertSQL("use eazybusiness; update dbo.tkunde set nMahnstopp = 1 where kKunde = 3");
            using (var host = Anmelden())
            {
                host.Open(MainForm.Actions.MahnungVor);

                Assert.Equal("Rechnungen ohne Mahnstopp", Zeile(host, "R-1005").Group.Header);
                Assert.Equal("Rechnungen mit Mahnstopp", Zeile(host, "R-1003").Group.Header);
                // R-1009's order has a return in progress, so its row goes to the return group
                // rather than to a dunning-stop group.
                Assert.Equal("Retoure : In Bearbeitung", Zeile(host, "R-1009").Group.Header);
            }
        }

        [Fact]
        public void RemindersInProgressAndSent_ListTheCasesInState35And39()
        {
            using (var host = Anmelden())
            {
                host.Open(MainForm.Actions.ZahlungsErinnerungBear);
                // The in-progress reminder list holds only R-1008; the sent list below holds only
                // R-1009.
                Assert.Equal(new[] { "R-1008" }, host.Column("RechnungsNr"));
                host.Open(MainForm.Actions.ZahlungsErinnerungEr);
                Assert.Equal(new[] { "R-1009" }, host.Column("RechnungsNr"));
            }
        }

        [Fact]
        public void DunningInProgress_GroupsTheCasesByTheirStateWithTheirProgress()
        {
            using (var host = Anmelden())
            {
                OeffneOhneSync(host, MainForm.Actions.MahnungBear);

                // This list puts a progress column first, which the proposal lists do not have.
                Assert.Equal("Fortschritt", host.List.Columns[0].Text);
                Assert.Equal(new[] { "R-1012", "R-1010" }, host.Column("RechnungsNr"));
                // R-1012: collection with a payment plan, all open; R-1010: dunning, 79 % open
                Assert.Equal("Teilzahlungsvereinbarungen", Zeile(host, "R-1012").Group.Header);
                Assert.Equal("Akte im Mahnservice", Zeile(host, "R-1010").Group.Header);
                // Progress is shown as the row image. The fully open collection case gets index 1
                // and the partly open dunning case gets index 3.
                Assert.Equal(new[] { 1, 3 }, new[] { Zeile(host, "R-1012").ImageIndex, Zeile(host, "R-1010").ImageIndex });
            }
        }

        [Fact]
        public void DunningInProgress_ShowsTheMergedFilesOfACustomerAsOneCaseThatExpands()
        {
            // Second mandant, with user "nord", who also logs in with the name as password.
            using (var host = Anmelden("nord", "Nordlicht"))
            {
                OeffneOhneSync(host, MainForm.Actions.MahnungBear);
                var akte = Zeile(host, "RN-2008");

                // The two merged collection files appear as one row whose cell joins both invoice
                // numbers with a comma.
                Assert.Equal(new[] { "RN-2005", "RN-2008,RN-2009" }, host.Column("RechnungsNr"));
                // The merged row shows the summed open amount: 357,00 for RN-2008 plus 595,00 for
                // RN-2009 gives 952,00.
                Assert.Equal("952,00", host.Column("Offen")[1]);
                // The second invoice of the file sits as the single child item of that row.
                Assert.Equal("RN-2009", ((TELVORIX.lvItemData)akte.ChildItems.Single().Tag).cRechnungsNr);
                akte.IsExpanded = true;
                // Expanding switches the parent row's cells to its own invoice and its own 357,00.
                Assert.Equal(new[] { "RN-2008", "357,00" }, new[] { host.Column("RechnungsNr")[1], host.Column("Offen")[1] });
                akte.IsExpanded = false;
                // Collapsing restores the joined numbers and the 952,00 sum.
                Assert.Equal(new[] { "RN-2008,RN-2009", "952,00" }, new[] { host.Column("RechnungsNr")[1], host.Column("Offen")[1] });
            }
        }

        [Fact]
        public void DunningFinished_AndUncollectable_ListTheFinishedCases()
        {
            using (var host = Anmelden())
            {
                host.Open(MainForm.Actions.MahnungErl);
                Assert.Equal(new[] { "R-1011", "R-1013" }, host.Column("RechnungsNr"));
                // R-1013 is a titled claim, so it gets its own finished group.
                Assert.Equal("Titulierte Forderungen Erledigt", Zeile(host, "R-1013").Group.Header);
                // still open, finished more than 14 days ago
                host.Open(MainForm.Actions.Uneinbringlich);
                // Of the two finished cases, only R-1013 also counts as uncollectable.
                Assert.Equal(new[] { "R-1013" }, host.Column("RechnungsNr"));
            }
        }

        [Fact]
        public void Trash_ListsTheCasesPutAside_AndItsSearchFindsOne()
        {
            // a case whose invoice the ERP no longer holds has no open amount, and lists with the others
            new db().insertSQL("use eazybusiness; insert into dbo.belmefenAuftrag (kMandant, kFirma, kRechnung, nBELMEFENStatus, cRechnungsNr, dErstellt) values (1, 1, 99, 40, 'R-1099', dateadd(day, -99, getdate()))");
            using (var host = Anmelden())
            {
                host.Open(MainForm.Actions.Papierkorb);
                // The extra case lists first, ahead of R-1017 down to R-1014.
                Assert.Equal(new[] { "R-1099", "R-1017", "R-1016", "R-1015", "R-1014" }, host.Column("RechnungsNr"));

                // Types the invoice number into the search field and runs the same handler as the
                // search button.
                host.Get<TextBox>("f_rgnr").Text = "R-1016";
                host.Call("filter_Click", null, EventArgs.Empty);
                Assert.Equal(new[] { "R-1016" }, host.Column("RechnungsNr"));
            }
        }

        [Fact]
        public void CreditCheckList_ListsTheOrdersWithoutInvoice_AndPrintServiceOnlyItsColumns()
        {
            using (var host = Anmelden())
            {
                host.Open(MainForm.Actions.BoniList);
                // Only the two orders that have no invoice appear, identified by their order
                // number column.
                Assert.Equal(new[] { "AU-1021", "AU-1020" }, host.Column("BestellNummer"));
                // the print service's list is never filled (in neither version of the window)
                host.Open(MainForm.Actions.RechnungDruck);
                // The list stays empty, but its column headers are still set, starting with
                // RechnungsNr.
                Assert.Empty(host.List.Items);
                Assert.Equal("RechnungsNr", host.List.Columns[0].Text);
            }
        }

        [Fact]
        public void Search_FiltersTheList_ByInvoiceCustomerNameAndPaymentMethod_UntilReset()
        {
            using (var host = Anmelden())
            {
                host.Open(MainForm.Actions.InkassoMain);

                host.Get<TextBox>("f_rgnr").Text = "R-1007";
                host.Call("filter_Click", null, EventArgs.Empty);
                Assert.Equal(new[] { "R-1007" }, host.Column("RechnungsNr"));
                // Clears the invoice field first, so that only the customer number narrows the
                // next search.
                host.Get<TextBox>("f_rgnr").Text = "";
                host.Get<TextBox>("f_kdnr").Text = "K-10003";
                host.Call("filter_Click", null, EventArgs.Empty);
                Assert.Equal(new[] { "R-1003" }, host.Column("RechnungsNr"));
                // Reset brings back the full list before the extended search runs.
                host.Call("zuruecksetzen_Click", null, EventArgs.Empty);
                // The extended search dialog is answered by SetzeUndSuche; other forms pass
                // through this scope unanswered.
                using (new Dialoge(f => f is erwSuche && SetzeUndSuche(f)))
                {
                    host.Call("eSuchebtn_Click", null, EventArgs.Empty);
                }
                Assert.Equal(new[] { "R-1002" }, host.Column("RechnungsNr"));
                host.Call("zuruecksetzen_Click", null, EventArgs.Empty);
                // After the reset, all six collection rows are back.
                Assert.Equal(6, host.List.Items.Count);
                // Setting the payment method combo filters the list at once, without a click on
                // the filter button; value 2 leaves R-1005 and R-1008.
                host.Get<ComboBox>("fzahlart").SelectedValue = 2;
                Assert.Equal(new[] { "R-1005", "R-1008" }, host.Column("RechnungsNr"));
            }
        }

        /// <summary>
        /// Fills the last name, starts the search, and returns true so that Dialoge counts the form
        /// as answered.
        /// </summary>
        private static bool SetzeUndSuche(Form suche)
        {
            Feld<TextBox>(suche, "tbNachname").Text = "Beispiel";
            Feld<Button>(suche, "btnSuchen").PerformClick();
            return true;
        }

        [Fact]
        public void ColumnSet_ChosenInTheSortDialog_ReplacesTheStandardSetOfTheUser()
        {
            using (var host = Anmelden())
            {
                host.Open(MainForm.Actions.ZahlungsErinnerungVor);
                using (new Dialoge(f =>
                {
                    // Returning false leaves every form except the sort dialog unanswered.
                    if (!(f is sortForm))
                    {
                        return false;
                    }
                    var spalten = Feld<CheckedListBox>(f, "spaltenListe");
                    // Finds each entry by its text, so the test does not depend on the order of
                    // the checklist.
                    spalten.SetItemChecked(spalten.Items.Cast<object>().ToList().FindIndex(s => s.ToString() == "Firma"), false);
                    spalten.SetItemChecked(spalten.Items.Cast<object>().ToList().FindIndex(s => s.ToString() == "E-Mail"), true);
                    Feld<Button>(f, "ok").PerformClick();
                    return true;
                }))
                {
                    host.Call("spaltensortierungToolStripMenuItem_Click", null, EventArgs.Empty);
                }

                var spaltenNamen = host.List.Columns.Cast<ColumnHeader>().Select(c => c.Text).ToList();
                Assert.DoesNotContain("Firma", spaltenNamen);
                // A column that was switched on is appended as the last column, and its cells are
                // filled from the customer's e-mail address.
                Assert.Equal("E-Mail", spaltenNamen.Last());
                Assert.Equal("erika.beispiel@example.invalid", host.Column("E-Mail").Last());
                // kept for the user: the next list has it too
                host.Open(MainForm.Actions.ZahlungsErinnerungBear);
                // The next list opens with exactly the same headers, so the choice is kept for the
                // user across lists.
                Assert.Equal(spaltenNamen, host.List.Columns.Cast<ColumnHeader>().Select(c => c.Text));
            }
        }

        [Fact]
        public void CompanyChoice_BuildsTheTreeOfTheCompany_WhoseListsShowItsInvoices()
        {
            using (var host = Anmelden())
            {
                using (Dialoge.MessageBoxes(DialogResult.No))
                {
                    // Switching the company rebuilds the tree; questions raised during the switch
                    // are answered No.
                    host.Get<ComboBox>("CompanySelectionDropDown").SelectedIndex = 1;
                }

                // The tree's root node now carries the second company's name.
                Assert.Equal("Beispiel Versand KG", host.Get<TreeView>("treeView1").Nodes[0].Text);
                // not registered with the service
                Assert.Equal(0, host.Get<int>("ProductActivated"));
                host.Open(MainForm.Actions.ZahlungsErinnerungVor);
                // The second company has a single overdue invoice for reminders.
                Assert.Equal(new[] { "R-1018" }, host.Column("RechnungsNr"));
            }
        }

        [Fact]
        public void Login_RefusesAWrongPassword_AndTakesTheDemoLogin()
        {
            using (var login = new loginForm())
            {
                // Points the dialog at the same SQL server that the test fixture registered.
                Feld<TextBox>(login, "tbServer").Text = Core.getRegKey("sqlServer");
                Feld<ComboBox>(login, "cbMandant").Text = "Muster Handel";
                Feld<TextBox>(login, "tbUser").Text = "admin";
                Feld<TextBox>(login, "tbPasswort").Text = "falsch";
                // Cleared first, so the assertion below shows that a wrong password leaves it
                // false.
                MainForm.CanLogIn = false;
                var meldungen = new List<string>();

                // Collects the text of each message box while answering it with OK.
                using (Dialoge.MessageBoxes(DialogResult.OK, meldungen))
                {
                    Handler(login, "btnLogin_Click");
                }
                // Exactly one message appears, and it reports the wrong credentials.
                Assert.Contains("Benutzername oder Passwort falsch", meldungen.Single());
                Assert.False(MainForm.CanLogIn);

                Feld<TextBox>(login, "tbPasswort").Text = "admin";
                // With the correct password and the demo box ticked, the same handler logs in.
                Feld<CheckBox>(login, "cbDemo").Checked = true;
                Handler(login, "btnLogin_Click");
                Assert.True(MainForm.CanLogIn);
                Assert.True(MainForm.IsDemoLogin);
                // Both demo flags are static, so they are reset here to keep later tests out of
                // demo mode.
                MainForm.IsDemoLogin = false;
                userClass.demoLogin = false;
            }
        }

        [Fact]
        public void DemoLogin_ClosesSendingTrashAndCreditInquiry()
        {
            using (var host = Anmelden())
            {
                // as the login dialog leaves a demo login
                userClass.demoLogin = true;
                MainForm.IsDemoLogin = true;
                using (Dialoge.MessageBoxes(DialogResult.No))
                {
                    // EnableAll re-applies the window's state with the demo flags set; its
                    // questions are answered No.
                    host.Call("EnableAll");
                }

                // In demo mode the title starts with LIGHT and BsId becomes "2".
                Assert.StartsWith("DebitConnect LIGHT", host.Form.Text);
                Assert.Equal("2", MainForm.BsId);
                // The credit inquiry button is off, and the demo column-sort menu item replaces
                // the normal one.
                Assert.False(host.Get<Button>("Auskunftei").Enabled);
                Assert.True(host.Get<ToolStripMenuItem>("spaltensortierung_demo").Available);
                Assert.False(host.Get<ToolStripMenuItem>("spaltensortierung").Available);
                // the company is registered, yet collection cannot be sent nor invoices trashed
                host.Open(MainForm.Actions.InkassoMain);
                // The company counts as registered, yet the send and delete buttons stay disabled.
                Assert.Equal(1, host.Get<int>("ProductActivated"));
                Assert.False(host.Get<Button>("sendbutton").Enabled);
                Assert.False(host.Get<Button>("deletebtn").Enabled);
            }
            // Reset after the window is disposed, because both flags are static.
            MainForm.IsDemoLogin = false;
            userClass.demoLogin = false;
        }

        [Fact]
        public void Closing_AnsweredWithNo_ShowsTheLoginAgain()
        {
            using (var host = Anmelden())
            {
                // Prepares the state in which closing asks the user and then offers the login
                // again.
                MainForm.CanLogIn = false;
                MainForm.DoCloseProgram = true;
                // The close question is answered No, and the login dialog that follows is filled
                // with admin credentials and submitted.
                using (Dialoge.MessageBoxes(DialogResult.No))
                using (new Dialoge(f =>
                {
                    if (!(f is loginForm))
                    {
                        return false;
                    }
                    Feld<TextBox>(f, "tbUser").Text = "admin";
                    Feld<TextBox>(f, "tbPasswort").Text = "admin";
                    Feld<Button>(f, "btnLogin").PerformClick();
                    return true;
                }))
                {
                    host.Call("CloseDebitConnect");
                }

                // The new login succeeds and the program no longer closes.
                Assert.True(MainForm.CanLogIn);
                Assert.False(MainForm.DoCloseProgram);
            }
        }
    }
}
