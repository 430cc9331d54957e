namespace TELVORIX
{
    partial class vopKosten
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
            this.lblKosten = new System.Windows.Forms.Label();
            this.numKosten = new System.Windows.Forms.NumericUpDown();
            this.btnBuchen = new System.Windows.Forms.Button();
            this.btnEntfernen = new System.Windows.Forms.Button();
            this.btnAbbrechen = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numKosten)).BeginInit();
            this.SuspendLayout();
            // 
            // lblRechnung
            // 
            this.lblRechnung.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblRechnung.Location = new System.Drawing.Point(12, 10);
            this.lblRechnung.Name = "lblRechnung";
            this.lblRechnung.Size = new System.Drawing.Size(326, 18);
            this.lblRechnung.TabIndex = 0;
            // 
            // lblKosten
            // 
            this.lblKosten.Location = new System.Drawing.Point(12, 42);
            this.lblKosten.Name = "lblKosten";
            this.lblKosten.Size = new System.Drawing.Size(100, 18);
            this.lblKosten.TabIndex = 1;
            this.lblKosten.Text = "Kosten (€):";
            // 
            // numKosten
            // 
            this.numKosten.DecimalPlaces = 2;
            this.numKosten.Location = new System.Drawing.Point(118, 40);
            this.numKosten.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numKosten.Name = "numKosten";
            this.numKosten.Size = new System.Drawing.Size(90, 20);
            this.numKosten.TabIndex = 2;
            this.numKosten.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // btnBuchen
            // 
            this.btnBuchen.Location = new System.Drawing.Point(74, 76);
            this.btnBuchen.Name = "btnBuchen";
            this.btnBuchen.Size = new System.Drawing.Size(84, 26);
            this.btnBuchen.TabIndex = 3;
            this.btnBuchen.Text = "Buchen";
            this.btnBuchen.UseVisualStyleBackColor = true;
            this.btnBuchen.Click += new System.EventHandler(this.btnBuchen_Click);
            // 
            // btnEntfernen
            // 
            this.btnEntfernen.Location = new System.Drawing.Point(164, 76);
            this.btnEntfernen.Name = "btnEntfernen";
            this.btnEntfernen.Size = new System.Drawing.Size(84, 26);
            this.btnEntfernen.TabIndex = 4;
            this.btnEntfernen.Text = "Entfernen";
            this.btnEntfernen.UseVisualStyleBackColor = true;
            this.btnEntfernen.Click += new System.EventHandler(this.btnEntfernen_Click);
            // 
            // btnAbbrechen
            // 
            this.btnAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAbbrechen.Location = new System.Drawing.Point(254, 76);
            this.btnAbbrechen.Name = "btnAbbrechen";
            this.btnAbbrechen.Size = new System.Drawing.Size(84, 26);
            this.btnAbbrechen.TabIndex = 5;
            this.btnAbbrechen.Text = "Abbrechen";
            this.btnAbbrechen.UseVisualStyleBackColor = true;
            this.btnAbbrechen.Click += new System.EventHandler(this.btnAbbrechen_Click);
            // 
            // vopKosten
            // 
            this.AcceptButton = this.btnBuchen;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnAbbrechen;
            this.ClientSize = new System.Drawing.Size(350, 114);
            this.Controls.Add(this.lblRechnung);
            this.Controls.Add(this.lblKosten);
            this.Controls.Add(this.numKosten);
            this.Controls.Add(this.btnBuchen);
            this.Controls.Add(this.btnEntfernen);
            this.Controls.Add(this.btnAbbrechen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "vopKosten";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Kosten buchen";
            ((System.ComponentModel.ISupportInitialize)(this.numKosten)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lblRechnung;
        private System.Windows.Forms.Label lblKosten;
        private System.Windows.Forms.NumericUpDown numKosten;
        private System.Windows.Forms.Button btnBuchen;
        private System.Windows.Forms.Button btnEntfernen;
        private System.Windows.Forms.Button btnAbbrechen;
    }
}
