namespace PriveRel
{
    /// <summary>
    /// One pairing of a bank transaction with an order: the amount booked on the invoice and the
    /// further parts (discount, rounding, dunning fee, overpayment, chargeback, refund, advance, tax
    /// refund), each booked as its own payment.
    /// </summary>
    public class buchungsDaten
    {
        public bestellungen bestellung;
        public string fWert = "0.00";
        public string fWertOrig = "0.00";
        public int MatchValue;
        /// <summary>
        /// Assigned pairings are booked; the others are candidates.
        /// </summary>
        public bool zugeordnet;
        /// <summary>
        /// The outgoing transaction pays out the order's credit.
        /// </summary>
        public bool bGutschriftAuszahlung;
        public buchungSkonto skonto = new buchungSkonto();
        public buchungRundungsDifferenz rundungsDifferenz = new buchungRundungsDifferenz();
        public buchungBankruecklastkosten bankruecklastkosten = new buchungBankruecklastkosten();
        public buchungsTeil erstattung = new buchungsTeil((int)ALFmain.BuchungsArt.Erstattung);
        public buchungsTeil steuererstattung = new buchungsTeil((int)ALFmain.BuchungsArt.Steuererstattung);
        public buchungsTeil vorschussBuchung = new buchungsTeil((int)ALFmain.BuchungsArt.Vorschuss);
        public buchungsTeil mahnkosten = new buchungsTeil((int)ALFmain.BuchungsArt.Mahnkosten);
        public buchungsTeil ueberzahlung = new buchungsTeil((int)ALFmain.BuchungsArt.Ueberzahlung);
    }

    /// <summary>
    /// One part of a pairing: its amount ("0.00" when none) and the type written to the logs,
    /// which also picks its account.
    /// </summary>
    public class buchungsTeil
    {
        public string fWert = "0.00";
        public int nTypeBuchung;

        public buchungsTeil(int nTypeBuchung)
        {
            this.nTypeBuchung = nTypeBuchung;
        }
    }

    /// <summary>
    /// The discount part; maxSkonto is the most the order's payment terms allow.
    /// </summary>
    public class buchungSkonto : buchungsTeil
    {
        public double maxSkonto;

        public buchungSkonto() : base((int)ALFmain.BuchungsArt.Skonto)
        {
        }
    }

    /// <summary>
    /// The rounding-difference part.
    /// </summary>
    public class buchungRundungsDifferenz : buchungsTeil
    {
        public buchungRundungsDifferenz() : base((int)ALFmain.BuchungsArt.Rundungsdifferenz)
        {
        }
    }

    /// <summary>
    /// The chargeback costs of a returned debit; ausbuchung is the order amount written off.
    /// </summary>
    public class buchungBankruecklastkosten : buchungsTeil
    {
        public buchungsTeil ausbuchung = new buchungsTeil((int)ALFmain.BuchungsArt.Ausbuchung);

        public buchungBankruecklastkosten() : base((int)ALFmain.BuchungsArt.Bankruecklastkosten)
        {
        }
    }
}
