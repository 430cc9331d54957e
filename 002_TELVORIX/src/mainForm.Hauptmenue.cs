/*
 * Menu and button handlers for the main window, mostly acting on the rows selected in mainView.
 * Most handlers read the selection, pass each row's Name as a record key or its Tag as lvItemData
 * to helpers and database methods on Program.core, and then call checkAktion. Logout and the
 * registration and license dialogs share one teardown sequence: outside demo mode they set
 * debitConnect.stopWorker, then clear login and call enableAll. Plugin handling switches six
 * layout panels on or off through bpluginMode and runs the plugin stored under the "PRIVERELS"
 * key. A CSV export writes the selected rows and their child rows to a file the user chooses.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Net.Sockets;
using System.IO;
using System.Diagnostics;
using DebitConnectCore;
using DebitConnectCore.forms;
using System.Data.SqlClient;
using System.Data;
using DebitConnectCore.JtlRechte;
using DebitConnectCore.net;
using ComponentOwl.BetterListView;

namespace TELVORIX
{
    public partial class mainForm : Form
    {
        /// <summary>
        /// Keeps the current payment method; all it does is run checkAktion again.
        /// </summary>
        private void zahlartBeibehaltenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            checkAktion();
        }
        /// <summary>
        /// For each selected row, inserts one log row keyed by the row's Name as kBestellung, then
        /// writes a logbook entry for it. checkAktion runs once, after all rows are done. With no
        /// selection, nothing is written and only checkAktion runs.
        /// </summary>
        private void ausListeEntfernenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string strSql = "";
            foreach (BetterListViewItem lst in mainView.SelectedItems)
            {                    
                // The statement is rebuilt from scratch on every pass, so each selected row gets
                // its own separate INSERT.
                strSql = "INSERT INTO [eazybusiness].[dbo].[belmefenBoniLog] ";
                strSql+=" ([kMandant] ";
                strSql+="  ,[kFirma] ";
                strSql+="  ,[kBestellung] ";
                strSql+=" ,[cScorebereich] ";
                strSql+="  ,[cScorewert] ";
                strSql+="  ,[cArt] ";
                strSql+="  ,[cBewertung] ";
                strSql+="  ,[cNachbehandlung] ";
                strSql+="   ,[cNachbehandlungID],[cHide],[kKunde]) ";
                strSql+="  VALUES ";
                 strSql+="          ("+userClass.mandID.ToString()+" ";//kMandant
                strSql+="    ,"+userClass.kFirma+" ";//kFirma
                strSql+="    ,"+lst.Name+" ";//kBestellung
                strSql+="    ,'0' ";//cScorebereich
                strSql+="    ,'0' ";//cScorewert
                strSql+="    ,0 ";//cArt
                // The log row is marked with cBewertung ':delete' and cHide 1. Score fields, cArt,
                // cNachbehandlungID and kKunde are set to zero.
                strSql+="    ,':delete' ";//cBewertung
                strSql+="    ,'Nein' ";//cNachbehandlung
                strSql+="    ,0,1,0) ";//cNachbehandlungID, cHide, kKunde
                Program.core.dbsettings.insertSQL(strSql);              
                // The logbook entry uses today's date without a time and the same row Name as the
                // inserted log row.
                Program.core.dbsettings.insertLogBuch(userClass.mandID.ToString(), userClass.userID, "Bonitätsprüfung", userClass.kFirma, lst.Name, "Bestellung Ignoriert", DateTime.Today.ToString(), "1"); //Beschreibung Änderungsliste
            }
            checkAktion();
        }

        /// <summary>
        /// Logs the user out. In demo mode the worker flag is left alone, but login is still
        /// cleared and enableAll still runs.
        /// </summary>
        private void abmelden_Click(object sender, EventArgs e)
        {

            if (!demoLogin)
            {
                debitConnect.stopWorker = true;
              
            }
            login = false;
            enableAll();
        }


        private void schliessenToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            // Exits only if the user confirms with Yes. Any other answer leaves the application
            // running.
            if (MessageBox.Show("Möchten Sie DebitConnect wirklich schliessen?", "DebitConnect Beenden", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                Application.Exit();             
            }           
        }

        private void spaltensortierungToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // userID is converted to int for the dialog. A non-numeric value would throw here
            // before the dialog opens.
            sortForm sf = new sortForm(mandID, Convert.ToInt32(userID));
            if (sf.ShowDialog() == DialogResult.OK)
            {
                // comeFromTreeView is true only while the reload runs and is reset afterwards.
                // Nothing is reloaded if the dialog is not confirmed with OK.
                this.comeFromTreeView = true;
                this.subAction = "neu";
                clearfunc();
                getColumns();
                checkAktion();
                this.comeFromTreeView = false;
            }
        }

        private void spaltensortierung_demo_Click(object sender, EventArgs e)
        {
            sortFormDemo sf = new sortFormDemo();
            sf.ShowDialog();
        }

        private void registrierungToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            // After the registration dialog closes, the handler regenerates login data, then
            // refreshes VOP ids and settings. These steps run in that order whatever the dialog's
            // result.
            regForm ro = new regForm(userClass.mandDB, userClass.userID, userClass.mandID);
            ro.ShowDialog();
            Program.core.config.generatevopLoginData();
            getVOPids();
            getSettings();
            // If the dialog set debitConnect.neustart, the handler runs the same sequence as
            // abmelden_Click to force a fresh login.
            if(debitConnect.neustart)
            {
                if (!demoLogin)
                {
                    debitConnect.stopWorker = true;

                }
                login = false;
                enableAll();
            }
        }

        private void registrierung_demo_Click(object sender, EventArgs e)
        {
            regFormDemo rt = new regFormDemo();
            rt.ShowDialog();
        }

        private void lizenzinformationenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The license dialog needs at least one registered company in belmefenLoginData.
            // Otherwise the user is told to register first.
            if (userClass.belmefenLoginData.Count < 1)
            {
                MessageBox.Show("Bitte Registrieren Sie zuerst eine Firma");
                return;
            }
            lizenz l = new lizenz();
            l.ShowDialog();
            // Like registration, a license change that sets neustart logs the user out with the
            // logout sequence.
            if (debitConnect.neustart)
            {
                if (!demoLogin)
                {
                    debitConnect.stopWorker = true;

                }
                login = false;
                enableAll();
            }

            
        }
        
        /*automatischer prüfung auf Update*/
        private void checkUpdate()
        {
            // Runs without user interaction. An update dialog appears only when MustUpdate is
            // true, and any exception is swallowed, so a failed check stays silent.
            try
            {
                if(new UpdForm().MustUpdate)
                {
                    updater up = new updater();
                    up.ShowDialog();
                }
            }
            catch(Exception)
            { }
        }
       
        private void updateToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            // The manual variant reports both outcomes: no update available, or a retry message
            // when the check throws.
            try
            {
                if(new UpdForm().MustUpdate)
                {
                   updater up = new updater();
                    up.ShowDialog();
                }
                else
                {
                    MessageBox.Show("Keine Updates verfügbar");
                }
            }
            catch(Exception)
            {
                MessageBox.Show("Bitte versuchen Sie es später nocheinmal");
            }
        }

        private void warteschlangeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            checkWarteschlange(true);
        }

        private void überToolStripMenuItem_Click(object sender, EventArgs e)
        {
            info i = new info();
            i.ShowDialog();
        }

        private void kostenEinbuchenToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            // Costs are booked for exactly one row. No selection and several selected rows each
            // stop with their own message.
            if (mainView.SelectedItems.Count < 1)
            {
                MessageBox.Show("Bitte einen Datensatz auswählen");
                return;
            }
            if (mainView.SelectedItems.Count == 1)
            {
                kostenBuchen();
            }
            else if (mainView.SelectedItems.Count > 1)
            {
                MessageBox.Show("Kosten müssen manuell gebucht werden. Bitte nur einen Datensatz auswählen", "Kosten buchen", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void inkassoübergabeToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            // Starts the collection order for the selection, then calls checkAktion.
            nurInkassoBeauftragen();
            checkAktion();
        }

        private void entfernenToolStripMenuItem5_Click(object sender, EventArgs e)
        {
            moveToPapierKorb();
        }       

        private void auskunftAnsehenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
            if (mainView.SelectedItems.Count < 1)
            {
                MessageBox.Show("Bitte einen Datensatz auswählen");
                return;
            }
            // This needs exactly one selected row whose key exists in auskuenfte. Type 2 opens the
            // PDF report endpoint, and every other type opens the result page. A row without a
            // report opens nothing, as in the context menu.
            if (!auskuenfte.ContainsKey(mainView.SelectedItems[0].Name))
            {
                return;
            }
            if (Convert.ToInt32(auskuenfte[mainView.SelectedItems[0].Name].art) == 2)
            {
                System.Diagnostics.Process.Start("https://gateway.credit-reports.example/custom/schnittstellen/creditsafe/pdf.php?id=" + auskuenfte[mainView.SelectedItems[0].Name].id);
            }
            else
            {
                System.Diagnostics.Process.Start("https://gateway.credit-reports.example/custom/schnittstellen/schufa/result.php?id=" + auskuenfte[mainView.SelectedItems[0].Name].id);
            }
            
        }

        private void rechnungenToolStripMenuItem_Click(object sender, EventArgs e)
        {
   
        }

        private void nurInkasso_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        private void onlinesupportToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void kopierenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            copyToClipBoard();
        }

        private void emaileinstellungenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string strSql = "";
            // Any ']' in the database name is doubled, so the name stays inside the bracket
            // quoting. For example, "a]b" becomes "[a]]b]". A null name becomes "[]".
            strSql += "use [" + (userClass.mandDB ?? "").Replace("]", "]]") + "]  SELECT kEMailEinstellungen from dbo.tEMailEinstellung where kFirma = @kFirma";
            SqlConnection cn = new SqlConnection(stringbuilder());
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = strSql;
            cmd.CommandType = CommandType.Text;
            cmd.Parameters.AddWithValue("@kFirma", userClass.kFirma);
            cmd.Connection = cn;
            cn.Open();
            // The reader only counts matching rows; their values are never read.
            SqlDataReader sqlRe = cmd.ExecuteReader();
            int i = 0;
            while (sqlRe.Read())
            {
                i++;
            }
            sqlRe.Close();
            cn.Close();

            // With no email settings row for the company, the handler warns the user and does not
            // open the setup dialog.
            if(i<1)
            {
                MessageBox.Show("Bitte hinterlegen Sie ihre E-Maileinstellungen in Ihrer JTL-Wawi", "E-Maileinstellungen", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The setup dialog receives the current text of comboBox1.
            emailsetup em = new emailsetup(comboBox1.Text);
            em.ShowDialog();
        }

        private void musterToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void hilfeToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Opens the support page with the system's default handler for the address.
            System.Diagnostics.Process.Start("https://www.debt-service.example/support");

        }

        private void button2_Click_1(object sender, EventArgs e)
        {
          
        }

        private void quicksupportToolStripMenuItem_Click(object sender, EventArgs e)
        {          
            try
            {
                // Starts a remote support executable from the current working directory, so the
                // call depends on that directory at the moment of the click. A start failure shows
                // a message instead of throwing.
                System.Diagnostics.Process.Start(Environment.CurrentDirectory + "\\TeamViewerQS.exe");
            }
            catch(Exception)
            {
                MessageBox.Show("Die Fernwartung konnte nicht gestartet werden");
            }
        }

        private void fehlerberichtToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void synchronisierenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // For each selected row, keyed by its Name as kRechnung for the current firm and
            // mandant, sets nBELMEFENStatus to 95 and resets lastLea to 0. Afterwards the handler
            // runs checkSync and the column reload once. With nothing selected, nothing happens.
            if (mainView.SelectedItems.Count > 0)
            {
                foreach(BetterListViewItem lst in mainView.SelectedItems)
                {
                    Program.core.dbsettings.insertSQL("use eazybusiness; update dbo.belmefenAuftrag set nBELMEFENStatus = 95 where kFirma = "+kFirma+" AND kMandant = "+mandID.ToString() +" and kRechnung = "+ lst.Name);
                    Program.core.dbsettings.insertSQL("use eazybusiness ; update dbo.belmefenStatus set lastLea = 0 where kMandant = "+mandID.ToString() +" AND kFirma = "+kFirma+" and kRechnung = "+ lst.Name);
                }
                checkSync("button");
                subAction = "neu";
                clearfunc();
                getColumns();
                checkAktion();
            }
        }

        private void button2_Click_2(object sender, EventArgs e)
        {
           
        }

        private void button2_Click_3(object sender, EventArgs e)
        {
            // Opens the payment method dialog and calls checkAktion after it closes, whatever the
            // result.
            setZahlarten z = new setZahlarten();
            z.ShowDialog();
            checkAktion();
        }

        private void deleteMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            
        }

        private void ausDieserListeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
        }

        private void ausAllenListenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
        }

        private void direkteMahnungsübergabeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Runs the reminder hand-over and then switches the view with zeVor.
            // direkteMahnungübergabeToolStripMenuItem_Click does the same but follows with zeEr.
            maVorSend();
            zeVor();
        }

        private void aLFJTLToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void pluginMode()
        {
            // Disables the six layout panels and sets bpluginMode. The guard makes a second call a
            // no-op until DebitConnectMode runs.
            if (!bpluginMode)
            {
                tableLayoutPanel3.Enabled = false;
                tableLayoutPanel4.Enabled = false;
                tableLayoutPanel5.Enabled = false;
                tableLayoutPanel6.Enabled = false;
                tableLayoutPanel8.Enabled = false;
                tableLayoutPanel9.Enabled = false;
                bpluginMode = true;
            }
        }

        private void DebitConnectMode()
        {
            // The reverse of pluginMode: re-enables the same six panels only if plugin mode is
            // active, then clears the flag.
            if (bpluginMode)
            {
                tableLayoutPanel3.Enabled = true;
                tableLayoutPanel4.Enabled = true;
                tableLayoutPanel5.Enabled = true;
                tableLayoutPanel6.Enabled = true;
                tableLayoutPanel8.Enabled = true;
                tableLayoutPanel9.Enabled = true;
                bpluginMode = false;
            }
        }

        private void debitToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void debitToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            DebitConnectMode();
        }

        private void showALF()
        {
            // Hides the main window while the plugin runs and shows it again afterwards. Show and
            // checkAktion also run if the plugin throws, because the exception is logged under
            // "ALF" and not rethrown.
            this.Hide();
            try
            {
               // Rights are set before runPlugin, which receives the database name, user, firm and
               // mandant.
               customPlugins["PRIVERELS"].instance.initRechte(userClass.JTLUserRechte.GetRecht(Rechte.PLUGIN_SHOW_VIEW), userClass.JTLUserRechte.GetRecht(Rechte.PLUGIN_EXEC_)); 
               customPlugins["PRIVERELS"].instance.runPlugin(userClass.mandDB, userClass.userID, kFirma, userClass.mandID.ToString()); 
            }
            catch(Exception ex)
            {
                Program.core.dbsettings.logExceptions(ex, false, "ALF", "0");
            }
            this.Show();
            checkAktion();
        }

        private void alfjtl_Click(object sender, EventArgs e)
        {
            showALF();
        }

        private void rechnungAnBELMEFENToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
        }

        private void exportCSV()
        {
            // The wait cursor is restored at the end on both paths, because the catch block does
            // not return.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                int start = 0;
                string csvTitle = "";
                
                // Nothing is exported without a selection; the user gets a prompt instead.
                if (mainView.SelectedItems.Count > 0)
                {
                    // The action chooses the default file name. An action not listed leaves
                    // csvTitle empty, so the suggested name is just ".csv".
                    switch (action)
                    {
                        case "zeVor":
                            csvTitle = "Zahlungserinnerung_vorschlagsliste";
                            break;
                        case "zeEr":
                            csvTitle = "Zahlungserinnerung_versand";
                            break;
                        case "maVor":
                            csvTitle = "Mahnung_vorschlagsliste";
                            break;
                        case "maErl":
                            csvTitle = "Mahnung_erledigt";
                            break;
                        case "inErl":
                            csvTitle = "Inkasso_erledigt";
                            break;
                        case "inVor":
                            csvTitle = "Inkasso_vorschlagliste";
                            break;
                        case "inBear":
                            // In the "inBear" view the first column is skipped. For example, with
                            // 4 columns only columns 1 to 3 go into the header and rows.
                            start = 1;
                            csvTitle = "Inkasso_bearbeitung";
                            break;
                    }
                    string csvValues = "";
                    string csvValues2 = "";
                    string csvHead = "";

                    // The column count is read once and bounds the header loop and both value
                    // loops.
                    int intAnzahl = mainView.Columns.Count;

                    for (int l = start; l < intAnzahl; l++)
                    {
                        if (l < mainView.Columns.Count)
                        {
                            // Each header cell is followed by ";", and the header ends with CRLF.
                            csvHead += mainView.Columns[l].Text + ";";
                        }
                        else
                        {
                            csvHead += mainView.Columns[l].Text;
                        }
                    }
                    csvHead += "\r\n";
                    foreach (BetterListViewItem lst in mainView.SelectedItems)
                    {
                        // csvValues holds only the current row's child lines and is cleared for
                        // each selected row. csvValues2 keeps growing over the whole selection.
                        csvValues = "";
                        for (int i = start; i < intAnzahl; i++)
                        {
                            if (i < mainView.Columns.Count)
                            {
                                // Takes the row's own cell texts from the start column on, each
                                // followed by ";".
                                csvValues2 += lst.SubItems[i].Text + ";";
                            }
                            else
                            {
                                csvValues2 += lst.SubItems[i].Text;
                            }
                        }
                        // Each child row becomes its own line, ending in CRLF.
                        foreach (BetterListViewItem lst2 in lst.ChildItems)
                        {
                            for (int i = start; i < intAnzahl; i++)
                            {
                                if(i< mainView.Columns.Count)
                                {
                                    csvValues += lst2.SubItems[i].Text + ";";
                                }
                                else
                                {
                                    csvValues += lst2.SubItems[i].Text;
                                }
                            }
                            csvValues += "\r\n";
                        }
                        // Appends the parent line and its child lines. The output runs parent
                        // line, child lines, next parent line, and so on.
                        csvValues2 = csvValues2 + "\r\n" + csvValues;
                    }
                    SaveFileDialog dlg = new SaveFileDialog();
                    dlg.Filter = "*.csv|";
                    dlg.Title = "CSV-Export DebitConnect";
                    dlg.FileName = csvTitle + ".csv";
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        if (dlg.FileName != "")
                        {
                            // Writes header and rows as UTF-8, then opens the file with its
                            // default application.
                            File.WriteAllText(dlg.FileName, csvHead + csvValues2,Encoding.UTF8);
                            System.Diagnostics.Process.Start(dlg.FileName);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Bitte Markieren Sie die zu Exportierenden Datensätze");
                }
            }
            catch(Exception)
            {
                // Any exception during the export shows one generic error message, and no partial
                // file is opened.
                MessageBox.Show("Fehler beim Exportieren");
            }
            Cursor.Current = Cursors.Default;
        }

        private void button2_Click_4(object sender, EventArgs e)
        {
            exportCSV();
        }

        private void setNotiz()
        {
            // Notes can be edited for exactly one selected row, keyed by its Name. The notiz menu
            // items all route through this method. checkAktion runs after the dialog closes.
            if (mainView.SelectedItems.Count == 1)
            {

                Notiz no = new Notiz(mainView.SelectedItems[0].Name);
                no.ShowDialog();
                checkAktion();
            }
            else
            {
                nurEinenDatensatzAuswaehlen();
            }

        }

        private void notizenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setNotiz();
        }

        private void notizenToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            setNotiz();
        }

        private void ttNotice(object sender, BetterListViewItemMouseHoverEventArgs e)
        {
         
        }

        private void notizenToolStripMenuItem3_Click(object sender, EventArgs e)
        {
            setNotiz();
        }

        private void notizenToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            setNotiz();
        }

        private void notizenToolStripMenuItem4_Click(object sender, EventArgs e)
        {
            setNotiz();
        }

        private void bereinigenToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void nachrichtAnBELMEFENToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Sends a message only when exactly one row is selected, passing its Tag as lvItemData
            // and its Name. Otherwise the handler does nothing and gives no prompt.
            if (mainView.SelectedItems.Count == 1)
            {
                nachichtSB nsb = new nachichtSB((lvItemData)mainView.SelectedItems[0].Tag, mainView.SelectedItems[0].Name);
                nsb.ShowDialog();
            }
        }

        private void mStopp_SelectedIndexChanged(object sender, EventArgs e)
        {
            checkAktion();
        }

        private void sperreAufhebenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            kunde_entsperren();
        }

        private void kunde_entsperren()
        {
            try
            {
                if (mainView.SelectedItems.Count == 1)
                {
                    lvItemData ldt = (lvItemData)mainView.SelectedItems[0].Tag;
                    // Only rows with a lock level above 0 are unlocked. A level of 0 with one
                    // selected row ends silently.
                    if (Convert.ToInt32(ldt.sperreLevel) > 0)
                    {
                        // A result above 0 from entsperreKunde counts as success. Any other result
                        // asks the user to unlock the customer by hand.
                        if (Program.core.auftrag.entsperreKunde(Convert.ToInt32(ldt.kRechnung), Convert.ToInt32(ldt.sperreLevel)) > 0)
                        {
                            MessageBox.Show("Kunde wurde entsperrt");
                            checkAktion();
                        }
                        else
                        {
                            MessageBox.Show("Kunde konnte nicht entsperrt werden, bitte Manuell entsperren");
                        }
                    }
                }
                else
                {
                    nurEinenDatensatzAuswaehlen();
                }
            }
            catch(Exception)
            { 
                
            }
        }

        private void direkteMahnungübergabeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            maVorSend();
            zeEr();
        }

        private void rechnungsNrInZwischenablageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
        }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            globalMenu.Refresh();
        }

        private void notizenToolStripMenuItem5_Click(object sender, EventArgs e)
        {
            setNotiz();
        }

        private void PluginMenus()
        {
            try
            {
                // The ALF entry's visibility follows the "PRIVERELS" plugin's aktiv flag.
                alfjtl.Visible = customPlugins["PRIVERELS"].aktiv;
                foreach(ToolStripMenuItem item in pluginsToolStripMenuItem.DropDownItems)
                {
                    // Every plugin menu item except "p_verwaltung" is shown or hidden by the aktiv
                    // flag of the plugin whose key equals the item's Name.
                    if (item.Name != "p_verwaltung")
                    {
                        item.Visible = customPlugins[item.Name].aktiv;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
