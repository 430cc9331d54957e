/*
 * Drives the main list view: it builds the column layout and sort list from a per-user or a
 * default column-order table, turns the search boxes into a SQL WHERE fragment, and sends the
 * selected tree node's action to the method that fills the list. Form fields carry the shared
 * state: action and subAction choose what to load and whether headers are rebuilt, sqlfilter and
 * datesqlfilter hold the filters, and sqlOrder, columns and firstcolumn hold the layout that
 * getSort builds. A full reload calls getColumns, which runs getSort and resizes the columns, and
 * then checkAktion, which clears the items and calls the loader for the current action. The detail
 * and statistics views start a background worker and show a modal splash, which the worker's
 * completion handler closes. Menu and button handlers open dialogs and then re-read settings or
 * rebuild the view.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Collections.Generic;

using System.Windows.Forms;

using System.ComponentModel;
using System.Drawing;
using Microsoft.Win32;

using ComponentOwl.BetterListView;
using Mail;

namespace TELVORIX
{
    public partial class mainForm : Form
    {
        #region form funcs


        /// <summary>
        /// Sizes the columns in up to two passes. With loginstarted the columns first fit their
        /// header text. If the view already holds items and subAction is "neu", or _override is
        /// set, the columns are sized again to fit their content. When both conditions hold, the
        /// content sizing runs last and replaces the header sizing.
        /// </summary>
        private void reDrawListViewColumns(bool loginstarted = false, bool _override = false)
        {
            if (loginstarted)
            {
                mainView.AutoResizeColumns(BetterListViewColumnHeaderAutoResizeStyle.HeaderSize);
            }
           
            if ((mainView.Items.Count > 0 && subAction == "neu") | _override)
            {
                mainView.AutoResizeColumns(BetterListViewColumnHeaderAutoResizeStyle.ColumnContent);

            }
        }
        /// <summary>
        /// Rebuilds sqlOrder, columns, firstcolumn and the column index fields from the column-sort
        /// tables, one result row per visible column in Sort order. With type "user" it reads the
        /// logged-in user and mandant's rows. With any other value it reads the rows stored under
        /// userID 0 and mandID 0. Column headers are rebuilt only when subAction is "neu";
        /// otherwise only the items are cleared and the existing headers stay.
        /// </summary>
        private void getSort(string type)
        {
            sqlOrder = null;
            sqlOrder = new List<sqlSorter>();
            // These three actions get a leading sort entry on fOffen, so sqlOrder starts with it
            // before any configured column.
            if (action == "maBear" || action == "maErl" || action == "uneinbringlich")
            {
                sqlSorter s = new sqlSorter();
                s.colName = "Fortschritt";
                s.tblName = "fOffen";
                sqlOrder.Add(s);
            }


            var conn = new SqlConnection(stringbuilder());
            var command = new SqlCommand();
            if (type == "user")
            {
                command.CommandText = "use eazybusiness; SELECT  dbo.belmefenColumn.Name, dbo.belmefenColumn.tbl_Name " +
                                      "FROM dbo.belmefenColumn INNER JOIN dbo.belmefenColumnSort ON dbo.belmefenColumn.id = dbo.belmefenColumnSort.columnID " +
                                      "where sort > 0 AND userID = " + DebitConnectCore.userClass.userID + " AND mandID = " +
                                      DebitConnectCore.userClass.mandID + " ORDER BY Sort";
            }
            else
            {
                command.CommandText = "use eazybusiness; SELECT  dbo.belmefenColumn.Name, dbo.belmefenColumn.tbl_Name " +
                                      "FROM dbo.belmefenColumn INNER JOIN dbo.belmefenColumnSort ON dbo.belmefenColumn.id = dbo.belmefenColumnSort.columnID " +
                                      "where sort > 0 AND userID = " + 0 + " AND mandID = " + 0 + " ORDER BY Sort";
            }

            command.CommandType = CommandType.Text;
            command.Connection = conn;
            conn.Open();
            SqlDataReader mReader = command.ExecuteReader();


            columns = new List<string>();
            // "neu" clears both headers and items, because the loop below adds a fresh header for
            // every row. Any other value keeps the headers and removes only the rows.
            if (subAction == "neu")
                mainView.Clear();
            else mainView.Items.Clear();
            int count = 0;


            // For these two actions, a call that starts from a tree selection always gets a full
            // rebuild. subAction is forced to "neu" so the loop adds headers, and the fixed-width
            // Fortschritt header goes first.
            if (action == "maBear" || action == "maErl")
            {
                if (comeFromTreeView)
                {
                    mainView.Clear();
                    subAction = "neu";
                    var bclhsFortschritt = new BetterListViewColumnHeader();
                    bclhsFortschritt.Text = "Fortschritt";
                    bclhsFortschritt.MinimumWidth = 140;
                    bclhsFortschritt.MaximumWidth = 140;
                    mainView.Columns.Add(bclhsFortschritt);
                }
            }
            // The index fields are reset before the scan, so a name that is missing from the
            // result keeps the preset value rather than an index from an earlier layout.
            colOFFEN = 99999;
            colBetrag = 99999;
            colRGNR = 9999;
            while (mReader.Read())
            {
                // count is the row position in the result and does not count the Fortschritt
                // header added above. RMA_INDEX is matched on the table column name (mReader[1]),
                // while the others are matched on the display name (mReader[0]).
                if (mReader[0].ToString() == "RechnungsNr") colRGNR = count;
                if (mReader[0].ToString() == "Offen") colOFFEN = count;
                if (mReader[0].ToString() == "Betrag") colBetrag = count;
                if (mReader[1].ToString() == "RMASTATUS") RMA_INDEX = count;
                sqlSorter s = new sqlSorter();
                s.colName = mReader[0].ToString();
                s.tblName = mReader[1].ToString();
                sqlOrder.Add(s);
                if (mReader[0].ToString() == "Notiz") noticeIndex = count;
                if (subAction == "neu")
                {
                    var bclhs = new BetterListViewColumnHeader();
                    bclhs.Text = mReader[0].ToString();

                    // Each header gets a minimum of 80 and a maximum of NOIMAGE by default. The
                    // switch below caps the width of a few long fields and lowers the minimum to
                    // 40 for several short ones.
                    int minWidth = 80;
                    int maxWidth = NOIMAGE;
                    switch (mReader[1].ToString())
                    {
                        case "cRechnungsNr":
                            maxWidth = 100;
                            break;
                        case "cEMail":
                            maxWidth = 300;
                            break;
                        case "cPLZ":
                            minWidth = 40;
                            break;
                        case "cAnrede":
                            minWidth = 40;
                            break;
                        case "cTitel":
                            minWidth = 40;
                            break;
                        case "cSperre":
                            minWidth = 40;
                            break;
                        case "cHaendler":
                            minWidth = 40;
                            break;
                        case "Mahnstufe":
                            minWidth = 40;
                            break;
                        case "prozentGeliefert":
                            minWidth = 40;
                            break;
                        case "kKundenGruppe":
                            minWidth = 40;
                            break;
                    }

                    bclhs.MinimumWidth = minWidth;
                    bclhs.MaximumWidth = maxWidth;
                    mainView.Columns.Add(bclhs);
                }
                // The first row's table column goes into firstcolumn and every later one into
                // columns. For example, rows (RechnungsNr, cRechnungsNr) and (Name, cName) give
                // firstcolumn "cRechnungsNr", columns ["cName"] and colRGNR 0.
                if (count > 0)
                {
                    columns.Add(mReader[1].ToString());
                }
                else
                {
                    firstcolumn = mReader[1].ToString();
                }

                count++;
            }

            // Both amount columns are always added to sqlOrder for these actions. Their headers
            // are added only after a tree selection, which is the case that cleared and rebuilt
            // the header set above.
            if (action == "maBear" || action == "maErl")
            {
                if (comeFromTreeView)
                {
                    mainView.Columns.Add("Hauptforderung");
                    mainView.Columns.Add("Forderung Offen");
                }

                sqlSorter sa = new sqlSorter();
                sa.colName = "Hauptforderung";
                sa.tblName = "fGesamt";
                sqlOrder.Add(sa);
                sqlSorter sb = new sqlSorter();
                sb.colName = "Forderung Offen";
                sb.tblName = "fOffen";
                sqlOrder.Add(sb);
            }

            mReader.Close();
            conn.Close();
        }

        /// <summary>
        /// Counts the user's active column-sort rows for the current mandant. If there are any, the
        /// user's own layout is used; otherwise the default layout is used. Afterwards the columns
        /// are fitted to their headers. Callers set subAction to "neu" first, so that getSort
        /// rebuilds the headers.
        /// </summary>
        private void getColumns()
        {
            mainView.Items.Clear();
            var conn = new SqlConnection(stringbuilder());
            var command = new SqlCommand();
            command.CommandText = "use eazybusiness; SELECT count(sort) " + "FROM [dbo].[belmefenColumnSort] " + "where sort > 0 " +
                                  "AND userID = " + DebitConnectCore.userClass.userID + " " + "AND mandID =" +
                                  DebitConnectCore.userClass.mandID;
            command.CommandType = CommandType.Text;
            command.Connection = conn;
            conn.Open();
            SqlDataReader mReader = command.ExecuteReader();
            int res = 0;
            // The count query returns one row. If no row were read, res would stay 0 and the
            // default layout would be used.
            while (mReader.Read())
            {
                res = Convert.ToInt32(mReader[0].ToString());
            }
            mReader.Close();
            conn.Close();
            if (res > 0)
            {
                getSort("user");
            }
            else
            {
                getSort("standart");
            }

            reDrawListViewColumns(true);
            conn.Close();
        }

        private void clearfuncHeader()
        {
            mainView.Clear();
            mainView.FullRowSelect = true;
            mainView.Visible = true;
        }

        private void clearfunc()
        {
            deletebtn.Enabled = false;
            mainView.Items.Clear();
            mainView.FullRowSelect = true;
        }

        /// <summary>
        /// Maps the open share of a claim to an image index from 10 down to 1, in ten-percent
        /// steps. The ratio offen / gesamt * 100 selects the step. For example, "100,00" total and
        /// "25,00" open give 25, which falls in 20–30 and returns 8. A ratio of exactly 100 returns
        /// 1, and a ratio above 100 or below 0 matches no range and returns 0. Both inputs are
        /// parsed with the current culture.
        /// </summary>
        private int getImageIndex(string fGesamt, string fOffen)
        {
            var numberAsIndex = 0;

            // The shortcut matches only the exact string "0,00" for both amounts, and it returns
            // index 0 before any division takes place.
            if (fGesamt == "0,00" && fOffen == "0,00")
            {
                return 0;
            }
            else
            {
                var gesamt = Convert.ToDecimal(fGesamt);
                var offen = Convert.ToDecimal(fOffen);
                decimal onepercent = offen / gesamt * 100;

                if (onepercent >= 0m && onepercent < 10)
                {
                    numberAsIndex = 10;
                }

                if (onepercent >= 10 && onepercent < 20)
                {
                    numberAsIndex = 9;
                }

                if (onepercent >= 20 && onepercent < 30)
                {
                    numberAsIndex = 8;
                }

                if (onepercent >= 30 && onepercent < 40)
                {
                    numberAsIndex = 7;
                }

                if (onepercent >= 40 && onepercent < 50)
                {
                    numberAsIndex = 6;
                }

                if (onepercent >= 50 && onepercent < 60)
                {
                    numberAsIndex = 5;
                }

                if (onepercent >= 60 && onepercent < 70)
                {
                    numberAsIndex = 4;
                }

                if (onepercent >= 70 && onepercent < 80)
                {
                    numberAsIndex = 3;
                }

                if (onepercent >= 80 && onepercent < 90)
                {
                    numberAsIndex = 2;
                }

                if (onepercent >= 90 && onepercent <= 100)
                {
                    numberAsIndex = 1;
                }
            }

            return numberAsIndex;
        }

        #endregion form funcs

        /// <summary>
        /// comeFromTreeView is true only while this handler runs. getSort reads it to decide
        /// whether to rebuild the headers for the maBear and maErl lists. The three listed actions
        /// set subAction to "neu", which requests a full column rebuild.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            comeFromTreeView = true;
            subAction = null;
            if (action == "maBear" || action == "maErl" || action == "uneinbringlich")
                subAction = "neu";



            sqlOrderBack = standartSqlSort;


            // When the client is not compatible and the online check succeeds, the update dialog
            // is shown and the handler returns without loading the selected node.
            if (!debitConnect.isCompatible && debitConnect.checkOnlineStatus())
            {
                UpdForm upd = new UpdForm();
                upd.ShowDialog();
                return;
            }


            Cursor.Current = Cursors.WaitCursor;
            selectedpos.Text = "Ausgewählt : 0";
            allepos.Text = "Positionen : 0";
            betragos.Text = "Gesamtbetrag : 0";
            sendbutton.Enabled = false;
            clearfunc();

            // The tree node's Name is the action key that checkAktion and setContextMenu switch
            // on, so node names must match those case labels.
            action = e.Node.Name;
            checkAktion();

            // The fzahlart control is shown only for the six listed actions and is hidden for
            // every other node.
            if (action != "BoniList" && action != "zeVor" && action != "maVor" && action != "inVor" &&
                action != "papierKorb" && action != "rgDruck")
                fzahlart.Visible = false;
            else
                fzahlart.Visible = true;

            setContextMenu();

            comeFromTreeView = false;
            Cursor.Current = Cursors.Default;
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
        }

        #region Einstellungen

        /// <summary>
        /// After the registration dialog closes, the login data is generated again before the
        /// settings are reloaded, so getSettings sees the new data.
        /// </summary>
        private void registrierungToolStripMenuItem_Click(object sender, EventArgs e)
        {
            regForm regF = new regForm(mandDB, userID, Convert.ToInt32(mandID));
            regF.ShowDialog();
            Program.core.config.generatevopLoginData();
            getSettings();
        }

        private void belmeFenOnlinePortalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start("https://admin.collections.example");
        }

        #endregion

        private void syncbutton_Click()
        {
        }

        /// <summary>
        /// A first UpdForm is created only to read MustUpdate. If it is true, a second instance is
        /// shown as a dialog. Any exception during the check is caught and ignored, so the menu
        /// item then does nothing.
        /// </summary>
        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                UpdForm upd = new UpdForm();
                if (upd.MustUpdate == true)
                {
                    UpdForm upd2 = new UpdForm();
                    upd2.ShowDialog();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The main form is hidden, not closed, and a new login form is shown on top of it.
        /// </summary>
        private void logoutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var lf = new loginForm();
            Hide();
            lf.Show();
        }

        private void informationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var inf = new info();
            inf.ShowDialog();
        }

        /// <summary>
        /// When the column-order dialog returns OK, the list is rebuilt completely: subAction "neu"
        /// makes getSort recreate the headers, and checkAktion reloads the rows.
        /// </summary>
        private void spaltenAnordnenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var sf = new sortForm(mandID, Convert.ToInt32(userID));
            if (sf.ShowDialog() == DialogResult.OK)
            {
                subAction = "neu";
                clearfunc();
                getColumns();
                checkAktion();
            }
        }

        #region Actions
        /// <summary>
        /// Turns the follow-up button red when the user has at least one follow-up for this mandant
        /// that is due today and not yet done. The SQL date is converted with style 105
        /// (dd-mm-yyyy) so it can be compared as a string with DateTime.Now formatted as
        /// "dd-MM-yyyy". If the query fails, the button takes the color of btnBelege.
        /// </summary>
        void checkWVL()
        {
            try
            {
                if (Convert.ToInt32(Program.core.dbsettings.getSingleSQLResult("use eazybusiness; select count(kWVL) from dbo.belmefenWVL where kUser = " + DebitConnectCore.userClass.userID + " AND convert(varchar, dWVL, 105) = '" + DateTime.Now.ToString("dd-MM-yyyy") + "' and dErledigt IS NULL and kMandant = " + DebitConnectCore.userClass.mandID)) > 0)
                {
                    btnWVL.ForeColor = Color.Red;
                }
                else
                {
                    btnWVL.ForeColor = btnBelege.ForeColor;
                }
            }
            catch (Exception)
            {
                btnWVL.ForeColor = btnBelege.ForeColor;
            }
        }
        /// <summary>
        /// Reloads the list for the current action. The item clearing and the loader call run
        /// between BeginUpdate and EndUpdate, so the view redraws once.
        /// </summary>
        void checkAktion()
        {           
            checkWVL();
            // datesqlfilter becomes a SQL CONVERT expression for the date 36500 days before today,
            // written as "yyyy-MM-dd HH:mm:ss" with style 102.
            datesqlfilter = "CONVERT(DATETIME,'" + DateTime.Today.AddDays(-36500).ToString("yyyy-MM-dd HH:mm:ss") + "',102) ";
            Cursor.Current = Cursors.WaitCursor;
            mainView.Items.Clear();

            setWaitingForQuery();
            mainView.BeginUpdate();


            // The "...Main" node names reuse the loaders of their "...Vor" counterparts. An action
            // without a case loads nothing, but lastAction is still updated and the follow-up
            // steps still run.
            switch (action)
            {
                case @"rgDruck":
                
                    rgDruck();
                    break;
                case @"zeMain":
                    zeVor();
                    break;
                case @"inMain":
                    inVor();
                    break;
                case @"maMain":
                    maVor();
                    break;
                case @"zeVor":
                    zeVor();
                    break;
                case @"zeBear":
                    zeBear();
                    break;
                case @"zeEr":
                    zeEr();
                    break;
                case @"maVor":
                    maVor();
                    break;
                case @"maBear":
                    maBear();
                    break;
                case @"maErl":
                    maErl();
                    break;
                case @"papierKorb":
                    papierKorb();
                    break;
                case @"BoniList":
                    BoniList();
                    break;
                case @"uneinbringlich":
                    getListUneinbringlich("");
                    break;
            }
            lastAction = action;
            mainView.EndUpdate();
            setmainViewEmptyText();
            fixMahnstufen_1204();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Runs checkSync with "button" and then performs the same full rebuild as the column-order
        /// dialog.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            checkSync("button");
            subAction = "neu";
            clearfunc();
            getColumns();
            checkAktion();
        }
        #endregion Actions

        #region ContextMenü
        private void stripmaVorSendToolStripMenuItem_Click(object sender, EventArgs e)
        {
            maVorSend();
        }

        private void stripinVorSendToolStripMenuItem_Click(object sender, EventArgs e)
        {
            inVorSend();
        }

        private void schliessenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void menuItem11_Click(object sender, EventArgs e)
        {
            var inf = new info();
            inf.ShowDialog();
        }

        private void menuItem9_Click(object sender, EventArgs e)
        {
            Process.Start("https://portal.collections.example");
        }

        private void menuItem7_Click(object sender, EventArgs e)
        {
            var regF = new regForm(mandDB, userID, Convert.ToInt32(mandID));
            regF.ShowDialog();
            Program.core.config.generatevopLoginData();
            getSettings();
        }

        /// <summary>
        /// Asks for confirmation before exiting, while schliessenToolStripMenuItem_Click exits
        /// straight away.
        /// </summary>
        private void menuItem3_Click(object sender, EventArgs e)
        {
            if (
                MessageBox.Show("Möchten Sie DebitConnect wirklich schliessen?", "DebitConnect Beenden",
                    MessageBoxButtons.YesNo) == DialogResult.Yes)
                Application.Exit();
        }

        private void menuItem8_Click(object sender, EventArgs e)
        {
            var sf = new sortForm(mandID, Convert.ToInt32(userID));
            if (sf.ShowDialog() == DialogResult.OK)
            {
                subAction = "neu";
                clearfunc();
                getColumns();
                checkAktion();
            }
        }

        /// <summary>
        /// Sets stopWorker on debitConnect, except for a demo login. In both cases login is set to
        /// false and enableAll is called.
        /// </summary>
        private void menuItem2_Click(object sender, EventArgs e)
        {
            if (demoLogin == false)
                debitConnect.stopWorker = true;
            login = false;
            enableAll();
        }

        #endregion ContextMenü
        /// <summary>
        /// Three guards run before the statistics open: kFirma "x" means no company is selected,
        /// belmefenData must be set, and the online check must succeed. splashAction is set before
        /// the worker starts. The splash is shown modally while the worker runs, and detailError is
        /// checked only after the splash has closed.
        /// </summary>
        private void statistik_Click(object sender, EventArgs e)
        {
           
            if (kFirma == "x")
            {
                MessageBox.Show("Bitte wählen Sie eine Firma aus");
                return;
            }

            if (!belmefenData)
            {
                MessageBox.Show("Diese Funktion steht für Sie noch nicht zur Verfügung.");
                return;
            }

            if (debitConnect.checkOnlineStatus())
            {
                splashAction = "statistik";
                stat = new statistikForm();
                dtSplash = new detailSplash();
                m_oWorker.RunWorkerAsync();
                dtSplash.ShowDialog();
                if (!detailError)
                {
                    stat.ShowDialog();
                }
                else
                {
                    MessageBox.Show("Leider ist ein Fehler Passiert, bitte probieren Sie es später nocheinmal.");
                }
            }
            else
            {
                MessageBox.Show(@"Diese Funktion ist derzeit nicht verfügbar. Bitte versuchen Sie es später noch einmal.",
                    @"Eingeschränkte Funktionen", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// After the settings dialog closes, settings are reloaded first, so that the list reload
        /// and the context-menu rebuild use the new values.
        /// </summary>
        private void einstellungen_Click(object sender, EventArgs e)
        {
            var sw = new newSettingsForm();
            sw.ShowDialog();
            getSettings();
            checkAktion();
            setContextMenu();
        }

        #region sql suche

        /// <summary>
        /// Doubles every single quote so the value stays inside a T-SQL string literal. For
        /// example, O'Brien becomes O''Brien. A null value is returned as null.
        /// </summary>
        private static string sqlEscape(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Builds sqlfilter from the search boxes and then reloads the list. Each active field adds
        /// a clause that ends in " AND ", and the list is closed with "1=1)" so the last AND is
        /// valid. For example, invoice number R1 and postcode 12345 under zeVor give
        /// "(&lt;mandDB&gt;.dbo.trechnung.cRechnungsNr = 'R1' AND rechnungsadresse.cPLZ = '12345'
        /// AND 1=1)". With no active field the filter is just "1=1".
        /// </summary>
        private void sqlSuche()
        {
            Cursor.Current = Cursors.WaitCursor;
            sqlfilter = @"1=1";
            string filter = "";
            var filterswitch = new List<string>();

            // These actions filter on the mandant database's invoice and customer tables and on
            // the billing address alias rechnungsadresse. Company, last name, first name and
            // street are substring LIKE matches, while postcode, city and the numbers must match
            // exactly.
            if (action == "zeVor" || action == "inVor" || action == "maVor" || action == "rgDruck")
            {
                if (f_rgnr.Text.Length > 0)
                {
                    filterswitch.Add(mandDB + ".dbo.trechnung.cRechnungsNr = '" + sqlEscape(f_rgnr.Text) + "' AND ");
                }

                if (erwSuche.f_firma.Length > 0)
                {
                    filterswitch.Add(@"rechnungsadresse.cFirma like '%" + sqlEscape(erwSuche.f_firma) + "%'  AND ");
                }

                if (erwSuche.f_nachname.Length > 0)
                {
                    filterswitch.Add(@"rechnungsadresse.cName like '%" + sqlEscape(erwSuche.f_nachname) + "%' AND ");
                }

                if (erwSuche.f_vorname.Length > 0)
                {
                    filterswitch.Add(@"rechnungsadresse.cVorname like '%" + sqlEscape(erwSuche.f_vorname) + "%' AND ");
                }

                if (erwSuche.f_strasse.Length > 0)
                {
                    filterswitch.Add(@"rechnungsadresse.cStrasse like '%" + sqlEscape(erwSuche.f_strasse) + "%' AND ");
                }

                if (erwSuche.f_plz.Length > 0)
                {
                    filterswitch.Add(@"rechnungsadresse.cPLZ = '" + sqlEscape(erwSuche.f_plz) + "' AND ");
                }

                if (erwSuche.f_ort.Length > 0)
                {
                    filterswitch.Add(@"rechnungsadresse.cOrt = '" + sqlEscape(erwSuche.f_ort) + "' AND ");
                }

                if (f_kdnr.Text.Length > 0)
                {
                    filterswitch.Add(mandDB + ".dbo.tkunde.cKundenNr = '" + sqlEscape(f_kdnr.Text) + "' AND ");
                }
            }
            else if (action == "BoniList")
            {
                // BoniList uses the same invoice-number box but matches it against the order
                // number in tbestellung.
                if (f_rgnr.Text.Length > 0)
                {
                    filterswitch.Add(mandDB + ".dbo.tbestellung.cBestellNr = '" + sqlEscape(f_rgnr.Text) + "' AND ");
                }

                if (erwSuche.f_firma.Length > 0)
                {
                    filterswitch.Add(@"rechnungsadresse.cFirma like '%" + sqlEscape(erwSuche.f_firma) + "%'  AND ");
                }

                if (erwSuche.f_nachname.Length > 0)
                {
                    filterswitch.Add(@"rechnungsadresse.cName like '%" + sqlEscape(erwSuche.f_nachname) + "%' AND ");
                }

                if (erwSuche.f_vorname.Length > 0)
                {
                    filterswitch.Add(@"rechnungsadresse.cVorname like '%" + sqlEscape(erwSuche.f_vorname) + "%' AND ");
                }

                if (erwSuche.f_strasse.Length > 0)
                {
                    filterswitch.Add(@"rechnungsadresse.cStrasse like '%" + sqlEscape(erwSuche.f_strasse) + "%' AND ");
                }

                if (erwSuche.f_plz.Length > 0)
                {
                    filterswitch.Add(@"rechnungsadresse.cPLZ = '" + sqlEscape(erwSuche.f_plz) + "' AND ");
                }

                if (erwSuche.f_ort.Length > 0)
                {
                    filterswitch.Add(@"rechnungsadresse.cOrt = '" + sqlEscape(erwSuche.f_ort) + "' AND ");
                }

                if (f_kdnr.Text.Length > 0)
                {
                    filterswitch.Add(mandDB + ".dbo.tkunde.cKundenNr = '" + sqlEscape(f_kdnr.Text) + "' AND ");
                }
            }
            else
            {
                // Every other action filters on the belmefenAuftrag table in eazybusiness.
                if (f_rgnr.Text.Length > 0)
                {
                    filterswitch.Add(@"eazybusiness.dbo.belmefenAuftrag.cRechnungsNr = '" + sqlEscape(f_rgnr.Text) + "' AND ");
                }

                if (erwSuche.f_firma.Length > 0)
                {
                    filterswitch.Add(@"eazybusiness.dbo.belmefenAuftrag.cFirma like '%" + sqlEscape(erwSuche.f_firma) + "%'  AND ");
                }

                if (erwSuche.f_nachname.Length > 0)
                {
                    filterswitch.Add(@"eazybusiness.dbo.belmefenAuftrag.cName like '%" + sqlEscape(erwSuche.f_nachname) + "%' AND ");
                }

                if (erwSuche.f_vorname.Length > 0)
                {
                    filterswitch.Add(@"eazybusiness.dbo.belmefenAuftrag.cVorname like '%" + sqlEscape(erwSuche.f_vorname) + "%' AND ");
                }

                if (erwSuche.f_strasse.Length > 0)
                {
                    filterswitch.Add(@"eazybusiness.dbo.belmefenAuftrag.cStrasse like '%" + sqlEscape(erwSuche.f_strasse) + "%' AND ");
                }

                if (erwSuche.f_plz.Length > 0)
                {
                    filterswitch.Add(@"eazybusiness.dbo.belmefenAuftrag.cPLZ = '" + sqlEscape(erwSuche.f_plz) + "' AND ");
                }

                if (erwSuche.f_ort.Length > 0)
                {
                    filterswitch.Add(@"eazybusiness.dbo.belmefenAuftrag.cOrt = '" + sqlEscape(erwSuche.f_ort) + "' AND ");
                }

                if (f_kdnr.Text.Length > 0)
                {
                    filterswitch.Add(@"eazybusiness.dbo.belmefenAuftrag.cKundenNr = '" + sqlEscape(f_kdnr.Text) + "' AND ");
                }
            }

            sqlfilter = filter;

            if (filterswitch.Count < 1)
            {
                sqlfilter = @"1=1";
            }
            else
            {
                filter += @"(";
                for (int i = 0; i < filterswitch.Count; i++)
                {
                    filter += filterswitch[i];
                }

                filter += @"1=1)";
                sqlfilter = filter;
            }


            // The extended-search button turns light green when any extended field is set. The
            // invoice and customer number boxes do not affect its color.
            if (erwSuche.f_firma.Length > 0 || erwSuche.f_nachname.Length > 0 || erwSuche.f_vorname.Length > 0 ||
                erwSuche.f_strasse.Length > 0 || erwSuche.f_plz.Length > 0 || erwSuche.f_ort.Length > 0)
            {
                eSuchebtn.BackColor = Color.LightGreen;
            }
            else
            {
                eSuchebtn.BackColor = SystemColors.Control;
            }

            checkAktion();
            Cursor.Current = Cursors.Default;
        }

        private void filter_Click(object sender, EventArgs e)
        {
            sqlSuche();
        }

        /// <summary>
        /// Clears every search field and then runs sqlSuche, which rebuilds the filter as "1=1",
        /// resets the extended-search button color and reloads the list.
        /// </summary>
        private void zuruecksetzen_Click(object sender, EventArgs e)
        {
            sqlfilter = @"1=1";
            f_rgnr.Text = "";

            erwSuche.f_firma = "";
            erwSuche.f_nachname = "";
            erwSuche.f_ort = "";
            erwSuche.f_plz = "";
            erwSuche.f_strasse = "";
            erwSuche.f_vorname = "";
            f_kdnr.Text = "";
            sqlSuche();
        }

        #endregion sql suche

        /// <summary>
        /// Switching the mandant resets fixNoticeShowed and clears the rows. Before login nothing
        /// else happens. The tree is regenerated only when SelectedValue is a real key: while the
        /// combo box still returns a DataRowView, its string is the type name, and "0" is skipped
        /// as well. The list and the context menu are refreshed in either case.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            fixNoticeShowed = false;
            mainView.Items.Clear();
            if (login)
            {
                if (comboBox1.SelectedValue.ToString() != "System.Data.DataRowView" &&
                    comboBox1.SelectedValue.ToString() != "0")
                {
                    generateTreeView(comboBox1.Text, false, comboBox1.SelectedValue.ToString());
                }
                checkAktion();
                setContextMenu();
            }
        }

        /// <summary>
        /// An empty bsid means the file view is not available, so a message is shown instead of the
        /// detail.
        /// </summary>
        private void akteneinsicht_Click(object sender, EventArgs e)
        {
            if (bsid == "")
            {
                MessageBox.Show("Diese Funktion steht für Sie noch nicht zur Verfügung.");
                return;
            }
            getDetail();
        }

        private void akteneinsichtToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (bsid == "")
            {
                MessageBox.Show("Diese Funktion steht für Sie noch nicht zur Verfügung.");
                return;
            }
            getDetail();
        }

        #region stuff
        /// <summary>
        /// Fills the statistics form from two web-service calls that both pass internID1:internID2,
        /// authCode and bsid. The first call returns the totals shown in the labels, the second the
        /// monthly rows. Any exception is written to the log book under "Statistik", and the form
        /// then keeps whatever had been filled in up to that point.
        /// </summary>
        private void getStatistik()
        {
            try
            {
                stat.info.Text += DateTime.Now;
                ws.VOPservice catalogService = new ws.VOPservice();
                ws.statarray stat1 = new ws.statarray();
                stat1 = catalogService.statistik(internID1 + ":" + internID2, authCode, bsid);
                statistikForm.cFirmaName = stat1.name;
                stat.Text = "Statistik " + stat1.name;
                var mahnservice = stat1.mahnservice;
                var mandate = stat1.mandate;
                var mandateinsg = stat1.mandateinsg;
                var kw = stat1.kw;
                var real = stat1.real;
                var realq = stat1.realq;
                var tzv = stat1.tzv;
                var tzvq = stat1.tzvq;
                var titel = stat1.titel;
                var titelq = stat1.titelq;
                var sicher = stat1.sicher;
                var sicherq = stat1.sicherq;
                var inbear = stat1.inbear;
                var utzv = stat1.utzv;
                var utitel = stat1.utitel;
                stat._insgesamt.Text = mandateinsg;
                stat._mahnservice.Text = mahnservice;
                stat.mandText.Text += " " + mandate + @" Stk.";
                stat._6kw.Text = kw;

                stat._real.Text = real;
                stat._realq.Text = realq;
                stat._tzvsicher.Text = tzv;
                stat._tzvq.Text = tzvq;
                stat._titelsicher.Text = titel;
                stat._titelq.Text = titelq;
                stat._sicher.Text = sicher;
                stat._sicherq.Text = sicherq;
                stat._inbear.Text = inbear;
                stat._utzv.Text = utzv;
                stat._utitel.Text = utitel;
                var Zeile = new ws.Zeile[120];
                Zeile = catalogService.getStat(internID1 + ":" + internID2, authCode, bsid);
                // The progress bar takes the integer part of realq before the comma. For example,
                // "57,3" gives 57.
                var splitRealq = realq.Split(',');
                stat.progressBar1.Maximum = 100;
                stat.progressBar1.Value = Convert.ToInt32(splitRealq[0]);
                stat.fortschritt.Text = realq + @" % der Forderungen realisiert";
                for (int i = 0; i < Zeile.Length; i++)
                {
                    // A monthly row is added only when all six fields are non-empty.
                    if (Zeile[i].jahr.Length > 0 &&
                        Zeile[i].ford.Length > 0 &&
                        Zeile[i].mand.Length > 0 &&
                        Zeile[i].monat.Length > 0 &&
                        Zeile[i].pro.Length > 0 &&
                        Zeile[i].re.Length > 0
                        )
                    {
                        var item = new ListViewItem(Zeile[i].jahr, 3);
                        item.SubItems.Add(Zeile[i].monat);
                        item.SubItems.Add(Zeile[i].mand);
                        item.SubItems.Add(Zeile[i].ford);
                        item.SubItems.Add(Zeile[i].re);
                        item.SubItems.Add(Zeile[i].pro);
                        stat.listView1.Items.Add(item);
                    }
                }

                stat.listView1.GridLines = true;
            }
            catch (Exception ex)
            {
                Program.core.dbsettings.insertLogBuch(mandID.ToString(), DebitConnectCore.userClass.userID, "Statistik", kFirma,"0", 
                    "Statistik :" + ex.Message, debitConnect.dtNow, "10");
            }
        }

        /// <summary>
        /// Resets the background of the first selected item and its child items. It then sets
        /// lastLea to 0 on every status row that shares the orderhash of this invoice, found by
        /// mandant, company and the item's Name. At least one item must be selected; getDetail
        /// calls it only when exactly one is.
        /// </summary>
        private void deHighlighting()
        {
            mainView.SelectedItems[0].BackColor = SystemColors.Window;
            if (mainView.SelectedItems[0].ChildItems.Count > 0)
            {
                foreach (var item in mainView.SelectedItems[0].ChildItems)
                {
                    item.BackColor = SystemColors.Window;
                }
            }

            var strSql = @"use eazybusiness ; update dbo.belmefenStatus set lastLea = 0 where orderhash = (select orderhash from dbo.belmefenStatus where kMandant = " + mandID + " AND kFirma = " + kFirma + " and kRechnung = " + mainView.SelectedItems[0].Name + ")" ;
            Program.core.dbsettings.insertSQL(strSql);
        }
        #endregion stuff
        #region datagrid

        /// <summary>
        /// Opens the detail view only when exactly one item is selected. Image index 0 is treated
        /// as a file that is not yet available, and a warning is shown instead. Otherwise the
        /// item's Tag must be an lvItemData. detailForm is created before the worker starts, the
        /// splash is shown modally, and detailError decides afterwards whether the form is shown or
        /// an error message.
        /// </summary>
        private void getDetail()
        {
            var selectedCount = mainView.SelectedItems.Count;
            if (selectedCount > 0 && selectedCount < 2)
            {
                foreach (var item in mainView.SelectedItems)
                {
                    if (item.ImageIndex == 0)
                    {
                        MessageBox.Show(null,
                            @"Die gewünschte Akte ist noch nicht verfügbar. Bitte versuchen Sie es zu einem späteren Zeitpunkt erneut",
                            @"Akte noch nicht verfügbar", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        continue;
                    }
                    lvItemData datasource = (lvItemData)item.Tag;
                    deHighlighting();
                    splashAction = "detail";
                    detailName = item.Name;
                    dt = new detailForm(datasource.kRechnung, datasource);
                    dtSplash = new detailSplash();
                    m_oWorker.RunWorkerAsync();
                    dtSplash.ShowDialog();

                    if (!detailError)
                    {
                        dt.ShowDialog();
                    }
                    else
                    {
                        MessageBox.Show("Leider ist ein fehler passiert, bitte probieren Sie es später nocheinmal.");
                    }
                }
            }

            if (selectedCount < 1)
            {
                MessageBox.Show("Es wurde kein Datensatz ausgewählt");
            }

            if (selectedCount > 1)
            {
                MessageBox.Show("Bitte nur einen Datensatz auswählen");
            }
        }

        /// <summary>
        /// The splash is closed only when the worker finished without cancellation or error. In
        /// those other cases this handler leaves the splash open.
        /// </summary>
        private void m_oWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!e.Cancelled && e.Error == null)
            {
                dtSplash.Close();
            }
        }

        #endregion
    }
}
