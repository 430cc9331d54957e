/*
 * Builds a borderless statistics form holding one panel of fixed-position controls. Caption labels
 * sit on the left, right-aligned value labels at x 256, euro signs at x 342, and a six-column
 * detail list, progress bar and three buttons at the bottom. Every value label starts with
 * placeholder text. Most controls are public fields, so other code can write figures into them
 * once the constructor has run.
 */
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Printing;

namespace TELVORIX._statistiken
{
    public class realisierungVOP : Form
    {
        /// <summary>
        /// Never assigned in InitializeComponent, so it stays null and Dispose skips it unless
        /// other code sets it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Panel panel2;
        public System.Windows.Forms.Label info;
        public System.Windows.Forms.Button schliessen;
        public System.Windows.Forms.Label label24;
        public System.Windows.Forms.Button drucken;
        public System.Windows.Forms.Label label23;
        public System.Windows.Forms.Label label1;
        public System.Windows.Forms.Label label22;
        public System.Windows.Forms.Label _mahnservice;
        public System.Windows.Forms.Label label21;
        public System.Windows.Forms.Label mandText;
        public System.Windows.Forms.Label label20;
        public System.Windows.Forms.Label label4;
        public System.Windows.Forms.Label label19;
        public System.Windows.Forms.Label label5;
        public System.Windows.Forms.Label label18;
        public System.Windows.Forms.Label label6;
        public System.Windows.Forms.Label label17;
        public System.Windows.Forms.Label label7;
        public System.Windows.Forms.Label label16;
        public System.Windows.Forms.Label label8;
        public System.Windows.Forms.Label label15;
        public System.Windows.Forms.Label label9;
        public System.Windows.Forms.Label label14;
        public System.Windows.Forms.Label label10;
        public System.Windows.Forms.Label label13;
        public System.Windows.Forms.Label label11;
        public System.Windows.Forms.Label label12;
        public System.Windows.Forms.Label _insgesamt;
        public System.Windows.Forms.Label label3;
        public System.Windows.Forms.Label _6kw;
        public System.Windows.Forms.Label label2;
        public System.Windows.Forms.Label _real;
        /// <summary>
        /// Details view is needed for the six column headers to show; only the two amount columns
        /// get explicit widths (95 and 70).
        /// </summary>
        public System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        public System.Windows.Forms.Label _tzvsicher;
        public System.Windows.Forms.Button button1;
        public System.Windows.Forms.Label _titelsicher;
        public System.Windows.Forms.Label fortschritt;
        public System.Windows.Forms.Label _sicher;
        public System.Windows.Forms.ProgressBar progressBar1;
        public System.Windows.Forms.Label _inbear;
        public System.Windows.Forms.Label _sicherq;
        public System.Windows.Forms.Label _utitel;
        public System.Windows.Forms.Label _titelq;
        public System.Windows.Forms.Label _utzv;
        public System.Windows.Forms.Label _tzvq;
        /// <summary>
        /// The quota labels _realq, _tzvq, _titelq and _sicherq sit at x 432 on the rows at y 112,
        /// 135, 158 and 181, between an "entspricht" caption and a "%" label.
        /// </summary>
        public System.Windows.Forms.Label _realq;

        public realisierungVOP()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Disposes the container only for an explicit dispose. The base call then releases the
        /// panel and its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Layout is suspended on the panel and the form while controls are added and placed, then
        /// resumed panel first, so positions are applied in one pass.
        /// </summary>
        private void InitializeComponent()
        {
            panel2 = new System.Windows.Forms.Panel();
            this.info = new System.Windows.Forms.Label();
            schliessen = new System.Windows.Forms.Button();
            label24 = new System.Windows.Forms.Label();
            drucken = new System.Windows.Forms.Button();
            label23 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            label22 = new System.Windows.Forms.Label();
            _mahnservice = new System.Windows.Forms.Label();
            label21 = new System.Windows.Forms.Label();
            mandText = new System.Windows.Forms.Label();
            label20 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            label19 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            label18 = new System.Windows.Forms.Label();
            label6 = new System.Windows.Forms.Label();
            label17 = new System.Windows.Forms.Label();
            label7 = new System.Windows.Forms.Label();
            label16 = new System.Windows.Forms.Label();
            label8 = new System.Windows.Forms.Label();
            label15 = new System.Windows.Forms.Label();
            label9 = new System.Windows.Forms.Label();
            label14 = new System.Windows.Forms.Label();
            label10 = new System.Windows.Forms.Label();
            label13 = new System.Windows.Forms.Label();
            label11 = new System.Windows.Forms.Label();
            label12 = new System.Windows.Forms.Label();
            _insgesamt = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            _6kw = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            _real = new System.Windows.Forms.Label();
            listView1 = new System.Windows.Forms.ListView();
            columnHeader1 = new System.Windows.Forms.ColumnHeader();
            columnHeader2 = new System.Windows.Forms.ColumnHeader();
            columnHeader3 = new System.Windows.Forms.ColumnHeader();
            columnHeader4 = new System.Windows.Forms.ColumnHeader();
            columnHeader5 = new System.Windows.Forms.ColumnHeader();
            columnHeader6 = new System.Windows.Forms.ColumnHeader();
            _tzvsicher = new System.Windows.Forms.Label();
            button1 = new System.Windows.Forms.Button();
            _titelsicher = new System.Windows.Forms.Label();
            fortschritt = new System.Windows.Forms.Label();
            _sicher = new System.Windows.Forms.Label();
            progressBar1 = new System.Windows.Forms.ProgressBar();
            _inbear = new System.Windows.Forms.Label();
            _sicherq = new System.Windows.Forms.Label();
            _utitel = new System.Windows.Forms.Label();
            _titelq = new System.Windows.Forms.Label();
            _utzv = new System.Windows.Forms.Label();
            _tzvq = new System.Windows.Forms.Label();
            _realq = new System.Windows.Forms.Label();
            panel2.SuspendLayout();
            this.SuspendLayout();
            //
            // panel2
            //
            panel2.Controls.Add(this.info);
            panel2.Controls.Add(schliessen);
            panel2.Controls.Add(label24);
            panel2.Controls.Add(drucken);
            panel2.Controls.Add(label23);
            panel2.Controls.Add(label1);
            panel2.Controls.Add(label22);
            panel2.Controls.Add(_mahnservice);
            panel2.Controls.Add(label21);
            panel2.Controls.Add(mandText);
            panel2.Controls.Add(label20);
            panel2.Controls.Add(label4);
            panel2.Controls.Add(label19);
            panel2.Controls.Add(label5);
            panel2.Controls.Add(label18);
            panel2.Controls.Add(label6);
            panel2.Controls.Add(label17);
            panel2.Controls.Add(label7);
            panel2.Controls.Add(label16);
            panel2.Controls.Add(label8);
            panel2.Controls.Add(label15);
            panel2.Controls.Add(label9);
            panel2.Controls.Add(label14);
            panel2.Controls.Add(label10);
            panel2.Controls.Add(label13);
            panel2.Controls.Add(label11);
            panel2.Controls.Add(label12);
            panel2.Controls.Add(_insgesamt);
            panel2.Controls.Add(label3);
            panel2.Controls.Add(_6kw);
            panel2.Controls.Add(label2);
            panel2.Controls.Add(_real);
            panel2.Controls.Add(listView1);
            panel2.Controls.Add(_tzvsicher);
            panel2.Controls.Add(button1);
            panel2.Controls.Add(_titelsicher);
            panel2.Controls.Add(fortschritt);
            panel2.Controls.Add(_sicher);
            panel2.Controls.Add(progressBar1);
            panel2.Controls.Add(_inbear);
            panel2.Controls.Add(_sicherq);
            panel2.Controls.Add(_utitel);
            panel2.Controls.Add(_titelq);
            panel2.Controls.Add(_utzv);
            panel2.Controls.Add(_tzvq);
            panel2.Controls.Add(_realq);
            panel2.Location = new System.Drawing.Point(0, 0);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(579, 558);
            panel2.TabIndex = 51;
            //
            // info
            //
            this.info.AutoSize = true;
            this.info.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.info.Location = new System.Drawing.Point(13, 10);
            this.info.Name = "info";
            this.info.Size = new System.Drawing.Size(103, 20);
            this.info.TabIndex = 2;
            this.info.Text = "Statistik vom ";
            //
            // schliessen
            //
            schliessen.Location = new System.Drawing.Point(500, 522);
            schliessen.Name = "schliessen";
            schliessen.Size = new System.Drawing.Size(75, 23);
            schliessen.TabIndex = 3;
            schliessen.Text = "Schliessen";
            schliessen.UseVisualStyleBackColor = true;
            //
            // label24
            //
            label24.AutoSize = true;
            label24.Location = new System.Drawing.Point(342, 65);
            label24.Name = "label24";
            label24.Size = new System.Drawing.Size(13, 13);
            label24.TabIndex = 48;
            label24.Text = "€";
            //
            // drucken
            //
            drucken.Location = new System.Drawing.Point(310, 522);
            drucken.Name = "drucken";
            drucken.Size = new System.Drawing.Size(75, 23);
            drucken.TabIndex = 1;
            drucken.Text = "Drucken";
            drucken.UseVisualStyleBackColor = true;
            //
            // label23
            //
            label23.AutoSize = true;
            label23.Location = new System.Drawing.Point(375, 181);
            label23.Name = "label23";
            label23.Size = new System.Drawing.Size(53, 13);
            label23.TabIndex = 47;
            label23.Text = "entspricht";
            //
            // label1
            //
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(14, 42);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(149, 13);
            label1.TabIndex = 4;
            label1.Text = "Realisierung aus Mahnservice";
            //
            // label22
            //
            label22.AutoSize = true;
            label22.Location = new System.Drawing.Point(375, 158);
            label22.Name = "label22";
            label22.Size = new System.Drawing.Size(53, 13);
            label22.TabIndex = 46;
            label22.Text = "entspricht";
            //
            // _mahnservice
            //
            _mahnservice.Location = new System.Drawing.Point(256, 42);
            _mahnservice.Name = "_mahnservice";
            _mahnservice.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _mahnservice.Size = new System.Drawing.Size(80, 13);
            _mahnservice.TabIndex = 5;
            _mahnservice.Text = "label12";
            _mahnservice.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // label21
            //
            label21.AutoSize = true;
            label21.Location = new System.Drawing.Point(375, 135);
            label21.Name = "label21";
            label21.Size = new System.Drawing.Size(53, 13);
            label21.TabIndex = 45;
            label21.Text = "entspricht";
            //
            // mandText
            //
            mandText.AutoSize = true;
            mandText.Location = new System.Drawing.Point(14, 65);
            mandText.Name = "mandText";
            mandText.Size = new System.Drawing.Size(178, 13);
            mandText.TabIndex = 6;
            mandText.Text = "Anzahl Übernahme Inkassomandate";
            //
            // label20
            //
            label20.AutoSize = true;
            label20.Location = new System.Drawing.Point(375, 112);
            label20.Name = "label20";
            label20.Size = new System.Drawing.Size(53, 13);
            label20.TabIndex = 44;
            label20.Text = "entspricht";
            //
            // label4
            //
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(14, 88);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(205, 13);
            label4.TabIndex = 7;
            label4.Text = "In den letzten 6 KW insgesamt übergeben";
            //
            // label19
            //
            label19.AutoSize = true;
            label19.Location = new System.Drawing.Point(479, 181);
            label19.Name = "label19";
            label19.Size = new System.Drawing.Size(15, 13);
            label19.TabIndex = 43;
            label19.Text = "%";
            //
            // label5
            //
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(14, 112);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(145, 13);
            label5.TabIndex = 8;
            label5.Text = "Realisierter Forderungsbetrag";
            //
            // label18
            //
            label18.AutoSize = true;
            label18.Location = new System.Drawing.Point(479, 158);
            label18.Name = "label18";
            label18.Size = new System.Drawing.Size(15, 13);
            label18.TabIndex = 42;
            label18.Text = "%";
            //
            // label6
            //
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(15, 135);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(224, 13);
            label6.TabIndex = 9;
            label6.Text = "Gesichert durch Schuldanerkenntnis und TZV";
            //
            // label17
            //
            label17.AutoSize = true;
            label17.Location = new System.Drawing.Point(479, 135);
            label17.Name = "label17";
            label17.Size = new System.Drawing.Size(15, 13);
            label17.TabIndex = 41;
            label17.Text = "%";
            //
            // label7
            //
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(15, 158);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(162, 13);
            label7.TabIndex = 10;
            label7.Text = "Gesichert durch gerichtliche Titel";
            //
            // label16
            //
            label16.AutoSize = true;
            label16.Location = new System.Drawing.Point(479, 112);
            label16.Name = "label16";
            label16.Size = new System.Drawing.Size(15, 13);
            label16.TabIndex = 40;
            label16.Text = "%";
            //
            // label8
            //
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(15, 181);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(177, 13);
            label8.TabIndex = 11;
            label8.Text = "Gesicherte und realisierte Forderung";
            //
            // label15
            //
            label15.AutoSize = true;
            label15.Location = new System.Drawing.Point(342, 181);
            label15.Name = "label15";
            label15.Size = new System.Drawing.Size(13, 13);
            label15.TabIndex = 39;
            label15.Text = "€";
            //
            // label9
            //
            label9.AutoSize = true;
            label9.Location = new System.Drawing.Point(15, 204);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(147, 13);
            label9.TabIndex = 12;
            label9.Text = "Mandate noch in Bearbeitung";
            //
            // label14
            //
            label14.AutoSize = true;
            label14.Location = new System.Drawing.Point(342, 158);
            label14.Name = "label14";
            label14.Size = new System.Drawing.Size(13, 13);
            label14.TabIndex = 38;
            label14.Text = "€";
            //
            // label10
            //
            label10.AutoSize = true;
            label10.Location = new System.Drawing.Point(15, 228);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(134, 13);
            label10.TabIndex = 13;
            label10.Text = "Überwachte Teilzahlungen";
            //
            // label13
            //
            label13.AutoSize = true;
            label13.Location = new System.Drawing.Point(342, 135);
            label13.Name = "label13";
            label13.Size = new System.Drawing.Size(13, 13);
            label13.TabIndex = 37;
            label13.Text = "€";
            //
            // label11
            //
            label11.AutoSize = true;
            label11.Location = new System.Drawing.Point(15, 252);
            label11.Name = "label11";
            label11.Size = new System.Drawing.Size(88, 13);
            label11.TabIndex = 14;
            label11.Text = "Überwachte Titel";
            //
            // label12
            //
            label12.AutoSize = true;
            label12.Location = new System.Drawing.Point(342, 112);
            label12.Name = "label12";
            label12.Size = new System.Drawing.Size(13, 13);
            label12.TabIndex = 36;
            label12.Text = "€";
            //
            // _insgesamt
            //
            _insgesamt.Location = new System.Drawing.Point(256, 65);
            _insgesamt.Name = "_insgesamt";
            _insgesamt.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _insgesamt.Size = new System.Drawing.Size(80, 13);
            _insgesamt.TabIndex = 15;
            _insgesamt.Text = "label12";
            _insgesamt.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // label3
            //
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(342, 88);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(13, 13);
            label3.TabIndex = 35;
            label3.Text = "€";
            //
            // _6kw
            //
            _6kw.Location = new System.Drawing.Point(256, 88);
            _6kw.Name = "_6kw";
            _6kw.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _6kw.Size = new System.Drawing.Size(80, 13);
            _6kw.TabIndex = 16;
            _6kw.Text = "label12";
            _6kw.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // label2
            //
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(342, 42);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(13, 13);
            label2.TabIndex = 34;
            label2.Text = "€";
            //
            // _real
            //
            _real.Location = new System.Drawing.Point(256, 112);
            _real.Name = "_real";
            _real.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _real.Size = new System.Drawing.Size(80, 13);
            _real.TabIndex = 17;
            _real.Text = "label12";
            _real.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // listView1
            //
            listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            columnHeader1,
            columnHeader2,
            columnHeader3,
            columnHeader4,
            columnHeader5,
            columnHeader6});
            listView1.Location = new System.Drawing.Point(17, 274);
            listView1.Name = "listView1";
            listView1.Size = new System.Drawing.Size(558, 224);
            listView1.TabIndex = 33;
            listView1.UseCompatibleStateImageBehavior = false;
            listView1.View = System.Windows.Forms.View.Details;
            //
            // columnHeader1
            //
            columnHeader1.Text = "Jahr";
            //
            // columnHeader2
            //
            columnHeader2.Text = "Monat";
            //
            // columnHeader3
            //
            columnHeader3.Text = "Mandate";
            //
            // columnHeader4
            //
            columnHeader4.Text = "Hauptforderung €";
            columnHeader4.Width = 95;
            //
            // columnHeader5
            //
            columnHeader5.Text = "Realisiert €";
            columnHeader5.Width = 70;
            //
            // columnHeader6
            //
            columnHeader6.Text = "Quote %";
            //
            // _tzvsicher
            //
            _tzvsicher.Location = new System.Drawing.Point(256, 135);
            _tzvsicher.Name = "_tzvsicher";
            _tzvsicher.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _tzvsicher.Size = new System.Drawing.Size(80, 13);
            _tzvsicher.TabIndex = 18;
            _tzvsicher.Text = "label12";
            _tzvsicher.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // button1
            //
            button1.Location = new System.Drawing.Point(390, 522);
            button1.Name = "button1";
            button1.Size = new System.Drawing.Size(104, 23);
            button1.TabIndex = 2;
            button1.Text = "Zwischenablage";
            button1.UseVisualStyleBackColor = true;
            //
            // _titelsicher
            //
            _titelsicher.Location = new System.Drawing.Point(256, 158);
            _titelsicher.Name = "_titelsicher";
            _titelsicher.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _titelsicher.Size = new System.Drawing.Size(80, 13);
            _titelsicher.TabIndex = 19;
            _titelsicher.Text = "label12";
            _titelsicher.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // fortschritt
            //
            fortschritt.AutoSize = true;
            fortschritt.Location = new System.Drawing.Point(18, 505);
            fortschritt.Name = "fortschritt";
            fortschritt.Size = new System.Drawing.Size(35, 13);
            fortschritt.TabIndex = 31;
            fortschritt.Text = "label2";
            //
            // _sicher
            //
            _sicher.Location = new System.Drawing.Point(256, 181);
            _sicher.Name = "_sicher";
            _sicher.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _sicher.Size = new System.Drawing.Size(80, 13);
            _sicher.TabIndex = 20;
            _sicher.Text = "label12";
            _sicher.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // progressBar1
            //
            progressBar1.Location = new System.Drawing.Point(17, 522);
            progressBar1.Name = "progressBar1";
            progressBar1.Size = new System.Drawing.Size(287, 23);
            progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            progressBar1.TabIndex = 30;
            //
            // _inbear
            //
            _inbear.Location = new System.Drawing.Point(256, 204);
            _inbear.Name = "_inbear";
            _inbear.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _inbear.Size = new System.Drawing.Size(80, 13);
            _inbear.TabIndex = 21;
            _inbear.Text = "label12";
            _inbear.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // _sicherq
            //
            _sicherq.Location = new System.Drawing.Point(432, 181);
            _sicherq.Name = "_sicherq";
            _sicherq.Size = new System.Drawing.Size(41, 13);
            _sicherq.TabIndex = 27;
            _sicherq.Text = "label12";
            _sicherq.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // _utitel
            //
            _utitel.Location = new System.Drawing.Point(256, 252);
            _utitel.Name = "_utitel";
            _utitel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _utitel.Size = new System.Drawing.Size(80, 13);
            _utitel.TabIndex = 22;
            _utitel.Text = "label12";
            _utitel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // _titelq
            //
            _titelq.Location = new System.Drawing.Point(432, 158);
            _titelq.Name = "_titelq";
            _titelq.Size = new System.Drawing.Size(41, 13);
            _titelq.TabIndex = 26;
            _titelq.Text = "label12";
            _titelq.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // _utzv
            //
            _utzv.Location = new System.Drawing.Point(256, 228);
            _utzv.Name = "_utzv";
            _utzv.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _utzv.Size = new System.Drawing.Size(80, 13);
            _utzv.TabIndex = 23;
            _utzv.Text = "label12";
            _utzv.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // _tzvq
            //
            _tzvq.Location = new System.Drawing.Point(432, 135);
            _tzvq.Name = "_tzvq";
            _tzvq.Size = new System.Drawing.Size(41, 13);
            _tzvq.TabIndex = 25;
            _tzvq.Text = "label12";
            _tzvq.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // _realq
            //
            _realq.Location = new System.Drawing.Point(432, 112);
            _realq.Name = "_realq";
            _realq.Size = new System.Drawing.Size(41, 13);
            _realq.TabIndex = 24;
            _realq.Text = "label12";
            _realq.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // realisierungVOP
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(578, 555);
            this.Controls.Add(panel2);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "realisierungVOP";
            this.Text = "realisierungVOP";
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
