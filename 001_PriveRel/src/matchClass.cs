using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace PriveRel
{
    /// <summary>
    /// The matching's comparisons of a transaction's name and purpose with an order's data: whole
    /// word ("exact") or contained text, numbers also with their separators left out, the amount
    /// against the open amount and against sums of the order's lines, PayPal transaction ids and
    /// eBay item numbers.
    /// </summary>
    public static class matchClass
    {
        /// <summary>
        /// Points for a name (or company, mail) in text: exact when it stands there as a whole
        /// word, contains when it is part of a word. Values shorter than minLen score nothing.
        /// </summary>
        public static int getMatchPerson(string text, string value, int exact, int contains, int minLen, bool ignoreCase)
        {
            if (string.IsNullOrWhiteSpace(text) || string.IsNullOrWhiteSpace(value))
                return 0;

            value = value.Trim();
            if (value.Length < minLen)
                return 0;

            if (ignoreCase)
            {
                text = text.ToUpperInvariant();
                value = value.ToUpperInvariant();
            }

            if (Regex.IsMatch(text, @"(^|[^\p{L}\p{N}])" + Regex.Escape(value) + @"($|[^\p{L}\p{N}])"))
                return exact;

            return text.Contains(value) ? contains : 0;
        }

        /// <summary>
        /// Points for a number (customer, order, invoice, external order number) in text: exact
        /// when it stands there on its own, contains when it is found with separators (space, "-",
        /// "/", ".") left out on both sides, e.g. "R1002" for "R-1002". Values shorter than three
        /// characters (len) score nothing. label names the kind for the run's summary.
        /// </summary>
        public static int getMatch(string text, string value, int exact, int contains, string label, int len, bool ignoreCase)
        {
            if (string.IsNullOrWhiteSpace(text) || string.IsNullOrWhiteSpace(value) || len < 3)
                return 0;

            value = value.Trim();
            if (ignoreCase)
            {
                text = text.ToUpperInvariant();
                value = value.ToUpperInvariant();
            }

            var punkte = 0;
            if (Regex.IsMatch(text, @"(^|[^\p{L}\p{N}])" + Regex.Escape(value) + @"($|[^\p{L}\p{N}])"))
            {
                punkte = exact;
            }
            else
            {
                var wert = OhneTrenner(value);
                if (wert.Length >= 3 && OhneTrenner(text).Contains(wert))
                    punkte = contains;
            }

            if (punkte > 0)
                ALFmain.Performancelog.treffer(label);

            return punkte;
        }

        /// <summary>
        /// Points for the amount: full when it is the open amount, the order total or the open
        /// amount less the order's discount; partial when, besides other evidence (currentScore
        /// above 0), it is the sum of some of the order's lines (teilbetraege). With nurMitTreffer
        /// the full points also need other evidence. Outgoing amounts count without their sign.
        /// </summary>
        public static betragResult getMatchTeilbetrag(string betrag, string offen, bestellungen bestellung, int gesamt, int teil,
                                                     int currentScore, bool teilbetraege, bool nurMitTreffer)
        {
            var result = new betragResult();
            decimal umsatzBetrag, offenBetrag, gesamtBetrag;
            if (!decimal.TryParse(betrag, NumberStyles.Number, CultureInfo.InvariantCulture, out umsatzBetrag) ||
                !decimal.TryParse(offen, NumberStyles.Number, CultureInfo.InvariantCulture, out offenBetrag))
                return result;

            umsatzBetrag = Math.Abs(umsatzBetrag);
            if (umsatzBetrag == 0)
                return result;

            if (!decimal.TryParse(bestellung.Betrag, NumberStyles.Number, CultureInfo.InvariantCulture, out gesamtBetrag))
                gesamtBetrag = -1;

            var mitSkonto = Math.Round(offenBetrag - (decimal)bestellung.BetragSkonto, 2);
            if (umsatzBetrag == offenBetrag || umsatzBetrag == gesamtBetrag || (bestellung.BetragSkonto > 0 && umsatzBetrag == mitSkonto))
            {
                if (!nurMitTreffer || currentScore > 0)
                {
                    result.punkte = gesamt;
                    ALFmain.Performancelog.treffer("Betrag");
                }
                return result;
            }

            if (teilbetraege && currentScore > 0 && bestellung.einzelArtikel != null && bestellung.einzelArtikel.Count > 0)
            {
                var positionen = new List<decimal>();
                foreach (var artikel in bestellung.einzelArtikel)
                {
                    decimal wert;
                    if (decimal.TryParse(artikel.cBetrag, NumberStyles.Number, CultureInfo.InvariantCulture, out wert))
                        positionen.Add(wert);
                }

                if (IstTeilsumme(positionen, umsatzBetrag))
                {
                    result.punkte = teil;
                    ALFmain.Performancelog.treffer("Teilbetrag");
                }
            }

            return result;
        }

        /// <summary>
        /// Points when a word of text at least len characters long (a PayPal transaction id) is
        /// part of value (the order's external transaction id or its note).
        /// </summary>
        public static matchResult getMatchPayPalTransactionID(string text, string value, int punkte, int len, bool ignoreCase)
        {
            var result = new matchResult();
            if (string.IsNullOrWhiteSpace(text) || string.IsNullOrWhiteSpace(value))
                return result;

            var vergleich = ignoreCase ? value.ToUpperInvariant() : value;
            foreach (var wort in text.Split(new[] { ' ', ',', ';', ':', '/', '(', ')' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var kandidat = wort.Trim('.');
                if (kandidat.Length < len)
                    continue;

                if (vergleich.Contains(ignoreCase ? kandidat.ToUpperInvariant() : kandidat))
                {
                    result.returnPunkte = punkte;
                    result.TransactionID = kandidat;
                    ALFmain.Performancelog.treffer("PayPal");
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Points when a number of exactly len digits in text (an eBay item number) appears in the
        /// order's external number, its note or one of its lines.
        /// </summary>
        public static matchResult getMatchEbayArtikel(string text, bestellungen bestellung, int punkte, int len, bool ignoreCase)
        {
            var result = new matchResult();
            if (string.IsNullOrWhiteSpace(text))
                return result;

            var orte = new List<string> { bestellung.extBestellNr, bestellung.cBestellHinweisText };
            if (bestellung.einzelArtikel != null)
            {
                foreach (var artikel in bestellung.einzelArtikel)
                    orte.Add(artikel.cName);
            }

            foreach (Match nummer in Regex.Matches(text, @"(?<!\d)\d{" + len + @"}(?!\d)"))
            {
                foreach (var ort in orte)
                {
                    if (!string.IsNullOrEmpty(ort) && ort.Contains(nummer.Value))
                    {
                        result.returnPunkte = punkte;
                        result.TransactionID = nummer.Value;
                        ALFmain.Performancelog.treffer("eBay");
                        return result;
                    }
                }
            }
            return result;
        }

        private static string OhneTrenner(string text)
        {
            var sb = new StringBuilder();
            foreach (var c in text)
            {
                if (char.IsLetterOrDigit(c))
                    sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Whether some of the amounts (at least one, not necessarily all) add up to betrag.
        /// Checks at most the first 16 lines.
        /// </summary>
        private static bool IstTeilsumme(List<decimal> positionen, decimal betrag)
        {
            var anzahl = Math.Min(positionen.Count, 16);
            for (var maske = 1; maske < (1 << anzahl); maske++)
            {
                decimal summe = 0;
                for (var i = 0; i < anzahl; i++)
                {
                    if ((maske & (1 << i)) != 0)
                        summe += positionen[i];
                }
                if (summe == betrag)
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// A hit of the PayPal or eBay comparison: its points and the id found.
    /// </summary>
    public class matchResult
    {
        public int returnPunkte;
        public string TransactionID;
    }

    /// <summary>
    /// The amount comparison's points.
    /// </summary>
    public class betragResult
    {
        public int punkte;
    }
}
