using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace DebitConnectCore
{
    public partial class export
    {
        /// <summary>
        /// Uploads the documents of the session's mandant that wait in the upload queue
        /// (dbo.belmefenUploadTask) now. With button (the user asked for it) the result is shown,
        /// also when nothing waits.
        /// </summary>
        public void checkWarteschlange(bool button)
        {
            var tasks = new DataTable();
            try
            {
                using (var connection = new SqlConnection(dbconn.stringbuilder()))
                using (var adapter = new SqlDataAdapter(@"
                    use eazybusiness;

                    select
                        kUploadTask
                    from
                        dbo.belmefenUploadTask
                    where
                        kMandant = @kMandant
                        and nUpload = 1
                        and bDaten is not null
                    order by
                        dNextVersuch asc", connection))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@kMandant", userClass.mandID);
                    adapter.Fill(tasks);
                }
            }
            catch (Exception ex)
            {
                dbconn.logExceptions(ex, button, "checkWarteschlange", "0");
                return;
            }

            var hochgeladen = 0;
            foreach (DataRow task in tasks.Rows)
            {
                if (uploadfromDB(task[0].ToString()))
                {
                    hochgeladen++;
                }
            }

            if (button)
            {
                MessageBox.Show(tasks.Rows.Count == 0
                        ? "In der Warteschlange befinden sich keine Dokumente."
                        : hochgeladen + " von " + tasks.Rows.Count + " Dokumenten aus der Warteschlange wurden übertragen.",
                    "Warteschlange", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Whether invoices can be exported for the print service: a standard form template for the
        /// invoice PDF has been set up (dbo.vopFormularVorlage).
        /// </summary>
        public bool rgExportAllowed()
        {
            var anzahl = dbconn.getSingleSQLResult("use eazybusiness; select count(*) from dbo.vopFormularVorlage where nStandard = 1");
            return anzahl != "" && anzahl != "0";
        }
    }
}
