namespace TELVORIX
{
    partial class DetailForm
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
            this.components = new System.ComponentModel.Container();
            this.lblRechnung = new System.Windows.Forms.Label();
            this.lblAktenzeichen = new System.Windows.Forms.Label();
            this.grpSchuldner = new System.Windows.Forms.GroupBox();
            this.nameZeile1 = new System.Windows.Forms.Label();
            this.nz2 = new System.Windows.Forms.Label();
            this.anschriftZeile = new System.Windows.Forms.Label();
            this.kontaktZeile = new System.Windows.Forms.Label();
            this.telZeile = new System.Windows.Forms.Label();
            this.MailZeile = new System.Windows.Forms.Label();
            this.grpKonto = new System.Windows.Forms.GroupBox();
            this.lblSoll = new System.Windows.Forms.Label();
            this.lblHaben = new System.Windows.Forms.Label();
            this.lblSaldo = new System.Windows.Forms.Label();
            this.lblHf = new System.Windows.Forms.Label();
            this.hssoll = new System.Windows.Forms.Label();
            this.hshaben = new System.Windows.Forms.Label();
            this.hssaldo = new System.Windows.Forms.Label();
            this.lblZinsen = new System.Windows.Forms.Label();
            this.hszsoll = new System.Windows.Forms.Label();
            this.hszhaben = new System.Windows.Forms.Label();
            this.hszsaldo = new System.Windows.Forms.Label();
            this.lblVk = new System.Windows.Forms.Label();
            this.vksoll = new System.Windows.Forms.Label();
            this.vkhaben = new System.Windows.Forms.Label();
            this.vksaldo = new System.Windows.Forms.Label();
            this.lblKosten = new System.Windows.Forms.Label();
            this.kostennsoll = new System.Windows.Forms.Label();
            this.kostenhaben = new System.Windows.Forms.Label();
            this.kostensaldo = new System.Windows.Forms.Label();
            this.lblSumme = new System.Windows.Forms.Label();
            this.saldensoll = new System.Windows.Forms.Label();
            this.saldenhaben = new System.Windows.Forms.Label();
            this.saldensaldo = new System.Windows.Forms.Label();
            this.lblSB = new System.Windows.Forms.Label();
            this.nachichtsb = new System.Windows.Forms.LinkLabel();
            this.lblEv = new System.Windows.Forms.Label();
            this.ev = new System.Windows.Forms.Label();
            this.lblTitel = new System.Windows.Forms.Label();
            this.titelinfo = new System.Windows.Forms.TextBox();
            this.lblVerlauf = new System.Windows.Forms.Label();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnSchliessen = new System.Windows.Forms.Button();
            this.grpSchuldner.SuspendLayout();
            this.grpKonto.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblRechnung
            // 
            this.lblRechnung.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.lblRechnung.Location = new System.Drawing.Point(12, 10);
            this.lblRechnung.Name = "lblRechnung";
            this.lblRechnung.Size = new System.Drawing.Size(760, 20);
            this.lblRechnung.TabIndex = 0;
            // 
            // lblAktenzeichen
            // 
            this.lblAktenzeichen.Location = new System.Drawing.Point(12, 32);
            this.lblAktenzeichen.Name = "lblAktenzeichen";
            this.lblAktenzeichen.Size = new System.Drawing.Size(760, 18);
            this.lblAktenzeichen.TabIndex = 1;
            // 
            // grpSchuldner
            // 
            this.grpSchuldner.Controls.Add(this.nameZeile1);
            this.grpSchuldner.Controls.Add(this.nz2);
            this.grpSchuldner.Controls.Add(this.anschriftZeile);
            this.grpSchuldner.Controls.Add(this.kontaktZeile);
            this.grpSchuldner.Controls.Add(this.telZeile);
            this.grpSchuldner.Controls.Add(this.MailZeile);
            this.grpSchuldner.Location = new System.Drawing.Point(12, 56);
            this.grpSchuldner.Name = "grpSchuldner";
            this.grpSchuldner.Size = new System.Drawing.Size(380, 150);
            this.grpSchuldner.TabIndex = 2;
            this.grpSchuldner.TabStop = false;
            this.grpSchuldner.Text = "Schuldner";
            // 
            // nameZeile1
            // 
            this.nameZeile1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.nameZeile1.Location = new System.Drawing.Point(10, 20);
            this.nameZeile1.Name = "nameZeile1";
            this.nameZeile1.Size = new System.Drawing.Size(360, 18);
            this.nameZeile1.TabIndex = 3;
            // 
            // nz2
            // 
            this.nz2.Location = new System.Drawing.Point(10, 40);
            this.nz2.Name = "nz2";
            this.nz2.Size = new System.Drawing.Size(360, 18);
            this.nz2.TabIndex = 4;
            // 
            // anschriftZeile
            // 
            this.anschriftZeile.Location = new System.Drawing.Point(10, 60);
            this.anschriftZeile.Name = "anschriftZeile";
            this.anschriftZeile.Size = new System.Drawing.Size(360, 18);
            this.anschriftZeile.TabIndex = 5;
            // 
            // kontaktZeile
            // 
            this.kontaktZeile.Location = new System.Drawing.Point(10, 80);
            this.kontaktZeile.Name = "kontaktZeile";
            this.kontaktZeile.Size = new System.Drawing.Size(360, 18);
            this.kontaktZeile.TabIndex = 6;
            // 
            // telZeile
            // 
            this.telZeile.Location = new System.Drawing.Point(10, 100);
            this.telZeile.Name = "telZeile";
            this.telZeile.Size = new System.Drawing.Size(360, 18);
            this.telZeile.TabIndex = 7;
            // 
            // MailZeile
            // 
            this.MailZeile.Location = new System.Drawing.Point(10, 120);
            this.MailZeile.Name = "MailZeile";
            this.MailZeile.Size = new System.Drawing.Size(360, 18);
            this.MailZeile.TabIndex = 8;
            // 
            // grpKonto
            // 
            this.grpKonto.Controls.Add(this.lblSoll);
            this.grpKonto.Controls.Add(this.lblHaben);
            this.grpKonto.Controls.Add(this.lblSaldo);
            this.grpKonto.Controls.Add(this.lblHf);
            this.grpKonto.Controls.Add(this.hssoll);
            this.grpKonto.Controls.Add(this.hshaben);
            this.grpKonto.Controls.Add(this.hssaldo);
            this.grpKonto.Controls.Add(this.lblZinsen);
            this.grpKonto.Controls.Add(this.hszsoll);
            this.grpKonto.Controls.Add(this.hszhaben);
            this.grpKonto.Controls.Add(this.hszsaldo);
            this.grpKonto.Controls.Add(this.lblVk);
            this.grpKonto.Controls.Add(this.vksoll);
            this.grpKonto.Controls.Add(this.vkhaben);
            this.grpKonto.Controls.Add(this.vksaldo);
            this.grpKonto.Controls.Add(this.lblKosten);
            this.grpKonto.Controls.Add(this.kostennsoll);
            this.grpKonto.Controls.Add(this.kostenhaben);
            this.grpKonto.Controls.Add(this.kostensaldo);
            this.grpKonto.Controls.Add(this.lblSumme);
            this.grpKonto.Controls.Add(this.saldensoll);
            this.grpKonto.Controls.Add(this.saldenhaben);
            this.grpKonto.Controls.Add(this.saldensaldo);
            this.grpKonto.Location = new System.Drawing.Point(400, 56);
            this.grpKonto.Name = "grpKonto";
            this.grpKonto.Size = new System.Drawing.Size(372, 150);
            this.grpKonto.TabIndex = 9;
            this.grpKonto.TabStop = false;
            this.grpKonto.Text = "Forderungskonto";
            // 
            // lblSoll
            // 
            this.lblSoll.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblSoll.Location = new System.Drawing.Point(150, 20);
            this.lblSoll.Name = "lblSoll";
            this.lblSoll.Size = new System.Drawing.Size(66, 18);
            this.lblSoll.TabIndex = 10;
            this.lblSoll.Text = "Soll";
            this.lblSoll.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblHaben
            // 
            this.lblHaben.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblHaben.Location = new System.Drawing.Point(222, 20);
            this.lblHaben.Name = "lblHaben";
            this.lblHaben.Size = new System.Drawing.Size(66, 18);
            this.lblHaben.TabIndex = 11;
            this.lblHaben.Text = "Haben";
            this.lblHaben.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblSaldo
            // 
            this.lblSaldo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblSaldo.Location = new System.Drawing.Point(294, 20);
            this.lblSaldo.Name = "lblSaldo";
            this.lblSaldo.Size = new System.Drawing.Size(66, 18);
            this.lblSaldo.TabIndex = 12;
            this.lblSaldo.Text = "Saldo";
            this.lblSaldo.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblHf
            // 
            this.lblHf.Location = new System.Drawing.Point(10, 42);
            this.lblHf.Name = "lblHf";
            this.lblHf.Size = new System.Drawing.Size(138, 18);
            this.lblHf.TabIndex = 13;
            this.lblHf.Text = "Hauptforderung";
            // 
            // hssoll
            // 
            this.hssoll.Location = new System.Drawing.Point(150, 42);
            this.hssoll.Name = "hssoll";
            this.hssoll.Size = new System.Drawing.Size(66, 18);
            this.hssoll.TabIndex = 14;
            this.hssoll.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // hshaben
            // 
            this.hshaben.Location = new System.Drawing.Point(222, 42);
            this.hshaben.Name = "hshaben";
            this.hshaben.Size = new System.Drawing.Size(66, 18);
            this.hshaben.TabIndex = 15;
            this.hshaben.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // hssaldo
            // 
            this.hssaldo.Location = new System.Drawing.Point(294, 42);
            this.hssaldo.Name = "hssaldo";
            this.hssaldo.Size = new System.Drawing.Size(66, 18);
            this.hssaldo.TabIndex = 16;
            this.hssaldo.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblZinsen
            // 
            this.lblZinsen.Location = new System.Drawing.Point(10, 62);
            this.lblZinsen.Name = "lblZinsen";
            this.lblZinsen.Size = new System.Drawing.Size(138, 18);
            this.lblZinsen.TabIndex = 17;
            this.lblZinsen.Text = "Zinsen";
            // 
            // hszsoll
            // 
            this.hszsoll.Location = new System.Drawing.Point(150, 62);
            this.hszsoll.Name = "hszsoll";
            this.hszsoll.Size = new System.Drawing.Size(66, 18);
            this.hszsoll.TabIndex = 18;
            this.hszsoll.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // hszhaben
            // 
            this.hszhaben.Location = new System.Drawing.Point(222, 62);
            this.hszhaben.Name = "hszhaben";
            this.hszhaben.Size = new System.Drawing.Size(66, 18);
            this.hszhaben.TabIndex = 19;
            this.hszhaben.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // hszsaldo
            // 
            this.hszsaldo.Location = new System.Drawing.Point(294, 62);
            this.hszsaldo.Name = "hszsaldo";
            this.hszsaldo.Size = new System.Drawing.Size(66, 18);
            this.hszsaldo.TabIndex = 20;
            this.hszsaldo.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblVk
            // 
            this.lblVk.Location = new System.Drawing.Point(10, 82);
            this.lblVk.Name = "lblVk";
            this.lblVk.Size = new System.Drawing.Size(138, 18);
            this.lblVk.TabIndex = 21;
            this.lblVk.Text = "verzinsliche Kosten";
            // 
            // vksoll
            // 
            this.vksoll.Location = new System.Drawing.Point(150, 82);
            this.vksoll.Name = "vksoll";
            this.vksoll.Size = new System.Drawing.Size(66, 18);
            this.vksoll.TabIndex = 22;
            this.vksoll.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // vkhaben
            // 
            this.vkhaben.Location = new System.Drawing.Point(222, 82);
            this.vkhaben.Name = "vkhaben";
            this.vkhaben.Size = new System.Drawing.Size(66, 18);
            this.vkhaben.TabIndex = 23;
            this.vkhaben.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // vksaldo
            // 
            this.vksaldo.Location = new System.Drawing.Point(294, 82);
            this.vksaldo.Name = "vksaldo";
            this.vksaldo.Size = new System.Drawing.Size(66, 18);
            this.vksaldo.TabIndex = 24;
            this.vksaldo.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblKosten
            // 
            this.lblKosten.Location = new System.Drawing.Point(10, 102);
            this.lblKosten.Name = "lblKosten";
            this.lblKosten.Size = new System.Drawing.Size(138, 18);
            this.lblKosten.TabIndex = 25;
            this.lblKosten.Text = "Kosten";
            // 
            // kostennsoll
            // 
            this.kostennsoll.Location = new System.Drawing.Point(150, 102);
            this.kostennsoll.Name = "kostennsoll";
            this.kostennsoll.Size = new System.Drawing.Size(66, 18);
            this.kostennsoll.TabIndex = 26;
            this.kostennsoll.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // kostenhaben
            // 
            this.kostenhaben.Location = new System.Drawing.Point(222, 102);
            this.kostenhaben.Name = "kostenhaben";
            this.kostenhaben.Size = new System.Drawing.Size(66, 18);
            this.kostenhaben.TabIndex = 27;
            this.kostenhaben.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // kostensaldo
            // 
            this.kostensaldo.Location = new System.Drawing.Point(294, 102);
            this.kostensaldo.Name = "kostensaldo";
            this.kostensaldo.Size = new System.Drawing.Size(66, 18);
            this.kostensaldo.TabIndex = 28;
            this.kostensaldo.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblSumme
            // 
            this.lblSumme.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblSumme.Location = new System.Drawing.Point(10, 126);
            this.lblSumme.Name = "lblSumme";
            this.lblSumme.Size = new System.Drawing.Size(138, 18);
            this.lblSumme.TabIndex = 29;
            this.lblSumme.Text = "Summe";
            // 
            // saldensoll
            // 
            this.saldensoll.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.saldensoll.Location = new System.Drawing.Point(150, 126);
            this.saldensoll.Name = "saldensoll";
            this.saldensoll.Size = new System.Drawing.Size(66, 18);
            this.saldensoll.TabIndex = 30;
            this.saldensoll.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // saldenhaben
            // 
            this.saldenhaben.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.saldenhaben.Location = new System.Drawing.Point(222, 126);
            this.saldenhaben.Name = "saldenhaben";
            this.saldenhaben.Size = new System.Drawing.Size(66, 18);
            this.saldenhaben.TabIndex = 31;
            this.saldenhaben.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // saldensaldo
            // 
            this.saldensaldo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.saldensaldo.Location = new System.Drawing.Point(294, 126);
            this.saldensaldo.Name = "saldensaldo";
            this.saldensaldo.Size = new System.Drawing.Size(66, 18);
            this.saldensaldo.TabIndex = 32;
            this.saldensaldo.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblSB
            // 
            this.lblSB.Location = new System.Drawing.Point(12, 216);
            this.lblSB.Name = "lblSB";
            this.lblSB.Size = new System.Drawing.Size(96, 18);
            this.lblSB.TabIndex = 33;
            this.lblSB.Text = "Sachbearbeiter:";
            // 
            // nachichtsb
            // 
            this.nachichtsb.Location = new System.Drawing.Point(110, 216);
            this.nachichtsb.Name = "nachichtsb";
            this.nachichtsb.Size = new System.Drawing.Size(282, 18);
            this.nachichtsb.TabIndex = 34;
            this.nachichtsb.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.nachichtsb_LinkClicked);
            // 
            // lblEv
            // 
            this.lblEv.Location = new System.Drawing.Point(400, 216);
            this.lblEv.Name = "lblEv";
            this.lblEv.Size = new System.Drawing.Size(96, 18);
            this.lblEv.TabIndex = 35;
            this.lblEv.Text = "EV-Datum:";
            // 
            // ev
            // 
            this.ev.Location = new System.Drawing.Point(498, 216);
            this.ev.Name = "ev";
            this.ev.Size = new System.Drawing.Size(274, 18);
            this.ev.TabIndex = 36;
            // 
            // lblTitel
            // 
            this.lblTitel.Location = new System.Drawing.Point(12, 240);
            this.lblTitel.Name = "lblTitel";
            this.lblTitel.Size = new System.Drawing.Size(300, 16);
            this.lblTitel.TabIndex = 37;
            this.lblTitel.Text = "Titel und Vollstreckung:";
            // 
            // titelinfo
            // 
            this.titelinfo.Location = new System.Drawing.Point(12, 258);
            this.titelinfo.Multiline = true;
            this.titelinfo.Name = "titelinfo";
            this.titelinfo.ReadOnly = true;
            this.titelinfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.titelinfo.Size = new System.Drawing.Size(760, 52);
            this.titelinfo.TabIndex = 38;
            // 
            // lblVerlauf
            // 
            this.lblVerlauf.Location = new System.Drawing.Point(12, 318);
            this.lblVerlauf.Name = "lblVerlauf";
            this.lblVerlauf.Size = new System.Drawing.Size(300, 16);
            this.lblVerlauf.TabIndex = 39;
            this.lblVerlauf.Text = "Aktenverlauf:";
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.listView1.FullRowSelect = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(12, 336);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(760, 262);
            this.listView1.SmallImageList = this.imageList1;
            this.listView1.TabIndex = 40;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "";
            this.columnHeader1.Width = 24;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Datum / Zeit";
            this.columnHeader2.Width = 110;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Tätigkeit";
            this.columnHeader3.Width = 600;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // btnSchliessen
            // 
            this.btnSchliessen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnSchliessen.Location = new System.Drawing.Point(688, 606);
            this.btnSchliessen.Name = "btnSchliessen";
            this.btnSchliessen.Size = new System.Drawing.Size(84, 26);
            this.btnSchliessen.TabIndex = 41;
            this.btnSchliessen.Text = "Schließen";
            this.btnSchliessen.UseVisualStyleBackColor = true;
            this.btnSchliessen.Click += new System.EventHandler(this.btnSchliessen_Click);
            // 
            // DetailForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnSchliessen;
            this.ClientSize = new System.Drawing.Size(784, 642);
            this.Controls.Add(this.lblRechnung);
            this.Controls.Add(this.lblAktenzeichen);
            this.Controls.Add(this.grpSchuldner);
            this.Controls.Add(this.grpKonto);
            this.Controls.Add(this.lblSB);
            this.Controls.Add(this.nachichtsb);
            this.Controls.Add(this.lblEv);
            this.Controls.Add(this.ev);
            this.Controls.Add(this.lblTitel);
            this.Controls.Add(this.titelinfo);
            this.Controls.Add(this.lblVerlauf);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.btnSchliessen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DetailForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Akteneinsicht";
            this.Load += new System.EventHandler(this.DetailForm_Load);
            this.grpSchuldner.ResumeLayout(false);
            this.grpKonto.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblRechnung;
        private System.Windows.Forms.Label lblAktenzeichen;
        private System.Windows.Forms.GroupBox grpSchuldner;
        public System.Windows.Forms.Label nameZeile1;
        public System.Windows.Forms.Label nz2;
        public System.Windows.Forms.Label anschriftZeile;
        public System.Windows.Forms.Label kontaktZeile;
        public System.Windows.Forms.Label telZeile;
        public System.Windows.Forms.Label MailZeile;
        private System.Windows.Forms.GroupBox grpKonto;
        private System.Windows.Forms.Label lblSoll;
        private System.Windows.Forms.Label lblHaben;
        private System.Windows.Forms.Label lblSaldo;
        private System.Windows.Forms.Label lblHf;
        public System.Windows.Forms.Label hssoll;
        public System.Windows.Forms.Label hshaben;
        public System.Windows.Forms.Label hssaldo;
        private System.Windows.Forms.Label lblZinsen;
        public System.Windows.Forms.Label hszsoll;
        public System.Windows.Forms.Label hszhaben;
        public System.Windows.Forms.Label hszsaldo;
        private System.Windows.Forms.Label lblVk;
        public System.Windows.Forms.Label vksoll;
        public System.Windows.Forms.Label vkhaben;
        public System.Windows.Forms.Label vksaldo;
        private System.Windows.Forms.Label lblKosten;
        public System.Windows.Forms.Label kostennsoll;
        public System.Windows.Forms.Label kostenhaben;
        public System.Windows.Forms.Label kostensaldo;
        private System.Windows.Forms.Label lblSumme;
        public System.Windows.Forms.Label saldensoll;
        public System.Windows.Forms.Label saldenhaben;
        public System.Windows.Forms.Label saldensaldo;
        private System.Windows.Forms.Label lblSB;
        public System.Windows.Forms.LinkLabel nachichtsb;
        private System.Windows.Forms.Label lblEv;
        public System.Windows.Forms.Label ev;
        private System.Windows.Forms.Label lblTitel;
        public System.Windows.Forms.TextBox titelinfo;
        private System.Windows.Forms.Label lblVerlauf;
        public System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Button btnSchliessen;
    }
}
