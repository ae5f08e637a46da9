using System;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    /// <summary>
    /// 打开网页：内嵌浏览器载入 browseUrl；“复制网页”全选并复制显示的网页，粘贴到 WebCrawl 表的 A1，
    /// 框架网页的数据由此取得（WebCrwl.BeginOpenWeb、CrawelWeb2）。
    /// </summary>
    public partial class WebBrowserOpen : Form
    {
        public string browseUrl;
        private int wid;
        private int hgt;
        private bool kj;

        public WebBrowserOpen()
        {
            InitializeComponent();
        }

        private void WebBrowserOpen_Load(object sender, EventArgs e)
        {
            wid = this.Width;
            hgt = this.Height;
            kj = true;
            if (!string.IsNullOrEmpty(browseUrl))
            {
                browser.Navigate(browseUrl);
            }
        }

        private void CopyPage_Click(object sender, EventArgs e)
        {
            try
            {
                browser.Document.ExecCommand("SelectAll", false, null);
                browser.Document.ExecCommand("Copy", false, null);
                Excel.Application app = Globals.ThisAddIn.Application;
                Excel.Worksheet sht = app.ActiveWorkbook.Worksheets["WebCrawl"];
                sht.Cells.Clear();
                sht.Activate();
                sht.Paste(sht.Range["A1"]);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "复制网页", MessageBoxButtons.OK);
            }
        }

        private void WebBrowserOpen_Resize(object sender, EventArgs e)
        {
            if (kj == false) return;
            if (this.Height < hgt / 2) this.Height = hgt / 2;
            if (this.Width < wid / 2) this.Width = wid / 2;
        }

        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.WebBrowser browser;
        public System.Windows.Forms.Button CopyPage;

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
            this.browser = new System.Windows.Forms.WebBrowser();
            this.CopyPage = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // browser
            // 
            this.browser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browser.Location = new System.Drawing.Point(0, 0);
            this.browser.MinimumSize = new System.Drawing.Size(20, 20);
            this.browser.Name = "browser";
            this.browser.ScriptErrorsSuppressed = true;
            this.browser.Size = new System.Drawing.Size(800, 537);
            this.browser.TabIndex = 0;
            // 
            // CopyPage
            // 
            this.CopyPage.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.CopyPage.Location = new System.Drawing.Point(0, 537);
            this.CopyPage.Name = "CopyPage";
            this.CopyPage.Size = new System.Drawing.Size(800, 23);
            this.CopyPage.TabIndex = 1;
            this.CopyPage.Text = "复制网页";
            this.CopyPage.UseVisualStyleBackColor = true;
            this.CopyPage.Click += new System.EventHandler(this.CopyPage_Click);
            // 
            // WebBrowserOpen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 560);
            this.Controls.Add(this.browser);
            this.Controls.Add(this.CopyPage);
            this.Name = "WebBrowserOpen";
            this.Text = "网页";
            this.Load += new System.EventHandler(this.WebBrowserOpen_Load);
            this.Resize += new System.EventHandler(this.WebBrowserOpen_Resize);
            this.ResumeLayout(false);

        }
    }
}
