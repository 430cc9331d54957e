namespace TELVORIX
{
    partial class papierkorb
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
            this.lblFrage = new System.Windows.Forms.Label();
            this.lblListe = new System.Windows.Forms.Label();
            this.lblWiederherstellen = new System.Windows.Forms.Label();
            this.cbxAlle = new System.Windows.Forms.CheckBox();
            this.btnVerschieben = new System.Windows.Forms.Button();
            this.btnAbbrechen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblFrage
            // 
            this.lblFrage.Location = new System.Drawing.Point(12, 12);
            this.lblFrage.Size = new System.Drawing.Size(396, 36);
            this.lblFrage.Text = "Sollen die ausgewählten Rechnungen in den Papierkorb verschoben werden?";
            this.lblFrage.TabIndex = 0;
            this.lblFrage.Name = "lblFrage";
            // 
            // lblListe
            // 
            this.lblListe.Location = new System.Drawing.Point(12, 52);
            this.lblListe.Size = new System.Drawing.Size(396, 20);
            this.lblListe.TabIndex = 1;
            this.lblListe.Name = "lblListe";
            // 
            // lblWiederherstellen
            // 
            this.lblWiederherstellen.Location = new System.Drawing.Point(12, 76);
            this.lblWiederherstellen.Size = new System.Drawing.Size(396, 36);
            this.lblWiederherstellen.TabIndex = 2;
            this.lblWiederherstellen.Name = "lblWiederherstellen";
            // 
            // cbxAlle
            // 
            this.cbxAlle.Location = new System.Drawing.Point(12, 116);
            this.cbxAlle.Size = new System.Drawing.Size(396, 22);
            this.cbxAlle.Text = "Aus allen Listen entfernen (auch Mahnung und Inkasso)";
            this.cbxAlle.TabIndex = 3;
            this.cbxAlle.Name = "cbxAlle";
            // 
            // btnVerschieben
            // 
            this.btnVerschieben.Location = new System.Drawing.Point(218, 152);
            this.btnVerschieben.Size = new System.Drawing.Size(92, 28);
            this.btnVerschieben.Text = "Verschieben";
            this.btnVerschieben.TabIndex = 4;
            this.btnVerschieben.UseVisualStyleBackColor = true;
            this.btnVerschieben.Name = "btnVerschieben";
            this.btnVerschieben.Click += new System.EventHandler(this.btnVerschieben_Click);
            // 
            // btnAbbrechen
            // 
            this.btnAbbrechen.Location = new System.Drawing.Point(316, 152);
            this.btnAbbrechen.Size = new System.Drawing.Size(92, 28);
            this.btnAbbrechen.Text = "Abbrechen";
            this.btnAbbrechen.TabIndex = 5;
            this.btnAbbrechen.UseVisualStyleBackColor = true;
            this.btnAbbrechen.Name = "btnAbbrechen";
            this.btnAbbrechen.Click += new System.EventHandler(this.btnAbbrechen_Click);
            // 
            // papierkorb
            // 
            this.AcceptButton = this.btnVerschieben;
            this.CancelButton = this.btnAbbrechen;
            this.ClientSize = new System.Drawing.Size(420, 192);
            this.Controls.Add(this.lblFrage);
            this.Controls.Add(this.lblListe);
            this.Controls.Add(this.lblWiederherstellen);
            this.Controls.Add(this.cbxAlle);
            this.Controls.Add(this.btnVerschieben);
            this.Controls.Add(this.btnAbbrechen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "papierkorb";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Papierkorb";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblFrage;
        private System.Windows.Forms.Label lblListe;
        private System.Windows.Forms.Label lblWiederherstellen;
        private System.Windows.Forms.CheckBox cbxAlle;
        private System.Windows.Forms.Button btnVerschieben;
        private System.Windows.Forms.Button btnAbbrechen;
    }
}
