using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using PelnoVia;
using Xunit;

namespace Tests
{
    // The ribbon's 打开 group. Outside programs and pages are observed through Process.Start itself:
    // a program name is looked up on PATH and, under Mono, a URL is first tried as a path relative to the
    // current directory ("https://www.baidu.com" → ./https:/www.baidu.com). The test puts small scripts
    // there that write the name they were started as into a log; nothing outside is started.
    public class OpenGroupTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "pv_open_" + Guid.NewGuid().ToString("N"));
        string Log => Path.Combine(dir, "started.log");

        public OpenGroupTests()
        {
            Directory.CreateDirectory(dir);
            Host.Messages.Clear();
        }

        public void Dispose()
        {
            Host.Reply = DialogResult.OK;
            Directory.Delete(dir, true);
        }

        // A script at dir/name that logs the name it was started by.
        void Shim(string name)
        {
            string path = Path.Combine(dir, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, "#!/bin/sh\necho \"$0\" >> '" + Log + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x '" + path + "'").WaitForExit();
        }

        // Clicks with dir first on PATH and as the current directory, then waits for the scripts' log lines.
        string[] Started(Action click, int expected)
        {
            string path = Environment.GetEnvironmentVariable("PATH"), cwd = Environment.CurrentDirectory;
            Environment.SetEnvironmentVariable("PATH", dir + ":" + path);
            Environment.CurrentDirectory = dir;
            try { Host.Ui(click); }
            finally { Environment.SetEnvironmentVariable("PATH", path); Environment.CurrentDirectory = cwd; }
            for (int i = 0; expected > 0 && i < 100 && (!File.Exists(Log) || File.ReadAllLines(Log).Length < expected); i++) Thread.Sleep(50);
            var lines = File.Exists(Log) ? File.ReadAllLines(Log) : new string[0];
            File.Delete(Log);
            return lines.Select(l => l.Substring(dir.Length + 1)).ToArray();
        }

        static T Open<T>() where T : Form => Host.Forms<T>().Single();

        [Fact]
        public void PrivilegeWindowShowsTheFallbackPricesAndOpensTheStore()
        {
            Host.Ui(() => Host.Ribbon.GetPrivilege.PerformClick());
            var win = Open<WinPrivilege>();
            string Price(string option) => Host.Ui(() =>
            {
                ((RadioButton)win.Controls.Find(option, true)[0]).Checked = true;
                return win.Controls.Find("Price", true)[0].Text;
            });
            // No price server answers here: the code's own monthly price, 5, stands.
            Assert.Equal("60¥", Host.Ui(() => win.Controls.Find("Price", true)[0].Text));
            Assert.Equal(new[] { "5¥", "30¥", "180¥" }, new[] { "OneMonth", "HalfYear", "ThreeYears" }.Select(Price));

            Shim("https:/store.example/item?id=threeyears");
            Assert.Equal(new[] { "https://store.example/item?id=threeyears" }, Started(() => Db.Click(win, "WinNow"), 1));
            Host.Ui(() => win.Close());
        }

        [Fact]
        public void HelpAndOutsideProgramsReachProcessStart()
        {
            foreach (var name in new[] { "OUTLOOK.exe", "Winword.exe", "powerpnt.exe", "notepad.exe",
                                         "http:/www.quavimex.example", "https:/www.baidu.com", "http:/www.excelbbx.net" })
                Shim(name);
            var r = Host.Ribbon;
            Assert.Equal(new[] { "http://www.quavimex.example", "OUTLOOK.exe", "Winword.exe", "powerpnt.exe", "notepad.exe", "https://www.baidu.com", "http://www.excelbbx.net" },
                new Action[] { r.SqlCelWeb.PerformClick, r.OutLook2.PerformClick, r.Word2.PerformClick, r.PPT2.PerformClick, r.Notepad2.PerformClick, r.Baidu2.PerformClick, r.Eling.PerformClick }
                    .Select(click => Started(click, 1).Single()));
            Assert.Empty(Host.Messages);

            // "http://www.excelhome.net/" ends in "/", so no file can stand for it: Process.Start fails and the
            // code shows the error.
            Assert.Empty(Started(() => r.ExcelHome2.PerformClick(), 0));
            Assert.Equal(new[] { ": Cannot find the specified file" }, Host.Messages);
        }

        [Fact]
        public void ShowAtStartSurvivesARestart()
        {
            // Unchecked, as SqlCel_Load leaves it for StartOnly "T" (StartTests); the click checks it.
            Host.Ui(() =>
            {
                ConfigMethod.ReviseAppsetting("StartOnly", "T", true);
                Host.Ribbon.ApearStart.Checked = false;
                Host.Ribbon.ApearStart.PerformClick();
            });
            Assert.Equal("F", Host.Ui(() => ConfigMethod.GetAppsetting("StartOnly")));
            Assert.Equal("T", Host.Ui(() => ConfigMethod.GetAppsetting("LoginAlert")));
            Host.Restart();
            Assert.True(Host.Ui(() => Host.Ribbon.ApearStart.Checked));
        }

        [Fact]
        public void UpdateFindsANewerVersionAndDownloadsIt()
        {
            var data = new byte[200000];
            new Random(49).NextBytes(data);
            string version = "{\"version\":\"99.1.0.0\",\"downloadurl\":\"/files/PelnoVia-99.1.zip\"}";
            var server = new HttpListener();
            server.Prefixes.Add("http://127.0.0.1:18049/");
            server.Start();
            ThreadPool.QueueUserWorkItem(_ =>
            {
                while (server.IsListening)
                {
                    HttpListenerContext c;
                    try { c = server.GetContext(); } catch { return; }
                    byte[] body = c.Request.Url.AbsolutePath == "/version.action" ? Encoding.UTF8.GetBytes(version) : data;
                    c.Response.ContentLength64 = body.Length;
                    c.Response.OutputStream.Write(body, 0, body.Length);
                    c.Response.Close();
                }
            });
            string file = Path.Combine(Path.GetTempPath(), "sqlcelupdate", "PelnoVia-99.1.zip");
            if (File.Exists(file)) File.Delete(file);
            try
            {
                Host.Reply = DialogResult.Yes;
                Host.Ui(() => Host.Ribbon.Vupdate.PerformClick());
                Assert.Equal(new[] { "版本更新: 发现新版本99.1.0.0（当前版本1.0.0.0），是否立刻下载？", "版本更新: 新版本已下载到" + file + "，请关闭Excel后安装。" }, Host.Messages);
                Assert.Equal(data, File.ReadAllBytes(file));
                Assert.Empty(Host.Forms<VersionUpdateFrm>());

                // The server's version is not newer: nothing to download (checked twice more: each check closes its response).
                Host.Messages.Clear();
                version = "{\"version\":\"1.0.0.0\",\"downloadurl\":\"/files/old.zip\"}";
                Host.Ui(() => Host.Ribbon.Vupdate.PerformClick());
                Host.Ui(() => Host.Ribbon.Vupdate.PerformClick());
                Assert.Equal(new[] { "版本更新: 当前已是最新版本1.0.0.0！", "版本更新: 当前已是最新版本1.0.0.0！" }, Host.Messages);
                Assert.False(File.Exists(Path.Combine(Path.GetDirectoryName(file), "old.zip")));
            }
            finally { server.Stop(); File.Delete(file); }
        }

        [Fact]
        public void ContactTheAuthorFillsTheMail()
        {
            Host.Ui(() => Host.Ribbon.ConnectAuth.PerformClick());
            var form = Open<ConnectAuth>();

            // Without Outlook: the code's message with the address.
            Host.Ui(() => Db.Click(form, "SendALetter"));
            Assert.Equal(new[] { ": SqlCel在尝试调用Outlook时失败，您可以发送邮件到author@mail.example联系作者,作者会第一时间收到来信并尽可能及时回复！" }, Host.Messages);

            Host.Messages.Clear();
            Shim("OUTLOOK.exe");
            Microsoft.Office.Interop.Outlook.Application.HostItems.Clear();
            Assert.Equal(new[] { "OUTLOOK.exe" }, Started(() => Db.Click(form, "SendALetter"), 1));
            Assert.Empty(Host.Messages);
            var mail = Microsoft.Office.Interop.Outlook.Application.HostItems.Single();
            Assert.Equal("author@mail.example", mail.To);
            Assert.True(mail.HostDisplayed);
            Host.Ui(() => form.Close());
        }
    }
}
