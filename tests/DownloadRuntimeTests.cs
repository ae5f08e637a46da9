using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using DownloadRuntime;
using Xunit;

namespace Tests
{
    // The downloader window fetches the runtime installer from RuntimeUrl (App.config: 127.0.0.1:18052).
    public class DownloadRuntimeTests
    {
        [Fact]
        public void DownloadsWithProgress_ThenFallsBackWhenServerStopped()
        {
            foreach (var dir in new[] { "C:/sqlcelruntime", "D:/sqlcelruntime" })
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            var data = new byte[300000];
            new Random(52).NextBytes(data);
            var server = new HttpListener();
            server.Prefixes.Add("http://127.0.0.1:18052/");
            server.Start();
            ThreadPool.QueueUserWorkItem(_ => Serve(server, data));

            var progress = new List<int>();
            string label = null;
            var boxes = RunForm(f => f.downloadlabel.TextChanged += (s, e) =>
            {
                progress.Add(f.downloadprogress.Value);
                label = f.downloadlabel.Text;
            });

            Assert.Equal(data, File.ReadAllBytes("C:/sqlcelruntime/runtime.exe"));
            Assert.True(progress.Count > 1);
            Assert.Equal(progress.OrderBy(v => v), progress);
            Assert.Equal(data.Length, progress.Last());
            Assert.Equal("下载进度100%", label);
            Assert.Empty(boxes);

            server.Stop();
            boxes = RunForm(f => { });

            Assert.Equal(new[] { "下载失败", "下载失败" }, boxes);
            Assert.True(Directory.Exists("D:/sqlcelruntime"));
            Assert.False(File.Exists("C:/sqlcelruntime/runtime.exe"));
        }

        // Sends the file in pieces, so that the form reads it in several steps.
        static void Serve(HttpListener server, byte[] data)
        {
            var response = server.GetContext().Response;
            response.ContentLength64 = data.Length;
            for (int i = 0; i < data.Length; i += 30000)
            {
                response.OutputStream.Write(data, i, Math.Min(30000, data.Length - i));
                response.OutputStream.Flush();
                Thread.Sleep(20);
            }
            response.Close();
        }

        // Runs the form as Program.Main does, on its own UI thread; closes each message box it shows
        // and returns their captions.
        static List<string> RunForm(Action<DownloadOfficeRunitme> watch)
        {
            var boxes = new List<string>();
            var thread = new Thread(() =>
            {
                var form = new DownloadOfficeRunitme();
                watch(form);
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => !(f is DownloadOfficeRunitme)).ToList())
                    {
                        boxes.Add(box.Text);
                        box.Close();
                    }
                };
                timer.Start();
                Application.Run(form);
                timer.Dispose();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(60000));
            return boxes;
        }
    }
}
