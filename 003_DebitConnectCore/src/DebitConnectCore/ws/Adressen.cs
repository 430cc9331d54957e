namespace DebitConnectCore.ws
{
    /// <summary>
    /// The addresses of the services the programs talk to, from the settings (registry
    /// HKCU\Software\DebitConnect) with defaults on this machine, where the services stand-in
    /// (stubs/Services) listens: HTTP 8085, SMTP 2525.
    /// </summary>
    public static class Adressen
    {
        public const string StandardServiceUrl = "http://127.0.0.1:8085/VOPservice.asmx";
        public const string StandardGatewayUrl = "http://127.0.0.1:8085/gateway.asmx";
        public const string StandardBankApiUrl = "http://127.0.0.1:8085/bank";
        public const string StandardSmtpServer = "127.0.0.1";
        public const int StandardSmtpPort = 2525;

        /// <summary>The collection service (setting serviceUrl).</summary>
        public static string ServiceUrl => Setting("serviceUrl", StandardServiceUrl);

        /// <summary>The credit gateway (setting gatewayUrl).</summary>
        public static string GatewayUrl => Setting("gatewayUrl", StandardGatewayUrl);

        /// <summary>
        /// The bank-data API (setting bankApiUrl): GET {BankApiUrl}/transactions?from=yyyy-MM-dd
        /// answers a JSON list of {id, accountId, accountIban, bookingDate, amount, currency,
        /// purpose, counterpartName, counterpartIban, counterpartBic}; GET {BankApiUrl}/accounts a
        /// JSON list of {id, iban, name, currency, balance}.
        /// </summary>
        public static string BankApiUrl => Setting("bankApiUrl", StandardBankApiUrl).TrimEnd('/');

        /// <summary>The SMTP server for the report mails (setting smtpServer).</summary>
        public static string SmtpServer => Setting("smtpServer", StandardSmtpServer);

        /// <summary>Its port (setting smtpPort).</summary>
        public static int SmtpPort
        {
            get
            {
                int port;
                return int.TryParse(Core.getRegKey("smtpPort"), out port) ? port : StandardSmtpPort;
            }
        }

        private static string Setting(string name, string standard)
        {
            var value = Core.getRegKey(name);
            return value != "" ? value : standard;
        }
    }
}
