using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ComponentOwl.BetterListView;
using DebitConnectCore;
using TELVORIX._Helper;
using System.Text;

namespace TELVORIX
{
    public partial class MainForm : Form
    {
        private void FillListePapierkorb()
        {
            mainView.ImageList = emptylist;
            SqlConnection conSql = new SqlConnection(StringBuilder());
            SqlCommand cmdSql = new SqlCommand();

            SqlDataReader objReader;

            string sql = "";
            string mahntabelle;
            string mahnstufe;
            // The table and stage column depend on Core.neueJTLWawi. Both names go into the
            // reminder subquery and the qualified date column below, so they must stay consistent
            // with each other.
            if (Core.neueJTLWawi)
            {
                mahntabelle = "dbo.tZahlungsErinnerung";
                mahnstufe = "nMahnstufeAktuell";
            }
            else
            {
                mahntabelle = "dbo.tmahnung";
                mahnstufe = "nStuffe";
            }
            // Fully qualified date column used inside max(). For example, MandDb "X" gives
            // "X.dbo.tmahnung.dErstellt".
            var datummahnung = MandDb + "." + mahntabelle + ".dErstellt";

            // Placeholder indexes must match argument order. {0}-{9} and {18}-{45} all take
            // userClass.mandDB. {10}-{17} build the reminder subquery from MandDb, mahntabelle,
            // mahnstufe and datummahnung. {46}-{50} are the filter, date filter, payment filter,
            // sort column and sort direction. Inserting a placeholder shifts every later index.
            sql = string.Format(@"
                use eazybusiness;

                select
                    belmefenAuftrag.kMandant,
                    belmefenAuftrag.kFirma,
                    dbo.belmefenAuftrag.kRechnung,
                    nBELMEFENStatus,
                    cRechnungsNr,
                    CONVERT(varchar(10), belmefenAuftrag.dErstellt, 104) as dErstellt,
                    mahntab.Mahnstufe as Mahnstufe,
                    cKundenNr,
                    cFirma,
                    cAnrede,
                    cTitel,
                    cVorname,
                    belmefenAuftrag.cName,
                    cStrasse,
                    cPLZ,
                    cOrt,
                    cLand,
                    cTel,
                    cFax,
                    cEMail,
                    cKundedat,
                    cMobil,
                    cHaendler,
                    cEbayName,
                    cGeburtstag,
                    cSperre,
                    'Nicht verfügbar' as Kundengruppename,
                    nDebitorennr,
                    cast(round(fwert, 2) as decimal(28,2)) as fwert,
                    cast(round(fZahlung, 2) as decimal(28,2)) as fZahlung,
                    cast(round(fGutschrift, 2) as decimal(28,2)) as fGutschrift,
                    cast(round(belmefenAuftrag.fGutschein, 2) as decimal(28,2)) as fGutschein,
                    cast(round(belmefenAuftrag.fRestWert, 2) as decimal(28,2)) as fRestWertold,
                    cast(round(fMahnkosten, 2) as decimal(28,2)) as fMahnkosten,
                    oldnBELMEFENStatus,
                    dVersandt.dVersandt,
                    {0}.dbo.tZahlungsart.cName as ZahlArtName,
                    case
                        when {1}.dbo.tbestellung.nKomplettAusgeliefert > 0
                            then 100
                            else cast(round(Reserviert.ProzGeliefert, 0) as int)
                    end as prozentGeliefert,
                    eazybusiness.dbo.belmefenAuftrag.dErstellt AS dErstelltSort,
                    mahntab.datumMahnung as datumMahnung,
                    dEckdaten.gesammt,
                    coalesce(rEckdaten.offen, dEckdaten.offen) as fRestWert,
                    eazybusiness.dbo.belmefenNotizen.cText,
                    0 as RMASTATUS,
                    {2}.dbo.tbestellung.cBestellNr,
                    dbo.tBestellung.kBestellung
                from
                    dbo.belmefenAuftrag
                    left outer join {3}.Verkauf.tAuftragRechnung as auftrag_rechnung
                        on dbo.belmefenAuftrag.kRechnung = auftrag_rechnung.kRechnung
                    left outer join {4}.dbo.tbestellung
                        on auftrag_rechnung.kAuftrag = {5}.dbo.tbestellung.kBestellung
                        and eazybusiness.dbo.belmefenAuftrag.kFirma = {6}.dbo.tbestellung.kFirma
                    left outer join {7}.dbo.tZahlungsart
                        on {8}.dbo.tZahlungsart.kZahlungsart = {9}.dbo.tbestellung.kZahlungsart
                    left outer join
                        (
                            select
                                kRechnung,
                                max({10}.{11}.{12}) as Mahnstufe,
                                max({13}) as datumMahnung
                            from
                                {14}.{15}
                            group by
                                {16}.{17}.kRechnung
                        ) as mahntab
                        on dbo.belmefenAuftrag.kRechnung = mahntab.kRechnung
                    left outer join
                        (
                            select
                                {18}.dbo.tLieferschein.kBestellung,
                                convert(varchar(10), min({19}.dbo.tVersand.dVersendet), 104) as dVersandt
                            from
                                {20}.dbo.tLieferschein
                                left outer join {21}.dbo.tVersand
                                    on {22}.dbo.tLieferschein.kLieferschein = {23}.dbo.tVersand.kLieferschein
                            group by
                                {24}.dbo.tLieferschein.kBestellung
                        ) as dVersandt
                        on {25}.dbo.tbestellung.kBestellung = dVersandt.kBestellung
                    left outer join
                        (
                            select
                                {26}.dbo.tbestellpos.tBestellung_kBestellung as kBestellung,
                                case
                                    when sum({27}.dbo.tbestellpos.nAnzahl) > 0
                                        then (1 - sum({28}.Verkauf.tAuftragPositionEckdaten.fAnzahlOffen) / sum({29}.dbo.tbestellpos.nAnzahl)) * 100
                                        else 100
                                end as ProzGeliefert
                            from
                                {30}.dbo.tbestellpos
                                left outer join {31}.Verkauf.tAuftragPositionEckdaten
                                on {32}.dbo.tbestellpos.kBestellPos = {33}.Verkauf.tAuftragPositionEckdaten.kAuftragPosition
                            where
                                {34}.dbo.tbestellpos.nType in (0, 1, 11)
                            group by
                                {35}.dbo.tbestellpos.tBestellung_kBestellung
                        ) as Reserviert
                        on {36}.dbo.tbestellung.kBestellung = Reserviert.kBestellung
                    left outer join
                        (
                            select
                                {37}.dbo.vBestellungEckDaten.kBestellung,
                                cast(round({38}.dbo.vBestellungEckDaten.fWert, 2) as decimal(28,2)) as gesammt,
                                cast(round({39}.dbo.vBestellungEckDaten.fWert, 2)
                                   - round({40}.dbo.vBestellungEckDaten.fZahlung
                                         + {41}.dbo.vBestellungEckDaten.fGutschrift
                                         + {42}.dbo.vBestellungEckDaten.fGutschein, 2) as decimal(28,2)) as offen
                            from
                                {43}.dbo.vBestellungEckDaten
                        ) as dEckdaten
                        on {44}.dbo.tbestellung.kBestellung = dEckdaten.kBestellung
                    left outer join
                        (
                            select
                                rechnungEckdaten.kRechnung,
                                cast(round(rechnungEckdaten.fVkNettoGesamt, 2) as decimal(28, 2)) as gesammt,
                                cast(round(rechnungEckdaten.fOffenerWert, 2) as decimal(28, 2)) as offen
                            from
                                {45}.Rechnung.tRechnungEckdaten as rechnungEckdaten
                        ) as rEckdaten
                        on dbo.belmefenAuftrag.kRechnung = rEckdaten.kRechnung
                    left outer join eazybusiness.dbo.belmefenNotizen
                        on eazybusiness.dbo.belmefenNotizen.kFirma = @notizFirma
                        and eazybusiness.dbo.belmefenNotizen.kMandant = @notizMandant
                        and eazybusiness.dbo.belmefenNotizen.kRechnung = eazybusiness.dbo.belmefenAuftrag.kRechnung
                where
                    dbo.belmefenAuftrag.kMandant = @mandant
                    and dbo.belmefenAuftrag.kFirma = @firma
                    and dbo.belmefenAuftrag.nBELMEFENStatus in (40, 49, 52, 1000)
                    and {46}
                    and eazybusiness.dbo.belmefenAuftrag.dErstellt > {47}
                    and {48}
                order by
                    {49} {50}", DebitConnectCore.userClass.mandDB, DebitConnectCore.userClass.mandDB, DebitConnectCore.userClass.mandDB, DebitConnectCore.userClass.mandDB, DebitConnectCore.userClass.mandDB, DebitConnectCore.userClass.mandDB, DebitConnectCore.userClass.mandDB, DebitConnectCore.userClass.mandDB, DebitConnectCore.userClass.mandDB, DebitConnectCore.userClass.mandDB, MandDb, mahntabelle, mahnstufe, datummahnung, MandDb, mahntabelle, MandDb, mahntabelle,
                    DebitConnectCore.userClass.mandDB, DebitConnectCore.userClass.mandDB, DebitConnectCore.userClass.mandDB, DebitConnectCore.userClass.mandDB, DebitConnectCore.userClass.mandDB, DebitConnectCore.userClass.mandDB, DebitConnectCore.userClass.mandDB,
                    DebitConnectCore.userClass.mandDB, DebitConnectCore.userClass.mandDB, DebitConnectCore.userClass.mandDB, DebitConnectCore.userClass.mandDB, DebitConnectCore.userClass.mandDB, DebitConnectCore.userClass.mandDB, DebitConnectCore.userClass.mandDB,
                    DebitConnectCore.userClass.mandDB, DebitConnectCore.userClass.mandDB, DebitConnectCore.userClass.mandDB, DebitConnectCore.userClass.mandDB, DebitConnectCore.userClass.mandDB, DebitConnectCore.userClass.mandDB, DebitConnectCore.userClass.mandDB,
                    DebitConnectCore.userClass.mandDB, DebitConnectCore.userClass.mandDB, DebitConnectCore.userClass.mandDB, DebitConnectCore.userClass.mandDB, DebitConnectCore.userClass.mandDB, DebitConnectCore.userClass.mandDB, DebitConnectCore.userClass.mandDB,
                    SqlFilter.Replace("eazybusiness.dbo.vopAuftrag.", "eazybusiness.dbo.belmefenAuftrag."), Datesqlfilter, WhereZahlart, _sqlOrderBack, SqlOrderRichtung);

            try
            {
                debitConnect.sql_logging("FilllistePapierkorb -> " + sql);
                cmdSql.CommandText = sql;
                cmdSql.CommandType = CommandType.Text;
                // The notes join uses the logged-in user's firm and client. The row filter uses
                // this form's MandId and KFirma. The two pairs are bound separately and need not
                // be equal.
                cmdSql.Parameters.AddWithValue("@notizFirma", DebitConnectCore.userClass.kFirma);
                cmdSql.Parameters.AddWithValue("@notizMandant", DebitConnectCore.userClass.mandID);
                cmdSql.Parameters.AddWithValue("@mandant", MandId);
                cmdSql.Parameters.AddWithValue("@firma", KFirma);
                cmdSql.Connection = conSql;
                conSql.Open();

                objReader = cmdSql.ExecuteReader();

                mainView.BeginUpdate();
                int iCounter = 0;
                BetterListViewItem[] lvElements = new BetterListViewItem[0];

                double gesammtBetrag = 0;

                _mainViewobj = null;
                _mainViewobj = new List<object>();


                // One entry per name in _columns holds that column's reader ordinal. GetOrdinal
                // throws when a name is not in the select list, so every configured column must be
                // returned by the query.
                foreach (var column in _columns)
                {
                    var data = new mainViewDataTypes();
                    data.index = objReader.GetOrdinal(column);
                    _mainViewobj.Add(data);
                }

                var firstColumnIndex = objReader.GetOrdinal(_firstColumn);
                var kRechnungIndex = objReader.GetOrdinal("kRechnung");

                // Zwischenspeicher leeren (alle Rechnungen)
                debitConnect.copyRechnung = null;
                debitConnect.copyRechnung = new Dictionary<string, copyClass>();
                
                var mahnDatumIndex = objReader.GetOrdinal("datumMahnung");
                var mahnstufeIndex = objReader.GetOrdinal("Mahnstufe");
                var noticeIndex = objReader.GetOrdinal("cText");
               var kBestellungIndex = objReader.GetOrdinal("kBestellung");
               

               
                //alle vorbereiten
                var kKundenNrIndex = objReader.GetOrdinal("cKundenNr");
                var nameIndex = objReader.GetOrdinal("cName");
                var vornameIndex = objReader.GetOrdinal("cVorname");
                var plzIndex = objReader.GetOrdinal("cPLZ");
                var straßeIndex = objReader.GetOrdinal("cStrasse");
                var ortIndex = objReader.GetOrdinal("cOrt");
                var telIndex = objReader.GetOrdinal("cTel");
                var rechnungsnrIndex = objReader.GetOrdinal("cRechnungsNr");
               
                while (objReader.Read() == true)
                {
                    // A NULL open amount counts as 0 toward the total.
                    gesammtBetrag = gesammtBetrag + (objReader.IsDBNull(objReader.GetOrdinal("fRestWert")) ? 0 : double.Parse(objReader.GetValue(objReader.GetOrdinal("fRestWert")).ToString()));
                    // The array grows by one per row, so inside the loop iCounter is always
                    // lvElements.Length - 1.
                    Array.Resize(ref lvElements, lvElements.Length + 1);
                    try
                    {
                        lvElements[iCounter] = new BetterListViewItem(objReader.GetValue(firstColumnIndex).ToString(), 3);

                        foreach (mainViewDataTypes columnDetail in _mainViewobj)
                        {
                            lvElements[iCounter].SubItems.Add(objReader.GetValue(columnDetail.index).ToString());
                        }



                        var lv_tip = new BetterListViewToolTipInfo()
                        {
                            Location = BetterListViewToolTipLocation.MousePointer,
                            ToolTipIsBalloon = true,
                            Text = "Mahnstufe " + objReader.GetValue(mahnstufeIndex)
                                + "\r\nMahndatum " + objReader.GetValue(mahnDatumIndex)
                                + "\r\nNotiz:\r\n" + objReader.GetValue(noticeIndex)
                        };

                        lvElements[iCounter].ToolTips.Add(lv_tip);
                        // Name carries kRechnung, and the Tag copies it from here. Both identify
                        // the invoice for later actions on the selected items.
                        lvElements[iCounter].Name = objReader.GetValue(kRechnungIndex).ToString();

                        // In this list the Tag's sperreLevel is always "0".
                        lvElements[iCounter].Tag = new lvItemData()
                        {
                            kFirma = KFirma,
                            kMandant = MandId.ToString(),
                            kRechnung = lvElements[iCounter].Name,
                            sperreLevel = "0",
                            cKundenNr = objReader.GetValue(kKundenNrIndex).ToString(),
                            cName = objReader.GetValue(nameIndex).ToString(),
                            cVorname = objReader.GetValue(vornameIndex).ToString(),
                            cOrt = objReader.GetValue(ortIndex).ToString(),
                            cPLZ = objReader.GetValue(plzIndex).ToString(),
                            cStrasse = objReader.GetValue(straßeIndex).ToString(),
                            cTel = objReader.GetValue(telIndex).ToString(),
                            notizen = objReader.GetValue(noticeIndex).ToString(),
                            cRechnungsNr = objReader.GetValue(rechnungsnrIndex).ToString(),
                            unexpandOffen = objReader.GetValue(objReader.GetOrdinal("fRestWert")).ToString(),
                            kbestellung = objReader.GetValue(kBestellungIndex).ToString()

                    };
                    }
                    catch (Exception)
                    {
                    }

                    iCounter += 1;
                }

                bool found = false;
                // AddRange only runs when at least one row was read. found tells the column redraw
                // whether the list is empty.
                if (iCounter > 0)
                {
                    mainView.Items.AddRange(lvElements);
                    found = true;
                }
                ReDrawListViewColumns(false, found);

                objReader.Close();
                conSql.Close();

                allepos.Text = "Positionen : " + mainView.Items.Count.ToString();
                // Math.Round uses to-even rounding by default, so 0.125 shows as 0.12. The number
                // is formatted in the current culture.
                betragos.Text = "Gesamtbetrag : " + Math.Round(gesammtBetrag, 2).ToString();

                this.mainView.EndUpdate();
            }
            catch (Exception ex)
            {
                conSql.Close();
                // This balances the BeginUpdate above so the list repaints again after a failed
                // load.
                this.mainView.EndUpdate();
                // The failure goes to the log book under "VorschlagslisteAuftrag". The message is
                // never passed as null.
                Program.core.dbsettings.insertLogBuch(MandId.ToString(), DebitConnectCore.userClass.userID, "VorschlagslisteAuftrag", KFirma, "", ex.Message ?? "", debitConnect.dtNow, "10");
            }
            // The welcome text is shown after every load, whether or not it succeeded.
            DebitConnectCore.texte.text.showWelcomeForm(DebitConnectCore.texte.text.tPapierkorb, null);
        }

        private void FillListe(string where)
        {
            bool found = false;
            try
            {
                int rmaIndex;

                mainView.ShowGroups = false;
                mainView.Groups.Clear();
                mainView.ImageList = emptylist;

                SqlConnection conSql = new SqlConnection(StringBuilder());
                SqlCommand cmdSql = new SqlCommand();


                conSql.Open();


                // The order of these calls fixes group indexes 0 and 1, which the rows below use
                // directly. Return groups therefore start at index 2.
                AddmainViewGroup("Rechnungen ohne Mahnstopp");
                AddmainViewGroup("Rechnungen mit Mahnstopp");
                int z = 2;
                if (_rmaEnabled)
                {
                    foreach (var rstatus in Program.core.retoure.RMA_STATUS_CODES)
                    {
                        rstatus.lvGrpIndex = z;
                        AddmainViewGroup("Retoure : " + rstatus.StatusName);
                        z++;
                    }
                }

                // The stage passed to the query is fixed at "3".
                string mahnstufe = "3";//nStufe fix auf 3 da nur VOn Interresse sind
                string sql = Program.core.auftrag.GetVorschlagListe(where, SqlFilter, WhereZahlart, Datesqlfilter, mahnstufe);

                cmdSql.CommandText = sql;
                cmdSql.CommandType = CommandType.Text;
                cmdSql.Connection = conSql;

                SqlDataReader objReader = cmdSql.ExecuteReader();

                double gesammtBetrag = 0;
                this.mainView.BeginUpdate();
                int iCounter = 0;
                BetterListViewItem[] lvElements = new BetterListViewItem[0];

                try
                {
                    _mainViewobj = null;
                    _mainViewobj = new List<object>();
                    foreach (var column in _columns)
                    {
                        var data = new mainViewDataTypes();
                        data.index = objReader.GetOrdinal(column);
                        _mainViewobj.Add(data);
                    }

                    var firstColumnIndex = objReader.GetOrdinal(_firstColumn);
                    var kRechnungIndex = objReader.GetOrdinal("kRechnung");
                    var betragIndex = objReader.GetOrdinal("fRestWert");
                    var mahnDatumIndex = objReader.GetOrdinal("datumMahnung");
                    var mahnstufeIndex = objReader.GetOrdinal("Mahnstufe");
                    var landIndex = objReader.GetOrdinal("cLand");
                    var sperrelvlIndex = objReader.GetOrdinal("mahnstopplvl");
                    var noticeIndex = objReader.GetOrdinal("cText");

                    // Zwischenspeicher leeren (alle Rechnungen)
                    debitConnect.copyRechnung = null;
                    debitConnect.copyRechnung = new Dictionary<string, copyClass>();

                    // kostenHighLight must convert to an int. A value above 0 tints the row.
                    var isappliedCostIndex = objReader.GetOrdinal("kostenHighLight");
                    var kBestellungIndex = objReader.GetOrdinal("kBestellung");

                    //alle vorbereiten
                    var kKundenNrIndex = objReader.GetOrdinal("cKundenNr");
                    var nameIndex = objReader.GetOrdinal("cName");
                    var vornameIndex = objReader.GetOrdinal("cVorname");
                    var plzIndex = objReader.GetOrdinal("cPLZ");
                    var straßeIndex = objReader.GetOrdinal("cStrasse");
                    var ortIndex = objReader.GetOrdinal("cOrt");
                    var telIndex = objReader.GetOrdinal("cTel");
                    var rechnungsnrIndex = objReader.GetOrdinal("cRechnungsNr");


                    rmaIndex = objReader.GetOrdinal("RMAINDEX");
                    var betragLvIndex = objReader.GetOrdinal("fwert");
                    var offenLvIndex = objReader.GetOrdinal("fRestWert");
                    var zaNameIndex = objReader.GetOrdinal("ZahlArtName");

                    // Any exception in this loop jumps to the catch below. That happens before
                    // AddRange, so rows read so far are not added. The total keeps what it had
                    // summed.
                    while (objReader.Read() == true)
                    {
                        gesammtBetrag = gesammtBetrag + double.Parse(objReader.GetValue(betragIndex).ToString());
                        Array.Resize(ref lvElements, lvElements.Length + 1);
                        lvElements[iCounter] = new BetterListViewItem(objReader.GetValue(firstColumnIndex).ToString(), 3);

                        foreach (mainViewDataTypes columnDetail in _mainViewobj)
                        {
                            // Only the notes column is shortened. Text over 10 characters shows
                            // its first 10 plus "...", so "Kunde ruft zurück" becomes "Kunde
                            // ruft...". The tooltip and Tag keep the full text.
                            if (columnDetail.index == noticeIndex)
                            {
                                if (objReader.GetValue(columnDetail.index).ToString().Length > 0)
                                {
                                    string display;
                                    if (objReader.GetValue(columnDetail.index).ToString().Length > 10)
                                    {
                                        display = objReader.GetValue(columnDetail.index).ToString().Substring(0, 10);
                                        display = display + "...";
                                    }
                                    else
                                    {
                                        display = objReader.GetValue(columnDetail.index).ToString();
                                    }
                                    lvElements[iCounter].SubItems.Add(display);
                                }
                                else
                                {
                                    lvElements[iCounter].SubItems.Add("");
                                }
                            }
                            else
                            {
                                lvElements[iCounter].SubItems.Add(objReader.GetValue(columnDetail.index).ToString());
                            }
                        }
                        if (Convert.ToInt32(objReader.GetValue(isappliedCostIndex).ToString()) > 0)
                        {
                            lvElements[iCounter].BackColor = Color.PeachPuff;
                        }

                        var lv_tip = new BetterListViewToolTipInfo()
                        {
                            Location = BetterListViewToolTipLocation.MousePointer,
                            ToolTipIsBalloon = true,
                            Text = "Mahnstufe " + objReader.GetValue(mahnstufeIndex)
                                + "\r\nMahndatum " + objReader.GetValue(mahnDatumIndex)
                                + "\r\nNotiz:\r\n" + objReader.GetValue(noticeIndex)
                        };

                        lvElements[iCounter].ToolTips.Add(lv_tip);
                        lvElements[iCounter].Name = objReader.GetValue(kRechnungIndex).ToString();
                        lvElements[iCounter].Tag = new lvItemData()
                        {
                            kFirma = KFirma,
                            kMandant = MandId.ToString(),
                            kRechnung = lvElements[iCounter].Name,
                            sperreLevel = "0",
                            cKundenNr = objReader.GetValue(kKundenNrIndex).ToString(),
                            cName = objReader.GetValue(nameIndex).ToString(),
                            cVorname = objReader.GetValue(vornameIndex).ToString(),
                            cOrt = objReader.GetValue(ortIndex).ToString(),
                            cPLZ = objReader.GetValue(plzIndex).ToString(),
                            cStrasse = objReader.GetValue(straßeIndex).ToString(),
                            cTel = objReader.GetValue(telIndex).ToString(),
                            notizen = objReader.GetValue(noticeIndex).ToString(),
                            cRechnungsNr = objReader.GetValue(rechnungsnrIndex).ToString(),
                            mahnstopplvl = objReader.GetValue(sperrelvlIndex).ToString(),
                            cLand = objReader.GetValue(landIndex).ToString(),
                            kbestellung = objReader.GetValue(kBestellungIndex).ToString(),
                            zahlartName = objReader.GetValue(zaNameIndex).ToString(),
                            expandRGNR = objReader.GetValue(rechnungsnrIndex).ToString(),
                            expandBetrag = objReader.GetValue(betragLvIndex).ToString(),
                            unexpandBetrag = objReader.GetValue(betragLvIndex).ToString(),
                            expandOffen = objReader.GetValue(offenLvIndex).ToString(),
                            unexpandOffen = objReader.GetValue(offenLvIndex).ToString()
                        };

                        // Grouping turns on only once a row exists. An empty result leaves
                        // ShowGroups false from the reset above.
                        mainView.ShowGroups = true;
                        // mahnstopplvl "0" puts the row in the first group. Any other value puts
                        // it in the Mahnstopp group.
                        if (objReader.GetValue(sperrelvlIndex).ToString() == "0")
                        {
                            lvElements[iCounter].Group = mainView.Groups[0];
                        }
                        else
                        {
                            lvElements[iCounter].Group = mainView.Groups[1];
                        }

                        if (_rmaEnabled)
                        {
                            mainView.ShowGroups = true;
                            // A return status other than "0" moves the row into that status's
                            // group and overrides the Mahnstopp group. If no status code matches,
                            // Find returns null and the exception ends the loop.
                            if (objReader.GetValue(rmaIndex).ToString() != "0")
                            {
                                var rma = Program.core.retoure.RMA_STATUS_CODES.Find(x => x.statusCode == Convert.ToInt32(objReader.GetValue(rmaIndex).ToString()));
                                lvElements[iCounter].Group = mainView.Groups[rma.lvGrpIndex];
                            }
                        }

                        iCounter += 1;
                    }
                    if (iCounter > 0)
                    {
                        found = true;
                        mainView.Items.AddRange(lvElements);
                    }
                }
                catch (Exception exe)
                {

                    MessageBox.Show(exe.ToString());
                    Program.core.dbsettings.logExceptions(exe, false, "Vorschlagliste", "0");

                    MessageBox.Show("Fehler bein generieren der Liste, Bitte V.O.P Kontaktieren");
                }
                allepos.Text = "Positionen : " + mainView.Items.Count.ToString();
                betragos.Text = "Gesamtbetrag : " + Math.Round(gesammtBetrag, 2).ToString();

                objReader.Close();

                
                // This must run before EndUpdate so the new columns are painted with the rows.
                ReDrawListViewColumns(false, found);

                this.mainView.EndUpdate();

                conSql.Close();
            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.ToString());
                Program.core.dbsettings.logExceptions(excep, false, "Vorschlagliste", "0");

                MessageBox.Show("Fehler bein generieren der Liste, Bitte V.O.P Kontaktieren");
            }
            // The notice text is picked by the current Action. It is shown even after a load
            // error.
            if (Action == Actions.ZahlungsErinnerungVor)
                DebitConnectCore.texte.text.showNoticeForm(DebitConnectCore.texte.text.tzeAuftrag, null);

            if (Action == Actions.MahnungVor)
                DebitConnectCore.texte.text.showNoticeForm(DebitConnectCore.texte.text.tmaAuftrag, null);

            if (Action == Actions.InkassoVor)
                DebitConnectCore.texte.text.showNoticeForm(DebitConnectCore.texte.text.tinAuftrag, null);
        }

        private void ZeVor()
        {
            if (!IsDemoLogin == true)
            {
                deletebtn.Enabled = true;
            }
            
            CheckSubAction();
            // Action must be set before FillListe, which picks its notice text from it.
            Action = Actions.ZahlungsErinnerungVor;
            sendbutton.Name = "zeVorSend";
            akteneinsicht.Enabled = false;
            // Sending needs activation, a non-demo login and the full feature set. Otherwise the
            // button is disabled.
            if (ProductActivated > 0 && !IsDemoLogin && debitConnect.alleFunktionen)
            {
                sendbutton.Enabled = true;
            }
            else
            {
                sendbutton.Enabled = false;
            }


            // Items are cleared and columns rebuilt before FillListe, because FillListe resolves
            // the columns against the query result.
            mainView.Items.Clear();
            GetColumns();

            FillListe("0");
        }

        private void RgDruckSend()
        {
            // Print sending needs Core.neueJTLWawi and completed invoice export settings.
            // Otherwise a message is shown and the method returns.
            if (!Core.neueJTLWawi)
            {
                MessageBox.Show("Diese Funktion steht ihnen nur ab Wawi Version 1.0 zur verfügung");
                return;
            }
            if(!Program.core.export.rgExportAllowed())
            {
                MessageBox.Show("Bitte führen Sie die Einstellungen zum Rechnungsexport durch");
                return;
            }

            if (mainView.SelectedItems.Count > 0)
            {
                if (debitConnect.checkOnlineStatus())
                {
                    System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                    try
                    {
                        var token = "";
                        //token holen für zugriff
                        try
                        {
                            var activeVelvenex = userClass.belmefenLoginData[KFirma];
                            // The token is the MD5 of both intern IDs, today's date as yyyy-MM-dd
                            // and the auth code, so it changes every day. If KFirma has no login
                            // data, the token stays empty and the dialog still opens.
                            token = debitConnect.GetMD5Hash(activeVelvenex.internID1 + ":" + activeVelvenex.internID2 + DateTime.Now.ToString("yyyy-MM-dd") + activeVelvenex.authcodeplain);
                        }
                        catch (Exception)
                        {
                        }

                        var frm = new rechnungsdruckAGB(GatewaySeite("/rechnungsdruck.php?token=") + token, mainView.SelectedItems.Count);
                        frm.ShowDialog();
                        // Items are only handed to the upload form if the user commits in the
                        // dialog.
                        if (frm.beauftragen == true)
                        {
                            int selected = 0;
                            _uploadForm = new mainUploadFormDLL();
                            mainUploadFormDLL.aktion = "Druckservice";
                            mainUploadFormDLL.mandID = MandId;
                            mainUploadFormDLL.updateMahnstufe = false;
                            List<lvItemData> inputItems = new List<lvItemData>();

                            // Each selected item's Tag must be an lvItemData, or the cast throws.
                            // syncErg ends up equal to the number of selected items.
                            foreach (var item in mainView.SelectedItems)
                            {
                                inputItems.Add((lvItemData)item.Tag);
                                selected++;
                            }
                            mainUploadFormDLL.inputItems = inputItems;
                            mainUploadFormDLL.syncErg = selected;

                            _uploadForm = new mainUploadFormDLL();
                            mainUploadFormDLL.aktion = "Druckservice";
                            mainUploadFormDLL.mandID = MandId;
                            _uploadForm.ShowDialog();
                        }
                    }
                    catch (Exception exe)
                    {
                        MessageBox.Show(exe.ToString());
                    }

                    // The cursor is reset even after an exception was shown.
                    System.Windows.Forms.Cursor.Current = Cursors.Default;
                }
                else
                {
                    MessageBox.Show(null, "Leider ist der Dienst gerade nicht verfügbar. Bitte versuchen Sie es später noch einmal", "Dienst nicht verfügbar", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show(null, "Es wurde kein Datensatz ausgewählt", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// This only prepares the print mode: it clears the list and rebuilds the columns without
        /// loading rows.
        /// </summary>
        private void RgDruck()
        {

            CheckSubAction();
            Action = Actions.RechnungDruck;
            sendbutton.Name = "rgDruckSend";
            akteneinsicht.Enabled = false;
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

        }

        private void MainViewFillEmptyGrid(object sender, BetterListViewDrawBackgroundEventArgs eventArgs)
        {
            // Get the height of a single item
            int iItemHeight = 20;

            // With no item visible, lines are drawn every 20 px from y = 20. A client bottom of 65
            // gives lines at 20, 40 and 60.
            Rectangle r = this.mainView.ClientRectangleInner;

            // Create a custom pen with which we'll draw the gridlines
            Pen pen = new Pen(mainView.ColorGridLines, 1.0f);

            // Draw the gridlines in the treepanel
            for (int i = iItemHeight; i < r.Bottom; i += iItemHeight)
                eventArgs.Graphics.DrawLine(pen, r.Left, i, r.Right - 1, i);

            // Dispose of the pen
            pen.Dispose();
        }

        private void MainViewFillGridLines(object sender, BetterListViewDrawBackgroundEventArgs eventArgs)
        {
            // Get a reference to the BetterListView
            BetterListView listView = (BetterListView)sender;

            // Get the last item
            BetterListViewItem item = listView.BottomItem;
            if (item == null)
            {
                // No items visible, draw an empty grid
                MainViewFillEmptyGrid(sender, eventArgs);
                return;
            }

            // Get the bounds of the item. BoundsOuterExtended includes the height of the separator
            BetterListViewItemBounds b = listView.GetItemBounds(item);
            // Lines start one item height below the last visible item and repeat at that height. A
            // bottom of 120 with height 22 gives lines at 142, 164 and so on.
            int iItemHeight = b.BoundsOuterExtended.Height;

            Rectangle r = this.mainView.ClientRectangleInner;

            // Create a custom pen with which we'll draw the gridlines
            Pen pen = new Pen(listView.ColorGridLines, 1.0f);

            // Draw the gridlines in the treepanel
            for (int i = b.BoundsOuterExtended.Bottom + iItemHeight; i < r.Bottom; i += iItemHeight)
                eventArgs.Graphics.DrawLine(pen, r.Left, i, r.Right - 1, i);

            // Dispose of the pen
            pen.Dispose();
        }
    }
}
