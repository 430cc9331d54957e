/*
 * Mutable field bag with no behaviour: other code fills and reads its string, numeric and DataRow
 * fields. Only ChartOfAccounts has an initializer, so the other strings start as null and the
 * numbers as zero.
 */
using System.Data;

namespace PriveRel {
    public class pdfRow {
        public string belegDatum;
        public string belegNr;
        public double belegValue;
        public string gutschriftNr;
        public double gutschriftvalue;
        public int kBestellung;
        public string konto;
        public string TurnoverId;
        public string kundenNr;
        public double mahnkosten;
        public string name;
        public string rechnungsJahr;
        public DataRow row;
        public DataRow rowMahnkosten;
        public DataRow rowUeberzahlung;
        public string ChartOfAccounts = "";
        public double skontovalue;
        public int typeBuchung;
        public double ueberzahlung;

        public double value;
    }
}
