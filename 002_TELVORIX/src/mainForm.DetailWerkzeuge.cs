/*
 * Loads data for the main form's detail, credit-check and statistics views on a background worker,
 * and handles the form's menu and button clicks. DoWork reads splashAction and runs one group of
 * loaders. Each detail loader calls a web service with the same arguments: a key built from
 * internID1 and internID2, then authCode, bsid and wegen. The answers are written into controls of
 * the dt panel or the boni form. detailError is the shared flag that DoWork and getBoni set to
 * report failure, and getWegen must fill wegen before the other detail loaders run. The click
 * handlers open modal dialogs, pass the selected rows' names (parsed as integers) to credit-check
 * and cost dialogs through static fields, and write orders whose flags depend on each row's
 * background colour.
 */
using TELVORIX.Classes;
using TELVORIX.Classes.Settings;
using TELVORIX.ws;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Timers;
using System.ComponentModel;
using DebitConnectCore;
using System.Reflection.Emit;
using HtmlAgilityPack;
using TELVORIX.Logik;

namespace TELVORIX
{
    public partial class mainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs on the background worker. splashAction picks one branch, and any other value runs
        /// no loader. Each branch clears detailError first, then logs and sets it on an exception.
        /// getVBDaten, getDetailVOP and getLea catch their own exceptions, so in the detail branch
        /// only a failure in getWegen or getSchuldner reaches this catch.
        /// </summary>
        private void m_oWorker_DoWork(object sender, DoWorkEventArgs e)
        {

            // In this branch the order matters: getWegen sets wegen, and every later service call
            // in the branch sends it.
            if (splashAction == "detail")
            {
                detailError = false;
                try
                {
                    getWegen();
                    getSchuldner();
                    getDetailVOP();
                    getLea();
                    getVBDaten();

                    detailError = false;
                }
                catch (Exception ex)
                {
                    // The log entry takes the mandant id, the user, an area label, the selected
                    // company, the fixed "0", the exception message (empty if null), the current
                    // time and the same trailing code the other two branches use.
                    Program.core.dbsettings.insertLogBuch(mainForm.mandID.ToString(), userClass.userID, "Detailansicht", mainForm.kFirma, "0", ex.Message == null ? "" : ex.Message, debitConnect.dtNow, "10");

                    detailError = true;
                }
            }
            if (splashAction == "boni")
            {
                // The flag is cleared before getBoni, because getBoni can set it to true itself
                // without throwing when the gateway reports an error.
                detailError = false;
                try
                {
                    getBoni();
                }
                catch (Exception ex)
                {
                    Program.core.dbsettings.insertLogBuch(mainForm.mandID.ToString(), userClass.userID, "Bonitätsprüfung", mainForm.kFirma, "0", ex.Message == null ? "" : ex.Message, debitConnect.dtNow, "10");

                    detailError = true;
                }
            }
            // The statistics branch does not call getWegen, so getStatistik runs with whatever
            // wegen already holds.
            if (splashAction == "statistik")
            {
                detailError = false;
                try
                {
                    getStatistik();
                    detailError = false;
                }
                catch (Exception ex)
                {
                    Program.core.dbsettings.insertLogBuch(mainForm.mandID.ToString(), userClass.userID, "Statistik", mainForm.kFirma, "0", ex.Message == null ? "" : ex.Message, debitConnect.dtNow, "10");

                    detailError = true;
                }
            }
            // This runs after every branch, and also when splashAction matches none of them, so
            // the progress handler always receives 100.
            m_oWorker.ReportProgress(100);
        }

        /// <summary>
        /// Reads the VB record for the current case. Its evdatum goes into dt.ev. Its text is split
        /// on '*', and every part after the first is appended to dt.titelinfo on its own line. For
        /// example, "A*B*C" appends "B\r\nC\r\n", while text with no '*' appends nothing. Because
        /// the method appends with +=, earlier content of titelinfo stays. Any exception, including
        /// a null text, is swallowed, and detailError is left alone.
        /// </summary>
        private void getVBDaten()
        {
            try
            {
                VOPservice vp = new VOPservice();
                vbArray vba = new vbArray();
                vba = vp.getVBDaten(internID1 + ":" + internID2, authCode, bsid, wegen);
                // Only an Error value of exactly "Error" skips the writes; any other value, null
                // included, lets them run.
                if (vba.Error != "Error")
                {
                    dt.ev.Text = vba.evdatum ?? "";
                    if (vba.text.Contains("*"))
                    {
                        string[] vbinfo = vba.text.Split('*');
                        int x = 0;
                        foreach (string vbpart in vbinfo)
                        {
                            if (x > 0)
                            {
                                dt.titelinfo.Text += vbpart + "\r\n";
                            }
                            x++;
                        }
                    }
                }

            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Turns a log-entry comment into a display label. The comment is tested for each marker in
        /// turn, and the first marker found decides the label, so if a comment holds several
        /// markers, the earlier check wins. If no marker matches, the text before " +(" is
        /// returned. For example, "Brief +(x)" gives "Brief". If " +(" is missing or sits at index
        /// 0, the whole text is returned. A null comment throws, and getLea's catch then reports
        /// it.
        /// </summary>
        private String getLEAtext(string leaText)
        {
            string returnVal = "";
            if (leaText.Contains("(+auf)")) { returnVal = "Auftragsbestätigung versendet"; }
            else if (leaText.Contains("(+aufm)")) { returnVal = "Auftragsbestätigung versendet"; }
            else if (leaText.Contains("(+aufp)")) { returnVal = "Datenaktualisierung"; }
            else if (leaText.Contains("(+zein)")) { returnVal = "Zahlungseingang erfasst"; }
            else if (leaText.Contains("(+erstemasn)")) { returnVal = "Auftragsunterlagen geprueft"; }
            else if (leaText.Contains("(+honau)")) { returnVal = "'Auskunft ueber Schuldner eingeholt"; }
            else if (leaText.Contains("(+ratenerin)")) { returnVal = "Erinnerung an Ruecksendung der TZV"; }
            else if (leaText.Contains("(+ratenzer)")) { returnVal = "Erinnerung an die Zahlung der ausstehenden Raten"; }
            else if (leaText.Contains("(+ratenret)")) { returnVal = "Erinnerung an die Zahlung der ausstehenden Raten"; }
            else if (leaText.Contains("(+ratenkuen)")) { returnVal = "Kuendigung der Ratenzahlungsvereinbarung"; }
            else if (leaText.Contains("(+rate)")) { returnVal = "Ratenzahlungsvereinbarung versendet"; }
            else if (leaText.Contains("(+mahnauftr)")) { returnVal = "Mahnauftrag an Rechtsanwalt erteilt"; }
            else if (leaText.Contains("(+mahnrest)")) { returnVal = "Mahnschreiben Restforderung versendet"; }
            else if (leaText.Contains("(+mahn)")) { returnVal = "Mahnschreiben an Schuldner gesendet"; }
            else if (leaText.Contains("(+kugl)")) { returnVal = "Infopost an Mandant versendet"; }
            else if (leaText.Contains("(+auskev)")) { returnVal = "Auskunft aus dem Schuldnerverzeichnis eingeholt"; }
            else if (leaText.Contains("(+fkt)")) { returnVal = "Forderungsaufstellung erzeugt"; }
            else if (leaText.Contains("(+mb)")) { returnVal = "Mahnbescheid Liquidation an Mandant gesendet"; }
            else if (leaText.Contains("(+sach)")) { returnVal = "Sachstandsanfrage an Rechtsanwalt"; }
            else if (leaText.Contains("(+kusch)")) { returnVal = "Schreiben an Schuldner"; }
            else if (leaText.Contains("(+insoanf)")) { returnVal = "Überpruefung beim Insolvenzgericht"; }
            else if (leaText.Contains("(+zvliqui)")) { returnVal = "Vorschussrechnung für Zwangsvollstreckung versendet"; }
            else if (leaText.Contains("(+zvauftrag)")) { returnVal = "'Zwangsvollstreckungsauftrag' "; }
            else if (leaText.Contains("(+zvaeva)")) { returnVal = "'Auftrag für Zwangsvollstreckung und Abnahme der EV' "; }
            else if (leaText.Contains("(+amv)")) { returnVal = "'Einleitung automatisiertes Mahnverfahren' "; }
            else if (leaText.Contains("(+avb)")) { returnVal = "'Beantragung des Vollstreckungsbescheides' "; }
            else if (leaText.Contains("(+wvlavb)")) { returnVal = "'Beantragung des Vollstreckungsbescheides' "; }
            else if (leaText.Contains("(+nemb)")) { returnVal = "'Erneute Zustellung des Mahnbescheides' "; }
            else if (leaText.Contains("(+1forder)")) { returnVal = "'Anschreiben an Gegner versendet' "; }
            else if (leaText.Contains("(+gebtoom')")) { returnVal = "'Mandatsbearbeitung' "; }
            else if (leaText.Contains("}{Zahl)")) { returnVal = "''Zahlungseingang kontrolliert"; }
            else if (leaText.Contains("}{An})")) { returnVal = "'Anschreiben erstellt"; }
            else if (leaText.Contains("{%}")) { returnVal = "Mahnschreiben erstellt"; }
            else
            {
                // The test is > 0 rather than >= 0, so a comment that starts with " +(" is
                // returned unchanged instead of as an empty string.
                if (leaText.IndexOf(" +(", 0) > 0)
                {

                    returnVal = leaText.Substring(0, leaText.IndexOf(" +(", 0));
                }
                else { returnVal = leaText; }
            }

            return returnVal;
        }

        /// <summary>
        /// Gets the schuldner data.
        /// </summary>
        private void getSchuldner()
        {
            // Fills the debtor block of the dt panel from the service record. There is no try
            // here, so any exception reaches DoWork's catch and sets detailError.
            VOPservice vp = new VOPservice();
            schuldnerArray sa = new schuldnerArray();
            sa = vp.getSchuldner(internID1 + ":" + internID2, authCode, bsid, wegen);
            dt.vopAktenzeichen = sa.az;
            // The trailing space plus the " (" below leaves two spaces between the surname and a
            // birth date in parentheses. The parentheses are added only when gebdatum is not null.
            dt.nameZeile1.Text = sa.vorname + " " + sa.name + " ";
            if (sa.gebdatum != null)
            {
                dt.nameZeile1.Text += " (" + sa.gebdatum + ")";
            }
            dt.nz2.Text = sa.name2;
            dt.anschriftZeile.Text = sa.strasse;
            dt.kontaktZeile.Text = sa.plzneu + " " + sa.ortu;
            dt.telZeile.Text = "Telefon : " + sa.telefon + "    Telefax : " + sa.telefax;
            dt.MailZeile.Text = "Mobil :" + sa.mobil + "    EMail :" + sa.mail;
            dt.nachichtsb.Text = sa.sachb;
        }

        /// <summary>
        /// Gets the lea.
        /// </summary>
        private void getLea()
        {
            // Fills dt.listView1 with the case's log entries. Entries with an empty login are
            // skipped. Each kept entry adds rows in this order: a row with the start date and
            // "login - activity", a row with the start time and the label from getLEAtext, zero or
            // more rows of result text cut into 115-character pieces, and a blank separator row.
            // Any exception stops the loop at that entry, and the rows added so far stay. The
            // exception text is shown in a message box, and detailError is not set.
            try
            {
                VOPservice vp = new VOPservice();
                leaZeile[] lea = new leaZeile[6000];
                // The service's array replaces the 6000-slot array, so the loop runs over exactly
                // the returned entries.
                lea = vp.getLea(internID1 + ":" + internID2, authCode, bsid, wegen);

                for (int i = 0; i < lea.Length; i++)
                {
                    // A null login throws here rather than being skipped.
                    if (lea[i].login.Length > 0)
                    {
                        int imageIndex = mainForm.NOIMAGE;
                        ListViewItem itm = new ListViewItem("", 3);

                        itm.SubItems.Add(lea[i].beginn);
                        itm.SubItems.Add(lea[i].login + " - " + lea[i].taetigkeit);
                        // Convert.ToInt32 turns a null Doc into 0, which yields "NODOC". A
                        // non-numeric Doc throws a FormatException, which ends the whole list. Any
                        // other value is stored in the item's Name and gets image 0.
                        if (Convert.ToInt32(lea[i].Doc) < 0 || Convert.ToInt32(lea[i].Doc) > 0)
                        {
                            itm.Name = lea[i].Doc;
                            imageIndex = 0;
                        }
                        else
                        {
                            imageIndex = mainForm.NOIMAGE; itm.Name = "NODOC";
                        }
                        itm.ImageIndex = imageIndex;
                        dt.listView1.Items.Add(itm);

                        ListViewItem itm3 = new ListViewItem("", 3);
                        itm3.SubItems.Add(lea[i].beginnzeit);
                        itm3.SubItems.Add(getLEAtext(lea[i].kommentar));
                        dt.listView1.Items.Add(itm3);

                        // The two tests cover every non-empty result text and never both apply.
                        // Lengths 1 to 114 give one row. Lengths of 115 or more give a
                        // 115-character row, and subErg receives the rest. For exactly 115
                        // characters, subErg gets an empty string and adds one empty row. An empty
                        // result text adds no row.
                        if (lea[i].Erg.Length > 0 && lea[i].Erg.Length < 115)
                        {
                            ListViewItem itm4 = new ListViewItem("", 3);
                            itm4.SubItems.Add("");
                            itm4.SubItems.Add(lea[i].Erg);
                            dt.listView1.Items.Add(itm4);
                        }
                        if (lea[i].Erg.Length > 114)
                        {
                            ListViewItem itm4 = new ListViewItem("", 3);
                            itm4.SubItems.Add("");
                            itm4.SubItems.Add(lea[i].Erg.Substring(0, 115));
                            dt.listView1.Items.Add(itm4);
                            subErg(lea[i].Erg.Substring(115));
                        }
                        // The argument is not read; the call adds the blank row that separates one
                        // entry from the next.
                        additionalText("input");
                    }
                }
            }
            catch (Exception ex)

            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Sets the additional text in dt panel
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object)")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void additionalText(string input)
        {


            // Adds a row whose two subitems are empty, as a visual gap in the list.
            ListViewItem itm2 = new ListViewItem("", 3);
            itm2.SubItems.Add("");
            itm2.SubItems.Add("");
            dt.listView1.Items.Add(itm2);
        }

        /// <summary>
        /// Sub function of getLea()
        /// </summary>
        private void subErg(string input)
        {
            // Adds the rest of a result text to the list in pieces of 115 characters. Anything up
            // to 115 characters fits in one row. Otherwise the loop runs from 0 to ergLength/115
            // inclusive, c moves forward by 115 each time, and the final pass takes whatever is
            // left. For example, length 250 gives 250/115 = 2, so there are three rows: characters
            // 0–114, 115–229, and the last 20. A length that is an exact multiple of 115, such as
            // 230, ends with an empty final row.
            int ergLength = input.Length;
            if (ergLength < 116)
            {
                ListViewItem itm4 = new ListViewItem("", 3);
                itm4.SubItems.Add("");
                itm4.SubItems.Add(input);
                dt.listView1.Items.Add(itm4);

            }
            else
            {

                int c = 0;
                for (int i = 0; i <= (ergLength / 115); i++)
                {

                    // Input reaching this loop is at least 116 characters long, so the first pass
                    // always takes the Substring(c, 115) path.
                    if (i == 0)
                    {
                        ListViewItem itm4 = new ListViewItem("", 3);
                        itm4.SubItems.Add("");
                        if ((ergLength - c) < 116)
                        {
                            itm4.SubItems.Add(input.Substring(c));
                        }
                        else
                        {
                            itm4.SubItems.Add(input.Substring(c, 115));
                        }
                        dt.listView1.Items.Add(itm4);
                        c = c + 115;

                    }
                    else
                    {
                        ListViewItem itm4 = new ListViewItem("", 3);
                        itm4.SubItems.Add("");
                        if (i == (ergLength / 115))
                        {
                            itm4.SubItems.Add(input.Substring(c));
                        }
                        else
                        {
                            itm4.SubItems.Add(input.Substring(c, 115));
                        }
                        dt.listView1.Items.Add(itm4);
                        c = c + 115;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the detail VOP.
        /// </summary>
        private void getDetailVOP()
        {
            // Fills the account table. There are four claim rows, each with an owed amount, a paid
            // amount and a balance computed as owed minus paid. A total row then adds up each
            // column. The service sends amounts with a '.' separator, which is replaced by ','
            // before Convert.ToDecimal. That parse uses the current culture, so it reads the comma
            // as a decimal point only where comma is the culture's decimal separator. Any parse
            // failure leaves the remaining labels as they were, and the exception is swallowed
            // without touching detailError.
            try
            {
                VOPservice vp = new VOPservice();
                fktoArray fktoArr = new fktoArray();
                fktoArr = vp.getFKTO(internID1 + ":" + internID2, authCode, bsid, wegen);
                dt.hssoll.Text = fktoArr.Hauptforderung.Replace(".", ",");
                dt.hshaben.Text = fktoArr.ZEaufHaupt.Replace(".", ",");
                // For example, "100.50" owed and "20.00" paid become "100,50" and "20,00", and the
                // balance label shows 80,50 under a comma-decimal culture.
                dt.hssaldo.Text =
                    (Convert.ToDecimal(fktoArr.Hauptforderung.Replace(".", ",")) -
                     Convert.ToDecimal(fktoArr.ZEaufHaupt.Replace(".", ","))).ToString();

                dt.hszsoll.Text = fktoArr.Zinsen.Replace(".", ","); ;
                dt.hszhaben.Text = fktoArr.ZEaufZinsen.Replace(".", ","); ;
                dt.hszsaldo.Text =
                    (Convert.ToDecimal(fktoArr.Zinsen.Replace(".", ",")) -
                     Convert.ToDecimal(fktoArr.ZEaufZinsen.Replace(".", ","))).ToString();

                dt.vksoll.Text = fktoArr.Kostenverzinslich.Replace(".", ",");
                dt.vkhaben.Text = fktoArr.ZEaufKostenverzinslich.Replace(".", ",");
                dt.vksaldo.Text =
                    (Convert.ToDecimal(fktoArr.Kostenverzinslich.Replace(".", ",")) -
                     Convert.ToDecimal(fktoArr.ZEaufKostenverzinslich.Replace(".", ","))).ToString();

                dt.kostennsoll.Text = fktoArr.Kosten.Replace(".", ",");
                dt.kostenhaben.Text = fktoArr.ZEaufKosten.Replace(".", ",");
                dt.kostensaldo.Text =
                    (Convert.ToDecimal(fktoArr.Kosten.Replace(".", ",")) -
                     Convert.ToDecimal(fktoArr.ZEaufKosten.Replace(".", ","))).ToString();

                // The totals re-parse the label texts just written above, so they depend on the
                // same culture. For example, 100,00 + 5,00 + 0 + 10,00 gives 115,00.
                dt.saldensoll.Text =
                    (Convert.ToDecimal(dt.hssoll.Text) + Convert.ToDecimal(dt.hszsoll.Text) +
                     Convert.ToDecimal(dt.vksoll.Text) + Convert.ToDecimal(dt.kostennsoll.Text)).ToString();
                dt.saldenhaben.Text =
                    (Convert.ToDecimal(dt.hshaben.Text) + Convert.ToDecimal(dt.hszhaben.Text) +
                     Convert.ToDecimal(dt.vkhaben.Text) + Convert.ToDecimal(dt.kostenhaben.Text)).ToString();
                dt.saldensaldo.Text =
                    (Convert.ToDecimal(dt.hssaldo.Text) + Convert.ToDecimal(dt.hszsaldo.Text) +
                     Convert.ToDecimal(dt.vksaldo.Text) + Convert.ToDecimal(dt.kostensaldo.Text)).ToString();
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Copies detailName into wegen, which is the last argument of every detail service call.
        /// </summary>
        private void getWegen()
        {
            wegen = detailName;
        }

        /// <summary>
        /// Handles the Click event of the regDemo control.
        /// </summary>
        ///
        /// <param name="sender">
        /// Source of the event.
        /// </param>
        /// <param name="e">
        /// Event information.
        /// </param>
        private void regDemo_Click(object sender, EventArgs e)
        {
            // Opens the demo registration form as a modal dialog.
            regFormDemo form = new regFormDemo();
            form.ShowDialog();
        }

        /// <summary>
        /// Handles the Click event of the spDemo control.
        /// </summary>
        ///
        /// <param name="sender">
        /// Source of the event.
        /// </param>
        /// <param name="e">
        /// Event information.
        /// </param>
        private void spDemo_Click(object sender, EventArgs e)
        {
            // Opens the sort demo form as a modal dialog.
            sortFormDemo form = new sortFormDemo();
            form.ShowDialog();
        }

        /// <summary>
        /// Handles the Click event of the hilfe control.
        /// </summary>
        ///
        /// <param name="sender">
        /// Source of the event.
        /// </param>
        /// <param name="e">
        /// Event information.
        /// </param>
        private void hilfe_Click(object sender, EventArgs e)
        {
            // Opens the help form at its "startseite" topic as a modal dialog.
            hilfeForm form = new hilfeForm("startseite");
            form.ShowDialog();
        }

        /// <summary>
        /// Handles the Click event of the Auskunftei control.
        /// </summary>
        ///
        /// <param name="sender">
        /// Source of the event.
        /// </param>
        /// <param name="e">
        /// Event information.
        /// </param>
        private void Auskunftei_Click(object sender, EventArgs e)
        {
            // A kFirma value of "x" is what this handler treats as "no company selected", and it
            // stops with a prompt to choose one.
            if (kFirma == "x")
            {
                MessageBox.Show("Bitte wählen Sie eine Firma aus");
                return;
            }
            else
            {
                try
                {
                    // Starts the gateway executable in the Callorder folder under the
                    // application's startup path.
                    ProcessStartInfo startInfo = new ProcessStartInfo(Application.StartupPath + "/Callorder/VELVENEX-Bonigateway.exe");

                    startInfo.WindowStyle = ProcessWindowStyle.Normal;
                    string stringtobase64 = Program.core.dbsettings.stringbuilder();
                    var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(stringtobase64);
                    // Base64 output contains no spaces, so the encoded settings string stays one
                    // command-line token, and the space below separates it from mandDB.
                    string arg1 = System.Convert.ToBase64String(plainTextBytes);
                    startInfo.Arguments = arg1 + " " + userClass.mandDB;
                    System.Diagnostics.Process.Start(startInfo);
                }
                catch (Exception ex)
                {
                    // Any failure, such as a missing executable, ends in this message only;
                    // nothing is logged.
                    MessageBox.Show("Bitte kontaktieren Sie den Support");

                }
            }
        }

        /// <summary>
        /// Gets the boni.
        /// </summary>
        private void getBoni()
        {
            // Loads the gateway projects for the credentials in gw_User and gw_passwd and binds
            // them to boni.comboBox1. The local DataTable named dt hides the form's dt field for
            // the whole method. A prompt row with value "0" always comes first and is selected.
            gatewayAPI.VOPservice vp = new gatewayAPI.VOPservice();
            gatewayAPI.projectZeile[] pz = new gatewayAPI.projectZeile[6000];
            pz = vp.getProject(gw_User, gw_passwd, "0");
            DataTable dt = new DataTable();

            dt.Columns.Add("text", typeof(string));
            dt.Columns.Add("value", typeof(string));
            dt.Rows.Add(new object[] { "Bitte wählen Sie ihr Projekt", "0" });

            // Only the first element's Error is checked. If it is null, every element is added. If
            // it is not null, its text goes to gatewayText and detailError is set without an
            // exception. An empty array throws here, and DoWork catches it.
            if (pz[0].Error == null)
            {
                for (int i = 0; i < pz.Length; i++)
                {
                    dt.Rows.Add(new object[] { pz[i].bezeichnung, pz[i].userprojectid });
                }
                boni.comboBox1.DataSource = dt;
                boni.comboBox1.DisplayMember = "text";
                boni.comboBox1.ValueMember = "value";
                boni.comboBox1.SelectedIndex = 0;
            }
            else
            {
                gatewayText = pz[0].Error;
                detailError = true;
            }
        }

        /// <summary>
        /// Handles the Click event of the spSort control.
        /// </summary>
        ///
        /// <param name="sender">
        /// Source of the event.
        /// </param>
        /// <param name="e">
        /// Event information.
        /// </param>
        private void spSort_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handles the Click event of the spDemo control.
        /// </summary>
        ///
        /// <param name="sender">
        /// Source of the event.
        /// </param>
        /// <param name="e">
        /// Event information.
        /// </param>
        private void spDemo_Click_1(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Handles the Click event of the regMen control.
        /// </summary>
        ///
        /// <param name="sender">
        /// Source of the event.
        /// </param>
        /// <param name="e">
        /// Event information.
        /// </param>
        private void regMen_Click(object sender, EventArgs e)
        {
            // After the registration dialog closes, the login data is rebuilt and the settings
            // reloaded so the changes take effect in this form.
            regForm form = new regForm(mainForm.mandDB, mainForm.userID, Convert.ToInt32(mainForm.mandID));
            form.ShowDialog();
            Program.core.config.generatevopLoginData();
            getSettings();
        }

        /// <summary>
        /// Handles the Click event of the versendenToolStripMenuItem control.
        /// </summary>
        ///
        /// <param name="sender">
        /// Source of the event.
        /// </param>
        /// <param name="e">
        /// Event information.
        /// </param>
        private void versendenToolStripMenuItem_Click(object sender, EventArgs e)
        {

            zeVorSend();
        }

        /// <summary>
        /// Handles the Click event of the syncbtn control.
        /// </summary>
        ///
        /// <param name="sender">
        /// Source of the event.
        /// </param>
        /// <param name="e">
        /// Event information.
        /// </param>
        private void syncbtn_Click(object sender, EventArgs e)
        {
            // A sync starts only when no worker is running. The view is reset and the actions
            // rechecked in either case.
            if (Program.core.workerRunning().isRunning == false)
            {
                checkSync("button");
            }
            subAction = "neu";
            clearfunc();
            getColumns();
            checkAktion();
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the mainView control.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]

        private void mainView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Shows how many rows of mainView are currently selected.
            selectedpos.Text = "Ausgewählt : " + mainView.SelectedItems.Count.ToString();
        }

        private void label5_Click(object sender, EventArgs e)
        {
        }

        private void button1_Click_1(object sender, EventArgs e)
        {
            // Opens the log book form with the arguments 0 and null as a modal dialog.
            logbuch form = new logbuch(0, null);
            form.ShowDialog();
        }

        /// <summary>
        /// Handles the Click event of the entfernenToolStripMenuItem2 control.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]

        private void entfernenToolStripMenuItem2_Click(object sender, EventArgs e)
        {

            // This handler and the five other remove handlers below all hand the selected rows to
            // moveToPapierKorb.
            moveToPapierKorb();
        }

        /// <summary>
        /// Handles the Click event of the entfernenToolStripMenuItem control.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void entfernenToolStripMenuItem_Click(object sender, EventArgs e)
        {

            moveToPapierKorb();
        }

        /// <summary>
        /// Handles the Click event of the entfernenToolStripMenuItem1 control.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]

        private void entfernenToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            moveToPapierKorb();
        }

        /// <summary>
        /// Handles the Click event of the entfernenToolStripMenuItem3 control.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]

        private void entfernenToolStripMenuItem3_Click(object sender, EventArgs e)
        {
            moveToPapierKorb();
        }

        /// <summary>
        /// Handles the Click event of the entfernenToolStripMenuItem4 control.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]

        private void entfernenToolStripMenuItem4_Click(object sender, EventArgs e)
        {
            moveToPapierKorb();
        }

        /// <summary>
        /// Handles the Click event of the deletebtn control.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]

        private void deletebtn_Click(object sender, EventArgs e)
        {
            moveToPapierKorb();
        }

        /// <summary>
        /// Handles the Click event of the löschenToolStripMenuItem control.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]

        private void löschenToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handles the Click event of the wiederherstellenToolStripMenuItem control.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]

        private void wiederherstellenToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void firmen_Click(object sender, EventArgs e)
        {
            // Checks that a company is chosen and that vopData is set, then opens the gateway
            // login. The business form opens only if the login sets gw_login. The credentials are
            // cleared after that form closes, so the next use asks for a login again.
            if (kFirma == "x")
            {
                MessageBox.Show("Bitte wählen Sie eine Firma aus");
                return;
            }
            else
            {
                if (vopData == false)
                {
                    MessageBox.Show("Diese Funktion steht für Sie noch nicht zur Verfügung.");
                    return;
                }
                else
                {
                    gw_login = false;
                    // splashAction is set to "boni" before the dialogs, so a worker run started
                    // while they are open takes the getBoni branch.
                    splashAction = "boni";
                    schufaBusiness frmSbus = new schufaBusiness();
                    boniLoginForm frmBoniLog = new boniLoginForm(1);
                    frmBoniLog.ShowDialog();
                    if (gw_login)
                    {
                        frmSbus.ShowDialog();
                        gw_login = false;
                        gw_User = null;
                        gw_passwd = null;
                    }
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the menuItem7 control.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        private void menuItem7_Click_1(object sender, EventArgs e)
        {
            // Calls checkWarteschlange with true.
            checkWarteschlange(true);
        }

        private void allSelect_Click(object sender, EventArgs e)
        {
            // Selects every row of mainView, then moves the focus to the list.
            mainView.SelectedItems.Set(mainView.Items);
            mainView.Focus();
        }

        private void menuItem8_Click_1(object sender, EventArgs e)
        {
            lizenz form = new lizenz();

            form.ShowDialog();
        }

        private void inkassoübergabeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Runs inVorSend, then maVor.
            inVorSend();
            maVor();
        }

        private void inkassoübergabeToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Runs inVorSend, then zeVor.
            inVorSend();
            zeVor();
        }

        private void beauftragenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Orders private credit checks for the selected rows. The gateway login must succeed
            // and the project list must load without error. The dialog's settings go into static
            // fields: action before the form is built, and the counts and order IDs after
            // construction but before ShowDialog. checkAktion runs and the credentials are cleared
            // whether or not the login succeeded.
            if (mainView.SelectedItems.Count > 0)
            {
                boniLoginForm frmBoniLog = new boniLoginForm(1);
                frmBoniLog.ShowDialog();
                if (gw_login)
                {
                    gatewayAPI.VOPservice vp = new gatewayAPI.VOPservice();
                    gatewayAPI.projectZeile[] pz = new gatewayAPI.projectZeile[6000];
                    pz = vp.getProject(gw_User, gw_passwd, "0");
                    if (pz[0].Error == null)
                    {
                        velvenex_boniform.action = "Privat";
                        autoBoni = new velvenex_boniform(false);
                        velvenex_boniform.gesamtBoni = mainView.SelectedItems.Count;
                        velvenex_boniform.fertigBoni = 0;
                        List<int> kBestellung = new List<int>();
                        foreach (var itm in mainView.SelectedItems)
                        {
                            // Each selected row's Name must be an integer string; anything else
                            // throws here, and nothing in this method catches it.
                            kBestellung.Add(Convert.ToInt32(itm.Name));
                        }
                        velvenex_boniform.kBestellung = kBestellung;
                        autoBoni.ShowDialog();
                    }
                    else if (pz[0].Error == "Bitte definieren Sie zuerst ihre Projekte.")
                    {
                        MessageBox.Show(null, "Sie haben derzeit noch keine Projekte definiert.", "Fehlende Projekte", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Process.Start("https://portal.example/");
                    }
                    else
                    {
                        MessageBox.Show(null, "#ERR00001", "Unbekannter Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                checkAktion();

                gw_login = false;
                gw_User = null;
                gw_passwd = null;

            }
            else { MessageBox.Show("Bitte einen Datensatz auswählen"); }

        }

        /// <summary>
        /// Opens the cost dialog for exactly one selected row, passing its Name as the invoice
        /// number through a static field set before construction. Afterwards the row turns
        /// PeachPuff if the dialog reports booked costs, or back to the default window colour if
        /// not. zAAendern maps PeachPuff to the flags (true, true, false). Exceptions are
        /// swallowed.
        /// </summary>
        private void kostenBuchen()
        {
            try
            {
                if (mainView.SelectedItems.Count == 1)
                {
                    vopKosten.kRechnung = Convert.ToInt32(mainView.SelectedItems[0].Name);
                    vop_kostenBuchen = new vopKosten(action);
                    vop_kostenBuchen.ShowDialog();
                    if (vopKosten.kosten)
                    {
                        mainView.SelectedItems[0].BackColor = Color.PeachPuff;
                    }
                    else { mainView.SelectedItems[0].BackColor = SystemColors.Window; }
                }
                else
                {
                    nurEinenDatensatzAuswaehlen();
                }

            }
            catch (Exception error) { }
        }

        private void kostenEinbuchenToolStripMenuItem_Click(object sender, EventArgs e)
        {

            try
            {
                // The three tests cover every selection count: none gives a prompt, one books
                // costs, and several gives a warning.
                if (mainView.SelectedItems.Count < 1)
                {
                    MessageBox.Show("Bitte einen Datensatz auswählen");
                }
                else if (mainView.SelectedItems.Count == 1)
                {
                    kostenBuchen();
                }
                else if (mainView.SelectedItems.Count > 1)
                {
                    MessageBox.Show("Kosten müssen manuell gebucht werden. Bitte nur einen Datensatz auswählen", "Kosten buchen", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception error) { }
        }

        private void kostenEinbuchenToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Same checks as the handler above, but without a try block.
            if (mainView.SelectedItems.Count < 1)
            {
                MessageBox.Show("Bitte einen Datensatz auswählen");
            }
            else if (mainView.SelectedItems.Count == 1)
            {
                kostenBuchen();
            }
            else if (mainView.SelectedItems.Count > 1)
            {
                MessageBox.Show("Kosten müssen manuell gebucht werden. Bitte nur einen Datensatz auswählen", "Kosten buchen", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }


        #region Store

        private void fzahlart_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A change of the payment-method filter re-runs checkAktion.
            checkAktion();
        }

        private void firmaBeauftragenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Works like the private credit-check order, with three differences: login type 2,
            // action "Firma", and no project check before the dialog opens.
            if (mainView.SelectedItems.Count > 0)
            {
                boniLoginForm frmBoniLog = new boniLoginForm(2);
                frmBoniLog.ShowDialog();
                if (gw_login)
                {
                    velvenex_boniform.action = "Firma";
                    autoBoni = new velvenex_boniform(false);
                    velvenex_boniform.gesamtBoni = mainView.SelectedItems.Count;
                    velvenex_boniform.fertigBoni = 0;
                    List<int> kBestellung = new List<int>();
                    foreach (var itm in mainView.SelectedItems)
                    {
                        kBestellung.Add(Convert.ToInt32(itm.Name));
                    }
                    velvenex_boniform.kBestellung = kBestellung;
                    autoBoni.ShowDialog();
                }
                checkAktion();

                gw_login = false;
                gw_User = null;
                gw_passwd = null;

            }
            else { MessageBox.Show("Bitte einen Datensatz auswählen"); }
        }

        /// <summary>
        /// Asks for a payment method, then writes one order per selected row, with three flags
        /// chosen by the row's background colour. GreenYellow gives (false, false, false).
        /// LightSalmon and LightYellow give (true, false, false). PaleGreen gives (false, true,
        /// false). SandyBrown and PeachPuff give (true, true, false). Any other colour gives (true,
        /// true, true). An empty sichZahlArt returns before any write and before checkAktion.
        /// </summary>
        private void zAAendern()
        {
            sichereZahlartWaehlen frmzA = new sichereZahlartWaehlen();
            frmzA.ShowDialog();
            if (debitConnect.sichZahlArt == "")
            {
                return;
            }
            else
            {
                foreach (ComponentOwl.BetterListView.BetterListViewItem itm in this.mainView.SelectedItems)
                {
                    if (itm.BackColor == Color.GreenYellow)
                    {
                        debitConnect.insertBoniAuftrag(itm.Name, false, false, false);
                    }
                    else if (itm.BackColor == Color.LightSalmon)
                    {
                        debitConnect.insertBoniAuftrag(itm.Name, true, false, false);
                    }
                    else if (itm.BackColor == Color.LightYellow)
                    {
                        debitConnect.insertBoniAuftrag(itm.Name, true, false, false);
                    }
                    else if (itm.BackColor == Color.PaleGreen)
                    {
                        debitConnect.insertBoniAuftrag(itm.Name, false, true, false);
                    }
                    else if (itm.BackColor == Color.SandyBrown)
                    {
                        debitConnect.insertBoniAuftrag(itm.Name, true, true, false);
                    }
                    else if (itm.BackColor == Color.PeachPuff)
                    {
                        debitConnect.insertBoniAuftrag(itm.Name, true, true, false);
                    }
                    else
                    {
                        debitConnect.insertBoniAuftrag(itm.Name, true, true, true);
                    }
                    // When the dialog's doWorkFlow is set, each row also gets a workflow entry
                    // marking the order as changed, right after its order is written.
                    if (frmzA.doWorkFlow == true)
                    {
                        Program.core.workflows.insertWorkFlowAuftragGeandert(Convert.ToInt32(itm.Name));
                    }
                }
            }
            checkAktion();
        }

        /// <summary>
        /// Uses the same dialog and the same colour-to-flag table as zAAendern, but never reads
        /// doWorkFlow, so no workflow entries are written. The colours are distinct, so the
        /// separate if statements write at most one order per row.
        /// </summary>
        private void sichereZahlartÜbernehmenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            sichereZahlartWaehlen frmzA = new sichereZahlartWaehlen();
            frmzA.ShowDialog();
            // A cancelled dialog leaves sichZahlArt empty; then nothing is written, as in
            // zAAendern.
            if (debitConnect.sichZahlArt == "")
            {
                return;
            }
            // Only the six listed colours write an entry; rows in other colours are skipped,
            // whereas zAAendern writes (true, true, true) for them.
            foreach (ComponentOwl.BetterListView.BetterListViewItem itm in this.mainView.SelectedItems)
            {
                if (itm.BackColor == Color.GreenYellow)
                {
                    debitConnect.insertBoniAuftrag(itm.Name, false, false, false);
                }
                if (itm.BackColor == Color.LightSalmon)
                {
                    debitConnect.insertBoniAuftrag(itm.Name, true, false, false);
                }
                if (itm.BackColor == Color.LightYellow)
                {
                    debitConnect.insertBoniAuftrag(itm.Name, true, false, false);
                }
                if (itm.BackColor == Color.PaleGreen)
                {
                    debitConnect.insertBoniAuftrag(itm.Name, false, true, false);
                }
                if (itm.BackColor == Color.SandyBrown)
                {
                    debitConnect.insertBoniAuftrag(itm.Name, true, true, false);
                }
                if (itm.BackColor == Color.PeachPuff)
                {
                    debitConnect.insertBoniAuftrag(itm.Name, true, true, false);
                }
            }
            // Reached only after a method was chosen, because the empty case returns earlier.
            checkAktion();
        }

        #endregion
    }
}
