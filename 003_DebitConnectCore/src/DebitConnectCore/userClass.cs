using System.Collections.Generic;

namespace DebitConnectCore
{
    /// <summary>
    /// The session: who is logged in, in which mandant and company, with the company's settings.
    /// Filled by config.init and config.initFirma.
    /// </summary>
    public static class userClass
    {
        public static string userID = "0";
        public static string userName = "";
        public static int mandID;
        public static string mandName = "";
        public static string mandDB = "";
        public static string kFirma = "0";
        public static bool demoLogin;

        // The company's settings (dbo.vopfirma).
        public static string JTLstufeMahnung = "";
        public static string FristMahnung = "";
        public static string JTLkeyMahnung = "";
        /// <summary>
        /// Days after which settled cases are cleared; 0 = never.
        /// </summary>
        public static int clearLevel;
        /// <summary>
        /// Level (1 dunning, 2 collection) from which the customer is blocked; 0 = never.
        /// </summary>
        public static string sperreAb = "0";
        /// <summary>
        /// The ERP's block type set on the customer.
        /// </summary>
        public static string Sperre = "0";

        /// <summary>
        /// The collection service's login per company (key: kFirma).
        /// </summary>
        public static Dictionary<string, vopLoginClass> belmefenLoginData = new Dictionary<string, vopLoginClass>();
    }

    public class vopLoginClass
    {
        public string user = "";
        public string authCode = "";
    }
}
