/*
 * Downloads a runtime installer into a folder on drive C and shows its progress in a small window.
 * If that attempt throws, it retries on drive D. The Load handler centres the form, reads the
 * address from App.config, creates the folder and calls DownloadFile, then closes the form.
 * DownloadFile streams the response in chunks on the UI thread, updating the progress bar with the
 * byte count and the label with a percentage. On failure it shows a message box and rethrows,
 * which sends Load to the drive D attempt.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Configuration;

namespace DownloadRuntime
{
    public class DownloadOfficeRunitme : Form
    {
        /// <summary>
        /// Holds designer-created components; Dispose releases it only when it is non-null.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// The Load handler passes this bar and the label below to DownloadFile.
        /// </summary>
        public System.Windows.Forms.ProgressBar downloadprogress;
        public System.Windows.Forms.Label downloadlabel;

        public DownloadOfficeRunitme()
        {
            InitializeComponent();
        }

        private void DownloadOfficeRunitme_Load(object sender, EventArgs e)
        {
            // Show before the download starts, because the download blocks the UI thread and the
            // window would otherwise stay hidden until it finished.
            Show();
            int screenWidth = Screen.PrimaryScreen.WorkingArea.Size.Width / 2; //得到屏幕宽度的一半。
            int screenHeight = Screen.PrimaryScreen.WorkingArea.Size.Height / 2; //得到屏幕高度的一半。
            // With a 1040-pixel-high working area and a 110-pixel form, screenHeight is 520 and
            // Top is 520 - 55 = 465, which centres the window vertically.
            this.Top = screenHeight - this.Height / 2;
            this.Left = screenWidth - this.Width / 2;
            
            // The address comes from App.config (RuntimeUrl); the fixed address is its default.
            string url = ConfigurationManager.AppSettings["RuntimeUrl"] ?? "https://download.microsoft.com/download/7/A/F/7AFA5695-2B52-44AA-9A2D-FC431C231EDC/vstor_redist.exe";
            try
            {
                if (!Directory.Exists(@"C:/sqlcelruntime/"))
                {
                    Directory.CreateDirectory(@"C:/sqlcelruntime/");
                }
                // An exception from creating the folder or from any part of the download lands in
                // the catch below, which restarts the whole download on drive D. Exceptions from
                // that second attempt are not caught here and leave Load.
                DownloadFile(url, @"C:/sqlcelruntime/runtime.exe", downloadprogress, downloadlabel);
            }
            catch (Exception)
            {
                if (!Directory.Exists(@"D:/sqlcelruntime/"))
                {
                    Directory.CreateDirectory(@"D:/sqlcelruntime/");
                }
                DownloadFile(url, @"D:/sqlcelruntime/runtime.exe", downloadprogress, downloadlabel);
                
            }
           
            // Runs after whichever attempt finished without throwing, so the form closes once the
            // file is written.
            Close();
        }

        /// <summary>    
        /// 文件下载    
        /// </summary>    
        private static void DownloadFile(string URL, string filename, ProgressBar prog,Label label1)
        {
            // Removes a file left by an earlier run before the new download starts.
            if (File.Exists(filename))
            {
                File.Delete(filename);
            }
            float percent = 0;
            try
            {
                // The OR adds TLS 1.2 and keeps the protocols already enabled, since .NET 4.5 does
                // not enable TLS 1.2 by default.
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
                HttpWebRequest myrq = (HttpWebRequest)HttpWebRequest.Create(URL);
                HttpWebResponse myrp = (HttpWebResponse)myrq.GetResponse();
                long totalBytes = myrp.ContentLength;
                if (prog != null)
                {
                    // The bar counts bytes, so Value can be set directly to the running byte
                    // total.
                    prog.Maximum = (int)totalBytes;
                }
                Stream st = myrp.GetResponseStream();
                Stream so = new FileStream(filename, FileMode.Create);
                long totalDownloadedByte = 0;
                // The buffer holds 3,072,000 bytes. Read may fill less than that, and only osize
                // bytes are written each pass.
                byte[] by = new byte[1024 * 3000];
                int osize = st.Read(by, 0, (int)by.Length);
                // A Read that returns 0 marks the end of the stream and ends the loop.
                while (osize > 0)
                {
                    totalDownloadedByte = osize + totalDownloadedByte;
                    // DoEvents keeps the form responsive while the loop runs on the UI thread.
                    Application.DoEvents();
                    so.Write(by, 0, osize);
                    if (prog != null)
                    {
                        prog.Value = (int)totalDownloadedByte;
                    }
                    // The next chunk is read before the label is updated, but the percentage uses
                    // only the bytes already written.
                    osize = st.Read(by, 0, (int)by.Length);

                    // Rounds to 4 places before scaling, giving two decimals: 0.12345 becomes
                    // 12.35%.
                    percent = ((float)Math.Round(((float)totalDownloadedByte) / ((float)totalBytes), 4)) * 100;
                    label1.Text = @"下载进度" + percent + "%";
                    Application.DoEvents(); //必须加注这句代码，否则label1将因为循环执行太快而来不及显示信息

                }

                // Closing the file stream flushes its last buffered bytes to disk before control
                // returns to Load.
                so.Close();
                st.Close();

            }
            catch (System.Exception ex)
            {
                MessageBox.Show(@"文件下载失败！" + "\n" + ex.Message, @"下载失败", MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                // Rethrown so the caller can fall back to drive D.
                throw;
            }
        }

        #region Windows Form Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the label above the progress bar and hooks Load last, so the download starts
        /// when the form first loads.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DownloadOfficeRunitme));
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
            // DownloadOfficeRunitme
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(341, 71);
            this.Controls.Add(this.downloadprogress);
            this.Controls.Add(this.downloadlabel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DownloadOfficeRunitme";
            this.Text = "SqlCel 正在下载Office Runtime 2010...";
            this.Load += new System.EventHandler(this.DownloadOfficeRunitme_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
