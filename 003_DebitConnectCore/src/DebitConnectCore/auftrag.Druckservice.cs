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
            return Uebergeben(kRechnung, "Druckservice", " an den Druckservice", (auftrag, login) =>
            {
                var answer = new ws.VOPservice().uploadDokument(login.user, login.authCode,
                    Convert.ToInt32(kRechnung), "DRUCK", auftrag.cRechnungsNr, new export().RechnungPdf(kRechnung, ""));
                return answer.status != "OK" ? answer.statusmsg ?? "" : null;
            });
        }
    }
}
