/*
 * Runs a batch of credit checks, one per order key in the static kBestellung list, and shows each
 * outcome as a row in the list view. Load picks the identifier to send with business requests,
 * sizes the progress bar from gesamtBoni and starts doboni on a worker thread. doboni calls
 * getBoni once per order. getBoni reads the order, its billing and delivery addresses, the
 * customer and any earlier vopBoniLog row, then calls either the business gateway (action "Firma")
 * or the consumer gateway. Each result goes to insertListView (row plus new log row),
 * insertListViewNachB (row plus updated log row) or insertErrorView (row only), all marshalled to
 * the UI thread with Invoke. The static members action, kBestellung and gesamtBoni must be set
 * before the form loads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.Sql;
using DebitConnectCore;
using System.Runtime.Serialization.Formatters.Binary;
using TELVORIX._Bonitätsprüfung;

namespace TELVORIX
{
    public partial class velvenex_boniform : Form
    {
        /// <summary>
        /// b2c is stored before InitializeComponent so it is already set when Load reads it. It
        /// only matters when more than one identifier exists: then the identifier dialog is skipped
        /// and kennziffer is left unset.
        /// </summary>
        public velvenex_boniform(bool _b2c = false)
        {
            b2c = _b2c;
            InitializeComponent();
        }

        /// <summary>
        /// Holds the most recent hit-selection dialog built in getBoni; a new one is created for
        /// each business request that returns more than one hit.
        /// </summary>
        public velvenex_business_selectform auswahl;
        /// <summary>
        /// Static, so it keeps its value across forms and across rows. It holds either the id of
        /// the hit to request or "stop", and Load resets it to null at the start of each run.
        /// </summary>
        public static string request { get; set; }
        /// <summary>
        /// Used as the progress bar maximum. Each order steps the bar by one, so it has to match
        /// the number of entries in kBestellung for the bar to end full.
        /// </summary>
        public static int gesamtBoni { get; set; }
        public static int fertigBoni { get; set; }
        public bool b2c;
        /// <summary>
        /// Identifier whose id goes with business requests; stays null in reselling mode, where
        /// "-1" is sent instead.
        /// </summary>
        public gatewayAPI.kennziffer kennziffer;
        /// <summary>
        /// "Firma" sends every order in the batch through the business check; any other value,
        /// including null, sends them through the consumer check.
        /// </summary>
        public static string action { get; set; }
        /// <summary>
        /// Order keys to process, read in sequence by doboni on the worker thread.
        /// </summary>
        public static List<int> kBestellung { get; set; }
        /// <summary>
        /// Set when the login reports a single project with userprojectid "-1"; business requests
        /// then send "-1" in place of an identifier id.
        /// </summary>
        public bool reselling;
        private void velvenex_boniform_Load(object sender, EventArgs e)
        {
            // The branches are tested in order, so reselling wins even when identifiers exist.
            // With b2c set and two or more identifiers, none of the branches match and loading
            // goes on without choosing one.
            if (boniLoginForm.Projects.Length == 1 && boniLoginForm.Projects[0].userprojectid == "-1")
            {
                reselling = true;
                kennziffer = null;
            }
            else if (boniLoginForm.kennziffern != null && boniLoginForm.kennziffern.Length == 1)
            {
                kennziffer = boniLoginForm.kennziffern[0];
            }
            else if (!b2c && boniLoginForm.kennziffern != null && boniLoginForm.kennziffern.Length > 1)
            {
                // The dialog is modal, so the worker thread is not started until the user has
                // chosen or cancelled.
                kennziffern kfz = new kennziffern();
                kfz.ShowDialog();
                if (kfz.doBoni == true)
                {
                    kennziffer = kfz.kennziffer;
                }
                else
                {
                    // Close inside Load does not stop execution, so return keeps the code below
                    // from starting the worker thread.
                    this.Close();
                    return;
                }
            }
            else if (boniLoginForm.kennziffern == null || boniLoginForm.kennziffern.Length == 0)
            {
                // Reached only when no identifiers exist and no earlier branch matched; the return
                // keeps the worker thread from starting.
                MessageBox.Show("Bitte hinterlegen Sie ihre Kennziffern im BoniGateway");
                this.Close();
                return;
            }

            // Clears a hit id or "stop" left over from an earlier run, because request is static.
            request = null;
            // With Step 1 the bar fills after gesamtBoni steps, for example 4 orders and
            // gesamtBoni 4 give a full bar after the fourth getBoni.
            progressBar1.Maximum = gesamtBoni;
            progressBar1.Step = 1;
            // The checks block on network and database calls, so they run off the UI thread; every
            // control access from doboni and getBoni goes through Invoke.
            System.Threading.Thread thr = new System.Threading.Thread(new System.Threading.ThreadStart(doboni));
            thr.Start();
        }
        /// <summary>
        /// countx is not read; each call advances the bar by exactly one Step.
        /// </summary>
        private void SetProgressBarValue(int countx)
        {
            if (progressBar1.InvokeRequired)
            {
                progressBar1.Invoke((MethodInvoker)(() =>
                {
                    progressBar1.PerformStep();
                }));
            }
            else
            {
                progressBar1.PerformStep();
            }
        }
        /// <summary>
        /// Opens a fresh connection for each statement and disposes it with the command. Values are
        /// passed as SqlParameters, never concatenated into the text.
        /// </summary>
        private static void executeSql(string sql, params System.Data.SqlClient.SqlParameter[] parameters)
        {
            using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(debitConnect.stringbuilder()))
            using (System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand(sql, conn))
            {
                command.CommandType = CommandType.Text;
                command.Parameters.AddRange(parameters);
                conn.Open();
                command.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Of all its arguments, only kBestellung, scorewert, scorebereich, bewertung,
        /// nachbehandlung, id, art, showhide and kKunde reach the table; the name, address and hint
        /// arguments are not stored. The callers here pass art 1 for consumer and 2 for business
        /// results, and showhide 0.
        /// </summary>
        private void writeErg(string query, int kBestellung, string cVorname, string cNachname, string plz, string ort, string gebdatum, string strasse, string scorewert, string scorebereich, string hinweis, string bewertung, string cBestellNr, string nachbehandlung, string id, int art, int showhide, int kKunde)
        {

            string query2 = "INSERT INTO [eazybusiness].[dbo].[vopBoniLog] ";
            query2 = query2 + " ([kMandant] ";
            query2 = query2 + "  ,[kFirma] ";
            query2 = query2 + "  ,[kBestellung] ";
            query2 = query2 + " ,[cScorebereich] ";
            query2 = query2 + "  ,[cScorewert] ";
            query2 = query2 + "  ,[cArt] ";
            query2 = query2 + "  ,[cBewertung] ";
            query2 = query2 + "  ,[cNachbehandlung] ";
            query2 = query2 + "   ,[cNachbehandlungID],[cHide],[kKunde]) ";
            query2 = query2 + "  VALUES ";

            query2 = query2 + "          (@kMandant ";
            query2 = query2 + "    ,@kFirma ";
            query2 = query2 + "    ,@kBestellung ";
            query2 = query2 + "    ,@cScorebereich ";
            query2 = query2 + "    ,@cScorewert ";
            query2 = query2 + "    ,@cArt ";
            query2 = query2 + "    ,@cBewertung ";
            query2 = query2 + "    ,@cNachbehandlung ";
            query2 = query2 + "    ,@cNachbehandlungID,@cHide,@kKunde) ";
            // Null strings are stored as empty text, while a null id is stored as a database NULL.
            executeSql(query2,
                new System.Data.SqlClient.SqlParameter("@kMandant", MainForm.MandId),
                new System.Data.SqlClient.SqlParameter("@kFirma", MainForm.KFirma),
                new System.Data.SqlClient.SqlParameter("@kBestellung", kBestellung),
                new System.Data.SqlClient.SqlParameter("@cScorebereich", scorebereich ?? ""),
                new System.Data.SqlClient.SqlParameter("@cScorewert", scorewert ?? ""),
                new System.Data.SqlClient.SqlParameter("@cArt", art),
                new System.Data.SqlClient.SqlParameter("@cBewertung", bewertung ?? ""),
                new System.Data.SqlClient.SqlParameter("@cNachbehandlung", nachbehandlung ?? ""),
                new System.Data.SqlClient.SqlParameter("@cNachbehandlungID", (object)id ?? DBNull.Value),
                new System.Data.SqlClient.SqlParameter("@cHide", showhide),
                new System.Data.SqlClient.SqlParameter("@kKunde", kKunde));
        }
        /// <summary>
        /// Only does its work when called off the UI thread, as getBoni does. Called on the UI
        /// thread it neither adds a row nor logs; it just steps the progress bar.
        /// </summary>
        private void insertListView(string query, int kBestellung, string cVorname, string cNachname, string plz, string ort, string gebdatum, string strasse, string scorewert, string scorebereich, string hinweis, string bewertung, string cBestellNr, string nachbehandlung, string id, int art, int showhide, int kKunde)
        {
            if (listView1.InvokeRequired)
            {
                // Invoke is synchronous, so the worker waits until the row is shown and the log
                // row is written before moving on to the next record.
                listView1.Invoke((MethodInvoker)(() =>
                {
                    // Sub-items follow the designer's column order: order number, last name, first
                    // name, score value, score range, hint.
                    ListViewItem item = new ListViewItem(cBestellNr);
                    item.SubItems.Add(cNachname);
                    item.SubItems.Add(cVorname);
                    item.SubItems.Add(scorewert);
                    item.SubItems.Add(scorebereich);

                    // A pending follow-up gets a fixed hint and no colour. Otherwise "KI" is
                    // checked last, so it overrides a green or red colour set just before it.
                    if (nachbehandlung == "Ja")
                    {
                        item.SubItems.Add("Nachbehandlung/Recherche");
                    }
                    else
                    {
                        item.SubItems.Add(hinweis);
                        if (bewertung == ":green")
                        {
                            item.BackColor = Color.GreenYellow;
                        }
                        if (bewertung == ":red")
                        {
                            item.BackColor = Color.LightSalmon;
                        }
                        if (scorebereich == "KI")
                        {
                            item.BackColor = Color.LightYellow;
                        }
                    }
                    listView1.Items.Add(item);
                    // Written after the row is added, inside the same UI-thread call. A stored
                    // cNachbehandlung of "Ja" makes getBoni return this order again next run.
                    writeErg(query, kBestellung, cVorname, cNachname, plz, ort, gebdatum, strasse, scorewert, scorebereich, hinweis, bewertung, cBestellNr, nachbehandlung, id, art,showhide, kKunde);

                }));
            }
            else
            {
                progressBar1.PerformStep();
            }
        }
        /// <summary>
        /// Used for follow-up results. Instead of inserting, it updates the existing log row for
        /// this order in the current kMandant and kFirma.
        /// </summary>
        private void insertListViewNachB(string query, int kBestellung, string cVorname, string cNachname, string plz, string ort, string gebdatum, string strasse, string scorewert, string scorebereich, string hinweis, string bewertung, string cBestellNr, string nachbehandlung, string id, int art, int showhide)
        {
            if (listView1.InvokeRequired)
            {
                listView1.Invoke((MethodInvoker)(() =>
                {
                    ListViewItem item = new ListViewItem(cBestellNr);
                    item.SubItems.Add(cNachname);
                    item.SubItems.Add(cVorname);
                    item.SubItems.Add(scorewert);
                    item.SubItems.Add(scorebereich);

                    if (nachbehandlung == "Ja")
                    {
                        item.SubItems.Add("Nachbehandlung/Recherche");
                    }
                    else
                    {
                        item.SubItems.Add(hinweis);
                        if (bewertung == ":green")
                        {
                            item.BackColor = Color.GreenYellow;
                        }
                        if (bewertung == ":red")
                        {
                            item.BackColor = Color.LightSalmon;
                        }
                        if (scorebereich == "KI")
                        {
                            item.BackColor = Color.LightYellow;
                        }
                    }
                    listView1.Items.Add(item);
                    // Setting cNachbehandlung to 'Nein' finishes the order: getBoni's NOT IN
                    // filter then excludes it from later runs.
                    executeSql("use eazybusiness ; update dbo.vopBoniLog set cNachbehandlung = 'Nein' , cScorewert = @cScorewert , cScorebereich = @cScorebereich , cBewertung = @cBewertung where kMandant = @kMandant AND kFirma = @kFirma AND kBestellung = @kBestellung",
                        new System.Data.SqlClient.SqlParameter("@cScorewert", scorewert ?? ""),
                        new System.Data.SqlClient.SqlParameter("@cScorebereich", scorebereich ?? ""),
                        new System.Data.SqlClient.SqlParameter("@cBewertung", bewertung ?? ""),
                        new System.Data.SqlClient.SqlParameter("@kMandant", MainForm.MandId),
                        new System.Data.SqlClient.SqlParameter("@kFirma", MainForm.KFirma),
                        new System.Data.SqlClient.SqlParameter("@kBestellung", kBestellung));

                }));
            }
            else
            {
                progressBar1.PerformStep();
            }
        }
        /// <summary>
        /// Shows a failure or a pending state without touching the database, so the order stays
        /// eligible and is queried again next run. The art text fills the hint column.
        /// </summary>
        private void insertErrorView(string query, int kBestellung, string cVorname, string cNachname, string plz, string ort, string gebdatum, string strasse, string scorewert, string scorebereich, string hinweis, string bewertung, string cBestellNr, string nachbehandlung, string id, string art)
        {
            if (listView1.InvokeRequired)
            {
                listView1.Invoke((MethodInvoker)(() =>
                {
                    ListViewItem item = new ListViewItem(cBestellNr);
                    item.SubItems.Add(cNachname);
                    item.SubItems.Add(cVorname);
                    item.SubItems.Add(scorewert);
                    item.SubItems.Add(scorebereich);
                    item.SubItems.Add(art);
                    listView1.Items.Add(item);

                }));
            }
            else
            {
                progressBar1.PerformStep();
            }
        }


        /// <summary>
        /// Runs on the worker thread. Each order is handled fully, including any modal dialog
        /// getBoni opens, before the bar steps and the next order starts.
        /// </summary>
        private void doboni()
        {

            int a = 0;
            foreach (int item in kBestellung)
            {
                getBoni(item);
                SetProgressBarValue(a);
                a++;
            }
            // Only reached once every order has been processed; an exception escaping getBoni ends
            // the thread before this point.
            insertStatus("Aktueller Vorgang : Alle Anfragen abgeschlossen.");
            // The close button starts disabled in the designer and is only enabled here, after the
            // last order.
            schliessen.Invoke((MethodInvoker)(() =>
            {
                schliessen.Enabled = true;
            }));
        }

        private void progressBar1_Click(object sender, EventArgs e)
        {

        }

        private void schliessen_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Updates the label only when called off the UI thread; from the UI thread the text is
        /// left as it was.
        /// </summary>
        private void insertStatus(string vText)
        {
            if (vorgang.InvokeRequired)
            {
                vorgang.Invoke((MethodInvoker)(() =>
                {
                    vorgang.Text = vText;
                }));
            }
        }

        /// <summary>
        /// Handles one order: it reads its rows, picks the business or consumer path, calls the
        /// gateway and routes each outcome to one of the list-view helpers.
        /// </summary>
        private void getBoni(int kBestellung)
        {
            System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(debitConnect.stringbuilder());
            System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand();

            // Points the batch at the configured client database, while the log table is addressed
            // by its full three-part name.
            string parameter = "use " + debitConnect.mandDB + " ";
            // A missing birthday is replaced by '00.00.0000', so the consumer request always gets
            // a non-null birthday string.
            parameter += "     SELECT    rechnungsadresse.cAnrede, CASE WHEN tkunde.cGeburtstag IS NULL THEN '00.00.0000'  ELSE tkunde.cGeburtstag END as cGeburtstag ,tbestellung.tKunde_kKunde, tbestellung.kBestellung, tbestellung.cBestellNr, tbestellung.dErstellt, tbestellung.kFirma, vBestellungEckDaten.fWert, tkunde.kKunde, ";
            parameter += "           rechnungsadresse.cFirma, rechnungsadresse.cAnrede, rechnungsadresse.cVorname, rechnungsadresse.cName, rechnungsadresse.cStrasse, rechnungsadresse.cPLZ, rechnungsadresse.cOrt, '', 'N' as cSperre, (select cISO3 from tland where cISO = rechnungsadresse.cISO) As cISO3, eazybusiness.dbo.vopBoniLog.cNachbehandlung,eazybusiness.dbo.vopBoniLog.cNachbehandlungID,eazybusiness.dbo.vopBoniLog.cArt,rechnungsadresse.cTel  ";
            // vFlag is 'TRUE' when billing and delivery names match but street, postcode and city
            // differ, for example the same person shipping to another address. With no delivery
            // address the comparison sees NULL and the CASE gives 'FALSE'.
            parameter += "   , lieferadresse.cStrasse as lStrasse, lieferadresse.cPLZ as lPLZ, lieferadresse.cOrt as lOrt,(select cISO3 from tland where cISO = lieferadresse.cISO) As lLand, CASE WHEN (rechnungsadresse.cVorname + rechnungsadresse.cName) = (lieferadresse.cVorname+lieferadresse.cName) AND (rechnungsadresse.cStrasse+rechnungsadresse.cPLZ+rechnungsadresse.cOrt != lieferadresse.cStrasse+lieferadresse.cPLZ+lieferadresse.cOrt)THEN 'TRUE' ELSE 'FALSE' END as vFlag ";
            parameter += "       FROM         tbestellung INNER JOIN  ";
            parameter += "                vBestellungEckDaten ON tbestellung.kBestellung = vBestellungEckDaten.kBestellung LEFT JOIN  ";
            // nTyp 1 picks the billing address and nTyp 0 the delivery address, each left-joined
            // so an order without one still returns a row.
            parameter += "                               Verkauf.tAuftragAdresse as rechnungsadresse on rechnungsadresse.nTyp = 1 and tbestellung.kBestellung = rechnungsadresse.kAuftrag LEFT JOIN  ";
            parameter += "                               Verkauf.tAuftragAdresse as lieferadresse on tbestellung.kBestellung = lieferadresse.kAuftrag and lieferadresse.nTyp = 0  INNER JOIN   ";
            parameter += "                tkunde ON tbestellung.tKunde_kKunde = tkunde.kKunde LEFT OUTER JOIN  ";
            parameter += "                                eazybusiness.dbo.vopBoniLog ON  eazybusiness.dbo.vopBoniLog.kBestellung =  tbestellung.kBestellung  ";
            // An order with a log row marked 'Nein' for this kFirma and kMandant returns nothing
            // and is skipped. An order with no log row, or one still marked 'Ja', is returned, and
            // its cNachbehandlung, cNachbehandlungID and cArt choose the branch below.
            parameter = parameter + " WHERE     tbestellung.kBestellung = " + kBestellung.ToString() + "  AND tbestellung.kBestellung NOT IN (SELECT eazybusiness.dbo.vopBoniLog.kBestellung FROM eazybusiness.dbo.vopBoniLOG WHERE eazybusiness.dbo.vopBoniLog.kBestellung = " + kBestellung.ToString() + "  AND  eazybusiness.dbo.vopBoniLog.kFirma = " + MainForm.KFirma + " AND eazybusiness.dbo.vopBoniLog.kMandant = " + MainForm.MandId.ToString() + " AND eazybusiness.dbo.vopBoniLog.cNachbehandlung = 'Nein' )";
            command.CommandText = parameter;
            command.CommandType = CommandType.Text;
            command.Connection = conn;
            conn.Open();
            System.Data.SqlClient.SqlDataReader reader = command.ExecuteReader();

            // Ordinals are looked up once before reading; GetOrdinal returns the first column with
            // the name asked for.
            var OrdiArt = reader.GetOrdinal("cArt");
            var OrdiGeb = reader.GetOrdinal("cGeburtstag");
            var OrdiAnrede = reader.GetOrdinal("cAnrede");
            var OrdiBestell = reader.GetOrdinal("cBestellNr");
            var OrdiWert = reader.GetOrdinal("fWert");
            var OrdiCreate = reader.GetOrdinal("dErstellt");
            var OrdiKFirma = reader.GetOrdinal("cFirma");
            var OrdiKVorname = reader.GetOrdinal("cVorname");
            var OrdiKNachname = reader.GetOrdinal("cName");
            var OrdiKStrasse = reader.GetOrdinal("cStrasse");
            var OrdiLand = reader.GetOrdinal("cISO3");
            var OrdiKPlz = reader.GetOrdinal("cPLZ");
            var OrdiKOrt = reader.GetOrdinal("cOrt");
            var OrdiSperre = reader.GetOrdinal("cISO3");
            var OrdiLieferName = reader.GetOrdinal("cSperre");
            var OrdiNachb = reader.GetOrdinal("cNachbehandlung");
            var OrdiID = reader.GetOrdinal("cNachbehandlungID");
            var OrdiTel = reader.GetOrdinal("cTel");
            var OrdiKunde = reader.GetOrdinal("kKunde");

            var OrdiVFlag = reader.GetOrdinal("vFlag");
            var OrdiLStrasse = reader.GetOrdinal("lStrasse");
            var OrdiLLand = reader.GetOrdinal("lLand");
            var OrdiLPlz = reader.GetOrdinal("lPLZ");
            var OrdiLOrt = reader.GetOrdinal("lOrt");


            // Declared outside the row loop, so a score, range, result or follow-up id set for one
            // row is still present when a later row reaches an error path.
            string Resultat = "";
            string Score = "";
            string Bereich = "";
            string ID = "";
            int nBH = 0;
            string queryName = "";
            while (reader.Read())
            {
                // Business path: a row already marked for follow-up with cArt "2" asks again with
                // its stored id; every other row starts a new search.
                if (action == "Firma")
                {
                    if (reader[OrdiNachb].ToString() == "Ja" && reader[OrdiArt].ToString() == "2")
                    {
                        try
                        {
                            gatewayAPI.VOPservice boniService = new gatewayAPI.VOPservice();
                            string b2cuser = MainForm.GwUser;
                            string b2cpasswd = MainForm.GwPasswd;
                            string schufaid = reader[OrdiID].ToString();
                            // The stored follow-up id and the configured threshold go to the
                            // business score call. The Error value "wait", "CsafeOffline" or any
                            // other text picks one of the error rows below.
                            gatewayAPI.csafeScore schufaResponse = boniService.businessScore(b2cuser, b2cpasswd, schufaid, debitConnect.csafe_boniValue.ToString(), "ja");
                            if (schufaResponse.Error == null)
                            {
                                // Success closes the follow-up through insertListViewNachB, which
                                // sets the log row to 'Nein'.
                                insertListViewNachB(queryName, kBestellung, reader[OrdiKVorname].ToString(), reader[OrdiKNachname].ToString(), reader[OrdiKPlz].ToString(), reader[OrdiKOrt].ToString(), "", reader[OrdiKStrasse].ToString(), schufaResponse.scorewert, schufaResponse.scorebereich, "Ergebnis Firmenauskunft", schufaResponse.bewertung, reader[OrdiBestell].ToString(), "Nein", nBH.ToString(), 2, 0);
                            }
                            else if (schufaResponse.Error == "wait")
                            {

                                insertErrorView(queryName, kBestellung, reader[OrdiKVorname].ToString(), reader[OrdiKNachname].ToString(), reader[OrdiKPlz].ToString(), reader[OrdiKOrt].ToString(), "", reader[OrdiKStrasse].ToString(), "", "", "Recherche Firmenauskunft", ID, reader[OrdiBestell].ToString(), "Nein", nBH.ToString(), "Recherche noch nicht erfolgt");
                            }
                            else if (schufaResponse.Error == "CsafeOffline")
                            {
                                insertErrorView(queryName, kBestellung, reader[OrdiKVorname].ToString(), reader[OrdiKNachname].ToString(), reader[OrdiKPlz].ToString(), reader[OrdiKOrt].ToString(), "", reader[OrdiKStrasse].ToString(), "", "", "Schnittstelle nicht verfügbar", ID, reader[OrdiBestell].ToString(), "Nein", nBH.ToString(), "Schnittstelle nicht verfügbar");
                            }
                            else
                            {
                                insertErrorView(queryName, kBestellung, reader[OrdiKVorname].ToString(), reader[OrdiKNachname].ToString(), reader[OrdiKPlz].ToString(), reader[OrdiKOrt].ToString(), "", reader[OrdiKStrasse].ToString(), "", "", "Fehler Firmenauskunft", ID, reader[OrdiBestell].ToString(), "Nein", nBH.ToString(), "Unbekannter Fehler");
                            }

                        }
                        catch (Exception)
                        {

                            // Any exception, for example from the web call, becomes an error row;
                            // the log is left unchanged.
                            insertErrorView(queryName, kBestellung, reader[OrdiKVorname].ToString(), reader[OrdiKNachname].ToString(), reader[OrdiKPlz].ToString(), reader[OrdiKOrt].ToString(), "", reader[OrdiKStrasse].ToString(), Score, Bereich, "Fehler Firmenauskunft", ID, reader[OrdiBestell].ToString(), "Nein", nBH.ToString(), "Unbekannter Fehler");
                        }
                    }
                    else
                    {
                        // New business request: the status line shows company and contact names
                        // while the hit list is fetched.
                        insertStatus("Aktueller Vorgang : Firmenauskunft : " + reader[OrdiKFirma]?.ToString() + " " + reader[OrdiKVorname]?.ToString() + " " + reader[OrdiKNachname]?.ToString() + "....");

                        queryName = "SCHUFA B2B";
                        gatewayAPI.VOPservice boniService = new gatewayAPI.VOPservice();
                        string kennziffer1;
                        if (reselling == true)
                        {
                            kennziffer1 = "-1";
                        }
                        else
                        {
                            kennziffer1 = kennziffer.id;
                        }
                        // Returns candidate companies matching the billing company name and
                        // address; the number of hits decides whether the user is asked to choose.
                        gatewayAPI.treffer[] multientity = boniService.getSCHUFAB2BTrefferliste(MainForm.GwUser, MainForm.GwPasswd, kennziffer1, reader[OrdiKFirma].ToString(), "", reader[OrdiKStrasse].ToString(), reader[OrdiKPlz].ToString(), reader[OrdiKOrt].ToString());

                        // Only element 0 is inspected for an error, so an error must arrive as a
                        // single-element array. An empty array has no element 0 and goes to the
                        // Length == 0 branch below.
                        if (multientity.Length == 0 || multientity[0].error == null)
                        {
                            if (multientity.Length > 1)
                            {
                                // Each hit's id is stored as the item Name and the hit itself as
                                // the Tag. The dialog is shown modally from the worker thread,
                                // which waits for it.
                                auswahl = new velvenex_business_selectform();
                                auswahl.listView1.Items.Clear();
                                auswahl.ifirma.Text = reader[OrdiKFirma]?.ToString() + " " + reader[OrdiKVorname]?.ToString() + " " + reader[OrdiKNachname]?.ToString();
                                auswahl.istrasse.Text = reader[OrdiKStrasse].ToString();
                                auswahl.iadresse.Text = reader[OrdiKPlz]?.ToString()+"/"+reader[OrdiKOrt]?.ToString();
                                for (int i = 0; i < multientity.Length; i++)
                                {
                                    ListViewItem lvi = new ListViewItem(multientity[i].name);
                                    lvi.SubItems.Add(multientity[i].strasse);
                                    lvi.SubItems.Add(multientity[i].plz);
                                    lvi.SubItems.Add(multientity[i].ort);
                                    lvi.SubItems.Add(multientity[i].trefferguete);
                                    lvi.Name = multientity[i].id;
                                    lvi.Tag = multientity[i];
                                    auswahl.listView1.Items.Add(lvi);
                                }
                                // request is not set in this branch. After the dialog closes,
                                // whatever value request holds at that point is compared against
                                // the hit ids below.
                                auswahl.ShowDialog();
                                
                            }
                            else if (multientity.Length == 1)
                            {
                                // A single hit is requested without asking.
                                request = multientity[0].id;
                            }
                            else if (multientity.Length == 0)
                            {
                                // Zero hits are treated like a declined search and give the "Keine
                                // Recherche gewünscht" row.
                                request = "stop";
                            }

                            if (request == "stop")
                            {
                                insertErrorView(queryName, kBestellung, reader[OrdiKVorname].ToString(), reader[OrdiKNachname].ToString(), reader[OrdiKPlz].ToString(), reader[OrdiKOrt].ToString(), "", reader[OrdiKStrasse].ToString(), Score, Bereich, "Firmenauskunft", ID, reader[OrdiBestell].ToString(), "Nein", nBH.ToString(),"Keine Recherche gewünscht");
                            }
                            else
                            {
                                try
                                {
                                    // Only the hit whose id equals request is fetched. If request
                                    // matches none, for example a null left by Load, no call is
                                    // made and no row is added for this order.
                                    foreach (gatewayAPI.treffer item in multientity)
                                    {
                                        if (request == item.id)
                                        {
                                            gatewayAPI.schufaArray userModels = boniService.getSCHUFAB2BVK(MainForm.GwUser, MainForm.GwPasswd, kennziffer1, "2", request, item.name, item.strasse, item.plz, item.ort, "X3");
                                            if (userModels.Error == null)
                                            {
                                                
                                                string Bewertung = "d";
                                                // A non-numeric follow-up id or score throws here
                                                // and lands in the catch below as "Unbekannter
                                                // Fehler".
                                                nBH = Convert.ToInt32(userModels.nachbehandlungID);
                                                // The comparison is strict. With a threshold of 300,
                                                // a score of 250 is ":green" and a score of 300 is
                                                // ":red".
                                                if (DebitConnectCore.userClass.csafe_boniValue > Convert.ToInt32(userModels.Scorewert))
                                                {
                                                    Bewertung = ":green";
                                                }
                                                else
                                                {
                                                    Bewertung = ":red";
                                                }

                                                // Logged as art 2 with cNachbehandlung "Nein", so a
                                                // successful business check is final and the order
                                                // is not queried again.
                                                insertListView(queryName, kBestellung, reader[OrdiKVorname].ToString(), reader[OrdiKNachname].ToString(), reader[OrdiKPlz].ToString(), reader[OrdiKOrt].ToString(), "", reader[OrdiKStrasse].ToString(), userModels.Scorewert, userModels.Scorebereich, "Ergebnis Firmenauskunft", Bewertung, reader[OrdiBestell].ToString(), "Nein", nBH.ToString(), 2, 0,Convert.ToInt32(reader[OrdiKunde].ToString()));

                                            }
                                            else
                                            {
                                                insertErrorView(queryName, kBestellung, reader[OrdiKVorname].ToString(), reader[OrdiKNachname].ToString(), reader[OrdiKPlz].ToString(), reader[OrdiKOrt].ToString(), "", reader[OrdiKStrasse].ToString(), "", "", "Fehler Firmenauskunft", ID, reader[OrdiBestell].ToString(), "Nein", nBH.ToString(), "Unbekannter Fehler");

                                            }
                                        }
                                    }


                                }
                                catch (Exception)
                                {

                                    insertErrorView(queryName, kBestellung, reader[OrdiKVorname].ToString(), reader[OrdiKNachname].ToString(), reader[OrdiKPlz].ToString(), reader[OrdiKOrt].ToString(), "", reader[OrdiKStrasse].ToString(), Score, Bereich, "Fehler Firmenauskunft", ID, reader[OrdiBestell].ToString(), "Nein", nBH.ToString(), "Unbekannter Fehler");
                                }

                            }
                        }
                    }
                }
                else
                {
                    // Consumer path: a row marked for follow-up with cArt "1" fetches the pending
                    // result by its stored id instead of sending a new request.
                    if (reader[OrdiNachb].ToString() == "Ja" && reader[OrdiArt].ToString() == "1")
                    {
                        insertStatus("Aktueller Vorgang : Nachbehandlung SCHUFA " + reader[OrdiKVorname]?.ToString() + " " + reader[OrdiKNachname]?.ToString() + "....");
                        gatewayAPI.VOPservice boniService = new gatewayAPI.VOPservice();
                        gatewayAPI.schufaArray userModels = new gatewayAPI.schufaArray();
                        try
                        {
                            userModels = boniService.getSCHUFAnachb(MainForm.GwUser, MainForm.GwPasswd, reader[OrdiID].ToString());
                            if (userModels.Error == null)
                            {
                                Resultat = "";
                                // Any ergebnis other than ":green", including null, counts as
                                // ":red".
                                switch (userModels.ergebnis)
                                {
                                    case (":green"):
                                        Resultat = ":green";
                                        break;
                                    case (":red"):
                                        Resultat = ":red";
                                        break;
                                    default:
                                        Resultat = ":red";
                                        break;
                                }
                                Score = userModels.Scorewert;
                                Bereich = userModels.Scorebereich;

                                // Closes the follow-up through insertListViewNachB. Score and
                                // Bereich keep these values for later rows' error paths.
                                insertListViewNachB(queryName, kBestellung, reader[OrdiKVorname].ToString(), reader[OrdiKNachname].ToString(), reader[OrdiKPlz].ToString(), reader[OrdiKOrt].ToString(), "", reader[OrdiKStrasse].ToString(), Score, Bereich, "Ergebnis SCHUFA", Resultat, reader[OrdiBestell].ToString(), "Nein", nBH.ToString(), 1, 0);

                            }

                            else if (userModels.Error == "wait")
                            {
                                insertErrorView(queryName, kBestellung, reader[OrdiKVorname].ToString(), reader[OrdiKNachname].ToString(), reader[OrdiKPlz].ToString(), reader[OrdiKOrt].ToString(), "", reader[OrdiKStrasse].ToString(), Score, Bereich, "Ergebnis SCHUFA", Resultat, reader[OrdiBestell].ToString(), userModels.nachbehandlung, nBH.ToString(), "Nachbehandlung noch nicht erfolgt");

                            }
                            else
                            {
                                insertErrorView(queryName, kBestellung, reader[OrdiKVorname].ToString(), reader[OrdiKNachname].ToString(), reader[OrdiKPlz].ToString(), reader[OrdiKOrt].ToString(), "", reader[OrdiKStrasse].ToString(), Score, Bereich, "Ergebnis SCHUFA", Resultat, reader[OrdiBestell].ToString(), userModels.nachbehandlung, nBH.ToString(), "Unbekannter Fehler");

                            }
                        }
                        catch (Exception ex)
                        {
                            try
                            {
                                // The text after the first '!' is shown, so "x!y" gives
                                // "Zertifikatsfehler y". A message without '!' has no splits[1],
                                // throws, and falls to "Unbekannter Fehler".
                                string[] splits = ex.Message.Split('!');
                                insertErrorView(queryName, kBestellung, reader[OrdiKVorname].ToString(), reader[OrdiKNachname].ToString(), reader[OrdiKPlz].ToString(), reader[OrdiKOrt].ToString(), "", reader[OrdiKStrasse].ToString(), Score, Bereich, "Ergebnis SCHUFA", Resultat, reader[OrdiBestell].ToString(), userModels.nachbehandlung, nBH.ToString(), "Zertifikatsfehler "+splits[1]);
                            }
                            catch (Exception)
                            {
                                insertErrorView(queryName, kBestellung, reader[OrdiKVorname].ToString(), reader[OrdiKNachname].ToString(), reader[OrdiKPlz].ToString(), reader[OrdiKOrt].ToString(), "", reader[OrdiKStrasse].ToString(), Score, Bereich, "Ergebnis SCHUFA", Resultat, reader[OrdiBestell].ToString(), userModels.nachbehandlung, nBH.ToString(), "Unbekannter Fehler");
                            }
                        }
                        // queryName is only used as a label and is passed into logging as the
                        // unused query argument. It is reset after each consumer request.
                        queryName = "SCHUFA ";
                        insertStatus("");
                    }
                    else
                    {
                        // Only the exact salutation "Herr" gives "1"; any other value, empty
                        // included, gives "2".
                        string typeOfPerson = reader[OrdiAnrede].ToString() == "Herr" ? "1" : "2";
                        insertStatus("Aktueller Vorgang : Anfrage SCHUFA " + reader[OrdiKVorname]?.ToString() + " " + reader[OrdiKNachname]?.ToString() + "....");
                        gatewayAPI.VOPservice boniService = new gatewayAPI.VOPservice();
                        gatewayAPI.schufaArray userModels = new gatewayAPI.schufaArray();
                        try
                        {

                            // The order value is sent with a dot as decimal separator, so "123,45"
                            // becomes "123.45". Billing address, delivery address, vFlag and both
                            // countries go in the same request.
                            userModels = boniService.getSCHUFAB2C(MainForm.GwUser, MainForm.GwPasswd, "0", "DebitConnect", reader[OrdiKVorname].ToString(), reader[OrdiKNachname].ToString(), typeOfPerson, reader[OrdiGeb].ToString(), reader[OrdiKStrasse].ToString(), reader[OrdiKPlz].ToString(), reader[OrdiKOrt].ToString(), "", "", "", reader[OrdiWert].ToString().Replace(',', '.'), reader[OrdiVFlag].ToString(), reader[OrdiLPlz].ToString(), reader[OrdiLStrasse].ToString(), reader[OrdiLOrt].ToString(), reader[OrdiLLand].ToString(), reader[OrdiLand].ToString(), "", "", "");
                            if (userModels.Error == null)
                            {
                                Resultat = "";
                                switch (userModels.ergebnis)
                                {
                                    case (":green"):
                                        Resultat = ":green";
                                        break;
                                    case (":red"):
                                        Resultat = ":red";
                                        break;
                                    default:
                                        Resultat = ":red";
                                        break;
                                }
                                Score = userModels.Scorewert;
                                Bereich = userModels.Scorebereich;
                                // nBH only changes when the returned id is positive, so a zero or
                                // null id keeps the value from an earlier row. Convert.ToInt32
                                // turns a null string into 0.
                                if (Convert.ToInt32(userModels.nachbehandlungID) > 0)
                                {
                                    nBH = Convert.ToInt32(userModels.nachbehandlungID);
                                }

                                // The gateway's nachbehandlung value is logged as it comes back.
                                // "Ja" stores the follow-up id, so next run this order takes the
                                // branch at the follow-up check above.
                                insertListView(queryName, kBestellung, reader[OrdiKVorname].ToString(), reader[OrdiKNachname].ToString(), reader[OrdiKPlz].ToString(), reader[OrdiKOrt].ToString(), "", reader[OrdiKStrasse].ToString(), Score, Bereich, "Ergebnis SCHUFA", Resultat, reader[OrdiBestell].ToString(), userModels.nachbehandlung, nBH.ToString(), 1, 0, Convert.ToInt32(reader[OrdiKunde].ToString()));

                            }
                            else
                            {
                                // The gateway's error text appears as the hint, and nothing is
                                // logged, so the order is asked again next run.
                                insertErrorView(queryName, kBestellung, reader[OrdiKVorname].ToString(), reader[OrdiKNachname].ToString(), reader[OrdiKPlz].ToString(), reader[OrdiKOrt].ToString(), "", reader[OrdiKStrasse].ToString(), Score, Bereich, "Ergebnis SCHUFA", Resultat, reader[OrdiBestell].ToString(), userModels.nachbehandlung, nBH.ToString(), userModels.Error);

                            }
                        }
                        catch (Exception ex)
                        {
                            try
                            {
                                // A message without '!' makes splits[1] throw; the empty catch
                                // below then swallows it, and this order gets no row at all.
                                string[] splits = ex.Message.Split('!');
                                insertErrorView(queryName
                                    , kBestellung
                                    , reader[OrdiKVorname].ToString()
                                    , reader[OrdiKNachname].ToString()
                                    , reader[OrdiKPlz].ToString()
                                    , reader[OrdiKOrt].ToString()
                                    , ""
                                    , reader[OrdiKStrasse].ToString()
                                    , Score
                                    , Bereich
                                    , "Ergebnis SCHUFA"
                                    , Resultat
                                    , reader[OrdiBestell].ToString()
                                    , userModels.nachbehandlung
                                    , nBH.ToString()
                                    , splits[1]);
                            }
                            catch (Exception)
                            {
                            }

                        }
                        queryName = "SCHUFA ";
                        insertStatus("");
                    }
                }
            }

            // The reader is closed before its connection, after every row for this order has been
            // handled.
            reader.Close();
            conn.Close();

        }


        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {

        }
    }
}
