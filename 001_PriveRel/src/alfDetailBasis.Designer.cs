namespace PriveRel
{
    partial class alfDetailBasis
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
            this.lblDatum = new System.Windows.Forms.Label();
            this.lblDatumWert = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.lblNameWert = new System.Windows.Forms.Label();
            this.lblBetrag = new System.Windows.Forms.Label();
            this.lblBetragWert = new System.Windows.Forms.Label();
            this.lblIban = new System.Windows.Forms.Label();
            this.lblIbanWert = new System.Windows.Forms.Label();
            this.lblZweck = new System.Windows.Forms.Label();
            this.txtZweck = new System.Windows.Forms.TextBox();
            this.grpUmsatz = new System.Windows.Forms.GroupBox();
            this.lblBestellungen = new System.Windows.Forms.Label();
            this.lvBestellungen = new System.Windows.Forms.ListView();
            this.colAuftrag = new System.Windows.Forms.ColumnHeader();
            this.colRechnung = new System.Windows.Forms.ColumnHeader();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colGesamt = new System.Windows.Forms.ColumnHeader();
            this.colOffen = new System.Windows.Forms.ColumnHeader();
            this.colPunkte = new System.Windows.Forms.ColumnHeader();
            this.colZugeordnet = new System.Windows.Forms.ColumnHeader();
            this.grpWerte = new System.Windows.Forms.GroupBox();
            this.lblSumme = new System.Windows.Forms.Label();
            this.lblSuche = new System.Windows.Forms.Label();
            this.txtSuche = new System.Windows.Forms.TextBox();
            this.btnSuchen = new System.Windows.Forms.Button();
            this.lvSuche = new System.Windows.Forms.ListView();
            this.colSAuftrag = new System.Windows.Forms.ColumnHeader();
            this.colSRechnung = new System.Windows.Forms.ColumnHeader();
            this.colSName = new System.Windows.Forms.ColumnHeader();
            this.colSOffen = new System.Windows.Forms.ColumnHeader();
            this.btnHinzufuegen = new System.Windows.Forms.Button();
            this.btnSpeichern = new System.Windows.Forms.Button();
            this.btnAbbrechen = new System.Windows.Forms.Button();
            this.grpUmsatz.SuspendLayout();
            this.grpWerte.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblDatum
            // 
            this.lblDatum.AutoSize = true;
            this.lblDatum.Location = new System.Drawing.Point(10, 22);
            this.lblDatum.Name = "lblDatum";
            this.lblDatum.Size = new System.Drawing.Size(30, 13);
            this.lblDatum.TabIndex = 0;
            this.lblDatum.Text = "Datum";
            // 
            // lblDatumWert
            // 
            this.lblDatumWert.AutoSize = true;
            this.lblDatumWert.Location = new System.Drawing.Point(110, 22);
            this.lblDatumWert.Name = "lblDatumWert";
            this.lblDatumWert.Size = new System.Drawing.Size(120, 13);
            this.lblDatumWert.TabIndex = 1;
            this.lblDatumWert.Text = "";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(10, 42);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(24, 13);
            this.lblName.TabIndex = 2;
            this.lblName.Text = "Name";
            // 
            // lblNameWert
            // 
            this.lblNameWert.AutoSize = true;
            this.lblNameWert.Location = new System.Drawing.Point(110, 42);
            this.lblNameWert.Name = "lblNameWert";
            this.lblNameWert.Size = new System.Drawing.Size(250, 13);
            this.lblNameWert.TabIndex = 3;
            this.lblNameWert.Text = "";
            this.lblNameWert.UseMnemonic = false;
            // 
            // lblBetrag
            // 
            this.lblBetrag.AutoSize = true;
            this.lblBetrag.Location = new System.Drawing.Point(10, 62);
            this.lblBetrag.Name = "lblBetrag";
            this.lblBetrag.Size = new System.Drawing.Size(36, 13);
            this.lblBetrag.TabIndex = 4;
            this.lblBetrag.Text = "Betrag";
            // 
            // lblBetragWert
            // 
            this.lblBetragWert.AutoSize = true;
            this.lblBetragWert.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblBetragWert.Location = new System.Drawing.Point(110, 62);
            this.lblBetragWert.Name = "lblBetragWert";
            this.lblBetragWert.Size = new System.Drawing.Size(120, 13);
            this.lblBetragWert.TabIndex = 5;
            this.lblBetragWert.Text = "";
            // 
            // lblIban
            // 
            this.lblIban.AutoSize = true;
            this.lblIban.Location = new System.Drawing.Point(10, 82);
            this.lblIban.Name = "lblIban";
            this.lblIban.Size = new System.Drawing.Size(24, 13);
            this.lblIban.TabIndex = 6;
            this.lblIban.Text = "IBAN";
            // 
            // lblIbanWert
            // 
            this.lblIbanWert.AutoSize = true;
            this.lblIbanWert.Location = new System.Drawing.Point(110, 82);
            this.lblIbanWert.Name = "lblIbanWert";
            this.lblIbanWert.Size = new System.Drawing.Size(250, 13);
            this.lblIbanWert.TabIndex = 7;
            this.lblIbanWert.Text = "";
            // 
            // lblZweck
            // 
            this.lblZweck.AutoSize = true;
            this.lblZweck.Location = new System.Drawing.Point(380, 22);
            this.lblZweck.Name = "lblZweck";
            this.lblZweck.Size = new System.Drawing.Size(96, 13);
            this.lblZweck.TabIndex = 8;
            this.lblZweck.Text = "Verwendungszweck";
            // 
            // txtZweck
            // 
            this.txtZweck.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtZweck.Location = new System.Drawing.Point(490, 19);
            this.txtZweck.Multiline = true;
            this.txtZweck.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtZweck.Name = "txtZweck";
            this.txtZweck.ReadOnly = true;
            this.txtZweck.Size = new System.Drawing.Size(400, 78);
            this.txtZweck.TabIndex = 9;
            this.txtZweck.TabStop = false;
            // 
            // grpUmsatz
            // 
            this.grpUmsatz.Controls.Add(this.lblDatum);
            this.grpUmsatz.Controls.Add(this.lblDatumWert);
            this.grpUmsatz.Controls.Add(this.lblName);
            this.grpUmsatz.Controls.Add(this.lblNameWert);
            this.grpUmsatz.Controls.Add(this.lblBetrag);
            this.grpUmsatz.Controls.Add(this.lblBetragWert);
            this.grpUmsatz.Controls.Add(this.lblIban);
            this.grpUmsatz.Controls.Add(this.lblIbanWert);
            this.grpUmsatz.Controls.Add(this.lblZweck);
            this.grpUmsatz.Controls.Add(this.txtZweck);
            this.grpUmsatz.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpUmsatz.Location = new System.Drawing.Point(12, 8);
            this.grpUmsatz.Name = "grpUmsatz";
            this.grpUmsatz.Size = new System.Drawing.Size(900, 108);
            this.grpUmsatz.TabIndex = 10;
            this.grpUmsatz.TabStop = false;
            this.grpUmsatz.Text = "Umsatz";
            // 
            // lblBestellungen
            // 
            this.lblBestellungen.AutoSize = true;
            this.lblBestellungen.Location = new System.Drawing.Point(12, 124);
            this.lblBestellungen.Name = "lblBestellungen";
            this.lblBestellungen.Size = new System.Drawing.Size(390, 13);
            this.lblBestellungen.TabIndex = 11;
            this.lblBestellungen.Text = "Zugeordnete und ähnliche Bestellungen (angehakte werden verbucht)";
            // 
            // lvBestellungen
            // 
            this.lvBestellungen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colAuftrag,
            this.colRechnung,
            this.colName,
            this.colGesamt,
            this.colOffen,
            this.colPunkte,
            this.colZugeordnet});
            this.lvBestellungen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lvBestellungen.CheckBoxes = true;
            this.lvBestellungen.FullRowSelect = true;
            this.lvBestellungen.GridLines = true;
            this.lvBestellungen.HideSelection = false;
            this.lvBestellungen.Location = new System.Drawing.Point(12, 142);
            this.lvBestellungen.MultiSelect = false;
            this.lvBestellungen.Name = "lvBestellungen";
            this.lvBestellungen.Size = new System.Drawing.Size(630, 200);
            this.lvBestellungen.TabIndex = 12;
            this.lvBestellungen.UseCompatibleStateImageBehavior = false;
            this.lvBestellungen.View = System.Windows.Forms.View.Details;
            this.lvBestellungen.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvBestellungen_ItemChecked);
            this.lvBestellungen.SelectedIndexChanged += new System.EventHandler(this.lvBestellungen_SelectedIndexChanged);
            // 
            // colAuftrag
            // 
            this.colAuftrag.Text = "Auftrag";
            this.colAuftrag.Width = 90;
            // 
            // colRechnung
            // 
            this.colRechnung.Text = "Rechnung";
            this.colRechnung.Width = 90;
            // 
            // colName
            // 
            this.colName.Text = "Name";
            this.colName.Width = 150;
            // 
            // colGesamt
            // 
            this.colGesamt.Text = "Betrag";
            this.colGesamt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colGesamt.Width = 75;
            // 
            // colOffen
            // 
            this.colOffen.Text = "Offen";
            this.colOffen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colOffen.Width = 75;
            // 
            // colPunkte
            // 
            this.colPunkte.Text = "Punkte";
            this.colPunkte.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colPunkte.Width = 55;
            // 
            // colZugeordnet
            // 
            this.colZugeordnet.Text = "Zugeordnet";
            this.colZugeordnet.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colZugeordnet.Width = 80;
            // 
            // grpWerte
            // 
            this.grpWerte.Enabled = false;
            this.grpWerte.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.grpWerte.Location = new System.Drawing.Point(652, 136);
            this.grpWerte.Name = "grpWerte";
            this.grpWerte.Size = new System.Drawing.Size(260, 170);
            this.grpWerte.TabIndex = 13;
            this.grpWerte.TabStop = false;
            this.grpWerte.Text = "Auftrag";
            // 
            // lblSumme
            // 
            this.lblSumme.AutoSize = true;
            this.lblSumme.Location = new System.Drawing.Point(12, 350);
            this.lblSumme.Name = "lblSumme";
            this.lblSumme.Size = new System.Drawing.Size(630, 13);
            this.lblSumme.TabIndex = 14;
            this.lblSumme.Text = "";
            // 
            // lblSuche
            // 
            this.lblSuche.AutoSize = true;
            this.lblSuche.Location = new System.Drawing.Point(12, 378);
            this.lblSuche.Name = "lblSuche";
            this.lblSuche.Size = new System.Drawing.Size(390, 13);
            this.lblSuche.TabIndex = 15;
            this.lblSuche.Text = "Weitere Bestellung suchen (Auftrag, Rechnung, Kunde, Name)";
            // 
            // txtSuche
            // 
            this.txtSuche.Location = new System.Drawing.Point(12, 396);
            this.txtSuche.Name = "txtSuche";
            this.txtSuche.Size = new System.Drawing.Size(300, 20);
            this.txtSuche.TabIndex = 16;
            // 
            // btnSuchen
            // 
            this.btnSuchen.Location = new System.Drawing.Point(318, 394);
            this.btnSuchen.Name = "btnSuchen";
            this.btnSuchen.Size = new System.Drawing.Size(85, 25);
            this.btnSuchen.TabIndex = 17;
            this.btnSuchen.Text = "Suchen";
            this.btnSuchen.UseVisualStyleBackColor = true;
            this.btnSuchen.Click += new System.EventHandler(this.btnSuchen_Click);
            // 
            // lvSuche
            // 
            this.lvSuche.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colSAuftrag,
            this.colSRechnung,
            this.colSName,
            this.colSOffen});
            this.lvSuche.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lvSuche.FullRowSelect = true;
            this.lvSuche.GridLines = true;
            this.lvSuche.HideSelection = false;
            this.lvSuche.Location = new System.Drawing.Point(12, 424);
            this.lvSuche.Name = "lvSuche";
            this.lvSuche.Size = new System.Drawing.Size(630, 120);
            this.lvSuche.TabIndex = 18;
            this.lvSuche.UseCompatibleStateImageBehavior = false;
            this.lvSuche.View = System.Windows.Forms.View.Details;
            // 
            // colSAuftrag
            // 
            this.colSAuftrag.Text = "Auftrag";
            this.colSAuftrag.Width = 90;
            // 
            // colSRechnung
            // 
            this.colSRechnung.Text = "Rechnung";
            this.colSRechnung.Width = 90;
            // 
            // colSName
            // 
            this.colSName.Text = "Name";
            this.colSName.Width = 200;
            // 
            // colSOffen
            // 
            this.colSOffen.Text = "Offen";
            this.colSOffen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colSOffen.Width = 80;
            // 
            // btnHinzufuegen
            // 
            this.btnHinzufuegen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHinzufuegen.Location = new System.Drawing.Point(652, 424);
            this.btnHinzufuegen.Name = "btnHinzufuegen";
            this.btnHinzufuegen.Size = new System.Drawing.Size(100, 25);
            this.btnHinzufuegen.TabIndex = 19;
            this.btnHinzufuegen.Text = "Hinzufügen";
            this.btnHinzufuegen.UseVisualStyleBackColor = true;
            this.btnHinzufuegen.Click += new System.EventHandler(this.btnHinzufuegen_Click);
            // 
            // btnSpeichern
            // 
            this.btnSpeichern.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSpeichern.Location = new System.Drawing.Point(736, 556);
            this.btnSpeichern.Name = "btnSpeichern";
            this.btnSpeichern.Size = new System.Drawing.Size(85, 25);
            this.btnSpeichern.TabIndex = 20;
            this.btnSpeichern.Text = "Speichern";
            this.btnSpeichern.UseVisualStyleBackColor = true;
            this.btnSpeichern.Click += new System.EventHandler(this.btnSpeichern_Click);
            // 
            // btnAbbrechen
            // 
            this.btnAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAbbrechen.Location = new System.Drawing.Point(827, 556);
            this.btnAbbrechen.Name = "btnAbbrechen";
            this.btnAbbrechen.Size = new System.Drawing.Size(85, 25);
            this.btnAbbrechen.TabIndex = 21;
            this.btnAbbrechen.Text = "Abbrechen";
            this.btnAbbrechen.UseVisualStyleBackColor = true;
            this.btnAbbrechen.Click += new System.EventHandler(this.btnAbbrechen_Click);
            // 
            // alfDetailBasis
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnAbbrechen;
            this.ClientSize = new System.Drawing.Size(924, 593);
            this.Controls.Add(this.btnAbbrechen);
            this.Controls.Add(this.btnSpeichern);
            this.Controls.Add(this.btnHinzufuegen);
            this.Controls.Add(this.lvSuche);
            this.Controls.Add(this.btnSuchen);
            this.Controls.Add(this.txtSuche);
            this.Controls.Add(this.lblSuche);
            this.Controls.Add(this.lblSumme);
            this.Controls.Add(this.grpWerte);
            this.Controls.Add(this.lvBestellungen);
            this.Controls.Add(this.lblBestellungen);
            this.Controls.Add(this.grpUmsatz);
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.grpUmsatz.ResumeLayout(false);
            this.grpUmsatz.PerformLayout();
            this.grpWerte.ResumeLayout(false);
            this.grpWerte.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblDatum;
        private System.Windows.Forms.Label lblDatumWert;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblNameWert;
        private System.Windows.Forms.Label lblBetrag;
        private System.Windows.Forms.Label lblBetragWert;
        private System.Windows.Forms.Label lblIban;
        private System.Windows.Forms.Label lblIbanWert;
        private System.Windows.Forms.Label lblZweck;
        private System.Windows.Forms.TextBox txtZweck;
        private System.Windows.Forms.GroupBox grpUmsatz;
        private System.Windows.Forms.Label lblBestellungen;
        private System.Windows.Forms.ListView lvBestellungen;
        private System.Windows.Forms.ColumnHeader colAuftrag;
        private System.Windows.Forms.ColumnHeader colRechnung;
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.ColumnHeader colGesamt;
        private System.Windows.Forms.ColumnHeader colOffen;
        private System.Windows.Forms.ColumnHeader colPunkte;
        private System.Windows.Forms.ColumnHeader colZugeordnet;
        protected System.Windows.Forms.GroupBox grpWerte;
        private System.Windows.Forms.Label lblSumme;
        protected System.Windows.Forms.Label lblSuche;
        private System.Windows.Forms.TextBox txtSuche;
        private System.Windows.Forms.Button btnSuchen;
        private System.Windows.Forms.ListView lvSuche;
        private System.Windows.Forms.ColumnHeader colSAuftrag;
        private System.Windows.Forms.ColumnHeader colSRechnung;
        private System.Windows.Forms.ColumnHeader colSName;
        private System.Windows.Forms.ColumnHeader colSOffen;
        private System.Windows.Forms.Button btnHinzufuegen;
        private System.Windows.Forms.Button btnSpeichern;
        private System.Windows.Forms.Button btnAbbrechen;
    }
}
