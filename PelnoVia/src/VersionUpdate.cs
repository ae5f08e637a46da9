using System;
using System.Windows.Forms;

namespace PelnoVia
{
    /// <summary>
    /// 下载进度窗口：一个标签与一个进度条（布局同 DownloadRuntime 的 DownloadOfficeRunitme）。
    /// SqlFAdd.Download 显示它并自己推进 downloadprogress / downloadlabel；VersionUpdateFrm（版本更新）是同一窗口。
    /// </summary>
    public partial class VersionUpdate : Form
    {
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.ProgressBar downloadprogress;
        public System.Windows.Forms.Label downloadlabel;

        public VersionUpdate()
        {
            InitializeComponent();
        }

        #region Windows 窗体设计器生成的代码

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
            this.downloadprogress = new System.Windows.Forms.ProgressBar();
            this.downloadlabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // downloadprogress
            // 
            this.downloadprogress.Location = new System.Drawing.Point(8, 41);
            this.downloadprogress.Name = "downloadprogress";
            this.downloadprogress.Size = new System.Drawing.Size(327, 16);
            this.downloadprogress.TabIndex = 5;
            // 
            // downloadlabel
            // 
            this.downloadlabel.AutoSize = true;
            this.downloadlabel.Location = new System.Drawing.Point(6, 13);
            this.downloadlabel.Name = "downloadlabel";
            this.downloadlabel.Size = new System.Drawing.Size(59, 12);
            this.downloadlabel.TabIndex = 4;
            this.downloadlabel.Text = "下载进度 ";
            // 
            // VersionUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(341, 71);
            this.Controls.Add(this.downloadprogress);
            this.Controls.Add(this.downloadlabel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VersionUpdate";
            this.Text = "SqlCel 正在下载...";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
