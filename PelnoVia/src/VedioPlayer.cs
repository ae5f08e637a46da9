using System;
using System.Windows.Forms;

namespace PelnoVia
{
    /// <summary>
    /// 培训视频播放窗口：PblcDBOPT.PlayVedio 给出视频地址 url 与标题 tlt，窗体加载时交给播放器控件。
    /// </summary>
    public partial class VedioPlayer : Form
    {
        public string url;                                                          //视频地址
        public string tlt;                                                          //视频标题

        public VedioPlayer()
        {
            InitializeComponent();
        }

        private void VedioPlayer_Load(object sender, EventArgs e)                  //窗体加载，显示标题并播放视频
        {
            this.Text = tlt;
            player.Text = tlt;
            player.URL = url;
            int x = SystemInformation.WorkingArea.Width / 2;
            int y = SystemInformation.WorkingArea.Height / 2;
            this.Top = y - this.Height / 2;
            this.Left = x - this.Width / 2;
        }

        #region Windows 窗体设计器生成的代码

        private System.ComponentModel.IContainer components = null;
        private OfficeStandIn.MediaPlayer player;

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
            this.player = new OfficeStandIn.MediaPlayer();
            this.SuspendLayout();
            // 
            // player
            // 
            this.player.Dock = System.Windows.Forms.DockStyle.Fill;
            this.player.Location = new System.Drawing.Point(0, 0);
            this.player.Name = "player";
            this.player.Size = new System.Drawing.Size(800, 480);
            this.player.TabIndex = 0;
            // 
            // VedioPlayer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 480);
            this.Controls.Add(this.player);
            this.Name = "VedioPlayer";
            this.Text = "SqlCel培训视频";
            this.Load += new System.EventHandler(this.VedioPlayer_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
