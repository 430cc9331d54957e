namespace TELVORIX._Forms
{
    partial class zahlungseingang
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

        #region Vom Windows Form-Designer generierter Code

        private void InitializeComponent()
        {
            this.lblRechnung = new System.Windows.Forms.Label();
            this.lblBetrag = new System.Windows.Forms.Label();
            this.lvZahlungen = new System.Windows.Forms.ListView();
            this.colDatum = new System.Windows.Forms.ColumnHeader();
            this.colBetrag = new System.Windows.Forms.ColumnHeader();
            this.colZahlungsart = new System.Windows.Forms.ColumnHeader();
            this.colHinweis = new System.Windows.Forms.ColumnHeader();
            this.lblSumme = new System.Windows.Forms.Label();
            this.btnSchliessen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblRechnung
            // 
            this.lblRechnung.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblRechnung.Location = new System.Drawing.Point(12, 10);
            this.lblRechnung.Name = "lblRechnung";
            this.lblRechnung.Size = new System.Drawing.Size(536, 18);
            this.lblRechnung.TabIndex = 0;
            // 
            // lblBetrag
            // 
            this.lblBetrag.Location = new System.Drawing.Point(12, 30);
            this.lblBetrag.Name = "lblBetrag";
            this.lblBetrag.Size = new System.Drawing.Size(536, 18);
            this.lblBetrag.TabIndex = 1;
            // 
            // lvZahlungen
            // 
            this.lvZahlungen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colDatum,
            this.colBetrag,
            this.colZahlungsart,
            this.colHinweis});
            this.lvZahlungen.FullRowSelect = true;
            this.lvZahlungen.Location = new System.Drawing.Point(12, 52);
            this.lvZahlungen.Name = "lvZahlungen";
            this.lvZahlungen.Size = new System.Drawing.Size(536, 200);
            this.lvZahlungen.TabIndex = 2;
            this.lvZahlungen.UseCompatibleStateImageBehavior = false;
            this.lvZahlungen.View = System.Windows.Forms.View.Details;
            // 
            // colDatum
            // 
            this.colDatum.Text = "Datum";
            this.colDatum.Width = 80;
            // 
            // colBetrag
            // 
            this.colBetrag.Text = "Betrag";
            this.colBetrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colBetrag.Width = 90;
            // 
            // colZahlungsart
            // 
            this.colZahlungsart.Text = "Zahlungsart";
            this.colZahlungsart.Width = 130;
            // 
            // colHinweis
            // 
            this.colHinweis.Text = "Hinweis";
            this.colHinweis.Width = 210;
            // 
            // lblSumme
            // 
            this.lblSumme.Location = new System.Drawing.Point(12, 262);
            this.lblSumme.Name = "lblSumme";
            this.lblSumme.Size = new System.Drawing.Size(400, 18);
            this.lblSumme.TabIndex = 3;
            // 
            // btnSchliessen
            // 
            this.btnSchliessen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnSchliessen.Location = new System.Drawing.Point(464, 258);
            this.btnSchliessen.Name = "btnSchliessen";
            this.btnSchliessen.Size = new System.Drawing.Size(84, 26);
            this.btnSchliessen.TabIndex = 4;
            this.btnSchliessen.Text = "Schließen";
            this.btnSchliessen.UseVisualStyleBackColor = true;
            this.btnSchliessen.Click += new System.EventHandler(this.btnSchliessen_Click);
            // 
            // zahlungseingang
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnSchliessen;
            this.ClientSize = new System.Drawing.Size(560, 296);
            this.Controls.Add(this.lblRechnung);
            this.Controls.Add(this.lblBetrag);
            this.Controls.Add(this.lvZahlungen);
            this.Controls.Add(this.lblSumme);
            this.Controls.Add(this.btnSchliessen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "zahlungseingang";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Zahlungseingänge";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblRechnung;
        private System.Windows.Forms.Label lblBetrag;
        private System.Windows.Forms.ListView lvZahlungen;
        private System.Windows.Forms.ColumnHeader colDatum;
        private System.Windows.Forms.ColumnHeader colBetrag;
        private System.Windows.Forms.ColumnHeader colZahlungsart;
        private System.Windows.Forms.ColumnHeader colHinweis;
        private System.Windows.Forms.Label lblSumme;
        private System.Windows.Forms.Button btnSchliessen;
    }
}
