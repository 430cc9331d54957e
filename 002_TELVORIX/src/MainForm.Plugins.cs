/*
 * Loads plug-in assemblies into the main window's plugin menu and handles several menu actions of
 * that window. InitPlugins fills CustomPlugins keyed by each plugin's PluginID and adds one menu
 * item per plugin whose Tag holds its data. PluginMenus then sets each item's visibility from the
 * entry's aktiv flag, and ShowAlf drives the plugin keyed "PRIVERELS" directly. The other handlers
 * open dialogs for the update check, a note, unlocking a customer, column order and registration,
 * and several refresh the shown list through CheckAktion afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DebitConnectCore;
using static DebitConnectCore.JtlRechte;

namespace TELVORIX
{
    /// <summary>
    /// Plug-ins, the update check, unlocking a customer, an invoice's note, and the column-order
    /// and registration menu items, taken over from the older mainForm.Hauptmenue.cs and
    /// mainForm.PluginsKontextAktionen.cs.
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// Rebuilds the plugin menu from every .dll in the folder "plugins" beside the program.
        /// Each plugin must expose a type "pluginInfo.run" with a constructor taking connection
        /// string, database and premium key.
        /// </summary>
        private void InitPlugins()
        {
            // Counts only plugins that got past construction, so a folder holding files that are
            // not plugins still leaves the menu hidden below.
            int pluginCount = 0;
            // Cleared first so that, if the folder cannot be read, CustomPlugins stays null and
            // the menu is hidden below.
            CustomPlugins = null;
            try
            {
                string[] filesFromDir = Directory.GetFiles(Path.Combine(Core.WorkingDir, "plugins"));
                CustomPlugins = new Dictionary<string, pluginInfodata>();
                this.pluginsToolStripMenuItem.DropDownItems.Clear();
                // The management entry is added whenever the folder holds any file, even if no
                // plugin loads; its Name "p_verwaltung" is what PluginMenus skips.
                if (filesFromDir.Length > 0)
                {
                    ToolStripMenuItem verwaltungItem = new ToolStripMenuItem();
                    verwaltungItem.Click += new EventHandler(PluginVerwaltung);
                    verwaltungItem.Text = "Pluginverwaltung";
                    verwaltungItem.Name = "p_verwaltung";

                    this.pluginsToolStripMenuItem.DropDownItems.Add(verwaltungItem);
                }
                foreach (string filePath in filesFromDir)
                {
                    FileInfo fileInfo = new FileInfo(filePath);
                    // A failure in one file (no such type, a constructor mismatch, a missing
                    // member on the dynamic object, a duplicate PluginID) skips only that file;
                    // loading goes on with the next one.
                    try
                    {
                        // The comparison is ordinal and case-sensitive, so a file ending in ".DLL"
                        // is not loaded.
                        if (fileInfo.Extension == ".dll")
                        {
                            // GetType returns null when the assembly has no "pluginInfo.run";
                            // CreateInstance then throws and the catch below skips the file.
                            Type assemblyType = Assembly.LoadFrom(filePath).GetType("pluginInfo.run");
                            string premiumKey = "";
                            if (debitConnect.premiumKey != null) { premiumKey = debitConnect.premiumKey; }
                            // The instance is dynamic, so every member used below is bound at run
                            // time; a plugin lacking one of them throws at that point.
                            dynamic pluginObject = Activator.CreateInstance(assemblyType, db.globalConnString, db.database, premiumKey);
                            pluginObject.setWawi(Core.neueJTLWawi);
                            if (debitConnect.premiumKey != null)
                            {
                                pluginObject.vopLizenz = debitConnect.premiumKey;
                            }
                            // The security token is handed to every plugin, while vopLizenz is set
                            // only when a premium key exists.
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
                            // pluginCount is raised before Add, so with two DLLs sharing one
                            // PluginID the count is 2 but Add throws for the second, which gets
                            // neither an entry nor a menu item.
                            pluginCount++;
                            CustomPlugins.Add(pd.PluginID, pd);
                            ToolStripMenuItem plugin1 = new ToolStripMenuItem();
                            plugin1.Click += new EventHandler(PluginMainFunction);
                            // The Tag carries the plugin's data so the shared handler
                            // PluginMainFunction can tell which plugin was clicked; Name equals
                            // the dictionary key that PluginMenus looks up.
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
            // The else branch only hides the menu and leaves _pluginsEnabled as it was.
            if (pluginCount > 0)
            {
                _pluginsEnabled = true;
                pluginsToolStripMenuItem.Visible = true;
                PluginMenus();
            }
            else
            {
                pluginsToolStripMenuItem.Visible = false;
            }
        }

        private void PluginMenus()
        {
            // Every menu item in the plugin menu except "p_verwaltung" must exist as a key in
            // CustomPlugins. A missing key throws, and the items after it keep their earlier
            // visibility.
            try
            {
                // alfjtl lies outside the plugin menu; without a plugin keyed "PRIVERELS" this
                // line already throws, so the loop below does not run at all and every item keeps
                // the visibility InitPlugins gave it.
                alfjtl.Visible = CustomPlugins["PRIVERELS"].aktiv;
                foreach(ToolStripMenuItem item in pluginsToolStripMenuItem.DropDownItems)
                {
                    if (item.Name != "p_verwaltung")
                    {
                        item.Visible = CustomPlugins[item.Name].aktiv;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void ShowAlf()
        {
            // runPlugin is called synchronously, so the window stays hidden until the plugin
            // returns; Show follows the catch, so the window also comes back after a logged error.
            this.Hide();
            try
            {
               // The plugin receives two of the user's rights, viewing and executing plugins,
               // before it is run.
               CustomPlugins["PRIVERELS"].instance.initRechte(userClass.JTLUserRechte.GetRecht(Rechte.PLUGIN_SHOW_VIEW), userClass.JTLUserRechte.GetRecht(Rechte.PLUGIN_EXEC_));
               CustomPlugins["PRIVERELS"].instance.runPlugin(userClass.mandDB, userClass.userID, KFirma, userClass.mandID.ToString());
            }
            catch(Exception ex)
            {
                Program.core.dbsettings.logExceptions(ex, false, "ALF", "0");
            }
            this.Show();
            CheckAktion();
        }

        private void alfjtl_Click(object sender, EventArgs e)
        {
            ShowAlf();
        }

        private void CheckUpdate()
        {
            try
            {
                // The first instance only answers MustUpdate, and a fresh one is shown as the
                // dialog; any exception is swallowed so that the start goes on.
                if(new UpdForm().MustUpdate)
                {
                    UpdForm up = new UpdForm();
                    up.ShowDialog();
                }
            }
            catch(Exception)
            { }
        }

        private void kunde_entsperren()
        {
            try
            {
                // Exactly one selected row is required; with none or several, only a hint is
                // shown.
                if (mainView.SelectedItems.Count == 1)
                {
                    lvItemData ldt = (lvItemData)mainView.SelectedItems[0].Tag;
                    // A lock level of 0 means there is nothing to unlock, and then no message
                    // appears. A value that Convert.ToInt32 cannot read throws, and the empty
                    // catch swallows it silently.
                    if (Convert.ToInt32(ldt.sperreLevel) > 0)
                    {
                        // Any result above 0 counts as unlocked; 0 or less shows the request to
                        // unlock by hand.
                        if (Program.core.auftrag.entsperreKunde(Convert.ToInt32(ldt.kRechnung), Convert.ToInt32(ldt.sperreLevel)) > 0)
                        {
                            MessageBox.Show("Kunde wurde entsperrt");
                            CheckAktion();
                        }
                        else
                        {
                            MessageBox.Show("Kunde konnte nicht entsperrt werden, bitte Manuell entsperren");
                        }
                    }
                }
                else
                {
                    NurEinenDatensatzAuswaehlen();
                }
            }
            catch(Exception)
            {

            }
        }

        private void SetNotiz()
        {
            if (mainView.SelectedItems.Count == 1)
            {

                // The note dialog receives the row's Name, not its Tag data.
                Notiz no = new Notiz(mainView.SelectedItems[0].Name);
                no.ShowDialog();
                CheckAktion();
            }
            else
            {
                NurEinenDatensatzAuswaehlen();
            }

        }

        private void ctx_Werkzeuge_Notizen_Click(object sender, EventArgs e)
        {
            SetNotiz();
        }

        private void spaltensortierungToolStripMenuItem_Click(object sender, EventArgs e)
        {
            sortForm sf = new sortForm(MandId, Convert.ToInt32(UserId));
            // Only OK rebuilds the list; cancelling keeps the current columns.
            if (sf.ShowDialog() == DialogResult.OK)
            {
                ListeNeuAufbauen();
            }
        }

        /// <summary>
        /// Rebuilds the list with its columns and headers. _comeFromTreeView is true only while the
        /// list is rebuilt, so the headers are added again, and is reset afterwards.
        /// </summary>
        private void ListeNeuAufbauen()
        {
            this._comeFromTreeView = true;
            this.SubAction = "neu";
            Clearfunc();
            GetColumns();
            CheckAktion();
            this._comeFromTreeView = false;
        }

        private void spaltensortierung_demo_Click(object sender, EventArgs e)
        {
            sortFormDemo sf = new sortFormDemo();
            sf.ShowDialog();
        }

        private void registrierung_Click(object sender, EventArgs e)
        {
            regForm ro = new regForm(userClass.mandDB, userClass.userID, userClass.mandID);
            ro.ShowDialog();
            // GetBelmefenIds runs after generatevopLoginData, so it reads
            // userClass.belmefenLoginData as it stands after registration; then the company
            // settings are reloaded.
            Program.core.config.generatevopLoginData();
            GetBelmefenIds();
            GetSettings();
            // On a restart request, the worker is stopped outside the demo, and CanLogIn = false
            // makes EnableAll show the login dialog again; EnableAll also resets neustart.
            if(debitConnect.neustart)
            {
                if (!IsDemoLogin)
                {
                    debitConnect.stopWorker = true;

                }
                CanLogIn = false;
                EnableAll();
            }
        }

        /// <summary>
        /// Like spaltensortierung_demo_Click, the demo variant only shows its dialog and reloads
        /// nothing.
        /// </summary>
        private void registrierung_demo_Click(object sender, EventArgs e)
        {
            regFormDemo rt = new regFormDemo();
            rt.ShowDialog();
        }
    }
}
