namespace TELVORIX._Forms
{
    partial class kundenUebersicht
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
            this.lblKunde = new System.Windows.Forms.Label();
            this.lblAdresse = new System.Windows.Forms.Label();
            this.lblKontakt = new System.Windows.Forms.Label();
            this.lblGruppe = new System.Windows.Forms.Label();
            this.lvRechnungen = new System.Windows.Forms.ListView();
            this.colRechnung = new System.Windows.Forms.ColumnHeader();
            this.colAuftrag = new System.Windows.Forms.ColumnHeader();
            this.colDatum = new System.Windows.Forms.ColumnHeader();
            this.colBetrag = new System.Windows.Forms.ColumnHeader();
            this.colOffen = new System.Windows.Forms.ColumnHeader();
            this.colStatus = new System.Windows.Forms.ColumnHeader();
            this.lblSumme = new System.Windows.Forms.Label();
            this.btnSchliessen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblKunde
            // 
            this.lblKunde.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.lblKunde.Location = new System.Drawing.Point(12, 10);
            this.lblKunde.Name = "lblKunde";
            this.lblKunde.Size = new System.Drawing.Size(636, 20);
            this.lblKunde.TabIndex = 0;
            // 
            // lblAdresse
            // 
            this.lblAdresse.Location = new System.Drawing.Point(12, 34);
            this.lblAdresse.Name = "lblAdresse";
            this.lblAdresse.Size = new System.Drawing.Size(636, 18);
            this.lblAdresse.TabIndex = 1;
            // 
            // lblKontakt
            // 
            this.lblKontakt.Location = new System.Drawing.Point(12, 54);
            this.lblKontakt.Name = "lblKontakt";
            this.lblKontakt.Size = new System.Drawing.Size(636, 18);
            this.lblKontakt.TabIndex = 2;
            // 
            // lblGruppe
            // 
            this.lblGruppe.Location = new System.Drawing.Point(12, 74);
            this.lblGruppe.Name = "lblGruppe";
            this.lblGruppe.Size = new System.Drawing.Size(636, 18);
            this.lblGruppe.TabIndex = 3;
            // 
            // lvRechnungen
            // 
            this.lvRechnungen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colRechnung,
            this.colAuftrag,
            this.colDatum,
            this.colBetrag,
            this.colOffen,
            this.colStatus});
            this.lvRechnungen.FullRowSelect = true;
            this.lvRechnungen.Location = new System.Drawing.Point(12, 100);
            this.lvRechnungen.Name = "lvRechnungen";
            this.lvRechnungen.Size = new System.Drawing.Size(636, 220);
            this.lvRechnungen.TabIndex = 4;
            this.lvRechnungen.UseCompatibleStateImageBehavior = false;
            this.lvRechnungen.View = System.Windows.Forms.View.Details;
            // 
            // colRechnung
            // 
            this.colRechnung.Text = "Rechnung";
            this.colRechnung.Width = 90;
            // 
            // colAuftrag
            // 
            this.colAuftrag.Text = "Auftrag";
            this.colAuftrag.Width = 90;
            // 
            // colDatum
            // 
            this.colDatum.Text = "Datum";
            this.colDatum.Width = 80;
            // 
            // colBetrag
            // 
            this.colBetrag.Text = "Betrag";
            this.colBetrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colBetrag.Width = 80;
            // 
            // colOffen
            // 
            this.colOffen.Text = "Offen";
            this.colOffen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colOffen.Width = 80;
            // 
            // colStatus
            // 
            this.colStatus.Text = "Status";
            this.colStatus.Width = 190;
            // 
            // lblSumme
            // 
            this.lblSumme.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblSumme.Location = new System.Drawing.Point(12, 330);
            this.lblSumme.Name = "lblSumme";
            this.lblSumme.Size = new System.Drawing.Size(520, 18);
            this.lblSumme.TabIndex = 5;
            // 
            // btnSchliessen
            // 
            this.btnSchliessen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnSchliessen.Location = new System.Drawing.Point(564, 326);
            this.btnSchliessen.Name = "btnSchliessen";
            this.btnSchliessen.Size = new System.Drawing.Size(84, 26);
            this.btnSchliessen.TabIndex = 6;
            this.btnSchliessen.Text = "Schließen";
            this.btnSchliessen.UseVisualStyleBackColor = true;
            this.btnSchliessen.Click += new System.EventHandler(this.btnSchliessen_Click);
            // 
            // kundenUebersicht
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnSchliessen;
            this.ClientSize = new System.Drawing.Size(660, 364);
            this.Controls.Add(this.lblKunde);
            this.Controls.Add(this.lblAdresse);
            this.Controls.Add(this.lblKontakt);
            this.Controls.Add(this.lblGruppe);
            this.Controls.Add(this.lvRechnungen);
            this.Controls.Add(this.lblSumme);
            this.Controls.Add(this.btnSchliessen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "kundenUebersicht";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Kundenübersicht";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblKunde;
        private System.Windows.Forms.Label lblAdresse;
        private System.Windows.Forms.Label lblKontakt;
        private System.Windows.Forms.Label lblGruppe;
        private System.Windows.Forms.ListView lvRechnungen;
        private System.Windows.Forms.ColumnHeader colRechnung;
        private System.Windows.Forms.ColumnHeader colAuftrag;
        private System.Windows.Forms.ColumnHeader colDatum;
        private System.Windows.Forms.ColumnHeader colBetrag;
        private System.Windows.Forms.ColumnHeader colOffen;
        private System.Windows.Forms.ColumnHeader colStatus;
        private System.Windows.Forms.Label lblSumme;
        private System.Windows.Forms.Button btnSchliessen;
    }
}
