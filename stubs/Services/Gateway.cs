// Plain stand-in for the maker's credit gateway (SOAP, behind TELVORIX.gatewayAPI.VOPservice and
// PriveRel.wsvop.VOPservice), which cannot be had here. Scores are worked out from the name and
// address sent (the same input gives the same score); licence questions are always refused.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace ServicesStandIn
{
    public class Gateway
    {
        /// <summary>Scores from here on count as bad (0..999, lower is better).</summary>
        public const int Grenze = 500;

        private const string LoginFehler = "Login fehlgeschlagen";
        private readonly Server _server;

        public Gateway(Server server)
        {
            _server = server;
        }

        private ServiceState State => _server.State;

        public static readonly string[] Methods =
        {
            "checkLogin", "getProject", "getKennziffern", "getSCHUFAB2C", "getSCHUFAnachb", "getSCHUFAB2BTrefferliste",
            "getSCHUFAB2BVK", "businessScore", "resetKreditlimit", "checkLizenz"
        };

        public static readonly string[] B2CParameters =
        {
            "user", "passwd", "projectid", "quelle", "vorname", "nachname", "geschlecht", "gebdatum", "strasse", "plz", "ort",
            "zusatz1", "zusatz2", "zusatz3", "bestellwert", "abweichendeLieferadresse", "lplz", "lstrasse", "lort", "lland",
            "land", "zusatz4", "zusatz5", "zusatz6"
        };

        public static readonly string[] B2BParameters =
        {
            "user", "passwd", "kennziffer", "art", "id", "name", "strasse", "plz", "ort", "produkt"
        };

        /// <summary>
        /// Whether a method asks about a licence, a premium key, the pro version or "all
        /// functions": such questions are always refused.
        /// </summary>
        public static bool IsLicenceQuestion(string method)
        {
            var m = (method ?? "").ToLowerInvariant();
            return m.Contains("lizenz") || m.Contains("licen") || m.Contains("premium") || m.Contains("proversion")
                   || m.Contains("allefunktionen") || m.Contains("freischalt") || m.Contains("activat");
        }

        public object Handle(SoapRequest r)
        {
            switch (r.Method)
            {
                case "checkLogin": return Login(r) != null;
                case "getProject": return GetProject(r);
                case "getKennziffern": return GetKennziffern(r);
                case "getSCHUFAB2C": return B2C(r);
                case "getSCHUFAnachb": return Nachbehandlung(r);
                case "getSCHUFAB2BTrefferliste": return Trefferliste(r);
                case "getSCHUFAB2BVK": return B2B(r);
                case "businessScore": return BusinessScore(r);
                case "resetKreditlimit": return ResetKreditlimit(r);
            }
            if (IsLicenceQuestion(r.Method))
            {
                return false;
            }
            throw new SoapFaultException("Unbekannte Methode " + r.Method);
        }

        /// <summary>
        /// The gateway user when passwd is the password or its MD5; else null. A company
        /// registered with the collection service logs in with its service account
        /// (internID1:internID2 and the auth code, as the main program's consumer check sends it),
        /// as a user without projects or Kennziffern.
        /// </summary>
        public GatewayUser Login(SoapRequest r)
        {
            var user = State.GatewayUsers.FirstOrDefault(u => u.User == r["user"]);
            var passwd = r["passwd"];
            if (user == null)
            {
                var account = _server.Collection.Authenticate(r["user"], passwd);
                return account == null ? null : new GatewayUser { User = account.User };
            }
            if (passwd == "" || string.IsNullOrEmpty(user.Password))
            {
                return null;
            }
            return passwd == user.Password || string.Equals(passwd, CollectionService.Md5Hex(user.Password), StringComparison.OrdinalIgnoreCase)
                ? user
                : null;
        }

        private object GetProject(SoapRequest r)
        {
            var user = Login(r);
            if (user == null)
            {
                return new SoapList("projectZeile", new[] { new SoapRecord().Add("Error", LoginFehler) });
            }
            var projects = user.Projects.Where(p => r["projectid"] == "" || r["projectid"] == "0" || p.userprojectid == r["projectid"]).ToList();
            if (projects.Count == 0)
            {
                return new SoapList("projectZeile", new[] { new SoapRecord().Add("Error", "Bitte definieren Sie zuerst ihre Projekte.") });
            }
            return new SoapList("projectZeile", projects.Select(p => new SoapRecord().Add("userprojectid", p.userprojectid).Add("bezeichnung", p.bezeichnung)));
        }

        private object GetKennziffern(SoapRequest r)
        {
            var user = Login(r);
            if (user == null)
            {
                throw new SoapFaultException(LoginFehler);
            }
            return new SoapList("kennziffer", user.Kennziffern.Select(k => new SoapRecord().Add("id", k.id).Add("bezeichnung", k.bezeichnung)));
        }

        private GatewayRequest Remember(string kind, GatewayUser user, SoapRequest r, IEnumerable<string> names)
        {
            var request = new GatewayRequest { Id = State.NextGatewayRequestId++, Kind = kind, User = user.User, Received = DateTime.Now };
            foreach (var name in names.Where(n => n != "passwd"))
            {
                request.Werte[name] = r[name];
            }
            State.GatewayRequests.Add(request);
            return request;
        }

        private static string Wert(GatewayRequest request, string name)
        {
            string value;
            return request.Werte.TryGetValue(name, out value) ? value ?? "" : "";
        }

        /// <summary>
        /// A score 0..999 (lower is better) worked out from the given values: the same person or
        /// company at the same address always gets the same score.
        /// </summary>
        public static int Score(params string[] values)
        {
            var key = string.Join("|", values.Select(v => (v ?? "").Trim().ToLowerInvariant()));
            using (var md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(key));
                return (int)(BitConverter.ToUInt32(hash, 0) % 1000);
            }
        }

        /// <summary>The score range: A (0..76) to M (924..999).</summary>
        public static string Bereich(int score)
        {
            return ((char)('A' + Math.Min(12, score * 13 / 1000))).ToString();
        }

        private static int B2CScore(GatewayRequest q)
        {
            return Score(Wert(q, "vorname"), Wert(q, "nachname"), Wert(q, "gebdatum"), Wert(q, "strasse"), Wert(q, "plz"), Wert(q, "ort"));
        }

        private static int B2BScore(GatewayRequest q)
        {
            return Score(Wert(q, "name"), Wert(q, "strasse"), Wert(q, "plz"), Wert(q, "ort"));
        }

        private static SoapRecord SchufaError(string error)
        {
            return new SoapRecord().Add("Error", error).Add("Scorewert", "").Add("Scorebereich", "").Add("ergebnis", "")
                .Add("nachbehandlung", "Nein").Add("nachbehandlungID", "0");
        }

        private static SoapRecord SchufaResult(int score, int nachbehandlungID)
        {
            return new SoapRecord()
                .Add("Scorewert", score.ToString())
                .Add("Scorebereich", Bereich(score))
                .Add("ergebnis", score < Grenze ? ":green" : ":red")
                .Add("nachbehandlung", "Nein")
                .Add("nachbehandlungID", nachbehandlungID.ToString());
        }

        /// <summary>
        /// Consumer check: needs a name and an address; without a birth date the person cannot be
        /// identified at once, so the answer asks for a follow-up (getSCHUFAnachb with its id).
        /// </summary>
        private object B2C(SoapRequest r)
        {
            var user = Login(r);
            if (user == null)
            {
                return SchufaError(LoginFehler);
            }
            if (r["nachname"].Trim() == "" || r["strasse"].Trim() == "" || (r["plz"].Trim() == "" && r["ort"].Trim() == ""))
            {
                return SchufaError("Anfrage unvollständig: Name und Anschrift erforderlich");
            }
            var q = Remember("B2C", user, r, B2CParameters);
            if (r["gebdatum"].Trim() == "")
            {
                q.Nachbehandlung = true;
                _server.Save();
                return new SoapRecord().Add("Scorewert", "").Add("Scorebereich", "").Add("ergebnis", "")
                    .Add("nachbehandlung", "Ja").Add("nachbehandlungID", q.Id.ToString());
            }
            _server.Save();
            return SchufaResult(B2CScore(q), 0);
        }

        private object Nachbehandlung(SoapRequest r)
        {
            var user = Login(r);
            if (user == null)
            {
                return SchufaError(LoginFehler);
            }
            int id;
            var q = int.TryParse(r["id"].Trim(), out id) ? State.GatewayRequests.FirstOrDefault(x => x.Id == id && x.User == user.User) : null;
            if (q == null)
            {
                return SchufaError("Unbekannte Anfrage " + r["id"]);
            }
            return SchufaResult(q.Kind == "B2B" ? B2BScore(q) : B2CScore(q), q.Id);
        }

        private bool KennzifferGueltig(GatewayUser user, string kennziffer)
        {
            return kennziffer == "-1"
                ? user.Projects.Any(p => p.userprojectid == "-1")
                : user.Kennziffern.Any(k => k.id == kennziffer);
        }

        private static string[] Woerter(string name)
        {
            var rechtsformen = new HashSet<string> { "gmbh", "kg", "ag", "co", "ohg", "gbr", "ek", "e.k.", "und", "mbh", "ug", "&" };
            return (name ?? "").ToLowerInvariant()
                .Split(new[] { ' ', ',', '-', '/', '(', ')' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(w => w.Trim('.'))
                .Where(w => w.Length >= 3 && !rechtsformen.Contains(w))
                .Distinct()
                .ToArray();
        }

        /// <summary>
        /// Hit list for a business: the company as sent (quality 100), then the companies the
        /// gateway knows whose name shares a word with it (quality by the share of words).
        /// </summary>
        private object Trefferliste(SoapRequest r)
        {
            var user = Login(r);
            Func<string, SoapList> error = text => new SoapList("treffer", new[] { new SoapRecord().Add("error", text) });
            if (user == null)
            {
                return error(LoginFehler);
            }
            if (!KennzifferGueltig(user, r["kennziffer"]))
            {
                return error("Kennziffer " + r["kennziffer"] + " ist nicht freigeschaltet");
            }
            var firma = r["firma"].Trim();
            if (firma == "")
            {
                return error("Keine Firma angegeben");
            }

            var hits = new List<SoapRecord>
            {
                new SoapRecord().Add("id", "B2B-" + Score(firma, r["plz"]).ToString("000") + Score(r["strasse"], firma).ToString("000"))
                    .Add("name", firma).Add("strasse", r["strasse"]).Add("plz", r["plz"]).Add("ort", r["ort"]).Add("trefferguete", "100")
            };
            var gesucht = Woerter(firma);
            for (var i = 0; i < State.CompanyRegister.Count; i++)
            {
                var company = State.CompanyRegister[i];
                if (string.Equals(company.Name, firma, StringComparison.OrdinalIgnoreCase) && company.PLZ == r["plz"])
                {
                    continue;
                }
                var woerter = Woerter(company.Name);
                var gemeinsam = woerter.Intersect(gesucht).Count();
                if (gemeinsam == 0)
                {
                    continue;
                }
                var guete = 100 * gemeinsam / Math.Max(woerter.Length, gesucht.Length);
                if (company.PLZ == r["plz"])
                {
                    guete = Math.Min(99, guete + 10);
                }
                hits.Add(new SoapRecord().Add("id", "REG-" + (i + 1)).Add("name", company.Name).Add("strasse", company.Strasse)
                    .Add("plz", company.PLZ).Add("ort", company.Ort).Add("trefferguete", Math.Min(99, guete).ToString()));
            }
            return new SoapList("treffer", hits.Take(1).Concat(hits.Skip(1).OrderByDescending(h => int.Parse((string)h.Fields.Last().Value))));
        }

        /// <summary>
        /// Business check of a hit: the score is worked out from the company's name and address;
        /// its id (nachbehandlungID) answers businessScore later.
        /// </summary>
        private object B2B(SoapRequest r)
        {
            var user = Login(r);
            if (user == null)
            {
                return SchufaError(LoginFehler);
            }
            if (!KennzifferGueltig(user, r["kennziffer"]))
            {
                return SchufaError("Kennziffer " + r["kennziffer"] + " ist nicht freigeschaltet");
            }
            if (r["name"].Trim() == "" || r["id"].Trim() == "")
            {
                return SchufaError("Anfrage unvollständig: Treffer und Firmenname erforderlich");
            }
            var q = Remember("B2B", user, r, B2BParameters);
            _server.Save();
            return SchufaResult(B2BScore(q), q.Id);
        }

        /// <summary>
        /// The score of an earlier check, rated against boniValue (the company's threshold; the
        /// gateway's own when none is given): below it "positiv", else "negativ".
        /// </summary>
        private object BusinessScore(SoapRequest r)
        {
            var user = Login(r);
            Func<string, SoapRecord> error = text => new SoapRecord().Add("Error", text).Add("scorewert", "").Add("scorebereich", "").Add("bewertung", "");
            if (user == null)
            {
                return error(LoginFehler);
            }
            int id;
            var q = int.TryParse(r["id"].Trim(), out id) ? State.GatewayRequests.FirstOrDefault(x => x.Id == id && x.User == user.User) : null;
            if (q == null)
            {
                return error("Unbekannte Anfrage " + r["id"]);
            }
            var score = q.Kind == "B2B" ? B2BScore(q) : B2CScore(q);
            int grenze;
            if (!int.TryParse(r["boniValue"], out grenze) || grenze <= 0)
            {
                grenze = Grenze;
            }
            return new SoapRecord()
                .Add("scorewert", score.ToString())
                .Add("scorebereich", Bereich(score))
                .Add("bewertung", score < grenze ? "positiv" : "negativ");
        }

        /// <summary>
        /// Takes a paid amount of an order, so the customer's credit limit is freed again.
        /// </summary>
        private object ResetKreditlimit(SoapRequest r)
        {
            var user = Login(r);
            decimal betrag;
            if (user == null || r["extBestellNr"].Trim() == "" || !CollectionService.TryAmount(r["betrag"], out betrag))
            {
                return false;
            }
            State.KreditlimitResets.Add(new KreditlimitReset
            {
                User = user.User, ExtBestellNr = r["extBestellNr"].Trim(), Betrag = r["betrag"], BetragWert = betrag, Received = DateTime.Now
            });
            _server.Save();
            return true;
        }
    }
}
