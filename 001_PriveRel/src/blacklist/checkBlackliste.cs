using System;
using System.Collections.Generic;

namespace PriveRel.blacklist
{
    /// <summary>
    /// Transactions the matching leaves out (by name, IBAN or purpose text) with the account and
    /// label they are put aside with, and the payment methods that are never booked automatically.
    /// Loaded with the settings (plug-in values "blacklist" and "blacklistZahlart").
    /// </summary>
    public static class checkBlackliste
    {
        public static List<blacklistEintrag> Eintraege = new List<blacklistEintrag>();
        public static List<int> Zahlarten = new List<int>();

        public static bool istInBlackliste(BankTransaction umsatz)
        {
            return blackListSKR(umsatz) != null;
        }

        public static bool istInBlacklisteZahlungsart(bestellungen bestellung)
        {
            return Zahlarten.Contains(bestellung.kZahlungsart);
        }

        /// <summary>
        /// The first entry that matches the transaction, null when none does.
        /// </summary>
        public static blacklistEintrag blackListSKR(BankTransaction umsatz)
        {
            foreach (var eintrag in Eintraege)
            {
                string text;
                switch (eintrag.feld)
                {
                    case "IBAN":
                        text = umsatz.KTONUMMER;
                        break;
                    case "Verwendungszweck":
                        text = umsatz.Vzweck;
                        break;
                    default:
                        text = umsatz.Name;
                        break;
                }

                if (!string.IsNullOrEmpty(eintrag.suchtext) && text != null &&
                    text.IndexOf(eintrag.suchtext, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    return eintrag;
                }
            }
            return null;
        }

        /// <summary>
        /// eintraege: one entry a line (field, search text, account, label separated by tabs);
        /// zahlarten: payment method keys separated by commas.
        /// </summary>
        public static void laden(string eintraege, string zahlarten)
        {
            Eintraege = new List<blacklistEintrag>();
            foreach (var zeile in eintraege.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var teile = zeile.TrimEnd('\r').Split('\t');
                if (teile.Length == 4)
                {
                    Eintraege.Add(new blacklistEintrag { feld = teile[0], suchtext = teile[1], cSKR = teile[2], bezeichnung = teile[3] });
                }
            }

            Zahlarten = new List<int>();
            foreach (var teil in zahlarten.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int kZahlungsart;
                if (int.TryParse(teil.Trim(), out kZahlungsart))
                {
                    Zahlarten.Add(kZahlungsart);
                }
            }
        }

        public static string eintraegeText()
        {
            var zeilen = new List<string>();
            foreach (var eintrag in Eintraege)
            {
                zeilen.Add(eintrag.feld + "\t" + eintrag.suchtext + "\t" + eintrag.cSKR + "\t" + eintrag.bezeichnung);
            }
            return string.Join("\n", zeilen);
        }
    }

    /// <summary>
    /// One blacklist entry: the field searched (Name, IBAN, Verwendungszweck), the text, and the
    /// account and label the transaction is put aside with.
    /// </summary>
    public class blacklistEintrag
    {
        public string feld;
        public string suchtext;
        public string cSKR;
        public string bezeichnung;
    }
}
