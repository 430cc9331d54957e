namespace TELVORIX
{
    partial class regForm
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
            this.lblInfo = new System.Windows.Forms.Label();
            this.lblFirma = new System.Windows.Forms.Label();
            this.cbFirma = new System.Windows.Forms.ComboBox();
            this.lblName = new System.Windows.Forms.Label();
            this.tbName = new System.Windows.Forms.TextBox();
            this.lblStrasse = new System.Windows.Forms.Label();
            this.tbStrasse = new System.Windows.Forms.TextBox();
            this.lblPLZ = new System.Windows.Forms.Label();
            this.tbPLZ = new System.Windows.Forms.TextBox();
            this.lblOrt = new System.Windows.Forms.Label();
            this.tbOrt = new System.Windows.Forms.TextBox();
            this.lblLand = new System.Windows.Forms.Label();
            this.tbLand = new System.Windows.Forms.TextBox();
            this.lblMail = new System.Windows.Forms.Label();
            this.tbMail = new System.Windows.Forms.TextBox();
            this.lblTelefon = new System.Windows.Forms.Label();
            this.tbTelefon = new System.Windows.Forms.TextBox();
            this.lblAnsprechpartner = new System.Windows.Forms.Label();
            this.tbAnsprechpartner = new System.Windows.Forms.TextBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnRegistrieren = new System.Windows.Forms.Button();
            this.btnAbbrechen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(12, 12);
            this.lblInfo.Size = new System.Drawing.Size(436, 36);
            this.lblInfo.Text = "Registrieren Sie die Firma beim Inkassodienst. Die Daten stammen aus den Firmendaten der Wawi und können hier ergänzt werden.";
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Name = "lblInfo";
            // 
            // lblFirma
            // 
            this.lblFirma.Location = new System.Drawing.Point(12, 59);
            this.lblFirma.Size = new System.Drawing.Size(110, 20);
            this.lblFirma.Text = "Wawi-Firma";
            this.lblFirma.TabIndex = 1;
            this.lblFirma.Name = "lblFirma";
            // 
            // cbFirma
            // 
            this.cbFirma.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFirma.Location = new System.Drawing.Point(130, 56);
            this.cbFirma.Size = new System.Drawing.Size(318, 21);
            this.cbFirma.TabIndex = 2;
            this.cbFirma.Name = "cbFirma";
            this.cbFirma.SelectedIndexChanged += new System.EventHandler(this.cbFirma_SelectedIndexChanged);
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(12, 95);
            this.lblName.Size = new System.Drawing.Size(110, 20);
            this.lblName.Text = "Firma";
            this.lblName.TabIndex = 3;
            this.lblName.Name = "lblName";
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(130, 92);
            this.tbName.Size = new System.Drawing.Size(318, 20);
            this.tbName.TabIndex = 4;
            this.tbName.Name = "tbName";
            // 
            // lblStrasse
            // 
            this.lblStrasse.Location = new System.Drawing.Point(12, 123);
            this.lblStrasse.Size = new System.Drawing.Size(110, 20);
            this.lblStrasse.Text = "Straße";
            this.lblStrasse.TabIndex = 5;
            this.lblStrasse.Name = "lblStrasse";
            // 
            // tbStrasse
            // 
            this.tbStrasse.Location = new System.Drawing.Point(130, 120);
            this.tbStrasse.Size = new System.Drawing.Size(318, 20);
            this.tbStrasse.TabIndex = 6;
            this.tbStrasse.Name = "tbStrasse";
            // 
            // lblPLZ
            // 
            this.lblPLZ.Location = new System.Drawing.Point(12, 151);
            this.lblPLZ.Size = new System.Drawing.Size(110, 20);
            this.lblPLZ.Text = "PLZ";
            this.lblPLZ.TabIndex = 7;
            this.lblPLZ.Name = "lblPLZ";
            // 
            // tbPLZ
            // 
            this.tbPLZ.Location = new System.Drawing.Point(130, 148);
            this.tbPLZ.Size = new System.Drawing.Size(318, 20);
            this.tbPLZ.TabIndex = 8;
            this.tbPLZ.Name = "tbPLZ";
            // 
            // lblOrt
            // 
            this.lblOrt.Location = new System.Drawing.Point(12, 179);
            this.lblOrt.Size = new System.Drawing.Size(110, 20);
            this.lblOrt.Text = "Ort";
            this.lblOrt.TabIndex = 9;
            this.lblOrt.Name = "lblOrt";
            // 
            // tbOrt
            // 
            this.tbOrt.Location = new System.Drawing.Point(130, 176);
            this.tbOrt.Size = new System.Drawing.Size(318, 20);
            this.tbOrt.TabIndex = 10;
            this.tbOrt.Name = "tbOrt";
            // 
            // lblLand
            // 
            this.lblLand.Location = new System.Drawing.Point(12, 207);
            this.lblLand.Size = new System.Drawing.Size(110, 20);
            this.lblLand.Text = "Land";
            this.lblLand.TabIndex = 11;
            this.lblLand.Name = "lblLand";
            // 
            // tbLand
            // 
            this.tbLand.Location = new System.Drawing.Point(130, 204);
            this.tbLand.Size = new System.Drawing.Size(318, 20);
            this.tbLand.TabIndex = 12;
            this.tbLand.Name = "tbLand";
            // 
            // lblMail
            // 
            this.lblMail.Location = new System.Drawing.Point(12, 235);
            this.lblMail.Size = new System.Drawing.Size(110, 20);
            this.lblMail.Text = "E-Mail";
            this.lblMail.TabIndex = 13;
            this.lblMail.Name = "lblMail";
            // 
            // tbMail
            // 
            this.tbMail.Location = new System.Drawing.Point(130, 232);
            this.tbMail.Size = new System.Drawing.Size(318, 20);
            this.tbMail.TabIndex = 14;
            this.tbMail.Name = "tbMail";
            // 
            // lblTelefon
            // 
            this.lblTelefon.Location = new System.Drawing.Point(12, 263);
            this.lblTelefon.Size = new System.Drawing.Size(110, 20);
            this.lblTelefon.Text = "Telefon";
            this.lblTelefon.TabIndex = 15;
            this.lblTelefon.Name = "lblTelefon";
            // 
            // tbTelefon
            // 
            this.tbTelefon.Location = new System.Drawing.Point(130, 260);
            this.tbTelefon.Size = new System.Drawing.Size(318, 20);
            this.tbTelefon.TabIndex = 16;
            this.tbTelefon.Name = "tbTelefon";
            // 
            // lblAnsprechpartner
            // 
            this.lblAnsprechpartner.Location = new System.Drawing.Point(12, 291);
            this.lblAnsprechpartner.Size = new System.Drawing.Size(110, 20);
            this.lblAnsprechpartner.Text = "Ansprechpartner";
            this.lblAnsprechpartner.TabIndex = 17;
            this.lblAnsprechpartner.Name = "lblAnsprechpartner";
            // 
            // tbAnsprechpartner
            // 
            this.tbAnsprechpartner.Location = new System.Drawing.Point(130, 288);
            this.tbAnsprechpartner.Size = new System.Drawing.Size(318, 20);
            this.tbAnsprechpartner.TabIndex = 18;
            this.tbAnsprechpartner.Name = "tbAnsprechpartner";
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(12, 322);
            this.lblStatus.Size = new System.Drawing.Size(436, 36);
            this.lblStatus.ForeColor = System.Drawing.Color.DarkRed;
            this.lblStatus.TabIndex = 19;
            this.lblStatus.Name = "lblStatus";
            // 
            // btnRegistrieren
            // 
            this.btnRegistrieren.Location = new System.Drawing.Point(258, 364);
            this.btnRegistrieren.Size = new System.Drawing.Size(92, 28);
            this.btnRegistrieren.Text = "Registrieren";
            this.btnRegistrieren.TabIndex = 20;
            this.btnRegistrieren.UseVisualStyleBackColor = true;
            this.btnRegistrieren.Name = "btnRegistrieren";
            this.btnRegistrieren.Click += new System.EventHandler(this.btnRegistrieren_Click);
            // 
            // btnAbbrechen
            // 
            this.btnAbbrechen.Location = new System.Drawing.Point(356, 364);
            this.btnAbbrechen.Size = new System.Drawing.Size(92, 28);
            this.btnAbbrechen.Text = "Abbrechen";
            this.btnAbbrechen.TabIndex = 21;
            this.btnAbbrechen.UseVisualStyleBackColor = true;
            this.btnAbbrechen.Name = "btnAbbrechen";
            this.btnAbbrechen.Click += new System.EventHandler(this.btnAbbrechen_Click);
            // 
            // regForm
            // 
            this.CancelButton = this.btnAbbrechen;
            this.ClientSize = new System.Drawing.Size(460, 404);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.lblFirma);
            this.Controls.Add(this.cbFirma);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.lblStrasse);
            this.Controls.Add(this.tbStrasse);
            this.Controls.Add(this.lblPLZ);
            this.Controls.Add(this.tbPLZ);
            this.Controls.Add(this.lblOrt);
            this.Controls.Add(this.tbOrt);
            this.Controls.Add(this.lblLand);
            this.Controls.Add(this.tbLand);
            this.Controls.Add(this.lblMail);
            this.Controls.Add(this.tbMail);
            this.Controls.Add(this.lblTelefon);
            this.Controls.Add(this.tbTelefon);
            this.Controls.Add(this.lblAnsprechpartner);
            this.Controls.Add(this.tbAnsprechpartner);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnRegistrieren);
            this.Controls.Add(this.btnAbbrechen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "regForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Registrierung der Firma";
            this.Load += new System.EventHandler(this.regForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Label lblFirma;
        private System.Windows.Forms.ComboBox cbFirma;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.Label lblStrasse;
        private System.Windows.Forms.TextBox tbStrasse;
        private System.Windows.Forms.Label lblPLZ;
        private System.Windows.Forms.TextBox tbPLZ;
        private System.Windows.Forms.Label lblOrt;
        private System.Windows.Forms.TextBox tbOrt;
        private System.Windows.Forms.Label lblLand;
        private System.Windows.Forms.TextBox tbLand;
        private System.Windows.Forms.Label lblMail;
        private System.Windows.Forms.TextBox tbMail;
        private System.Windows.Forms.Label lblTelefon;
        private System.Windows.Forms.TextBox tbTelefon;
        private System.Windows.Forms.Label lblAnsprechpartner;
        private System.Windows.Forms.TextBox tbAnsprechpartner;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Button btnRegistrieren;
        private System.Windows.Forms.Button btnAbbrechen;
    }
}
