/*
 * Lists the collection service's documents for the current client and company, optionally narrowed
 * to ERP invoice numbers containing the search text. Selecting one document shows its positions,
 * and opening it writes its stored PDF to a temporary file and starts that file. The kLaufnr kept
 * in each row's Tag links the document list to the position query and to the PDF lookup. The sync
 * button only sets neuSynch and closes the form, so the caller reads the flag after the dialog
 * returns.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using DebitConnectCore;

namespace TELVORIX._Forms
{
    /// <summary>
    /// The documents the collection service issued to the company for its cases (the sync keeps
    /// them in dbo.vopRechnung with their positions in vopRechPos and the PDF in vopRechDoc),
    /// searchable by the ERP invoice number. neuSynch asks the main window for a new sync.
    /// </summary>
    public partial class belmefenRechnungen : Form
    {
        /// <summary>
        /// Supplies the connection string, the error log and getSQLResults for every query in this
        /// form.
        /// </summary>
        private readonly db dbconn = new db();

        /// <summary>
        /// Set when the user asked for the documents to be fetched from the service again.
        /// </summary>
        public bool neuSynch;

        /// <summary>
        /// A null cRechnungsNr becomes an empty search text, so the first search matches every
        /// document of the client and company. AcceptButton lets Enter in the search box run the
        /// search again.
        /// </summary>
        public belmefenRechnungen(string cRechnungsNr)
        {
            InitializeComponent();
            AcceptButton = btnSuche;
            tbSuche.Text = cRechnungsNr ?? "";
            Suche();
        }

        private void Suche()
        {
            // Both lists are cleared first so that positions of an earlier selection do not stay
            // beside a new result list.
            lvBelege.Items.Clear();
            lvPositionen.Items.Clear();
            var belege = new DataTable();
            try
            {
                // adapter.Fill opens and closes the connection itself, so the query switches
                // databases within the command instead of through the connection string.
                using (var connection = new SqlConnection(dbconn.stringbuilder()))
                using (var adapter = new SqlDataAdapter(@"
                    use eazybusiness;

                    select
                        dbo.vopRechnung.kLaufnr,
                        isnull(dbo.vopAuftrag.cRechnungsNr, ''),
                        dbo.vopRechnung.nRechJahr,
                        dbo.vopRechnung.nRechNr,
                        dbo.vopRechnung.dErstellt,
                        isnull(dbo.vopRechnung.cRechtext, ''),
                        isnull(dbo.vopRechnung.fSumme, 0),
                        isnull(dbo.vopRechnung.fAusgezahlt, 0),
                        isnull(dbo.vopRechnung.cRichtung, ''),
                        dbo.vopRechnung.dGebucht
                    from
                        dbo.vopRechnung
                        left outer join dbo.vopAuftrag
                            on dbo.vopAuftrag.kMandant = dbo.vopRechnung.kMandant
                            and dbo.vopAuftrag.kFirma = dbo.vopRechnung.kFirma
                            and dbo.vopAuftrag.kRechnung = dbo.vopRechnung.kRechnung
                    where
                        dbo.vopRechnung.kMandant = @kMandant
                        and dbo.vopRechnung.kFirma = @kFirma
                        and (@cRechnungsNr = '' or dbo.vopAuftrag.cRechnungsNr like @cRechnungsNrLike)
                    order by
                        dbo.vopRechnung.dErstellt desc", connection))
                {
                    // kFirma is converted to int before binding, while mandID is bound with
                    // whatever type it already has.
                    adapter.SelectCommand.Parameters.AddWithValue("@kMandant", userClass.mandID);
                    adapter.SelectCommand.Parameters.AddWithValue("@kFirma", Convert.ToInt32(userClass.kFirma));
                    // With an empty term the "@cRechnungsNr = ''" branch matches all rows,
                    // including documents whose left join finds no vopAuftrag. With a term, those
                    // rows drop out because LIKE never matches the null number. For example,
                    // "4711" becomes '%4711%' and matches any number containing it. A % or _ typed
                    // by the user acts as a wildcard.
                    adapter.SelectCommand.Parameters.AddWithValue("@cRechnungsNr", tbSuche.Text.Trim());
                    adapter.SelectCommand.Parameters.AddWithValue("@cRechnungsNrLike", "%" + tbSuche.Text.Trim() + "%");
                    adapter.Fill(belege);
                }
            }
            catch (Exception ex)
            {
                // A failed query is only logged, and the empty table then leads to "Keine Belege
                // gefunden".
                dbconn.logExceptions(ex, false, "Belege", "0");
            }

            var culture = Common.Constants.DefaultCultureInfo;
            foreach (DataRow row in belege.Rows)
            {
                // Columns are read by position, so they must follow the order of the select list.
                // Column 2/3 joins nRechJahr and nRechNr with a slash.
                var itm = new ListViewItem(row[1].ToString());
                itm.SubItems.Add(row[2] + "/" + row[3]);
                // Null dates become empty cells, and the sums were already turned from null to 0
                // in SQL, so Convert.ToDecimal gets no DBNull there.
                itm.SubItems.Add(row[4] == DBNull.Value ? "" : Convert.ToDateTime(row[4]).ToString("dd.MM.yyyy"));
                itm.SubItems.Add(row[5].ToString());
                itm.SubItems.Add(Convert.ToDecimal(row[6]).ToString("N2", culture));
                itm.SubItems.Add(Convert.ToDecimal(row[7]).ToString("N2", culture));
                itm.SubItems.Add(row[8].ToString());
                itm.SubItems.Add(row[9] == DBNull.Value ? "" : Convert.ToDateTime(row[9]).ToString("dd.MM.yyyy"));
                // The boxed int stored here is unboxed with an (int) cast when positions are
                // loaded and when the PDF is opened.
                itm.Tag = Convert.ToInt32(row[0]);
                lvBelege.Items.Add(itm);
            }
            lblAnzahl.Text = belege.Rows.Count > 0 ? belege.Rows.Count + " Belege" : "Keine Belege gefunden";
        }

        private void LadePositionen(int kLaufnr)
        {
            lvPositionen.Items.Clear();
            // The positions of one document come back sorted by nZNR. Their fees are null-safe
            // through isnull, as the sums are.
            var positionen = dbconn.getSQLResults(@"
                use eazybusiness;

                select
                    nZNR,
                    isnull(cGebText, ''),
                    isnull(fGebuehr, 0)
                from
                    dbo.vopRechPos
                where
                    kLaufnr = @kLaufnr
                order by
                    nZNR", false, new SqlParameter("@kLaufnr", kLaufnr));
            foreach (DataRow row in positionen.Rows)
            {
                var itm = new ListViewItem(row[0].ToString());
                itm.SubItems.Add(row[1].ToString());
                itm.SubItems.Add(Convert.ToDecimal(row[2]).ToString("N2", Common.Constants.DefaultCultureInfo));
                lvPositionen.Items.Add(itm);
            }
        }

        private void OeffneBeleg()
        {
            // The method works only with exactly one selected row; none or several rows show a
            // hint instead.
            if (lvBelege.SelectedItems.Count != 1)
            {
                MessageBox.Show("Bitte wählen Sie einen Beleg aus.", "Beleg öffnen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            var kLaufnr = (int)lvBelege.SelectedItems[0].Tag;
            try
            {
                byte[] pdf = null;
                using (var connection = new SqlConnection(dbconn.stringbuilder()))
                using (var command = new SqlCommand("use eazybusiness; select bDocument from dbo.vopRechDoc where kLaufnr = @kLaufnr", connection))
                {
                    command.Parameters.AddWithValue("@kLaufnr", kLaufnr);
                    connection.Open();
                    // ExecuteScalar yields null when there is no row and DBNull when the column is
                    // null. The "as byte[]" cast turns both into null, so both reach the "no
                    // document" message.
                    pdf = command.ExecuteScalar() as byte[];
                }
                if (pdf == null)
                {
                    MessageBox.Show("Zu diesem Beleg liegt kein Dokument vor.", "Beleg öffnen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // The file name depends only on kLaufnr, so opening the same document again
                // overwrites the same file. DOC_TMP_PATH is concatenated directly and must already
                // end with a separator.
                var datei = Core.DOC_TMP_PATH + "beleg" + kLaufnr + ".pdf";
                File.WriteAllBytes(datei, pdf);
                try
                {
                    Process.Start(datei);
                }
                catch (Exception)
                {
                    // If starting the file fails, the PDF stays on disk and its path is shown to
                    // the user.
                    MessageBox.Show("Der Beleg wurde unter " + datei + " gespeichert, konnte aber nicht geöffnet werden.", "Beleg öffnen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                // This outer handler covers failures of the database read and of the file write.
                dbconn.logExceptions(ex, false, "Beleg öffnen", "0");
                MessageBox.Show("Der Beleg konnte nicht geöffnet werden.", "Beleg öffnen", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnSuche_Click(object sender, EventArgs e)
        {
            Suche();
        }

        private void lvBelege_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The event also fires while a selection is being cleared or extended, so the
            // positions are emptied whenever no single row is selected.
            if (lvBelege.SelectedItems.Count == 1)
            {
                LadePositionen((int)lvBelege.SelectedItems[0].Tag);
            }
            else
            {
                lvPositionen.Items.Clear();
            }
        }

        private void lvBelege_DoubleClick(object sender, EventArgs e)
        {
            OeffneBeleg();
        }

        private void btnOeffnen_Click(object sender, EventArgs e)
        {
            OeffneBeleg();
        }

        private void btnSynch_Click(object sender, EventArgs e)
        {
            // The flag is set before Close so that it is already true when the caller's ShowDialog
            // returns.
            neuSynch = true;
            Close();
        }

        private void btnSchliessen_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
