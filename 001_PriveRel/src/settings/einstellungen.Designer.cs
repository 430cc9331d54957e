namespace PriveRel.settings
{
    partial class einstellungen
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblImportArt = new System.Windows.Forms.Label();
            this.cbImportArt = new System.Windows.Forms.ComboBox();
            this.lblBezahlt = new System.Windows.Forms.Label();
            this.cbBezahlt = new System.Windows.Forms.ComboBox();
            this.chkAusgang = new System.Windows.Forms.CheckBox();
            this.chkArtikel = new System.Windows.Forms.CheckBox();
            this.chkMahngebuehr = new System.Windows.Forms.CheckBox();
            this.chkMahnNegativ = new System.Windows.Forms.CheckBox();
            this.chkRundung = new System.Windows.Forms.CheckBox();
            this.chkTeilzahlung = new System.Windows.Forms.CheckBox();
            this.chkWorkflows = new System.Windows.Forms.CheckBox();
            this.chkPerformance = new System.Windows.Forms.CheckBox();
            this.lblZahlart = new System.Windows.Forms.Label();
            this.cbZahlart = new System.Windows.Forms.ComboBox();
            this.lblGwUser = new System.Windows.Forms.Label();
            this.txtGwUser = new System.Windows.Forms.TextBox();
            this.lblGwPwd = new System.Windows.Forms.Label();
            this.txtGwPwd = new System.Windows.Forms.TextBox();
            this.dgvPunkte = new System.Windows.Forms.DataGridView();
            this.colPunktName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPunktWert = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblSKRHinweis = new System.Windows.Forms.Label();
            this.dgvSKR = new System.Windows.Forms.DataGridView();
            this.colSKRTyp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSKRFirma = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSKRZahlart = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSKRKonto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblBlacklist = new System.Windows.Forms.Label();
            this.dgvBlacklist = new System.Windows.Forms.DataGridView();
            this.colBLFeld = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBLText = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBLKonto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBLBezeichnung = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblZahlarten = new System.Windows.Forms.Label();
            this.clbZahlarten = new System.Windows.Forms.CheckedListBox();
            this.tabAllgemein = new System.Windows.Forms.TabPage();
            this.tabPunkte = new System.Windows.Forms.TabPage();
            this.tabSKR = new System.Windows.Forms.TabPage();
            this.tabBlacklist = new System.Windows.Forms.TabPage();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.btnSpeichern = new System.Windows.Forms.Button();
            this.btnAbbrechen = new System.Windows.Forms.Button();
            this.dgvPunkte.SuspendLayout();
            this.dgvSKR.SuspendLayout();
            this.dgvBlacklist.SuspendLayout();
            this.tabAllgemein.SuspendLayout();
            this.tabPunkte.SuspendLayout();
            this.tabSKR.SuspendLayout();
            this.tabBlacklist.SuspendLayout();
            this.tabControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPunkte)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSKR)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBlacklist)).BeginInit();
            this.SuspendLayout();
            // 
            // lblImportArt
            // 
            this.lblImportArt.AutoSize = true;
            this.lblImportArt.Location = new System.Drawing.Point(12, 19);
            this.lblImportArt.Name = "lblImportArt";
            this.lblImportArt.Size = new System.Drawing.Size(138, 13);
            this.lblImportArt.TabIndex = 0;
            this.lblImportArt.Text = "Umsätze importieren aus";
            // 
            // cbImportArt
            // 
            this.cbImportArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbImportArt.FormattingEnabled = true;
            this.cbImportArt.Items.AddRange(new object[] {"CSV-Datei", "Online (Bank-Schnittstelle)"});
            this.cbImportArt.Location = new System.Drawing.Point(230, 16);
            this.cbImportArt.Name = "cbImportArt";
            this.cbImportArt.Size = new System.Drawing.Size(220, 21);
            this.cbImportArt.TabIndex = 1;
            // 
            // lblBezahlt
            // 
            this.lblBezahlt.AutoSize = true;
            this.lblBezahlt.Location = new System.Drawing.Point(12, 49);
            this.lblBezahlt.Name = "lblBezahlt";
            this.lblBezahlt.Size = new System.Drawing.Size(216, 13);
            this.lblBezahlt.TabIndex = 2;
            this.lblBezahlt.Text = "Bereits bezahlte Aufträge abgleichen";
            // 
            // cbBezahlt
            // 
            this.cbBezahlt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBezahlt.FormattingEnabled = true;
            this.cbBezahlt.Items.AddRange(new object[] {"Nein", "Ja, der letzten 6 Monate", "Ja, der letzten 12 Monate", "Ja, der letzten 24 Monate"});
            this.cbBezahlt.Location = new System.Drawing.Point(230, 46);
            this.cbBezahlt.Name = "cbBezahlt";
            this.cbBezahlt.Size = new System.Drawing.Size(220, 21);
            this.cbBezahlt.TabIndex = 3;
            // 
            // chkAusgang
            // 
            this.chkAusgang.AutoSize = true;
            this.chkAusgang.Location = new System.Drawing.Point(12, 78);
            this.chkAusgang.Name = "chkAusgang";
            this.chkAusgang.Size = new System.Drawing.Size(182, 17);
            this.chkAusgang.TabIndex = 4;
            this.chkAusgang.Text = "Zahlungsausgänge abgleichen";
            this.chkAusgang.UseVisualStyleBackColor = true;
            // 
            // chkArtikel
            // 
            this.chkArtikel.AutoSize = true;
            this.chkArtikel.Location = new System.Drawing.Point(12, 102);
            this.chkArtikel.Name = "chkArtikel";
            this.chkArtikel.Size = new System.Drawing.Size(308, 17);
            this.chkArtikel.TabIndex = 5;
            this.chkArtikel.Text = "Teilbeträge über die Auftragspositionen erkennen";
            this.chkArtikel.UseVisualStyleBackColor = true;
            // 
            // chkMahngebuehr
            // 
            this.chkMahngebuehr.AutoSize = true;
            this.chkMahngebuehr.Location = new System.Drawing.Point(12, 126);
            this.chkMahngebuehr.Name = "chkMahngebuehr";
            this.chkMahngebuehr.Size = new System.Drawing.Size(350, 17);
            this.chkMahngebuehr.TabIndex = 6;
            this.chkMahngebuehr.Text = "Mahngebühren der Mahnstufe als Position berücksichtigen";
            this.chkMahngebuehr.UseVisualStyleBackColor = true;
            // 
            // chkMahnNegativ
            // 
            this.chkMahnNegativ.AutoSize = true;
            this.chkMahnNegativ.Location = new System.Drawing.Point(12, 150);
            this.chkMahnNegativ.Name = "chkMahnNegativ";
            this.chkMahnNegativ.Size = new System.Drawing.Size(236, 17);
            this.chkMahnNegativ.TabIndex = 7;
            this.chkMahnNegativ.Text = "Mahnkosten zusätzlich negativ buchen";
            this.chkMahnNegativ.UseVisualStyleBackColor = true;
            // 
            // chkRundung
            // 
            this.chkRundung.AutoSize = true;
            this.chkRundung.Location = new System.Drawing.Point(12, 174);
            this.chkRundung.Name = "chkRundung";
            this.chkRundung.Size = new System.Drawing.Size(176, 17);
            this.chkRundung.TabIndex = 8;
            this.chkRundung.Text = "Rundungsdifferenzen buchen";
            this.chkRundung.UseVisualStyleBackColor = true;
            // 
            // chkTeilzahlung
            // 
            this.chkTeilzahlung.AutoSize = true;
            this.chkTeilzahlung.Location = new System.Drawing.Point(12, 198);
            this.chkTeilzahlung.Name = "chkTeilzahlung";
            this.chkTeilzahlung.Size = new System.Drawing.Size(230, 17);
            this.chkTeilzahlung.TabIndex = 9;
            this.chkTeilzahlung.Text = "Teilzahlungen automatisch verbuchen";
            this.chkTeilzahlung.UseVisualStyleBackColor = true;
            // 
            // chkWorkflows
            // 
            this.chkWorkflows.AutoSize = true;
            this.chkWorkflows.Location = new System.Drawing.Point(12, 222);
            this.chkWorkflows.Name = "chkWorkflows";
            this.chkWorkflows.Size = new System.Drawing.Size(350, 17);
            this.chkWorkflows.TabIndex = 10;
            this.chkWorkflows.Text = "Workflows \"Zahlungseingang\" nach dem Verbuchen auslösen";
            this.chkWorkflows.UseVisualStyleBackColor = true;
            // 
            // chkPerformance
            // 
            this.chkPerformance.AutoSize = true;
            this.chkPerformance.Location = new System.Drawing.Point(12, 246);
            this.chkPerformance.Name = "chkPerformance";
            this.chkPerformance.Size = new System.Drawing.Size(242, 17);
            this.chkPerformance.TabIndex = 11;
            this.chkPerformance.Text = "Suchprotokoll nach der Suche anzeigen";
            this.chkPerformance.UseVisualStyleBackColor = true;
            // 
            // lblZahlart
            // 
            this.lblZahlart.AutoSize = true;
            this.lblZahlart.Location = new System.Drawing.Point(12, 281);
            this.lblZahlart.Name = "lblZahlart";
            this.lblZahlart.Size = new System.Drawing.Size(216, 13);
            this.lblZahlart.TabIndex = 12;
            this.lblZahlart.Text = "Worker: nur Aufträge der Zahlungsart";
            // 
            // cbZahlart
            // 
            this.cbZahlart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbZahlart.FormattingEnabled = true;
            this.cbZahlart.Location = new System.Drawing.Point(230, 278);
            this.cbZahlart.Name = "cbZahlart";
            this.cbZahlart.Size = new System.Drawing.Size(220, 21);
            this.cbZahlart.TabIndex = 13;
            // 
            // lblGwUser
            // 
            this.lblGwUser.AutoSize = true;
            this.lblGwUser.Location = new System.Drawing.Point(12, 313);
            this.lblGwUser.Name = "lblGwUser";
            this.lblGwUser.Size = new System.Drawing.Size(96, 13);
            this.lblGwUser.TabIndex = 14;
            this.lblGwUser.Text = "Gateway Benutzer";
            // 
            // txtGwUser
            // 
            this.txtGwUser.Location = new System.Drawing.Point(230, 310);
            this.txtGwUser.Name = "txtGwUser";
            this.txtGwUser.Size = new System.Drawing.Size(220, 20);
            this.txtGwUser.TabIndex = 15;
            // 
            // lblGwPwd
            // 
            this.lblGwPwd.AutoSize = true;
            this.lblGwPwd.Location = new System.Drawing.Point(12, 341);
            this.lblGwPwd.Name = "lblGwPwd";
            this.lblGwPwd.Size = new System.Drawing.Size(96, 13);
            this.lblGwPwd.TabIndex = 16;
            this.lblGwPwd.Text = "Gateway Passwort";
            // 
            // txtGwPwd
            // 
            this.txtGwPwd.Location = new System.Drawing.Point(230, 338);
            this.txtGwPwd.Name = "txtGwPwd";
            this.txtGwPwd.PasswordChar = '*';
            this.txtGwPwd.Size = new System.Drawing.Size(220, 20);
            this.txtGwPwd.TabIndex = 17;
            // 
            // dgvPunkte
            // 
            this.dgvPunkte.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colPunktName,
            this.colPunktWert});
            this.dgvPunkte.AllowUserToAddRows = false;
            this.dgvPunkte.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvPunkte.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvPunkte.Location = new System.Drawing.Point(6, 6);
            this.dgvPunkte.Name = "dgvPunkte";
            this.dgvPunkte.RowHeadersWidth = 25;
            this.dgvPunkte.Size = new System.Drawing.Size(556, 360);
            this.dgvPunkte.TabIndex = 18;
            // 
            // colPunktName
            // 
            this.colPunktName.HeaderText = "Merkmal";
            this.colPunktName.Name = "colPunktName";
            this.colPunktName.ReadOnly = true;
            this.colPunktName.Width = 250;
            // 
            // colPunktWert
            // 
            this.colPunktWert.HeaderText = "Punkte";
            this.colPunktWert.Name = "colPunktWert";
            this.colPunktWert.Width = 100;
            // 
            // lblSKRHinweis
            // 
            this.lblSKRHinweis.Location = new System.Drawing.Point(6, 6);
            this.lblSKRHinweis.Name = "lblSKRHinweis";
            this.lblSKRHinweis.Size = new System.Drawing.Size(556, 28);
            this.lblSKRHinweis.TabIndex = 19;
            this.lblSKRHinweis.Text = "Typ: -1 nicht verbucht, 0 Rechnungsbetrag, 1 Mahnkosten, 2 Skonto, 3 Überzahlung, 4 Rücklastkosten, 5 Erstattung, 6 Rücklastschrift, 8 Rundung, 9 Vorschuss";
            // 
            // dgvSKR
            // 
            this.dgvSKR.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colSKRTyp,
            this.colSKRFirma,
            this.colSKRZahlart,
            this.colSKRKonto});
            this.dgvSKR.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvSKR.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSKR.Location = new System.Drawing.Point(6, 38);
            this.dgvSKR.Name = "dgvSKR";
            this.dgvSKR.RowHeadersWidth = 25;
            this.dgvSKR.Size = new System.Drawing.Size(556, 328);
            this.dgvSKR.TabIndex = 20;
            // 
            // colSKRTyp
            // 
            this.colSKRTyp.HeaderText = "Typ";
            this.colSKRTyp.Name = "colSKRTyp";
            this.colSKRTyp.Width = 60;
            // 
            // colSKRFirma
            // 
            this.colSKRFirma.HeaderText = "Firma (kFirma)";
            this.colSKRFirma.Name = "colSKRFirma";
            this.colSKRFirma.Width = 100;
            // 
            // colSKRZahlart
            // 
            this.colSKRZahlart.HeaderText = "Zahlungsart (nur Typ 0)";
            this.colSKRZahlart.Name = "colSKRZahlart";
            this.colSKRZahlart.Width = 140;
            // 
            // colSKRKonto
            // 
            this.colSKRKonto.HeaderText = "Sachkonto";
            this.colSKRKonto.Name = "colSKRKonto";
            this.colSKRKonto.Width = 150;
            // 
            // lblBlacklist
            // 
            this.lblBlacklist.Location = new System.Drawing.Point(6, 6);
            this.lblBlacklist.Name = "lblBlacklist";
            this.lblBlacklist.Size = new System.Drawing.Size(556, 28);
            this.lblBlacklist.TabIndex = 21;
            this.lblBlacklist.Text = "Umsätze, deren Feld den Suchtext enthält, werden nicht verbucht (Feld: Name, IBAN oder Verwendungszweck)";
            // 
            // dgvBlacklist
            // 
            this.dgvBlacklist.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colBLFeld,
            this.colBLText,
            this.colBLKonto,
            this.colBLBezeichnung});
            this.dgvBlacklist.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvBlacklist.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvBlacklist.Location = new System.Drawing.Point(6, 38);
            this.dgvBlacklist.Name = "dgvBlacklist";
            this.dgvBlacklist.RowHeadersWidth = 25;
            this.dgvBlacklist.Size = new System.Drawing.Size(556, 220);
            this.dgvBlacklist.TabIndex = 22;
            // 
            // colBLFeld
            // 
            this.colBLFeld.HeaderText = "Feld";
            this.colBLFeld.Name = "colBLFeld";
            this.colBLFeld.Width = 110;
            // 
            // colBLText
            // 
            this.colBLText.HeaderText = "Suchtext";
            this.colBLText.Name = "colBLText";
            this.colBLText.Width = 170;
            // 
            // colBLKonto
            // 
            this.colBLKonto.HeaderText = "Sachkonto";
            this.colBLKonto.Name = "colBLKonto";
            this.colBLKonto.Width = 90;
            // 
            // colBLBezeichnung
            // 
            this.colBLBezeichnung.HeaderText = "Bezeichnung";
            this.colBLBezeichnung.Name = "colBLBezeichnung";
            this.colBLBezeichnung.Width = 150;
            // 
            // lblZahlarten
            // 
            this.lblZahlarten.AutoSize = true;
            this.lblZahlarten.Location = new System.Drawing.Point(6, 266);
            this.lblZahlarten.Name = "lblZahlarten";
            this.lblZahlarten.Size = new System.Drawing.Size(366, 13);
            this.lblZahlarten.TabIndex = 23;
            this.lblZahlarten.Text = "Zahlungsarten, deren Aufträge nie automatisch verbucht werden";
            // 
            // clbZahlarten
            // 
            this.clbZahlarten.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.clbZahlarten.CheckOnClick = true;
            this.clbZahlarten.FormattingEnabled = true;
            this.clbZahlarten.Location = new System.Drawing.Point(6, 284);
            this.clbZahlarten.Name = "clbZahlarten";
            this.clbZahlarten.Size = new System.Drawing.Size(556, 79);
            this.clbZahlarten.TabIndex = 24;
            // 
            // tabAllgemein
            // 
            this.tabAllgemein.Controls.Add(this.lblImportArt);
            this.tabAllgemein.Controls.Add(this.cbImportArt);
            this.tabAllgemein.Controls.Add(this.lblBezahlt);
            this.tabAllgemein.Controls.Add(this.cbBezahlt);
            this.tabAllgemein.Controls.Add(this.chkAusgang);
            this.tabAllgemein.Controls.Add(this.chkArtikel);
            this.tabAllgemein.Controls.Add(this.chkMahngebuehr);
            this.tabAllgemein.Controls.Add(this.chkMahnNegativ);
            this.tabAllgemein.Controls.Add(this.chkRundung);
            this.tabAllgemein.Controls.Add(this.chkTeilzahlung);
            this.tabAllgemein.Controls.Add(this.chkWorkflows);
            this.tabAllgemein.Controls.Add(this.chkPerformance);
            this.tabAllgemein.Controls.Add(this.lblZahlart);
            this.tabAllgemein.Controls.Add(this.cbZahlart);
            this.tabAllgemein.Controls.Add(this.lblGwUser);
            this.tabAllgemein.Controls.Add(this.txtGwUser);
            this.tabAllgemein.Controls.Add(this.lblGwPwd);
            this.tabAllgemein.Controls.Add(this.txtGwPwd);
            this.tabAllgemein.Location = new System.Drawing.Point(4, 22);
            this.tabAllgemein.Name = "tabAllgemein";
            this.tabAllgemein.Padding = new System.Windows.Forms.Padding(3);
            this.tabAllgemein.Size = new System.Drawing.Size(568, 372);
            this.tabAllgemein.TabIndex = 25;
            this.tabAllgemein.Text = "Allgemein";
            this.tabAllgemein.UseVisualStyleBackColor = true;
            // 
            // tabPunkte
            // 
            this.tabPunkte.Controls.Add(this.dgvPunkte);
            this.tabPunkte.Location = new System.Drawing.Point(4, 22);
            this.tabPunkte.Name = "tabPunkte";
            this.tabPunkte.Padding = new System.Windows.Forms.Padding(3);
            this.tabPunkte.Size = new System.Drawing.Size(568, 372);
            this.tabPunkte.TabIndex = 26;
            this.tabPunkte.Text = "Punkte";
            this.tabPunkte.UseVisualStyleBackColor = true;
            // 
            // tabSKR
            // 
            this.tabSKR.Controls.Add(this.lblSKRHinweis);
            this.tabSKR.Controls.Add(this.dgvSKR);
            this.tabSKR.Location = new System.Drawing.Point(4, 22);
            this.tabSKR.Name = "tabSKR";
            this.tabSKR.Padding = new System.Windows.Forms.Padding(3);
            this.tabSKR.Size = new System.Drawing.Size(568, 372);
            this.tabSKR.TabIndex = 27;
            this.tabSKR.Text = "Sachkonten";
            this.tabSKR.UseVisualStyleBackColor = true;
            // 
            // tabBlacklist
            // 
            this.tabBlacklist.Controls.Add(this.lblBlacklist);
            this.tabBlacklist.Controls.Add(this.dgvBlacklist);
            this.tabBlacklist.Controls.Add(this.lblZahlarten);
            this.tabBlacklist.Controls.Add(this.clbZahlarten);
            this.tabBlacklist.Location = new System.Drawing.Point(4, 22);
            this.tabBlacklist.Name = "tabBlacklist";
            this.tabBlacklist.Padding = new System.Windows.Forms.Padding(3);
            this.tabBlacklist.Size = new System.Drawing.Size(568, 372);
            this.tabBlacklist.TabIndex = 28;
            this.tabBlacklist.Text = "Blacklist";
            this.tabBlacklist.UseVisualStyleBackColor = true;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabAllgemein);
            this.tabControl1.Controls.Add(this.tabPunkte);
            this.tabControl1.Controls.Add(this.tabSKR);
            this.tabControl1.Controls.Add(this.tabBlacklist);
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Location = new System.Drawing.Point(12, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(576, 398);
            this.tabControl1.TabIndex = 29;
            // 
            // btnSpeichern
            // 
            this.btnSpeichern.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSpeichern.Location = new System.Drawing.Point(412, 420);
            this.btnSpeichern.Name = "btnSpeichern";
            this.btnSpeichern.Size = new System.Drawing.Size(85, 25);
            this.btnSpeichern.TabIndex = 30;
            this.btnSpeichern.Text = "Speichern";
            this.btnSpeichern.UseVisualStyleBackColor = true;
            this.btnSpeichern.Click += new System.EventHandler(this.btnSpeichern_Click);
            // 
            // btnAbbrechen
            // 
            this.btnAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAbbrechen.Location = new System.Drawing.Point(503, 420);
            this.btnAbbrechen.Name = "btnAbbrechen";
            this.btnAbbrechen.Size = new System.Drawing.Size(85, 25);
            this.btnAbbrechen.TabIndex = 31;
            this.btnAbbrechen.Text = "Abbrechen";
            this.btnAbbrechen.UseVisualStyleBackColor = true;
            this.btnAbbrechen.Click += new System.EventHandler(this.btnAbbrechen_Click);
            // 
            // einstellungen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnAbbrechen;
            this.ClientSize = new System.Drawing.Size(600, 457);
            this.Controls.Add(this.btnAbbrechen);
            this.Controls.Add(this.btnSpeichern);
            this.Controls.Add(this.tabControl1);
            this.MinimizeBox = false;
            this.Name = "einstellungen";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Einstellungen Zahlungsabgleich";
            ((System.ComponentModel.ISupportInitialize)(this.dgvPunkte)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSKR)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBlacklist)).EndInit();
            this.dgvPunkte.ResumeLayout(false);
            this.dgvSKR.ResumeLayout(false);
            this.dgvBlacklist.ResumeLayout(false);
            this.tabAllgemein.ResumeLayout(false);
            this.tabAllgemein.PerformLayout();
            this.tabPunkte.ResumeLayout(false);
            this.tabPunkte.PerformLayout();
            this.tabSKR.ResumeLayout(false);
            this.tabSKR.PerformLayout();
            this.tabBlacklist.ResumeLayout(false);
            this.tabBlacklist.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblImportArt;
        private System.Windows.Forms.ComboBox cbImportArt;
        private System.Windows.Forms.Label lblBezahlt;
        private System.Windows.Forms.ComboBox cbBezahlt;
        private System.Windows.Forms.CheckBox chkAusgang;
        private System.Windows.Forms.CheckBox chkArtikel;
        private System.Windows.Forms.CheckBox chkMahngebuehr;
        private System.Windows.Forms.CheckBox chkMahnNegativ;
        private System.Windows.Forms.CheckBox chkRundung;
        private System.Windows.Forms.CheckBox chkTeilzahlung;
        private System.Windows.Forms.CheckBox chkWorkflows;
        private System.Windows.Forms.CheckBox chkPerformance;
        private System.Windows.Forms.Label lblZahlart;
        private System.Windows.Forms.ComboBox cbZahlart;
        private System.Windows.Forms.Label lblGwUser;
        private System.Windows.Forms.TextBox txtGwUser;
        private System.Windows.Forms.Label lblGwPwd;
        private System.Windows.Forms.TextBox txtGwPwd;
        private System.Windows.Forms.DataGridView dgvPunkte;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPunktName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPunktWert;
        private System.Windows.Forms.Label lblSKRHinweis;
        private System.Windows.Forms.DataGridView dgvSKR;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSKRTyp;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSKRFirma;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSKRZahlart;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSKRKonto;
        private System.Windows.Forms.Label lblBlacklist;
        private System.Windows.Forms.DataGridView dgvBlacklist;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBLFeld;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBLText;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBLKonto;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBLBezeichnung;
        private System.Windows.Forms.Label lblZahlarten;
        private System.Windows.Forms.CheckedListBox clbZahlarten;
        private System.Windows.Forms.TabPage tabAllgemein;
        private System.Windows.Forms.TabPage tabPunkte;
        private System.Windows.Forms.TabPage tabSKR;
        private System.Windows.Forms.TabPage tabBlacklist;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.Button btnSpeichern;
        private System.Windows.Forms.Button btnAbbrechen;
    }
}
