namespace TELVORIX._Forms
{
    partial class opStichtag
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
            this.lblStichtag = new System.Windows.Forms.Label();
            this.dtStichtag = new System.Windows.Forms.DateTimePicker();
            this.btnAnzeigen = new System.Windows.Forms.Button();
            this.lvPosten = new System.Windows.Forms.ListView();
            this.colRechnung = new System.Windows.Forms.ColumnHeader();
            this.colDatum = new System.Windows.Forms.ColumnHeader();
            this.colKunde = new System.Windows.Forms.ColumnHeader();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colBetrag = new System.Windows.Forms.ColumnHeader();
            this.colOffen = new System.Windows.Forms.ColumnHeader();
            this.lblSumme = new System.Windows.Forms.Label();
            this.btnCsv = new System.Windows.Forms.Button();
            this.btnSchliessen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblStichtag
            // 
            this.lblStichtag.Location = new System.Drawing.Point(12, 15);
            this.lblStichtag.Name = "lblStichtag";
            this.lblStichtag.Size = new System.Drawing.Size(60, 18);
            this.lblStichtag.TabIndex = 0;
            this.lblStichtag.Text = "Stichtag:";
            // 
            // dtStichtag
            // 
            this.dtStichtag.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtStichtag.Location = new System.Drawing.Point(74, 12);
            this.dtStichtag.Name = "dtStichtag";
            this.dtStichtag.Size = new System.Drawing.Size(110, 20);
            this.dtStichtag.TabIndex = 1;
            // 
            // btnAnzeigen
            // 
            this.btnAnzeigen.Location = new System.Drawing.Point(192, 10);
            this.btnAnzeigen.Name = "btnAnzeigen";
            this.btnAnzeigen.Size = new System.Drawing.Size(84, 24);
            this.btnAnzeigen.TabIndex = 2;
            this.btnAnzeigen.Text = "Anzeigen";
            this.btnAnzeigen.UseVisualStyleBackColor = true;
            this.btnAnzeigen.Click += new System.EventHandler(this.btnAnzeigen_Click);
            // 
            // lvPosten
            // 
            this.lvPosten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colRechnung,
            this.colDatum,
            this.colKunde,
            this.colName,
            this.colBetrag,
            this.colOffen});
            this.lvPosten.FullRowSelect = true;
            this.lvPosten.Location = new System.Drawing.Point(12, 42);
            this.lvPosten.Name = "lvPosten";
            this.lvPosten.Size = new System.Drawing.Size(656, 300);
            this.lvPosten.TabIndex = 3;
            this.lvPosten.UseCompatibleStateImageBehavior = false;
            this.lvPosten.View = System.Windows.Forms.View.Details;
            // 
            // colRechnung
            // 
            this.colRechnung.Text = "Rechnung";
            this.colRechnung.Width = 90;
            // 
            // colDatum
            // 
            this.colDatum.Text = "Datum";
            this.colDatum.Width = 80;
            // 
            // colKunde
            // 
            this.colKunde.Text = "Kunde";
            this.colKunde.Width = 80;
            // 
            // colName
            // 
            this.colName.Text = "Name";
            this.colName.Width = 210;
            // 
            // colBetrag
            // 
            this.colBetrag.Text = "Betrag";
            this.colBetrag.Width = 85;
            this.colBetrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // colOffen
            // 
            this.colOffen.Text = "Offen";
            this.colOffen.Width = 85;
            this.colOffen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblSumme
            // 
            this.lblSumme.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblSumme.Location = new System.Drawing.Point(12, 356);
            this.lblSumme.Name = "lblSumme";
            this.lblSumme.Size = new System.Drawing.Size(440, 18);
            this.lblSumme.TabIndex = 4;
            // 
            // btnCsv
            // 
            this.btnCsv.Enabled = false;
            this.btnCsv.Location = new System.Drawing.Point(458, 352);
            this.btnCsv.Name = "btnCsv";
            this.btnCsv.Size = new System.Drawing.Size(116, 26);
            this.btnCsv.TabIndex = 5;
            this.btnCsv.Text = "Als CSV speichern";
            this.btnCsv.UseVisualStyleBackColor = true;
            this.btnCsv.Click += new System.EventHandler(this.btnCsv_Click);
            // 
            // btnSchliessen
            // 
            this.btnSchliessen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnSchliessen.Location = new System.Drawing.Point(584, 352);
            this.btnSchliessen.Name = "btnSchliessen";
            this.btnSchliessen.Size = new System.Drawing.Size(84, 26);
            this.btnSchliessen.TabIndex = 6;
            this.btnSchliessen.Text = "Schließen";
            this.btnSchliessen.UseVisualStyleBackColor = true;
            this.btnSchliessen.Click += new System.EventHandler(this.btnSchliessen_Click);
            // 
            // opStichtag
            // 
            this.AcceptButton = this.btnAnzeigen;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnSchliessen;
            this.ClientSize = new System.Drawing.Size(680, 390);
            this.Controls.Add(this.lblStichtag);
            this.Controls.Add(this.dtStichtag);
            this.Controls.Add(this.btnAnzeigen);
            this.Controls.Add(this.lvPosten);
            this.Controls.Add(this.lblSumme);
            this.Controls.Add(this.btnCsv);
            this.Controls.Add(this.btnSchliessen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "opStichtag";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Offene Posten zum Stichtag";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblStichtag;
        private System.Windows.Forms.DateTimePicker dtStichtag;
        private System.Windows.Forms.Button btnAnzeigen;
        private System.Windows.Forms.ListView lvPosten;
        private System.Windows.Forms.ColumnHeader colRechnung;
        private System.Windows.Forms.ColumnHeader colDatum;
        private System.Windows.Forms.ColumnHeader colKunde;
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.ColumnHeader colBetrag;
        private System.Windows.Forms.ColumnHeader colOffen;
        private System.Windows.Forms.Label lblSumme;
        private System.Windows.Forms.Button btnCsv;
        private System.Windows.Forms.Button btnSchliessen;
    }
}
