using System;
using System.Collections.Generic;

namespace PriveRel.settings
{
    /// <summary>
    /// The plug-in's settings, kept as plug-in values (dbo.vopPluginValue, "PRIVERELS") under the
    /// field names; getSettings also loads the score weights and the blacklist.
    /// </summary>
    public static class felder
    {
        /// <summary>
        /// Also compare paid orders: 0 no, 1 of the last 6 months, 2 of 12, 3 of 24.
        /// </summary>
        public static int bezahltAbgleichen;
        /// <summary>
        /// Load the order lines, so that partial amounts can match (1 on).
        /// </summary>
        public static int artikelmatching;
        /// <summary>
        /// Add the dunning fee of the order's highest dunning level as a line (1 on).
        /// </summary>
        public static int mahngebuehr;
        /// <summary>
        /// Queue the ERP's workflows for "payment received" after a booking (1 on).
        /// </summary>
        public static int workFlows;
        /// <summary>
        /// Also load outgoing transactions (1 on).
        /// </summary>
        public static int ausgang;
        /// <summary>
        /// 0 CSV file, 1 online from the bank-data API.
        /// </summary>
        public static int importArt;
        public static bool mahnKostenNegativbuchung;
        public static bool rundungsdifferenz;
        public static bool teilZahlungen;
        /// <summary>
        /// Show the summary of a matching run.
        /// </summary>
        public static bool performanceLog;
        /// <summary>
        /// The accounts the bookings get, per company, payment method and booking type.
        /// </summary>
        public static List<SachKontenRahmen> SachKontenRahmenListe = new List<SachKontenRahmen>();

        public static void getSettings()
        {
            var gespeichert = pluginInfo.run.tool.getPluginValues();

            string Wert(string name, string standard)
            {
                return gespeichert.ContainsKey(name) ? gespeichert[name] : standard;
            }

            int Zahl(string name)
            {
                int wert;
                return int.TryParse(Wert(name, "0"), out wert) ? wert : 0;
            }

            bezahltAbgleichen = Zahl("bezahltAbgleichen");
            artikelmatching = Zahl("artikelmatching");
            mahngebuehr = Zahl("mahngebuehr");
            workFlows = Zahl("workFlows");
            ausgang = Zahl("ausgang");
            importArt = Zahl("importArt");
            mahnKostenNegativbuchung = Wert("mahnKostenNegativbuchung", "0") == "1";
            rundungsdifferenz = Wert("rundungsdifferenz", "0") == "1";
            teilZahlungen = Wert("teilZahlungen", "0") == "1";
            performanceLog = Wert("performanceLog", "0") == "1";
            SachKontenRahmenListe = SachKontenRahmen.lesen(Wert("SachKontenRahmen", ""));

            punkte.values.laden(gespeichert);
            blacklist.checkBlackliste.laden(Wert("blacklist", ""), Wert("blacklistZahlart", ""));
        }
    }

    /// <summary>
    /// One account entry: nType is the booking type (0 invoice amount, the other parts by their
    /// ALFmain.BuchungsArt number, -1 transactions not booked in the ERP); kZahlungsart counts for
    /// type 0 only.
    /// </summary>
    public class SachKontenRahmen
    {
        public int nType;
        public int kFirma;
        public int kZahlungsart;
        public string SKR;

        /// <summary>
        /// One entry a line: nType, kFirma, kZahlungsart and account, separated by tabs.
        /// </summary>
        public static List<SachKontenRahmen> lesen(string text)
        {
            var liste = new List<SachKontenRahmen>();
            foreach (var zeile in text.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var teile = zeile.TrimEnd('\r').Split('\t');
                int nType, kFirma, kZahlungsart;
                if (teile.Length == 4 && int.TryParse(teile[0], out nType) && int.TryParse(teile[1], out kFirma) &&
                    int.TryParse(teile[2], out kZahlungsart))
                {
                    liste.Add(new SachKontenRahmen { nType = nType, kFirma = kFirma, kZahlungsart = kZahlungsart, SKR = teile[3] });
                }
            }
            return liste;
        }

        public static string schreiben(List<SachKontenRahmen> liste)
        {
            var zeilen = new List<string>();
            foreach (var eintrag in liste)
            {
                zeilen.Add(eintrag.nType + "\t" + eintrag.kFirma + "\t" + eintrag.kZahlungsart + "\t" + eintrag.SKR);
            }
            return string.Join("\n", zeilen);
        }
    }
}
