namespace TELVORIX
{
    partial class ZahlungserrinerungAuswahl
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
            this.lblVersandArt = new System.Windows.Forms.Label();
            this.cbVersandArt = new System.Windows.Forms.ComboBox();
            this.cbxRechnung = new System.Windows.Forms.CheckBox();
            this.lblVorlage = new System.Windows.Forms.Label();
            this.cbVorlage = new System.Windows.Forms.ComboBox();
            this.cbxCC = new System.Windows.Forms.CheckBox();
            this.lblCC = new System.Windows.Forms.Label();
            this.tbCC = new System.Windows.Forms.TextBox();
            this.btnSenden = new System.Windows.Forms.Button();
            this.btnAbbrechen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblVersandArt
            // 
            this.lblVersandArt.Location = new System.Drawing.Point(12, 15);
            this.lblVersandArt.Size = new System.Drawing.Size(130, 20);
            this.lblVersandArt.Text = "Versandart";
            this.lblVersandArt.TabIndex = 0;
            this.lblVersandArt.Name = "lblVersandArt";
            // 
            // cbVersandArt
            // 
            this.cbVersandArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVersandArt.Location = new System.Drawing.Point(150, 12);
            this.cbVersandArt.Size = new System.Drawing.Size(258, 21);
            this.cbVersandArt.TabIndex = 1;
            this.cbVersandArt.Name = "cbVersandArt";
            this.cbVersandArt.Items.AddRange(new object[] {"per E-Mail", "per Post"});
            // 
            // cbxRechnung
            // 
            this.cbxRechnung.Location = new System.Drawing.Point(12, 45);
            this.cbxRechnung.Size = new System.Drawing.Size(300, 22);
            this.cbxRechnung.Text = "Rechnung beilegen";
            this.cbxRechnung.TabIndex = 2;
            this.cbxRechnung.Name = "cbxRechnung";
            this.cbxRechnung.CheckedChanged += new System.EventHandler(this.cbxRechnung_CheckedChanged);
            // 
            // lblVorlage
            // 
            this.lblVorlage.Location = new System.Drawing.Point(30, 76);
            this.lblVorlage.Size = new System.Drawing.Size(115, 20);
            this.lblVorlage.Text = "Formularvorlage";
            this.lblVorlage.TabIndex = 3;
            this.lblVorlage.Name = "lblVorlage";
            // 
            // cbVorlage
            // 
            this.cbVorlage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVorlage.Location = new System.Drawing.Point(150, 73);
            this.cbVorlage.Size = new System.Drawing.Size(258, 21);
            this.cbVorlage.TabIndex = 4;
            this.cbVorlage.Name = "cbVorlage";
            // 
            // cbxCC
            // 
            this.cbxCC.Location = new System.Drawing.Point(12, 106);
            this.cbxCC.Size = new System.Drawing.Size(300, 22);
            this.cbxCC.Text = "Kopie an die CC-Adresse senden";
            this.cbxCC.TabIndex = 5;
            this.cbxCC.Name = "cbxCC";
            this.cbxCC.CheckedChanged += new System.EventHandler(this.cbxCC_CheckedChanged);
            // 
            // lblCC
            // 
            this.lblCC.Location = new System.Drawing.Point(30, 137);
            this.lblCC.Size = new System.Drawing.Size(115, 20);
            this.lblCC.Text = "CC-Adresse";
            this.lblCC.TabIndex = 6;
            this.lblCC.Name = "lblCC";
            // 
            // tbCC
            // 
            this.tbCC.Location = new System.Drawing.Point(150, 134);
            this.tbCC.Size = new System.Drawing.Size(258, 20);
            this.tbCC.TabIndex = 7;
            this.tbCC.Name = "tbCC";
            // 
            // btnSenden
            // 
            this.btnSenden.Location = new System.Drawing.Point(218, 178);
            this.btnSenden.Size = new System.Drawing.Size(92, 28);
            this.btnSenden.Text = "Versenden";
            this.btnSenden.TabIndex = 8;
            this.btnSenden.UseVisualStyleBackColor = true;
            this.btnSenden.Name = "btnSenden";
            this.btnSenden.Click += new System.EventHandler(this.btnSenden_Click);
            // 
            // btnAbbrechen
            // 
            this.btnAbbrechen.Location = new System.Drawing.Point(316, 178);
            this.btnAbbrechen.Size = new System.Drawing.Size(92, 28);
            this.btnAbbrechen.Text = "Abbrechen";
            this.btnAbbrechen.TabIndex = 9;
            this.btnAbbrechen.UseVisualStyleBackColor = true;
            this.btnAbbrechen.Name = "btnAbbrechen";
            this.btnAbbrechen.Click += new System.EventHandler(this.btnAbbrechen_Click);
            // 
            // ZahlungserrinerungAuswahl
            // 
            this.AcceptButton = this.btnSenden;
            this.CancelButton = this.btnAbbrechen;
            this.ClientSize = new System.Drawing.Size(420, 218);
            this.Controls.Add(this.lblVersandArt);
            this.Controls.Add(this.cbVersandArt);
            this.Controls.Add(this.cbxRechnung);
            this.Controls.Add(this.lblVorlage);
            this.Controls.Add(this.cbVorlage);
            this.Controls.Add(this.cbxCC);
            this.Controls.Add(this.lblCC);
            this.Controls.Add(this.tbCC);
            this.Controls.Add(this.btnSenden);
            this.Controls.Add(this.btnAbbrechen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ZahlungserrinerungAuswahl";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Zahlungserinnerungen versenden";
            this.Load += new System.EventHandler(this.ZahlungserrinerungAuswahl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblVersandArt;
        private System.Windows.Forms.ComboBox cbVersandArt;
        private System.Windows.Forms.CheckBox cbxRechnung;
        private System.Windows.Forms.Label lblVorlage;
        private System.Windows.Forms.ComboBox cbVorlage;
        private System.Windows.Forms.CheckBox cbxCC;
        private System.Windows.Forms.Label lblCC;
        private System.Windows.Forms.TextBox tbCC;
        private System.Windows.Forms.Button btnSenden;
        private System.Windows.Forms.Button btnAbbrechen;
    }
}
