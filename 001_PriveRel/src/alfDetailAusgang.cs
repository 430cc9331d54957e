using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PriveRel
{
    /// <summary>
    /// Manual assignment of an outgoing transaction (ALFmain.Umsatzliste[lvIndex]): the orders it
    /// was paired with (ticked ones are booked), further orders to add, and per order the refund,
    /// the returned debit written off with its bank costs, or the payout of the order's credit.
    /// </summary>
    public partial class alfDetailAusgang : Form
    {
        private readonly BankTransaction _umsatz;
        private readonly List<zuordnung> _zuordnungen = new List<zuordnung>();
        private zuordnung _aktuell;

        public alfDetailAusgang(int lvIndex)
        {
            InitializeComponent();
            _umsatz = ALFmain.Umsatzliste[lvIndex];

            lblDatumWert.Text = _umsatz.BuchungsDatum.ToShortDateString();
            lblNameWert.Text = _umsatz.Name;
            lblBetragWert.Text = betragText.anzeige(_umsatz.Betrag);
            lblIbanWert.Text = _umsatz.KTONUMMER;
            txtZweck.Text = _umsatz.Vzweck;

            foreach (var buchung in _umsatz.negativBuchung)
            {
                _zuordnungen.Add(zuordnung.aus(buchung));
            }
            ListeFuellen();
        }

        private void ListeFuellen()
        {
            lvBestellungen.ItemChecked -= lvBestellungen_ItemChecked;
            lvBestellungen.Items.Clear();
            foreach (var z in _zuordnungen)
            {
                var item = new ListViewItem(z.bestellung.BestellNr);
                item.SubItems.Add(z.bestellung.cRechnungsNr);
                item.SubItems.Add((z.bestellung.cVorname + " " + z.bestellung.cNachname).Trim());
                item.SubItems.Add(betragText.anzeige(z.bestellung.Betrag));
                item.SubItems.Add(betragText.anzeige(z.bestellung.Betragoffen));
                item.SubItems.Add(z.matchValue.ToString());
                item.SubItems.Add(betragText.anzeige(betragText.intern(z.summe())));
                item.Checked = z.zugeordnet;
                item.Tag = z;
                lvBestellungen.Items.Add(item);
            }
            lvBestellungen.ItemChecked += lvBestellungen_ItemChecked;
            SummeZeigen();
        }

        private void lvBestellungen_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            ((zuordnung)e.Item.Tag).zugeordnet = e.Item.Checked;
            SummeZeigen();
        }

        private void lvBestellungen_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!WerteSichern())
                return;

            _aktuell = lvBestellungen.SelectedItems.Count == 1 ? (zuordnung)lvBestellungen.SelectedItems[0].Tag : null;
            grpWerte.Enabled = _aktuell != null;
            if (_aktuell != null)
            {
                grpWerte.Text = "Auftrag " + _aktuell.bestellung.BestellNr + (_aktuell.bestellung.fGutschrift > 0
                    ? ", Gutschrift " + betragText.anzeige(betragText.intern((decimal)_aktuell.bestellung.fGutschrift)) : "");
                txtErstattung.Text = betragText.anzeige(_aktuell.erstattung);
                txtAusbuchung.Text = betragText.anzeige(_aktuell.ausbuchung);
                txtKosten.Text = betragText.anzeige(_aktuell.kosten);
                chkGutschrift.Checked = _aktuell.gutschriftAuszahlung;
            }
        }

        /// <summary>
        /// Takes the typed amounts into the order shown; false (with a message) when one is no
        /// amount.
        /// </summary>
        private bool WerteSichern()
        {
            if (_aktuell == null)
                return true;

            decimal erstattung, ausbuchung, kosten;
            if (!betragText.lesen(txtErstattung.Text, out erstattung) || !betragText.lesen(txtAusbuchung.Text, out ausbuchung) ||
                !betragText.lesen(txtKosten.Text, out kosten))
            {
                MessageBox.Show("Bitte nur Beträge eingeben, z. B. 12,50", "Zahlungsabgleich", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            _aktuell.erstattung = betragText.intern(erstattung);
            _aktuell.ausbuchung = betragText.intern(ausbuchung);
            _aktuell.kosten = betragText.intern(kosten);
            _aktuell.gutschriftAuszahlung = chkGutschrift.Checked;

            foreach (ListViewItem item in lvBestellungen.Items)
            {
                if (item.Tag == _aktuell)
                    item.SubItems[6].Text = betragText.anzeige(betragText.intern(_aktuell.summe()));
            }
            SummeZeigen();
            return true;
        }

        private void txtWert_Leave(object sender, EventArgs e)
        {
            WerteSichern();
        }

        /// <summary>
        /// The sum of the ticked orders' parts (refund, write-off, costs, credit paid out) against
        /// the transaction amount without its sign.
        /// </summary>
        private void SummeZeigen()
        {
            decimal summe = 0;
            foreach (var z in _zuordnungen)
            {
                if (z.zugeordnet)
                    summe += z.summe();
            }

            var rest = (decimal)_umsatz.negativ_PositivBetrag - summe;
            lblSumme.Text = "Zugeordnet " + betragText.anzeige(betragText.intern(summe)) + " von " + betragText.anzeige(betragText.intern((decimal)_umsatz.negativ_PositivBetrag)) +
                            (rest != 0 ? ", Differenz " + betragText.anzeige(betragText.intern(rest)) : "");
        }

        /// <summary>
        /// Lists the open orders whose number, invoice number, customer number or name contain the
        /// search text.
        /// </summary>
        private void btnSuchen_Click(object sender, EventArgs e)
        {
            lvSuche.Items.Clear();
            var suche = txtSuche.Text.Trim().ToUpperInvariant();
            if (suche.Length == 0 || ALFmain.Compare.bestellung == null)
                return;

            foreach (var bestellung in ALFmain.Compare.bestellung)
            {
                var text = (bestellung.BestellNr + " " + bestellung.cRechnungsNr + " " + bestellung.KundenNr + " " + bestellung.cVorname + " " +
                            bestellung.cNachname + " " + bestellung.Firma + " " + bestellung.extBestellNr).ToUpperInvariant();
                if (!text.Contains(suche) || _zuordnungen.Exists(x => x.bestellung.kBestellung == bestellung.kBestellung))
                    continue;

                var item = new ListViewItem(bestellung.BestellNr);
                item.SubItems.Add(bestellung.cRechnungsNr);
                item.SubItems.Add((bestellung.cVorname + " " + bestellung.cNachname).Trim());
                item.SubItems.Add(betragText.anzeige(bestellung.Betragoffen));
                item.Tag = bestellung;
                lvSuche.Items.Add(item);
            }
        }

        /// <summary>
        /// Adds the chosen order, ticked, with what is left of the transaction as refund.
        /// </summary>
        private void btnHinzufuegen_Click(object sender, EventArgs e)
        {
            if (!WerteSichern())
                return;

            foreach (ListViewItem item in lvSuche.SelectedItems)
            {
                var bestellung = (bestellungen)item.Tag;
                decimal vergeben = 0;
                foreach (var z in _zuordnungen)
                {
                    if (z.zugeordnet)
                        vergeben += z.summe();
                }

                var neu = zuordnung.aus(new buchungsDaten { bestellung = bestellung, zugeordnet = true, fWert = _umsatz.Betrag, fWertOrig = _umsatz.Betrag });
                neu.erstattung = betragText.intern(Math.Max(0, (decimal)_umsatz.negativ_PositivBetrag - vergeben));
                neu.neu = true;
                _zuordnungen.Add(neu);
            }

            _aktuell = null;
            lvSuche.Items.Clear();
            ListeFuellen();
        }

        /// <summary>
        /// Writes the assignment back to the transaction; it is booked when an order is ticked.
        /// </summary>
        private void btnSpeichern_Click(object sender, EventArgs e)
        {
            if (!WerteSichern())
                return;

            foreach (var z in _zuordnungen)
            {
                z.schreiben();
                if (z.neu)
                    _umsatz.negativBuchung.Add(z.buchung);
            }

            _umsatz.verbucheUmsatz = _umsatz.negativBuchung.Exists(x => x.zugeordnet);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnAbbrechen_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The dialog's working copy of one pairing; written back only on save.
        /// </summary>
        private class zuordnung
        {
            public buchungsDaten buchung;
            public bestellungen bestellung;
            public bool zugeordnet;
            public bool neu;
            public int matchValue;
            public string erstattung;
            public string ausbuchung;
            public string kosten;
            public bool gutschriftAuszahlung;

            public static zuordnung aus(buchungsDaten buchung)
            {
                return new zuordnung
                {
                    buchung = buchung,
                    bestellung = buchung.bestellung,
                    zugeordnet = buchung.zugeordnet,
                    matchValue = buchung.MatchValue,
                    erstattung = buchung.erstattung.fWert,
                    ausbuchung = buchung.bankruecklastkosten.ausbuchung.fWert,
                    kosten = buchung.bankruecklastkosten.fWert,
                    gutschriftAuszahlung = buchung.bGutschriftAuszahlung
                };
            }

            /// <summary>
            /// What this order takes of the transaction.
            /// </summary>
            public decimal summe()
            {
                return betragText.wert(erstattung) + betragText.wert(ausbuchung) + betragText.wert(kosten) +
                       (gutschriftAuszahlung ? (decimal)bestellung.fGutschrift : 0);
            }

            public void schreiben()
            {
                buchung.zugeordnet = zugeordnet;
                buchung.erstattung.fWert = erstattung;
                buchung.bankruecklastkosten.ausbuchung.fWert = ausbuchung;
                buchung.bankruecklastkosten.fWert = kosten;
                buchung.bGutschriftAuszahlung = gutschriftAuszahlung;
            }
        }
    }
}
