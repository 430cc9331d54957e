namespace TELVORIX
{
    partial class regFormDemo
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
            this.ok = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // hinweis
            // 
            this.hinweis.Location = new System.Drawing.Point(12, 12);
            this.hinweis.Name = "hinweis";
            this.hinweis.Size = new System.Drawing.Size(360, 60);
            this.hinweis.TabIndex = 0;
            this.hinweis.Text = "Im Demozugang kann keine Firma registriert werden.\r\nBitte melden Sie sich ohne Demozugang an, um Ihre Firma zu registrieren.";
            // 
            // ok
            // 
            this.ok.Location = new System.Drawing.Point(297, 80);
            this.ok.Name = "ok";
            this.ok.Size = new System.Drawing.Size(75, 23);
            this.ok.TabIndex = 1;
            this.ok.Text = "OK";
            this.ok.UseVisualStyleBackColor = true;
            this.ok.Click += new System.EventHandler(this.ok_Click);
            // 
            // regFormDemo
            // 
            this.AcceptButton = this.ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 115);
            this.Controls.Add(this.ok);
            this.Controls.Add(this.hinweis);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "regFormDemo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Registrierung";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label hinweis;
        private System.Windows.Forms.Button ok;
    }
}
