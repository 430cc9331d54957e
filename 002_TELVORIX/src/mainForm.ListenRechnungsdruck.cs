/*
 * Fills the form's main list view with invoice rows read from SQL Server, and holds the button
 * actions and background drawing handlers for that view. fillListePapierkorb builds its own large
 * query across the shared database and the database in mandDB, while fillListe gets its query from
 * Program.core.auftrag and also sorts rows into groups for dunning stop and return states. Both
 * loaders resolve the ordinals named in the columns field, build one BetterListViewItem per row
 * with an lvItemData tag, sum the open amounts into the status labels, and reset mainViewobj and
 * debitConnect.copyRechnung. zeVor and rgDruck set filterTable, action and sendbutton.Name, clear
 * the view and load columns before loading, so later notices and the send handler follow that
 * action. rgDruckSend hands the tags of the selected rows to an upload dialog through static
 * fields.
 */
using ComponentOwl.BetterListView;
using DebitConnectCore;
using TELVORIX._interface;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Net.Http;
using System.Net.Mail;
using System.Windows.Forms;

namespace TELVORIX
{
    public partial class mainForm : Form
    {
        /// <summary>
        /// Loads the Papierkorb list: invoices of the current mandant and company with nVOPStatus
        /// 1000, 40, 49 or 52, narrowed by sqlfilter, datesqlfilter and whereZahlart and sorted by
        /// sqlOrderBack and sqlOrderRichtung. The query text is kept in listeQuery. The recycle-bin
        /// welcome text is shown at the end whether loading succeeded or failed.
        /// </summary>
        private void fillListePapierkorb()
        {
            mainView.ImageList = emptylist;
            SqlConnection myConnection = new SqlConnection(stringbuilder());
            SqlCommand myCommand = new SqlCommand();
            SqlDataReader myReader = null;
            string sql = "";
            string deleteSql = "";
            string botable = "";
            string orderdate = "";
            // The dunning table and its level column depend on Core.neueJTLWawi: with the flag set
            // they are tZahlungsErinnerung and nMahnstufeAktuell, otherwise tmahnung and nStuffe,
            // both looked up in the database named by mandDB.
            if (Core.neueJTLWawi)
            {
                botable = "dbo.tZahlungsErinnerung";
                orderdate = "nMahnstufeAktuell";
            }
            else
            {
                botable = "dbo.tmahnung";
                orderdate = "nStuffe";
            }
            // Holds the fully qualified dErstellt column of the chosen dunning table; the mahntab
            // subquery takes its MAX as datumMahnung.
            deleteSql = mandDB + "." + botable + ".dErstellt";
            // The batch switches to eazybusiness, so unqualified dbo names resolve there, while
            // order, payment, shipping and dunning tables are qualified with mandDB or
            // userClass.mandDB.
            sql = "use eazybusiness ";
            // dErstellt is turned into dd.mm.yyyy text by CONVERT style 104, so a separate
            // dErstelltSort column keeps the raw date for sorting; money columns are rounded to
            // two places and cast to decimal(28,2).
            sql += "SELECT vopAuftrag.[kMandant],vopAuftrag.[kFirma],dbo.vopAuftrag.[kRechnung],[nVOPStatus],[cRechnungsNr], CONVERT(varchar(10), vopAuftrag.dErstellt, 104) AS dErstellt ,mahntab.Mahnstufe as Mahnstufe,[cKundenNr],[cFirma],[cAnrede],[cTitel],[cVorname],dbo.vopAuftrag.[cName],[cStrasse],[cPLZ],[cOrt],[cLand],[cTel],[cFax],[cEMail],[cKundedat],[cMobil],[cHaendler],[cEbayName],[cGeburtstag],  ";
            sql += " [cSperre],'Nicht verfügbar' as Kundengruppename,[nDebitorennr], CAST(ROUND(fwert,2) as decimal(28,2)) as fwert, CAST(ROUND(fZahlung,2) as decimal(28,2)) as fZahlung, CAST(ROUND(fGutschrift,2) as decimal(28,2)) as fGutschrift ";
            sql += " , CAST(ROUND(vopAuftrag.fGutschein,2) as decimal(28,2)) as fGutschein ";
            // prozentGeliefert is 100 once nKomplettAusgeliefert is above zero, otherwise the
            // rounded ProzGeliefert from the Reserviert subquery; with no joined order both are
            // null and so is the result.
            sql = sql + " , CAST(ROUND(vopAuftrag.fRestWert,2) as decimal(28,2)) as fRestWertold , CAST(ROUND(fMahnkosten,2) as decimal(28,2)) as fMahnkosten,[oldnVOPStatus],dVersandt.dVersandt," + userClass.mandDB + ".dbo.tZahlungsart.cName as ZahlArtName " +
                ",  CASE WHEN " + userClass.mandDB + ".dbo.tbestellung.nKomplettAusgeliefert > 0 THEN 100 ELSE CAST(ROUND(Reserviert.ProzGeliefert,0) As int)  END AS prozentGeliefert ";
            // fRestWert prefers the offen amount from dEckdaten and falls back to the rounded
            // fRestWert of vopAuftrag when no order row matched; RMASTATUS is a constant 0 in this
            // list.
            sql += ", eazybusiness.dbo.vopAuftrag.dErstellt AS dErstelltSort,mahntab.datumMahnung as datumMahnung,dEckdaten.gesammt, ISNULL(dEckdaten.offen,CAST(ROUND(vopAuftrag.fRestWert,2) as decimal(28,2))) as fRestWert, eazybusiness.dbo.vopNotizen.cText,0 AS RMASTATUS    ";
            sql = sql + "," + userClass.mandDB + ".dbo.tbestellung.cBestellNr,dbo.tBestellung.kBestellung from dbo.vopAuftrag ";

            // Orders are matched on both invoice key and company; the left joins keep invoices
            // without an order, with all order, payment and shipping columns null.
            sql = sql + " LEFT OUTER JOIN " + userClass.mandDB + ".dbo.tbestellung on eazybusiness.dbo.vopAuftrag.kRechnung = " + userClass.mandDB + ".dbo.tbestellung.tRechnung_kRechnung AND eazybusiness.dbo.vopAuftrag.kFirma = " + userClass.mandDB + ".dbo.tbestellung.kFirma " +
                "LEFT OUTER JOIN " + userClass.mandDB + ".dbo.tZahlungsart on " + userClass.mandDB + ".dbo.tZahlungsart.kZahlungsart = " + userClass.mandDB + ".dbo.tbestellung.kZahlungsart ";

            // mahntab reduces the dunning rows to one per kRechnung so the join cannot multiply
            // invoice rows. Level and date are maxed separately: rows at level 1 and level 2 give
            // Mahnstufe 2 and the newest dErstellt of either row.
            sql = sql + "left outer join ( SELECT kRechnung, MAX(" + mandDB + "." + botable + "." + orderdate + ") as Mahnstufe, MAX(" + deleteSql + ") as datumMahnung FROM  " + mandDB + "." + botable + " GROUP BY " + mandDB + "." + botable + ".kRechnung) AS mahntab ON dbo.vopAuftrag.kRechnung = mahntab.kRechnung ";
            // dVersandt is the earliest dVersendet over all delivery notes of an order, as style
            // 104 text; an order with no shipment gets null.
            sql = sql + " LEFT OUTER JOIN  (SELECT " + userClass.mandDB + ".dbo.tLieferschein.kBestellung, Convert(varchar(10),Min(" + userClass.mandDB + ".dbo.tVersand.dVersendet),104)  AS dVersandt FROM ";
            sql = sql + " " + userClass.mandDB + ".dbo.tLieferschein left outer join  ";
            sql = sql + " " + userClass.mandDB + ".dbo.tVersand on " + userClass.mandDB + ".dbo.tLieferschein.kLieferschein = " + userClass.mandDB + ".dbo.tVersand.kLieferschein  ";
            sql = sql + " GROUP By  " + userClass.mandDB + ".dbo.tLieferschein.kBestellung) AS dVersandt ON " + userClass.mandDB + ".dbo.tbestellung.kBestellung = dVersandt.kBestellung left outer join ";
            // ProzGeliefert is (1 - summed open quantity / summed ordered quantity) * 100 over
            // positions of type 0, 1 and 11. Example: 10 ordered with 4 still open gives (1 - 0.4)
            // * 100 = 60.
            sql = sql + " (SELECT        " + userClass.mandDB + ".dbo.tbestellpos.tBestellung_kBestellung AS kBestellung, (1 - SUM(" + userClass.mandDB + ".Verkauf.tAuftragPositionEckdaten.fAnzahlOffen) / SUM(" + userClass.mandDB + ".dbo.tbestellpos.nAnzahl))  ";
            sql = sql + @"                                                     * 100 AS ProzGeliefert ";
            sql = sql + @"                            FROM            " + userClass.mandDB + ".dbo.tbestellpos LEFT OUTER JOIN ";
            sql = sql + @"                                                      " + userClass.mandDB + ".Verkauf.tAuftragPositionEckdaten ON " + userClass.mandDB + ".dbo.tbestellpos.kBestellPos = " + userClass.mandDB + ".Verkauf.tAuftragPositionEckdaten.kAuftragPosition ";
            sql = sql + @"                            WHERE        (" + userClass.mandDB + ".dbo.tbestellpos.nType IN (0, 1, 11)) ";
            sql = sql + @"                            GROUP BY " + userClass.mandDB + ".dbo.tbestellpos.tBestellung_kBestellung) AS Reserviert ON " + userClass.mandDB + ".dbo.tbestellung.kBestellung = Reserviert.kBestellung ";


            // dEckdaten gives per order the rounded total as gesammt and offen as total minus the
            // rounded sum of payment, credit and voucher. Example: fWert 100.00, fZahlung 30,
            // fGutschrift 10, fGutschein 5 gives offen 55.00.
            sql = sql + " LEFT OUTER JOIN (SELECT " + userClass.mandDB + ".dbo.vBestellungEckDaten.kBestellung,";
            sql = sql + " CAST(ROUND(" + userClass.mandDB + ".dbo.vBestellungEckDaten.fWert, 2) AS decimal(28, 2)) AS gesammt," ;
            sql = sql + " CAST(ROUND(" + userClass.mandDB + ".dbo.vBestellungEckDaten.fWert, 2)- ROUND(" + userClass.mandDB + ".dbo.vBestellungEckDaten.fZahlung + " + userClass.mandDB + ".dbo.vBestellungEckDaten.fGutschrift + " + userClass.mandDB + ".dbo.vBestellungEckDaten.fGutschein, 2) AS decimal(28, 2)) AS offen FROM  " + userClass.mandDB + ".dbo.vBestellungEckDaten) AS dEckdaten ON ";
            sql = sql + " " + userClass.mandDB + ".dbo.tbestellung.kBestellung = dEckdaten.kBestellung";



            // Notes are matched on company, userClass.mandID and invoice key; every matching note
            // row yields its own result row for that invoice.
            sql = sql + " LEFT OUTER JOIN eazybusiness.dbo.vopNotizen on eazybusiness.dbo.vopNotizen.kFirma = " + userClass.kFirma + " AND eazybusiness.dbo.vopNotizen.kMandant = " + userClass.mandID + " and eazybusiness.dbo.vopNotizen.kRechnung = eazybusiness.dbo.vopAuftrag.kRechnung ";
            // sqlfilter, datesqlfilter and whereZahlart are spliced in as raw SQL, so each must
            // already be a complete expression that fits after AND or after the > comparison.
            sql = sql + " where dbo.vopAuftrag.kMandant = " + mandID + " AND dbo.vopAuftrag.kFirma =" + kFirma + " AND ( dbo.vopAuftrag.nVOPStatus = 1000 OR dbo.vopAuftrag.nVOPStatus = 40 OR dbo.vopAuftrag.nVOPStatus = 49  OR dbo.vopAuftrag.nVOPStatus = 52) AND " + sqlfilter + " AND eazybusiness.dbo.vopAuftrag.dErstellt > " + datesqlfilter + " AND " + whereZahlart + " ";
            sql = sql + " ORDER BY " + sqlOrderBack + " " + sqlOrderRichtung;
            // The finished text is stored in listeQuery before execution, so it is kept even if
            // the query then fails.
            listeQuery = sql;
            try
            {
                // Logged before execution so the query text appears in the log also when
                // ExecuteReader throws.
                debitConnect.sql_logging("FilllistePapierkorb -> " + sql);
                myCommand.CommandText = sql;
                myCommand.CommandType = CommandType.Text;
                myCommand.Connection = myConnection;
                myConnection.Open();
                myReader = myCommand.ExecuteReader();
                // Redraw is suspended from here until EndUpdate; the catch only calls EndUpdate
                // when the reader exists, because BeginUpdate comes after ExecuteReader.
                mainView.BeginUpdate();
                int positionCount = 0;
                // The array grows one slot per row and is added in one AddRange after the loop, so
                // the view is filled in a single step.
                BetterListViewItem[] lvItems = new BetterListViewItem[0];
                double ges_betrag = 0;
                // mainViewobj is rebuilt on every load with one mainViewDataTypes per entry of
                // columns, holding that column's reader ordinal. GetOrdinal throws if a listed
                // column is missing from the result, which sends the whole load to the outer
                // catch.
                mainViewobj = null;
                mainViewobj = new List<object>();
                foreach (string col in columns)
                {
                    mainViewDataTypes mvd = new mainViewDataTypes();
                    mvd.index = myReader.GetOrdinal(col);
                    if (col == "cRechnungsNr")
                    {
                        // Remembers where the invoice number sits in the result for other code on
                        // the form.
                        copyRGnrIndex = mvd.index;
                    }
                    mainViewobj.Add(mvd);
                    mvd = null;
                }
                int firstIndex = myReader.GetOrdinal(firstcolumn);
                int kRGIndex = myReader.GetOrdinal("kRechnung");
                // copyRechnung is replaced by an empty dictionary here and is not filled by this
                // loader.
                debitConnect.copyRechnung = null;
                debitConnect.copyRechnung = new Dictionary<string, copyClass>();
                // Ordinals are resolved once before the loop so each row only reads by index.
                int datumMahnungIndex = myReader.GetOrdinal("datumMahnung");
                int mahnstufeIndex = myReader.GetOrdinal("Mahnstufe");
                int cTextIndex = myReader.GetOrdinal("cText");              
                int kBestellungIndex = myReader.GetOrdinal("kBestellung");
                int cKundenNrIndex = myReader.GetOrdinal("cKundenNr");
                int cNameIndex = myReader.GetOrdinal("cName");
                int cVornameIndex = myReader.GetOrdinal("cVorname");
                int cPLZIndex = myReader.GetOrdinal("cPLZ");
                int cStrasseIndex = myReader.GetOrdinal("cStrasse");
                int cOrtIndex = myReader.GetOrdinal("cOrt");
                int cTelIndex = myReader.GetOrdinal("cTel");
                int cRechnungsNrIndex = myReader.GetOrdinal("cRechnungsNr");


                while (myReader.Read())
                {
                    // The open amount is read as text and parsed back; ToString and double.Parse
                    // both use the current culture, so the decimal separator survives the round
                    // trip.
                    ges_betrag = ges_betrag + double.Parse(myReader.GetValue(myReader.GetOrdinal("fRestWert")).ToString());
                    // The slot is added before the item is built, and positionCount advances even
                    // when building the item throws.
                    Array.Resize(ref lvItems, lvItems.Length + 1);
                    try
                    {
                        lvItems[positionCount] = new BetterListViewItem(myReader.GetValue(firstIndex).ToString(), 3);
                        // Sub-items are added in the order of the columns list, so that list alone
                        // decides what each sub-item shows.
                        foreach (mainViewDataTypes mvd in mainViewobj)
                        {
                            lvItems[positionCount].SubItems.Add(myReader.GetValue(mvd.index).ToString());
                        }
                        BetterListViewToolTipInfo info = new BetterListViewToolTipInfo();
                        {
                            info.Location = BetterListViewToolTipLocation.ClosestCorner;
                            info.ToolTipIsBalloon = true;
                            // The tooltip shows dunning level, dunning date and the full note;
                            // null values print as empty text.
                            info.Text = "Mahnstufe " + myReader.GetValue(mahnstufeIndex) + "\r\nMahndatum " + myReader.GetValue(datumMahnungIndex) + "\r\nNotiz:\r\n" + myReader.GetValue(cTextIndex);
                        }
                        lvItems[positionCount].ToolTips.Add(info);
                        // Name carries kRechnung as text and is reused as the tag's kRechnung,
                        // linking the row back to its invoice.
                        lvItems[positionCount].Name = myReader.GetValue(kRGIndex).ToString();
                        // The tag gives later actions on selected rows the keys and customer data
                        // without another query; sperreLevel is always "0" here.
                        lvItemData itemData = new lvItemData()
                        {
                            kFirma = kFirma,
                            kMandant = mandID.ToString(),
                            kRechnung = lvItems[positionCount].Name,
                            sperreLevel = "0",
                            cKundenNr = myReader.GetValue(cKundenNrIndex).ToString(),
                            cName = myReader.GetValue(cNameIndex).ToString(),
                            cVorname = myReader.GetValue(cVornameIndex).ToString(),
                            cOrt = myReader.GetValue(cOrtIndex).ToString(),
                            cPLZ = myReader.GetValue(cPLZIndex).ToString(),
                            cStrasse = myReader.GetValue(cStrasseIndex).ToString(),
                            cTel = myReader.GetValue(cTelIndex).ToString(),
                            notizen = myReader.GetValue(noticeIndex).ToString(),
                            cRechnungsNr = myReader.GetValue(cRechnungsNrIndex).ToString(),
                            kbestellung = myReader.GetValue(kBestellungIndex).ToString()
                        };
                        lvItems[positionCount].Tag = itemData;
                    }
                    catch (Exception ) { }
                    positionCount++;
                }
                bool lvItemsswitch = false;
                // Items are only added when at least one row was read; lvItemsswitch tells
                // reDrawListViewColumns whether the view has items.
                if (positionCount > 0)
                {
                    mainView.Items.AddRange(lvItems);
                    lvItemsswitch = true;
                }
                reDrawListViewColumns(false, lvItemsswitch);
                myReader.Close();
                myConnection.Close();
                // The count is taken from mainView.Items and the total is ges_betrag rounded to
                // two places.
                allepos.Text = "Positionen : " + mainView.Items.Count;
                betragos.Text = "Gesamtbetrag : " + Math.Round(ges_betrag, 2);
                mainView.EndUpdate();
            }
            catch (Exception e)
            {
                // BeginUpdate follows the opening of the reader, so only then is EndUpdate owed.
                if (myReader != null) { myReader.Close(); mainView.EndUpdate(); }
                myConnection.Close();
                // Failures go to the log book with source "VorschlagslisteAuftrag" and level "10";
                // nothing is shown to the user here.
                Program.core.dbsettings.insertLogBuch(mandID.ToString(), userClass.userID, "VorschlagslisteAuftrag", kFirma, "", e.Message, debitConnect.dtNow, "10");
            }
            DebitConnectCore.texte.text.showWelcomeForm(DebitConnectCore.texte.text.tPapierkorb, null);
        }
        /// <summary>
        /// Loads the list for the current action: where is kept in _query and passed with
        /// sqlfilter, whereZahlart, datesqlfilter and orderdate to getVorschlagListe. Rows go to
        /// group 0 or 1 by their mahnstopplvl and, when RMA_ENABLED, to a return-status group from
        /// index 2 onward.
        /// </summary>
        private void fillListe(string where, string sqlWhere)
        {
            bool lvItemsswitch = false;
            try
            {
                int RMAINDEX;
                // Groups are cleared and rebuilt on every load, so the two dunning-stop groups are
                // always created first at indices 0 and 1.
                mainView.ShowGroups = false;
                mainView.Groups.Clear();
                bool showgrp = false;
                mainView.ImageList = emptylist;
                _query = where;
                SqlConnection myConnection = new SqlConnection(stringbuilder());
                SqlCommand myCommand = new SqlCommand();
                myConnection.Open();
                int partab = 0;
                string orderdate = "";
                addmainViewGroup("Rechnungen ohne Mahnstopp");
                addmainViewGroup("Rechnungen mit Mahnstopp");
                partab = 2;
                showgrp = true;
                orderdate = "3";
                // Each return status gets lvGrpIndex equal to its group position counted from 2,
                // which matches only if addmainViewGroup appends in call order. Example: two
                // statuses get indices 2 and 3.
                if (RMA_ENABLED)
                {
                    foreach (RMA_STATIS RMAST in Program.core.retoure.RMA_STATUS_CODES)
                    {
                        RMAST.lvGrpIndex = partab;
                        addmainViewGroup("Retoure : " + RMAST.StatusName);
                        partab++;
                    }
                }
                string sqlAdd = "";
                sqlAdd = Program.core.auftrag.getVorschlagListe(where, sqlfilter, whereZahlart, datesqlfilter, orderdate, false, null);
                listeQuery = sqlAdd;
                myCommand.CommandText = sqlAdd;
                myCommand.CommandType = CommandType.Text;
                myCommand.Connection = myConnection;
                // If ExecuteReader throws, the outer catch handles it before BeginUpdate has been
                // called, so no EndUpdate is owed there.
                SqlDataReader myReader = myCommand.ExecuteReader();
                double ges_betrag = 0;
                mainView.BeginUpdate();
                int positionCount = 0;
                BetterListViewItem[] itm = new BetterListViewItem[0];
                // Failures while reading rows are shown and logged here, then the labels, reader
                // close, column redraw and EndUpdate still run. Rows read so far are dropped,
                // because AddRange only runs after the loop.
                try
                {
                    mainViewobj = null;
                    mainViewobj = new List<object>();
                    foreach (string col in columns)
                    {
                        mainViewDataTypes mvd = new mainViewDataTypes();
                        mvd.index = myReader.GetOrdinal(col);
                        mainViewobj.Add(mvd);
                        mvd = null;
                    }

                    int firstIndex = myReader.GetOrdinal(firstcolumn);
                    int kRGIndex = myReader.GetOrdinal("kRechnung");
                    int fRestWertIndex = myReader.GetOrdinal("fRestWert");
                    int datumMahnungIndex = myReader.GetOrdinal("datumMahnung");
                    int mahnstufeIndex = myReader.GetOrdinal("Mahnstufe");
                    int cLandIndex = myReader.GetOrdinal("cLand");
                    int mahnstopp = myReader.GetOrdinal("mahnstopplvl");
                    int cTextIndex = myReader.GetOrdinal("cText");
                    debitConnect.copyRechnung = null;
                    debitConnect.copyRechnung = new Dictionary<string, copyClass>();
                    // A kostenHighLight value above zero tints the row PeachPuff; the value is
                    // converted through text, so a non-numeric or null value throws into the catch
                    // below.
                    int kostenHighLightIndex = myReader.GetOrdinal("kostenHighLight");
                    int kBestellungIndex = myReader.GetOrdinal("kBestellung");
                    int cKundenNrIndex = myReader.GetOrdinal("cKundenNr");
                    int cNameIndex = myReader.GetOrdinal("cName");
                    int cVornameIndex = myReader.GetOrdinal("cVorname");
                    int cPLZIndex = myReader.GetOrdinal("cPLZ");
                    int cStrasseIndex = myReader.GetOrdinal("cStrasse");
                    int cOrtIndex = myReader.GetOrdinal("cOrt");
                    int cTelIndex = myReader.GetOrdinal("cTel");
                    int cRechnungsNrIndex = myReader.GetOrdinal("cRechnungsNr");
                     // A non-zero RMAINDEX moves the row into the group of the return status with
                     // that code.
                     RMAINDEX = myReader.GetOrdinal("RMAINDEX");

                    // fwert and fRestWert fill both the expand and unexpand fields of the tag, so
                    // both start with identical values.
                    int cGesamt = myReader.GetOrdinal("fwert");
                    int cOffen = myReader.GetOrdinal("fRestWert");
                    int rmaState = myReader.GetOrdinal("RMASTATUS");
                    int zahlartName = myReader.GetOrdinal("ZahlArtName");
                    while (myReader.Read())
                    {
                        ges_betrag = ges_betrag + double.Parse(myReader.GetValue(fRestWertIndex).ToString());
                        Array.Resize(ref itm, itm.Length + 1);
                        itm[positionCount] = new BetterListViewItem(myReader.GetValue(firstIndex).ToString(), 3);
                        string cText = "";
                        foreach (mainViewDataTypes mvd in mainViewobj)
                        {
                            // The note column shows at most ten characters plus "...". Example:
                            // "Kunde angerufen" (15 characters) becomes "Kunde ange...", a note of
                            // exactly ten characters stays as is, and the tooltip and tag keep the
                            // full text.
                            if (mvd.index == cTextIndex)
                            {
                                if (myReader.GetValue(mvd.index).ToString().Length > 0)
                                {
                                    if (myReader.GetValue(mvd.index).ToString().Length > 10)
                                    {
                                        cText = myReader.GetValue(mvd.index).ToString().Substring(0, 10);
                                        cText += "...";
                                    }
                                    else
                                    {
                                        cText = myReader.GetValue(mvd.index).ToString();
                                    }
                                    itm[positionCount].SubItems.Add(cText);
                                }
                                else
                                {
                                    itm[positionCount].SubItems.Add("");
                                }
                            }
                            else
                            {
                                itm[positionCount].SubItems.Add(myReader.GetValue(mvd.index).ToString());
                            }
                        }

                        if (Convert.ToInt32(myReader.GetValue(kostenHighLightIndex).ToString()) > 0)
                        {
                            itm[positionCount].BackColor = System.Drawing.Color.PeachPuff;
                        }

                        BetterListViewToolTipInfo info = new BetterListViewToolTipInfo();
                        {
                            info.Location = BetterListViewToolTipLocation.ClosestCorner;
                            info.ToolTipIsBalloon = true;
                            info.Text = "Mahnstufe " + myReader.GetValue(mahnstufeIndex) + "\r\nMahndatum " + myReader.GetValue(datumMahnungIndex) + "\r\nNotiz:\r\n" + myReader.GetValue(cTextIndex);
                        }
                        itm[positionCount].ToolTips.Add(info);
                        itm[positionCount].Name = myReader.GetValue(kRGIndex).ToString();
                        lvItemData itemData = new lvItemData()
                        {
                            kFirma = kFirma,
                            kMandant = mandID.ToString(),
                            kRechnung = itm[positionCount].Name,
                            sperreLevel = "0",
                            cKundenNr = myReader.GetValue(cKundenNrIndex).ToString(),
                            cName = myReader.GetValue(cNameIndex).ToString(),
                            cVorname = myReader.GetValue(cVornameIndex).ToString(),
                            cOrt = myReader.GetValue(cOrtIndex).ToString(),
                            cPLZ = myReader.GetValue(cPLZIndex).ToString(),
                            cStrasse = myReader.GetValue(cStrasseIndex).ToString(),
                            cTel = myReader.GetValue(cTelIndex).ToString(),
                            notizen = myReader.GetValue(cTextIndex).ToString(),
                            cRechnungsNr = myReader.GetValue(cRechnungsNrIndex).ToString(),
                            mahnstopplvl = myReader.GetValue(mahnstopp).ToString(),
                            cLand = myReader.GetValue(cLandIndex).ToString(),
                            kbestellung = myReader.GetValue(kBestellungIndex).ToString(),
                            zahlartName = myReader.GetValue(zahlartName).ToString(),
                            expandRGNR = myReader.GetValue(cRechnungsNrIndex).ToString(),
                            expandBetrag = myReader.GetValue(cGesamt).ToString(),
                            unexpandBetrag = myReader.GetValue(cGesamt).ToString(),
                            expandOffen = myReader.GetValue(cOffen).ToString(),
                            unexpandOffen = myReader.GetValue(cOffen).ToString()
                        };
                        itm[positionCount].Tag = itemData;

                        // showgrp is set true above, so every row lands in group 0 when
                        // mahnstopplvl reads "0" and in group 1 otherwise.
                        if (showgrp == true)
                        {
                            mainView.ShowGroups = true;
                            if (myReader.GetValue(mahnstopp).ToString() == "0")
                            {
                                itm[positionCount].Group = mainView.Groups[0];
                            }
                            else
                            {
                                itm[positionCount].Group = mainView.Groups[1];
                            }
                        }
                        // The return-status group is assigned after the dunning-stop group and so
                        // replaces it. If no status has the row's code, Find returns null and the
                        // access to lvGrpIndex throws into the catch below.
                        if (RMA_ENABLED == true)
                        {
                            mainView.ShowGroups = true;
                            if (myReader.GetValue(RMAINDEX).ToString() != "0")
                            {
                                RMA_STATIS RMA_STAT = Program.core.retoure.RMA_STATUS_CODES.Find(x => x.statusCode == Convert.ToInt32(myReader.GetValue(RMAINDEX).ToString()));
                                itm[positionCount].Group = mainView.Groups[RMA_STAT.lvGrpIndex];
                            }
                        }
                        positionCount++;
                    }
                    if (positionCount > 0)
                    { 
                        lvItemsswitch = true;
                        mainView.Items.AddRange(itm);
                    }
                }
                catch (Exception e)
                {
                    // The full exception is shown, then logged under "Vorschlagliste", then a
                    // short message asks the user to contact support.
                    MessageBox.Show(e.ToString());
                    Program.core.dbsettings.logExceptions(e, false, "Vorschlagliste", "0");
                    MessageBox.Show("Fehler bein generieren der Liste, Bitte Support Kontaktieren");
                }
                allepos.Text = "Positionen : " + mainView.Items.Count;
                betragos.Text = "Gesamtbetrag : " + Math.Round(ges_betrag, 2);
                myReader.Close();
                reDrawListViewColumns(false, lvItemsswitch);
                mainView.EndUpdate();
                myConnection.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
                Program.core.dbsettings.logExceptions(e, false, "Vorschlagliste", "0");
                MessageBox.Show("Fehler bein generieren der Liste, Bitte Support Kontaktieren");
            }

            // The notice shown depends on action: zeVor, maVor and inVor each have their own text,
            // other actions show none. It runs after success and after failure alike.
            if (action == "zeVor")
            {
                DebitConnectCore.texte.text.showNoticeForm(DebitConnectCore.texte.text.tzeAuftrag, null);
            }
            if (action == "maVor")
            {
                DebitConnectCore.texte.text.showNoticeForm(DebitConnectCore.texte.text.tmaAuftrag, null);
            }
            if (action == "inVor")
            {
                DebitConnectCore.texte.text.showNoticeForm(DebitConnectCore.texte.text.tinAuftrag, null);
            }
        }
        private void fillListeRechnungsDruck(string where, string sqlWhere)
        {
        }


        #region BUTTON ACTIONS

        /// <summary>
        /// Switches the view to the zeVor list. The delete button is enabled unless in demo login;
        /// the send button only when activated is above zero, the login is not a demo and
        /// debitConnect.alleFunktionen is set.
        /// </summary>
        private void zeVor()
        {
            if (!demoLogin)
            {
                deletebtn.Enabled = true;
            }
            filterTable = "trechnung";
            checksubAction();
            // action is set before loading so the notice at the end of fillListe matches;
            // sendbutton.Name names the send action that belongs to this list.
            action = "zeVor";
            sendbutton.Name = "zeVorSend";
            akteneinsicht.Enabled = false;
            if (activated > 0 && !demoLogin && debitConnect.alleFunktionen)
            {
                sendbutton.Enabled = true;
            }
            else
            { sendbutton.Enabled = false; }
            // Items are cleared and columns loaded before fillListe, since it appends to the view
            // and reads the columns list.
            mainView.Items.Clear();
            getColumns();
            fillListe("0", "COUNT");
        }
        /// <summary>
        /// Sends the selected invoices to the print service after four checks in order:
        /// Core.neueJTLWawi, export settings, at least one selected row and online status; each
        /// failed check shows its own message and stops.
        /// </summary>
        private void rgDruckSend()
        {
            if (Core.neueJTLWawi)
            {
                if (Program.core.export.rgExportAllowed())
                {
                    if (mainView.SelectedItems.Count > 0)
                    {
                        if (debitConnect.checkOnlineStatus())
                        {
                            Cursor.Current = Cursors.WaitCursor;
                            try
                            {
                                string token = "";
                                try
                                {
                                    vopLoginClass login = userClass.vopLoginData[kFirma];
                                    // The token is the MD5 of internID1, ":", internID2, today's
                                    // date as yyyy-MM-dd and authcodeplain for the current
                                    // company. If the lookup or hashing throws, the token stays
                                    // empty and the dialog still opens.
                                    token = debitConnect.GetMD5Hash(login.internID1 + ":" + login.internID2 + DateTime.Now.ToString("yyyy-MM-dd") + login.authcodeplain);
                                }
                                catch (Exception)
                                {
                                }
                                // The confirmation dialog receives the service address with the
                                // token and the number of selected rows.
                                _Helper.rechnungsdruckAGB agb = new _Helper.rechnungsdruckAGB("https://gateway.vendor.example/rechnungsdruck.php?token=" + token, mainView.SelectedItems.Count);
                                agb.ShowDialog();
                                // Upload only starts when the user confirmed in the dialog, shown
                                // by agb.beauftragen.
                                if (agb.beauftragen == true)
                                {
                                    int rgCount = 0;
                                    uploadForm = new mainUploadFormDLL();

                                    // The upload dialog is configured through static fields set
                                    // before it is shown; updateMahnstufe is false for the print
                                    // service.
                                    mainUploadFormDLL.aktion = "Druckservice";
                                    mainUploadFormDLL.mandDB = mandDB;
                                    mainUploadFormDLL.mandID = mandID;
                                    mainUploadFormDLL.updateMahnstufe = false;
                                    List<lvItemData> invInput = new List<lvItemData>();
                                    // Every selected row must carry an lvItemData tag, as the
                                    // loaders set, or the cast throws into the catch below;
                                    // rgCount ends equal to the number of selected rows.
                                    foreach (BetterListViewItem bitem in mainView.SelectedItems)
                                    {
                                        invInput.Add((lvItemData)bitem.Tag);
                                        rgCount++;
                                    }
                                    mainUploadFormDLL.inputItems = invInput;
                                    mainUploadFormDLL.syncErg = rgCount;
                                    // uploadForm is replaced by a fresh instance, which is the one
                                    // shown; the static settings set above remain in place.
                                    uploadForm = new mainUploadFormDLL();
                                    mainUploadFormDLL.aktion = "Druckservice";
                                    mainUploadFormDLL.mandDB = mandDB;
                                    mainUploadFormDLL.mandID = mandID;
                                    uploadForm.ShowDialog();
                                }
                            }
                            catch (Exception e)
                            {
                                MessageBox.Show(e.ToString());
                            }
                            // The wait cursor is reset after the dialog closes or an exception was
                            // shown.
                            Cursor.Current = Cursors.Default;
                        }
                        else
                        {
                            MessageBox.Show("Leider ist der Dienst gerade nicht verfügbar. Bitte versuchen Sie es später noch einmal", "Dienst nicht verfügbar", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        MessageBox.Show("Es wurde kein Datensatz ausgewählt", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }

                }
                else
                {
                    MessageBox.Show("Bitte führen Sie die Einstellungen zum Rechnungsexport durch");
                }
            }
            else
            {
                MessageBox.Show("Diese Funktion steht ihnen nur ab Wawi Version 1.0 zur verfügung");
            }

        }
        /// <summary>
        /// Switches the view to the rgDruck list, the same way as zeVor but without touching the
        /// delete button; the send button name leads to rgDruckSend, and loading goes through
        /// fillListeRechnungsDruck with "10".
        /// </summary>
        private void rgDruck()
        {
            filterTable = "trechnung";
            checksubAction();
            action = "rgDruck";
            sendbutton.Name = "rgDruckSend";
            akteneinsicht.Enabled = false;
            if (activated > 0 && !demoLogin && debitConnect.alleFunktionen)
            {
                sendbutton.Enabled = true;
            }
            else
            { sendbutton.Enabled = false; }
            mainView.Items.Clear();
            getColumns();
            fillListeRechnungsDruck("10", "COUNT");
        }

        #endregion

        #region listview events

        /// <summary>
        /// Draws grid lines every 20 pixels across the empty view, starting 20 pixels down.
        /// Example: an inner client bottom of 100 gives lines at y 20, 40, 60 and 80.
        /// </summary>
        private void mainViewFillEmptyGrid(object sender, BetterListViewDrawBackgroundEventArgs eventArgs)
        {
            int height = 20;
            Rectangle rectangle = mainView.ClientRectangleInner;
            Pen pen = new Pen(mainView.ColorGridLines, 1f);
            int y = height;
            while (y < rectangle.Bottom)
            {
                eventArgs.Graphics.DrawLine(pen, rectangle.Left, y, rectangle.Right - 1, y);
                y += height;
            }
            pen.Dispose();
        }

        /// <summary>
        /// Continues the grid below the last item, using that item's outer extended height as
        /// spacing and starting one row below its bottom. Example: bottom 120 and height 22 give
        /// lines at 142, 164 and so on; with no items it falls back to the fixed 20-pixel grid.
        /// </summary>
        private void mainViewFillGridLines(object sender, BetterListViewDrawBackgroundEventArgs eventArgs)
        {
            BetterListView listView = (BetterListView)sender;
            BetterListViewItem item = listView.BottomItem;
            if (item == null)
            {
                mainViewFillEmptyGrid(sender, eventArgs);
                return;
            }
            BetterListViewItemBounds bounds = listView.GetItemBounds(item);
            int height = bounds.BoundsOuterExtended.Height;
            Rectangle rectangle = listView.ClientRectangleInner;
            // The pen is created per paint and disposed after the lines are drawn.
            Pen pen = new Pen(listView.ColorGridLines, 1f);
            int y = bounds.BoundsOuterExtended.Bottom + height;
            while (y < rectangle.Bottom)
            {
                eventArgs.Graphics.DrawLine(pen, rectangle.Left, y, rectangle.Right - 1, y);
                y += height;
            }
            pen.Dispose();
        }

        /// <summary>
        /// Sets the text shown on an empty view: an empty action means no list has been chosen yet,
        /// any other action means the query returned no rows.
        /// </summary>
        private void setmainViewEmptyText()
        {
            string emptinessHeader = "";
            if (action == "")
            {
                emptinessHeader = "Bitte wählen Sie Links im Menü eine Liste aus";
            }
            else
            {
                emptinessHeader = "Keine Positionen gefunden";
            }
            Font font = new Font("Tahoma", 16, FontStyle.Bold);
            mainView.EmptyText = new BetterListViewEmptyText(emptinessHeader, font, Color.RoyalBlue);
        }
        /// <summary>
        /// Shows a waiting message as the empty text, in the same font and colour as
        /// setmainViewEmptyText.
        /// </summary>
        private void setWaitingForQuery()
        {
            string emptinessHeader = "Bitte warten Sie, Bis ihre Daten abgerufen wurden";
            Font font = new Font("Tahoma", 16, FontStyle.Bold);
            mainView.EmptyText = new BetterListViewEmptyText(emptinessHeader, font, Color.RoyalBlue);
        }


        #endregion
    }
}
