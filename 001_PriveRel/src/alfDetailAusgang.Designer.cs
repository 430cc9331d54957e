namespace PriveRel
{
    partial class alfDetailAusgang
    {
        private void InitializeComponent()
        {
            this.lblWErstattung = new System.Windows.Forms.Label();
            this.txtErstattung = new System.Windows.Forms.TextBox();
            this.lblWAusbuchung = new System.Windows.Forms.Label();
            this.txtAusbuchung = new System.Windows.Forms.TextBox();
            this.lblWKosten = new System.Windows.Forms.Label();
            this.txtKosten = new System.Windows.Forms.TextBox();
            this.chkGutschrift = new System.Windows.Forms.CheckBox();
            this.grpWerte.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblWErstattung
            // 
            this.lblWErstattung.AutoSize = true;
            this.lblWErstattung.Location = new System.Drawing.Point(10, 27);
            this.lblWErstattung.Name = "lblWErstattung";
            this.lblWErstattung.Size = new System.Drawing.Size(60, 13);
            this.lblWErstattung.TabIndex = 13;
            this.lblWErstattung.Text = "Erstattung";
            // 
            // txtErstattung
            // 
            this.txtErstattung.Location = new System.Drawing.Point(130, 24);
            this.txtErstattung.Name = "txtErstattung";
            this.txtErstattung.Size = new System.Drawing.Size(120, 20);
            this.txtErstattung.TabIndex = 14;
            this.txtErstattung.Leave += new System.EventHandler(this.txtWert_Leave);
            // 
            // lblWAusbuchung
            // 
            this.lblWAusbuchung.AutoSize = true;
            this.lblWAusbuchung.Location = new System.Drawing.Point(10, 55);
            this.lblWAusbuchung.Name = "lblWAusbuchung";
            this.lblWAusbuchung.Size = new System.Drawing.Size(90, 13);
            this.lblWAusbuchung.TabIndex = 15;
            this.lblWAusbuchung.Text = "Rücklastschrift";
            // 
            // txtAusbuchung
            // 
            this.txtAusbuchung.Location = new System.Drawing.Point(130, 52);
            this.txtAusbuchung.Name = "txtAusbuchung";
            this.txtAusbuchung.Size = new System.Drawing.Size(120, 20);
            this.txtAusbuchung.TabIndex = 16;
            this.txtAusbuchung.Leave += new System.EventHandler(this.txtWert_Leave);
            // 
            // lblWKosten
            // 
            this.lblWKosten.AutoSize = true;
            this.lblWKosten.Location = new System.Drawing.Point(10, 83);
            this.lblWKosten.Name = "lblWKosten";
            this.lblWKosten.Size = new System.Drawing.Size(84, 13);
            this.lblWKosten.TabIndex = 17;
            this.lblWKosten.Text = "Rücklastkosten";
            // 
            // txtKosten
            // 
            this.txtKosten.Location = new System.Drawing.Point(130, 80);
            this.txtKosten.Name = "txtKosten";
            this.txtKosten.Size = new System.Drawing.Size(120, 20);
            this.txtKosten.TabIndex = 18;
            this.txtKosten.Leave += new System.EventHandler(this.txtWert_Leave);
            // 
            // chkGutschrift
            // 
            this.chkGutschrift.AutoSize = true;
            this.chkGutschrift.Location = new System.Drawing.Point(10, 110);
            this.chkGutschrift.Name = "chkGutschrift";
            this.chkGutschrift.Size = new System.Drawing.Size(146, 17);
            this.chkGutschrift.TabIndex = 19;
            this.chkGutschrift.Text = "Gutschrift ausgezahlt";
            this.chkGutschrift.UseVisualStyleBackColor = true;
            this.chkGutschrift.Leave += new System.EventHandler(this.txtWert_Leave);
            // 
            // grpWerte
            // 
            this.grpWerte.Controls.Add(this.lblWErstattung);
            this.grpWerte.Controls.Add(this.txtErstattung);
            this.grpWerte.Controls.Add(this.lblWAusbuchung);
            this.grpWerte.Controls.Add(this.txtAusbuchung);
            this.grpWerte.Controls.Add(this.lblWKosten);
            this.grpWerte.Controls.Add(this.txtKosten);
            this.grpWerte.Controls.Add(this.chkGutschrift);
            // 
            // alfDetailAusgang
            // 
            this.Name = "alfDetailAusgang";
            this.Text = "Zahlungsausgang zuordnen";
            this.grpWerte.ResumeLayout(false);
            this.grpWerte.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblWErstattung;
        private System.Windows.Forms.TextBox txtErstattung;
        private System.Windows.Forms.Label lblWAusbuchung;
        private System.Windows.Forms.TextBox txtAusbuchung;
        private System.Windows.Forms.Label lblWKosten;
        private System.Windows.Forms.TextBox txtKosten;
        private System.Windows.Forms.CheckBox chkGutschrift;
    }
}
