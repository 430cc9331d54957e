/*
 * Loads invoices that are marked as done but still have an open amount and fills the main list
 * view with them, one row per invoice. CheckSubAction and GetColumns run first, because the column
 * list they prepare in _columns decides which reader ordinals are shown. A single formatted SQL
 * query gathers order, reminder, delivery, payment and note data. The reader loop then builds
 * items, tooltips and tag objects into a growing array and adds them to mainView in one call
 * between BeginUpdate and EndUpdate. The running total of open amounts and the row count go to the
 * two footer labels. Any failure is written to the log book.
 */
using ComponentOwl.BetterListView;
using DebitConnectCore;
using HtmlAgilityPack;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using static TELVORIX.copyClass;

namespace TELVORIX
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Fills mainView for the list of unrecoverable claims and updates the position and total
        /// labels. Rows for the inkasso actions and Uneinbringlich are sorted into four groups;
        /// other actions get plain rows with no group. It returns early, after the image list and
        /// columns are already set, when the Wawi flag says the database layout is too old.
        /// </summary>
        private void GetListUneinbringlich()
        {
            CheckSubAction();
            // Starts each load with a fresh empty list, so entries from a previous load are not
            // carried over.
            _zusammengelegteAkten = new List<ExPandLvData>();
            var anzPos = 0;
            var check = false;
            // The progress image list holds the icons that GetImageIndex picks from later; other
            // actions get an empty image list.
            if (Action == Actions.MahnungBear || Action == Actions.MahnungBear || Action == Actions.Uneinbringlich)
            {
                mainView.ImageList = fortSchrittList;
            }
            else
            {
                mainView.ImageList = emptylist;
            }

            // Must run before the reader loop, which resolves an ordinal for every name in
            // _columns and for _firstColumn.
            GetColumns();

            var conn = new SqlConnection(StringBuilder());
            var sqlcmd = new SqlCommand();


            SqlDataReader rdr;
            var mahnstopquery = "";
            var stufenfield = "";
            var tstufe = "";

            // The three strings set here are pasted into the query text below; with the flag off
            // the method stops before any query is built.
            if (Core.neueJTLWawi)
            {
                // mahnstopplvl is the sum of the invoice-level and customer-level stop values, so
                // a stop on either side gives a value above zero.
                mahnstopquery = userClass.mandDB + ".dbo.trechnung.nMahnstop + " + userClass.mandDB + ".dbo.tkunde.nMahnstopp as mahnstopplvl";
                tstufe = "dbo.tZahlungsErinnerung";
                stufenfield = "nMahnstufeAktuell";
            }
            else
            {
                MessageBox.Show("JTL-Wawi Version ist für diese Funktion zu alt");
                return;
            }

            // Gives the creation date of a reminder entry; the query uses it to find the latest
            // reminder date per invoice.
            var datumErstellfield = MandDb + "." + tstufe + ".dErstellt";

            // Groups are added in a fixed order, and the row code refers to them by index: 0
            // Erledigt, 1 Teilzahlungsvereinbarungen Erledigt, 2 Titulierte Forderungen Erledigt,
            // 3 Akte wurde nicht bearbeitet.
            mainView.ShowGroups = true;
            mainView.Groups.Clear();
            AddmainViewGroup("Erledigt");
            AddmainViewGroup("Teilzahlungsvereinbarungen Erledigt");
            AddmainViewGroup("Titulierte Forderungen Erledigt");
            AddmainViewGroup("Akte wurde nicht bearbeitet");
            // Without RMA the column is the constant 0, so RMASTATUS exists in the result either
            // way and the column list can refer to it.
            var rmaquery = "0 as RMASTATUS";
            var rmajoin = "";
            if (_rmaEnabled)
            {
                // isnull turns a missing return status into an empty string, so orders without a
                // return still produce a row.
                rmaquery = "isnull(" + userClass.mandDB + ".dbo.tRMStatusSprache.cName, '')" + " as RMASTATUS";
                // Two left outer joins from the order to its return and to the return status text,
                // inserted at placeholder {60}; they keep rows that have no return.
                rmajoin = "\r\n                    left outer join " + userClass.mandDB + ".dbo.tRMRetoure\r\n                        on " + userClass.mandDB + ".dbo.tRMRetoure.kBestellung = " + userClass.mandDB + ".dbo.tbestellung.kBestellung\r\n                    left outer join " + userClass.mandDB + ".dbo.tRMStatusSprache\r\n                        on " + userClass.mandDB + ".dbo.tRMRetoure.kRMStatus = " + userClass.mandDB + ".dbo.tRMStatusSprache.kRMStatus\r\n                ";
            }

            // The placeholders are filled by position from the long argument list at the end of
            // this statement, mostly with the mandant database name. {53} and {67} receive the
            // parameter names @vopKFirma and @kFirma, which are bound later. {65} receives today
            // minus 14 days as an eight-digit yyyyMMdd number that is compared with lastLeaBack.
            // {66} receives MandId, and {68}/{69} receive the caller's SqlFilter and
            // Datesqlfilter. {70}/{71} give the user's sort column and direction, which apply
            // after change desc.
            var querystring = string.Format(@"
                use eazybusiness;

                select
                    vopAuftrag.kMandant,
                    vopAuftrag.kFirma,
                    vopAuftrag.kRechnung,
                    nVOPStatus,
                    vopAuftrag.cRechnungsNr,
                    convert(varchar(10), vopAuftrag.dErstellt, 104) as dErstellt,
                    mahntab.Mahnstufe as Mahnstufe,
                    vopAuftrag.cKundenNr,
                    vopAuftrag.cFirma,
                    vopAuftrag.cAnrede,
                    vopAuftrag.cTitel,
                    vopAuftrag.cVorname,
                    vopAuftrag.cName,
                    vopAuftrag.cStrasse,
                    vopAuftrag.cPLZ,
                    vopAuftrag.cOrt,
                    vopAuftrag.cLand,
                    vopAuftrag.cTel,
                    vopAuftrag.cFax,
                    vopAuftrag.cEMail,
                    vopAuftrag.cKundedat,
                    vopAuftrag.cMobil,
                    vopAuftrag.cHaendler,
                    vopAuftrag.cEbayName,
                    vopAuftrag.cGeburtstag,  
                    vopAuftrag.cSperre,
                    {0}.dbo.tKundenGruppe.cName as Kundengruppename,
                    vopAuftrag.nDebitorennr,
                    cast(round(fwert, 2) as decimal(28,2)) as fwert,
                    cast(round(fZahlung, 2) as decimal(28,2)) as fZahlung,
                    cast(round(fGutschrift, 2) as decimal(28,2)) as fGutschrift,
                    cast(round(vopAuftrag.fGutschein, 2) as decimal(28,2)) as fGutschein,
                    cast(round(fRestWert, 2) as decimal(28,2)) as fRestWertold,
                    cast(round(fMahnkosten, 2) as decimal(28,2)) as fMahnkosten,
                    oldnVOPStatus,
                    vopStatus.kMandant,
                    vopStatus.kFirma,
                    vopStatus.kRechnung,
                    cast(round(fGesamt, 2) as decimal(28,2)) as fGesamt,
                    cast(round(fOffen, 2) as decimal(28,2)) as fOffen,
                    nMandart,
                    nStatus,
                    nTituliert,
                    nTZV,
                    nErledigt,
                    nAdresse,
                    nAdressDat,
                    dbo.vopStatus.lastLea as change,
                    dVersandt.dVersandt,
                    {1}.dbo.tZahlungsart.cName as ZahlArtName,
                    case
                        when {2}.dbo.tbestellung.nKomplettAusgeliefert > 0
                            then 100
                            else cast(round(Reserviert.ProzGeliefert, 0) as int)
                    end as prozentGeliefert,
                    eazybusiness.dbo.vopAuftrag.dErstellt as dErstelltSort,
                    convert(varchar(10), mahntab.datumMahnung, 104) as datumMahnung,
                    dEckdaten.gesammt,
                    coalesce(rEckdaten.offen, dEckdaten.offen, cast(round(vopAuftrag.fRestWert, 2) as decimal(28,2))) as fRestWert,
                    eazybusiness.dbo.vopNotizen.cText,
                    dbo.vopAuftrag.nSperre,
                    {3},
                    isnull(vopStatus.orderhash, '0') as orderhash, 
                    {4},
                    {5}.dbo.tbestellung.cBestellNr,
                    {6}.dbo.tBestellung.kBestellung
                from
                    dbo.vopAuftrag
                    inner join dbo.vopStatus
                        on dbo.vopAuftrag.kMandant = dbo.vopStatus.kMandant
                        and dbo.vopAuftrag.kFirma = dbo.vopStatus.kFirma
                        and dbo.vopAuftrag.kRechnung = dbo.vopStatus.kRechnung
                    left outer join {7}.Verkauf.tAuftragRechnung as auftrag_rechnung
                        on dbo.vopAuftrag.kRechnung = auftrag_rechnung.kRechnung
                    left outer join {8}.dbo.tbestellung
                        on auftrag_rechnung.kAuftrag = {9}.dbo.tbestellung.kBestellung
                        and eazybusiness.dbo.vopAuftrag.kFirma = {10}.dbo.tbestellung.kFirma
                    left outer join {11}.dbo.tZahlungsart
                        on {12}.dbo.tZahlungsart.kZahlungsart = {13}.dbo.tbestellung.kZahlungsart  
                    left outer join
                        (
                            select
                                kRechnung,
                                max({14}.{15}.{16}) as Mahnstufe,
                                max({17}) as datumMahnung
                            from  
                                {18}.{19}
                            group by 
                                {20}.{21}.kRechnung
                        ) as mahntab
                        on dbo.vopAuftrag.kRechnung = mahntab.kRechnung
                    left outer join
                        (
                        select 
                            {22}.dbo.tLieferschein.kBestellung,
                            convert(varchar(10), min({23}.dbo.tVersand.dVersendet), 104) as dVersandt
                        from
                            {24}.dbo.tLieferschein
                            left outer join {25}.dbo.tVersand
                                on {26}.dbo.tLieferschein.kLieferschein = {27}.dbo.tVersand.kLieferschein
                        group by
                            {28}.dbo.tLieferschein.kBestellung
                        ) as dVersandt
                        on {29}.dbo.tbestellung.kBestellung = dVersandt.kBestellung
                    left outer join
                        (
                            select
                                {30}.dbo.tbestellpos.tBestellung_kBestellung as kBestellung,
                                case
                                    when sum({31}.dbo.tbestellpos.nAnzahl) > 0
                                        then (1 - sum({32}.Verkauf.tAuftragPositionEckdaten.fAnzahlOffen) / sum({33}.dbo.tbestellpos.nAnzahl)) * 100
                                        else 100
                                end as ProzGeliefert
                            from            
                                {34}.dbo.tbestellpos
                                left outer join {35}.Verkauf.tAuftragPositionEckdaten
                                    on {36}.dbo.tbestellpos.kBestellPos = {37}.Verkauf.tAuftragPositionEckdaten.kAuftragPosition
                            where
                                {38}.dbo.tbestellpos.nType in (0, 1, 11)
                            group by 
                                {39}.dbo.tbestellpos.tBestellung_kBestellung
                        ) as Reserviert
                        on {40}.dbo.tbestellung.kBestellung = Reserviert.kBestellung
                    left outer join {41}.dbo.tgutschrift
                        on {42}.dbo.tgutschrift.kRechnung = dbo.vopAuftrag.kRechnung
                        and dbo.vopAuftrag.kMandant = {43}
                    left outer join
                        (
                            select
                                {44}.dbo.vBestellungEckDaten.kBestellung,
                                cast(round({45}.dbo.vBestellungEckDaten.fWert, 2) as decimal(28, 2)) as gesammt,
                                cast(round({46}.dbo.vBestellungEckDaten.fWert, 2)
                                   - round({47}.dbo.vBestellungEckDaten.fZahlung
                                         + {48}.dbo.vBestellungEckDaten.fGutschrift
                                         + {49}.dbo.vBestellungEckDaten.fGutschein, 2) as decimal(28, 2)) as offen
                            from
                                {50}.dbo.vBestellungEckDaten
                        ) as dEckdaten
                        on {51}.dbo.tbestellung.kBestellung = dEckdaten.kBestellung
                    left outer join
                        (
                            select
                                rechnungEckdaten.kRechnung,
                                cast(round(rechnungEckdaten.fVkNettoGesamt, 2) as decimal(28, 2)) as gesammt,
                                cast(round(rechnungEckdaten.fOffenerWert, 2) as decimal(28, 2)) as offen
                            from
                                {52}.Rechnung.tRechnungEckdaten as rechnungEckdaten
                        ) as rEckdaten
                        on dbo.vopAuftrag.kRechnung = rEckdaten.kRechnung
                    left outer join eazybusiness.dbo.vopNotizen
                        on eazybusiness.dbo.vopNotizen.kFirma = {53}
                        and eazybusiness.dbo.vopNotizen.kMandant = {54}
                        and eazybusiness.dbo.vopNotizen.kRechnung = eazybusiness.dbo.vopAuftrag.kRechnung
                    left join {55}.dbo.trechnung
                        on {56}.dbo.trechnung.kRechnung = dbo.vopAuftrag.kRechnung
                    left join {57}.dbo.tkunde
                        on {58}.dbo.tkunde.kKunde = {59}.dbo.tBestellung.tKunde_kKunde
                    {60}
                    left outer join eazybusiness.dbo.vopRechnung
                        on eazybusiness.dbo.vopRechnung.kRechnung = {61}.dbo.tRechnung.kRechnung
                        and eazybusiness.dbo.vopRechnung.kMandant = {62}
                        and eazybusiness.dbo.vopRechnung.kLaufnr = 0
                        and eazybusiness.dbo.vopRechnung.cRichtung = 'X'
                    left join {63}.dbo.tKundenGruppe
                        on {64}.dbo.tKundenGruppe.kKundenGruppe = dbo.vopAuftrag.kKundenGruppe
                where
                    eazybusiness.dbo.vopStatus.lastLeaBack < {65}
                    and coalesce(rEckdaten.offen, dEckdaten.offen, cast(round(vopAuftrag.fRestWert, 2) as decimal(28,2))) > 0
                    and eazybusiness.dbo.vopStatus.nErledigt = 1
                    and eazybusiness.dbo.vopRechnung.kLaufnr is null
                    and dbo.vopAuftrag.kMandant = {66}
                    and dbo.vopAuftrag.kFirma = {67}
                    and {68}
                    and eazybusiness.dbo.vopAuftrag.dErstellt > {69}
                order by
                    change desc,
                    {70} {71}", userClass.mandDB, userClass.mandDB, userClass.mandDB, mahnstopquery, rmaquery, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, tstufe, stufenfield, datumErstellfield, userClass.mandDB, tstufe, userClass.mandDB, tstufe, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandID, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, "@vopKFirma", userClass.mandID, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, rmajoin, userClass.mandDB, userClass.mandID, userClass.mandDB, userClass.mandDB, DateTime.Now.AddDays(-14).ToString("yyyyMMdd"), MandId, "@kFirma", SqlFilter, Datesqlfilter, Program.core.auftrag.SqlOrderBack, Program.core.auftrag.SqlOrderRichtung);
            try
            {
                // The full query text is logged before it runs, with the parameter names still in
                // place of their values.
                debitConnect.sql_logging("FilllisteVOP -> " + querystring);
                sqlcmd.CommandText = querystring;
                sqlcmd.CommandType = CommandType.Text;
                sqlcmd.Connection = conn;
                // A null firm id is sent as DBNull, so the comparison in SQL yields no match
                // rather than the call throwing.
                sqlcmd.Parameters.AddWithValue("@vopKFirma", (object)userClass.kFirma ?? DBNull.Value);
                sqlcmd.Parameters.AddWithValue("@kFirma", (object)KFirma ?? DBNull.Value);
                conn.Open();
                rdr = sqlcmd.ExecuteReader();
                // Suspends redrawing while items are added; both the success path and the catch
                // block call EndUpdate to undo it.
                mainView.BeginUpdate();

                // x is both the row counter and the index of the slot being filled; the for loop
                // increments it after every row, including rows that leave through continue.
                var x = 0;
                // Grows by one slot per row through Array.Resize, so after three rows it has
                // length 3 and x is 3.
                var newli = new BetterListViewItem[0];
                double gesamtBetrag = 0;
                _mainViewobj = null;
                _mainViewobj = new List<object>();

                // Ordinals are resolved once before the loop, so each row only needs index lookups
                // for these fields.
                var ordinalMahndatum = rdr.GetOrdinal("datumMahnung");
                var ordinalMahnstufe = rdr.GetOrdinal("Mahnstufe");
                var ordinalBestellung = rdr.GetOrdinal("kBestellung");
                var ordinalNotiz = rdr.GetOrdinal("cText");
                var ordinalSperre = rdr.GetOrdinal("nSperre");
                var ordinalKundenNr = rdr.GetOrdinal("cKundenNr");
                var ordinalName = rdr.GetOrdinal("cName");
                var ordinalVorname = rdr.GetOrdinal("cVorname");
                var ordinalPlz = rdr.GetOrdinal("cPLZ");
                var ordinalStrasse = rdr.GetOrdinal("cStrasse");
                var ordinalOrt = rdr.GetOrdinal("cOrt");
                var ordinalTel = rdr.GetOrdinal("cTel");
                var ordinalRechnungsNr = rdr.GetOrdinal("cRechnungsNr");
                var ordinalMahnstopp = rdr.GetOrdinal("mahnstopplvl");
                var ordinalBetrag = rdr.GetOrdinal("fwert");
                var ordinalOffen = rdr.GetOrdinal("fRestWert");
                var ordinalLand = rdr.GetOrdinal("cLand");
                // Each configured column is turned into an entry holding its reader ordinal, in
                // display order; the loops below add one sub-item per entry in this same order.
                foreach (var column in _columns)
                {
                    var columnDetail = new mainViewDataTypes
                    {
                        index = rdr.GetOrdinal(column)
                    };

                    _mainViewobj.Add(columnDetail);
                }


                // _firstColumn supplies the text of the leading column, separate from the _columns
                // entries.
                var ordinalErsteSpalte = rdr.GetOrdinal(_firstColumn);
                var ordinalRechnung = rdr.GetOrdinal("kRechnung");
                debitConnect.copyRechnung = null;
                // Starts each load with a fresh empty dictionary.
                debitConnect.copyRechnung = new Dictionary<string, copyClass>();
                for (; rdr.Read(); x++)
                {
                    // anzPos and gesamtBetrag count every row read, whichever branch builds the
                    // item.
                    anzPos++;
                    // The decimal is turned into text and parsed back with the current culture.
                    // Example: open amounts 10,50 and 4,25 give a total of 14,75.
                    gesamtBetrag += double.Parse(rdr.GetValue(rdr.GetOrdinal("fRestWert")).ToString());
                    Array.Resize(ref newli, newli.Length + 1);


                    string text;

                    // Rows for the inkasso and unrecoverable actions get an empty item text with
                    // image 3, the first column as the first sub-item, extra amount and flag
                    // columns, and a group; the branch ends with continue.
                    if (Action == Actions.InkassoBear || Action == Actions.InkassoErl || Action == Actions.Uneinbringlich)
                    {
                        newli[x] = new BetterListViewItem("", 3);
                        newli[x].SubItems.Add(rdr.GetValue(ordinalErsteSpalte).ToString());
                        // A positive change value (lastLea) marks the row light coral. The light
                        // green set further down is applied later, so it overrides the coral.
                        if (Convert.ToInt32(rdr[rdr.GetOrdinal("change")].ToString()) > 0) newli[x].BackColor = Color.LightCoral;
                        foreach (mainViewDataTypes columnDetail in _mainViewobj)
                        {
                            // Only the note column is shortened: text longer than 10 characters is
                            // cut to 10 and "..." is appended, so "Kunde zahlt nicht" becomes
                            // "Kunde zahl...". An empty note gives an empty cell, which keeps the
                            // sub-items aligned with the columns.
                            if (columnDetail.index == ordinalNotiz)
                            {
                                if (rdr.GetValue(columnDetail.index).ToString().Length > 0)
                                {
                                    if (rdr.GetValue(columnDetail.index).ToString().Length > 10)
                                    {
                                        text = rdr.GetValue(columnDetail.index).ToString().Substring(0, 10);
                                        text = text + "...";
                                    }
                                    else
                                    {
                                        text = rdr.GetValue(columnDetail.index).ToString();
                                    }

                                    newli[x].SubItems.Add(text);
                                }
                                else
                                {
                                    newli[x].SubItems.Add("");
                                }
                            }
                            else
                            {
                                newli[x].SubItems.Add(rdr.GetValue(columnDetail.index).ToString());
                            }
                        }

                        // The invoice key is stored as the item name and copied into the tag. Code
                        // that works with a selected row reads the invoice id from here.
                        newli[x].Name = rdr.GetValue(ordinalRechnung).ToString();
                        var toolTip = new BetterListViewToolTipInfo();
                        toolTip.ToolTipIsBalloon = true;
                        toolTip.Location = BetterListViewToolTipLocation.LowerLeft;
                        // The tooltip shows the highest reminder level, the latest reminder date
                        // and the untruncated note.
                        toolTip.Text = "Mahnstufe " + rdr.GetValue(ordinalMahnstufe) + "\r\nMahndatum " + rdr.GetValue(ordinalMahndatum) + "\r\nNotiz:\r\n" + rdr.GetValue(ordinalNotiz);

                        newli[x].ToolTips.Add(toolTip);

                        // The icon is chosen from the order total and open amount, which are
                        // passed as text.
                        newli[x].ImageIndex = GetImageIndex(rdr.GetValue(rdr.GetOrdinal("fGesamt")).ToString(), rdr.GetValue(rdr.GetOrdinal("fOffen")).ToString());

                        // The tag holds the customer and invoice data of the row. In this branch
                        // the expand and unexpand amounts both start from fwert and fRestWert.
                        var lvdata = new lvItemData
                        {
                            kFirma = KFirma,
                            kMandant = MandId.ToString(),
                            kRechnung = newli[x].Name,
                            sperreLevel = rdr.GetValue(ordinalSperre).ToString(),
                            cKundenNr = rdr.GetValue(ordinalKundenNr).ToString(),
                            cName = rdr.GetValue(ordinalName).ToString(),
                            cVorname = rdr.GetValue(ordinalVorname).ToString(),
                            cOrt = rdr.GetValue(ordinalOrt).ToString(),
                            cPLZ = rdr.GetValue(ordinalPlz).ToString(),
                            cStrasse = rdr.GetValue(ordinalStrasse).ToString(),
                            cTel = rdr.GetValue(ordinalTel).ToString(),
                            notizen = rdr.GetValue(ordinalNotiz).ToString(),
                            cRechnungsNr = rdr.GetValue(ordinalRechnungsNr).ToString(),
                            mahnstopplvl = rdr.GetValue(ordinalMahnstopp).ToString(),
                            expandRGNR = rdr.GetValue(ordinalRechnungsNr).ToString(),
                            expandBetrag = rdr.GetValue(ordinalBetrag).ToString(),
                            unexpandBetrag = rdr.GetValue(ordinalBetrag).ToString(),
                            expandOffen = rdr.GetValue(ordinalOffen).ToString(),
                            unexpandOffen = rdr.GetValue(ordinalOffen).ToString(),
                            cLand = rdr.GetValue(ordinalLand).ToString(),
                            kbestellung = rdr.GetValue(ordinalBestellung).ToString()
                        };

                        newli[x].Tag = lvdata;
                        // Any exception in the block below is caught and ignored, so the row still
                        // appears with whatever sub-items and group were set before the failure.
                        try
                        {
                            var hauptforderung = rdr.GetValue(rdr.GetOrdinal("fGesamt")).ToString();
                            // The extra cells come after the configured columns in this order:
                            // total, open amount, then "+" flags for address, titled claim and
                            // payment agreement.
                            newli[x].SubItems.Add(hauptforderung);

                            newli[x].SubItems.Add(rdr.GetValue(rdr.GetOrdinal("fOffen")).ToString());
                            if (rdr.GetValue(rdr.GetOrdinal("nAdresse")).ToString() == "1")
                                newli[x].SubItems.Add("+");
                            else
                                newli[x].SubItems.Add("");
                            if (rdr.GetValue(rdr.GetOrdinal("nTituliert")).ToString() == "1")
                                newli[x].SubItems.Add("+");
                            else
                                newli[x].SubItems.Add("");
                            if (rdr.GetValue(rdr.GetOrdinal("nTZV")).ToString() == "1")
                                newli[x].SubItems.Add("+");
                            else
                                newli[x].SubItems.Add("");

                            // Group assignment runs from weakest to strongest. The fGesamt text
                            // decides between group 3 and 0, then nTituliert moves the row to
                            // group 2, and nTZV moves it to group 1. A row with both flags set
                            // ends up in group 1.
                            newli[x].Group = mainView.Groups[3];

                            // This is a string comparison against the culture-formatted decimal,
                            // so only the exact text "0,00" sends the row to group 3.
                            if (hauptforderung == "0,00")
                            {
                                newli[x].Group = mainView.Groups[3];
                            }
                            else
                            {
                                newli[x].Group = mainView.Groups[0];
                            }

                            if (rdr.GetValue(rdr.GetOrdinal("nTituliert")).ToString() == "1") newli[x].Group = mainView.Groups[2];


                            if (rdr.GetValue(rdr.GetOrdinal("nTZV")).ToString() == "1") newli[x].Group = mainView.Groups[1];


                            try
                            {
                                // The field name differs from the selected fRestWert only in case.
                                // SqlDataReader.GetOrdinal falls back to a case-insensitive match,
                                // so it finds the same column. Parse failures are ignored, and the
                                // row keeps its color.
                                if (double.Parse(rdr.GetValue(rdr.GetOrdinal("fRestwert")).ToString()) < 0.01) newli[x].BackColor = Color.LightGreen;
                            }
                            catch (Exception e)
                            {

                            }
                        }
                        catch (Exception e)
                        {

                        }

                        // Skips the plain-row code below; the for loop still advances x.
                        continue;
                    }

                    // Other actions put the first column into the item text itself, add the
                    // configured columns and assign no group or icon index.
                    newli[x] = new BetterListViewItem(rdr.GetValue(ordinalErsteSpalte).ToString(), 3);
                    foreach (mainViewDataTypes columnDetail in _mainViewobj)
                    {
                        if (columnDetail.index == ordinalNotiz)
                        {
                            if (rdr.GetValue(columnDetail.index).ToString().Length > 0)
                            {
                                if (rdr.GetValue(columnDetail.index).ToString().Length > 10)
                                {
                                    text = rdr.GetValue(columnDetail.index).ToString().Substring(0, 10);
                                    text = text + "...";
                                }
                                else
                                {
                                    text = rdr.GetValue(columnDetail.index).ToString();
                                }

                                newli[x].SubItems.Add(text);
                            }
                            else
                            {
                                newli[x].SubItems.Add("");
                            }
                        }
                        else
                        {
                            newli[x].SubItems.Add(rdr.GetValue(columnDetail.index).ToString());
                        }
                    }

                    try
                    {
                        // As in the first branch, an open amount under 0.01 marks the row light
                        // green, and parse errors are ignored.
                        if (double.Parse(rdr.GetValue(rdr.GetOrdinal("fRestwert")).ToString()) < 0.01) newli[x].BackColor = Color.LightGreen;
                    }
                    catch (Exception e)
                    {

                    }

                    var toolTip2 = new BetterListViewToolTipInfo();
                    // Same tooltip content as the first branch, shown to the right of the row
                    // instead of lower left.
                    toolTip2.Location = BetterListViewToolTipLocation.RightCenter;
                    toolTip2.ToolTipIsBalloon = true;
                    toolTip2.Text = "Mahnstufe " + rdr.GetValue(ordinalMahnstufe) + "\r\nMahndatum " + rdr.GetValue(ordinalMahndatum) + "\r\nNotiz:\r\n" + rdr.GetValue(ordinalNotiz);
                    newli[x].ToolTips.Add(toolTip2);
                    newli[x].Name = rdr.GetValue(ordinalRechnung).ToString();

                    // This tag omits the expand and unexpand amount fields that the first branch
                    // fills.
                    var lvdata2 = new lvItemData
                    {
                        kFirma = KFirma,
                        kMandant = MandId.ToString(),
                        kRechnung = newli[x].Name,
                        sperreLevel = rdr.GetValue(ordinalSperre).ToString(),
                        cKundenNr = rdr.GetValue(ordinalKundenNr).ToString(),
                        cName = rdr.GetValue(ordinalName).ToString(),
                        cVorname = rdr.GetValue(ordinalVorname).ToString(),
                        cOrt = rdr.GetValue(ordinalOrt).ToString(),
                        cPLZ = rdr.GetValue(ordinalPlz).ToString(),
                        cStrasse = rdr.GetValue(ordinalStrasse).ToString(),
                        cTel = rdr.GetValue(ordinalTel).ToString(),
                        notizen = rdr.GetValue(ordinalNotiz).ToString(),
                        cRechnungsNr = rdr.GetValue(ordinalRechnungsNr).ToString(),
                        mahnstopplvl = rdr.GetValue(ordinalMahnstopp).ToString(),
                        cLand = rdr.GetValue(ordinalLand).ToString(),
                        kbestellung = rdr.GetValue(ordinalBestellung).ToString()
                    };
                    newli[x].Tag = lvdata2;
                }

                // x equals the number of rows read, so an empty result adds nothing, and check
                // stays false for the column redraw.
                if (x > 0)
                {
                    check = true;
                    // All items go into the view in one AddRange call, while updates are
                    // suspended.
                    mainView.Items.AddRange(newli);
                }

                // The reader must be closed before the connection it uses.
                rdr.Close();
                conn.Close();


                allepos.Text = "Positionen : " + anzPos;
                // The total is rounded to two decimals only for display; the footer counts every
                // row read.
                betragos.Text = "Gesamtbetrag : " + Math.Round(gesamtBetrag, 2);
                // Passes whether any rows were added; it runs before EndUpdate, so the view
                // redraws once with the final column layout.
                ReDrawListViewColumns(false, check);
                mainView.EndUpdate();
            }

            catch (Exception ex)
            {
                // Closing and ending the update here leaves the connection closed and the view
                // drawable after a failure at any step.
                conn.Close();
                mainView.EndUpdate();
                // The full exception text goes to the log book under "Bearbeitungsliste" with code
                // "10"; the user gets no message, and rows already added to the view stay.
                Program.core.dbsettings.insertLogBuch(MandId.ToString(), userClass.userID, "Bearbeitungsliste", KFirma, "", ex?.ToString() ?? "", debitConnect.dtNow, "10");
            }
        }
    }
}
