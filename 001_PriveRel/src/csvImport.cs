/*
 * Reads a semicolon-separated bank statement, shows its transactions in a preview list and writes
 * them to dbo.vopZAUmsatz and dbo.vopZASalden. Choosing a file runs DateiLesen: DateiKodierung
 * picks the encoding, then Lesen finds the header, maps columns with Spalte, splits lines with
 * Felder and parses each line with DatumLesen and BetragLesen. The parsed list is kept in
 * _umsaetze, which is the state shared with the import button. Importieren then calls
 * UmsatzSpeichern once per transaction inside one SQL transaction. removeSingleQuotes stands apart
 * as a static helper for BankTransaction objects.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace PriveRel
{
    /// <summary>
    /// Imports a bank statement exported as CSV (semicolon separated, with a header line) into
    /// dbo.vopZAUmsatz. The columns are found by their header: booking date, amount, purpose,
    /// name, IBAN, BIC, and optionally the own account and the balance. A file with a malformed
    /// line is refused as a whole; transactions imported before are skipped.
    /// </summary>
    public partial class csvImport : Form
    {
        /// <summary>
        /// Spalte returns the first header column, from left to right, whose trimmed, lowercased
        /// name is in one of these lists; the order of columns in the file decides, not the order
        /// in the list. For example, "Buchungstag;Valutadatum" maps the date to column 0.
        /// </summary>
        private static readonly string[] SpalteDatum = { "buchungstag", "buchungsdatum", "datum", "valutadatum" };
        private static readonly string[] SpalteBetrag = { "betrag", "umsatz", "betrag (eur)" };
        private static readonly string[] SpalteZweck = { "verwendungszweck", "zweck" };
        private static readonly string[] SpalteName = { "beguenstigter/zahlungspflichtiger", "begünstigter/zahlungspflichtiger", "name", "auftraggeber/empfänger", "zahlungspflichtiger", "empfänger" };
        /// <summary>
        /// Names must match exactly, so a "Kontonummer" column goes to the IBAN list and does not
        /// also count as "konto" for the own account.
        /// </summary>
        private static readonly string[] SpalteIban = { "kontonummer/iban", "iban", "kontonummer" };
        private static readonly string[] SpalteBic = { "bic (swift-code)", "bic", "blz" };
        private static readonly string[] SpalteKonto = { "auftragskonto", "konto" };
        private static readonly string[] SpalteSaldo = { "saldo", "kontostand" };

        /// <summary>
        /// Holds the transactions of the last successful read; DateiLesen replaces it first, so
        /// after a failed read it is empty and the import stays disabled.
        /// </summary>
        private List<csvUmsatz> _umsaetze = new List<csvUmsatz>();

        public csvImport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Strips single quotes from the texts of a transaction, which would otherwise break the
        /// SQL the matching builds from them.
        /// </summary>
        public static BankTransaction removeSingleQuotes(BankTransaction umsatz)
        {
            // Changes the passed object in place and returns the same instance; null texts stay
            // null.
            umsatz.Vzweck = OhneHochkomma(umsatz.Vzweck);
            umsatz.Vorname = OhneHochkomma(umsatz.Vorname);
            umsatz.Nachname = OhneHochkomma(umsatz.Nachname);
            umsatz.Name = OhneHochkomma(umsatz.Name);
            umsatz.kontoName = OhneHochkomma(umsatz.kontoName);
            umsatz.identityDate = OhneHochkomma(umsatz.identityDate);
            umsatz.identityDB = OhneHochkomma(umsatz.identityDB);
            return umsatz;
        }

        private static string OhneHochkomma(string text)
        {
            // Example: "O'Neil" becomes "ONeil".
            return text == null ? null : text.Replace("'", "");
        }

        private void btnDatei_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "CSV-Dateien (*.csv)|*.csv|Alle Dateien (*.*)|*.*" })
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    txtDatei.Text = dialog.FileName;
                    // The bool result is not used here, because DateiLesen reports its own errors.
                    DateiLesen(dialog.FileName);
                }
            }
        }

        /// <summary>
        /// Reads and checks the file and shows its transactions; on a malformed line nothing is
        /// shown and the import stays disabled.
        /// </summary>
        public bool DateiLesen(string datei)
        {
            // Clearing everything before reading means a refused file leaves no preview, an empty
            // list and a disabled import button.
            lvVorschau.Items.Clear();
            _umsaetze = new List<csvUmsatz>();
            btnImport.Enabled = false;

            string fehler;
            List<csvUmsatz> umsaetze;
            try
            {
                // The file is read twice, once as bytes to choose the encoding and once as lines.
                // Errors from file access, such as a missing or locked file, reach the catch below
                // and are shown like a parse error.
                umsaetze = Lesen(File.ReadAllLines(datei, DateiKodierung(datei)), out fehler);
            }
            catch (Exception ex)
            {
                umsaetze = null;
                fehler = ex.Message;
            }

            // Lesen returns null with fehler set for a malformed file, and the catch path also
            // sets both.
            if (umsaetze == null)
            {
                lblStatus.Text = "Die Datei wurde nicht übernommen.";
                MessageBox.Show(fehler + "\n\nDie Datei wurde nicht importiert.", "CSV-Import", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            _umsaetze = umsaetze;
            foreach (var umsatz in _umsaetze)
            {
                var item = new ListViewItem(umsatz.Datum.ToShortDateString());
                item.SubItems.Add(umsatz.Name);
                item.SubItems.Add(umsatz.Betrag.ToString("N2", Common.Constants.DefaultCultureInfo));
                item.SubItems.Add(umsatz.Zweck);
                item.SubItems.Add(umsatz.Iban);
                lvVorschau.Items.Add(item);
            }

            // The account field is filled from the first row's account column only when it is
            // empty, so a typed IBAN is kept. If the file has no account column, Konto is "" and
            // the field stays empty.
            if (txtKonto.Text.Trim().Length == 0 && _umsaetze.Count > 0)
            {
                txtKonto.Text = _umsaetze[0].Konto;
            }

            lblStatus.Text = _umsaetze.Count + " Umsätze gelesen";
            // A file that holds only a header reads successfully but gives zero transactions, so
            // the import stays disabled.
            btnImport.Enabled = _umsaetze.Count > 0;
            return true;
        }

        /// <summary>
        /// The transactions of the file's lines, or null with the reason when a line is malformed
        /// (wrong number of fields, no valid date or amount) or a needed column is missing.
        /// </summary>
        public static List<csvUmsatz> Lesen(string[] zeilen, out string fehler)
        {
            fehler = null;
            var liste = new List<csvUmsatz>();
            // Leading blank lines are skipped; the first line that is not blank is taken as the
            // header.
            var kopfZeile = -1;
            for (var i = 0; i < zeilen.Length; i++)
            {
                if (zeilen[i].Trim().Length > 0)
                {
                    kopfZeile = i;
                    break;
                }
            }

            if (kopfZeile < 0)
            {
                fehler = "Die Datei ist leer.";
                return null;
            }

            var kopf = Felder(zeilen[kopfZeile]);
            // A column that is not found gets -1. Only date, amount, purpose and name are
            // required; the other columns are tested with >= 0 before use.
            int datum = Spalte(kopf, SpalteDatum), betrag = Spalte(kopf, SpalteBetrag), zweck = Spalte(kopf, SpalteZweck),
                name = Spalte(kopf, SpalteName), iban = Spalte(kopf, SpalteIban), bic = Spalte(kopf, SpalteBic),
                konto = Spalte(kopf, SpalteKonto), saldo = Spalte(kopf, SpalteSaldo);
            if (datum < 0 || betrag < 0 || zweck < 0 || name < 0)
            {
                fehler = "Zeile " + (kopfZeile + 1) + ": die Kopfzeile braucht die Spalten Buchungstag, Betrag, Verwendungszweck und Name (Beguenstigter/Zahlungspflichtiger).";
                return null;
            }

            var gleicheZeilen = new Dictionary<string, int>();
            for (var i = kopfZeile + 1; i < zeilen.Length; i++)
            {
                if (zeilen[i].Trim().Length == 0)
                    continue;

                var felder = Felder(zeilen[i]);
                // Each data line needs exactly as many fields as the header. A semicolon inside a
                // quoted field does not count, because Felder keeps it within the field.
                if (felder.Count != kopf.Count)
                {
                    fehler = "Zeile " + (i + 1) + ": " + felder.Count + " Felder statt " + kopf.Count + ".";
                    return null;
                }

                var umsatz = new csvUmsatz();
                if (!DatumLesen(felder[datum], out umsatz.Datum))
                {
                    fehler = "Zeile " + (i + 1) + ": \"" + felder[datum] + "\" ist kein Datum.";
                    return null;
                }

                if (!BetragLesen(felder[betrag], out umsatz.Betrag))
                {
                    fehler = "Zeile " + (i + 1) + ": \"" + felder[betrag] + "\" ist kein Betrag.";
                    return null;
                }

                // An empty balance field leaves Saldo null, but a non-empty balance that cannot be
                // read refuses the whole file.
                if (saldo >= 0 && felder[saldo].Trim().Length > 0)
                {
                    decimal saldoWert;
                    if (!BetragLesen(felder[saldo], out saldoWert))
                    {
                        fehler = "Zeile " + (i + 1) + ": \"" + felder[saldo] + "\" ist kein Saldo.";
                        return null;
                    }
                    umsatz.Saldo = saldoWert;
                }

                umsatz.Zweck = felder[zweck].Trim();
                umsatz.Name = felder[name].Trim();
                // Spaces are removed, so "DE12 3456" becomes "DE123456"; a missing column gives
                // "".
                umsatz.Iban = iban >= 0 ? felder[iban].Replace(" ", "").Trim() : "";
                umsatz.Bic = bic >= 0 ? felder[bic].Trim() : "";
                umsatz.Konto = konto >= 0 ? felder[konto].Replace(" ", "").Trim() : "";

                // The same line twice in a file are two transactions; they get their own identity.
                int anzahl;
                // TryGetValue leaves anzahl at 0 for a new line text. A line that appears three
                // times is hashed with "#0", "#1" and "#2". Importing the same file again
                // therefore produces the same identities, and all of them count as existing. The
                // raw line, including any whitespace, goes into the hash.
                gleicheZeilen.TryGetValue(zeilen[i], out anzahl);
                gleicheZeilen[zeilen[i]] = anzahl + 1;
                umsatz.Identity = DebitConnectCore.Core.GetMD5Hash(zeilen[i] + "#" + anzahl);
                liste.Add(umsatz);
            }

            return liste;
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            try
            {
                int neu, vorhanden;
                // Spaces are stripped from the typed IBAN. It is used only for rows whose file
                // line had no account.
                Importieren(_umsaetze, txtKonto.Text.Replace(" ", "").Trim(), out neu, out vorhanden);
                MessageBox.Show(neu + " Umsätze importiert" + (vorhanden > 0 ? ", " + vorhanden + " waren schon vorhanden" : ""), "CSV-Import");
                // The form closes only on success; after an error it stays open so the import can
                // be tried again.
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Der Import ist fehlgeschlagen, es wurde nichts übernommen.\n" + ex.Message, "CSV-Import",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Writes the transactions of the current mandant in one SQL transaction (nType 1 incoming,
        /// 2 outgoing), each with its account and balance in dbo.vopZASalden when the own account
        /// is known. Transactions already imported (same identity) are skipped.
        /// </summary>
        public static void Importieren(List<csvUmsatz> umsaetze, string kontoIban, out int neu, out int vorhanden)
        {
            neu = 0;
            vorhanden = 0;
            using (var connection = new SqlConnection(pluginInfo.run.connectionString))
            {
                connection.Open();
                // All rows share one SQL transaction, so any failure rolls back every insert of
                // this file and nothing is stored partly.
                var transaction = connection.BeginTransaction();
                try
                {
                    foreach (var umsatz in umsaetze)
                    {
                        // An account column in the row takes precedence over the account given in
                        // the form.
                        var iban = umsatz.Konto.Length > 0 ? umsatz.Konto : kontoIban;
                        // The name is split at the last space: "Max Muster Mann" gives vorname
                        // "Max Muster" and nachname "Mann". A name without a space goes whole into
                        // nachname, with an empty vorname.
                        var trennung = umsatz.Name.LastIndexOf(' ');
                        var vorname = trennung > 0 ? umsatz.Name.Substring(0, trennung) : "";
                        var nachname = trennung > 0 ? umsatz.Name.Substring(trennung + 1) : umsatz.Name;
                        // The amount is stored with its sign. nType is 1 for zero and positive
                        // amounts and 2 for negative ones.
                        if (UmsatzSpeichern(connection, transaction, umsatz.Identity, iban, umsatz.Datum, vorname, nachname, umsatz.Zweck,
                                            umsatz.Iban, umsatz.Bic, umsatz.Betrag, umsatz.Betrag >= 0 ? 1 : 2, umsatz.Saldo))
                            neu++;
                        else
                            vorhanden++;
                    }
                    transaction.Commit();
                }
                catch (Exception)
                {
                    transaction.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// Inserts one transaction unless its identity exists for the mandant; with an account
        /// IBAN also its row in dbo.vopZASalden (the account's number kept from earlier imports).
        /// Returns false when it existed.
        /// </summary>
        public static bool UmsatzSpeichern(SqlConnection connection, SqlTransaction transaction, string identity, string kontoIban,
                                           DateTime datum, string vorname, string nachname, string zweck, string iban, string bic,
                                           decimal betrag, int nType, decimal? saldo)
        {
            var kMandant = Convert.ToInt32(pluginInfo.run.kMandant);
            // This check runs inside the open transaction, so rows inserted earlier in this same
            // import are counted too.
            var pruefen = new SqlCommand("use eazybusiness; select count(*) from dbo.vopZAUmsatz where kMandant = @kMandant and cIdentity = @cIdentity",
                                         connection, transaction);
            pruefen.Parameters.AddWithValue("@kMandant", kMandant);
            pruefen.Parameters.AddWithValue("@cIdentity", identity);
            if (Convert.ToInt32(pruefen.ExecuteScalar()) > 0)
                return false;

            object kontoID = DBNull.Value;
            if (kontoIban.Length > 0)
            {
                // The account number is looked up per mandant and IBAN. If there is none, the next
                // number is one above the highest nKontoID in the whole table, across all
                // mandants. For example, stored IDs 1 and 3 give 4. The salden row written below
                // lets later rows with this IBAN find that number.
                var konto = new SqlCommand("use eazybusiness; select nKontoID from dbo.vopZASalden where kMandant = @kMandant and nKontoIban = @iban",
                                           connection, transaction);
                konto.Parameters.AddWithValue("@kMandant", kMandant);
                konto.Parameters.AddWithValue("@iban", kontoIban);
                var gefunden = konto.ExecuteScalar();
                if (gefunden == null || gefunden == DBNull.Value)
                {
                    var naechste = new SqlCommand("use eazybusiness; select isnull(max(nKontoID), 0) + 1 from dbo.vopZASalden", connection, transaction);
                    gefunden = naechste.ExecuteScalar();
                }
                kontoID = Convert.ToInt32(gefunden);
            }

            // The output clause returns the new kUmsatz, which links the salden row to this
            // transaction.
            var insert = new SqlCommand(@"
                use eazybusiness;

                insert into dbo.vopZAUmsatz
                    (kMandant, cIdentity, nKontoID, dImport, dBuchung, cVorname, cName, cVerwendungszweck, cIBAN, cBIC, fWert, nType)
                output
                    inserted.kUmsatz
                values
                    (@kMandant, @cIdentity, @nKontoID, @dImport, @dBuchung, @cVorname, @cName, @cVerwendungszweck, @cIBAN, @cBIC, @fWert, @nType)",
                connection, transaction);
            insert.Parameters.AddWithValue("@kMandant", kMandant);
            insert.Parameters.AddWithValue("@cIdentity", identity);
            insert.Parameters.AddWithValue("@nKontoID", kontoID);
            // The import time is the local time now; only the date part of the booking date is
            // stored.
            insert.Parameters.AddWithValue("@dImport", DateTime.Now);
            insert.Parameters.AddWithValue("@dBuchung", datum.Date);
            insert.Parameters.AddWithValue("@cVorname", vorname);
            insert.Parameters.AddWithValue("@cName", nachname);
            insert.Parameters.AddWithValue("@cVerwendungszweck", zweck);
            insert.Parameters.AddWithValue("@cIBAN", iban);
            insert.Parameters.AddWithValue("@cBIC", bic);
            insert.Parameters.AddWithValue("@fWert", betrag);
            insert.Parameters.AddWithValue("@nType", nType);
            var kUmsatz = Convert.ToInt32(insert.ExecuteScalar());

            // A salden row is written for every transaction that has an account IBAN, with its
            // balance or NULL.
            if (kontoIban.Length > 0)
            {
                var salden = new SqlCommand(@"
                    use eazybusiness;

                    insert into dbo.vopZASalden (kMandant, kUmsatz, nKontoID, nKontoIban, fSaldo)
                    values (@kMandant, @kUmsatz, @nKontoID, @nKontoIban, @fSaldo)",
                    connection, transaction);
                salden.Parameters.AddWithValue("@kMandant", kMandant);
                salden.Parameters.AddWithValue("@kUmsatz", kUmsatz);
                salden.Parameters.AddWithValue("@nKontoID", kontoID);
                salden.Parameters.AddWithValue("@nKontoIban", kontoIban);
                salden.Parameters.AddWithValue("@fSaldo", saldo.HasValue ? (object)saldo.Value : DBNull.Value);
                salden.ExecuteNonQuery();
            }

            return true;
        }

        private void btnAbbrechen_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Returns -1 when no header column matches any of the names.
        /// </summary>
        private static int Spalte(List<string> kopf, string[] namen)
        {
            for (var i = 0; i < kopf.Count; i++)
            {
                if (Array.IndexOf(namen, kopf[i].Trim().ToLowerInvariant()) >= 0)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// The fields of a line; a field in double quotes may hold semicolons and doubled quotes.
        /// </summary>
        private static List<string> Felder(string zeile)
        {
            // The line is read character by character, switching quote mode at each double quote.
            // For example, a;"b;c";"d""e" gives a, b;c and d"e. A quote inside an unquoted field
            // also opens quote mode, and the quote characters themselves are dropped.
            var felder = new List<string>();
            var feld = new StringBuilder();
            var inAnfuehrung = false;
            for (var i = 0; i < zeile.Length; i++)
            {
                var c = zeile[i];
                if (inAnfuehrung)
                {
                    if (c == '"' && i + 1 < zeile.Length && zeile[i + 1] == '"')
                    {
                        feld.Append('"');
                        i++;
                    }
                    else if (c == '"')
                        inAnfuehrung = false;
                    else
                        feld.Append(c);
                }
                else if (c == '"')
                    inAnfuehrung = true;
                else if (c == ';')
                {
                    felder.Add(feld.ToString());
                    feld.Clear();
                }
                else
                    feld.Append(c);
            }
            // The last field is added after the loop, so an empty line gives one empty field and a
            // line ending in ';' gives a trailing empty field.
            felder.Add(feld.ToString());
            return felder;
        }

        private static bool DatumLesen(string text, out DateTime datum)
        {
            // Only these patterns are accepted, after trimming surrounding whitespace. A value
            // that includes a time of day fails and refuses the file.
            return DateTime.TryParseExact(text.Trim(), new[] { "dd.MM.yyyy", "dd.MM.yy", "d.M.yyyy", "yyyy-MM-dd" },
                                          CultureInfo.InvariantCulture, DateTimeStyles.None, out datum);
        }

        /// <summary>
        /// "1.234,56", "-850,00" (German) or "119.00"; a currency sign is left out.
        /// </summary>
        private static bool BetragLesen(string text, out decimal betrag)
        {
            // Currency signs and all spaces are removed before parsing, so "-850,00 EUR" becomes
            // "-850,00".
            text = text.Replace("EUR", "").Replace("€", "").Replace(" ", "").Trim();
            // The culture is chosen by the comma alone: "119.00" is parsed with the invariant
            // culture as 119.00, while any text containing a comma uses the program's default
            // culture.
            var kultur = text.Contains(",") ? Common.Constants.DefaultCultureInfo : CultureInfo.InvariantCulture;
            return decimal.TryParse(text, NumberStyles.Number, kultur, out betrag) && text.Length > 0;
        }

        private static Encoding DateiKodierung(string datei)
        {
            // Banks write their CSV in UTF-8 or in Windows-1252; text that is no valid UTF-8 is
            // read as the latter.
            var bytes = File.ReadAllBytes(datei);
            try
            {
                // The strict decoder throws on bytes that are not valid UTF-8. Plain ASCII is
                // valid UTF-8, so it is read as UTF-8.
                new UTF8Encoding(false, true).GetString(bytes);
                return Encoding.UTF8;
            }
            catch (DecoderFallbackException)
            {
                return Encoding.GetEncoding(1252);
            }
        }
    }

    /// <summary>
    /// One transaction read from a CSV line.
    /// </summary>
    public class csvUmsatz
    {
        public DateTime Datum;
        public decimal Betrag;
        /// <summary>
        /// Null when the file has no balance column or the field is empty.
        /// </summary>
        public decimal? Saldo;
        public string Zweck;
        public string Name;
        /// <summary>
        /// Iban, Bic and Konto are "" when their column is missing.
        /// </summary>
        public string Iban;
        public string Bic;
        public string Konto;
        /// <summary>
        /// An MD5 hash of the raw line text plus its occurrence count, used to skip rows on a later
        /// import.
        /// </summary>
        public string Identity;
    }
}
