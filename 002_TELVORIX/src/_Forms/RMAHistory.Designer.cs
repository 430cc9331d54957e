namespace TELVORIX._Forms
{
    partial class RMAHistory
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
            this.lvRetouren = new System.Windows.Forms.ListView();
            this.colRetoure = new System.Windows.Forms.ColumnHeader();
            this.colAuftrag = new System.Windows.Forms.ColumnHeader();
            this.colStatus = new System.Windows.Forms.ColumnHeader();
            this.btnSchliessen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblRechnung
            // 
            this.lblRechnung.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblRechnung.Location = new System.Drawing.Point(12, 10);
            this.lblRechnung.Name = "lblRechnung";
            this.lblRechnung.Size = new System.Drawing.Size(436, 18);
            this.lblRechnung.TabIndex = 0;
            // 
            // lvRetouren
            // 
            this.lvRetouren.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colRetoure,
            this.colAuftrag,
            this.colStatus});
            this.lvRetouren.FullRowSelect = true;
            this.lvRetouren.Location = new System.Drawing.Point(12, 32);
            this.lvRetouren.Name = "lvRetouren";
            this.lvRetouren.Size = new System.Drawing.Size(436, 180);
            this.lvRetouren.TabIndex = 1;
            this.lvRetouren.UseCompatibleStateImageBehavior = false;
            this.lvRetouren.View = System.Windows.Forms.View.Details;
            // 
            // colRetoure
            // 
            this.colRetoure.Text = "Retoure";
            this.colRetoure.Width = 80;
            // 
            // colAuftrag
            // 
            this.colAuftrag.Text = "Auftrag";
            this.colAuftrag.Width = 110;
            // 
            // colStatus
            // 
            this.colStatus.Text = "Status";
            this.colStatus.Width = 220;
            // 
            // btnSchliessen
            // 
            this.btnSchliessen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnSchliessen.Location = new System.Drawing.Point(364, 222);
            this.btnSchliessen.Name = "btnSchliessen";
            this.btnSchliessen.Size = new System.Drawing.Size(84, 26);
            this.btnSchliessen.TabIndex = 2;
            this.btnSchliessen.Text = "Schließen";
            this.btnSchliessen.UseVisualStyleBackColor = true;
            this.btnSchliessen.Click += new System.EventHandler(this.btnSchliessen_Click);
            // 
            // RMAHistory
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnSchliessen;
            this.ClientSize = new System.Drawing.Size(460, 260);
            this.Controls.Add(this.lblRechnung);
            this.Controls.Add(this.lvRetouren);
            this.Controls.Add(this.btnSchliessen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RMAHistory";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Retouren";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblRechnung;
        private System.Windows.Forms.ListView lvRetouren;
        private System.Windows.Forms.ColumnHeader colRetoure;
        private System.Windows.Forms.ColumnHeader colAuftrag;
        private System.Windows.Forms.ColumnHeader colStatus;
        private System.Windows.Forms.Button btnSchliessen;
    }
}
