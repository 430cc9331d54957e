/*
 * Holds the per-case bookkeeping of a sync round (syncVorgang with its result and counters) and
 * the XmlSerializer classes for the service's answer. The answer's root element is named "xml".
 * Arrays marked XmlElement are read from repeated elements with no wrapper, so getStatus and
 * rechnung entries sit directly under the root, and rechpos entries sit directly inside each
 * rechnung. Every answer field is kept as text, so numbers and dates are converted by whoever
 * reads them.
 */
using System.Xml.Serialization;

namespace DebitConnectCore
{
    /// <summary>
    /// One case (invoice handed to the collection service) in a sync round.
    /// </summary>
    public class syncVorgang
    {
        public string kRechnung;
        public string kMandant;
        public string kFirma;
        public string cKundenNr;
        public string cRechnungsNr;
        public string vopStatusBefore;
        public string nSperre;
        public string cName;
        public string cVorname;
        public int erledigtVorSync;
        /// <summary>
        /// Both parts are created with the case, so they are never null on a new object.
        /// </summary>
        public syncErgebnis ergebnis = new syncErgebnis();
        public rechnungSync rechnung = new rechnungSync();
    }

    /// <summary>
    /// Outcome of one case: an error object and a status line, both non-null from the start.
    /// </summary>
    public class syncErgebnis
    {
        public errorClass error = new errorClass();
        public string StatusText = "";
    }

    public class rechnungSync
    {
        public int counter;
        public int dataError;
        public int inserted;
    }

    /// <summary>
    /// The service's answer to SynchRechnung (base64 XML).
    /// </summary>
    [XmlRoot("xml")]
    public class syncData
    {
        [XmlElement("getStatus")]
        public syncDataGetStatus[] getStatus;
        /// <summary>
        /// Read from a single child element named count.
        /// </summary>
        public string count;
        [XmlElement("rechnung")]
        public syncDataRechnung[] rechnung;
    }

    public class syncDataGetStatus
    {
        public string art;
        public string gsgenerell;
        public string gsoffen;
        public string status;
        public string titel;
        public string tzv;
        public string hash;
        public string erledigt;
        public string lastLea;
        public string adresse;
    }

    public class syncDataRechnung
    {
        public string kLaufnr;
        public string nRechja;
        public string nRechnr;
        public string dDatum;
        public string fUSt;
        public string fSumme;
        public string cRechtext;
        public string cName1;
        public string cName2;
        public string cStrasse;
        public string cPLZ;
        public string cOrt;
        public string blob;
        public string fZEGL;
        public string fZEVOP;
        public string fVorschuss;
        public string fValue;
        public string fAusgezahlt;
        public string ckommentar;
        public string cRichtung;
        public string cTransaktion;
        [XmlElement("rechpos")]
        public syncDataRechnungRechpos[] rechpos;
    }

    public class syncDataRechnungRechpos
    {
        public string nZNR;
        public string nArtzeile;
        public string fMingeb;
        public string fMaxgeb;
        public string cGebtext;
        public string fGebuehr;
        public string fGebuehr1;
    }
}
