namespace PriveRel
{
    partial class csvImport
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
            this.lblDatei = new System.Windows.Forms.Label();
            this.txtDatei = new System.Windows.Forms.TextBox();
            this.btnDatei = new System.Windows.Forms.Button();
            this.lblKonto = new System.Windows.Forms.Label();
            this.txtKonto = new System.Windows.Forms.TextBox();
            this.lvVorschau = new System.Windows.Forms.ListView();
            this.colDatum = new System.Windows.Forms.ColumnHeader();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colBetrag = new System.Windows.Forms.ColumnHeader();
            this.colZweck = new System.Windows.Forms.ColumnHeader();
            this.colIban = new System.Windows.Forms.ColumnHeader();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnAbbrechen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblDatei
            // 
            this.lblDatei.AutoSize = true;
            this.lblDatei.Location = new System.Drawing.Point(12, 15);
            this.lblDatei.Name = "lblDatei";
            this.lblDatei.Size = new System.Drawing.Size(52, 13);
            this.lblDatei.TabIndex = 0;
            this.lblDatei.Text = "CSV-Datei";
            // 
            // txtDatei
            // 
            this.txtDatei.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDatei.Location = new System.Drawing.Point(110, 12);
            this.txtDatei.Name = "txtDatei";
            this.txtDatei.ReadOnly = true;
            this.txtDatei.Size = new System.Drawing.Size(540, 20);
            this.txtDatei.TabIndex = 1;
            // 
            // btnDatei
            // 
            this.btnDatei.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDatei.Location = new System.Drawing.Point(656, 10);
            this.btnDatei.Name = "btnDatei";
            this.btnDatei.Size = new System.Drawing.Size(96, 24);
            this.btnDatei.TabIndex = 2;
            this.btnDatei.Text = "Durchsuchen...";
            this.btnDatei.UseVisualStyleBackColor = true;
            this.btnDatei.Click += new System.EventHandler(this.btnDatei_Click);
            // 
            // lblKonto
            // 
            this.lblKonto.AutoSize = true;
            this.lblKonto.Location = new System.Drawing.Point(12, 43);
            this.lblKonto.Name = "lblKonto";
            this.lblKonto.Size = new System.Drawing.Size(92, 13);
            this.lblKonto.TabIndex = 3;
            this.lblKonto.Text = "Eigenes Konto (IBAN)";
            // 
            // txtKonto
            // 
            this.txtKonto.Location = new System.Drawing.Point(130, 40);
            this.txtKonto.Name = "txtKonto";
            this.txtKonto.Size = new System.Drawing.Size(220, 20);
            this.txtKonto.TabIndex = 4;
            // 
            // lvVorschau
            // 
            this.lvVorschau.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lvVorschau.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colDatum,
            this.colName,
            this.colBetrag,
            this.colZweck,
            this.colIban});
            this.lvVorschau.FullRowSelect = true;
            this.lvVorschau.GridLines = true;
            this.lvVorschau.HideSelection = false;
            this.lvVorschau.Location = new System.Drawing.Point(12, 70);
            this.lvVorschau.Name = "lvVorschau";
            this.lvVorschau.Size = new System.Drawing.Size(740, 300);
            this.lvVorschau.TabIndex = 5;
            this.lvVorschau.UseCompatibleStateImageBehavior = false;
            this.lvVorschau.View = System.Windows.Forms.View.Details;
            // 
            // colDatum
            // 
            this.colDatum.Text = "Datum";
            this.colDatum.Width = 80;
            // 
            // colName
            // 
            this.colName.Text = "Name";
            this.colName.Width = 150;
            // 
            // colBetrag
            // 
            this.colBetrag.Text = "Betrag";
            this.colBetrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colBetrag.Width = 80;
            // 
            // colZweck
            // 
            this.colZweck.Text = "Verwendungszweck";
            this.colZweck.Width = 260;
            // 
            // colIban
            // 
            this.colIban.Text = "IBAN";
            this.colIban.Width = 160;
            // 
            // lblStatus
            // 
            this.lblStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(12, 384);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(0, 13);
            this.lblStatus.TabIndex = 6;
            // 
            // btnImport
            // 
            this.btnImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnImport.Enabled = false;
            this.btnImport.Location = new System.Drawing.Point(576, 378);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(85, 25);
            this.btnImport.TabIndex = 7;
            this.btnImport.Text = "Importieren";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnAbbrechen
            // 
            this.btnAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAbbrechen.Location = new System.Drawing.Point(667, 378);
            this.btnAbbrechen.Name = "btnAbbrechen";
            this.btnAbbrechen.Size = new System.Drawing.Size(85, 25);
            this.btnAbbrechen.TabIndex = 8;
            this.btnAbbrechen.Text = "Abbrechen";
            this.btnAbbrechen.UseVisualStyleBackColor = true;
            this.btnAbbrechen.Click += new System.EventHandler(this.btnAbbrechen_Click);
            // 
            // csvImport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnAbbrechen;
            this.ClientSize = new System.Drawing.Size(764, 415);
            this.Controls.Add(this.btnAbbrechen);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.lvVorschau);
            this.Controls.Add(this.txtKonto);
            this.Controls.Add(this.lblKonto);
            this.Controls.Add(this.btnDatei);
            this.Controls.Add(this.txtDatei);
            this.Controls.Add(this.lblDatei);
            this.MinimizeBox = false;
            this.Name = "csvImport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Umsätze aus CSV-Datei importieren";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblDatei;
        private System.Windows.Forms.TextBox txtDatei;
        private System.Windows.Forms.Button btnDatei;
        private System.Windows.Forms.Label lblKonto;
        private System.Windows.Forms.TextBox txtKonto;
        private System.Windows.Forms.ListView lvVorschau;
        private System.Windows.Forms.ColumnHeader colDatum;
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.ColumnHeader colBetrag;
        private System.Windows.Forms.ColumnHeader colZweck;
        private System.Windows.Forms.ColumnHeader colIban;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Button btnAbbrechen;
    }
}
