/*
 * Menu, context-menu and button handlers of the main form. Many act on the single selected row of
 * mainView: they read its lvItemData from the row's Tag, open a modal dialog with it, and then
 * refresh the form through CheckAktion, CheckWvl or CheckSync. When the selection count is wrong,
 * they hand off to NurEinenDatensatzAuswaehlen for the message. Other handlers copy values to the
 * clipboard, open browser links with a clipboard fallback, run cleanup SQL, or write off invoices
 * in one SQL transaction per invoice. Many handlers end in empty catch blocks, so a failure there
 * just ends the action without a message.
 */
using ComponentOwl.BetterListView;
using DebitConnectCore;
using DebitConnectCore.forms;
using TELVORIX.Properties;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Windows.Forms;
using DataFormats = System.Windows.Forms.DataFormats;
using MessageBox = System.Windows.Forms.MessageBox;
using texte = DebitConnectCore.texte;

namespace TELVORIX
{
    public partial class MainForm : Form
    {
        //contextmenu

        #region contextMenu

        private void notizToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Copies the note of exactly one selected row. If either clipboard call throws (for
            // example SetText on a null or empty note), the empty catch ends the handler without
            // the confirmation message.
            if (mainView.SelectedItems.Count == 1)
            {
                try
                {
                    var data = (lvItemData)mainView.SelectedItems[0].Tag;
                    var notiz = data.notizen;
                    Clipboard.SetData(DataFormats.Text, notiz);
                    Clipboard.SetText(notiz);
                    MessageBox.Show("Die Notiz " + notiz + " befindet sich in ihrer Zwischenablage.", "Kopieren", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                catch (Exception)
                { //fließt durch
                }
            }
            else
            {
                NurEinenDatensatzAuswaehlen();
            }
        }

        /// <summary>
        /// Copies the invoice number of the single selected row. Unlike the note handler, its try
        /// also wraps the selection check, so an exception anywhere is swallowed.
        /// </summary>
        private void CopyToClipboard()
        {
            try
            {
                if (mainView.SelectedItems.Count == 1)
                {
                    var data = (lvItemData)mainView.SelectedItems[0].Tag;
                    var rechnungnr = data.cRechnungsNr;
                    Clipboard.SetData(DataFormats.Text, rechnungnr);
                    Clipboard.SetText(rechnungnr);
                    MessageBox.Show("Die Rechnungsnummer " + rechnungnr + " befindet sich in ihrer Zwischenablage.", "Kopieren", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    NurEinenDatensatzAuswaehlen();
                }
            }
            catch (Exception)
            { //fließt durch
            }
        }

        /// <summary>
        /// Handles every selected row, not just one. It passes the row's Name rather than a field
        /// from its Tag. The try surrounds the whole loop, so an exception on one item skips all
        /// the items after it.
        /// </summary>
        private void ctx_Auftrag_RGVOP_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (BetterListViewItem item in mainView.SelectedItems)
                {
                    Program.core.auftrag.GetAuftragPos(item.Name, KFirma, MandId.ToString(), "1", false);
                }
            }
            catch (Exception)
            { //fließt durch
            }
        }

        private void ctx_Auftrag_SachB_Click(object sender, EventArgs e)
        {
            try
            {
                if (mainView.SelectedItems.Count == 1)
                {
                    // The dialog gets both the row data from Tag and the row's Name.
                    var c = new nachichtSB((lvItemData)mainView.SelectedItems[0].Tag, mainView.SelectedItems[0].Name);
                    c.ShowDialog();
                }
                else
                {
                    NurEinenDatensatzAuswaehlen();
                }
            }
            catch (Exception)
            { //fließt durch
            }
        }

        private void ctx_FirmaRegistriern_Click(object sender, EventArgs e)
        {
            try
            {
                // Registration only starts when debitConnect reports being online. Otherwise only
                // the retry message is shown.
                if (debitConnect.checkOnlineStatus())
                {
                    var z = new regForm(MandDb, UserId, MandId);
                    z.ShowDialog();
                    // This must run before GetBelmefenIds and GetSettings, which come after it and
                    // use the new login data.
                    Program.core.config.generatevopLoginData();
                    GetBelmefenIds();
                    GetSettings();
                }
                else
                {
                    MessageBox.Show("Derzeit ist eine Registrierung leider nicht möglich, bitte versuchen Sie es später nocheinmal.", "Registrierung nicht möglich", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception)
            { //fließt durch
            }
        }

        private void ctx_Werkzeuge_Kosten_Click(object sender, EventArgs e)
        {
            KostenBuchen();
        }

        private void ctx_Werkzeuge_entsperren_Click(object sender, EventArgs e)
        {
            kunde_entsperren();
        }

        private void ctx_Hilfe_Click(object sender, EventArgs e)
        {
            try
            {
                // A null Tag casts to null and is skipped. A Tag of any other type throws
                // InvalidCastException, which the empty catch swallows.
                var tiptext = (texte.designVorlage)ctx_Hilfe.Tag;
                if (tiptext != null)
                {
                    texte.text.showNoticeFormContextMenu(tiptext);
                }
            }
            catch (Exception)
            {
            }
        }

        private void ctx_Logbuch_Click(object sender, EventArgs e)
        {
            // Besides needing exactly one selected row, the log book is refused while Action is
            // BoniList. In that mode the selection message appears even when one row is selected.
            if (mainView.SelectedItems.Count == 1 && Action != Actions.BoniList)
            {
                var data = (lvItemData)mainView.SelectedItems[0].Tag;
                // kRechnung is converted with Convert.ToInt32, so a value that isn't numeric
                // throws here, and this handler has no catch.
                var z = new logbuch(Convert.ToInt32(data.kRechnung), data.cRechnungsNr);
                z.ShowDialog();
            }
            else
            {
                NurEinenDatensatzAuswaehlen();
            }
        }

        private void tutorialStartenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Switches tutorial mode on before CheckAktion, so the refresh already runs in that
            // mode.
            texte.text.setTutorialMode();
            CheckAktion();
        }

        private void ctx_Werkzeuge_Mahnstopp_Click(object sender, EventArgs e)
        {
            if (mainView.SelectedItems.Count == 1)
            {
                var data = (lvItemData)mainView.SelectedItems[0].Tag;
                var m = new mahnstopp(data.kRechnung, data.cRechnungsNr);
                // CheckAktion runs after the dialog closes, so the list shows any dunning stop
                // just set.
                _ = m.ShowDialog();
                CheckAktion();
            }
            else
            {
                NurEinenDatensatzAuswaehlen();
            }
        }

        private void einstellungenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // A failure while showing the welcome form is swallowed, and the settings dialog
                // below opens anyway.
                texte.text.showWelcomeForm(texte.text.tWorker);
            }
            catch (Exception)
            { //fließt durch
            }
            var n = new WorkerSettings();
            n.ShowDialog();
        }

        private void eSuchebtn_Click(object sender, EventArgs e)
        {
            var form = new erwSuche();
            form.ShowDialog();
            // erwSuche.search is a static flag read after the dialog closes. SqlSuche runs only
            // when it is true.
            if (erwSuche.search == true)
            {
                SqlSuche();
            }
        }

        private void zahlartÄndernToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ZaAendern();
        }

        private void ctx_Retoure_Click(object sender, EventArgs e)
        {
            if (mainView.SelectedItems.Count == 1)
            {
                var data = (lvItemData)mainView.SelectedItems[0].Tag;
                var x = new _Forms.RMAHistory(data.kRechnung);
                x.ShowDialog();
            }
            else
            {
                NurEinenDatensatzAuswaehlen();
            }
        }

        /// <summary>
        /// Picks the message from the selection count. More than one row asks to select only one;
        /// zero rows asks to select one.
        /// </summary>
        private void NurEinenDatensatzAuswaehlen()
        {
            if (mainView.SelectedItems.Count > 1)
            {
                MessageBox.Show("Bitte wählen Sie nur einen Datensatz aus", "Achtung", MessageBoxButtons.OK);
            }
            else
            {
                MessageBox.Show("Bitte wählen Sie einen Datensatz aus", "Achtung", MessageBoxButtons.OK);
            }
        }

        private void auftragPosQueryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (mainView.SelectedItems.Count == 1)
            {
                var data = (lvItemData)mainView.SelectedItems[0].Tag;
                // Same call as the CSV handler below except for the last argument, true here. It
                // quietly does nothing unless exactly one row is selected.
                Program.core.auftrag.GetAuftragPos(data.kRechnung, KFirma, MandId.ToString(), "1", true);
            }
        }

        private void consumerCheckToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Any exception here, including a failed lookup of KFirma in belmefenLoginData, is
                // reported as a missing company registration.
                var cSplugin = new TELVORIX._Bonitätsprüfung.consumerCheckPlugin(userClass.belmefenLoginData[KFirma]);
                cSplugin.ShowDialog();
            }
            catch (Exception)
            {
                MessageBox.Show("Bitte registrieren Sie zuerst Ihre Firma, damit das Plugin bereitgestellt werden kann");
            }
        }

        private void zahlungseingängeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (mainView.SelectedItems.Count == 1)
            {
                var z = new _Forms.zahlungseingang((lvItemData)mainView.SelectedItems[0].Tag);
                z.ShowDialog();
            }
            else
            {
                NurEinenDatensatzAuswaehlen();
            }
        }

        #endregion contextMenu

        private void bereinigenToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Closing brackets in MandDb are doubled so the name stays inside the bracketed
            // identifier; for example, a]b becomes [a]]b]. The script empties the upload tasks and
            // moves orders from status 35 to 39.
            var sql = @"
                use [" + (MandDb ?? string.Empty).Replace("]", "]]") + @"];

                delete from
                    eazybusiness.dbo.belmefenUploadTask
                where
                    kUploadTask > 0;

                update
                    eazybusiness.dbo.belmefenAuftrag
                set
                    nBELMEFENStatus = 39
                where
                    nBELMEFENStatus = 35;";

            // Removes log rows whose nLoglevel is above 3. It is appended to the first script and
            // sent in one insertSQL call.
            var sql2 = @"
                delete from
                    eazybusiness.dbo.belmefenLOG
                where
                    nLoglevel > 3";

            // The SQL runs only when Core.neueJTLWawi is set. CheckAktion and the completion
            // message run either way.
            if (Core.neueJTLWawi)
            {
                Program.core.dbsettings.insertSQL(sql + sql2);
            }

            CheckAktion();
            MessageBox.Show("Datenbankbereinigung ausgeführt. PDF Dokumente und Errorlogs geleert");
        }

        private void zahlungszielToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // CheckAktion refreshes the list after the payment-term dialog, so changed values show
            // up.
            if (mainView.SelectedItems.Count == 1)
            {
                var data = (lvItemData)mainView.SelectedItems[0].Tag;
                var z = new _Helper.zahlungsziel(data);
                z.ShowDialog();
                CheckAktion();
            }
            else
            {
                NurEinenDatensatzAuswaehlen();
            }
        }

        private void kundendetailsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (mainView.SelectedItems.Count == 1)
            {
                var data = (lvItemData)mainView.SelectedItems[0].Tag;

                var form = new _Forms.kundenUebersicht(data);
                form.ShowDialog();
                CheckAktion();
            }
            else
            {
                NurEinenDatensatzAuswaehlen();
            }
        }

        private void rechnungToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            // Only checks the selection and shows the message when it is not exactly one row. It
            // does nothing for a single selection.
            if (mainView.SelectedItems.Count != 1)
            {
                NurEinenDatensatzAuswaehlen();
            }
        }

        private void ctx_Druckservice_Click(object sender, EventArgs e)
        {
            // Order matters: the print job is sent first, then the list is refreshed, then
            // CheckWarteschlange(true) runs on the updated state.
            RgDruckSend();

            CheckAktion();

            CheckWarteschlange(true);
        }

        private void rechnungsdruckToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The token is an MD5 hash of internID1, a colon, internID2, today's date as
                // yyyy-MM-dd and authcodeplain, all run together. So the token changes each day,
                // and it depends on the local clock.
                var belmefenLoginClass = userClass.belmefenLoginData[KFirma];
                var token = debitConnect.GetMD5Hash(belmefenLoginClass.internID1 + ":" + belmefenLoginClass.internID2 + DateTime.Now.ToString("yyyy-MM-dd") + belmefenLoginClass.authcodeplain);
                try
                {
                    // If the browser cannot be started, the same link is put on the clipboard
                    // instead.
                    _ = Process.Start("https://gateway.billing-portal.example/rechnungsdruck.php?token=" + token);
                }
                catch (Exception)
                {
                    Clipboard.SetText("https://gateway.billing-portal.example/rechnungsdruck.php?token=" + token);
                    MessageBox.Show("Leider konnte ihr Browser nicht geöffnet werden. Der Link befindet sich in ihrer Zwischenablage");
                }
            }
            catch (Exception)
            {
                // Reached when the login lookup or the hashing throws. This is reported as an
                // unregistered company.
                MessageBox.Show("Registrierung der Firma erforderlich", "Nicht registrierte Firma", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void imForumDiskutierenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens a fixed discussion thread in the default browser, falling back to the
            // clipboard just like the print link.
            var url = "https://forum.jtl-software.de/threads/bonitaetspruefung-ganzheitliches-forderungsmanagement.94107/";
            try
            {
                _ = Process.Start(url);
            }
            catch (Exception)
            {
                Clipboard.SetText(url);
                MessageBox.Show("Leider konnte ihr Browser nicht geöffnet werden. Der Link befindet sich in ihrer Zwischenablage");
            }
        }

        /// <summary>
        /// Shared by the context menu, the main menu and the button. The invoice number is passed
        /// only when exactly one row is selected; otherwise the dialog gets null.
        /// </summary>
        private void SucheBelege()
        {
            string crechnungsnr = null;
            if (mainView.SelectedItems.Count != 0 && mainView.SelectedItems.Count == 1)
            {
                var data = (lvItemData)mainView.SelectedItems[0].Tag;
                crechnungsnr = data.cRechnungsNr;
            }
            var s = new _Forms.belmefenRechnungen(crechnungsnr);
            s.ShowDialog();
            // A new sync is started only when the dialog asks for one and the worker isn't already
            // running, so two syncs can't overlap from here.
            if (s.neuSynch)
            {
                if (!Program.core.workerRunning().isRunning)
                {
                    CheckSync("button");
                }
            }
        }

        private void ctx_BELMEFENBelege_Click(object sender, EventArgs e)
        {
            SucheBelege();
        }

        private void belmeFenBelegeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SucheBelege();
        }

        private void btnBelege_Click(object sender, EventArgs e)
        {
            SucheBelege();
        }

        private void zahlungseingangToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (var selitem in mainView.SelectedItems)
            {
                var data = (lvItemData)selitem.Tag;

                var Liste = new List<int>
                {
                    Convert.ToInt32(data.kRechnung)
                };
            }
        }

        private void auftragPosCSVToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (mainView.SelectedItems.Count == 1)
            {
                var data = (lvItemData)mainView.SelectedItems[0].Tag;
                // Same call as the query handler above but with false as the last argument.
                // Nothing happens unless exactly one row is selected.
                Program.core.auftrag.GetAuftragPos(data.kRechnung, KFirma, MandId.ToString(), "1", false);
            }
        }

        private void btnWVL_Click(object sender, EventArgs e)
        {
            // null opens the follow-up list without a specific invoice, and false matches the
            // listing entries rather than the new-entry one.
            var wvl = new _Forms.Wiedervorlage(null, false);
            wvl.ShowDialog();
            CheckWvl();
        }

        private void ctx_Wiedervorlagen_Click(object sender, EventArgs e)
        {
            try
            {
                // With exactly one row, the follow-ups for that row are shown; with any other
                // count, the dialog opens with null instead of a message.
                if (mainView.SelectedItems.Count == 1)
                {
                    var data = (lvItemData)mainView.SelectedItems[0].Tag;

                    var wvl = new _Forms.Wiedervorlage(data, false);
                    wvl.ShowDialog();
                }
                else
                {
                    var wvl = new _Forms.Wiedervorlage(null, false);
                    wvl.ShowDialog();
                }
            }
            catch (Exception)
            { //fließt durch
            }

            // CheckWvl is outside the try, so the follow-up count is refreshed even when the
            // dialog threw.
            CheckWvl();
        }

        private void ctx_Wiedervorlagen_NeueWiedervorlage_Click(object sender, EventArgs e)
        {
            try
            {
                if (mainView.SelectedItems.Count == 1)
                {
                    var data = (lvItemData)mainView.SelectedItems[0].Tag;

                    // The second argument is true here, unlike the listing handlers above. It is
                    // the only difference between this handler and the one above.
                    var wvl = new _Forms.Wiedervorlage(data, true);
                    wvl.ShowDialog();
                }
                else
                {
                    var wvl = new _Forms.Wiedervorlage(null, true);
                    wvl.ShowDialog();
                }
            }
            catch (Exception)
            { //fließt durch
            }
            CheckWvl();
        }

        private void orderXMLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (mainView.SelectedItems.Count == 1)
            {
                var data = (lvItemData)mainView.SelectedItems[0].Tag;
                // The XML is Base64-encoded and then sent as UTF-8 bytes. The login comes from
                // userClass.kFirma, not from this form's KFirma. Nothing here catches exceptions,
                // so a missing login or a service failure goes up to the caller.
                var xmlfile = Program.core.auftrag.CreateBelmefenOrderXml(data);
                var belmefenWs = new ws.VOPservice();
                var ld = userClass.belmefenLoginData[userClass.kFirma];
                var ret = belmefenWs.newOrder(ld.internID1 + ":" + ld.internID2, ld.authCode, Encoding.UTF8.GetBytes(Core.StringBase64Encode(xmlfile)), Convert.ToInt32(data.kRechnung), data.Auftragsnummer);
                _ = MessageBox.Show(ret.status + " " + ret.statusmsg);
                // Writes the XML into Core.DOC_TMP_PATH and opens it. For kRechnung 4711 the file
                // is orderXml4711.xml, which is overwritten on each run for the same invoice.
                File.WriteAllText(Core.DOC_TMP_PATH + "orderXml" + data.kRechnung + ".xml", xmlfile);
                _ = Process.Start(Core.DOC_TMP_PATH + "orderXml" + data.kRechnung + ".xml");
            }
        }

        private void cbx_Ausgleichen_Click(object sender, EventArgs e)
        {
            if (mainView.SelectedItems.Count == 0)
            {
                _ = MessageBox.Show("Bitte wählen Sie mindestens einen Datensatz aus");
                return;
            }

            var form = new _Forms.ausbuchen();
            form.ShowDialog();

            // Nothing is booked unless the dialog set verbuchen. One connection is opened for all
            // selected invoices and closed after the loop.
            if (form.verbuchen == true)
            {
                SqlConnection vopsql = new SqlConnection(Program.core.dbsettings.stringbuilder());
                vopsql.Open();
                foreach (BetterListViewItem selItem in mainView.SelectedItems)
                {
                    lvItemData i;
                    SqlTransaction myTrans = null;
                    try
                    {
                        i = (lvItemData)selItem.Tag;
                        // Each invoice gets its own transaction, named after its kRechnung, so a
                        // failure rolls back only that invoice.
                        myTrans = vopsql.BeginTransaction(i.kRechnung);

                        SqlCommand myCommand = new SqlCommand
                        {
                            CommandText = @"
                            use eazybusiness;

                            insert into
                                dbo.belmefenRechnung
                            (
                                kMandant,
                                kFirma,
                                kRechnung,
                                kLaufnr,
                                nRechJahr,
                                nRechNr,
                                dErstellt,
                                fSumme,
                                cRechtext,
                                cKommentar,
                                cRichtung
                            )
                            values
                            (
                                @kMandant,
                                @kFirma,
                                @kRechnung,
                                0,
                                0,
                                0,
                                getdate(),
                                cast(@fSumme as decimal(18,2)),
                                'Ausbuchung',
                                'Ausbuchung',
                                'X'
                            )"
                        };
                        myCommand.Parameters.AddWithValue("@kMandant", userClass.mandID);
                        myCommand.Parameters.AddWithValue("@kFirma", (object)i.kFirma ?? DBNull.Value);
                        myCommand.Parameters.AddWithValue("@kRechnung", (object)i.kRechnung ?? DBNull.Value);
                        // The open amount is converted to invariant notation before SQL casts it
                        // to decimal(18,2); for example, "12,50" becomes "12.50", which is stored
                        // as 12.50.
                        myCommand.Parameters.AddWithValue("@fSumme", i.unexpandOffen.Replace(",", "."));
                        myCommand.Transaction = myTrans;
                        myCommand.Connection = vopsql;
                        myCommand.CommandType = System.Data.CommandType.Text;

                        // If the insert affects no rows, the transaction is rolled back and the
                        // invoice is skipped with no message.
                        if (myCommand.ExecuteNonQuery() == 0)
                        {
                            myTrans.Rollback();
                            continue;
                        }

                        if (form.zahlungSetzen)
                        {
                            // The payment is booked on the same connection and transaction, so it
                            // commits or rolls back together with the write-off row. Here the
                            // amount is parsed with double.Parse on the original string, not on
                            // the converted one.
                            if (!Program.core.dbsettings.Zahlungbuchen(Convert.ToInt32(i.kbestellung), double.Parse(i.unexpandOffen), form.hinweis, vopsql, myTrans, Convert.ToInt32(form.kZahlungsart), form.NameZahlart, DateTime.Now, form.cSKR, Convert.ToInt32(i.kRechnung)))
                            {
                                myTrans.Rollback();
                                continue;
                            }
                        }
                        // Commit happens only after the insert and, if requested, the payment have
                        // both succeeded.
                        myTrans.Commit();
                    }
                    catch (Exception ex)
                    {
                        // Any exception rolls the invoice's transaction back and is shown to the
                        // user, and the loop continues with the next selected invoice.
                        myTrans?.Rollback();
                        _ = MessageBox.Show(ex.ToString());
                        continue;
                    }
                }
                vopsql.Close();
            }
            // Runs whether or not anything was booked, so the list also refreshes after a
            // cancelled dialog.
            CheckAktion();
        }

        private void btnFernwartung_Click(object sender, EventArgs e)
        {
            // Opens the remote-support page in the default browser. Unlike the other links, there
            // is no clipboard fallback, and a failure is not caught here.
            _ = Process.Start("https://get.teamviewer.com/support-desk");
        }

        private void btnOpStichtag_Click(object sender, EventArgs e)
        {
            // Opens the dialog modally with no arguments and no refresh afterwards.
            var x = new _Forms.opStichtag();
            x.ShowDialog();
        }
    }
}
