using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PelnoVia
{
    /// <summary>
    /// 搜索资源：关键字拼接到所选搜索网站的网址上，得到的网址列入网址清单（WebUrls），双击即打开；
    /// 网址也可复制到爬虫的网址框抓取标签。
    /// </summary>
    public partial class WebSearch : Form
    {
        private int wid;
        private int hgt;
        private bool kj;
        // 搜索网站：名称与网址左边（关键字拼接在其后）
        private static readonly string[,] sites = new string[,]
        {
            { "百度", "https://www.baidu.com/s?wd=" },
            { "必应", "https://cn.bing.com/search?q=" },
            { "搜狗", "https://www.sogou.com/web?query=" },
            { "360搜索", "https://www.so.com/s?q=" }
        };

        public WebSearch()
        {
            InitializeComponent();
        }

        private void WebSearch_Load(object sender, EventArgs e)
        {
            wid = this.Width;
            hgt = this.Height;
            kj = true;
            for (int i = 0; i < sites.GetLength(0); i++)
            {
                Sites.Items.Add(sites[i, 0], i == 0);
            }
            int screenWidth = SystemInformation.WorkingArea.Width / 2;
            int screenHeight = SystemInformation.WorkingArea.Height / 2;
            this.Top = screenHeight - this.Height / 2;
            this.Left = screenWidth - this.Width / 2;
        }

        private void Search_Click(object sender, EventArgs e)
        {
            string words = KeyWords.Text.Trim();
            if (words.Length == 0)
            {
                MessageBox.Show("请填写搜索的关键字", "关键字", MessageBoxButtons.OK);
                return;
            }
            if (Sites.CheckedIndices.Count == 0)
            {
                MessageBox.Show("请至少选择一个搜索网站", "搜索网站", MessageBoxButtons.OK);
                return;
            }
            List<string> uris = new List<string>();
            foreach (int i in Sites.CheckedIndices)
            {
                uris.Add(sites[i, 1] + Uri.EscapeDataString(words));
            }
            var form = Application.OpenForms["WebUrls"];
            WebUrls urlsForm = form == null ? new WebUrls() : (WebUrls)form;
            urlsForm.urls.Items.AddRange(uris.ToArray());
            urlsForm.Show();
        }

        private void WebSearch_Resize(object sender, EventArgs e)
        {
            if (kj == false) return;
            if (this.Height > hgt * 1.3) this.Height = Convert.ToInt32(hgt * 1.3);
            if (this.Width > wid * 1.3) this.Width = Convert.ToInt32(wid * 1.3);
            if (this.Height < hgt) this.Height = hgt;
            if (this.Width < wid) this.Width = wid;
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox KeyWords;
        private System.Windows.Forms.CheckedListBox Sites;
        private System.Windows.Forms.Button Search;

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
            this.label1 = new System.Windows.Forms.Label();
            this.KeyWords = new System.Windows.Forms.TextBox();
            this.Sites = new System.Windows.Forms.CheckedListBox();
            this.Search = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "关键字：";
            // 
            // KeyWords
            // 
            this.KeyWords.Location = new System.Drawing.Point(60, 5);
            this.KeyWords.Name = "KeyWords";
            this.KeyWords.Size = new System.Drawing.Size(160, 21);
            this.KeyWords.TabIndex = 1;
            // 
            // Sites
            // 
            this.Sites.CheckOnClick = true;
            this.Sites.FormattingEnabled = true;
            this.Sites.Location = new System.Drawing.Point(10, 32);
            this.Sites.Name = "Sites";
            this.Sites.Size = new System.Drawing.Size(130, 68);
            this.Sites.TabIndex = 2;
            // 
            // Search
            // 
            this.Search.Location = new System.Drawing.Point(145, 77);
            this.Search.Name = "Search";
            this.Search.Size = new System.Drawing.Size(75, 23);
            this.Search.TabIndex = 3;
            this.Search.Text = "搜 索";
            this.Search.UseVisualStyleBackColor = true;
            this.Search.Click += new System.EventHandler(this.Search_Click);
            // 
            // WebSearch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(228, 108);
            this.Controls.Add(this.Search);
            this.Controls.Add(this.Sites);
            this.Controls.Add(this.KeyWords);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WebSearch";
            this.Text = "搜索资源";
            this.Load += new System.EventHandler(this.WebSearch_Load);
            this.Resize += new System.EventHandler(this.WebSearch_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
