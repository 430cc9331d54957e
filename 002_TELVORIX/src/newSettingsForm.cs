/*
 * Edits the current company's row in vopfirma, which is keyed by kMandant and kFirma. Laden parses
 * kFirma first, because both Abfrage and Speichern bind it to every statement. Laden reads the
 * company name and the dunning levels from the client database and fills both level boxes from one
 * query result. It then copies the stored values into the controls, clamping each number to the
 * range its control accepts. Saving tries an UPDATE first and runs an INSERT only if no row
 * matched. After a successful write it reloads the company configuration and login data through
 * Program.core.config.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using DebitConnectCore;

namespace TELVORIX
{
    /// <summary>
    /// The settings of the current company (eazybusiness.dbo.vopfirma, which config.initFirma
    /// loads into userClass): the ERP dunning levels and deadlines written for reminders and for
    /// dunning/collection, saving them automatically, the customer block, direct collection,
    /// clearing settled cases, the lowest safe credit score and the mails' BCC address.
    /// </summary>
    public partial class newSettingsForm : Form
    {
        /// <summary>
        /// Provides the connection string and the exception logging used by every query and save.
        /// </summary>
        private readonly db dbconn = new db();
        /// <summary>
        /// Stays 0 unless Laden parses a positive key; in that case Save is disabled, so no row is
        /// ever written for company 0.
        /// </summary>
        private int kFirma;
        /// <summary>
        /// Becomes cNameFirma when a new row is inserted; if tFirma has no name, the key number is
        /// used instead.
        /// </summary>
        private string firmenName = "";

        public newSettingsForm()
        {
            InitializeComponent();
            // Selects "nie" so the box holds a valid index even when no settings row exists.
            cbSperreAb.SelectedIndex = 0;
        }

        private void newSettingsForm_Load(object sender, EventArgs e)
        {
            Laden();
        }

        private void Laden()
        {
            if (!int.TryParse(userClass.kFirma, out kFirma) || kFirma <= 0)
            {
                lblFirma.Text = "Bitte wählen Sie zuerst eine Firma aus.";
                btnSpeichern.Enabled = false;
                return;
            }

            try
            {
                // The database name is joined into the SQL text because a USE statement cannot
                // take it as a parameter.
                var name = Abfrage("use " + userClass.mandDB + "; select cName from dbo.tFirma where kFirma = @kFirma");
                firmenName = name.Rows.Count > 0 ? name.Rows[0][0].ToString() : kFirma.ToString();
                lblFirma.Text = "Einstellungen der Firma " + firmenName;

                var stufen = Abfrage("use " + userClass.mandDB + "; select kMahnstufe, nStufe, cName from dbo.tMahnstufe order by nStufe");
                // FuelleStufen builds a separate DataTable for each box, so choosing a level in
                // one box does not move the other.
                FuelleStufen(cbStufeZE, stufen);
                FuelleStufen(cbStufeMA, stufen);

                var firma = Abfrage(@"use eazybusiness;
                    select mahnSpeichern, JTLkeyZahlungsziel, FristZahlungsziel, JTLkeyMahnung, FristMahnung, clearLevel, sperreAb, Sperre,
                           ueberAllInkasso, csafe_boniValue, cBCC
                    from dbo.vopfirma where kMandant = @kMandant and kFirma = @kFirma");
                // With no stored row, the controls keep their defaults, and a later save falls
                // through to the INSERT.
                if (firma.Rows.Count == 0)
                {
                    return;
                }
                var row = firma.Rows[0];
                // Columns are read by position, so the order here must match the SELECT list
                // above.
                cbMahnSpeichern.Checked = Zahl(row[0]) == 1;
                // SelectedValue is matched against the "value" column, which holds kMahnstufe and
                // not the level number.
                cbStufeZE.SelectedValue = Zahl(row[1]);
                // The NumericUpDown Value setter throws for values outside Minimum..Maximum;
                // clamping turns a stored 400 into 365 instead.
                numFristZE.Value = Begrenzt(numFristZE, Zahl(row[2]));
                cbStufeMA.SelectedValue = Zahl(row[3]);
                numFristMA.Value = Begrenzt(numFristMA, Zahl(row[4]));
                numClearLevel.Value = Begrenzt(numClearLevel, Zahl(row[5]));
                // Clamps to the three items, so a stored 5 selects index 2 ("Inkasso") and -1
                // selects index 0 ("nie").
                cbSperreAb.SelectedIndex = Math.Max(0, Math.Min(2, Zahl(row[6])));
                // Any positive value checks this box, whereas mahnSpeichern and ueberAllInkasso
                // need exactly 1.
                cbSperre.Checked = Zahl(row[7]) > 0;
                cbUeberAllInkasso.Checked = Zahl(row[8]) == 1;
                numBoni.Value = Begrenzt(numBoni, Zahl(row[9]));
                tbBCC.Text = row[10] == DBNull.Value ? "" : row[10].ToString();
            }
            catch (Exception ex)
            {
                dbconn.logExceptions(ex, true, "Einstellungen", "0");
            }
        }

        /// <summary>
        /// The first row "keine" has key 0 and level 0, then one row follows per level, e.g. cName
        /// "Erste Mahnung" with nStufe 1 shows as "Erste Mahnung (Stufe 1)".
        /// </summary>
        private static void FuelleStufen(ComboBox combo, DataTable stufen)
        {
            var liste = new DataTable();
            liste.Columns.Add("text", typeof(string));
            liste.Columns.Add("value", typeof(int));
            liste.Columns.Add("stufe", typeof(int));
            liste.Rows.Add("keine", 0, 0);
            foreach (DataRow stufe in stufen.Rows)
            {
                liste.Rows.Add(stufe[2] + " (Stufe " + stufe[1] + ")", Zahl(stufe[0]), Zahl(stufe[1]));
            }
            combo.DataSource = liste;
            combo.DisplayMember = "text";
            combo.ValueMember = "value";
        }

        private void btnSpeichern_Click(object sender, EventArgs e)
        {
            try
            {
                // ExecuteNonQuery returns how many rows the UPDATE changed, and 0 means the
                // company has no settings row yet.
                var geaendert = Speichern(@"use eazybusiness;
                    update dbo.vopfirma set
                        mahnSpeichern = @mahnSpeichern,
                        JTLstufeZahlungsziel = @JTLstufeZahlungsziel,
                        FristZahlungsziel = @FristZahlungsziel,
                        JTLkeyZahlungsziel = @JTLkeyZahlungsziel,
                        JTLstufeMahnung = @JTLstufeMahnung,
                        FristMahnung = @FristMahnung,
                        JTLkeyMahnung = @JTLkeyMahnung,
                        clearLevel = @clearLevel,
                        sperreAb = @sperreAb,
                        Sperre = @Sperre,
                        ueberAllInkasso = @ueberAllInkasso,
                        csafe_boniValue = @csafe_boniValue,
                        cBCC = @cBCC
                    where kMandant = @kMandant and kFirma = @kFirma");
                if (geaendert == 0)
                {
                    // A company without settings yet gets its row now.
                    geaendert = Speichern(@"use eazybusiness;
                        insert into dbo.vopfirma (kMandant, kFirma, cNameFirma, mahnSpeichern, JTLstufeZahlungsziel, FristZahlungsziel,
                            JTLkeyZahlungsziel, JTLstufeMahnung, FristMahnung, JTLkeyMahnung, clearLevel, sperreAb, Sperre, ueberAllInkasso,
                            csafe_boniValue, cBCC)
                        values (@kMandant, @kFirma, @cNameFirma, @mahnSpeichern, @JTLstufeZahlungsziel, @FristZahlungsziel,
                            @JTLkeyZahlungsziel, @JTLstufeMahnung, @FristMahnung, @JTLkeyMahnung, @clearLevel, @sperreAb, @Sperre, @ueberAllInkasso,
                            @csafe_boniValue, @cBCC)");
                }
                // Reloading after the write means the company settings and login data held in
                // memory match what was just stored.
                if (geaendert > 0)
                {
                    Program.core.config.initFirma(userClass.kFirma);
                    Program.core.config.generatevopLoginData();
                    DialogResult = DialogResult.OK;
                    Close();
                    return;
                }
            }
            catch (Exception ex)
            {
                dbconn.logExceptions(ex, false, "Einstellungen", "0");
            }
            // Reached after an exception or when neither statement changed a row; the form stays
            // open with the user's input.
            MessageBox.Show("Die Einstellungen konnten nicht gespeichert werden.", "Einstellungen", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private int Speichern(string sql)
        {
            using (var connection = new SqlConnection(dbconn.stringbuilder()))
            using (var command = new SqlCommand(sql, connection))
            {
                command.Parameters.AddWithValue("@kMandant", userClass.mandID);
                command.Parameters.AddWithValue("@kFirma", kFirma);
                command.Parameters.AddWithValue("@cNameFirma", firmenName);
                command.Parameters.AddWithValue("@mahnSpeichern", cbMahnSpeichern.Checked ? 1 : 0);
                // Each level is stored twice: JTLstufe gets the level number from the "stufe"
                // column, and JTLkey gets kMahnstufe from SelectedValue; "keine" gives 0 for both.
                command.Parameters.AddWithValue("@JTLstufeZahlungsziel", Stufe(cbStufeZE));
                command.Parameters.AddWithValue("@FristZahlungsziel", (int)numFristZE.Value);
                command.Parameters.AddWithValue("@JTLkeyZahlungsziel", Zahl(cbStufeZE.SelectedValue));
                command.Parameters.AddWithValue("@JTLstufeMahnung", Stufe(cbStufeMA));
                command.Parameters.AddWithValue("@FristMahnung", (int)numFristMA.Value);
                command.Parameters.AddWithValue("@JTLkeyMahnung", Zahl(cbStufeMA.SelectedValue));
                command.Parameters.AddWithValue("@clearLevel", (int)numClearLevel.Value);
                // Stores the list position: 0 "nie", 1 "Mahnservice", 2 "Inkasso", in the order
                // set in the designer.
                command.Parameters.AddWithValue("@sperreAb", cbSperreAb.SelectedIndex);
                command.Parameters.AddWithValue("@Sperre", cbSperre.Checked ? 1 : 0);
                command.Parameters.AddWithValue("@ueberAllInkasso", cbUeberAllInkasso.Checked ? 1 : 0);
                command.Parameters.AddWithValue("@csafe_boniValue", (int)numBoni.Value);
                command.Parameters.AddWithValue("@cBCC", tbBCC.Text.Trim());
                connection.Open();
                return command.ExecuteNonQuery();
            }
        }

        private DataTable Abfrage(string sql)
        {
            var table = new DataTable();
            using (var connection = new SqlConnection(dbconn.stringbuilder()))
            using (var adapter = new SqlDataAdapter(sql, connection))
            {
                // Both keys are bound to every query, including those that do not reference them.
                adapter.SelectCommand.Parameters.AddWithValue("@kMandant", userClass.mandID);
                adapter.SelectCommand.Parameters.AddWithValue("@kFirma", kFirma);
                adapter.Fill(table);
            }
            return table;
        }

        /// <summary>
        /// The ERP level (nStufe) of the dunning level chosen in the box.
        /// </summary>
        private static int Stufe(ComboBox combo)
        {
            // Items are DataRowView because the DataSource is a DataTable, and an empty selection
            // yields 0.
            var row = combo.SelectedItem as DataRowView;
            return row == null ? 0 : Zahl(row["stufe"]);
        }

        private static int Zahl(object value)
        {
            int result;
            // Turns null, DBNull or non-integer text into 0, e.g. "12" gives 12 and "1.5" gives 0.
            return value == null || value == DBNull.Value || !int.TryParse(value.ToString(), out result) ? 0 : result;
        }

        private static decimal Begrenzt(NumericUpDown feld, int wert)
        {
            // Keeps the value inside the control's range, e.g. a stored -3 gives 0 and 5000 in a
            // field with maximum 3650 gives 3650.
            return Math.Max(feld.Minimum, Math.Min(feld.Maximum, wert));
        }

        private void btnAbbrechen_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
