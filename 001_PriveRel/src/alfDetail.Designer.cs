namespace PriveRel
{
    partial class alfDetail
    {
        private void InitializeComponent()
        {
            this.lblWBetrag = new System.Windows.Forms.Label();
            this.txtBetrag = new System.Windows.Forms.TextBox();
            this.lblWSkonto = new System.Windows.Forms.Label();
            this.txtSkonto = new System.Windows.Forms.TextBox();
            this.lblWMahnkosten = new System.Windows.Forms.Label();
            this.txtMahnkosten = new System.Windows.Forms.TextBox();
            this.lblWUeberzahlung = new System.Windows.Forms.Label();
            this.txtUeberzahlung = new System.Windows.Forms.TextBox();
            this.lblWRundung = new System.Windows.Forms.Label();
            this.txtRundung = new System.Windows.Forms.TextBox();
            this.grpWerte.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblWBetrag
            // 
            this.lblWBetrag.AutoSize = true;
            this.lblWBetrag.Location = new System.Drawing.Point(10, 27);
            this.lblWBetrag.Name = "lblWBetrag";
            this.lblWBetrag.Size = new System.Drawing.Size(90, 13);
            this.lblWBetrag.TabIndex = 13;
            this.lblWBetrag.Text = "Betrag Rechnung";
            // 
            // txtBetrag
            // 
            this.txtBetrag.Location = new System.Drawing.Point(130, 24);
            this.txtBetrag.Name = "txtBetrag";
            this.txtBetrag.Size = new System.Drawing.Size(120, 20);
            this.txtBetrag.TabIndex = 14;
            this.txtBetrag.Leave += new System.EventHandler(this.txtWert_Leave);
            // 
            // lblWSkonto
            // 
            this.lblWSkonto.AutoSize = true;
            this.lblWSkonto.Location = new System.Drawing.Point(10, 55);
            this.lblWSkonto.Name = "lblWSkonto";
            this.lblWSkonto.Size = new System.Drawing.Size(36, 13);
            this.lblWSkonto.TabIndex = 15;
            this.lblWSkonto.Text = "Skonto";
            // 
            // txtSkonto
            // 
            this.txtSkonto.Location = new System.Drawing.Point(130, 52);
            this.txtSkonto.Name = "txtSkonto";
            this.txtSkonto.Size = new System.Drawing.Size(120, 20);
            this.txtSkonto.TabIndex = 16;
            this.txtSkonto.Leave += new System.EventHandler(this.txtWert_Leave);
            // 
            // lblWMahnkosten
            // 
            this.lblWMahnkosten.AutoSize = true;
            this.lblWMahnkosten.Location = new System.Drawing.Point(10, 83);
            this.lblWMahnkosten.Name = "lblWMahnkosten";
            this.lblWMahnkosten.Size = new System.Drawing.Size(60, 13);
            this.lblWMahnkosten.TabIndex = 17;
            this.lblWMahnkosten.Text = "Mahnkosten";
            // 
            // txtMahnkosten
            // 
            this.txtMahnkosten.Location = new System.Drawing.Point(130, 80);
            this.txtMahnkosten.Name = "txtMahnkosten";
            this.txtMahnkosten.Size = new System.Drawing.Size(120, 20);
            this.txtMahnkosten.TabIndex = 18;
            this.txtMahnkosten.Leave += new System.EventHandler(this.txtWert_Leave);
            // 
            // lblWUeberzahlung
            // 
            this.lblWUeberzahlung.AutoSize = true;
            this.lblWUeberzahlung.Location = new System.Drawing.Point(10, 111);
            this.lblWUeberzahlung.Name = "lblWUeberzahlung";
            this.lblWUeberzahlung.Size = new System.Drawing.Size(66, 13);
            this.lblWUeberzahlung.TabIndex = 19;
            this.lblWUeberzahlung.Text = "Überzahlung";
            // 
            // txtUeberzahlung
            // 
            this.txtUeberzahlung.Location = new System.Drawing.Point(130, 108);
            this.txtUeberzahlung.Name = "txtUeberzahlung";
            this.txtUeberzahlung.Size = new System.Drawing.Size(120, 20);
            this.txtUeberzahlung.TabIndex = 20;
            this.txtUeberzahlung.Leave += new System.EventHandler(this.txtWert_Leave);
            // 
            // lblWRundung
            // 
            this.lblWRundung.AutoSize = true;
            this.lblWRundung.Location = new System.Drawing.Point(10, 139);
            this.lblWRundung.Name = "lblWRundung";
            this.lblWRundung.Size = new System.Drawing.Size(102, 13);
            this.lblWRundung.TabIndex = 21;
            this.lblWRundung.Text = "Rundungsdifferenz";
            // 
            // txtRundung
            // 
            this.txtRundung.Location = new System.Drawing.Point(130, 136);
            this.txtRundung.Name = "txtRundung";
            this.txtRundung.Size = new System.Drawing.Size(120, 20);
            this.txtRundung.TabIndex = 22;
            this.txtRundung.Leave += new System.EventHandler(this.txtWert_Leave);
            // 
            // grpWerte
            // 
            this.grpWerte.Controls.Add(this.lblWBetrag);
            this.grpWerte.Controls.Add(this.txtBetrag);
            this.grpWerte.Controls.Add(this.lblWSkonto);
            this.grpWerte.Controls.Add(this.txtSkonto);
            this.grpWerte.Controls.Add(this.lblWMahnkosten);
            this.grpWerte.Controls.Add(this.txtMahnkosten);
            this.grpWerte.Controls.Add(this.lblWUeberzahlung);
            this.grpWerte.Controls.Add(this.txtUeberzahlung);
            this.grpWerte.Controls.Add(this.lblWRundung);
            this.grpWerte.Controls.Add(this.txtRundung);
            // 
            // lblSuche
            // 
            this.lblSuche.Text = "Weitere offene Bestellung suchen (Auftrag, Rechnung, Kunde, Name)";
            // 
            // alfDetail
            // 
            this.Name = "alfDetail";
            this.Text = "Umsatz zuordnen";
            this.grpWerte.ResumeLayout(false);
            this.grpWerte.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblWBetrag;
        private System.Windows.Forms.TextBox txtBetrag;
        private System.Windows.Forms.Label lblWSkonto;
        private System.Windows.Forms.TextBox txtSkonto;
        private System.Windows.Forms.Label lblWMahnkosten;
        private System.Windows.Forms.TextBox txtMahnkosten;
        private System.Windows.Forms.Label lblWUeberzahlung;
        private System.Windows.Forms.TextBox txtUeberzahlung;
        private System.Windows.Forms.Label lblWRundung;
        private System.Windows.Forms.TextBox txtRundung;
    }
}
