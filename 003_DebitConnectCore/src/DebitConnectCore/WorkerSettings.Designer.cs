namespace DebitConnectCore
{
    partial class WorkerSettings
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
            this.grpStart = new System.Windows.Forms.GroupBox();
            this.cbxAutoLogin = new System.Windows.Forms.CheckBox();
            this.lblUser = new System.Windows.Forms.Label();
            this.tbUser = new System.Windows.Forms.TextBox();
            this.lblPasswort = new System.Windows.Forms.Label();
            this.tbPasswort = new System.Windows.Forms.TextBox();
            this.lblMandant = new System.Windows.Forms.Label();
            this.tbMandant = new System.Windows.Forms.TextBox();
            this.lblIntervall = new System.Windows.Forms.Label();
            this.cbIntervall = new System.Windows.Forms.ComboBox();
            this.cbxSofort = new System.Windows.Forms.CheckBox();
            this.cbxEmail = new System.Windows.Forms.CheckBox();
            this.tbEmail = new System.Windows.Forms.TextBox();
            this.grpFirma = new System.Windows.Forms.GroupBox();
            this.lblFirma = new System.Windows.Forms.Label();
            this.cbFirma = new System.Windows.Forms.ComboBox();
            this.cbxZe = new System.Windows.Forms.CheckBox();
            this.cbZeArt = new System.Windows.Forms.ComboBox();
            this.cbxZeBCC = new System.Windows.Forms.CheckBox();
            this.cbxZeRG = new System.Windows.Forms.CheckBox();
            this.cbxMa = new System.Windows.Forms.CheckBox();
            this.cbxIn = new System.Windows.Forms.CheckBox();
            this.cbxKomplett = new System.Windows.Forms.CheckBox();
            this.cbxMinBetrag = new System.Windows.Forms.CheckBox();
            this.numMinBetrag = new System.Windows.Forms.NumericUpDown();
            this.lblZahlarten = new System.Windows.Forms.Label();
            this.clbZahlarten = new System.Windows.Forms.CheckedListBox();
            this.lblGruppenMahnung = new System.Windows.Forms.Label();
            this.clbGruppenMahnung = new System.Windows.Forms.CheckedListBox();
            this.lblGruppenInkasso = new System.Windows.Forms.Label();
            this.clbGruppenInkasso = new System.Windows.Forms.CheckedListBox();
            this.btnSpeichern = new System.Windows.Forms.Button();
            this.btnAbbrechen = new System.Windows.Forms.Button();
            this.grpStart.SuspendLayout();
            this.grpFirma.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpStart
            // 
            this.grpStart.Location = new System.Drawing.Point(12, 12);
            this.grpStart.Size = new System.Drawing.Size(680, 150);
            this.grpStart.Text = "Automatischer Start (dieser Rechner)";
            this.grpStart.Name = "grpStart";
            this.grpStart.Controls.Add(this.cbxAutoLogin);
            this.grpStart.Controls.Add(this.lblUser);
            this.grpStart.Controls.Add(this.tbUser);
            this.grpStart.Controls.Add(this.lblPasswort);
            this.grpStart.Controls.Add(this.tbPasswort);
            this.grpStart.Controls.Add(this.lblMandant);
            this.grpStart.Controls.Add(this.tbMandant);
            this.grpStart.Controls.Add(this.lblIntervall);
            this.grpStart.Controls.Add(this.cbIntervall);
            this.grpStart.Controls.Add(this.cbxSofort);
            this.grpStart.Controls.Add(this.cbxEmail);
            this.grpStart.Controls.Add(this.tbEmail);
            // 
            // cbxAutoLogin
            // 
            this.cbxAutoLogin.Location = new System.Drawing.Point(15, 25);
            this.cbxAutoLogin.Size = new System.Drawing.Size(220, 22);
            this.cbxAutoLogin.Text = "Automatisch anmelden";
            this.cbxAutoLogin.Name = "cbxAutoLogin";
            // 
            // lblUser
            // 
            this.lblUser.Location = new System.Drawing.Point(15, 55);
            this.lblUser.Size = new System.Drawing.Size(110, 20);
            this.lblUser.Text = "Benutzer";
            this.lblUser.Name = "lblUser";
            // 
            // tbUser
            // 
            this.tbUser.Location = new System.Drawing.Point(125, 52);
            this.tbUser.Size = new System.Drawing.Size(180, 22);
            this.tbUser.Name = "tbUser";
            // 
            // lblPasswort
            // 
            this.lblPasswort.Location = new System.Drawing.Point(15, 85);
            this.lblPasswort.Size = new System.Drawing.Size(110, 20);
            this.lblPasswort.Text = "Passwort";
            this.lblPasswort.Name = "lblPasswort";
            // 
            // tbPasswort
            // 
            this.tbPasswort.Location = new System.Drawing.Point(125, 82);
            this.tbPasswort.Size = new System.Drawing.Size(180, 22);
            this.tbPasswort.UseSystemPasswordChar = true;
            this.tbPasswort.Name = "tbPasswort";
            // 
            // lblMandant
            // 
            this.lblMandant.Location = new System.Drawing.Point(15, 115);
            this.lblMandant.Size = new System.Drawing.Size(110, 20);
            this.lblMandant.Text = "Mandant";
            this.lblMandant.Name = "lblMandant";
            // 
            // tbMandant
            // 
            this.tbMandant.Location = new System.Drawing.Point(125, 112);
            this.tbMandant.Size = new System.Drawing.Size(180, 22);
            this.tbMandant.Name = "tbMandant";
            // 
            // lblIntervall
            // 
            this.lblIntervall.Location = new System.Drawing.Point(330, 25);
            this.lblIntervall.Size = new System.Drawing.Size(80, 20);
            this.lblIntervall.Text = "Intervall";
            this.lblIntervall.Name = "lblIntervall";
            // 
            // cbIntervall
            // 
            this.cbIntervall.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbIntervall.Location = new System.Drawing.Point(415, 22);
            this.cbIntervall.Size = new System.Drawing.Size(180, 22);
            this.cbIntervall.Items.AddRange(new object[] {"3 Stunden", "6 Stunden", "12 Stunden", "24 Stunden", "einmalig"});
            this.cbIntervall.Name = "cbIntervall";
            // 
            // cbxSofort
            // 
            this.cbxSofort.Location = new System.Drawing.Point(330, 55);
            this.cbxSofort.Size = new System.Drawing.Size(250, 22);
            this.cbxSofort.Text = "Ersten Lauf sofort starten";
            this.cbxSofort.Name = "cbxSofort";
            // 
            // cbxEmail
            // 
            this.cbxEmail.Location = new System.Drawing.Point(330, 85);
            this.cbxEmail.Size = new System.Drawing.Size(250, 22);
            this.cbxEmail.Text = "Bericht per E-Mail an";
            this.cbxEmail.Name = "cbxEmail";
            // 
            // tbEmail
            // 
            this.tbEmail.Location = new System.Drawing.Point(330, 112);
            this.tbEmail.Size = new System.Drawing.Size(265, 22);
            this.tbEmail.Name = "tbEmail";
            // 
            // grpFirma
            // 
            this.grpFirma.Location = new System.Drawing.Point(12, 170);
            this.grpFirma.Size = new System.Drawing.Size(680, 330);
            this.grpFirma.Text = "Firma";
            this.grpFirma.Name = "grpFirma";
            this.grpFirma.Controls.Add(this.lblFirma);
            this.grpFirma.Controls.Add(this.cbFirma);
            this.grpFirma.Controls.Add(this.cbxZe);
            this.grpFirma.Controls.Add(this.cbZeArt);
            this.grpFirma.Controls.Add(this.cbxZeBCC);
            this.grpFirma.Controls.Add(this.cbxZeRG);
            this.grpFirma.Controls.Add(this.cbxMa);
            this.grpFirma.Controls.Add(this.cbxIn);
            this.grpFirma.Controls.Add(this.cbxKomplett);
            this.grpFirma.Controls.Add(this.cbxMinBetrag);
            this.grpFirma.Controls.Add(this.numMinBetrag);
            this.grpFirma.Controls.Add(this.lblZahlarten);
            this.grpFirma.Controls.Add(this.clbZahlarten);
            this.grpFirma.Controls.Add(this.lblGruppenMahnung);
            this.grpFirma.Controls.Add(this.clbGruppenMahnung);
            this.grpFirma.Controls.Add(this.lblGruppenInkasso);
            this.grpFirma.Controls.Add(this.clbGruppenInkasso);
            // 
            // lblFirma
            // 
            this.lblFirma.Location = new System.Drawing.Point(15, 28);
            this.lblFirma.Size = new System.Drawing.Size(60, 20);
            this.lblFirma.Text = "Firma";
            this.lblFirma.Name = "lblFirma";
            // 
            // cbFirma
            // 
            this.cbFirma.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFirma.Location = new System.Drawing.Point(80, 25);
            this.cbFirma.Size = new System.Drawing.Size(300, 22);
            this.cbFirma.SelectedIndexChanged += new System.EventHandler(this.cbFirma_SelectedIndexChanged);
            this.cbFirma.Name = "cbFirma";
            // 
            // cbxZe
            // 
            this.cbxZe.Location = new System.Drawing.Point(15, 60);
            this.cbxZe.Size = new System.Drawing.Size(230, 22);
            this.cbxZe.Text = "Zahlungserinnerungen versenden";
            this.cbxZe.Name = "cbxZe";
            // 
            // cbZeArt
            // 
            this.cbZeArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbZeArt.Location = new System.Drawing.Point(250, 60);
            this.cbZeArt.Size = new System.Drawing.Size(120, 22);
            this.cbZeArt.Items.AddRange(new object[] {"per E-Mail", "per Post"});
            this.cbZeArt.Name = "cbZeArt";
            // 
            // cbxZeBCC
            // 
            this.cbxZeBCC.Location = new System.Drawing.Point(35, 85);
            this.cbxZeBCC.Size = new System.Drawing.Size(220, 22);
            this.cbxZeBCC.Text = "Kopie an die BCC-Adresse";
            this.cbxZeBCC.Name = "cbxZeBCC";
            // 
            // cbxZeRG
            // 
            this.cbxZeRG.Location = new System.Drawing.Point(35, 110);
            this.cbxZeRG.Size = new System.Drawing.Size(220, 22);
            this.cbxZeRG.Text = "Rechnung beilegen";
            this.cbxZeRG.Name = "cbxZeRG";
            // 
            // cbxMa
            // 
            this.cbxMa.Location = new System.Drawing.Point(15, 140);
            this.cbxMa.Size = new System.Drawing.Size(300, 22);
            this.cbxMa.Text = "Mahnungen (Mahnservice) beauftragen";
            this.cbxMa.Name = "cbxMa";
            // 
            // cbxIn
            // 
            this.cbxIn.Location = new System.Drawing.Point(15, 165);
            this.cbxIn.Size = new System.Drawing.Size(300, 22);
            this.cbxIn.Text = "Inkasso beauftragen";
            this.cbxIn.Name = "cbxIn";
            // 
            // cbxKomplett
            // 
            this.cbxKomplett.Location = new System.Drawing.Point(15, 195);
            this.cbxKomplett.Size = new System.Drawing.Size(300, 22);
            this.cbxKomplett.Text = "nur komplett ausgelieferte Aufträge";
            this.cbxKomplett.Name = "cbxKomplett";
            // 
            // cbxMinBetrag
            // 
            this.cbxMinBetrag.Location = new System.Drawing.Point(15, 225);
            this.cbxMinBetrag.Size = new System.Drawing.Size(160, 22);
            this.cbxMinBetrag.Text = "Mindestbetrag (offen)";
            this.cbxMinBetrag.Name = "cbxMinBetrag";
            // 
            // numMinBetrag
            // 
            this.numMinBetrag.DecimalPlaces = 2;
            this.numMinBetrag.Location = new System.Drawing.Point(180, 225);
            this.numMinBetrag.Maximum = new decimal(new int[] {1000000, 0, 0, 0});
            this.numMinBetrag.Size = new System.Drawing.Size(100, 22);
            this.numMinBetrag.Name = "numMinBetrag";
            // 
            // lblZahlarten
            // 
            this.lblZahlarten.Location = new System.Drawing.Point(400, 60);
            this.lblZahlarten.Size = new System.Drawing.Size(200, 20);
            this.lblZahlarten.Text = "Zahlarten";
            this.lblZahlarten.Name = "lblZahlarten";
            // 
            // clbZahlarten
            // 
            this.clbZahlarten.CheckOnClick = true;
            this.clbZahlarten.Location = new System.Drawing.Point(400, 80);
            this.clbZahlarten.Size = new System.Drawing.Size(260, 90);
            this.clbZahlarten.Name = "clbZahlarten";
            // 
            // lblGruppenMahnung
            // 
            this.lblGruppenMahnung.Location = new System.Drawing.Point(400, 175);
            this.lblGruppenMahnung.Size = new System.Drawing.Size(125, 20);
            this.lblGruppenMahnung.Text = "ohne Gruppen: Mahnung";
            this.lblGruppenMahnung.Name = "lblGruppenMahnung";
            // 
            // clbGruppenMahnung
            // 
            this.clbGruppenMahnung.CheckOnClick = true;
            this.clbGruppenMahnung.Location = new System.Drawing.Point(400, 195);
            this.clbGruppenMahnung.Size = new System.Drawing.Size(125, 120);
            this.clbGruppenMahnung.Name = "clbGruppenMahnung";
            // 
            // lblGruppenInkasso
            // 
            this.lblGruppenInkasso.Location = new System.Drawing.Point(535, 175);
            this.lblGruppenInkasso.Size = new System.Drawing.Size(120, 20);
            this.lblGruppenInkasso.Text = "Inkasso";
            this.lblGruppenInkasso.Name = "lblGruppenInkasso";
            // 
            // clbGruppenInkasso
            // 
            this.clbGruppenInkasso.CheckOnClick = true;
            this.clbGruppenInkasso.Location = new System.Drawing.Point(535, 195);
            this.clbGruppenInkasso.Size = new System.Drawing.Size(125, 120);
            this.clbGruppenInkasso.Name = "clbGruppenInkasso";
            // 
            // btnSpeichern
            // 
            this.btnSpeichern.Location = new System.Drawing.Point(496, 510);
            this.btnSpeichern.Size = new System.Drawing.Size(95, 28);
            this.btnSpeichern.Text = "Speichern";
            this.btnSpeichern.Click += new System.EventHandler(this.btnSpeichern_Click);
            this.btnSpeichern.Name = "btnSpeichern";
            // 
            // btnAbbrechen
            // 
            this.btnAbbrechen.Location = new System.Drawing.Point(597, 510);
            this.btnAbbrechen.Size = new System.Drawing.Size(95, 28);
            this.btnAbbrechen.Text = "Abbrechen";
            this.btnAbbrechen.Click += new System.EventHandler(this.btnAbbrechen_Click);
            this.btnAbbrechen.Name = "btnAbbrechen";
            // 
            // WorkerSettings
            // 
            this.ClientSize = new System.Drawing.Size(704, 550);
            this.Controls.Add(this.grpStart);
            this.Controls.Add(this.grpFirma);
            this.Controls.Add(this.btnSpeichern);
            this.Controls.Add(this.btnAbbrechen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WorkerSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Automatischer Lauf";
            this.Load += new System.EventHandler(this.WorkerSettings_Load);
            this.grpStart.ResumeLayout(false);
            this.grpStart.PerformLayout();
            this.grpFirma.ResumeLayout(false);
            this.grpFirma.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox grpStart;
        private System.Windows.Forms.CheckBox cbxAutoLogin;
        private System.Windows.Forms.Label lblUser;
        private System.Windows.Forms.TextBox tbUser;
        private System.Windows.Forms.Label lblPasswort;
        private System.Windows.Forms.TextBox tbPasswort;
        private System.Windows.Forms.Label lblMandant;
        private System.Windows.Forms.TextBox tbMandant;
        private System.Windows.Forms.Label lblIntervall;
        private System.Windows.Forms.ComboBox cbIntervall;
        private System.Windows.Forms.CheckBox cbxSofort;
        private System.Windows.Forms.CheckBox cbxEmail;
        private System.Windows.Forms.TextBox tbEmail;
        private System.Windows.Forms.GroupBox grpFirma;
        private System.Windows.Forms.Label lblFirma;
        private System.Windows.Forms.ComboBox cbFirma;
        private System.Windows.Forms.CheckBox cbxZe;
        private System.Windows.Forms.ComboBox cbZeArt;
        private System.Windows.Forms.CheckBox cbxZeBCC;
        private System.Windows.Forms.CheckBox cbxZeRG;
        private System.Windows.Forms.CheckBox cbxMa;
        private System.Windows.Forms.CheckBox cbxIn;
        private System.Windows.Forms.CheckBox cbxKomplett;
        private System.Windows.Forms.CheckBox cbxMinBetrag;
        private System.Windows.Forms.NumericUpDown numMinBetrag;
        private System.Windows.Forms.Label lblZahlarten;
        private System.Windows.Forms.CheckedListBox clbZahlarten;
        private System.Windows.Forms.Label lblGruppenMahnung;
        private System.Windows.Forms.CheckedListBox clbGruppenMahnung;
        private System.Windows.Forms.Label lblGruppenInkasso;
        private System.Windows.Forms.CheckedListBox clbGruppenInkasso;
        private System.Windows.Forms.Button btnSpeichern;
        private System.Windows.Forms.Button btnAbbrechen;
    }
}
