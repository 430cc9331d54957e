namespace TELVORIX._Bonitätsprüfung
{
    partial class consumerCheckPlugin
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
            this.lblFirma = new System.Windows.Forms.Label();
            this.lblAnrede = new System.Windows.Forms.Label();
            this.cbAnrede = new System.Windows.Forms.ComboBox();
            this.lblVorname = new System.Windows.Forms.Label();
            this.tbVorname = new System.Windows.Forms.TextBox();
            this.lblNachname = new System.Windows.Forms.Label();
            this.tbNachname = new System.Windows.Forms.TextBox();
            this.lblGeburtsdatum = new System.Windows.Forms.Label();
            this.tbGeburtsdatum = new System.Windows.Forms.TextBox();
            this.lblStrasse = new System.Windows.Forms.Label();
            this.tbStrasse = new System.Windows.Forms.TextBox();
            this.lblPLZ = new System.Windows.Forms.Label();
            this.tbPLZ = new System.Windows.Forms.TextBox();
            this.tbOrt = new System.Windows.Forms.TextBox();
            this.lblLand = new System.Windows.Forms.Label();
            this.tbLand = new System.Windows.Forms.TextBox();
            this.lblBetrag = new System.Windows.Forms.Label();
            this.tbBetrag = new System.Windows.Forms.TextBox();
            this.btnPruefen = new System.Windows.Forms.Button();
            this.lblErgebnis = new System.Windows.Forms.Label();
            this.lblScore = new System.Windows.Forms.Label();
            this.lblHinweis = new System.Windows.Forms.Label();
            this.btnNachbehandlung = new System.Windows.Forms.Button();
            this.btnSchliessen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblHead
            // 
            this.lblHead.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.lblHead.Location = new System.Drawing.Point(12, 10);
            this.lblHead.Name = "lblHead";
            this.lblHead.Size = new System.Drawing.Size(396, 20);
            this.lblHead.TabIndex = 0;
            this.lblHead.Text = "Bonitätsprüfung Privatperson";
            // 
            // lblFirma
            // 
            this.lblFirma.Location = new System.Drawing.Point(12, 32);
            this.lblFirma.Name = "lblFirma";
            this.lblFirma.Size = new System.Drawing.Size(396, 18);
            this.lblFirma.TabIndex = 1;
            // 
            // lblAnrede
            // 
            this.lblAnrede.Location = new System.Drawing.Point(12, 63);
            this.lblAnrede.Name = "lblAnrede";
            this.lblAnrede.Size = new System.Drawing.Size(96, 18);
            this.lblAnrede.TabIndex = 2;
            this.lblAnrede.Text = "Anrede:";
            // 
            // cbAnrede
            // 
            this.cbAnrede.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAnrede.Location = new System.Drawing.Point(110, 60);
            this.cbAnrede.Name = "cbAnrede";
            this.cbAnrede.Size = new System.Drawing.Size(100, 21);
            this.cbAnrede.TabIndex = 3;
            this.cbAnrede.Items.AddRange(new object[] {
            "Herr",
            "Frau"});
            // 
            // lblVorname
            // 
            this.lblVorname.Location = new System.Drawing.Point(12, 89);
            this.lblVorname.Name = "lblVorname";
            this.lblVorname.Size = new System.Drawing.Size(96, 18);
            this.lblVorname.TabIndex = 4;
            this.lblVorname.Text = "Vorname:";
            // 
            // tbVorname
            // 
            this.tbVorname.Location = new System.Drawing.Point(110, 86);
            this.tbVorname.Name = "tbVorname";
            this.tbVorname.Size = new System.Drawing.Size(298, 20);
            this.tbVorname.TabIndex = 5;
            // 
            // lblNachname
            // 
            this.lblNachname.Location = new System.Drawing.Point(12, 115);
            this.lblNachname.Name = "lblNachname";
            this.lblNachname.Size = new System.Drawing.Size(96, 18);
            this.lblNachname.TabIndex = 6;
            this.lblNachname.Text = "Nachname:";
            // 
            // tbNachname
            // 
            this.tbNachname.Location = new System.Drawing.Point(110, 112);
            this.tbNachname.Name = "tbNachname";
            this.tbNachname.Size = new System.Drawing.Size(298, 20);
            this.tbNachname.TabIndex = 7;
            // 
            // lblGeburtsdatum
            // 
            this.lblGeburtsdatum.Location = new System.Drawing.Point(12, 141);
            this.lblGeburtsdatum.Name = "lblGeburtsdatum";
            this.lblGeburtsdatum.Size = new System.Drawing.Size(96, 18);
            this.lblGeburtsdatum.TabIndex = 8;
            this.lblGeburtsdatum.Text = "Geburtsdatum:";
            // 
            // tbGeburtsdatum
            // 
            this.tbGeburtsdatum.Location = new System.Drawing.Point(110, 138);
            this.tbGeburtsdatum.Name = "tbGeburtsdatum";
            this.tbGeburtsdatum.Size = new System.Drawing.Size(298, 20);
            this.tbGeburtsdatum.TabIndex = 9;
            // 
            // lblStrasse
            // 
            this.lblStrasse.Location = new System.Drawing.Point(12, 167);
            this.lblStrasse.Name = "lblStrasse";
            this.lblStrasse.Size = new System.Drawing.Size(96, 18);
            this.lblStrasse.TabIndex = 10;
            this.lblStrasse.Text = "Straße:";
            // 
            // tbStrasse
            // 
            this.tbStrasse.Location = new System.Drawing.Point(110, 164);
            this.tbStrasse.Name = "tbStrasse";
            this.tbStrasse.Size = new System.Drawing.Size(298, 20);
            this.tbStrasse.TabIndex = 11;
            // 
            // lblPLZ
            // 
            this.lblPLZ.Location = new System.Drawing.Point(12, 193);
            this.lblPLZ.Name = "lblPLZ";
            this.lblPLZ.Size = new System.Drawing.Size(96, 18);
            this.lblPLZ.TabIndex = 12;
            this.lblPLZ.Text = "PLZ / Ort:";
            // 
            // tbPLZ
            // 
            this.tbPLZ.Location = new System.Drawing.Point(110, 190);
            this.tbPLZ.Name = "tbPLZ";
            this.tbPLZ.Size = new System.Drawing.Size(60, 20);
            this.tbPLZ.TabIndex = 13;
            // 
            // tbOrt
            // 
            this.tbOrt.Location = new System.Drawing.Point(176, 190);
            this.tbOrt.Name = "tbOrt";
            this.tbOrt.Size = new System.Drawing.Size(232, 20);
            this.tbOrt.TabIndex = 14;
            // 
            // lblLand
            // 
            this.lblLand.Location = new System.Drawing.Point(12, 219);
            this.lblLand.Name = "lblLand";
            this.lblLand.Size = new System.Drawing.Size(96, 18);
            this.lblLand.TabIndex = 15;
            this.lblLand.Text = "Land:";
            // 
            // tbLand
            // 
            this.tbLand.Location = new System.Drawing.Point(110, 216);
            this.tbLand.Name = "tbLand";
            this.tbLand.Size = new System.Drawing.Size(60, 20);
            this.tbLand.TabIndex = 16;
            this.tbLand.Text = "DE";
            // 
            // lblBetrag
            // 
            this.lblBetrag.Location = new System.Drawing.Point(12, 245);
            this.lblBetrag.Name = "lblBetrag";
            this.lblBetrag.Size = new System.Drawing.Size(96, 18);
            this.lblBetrag.TabIndex = 17;
            this.lblBetrag.Text = "Betrag (€):";
            // 
            // tbBetrag
            // 
            this.tbBetrag.Location = new System.Drawing.Point(110, 242);
            this.tbBetrag.Name = "tbBetrag";
            this.tbBetrag.Size = new System.Drawing.Size(100, 20);
            this.tbBetrag.TabIndex = 18;
            this.tbBetrag.Text = "0,00";
            // 
            // btnPruefen
            // 
            this.btnPruefen.Location = new System.Drawing.Point(110, 274);
            this.btnPruefen.Name = "btnPruefen";
            this.btnPruefen.Size = new System.Drawing.Size(100, 26);
            this.btnPruefen.TabIndex = 19;
            this.btnPruefen.Text = "Prüfen";
            this.btnPruefen.UseVisualStyleBackColor = true;
            this.btnPruefen.Click += new System.EventHandler(this.btnPruefen_Click);
            // 
            // lblErgebnis
            // 
            this.lblErgebnis.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.lblErgebnis.Location = new System.Drawing.Point(12, 314);
            this.lblErgebnis.Name = "lblErgebnis";
            this.lblErgebnis.Size = new System.Drawing.Size(396, 20);
            this.lblErgebnis.TabIndex = 20;
            // 
            // lblScore
            // 
            this.lblScore.Location = new System.Drawing.Point(12, 336);
            this.lblScore.Name = "lblScore";
            this.lblScore.Size = new System.Drawing.Size(396, 18);
            this.lblScore.TabIndex = 21;
            // 
            // lblHinweis
            // 
            this.lblHinweis.Location = new System.Drawing.Point(12, 356);
            this.lblHinweis.Name = "lblHinweis";
            this.lblHinweis.Size = new System.Drawing.Size(396, 32);
            this.lblHinweis.TabIndex = 22;
            // 
            // btnNachbehandlung
            // 
            this.btnNachbehandlung.Enabled = false;
            this.btnNachbehandlung.Location = new System.Drawing.Point(12, 394);
            this.btnNachbehandlung.Name = "btnNachbehandlung";
            this.btnNachbehandlung.Size = new System.Drawing.Size(130, 26);
            this.btnNachbehandlung.TabIndex = 23;
            this.btnNachbehandlung.Text = "Ergebnis abrufen";
            this.btnNachbehandlung.UseVisualStyleBackColor = true;
            this.btnNachbehandlung.Click += new System.EventHandler(this.btnNachbehandlung_Click);
            // 
            // btnSchliessen
            // 
            this.btnSchliessen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnSchliessen.Location = new System.Drawing.Point(324, 394);
            this.btnSchliessen.Name = "btnSchliessen";
            this.btnSchliessen.Size = new System.Drawing.Size(84, 26);
            this.btnSchliessen.TabIndex = 24;
            this.btnSchliessen.Text = "Schließen";
            this.btnSchliessen.UseVisualStyleBackColor = true;
            this.btnSchliessen.Click += new System.EventHandler(this.btnSchliessen_Click);
            // 
            // consumerCheckPlugin
            // 
            this.AcceptButton = this.btnPruefen;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnSchliessen;
            this.ClientSize = new System.Drawing.Size(420, 432);
            this.Controls.Add(this.lblHead);
            this.Controls.Add(this.lblFirma);
            this.Controls.Add(this.lblAnrede);
            this.Controls.Add(this.cbAnrede);
            this.Controls.Add(this.lblVorname);
            this.Controls.Add(this.tbVorname);
            this.Controls.Add(this.lblNachname);
            this.Controls.Add(this.tbNachname);
            this.Controls.Add(this.lblGeburtsdatum);
            this.Controls.Add(this.tbGeburtsdatum);
            this.Controls.Add(this.lblStrasse);
            this.Controls.Add(this.tbStrasse);
            this.Controls.Add(this.lblPLZ);
            this.Controls.Add(this.tbPLZ);
            this.Controls.Add(this.tbOrt);
            this.Controls.Add(this.lblLand);
            this.Controls.Add(this.tbLand);
            this.Controls.Add(this.lblBetrag);
            this.Controls.Add(this.tbBetrag);
            this.Controls.Add(this.btnPruefen);
            this.Controls.Add(this.lblErgebnis);
            this.Controls.Add(this.lblScore);
            this.Controls.Add(this.lblHinweis);
            this.Controls.Add(this.btnNachbehandlung);
            this.Controls.Add(this.btnSchliessen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "consumerCheckPlugin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Bonitätsprüfung";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblHead;
        private System.Windows.Forms.Label lblFirma;
        private System.Windows.Forms.Label lblAnrede;
        private System.Windows.Forms.ComboBox cbAnrede;
        private System.Windows.Forms.Label lblVorname;
        private System.Windows.Forms.TextBox tbVorname;
        private System.Windows.Forms.Label lblNachname;
        private System.Windows.Forms.TextBox tbNachname;
        private System.Windows.Forms.Label lblGeburtsdatum;
        private System.Windows.Forms.TextBox tbGeburtsdatum;
        private System.Windows.Forms.Label lblStrasse;
        private System.Windows.Forms.TextBox tbStrasse;
        private System.Windows.Forms.Label lblPLZ;
        private System.Windows.Forms.TextBox tbPLZ;
        private System.Windows.Forms.TextBox tbOrt;
        private System.Windows.Forms.Label lblLand;
        private System.Windows.Forms.TextBox tbLand;
        private System.Windows.Forms.Label lblBetrag;
        private System.Windows.Forms.TextBox tbBetrag;
        private System.Windows.Forms.Button btnPruefen;
        private System.Windows.Forms.Label lblErgebnis;
        private System.Windows.Forms.Label lblScore;
        private System.Windows.Forms.Label lblHinweis;
        private System.Windows.Forms.Button btnNachbehandlung;
        private System.Windows.Forms.Button btnSchliessen;
    }
}
