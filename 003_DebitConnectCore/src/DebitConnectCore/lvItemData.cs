namespace DebitConnectCore
{
    /// <summary>
    /// The data behind one row of the main list: the invoice, its customer and the amounts shown.
    /// </summary>
    public partial class lvItemData
    {
        public string kRechnung;
        public string kMandant;
        public string kFirma;
        public string kbestellung;
        public string kKunde;
        public string cRechnungsNr;
        public string Auftragsnummer;
        public string cKundenNr;
        public string cName;
        public string cVorname;
        public string cStrasse;
        public string cPLZ;
        public string cOrt;
        public string cLand;
        public string cTel;
        public string notizen;
        public string sperreLevel;
        public string mahnstopplvl;
        public string zahlartName;
        public string expandRGNR;
        public string expandBetrag;
        public string unexpandBetrag;
        public string expandOffen;
        public string unexpandOffen;
        public bool canExpand;
    }

    /// <summary>
    /// The result of handing one invoice to the collection service.
    /// </summary>
    public class auftragError : errorClass
    {
        public double betrag;
        public string cRechnungsNr = "";
        public string returnKey = "";
    }
}
