using System;
using System.Collections.Generic;

namespace PriveRel
{
    /// <summary>
    /// One open order of the mandant as the matching compares it. Amounts are text with a dot
    /// and two decimals.
    /// </summary>
    public class bestellungen
    {
        public DateTime SkontoDate;
        public DateTime dErstellt;
        public int countBeleg;
        public int kZahlungsart;
        public int kBestellung;
        public int lvIndex;
        public double fGutschrift;
        public double BetragSkonto;
        public string cVerwendungszweck;
        public string kKunde;
        public string BestellNr;
        public string extBestellNr;
        public string Firma;
        public string cVorname;
        public string cNachname;
        public string KundenNr;
        public string Betrag;
        public string Betragoffen;
        public string vop;
        public string cRechnungsNr;
        public string EbayName;
        public string cNameZahlart;
        public string versandKosten;
        public string kRechnung;
        public string nDebitorenNr;
        public string cBestellHinweisText;
        public string cExternalTransactionId;
        public string cMail;
        public string nPlatform;
        public string kFirma;
        /// <summary>
        /// Year and number of the collection service's receipt a VOP payment books.
        /// </summary>
        public string vopBeleg_RechJahr;
        public string vopBeleg_RechNr;
        public string ebayArtNr;
        public List<artikel> einzelArtikel = new List<artikel>();
        /// <summary>
        /// The PayPal transaction id found in the purpose, if any.
        /// </summary>
        public matchResult PayPalTransactionId;
    }
}
