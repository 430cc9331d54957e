using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PriveRel;

namespace pluginInfo
{
    /// <summary>
    /// The payment matching for the worker: ALFmain in worker mode, never shown, driven step by
    /// step (fetch, compare each transaction, book, counts).
    /// </summary>
    public class worker
    {
        private readonly ALFmain _alf;

        public worker(ALFmain alf)
        {
            _alf = alf;
            // The form is never shown, so its Load (which loads the settings) never runs.
            _alf.InitSettings();
        }

        /// <summary>
        /// Fetches the bank transactions since the date from the bank-data API, loads the open
        /// online-imported ones and the open orders (only those of payment method zahlart, when
        /// set). Row i of the result is transaction i: date, name, amount, purpose, status.
        /// </summary>
        public List<ListViewItem> getPaymentsFinApi(DateTime since, string zahlart)
        {
            try
            {
                PriveRel.import.finAPIImport.abrufen(since);
            }
            catch (Exception ex)
            {
                run.tool.insertLogBuch(run.kMandant, run.kUser, "Zahlungsabgleich", "0", "0", "Umsatzabruf: " + ex.Message,
                                       DateTime.Now.ToString(Common.Constants.DefaultCultureInfo), "10");
            }

            _alf.GetImportedEntrys(true);

            if (!string.IsNullOrEmpty(zahlart) && ALFmain.Compare.bestellung != null)
            {
                ALFmain.Compare.bestellung = ALFmain.Compare.bestellung.FindAll(x => x.kZahlungsart.ToString() == zahlart);
            }

            var items = new List<ListViewItem>();
            if (ALFmain.Umsatzliste != null)
            {
                foreach (var umsatz in ALFmain.Umsatzliste)
                {
                    var item = new ListViewItem(umsatz.BuchungsDatum.ToShortDateString());
                    item.SubItems.Add(umsatz.Name);
                    item.SubItems.Add(umsatz.Betrag);
                    item.SubItems.Add(umsatz.Vzweck);
                    item.SubItems.Add("");
                    items.Add(item);
                }
            }
            return items;
        }

        public int returnAnzahlUmsaetze()
        {
            return ALFmain.Umsatzliste == null ? 0 : ALFmain.Umsatzliste.Count;
        }

        public void ResetDefiniteMatches()
        {
            _alf.ResetDefiniteMatches();
        }

        /// <summary>
        /// Matches transaction i as the screen's search does (VOP payments and booked ones are
        /// skipped, blacklisted ones counted); returns the score of a match it will book, else 0.
        /// </summary>
        public int compare(int i)
        {
            var umsatz = ALFmain.Umsatzliste[i];
            if (umsatz.VOPZahlung || umsatz.verbucht)
            {
                return 0;
            }

            if (PriveRel.blacklist.checkBlackliste.istInBlackliste(umsatz))
            {
                umsatz.blackListEntry = true;
                umsatz.blacklist = PriveRel.blacklist.checkBlackliste.blackListSKR(umsatz);
                _alf.BlackListe++;
                return 0;
            }

            umsatz.positivBuchung = new List<buchungsDaten>();
            umsatz.negativBuchung = new List<buchungsDaten>();
            return _alf.CompareItems(ALFmain.Umsatzliste, i);
        }

        public int returnEindeutig()
        {
            return PriveRel.punkte.values.eindeutig;
        }

        public void verbucheBestellungen()
        {
            _alf.WriteBackPayments();
        }

        public int getCountLastVerbucht()
        {
            return _alf.Verbucht;
        }

        public double getCountVerbuchterUmsatz()
        {
            return _alf.dVerbuchterGS;
        }

        public double getVerbuchterUmsatz()
        {
            return (double)_alf.VerbuchterGS;
        }

        public int returnBlackListCount()
        {
            return _alf.BlackListe;
        }
    }
}
