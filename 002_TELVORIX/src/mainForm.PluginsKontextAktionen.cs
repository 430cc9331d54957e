/*
 * Loads plugin DLLs from the plugins folder under the application's startup path and handles the
 * main list view's context-menu actions. initPlugins creates one late-bound object per DLL, stores
 * it in customPlugins by its PluginID and adds a menu entry whose Tag carries the plugin data for
 * the shared click handler. The action handlers read the rows selected in mainView and pass them
 * to send preparation, sync, trash, credit-check and clipboard routines. Most actions end with
 * checkAktion so the view matches the new state. The Boni handlers exchange data with their
 * dialogs through the gw_* fields and the static fields of velvenex_boniform.
 */
using BetterListViewExtensions;
using ComponentOwl.BetterListView;
using DebitConnectCore;
using TELVORIX.gatewayAPI;
using Microsoft.Win32;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime;
using System.Runtime.Serialization.Formatters;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms.VisualStyles;
namespace TELVORIX
{
    public partial class mainForm : Form
    {
        /// <summary>
        /// customPlugins is set to null first and only replaced once the directory listing
        /// succeeds. If the listing throws, the outer catch leaves it null, pluginCount stays 0 and
        /// the Plugins menu is hidden.
        /// </summary>
        private void initPlugins()
        {
            int pluginCount = 0;
            customPlugins = null;
            try
            {
                string[] filesFromDir = Directory.GetFiles(Application.StartupPath + ".\\plugins\\");
                customPlugins = new Dictionary<string, pluginInfodata>();
                this.pluginsToolStripMenuItem.DropDownItems.Clear();
                // The management entry is added when the folder holds any file at all, even if
                // none of them loads as a plugin. In that case the whole Plugins menu is still
                // hidden at the end.
                if (filesFromDir.Length > 0)
                {
                    ToolStripMenuItem verwaltungItem = new ToolStripMenuItem();
                    verwaltungItem.Click += new EventHandler(pluginVerwaltung);
                    verwaltungItem.Text = "Pluginverwaltung";
                    verwaltungItem.Name = "p_verwaltung";

                    this.pluginsToolStripMenuItem.DropDownItems.Add(verwaltungItem);
                }
                foreach (string filePath in filesFromDir)
                {
                    FileInfo fileInfo = new FileInfo(filePath);
                    // Each file has its own try, so one bad DLL does not stop the others from
                    // loading. If a DLL lacks the type pluginInfo.run, or lacks a matching
                    // three-argument constructor or any member used below, that file is skipped
                    // silently.
                    try
                    {
                        if (fileInfo.Extension == ".dll")
                        {
                            Type assemblyType = Assembly.LoadFrom(filePath).GetType("pluginInfo.run");
                            string premiumKey = "";
                            if (debitConnect.premiumKey != null) { premiumKey = debitConnect.premiumKey; }
                            // The instance is dynamic, so every member below is bound at runtime.
                            // A plugin must take (connection string, database, key) in its
                            // constructor and expose setWawi, vopLizenz, vopSecurityHandle, the
                            // descriptive properties, getPluginActive and PluginID.
                            dynamic pluginObject = Activator.CreateInstance(assemblyType, db.globalConnString, db.database, premiumKey);
                            pluginObject.setWawi(Core.neueJTLWawi);
                            // The constructor gets an empty string when no premium key is set.
                            // vopLizenz is assigned only when a key exists, so otherwise the
                            // plugin keeps its own default.
                            if (debitConnect.premiumKey != null)
                            {
                                pluginObject.vopLizenz = debitConnect.premiumKey;
                            }
                            pluginObject.vopSecurityHandle = debitConnect.ws_secure_token;
                            pluginInfodata pd = new pluginInfodata()
                            {
                                dllPfad = filePath,
                                hersteller = pluginObject.hersteller,
                                beschreibung = pluginObject.beschreibung,
                                hersteller_url = pluginObject.hersteller_url,
                                versionsinfo = pluginObject.versionsinfo,
                                pluginName = pluginObject.pluginName,
                                instance = pluginObject,
                                aktiv = pluginObject.getPluginActive(),
                                PluginID = pluginObject.PluginID
                            };
                            pluginCount++;
                            // Dictionary.Add throws on a PluginID that is already present. The
                            // per-file catch then skips that DLL before its menu item is created.
                            customPlugins.Add(pd.PluginID, pd);
                            ToolStripMenuItem plugin1 = new ToolStripMenuItem();
                            plugin1.Click += new EventHandler(pluginMainFunction);
                            // Tag gives pluginMainFunction the plugin data it needs, since all
                            // plugin items share that handler. Inactive plugins are still loaded
                            // and stored, but their item is hidden.
                            plugin1.Tag = pd;
                            plugin1.Text = pd.pluginName;
                            plugin1.Name = pd.PluginID;
                            plugin1.Visible = pd.aktiv;
                            this.pluginsToolStripMenuItem.DropDownItems.Add(plugin1);



                        }
                    }
                    catch (Exception)
                    {
                    }

                }



            }
            catch (Exception)
            {

            }
            // PluginMenus and the pluginsEnabled flag are only set up when at least one plugin was
            // counted.
            if (pluginCount > 0)
            {
                pluginsEnabled = true;
                pluginsToolStripMenuItem.Visible = true;
                PluginMenus();
            }
            else
            {
                pluginsToolStripMenuItem.Visible = false;
            }
        }
        /// <summary>
        /// Each send action follows the same three steps: prepare the selected rows, refresh the
        /// available actions, then check the queue with false.
        /// </summary>
        private void ctx_Auftrag_Mahnung_Click(object sender, EventArgs e)
        {
            maVorSend();
            checkAktion();
            checkWarteschlange(false);
        }

        private void ctx_Auftrag_Inkasso_Click(object sender, EventArgs e)
        {
            inVorSend();
            checkAktion();
            checkWarteschlange(false);
        }


        private void ctx_Zahlungserinnerung_Click(object sender, EventArgs e)
        {
            zeVorSend();
            checkAktion();
            checkWarteschlange(false);
        }
        /// <summary>
        /// The body is the same as ctx_Auftrag_Mahnung_Click, and ctx_Inkasso_Click below matches
        /// ctx_Auftrag_Inkasso_Click, so two menu entries lead to each send path.
        /// </summary>
        private void ctx_Mahnung_Click(object sender, EventArgs e)
        {
            maVorSend();
            checkAktion();
            checkWarteschlange(false);
        }

        private void ctx_Inkasso_Click(object sender, EventArgs e)
        {
            inVorSend();
            checkAktion();
            checkWarteschlange(false);
        }

        private void ctx_Akteneinsicht_Click(object sender, EventArgs e)
        {
            getDetail();
        }
        /// <summary>
        /// For each selected row, the invoice's order is set to status 95 in vopAuftrag and lastLea
        /// is reset to 0 in vopStatus, matched on firm, mandant and invoice. After that,
        /// checkSync("button") runs and the view is rebuilt.
        /// </summary>
        private void ctx_Auftrag_Synch_Click(object sender, EventArgs e)
        {
            if (mainView.SelectedItems.Count > 0)
            {
                foreach (BetterListViewItem i in mainView.SelectedItems)
                {
                    int firma;
                    int kRechnung;
                    // kFirma and the row Name must both parse as integers, or the row is skipped.
                    // If kFirma is not numeric, every row is skipped, but the refresh below still
                    // runs.
                    if (!int.TryParse(kFirma, out firma) || !int.TryParse(i.Name, out kRechnung)) { continue; }
                    Program.core.dbsettings.insertSQL("use eazybusiness; update dbo.vopAuftrag set nVOPStatus = 95 where kFirma = " + firma + " AND kMandant = " + mandID + " and kRechnung = " + kRechnung);

                    Program.core.dbsettings.insertSQL("use eazybusiness ; update dbo.vopStatus set lastLea = 0 where kMandant = " + mandID + " AND kFirma = " + firma + " and kRechnung = " + kRechnung);

                }
                checkSync("button");
                subAction = "neu";
                clearfunc();
                getColumns();
                checkAktion();

            }


        }
        private void ctx_Papierkorb_Wiederherstellen_Click(object sender, EventArgs e)
        {
            reinsertFromPapierKorb();

        }

        private void ctx_Papierkorb_Trash_Click(object sender, EventArgs e)
        {
            deleteFromPapierKorb();
        }

        private void ctx_Papierkorb_entfernen_Click(object sender, EventArgs e)
        {
            moveToPapierKorb();
        }

        /// <summary>
        /// The first selected row's Name is the key into auskuenfte. An art of 2 opens the PDF
        /// page, and any other value opens the result page, both in the default browser. No
        /// selection, an unknown key or a non-numeric art throws, and the catch swallows it without
        /// any message.
        /// </summary>
        private void auskunftAnsehenToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                if (Convert.ToInt32(auskuenfte[mainView.SelectedItems[0].Name].art) == 2)
                {
                    Process.Start("https://gateway.draverex.de/custom/schnittstellen/creditsafe/pdf.php?id=" + auskuenfte[mainView.SelectedItems[0].Name].id);
                }
                else
                {
                    Process.Start("https://gateway.draverex.de/custom/schnittstellen/schufa/result.php?id=" + auskuenfte[mainView.SelectedItems[0].Name].id);
                }

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// The login dialog decides gw_login, which is read after it closes. The project list from
        /// the gateway is checked next, and the credit-check dialog only starts when the first
        /// entry has no Error.
        /// </summary>
        private void ctx_Boni_Privat_Click(object sender, EventArgs e)
        {
            if (mainView.SelectedItems.Count > 0)
            {

                boniLoginForm lf = new boniLoginForm(1);
                lf.ShowDialog();


                if (gw_login)
                {
                    VOPservice gateway = new VOPservice();
                    projectZeile[] erg = new projectZeile[6000];
                    erg = gateway.getProject(gw_User, gw_passwd, "0");
                    DataTable dt = new DataTable();
                    if (erg[0].Error == null)
                    {
                        // action is set before the constructor runs. The count, progress and
                        // order-ID list are static and are set before ShowDialog, so the dialog
                        // sees them when it opens.
                        velvenex_boniform.action = "Privat";
                        autoBoni = new velvenex_boniform(true);
                        velvenex_boniform.gesamtBoni = mainView.SelectedItems.Count;
                        velvenex_boniform.fertigBoni = 0;
                        List<int> l = new List<int>();
                        foreach (BetterListViewItem i in mainView.SelectedItems)
                        {
                            // Convert.ToInt32 throws if a row Name is not numeric, and nothing
                            // here catches it.
                            l.Add(Convert.ToInt32(i.Name));
                        }
                        velvenex_boniform.kBestellung = l;
                        autoBoni.ShowDialog();
                    }
                    else if (erg[0].Error == "Bitte definieren Sie zuerst ihre Projekte.")
                    {
                        // The error text reporting missing projects gets its own message and opens
                        // the gateway start page. Any other error shows only the generic code.
                        MessageBox.Show(null, "Sie haben derzeit noch keine Projekte definiert.", "Fehlende Projekte", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Process.Start("https://gateway.draverex.de/");
                    }
                    else
                    {
                        MessageBox.Show(null, "#ERR00001", "Unbekannter Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                }



                checkAktion();
                // Login state and credentials are cleared whether or not the login or the check
                // succeeded, so every run asks for the login again.
                gw_login = false;
                gw_User = null;
                gw_passwd = null;
            }
            else
            {
                MessageBox.Show("Bitte einen Datensatz auswählen");
            }
        }

        /// <summary>
        /// Same flow as ctx_Boni_Privat_Click, but without the project check. The dialog is built
        /// with false and action "Firma".
        /// </summary>
        private void ctx_Boni_Firmen_Click(object sender, EventArgs e)
        {

            if (mainView.SelectedItems.Count > 0)
            {
                boniLoginForm lf = new boniLoginForm(1);
                lf.ShowDialog();

                if (gw_login)
                {
                    velvenex_boniform.action = "Firma";
                    autoBoni = new velvenex_boniform(false);
                    velvenex_boniform.gesamtBoni = mainView.SelectedItems.Count;
                    velvenex_boniform.fertigBoni = 0;
                    List<int> l = new List<int>();
                    foreach (BetterListViewItem i in mainView.SelectedItems)
                    {
                        l.Add(Convert.ToInt32(i.Name));
                    }
                    velvenex_boniform.kBestellung = l;
                    autoBoni.ShowDialog();
                }

                checkAktion();
                gw_login = false;
                gw_User = null;
                gw_passwd = null;
            }
            else
            {
                MessageBox.Show("Bitte einen Datensatz auswählen");
            }
        }

        private void zahlartÜbernehmenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            sichereZahlartWaehlen szw = new sichereZahlartWaehlen();
            szw.ShowDialog();
            // A cancelled dialog leaves sichZahlArt empty; then nothing is written, as in
            // zAAendern.
            if (debitConnect.sichZahlArt == "")
            {
                return;
            }

            // The row's background colour selects the two flags passed to insertBoniAuftrag; the
            // last argument is always false. GreenYellow gives (false,false), LightSalmon and
            // LightYellow give (true,false), PaleGreen gives (false,true), and SandyBrown and
            // PeachPuff give (true,true). Rows in any other colour are not written.
            foreach (BetterListViewItem item in mainView.SelectedItems)
            {
                if (item.BackColor == Color.GreenYellow) { debitConnect.insertBoniAuftrag(item.Name, false, false, false); }
                if (item.BackColor == Color.LightSalmon) { debitConnect.insertBoniAuftrag(item.Name, true, false, false); }
                if (item.BackColor == Color.LightYellow) { debitConnect.insertBoniAuftrag(item.Name, true, false, false); }
                if (item.BackColor == Color.PaleGreen) { debitConnect.insertBoniAuftrag(item.Name, false, true, false); }
                if (item.BackColor == Color.SandyBrown) { debitConnect.insertBoniAuftrag(item.Name, true, true, false); }
                if (item.BackColor == Color.PeachPuff) { debitConnect.insertBoniAuftrag(item.Name, true, true, false); }
            }

            checkAktion();


        }

        private void ctx_AlleAuswaehlen_Click(object sender, EventArgs e)
        {
            // Replaces the current selection with every item in the list. Focus then returns to
            // the list, so the selection can be used at once.
            this.mainView.SelectedItems.Set(this.mainView.Items);
            mainView.Focus();
        }


        private void ctx_Werkzeuge_CSV_Click(object sender, EventArgs e)
        {
            exportCSV();
        }

        private void ctx_Werkzeuge_Zwischenablage_RGNR_Click(object sender, EventArgs e)
        {
            copyToClipBoard();
        }



        private void ctx_Werkzeuge_Zwischenablage_KDNR_Click(object sender, EventArgs e)
        {
            // Needs exactly one selected row, whose Tag must be an lvItemData. Any other count
            // shows the single-row hint instead.
            if (mainView.SelectedItems.Count == 1)
            {
                lvItemData lvData = (lvItemData)mainView.SelectedItems[0].Tag;
                string strToClip = lvData.cKundenNr;
                Clipboard.SetData(DataFormats.Text, strToClip);
                Clipboard.SetText(strToClip);
                MessageBox.Show("Die Kundennummer " + lvData.cKundenNr + " befindet sich in ihrer Zwischenablage.", "Kopieren", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                nurEinenDatensatzAuswaehlen();
            }
        }

        private void ctx_Werkzeuge_Zwischenablage_ADDRKD_Click(object sender, EventArgs e)
        {
            if (mainView.SelectedItems.Count == 1)
            {

                lvItemData lvData = (lvItemData)mainView.SelectedItems[0].Tag;
                // Builds an address block of four lines joined by \n: first name and surname,
                // street, postcode and town, then phone. The same text is shown in the
                // confirmation message.
                string strToClip = lvData.cVorname + " " + lvData.cName + "\n" + lvData.cStrasse + "\n" + lvData.cPLZ + " " + lvData.cOrt + "\n" + lvData.cTel;

                Clipboard.SetData(DataFormats.Text, lvData.cKundenNr);
                Clipboard.SetText(strToClip);
                MessageBox.Show("Die Kundendaten \n" + strToClip + " befindet sich in ihrer Zwischenablage.", "Kopieren", MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            else
            {
                nurEinenDatensatzAuswaehlen();
            }
        }

    }
}
