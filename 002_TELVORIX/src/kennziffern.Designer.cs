namespace TELVORIX
{
    partial class kennziffern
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
            this.lbKennziffern = new System.Windows.Forms.ListBox();
            this.btnPruefen = new System.Windows.Forms.Button();
            this.btnAbbrechen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(12, 12);
            this.lblInfo.Size = new System.Drawing.Size(296, 20);
            this.lblInfo.Text = "Mit welcher Kennziffer soll geprüft werden?";
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Name = "lblInfo";
            // 
            // lbKennziffern
            // 
            this.lbKennziffern.Location = new System.Drawing.Point(12, 36);
            this.lbKennziffern.Size = new System.Drawing.Size(296, 134);
            this.lbKennziffern.TabIndex = 1;
            this.lbKennziffern.Name = "lbKennziffern";
            this.lbKennziffern.DoubleClick += new System.EventHandler(this.lbKennziffern_DoubleClick);
            // 
            // btnPruefen
            // 
            this.btnPruefen.Location = new System.Drawing.Point(118, 180);
            this.btnPruefen.Size = new System.Drawing.Size(92, 28);
            this.btnPruefen.Text = "Prüfen";
            this.btnPruefen.TabIndex = 2;
            this.btnPruefen.UseVisualStyleBackColor = true;
            this.btnPruefen.Name = "btnPruefen";
            this.btnPruefen.Click += new System.EventHandler(this.btnPruefen_Click);
            // 
            // btnAbbrechen
            // 
            this.btnAbbrechen.Location = new System.Drawing.Point(216, 180);
            this.btnAbbrechen.Size = new System.Drawing.Size(92, 28);
            this.btnAbbrechen.Text = "Abbrechen";
            this.btnAbbrechen.TabIndex = 3;
            this.btnAbbrechen.UseVisualStyleBackColor = true;
            this.btnAbbrechen.Name = "btnAbbrechen";
            this.btnAbbrechen.Click += new System.EventHandler(this.btnAbbrechen_Click);
            // 
            // kennziffern
            // 
            this.AcceptButton = this.btnPruefen;
            this.CancelButton = this.btnAbbrechen;
            this.ClientSize = new System.Drawing.Size(320, 220);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.lbKennziffern);
            this.Controls.Add(this.btnPruefen);
            this.Controls.Add(this.btnAbbrechen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "kennziffern";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Kennziffer wählen";
            this.Load += new System.EventHandler(this.kennziffern_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.ListBox lbKennziffern;
        private System.Windows.Forms.Button btnPruefen;
        private System.Windows.Forms.Button btnAbbrechen;
    }
}
