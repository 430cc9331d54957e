/*
 * Moves selected invoices into and out of a trash state, starts sending reminders for the selected
 * rows, and adds or removes single detail rows. Each selected list item carries the invoice key in
 * Name and its row data in Tag. The trash and restore methods run one parameterised T-SQL batch
 * per item over one open connection, then call checkAktion once. sendbutton_Click picks the send
 * routine from the button's current Name. The reminder path first makes sure dunning levels are
 * saved automatically, then passes the selection to uploadThreadForm through static fields.
 */
using ComponentOwl.BetterListView;
using DebitConnectCore;
using HtmlAgilityPack;
using TELVORIX.classes;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing.Text;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Resources;
using System.Security.Authentication;
using System.Web;
using System.Windows.Forms;
using Application = System.Windows.Forms.Application;
using Button = System.Windows.Forms.Button;
using Clipboard = System.Windows.Forms.Clipboard;
using DataFormats = System.Windows.Forms.DataFormats;
using Process = System.Diagnostics.Process;
using static DebitConnectCore.Core;

namespace TELVORIX {
    public partial class mainForm : Form {
        #region TrashCode
        /// <summary>
        /// Trashes each selected invoice for the current mandID and kFirma. It deletes the
        /// invoice's order, detail and upload-task rows and writes a belmefenTrash row, in one
        /// transaction per item. With nothing selected it only calls nurEinenDatensatzAuswaehlen.
        /// </summary>
        private void deleteFromPapierKorb() {
            if (mainView.SelectedItems.Count != 0) {
                SqlConnection cn = new SqlConnection(stringbuilder());
                SqlCommand cmd = new SqlCommand();
                cn.Open();
                foreach (var item in mainView.SelectedItems) {
                    string querySql = "";

                    // Errors inside the TRY block are handled on the server: CATCH returns their
                    // details as a result set and rolls back. ExecuteNonQuery discards that result
                    // set, so these errors do not throw. The final COMMIT runs only while a
                    // transaction is still open, which is the case only after the TRY block
                    // finished.
                    querySql += " use eazybusiness; BEGIN TRANSACTION; BEGIN TRY ";
                    querySql += " DELETE FROM dbo.belmefenAuftrag where kRechnung = @kRechnung and kMandant = @kMandant and kFirma = @kFirma";
                    querySql += " DELETE FROM dbo.belmefenAuftragDetail where kRechnung = @kRechnung and kMandant = @kMandant and kFirma = @kFirma";
                    querySql += " DELETE FROM dbo.belmefenUploadTask where kRechnung = @kRechnung and kMandant = @kMandant and kFirma = @kFirma";
                    querySql += " INSERT INTO [dbo].[belmefenTrash] ([kMandant],[kFirma],[kRechnung]) VALUES(@kMandant,@kFirma,@kRechnung) ";
                    querySql += " END TRY BEGIN CATCH ";
                    querySql += " SELECT ERROR_NUMBER() AS ErrorNumber, ERROR_SEVERITY() AS ErrorServerity, ERROR_STATE() AS ErrorState, ";
                    querySql += " ERROR_PROCEDURE() AS ErrorProcedure, ERROR_LINE() AS ErrorLine, ERROR_MESSAGE() AS ErrorMessage; ";
                    querySql += " IF @@TRANCOUNT > 0 ROLLBACK TRANSACTION; ";
                    querySql += " END CATCH; ";
                    querySql += " IF @@TRANCOUNT > 0 COMMIT TRANSACTION;  ";
                    try {
                        cmd.CommandText = querySql;
                        cmd.CommandType = CommandType.Text;
                        cmd.Connection = cn;
                        // The one command is reused for every item, so the previous item's
                        // parameters must be removed first. Otherwise the batch would get
                        // @kRechnung twice and fail.
                        cmd.Parameters.Clear();
                        // The list item's Name holds the invoice key. It is sent as a string, and
                        // SQL Server converts it when comparing with kRechnung.
                        cmd.Parameters.AddWithValue("@kRechnung", item.Name);
                        cmd.Parameters.AddWithValue("@kMandant", mandID);
                        cmd.Parameters.AddWithValue("@kFirma", kFirma);
                        cmd.ExecuteNonQuery();
                    } catch (Exception e) {
                        // Only client-side failures reach this point. The batch text is kept in
                        // debitConnect.oldQuery, and the loop goes on, so one failing item does
                        // not stop the rest.
                        debitConnect.oldQuery = querySql;
                    }
                }

                cn.Close();
                // Runs once after all items have been processed, not once per item.
                checkAktion();
            } else {
                nurEinenDatensatzAuswaehlen();
            }
        }

        /// <summary>
        /// Restores each selected invoice from the trash by going back to its previous status. If
        /// oldnBELMEFENStatus holds a value, it becomes nBELMEFENStatus again. If not, the order
        /// row is deleted. It uses the same per-item transaction and shared command as
        /// deleteFromPapierKorb.
        /// </summary>
        private void reinsertFromPapierKorb() {
            if (mainView.SelectedItems.Count != 0) {
                SqlConnection cn = new SqlConnection(stringbuilder());
                SqlCommand cmd = new SqlCommand();
                cn.Open();
                foreach (var item in mainView.SelectedItems) {
                    try {
                        string querySql = "";
                        querySql += " use eazybusiness; BEGIN TRANSACTION; BEGIN TRY ";
                        querySql += " DECLARE @check INT  ";
                        // @check stays NULL both when the previous status is NULL and when no row
                        // matches; in the second case the DELETE affects nothing. Example: a row
                        // with oldnBELMEFENStatus 3 gets nBELMEFENStatus 3 back.
                        querySql += " select @check = oldnBELMEFENStatus FROM [dbo].[belmefenAuftrag] WHERE kMandant = @kMandant AND kFirma = @kFirma  AND kRechnung = @kRechnung";
                        querySql += " IF ( @check IS NULL) ";
                        querySql += " BEGIN ";
                        querySql += " DELETE FROM dbo.belmefenAuftrag WHERE kRechnung = @kRechnung and kMandant = @kMandant and kFirma = @kFirma ";
                        querySql += " END ";
                        querySql += " ELSE ";
                        querySql += " BEGIN ";
                        querySql += " UPDATE dbo.belmefenAuftrag SET nBELMEFENStatus = @check WHERE kMandant = @kMandant AND kFirma = @kFirma  AND kRechnung = @kRechnung";
                        querySql += " END ";
                        querySql += " END TRY BEGIN CATCH ";
                        querySql += " SELECT ERROR_NUMBER() AS ErrorNumber, ERROR_SEVERITY() AS ErrorServerity, ERROR_STATE() AS ErrorState, ";
                        querySql += " ERROR_PROCEDURE() AS ErrorProcedure, ERROR_LINE() AS ErrorLine, ERROR_MESSAGE() AS ErrorMessage; ";
                        querySql += " IF @@TRANCOUNT > 0 ROLLBACK TRANSACTION; ";
                        querySql += " END CATCH; ";
                        querySql += " IF @@TRANCOUNT > 0 COMMIT TRANSACTION;  ";
                        cmd.CommandText = querySql;
                        cmd.CommandType = CommandType.Text;
                        cmd.Connection = cn;
                        cmd.Parameters.Clear();
                        cmd.Parameters.AddWithValue("@kRechnung", item.Name);
                        cmd.Parameters.AddWithValue("@kMandant", mandID);
                        cmd.Parameters.AddWithValue("@kFirma", kFirma);
                        cmd.ExecuteNonQuery();
                    } catch (Exception e) {
                        // On failure, a variant of the batch is only stored in
                        // debitConnect.oldQuery and is not executed here. In this variant the keys
                        // are written inline and the delete is limited to nBELMEFENStatus 1000.
                        string querySql = " ";
                        querySql += " use eazybusiness; BEGIN TRANSACTION; BEGIN TRY ";
                        querySql += " DECLARE @check INT  ";
                        querySql += " select @check = oldnBELMEFENStatus FROM [dbo].[belmefenAuftrag] WHERE kMandant = " + mandID + " AND kFirma = " + kFirma + "  AND kRechnung = " + item.Name;
                        querySql += " IF (@check IS NULL ) ";
                        querySql += " BEGIN ";
                        querySql += " DELETE FROM dbo.belmefenAuftrag where nBELMEFENStatus = 1000 and kRechnung = " + item.Name + " and kMandant = " + mandID + " and kFirma = " + kFirma + " ";
                        querySql += " END ";
                        querySql += " ELSE ";
                        querySql += " BEGIN ";
                        querySql += " UPDATE dbo.belmefenAuftrag SET nBELMEFENStatus = @check WHERE kMandant = " + mandID + " AND kFirma = " + kFirma + "  AND kRechnung = " + item.Name;
                        querySql += " END ";
                        querySql += " END TRY BEGIN CATCH ";
                        querySql += " SELECT ERROR_NUMBER() AS ErrorNumber, ERROR_SEVERITY() AS ErrorServerity, ERROR_STATE() AS ErrorState, ";
                        querySql += " ERROR_PROCEDURE() AS ErrorProcedure, ERROR_LINE() AS ErrorLine, ERROR_MESSAGE() AS ErrorMessage; ";
                        querySql += " IF @@TRANCOUNT > 0 ROLLBACK TRANSACTION; ";
                        querySql += " END CATCH; ";
                        querySql += " IF @@TRANCOUNT > 0 COMMIT TRANSACTION;  ";
                        debitConnect.oldQuery = querySql;
                    }
                }

                cn.Close();
                checkAktion();
            } else {
                nurEinenDatensatzAuswaehlen();
            }
        }
        #endregion

        #region Beauftragung

        /// <summary>
        /// Asks whether dunning levels should be saved automatically, unless
        /// userClass.mahnSpeichern is already the string "True". Yes sets it to "True". No leaves
        /// it unchanged and explains that sending is not possible without it. Callers must test the
        /// flag again afterwards, as maVorSend does.
        /// </summary>
        private void checkMahnSpeichern() {
            if (userClass.mahnSpeichern != "True") {
                var antwort = MessageBox.Show("Möchten Sie die Mahnstufen automatisch Speichern?", "Mahnstufe", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (antwort == DialogResult.Yes) {
                    userClass.mahnSpeichern = "True";
                }else {
                    MessageBox.Show("Eine Beauftragung ist ohne das setzen der Mahnstufe leider nicht möglich.\nSie können das automatische setzen der Mahnstufe in den Einstellungen konfigurieren.", "Mahnstufe erforderlich", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        private void maVorSend() {
            // While the reminder worker reports isRunning, the click does nothing and gives no
            // message.
            if (!Program.core.workerRunningAuftrag(Core.auftragArt.Mahnung).isRunning) {
                if (debitConnect.checkOnlineStatus()) {
                    // The wait cursor is set back to Default below on every path inside the online
                    // branch, including after the modal dialog closes.
                    Cursor.Current = Cursors.WaitCursor;
                    if (mainView.SelectedItems.Count != 0) {
                        try {
                            checkMahnSpeichern();
                            if (userClass.mahnSpeichern == "True") {
                                int j = 0;

                                // uploadThreadForm reads its input from static fields, so every
                                // field has to be set before ShowDialog. The modal call blocks
                                // until the upload window is closed.
                                uploadThreadForm dlg = new uploadThreadForm();
                                uploadThreadForm.aktion = "Mahnungen";
                                uploadThreadForm.mandDB = mandDB;
                                uploadThreadForm.mandID = mandID;

                                List<lvItemData> inputArray = new List<lvItemData>();
                                foreach (var item in mainView.SelectedItems) {
                                    // Each selected item's Tag must be an lvItemData; otherwise
                                    // the cast throws and no dialog is shown. j ends as the
                                    // selection count, so three selected rows give syncErg 3.
                                    inputArray.Add((lvItemData)item.Tag);
                                    j += 1;
                                }
                                uploadThreadForm.inputItems = inputArray;
                                uploadThreadForm.syncErg = j;
                                dlg.ShowDialog();
                            }
                        } catch (Exception e) {
                        }
                    } else {
                        MessageBox.Show("Es wurde kein Datensatz angewählt.");
                    }

                    Cursor.Current = Cursors.Default;
                } else {
                    MessageBox.Show("Leider ist der Dienst gerade nicht verfügbar. Bitte versuchen Sie es später noch einmal", "Dienst nicht verfügbar", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }
        #endregion

        private void checkWarteschlange(bool button) {
            // Passes the flag straight on to the export component's own checkWarteschlange.
            Program.core.export.checkWarteschlange(button);
        }

        #region downloadFile
        /// <summary>
        /// Deletes the belmefenAuftragDetail rows whose nine columns all equal the given values.
        /// Each call opens and closes its own connection. Any SQL error is passed on to the caller
        /// after the connection is closed.
        /// </summary>
        private void deleteSave(string mandant, string firma, string rechnung, string detail, string datum, string wert, string kdetail, string cRechnungsNr, string cGutschriftNr) {
            SqlConnection cn = new SqlConnection(stringbuilder());
            SqlCommand cmd = new SqlCommand();
            cn.Open();
            string querySql = "";
            querySql += " use eazybusiness ";
            querySql += "DELETE FROM [dbo].[belmefenAuftragDetail] ";
            querySql += "WHERE  ";
            querySql += "kMandant = @mandant";
            querySql += " AND kFirma = @firma ";
            querySql += " AND kRechnung = @rechnung ";
            querySql += " AND kDetail = @kdetail ";
            querySql += " AND cDetail = @detail";
            querySql += " AND dErstellt = @datum ";
            // fwert is compared after the decimal comma is swapped for a point. For example,
            // "12,50" becomes "12.50" before SQL Server converts it for the comparison with fwert.
            querySql += " AND fwert = REPLACE(@wert,',','.') ";
            querySql += " AND cGutschriftNr = @cGutschriftNr ";
            querySql += " AND cRechnungsNr = @cRechnungsNr ";
            cmd.CommandText = querySql;
            cmd.CommandType = CommandType.Text;
            cmd.Connection = cn;
            // A null argument is sent as an empty string. The value then only matches rows holding
            // that empty value or whatever SQL Server converts it to.
            cmd.Parameters.AddWithValue("@mandant", mandant ?? "");
            cmd.Parameters.AddWithValue("@firma", firma ?? "");
            cmd.Parameters.AddWithValue("@rechnung", rechnung ?? "");
            cmd.Parameters.AddWithValue("@kdetail", kdetail ?? "");
            cmd.Parameters.AddWithValue("@detail", detail ?? "");
            cmd.Parameters.AddWithValue("@datum", datum ?? "");
            cmd.Parameters.AddWithValue("@wert", wert ?? "");
            cmd.Parameters.AddWithValue("@cGutschriftNr", cGutschriftNr ?? "");
            cmd.Parameters.AddWithValue("@cRechnungsNr", cRechnungsNr ?? "");
            try {
                cmd.ExecuteNonQuery();
            } catch (Exception e) {
                // A failed delete reaches the caller, as a failed insert in fillSave does.
                cn.Close();
                throw;
            }
            cn.Close();
        }

        /// <summary>
        /// Inserts one belmefenAuftragDetail row with the same nine values that deleteSave matches
        /// on, so a row written here can be removed by passing the same arguments there. The value
        /// is normalised in the same way, so "12,50" is stored as 12.50.
        /// </summary>
        private void fillSave(string mandant, string firma, string rechnung, string detail, string datum, string wert, string kdetail, string cRechnungsNr, string cGutschriftNr) {
            SqlConnection cn = new SqlConnection(stringbuilder());
            SqlCommand cmd = new SqlCommand();
            cn.Open();
            string querySql = "";
            querySql += " use eazybusiness ";
            querySql += "INSERT INTO [dbo].[belmefenAuftragDetail] ([kMandant],[kFirma],[kRechnung],[kDetail],[cDetail],[dErstellt],[fwert],[cRechnungsNr],[cGutschriftNr]) ";
            querySql += "VALUES ";
            querySql += "(@mandant";
            querySql += ",@firma ";
            querySql += " ,@rechnung ";
            querySql += " ,@kdetail ";
            querySql += ",@detail";
            querySql += ",@datum ";
            querySql += " ,REPLACE(@wert,',','.') ";
            querySql += ",@cRechnungsNr";
            querySql += ",@cGutschriftNr)";
            cmd.CommandText = querySql;
            cmd.CommandType = CommandType.Text;
            cmd.Connection = cn;
            cmd.Parameters.AddWithValue("@mandant", mandant ?? "");
            cmd.Parameters.AddWithValue("@firma", firma ?? "");
            cmd.Parameters.AddWithValue("@rechnung", rechnung ?? "");
            cmd.Parameters.AddWithValue("@kdetail", kdetail ?? "");
            cmd.Parameters.AddWithValue("@detail", detail ?? "");
            cmd.Parameters.AddWithValue("@datum", datum ?? "");
            cmd.Parameters.AddWithValue("@wert", wert ?? "");
            cmd.Parameters.AddWithValue("@cRechnungsNr", cRechnungsNr ?? "");
            cmd.Parameters.AddWithValue("@cGutschriftNr", cGutschriftNr ?? "");
            cmd.ExecuteNonQuery();
            cn.Close();
        }
        #endregion

        private void sendbutton_Click(object sender, EventArgs e) {
            // The routine is chosen from sendbutton's Name at click time, not from sender. A name
            // matching none of the four cases does nothing.
            string name = sendbutton.Name;
            switch (name) {
                case "rgDruckSend":
                    rgDruckSend();
                    break;
                case "zeVorSend":
                    zeVorSend();
                    break;
                case "maVorSend":
                    maVorSend();
                    break;
                case "inVorSend":
                    inVorSend();
                    break;
            }
        }
    }
}
