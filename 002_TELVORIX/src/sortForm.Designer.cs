namespace TELVORIX
{
    partial class sortForm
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
            this.hinweis = new System.Windows.Forms.Label();
            this.spaltenListe = new System.Windows.Forms.CheckedListBox();
            this.hoch = new System.Windows.Forms.Button();
            this.runter = new System.Windows.Forms.Button();
            this.ok = new System.Windows.Forms.Button();
            this.abbrechen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // hinweis
            // 
            this.hinweis.Location = new System.Drawing.Point(12, 9);
            this.hinweis.Name = "hinweis";
            this.hinweis.Size = new System.Drawing.Size(300, 30);
            this.hinweis.TabIndex = 0;
            this.hinweis.Text = "Angehakte Spalten werden in dieser Reihenfolge in den Listen angezeigt.";
            // 
            // spaltenListe
            // 
            this.spaltenListe.CheckOnClick = true;
            this.spaltenListe.FormattingEnabled = true;
            this.spaltenListe.Location = new System.Drawing.Point(12, 42);
            this.spaltenListe.Name = "spaltenListe";
            this.spaltenListe.Size = new System.Drawing.Size(220, 274);
            this.spaltenListe.TabIndex = 1;
            // 
            // hoch
            // 
            this.hoch.Location = new System.Drawing.Point(238, 42);
            this.hoch.Name = "hoch";
            this.hoch.Size = new System.Drawing.Size(75, 23);
            this.hoch.TabIndex = 2;
            this.hoch.Text = "Nach oben";
            this.hoch.UseVisualStyleBackColor = true;
            this.hoch.Click += new System.EventHandler(this.hoch_Click);
            // 
            // runter
            // 
            this.runter.Location = new System.Drawing.Point(238, 71);
            this.runter.Name = "runter";
            this.runter.Size = new System.Drawing.Size(75, 23);
            this.runter.TabIndex = 3;
            this.runter.Text = "Nach unten";
            this.runter.UseVisualStyleBackColor = true;
            this.runter.Click += new System.EventHandler(this.runter_Click);
            // 
            // ok
            // 
            this.ok.Location = new System.Drawing.Point(157, 326);
            this.ok.Name = "ok";
            this.ok.Size = new System.Drawing.Size(75, 23);
            this.ok.TabIndex = 4;
            this.ok.Text = "OK";
            this.ok.UseVisualStyleBackColor = true;
            this.ok.Click += new System.EventHandler(this.ok_Click);
            // 
            // abbrechen
            // 
            this.abbrechen.Location = new System.Drawing.Point(238, 326);
            this.abbrechen.Name = "abbrechen";
            this.abbrechen.Size = new System.Drawing.Size(75, 23);
            this.abbrechen.TabIndex = 5;
            this.abbrechen.Text = "Abbrechen";
            this.abbrechen.UseVisualStyleBackColor = true;
            this.abbrechen.Click += new System.EventHandler(this.abbrechen_Click);
            // 
            // sortForm
            // 
            this.AcceptButton = this.ok;
            this.CancelButton = this.abbrechen;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(325, 361);
            this.Controls.Add(this.abbrechen);
            this.Controls.Add(this.ok);
            this.Controls.Add(this.runter);
            this.Controls.Add(this.hoch);
            this.Controls.Add(this.spaltenListe);
            this.Controls.Add(this.hinweis);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "sortForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Spaltensortierung";
            this.Load += new System.EventHandler(this.sortForm_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label hinweis;
        private System.Windows.Forms.CheckedListBox spaltenListe;
        private System.Windows.Forms.Button hoch;
        private System.Windows.Forms.Button runter;
        private System.Windows.Forms.Button ok;
        private System.Windows.Forms.Button abbrechen;
    }
}
