/*
 * Loads every column of dbo.vopColumn with a sort value: the user's own, else the standard set's,
 * else 0. It lists the columns checked where that value is above 0. The up and down buttons move
 * the selected column one place and keep its check mark. OK replaces the user's whole set in one
 * transaction: it deletes their rows, then inserts one row per listed column. Checked columns are
 * numbered 1, 2, 3 in list order and unchecked ones get 0. The demo subclass skips saving.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using DebitConnectCore;

namespace TELVORIX
{
    /// <summary>
    /// The user's column set of the main list: which columns of dbo.vopColumn are shown and in
    /// which order, kept in dbo.vopColumnSort under the user and mandant (sort 0 = hidden).
    /// Without an own set the list shows the standard set (user 0, mandant 0).
    /// </summary>
    public partial class sortForm : Form
    {
        /// <summary>
        /// Key of the set that is read and written; fixed at construction and used by both the load
        /// query and the save.
        /// </summary>
        private readonly int _mandID;
        private readonly int _userID;

        /// <summary>
        /// False for the demo, which shows the columns but keeps no set.
        /// </summary>
        protected bool speichern = true;

        public sortForm(int mandID, int userID)
        {
            InitializeComponent();
            _mandID = mandID;
            _userID = userID;
        }

        private void sortForm_Load(object sender, EventArgs e)
        {
            var spalten = new DataTable();
            // The fallback works per column, so a column without a row of its own takes the
            // standard sort. The order by puts shown columns (sort above 0) first by sort, then
            // hidden ones, with ties broken by id. Example: standard sorts A=2, B=1, C=0 and no
            // own rows give the order B, A, C, with B and A checked.
            var sql = @"
                use eazybusiness;

                select
                    dbo.vopColumn.id,
                    dbo.vopColumn.Name,
                    isnull(eigene.sort, isnull(standard.sort, 0)) as sort
                from
                    dbo.vopColumn
                    left join dbo.vopColumnSort as eigene
                        on eigene.columnID = dbo.vopColumn.id
                        and eigene.userID = @userID
                        and eigene.mandID = @mandID
                    left join dbo.vopColumnSort as standard
                        on standard.columnID = dbo.vopColumn.id
                        and standard.userID = 0
                        and standard.mandID = 0
                order by
                    case when isnull(eigene.sort, isnull(standard.sort, 0)) > 0 then 0 else 1 end,
                    isnull(eigene.sort, isnull(standard.sort, 0)),
                    dbo.vopColumn.id";
            using (var connection = new SqlConnection(Program.core.dbsettings.stringbuilder()))
            using (var adapter = new SqlDataAdapter(sql, connection))
            {
                adapter.SelectCommand.Parameters.AddWithValue("@userID", _userID);
                adapter.SelectCommand.Parameters.AddWithValue("@mandID", _mandID);
                adapter.Fill(spalten);
            }

            spaltenListe.Items.Clear();
            foreach (DataRow row in spalten.Rows)
            {
                var spalte = new Spalte { id = Convert.ToInt32(row[0]), name = row[1].ToString() };
                // The query already sorted the rows, so the list order is the display order, and a
                // column is checked exactly when its sort is above 0.
                spaltenListe.Items.Add(spalte, Convert.ToInt32(row[2]) > 0);
            }
        }

        private void hoch_Click(object sender, EventArgs e)
        {
            Verschieben(-1);
        }

        private void runter_Click(object sender, EventArgs e)
        {
            Verschieben(1);
        }

        private void Verschieben(int richtung)
        {
            var index = spaltenListe.SelectedIndex;
            var ziel = index + richtung;
            // The index is -1 when nothing is selected, and the target falls outside the list at
            // the top or bottom, so those moves do nothing.
            if (index < 0 || ziel < 0 || ziel >= spaltenListe.Items.Count)
            {
                return;
            }
            var spalte = spaltenListe.Items[index];
            var angezeigt = spaltenListe.GetItemChecked(index);
            spaltenListe.Items.RemoveAt(index);
            spaltenListe.Items.Insert(ziel, spalte);
            spaltenListe.SetItemChecked(ziel, angezeigt);
            // Keeps the moved column selected so repeated clicks keep moving it.
            spaltenListe.SelectedIndex = ziel;
        }

        private void ok_Click(object sender, EventArgs e)
        {
            if (spaltenListe.CheckedItems.Count == 0)
            {
                MessageBox.Show("Bitte wählen Sie mindestens eine Spalte aus.", "Spaltensortierung");
                return;
            }

            if (speichern)
            {
                var befehle = new List<SqlCommand>();
                // Deleting first makes the save a replacement rather than an append, and it shares
                // the transaction with the inserts.
                var loeschen = new SqlCommand("use eazybusiness; delete from dbo.vopColumnSort where userID = @userID and mandID = @mandID");
                loeschen.Parameters.AddWithValue("@userID", _userID);
                loeschen.Parameters.AddWithValue("@mandID", _mandID);
                befehle.Add(loeschen);

                var sort = 0;
                for (var i = 0; i < spaltenListe.Items.Count; i++)
                {
                    var spalte = (Spalte)spaltenListe.Items[i];
                    var einfuegen = new SqlCommand("use eazybusiness; insert into dbo.vopColumnSort (columnID, sort, userID, mandID) values (@columnID, @sort, @userID, @mandID)");
                    einfuegen.Parameters.AddWithValue("@columnID", spalte.id);
                    // Checked columns get 1, 2, 3 in list order. Example: [A checked, B unchecked,
                    // C checked] gives A=1, B=0, C=2. Writing 0 rows for hidden columns stops the
                    // load query from falling back to the standard sort for them.
                    einfuegen.Parameters.AddWithValue("@sort", spaltenListe.GetItemChecked(i) ? ++sort : 0);
                    einfuegen.Parameters.AddWithValue("@userID", _userID);
                    einfuegen.Parameters.AddWithValue("@mandID", _mandID);
                    befehle.Add(einfuegen);
                }

                // insertCommandListTransaction answers true when the transaction failed.
                if (Program.core.dbsettings.insertCommandListTransaction(befehle, "Spaltensortierung"))
                {
                    // Returning leaves the dialog open, so the user can retry or cancel.
                    MessageBox.Show("Die Spaltensortierung konnte nicht gespeichert werden.", "Spaltensortierung");
                    return;
                }
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private void abbrechen_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// The CheckedListBox shows ToString, which is the name; the id is what the save writes.
        /// </summary>
        private class Spalte
        {
            public int id;
            public string name;

            public override string ToString()
            {
                return name;
            }
        }
    }

    /// <summary>
    /// The column set in the demo: shown, but not kept.
    /// </summary>
    public class sortFormDemo : sortForm
    {
        /// <summary>
        /// User 0 and mandant 0 make the demo read the standard set itself.
        /// </summary>
        public sortFormDemo() : base(0, 0)
        {
            // With this flag off, OK closes with DialogResult.OK and writes nothing.
            speichern = false;
            Text = "Spaltensortierung (Demozugang: wird nicht gespeichert)";
        }
    }
}
