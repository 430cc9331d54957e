/*
 * Shows the customer behind one order and every non-cancelled invoice of that customer. The
 * constructor does all the work. The first query finds the customer through the order's
 * kbestellung, and the second uses the kKunde from that row. Both queries go through Abfrage,
 * which puts the client database in front of the SQL and binds @k and @kMandant. Any failure is
 * logged and replaces the customer line with an error text, and the form still opens.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using DebitConnectCore;

namespace TELVORIX._Forms
{
    /// <summary>
    /// The customer of an order (kbestellung): address, customer group, block and dunning stop,
    /// and all the customer's invoices with what is open and how far each case has got.
    /// </summary>
    public partial class kundenUebersicht : Form
    {
        /// <summary>
        /// Used for the connection string and for logging failures caught in the constructor.
        /// </summary>
        private readonly db dbconn = new db();

        public kundenUebersicht(lvItemData data)
        {
            InitializeComponent();
            try
            {
                // Address columns come from the order's address row with nTyp = 1 and become empty
                // strings when there is none. Each name part carries its own trailing space inside
                // isnull, so a null part adds no space. ltrim then removes the leading space when
                // all earlier parts are missing.
                var kunde = Abfrage(@"
                    select
                        dbo.tkunde.kKunde,
                        dbo.tkunde.cKundenNr,
                        isnull(adresse.cFirma, ''),
                        ltrim(isnull(adresse.cAnrede + ' ', '') + isnull(adresse.cVorname + ' ', '') + isnull(adresse.cName, '')),
                        isnull(adresse.cStrasse, ''),
                        ltrim(isnull(adresse.cPLZ, '') + ' ' + isnull(adresse.cOrt, '')),
                        isnull(adresse.cLand, ''),
                        isnull(adresse.cTel, ''),
                        isnull(adresse.cMail, ''),
                        isnull(dbo.tKundenGruppe.cName, ''),
                        isnull(dbo.tkunde.cSperre, 'N'),
                        isnull(dbo.tkunde.nMahnstopp, 0)
                    from
                        dbo.tbestellung
                        inner join dbo.tkunde
                            on dbo.tkunde.kKunde = dbo.tbestellung.tKunde_kKunde
                        left outer join Verkauf.tAuftragAdresse as adresse
                            on adresse.kAuftrag = dbo.tbestellung.kBestellung
                            and adresse.nTyp = 1
                        left outer join dbo.tKundenGruppe
                            on dbo.tKundenGruppe.kKundenGruppe = dbo.tkunde.kKundenGruppe
                    where
                        dbo.tbestellung.kBestellung = @k", Convert.ToInt32(data.kbestellung));
                // No row comes back when the order or its customer is missing, because of the
                // inner join. The invoice list then stays empty.
                if (kunde.Rows.Count == 0)
                {
                    lblKunde.Text = "Der Kunde dieses Auftrags wurde nicht gefunden.";
                    return;
                }

                var k = kunde.Rows[0];
                Text = "Kundenübersicht " + k[1];
                // The company name and its comma appear only when cFirma is not empty.
                lblKunde.Text = "Kunde " + k[1] + "   " + (k[2].ToString() != "" ? k[2] + ", " : "") + k[3];
                lblAdresse.Text = k[4] + ", " + k[5] + (k[6].ToString() != "" ? ", " + k[6] : "");
                lblKontakt.Text = "Telefon: " + k[7] + "   E-Mail: " + k[8];
                // A missing block flag defaults to 'N' in SQL, so only an explicit "Y" shows "ja".
                // Any Mahnstopp value above zero counts as set.
                lblGruppe.Text = "Kundengruppe: " + k[9] + "   Gesperrt: " + (k[10].ToString() == "Y" ? "ja" : "nein")
                    + "   Mahnstopp: " + (Convert.ToInt32(k[11]) > 0 ? "ja" : "nein");

                // The open amount is fWert minus payments, credits and vouchers. Invoices with a
                // null nStorno count as not cancelled. The inner join on the order key data drops
                // invoices that have no row there. Status 0 stands for invoices without a
                // vopAuftrag row for this client.
                var rechnungen = Abfrage(@"
                    select
                        dbo.trechnung.cRechnungsNr,
                        dbo.tbestellung.cBestellNr,
                        dbo.trechnung.dErstellt,
                        eckdaten.fWert,
                        eckdaten.fWert - eckdaten.fZahlung - eckdaten.fGutschrift - eckdaten.fGutschein,
                        isnull(eazybusiness.dbo.vopAuftrag.nVOPStatus, 0)
                    from
                        dbo.trechnung
                        inner join dbo.tbestellung
                            on dbo.tbestellung.kBestellung = dbo.trechnung.tBestellung_kBestellung
                        inner join dbo.vBestellungEckDaten as eckdaten
                            on eckdaten.kBestellung = dbo.tbestellung.kBestellung
                        left outer join eazybusiness.dbo.vopAuftrag
                            on eazybusiness.dbo.vopAuftrag.kMandant = @kMandant
                            and eazybusiness.dbo.vopAuftrag.kRechnung = dbo.trechnung.kRechnung
                    where
                        dbo.trechnung.tKunde_kKunde = @k
                        and isnull(dbo.trechnung.nStorno, 0) = 0
                    order by
                        dbo.trechnung.dErstellt desc", Convert.ToInt32(k[0]));

                var culture = Common.Constants.DefaultCultureInfo;
                var offeneRechnungen = 0;
                decimal offen = 0;
                foreach (DataRow row in rechnungen.Rows)
                {
                    // Rounding comes before the test, so a leftover such as 0.004 becomes 0.00 and
                    // the invoice counts as settled.
                    var offenRechnung = Math.Round(Convert.ToDecimal(row[4]), 2);
                    var itm = new ListViewItem(row[0].ToString());
                    itm.SubItems.Add(row[1].ToString());
                    itm.SubItems.Add(row[2] == DBNull.Value ? "" : Convert.ToDateTime(row[2]).ToString("dd.MM.yyyy"));
                    itm.SubItems.Add(Convert.ToDecimal(row[3]).ToString("N2", culture));
                    itm.SubItems.Add(offenRechnung.ToString("N2", culture));
                    itm.SubItems.Add(StatusText(Convert.ToInt32(row[5])));
                    // Only positive amounts are highlighted, counted and summed. An overpaid
                    // invoice with a negative amount is shown but does not reduce the total.
                    if (offenRechnung > 0)
                    {
                        offeneRechnungen++;
                        offen += offenRechnung;
                        itm.ForeColor = Color.DarkRed;
                    }
                    lvRechnungen.Items.Add(itm);
                }
                // The count covers all listed invoices, while "offen" and the amount cover only
                // the highlighted ones.
                lblSumme.Text = "Rechnungen: " + rechnungen.Rows.Count + "   davon offen: " + offeneRechnungen
                    + "   offener Betrag: " + offen.ToString("N2", culture) + " €";
            }
            catch (Exception ex)
            {
                dbconn.logExceptions(ex, false, "Kundenübersicht", "0");
                lblKunde.Text = "Die Kundendaten konnten nicht geladen werden.";
            }
        }

        /// <summary>
        /// How far the invoice's case with the collection service has got (vopAuftrag.nVOPStatus).
        /// </summary>
        private static string StatusText(int nVOPStatus)
        {
            // Known codes map to fixed texts, 0 shows an empty cell, and any other value is shown
            // as its number.
            switch (nVOPStatus)
            {
                case 0:
                    return "";
                case 35:
                    return "Zahlungserinnerung in Bearbeitung";
                case 39:
                    return "Zahlungserinnerung versendet";
                case 55:
                    return "Mahnservice";
                case 59:
                    return "Mahnservice erledigt";
                case 95:
                    return "Inkasso";
                case 99:
                    return "Inkasso erledigt";
                default:
                    return nVOPStatus.ToString();
            }
        }

        private DataTable Abfrage(string sql, int k)
        {
            var table = new DataTable();
            using (var connection = new SqlConnection(dbconn.stringbuilder()))
            using (var adapter = new SqlDataAdapter("use " + userClass.mandDB + ";" + sql, connection))
            {
                adapter.SelectCommand.Parameters.AddWithValue("@k", k);
                adapter.SelectCommand.Parameters.AddWithValue("@kMandant", userClass.mandID);
                adapter.Fill(table);
            }
            return table;
        }

        private void btnSchliessen_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
