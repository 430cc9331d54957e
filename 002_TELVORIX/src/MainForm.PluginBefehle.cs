/*
 * Menu click handlers that pass work to loaded plugins, looked up in CustomPlugins by the PluginID
 * found in the clicked item's Tag. Context-menu actions also receive the invoice keys of the
 * selected list rows. Closing the plugin setup dialog rebuilds both menus. Any exception ends in a
 * message box.
 */
using System;
using System.Collections.Generic;

namespace TELVORIX
{
	public partial class MainForm
	{
		private void PluginMainFunction(object sender, EventArgs e)
		{
			try
			{
				dynamic plugin = ((System.Windows.Forms.ToolStripMenuItem)sender).Tag;

				// This ID is handled inside the form by ShowAlf, with no CustomPlugins lookup.
				if (plugin.PluginID == "PRIVERELS")
				{
					ShowAlf();
					return;
				}

				CustomPlugins[plugin.PluginID].instance.runPlugin(DebitConnectCore.userClass.mandDB, DebitConnectCore.userClass.userID, KFirma, DebitConnectCore.userClass.mandID.ToString());
			}
			catch (Exception ex) { System.Windows.Forms.MessageBox.Show(ex.Message); }
		}

		#region Plugin Erweiterung

		private void PluginVerwaltung(object sender, EventArgs e)
		{
			var frm = new pluginSetup();
			frm.ShowDialog();
			frm.Dispose();

			// Menus are rebuilt after the dialog closes so that changes made there appear.
			PluginMenus();
			SetContextMenu();
		}

		#endregion Plugin Erweiterung

		#region Plugin Erweiterung ListContextMenu

		private void PluginContextClick(object sender, EventArgs e)
		{
			try
			{
				List<int> kRechnung = new List<int>();
				dynamic tag = ((System.Windows.Forms.ToolStripMenuItem)sender).Tag;

				// Tag holds two entries: index 0 is the action passed to the plugin and checked
				// for refreshListView, and index 1 is the plugin info.
				var plugin = (pluginInfodata)tag[1];

				// With no selected rows the plugin gets an empty list.
				foreach (ComponentOwl.BetterListView.BetterListViewItem itm in mainView.SelectedItems)
				{
					lvItemData data = (lvItemData)itm.Tag;
					kRechnung.Add(Convert.ToInt32(data.kRechnung));
				}

				CustomPlugins[plugin.PluginID].instance.runPluginContextMenu(Program.core.config.user.mandDB, Program.core.config.user.userID, Program.core.config.user.kFirma, Program.core.config.user.mandID.ToString(), tag[0], kRechnung);

				//refresh
				if (tag[0].refreshListView)
				{
					CheckAktion();
				}
			}
			catch (Exception ex) { System.Windows.Forms.MessageBox.Show(ex.Message); }
		}

		#endregion Plugin Erweiterung ListContextMenu
	}
}
