using System.Globalization;

namespace PriveRel
{
    /// <summary>
    /// The matching keeps amounts as text with a dot and two decimals ("53.50"); the dialogs read
    /// what the user types ("53,50" or "53.50") and show it in German.
    /// </summary>
    public static class betragText
    {
        public static bool lesen(string text, out decimal betrag)
        {
            text = (text ?? "").Trim().Replace(" ", "");
            if (text.Contains(","))
            {
                return decimal.TryParse(text, NumberStyles.Number, Common.Constants.DefaultCultureInfo, out betrag);
            }
            return decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out betrag);
        }

        public static decimal wert(string text)
        {
            decimal betrag;
            return lesen(text, out betrag) ? betrag : 0;
        }

        /// <summary>
        /// The matching's form: "53.50".
        /// </summary>
        public static string intern(decimal betrag)
        {
            return betrag.ToString("F2", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The German form for the screen: "1.234,50".
        /// </summary>
        public static string anzeige(string text)
        {
            return wert(text).ToString("N2", Common.Constants.DefaultCultureInfo);
        }
    }
}
