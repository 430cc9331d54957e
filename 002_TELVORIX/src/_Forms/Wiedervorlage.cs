/*
 * Lists, creates and edits follow-up reminders stored in vopWVL, each either tied to an order
 * (kBestellung) in the client database named by userClass.mandDB or free (kBestellung 0). The
 * first tab finds reminders with Suche, by order or by due day, and LoadWVL shows the selected one
 * so its note and due day can be changed or it can be closed. The second tab finds an order with
 * SucheKundeAnlegen, collects title, note, user, due day and PDFs, and btn_erstellen_Click inserts
 * them. selectedWvl, set only by LoadWVL, is the record that the change, close and PDF handlers
 * act on. List item Tags carry the data each handler reads back: a DataRow on the order list,
 * wvlData on the reminder list and docType on the document lists.
 */
using ComponentOwl.BetterListView;
using DebitConnectCore;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Diagnostics;

namespace TELVORIX._Forms
{
    public class Wiedervorlage : Form
    {
        /// <summary>
        /// Every query in the form goes through this single instance.
        /// </summary>
        private readonly db dbconn = new db();
        /// <summary>
        /// Used only to read and store the "wvlAnmerkung" setting behind the order-note checkbox.
        /// </summary>
        private readonly tools tool = new tools();
        /// <summary>
        /// Refilled by setAcceptButtons each time it runs for the second tab and copied into the
        /// title box's autocomplete list.
        /// </summary>
        private DataTable autoCompleteTitel;
        /// <summary>
        /// Null until a reminder is first loaded. Reloading the list does not reset it; instead,
        /// Suche disables the buttons that act on it.
        /// </summary>
        private wvlData selectedWvl;
        /// <summary>
        /// itm supplies the order key as text, which is parsed to an int. neu picks the create tab,
        /// otherwise the search tab opens. Without itm, -1 is passed, meaning "use the search box".
        /// </summary>
        public Wiedervorlage(lvItemData itm = null,bool neu = false)
        {
            this.InitializeComponent();
            this.AcceptButton = btnSuche;
            this.tabControl1.SelectedIndexChanged += tabControl1_SelectedIndexChanged;
            enableWVL(true);
            btnCopyAuftrag.Visible = false;
            try
            {
                // The user list is reshaped into a text/value table so cbUser shows the login
                // while SelectedValue yields kBenutzer as a string, which btn_erstellen_Click
                // stores as kUser.
                DataTable dt = this.dbconn.getSQLResults("use eazybusiness; select kBenutzer,cLogin from dbo.tbenutzer ");
                DataTable ComboBoxData = new DataTable();
                ComboBoxData.Columns.Add("text", typeof(string));
                ComboBoxData.Columns.Add("value", typeof(string));
                foreach (DataRow benutzer in dt.Rows)
                {
                    ComboBoxData.Rows.Add(benutzer[1].ToString(), benutzer[0].ToString());
                }
                this.cbUser.DataSource = ComboBoxData;
                this.cbUser.DisplayMember = "text";
                this.cbUser.ValueMember = "value";
                // Runs before the searches so cbUser already holds the current user and dtAnlegen
                // is set a week ahead when the create tab opens.
                this.clearAnlage();
                if(neu)
                {
                    if(itm != null)
                    {
                        // A known order is looked up directly and preselected, so a reminder for
                        // it can be created without searching.
                        SucheKundeAnlegen(Convert.ToInt32(itm.kbestellung));
                    } else
                    {
                        // With an empty search box this only shows the prompt text in the order
                        // list.
                        SucheKundeAnlegen(-1);
                    }
                    this.tabControl1.SelectedTab = tabPage2;
                } else
                {
                    if(itm != null)
                    {
                        // A positive key lists every reminder of that order. Passing 0 would fall
                        // through to the due-day listing.
                        this.Suche(Convert.ToInt32(itm.kbestellung));
                        
                    } else
                    {
                        // With the search box still empty, this resolves to the due-day listing
                        // for dtSuche, which starts on the current day.
                        this.Suche(-1);
                       
                    }
                    this.tabControl1.SelectedTab = tabPage1;
                }

                // The stored text is parsed as an integer, and any nonzero value checks the box.
                // Checking it fires cbxAnlegenAnmerkungAuftrag_CheckedChanged, which writes the
                // value back as well.
                cbxAnlegenAnmerkungAuftrag.Checked = Convert.ToBoolean(Convert.ToInt32(tool.getPluginValue("wvlAnmerkung","1","DebitConnect")));     
                tool.setPluginValue("wvlAnmerkung",  Convert.ToInt32(cbxAnlegenAnmerkungAuftrag.Checked).ToString(), "DebitConnect");
            }
            catch (Exception e)
            {
                // Any failure while loading users, running the first search or reading the setting
                // ends up here. The handlers wired below are still attached afterwards.
                MessageBox.Show("Initialisierungsfehler");
            }
            // While the pointer is over either multi-line note box, AcceptButton is cleared so
            // Enter adds a line break instead of pressing a search button. Leaving the box
            // restores the button for the current tab.
            rtbAnmerkung.MouseEnter += mouseEnter;
            rtbAnmerkung.MouseLeave += mouseLeave;
            rtb_anlegen_nachricht.MouseEnter += mouseEnter;
            rtb_anlegen_nachricht.MouseLeave += mouseLeave;
        }

        private void mouseEnter(object sender,EventArgs e)
        {
            setAcceptButtons(true);
        }

        private void mouseLeave(object sender, EventArgs e)
        {
            setAcceptButtons(false);
        }
         
        /// <summary>
        /// reset true only clears AcceptButton. Otherwise the search tab gets btnSuche, and the
        /// create tab gets btnSuchekunde after the title suggestions are reloaded.
        /// </summary>
        private void setAcceptButtons(bool reset = false)
        {
            if (reset == true)
            {
                this.AcceptButton = null;
                return;
            }

            if (tabControl1.SelectedTab == tabPage1)
            {
                this.AcceptButton = btnSuche;
                
            } else
            {
                // Grouping by cTitel yields each title used by any reminder once, so the
                // suggestions cover all mandants and users.
                this.autoCompleteTitel = dbconn.getSQLResults("use eazybusiness; select cTitel from dbo.vopWVL group by cTitel");

                tbAnlegenTitel.AutoCompleteCustomSource.Clear();
                foreach (DataRow titel in autoCompleteTitel.Rows)
                {
                    tbAnlegenTitel.AutoCompleteCustomSource.Add(titel[0].ToString());
                }

                this.AcceptButton = btnSuchekunde;
            }
            
        }
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            setAcceptButtons(false);
        }

        private void tableLayoutPanel2_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// A free reminder has no order, so the order search and the order-note checkbox are
        /// disabled and the hit list is emptied. btn_erstellen_Click then skips the order checks
        /// and stores kBestellung 0. Unchecking re-enables the controls but leaves the list empty.
        /// </summary>
        private void cbx_freieWvl_CheckedChanged(object sender, EventArgs e)
        {
            if (cbx_freieWvl.Checked)
            {
                this.lvSucheKunde.Items.Clear();
                this.tbSuchekunde.Text = "";
                this.tbSuchekunde.Enabled = false;
                this.btnSuchekunde.Enabled = false;
                this.lvSucheKunde.Enabled = false;
                cbxAnlegenAnmerkungAuftrag.Enabled = false;


            }
            else
            {
                this.tbSuchekunde.Enabled = true;
                this.btnSuchekunde.Enabled = true;
                this.lvSucheKunde.Enabled = true;
                cbxAnlegenAnmerkungAuftrag.Enabled = true;
            }
        }

        /// <summary>
        /// kBestellung &gt; -1 looks up exactly that order. -1 matches the search text as a
        /// substring of order, invoice or customer number. The inner join on the address with nTyp
        /// 1 drops orders without such an address. Because of the outer join on tRechnung, an order
        /// with several invoices yields one row per invoice.
        /// </summary>
        private void SucheKundeAnlegen(int kBestellung = -1)
        {
           
            this.lvSucheKunde.Items.Clear();
            // A blank search without a given order would match everything, so the method only
            // shows a prompt.
            if (tbSuchekunde.Text.Length == 0 && kBestellung == -1 )
            {
                this.lvSucheKunde.EmptyText = "Bitte geben Sie einen Suchbegriff ein";
                return;
            }




            DataTable dt;

            if ( kBestellung > -1 )
            {
                dt = this.dbconn.getSQLResults("use " + DebitConnectCore.userClass.mandDB + "; select cBestellNr,cRechnungsNr,tkunde.cKundenNr,rechnungsadresse.cVorname,rechnungsadresse.cName,dbo.tbestellung.kBestellung from dbo.tBestellung left join dbo.tkunde on dbo.tkunde.kKunde = dbo.tbestellung.tKunde_kKunde left outer join dbo.tRechnung on dbo.trechnung.tBestellung_kBestellung = dbo.tbestellung.kBestellung  INNER JOIN Verkauf.tAuftragAdresse as rechnungsadresse on rechnungsadresse.nTyp = 1 and rechnungsadresse.kAuftrag = dbo.tBestellung.kBestellung  where dbo.tbestellung.kBestellung = " + kBestellung.ToString());
            }
            else
            {
                dt = this.dbconn.getSQLResults("use " + DebitConnectCore.userClass.mandDB + "; select cBestellNr,cRechnungsNr,tkunde.cKundenNr,rechnungsadresse.cVorname,rechnungsadresse.cName,dbo.tbestellung.kBestellung from dbo.tBestellung left join dbo.tkunde on dbo.tkunde.kKunde = dbo.tbestellung.tKunde_kKunde left outer join dbo.tRechnung on dbo.trechnung.tBestellung_kBestellung = dbo.tbestellung.kBestellung  INNER JOIN Verkauf.tAuftragAdresse as rechnungsadresse on rechnungsadresse.nTyp = 1 and rechnungsadresse.kAuftrag = dbo.tBestellung.kBestellung  where dbo.tBestellung.cBestellNr LIKE '%"+dbconn.escape(this.tbSuchekunde.Text)+ "%' OR dbo.trechnung.cRechnungsNr LIKE '%" + dbconn.escape(this.tbSuchekunde.Text) + "%' or dbo.tkunde.cKundenNr LIKE '%" + dbconn.escape(this.tbSuchekunde.Text) + "%'");
            }

            

            if (dt.Rows.Count > 0)
            {
                System.Collections.Generic.List<BetterListViewItem> items = new System.Collections.Generic.List<BetterListViewItem>();
                foreach (DataRow treffer in dt.Rows)
                {
                    // Column 5 of the row kept in Tag is kBestellung, which btn_erstellen_Click
                    // and ctx_kundendetails_Click read back.
                    BetterListViewItem lvItem = new BetterListViewItem(treffer[0].ToString());
                    lvItem.SubItems.Add(treffer[1].ToString());
                    lvItem.SubItems.Add(treffer[2].ToString());
                    // Missing name parts arrive as DBNull, which prints as empty text, so a hit
                    // without first name shows as " Name".
                    lvItem.SubItems.Add(treffer[3]?.ToString() + " " + treffer[4]?.ToString());
                    lvItem.Tag = treffer;
                    items.Add(lvItem);
                }


                if (items.Count > 0)
                {
                    // Sorting is paused while the items are added and the natural comparer is set.
                    // With that comparer, "A10" sorts after "A9" rather than before it.
                    lvSucheKunde.SuspendSort();
                    lvSucheKunde.Items.AddRange(items);
                    lvSucheKunde.ItemComparer = new BetterListViewNaturalItemComparer();
                    lvSucheKunde.ResumeSort();
                }

                try
                {
                    // Only a direct lookup with a real key preselects its first hit. Any failure
                    // to select is ignored.
                    if (kBestellung > 0)
                    {
                        lvSucheKunde.SelectedItems.Add(lvSucheKunde.Items[0]);
                    }
                    
                } catch (Exception) { }

            }
            else
            {
                this.lvSucheKunde.EmptyText = "Keine Ergebnisse in der Suche";
            }
        }


        private void btnSuchekunde_Click(object sender, EventArgs e)
        {
            SucheKundeAnlegen(-1);
        }

        private void Wiedervorlage_Load(object sender, EventArgs e)
        {

        }

        private void cbUser_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                int kUser = Convert.ToInt32(cbUser.SelectedValue.ToString());
            } catch (Exception ex) { }
        }

        /// <summary>
        /// Closed reminders take no new documents. With no reminder loaded, selectedWvl is null,
        /// and the exception ends in the failure message.
        /// </summary>
        private void pDFHinzufügenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try {
                if (selectedWvl.dErledigt) return;
                OpenFileDialog openFileDialog = new OpenFileDialog { Filter = "PDF-Dateien (*.pdf)|*.pdf" };
                // The dialog result is not checked. On cancel FileNames is empty, so nothing is
                // inserted.
                openFileDialog.ShowDialog();

                foreach (string file in openFileDialog.FileNames)
                {
                    FileInfo f = new FileInfo(file);
                    // The filter only suggests PDFs, so the extension is checked again for names
                    // typed into the dialog.
                    if (f.Extension.ToLower() == ".pdf")
                    {
                        SqlCommand cmd = new SqlCommand();

                        cmd.CommandText = "use eazybusiness;INSERT INTO [dbo].[vopWVLDocuments] ([kWVL],[cFilename],[bDaten]) VALUES (@kWVL ,@cFilename,@bDaten) ";

                        cmd.Parameters.AddWithValue("@kWVL", selectedWvl.kWVL);
                        cmd.Parameters.AddWithValue("@cFilename",f.Name);
                        // The whole file is read into memory and stored as bytes against the
                        // selected kWVL.
                        cmd.Parameters.AddWithValue("@bDaten",File.ReadAllBytes(f.FullName));
                        dbconn.insertSQLReturnID(cmd);
                    } else
                    {
                        MessageBox.Show("Es werden nur PDF Dateien Akzeptiert");
                    }
                }
                // Reloads the selected reminder so the new document shows in lvDocumente.
                LoadWVL();

            } catch (Exception ex) { MessageBox.Show("PDF Konnte nicht angefügt werden"); }

        }

        /// <summary>
        /// On the create tab the files are only held in memory as docType on tree nodes. They are
        /// written to the database after the reminder exists and has a kWVL.
        /// </summary>
        private void pdfaddanlegen_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog openFileDialog = new OpenFileDialog { Filter = "PDF-Dateien (*.pdf)|*.pdf" };
                openFileDialog.ShowDialog();

                foreach (string file in openFileDialog.FileNames)
                {
                    FileInfo f = new FileInfo(file);
                    if (f.Extension.ToLower() == ".pdf")
                    {
                        TreeNode tn = new TreeNode();
                        tn.Text = f.Name;
                        tn.Tag = new docType { baseFile = File.ReadAllBytes(f.FullName), name = f.Name };
                        this.tv_anlegen_documents.Nodes.Add(tn);

                    }
                    else
                    {
                        MessageBox.Show("Es werden nur PDF Dateien Aktzeptiert");
                    }
                }
            } catch (Exception ex) { MessageBox.Show("Dokument konnte nicht hinzugefügt werden"); }
        }

        private void pdfdelanlegen_Click(object sender, EventArgs e)
        {
            try
            {
                // Without a selected node this throws, and the error is ignored.
                tv_anlegen_documents.SelectedNode.Remove();
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// The checks run in order: an order must be selected unless the reminder is free, then a
        /// title and a message are required. The first failing check shows its message and stops.
        /// On success the reminder, then its documents, then the optional order note are written,
        /// and the form switches to the search tab showing the new entry.
        /// </summary>
        private void btn_erstellen_Click(object sender, EventArgs e)
        {
            int kBestellung = 0;
            try
            {
                if (!this.cbx_freieWvl.Checked)
                {
                    if (this.lvSucheKunde.SelectedItems.Count == 0)
                    {
                        MessageBox.Show("Keinen Auftrag ausgewählt");
                        return;
                    }
                    // The order key comes from column 5 of the DataRow kept in the selected hit's
                    // Tag.
                    kBestellung = Convert.ToInt32(((DataRow)this.lvSucheKunde.SelectedItems[0].Tag)[5].ToString());
                }
                if (this.tbAnlegenTitel.Text == "")
                {
                    MessageBox.Show("Bitte Titel/Art angeben");
                    return;
                }

                if (this.rtb_anlegen_nachricht.Text == "")
                {
                    MessageBox.Show("Bitte eine Nachricht eingeben");
                    return;
                }

                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = "use eazybusiness; INSERT INTO [dbo].[vopWVL]      ([kMandant],[kBestellung],[kUser],[cTitel],[cAnmerkung],[dWVL],[nAuftrag]) ";
                // OUTPUT Inserted.kWVL returns the new key, which links the documents inserted
                // below.
                cmd.CommandText += "OUTPUT Inserted.kWVL VALUES (@kMandant ,@kBestellung, @kUser,@cTitel,@cAnmerkung,@dWVL,@nAuftrag) ";
                cmd.Parameters.AddWithValue("@kMandant", DebitConnectCore.userClass.mandID);
                cmd.Parameters.AddWithValue("@kBestellung", kBestellung);
                cmd.Parameters.AddWithValue("@kUser", cbUser.SelectedValue.ToString());
                cmd.Parameters.AddWithValue("@cTitel", tbAnlegenTitel.Text);
                cmd.Parameters.AddWithValue("@cAnmerkung",rtb_anlegen_nachricht.Text);
                cmd.Parameters.AddWithValue("@dWVL",dtAnlegen.Value);
                // nAuftrag records whether the note was also added to the order, as 0 or 1.
                cmd.Parameters.AddWithValue("@nAuftrag",Convert.ToInt32(cbxAnlegenAnmerkungAuftrag.Checked));
                int newID = dbconn.insertSQLReturnID(cmd);

                // A result of 0 or less is treated as a failed insert, so no documents or notes
                // are written.
                if(newID > 0)
                {
                    foreach(TreeNode node in tv_anlegen_documents.Nodes)
                    {
                        // Every node was added by pdfaddanlegen_Click, so each Tag holds a docType
                        // with name and bytes.
                        docType dokument = (docType)node.Tag;
                        SqlCommand cmd1 = new SqlCommand();

                        cmd1.CommandText = "use eazybusiness;INSERT INTO [dbo].[vopWVLDocuments] ([kWVL],[cFilename],[bDaten]) VALUES (@kWVL ,@cFilename,@bDaten) ";

                        cmd1.Parameters.AddWithValue("@kWVL", newID);
                        cmd1.Parameters.AddWithValue("@cFilename", dokument.name);
                        cmd1.Parameters.AddWithValue("@bDaten", dokument.baseFile);
                        dbconn.insertSQLReturnID(cmd1);

                    }

                    // Free reminders have kBestellung 0 and so never write an order note. For a
                    // login "Admin" and one attached document, the appended text reads "Admin -
                    // <due day as dd.MM.yyyy> -  mit Dokument ".
                    if(cbxAnlegenAnmerkungAuftrag.Checked && kBestellung > 0)
                    {
                        string anlegenTextDokument = tv_anlegen_documents.Nodes.Count > 0 ? " mit Dokument " : "";
                        updateAnmerkung(kBestellung, cbUser.Text  + " - " + dtAnlegen.Value.ToString("dd.MM.yyyy") + " - " + anlegenTextDokument);
                    }
                    // The order number and the due day are read before clearAnlage resets the
                    // create tab (its date to a week ahead).
                    if(kBestellung > 0)
                    {
                        tbSuche.Text = ((DataRow)this.lvSucheKunde.SelectedItems[0].Tag)[0].ToString();
                    }
                    else
                    {
                        tbSuche.Clear();
                        dtSuche.Value = dtAnlegen.Value;
                    }
                    clearAnlage();
                    tabControl1.SelectedTab = tabPage1;
                    // For an order, the positive key lists that order's reminders. For a free
                    // reminder, 0 takes the due-day branch, which uses the dtSuche value set just
                    // above.
                    this.Suche(kBestellung);
                }
                else
                {
                    MessageBox.Show("Wiedervorlage konnte nicht erstellt werden");
                }


            }
            catch (Exception ex)
            {
                // The message includes the exception text.
                MessageBox.Show("Fehler beim erstellen der Wiedervorlage" + ex);
            }
        }
        /// <summary>
        /// The MERGE appends a CR LF, a "---- WVL ----" line, a CR LF and the text, prefixed with a
        /// space, to the order's cAnmerkung, or creates the row if the order has none. concat
        /// treats a NULL note as empty. The key is inlined as an integer, and the text is passed
        /// through dbconn.escape before being quoted. Any failure is ignored, so the reminder
        /// itself stays saved.
        /// </summary>
        private void updateAnmerkung(int kBestellung, string anmerkung)
        {
            try
            {
                string sql = $@"
                    use {DebitConnectCore.userClass.mandDB};

                    merge into
                        Verkauf.tAuftragText as auftrag_text
                    using
                        (
                            select
                                {kBestellung} as kAuftrag,
                                concat(char(13), char(10), '---- WVL ----', char(13), char(10), ' {dbconn.escape(anmerkung)}') as cAnmerkung
                        ) as new_note
                        on auftrag_text.kAuftrag = new_note.kAuftrag
                    when matched then update
                        set
                            auftrag_text.cAnmerkung = concat(auftrag_text.cAnmerkung, new_note.cAnmerkung)
                    when not matched then insert
                    (
                        kAuftrag,
                        cAnmerkung
                    )
                    values
                    (
                        new_note.kAuftrag,
                        new_note.cAnmerkung
                    );";

                dbconn.insertSQL(sql);
            }
            catch (Exception e)
            {
            }
        }
        /// <summary>
        /// Resets the create tab to defaults: no title or message, no documents, order mode, the
        /// current user, and a due day seven days from now.
        /// </summary>
        public void clearAnlage()
        {
            try
            {
                this.tbAnlegenTitel.Clear();
                this.tbSuchekunde.Clear();
                this.cbx_freieWvl.Checked = false;
                // If the box was checked, unchecking it here fires
                // cbxAnlegenAnmerkungAuftrag_CheckedChanged, which stores 0 for wvlAnmerkung.
                this.cbxAnlegenAnmerkungAuftrag.Checked = false;
                this.rtb_anlegen_nachricht.Clear();
                this.tv_anlegen_documents.Nodes.Clear();
                this.dtAnlegen.Value = DateTime.Now.AddDays(7);
                this.cbUser.SelectedValue = userClass.userID;
            } catch (Exception ex) { }
        }
        /// <summary>
        /// -1 resolves an order from tbSuche. 0 lists the reminders due on the dtSuche day. A
        /// positive key lists that order's reminders. Each call clears the list and the detail
        /// panel, so selectedWvl has to be reloaded by selecting an item again.
        /// </summary>
        private void Suche(int kBestellung = 0)
        {
            try
            {
                lvWVL.Items.Clear();
                headlineText.Text = "Wiedervorlagen";
                enableWVL(true);
                // Reminders live in the fixed database, while orders and invoices live in the
                // client database, so the joins are written with three-part names.
                string join = "left join " + DebitConnectCore.userClass.mandDB + ".dbo.tBestellung on " + DebitConnectCore.userClass.mandDB + ".dbo.tbestellung.kBestellung = eazybusiness.dbo.vopWVL.kBestellung left outer join " + DebitConnectCore.userClass.mandDB + ".dbo.tRechnung on " + DebitConnectCore.userClass.mandDB + ".dbo.trechnung.tBestellung_kBestellung = " + DebitConnectCore.userClass.mandDB + ".dbo.tbestellung.kBestellung ";

                if(kBestellung == -1)
                {
                    if (tbSuche.Text.Length > 0)
                    {


                        // TOP 1 takes only the first order whose order or invoice number contains
                        // the text, so a short fragment can pick an arbitrary one of several
                        // matches.
                        kBestellung = Convert.ToInt32(dbconn.getSingleSQLResult("use " + DebitConnectCore.userClass.mandDB + "; select TOP 1 kBestellung from dbo.tbestellung left" +
                        " outer join dbo.tRechnung on dbo.trechnung.tBestellung_kBestellung = dbo.tbestellung.kBestellung  where dbo.tBestellung.cBestellNr LIKE '%" + dbconn.escape(tbSuche.Text) + "%'" +
                        " or dbo.tRechnung.cRechnungsNr LIKE  '%" + dbconn.escape(tbSuche.Text) + "%'"));

                    }
                    else
                    {
                        // An empty search box falls back to the due-day listing.
                        kBestellung = 0;
                    }
                }




                string wvlSqlFrei = "";
                wvlSqlFrei += " SELECT eazybusiness.dbo.vopWVL.kBestellung,eazybusiness.dbo.vopWVL.kWVL,eazybusiness.dbo.vopWVL.cTitel,eazybusiness.dbo.vopWVL.cAnmerkung,eazybusiness.dbo.vopWVL.dWVL,eazybusiness.dbo.vopWVL.dErledigt," + DebitConnectCore.userClass.mandDB + ".dbo.tbestellung.cBestellNr," + DebitConnectCore.userClass.mandDB + ".dbo.tRechnung.cRechnungsNr,eazybusiness.dbo.vopWVL.kUser from dbo.vopWVL  "+ join + " where eazybusiness.dbo.vopWVL.kMandant = " + DebitConnectCore.userClass.mandID.ToString();

                // A positive kBestellung lists every reminder of that order whatever its date.
                // Otherwise only reminders due on the dtSuche day are listed; the day is compared
                // as dd-mm-yyyy text (style 105), as CheckWvl does, so the time of day is ignored.
                if(kBestellung > 0)
                {
                    wvlSqlFrei += "  and eazybusiness.dbo.vopWVL.kBestellung = " + kBestellung.ToString() ;
                } else
                {
                    wvlSqlFrei += "  and convert(varchar, eazybusiness.dbo.vopWVL.dWVL, 105)  = '" + dtSuche.Value.ToString("dd-MM-yyyy") + "'";
                }

                string sql = "use eazybusiness;";
                // The same query runs twice, once for the current user's reminders and once for
                // everyone else's, and UNION ALL puts the current user's rows first in the list.
                sql += wvlSqlFrei + " and eazybusiness.dbo.vopWVL.kUser = " + DebitConnectCore.userClass.userID + " UNION ALL "+ wvlSqlFrei + " AND eazybusiness.dbo.vopWVL.kUser != " + DebitConnectCore.userClass.userID;
               
                DataTable wvl = this.dbconn.getSQLResults(sql);
                foreach (DataRow wvlRow in wvl.Rows)
                {
                    BetterListViewItem itm = new BetterListViewItem();
                    // A stored order key of "0" marks a free reminder.
                    itm.Text = wvlRow[0].ToString() != "0" ? "Auftrag" : "Frei";
                    itm.SubItems.Add(DateTime.Parse(wvlRow[4].ToString()).ToString("dd.MM.yyyy"));
                    itm.SubItems.Add(wvlRow[2].ToString());
                    itm.SubItems.Add(wvlRow[6].ToString());
                    itm.SubItems.Add(wvlRow[7].ToString());
                    itm.Tag = new wvlData
                    {
                        kWVL = Convert.ToInt32(wvlRow[1].ToString()),
                        cTitel = wvlRow[2].ToString(),
                        cAnmerkung = wvlRow[3].ToString(),
                        dWVL = DateTime.Parse(wvlRow[4].ToString()),
                        cBestellNr = wvlRow[6].ToString(),
                        cRechnungsNr = wvlRow[7].ToString(),
                        kBestellung = wvlRow[0].ToString(),
                        dErledigt =wvlRow[5].ToString().Length > 0 ? true : false
                    };

                    // Group indexes follow the order set in InitializeComponent: 0 open, 1 closed,
                    // 2 open for other users. A closed reminder of another user stays in group 1,
                    // because the test below requires dErledigt to be empty.
                    itm.Group = wvlRow[5].ToString().Length > 0 ? lvWVL.Groups[1] : lvWVL.Groups[0];

                    if(wvlRow[8].ToString() != userClass.userID && wvlRow[5].ToString().Length < 1)
                    {
                        itm.Group = lvWVL.Groups[2];
                    }
                    this.lvWVL.Items.Add(itm);
                }

            } catch (Exception ex) { MessageBox.Show("Fehler in der Suche"); }
           
        }

        private void btnSuche_Click(object sender, EventArgs e)
        {
            Suche(-1);
        }


        /// <summary>
        /// Passing true clears and disables the edit controls, and false enables them. The
        /// closed-reminder restrictions are applied afterwards by LoadWVL.
        /// </summary>
        private void enableWVL(bool disable = false)
        {
            if(disable == false)
            {
                this.cbxVerlegen.Enabled = true;
                this.dtWVLVerlegen.Enabled = true;
                this.rtbAnmerkung.Enabled = true;
                this.lvDocumente.Enabled = true;
                this.btnchange.Enabled = true;
                this.btnsubmit.Enabled = true;
            } else
            {
                this.rtbAnmerkung.Clear();
                this.lvDocumente.Items.Clear();
                this.cbxVerlegen.Enabled = false;
                this.dtWVLVerlegen.Enabled = false;
                this.rtbAnmerkung.Enabled = false;
                this.lvDocumente.Enabled = false;
                this.btnchange.Enabled = false;
                this.btnsubmit.Enabled = false;
            }
        }
        /// <summary>
        /// Reads the first selected reminder. With no selection the indexer throws, and the error
        /// is ignored. It sets selectedWvl and shows the reminder's note and documents, and for
        /// closed reminders it disables moving, saving and closing.
        /// </summary>
        private void LoadWVL()
        {
            try
            {
                this.btnCopyAuftrag.Visible = false;
                wvlData wvl = (wvlData)this.lvWVL.SelectedItems[0].Tag;
                // The copy button only makes sense when an order number exists.
                if (wvl.kBestellung != "0") this.btnCopyAuftrag.Visible = true;
                enableWVL(false);
                selectedWvl = wvl;
                this.rtbAnmerkung.Text = wvl.cAnmerkung;
                this.headlineText.Text = "Wiedervorlagen" + " - " +wvl.cTitel;
                if(wvl.dErledigt == true)
                {
                    this.cbxVerlegen.Enabled = false;
                    this.dtWVLVerlegen.Enabled = false;
                    this.btnchange.Enabled = false;
                    this.btnsubmit.Enabled = false;
                    this.headlineText.Text =  headlineText.Text + " - Abgeschlossen";
                }
                this.lvDocumente.Items.Clear();
                // The columns are read by position: 0 kDocument, 1 kWVL, 2 file name, 3 file
                // bytes.
                DataTable dt = dbconn.getSQLResults("use eazybusiness; select * from [dbo].[vopWVLDocuments] where kWVL = " + wvl.kWVL.ToString());
                foreach(DataRow row in dt.Rows)
                {

                    
                    var itm = new BetterListViewItem(row[2].ToString());
                    docType data = new docType
                    {
                        baseFile = (byte[])row[3],
                        kDocument = row[0].ToString(),
                        kWVL = row[1].ToString(),
                        name = row[2].ToString()
                    };
                    itm.Tag = data;
                    lvDocumente.Items.Add(itm);

                }
                // Presets the move-to date to three days after the current due day. It is only
                // saved when cbxVerlegen is checked.
                dtWVLVerlegen.Value = wvl.dWVL.AddDays(3);
            } catch (Exception e) { }
        }

        /// <summary>
        /// MultiSelect is off, so this sees either one item, which is loaded, or none, which clears
        /// the panel.
        /// </summary>
        private void lvWVL_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(lvWVL.SelectedItems.Count == 1)
            {
                LoadWVL();
            } else
            {
                enableWVL(true);
            }
        }

        private void btnClose2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Always saves the edited note. The due day is changed only when cbxVerlegen is checked,
        /// and then it is passed as yyyy-MM-dd text. For an order-linked reminder that was moved,
        /// the new day is also appended to the order note. The reload through Suche(-1) follows the
        /// current search box.
        /// </summary>
        private void btnchange_Click(object sender, EventArgs e)
        {
            if(selectedWvl != null)
            {

                 string updateDate = "";
                if(cbxVerlegen.Checked)
                {
                    updateDate = ", dWVL = @dWVL ";
                }

                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = "use eazybusiness;update  [dbo].[vopWVL] set cAnmerkung = @cAnmerkung " + updateDate + " OUTPUT inserted.kWVL where kWVL = " + selectedWvl.kWVL.ToString();
                cmd.Parameters.AddWithValue("@cAnmerkung", this.rtbAnmerkung.Text);
                if (cbxVerlegen.Checked) cmd.Parameters.AddWithValue("@dWVL", this.dtWVLVerlegen.Value.ToString("yyyy-MM-dd"));
                dbconn.insertSQLReturnID(cmd);

                try {
                    // selectedWvl.kBestellung is text, so it is parsed here, and a parse failure
                    // just skips the order note.
                    if(Convert.ToInt32(selectedWvl.kBestellung) > 0 && cbxVerlegen.Checked)
                    {
                        updateAnmerkung(Convert.ToInt32(selectedWvl.kBestellung), "WVL Verschoben : " + dtWVLVerlegen.Value.ToString("dd.MM.yyyy"));
                    }
                } catch(Exception ex) { }
                this.Suche(-1);
            }
        }

        private void cbxVerlegen_CheckedChanged(object sender, EventArgs e)
        {
            this.dtWVLVerlegen.Enabled = cbxVerlegen.Checked;
        }

        /// <summary>
        /// Stamps dErledigt with the server time, so after the reload the reminder appears in the
        /// closed group.
        /// </summary>
        private void btnsubmit_Click(object sender, EventArgs e)
        {
           if(selectedWvl != null)
            {
                dbconn.insertSQL("use eazybusiness;update dbo.vopWVL set dErledigt = GETDATE() where kWVL = " + selectedWvl.kWVL.ToString());
                this.Suche(-1);
             }
        }

        /// <summary>
        /// Copies the order number of the selected reminder to the clipboard. The button is only
        /// visible for reminders tied to an order.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                wvlData selectedRow = (wvlData)this.lvWVL.SelectedItems[0].Tag;
                if (selectedRow.cBestellNr.Length > 0) {
                    Clipboard.SetText(selectedRow.cBestellNr);
                    MessageBox.Show(selectedRow.cBestellNr + " Befindet sich in der Zwischenablage");
                }
            } catch(Exception ex) { }
        }

        /// <summary>
        /// Writes the stored bytes to DOC_TMP_PATH under "&lt;kDocument&gt;wvl.pdf", for example
        /// "42wvl.pdf", and opens the file with the shell's default handler. Opening the same
        /// document again overwrites that file. With no selection the indexer throws, and the error
        /// message is shown.
        /// </summary>
        private void pDFÖffnenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {

                var t = this.lvDocumente.SelectedItems[0];
                if (t != null)
                {
                    docType data = (docType)t.Tag;
                    File.WriteAllBytes(Core.DOC_TMP_PATH + data.kDocument + "wvl.pdf", data.baseFile);
                    Process.Start(Core.DOC_TMP_PATH + data.kDocument + "wvl.pdf");
                    
                } else
                {
                    MessageBox.Show("Bitte Dokument auswählen");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Dokument konnte nicht geöffnet werden");
            }
        }

        /// <summary>
        /// Same closed-reminder guard as adding. Deletes the document row by kDocument and reloads
        /// the reminder to refresh the list.
        /// </summary>
        private void pDFLöschenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (selectedWvl.dErledigt) return;
                var t = this.lvDocumente.SelectedItems[0];
                if (t != null)
                {
                    docType data = (docType)t.Tag;

                    dbconn.insertSQL("use eazybusiness; delete from dbo.vopWVLDocuments where kDocument = " + data.kDocument);
                            LoadWVL();

                }
                else
                {
                    MessageBox.Show("Kein Dokument gewählt");
                }

            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Stores the checkbox state as 0 or 1 each time it changes, so the next form opens with
        /// the same choice.
        /// </summary>
        private void cbxAnlegenAnmerkungAuftrag_CheckedChanged(object sender, EventArgs e)
        {
            tool.setPluginValue("wvlAnmerkung", Convert.ToInt32(cbxAnlegenAnmerkungAuftrag.Checked).ToString(), "DebitConnect");
        }

        private void rtb_anlegen_nachricht_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The same context menu sits on both lists, so the current tab decides whether the key
        /// comes from a reminder's wvlData or from an order hit's DataRow. Free reminders have key
        /// 0 and open nothing. Missing selections throw and show the error message.
        /// </summary>
        private void ctx_kundendetails_Click(object sender, EventArgs e)
        {
            try
            {
                BetterListViewItem row = null;
                lvItemData auftrag = null;
                if(tabControl1.SelectedTab == tabPage1)
                {
                    row = this.lvWVL.SelectedItems[0];
                    wvlData wvl = (wvlData)row.Tag;
                    auftrag = new lvItemData()
                    {
                        kbestellung = wvl.kBestellung
                    };

                } else
                {
                    row = this.lvSucheKunde.SelectedItems[0];
                    auftrag = new lvItemData()
                    {
                        kbestellung = ((DataRow)row.Tag)[5].ToString()
                    };
                }
                if (row != null && Convert.ToInt32(auftrag.kbestellung) > 0 )
                {
                    kundenUebersicht f = new kundenUebersicht(auftrag);
                    f.ShowDialog();
                }
            } catch(Exception ex)
            {
                MessageBox.Show("Kundendetails können nicht geöffnet werden");
            }
        }

        /// <summary>
        /// Holds the context menus created with it and is disposed in Dispose.
        /// </summary>
        private IContainer components;
        private Panel panel1;
        private Label label11;
        private Label subtxt;
        private Label headlineText;
        private PictureBox pictureBox2;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TableLayoutPanel tableLayoutPanel1;
        private BetterListView lvWVL;
        private RichTextBox rtbAnmerkung;
        private DateTimePicker dtSuche;
        private TabPage tabPage2;
        private TableLayoutPanel tableLayoutPanel2;
        private Button btn_erstellen;
        private Button btnClose;
        private Button btnClose2;
        private GroupBox groupBox1;
        private Label label3;
        private Button btnSuchekunde;
        private TextBox tbSuchekunde;
        private BetterListView lvSucheKunde;
        private BetterListViewColumnHeader betterListViewColumnHeader1;
        private BetterListViewColumnHeader betterListViewColumnHeader2;
        private BetterListViewColumnHeader betterListViewColumnHeader3;
        private BetterListViewColumnHeader betterListViewColumnHeader4;
        private CheckBox cbx_freieWvl;
        private TreeView tv_anlegen_documents;
        private RichTextBox rtb_anlegen_nachricht;
        private Label label2;
        private Label label4;
        private GroupBox groupBox2;
        private ComboBox cbUser;
        private Label label7;
        private DateTimePicker dtAnlegen;
        private CheckBox cbxAnlegenAnmerkungAuftrag;
        private Label label6;
        private Label label5;
        private TextBox tbAnlegenTitel;
        private ContextMenuStrip ctx_documents;
        private ToolStripMenuItem pDFHinzufügenToolStripMenuItem;
        private ContextMenuStrip ctx_documents_anlegen;
        private ToolStripMenuItem pdfaddanlegen;
        private ToolStripMenuItem pdfdelanlegen;
        private BetterListViewColumnHeader betterListViewColumnHeader5;
        private Button btnSuche;
        private TextBox tbSuche;
        private BetterListView lvDocumente;
        private BetterListViewColumnHeader betterListViewColumnHeader6;
        private BetterListViewGroup betterListViewGroup1;
        private BetterListViewGroup betterListViewGroup2;
        private Button btnsubmit;
        private BetterListViewColumnHeader betterListViewColumnHeader7;
        private BetterListViewColumnHeader betterListViewColumnHeader8;
        private BetterListViewColumnHeader betterListViewColumnHeader9;
        private Button btnchange;
        private BetterListViewColumnHeader betterListViewColumnHeader10;
        private DateTimePicker dtWVLVerlegen;
        private CheckBox cbxVerlegen;
        private Button btnCopyAuftrag;
        private ToolStripMenuItem pDFÖffnenToolStripMenuItem;
        private ToolStripMenuItem pDFLöschenToolStripMenuItem;
        private ContextMenuStrip ctx_kunde;
        private ToolStripMenuItem ctx_kundendetails;
        private BetterListViewGroup betterListViewGroup3;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds both tabs. The three lvWVL groups are added in the order open, closed, other
        /// users' open reminders, which is the order of the indexes Suche relies on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Wiedervorlage));
            this.panel1 = new Panel();
            this.label11 = new Label();
            this.subtxt = new Label();
            this.headlineText = new Label();
            this.pictureBox2 = new PictureBox();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.dtSuche = new DateTimePicker();
            this.btnSuche = new Button();
            this.tbSuche = new TextBox();
            this.lvWVL = new BetterListView();
            this.betterListViewColumnHeader5 = new BetterListViewColumnHeader();
            this.betterListViewColumnHeader10 = new BetterListViewColumnHeader();
            this.betterListViewColumnHeader7 = new BetterListViewColumnHeader();
            this.betterListViewColumnHeader8 = new BetterListViewColumnHeader();
            this.betterListViewColumnHeader9 = new BetterListViewColumnHeader();
            this.ctx_kunde = new ContextMenuStrip(this.components);
            this.ctx_kundendetails = new ToolStripMenuItem();
            this.betterListViewGroup1 = new BetterListViewGroup();
            this.betterListViewGroup2 = new BetterListViewGroup();
            this.betterListViewGroup3 = new BetterListViewGroup();
            this.rtbAnmerkung = new RichTextBox();
            this.lvDocumente = new BetterListView();
            this.betterListViewColumnHeader6 = new BetterListViewColumnHeader();
            this.ctx_documents = new ContextMenuStrip(this.components);
            this.pDFÖffnenToolStripMenuItem = new ToolStripMenuItem();
            this.pDFHinzufügenToolStripMenuItem = new ToolStripMenuItem();
            this.pDFLöschenToolStripMenuItem = new ToolStripMenuItem();
            this.btnchange = new Button();
            this.dtWVLVerlegen = new DateTimePicker();
            this.cbxVerlegen = new CheckBox();
            this.btnCopyAuftrag = new Button();
            this.btnClose = new Button();
            this.btnsubmit = new Button();
            this.tabPage2 = new TabPage();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.btnClose2 = new Button();
            this.groupBox1 = new GroupBox();
            this.label3 = new Label();
            this.btnSuchekunde = new Button();
            this.tbSuchekunde = new TextBox();
            this.lvSucheKunde = new BetterListView();
            this.betterListViewColumnHeader1 = new BetterListViewColumnHeader();
            this.betterListViewColumnHeader2 = new BetterListViewColumnHeader();
            this.betterListViewColumnHeader3 = new BetterListViewColumnHeader();
            this.betterListViewColumnHeader4 = new BetterListViewColumnHeader();
            this.cbx_freieWvl = new CheckBox();
            this.tv_anlegen_documents = new TreeView();
            this.ctx_documents_anlegen = new ContextMenuStrip(this.components);
            this.pdfaddanlegen = new ToolStripMenuItem();
            this.pdfdelanlegen = new ToolStripMenuItem();
            this.rtb_anlegen_nachricht = new RichTextBox();
            this.label2 = new Label();
            this.label4 = new Label();
            this.groupBox2 = new GroupBox();
            this.cbUser = new ComboBox();
            this.btn_erstellen = new Button();
            this.label7 = new Label();
            this.dtAnlegen = new DateTimePicker();
            this.cbxAnlegenAnmerkungAuftrag = new CheckBox();
            this.label6 = new Label();
            this.label5 = new Label();
            this.tbAnlegenTitel = new TextBox();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)this.pictureBox2).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)this.lvWVL).BeginInit();
            this.ctx_kunde.SuspendLayout();
            ((ISupportInitialize)this.lvDocumente).BeginInit();
            this.ctx_documents.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((ISupportInitialize)this.lvSucheKunde).BeginInit();
            this.ctx_documents_anlegen.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.White;
            this.panel1.BorderStyle = BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.label11);
            this.panel1.Controls.Add(this.subtxt);
            this.panel1.Controls.Add(this.headlineText);
            this.panel1.Controls.Add(this.pictureBox2);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(809, 52);
            this.panel1.TabIndex = 11;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new Point(9, 43);
            this.label11.Name = "label11";
            this.label11.Size = new Size(0, 13);
            this.label11.TabIndex = 6;
            // 
            // subtxt
            // 
            this.subtxt.AutoSize = true;
            this.subtxt.Location = new Point(60, 27);
            this.subtxt.Name = "subtxt";
            this.subtxt.Size = new Size(196, 13);
            this.subtxt.TabIndex = 4;
            this.subtxt.Text = "Wiedervorlage erstellen oder Bearbeiten";
            // 
            // headlineText
            // 
            this.headlineText.AutoSize = true;
            this.headlineText.Font = new Font("Microsoft Sans Serif", 11F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.headlineText.ForeColor = Color.Maroon;
            this.headlineText.Location = new Point(59, 7);
            this.headlineText.Name = "headlineText";
            this.headlineText.Size = new Size(125, 18);
            this.headlineText.TabIndex = 3;
            this.headlineText.Text = "Wiedervorlagen";
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::TELVORIX.Properties.Resources.VELVENEX_logo_kl1;
            this.pictureBox2.Location = new Point(8, 6);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new Size(47, 35);
            this.pictureBox2.TabIndex = 2;
            this.pictureBox2.TabStop = false;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Location = new Point(0, 52);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(809, 479);
            this.tabControl1.TabIndex = 13;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = SystemColors.Control;
            this.tabPage1.Controls.Add(this.tableLayoutPanel1);
            this.tabPage1.Location = new Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(801, 453);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Wiedervorlagen";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 195F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 144F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 119F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
            this.tableLayoutPanel1.Controls.Add(this.dtSuche, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnSuche, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.tbSuche, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lvWVL, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.rtbAnmerkung, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lvDocumente, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.btnchange, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.dtWVLVerlegen, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.cbxVerlegen, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.btnCopyAuftrag, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnClose, 4, 3);
            this.tableLayoutPanel1.Controls.Add(this.btnsubmit, 3, 3);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 48.84911F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 51.15089F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
            this.tableLayoutPanel1.Size = new Size(795, 447);
            this.tableLayoutPanel1.TabIndex = 13;
            // 
            // dtSuche
            // 
            this.dtSuche.Location = new Point(3, 3);
            this.dtSuche.Name = "dtSuche";
            this.dtSuche.Size = new Size(181, 20);
            this.dtSuche.TabIndex = 1;
            // 
            // btnSuche
            // 
            this.btnSuche.Location = new Point(529, 3);
            this.btnSuche.Name = "btnSuche";
            this.btnSuche.Size = new Size(75, 21);
            this.btnSuche.TabIndex = 3;
            this.btnSuche.Text = "Suchen";
            this.btnSuche.UseVisualStyleBackColor = true;
            this.btnSuche.Click += new EventHandler(this.btnSuche_Click);
            // 
            // tbSuche
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.tbSuche, 2);
            this.tbSuche.Location = new Point(190, 3);
            this.tbSuche.Name = "tbSuche";
            this.tbSuche.Size = new Size(333, 20);
            this.tbSuche.TabIndex = 2;
            // 
            // lvWVL
            // 
            this.lvWVL.Columns.Add(this.betterListViewColumnHeader5);
            this.lvWVL.Columns.Add(this.betterListViewColumnHeader10);
            this.lvWVL.Columns.Add(this.betterListViewColumnHeader7);
            this.lvWVL.Columns.Add(this.betterListViewColumnHeader8);
            this.lvWVL.Columns.Add(this.betterListViewColumnHeader9);
            this.tableLayoutPanel1.SetColumnSpan(this.lvWVL, 5);
            this.lvWVL.ContextMenuStrip = this.ctx_kunde;
            this.lvWVL.Dock = DockStyle.Fill;
            this.lvWVL.EmptyText = new BetterListViewEmptyText("Keine Wiedervorlagen", new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), SystemColors.GrayText);
            this.lvWVL.GridLines = BetterListViewGridLines.Grid;
            this.lvWVL.Groups.Add(this.betterListViewGroup1);
            this.lvWVL.Groups.Add(this.betterListViewGroup2);
            this.lvWVL.Groups.Add(this.betterListViewGroup3);
            this.lvWVL.HideSelectionMode = BetterListViewHideSelectionMode.KeepSelection;
            this.lvWVL.Location = new Point(3, 30);
            this.lvWVL.MultiSelect = false;
            this.lvWVL.Name = "lvWVL";
            this.lvWVL.ShowGroups = true;
            this.lvWVL.Size = new Size(789, 185);
            this.lvWVL.TabIndex = 5;
            this.lvWVL.SelectedIndexChanged += new EventHandler(this.lvWVL_SelectedIndexChanged);
            // 
            // betterListViewColumnHeader5
            // 
            this.betterListViewColumnHeader5.Name = "betterListViewColumnHeader5";
            this.betterListViewColumnHeader5.Text = "Wiedervorlage";
            this.betterListViewColumnHeader5.Width = 151;
            // 
            // betterListViewColumnHeader10
            // 
            this.betterListViewColumnHeader10.Name = "betterListViewColumnHeader10";
            this.betterListViewColumnHeader10.Text = "Datum";
            this.betterListViewColumnHeader10.Width = 119;
            // 
            // betterListViewColumnHeader7
            // 
            this.betterListViewColumnHeader7.Name = "betterListViewColumnHeader7";
            this.betterListViewColumnHeader7.Text = "Titel/Art";
            this.betterListViewColumnHeader7.Width = 168;
            // 
            // betterListViewColumnHeader8
            // 
            this.betterListViewColumnHeader8.Name = "betterListViewColumnHeader8";
            this.betterListViewColumnHeader8.Text = "Auftragsnummer";
            this.betterListViewColumnHeader8.Width = 141;
            // 
            // betterListViewColumnHeader9
            // 
            this.betterListViewColumnHeader9.Name = "betterListViewColumnHeader9";
            this.betterListViewColumnHeader9.Text = "Rechnungsnummer";
            // 
            // ctx_kunde
            // 
            this.ctx_kunde.Items.AddRange(new ToolStripItem[] { this.ctx_kundendetails });
            this.ctx_kunde.Name = "ctx_kunde";
            this.ctx_kunde.Size = new Size(150, 26);
            // 
            // ctx_kundendetails
            // 
            this.ctx_kundendetails.Name = "ctx_kundendetails";
            this.ctx_kundendetails.Size = new Size(149, 22);
            this.ctx_kundendetails.Text = "Kundendetails";
            this.ctx_kundendetails.Click += new EventHandler(this.ctx_kundendetails_Click);
            // 
            // betterListViewGroup1
            // 
            this.betterListViewGroup1.Font = new Font("Segoe UI", 8F);
            this.betterListViewGroup1.Header = "Offen";
            this.betterListViewGroup1.Name = "betterListViewGroup1";
            // 
            // betterListViewGroup2
            // 
            this.betterListViewGroup2.Font = new Font("Segoe UI", 8F);
            this.betterListViewGroup2.Header = "Erledigt";
            this.betterListViewGroup2.IsExpanded = false;
            this.betterListViewGroup2.Name = "betterListViewGroup2";
            // 
            // betterListViewGroup3
            // 
            this.betterListViewGroup3.Font = new Font("Segoe UI", 8F);
            this.betterListViewGroup3.Header = "Offene Wiedervorlage von anderen Benutzern";
            this.betterListViewGroup3.Name = "betterListViewGroup3";
            // 
            // rtbAnmerkung
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.rtbAnmerkung, 3);
            this.rtbAnmerkung.Dock = DockStyle.Fill;
            this.rtbAnmerkung.Location = new Point(3, 221);
            this.rtbAnmerkung.Name = "rtbAnmerkung";
            this.rtbAnmerkung.Size = new Size(520, 194);
            this.rtbAnmerkung.TabIndex = 2;
            this.rtbAnmerkung.Text = "";
            // 
            // lvDocumente
            // 
            this.lvDocumente.Columns.Add(this.betterListViewColumnHeader6);
            this.tableLayoutPanel1.SetColumnSpan(this.lvDocumente, 2);
            this.lvDocumente.ContextMenuStrip = this.ctx_documents;
            this.lvDocumente.Dock = DockStyle.Fill;
            this.lvDocumente.EmptyText = new BetterListViewEmptyText("Keine Dokumente", new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), SystemColors.GrayText);
            this.lvDocumente.Location = new Point(529, 221);
            this.lvDocumente.MultiSelect = false;
            this.lvDocumente.Name = "lvDocumente";
            this.lvDocumente.Size = new Size(263, 194);
            this.lvDocumente.TabIndex = 11;
            // 
            // betterListViewColumnHeader6
            // 
            this.betterListViewColumnHeader6.Name = "betterListViewColumnHeader6";
            this.betterListViewColumnHeader6.Text = "Dokumente";
            this.betterListViewColumnHeader6.Width = 243;
            // 
            // ctx_documents
            // 
            this.ctx_documents.Items.AddRange(new ToolStripItem[] {
            this.pDFÖffnenToolStripMenuItem,
            this.pDFHinzufügenToolStripMenuItem,
            this.pDFLöschenToolStripMenuItem});
            this.ctx_documents.Name = "ctx_documents";
            this.ctx_documents.Size = new Size(161, 92);
            // 
            // pDFÖffnenToolStripMenuItem
            // 
            this.pDFÖffnenToolStripMenuItem.Name = "pDFÖffnenToolStripMenuItem";
            this.pDFÖffnenToolStripMenuItem.Size = new Size(160, 22);
            this.pDFÖffnenToolStripMenuItem.Text = "PDF Öffnen";
            this.pDFÖffnenToolStripMenuItem.Click += new EventHandler(this.pDFÖffnenToolStripMenuItem_Click);
            // 
            // pDFHinzufügenToolStripMenuItem
            // 
            this.pDFHinzufügenToolStripMenuItem.Name = "pDFHinzufügenToolStripMenuItem";
            this.pDFHinzufügenToolStripMenuItem.Size = new Size(160, 22);
            this.pDFHinzufügenToolStripMenuItem.Text = "PDF Hinzufügen";
            this.pDFHinzufügenToolStripMenuItem.Click += new EventHandler(this.pDFHinzufügenToolStripMenuItem_Click);
            // 
            // pDFLöschenToolStripMenuItem
            // 
            this.pDFLöschenToolStripMenuItem.Name = "pDFLöschenToolStripMenuItem";
            this.pDFLöschenToolStripMenuItem.Size = new Size(160, 22);
            this.pDFLöschenToolStripMenuItem.Text = "PDF Löschen";
            this.pDFLöschenToolStripMenuItem.Click += new EventHandler(this.pDFLöschenToolStripMenuItem_Click);
            // 
            // btnchange
            // 
            this.btnchange.Location = new Point(385, 421);
            this.btnchange.Name = "btnchange";
            this.btnchange.Size = new Size(138, 23);
            this.btnchange.TabIndex = 6;
            this.btnchange.Text = "WVL Ändern";
            this.btnchange.UseVisualStyleBackColor = true;
            this.btnchange.Click += new EventHandler(this.btnchange_Click);
            // 
            // dtWVLVerlegen
            // 
            this.dtWVLVerlegen.Location = new Point(190, 421);
            this.dtWVLVerlegen.Name = "dtWVLVerlegen";
            this.dtWVLVerlegen.Size = new Size(189, 20);
            this.dtWVLVerlegen.TabIndex = 5;
            // 
            // cbxVerlegen
            // 
            this.cbxVerlegen.Anchor = AnchorStyles.Right;
            this.cbxVerlegen.AutoSize = true;
            this.cbxVerlegen.Location = new Point(10, 424);
            this.cbxVerlegen.Name = "cbxVerlegen";
            this.cbxVerlegen.Size = new Size(174, 17);
            this.cbxVerlegen.TabIndex = 4;
            this.cbxVerlegen.Text = "Wiedervorlage verschieben auf";
            this.cbxVerlegen.UseVisualStyleBackColor = true;
            this.cbxVerlegen.CheckedChanged += new EventHandler(this.cbxVerlegen_CheckedChanged);
            // 
            // btnCopyAuftrag
            // 
            this.btnCopyAuftrag.Location = new Point(648, 3);
            this.btnCopyAuftrag.Name = "btnCopyAuftrag";
            this.btnCopyAuftrag.Size = new Size(135, 21);
            this.btnCopyAuftrag.TabIndex = 9;
            this.btnCopyAuftrag.Text = "AuftragsNr kopieren";
            this.btnCopyAuftrag.UseVisualStyleBackColor = true;
            this.btnCopyAuftrag.Click += new EventHandler(this.button1_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new Point(648, 421);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(135, 22);
            this.btnClose.TabIndex = 8;
            this.btnClose.Text = "Schliessen";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // btnsubmit
            // 
            this.btnsubmit.Location = new Point(529, 421);
            this.btnsubmit.Name = "btnsubmit";
            this.btnsubmit.Size = new Size(113, 23);
            this.btnsubmit.TabIndex = 7;
            this.btnsubmit.Text = "WVL Abschliessen";
            this.btnsubmit.UseVisualStyleBackColor = true;
            this.btnsubmit.Click += new EventHandler(this.btnsubmit_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = SystemColors.Control;
            this.tabPage2.Controls.Add(this.tableLayoutPanel2);
            this.tabPage2.Location = new Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new Size(801, 453);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Neue Wiedervorlage";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 5;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 356F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 157F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 59F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 81F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 142F));
            this.tableLayoutPanel2.Controls.Add(this.btnClose2, 4, 5);
            this.tableLayoutPanel2.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.tv_anlegen_documents, 4, 4);
            this.tableLayoutPanel2.Controls.Add(this.rtb_anlegen_nachricht, 1, 4);
            this.tableLayoutPanel2.Controls.Add(this.label2, 1, 3);
            this.tableLayoutPanel2.Controls.Add(this.label4, 4, 3);
            this.tableLayoutPanel2.Controls.Add(this.groupBox2, 0, 4);
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            this.tableLayoutPanel2.Location = new Point(3, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 6;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 102F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 255F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 39F));
            this.tableLayoutPanel2.Size = new Size(795, 447);
            this.tableLayoutPanel2.TabIndex = 0;
            this.tableLayoutPanel2.Paint += new PaintEventHandler(this.tableLayoutPanel2_Paint);
            // 
            // btnClose2
            // 
            this.btnClose2.Location = new Point(656, 420);
            this.btnClose2.Name = "btnClose2";
            this.btnClose2.Size = new Size(75, 23);
            this.btnClose2.TabIndex = 9;
            this.btnClose2.Text = "Schliessen";
            this.btnClose2.UseVisualStyleBackColor = true;
            this.btnClose2.Click += new EventHandler(this.btnClose2_Click);
            // 
            // groupBox1
            // 
            this.tableLayoutPanel2.SetColumnSpan(this.groupBox1, 5);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.btnSuchekunde);
            this.groupBox1.Controls.Add(this.tbSuchekunde);
            this.groupBox1.Controls.Add(this.lvSucheKunde);
            this.groupBox1.Controls.Add(this.cbx_freieWvl);
            this.groupBox1.Dock = DockStyle.Fill;
            this.groupBox1.Location = new Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.tableLayoutPanel2.SetRowSpan(this.groupBox1, 3);
            this.groupBox1.Size = new Size(789, 136);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Wiedervorlagenart";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(18, 40);
            this.label3.Name = "label3";
            this.label3.Size = new Size(130, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Suche Auftrag/Rechnung";
            // 
            // btnSuchekunde
            // 
            this.btnSuchekunde.Location = new Point(18, 86);
            this.btnSuchekunde.Name = "btnSuchekunde";
            this.btnSuchekunde.Size = new Size(75, 23);
            this.btnSuchekunde.TabIndex = 2;
            this.btnSuchekunde.Text = "Suche";
            this.btnSuchekunde.UseVisualStyleBackColor = true;
            this.btnSuchekunde.Click += new EventHandler(this.btnSuchekunde_Click);
            // 
            // tbSuchekunde
            // 
            this.tbSuchekunde.Location = new Point(18, 59);
            this.tbSuchekunde.Name = "tbSuchekunde";
            this.tbSuchekunde.Size = new Size(180, 20);
            this.tbSuchekunde.TabIndex = 1;
            // 
            // lvSucheKunde
            // 
            this.lvSucheKunde.Columns.Add(this.betterListViewColumnHeader1);
            this.lvSucheKunde.Columns.Add(this.betterListViewColumnHeader2);
            this.lvSucheKunde.Columns.Add(this.betterListViewColumnHeader3);
            this.lvSucheKunde.Columns.Add(this.betterListViewColumnHeader4);
            this.lvSucheKunde.ContextMenuStrip = this.ctx_kunde;
            this.lvSucheKunde.GridLines = BetterListViewGridLines.Grid;
            this.lvSucheKunde.HeaderStyle = BetterListViewHeaderStyle.Sortable;
            this.lvSucheKunde.HideSelectionMode = BetterListViewHideSelectionMode.KeepSelection;
            this.lvSucheKunde.Location = new Point(218, 16);
            this.lvSucheKunde.MultiSelect = false;
            this.lvSucheKunde.Name = "lvSucheKunde";
            this.lvSucheKunde.Size = new Size(565, 111);
            this.lvSucheKunde.TabIndex = 1;
            // 
            // betterListViewColumnHeader1
            // 
            this.betterListViewColumnHeader1.Name = "betterListViewColumnHeader1";
            this.betterListViewColumnHeader1.Text = "AuftragsNr";
            this.betterListViewColumnHeader1.Width = 93;
            // 
            // betterListViewColumnHeader2
            // 
            this.betterListViewColumnHeader2.Name = "betterListViewColumnHeader2";
            this.betterListViewColumnHeader2.Text = "RechnungsNr";
            this.betterListViewColumnHeader2.Width = 100;
            // 
            // betterListViewColumnHeader3
            // 
            this.betterListViewColumnHeader3.Name = "betterListViewColumnHeader3";
            this.betterListViewColumnHeader3.Text = "KundenNr";
            this.betterListViewColumnHeader3.Width = 109;
            // 
            // betterListViewColumnHeader4
            // 
            this.betterListViewColumnHeader4.Name = "betterListViewColumnHeader4";
            this.betterListViewColumnHeader4.Text = "Kunde";
            this.betterListViewColumnHeader4.Width = 223;
            // 
            // cbx_freieWvl
            // 
            this.cbx_freieWvl.AutoSize = true;
            this.cbx_freieWvl.Location = new Point(18, 19);
            this.cbx_freieWvl.Name = "cbx_freieWvl";
            this.cbx_freieWvl.Size = new Size(121, 17);
            this.cbx_freieWvl.TabIndex = 0;
            this.cbx_freieWvl.Text = "Freie Wiedervorlage";
            this.cbx_freieWvl.UseVisualStyleBackColor = true;
            this.cbx_freieWvl.CheckedChanged += new EventHandler(this.cbx_freieWvl_CheckedChanged);
            // 
            // tv_anlegen_documents
            // 
            this.tv_anlegen_documents.ContextMenuStrip = this.ctx_documents_anlegen;
            this.tv_anlegen_documents.Location = new Point(656, 165);
            this.tv_anlegen_documents.Name = "tv_anlegen_documents";
            this.tv_anlegen_documents.Size = new Size(136, 249);
            this.tv_anlegen_documents.TabIndex = 3;
            // 
            // ctx_documents_anlegen
            // 
            this.ctx_documents_anlegen.Items.AddRange(new ToolStripItem[] {
            this.pdfaddanlegen,
            this.pdfdelanlegen});
            this.ctx_documents_anlegen.Name = "ctx_documents";
            this.ctx_documents_anlegen.Size = new Size(161, 48);
            // 
            // pdfaddanlegen
            // 
            this.pdfaddanlegen.Name = "pdfaddanlegen";
            this.pdfaddanlegen.Size = new Size(160, 22);
            this.pdfaddanlegen.Text = "PDF Hinzufügen";
            this.pdfaddanlegen.Click += new EventHandler(this.pdfaddanlegen_Click);
            // 
            // pdfdelanlegen
            // 
            this.pdfdelanlegen.Name = "pdfdelanlegen";
            this.pdfdelanlegen.Size = new Size(160, 22);
            this.pdfdelanlegen.Text = "PDF Löschen";
            this.pdfdelanlegen.Click += new EventHandler(this.pdfdelanlegen_Click);
            // 
            // rtb_anlegen_nachricht
            // 
            this.tableLayoutPanel2.SetColumnSpan(this.rtb_anlegen_nachricht, 3);
            this.rtb_anlegen_nachricht.Location = new Point(359, 165);
            this.rtb_anlegen_nachricht.Name = "rtb_anlegen_nachricht";
            this.rtb_anlegen_nachricht.Size = new Size(291, 249);
            this.rtb_anlegen_nachricht.TabIndex = 7;
            this.rtb_anlegen_nachricht.Text = "";
            this.rtb_anlegen_nachricht.TextChanged += new EventHandler(this.rtb_anlegen_nachricht_TextChanged);
            // 
            // label2
            // 
            this.label2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(359, 149);
            this.label2.Name = "label2";
            this.label2.Size = new Size(61, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Anmerkung";
            // 
            // label4
            // 
            this.label4.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(656, 149);
            this.label4.Name = "label4";
            this.label4.Size = new Size(62, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Dokumente";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cbUser);
            this.groupBox2.Controls.Add(this.btn_erstellen);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.dtAnlegen);
            this.groupBox2.Controls.Add(this.cbxAnlegenAnmerkungAuftrag);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.tbAnlegenTitel);
            this.groupBox2.Location = new Point(3, 165);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(350, 249);
            this.groupBox2.TabIndex = 7;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Wiedervorlage";
            // 
            // cbUser
            // 
            this.cbUser.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbUser.FormattingEnabled = true;
            this.cbUser.Location = new Point(18, 131);
            this.cbUser.Name = "cbUser";
            this.cbUser.Size = new Size(314, 21);
            this.cbUser.TabIndex = 5;
            this.cbUser.SelectedIndexChanged += new EventHandler(this.cbUser_SelectedIndexChanged);
            // 
            // btn_erstellen
            // 
            this.btn_erstellen.Location = new Point(218, 220);
            this.btn_erstellen.Name = "btn_erstellen";
            this.btn_erstellen.Size = new Size(114, 23);
            this.btn_erstellen.TabIndex = 8;
            this.btn_erstellen.Text = "WVL Erstellen";
            this.btn_erstellen.UseVisualStyleBackColor = true;
            this.btn_erstellen.Click += new EventHandler(this.btn_erstellen_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(18, 22);
            this.label7.Name = "label7";
            this.label7.Size = new Size(65, 13);
            this.label7.TabIndex = 7;
            this.label7.Text = "WVL Datum";
            // 
            // dtAnlegen
            // 
            this.dtAnlegen.Location = new Point(18, 41);
            this.dtAnlegen.Name = "dtAnlegen";
            this.dtAnlegen.Size = new Size(314, 20);
            this.dtAnlegen.TabIndex = 3;
            // 
            // cbxAnlegenAnmerkungAuftrag
            // 
            this.cbxAnlegenAnmerkungAuftrag.AutoSize = true;
            this.cbxAnlegenAnmerkungAuftrag.Location = new Point(18, 170);
            this.cbxAnlegenAnmerkungAuftrag.Name = "cbxAnlegenAnmerkungAuftrag";
            this.cbxAnlegenAnmerkungAuftrag.Size = new Size(152, 17);
            this.cbxAnlegenAnmerkungAuftrag.TabIndex = 6;
            this.cbxAnlegenAnmerkungAuftrag.Text = "Wawi Anmerkung anfügen";
            this.cbxAnlegenAnmerkungAuftrag.UseVisualStyleBackColor = true;
            this.cbxAnlegenAnmerkungAuftrag.CheckedChanged += new EventHandler(this.cbxAnlegenAnmerkungAuftrag_CheckedChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(18, 114);
            this.label6.Name = "label6";
            this.label6.Size = new Size(64, 13);
            this.label6.TabIndex = 2;
            this.label6.Text = "für Benutzer";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(18, 68);
            this.label5.Name = "label5";
            this.label5.Size = new Size(45, 13);
            this.label5.TabIndex = 1;
            this.label5.Text = "Art/Titel";
            // 
            // tbAnlegenTitel
            // 
            this.tbAnlegenTitel.AutoCompleteMode = AutoCompleteMode.Suggest;
            this.tbAnlegenTitel.AutoCompleteSource = AutoCompleteSource.CustomSource;
            this.tbAnlegenTitel.Location = new Point(18, 85);
            this.tbAnlegenTitel.Name = "tbAnlegenTitel";
            this.tbAnlegenTitel.Size = new Size(314, 20);
            this.tbAnlegenTitel.TabIndex = 4;
            // 
            // Wiedervorlage
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(809, 531);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Wiedervorlage";
            this.Text = "Wiedervorlagen";
            this.Load += new EventHandler(this.Wiedervorlage_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)this.pictureBox2).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)this.lvWVL).EndInit();
            this.ctx_kunde.ResumeLayout(false);
            ((ISupportInitialize)this.lvDocumente).EndInit();
            this.ctx_documents.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((ISupportInitialize)this.lvSucheKunde).EndInit();
            this.ctx_documents_anlegen.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
