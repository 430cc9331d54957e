namespace TELVORIX
{
    partial class newSettingsForm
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
            this.lblFirma = new System.Windows.Forms.Label();
            this.grpZE = new System.Windows.Forms.GroupBox();
            this.lblStufeZE = new System.Windows.Forms.Label();
            this.cbStufeZE = new System.Windows.Forms.ComboBox();
            this.lblFristZE = new System.Windows.Forms.Label();
            this.numFristZE = new System.Windows.Forms.NumericUpDown();
            this.grpMA = new System.Windows.Forms.GroupBox();
            this.lblStufeMA = new System.Windows.Forms.Label();
            this.cbStufeMA = new System.Windows.Forms.ComboBox();
            this.lblFristMA = new System.Windows.Forms.Label();
            this.numFristMA = new System.Windows.Forms.NumericUpDown();
            this.cbMahnSpeichern = new System.Windows.Forms.CheckBox();
            this.grpSperre = new System.Windows.Forms.GroupBox();
            this.lblSperreAb = new System.Windows.Forms.Label();
            this.cbSperreAb = new System.Windows.Forms.ComboBox();
            this.cbSperre = new System.Windows.Forms.CheckBox();
            this.cbUeberAllInkasso = new System.Windows.Forms.CheckBox();
            this.lblClearLevel = new System.Windows.Forms.Label();
            this.numClearLevel = new System.Windows.Forms.NumericUpDown();
            this.lblBoni = new System.Windows.Forms.Label();
            this.numBoni = new System.Windows.Forms.NumericUpDown();
            this.lblBCC = new System.Windows.Forms.Label();
            this.tbBCC = new System.Windows.Forms.TextBox();
            this.btnSpeichern = new System.Windows.Forms.Button();
            this.btnAbbrechen = new System.Windows.Forms.Button();
            this.grpZE.SuspendLayout();
            this.grpMA.SuspendLayout();
            this.grpSperre.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numFristZE)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFristMA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numClearLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBoni)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFirma
            // 
            this.lblFirma.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.lblFirma.Location = new System.Drawing.Point(12, 10);
            this.lblFirma.Name = "lblFirma";
            this.lblFirma.Size = new System.Drawing.Size(456, 20);
            this.lblFirma.TabIndex = 0;
            // 
            // grpZE
            // 
            this.grpZE.Controls.Add(this.lblStufeZE);
            this.grpZE.Controls.Add(this.cbStufeZE);
            this.grpZE.Controls.Add(this.lblFristZE);
            this.grpZE.Controls.Add(this.numFristZE);
            this.grpZE.Location = new System.Drawing.Point(12, 38);
            this.grpZE.Name = "grpZE";
            this.grpZE.Size = new System.Drawing.Size(456, 56);
            this.grpZE.TabIndex = 1;
            this.grpZE.TabStop = false;
            this.grpZE.Text = "Zahlungserinnerung";
            // 
            // lblStufeZE
            // 
            this.lblStufeZE.Location = new System.Drawing.Point(10, 25);
            this.lblStufeZE.Name = "lblStufeZE";
            this.lblStufeZE.Size = new System.Drawing.Size(120, 18);
            this.lblStufeZE.TabIndex = 2;
            this.lblStufeZE.Text = "Mahnstufe in der Wawi:";
            // 
            // cbStufeZE
            // 
            this.cbStufeZE.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbStufeZE.Location = new System.Drawing.Point(134, 22);
            this.cbStufeZE.Name = "cbStufeZE";
            this.cbStufeZE.Size = new System.Drawing.Size(170, 21);
            this.cbStufeZE.TabIndex = 3;
            // 
            // lblFristZE
            // 
            this.lblFristZE.Location = new System.Drawing.Point(316, 25);
            this.lblFristZE.Name = "lblFristZE";
            this.lblFristZE.Size = new System.Drawing.Size(70, 18);
            this.lblFristZE.TabIndex = 4;
            this.lblFristZE.Text = "Frist (Tage):";
            // 
            // numFristZE
            // 
            this.numFristZE.Location = new System.Drawing.Point(390, 23);
            this.numFristZE.Maximum = new decimal(new int[] { 365, 0, 0, 0 });
            this.numFristZE.Name = "numFristZE";
            this.numFristZE.Size = new System.Drawing.Size(54, 20);
            this.numFristZE.TabIndex = 5;
            // 
            // grpMA
            // 
            this.grpMA.Controls.Add(this.lblStufeMA);
            this.grpMA.Controls.Add(this.cbStufeMA);
            this.grpMA.Controls.Add(this.lblFristMA);
            this.grpMA.Controls.Add(this.numFristMA);
            this.grpMA.Location = new System.Drawing.Point(12, 100);
            this.grpMA.Name = "grpMA";
            this.grpMA.Size = new System.Drawing.Size(456, 56);
            this.grpMA.TabIndex = 6;
            this.grpMA.TabStop = false;
            this.grpMA.Text = "Mahnung und Inkasso";
            // 
            // lblStufeMA
            // 
            this.lblStufeMA.Location = new System.Drawing.Point(10, 25);
            this.lblStufeMA.Name = "lblStufeMA";
            this.lblStufeMA.Size = new System.Drawing.Size(120, 18);
            this.lblStufeMA.TabIndex = 7;
            this.lblStufeMA.Text = "Mahnstufe in der Wawi:";
            // 
            // cbStufeMA
            // 
            this.cbStufeMA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbStufeMA.Location = new System.Drawing.Point(134, 22);
            this.cbStufeMA.Name = "cbStufeMA";
            this.cbStufeMA.Size = new System.Drawing.Size(170, 21);
            this.cbStufeMA.TabIndex = 8;
            // 
            // lblFristMA
            // 
            this.lblFristMA.Location = new System.Drawing.Point(316, 25);
            this.lblFristMA.Name = "lblFristMA";
            this.lblFristMA.Size = new System.Drawing.Size(70, 18);
            this.lblFristMA.TabIndex = 9;
            this.lblFristMA.Text = "Frist (Tage):";
            // 
            // numFristMA
            // 
            this.numFristMA.Location = new System.Drawing.Point(390, 23);
            this.numFristMA.Maximum = new decimal(new int[] { 365, 0, 0, 0 });
            this.numFristMA.Name = "numFristMA";
            this.numFristMA.Size = new System.Drawing.Size(54, 20);
            this.numFristMA.TabIndex = 10;
            // 
            // cbMahnSpeichern
            // 
            this.cbMahnSpeichern.Location = new System.Drawing.Point(14, 164);
            this.cbMahnSpeichern.Name = "cbMahnSpeichern";
            this.cbMahnSpeichern.Size = new System.Drawing.Size(454, 20);
            this.cbMahnSpeichern.TabIndex = 11;
            this.cbMahnSpeichern.Text = "Mahnstufen automatisch in der Wawi speichern";
            // 
            // grpSperre
            // 
            this.grpSperre.Controls.Add(this.lblSperreAb);
            this.grpSperre.Controls.Add(this.cbSperreAb);
            this.grpSperre.Controls.Add(this.cbSperre);
            this.grpSperre.Location = new System.Drawing.Point(12, 190);
            this.grpSperre.Name = "grpSperre";
            this.grpSperre.Size = new System.Drawing.Size(456, 56);
            this.grpSperre.TabIndex = 12;
            this.grpSperre.TabStop = false;
            this.grpSperre.Text = "Kundensperre";
            // 
            // lblSperreAb
            // 
            this.lblSperreAb.Location = new System.Drawing.Point(10, 25);
            this.lblSperreAb.Name = "lblSperreAb";
            this.lblSperreAb.Size = new System.Drawing.Size(120, 18);
            this.lblSperreAb.TabIndex = 13;
            this.lblSperreAb.Text = "Kunden sperren ab:";
            // 
            // cbSperreAb
            // 
            this.cbSperreAb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSperreAb.Location = new System.Drawing.Point(134, 22);
            this.cbSperreAb.Name = "cbSperreAb";
            this.cbSperreAb.Size = new System.Drawing.Size(120, 21);
            this.cbSperreAb.TabIndex = 14;
            this.cbSperreAb.Items.AddRange(new object[] {
            "nie",
            "Mahnservice",
            "Inkasso"});
            // 
            // cbSperre
            // 
            this.cbSperre.Location = new System.Drawing.Point(266, 24);
            this.cbSperre.Name = "cbSperre";
            this.cbSperre.Size = new System.Drawing.Size(180, 20);
            this.cbSperre.TabIndex = 15;
            this.cbSperre.Text = "Kunden in der Wawi sperren";
            // 
            // cbUeberAllInkasso
            // 
            this.cbUeberAllInkasso.Location = new System.Drawing.Point(14, 254);
            this.cbUeberAllInkasso.Name = "cbUeberAllInkasso";
            this.cbUeberAllInkasso.Size = new System.Drawing.Size(454, 20);
            this.cbUeberAllInkasso.TabIndex = 16;
            this.cbUeberAllInkasso.Text = "Inkasso direkt aus Zahlungserinnerung und Mahnung beauftragen";
            // 
            // lblClearLevel
            // 
            this.lblClearLevel.Location = new System.Drawing.Point(12, 284);
            this.lblClearLevel.Name = "lblClearLevel";
            this.lblClearLevel.Size = new System.Drawing.Size(300, 18);
            this.lblClearLevel.TabIndex = 17;
            this.lblClearLevel.Text = "Erledigte Vorgänge bereinigen nach Tagen (0 = nie):";
            // 
            // numClearLevel
            // 
            this.numClearLevel.Location = new System.Drawing.Point(320, 282);
            this.numClearLevel.Maximum = new decimal(new int[] { 3650, 0, 0, 0 });
            this.numClearLevel.Name = "numClearLevel";
            this.numClearLevel.Size = new System.Drawing.Size(60, 20);
            this.numClearLevel.TabIndex = 18;
            // 
            // lblBoni
            // 
            this.lblBoni.Location = new System.Drawing.Point(12, 310);
            this.lblBoni.Name = "lblBoni";
            this.lblBoni.Size = new System.Drawing.Size(300, 18);
            this.lblBoni.TabIndex = 19;
            this.lblBoni.Text = "Mindestwert der Bonität (Score):";
            // 
            // numBoni
            // 
            this.numBoni.Location = new System.Drawing.Point(320, 308);
            this.numBoni.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.numBoni.Name = "numBoni";
            this.numBoni.Size = new System.Drawing.Size(60, 20);
            this.numBoni.TabIndex = 20;
            // 
            // lblBCC
            // 
            this.lblBCC.Location = new System.Drawing.Point(12, 336);
            this.lblBCC.Name = "lblBCC";
            this.lblBCC.Size = new System.Drawing.Size(150, 18);
            this.lblBCC.TabIndex = 21;
            this.lblBCC.Text = "BCC-Adresse der E-Mails:";
            // 
            // tbBCC
            // 
            this.tbBCC.Location = new System.Drawing.Point(166, 334);
            this.tbBCC.Name = "tbBCC";
            this.tbBCC.Size = new System.Drawing.Size(302, 20);
            this.tbBCC.TabIndex = 22;
            // 
            // btnSpeichern
            // 
            this.btnSpeichern.Location = new System.Drawing.Point(294, 370);
            this.btnSpeichern.Name = "btnSpeichern";
            this.btnSpeichern.Size = new System.Drawing.Size(84, 26);
            this.btnSpeichern.TabIndex = 23;
            this.btnSpeichern.Text = "Speichern";
            this.btnSpeichern.UseVisualStyleBackColor = true;
            this.btnSpeichern.Click += new System.EventHandler(this.btnSpeichern_Click);
            // 
            // btnAbbrechen
            // 
            this.btnAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAbbrechen.Location = new System.Drawing.Point(384, 370);
            this.btnAbbrechen.Name = "btnAbbrechen";
            this.btnAbbrechen.Size = new System.Drawing.Size(84, 26);
            this.btnAbbrechen.TabIndex = 24;
            this.btnAbbrechen.Text = "Abbrechen";
            this.btnAbbrechen.UseVisualStyleBackColor = true;
            this.btnAbbrechen.Click += new System.EventHandler(this.btnAbbrechen_Click);
            // 
            // newSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnAbbrechen;
            this.ClientSize = new System.Drawing.Size(480, 408);
            this.Controls.Add(this.lblFirma);
            this.Controls.Add(this.grpZE);
            this.Controls.Add(this.grpMA);
            this.Controls.Add(this.cbMahnSpeichern);
            this.Controls.Add(this.grpSperre);
            this.Controls.Add(this.cbUeberAllInkasso);
            this.Controls.Add(this.lblClearLevel);
            this.Controls.Add(this.numClearLevel);
            this.Controls.Add(this.lblBoni);
            this.Controls.Add(this.numBoni);
            this.Controls.Add(this.lblBCC);
            this.Controls.Add(this.tbBCC);
            this.Controls.Add(this.btnSpeichern);
            this.Controls.Add(this.btnAbbrechen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "newSettingsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Einstellungen";
            this.Load += new System.EventHandler(this.newSettingsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numFristZE)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFristMA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numClearLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBoni)).EndInit();
            this.grpZE.ResumeLayout(false);
            this.grpMA.ResumeLayout(false);
            this.grpSperre.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblFirma;
        private System.Windows.Forms.GroupBox grpZE;
        private System.Windows.Forms.Label lblStufeZE;
        private System.Windows.Forms.ComboBox cbStufeZE;
        private System.Windows.Forms.Label lblFristZE;
        private System.Windows.Forms.NumericUpDown numFristZE;
        private System.Windows.Forms.GroupBox grpMA;
        private System.Windows.Forms.Label lblStufeMA;
        private System.Windows.Forms.ComboBox cbStufeMA;
        private System.Windows.Forms.Label lblFristMA;
        private System.Windows.Forms.NumericUpDown numFristMA;
        private System.Windows.Forms.CheckBox cbMahnSpeichern;
        private System.Windows.Forms.GroupBox grpSperre;
        private System.Windows.Forms.Label lblSperreAb;
        private System.Windows.Forms.ComboBox cbSperreAb;
        private System.Windows.Forms.CheckBox cbSperre;
        private System.Windows.Forms.CheckBox cbUeberAllInkasso;
        private System.Windows.Forms.Label lblClearLevel;
        private System.Windows.Forms.NumericUpDown numClearLevel;
        private System.Windows.Forms.Label lblBoni;
        private System.Windows.Forms.NumericUpDown numBoni;
        private System.Windows.Forms.Label lblBCC;
        private System.Windows.Forms.TextBox tbBCC;
        private System.Windows.Forms.Button btnSpeichern;
        private System.Windows.Forms.Button btnAbbrechen;
    }
}
