namespace DebitConnectCore.forms
{
    partial class hinweise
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
            this.titel = new System.Windows.Forms.Label();
            this.hinweis = new System.Windows.Forms.Label();
            this.btnJa = new System.Windows.Forms.Button();
            this.btnNein = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // titel
            // 
            this.titel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.titel.ForeColor = System.Drawing.Color.RoyalBlue;
            this.titel.Location = new System.Drawing.Point(12, 12);
            this.titel.Size = new System.Drawing.Size(396, 22);
            this.titel.TabIndex = 0;
            this.titel.Name = "titel";
            // 
            // hinweis
            // 
            this.hinweis.Location = new System.Drawing.Point(12, 40);
            this.hinweis.Size = new System.Drawing.Size(396, 80);
            this.hinweis.TabIndex = 1;
            this.hinweis.Name = "hinweis";
            // 
            // btnJa
            // 
            this.btnJa.Location = new System.Drawing.Point(218, 128);
            this.btnJa.Size = new System.Drawing.Size(92, 28);
            this.btnJa.Text = "Ja";
            this.btnJa.TabIndex = 2;
            this.btnJa.UseVisualStyleBackColor = true;
            this.btnJa.Name = "btnJa";
            this.btnJa.Click += new System.EventHandler(this.btnJa_Click);
            // 
            // btnNein
            // 
            this.btnNein.Location = new System.Drawing.Point(316, 128);
            this.btnNein.Size = new System.Drawing.Size(92, 28);
            this.btnNein.Text = "Nein";
            this.btnNein.TabIndex = 3;
            this.btnNein.UseVisualStyleBackColor = true;
            this.btnNein.Name = "btnNein";
            this.btnNein.Click += new System.EventHandler(this.btnNein_Click);
            // 
            // hinweise
            // 
            this.AcceptButton = this.btnJa;
            this.CancelButton = this.btnNein;
            this.ClientSize = new System.Drawing.Size(420, 168);
            this.Controls.Add(this.titel);
            this.Controls.Add(this.hinweis);
            this.Controls.Add(this.btnJa);
            this.Controls.Add(this.btnNein);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "hinweise";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Hinweis";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label titel;
        private System.Windows.Forms.Label hinweis;
        private System.Windows.Forms.Button btnJa;
        private System.Windows.Forms.Button btnNein;
    }
}
