/*
 * Produces one SQL batch that switches to a chosen database and lists orders. Each row carries the
 * billing address, customer, totals, the latest invoice, payment type, shipping price and a count
 * of distinct linked document rows. The text is built by concatenation alone and every argument is
 * inserted verbatim, so each must already be valid SQL for its position. Running the batch and
 * reading its columns happen in the calling code.
 */
namespace PriveRel {
    /// <summary>
    /// Stateless holder for the query builder; with no fields, separate calls share nothing.
    /// </summary>
    public static class Queries {
        /// <summary>
        /// dbMandant follows use, so it must be a database name. kMandant filters both the
        /// vopAuftrag and vopZAbgleich joins, while runkMandant filters only the vopRechnung join,
        /// so the two may differ. whereCondition lands directly after where 1 = 1, so it must be
        /// empty or begin with a connective: "and auftrag.kKunde = 5" yields where 1 = 1 and
        /// auftrag.kKunde = 5. A missing status, platform, customer key or shipping price comes
        /// back as 0.
        /// </summary>
        public static string GetBestellungenQuery(string dbMandant, string kMandant, string runkMandant, string whereCondition) {
            // countBelege is the only aggregate, so the group by repeats every other selected
            // expression and each order collapses to one row. The invoice join and the vopAuftrag
            // join both take max(kRechnung) over the invoice positions of the order's positions,
            // so an order billed twice shows only its highest invoice key. fBetragOffen is gross
            // minus payments minus credit, rounded to two places, so 100.00 - 60.00 - 15.00 gives
            // 25.00. transactionId comes from the payment with the highest kZahlung whose external
            // id is longer than ten characters, and it is null when there is none.
            return @"
                    use " + dbMandant + @";

                    select
                        auftrag.cAuftragsNr as cBestellNr,
                        auftrag.cExterneAuftragsnummer as cInetBestellNr,
                        rechnungsadresse.cFirma,
                        rechnungsadresse.cVorname,
                        rechnungsadresse.cName,
                        dbo.tKunde.cKundenNr,
                        cast(round(auftrageckdaten.fWertBrutto, 2) as decimal(28,2)) as fwert,
                        cast(round(auftrageckdaten.fWertBrutto - auftrageckdaten.fZahlung - auftrageckdaten.fGutschrift, 2) as decimal(28,2)) as fBetragOffen,
                        auftrag.kAuftrag as kBestellung,
                        isnull(eazybusiness.dbo.vopAuftrag.nVOPStatus, 0) as stat,
                        rechnung.kRechnung,
                        isnull(cast(round(tversandart.fPrice, 2) as decimal(28,2)), 0.00) as versandkosten,
                        auftrag.kAuftrag as kBestellung,
                        rechnung.cRechnungsNr,
                        isnull(tKunde.cEbayName, '') as cEbayName,
                        auftrag.kZahlungsart,
                        tZahlungsart.cName,
                        tkunde.nDebitorennr,
                        isnull(bestellhinweis.cHinweis, '') as cBestellHinweisText,
                        (
                            select top 1
                                isnull(cExternalTransactionId, '')
                            from
                                dbo.tZahlung
                            where
                                tZahlung.kBestellung = auftrag.kAuftrag
                                and len(cExternalTransactionId) > 10
                            order by
                                kZahlung desc
                        ) as transactionId,
                        rechnungsadresse.cMail,
                        isnull(cast(auftrag.kPlattform as int), 0) as nPlatform,
                        firma.kFirma,
                        auftrageckdaten.fGutschrift,
                        isnull(auftrag.kKunde, 0) as tKunde_kKunde,
                        auftrag.dErstellt,
                        auftrag.cVerwendungszweck,
                        count(distinct eazybusiness.dbo.vopRechnung.kLaufnr) as countBelege,
                        tZahlungsart.fSkontoWert,
                        tZahlungsart.nSkontoZeitraum
                    from
                        Verkauf.vAuftrag as auftrag
                        join dbo.tFirmaHistory as firma
                            on firma.kFirmaHistory = auftrag.kFirmaHistory
                        join Verkauf.vAuftragEckdaten as auftrageckdaten
                            on auftrag.kAuftrag = auftrageckdaten.kAuftrag
                        left join Verkauf.tAuftragAdresse as rechnungsadresse
                            on rechnungsadresse.nTyp = 1
                            and auftrag.kAuftrag = rechnungsadresse.kAuftrag
                        left join tZahlungsart
                            on auftrag.kZahlungsart = tZahlungsart.kZahlungsart
                        left outer join Rechnung.tRechnung as rechnung
                            on rechnung.kRechnung = (
                                                         select
                                                             max(tRechnungPosition.kRechnung) 
                                                         from
                                                             Rechnung.tRechnungPosition 
                                                             join Verkauf.vAuftragPosition
                                                                 on vAuftragPosition.kAuftragPosition = tRechnungPosition.kAuftragPosition
                                                         where vAuftragPosition.kAuftrag = auftrag.kAuftrag
                                                    )

                        left join dbo.tKunde
                            on isnull(auftrag.kKunde, 0) = dbo.tKunde.kKunde
                        left outer join eazybusiness.dbo.vopAuftrag
                            on eazybusiness.dbo.vopAuftrag.kRechnung = (
                                                                           select
                                                                               max(tRechnungPosition.kRechnung) 
                                                                           from
                                                                               Rechnung.tRechnungPosition 
                                                                               join Verkauf.vAuftragPosition
                                                                                   on vAuftragPosition.kAuftragPosition = tRechnungPosition.kAuftragPosition
                                                                           where vAuftragPosition.kAuftrag = auftrag.kAuftrag
                                                                       )
                            and eazybusiness.dbo.vopAuftrag.kMandant = " + kMandant + @"
                        left outer join tversandart
                            on auftrag.kVersandArt = tversandart.kVersandArt
                        left outer join eazybusiness.dbo.vopZAbgleich
                            on eazybusiness.dbo.vopZAbgleich.kBestellung = auftrag.kAuftrag
                            and eazybusiness.dbo.vopZAbgleich.kMandant = " + kMandant + @"
                        left outer join Verkauf.tAuftragText as bestellhinweis
                            on auftrag.kAuftrag = bestellhinweis.kAuftrag
                        left outer join eazybusiness.dbo.vopRechnung
                            on eazybusiness.dbo.vopRechnung.kMandant = " + runkMandant + @"
                            and eazybusiness.dbo.vopRechnung.kRechnung = rechnung.kRechnung
                    where
                        1 = 1
                        " + whereCondition + @"
                    group by
                        auftrag.kAuftrag,
                        auftrag.cAuftragsNr,
                        auftrag.cExterneAuftragsnummer,
                        rechnungsadresse.cFirma,
                        rechnungsadresse.cVorname,
                        rechnungsadresse.cName,
                        dbo.tKunde.cKundenNr,
                        cast(round(auftrageckdaten.fWertBrutto, 2) as decimal(28,2)),
                        cast(round(auftrageckdaten.fWertBrutto - auftrageckdaten.fZahlung - auftrageckdaten.fGutschrift, 2) as decimal(28,2)),
                        isnull(eazybusiness.dbo.vopAuftrag.nVOPStatus, 0),
                        rechnung.kRechnung,
                        isnull(cast(round(tversandart.fPrice, 2) as decimal(28,2)), 0.00),
                        rechnung.cRechnungsNr,
                        tkunde.cEbayName,
                        auftrag.kZahlungsart,
                        tZahlungsart.cName,
                        tKunde.nDebitorennr,
                        bestellhinweis.cHinweis,
                        rechnungsadresse.cMail,
                        isnull(cast(auftrag.kPlattform as int), 0),
                        firma.kFirma,
                        auftrageckdaten.fGutschrift,
                        isnull(auftrag.kKunde, 0),
                        auftrag.dErstellt,
                        auftrag.cVerwendungszweck,
                        tzahlungsart.fSkontoWert,
                        tzahlungsart.nSkontoZeitraum";
        }
    }
}
