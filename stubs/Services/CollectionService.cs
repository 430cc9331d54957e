// Plain stand-in for the maker's collection service (SOAP, behind DebitConnectCore.ws.VOPservice),
// which cannot be had here. It answers each call from what it was sent and what it holds.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace ServicesStandIn
{
    public class CollectionService
    {
        private static readonly CultureInfo De = CultureInfo.GetCultureInfo("de-DE");
        private readonly Server _server;

        public CollectionService(Server server)
        {
            _server = server;
        }

        private ServiceState State => _server.State;

        public static readonly string[] Methods =
        {
            "handshake", "addNewChange", "SynchRechnung", "newOrder", "uploadDokument", "registerFirma",
            "version_statistic", "statistik", "getStat", "getVBDaten", "getSchuldner", "getLea", "getFKTO", "nachichtSB"
        };

        /// <summary>
        /// The 31 parameters of addNewChange, in the proxy's order.
        /// </summary>
        public static readonly string[] ChangeParameters =
        {
            "user", "authCode", "art", "rgNr", "cKorrekturNr", "dErstellt", "nZahlungsziel", "nInkassoStatus", "cBezahlt",
            "cKundenNr", "cFirma", "cAnrede", "cTitel", "cVorname", "cName", "cStrasse", "cPLZ", "cOrt", "cLand", "cTel",
            "cFax", "cEMail", "cMobil", "cZHaenden", "cGeburtstag", "nDebitorennr", "cAdressZusatz", "cSperre", "kRechnung",
            "betrag", "action"
        };

        /// <summary>
        /// Answers one call; the caller holds the state's lock.
        /// </summary>
        public object Handle(SoapRequest r)
        {
            switch (r.Method)
            {
                case "handshake": return new SoapRecord().Add("status", "OK");
                case "addNewChange": return AddNewChange(r);
                case "SynchRechnung": return SynchRechnung(r);
                case "newOrder": return NewOrder(r);
                case "uploadDokument": return UploadDokument(r);
                case "registerFirma": return RegisterFirma(r);
                case "version_statistic": return VersionStatistic(r);
                case "statistik": return Statistik(r);
                case "getStat": return GetStat(r);
                case "getVBDaten": return GetVBDaten(r);
                case "getSchuldner": return GetSchuldner(r);
                case "getLea": return GetLea(r);
                case "getFKTO": return GetFKTO(r);
                case "nachichtSB": return NachichtSB(r);
            }
            throw new SoapFaultException("Unbekannte Methode " + r.Method);
        }

        // ------------------------------------------------------------------ accounts

        /// <summary>
        /// The account of user when authCode is the MD5 of its auth code (as the program sends it)
        /// or the auth code itself; else null.
        /// </summary>
        public Account Authenticate(string user, string authCode)
        {
            var account = State.Accounts.FirstOrDefault(a => a.User == (user ?? ""));
            if (account == null || string.IsNullOrEmpty(authCode) || string.IsNullOrEmpty(account.AuthCode))
            {
                return null;
            }
            return authCode == account.AuthCode || string.Equals(authCode, Md5Hex(account.AuthCode), StringComparison.OrdinalIgnoreCase)
                ? account
                : null;
        }

        private Account RequireAccount(SoapRequest r)
        {
            var account = Authenticate(r["user"], r["authCode"]);
            if (account == null)
            {
                throw new SoapFaultException("Login ungültig");
            }
            return account;
        }

        private object RegisterFirma(SoapRequest r)
        {
            if (r["firma"].Trim() == "")
            {
                return new SoapRecord().Add("status", "Error").Add("statusmsg", "Der Firmenname fehlt");
            }
            int n;
            string id1, id2;
            do
            {
                n = State.NextAccountNumber++;
                id1 = (10000 + n).ToString();
                id2 = (20000 + n).ToString();
            } while (State.Accounts.Any(a => a.User == id1 + ":" + id2));

            var code = new byte[8];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(code);
            }
            var account = new Account
            {
                User = id1 + ":" + id2, InternID1 = id1, InternID2 = id2, InternID3 = (30000 + n).ToString(),
                AuthCode = "ac-" + BitConverter.ToString(code).Replace("-", "").ToLowerInvariant(),
                Firma = r["firma"].Trim(), Strasse = r["strasse"], PLZ = r["plz"], Ort = r["ort"], Land = r["land"],
                EMail = r["email"], Telefon = r["telefon"], Ansprechpartner = r["ansprechpartner"], Registered = DateTime.Now
            };
            State.Accounts.Add(account);
            _server.Save();
            return new SoapRecord()
                .Add("status", "OK")
                .Add("statusmsg", "Firma " + account.Firma + " registriert")
                .Add("internID1", account.InternID1)
                .Add("internID2", account.InternID2)
                .Add("internID3", account.InternID3)
                .Add("authCode", account.AuthCode);
        }

        private object VersionStatistic(SoapRequest r)
        {
            State.VersionReports.Add(new VersionReport
            {
                Token = r["token"], Version = r["version"], ErpVersion = r["erpVersion"], Firma = r["firma"],
                Produkt = r["produkt"], Received = DateTime.Now
            });
            _server.Save();
            return "OK";
        }

        // ------------------------------------------------------------------ orders, documents, changes

        private object NewOrder(SoapRequest r)
        {
            var account = Authenticate(r["user"], r["authCode"]);
            if (account == null)
            {
                return new SoapRecord().Add("status", "Error").Add("statusmsg", "Login ungültig");
            }

            XElement auftrag;
            string xml;
            try
            {
                // The proxy sends the UTF-8 bytes of the base64 of the XML as base64Binary.
                var outer = Encoding.UTF8.GetString(Convert.FromBase64String(r["orderXml"].Trim()));
                try
                {
                    xml = Encoding.UTF8.GetString(Convert.FromBase64String(outer.Trim()));
                }
                catch (FormatException)
                {
                    xml = outer;
                }
                auftrag = XDocument.Parse(xml.TrimStart('\uFEFF')).Descendants().FirstOrDefault(e => e.Name.LocalName == "belmefenAuftrag");
            }
            catch (Exception ex)
            {
                return new SoapRecord().Add("status", "Error").Add("statusmsg", "Auftrags-XML nicht lesbar: " + ex.Message);
            }
            if (auftrag == null)
            {
                return new SoapRecord().Add("status", "Error").Add("statusmsg", "Kein Auftrag (belmefenAuftrag) im XML");
            }

            Func<string, string> f = name => (string)auftrag.Elements().FirstOrDefault(e => e.Name.LocalName == name) ?? "";
            var optionen = new Dictionary<string, string>();
            foreach (var info in auftrag.Descendants().Where(e => e.Name.LocalName == "AdditionalInformation"))
            {
                var type = (string)info.Elements().FirstOrDefault(e => e.Name.LocalName == "type");
                if (!string.IsNullOrEmpty(type))
                {
                    optionen[type] = (string)info.Elements().FirstOrDefault(e => e.Name.LocalName == "value") ?? "";
                }
            }

            var kRechnung = r["kRechnung"].Trim();
            if (f("kRechnung") != "" && f("kRechnung") != kRechnung)
            {
                return new SoapRecord().Add("status", "Error")
                    .Add("statusmsg", "kRechnung " + kRechnung + " passt nicht zum Auftrags-XML (" + f("kRechnung") + ")");
            }
            decimal betrag, offen;
            if (!TryAmount(f("fBetrag"), out betrag) || !TryAmount(f("fOffen") == "" ? f("fBetrag") : f("fOffen"), out offen))
            {
                return new SoapRecord().Add("status", "Error").Add("statusmsg", "Betrag fehlt oder ist nicht lesbar");
            }
            if (f("cName") == "" && f("cFirma") == "")
            {
                return new SoapRecord().Add("status", "Error").Add("statusmsg", "Name des Schuldners fehlt");
            }

            string art;
            if (!optionen.TryGetValue("auftragsart", out art) || art == "")
            {
                art = "AUFTRAG";
            }
            art = art.ToUpperInvariant();
            var now = DateTime.Now;
            State.Orders.Add(new ReceivedOrder
            {
                User = account.User, KRechnung = kRechnung, AuftragsNr = r["auftragsNr"], Art = art, Received = now, OrderXml = xml
            });

            var rechnungsNr = f("cRechnungsNr");
            string message;
            if (art == "ZE" || art == "MA" || art == "IN")
            {
                var c = FindCase(account.User, kRechnung);
                if (c == null)
                {
                    c = new Case { User = account.User, KRechnung = kRechnung, Received = now };
                    State.Cases.Add(c);
                    message = "Auftrag " + art + " zu Rechnung " + rechnungsNr + " angenommen";
                }
                else
                {
                    message = "Auftrag " + art + " zu Rechnung " + rechnungsNr + " übernommen (bisher " + c.Art + ")";
                }
                c.Art = art;
                c.RechnungsNr = rechnungsNr;
                c.AuftragsNr = r["auftragsNr"] != "" ? r["auftragsNr"] : f("cAuftragsNr");
                c.RechnungsDatum = f("dRechnungsDatum");
                c.Betrag = betrag;
                c.OffenBeiAuftrag = offen;
                c.Updated = now;
                c.Optionen = optionen;
                c.Debtor = new Debtor
                {
                    KundenNr = f("cKundenNr"), Firma = f("cFirma"), Anrede = f("cAnrede"), Vorname = f("cVorname"),
                    Name = f("cName"), Strasse = f("cStrasse"), PLZ = f("cPLZ"), Ort = f("cOrt"), Land = f("cLand"),
                    EMail = f("cEMail"), Tel = f("cTel")
                };
            }
            else
            {
                message = "Auftrags-XML zu Rechnung " + rechnungsNr + " geprüft (Art " + art + ", kein Vorgang angelegt)";
            }
            _server.Save();
            return new SoapRecord().Add("status", "OK").Add("statusmsg", message);
        }

        private object UploadDokument(SoapRequest r)
        {
            var account = Authenticate(r["user"], r["authCode"]);
            if (account == null)
            {
                return new SoapRecord().Add("status", "Error").Add("statusmsg", "Login ungültig");
            }
            byte[] bytes;
            try
            {
                bytes = Convert.FromBase64String(r["dokument"].Trim());
            }
            catch (FormatException)
            {
                bytes = new byte[0];
            }
            if (bytes.Length == 0)
            {
                return new SoapRecord().Add("status", "Error").Add("statusmsg", "Kein Dokument");
            }

            var id = State.NextDocumentId++;
            var kRechnung = r["kRechnung"].Trim();
            var relative = Path.Combine("documents", account.User.Replace(':', '-'), kRechnung + "-" + id + ".pdf");
            var file = Path.Combine(_server.DataFolder, relative);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file, bytes);
            State.Documents.Add(new UploadedDocument
            {
                Id = id, User = account.User, KRechnung = kRechnung, Art = r["art"], RechnungsNr = r["rechnungsNr"],
                Bytes = bytes.Length, File = relative, Received = DateTime.Now
            });
            var c = FindCase(account.User, kRechnung);
            if (c != null)
            {
                c.Updated = DateTime.Now;
            }
            _server.Save();
            return new SoapRecord().Add("status", "OK").Add("statusmsg", "Dokument " + r["rechnungsNr"] + " erhalten");
        }

        private object AddNewChange(SoapRequest r)
        {
            var account = Authenticate(r["user"], r["authCode"]);
            if (account == null)
            {
                return new SoapRecord().Add("status", "InvalidLogin");
            }
            var action = r["action"].ToUpperInvariant();
            if (action != "INSERT" && action != "UPDATE" && action != "DELETE")
            {
                return new SoapRecord().Add("status", "InvalidAction");
            }
            if (r["kRechnung"].Trim() == "")
            {
                return new SoapRecord().Add("status", "InvalidEntry");
            }

            var change = new Change
            {
                User = account.User, KRechnung = r["kRechnung"].Trim(), Received = DateTime.Now, Action = action, Art = r["art"],
                RgNr = r["rgNr"], KorrekturNr = r["cKorrekturNr"], DErstellt = r["dErstellt"], Betrag = r["betrag"]
            };
            foreach (var name in ChangeParameters.Where(n => n != "authCode"))
            {
                change.Werte[name] = r[name];
            }
            State.Changes.Add(change);

            // A change that carries the debtor's address brings the case's debtor up to date.
            var c = FindCase(account.User, change.KRechnung);
            if (c != null && action != "DELETE" && r["cName"] != "")
            {
                var d = c.Debtor;
                d.KundenNr = Keep(d.KundenNr, r["cKundenNr"]);
                d.Firma = r["cFirma"];
                d.Anrede = r["cAnrede"];
                d.Titel = r["cTitel"];
                d.Vorname = r["cVorname"];
                d.Name = r["cName"];
                d.Strasse = r["cStrasse"];
                d.AdressZusatz = r["cAdressZusatz"];
                d.PLZ = r["cPLZ"];
                d.Ort = r["cOrt"];
                d.Land = Keep(d.Land, r["cLand"]);
                d.Tel = Keep(d.Tel, r["cTel"]);
                d.Fax = Keep(d.Fax, r["cFax"]);
                d.EMail = Keep(d.EMail, r["cEMail"]);
                d.Mobil = Keep(d.Mobil, r["cMobil"]);
                d.Geburtstag = Keep(d.Geburtstag, r["cGeburtstag"]);
                d.ZHaenden = Keep(d.ZHaenden, r["cZHaenden"]);
            }
            _server.Save();
            return new SoapRecord().Add("status", "ValidEntry");
        }

        private static string Keep(string old, string sent)
        {
            return string.IsNullOrEmpty(sent) ? old : sent;
        }

        // ------------------------------------------------------------------ the state of a case

        public Case FindCase(string user, string kRechnungOderNr)
        {
            var key = (kRechnungOderNr ?? "").Trim();
            return State.Cases.FirstOrDefault(c => c.User == user && c.KRechnung == key)
                   ?? State.Cases.FirstOrDefault(c => c.User == user && key != "" && c.RechnungsNr == key);
        }

        private Case RequireCase(Account account, string wegen)
        {
            var c = FindCase(account.User, wegen);
            if (c == null)
            {
                throw new SoapFaultException("Akte " + wegen + " nicht gefunden");
            }
            return c;
        }

        public class LedgerEntry
        {
            public string Art;
            public string KorrekturNr;
            public string DErstellt;
            public decimal Betrag;
            public string RgNr;
            public DateTime Received;
        }

        /// <summary>
        /// The payments and credit notes of a case as its changes leave them: an INSERT adds one,
        /// an UPDATE replaces the one of the same kind, number and date, a DELETE removes it.
        /// </summary>
        public List<LedgerEntry> Ledger(Case c)
        {
            var ledger = new List<LedgerEntry>();
            foreach (var ch in State.Changes.Where(x => x.User == c.User && x.KRechnung == c.KRechnung && x.Art != "Rechnung"))
            {
                decimal betrag;
                TryAmount(ch.Betrag, out betrag);
                var same = ledger.Where(e => e.Art == ch.Art && e.KorrekturNr == ch.KorrekturNr && SameDate(e.DErstellt, ch.DErstellt)).ToList();
                switch (ch.Action)
                {
                    case "INSERT":
                        ledger.Add(new LedgerEntry { Art = ch.Art, KorrekturNr = ch.KorrekturNr, DErstellt = ch.DErstellt, Betrag = betrag, RgNr = ch.RgNr, Received = ch.Received });
                        break;
                    case "UPDATE":
                        if (same.Count > 0)
                        {
                            same[0].Betrag = betrag;
                            same[0].Received = ch.Received;
                        }
                        else
                        {
                            ledger.Add(new LedgerEntry { Art = ch.Art, KorrekturNr = ch.KorrekturNr, DErstellt = ch.DErstellt, Betrag = betrag, RgNr = ch.RgNr, Received = ch.Received });
                        }
                        break;
                    case "DELETE":
                        var gone = same.FirstOrDefault(e => e.Betrag == betrag) ?? same.FirstOrDefault();
                        if (gone != null)
                        {
                            ledger.Remove(gone);
                        }
                        break;
                }
            }
            return ledger;
        }

        /// <summary>What the debtor paid or was credited (the changes send these amounts negative).</summary>
        public decimal Bezahlt(Case c)
        {
            return -Ledger(c).Sum(e => e.Betrag);
        }

        public decimal Gesamt(Case c)
        {
            return c.Betrag + c.Kosten + c.Zinsen;
        }

        public decimal Offen(Case c)
        {
            return Math.Round(Gesamt(c) - Bezahlt(c), 2);
        }

        public int Erledigt(Case c)
        {
            return c.Erledigt ?? (Offen(c) <= 0 ? 1 : 0);
        }

        public DateTime LetzteAktivitaet(Case c)
        {
            var last = c.Received > c.Updated ? c.Received : c.Updated;
            foreach (var ch in State.Changes.Where(x => x.User == c.User && x.KRechnung == c.KRechnung))
            {
                if (ch.Received > last) last = ch.Received;
            }
            foreach (var d in State.Documents.Where(x => x.User == c.User && x.KRechnung == c.KRechnung))
            {
                if (d.Received > last) last = d.Received;
            }
            return last;
        }

        public string Aktenzeichen(Case c)
        {
            return c.User.Replace(':', '-') + "-" + c.KRechnung;
        }

        /// <summary>
        /// The getStatus record of syncData for a case: art 1 collection, 0 otherwise; the claim
        /// and what is open; status 1 (held by the service); titel, tzv and adresse as held;
        /// erledigt; lastLea the yyyyMMdd of the case's last activity; hash its file number.
        /// </summary>
        public Dictionary<string, string> StatusRecord(Case c)
        {
            return new Dictionary<string, string>
            {
                { "art", c.Art == "IN" ? "1" : "0" },
                { "gsgenerell", Money(Gesamt(c)) },
                { "gsoffen", Money(Offen(c)) },
                { "status", "1" },
                { "titel", c.Titel.ToString() },
                { "tzv", c.TZV.ToString() },
                { "hash", Aktenzeichen(c) },
                { "erledigt", Erledigt(c).ToString() },
                { "lastLea", LetzteAktivitaet(c).ToString("yyyyMMdd") },
                { "adresse", c.Adresse.ToString() }
            };
        }

        private object SynchRechnung(SoapRequest r)
        {
            var account = Authenticate(r["user"], r["authCode"]);
            if (account == null)
            {
                return new SoapRecord().Add("Error", "Error").Add("ErrorMsg", "Login ungültig").Add("synch", "");
            }
            var c = FindCase(account.User, r["kRechnung"]);
            if (c == null)
            {
                return new SoapRecord().Add("Error", "Error").Add("ErrorMsg", "Vorgang " + r["kRechnung"] + " ist nicht bekannt").Add("synch", "");
            }

            // The invoices the program already has (sync.getRechnungSyncXML) are not sent again.
            var known = new HashSet<string>();
            try
            {
                var sent = Encoding.UTF8.GetString(Convert.FromBase64String(r["xml"].Trim()));
                foreach (Match m in Regex.Matches(sent, @"<kLaufnr>\s*([^<]*?)\s*</kLaufnr>"))
                {
                    known.Add(m.Groups[1].Value);
                }
            }
            catch (FormatException)
            {
            }
            var invoices = State.Invoices.Where(i => i.User == c.User && i.KRechnung == c.KRechnung && !known.Contains(i.kLaufnr)).ToList();

            var root = new XElement("xml");
            var status = new XElement("getStatus");
            foreach (var field in StatusRecord(c))
            {
                status.Add(new XElement(field.Key, field.Value));
            }
            root.Add(status);
            root.Add(new XElement("count", invoices.Count));
            foreach (var i in invoices)
            {
                var e = new XElement("rechnung",
                    new XElement("kLaufnr", i.kLaufnr), new XElement("nRechja", i.nRechja), new XElement("nRechnr", i.nRechnr),
                    new XElement("dDatum", i.dDatum), new XElement("fUSt", i.fUSt), new XElement("fSumme", i.fSumme),
                    new XElement("cRechtext", i.cRechtext), new XElement("cName1", i.cName1), new XElement("cName2", i.cName2),
                    new XElement("cStrasse", i.cStrasse), new XElement("cPLZ", i.cPLZ), new XElement("cOrt", i.cOrt),
                    new XElement("blob", i.blob ?? ""), new XElement("fZEGL", i.fZEGL), new XElement("fZEVOP", i.fZEVOP),
                    new XElement("fVorschuss", i.fVorschuss), new XElement("fValue", i.fValue),
                    new XElement("fAusgezahlt", i.fAusgezahlt), new XElement("ckommentar", i.ckommentar),
                    new XElement("cRichtung", i.cRichtung), new XElement("cTransaktion", i.cTransaktion));
                foreach (var p in i.rechpos)
                {
                    e.Add(new XElement("rechpos",
                        new XElement("nZNR", p.nZNR), new XElement("nArtzeile", p.nArtzeile), new XElement("fMingeb", p.fMingeb),
                        new XElement("fMaxgeb", p.fMaxgeb), new XElement("cGebtext", p.cGebtext), new XElement("fGebuehr", p.fGebuehr),
                        new XElement("fGebuehr1", p.fGebuehr1)));
                }
                root.Add(e);
            }
            var text = new XDeclaration("1.0", "utf-8", null) + Environment.NewLine + root.ToString(SaveOptions.DisableFormatting);
            return new SoapRecord()
                .Add("Error", "success")
                .Add("ErrorMsg", "")
                .Add("synch", Convert.ToBase64String(Encoding.UTF8.GetBytes(text)));
        }

        // ------------------------------------------------------------------ the file view

        private object GetSchuldner(SoapRequest r)
        {
            var c = RequireCase(RequireAccount(r), r["wegen"]);
            var d = c.Debtor;
            var record = new SoapRecord()
                .Add("az", Aktenzeichen(c))
                .Add("vorname", d.Vorname)
                .Add("name", d.Name)
                .Add("name2", d.Firma != "" ? d.Firma : d.AdressZusatz);
            // The caller shows the birth date only when it is sent.
            record.Add("gebdatum", string.IsNullOrEmpty(d.Geburtstag) ? null : d.Geburtstag);
            return record
                .Add("strasse", d.Strasse)
                .Add("plzneu", d.PLZ)
                .Add("ortu", d.Ort)
                .Add("telefon", d.Tel)
                .Add("telefax", d.Fax)
                .Add("mobil", d.Mobil)
                .Add("mail", d.EMail)
                .Add("sachb", c.Sachbearbeiter);
        }

        private object GetFKTO(SoapRequest r)
        {
            var c = RequireCase(RequireAccount(r), r["wegen"]);
            // Payments settle the costs first, then the interest, then the main claim.
            var rest = Bezahlt(c);
            var aufKosten = Math.Max(0, Math.Min(rest, c.Kosten));
            rest -= aufKosten;
            var aufZinsen = Math.Max(0, Math.Min(rest, c.Zinsen));
            rest -= aufZinsen;
            return new SoapRecord()
                .Add("Hauptforderung", Money(c.Betrag))
                .Add("ZEaufHaupt", Money(rest))
                .Add("Zinsen", Money(c.Zinsen))
                .Add("ZEaufZinsen", Money(aufZinsen))
                .Add("Kostenverzinslich", Money(0))
                .Add("ZEaufKostenverzinslich", Money(0))
                .Add("Kosten", Money(c.Kosten))
                .Add("ZEaufKosten", Money(aufKosten));
        }

        private object GetVBDaten(SoapRequest r)
        {
            var account = Authenticate(r["user"], r["authCode"]);
            var c = account == null ? null : FindCase(account.User, r["wegen"]);
            if (c == null)
            {
                return new SoapRecord().Add("Error", "Error").Add("evdatum", "").Add("text", "");
            }
            if (c.Titel != 1)
            {
                return new SoapRecord().Add("Error", "").Add("evdatum", "").Add("text", "");
            }
            var text = "VB*Vollstreckungsbescheid vom " + c.VBDatum;
            if (!string.IsNullOrEmpty(c.VBText))
            {
                text += "*" + c.VBText;
            }
            text += "*Offen: " + MoneyDe(Offen(c)) + " EUR";
            return new SoapRecord().Add("Error", "").Add("evdatum", c.VBDatum).Add("text", text);
        }

        private object NachichtSB(SoapRequest r)
        {
            var c = RequireCase(RequireAccount(r), r["wegen"]);
            if (r["text"].Trim() == "")
            {
                return new SoapRecord().Add("status", "Error").Add("statusmsg", "Keine Nachricht");
            }
            State.Nachrichten.Add(new Nachricht { User = c.User, KRechnung = c.KRechnung, Text = r["text"], Received = DateTime.Now });
            c.Updated = DateTime.Now;
            _server.Save();
            return new SoapRecord().Add("status", "OK").Add("statusmsg", "Nachricht an " + c.Sachbearbeiter + " übermittelt");
        }

        private object GetLea(SoapRequest r)
        {
            var c = RequireCase(RequireAccount(r), r["wegen"]);
            var rows = new List<Tuple<DateTime, SoapRecord>>();
            Func<DateTime, string, string, string, string, SoapRecord> row = (when, taetigkeit, kommentar, erg, doc) =>
                new SoapRecord()
                    .Add("login", c.Sachbearbeiter)
                    .Add("beginn", when.ToString("dd.MM.yyyy"))
                    .Add("beginnzeit", when.ToString("HH:mm"))
                    .Add("taetigkeit", taetigkeit)
                    .Add("kommentar", kommentar)
                    .Add("Erg", erg)
                    .Add("Doc", doc);

            var orders = State.Orders.Where(o => o.User == c.User && o.KRechnung == c.KRechnung && (o.Art == "ZE" || o.Art == "MA" || o.Art == "IN")).ToList();
            if (orders.Count == 0)
            {
                orders.Add(new ReceivedOrder { Art = c.Art, Received = c.Received });
            }
            foreach (var o in orders)
            {
                rows.Add(Tuple.Create(o.Received, row(o.Received, "Auftragseingang " + ArtText(o.Art),
                    "Rechnung " + c.RechnungsNr + " über " + MoneyDe(c.Betrag) + " EUR übernommen",
                    "Offen bei Übergabe: " + MoneyDe(c.OffenBeiAuftrag) + " EUR", "0")));
            }
            foreach (var ch in State.Changes.Where(x => x.User == c.User && x.KRechnung == c.KRechnung))
            {
                decimal betrag;
                var hatBetrag = TryAmount(ch.Betrag, out betrag);
                var was = ch.Action == "DELETE" ? "storniert" : ch.Action == "UPDATE" ? "geändert" : "gemeldet";
                var kommentar = ch.Art == "Rechnung"
                    ? "Rechnung " + (ch.RgNr != "" ? ch.RgNr : c.RechnungsNr) + (hatBetrag ? " über " + MoneyDe(betrag) + " EUR" : "")
                    : ch.Art + (ch.KorrekturNr != "" && ch.KorrekturNr != "0" ? " " + ch.KorrekturNr : "") +
                      (ch.DErstellt != "" ? " vom " + ch.DErstellt : "") + (hatBetrag ? " über " + MoneyDe(-betrag) + " EUR" : "");
                rows.Add(Tuple.Create(ch.Received, row(ch.Received, ch.Art + " " + was, kommentar, "", "0")));
            }
            foreach (var n in State.Nachrichten.Where(x => x.User == c.User && x.KRechnung == c.KRechnung))
            {
                rows.Add(Tuple.Create(n.Received, row(n.Received, "Nachricht an den Sachbearbeiter", n.Text, "", "0")));
            }
            foreach (var d in State.Documents.Where(x => x.User == c.User && x.KRechnung == c.KRechnung))
            {
                rows.Add(Tuple.Create(d.Received, row(d.Received, "Dokument erhalten", "Rechnung " + d.RechnungsNr + " (" + d.Bytes + " Bytes)", "", d.Id.ToString())));
            }
            DateTime vb;
            if (c.Titel == 1 && DateTime.TryParseExact(c.VBDatum, "dd.MM.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out vb))
            {
                rows.Add(Tuple.Create(vb, row(vb, "Vollstreckungsbescheid", c.VBText, "", "0")));
            }
            if (Erledigt(c) == 1)
            {
                var when = LetzteAktivitaet(c);
                rows.Add(Tuple.Create(when.AddSeconds(1), row(when, "Vorgang abgeschlossen", "", "Offen: " + MoneyDe(Offen(c)) + " EUR", "0")));
            }
            return new SoapList("leaZeile", rows.OrderBy(x => x.Item1).Select(x => x.Item2));
        }

        private static string ArtText(string art)
        {
            switch (art)
            {
                case "ZE": return "Zahlungserinnerung";
                case "MA": return "Mahnservice";
                case "IN": return "Inkasso";
                default: return art;
            }
        }

        // ------------------------------------------------------------------ statistics

        private List<Case> Mandate(Account account)
        {
            return State.Cases.Where(c => c.User == account.User && (c.Art == "MA" || c.Art == "IN")).ToList();
        }

        private object Statistik(SoapRequest r)
        {
            var account = RequireAccount(r);
            var cases = Mandate(account);
            var gesamt = cases.Sum(c => Gesamt(c));
            var real = cases.Sum(c => Math.Min(Bezahlt(c), Gesamt(c)));
            var tzv = cases.Where(c => c.TZV == 1).ToList();
            var titel = cases.Where(c => c.Titel == 1).ToList();
            var sicher = cases.Where(c => c.TZV == 1 || c.Titel == 1).ToList();
            Func<int, string> quote = n => Percent(cases.Count == 0 ? 0 : 100m * n / cases.Count);
            return new SoapRecord()
                .Add("name", account.Firma)
                .Add("mahnservice", cases.Count(c => c.Art == "MA").ToString())
                .Add("mandate", cases.Count(c => c.Art == "IN").ToString())
                .Add("mandateinsg", cases.Count.ToString())
                .Add("kw", cases.Count(c => c.Received >= DateTime.Now.AddDays(-42)).ToString())
                .Add("real", MoneyDe(real))
                .Add("realq", Percent(gesamt == 0 ? 0 : 100m * real / gesamt))
                .Add("tzv", tzv.Count.ToString())
                .Add("tzvq", quote(tzv.Count))
                .Add("titel", titel.Count.ToString())
                .Add("titelq", quote(titel.Count))
                .Add("sicher", sicher.Count.ToString())
                .Add("sicherq", quote(sicher.Count))
                .Add("inbear", cases.Count(c => Erledigt(c) == 0).ToString())
                .Add("utzv", MoneyDe(tzv.Sum(c => Math.Max(0, Offen(c)))))
                .Add("utitel", MoneyDe(titel.Sum(c => Math.Max(0, Offen(c)))));
        }

        private object GetStat(SoapRequest r)
        {
            var account = RequireAccount(r);
            var months = Mandate(account)
                .GroupBy(c => new DateTime(c.Received.Year, c.Received.Month, 1))
                .OrderByDescending(g => g.Key)
                .Select(g =>
                {
                    var ford = g.Sum(c => Gesamt(c));
                    var re = g.Sum(c => Math.Min(Bezahlt(c), Gesamt(c)));
                    return new SoapRecord()
                        .Add("jahr", g.Key.Year.ToString())
                        .Add("monat", g.Key.Month.ToString("00"))
                        .Add("mand", g.Count().ToString())
                        .Add("ford", MoneyDe(ford))
                        .Add("re", MoneyDe(re))
                        .Add("pro", Percent(ford == 0 ? 0 : 100m * re / ford));
                });
            return new SoapList("Zeile", months);
        }

        // ------------------------------------------------------------------ helpers

        public static string Md5Hex(string text)
        {
            using (var md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? ""))).Replace("-", "").ToLowerInvariant();
            }
        }

        /// <summary>
        /// Reads an amount written with a decimal point or a decimal comma (as the program's
        /// culture writes it), with or without thousands separators.
        /// </summary>
        public static bool TryAmount(string text, out decimal value)
        {
            value = 0;
            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }
            var t = text.Trim().Replace(" ", "").Replace("€", "");
            var comma = t.LastIndexOf(',');
            var point = t.LastIndexOf('.');
            if (comma >= 0 && point >= 0)
            {
                t = comma > point ? t.Replace(".", "").Replace(',', '.') : t.Replace(",", "");
            }
            else if (comma >= 0)
            {
                t = t.Replace(',', '.');
            }
            return decimal.TryParse(t, NumberStyles.Number, CultureInfo.InvariantCulture, out value);
        }

        private static bool SameDate(string a, string b)
        {
            if (a == b)
            {
                return true;
            }
            DateTime da, db;
            return TryDate(a, out da) && TryDate(b, out db) && da.Date == db.Date;
        }

        private static bool TryDate(string text, out DateTime value)
        {
            return DateTime.TryParse(text, De, DateTimeStyles.None, out value)
                   || DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out value);
        }

        public static string Money(decimal value)
        {
            return Math.Round(value, 2).ToString("0.00", CultureInfo.InvariantCulture);
        }

        private static string MoneyDe(decimal value)
        {
            return Math.Round(value, 2).ToString("#,##0.00", De);
        }

        private static string Percent(decimal value)
        {
            return Math.Round(value, 1).ToString("0.0", De);
        }
    }
}
