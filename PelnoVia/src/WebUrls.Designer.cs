namespace PelnoVia
{
    partial class WebUrls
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
            this.urls = new System.Windows.Forms.ListBox();
            this.righturl = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // urls
            // 
            this.urls.FormattingEnabled = true;
            this.urls.ItemHeight = 12;
            this.urls.Location = new System.Drawing.Point(1, 2);
            this.urls.Name = "urls";
            this.urls.Size = new System.Drawing.Size(465, 172);
            this.urls.TabIndex = 0;
            this.urls.SelectedIndexChanged += new System.EventHandler(this.urls_SelectedIndexChanged);
            this.urls.DoubleClick += new System.EventHandler(this.urls_DoubleClick);
            // 
            // righturl
            // 
            this.righturl.Location = new System.Drawing.Point(1, 175);
            this.righturl.Name = "righturl";
            this.righturl.Size = new System.Drawing.Size(465, 21);
            this.righturl.TabIndex = 1;
            // 
            // WebUrls
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(467, 198);
            this.Controls.Add(this.righturl);
            this.Controls.Add(this.urls);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WebUrls";
            this.Text = "已搜索网址";
            this.Load += new System.EventHandler(this.WebUrls_Load);
            this.Resize += new System.EventHandler(this.WebUrls_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public System.Windows.Forms.ListBox urls;
        private System.Windows.Forms.TextBox righturl;
    }
}
