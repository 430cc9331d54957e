namespace TELVORIX._Forms
{
    partial class ausbuchen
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
            this.cbxZahlung = new System.Windows.Forms.CheckBox();
            this.lblZahlart = new System.Windows.Forms.Label();
            this.cbZahlart = new System.Windows.Forms.ComboBox();
            this.lblHinweis = new System.Windows.Forms.Label();
            this.tbHinweis = new System.Windows.Forms.TextBox();
            this.lblSKR = new System.Windows.Forms.Label();
            this.tbSKR = new System.Windows.Forms.TextBox();
            this.btnAusbuchen = new System.Windows.Forms.Button();
            this.btnAbbrechen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(12, 12);
            this.lblInfo.Size = new System.Drawing.Size(396, 36);
            this.lblInfo.Text = "Die ausgewählten Rechnungen werden als uneinbringlich ausgebucht.";
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Name = "lblInfo";
            // 
            // cbxZahlung
            // 
            this.cbxZahlung.Checked = true;
            this.cbxZahlung.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbxZahlung.Location = new System.Drawing.Point(12, 50);
            this.cbxZahlung.Size = new System.Drawing.Size(396, 22);
            this.cbxZahlung.Text = "Offenen Betrag in der Wawi als Zahlung ausgleichen";
            this.cbxZahlung.TabIndex = 1;
            this.cbxZahlung.Name = "cbxZahlung";
            this.cbxZahlung.CheckedChanged += new System.EventHandler(this.cbxZahlung_CheckedChanged);
            // 
            // lblZahlart
            // 
            this.lblZahlart.Location = new System.Drawing.Point(30, 83);
            this.lblZahlart.Size = new System.Drawing.Size(110, 20);
            this.lblZahlart.Text = "Zahlungsart";
            this.lblZahlart.TabIndex = 2;
            this.lblZahlart.Name = "lblZahlart";
            // 
            // cbZahlart
            // 
            this.cbZahlart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbZahlart.Location = new System.Drawing.Point(146, 80);
            this.cbZahlart.Size = new System.Drawing.Size(262, 21);
            this.cbZahlart.TabIndex = 3;
            this.cbZahlart.Name = "cbZahlart";
            // 
            // lblHinweis
            // 
            this.lblHinweis.Location = new System.Drawing.Point(30, 111);
            this.lblHinweis.Size = new System.Drawing.Size(110, 20);
            this.lblHinweis.Text = "Hinweis";
            this.lblHinweis.TabIndex = 4;
            this.lblHinweis.Name = "lblHinweis";
            // 
            // tbHinweis
            // 
            this.tbHinweis.Location = new System.Drawing.Point(146, 108);
            this.tbHinweis.Size = new System.Drawing.Size(262, 20);
            this.tbHinweis.Text = "Ausbuchung";
            this.tbHinweis.TabIndex = 5;
            this.tbHinweis.Name = "tbHinweis";
            // 
            // lblSKR
            // 
            this.lblSKR.Location = new System.Drawing.Point(30, 139);
            this.lblSKR.Size = new System.Drawing.Size(110, 20);
            this.lblSKR.Text = "SKR-Konto";
            this.lblSKR.TabIndex = 6;
            this.lblSKR.Name = "lblSKR";
            // 
            // tbSKR
            // 
            this.tbSKR.Location = new System.Drawing.Point(146, 136);
            this.tbSKR.Size = new System.Drawing.Size(100, 20);
            this.tbSKR.TabIndex = 7;
            this.tbSKR.Name = "tbSKR";
            // 
            // btnAusbuchen
            // 
            this.btnAusbuchen.Location = new System.Drawing.Point(218, 176);
            this.btnAusbuchen.Size = new System.Drawing.Size(92, 28);
            this.btnAusbuchen.Text = "Ausbuchen";
            this.btnAusbuchen.TabIndex = 8;
            this.btnAusbuchen.UseVisualStyleBackColor = true;
            this.btnAusbuchen.Name = "btnAusbuchen";
            this.btnAusbuchen.Click += new System.EventHandler(this.btnAusbuchen_Click);
            // 
            // btnAbbrechen
            // 
            this.btnAbbrechen.Location = new System.Drawing.Point(316, 176);
            this.btnAbbrechen.Size = new System.Drawing.Size(92, 28);
            this.btnAbbrechen.Text = "Abbrechen";
            this.btnAbbrechen.TabIndex = 9;
            this.btnAbbrechen.UseVisualStyleBackColor = true;
            this.btnAbbrechen.Name = "btnAbbrechen";
            this.btnAbbrechen.Click += new System.EventHandler(this.btnAbbrechen_Click);
            // 
            // ausbuchen
            // 
            this.CancelButton = this.btnAbbrechen;
            this.ClientSize = new System.Drawing.Size(420, 216);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.cbxZahlung);
            this.Controls.Add(this.lblZahlart);
            this.Controls.Add(this.cbZahlart);
            this.Controls.Add(this.lblHinweis);
            this.Controls.Add(this.tbHinweis);
            this.Controls.Add(this.lblSKR);
            this.Controls.Add(this.tbSKR);
            this.Controls.Add(this.btnAusbuchen);
            this.Controls.Add(this.btnAbbrechen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ausbuchen";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Rechnungen ausbuchen";
            this.Load += new System.EventHandler(this.ausbuchen_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.CheckBox cbxZahlung;
        private System.Windows.Forms.Label lblZahlart;
        private System.Windows.Forms.ComboBox cbZahlart;
        private System.Windows.Forms.Label lblHinweis;
        private System.Windows.Forms.TextBox tbHinweis;
        private System.Windows.Forms.Label lblSKR;
        private System.Windows.Forms.TextBox tbSKR;
        private System.Windows.Forms.Button btnAusbuchen;
        private System.Windows.Forms.Button btnAbbrechen;
    }
}
