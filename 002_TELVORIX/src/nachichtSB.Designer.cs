namespace TELVORIX
{
    partial class nachichtSB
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
            this.lblHead = new System.Windows.Forms.Label();
            this.lblVorgang = new System.Windows.Forms.Label();
            this.tbNachricht = new System.Windows.Forms.TextBox();
            this.btnSenden = new System.Windows.Forms.Button();
            this.btnAbbrechen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblHead
            // 
            this.lblHead.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.lblHead.Location = new System.Drawing.Point(12, 10);
            this.lblHead.Name = "lblHead";
            this.lblHead.Size = new System.Drawing.Size(456, 20);
            this.lblHead.TabIndex = 0;
            this.lblHead.Text = "Nachricht an den Sachbearbeiter";
            // 
            // lblVorgang
            // 
            this.lblVorgang.Location = new System.Drawing.Point(12, 34);
            this.lblVorgang.Name = "lblVorgang";
            this.lblVorgang.Size = new System.Drawing.Size(456, 18);
            this.lblVorgang.TabIndex = 1;
            // 
            // tbNachricht
            // 
            this.tbNachricht.AcceptsReturn = true;
            this.tbNachricht.Location = new System.Drawing.Point(12, 58);
            this.tbNachricht.Multiline = true;
            this.tbNachricht.Name = "tbNachricht";
            this.tbNachricht.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbNachricht.Size = new System.Drawing.Size(456, 170);
            this.tbNachricht.TabIndex = 2;
            // 
            // btnSenden
            // 
            this.btnSenden.Location = new System.Drawing.Point(290, 238);
            this.btnSenden.Name = "btnSenden";
            this.btnSenden.Size = new System.Drawing.Size(84, 26);
            this.btnSenden.TabIndex = 3;
            this.btnSenden.Text = "Senden";
            this.btnSenden.UseVisualStyleBackColor = true;
            this.btnSenden.Click += new System.EventHandler(this.btnSenden_Click);
            // 
            // btnAbbrechen
            // 
            this.btnAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAbbrechen.Location = new System.Drawing.Point(384, 238);
            this.btnAbbrechen.Name = "btnAbbrechen";
            this.btnAbbrechen.Size = new System.Drawing.Size(84, 26);
            this.btnAbbrechen.TabIndex = 4;
            this.btnAbbrechen.Text = "Abbrechen";
            this.btnAbbrechen.UseVisualStyleBackColor = true;
            this.btnAbbrechen.Click += new System.EventHandler(this.btnAbbrechen_Click);
            // 
            // nachichtSB
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnAbbrechen;
            this.ClientSize = new System.Drawing.Size(480, 276);
            this.Controls.Add(this.lblHead);
            this.Controls.Add(this.lblVorgang);
            this.Controls.Add(this.tbNachricht);
            this.Controls.Add(this.btnSenden);
            this.Controls.Add(this.btnAbbrechen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "nachichtSB";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Nachricht an den Sachbearbeiter";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblHead;
        private System.Windows.Forms.Label lblVorgang;
        private System.Windows.Forms.TextBox tbNachricht;
        private System.Windows.Forms.Button btnSenden;
        private System.Windows.Forms.Button btnAbbrechen;
    }
}
