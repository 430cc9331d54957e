namespace DebitConnectCore.texte
{
    partial class noticeForm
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
            this.titel = new System.Windows.Forms.Label();
            this.hinweis = new System.Windows.Forms.Label();
            this.ok = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // titel
            // 
            this.titel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.titel.ForeColor = System.Drawing.Color.RoyalBlue;
            this.titel.Location = new System.Drawing.Point(12, 9);
            this.titel.Name = "titel";
            this.titel.Size = new System.Drawing.Size(376, 24);
            this.titel.TabIndex = 0;
            // 
            // hinweis
            // 
            this.hinweis.Location = new System.Drawing.Point(12, 40);
            this.hinweis.Name = "hinweis";
            this.hinweis.Size = new System.Drawing.Size(376, 90);
            this.hinweis.TabIndex = 1;
            // 
            // ok
            // 
            this.ok.Location = new System.Drawing.Point(313, 136);
            this.ok.Name = "ok";
            this.ok.Size = new System.Drawing.Size(75, 23);
            this.ok.TabIndex = 2;
            this.ok.Text = "OK";
            this.ok.UseVisualStyleBackColor = true;
            this.ok.Click += new System.EventHandler(this.ok_Click);
            // 
            // noticeForm
            // 
            this.AcceptButton = this.ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 171);
            this.Controls.Add(this.ok);
            this.Controls.Add(this.hinweis);
            this.Controls.Add(this.titel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "noticeForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label titel;
        private System.Windows.Forms.Label hinweis;
        private System.Windows.Forms.Button ok;
    }
}
