namespace TELVORIX._Forms
{
    partial class belmefenRechnungen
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
            this.lblSuche = new System.Windows.Forms.Label();
            this.tbSuche = new System.Windows.Forms.TextBox();
            this.btnSuche = new System.Windows.Forms.Button();
            this.lvBelege = new System.Windows.Forms.ListView();
            this.colRechnung = new System.Windows.Forms.ColumnHeader();
            this.colBeleg = new System.Windows.Forms.ColumnHeader();
            this.colDatum = new System.Windows.Forms.ColumnHeader();
            this.colText = new System.Windows.Forms.ColumnHeader();
            this.colSumme = new System.Windows.Forms.ColumnHeader();
            this.colAusgezahlt = new System.Windows.Forms.ColumnHeader();
            this.colRichtung = new System.Windows.Forms.ColumnHeader();
            this.colGebucht = new System.Windows.Forms.ColumnHeader();
            this.lblPositionen = new System.Windows.Forms.Label();
            this.lvPositionen = new System.Windows.Forms.ListView();
            this.colZeile = new System.Windows.Forms.ColumnHeader();
            this.colGebText = new System.Windows.Forms.ColumnHeader();
            this.colGebuehr = new System.Windows.Forms.ColumnHeader();
            this.lblAnzahl = new System.Windows.Forms.Label();
            this.btnOeffnen = new System.Windows.Forms.Button();
            this.btnSynch = new System.Windows.Forms.Button();
            this.btnSchliessen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblSuche
            // 
            this.lblSuche.Location = new System.Drawing.Point(12, 15);
            this.lblSuche.Name = "lblSuche";
            this.lblSuche.Size = new System.Drawing.Size(100, 18);
            this.lblSuche.TabIndex = 0;
            this.lblSuche.Text = "Rechnungsnummer:";
            // 
            // tbSuche
            // 
            this.tbSuche.Location = new System.Drawing.Point(114, 12);
            this.tbSuche.Name = "tbSuche";
            this.tbSuche.Size = new System.Drawing.Size(160, 20);
            this.tbSuche.TabIndex = 1;
            // 
            // btnSuche
            // 
            this.btnSuche.Location = new System.Drawing.Point(280, 10);
            this.btnSuche.Name = "btnSuche";
            this.btnSuche.Size = new System.Drawing.Size(84, 24);
            this.btnSuche.TabIndex = 2;
            this.btnSuche.Text = "Suchen";
            this.btnSuche.UseVisualStyleBackColor = true;
            this.btnSuche.Click += new System.EventHandler(this.btnSuche_Click);
            // 
            // lvBelege
            // 
            this.lvBelege.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colRechnung,
            this.colBeleg,
            this.colDatum,
            this.colText,
            this.colSumme,
            this.colAusgezahlt,
            this.colRichtung,
            this.colGebucht});
            this.lvBelege.FullRowSelect = true;
            this.lvBelege.HideSelection = false;
            this.lvBelege.Location = new System.Drawing.Point(12, 42);
            this.lvBelege.MultiSelect = false;
            this.lvBelege.Name = "lvBelege";
            this.lvBelege.Size = new System.Drawing.Size(756, 220);
            this.lvBelege.TabIndex = 3;
            this.lvBelege.UseCompatibleStateImageBehavior = false;
            this.lvBelege.View = System.Windows.Forms.View.Details;
            this.lvBelege.SelectedIndexChanged += new System.EventHandler(this.lvBelege_SelectedIndexChanged);
            this.lvBelege.DoubleClick += new System.EventHandler(this.lvBelege_DoubleClick);
            // 
            // colRechnung
            // 
            this.colRechnung.Text = "Rechnung";
            this.colRechnung.Width = 90;
            // 
            // colBeleg
            // 
            this.colBeleg.Text = "Beleg";
            this.colBeleg.Width = 80;
            // 
            // colDatum
            // 
            this.colDatum.Text = "Datum";
            this.colDatum.Width = 80;
            // 
            // colText
            // 
            this.colText.Text = "Text";
            this.colText.Width = 200;
            // 
            // colSumme
            // 
            this.colSumme.Text = "Summe";
            this.colSumme.Width = 80;
            this.colSumme.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // colAusgezahlt
            // 
            this.colAusgezahlt.Text = "Ausgezahlt";
            this.colAusgezahlt.Width = 80;
            this.colAusgezahlt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // colRichtung
            // 
            this.colRichtung.Text = "Richtung";
            this.colRichtung.Width = 60;
            // 
            // colGebucht
            // 
            this.colGebucht.Text = "Gebucht";
            this.colGebucht.Width = 80;
            // 
            // lblPositionen
            // 
            this.lblPositionen.Location = new System.Drawing.Point(12, 270);
            this.lblPositionen.Name = "lblPositionen";
            this.lblPositionen.Size = new System.Drawing.Size(300, 16);
            this.lblPositionen.TabIndex = 4;
            this.lblPositionen.Text = "Positionen des Belegs:";
            // 
            // lvPositionen
            // 
            this.lvPositionen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colZeile,
            this.colGebText,
            this.colGebuehr});
            this.lvPositionen.FullRowSelect = true;
            this.lvPositionen.Location = new System.Drawing.Point(12, 288);
            this.lvPositionen.Name = "lvPositionen";
            this.lvPositionen.Size = new System.Drawing.Size(756, 130);
            this.lvPositionen.TabIndex = 5;
            this.lvPositionen.UseCompatibleStateImageBehavior = false;
            this.lvPositionen.View = System.Windows.Forms.View.Details;
            // 
            // colZeile
            // 
            this.colZeile.Text = "Zeile";
            this.colZeile.Width = 50;
            // 
            // colGebText
            // 
            this.colGebText.Text = "Text";
            this.colGebText.Width = 500;
            // 
            // colGebuehr
            // 
            this.colGebuehr.Text = "Betrag";
            this.colGebuehr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colGebuehr.Width = 90;
            // 
            // lblAnzahl
            // 
            this.lblAnzahl.Location = new System.Drawing.Point(12, 432);
            this.lblAnzahl.Name = "lblAnzahl";
            this.lblAnzahl.Size = new System.Drawing.Size(200, 18);
            this.lblAnzahl.TabIndex = 6;
            // 
            // btnOeffnen
            // 
            this.btnOeffnen.Location = new System.Drawing.Point(404, 428);
            this.btnOeffnen.Name = "btnOeffnen";
            this.btnOeffnen.Size = new System.Drawing.Size(110, 26);
            this.btnOeffnen.TabIndex = 7;
            this.btnOeffnen.Text = "Beleg öffnen";
            this.btnOeffnen.UseVisualStyleBackColor = true;
            this.btnOeffnen.Click += new System.EventHandler(this.btnOeffnen_Click);
            // 
            // btnSynch
            // 
            this.btnSynch.Location = new System.Drawing.Point(520, 428);
            this.btnSynch.Name = "btnSynch";
            this.btnSynch.Size = new System.Drawing.Size(150, 26);
            this.btnSynch.TabIndex = 8;
            this.btnSynch.Text = "Neu synchronisieren";
            this.btnSynch.UseVisualStyleBackColor = true;
            this.btnSynch.Click += new System.EventHandler(this.btnSynch_Click);
            // 
            // btnSchliessen
            // 
            this.btnSchliessen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnSchliessen.Location = new System.Drawing.Point(684, 428);
            this.btnSchliessen.Name = "btnSchliessen";
            this.btnSchliessen.Size = new System.Drawing.Size(84, 26);
            this.btnSchliessen.TabIndex = 9;
            this.btnSchliessen.Text = "Schließen";
            this.btnSchliessen.UseVisualStyleBackColor = true;
            this.btnSchliessen.Click += new System.EventHandler(this.btnSchliessen_Click);
            // 
            // belmefenRechnungen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnSchliessen;
            this.ClientSize = new System.Drawing.Size(780, 466);
            this.Controls.Add(this.lblSuche);
            this.Controls.Add(this.tbSuche);
            this.Controls.Add(this.btnSuche);
            this.Controls.Add(this.lvBelege);
            this.Controls.Add(this.lblPositionen);
            this.Controls.Add(this.lvPositionen);
            this.Controls.Add(this.lblAnzahl);
            this.Controls.Add(this.btnOeffnen);
            this.Controls.Add(this.btnSynch);
            this.Controls.Add(this.btnSchliessen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "belmefenRechnungen";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Belege des Inkassodienstes";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblSuche;
        private System.Windows.Forms.TextBox tbSuche;
        private System.Windows.Forms.Button btnSuche;
        private System.Windows.Forms.ListView lvBelege;
        private System.Windows.Forms.ColumnHeader colRechnung;
        private System.Windows.Forms.ColumnHeader colBeleg;
        private System.Windows.Forms.ColumnHeader colDatum;
        private System.Windows.Forms.ColumnHeader colText;
        private System.Windows.Forms.ColumnHeader colSumme;
        private System.Windows.Forms.ColumnHeader colAusgezahlt;
        private System.Windows.Forms.ColumnHeader colRichtung;
        private System.Windows.Forms.ColumnHeader colGebucht;
        private System.Windows.Forms.Label lblPositionen;
        private System.Windows.Forms.ListView lvPositionen;
        private System.Windows.Forms.ColumnHeader colZeile;
        private System.Windows.Forms.ColumnHeader colGebText;
        private System.Windows.Forms.ColumnHeader colGebuehr;
        private System.Windows.Forms.Label lblAnzahl;
        private System.Windows.Forms.Button btnOeffnen;
        private System.Windows.Forms.Button btnSynch;
        private System.Windows.Forms.Button btnSchliessen;
    }
}
