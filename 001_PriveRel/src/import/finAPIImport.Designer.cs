namespace PriveRel.import
{
    partial class finAPIImport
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
            this.lblVon = new System.Windows.Forms.Label();
            this.dtpVon = new System.Windows.Forms.DateTimePicker();
            this.btnAbrufen = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnSchliessen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblVon
            // 
            this.lblVon.AutoSize = true;
            this.lblVon.Location = new System.Drawing.Point(12, 18);
            this.lblVon.Name = "lblVon";
            this.lblVon.Size = new System.Drawing.Size(118, 13);
            this.lblVon.TabIndex = 0;
            this.lblVon.Text = "Umsätze gebucht ab";
            // 
            // dtpVon
            // 
            this.dtpVon.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpVon.Location = new System.Drawing.Point(140, 14);
            this.dtpVon.Name = "dtpVon";
            this.dtpVon.Size = new System.Drawing.Size(110, 20);
            this.dtpVon.TabIndex = 1;
            // 
            // btnAbrufen
            // 
            this.btnAbrufen.Location = new System.Drawing.Point(262, 12);
            this.btnAbrufen.Name = "btnAbrufen";
            this.btnAbrufen.Size = new System.Drawing.Size(90, 24);
            this.btnAbrufen.TabIndex = 2;
            this.btnAbrufen.Text = "Abrufen";
            this.btnAbrufen.UseVisualStyleBackColor = true;
            this.btnAbrufen.Click += new System.EventHandler(this.btnAbrufen_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(12, 50);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(340, 18);
            this.lblStatus.TabIndex = 3;
            // 
            // btnSchliessen
            // 
            this.btnSchliessen.Location = new System.Drawing.Point(262, 78);
            this.btnSchliessen.Name = "btnSchliessen";
            this.btnSchliessen.Size = new System.Drawing.Size(90, 24);
            this.btnSchliessen.TabIndex = 4;
            this.btnSchliessen.Text = "Schließen";
            this.btnSchliessen.UseVisualStyleBackColor = true;
            this.btnSchliessen.Click += new System.EventHandler(this.btnSchliessen_Click);
            // 
            // finAPIImport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnSchliessen;
            this.ClientSize = new System.Drawing.Size(364, 114);
            this.Controls.Add(this.btnSchliessen);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnAbrufen);
            this.Controls.Add(this.dtpVon);
            this.Controls.Add(this.lblVon);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "finAPIImport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Umsätze online abrufen";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblVon;
        private System.Windows.Forms.DateTimePicker dtpVon;
        private System.Windows.Forms.Button btnAbrufen;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Button btnSchliessen;
    }
}
