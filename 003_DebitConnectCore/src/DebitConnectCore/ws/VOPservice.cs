using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace DebitConnectCore.ws
{
    /// <summary>
    /// SOAP proxy (document/literal) of the collection service. Its address is the setting
    /// "serviceUrl"; without it the service stand-in on this machine (127.0.0.1:8085).
    /// Logins are "internID1:internID2" of the company with the MD5 of its auth code.
    /// </summary>
    [WebServiceBinding(Name = "VOPserviceSoap", Namespace = Namespace)]
    [DesignerCategory("code")]
    public class VOPservice : SoapHttpClientProtocol
    {
        public const string Namespace = "http://tempuri.org/";

        public VOPservice()
        {
            Url = Adressen.ServiceUrl;
        }

        /// <summary>
        /// Whether the service is reachable: status "OK".
        /// </summary>
        [SoapDocumentMethod(Namespace + "handshake", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public handshakearray handshake()
        {
            return (handshakearray)Invoke("handshake", new object[0])[0];
        }

        /// <summary>
        /// Reports one change of a handed-over invoice (its payments, credit notes, the invoice
        /// itself); status "ValidEntry" when the service took it.
        /// </summary>
        [SoapDocumentMethod(Namespace + "addNewChange", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public newChangeArray addNewChange(string user, string authCode, string art, string rgNr, string cKorrekturNr,
            string dErstellt, string nZahlungsziel, string nInkassoStatus, string cBezahlt, string cKundenNr, string cFirma,
            string cAnrede, string cTitel, string cVorname, string cName, string cStrasse, string cPLZ, string cOrt,
            string cLand, string cTel, string cFax, string cEMail, string cMobil, string cZHaenden, string cGeburtstag,
            string nDebitorennr, string cAdressZusatz, string cSperre, string kRechnung, string betrag, string action)
        {
            return (newChangeArray)Invoke("addNewChange", new object[]
            {
                user, authCode, art, rgNr, cKorrekturNr, dErstellt, nZahlungsziel, nInkassoStatus, cBezahlt, cKundenNr,
                cFirma, cAnrede, cTitel, cVorname, cName, cStrasse, cPLZ, cOrt, cLand, cTel, cFax, cEMail, cMobil,
                cZHaenden, cGeburtstag, nDebitorennr, cAdressZusatz, cSperre, kRechnung, betrag, action
            })[0];
        }

        /// <summary>
        /// The service's state of one case and its invoices. xml is the base64 list of the
        /// invoices already held (see sync.getRechnungSyncXML); the answer's synch is the base64
        /// XML of syncData.
        /// </summary>
        [SoapDocumentMethod(Namespace + "SynchRechnung", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public ResponseRechnung SynchRechnung(string user, string authCode, string kRechnung, string xml)
        {
            return (ResponseRechnung)Invoke("SynchRechnung", new object[] { user, authCode, kRechnung, xml })[0];
        }

        /// <summary>
        /// Hands one invoice to the service. orderXml is the UTF-8 bytes of the base64 of the order
        /// XML (root NewDataSet, see XMLVOP); status "OK" when the service took it.
        /// </summary>
        [SoapDocumentMethod(Namespace + "newOrder", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public auftragArray newOrder(string user, string authCode, byte[] orderXml, int kRechnung, string auftragsNr)
        {
            return (auftragArray)Invoke("newOrder", new object[] { user, authCode, orderXml, kRechnung, auftragsNr })[0];
        }

        /// <summary>
        /// Hands a document (the invoice PDF) of a case to the service; status "OK" when taken.
        /// </summary>
        [SoapDocumentMethod(Namespace + "uploadDokument", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public uploadArray uploadDokument(string user, string authCode, int kRechnung, string art, string rechnungsNr, byte[] dokument)
        {
            return (uploadArray)Invoke("uploadDokument", new object[] { user, authCode, kRechnung, art, rechnungsNr, dokument })[0];
        }

        /// <summary>
        /// A message to the case worker of a case (wegen); status "OK" when taken.
        /// </summary>
        [SoapDocumentMethod(Namespace + "nachichtSB", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public auftragArray nachichtSB(string user, string authCode, string bsid, string wegen, string text)
        {
            return (auftragArray)Invoke("nachichtSB", new object[] { user, authCode, bsid, wegen, text })[0];
        }

        /// <summary>
        /// Registers a company with the service. With status "OK" the answer holds the company's
        /// login: internID1, internID2, internID3 and the auth code (kept in dbo.vopfirma).
        /// </summary>
        [SoapDocumentMethod(Namespace + "registerFirma", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public registrierungArray registerFirma(string firma, string strasse, string plz, string ort, string land,
            string email, string telefon, string ansprechpartner)
        {
            return (registrierungArray)Invoke("registerFirma", new object[] { firma, strasse, plz, ort, land, email, telefon, ansprechpartner })[0];
        }

        /// <summary>
        /// Reports the program's version, the ERP's version and the company to the service.
        /// </summary>
        [SoapDocumentMethod(Namespace + "version_statistic", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public string version_statistic(string token, string version, string erpVersion, string firma, string produkt)
        {
            return (string)Invoke("version_statistic", new object[] { token, version, erpVersion, firma, produkt })[0];
        }

        /// <summary>
        /// The company's figures over all its cases.
        /// </summary>
        [SoapDocumentMethod(Namespace + "statistik", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public statarray statistik(string user, string authCode, string bsid)
        {
            return (statarray)Invoke("statistik", new object[] { user, authCode, bsid })[0];
        }

        /// <summary>
        /// The company's figures per month.
        /// </summary>
        [SoapDocumentMethod(Namespace + "getStat", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public Zeile[] getStat(string user, string authCode, string bsid)
        {
            return (Zeile[])Invoke("getStat", new object[] { user, authCode, bsid })[0];
        }

        /// <summary>
        /// The enforcement order (Vollstreckungsbescheid) of the case wegen (its kRechnung);
        /// Error "Error" when there is none to tell.
        /// </summary>
        [SoapDocumentMethod(Namespace + "getVBDaten", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public vbArray getVBDaten(string user, string authCode, string bsid, string wegen)
        {
            return (vbArray)Invoke("getVBDaten", new object[] { user, authCode, bsid, wegen })[0];
        }

        /// <summary>
        /// The debtor of the case wegen (its kRechnung) as the service holds it.
        /// </summary>
        [SoapDocumentMethod(Namespace + "getSchuldner", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public schuldnerArray getSchuldner(string user, string authCode, string bsid, string wegen)
        {
            return (schuldnerArray)Invoke("getSchuldner", new object[] { user, authCode, bsid, wegen })[0];
        }

        /// <summary>
        /// The file's history (Leistungsaufstellung) of the case wegen (its kRechnung).
        /// </summary>
        [SoapDocumentMethod(Namespace + "getLea", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public leaZeile[] getLea(string user, string authCode, string bsid, string wegen)
        {
            return (leaZeile[])Invoke("getLea", new object[] { user, authCode, bsid, wegen })[0];
        }

        /// <summary>
        /// The claim account (Forderungskonto) of the case wegen (its kRechnung); amounts with '.'.
        /// </summary>
        [SoapDocumentMethod(Namespace + "getFKTO", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public fktoArray getFKTO(string user, string authCode, string bsid, string wegen)
        {
            return (fktoArray)Invoke("getFKTO", new object[] { user, authCode, bsid, wegen })[0];
        }
    }

    public class handshakearray
    {
        public string status;
    }

    public class newChangeArray
    {
        public string status;
    }

    public class ResponseRechnung
    {
        public string Error;
        public string ErrorMsg;
        /// <summary>
        /// Base64 of the syncData XML.
        /// </summary>
        public string synch;
    }

    public class auftragArray
    {
        public string status;
        public string statusmsg;
    }

    public class uploadArray
    {
        public string status;
        public string statusmsg;
    }

    public class registrierungArray
    {
        public string status;
        public string statusmsg;
        public string internID1;
        public string internID2;
        public string internID3;
        public string authCode;
    }

    public class statarray
    {
        public string name;
        public string mahnservice;
        public string mandate;
        public string mandateinsg;
        public string kw;
        public string real;
        public string realq;
        public string tzv;
        public string tzvq;
        public string titel;
        public string titelq;
        public string sicher;
        public string sicherq;
        public string inbear;
        public string utzv;
        public string utitel;
    }

    public class Zeile
    {
        public string jahr;
        public string monat;
        public string mand;
        public string ford;
        public string re;
        public string pro;
    }

    public class vbArray
    {
        public string Error;
        public string evdatum;
        public string text;
    }

    public class schuldnerArray
    {
        public string az;
        public string vorname;
        public string name;
        public string name2;
        public string gebdatum;
        public string strasse;
        public string plzneu;
        public string ortu;
        public string telefon;
        public string telefax;
        public string mobil;
        public string mail;
        public string sachb;
    }

    public class leaZeile
    {
        public string login;
        public string beginn;
        public string beginnzeit;
        public string taetigkeit;
        public string kommentar;
        public string Erg;
        public string Doc;
    }

    public class fktoArray
    {
        public string Hauptforderung;
        public string ZEaufHaupt;
        public string Zinsen;
        public string ZEaufZinsen;
        public string Kostenverzinslich;
        public string ZEaufKostenverzinslich;
        public string Kosten;
        public string ZEaufKosten;
    }
}
