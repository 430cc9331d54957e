using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace PriveRel.wsvop
{
    /// <summary>
    /// SOAP proxy (document/literal) of the credit gateway as the plug-in uses it: the gateway
    /// login, the credit-limit reset after a payment and the plug-in's licence check. Its address
    /// is the setting "gatewayUrl"; without it the service stand-in on this machine (127.0.0.1:8085).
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
        /// Whether user and password (its MD5, or plain) are a gateway login.
        /// </summary>
        [SoapDocumentMethod(Namespace + "checkLogin", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public bool checkLogin(string user, string passwd)
        {
            return (bool)Invoke("checkLogin", new object[] { user, passwd })[0];
        }

        /// <summary>
        /// Tells the gateway that betrag of the order extBestellNr was paid, so the customer's
        /// credit limit is freed again; true when the gateway took it.
        /// </summary>
        [SoapDocumentMethod(Namespace + "resetKreditlimit", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public bool resetKreditlimit(string user, string passwd, string extBestellNr, string betrag)
        {
            return (bool)Invoke("resetKreditlimit", new object[] { user, passwd, extBestellNr, betrag })[0];
        }

        /// <summary>
        /// Whether lizenzKey is a valid licence of the plug-in pluginID.
        /// </summary>
        [SoapDocumentMethod(Namespace + "checkLizenz", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public bool checkLizenz(string pluginID, string lizenzKey)
        {
            return (bool)Invoke("checkLizenz", new object[] { pluginID, lizenzKey })[0];
        }
    }
}
