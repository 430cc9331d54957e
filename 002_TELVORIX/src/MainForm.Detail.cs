/*
 * Fills the case-file detail window (_detailForm) from the collection service and handles the main
 * list's cost, payment-method and toolbar actions. After GetWegen sets wegen, GetSchuldner,
 * GetDetailVop, GetLea and GetVbDaten each call a new VOPservice with the same case key, AuthCode,
 * BsId and wegen, and write the reply into the form's labels and list. GetLea builds several rows
 * per activity, using GetLeaText for readable comments and SubErg for results longer than 115
 * characters. KostenBuchen colours a booked row PeachPuff, and ZaAendern reads row colours back to
 * choose the flags it passes to insertBoniAuftrag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DebitConnectCore;
using DebitConnectCore.ws;

namespace TELVORIX
{
    /// <summary>
    /// The case file's loaders, the cost and payment-method tools and the buttons' handlers,
    /// taken over from the older mainForm.DetailWerkzeuge.cs.
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// Stores DetailName in wegen, which the four loaders pass to the service as their last
        /// argument, so it has to be set before any of them runs.
        /// </summary>
        private void GetWegen()
        {
            wegen = DetailName;
        }

        /// <summary>
        /// Gets the schuldner data.
        /// </summary>
        private void GetSchuldner()
        {
            VOPservice vp = new VOPservice();
            // The case key is the two internal ids joined by a colon, so 12 and 7 give "12:7"; the
            // other loaders send the same key together with AuthCode, BsId and wegen.
            schuldnerArray sa = vp.getSchuldner(InternId1 + ":" + InternId2, AuthCode, BsId, wegen);
            _detailForm.vopAktenzeichen = sa.az;
            // Exceptions are not caught here. They reach DoWork, which logs them and sets
            // HasDetailError. The birth date is appended only when it is not null.
            _detailForm.nameZeile1.Text = sa.vorname + " " + sa.name + " ";
            if (sa.gebdatum != null)
            {
                _detailForm.nameZeile1.Text += " (" + sa.gebdatum + ")";
            }
            _detailForm.nz2.Text = sa.name2;
            _detailForm.anschriftZeile.Text = sa.strasse;
            // Postcode and town share one label, joined by a space; the phone, fax, mobile and
            // mail values get fixed German labels in front.
            _detailForm.kontaktZeile.Text = sa.plzneu + " " + sa.ortu;
            _detailForm.telZeile.Text = "Telefon : " + sa.telefon + "    Telefax : " + sa.telefax;
            _detailForm.MailZeile.Text = "Mobil :" + sa.mobil + "    EMail :" + sa.mail;
            _detailForm.nachichtsb.Text = sa.sachb;
        }

        /// <summary>
        /// Gets the detail VOP.
        /// </summary>
        private void GetDetailVop()
        {
            // The whole table is filled in one try block, and any exception ends it silently;
            // labels already written keep their new values, and the rest keep what they showed
            // before.
            try
            {
                VOPservice vp = new VOPservice();
                fktoArray fktoArr = vp.getFKTO(InternId1 + ":" + InternId2, AuthCode, BsId, wegen);
                // The service sends amounts with a dot, and each one is shown with a comma.
                // Convert.ToDecimal parses with the current culture, so it reads that comma as the
                // decimal separator only when the culture uses one.
                _detailForm.hssoll.Text = fktoArr.Hauptforderung.Replace(".", ",");
                _detailForm.hshaben.Text = fktoArr.ZEaufHaupt.Replace(".", ",");
                // Each row's balance is debit minus credit: Hauptforderung "100.50" and ZEaufHaupt
                // "20.25" show as 100,50 and 20,25 and give 80,25 under a comma culture.
                _detailForm.hssaldo.Text =
                    (Convert.ToDecimal(fktoArr.Hauptforderung.Replace(".", ",")) -
                     Convert.ToDecimal(fktoArr.ZEaufHaupt.Replace(".", ","))).ToString();

                _detailForm.hszsoll.Text = fktoArr.Zinsen.Replace(".", ",");
                _detailForm.hszhaben.Text = fktoArr.ZEaufZinsen.Replace(".", ",");
                _detailForm.hszsaldo.Text =
                    (Convert.ToDecimal(fktoArr.Zinsen.Replace(".", ",")) -
                     Convert.ToDecimal(fktoArr.ZEaufZinsen.Replace(".", ","))).ToString();

                _detailForm.vksoll.Text = fktoArr.Kostenverzinslich.Replace(".", ",");
                _detailForm.vkhaben.Text = fktoArr.ZEaufKostenverzinslich.Replace(".", ",");
                _detailForm.vksaldo.Text =
                    (Convert.ToDecimal(fktoArr.Kostenverzinslich.Replace(".", ",")) -
                     Convert.ToDecimal(fktoArr.ZEaufKostenverzinslich.Replace(".", ","))).ToString();

                _detailForm.kostennsoll.Text = fktoArr.Kosten.Replace(".", ",");
                _detailForm.kostenhaben.Text = fktoArr.ZEaufKosten.Replace(".", ",");
                _detailForm.kostensaldo.Text =
                    (Convert.ToDecimal(fktoArr.Kosten.Replace(".", ",")) -
                     Convert.ToDecimal(fktoArr.ZEaufKosten.Replace(".", ","))).ToString();

                // The totals row parses the labels just written back from their text, summing the
                // four rows' debit, credit and balance columns; a label that does not parse throws
                // and ends the totals there.
                _detailForm.saldensoll.Text =
                    (Convert.ToDecimal(_detailForm.hssoll.Text) + Convert.ToDecimal(_detailForm.hszsoll.Text) +
                     Convert.ToDecimal(_detailForm.vksoll.Text) + Convert.ToDecimal(_detailForm.kostennsoll.Text)).ToString();
                _detailForm.saldenhaben.Text =
                    (Convert.ToDecimal(_detailForm.hshaben.Text) + Convert.ToDecimal(_detailForm.hszhaben.Text) +
                     Convert.ToDecimal(_detailForm.vkhaben.Text) + Convert.ToDecimal(_detailForm.kostenhaben.Text)).ToString();
                _detailForm.saldensaldo.Text =
                    (Convert.ToDecimal(_detailForm.hssaldo.Text) + Convert.ToDecimal(_detailForm.hszsaldo.Text) +
                     Convert.ToDecimal(_detailForm.vksaldo.Text) + Convert.ToDecimal(_detailForm.kostensaldo.Text)).ToString();
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Gets the lea.
        /// </summary>
        private void GetLea()
        {
            // Any exception, such as a Doc value that is not a number, is shown in a message box,
            // and rows already added to listView1 stay in the list.
            try
            {
                VOPservice vp = new VOPservice();
                leaZeile[] lea = vp.getLea(InternId1 + ":" + InternId2, AuthCode, BsId, wegen);

                // Entries with an empty login are skipped. Each other entry adds a header row, a
                // comment row, zero or more result rows and an empty separator row, all created
                // with image index 3.
                for (int i = 0; i < lea.Length; i++)
                {
                    if (lea[i].login.Length > 0)
                    {
                        int imageIndex = NOIMAGE;
                        ListViewItem itm = new ListViewItem("", 3);

                        itm.SubItems.Add(lea[i].beginn);
                        itm.SubItems.Add(lea[i].login + " - " + lea[i].taetigkeit);
                        // Any non-zero Doc marks an attached document: the header row gets image 0
                        // and takes Doc as its Name, while zero gives NOIMAGE and the name
                        // "NODOC".
                        if (Convert.ToInt32(lea[i].Doc) < 0 || Convert.ToInt32(lea[i].Doc) > 0)
                        {
                            itm.Name = lea[i].Doc;
                            imageIndex = 0;
                        }
                        else
                        {
                            imageIndex = NOIMAGE; itm.Name = "NODOC";
                        }
                        itm.ImageIndex = imageIndex;
                        _detailForm.listView1.Items.Add(itm);

                        ListViewItem itm3 = new ListViewItem("", 3);
                        itm3.SubItems.Add(lea[i].beginnzeit);
                        itm3.SubItems.Add(GetLeaText(lea[i].kommentar));
                        _detailForm.listView1.Items.Add(itm3);

                        // Results of 1 to 114 characters fit one row. From 115 characters on, the
                        // first 115 go into a row and SubErg splits the rest, so a 415-character
                        // result gives rows of 115, 115, 115 and 70. An empty result adds no row.
                        if (lea[i].Erg.Length > 0 && lea[i].Erg.Length < 115)
                        {
                            ListViewItem itm4 = new ListViewItem("", 3);
                            itm4.SubItems.Add("");
                            itm4.SubItems.Add(lea[i].Erg);
                            _detailForm.listView1.Items.Add(itm4);
                        }
                        if (lea[i].Erg.Length > 114)
                        {
                            ListViewItem itm4 = new ListViewItem("", 3);
                            itm4.SubItems.Add("");
                            itm4.SubItems.Add(lea[i].Erg.Substring(0, 115));
                            _detailForm.listView1.Items.Add(itm4);
                            SubErg(lea[i].Erg.Substring(115));
                        }
                        // Closes this entry's block with an empty row.
                        AdditionalText("input");
                    }
                }
            }
            catch (Exception ex)

            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Turns a raw activity comment into display text by testing a fixed list of markers in
        /// order, so the first listed marker decides when a comment holds several. The markers
        /// include their parentheses, so the "(+mahn)" test does not match "(+mahnrest)".
        /// </summary>
        private String GetLeaText(string leaText)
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
                // Without a known marker the text is cut before the first " +(": "Anruf +(x)"
                // becomes "Anruf". A comment that starts with " +(" (index 0), or does not contain
                // it, is returned whole.
                if (leaText.IndexOf(" +(", 0) > 0)
                {

                    returnVal = leaText.Substring(0, leaText.IndexOf(" +(", 0));
                }
                else { returnVal = leaText; }
            }

            return returnVal;
        }

        /// <summary>
        /// Sets the additional text in the detail form (_detailForm)
        /// </summary>
        private void AdditionalText(string input)
        {


            // Adds one row with two empty subitems; GetLea calls this after each entry as a blank
            // separator line.
            ListViewItem itm2 = new ListViewItem("", 3);
            itm2.SubItems.Add("");
            itm2.SubItems.Add("");
            _detailForm.listView1.Items.Add(itm2);
        }

        /// <summary>
        /// Sub function of GetLea()
        /// </summary>
        private void SubErg(string input)
        {
            // Writes the rest of a long result in rows of at most 115 characters; a remainder of
            // up to 115 characters, an empty one included, goes into a single row.
            int ergLength = input.Length;
            if (ergLength < 116)
            {
                ListViewItem itm4 = new ListViewItem("", 3);
                itm4.SubItems.Add("");
                itm4.SubItems.Add(input);
                _detailForm.listView1.Items.Add(itm4);

            }
            else
            {

                int c = 0;
                // The loop runs ergLength / 115 + 1 times, taking 115 characters per step and
                // everything from c onward on the last step. For 300 characters, 300 / 115 = 2, so
                // steps 0, 1 and 2 give 115, 115 and 70 characters.
                for (int i = 0; i <= (ergLength / 115); i++)
                {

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
                        _detailForm.listView1.Items.Add(itm4);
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
                        _detailForm.listView1.Items.Add(itm4);
                        c = c + 115;
                    }
                }
            }
        }

        private void GetVbDaten()
        {
            try
            {
                VOPservice vp = new VOPservice();
                vbArray vba = vp.getVBDaten(InternId1 + ":" + InternId2, AuthCode, BsId, wegen);
                // The service signals failure with Error == "Error"; then ev and titelinfo are
                // left untouched. Any exception is swallowed here and does not set HasDetailError.
                if (vba.Error != "Error")
                {
                    // A null evdatum shows as an empty field.
                    _detailForm.ev.Text = vba.evdatum ?? "";
                    // The text is split on '*', and every part after the first is appended to what
                    // titelinfo already holds, each part followed by a line break. "A*B*C" adds
                    // "B" and "C" on two lines, and a text without '*' adds nothing.
                    if (vba.text.Contains("*"))
                    {
                        string[] vbinfo = vba.text.Split('*');
                        int x = 0;
                        foreach (string vbpart in vbinfo)
                        {
                            if (x > 0)
                            {
                                _detailForm.titelinfo.Text += vbpart + "\r\n";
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
        /// Acts only when exactly one row is selected, and that row's Name is read as the invoice
        /// key. Any other selection gets the one-record message, and any exception, such as a Name
        /// that is not a number, is swallowed.
        /// </summary>
        private void KostenBuchen()
        {
            try
            {
                if (mainView.SelectedItems.Count == 1)
                {
                    // kRechnung is static and must be set before the form is built. PeachPuff
                    // marks a booked cost and is read again by ZaAendern, which maps it to (true,
                    // true, false). The window colour falls to its last branch.
                    vopKosten.kRechnung = Convert.ToInt32(mainView.SelectedItems[0].Name);
                    _vopKostenBuchen = new vopKosten(Action);
                    _vopKostenBuchen.ShowDialog();
                    // The static vopKosten.kosten is read after the modal dialog closes and
                    // decides the row colour; when it is false the row goes back to the window
                    // colour.
                    if (vopKosten.kosten)
                    {
                        mainView.SelectedItems[0].BackColor = Color.PeachPuff;
                    }
                    else { mainView.SelectedItems[0].BackColor = SystemColors.Window; }
                }
                else
                {
                    NurEinenDatensatzAuswaehlen();
                }

            }
            catch (Exception error) { }
        }

        /// <summary>
        /// Lets the user pick a secured payment method, then files each selected row again through
        /// insertBoniAuftrag, with three flags taken from the row's colour.
        /// </summary>
        private void ZaAendern()
        {
            sichereZahlartWaehlen frmzA = new sichereZahlartWaehlen();
            frmzA.ShowDialog();
            // An empty debitConnect.sichZahlArt after the dialog cancels the whole action, and
            // CheckAktion is skipped as well.
            if (debitConnect.sichZahlArt == "")
            {
                return;
            }
            else
            {
                // Colour to flags: GreenYellow gives (false, false, false); LightSalmon and
                // LightYellow give (true, false, false); PaleGreen gives (false, true, false);
                // SandyBrown and PeachPuff give (true, true, false); any other colour gives (true,
                // true, true).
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
                    // When the dialog's doWorkFlow is set, each row also gets a changed-order
                    // workflow entry, keyed by its Name read as a number.
                    if (frmzA.doWorkFlow == true)
                    {
                        Program.core.workflows.insertWorkFlowAuftragGeandert(Convert.ToInt32(itm.Name));
                    }
                }
            }
            // Runs once after all rows have been filed, so the available actions reflect the new
            // state.
            CheckAktion();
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
            // A sync starts only when the core's worker is not running, but the list is rebuilt in
            // both cases.
            if (Program.core.workerRunning().isRunning == false)
            {
                CheckSync("button");
            }
            ListeNeuAufbauen();
        }

        private void deletebtn_Click(object sender, EventArgs e)
        {
            // Same call as the context menu's ctx_Papierkorb_entfernen entry.
            MoveToPapierkorb();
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
            // "x" in KFirma means no company is selected.
            if (KFirma == "x")
            {
                MessageBox.Show("Bitte wählen Sie eine Firma aus");
                return;
            }
            else
            {
                try
                {
                    // Starts the gateway program from the Callorder folder under the startup path.
                    // Its first argument is the core's database settings string, encoded as UTF-8
                    // and then Base64; its second is userClass.mandDB, separated by a space.
                    ProcessStartInfo startInfo = new ProcessStartInfo(Application.StartupPath + "/Callorder/VELVENEX-Bonigateway.exe");

                    startInfo.WindowStyle = ProcessWindowStyle.Normal;
                    string stringtobase64 = Program.core.dbsettings.stringbuilder();
                    var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(stringtobase64);
                    string arg1 = System.Convert.ToBase64String(plainTextBytes);
                    startInfo.Arguments = arg1 + " " + userClass.mandDB;
                    System.Diagnostics.Process.Start(startInfo);
                }
                catch (Exception ex)
                {
                    // Any failure while building the arguments or starting the process only shows
                    // the support message.
                    MessageBox.Show("Bitte kontaktieren Sie den Support");

                }
            }
        }

        private void fzahlart_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the payment-method filter re-evaluates the available actions.
            CheckAktion();
        }

        private void mainView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps the selection counter label in step with mainView's selected rows.
            selectedpos.Text = "Ausgewählt : " + mainView.SelectedItems.Count.ToString();
        }
    }
}
