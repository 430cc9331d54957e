/*
 * Fills the alfDetailBasis form for an incoming transaction with five value boxes for each order.
 * Aus wraps an existing pairing in an eingang, and Neu builds one for an added order. Anzeigen and
 * Lesen copy the values between an eingang and the boxes. eingang.schreiben then puts them back
 * into its buchungsDaten. The transaction amount is used with its sign as it stands.
 */
namespace PriveRel
{
    /// <summary>
    /// Manual assignment of an incoming transaction (ALFmain.Umsatzliste[lvIndex]): per order the
    /// amount on the invoice, discount, dunning fee, overpayment and rounding difference.
    /// </summary>
    public partial class alfDetail : alfDetailBasis
    {
        public alfDetail(int lvIndex) : base(lvIndex, false)
        {
            InitializeComponent();
            // Fuellen runs after this class's InitializeComponent, so the value boxes already
            // exist by then.
            Fuellen();
        }

        protected override decimal UmsatzBetrag => betragText.wert(_umsatz.Betrag);

        protected override zuordnung Aus(buchungsDaten buchung)
        {
            return new eingang(buchung);
        }

        /// <summary>
        /// The new order gets what is left of the transaction up to its open amount.
        /// </summary>
        protected override zuordnung Neu(bestellungen bestellung, decimal rest)
        {
            var offen = betragText.wert(bestellung.Betragoffen);
            var neu = new eingang(new buchungsDaten { bestellung = bestellung, zugeordnet = true, fWertOrig = _umsatz.Betrag });
            // The new order gets the smaller of its open amount and the rest, or the rest when
            // nothing positive is open. Open 50 with rest 80 gives 50, open 120 gives 80, and open
            // 0 gives 80.
            neu.fWert = betragText.intern(offen > 0 && offen < rest ? offen : rest);
            return neu;
        }

        protected override void Anzeigen(zuordnung z)
        {
            var e = (eingang)z;
            txtBetrag.Text = betragText.anzeige(e.fWert);
            txtSkonto.Text = betragText.anzeige(e.skonto);
            txtMahnkosten.Text = betragText.anzeige(e.mahnkosten);
            txtUeberzahlung.Text = betragText.anzeige(e.ueberzahlung);
            txtRundung.Text = betragText.anzeige(e.rundung);
        }

        protected override bool Lesen(zuordnung z)
        {
            decimal betrag, skonto, mahnkosten, ueberzahlung, rundung;
            // Every box is parsed before anything is assigned, so one bad entry returns false and
            // leaves z untouched.
            if (!betragText.lesen(txtBetrag.Text, out betrag) || !betragText.lesen(txtSkonto.Text, out skonto) ||
                !betragText.lesen(txtMahnkosten.Text, out mahnkosten) || !betragText.lesen(txtUeberzahlung.Text, out ueberzahlung) ||
                !betragText.lesen(txtRundung.Text, out rundung))
                return false;

            var e = (eingang)z;
            e.fWert = betragText.intern(betrag);
            e.skonto = betragText.intern(skonto);
            e.mahnkosten = betragText.intern(mahnkosten);
            e.ueberzahlung = betragText.intern(ueberzahlung);
            e.rundung = betragText.intern(rundung);
            return true;
        }

        /// <summary>
        /// Holds the edited values as internal amount strings and touches the buchungsDaten only
        /// when schreiben runs.
        /// </summary>
        private class eingang : zuordnung
        {
            public string fWert;
            public string skonto;
            public string mahnkosten;
            public string ueberzahlung;
            public string rundung;

            public eingang(buchungsDaten buchung) : base(buchung)
            {
                fWert = buchung.fWert;
                skonto = buchung.skonto.fWert;
                mahnkosten = buchung.mahnkosten.fWert;
                ueberzahlung = buchung.ueberzahlung.fWert;
                rundung = buchung.rundungsDifferenz.fWert;
            }

            /// <summary>
            /// The payments: amount, dunning fee, overpayment.
            /// </summary>
            public override decimal summe()
            {
                // Discount and rounding are left out. Amount 95, dunning fee 5, overpayment 0 and
                // discount 2 give 100.
                return betragText.wert(fWert) + betragText.wert(mahnkosten) + betragText.wert(ueberzahlung);
            }

            public override string spalte()
            {
                // The column shows only the amount on the invoice, not the sum.
                return betragText.anzeige(fWert);
            }

            public override void schreiben()
            {
                // The base part is written first, then the five amounts.
                base.schreiben();
                buchung.fWert = fWert;
                buchung.skonto.fWert = skonto;
                buchung.mahnkosten.fWert = mahnkosten;
                buchung.ueberzahlung.fWert = ueberzahlung;
                buchung.rundungsDifferenz.fWert = rundung;
            }
        }
    }
}
