using System;
using System.Data.SqlClient;
using DebitConnectCore;

namespace TELVORIX
{
    public static partial class debitConnect
    {
        /// <summary>
        /// Gives the order kBestellung the safe payment method chosen (sichZahlArt) in the ERP and
        /// logs it with the state of its credit check, which the credit-check list shows by the
        /// row's colour: boniNegativ when the result was not green (red or no information, or no
        /// result), ohneEigenePruefung when it comes from an earlier order of the customer rather
        /// than a check of this order, ohnePruefung when there was no check at all.
        /// </summary>
        public static void insertBoniAuftrag(string kBestellung, bool boniNegativ, bool ohneEigenePruefung, bool ohnePruefung)
        {
            var grund = ohnePruefung
                ? "ohne Bonitätsprüfung"
                : (ohneEigenePruefung ? "Bonität aus einem früheren Auftrag des Kunden " : "Bonitätsprüfung des Auftrags ")
                  + (boniNegativ ? "nicht positiv" : "positiv");
            try
            {
                int geaendert;
                using (var connection = new SqlConnection(stringbuilder()))
                using (var command = new SqlCommand("use " + userClass.mandDB + "; " + (Core.neueJTLWawi
                    ? "update Verkauf.tAuftrag set kZahlungsart = @kZahlungsart where kAuftrag = @kBestellung"
                    : "update dbo.tbestellung set kZahlungsArt = @kZahlungsart where kBestellung = @kBestellung"), connection))
                {
                    command.Parameters.AddWithValue("@kZahlungsart", Convert.ToInt32(sichZahlArt));
                    command.Parameters.AddWithValue("@kBestellung", Convert.ToInt32(kBestellung));
                    connection.Open();
                    geaendert = command.ExecuteNonQuery();
                }
                if (geaendert > 0)
                {
                    insertLogBuch(userClass.mandID.ToString(), userClass.userID, "Bonitätsprüfung", userClass.kFirma, kBestellung,
                        "Zahlart " + sichZahlArt + " gesetzt, " + grund, dtNow, "1");
                }
            }
            catch (Exception ex)
            {
                Program.core.dbsettings.logExceptions(ex, false, "Zahlart ändern", kBestellung);
            }
        }
    }
}
