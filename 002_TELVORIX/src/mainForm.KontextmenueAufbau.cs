/*
 * Configures the main view's right-click menu for whichever list the form is showing.
 * setContextMenu first puts every item back into one fixed default state, so nothing carries over
 * from the previous view. It then branches on this.action to show the items for that view. Items
 * that trigger actions are enabled only when this.activated is above zero. Three views also call
 * setContextMenuPlugin, which rebuilds the ctx_Plugins submenu from active plugins that opt into
 * the given hook; it has to run after the reset, because the reset hides ctx_Plugins. Dispose
 * releases the form's designer components.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Net.Http;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using ComponentOwl.BetterListView;
using TorveZoCore;
using TorveZoCore.CLASSES;
using TorveZoCore.CLASSES.Widgets;
using texte = TorveZoCore.texte;
namespace TELVORIX
{
    public partial class mainForm : Form
    {
        /// <summary>
        /// Rebuilds ctx_Plugins for one hook and shows it only if at least one plugin added an
        /// item. The hook decides which property of each plugin's instance is read as the menu
        /// descriptor.
        /// </summary>
        private void setContextMenuPlugin(PluginHooks hook)
        {
            if (this.pluginsEnabled)
            {
                // Items from an earlier view are cleared first, so each call lists only plugins
                // for the current hook.
                this.ctx_Plugins.DropDownItems.Clear();
                if (mainForm.customPlugins.Count > 0)
                {
                    foreach (KeyValuePair<string, pluginInfodata> keyValuePair in mainForm.customPlugins)
                    {
                        // Inactive plugins are skipped without reading their instance.
                        if (keyValuePair.Value.aktiv)
                        {
                            try
                            {
                                // The instance is read through dynamic, so each hook property is
                                // looked up at run time. A plugin that lacks the property throws
                                // when it is read; the catch below skips that plugin and the loop
                                // moves on to the next one.
                                dynamic dynamic;
                                switch (hook)
                                {
                                    case mainForm.PluginHooks.ZE_Vorschlag:
                                        dynamic = keyValuePair.Value.instance.ZE_Vorschlag;
                                        break;
                                    case mainForm.PluginHooks.ZE_Bearbeitung:
                                        dynamic = keyValuePair.Value.instance.ZE_Bearbeitung;
                                        break;
                                    case mainForm.PluginHooks.ZE_Versand:
                                        dynamic = keyValuePair.Value.instance.ZE_Versand;
                                        break;
                                    case mainForm.PluginHooks.MA_Vorschlag:
                                        dynamic = keyValuePair.Value.instance.MA_Vorschlag;
                                        break;
                                    case mainForm.PluginHooks.MA_Bearbeitung:
                                        dynamic = keyValuePair.Value.instance.MA_Bearbeitung;
                                        break;
                                    case mainForm.PluginHooks.MA_Erledigt:
                                        dynamic = keyValuePair.Value.instance.MA_Erledigt;
                                        break;
                                    case mainForm.PluginHooks.IN_Vorschlag:
                                        dynamic = keyValuePair.Value.instance.IN_Vorschlag;
                                        break;
                                    case mainForm.PluginHooks.IN_Bearbeitung:
                                        dynamic = keyValuePair.Value.instance.IN_Bearbeitung;
                                        break;
                                    case mainForm.PluginHooks.IN_Erledigt:
                                        dynamic = keyValuePair.Value.instance.IN_Erledigt;
                                        break;
                                    // Any hook value not listed above leaves the descriptor null,
                                    // so that plugin adds no item.
                                    default:
                                        dynamic = null;
                                        break;
                                }
                                // A plugin adds an item only when it has a descriptor and that
                                // descriptor's useHook is true.
                                if (dynamic != null && dynamic.useHook)
                                {
                                    // The menu label is taken from the descriptor's Text.
                                    ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem(dynamic.Text);
                                    toolStripMenuItem.Click += new EventHandler(this.PluginContextClick);
                                    // Tag holds a two-element array: the descriptor at index 0 and
                                    // the plugin's pluginInfodata at index 1. PluginContextClick
                                    // is wired to every such item, so the pair travels with the
                                    // clicked item.
                                    toolStripMenuItem.Tag = (object)new object[2]
                                    {
                        (object) dynamic,
                        (object) keyValuePair.Value
                                    };
                                    this.ctx_Plugins.DropDownItems.Add((ToolStripItem)toolStripMenuItem);
                                }
                            }
                            catch (Exception ex)
                            {
                            }
                        }
                    }
                }
            }
            // Visibility follows the final item count. For example, with three active plugins
            // where only one descriptor has useHook set, one item is added and the submenu is
            // shown. With none, it stays hidden.
            if (this.ctx_Plugins.DropDownItems.Count > 0)
            {
                this.ctx_Plugins.Visible = true;
            }
            else
            {
                this.ctx_Plugins.Visible = false;
            }
        }


        /// <summary>
        /// Applies the default state to every item first, then adjusts only the items that belong
        /// to the current action. Each case returns on its own, so an action that is not listed
        /// keeps the plain defaults.
        /// </summary>
        private void setContextMenu()
        {
            // isEnabled gates the action items in every case below. With activated at 0,
            // ctx_FirmaRegistriern stays visible and those items are shown but disabled. With
            // activated at 1 or more, it is hidden and they are enabled.
            bool isEnabled = false;
            this.ctx_FirmaRegistriern.Visible = true;
            if (this.activated > 0)
            {
                isEnabled = true;
                this.ctx_FirmaRegistriern.Visible = false;
            }
            // The shared globalMenu is attached to mainView on every call, whatever the action.
            this.mainView.ContextMenuStrip = this.globalMenu;
            // Enabled defaults to true here; BoniList and papierKorb turn it off again below.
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
            this.ctx_Papierkorb_entfernen.Visible = true;
            this.ctx_Papierkorb_Trash.Visible = false;
            this.ctx_Papierkorb_Wiederherstellen.Visible = false;
            // Plugins are hidden by default. Only zeEr, zeVor and maVor rebuild the submenu
            // through setContextMenuPlugin.
            this.ctx_Plugins.Visible = false;
            // No case below changes ctx_Retoure, so its visibility depends only on RMA_ENABLED.
            this.ctx_Retoure.Visible = RMA_ENABLED;

            switch (this.action)
            {
                // This view only adds ctx_Ausgleichen on top of the defaults.
                case "uneinbringlich":
                    this.ctx_Ausgleichen.Visible = true;
                    return;
                case "BoniList":
                    this.ctx_Hilfe.Tag = (object)texte.text.tAuftragspruefung;
                    // Without proVersion, ctx_Boni keeps the hidden state from the reset, so none
                    // of its sub-items can be reached.
                    if (torveZo.proVersion)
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
                    // In this view the clipboard, notes and Zahlungseingaenge tools are disabled,
                    // while the Werkzeuge menu itself stays visible.
                    this.ctx_Werkzeuge_Zwischenablage.Enabled = false;
                    this.ctx_Werkzeuge_Notizen.Enabled = false;
                    this.ctx_Werkzeuge_Zahlungseingaenge.Enabled = false;
                    return;
                case "maErl":
                    this.ctx_Hilfe.Tag = (object)texte.text.tMaErledigt;
                    this.ctx_Papierkorb.Visible = true;
                    this.ctx_Werkzeuge_entsperren.Visible = true;
                    this.ctx_Akteneinsicht.Visible = true;
                    this.ctx_Akteneinsicht.Enabled = isEnabled;
                    // This second assignment is the one that holds; it keeps the completed-dunning
                    // help, tMaErledigt.
                    this.ctx_Hilfe.Tag = (object)texte.text.tMaErledigt;
                    this.ctx_Akteneinsicht.Visible = true;
                    this.ctx_Akteneinsicht.Enabled = isEnabled;
                    this.ctx_Werkzeuge_entsperren.Visible = true;
                    this.ctx_Werkzeuge_entsperren.Enabled = isEnabled;
                    this.ctx_Papierkorb.Visible = true;
                    this.ctx_Papierkorb_entfernen.Visible = true;
                    // The Synch lines here and again below set the same values, so
                    // ctx_Auftrag_Synch ends up visible and gated by isEnabled.
                    this.ctx_Auftrag_Synch.Visible = true;
                    this.ctx_Auftrag_Synch.Enabled = isEnabled;
                    this.ctx_Auftrag_SachB.Enabled = isEnabled;
                    this.ctx_Auftrag_SachB.Visible = true;
                    this.ctx_Auftrag_Synch.Enabled = isEnabled;
                    this.ctx_Auftrag_Synch.Visible = true;
                    return;
                case "papierKorb":
                    this.ctx_Ausgleichen.Visible = true;
                    this.ctx_Hilfe.Tag = (object)texte.text.tPapierkorb;
                    this.ctx_Papierkorb_Trash.Visible = true;
                    this.ctx_Papierkorb_Wiederherstellen.Visible = true;
                    this.ctx_Papierkorb_entfernen.Visible = false;
                    this.ctx_Papierkorb.Visible = true;
                    this.ctx_Werkzeuge_Zahlungseingaenge.Enabled = false;
                    return;
                case "zeEr":
                    // Mahnstopp, and the Zahlungserinnerung block below, only appear when the
                    // Core.neueJTLWawi flag is set.
                    this.ctx_Werkzeuge_Mahnstopp.Visible = Core.neueJTLWawi;
                    this.ctx_Hilfe.Tag = (object)texte.text.tZeErledigt;
                    this.ctx_Mahnung.Visible = true;
                    this.ctx_Mahnung.Enabled = isEnabled;
                    this.ctx_Werkzeuge_entsperren.Visible = true;
                    this.ctx_Papierkorb.Visible = true;
                    if (Core.neueJTLWawi)
                    {
                        this.ctx_Zahlungserinnerung.Visible = true;
                        this.ctx_Zahlungserinnerung.Enabled = isEnabled;
                    }
                    // This view asks plugins for their ZE_Versand descriptors.
                    this.setContextMenuPlugin(mainForm.PluginHooks.ZE_Versand);
                    return;
                case "maBear":
                    // This view shows ctx_Auftrag_RGVOP without gating it by isEnabled, and it
                    // keeps ctx_Papierkorb hidden.
                    this.ctx_Hilfe.Tag = (object)texte.text.tInErledigt;
                    this.ctx_Akteneinsicht.Visible = true;
                    this.ctx_Akteneinsicht.Enabled = isEnabled;
                    this.ctx_Werkzeuge_entsperren.Visible = true;
                    this.ctx_Werkzeuge_entsperren.Enabled = isEnabled;
                    this.ctx_Papierkorb.Visible = false;
                    this.ctx_Auftrag_RGVOP.Visible = true;
                    this.ctx_Auftrag_Synch.Visible = true;
                    this.ctx_Auftrag_Synch.Enabled = isEnabled;
                    this.ctx_Auftrag_SachB.Enabled = isEnabled;
                    this.ctx_Auftrag_SachB.Visible = true;
                    this.ctx_Auftrag_Synch.Enabled = isEnabled;
                    this.ctx_Auftrag_Synch.Visible = true;
                    return;
                case "zeVor":
                    this.ctx_Ausgleichen.Visible = true;
                    this.ctx_Hilfe.Tag = (object)texte.text.tzeAuftrag;
                    this.ctx_Zahlungserinnerung.Visible = true;
                    this.ctx_Zahlungserinnerung.Enabled = isEnabled;
                    this.ctx_Werkzeuge_Kosten.Visible = true;
                    this.ctx_Papierkorb.Visible = true;
                    this.ctx_Werkzeuge_Mahnstopp.Visible = Core.neueJTLWawi;
                    try
                    {
                        // Zahlungsziel is shown only when the flag is set and JTLstufeZahlungsziel
                        // converts to a number below 2. For example, "1" gives 1 < 2, so it is
                        // shown; "2" leaves it hidden. If the conversion throws, the empty catch
                        // leaves the item hidden from the reset, and the rest of the case still
                        // runs.
                        if (Core.neueJTLWawi && Convert.ToInt32(userClass.JTLstufeZahlungsziel) < 2)
                            this.ctx_Werkzeuge_Zahlungsziel.Visible = true;
                    }
                    catch (Exception ex)
                    {
                    }
                    // ueberAllInkasso opens ctx_Auftrag with both Inkasso and Mahnung. The maVor
                    // case below shows only Inkasso under it.
                    if (userClass.ueberAllInkasso)
                    {
                        this.ctx_Auftrag.Visible = true;
                        this.ctx_Auftrag_Inkasso.Visible = true;
                        this.ctx_Auftrag_Inkasso.Enabled = isEnabled;
                        this.ctx_Auftrag_Mahnung.Visible = true;
                        this.ctx_Auftrag_Mahnung.Enabled = isEnabled;
                    }
                    // Plugins are built for the ZE_Vorschlag hook in this view.
                    this.setContextMenuPlugin(mainForm.PluginHooks.ZE_Vorschlag);
                    return;
                case "maVor":
                    this.ctx_Ausgleichen.Visible = true;
                    this.ctx_Hilfe.Tag = (object)texte.text.tinAuftrag;
                    this.ctx_Werkzeuge_Mahnstopp.Visible = Core.neueJTLWawi;
                    this.ctx_Inkasso.Visible = true;
                    this.ctx_Inkasso.Enabled = isEnabled;
                    this.ctx_Werkzeuge_Kosten.Visible = true;
                    this.ctx_Papierkorb.Visible = true;
                    // This Tag replaces the one set a few lines above, so the help for this view
                    // resolves to tmaAuftrag.
                    this.ctx_Hilfe.Tag = (object)texte.text.tmaAuftrag;
                    this.ctx_Werkzeuge_Kosten.Visible = true;
                    this.ctx_Werkzeuge_Mahnstopp.Visible = Core.neueJTLWawi;
                    this.ctx_Mahnung.Visible = true;
                    this.ctx_Mahnung.Enabled = isEnabled;
                    // Here ueberAllInkasso adds only the Inkasso sub-item; ctx_Auftrag_Mahnung
                    // keeps the hidden state from the reset.
                    if (userClass.ueberAllInkasso)
                    {
                        this.ctx_Auftrag.Visible = true;
                        this.ctx_Auftrag_Inkasso.Visible = true;
                        this.ctx_Auftrag_Inkasso.Enabled = isEnabled;
                    }
                    this.ctx_Papierkorb.Visible = true;
                    // This view asks plugins for their MA_Vorschlag descriptors.
                    this.setContextMenuPlugin(mainForm.PluginHooks.MA_Vorschlag);
                    return;
                default:
                    return;
            }
        }

        /// <summary>
        /// Designer components are released only on an explicit Dispose (disposing true), not from
        /// the finalizer path. base.Dispose runs in both cases so the Form can release its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }
    }
}
