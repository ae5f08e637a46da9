using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PelnoVia;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Tests
{
    // Ctrl+click on ribbon buttons and a double-click on the DBOPT toolbar play a tutorial instead of the job.
    // The videos are (empty) files in a folder named by the VedioPath setting.
    public class VideoTests : IDisposable
    {
        readonly string folder = Path.Combine(Path.GetTempPath(), "pv_video_" + Guid.NewGuid().ToString("N"));

        public VideoTests()
        {
            foreach (var f in new[] { "查看表/数据透视/数据透视表.mp4", "外部数据/读入文本.mp4", "外部数据/网页爬虫.mp4", "查看表/查看整体表/查看所有表.mp4" })
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(folder, f)));
                File.WriteAllBytes(Path.Combine(folder, f), new byte[0]);
            }
            Host.Ui(() => { ConfigMethod.ReviseAppsetting("VedioPath", folder, true); Host.Ribbon.MainPanel.PerformClick(); });
            Host.Messages.Clear();
        }

        public void Dispose()
        {
            Host.Ui(() =>
            {
                ConfigMethod.ReviseAppsetting("VedioPath", "", true);
                foreach (Form f in Application.OpenForms.OfType<VedioPlayer>().ToList()) f.Close();
            });
            Directory.Delete(folder, true);
        }

        // Mono's X11 driver answers Control.ModifierKeys from its key-state table; the test marks Ctrl down there.
        static void CtrlClick(Action click)
        {
            var keyboard = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11")
                .GetField("Keyboard", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            var keys = (byte[])keyboard.GetType().GetField("key_state_table", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(keyboard);
            Host.Ui(() =>
            {
                keys[(int)Keys.ControlKey] = 0x80;
                try { Assert.Equal(Keys.Control, Control.ModifierKeys); click(); }
                finally { keys[(int)Keys.ControlKey] = 0; }
            });
        }

        // The one open player of type T: its title and the title/address its player control was given.
        static string[] Player<T>() where T : VedioPlayer => Host.Ui(() =>
        {
            var form = Application.OpenForms.OfType<T>().Single();
            var player = (OfficeStandIn.MediaPlayer)form.Controls.Find("player", true).Single();
            form.Close();
            return new[] { form.Text, player.Text, player.URL };
        });

        // A double-click on a DBOPT cell, as the host window reports it; returns Cancel.
        static bool DoubleClick(string address) => Host.Ui(() =>
        {
            bool cancel = false;
            var dbopt = (Excel.Worksheet)Host.Excel.ActiveWorkbook.Worksheets["DBOPT"];
            dbopt.RaiseBeforeDoubleClick(dbopt.Range[address], ref cancel);
            return cancel;
        });

        [Fact]
        public void CtrlClickAndToolbarDoubleClickPlayTheTutorial()
        {
            int panes = Host.Ui(() => Host.AddIn.CustomTaskPanes.Count);
            CtrlClick(() => Host.Ribbon.Pivot.PerformClick());
            Assert.Equal(new[] { "数据透视表", "数据透视表", folder + "/查看表/数据透视/数据透视表.mp4" }, Player<VedioPlayer>());

            CtrlClick(() => Host.Ribbon.ReadOrigin.PerformClick());
            Assert.Equal(new[] { "读入文本", "读入文本", folder + "/外部数据/读入文本.mp4" }, Player<VedioPlayer>());

            CtrlClick(() => Host.Ribbon.Pachong.PerformClick());
            Assert.Equal(new[] { "网页爬虫", "网页爬虫", folder + "/外部数据/网页爬虫.mp4" }, Player<WebCrawVedio>());

            Assert.True(DoubleClick("A1"));
            Assert.Equal(new[] { "查看所有表", "查看所有表", folder + "/查看表/查看整体表/查看所有表.mp4" }, Player<VedioPlayer>());

            // The jobs did not run: no prompt, no table chooser, no 读入文本 window, no crawler pane.
            Assert.Empty(Host.Messages);
            Assert.Empty(Host.Forms<TableFilter>());
            Assert.Empty(Host.Forms<ReadRawData>());
            Assert.Equal(panes, Host.Ui(() => Host.AddIn.CustomTaskPanes.Count));

            // A tutorial whose video is not in the folder (C1 表筛选; the crawler's): the message, no player.
            DoubleClick("C1");
            File.Delete(folder + "/外部数据/网页爬虫.mp4");
            CtrlClick(() => Host.Ribbon.Pachong.PerformClick());
            Assert.Equal(new[] { "视频不存在: 找不到视频/查看表/查看整体表/表筛选.mp4!", "视频不存在: 找不到视频/外部数据/网页爬虫.mp4!" }, Host.Messages);
            Assert.Empty(Host.Forms<VedioPlayer>());
        }
    }
}
