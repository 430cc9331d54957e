namespace PriveRel
{
    partial class exportForm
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
            this.lblKonto = new System.Windows.Forms.Label();
            this.cbKonto = new System.Windows.Forms.ComboBox();
            this.lblVon = new System.Windows.Forms.Label();
            this.dtpVon = new System.Windows.Forms.DateTimePicker();
            this.lblBis = new System.Windows.Forms.Label();
            this.dtpBis = new System.Windows.Forms.DateTimePicker();
            this.btnAnzeigen = new System.Windows.Forms.Button();
            this.btnPdf = new System.Windows.Forms.Button();
            this.lvExport = new System.Windows.Forms.ListView();
            this.colDatum = new System.Windows.Forms.ColumnHeader();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colArt = new System.Windows.Forms.ColumnHeader();
            this.colBeleg = new System.Windows.Forms.ColumnHeader();
            this.colBelegdatum = new System.Windows.Forms.ColumnHeader();
            this.colKunde = new System.Windows.Forms.ColumnHeader();
            this.colBetrag = new System.Windows.Forms.ColumnHeader();
            this.colSkonto = new System.Windows.Forms.ColumnHeader();
            this.colMahnkosten = new System.Windows.Forms.ColumnHeader();
            this.colUeberzahlung = new System.Windows.Forms.ColumnHeader();
            this.colGutschrift = new System.Windows.Forms.ColumnHeader();
            this.colSachkonto = new System.Windows.Forms.ColumnHeader();
            this.colSaldo = new System.Windows.Forms.ColumnHeader();
            this.lblAnzahl = new System.Windows.Forms.Label();
            this.btnSchliessen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblKonto
            // 
            this.lblKonto.AutoSize = true;
            this.lblKonto.Location = new System.Drawing.Point(12, 16);
            this.lblKonto.Name = "lblKonto";
            this.lblKonto.Size = new System.Drawing.Size(30, 13);
            this.lblKonto.TabIndex = 0;
            this.lblKonto.Text = "Konto";
            // 
            // cbKonto
            // 
            this.cbKonto.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbKonto.FormattingEnabled = true;
            this.cbKonto.Location = new System.Drawing.Point(60, 12);
            this.cbKonto.Name = "cbKonto";
            this.cbKonto.Size = new System.Drawing.Size(200, 21);
            this.cbKonto.TabIndex = 1;
            // 
            // lblVon
            // 
            this.lblVon.AutoSize = true;
            this.lblVon.Location = new System.Drawing.Point(276, 16);
            this.lblVon.Name = "lblVon";
            this.lblVon.Size = new System.Drawing.Size(90, 13);
            this.lblVon.TabIndex = 2;
            this.lblVon.Text = "Buchungstag von";
            // 
            // dtpVon
            // 
            this.dtpVon.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpVon.Location = new System.Drawing.Point(370, 12);
            this.dtpVon.Name = "dtpVon";
            this.dtpVon.Size = new System.Drawing.Size(100, 20);
            this.dtpVon.TabIndex = 3;
            // 
            // lblBis
            // 
            this.lblBis.AutoSize = true;
            this.lblBis.Location = new System.Drawing.Point(478, 16);
            this.lblBis.Name = "lblBis";
            this.lblBis.Size = new System.Drawing.Size(20, 13);
            this.lblBis.TabIndex = 4;
            this.lblBis.Text = "bis";
            // 
            // dtpBis
            // 
            this.dtpBis.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpBis.Location = new System.Drawing.Point(502, 12);
            this.dtpBis.Name = "dtpBis";
            this.dtpBis.Size = new System.Drawing.Size(100, 20);
            this.dtpBis.TabIndex = 5;
            // 
            // btnAnzeigen
            // 
            this.btnAnzeigen.Location = new System.Drawing.Point(616, 10);
            this.btnAnzeigen.Name = "btnAnzeigen";
            this.btnAnzeigen.Size = new System.Drawing.Size(85, 25);
            this.btnAnzeigen.TabIndex = 6;
            this.btnAnzeigen.Text = "Anzeigen";
            this.btnAnzeigen.UseVisualStyleBackColor = true;
            this.btnAnzeigen.Click += new System.EventHandler(this.btnAnzeigen_Click);
            // 
            // btnPdf
            // 
            this.btnPdf.Enabled = false;
            this.btnPdf.Location = new System.Drawing.Point(707, 10);
            this.btnPdf.Name = "btnPdf";
            this.btnPdf.Size = new System.Drawing.Size(100, 25);
            this.btnPdf.TabIndex = 7;
            this.btnPdf.Text = "PDF erstellen";
            this.btnPdf.UseVisualStyleBackColor = true;
            this.btnPdf.Click += new System.EventHandler(this.btnPdf_Click);
            // 
            // lvExport
            // 
            this.lvExport.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colDatum,
            this.colName,
            this.colArt,
            this.colBeleg,
            this.colBelegdatum,
            this.colKunde,
            this.colBetrag,
            this.colSkonto,
            this.colMahnkosten,
            this.colUeberzahlung,
            this.colGutschrift,
            this.colSachkonto,
            this.colSaldo});
            this.lvExport.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lvExport.FullRowSelect = true;
            this.lvExport.GridLines = true;
            this.lvExport.HideSelection = false;
            this.lvExport.Location = new System.Drawing.Point(12, 42);
            this.lvExport.Name = "lvExport";
            this.lvExport.Size = new System.Drawing.Size(1060, 460);
            this.lvExport.TabIndex = 8;
            this.lvExport.UseCompatibleStateImageBehavior = false;
            this.lvExport.View = System.Windows.Forms.View.Details;
            // 
            // colDatum
            // 
            this.colDatum.Text = "Buchungstag";
            this.colDatum.Width = 75;
            // 
            // colName
            // 
            this.colName.Text = "Name";
            this.colName.Width = 130;
            // 
            // colArt
            // 
            this.colArt.Text = "Art";
            this.colArt.Width = 95;
            // 
            // colBeleg
            // 
            this.colBeleg.Text = "Beleg";
            this.colBeleg.Width = 80;
            // 
            // colBelegdatum
            // 
            this.colBelegdatum.Text = "Belegdatum";
            this.colBelegdatum.Width = 75;
            // 
            // colKunde
            // 
            this.colKunde.Text = "Kunde";
            this.colKunde.Width = 65;
            // 
            // colBetrag
            // 
            this.colBetrag.Text = "Betrag";
            this.colBetrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colBetrag.Width = 70;
            // 
            // colSkonto
            // 
            this.colSkonto.Text = "Skonto";
            this.colSkonto.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colSkonto.Width = 55;
            // 
            // colMahnkosten
            // 
            this.colMahnkosten.Text = "Mahnkosten";
            this.colMahnkosten.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colMahnkosten.Width = 65;
            // 
            // colUeberzahlung
            // 
            this.colUeberzahlung.Text = "Überzahlung";
            this.colUeberzahlung.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colUeberzahlung.Width = 70;
            // 
            // colGutschrift
            // 
            this.colGutschrift.Text = "Gutschrift";
            this.colGutschrift.Width = 90;
            // 
            // colSachkonto
            // 
            this.colSachkonto.Text = "Sachkonto";
            this.colSachkonto.Width = 65;
            // 
            // colSaldo
            // 
            this.colSaldo.Text = "Saldo";
            this.colSaldo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colSaldo.Width = 75;
            // 
            // lblAnzahl
            // 
            this.lblAnzahl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblAnzahl.AutoSize = true;
            this.lblAnzahl.Location = new System.Drawing.Point(12, 515);
            this.lblAnzahl.Name = "lblAnzahl";
            this.lblAnzahl.Size = new System.Drawing.Size(300, 13);
            this.lblAnzahl.TabIndex = 9;
            this.lblAnzahl.Text = "";
            // 
            // btnSchliessen
            // 
            this.btnSchliessen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSchliessen.Location = new System.Drawing.Point(987, 510);
            this.btnSchliessen.Name = "btnSchliessen";
            this.btnSchliessen.Size = new System.Drawing.Size(85, 25);
            this.btnSchliessen.TabIndex = 10;
            this.btnSchliessen.Text = "Schließen";
            this.btnSchliessen.UseVisualStyleBackColor = true;
            this.btnSchliessen.Click += new System.EventHandler(this.btnSchliessen_Click);
            // 
            // exportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnSchliessen;
            this.ClientSize = new System.Drawing.Size(1084, 545);
            this.Controls.Add(this.btnSchliessen);
            this.Controls.Add(this.lblAnzahl);
            this.Controls.Add(this.lvExport);
            this.Controls.Add(this.btnPdf);
            this.Controls.Add(this.btnAnzeigen);
            this.Controls.Add(this.dtpBis);
            this.Controls.Add(this.lblBis);
            this.Controls.Add(this.dtpVon);
            this.Controls.Add(this.lblVon);
            this.Controls.Add(this.cbKonto);
            this.Controls.Add(this.lblKonto);
            this.MinimizeBox = false;
            this.Name = "exportForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Export Kontoumsätze";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblKonto;
        private System.Windows.Forms.ComboBox cbKonto;
        private System.Windows.Forms.Label lblVon;
        private System.Windows.Forms.DateTimePicker dtpVon;
        private System.Windows.Forms.Label lblBis;
        private System.Windows.Forms.DateTimePicker dtpBis;
        private System.Windows.Forms.Button btnAnzeigen;
        private System.Windows.Forms.Button btnPdf;
        private System.Windows.Forms.ListView lvExport;
        private System.Windows.Forms.ColumnHeader colDatum;
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.ColumnHeader colArt;
        private System.Windows.Forms.ColumnHeader colBeleg;
        private System.Windows.Forms.ColumnHeader colBelegdatum;
        private System.Windows.Forms.ColumnHeader colKunde;
        private System.Windows.Forms.ColumnHeader colBetrag;
        private System.Windows.Forms.ColumnHeader colSkonto;
        private System.Windows.Forms.ColumnHeader colMahnkosten;
        private System.Windows.Forms.ColumnHeader colUeberzahlung;
        private System.Windows.Forms.ColumnHeader colGutschrift;
        private System.Windows.Forms.ColumnHeader colSachkonto;
        private System.Windows.Forms.ColumnHeader colSaldo;
        private System.Windows.Forms.Label lblAnzahl;
        private System.Windows.Forms.Button btnSchliessen;
    }
}
