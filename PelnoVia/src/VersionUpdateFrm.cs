using System;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PelnoVia
{
    /// <summary>
    /// 版本更新：加载时向更新服务器（appSettings 的 UpdateUrl）查询最新版本，回复为 JSON {"version":…,"downloadurl":…}；
    /// 比当前版本新时询问是否下载，并像 DownloadOfficeRunitme 一样在本窗口显示下载进度，结束后关闭。
    /// </summary>
    public partial class VersionUpdateFrm : VersionUpdate
    {
        public VersionUpdateFrm()
        {
            this.Name = "VersionUpdateFrm";
            this.Text = "SqlCel 版本更新";
            this.Shown += new System.EventHandler(this.VersionUpdateFrm_Shown);
        }

        private void VersionUpdateFrm_Shown(object sender, EventArgs e)
        {
            // 在窗口显示之后才查询与下载（都在界面线程上进行），结束时可以直接关闭窗口
            int screenWidth = Screen.PrimaryScreen.WorkingArea.Size.Width / 2; //得到屏幕宽度的一半。
            int screenHeight = Screen.PrimaryScreen.WorkingArea.Size.Height / 2; //得到屏幕高度的一半。
            this.Top = screenHeight - this.Height / 2;
            this.Left = screenWidth - this.Width / 2;
            downloadlabel.Text = "正在检查新版本...";
            Application.DoEvents();

            // 更新服务器地址来自配置（UpdateUrl），固定地址为其默认值
            string url = ConfigMethod.GetAppsetting("UpdateUrl") ?? "http://www.quavimex.example/app/version.action";
            Version current = typeof(VersionUpdateFrm).Assembly.GetName().Version;
            Version latest;
            Uri downloadUri;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "GET";
                JObject obj;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    obj = (JObject)JsonConvert.DeserializeObject(new StreamReader(response.GetResponseStream(), Encoding.UTF8).ReadToEnd());
                }
                PblcVar.latestVersion = Convert.ToString(obj["version"]);
                latest = new Version(PblcVar.latestVersion);
                downloadUri = new Uri(new Uri(url), Convert.ToString(obj["downloadurl"]));
            }
            catch (Exception ex)
            {
                MessageBox.Show("检查新版本失败！" + "\n" + ex.Message, "版本更新", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                Close();
                return;
            }
            if (latest <= current)
            {
                MessageBox.Show("当前已是最新版本" + current + "！", "版本更新", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
                return;
            }
            if (MessageBox.Show("发现新版本" + latest + "（当前版本" + current + "），是否立刻下载？", "版本更新", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                Close();
                return;
            }
            string folder = Path.Combine(Path.GetTempPath(), "sqlcelupdate");
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            string filename = Path.Combine(folder, Path.GetFileName(downloadUri.LocalPath));
            this.Text = "SqlCel 正在下载新版本" + latest + "...";
            if (DownloadFile(downloadUri.AbsoluteUri, filename, downloadprogress, downloadlabel))
            {
                MessageBox.Show("新版本已下载到" + filename + "，请关闭Excel后安装。", "版本更新", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            Close();
        }

        /// <summary>    
        /// 文件下载（同 DownloadOfficeRunitme.DownloadFile），失败时提示并返回 false   
        /// </summary>    
        private static bool DownloadFile(string URL, string filename, ProgressBar prog, Label label1)
        {
            if (File.Exists(filename))
            {
                File.Delete(filename);
            }
            float percent = 0;
            try
            {
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
                HttpWebRequest myrq = (HttpWebRequest)HttpWebRequest.Create(URL);
                HttpWebResponse myrp = (HttpWebResponse)myrq.GetResponse();
                long totalBytes = myrp.ContentLength;
                if (prog != null)
                {
                    prog.Maximum = (int)totalBytes;
                }
                Stream st = myrp.GetResponseStream();
                Stream so = new FileStream(filename, FileMode.Create);
                long totalDownloadedByte = 0;
                byte[] by = new byte[1024 * 3000];
                int osize = st.Read(by, 0, by.Length);
                while (osize > 0)
                {
                    totalDownloadedByte = osize + totalDownloadedByte;
                    Application.DoEvents();
                    so.Write(by, 0, osize);
                    if (prog != null)
                    {
                        prog.Value = (int)totalDownloadedByte;
                    }
                    osize = st.Read(by, 0, by.Length);
                    percent = ((float)Math.Round(((float)totalDownloadedByte) / ((float)totalBytes), 4)) * 100;
                    label1.Text = @"下载进度" + percent + "%";
                    Application.DoEvents(); //必须加注这句代码，否则label1将因为循环执行太快而来不及显示信息
                }
                so.Close();
                st.Close();
                return true;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(@"文件下载失败！" + "\n" + ex.Message, @"下载失败", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
        }
    }
}
