/*
 * Groups helpers that work through the shared db helper: the dunning stop of an invoice or
 * customer with its stored reset date, plug-in key/value settings, and sending a mail over SMTP.
 * The write methods build a list of parameterised SqlCommands and pass it to
 * insertCommandListTransaction as one batch; getPluginValue reads over its own connection. ERP
 * tables are reached by prefixing "use " and the tenant database, and the program's own tables by
 * "use eazybusiness".
 */
using System;
using System.Data.SqlClient;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;

namespace DebitConnectCore
{
    public partial class tools
    {
        private readonly db dbconn = new db();

        /// <summary>
        /// The stored nArt code is 1 for auftrag and 2 for kunde, set below, not the enum's own
        /// values 0 and 1.
        /// </summary>
        public enum mahnstopp
        {
            auftrag,
            kunde
        }

        /// <summary>
        /// Sets the ERP's dunning stop of an invoice (auftrag) or of its customer (kunde) to the
        /// given level. Any earlier reset date for it is dropped; with mitReset a new one is kept in
        /// dbo.vopResetMahnstopp, where the sync lifts the stop once the date has passed.
        /// </summary>
        public bool setzeMahnstopp(mahnstopp art, int stufe, bool mitReset, DateTime resetDatum, string kRechnung, string cRechnungsNr)
        {
            // For kunde the customer is found through the invoice; if the invoice has no customer,
            // the subquery yields null and no row is updated.
            var erpUpdate = art == mahnstopp.auftrag
                ? "update dbo.trechnung set nMahnstop = @stufe where kRechnung = @kRechnung;"
                : "update dbo.tkunde set nMahnstopp = @stufe where kKunde = (select tKunde_kKunde from dbo.trechnung where kRechnung = @kRechnung);";
            var nArt = art == mahnstopp.auftrag ? 1 : 2;

            var commands = new System.Collections.Generic.List<SqlCommand>();
            var command = new SqlCommand("use " + userClass.mandDB + "; " + erpUpdate);
            command.Parameters.AddWithValue("@stufe", stufe);
            command.Parameters.AddWithValue("@kRechnung", Convert.ToInt32(kRechnung));
            commands.Add(command);

            // The delete comes before the insert, so after a successful call only the new row, if
            // any, remains for this tenant, invoice and nArt.
            command = new SqlCommand("use eazybusiness; delete from dbo.vopResetMahnstopp where kMandant = @kMandant and kRechnung = @kRechnung and nArt = @nArt;");
            command.Parameters.AddWithValue("@kMandant", userClass.mandID);
            command.Parameters.AddWithValue("@kRechnung", Convert.ToInt32(kRechnung));
            command.Parameters.AddWithValue("@nArt", nArt);
            commands.Add(command);

            if (mitReset)
            {
                command = new SqlCommand("use eazybusiness; insert into dbo.vopResetMahnstopp (kMandant, kRechnung, cRechnungsNr, nArt, dReset) values (@kMandant, @kRechnung, @cRechnungsNr, @nArt, @dReset);");
                command.Parameters.AddWithValue("@kMandant", userClass.mandID);
                command.Parameters.AddWithValue("@kRechnung", Convert.ToInt32(kRechnung));
                // A null invoice number is stored as an empty string.
                command.Parameters.AddWithValue("@cRechnungsNr", cRechnungsNr ?? "");
                command.Parameters.AddWithValue("@nArt", nArt);
                // The date is stored as passed; the dialog passes it without a time part.
                command.Parameters.AddWithValue("@dReset", resetDatum);
                commands.Add(command);
            }

            // All commands go in one call under the label "Mahnstopp", and the method returns the
            // negation of that call's result.
            return !dbconn.insertCommandListTransaction(commands, "Mahnstopp");
        }

        /// <summary>
        /// A plug-in's stored value (dbo.vopPluginValue), or defaultValue when none is stored.
        /// </summary>
        public string getPluginValue(string key, string defaultValue, string pluginID)
        {
            try
            {
                using (var connection = new SqlConnection(dbconn.stringbuilder()))
                using (var command = new SqlCommand("use eazybusiness; select cValue from dbo.vopPluginValue where cPluginID = @cPluginID and cKey = @cKey", connection))
                {
                    command.Parameters.AddWithValue("@cPluginID", pluginID);
                    command.Parameters.AddWithValue("@cKey", key);
                    connection.Open();
                    // ExecuteScalar gives null when no row matches and DBNull when cValue is null,
                    // and both cases return defaultValue. With several matching rows, the first
                    // row's value is used.
                    var value = command.ExecuteScalar();
                    return value == null || value == DBNull.Value ? defaultValue : value.ToString();
                }
            }
            catch (Exception ex)
            {
                // A failed read is logged and also returns defaultValue, so callers cannot tell it
                // from a missing value.
                dbconn.logExceptions(ex, false, "getPluginValue", "0");
                return defaultValue;
            }
        }

        public void setPluginValue(string key, string value, string pluginID)
        {
            var commands = new System.Collections.Generic.List<SqlCommand>();
            // Deleting and then inserting acts as an overwrite: the key ends with one row holding
            // the new value, and a null value is stored as an empty string.
            var command = new SqlCommand("use eazybusiness; delete from dbo.vopPluginValue where cPluginID = @cPluginID and cKey = @cKey;");
            command.Parameters.AddWithValue("@cPluginID", pluginID);
            command.Parameters.AddWithValue("@cKey", key);
            commands.Add(command);
            command = new SqlCommand("use eazybusiness; insert into dbo.vopPluginValue (cPluginID, cKey, cValue) values (@cPluginID, @cKey, @cValue);");
            command.Parameters.AddWithValue("@cPluginID", pluginID);
            command.Parameters.AddWithValue("@cKey", key);
            command.Parameters.AddWithValue("@cValue", value ?? "");
            commands.Add(command);
            dbconn.insertCommandListTransaction(commands, "PluginValue");
        }

        /// <summary>
        /// Sends an HTML mail (with a plain-text alternative) through the SMTP server of the
        /// settings (smtpServer, smtpPort, smtpUser, smtpPassword; ws.Adressen).
        /// </summary>
        public bool sendmailfromBELMEFEN(string to, string from, string subject, string html, string alternativeText)
        {
            try
            {
                using (var message = new MailMessage(from, to))
                {
                    message.Subject = subject;
                    // The plain text is the main body and the HTML an alternate view, so mail
                    // clients that render HTML show the page and others show the text.
                    message.Body = alternativeText;
                    message.AlternateViews.Add(AlternateView.CreateAlternateViewFromString(html, null, MediaTypeNames.Text.Html));

                    using (var client = new SmtpClient(ws.Adressen.SmtpServer, ws.Adressen.SmtpPort))
                    {
                        // Credentials are set only when an SMTP user name is configured in the
                        // registry; the password is read from the registry alongside it.
                        if (Core.getRegKey("smtpUser") != "")
                        {
                            client.Credentials = new NetworkCredential(Core.getRegKey("smtpUser"), Core.getRegKey("smtpPassword"));
                        }
                        client.Send(message);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any failure, including an invalid address rejected by MailMessage or a refused
                // send, is logged and reported as false.
                dbconn.logExceptions(ex, false, "sendmail", "0");
                return false;
            }
        }
    }
}
