namespace TELVORIX._Helper
{
    partial class rechnungsdruckAGB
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
            this.lblAnzahl = new System.Windows.Forms.Label();
            this.lblBedingungen = new System.Windows.Forms.Label();
            this.tbUrl = new System.Windows.Forms.TextBox();
            this.lnkOeffnen = new System.Windows.Forms.LinkLabel();
            this.cbxAkzeptiert = new System.Windows.Forms.CheckBox();
            this.btnBeauftragen = new System.Windows.Forms.Button();
            this.btnAbbrechen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblAnzahl
            // 
            this.lblAnzahl.Location = new System.Drawing.Point(12, 12);
            this.lblAnzahl.Size = new System.Drawing.Size(456, 36);
            this.lblAnzahl.TabIndex = 0;
            this.lblAnzahl.Name = "lblAnzahl";
            // 
            // lblBedingungen
            // 
            this.lblBedingungen.Location = new System.Drawing.Point(12, 52);
            this.lblBedingungen.Size = new System.Drawing.Size(456, 20);
            this.lblBedingungen.Text = "Es gelten die Bedingungen des Druckservice:";
            this.lblBedingungen.TabIndex = 1;
            this.lblBedingungen.Name = "lblBedingungen";
            // 
            // tbUrl
            // 
            this.tbUrl.Location = new System.Drawing.Point(12, 75);
            this.tbUrl.Size = new System.Drawing.Size(456, 20);
            this.tbUrl.ReadOnly = true;
            this.tbUrl.TabIndex = 2;
            this.tbUrl.Name = "tbUrl";
            // 
            // lnkOeffnen
            // 
            this.lnkOeffnen.Location = new System.Drawing.Point(12, 100);
            this.lnkOeffnen.Size = new System.Drawing.Size(456, 20);
            this.lnkOeffnen.Text = "Bedingungen im Browser öffnen";
            this.lnkOeffnen.TabIndex = 3;
            this.lnkOeffnen.Name = "lnkOeffnen";
            this.lnkOeffnen.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkOeffnen_LinkClicked);
            // 
            // cbxAkzeptiert
            // 
            this.cbxAkzeptiert.Location = new System.Drawing.Point(12, 128);
            this.cbxAkzeptiert.Size = new System.Drawing.Size(456, 22);
            this.cbxAkzeptiert.Text = "Ich habe die Bedingungen gelesen und akzeptiere sie.";
            this.cbxAkzeptiert.TabIndex = 4;
            this.cbxAkzeptiert.Name = "cbxAkzeptiert";
            this.cbxAkzeptiert.CheckedChanged += new System.EventHandler(this.cbxAkzeptiert_CheckedChanged);
            // 
            // btnBeauftragen
            // 
            this.btnBeauftragen.Enabled = false;
            this.btnBeauftragen.Location = new System.Drawing.Point(278, 162);
            this.btnBeauftragen.Size = new System.Drawing.Size(92, 28);
            this.btnBeauftragen.Text = "Beauftragen";
            this.btnBeauftragen.TabIndex = 5;
            this.btnBeauftragen.UseVisualStyleBackColor = true;
            this.btnBeauftragen.Name = "btnBeauftragen";
            this.btnBeauftragen.Click += new System.EventHandler(this.btnBeauftragen_Click);
            // 
            // btnAbbrechen
            // 
            this.btnAbbrechen.Location = new System.Drawing.Point(376, 162);
            this.btnAbbrechen.Size = new System.Drawing.Size(92, 28);
            this.btnAbbrechen.Text = "Abbrechen";
            this.btnAbbrechen.TabIndex = 6;
            this.btnAbbrechen.UseVisualStyleBackColor = true;
            this.btnAbbrechen.Name = "btnAbbrechen";
            this.btnAbbrechen.Click += new System.EventHandler(this.btnAbbrechen_Click);
            // 
            // rechnungsdruckAGB
            // 
            this.CancelButton = this.btnAbbrechen;
            this.ClientSize = new System.Drawing.Size(480, 202);
            this.Controls.Add(this.lblAnzahl);
            this.Controls.Add(this.lblBedingungen);
            this.Controls.Add(this.tbUrl);
            this.Controls.Add(this.lnkOeffnen);
            this.Controls.Add(this.cbxAkzeptiert);
            this.Controls.Add(this.btnBeauftragen);
            this.Controls.Add(this.btnAbbrechen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "rechnungsdruckAGB";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Druckservice beauftragen";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblAnzahl;
        private System.Windows.Forms.Label lblBedingungen;
        private System.Windows.Forms.TextBox tbUrl;
        private System.Windows.Forms.LinkLabel lnkOeffnen;
        private System.Windows.Forms.CheckBox cbxAkzeptiert;
        private System.Windows.Forms.Button btnBeauftragen;
        private System.Windows.Forms.Button btnAbbrechen;
    }
}
