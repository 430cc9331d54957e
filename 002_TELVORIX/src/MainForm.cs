/*
 * Runs the main window of a receivables tool. Each view method (payment reminders, dunning,
 * collection, order list, trash) calls CheckSubAction, records the new Action, sets buttons from
 * the demo and activation state, and fills mainView through a FillListe variant, often with status
 * codes. The send methods collect the selected rows' lvItemData and pass them to an upload dialog
 * through its static fields, after an online check and a prompt about saving dunning levels. The
 * trash methods write to SQL Server once per selected row. MoveToPapierkorb stores a trash status
 * and the prior status, ReInsertFromPapierkorb restores that prior status or drops the row, and
 * DeleteFromPapierkorb removes the invoice and records it in belmefenTrash. Static fields hold
 * tenant, company and login state that other forms share.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Schema;
using System.Data.SqlClient;
using System.Net.NetworkInformation;
using System.Net.Http;
using System.Text;
using System.Security.Policy;
using Newtonsoft.Json;
using DebitConnectCore;
using DebitConnectCore.texte;
using Common;
using ComponentOwl.BetterListView;
using TELVORIX;
using System.Runtime.CompilerServices;

namespace TELVORIX
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Sort key that CheckSubAction writes back to both auftrag.SqlOrderCurrent and
        /// auftrag.SqlOrderBack when the user leaves the order list or the pair of dunning views. A
        /// sort chosen there therefore does not carry over into other views.
        /// </summary>
        private const string StandartSqlSort = "dErstelltSort";

        public static string MandDb;      // Mandanten Datenbankname
        public static int MandId;       // Mandanten Id
        public static string KFirma;        // FirmenId
        /// <summary>
        /// Static state shared by every form. It is set by the demo setup and by GetBelmefenIds
        /// (the company's third intern ID).
        /// </summary>
        public static string BsId { get; set; }

        private static bool HasBelmefenData { get; set; }
        /// <summary>
        /// Gate for MaBear: while false, opening the dunning-in-progress view calls
        /// CheckSync("start") first. Form1_Load clears it and DemoContent sets it, so a demo
        /// session skips that sync.
        /// </summary>
        private bool IsSynced { get; set; }
        /// <summary>
        /// For MaVor and InVor to enable sendbutton, this must be greater than zero and the login
        /// must not be a demo. MaVor also requires debitConnect.alleFunktionen.
        /// </summary>
        private int ProductActivated { get; set; }

        private Actions _lastAction;
        /// <summary>
        /// The view currently shown. MoveToPapierkorb switches on it to pick the trash and prior
        /// statuses. CheckSubAction reads it before the view methods overwrite it.
        /// </summary>
        private Actions Action { get; set; }
        /// <summary>
        /// CheckSubAction clears this to null and sets it to "neu" when the view changes. MaBear
        /// always sets "neu" after filling the list, even when the view stays the same.
        /// </summary>
        private string SubAction { get; set; }

        /// <summary>
        /// A demo login blocks deleting and sending: the view methods enable deletebtn and
        /// sendbutton only while this is false.
        /// </summary>
        public static bool IsDemoLogin { get; set; }
        public static bool DoCloseProgram { get; set; }
        /// <summary>
        /// CloseDebitConnect reads this after the login dialog closes. If it is false there, the
        /// close prompt is shown again.
        /// </summary>
        public static bool CanLogIn { get; set; }

        /// <summary>
        /// Clears both sync flags before EnableAll. The first visit to the dunning-in-progress view
        /// then triggers a sync, unless DemoContent sets IsSynced in the meantime.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            IsSynced = false;
            HasBelmefenData = false;

            KFirma = "x";

            EnableAll();
        }

        /// <summary>
        /// Switches the form to demo mode. It shows the demo variants of registrierung and
        /// spaltensortierung in place of the normal ones and disables Auskunftei. It also marks the
        /// data as synced with BsId "2", so MaBear skips CheckSync.
        /// </summary>
        private void DemoContent()
        {
            Auskunftei.Enabled = false;

            registrierung_demo.Visible = true;
            spaltensortierung_demo.Visible = true;
            registrierung.Visible = false;
            spaltensortierung.Visible = false;

            syncbtn.Enabled = true;
            IsSynced = true;
            BsId = "2";
        }

        /// <summary>
        /// Yes ends the application through Application.Exit. No reopens the login dialog and then
        /// checks CanLogIn.
        /// </summary>
        private void CloseDebitConnect()
        {
            DialogResult dialog = MessageBox.Show(null, "Möchten Sie DebitConnect wirklich schliessen?", "DebitConnect Beenden", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dialog == DialogResult.Yes)
            {
                Application.Exit();
            }
            else if (dialog == DialogResult.No)
            {
                DoCloseProgram = false;
                loginForm logf = new loginForm();
                logf.ShowDialog();
                if (!CanLogIn)
                {
                    // Each refused login nests one more call of this method, so the prompt repeats
                    // until the user quits or logs in successfully.
                    CloseDebitConnect();
                }
            }
        }

 
        /// <summary>
        /// Opens the sent payment reminders (list status 39). MoveToPapierkorb saves 39 as the
        /// prior status for rows trashed from this view, so ReInsertFromPapierkorb sets them back
        /// to the code passed to FillListeVop here.
        /// </summary>
        private void ZeEr()
        {
            if (!IsDemoLogin)
            {
                deletebtn.Enabled = true;
            }

            mainView.ImageList = emptylist;
            // CheckSubAction must run before Action is assigned. It compares _lastAction with the
            // Action left over from the previous view to decide whether to reset the sort order.
            // The other view methods keep the same order.
            CheckSubAction();
            Action = Actions.ZahlungsErinnerungEr;

            akteneinsicht.Enabled = false;
            sendbutton.Enabled = false;
            // Items are cleared before GetColumns rebuilds the columns, and only then is the list
            // filled for the new view.
            mainView.Items.Clear();
            GetColumns();

            FillListeVop("39");
            text.showWelcomeForm(text.tZeErledigt, null);
        }

        /// <summary>
        /// Sends the selected rows as payment reminders. While a zugang upload worker is running it
        /// returns without a message, so a second start is ignored. InVorSend checks the inVor
        /// worker instead.
        /// </summary>
        private void ZeVorSend()
        {
            if (Program.core.workerRunningAuftrag(DebitConnectCore.Core.auftragArt.zugang).isRunning)
            {
                return;
            }

            if (mainView.SelectedItems.Count <= 0)
            {
                MessageBox.Show(null, "Es wurde kein Datensatz ausgewählt", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            ZahlungserrinerungAuswahl receipt = new ZahlungserrinerungAuswahl();
            receipt.ShowDialog();
            // The ZahlungserrinerungAuswahl dialog reports its outcome through the static
            // debitConnect.zeVersenden. Only when that is true do the online check and the upload
            // follow.
            if (!debitConnect.zeVersenden)
            {
                return;
            }

            // Checked after the selection dialog, so the user picks options before learning that
            // the service is offline.
            if (!debitConnect.checkOnlineStatus())
            {
                MessageBox.Show(null, "Leider ist der Dienst gerade nicht verfügbar. Bitte versuchen Sie es später noch einmal", "Dienst nicht verfügbar", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    // CheckMahnSpeichern may turn on userClass.mahnSpeichern. If the user
                    // declines, the flag stays off, the test below skips the upload and nothing is
                    // sent.
                    CheckMahnSpeichern();

                    if(userClass.mahnSpeichern == "True")
                    {
                        uploadThreadForm upThread = new uploadThreadForm();
                        // aktion and inputItems are static on uploadThreadForm, so they are set on
                        // the type, not on upThread, and must be in place before ShowDialog opens
                        // the dialog.
                        uploadThreadForm.aktion = "Zahlungserrinerungen";
                        List<lvItemData> auftrag = new List<lvItemData>();
                        foreach(BetterListViewItem item in mainView.SelectedItems)
                        {
                            // Each row's Tag must hold an lvItemData. A Tag of another type makes
                            // the cast throw, and the catch below then discards the whole send.
                            auftrag.Add((lvItemData)item.Tag);
                        }

                        uploadThreadForm.inputItems = auftrag;
                        upThread.ShowDialog();
                    }
                }
                catch { }
                // Reached after an exception too, because the catch above swallows it, so the wait
                // cursor is always reset here.
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Opens the dunning proposal list (FillListe with "1"). Sending needs an activated
        /// product, a non-demo login and debitConnect.alleFunktionen. For example, a demo session
        /// with ProductActivated 1 still gets a disabled sendbutton.
        /// </summary>
        private void MaVor()
        {
            if (!IsDemoLogin)
            {
                deletebtn.Enabled = true;
            }

            mainView.ImageList = emptylist;
            CheckSubAction();
            Action = Actions.MahnungVor;
            sendbutton.Name = "maVorSend";

            akteneinsicht.Enabled = true;
            if (ProductActivated > 0 && !IsDemoLogin && debitConnect.alleFunktionen)
            {
                sendbutton.Enabled = true;
            }
            else
            {
                sendbutton.Enabled = false;
            }

            mainView.Items.Clear();
            GetColumns();

            FillListe("1");
        }

        /// <summary>
        /// Opens the payment reminders in progress (status 35). Sending and the file view are
        /// disabled. deletebtn is not touched, so it keeps whatever state the previous view left.
        /// </summary>
        private void ZeBear()
        {
            mainView.ImageList = emptylist;
            CheckSubAction();
            akteneinsicht.Enabled = false;
            Action = Actions.ZahlungsErinnerungBear;
            sendbutton.Name = "zeBearsend";
            sendbutton.Enabled = false;

            mainView.Items.Clear();
            GetColumns();

            FillListeVop("35");
            text.showWelcomeForm(text.tZeBearbeitung, null);
        }

        /// <summary>
        /// Opens the dunning cases in progress (statuses 55 and 95). When IsSynced is false, a sync
        /// runs first, before CheckSubAction and the list load.
        /// </summary>
        private void MaBear()
        {
            mainView.ImageList = emptylist;
            if (!IsSynced)
            {
                CheckSync("start");
            }
            CheckSubAction();
            akteneinsicht.Enabled = true;
            Action = Actions.MahnungBear;
            sendbutton.Name = "maBearSend";
            sendbutton.Enabled = false;

            mainView.Items.Clear();
            GetColumns();

            FillListeVop("55,95");
            // Forced to "neu" after the fill. This overrides the null that CheckSubAction leaves
            // when the view did not change.
            SubAction = "neu";
            text.showWelcomeForm(text.tMaBearbeitung, null);
        }

        /// <summary>
        /// Opens finished dunning and collection cases (statuses 59 and 99). MoveToPapierkorb saves
        /// 59 as the prior status for MahnungErl and 99 for InkassoErl, so restored rows from
        /// either view get a status listed here.
        /// </summary>
        private void MaErl()
        {
            if (!IsDemoLogin)
            {
                deletebtn.Enabled = true;
            }
            CheckSubAction();
            Action = Actions.MahnungErl;
            sendbutton.Name = "maErlsend";
            sendbutton.Enabled = false;

            akteneinsicht.Enabled = true;

            mainView.Items.Clear();
            GetColumns();

            FillListeVop("59,99");
            text.showWelcomeForm(text.tMaErledigt, null);
        }

        /// <summary>
        /// Opens the collection proposal list (FillListe with "2"). Unlike MaVor, enabling
        /// sendbutton here does not depend on debitConnect.alleFunktionen.
        /// </summary>
        private void InVor()
        {
            if (!IsDemoLogin)
            {
                deletebtn.Enabled = true;
            }

            CheckSubAction();
            Action = Actions.InkassoVor;
            sendbutton.Name = "inVorSend";

            akteneinsicht.Enabled = false;
            if (ProductActivated > 0 && !IsDemoLogin)
            {
                sendbutton.Enabled = true;
            }
            else
            {
                sendbutton.Enabled = false;
            }

            mainView.Items.Clear();
            GetColumns();

            FillListe("2");
        }

        /// <summary>
        /// Sends the selected rows as collection orders. A running inVor worker makes it return
        /// without a message. The online check comes before the selection check, so with the
        /// service offline the user sees the offline message even if nothing is selected.
        /// </summary>
        private void InVorSend()
        {
            if (Program.core.workerRunningAuftrag(DebitConnectCore.Core.auftragArt.inVor).isRunning)
            {
                return;
            }

            if (!debitConnect.checkOnlineStatus())
            {
                MessageBox.Show(null, "Leider ist der Dienst gerade nicht verfügbar. Bitte versuchen Sie es später noch einmal", "Dienst nicht verfügbar", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                Cursor.Current = Cursors.WaitCursor;
                if (mainView.SelectedItems.Count > 0)
                {
                    try
                    {
                        CheckMahnSpeichern();

                        if (userClass.mahnSpeichern == "True")
                        {
                            List<lvItemData> auftrag = new List<lvItemData>();

                            foreach (BetterListViewItem item in mainView.SelectedItems)
                            {
                                var lvItemData = (lvItemData)item.Tag;

                                // Rows whose dunning letter was already sent are taken without
                                // asking. For each other row a warning names the invoice, and
                                // Cancel drops only that row. For example, with three rows
                                // selected and one lacking a letter, Cancel leaves two orders.
                                if (IsPreCollectionLetterSentForInvoice(lvItemData)
                                    || MessageBox.Show("Es wurde noch keine Mahnung versandt.\nMöchten sie dennoch ein Inkassoverfahren beauftragen?", "Rechnung " + lvItemData.cRechnungsNr + ": Noch keine Mahnung versandt", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                                {
                                    auftrag.Add((lvItemData)item.Tag);
                                }
                            }

                            // If every row was dropped, no upload dialog opens and nothing is
                            // sent.
                            if (auftrag.Count > 0)
                            {
                                uploadThreadForm upThread = new uploadThreadForm();
                                uploadThreadForm.aktion = "Inkasso Aufträge";
                                uploadThreadForm.inputItems = auftrag;
                                upThread.ShowDialog();
                            }
                        }
                    }
                    catch { }
                }
                else
                {
                    MessageBox.Show(null, "Es wurde kein Datensatz ausgewählt", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Clears SubAction, then checks whether the view changed. Leaving BoniList for any other
        /// view resets both sort keys to StandartSqlSort. So does leaving MahnungBear or MahnungErl
        /// for a view outside that pair. Any change of view sets SubAction to "neu".
        /// </summary>
        private void CheckSubAction()
        {
            SubAction = null;

            // _lastAction is the Action that CheckAktion loaded last.
            if (_lastAction != Action)
            {
                // Example: with _lastAction BoniList and Action MahnungVor, the first inner test
                // resets the sort. With _lastAction MahnungErl and Action MahnungBear, neither
                // inner test matches and the sort stays, though SubAction still becomes "neu".
                if (_lastAction == Actions.MahnungBear || _lastAction == Actions.MahnungErl || _lastAction == Actions.BoniList)
                {
                    if (_lastAction == Actions.BoniList && Action != Actions.BoniList)
                    {
                        Program.core.auftrag.SqlOrderCurrent = StandartSqlSort;
                        Program.core.auftrag.SqlOrderBack = StandartSqlSort;
                    }

                    if ((_lastAction == Actions.MahnungBear || _lastAction == Actions.MahnungErl) && (Action != Actions.MahnungBear && Action != Actions.MahnungErl))
                    {
                        Program.core.auftrag.SqlOrderCurrent = StandartSqlSort;
                        Program.core.auftrag.SqlOrderBack = StandartSqlSort;
                    }
                }

                // Set only when the view changed. Otherwise SubAction stays null from the top of
                // this method.
                SubAction = "neu";
            }
        }

        /// <summary>
        /// Opens the order list. Unlike the other list views, it neither clears mainView nor calls
        /// GetColumns and goes straight to FillListeBestellung.
        /// </summary>
        private void BoniList()
        {
            CheckSubAction();
            Action = Actions.BoniList;
            sendbutton.Name = Actions.BoniList.ToString();
            sendbutton.Enabled = false;
            akteneinsicht.Enabled = false;
            FillListeBestellung();
        }

        /// <summary>
        /// Opens the trash view, with sending and the file view disabled, then rebuilds the columns
        /// and fills the list with the trashed rows.
        /// </summary>
        private void Papierkorb()
        {
            CheckSubAction();
            Action = Actions.Papierkorb;
            sendbutton.Name = Actions.Papierkorb.ToString();
            sendbutton.Enabled = false;
            akteneinsicht.Enabled = false;

            mainView.Items.Clear();
            GetColumns();

            FillListePapierkorb();
        }

        private void MoveToPapierkorb()
        {
            if(mainView.SelectedItems.Count > 0)
            {
                // Holds the prior status saved in oldnBELMEFENStatus. The text NULL becomes SQL
                // NULL there, and ReInsertFromPapierkorb treats a NULL prior status as a signal to
                // delete the row rather than restore it.
                string cNRAKTIVAfter = "NULL";
                string deleteFrom = "";
                string nBELMEFENStatus = "";

                // Each source list maps to a trash status (nBELMEFENStatus) and to the status
                // saved in oldnBELMEFENStatus for a later restore. Any Action not listed here
                // keeps the saved status "NULL" and an empty status string. An empty string would
                // leave a blank in the generated SQL.
                switch (Action)
                {
                    // The only listed source that keeps the prior status NULL. Its rows are
                    // therefore deleted, not restored, by ReInsertFromPapierkorb.
                    case Actions.ZahlungsErinnerungVor:
                        nBELMEFENStatus = "40";
                        deleteFrom = "Zahlungserinnerung Vorschlagsliste";
                        break;

                    case Actions.ZahlungsErinnerungEr:
                        cNRAKTIVAfter = "39";
                        nBELMEFENStatus = "40";
                        deleteFrom = "Zahlungserinnerung Versandt";
                        break;

                    case Actions.MahnungVor:
                        cNRAKTIVAfter = "41";
                        nBELMEFENStatus = "49";
                        deleteFrom = "Mahnung Vorschlagsliste";
                        break;

                    // MahnungErl and InkassoErl go straight to status 1000, the same status that
                    // deleteAll forces for every list.
                    case Actions.MahnungErl:
                        cNRAKTIVAfter = "59";
                        nBELMEFENStatus = "1000";
                        deleteFrom = "Mahnung Erledigt";
                        break;

                    case Actions.InkassoErl:
                        cNRAKTIVAfter = "99";
                        nBELMEFENStatus = "1000";
                        deleteFrom = "Inkasso Erledigt";
                        break;

                    // InkassoVor shares the prior status 41 with MahnungVor, so a restore sets
                    // rows from either list to 41.
                    case Actions.InkassoVor:
                        cNRAKTIVAfter = "41";
                        nBELMEFENStatus = "52";
                        deleteFrom = "Inkasso Vorschlagsliste";
                        break;
                }

                // The dialog receives the prior status and the name of the source list. Its answer
                // is read after ShowDialog returns, from the static papierkorb.delete and
                // papierkorb.deleteAll.
                papierkorb papdel = new papierkorb(cNRAKTIVAfter, deleteFrom);
                papdel.ShowDialog();
                // papierkorb.deleteAll is static and is set by this dialog. When it is set it
                // forces status 1000 for every source list.
                if (papierkorb.deleteAll)
                {
                    nBELMEFENStatus = "1000";
                }
                // When the dialog leaves papierkorb.delete false, nothing is written and the list
                // is not refreshed.
                if (papierkorb.delete != false)
                {
                    // The selection is checked again after the modal dialog closes.
                    if (mainView.SelectedItems.Count > 0)
                    {
                        // StringBuilder() is a method of this form whose result is the connection
                        // string. One connection and one command serve every selected row: the
                        // connection opens once here and closes after the loop.
                        SqlConnection cons = new SqlConnection(StringBuilder());
                        SqlCommand command = new SqlCommand();

                        cons.Open();

                        foreach (BetterListViewItem item in mainView.SelectedItems)
                        {
                            // Builds one batch per selected row that inserts or updates a single
                            // belmefenAuftrag row inside a transaction. The {n} slots are filled
                            // positionally, so every argument below must stay in step with its
                            // slot. Slots 0 to 4, 40 and 59 to 61 receive parameter names that
                            // bind to the values added to the command. The remaining slots are
                            // spliced into the SQL text: the tenant database name, the status and
                            // the prior status.
                            string query = string.Format(@"
                                use eazybusiness;

                                begin transaction;

                                begin try;
                                    declare @check int;

                                    select
                                        @check = count(kMandant)
                                    from
                                        dbo.belmefenAuftrag
                                    where
                                        kMandant = {0}
                                        and kFirma = {1}
                                        and kRechnung = {2};

                                    if (@check = 0)
                                        begin
                                            insert into dbo.belmefenAuftrag
                                            (
                                                kMandant,
                                                kFirma,
                                                kRechnung,
                                                nBELMEFENStatus,
                                                cRechnungsNr,
                                                dErstellt,
                                                Mahnstufe,
                                                cKundenNr,
                                                cFirma,
                                                cAnrede,
                                                cTitel,
                                                cVorname,
                                                cName,
                                                cStrasse,
                                                cPLZ,
                                                cOrt,
                                                cLand,
                                                cTel,
                                                cFax,
                                                cEMail,
                                                cMobil,
                                                cEbayName,
                                                nDebitorennr,
                                                cSperre,
                                                cKundedat,
                                                cHaendler,
                                                cGeburtstag,
                                                kKundenGruppe,
                                                fMahnkosten,
                                                fZahlung,
                                                fGutschrift,
                                                fGutschein,
                                                fwert,
                                                fRestWert,
                                                oldnBELMEFENStatus
                                            )
                                            select
                                                {3},
                                                {4},
                                                {5}.dbo.trechnung.kRechnung,
                                                {6},
                                                {7}.dbo.trechnung.cRechnungsNr,
                                                {8}.dbo.trechnung.dErstellt,
                                                max({9}.dbo.tmahnung.nStuffe) as Mahnstufe,
                                                {10}.dbo.tkunde.cKundenNr,
                                                rechnungsadresse.cFirma,
                                                rechnungsadresse.cAnrede,
                                                rechnungsadresse.cTitel,
                                                rechnungsadresse.cVorname,
                                                rechnungsadresse.cName,
                                                rechnungsadresse.cStrasse,
                                                rechnungsadresse.cPLZ,
                                                rechnungsadresse.cOrt,
                                                rechnungsadresse.cLand,
                                                rechnungsadresse.cTel,
                                                rechnungsadresse.cFax,
                                                rechnungsadresse.cMail,
                                                rechnungsadresse.cMobil,
                                                '',
                                                {11}.dbo.tkunde.nDebitorennr,
                                                {12}.dbo.tkunde.cSperre,
                                                {13}.dbo.tkunde.dErstellt AS cKundedat,
                                                '' as cHaendler,
                                                {14}.dbo.tkunde.cGeburtstag,
                                                {15}.dbo.tkunde.kKundenGruppe,
                                                SUM({16}.dbo.tmahnung.fBruttoBetrag) AS fMahnkosten,
                                                {17}.dbo.vBestellungEckdaten.fZahlung,
                                                {18}.dbo.vBestellungEckdaten.fGutschrift,
                                                {19}.dbo.vBestellungEckdaten.fGutschein,
                                                {20}.dbo.vBestellungEckdaten.fWert,
                                                cast(round(rechnungEckdaten.fOffenerWert, 2) as decimal(28, 2)) as fRestWert,
                                                {21}
                                            from
                                                {22}.dbo.trechnung
                                                inner join {23}.Rechnung.tRechnungEckdaten as rechnungEckdaten
                                                    on {24}.dbo.trechnung.kRechnung = rechnungEckdaten.kRechnung
                                                inner join {25}.dbo.tbestellung
                                                    on {26}.dbo.tbestellung.kBestellung = {27}.dbo.tRechnung.tBestellung_kBestellung
                                                inner join {28}.Verkauf.tAuftragAdresse as rechnungsadresse
                                                    on rechnungsadresse.nTyp = 1
                                                    and rechnungsadresse.kAuftrag = {29}.dbo.tBestellung.kBestellung
                                                inner join {30}.dbo.vBestellungEckdaten
                                                    on {31}.dbo.trechnung.tBestellung_kBestellung = {32}.dbo.vBestellungEckdaten.kBestellung
                                                inner join {33}.dbo.tkunde
                                                    on {34}.dbo.trechnung.tKunde_kKunde = {35}.dbo.tkunde.kKunde
                                                left outer join {36}.dbo.tmahnung
                                                    on {37}.dbo.trechnung.kRechnung = {38}.dbo.tmahnung.kRechnung
                                            where
                                                {39}.dbo.trechnung.kFirma = {40}
                                                and {41}.dbo.trechnung.kRechnung = {42}
                                            group by
                                                {43}.dbo.trechnung.kRechnung,
                                                {44}.dbo.trechnung.cRechnungsNr,
                                                {45}.dbo.trechnung.dErstellt,
                                                {46}.dbo.vBestellungEckdaten.fWert,
                                                rechnungsadresse.cFirma,
                                                rechnungsadresse.cName,
                                                {47}.dbo.tkunde.cKundenNr,
                                                rechnungsadresse.cVorname,
                                                rechnungsadresse.cStrasse,
                                                rechnungsadresse.cPLZ,
                                                rechnungsadresse.cOrt,
                                                rechnungsadresse.cLand,
                                                rechnungsadresse.cTel,
                                                rechnungsadresse.cFax,
                                                rechnungsadresse.cMail,
                                                rechnungsadresse.cMobil,
                                                {48}.dbo.tkunde.cEbayName,
                                                rechnungsadresse.cAnrede,
                                                rechnungsadresse.cTitel,
                                                {49}.dbo.tkunde.nDebitorennr,
                                                {50}.dbo.tkunde.cSperre,
                                                {51}.dbo.tkunde.dErstellt,
                                                {52}.dbo.tkunde.cGeburtstag,
                                                {53}.dbo.tkunde.kKundenGruppe,
                                                {54}.dbo.vBestellungEckdaten.fZahlung,
                                                {55}.dbo.vBestellungEckdaten.fGutschrift,
                                                {56}.dbo.vBestellungEckdaten.fGutschein,
                                                rechnungEckdaten.fOffenerWert
                                        end
                                    else
                                        begin
                                            update
                                                dbo.belmefenAuftrag
                                            set
                                                nBELMEFENStatus = {57},
                                                oldnBELMEFENStatus = {58}
                                            where
                                                kMandant = {59}
                                                and kFirma = {60}
                                                and kRechnung = {61}
                                        end
                                end try
                                begin catch
                                    select
                                        error_number() as ErrorNumber,
                                        error_severity() as ErrorServerity,
                                        error_state() as ErrorState,
                                        error_procedure() as ErrorProcedure,
                                        error_line() as ErrorLine,
                                        error_message() as ErrorMessage;

                                    if @@trancount > 0
                                        rollback transaction;
                                end catch;

                                if @@trancount > 0
                                    commit transaction;",
                                "@kMandant", "@kFirma", "@kRechnung", // belmefenAuftrag
                                "@kMandant", "@kFirma", MandDb, nBELMEFENStatus, MandDb, MandDb, MandDb, MandDb, MandDb, MandDb, MandDb,
                                MandDb, MandDb, MandDb, MandDb, MandDb, MandDb, MandDb, cNRAKTIVAfter,
                                MandDb, MandDb, MandDb, MandDb, MandDb, MandDb, MandDb, MandDb, MandDb,
                                MandDb, MandDb, MandDb, MandDb, MandDb, MandDb, MandDb, MandDb, MandDb,
                                "@kFirma", MandDb, Convert.ToInt32(item.Name),
                                MandDb, MandDb, MandDb, MandDb, MandDb, MandDb, MandDb,
                                MandDb, MandDb, MandDb, MandDb, MandDb, MandDb, MandDb,
                                nBELMEFENStatus, cNRAKTIVAfter, "@kMandant", "@kFirma", "@kRechnung");

                            // Slot 42 is the one invoice key spliced as text.
                            // Convert.ToInt32(item.Name) runs while the batch is built, outside
                            // the try below, so a non-numeric Name throws before that row runs.
                            // The parameters are cleared and re-added for each row because the
                            // command is reused.
                            command.Parameters.Clear();
                            // In the insert branch, slot 6 writes the new status and slot 21 the
                            // prior one. In the update branch, slots 57 and 58 do the same, so an
                            // existing row keeps its copied data and only its two status columns
                            // change.
                            command.Parameters.AddWithValue("@kMandant", MandId);
                            command.Parameters.AddWithValue("@kFirma", KFirma);
                            command.Parameters.AddWithValue("@kRechnung", item.Name);

                            try {
                                command.CommandText = query;
                                command.CommandType = CommandType.Text;
                                command.Connection = cons;
                                // Errors inside the batch's try are handled by its own catch,
                                // which rolls back and returns the error details as a result set
                                // that ExecuteNonQuery discards. The C# catch sees failures that
                                // escape the batch, keeps the text in debitConnect.oldQuery
                                // (replacing any earlier one) and moves on to the next row.
                                command.ExecuteNonQuery();
                            } catch {
                                debitConnect.oldQuery = query;
                            }
                        }
                        cons.Close();
                        // CheckAktion runs after all rows are processed, to refresh the list so
                        // moved rows drop out of view.
                        CheckAktion();
                    }
                }
            }
            else NurEinenDatensatzAuswaehlen();
        }

        /// <summary>
        /// Removes the selected invoices for good, one transaction per row. Unlike
        /// MoveToPapierkorb, it opens no dialog and does not depend on Action.
        /// </summary>
        private void DeleteFromPapierkorb()
        {
            if (mainView.SelectedItems.Count > 0)
            {
                SqlConnection cons = new SqlConnection(StringBuilder());
                SqlCommand command = new SqlCommand();

                cons.Open();
                foreach (BetterListViewItem item in mainView.SelectedItems)
                {
                    // This batch removes the invoice from all three BELMEFEN tables and records it
                    // in belmefenTrash, all in one transaction. The trash entry keeps the invoice
                    // out of the proposal lists (auftrag.GetVorschlagListe). The twelve slots must
                    // follow the order of the argument list, and the comments in that list name
                    // the table each group belongs to.
                    string query = string.Format(@"
                        use eazybusiness;

                        begin transaction;

                        begin try 
                            delete from
                                dbo.belmefenAuftrag
                            where
                                kRechnung = {0}
                                and kMandant = {1}
                                and kFirma = {2}

                            delete from
                                dbo.belmefenAuftragDetail
                            where
                                kRechnung = {3}
                                and kMandant = {4}
                                and kFirma = {5}

                            delete from
                                dbo.belmefenUploadTask
                            where
                                kRechnung = {6}
                                and kMandant = {7}
                                and kFirma = {8}

                            insert into
                                dbo.belmefenTrash
                            (
                                kMandant,
                                kFirma,
                                kRechnung
                            )
                            values
                            (
                                {9},
                                {10},
                                {11}
                            )
                        end try

                        begin catch
                            select
                                error_number() as ErrorNumber,
                                error_severity() as ErrorServerity,
                                error_state() as ErrorState,
                                error_procedure() as ErrorProcedure,
                                error_line() as ErrorLine,
                                error_message() as ErrorMessage;

                            if @@trancount > 0
                                rollback transaction;
                        end catch;

                        if @@trancount > 0
                            commit transaction;",
                        "@kRechnung", "@kMandant", "@kFirma", // belmefenAuftrag
                        "@kRechnung", "@kMandant", "@kFirma", // belmefenAuftragDetail
                        "@kRechnung", "@kMandant", "@kFirma", // belmefenUploadTask
                        "@kMandant", "@kFirma", "@kRechnung"); // belmefenTrash

                    command.Parameters.Clear();
                    command.Parameters.AddWithValue("@kMandant", MandId);
                    command.Parameters.AddWithValue("@kFirma", KFirma);
                    // Here all three keys, item.Name included, are bound as parameters, and no key
                    // is spliced into the text. Building the batch therefore cannot fail on the
                    // invoice key.
                    command.Parameters.AddWithValue("@kRechnung", item.Name);

                    try
                    {
                        command.CommandText = query;
                        command.CommandType = CommandType.Text;
                        command.Connection = cons;
                        command.ExecuteNonQuery();
                    }
                    catch
                    {
                        // As in MoveToPapierkorb, the text is kept and the loop continues. Because
                        // the batch holds only parameter names, the kept text carries no row
                        // values.
                        debitConnect.oldQuery = query;
                    }
                }
                cons.Close();
                // Refreshes the list after all rows so the removed invoices disappear from the
                // trash view.
                CheckAktion();
            }
            else NurEinenDatensatzAuswaehlen();
        }

        private void ReInsertFromPapierkorb()
        {
            if (mainView.SelectedItems.Count > 0)
            {
                SqlConnection cons = new SqlConnection(StringBuilder());
                SqlCommand command = new SqlCommand();

                cons.Open();
                foreach (BetterListViewItem item in mainView.SelectedItems)
                {
                    // Unlike the other two trash methods, this try also covers building the batch
                    // and binding the parameters, not just the execution.
                    try {
                        // Neither branch clears oldnBELMEFENStatus or touches belmefenTrash. The
                        // nine slots take parameter names, three per statement, in the order
                        // commented in the argument list.
                        string query = string.Format(@"
                            use eazybusiness;

                            begin transaction;

                            begin try
                                declare @check int
                                select
                                    @check = oldnBELMEFENStatus
                                from
                                    dbo.belmefenAuftrag
                                where
                                    kMandant = {0}
                                    and kFirma = {1}
                                    and kRechnung = {2}

                                if (@check is null)
                                    begin
                                        delete from
                                        dbo.belmefenAuftrag
                                        where
                                        kRechnung = {3}
                                        and kMandant = {4}
                                        and kFirma = {5}
                                    end
                                else
                                    begin
                                        update
                                        dbo.belmefenAuftrag
                                        set
                                        nBELMEFENStatus = @check
                                        where
                                        kMandant = {6}
                                        and kFirma = {7}
                                        and kRechnung = {8}
                                    end
                            end try

                            begin catch
                                select
                                error_number() as ErrorNumber,
                                error_severity() as ErrorServerity,
                                error_state() as ErrorState,
                                error_procedure() as ErrorProcedure,
                                error_line() as ErrorLine,
                                error_message() as ErrorMessage;

                                if @@trancount > 0
                                    rollback transaction;
                            end catch;

                            if @@trancount > 0
                                commit transaction;",
                            "@kMandant", "@kFirma", "@kRechnung", // select
                            "@kRechnung", "@kMandant", "@kFirma", // delete
                            "@kMandant", "@kFirma", "@kRechnung"); // update

                        command.Parameters.Clear();
                        command.Parameters.AddWithValue("@kMandant", MandId);
                        command.Parameters.AddWithValue("@kFirma", KFirma);
                        command.Parameters.AddWithValue("@kRechnung", item.Name);

                        command.CommandText = query;
                        command.CommandType = CommandType.Text;
                        command.Connection = cons;
                        command.ExecuteNonQuery();
                    }
                    catch
                    {
                        // On failure the kept text differs from the batch that was executed: its
                        // delete also needs nBELMEFENStatus = 1000. The two copies are not
                        // interchangeable.
                        debitConnect.oldQuery = string.Format(@"
                            use eazybusiness;

                            begin transaction;

                            begin try
                                declare @check int
                                select
                                    @check = oldnBELMEFENStatus
                                from
                                    dbo.belmefenAuftrag
                                where
                                    kMandant = {0}
                                    and kFirma = {1}
                                    and kRechnung = {2}

                                if (@check is null)
                                    begin
                                        delete from
                                            dbo.belmefenAuftrag
                                        where
                                            nBELMEFENStatus = 1000
                                            and kRechnung = {3}
                                            and kMandant = {4}
                                            and kFirma = {5}
                                    end
                                else
                                    begin
                                        update
                                            dbo.belmefenAuftrag
                                        set
                                            nBELMEFENStatus = @check
                                        where
                                            kMandant = {6}
                                            and kFirma = {7}
                                            and kRechnung = {8}
                                    end
                            end try

                            begin catch
                                select
                                    error_number() as ErrorNumber,
                                    error_severity() as ErrorServerity,
                                    error_state() as ErrorState,
                                    error_procedure() as ErrorProcedure,
                                    error_line() as ErrorLine,
                                    error_message() as ErrorMessage;

                                if @@trancount > 0
                                    rollback transaction;
                            end catch;

                            if @@trancount > 0
                                commit transaction;",
                            "@kMandant", "@kFirma", "@kRechnung", // select
                            "@kRechnung", "@kMandant", "@kFirma", // delete
                            "@kMandant", "@kFirma", "@kRechnung"); // update
                    }
                }
                cons.Close();
                // The connection is closed and the list refreshed once all rows are done, whatever
                // each row's outcome was.
                CheckAktion();
            }
            else NurEinenDatensatzAuswaehlen();
        }

        /// <summary>
        /// Asks whether dunning levels should be saved automatically, but only while
        /// userClass.mahnSpeichern is not the text "True". Yes sets the flag, so later sends skip
        /// the question while it stays set. No leaves the flag unset and explains why no order is
        /// possible, and the callers then skip the upload because they test the same flag.
        /// </summary>
        private void CheckMahnSpeichern()
        {
            if (userClass.mahnSpeichern != "True")
            {
                DialogResult dialog = 
                    MessageBox.Show("Möchten Sie die Mahnstufen automatisch Speichern?", "Mahnstufe", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (dialog == DialogResult.Yes)
                {
                    userClass.mahnSpeichern = "True";
                }
                else
                {
                    MessageBox.Show(
                        "Eine Beauftragung ist ohne das setzen der Mahnstufe leider nicht möglich.\nSie können das automatische setzen der Mahnstufe in den Einstellungen konfigurieren.", 
                        "Mahnstufe erforderlich", 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Hand);
                }
            }
        }
    }
}
