/*
 * Handles the main form's menu, context-menu and button clicks that act on the rows selected in
 * mainView, where each row carries an lvItemData record in its Tag. Most handlers need exactly one
 * selected row. They open a modal dialog or copy a field for that row, and otherwise fall back to
 * nurEinenDatensatzAuswaehlen, which tells the user whether too many rows or none were chosen.
 * After dialogs that can change data, the handlers call checkAktion, checkWVL or sqlSuche, and
 * these calls come after ShowDialog returns, so the list is refreshed once the dialog has closed.
 * The write-off handler opens one SQL connection and runs a separate transaction for each selected
 * invoice, so a failing invoice leaves the others booked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Data.SqlClient;

namespace TELVORIX
{
  public partial class mainForm : Form
  {
    /// <summary>
    /// Copies the selected row's note text to the clipboard and confirms with a message; with zero
    /// or several selected rows it only shows the selection hint.
    /// </summary>
    private void notizToolStripMenuItem_Click(object sender, EventArgs e)
    {

      if (this.mainView.SelectedItems.Count == 1)
      {
        try
        {
          // Tag holds the lvItemData record bound to the list row; the as-cast gives null if Tag
          // holds another type, and any exception from here on ends in the empty catch, so no
          // message appears.
          lvItemData row = mainView.SelectedItems[0].Tag as lvItemData;
          string getCopy = row.notizen;

          // The text is set first as data in the Text format and then through SetText, which
          // replaces the clipboard contents with the same string.
          Clipboard.SetData(DataFormats.Text, (getCopy));
          Clipboard.SetText(getCopy);

          MessageBox.Show("Die Notiz " + getCopy + " befindet sich in ihrer Zwischenablage.", "Kopieren", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        catch (Exception)
        {

        }
      }
      else
      {
        nurEinenDatensatzAuswaehlen();
      }
    }



    /// <summary>
    /// Does the same clipboard copy as the note handler, but for the invoice number; here the
    /// selection check sits inside the try, so an error while showing the hint also lands in the
    /// empty catch.
    /// </summary>
    void copyToClipBoard()
    {
      try
      {
        if (this.mainView.SelectedItems.Count == 1)
        {
          lvItemData row = this.mainView.SelectedItems[0].Tag as lvItemData;
          String getCopy = row.cRechnungsNr;

          Clipboard.SetData(DataFormats.Text, (getCopy));
          Clipboard.SetText(getCopy);

          MessageBox.Show("Die Rechnungsnummer " + getCopy + " befindet sich in ihrer Zwischenablage.", "Kopieren", MessageBoxButtons.OK, MessageBoxIcon.Information);

        }
        else
        {
          nurEinenDatensatzAuswaehlen();
        }
      }
      catch (Exception)
      {

      }
    }

    /// <summary>
    /// Runs getAuftragPos for every selected row with no one-row limit, passing the row's Name as
    /// the key and false as the last argument, where the query and CSV handlers pass kRechnung and
    /// true.
    /// </summary>
    private void ctx_Auftrag_RGVOP_Click(object sender, EventArgs e)
    {
      try
      {
        foreach (var row in this.mainView.SelectedItems)
        {

          Program.core.auftrag.getAuftragPos(row.Name, kFirma, mandID.ToString(), "1", false);
        }
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Opens the nachichtSB dialog for one selected row, handing it both the row record and the row
    /// Name.
    /// </summary>
    private void ctx_Auftrag_SachB_Click(object sender, EventArgs e)
    {
      try
      {
        if (this.mainView.SelectedItems.Count == 1)
        {
          nachichtSB show = new nachichtSB(mainView.SelectedItems[0].Tag as lvItemData, mainView.SelectedItems[0].Name);
          show.ShowDialog();
        }
        else
        {
          nurEinenDatensatzAuswaehlen();
        }
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// The registration dialog opens only when checkOnlineStatus reports online; otherwise the user
    /// gets a try-later message.
    /// </summary>
    private void ctx_FirmaRegistriern_Click(object sender, EventArgs e)
    {
      try
      {
        if (debitConnect.checkOnlineStatus() == true)
        {
          regForm rf = new regForm(mandDB, userID, Convert.ToInt32(mandID));
          rf.ShowDialog();
          // Login data is regenerated before getVOPids and getSettings reload, so both reloads
          // follow any registration the dialog completed.
          Program.core.config.generatevopLoginData();
          getVOPids();
          getSettings();
        }
        else
        {
          MessageBox.Show("Derzeit ist eine Registrierung leider nicht möglich, bitte versuchen Sie es später nocheinmal.", "Registrierung nicht möglich", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
      }
      catch (Exception)
      {
      }
    }

    private void ctx_Werkzeuge_Kosten_Click(object sender, EventArgs e)
    {
      kostenBuchen();
    }

    private void ctx_Werkzeuge_entsperren_Click(object sender, EventArgs e)
    {
      kunde_entsperren();
    }

    private void ctx_Hilfe_Click(object sender, EventArgs e)
    {
      try
      {
        // The help document is stored in the menu item's Tag; when no designVorlage is attached,
        // the cast gives null and nothing is shown.
        var doc = this.ctx_Hilfe.Tag as DebitConnectCore.texte.designVorlage;
        if (doc != null)
        {
          DebitConnectCore.texte.text.showNoticeFormContextMenu(doc, null);
        }
      }
      catch (Exception)
      {
      }
    }

    private void ctx_Logbuch_Click(object sender, EventArgs e)
    {
      // The log book needs exactly one invoice; in the "BoniList" view the hint is shown instead,
      // even when one row is selected.
      if (mainView.SelectedItems.Count == 1 && action != "BoniList")
      {
        lvItemData r = mainView.SelectedItems[0].Tag as lvItemData;
        // Convert.ToInt32 throws on a non-numeric kRechnung, and this handler has no try around
        // it.
        logbuch show = new logbuch(Convert.ToInt32(r.kRechnung), r.cRechnungsNr);
        show.ShowDialog();
      }
      else
      {
        nurEinenDatensatzAuswaehlen();
      }
    }

    private void tutorialStartenToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // Switches the text helpers into tutorial mode, then calls checkAktion to refresh the
      // current view.
      DebitConnectCore.texte.text.setTutorialMode();
      checkAktion();
    }

    private void columnToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // ColumnContent sizes each column to its widest cell.
      this.mainView.AutoResizeColumns(ComponentOwl.BetterListView.BetterListViewColumnHeaderAutoResizeStyle.ColumnContent);
    }

    private void contentToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // HeaderSize sizes each column to its header text instead of its cells.
      this.mainView.AutoResizeColumns(ComponentOwl.BetterListView.BetterListViewColumnHeaderAutoResizeStyle.HeaderSize);
    }

    private void rechnungToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // Only the column at index 15 is resized, so this depends on the column order in mainView.
      this.mainView.AutoResizeColumn(15, ComponentOwl.BetterListView.BetterListViewColumnHeaderAutoResizeStyle.ColumnContent);
    }

    private void ctx_Werkzeuge_Mahnstopp_Click(object sender, EventArgs e)
    {
      if (mainView.SelectedItems.Count == 1)
      {
        lvItemData r = mainView.SelectedItems[0].Tag as lvItemData;
        DebitConnectCore.forms.mahnstopp show = new DebitConnectCore.forms.mahnstopp(r.kRechnung, r.cRechnungsNr);
        show.ShowDialog();
        // checkAktion runs after the dialog closes, so the list reflects any dunning-stop change
        // made there.
        checkAktion();
      }
      else
      {
        nurEinenDatensatzAuswaehlen();
      }
    }

    private void einstellungenToolStripMenuItem_Click(object sender, EventArgs e)
    {
      try
      {
        // The welcome text is shown first; a failure there is ignored, so the settings dialog
        // below still opens.
        DebitConnectCore.texte.text.showWelcomeForm(DebitConnectCore.texte.text.tWorker, null);
      }

      catch (Exception)
      {
      }
      DebitConnectCore.WorkerSettings show = new DebitConnectCore.WorkerSettings();
      show.ShowDialog();
    }

    private void checkaktionToolStripMenuItem_Click(object sender, EventArgs e)
    {
      checkAktion();
    }

    private void hilfeToolStripMenuItem2_Click(object sender, EventArgs e)
    {
    }

    private void hauptmenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
    }

    private void globalMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
    {
    }

    private void ctx_AlleAnzeigen_Click(object sender, EventArgs e)
    {
      if (mainView.SelectedItems.Count == 1)
      {
        lvItemData row = mainView.SelectedItems[0].Tag as lvItemData;
        // Filters by the selected row's customer number by writing it into the search field and
        // running sqlSuche; nothing happens when zero or several rows are selected.
        f_kdnr.Text = row.cKundenNr;
        sqlSuche();
      }
    }

    private void ctx_Zurueck_Click(object sender, EventArgs e)
    {
      // Resets every search criterion before sqlSuche reloads the full list: the SQL filter
      // becomes the always-true "1=1", and the invoice field, the customer field and the static
      // extended-search fields on erwSuche are cleared.
      this.sqlfilter = "1=1";
      f_rgnr.Text = "";
      erwSuche.f_firma = "";
      erwSuche.f_nachname = "";
      erwSuche.f_ort = "";
      erwSuche.f_plz = "";
      erwSuche.f_strasse = "";
      erwSuche.f_vorname = "";
      f_kdnr.Text = "";
      sqlSuche();
    }

    private void button3_Click(object sender, EventArgs e)
    {
      erwSuche ws = new erwSuche();
      ws.ShowDialog();
      // erwSuche.search is read from the type after the dialog closes, and the search runs only
      // when the dialog set it to true.
      if (erwSuche.search == true)
      {
        sqlSuche();
      }

    }

    private void ctx_Anzeige_GrpKD_Click(object sender, EventArgs e)
    {
    }

    private void zahlartÄndernToolStripMenuItem_Click(object sender, EventArgs e)
    {
      zAAendern();
    }

    private void ctx_Papierkorb_Click(object sender, EventArgs e)
    {
    }

    private void ctx_Retoure_Click(object sender, EventArgs e)
    {
      if (this.mainView.SelectedItems.Count == 1)
      {
        // Opens the return history for the selected invoice's kRechnung.
        TELVORIX._Forms.RMAHistory rma = new _Forms.RMAHistory((this.mainView.SelectedItems[0].Tag as lvItemData).kRechnung);
        rma.ShowDialog();
      }
      else
      {
        nurEinenDatensatzAuswaehlen();
      }

    }

    /// <summary>
    /// Shared hint for handlers that need exactly one row: more than one selected gives "only one",
    /// and zero gives "select one".
    /// </summary>
    private void nurEinenDatensatzAuswaehlen()
    {
      if (this.mainView.SelectedItems.Count > 1)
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
      if (this.mainView.SelectedItems.Count == 1)
      {
        lvItemData row = this.mainView.SelectedItems[0].Tag as lvItemData;
        // Makes the same call as the CSV handler below, with true as the last argument; with zero
        // or several rows nothing happens and no hint is shown.
        Program.core.auftrag.getAuftragPos(row.kRechnung, kFirma, mandID.ToString(), "1", true);
      }
    }

    private void consumerCheckToolStripMenuItem_Click(object sender, EventArgs e)
    {
      try
      {
        // Looks up the login data for kFirma; if this lookup or the plugin construction throws,
        // the catch asks the user to register the company first.
        TELVORIX._Bonitätsprüfung.consumerCheckPlugin plugin = new TELVORIX._Bonitätsprüfung.consumerCheckPlugin(DebitConnectCore.userClass.belmefenLoginData[kFirma]);
        plugin.ShowDialog();
      }
      catch (Exception)
      {
        MessageBox.Show("Bitte registrieren Sie zuerst Ihre Firma, damit das Plugin bereitgestellt werden kann");
      }
    }


    private void testToolStripMenuItem_Click(object sender, EventArgs e)
    {
    }

    private void zahlungseingängeToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (this.mainView.SelectedItems.Count == 1)
      {
        // The payment-receipt dialog gets the selected row's record directly.
        TELVORIX._Forms.zahlungseingang zahlung = new _Forms.zahlungseingang(this.mainView.SelectedItems[0].Tag as lvItemData);
        zahlung.ShowDialog();
      }
      else
      {
        nurEinenDatensatzAuswaehlen();
      }
    }

    private void fehlerberichtToolStripMenuItem_Click_1(object sender, EventArgs e)
    {
    }

    private void bereinigenToolStripMenuItem1_Click(object sender, EventArgs e)
    {
      // Builds a batch that first switches to the database named by mandDB (null becomes empty,
      // and any "]" is doubled so the name stays inside the brackets), then clears the upload
      // tasks, moves status 35 entries to 39 and deletes log rows above level 3.
      string sql = "use [" + (mandDB ?? "").Replace("]", "]]") + "]; ";
      sql += " delete from eazybusiness.dbo.belmefenUploadTask where kUploadTask > 0 ; update eazybusiness.dbo.belmefenAuftrag set nBELMEFENStatus = 39 where nBELMEFENStatus = 35";
      string sqlLog = ";delete from eazybusiness.dbo.belmefenLOG where nLoglevel > 3";
      // The batch runs only when the Core flag tested here is true; the refresh and the success
      // message below appear either way.
      if (DebitConnectCore.Core.neueJTLWawi == true)
      {
        Program.core.dbsettings.insertSQL(sql + sqlLog);
      }
      checkAktion();
      MessageBox.Show("Datenbankbereinigung ausgeführt. PDF Dokumente und Errorlogs geleert");
    }

    private void zahlungszielToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (this.mainView.SelectedItems.Count == 1)
      {
        TELVORIX._Helper.zahlungsziel zZiel = new _Helper.zahlungsziel(this.mainView.SelectedItems[0].Tag as lvItemData);
        // checkAktion refreshes after the payment-term dialog so a changed term shows in the list.
        zZiel.ShowDialog();
        checkAktion();
      }
      else
      {
        nurEinenDatensatzAuswaehlen();
      }
    }

    private void kundendetailsToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (this.mainView.SelectedItems.Count == 1)
      {
        TELVORIX._Forms.kundenUebersicht kundenview = new _Forms.kundenUebersicht(this.mainView.SelectedItems[0].Tag as lvItemData);
        // checkAktion refreshes after the customer overview closes.
        kundenview.ShowDialog();
        checkAktion();
      }
      else
      {
        nurEinenDatensatzAuswaehlen();
      }
    }

    private void rechnungToolStripMenuItem_Click_1(object sender, EventArgs e)
    {
      // With exactly one row selected, this handler does nothing.
      if (this.mainView.SelectedItems.Count != 1)
      {
        this.nurEinenDatensatzAuswaehlen();
      }
    }

    private void ctx_Druckservice_Click(object sender, EventArgs e)
    {
        // Sends the print jobs, then refreshes with checkAktion and checkWarteschlange(true) once
        // rgDruckSend returns.
        rgDruckSend();
        checkAktion();
        checkWarteschlange(true);
    }

    private void changelogToolStripMenuItem_Click(object sender, EventArgs e)
    {
      try
      {
        // Opening a URL through Process.Start depends on the system's handler for links; a failure
        // is ignored here.
        System.Diagnostics.Process.Start("https://www.collections-portal.example/changelog");
      }
      catch (Exception)
      {
      }
    }

    private void rechnungsdruckToolStripMenuItem_Click(object sender, EventArgs e)
    {
      try
      {
        // The login lookup sits in the outer try, so a company without login data ends in the
        // registration message.
        DebitConnectCore.belmefenLoginClass vopdata = DebitConnectCore.userClass.belmefenLoginData[kFirma];
        // The token is the MD5 hash of internID1, ":", internID2, today's date as yyyy-MM-dd and
        // the plain auth code, joined with no separator after the second ID; for IDs 7 and 9 the
        // input starts "7:9" followed directly by the date, so the token changes each day.
        string md5Hash = debitConnect.GetMD5Hash(vopdata.internID1 + ":" + vopdata.internID2 + DateTime.Now.ToString("yyyy-MM-dd") + vopdata.authcodeplain);
        try
        {

          System.Diagnostics.Process.Start("https://gateway.invoice-portal.example/rechnungsdruck.php?token=" + md5Hash);
        }



        catch (Exception)
        {

          // If no browser can be started, the same link goes to the clipboard instead.
          Clipboard.SetText("https://gateway.invoice-portal.example/rechnungsdruck.php?token=" + md5Hash);
          MessageBox.Show("Leider konnte ihr Browser nicht geöffnet werden. Der Link befindet sich in ihrer Zwischenablage");
        }
      }
      catch (Exception)
      {
        MessageBox.Show("Registrierung der Firma erforderlich", "Nicht registrierte Firma", MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
    }

    private void imForumDiskutierenToolStripMenuItem_Click(object sender, EventArgs e)
    {
      string link = "https://forum.jtl-software.de/threads/bonitaetspruefung-ganzheitliches-forderungsmanagement.94107/";
      try
      {
        // Uses the same fallback as above: a failed start puts the link on the clipboard.
        System.Diagnostics.Process.Start(link);
      }
      catch (Exception)
      {
        Clipboard.SetText(link);
        MessageBox.Show("Leider konnte ihr Browser nicht geöffnet werden. Der Link befindet sich in ihrer Zwischenablage");
      }
    }

    private void button2_Click_5(object sender, EventArgs e)
    {
      // Opens the document list with no preselected invoice number.
      TELVORIX._Forms.belmefenRechnungen r = new _Forms.belmefenRechnungen(null);
      r.ShowDialog();
    }

    /// <summary>
    /// Passes the invoice number of the single selected row to the document dialog, or null when
    /// zero or several rows are selected; three click handlers below route here.
    /// </summary>
    void sucheBelege()
    {
      string rgnr = null;
      if (this.mainView.SelectedItems.Count != 0)
      {
        if (this.mainView.SelectedItems.Count == 1)
        {
          rgnr = (this.mainView.SelectedItems[0].Tag as lvItemData).cRechnungsNr;
        }
      }
      TELVORIX._Forms.belmefenRechnungen r = new _Forms.belmefenRechnungen(rgnr);
      r.ShowDialog();
      // A sync starts only when the dialog asked for one and the worker is not already running, so
      // a manual sync does not overlap the worker's own run.
      if (r.neuSynch && Program.core.workerRunning().isRunning == false)
      {
        checkSync("button");
      }
    }

    private void ctx_BELMEFENBelege_Click(object sender, EventArgs e)
    {
      sucheBelege();
    }

    private void belmeFenBelegeToolStripMenuItem_Click(object sender, EventArgs e)
    {
      sucheBelege();
    }

    private void btnBelege_Click(object sender, EventArgs e)
    {
      sucheBelege();
    }

    private void zahlungseingangToolStripMenuItem_Click(object sender, EventArgs e)
    {
      foreach (var row in this.mainView.SelectedItems)
      {
        lvItemData od = row.Tag as lvItemData;
        List<int> RECHNUNGEN = new List<int>();
        RECHNUNGEN.Add(Convert.ToInt32(od.kRechnung));
      }
    }

    private void auftragPosCSVToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (this.mainView.SelectedItems.Count == 1)
      {
        lvItemData row = this.mainView.SelectedItems[0].Tag as lvItemData;
        // Makes the same call as the query handler, with true as the last argument.
        Program.core.auftrag.getAuftragPos(row.kRechnung, kFirma, mandID.ToString(), "1", true);
      }
    }

    private void button2_Click_6(object sender, EventArgs e)
    {
      // Opens the follow-up dialog without a record, then checkWVL refreshes.
      TELVORIX._Forms.Wiedervorlage v2 = new _Forms.Wiedervorlage(null, false);
      v2.ShowDialog();
      checkWVL();
    }

    /// <summary>
    /// Opens the follow-up dialog for the selected record, or for none when zero or several rows
    /// are selected; it differs from the handler below only in the false second argument, and
    /// checkWVL runs after the try, so it also runs when the dialog throws.
    /// </summary>
    private void ctx_Wiedervorlagen_Click(object sender, EventArgs e)
    {
      try
      {
        if (this.mainView.SelectedItems.Count == 1)
        {
          TELVORIX._Forms.Wiedervorlage v2 = new _Forms.Wiedervorlage(this.mainView.SelectedItems[0].Tag as lvItemData, false);
          v2.ShowDialog();
        }
        else
        {
          TELVORIX._Forms.Wiedervorlage v2 = new _Forms.Wiedervorlage(null, false);
          v2.ShowDialog();
        }
      }
      catch (Exception)
      {
      }
      checkWVL();
    }

    private void ctx_Wiedervorlagen_NeueWiedervorlage_Click(object sender, EventArgs e)
    {
      try
      {
        if (this.mainView.SelectedItems.Count == 1)
        {
          TELVORIX._Forms.Wiedervorlage v2 = new _Forms.Wiedervorlage(this.mainView.SelectedItems[0].Tag as lvItemData, true);
          v2.ShowDialog();
        }
        else
        {
          TELVORIX._Forms.Wiedervorlage v2 = new _Forms.Wiedervorlage(null, true);
          v2.ShowDialog();
        }
      }
      catch (Exception)
      {
      }
      checkWVL();
    }

    private void orderXMLToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (this.mainView.SelectedItems.Count == 1)
      {
        lvItemData row = this.mainView.SelectedItems[0].Tag as lvItemData;
        // Builds the order XML for the selected row and sends it as UTF-8 bytes of its Base64
        // form, with the two IDs joined by ":". It then shows the returned status and writes the
        // XML to orderXml<kRechnung>.xml in the temp folder before opening that file.
        string sXml = Program.core.auftrag.createBELMEFENOrderXML(row, DebitConnectCore.orderType.order);

        TELVORIX.ws.VOPservice WebService = new ws.VOPservice();
        TELVORIX.ws.auftragArray erg = new TELVORIX.ws.auftragArray();
        // Unlike the other lookups here, the login data is taken for userClass.kFirma rather than
        // the form's kFirma.
        DebitConnectCore.belmefenLoginClass vopdata = DebitConnectCore.userClass.belmefenLoginData[DebitConnectCore.userClass.kFirma];
        erg = WebService.newOrder((vopdata.internID1 + ":" + vopdata.internID2), vopdata.authCode, Encoding.UTF8.GetBytes(DebitConnectCore.Core.StringBase64Encode(sXml)), Convert.ToInt32(row.kRechnung), row.Auftragsnummer);
        MessageBox.Show((erg.status + " " + erg.statusmsg));
        File.WriteAllText((DebitConnectCore.Core.DOC_TMP_PATH + "orderXml" + row.kRechnung + ".xml"), sXml);
        System.Diagnostics.Process.Start(DebitConnectCore.Core.DOC_TMP_PATH + "orderXml" + row.kRechnung + ".xml");

      }
    }

    /// <summary>
    /// Needs at least one row; the ausbuchen dialog collects the options, and nothing is written
    /// unless its verbuchen is true.
    /// </summary>
    private void cbx_Ausgleichen_Click(object sender, EventArgs e)
    {
      if (this.mainView.SelectedItems.Count == 0)
      {
        MessageBox.Show("Bitte wählen Sie mindestens einen Datensatz aus");
        return;
      }
      TELVORIX._Forms.ausbuchen ausb = new _Forms.ausbuchen();
      ausb.ShowDialog();
      if (ausb.verbuchen == true)
      {
        // One connection serves every selected row, and each row gets its own transaction, which
        // must commit or roll back before the next BeginTransaction on the same connection.
        SqlConnection eazyConn = new SqlConnection(Program.core.dbsettings.stringbuilder());
        eazyConn.Open();
        foreach (var row in this.mainView.SelectedItems)
        {
          SqlTransaction transaction = null;
          try
          {
            lvItemData data = row.Tag as lvItemData;
            // The transaction is named after the invoice's kRechnung.
            transaction = eazyConn.BeginTransaction(data.kRechnung);

            SqlCommand eazyCom = new SqlCommand();
            // Inserts a write-off line with fixed 'Ausbuchung' texts, direction 'X', zeroed
            // numbering and the open amount cast to DECIMAL(18,2).
            eazyCom.CommandText = "use eazybusiness;INSERT INTO [dbo].[belmefenRechnung]  ([kMandant] ,[kFirma] ,[kRechnung],[kLaufnr],[nRechJahr],[nRechNr],[dErstellt],[fSumme],[cRechtext],[cKommentar],[cRichtung]) VALUES (@kMandant,@kFirma,@kRechnung,0,0,0,GETDATE(),CAST(@fSumme as DECIMAL(18,2)),'Ausbuchung','Ausbuchung','X')";
            eazyCom.Parameters.AddWithValue("@kMandant", DebitConnectCore.userClass.mandID.ToString());
            eazyCom.Parameters.AddWithValue("@kFirma", data.kFirma);
            eazyCom.Parameters.AddWithValue("@kRechnung", data.kRechnung);
            // The open amount is passed as a string with its comma turned into a dot, so "12,50"
            // becomes "12.50" and the SQL CAST reads it as a decimal.
            eazyCom.Parameters.AddWithValue("@fSumme", data.unexpandOffen.Replace(",", "."));
            eazyCom.Transaction = transaction;
            eazyCom.Connection = eazyConn;
            eazyCom.CommandType = CommandType.Text;

            // If no row was inserted, that invoice's transaction is rolled back and the loop moves
            // on to the next row.
            if (eazyCom.ExecuteNonQuery() == 0)
            {
              transaction.Rollback();
              continue;
            }

            if (ausb.zahlungSetzen == true)
            {
              // When the dialog asked for a payment, Zahlungbuchen runs on the same connection and
              // transaction, so a false result also undoes the insert; Double.Parse here reads the
              // unconverted amount using the current culture.
              if (Program.core.dbsettings.Zahlungbuchen(Convert.ToInt32(data.kbestellung), Double.Parse(data.unexpandOffen), ausb.hinweis, eazyConn, transaction, Convert.ToInt32(ausb.kZahlungsart), ausb.NameZahlart, DateTime.Now, ausb.cSKR, Convert.ToInt32(data.kRechnung)) == false)
              {
                transaction.Rollback();
                continue;
              }
            }

            // Commit happens only after both the insert and, if requested, the payment booking
            // have succeeded.
            transaction.Commit();
          }

          catch (Exception q)
          {
            // An exception rolls back that invoice's transaction, so the next one can begin on
            // the shared connection, and the loop continues with the next selected row.
            transaction?.Rollback();
            MessageBox.Show(q.ToString());
          }

        }
        // The connection is closed after all rows are processed; checkAktion below runs whether or
        // not anything was booked.
        eazyConn.Close();
      }
      checkAktion();

    }

    private void Button3_Click_1(object sender, EventArgs e)
    {
      try
      {
        // A failed start falls back to a message telling the user to open the support page in a
        // browser.
        System.Diagnostics.Process.Start("https://www.collections-portal.example/support");
      }
      catch (Exception)
      {
        MessageBox.Show("Das Supportcenter konnte leider nicht geöffnet werden.\r\nSie können dies jedoch im Browser unter https://www.collections-portal.example/support aufrufen");
      }
    }

    private void Button2_Click_7(object sender, EventArgs e)
    {
      try
      {
        // Starts an executable expected in the current working directory; if it cannot be started,
        // the message below is shown.
        System.Diagnostics.Process.Start(Environment.CurrentDirectory + @"\"+ "TeamViewerQS.exe");
      }
      catch (Exception)
      {
        MessageBox.Show("Die Fernwartung konnte nicht gestartet werden");
      }
    }

    private void button3_Click_2(object sender, EventArgs e)
    {
      // Opens the opStichtag dialog modally; nothing is refreshed afterwards.
      _Forms.opStichtag ops = new _Forms.opStichtag();
      ops.ShowDialog();
    }

        private void firmaToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }
    }
}
