/*
 * Fills the main BetterListView with invoice rows by building one large SQL Server query over the
 * eazybusiness database and the client database in TorveZoCore.userClass.mandDB, running it, and
 * turning each result row into a list item tagged with an lvItemData. The action field picks the
 * mode. "maBear" and "maErl" join vopStatus, show titled groups and progress images, and fold rows
 * that share an orderhash under an earlier item. Any other action gives a flat list. Reader
 * ordinals are looked up once before the loop. The columns list decides which fields become cells,
 * in its order. The method also replaces shared form state: mainViewobj, copyRechnung, listeQuery,
 * _query and the two total labels.
 */
using ComponentOwl.BetterListView;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;


namespace TELVORIX
{
        public partial class mainForm : Form
    {
        /// <summary>
        /// Shows the invoices whose nVOPStatus is in where. The text is placed as it stands inside
        /// "IN ( ... )", so it must be a comma-separated value list such as "10,20". An empty
        /// string gives "IN (  )", which the server rejects; the outer catch then logs the error
        /// and no items are added. This method appends to mainView.Items and does not clear them.
        /// </summary>
        private void fillListeVOP(string where)
        {
            bool grpkd = TorveZoCore.Core.getRegKey("grpkd") == "true";

            // Both shared lists are replaced with new empty ones on every call, so nothing from
            // the previous fill remains in them.
            zusammengelegteAkten = new List<exPandLvData>();

            // expandItems is true only while f_kdnr holds a customer number. It is set back to
            // false at the end of the method, so it keeps this value only during the fill.
            if (f_kdnr.Text.Length > 0)
            {
                expandItems = true;
            }
            else
            {
                expandItems = false;
            }
            BearbeitungKunden = new List<exPandLvData>();
            // cntAll counts every row read, merged ones included. worked records whether any item
            // was added and is passed on to reDrawListViewColumns.
            int cntAll = 0;
            bool worked = false;

            // Progress images from fortSchrittList are used only in the two status modes; every
            // other action switches the view to emptylist.
            if (action == "maBear" || action == "maErl")
            {
                mainView.ImageList = fortSchrittList;
            }
            else
            {
                mainView.ImageList = emptylist;
            }

            // _query keeps the raw status list of the last call; listeQuery later receives the
            // full SQL text.
            _query = where;
            SqlConnection conn = new SqlConnection(stringbuilder());
            SqlCommand SqlCmd = new SqlCommand();
            // dr1 stays null until ExecuteReader succeeds, and the catch handler tests it before
            // closing.
            SqlDataReader dr1 = null;
            string sql;
            string qhelp = " ";
            string fromhelp;
            string mahntab;
            string mahnDate;
            // The neueJTLWawi flag selects the schema variant. With the flag, mahnstopplvl is
            // trechnung.nMahnstop plus tkunde.nMahnstopp, and the stage is read from
            // nMahnstufeAktuell in tZahlungsErinnerung. For example, values 1 and 2 give
            // mahnstopplvl 3. Without the flag, mahnstopplvl is the constant 0 and tmahnung with
            // nStuffe is used.
            if (TorveZoCore.Core.neueJTLWawi)
            {
                fromhelp = TorveZoCore.userClass.mandDB + ".dbo.trechnung.nMahnstop + " + TorveZoCore.userClass.mandDB + ".dbo.tkunde.nMahnstopp as mahnstopplvl ";
                mahntab = "dbo.tZahlungsErinnerung";
                mahnDate = "nMahnstufeAktuell";
            }
            else
            {
                fromhelp = " 0 as mahnstopplvl ";
                mahntab = "dbo.tmahnung";
                mahnDate = "nStuffe";
            }
            // mahnDatum is prefixed with the form's mandDB field, while mahnDate is prefixed with
            // TorveZoCore.userClass.mandDB. Both end up naming a column of the chosen dunning
            // table.
            string mahnDatum = mandDB + "." + mahntab + ".dErstellt";
            mahnDate = TorveZoCore.userClass.mandDB + "." + mahntab + "." + mahnDate;

            // Both status modes add the INNER JOIN to vopStatus, so only invoices with a status
            // row are listed. They also select change, orderhash, fGesamt, fOffen, nTituliert,
            // nTZV and nAdresse, which the row loop reads by name only in this branch.
            if (action == "maBear" || action == "maErl")
            {
                if (action == "maBear")
                {
                    // The groups are rebuilt in a fixed order because the row loop addresses them
                    // by position. Groups[0] to Groups[4] are the five titles added here, in this
                    // sequence.
                    mainView.ShowGroups = true;
                    mainView.Groups.Clear();

                    addmainViewGroup("Laufende Inkasso Bearbeitung");
                    addmainViewGroup("Teilzahlungsvereinbarungen");
                    addmainViewGroup("Titulierte Forderungen");
                    addmainViewGroup("Akte wird in Kürze bearbeitet");
                    addmainViewGroup("Akte im Mahnservice");
                }
                else
                {
                    // In maErl mode these four titles take positions 0 to 3 in this order. The row
                    // loop's Groups[n] indices therefore land on them.
                    mainView.ShowGroups = true;
                    mainView.Groups.Clear();
                    addmainViewGroup("Erledigt");
                    addmainViewGroup("Teilzahlungsvereinbarungen Erledigt");
                    addmainViewGroup("Titulierte Forderungen Erledigt");
                    addmainViewGroup("Akte wurde nicht bearbeitet");
                }
                qhelp += " INNER JOIN eazybusiness.dbo.vopStatus ON eazybusiness.dbo.vopAuftrag.kMandant = eazybusiness.dbo.vopStatus.kMandant AND eazybusiness.dbo.vopAuftrag.kFirma = eazybusiness.dbo.vopStatus.kFirma AND eazybusiness.dbo.vopAuftrag.kRechnung = eazybusiness.dbo.vopStatus.kRechnung ";
                // The batch starts with "use eazybusiness" so that the unqualified dbo.vopAuftrag
                // and dbo.vopStatus resolve there. Client tables are qualified with the client
                // database name.
                sql = "use eazybusiness ";
                // CONVERT style 104 formats dates as dd.mm.yyyy for display. dErstelltSort,
                // further down, keeps the raw datetime.
                sql += "SELECT [vopAuftrag].[kMandant],[vopAuftrag].[kFirma],[vopAuftrag].[kRechnung],[nVOPStatus],[vopAuftrag].[cRechnungsNr], Convert(varchar(10), vopAuftrag.dErstellt, 104) AS dErstellt ";
                sql += " ,mahntab.Mahnstufe as Mahnstufe,[vopAuftrag].[cKundenNr],[vopAuftrag].[cFirma],[vopAuftrag].[cAnrede],[vopAuftrag].[cTitel],[vopAuftrag].[cVorname],dbo.vopAuftrag.[cName],[vopAuftrag].[cStrasse],[vopAuftrag].[cPLZ],[vopAuftrag].[cOrt],[vopAuftrag].[cLand],[vopAuftrag].[cTel],[vopAuftrag].[cFax],[vopAuftrag].[cEMail],[vopAuftrag].[cKundedat],[vopAuftrag].[cMobil],[vopAuftrag].[cHaendler],[vopAuftrag].[cEbayName],[vopAuftrag].[cGeburtstag],  ";
                // Amounts are rounded to two places and cast to decimal(28,2), so their text
                // carries two fraction digits. The merge code and the total parse that text back
                // into numbers.
                sql = sql + " [vopAuftrag].[cSperre]," + TorveZoCore.userClass.mandDB + ".dbo.tKundenGruppe.cName as Kundengruppename,[vopAuftrag].[nDebitorennr], CAST(ROUND(fwert,2) as decimal(28,2)) as fwert, CAST(ROUND(fZahlung,2) as decimal(28,2)) as fZahlung, CAST(ROUND(fGutschrift,2) as decimal(28,2)) as fGutschrift ";
                sql += ", CAST(ROUND(vopAuftrag.fGutschein,2) as decimal(28,2)) as fGutschein ";

                // The stored remainder is kept as fRestWertold; the name fRestWert is reused below
                // for the figure recomputed from order data.
                sql += ", CAST(ROUND(fRestWert,2) as decimal(28,2)) as fRestWertold ";
                sql += ", CAST(ROUND(fMahnkosten,2) as decimal(28,2)) as fMahnkosten ";
                sql += ",[oldnVOPStatus],[vopStatus].[kMandant],[vopStatus].[kFirma],[vopStatus].[kRechnung] ";
                sql += ", CAST(ROUND(fGesamt,2) as decimal(28,2)) as fGesamt ";
                // prozentGeliefert is 100 when the order's nKomplettAusgeliefert is above 0.
                // Otherwise it is the rounded ProzGeliefert from the Reserviert subquery, and it
                // is NULL when no order or position matches.
                sql = sql + ", CAST(ROUND(fOffen,2) as decimal(28,2)) as fOffen,[nMandart],[nStatus],[nTituliert],[nTZV],[nErledigt],[nAdresse],[nAdressDat],dbo.vopStatus.lastLea as change ,dVersandt.dVersandt," + TorveZoCore.userClass.mandDB + ".dbo.tZahlungsart.cName as ZahlArtName " +
                ",  CASE " +
                "WHEN " + TorveZoCore.userClass.mandDB + ".dbo.tbestellung.nKomplettAusgeliefert > 0 THEN 100 " +
                "ELSE CAST(ROUND(Reserviert.ProzGeliefert,0) As int) " +
                " END AS prozentGeliefert  ";
                // fRestWert prefers dEckdaten.offen and falls back to the rounded
                // vopAuftrag.fRestWert when the invoice has no matching order. orderhash becomes
                // '0' when vopStatus holds none; this is the key later passed to
                // istAkteZusammengelegt.
                sql = sql + ", eazybusiness.dbo.vopAuftrag.dErstellt AS dErstelltSort " +
                  ",CONVERT(varchar(10),mahntab.datumMahnung,104) as datumMahnung,dEckdaten.gesammt, ISNULL(dEckdaten.offen,CAST(ROUND(vopAuftrag.fRestWert,2) as decimal(28,2))) as fRestWert, " +
                  "eazybusiness.dbo.vopNotizen.cText,dbo.vopAuftrag.nSperre," + fromhelp + ", " +
                  "ISNULL([vopStatus].[orderhash],'0') as orderhash ";
                // RMASTATUS is selected either way, so GetOrdinal("RMASTATUS") below finds the
                // column. With RMA it is the joined status name or an empty string; without RMA it
                // is the constant 0.
                if (RMA_ENABLED)
                {
                    sql = sql + " ,ISNULL(" + TorveZoCore.userClass.mandDB + ".dbo.tRMStatusSprache.cName,'') as RMASTATUS ";
                }
                else
                {
                    sql += ",0 AS RMASTATUS ";
                }
                // kBestellung feeds lvItemData.kbestellung. For an invoice without a matching
                // order it is NULL and arrives as empty text.
                sql = sql + "," + TorveZoCore.userClass.mandDB + ".dbo.tbestellung.cBestellNr," + TorveZoCore.userClass.mandDB + ".dbo.tBestellung.kBestellung";
				sql += " from dbo.vopAuftrag INNER JOIN " +
                "dbo.vopStatus ON dbo.vopAuftrag.kMandant = dbo.vopStatus.kMandant AND dbo.vopAuftrag.kFirma = dbo.vopStatus.kFirma AND dbo.vopAuftrag.kRechnung = dbo.vopStatus.kRechnung ";
                // LEFT joins keep every invoice even when it has no order. tbestellung matches on
                // both the invoice key and kFirma, and tZahlungsart hangs off the order's payment
                // type.
                sql = sql + " LEFT OUTER JOIN " + TorveZoCore.userClass.mandDB + ".dbo.tbestellung on eazybusiness.dbo.vopAuftrag.kRechnung = " +
                    TorveZoCore.userClass.mandDB + ".dbo.tbestellung.tRechnung_kRechnung  AND eazybusiness.dbo.vopAuftrag.kFirma = " +
                    TorveZoCore.userClass.mandDB + ".dbo.tbestellung.kFirma  LEFT OUTER JOIN " + TorveZoCore.userClass.mandDB +
                    ".dbo.tZahlungsart on " + TorveZoCore.userClass.mandDB + ".dbo.tZahlungsart.kZahlungsart = " + TorveZoCore.userClass.mandDB + ".dbo.tbestellung.kZahlungsart  ";
                // This subquery collapses all reminders of one invoice into a single row, so the
                // join cannot repeat invoice rows. Reminders at stages 1 and 2 give Mahnstufe 2.
                // datumMahnung is the newest reminder date, taken independently of the stage.
                sql = sql + "left outer join ( SELECT kRechnung, MAX(" + mahnDate + ") as Mahnstufe, MAX(" + mahnDatum + ") as datumMahnung FROM  " + TorveZoCore.userClass.mandDB + "." + mahntab + " GROUP BY " + TorveZoCore.userClass.mandDB + "." + mahntab + ".kRechnung) AS mahntab ON dbo.vopAuftrag.kRechnung = mahntab.kRechnung ";
                // dVersandt is the earliest shipping date across all delivery notes of an order,
                // as dd.mm.yyyy text. An order without shipments gets NULL.
                sql = sql + " LEFT OUTER JOIN (SELECT " + TorveZoCore.userClass.mandDB + ".dbo.tLieferschein.kBestellung, Convert(varchar(10),Min(" + TorveZoCore.userClass.mandDB + ".dbo.tVersand.dVersendet),104)  AS dVersandt FROM ";
                sql = sql + " " + TorveZoCore.userClass.mandDB + ".dbo.tLieferschein left outer join  ";
                sql = sql + " " + TorveZoCore.userClass.mandDB + ".dbo.tVersand on " + TorveZoCore.userClass.mandDB + ".dbo.tLieferschein.kLieferschein = " + TorveZoCore.userClass.mandDB + ".dbo.tVersand.kLieferschein  ";
                sql = sql + " GROUP By  " + TorveZoCore.userClass.mandDB + ".dbo.tLieferschein.kBestellung) AS dVersandt ON " + TorveZoCore.userClass.mandDB + ".dbo.tbestellung.kBestellung = dVersandt.kBestellung left outer join ";
                // ProzGeliefert is (1 - summed open quantity / summed ordered quantity) * 100,
                // taken over positions whose nType is 0, 1 or 11. For example, 10 ordered with 4
                // still open gives (1 - 0.4) * 100 = 60.
                sql = sql + " (SELECT        " + TorveZoCore.userClass.mandDB + ".dbo.tbestellpos.tBestellung_kBestellung AS kBestellung, (1 - SUM(" + TorveZoCore.userClass.mandDB + ".Verkauf.tAuftragPositionEckdaten.fAnzahlOffen) / SUM(" + TorveZoCore.userClass.mandDB + ".dbo.tbestellpos.nAnzahl)) " +
                                   "                                                    * 100 AS ProzGeliefert ";
                sql = sql + "                            FROM            " + TorveZoCore.userClass.mandDB + ".dbo.tbestellpos LEFT OUTER JOIN ";
                sql = sql + "                                                      " + TorveZoCore.userClass.mandDB + ".Verkauf.tAuftragPositionEckdaten ON " + TorveZoCore.userClass.mandDB + ".dbo.tbestellpos.kBestellPos = " + TorveZoCore.userClass.mandDB + ".Verkauf.tAuftragPositionEckdaten.kAuftragPosition ";
                sql = sql + "                            WHERE        (" + TorveZoCore.userClass.mandDB + ".dbo.tbestellpos.nType IN (0, 1, 11)) ";
                sql = sql + "                            GROUP BY " + TorveZoCore.userClass.mandDB + ".dbo.tbestellpos.tBestellung_kBestellung) AS Reserviert ON " + TorveZoCore.userClass.mandDB + ".dbo.tbestellung.kBestellung = Reserviert.kBestellung ";
                // tgutschrift is joined on the invoice key, limited to rows whose kMandant equals
                // the logged-in client's mandID.
                sql = sql + " LEFT OUTER JOIN " + TorveZoCore.userClass.mandDB + ".dbo.tgutschrift on " + TorveZoCore.userClass.mandDB + ".dbo.tgutschrift.kRechnung = dbo.vopAuftrag.kRechnung AND dbo.vopAuftrag.kMandant = " + TorveZoCore.userClass.mandID.ToString();
                // dEckdaten gives each order its rounded total, gesammt, and offen =
                // ROUND(fWert,2) - ROUND(fZahlung + fGutschrift + fGutschein,2). For example,
                // fWert 119.00 with 50.00 paid, a 9.00 credit and no voucher gives offen 60.00.
                sql = sql + " LEFT OUTER JOIN (SELECT " + TorveZoCore.userClass.mandDB + ".dbo.vBestellungEckDaten.kBestellung,";
                sql = sql + " CAST(ROUND(" + TorveZoCore.userClass.mandDB + ".dbo.vBestellungEckDaten.fWert, 2) AS decimal(28, 2)) AS gesammt,";
                sql = sql + " CAST(ROUND(" + TorveZoCore.userClass.mandDB + ".dbo.vBestellungEckDaten.fWert, 2)- ROUND(" + TorveZoCore.userClass.mandDB + ".dbo.vBestellungEckDaten.fZahlung + " + TorveZoCore.userClass.mandDB + ".dbo.vBestellungEckDaten.fGutschrift + " + TorveZoCore.userClass.mandDB + ".dbo.vBestellungEckDaten.fGutschein, 2) AS decimal(28, 2)) AS offen FROM " +
                    " " + TorveZoCore.userClass.mandDB + ".dbo.vBestellungEckDaten) AS dEckdaten ON ";
                sql = sql + " " + TorveZoCore.userClass.mandDB + ".dbo.tbestellung.kBestellung = dEckdaten.kBestellung";
                // Notes are matched per invoice for the current firm and client. cText feeds the
                // shortened note cell, the tooltip and lvItemData.notizen.
                sql = sql + " LEFT OUTER JOIN eazybusiness.dbo.vopNotizen on eazybusiness.dbo.vopNotizen.kFirma = " + TorveZoCore.userClass.kFirma + " AND eazybusiness.dbo.vopNotizen.kMandant = " + TorveZoCore.userClass.mandID.ToString() + " and eazybusiness.dbo.vopNotizen.kRechnung = eazybusiness.dbo.vopAuftrag.kRechnung ";
                // trechnung and tkunde are joined so that mahnstopplvl can add their dunning-stop
                // values in the neueJTLWawi variant.
                sql = sql + " LEFT JOIN " + TorveZoCore.userClass.mandDB + ".dbo.trechnung on " + TorveZoCore.userClass.mandDB + ".dbo.trechnung.kRechnung = " + TorveZoCore.userClass.mandDB + ".dbo.tBestellung.tRechnung_kRechnung ";
                sql = sql + " LEFT JOIN " + TorveZoCore.userClass.mandDB + ".dbo.tkunde on " + TorveZoCore.userClass.mandDB + ".dbo.tkunde.kKunde = " + TorveZoCore.userClass.mandDB + ".dbo.tBestellung.tKunde_kKunde ";
                if (RMA_ENABLED)
                {
                    // The return joins are added only with RMA_ENABLED, matching the RMASTATUS
                    // select above. The select and the joins must be switched together, or the
                    // column reference fails.
                    sql = sql + "LEFT OUTER JOIN " + TorveZoCore.userClass.mandDB + ".dbo.tRMRetoure on " + TorveZoCore.userClass.mandDB + ".dbo.tRMRetoure.kBestellung = " + TorveZoCore.userClass.mandDB + ".dbo.tbestellung.kBestellung ";
                    sql = sql + "LEFT OUTER JOIN " + TorveZoCore.userClass.mandDB + ".dbo.tRMStatusSprache on " + TorveZoCore.userClass.mandDB + ".dbo.tRMRetoure.kRMStatus = " + TorveZoCore.userClass.mandDB + ".dbo.tRMStatusSprache.kRMStatus ";
                }
                // Kundengruppename comes from this join through vopAuftrag.kKundenGruppe.
                sql = sql + " left join " + TorveZoCore.userClass.mandDB + ".dbo.tKundenGruppe on " + TorveZoCore.userClass.mandDB + ".dbo.tKundenGruppe.kKundenGruppe = dbo.vopAuftrag.kKundenGruppe ";
                // sqlfilter and datesqlfilter are inserted as SQL text. sqlfilter must be a
                // complete boolean condition, and datesqlfilter a value the server can compare
                // with dErstellt.
                sql = sql + " where dbo.vopAuftrag.kMandant = " + mandID.ToString() + " AND dbo.vopAuftrag.kFirma =" + kFirma + " AND dbo.vopAuftrag.nVOPStatus IN( " + where + " ) AND "
                    + sqlfilter + " AND eazybusiness.dbo.vopAuftrag.dErstellt > " + datesqlfilter;
                // Rows with the highest change value come first, then the user's chosen sort
                // column and direction from Program.core.auftrag.
                sql = sql + " ORDER BY change DESC ," + Program.core.auftrag.sqlOrderBack + " " + Program.core.auftrag.sqlOrderRichtung + " ";
            }
            else
            {

                // The plain mode repeats the select and joins without vopStatus. Its columns
                // change, orderhash, fGesamt, fOffen, nTituliert and nTZV therefore do not exist,
                // and the loop reads them only in the status branch.
                sql = "use eazybusiness ";
                sql = sql + "SELECT vopAuftrag.[kMandant],vopAuftrag.[kFirma],[vopAuftrag].[kRechnung],[nVOPStatus],vopAuftrag.[cRechnungsNr], CONVERT(varchar(10), vopAuftrag.dErstellt, 104) AS dErstellt ";

                sql = sql + ",mahntab.Mahnstufe as Mahnstufe,vopAuftrag.[cKundenNr],vopAuftrag.[cFirma],vopAuftrag.[cAnrede],vopAuftrag.[cTitel],vopAuftrag.[cVorname],dbo.vopAuftrag.[cName],vopAuftrag.[cStrasse],vopAuftrag.[cPLZ],vopAuftrag.[cOrt],vopAuftrag.[cLand],vopAuftrag.[cTel],vopAuftrag.[cFax],vopAuftrag.[cEMail],vopAuftrag.[cKundedat],vopAuftrag.[cMobil],vopAuftrag.[cHaendler],vopAuftrag.[cEbayName],vopAuftrag.[cGeburtstag],  ";
                sql = sql + " vopAuftrag.[cSperre]," + TorveZoCore.userClass.mandDB + ".dbo.tKundenGruppe.cName as Kundengruppename,vopAuftrag.[nDebitorennr], CAST(ROUND(fwert,2) as decimal(28,2)) as fwert, CAST(ROUND(fZahlung,2) as decimal(28,2)) as fZahlung, CAST(ROUND(fGutschrift,2) as decimal(28,2)) as fGutschrift ";
                sql += " , CAST(ROUND(vopAuftrag.fGutschein,2) as decimal(28,2)) as fGutschein ";
                sql = sql + " , CAST(ROUND(vopAuftrag.fRestWert,2) as decimal(28,2)) as fRestWertold , CAST(ROUND(fMahnkosten,2) as decimal(28,2)) as fMahnkosten,[oldnVOPStatus],dVersandt.dVersandt," + TorveZoCore.userClass.mandDB + ".dbo.tZahlungsart.cName as ZahlArtName ,  CASE " +
                "WHEN " + TorveZoCore.userClass.mandDB + ".dbo.tbestellung.nKomplettAusgeliefert > 0 THEN 100 " +
                "ELSE CAST(ROUND(Reserviert.ProzGeliefert,0) As int) " +
                " END AS prozentGeliefert ";
                sql = sql + " , eazybusiness.dbo.vopAuftrag.dErstellt AS dErstelltSort,CONVERT(varchar(10),mahntab.datumMahnung,104) as datumMahnung,dEckdaten.gesammt, ISNULL(dEckdaten.offen,CAST(ROUND(vopAuftrag.fRestWert,2) as decimal(28,2))) as fRestWert , eazybusiness.dbo.vopNotizen.cText,dbo.vopAuftrag.nSperre," + fromhelp;
                if (RMA_ENABLED)
                {
                    sql = sql + " ,ISNULL(" + TorveZoCore.userClass.mandDB + ".dbo.tRMStatusSprache.cName,'') as RMASTATUS ";
                }
                else
                {
                    sql += ", 0 AS RMASTATUS ";
                }
                sql = sql + "," + TorveZoCore.userClass.mandDB + ".dbo.tbestellung.cBestellNr," + TorveZoCore.userClass.mandDB + ".dbo.tBestellung.kBestellung";
                // Without the vopStatus join, invoices that have no status row are listed too.
                sql += " from dbo.vopAuftrag ";
                sql = sql + " LEFT OUTER JOIN " + TorveZoCore.userClass.mandDB + ".dbo.tbestellung on eazybusiness.dbo.vopAuftrag.kRechnung = " + TorveZoCore.userClass.mandDB + ".dbo.tbestellung.tRechnung_kRechnung AND eazybusiness.dbo.vopAuftrag.kFirma = " + TorveZoCore.userClass.mandDB + ".dbo.tbestellung.kFirma LEFT OUTER JOIN " + TorveZoCore.userClass.mandDB + ".dbo.tZahlungsart on " + TorveZoCore.userClass.mandDB + ".dbo.tZahlungsart.kZahlungsart = " + TorveZoCore.userClass.mandDB + ".dbo.tbestellung.kZahlungsart ";
                sql = sql + "left outer join ( SELECT kRechnung, MAX(" + mahnDate + ") as Mahnstufe, MAX(" + mahnDatum + ") as datumMahnung FROM  " + TorveZoCore.userClass.mandDB + "." + mahntab + " GROUP BY " + TorveZoCore.userClass.mandDB + "." + mahntab + ".kRechnung) AS mahntab ON dbo.vopAuftrag.kRechnung = mahntab.kRechnung ";
                sql = sql + " LEFT OUTER JOIN  (SELECT " + TorveZoCore.userClass.mandDB + ".dbo.tLieferschein.kBestellung, Convert(varchar(10),Min(" + TorveZoCore.userClass.mandDB + ".dbo.tVersand.dVersendet),104)  AS dVersandt FROM ";
                sql = sql + " " + TorveZoCore.userClass.mandDB + ".dbo.tLieferschein left outer join  ";
                sql = sql + " " + TorveZoCore.userClass.mandDB + ".dbo.tVersand on " + TorveZoCore.userClass.mandDB + ".dbo.tLieferschein.kLieferschein = " + TorveZoCore.userClass.mandDB + ".dbo.tVersand.kLieferschein  ";
                sql = sql + " GROUP By  " + TorveZoCore.userClass.mandDB + ".dbo.tLieferschein.kBestellung) AS dVersandt ON " + TorveZoCore.userClass.mandDB + ".dbo.tbestellung.kBestellung = dVersandt.kBestellung left outer join ";
                sql = sql + " (SELECT        " + TorveZoCore.userClass.mandDB + ".dbo.tbestellpos.tBestellung_kBestellung AS kBestellung, (1 - SUM(" + TorveZoCore.userClass.mandDB + ".Verkauf.tAuftragPositionEckdaten.fAnzahlOffen) / SUM(" + TorveZoCore.userClass.mandDB + ".dbo.tbestellpos.nAnzahl)) " +
                                   "                                                    * 100 AS ProzGeliefert ";
                sql = sql + "                            FROM            " + TorveZoCore.userClass.mandDB + ".dbo.tbestellpos LEFT OUTER JOIN ";
                sql = sql + "                                                      " + TorveZoCore.userClass.mandDB + ".Verkauf.tAuftragPositionEckdaten ON " + TorveZoCore.userClass.mandDB + ".dbo.tbestellpos.kBestellPos = " + TorveZoCore.userClass.mandDB + ".Verkauf.tAuftragPositionEckdaten.kAuftragPosition ";
                sql = sql + "                            WHERE        (" + TorveZoCore.userClass.mandDB + ".dbo.tbestellpos.nType IN (0, 1, 11)) ";
                sql = sql + "                            GROUP BY " + TorveZoCore.userClass.mandDB + ".dbo.tbestellpos.tBestellung_kBestellung) AS Reserviert ON " + TorveZoCore.userClass.mandDB + ".dbo.tbestellung.kBestellung = Reserviert.kBestellung ";
                sql = sql + " LEFT OUTER JOIN (SELECT " + TorveZoCore.userClass.mandDB + ".dbo.vBestellungEckDaten.kBestellung,";
                sql = sql + " CAST(ROUND(" + TorveZoCore.userClass.mandDB + ".dbo.vBestellungEckDaten.fWert, 2) AS decimal(28, 2)) AS gesammt,";
                sql = sql + " CAST(ROUND(" + TorveZoCore.userClass.mandDB + ".dbo.vBestellungEckDaten.fWert, 2)- ROUND(" + TorveZoCore.userClass.mandDB + ".dbo.vBestellungEckDaten.fZahlung + " + TorveZoCore.userClass.mandDB + ".dbo.vBestellungEckDaten.fGutschrift + " + TorveZoCore.userClass.mandDB + ".dbo.vBestellungEckDaten.fGutschein, 2) AS decimal(28, 2)) AS offen FROM " +
                    " " + TorveZoCore.userClass.mandDB + ".dbo.vBestellungEckDaten) AS dEckdaten ON ";
                sql = sql + " " + TorveZoCore.userClass.mandDB + ".dbo.tbestellung.kBestellung = dEckdaten.kBestellung";
                sql = sql + " LEFT JOIN " + TorveZoCore.userClass.mandDB + ".dbo.trechnung on " + TorveZoCore.userClass.mandDB + ".dbo.trechnung.kRechnung = " + TorveZoCore.userClass.mandDB + ".dbo.tBestellung.tRechnung_kRechnung ";

                sql = sql + " LEFT JOIN " + TorveZoCore.userClass.mandDB + ".dbo.tkunde on " + TorveZoCore.userClass.mandDB + ".dbo.tkunde.kKunde = " + TorveZoCore.userClass.mandDB + ".dbo.tBestellung.tKunde_kKunde ";
                sql = sql + " LEFT OUTER JOIN eazybusiness.dbo.vopNotizen on eazybusiness.dbo.vopNotizen.kFirma = " + TorveZoCore.userClass.kFirma + " AND eazybusiness.dbo.vopNotizen.kMandant = " + TorveZoCore.userClass.mandID.ToString() + " and eazybusiness.dbo.vopNotizen.kRechnung = eazybusiness.dbo.vopAuftrag.kRechnung ";
                if (RMA_ENABLED)
                {
                    sql = sql + "LEFT OUTER JOIN " + TorveZoCore.userClass.mandDB + ".dbo.tRMRetoure on " + TorveZoCore.userClass.mandDB + ".dbo.tRMRetoure.kBestellung = " + TorveZoCore.userClass.mandDB + ".dbo.tbestellung.kBestellung ";
                    sql = sql + "LEFT OUTER JOIN " + TorveZoCore.userClass.mandDB + ".dbo.tRMStatusSprache on " + TorveZoCore.userClass.mandDB + ".dbo.tRMRetoure.kRMStatus = " + TorveZoCore.userClass.mandDB + ".dbo.tRMStatusSprache.kRMStatus ";
                }
                sql = sql + " left join " + TorveZoCore.userClass.mandDB + ".dbo.tKundenGruppe on " + TorveZoCore.userClass.mandDB + ".dbo.tKundenGruppe.kKundenGruppe = dbo.vopAuftrag.kKundenGruppe ";
                // The filter matches the status mode, but firm and client come from
                // TorveZoCore.userClass rather than the form's own kFirma and mandID fields.
                sql = sql + " where dbo.vopAuftrag.kMandant = " + TorveZoCore.userClass.mandID.ToString() + " AND dbo.vopAuftrag.kFirma =" + TorveZoCore.userClass.kFirma + " AND dbo.vopAuftrag.nVOPStatus IN ( " + where + " ) AND "
                    + sqlfilter + " AND eazybusiness.dbo.vopAuftrag.dErstellt > " + datesqlfilter;
                // Only the user's sort applies here; there is no change column to order by.
                sql = sql + " ORDER BY " + Program.core.auftrag.sqlOrderBack + " " + Program.core.auftrag.sqlOrderRichtung;
            }

            try
            {
                // listeQuery keeps the exact SQL behind the list, and the same text goes to
                // sql_logging before it runs.
                listeQuery = sql;
                torveZo.sql_logging("FilllisteVOP -> " + sql);

                SqlCmd.CommandText = sql;
                SqlCmd.CommandType = CommandType.Text;
                SqlCmd.Connection = conn;

                // Any exception from here on goes to the outer catch, which logs it. This covers
                // the connection, SQL errors, unknown column names and parse failures outside the
                // inner try blocks.
                conn.Open();
                dr1 = SqlCmd.ExecuteReader();
                // BeginUpdate suspends repainting while the items are built; EndUpdate, at the end
                // or in the catch, resumes it.
                mainView.BeginUpdate();
                int anz = 0;
                // lvi starts empty and grows by one slot per row. After each iteration its length
                // equals anz, including after a merge shrinks it.
                BetterListViewItem[] lvi = new BetterListViewItem[0];
                double allbetrag = 0.0;

                // mainViewobj is replaced with a fresh list holding one entry per configured
                // display column.
                mainViewobj = null;
                mainViewobj = new List<object>();


                // Ordinals are looked up once, before the loop. Every name must exist in the
                // result set, otherwise GetOrdinal throws IndexOutOfRangeException before any row
                // is read. Both query variants select all of these names.
                int mahndateIndex = dr1.GetOrdinal("datumMahnung");
                int mahnstufeIndex = dr1.GetOrdinal("Mahnstufe");
                int kbestellungIndex = dr1.GetOrdinal("kBestellung");
                int cTextIndex = dr1.GetOrdinal("cText");
                int nSperreIndex = dr1.GetOrdinal("nSperre");
                int cKundenNrIndex = dr1.GetOrdinal("cKundenNr");
                int cnameIndex = dr1.GetOrdinal("cName");
                int cvornameIndex = dr1.GetOrdinal("cVorname");
                int cplzIndex = dr1.GetOrdinal("cPLZ");
                int cstrasseIndex = dr1.GetOrdinal("cStrasse");
                int cOrtIndex = dr1.GetOrdinal("cOrt");
                int cTelIndex = dr1.GetOrdinal("cTel");
                int cRGNRIndex = dr1.GetOrdinal("cRechnungsNr");
                int mahnstopplvlIndex = dr1.GetOrdinal("mahnstopplvl");
                int fwertIndex = dr1.GetOrdinal("fwert");
                int fRestWertIndex = dr1.GetOrdinal("fRestWert");
                int cLandIndex = dr1.GetOrdinal("cLand");
                int rmaIndex = dr1.GetOrdinal("RMASTATUS");
                // Each name in columns becomes one cell, in list order, and its reader ordinal is
                // stored in a mainViewDataTypes entry. copyRGnrIndex is updated only when
                // cRechnungsNr is among the columns.
                foreach (string item in columns)
                {
                    mainViewDataTypes mainviewobjinit = new mainViewDataTypes();
                    mainviewobjinit.index = dr1.GetOrdinal(item);
                    if (item == "cRechnungsNr")
                    {
                        copyRGnrIndex = mainviewobjinit.index;
                    }
                    mainViewobj.Add(mainviewobjinit);
                    mainviewobjinit = null;
                }

                // firstcolumn names the field for the leading cell. kRechnung becomes each item's
                // Name.
                int firstColumIndex = dr1.GetOrdinal(firstcolumn);
                int krechindex = dr1.GetOrdinal("kRechnung");

                // copyRechnung is emptied for this fill, and this method adds nothing to it.
                torveZo.copyRechnung = null;
                torveZo.copyRechnung = new Dictionary<string, copyClass>();

                while (dr1.Read())
                {

                    cntAll += 1;
                    string texthelp = "";
                    // The total sums fRestWert over every row, merged ones included. The value is
                    // parsed from its culture-formatted text, so a NULL, which reads as empty
                    // text, throws a FormatException that ends the whole fill through the outer
                    // catch.
                    allbetrag += double.Parse(dr1.GetValue(dr1.GetOrdinal("fRestWert")).ToString());

                    // The array grows by one slot before lvi[anz] is filled, so anz points at the
                    // new last slot.
                    Array.Resize(ref lvi, lvi.Length + 1);
                    if (action == "maBear" || action == "maErl")
                    {
                        // The item's own text stays empty and the firstcolumn value goes into the
                        // first added sub-item. This puts every cell one position further right
                        // than in the plain mode.
                        lvi[anz] = new BetterListViewItem("", 3);
                        lvi[anz].SubItems.Add(dr1.GetValue(firstColumIndex).ToString());

                        // change must be integer text. A NULL arrives as empty text, which
                        // Convert.ToInt32 rejects, and the outer catch then ends the fill. A value
                        // above 0 marks the row LightCoral.
                        if (System.Convert.ToInt32(dr1[dr1.GetOrdinal("change")].ToString()) > 0)
                        {
                            lvi[anz].BackColor = Color.LightCoral;
                        }
                        foreach (mainViewDataTypes obj in mainViewobj)
                        {

                            // The note cell shows at most ten characters plus "...". For example,
                            // "Kunde ruft an" (13 characters) becomes "Kunde ruft...", and an
                            // empty note gives an empty cell.
                            if (obj.index == cTextIndex)
                            {
                                if (dr1.GetValue(obj.index).ToString().Length > 0)
                                {
                                    if (dr1.GetValue(obj.index).ToString().Length > 10)
                                    {
                                        texthelp = dr1.GetValue(obj.index).ToString().Substring(0, 10);
                                        texthelp += "...";
                                    }
                                    else
                                    {
                                        texthelp = dr1.GetValue(obj.index).ToString();
                                    }
                                    lvi[anz].SubItems.Add(texthelp);
                                }
                                else
                                {
                                    lvi[anz].SubItems.Add("");
                                }
                            }
                            else
                            {
                                lvi[anz].SubItems.Add(dr1.GetValue(obj.index).ToString());
                            }

                        }
                        lvi[anz].Name = dr1.GetValue(krechindex).ToString();
                        BetterListViewToolTipInfo lviToolTip = new BetterListViewToolTipInfo();
                        lviToolTip.ToolTipIsBalloon = true;
                        lviToolTip.Location = BetterListViewToolTipLocation.North;
                        // DBNull values turn into empty text through ToString, so a missing stage,
                        // date or note leaves a blank line in the tooltip.
                        lviToolTip.Text = "Mahnstufe " + dr1.GetValue(mahnstufeIndex)?.ToString() + "\r\nMahndatum " + dr1.GetValue(mahndateIndex)?.ToString() + "\r\nNotiz:\r\n" + dr1.GetValue(cTextIndex)?.ToString();
                        lvi[anz].ToolTips.Add(lviToolTip);
                        // getImageIndex derives the progress image from the text of fGesamt and
                        // fOffen. For a merged row it is overwritten below.
                        lvi[anz].ImageIndex = getImageIndex(dr1.GetValue(dr1.GetOrdinal("fGesamt")).ToString(), dr1.GetValue(dr1.GetOrdinal("fOffen")).ToString());

                        // The tag carries the row's keys, address and amounts for later actions.
                        // The expand and unexpand fields start out equal. When rows merge into a
                        // parent, its expandRGNR, unexpandOffen and unexpandBetrag are
                        // overwritten.
                        lvItemData lviLa = new lvItemData
                        {
                            kFirma = kFirma,
                            kMandant = mandID.ToString(),
                            kRechnung = lvi[anz].Name,
                            sperreLevel = dr1.GetValue(nSperreIndex).ToString(),
                            cKundenNr = dr1.GetValue(cKundenNrIndex).ToString(),
                            cName = dr1.GetValue(cnameIndex).ToString(),
                            cVorname = dr1.GetValue(cvornameIndex).ToString(),
                            cOrt = dr1.GetValue(cOrtIndex).ToString(),
                            cPLZ = dr1.GetValue(cplzIndex).ToString(),
                            cStrasse = dr1.GetValue(cstrasseIndex).ToString(),
                            cTel = dr1.GetValue(cTelIndex).ToString(),
                            notizen = dr1.GetValue(cTextIndex).ToString(),
                            cRechnungsNr = dr1.GetValue(cRGNRIndex).ToString(),
                            mahnstopplvl = dr1.GetValue(mahnstopplvlIndex).ToString(),
                            expandRGNR = dr1.GetValue(cRGNRIndex).ToString(),
                            expandBetrag = dr1.GetValue(fwertIndex).ToString(),
                            unexpandBetrag = dr1.GetValue(fwertIndex).ToString(),
                            expandOffen = dr1.GetValue(fRestWertIndex).ToString(),
                            unexpandOffen = dr1.GetValue(fRestWertIndex).ToString(),
                            cLand = dr1.GetValue(cLandIndex).ToString(),
                            kbestellung = dr1.GetValue(kbestellungIndex).ToString()

                        };
                        lvi[anz].Tag = lviLa;



                        // From the merge check on, the code runs in a try with an empty catch. If
                        // a parse or index fails, the row stays in lvi with the cells and group it
                        // has so far, and the loop continues.
                        try
                        {
                            // istAkteZusammengelegt receives the row's orderhash and its position
                            // anz. A positive result is used as the one-based position in lvi of
                            // an earlier item that this row folds under. Zero or less keeps the
                            // row as a top-level item.
                            int itemexists = istAkteZusammengelegt(dr1[dr1.GetOrdinal("orderhash")].ToString(), anz);

                            String gesamtBetrag = dr1.GetValue(dr1.GetOrdinal("fGesamt")).ToString();
                            // Five fixed cells follow the configured columns: total, open amount,
                            // then the nAdresse, nTituliert and nTZV flags.
                            lvi[anz].SubItems.Add(gesamtBetrag);
                            lvi[anz].SubItems.Add(dr1.GetValue(dr1.GetOrdinal("fOffen")).ToString());

                            // Each flag cell shows "+" only when the value's text is exactly "1".
                            // Any other value, NULL included, leaves it blank.
                            if (dr1.GetValue(dr1.GetOrdinal("nAdresse")).ToString() == "1")
                            {
                                lvi[anz].SubItems.Add("+");
                            }
                            else
                            {
                                lvi[anz].SubItems.Add("");
                            }
                            if (dr1.GetValue(dr1.GetOrdinal("nTituliert")).ToString() == "1")
                            {
                                lvi[anz].SubItems.Add("+");
                            }
                            else
                            {
                                lvi[anz].SubItems.Add("");
                            }
                            if (dr1.GetValue(dr1.GetOrdinal("nTZV")).ToString() == "1")
                            {
                                lvi[anz].SubItems.Add("+");
                            }
                            else
                            {
                                lvi[anz].SubItems.Add("");
                            }

                            if (itemexists > 0)
                            {
                                // The folded row gets ImageIndex 999999 before it moves under its
                                // parent.
                                lvi[anz].ImageIndex = 999999;

                                // Each of the three merge steps runs only when its column position
                                // differs from 9999, and addresses SubItems at that position plus
                                // one.
                                if (colRGNR != 9999)
                                {
                                    lvItemData hlp = ((lvItemData)lvi[itemexists - 1].Tag);
                                    // Invoice numbers are chained with commas on the parent.
                                    // Parent "R100" and child "R101" give "R100,R101"; a further
                                    // child appends ",R102".
                                    hlp.expandRGNR = lvi[itemexists - 1].SubItems[colRGNR + 1].Text + "," + lvi[anz].SubItems[colRGNR + 1].Text;
                                    lvi[itemexists - 1].SubItems[colRGNR + 1].Text = hlp.expandRGNR;
                                }
                                if (colOFFEN != 9999)
                                {
                                    // The open amounts are parsed from cell text and added. For
                                    // example, parent 10.50 plus child 4.25 gives 14.75, which is
                                    // stored in unexpandOffen and written back to the parent's
                                    // cell.
                                    decimal hlpDecimal = decimal.Parse(lvi[itemexists - 1].SubItems[colOFFEN + 1].Text) + decimal.Parse(lvi[anz].SubItems[colOFFEN + 1].Text);
                                    lvItemData hlp = ((lvItemData)lvi[itemexists - 1].Tag);
                                    hlp.unexpandOffen = Math.Round(hlpDecimal, 2).ToString();
                                    lvi[itemexists - 1].SubItems[colOFFEN + 1].Text = hlp.unexpandOffen;
                                }

                                if (colBetrag != 9999)
                                {
                                    // The totals are summed the same way into unexpandBetrag. For
                                    // example, 20.00 plus 5.00 shows 25.00 on the parent.
                                    decimal hlpD = decimal.Parse(lvi[itemexists - 1].SubItems[colBetrag + 1].Text) + decimal.Parse(lvi[anz].SubItems[colBetrag + 1].Text);
                                    lvItemData hlp = ((lvItemData)lvi[itemexists - 1].Tag);
                                    hlp.unexpandBetrag = Math.Round(hlpD, 2).ToString();
                                    lvi[itemexists - 1].SubItems[colBetrag + 1].Text = hlp.unexpandBetrag;
                                }

                                // The child moves collapsed under its parent. Its slot is then
                                // cleared, lvi shrinks by one and anz is decremented, so the anz
                                // += 1 at the end of the loop restores it. For example, anz 3 with
                                // length 4 goes to length 3 and anz 2, then back to 3 for the next
                                // row.
                                lvi[itemexists - 1].ChildItems.Add(lvi[anz]);
                                lvi[itemexists - 1].IsExpanded = false;
                                lvi[anz] = null;
                                Array.Resize(ref lvi, lvi.Length - 1);
                                anz -= 1;
                            }
                            else
                            {

                                // Later checks override earlier ones. A total whose text is
                                // exactly "0,00" goes to Groups[3], any other total to Groups[0].
                                // Then nTituliert "1" moves the row to Groups[2], nTZV "1" to
                                // Groups[1], and nVOPStatus "55" to Groups[4]. For example, a
                                // total of 12,50 with nTituliert and nTZV both 1 ends in
                                // Groups[1].
                                lvi[anz].Group = mainView.Groups[3];
                                if (gesamtBetrag == "0,00")
                                {
                                    lvi[anz].Group = mainView.Groups[3];
                                }
                                else
                                {
                                    lvi[anz].Group = mainView.Groups[0];
                                }
                                if (dr1.GetValue(dr1.GetOrdinal("nTituliert")).ToString() == "1")
                                {
                                    lvi[anz].Group = mainView.Groups[2];
                                }
                                if (dr1.GetValue(dr1.GetOrdinal("nTZV")).ToString() == "1")
                                {
                                    lvi[anz].Group = mainView.Groups[1];
                                }

                                if (dr1.GetValue(dr1.GetOrdinal("nVOPStatus")).ToString() == "55")
                                {
                                    lvi[anz].Group = mainView.Groups[4];
                                }


                                try
                                {
                                    // GetOrdinal falls back to a case-insensitive match, so
                                    // "fRestwert" finds fRestWert. A remainder under 0.01, zero or
                                    // negative, colours the row LightGreen. A parse failure only
                                    // skips the colouring.
                                    if (double.Parse(dr1.GetValue(dr1.GetOrdinal("fRestwert")).ToString()) < 0.01)
                                    {
                                        lvi[anz].BackColor = Color.LightGreen;
                                    }
                                }
                                catch (Exception ex)
                                {

                                }


                            }

                        }
                        catch (Exception ex)
                        {

                        }
                        string lvcKdNr = dr1[cKundenNrIndex].ToString();

                    }
                    else
                    {

                        // In plain mode the firstcolumn value is the item's own text, so the
                        // configured columns start at the first added sub-item.
                        lvi[anz] = new BetterListViewItem(dr1.GetValue(firstColumIndex).ToString(), 3);


                        // The configured cells and note shortening work as in the status modes,
                        // ten characters plus "...".
                        foreach (mainViewDataTypes obj in mainViewobj)
                        {
                            if (obj.index == cTextIndex)
                            {
                                if (dr1.GetValue(obj.index).ToString().Length > 0)
                                {
                                    if (dr1.GetValue(obj.index).ToString().Length > 10)
                                    {
                                        texthelp = dr1.GetValue(obj.index).ToString().Substring(0, 10);
                                        texthelp += "...";
                                    }
                                    else
                                    {
                                        texthelp = dr1.GetValue(obj.index).ToString();
                                    }
                                    lvi[anz].SubItems.Add(texthelp);
                                }
                                else
                                {
                                    lvi[anz].SubItems.Add("");
                                }
                            }
                            else
                            {
                                lvi[anz].SubItems.Add(dr1.GetValue(obj.index).ToString());
                            }
                        }

                        try
                        {
                            if (double.Parse(dr1.GetValue(dr1.GetOrdinal("fRestwert")).ToString()) < 0.01)
                            {
                                lvi[anz].BackColor = Color.LightGreen;
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                        // The tooltip text matches the status modes; only the balloon is anchored
                        // NorthEast instead of North.
                        BetterListViewToolTipInfo lviToolTip = new BetterListViewToolTipInfo();
                        lviToolTip.Location = BetterListViewToolTipLocation.NorthEast;
                        lviToolTip.ToolTipIsBalloon = true;
                        lviToolTip.Text = "Mahnstufe " + dr1.GetValue(mahnstufeIndex)?.ToString() + "\r\nMahndatum " + dr1.GetValue(mahndateIndex)?.ToString() + "\r\nNotiz:\r\n" + dr1.GetValue(cTextIndex)?.ToString();
                        lvi[anz].ToolTips.Add(lviToolTip);

                        lvi[anz].Name = dr1.GetValue(krechindex).ToString();


                        // The tag matches the status modes. No rows merge in this mode, so the
                        // expand and unexpand fields keep the row's own values.
                        lvItemData lviLa = new lvItemData
                        {
                            kFirma = kFirma,
                            kMandant = mandID.ToString(),
                            kRechnung = lvi[anz].Name,
                            sperreLevel = dr1.GetValue(nSperreIndex).ToString(),
                            cKundenNr = dr1.GetValue(cKundenNrIndex).ToString(),
                            cName = dr1.GetValue(cnameIndex).ToString(),
                            cVorname = dr1.GetValue(cvornameIndex).ToString(),
                            cOrt = dr1.GetValue(cOrtIndex).ToString(),
                            cPLZ = dr1.GetValue(cplzIndex).ToString(),
                            cStrasse = dr1.GetValue(cstrasseIndex).ToString(),
                            cTel = dr1.GetValue(cTelIndex).ToString(),
                            notizen = dr1.GetValue(cTextIndex).ToString(),
                            cRechnungsNr = dr1.GetValue(cRGNRIndex).ToString(),
                            mahnstopplvl = dr1.GetValue(mahnstopplvlIndex).ToString(),
                            expandRGNR = dr1.GetValue(cRGNRIndex).ToString(),
                            expandBetrag = dr1.GetValue(fwertIndex).ToString(),
                            unexpandBetrag = dr1.GetValue(fwertIndex).ToString(),
                            expandOffen = dr1.GetValue(fRestWertIndex).ToString(),
                            unexpandOffen = dr1.GetValue(fRestWertIndex).ToString(),
                            cLand = dr1.GetValue(cLandIndex).ToString(),
                            kbestellung = dr1.GetValue(kbestellungIndex).ToString()
                        };
                        lvi[anz].Tag = lviLa;

                    }

                    // anz counts the top-level items held in lvi; rows folded into a parent were
                    // taken back out above.
                    anz += 1;
                }

                // Items are added in a single AddRange only when at least one top-level item
                // exists. worked tells reDrawListViewColumns whether anything was added.
                if (anz > 0)
                {
                    worked = true;
                    mainView.Items.AddRange(lvi);
                }
                dr1.Close();
                conn.Close();

                // The count and the total include merged rows; the total is rounded to two places
                // for display.
                allepos.Text = "Positionen : " + cntAll.ToString();
                betragos.Text = "Gesamtbetrag : " + Math.Round(allbetrag, 2).ToString();
                // __________ reset columns
                reDrawListViewColumns(false, worked);
                mainView.EndUpdate();
            }
            catch (Exception ex)
            {
                // BeginUpdate follows the opening of the reader, so only then is EndUpdate owed.
                if (dr1 != null) { dr1.Close(); mainView.EndUpdate(); }
                // The connection is closed on failure as well. The exception text is logged under
                // "Bearbeitungsliste" with the form's mandID and kFirma.
                conn.Close();
                Program.core.dbsettings.insertLogBuch(mandID.ToString(), TorveZoCore.userClass.userID, "Bearbeitungsliste", kFirma, "", ex.ToString(), torveZo.dtNow, "10");
            }

            // Both expansion values are reset after every fill, successful or not, so later code
            // sees no active customer expansion.
            expandItems = false;
            expandKunde = "";
        }
    }
}
