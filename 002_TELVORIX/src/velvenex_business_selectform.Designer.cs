namespace TELVORIX
{
    partial class velvenex_business_selectform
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
            this.lblFirma = new System.Windows.Forms.Label();
            this.ifirma = new System.Windows.Forms.Label();
            this.lblStrasse = new System.Windows.Forms.Label();
            this.istrasse = new System.Windows.Forms.Label();
            this.lblAdresse = new System.Windows.Forms.Label();
            this.iadresse = new System.Windows.Forms.Label();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.btnUebernehmen = new System.Windows.Forms.Button();
            this.btnKeine = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(12, 12);
            this.lblInfo.Size = new System.Drawing.Size(596, 20);
            this.lblInfo.Text = "Zu dieser Firma wurden mehrere Einträge gefunden. Bitte wählen Sie den passenden aus.";
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Name = "lblInfo";
            // 
            // lblFirma
            // 
            this.lblFirma.Location = new System.Drawing.Point(12, 40);
            this.lblFirma.Size = new System.Drawing.Size(80, 20);
            this.lblFirma.Text = "Firma";
            this.lblFirma.TabIndex = 1;
            this.lblFirma.Name = "lblFirma";
            // 
            // ifirma
            // 
            this.ifirma.Location = new System.Drawing.Point(98, 40);
            this.ifirma.Size = new System.Drawing.Size(510, 20);
            this.ifirma.TabIndex = 2;
            this.ifirma.Name = "ifirma";
            // 
            // lblStrasse
            // 
            this.lblStrasse.Location = new System.Drawing.Point(12, 62);
            this.lblStrasse.Size = new System.Drawing.Size(80, 20);
            this.lblStrasse.Text = "Straße";
            this.lblStrasse.TabIndex = 3;
            this.lblStrasse.Name = "lblStrasse";
            // 
            // istrasse
            // 
            this.istrasse.Location = new System.Drawing.Point(98, 62);
            this.istrasse.Size = new System.Drawing.Size(510, 20);
            this.istrasse.TabIndex = 4;
            this.istrasse.Name = "istrasse";
            // 
            // lblAdresse
            // 
            this.lblAdresse.Location = new System.Drawing.Point(12, 84);
            this.lblAdresse.Size = new System.Drawing.Size(80, 20);
            this.lblAdresse.Text = "PLZ/Ort";
            this.lblAdresse.TabIndex = 5;
            this.lblAdresse.Name = "lblAdresse";
            // 
            // iadresse
            // 
            this.iadresse.Location = new System.Drawing.Point(98, 84);
            this.iadresse.Size = new System.Drawing.Size(510, 20);
            this.iadresse.TabIndex = 6;
            this.iadresse.Name = "iadresse";
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(12, 112);
            this.listView1.MultiSelect = false;
            this.listView1.Size = new System.Drawing.Size(596, 220);
            this.listView1.TabIndex = 7;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.Name = "listView1";
            this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 200;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Straße";
            this.columnHeader2.Width = 150;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "PLZ";
            this.columnHeader3.Width = 60;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Ort";
            this.columnHeader4.Width = 110;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Treffergüte";
            this.columnHeader5.Width = 70;
            // 
            // btnUebernehmen
            // 
            this.btnUebernehmen.Location = new System.Drawing.Point(374, 342);
            this.btnUebernehmen.Size = new System.Drawing.Size(112, 28);
            this.btnUebernehmen.Text = "Übernehmen";
            this.btnUebernehmen.TabIndex = 8;
            this.btnUebernehmen.UseVisualStyleBackColor = true;
            this.btnUebernehmen.Name = "btnUebernehmen";
            this.btnUebernehmen.Click += new System.EventHandler(this.btnUebernehmen_Click);
            // 
            // btnKeine
            // 
            this.btnKeine.Location = new System.Drawing.Point(496, 342);
            this.btnKeine.Size = new System.Drawing.Size(112, 28);
            this.btnKeine.Text = "Keine Recherche";
            this.btnKeine.TabIndex = 9;
            this.btnKeine.UseVisualStyleBackColor = true;
            this.btnKeine.Name = "btnKeine";
            this.btnKeine.Click += new System.EventHandler(this.btnKeine_Click);
            // 
            // velvenex_business_selectform
            // 
            this.CancelButton = this.btnKeine;
            this.ClientSize = new System.Drawing.Size(620, 382);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.lblFirma);
            this.Controls.Add(this.ifirma);
            this.Controls.Add(this.lblStrasse);
            this.Controls.Add(this.istrasse);
            this.Controls.Add(this.lblAdresse);
            this.Controls.Add(this.iadresse);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.btnUebernehmen);
            this.Controls.Add(this.btnKeine);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "velvenex_business_selectform";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Firmenauskunft: Auswahl";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.velvenex_business_selectform_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Label lblFirma;
        public System.Windows.Forms.Label ifirma;
        private System.Windows.Forms.Label lblStrasse;
        public System.Windows.Forms.Label istrasse;
        private System.Windows.Forms.Label lblAdresse;
        public System.Windows.Forms.Label iadresse;
        public System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.Button btnUebernehmen;
        private System.Windows.Forms.Button btnKeine;
    }
}
