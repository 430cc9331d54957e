using System;

namespace DebitConnectCore
{
    public partial class auftrag
    {
        /// <summary>
        /// Hands one invoice to the service's print service: the invoice as a PDF (standard form
        /// template) goes with the company's login to the service, which prints and posts it.
        /// </summary>
        public auftragError RgAuftrag(string kRechnung)
        {
            var result = new auftragError();
            try
            {
                var auftrag = LadeAuftrag(kRechnung);
                if (auftrag == null)
                {
                    result.isError = true;
                    result.errMsg = "Rechnung " + kRechnung + " nicht gefunden";
                    return result;
                }
                result.cRechnungsNr = auftrag.cRechnungsNr;
                result.betrag = double.Parse(auftrag.fOffen, System.Globalization.CultureInfo.InvariantCulture);

                vopLoginClass login;
                if (!userClass.belmefenLoginData.TryGetValue(userClass.kFirma, out login))
                {
                    result.isError = true;
                    result.errMsg = "Registrierung der Firma erforderlich";
                    return result;
                }

                var pdf = new export().RechnungPdf(kRechnung, "");
                var answer = new ws.VOPservice().uploadDokument(login.user, login.authCode,
                    Convert.ToInt32(kRechnung), "DRUCK", auftrag.cRechnungsNr, pdf);
                if (answer.status != "OK")
                {
                    result.isError = true;
                    result.errMsg = answer.statusmsg;
                    dbconn.insertLogBuch(userClass.mandID.ToString(), userClass.userID, "Druckservice", userClass.kFirma, kRechnung, answer.statusmsg, DateTime.Now.ToString(Common.Constants.DefaultCultureInfo), "10");
                    return result;
                }

                result.returnKey = kRechnung;
                dbconn.insertLogBuch(userClass.mandID.ToString(), userClass.userID, "Druckservice", userClass.kFirma, kRechnung, "Rechnung " + auftrag.cRechnungsNr + " an den Druckservice übergeben", DateTime.Now.ToString(Common.Constants.DefaultCultureInfo), "0");
            }
            catch (Exception ex)
            {
                result.isError = true;
                result.errMsg = ex.Message;
                dbconn.logExceptions(ex, false, "Druckservice", kRechnung);
            }
            return result;
        }
    }
}
