/*
 * Lists the returns of the order behind one invoice in a read-only dialog, loading them once in
 * the constructor. One query joins the invoice to its order and the order's returns. A left join
 * keeps returns that have no status text, showing them with an empty status. The rows fill the
 * list view, and the first row supplies the invoice number for the heading. A failed query is
 * logged and the dialog opens empty.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using DebitConnectCore;

namespace TELVORIX._Forms
{
    /// <summary>
    /// The returns (the ERP's dbo.tRMRetoure) of the order behind an invoice, with their status.
    /// </summary>
    public partial class RMAHistory : Form
    {
        private readonly db dbconn = new db();

        public RMAHistory(string kRechnung)
        {
            InitializeComponent();
            var retouren = new DataTable();
            try
            {
                // The leading use statement runs the select in the tenant database named by
                // userClass.mandDB.
                using (var connection = new SqlConnection(dbconn.stringbuilder()))
                using (var adapter = new SqlDataAdapter("use " + userClass.mandDB + @";

                    select
                        dbo.trechnung.cRechnungsNr,
                        dbo.tbestellung.cBestellNr,
                        dbo.tRMRetoure.kRMRetoure,
                        isnull(dbo.tRMStatusSprache.cName, '')
                    from
                        dbo.trechnung
                        inner join dbo.tbestellung
                            on dbo.tbestellung.kBestellung = dbo.trechnung.tBestellung_kBestellung
                        inner join dbo.tRMRetoure
                            on dbo.tRMRetoure.kBestellung = dbo.tbestellung.kBestellung
                        left outer join dbo.tRMStatusSprache
                            on dbo.tRMStatusSprache.kRMStatus = dbo.tRMRetoure.kRMStatus
                    where
                        dbo.trechnung.kRechnung = @kRechnung
                    order by
                        dbo.tRMRetoure.kRMRetoure", connection))
                {
                    // Convert.ToInt32 throws on a non-numeric kRechnung. That exception lands in
                    // the catch like a database error and leaves the table empty.
                    adapter.SelectCommand.Parameters.AddWithValue("@kRechnung", Convert.ToInt32(kRechnung));
                    adapter.Fill(retouren);
                }
            }
            catch (Exception ex)
            {
                dbconn.logExceptions(ex, false, "Retouren", kRechnung);
            }

            // Columns by position: 0 invoice number, 1 order number, 2 return key, 3 status text.
            // Each list row shows return, order and status in that order.
            foreach (DataRow row in retouren.Rows)
            {
                var itm = new ListViewItem(row[2].ToString());
                itm.SubItems.Add(row[1].ToString());
                itm.SubItems.Add(row[3].ToString());
                lvRetouren.Items.Add(itm);
            }
            // Without rows, whether no returns exist or the query failed, the heading says there
            // are none.
            lblRechnung.Text = retouren.Rows.Count > 0
                ? "Retouren zur Rechnung " + retouren.Rows[0][0]
                : "Zu dieser Rechnung gibt es keine Retouren.";
        }

        private void btnSchliessen_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
