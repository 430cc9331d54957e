namespace PriveRel
{
    partial class ALFlog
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
            this.lblVon = new System.Windows.Forms.Label();
            this.dtpVon = new System.Windows.Forms.DateTimePicker();
            this.lblBis = new System.Windows.Forms.Label();
            this.dtpBis = new System.Windows.Forms.DateTimePicker();
            this.cbAnsicht = new System.Windows.Forms.ComboBox();
            this.btnAnzeigen = new System.Windows.Forms.Button();
            this.lvLog = new System.Windows.Forms.ListView();
            this.colAbgleich = new System.Windows.Forms.ColumnHeader();
            this.colDatum = new System.Windows.Forms.ColumnHeader();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colUmsatz = new System.Windows.Forms.ColumnHeader();
            this.colBetrag = new System.Windows.Forms.ColumnHeader();
            this.colArt = new System.Windows.Forms.ColumnHeader();
            this.colAuftrag = new System.Windows.Forms.ColumnHeader();
            this.colKonto = new System.Windows.Forms.ColumnHeader();
            this.colZweck = new System.Windows.Forms.ColumnHeader();
            this.lblAnzahl = new System.Windows.Forms.Label();
            this.btnSchliessen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblVon
            // 
            this.lblVon.AutoSize = true;
            this.lblVon.Location = new System.Drawing.Point(12, 16);
            this.lblVon.Name = "lblVon";
            this.lblVon.Size = new System.Drawing.Size(90, 13);
            this.lblVon.TabIndex = 0;
            this.lblVon.Text = "Abgeglichen von";
            // 
            // dtpVon
            // 
            this.dtpVon.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpVon.Location = new System.Drawing.Point(110, 12);
            this.dtpVon.Name = "dtpVon";
            this.dtpVon.Size = new System.Drawing.Size(100, 20);
            this.dtpVon.TabIndex = 1;
            // 
            // lblBis
            // 
            this.lblBis.AutoSize = true;
            this.lblBis.Location = new System.Drawing.Point(218, 16);
            this.lblBis.Name = "lblBis";
            this.lblBis.Size = new System.Drawing.Size(20, 13);
            this.lblBis.TabIndex = 2;
            this.lblBis.Text = "bis";
            // 
            // dtpBis
            // 
            this.dtpBis.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpBis.Location = new System.Drawing.Point(242, 12);
            this.dtpBis.Name = "dtpBis";
            this.dtpBis.Size = new System.Drawing.Size(100, 20);
            this.dtpBis.TabIndex = 3;
            // 
            // cbAnsicht
            // 
            this.cbAnsicht.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAnsicht.FormattingEnabled = true;
            this.cbAnsicht.Items.AddRange(new object[] {"Verbuchte Zahlungen", "Nicht verbuchte Umsätze"});
            this.cbAnsicht.Location = new System.Drawing.Point(356, 12);
            this.cbAnsicht.Name = "cbAnsicht";
            this.cbAnsicht.Size = new System.Drawing.Size(200, 21);
            this.cbAnsicht.TabIndex = 4;
            // 
            // btnAnzeigen
            // 
            this.btnAnzeigen.Location = new System.Drawing.Point(566, 10);
            this.btnAnzeigen.Name = "btnAnzeigen";
            this.btnAnzeigen.Size = new System.Drawing.Size(85, 25);
            this.btnAnzeigen.TabIndex = 5;
            this.btnAnzeigen.Text = "Anzeigen";
            this.btnAnzeigen.UseVisualStyleBackColor = true;
            this.btnAnzeigen.Click += new System.EventHandler(this.btnAnzeigen_Click);
            // 
            // lvLog
            // 
            this.lvLog.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colAbgleich,
            this.colDatum,
            this.colName,
            this.colUmsatz,
            this.colBetrag,
            this.colArt,
            this.colAuftrag,
            this.colKonto,
            this.colZweck});
            this.lvLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lvLog.FullRowSelect = true;
            this.lvLog.GridLines = true;
            this.lvLog.HideSelection = false;
            this.lvLog.Location = new System.Drawing.Point(12, 42);
            this.lvLog.Name = "lvLog";
            this.lvLog.Size = new System.Drawing.Size(1060, 460);
            this.lvLog.TabIndex = 6;
            this.lvLog.UseCompatibleStateImageBehavior = false;
            this.lvLog.View = System.Windows.Forms.View.Details;
            // 
            // colAbgleich
            // 
            this.colAbgleich.Text = "Abgleich";
            this.colAbgleich.Width = 110;
            // 
            // colDatum
            // 
            this.colDatum.Text = "Buchungsdatum";
            this.colDatum.Width = 85;
            // 
            // colName
            // 
            this.colName.Text = "Name";
            this.colName.Width = 140;
            // 
            // colUmsatz
            // 
            this.colUmsatz.Text = "Umsatz";
            this.colUmsatz.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colUmsatz.Width = 80;
            // 
            // colBetrag
            // 
            this.colBetrag.Text = "Gebucht";
            this.colBetrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colBetrag.Width = 80;
            // 
            // colArt
            // 
            this.colArt.Text = "Art";
            this.colArt.Width = 130;
            // 
            // colAuftrag
            // 
            this.colAuftrag.Text = "Auftrag";
            this.colAuftrag.Width = 90;
            // 
            // colKonto
            // 
            this.colKonto.Text = "Sachkonto";
            this.colKonto.Width = 75;
            // 
            // colZweck
            // 
            this.colZweck.Text = "Verwendungszweck";
            this.colZweck.Width = 250;
            // 
            // lblAnzahl
            // 
            this.lblAnzahl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblAnzahl.AutoSize = true;
            this.lblAnzahl.Location = new System.Drawing.Point(12, 515);
            this.lblAnzahl.Name = "lblAnzahl";
            this.lblAnzahl.Size = new System.Drawing.Size(200, 13);
            this.lblAnzahl.TabIndex = 7;
            this.lblAnzahl.Text = "";
            // 
            // btnSchliessen
            // 
            this.btnSchliessen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSchliessen.Location = new System.Drawing.Point(987, 510);
            this.btnSchliessen.Name = "btnSchliessen";
            this.btnSchliessen.Size = new System.Drawing.Size(85, 25);
            this.btnSchliessen.TabIndex = 8;
            this.btnSchliessen.Text = "Schließen";
            this.btnSchliessen.UseVisualStyleBackColor = true;
            this.btnSchliessen.Click += new System.EventHandler(this.btnSchliessen_Click);
            // 
            // ALFlog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnSchliessen;
            this.ClientSize = new System.Drawing.Size(1084, 545);
            this.Controls.Add(this.btnSchliessen);
            this.Controls.Add(this.lblAnzahl);
            this.Controls.Add(this.lvLog);
            this.Controls.Add(this.btnAnzeigen);
            this.Controls.Add(this.cbAnsicht);
            this.Controls.Add(this.dtpBis);
            this.Controls.Add(this.lblBis);
            this.Controls.Add(this.dtpVon);
            this.Controls.Add(this.lblVon);
            this.MinimizeBox = false;
            this.Name = "ALFlog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Protokoll Zahlungsabgleich";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblVon;
        private System.Windows.Forms.DateTimePicker dtpVon;
        private System.Windows.Forms.Label lblBis;
        private System.Windows.Forms.DateTimePicker dtpBis;
        private System.Windows.Forms.ComboBox cbAnsicht;
        private System.Windows.Forms.Button btnAnzeigen;
        private System.Windows.Forms.ListView lvLog;
        private System.Windows.Forms.ColumnHeader colAbgleich;
        private System.Windows.Forms.ColumnHeader colDatum;
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.ColumnHeader colUmsatz;
        private System.Windows.Forms.ColumnHeader colBetrag;
        private System.Windows.Forms.ColumnHeader colArt;
        private System.Windows.Forms.ColumnHeader colAuftrag;
        private System.Windows.Forms.ColumnHeader colKonto;
        private System.Windows.Forms.ColumnHeader colZweck;
        private System.Windows.Forms.Label lblAnzahl;
        private System.Windows.Forms.Button btnSchliessen;
    }
}
