using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PriveRel
{
    /// <summary>
    /// Manual assignment of an incoming transaction (ALFmain.Umsatzliste[lvIndex]): the orders it
    /// was paired with (ticked ones are booked), further open orders to add, and per order the
    /// amount on the invoice, discount, dunning fee, overpayment and rounding difference.
    /// </summary>
    public partial class alfDetail : Form
    {
        private readonly BankTransaction _umsatz;
        private readonly List<zuordnung> _zuordnungen = new List<zuordnung>();
        private zuordnung _aktuell;

        public alfDetail(int lvIndex)
        {
            InitializeComponent();
            _umsatz = ALFmain.Umsatzliste[lvIndex];

            lblDatumWert.Text = _umsatz.BuchungsDatum.ToShortDateString();
            lblNameWert.Text = _umsatz.Name;
            lblBetragWert.Text = betragText.anzeige(_umsatz.Betrag);
            lblIbanWert.Text = _umsatz.KTONUMMER;
            txtZweck.Text = _umsatz.Vzweck;

            foreach (var buchung in _umsatz.positivBuchung)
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
                item.SubItems.Add(betragText.anzeige(z.fWert));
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
                grpWerte.Text = "Auftrag " + _aktuell.bestellung.BestellNr;
                txtBetrag.Text = betragText.anzeige(_aktuell.fWert);
                txtSkonto.Text = betragText.anzeige(_aktuell.skonto);
                txtMahnkosten.Text = betragText.anzeige(_aktuell.mahnkosten);
                txtUeberzahlung.Text = betragText.anzeige(_aktuell.ueberzahlung);
                txtRundung.Text = betragText.anzeige(_aktuell.rundung);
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

            decimal betrag, skonto, mahnkosten, ueberzahlung, rundung;
            if (!betragText.lesen(txtBetrag.Text, out betrag) || !betragText.lesen(txtSkonto.Text, out skonto) ||
                !betragText.lesen(txtMahnkosten.Text, out mahnkosten) || !betragText.lesen(txtUeberzahlung.Text, out ueberzahlung) ||
                !betragText.lesen(txtRundung.Text, out rundung))
            {
                MessageBox.Show("Bitte nur Beträge eingeben, z. B. 12,50", "Zahlungsabgleich", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            _aktuell.fWert = betragText.intern(betrag);
            _aktuell.skonto = betragText.intern(skonto);
            _aktuell.mahnkosten = betragText.intern(mahnkosten);
            _aktuell.ueberzahlung = betragText.intern(ueberzahlung);
            _aktuell.rundung = betragText.intern(rundung);

            foreach (ListViewItem item in lvBestellungen.Items)
            {
                if (item.Tag == _aktuell)
                    item.SubItems[6].Text = betragText.anzeige(_aktuell.fWert);
            }
            SummeZeigen();
            return true;
        }

        private void txtWert_Leave(object sender, EventArgs e)
        {
            WerteSichern();
        }

        /// <summary>
        /// The sum of the ticked orders' payments (amount, dunning fee, overpayment) against the
        /// transaction amount.
        /// </summary>
        private void SummeZeigen()
        {
            decimal summe = 0;
            foreach (var z in _zuordnungen)
            {
                if (z.zugeordnet)
                    summe += betragText.wert(z.fWert) + betragText.wert(z.mahnkosten) + betragText.wert(z.ueberzahlung);
            }

            var rest = betragText.wert(_umsatz.Betrag) - summe;
            lblSumme.Text = "Zugeordnet " + betragText.anzeige(betragText.intern(summe)) + " von " + betragText.anzeige(_umsatz.Betrag) +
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
        /// Adds the chosen order, ticked, with what is left of the transaction up to its open
        /// amount.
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
                        vergeben += betragText.wert(z.fWert) + betragText.wert(z.mahnkosten) + betragText.wert(z.ueberzahlung);
                }

                var rest = Math.Max(0, betragText.wert(_umsatz.Betrag) - vergeben);
                var offen = betragText.wert(bestellung.Betragoffen);
                var neu = zuordnung.aus(new buchungsDaten { bestellung = bestellung, zugeordnet = true, fWertOrig = _umsatz.Betrag });
                neu.fWert = betragText.intern(offen > 0 && offen < rest ? offen : rest);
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
                    _umsatz.positivBuchung.Add(z.buchung);
            }

            _umsatz.verbucheUmsatz = _umsatz.positivBuchung.Exists(x => x.zugeordnet);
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
            public string fWert;
            public string skonto;
            public string mahnkosten;
            public string ueberzahlung;
            public string rundung;

            public static zuordnung aus(buchungsDaten buchung)
            {
                return new zuordnung
                {
                    buchung = buchung,
                    bestellung = buchung.bestellung,
                    zugeordnet = buchung.zugeordnet,
                    matchValue = buchung.MatchValue,
                    fWert = buchung.fWert,
                    skonto = buchung.skonto.fWert,
                    mahnkosten = buchung.mahnkosten.fWert,
                    ueberzahlung = buchung.ueberzahlung.fWert,
                    rundung = buchung.rundungsDifferenz.fWert
                };
            }

            public void schreiben()
            {
                buchung.zugeordnet = zugeordnet;
                buchung.fWert = fWert;
                buchung.skonto.fWert = skonto;
                buchung.mahnkosten.fWert = mahnkosten;
                buchung.ueberzahlung.fWert = ueberzahlung;
                buchung.rundungsDifferenz.fWert = rundung;
            }
        }
    }
}
