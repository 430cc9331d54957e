/*
 * Loads open-item rows from SQL Server into the form's main list view, either as a grouped dunning
 * view or as a plain list. FillListeVop picks query fragments from Core.neueJTLWawi and
 * _rmaEnabled, then formats one of two large queries with the mandant database name and the
 * caller's filter. It reads the result through a SqlDataReader and turns each row into a
 * BetterListViewItem with an lvItemData tag, using the column names in _columns. In the dunning
 * views, rows flagged by IstAkteZusammengelegt are folded as children into an earlier row. The
 * items are added in one AddRange call, followed by the footer labels and the column redraw.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using ComponentOwl.BetterListView;
using DebitConnectCore;

namespace TELVORIX
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Builds and runs the list query and fills mainView with the rows it returns; where is
        /// pasted verbatim into the SQL as the nVOPStatus IN (...) list. Errors are caught and
        /// written to the log book, so the caller gets no exception. Rows are added to the list
        /// only after the whole reader has been consumed, so a failure while reading adds none of
        /// them.
        /// </summary>
        private void FillListeVop(string where)
        {
            // Reset on every fill, so merge lookups made during this call start from an empty
            // list.
            _zusammengelegteAkten = new List<ExPandLvData>();
            var anzPos = 0;
            var lvIsChanged = false;
            // The two dunning actions use the progress image list, because GetImageIndex later
            // assigns each row an image; the other views get the empty list.
            if (Action == Actions.MahnungBear || Action == Actions.MahnungErl)
            {
                mainView.ImageList = fortSchrittList;
            }
            else
            {
                mainView.ImageList = emptylist;
            }
            // The connection string comes from the form's StringBuilder() method, not from
            // System.Text.StringBuilder. The connection is opened only inside the try block below.
            var con = new SqlConnection(StringBuilder());
            var cmd = new SqlCommand();
            SqlDataReader dr;


            // These three fragments let one query text serve both database layouts: a select
            // expression for mahnstopplvl, the reminder table name, and the column holding the
            // reminder stage.
            string MahnstopLvl;
            string Mahntabelle;
            string MahnstufeSpalte;
            // With neueJTLWawi, mahnstopplvl is the sum of the invoice and customer stop flags
            // from trechnung and tkunde. For example, 1 + 0 gives 1.
            if (Core.neueJTLWawi)
            {
                MahnstopLvl = userClass.mandDB + ".dbo.trechnung.nMahnstop + " + userClass.mandDB +
                              ".dbo.tkunde.nMahnstopp as mahnstopplvl";
                Mahntabelle = "dbo.tZahlungsErinnerung";
                MahnstufeSpalte = "nMahnstufeAktuell";
            }
            else
            {
                // The older layout has no stop columns, so the query still returns a mahnstopplvl
                // column, fixed at 0, because the reader loop reads it by name.
                MahnstopLvl = "0 as mahnstopplvl";
                Mahntabelle = "dbo.tmahnung";
                MahnstufeSpalte = "nStuffe";
            }


            // Fully qualified creation-date column of the chosen reminder table. The mahntab
            // subquery takes its maximum as datumMahnung.
            string Mahndatum = MandDb + "."+Mahntabelle + ".dErstellt";


            // The RMASTATUS column is always selected so the result shape stays the same. Without
            // RMA it is the constant 0, and the join text stays empty.
            string RMAStatus = "0 as RMASTATUS";
            string RMAStatusJoin = "";
            // The join goes from the order to its return record and then to the status name text;
            // isnull turns a missing status into an empty string.
            if (_rmaEnabled)
            {
                RMAStatus = "isnull(" + userClass.mandDB + ".dbo.tRMStatusSprache.cName, '') as RMASTATUS";
                RMAStatusJoin = @"
                    left outer join " + userClass.mandDB + @".dbo.tRMRetoure
                        on " + userClass.mandDB + @".dbo.tRMRetoure.kBestellung = " + userClass.mandDB + @".dbo.tbestellung.kBestellung
                    left outer join " + userClass.mandDB + @".dbo.tRMStatusSprache
                        on " + userClass.mandDB + @".dbo.tRMRetoure.kRMStatus = " + userClass.mandDB + @".dbo.tRMStatusSprache.kRMStatus
                ";
            }

            // The dunning actions need extra status columns from vopStatus (fGesamt, fOffen,
            // nTituliert, nTZV, nAdresse, change, orderhash), so they use the first query. Other
            // actions use the second query, which lacks those columns.
            if (Action == Actions.MahnungBear || Action == Actions.MahnungErl)
            {
                // Row grouping below picks groups by position, so the order of these
                // AddmainViewGroup calls fixes which index means which group. In this branch index
                // 0 is ongoing collection and 4 is the dunning service.
                if (Action == Actions.MahnungBear)
                {
                    mainView.ShowGroups = true;
                    mainView.Groups.Clear();
                    AddmainViewGroup("Laufende Inkasso Bearbeitung");
                    AddmainViewGroup("Teilzahlungsvereinbarungen");
                    AddmainViewGroup("Titulierte Forderungen");
                    AddmainViewGroup("Akte wird in Kürze bearbeitet");
                    AddmainViewGroup("Akte im Mahnservice");
                }
                else
                {
                    // The completed view builds four groups, indices 0 to 3, in the same pattern:
                    // done, instalment agreements, titled claims, not processed.
                    mainView.ShowGroups = true;
                    mainView.Groups.Clear();
                    AddmainViewGroup("Erledigt");
                    AddmainViewGroup("Teilzahlungsvereinbarungen Erledigt");
                    AddmainViewGroup("Titulierte Forderungen Erledigt");
                    AddmainViewGroup("Akte wurde nicht bearbeitet");
                }


                // The placeholders are positional: {0} to {69} must match the argument list
                // one-for-one, so adding or moving a placeholder means shifting every later
                // argument. The inner join to vopStatus drops invoices that have no status row.
                // fRestWert falls back from the invoice key figures to the order key figures and
                // then to the stored value. For example, with no invoice figures and order figures
                // of value 100, payment 40, credit 10 and voucher 0, fRestWert is 50.00. Rows with
                // a positive change value sort first.
                cmd.CommandText = string.Format(@"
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
                        left join {61}.dbo.tKundenGruppe
                            on {62}.dbo.tKundenGruppe.kKundenGruppe = dbo.vopAuftrag.kKundenGruppe
                    where
                        dbo.vopAuftrag.kMandant = {63}
                        and dbo.vopAuftrag.kFirma = {64}
                        and dbo.vopAuftrag.nVOPStatus in ({65})
                        and {66}
                        and eazybusiness.dbo.vopAuftrag.dErstellt > {67}
                    order by
                        change desc,
                        {68} {69}",
                    userClass.mandDB, userClass.mandDB, userClass.mandDB, MahnstopLvl, RMAStatus, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, Mahntabelle, MahnstufeSpalte, Mahndatum, userClass.mandDB, Mahntabelle, userClass.mandDB, Mahntabelle, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandID, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.kFirma, userClass.mandID, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, RMAStatusJoin, userClass.mandDB, userClass.mandDB, MandId, KFirma, where, SqlFilter, Datesqlfilter, Program.core.auftrag.SqlOrderBack, Program.core.auftrag.SqlOrderRichtung);
            }
            else
            {
                // The same select without vopStatus and tgutschrift, and with placeholders {0} to
                // {66}. Because it has no change, orderhash or status flag columns, the plain-list
                // branch of the reader loop must not read them. Style 104 in the convert calls
                // renders dates as dd.mm.yyyy. prozentGeliefert is 100 for fully delivered orders;
                // otherwise it is (1 - open / ordered) × 100 over the counted positions. For
                // example, 4 ordered with 1 open gives 75.
                cmd.CommandText = string.Format(@"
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
                        cast(round(vopAuftrag.fRestWert, 2) as decimal(28,2)) as fRestWertold,
                        cast(round(fMahnkosten, 2) as decimal(28,2)) as fMahnkosten,
                        oldnVOPStatus,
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
                        eazybusiness.dbo.vopNotizen.cText,dbo.vopAuftrag.nSperre,
                        {3},
                        {4},
                        {5}.dbo.tbestellung.cBestellNr,
                        {6}.dbo.tBestellung.kBestellung
                    from
                        dbo.vopAuftrag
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
                        left outer join
                            (
                                select
                                    {41}.dbo.vBestellungEckDaten.kBestellung,
                                    cast(round({42}.dbo.vBestellungEckDaten.fWert, 2) as decimal(28, 2)) as gesammt,
                                    cast(round({43}.dbo.vBestellungEckDaten.fWert, 2)
                                       - round({44}.dbo.vBestellungEckDaten.fZahlung
                                             + {45}.dbo.vBestellungEckDaten.fGutschrift
                                             + {46}.dbo.vBestellungEckDaten.fGutschein, 2) as decimal(28, 2)) as offen
                                from
                                    {47}.dbo.vBestellungEckDaten
                            ) as dEckdaten
                            on {48}.dbo.tbestellung.kBestellung = dEckdaten.kBestellung
                        left outer join
                            (
                                select
                                    rechnungEckdaten.kRechnung,
                                    cast(round(rechnungEckdaten.fVkNettoGesamt, 2) as decimal(28, 2)) as gesammt,
                                    cast(round(rechnungEckdaten.fOffenerWert, 2) as decimal(28, 2)) as offen
                                from
                                    {49}.Rechnung.tRechnungEckdaten as rechnungEckdaten
                            ) as rEckdaten
                            on dbo.vopAuftrag.kRechnung = rEckdaten.kRechnung
                        left join {50}.dbo.trechnung
                            on {51}.dbo.trechnung.kRechnung = dbo.vopAuftrag.kRechnung
                        left join {52}.dbo.tkunde
                            on {53}.dbo.tkunde.kKunde = {54}.dbo.tBestellung.tKunde_kKunde
                        left outer join eazybusiness.dbo.vopNotizen
                            on eazybusiness.dbo.vopNotizen.kFirma = {55}
                            and eazybusiness.dbo.vopNotizen.kMandant = {56}
                            and eazybusiness.dbo.vopNotizen.kRechnung = eazybusiness.dbo.vopAuftrag.kRechnung
                        {57}
                        left join {58}.dbo.tKundenGruppe
                            on {59}.dbo.tKundenGruppe.kKundenGruppe = dbo.vopAuftrag.kKundenGruppe
                    where
                        dbo.vopAuftrag.kMandant = {60}
                        and dbo.vopAuftrag.kFirma = {61}
                        and dbo.vopAuftrag.nVOPStatus in ({62})
                        and {63}
                        and eazybusiness.dbo.vopAuftrag.dErstellt > {64}
                    order by
                        {65} {66}",
                    userClass.mandDB, userClass.mandDB, userClass.mandDB, MahnstopLvl, RMAStatus, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, Mahntabelle, MahnstufeSpalte, Mahndatum, userClass.mandDB, Mahntabelle, userClass.mandDB, Mahntabelle, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.mandDB, userClass.kFirma, userClass.mandID, RMAStatusJoin, userClass.mandDB, userClass.mandDB, userClass.mandID, userClass.kFirma, where, SqlFilter, Datesqlfilter, Program.core.auftrag.SqlOrderBack, Program.core.auftrag.SqlOrderRichtung);
            }

            // Everything from logging to the final redraw is in one try block, so any failure,
            // including a column name missing from the result, ends in the catch below.
            try
            {
                // Logs the complete formatted SQL before it runs, so the exact query text can be
                // found even when execution fails.
                debitConnect.sql_logging("FilllisteVOP -> " + cmd.CommandText);
                cmd.CommandType = CommandType.Text;
                cmd.Connection = con;
                // The connection opens here and is closed both on success after the reader and in
                // the catch.
                con.Open();
                dr = cmd.ExecuteReader();
                // Suspends redrawing until the matching EndUpdate, either after the redraw or in
                // the catch.
                mainView.BeginUpdate();

                // br is the write position in lvItems1 and counts the top-level items kept. It
                // drops back by one whenever a row is merged into an earlier one.
                int br = 0;

                // The array starts empty and grows by one slot per row read. Its final contents
                // are what AddRange receives.
                BetterListViewItem[] lvItems1 = new BetterListViewItem[0];
                double summe = 0.00;


                // _mainViewobj is rebuilt each fill with one entry per name in _columns, holding
                // that column's ordinal in this result.
                _mainViewobj = null;
                _mainViewobj = new List<Object>();

                // Ordinals are resolved once from the result schema before reading. GetOrdinal
                // throws for a name the query does not return, which aborts the fill through the
                // outer catch.
                var mahnDatumIndex = dr.GetOrdinal("datumMahnung");
                var mahnstufeIndex = dr.GetOrdinal("Mahnstufe");
                var kbestellung = dr.GetOrdinal("kBestellung");
                var notizen = dr.GetOrdinal("cText");
                var sperreLvl = dr.GetOrdinal("nSperre");
                var kundennr = dr.GetOrdinal("cKundenNr");
                var nachname = dr.GetOrdinal("cName");
                var vorname = dr.GetOrdinal("cVorname");
                var plz = dr.GetOrdinal("cPLZ");
                var strasse = dr.GetOrdinal("cStrasse");
                var ort = dr.GetOrdinal("cOrt");
                var tel = dr.GetOrdinal("cTel");
                var rgnr = dr.GetOrdinal("cRechnungsNr");
                var mahnstopplvl = dr.GetOrdinal("mahnstopplvl");
                var betrag = dr.GetOrdinal("fwert");
                var offen = dr.GetOrdinal("fRestWert");
                var land = dr.GetOrdinal("cLand");
                // The order of _columns sets the order of the sub-items appended for each row. The
                // merge step later addresses these sub-items through _colRgnr, _colOffen and
                // _colBetrag.
                foreach (string s in _columns)
                {
                    mainViewDataTypes data = new mainViewDataTypes();
                    data.index = dr.GetOrdinal(s);
                    _mainViewobj.Add(data);
                }

                // The value in _firstColumn becomes the item's text in the plain list, or its
                // first added sub-item in the dunning views.
                var kundenNr = dr.GetOrdinal(_firstColumn);
                var kRechnung = dr.GetOrdinal("kRechnung");
                // The invoice copy dictionary is replaced with an empty one on every fill. Nothing
                // in this method adds entries to it.
                debitConnect.copyRechnung = null;
                debitConnect.copyRechnung = new Dictionary<string, copyClass>();

                // A for loop with an external counter, so the merge step can decrement br and the
                // increment here brings the next row back to the freed slot.
                for (; dr.Read(); br++)
                {
                    anzPos++;
                    // The total includes every row read, merged children too, so it can exceed the
                    // sum of the top-level rows shown. double.Parse uses the current culture, the
                    // same one that formatted the value through ToString.
                    summe += double.Parse(dr.GetValue(dr.GetOrdinal("fRestWert")).ToString());
                    // The array grows before the row is built, so lvItems1[br] always exists for
                    // the current row.
                    Array.Resize(ref lvItems1, lvItems1.Length + 1);

                    if (Action == Actions.MahnungBear || Action == Actions.MahnungErl)
                    {
                        // In the dunning views the item text is empty and the customer number is
                        // added as a sub-item. Every column is therefore one position further
                        // right than in the plain list.
                        lvItems1[br] = new BetterListViewItem("", 3);
                        lvItems1[br].SubItems.Add(dr.GetValue(kundenNr).ToString());
                        // A positive change value marks the row light coral. An empty value does
                        // not parse with Convert.ToInt32 and throws, which ends the whole fill
                        // through the outer catch.
                        if (Convert.ToInt32(dr[dr.GetOrdinal("change")].ToString()) > 0)
                        {
                            lvItems1[br].BackColor = Color.LightCoral;
                        }

                        // Appends one sub-item per configured column, in _columns order. The notes
                        // column is shortened, and every other value is shown as its raw ToString
                        // text.
                        foreach (mainViewDataTypes columnDetail in _mainViewobj)
                        {
                            string display;
                            // The comparison uses the ordinal of cText, so the truncation applies
                            // whichever position the notes column has in _columns.
                            if (columnDetail.index == notizen)
                            {
                                if (dr.GetValue(columnDetail.index).ToString().Length > 0)
                                {
                                    // Notes longer than 10 characters keep their first 10 plus
                                    // "...". For example, "Kunde ruft zurueck" shows as "Kunde
                                    // ruft...". Shorter notes appear unchanged, and an empty or
                                    // null note gives an empty cell.
                                    if (dr.GetValue(columnDetail.index).ToString().Length > 10)
                                    {
                                        display = dr.GetValue(columnDetail.index).ToString().Substring(0, 10);
                                        display += "...";
                                    }
                                    else
                                        display = dr.GetValue(columnDetail.index).ToString();

                                    lvItems1[br].SubItems.Add(display);
                                }
                                else
                                {
                                    lvItems1[br].SubItems.Add("");
                                }
                            }
                            else
                            {
                                lvItems1[br].SubItems.Add(dr.GetValue(columnDetail.index).ToString());
                            }
                        }


                        // The item Name holds kRechnung, and lvItemData.kRechnung is copied from
                        // it below, so both carry the same key.
                        lvItems1[br].Name = (dr.GetValue(kRechnung).ToString());
                        var tooltip = new BetterListViewToolTipInfo();
                        tooltip.ToolTipIsBalloon = true;
                        tooltip.Location = BetterListViewToolTipLocation.BottomRight;
                        // The tooltip shows the highest reminder stage, the latest reminder date
                        // and the full, untruncated note, each on its own line.
                        tooltip.Text = "Mahnstufe " + dr.GetValue(mahnstufeIndex).ToString() + "\r\nMahndatum " +
                                       dr.GetValue(mahnDatumIndex).ToString() +
                                       "\r\nNotiz:" + "\r\n" + dr.GetValue(notizen).ToString();
                        lvItems1[br].ToolTips.Add(tooltip);
                        // The initial image is computed by GetImageIndex from the total and open
                        // amounts of vopStatus; a merged row has it overwritten later.
                        lvItems1[br].ImageIndex = GetImageIndex(dr.GetValue(dr.GetOrdinal("fGesamt")).ToString(),
                            dr.GetValue(dr.GetOrdinal("fOffen")).ToString());
                        // expand and unexpand values start equal. When later rows are merged into
                        // this one, only expandRGNR and the unexpand amounts are changed to the
                        // combined values, while expandBetrag and expandOffen keep this row's own
                        // figures.
                        var lvdata = new lvItemData()
                        {
                            kFirma = KFirma,
                            kMandant = MandId.ToString(),
                            kRechnung = lvItems1[br].Name,
                            sperreLevel = dr.GetValue(sperreLvl).ToString(),
                            cKundenNr = dr.GetValue(kundennr).ToString(),
                            cName = dr.GetValue(nachname).ToString(),
                            cVorname = dr.GetValue(vorname).ToString(),
                            cOrt = dr.GetValue(ort).ToString(),
                            cPLZ = dr.GetValue(plz).ToString(),
                            cStrasse = dr.GetValue(strasse).ToString(),
                            cTel = dr.GetValue(tel).ToString(),
                            notizen = dr.GetValue(notizen).ToString(),
                            cRechnungsNr = dr.GetValue(rgnr).ToString(),
                            mahnstopplvl = dr.GetValue(mahnstopplvl).ToString(),
                            expandRGNR = dr.GetValue(rgnr).ToString(),
                            expandBetrag = dr.GetValue(betrag).ToString(),
                            unexpandBetrag = dr.GetValue(betrag).ToString(),
                            expandOffen = dr.GetValue(offen).ToString(),
                            unexpandOffen = dr.GetValue(offen).ToString(),
                            cLand = dr.GetValue(land).ToString(),
                            kbestellung = dr.GetValue(kbestellung).ToString()

                        };
                        lvItems1[br].Tag = lvdata;

                        try
                        {
                            // A positive result is used as a one-based position in lvItems1 of the
                            // row to merge into, since the code reads lvItems1[obCompressedOrder -
                            // 1]. Zero or less keeps the row at top level.
                            var obCompressedOrder = IstAkteZusammengelegt(dr[dr.GetOrdinal("orderhash")].ToString(), br);
                            var hauptforderung = dr.GetValue(dr.GetOrdinal("fGesamt")).ToString();
                            // These five sub-items come after all configured columns: main claim,
                            // open amount and then "+" markers for the address, titled and
                            // instalment flags.
                            lvItems1[br].SubItems.Add(hauptforderung);
                            lvItems1[br].SubItems.Add(dr.GetValue(dr.GetOrdinal("fOffen")).ToString());
                            // The flags are compared as text with "1"; any other value, including
                            // null, leaves the cell empty.
                            if (dr.GetValue(dr.GetOrdinal("nAdresse")).ToString() == "1")
                            {
                                lvItems1[br].SubItems.Add("+");
                            }
                            else
                            {
                                lvItems1[br].SubItems.Add("");
                            }

                            if (dr.GetValue(dr.GetOrdinal("nTituliert")).ToString() == "1")
                            {
                                lvItems1[br].SubItems.Add("+");
                            }
                            else
                            {
                                lvItems1[br].SubItems.Add("");
                            }

                            if (dr.GetValue(dr.GetOrdinal("nTZV")).ToString() == "1")
                            {
                                lvItems1[br].SubItems.Add("+");
                            }
                            else
                            {
                                lvItems1[br].SubItems.Add("");
                            }

                            // Merge path. The earlier row's invoice number and amount cells are
                            // combined with this row's, and then this row becomes its child.
                            if (obCompressedOrder > 0)
                            {
                                // Set to 999999 before the row is moved under its parent.
                                lvItems1[br].ImageIndex = 999999;


                                // Each merge step runs only when its column index differs from
                                // 9999. The code adds one to the column index when addressing
                                // sub-items.
                                if (_colRgnr != 9999)
                                {
                                    var expand_data = (lvItemData) lvItems1[obCompressedOrder - 1].Tag;
                                    // Invoice numbers accumulate as a comma-separated list. For
                                    // example, a parent showing "R100" merged with "R101" shows
                                    // "R100,R101", and a third merge appends ",R102".
                                    expand_data.expandRGNR = lvItems1[obCompressedOrder - 1].SubItems[_colRgnr + 1].Text + "," +
                                                             lvItems1[br].SubItems[_colRgnr + 1].Text;
                                    lvItems1[obCompressedOrder - 1].SubItems[_colRgnr + 1].Text = expand_data.expandRGNR;
                                }

                                if (_colOffen != 9999)
                                {
                                    // decimal.Parse reads the cell text in the current culture.
                                    // For example, "12,50" + "7,25" gives 19.75, rounded to two
                                    // places and written back as text. Text that does not parse
                                    // throws, and the inner catch ends processing of this row.
                                    decimal addbetrag =
                                        decimal.Parse(lvItems1[obCompressedOrder - 1].SubItems[_colOffen + 1].Text) +
                                        decimal.Parse(lvItems1[br].SubItems[_colOffen + 1].Text);
                                    var expand_data1 = (lvItemData) lvItems1[obCompressedOrder - 1].Tag;
                                    expand_data1.unexpandOffen = Math.Round(addbetrag, 2).ToString();
                                    lvItems1[obCompressedOrder - 1].SubItems[_colOffen + 1].Text =
                                        expand_data1.unexpandOffen;
                                }

                                // Same summation as for the open amount, applied to the invoice
                                // amount column and stored in unexpandBetrag.
                                if (_colBetrag != 9999)
                                {
                                    decimal addbetrag =
                                        decimal.Parse(lvItems1[obCompressedOrder - 1].SubItems[_colBetrag + 1].Text) +
                                        decimal.Parse(lvItems1[br].SubItems[_colBetrag + 1].Text);
                                    var expand_data = (lvItemData) lvItems1[obCompressedOrder - 1].Tag;
                                    expand_data.unexpandBetrag = Math.Round(addbetrag, 2).ToString();
                                    lvItems1[obCompressedOrder - 1].SubItems[_colBetrag + 1].Text =
                                        expand_data.unexpandBetrag;
                                }

                                // The merged row becomes a collapsed child of the earlier row, so
                                // it is shown only when that row is expanded.
                                lvItems1[obCompressedOrder - 1].ChildItems.Add(lvItems1[br]);
                                lvItems1[obCompressedOrder - 1].IsExpanded = false;

                                // The slot is cleared and the array shrunk, because the child is
                                // now reachable only through its parent's ChildItems.
                                lvItems1[br] = null;
                                Array.Resize(ref lvItems1, lvItems1.Length - 1);
                                // Steps br back so the loop's increment reuses this index. For
                                // example, br 3 becomes 2, and the next row is written at 3 again.
                                br -= 1;
                            }
                            else
                            {
                                // Group precedence comes from the order of the assignments: each
                                // later matching test overrides the earlier ones. A row with
                                // nTituliert and nTZV both 1 ends in group 1, and nVOPStatus 55
                                // overrides everything.
                                lvItems1[br].Group = mainView.Groups[3];
                                // The text comparison with "0,00" matches only when the decimal
                                // was formatted with a comma separator. Any other total puts the
                                // row in group 0.
                                if (hauptforderung == "0,00")
                                {
                                    lvItems1[br].Group = mainView.Groups[3];
                                }
                                else
                                {
                                    lvItems1[br].Group = mainView.Groups[0];
                                }

                                // A titled claim moves to group 2 unless a later test below
                                // overrides it.
                                if (dr.GetValue(dr.GetOrdinal("nTituliert")).ToString() == "1")
                                {
                                    lvItems1[br].Group = mainView.Groups[2];
                                }

                                // An instalment agreement moves to group 1 and wins over the
                                // titled flag.
                                if (dr.GetValue(dr.GetOrdinal("nTZV")).ToString() == "1")
                                {
                                    lvItems1[br].Group = mainView.Groups[1];
                                }

                                // Status 55 is tested last, so it takes precedence over every
                                // other group assignment. Group 4 exists only in the MahnungBear
                                // group set.
                                if (dr.GetValue(dr.GetOrdinal("nVOPStatus")).ToString() == "55")
                                {
                                    lvItems1[br].Group = mainView.Groups[4];
                                }

                                try
                                {
                                    // A remaining amount below 0.01 marks the row light green. A
                                    // parse failure just skips the colouring for that row.
                                    if (double.Parse(dr.GetValue(dr.GetOrdinal("fRestwert")).ToString()) < 0.01)
                                    {
                                        lvItems1[br].BackColor = Color.LightGreen;
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else
                    {
                        // In the plain list the first column's value is the item text, so no
                        // sub-item is added for it here and the configured columns start right
                        // after it.
                        lvItems1[br] = new BetterListViewItem(dr.GetValue(kundenNr).ToString(), 3);
                        // Same column fill and note shortening as in the dunning branch, but
                        // without a separate customer-number sub-item.
                        foreach (mainViewDataTypes columnDetail in _mainViewobj)
                        {
                            string display;
                            if (columnDetail.index == notizen)
                            {
                                if (dr.GetValue(columnDetail.index).ToString().Length > 0)
                                {
                                    if (dr.GetValue(columnDetail.index).ToString().Length > 10)
                                    {
                                        display = dr.GetValue(columnDetail.index).ToString().Substring(0, 10);
                                        display += "...";
                                    }
                                    else
                                        display = dr.GetValue(columnDetail.index).ToString();
                                    lvItems1[br].SubItems.Add(display);
                                }
                                else
                                {
                                    lvItems1[br].SubItems.Add("");
                                }
                            }
                            else
                            {
                                lvItems1[br].SubItems.Add(dr.GetValue(columnDetail.index).ToString());
                            }
                        }

                        // Same paid-off test as in the dunning branch: a remaining amount below
                        // 0.01 gives a green row, and a parse error is ignored.
                        try
                        {
                            if (double.Parse(dr.GetValue(dr.GetOrdinal("fRestwert")).ToString()) < 0.01)
                            {
                                lvItems1[br].BackColor = Color.LightGreen;
                            }
                        }
                        catch (Exception)
                        {
                        }


                        // Identical tooltip text to the dunning view, anchored at the bottom
                        // instead of the bottom right.
                        var tooltip = new BetterListViewToolTipInfo();
                        tooltip.Location = BetterListViewToolTipLocation.Bottom;
                        tooltip.ToolTipIsBalloon = true;
                        tooltip.Text = "Mahnstufe " + dr.GetValue(mahnstufeIndex).ToString() + "\r\nMahndatum " +
                                       dr.GetValue(mahnDatumIndex).ToString() +
                                       "\r\nNotiz:" + "\r\n" + dr.GetValue(notizen).ToString();
                        lvItems1[br].ToolTips.Add(tooltip);

                        // The Name is set before lvItemData is built, because its kRechnung is
                        // copied from the Name.
                        lvItems1[br].Name = (dr.GetValue(kRechnung).ToString());

                        {
                            // Builds the same tag as the dunning branch. With no merging in this
                            // view, the expand and unexpand values stay equal.
                            var lvdata = new lvItemData()
                            {
                                kFirma = KFirma,
                                kMandant = MandId.ToString(),
                                kRechnung = lvItems1[br].Name,
                                sperreLevel = dr.GetValue(sperreLvl).ToString(),
                                cKundenNr = dr.GetValue(kundennr).ToString(),
                                cName = dr.GetValue(nachname).ToString(),
                                cVorname = dr.GetValue(vorname).ToString(),
                                cOrt = dr.GetValue(ort).ToString(),
                                cPLZ = dr.GetValue(plz).ToString(),
                                cStrasse = dr.GetValue(strasse).ToString(),
                                cTel = dr.GetValue(tel).ToString(),
                                notizen = dr.GetValue(notizen).ToString(),
                                cRechnungsNr = dr.GetValue(rgnr).ToString(),
                                mahnstopplvl = dr.GetValue(mahnstopplvl).ToString(),
                                expandRGNR = dr.GetValue(rgnr).ToString(),
                                expandBetrag = dr.GetValue(betrag).ToString(),
                                unexpandBetrag = dr.GetValue(betrag).ToString(),
                                expandOffen = dr.GetValue(offen).ToString(),
                                unexpandOffen = dr.GetValue(offen).ToString(),
                                cLand = dr.GetValue(land).ToString(),
                                kbestellung = dr.GetValue(kbestellung).ToString()
                            };
                            lvItems1[br].Tag = lvdata;
                        }
                    }
                }

                // br counts top-level items only. For example, five rows read with two merged
                // leave br at 3 while anzPos is 5. With no rows at all, nothing is added and
                // lvIsChanged stays false.
                if (br > 0)
                {
                    lvIsChanged = true;
                    mainView.Items.AddRange(lvItems1);
                }

                // Reader and connection are closed before the UI updates, which do not need the
                // database.
                dr.Close();
                con.Close();
                // The position count includes merged child rows, because anzPos is incremented for
                // every row read.
                allepos.Text = "Positionen : " + anzPos.ToString();
                // The total is rounded to two places and formatted with the current culture.
                betragos.Text = "Gesamtbetrag : " + (Math.Round(summe, 2)).ToString();
                // lvIsChanged tells ReDrawListViewColumns whether any items were added in this
                // fill.
                ReDrawListViewColumns(false, lvIsChanged);
                mainView.EndUpdate();
            }
            catch (Exception ex)
            {
                // On failure the connection is closed and redrawing resumed, so the list is usable
                // again even though it was not filled.
                con.Close();
                mainView.EndUpdate();
                // The full exception text goes to the log book with the mandant, user, company and
                // current time, and the exception is not rethrown.
                Program.core.dbsettings.insertLogBuch(MandId.ToString(), DebitConnectCore.userClass.userID,
                    "Bearbeitungsliste", KFirma, "", ex?.ToString() ?? "", debitConnect.dtNow, "10");
            }
        }
    }
}
