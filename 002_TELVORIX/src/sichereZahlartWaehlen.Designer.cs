namespace TELVORIX
{
    partial class sichereZahlartWaehlen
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
            this.lblHinweis = new System.Windows.Forms.Label();
            this.lblZahlart = new System.Windows.Forms.Label();
            this.cbZahlart = new System.Windows.Forms.ComboBox();
            this.cbxWorkflow = new System.Windows.Forms.CheckBox();
            this.btnUebernehmen = new System.Windows.Forms.Button();
            this.btnAbbrechen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblHinweis
            // 
            this.lblHinweis.Location = new System.Drawing.Point(12, 10);
            this.lblHinweis.Name = "lblHinweis";
            this.lblHinweis.Size = new System.Drawing.Size(336, 30);
            this.lblHinweis.TabIndex = 0;
            this.lblHinweis.Text = "Die ausgewählten Aufträge erhalten diese Zahlart.";
            // 
            // lblZahlart
            // 
            this.lblZahlart.Location = new System.Drawing.Point(12, 48);
            this.lblZahlart.Name = "lblZahlart";
            this.lblZahlart.Size = new System.Drawing.Size(90, 18);
            this.lblZahlart.TabIndex = 1;
            this.lblZahlart.Text = "Sichere Zahlart:";
            // 
            // cbZahlart
            // 
            this.cbZahlart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbZahlart.Location = new System.Drawing.Point(108, 45);
            this.cbZahlart.Name = "cbZahlart";
            this.cbZahlart.Size = new System.Drawing.Size(240, 21);
            this.cbZahlart.TabIndex = 2;
            // 
            // cbxWorkflow
            // 
            this.cbxWorkflow.Location = new System.Drawing.Point(12, 76);
            this.cbxWorkflow.Name = "cbxWorkflow";
            this.cbxWorkflow.Size = new System.Drawing.Size(336, 20);
            this.cbxWorkflow.TabIndex = 3;
            this.cbxWorkflow.Text = "Workflow \"Auftrag geändert\" auslösen";
            this.cbxWorkflow.UseVisualStyleBackColor = true;
            // 
            // btnUebernehmen
            // 
            this.btnUebernehmen.Location = new System.Drawing.Point(174, 106);
            this.btnUebernehmen.Name = "btnUebernehmen";
            this.btnUebernehmen.Size = new System.Drawing.Size(84, 26);
            this.btnUebernehmen.TabIndex = 4;
            this.btnUebernehmen.Text = "Übernehmen";
            this.btnUebernehmen.UseVisualStyleBackColor = true;
            this.btnUebernehmen.Click += new System.EventHandler(this.btnUebernehmen_Click);
            // 
            // btnAbbrechen
            // 
            this.btnAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAbbrechen.Location = new System.Drawing.Point(264, 106);
            this.btnAbbrechen.Name = "btnAbbrechen";
            this.btnAbbrechen.Size = new System.Drawing.Size(84, 26);
            this.btnAbbrechen.TabIndex = 5;
            this.btnAbbrechen.Text = "Abbrechen";
            this.btnAbbrechen.UseVisualStyleBackColor = true;
            this.btnAbbrechen.Click += new System.EventHandler(this.btnAbbrechen_Click);
            // 
            // sichereZahlartWaehlen
            // 
            this.AcceptButton = this.btnUebernehmen;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnAbbrechen;
            this.ClientSize = new System.Drawing.Size(360, 144);
            this.Controls.Add(this.lblHinweis);
            this.Controls.Add(this.lblZahlart);
            this.Controls.Add(this.cbZahlart);
            this.Controls.Add(this.cbxWorkflow);
            this.Controls.Add(this.btnUebernehmen);
            this.Controls.Add(this.btnAbbrechen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "sichereZahlartWaehlen";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Sichere Zahlart wählen";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lblHinweis;
        private System.Windows.Forms.Label lblZahlart;
        private System.Windows.Forms.ComboBox cbZahlart;
        private System.Windows.Forms.CheckBox cbxWorkflow;
        private System.Windows.Forms.Button btnUebernehmen;
        private System.Windows.Forms.Button btnAbbrechen;
    }
}
