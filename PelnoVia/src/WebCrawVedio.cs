using System;
using System.IO;
using System.Windows.Forms;

namespace PelnoVia
{
    /// <summary>
    /// 网页爬虫培训视频（Ctrl+单击“网页爬虫”）：与 VedioPlayer 同一播放窗口，地址取培训视频目录（PblcDBOPT.vedioPath）下的爬虫视频。
    /// </summary>
    public partial class WebCrawVedio : VedioPlayer
    {
        private const string innPath = "/外部数据/网页爬虫.mp4";

        public WebCrawVedio()
        {
            this.Name = "WebCrawVedio";
            tlt = "网页爬虫";
            url = PblcDBOPT.vedioPath + innPath;
            this.Shown += new EventHandler(this.WebCrawVedio_Shown);
        }

        private void WebCrawVedio_Shown(object sender, EventArgs e)                //与PlayVedio相同：视频不存在时提示并关闭窗口
        {
            if (!File.Exists(url))
            {
                MessageBox.Show("找不到视频" + innPath + "!", "视频不存在", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.Close();
            }
        }
    }
}
