/*
 * Lets the user match a payout from the collection service against that service's unbooked
 * receipts. The constructor shows the transaction taken from ALFmain.Umsatzliste and calls
 * BelegeLaden. BelegeLaden reads the receipts from dbo.vopRechnung, pairs each one with an open
 * order from ALFmain.Compare, and pre-ticks the likely matches. Ticking or unticking a receipt
 * rechecks the order and refreshes the total in SummeZeigen. Saving turns the ticked rows into
 * buchungsDaten and writes them back onto the same transaction object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace PriveRel
{
    /// <summary>
    /// Assignment of a payout of the collection service (ALFmain.Umsatzliste[lvIndex]) to the
    /// service's receipts (dbo.vopRechnung) not yet booked: ticked receipts are booked on their
    /// invoices with the collected amount, the advance and the tax refund, and marked booked.
    /// Receipts whose transaction reference is in the purpose are ticked at the start.
    /// </summary>
    public partial class VOPZahlung : Form
    {
        /// <summary>
        /// btnSpeichern_Click writes its results into this object, so they show up in the shared
        /// transaction list.
        /// </summary>
        private readonly BankTransaction _umsatz;

        public VOPZahlung(int lvIndex)
        {
            InitializeComponent();
            // lvIndex must be a valid index into ALFmain.Umsatzliste.
            _umsatz = ALFmain.Umsatzliste[lvIndex];

            lblDatumWert.Text = _umsatz.BuchungsDatum.ToShortDateString();
            lblNameWert.Text = _umsatz.Name;
            lblBetragWert.Text = betragText.anzeige(_umsatz.Betrag);
            // A transaction with no reference shows an empty label, and BelegeLaden then pre-ticks
            // nothing by reference.
            lblReferenzWert.Text = _umsatz.VOPSteuerDateiSVZW ?? "";
            txtZweck.Text = _umsatz.Vzweck;

            BelegeLaden();
        }

        private void BelegeLaden()
        {
            // The handler is detached while the list is rebuilt, so filling it does not run the
            // open-order check or the total once per item; SummeZeigen runs once at the end.
            lvBelege.ItemChecked -= lvBelege_ItemChecked;
            lvBelege.Items.Clear();

            var belege = new DataTable();
            try
            {
                using (var connection = new SqlConnection(pluginInfo.run.connectionString))
                using (var adapter = new SqlDataAdapter(@"
                    use eazybusiness;

                    select
                        kRechnung, nRechJahr, nRechNr, cName1, fSumme, fZEVOP, fVorschuss, fUSt, fZahlbetrag, cTransaktion
                    from
                        dbo.vopRechnung
                    where
                        kMandant = @kMandant
                        and dGebucht is null
                    order by
                        nRechJahr, nRechNr", connection))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@kMandant", Convert.ToInt32(pluginInfo.run.kMandant));
                    adapter.Fill(belege);
                }
            }
            catch (Exception ex)
            {
                // After a failed load the table stays empty, so the list shows no receipts and the
                // total is computed over nothing.
                MessageBox.Show("Die Belege konnten nicht geladen werden.\n" + ex.Message, "Zahlungsabgleich");
            }

            foreach (DataRow beleg in belege.Rows)
            {
                var kRechnung = beleg["kRechnung"].ToString();
                // The search gives null when Compare.bestellung is null or the invoice is not
                // among the open orders; such a row cannot be ticked.
                var bestellung = ALFmain.Compare.bestellung?.Find(x => x.kRechnung == kRechnung);
                // This finds an existing pairing for the same invoice key with the same receipt
                // year and number, which btnSpeichern_Click stored on the order.
                var vorhanden = _umsatz.positivBuchung.Find(x => x.zugeordnet && x.bestellung.kRechnung == kRechnung &&
                                                                  x.bestellung.vopBeleg_RechJahr == beleg["nRechJahr"].ToString() &&
                                                                  x.bestellung.vopBeleg_RechNr == beleg["nRechNr"].ToString());

                var item = new ListViewItem(beleg["nRechJahr"] + "/" + beleg["nRechNr"]);
                item.SubItems.Add(bestellung != null ? bestellung.cRechnungsNr : "(Rechnung " + kRechnung + " nicht offen)");
                item.SubItems.Add(beleg["cName1"].ToString());
                item.SubItems.Add(Anzeige(beleg["fZEVOP"]));
                item.SubItems.Add(Anzeige(beleg["fVorschuss"]));
                item.SubItems.Add(Anzeige(beleg["fUSt"]));
                item.SubItems.Add(Anzeige(beleg["fZahlbetrag"]));
                // Tag layout is [0] the DataRow and [1] the order or null, and the later methods
                // read it by these indexes.
                item.Tag = new object[] { beleg, bestellung };
                // An earlier pairing always wins. With no pairings at all, a row is ticked only if
                // its order is open and cTransaktion equals the non-empty reference. For example,
                // reference "A1" ticks the receipts whose cTransaktion is "A1".
                item.Checked = vorhanden != null ||
                               (_umsatz.positivBuchung.Count == 0 && bestellung != null && !string.IsNullOrEmpty(_umsatz.VOPSteuerDateiSVZW) &&
                                beleg["cTransaktion"].ToString() == _umsatz.VOPSteuerDateiSVZW);
                lvBelege.Items.Add(item);
            }

            lvBelege.ItemChecked += lvBelege_ItemChecked;
            SummeZeigen();
        }

        private static string Anzeige(object wert)
        {
            // A NULL column shows as blank; any other value shows with two decimals in the default
            // culture.
            return wert == DBNull.Value ? "" : Convert.ToDecimal(wert).ToString("N2", Common.Constants.DefaultCultureInfo);
        }

        private static string Intern(object wert)
        {
            // A NULL column becomes "0.00", so missing amounts count as zero in the total and in
            // the saved pairings.
            return wert == DBNull.Value ? "0.00" : betragText.intern(Convert.ToDecimal(wert));
        }

        private void lvBelege_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            var bestellung = ((object[])e.Item.Tag)[1];
            // Setting Checked back to false raises ItemChecked again; that nested call finds the
            // row unticked and refreshes the total.
            if (e.Item.Checked && bestellung == null)
            {
                e.Item.Checked = false;
                MessageBox.Show("Die Rechnung dieses Belegs ist nicht unter den offenen Aufträgen.", "Zahlungsabgleich");
                return;
            }
            SummeZeigen();
        }

        /// <summary>
        /// The payout the ticked receipts make up: collected amount less tax refund plus advance.
        /// </summary>
        private void SummeZeigen()
        {
            decimal summe = 0;
            foreach (ListViewItem item in lvBelege.Items)
            {
                if (!item.Checked)
                    continue;

                var beleg = (DataRow)((object[])item.Tag)[0];
                // Example: fZEVOP 100.00, fUSt 19.00 and fVorschuss 10.00 add 91.00.
                summe += betragText.wert(Intern(beleg["fZEVOP"])) - betragText.wert(Intern(beleg["fUSt"])) + betragText.wert(Intern(beleg["fVorschuss"]));
            }

            // If the transaction is 91.00 and the ticked receipts add 91.00, rest is 0 and no
            // difference is shown.
            var rest = betragText.wert(_umsatz.Betrag) - summe;
            lblSumme.Text = "Zugeordnet " + betragText.anzeige(betragText.intern(summe)) + " von " + betragText.anzeige(_umsatz.Betrag) +
                            (rest != 0 ? ", Differenz " + betragText.anzeige(betragText.intern(rest)) : "");
        }

        /// <summary>
        /// Replaces the transaction's pairings by the ticked receipts; it is booked when one is
        /// ticked.
        /// </summary>
        private void btnSpeichern_Click(object sender, EventArgs e)
        {
            var buchungen = new List<buchungsDaten>();
            foreach (ListViewItem item in lvBelege.Items)
            {
                if (!item.Checked)
                    continue;

                var beleg = (DataRow)((object[])item.Tag)[0];
                var bestellung = (bestellungen)((object[])item.Tag)[1];
                // BelegeLaden uses these receipt keys to tick this row again when the dialog is
                // reopened.
                bestellung.vopBeleg_RechJahr = beleg["nRechJahr"].ToString();
                bestellung.vopBeleg_RechNr = beleg["nRechNr"].ToString();

                var buchung = new buchungsDaten
                {
                    bestellung = bestellung,
                    fWert = Intern(beleg["fZEVOP"]),
                    fWertOrig = _umsatz.Betrag,
                    MatchValue = punkte.values.eindeutig,
                    zugeordnet = true
                };
                buchung.vorschussBuchung.fWert = Intern(beleg["fVorschuss"]);
                buchung.steuererstattung.fWert = Intern(beleg["fUSt"]);
                buchungen.Add(buchung);
            }

            // The whole list is replaced, so pairings that are no longer ticked are dropped. With
            // nothing ticked, the transaction is marked as not to be booked.
            _umsatz.positivBuchung = buchungen;
            _umsatz.verbucheUmsatz = buchungen.Count > 0;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnAbbrechen_Click(object sender, EventArgs e)
        {
            // Nothing has been written to the transaction before saving, so closing here leaves it
            // unchanged.
            Close();
        }
    }
}
