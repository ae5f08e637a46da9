using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using PelnoVia;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Tests
{
    // The 外部数据 group (数据转换, 拆分文件, 读入文本, 网页爬虫), from the ribbon with the work panel open
    // on a folder; the crawler fetches a page served here and mails to a receiver here (both on 127.0.0.1).
    public class ExternalDataTests
    {
        static string Dir(string name)
        {
            var d = Path.Combine(Path.GetTempPath(), name);
            if (Directory.Exists(d)) Directory.Delete(d, true);
            Directory.CreateDirectory(d);
            return d;
        }

        // 配置 ▸ Folder with the TXT delimiter (index in its list: 0 ",", 1 tab), then 工作面板.
        static void Connect(string folder, int delimiter = 0)
        {
            Host.Messages.Clear();
            Host.Reply = DialogResult.OK;
            Host.Ui(() =>
            {
                Host.Ribbon.FolderPth2.PerformClick();
                var form = Application.OpenForms["FolderOnly"];
                Db.Set(form, "FolderPath", folder);
                ((ComboBox)form.Controls.Find("Delimiter", true)[0]).SelectedIndex = delimiter;
                Db.Click(form, "Confirm");
                Host.Ribbon.MainPanel.PerformClick();
            });
        }

        static Excel.Worksheet Sheet(string name) => (Excel.Worksheet)Host.Excel.ActiveWorkbook.Worksheets[name];

        static string Cell(Excel.Worksheet s, int r, int c) => PblcDBOPT.GetString((Excel.Range)s.Cells[r, c]);

        [Fact]
        public void ToCSVConvertsFolderOfTextFiles()
        {
            var dir = Dir("pv_tocsv");
            File.WriteAllText(Path.Combine(dir, "a.txt"), "id\tname\r\n1\tx\r\n2\ty\r\n");
            File.WriteAllText(Path.Combine(dir, "b.txt"), "k\tv\r\n9\tz,w\r\n");
            try
            {
                Connect(dir, 1);
                Host.Ui(() =>
                {
                    Host.Ribbon.ToCSV.PerformClick();
                    var form = Host.Forms<FileToCSV>().Single();
                    Db.Set(form, "FilePath", dir);
                    Db.Click(form, "ConvertNow");
                });
                Assert.Equal(new[] { "id,name", "1,x", "2,y" }, File.ReadAllLines(Path.Combine(dir, "a.csv")));
                Assert.Equal(new[] { "k,v", "9,\"z,w\"" }, File.ReadAllLines(Path.Combine(dir, "b.csv")));
                Assert.Contains("数据转换: 完成了数据转换，产生了新文件a.csv,b.csv", Host.Messages);
                Host.Ui(() => Assert.Equal("a.csv", Cell(Sheet("DBOPT"), 2, 1)));
            }
            finally
            {
                PblcVar.delimiter = new[] { ',' };
            }
        }

        [Fact]
        public void ViewCSVSplitsFileAndViewsChosenFields()
        {
            var dir = Dir("pv_split");
            File.WriteAllText(Path.Combine(dir, "t.csv"), "a,b,c\r\n1,x,p\r\n2,y,q\r\n3,z,r\r\n4,w,s\r\n");
            Connect(dir);
            Host.Ui(() =>
            {
                Host.Ribbon.ViewCSV.PerformClick();
                var form = Host.Forms<FileSplitOuter>().Single();
                Db.Set(form, "FilePath", Path.Combine(dir, "t.csv"));
                ((CheckBox)form.Controls.Find("equalSplit", true)[0]).Checked = true;
                ((NumericUpDown)form.Controls.Find("FileNum", true)[0]).Value = 2;
                Db.Click(form, "BeginSplit");
            });
            Assert.Equal(new[] { "a,b,c", "1,x,p", "2,y,q" }, File.ReadAllLines(Path.Combine(dir, "t_0.csv")));
            Assert.Equal(new[] { "a,b,c", "3,z,r", "4,w,s" }, File.ReadAllLines(Path.Combine(dir, "t_1.csv")));
            // DBOPT F1 更多... ▸ 数据包浏览: the part's fields a and c, first 1000 rows.
            Host.Ui(() =>
            {
                Sheet("DBOPT").Range["F1"].Select();
                ((Microsoft.Office.Core.CommandBarButton)Host.Excel.CommandBars["MoreProductWhole"].Controls["数据包浏览"]).Execute();
                var form = Host.Forms<ViesCSVFiles>().Single();
                Db.Set(form, "FilePath", Path.Combine(dir, "t_1.csv"));
                var list = (ListBox)form.Controls.Find("FieldsCollection", true)[0];
                list.SetSelected(0, true);
                list.SetSelected(2, true);
                Db.Click(form, "View");
                var s = Sheet("Top1000Rows");
                Assert.Equal(new[] { "t_1.csv", "a", "c", "3", "r", "4", "s", "" },
                    new[] { Cell(s, 1, 1), Cell(s, 2, 1), Cell(s, 2, 2), Cell(s, 3, 1), Cell(s, 3, 2), Cell(s, 4, 1), Cell(s, 4, 2), Cell(s, 2, 3) });
            });
        }

        [Fact]
        public void ReadOriginReadsLogIntoSheet()
        {
            var dir = Dir("pv_readlog");
            File.WriteAllLines(Path.Combine(dir, "app.log"), new[] { "2024-01-01 start", "a,b c", "end" });
            Connect(dir);
            Host.Ui(() =>
            {
                Host.Ribbon.ReadOrigin.PerformClick();
                var form = Host.Forms<ReadRawData>().Single();
                Db.Set(form, "FilePath", Path.Combine(dir, "app.log"));
                Db.Click(form, "ReadNow");
                var s = Sheet("app");
                Assert.Equal(new[] { "2024-01-01 start", "a,b c", "end", "" }, Enumerable.Range(1, 4).Select(r => Cell(s, r, 1)).ToArray());

                // An empty file gives an empty sheet.
                File.WriteAllText(Path.Combine(dir, "empty.log"), "");
                Host.Ribbon.ReadOrigin.PerformClick();
                form = Host.Forms<ReadRawData>().Single();
                Db.Set(form, "FilePath", Path.Combine(dir, "empty.log"));
                Db.Click(form, "ReadNow");
                Assert.Equal("", Cell(Sheet("empty"), 1, 1));
            });
        }

        // 网页爬虫 opens the pane; the host window docks it (here a form), which loads it.
        static WebCrwl Pane()
        {
            Host.Ribbon.Pachong.PerformClick();
            var pane = (WebCrwl)Host.AddIn.CustomTaskPanes[0].Control;
            if (pane.Parent == null) new Form { Controls = { pane } }.Show();
            return pane;
        }

        static volatile string page;

        [Fact]
        public void PachongPicksByXPathAndMails()
        {
            Connect(Dir("pv_crawl"));
            page = "<html><body><h1>Prices</h1><div>42</div><p>hello</p></body></html>";
            var http = new HttpListener();
            http.Prefixes.Add("http://127.0.0.1:18612/");
            http.Start();
            new Thread(() =>
            {
                while (http.IsListening)
                    try
                    {
                        var c = http.GetContext();
                        var b = Encoding.UTF8.GetBytes(page);
                        c.Response.ContentLength64 = b.Length;
                        c.Response.OutputStream.Write(b, 0, b.Length);
                        c.Response.Close();
                    }
                    catch (Exception) { }
            }) { IsBackground = true }.Start();
            var smtp = new TcpListener(IPAddress.Loopback, 18625);
            smtp.Start();
            string mail = null;
            var receiver = new Thread(() => { try { mail = Receive(smtp); } catch (Exception) { } }) { IsBackground = true };
            receiver.Start();
            try
            {
                ConfigMethod.ReviseAppsetting("BrowseUrl", "http://127.0.0.1:18612/p", true);
                WebCrwl pane = null;
                Host.Ui(() =>
                {
                    pane = Pane();
                    Db.Set(pane, "Url", "http://127.0.0.1:18612/p");
                    Db.Click(pane, "Details");                         // 抓取标签: every node with text into A, xpath in its note
                    Db.Click(pane, "GetLabels");                       // 选取 等于 数字: the "42" cell, with its note, into C2
                    var s = Sheet("WebCrawl");
                    Assert.Equal("42", Cell(s, 2, 3));
                    Assert.Equal("http://127.0.0.1:18612/p,3,/html[1]/body[1]/div[1],UTF-8,Get,,InnerText", ((Excel.Range)s.Cells[2, 3]).Comment.Text());
                    // A match in row 1 moved up a row has no cell to pick; a selection outside the data picks nothing.
                    Db.Set(pane, "ConditValue", Cell(s, 1, 1));
                    ((NumericUpDown)pane.Controls.Find("UpNumber", true)[0]).Value = 1;
                    s.Range["A1"].Select();
                    Db.Click(pane, "GetLabels");
                    ((NumericUpDown)pane.Controls.Find("UpNumber", true)[0]).Value = 0;
                    s.Range["X100:X101"].Select();
                    Db.Click(pane, "GetLabels");
                    Assert.Equal("", Cell(s, 3, 3));
                    Assert.Contains("数据不规范: 所选单元格全部为空", Host.Messages);
                    Db.Set(pane, "ConditValue", "数字");
                    Db.Click(pane, "ShowModel");                       // the template sheet; the user copies the picked cell there
                    var panes = Host.AddIn.CustomTaskPanes[0];
                    Sheet("DBOPT").Activate();                       // leaving the crawl sheets hides the pane, coming back shows it
                    Assert.False(panes.Visible);
                    s.Activate();
                    Assert.True(panes.Visible);
                    var m = Sheet("WebCrawl_Model");
                    m.Range["A1"].Value = "价格";
                    s.Range["C2"].Copy(m.Range["A2"]);
                });
                page = page.Replace("42", "43");
                Host.Ui(() =>
                {
                    Db.Click(pane, "GetData");                         // 抓取数据: the page again, the value by its xpath
                    Db.Click(pane, "GetData");                         // and again: each fetch closes its response
                    Assert.Equal("43", Cell(Sheet("WebCrawl_Model"), 2, 1));
                    Db.Click(pane, "MailSetups");
                    var f = Host.Forms<WebCrawMail>().Single();
                    Db.Set(f, "EmailSender", "crawler@pv.test");
                    Db.Set(f, "EmailPwd", "pw");
                    Db.Set(f, "EmailType", "127.0.0.1");
                    Db.Set(f, "EmailReciever", "boss@pv.test");
                    Db.Set(f, "EmailSubject", "pvcrawl");
                    Db.Set(f, "TimeInterval", "300");
                    Db.Click(f, "Confirm");
                    Db.Click(pane, "StartSchedule");                   // the timed run: crawl, save, mail, clear
                });
                page = page.Replace("43", "44");
                Assert.True(receiver.Join(30000), string.Join("|", Host.Messages));
                Assert.Contains("Subject: pvcrawl", mail);
                var saved = Directory.GetFiles(Path.GetTempPath(), "咪咕视频热点新闻爬取*.xlsx").Single();
                var lines = mail.Split(new[] { "\r\n" }, StringSplitOptions.None);
                int at = Array.FindIndex(lines, l => l.StartsWith("content-disposition: attachment", StringComparison.OrdinalIgnoreCase));
                int from = Array.FindIndex(lines, at, l => l.Length == 0) + 1;
                var b64 = string.Concat(lines.Skip(from).TakeWhile(l => l.Length > 0 && !l.StartsWith("--")));
                Assert.Equal(File.ReadAllBytes(saved), Convert.FromBase64String(b64));
                Host.Ui(() =>
                {
                    var wb = Host.Excel.Workbooks.Open(saved);
                    Assert.Equal("44", Cell((Excel.Worksheet)wb.Worksheets[1], 2, 1));
                    wb.Close(false);
                    Assert.Equal("", Cell(Sheet("WebCrawl_Model"), 2, 1));
                });
                Assert.Contains("任务完成: 任务完成", Host.Messages);
            }
            finally
            {
                http.Stop();
                smtp.Stop();
                Host.Ui(() => { foreach (var f in Host.Forms<WebUrls>()) f.Close(); });
            }
        }

        // A tiny SMTP receiver: answers the commands SmtpClient sends and returns the message (DATA).
        static string Receive(TcpListener server)
        {
            using (var client = server.AcceptTcpClient())
            using (var stream = client.GetStream())
            {
                var r = new StreamReader(stream);
                var w = new StreamWriter(stream) { AutoFlush = true, NewLine = "\r\n" };
                var data = new StringBuilder();
                w.WriteLine("220 pv");
                for (string line; (line = r.ReadLine()) != null;)
                {
                    if (line.StartsWith("DATA"))
                    {
                        w.WriteLine("354 go on");
                        while ((line = r.ReadLine()) != ".") data.Append(line + "\r\n");
                        w.WriteLine("250 queued");
                    }
                    else if (line.StartsWith("QUIT"))
                    {
                        w.WriteLine("221 bye");
                        break;
                    }
                    else w.WriteLine("250 ok");
                }
                return data.ToString();
            }
        }

        [Fact]
        public void PachongRefusesEmptyAddress()
        {
            Connect(Dir("pv_crawl0"));
            ConfigMethod.ReviseAppsetting("BrowseUrl", "", true);
            Host.Ui(() =>
            {
                var pane = Pane();
                Db.Set(pane, "Url", "");
                Db.Click(pane, "Details");
            });
            Assert.Equal(new[] { ": Invalid URI: The URI is empty." }, Host.Messages);
        }
    }
}
