/*
 * Fills the alfDetailBasis form for an outgoing transaction with refund, written-off returned
 * debit, bank costs and a tick for paying out the order's credit. Aus wraps an existing pairing in
 * an ausgang, and Neu builds one for an added order. Anzeigen and Lesen move values between the
 * ausgang and the controls. ausgang.schreiben writes them into the buchungsDaten, with the
 * write-off and the costs both going under bankruecklastkosten. UmsatzBetrag is
 * negativ_PositivBetrag cast to decimal.
 */
namespace PriveRel
{
    /// <summary>
    /// Manual assignment of an outgoing transaction (ALFmain.Umsatzliste[lvIndex]): per order the
    /// refund, the returned debit written off with its bank costs, or the payout of the order's
    /// credit, against the transaction amount without its sign.
    /// </summary>
    public partial class alfDetailAusgang : alfDetailBasis
    {
        public alfDetailAusgang(int lvIndex) : base(lvIndex, true)
        {
            InitializeComponent();
            Fuellen();
        }

        protected override decimal UmsatzBetrag => (decimal)_umsatz.negativ_PositivBetrag;

        protected override zuordnung Aus(buchungsDaten buchung)
        {
            return new ausgang(buchung);
        }

        /// <summary>
        /// The new order gets what is left of the transaction as refund.
        /// </summary>
        protected override zuordnung Neu(bestellungen bestellung, decimal rest)
        {
            // fWert carries the whole transaction amount. Unlike an incoming order, the refund is
            // not capped at an open amount.
            var neu = new ausgang(new buchungsDaten { bestellung = bestellung, zugeordnet = true, fWert = _umsatz.Betrag, fWertOrig = _umsatz.Betrag });
            neu.erstattung = betragText.intern(rest);
            return neu;
        }

        protected override void Anzeigen(zuordnung z)
        {
            var a = (ausgang)z;
            // When the order has a credit, it is added to the group heading so the user sees what
            // ticking the box pays out.
            if (a.bestellung.fGutschrift > 0)
                grpWerte.Text += ", Gutschrift " + betragText.anzeige(betragText.intern((decimal)a.bestellung.fGutschrift));
            txtErstattung.Text = betragText.anzeige(a.erstattung);
            txtAusbuchung.Text = betragText.anzeige(a.ausbuchung);
            txtKosten.Text = betragText.anzeige(a.kosten);
            chkGutschrift.Checked = a.gutschriftAuszahlung;
        }

        protected override bool Lesen(zuordnung z)
        {
            decimal erstattung, ausbuchung, kosten;
            // All three boxes must parse before anything is assigned; the tick box needs no
            // parsing.
            if (!betragText.lesen(txtErstattung.Text, out erstattung) || !betragText.lesen(txtAusbuchung.Text, out ausbuchung) ||
                !betragText.lesen(txtKosten.Text, out kosten))
                return false;

            var a = (ausgang)z;
            a.erstattung = betragText.intern(erstattung);
            a.ausbuchung = betragText.intern(ausbuchung);
            a.kosten = betragText.intern(kosten);
            a.gutschriftAuszahlung = chkGutschrift.Checked;
            return true;
        }

        /// <summary>
        /// Holds the edited values and writes them into the buchungsDaten only in schreiben.
        /// </summary>
        private class ausgang : zuordnung
        {
            public string erstattung;
            public string ausbuchung;
            public string kosten;
            public bool gutschriftAuszahlung;

            public ausgang(buchungsDaten buchung) : base(buchung)
            {
                erstattung = buchung.erstattung.fWert;
                ausbuchung = buchung.bankruecklastkosten.ausbuchung.fWert;
                kosten = buchung.bankruecklastkosten.fWert;
                gutschriftAuszahlung = buchung.bGutschriftAuszahlung;
            }

            /// <summary>
            /// The parts: refund, write-off, costs, credit paid out.
            /// </summary>
            public override decimal summe()
            {
                // The credit counts only while the payout is ticked. Refund 30, write-off 20,
                // costs 3.50 and a ticked credit of 10 give 63.50.
                return betragText.wert(erstattung) + betragText.wert(ausbuchung) + betragText.wert(kosten) +
                       (gutschriftAuszahlung ? (decimal)bestellung.fGutschrift : 0);
            }

            public override string spalte()
            {
                // Unlike an incoming order, the column shows the full sum of the parts.
                return betragText.anzeige(betragText.intern(summe()));
            }

            public override void schreiben()
            {
                // The base part is written first, then the refund, the write-off, the costs and
                // the payout flag.
                base.schreiben();
                buchung.erstattung.fWert = erstattung;
                buchung.bankruecklastkosten.ausbuchung.fWert = ausbuchung;
                buchung.bankruecklastkosten.fWert = kosten;
                buchung.bGutschriftAuszahlung = gutschriftAuszahlung;
            }
        }
    }
}
