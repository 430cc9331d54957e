/*
 * Shows the vopLOG entries of the logged-in mandant in a details list. The constructor sets the
 * title and calls Laden once. Laden reads every matching row in one query into a DataTable and
 * then turns each row into a list item. The count label reflects the rows that were actually
 * loaded.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using DebitConnectCore;

namespace TELVORIX
{
    /// <summary>
    /// The log (eazybusiness.dbo.vopLOG) of one invoice, or of the whole mandant for kRechnung 0,
    /// newest first; errors (level 10) in red.
    /// </summary>
    public partial class logbuch : Form
    {
        private readonly db dbconn = new db();

        public logbuch(int kRechnung, string cRechnungsNr)
        {
            InitializeComponent();
            Text = kRechnung > 0 ? "Logbuch Rechnung " + cRechnungsNr : "Logbuch";
            Laden(kRechnung);
        }

        private void Laden(int kRechnung)
        {
            var log = new DataTable();
            // If the query fails, the exception is logged with the invoice key and the table stays
            // empty, so the form still opens and shows "0 Einträge".
            try
            {
                using (var connection = new SqlConnection(dbconn.stringbuilder()))
                using (var adapter = new SqlDataAdapter(@"
                    use eazybusiness;

                    select
                        dbo.vopLOG.dErstellt,
                        isnull(dbo.tBenutzer.cLogin, ''),
                        dbo.vopLOG.cAction,
                        dbo.vopLOG.cData,
                        isnull(dbo.vopLOG.nLoglevel, 0)
                    from
                        dbo.vopLOG
                        left outer join dbo.tBenutzer
                            on dbo.tBenutzer.kBenutzer = dbo.vopLOG.kBenutzer
                    where
                        dbo.vopLOG.kMandant = @kMandant
                        and (@kRechnung = 0 or dbo.vopLOG.kRechnung = @kRechnung)
                    order by
                        dbo.vopLOG.dErstellt desc", connection))
                {
                    // The mandant comes from userClass.mandID, so only the log of the logged-in
                    // mandant is read.
                    adapter.SelectCommand.Parameters.AddWithValue("@kMandant", userClass.mandID);
                    // Passing 0 makes "@kRechnung = 0" true for every row, so entries of all
                    // invoices match.
                    adapter.SelectCommand.Parameters.AddWithValue("@kRechnung", kRechnung);
                    adapter.Fill(log);
                }
            }
            catch (Exception ex)
            {
                dbconn.logExceptions(ex, false, "Logbuch", kRechnung.ToString());
            }

            // BeginUpdate/EndUpdate stop the list from redrawing after each added item.
            lvLog.BeginUpdate();
            lvLog.Items.Clear();
            foreach (DataRow row in log.Rows)
            {
                // Columns are read by position in select order: date, login, action, data, level.
                // A null date gives an empty first column.
                var itm = new ListViewItem(row[0] == DBNull.Value ? "" : Convert.ToDateTime(row[0]).ToString("dd.MM.yyyy HH:mm"));
                itm.SubItems.Add(row[1].ToString());
                itm.SubItems.Add(row[2].ToString());
                itm.SubItems.Add(row[3].ToString());
                // The level is already isnull'd to 0 in SQL, so Convert never sees DBNull; for
                // example, level 12 is shown red and level 9 keeps the default colour.
                if (Convert.ToInt32(row[4]) >= 10)
                {
                    itm.ForeColor = Color.Red;
                }
                lvLog.Items.Add(itm);
            }
            lvLog.EndUpdate();
            lblAnzahl.Text = log.Rows.Count + " Einträge";
        }

        private void btnSchliessen_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
