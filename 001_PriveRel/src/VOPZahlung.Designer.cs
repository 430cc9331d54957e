namespace PriveRel
{
    partial class VOPZahlung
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
            this.lblReferenz = new System.Windows.Forms.Label();
            this.lblReferenzWert = new System.Windows.Forms.Label();
            this.lblZweck = new System.Windows.Forms.Label();
            this.txtZweck = new System.Windows.Forms.TextBox();
            this.grpUmsatz = new System.Windows.Forms.GroupBox();
            this.lblBelege = new System.Windows.Forms.Label();
            this.lvBelege = new System.Windows.Forms.ListView();
            this.colBeleg = new System.Windows.Forms.ColumnHeader();
            this.colRechnung = new System.Windows.Forms.ColumnHeader();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colZE = new System.Windows.Forms.ColumnHeader();
            this.colVorschuss = new System.Windows.Forms.ColumnHeader();
            this.colUSt = new System.Windows.Forms.ColumnHeader();
            this.colAuszahlung = new System.Windows.Forms.ColumnHeader();
            this.lblSumme = new System.Windows.Forms.Label();
            this.btnSpeichern = new System.Windows.Forms.Button();
            this.btnAbbrechen = new System.Windows.Forms.Button();
            this.grpUmsatz.SuspendLayout();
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
            // lblReferenz
            // 
            this.lblReferenz.AutoSize = true;
            this.lblReferenz.Location = new System.Drawing.Point(10, 82);
            this.lblReferenz.Name = "lblReferenz";
            this.lblReferenz.Size = new System.Drawing.Size(48, 13);
            this.lblReferenz.TabIndex = 6;
            this.lblReferenz.Text = "Referenz";
            // 
            // lblReferenzWert
            // 
            this.lblReferenzWert.AutoSize = true;
            this.lblReferenzWert.Location = new System.Drawing.Point(110, 82);
            this.lblReferenzWert.Name = "lblReferenzWert";
            this.lblReferenzWert.Size = new System.Drawing.Size(250, 13);
            this.lblReferenzWert.TabIndex = 7;
            this.lblReferenzWert.Text = "";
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
            this.txtZweck.Size = new System.Drawing.Size(370, 78);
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
            this.grpUmsatz.Controls.Add(this.lblReferenz);
            this.grpUmsatz.Controls.Add(this.lblReferenzWert);
            this.grpUmsatz.Controls.Add(this.lblZweck);
            this.grpUmsatz.Controls.Add(this.txtZweck);
            this.grpUmsatz.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpUmsatz.Location = new System.Drawing.Point(12, 8);
            this.grpUmsatz.Name = "grpUmsatz";
            this.grpUmsatz.Size = new System.Drawing.Size(870, 108);
            this.grpUmsatz.TabIndex = 10;
            this.grpUmsatz.TabStop = false;
            this.grpUmsatz.Text = "Auszahlung Inkasso";
            // 
            // lblBelege
            // 
            this.lblBelege.AutoSize = true;
            this.lblBelege.Location = new System.Drawing.Point(12, 124);
            this.lblBelege.Name = "lblBelege";
            this.lblBelege.Size = new System.Drawing.Size(246, 13);
            this.lblBelege.TabIndex = 11;
            this.lblBelege.Text = "Offene Belege (angehakte werden verbucht)";
            // 
            // lvBelege
            // 
            this.lvBelege.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colBeleg,
            this.colRechnung,
            this.colName,
            this.colZE,
            this.colVorschuss,
            this.colUSt,
            this.colAuszahlung});
            this.lvBelege.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lvBelege.CheckBoxes = true;
            this.lvBelege.FullRowSelect = true;
            this.lvBelege.GridLines = true;
            this.lvBelege.HideSelection = false;
            this.lvBelege.Location = new System.Drawing.Point(12, 142);
            this.lvBelege.Name = "lvBelege";
            this.lvBelege.Size = new System.Drawing.Size(870, 300);
            this.lvBelege.TabIndex = 12;
            this.lvBelege.UseCompatibleStateImageBehavior = false;
            this.lvBelege.View = System.Windows.Forms.View.Details;
            this.lvBelege.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvBelege_ItemChecked);
            // 
            // colBeleg
            // 
            this.colBeleg.Text = "Beleg";
            this.colBeleg.Width = 80;
            // 
            // colRechnung
            // 
            this.colRechnung.Text = "Rechnung";
            this.colRechnung.Width = 150;
            // 
            // colName
            // 
            this.colName.Text = "Name";
            this.colName.Width = 170;
            // 
            // colZE
            // 
            this.colZE.Text = "Zahlung";
            this.colZE.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colZE.Width = 90;
            // 
            // colVorschuss
            // 
            this.colVorschuss.Text = "Vorschuss";
            this.colVorschuss.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colVorschuss.Width = 90;
            // 
            // colUSt
            // 
            this.colUSt.Text = "USt.";
            this.colUSt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colUSt.Width = 80;
            // 
            // colAuszahlung
            // 
            this.colAuszahlung.Text = "Auszahlung";
            this.colAuszahlung.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colAuszahlung.Width = 90;
            // 
            // lblSumme
            // 
            this.lblSumme.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblSumme.AutoSize = true;
            this.lblSumme.Location = new System.Drawing.Point(12, 454);
            this.lblSumme.Name = "lblSumme";
            this.lblSumme.Size = new System.Drawing.Size(600, 13);
            this.lblSumme.TabIndex = 13;
            this.lblSumme.Text = "";
            // 
            // btnSpeichern
            // 
            this.btnSpeichern.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSpeichern.Location = new System.Drawing.Point(706, 450);
            this.btnSpeichern.Name = "btnSpeichern";
            this.btnSpeichern.Size = new System.Drawing.Size(85, 25);
            this.btnSpeichern.TabIndex = 14;
            this.btnSpeichern.Text = "Speichern";
            this.btnSpeichern.UseVisualStyleBackColor = true;
            this.btnSpeichern.Click += new System.EventHandler(this.btnSpeichern_Click);
            // 
            // btnAbbrechen
            // 
            this.btnAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAbbrechen.Location = new System.Drawing.Point(797, 450);
            this.btnAbbrechen.Name = "btnAbbrechen";
            this.btnAbbrechen.Size = new System.Drawing.Size(85, 25);
            this.btnAbbrechen.TabIndex = 15;
            this.btnAbbrechen.Text = "Abbrechen";
            this.btnAbbrechen.UseVisualStyleBackColor = true;
            this.btnAbbrechen.Click += new System.EventHandler(this.btnAbbrechen_Click);
            // 
            // VOPZahlung
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnAbbrechen;
            this.ClientSize = new System.Drawing.Size(894, 487);
            this.Controls.Add(this.btnAbbrechen);
            this.Controls.Add(this.btnSpeichern);
            this.Controls.Add(this.lblSumme);
            this.Controls.Add(this.lvBelege);
            this.Controls.Add(this.lblBelege);
            this.Controls.Add(this.grpUmsatz);
            this.MinimizeBox = false;
            this.Name = "VOPZahlung";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Auszahlung Inkasso zuordnen";
            this.grpUmsatz.ResumeLayout(false);
            this.grpUmsatz.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblDatum;
        private System.Windows.Forms.Label lblDatumWert;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblNameWert;
        private System.Windows.Forms.Label lblBetrag;
        private System.Windows.Forms.Label lblBetragWert;
        private System.Windows.Forms.Label lblReferenz;
        private System.Windows.Forms.Label lblReferenzWert;
        private System.Windows.Forms.Label lblZweck;
        private System.Windows.Forms.TextBox txtZweck;
        private System.Windows.Forms.GroupBox grpUmsatz;
        private System.Windows.Forms.Label lblBelege;
        private System.Windows.Forms.ListView lvBelege;
        private System.Windows.Forms.ColumnHeader colBeleg;
        private System.Windows.Forms.ColumnHeader colRechnung;
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.ColumnHeader colZE;
        private System.Windows.Forms.ColumnHeader colVorschuss;
        private System.Windows.Forms.ColumnHeader colUSt;
        private System.Windows.Forms.ColumnHeader colAuszahlung;
        private System.Windows.Forms.Label lblSumme;
        private System.Windows.Forms.Button btnSpeichern;
        private System.Windows.Forms.Button btnAbbrechen;
    }
}
