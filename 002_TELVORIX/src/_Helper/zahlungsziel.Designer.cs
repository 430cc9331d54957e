namespace TELVORIX._Helper
{
    partial class zahlungsziel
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

        #region Vom Windows Form-Designer generierter Code

        private void InitializeComponent()
        {
            this.lblRechnung = new System.Windows.Forms.Label();
            this.lblDatum = new System.Windows.Forms.Label();
            this.lblBisher = new System.Windows.Forms.Label();
            this.lblTage = new System.Windows.Forms.Label();
            this.numTage = new System.Windows.Forms.NumericUpDown();
            this.lblNeu = new System.Windows.Forms.Label();
            this.btnSpeichern = new System.Windows.Forms.Button();
            this.btnAbbrechen = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numTage)).BeginInit();
            this.SuspendLayout();
            // 
            // lblRechnung
            // 
            this.lblRechnung.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblRechnung.Location = new System.Drawing.Point(12, 10);
            this.lblRechnung.Name = "lblRechnung";
            this.lblRechnung.Size = new System.Drawing.Size(356, 18);
            this.lblRechnung.TabIndex = 0;
            // 
            // lblDatum
            // 
            this.lblDatum.Location = new System.Drawing.Point(12, 34);
            this.lblDatum.Name = "lblDatum";
            this.lblDatum.Size = new System.Drawing.Size(356, 18);
            this.lblDatum.TabIndex = 1;
            // 
            // lblBisher
            // 
            this.lblBisher.Location = new System.Drawing.Point(12, 54);
            this.lblBisher.Name = "lblBisher";
            this.lblBisher.Size = new System.Drawing.Size(356, 18);
            this.lblBisher.TabIndex = 2;
            // 
            // lblTage
            // 
            this.lblTage.Location = new System.Drawing.Point(12, 86);
            this.lblTage.Name = "lblTage";
            this.lblTage.Size = new System.Drawing.Size(130, 18);
            this.lblTage.TabIndex = 3;
            this.lblTage.Text = "Neues Zahlungsziel (Tage):";
            // 
            // numTage
            // 
            this.numTage.Location = new System.Drawing.Point(148, 84);
            this.numTage.Maximum = new decimal(new int[] { 365, 0, 0, 0 });
            this.numTage.Name = "numTage";
            this.numTage.Size = new System.Drawing.Size(60, 20);
            this.numTage.TabIndex = 4;
            this.numTage.ValueChanged += new System.EventHandler(this.numTage_ValueChanged);
            // 
            // lblNeu
            // 
            this.lblNeu.Location = new System.Drawing.Point(216, 86);
            this.lblNeu.Name = "lblNeu";
            this.lblNeu.Size = new System.Drawing.Size(152, 18);
            this.lblNeu.TabIndex = 5;
            // 
            // btnSpeichern
            // 
            this.btnSpeichern.Location = new System.Drawing.Point(194, 120);
            this.btnSpeichern.Name = "btnSpeichern";
            this.btnSpeichern.Size = new System.Drawing.Size(84, 26);
            this.btnSpeichern.TabIndex = 6;
            this.btnSpeichern.Text = "Speichern";
            this.btnSpeichern.UseVisualStyleBackColor = true;
            this.btnSpeichern.Click += new System.EventHandler(this.btnSpeichern_Click);
            // 
            // btnAbbrechen
            // 
            this.btnAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAbbrechen.Location = new System.Drawing.Point(284, 120);
            this.btnAbbrechen.Name = "btnAbbrechen";
            this.btnAbbrechen.Size = new System.Drawing.Size(84, 26);
            this.btnAbbrechen.TabIndex = 7;
            this.btnAbbrechen.Text = "Abbrechen";
            this.btnAbbrechen.UseVisualStyleBackColor = true;
            this.btnAbbrechen.Click += new System.EventHandler(this.btnAbbrechen_Click);
            // 
            // zahlungsziel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnAbbrechen;
            this.ClientSize = new System.Drawing.Size(380, 158);
            this.Controls.Add(this.lblRechnung);
            this.Controls.Add(this.lblDatum);
            this.Controls.Add(this.lblBisher);
            this.Controls.Add(this.lblTage);
            this.Controls.Add(this.numTage);
            this.Controls.Add(this.lblNeu);
            this.Controls.Add(this.btnSpeichern);
            this.Controls.Add(this.btnAbbrechen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "zahlungsziel";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Zahlungsziel ändern";
            ((System.ComponentModel.ISupportInitialize)(this.numTage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblRechnung;
        private System.Windows.Forms.Label lblDatum;
        private System.Windows.Forms.Label lblBisher;
        private System.Windows.Forms.Label lblTage;
        private System.Windows.Forms.NumericUpDown numTage;
        private System.Windows.Forms.Label lblNeu;
        private System.Windows.Forms.Button btnSpeichern;
        private System.Windows.Forms.Button btnAbbrechen;
    }
}
