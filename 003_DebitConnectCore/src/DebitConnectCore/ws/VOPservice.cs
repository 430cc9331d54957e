using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace DebitConnectCore.ws
{
    /// <summary>
    /// SOAP proxy of the collection service. Its address is the setting "serviceUrl".
    /// </summary>
    [WebServiceBinding(Name = "VOPserviceSoap", Namespace = Namespace)]
    [DesignerCategory("code")]
    public class VOPservice : SoapHttpClientProtocol
    {
        public const string Namespace = "http://tempuri.org/";

        public VOPservice()
        {
            var url = Core.getRegKey("serviceUrl");
            Url = url != "" ? url : "http://127.0.0.1:8085/VOPservice.asmx";
        }

        [SoapDocumentMethod(Namespace + "handshake", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public handshakearray handshake()
        {
            return (handshakearray)Invoke("handshake", new object[0])[0];
        }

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

        [SoapDocumentMethod(Namespace + "SynchRechnung", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public ResponseRechnung SynchRechnung(string user, string authCode, string kRechnung, string xml)
        {
            return (ResponseRechnung)Invoke("SynchRechnung", new object[] { user, authCode, kRechnung, xml })[0];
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
}
