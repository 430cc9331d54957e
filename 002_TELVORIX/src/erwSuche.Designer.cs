namespace TELVORIX
{
    partial class erwSuche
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
            this.lblFirma = new System.Windows.Forms.Label();
            this.tbFirma = new System.Windows.Forms.TextBox();
            this.lblNachname = new System.Windows.Forms.Label();
            this.tbNachname = new System.Windows.Forms.TextBox();
            this.lblVorname = new System.Windows.Forms.Label();
            this.tbVorname = new System.Windows.Forms.TextBox();
            this.lblStrasse = new System.Windows.Forms.Label();
            this.tbStrasse = new System.Windows.Forms.TextBox();
            this.lblPlz = new System.Windows.Forms.Label();
            this.tbPlz = new System.Windows.Forms.TextBox();
            this.lblOrt = new System.Windows.Forms.Label();
            this.tbOrt = new System.Windows.Forms.TextBox();
            this.btnSuchen = new System.Windows.Forms.Button();
            this.btnAbbrechen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblFirma
            // 
            this.lblFirma.Location = new System.Drawing.Point(15, 18);
            this.lblFirma.Name = "lblFirma";
            this.lblFirma.Size = new System.Drawing.Size(100, 20);
            this.lblFirma.Text = "Firma";
            // 
            // tbFirma
            // 
            this.tbFirma.Location = new System.Drawing.Point(120, 15);
            this.tbFirma.Name = "tbFirma";
            this.tbFirma.Size = new System.Drawing.Size(200, 20);
            this.tbFirma.TabIndex = 0;
            // 
            // lblNachname
            // 
            this.lblNachname.Location = new System.Drawing.Point(15, 48);
            this.lblNachname.Name = "lblNachname";
            this.lblNachname.Size = new System.Drawing.Size(100, 20);
            this.lblNachname.Text = "Nachname";
            // 
            // tbNachname
            // 
            this.tbNachname.Location = new System.Drawing.Point(120, 45);
            this.tbNachname.Name = "tbNachname";
            this.tbNachname.Size = new System.Drawing.Size(200, 20);
            this.tbNachname.TabIndex = 1;
            // 
            // lblVorname
            // 
            this.lblVorname.Location = new System.Drawing.Point(15, 78);
            this.lblVorname.Name = "lblVorname";
            this.lblVorname.Size = new System.Drawing.Size(100, 20);
            this.lblVorname.Text = "Vorname";
            // 
            // tbVorname
            // 
            this.tbVorname.Location = new System.Drawing.Point(120, 75);
            this.tbVorname.Name = "tbVorname";
            this.tbVorname.Size = new System.Drawing.Size(200, 20);
            this.tbVorname.TabIndex = 2;
            // 
            // lblStrasse
            // 
            this.lblStrasse.Location = new System.Drawing.Point(15, 108);
            this.lblStrasse.Name = "lblStrasse";
            this.lblStrasse.Size = new System.Drawing.Size(100, 20);
            this.lblStrasse.Text = "Straße";
            // 
            // tbStrasse
            // 
            this.tbStrasse.Location = new System.Drawing.Point(120, 105);
            this.tbStrasse.Name = "tbStrasse";
            this.tbStrasse.Size = new System.Drawing.Size(200, 20);
            this.tbStrasse.TabIndex = 3;
            // 
            // lblPlz
            // 
            this.lblPlz.Location = new System.Drawing.Point(15, 138);
            this.lblPlz.Name = "lblPlz";
            this.lblPlz.Size = new System.Drawing.Size(100, 20);
            this.lblPlz.Text = "PLZ";
            // 
            // tbPlz
            // 
            this.tbPlz.Location = new System.Drawing.Point(120, 135);
            this.tbPlz.Name = "tbPlz";
            this.tbPlz.Size = new System.Drawing.Size(200, 20);
            this.tbPlz.TabIndex = 4;
            // 
            // lblOrt
            // 
            this.lblOrt.Location = new System.Drawing.Point(15, 168);
            this.lblOrt.Name = "lblOrt";
            this.lblOrt.Size = new System.Drawing.Size(100, 20);
            this.lblOrt.Text = "Ort";
            // 
            // tbOrt
            // 
            this.tbOrt.Location = new System.Drawing.Point(120, 165);
            this.tbOrt.Name = "tbOrt";
            this.tbOrt.Size = new System.Drawing.Size(200, 20);
            this.tbOrt.TabIndex = 5;
            // 
            // btnSuchen
            // 
            this.btnSuchen.Location = new System.Drawing.Point(120, 200);
            this.btnSuchen.Name = "btnSuchen";
            this.btnSuchen.Size = new System.Drawing.Size(95, 28);
            this.btnSuchen.TabIndex = 6;
            this.btnSuchen.Text = "Suchen";
            this.btnSuchen.Click += new System.EventHandler(this.btnSuchen_Click);
            // 
            // btnAbbrechen
            // 
            this.btnAbbrechen.Location = new System.Drawing.Point(225, 200);
            this.btnAbbrechen.Name = "btnAbbrechen";
            this.btnAbbrechen.Size = new System.Drawing.Size(95, 28);
            this.btnAbbrechen.TabIndex = 7;
            this.btnAbbrechen.Text = "Abbrechen";
            this.btnAbbrechen.Click += new System.EventHandler(this.btnAbbrechen_Click);
            // 
            // erwSuche
            // 
            this.AcceptButton = this.btnSuchen;
            this.CancelButton = this.btnAbbrechen;
            this.ClientSize = new System.Drawing.Size(340, 242);
            this.Controls.Add(this.lblFirma);
            this.Controls.Add(this.tbFirma);
            this.Controls.Add(this.lblNachname);
            this.Controls.Add(this.tbNachname);
            this.Controls.Add(this.lblVorname);
            this.Controls.Add(this.tbVorname);
            this.Controls.Add(this.lblStrasse);
            this.Controls.Add(this.tbStrasse);
            this.Controls.Add(this.lblPlz);
            this.Controls.Add(this.tbPlz);
            this.Controls.Add(this.lblOrt);
            this.Controls.Add(this.tbOrt);
            this.Controls.Add(this.btnSuchen);
            this.Controls.Add(this.btnAbbrechen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "erwSuche";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Erweiterte Suche";
            this.Load += new System.EventHandler(this.erwSuche_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblFirma;
        private System.Windows.Forms.TextBox tbFirma;
        private System.Windows.Forms.Label lblNachname;
        private System.Windows.Forms.TextBox tbNachname;
        private System.Windows.Forms.Label lblVorname;
        private System.Windows.Forms.TextBox tbVorname;
        private System.Windows.Forms.Label lblStrasse;
        private System.Windows.Forms.TextBox tbStrasse;
        private System.Windows.Forms.Label lblPlz;
        private System.Windows.Forms.TextBox tbPlz;
        private System.Windows.Forms.Label lblOrt;
        private System.Windows.Forms.TextBox tbOrt;
        private System.Windows.Forms.Button btnSuchen;
        private System.Windows.Forms.Button btnAbbrechen;
    }
}
