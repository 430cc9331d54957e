using System;
using System.Collections.Generic;

namespace PriveRel
{
    /// <summary>
    /// One imported bank transaction (a row of dbo.vopZAUmsatz) with the orders it was paired with
    /// by the matching or by hand.
    /// </summary>
    public class BankTransaction
    {
        public enum Richtung
        {
            Eingang,
            Ausgang
        }

        public enum art
        {
            intern,
            @extern
        }

        public string kUmsatz;
        public string KTONUMMER;
        public string BLZ;
        public string nType;
        public string identityDB;
        public string identityDate;
        public string identity;
        public string kontoName;
        /// <summary>
        /// The amount with a dot and two decimals, e.g. "-53.50".
        /// </summary>
        public string Betrag;
        public string Betrag_unparsed;
        public string datum;
        public string Vzweck;
        public string Vorname;
        public string Nachname;
        public string Name;
        public string VOPSteuerDateiSVZW;
        /// <summary>
        /// The amount without its sign.
        /// </summary>
        public double negativ_PositivBetrag;
        public double double_betrag;
        public DateTime BuchungsDatum;
        /// <summary>
        /// The position in ALFmain.Umsatzliste.
        /// </summary>
        public int lvIndex;
        public art umsatzArt;
        public Richtung UmsatzRichtung;
        public bool paypal;
        public bool VOPZahlung;
        public bool verbucheUmsatz;
        public bool verbucht;
        public bool blackListEntry;
        public bool nichtVerbuchen;
        /// <summary>
        /// Pairings of an incoming transaction.
        /// </summary>
        public List<buchungsDaten> positivBuchung = new List<buchungsDaten>();
        /// <summary>
        /// Pairings of an outgoing transaction.
        /// </summary>
        public List<buchungsDaten> negativBuchung = new List<buchungsDaten>();
        public highestMatch highestMatch = new highestMatch();
        public highestMatch highestMatchBackup = new highestMatch();
        public List<highestMatch> morematches = new List<highestMatch>();
        /// <summary>
        /// The blacklist entry that excluded the transaction (account and label), else null.
        /// </summary>
        public PriveRel.blacklist.blacklistEintrag blacklist;
    }
}
