/*
 * Fetches bank transactions and account balances from a web API as JSON, works out the balance
 * after each transaction, and stores the transactions through csvImport.UmsatzSpeichern inside one
 * SQL transaction. The dialog waits for the button, or, when created as automatic, fetches as soon
 * as it is shown and then closes itself. abrufen does the work and needs no form; Laden downloads
 * the text, Liste turns a JSON array into field dictionaries, and Feld and Zahl read single fields
 * as trimmed text or as a decimal. Fetch and parse errors happen before anything is written, while
 * an error during saving rolls back every row of the run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;
using System.Windows.Forms;

namespace PriveRel.import
{
    /// <summary>
    /// The online import: fetches the bank transactions from the bank-data API (setting
    /// bankApiUrl) into dbo.vopZAUmsatz (nType 3 incoming, 4 outgoing), each with its account and
    /// the balance after it in dbo.vopZASalden. Transactions fetched before are skipped.
    /// </summary>
    public partial class finAPIImport : Form
    {
        private readonly bool _automatisch;

        /// <summary>
        /// automatisch: fetch at once when shown and close when done.
        /// </summary>
        public finAPIImport(bool automatisch)
        {
            InitializeComponent();
            _automatisch = automatisch;
            // The date picker defaults to 30 days before today.
            dtpVon.Value = DateTime.Today.AddDays(-30);
            Shown += finAPIImport_Shown;
        }

        private void finAPIImport_Shown(object sender, EventArgs e)
        {
            if (_automatisch)
            {
                // Shown runs after the form is visible, so the status label updates during the
                // automatic fetch; the click handler catches every exception, so Close is reached
                // after success and after the warning box alike.
                btnAbrufen_Click(sender, e);
                Close();
            }
        }

        private void btnAbrufen_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // The button is re-enabled below after both outcomes, because the catch takes every
            // exception.
            btnAbrufen.Enabled = false;
            try
            {
                var neu = abrufen(dtpVon.Value.Date);
                lblStatus.Text = neu + " neue Umsätze abgerufen";
            }
            catch (Exception ex)
            {
                lblStatus.Text = "Abruf fehlgeschlagen";
                MessageBox.Show("Die Umsätze konnten nicht abgerufen werden.\n" + ex.Message, "Umsatzabruf",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            btnAbrufen.Enabled = true;
            Cursor.Current = Cursors.Default;
        }

        private void btnSchliessen_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Fetches the transactions booked since the date and imports the new ones for the current
        /// mandant in one SQL transaction; returns their number. Errors of the API or the
        /// database are thrown.
        /// </summary>
        public static int abrufen(DateTime since)
        {
            var basis = DebitConnectCore.ws.Adressen.BankApiUrl;

            // The date is sent in invariant yyyy-MM-dd form, whatever the user's culture.
            var umsaetze = Liste(Laden(basis + "/transactions?from=" + since.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)));
            var konten = Liste(Laden(basis + "/accounts"));

            // The API gives each account's current balance; going back through the fetched
            // transactions (newest first) gives the balance after each of them.
            var saldoNach = new Dictionary<Dictionary<string, object>, decimal>();
            foreach (var konto in konten)
            {
                var saldo = Zahl(konto, "balance");
                // Example: an account with balance 100 and, in list order, +30 then -20: -20 gets
                // 100 and saldo becomes 120, then +30 gets 120 and saldo becomes 90.
                for (var i = umsaetze.Count - 1; i >= 0; i--)
                {
                    // Both ids go through Feld, so a numeric id and a textual id compare as the
                    // same trimmed text.
                    if (Feld(umsaetze[i], "accountId") == Feld(konto, "id"))
                    {
                        saldoNach[umsaetze[i]] = saldo;
                        saldo -= Zahl(umsaetze[i], "amount");
                    }
                }
            }

            var neu = 0;
            using (var connection = new SqlConnection(pluginInfo.run.connectionString))
            {
                connection.Open();
                var transaction = connection.BeginTransaction();
                try
                {
                    foreach (var umsatz in umsaetze)
                    {
                        var betrag = Zahl(umsatz, "amount");
                        DateTime datum;
                        // An unreadable booking date throws, which undoes every row already saved
                        // in this run.
                        if (!DateTime.TryParseExact(Feld(umsatz, "bookingDate"), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out datum))
                        {
                            throw new FormatException("Umsatz " + Feld(umsatz, "id") + ": Buchungsdatum \"" + Feld(umsatz, "bookingDate") + "\" ungültig");
                        }

                        var name = Feld(umsatz, "counterpartName");
                        // The name is split at its last space, e.g. "A B C" gives first part "A B"
                        // and last part "C"; with no space, or only a leading one, the whole name
                        // becomes the last part.
                        var trennung = name.LastIndexOf(' ');
                        decimal saldo;
                        if (csvImport.UmsatzSpeichern(connection, transaction, Feld(umsatz, "id"), Feld(umsatz, "accountIban"), datum,
                                                      trennung > 0 ? name.Substring(0, trennung) : "",
                                                      trennung > 0 ? name.Substring(trennung + 1) : name,
                                                      Feld(umsatz, "purpose"), Feld(umsatz, "counterpartIban"), Feld(umsatz, "counterpartBic"),
                                                      betrag, betrag >= 0 ? 3 : 4,
                                                      saldoNach.TryGetValue(umsatz, out saldo) ? saldo : (decimal?)null))
                        {
                            // Only transactions that UmsatzSpeichern reports as stored are
                            // counted.
                            neu++;
                        }
                    }
                    transaction.Commit();
                }
                catch (Exception)
                {
                    transaction.Rollback();
                    // Rethrowing lets btnAbrufen_Click show the error text.
                    throw;
                }
            }

            return neu;
        }

        private static string Laden(string url)
        {
            using (var client = new WebClient())
            {
                // UTF-8 decoding keeps umlauts in names and purposes intact.
                client.Encoding = Encoding.UTF8;
                return client.DownloadString(url);
            }
        }

        private static List<Dictionary<string, object>> Liste(string json)
        {
            var liste = new List<Dictionary<string, object>>();
            var daten = new JavaScriptSerializer().DeserializeObject(json) as IEnumerable;
            if (daten == null)
            {
                // Only a JSON null, number or boolean fails here; a top-level object or string is
                // also enumerable and yields an empty list.
                throw new FormatException("Antwort der Bank-Schnittstelle ist keine Liste");
            }
            foreach (var eintrag in daten)
            {
                var felder = eintrag as Dictionary<string, object>;
                // Elements that are not JSON objects are skipped.
                if (felder != null)
                {
                    liste.Add(felder);
                }
            }
            return liste;
        }

        private static string Feld(Dictionary<string, object> felder, string name)
        {
            object wert;
            // A missing or null field gives "", never null, so callers can use string methods on
            // the result directly.
            return felder.TryGetValue(name, out wert) && wert != null ? Convert.ToString(wert, CultureInfo.InvariantCulture).Trim() : "";
        }

        private static decimal Zahl(Dictionary<string, object> felder, string name)
        {
            object wert;
            if (!felder.TryGetValue(name, out wert) || wert == null)
            {
                return 0;
            }
            // Text is parsed with a decimal point ("12.50"), JSON numbers are converted directly,
            // and a non-numeric string throws FormatException.
            return wert is string ? decimal.Parse((string)wert, CultureInfo.InvariantCulture) : Convert.ToDecimal(wert, CultureInfo.InvariantCulture);
        }
    }
}
