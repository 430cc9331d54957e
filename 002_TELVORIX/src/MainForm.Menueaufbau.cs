using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TELVORIX._Klassen;
using DebitConnectCore;
using texte = DebitConnectCore.texte;

namespace TELVORIX
{
    public partial class MainForm : Form
    {
        public static Dictionary<string, pluginInfodata> CustomPlugins = null;
        private bool _pluginsEnabled = false;
        public MessageOfTheDay MessageOfTheDay;
        private bool _rmaEnabled = false;

        /// <summary>
        /// Fills the Plugins submenu with the entries of every active plugin that uses the given
        /// hook. Only the ZeVorschlag, ZeVersand and MaVorschlag views call this; every other view
        /// keeps Plugins hidden from the baseline.
        /// </summary>
        private void SetContextMenuPlugin(PluginHooks hook)
        {
            if (this._pluginsEnabled)
            {
                // Clearing first keeps entries from an earlier hook from piling up when the view
                // changes.
                ctx_Plugins.DropDownItems.Clear();

                if (CustomPlugins.Count > 0)
                {
                    foreach (var i in CustomPlugins)
                    {
                        if (i.Value.aktiv)
                        {
                            try
                            {
                                // The hook members are bound at run time. A plugin that lacks the
                                // member, or whose getter throws, lands in the empty catch, so
                                // only that plugin is skipped and the rest are still added.
                                dynamic c = null;

                                switch (hook)
                                {
                                    case PluginHooks.ZeVorschlag:
                                        c = i.Value.instance.ZE_Vorschlag;
                                        break;
                                    case PluginHooks.ZeBearbeitung:
                                        c = i.Value.instance.ZE_Bearbeitung;
                                        break;
                                    case PluginHooks.ZeVersand:
                                        c = i.Value.instance.ZE_Versand;
                                        break;
                                    case PluginHooks.MaVorschlag:
                                        c = i.Value.instance.MA_Vorschlag;
                                        break;
                                    case PluginHooks.MaBearbeitung:
                                        c = i.Value.instance.MA_Bearbeitung;
                                        break;
                                    case PluginHooks.MaErledigt:
                                        c = i.Value.instance.MA_Erledigt;
                                        break;
                                    case PluginHooks.InVorschlag:
                                        c = i.Value.instance.IN_Vorschlag;
                                        break;
                                    case PluginHooks.InBearbeitung:
                                        c = i.Value.instance.IN_Bearbeitung;
                                        break;
                                    case PluginHooks.InErledigt:
                                        c = i.Value.instance.IN_Erledigt;
                                        break;
                                }

                                // A hook that is null or has useHook off adds no entry.
                                if (c != null && c.useHook)
                                {
                                    var tsi = new ToolStripMenuItem(c.Text);
                                    tsi.Click += new EventHandler(this.PluginContextClick);
                                    // The Tag is a two-element array, hook object first and plugin
                                    // record second, for the shared click handler.
                                    tsi.Tag = new object[] { c, i.Value };

                                    ctx_Plugins.DropDownItems.Add(tsi);
                                }
                            }
                            catch (Exception) { }
                        }
                    }
                }
            }

            // Visibility follows the item count and overrides the hidden state set by the
            // baseline. An empty submenu is never shown.
            if (ctx_Plugins.DropDownItems.Count > 0)
            {
                ctx_Plugins.Visible = true;
            }
            else
            {
                ctx_Plugins.Visible = false;
            }
        }

        /// <summary>
        /// Rebuilds the menu for the current Action. Every entry is first reset to a baseline, and
        /// the switch then switches on what the view needs. The reset has to come first, or entries
        /// from the previously shown view would stay visible. A view with no case keeps only the
        /// baseline.
        /// </summary>
        private void SetContextMenu()
        {
            bool isEnabled = false;

            this.ctx_FirmaRegistriern.Visible = true;
            
            // Entries that start an action are shown but stay disabled until ProductActivated is
            // above zero. Before that, the registration entry is offered instead.
            if (this.ProductActivated > 0)
            {
                isEnabled = true;
                this.ctx_FirmaRegistriern.Visible = false;
            }

            // Assigning the strip on every call keeps the list view bound to this menu.
            mainView.ContextMenuStrip = this.globalMenu;
            this.ctx_Werkzeuge_Zahlungseingaenge.Enabled = true;

            this.ctx_Akteneinsicht.Visible = false;
            this.ctx_Akteneinsicht.Enabled = true;
            this.ctx_Zahlungserinnerung.Visible = false;
            this.ctx_Zahlungserinnerung.Enabled = true;
            this.ctx_Mahnung.Visible = false;
            this.ctx_Mahnung.Enabled = true;
            this.ctx_Inkasso.Visible = false;
            this.ctx_Inkasso.Enabled = true;
            this.ctx_AlleAuswaehlen.Visible = true;
            this.ctx_Werkzeuge_Zahlungsziel.Visible = false;
            this.ctx_Druckservice.Visible = false;
            this.ctx_Ausgleichen.Visible = false;

            this.ctx_Auftrag.Visible = false;
            this.ctx_Auftrag.Enabled = true;
            this.ctx_Auftrag_Inkasso.Visible = false;
            this.ctx_Auftrag_Inkasso.Enabled = true;
            this.ctx_Auftrag_Mahnung.Visible = false;
            this.ctx_Auftrag_Mahnung.Enabled = true;
            this.ctx_Auftrag_RGVOP.Visible = false;
            this.ctx_Auftrag_RGVOP.Enabled = true;
            this.ctx_Auftrag_SachB.Visible = false;
            this.ctx_Auftrag_SachB.Enabled = true;
            this.ctx_Auftrag_Synch.Enabled = true;
            this.ctx_Auftrag_Synch.Visible = false;

            this.ctx_Werkzeuge.Visible = true;
            this.ctx_Werkzeuge_entsperren.Visible = false;
            this.ctx_Werkzeuge_entsperren.Enabled = true;
            this.ctx_Werkzeuge_Kosten.Visible = false;
            this.ctx_Werkzeuge_Notizen.Visible = true;
            this.ctx_Werkzeuge_Notizen.Enabled = true;

            this.ctx_Werkzeuge_Zwischenablage.Enabled = true;
            this.ctx_Werkzeuge_Zwischenablage.Visible = true;

            this.ctx_Werkzeuge_Zwischenablage_ADDRKD.Visible = true;
            this.ctx_Werkzeuge_Zwischenablage_KDNR.Visible = true;
            this.ctx_Werkzeuge_Zwischenablage_RGNR.Visible = true;

            this.ctx_Werkzeuge_Mahnstopp.Visible = false;

            this.ctx_Boni.Visible = false;
            this.ctx_Boni.Enabled = true;

            this.ctx_Boni_Firmen.Visible = true;
            this.ctx_Boni_Firmen.Enabled = true;
            this.ctx_Boni_Privat.Enabled = true;
            this.ctx_Boni_Privat.Visible = true;
            this.ctx_Boni_Auskunftansehen.Visible = true;
            this.ctx_Boni_Auskunftansehen.Enabled = true;

            this.ctx_Papierkorb.Visible = false;
            // Entfernen is the default child of the trash menu. The trash menu itself stays hidden
            // until a view switches it on.
            this.ctx_Papierkorb_entfernen.Visible = true;
            this.ctx_Papierkorb_Trash.Visible = false;
            this.ctx_Papierkorb_Wiederherstellen.Visible = false;

            this.ctx_Plugins.Visible = false;

            // Returns depend only on the RMA flag, in every view.
            this.ctx_Retoure.Visible = this._rmaEnabled;

            switch (this.Action)
            {
                case (Actions.ZahlungsErinnerungVor):
                    this.ctx_Ausgleichen.Visible = true;
                    this.ctx_Hilfe.Tag = texte.text.tzeAuftrag;
                    this.ctx_Zahlungserinnerung.Visible = true;
                    this.ctx_Zahlungserinnerung.Enabled = isEnabled;
                    this.ctx_Werkzeuge_Kosten.Visible = true;
                    this.ctx_Papierkorb.Visible = true;
                    // The payment stop entry needs the newer Wawi in every view that offers it.
                    this.ctx_Werkzeuge_Mahnstopp.Visible = Core.neueJTLWawi;

                    // Convert.ToInt32 throws on a value it cannot parse; the catch then leaves
                    // Zahlungsziel hidden. Only levels below 2 show the entry, so "1" shows it and
                    // "2" hides it.
                    try
                    {
                        if (Core.neueJTLWawi && Convert.ToInt32(userClass.JTLstufeZahlungsziel) < 2)
                        {
                            this.ctx_Werkzeuge_Zahlungsziel.Visible = true;
                        }
                    }
                    catch (Exception) { }

                    // The Auftrag submenu is offered only when ueberAllInkasso is set. Its entries
                    // still follow the licence state.
                    if (userClass.ueberAllInkasso)
                    {
                        this.ctx_Auftrag.Visible = true;
                        this.ctx_Auftrag_Inkasso.Visible = true;
                        this.ctx_Auftrag_Inkasso.Enabled = isEnabled;
                        this.ctx_Auftrag_Mahnung.Visible = true;
                        this.ctx_Auftrag_Mahnung.Enabled = isEnabled;
                    }
                    SetContextMenuPlugin(PluginHooks.ZeVorschlag);
                    break;
                case (Actions.ZahlungsErinnerungEr):
                    this.ctx_Werkzeuge_Mahnstopp.Visible = Core.neueJTLWawi;
                    this.ctx_Hilfe.Tag = texte.text.tZeErledigt;
                    this.ctx_Mahnung.Visible = true;
                    this.ctx_Mahnung.Enabled = isEnabled;
                    this.ctx_Werkzeuge_entsperren.Visible = true;
                    this.ctx_Papierkorb.Visible = true;

                    if (Core.neueJTLWawi)
                    {
                        this.ctx_Zahlungserinnerung.Visible = true;
                        this.ctx_Zahlungserinnerung.Enabled = isEnabled;
                    }
                    SetContextMenuPlugin(PluginHooks.ZeVersand);
                    break;
                case (Actions.MahnungVor):
                    this.ctx_Ausgleichen.Visible = true;
                    this.ctx_Hilfe.Tag = texte.text.tinAuftrag;
                    this.ctx_Werkzeuge_Mahnstopp.Visible = Core.neueJTLWawi;
                    this.ctx_Inkasso.Visible = true;
                    this.ctx_Inkasso.Enabled = isEnabled;                    
                    this.ctx_Werkzeuge_Kosten.Visible = true;
                    this.ctx_Papierkorb.Visible = true;
                    this.ctx_Hilfe.Tag = texte.text.tmaAuftrag;

                    this.ctx_Werkzeuge_Kosten.Visible = true;
                    this.ctx_Werkzeuge_Mahnstopp.Visible = Core.neueJTLWawi;
                    this.ctx_Mahnung.Visible = true;
                    this.ctx_Mahnung.Enabled = isEnabled;

                    if (userClass.ueberAllInkasso)
                    {
                        this.ctx_Auftrag.Visible = true;
                        this.ctx_Auftrag_Inkasso.Visible = true;
                        this.ctx_Auftrag_Inkasso.Enabled = isEnabled;
                    }

                    this.ctx_Papierkorb.Visible = true;
                    SetContextMenuPlugin(PluginHooks.MaVorschlag);
                    break;
                // Besides inspection and unlocking, this view shows the RGVOP, SachB and Synch
                // entries. The trash menu is hidden here.
                case (Actions.MahnungBear):
                    this.ctx_Hilfe.Tag = texte.text.tMaBearbeitung;
                    this.ctx_Akteneinsicht.Visible = true;
                    this.ctx_Akteneinsicht.Enabled = isEnabled;
                    this.ctx_Werkzeuge_entsperren.Visible = true;
                    this.ctx_Werkzeuge_entsperren.Enabled = isEnabled;
                    this.ctx_Papierkorb.Visible = false;

                    this.ctx_Auftrag.Visible = true;
                    this.ctx_Auftrag_RGVOP.Visible = true;

                    this.ctx_Auftrag_Synch.Visible = true;
                    this.ctx_Auftrag_Synch.Enabled = isEnabled;

                    this.ctx_Auftrag_SachB.Enabled = isEnabled;
                    this.ctx_Auftrag_SachB.Visible = true;

                    this.ctx_Auftrag_Synch.Enabled = isEnabled;
                    this.ctx_Auftrag_Synch.Visible = true;
                    break;
                case (Actions.MahnungErl) :
                    this.ctx_Hilfe.Tag = texte.text.tMaErledigt;
                    this.ctx_Papierkorb.Visible = true;
                    this.ctx_Werkzeuge_entsperren.Visible = true;
                    this.ctx_Akteneinsicht.Visible = true;
                    this.ctx_Akteneinsicht.Enabled = isEnabled;

                    this.ctx_Akteneinsicht.Visible = true;
                    this.ctx_Akteneinsicht.Enabled = isEnabled;
                    this.ctx_Werkzeuge_entsperren.Visible = true;
                    this.ctx_Werkzeuge_entsperren.Enabled = isEnabled;
                    this.ctx_Papierkorb.Visible = true;
                    this.ctx_Papierkorb_entfernen.Visible = true;
                    this.ctx_Auftrag.Visible = true;
                    this.ctx_Auftrag_RGVOP.Visible = true;
                    this.ctx_Auftrag_Synch.Visible = true;
                    this.ctx_Auftrag_Synch.Enabled = isEnabled;
                    this.ctx_Auftrag_SachB.Enabled = isEnabled;
                    this.ctx_Auftrag_SachB.Visible = true;
                    this.ctx_Auftrag_Synch.Enabled = isEnabled;
                    this.ctx_Auftrag_Synch.Visible = true;
                    break;
                // Inside the trash view the menu offers permanent deletion and restore instead of
                // Entfernen. Payment receipts are disabled here.
                case (Actions.Papierkorb):
                    this.ctx_Ausgleichen.Visible = true;
                    this.ctx_Hilfe.Tag = texte.text.tPapierkorb;
                    this.ctx_Papierkorb_Trash.Visible = true;
                    this.ctx_Papierkorb_Wiederherstellen.Visible = true;
                    this.ctx_Papierkorb_entfernen.Visible = false;
                    this.ctx_Papierkorb.Visible = true;
                    this.ctx_Werkzeuge_Zahlungseingaenge.Enabled = false;
                    break;
                // The credit check entries need the pro version and a licence. Clipboard, notes
                // and payment receipts are disabled because this list is not a list of invoices.
                case (Actions.BoniList) :
                    this.ctx_Hilfe.Tag = texte.text.tAuftragspruefung;
                    if (debitConnect.proVersion)
                    {
                        this.ctx_Boni.Visible = true;
                        this.ctx_Boni_Firmen.Visible = true;
                        this.ctx_Boni_Firmen.Enabled = isEnabled;
                        this.ctx_Boni_Privat.Visible = true;
                        this.ctx_Boni_Privat.Enabled = isEnabled;
                        this.ctx_Boni_Auskunftansehen.Visible = true;
                        this.ctx_Boni_Auskunftansehen.Enabled = isEnabled;
                    }

                    this.ctx_Werkzeuge.Visible = true;
                    this.ctx_Werkzeuge_Zwischenablage.Enabled = false;
                    this.ctx_Werkzeuge_Notizen.Enabled = false;
                    this.ctx_Werkzeuge_Zahlungseingaenge.Enabled = false;
                    break;
                // Uneinbringlich adds only the settle entry to the baseline.
                case (Actions.Uneinbringlich):
                    this.ctx_Ausgleichen.Visible = true;
                    break;
            }
        }

        private void messageOfTheDayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.MessageOfTheDay.Show(true);
        }
    }
}
