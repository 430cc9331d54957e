/*
 * Matches imported bank transactions against open orders and books the matched payments back into
 * the order database. Load runs InitSettings and then GetImportedEntrys, which rebuilds
 * UmsatzlisteBackup from vopZAUmsatz and calls ReloadData to fill Compare.bestellung (FillViewJtl)
 * and the list view (FillUmsaetze). The search button runs LoopUmsatz, which calls CompareItems
 * for each ungrouped row; CompareItems scores each order with GetHighestMatch, stores pairings on
 * the transaction and colours or groups the row through HighlightUmsatz. The book button runs
 * WriteBackPayments, which calls VerbucheUmsaetze, and that writes every part through
 * EinzelBuchung inside one SQL transaction per bank transaction. All these steps share the static
 * lists and rely on each transaction's lvIndex being its position in Umsatzliste.
 */
using ComponentOwl.BetterListView;
using DebitConnectCore;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace PriveRel
{
    /// <summary>
    /// Main form of the payment matching; worker mode (the constructor flag) runs the same matching
    /// and booking without splash screens, status updates or list grouping.
    /// </summary>
    public class ALFmain : Form
    {
        #region Declarations


        public const bool EntfernZeichen = true;

        /// <summary>
        /// Rows of cName and kZahlungsart from tZahlungsart, reloaded by each InitSettings call.
        /// </summary>
        public static DataTable Zahlarten;

        /// <summary>
        /// Connection string that ConnectJtl opens for the order query in FillViewJtl.
        /// </summary>
        private readonly string _dbconnection;
        /// <summary>
        /// Database name put into the "use" statements of the order and article queries.
        /// </summary>
        private readonly string _dbMandant;
        /// <summary>
        /// Mandant key as a string; EinzelBuchung converts it with Convert.ToInt32, so a
        /// non-numeric value makes every booking fail and roll back.
        /// </summary>
        private readonly string _kMandant;
        /// <summary>
        /// User key as a string; converted to int for kBenutzer and kUser, and also inserted
        /// unquoted into the SQL text of UmsatzNichtVerbuchen.
        /// </summary>
        private readonly string _kUser;
        
        /// <summary>
        /// True when dbo.tZahlung has an nZahlungstyp column; EinzelBuchung then adds that column
        /// to its insert with the value 0.
        /// </summary>
        private readonly bool _tzahlungNZahlungstyp;
        /// <summary>
        /// Splash dialog created on its own thread by ShowBestellSplash; CloseBestellSplash closes
        /// it through Invoke on that thread.
        /// </summary>
        private splashScreen _bestellSplash;
        /// <summary>
        /// Definite transaction/order pairs found during one search run; CompareItems uses it so
        /// that a stronger definite pairing for the same order or the same transaction replaces a
        /// weaker one. LoopUmsatz clears it at the start of each run.
        /// </summary>
        private readonly List<DefiniteTransactionOrderMatch> DefiniteMatches = new List<DefiniteTransactionOrderMatch>();
        /// <summary>
        /// Gateway password as an MD5 hash of the stored plugin value, set by
        /// CheckuserLoginGateway.
        /// </summary>
        private string _gatewayPassword;
        /// <summary>
        /// Gateway user name read by CheckuserLoginGateway; stays null until that method has run.
        /// </summary>
        private string _gatewayUser;
        /// <summary>
        /// Connection used only while FillViewJtl reads the order list, between ConnectJtl and
        /// DisconnectJtl.
        /// </summary>
        private SqlConnection _jtlSqlConn;
        /// <summary>
        /// Text handed to the splash thread; it is static because ShowBestellSplash takes no
        /// parameters, so it must be set before the thread starts.
        /// </summary>
        private static string _splashText = "";

        /// <summary>
        /// Working list of transactions; GetImportedEntrys sets each lvIndex to the row position,
        /// and FillUmsaetze copies the backup in the same order, so Umsatzliste[lvIndex] finds the
        /// entry for a list row.
        /// </summary>
        public static List<BankTransaction> Umsatzliste;
        /// <summary>
        /// Transactions as read from vopZAUmsatz; FillUmsaetze rebuilds Umsatzliste from it and
        /// ResetData replaces it with an empty list.
        /// </summary>
        public static List<BankTransaction> UmsatzlisteBackup;
        public static int nType = 0;
        /// <summary>
        /// Holds the order list (bestellung) and its second reference (bestellungBack), shared by
        /// every instance and the detail dialogs.
        /// </summary>
        public static readonly comparer Compare;
        public static readonly performance.log Performancelog;

        /// <summary>
        /// Cut-off date text for paid orders in FillViewJtl; the static constructor sets 6 months
        /// back, the test-mode file 100 months back, and FillViewJtl overwrites it whenever
        /// bezahltAbgleichen is above 0.
        /// </summary>
        static string _limitDatum;

        private IContainer components;
        public static string AlfUser;
        public static string AlfPassword;
        /// <summary>
        /// Workflows with nEvent 10 and nTyp 0, loaded by InitSettings; after each incoming pairing
        /// is booked, one tWorkflowQueue row is inserted per entry.
        /// </summary>
        private List<jtlWorkflows> _workFlows = new List<jtlWorkflows>();
        /// <summary>
        /// Checked by LoopUmsatz to skip remaining rows; btnSuche_Click resets it.
        /// </summary>
        public static bool StopAktion;
        private ContextMenuStrip alfContext;
        /// <summary>
        /// Counts transactions that CompareItems, in worker mode, finds with a single pairing whose
        /// payment type is blacklisted.
        /// </summary>
        public int BlackListe;
        private ToolStripMenuItem detailsToolStripMenuItem1;
        public double dVerbuchterGS;
        private BetterListViewColumnHeader betterListViewColumnHeader1;
        private BetterListViewColumnHeader betterListViewColumnHeader2;
        private BetterListViewColumnHeader betterListViewColumnHeader3;
        private BetterListViewColumnHeader betterListViewColumnHeader4;
        private BetterListViewColumnHeader betterListViewColumnHeader5;
        private BetterListViewColumnHeader betterListViewColumnHeader6;
        private ContextMenuStrip jtlContext;
        private ToolStripMenuItem artikelAnzeigenToolStripMenuItem;
        private BetterListViewColumnHeader betterListViewColumnHeader15;
        private BetterListViewGroup betterListViewGroup5;
        private BetterListViewGroup betterListViewGroup6;
        private ToolStripMenuItem kbestellungToolStripMenuItem;
        private MenuStrip miniToolStrip;
        private BetterListView lvALF;
        private TableLayoutPanel tableLayoutPanel1;
        private ToolStripMenuItem löschenToolStripMenuItem;
        /// <summary>
        /// Counts committed transactions; VerbuchterGS and dVerbuchterGS sum their amounts.
        /// </summary>
        public int Verbucht;
        public decimal VerbuchterGS;
        private BetterListViewColumnHeader betterListViewColumnHeader7;
        private BetterListViewGroup betterListViewGroup1;
        private TableLayoutPanel tableLayoutPanel2;
        private Button btnSetup;
        private Button btnLog;
        private Button btnVerbuchen;
        private Button btnSuche;
        private Button btnUmsatz;
        private ToolStripMenuItem ausGruppeLöschenToolStripMenuItem;
        private Panel panel1;
        private Label subtxt;
        private Label headlineText;
        private PictureBox pictureBox1;
        private BetterListViewGroup betterListViewGroup2;
        private Button debitconnect;
        /// <summary>
        /// Static copy of the constructor's workerMode flag; it is read by the static
        /// GetHighestMatch, which gives the name-and-amount bonus only outside worker mode.
        /// </summary>
        private static bool _asWorker;
        private BetterListViewGroup betterListViewGroup3;
        private BetterListViewGroup betterListViewGroup4;
        private BetterListViewGroup betterListViewGroup7;
        private Button btnExport;
        private ToolStripMenuItem umsatzNichtInWawiVerbuchenSKRToolStripMenuItem;

        #endregion

        #region Initialisierung

        /// <summary>
        /// Stores the connection data, builds the controls and probes the payment table;
        /// jtlconnection feeds ConnectJtl, jtldb the "use" statements, jtlmand and jtluser the log
        /// and payment rows.
        /// </summary>
        public ALFmain(string jtlconnection, string jtluser, string jtlmand, string jtldb,
                       bool workerMode = false)
        {
            #region Testmodus

            try
            {
                #region Testmodus-Check

                // A file named voptestmodus.txt in the working directory widens the cut-off to 100
                // months; any file system error is ignored and the static default stays.
                if (System.IO.File.Exists("voptestmodus.txt"))
                {
                    _limitDatum = DateTime.Now.AddMonths(-100).ToString("yyyy-dd-MM");
                }

                #endregion
            }
            catch (Exception)
            {
            }

            #endregion

            #region "Globale Variablen deklarieren"

            _asWorker = workerMode;
            _dbconnection = jtlconnection;
            _kUser = jtluser;
            _kMandant = jtlmand;
            _dbMandant = jtldb;

            #endregion

            #region "Datenbankkonnektor und Thread"

            // Must run before the two event hooks below, because lvALF is created here.
            InitializeComponent();
            // Draws grid lines in the empty area below the last row.
            lvALF.DrawBackground += MainViewFillGridLines;
            // Double-clicking a row opens its detail dialog through DetailOeffnen.
            lvALF.MouseDoubleClick += DoubleClickHandler;

            #endregion Datenbank

            try
            {
                // col_length returns null for a missing column and isnull turns that into 0, so
                // the flag is true only when the column exists; any query error also leaves it
                // false.
                _tzahlungNZahlungstyp =
                    Convert.ToInt32((pluginInfo.run.tool.getSingleSQLResult(@"
                                                use " + pluginInfo.run.dbName + @";

                                                select
                                                    isnull(col_length('dbo.tZahlung', 'nZahlungstyp'), 0)"))) > 0;
            }
            catch (Exception)
            {
                _tzahlungNZahlungstyp = false;
            }
        }

        /// <summary>
        /// Runs once before the first use of the class, so Compare and Performancelog are shared by
        /// all instances and keep their data between forms.
        /// </summary>
        static ALFmain()
        {
            _limitDatum = DateTime.Now.AddMonths(-6).ToString("yyyy-dd-MM");
            Compare = new comparer();
            Performancelog = new performance.log();
        }

        #endregion

        #region Darstellung

        private void DoubleClickHandler(object sender, MouseEventArgs e)
        {
            DetailOeffnen();
        }

        /// <summary>
        /// Used when the list has no rows: draws a horizontal line every 20 pixels from y = 20 down
        /// to the bottom of the inner client area; a bottom edge at 100 gives lines at 20, 40, 60
        /// and 80.
        /// </summary>
        private void MainViewFillEmptyGrid(object sender, BetterListViewDrawBackgroundEventArgs eventArgs)
        {
            int skip = 20;

            var r = lvALF.ClientRectangleInner;
            var pen = new Pen(lvALF.ColorGridLines, 1);

            for (int y = skip; y < r.Bottom; y += skip)
            {
                eventArgs.Graphics.DrawLine(pen, r.Left, y, r.Right - 1, y);
            }

            pen.Dispose();
        }

        /// <summary>
        /// Continues the row lines below the last item using that item's outer height as the
        /// spacing; a last item ending at y = 200 with height 22 gives lines at 222, 244 and so on
        /// until the bottom edge.
        /// </summary>
        private void MainViewFillGridLines(object sender, BetterListViewDrawBackgroundEventArgs eventArgs)
        {
            var listview = (BetterListView)sender;

            var bottomItem = listview.BottomItem;
            if (bottomItem == null)
            {
                MainViewFillEmptyGrid(sender, eventArgs);
                return;
            }

            var bottomItemBounds = listview.GetItemBounds(bottomItem);
            var skip = bottomItemBounds.BoundsOuterExtended.Height;
            var r = listview.ClientRectangleInner;
            var pen = new Pen(listview.ColorGridLines, 1);

            for (int y = bottomItemBounds.BoundsOuterExtended.Bottom + skip; y < r.Bottom; y += skip)
            {
                eventArgs.Graphics.DrawLine(pen, r.Left, y, r.Right - 1, y);
            }

            pen.Dispose();
        }

        #endregion

        #region ALF-Funktionen

        /// <summary>
        /// Connect Jtl Database
        /// </summary>
        /// <returns>Bool ob die verbindung aufgebaut werden kann</returns>
        private bool ConnectJtl()

        {
            // Creates a new connection on every call and replaces the field; on failure it shows a
            // message and returns false, and ReloadData then skips FillViewJtl.
            try
            {
                _jtlSqlConn = new SqlConnection(_dbconnection);
                _jtlSqlConn.Open();

                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show("Fehler : Verbindung zur Wawi konnte nicht hergestellt werden");
                return false;
            }
        }

        /// <summary>
        /// DisconnectJtl Database from server
        /// </summary>
        private void DisconnectJtl()
        {
            // Errors while closing are swallowed, so DisconnectJtl has no result the caller can
            // check.
            try
            {
                _jtlSqlConn.Close();
            }
            catch (Exception e)
            {
                // Impossible to disconnect from server
            }
        }

        /// <summary>
        /// Sets the static text first and then starts the thread that shows the splash, because
        /// ShowBestellSplash reads the text only when it runs.
        /// </summary>
        private void SetBestellsplash(string text)
        {
            _splashText = text;
            var splashThread = new Thread(ShowBestellSplash);

            splashThread.Start();
        }

        /// <summary>
        /// The splash gets its animation flag only for the search text, and an order count unless
        /// the text contains "Zahlungen"; ShowDialog then blocks this background thread until the
        /// dialog is closed.
        /// </summary>
        private void ShowBestellSplash()
        {
            var anzOrders = 0;
            var type = _splashText == "Suche übereinstimmung";
            if (Compare.bestellung != null)
            {
                if (!_splashText.Contains("Zahlungen"))
                {
                    anzOrders = Compare.bestellung.Count;
                }
            }

            _bestellSplash = new splashScreen(_splashText, type, anzOrders);
            _bestellSplash.StartPosition = FormStartPosition.CenterScreen;
            _bestellSplash.ShowDialog();
        }

        /// <summary>
        /// Waits one second and then closes the dialog through Invoke, so the Close runs on the
        /// splash thread that owns the form.
        /// </summary>
        private void CloseBestellSplash()
        {
            // Close Thread for Animation and Thread
            Thread.Sleep(1000);

            _bestellSplash.Invoke(new MethodInvoker(() =>
            {
                _bestellSplash.Close();
            }));
        }

        /// <summary>
        /// Reloads Compare.bestellung from the order database, one bestellungen per result row,
        /// with discount data and optional article lines. It needs _jtlSqlConn opened by
        /// ConnectJtl, and outside worker mode it shows a splash while it runs.
        /// </summary>
        private void FillViewJtl()
        {
            if (!_asWorker)
            {
                _splashText = "Bestellungen werden abgerufen";
                var splashThread = new Thread(ShowBestellSplash);

                splashThread.Start();
            }

            Cursor.Current = Cursors.WaitCursor;
            int counter = 0;

            try
            {
                // Liste mit offenen Bestellungen löschen
                Compare.bestellung = new List<bestellungen>();

                // Suche noch offener  Aufträge/Bestellungen
                var sqlCommand = new SqlCommand();
                var sqlReader = default(SqlDataReader);

                var bezahltWhere = "";
                var monthBehind = 0;
                // Setting values 2 and 3 select 12 and 24 months; 1 and any other positive value
                // select 6; 0 or less adds no paid-order clause.
                if (settings.felder.bezahltAbgleichen > 0)
                {
                    // Standard 6 Monate, alle abgeschlossenen Aufträge seit 6 Monaten abgleichen
                    monthBehind = 6;
                    if (settings.felder.bezahltAbgleichen == 2)
                        monthBehind = 12;
                    if (settings.felder.bezahltAbgleichen == 3)
                        monthBehind = 24;

                    _limitDatum = DateTime.Now.AddMonths(-monthBehind).ToString("yyyy-dd-MM");
                    // Also loads non-cancelled orders created after the cut-off even if they are
                    // already paid, so CompareItems can still pair such transactions and
                    // HighlightUmsatz can group them as already paid.
                    bezahltWhere = @"
                        or ( auftrag.nType = 1
                         and cast(auftrag.nStorno as tinyint) < 1
                         and auftrag.dErstellt > convert(datetime,'" + _limitDatum + "',104) )";
                }

                var bestellCheckWhere = "";

                // Outside worker mode, orders that have a vopRechnung entry are added to the
                // result.
                if (!_asWorker)
                {
                    //Nur in Bestellboard aktualisierte Datensätze holen
                    bestellCheckWhere = "or eazybusiness.dbo.vopRechnung.kRechnung is not null";
                }



                // The base conditions keep orders of type 1 that are not cancelled, have gross
                // above paid and no paid date; the optional clauses are appended after them.
                string whereToAdd = $@"
                    and auftrag.nType = 1
                    and cast(auftrag.nStorno as tinyint) < 1
                    and auftrageckdaten.fWertBrutto > auftrageckdaten.fZahlung
                    and auftrageckdaten.dBezahlt is null
                    {bezahltWhere}
                    {bestellCheckWhere}";

                sqlCommand.CommandText = Queries.GetBestellungenQuery(_dbMandant, _kMandant, pluginInfo.run.kMandant, whereToAdd);
                sqlCommand.CommandType = CommandType.Text;
                sqlCommand.Connection = _jtlSqlConn;
                sqlReader = sqlCommand.ExecuteReader();

                settings.felder.getSettings();
                //Liste mit Bestellungen zum vergleich erstellen

                // Skonto Daten suchen
                var skontoWertOrdinal = sqlReader.GetOrdinal("fSkontoWert");


                var skontoTageOrdinal = sqlReader.GetOrdinal("nSkontoZeitraum");

                while (sqlReader.Read())
                {
                    double fGutschrift = 0;
                    try
                    {
                        // Column 23 is the credit note amount; an empty or unparsable value leaves
                        // 0.
                        fGutschrift = Double.Parse(sqlReader[23].ToString());
                    }
                    catch (Exception e)
                    {
                        // do Nothing
                    }

                    // Without a discount the amount stays 0 and the date one year in the past, and
                    // CompareItems then never books a discount because it needs 0 < difference <=
                    // BetragSkonto.
                    double skontoBetrag = 0;
                    DateTime skontoDatum = DateTime.Now.AddYears(-1);
                    try
                    {
                        if (sqlReader[skontoWertOrdinal].ToString() != "")
                        {
                            double skontoProcent = double.Parse(sqlReader[skontoWertOrdinal].ToString());
                            int skontoTage = Convert.ToInt32(sqlReader[skontoTageOrdinal].ToString());
                            // A discount is set only when both percent and days are positive; a
                            // blank, zero or unparsable value leaves the defaults.
                            if (skontoProcent > 0 && skontoTage > 0)
                            {
                                double skontoProWert;
                                // The discount is the gross amount in column 6 times the percent,
                                // rounded to cents, and the deadline is the creation date plus the
                                // days; 119.00 at 3 percent over 14 days gives 3.57, due 14 days
                                // after creation.
                                skontoProWert = (Math.Round(Double.Parse(sqlReader[6].ToString()) / 100 * skontoProcent, 2));

                                skontoDatum = DateTime.Parse(sqlReader[25].ToString()).AddDays(skontoTage);
                                skontoBetrag = skontoProWert;
                            }
                        }
                    }
                    catch (Exception )
                    {
                        // Has no Skonto defined
                        // or is no allowed Syntax
                    }

                    // Bestellungs einträge zusammenfügen
                    try
                    {
                        // Amounts are stored as strings with a dot decimal separator so they can
                        // be compared with the dot-formatted transaction amounts; a missing
                        // payment type gives 0, and kBestellung is read with GetInt32, so column
                        // 12 must be an int.
                        Compare.bestellung.Add(
                            new bestellungen
                            {
                                SkontoDate = skontoDatum,
                                countBeleg = Convert.ToInt32(sqlReader[27].ToString()),
                                dErstellt = DateTime.Parse(sqlReader[25].ToString()),
                                cVerwendungszweck = sqlReader[26].ToString(),
                                kKunde = sqlReader[24].ToString(),
                                fGutschrift = fGutschrift,
                                BestellNr = sqlReader[0].ToString(),
                                extBestellNr = sqlReader[1].ToString(),
                                Firma = sqlReader[2].ToString(),
                                cVorname = sqlReader[3].ToString(),
                                cNachname = sqlReader[4].ToString(),
                                KundenNr = sqlReader[5].ToString(),
                                Betrag = sqlReader[6].ToString().Replace(',', '.'),
                                Betragoffen = sqlReader[7].ToString().Replace(',', '.'),
                                BetragSkonto = skontoBetrag,
                                vop = sqlReader[9].ToString(),
                                cRechnungsNr = sqlReader[13].ToString(),
                                EbayName = sqlReader[14].ToString(),
                                kZahlungsart = sqlReader.IsDBNull(15) ? 0 : Convert.ToInt32(sqlReader[15].ToString()),
                                cNameZahlart = sqlReader[16].ToString(),
                                versandKosten = sqlReader[11].ToString(),
                                einzelArtikel = new List<artikel>(),
                                kBestellung = sqlReader.GetInt32(12),
                                kRechnung = sqlReader[10].ToString(),
                                nDebitorenNr = sqlReader[17].ToString(),
                                cBestellHinweisText = sqlReader[18].ToString(),
                                cExternalTransactionId = sqlReader[19].ToString(),
                                cMail = sqlReader[20].ToString(),
                                nPlatform = sqlReader[21].ToString(),
                                kFirma = sqlReader[22].ToString(),
                                lvIndex = counter
                            });
                    }
                    catch (Exception f)
                    {
                        // A row that cannot be mapped shows its exception and is skipped; the
                        // counter below still advances, so lvIndex values may have gaps.
                        MessageBox.Show(f.ToString());
                    }

                    counter++;
                }

                sqlReader.Close();

                // Article lines are loaded only after the reader is closed and only when article
                // matching is switched on.
                if (settings.felder.artikelmatching > 0)
                {
                    GetArtikelPositionen();
                }

                // Assigns the same list object, so clearing or changing one of the two references
                // changes both.
                Compare.bestellungBack = Compare.bestellung;
            }
            catch (Exception e)
            {
                // Any error in the query or the reading loop shows the exception and leaves
                // Compare.bestellung with the orders read so far.
                MessageBox.Show(e.ToString());
            }


            if (!_asWorker)
            {
                CloseBestellSplash();
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Adds the sale lines of every order in Compare.bestellung to its einzelArtikel list, and
        /// with the dunning setting on also the dunning fee as one more line. It runs one or two
        /// queries per order.
        /// </summary>
        private void GetArtikelPositionen()
        {
            //Inhalt der Bestellungen holen
            foreach (var bestellung in Compare.bestellung)
            {
                // Each line amount is net times (100 + VAT) / 100, rounded to cents and multiplied
                // by the whole-number quantity; net 10.00 at 19 percent VAT and quantity 3 gives
                // 11.90 × 3 = 35.70.
                var artikelQuery =
                    $@"
                    use {_dbMandant};

                    select
                        cast(round(isnull(cast(auftragposition.fVkNetto * ((100 + auftragposition.fMwSt) / 100) as decimal(25,13)), 0.0), 2) as decimal(28,2)) * cast(auftragposition.fAnzahl as int),
                        cName,
                        cast(fAnzahl as int)
                    from
                        Verkauf.vAuftragPosition as auftragposition
                    where
                        auftragposition.kAuftrag = {bestellung.kBestellung}";


                foreach (DataRow artikelRow in pluginInfo.run.tool.getSQLResults(artikelQuery).Rows)
                {
                    var thisArtikel = new artikel
                    {
                        cBetrag = artikelRow[0].ToString().Replace(',', '.'),
                        cName = artikelRow[1].ToString(),
                        nAnzahl = artikelRow[2].ToString()
                    };


                    bestellung.einzelArtikel.Add(thisArtikel);
                }

                // Takes the reminder with the highest nMahnstufeAktuell for the order's latest
                // invoice and adds its flat fee as a line with quantity 1.
                if (settings.felder.mahngebuehr > 0)
                {
                    var mahngebuehrQuery =
                        $@"
                        use {_dbMandant};

                        select top 1
                            cast(round(tMahnstufe.fGebuehrPauschal, 2) as decimal(28,2)),
                            cName,
                            1
                        from
                            dbo.tZahlungsErinnerung
                            left join Verkauf.vAuftrag as auftrag
                                on (
                                        select
                                            max(tRechnungPosition.kRechnung) 
                                        from
                                            Rechnung.tRechnungPosition 
                                            join Verkauf.vAuftragPosition
                                                on vAuftragPosition.kAuftragPosition = tRechnungPosition.kAuftragPosition
                                        where vAuftragPosition.kAuftrag = auftrag.kAuftrag
                                   ) = tZahlungsErinnerung.kRechnung
                            left join tMahnstufe
                                on tZahlungsErinnerung.kMahnstufe = tMahnstufe.kMahnstufe
                        where
                            auftrag.kAuftrag = {bestellung.kBestellung}
                        order by
                            nMahnstufeAktuell desc";


                    foreach (DataRow artikelRow in pluginInfo.run.tool.getSQLResults(mahngebuehrQuery).Rows)
                    {
                        // A null fee turns into an empty string here and is skipped.
                        if (artikelRow[0].ToString().Length > 0) // Mahngebühr Brutto
                        {
                            var thisArtikel = new artikel
                            {
                                cBetrag = artikelRow[0].ToString().Replace(',', '.'),
                                cName = artikelRow[1].ToString(),
                                nAnzahl = artikelRow[2].ToString()
                            };


                            bestellung.einzelArtikel.Add(thisArtikel);
                        }
                    }
                }
            }
        }

        #endregion

        #region Zahlung

        /// <summary>
        /// Writes one part of a bank transaction inside the caller's SQL transaction: an optional
        /// tZahlung row, a vopZAbgleich log row, the vopZAUmsatz booked flag, a vopLOG row and, for
        /// some orders, a flag on the order. It returns true only if every step succeeded; on false
        /// VerbucheUmsaetze rolls back the whole transaction.
        /// </summary>
        private bool EinzelBuchung(BankTransaction umsatz, buchungsDaten position, SqlConnection sqlConnection,
                                   SqlTransaction sqlTransaction, BuchungsArt art, int nTypeBuchung,
                                   bool negativMahnkostenbuchung = false, bool tZahlung = true)
        {
            var cName = "DebitConnect";

            // In worker mode the name prefix of the note text is extended, so payments from both
            // modes can be told apart in cHinweis.
            if (_asWorker)
            {
                cName += "Worker ";
            }

            // A transaction with kUmsatz "0" is never booked.
            if (umsatz.kUmsatz == "0")
            {
                return false;
            }

            // True means a step failed; the method returns its negation.
            var versuchseintrag = false;
            var zahlungsIdentity = 0;
            var artString = "";
            var betragString = "A";

            if (art == BuchungsArt.Rechnungsbetrag)
            {
                artString = "";
                betragString = position.fWert;
            }
            else if (art == BuchungsArt.Vorschuss)
            {
                // Advances get no tZahlung row, so their log row has a null kZahlung.
                tZahlung = false;
                betragString = position.vorschussBuchung.fWert;
                artString = "Vorschuss";
            }
            else if (art == BuchungsArt.Mahnkosten)
            {
                artString = "Mahnkosten";
                betragString = position.mahnkosten.fWert;
                // With the negative flag the fee amount gets a minus sign and the booking type is
                // forced to 6, which changes both the SKR lookup and the nType written to
                // vopZAbgleich.
                if (negativMahnkostenbuchung)
                {
                    betragString = "-" + position.mahnkosten.fWert;
                    nTypeBuchung = 6;
                }
            }
            else if (art == BuchungsArt.Ueberzahlung)
            {
                artString = "Ueberzahlung";
                betragString = position.ueberzahlung.fWert;
            }
            else if (art == BuchungsArt.Skonto)
            {
                artString = "Skonto";
                betragString = position.skonto.fWert;
            }
            else if (art == BuchungsArt.Bankruecklastkosten)
            {
                artString = "Bankruecklastkosten";
                // Outgoing parts (chargeback costs, write-off, refund, tax refund) are booked as
                // negative amounts.
                betragString = "-" + position.bankruecklastkosten.fWert;
            }
            else if (art == BuchungsArt.Ausbuchung)
            {
                // The write-off amount comes from ausbuchung, but the note text uses the label
                // Bankruecklast.
                artString = "Bankruecklast";
                betragString = "-" + position.bankruecklastkosten.ausbuchung.fWert;
            }
            else if (art == BuchungsArt.Erstattung)
            {
                artString = "Erstattung";
                betragString = "-" + position.erstattung.fWert;
            }
            else if (art == BuchungsArt.Steuererstattung)
            {
                artString = "Steuererstattung";
                betragString = "-" + position.steuererstattung.fWert;
            }
            else if (art == BuchungsArt.Rundungsdifferenz)
            {
                artString = "Rundungsdifferenz";
                // The rounding difference is booked as a positive amount, the same sign as the
                // invoice amount.
                betragString = position.rundungsDifferenz.fWert;
            }

            // The note is prefix + kind + space + account name + space + purpose;
            // GetImportedEntrys sets kontoName to "", so that part ends up as two spaces.
            var cHinweis = cName + artString + " " + umsatz.kontoName + " " + umsatz.Vzweck;
            // The dot-decimal amount is passed with a comma separator, both to tZahlung here and
            // to vopZAbgleich below.
            var exporttext = betragString.Replace(".", ",");
            try
            {
                if (tZahlung)
                {
                    var sqlCommand2 = new SqlCommand()
                    {
                        CommandText = $@"
                        use {pluginInfo.run.dbName};

                        exec dbo.spGetAndUpdatePK 'tZahlung'",
                        Connection = sqlConnection,
                        Transaction = sqlTransaction,
                        CommandType = CommandType.Text
                    };
                    // The new tZahlung key is fetched through spGetAndUpdatePK on the same
                    // connection and transaction as the insert.
                    zahlungsIdentity = Convert.ToInt32(sqlCommand2.ExecuteScalar());

                    var additionalRowsInsert = "";
                    var additionalNParamsInsert = "";

                    // The column and its parameter are added only when the constructor found the
                    // column.
                    if (_tzahlungNZahlungstyp)
                    {
                        additionalRowsInsert = "nZahlungstyp,";
                        additionalNParamsInsert = "@nZahlungstyp,";
                    }

                    var sqlTZahlung =
                        $@"
                        use {pluginInfo.run.dbName};

                        insert into
                            dbo.tZahlung
                        (
                            kZahlung,
                            {additionalRowsInsert}
                            cName,
                            dDatum,
                            fBetrag,
                            kBestellung,
                            kBenutzer,
                            nAnzahlung,
                            cHinweis,
                            kZahlungsart,
                            nKeinExport,
                            cSKRManuell,
                            cExternalTransactionId,
                            kRechnung
                        )
                        values
                        (
                            @kZahlung,
                            {additionalNParamsInsert}
                            @cName,
                            @dDatum,
                            cast(@fBetrag as decimal(28,14)),
                            @kBestellung,
                            @kBenutzer,
                            @nAnzahlung,
                            @cHinweis,
                            @kZahlungsart,
                            @nKeinExport,
                            @cSKRManuell,
                            @cExternalTransactionId,
                            @kRechnung
                        )";

                    var sqlCommand = new SqlCommand(sqlTZahlung);
                    {
                        sqlCommand.Connection = sqlConnection;
                        sqlCommand.Transaction = sqlTransaction;
                        sqlCommand.Parameters.Add("@kZahlung", SqlDbType.Int).Value = zahlungsIdentity;

                        if (_tzahlungNZahlungstyp)
                        {
                            sqlCommand.Parameters.Add("@nZahlungstyp", SqlDbType.Int).Value = 0;
                        }

                        sqlCommand.Parameters.Add("@cName", SqlDbType.VarChar).Value =
                            position.bestellung.cNameZahlart ?? (object)DBNull.Value;
                        sqlCommand.Parameters.Add("@dDatum", SqlDbType.Date).Value = umsatz.BuchungsDatum;
                        sqlCommand.Parameters.Add("@fBetrag", SqlDbType.Decimal).Value =
                            exporttext ?? (object)DBNull.Value;
                        sqlCommand.Parameters.Add("@kBestellung", SqlDbType.Int).Value = position.bestellung.kBestellung;
                        sqlCommand.Parameters.Add("@kZahlungsart", SqlDbType.Int).Value = position.bestellung.kZahlungsart;
                        sqlCommand.Parameters.Add("@kBenutzer", SqlDbType.Int).Value = Convert.ToInt32(_kUser);
                        sqlCommand.Parameters.Add("@nAnzahlung", SqlDbType.Int).Value = 0;
                        sqlCommand.Parameters.Add("@cHinweis", SqlDbType.VarChar).Value = cHinweis ?? (object)DBNull.Value;
                        sqlCommand.Parameters.Add("@nKeinExport", SqlDbType.Int).Value = 0;

                        if (art == BuchungsArt.Rechnungsbetrag)
                        {
                            // For the invoice amount, the SKR entry must have nType 0 and match
                            // both the order's company and payment type; other kinds below match
                            // company and nTypeBuchung. A non-numeric kFirma throws here, and the
                            // catch turns that into a failed booking.
                            if (settings.felder.SachKontenRahmenListe.Find(x => x.nType == 0 &&
                                x.kFirma == Convert.ToInt32(position.bestellung.kFirma) &&
                                x.kZahlungsart == position.bestellung.kZahlungsart) != null)
                            {
                                sqlCommand.Parameters.Add("@cSKRManuell", SqlDbType.VarChar).Value =
                                    settings.felder.SachKontenRahmenListe?.Find(x => x.nType == 0 &&
                                        x.kFirma == Convert.ToInt32(position.bestellung.kFirma) &&
                                        x.kZahlungsart == position.bestellung.kZahlungsart)?.SKR ?? (object)DBNull.Value;
                            }
                            else
                            {
                                sqlCommand.Parameters.Add("@cSKRManuell", SqlDbType.VarChar).Value = DBNull.Value;
                            }
                        }
                        else
                        {
                            var skrListe = settings.felder.SachKontenRahmenListe?.Find(x =>
                                x.kFirma == Convert.ToInt32(position.bestellung.kFirma) && x.nType == nTypeBuchung);
                            if (skrListe != null)
                            {
                                sqlCommand.Parameters.Add("@cSKRManuell", SqlDbType.VarChar).Value =
                                    skrListe.SKR ?? (object)DBNull.Value;
                            }
                            else
                            {
                                sqlCommand.Parameters.Add("@cSKRManuell", SqlDbType.VarChar).Value = DBNull.Value;
                            }
                        }

                        // The external transaction id is written as an empty string for every
                        // payment.
                        sqlCommand.Parameters.Add("@cExternalTransactionId", SqlDbType.VarChar).Value = "";
                        // An empty invoice key is written as NULL.
                        sqlCommand.Parameters.Add("@kRechnung", SqlDbType.Int).Value =
                            (string.IsNullOrEmpty(position.bestellung.kRechnung) ? null : position.bestellung.kRechnung) ??
                            (object)DBNull.Value;
                        sqlCommand.CommandType = CommandType.Text;
                        sqlCommand.CommandText = sqlTZahlung;

                        // An insert that affects no row counts as a failure.
                        versuchseintrag = sqlCommand.ExecuteNonQuery() <= 0;
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
                // Any error in the payment insert shows the exception and fails this part, so the
                // caller rolls back.
                versuchseintrag = true;
            }

            if (versuchseintrag)
            {
                return false;
            }

            // Jetzt noch ins eigene Logbuch (ALF) eintragen
            try
            {
                // The log row records mandant, order, booking type, payment key, amount,
                // transaction key, identity text, date and name for the transaction.
                var cmdZaLogbuch = new SqlCommand(
                    @"
                    use eazybusiness;

                    insert into
                        dbo.vopZAbgleich
                    (
                        kMandant,
                        kBestellung,
                        nType,
                        kZahlung,
                        betrag,
                        kUmsatz,
                        BuchungID,
                        buchungsDate,
                        buchungVName
                    )
                    output
                        inserted.kBuchung
                    values
                    (
                        @kMandant,
                        @kBestellung,
                        @nType,
                        @kZahlung,
                        cast(@betrag as decimal(28,14)),
                        @kUmsatz,
                        @BuchungID,
                        @buchungsDate,
                        @buchungVName
                    );");
                cmdZaLogbuch.Connection = sqlConnection;
                cmdZaLogbuch.Transaction = sqlTransaction;
                cmdZaLogbuch.Parameters.Add("@kMandant", SqlDbType.Int).Value = Convert.ToInt32(_kMandant);
                cmdZaLogbuch.Parameters.Add("@kBestellung", SqlDbType.Int).Value = position.bestellung.kBestellung;
                // The booking type written here is the forced 6 when a negative fee was requested.
                cmdZaLogbuch.Parameters.Add("@nType", SqlDbType.Int).Value = nTypeBuchung;

                if (tZahlung)
                {
                    cmdZaLogbuch.Parameters.Add("@kZahlung", SqlDbType.Int).Value = zahlungsIdentity;
                }
                else
                {
                    cmdZaLogbuch.Parameters.Add("@kZahlung", SqlDbType.Int).Value = DBNull.Value;
                }

                cmdZaLogbuch.Parameters.Add("@betrag", SqlDbType.Decimal).Value = exporttext;
                cmdZaLogbuch.Parameters.Add("@kUmsatz", SqlDbType.Int).Value = Convert.ToInt32(umsatz.kUmsatz);
                cmdZaLogbuch.Parameters.Add("@BuchungID", SqlDbType.VarChar).Value = umsatz.identityDate ?? (object)DBNull.Value;
                cmdZaLogbuch.Parameters.Add("@buchungsDate", SqlDbType.Date).Value = umsatz.BuchungsDatum;
                cmdZaLogbuch.Parameters.Add("@buchungVname", SqlDbType.VarChar).Value = umsatz.Name ?? (object)DBNull.Value;
                cmdZaLogbuch.CommandType = CommandType.Text;

                var outputResult = Convert.ToInt32(cmdZaLogbuch.ExecuteScalar());


                // Umsatztabelle ALF aktualisieren
                var updateUmsatzSql =
                    new SqlCommand(
                        $@"
                    use eazybusiness;

                    update
                        dbo.vopZAUmsatz
                    set
                        nVerbucht = @nVerbucht,
                        kUser = @kUser,
                        dAbgleich = current_timestamp
                    where
                        kUmsatz = @kUmsatz");
                updateUmsatzSql.Parameters.Add("@kUmsatz", SqlDbType.Int).Value = Convert.ToInt32(umsatz.kUmsatz);
                updateUmsatzSql.Parameters.Add("@nVerbucht", SqlDbType.Int).Value = 1;
                updateUmsatzSql.Parameters.Add("@kUser", SqlDbType.Int).Value = Convert.ToInt32(_kUser);
                updateUmsatzSql.Connection = sqlConnection;
                updateUmsatzSql.Transaction = sqlTransaction;
                updateUmsatzSql.CommandType = CommandType.Text;
                // Exactly one vopZAUmsatz row must be updated; zero rows, or more than one with
                // the same kUmsatz, count as failure.
                versuchseintrag = updateUmsatzSql.ExecuteNonQuery() != 1;

                //Abweichung wird ins debitConnect Log geschrieben
                if (!versuchseintrag)
                {
                    // The insert lists no columns, so the eight values must keep the column order
                    // of vopLOG.
                    var sqlDebitlog = new SqlCommand(
                        @"
                        use eazybusiness;
                        insert into
                            dbo.vopLOG
                        values
                        (
                            @kMandant,
                            @kBenutzer,
                            @cAction,
                            @kFirma,
                            @kRechnung,
                            @cData,
                            @dErstellt,
                            @nLogLevel
                        )");

                    var dDate = DateTime.Now;

                    sqlDebitlog.Parameters.AddWithValue("@kMandant", _kMandant);
                    sqlDebitlog.Parameters.AddWithValue("@kBenutzer", _kUser);
                    sqlDebitlog.Parameters.AddWithValue("@cAction", "Zahlungsabgleich");
                    sqlDebitlog.Parameters.AddWithValue("@kFirma", position.bestellung.kFirma);
                    sqlDebitlog.Parameters.AddWithValue("@kRechnung", position.bestellung.kRechnung);
                    if (art == BuchungsArt.Rechnungsbetrag)
                    {
                        // The invoice amount is logged as "Zahlung eingebucht", every other kind
                        // as its label followed by " eingebucht".
                        sqlDebitlog.Parameters.AddWithValue("@cData", "Zahlung eingebucht");
                    }
                    else
                    {
                        sqlDebitlog.Parameters.AddWithValue("@cData", artString + " eingebucht");
                    }

                    sqlDebitlog.Parameters.AddWithValue("@dErstellt", dDate);
                    sqlDebitlog.Parameters.AddWithValue("@nLogLevel", 1);
                    sqlDebitlog.Transaction = sqlTransaction;
                    sqlDebitlog.Connection = sqlConnection;
                    sqlDebitlog.ExecuteNonQuery();

                    // Ebay Bestellung, beim schreiben einer Zahlung muss das CInet-KZ auf "Y"
                    if (position.bestellung.nPlatform == "2" && art == BuchungsArt.Rechnungsbetrag)
                    {
                        var sqlEbay = new SqlCommand
                        {
                            CommandText =
                                $@"
                            use {pluginInfo.run.dbName};

                            update
                                Verkauf.tAuftrag
                            set
                                cInet = 'Y'
                            where kAuftrag = {position.bestellung.kBestellung}",
                            CommandType = CommandType.Text,
                            Transaction = sqlTransaction,
                            Connection = sqlConnection
                        };
                        sqlEbay.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
                versuchseintrag = true;
            }

            return !versuchseintrag;
        }

        /// <summary>
        /// Marks the VOP invoice with the booking time and transaction key, matched by invoice key,
        /// year, number and mandant. Errors are swallowed and nothing is returned, so its outcome
        /// never decides whether the booking is rolled back.
        /// </summary>
        private void UpdateBeleg(BankTransaction umsatz, buchungsDaten position, SqlConnection sqlConnection,
                                 SqlTransaction sqlTransaction)
        {
            try
            {
                var sqlCommand = new SqlCommand()
                {
                    CommandText = @"
                    use eazybusiness;

                    update
                        dbo.vopRechnung
                    set
                        dGebucht = getdate(),
                        kUmsatz = @kUmsatz
                    where
                        dbo.vopRechnung.kRechnung = @kRechnung
                        and dbo.vopRechnung.nRechJahr = @nRechJahr
                        and dbo.vopRechnung.nRechNr = @nRechNr
                        and dbo.vopRechnung.kMandant = @kMandant",
                    CommandType = CommandType.Text,
                    Transaction = sqlTransaction,
                    Connection = sqlConnection
                };
                sqlCommand.Parameters.AddWithValue("@kUmsatz", (object)umsatz.kUmsatz ?? DBNull.Value);
                sqlCommand.Parameters.AddWithValue("@kRechnung", (object)position.bestellung.kRechnung ?? DBNull.Value);
                sqlCommand.Parameters.AddWithValue("@nRechJahr", (object)position.bestellung.vopBeleg_RechJahr ?? DBNull.Value);
                sqlCommand.Parameters.AddWithValue("@nRechNr", (object)position.bestellung.vopBeleg_RechNr ?? DBNull.Value);
                sqlCommand.Parameters.AddWithValue("@kMandant", (object)pluginInfo.run.kMandant ?? DBNull.Value);
                sqlCommand.ExecuteNonQuery();
            }
            catch (Exception e)
            {
            }
        }

        #endregion

        /// <summary>
        /// Selects in EinzelBuchung which amount field of a pairing is booked and with which sign:
        /// Bankruecklastkosten, Ausbuchung, Erstattung and Steuererstattung are booked as negative
        /// amounts.
        /// </summary>
        public enum BuchungsArt
        {
            Rechnungsbetrag = 0,
            Mahnkosten = 1,
            Skonto = 2,
            Ueberzahlung = 3,
            Bankruecklastkosten = 4,
            Erstattung = 5,
            Ausbuchung = 6,
            Steuererstattung = 7,
            Rundungsdifferenz = 8,
            Vorschuss = 9
        }

        #region Verbuchung

        /// <summary>
        /// Books a transaction flagged for booking and not yet booked, using one connection and one
        /// SQL transaction named by umsatz.identity. Any failed part stops the remaining parts and
        /// rolls everything back. Returns true only after a commit, or for a credit payout, the
        /// result of marking it as not booked.
        /// </summary>
        private bool VerbucheUmsaetze(BankTransaction umsatz)
        {
            var commitSuccessful = false;
            var rollback = false;

            if (umsatz.verbucheUmsatz && !umsatz.verbucht)
            {
                // Umsatz wird verbucht
                if (umsatz.UmsatzRichtung == BankTransaction.Richtung.Ausgang)
                {
                    // Outgoing transactions are booked only outside worker mode; in worker mode
                    // this branch writes nothing and returns false.
                    if (!_asWorker)
                    {
                        // Gutschrift ausbezahlt 
                        var auszahlung = umsatz.negativBuchung.Find(x => x.bGutschriftAuszahlung);
                        if (auszahlung != null && auszahlung.bGutschriftAuszahlung)
                        {
                            // A credit payout is not booked as a payment; the transaction is only
                            // marked with code 4 in vopZAUmsatz.
                            return UmsatzNichtVerbuchen(umsatz, 4);
                        }

                        var sqlConnection = new SqlConnection(pluginInfo.run.connectionString);
                        sqlConnection.Open();
                        var sqlTransaction = sqlConnection.BeginTransaction(umsatz.identity);

                        // Ausgang
                        foreach (var pair in umsatz.negativBuchung)
                        {
                            // Unassigned pairings are skipped, and once a part has failed all
                            // further pairings are skipped too.
                            if (!pair.zugeordnet || rollback)
                            {
                                continue;
                            }

                            // Amounts are tested as text against "0.00", so only that exact string
                            // counts as zero; each outgoing part is booked in this order: refund,
                            // write-off, chargeback costs, tax refund and, for VOP payments, the
                            // advance.
                            if (pair.erstattung.fWert != "0.00")
                            {
                                rollback = !EinzelBuchung(umsatz, pair, sqlConnection, sqlTransaction,
                                                          BuchungsArt.Erstattung, pair.erstattung.nTypeBuchung);
                            }

                            if (!rollback && pair.bankruecklastkosten.ausbuchung.fWert != "0.00")
                            {
                                rollback = !EinzelBuchung(umsatz,
                                                          pair, sqlConnection, sqlTransaction,
                                                          BuchungsArt.Ausbuchung, pair.bankruecklastkosten.ausbuchung.nTypeBuchung);
                            }

                            if (!rollback && pair.bankruecklastkosten.fWert != "0.00")
                            {
                                rollback = !EinzelBuchung(umsatz, pair, sqlConnection, sqlTransaction,
                                                          BuchungsArt.Bankruecklastkosten, pair.bankruecklastkosten.nTypeBuchung);
                            }

                            if (!rollback && pair.steuererstattung.fWert != "0.00")
                            {
                                rollback = !EinzelBuchung(umsatz, pair, sqlConnection, sqlTransaction,
                                                          BuchungsArt.Steuererstattung, pair.steuererstattung.nTypeBuchung);
                            }

                            if (!rollback && umsatz.VOPZahlung && pair.vorschussBuchung.fWert != "0.00")
                            {
                                rollback = !EinzelBuchung(umsatz, pair, sqlConnection, sqlTransaction,
                                                          BuchungsArt.Vorschuss, pair.vorschussBuchung.nTypeBuchung);
                            }
                        }

                        if (rollback)
                        {
                            // Nothing of this transaction stays in the database, and verbucht
                            // stays false.
                            sqlTransaction.Rollback();
                        }
                        else
                        {
                            commitSuccessful = true;
                            sqlTransaction.Commit();
                            umsatz.verbucht = true;
                            // The counters add the transaction amount, parsed with invariant
                            // culture because Betrag uses a dot; outgoing amounts are negative and
                            // lower the totals.
                            VerbuchterGS += decimal.Parse(umsatz.Betrag, System.Globalization.CultureInfo.InvariantCulture);
                            dVerbuchterGS += double.Parse(umsatz.Betrag, System.Globalization.CultureInfo.InvariantCulture);
                            Verbucht++;
                        }

                        sqlConnection.Close();
                    }
                }
                else
                {
                    // Eingang
                    if (umsatz.positivBuchung.Find(x => x.zugeordnet) != null)
                    {
                        var sqlConnection = new SqlConnection(pluginInfo.run.connectionString);
                        sqlConnection.Open();
                        var sqlTransaction = sqlConnection.BeginTransaction(umsatz.identity);
                        foreach (var pair in umsatz.positivBuchung)
                        {
                            if (!pair.zugeordnet || rollback)
                                continue;

                            // Rechnungsbetrag buchen
                            if (!rollback && pair.fWert != "0.00")
                            {
                                // The invoice amount is booked with booking type 0 and always
                                // writes a tZahlung row.
                                rollback = !EinzelBuchung(umsatz, pair, sqlConnection, sqlTransaction,
                                                          BuchungsArt.Rechnungsbetrag, 0, false, true);
                            }

                            // Rundungsdifferenz buchen
                            if (!rollback && pair.rundungsDifferenz.fWert != "0.00")
                            {
                                rollback = !EinzelBuchung(umsatz, pair, sqlConnection, sqlTransaction,
                                                          BuchungsArt.Rundungsdifferenz, pair.rundungsDifferenz.nTypeBuchung);
                            }

                            // Mahnkosten buchen
                            if (!rollback && pair.mahnkosten.fWert != "0.00")
                            {
                                rollback = !EinzelBuchung(umsatz, pair, sqlConnection, sqlTransaction,
                                                          BuchungsArt.Mahnkosten, pair.mahnkosten.nTypeBuchung);
                            }

                            // Mahnkosten negativ buchen
                            if (!rollback && pair.mahnkosten.fWert != "0.00" && settings.felder.mahnKostenNegativbuchung)
                            {
                                // With the setting on, the same dunning fee is booked a second
                                // time as a negative amount of type 6, so the two fee rows in
                                // tZahlung cancel each other.
                                rollback = !EinzelBuchung(umsatz, pair, sqlConnection, sqlTransaction,
                                                          BuchungsArt.Mahnkosten, pair.mahnkosten.nTypeBuchung,
                                                          settings.felder.mahnKostenNegativbuchung);
                            }

                            // Ueberzahlung buchen
                            if (!rollback && pair.ueberzahlung.fWert != "0.00")
                            {
                                rollback = !EinzelBuchung(umsatz, pair, sqlConnection, sqlTransaction,
                                                          BuchungsArt.Ueberzahlung, pair.ueberzahlung.nTypeBuchung);
                            }

                            // Skonto buchen
                            if (!rollback && pair.skonto.fWert != "0.00")
                            {
                                rollback = !EinzelBuchung(umsatz, pair, sqlConnection, sqlTransaction,
                                                          BuchungsArt.Skonto, pair.skonto.nTypeBuchung);
                            }

                            // The VOP invoice update runs only for VOP payments with both year and
                            // number set; exceptions here are swallowed without setting rollback.
                            try
                            {
                                //Bei VOP-Zahlungen wird der Beleg im VOP-System "gebucht"
                                if (!rollback && umsatz.VOPZahlung &&
                                    !string.IsNullOrEmpty(pair.bestellung.vopBeleg_RechJahr) &&
                                    !string.IsNullOrEmpty(pair.bestellung.vopBeleg_RechNr))
                                {
                                    UpdateBeleg(umsatz, pair, sqlConnection, sqlTransaction);
                                }

                                // Unlike the outgoing branch, the advance is booked here for any
                                // incoming transaction whose advance is not "0.00".
                                if (!rollback && pair.vorschussBuchung.fWert != "0.00")
                                {
                                    rollback = !EinzelBuchung(umsatz, pair, sqlConnection, sqlTransaction,
                                                              BuchungsArt.Vorschuss, pair.vorschussBuchung.nTypeBuchung);
                                }
                            }
                            catch (Exception)
                            {
                            }

                            //Eintragen der Workflows für die Bestellung
                            if (settings.felder.workFlows > 0 && _workFlows.Count > 0)
                            {
                                foreach (var jTlWorkflow in _workFlows)
                                {
                                    try
                                    {
                                        if (!rollback)
                                        {
                                            SqlCommand sqlCommand = new SqlCommand();
                                            sqlCommand.CommandText = $@"
                                                    insert into
                                                        {pluginInfo.run.dbName}.dbo.tWorkflowQueue
                                                    (
                                                        nEvent,
                                                        kWorkflow,
                                                        kObjektPk,
                                                        kBenutzer,
                                                        dStartDate,
                                                        nStatus
                                                    )
                                                    values
                                                    (
                                                        {jTlWorkflow.nEvent},
                                                        {jTlWorkflow.kWorkflow},
                                                        {pair.bestellung.kBestellung},
                                                        {pluginInfo.run.kUser},
                                                        convert(datetime, '{DateTime.Now.AddMinutes(1)}', 104),
                                                        1
                                                    )";
                                            sqlCommand.Transaction = sqlTransaction;
                                            sqlCommand.Connection = sqlConnection;
                                            sqlCommand.ExecuteNonQuery();
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        rollback = true;
                                    }
                                }
                            }
                        }

                        if (rollback)
                        {
                            sqlTransaction.Rollback();
                        }
                        else
                        {
                            // The commit is the point at which the transaction counts as booked;
                            // the counters grow only here.
                            commitSuccessful = true;
                            sqlTransaction.Commit();
                            umsatz.verbucht = true;
                            VerbuchterGS += decimal.Parse(umsatz.Betrag, System.Globalization.CultureInfo.InvariantCulture);
                            dVerbuchterGS += double.Parse(umsatz.Betrag, System.Globalization.CultureInfo.InvariantCulture);
                            Verbucht++;
                        }

                        sqlConnection.Close();
                    }
                }
            }

            return commitSuccessful;
        }

        #endregion

        #region Hauptfunktionen

        /// <summary>
        /// Adds the mandant name to the window title, registers the closing handler, then loads
        /// settings before the transactions, because GetImportedEntrys and CompareItems read the
        /// settings that InitSettings loads.
        /// </summary>
        private void ALFmain_Load(object sender, EventArgs e)
        {
            var dbname = "";
            try
            {
                // If the name lookup fails, the title stays without the suffix.
                dbname = " - " + pluginInfo.run.tool.getSingleSQLResult(@"
                               use eazybusiness;

                               select
                                   cName
                               from
                                   dbo.tMandant
                               where
                                   kMandant = " + pluginInfo.run.kMandant);
            }
            catch (Exception exception)
            {
            }
            Text = Text + dbname;
            FormClosing += ALFmain_FormClosing;

            InitSettings();
            GetImportedEntrys();
        }

        private void ALFmain_FormClosing(object sender, FormClosingEventArgs e)
        {
            FlushDatatoEmpty();
        }

        /// <summary>
        /// Clears the order lists and both transaction lists and disposes the form; because
        /// bestellungBack is the same list as bestellung, the first Clear already empties both, and
        /// a null list ends the sequence at that point without an error shown.
        /// </summary>
        private void FlushDatatoEmpty()
        {
            try
            {
                Compare.bestellung.Clear();
                Compare.bestellungBack.Clear();
                Umsatzliste.Clear();
                UmsatzlisteBackup.Clear();
                Dispose();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// After a booked incoming pairing, asks the gateway service to reset the credit limit for
        /// the order's external number by the transaction amount, and logs this when the invoice
        /// key is positive. Nothing happens without credentials or a successful login, and all
        /// errors, including null credentials, are swallowed.
        /// </summary>
        private void ResetKreditLimitBoniGateway(bestellungen bestellung, BankTransaction umsatz, bool loginState)
        {
            try
            {
                if (_gatewayUser.Length > 0 && _gatewayPassword.Length > 0)
                {
                    if (loginState)
                    {
                        //Bestellungsupdate
                        PriveRel.wsvop.VOPservice gatewayInterface = new PriveRel.wsvop.VOPservice();
                        var aktualisiert = gatewayInterface.resetKreditlimit(_gatewayUser, _gatewayPassword, bestellung.extBestellNr, umsatz.Betrag);
                        if (aktualisiert == true)
                        {
                            try
                            {
                                if (Convert.ToInt32(bestellung.kRechnung) > 0)
                                {
                                    // Log Buchungslog
                                    pluginInfo.run.tool.insertLogBuch(_kMandant, _kUser, "Kreditlimit", "0", bestellung.kRechnung,
                                                                      "Kreditlimit Aktualisiert " + umsatz.Betrag,
                                                                      DateTime.Now.ToString(Common.Constants.DefaultCultureInfo), "1");
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        // Setze Einstellungen zurück
        public void InitSettings()
        {
            // Reloads payment types, settings and workflows and clears the list and the working
            // data; until new data is loaded DatenVorhanden reports missing data.
            var readSQL =
                @"
                use " + pluginInfo.run.dbName + @";

                select
                    cName,
                    kZahlungsart
                from
                    dbo.tZahlungsart";
            Zahlarten = pluginInfo.run.tool.getSQLResults(readSQL);
            lvALF.Items.Clear();
            Umsatzliste = null;
            Compare.bestellung = null;
            settings.felder.getSettings();

            // The workflow list is rebuilt only when workflows are enabled; otherwise the previous
            // list stays, but VerbucheUmsaetze also checks the setting before using it.
            if (settings.felder.workFlows > 0)
            {
                //get Worflows
                var workflowData = pluginInfo.run.tool.getSQLResults(
                    @"
                    use " + pluginInfo.run.dbName + @";

                    select
                        kWorkflow,
                        cName
                    from
                        dbo.tWorkflow
                    where
                        nEvent = 10
                        and nTyp = 0");

                _workFlows = new List<jtlWorkflows>();
                if (workflowData.Rows.Count > 0)
                {
                    foreach (DataRow row in workflowData.Rows)
                    {
                        var workflow = new jtlWorkflows
                        {
                            cName = row[1].ToString(),
                            kWorkflow = Convert.ToInt32(row[0].ToString()),
                            nEvent = 10,
                        };
                        _workFlows.Add(workflow);
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread through Invoke, so matching code may call it from any thread.
        /// Column 5 shows the text, column 6 "Ja" when any pairing of the transaction's direction
        /// reaches the definite score, column 7 the number of pairings; the row is then scrolled
        /// into view.
        /// </summary>
        private void SetStatus(string text, BankTransaction umsatz, BetterListViewItem lvItem)
        {
            lvALF.Invoke(new MethodInvoker(() =>
            {
                lvItem.SubItems[5].Text = text;
                if (umsatz.UmsatzRichtung == BankTransaction.Richtung.Eingang)
                {
                    lvItem.SubItems[6].Text = umsatz.positivBuchung.FindAll(x => x.MatchValue >= punkte.values.eindeutig).Count > 0 ? "Ja" : "Nein";
                    lvItem.SubItems[7].Text = umsatz.positivBuchung.Count.ToString();
                }
                else
                {
                    lvItem.SubItems[6].Text = umsatz.negativBuchung.FindAll(x => x.MatchValue >= punkte.values.eindeutig).Count > 0 ? "Ja" : "Nein";
                    lvItem.SubItems[7].Text = umsatz.negativBuchung.Count.ToString();
                }

                lvItem.EnsureVisible();
            }));
        }

        /// <summary>
        /// Sums the assigned pairings as the amount shown in the "Zugeordnet Offen" column.
        /// Incoming: fee + overpayment + invoice amount, and for VOP payments minus tax refund plus
        /// advance; 100.00 with a 5.00 fee gives "105.00". Outgoing: minus refund, minus costs and
        /// write-off, minus the credit note for payouts.
        /// </summary>
        private string GetZugeordnetGesamtBetrag(BankTransaction umsatz)
        {
            var gesamtBetrag = 0.0;

            if (umsatz.UmsatzRichtung == BankTransaction.Richtung.Eingang)
            {
                foreach (var position in umsatz.positivBuchung)
                {
                    if (!position.zugeordnet)
                        continue;

                    gesamtBetrag += double.Parse(position.mahnkosten.fWert, System.Globalization.CultureInfo.InvariantCulture);
                    gesamtBetrag += double.Parse(position.ueberzahlung.fWert, System.Globalization.CultureInfo.InvariantCulture);
                    gesamtBetrag += double.Parse(position.fWert, System.Globalization.CultureInfo.InvariantCulture);

                    if (umsatz.VOPZahlung)
                    {
                        gesamtBetrag -= double.Parse(position.steuererstattung.fWert, System.Globalization.CultureInfo.InvariantCulture);
                        gesamtBetrag += double.Parse(position.vorschussBuchung.fWert, System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
            }
            else
            {
                foreach (var position in umsatz.negativBuchung)
                {
                    if (!position.zugeordnet)
                        continue;

                    // This is intended: if bruttoBestellung < umsatz while there's a "erstatung", thousands of these transations
                    // can be wrongfully marked as unassigned.
                    gesamtBetrag += -double.Parse(position.erstattung.fWert, System.Globalization.CultureInfo.InvariantCulture);
                    // Costs and write-off are added together before the sign is turned.
                    gesamtBetrag += -(double.Parse(position.bankruecklastkosten.fWert, System.Globalization.CultureInfo.InvariantCulture) + double.Parse(position.bankruecklastkosten.ausbuchung.fWert, System.Globalization.CultureInfo.InvariantCulture));

                    if (position.bGutschriftAuszahlung)
                    {
                        gesamtBetrag += -position.bestellung.fGutschrift;
                    }
                }
            }

            // Formatted with two decimals and a dot, matching the text format of the transaction
            // amounts.
            return gesamtBetrag.ToString("F2").Replace(",", ".");
        }

        /// <summary>
        /// Colours or groups an unbooked row from its pairings and updates its assigned and amount
        /// columns. Groups: 4 excluded (blacklist), 2 already paid. Colours: green to be booked,
        /// yellow partial or candidates only, coral several or outgoing assignments. Booked
        /// transactions are left unchanged, and every error is swallowed.
        /// </summary>
        private void HighlightUmsatz(BetterListViewItem umsatzItem)
        {
            try
            {
                var umsatzRow = (BankTransaction)umsatzItem.Tag;
                var umsatz = Umsatzliste[umsatzRow.lvIndex];

                if (umsatz.verbucht)
                {
                    return;
                }

                var highlightColor = Color.Empty;
                // The colour is cleared first, so a row that lost its pairings loses its old
                // colour.
                lvALF.Items[umsatzItem.Index].BackColor = highlightColor;

                var paarungen = umsatz.positivBuchung.FindAll(x => x.zugeordnet);

                // Blacklisted rows move to group 4 and keep the empty colour.
                if (umsatz.blackListEntry)
                {
                    try
                    {
                        umsatzItem.Group = lvALF.Groups[4];
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (umsatz.verbucheUmsatz)
                {
                    highlightColor = Color.LightGreen;
                }
                else
                {
                    if (umsatz.UmsatzRichtung == BankTransaction.Richtung.Eingang)
                    {
                        if (paarungen.Count == 1)
                        {
                            // A single assigned order whose open amount is 0 or below is already
                            // paid, so the row moves to group 2.
                            if (float.Parse(paarungen[0].bestellung.Betragoffen, System.Globalization.CultureInfo.InvariantCulture) <= 0)
                            {
                                try
                                {
                                    umsatzItem.Group = lvALF.Groups[2];
                                }
                                catch (Exception)
                                {
                                }
                            }
                            else
                            {
                                highlightColor = Color.LightYellow;
                            }
                        }
                        else if (paarungen.Count > 1)
                        {
                            highlightColor = Color.LightCoral;
                        }
                        else if (umsatz.positivBuchung.Count > 0)
                        {
                            highlightColor = Color.LightYellow;
                        }
                    }
                    else
                    {
                        var negativePaarungen = umsatz.negativBuchung.FindAll(x => x.zugeordnet);
                        if (negativePaarungen.Count > 0)
                        {
                            highlightColor = Color.LightCoral;
                        }
                        else if (umsatz.negativBuchung.Count > 0)
                        {
                            highlightColor = Color.LightYellow;
                        }
                    }
                }


                // Cell and colour updates are marshalled to the UI thread; only a pairing that is
                // both assigned and definite sets "Ja".
                lvALF.Invoke(new MethodInvoker(() =>
                 {
                     var zugeordnet = "Nein";

                     umsatzItem.BackColor = highlightColor;
                     if (umsatz.UmsatzRichtung == BankTransaction.Richtung.Eingang)
                     {
                         if (umsatz.positivBuchung.Find(x => x.MatchValue >= punkte.values.eindeutig && x.zugeordnet) != null)
                         {
                             zugeordnet = "Ja";
                         }
                     }

                     if (umsatz.UmsatzRichtung == BankTransaction.Richtung.Ausgang)
                     {
                         if (umsatz.negativBuchung.Find(x => x.MatchValue >= punkte.values.eindeutig && x.zugeordnet) != null)
                         {
                             zugeordnet = "Ja";
                         }
                     }

                     umsatzItem.SubItems[6].Text = zugeordnet;
                     umsatzItem.SubItems[3].Text = GetZugeordnetGesamtBetrag(umsatz);
                 }));

                // Sets the status text "Fertig" and refreshes columns 6 and 7 from all pairings,
                // assigned or not.
                SetStatus("Fertig", umsatz, umsatzItem);
            }
            catch (Exception)
            {
            }
        }

        public void ResetDefiniteMatches()
        {
            DefiniteMatches.Clear();
        }

        // definiertes, nur ein Ergebnis je Umsatz, Type dazu
        // highest nur einer, anzahl weitere speichern

        // definiertes je eins

        public int CompareItems(List<BankTransaction> umsatzListe, int umsatzIndex, BetterListViewItem itm = null)
        {
            // Scores one transaction against every loaded order and stores the results as pairings
            // on the transaction: definite scores as assigned pairings, similar scores as
            // unassigned candidates. It then decides whether the transaction is booked
            // automatically and, outside worker mode, updates its row. In worker mode the return
            // value is the score of a bookable incoming pairing; otherwise it is the transaction's
            // own highest score if definite, else 0.
            var umsatz = umsatzListe[umsatzIndex];
            umsatz.verbucheUmsatz = false;

            if (!_asWorker)
            {
                SetStatus("Suche...", umsatz, itm);
            }

            var highestBestellMatch = umsatz.highestMatch;
            try
            {
                foreach (var bestellung in Compare.bestellung)
                {
                    // Orders created after the booking date cannot be paid by this transaction.
                    if (bestellung.dErstellt.Date > umsatz.BuchungsDatum.Date)
                        continue;

                    // Fully paid orders older than 60 days before the booking are skipped; for a
                    // booking on 1 June, a paid order created before 2 April is ignored.
                    if (bestellung.Betragoffen == "0.00" && bestellung.dErstellt.Date < umsatz.BuchungsDatum.Date.AddDays(-60).Date)
                        continue;

                    highestMatch tempMatch = GetHighestMatch(umsatz, bestellung);
                    if (tempMatch.matchtype >= punkte.values.eindeutig)
                    {
                        // das war eine sichere Transaktion
                        // suche ob es in der Liste schon einträge gibt und ob dieser besser ist als die schon gefundenen

                        var alreadyFoundMatches = DefiniteMatches.FindAll(match => match.OrderId == bestellung.kBestellung || match.UmsatzIndex == umsatzIndex);

                        bool betterMatchAvailable = false;

                        foreach (var existingMatch in alreadyFoundMatches)
                        {
                            // A weaker earlier pair is undone on the transaction it belongs to,
                            // which may be this transaction itself; an equal or stronger one keeps
                            // its place and the new pair is dropped, so with 80 stored and 95 new
                            // the 95 wins, and with 95 against 95 the first one found stays.
                            if (existingMatch.HighestMatch.matchtype < tempMatch.matchtype)
                            {
                                // Das hier ist besser als der schon gefundene eintrag
                                // lösche die schwächere DefiniteMatch
                                // update fHighestMatch in umsaetze

                                var otherUmsatz = Umsatzliste[existingMatch.UmsatzIndex];

                                // lösche Ergebnis aus vorher gefundener Bestellung
                                otherUmsatz.morematches.Remove(existingMatch.HighestMatch);

                                var existingBuchungNegativ = otherUmsatz.negativBuchung.Find(existingBuchung => existingBuchung.bestellung.kBestellung == existingMatch.OrderId);
                                if (existingBuchungNegativ != null)
                                {
                                    otherUmsatz.negativBuchung.Remove(existingBuchungNegativ);
                                }

                                var existingBuchungPositiv = otherUmsatz.positivBuchung.Find(existingBuchung => existingBuchung.bestellung.kBestellung == existingMatch.OrderId);
                                if (existingBuchungPositiv != null)
                                {
                                    otherUmsatz.positivBuchung.Remove(existingBuchungPositiv);
                                }


                                // The other transaction must be matched again before it can be
                                // booked automatically.
                                otherUmsatz.verbucheUmsatz = false;
                                otherUmsatz.blackListEntry = false;

                                DefiniteMatches.Remove(existingMatch);
                            }
                            else
                            {
                                betterMatchAvailable = true;
                                break;
                            }
                        }

                        if (!betterMatchAvailable)
                        {
                            // The pair is recorded under the transaction's lvIndex so later
                            // transactions can compete with it.
                            DefiniteMatches.Add(new DefiniteTransactionOrderMatch()
                            {
                                UmsatzIndex = umsatz.lvIndex,
                                HighestMatch = tempMatch,
                                OrderId = bestellung.kBestellung
                            });

                            // hier gehen wir die offenen beträge durch und schauen ob eine differenz ist wo wir auf 0 kommen
                            var rundungsDifferenz = new buchungRundungsDifferenz();
                            var skontoBetrag = new buchungSkonto();
                            skontoBetrag.maxSkonto = bestellung.BetragSkonto;

                            try
                            {
                                // diff is order gross minus amount paid; it is booked as discount
                                // only when the payment is on or before the discount deadline and
                                // 0 < diff <= the order's discount, for example 119.00 - 115.43 =
                                // 3.57 against a 3.57 discount.
                                var diff = double.Parse(bestellung.Betrag, System.Globalization.CultureInfo.InvariantCulture) - double.Parse(umsatz.Betrag, System.Globalization.CultureInfo.InvariantCulture);

                                if (DateTime.Parse(umsatz.datum) <= bestellung.SkontoDate && diff > 0.00 && diff <= bestellung.BetragSkonto)
                                {
                                    skontoBetrag.fWert = diff.ToString("F2").Replace(",", ".");
                                }
                                else
                                {
                                    if (settings.felder.rundungsdifferenz)
                                    {
                                        // With rounding enabled, a payment that is exactly
                                        // discount + 0.01 short of the gross amount gets a
                                        // rounding difference of discount + 0.01; without a
                                        // discount, 49.99 paid on 50.00 gives 0.01.
                                        if ((double.Parse(umsatz.Betrag, System.Globalization.CultureInfo.InvariantCulture) + bestellung.BetragSkonto + 0.01).ToString("F2").Replace(",", ".") == bestellung.Betrag)
                                        {
                                            rundungsDifferenz.fWert = (bestellung.BetragSkonto + 0.01).ToString("F2").Replace(",", ".");
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }

                            // The pairing takes the full transaction amount as its value and
                            // counts as assigned.
                            var thisBuchung = new buchungsDaten
                            {
                                bestellung = bestellung,
                                fWert = umsatz.Betrag,
                                fWertOrig = umsatz.Betrag,
                                MatchValue = tempMatch.matchtype,
                                skonto = skontoBetrag,
                                zugeordnet = true
                            };

                            if (rundungsDifferenz.fWert != "0.00")
                            {
                                thisBuchung.rundungsDifferenz = rundungsDifferenz;
                            }

                            if (umsatz.UmsatzRichtung == BankTransaction.Richtung.Ausgang)
                            {
                                // For outgoing transactions the unsigned amount is compared with
                                // the order's credit note at two decimals; equal means a credit
                                // payout.
                                if (umsatz.negativ_PositivBetrag.ToString("F2").Replace(",", ".") == bestellung.fGutschrift.ToString("F2").Replace(",", "."))
                                {
                                    thisBuchung.bGutschriftAuszahlung = true;
                                }
                                else if (umsatz.negativ_PositivBetrag > double.Parse(bestellung.Betrag, System.Globalization.CultureInfo.InvariantCulture))
                                {
                                    thisBuchung.bankruecklastkosten.ausbuchung.fWert = bestellung.Betrag;
                                    var diff = double.Parse(bestellung.Betrag, System.Globalization.CultureInfo.InvariantCulture) - umsatz.negativ_PositivBetrag;
                                    thisBuchung.bankruecklastkosten.fWert = (diff * -1).ToString("F2").Replace(",", ".");
                                }

                                umsatz.negativBuchung.Add(thisBuchung);
                            }
                            else
                            {
                                umsatz.positivBuchung.Add(thisBuchung);
                            }
                        }
                    }
                    else if (tempMatch.matchtype >= punkte.values.aehnlich)
                    {
                        // das war noch nicht so sicher
                        // übergebe highest mit zugrdnetem flag je nach dem ob definitiv gefunden
                        if (tempMatch.matchtype > highestBestellMatch.matchtype && tempMatch.matchtype > umsatz.highestMatch.matchtype)
                        {
                            if (tempMatch.matchtype >= punkte.values.eindeutig)
                            {
                                highestBestellMatch.zugeOrdnet = true;
                            }

                            highestBestellMatch.matchtype = tempMatch.matchtype;
                            highestBestellMatch.kBestellung = bestellung.kBestellung;
                            umsatz.highestMatchBackup = umsatz.highestMatch;
                        }

                        var skontoBetrag = new buchungSkonto();
                        skontoBetrag.maxSkonto = bestellung.BetragSkonto;
                        // A candidate gets the full discount when amount + discount equals the
                        // order gross exactly; no deadline is checked here, so 115.43 + 3.57 =
                        // 119.00 sets 3.57.
                        if ((double.Parse(umsatz.Betrag, System.Globalization.CultureInfo.InvariantCulture) + bestellung.BetragSkonto).ToString("F2").Replace(",", ".") == bestellung.Betrag)
                        {
                            skontoBetrag.fWert = (bestellung.BetragSkonto).ToString("F2").Replace(",", ".");
                        }

                        var thisBuchung = new buchungsDaten
                        {
                            bestellung = bestellung,
                            fWert = umsatz.Betrag,
                            fWertOrig = umsatz.Betrag,
                            MatchValue = tempMatch.matchtype,
                            skonto = skontoBetrag,
                            zugeordnet = false
                        };
                        if (umsatz.UmsatzRichtung == BankTransaction.Richtung.Ausgang)
                        {
                            if (umsatz.negativ_PositivBetrag.ToString("F2").Replace(",", ".") ==
                                bestellung.fGutschrift.ToString("F2").Replace(",", "."))
                            {
                                thisBuchung.bGutschriftAuszahlung = true;
                            }
                            else if (umsatz.negativ_PositivBetrag >
                                     double.Parse(bestellung.Betrag, System.Globalization.CultureInfo.InvariantCulture))
                            {
                                thisBuchung.bankruecklastkosten.fWert =
                                    umsatz.negativ_PositivBetrag.ToString("F2").Replace(",", ".");
                            }

                            umsatz.negativBuchung.Add(thisBuchung);
                        }
                        else
                        {
                            umsatz.positivBuchung.Add(thisBuchung);
                        }

                        // Each order appears once in morematches, and not at all when it is
                        // already the highest match.
                        var MatchExists = highestBestellMatch.kBestellung == bestellung.kBestellung;
                        foreach (var matchloop in umsatz.morematches)
                        {
                            if (matchloop.kBestellung == bestellung.kBestellung)
                            {
                                MatchExists = true;
                            }
                        }
                        if (!MatchExists)
                        {
                            umsatz.morematches.Add(tempMatch);
                        }
                    }
                }

                if (umsatz.UmsatzRichtung == BankTransaction.Richtung.Ausgang)
                {
                    umsatz.positivBuchung = new List<buchungsDaten>();
                    // Outgoing transactions keep only negative pairings and are booked
                    // automatically only when one of them is a credit payout.
                    umsatz.verbucheUmsatz = umsatz.negativBuchung.Find(x => x.bGutschriftAuszahlung) != null && umsatz.negativBuchung.Find(x => x.bGutschriftAuszahlung).bGutschriftAuszahlung;
                }

                // Übernahme bsietzender Daten
                if (!_asWorker)
                {
                    var paarungVorhanden = umsatz.positivBuchung.FindAll(x => x.zugeordnet);
                    if (paarungVorhanden.Count == 1 && blacklist.checkBlackliste.istInBlacklisteZahlungsart(paarungVorhanden[0].bestellung))
                    {
                        umsatz.blackListEntry = true;
                    }
                    else if (paarungVorhanden.Count == 1 && paarungVorhanden[0].bestellung.Betragoffen == umsatz.Betrag)
                    {
                        umsatz.verbucheUmsatz = true;
                    }
                    else
                    {
                        // With partial payments allowed, a single pairing paying less than the
                        // open amount is booked too; an unparsable amount leaves the flag false.
                        if (paarungVorhanden.Count == 1 && settings.felder.teilZahlungen)
                        {
                            try
                            {
                                if (double.Parse(paarungVorhanden[0].fWert) < double.Parse(paarungVorhanden[0].bestellung.Betragoffen))
                                {
                                    umsatz.verbucheUmsatz = true;
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }

                        // wenns mehr als eine bestellung gibt keine autmatische skontobuchung
                        if (umsatz.positivBuchung.FindAll(x => x.zugeordnet).Count() > 1)
                        {
                            foreach (var Item in umsatz.positivBuchung)
                            {
                                Item.skonto = new buchungSkonto();
                            }
                        }
                    }
                }
                else
                {
                    if (umsatz.UmsatzRichtung == BankTransaction.Richtung.Eingang)
                    {
                        var paarungVorhanden = umsatz.positivBuchung.FindAll(x => x.zugeordnet);
                        if (paarungVorhanden.Count == 1 && blacklist.checkBlackliste.istInBlacklisteZahlungsart(paarungVorhanden[0].bestellung))
                        {
                            umsatz.blackListEntry = true;
                            BlackListe++;

                            // In worker mode a blacklisted single pairing is counted and reported
                            // as 0, so it is not booked.
                            return 0;
                        }

                        if (paarungVorhanden.Count == 1 && paarungVorhanden[0].fWert == paarungVorhanden[0].bestellung.Betragoffen)
                        {
                            umsatz.verbucheUmsatz = true;
                        }
                        else if (paarungVorhanden.Count == 1 && settings.felder.teilZahlungen)
                        {
                            try
                            {
                                if (double.Parse(paarungVorhanden[0].fWert) < double.Parse(paarungVorhanden[0].bestellung.Betragoffen))
                                {
                                    umsatz.verbucheUmsatz = true;
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }

                        // The flag can only be true here when exactly one pairing exists, so index
                        // 0 is present.
                        return umsatz.verbucheUmsatz ? paarungVorhanden[0].MatchValue : 0;
                    }

                    return 0;
                }

                // Only non-worker runs reach this, so list rows are updated only outside worker
                // mode.
                HighlightUmsatz(itm);
            }
            catch (Exception)
            {
            }

            if (umsatz.highestMatch.matchtype >= punkte.values.eindeutig)
            {
                // das war eine sichere Transaktion
                return umsatz.highestMatch.matchtype;
            }

            return 0;
        }

        /// <summary>
        /// Adds up the points for one transaction/order pair from name, company, mail, reference
        /// numbers, amount, transaction id and article number. Flags for person, reference and
        /// amount evidence then add bonus points for combinations. It also stores a found
        /// transaction id and article number on the order object.
        /// </summary>
        private static highestMatch GetHighestMatch(BankTransaction umsatz, bestellungen bestellung)
        {
            var personenMatch = false;
            var artikelMatch = false;
            var betragMatch = false;
            var Match = 0;
            var perVz_value_Match = 0;

            // The surname is looked for in the payer name first and in the purpose text only when
            // that fails, so it scores once.
            var perName_value_Match = matchClass.getMatchPerson(umsatz.Name, bestellung.cNachname,
                punkte.values.NameExact, punkte.values.NameContains, 2, true);
            if (perName_value_Match > 0)
            {
                Match += perName_value_Match;
            }
            else
            {
                perVz_value_Match = matchClass.getMatchPerson(umsatz.Vzweck, bestellung.cNachname,
                    punkte.values.NameExact, punkte.values.NameContains, 2, true);
                if (perVz_value_Match > 0)
                {
                    Match += perVz_value_Match;
                }
            }

            var perVorname_value_Match = matchClass.getMatchPerson(umsatz.Name, bestellung.cVorname,
                punkte.values.VorNameExact, punkte.values.VorNameContains, 2, true);
            if (perVorname_value_Match > 0)
            {
                Match += perVorname_value_Match;
                // The first name marks a person match only together with a surname match; from the
                // payer name this needs the surname found in the payer name, from the purpose text
                // a surname found in either place.
                if (perName_value_Match > 0)
                {
                    personenMatch = true;
                }
            }
            else
            {
                var perVornameUmsatz = matchClass.getMatchPerson(umsatz.Vzweck, bestellung.cVorname,
                    punkte.values.VorNameExact, punkte.values.VorNameContains, 2, true);
                if (perVornameUmsatz > 0)
                {
                    Match += perVornameUmsatz;
                    if (perName_value_Match > 0 || perVz_value_Match > 0)
                    {
                        personenMatch = true;
                    }
                }
            }

            // A company name found in the payer name or in the purpose text is enough for a person
            // match.
            var perFirmaUmsatz = matchClass.getMatchPerson(umsatz.Name, bestellung.Firma, punkte.values.FirmaExact,
                punkte.values.FirmaContain, 3, true);
            if (perFirmaUmsatz > 0)
            {
                Match += perFirmaUmsatz;
                personenMatch = true;
            }
            else
            {
                var firmaUmsatzName = matchClass.getMatchPerson(umsatz.Vzweck, bestellung.Firma,
                    punkte.values.FirmaExact, punkte.values.FirmaContain, 3, true);
                if (firmaUmsatzName > 0)
                {
                    Match += firmaUmsatzName;
                    personenMatch = true;
                }
            }

            // The mail address is scored with fixed values of 5 instead of configured points, and
            // it does not set any evidence flag.
            var mailMatch = matchClass.getMatchPerson(umsatz.Vzweck, bestellung.cMail, 5, 5, 6, true);
            Match += mailMatch;

            // For transactions flagged as paypal, customer number, EbayName, order number, invoice
            // number and external order number all score 0.
            var kundenNrMatch = umsatz.paypal ? 0 : matchClass.getMatch(umsatz.Vzweck, bestellung.KundenNr,
                                                                        punkte.values.KundenNummerExact,
                                                                        punkte.values.KundenNummerContains,
                                                                        "KundenNummer", bestellung.KundenNr.Length, true);
            var ebayNameMatch = umsatz.paypal ? 0 : matchClass.getMatch(umsatz.Vzweck, bestellung.EbayName,
                                                                        punkte.values.KundenNummerExact,
                                                                        punkte.values.KundenNummerContains,
                                                                        "KundenNummer", bestellung.EbayName.Length, true);
            var bestellNrMatch = umsatz.paypal ? 0 : matchClass.getMatch(umsatz.Vzweck, bestellung.BestellNr,
                                                                         punkte.values.BestellNummerExact,
                                                                         punkte.values.BestellNummerContains, "BestellNr",
                                                                         bestellung.BestellNr.Length, true);
            var rechnungsNrMatch = umsatz.paypal ? 0 : matchClass.getMatch(umsatz.Vzweck, bestellung.cRechnungsNr,
                                                                           punkte.values.RechnungsNummerExact,
                                                                           punkte.values.RechnungsNummerContains,
                                                                           "RechnungsNr", bestellung.cRechnungsNr.Length, true);
            var extBestellNrMatch = umsatz.paypal ? 0 : matchClass.getMatch(umsatz.Vzweck, bestellung.extBestellNr,
                                                                            punkte.values.extBestellNummerExact,
                                                                            punkte.values.extBestellNummerContains,
                                                                            "ext. BestellNr", bestellung.extBestellNr.Length, true);
            // A customer number counts as person evidence; the other four references count as
            // reference evidence.
            if (kundenNrMatch > 0)
            {
                Match += kundenNrMatch;
                personenMatch = true;
            }

            if (ebayNameMatch > 0)
            {
                Match += ebayNameMatch;
                artikelMatch = true;
            }

            if (bestellNrMatch > 0)
            {
                Match += bestellNrMatch;
                artikelMatch = true;
            }

            if (rechnungsNrMatch > 0)
            {
                Match += rechnungsNrMatch;
                artikelMatch = true;
            }

            if (extBestellNrMatch > 0)
            {
                Match += extBestellNrMatch;
                artikelMatch = true;
            }

            // The amount check receives the score accumulated so far together with the open amount
            // and the order.
            var betragMatchResult = matchClass.getMatchTeilbetrag(umsatz.Betrag, bestellung.Betragoffen, bestellung,
                                                                                    punkte.values.GesamtBetrag,
                                                                                    punkte.values.TeilBetrag, Match, true,false);
            if (betragMatchResult.punkte > 0)
            {
                Match += betragMatchResult.punkte;
                betragMatch = true;
            }


            // A transaction id found in the purpose text is compared with the order's external id
            // first and with its note text only if that fails.
            var payPalMatch = matchClass.getMatchPayPalTransactionID(umsatz.Vzweck, bestellung.cExternalTransactionId,
                                                             punkte.values.payPalTransActionFound, 16, false);
            if (payPalMatch.returnPunkte > 0)
            {
                artikelMatch = true;
                Match += payPalMatch.returnPunkte;
                bestellung.PayPalTransactionId = payPalMatch;
            }
            else
            {
                var payPalINTHinweis = matchClass.getMatchPayPalTransactionID(umsatz.Vzweck, bestellung.cBestellHinweisText,
                                                                              punkte.values.payPalTransActionFound, 16, false);
                if (payPalINTHinweis.returnPunkte > 0)
                {
                    artikelMatch = true;
                    Match += payPalINTHinweis.returnPunkte;
                    bestellung.PayPalTransactionId = payPalINTHinweis;
                }
            }

            var ebayMatch = matchClass
                .getMatchEbayArtikel(umsatz.Vzweck, bestellung, punkte.values.payPalTransActionFound, 12, false);
            if (ebayMatch.returnPunkte > 0)
            {
                artikelMatch = true;
                Match += ebayMatch.returnPunkte;
                bestellung.ebayArtNr = ebayMatch.TransactionID;
            }

            // Person plus reference evidence adds one bonus, reference plus amount another; both
            // may apply to the same pair.
            if (personenMatch && artikelMatch)
            {
                Match += punkte.values.kombiauftragperson;
            }

            if (artikelMatch && betragMatch)
            {
                Match += punkte.values.kombiauftragbetrag;
            }

            // Person plus amount without any reference adds the extra points only outside worker
            // mode and only when they are configured above 0.
            if ((personenMatch && betragMatch && !artikelMatch)
                && punkte.values.extraPunkteNameundBetrag > 0 && !_asWorker)
            {
                Match += punkte.values.extraPunkteNameundBetrag;
            }

            return new highestMatch
            {
                kBestellung = bestellung.kBestellung,
                matchtype = Match
            };
        }

        /// <summary>
        /// Returns "" for null or empty input; otherwise the MD5 of the text's bytes in
        /// Encoding.Default, written as 32 upper-case hex characters without the dashes of
        /// BitConverter.
        /// </summary>
        public static string GetMD5Hash(string textToHash)
        {
            if (string.IsNullOrEmpty(textToHash)) return string.Empty;

            var md5Hasher = new MD5CryptoServiceProvider();
            var textBytes = System.Text.Encoding.Default.GetBytes(textToHash);

            return BitConverter.ToString(md5Hasher.ComputeHash(textBytes)).Replace("-", "");
        }

        /// <summary>
        /// Loads gateway user and hashed password into the fields used by
        /// ResetKreditLimitBoniGateway and checks the login only when both are non-empty; otherwise
        /// it returns false.
        /// </summary>
        private bool CheckuserLoginGateway()
        {
            var angemeldet = false;
            _gatewayUser = pluginInfo.run.tool.getPluginValue("gwuser", "");
            _gatewayPassword = pluginInfo.run.tool.getMD5Hash(pluginInfo.run.tool.getPluginValue("gwpwd", ""));

            if (!string.IsNullOrEmpty(_gatewayUser) && !string.IsNullOrEmpty(_gatewayPassword))
            {
                var gateway = new gatewayUser();
                angemeldet = gateway.checkLogin(_gatewayUser, _gatewayPassword);
            }

            return angemeldet;
        }

        /// <summary>
        /// Marks a transaction as handled without a payment: sets the code, the match time and the
        /// user, and optionally an SKR and export text. Callers pass code 1 for normal rows, 2 for
        /// the already-paid group, 3 for blacklisted rows and 4 for credit payouts. Because
        /// dAbgleich is set, GetImportedEntrys no longer loads the row.
        /// </summary>
        public bool UmsatzNichtVerbuchen(BankTransaction umsatz, int nNichtverbuchen = 1, string cskr = null,
                                         string bezeichnung = null)
        {
            #region InsetskrData

            // A blacklist entry replaces any SKR and label passed in.
            if (umsatz.blacklist != null)
            {
                cskr = umsatz.blacklist.cSKR;
                bezeichnung = umsatz.blacklist.bezeichnung;
            }

            #endregion

            // Single quotes are doubled because both values are put directly into the SQL text.
            var additionalCExportText = bezeichnung == null ? "" : ", cExportText = '" + bezeichnung.Replace("'", "''") + "' ";
            var additionalCskr = cskr == null ? "" : ", cSKR = '" + cskr.Replace("'", "''") + "'";

            var nichtVerbuchenSql =
                $@"
                use eazybusiness;

                update
                    dbo.vopZAUmsatz
                set
                    nNichtverbuchen = {nNichtverbuchen},
                    dAbgleich = current_timestamp,
                    kUser = {_kUser}
                    {additionalCskr}
                    {additionalCExportText}
                where
                    kUmsatz = {umsatz.kUmsatz}";
            return pluginInfo.run.tool.insertSQL(nichtVerbuchenSql, false, false);
        }

        /// <summary>
        /// Both the transaction list and the order list must have entries before a search;
        /// otherwise the user sees both counts, 0 for a null list.
        /// </summary>
        private bool DatenVorhanden()
        {
            var anzUmsatz = 0;
            var anzGefunden = 0;
            var erfolg = true;
            if (Umsatzliste == null || Umsatzliste.Count == 0)
            {
                erfolg = false;
            }
            else
            {
                anzUmsatz = Umsatzliste.Count;
            }

            if (Compare.bestellung == null || Compare.bestellung.Count == 0)
            {
                erfolg = false;
            }
            else
            {
                anzGefunden = Compare.bestellung.Count;
            }

            if (!erfolg)
            {
                MessageBox.Show("Bitte Daten abrufen\n" + anzUmsatz.ToString() + " Umsätze\n" + anzGefunden.ToString() + " Bestellungen\n");
            }

            return erfolg;
        }

        /// <summary>
        /// Ends a search run: closes the splash, makes a round trip to the list's UI thread, shows
        /// the performance log and enables the buttons that btnSuche_Click disabled.
        /// </summary>
        private void ThreadEnd()
        {
            CloseBestellSplash();

            lvALF.Invoke(new MethodInvoker(() => { }));

            Performancelog.showLog();

            btnLog.Invoke(new MethodInvoker(() => btnLog.Enabled = true));
            btnUmsatz.Invoke(new MethodInvoker(() => btnUmsatz.Enabled = true));
            btnSetup.Invoke(new MethodInvoker(() => btnSetup.Enabled = true));
            btnVerbuchen.Invoke(new MethodInvoker(() => btnVerbuchen.Enabled = true));
            btnSuche.Invoke(new MethodInvoker(() => btnSuche.Enabled = true));
        }

        /// <summary>
        /// Opens the dialog for exactly one selected row: the VOP dialog for VOP payments,
        /// otherwise the incoming or outgoing detail dialog, each given the row's lvIndex. The row
        /// is highlighted again afterwards to show any changes made there.
        /// </summary>
        private void DetailOeffnen()
        {
            if (lvALF.SelectedItems.Count > 1)
            {
                MessageBox.Show("Bitte nur einen Datensatz auswählen");
            }
            else
            {
                try
                {
                    if (lvALF.SelectedItems.Count == 1)
                    {
                        var selectedUmsatz = (BankTransaction)lvALF.SelectedItems[0].Tag;

                        if (selectedUmsatz.VOPZahlung)
                        {
                            var VOPZahlung = new VOPZahlung(selectedUmsatz.lvIndex);
                            VOPZahlung.ShowDialog();
                        }
                        else
                        {
                            if (selectedUmsatz.UmsatzRichtung == BankTransaction.Richtung.Eingang)
                            {
                                var Detail = new alfDetail(selectedUmsatz.lvIndex);
                                Detail.ShowDialog();
                            }
                            else
                            {
                                var DetailAusgang = new alfDetailAusgang(selectedUmsatz.lvIndex);
                                DetailAusgang.ShowDialog();
                            }
                        }

                        HighlightUmsatz(lvALF.SelectedItems[0]);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        #endregion

        #region Controlfunktionen

        private void detailsToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            DetailOeffnen();
        }

        /// <summary>
        /// Empties the list and both transaction lists and drops the order lists, so a new import
        /// starts without old pairings.
        /// </summary>
        private void ResetData()
        {
            lvALF.Items.Clear();
            Umsatzliste = new List<BankTransaction>();
            UmsatzlisteBackup = new List<BankTransaction>();
            Compare.bestellung = null;
            Compare.bestellungBack = null;
        }

        /// <summary>
        /// Rebuilds Umsatzliste from the backup and lists one row per transaction sorted by date.
        /// The cells are filled in column order: date, name, amount, assigned-open (empty),
        /// purpose, status (empty), definite, number of candidates; SetStatus and HighlightUmsatz
        /// write into those indexes.
        /// </summary>
        public void FillUmsaetze()
        {
            // Without the matching permission the list stays empty and shows the hint text.
            if (!pluginInfo.run.rechtUmsatzMatching)
            {
                lvALF.EmptyText = "Sie haben keine Berechtigung Umsätze zu sehen. ( Zahlung bearbeiten )";
                return;
            }
            Cursor.Current = Cursors.WaitCursor;

            //Realobjekt mit daten füllen
            Umsatzliste = new List<BankTransaction>();
            UmsatzlisteBackup.AsReadOnly();
            // The copy keeps the backup's order, so each lvIndex still matches the position in
            // Umsatzliste.
            foreach (var umsatz in UmsatzlisteBackup)
            {
                Umsatzliste.Add(umsatz);
            }

            lvALF.Items.Clear();
            var listViewItemList = new List<BetterListViewItem>();

            var sortedUmsaetze = Umsatzliste.OrderBy(umsaetze => DateTime.Parse(umsaetze.datum));

            foreach (var umsatz in sortedUmsaetze)
            {
                var zugeordnet = "Nein";
                var lvItem = new BetterListViewItem(DateTime.Parse(umsatz.datum).ToShortDateString());
                lvItem.SubItems.Add(umsatz.Name);
                lvItem.SubItems.Add(umsatz.Betrag);
                lvItem.SubItems.Add("");
                lvItem.SubItems.Add(umsatz.Vzweck);
                lvItem.SubItems.Add("");

                if (umsatz.highestMatch.matchtype >= punkte.values.eindeutig)
                {
                    zugeordnet = "Ja";
                }

                lvItem.SubItems.Add(zugeordnet);
                lvItem.SubItems.Add(umsatz.morematches.Count);
                lvItem.SubItems.Add("");
                lvItem.Tag = umsatz;
                listViewItemList.Add(lvItem);
            }

            lvALF.Items.AddRange(listViewItemList.ToArray());
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Runs the matching for every row without a group on the calling thread. VOP payments are
        /// skipped, blacklisted rows go to group 4 with their blacklist SKR, and already booked
        /// rows go to group 0 or 1. Every other row has its pairings reset and is passed to
        /// CompareItems.
        /// </summary>
        private void LoopUmsatz()
        {
            try
            {
                ResetDefiniteMatches();

                foreach (var selectedItem in lvALF.Items)
                {
                    // Grouped rows were already decided and are not matched again; once StopAktion
                    // is set, the remaining rows are skipped.
                    if (selectedItem.Group != null || StopAktion)
                    {
                        continue;
                    }

                    var umsatz = (BankTransaction)selectedItem.Tag;

                    if (umsatz.VOPZahlung)
                        continue;

                    if (!blacklist.checkBlackliste.istInBlackliste(umsatz))
                    {
                        if (!Umsatzliste[umsatz.lvIndex].verbucht)
                        {
                            // Old pairings are dropped before matching, so a second search does
                            // not add duplicates.
                            Umsatzliste[umsatz.lvIndex].positivBuchung = new List<buchungsDaten>();
                            Umsatzliste[umsatz.lvIndex].negativBuchung = new List<buchungsDaten>();
                            CompareItems(Umsatzliste, umsatz.lvIndex, selectedItem);
                        }
                        else
                        {
                            try
                            {
                                // Group 0 is "nicht verbucht", group 1 "verbucht".
                                if (Umsatzliste[umsatz.lvIndex].nichtVerbuchen)
                                {
                                    // Nicht Verbuchen
                                    selectedItem.Group = lvALF.Groups[0];
                                }
                                else
                                {
                                    // Verbuchen
                                    selectedItem.Group = lvALF.Groups[1];
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    else
                    {
                        try
                        {
                            selectedItem.Group = lvALF.Groups[4];
                            Umsatzliste[umsatz.lvIndex].blackListEntry = true;
                            Umsatzliste[umsatz.lvIndex].blacklist = blacklist.checkBlackliste.blackListSKR(umsatz);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                // Closes the splash opened by btnSuche_Click and re-enables its buttons.
                ThreadEnd();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reloads the orders and, on request, the transaction rows; while matches are active in
        /// the performance log, the rows are listed even if the connection failed, otherwise only
        /// after it succeeded.
        /// </summary>
        public void ReloadData(bool mitUmsaetze = false)
        {
            if (Performancelog.AktiveMatches())
            {
                if (ConnectJtl())
                {
                    FillViewJtl();
                    DisconnectJtl();
                }

                if (mitUmsaetze)
                    FillUmsaetze();
            }
            else
            {
                if (ConnectJtl())
                {
                    FillViewJtl();
                    DisconnectJtl();
                    if (mitUmsaetze)
                        FillUmsaetze();
                }
            }
        }

        /// <summary>
        /// Each selected row overwrites the visibility, so the last selected row decides whether
        /// the item for the already-paid group (2) is shown; with nothing selected it keeps its
        /// state.
        /// </summary>
        private void alfContext_Opening(object sender, CancelEventArgs e)
        {
            foreach (var selected in lvALF.SelectedItems)
            {
                if (selected.Group == lvALF.Groups[2])
                {
                    ausGruppeLöschenToolStripMenuItem.Visible = true;
                }
                else
                {
                    ausGruppeLöschenToolStripMenuItem.Visible = false;
                }
            }
        }

        /// <summary>
        /// Needs both Umsatzliste and Compare.bestellung set; btnSuche_Click calls it only after
        /// DatenVorhanden has confirmed that.
        /// </summary>
        public void SetLog()
        {
            Performancelog.startLog();
            // Variablen für den Log
            Performancelog.logData.umsaetze = Umsatzliste.Count;
            Performancelog.logData.Bestellungen = Compare.bestellung.Count;
        }

        /// <summary>
        /// Marks each selected ungrouped, already-paid or blacklisted row as not to be booked and
        /// moves it to group 0. The code written is 1 for ungrouped rows, 2 for group 2 and 3 for
        /// group 4.
        /// </summary>
        private void NichtVerbuchen(string skrString = null, string bezeichnung = null)
        {
            foreach (var selectedItem in lvALF.SelectedItems)
            {
                if (selectedItem.Group == null || (selectedItem.Group == lvALF.Groups[2] || selectedItem.Group == lvALF.Groups[4]))
                {
                    var tableData = 1;

                    if (skrString == null)
                    {
                        //Normaler Datensatz
                        var skrliste = settings.felder.SachKontenRahmenListe?.Find(x => x.nType == -1);
                        // Without a given SKR the entry with nType -1 is used; once found, the
                        // value stays in skrString for the remaining selected rows.
                        if (skrliste != null)
                        {
                            skrString = skrliste.SKR;
                        }
                    }

                    if (selectedItem.Group == lvALF.Groups[2])
                    {
                        //Gutschriften Daten
                        tableData = 2;
                    }

                    if (selectedItem.Group == lvALF.Groups[4])
                    {
                        //Blacklist Daten
                        tableData = 3;
                    }

                    var nachfrage = true;

                    var umsatz = (BankTransaction)selectedItem.Tag;
                    var umsatzData = Umsatzliste[umsatz.lvIndex];

                    // An ungrouped row that is flagged for booking needs a confirmation; "No"
                    // skips it.
                    if (umsatzData.verbucheUmsatz && selectedItem.Group == null && DialogResult.No ==
                        MessageBox.Show("Achtung Umsatz ist zugeordnet", "wirklich Löschen?", MessageBoxButtons.YesNo))
                    {
                        nachfrage = false;
                    }

                    if (nachfrage && UmsatzNichtVerbuchen(umsatzData, tableData, skrString, bezeichnung))
                    {
                        // Setting verbucht keeps the row out of later bookings and searches in
                        // this session.
                        umsatzData.verbucht = true;
                        selectedItem.BackColor = Color.Empty;
                        try
                        {
                            selectedItem.Group = lvALF.Groups[0];
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }

        private void löschenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NichtVerbuchen();
        }

        /// <summary>
        /// Changing settings discards all pairings: if any transaction is flagged for booking the
        /// user must confirm, then settings, orders and transactions are reloaded.
        /// </summary>
        private void btnSetup_Click(object sender, EventArgs e)
        {
            try
            {
                // A null Umsatzliste throws here, and the catch then goes on without asking.
                if (Umsatzliste.Find(x => x.verbucheUmsatz) != null)
                {
                    if (DialogResult.No ==
                        MessageBox.Show(@"Sie müssen die Umsätze neu Importieren, Möchten Sie fortfahren?", @"Achtung",
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk))
                    {
                        return;
                    }
                }
            }
            catch (Exception)
            {
            }

            var Einstellungen = new settings.einstellungen();
            Einstellungen.ShowDialog();
            InitSettings();
            GetImportedEntrys();
        }

        /// <summary>
        /// Reads the unmatched transactions of the mandant from vopZAUmsatz into UmsatzlisteBackup
        /// and then loads orders and rows through ReloadData. Worker runs read only types 3 and 4,
        /// and with the outgoing setting at 0 only positive amounts are read. With no rows found
        /// ReloadData is not called, so the list and orders stay empty after ResetData.
        /// </summary>
        public void GetImportedEntrys(bool worker = false)
        {
            ResetData();
            var workerWhere = "";
            if (worker)
            {
                workerWhere = "and nType IN (3,4)";
            }

            var ausgangsWhere = "";

            if (settings.felder.ausgang == 0)
            {
                ausgangsWhere = "and fWert > 0 ";
            }

            // Offene Zuordnungen holen
            var getImportedQuery = @"
                use eazybusiness;

                select
                    *
                from
                    eazybusiness.dbo.vopZAUmsatz
                where
                    kMandant = " + pluginInfo.run.kMandant + $@"
                    and dAbgleich is null
                    {workerWhere}
                    {ausgangsWhere}";

            var vopZaUmsatzTab = pluginInfo.run.tool.getSQLResults(getImportedQuery);
            // Columns are read by position: 0 key, 2 identity, 5 date, 6 first name, 7 last name,
            // 8 purpose, 9 and 10 account data, 11 amount, 12 type; the local nType hides the
            // static field of the same name.
            var identityDatabase = 2;
            var datum = 5;
            var vorname = 6;
            var nachname = 7;
            var verwendungszweck = 8;
            var iban = 9;
            var bic = 10;
            var Betrag = 11;
            var nType = 12;     // Typ des Umsatzes

            //Meldungen
            if (vopZaUmsatzTab.Rows.Count > 0)
            {
                UmsatzlisteBackup = new List<BankTransaction>();
                var lvId = 0;

                //Liste mit offenen Umsatz Einträgen
                foreach (DataRow row in vopZaUmsatzTab.Rows)
                {
                    //Umsatz
                    var tempData = new BankTransaction
                    {
                        double_betrag = double.Parse(row[Betrag].ToString()),
                        UmsatzRichtung = double.Parse(row[Betrag].ToString()) > 0
                                             ? BankTransaction.Richtung.Eingang
                                             : BankTransaction.Richtung.Ausgang,
                        kUmsatz = row[0].ToString(),

                        KTONUMMER = row[iban].ToString(),
                        BLZ = row[bic].ToString(),
                        nType = row[nType].ToString(),
                        identityDB = row[identityDatabase].ToString(),
                        identityDate = row[identityDatabase].ToString(),

                        kontoName = "",
                        negativ_PositivBetrag = double.Parse(row[Betrag].ToString().Replace("-", "")),
                        Betrag = double.Parse(row[Betrag].ToString()).ToString("0.00").Replace(",", "."),
                        Betrag_unparsed = row[Betrag].ToString(),
                        datum = row[datum].ToString(),
                        BuchungsDatum = DateTime.Parse(row[datum].ToString()),
                        identity = row[identityDatabase].ToString(),
                        Vzweck = row[verwendungszweck].ToString(),
                        Vorname = row[vorname].ToString(),
                        Nachname = row[nachname].ToString(),
                        Name = row[vorname] + " " + row[nachname],
                        lvIndex = lvId,
                        umsatzArt = (row[iban].ToString() == "" && row[bic].ToString() == ""
                                         ? BankTransaction.art.intern
                                         : BankTransaction.art.@extern)
                    };
                    try
                    {
                        // The paypal flag needs "@", "Payment" and "Completed" in the purpose and
                        // a run of 17 letters or digits.
                        if (tempData.Vzweck.Contains("@") && tempData.Vzweck.Contains("Payment") &&
                            tempData.Vzweck.Contains("Completed") &&
                            new Regex("[a-zA-Z0-9]{17}").Matches(tempData.Vzweck).Count > 0)
                            tempData.paypal = true;
                    }
                    catch (Exception)
                    {
                    }

                    //Prüfe auf VOP
                    if (tempData.Vorname.ToUpper().Contains("V.O.P"))
                    {
                        // A payer first name containing V.O.P makes a VOP payment only together
                        // with one of three fixed account numbers.
                        if (tempData.KTONUMMER == ("DE39570501200000222000") ||
                            tempData.KTONUMMER == ("DE16570501200000222414") ||
                            tempData.KTONUMMER == ("DE03577615910145010001"))
                        {
                            tempData.VOPZahlung = true;
                            //Verwendungszweck VOP-Steuerdatei
                            //Parameter aus VOP-Verwendungszweck holen
                            try
                            {
                                // The first or second word of the purpose with 19 characters is
                                // stored, the second one winning; with only one word, reading the
                                // second throws and the first word's value stays.
                                var SVZW = tempData.Vzweck.Split(' ');
                                if (SVZW[0].Length == 19)
                                {
                                    tempData.VOPSteuerDateiSVZW = SVZW[0];
                                }

                                if (SVZW[1].Length == 19)
                                {
                                    tempData.VOPSteuerDateiSVZW = SVZW[1];
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }

                    tempData = csvImport.removeSingleQuotes(tempData);
                    // identity is set again from identityDate after the quote cleanup, so
                    // VerbucheUmsaetze uses it as the transaction name.
                    tempData.identity = tempData.identityDate;
                    UmsatzlisteBackup.Add(tempData);
                    lvId++;
                }

                ReloadData(true);
            }
        }

        private void btnUmsatz_Click(object sender, EventArgs e)
        {

            // Importing needs the account matching permission.
            if (!pluginInfo.run.rechtUmsatzAbruf)
            {
                MessageBox.Show("Sie haben keine Berechtigung ( Konten abgleichen )", "Fehlende Berechtigung",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                // Import type 1 opens the import dialog, type 0 clears the data and opens the CSV
                // import; any other value imports nothing, and the rows are reloaded in every
                // case.
                if (settings.felder.importArt == 1)
                {
                    var importFinAPI = new import.finAPIImport(false);
                    importFinAPI.ShowDialog();
                }
            }
            catch (Exception e1)
            {
                MessageBox.Show("Bankdaten Aktualisieren");
            }


            // already did when importFinAPI was / could have been called as the import, too.
            if (settings.felder.importArt == 0)
            {
                ResetData();
                var csvimport = new csvImport();
                csvimport.ShowDialog();
            }



            GetImportedEntrys();
        }

        private void btnLog_Click(object sender, EventArgs e)
        {
            if (pluginInfo.run.rechtUmsatzMatching)
            {
                var ALFlog = new ALFlog(_kMandant);
                ALFlog.ShowDialog();
            }
            else
            {
                MessageBox.Show("Keine Berechtigung");
            }
        }

        /// <summary>
        /// Starts a search: disables the buttons, clears StopAktion, shows the splash, starts the
        /// performance log and runs LoopUmsatz on the UI thread; ThreadEnd at the end of LoopUmsatz
        /// enables the buttons again.
        /// </summary>
        private void btnSuche_Click(object sender, EventArgs e)
        {
            if (DatenVorhanden())
            {
                btnSuche.Enabled = false;
                btnLog.Enabled = false;
                btnUmsatz.Enabled = false;
                btnSetup.Enabled = false;
                btnVerbuchen.Enabled = false;
                StopAktion = false;
                _splashText = "Suche übereinstimmung";
                var splashThread = new Thread(ShowBestellSplash);

                splashThread.Start();
                SetLog();
                LoopUmsatz();
            }
        }

        private void btnVerbuchen_Click(object sender, EventArgs e)
        {
            //Umsätze werden verbucht
            WriteBackPayments();
        }

        /// <summary>
        /// Books every row without a group or in group 2 or 3 whose transaction is flagged for
        /// booking, not yet booked and not blacklisted. The gateway login is checked once before
        /// the loop. Booked rows move to group 1 (incoming), 5 (credit payout) or 6 (other
        /// outgoing); errors of single rows are swallowed, and the loop goes on.
        /// </summary>
        public void WriteBackPayments()
        {
            try
            {
                var Login = CheckuserLoginGateway();

                if (!_asWorker)
                {
                    SetBestellsplash("Zahlungen werden verbucht");
                }


                foreach (var selectedItem in lvALF.Items)
                {
                    var umsatzRow = (BankTransaction)selectedItem.Tag;
                    var umsatz = Umsatzliste[umsatzRow.lvIndex];

                    if (selectedItem.Group == null || selectedItem.Group == lvALF.Groups[3] ||
                        selectedItem.Group == lvALF.Groups[2])
                    {
                        try
                        {
                            //Umsatz wird zugeordnet und verbucht
                            if (umsatz.verbucheUmsatz && !umsatz.verbucht && !umsatz.blackListEntry)
                            {
                                // For a credit payout VerbucheUmsaetze returns the result of
                                // marking it not booked, so verbucht can be true without a payment
                                // row.
                                umsatz.verbucht = VerbucheUmsaetze(umsatz);

                                if (umsatz.verbucht)
                                {
                                    foreach (var bestellung in umsatz.positivBuchung)
                                    {
                                        // Credit limits are reset only after a commit, and only for
                                        // the orders booked. Gateway errors cannot undo the booking.
                                        if (bestellung.zugeordnet)
                                            ResetKreditLimitBoniGateway(bestellung.bestellung, umsatz, Login);
                                    }
                                }

                                if (!_asWorker)
                                {
                                    var auszahlung = umsatz.negativBuchung.Find(x => x.bGutschriftAuszahlung);
                                    if (umsatz.verbucht && umsatz.UmsatzRichtung == BankTransaction.Richtung.Eingang)
                                    {
                                        try
                                        {
                                            selectedItem.Group = lvALF.Groups[1];
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }

                                    if (umsatz.verbucht && umsatz.UmsatzRichtung == BankTransaction.Richtung.Ausgang &&
                                        auszahlung != null)
                                    {
                                        try
                                        {
                                            selectedItem.Group = lvALF.Groups[5];
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                    else if (umsatz.verbucht && umsatz.UmsatzRichtung == BankTransaction.Richtung.Ausgang)
                                    {
                                        try
                                        {
                                            selectedItem.Group = lvALF.Groups[6];
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            if (!_asWorker)
            {
                CloseBestellSplash();
            }
        }

        /// <summary>
        /// Moves selected rows from the already-paid group 2 to group 3, "Bereit zum verbuchen".
        /// </summary>
        private void ausGruppeLöschenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (var selected in lvALF.SelectedItems)
            {
                if (selected.Group == lvALF.Groups[2])
                {
                    try
                    {
                        selected.Group = lvALF.Groups[3];
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Closing the form runs FlushDatatoEmpty through the FormClosing handler.
        /// </summary>
        private void debitconnect_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Lists the distinct account IBAN and id pairs that have saved balances linked to a
        /// transaction; this form is hidden while the export dialog is open.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            var readsql =
                $@"
                use eazybusiness;

                select distinct
                    nKontoIban,
                    dbo.vopZASalden.nKontoID
                from
                    dbo.vopZASalden
                    left outer join dbo.vopZAUmsatz
                        on dbo.vopZAUmsatz.kUmsatz = dbo.vopZASalden.kUmsatz
                where
                    dbo.vopZASAlden.kUmsatz > 0
                    and dbo.vopZASalden.kMandant = {pluginInfo.run.kMandant}";
            var exportsaldo = pluginInfo.run.tool.getSQLResults(readsql);
            if (exportsaldo.Rows.Count > 0)
            {
                Hide();
                var exportliste = new exportForm(exportsaldo);
                exportliste.ShowDialog();
                Show();
            }
            else
            {
                MessageBox.Show(@"Es sind derzeit keine Salden gespeichert, bitte starten Sie einen Umsatzabruf über ALF-Banco");
            }
        }

        /// <summary>
        /// Asks for an SKR and label and, if saved, marks the selected rows as not to be booked
        /// with those values.
        /// </summary>
        private void umsatzNichtInWawiVerbuchenSKRToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (lvALF.SelectedItems.Count > 0)
            {
                var skrform = new skrForm();
                skrform.ShowDialog();
                if (skrform.save)
                {
                    NichtVerbuchen(skrform.SKR, skrform.bezeichnung);
                }
            }
        }
        #region "Designercode"

        /// <summary>
        /// Disposes the designer components before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The order in which groups are added fixes the indexes used in code: 0 not booked, 1
        /// booked, 2 already paid, 3 ready to book, 4 excluded, 5 credit paid out, 6 outgoing
        /// booked. Columns are 0 date, 1 name, 2 amount, 3 assigned open, 4 purpose, 5 status, 6
        /// definite, 7 similar.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ALFmain));
            betterListViewColumnHeader1 = new BetterListViewColumnHeader();
            betterListViewColumnHeader2 = new BetterListViewColumnHeader();
            betterListViewColumnHeader3 = new BetterListViewColumnHeader();
            betterListViewColumnHeader4 = new BetterListViewColumnHeader();
            betterListViewColumnHeader5 = new BetterListViewColumnHeader();
            betterListViewColumnHeader6 = new BetterListViewColumnHeader();
            betterListViewColumnHeader15 = new BetterListViewColumnHeader();
            alfContext = new ContextMenuStrip(components);
            detailsToolStripMenuItem1 = new ToolStripMenuItem();
            löschenToolStripMenuItem = new ToolStripMenuItem();
            umsatzNichtInWawiVerbuchenSKRToolStripMenuItem = new ToolStripMenuItem();
            ausGruppeLöschenToolStripMenuItem = new ToolStripMenuItem();
            betterListViewGroup5 = new BetterListViewGroup();
            betterListViewGroup6 = new BetterListViewGroup();
            jtlContext = new ContextMenuStrip(components);
            artikelAnzeigenToolStripMenuItem = new ToolStripMenuItem();
            kbestellungToolStripMenuItem = new ToolStripMenuItem();
            miniToolStrip = new MenuStrip();
            lvALF = new BetterListView();
            betterListViewColumnHeader7 = new BetterListViewColumnHeader();
            betterListViewGroup1 = new BetterListViewGroup();
            betterListViewGroup2 = new BetterListViewGroup();
            betterListViewGroup3 = new BetterListViewGroup();
            betterListViewGroup4 = new BetterListViewGroup();
            betterListViewGroup7 = new BetterListViewGroup();
            tableLayoutPanel1 = new TableLayoutPanel();
            tableLayoutPanel2 = new TableLayoutPanel();
            btnSetup = new Button();
            btnLog = new Button();
            btnVerbuchen = new Button();
            btnSuche = new Button();
            btnUmsatz = new Button();
            btnExport = new Button();
            debitconnect = new Button();
            panel1 = new Panel();
            subtxt = new Label();
            headlineText = new Label();
            pictureBox1 = new PictureBox();
            alfContext.SuspendLayout();
            jtlContext.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)lvALF).BeginInit();
            tableLayoutPanel1.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            // 
            // betterListViewColumnHeader1
            // 
            betterListViewColumnHeader1.Name = "betterListViewColumnHeader1";
            betterListViewColumnHeader1.Text = "Datum";
            betterListViewColumnHeader1.Width = 100;
            // 
            // betterListViewColumnHeader2
            // 
            betterListViewColumnHeader2.Name = "betterListViewColumnHeader2";
            betterListViewColumnHeader2.Text = "Name";
            betterListViewColumnHeader2.Width = 125;
            // 
            // betterListViewColumnHeader3
            // 
            betterListViewColumnHeader3.Name = "betterListViewColumnHeader3";
            betterListViewColumnHeader3.Text = "Betrag Umsatz";
            betterListViewColumnHeader3.Width = 100;
            // 
            // betterListViewColumnHeader4
            // 
            betterListViewColumnHeader4.Name = "betterListViewColumnHeader4";
            betterListViewColumnHeader4.Text = "Verwendungszweck";
            betterListViewColumnHeader4.Width = 400;
            // 
            // betterListViewColumnHeader5
            // 
            betterListViewColumnHeader5.Name = "betterListViewColumnHeader5";
            betterListViewColumnHeader5.Text = "Status";
            betterListViewColumnHeader5.Width = 70;
            // 
            // betterListViewColumnHeader6
            // 
            betterListViewColumnHeader6.Name = "betterListViewColumnHeader6";
            betterListViewColumnHeader6.Text = "Eindeutig";
            betterListViewColumnHeader6.Width = 70;
            // 
            // betterListViewColumnHeader15
            // 
            betterListViewColumnHeader15.Name = "betterListViewColumnHeader15";
            betterListViewColumnHeader15.Text = "Ähnliche";
            betterListViewColumnHeader15.Width = 70;
            // 
            // alfContext
            // 
            alfContext.Items.AddRange(new ToolStripItem[] { detailsToolStripMenuItem1, löschenToolStripMenuItem, umsatzNichtInWawiVerbuchenSKRToolStripMenuItem, ausGruppeLöschenToolStripMenuItem });
            alfContext.Name = "alfContext";
            alfContext.Size = new Size(285, 92);
            alfContext.Opening += alfContext_Opening;
            // 
            // detailsToolStripMenuItem1
            // 
            detailsToolStripMenuItem1.Name = "detailsToolStripMenuItem1";
            detailsToolStripMenuItem1.Size = new Size(284, 22);
            detailsToolStripMenuItem1.Text = "Details";
            detailsToolStripMenuItem1.Click += detailsToolStripMenuItem1_Click;
            // 
            // löschenToolStripMenuItem
            // 
            löschenToolStripMenuItem.Name = "löschenToolStripMenuItem";
            löschenToolStripMenuItem.Size = new Size(284, 22);
            löschenToolStripMenuItem.Text = "Umsatz nicht in Wawi Verbuchen";
            löschenToolStripMenuItem.Click += löschenToolStripMenuItem_Click;
            // 
            // umsatzNichtInWawiVerbuchenSKRToolStripMenuItem
            // 
            umsatzNichtInWawiVerbuchenSKRToolStripMenuItem.Name = "umsatzNichtInWawiVerbuchenSKRToolStripMenuItem";
            umsatzNichtInWawiVerbuchenSKRToolStripMenuItem.Size = new Size(284, 22);
            umsatzNichtInWawiVerbuchenSKRToolStripMenuItem.Text = "Umsatz nicht in Wawi Verbuchen ( SKR )";
            umsatzNichtInWawiVerbuchenSKRToolStripMenuItem.Click += umsatzNichtInWawiVerbuchenSKRToolStripMenuItem_Click;
            // 
            // ausGruppeLöschenToolStripMenuItem
            // 
            ausGruppeLöschenToolStripMenuItem.Name = "ausGruppeLöschenToolStripMenuItem";
            ausGruppeLöschenToolStripMenuItem.Size = new Size(284, 22);
            ausGruppeLöschenToolStripMenuItem.Text = "Umsatz aus Gruppe Löschen";
            ausGruppeLöschenToolStripMenuItem.Visible = false;
            ausGruppeLöschenToolStripMenuItem.Click += ausGruppeLöschenToolStripMenuItem_Click;
            // 
            // betterListViewGroup5
            // 
            betterListViewGroup5.Font = new Font("Segoe UI", 11F);
            betterListViewGroup5.Header = "Umsatz nicht verbucht";
            betterListViewGroup5.Name = "betterListViewGroup5";
            // 
            // betterListViewGroup6
            // 
            betterListViewGroup6.Font = new Font("Segoe UI", 11F);
            betterListViewGroup6.Header = "Umsatz verbucht";
            betterListViewGroup6.Name = "betterListViewGroup6";
            // 
            // jtlContext
            // 
            jtlContext.Items.AddRange(new ToolStripItem[] { artikelAnzeigenToolStripMenuItem, kbestellungToolStripMenuItem });
            jtlContext.Name = "contextMenuStrip1";
            jtlContext.Size = new Size(159, 48);
            // 
            // artikelAnzeigenToolStripMenuItem
            // 
            artikelAnzeigenToolStripMenuItem.Name = "artikelAnzeigenToolStripMenuItem";
            artikelAnzeigenToolStripMenuItem.Size = new Size(158, 22);
            artikelAnzeigenToolStripMenuItem.Text = "Artikel anzeigen";
            // 
            // kbestellungToolStripMenuItem
            // 
            kbestellungToolStripMenuItem.Name = "kbestellungToolStripMenuItem";
            kbestellungToolStripMenuItem.Size = new Size(158, 22);
            kbestellungToolStripMenuItem.Text = "kbestellung";
            // 
            // miniToolStrip
            // 
            miniToolStrip.AutoSize = false;
            miniToolStrip.Dock = DockStyle.None;
            miniToolStrip.Location = new Point(0, 0);
            miniToolStrip.Name = "miniToolStrip";
            miniToolStrip.Size = new Size(1396, 24);
            miniToolStrip.TabIndex = 9;
            // 
            // lvALF
            // 
            lvALF.Columns.Add(betterListViewColumnHeader1);
            lvALF.Columns.Add(betterListViewColumnHeader2);
            lvALF.Columns.Add(betterListViewColumnHeader3);
            lvALF.Columns.Add(betterListViewColumnHeader7);
            lvALF.Columns.Add(betterListViewColumnHeader4);
            lvALF.Columns.Add(betterListViewColumnHeader5);
            lvALF.Columns.Add(betterListViewColumnHeader6);
            lvALF.Columns.Add(betterListViewColumnHeader15);
            lvALF.ContextMenuStrip = alfContext;
            lvALF.Dock = DockStyle.Fill;
            lvALF.GridLines = BetterListViewGridLines.Grid;
            lvALF.Groups.Add(betterListViewGroup5);
            lvALF.Groups.Add(betterListViewGroup6);
            lvALF.Groups.Add(betterListViewGroup1);
            lvALF.Groups.Add(betterListViewGroup2);
            lvALF.Groups.Add(betterListViewGroup3);
            lvALF.Groups.Add(betterListViewGroup4);
            lvALF.Groups.Add(betterListViewGroup7);
            lvALF.Location = new Point(3, 58);
            lvALF.Name = "lvALF";
            lvALF.ShowDefaultGroupHeader = false;
            lvALF.ShowGroups = true;
            lvALF.Size = new Size(1077, 561);
            lvALF.TabIndex = 2;
            // 
            // betterListViewColumnHeader7
            // 
            betterListViewColumnHeader7.Name = "betterListViewColumnHeader7";
            betterListViewColumnHeader7.Text = "Zugeordnet Offen";
            betterListViewColumnHeader7.Width = 100;
            // 
            // betterListViewGroup1
            // 
            betterListViewGroup1.Font = new Font("Segoe UI", 11F);
            betterListViewGroup1.Header = "Bereits in JTL Wawi Bezahlt";
            betterListViewGroup1.Name = "betterListViewGroup1";
            // 
            // betterListViewGroup2
            // 
            betterListViewGroup2.Font = new Font("Segoe UI", 11F);
            betterListViewGroup2.Header = "Bereit zum verbuchen";
            betterListViewGroup2.Name = "betterListViewGroup2";
            // 
            // betterListViewGroup3
            // 
            betterListViewGroup3.Font = new Font("Segoe UI", 11F);
            betterListViewGroup3.Header = "Ausgeschlossene Umsätze";
            betterListViewGroup3.IsExpanded = false;
            betterListViewGroup3.Name = "betterListViewGroup3";
            // 
            // betterListViewGroup4
            // 
            betterListViewGroup4.Font = new Font("Segoe UI", 11F);
            betterListViewGroup4.Header = "Gutschrift ausbezahlt";
            betterListViewGroup4.Name = "betterListViewGroup4";
            // 
            // betterListViewGroup7
            // 
            betterListViewGroup7.Font = new Font("Segoe UI", 11F);
            betterListViewGroup7.Header = "Zahlungsausgang verbucht";
            betterListViewGroup7.Name = "betterListViewGroup7";
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(lvALF, 0, 1);
            tableLayoutPanel1.Controls.Add(tableLayoutPanel2, 0, 0);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(0, 62);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 55F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Size = new Size(1083, 622);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.ColumnCount = 9;
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 131F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 116F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
            tableLayoutPanel2.Controls.Add(btnSetup, 4, 0);
            tableLayoutPanel2.Controls.Add(btnLog, 3, 0);
            tableLayoutPanel2.Controls.Add(btnVerbuchen, 2, 0);
            tableLayoutPanel2.Controls.Add(btnSuche, 1, 0);
            tableLayoutPanel2.Controls.Add(btnUmsatz, 0, 0);
            tableLayoutPanel2.Controls.Add(btnExport, 5, 0);
            tableLayoutPanel2.Controls.Add(debitconnect, 6, 0);
            tableLayoutPanel2.Dock = DockStyle.Fill;
            tableLayoutPanel2.Location = new Point(3, 3);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 1;
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel2.Size = new Size(1077, 49);
            tableLayoutPanel2.TabIndex = 10;
            // 
            // btnSetup
            // 
            btnSetup.BackColor = Color.White;
            btnSetup.Cursor = Cursors.Hand;
            btnSetup.Dock = DockStyle.Fill;
            btnSetup.FlatAppearance.MouseDownBackColor = Color.White;
            btnSetup.FlatAppearance.MouseOverBackColor = Color.White;
            btnSetup.FlatStyle = FlatStyle.Flat;
            btnSetup.Image = (Image)resources.GetObject("btnSetup.Image");
            btnSetup.Location = new Point(483, 3);
            btnSetup.Name = "btnSetup";
            btnSetup.Size = new Size(114, 43);
            btnSetup.TabIndex = 4;
            btnSetup.Text = "Einstellungen";
            btnSetup.TextAlign = ContentAlignment.MiddleRight;
            btnSetup.UseVisualStyleBackColor = false;
            btnSetup.Click += btnSetup_Click;
            // 
            // btnLog
            // 
            btnLog.BackColor = Color.White;
            btnLog.Cursor = Cursors.Hand;
            btnLog.Dock = DockStyle.Fill;
            btnLog.FlatAppearance.MouseDownBackColor = Color.White;
            btnLog.FlatAppearance.MouseOverBackColor = Color.White;
            btnLog.FlatStyle = FlatStyle.Flat;
            btnLog.Image = (Image)resources.GetObject("btnLog.Image");
            btnLog.Location = new Point(363, 3);
            btnLog.Name = "btnLog";
            btnLog.Size = new Size(114, 43);
            btnLog.TabIndex = 3;
            btnLog.Text = "     Protokoll";
            btnLog.UseVisualStyleBackColor = false;
            btnLog.Click += btnLog_Click;
            // 
            // btnVerbuchen
            // 
            btnVerbuchen.BackColor = Color.White;
            btnVerbuchen.Cursor = Cursors.Hand;
            btnVerbuchen.Dock = DockStyle.Fill;
            btnVerbuchen.FlatAppearance.MouseDownBackColor = Color.White;
            btnVerbuchen.FlatAppearance.MouseOverBackColor = Color.White;
            btnVerbuchen.FlatStyle = FlatStyle.Flat;
            btnVerbuchen.Image = (Image)resources.GetObject("btnVerbuchen.Image");
            btnVerbuchen.Location = new Point(243, 3);
            btnVerbuchen.Name = "btnVerbuchen";
            btnVerbuchen.Size = new Size(114, 43);
            btnVerbuchen.TabIndex = 2;
            btnVerbuchen.Text = "       Verbuchen";
            btnVerbuchen.UseVisualStyleBackColor = false;
            btnVerbuchen.Click += btnVerbuchen_Click;
            // 
            // btnSuche
            // 
            btnSuche.BackColor = Color.White;
            btnSuche.Cursor = Cursors.Hand;
            btnSuche.Dock = DockStyle.Fill;
            btnSuche.FlatAppearance.MouseDownBackColor = Color.White;
            btnSuche.FlatAppearance.MouseOverBackColor = Color.White;
            btnSuche.FlatStyle = FlatStyle.Flat;
            btnSuche.Image = (Image)resources.GetObject("btnSuche.Image");
            btnSuche.Location = new Point(123, 3);
            btnSuche.Name = "btnSuche";
            btnSuche.Size = new Size(114, 43);
            btnSuche.TabIndex = 1;
            btnSuche.Text = "      Suchen";
            btnSuche.UseVisualStyleBackColor = false;
            btnSuche.Click += btnSuche_Click;
            // 
            // btnUmsatz
            // 
            btnUmsatz.BackColor = Color.White;
            btnUmsatz.Cursor = Cursors.Hand;
            btnUmsatz.Dock = DockStyle.Fill;
            btnUmsatz.FlatAppearance.MouseDownBackColor = Color.White;
            btnUmsatz.FlatAppearance.MouseOverBackColor = Color.White;
            btnUmsatz.FlatStyle = FlatStyle.Flat;
            btnUmsatz.Image = (Image)resources.GetObject("btnUmsatz.Image");
            btnUmsatz.ImageAlign = ContentAlignment.MiddleLeft;
            btnUmsatz.Location = new Point(3, 3);
            btnUmsatz.Name = "btnUmsatz";
            btnUmsatz.Size = new Size(114, 43);
            btnUmsatz.TabIndex = 0;
            btnUmsatz.Text = "           Umsätze";
            btnUmsatz.UseVisualStyleBackColor = false;
            btnUmsatz.Click += btnUmsatz_Click;
            // 
            // btnExport
            // 
            btnExport.BackColor = Color.White;
            btnExport.Cursor = Cursors.Hand;
            btnExport.Dock = DockStyle.Fill;
            btnExport.FlatAppearance.MouseDownBackColor = Color.White;
            btnExport.FlatAppearance.MouseOverBackColor = Color.White;
            btnExport.FlatStyle = FlatStyle.Flat;
            btnExport.Image = Properties.Resources.export;
            btnExport.ImageAlign = ContentAlignment.MiddleLeft;
            btnExport.Location = new Point(603, 3);
            btnExport.Name = "btnExport";
            btnExport.Size = new Size(124, 43);
            btnExport.TabIndex = 7;
            btnExport.Text = "        Export";
            btnExport.UseVisualStyleBackColor = false;
            btnExport.Click += btnExport_Click;
            // 
            // debitconnect
            // 
            debitconnect.BackColor = Color.White;
            debitconnect.Cursor = Cursors.Hand;
            debitconnect.Dock = DockStyle.Fill;
            debitconnect.FlatAppearance.MouseDownBackColor = Color.White;
            debitconnect.FlatAppearance.MouseOverBackColor = Color.White;
            debitconnect.FlatStyle = FlatStyle.Flat;
            debitconnect.Image = (Image)resources.GetObject("debitconnect.Image");
            debitconnect.Location = new Point(733, 3);
            debitconnect.Name = "debitconnect";
            debitconnect.Size = new Size(125, 43);
            debitconnect.TabIndex = 5;
            debitconnect.Text = "        Mahnwesen";
            debitconnect.UseVisualStyleBackColor = false;
            debitconnect.Click += debitconnect_Click;
            // 
            // panel1
            // 
            panel1.BackColor = Color.White;
            panel1.BorderStyle = BorderStyle.FixedSingle;
            panel1.Controls.Add(subtxt);
            panel1.Controls.Add(headlineText);
            panel1.Controls.Add(pictureBox1);
            panel1.Dock = DockStyle.Top;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(1083, 62);
            panel1.TabIndex = 6;
            // 
            // subtxt
            // 
            subtxt.AutoSize = true;
            subtxt.Location = new Point(60, 27);
            subtxt.Name = "subtxt";
            subtxt.Size = new Size(231, 13);
            subtxt.TabIndex = 4;
            subtxt.Text = "Umsätze importieren und Zahlungen verbuchen";
            // 
            // headlineText
            // 
            headlineText.AutoSize = true;
            headlineText.Font = new Font("Microsoft Sans Serif", 11F, FontStyle.Bold, GraphicsUnit.Point, 0);
            headlineText.ForeColor = Color.Maroon;
            headlineText.Location = new Point(59, 7);
            headlineText.Name = "headlineText";
            headlineText.Size = new Size(138, 18);
            headlineText.TabIndex = 3;
            headlineText.Text = "Zahlungsabgleich";
            // 
            // pictureBox1
            // 
            pictureBox1.Image = (Image)resources.GetObject("pictureBox1.Image");
            pictureBox1.Location = new Point(8, 6);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(47, 35);
            pictureBox1.TabIndex = 2;
            pictureBox1.TabStop = false;
            // 
            // ALFmain
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1083, 684);
            Controls.Add(tableLayoutPanel1);
            Controls.Add(panel1);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MainMenuStrip = miniToolStrip;
            MinimizeBox = false;
            Name = "ALFmain";
            Text = "Automatische Zahlungsverbuchung";
            Load += ALFmain_Load;
            alfContext.ResumeLayout(false);
            jtlContext.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)lvALF).EndInit();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel2.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// One definite pairing of a search run: the transaction's lvIndex, the order key and the
        /// score that later pairings for the same order or transaction must beat.
        /// </summary>
        private class DefiniteTransactionOrderMatch
        {
            public highestMatch HighestMatch;
            public int OrderId;
            public int UmsatzIndex;
        }
        #endregion
    }
}
