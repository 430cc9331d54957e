using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace PriveRel.performance
{
    /// <summary>
    /// Times and counts a matching run ("Suchen"): transactions, orders, hits per kind of
    /// evidence, definite and candidate pairings; shown at its end when the setting
    /// performanceLog is on.
    /// </summary>
    public class log
    {
        public logDaten logData = new logDaten();
        private DateTime _start;
        private readonly Dictionary<string, int> _treffer = new Dictionary<string, int>();

        public void startLog()
        {
            _start = DateTime.Now;
            logData = new logDaten();
            _treffer.Clear();
        }

        /// <summary>
        /// Counts one hit of the given kind (customer number, amount, PayPal, ...).
        /// </summary>
        public void treffer(string art)
        {
            int anzahl;
            _treffer.TryGetValue(art, out anzahl);
            _treffer[art] = anzahl + 1;
        }

        /// <summary>
        /// Whether the current transactions hold pairings from a matching run.
        /// </summary>
        public bool AktiveMatches()
        {
            return ALFmain.Umsatzliste != null &&
                   ALFmain.Umsatzliste.Exists(x => x.positivBuchung.Count > 0 || x.negativBuchung.Count > 0);
        }

        public void showLog()
        {
            if (!settings.felder.performanceLog)
                return;

            var eindeutig = 0;
            var kandidaten = 0;
            if (ALFmain.Umsatzliste != null)
            {
                foreach (var umsatz in ALFmain.Umsatzliste)
                {
                    var paare = umsatz.positivBuchung.Concat(umsatz.negativBuchung).ToList();
                    if (paare.Exists(x => x.zugeordnet))
                        eindeutig++;
                    else if (paare.Count > 0)
                        kandidaten++;
                }
            }

            var text = "Umsätze: " + logData.umsaetze + "\n" +
                       "Bestellungen: " + logData.Bestellungen + "\n" +
                       "Dauer: " + (DateTime.Now - _start).TotalSeconds.ToString("0.0") + " s\n" +
                       "Eindeutig zugeordnet: " + eindeutig + "\n" +
                       "Nur ähnliche Bestellungen: " + kandidaten + "\n";
            foreach (var art in _treffer)
            {
                text += "Treffer " + art.Key + ": " + art.Value + "\n";
            }

            MessageBox.Show(text, "Suchprotokoll");
        }
    }

    /// <summary>
    /// The counts of one run.
    /// </summary>
    public class logDaten
    {
        public int umsaetze;
        public int Bestellungen;
    }
}
