/*
 * Builds invoice PDFs from order data and a form template, queues them in dbo.belmefenUploadTask
 * and uploads queued entries to the web service. RechnungHochladenVormerken calls RechnungPdf and
 * stores the bytes with nUpload = 1. uploadfromDB later reads one such row and sends it; on
 * success it clears nUpload and moves orders waiting at status 35 to 39. checkWarteschlange runs
 * uploadfromDB over the waiting rows of the session's mandant. Mandant, firm and user come from
 * the static userClass.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace DebitConnectCore
{
    /// <summary>
    /// Documents for the collection service: the invoice PDF (from the company's form template),
    /// the queue of documents waiting for upload (dbo.belmefenUploadTask) and the upload itself.
    /// </summary>
    public partial class export
    {
        /// <summary>
        /// Helper for connection strings, queries, the log book and exception logging, used by all
        /// methods of export.
        /// </summary>
        private readonly db dbconn = new db();

        /// <summary>
        /// Makes sure the standard form template for invoice PDFs exists; creates it if not.
        /// </summary>
        public bool checkVorlageVorhanden()
        {
            // The count comes back as a string; an empty result is treated like 0, so either one
            // leads to the insert below.
            var anzahl = dbconn.getSingleSQLResult("use eazybusiness; select count(*) from dbo.vopFormularVorlage where nStandard = 1");
            if (anzahl != "" && anzahl != "0")
            {
                return true;
            }
            // Inserts a template with nStandard = 1 so that later count checks and RechnungPdf's
            // fallback find it; true means at least one row was written.
            return dbconn.insertSQL(@"use eazybusiness;
                insert into dbo.vopFormularVorlage (cName, cKopf, cFuss, nStandard)
                values ('Standard', 'Rechnung', 'Bitte überweisen Sie den offenen Betrag unter Angabe der Rechnungsnummer.', 1)") > 0;
        }

        /// <summary>
        /// Puts the invoice PDF into the upload queue; the worker uploads it (uploadfromDB).
        /// </summary>
        public bool RechnungHochladenVormerken(string kRechnung, string cRechnungsNr, string kFormularVorlage)
        {
            try
            {
                // The PDF is built before any connection opens; if the invoice is missing,
                // RechnungPdf throws, the catch logs it and nothing is queued.
                var pdf = RechnungPdf(kRechnung, kFormularVorlage);
                using (var connection = new SqlConnection(dbconn.stringbuilder()))
                using (var command = new SqlCommand(@"
                    use eazybusiness;

                    insert into dbo.belmefenUploadTask
                        (kMandant, kFirma, kRechnung, cArt, cRechnungsNr, cKorrekturNr, kKorrektur, kBELMEFENArt, nVersuch, bDaten, nUpload, dNextVersuch)
                    values
                        (@kMandant, @kFirma, @kRechnung, 'RG', @cRechnungsNr, '', 0, 0, 0, @bDaten, 1, @dNextVersuch)", connection))
                {
                    command.Parameters.AddWithValue("@kMandant", userClass.mandID);
                    // Firm and invoice keys arrive as strings and are converted here, so a
                    // non-numeric value ends in the catch and returns false.
                    command.Parameters.AddWithValue("@kFirma", Convert.ToInt32(userClass.kFirma));
                    command.Parameters.AddWithValue("@kRechnung", Convert.ToInt32(kRechnung));
                    command.Parameters.AddWithValue("@cRechnungsNr", cRechnungsNr ?? "");
                    command.Parameters.AddWithValue("@bDaten", pdf);
                    // Setting dNextVersuch to now places the entry behind older ones, because
                    // checkWarteschlange works through them by dNextVersuch ascending.
                    command.Parameters.AddWithValue("@dNextVersuch", DateTime.Now);
                    connection.Open();
                    return command.ExecuteNonQuery() > 0;
                }
            }
            catch (Exception ex)
            {
                dbconn.logExceptions(ex, false, "RechnungHochladenVormerken", kRechnung);
                return false;
            }
        }

        /// <summary>
        /// Uploads one queued document to the service. Once the service has it, the task is done and
        /// a payment reminder that waited for its invoice counts as sent (35 → 39).
        /// </summary>
        public bool uploadfromDB(string kUploadTask)
        {
            try
            {
                // Joins the firm row of the same mandant and firm to get the service credentials;
                // a task without such a firm row yields no rows.
                var tasks = dbconn.getSQLResults(@"
                    use eazybusiness;

                    select
                        dbo.belmefenUploadTask.kMandant,
                        dbo.belmefenUploadTask.kFirma,
                        dbo.belmefenUploadTask.kRechnung,
                        dbo.belmefenUploadTask.cArt,
                        dbo.belmefenUploadTask.cRechnungsNr,
                        dbo.belmefenUploadTask.bDaten,
                        dbo.vopfirma.iInternID1,
                        dbo.vopfirma.iInternID2,
                        dbo.vopfirma.cAuthCode
                    from
                        dbo.belmefenUploadTask
                        inner join dbo.vopfirma
                            on dbo.belmefenUploadTask.kMandant = dbo.vopfirma.kMandant
                            and dbo.belmefenUploadTask.kFirma = dbo.vopfirma.kFirma
                    where
                        dbo.belmefenUploadTask.kUploadTask = @kUploadTask", false, new SqlParameter("@kUploadTask", Convert.ToInt32(kUploadTask)));
                // With no row or no stored PDF bytes there is nothing to send, so the task is left
                // unchanged.
                if (tasks.Rows.Count == 0 || tasks.Rows[0][5] == DBNull.Value)
                {
                    return false;
                }
                var row = tasks.Rows[0];

                // The select's column order matters here: 2 invoice, 3 kind, 4 invoice number, 5
                // PDF bytes, 6 and 7 joined as "id1:id2", and 8 the auth code, which is passed
                // only as its hash from Core.GetMD5Hash.
                var answer = new ws.VOPservice().uploadDokument(row[6] + ":" + row[7], Core.GetMD5Hash(row[8].ToString()),
                    Convert.ToInt32(row[2]), row[3].ToString(), row[4].ToString(), (byte[])row[5]);
                // Any status other than "OK" is a failure: the log book gets code 10 and the task
                // keeps nUpload = 1, so the next queue run picks it up again.
                if (answer.status != "OK")
                {
                    dbconn.insertLogBuch(row[0].ToString(), userClass.userID, "Upload", row[1].ToString(), row[2].ToString(), "Dokument nicht übermittelt: " + answer.status, DateTime.Now.ToString(Common.Constants.DefaultCultureInfo), "10");
                    return false;
                }

                // Both updates run in one command: the first takes the task out of the queue, the
                // second moves only orders of that mandant, firm and invoice that are at 35 to 39.
                using (var connection = new SqlConnection(dbconn.stringbuilder()))
                using (var command = new SqlCommand(@"
                    use eazybusiness;

                    update dbo.belmefenUploadTask set nUpload = 0, dUpload = @jetzt where kUploadTask = @kUploadTask;

                    update dbo.vopAuftrag set nVOPStatus = 39
                    where kMandant = @kMandant and kFirma = @kFirma and kRechnung = @kRechnung and nVOPStatus = 35;", connection))
                {
                    command.Parameters.AddWithValue("@jetzt", DateTime.Now);
                    command.Parameters.AddWithValue("@kUploadTask", Convert.ToInt32(kUploadTask));
                    command.Parameters.AddWithValue("@kMandant", Convert.ToInt32(row[0]));
                    command.Parameters.AddWithValue("@kFirma", Convert.ToInt32(row[1]));
                    command.Parameters.AddWithValue("@kRechnung", Convert.ToInt32(row[2]));
                    connection.Open();
                    command.ExecuteNonQuery();
                }
                dbconn.insertLogBuch(row[0].ToString(), userClass.userID, "Upload", row[1].ToString(), row[2].ToString(), "Dokument " + row[4] + " übermittelt", DateTime.Now.ToString(Common.Constants.DefaultCultureInfo), "0");
                return true;
            }
            catch (Exception ex)
            {
                dbconn.logExceptions(ex, false, "uploadfromDB", "0");
                return false;
            }
        }

        /// <summary>
        /// The invoice as a PDF: the template's head, the billing address, the invoice's positions
        /// and totals, the template's foot. Without kFormularVorlage the standard template is used.
        /// </summary>
        public byte[] RechnungPdf(string kRechnung, string kFormularVorlage)
        {
            // m is the mandant's database name; string.Format puts it in as the {0} prefix, while
            // keys go in as SQL parameters.
            var m = userClass.mandDB;
            // An empty or null kFormularVorlage selects the standard template, otherwise that key;
            // the parameter is supplied in both cases, with 0 when no key is given.
            var vorlage = dbconn.getSQLResults("use eazybusiness; select cKopf, cFuss from dbo.vopFormularVorlage where "
                + (string.IsNullOrEmpty(kFormularVorlage) ? "nStandard = 1" : "kFormularVorlage = @kFormularVorlage"), false,
                new SqlParameter("@kFormularVorlage", string.IsNullOrEmpty(kFormularVorlage) ? 0 : Convert.ToInt32(kFormularVorlage)));
            // Without a template row the heading falls back to "Rechnung" and the foot stays
            // empty, so a PDF is still produced.
            var kopf = vorlage.Rows.Count > 0 ? vorlage.Rows[0][0].ToString() : "Rechnung";
            var fuss = vorlage.Rows.Count > 0 ? vorlage.Rows[0][1].ToString() : "";

            // Column 10 is the open amount: total minus payments, credit notes and vouchers, e.g.
            // 100 - 30 - 10 - 0 = 60. The billing address (nTyp = 1) is left-joined, so an order
            // without one still returns a row.
            var rechnung = dbconn.getSQLResults(string.Format(@"
                use eazybusiness;

                select
                    {0}.dbo.trechnung.cRechnungsNr,
                    {0}.dbo.trechnung.dErstellt,
                    rechnungsadresse.cFirma,
                    rechnungsadresse.cVorname,
                    rechnungsadresse.cName,
                    rechnungsadresse.cStrasse,
                    rechnungsadresse.cPLZ,
                    rechnungsadresse.cOrt,
                    {0}.dbo.tkunde.cKundenNr,
                    eckdaten.fWert,
                    eckdaten.fWert - eckdaten.fZahlung - eckdaten.fGutschrift - eckdaten.fGutschein,
                    {0}.dbo.tbestellung.kBestellung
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
                    {0}.dbo.trechnung.kRechnung = @kRechnung", m), false, new SqlParameter("@kRechnung", Convert.ToInt32(kRechnung)));
            if (rechnung.Rows.Count == 0)
            {
                throw new InvalidOperationException("Rechnung " + kRechnung + " nicht gefunden");
            }
            var r = rechnung.Rows[0];
            // Positions are read by the order key taken from column 11 of the invoice query.
            var positionen = dbconn.getSQLResults(string.Format(@"
                use {0};

                select cName, nAnzahl, fVKNetto
                from dbo.tbestellpos
                where tBestellung_kBestellung = @kBestellung", m), false, new SqlParameter("@kBestellung", Convert.ToInt32(r[11])));

            var de = Common.Constants.DefaultCultureInfo;
            using (var stream = new MemoryStream())
            {
                var document = new Document(PageSize.A4, 50, 50, 50, 50);
                PdfWriter.GetInstance(document, stream);
                document.Open();
                document.Add(new Paragraph(kopf + " " + r[0], new Font(Font.HELVETICA, 16, Font.BOLD)));
                document.Add(new Paragraph("Datum: " + Convert.ToDateTime(r[1]).ToString("dd.MM.yyyy", de) + "    Kundennummer: " + r[8]));
                document.Add(new Paragraph(" "));
                // Null address columns become empty strings; e.g. with postcode and town both
                // null, " " trims to "" and that line is skipped, so missing parts leave no blank
                // lines.
                foreach (var zeile in new[] { r[2].ToString(), (r[3] + " " + r[4]).Trim(), r[5].ToString(), (r[6] + " " + r[7]).Trim() })
                {
                    if (zeile != "")
                    {
                        document.Add(new Paragraph(zeile));
                    }
                }
                document.Add(new Paragraph(" "));

                var tabelle = new PdfPTable(3) { WidthPercentage = 100 };
                // Relative widths 6:1:2 across the full width: the article column gets 6/9,
                // quantity 1/9 and price 2/9.
                tabelle.SetWidths(new[] { 6f, 1f, 2f });
                tabelle.AddCell("Artikel");
                tabelle.AddCell("Menge");
                tabelle.AddCell("Preis");
                foreach (DataRow p in positionen.Rows)
                {
                    tabelle.AddCell(p[0].ToString());
                    // With "0.##", a quantity of 3 shows as 3 and 1.5 keeps one decimal; prices
                    // use N2 with group separators, both in DefaultCultureInfo.
                    tabelle.AddCell(Convert.ToDecimal(p[1]).ToString("0.##", de));
                    tabelle.AddCell(Convert.ToDecimal(p[2]).ToString("N2", de));
                }
                document.Add(tabelle);
                document.Add(new Paragraph(" "));
                document.Add(new Paragraph("Rechnungsbetrag: " + Convert.ToDecimal(r[9]).ToString("N2", de) + " EUR"));
                document.Add(new Paragraph("Offener Betrag: " + Convert.ToDecimal(r[10]).ToString("N2", de) + " EUR", new Font(Font.HELVETICA, 12, Font.BOLD)));
                document.Add(new Paragraph(" "));
                document.Add(new Paragraph(fuss));
                // Close finishes writing the PDF into the stream, so the bytes must be read after
                // it; MemoryStream.ToArray still works once the stream is closed.
                document.Close();
                return stream.ToArray();
            }
        }
    }
}
