namespace TELVORIX
{
    partial class boniLoginForm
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
            this.lblUser = new System.Windows.Forms.Label();
            this.tbUser = new System.Windows.Forms.TextBox();
            this.lblPasswort = new System.Windows.Forms.Label();
            this.tbPasswort = new System.Windows.Forms.TextBox();
            this.lblFehler = new System.Windows.Forms.Label();
            this.btnAnmelden = new System.Windows.Forms.Button();
            this.btnAbbrechen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(12, 12);
            this.lblInfo.Size = new System.Drawing.Size(336, 20);
            this.lblInfo.Text = "Bitte melden Sie sich am BoniGateway an.";
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Name = "lblInfo";
            // 
            // lblUser
            // 
            this.lblUser.Location = new System.Drawing.Point(12, 43);
            this.lblUser.Size = new System.Drawing.Size(100, 20);
            this.lblUser.Text = "Benutzer";
            this.lblUser.TabIndex = 1;
            this.lblUser.Name = "lblUser";
            // 
            // tbUser
            // 
            this.tbUser.Location = new System.Drawing.Point(118, 40);
            this.tbUser.Size = new System.Drawing.Size(230, 20);
            this.tbUser.TabIndex = 2;
            this.tbUser.Name = "tbUser";
            // 
            // lblPasswort
            // 
            this.lblPasswort.Location = new System.Drawing.Point(12, 71);
            this.lblPasswort.Size = new System.Drawing.Size(100, 20);
            this.lblPasswort.Text = "Passwort";
            this.lblPasswort.TabIndex = 3;
            this.lblPasswort.Name = "lblPasswort";
            // 
            // tbPasswort
            // 
            this.tbPasswort.Location = new System.Drawing.Point(118, 68);
            this.tbPasswort.Size = new System.Drawing.Size(230, 20);
            this.tbPasswort.UseSystemPasswordChar = true;
            this.tbPasswort.TabIndex = 4;
            this.tbPasswort.Name = "tbPasswort";
            // 
            // lblFehler
            // 
            this.lblFehler.Location = new System.Drawing.Point(12, 98);
            this.lblFehler.Size = new System.Drawing.Size(336, 32);
            this.lblFehler.ForeColor = System.Drawing.Color.DarkRed;
            this.lblFehler.TabIndex = 5;
            this.lblFehler.Name = "lblFehler";
            // 
            // btnAnmelden
            // 
            this.btnAnmelden.Location = new System.Drawing.Point(158, 136);
            this.btnAnmelden.Size = new System.Drawing.Size(92, 28);
            this.btnAnmelden.Text = "Anmelden";
            this.btnAnmelden.TabIndex = 6;
            this.btnAnmelden.UseVisualStyleBackColor = true;
            this.btnAnmelden.Name = "btnAnmelden";
            this.btnAnmelden.Click += new System.EventHandler(this.btnAnmelden_Click);
            // 
            // btnAbbrechen
            // 
            this.btnAbbrechen.Location = new System.Drawing.Point(256, 136);
            this.btnAbbrechen.Size = new System.Drawing.Size(92, 28);
            this.btnAbbrechen.Text = "Abbrechen";
            this.btnAbbrechen.TabIndex = 7;
            this.btnAbbrechen.UseVisualStyleBackColor = true;
            this.btnAbbrechen.Name = "btnAbbrechen";
            this.btnAbbrechen.Click += new System.EventHandler(this.btnAbbrechen_Click);
            // 
            // boniLoginForm
            // 
            this.AcceptButton = this.btnAnmelden;
            this.CancelButton = this.btnAbbrechen;
            this.ClientSize = new System.Drawing.Size(360, 176);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.lblUser);
            this.Controls.Add(this.tbUser);
            this.Controls.Add(this.lblPasswort);
            this.Controls.Add(this.tbPasswort);
            this.Controls.Add(this.lblFehler);
            this.Controls.Add(this.btnAnmelden);
            this.Controls.Add(this.btnAbbrechen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "boniLoginForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Anmeldung BoniGateway";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Label lblUser;
        private System.Windows.Forms.TextBox tbUser;
        private System.Windows.Forms.Label lblPasswort;
        private System.Windows.Forms.TextBox tbPasswort;
        private System.Windows.Forms.Label lblFehler;
        private System.Windows.Forms.Button btnAnmelden;
        private System.Windows.Forms.Button btnAbbrechen;
    }
}
