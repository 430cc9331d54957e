/*
 * Loads the unpaid, uninvoiced orders of the current company into mainView as a credit-rating list
 * ("Bonitätsliste"). Each row is coloured from the order's own credit-log entry or, if it has
 * none, from the customer's latest cached check on another order. fillListeBestellung builds and
 * runs the query, fills the item text and subitems, and totals the amounts into the status labels.
 * It also collects per-order auskunft references in the auskuenfte dictionary, which
 * returnCachedData adds to as well, so the dictionary must exist before the cache lookup runs. The
 * remaining helpers keep lists that map a customer number or order hash to a list position, and
 * swap subitem texts when rows expand or collapse.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Net.Mail;
using ComponentOwl.BetterListView;
namespace TELVORIX
{
    public partial class mainForm : Form
    {
        #region -- Bearbeitung --
        
        /// <summary>
        /// Rebuilds the order list on each call: it discards the previous auskuenfte map, sets
        /// subAction and action, and recreates the 18 column headers only when comeFromTreeView is
        /// set, so other callers keep the existing columns. Any exception outside the inner query
        /// block is swallowed by the outer catch.
        /// </summary>
        private void fillListeBestellung() // fülle meine Bestellungen Tabelle
        {
            auskuenfte = null;
            try
            {

                subAction = "neu";
                // A fresh dictionary is needed before reading rows, because both the row loop and
                // returnCachedData add entries keyed by kBestellung.
                auskuenfte = new Dictionary<string, velvenex_auskunftClass>();
                mainView.ImageList = emptylist;
                if (comeFromTreeView)
                {
                    mainView.Clear();
                    // The header order here is the order in which the row loop below adds the item
                    // text and its subitems; adding, removing or moving a column means changing
                    // both places.
                    mainView.Columns.Add(new BetterListViewColumnHeader() { Name = "test", Text = "BestellNummer", MinimumWidth = 100, MaximumWidth = 300 });
                    mainView.Columns.Add(new BetterListViewColumnHeader() { Name = "test", Text = "Betrag", MinimumWidth = 60, MaximumWidth = 300 });
                    mainView.Columns.Add(new BetterListViewColumnHeader() { Name = "test", Text = "Datum", MinimumWidth = 100, MaximumWidth = 300 });
                    mainView.Columns.Add(new BetterListViewColumnHeader() { Name = "test", Text = "Firma", MinimumWidth = 100, MaximumWidth = 300 });
                    mainView.Columns.Add(new BetterListViewColumnHeader() { Name = "test", Text = "Vorname", MinimumWidth = 100, MaximumWidth = 300 });
                    mainView.Columns.Add(new BetterListViewColumnHeader() { Name = "test", Text = "Nachname", MinimumWidth = 100, MaximumWidth = 300 });
                    mainView.Columns.Add(new BetterListViewColumnHeader() { Name = "test", Text = "Strasse", MinimumWidth = 100, MaximumWidth = 300 });
                    mainView.Columns.Add(new BetterListViewColumnHeader() { Name = "test", Text = "PLZ", MinimumWidth = 60, MaximumWidth = 300 });
                    mainView.Columns.Add(new BetterListViewColumnHeader() { Name = "test", Text = "Ort", MinimumWidth = 100, MaximumWidth = 300 });
                    mainView.Columns.Add(new BetterListViewColumnHeader() { Name = "test", Text = "Land", MinimumWidth = 100, MaximumWidth = 300 });
                    mainView.Columns.Add(new BetterListViewColumnHeader() { Name = "test", Text = "Sperre", MinimumWidth = 40, MaximumWidth = 300 });
                    mainView.Columns.Add(new BetterListViewColumnHeader() { Name = "test", Text = "Warte auf Ergebnis", MinimumWidth = 40, MaximumWidth = 300 });
                    mainView.Columns.Add(new BetterListViewColumnHeader() { Name = "test", Text = "Score", MinimumWidth = 60, MaximumWidth = 300 });
                    mainView.Columns.Add(new BetterListViewColumnHeader() { Name = "test", Text = "Zahlungsart", MinimumWidth = 60, MaximumWidth = 300 });
                    mainView.Columns.Add(new BetterListViewColumnHeader() { Name = "test", Text = "Rechnungen", MinimumWidth = 60, MaximumWidth = 300 });
                    mainView.Columns.Add(new BetterListViewColumnHeader() { Name = "test", Text = "Offene RG", MinimumWidth = 60, MaximumWidth = 300 });
                    mainView.Columns.Add(new BetterListViewColumnHeader() { Name = "test", Text = "KundenNr", MinimumWidth = 60, MaximumWidth = 300 });
                    mainView.Columns.Add(new BetterListViewColumnHeader() { Name = "test", Text = "Status", MinimumWidth = 100, MaximumWidth = 300 });
                }
                action = "BoniList";
                sqlOrder = null;
                // Each sqlSorter pairs a visible column caption with the SQL column used when
                // sorting by that caption; the ORDER BY below takes its column and direction from
                // Program.core.auftrag.
                sqlOrder = new List<sqlSorter>();
                
                
                sqlOrder.Add(new sqlSorter() { colName = "BestellNummer", tblName = "cBestellNr" });
                sqlOrder.Add(new sqlSorter() { colName = "Betrag", tblName = "fWert" });
                sqlOrder.Add(new sqlSorter() { colName = "Datum", tblName = "dErstellt" });
                sqlOrder.Add(new sqlSorter() { colName = "Firma", tblName = "cFirma" });
                sqlOrder.Add(new sqlSorter() { colName = "Vorname", tblName = "cVorname" });
                sqlOrder.Add(new sqlSorter() { colName = "Nachname", tblName = "cName" });
                sqlOrder.Add(new sqlSorter() { colName = "Strasse", tblName = "cStrasse" });
                sqlOrder.Add(new sqlSorter() { colName = "PLZ", tblName = "cPLZ" });
                sqlOrder.Add(new sqlSorter() { colName = "Ort", tblName = "cOrt" });
                sqlOrder.Add(new sqlSorter() { colName = "Land", tblName = "cLand" });
                sqlOrder.Add(new sqlSorter() { colName = "Sperre", tblName = "cSperre" });
                sqlOrder.Add(new sqlSorter() { colName = "Warte auf Ergebnis", tblName = "cNachbehandlung" });
                sqlOrder.Add(new sqlSorter() { colName = "Score", tblName = "cScorewert" });
                sqlOrder.Add(new sqlSorter() { colName = "Zahlungsart", tblName = "NameZa" });
                sqlOrder.Add(new sqlSorter() { colName = "Zahlungsart", tblName = "NameZa" });
                sqlOrder.Add(new sqlSorter() { colName = "Zahlungsart", tblName = "NameZa" });

                // A new connection is created per call from stringbuilder(); the query text starts
                // with "use" plus mandDB, so it runs in the current mandant's database.
                SqlConnection varConnection = new SqlConnection(stringbuilder());
				SqlCommand Command = new SqlCommand();
                SqlDataReader myReader = null;
                string vstrSQL = "use " + mainForm.mandDB + " ";
                // dErstellt is converted with style 104 into a dd.mm.yyyy string for display,
                // while dErstelltSort keeps the raw date; fWert is rounded to two places as
                // decimal(28,2).
                vstrSQL = vstrSQL + "   SELECT     tbestellung.tKunde_kKunde, tbestellung.kBestellung, tbestellung.cBestellNr, Convert(varchar(10),tbestellung.dErstellt, 104) AS dErstellt, tbestellung.kFirma, CAST(ROUND(dbo.vBestellungEckDaten.fWert,2) as decimal(28,2)) as fWert, tkunde.kKunde, ";
                vstrSQL = vstrSQL + "         rechnungsadresse.cFirma, rechnungsadresse.cAnrede, rechnungsadresse.cVorname, rechnungsadresse.cName, rechnungsadresse.cStrasse, rechnungsadresse.cPLZ, rechnungsadresse.cOrt, rechnungsadresse.cLand, tkunde.cSperre ,eazybusiness.dbo.belmefenBoniLog.cNachbehandlung,eazybusiness.dbo.belmefenBoniLog.cScorebereich,eazybusiness.dbo.belmefenBoniLog.cScorewert,eazybusiness.dbo.belmefenBoniLog.cBewertung,eazybusiness.dbo.belmefenBoniLog.cArt,eazybusiness.dbo.belmefenBoniLog.cNachbehandlungID,tbestellung.dErstellt AS dErstelltSort,tZahlungsart.cName as NameZa,tkunde.cKundenNr,tbestellung.cStatus";
                vstrSQL = vstrSQL + "  FROM         tbestellung INNER JOIN ";
                // nTyp = 1 selects one address row per order; an order without such a row is
                // dropped by the inner join.
                vstrSQL = vstrSQL + " Verkauf.tAuftragAdresse as rechnungsadresse on rechnungsadresse.nTyp = 1 and rechnungsadresse.kAuftrag = dbo.tBestellung.kBestellung INNER JOIN ";
                vstrSQL = vstrSQL + "               vBestellungEckDaten ON tbestellung.kBestellung = vBestellungEckDaten.kBestellung INNER JOIN ";
                vstrSQL = vstrSQL + "                tkunde ON tbestellung.tKunde_kKunde = tkunde.kKunde ";
                vstrSQL = vstrSQL + " left join dbo.tZahlungsart on dbo.tZahlungsart.kZahlungsart = dbo.tbestellung.kZahlungsArt ";
                // The credit log is left-joined, so orders with no log entry still appear, with
                // NULL in every log column.
                vstrSQL = vstrSQL + "               LEFT OUTER JOIN eazybusiness.dbo.belmefenBoniLog ON ";
                vstrSQL = vstrSQL + "                eazybusiness.dbo.belmefenBoniLog.kBestellung =  tbestellung.kBestellung ";

                // Rows are limited to the current company, orders with no dBezahlt, no invoice
                // (tRechnung_kRechnung < 1) and type 'B', plus the payment-type and free filters
                // held in whereZahlart and sqlfilter.
                vstrSQL = vstrSQL + "   WHERE    (tbestellung.kFirma = " + kFirma + ")  AND (dbo.tbestellung.dBezahlt IS NULL) AND (tbestellung.tRechnung_kRechnung < 1) AND (cType = 'B') AND " + whereZahlart + "  AND " + sqlfilter;
                // Cancelled orders and orders not created after datesqlfilter are excluded. The
                // NOT IN subquery removes every order with a log entry where cHide > 0 for this
                // company and mandant, so hidden orders stay out despite the left join above.
                vstrSQL = vstrSQL + " AND  dbo.tbestellung.nStorno = 0 and dbo.tbestellung.dErstellt > " + datesqlfilter + "  AND tbestellung.kBestellung NOT IN (SELECT eazybusiness.dbo.belmefenBoniLog.kBestellung FROM eazybusiness.dbo.belmefenBoniLog WHERE eazybusiness.dbo.belmefenBoniLog.kFirma = " + kFirma + " AND eazybusiness.dbo.belmefenBoniLog.kMandant = " + mainForm.mandID.ToString() + " AND eazybusiness.dbo.belmefenBoniLog.cHide > 0)";
                vstrSQL = vstrSQL + " ORDER BY "+Program.core.auftrag.sqlOrderBack+" "+Program.core.auftrag.sqlOrderRichtung; 
                // The finished query text is kept in listeQuery before it runs.
                listeQuery = vstrSQL;
                debitConnect.sql_logging("Filllistebestellung -> " + vstrSQL);
                try
                {


                    Command.CommandText = vstrSQL;
                    Command.CommandType = System.Data.CommandType.Text;
                    Command.Connection = varConnection;
                    varConnection.Open();
                    myReader = Command.ExecuteReader();


                    // Items are built in a local array and added in one AddRange call between
                    // BeginUpdate and EndUpdate.
                    mainView.BeginUpdate();   // Update Searchresults :-)

                    int i = 0;
                    BetterListViewItem[] items = new BetterListViewItem[0];
                    double AuftragSumme = 0;
                    // Ordinals are looked up once by name so the loop reads by index; the
                    // positional reads of columns 1, 20 and 21 rely on the SELECT order instead.
                    int tmp_CBestell = myReader.GetOrdinal("cBestellNr");
                    int tmp_fWert = myReader.GetOrdinal("fWert");
                    int tmp_dErstellt = myReader.GetOrdinal("dErstellt");
                    int tmp_cFirma = myReader.GetOrdinal("cFirma");
                    int tmp_cVorname = myReader.GetOrdinal("cVorname");
                    int tmp_cName = myReader.GetOrdinal("cName");
                    int tmp_cStrasse = myReader.GetOrdinal("cStrasse");
                    int tmp_cPLZ = myReader.GetOrdinal("cPLZ");
                    int tmp_cOrt = myReader.GetOrdinal("cOrt");
                    int tmp_cLand = myReader.GetOrdinal("cLand");
                    int tmp_cSperre = myReader.GetOrdinal("cSperre");
                    int tmp_cScorewert = myReader.GetOrdinal("cScorewert");
                    int tmp_cScorebereich = myReader.GetOrdinal("cScorebereich");
                    int tmp_cNachbehandlung = myReader.GetOrdinal("cNachbehandlung");
                    int tmp_cBewertung = myReader.GetOrdinal("cBewertung");
                    int tmp_kKunde = myReader.GetOrdinal("kKunde");
                    int tmp_NameZa = myReader.GetOrdinal("NameZa");
                    int tmp_cKundenNr = myReader.GetOrdinal("cKundenNr");
                    int tmp_kBestellung = myReader.GetOrdinal("kBestellung");
                    int tmp_cStatus = myReader.GetOrdinal("cStatus");
                    while (myReader.Read())
                    {
									//0tKunde_kKunde,1kBestellung,2cBestellNr,3dErstellt,4kFirma,5fWert,6kKunde,7cFirma,8cAnrede,9cVorname,10cName,11cStrasse,12cPLZ,13cOrt,14cLand,15cSperre,16cNachbehandlung,17cScorebereich,18cScorewert,19cBewertung,20cArt,21cNachbehandlungId
                        try
                        {
                            // Column 21 is cNachbehandlungID. When no log row is joined it reads
                            // as an empty string, Convert.ToInt32 throws, and the empty catch
                            // skips the entry. A second row for the same order would make Add
                            // throw on the duplicate key, which the catch also absorbs, so the
                            // first entry wins.
                            if (Convert.ToInt32(myReader[21].ToString()) > 0)
                            {
                                velvenex_auskunftClass ea = new velvenex_auskunftClass();
                                ea.art = myReader[20].ToString();
                                ea.id = myReader[21].ToString();
                                auskuenfte.Add(myReader[1].ToString(), ea);
                            }
                        }catch(Exception)
                        {

                        }


                        // Add the Item
                        Array.Resize<BetterListViewItem>(ref items, items.Length + 1);
                        // The item text is the order number, shown in the first column.
                        items[i] = new BetterListViewItem(myReader.GetValue(tmp_CBestell).ToString(), 3);
                        // The running total parses each amount's text; for example amounts of 10.5
                        // and 4.25 give 14.75, which is shown rounded to two places in betragos.
                        AuftragSumme = AuftragSumme + Double.Parse(myReader.GetValue(tmp_fWert).ToString());
                        // Add the Subitems
                        items[i].SubItems.Add(myReader.GetValue(tmp_fWert).ToString());
                        items[i].SubItems.Add(myReader.GetValue(tmp_dErstellt).ToString());
                        items[i].SubItems.Add(myReader.GetValue(tmp_cFirma).ToString());
                        items[i].SubItems.Add(myReader.GetValue(tmp_cVorname).ToString());
                        items[i].SubItems.Add(myReader.GetValue(tmp_cName).ToString());
                        items[i].SubItems.Add(myReader.GetValue(tmp_cStrasse).ToString());
                        items[i].SubItems.Add(myReader.GetValue(tmp_cPLZ).ToString());
                        items[i].SubItems.Add(myReader.GetValue(tmp_cOrt).ToString());
                        items[i].SubItems.Add(myReader.GetValue(tmp_cLand).ToString());
                        items[i].SubItems.Add(myReader.GetValue(tmp_cSperre).ToString());
                        // The "Warte auf Ergebnis" column shows only the value "Ja"; any other
                        // value, including "Nein" and NULL, leaves it blank.
                        if (myReader.GetValue(tmp_cNachbehandlung).ToString() == "Ja")
                        {
                            items[i].SubItems.Add(myReader.GetValue(tmp_cNachbehandlung).ToString());
                        }
                        else
                        {
                            items[i].SubItems.Add("");
                        }
                        // A score range of "KI" is spelled out in full; otherwise range and value
                        // are joined with a space, so a row without a log entry shows a single
                        // space.
                        if (myReader.GetValue(tmp_cScorebereich).ToString() == "KI")
                        {
                            items[i].SubItems.Add("KI - Keine Information");
                        }
                        else // Score Spalte wenn vorhanden..
                        {
                            items[i].SubItems.Add(myReader.GetValue(tmp_cScorebereich) + " " + myReader.GetValue(tmp_cScorewert));
                        }
                        // Colouring from the order's own log applies only when cNachbehandlung is
                        // "Nein". The "KI" test comes last, so it overrides a green or red colour
                        // set just above.
                        if (myReader.GetValue(tmp_cNachbehandlung).ToString() == "Nein") //Check ob Abfrage
                        {
                            if (myReader.GetValue(tmp_cBewertung).ToString() == ":green") // SIng GrÜn
                            {
                                items[i].BackColor = Color.GreenYellow; // hintergrund ggrün
                            }
                            if (myReader.GetValue(tmp_cBewertung).ToString() == ":red") //Sign rot
                            {
                                items[i].BackColor = Color.LightSalmon; // hintergrund rot
                            }
                            if (myReader.GetValue(tmp_cScorebereich).ToString() == "KI") // Wenn Abfrage ohne Response
                            {
                                items[i].BackColor = Color.LightYellow;
                            }
                        }
                        // An empty column 21 means no ID from a joined log row; then the
                        // customer's latest cached check on another order decides the colour,
                        // using different shades from the order's own result. "nocache" matches
                        // none of the branches and leaves the default background.
                        if (myReader[21].ToString() == "") // Check on cache, no velveNex..
                        {
                            string tmp_cacheResult = returnCachedData(myReader[tmp_kKunde].ToString(), myReader[1].ToString());
                            if (tmp_cacheResult == ":green")
                            {
                                items[i].BackColor = Color.PaleGreen; // hintergrund ggrün
                            }
                            if (tmp_cacheResult == ":red")
                            {
                                items[i].BackColor = Color.SandyBrown; // hintergrund rot
                            }
                            if (tmp_cacheResult == "KI") // Wenn Abfrage ohne Response
                            {
                                items[i].BackColor = Color.PeachPuff;
                            }
                        }
                        items[i].SubItems.Add(myReader.GetValue(tmp_NameZa).ToString());
                        // Invoice and open-invoice counts come from two calls per row into
                        // Program.core.auftrag, each given the customer key as text.
                        items[i].SubItems.Add(Program.core.auftrag.getCountRechnungKunde(myReader.GetValue(tmp_kKunde).ToString()));
                        items[i].SubItems.Add(Program.core.auftrag.getCountOffeneRechnungKunde(myReader.GetValue(tmp_kKunde).ToString()));
                        items[i].SubItems.Add(myReader.GetValue(tmp_cKundenNr).ToString());
                        items[i].SubItems.Add(myReader.GetValue(tmp_cStatus).ToString());

						// The Tag carries the customer and order keys for later actions; the
						// expand handlers further down cast the same Tag to lvItemData.
						items[i].Tag = new lvItemData() { kKunde = myReader.GetValue(tmp_kKunde).ToString(), kbestellung = myReader.GetValue(tmp_kBestellung).ToString() };

                        // Name also holds the order key read from column 1.
                        items[i].Name = myReader[1].ToString();
                        i = i + 1;
                    }

                    bool gruppieren = false;
                    // With no rows, nothing is added and grouping stays off; reDrawListViewColumns
                    // receives that flag.
                    if(i > 0) 
                    {
                        gruppieren = true;
                        mainView.Items.AddRange(items);
                    }

                    myReader.Close();
                    varConnection.Close();
                    // The count label reads mainView.Items.Count after AddRange, so it reflects
                    // what the view now holds.
                    allepos.Text = "Positionen : " + mainView.Items.Count.ToString();
                    betragos.Text = "Gesamtbetrag : " + Math.Round(AuftragSumme, 2).ToString();
                    reDrawListViewColumns(false, gruppieren);
                    // EndUpdate comes after the column redraw, so the view repaints once.
                    mainView.EndUpdate();
                }
                catch (Exception ee)
                {
                    // BeginUpdate follows the opening of the reader, so only then is EndUpdate owed.
                    if (myReader != null) { myReader.Close(); mainView.EndUpdate(); }
                    // On failure the connection is closed and the error text goes to the log book
                    // under "Bonitätsliste"; the list is not refreshed.
                    varConnection.Close();
                    Program.core.dbsettings.insertLogBuch(mandID.ToString(), DebitConnectCore.userClass.userID, "Bonitätsliste", mainForm.kFirma, "", ee.Message ?? "", debitConnect.dtNow, "10");
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Looks up the newest credit-log entry of type 2 for the same customer, company and
        /// mandant on any other order, and returns its cBewertung, or "nocache" when there is none.
        /// As a side effect it stores that entry's cNachbehandlungID in auskuenfte under the
        /// current order's key with art "2", so the cached result counts as this order's auskunft.
        /// </summary>
        private string returnCachedData(string kKunde, string kBestellung)
        {
            string erg = "nocache";
            SqlConnection varConnection = new SqlConnection(stringbuilder());
            SqlCommand Command = new SqlCommand();
            SqlDataReader myReader;
            string vstrSQL = "";

            // This query is parameterised and always targets eazybusiness. TOP 1 with ORDER BY
            // kBestellung DESC picks the entry with the highest order key: logs for orders 100
            // (red) and 120 (green), with current order 130, return ":green".
            vstrSQL = vstrSQL + "use eazybusiness; select TOP 1 cScorebereich,cScorewert,cBewertung,cNachbehandlungID FROM eazybusiness.dbo.belmefenBoniLog WHERE eazybusiness.dbo.belmefenBoniLog.kBestellung  != @kBestellung AND eazybusiness.dbo.belmefenBoniLog.cArt = 2  AND eazybusiness.dbo.belmefenBoniLog.kKunde = @kKunde AND eazybusiness.dbo.belmefenBoniLog.kFirma = @kFirma AND eazybusiness.dbo.belmefenBoniLog.kMandant = @kMandant ORDER BY eazybusiness.dbo.belmefenBoniLog.kBestellung DESC";
            debitConnect.sql_logging("Filllistebestellung -> " + vstrSQL);
            try
            {


                Command.CommandText = vstrSQL;
                Command.CommandType = System.Data.CommandType.Text;
                Command.Parameters.AddWithValue("@kBestellung", kBestellung);
                Command.Parameters.AddWithValue("@kKunde", kKunde);
                Command.Parameters.AddWithValue("@kFirma", mainForm.kFirma);
                Command.Parameters.AddWithValue("@kMandant", mainForm.mandID);
                Command.Connection = varConnection;
                varConnection.Open();
                myReader = Command.ExecuteReader();


                // Because of TOP 1, this loop runs at most once.
                while (myReader.Read())
                {
                        erg = myReader[2].ToString();
                        // add bei velveNex..

                        velvenex_auskunftClass ea = new velvenex_auskunftClass();
                        ea.art = "2";
                        ea.id = myReader[3].ToString();
                       
                        // If auskuenfte already holds this order key, Add throws; erg is assigned
                        // first, so the rating is still returned after the catch.
                        auskuenfte.Add(kBestellung, ea);



                }
                myReader.Close();
				varConnection.Close();

            }
            catch (Exception)
            {
                // Any failure, including a failed open, returns whatever erg holds at that point,
                // which is "nocache" if no row was read.
                varConnection.Close();
            }
            return erg;





        }
        /// <summary>
        /// Appends a group with the given header text in 8.25 pt Arial to mainView.
        /// </summary>
        private void addmainViewGroup(string Text)
        {
           BetterListViewGroup grpnew = new BetterListViewGroup();
            grpnew.Header = Text;
            Font fnt = new Font("Arial", 8.25F);
            grpnew.Font = fnt;
            mainView.Groups.Add(grpnew);
        }

        /// <summary>
        /// For each BearbeitungKunden entry whose expand flag is set, marks the list item at its
        /// stored lVindex as expandable. The index must be in range and the item's Tag must be an
        /// lvItemData, or the indexer or cast throws.
        /// </summary>
        private void setExpandTags()
        {
            foreach(exPandLvData ex in BearbeitungKunden)
            {
                if (ex.expand)
                {
                    ((lvItemData)mainView.Items[ex.lVindex].Tag).canExpand = true;
                }
            }
        }


        /// <summary>
        /// Records the first list position seen for a customer number in BearbeitungKunden, stored
        /// as index plus one. A later call for the same number sets expand on that entry and
        /// returns the stored value; a first call returns 0. Example: a customer's first row at
        /// index 4 stores 5 and returns 0; the next row of that customer returns 5 and flags the
        /// entry.
        /// </summary>
        private int GroupeKunde(string cKundenNr,int index)
        {
            bool found = false;
            int tmpindex = 0;
            foreach(exPandLvData ed in BearbeitungKunden)
            {
                // The loop does not stop at a match, so if the list held several entries for one
                // number, the last match's index would be returned.
                if(ed.cKundenNr == cKundenNr)
                {
                    found = true;
                    ed.expand = true;
                    tmpindex = ed.lVindex;
                }
            }
            if(!found)
            {
                BearbeitungKunden.Add(new exPandLvData() { cKundenNr = cKundenNr, lVindex = index + 1 });
            }
            
            return tmpindex;
        }

        /// <summary>
        /// Collapse handler: for each of the invoice-number, open-amount and amount columns that is
        /// present (9999 marks an absent column), writes the collapsed text from the item's
        /// lvItemData into the subitem at that column index plus one.
        /// </summary>
        private void zusammengelegtunExpand(object sender, BetterListViewItemCollapseEventArgs e)
        {
            if(colRGNR != 9999)
            {
                lvItemData z = (lvItemData)e.Item.Tag;
                e.Item.SubItems[colRGNR+1].Text = z.expandRGNR;
            }
            if(colOFFEN != 9999)
            {
                lvItemData z = (lvItemData)e.Item.Tag;
                e.Item.SubItems[colOFFEN+1].Text = z.unexpandOffen;
            }
            if(colBetrag != 9999)
            {
                lvItemData z = (lvItemData)e.Item.Tag;
                e.Item.SubItems[colBetrag+1].Text = z.unexpandBetrag;
            }
        }


        /// <summary>
        /// Expand handler mirroring the collapse handler: it puts cRechnungsNr, expandOffen and
        /// expandBetrag into the same three subitems, so expanding and collapsing toggle between
        /// the two sets of texts stored in the Tag.
        /// </summary>
        private void zusammengelegtExpand(object sender,BetterListViewItemExpandEventArgs e)
        {
            if(colRGNR != 9999)
            {
                lvItemData z = (lvItemData)e.Item.Tag;
                e.Item.SubItems[colRGNR+1].Text = z.cRechnungsNr;
            }
            if(colOFFEN != 9999)
            {
                lvItemData z = (lvItemData)e.Item.Tag;
                e.Item.SubItems[colOFFEN+1].Text = z.expandOffen;

            }
            if(colBetrag != 9999)
            {
                lvItemData z = (lvItemData)e.Item.Tag;
                e.Item.SubItems[colBetrag+1].Text = z.expandBetrag;
            }
        }
        /// <summary>
        /// Same lookup as GroupeKunde, but for zusammengelegteAkten keyed by an order hash and
        /// without setting expand. A hash of "0" is never recorded and returns 0; a first sighting
        /// stores lvindex plus one and returns 0, and a later one returns the stored value.
        /// </summary>
        private int istAkteZusammengelegt(string hash,int lvindex)
        {
            bool found = false;
            int tmpindex = 0;
            if(hash != "0")
            {
                foreach(exPandLvData ed in zusammengelegteAkten)
                {
                    if(ed.orderhash == hash)
                    {
                        found = true;
                        tmpindex = ed.lVindex;
                    }
                }
                if(!found)
                {
                    zusammengelegteAkten.Add(new exPandLvData() { orderhash = hash, lVindex = lvindex + 1 });
                }
            }
            
            return tmpindex;
        }
        #endregion
    }
}
