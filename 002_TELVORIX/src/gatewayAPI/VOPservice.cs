using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace TELVORIX.gatewayAPI
{
    /// <summary>
    /// SOAP proxy (document/literal) of the credit gateway (SCHUFA consumer and business checks,
    /// business scores, the user's projects and Kennziffern). Its address is the setting
    /// "gatewayUrl"; without it the service stand-in on this machine (127.0.0.1:8085).
    /// An error comes back in the result's Error (or error) field; null there means success.
    /// </summary>
    [WebServiceBinding(Name = "gatewaySoap", Namespace = Namespace)]
    [DesignerCategory("code")]
    public class VOPservice : SoapHttpClientProtocol
    {
        public const string Namespace = "http://tempuri.org/";

        public VOPservice()
        {
            Url = DebitConnectCore.ws.Adressen.GatewayUrl;
        }

        /// <summary>
        /// Whether user and password (plain or its MD5) are a gateway login.
        /// </summary>
        [SoapDocumentMethod(Namespace + "checkLogin", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public bool checkLogin(string user, string passwd)
        {
            return (bool)Invoke("checkLogin", new object[] { user, passwd })[0];
        }

        /// <summary>
        /// The user's projects; one entry with Error set when there are none or the login fails.
        /// A single project with userprojectid "-1" means reselling.
        /// </summary>
        [SoapDocumentMethod(Namespace + "getProject", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public projectZeile[] getProject(string user, string passwd, string projectid)
        {
            return (projectZeile[])Invoke("getProject", new object[] { user, passwd, projectid })[0];
        }

        /// <summary>
        /// The user's Kennziffern (business-check accounts).
        /// </summary>
        [SoapDocumentMethod(Namespace + "getKennziffern", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public kennziffer[] getKennziffern(string user, string passwd)
        {
            return (kennziffer[])Invoke("getKennziffern", new object[] { user, passwd })[0];
        }

        /// <summary>
        /// SCHUFA consumer check. ergebnis is ":green" or ":red"; nachbehandlung "Ja" with a
        /// nachbehandlungID when the result has to be fetched later through getSCHUFAnachb.
        /// </summary>
        [SoapDocumentMethod(Namespace + "getSCHUFAB2C", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public schufaArray getSCHUFAB2C(string user, string passwd, string projectid, string quelle, string vorname,
            string nachname, string geschlecht, string gebdatum, string strasse, string plz, string ort, string zusatz1,
            string zusatz2, string zusatz3, string bestellwert, string abweichendeLieferadresse, string lplz,
            string lstrasse, string lort, string lland, string land, string zusatz4, string zusatz5, string zusatz6)
        {
            return (schufaArray)Invoke("getSCHUFAB2C", new object[]
            {
                user, passwd, projectid, quelle, vorname, nachname, geschlecht, gebdatum, strasse, plz, ort, zusatz1,
                zusatz2, zusatz3, bestellwert, abweichendeLieferadresse, lplz, lstrasse, lort, lland, land, zusatz4,
                zusatz5, zusatz6
            })[0];
        }

        /// <summary>
        /// The result of a consumer check that needed a follow-up (its nachbehandlungID);
        /// Error "wait" while it is not there yet.
        /// </summary>
        [SoapDocumentMethod(Namespace + "getSCHUFAnachb", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public schufaArray getSCHUFAnachb(string user, string passwd, string id)
        {
            return (schufaArray)Invoke("getSCHUFAnachb", new object[] { user, passwd, id })[0];
        }

        /// <summary>
        /// The companies that match a business's name and address (kennziffer "-1" when reselling).
        /// An error comes back as a single entry with error set.
        /// </summary>
        [SoapDocumentMethod(Namespace + "getSCHUFAB2BTrefferliste", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public treffer[] getSCHUFAB2BTrefferliste(string user, string passwd, string kennziffer, string firma,
            string rechtsform, string strasse, string plz, string ort)
        {
            return (treffer[])Invoke("getSCHUFAB2BTrefferliste", new object[] { user, passwd, kennziffer, firma, rechtsform, strasse, plz, ort })[0];
        }

        /// <summary>
        /// SCHUFA business check of the hit id. Scorewert and nachbehandlungID are whole numbers.
        /// </summary>
        [SoapDocumentMethod(Namespace + "getSCHUFAB2BVK", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public schufaArray getSCHUFAB2BVK(string user, string passwd, string kennziffer, string art, string id,
            string name, string strasse, string plz, string ort, string produkt)
        {
            return (schufaArray)Invoke("getSCHUFAB2BVK", new object[] { user, passwd, kennziffer, art, id, name, strasse, plz, ort, produkt })[0];
        }

        /// <summary>
        /// The business score of an earlier business check (its id), rated against boniValue;
        /// Error "wait" while it is not there yet.
        /// </summary>
        [SoapDocumentMethod(Namespace + "businessScore", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public csafeScore businessScore(string user, string passwd, string id, string boniValue, string nachbehandlung)
        {
            return (csafeScore)Invoke("businessScore", new object[] { user, passwd, id, boniValue, nachbehandlung })[0];
        }
    }

    public class projectZeile
    {
        public string Error;
        public string userprojectid;
        public string bezeichnung;
    }

    public class kennziffer
    {
        public string id;
        public string bezeichnung;
    }

    public class schufaArray
    {
        public string Error;
        public string Scorewert;
        public string Scorebereich;
        public string ergebnis;
        public string nachbehandlung;
        public string nachbehandlungID;
    }

    public class treffer
    {
        public string error;
        public string id;
        public string name;
        public string strasse;
        public string plz;
        public string ort;
        public string trefferguete;
    }

    public class csafeScore
    {
        public string Error;
        public string scorewert;
        public string scorebereich;
        public string bewertung;
    }
}
