// Plain stand-in for the bank-data REST API of the plug-in's online import and for the maker's
// message-of-the-day file, which cannot be had here. Both are served from files in the data
// folder that a tester can edit: bank.json and motd.json.
//
// The bank-data API (base address: the setting bankApiUrl, default http://127.0.0.1:8085/bank):
//   GET <bankApiUrl>/transactions?from=yyyy-MM-dd[&to=yyyy-MM-dd]
//       -> JSON list of {id, accountId, accountIban, bookingDate (yyyy-MM-dd), amount (number,
//          negative for outgoing), currency, purpose, counterpartName, counterpartIban,
//          counterpartBic}, booked on or after from (and on or before to), oldest first
//   GET <bankApiUrl>/accounts
//       -> JSON list of {id, iban, name, currency, balance}: the opening balance plus all
//          transactions of the account
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace ServicesStandIn
{
    public class BankData
    {
        public List<BankAccount> accounts = new List<BankAccount>();
        public List<BankTransaction> transactions = new List<BankTransaction>();
    }

    public class BankAccount
    {
        public string id;
        public string iban;
        public string name;
        public string currency = "EUR";
        public decimal openingBalance;
    }

    public class BankTransaction
    {
        public string id;
        public string accountId;
        /// <summary>yyyy-MM-dd</summary>
        public string bookingDate;
        public decimal amount;
        public string currency = "EUR";
        public string purpose;
        public string counterpartName;
        public string counterpartIban;
        public string counterpartBic;
    }

    public class MotdMessage
    {
        public string timestamp;
        public string caption;
        public string text;
    }

    public class BankApi
    {
        private readonly string _file;
        private readonly object _sync = new object();

        public BankApi(string dataFolder)
        {
            _file = Path.Combine(dataFolder, "bank.json");
            if (!File.Exists(_file))
            {
                Write(Initial(DateTime.Today));
            }
        }

        public string FileName => _file;

        public BankData Read()
        {
            lock (_sync)
            {
                return JsonConvert.DeserializeObject<BankData>(File.ReadAllText(_file)) ?? new BankData();
            }
        }

        public void Write(BankData data)
        {
            lock (_sync)
            {
                File.WriteAllText(_file, JsonConvert.SerializeObject(data, Formatting.Indented));
            }
        }

        /// <summary>
        /// The transactions booked from from on (and up to to, when given), oldest first, each with
        /// its account's IBAN.
        /// </summary>
        public List<Dictionary<string, object>> Transactions(DateTime? from, DateTime? to)
        {
            var data = Read();
            var result = new List<Dictionary<string, object>>();
            foreach (var t in data.transactions.OrderBy(t => t.bookingDate, StringComparer.Ordinal))
            {
                DateTime booked;
                if (!DateTime.TryParseExact(t.bookingDate, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out booked))
                {
                    continue;
                }
                if ((from.HasValue && booked < from.Value.Date) || (to.HasValue && booked > to.Value.Date))
                {
                    continue;
                }
                var account = data.accounts.FirstOrDefault(a => a.id == t.accountId);
                result.Add(new Dictionary<string, object>
                {
                    { "id", t.id },
                    { "accountId", t.accountId },
                    { "accountIban", account?.iban },
                    { "bookingDate", t.bookingDate },
                    { "amount", t.amount },
                    { "currency", t.currency },
                    { "purpose", t.purpose },
                    { "counterpartName", t.counterpartName },
                    { "counterpartIban", t.counterpartIban },
                    { "counterpartBic", t.counterpartBic }
                });
            }
            return result;
        }

        public List<Dictionary<string, object>> Accounts()
        {
            var data = Read();
            return data.accounts.Select(a => new Dictionary<string, object>
            {
                { "id", a.id },
                { "iban", a.iban },
                { "name", a.name },
                { "currency", a.currency },
                { "balance", a.openingBalance + data.transactions.Where(t => t.accountId == a.id).Sum(t => t.amount) }
            }).ToList();
        }

        /// <summary>
        /// The first bank data: one account and a few transactions of the last days that pay
        /// invoices of the SQL stand-in's sample data (R-1001, the rest of R-1003, order AU-1020),
        /// one outgoing payment and one that matches nothing.
        /// </summary>
        public static BankData Initial(DateTime today)
        {
            Func<int, string> day = d => today.AddDays(-d).ToString("yyyy-MM-dd");
            return new BankData
            {
                accounts = { new BankAccount { id = "1", iban = "DE75512108001245126199", name = "Geschäftskonto", openingBalance = 5000.00m } },
                transactions =
                {
                    new BankTransaction { id = "BANK-0001", accountId = "1", bookingDate = day(1), amount = 59.50m, purpose = "Rechnung R-1001 Kunde K-10001", counterpartName = "Max Mustermann", counterpartIban = "DE50120300001000123456", counterpartBic = "BYLADEM1001" },
                    new BankTransaction { id = "BANK-0002", accountId = "1", bookingDate = day(2), amount = 138.00m, purpose = "R-1003 Restzahlung", counterpartName = "Schmidt Bürobedarf", counterpartIban = "DE87500105172000456789", counterpartBic = "INGDDEFFXXX" },
                    new BankTransaction { id = "BANK-0003", accountId = "1", bookingDate = day(1), amount = 595.00m, purpose = "Auftrag AU-1020", counterpartName = "Anna Koch", counterpartIban = "DE77200411113000789012", counterpartBic = "COBADEHD001" },
                    new BankTransaction { id = "BANK-0004", accountId = "1", bookingDate = day(2), amount = -49.90m, purpose = "Telefon und Internet", counterpartName = "Telko Service GmbH", counterpartIban = "DE94701500004000135790", counterpartBic = "SSKMDEMMXXX" },
                    new BankTransaction { id = "BANK-0005", accountId = "1", bookingDate = day(3), amount = 12.34m, purpose = "Gutschrift", counterpartName = "Unbekannt", counterpartIban = "DE02120300000000202051", counterpartBic = "BYLADEM1001" }
                }
            };
        }
    }

    public static class Motd
    {
        public static string FileName(string dataFolder)
        {
            return Path.Combine(dataFolder, "motd.json");
        }

        /// <summary>
        /// Writes the first motd.json (one message) unless the data folder has one.
        /// </summary>
        public static void EnsureFile(string dataFolder)
        {
            var file = FileName(dataFolder);
            if (!File.Exists(file))
            {
                Write(dataFolder, new List<MotdMessage>
                {
                    new MotdMessage
                    {
                        timestamp = DateTime.Today.AddDays(-1).ToString("yyyy-MM-ddTHH:mm:ss"),
                        caption = "Willkommen",
                        text = "Mitteilungen des Herstellers erscheinen hier."
                    }
                });
            }
        }

        public static void Write(string dataFolder, List<MotdMessage> messages)
        {
            File.WriteAllText(FileName(dataFolder), JsonConvert.SerializeObject(messages, Formatting.Indented));
        }
    }
}
