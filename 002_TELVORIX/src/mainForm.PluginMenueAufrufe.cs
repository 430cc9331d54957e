/*
 * Dispatches plugin menu clicks in the main window: a main-menu item runs the plugin whose ID is
 * on its Tag, the setup dialog rebuilds the plugin menus once closed, and a context-menu item
 * hands the kRechnung values of the selected rows to a plugin. Failures are shown in a message
 * box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ComponentOwl.BetterListView;
using DebitConnectCore;

namespace TELVORIX
{
    public partial class mainForm : Form
    {
        private void pluginMainFunction(object sender, EventArgs e)
        {
            try
            {
                dynamic pluginMainName = ((ToolStripMenuItem)sender).Tag;

                // This one ID is handled inside the app by showALF and is never looked up in
                // customPlugins.
                if (pluginMainName.PluginID == "PRIVERELS")
                {
                    showALF();
                }
                else { 
                // Any exception from a plugin is shown by the catch below; the window stays open and
                // unchanged.
                customPlugins[pluginMainName.PluginID].instance.runPlugin(userClass.mandDB, userClass.userID, kFirma, userClass.mandID.ToString());
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }

        private void pluginVerwaltung(object sender, EventArgs e)
        {
            pluginSetup plg = new pluginSetup();
            plg.ShowDialog();
            plg.Dispose();

            // Menus are rebuilt only after the modal dialog returns, so changes made there appear
            // at once.
            PluginMenus();
            setContextMenu();
        }

        private void PluginContextClick(object sender, EventArgs e)
        {

            try
            {
                List<int> kRechnungen = new List<int>();

                dynamic pluginMainName = ((ToolStripMenuItem)sender).Tag;
                // The Tag is indexable: element 1 names the plugin, element 0 goes to it and
                // carries refreshListView.
                pluginInfodata plug = (pluginInfodata)pluginMainName[1];

                // übergebe selektierte Rechnungen an ContextMenu Plugin
                foreach (BetterListViewItem listViewItem in mainView.SelectedItems)
                {
                    var item = (lvItemData)listViewItem.Tag;
                    // A value that is not a number throws here and the plugin never runs.
                    kRechnungen.Add(Convert.ToInt32(item.kRechnung));
                }

                customPlugins[plug.PluginID].instance.runPluginContextMenu(Program.core.config.user.mandDB, Program.core.config.user.userID, Program.core.config.user.kFirma, Program.core.config.user.mandID.ToString(), pluginMainName[0], kRechnungen);
                // The list is only reloaded when the passed item asks for it.
                if (pluginMainName[0].refreshListView)
                {
                    checkAktion();
                }
            
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }

        }
    }
}
