using System.Collections.Generic;

namespace DebitConnectCore
{
    /// <summary>
    /// The session: who is logged in, in which mandant and company, with the company's settings.
    /// Filled by config.init and config.initFirma.
    /// </summary>
    public static partial class userClass
    {
        public static string userID = "0";
        public static string userName = "";
        public static int mandID;
        public static string mandName = "";
        public static string mandDB = "";
        public static string kFirma = "0";
        public static bool demoLogin;

        // The company's settings (dbo.vopfirma).
        public static string mahnSpeichern = "False";
        public static string JTLstufeZahlungsziel = "";
        public static string FristZahlungsziel = "";
        public static string JTLkeyZahlungsziel = "";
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
        /// Whether cases in dunning may be handed on to collection from the list.
        /// </summary>
        public static bool ueberAllInkasso;
        /// <summary>
        /// The lowest credit score at which an order counts as safe.
        /// </summary>
        public static int csafe_boniValue;

        /// <summary>
        /// The user's rights in the ERP.
        /// </summary>
        public static JtlRechte JTLUserRechte = new JtlRechte(0, false);

        /// <summary>
        /// The collection service's login per company (key: kFirma).
        /// </summary>
        public static Dictionary<string, vopLoginClass> belmefenLoginData = new Dictionary<string, vopLoginClass>();

        /// <summary>
        /// The mail settings per company (key: kFirma).
        /// </summary>
        public static Dictionary<string, vopEmailClass> belmefenEmailData = new Dictionary<string, vopEmailClass>();
    }

    public class vopLoginClass
    {
        /// <summary>
        /// internID1:internID2, the login the service knows the company by.
        /// </summary>
        public string user = "";
        /// <summary>
        /// MD5 of authcodeplain, as the service takes it.
        /// </summary>
        public string authCode = "";
        public string authcodeplain = "";
        public string internID1 = "";
        public string internID2 = "";
        public string internID3 = "";
        public string NameFirma = "";
    }

    public class vopEmailClass
    {
        public string cBCC = "";
    }
}
