namespace TELVORIX
{
    partial class loginForm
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
            this.lblServer = new System.Windows.Forms.Label();
            this.tbServer = new System.Windows.Forms.TextBox();
            this.lblMandant = new System.Windows.Forms.Label();
            this.cbMandant = new System.Windows.Forms.ComboBox();
            this.lblUser = new System.Windows.Forms.Label();
            this.tbUser = new System.Windows.Forms.TextBox();
            this.lblPasswort = new System.Windows.Forms.Label();
            this.tbPasswort = new System.Windows.Forms.TextBox();
            this.btnLogin = new System.Windows.Forms.Button();
            this.btnAbbrechen = new System.Windows.Forms.Button();
            this.cbDemo = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // lblServer
            // 
            this.lblServer.Location = new System.Drawing.Point(15, 18);
            this.lblServer.Size = new System.Drawing.Size(100, 20);
            this.lblServer.Text = "SQL-Server";
            this.lblServer.Name = "lblServer";
            // 
            // tbServer
            // 
            this.tbServer.Location = new System.Drawing.Point(120, 15);
            this.tbServer.Size = new System.Drawing.Size(200, 22);
            this.tbServer.Leave += new System.EventHandler(this.tbServer_Leave);
            this.tbServer.Name = "tbServer";
            // 
            // lblMandant
            // 
            this.lblMandant.Location = new System.Drawing.Point(15, 48);
            this.lblMandant.Size = new System.Drawing.Size(100, 20);
            this.lblMandant.Text = "Mandant";
            this.lblMandant.Name = "lblMandant";
            // 
            // cbMandant
            // 
            this.cbMandant.Location = new System.Drawing.Point(120, 45);
            this.cbMandant.Size = new System.Drawing.Size(200, 22);
            this.cbMandant.Name = "cbMandant";
            // 
            // lblUser
            // 
            this.lblUser.Location = new System.Drawing.Point(15, 78);
            this.lblUser.Size = new System.Drawing.Size(100, 20);
            this.lblUser.Text = "Benutzer";
            this.lblUser.Name = "lblUser";
            // 
            // tbUser
            // 
            this.tbUser.Location = new System.Drawing.Point(120, 75);
            this.tbUser.Size = new System.Drawing.Size(200, 22);
            this.tbUser.Name = "tbUser";
            // 
            // lblPasswort
            // 
            this.lblPasswort.Location = new System.Drawing.Point(15, 108);
            this.lblPasswort.Size = new System.Drawing.Size(100, 20);
            this.lblPasswort.Text = "Passwort";
            this.lblPasswort.Name = "lblPasswort";
            // 
            // tbPasswort
            // 
            this.tbPasswort.Location = new System.Drawing.Point(120, 105);
            this.tbPasswort.Size = new System.Drawing.Size(200, 22);
            this.tbPasswort.UseSystemPasswordChar = true;
            this.tbPasswort.Name = "tbPasswort";
            // 
            // cbDemo
            // 
            this.cbDemo.Location = new System.Drawing.Point(120, 133);
            this.cbDemo.Size = new System.Drawing.Size(200, 22);
            this.cbDemo.Text = "Demozugang";
            this.cbDemo.Name = "cbDemo";
            // 
            // btnLogin
            // 
            this.btnLogin.Location = new System.Drawing.Point(120, 165);
            this.btnLogin.Size = new System.Drawing.Size(95, 28);
            this.btnLogin.Text = "Anmelden";
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            this.btnLogin.Name = "btnLogin";
            // 
            // btnAbbrechen
            // 
            this.btnAbbrechen.Location = new System.Drawing.Point(225, 165);
            this.btnAbbrechen.Size = new System.Drawing.Size(95, 28);
            this.btnAbbrechen.Text = "Abbrechen";
            this.btnAbbrechen.Click += new System.EventHandler(this.btnAbbrechen_Click);
            this.btnAbbrechen.Name = "btnAbbrechen";
            // 
            // loginForm
            // 
            this.ClientSize = new System.Drawing.Size(340, 207);
            this.Controls.Add(this.lblServer);
            this.Controls.Add(this.tbServer);
            this.Controls.Add(this.lblMandant);
            this.Controls.Add(this.cbMandant);
            this.Controls.Add(this.lblUser);
            this.Controls.Add(this.tbUser);
            this.Controls.Add(this.lblPasswort);
            this.Controls.Add(this.tbPasswort);
            this.Controls.Add(this.cbDemo);
            this.Controls.Add(this.btnLogin);
            this.Controls.Add(this.btnAbbrechen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "loginForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DebitConnect - Anmeldung";
            this.AcceptButton = this.btnLogin;
            this.Load += new System.EventHandler(this.loginForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.loginForm_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblServer;
        private System.Windows.Forms.TextBox tbServer;
        private System.Windows.Forms.Label lblMandant;
        private System.Windows.Forms.ComboBox cbMandant;
        private System.Windows.Forms.Label lblUser;
        private System.Windows.Forms.TextBox tbUser;
        private System.Windows.Forms.Label lblPasswort;
        private System.Windows.Forms.TextBox tbPasswort;
        private System.Windows.Forms.Button btnLogin;
        private System.Windows.Forms.Button btnAbbrechen;
        private System.Windows.Forms.CheckBox cbDemo;
    }
}
