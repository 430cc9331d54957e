/*
 * Builds the SQL for the proposal lists and hands single invoices to the collection service.
 * ZeAuftrag, MaAuftrag and InAuftrag go through Beauftragen, which gives Uebergeben a callback.
 * Uebergeben loads the invoice with LadeAuftrag, looks up the company's login, and turns the
 * callback's outcome into an auftragError and a log entry. On acceptance, Speichern records the
 * case in vopAuftrag with a state value, and ErlaubteStatus later reads that state and creation
 * date to decide which list an invoice may appear in again. All queries depend on the shared
 * userClass state: mandant database, mandant id, company and login data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using XMLVOP;

namespace DebitConnectCore
{
    /// <summary>
    /// The proposals for payment reminders, dunning and collection, and the hand-over of one
    /// invoice to the collection service.
    /// </summary>
    public partial class auftrag
    {
        /// <summary>
        /// Creates the connection strings and provides logging and the transaction helper.
        /// </summary>
        private readonly db dbconn = new db();

        /// <summary>
        /// The list column the proposals are sorted by, and the direction.
        /// </summary>
        public string SqlOrderBack { get; set; } = "dErstelltSort";
        /// <summary>
        /// Spliced as text after the ORDER BY column in GetVorschlagListe.
        /// </summary>
        public string SqlOrderRichtung { get; set; } = "asc";
        public string SqlOrderCurrent { get; set; } = "";

        /// <summary>
        /// The condition on the case (vopAuftrag, nVOPStatus 0 = not handed over) for a proposal of
        /// a payment reminder ("0"), dunning ("1") or collection ("2"): dunning and collection follow
        /// a reminder only once its deadline (FristZahlungsziel days) has passed, collection also a
        /// finished dunning.
        /// </summary>
        public static string ErlaubteStatus(string art)
        {
            // No vopAuftrag row, or a null state, counts as state 0.
            var status = "isnull(eazybusiness.dbo.vopAuftrag.nVOPStatus, 0)";
            // States 35 and 39 are the two states ZeAuftrag records, with and without the invoice
            // attached. The deadline counts from vopAuftrag.dErstellt, the moment Speichern
            // recorded the case. With FristZahlungsziel 14, a case recorded 10 days ago stays
            // hidden and one recorded 20 days ago is allowed. A non-numeric setting gives 0 days.
            var nachErinnerung = "(" + status + " in (35, 39) and dateadd(day, " + ToInt(userClass.FristZahlungsziel)
                + ", eazybusiness.dbo.vopAuftrag.dErstellt) < getdate())";
            switch (art.Trim())
            {
                // Dunning: invoices never handed over, or reminders whose deadline has passed.
                case "1":
                    return "(" + status + " = 0 or " + nachErinnerung + ")";
                // Collection: states 0 and 59, or reminders past their deadline.
                case "2":
                    return "(" + status + " in (0, 59) or " + nachErinnerung + ")";
                // Any other art, "0" included, allows only invoices never handed over.
                default:
                    return status + " = 0";
            }
        }

        /// <summary>
        /// The query of the open, overdue invoices of the current company that may be handed over
        /// as art ("0" payment reminder, "1" dunning, "2" collection). filter and whereZahlart are
        /// conditions on the list's tables, dateSql the earliest order date, mahnstufe the highest
        /// dunning level the ERP may already have sent. For the worker, invoices with a dunning stop
        /// are left out, as are the customer groups in ohneKundengruppen. Invoices in the trash
        /// (belmefenTrash) never are in it. Columns 0 and 1 are the invoice key and number.
        /// </summary>
        public string GetVorschlagListe(string art, string filter, string whereZahlart, string dateSql, string mahnstufe, bool worker = false, List<string> ohneKundengruppen = null)
        {
            // The mandant database name is inserted into every table name unquoted.
            var m = userClass.mandDB;
            // The invoice's and the customer's dunning-stop values are added, so the worker
            // condition below requires their sum to be 0.
            var mahnstopp = "isnull(" + m + ".dbo.trechnung.nMahnstop, 0) + isnull(" + m + ".dbo.tkunde.nMahnstopp, 0)";
            // Open amount = value − payments − credits − vouchers, rounded to cents. It is used
            // both as the fRestWert column and in the "> 0" condition.
            var offen = "cast(round(eckdaten.fWert - eckdaten.fZahlung - eckdaten.fGutschrift - eckdaten.fGutschein, 2) as decimal(28,2))";

            var where = new StringBuilder();
            if (worker)
            {
                where.Append("\n                    and " + mahnstopp + " = 0");
            }
            // Only non-empty, all-digit keys are kept, because they are pasted into the SQL text.
            // For example [" 3", "x", ""] becomes [3], giving "not in (3)". A customer without a
            // group counts as group 0.
            var gruppen = (ohneKundengruppen ?? new List<string>()).Select(g => g.Trim()).Where(g => g.All(char.IsDigit) && g != "").ToList();
            if (gruppen.Count > 0)
            {
                where.Append("\n                    and isnull(" + m + ".dbo.tkunde.kKundenGruppe, 0) not in (" + string.Join(", ", gruppen) + ")");
            }

            // Placeholder mapping: {0} mandant database, {1} open amount, {2} dunning-stop sum,
            // {3} mandant id, {4} company, {5} status condition, {6} highest allowed level,
            // {7}/{8} payment and free filters (empty becomes 1=1), {9} date expression, {10}
            // worker conditions, {11}/{12} ordering. {10} starts with a newline and "and", so it
            // continues straight after the date condition. dErstellt is formatted dd.mm.yyyy
            // (style 104) for display, while dErstelltSort keeps the date value for sorting.
            // prozentGeliefert is 100 for complete orders; otherwise, with 10 ordered and 4 open
            // it is (1 − 4/10) × 100 = 60. mahntab takes the highest current level and the latest
            // reminder date per invoice.
            return string.Format(@"
                use eazybusiness;

                select
                    {0}.dbo.trechnung.kRechnung,
                    {0}.dbo.trechnung.cRechnungsNr,
                    {0}.dbo.tbestellung.kBestellung,
                    {0}.dbo.tkunde.cKundenNr,
                    rechnungsadresse.cFirma,
                    rechnungsadresse.cName,
                    rechnungsadresse.cAnrede,
                    rechnungsadresse.cVorname,
                    rechnungsadresse.cTitel,
                    rechnungsadresse.cStrasse,
                    rechnungsadresse.cPLZ,
                    rechnungsadresse.cOrt,
                    rechnungsadresse.cLand,
                    rechnungsadresse.cTel,
                    rechnungsadresse.cMail as cEMail,
                    {0}.dbo.tbestellung.cBestellNr,
                    convert(varchar(10), {0}.dbo.trechnung.dErstellt, 104) as dErstellt,
                    {0}.dbo.trechnung.dErstellt as dErstelltSort,
                    convert(varchar(10), dateadd(day, {0}.dbo.trechnung.nZahlungsziel, {0}.dbo.trechnung.dErstellt), 104) as dFaellig,
                    {0}.dbo.tZahlungsart.cName as ZahlArtName,
                    {0}.dbo.tKundenGruppe.cName as Kundengruppename,
                    cast(round(eckdaten.fWert, 2) as decimal(28,2)) as fwert,
                    cast(round(eckdaten.fZahlung, 2) as decimal(28,2)) as fZahlung,
                    cast(round(eckdaten.fGutschrift, 2) as decimal(28,2)) as fGutschrift,
                    {1} as fRestWert,
                    isnull(mahntab.Mahnstufe, 0) as Mahnstufe,
                    convert(varchar(10), mahntab.datumMahnung, 104) as datumMahnung,
                    case
                        when {0}.dbo.tbestellung.nKomplettAusgeliefert > 0 then 100
                        else isnull(cast(round(Reserviert.ProzGeliefert, 0) as int), 0)
                    end as prozentGeliefert,
                    {2} as mahnstopplvl,
                    isnull(eazybusiness.dbo.vopNotizen.cText, '') as cText,
                    (select count(*) from eazybusiness.dbo.vopKosten
                        where eazybusiness.dbo.vopKosten.kMandant = {3}
                        and eazybusiness.dbo.vopKosten.kRechnung = {0}.dbo.trechnung.kRechnung) as kostenHighLight,
                    isnull((select max({0}.dbo.tRMRetoure.kRMStatus) from {0}.dbo.tRMRetoure
                        where {0}.dbo.tRMRetoure.kBestellung = {0}.dbo.tbestellung.kBestellung), 0) as RMAINDEX,
                    isnull(eazybusiness.dbo.vopAuftrag.nVOPStatus, 0) as nVOPStatus
                from
                    {0}.dbo.trechnung
                    inner join {0}.dbo.tbestellung
                        on {0}.dbo.tbestellung.kBestellung = {0}.dbo.trechnung.tBestellung_kBestellung
                    inner join {0}.dbo.tkunde
                        on {0}.dbo.tkunde.kKunde = {0}.dbo.trechnung.tKunde_kKunde
                    left outer join {0}.Verkauf.tAuftragAdresse as rechnungsadresse
                        on rechnungsadresse.nTyp = 1
                        and rechnungsadresse.kAuftrag = {0}.dbo.tbestellung.kBestellung
                    inner join {0}.dbo.vBestellungEckDaten as eckdaten
                        on eckdaten.kBestellung = {0}.dbo.tbestellung.kBestellung
                    left outer join {0}.dbo.tZahlungsart
                        on {0}.dbo.tZahlungsart.kZahlungsart = {0}.dbo.tbestellung.kZahlungsart
                    left outer join {0}.dbo.tKundenGruppe
                        on {0}.dbo.tKundenGruppe.kKundenGruppe = {0}.dbo.tkunde.kKundenGruppe
                    left outer join
                        (
                            select
                                kRechnung,
                                max(nMahnstufeAktuell) as Mahnstufe,
                                max(dErstellt) as datumMahnung
                            from
                                {0}.dbo.tZahlungsErinnerung
                            group by
                                kRechnung
                        ) as mahntab
                        on mahntab.kRechnung = {0}.dbo.trechnung.kRechnung
                    left outer join
                        (
                            select
                                {0}.dbo.tbestellpos.tBestellung_kBestellung as kBestellung,
                                case
                                    when sum({0}.dbo.tbestellpos.nAnzahl) > 0
                                        then (1 - sum(isnull({0}.Verkauf.tAuftragPositionEckdaten.fAnzahlOffen, 0)) / sum({0}.dbo.tbestellpos.nAnzahl)) * 100
                                        else 100
                                end as ProzGeliefert
                            from
                                {0}.dbo.tbestellpos
                                left outer join {0}.Verkauf.tAuftragPositionEckdaten
                                    on {0}.dbo.tbestellpos.kBestellPos = {0}.Verkauf.tAuftragPositionEckdaten.kAuftragPosition
                            where
                                {0}.dbo.tbestellpos.nType in (0, 1, 11)
                            group by
                                {0}.dbo.tbestellpos.tBestellung_kBestellung
                        ) as Reserviert
                        on Reserviert.kBestellung = {0}.dbo.tbestellung.kBestellung
                    left outer join eazybusiness.dbo.vopAuftrag
                        on eazybusiness.dbo.vopAuftrag.kMandant = {3}
                        and eazybusiness.dbo.vopAuftrag.kRechnung = {0}.dbo.trechnung.kRechnung
                    left outer join eazybusiness.dbo.vopNotizen
                        on eazybusiness.dbo.vopNotizen.kMandant = {3}
                        and eazybusiness.dbo.vopNotizen.kFirma = {0}.dbo.trechnung.kFirma
                        and eazybusiness.dbo.vopNotizen.kRechnung = {0}.dbo.trechnung.kRechnung
                where
                    {0}.dbo.trechnung.kFirma = {4}
                    and isnull({0}.dbo.trechnung.nStorno, 0) = 0
                    and {1} > 0
                    and dateadd(day, {0}.dbo.trechnung.nZahlungsziel, {0}.dbo.trechnung.dErstellt) < getdate()
                    and {5}
                    and isnull(mahntab.Mahnstufe, 0) <= {6}
                    and {7}
                    and {8}
                    and not exists (select * from eazybusiness.dbo.belmefenTrash
                        where eazybusiness.dbo.belmefenTrash.kMandant = {3}
                        and eazybusiness.dbo.belmefenTrash.kFirma = {4}
                        and eazybusiness.dbo.belmefenTrash.kRechnung = {0}.dbo.trechnung.kRechnung)
                    and {0}.dbo.tbestellung.dErstellt > {9}{10}
                order by
                    {11} {12}",
                m, offen, mahnstopp, userClass.mandID, ToInt(userClass.kFirma), ErlaubteStatus(art), ToInt(mahnstufe),
                string.IsNullOrWhiteSpace(whereZahlart) ? "1=1" : whereZahlart,
                string.IsNullOrWhiteSpace(filter) ? "1=1" : filter,
                dateSql, where, SqlOrderBack, SqlOrderRichtung);
        }

        /// <summary>
        /// Hands one invoice to the service as a payment reminder. zeVersandArt is how the service
        /// sends it (1 e-mail, 2 letter); with rechnungVersenden the invoice itself goes along (its
        /// PDF is queued for upload and the case counts as sent once it is up), with ccBenutzen a
        /// copy goes to ccAdresse; with updateMahnstufe the ERP gets the reminder as a dunning level.
        /// </summary>
        public auftragError ZeAuftrag(string kRechnung, int zeVersandArt, string ccAdresse, bool rechnungVersenden, bool ccBenutzen, bool updateMahnstufe = false, string kFormularVorlage = "")
        {
            // Options travel as additional information entries in the order XML. The CC address is
            // sent only when ccBenutzen is set, and a null address becomes "".
            var optionen = new Dictionary<string, string>
            {
                { "versandart", zeVersandArt.ToString() },
                { "rechnungVersenden", rechnungVersenden ? "1" : "0" },
                { "ccAdresse", ccBenutzen ? ccAdresse ?? "" : "" }
            };
            // Sending the invoice along records state 35, without it 39. Both states let
            // ErlaubteStatus offer the invoice for dunning or collection after the deadline.
            var result = Beauftragen(kRechnung, "ZE", rechnungVersenden ? 35 : 39, optionen);
            // A refused or failed hand-over returns before anything is queued or written to the
            // ERP.
            if (result.isError)
            {
                return result;
            }

            if (rechnungVersenden)
            {
                new export().RechnungHochladenVormerken(kRechnung, result.cRechnungsNr, kFormularVorlage);
            }
            if (updateMahnstufe)
            {
                // The reminder is entered in the ERP with the level, deadline and key from the
                // user's settings.
                new upload().InsertMahnstufe(kRechnung, userClass.userID, userClass.kFirma, "DebitConnect Zahlungserinnerung",
                    userClass.JTLstufeZahlungsziel, userClass.FristZahlungsziel, userClass.JTLkeyZahlungsziel, upload.auftragArt.ZE);
            }
            return result;
        }

        /// <summary>
        /// Hands one invoice to the service's dunning (Mahnservice).
        /// </summary>
        public auftragError MaAuftrag(string kRechnung)
        {
            // Dunning cases are recorded with state 55, and Speichern adds a vopStatus row with
            // nMandart 0.
            return Beauftragen(kRechnung, "MA", 55, new Dictionary<string, string>());
        }

        /// <summary>
        /// Hands one invoice to the service for collection (Inkasso).
        /// </summary>
        public auftragError InAuftrag(string kRechnung)
        {
            // Collection cases are recorded with state 95, and Speichern adds a vopStatus row with
            // nMandart 1.
            return Beauftragen(kRechnung, "IN", 95, new Dictionary<string, string>());
        }

        /// <summary>
        /// The invoice as the service's order XML (root NewDataSet), for the orderXML tool.
        /// </summary>
        public string CreateBelmefenOrderXml(lvItemData data)
        {
            var auftrag = LadeAuftrag(data.kRechnung);
            // The art is "AUFTRAG" with no options, and nothing is recorded. A missing invoice
            // gives "".
            return auftrag == null ? "" : OrderXml(auftrag, "AUFTRAG", new Dictionary<string, string>());
        }

        /// <summary>
        /// Sends the invoice with its art and options to the service (newOrder) and, once the
        /// service has taken it, records the case in vopAuftrag/vopStatus with the given state.
        /// </summary>
        private auftragError Beauftragen(string kRechnung, string art, int status, Dictionary<string, string> optionen)
        {
            // Logged under "Auftrag ZE", "Auftrag MA" or "Auftrag IN".
            return Uebergeben(kRechnung, "Auftrag " + art, "", (auftrag, login) =>
            {
                // The XML is Base64-encoded as a string, and that string's UTF-8 bytes are sent.
                var answer = new ws.VOPservice().newOrder(login.user, login.authCode,
                    Encoding.UTF8.GetBytes(Core.StringBase64Encode(OrderXml(auftrag, art, optionen))), Convert.ToInt32(kRechnung), auftrag.cAuftragsNr);
                if (answer.status != "OK")
                {
                    // A null message becomes "", so a refusal without text still counts as an
                    // error in Uebergeben.
                    return answer.statusmsg ?? "";
                }
                // The case is recorded only after the service accepted it. If Speichern throws
                // here, Uebergeben reports an error even though the service already has the order.
                Speichern(auftrag, art, status);
                return null;
            });
        }

        /// <summary>
        /// Loads the invoice and hands it over with the company's login through senden, which
        /// answers null when the service took it and the service's message when it refused; the
        /// outcome is logged as aktion, a success as "Rechnung ... übergeben" with wohin before
        /// the verb.
        /// </summary>
        private auftragError Uebergeben(string kRechnung, string aktion, string wohin, Func<belmefenAuftrag, vopLoginClass, string> senden)
        {
            var result = new auftragError();
            try
            {
                var auftrag = LadeAuftrag(kRechnung);
                if (auftrag == null)
                {
                    result.isError = true;
                    result.errMsg = "Rechnung " + kRechnung + " nicht gefunden";
                    return result;
                }
                result.cRechnungsNr = auftrag.cRechnungsNr;
                // fOffen is formatted invariantly by LadeAuftrag, so parsing it invariantly here
                // gives the same number.
                result.betrag = double.Parse(auftrag.fOffen, CultureInfo.InvariantCulture);

                vopLoginClass login;
                // The login is looked up per company in belmefenLoginData. A company without an
                // entry is refused before anything is sent.
                if (!userClass.belmefenLoginData.TryGetValue(userClass.kFirma, out login))
                {
                    result.isError = true;
                    result.errMsg = "Registrierung der Firma erforderlich";
                    return result;
                }

                var abgelehnt = senden(auftrag, login);
                if (abgelehnt != null)
                {
                    result.isError = true;
                    result.errMsg = abgelehnt;
                    // Refusals are logged with level "10", and successes below with "0".
                    dbconn.insertLogBuch(userClass.mandID.ToString(), userClass.userID, aktion, userClass.kFirma, kRechnung, abgelehnt, DateTime.Now.ToString(Common.Constants.DefaultCultureInfo), "10");
                    return result;
                }

                // returnKey is set only when the hand-over succeeded.
                result.returnKey = kRechnung;
                dbconn.insertLogBuch(userClass.mandID.ToString(), userClass.userID, aktion, userClass.kFirma, kRechnung, "Rechnung " + auftrag.cRechnungsNr + wohin + " übergeben", DateTime.Now.ToString(Common.Constants.DefaultCultureInfo), "0");
            }
            catch (Exception ex)
            {
                // Any exception, including a non-numeric key in LadeAuftrag or a failed save in
                // Speichern, ends as an error result with the exception message.
                result.isError = true;
                result.errMsg = ex.Message;
                dbconn.logExceptions(ex, false, aktion, kRechnung);
            }
            return result;
        }

        /// <summary>
        /// The invoice, its order, customer, billing address and open amount from the tenant's ERP.
        /// </summary>
        private belmefenAuftrag LadeAuftrag(string kRechnung)
        {
            var m = userClass.mandDB;
            using (var connection = new SqlConnection(dbconn.stringbuilder()))
            using (var command = new SqlCommand(string.Format(@"
                use eazybusiness;

                select
                    {0}.dbo.trechnung.kRechnung,
                    {0}.dbo.trechnung.cRechnungsNr,
                    {0}.dbo.tbestellung.cBestellNr,
                    {0}.dbo.trechnung.dErstellt,
                    eckdaten.fWert,
                    eckdaten.fWert - eckdaten.fZahlung - eckdaten.fGutschrift - eckdaten.fGutschein as fOffen,
                    {0}.dbo.tkunde.cKundenNr,
                    rechnungsadresse.cFirma,
                    rechnungsadresse.cAnrede,
                    rechnungsadresse.cVorname,
                    rechnungsadresse.cName,
                    rechnungsadresse.cStrasse,
                    rechnungsadresse.cPLZ,
                    rechnungsadresse.cOrt,
                    rechnungsadresse.cLand,
                    rechnungsadresse.cMail,
                    rechnungsadresse.cTel,
                    {0}.dbo.tkunde.kKundenGruppe,
                    {0}.dbo.trechnung.kFirma
                from
                    {0}.dbo.trechnung
                    inner join {0}.dbo.tbestellung
                        on {0}.dbo.tbestellung.kBestellung = {0}.dbo.trechnung.tBestellung_kBestellung
                    inner join {0}.dbo.tkunde
                        on {0}.dbo.tkunde.kKunde = {0}.dbo.trechnung.tKunde_kKunde
                    inner join {0}.dbo.vBestellungEckDaten as eckdaten
                        on eckdaten.kBestellung = {0}.dbo.tbestellung.kBestellung
                    left outer join {0}.Verkauf.tAuftragAdresse as rechnungsadresse
                        on rechnungsadresse.nTyp = 1
                        and rechnungsadresse.kAuftrag = {0}.dbo.tbestellung.kBestellung
                where
                    {0}.dbo.trechnung.kRechnung = @kRechnung", m), connection))
            {
                // A non-numeric key throws here rather than being read as 0.
                command.Parameters.AddWithValue("@kRechnung", Convert.ToInt32(kRechnung));
                connection.Open();
                using (var reader = command.ExecuteReader())
                {
                    // No matching invoice gives null, which Uebergeben reports as "nicht
                    // gefunden".
                    if (!reader.Read())
                    {
                        return null;
                    }
                    // NULL columns become "", and other values are formatted invariantly.
                    Func<int, string> text = i => reader.IsDBNull(i) ? "" : Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture);
                    // Math.Round on decimals rounds half to even, so 12.345 becomes 12.34. The
                    // additional information order matters: Speichern reads index 0 as the
                    // customer group.
                    return new belmefenAuftrag
                    {
                        kRechnung = text(0),
                        cRechnungsNr = text(1),
                        cAuftragsNr = text(2),
                        dRechnungsDatum = reader.IsDBNull(3) ? "" : reader.GetDateTime(3).ToString("yyyy-MM-dd"),
                        fBetrag = Math.Round(Convert.ToDecimal(reader.GetValue(4)), 2).ToString(CultureInfo.InvariantCulture),
                        fOffen = Math.Round(Convert.ToDecimal(reader.GetValue(5)), 2).ToString(CultureInfo.InvariantCulture),
                        cKundenNr = text(6),
                        cFirma = text(7),
                        cAnrede = text(8),
                        cVorname = text(9),
                        cName = text(10),
                        cStrasse = text(11),
                        cPLZ = text(12),
                        cOrt = text(13),
                        cLand = text(14),
                        cEMail = text(15),
                        cTel = text(16),
                        AdditionalInformations = new[]
                        {
                            Info("kKundenGruppe", text(17)),
                            Info("kFirma", text(18))
                        }
                    };
                }
            }
        }

        private static belmefenAuftragAdditionalInformationsAdditionalInformation Info(string type, string value)
        {
            // Each entry is dated with today's date as yyyy-MM-dd.
            return new belmefenAuftragAdditionalInformationsAdditionalInformation
            {
                date = DateTime.Now.ToString("yyyy-MM-dd"),
                type = type,
                value = value
            };
        }

        private static string OrderXml(belmefenAuftrag auftrag, string art, Dictionary<string, string> optionen)
        {
            // The appended entries are written back into auftrag itself, so later reads of
            // AdditionalInformations, as in Speichern, see them. The first two entries stay in
            // place.
            var infos = auftrag.AdditionalInformations.ToList();
            infos.Add(Info("auftragsart", art));
            infos.AddRange(optionen.Select(o => Info(o.Key, o.Value)));
            auftrag.AdditionalInformations = infos.ToArray();

            var serializer = new XmlSerializer(typeof(NewDataSet));
            using (var writer = new StringWriter())
            {
                // The invoice is the only item of the NewDataSet root.
                serializer.Serialize(writer, new NewDataSet { Items = new[] { auftrag } });
                return writer.ToString();
            }
        }

        /// <summary>
        /// Records the handed-over case: the invoice's data in vopAuftrag with the new state and,
        /// for dunning and collection, the status row the sync keeps up to date.
        /// </summary>
        private void Speichern(belmefenAuftrag auftrag, string art, int status)
        {
            var commands = new List<SqlCommand>();
            // Delete and insert replace any earlier case of this invoice in the mandant, whatever
            // its company. dErstellt is set to now, and ErlaubteStatus counts reminder deadlines
            // from it. Payments, credits, vouchers and the block start at 0, with the open amount
            // as fRestWert.
            var command = new SqlCommand(@"
                use eazybusiness;

                delete from dbo.vopAuftrag where kMandant = @kMandant and kRechnung = @kRechnung;

                insert into dbo.vopAuftrag
                    (kMandant, kFirma, kRechnung, cRechnungsNr, cKundenNr, cFirma, cAnrede, cVorname, cName, cStrasse,
                     cPLZ, cOrt, cLand, cTel, cEMail, kKundenGruppe, fWert, fZahlung, fGutschrift, fGutschein, fRestWert,
                     dErstellt, nVOPStatus, nSperre)
                values
                    (@kMandant, @kFirma, @kRechnung, @cRechnungsNr, @cKundenNr, @cFirma, @cAnrede, @cVorname, @cName, @cStrasse,
                     @cPLZ, @cOrt, @cLand, @cTel, @cEMail, @kKundenGruppe, @fWert, 0, 0, 0, @fRestWert,
                     @dErstellt, @nVOPStatus, 0);");
            command.Parameters.AddWithValue("@kMandant", userClass.mandID);
            command.Parameters.AddWithValue("@kFirma", ToInt(userClass.kFirma));
            command.Parameters.AddWithValue("@kRechnung", Convert.ToInt32(auftrag.kRechnung));
            command.Parameters.AddWithValue("@cRechnungsNr", auftrag.cRechnungsNr);
            command.Parameters.AddWithValue("@cKundenNr", auftrag.cKundenNr);
            command.Parameters.AddWithValue("@cFirma", auftrag.cFirma);
            command.Parameters.AddWithValue("@cAnrede", auftrag.cAnrede);
            command.Parameters.AddWithValue("@cVorname", auftrag.cVorname);
            command.Parameters.AddWithValue("@cName", auftrag.cName);
            command.Parameters.AddWithValue("@cStrasse", auftrag.cStrasse);
            command.Parameters.AddWithValue("@cPLZ", auftrag.cPLZ);
            command.Parameters.AddWithValue("@cOrt", auftrag.cOrt);
            command.Parameters.AddWithValue("@cLand", auftrag.cLand);
            command.Parameters.AddWithValue("@cTel", auftrag.cTel);
            command.Parameters.AddWithValue("@cEMail", auftrag.cEMail);
            // Index 0 is kKundenGruppe as set in LadeAuftrag. A non-numeric or empty value gives
            // 0.
            command.Parameters.AddWithValue("@kKundenGruppe", ToInt(auftrag.AdditionalInformations[0].value));
            command.Parameters.AddWithValue("@fWert", decimal.Parse(auftrag.fBetrag, CultureInfo.InvariantCulture));
            command.Parameters.AddWithValue("@fRestWert", decimal.Parse(auftrag.fOffen, CultureInfo.InvariantCulture));
            command.Parameters.AddWithValue("@dErstellt", DateTime.Now);
            command.Parameters.AddWithValue("@nVOPStatus", status);
            commands.Add(command);

            // Dunning and collection also get a fresh status row. Both fGesamt and fOffen start
            // with the open amount.
            if (art == "MA" || art == "IN")
            {
                command = new SqlCommand(@"
                    use eazybusiness;

                    delete from dbo.vopStatus where kMandant = @kMandant and kFirma = @kFirma and kRechnung = @kRechnung;

                    insert into dbo.vopStatus
                        (kMandant, kFirma, kRechnung, fGesamt, fOffen, nMandart, nStatus, nTituliert, nTZV, nErledigt,
                         nAdresse, lastLea, lastLeaBack, orderhash)
                    values
                        (@kMandant, @kFirma, @kRechnung, @fOffen, @fOffen, @nMandart, 0, 0, 0, 0, 0, 0, 0, @orderhash);");
                command.Parameters.AddWithValue("@kMandant", userClass.mandID);
                command.Parameters.AddWithValue("@kFirma", ToInt(userClass.kFirma));
                command.Parameters.AddWithValue("@kRechnung", Convert.ToInt32(auftrag.kRechnung));
                command.Parameters.AddWithValue("@fOffen", decimal.Parse(auftrag.fOffen, CultureInfo.InvariantCulture));
                command.Parameters.AddWithValue("@nMandart", art == "MA" ? 0 : 1);
                // orderhash is the MD5 hash of the invoice key string.
                command.Parameters.AddWithValue("@orderhash", Core.GetMD5Hash(auftrag.kRechnung));
                commands.Add(command);
            }

            // Both commands go through one transaction call. A true result is treated as failure
            // and thrown, which Uebergeben turns into an error result.
            if (dbconn.insertCommandListTransaction(commands, "Auftrag"))
            {
                throw new InvalidOperationException("Der Auftrag wurde übergeben, konnte aber nicht gespeichert werden");
            }
        }

        /// <summary>
        /// Null, empty or non-numeric text gives 0; for example "12a" gives 0 and "12" gives 12.
        /// </summary>
        private static int ToInt(string value)
        {
            int result;
            return int.TryParse(value, out result) ? result : 0;
        }
    }
}
