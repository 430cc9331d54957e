using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PriveRel
{
    /// <summary>
    /// Manual assignment of a transaction (ALFmain.Umsatzliste[lvIndex]), the part both directions
    /// share: the orders it was paired with (ticked ones are booked), further orders to add and the
    /// sum against the transaction. The amounts per order stand in grpWerte of the direction's
    /// dialog, alfDetail (incoming) or alfDetailAusgang (outgoing).
    /// </summary>
    public abstract partial class alfDetailBasis : Form
    {
        protected readonly BankTransaction _umsatz;
        private readonly List<buchungsDaten> _buchungen;
        private readonly List<zuordnung> _zuordnungen = new List<zuordnung>();
        private zuordnung _aktuell;

        protected alfDetailBasis(int lvIndex, bool ausgang)
        {
            InitializeComponent();
            _umsatz = ALFmain.Umsatzliste[lvIndex];
            _buchungen = ausgang ? _umsatz.negativBuchung : _umsatz.positivBuchung;

            lblDatumWert.Text = _umsatz.BuchungsDatum.ToShortDateString();
            lblNameWert.Text = _umsatz.Name;
            lblBetragWert.Text = betragText.anzeige(_umsatz.Betrag);
            lblIbanWert.Text = _umsatz.KTONUMMER;
            txtZweck.Text = _umsatz.Vzweck;
        }

        /// <summary>
        /// The amount the ticked orders are summed against.
        /// </summary>
        protected abstract decimal UmsatzBetrag { get; }

        /// <summary>
        /// The dialog's working copy of a pairing.
        /// </summary>
        protected abstract zuordnung Aus(buchungsDaten buchung);

        /// <summary>
        /// A new ticked pairing with an order the user added; rest is what is left of the transaction.
        /// </summary>
        protected abstract zuordnung Neu(bestellungen bestellung, decimal rest);

        /// <summary>
        /// Shows the pairing's amounts in grpWerte.
        /// </summary>
        protected abstract void Anzeigen(zuordnung z);

        /// <summary>
        /// Takes the amounts of grpWerte into the pairing; false when one is no amount.
        /// </summary>
        protected abstract bool Lesen(zuordnung z);

        /// <summary>
        /// Lists the transaction's pairings; the dialogs call it once their fields stand.
        /// </summary>
        protected void Fuellen()
        {
            foreach (var buchung in _buchungen)
            {
                _zuordnungen.Add(Aus(buchung));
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
                item.SubItems.Add(z.spalte());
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
                Anzeigen(_aktuell);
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

            if (!Lesen(_aktuell))
            {
                MessageBox.Show("Bitte nur Beträge eingeben, z. B. 12,50", "Zahlungsabgleich", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            foreach (ListViewItem item in lvBestellungen.Items)
            {
                if (item.Tag == _aktuell)
                    item.SubItems[6].Text = _aktuell.spalte();
            }
            SummeZeigen();
            return true;
        }

        protected void txtWert_Leave(object sender, EventArgs e)
        {
            WerteSichern();
        }

        /// <summary>
        /// What the ticked orders take of the transaction.
        /// </summary>
        private decimal Vergeben()
        {
            decimal summe = 0;
            foreach (var z in _zuordnungen)
            {
                if (z.zugeordnet)
                    summe += z.summe();
            }
            return summe;
        }

        private void SummeZeigen()
        {
            var summe = Vergeben();
            var rest = UmsatzBetrag - summe;
            lblSumme.Text = "Zugeordnet " + betragText.anzeige(betragText.intern(summe)) + " von " + betragText.anzeige(betragText.intern(UmsatzBetrag)) +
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
        /// Adds the chosen order, ticked, with what is left of the transaction.
        /// </summary>
        private void btnHinzufuegen_Click(object sender, EventArgs e)
        {
            if (!WerteSichern())
                return;

            foreach (ListViewItem item in lvSuche.SelectedItems)
            {
                var neu = Neu((bestellungen)item.Tag, Math.Max(0, UmsatzBetrag - Vergeben()));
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
                    _buchungen.Add(z.buchung);
            }

            _umsatz.verbucheUmsatz = _buchungen.Exists(x => x.zugeordnet);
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
        protected abstract class zuordnung
        {
            public buchungsDaten buchung;
            public bestellungen bestellung;
            public bool zugeordnet;
            public bool neu;
            public int matchValue;

            protected zuordnung(buchungsDaten buchung)
            {
                this.buchung = buchung;
                bestellung = buchung.bestellung;
                zugeordnet = buchung.zugeordnet;
                matchValue = buchung.MatchValue;
            }

            /// <summary>
            /// What this order takes of the transaction.
            /// </summary>
            public abstract decimal summe();

            /// <summary>
            /// The list's column "Zugeordnet".
            /// </summary>
            public abstract string spalte();

            public virtual void schreiben()
            {
                buchung.zugeordnet = zugeordnet;
            }
        }
    }
}
