/*
 * Shows the plug-ins in MainForm.CustomPlugins as a checkable list, each item carrying its
 * pluginInfodata in Tag. With exactly one item selected, the plug-in's description and maker link
 * are shown. Saving copies every check state onto its entry's aktiv and stores it as plug-in value
 * "aktiv". Cancelling writes nothing, so ticking boxes has no effect until saved.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using DebitConnectCore;

namespace TELVORIX
{
    /// <summary>
    /// The plug-in management: lists the plug-ins the main window loaded from the plugins folder
    /// and switches each on or off, for the menus now (pluginInfodata.aktiv) and for later starts
    /// (its plug-in value "aktiv", which the plug-in's getPluginActive() reads).
    /// </summary>
    public partial class pluginSetup : Form
    {
        private readonly tools tool = new tools();

        public pluginSetup()
        {
            InitializeComponent();
            Laden();
        }

        /// <summary>
        /// The plug-ins the main window loaded from the plugins folder (MainForm.CustomPlugins).
        /// </summary>
        private void Laden()
        {
            lvPlugins.Items.Clear();
            if (MainForm.CustomPlugins != null)
            {
                foreach (var pd in MainForm.CustomPlugins.Values)
                {
                    var itm = new ListViewItem(pd.pluginName);
                    itm.SubItems.Add(pd.versionsinfo);
                    itm.SubItems.Add(pd.hersteller);
                    itm.Checked = pd.aktiv;
                    // Tag carries the entry, so the selection handler and the save read it back
                    // without a lookup.
                    itm.Tag = pd;
                    lvPlugins.Items.Add(itm);
                }
            }
            lblHinweis.Text = lvPlugins.Items.Count > 0
                ? "Aktivieren Sie die Plugins, die im Menü erscheinen sollen."
                : "Im Ordner plugins sind keine Plugins installiert.";
        }

        private void lvPlugins_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no item or several selected, both detail fields are cleared rather than showing
            // one item's text.
            if (lvPlugins.SelectedItems.Count != 1)
            {
                lblBeschreibung.Text = "";
                linkHersteller.Text = "";
                return;
            }
            var pd = (pluginInfodata)lvPlugins.SelectedItems[0].Tag;
            lblBeschreibung.Text = pd.beschreibung;
            linkHersteller.Text = pd.hersteller_url;
        }

        private void linkHersteller_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process.Start(linkHersteller.Text);
            }
            catch (Exception)
            {
                // When the link cannot be started, it is copied to the clipboard so the user can
                // still open it by hand.
                Clipboard.SetText(linkHersteller.Text);
                MessageBox.Show("Leider konnte ihr Browser nicht geöffnet werden. Der Link befindet sich in ihrer Zwischenablage");
            }
        }

        private void btnSpeichern_Click(object sender, EventArgs e)
        {
            // Every listed plug-in is written, unchecked ones as "0", so no older stored value
            // survives the save.
            foreach (ListViewItem itm in lvPlugins.Items)
            {
                var pd = (pluginInfodata)itm.Tag;
                pd.aktiv = itm.Checked;
                tool.setPluginValue("aktiv", itm.Checked ? "1" : "0", pd.PluginID);
            }
            // Only the save sets OK; cancelling or closing the window leaves the result not OK.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnAbbrechen_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
