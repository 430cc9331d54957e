/*
 * Handles the main list's context menu. Order commands run the matching send (MaVorSend,
 * InVorSend, ZeVorSend) and then refresh the actions with CheckAktion and the queue with
 * CheckWarteschlange(false). Sync, Papierkorb and clipboard commands work on mainView's selected
 * rows, where Name holds the invoice key and Tag holds an lvItemData. Credit-check commands go
 * through boniLoginForm, which sets GwLogin, GwUser and GwPasswd on this form, then pass the
 * selected keys to velvenex_boniform through its static fields; report pages are opened through
 * GatewaySeite.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using ComponentOwl.BetterListView;
using DebitConnectCore;
using TELVORIX.gatewayAPI;

namespace TELVORIX
{
    /// <summary>
    /// The handlers of the list's context menu (globalMenu), taken over from the older
    /// mainForm.PluginsKontextAktionen.cs.
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// A page of the credit gateway's site, on the host of its service address (setting
        /// gatewayUrl).
        /// </summary>
        private static string GatewaySeite(string pfad)
        {
            // A path starting with "/" replaces the whole path of the service URL and keeps its
            // scheme, host and port. Callers append the report id to the result, so the path they
            // pass has to end with "?id=".
            return new Uri(new Uri(new VOPservice().Url), pfad).ToString();
        }

        private void ctx_Auftrag_Mahnung_Click(object sender, EventArgs e)
        {
            // The send runs first, so CheckAktion and CheckWarteschlange see the changed rows.
            MaVorSend();
            CheckAktion();
            CheckWarteschlange(false);
        }

        private void ctx_Auftrag_Inkasso_Click(object sender, EventArgs e)
        {
            InVorSend();
            CheckAktion();
            CheckWarteschlange(false);
        }

        private void ctx_Zahlungserinnerung_Click(object sender, EventArgs e)
        {
            ZeVorSend();
            CheckAktion();
            CheckWarteschlange(false);
        }

        private void ctx_Mahnung_Click(object sender, EventArgs e)
        {
            // Same three calls, in the same order, as ctx_Auftrag_Mahnung_Click.
            MaVorSend();
            CheckAktion();
            CheckWarteschlange(false);
        }

        private void ctx_Inkasso_Click(object sender, EventArgs e)
        {
            InVorSend();
            CheckAktion();
            CheckWarteschlange(false);
        }

        private void ctx_Akteneinsicht_Click(object sender, EventArgs e)
        {
            GetDetail();
        }

        private void ctx_Auftrag_Synch_Click(object sender, EventArgs e)
        {
            if (mainView.SelectedItems.Count > 0)
            {
                foreach (BetterListViewItem i in mainView.SelectedItems)
                {
                    int firma;
                    int kRechnung;
                    // Each selected row is reset in two tables: vopAuftrag gets nVOPStatus 95 and
                    // vopStatus gets lastLea 0, both matched by KFirma, MandId and the row's
                    // invoice key. A row is skipped when KFirma or its Name is not a number, so
                    // with KFirma "x" nothing is updated and only the sync and the rebuild run.
                    if (!int.TryParse(KFirma, out firma) || !int.TryParse(i.Name, out kRechnung)) { continue; }
                    Program.core.dbsettings.insertSQL("use eazybusiness; update dbo.vopAuftrag set nVOPStatus = 95 where kFirma = " + firma + " AND kMandant = " + MandId + " and kRechnung = " + kRechnung);

                    Program.core.dbsettings.insertSQL("use eazybusiness ; update dbo.vopStatus set lastLea = 0 where kMandant = " + MandId + " AND kFirma = " + firma + " and kRechnung = " + kRechnung);

                }
                // The status updates must run before CheckSync so the sync picks up the reset
                // records.
                CheckSync("button");
                ListeNeuAufbauen();

            }


        }

        private void ctx_Papierkorb_Wiederherstellen_Click(object sender, EventArgs e)
        {
            ReInsertFromPapierkorb();

        }

        private void ctx_Papierkorb_Trash_Click(object sender, EventArgs e)
        {
            DeleteFromPapierkorb();
        }

        private void ctx_Papierkorb_entfernen_Click(object sender, EventArgs e)
        {
            MoveToPapierkorb();
        }

        private void ctx_Boni_Auskunftansehen_Click(object sender, EventArgs e)
        {
            try
            {
                // The selected row's Name is the key into _auskuenfte. Art 2 opens the pdf.php
                // page and every other art opens the result page, each with the report id
                // appended. Any exception, such as no selection or a missing key, is swallowed.
                if (Convert.ToInt32(_auskuenfte[mainView.SelectedItems[0].Name].art) == 2)
                {
                    Process.Start(GatewaySeite("/custom/schnittstellen/creditsafe/pdf.php?id=") + _auskuenfte[mainView.SelectedItems[0].Name].id);
                }
                else
                {
                    Process.Start(GatewaySeite("/custom/schnittstellen/schufa/result.php?id=") + _auskuenfte[mainView.SelectedItems[0].Name].id);
                }

            }
            catch (Exception)
            {

            }
        }

        private void ctx_Boni_Privat_Click(object sender, EventArgs e)
        {
            if (mainView.SelectedItems.Count > 0)
            {

                // The login dialog sets GwLogin, GwUser and GwPasswd on this form; they are
                // read right after it closes.
                boniLoginForm lf = new boniLoginForm(1);
                lf.ShowDialog();


                // After a successful login the gateway's project list is fetched with GwUser and
                // GwPasswd. No error on the first entry starts the check, the known no-projects
                // message opens the gateway's start page instead, and any other error shows the
                // generic message.
                if (GwLogin)
                {
                    VOPservice gateway = new VOPservice();
                    // Only the first entry's Error is checked.
                    projectZeile[] erg = gateway.getProject(GwUser, GwPasswd, "0");
                    if (erg[0].Error == null)
                    {
                        // These static fields must be set before ShowDialog: action, the total
                        // count, a finished count of 0, and kBestellung, which holds the selected
                        // rows' Names as numbers.
                        velvenex_boniform.action = "Privat";
                        _autoBoni = new velvenex_boniform(true);
                        velvenex_boniform.gesamtBoni = mainView.SelectedItems.Count;
                        velvenex_boniform.fertigBoni = 0;
                        List<int> l = new List<int>();
                        foreach (BetterListViewItem i in mainView.SelectedItems)
                        {
                            l.Add(Convert.ToInt32(i.Name));
                        }
                        velvenex_boniform.kBestellung = l;
                        _autoBoni.ShowDialog();
                    }
                    else if (erg[0].Error == "Bitte definieren Sie zuerst ihre Projekte.")
                    {
                        MessageBox.Show(null, "Sie haben derzeit noch keine Projekte definiert.", "Fehlende Projekte", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Process.Start(GatewaySeite("/"));
                    }
                    else
                    {
                        MessageBox.Show(null, "#ERR00001", "Unbekannter Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                }



                // The login state and credentials are cleared whatever the outcome, so none of
                // them carry over to the next command.
                CheckAktion();
                GwLogin = false;
                GwUser = null;
                GwPasswd = null;
            }
            else
            {
                MessageBox.Show("Bitte einen Datensatz auswählen");
            }
        }

        private void ctx_Boni_Firmen_Click(object sender, EventArgs e)
        {

            if (mainView.SelectedItems.Count > 0)
            {
                boniLoginForm lf = new boniLoginForm(1);
                lf.ShowDialog();

                // Company checks start right after login, without the project test; the
                // constructor flag is false here and true for private persons.
                if (GwLogin)
                {
                    velvenex_boniform.action = "Firma";
                    _autoBoni = new velvenex_boniform(false);
                    velvenex_boniform.gesamtBoni = mainView.SelectedItems.Count;
                    velvenex_boniform.fertigBoni = 0;
                    List<int> l = new List<int>();
                    foreach (BetterListViewItem i in mainView.SelectedItems)
                    {
                        l.Add(Convert.ToInt32(i.Name));
                    }
                    velvenex_boniform.kBestellung = l;
                    _autoBoni.ShowDialog();
                }

                CheckAktion();
                GwLogin = false;
                GwUser = null;
                GwPasswd = null;
            }
            else
            {
                MessageBox.Show("Bitte einen Datensatz auswählen");
            }
        }

        private void ctx_AlleAuswaehlen_Click(object sender, EventArgs e)
        {
            // Selects every item and then moves focus to the list.
            this.mainView.SelectedItems.Set(this.mainView.Items);
            mainView.Focus();
        }

        private void ctx_Werkzeuge_Zwischenablage_RGNR_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }

        private void ctx_Werkzeuge_Zwischenablage_KDNR_Click(object sender, EventArgs e)
        {
            // Works only with exactly one selected row, whose Tag has to be an lvItemData.
            if (mainView.SelectedItems.Count == 1)
            {
                lvItemData lvData = (lvItemData)mainView.SelectedItems[0].Tag;
                string strToClip = lvData.cKundenNr;
                // SetText replaces what SetData stored, so both calls leave the customer number on
                // the clipboard as text.
                Clipboard.SetData(DataFormats.Text, strToClip);
                Clipboard.SetText(strToClip);
                MessageBox.Show("Die Kundennummer " + lvData.cKundenNr + " befindet sich in ihrer Zwischenablage.", "Kopieren", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                NurEinenDatensatzAuswaehlen();
            }
        }

        private void ctx_Werkzeuge_Zwischenablage_ADDRKD_Click(object sender, EventArgs e)
        {
            if (mainView.SelectedItems.Count == 1)
            {

                lvItemData lvData = (lvItemData)mainView.SelectedItems[0].Tag;
                string strToClip = lvData.cVorname + " " + lvData.cName + "\n" + lvData.cStrasse + "\n" + lvData.cPLZ + " " + lvData.cOrt + "\n" + lvData.cTel;

                // SetData stores the customer number, but SetText then replaces it, so the
                // clipboard ends with the address block: first and last name, street, postcode and
                // town, and phone, each on its own line.
                Clipboard.SetData(DataFormats.Text, lvData.cKundenNr);
                Clipboard.SetText(strToClip);
                MessageBox.Show("Die Kundendaten \n" + strToClip + " befindet sich in ihrer Zwischenablage.", "Kopieren", MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            else
            {
                NurEinenDatensatzAuswaehlen();
            }
        }
    }
}
