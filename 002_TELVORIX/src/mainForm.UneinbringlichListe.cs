/*
 * Loads into the main BetterListView every invoice row whose status has nErledigt set, still shows
 * an open amount and has had no lastLeaBack activity for 14 days. getListUneinbringlich builds one
 * large SQL Server query from the mandant database name, company, date filter and sort settings,
 * then reads it with a SqlDataReader. Each row becomes a list item: its subitems follow the shared
 * columns list, its Tag holds an lvItemData record, and its group and colour come from status
 * flags. Column positions are looked up once before the row loop. Afterwards the count and total
 * labels and the column layout are refreshed between BeginUpdate and EndUpdate, and any failure
 * goes to insertLogBuch rather than to the user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Security.Cryptography;
using System.Resources;
using ComponentOwl.BetterListView;
using System.Net.Http.Headers;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Web.Services;





namespace TELVORIX
{
    public partial class mainForm : Form
    {

        /// <summary>
        /// Rebuilds the form's list state and the view from a single query. Row data goes into the
        /// view and into each item's Tag, the executed SQL text into listeQuery, and the running
        /// open total into the betragos label. The where argument is kept in _query. The mandant's
        /// reminder table, the customer group and the optional return tables are joined in by name,
        /// so the mandant database name must be set before this is called.
        /// </summary>
        private void getListUneinbringlich(string where)
        {
            bool diffgruppen = false;
            if (DebitConnectCore.Core.getRegKey("grpkd") == "true") diffgruppen = true;
            // The merged-case list starts empty for every load.
            zusammengelegteAkten = new List<exPandLvData>();
            // expandItems is true only while a customer number is typed into f_kdnr. It is cleared
            // again at the end of the method after both a normal load and a caught failure.
            if (f_kdnr.Text.Length > 0)
            {
                expandItems = true;

            }

            else
            {


                expandItems = false;
            }

            // BearbeitungKunden is also replaced with an empty list on each call.
            BearbeitungKunden = new List<exPandLvData>();
            int i = 0;
            bool ergebnis = false;
            // Only the "maBear" and "uneinbringlich" actions get the fortSchrittList images. Every
            // other action gets the empty image list, so images set per item later have no picture
            // to show.
            if (action == "maBear" || action == "maBear" || action == "uneinbringlich")
            {
                mainView.ImageList = fortSchrittList;
            }
            else
            {
                mainView.ImageList = emptylist;
            }
            _query = where;
            SqlConnection sqlConDebitConnect = new SqlConnection(stringbuilder());
            SqlCommand sqlcmdDebitConnect = new SqlCommand();
            SqlDataReader sqlReaderDebitConnect = null;
            String strsqlqueryDebitConnect;
            string joinvb = " ";
            string zbStopp = "";

            string DatumQ = "";

            string tab = "";
            string lvlname = "";
            // The reminder columns used below exist only when the core's neueJTLWawi flag is set.
            // Otherwise a message box appears and the method returns before any query is built or
            // any group is added.
            if (DebitConnectCore.Core.neueJTLWawi)
            {
                // Builds the mahnstopplvl column as the invoice's nMahnstop plus the customer's
                // nMahnstopp. For example, 1 plus 0 gives 1. The two LEFT JOINs it depends on are
                // added further down, and if either side is NULL the sum is NULL.
                zbStopp = DebitConnectCore.userClass.mandDB + ".dbo.trechnung.nMahnstop" + " + " + DebitConnectCore.userClass.mandDB + ".dbo.tkunde.nMahnstopp as mahnstopplvl ";
                // tab and lvlname name the reminder table and its level column. The mahntab
                // subquery uses both to find the highest level per invoice.
                tab = "dbo.tZahlungsErinnerung";
                lvlname = "nMahnstufeAktuell";
            }
            else
            {
                MessageBox.Show("JTL-Wawi Version ist für diese Funktion zu alt");
                return;
            }

            // DatumQ is built from the form's own mandDB field, while the other table names use
            // DebitConnectCore.userClass.mandDB.
            DatumQ = mandDB + "." + tab + ".dErstellt";


            // The row loop picks groups by index: 0 is Erledigt, 1 is the part-payment group, 2 is
            // the titled group and 3 is "not processed". That holds only while these four are the
            // only groups, added in this order.
            mainView.ShowGroups = true;
            mainView.Groups.Clear();
            addmainViewGroup("Erledigt");
            addmainViewGroup("Teilzahlungsvereinbarungen Erledigt");
            addmainViewGroup("Titulierte Forderungen Erledigt");
            addmainViewGroup("Akte wurde nicht bearbeitet");

            joinvb += @" INNER JOIN eazybusiness.dbo.vopStatus ON eazybusiness.dbo.vopAuftrag.kMandant = eazybusiness.dbo.vopStatus.kMandant AND eazybusiness.dbo.vopAuftrag.kFirma = eazybusiness.dbo.vopStatus.kFirma AND eazybusiness.dbo.vopAuftrag.kRechnung = eazybusiness.dbo.vopStatus.kRechnung ";

            // The query runs in the fixed database named in the use statement. All mandant tables
            // are reached through three-part names built from mandDB.
            strsqlqueryDebitConnect = "use eazybusiness ";
            strsqlqueryDebitConnect += "SELECT [vopAuftrag].[kMandant],[vopAuftrag].[kFirma],[vopAuftrag].[kRechnung],[nVOPStatus],[vopAuftrag].[cRechnungsNr], Convert(varchar(10), vopAuftrag.dErstellt, 104) AS dErstellt ";
            strsqlqueryDebitConnect += @" ,mahntab.Mahnstufe as Mahnstufe,[vopAuftrag].[cKundenNr],[vopAuftrag].[cFirma],[vopAuftrag].[cAnrede],[vopAuftrag].[cTitel],[vopAuftrag].[cVorname],dbo.vopAuftrag.[cName],[vopAuftrag].[cStrasse],[vopAuftrag].[cPLZ],[vopAuftrag].[cOrt],[vopAuftrag].[cLand],[vopAuftrag].[cTel],[vopAuftrag].[cFax],[vopAuftrag].[cEMail],[vopAuftrag].[cKundedat],[vopAuftrag].[cMobil],[vopAuftrag].[cHaendler],[vopAuftrag].[cEbayName],[vopAuftrag].[cGeburtstag],  ";
            // Every money column is rounded to two places and cast to decimal(28,2). The ToString
            // values read later, such as "0,00", therefore always carry exactly two decimals in
            // the current culture.
            strsqlqueryDebitConnect = strsqlqueryDebitConnect + " [vopAuftrag].[cSperre]," + DebitConnectCore.userClass.mandDB + ".dbo.tKundenGruppe.cName as Kundengruppename,[vopAuftrag].[nDebitorennr], CAST(ROUND(fwert,2) as decimal(28,2)) as fwert, CAST(ROUND(fZahlung,2) as decimal(28,2)) as fZahlung, CAST(ROUND(fGutschrift,2) as decimal(28,2)) as fGutschrift ";
            strsqlqueryDebitConnect += ", CAST(ROUND(vopAuftrag.fGutschein,2) as decimal(28,2)) as fGutschein ";
            strsqlqueryDebitConnect += ", CAST(ROUND(fRestWert,2) as decimal(28,2)) as fRestWertold ";
            strsqlqueryDebitConnect += ", CAST(ROUND(fMahnkosten,2) as decimal(28,2)) as fMahnkosten ";
            strsqlqueryDebitConnect += @",[oldnVOPStatus],[vopStatus].[kMandant],[vopStatus].[kFirma],[vopStatus].[kRechnung] ";
            strsqlqueryDebitConnect += ", CAST(ROUND(fGesamt,2) as decimal(28,2)) as fGesamt ";
            // prozentGeliefert is 100 whenever the order counts as completely delivered. Otherwise
            // it is the rounded ProzGeliefert value from the Reserviert subquery.
            strsqlqueryDebitConnect = strsqlqueryDebitConnect + ", CAST(ROUND(fOffen,2) as decimal(28,2)) as fOffen,[nMandart],[nStatus],[nTituliert],[nTZV],[nErledigt],[nAdresse],[nAdressDat],dbo.vopStatus.lastLea as change ,dVersandt.dVersandt," + DebitConnectCore.userClass.mandDB + ".dbo.tZahlungsart.cName as ZahlArtName ,  CASE WHEN " + DebitConnectCore.userClass.mandDB + ".dbo.tbestellung.nKomplettAusgeliefert > 0 THEN 100 ELSE CAST(ROUND(Reserviert.ProzGeliefert,0) As int)  END AS prozentGeliefert  ";
            // fRestWert prefers the order's computed open amount (dEckdaten.offen). It falls back
            // to the rounded vopAuftrag.fRestWert when no order row joined, and the WHERE clause
            // filters on this same expression.
            strsqlqueryDebitConnect = strsqlqueryDebitConnect + ", eazybusiness.dbo.vopAuftrag.dErstellt AS dErstelltSort ,CONVERT(varchar(10),mahntab.datumMahnung,104) as datumMahnung,dEckdaten.gesammt, ISNULL(dEckdaten.offen,CAST(ROUND(vopAuftrag.fRestWert,2) as decimal(28,2))) as fRestWert, eazybusiness.dbo.vopNotizen.cText,dbo.vopAuftrag.nSperre," + zbStopp + ", ISNULL([vopStatus].[orderhash],'0') as orderhash ";
           
            // Both branches produce a column named RMASTATUS. The GetOrdinal("RMASTATUS") lookup
            // before the loop therefore succeeds whether or not the return tables are joined.
            if (RMA_ENABLED)
            {
                strsqlqueryDebitConnect = strsqlqueryDebitConnect + " ,ISNULL(" + DebitConnectCore.userClass.mandDB + ".dbo.tRMStatusSprache.cName,'') as RMASTATUS ";
            }
            else
            {
                strsqlqueryDebitConnect += ",0 AS RMASTATUS ";
            }
            // kBestellung comes from the left-joined order table, so it reads as DBNull, and then
            // as an empty string, for invoices without an order.
            strsqlqueryDebitConnect = strsqlqueryDebitConnect + "," + DebitConnectCore.userClass.mandDB + ".dbo.tbestellung.cBestellNr," + DebitConnectCore.userClass.mandDB + ".dbo.tBestellung.kBestellung";
            strsqlqueryDebitConnect += " from dbo.vopAuftrag INNER JOIN ";
            strsqlqueryDebitConnect += "dbo.vopStatus ON dbo.vopAuftrag.kMandant = dbo.vopStatus.kMandant AND dbo.vopAuftrag.kFirma = dbo.vopStatus.kFirma AND dbo.vopAuftrag.kRechnung = dbo.vopStatus.kRechnung ";
            strsqlqueryDebitConnect = strsqlqueryDebitConnect + " LEFT OUTER JOIN " + DebitConnectCore.userClass.mandDB + ".dbo.tbestellung on eazybusiness.dbo.vopAuftrag.kRechnung = " + DebitConnectCore.userClass.mandDB + ".dbo.tbestellung.tRechnung_kRechnung  AND eazybusiness.dbo.vopAuftrag.kFirma = " + DebitConnectCore.userClass.mandDB + ".dbo.tbestellung.kFirma  LEFT OUTER JOIN " + DebitConnectCore.userClass.mandDB + ".dbo.tZahlungsart on " + DebitConnectCore.userClass.mandDB + ".dbo.tZahlungsart.kZahlungsart = " + DebitConnectCore.userClass.mandDB + ".dbo.tbestellung.kZahlungsart  ";
            // mahntab reduces the reminder table to one row per kRechnung, holding the highest
            // level and the latest creation date. Without this grouping each invoice would appear
            // once per reminder.
            strsqlqueryDebitConnect = strsqlqueryDebitConnect + "left outer join ( SELECT kRechnung, MAX(" + DebitConnectCore.userClass.mandDB + "." + tab + "." + lvlname + ") as Mahnstufe, MAX(" + DatumQ + ") as datumMahnung FROM  " + DebitConnectCore.userClass.mandDB + "." + tab + " GROUP BY " + DebitConnectCore.userClass.mandDB + "." + tab + ".kRechnung) AS mahntab ON dbo.vopAuftrag.kRechnung = mahntab.kRechnung ";
            // dVersandt takes the earliest shipping date per order across all of its delivery
            // notes and formats it with style 104.
            strsqlqueryDebitConnect = strsqlqueryDebitConnect + " LEFT OUTER JOIN (SELECT " + DebitConnectCore.userClass.mandDB + ".dbo.tLieferschein.kBestellung, Convert(varchar(10),Min(" + DebitConnectCore.userClass.mandDB + ".dbo.tVersand.dVersendet),104)  AS dVersandt FROM ";
            strsqlqueryDebitConnect = strsqlqueryDebitConnect + " " + DebitConnectCore.userClass.mandDB + ".dbo.tLieferschein left outer join  ";
            strsqlqueryDebitConnect = strsqlqueryDebitConnect + " " + DebitConnectCore.userClass.mandDB + ".dbo.tVersand on " + DebitConnectCore.userClass.mandDB + ".dbo.tLieferschein.kLieferschein = " + DebitConnectCore.userClass.mandDB + ".dbo.tVersand.kLieferschein  ";
            strsqlqueryDebitConnect = strsqlqueryDebitConnect + " GROUP By  " + DebitConnectCore.userClass.mandDB + ".dbo.tLieferschein.kBestellung) AS dVersandt ON " + DebitConnectCore.userClass.mandDB + ".dbo.tbestellung.kBestellung = dVersandt.kBestellung left outer join ";
            // ProzGeliefert is (1 minus open quantity divided by ordered quantity) times 100,
            // counted only over position types 0, 1 and 11. For example, 4 ordered with 1 still
            // open gives (1 - 1/4) * 100 = 75.
            strsqlqueryDebitConnect = strsqlqueryDebitConnect + " (SELECT        " + DebitConnectCore.userClass.mandDB + ".dbo.tbestellpos.tBestellung_kBestellung AS kBestellung, (1 - SUM(" + DebitConnectCore.userClass.mandDB + ".Verkauf.tAuftragPositionEckdaten.fAnzahlOffen) / SUM(" + DebitConnectCore.userClass.mandDB + ".dbo.tbestellpos.nAnzahl))  ";
            strsqlqueryDebitConnect = strsqlqueryDebitConnect + "                                                     * 100 AS ProzGeliefert ";
            strsqlqueryDebitConnect = strsqlqueryDebitConnect + "                            FROM            " + DebitConnectCore.userClass.mandDB + ".dbo.tbestellpos LEFT OUTER JOIN ";
            strsqlqueryDebitConnect = strsqlqueryDebitConnect + "                                                      " + DebitConnectCore.userClass.mandDB + ".Verkauf.tAuftragPositionEckdaten ON " + DebitConnectCore.userClass.mandDB + ".dbo.tbestellpos.kBestellPos = " + DebitConnectCore.userClass.mandDB + ".Verkauf.tAuftragPositionEckdaten.kAuftragPosition ";
            strsqlqueryDebitConnect = strsqlqueryDebitConnect + "                            WHERE        (" + DebitConnectCore.userClass.mandDB + ".dbo.tbestellpos.nType IN (0, 1, 11)) ";
            strsqlqueryDebitConnect = strsqlqueryDebitConnect + "                            GROUP BY " + DebitConnectCore.userClass.mandDB + ".dbo.tbestellpos.tBestellung_kBestellung) AS Reserviert ON " + DebitConnectCore.userClass.mandDB + ".dbo.tbestellung.kBestellung = Reserviert.kBestellung ";
            // The credit-note join restricts only the mandant on vopAuftrag and adds no columns of
            // its own to the select list.
            strsqlqueryDebitConnect = strsqlqueryDebitConnect + " LEFT OUTER JOIN " + DebitConnectCore.userClass.mandDB + ".dbo.tgutschrift on " + DebitConnectCore.userClass.mandDB + ".dbo.tgutschrift.kRechnung = dbo.vopAuftrag.kRechnung AND dbo.vopAuftrag.kMandant = " + DebitConnectCore.userClass.mandID.ToString();
            strsqlqueryDebitConnect = strsqlqueryDebitConnect + " LEFT OUTER JOIN (SELECT " + DebitConnectCore.userClass.mandDB + ".dbo.vBestellungEckDaten.kBestellung,";
            strsqlqueryDebitConnect = strsqlqueryDebitConnect + " CAST(ROUND(" + DebitConnectCore.userClass.mandDB + ".dbo.vBestellungEckDaten.fWert, 2) AS decimal(28, 2)) AS gesammt,";
            // offen is the order value minus payments, credits and vouchers, rounded. For example,
            // 100.00 - (40.00 + 10.00 + 0.00) gives 50.00; gesammt is the rounded value itself.
            strsqlqueryDebitConnect = strsqlqueryDebitConnect + " CAST(ROUND(" + DebitConnectCore.userClass.mandDB + ".dbo.vBestellungEckDaten.fWert, 2)- ROUND(" + DebitConnectCore.userClass.mandDB + ".dbo.vBestellungEckDaten.fZahlung + " + DebitConnectCore.userClass.mandDB + ".dbo.vBestellungEckDaten.fGutschrift + " + DebitConnectCore.userClass.mandDB + ".dbo.vBestellungEckDaten.fGutschein, 2) AS decimal(28, 2)) AS offen FROM " + " " + DebitConnectCore.userClass.mandDB + ".dbo.vBestellungEckDaten) AS dEckdaten ON ";
            strsqlqueryDebitConnect = strsqlqueryDebitConnect + " " + DebitConnectCore.userClass.mandDB + ".dbo.tbestellung.kBestellung = dEckdaten.kBestellung";
            // Notes are matched on company, mandant and invoice. The note text arrives as cText
            // and is shortened for the list cell further down.
            strsqlqueryDebitConnect = strsqlqueryDebitConnect + " LEFT OUTER JOIN eazybusiness.dbo.vopNotizen on eazybusiness.dbo.vopNotizen.kFirma = " + DebitConnectCore.userClass.kFirma + " AND eazybusiness.dbo.vopNotizen.kMandant = " + DebitConnectCore.userClass.mandID.ToString() + " and eazybusiness.dbo.vopNotizen.kRechnung = eazybusiness.dbo.vopAuftrag.kRechnung ";
            strsqlqueryDebitConnect = strsqlqueryDebitConnect + " LEFT JOIN " + DebitConnectCore.userClass.mandDB + ".dbo.trechnung on " + DebitConnectCore.userClass.mandDB + ".dbo.trechnung.kRechnung = " + DebitConnectCore.userClass.mandDB + ".dbo.tBestellung.tRechnung_kRechnung ";
            strsqlqueryDebitConnect = strsqlqueryDebitConnect + " LEFT JOIN " + DebitConnectCore.userClass.mandDB + ".dbo.tkunde on " + DebitConnectCore.userClass.mandDB + ".dbo.tkunde.kKunde = " + DebitConnectCore.userClass.mandDB + ".dbo.tBestellung.tKunde_kKunde ";
            if (RMA_ENABLED)
            {
                strsqlqueryDebitConnect = strsqlqueryDebitConnect + "LEFT OUTER JOIN " + DebitConnectCore.userClass.mandDB + ".dbo.tRMRetoure on " + DebitConnectCore.userClass.mandDB + ".dbo.tRMRetoure.kBestellung = " + DebitConnectCore.userClass.mandDB + ".dbo.tbestellung.kBestellung ";
                strsqlqueryDebitConnect = strsqlqueryDebitConnect + "LEFT OUTER JOIN " + DebitConnectCore.userClass.mandDB + ".dbo.tRMStatusSprache on " + DebitConnectCore.userClass.mandDB + ".dbo.tRMRetoure.kRMStatus = " + DebitConnectCore.userClass.mandDB + ".dbo.tRMStatusSprache.kRMStatus ";
            }
            // This join only finds vopRechnung rows with kLaufnr 0 and direction 'X'. The WHERE
            // clause keeps rows where kLaufnr IS NULL, so any invoice that has such a row is left
            // out of the list.
            strsqlqueryDebitConnect = strsqlqueryDebitConnect + " LEFT OUTER JOIN eazybusiness.dbo.vopRechnung on eazybusiness.dbo.vopRechnung.kRechnung = "+ DebitConnectCore.userClass.mandDB + ".dbo.tRechnung.kRechnung and eazybusiness.dbo.vopRechnung.kMandant = " + DebitConnectCore.userClass.mandID.ToString() + " and eazybusiness.dbo.vopRechnung.kLaufnr = 0 and eazybusiness.dbo.vopRechnung.cRichtung = 'X' ";
            // The customer group comes from the mandant's group table by vopAuftrag.kKundenGruppe
            // and appears as Kundengruppename.
            strsqlqueryDebitConnect = strsqlqueryDebitConnect + " left join " + DebitConnectCore.userClass.mandDB + ".dbo.tKundenGruppe on " + DebitConnectCore.userClass.mandDB + ".dbo.tKundenGruppe.kKundenGruppe = dbo.vopAuftrag.kKundenGruppe ";
            
            // The cutoff is today minus 14 days, written as an unquoted eight-digit yyyyMMdd
            // number. The remaining conditions keep only positive open amounts, nErledigt = 1, the
            // current mandant and company, and invoices created after datesqlfilter.
            strsqlqueryDebitConnect = strsqlqueryDebitConnect + " where eazybusiness.dbo.vopStatus.lastLeaBack < " + DateTime.Now.AddDays(-14).ToString("yyyyMMdd") + " AND ISNULL(dEckdaten.offen,CAST(ROUND(vopAuftrag.fRestWert,2) as decimal(28,2))) > 0 AND eazybusiness.dbo.vopStatus.nErledigt = 1 AND  eazybusiness.dbo.vopRechnung.kLaufnr IS NULL AND  dbo.vopAuftrag.kMandant = " + mandID.ToString() + " AND dbo.vopAuftrag.kFirma =" + kFirma + " AND eazybusiness.dbo.vopAuftrag.dErstellt > " + datesqlfilter;
            // Rows with the newest lastLea value ("change") come first. The configured sort column
            // and direction from Program.core.auftrag only order rows within that.
            strsqlqueryDebitConnect = strsqlqueryDebitConnect + " ORDER BY change DESC ," + Program.core.auftrag.sqlOrderBack + " " + Program.core.auftrag.sqlOrderRichtung + " ";
            
            try
            {
                
                    // listeQuery keeps the exact SQL text of this load, and it is logged before
                    // execution.
                    listeQuery = strsqlqueryDebitConnect;
                    

                debitConnect.sql_logging("FilllisteVOP -> " + strsqlqueryDebitConnect);
                        

                    sqlcmdDebitConnect.CommandText = strsqlqueryDebitConnect;
                    sqlcmdDebitConnect.CommandType = CommandType.Text;
                    sqlcmdDebitConnect.Connection = sqlConDebitConnect;
                    sqlConDebitConnect.Open();
                    // The reader stays open for the whole row loop. It is closed at the end of the
                    // loop or in the catch block.
                    sqlReaderDebitConnect = sqlcmdDebitConnect.ExecuteReader();

                    // BeginUpdate holds back repainting until EndUpdate at the end of the try
                    // block or in the catch block.
                    mainView.BeginUpdate();

                    int i2 = 0;
                    // renderedItem starts empty and grows by one slot per row, so i2 always
                    // indexes the slot just added. The whole array is handed to the view in one
                    // AddRange.
                    BetterListViewItem[] renderedItem = new BetterListViewItem[0];
                    // allebetr sums the fRestWert of every row read. It ends up in the betragos
                    // label rounded to two places.
                    double allebetr = 0;

                 



                    mainViewobj = null;
                    // mainViewobj is rebuilt on each load as the list of ordinals for the
                    // configured display columns.
                    mainViewobj = new List<object>();


                    // Ordinals are looked up once here instead of per row. GetOrdinal throws for a
                    // name the SELECT does not produce, and that throw ends the load in the outer
                    // catch.
                    int datum = sqlReaderDebitConnect.GetOrdinal("datumMahnung");
                    int Mahnstufe = sqlReaderDebitConnect.GetOrdinal("Mahnstufe");
                    int notizZusatz = sqlReaderDebitConnect.GetOrdinal("cText");

                    
                    
                    int idkBestellung = sqlReaderDebitConnect.GetOrdinal("kBestellung");

                    int idnSperre = sqlReaderDebitConnect.GetOrdinal("nSperre");
                    int idcKundenNr = sqlReaderDebitConnect.GetOrdinal("cKundenNr");
                    int idcName = sqlReaderDebitConnect.GetOrdinal("cName");
                    int idcVorname = sqlReaderDebitConnect.GetOrdinal("cVorname");
                    int idcPLZ = sqlReaderDebitConnect.GetOrdinal("cPLZ");
                    int idcStrasse = sqlReaderDebitConnect.GetOrdinal("cStrasse");
                    int idcOrt = sqlReaderDebitConnect.GetOrdinal("cOrt");
                    int idcTel = sqlReaderDebitConnect.GetOrdinal("cTel");
                    int idcRechnungsNr = sqlReaderDebitConnect.GetOrdinal("cRechnungsNr");
                    int idmahnstopplvl = sqlReaderDebitConnect.GetOrdinal("mahnstopplvl");
                    int idfwert = sqlReaderDebitConnect.GetOrdinal("fwert");
                    int idfRestWert = sqlReaderDebitConnect.GetOrdinal("fRestWert");
                    int idcLand = sqlReaderDebitConnect.GetOrdinal("cLand");
                    int idRMASTATUS = sqlReaderDebitConnect.GetOrdinal("RMASTATUS");


                // Every name in columns must be one of the query's aliases. The order of columns
                // fixes the order of the subitems added for each row, and copyRGnrIndex records
                // where the invoice number sits.
                foreach (string c in columns)
                {
                    mainViewDataTypes objs = new mainViewDataTypes();
                    objs.index = sqlReaderDebitConnect.GetOrdinal(c);
                    if (c == "cRechnungsNr") copyRGnrIndex = objs.index;
                    


                    mainViewobj.Add(objs);
                    objs = null;
                }


                            // firstcolumn is the column shown first. kRechnung becomes each item's
                            // Name and the key copied into its Tag.
                            int idfirstcolumn = sqlReaderDebitConnect.GetOrdinal(firstcolumn);
                            int idkRechnung = sqlReaderDebitConnect.GetOrdinal("kRechnung");


                debitConnect.copyRechnung = null;
                // copyRechnung is reset to an empty dictionary before any row is read.
                debitConnect.copyRechnung = new Dictionary<string, copyClass>();



                    while (sqlReaderDebitConnect.Read())
                    {
                        
                        // i counts rows for the "Positionen" label. It moves in step with i2,
                        // because any exception between them leaves the loop entirely.
                        i++;
                                        string notizcheck = "";
                   
                        // The decimal is parsed back from its culture-formatted string. A DBNull
                        // here would give an empty string, and the resulting parse error ends the
                        // load.
                        allebetr += double.Parse(sqlReaderDebitConnect.GetValue((sqlReaderDebitConnect.GetOrdinal("fRestWert"))).ToString());



                        Array.Resize(ref renderedItem, renderedItem.Length + 1);

                        // The two layouts differ in the first cell. In these actions the item text
                        // is empty and firstcolumn becomes the first subitem. In the else branch
                        // firstcolumn is the item text, so every later column sits one position
                        // further left.
                        if (action == "inBear" || action == "inErl" || action == "uneinbringlich")
                        {
                            renderedItem[i2] = new BetterListViewItem("", 3);
                            renderedItem[i2].SubItems.Add(sqlReaderDebitConnect.GetValue(idfirstcolumn).ToString());
                            // A row with a positive change value is shaded LightCoral. A NULL
                            // value gives an empty string, which Convert.ToInt32 rejects, and that
                            // aborts the whole load through the outer catch.
                            if (Convert.ToInt32(sqlReaderDebitConnect[sqlReaderDebitConnect.GetOrdinal("change")].ToString()) > 0)
                            {
                                renderedItem[i2].BackColor = Color.LightCoral;
                            }

                            foreach (mainViewDataTypes curtype in mainViewobj)
                            {
                                // Only the note column is shortened. Text longer than 10
                                // characters keeps its first 10 plus "...", so "call back
                                // tomorrow" becomes "call back ...". Text of 10 characters or
                                // fewer is shown whole, and an empty note gives an empty cell.
                                if (curtype.index == notizZusatz)
                                {
                                    if (sqlReaderDebitConnect.GetValue(curtype.index).ToString().Length > 0)
                                    {
                                        if (sqlReaderDebitConnect.GetValue(curtype.index).ToString().Length > 10)
                                        {
                                            notizcheck = sqlReaderDebitConnect.GetValue(curtype.index).ToString().Substring(0, 10);
                                            notizcheck += "...";
                                        }
                                        else
                                        {
                                            notizcheck = sqlReaderDebitConnect.GetValue(curtype.index).ToString();



                                        }
                                        renderedItem[i2].SubItems.Add(notizcheck);
                                    }
                                    else
                                    {
                                        renderedItem[i2].SubItems.Add("");
                                    }
                                }
                                else
                                {
                                    renderedItem[i2].SubItems.Add(sqlReaderDebitConnect.GetValue(curtype.index).ToString());
                                }
                            }

                            // The invoice key is stored as the item Name and copied into the Tag's
                            // kRechnung below.
                            renderedItem[i2].Name = (sqlReaderDebitConnect.GetValue(idkRechnung)).ToString();
                            // The balloon tooltip shows the level, the date and the full note.
                            // DBNull values are rendered as empty text.
                            BetterListViewToolTipInfo tooltipInfo = new BetterListViewToolTipInfo
                            {
                                ToolTipIsBalloon = true, 
                                Location = BetterListViewToolTipLocation.TopCenter,
                                Text = "Mahnstufe " + sqlReaderDebitConnect.GetValue(Mahnstufe)?.ToString() + "\r\nMahndatum " + sqlReaderDebitConnect.GetValue(datum)?.ToString() + "\r\nNotiz:\r\n" + sqlReaderDebitConnect.GetValue(notizZusatz)?.ToString()
                            };
                            renderedItem[i2].ToolTips.Add(tooltipInfo);
                            // getImageIndex receives fGesamt and fOffen as the culture-formatted
                            // strings read from the row.
                            renderedItem[i2].ImageIndex = getImageIndex(sqlReaderDebitConnect.GetValue((sqlReaderDebitConnect.GetOrdinal("fGesamt"))).ToString(), sqlReaderDebitConnect.GetValue((sqlReaderDebitConnect.GetOrdinal("fOffen"))).ToString());

                            // The Tag carries the row's customer and invoice data for later
                            // handlers. In this branch the expand and unexpand amount fields both
                            // start from fwert and fRestWert.
                            lvItemData myBearbeitungKUnde = new lvItemData()
                            {
                                kFirma = kFirma,
                                kMandant = mandID.ToString(),
                                kRechnung = renderedItem[i2].Name,
                                sperreLevel = sqlReaderDebitConnect.GetValue(idnSperre).ToString(),
                                cKundenNr = sqlReaderDebitConnect.GetValue(idcKundenNr).ToString(),
                                cName = sqlReaderDebitConnect.GetValue(idcName).ToString(),
                                cVorname = sqlReaderDebitConnect.GetValue(idcVorname).ToString(),
                                cOrt = sqlReaderDebitConnect.GetValue(idcOrt).ToString(),
                                cPLZ = sqlReaderDebitConnect.GetValue(idcPLZ).ToString(),
                                cStrasse = sqlReaderDebitConnect.GetValue(idcStrasse).ToString(),
                                cTel = sqlReaderDebitConnect.GetValue(idcTel).ToString(),
                                notizen = sqlReaderDebitConnect.GetValue(notizZusatz).ToString(),
                                cRechnungsNr = sqlReaderDebitConnect.GetValue(idcRechnungsNr).ToString(),
                                mahnstopplvl = sqlReaderDebitConnect.GetValue(idmahnstopplvl).ToString(),
                                expandRGNR = sqlReaderDebitConnect.GetValue(idcRechnungsNr).ToString(),
                                expandBetrag = sqlReaderDebitConnect.GetValue(idfwert).ToString(),
                                unexpandBetrag = sqlReaderDebitConnect.GetValue(idfwert).ToString(),
                                expandOffen = sqlReaderDebitConnect.GetValue(idfRestWert).ToString(),
                                unexpandOffen = sqlReaderDebitConnect.GetValue(idfRestWert).ToString(),
                                cLand = sqlReaderDebitConnect.GetValue(idcLand).ToString(),
                                kbestellung = sqlReaderDebitConnect.GetValue(idkBestellung).ToString()

                            };


                            renderedItem[i2].Tag = myBearbeitungKUnde;

                                

                            // Failures inside this block are swallowed. The row is still added,
                            // but with only the subitems and group set before the failure.
                            try
                            {

                                // The row's orderhash, '0' when NULL, is passed together with the
                                // row's index in renderedItem.
                                istAkteZusammengelegt(sqlReaderDebitConnect[sqlReaderDebitConnect.GetOrdinal("orderhash")].ToString(), i2);

                                    ///////////////////////////
                                    /// Betrag
                                    /// //////////////////////////
                                    string betragnoformat = sqlReaderDebitConnect.GetValue((sqlReaderDebitConnect.GetOrdinal("fGesamt"))).ToString();
                                    // Total and open amounts come after the configured columns,
                                    // followed by the three flag columns.
                                    renderedItem[i2].SubItems.Add(betragnoformat);

                                    renderedItem[i2].SubItems.Add(sqlReaderDebitConnect.GetValue((sqlReaderDebitConnect.GetOrdinal("fOffen"))).ToString());
                                // Each flag column shows "+" only when the flag reads exactly "1".
                                // Anything else, including NULL, leaves the cell empty.
                                if (sqlReaderDebitConnect.GetValue((sqlReaderDebitConnect.GetOrdinal("nAdresse"))).ToString() == "1")
                                {
                                    renderedItem[i2].SubItems.Add("+");
                                }
                                else
                                {
                                    renderedItem[i2].SubItems.Add("");
                                }
                                if (sqlReaderDebitConnect.GetValue((sqlReaderDebitConnect.GetOrdinal("nTituliert"))).ToString() == "1")
                                {
                                    renderedItem[i2].SubItems.Add("+");
                                }
                                else
                                {
                                    renderedItem[i2].SubItems.Add("");
                                }
                                if (sqlReaderDebitConnect.GetValue((sqlReaderDebitConnect.GetOrdinal("nTZV"))).ToString() == "1")
                                {
                                    renderedItem[i2].SubItems.Add("+");
                                }
                                else
                                {
                                    renderedItem[i2].SubItems.Add("");
                                }
                                // Group choice works by override, and later checks win. A zero
                                // total goes to group 3 and any other total to group 0. A titled
                                // row then moves to group 2, and a row with a part-payment
                                // agreement moves to group 1 even if it is also titled.
                                renderedItem[i2].Group = mainView.Groups[3];
                                // The check compares text, so it matches only where the current
                                // culture formats zero as "0,00".
                                if (betragnoformat == "0,00")
                                {

                                    renderedItem[i2].Group = mainView.Groups[3];

                                }
                                else
                                {
                                    renderedItem[i2].Group = mainView.Groups[0];
                                }

                                if (sqlReaderDebitConnect.GetValue((sqlReaderDebitConnect.GetOrdinal("nTituliert"))).ToString() == "1")
                                {
                                    renderedItem[i2].Group = mainView.Groups[2];
                                }

                                if (sqlReaderDebitConnect.GetValue((sqlReaderDebitConnect.GetOrdinal("nTZV"))).ToString() == "1")
                                {
                                    renderedItem[i2].Group = mainView.Groups[1];
                                }


                                try
                                {

                                    // An open amount under 0.01 overrides the coral shading with
                                    // LightGreen. fRestwert still finds the fRestWert column
                                    // because GetOrdinal falls back to a case-insensitive match,
                                    // and parse errors are ignored.
                                    if (double.Parse(sqlReaderDebitConnect.GetValue((sqlReaderDebitConnect.GetOrdinal("fRestwert"))).ToString()) < 0.01)
                                    {
                                        renderedItem[i2].BackColor = Color.LightGreen;

                                    }

                                }
                                catch (Exception) { }

                            }

                            catch (Exception)
                            {

                            }

                            
                            sqlReaderDebitConnect[idcKundenNr].ToString();

                            
                        }
                        else
                        {
                            // In this branch the item text is the firstcolumn value, and the
                            // configured columns follow directly as subitems.
                            renderedItem[i2] = new BetterListViewItem((sqlReaderDebitConnect.GetValue(idfirstcolumn)).ToString(), 3);
                    
                            foreach (mainViewDataTypes curtype in mainViewobj)
                            {
                                // The note cell is shortened the same way as in the first branch.
                                if (curtype.index == notizZusatz)
                                {
                                    if (sqlReaderDebitConnect.GetValue(curtype.index).ToString().Length > 0)
                                    {
                                        if (sqlReaderDebitConnect.GetValue(curtype.index).ToString().Length > 10)
                                        {
                                            notizcheck = sqlReaderDebitConnect.GetValue(curtype.index).ToString().Substring(0, 10);
                                            notizcheck += "...";
                                        }
                                        else
                                        {
                                            notizcheck = sqlReaderDebitConnect.GetValue(curtype.index).ToString();



                                        }
                                        renderedItem[i2].SubItems.Add(notizcheck);
                                    }
                                    else
                                    {
                                        renderedItem[i2].SubItems.Add("");
                                    }
                                }
                                else
                                {
                                    renderedItem[i2].SubItems.Add(sqlReaderDebitConnect.GetValue(curtype.index).ToString());
                                }
                            }
                            try
                            {


                                // The same green marking as above is applied, again ignoring
                                // values that fail to parse.
                                if (double.Parse(sqlReaderDebitConnect.GetValue((sqlReaderDebitConnect.GetOrdinal("fRestwert"))).ToString()) < 0.01)
                                {
                                     renderedItem[i2].BackColor = Color.LightGreen;

                                }
                                
                            }
                            catch (Exception) { }




                            renderedItem[i2].Name = (sqlReaderDebitConnect.GetValue(idkRechnung)).ToString();
                            // This tooltip has the same text as the other branch but is anchored
                            // at the bottom centre.
                            BetterListViewToolTipInfo tooltipInfo = new BetterListViewToolTipInfo
                            {
                                Location = BetterListViewToolTipLocation.BottomCenter,
                                ToolTipIsBalloon = true,
                                Text = "Mahnstufe " + sqlReaderDebitConnect.GetValue(Mahnstufe)?.ToString() + "\r\nMahndatum " + sqlReaderDebitConnect.GetValue(datum)?.ToString() + "\r\nNotiz:\r\n" + sqlReaderDebitConnect.GetValue(notizZusatz)?.ToString()
                            };
                            renderedItem[i2].ToolTips.Add(tooltipInfo);

                            // This Tag lacks the expand and unexpand amount fields that the first
                            // branch fills in.
                            lvItemData myBearbeitungKUnde = new lvItemData()
                            {
                                    kFirma = kFirma,
                                    kMandant = mandID.ToString(),
                                    kRechnung = renderedItem[i2].Name,
                                    sperreLevel = sqlReaderDebitConnect.GetValue(idnSperre).ToString(),
                                    cKundenNr = sqlReaderDebitConnect.GetValue(idcKundenNr).ToString(),
                                    cName = sqlReaderDebitConnect.GetValue(idcName).ToString(),
                                    cVorname = sqlReaderDebitConnect.GetValue(idcVorname).ToString(),
                                    cOrt = sqlReaderDebitConnect.GetValue(idcOrt).ToString(),
                                    cPLZ = sqlReaderDebitConnect.GetValue(idcPLZ).ToString(),
                                    cStrasse = sqlReaderDebitConnect.GetValue(idcStrasse).ToString(),
                                    cTel = sqlReaderDebitConnect.GetValue(idcTel).ToString(),
                                    notizen = sqlReaderDebitConnect.GetValue(notizZusatz).ToString(),
                                    cRechnungsNr = sqlReaderDebitConnect.GetValue(idcRechnungsNr).ToString(),
                                    mahnstopplvl = sqlReaderDebitConnect.GetValue(idmahnstopplvl).ToString(),
                                    cLand = sqlReaderDebitConnect.GetValue(idcLand).ToString(),
                                    kbestellung = sqlReaderDebitConnect.GetValue(idkBestellung).ToString()
                                };
                            renderedItem[i2].Tag = myBearbeitungKUnde;

                        }

                        // i2 moves on only after the row has been fully built, so it stays in step
                        // with the array length.
                        i2++;
                        
                    }

                    // Items are added only when at least one row was read. ergebnis passes that
                    // outcome on to reDrawListViewColumns.
                    if (i2 > 0)
                    {

                        ergebnis = true;

                        mainView.Items.AddRange(renderedItem);

                    }

                    // Both the reader and the connection are closed before the view is touched
                    // again, so the connection is released before the redraw.
                    sqlReaderDebitConnect.Close();
                    sqlConDebitConnect.Close();
                    // The labels show the row count and the rounded sum of open amounts, formatted
                    // in the current culture.
                    allepos.Text = "Positionen : " + i.ToString();
                    betragos.Text = "Gesamtbetrag : " + Math.Round(allebetr, 2).ToString();
                    // The column layout is redrawn while repainting is still suspended. EndUpdate
                    // then paints the view once.
                    reDrawListViewColumns(false, ergebnis);
                    mainView.EndUpdate();



            }
                catch (Exception fex)
                {
                // BeginUpdate follows the opening of the reader, so only then is EndUpdate owed.
                if (sqlReaderDebitConnect != null) { sqlReaderDebitConnect.Close(); mainView.EndUpdate(); }
                // The connection is closed on every failure, including failures before the reader
                // was opened.
                sqlConDebitConnect.Close();
                // The full exception text is written to the log book under the "Bearbeitungsliste"
                // label, together with the mandant, user, company and current time.
                Program.core.dbsettings.insertLogBuch(mandID.ToString(), DebitConnectCore.userClass.userID, "Bearbeitungsliste", kFirma, "", fex?.ToString(), debitConnect.dtNow, "10");


                }
            

            // These resets run after both success and a caught failure, so the customer filter set
            // at the start never outlives this load.
            expandItems = false;
            expandKunde = "";


        }
        //ENDE


    }
}
