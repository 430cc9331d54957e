// Plain stand-in for the maker's web services (collection service, credit gateway), which cannot
// be had here. This file: what the stand-in holds (accounts, cases, changes, the gateway's users
// and requests), kept in <data>/state.json, and the first contents of that file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;

namespace ServicesStandIn
{
    /// <summary>
    /// Everything the stand-in holds; saved as state.json in the data folder after each change.
    /// A tester may edit that file while the stand-in is stopped.
    /// </summary>
    public class ServiceState
    {
        /// <summary>Companies registered with the collection service.</summary>
        public List<Account> Accounts = new List<Account>();
        /// <summary>Every order (newOrder) the service took, in the order received.</summary>
        public List<ReceivedOrder> Orders = new List<ReceivedOrder>();
        /// <summary>Cases (reminder ZE, dunning MA, collection IN) per account and kRechnung.</summary>
        public List<Case> Cases = new List<Case>();
        /// <summary>Every change (addNewChange) the service took, in the order received.</summary>
        public List<Change> Changes = new List<Change>();
        /// <summary>The service's own invoices and statements of a case, sent by SynchRechnung.</summary>
        public List<ServiceInvoice> Invoices = new List<ServiceInvoice>();
        /// <summary>Documents (invoice PDFs) handed over by uploadDokument; the bytes lie in documents/.</summary>
        public List<UploadedDocument> Documents = new List<UploadedDocument>();
        /// <summary>Messages to a case's worker (nachichtSB).</summary>
        public List<Nachricht> Nachrichten = new List<Nachricht>();
        /// <summary>Version reports (version_statistic).</summary>
        public List<VersionReport> VersionReports = new List<VersionReport>();

        /// <summary>The credit gateway's users with their projects and Kennziffern.</summary>
        public List<GatewayUser> GatewayUsers = new List<GatewayUser>();
        /// <summary>Credit checks asked of the gateway (their ids answer follow-ups).</summary>
        public List<GatewayRequest> GatewayRequests = new List<GatewayRequest>();
        /// <summary>Credit-limit resets the gateway took.</summary>
        public List<KreditlimitReset> KreditlimitResets = new List<KreditlimitReset>();
        /// <summary>Companies the gateway knows besides those it is asked about (for hit lists).</summary>
        public List<RegisteredCompany> CompanyRegister = new List<RegisteredCompany>();

        public int NextAccountNumber = 3;
        public int NextGatewayRequestId = 5001;
        public int NextDocumentId = 1;
    }

    public class Nachricht
    {
        public string User;
        public string KRechnung;
        public string Text;
        public DateTime Received;
    }

    public class Account
    {
        /// <summary>internID1:internID2, the login the service knows the company by.</summary>
        public string User;
        public string InternID1;
        public string InternID2;
        public string InternID3;
        /// <summary>The auth code as handed out (dbo.vopfirma.cAuthCode); calls send its MD5.</summary>
        public string AuthCode;
        public string Firma;
        public string Strasse;
        public string PLZ;
        public string Ort;
        public string Land;
        public string EMail;
        public string Telefon;
        public string Ansprechpartner;
        public DateTime Registered;
    }

    public class ReceivedOrder
    {
        public string User;
        public string KRechnung;
        public string AuftragsNr;
        public string Art;
        public DateTime Received;
        /// <summary>The order XML as received (after both decodings).</summary>
        public string OrderXml;
    }

    public class Debtor
    {
        public string KundenNr = "";
        public string Firma = "";
        public string Anrede = "";
        public string Titel = "";
        public string Vorname = "";
        public string Name = "";
        public string Strasse = "";
        public string AdressZusatz = "";
        public string PLZ = "";
        public string Ort = "";
        public string Land = "";
        public string Tel = "";
        public string Fax = "";
        public string Mobil = "";
        public string EMail = "";
        public string Geburtstag = "";
        public string ZHaenden = "";
    }

    public class Case
    {
        public string User;
        public string KRechnung;
        /// <summary>ZE payment reminder, MA dunning (Mahnservice), IN collection (Inkasso).</summary>
        public string Art;
        public string RechnungsNr = "";
        public string AuftragsNr = "";
        public string RechnungsDatum = "";
        /// <summary>The invoice's value as ordered (the main claim).</summary>
        public decimal Betrag;
        /// <summary>What was open when the order came.</summary>
        public decimal OffenBeiAuftrag;
        public DateTime Received;
        public DateTime Updated;
        public Debtor Debtor = new Debtor();
        /// <summary>Options sent with the order (AdditionalInformations), by type.</summary>
        public Dictionary<string, string> Optionen = new Dictionary<string, string>();

        // What the service's own work on the case set (0/1); a tester may set them.
        public int Titel;
        public int TZV;
        public int Adresse;
        /// <summary>Closed by the service whatever is still open (null: closed once nothing is open).</summary>
        public int? Erledigt;
        /// <summary>Date of the enforcement order (Vollstreckungsbescheid) when Titel is 1.</summary>
        public string VBDatum = "";
        public string VBText = "";
        public decimal Kosten;
        public decimal Zinsen;
        public string Sachbearbeiter = "Sachbearbeitung";
    }

    public class Change
    {
        public string User;
        public string KRechnung;
        public DateTime Received;
        /// <summary>INSERT, UPDATE or DELETE.</summary>
        public string Action;
        /// <summary>Zahlung, Gutschrift or Rechnung.</summary>
        public string Art;
        public string RgNr;
        public string KorrekturNr;
        public string DErstellt;
        /// <summary>The amount as sent (payments and credit notes are negative).</summary>
        public string Betrag;
        /// <summary>All 31 values as sent, by parameter name.</summary>
        public Dictionary<string, string> Werte = new Dictionary<string, string>();
    }

    public class ServiceInvoice
    {
        public string User;
        public string KRechnung;
        public string kLaufnr;
        public string nRechja;
        public string nRechnr;
        /// <summary>yyyyMMdd</summary>
        public string dDatum;
        public string fUSt = "0.00";
        public string fSumme = "0.00";
        public string cRechtext = "";
        public string cName1 = "";
        public string cName2 = "";
        public string cStrasse = "";
        public string cPLZ = "";
        public string cOrt = "";
        /// <summary>Base64 of the document (empty: none).</summary>
        public string blob = "";
        public string fZEGL = "0.00";
        public string fZEVOP = "0.00";
        public string fVorschuss = "0.00";
        public string fValue = "0.00";
        public string fAusgezahlt = "0.00";
        public string ckommentar = "";
        public string cRichtung = "";
        public string cTransaktion = "";
        public List<ServiceInvoicePosition> rechpos = new List<ServiceInvoicePosition>();
    }

    public class ServiceInvoicePosition
    {
        public string nZNR = "1";
        public string nArtzeile = "1";
        public string fMingeb = "0.00";
        public string fMaxgeb = "0.00";
        public string cGebtext = "";
        public string fGebuehr = "0.00";
        public string fGebuehr1 = "0.00";
    }

    public class UploadedDocument
    {
        public int Id;
        public string User;
        public string KRechnung;
        public string Art;
        public string RechnungsNr;
        public int Bytes;
        /// <summary>Path below the data folder.</summary>
        public string File;
        public DateTime Received;
    }

    public class VersionReport
    {
        public string Token;
        public string Version;
        public string ErpVersion;
        public string Firma;
        public string Produkt;
        public DateTime Received;
    }

    public class GatewayUser
    {
        public string User;
        /// <summary>Plain; a login may send it plain or as its MD5.</summary>
        public string Password;
        public List<GatewayProject> Projects = new List<GatewayProject>();
        public List<GatewayKennziffer> Kennziffern = new List<GatewayKennziffer>();
    }

    public class GatewayProject
    {
        public string userprojectid;
        public string bezeichnung;
    }

    public class GatewayKennziffer
    {
        public string id;
        public string bezeichnung;
    }

    public class GatewayRequest
    {
        public int Id;
        /// <summary>B2C (consumer) or B2B (business).</summary>
        public string Kind;
        public string User;
        public DateTime Received;
        /// <summary>The values sent, by parameter name.</summary>
        public Dictionary<string, string> Werte = new Dictionary<string, string>();
        /// <summary>Whether a follow-up was asked for (B2C without birth date).</summary>
        public bool Nachbehandlung;
    }

    public class KreditlimitReset
    {
        public string User;
        public string ExtBestellNr;
        public string Betrag;
        public decimal BetragWert;
        public DateTime Received;
    }

    public class RegisteredCompany
    {
        public string Name;
        public string Strasse;
        public string PLZ;
        public string Ort;
    }

    /// <summary>
    /// Loading, saving and the first contents of the state.
    /// </summary>
    public static class StateStore
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            Formatting = Formatting.Indented,
            DateFormatString = "yyyy-MM-ddTHH:mm:ss",
            Culture = CultureInfo.InvariantCulture,
            // Lists in a newly created object are filled from the file, not added to.
            ObjectCreationHandling = ObjectCreationHandling.Replace
        };

        public static ServiceState Load(string file)
        {
            if (!File.Exists(file))
            {
                var state = Initial(DateTime.Today);
                Save(file, state);
                return state;
            }
            return JsonConvert.DeserializeObject<ServiceState>(File.ReadAllText(file), Settings) ?? new ServiceState();
        }

        public static void Save(string file, ServiceState state)
        {
            var tmp = file + ".tmp";
            File.WriteAllText(tmp, JsonConvert.SerializeObject(state, Settings));
            if (File.Exists(file))
            {
                File.Delete(file);
            }
            File.Move(tmp, file);
        }

        public static string ToJson(object value)
        {
            return JsonConvert.SerializeObject(value, Settings);
        }

        public static T Copy<T>(T value)
        {
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value, Settings), Settings);
        }

        /// <summary>
        /// The first state: the accounts and cases of the SQL stand-in's sample data (the companies
        /// registered in its dbo.vopfirma and the cases of its dbo.vopAuftrag/vopStatus), two
        /// gateway users and a few companies the gateway knows.
        /// </summary>
        public static ServiceState Initial(DateTime today)
        {
            var s = new ServiceState();
            s.Accounts.Add(new Account
            {
                User = "10001:20001", InternID1 = "10001", InternID2 = "20001", InternID3 = "30001", AuthCode = "demo-muster-1",
                Firma = "Muster Handels GmbH", Land = "Deutschland", Registered = today.AddDays(-400)
            });
            s.Accounts.Add(new Account
            {
                User = "10002:20002", InternID1 = "10002", InternID2 = "20002", InternID3 = "30002", AuthCode = "demo-nordlicht-1",
                Firma = "Nordlicht Technik GmbH", Land = "Deutschland", Registered = today.AddDays(-300)
            });

            const string muster = "10001:20001";
            // Reminders (ZE): R-1008, R-1009 and the cleared R-1014.
            s.Cases.Add(SeedCase(muster, "8", "ZE", "R-1008", "AU-1008", today.AddDays(-40), 95.20m, 95.20m, today.AddDays(-20),
                Person("K-10008", "Hoffmann Versand", "Frau", "Sophie", "Hoffmann", "Am Ring 9", "90402", "Nürnberg", "038 123456", "sophie.hoffmann@example.invalid")));
            s.Cases.Add(SeedCase(muster, "9", "ZE", "R-1009", "AU-1009", today.AddDays(-55), 107.10m, 107.10m, today.AddDays(-35),
                Person("K-10009", "", "Herr", "Leon", "Schulz", "Kirchgasse 3", "60311", "Frankfurt am Main", "039 123456", "leon.schulz@example.invalid")));
            s.Cases.Add(SeedCase(muster, "14", "ZE", "R-1014", "AU-1014", today.AddDays(-90), 119.00m, 119.00m, today.AddDays(-70),
                Person("K-10004", "", "Frau", "Lena", "Weber", "Gartenstraße 5", "50667", "Köln", "034 123456", "lena.weber@example.invalid")));
            // Dunning (MA): R-1010 with a payment of 200.00 reported, R-1011 paid in full.
            s.Cases.Add(SeedCase(muster, "10", "MA", "R-1010", "AU-1010", today.AddDays(-100), 952.00m, 952.00m, today.AddDays(-80),
                Person("K-10010", "", "Frau", "Anna", "Koch", "Wiesenweg 15", "28195", "Bremen", "040 123456", "anna.koch@example.invalid")));
            s.Changes.Add(SeedPayment(muster, "10", "R-1010", today.AddDays(-20), -200.00m, today.AddDays(-5)));
            var c11 = SeedCase(muster, "11", "MA", "R-1011", "AU-1011", today.AddDays(-150), 357.00m, 357.00m, today.AddDays(-130),
                Person("K-10001", "", "Herr", "Max", "Mustermann", "Hauptstraße 1", "10115", "Berlin", "031 123456", "max.mustermann@example.invalid"));
            c11.Debtor.Geburtstag = "1980-04-12";
            s.Cases.Add(c11);
            s.Changes.Add(SeedPayment(muster, "11", "R-1011", today.AddDays(-60), -357.00m, today.AddDays(-60)));
            // Collection (IN): R-1012 under an instalment agreement, R-1013 titled and closed with
            // 200.00 uncollected.
            var c12 = SeedCase(muster, "12", "IN", "R-1012", "AU-1012", today.AddDays(-200), 1428.00m, 1428.00m, today.AddDays(-180),
                Person("K-10002", "", "Frau", "Erika", "Beispiel", "Lindenweg 7", "20095", "Hamburg", "032 123456", "erika.beispiel@example.invalid"));
            c12.TZV = 1;
            c12.Updated = today.AddDays(-2);
            s.Cases.Add(c12);
            var c13 = SeedCase(muster, "13", "IN", "R-1013", "AU-1013", today.AddDays(-250), 357.00m, 357.00m, today.AddDays(-230),
                Person("K-10003", "Schmidt Bürobedarf", "Herr", "Jonas", "Schmidt", "Bahnhofstraße 23", "80331", "München", "033 123456", "jonas.schmidt@example.invalid"));
            c13.Titel = 1;
            c13.VBDatum = today.AddDays(-150).ToString("dd.MM.yyyy");
            c13.VBText = "Vollstreckungsbescheid Amtsgericht, Hauptforderung 357,00 EUR";
            c13.Erledigt = 1;
            c13.Updated = today.AddDays(-90);
            s.Cases.Add(c13);
            s.Changes.Add(SeedPayment(muster, "13", "R-1013", today.AddDays(-120), -157.00m, today.AddDays(-120)));
            s.Invoices.Add(new ServiceInvoice
            {
                User = muster, KRechnung = "13", kLaufnr = "1", nRechja = today.AddDays(-90).Year.ToString(), nRechnr = "1",
                dDatum = today.AddDays(-90).ToString("yyyyMMdd"), fUSt = "0.00", fSumme = "157.00",
                cRechtext = "Abrechnung Inkasso R-1013", cName1 = "Muster Handels GmbH", cName2 = "Jonas Schmidt",
                cStrasse = "Bahnhofstraße 23", cPLZ = "80331", cOrt = "München", fZEGL = "157.00", fZEVOP = "157.00",
                fVorschuss = "0.00", fValue = "157.00", fAusgezahlt = "157.00", ckommentar = "Vorgang abgeschlossen, Rest uneinbringlich",
                cRichtung = "A", cTransaktion = "AUSZAHLUNG",
                rechpos = { new ServiceInvoicePosition { nZNR = "1", nArtzeile = "1", cGebtext = "Zahlungseingang Schuldner", fGebuehr = "157.00" } }
            });

            // The second mandant's company: R-2005 in dunning.
            s.Cases.Add(SeedCase("10002:20002", "5", "MA", "RN-2005", "AU-2005", today.AddDays(-110), 178.50m, 178.50m, today.AddDays(-90),
                Person("NK-505", "", "Herr", "Jan", "Carstens", "Fischerstraße 6", "18055", "Rostock", "035 123456", "jan.carstens@example.invalid")));
            s.Cases[s.Cases.Count - 1].Updated = today.AddDays(-3);

            s.GatewayUsers.Add(new GatewayUser
            {
                User = "gateway-demo",
                Password = "demo-gateway-1",
                Projects =
                {
                    new GatewayProject { userprojectid = "1", bezeichnung = "Onlineshop Privatkunden" },
                    new GatewayProject { userprojectid = "2", bezeichnung = "Rechnungskauf Neukunden" }
                },
                Kennziffern = { new GatewayKennziffer { id = "KZ-1001", bezeichnung = "Firmenauskunft Standard" } }
            });
            s.GatewayUsers.Add(new GatewayUser
            {
                User = "gateway-reseller",
                Password = "demo-reseller-1",
                Projects = { new GatewayProject { userprojectid = "-1", bezeichnung = "Reselling" } }
            });

            s.CompanyRegister.Add(new RegisteredCompany { Name = "Schmidt Bürobedarf GmbH", Strasse = "Bahnhofstraße 23", PLZ = "80331", Ort = "München" });
            s.CompanyRegister.Add(new RegisteredCompany { Name = "Schmidt & Partner Bürotechnik KG", Strasse = "Leopoldstraße 40", PLZ = "80802", Ort = "München" });
            s.CompanyRegister.Add(new RegisteredCompany { Name = "Fischer & Co. KG", Strasse = "Schillerplatz 2", PLZ = "70173", Ort = "Stuttgart" });
            s.CompanyRegister.Add(new RegisteredCompany { Name = "Hoffmann Versand e.K.", Strasse = "Am Ring 9", PLZ = "90402", Ort = "Nürnberg" });
            return s;
        }

        private static Debtor Person(string kundenNr, string firma, string anrede, string vorname, string name, string strasse,
            string plz, string ort, string tel, string mail)
        {
            return new Debtor
            {
                KundenNr = kundenNr, Firma = firma, Anrede = anrede, Vorname = vorname, Name = name, Strasse = strasse,
                PLZ = plz, Ort = ort, Land = "Deutschland", Tel = tel, EMail = mail
            };
        }

        private static Case SeedCase(string user, string kRechnung, string art, string rechnungsNr, string auftragsNr,
            DateTime rechnungsDatum, decimal betrag, decimal offen, DateTime received, Debtor debtor)
        {
            return new Case
            {
                User = user, KRechnung = kRechnung, Art = art, RechnungsNr = rechnungsNr, AuftragsNr = auftragsNr,
                RechnungsDatum = rechnungsDatum.ToString("yyyy-MM-dd"), Betrag = betrag, OffenBeiAuftrag = offen,
                Received = received, Updated = received, Debtor = debtor
            };
        }

        private static Change SeedPayment(string user, string kRechnung, string rechnungsNr, DateTime paid, decimal betrag, DateTime received)
        {
            var change = new Change
            {
                User = user, KRechnung = kRechnung, Received = received, Action = "INSERT", Art = "Zahlung", RgNr = rechnungsNr,
                KorrekturNr = "0", DErstellt = paid.ToString("dd.MM.yyyy HH:mm:ss"),
                Betrag = betrag.ToString("0.00", CultureInfo.InvariantCulture)
            };
            change.Werte["kRechnung"] = kRechnung;
            change.Werte["betrag"] = change.Betrag;
            return change;
        }
    }
}
