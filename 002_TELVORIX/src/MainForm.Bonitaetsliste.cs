/*
 * Builds and fills the credit-check list of open orders, and sends dunning letters for the
 * selected invoices. MaVorSend checks each selected invoice's status with
 * IsInvoicesVopStatusGreaterOrEqualValue, asks for confirmation where no payment reminder has gone
 * out yet, and hands the accepted rows to uploadThreadForm. sendbutton_Click picks one of several
 * send actions from the button's current Name and then refreshes the action and queue state.
 * FillListeBestellung queries unpaid orders, fills mainView, sums the amounts and colours each row
 * from the score log. It and ReturnCachedData both add entries to the shared _auskuenfte
 * dictionary, keyed by order id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using ComponentOwl.BetterListView;
using DebitConnectCore;
using Newtonsoft.Json;

namespace TELVORIX
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Runs only when no sendVorgang worker is running and the service reports itself online.
        /// If a worker is running, the method returns without any message. The collected rows reach
        /// the upload dialog through its static fields, not through its constructor.
        /// </summary>
        private void MaVorSend()
        {
            if (!Program.core.workerRunningAuftrag(DebitConnectCore.Core.auftragArt.sendVorgang).isRunning)
            {
                if (debitConnect.checkOnlineStatus())
                {
                    // The wait cursor is reset after the try block, so it is restored even when
                    // the block catches an exception. The offline branch below never sets it.
                    Cursor.Current = Cursors.WaitCursor;

                    if (mainView.SelectedItems.Count > 0)
                    {
                        try
                        {
                            CheckMahnSpeichern();
                            // The setting is compared as the exact string "True" after
                            // CheckMahnSpeichern runs. Any other value ends the action without a
                            // message.
                            if (DebitConnectCore.userClass.mahnSpeichern == "True")
                            {
                                var datensatz = new List<lvItemData>();

                                foreach (var item in mainView.SelectedItems)
                                {
                                    var itemData = (lvItemData)item.Tag;

                                    // The dialog appears only when the invoice status is below the
                                    // reminder threshold, because the || short-circuits. OK adds
                                    // the row and Cancel skips only this invoice, so a mixed
                                    // selection can still send the rest. Each status check opens
                                    // its own database connection.
                                    if (IsReminderSentForInvoice(itemData) ||
                                        MessageBox.Show("Es wurde noch keine Zahlungserinnerung versandt.\nMöchten sie dennoch eine Mahnung versenden?", "Rechnung " + itemData.cRechnungsNr + ": Noch keine Zahlungserinnerung versandt",
                                            MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                                    {
                                        datensatz.Add(itemData);
                                    }
                                }

                                // If every row was declined, no upload dialog is shown.
                                if (datensatz.Count > 0)
                                {
                                    uploadThreadForm f = new uploadThreadForm();
                                    // aktion and inputItems are static, so they must be set before
                                    // ShowDialog for the dialog to read this batch.
                                    uploadThreadForm.aktion = "Mahnungen";
                                    uploadThreadForm.inputItems = datensatz;
                                    f.ShowDialog();
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    else
                    {
                        MessageBox.Show("Es wurde kein Datensatz angewählt.");
                    }

                    Cursor.Current = Cursors.Default;
                }
                else
                {
                    MessageBox.Show(null, "Leider ist der Dienst gerade nicht verfügbar. Bitte versuchen Sie es später noch einmal", "Dienst nicht verfügbar", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
        }

        /// <summary>
        /// A reminder counts as sent once the stored status has reached ZahlungserrinerungVersendet
        /// or any higher value.
        /// </summary>
        private bool IsReminderSentForInvoice(lvItemData itemData)
        {
            return IsInvoicesVopStatusGreaterOrEqualValue(itemData.kRechnung, VopStatus.ZahlungserrinerungVersendet);
        }

        /// <summary>
        /// Same comparison as above, with MahnungenErledigt as the threshold.
        /// </summary>
        private bool IsPreCollectionLetterSentForInvoice(lvItemData itemData)
        {
            return IsInvoicesVopStatusGreaterOrEqualValue(itemData.kRechnung, VopStatus.MahnungenErledigt);
        }

        /// <summary>
        /// Reads nVOPStatus for one invoice within the current mandant and firm and compares it
        /// with the enum's integer value. For example, with a threshold enum value of 4, a stored
        /// status of 5 or 4 returns true and a stored 3 returns false. When there is no row the
        /// result stays false. When there are several rows, the last one read decides.
        /// </summary>
        private bool IsInvoicesVopStatusGreaterOrEqualValue(string kRechnung, VopStatus value)
        {
            bool result = false;

            string sql = $@"
                select
                    nVOPStatus
                from
                    eazybusiness.dbo.vopAuftrag
                where
                    kMandant = @kMandant
                    and kFirma = @kFirma
                    and kRechnung = @kRechnung";

            // StringBuilder() is this form's own method, and its string result is the connection
            // string. The using block disposes the connection even if the query throws, and the
            // exception then reaches the caller.
            using (SqlConnection conn = new SqlConnection(StringBuilder()))
            {
                SqlCommand cmd = new SqlCommand
                {
                    CommandText = sql,
                    CommandType = CommandType.Text,
                    Connection = conn
                };
                cmd.Parameters.AddWithValue("@kMandant", MandId);
                // A null firm or invoice id is sent as DBNull. An equality test against NULL
                // matches no row, so the method then returns false.
                cmd.Parameters.AddWithValue("@kFirma", (object)KFirma ?? DBNull.Value);
                cmd.Parameters.AddWithValue("@kRechnung", (object)kRechnung ?? DBNull.Value);
                conn.Open();
                using (SqlDataReader r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        // Column 0 is nVOPStatus, read as an int. Every row overwrites result, so
                        // only the last row's comparison survives.
                        int vopStatus = r.GetInt32(0);
                        result = vopStatus >= (int)value;
                    }
                }
            }

            return result;
        }
        /// <summary>
        /// Passes the flag through unchanged. The send handler below always passes false.
        /// </summary>
        private void CheckWarteschlange(bool button)
        {
            Program.core.export.checkWarteschlange(button);
        }
        /// <summary>
        /// One button serves four send actions, and its Name picks the one to run. An unrecognised
        /// name runs no action, but the refresh calls below still execute.
        /// </summary>
        private void sendbutton_Click(object sender, EventArgs e)
        {
            switch (sendbutton.Name)
            {
                case "rgDruckSend":
                    RgDruckSend();
                    break;
                case "zeVorSend":
                    ZeVorSend();
                    break;
                case "maVorSend":
                    MaVorSend();
                    break;
                case "inVorSend":
                    InVorSend();
                    break;
            }
            // Runs after every click, whichever branch ran, so the action state and the queue are
            // re-checked even when the action did nothing.
            CheckAktion();
            CheckWarteschlange(false);
        }
        /// <summary>
        /// Rebuilds the credit-check list. Columns are recreated only when the call comes from the
        /// tree view, and the sort map, query, rows, totals and score colouring follow. Errors
        /// inside the query are written to the log book. Errors outside it, such as while building
        /// columns, are caught and leave the list as it was.
        /// </summary>
        private void FillListeBestellung()
        {
            // The dictionary is replaced on every fill. The row loop below and ReturnCachedData
            // then add to it, keyed by kBestellung.
            _auskuenfte = null;

            try
            {
                SubAction = "neu";
                _auskuenfte = new Dictionary<string, velvenex_auskunftClass>();
                mainView.ImageList = emptylist;

                // Only a call from the tree view clears the view and recreates the columns.
                // Otherwise the existing columns and their widths are kept.
                if (_comeFromTreeView)
                {
                    mainView.Clear();
                    // The header Text values match the colName values in _sqlOrder below and
                    // appear in the same order as the sub-items added per row.
                    mainView.Columns.Add(new BetterListViewColumnHeader { Name = "test", Text = @"BestellNummer", MinimumWidth = 100, MaximumWidth = 300 });
                    mainView.Columns.Add(new BetterListViewColumnHeader { Name = "test", Text = @"Betrag", MinimumWidth = 60, MaximumWidth = 300 });
                    mainView.Columns.Add(new BetterListViewColumnHeader { Name = "test", Text = @"Datum", MinimumWidth = 100, MaximumWidth = 300 });
                    mainView.Columns.Add(new BetterListViewColumnHeader { Name = "test", Text = @"Firma", MinimumWidth = 100, MaximumWidth = 300 });
                    mainView.Columns.Add(new BetterListViewColumnHeader { Name = "test", Text = @"Vorname", MinimumWidth = 100, MaximumWidth = 300 });
                    mainView.Columns.Add(new BetterListViewColumnHeader { Name = "test", Text = @"Nachname", MinimumWidth = 100, MaximumWidth = 300 });
                    mainView.Columns.Add(new BetterListViewColumnHeader { Name = "test", Text = @"Strasse", MinimumWidth = 100, MaximumWidth = 300 });
                    mainView.Columns.Add(new BetterListViewColumnHeader { Name = "test", Text = @"PLZ", MinimumWidth = 60, MaximumWidth = 300 });
                    mainView.Columns.Add(new BetterListViewColumnHeader { Name = "test", Text = @"Ort", MinimumWidth = 100, MaximumWidth = 300 });
                    mainView.Columns.Add(new BetterListViewColumnHeader { Name = "test", Text = @"Land", MinimumWidth = 100, MaximumWidth = 300 });
                    mainView.Columns.Add(new BetterListViewColumnHeader { Name = "test", Text = @"Sperre", MinimumWidth = 40, MaximumWidth = 300 });
                    mainView.Columns.Add(new BetterListViewColumnHeader { Name = "test", Text = @"Warte auf Ergebnis", MinimumWidth = 40, MaximumWidth = 300 });
                    mainView.Columns.Add(new BetterListViewColumnHeader { Name = "test", Text = @"Score", MinimumWidth = 60, MaximumWidth = 300 });
                    mainView.Columns.Add(new BetterListViewColumnHeader { Name = "test", Text = @"Zahlungsart", MinimumWidth = 60, MaximumWidth = 300 });
                    mainView.Columns.Add(new BetterListViewColumnHeader { Name = "test", Text = @"Rechnungen", MinimumWidth = 60, MaximumWidth = 300 });
                    mainView.Columns.Add(new BetterListViewColumnHeader { Name = "test", Text = @"Offene RG", MinimumWidth = 60, MaximumWidth = 300 });
                    mainView.Columns.Add(new BetterListViewColumnHeader { Name = "test", Text = @"KundenNr", MinimumWidth = 60, MaximumWidth = 300 });
                    mainView.Columns.Add(new BetterListViewColumnHeader { Name = "test", Text = @"Status", MinimumWidth = 100, MaximumWidth = 300 });
                }


                Action = Actions.BoniList;

                // Maps each header text to the result column used for sorting, in the same order
                // as the columns. The fourteenth to sixteenth entries all carry Zahlungsart and
                // NameZa, so the list still has eighteen entries, matching the eighteen headers.
                _sqlOrder = null;
                _sqlOrder = new List<sqlSorter>();
                var feldEins = new sqlSorter();
                feldEins.colName = "BestellNummer";
                feldEins.tblName = "cBestellNr";
                _sqlOrder.Add(feldEins);
                var feldZwei = new sqlSorter();
                feldZwei.colName = "Betrag";
                feldZwei.tblName = "fWert";
                _sqlOrder.Add(feldZwei);
                var feldDrei = new sqlSorter();
                feldDrei.colName = "Datum";
                feldDrei.tblName = "dErstellt";
                _sqlOrder.Add(feldDrei);
                var feldVier = new sqlSorter();
                feldVier.colName = "Firma";
                feldVier.tblName = "cFirma";
                _sqlOrder.Add(feldVier);
                var feldFünf = new sqlSorter();
                feldFünf.colName = "Vorname";
                feldFünf.tblName = "cVorname";
                _sqlOrder.Add(feldFünf);
                var feldSechs = new sqlSorter();
                feldSechs.colName = "Nachname";
                feldSechs.tblName = "cName";
                _sqlOrder.Add(feldSechs);
                var feldSieben = new sqlSorter();
                feldSieben.colName = "Strasse";
                feldSieben.tblName = "cStrasse";
                _sqlOrder.Add(feldSieben);
                var feldAcht = new sqlSorter();
                feldAcht.colName = "PLZ";
                feldAcht.tblName = "cPLZ";
                _sqlOrder.Add(feldAcht);
                var feldNeun = new sqlSorter();
                feldNeun.colName = "Ort";
                feldNeun.tblName = "cOrt";
                _sqlOrder.Add(feldNeun);
                var feldZehn = new sqlSorter();
                feldZehn.colName = "Land";
                feldZehn.tblName = "cLand";
                _sqlOrder.Add(feldZehn);
                var feldElf = new sqlSorter();
                feldElf.colName = "Sperre";
                feldElf.tblName = "cSperre";
                _sqlOrder.Add(feldElf);
                var feldZwoelf = new sqlSorter();
                feldZwoelf.colName = "Warte auf Ergebnis";
                feldZwoelf.tblName = "cNachbehandlung";
                _sqlOrder.Add(feldZwoelf);
                var feldDreizehn = new sqlSorter();
                feldDreizehn.colName = "Score";
                feldDreizehn.tblName = "cScorewert";
                _sqlOrder.Add(feldDreizehn);
                var feldVierzehn = new sqlSorter();
                feldVierzehn.colName = "Zahlungsart";
                feldVierzehn.tblName = "NameZa";
                var feldFuenfzehn = new sqlSorter();
                feldFuenfzehn.colName = "Zahlungsart";
                feldFuenfzehn.tblName = "NameZa";
                var feldSechszehn = new sqlSorter();
                feldSechszehn.colName = "Zahlungsart";
                feldSechszehn.tblName = "NameZa";
                var feldSiebzehn = new sqlSorter();
                feldSiebzehn.colName = "KundenNr";
                feldSiebzehn.tblName = "cKundenNr";
                var feldAchtzehn = new sqlSorter();
                feldAchtzehn.colName = "Status";
                feldAchtzehn.tblName = "cStatus";
                _sqlOrder.Add(feldVierzehn);
                _sqlOrder.Add(feldFuenfzehn);
                _sqlOrder.Add(feldSechszehn);
                _sqlOrder.Add(feldSiebzehn);
                _sqlOrder.Add(feldAchtzehn);

                // The connection is not in a using block. It is closed explicitly at the end of
                // the success path and in the catch.
                SqlConnection conn = new SqlConnection(StringBuilder());
                SqlCommand cmd = new SqlCommand();
                SqlDataReader r;

                // Selects unpaid, uncancelled orders of type 'B' for the current firm, created
                // after Datesqlfilter, with tRechnung_kRechnung below 1, and with no score log row
                // whose cHide is above zero. The billing address is the one with nTyp 1. The
                // database name, the payment-type and user filters, the date and the ORDER BY
                // clause are spliced in as text, so each must already be valid SQL. Only @kFirma
                // and @kMandant are parameters. Column 1 of the result is kBestellung, which the
                // loop reads as r[1].
                string sql = $@"
                    use {MandDb}

                    select
                        tbestellung.tKunde_kKunde,
                        tbestellung.kBestellung,
                        tbestellung.cBestellNr,
                        convert(varchar(10), tbestellung.dErstellt, 104) as dErstellt,
                        tbestellung.kFirma,
                        cast(round(dbo.vBestellungEckDaten.fWert, 2) as decimal(28,2)) as fWert,
                        tkunde.kKunde,
                        rechnungsadresse.cFirma,
                        rechnungsadresse.cAnrede,
                        rechnungsadresse.cVorname,
                        rechnungsadresse.cName,
                        rechnungsadresse.cStrasse,
                        rechnungsadresse.cPLZ,
                        rechnungsadresse.cOrt,
                        rechnungsadresse.cLand,
                        tkunde.cSperre,
                        eazybusiness.dbo.vopBoniLog.cNachbehandlung,
                        eazybusiness.dbo.vopBoniLog.cScorebereich,
                        eazybusiness.dbo.vopBoniLog.cScorewert,
                        eazybusiness.dbo.vopBoniLog.cBewertung,
                        eazybusiness.dbo.vopBoniLog.cArt,
                        eazybusiness.dbo.vopBoniLog.cNachbehandlungID,
                        tbestellung.dErstellt as dErstelltSort,
                        tZahlungsart.cName as NameZa,
                        tkunde.cKundenNr,tbestellung.cStatus
                    from
                        tbestellung
                        inner join Verkauf.tAuftragAdresse as rechnungsadresse
                            on rechnungsadresse.nTyp = 1
                            and rechnungsadresse.kAuftrag = dbo.tBestellung.kBestellung
                        inner join vBestellungEckDaten
                            on tbestellung.kBestellung = vBestellungEckDaten.kBestellung
                        inner join tkunde
                            on tbestellung.tKunde_kKunde = tkunde.kKunde
                        left join dbo.tZahlungsart
                            on dbo.tZahlungsart.kZahlungsart = dbo.tbestellung.kZahlungsArt
                        left outer join eazybusiness.dbo.vopBoniLog
                            on eazybusiness.dbo.vopBoniLog.kBestellung = tbestellung.kBestellung
                    where
                        tbestellung.kFirma = @kFirma
                        and dbo.tbestellung.dBezahlt is null
                        and tbestellung.tRechnung_kRechnung < 1
                        and cType = 'B'
                        and {WhereZahlart}
                        and {SqlFilter}
                        and dbo.tbestellung.nStorno = 0
                        and dbo.tbestellung.dErstellt > {Datesqlfilter}
                        and tbestellung.kBestellung not in
                            (
                                select
                                    eazybusiness.dbo.vopBoniLog.kBestellung
                                from
                                    eazybusiness.dbo.vopBoniLog
                                where
                                    eazybusiness.dbo.vopBoniLog.kFirma = @kFirma
                                    and eazybusiness.dbo.vopBoniLog.kMandant = @kMandant
                                    and eazybusiness.dbo.vopBoniLog.cHide > 0
                            )
                    order by
                        {Program.core.auftrag.SqlOrderBack} {Program.core.auftrag.SqlOrderRichtung}";

                // Writes the complete statement text, including the spliced filters, to the SQL
                // log.
                debitConnect.sql_logging("Filllistebestellung -> " + sql);

                try
                {
                    cmd.CommandText = sql;
                    cmd.CommandType = CommandType.Text;
                    cmd.Connection = conn;
                    cmd.Parameters.AddWithValue("@kFirma", (object)KFirma ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@kMandant", MandId);
                    conn.Open();
                    r = cmd.ExecuteReader();
                    // BeginUpdate stops redrawing while rows are built. EndUpdate runs on both the
                    // success path and the error path.
                    mainView.BeginUpdate();
                    var j = 0;
                    // Each row grows the array by one element through Array.Resize, which copies
                    // every earlier item. The finished array is added to the view in one call.
                    var myarr = new BetterListViewItem[0];
                    double sum = 0;
                    // Column ordinals are looked up once, before the loop, instead of being
                    // resolved by name on every row.
                    var ListIndexBestellNr = r.GetOrdinal("cBestellNr");
                    var ListIndexfWert = r.GetOrdinal("fWert");
                    var ListIndexdErstellt = r.GetOrdinal("dErstellt");
                    var ListIndexcFirma = r.GetOrdinal("cFirma");
                    var ListIndexcVorname = r.GetOrdinal("cVorname");
                    var ListIndexcName = r.GetOrdinal("cName");
                    var ListIndexcStrasse = r.GetOrdinal("cStrasse");
                    var ListIndexcPLZ = r.GetOrdinal("cPLZ");
                    var ListIndexcOrt = r.GetOrdinal("cOrt");
                    var ListIndexcLand = r.GetOrdinal("cLand");
                    var ListIndexcSperre = r.GetOrdinal("cSperre");
                    var ListIndexcScorewert = r.GetOrdinal("cScorewert");
                    var ListIndexcScorebereich = r.GetOrdinal("cScorebereich");
                    var ListIndexcNachbehandlung = r.GetOrdinal("cNachbehandlung");
                    var ListIndexcBewertung = r.GetOrdinal("cBewertung");
                    var ListIndexKunde = r.GetOrdinal("kKunde");
                    var ListIndexNameZa = r.GetOrdinal("NameZa");
                    var ListIndexcKundenNr = r.GetOrdinal("cKundenNr");
                    var ListIndexkBestellung = r.GetOrdinal("kBestellung");
                    var ListIndexcStatus = r.GetOrdinal("cStatus");
                    var ListIndexcArt = r.GetOrdinal("cArt");
                    var ListIndexcNachbehandlungID = r.GetOrdinal("cNachbehandlungID");

                    bool itemActivated;
                    while (r.Read())
                    {
                        try
                        {
                            // When the log id is NULL, ToString gives "" and Convert.ToInt32
                            // throws, so the empty catch just skips the dictionary entry for that
                            // row. A second log row for the same order would throw on the
                            // duplicate key and is skipped the same way.
                            if (Convert.ToInt32(r[ListIndexcNachbehandlungID].ToString()) > 0)
                            {
                                var abfrage = new velvenex_auskunftClass();
                                abfrage.art = r[ListIndexcArt].ToString();
                                abfrage.id = r[ListIndexcNachbehandlungID].ToString();
                                _auskuenfte.Add(r[1].ToString(), abfrage);
                            }
                        }
                        catch (Exception exception)
                        {
                        }

                        Array.Resize(ref myarr, myarr.Length + 1);
                        myarr[j] = new BetterListViewItem(r.GetValue(ListIndexBestellNr).ToString(), 3);

                        // fWert is a decimal(28,2) converted to text and parsed back with the same
                        // culture. For example, 12.50 and 7.25 sum to 19.75. A NULL fWert would
                        // give "", and the parse would throw into the outer catch, which ends the
                        // whole fill.
                        sum = sum + double.Parse(r.GetValue(ListIndexfWert).ToString());
                        myarr[j].SubItems.Add(r.GetValue(ListIndexfWert).ToString());
                        myarr[j].SubItems.Add(r.GetValue(ListIndexdErstellt).ToString());
                        myarr[j].SubItems.Add(r.GetValue(ListIndexcFirma).ToString());
                        myarr[j].SubItems.Add(r.GetValue(ListIndexcVorname).ToString());
                        myarr[j].SubItems.Add(r.GetValue(ListIndexcName).ToString());
                        myarr[j].SubItems.Add(r.GetValue(ListIndexcStrasse).ToString());
                        myarr[j].SubItems.Add(r.GetValue(ListIndexcPLZ).ToString());
                        myarr[j].SubItems.Add(r.GetValue(ListIndexcOrt).ToString());
                        myarr[j].SubItems.Add(r.GetValue(ListIndexcLand).ToString());
                        myarr[j].SubItems.Add(r.GetValue(ListIndexcSperre).ToString());
                        // The "Warte auf Ergebnis" column shows "Ja" when that is the stored
                        // value. Any other value, including NULL, leaves the cell blank.
                        if (r.GetValue(ListIndexcNachbehandlung).ToString() == "Ja")
                        {
                            myarr[j].SubItems.Add(r.GetValue(ListIndexcNachbehandlung).ToString());
                        }
                        else
                        {
                            myarr[j].SubItems.Add("");
                        }

                        // The score cell joins range and value with a space. For example, range
                        // "A" and value "420" show as "A 420", while a range of "KI" is shown as
                        // the longer fixed text.
                        if (r.GetValue(ListIndexcScorebereich).ToString() == "KI")
                        {
                            myarr[j].SubItems.Add("KI - Keine Information");
                        }
                        else
                        {
                            myarr[j].SubItems.Add(r.GetValue(ListIndexcScorebereich) + " " + r.GetValue(ListIndexcScorewert));
                        }

                        // Row colouring from the order's own log applies only when cNachbehandlung
                        // is "Nein". The KI check comes last, so a KI range overrides a green or
                        // red rating.
                        if (r.GetValue(ListIndexcNachbehandlung).ToString() == "Nein")
                        {
                            if (r.GetValue(ListIndexcBewertung).ToString() == ":green")
                            {
                                myarr[j].BackColor = Color.GreenYellow;
                            }

                            if (r.GetValue(ListIndexcBewertung).ToString() == ":red")
                            {
                                myarr[j].BackColor = Color.LightSalmon;
                            }

                            if (r.GetValue(ListIndexcScorebereich).ToString() == "KI")
                            {
                                myarr[j].BackColor = Color.LightYellow;
                            }
                        }

                        // An empty log id covers orders with no log row at all, because the left
                        // join then yields NULL. For these rows, the most recent rating from
                        // another order of the same customer is looked up instead. It is shown in
                        // different shades so it can be told apart from the order's own result. A
                        // "nocache" result leaves the row uncoloured.
                        if (r[ListIndexcNachbehandlungID].ToString() == "")
                        {
                            var result = ReturnCachedData(r[ListIndexKunde].ToString(), r[1].ToString());
                            if (result == ":green")
                            {
                                myarr[j].BackColor = Color.PaleGreen;
                            }

                            if (result == ":red")
                            {
                                myarr[j].BackColor = Color.SandyBrown;
                            }

                            if (result == "KI")
                            {
                                myarr[j].BackColor = Color.PeachPuff;
                            }
                        }

                        myarr[j].SubItems.Add(r.GetValue(ListIndexNameZa).ToString());
                        // Each row runs two more count queries for its customer, so the database
                        // load grows with the number of rows.
                        myarr[j].SubItems.Add(Program.core.auftrag.GetCountRechnungKunde(r.GetValue(ListIndexKunde).ToString()));
                        myarr[j].SubItems.Add(Program.core.auftrag.GetCountOffeneRechnungKunde(r.GetValue(ListIndexKunde).ToString()));
                        myarr[j].SubItems.Add(r.GetValue(ListIndexcKundenNr).ToString());
                        myarr[j].SubItems.Add(r.GetValue(ListIndexcStatus).ToString());


                        // The Tag carries the customer and order ids for later actions. The item
                        // Name holds the order id from result column 1.
                        myarr[j].Tag = new lvItemData { kKunde = r.GetValue(ListIndexKunde).ToString(), kbestellung = r.GetValue(ListIndexkBestellung).ToString() };
                        myarr[j].Name = r[1].ToString();

                        j++;
                    }

                    // itemActivated is true only when at least one row was read. It is passed on
                    // so the columns are redrawn accordingly.
                    itemActivated = false;
                    if (j > 0)
                    {
                        itemActivated = true;
                        mainView.Items.AddRange(myarr);
                    }

                    r.Close();
                    conn.Close();
                    // The count comes from all items in the view, not from j. When the view was
                    // not cleared above, earlier items are included.
                    allepos.Text = @"Positionen : " + mainView.Items.Count.ToString();
                    // The total is rounded to two decimals for display. For example, 19.754 shows
                    // as 19.75.
                    betragos.Text = @"Gesamtbetrag : " + Math.Round(sum, 2).ToString();
                    ReDrawListViewColumns(false, itemActivated);
                    mainView.EndUpdate();
                }
                catch (Exception ex)
                {
                    // On any failure in the query or the row loop, the connection is closed and
                    // redrawing resumed before the error is logged. None of the rows built so far
                    // are added to the view.
                    conn.Close();
                    mainView.EndUpdate();
                    Program.core.dbsettings.insertLogBuch(MandId.ToString(), userClass.userID, "Bonitätsliste", KFirma, "", $"{ex.Message}", debitConnect.dtNow, "10");
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Returns the cBewertung of one score-log row for the same customer under another order
        /// with cArt 2, taking the row with the highest kBestellung. It returns "nocache" when
        /// there is no such row or when the query fails. As a side effect, that row's id is stored
        /// in _auskuenfte under the current order.
        /// </summary>
        private string ReturnCachedData(string kKunde, string kBestellung)
        {
            string ergebnis = "nocache";
            SqlConnection conn = new SqlConnection(StringBuilder());
            SqlCommand cmd = new SqlCommand();
            SqlDataReader r;

            string sql = $@"
                use eazybusiness;

                select top 1
                    cScorebereich,
                    cScorewert,
                    cBewertung,
                    cNachbehandlungID
                from
                    eazybusiness.dbo.vopBoniLog
                where
                    eazybusiness.dbo.vopBoniLog.kBestellung != @kBestellung
                    and eazybusiness.dbo.vopBoniLog.cArt = 2
                    and eazybusiness.dbo.vopBoniLog.kKunde = @kKunde
                    and eazybusiness.dbo.vopBoniLog.kFirma = @kFirma
                    and eazybusiness.dbo.vopBoniLog.kMandant = @kMandant
                order by
                    eazybusiness.dbo.vopBoniLog.kBestellung desc";

            // Logged under the same prefix as the list query.
            debitConnect.sql_logging("Filllistebestellung -> " + sql);

            try
            {
                cmd.CommandText = sql;
                cmd.CommandType = CommandType.Text;
                cmd.Connection = conn;
                // kBestellung is excluded with !=, so an order's own log row never counts as its
                // cached result.
                cmd.Parameters.AddWithValue("@kBestellung", (object)kBestellung ?? DBNull.Value);
                cmd.Parameters.AddWithValue("@kKunde", (object)kKunde ?? DBNull.Value);
                cmd.Parameters.AddWithValue("@kFirma", (object)KFirma ?? DBNull.Value);
                cmd.Parameters.AddWithValue("@kMandant", MandId);
                conn.Open();
                r = cmd.ExecuteReader();
                while (r.Read())
                {
                    // Column 2 is cBewertung and column 3 is cNachbehandlungID. If the order is
                    // already in _auskuenfte, Add throws after ergebnis has been set. The catch
                    // then closes the connection, and the rating is still returned.
                    ergebnis = r[2].ToString();
                    var abfrage = new velvenex_auskunftClass();
                    abfrage.art = "2"; //2 velvenex_cache
                    abfrage.id = r[3].ToString();
                    _auskuenfte.Add(kBestellung, abfrage);
                }

                r.Close();
                conn.Close();
            }
            catch (Exception exception)
            {
                conn.Close();
            }

            return ergebnis;
        }
    }
}
