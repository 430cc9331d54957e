/*
 * Holds the matching's score weights and thresholds as process-wide static fields that start at
 * the defaults below. alle copies the current values out under their field names, and laden writes
 * stored strings back under the same names. A dictionary from alle, turned into strings, therefore
 * loads back unchanged. Any new weight needs a field, an entry in alle and a line in laden, or it
 * will not be shown or restored.
 */
using System.Collections.Generic;

namespace PriveRel.punkte
{
    /// <summary>
    /// The matching's score weights and its two thresholds (eindeutig: booked automatically,
    /// aehnlich: offered as candidate). Kept as plug-in values under the field names; the values
    /// here are the defaults.
    /// </summary>
    public static class values
    {
        /// <summary>
        /// Nothing here keeps aehnlich below eindeutig or any value non-negative; laden takes any
        /// int it can parse, so a stored "-5" becomes -5.
        /// </summary>
        public static int eindeutig = 100;
        public static int aehnlich = 40;
        public static int NameExact = 20;
        public static int NameContains = 10;
        public static int VorNameExact = 10;
        public static int VorNameContains = 5;
        public static int FirmaExact = 20;
        public static int FirmaContain = 10;
        public static int KundenNummerExact = 40;
        public static int KundenNummerContains = 20;
        public static int BestellNummerExact = 60;
        public static int BestellNummerContains = 30;
        public static int RechnungsNummerExact = 60;
        public static int RechnungsNummerContains = 30;
        public static int extBestellNummerExact = 50;
        public static int extBestellNummerContains = 25;
        public static int GesamtBetrag = 30;
        public static int TeilBetrag = 15;
        public static int payPalTransActionFound = 80;
        public static int kombiauftragperson = 10;
        public static int kombiauftragbetrag = 20;
        public static int extraPunkteNameundBetrag = 20;

        /// <summary>
        /// Names and current values of all weights, in the order the settings dialog shows them.
        /// </summary>
        public static Dictionary<string, int> alle()
        {
            // Builds a new dictionary on every call and copies the int values into it, so editing
            // the result leaves the fields unchanged until laden is called.
            return new Dictionary<string, int>
            {
                { "eindeutig", eindeutig },
                { "aehnlich", aehnlich },
                { "NameExact", NameExact },
                { "NameContains", NameContains },
                { "VorNameExact", VorNameExact },
                { "VorNameContains", VorNameContains },
                { "FirmaExact", FirmaExact },
                { "FirmaContain", FirmaContain },
                { "KundenNummerExact", KundenNummerExact },
                { "KundenNummerContains", KundenNummerContains },
                { "BestellNummerExact", BestellNummerExact },
                { "BestellNummerContains", BestellNummerContains },
                { "RechnungsNummerExact", RechnungsNummerExact },
                { "RechnungsNummerContains", RechnungsNummerContains },
                { "extBestellNummerExact", extBestellNummerExact },
                { "extBestellNummerContains", extBestellNummerContains },
                { "GesamtBetrag", GesamtBetrag },
                { "TeilBetrag", TeilBetrag },
                { "payPalTransActionFound", payPalTransActionFound },
                { "kombiauftragperson", kombiauftragperson },
                { "kombiauftragbetrag", kombiauftragbetrag },
                { "extraPunkteNameundBetrag", extraPunkteNameundBetrag }
            };
        }

        /// <summary>
        /// Takes the stored weights; a missing or non-numeric value keeps the current one.
        /// </summary>
        public static void laden(Dictionary<string, string> gespeichert)
        {
            // Returns the stored value when the key exists and parses as an int, otherwise the
            // caller's current value. Checking ContainsKey first keeps a missing name from
            // throwing KeyNotFoundException. If gespeichert itself is null, the first call throws.
            int Wert(string name, int aktuell)
            {
                int wert;
                // int.TryParse accepts a sign and surrounding spaces (" 25" gives 25) but rejects
                // "", "12.5", "abc" and anything outside the int range such as "3000000000". Each
                // of those keeps the current value.
                return gespeichert.ContainsKey(name) && int.TryParse(gespeichert[name], out wert) ? wert : aktuell;
            }

            // Each field passes its own current value as the fallback, so a partial dictionary
            // changes only the names it holds. For example, {"aehnlich": "50"} sets aehnlich to 50
            // and leaves eindeutig at 100.
            eindeutig = Wert("eindeutig", eindeutig);
            aehnlich = Wert("aehnlich", aehnlich);
            NameExact = Wert("NameExact", NameExact);
            NameContains = Wert("NameContains", NameContains);
            VorNameExact = Wert("VorNameExact", VorNameExact);
            VorNameContains = Wert("VorNameContains", VorNameContains);
            FirmaExact = Wert("FirmaExact", FirmaExact);
            FirmaContain = Wert("FirmaContain", FirmaContain);
            KundenNummerExact = Wert("KundenNummerExact", KundenNummerExact);
            KundenNummerContains = Wert("KundenNummerContains", KundenNummerContains);
            BestellNummerExact = Wert("BestellNummerExact", BestellNummerExact);
            BestellNummerContains = Wert("BestellNummerContains", BestellNummerContains);
            RechnungsNummerExact = Wert("RechnungsNummerExact", RechnungsNummerExact);
            RechnungsNummerContains = Wert("RechnungsNummerContains", RechnungsNummerContains);
            extBestellNummerExact = Wert("extBestellNummerExact", extBestellNummerExact);
            extBestellNummerContains = Wert("extBestellNummerContains", extBestellNummerContains);
            GesamtBetrag = Wert("GesamtBetrag", GesamtBetrag);
            TeilBetrag = Wert("TeilBetrag", TeilBetrag);
            payPalTransActionFound = Wert("payPalTransActionFound", payPalTransActionFound);
            kombiauftragperson = Wert("kombiauftragperson", kombiauftragperson);
            kombiauftragbetrag = Wert("kombiauftragbetrag", kombiauftragbetrag);
            extraPunkteNameundBetrag = Wert("extraPunkteNameundBetrag", extraPunkteNameundBetrag);
        }
    }
}
