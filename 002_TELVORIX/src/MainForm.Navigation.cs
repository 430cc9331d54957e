/*
 * Handles the main form's navigation and list loading. Choosing a tree node sets Action, and
 * CheckAktion clears mainView, shows a waiting text, runs the loader for that action between
 * BeginUpdate and EndUpdate, and then sets the empty text. GetColumns and GetSort read the column
 * layout from vopColumn and vopColumnSort, for the user or the defaults, and build the headers
 * together with the shared fields _sqlOrder, _columns, _firstColumn and the column indexes.
 * SqlSuche turns the search fields into SqlFilter and reloads through CheckAktion. Detail and
 * statistics data are fetched on _mOWorker while a modal splash is open: DoWork sets
 * HasDetailError, RunWorkerCompleted closes the splash, and the caller then shows the form or an
 * error.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Common;
using ComponentOwl.BetterListView;
using DebitConnectCore;
using DebitConnectCore.ws;
using Font = System.Drawing.Font;
using TreeView = System.Windows.Forms.TreeView;

namespace TELVORIX
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Chooses the placeholder text by Action: one text while no list has been picked yet
        /// (Actions.Start), another when a list was loaded but has no rows. CheckAktion calls this
        /// after loading, so it replaces the waiting text set by SetWaitingForQuery.
        /// </summary>
        private void SetMainViewEmptyText()
        {
            string emptyMessage;

            if (Action == Actions.Start) // Wurde nichts aus dem Menü ausgewählt
                emptyMessage = "Bitte wählen Sie Links im Menü eine Liste aus";
            else
                emptyMessage = "Keine Positionen gefunden"; // Wurde etwas ausgewählt, aber für die Liste wurden keine Einträge gefunden

            var emptyMessageFont = new Font("Tahoma", 16, FontStyle.Bold);

            mainView.EmptyText = new BetterListViewEmptyText(emptyMessage, emptyMessageFont, Color.RoyalBlue);
        }

        /// <summary>
        /// Shows a "please wait" placeholder. CheckAktion calls this before a loader runs, so the
        /// text shows while the view is still empty.
        /// </summary>
        private void SetWaitingForQuery()
        {
            var emptyMessage = "Bitte warten Sie, Bis ihre Daten abgerufen wurden";
            var emptyMessageFont = new Font("Tahoma", 16, FontStyle.Bold);
            mainView.EmptyText = new BetterListViewEmptyText(emptyMessage, emptyMessageFont, Color.RoyalBlue);
        }


        /// <summary>
        ///     Spalten im Hauptfenster neu zeichnen
        /// </summary>
        /// 
        private void ReDrawListViewColumns(bool loginstarted = false, bool @override = false)
        {
            // GetColumns passes true, so after the headers are rebuilt each column is first sized
            // to its header text.
            if (loginstarted)
                mainView.AutoResizeColumns(BetterListViewColumnHeaderAutoResizeStyle.HeaderSize);

            // The single | evaluates both sides. Content sizing runs when rows exist and the
            // headers were just rebuilt (SubAction "neu"), or whenever @override is set. Because
            // it runs after the header sizing, its widths win.
            if ((mainView.Items.Count > 0 && SubAction == "neu") | @override)
                mainView.AutoResizeColumns(BetterListViewColumnHeaderAutoResizeStyle.ColumnContent);
        }


        /// <summary>
        ///     Sql Sortierreihenfolge holen
        /// </summary>
        /// <param name="type"></param>
        private void GetSort(string type)
        {
            // _sqlOrder is rebuilt from scratch on every call. Its entries follow the column
            // headers in order, so the sort list and the visible columns line up by position.
            _sqlOrder = null;
            _sqlOrder = new List<sqlSorter>();

            // For the three reminder lists, a "Fortschritt" entry from fOffen comes first. It
            // pairs with the fixed 140 px Fortschritt header added further down when the list is
            // opened from the tree view.
            if (Action == Actions.MahnungBear || Action == Actions.MahnungErl || Action == Actions.Uneinbringlich)
            {
                var myorder = new sqlSorter();
                myorder.colName = "Fortschritt";
                myorder.tblName = "fOffen";
                _sqlOrder.Add(myorder);
            }

            var sqlConn = new SqlConnection(StringBuilder());

            var sqlComm = new SqlCommand();

            // "user" loads the current user's layout for the current mandant. Any other value,
            // such as the "standart" passed by GetColumns, loads the default layout stored under
            // userID 0 and mandID 0. Only rows with sort > 0 come back, ordered by Sort, and that
            // order becomes the column order.
            if (type == "user")
                sqlComm.CommandText = string.Format(@"
                    use eazybusiness;

                    select
                        dbo.vopColumn.Name,
                        dbo.vopColumn.tbl_Name
                    from
                        dbo.vopColumn
                        inner join dbo.vopColumnSort
                            on dbo.vopColumn.id = dbo.vopColumnSort.columnID
                    where
                        sort > 0
                        and userID = {0}
                        and mandID = {1}
                    order by
                        Sort", userClass.userID, userClass.mandID);
            else
                sqlComm.CommandText = @"
                    use eazybusiness;

                    select
                        dbo.vopColumn.Name,
                        dbo.vopColumn.tbl_Name
                    from
                        dbo.vopColumn
                        inner join dbo.vopColumnSort
                            on dbo.vopColumn.id = dbo.vopColumnSort.columnID
                    where
                        sort > 0
                        and userID = 0
                        and mandID = 0
                    order by
                        Sort";

            sqlComm.CommandType = CommandType.Text;
            sqlComm.Connection = sqlConn;

            sqlConn.Open();
            var sqlRead = sqlComm.ExecuteReader();

            _columns = new List<string>();

            // With SubAction "neu" the whole view is cleared, headers included, so the loop below
            // can rebuild them. Otherwise only the rows are removed and the existing headers stay.
            if (SubAction == "neu")
                mainView.Clear();
            else
                mainView.Items.Clear();

            var i = 0;

            // When a reminder list comes from the tree view, the view is cleared again and
            // SubAction is forced to "neu". The loop then adds every configured header after the
            // fixed Fortschritt column.
            if (Action == Actions.MahnungBear || Action == Actions.MahnungErl || Action == Actions.Uneinbringlich)
                if (_comeFromTreeView)
                {
                     mainView.Clear();
                     SubAction = "neu";

                     var tmp = new BetterListViewColumnHeader();

                     tmp.Text = "Fortschritt";
                     tmp.MinimumWidth = 140;
                     tmp.MaximumWidth = 140;
                     mainView.Columns.Add(tmp);
                }

            // 9999 marks a column that is not in the returned layout. An index keeps that value
            // when no row with the matching name is read.
            _colOffen = 9999;
            _colBetrag = 9999;
            _colRgnr = 9999;

            // i counts only the configured rows, starting at 0, and does not count the extra
            // Fortschritt header. If "Offen" is the third row returned, _colOffen becomes 2.
            while (sqlRead.Read())
            {
                if (sqlRead[0].ToString() == "RechnungsNr")
                    _colRgnr = i;

                if (sqlRead[0].ToString() == "Offen")
                    _colOffen = i;

                if (sqlRead[0].ToString() == "Betrag")
                    _colBetrag = i;

                var t = new sqlSorter();
                t.colName = sqlRead[0].ToString();
                t.tblName = sqlRead[1].ToString();
                _sqlOrder.Add(t);
                // _noticeIndex is not reset before the loop, so it keeps its earlier value when no
                // "Notiz" row is returned.
                if (sqlRead[0].ToString() == "Notiz")
                    _noticeIndex = i;
                if (SubAction == "neu")
                {
                    var tmp = new BetterListViewColumnHeader();

                    tmp.Text = sqlRead[0].ToString();
                    // Each header defaults to a width of 80 to 200 px. The switch on tbl_Name caps
                    // the invoice number at 100, widens the e-mail limit to 300, and lowers the
                    // minimum to 40 for short code fields.
                    var minBreite = 80;
                    var maxBreite = 200;
                    switch (sqlRead[1].ToString())
                    {
                        case "cRechnungsNr":
                            maxBreite = 100;
                            break;
                        case "cEMail":
                            maxBreite = 300;
                            break;
                        case "cPLZ":
                            minBreite = 40;
                            break;
                        case "cAnrede":
                            minBreite = 40;
                            break;
                        case "cTitel":
                            minBreite = 40;
                            break;
                        case "cSperre":
                            minBreite = 40;
                            break;
                        case "cHaendler":
                            minBreite = 40;
                            break;
                        case "Mahnstufe":
                            minBreite = 40;
                            break;
                        case "prozentGeliefert":
                            minBreite = 40;
                            break;
                        case "kKundenGruppe":
                            minBreite = 40;
                            break;
                    }

                    tmp.MinimumWidth = minBreite;
                    tmp.MaximumWidth = maxBreite;
                    mainView.Columns.Add(tmp);
                }


                // The first row's table column goes to _firstColumn, and the rest are appended to
                // _columns in order. Rows A, B, C give _firstColumn = A and _columns = [B, C].
                if (i > 0) _columns.Add(sqlRead[1].ToString());
                else _firstColumn = sqlRead[1].ToString();
                i++;
            }

            // Two amount columns follow the configured ones for MahnungBear and MahnungErl. Their
            // headers are only added when coming from the tree view, but their sort entries are
            // always appended so that _sqlOrder matches a freshly built header row.
            if (Action == Actions.MahnungBear || Action == Actions.MahnungErl)
            {
                if (_comeFromTreeView)
                {
                    mainView.Columns.Add("Hauptforderung");
                    mainView.Columns.Add("Forderung Offen");
                }


                var myorder = new sqlSorter();
                myorder.colName = "Hauptforderung";
                myorder.tblName = "fGesamt";
                _sqlOrder.Add(myorder);

                var myorder2 = new sqlSorter();
                myorder2.colName = "Forderung Offen";
                myorder2.tblName = "fOffen";
                _sqlOrder.Add(myorder2);
            }


            sqlRead.Close();
            sqlConn.Close();
        }


        /// <summary>
        ///     Spalten holen
        /// </summary>
        private void GetColumns()
        {
            // Counts the user's sort > 0 rows for the current mandant. Any count above zero uses
            // the user layout, and zero falls back to the defaults. The headers are then sized to
            // their text.
            mainView.Items.Clear();

            var sqlConn = new SqlConnection(StringBuilder());
            var sqlComm = new SqlCommand();
            sqlComm.CommandText = string.Format(@"
                use eazybusiness;

                select
                    count(sort)
                from
                    dbo.vopColumnSort
                where
                    sort > 0
                    and userID = {0}
                    and mandID = {1}", userClass.userID, userClass.mandID);
            sqlComm.CommandType = CommandType.Text;
            sqlComm.Connection = sqlConn;

            sqlConn.Open();
            var sqlRead = sqlComm.ExecuteReader();

            // The count query returns a single row, so the loop assigns the value once. With no
            // row read, anzahl stays 0 and the default layout is used.
            var anzahl = 0;
            while (sqlRead.Read()) anzahl = Convert.ToInt32(sqlRead[0].ToString());

            sqlRead.Close();
            sqlConn.Close();

            if (anzahl > 0)
                GetSort("user");
            else
                GetSort("standart");

            ReDrawListViewColumns(true);

            sqlConn.Close();
        }

        /// <summary>
        /// Resets the list before a new node is loaded: the delete button is disabled, rows are
        /// cleared and full-row selection is switched on.
        /// </summary>
        private void Clearfunc()
        {
            deletebtn.Enabled = false;
            mainView.Items.Clear();
            mainView.FullRowSelect = true;
        }

        /// <summary>
        /// Maps the open share of a claim to a progress image index. Index 10 means almost nothing
        /// is open and 1 means 90 to 100 % is open. Index 0 is used when both amounts are exactly
        /// "0,00" as text, and also for any share outside the bands.
        /// </summary>
        private int GetImageIndex(string fGesamt, string fOffen)
        {
            var imageIndex = 0;
            if (fGesamt == "0,00" && fOffen == "0,00")
            {
                imageIndex = 0;
            }
            else
            {
                // The amounts are parsed with Convert.ToDecimal in the current culture. With comma
                // as the decimal separator, fGesamt "200,00" and fOffen "50,00" give pro = 25,
                // which falls in the 20–30 band and yields index 8.
                var x = Convert.ToDecimal(fGesamt);
                var pro = Convert.ToDecimal(fOffen) / x * 100;
                // Each band starts at its lower bound, so 9.5 % takes index 10. Values outside
                // 0..100, such as negative amounts or more open than total, keep index 0.
                if (pro >= 0 && pro < 10)
                {
                    imageIndex = 10;
                }

                if (pro >= 10 && pro < 20)
                {
                    imageIndex = 9;
                }

                if (pro >= 20 && pro < 30)
                {
                    imageIndex = 8;
                }

                if (pro >= 30 && pro < 40)
                {
                    imageIndex = 7;
                }

                if (pro >= 40 && pro < 50)
                {
                    imageIndex = 6;
                }

                if (pro >= 50 && pro < 60)
                {
                    imageIndex = 5;
                }

                if (pro >= 60 && pro < 70)
                {
                    imageIndex = 4;
                }

                if (pro >= 70 && pro < 80)
                {
                    imageIndex = 3;
                }

                if (pro >= 80 && pro < 90)
                {
                    imageIndex = 2;
                }

                if (pro >= 90 && pro <= 100)
                {
                    imageIndex = 1;
                }
            }

            return imageIndex;
        }

        #region Events



        /// <summary>
        ///     Menü auszahlen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // _comeFromTreeView stays true while this handler runs and is reset at the end.
            // GetSort reads it to decide whether to rebuild the fixed reminder headers.
            _comeFromTreeView = true;
            SubAction = null;
            // Action still holds the previous selection here, because it is only replaced by the
            // parsed node name further down. So SubAction becomes "neu" only when leaving a
            // MahnungBear or MahnungErl list.
            if (Action == Actions.MahnungBear || Action == Actions.MahnungErl)
                SubAction = "neu";

            _sqlOrderBack = StandartSqlSort;

            // When debitConnect reports the client as not compatible while online, the update
            // dialog is shown modally and the new list is not loaded.
            if (!debitConnect.isCompatible && debitConnect.checkOnlineStatus())
            {
                var f = new UpdForm();
                f.ShowDialog();
                return;
            }

            Cursor.Current = Cursors.WaitCursor;
            selectedpos.Text = "Ausgewählt : 0";
            allepos.Text = "Positionen : 0";
            betragos.Text = "Gesamtbetrag : 0";

            sendbutton.Enabled = false;
            Clearfunc();



            // The node's Name must equal an Actions member name. Enum.Parse throws for any other
            // name.
            Action = (Actions) Enum.Parse(typeof(Actions), e.Node.Name);
            CheckAktion();

            // The fzahlart control is shown only for these six lists and hidden for all others.
            if (Action == Actions.BoniList || Action == Actions.ZahlungsErinnerungVor ||
                Action == Actions.MahnungVor || Action == Actions.InkassoVor || Action == Actions.Papierkorb ||
                Action == Actions.RechnungDruck
            )
                fzahlart.Visible = true;
            else
                fzahlart.Visible = false;

            SetContextMenu();
            _comeFromTreeView = false;
            Cursor.Current = Cursors.Default;
        }


        /// <summary>
        /// Counts today's open follow-up entries (dErledigt is null) for the user and mandant. If
        /// any exist, btnWVL turns red. With none, or on any exception, btnWVL takes btnBelege's
        /// text color.
        /// </summary>
        private void CheckWvl()
        {
            try
            {
                // SQL Server convert style 105 renders dWVL as dd-mm-yyyy, which matches
                // DateTime.Now.ToString("dd-MM-yyyy"). The comparison therefore matches on the
                // date alone and ignores the time of day.
                var count = Convert.ToInt32(Program.core.dbsettings.getSingleSQLResult(
                    string.Format(@"
                    use eazybusiness;

                    select
                        count(kWVL)
                    from
                        dbo.vopWVL
                    where
                        kUser = {0}
                        and convert(varchar, dWVL, 105) = '{1}'
                        and dErledigt is null
                        and kMandant = {2}",
                        userClass.userID,
                        DateTime.Now.ToString("dd-MM-yyyy"),
                        userClass.mandID)));

                if (count > 0)
                    btnWVL.ForeColor = Color.Red;
                else
                    btnWVL.ForeColor = btnBelege.ForeColor;

            }
            catch (Exception)
            {
                btnWVL.ForeColor = btnBelege.ForeColor;
            }
        }

        /// <summary>
        /// Loads Main V&P Action (Mahnungen, Inkassos, Zahlungserinnerungen, etc.)
        /// </summary>
        private void CheckAktion()
        {
            CheckWvl();

            // Sets Datesqlfilter to a SQL convert(datetime, ..., 102) expression that holds the
            // date 36500 days before today, formatted as yyyy-MM-dd HH:mm:ss.
            Datesqlfilter = "convert(datetime, '" + DateTime.Today.AddDays(-36500).ToString("yyyy-MM-dd HH:mm:ss") + "', 102)";
            Cursor.Current = Cursors.WaitCursor;
            mainView.Items.Clear();
            SetWaitingForQuery();

            // The loaders run between BeginUpdate and EndUpdate, so the view redraws once after
            // all rows are added. Note that the Main actions reuse the Vor loaders:
            // ZahlungsErinnerungMain runs ZeVor, MahnungMain runs MaVor, and InkassoMain shares
            // InVor with InkassoVor. An action with no case loads nothing and ends with the empty
            // text.
            mainView.BeginUpdate();
            switch (Action)
            {
                case Actions.RechnungDruck:
                    RgDruck();
                    break;
                case Actions.ZahlungsErinnerungMain:
                    ZeVor();
                    break;
                case Actions.InkassoMain:
                case Actions.InkassoVor:
                    InVor();
                    break;
                case Actions.MahnungMain:
                    MaVor();
                    break;

                case Actions.ZahlungsErinnerungVor:
                    ZeVor();
                    break;
                case Actions.ZahlungsErinnerungBear:
                    ZeBear();
                    break;
                case Actions.ZahlungsErinnerungEr:
                    ZeEr();
                    break;

                case Actions.MahnungVor:
                    MaVor();
                    break;
                case Actions.MahnungBear:
                    MaBear();
                    break;
                case Actions.MahnungErl:
                    MaErl();
                    break;

                case Actions.Papierkorb:
                    Papierkorb();
                    break;

                case Actions.BoniList:
                    BoniList();
                    break;

                case Actions.Uneinbringlich:
                    GetListUneinbringlich();
                    break;
            }

            // _lastAction is recorded only after the loader has run. The empty text is set after
            // EndUpdate, so it reflects whether the loader added rows.
            _lastAction = Action;
            mainView.EndUpdate();
            SetMainViewEmptyText();
            FixMahnstufen1204();


            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// handles statistical events
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void statistik_Click(object sender, EventArgs e)
        {
            // The guards run in order: a company must be selected (KFirma "x" means none),
            // HasBelmefenData must be set, and the online check must pass. Each failed guard shows
            // its own message.
            if (KFirma == "x")
            {
                MessageBox.Show("Bitte wählen Sie eine Firma aus");
                return;
            }

            if (!HasBelmefenData)
            {
                MessageBox.Show("Diese Funktion steht für Sie noch nicht zur Verfügung.");
                return;
            }

            if (debitConnect.checkOnlineStatus())
            {
                SplashAction = "statistik";


                // _stat is created before the worker starts because DoWork fills it through
                // GetStatistik. The splash's ShowDialog blocks until RunWorkerCompleted closes it,
                // and only then is HasDetailError read.
                _stat = new statistikForm();
                _detailSplash = new detailSplash();
                _mOWorker.RunWorkerAsync();
                
                _detailSplash.ShowDialog();
                if (!HasDetailError)
                    _stat.ShowDialog();
                else
                    MessageBox.Show("Leider ist ein Fehler Passiert, bitte probieren Sie es später nocheinmal.");
            }
            else
            {
                MessageBox.Show(
                    "Diese Funktion ist derzeit nicht verfügbar. Bitte versuchen Sie es später noch einmal.",
                    "Eingeschränkte Funktionen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        ///     Einstellungen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void einstellungen_Click(object sender, EventArgs e)
        {
            // After the modal settings dialog closes, the settings are read again and the current
            // list and context menu are reloaded, so changes take effect at once.
            var settingsForm = new newSettingsForm();
            settingsForm.ShowDialog();
            GetSettings();
            CheckAktion();
            SetContextMenu();
        }
        #endregion

        #region buttonClick
        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' SQL literal, and turns
        /// null into an empty string. For example, O'Neil becomes O''Neil. The LIKE wildcards % and
        /// _ pass through unchanged.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return (value ?? string.Empty).Replace("'", "''");
        }

        /// <summary>
        /// Open Search-Dialog
        /// </summary>
        private void SqlSuche()
        {
            // Builds SqlFilter from the search fields and reloads the list. The column names
            // depend on the list: the pre-stage lists and RechnungDruck use the mandant database
            // tables and the rechnungsadresse alias, BoniList matches the number field against
            // cBestellNr, and every other list uses eazybusiness.dbo.vopAuftrag. Company, surname,
            // first name and street match as substrings with LIKE. Postcode, city and the two
            // numbers must match exactly.
            Cursor.Current = Cursors.WaitCursor;
            SqlFilter = "1 = 1";
            var sqltemp = "";


            var tmpList = new List<string>();

            if (Action == Actions.ZahlungsErinnerungVor || Action == Actions.InkassoVor || Action == Actions.MahnungVor
                || Action == Actions.RechnungDruck)
            {
                if (f_rgnr.Text.Length > 0) tmpList.Add(MandDb + ".dbo.trechnung.cRechnungsNr = '" + EscapeSqlLiteral(f_rgnr.Text) + "' AND ");

                if (erwSuche.f_firma.Length > 0)
                    tmpList.Add("rechnungsadresse.cFirma like '%" + EscapeSqlLiteral(erwSuche.f_firma) + "%'  AND ");
                if (erwSuche.f_nachname.Length > 0)
                    tmpList.Add("rechnungsadresse.cName like '%" + EscapeSqlLiteral(erwSuche.f_nachname) + "%' AND ");
                if (erwSuche.f_vorname.Length > 0)
                    tmpList.Add("rechnungsadresse.cVorname like '%" + EscapeSqlLiteral(erwSuche.f_vorname) + "%' AND ");
                if (erwSuche.f_strasse.Length > 0)
                    tmpList.Add("rechnungsadresse.cStrasse like '%" + EscapeSqlLiteral(erwSuche.f_strasse) + "%' AND ");
                if (erwSuche.f_plz.Length > 0) tmpList.Add("rechnungsadresse.cPLZ = '" + EscapeSqlLiteral(erwSuche.f_plz) + "' AND ");
                if (erwSuche.f_ort.Length > 0) tmpList.Add("rechnungsadresse.cOrt = '" + EscapeSqlLiteral(erwSuche.f_ort) + "' AND ");

                if (f_kdnr.Text.Length > 0) tmpList.Add(MandDb + ".dbo.tkunde.cKundenNr = '" + EscapeSqlLiteral(f_kdnr.Text) + "' AND ");
            }
            else if (Action == Actions.BoniList)
            {
                if (f_rgnr.Text.Length > 0) tmpList.Add(MandDb + ".dbo.tbestellung.cBestellNr = '" + EscapeSqlLiteral(f_rgnr.Text) + "' AND ");

                if (erwSuche.f_firma.Length > 0)
                    tmpList.Add("rechnungsadresse.cFirma like '%" + EscapeSqlLiteral(erwSuche.f_firma) + "%'  AND ");
                if (erwSuche.f_nachname.Length > 0)
                    tmpList.Add("rechnungsadresse.cName like '%" + EscapeSqlLiteral(erwSuche.f_nachname) + "%' AND ");
                if (erwSuche.f_vorname.Length > 0)
                    tmpList.Add("rechnungsadresse.cVorname like '%" + EscapeSqlLiteral(erwSuche.f_vorname) + "%' AND ");
                if (erwSuche.f_strasse.Length > 0)
                    tmpList.Add("rechnungsadresse.cStrasse like '%" + EscapeSqlLiteral(erwSuche.f_strasse) + "%' AND ");
                if (erwSuche.f_plz.Length > 0) tmpList.Add("rechnungsadresse.cPLZ = '" + EscapeSqlLiteral(erwSuche.f_plz) + "' AND ");
                if (erwSuche.f_ort.Length > 0) tmpList.Add("rechnungsadresse.cOrt = '" + EscapeSqlLiteral(erwSuche.f_ort) + "' AND ");

                if (f_kdnr.Text.Length > 0) tmpList.Add(MandDb + ".dbo.tkunde.cKundenNr = '" + EscapeSqlLiteral(f_kdnr.Text) + "' AND ");
            }
            else
            {
                if (f_rgnr.Text.Length > 0) tmpList.Add("eazybusiness.dbo.vopAuftrag.cRechnungsNr = '" + EscapeSqlLiteral(f_rgnr.Text) + "' AND ");

                if (erwSuche.f_firma.Length > 0)
                    tmpList.Add("eazybusiness.dbo.vopAuftrag.cFirma like '%" + EscapeSqlLiteral(erwSuche.f_firma) + "%'  AND ");
                if (erwSuche.f_nachname.Length > 0)
                    tmpList.Add("eazybusiness.dbo.vopAuftrag.cName like '%" + EscapeSqlLiteral(erwSuche.f_nachname) + "%' AND ");
                if (erwSuche.f_vorname.Length > 0)
                    tmpList.Add("eazybusiness.dbo.vopAuftrag.cVorname like '%" + EscapeSqlLiteral(erwSuche.f_vorname) + "%' AND ");
                if (erwSuche.f_strasse.Length > 0)
                    tmpList.Add("eazybusiness.dbo.vopAuftrag.cStrasse like '%" + EscapeSqlLiteral(erwSuche.f_strasse) + "%' AND ");
                if (erwSuche.f_plz.Length > 0)
                    tmpList.Add("eazybusiness.dbo.vopAuftrag.cPLZ = '" + EscapeSqlLiteral(erwSuche.f_plz) + "' AND ");
                if (erwSuche.f_ort.Length > 0)
                    tmpList.Add("eazybusiness.dbo.vopAuftrag.cOrt = '" + EscapeSqlLiteral(erwSuche.f_ort) + "' AND ");

                if (f_kdnr.Text.Length > 0)
                    tmpList.Add("eazybusiness.dbo.vopAuftrag.cKundenNr = '" + EscapeSqlLiteral(f_kdnr.Text) + "' AND ");
            }

            // sqltemp is still empty at this point. Both branches below overwrite SqlFilter.
            SqlFilter = sqltemp;
            if (tmpList.Count < 1)
            {
                SqlFilter = "1=1";
            }
            else
            {
                // Each condition ends in " AND ", so the trailing "1 = 1" closes the chain. A lone
                // invoice number R1 on vopAuftrag gives "(eazybusiness.dbo.vopAuftrag.cRechnungsNr
                // = 'R1' AND 1 = 1)".
                sqltemp += "(";
                for (var i = 0; i < tmpList.Count; i++) sqltemp += tmpList[i];
                sqltemp += "1 = 1)";
                SqlFilter = sqltemp;
            }

            // The extended-search button turns green only for the six fields in erwSuche. The
            // invoice and customer number boxes do not affect its color.
            if (erwSuche.f_firma.Length > 0 || erwSuche.f_nachname.Length > 0 || erwSuche.f_vorname.Length > 0 ||
                erwSuche.f_strasse.Length > 0 || erwSuche.f_plz.Length > 0 || erwSuche.f_ort.Length > 0)
                eSuchebtn.BackColor = Color.LightGreen;
            else
                eSuchebtn.BackColor = SystemColors.Control;

            // Reloads the current list so the loader can use the new SqlFilter.
            CheckAktion();
            Cursor.Current = Cursors.Default;
        }


        private void filter_Click(object sender, EventArgs e)
        {
            SqlSuche();
        }

        /// <summary>
        ///     Suche zurücksetzen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void zuruecksetzen_Click(object sender, EventArgs e)
        {
            // This value is overwritten by SqlSuche below. With every field emptied, SqlSuche sets
            // SqlFilter to "1=1" and reloads the list.
            SqlFilter = "1 = 1";
            f_rgnr.Text = "";
            erwSuche.f_firma = "";
            erwSuche.f_nachname = "";
            erwSuche.f_ort = "";
            erwSuche.f_plz = "";
            erwSuche.f_strasse = "";
            erwSuche.f_vorname = "";
            f_kdnr.Text = "";
            SqlSuche();
        }

        private void CompanySelectionDropDown_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clears the rows and resets _fixNoticeShowed for the newly chosen company before any
            // reload.
            _fixNoticeShowed = false;
            mainView.Items.Clear();

            if (CanLogIn)
            {
                // The tree is rebuilt only when SelectedValue's text is neither the row type name
                // "System.Data.DataRowView" nor "0". The list and context menu are reloaded either
                // way while CanLogIn holds.
                if (CompanySelectionDropDown.SelectedValue.ToString() != "System.Data.DataRowView" &&
                    CompanySelectionDropDown.SelectedValue.ToString() != "0")
                    GenerateTreeView(CompanySelectionDropDown.SelectedValue.ToString());

                CheckAktion();
                SetContextMenu();
            }
        }

        /// <summary>
        ///     Aktenabfrage
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void akteneinsicht_Click(object sender, EventArgs e)
        {
            // An empty BsId blocks the file view before any selection is checked.
            if (BsId == "")
            {
                MessageBox.Show("Diese Funktion steht für Sie noch nicht zur Verfügung.");
                return;
            }

            GetDetail();
        }



        /// <summary>
        /// Runs on the background worker, called from MoWorkerDoWork. It calls the VOPservice twice
        /// with "InternId1:InternId2", AuthCode and BsId, and writes the results into the labels
        /// and list of _stat. Any exception is logged under "Statistik" and rethrown, so DoWork
        /// sets HasDetailError.
        /// </summary>
        private void GetStatistik()
        {
            try
            {
                _stat.info.Text += DateTime.Now.ToString(Constants.DefaultCultureInfo);
                var service = new VOPservice();

                var stat = service.statistik(InternId1 + ":" + InternId2, AuthCode, BsId);

                statistikForm.cFirmaName = stat.name;
                _stat.Text = "Statistik " + stat.name;

                _stat._insgesamt.Text = stat.mandateinsg;
                _stat._mahnservice.Text = stat.mahnservice;
                // Appends the count and " Stk." to the label's existing text. A fresh
                // statistikForm is created for each run, so the text does not pile up across runs.
                _stat.mandText.Text = _stat.mandText.Text + " " + stat.mandate + " Stk.";
                _stat._6kw.Text = stat.kw;
                _stat._real.Text = stat.real;
                _stat._realq.Text = stat.realq;
                _stat._tzvsicher.Text = stat.tzv;
                _stat._tzvq.Text = stat.tzvq;
                _stat._titelsicher.Text = stat.titel;
                _stat._titelq.Text = stat.titelq;
                _stat._sicher.Text = stat.sicher;
                _stat._sicherq.Text = stat.sicherq;
                _stat._inbear.Text = stat.inbear;
                _stat._utzv.Text = stat.utzv;
                _stat._utitel.Text = stat.utitel;

                var statG = service.getStat(InternId1 + ":" + InternId2, AuthCode, BsId);

                // realq is read as a comma-decimal string. The integer part becomes the progress
                // bar value, so for "45,7" the bar shows 45. A value above 100 or one that is not
                // numeric throws. That error is logged below and handed on to DoWork, which sets
                // HasDetailError.
                var realAr = stat.realq.Split(',');
                _stat.progressBar1.Maximum = 100;
                _stat.progressBar1.Value = Convert.ToInt32(realAr[0]);
                _stat.fortschritt.Text = stat.realq + " % der Forderungen realisiert";


                // A row is added only when all six fields are non-empty. The year goes in the
                // first column with image 3, followed by month, mand, ford, re and pro in that
                // order.
                for (var i = 0; i < statG.Length; i++)
                    if (statG[i].jahr.Length > 0 && statG[i].ford.Length > 0 && statG[i].mand.Length > 0 &&
                        statG[i].monat.Length > 0 && statG[i].pro.Length > 0 && statG[i].re.Length > 0)
                    {
                        var itm = new ListViewItem(statG[i].jahr, 3);

                        itm.SubItems.Add(statG[i].monat);
                        itm.SubItems.Add(statG[i].mand);
                        itm.SubItems.Add(statG[i].ford);
                        itm.SubItems.Add(statG[i].re);
                        itm.SubItems.Add(statG[i].pro);

                        _stat.listView1.Items.Add(itm);
                    }

                _stat.listView1.GridLines = true;
            }
            catch (Exception e)
            {
                Program.core.dbsettings.insertLogBuch(MandId.ToString(), userClass.userID, "Statistik",
                    KFirma, "0", "Statistik :" + e.Message, debitConnect.dtNow, "10");
                throw;
            }
        }

        /// <summary>
        /// Works on the first selected item, so at least one item must be selected. It resets the
        /// row and its child rows to the window color, then sets lastLea = 0 on every vopStatus row
        /// sharing the orderhash of the record for this mandant, company and invoice. The item's
        /// Name is used as kRechnung, and the subquery must return at most one orderhash.
        /// </summary>
        private void DeHighlighting()
        {
            mainView.SelectedItems[0].BackColor = SystemColors.Window;
            if (mainView.SelectedItems[0].ChildItems.Count > 0)
                foreach (var itm in mainView.SelectedItems[0].ChildItems)
                {
                    itm.BackColor = SystemColors.Window;
                }
            var sqlCmd =
                string.Format(@"
                use eazybusiness;

                update
                    dbo.vopStatus
                set
                    lastLea = 0
                where
                    orderhash =
                        (
                            select
                                orderhash
                            from
                                dbo.vopStatus
                            where
                                kMandant = {0}
                                and kFirma = {1}
                                and kRechnung = {2}
                        )", MandId, KFirma, mainView.SelectedItems[0].Name);
            Program.core.dbsettings.insertSQL(sqlCmd);
        }

        /// <summary>
        ///     holen des Details
        /// </summary>
        private void GetDetail()
        {
            // Opens the detail view only when exactly one row is selected, so the loop runs at
            // most once. A row with image index 0 only gets the "not yet available" warning.
            var anzahl = mainView.SelectedItems.Count;
            if (anzahl > 0 && anzahl < 2)
                foreach (var item in mainView.SelectedItems)
                {
                    if (item.ImageIndex == 0)
                    {
                        MessageBox.Show(null,
                            "Die gewünschte Akte ist noch nicht verfügbar. Bitte versuchen Sie es zu einem späteren Zeitpunkt erneut"
                            , "Akte noch nicht verfügbar", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        // The row's Tag must hold an lvItemData, since the cast throws for any
                        // other type.
                        var tag = (lvItemData)item.Tag;
                    
                        // The highlight is cleared and lastLea reset before the worker starts.
                        // DetailName and _detailForm are set first because the splash's ShowDialog
                        // blocks until RunWorkerCompleted closes it, and the result is then read
                        // from HasDetailError.
                        DeHighlighting();
                        SplashAction = "detail";
                        DetailName = item.Name;
                        _detailForm = new DetailForm(tag);
                        _detailSplash = new detailSplash();
                        _mOWorker.RunWorkerAsync();
                        _detailSplash.ShowDialog();
                        if (!HasDetailError)
                            _detailForm.ShowDialog();
                        else
                            MessageBox.Show("Leider ist ein fehler passiert, bitte probieren Sie es später nocheinmal.");
                    }
                }

            // Zero or several selected rows only produce a message, and no data is loaded.
            if (anzahl < 1) MessageBox.Show("Es wurde kein Datensatz ausgewählt");
            if (anzahl > 1) MessageBox.Show("Bitte nur einen Datensatz auswählen");
        }


        private void m_oWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Closes the splash only when the work was not cancelled and ended without an
            // exception. DoWork catches its own exceptions, so e.Error is normally null and the
            // splash closes.
            if (!e.Cancelled && e.Error == null) _detailSplash.Close();
        }



        /// <summary>
        /// SplashAction picks the job. The detail job runs its five loaders in order, and the first
        /// exception stops the rest, is logged under "Detailansicht" and sets HasDetailError. The
        /// statistics job works the same way through GetStatistik. Progress 100 is reported at the
        /// end of every run, whatever SplashAction holds.
        /// </summary>
        private void MoWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            if (SplashAction == "detail")
            {
                HasDetailError = false;
                try
                {
                    GetWegen();
                    GetSchuldner();
                    GetDetailVop();
                    GetLea();
                    GetVbDaten();
                    HasDetailError = false;
                }
                catch (Exception exe)
                {
                    Program.core.dbsettings.insertLogBuch(MandId.ToString(), userClass.userID, "Detailansicht",
                        KFirma, "0", exe.Message ?? string.Empty, debitConnect.dtNow, "10");
                    HasDetailError = true;
                }

            }

            if (SplashAction == "statistik")
            {
                HasDetailError = false;
                try
                {
                    GetStatistik();
                    HasDetailError = false;
                }
                catch (Exception exr)
                {
                    Program.core.dbsettings.insertLogBuch(MandId.ToString(), userClass.userID, "Statistik",
                        KFirma, "0", exr.Message ?? string.Empty, debitConnect.dtNow, "10");
                    HasDetailError = true;
                }

            }
            _mOWorker.ReportProgress(100);
        }
        #endregion
    }
}
