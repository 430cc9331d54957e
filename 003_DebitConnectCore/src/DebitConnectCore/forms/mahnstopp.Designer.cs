namespace DebitConnectCore.forms
{
    partial class mahnstopp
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
            this.lblStatusRechnung = new System.Windows.Forms.Label();
            this.lblStatusKunde = new System.Windows.Forms.Label();
            this.grpArt = new System.Windows.Forms.GroupBox();
            this.rbRechnung = new System.Windows.Forms.RadioButton();
            this.rbKunde = new System.Windows.Forms.RadioButton();
            this.cbReset = new System.Windows.Forms.CheckBox();
            this.dtReset = new System.Windows.Forms.DateTimePicker();
            this.btnSetzen = new System.Windows.Forms.Button();
            this.btnAufheben = new System.Windows.Forms.Button();
            this.btnAbbrechen = new System.Windows.Forms.Button();
            this.grpArt.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblRechnung
            // 
            this.lblRechnung.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.lblRechnung.Location = new System.Drawing.Point(12, 12);
            this.lblRechnung.Name = "lblRechnung";
            this.lblRechnung.Size = new System.Drawing.Size(336, 20);
            this.lblRechnung.TabIndex = 0;
            // 
            // lblStatusRechnung
            // 
            this.lblStatusRechnung.Location = new System.Drawing.Point(12, 40);
            this.lblStatusRechnung.Name = "lblStatusRechnung";
            this.lblStatusRechnung.Size = new System.Drawing.Size(336, 18);
            this.lblStatusRechnung.TabIndex = 1;
            // 
            // lblStatusKunde
            // 
            this.lblStatusKunde.Location = new System.Drawing.Point(12, 60);
            this.lblStatusKunde.Name = "lblStatusKunde";
            this.lblStatusKunde.Size = new System.Drawing.Size(336, 18);
            this.lblStatusKunde.TabIndex = 2;
            // 
            // grpArt
            // 
            this.grpArt.Controls.Add(this.rbRechnung);
            this.grpArt.Controls.Add(this.rbKunde);
            this.grpArt.Location = new System.Drawing.Point(12, 86);
            this.grpArt.Name = "grpArt";
            this.grpArt.Size = new System.Drawing.Size(336, 50);
            this.grpArt.TabIndex = 3;
            this.grpArt.TabStop = false;
            this.grpArt.Text = "Mahnstopp für";
            // 
            // rbRechnung
            // 
            this.rbRechnung.Checked = true;
            this.rbRechnung.Location = new System.Drawing.Point(12, 20);
            this.rbRechnung.Name = "rbRechnung";
            this.rbRechnung.Size = new System.Drawing.Size(140, 20);
            this.rbRechnung.TabIndex = 0;
            this.rbRechnung.TabStop = true;
            this.rbRechnung.Text = "diese Rechnung";
            // 
            // rbKunde
            // 
            this.rbKunde.Location = new System.Drawing.Point(170, 20);
            this.rbKunde.Name = "rbKunde";
            this.rbKunde.Size = new System.Drawing.Size(150, 20);
            this.rbKunde.TabIndex = 1;
            this.rbKunde.Text = "den Kunden";
            // 
            // cbReset
            // 
            this.cbReset.Location = new System.Drawing.Point(12, 148);
            this.cbReset.Name = "cbReset";
            this.cbReset.Size = new System.Drawing.Size(180, 20);
            this.cbReset.TabIndex = 4;
            this.cbReset.Text = "automatisch aufheben am";
            this.cbReset.CheckedChanged += new System.EventHandler(this.cbReset_CheckedChanged);
            // 
            // dtReset
            // 
            this.dtReset.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtReset.Location = new System.Drawing.Point(200, 146);
            this.dtReset.Name = "dtReset";
            this.dtReset.Size = new System.Drawing.Size(148, 20);
            this.dtReset.TabIndex = 5;
            // 
            // btnSetzen
            // 
            this.btnSetzen.Location = new System.Drawing.Point(12, 186);
            this.btnSetzen.Name = "btnSetzen";
            this.btnSetzen.Size = new System.Drawing.Size(116, 26);
            this.btnSetzen.TabIndex = 6;
            this.btnSetzen.Text = "Mahnstopp setzen";
            this.btnSetzen.Click += new System.EventHandler(this.btnSetzen_Click);
            // 
            // btnAufheben
            // 
            this.btnAufheben.Location = new System.Drawing.Point(134, 186);
            this.btnAufheben.Name = "btnAufheben";
            this.btnAufheben.Size = new System.Drawing.Size(124, 26);
            this.btnAufheben.TabIndex = 7;
            this.btnAufheben.Text = "Mahnstopp aufheben";
            this.btnAufheben.Click += new System.EventHandler(this.btnAufheben_Click);
            // 
            // btnAbbrechen
            // 
            this.btnAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAbbrechen.Location = new System.Drawing.Point(264, 186);
            this.btnAbbrechen.Name = "btnAbbrechen";
            this.btnAbbrechen.Size = new System.Drawing.Size(84, 26);
            this.btnAbbrechen.TabIndex = 8;
            this.btnAbbrechen.Text = "Abbrechen";
            this.btnAbbrechen.Click += new System.EventHandler(this.btnAbbrechen_Click);
            // 
            // mahnstopp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnAbbrechen;
            this.ClientSize = new System.Drawing.Size(360, 224);
            this.Controls.Add(this.lblRechnung);
            this.Controls.Add(this.lblStatusRechnung);
            this.Controls.Add(this.lblStatusKunde);
            this.Controls.Add(this.grpArt);
            this.Controls.Add(this.cbReset);
            this.Controls.Add(this.dtReset);
            this.Controls.Add(this.btnSetzen);
            this.Controls.Add(this.btnAufheben);
            this.Controls.Add(this.btnAbbrechen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "mahnstopp";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Mahnstopp";
            this.grpArt.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lblRechnung;
        private System.Windows.Forms.Label lblStatusRechnung;
        private System.Windows.Forms.Label lblStatusKunde;
        private System.Windows.Forms.GroupBox grpArt;
        private System.Windows.Forms.RadioButton rbRechnung;
        private System.Windows.Forms.RadioButton rbKunde;
        private System.Windows.Forms.CheckBox cbReset;
        private System.Windows.Forms.DateTimePicker dtReset;
        private System.Windows.Forms.Button btnSetzen;
        private System.Windows.Forms.Button btnAufheben;
        private System.Windows.Forms.Button btnAbbrechen;
    }
}
