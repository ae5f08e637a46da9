/*
 * Reads crawl instructions from the cell comments of the WebCrawl_Model sheet and fills cells
 * either from fetched web pages or from the WebCrawl sheet. GetDataBegin groups the comments by
 * request into two shared dictionaries: dic for pages parsed by XPath, and dicw for URLs passed to
 * BeginOpenWeb along with cell-copy pairs. CrawelWeb handles the dic entries in parallel on the
 * thread pool. The shared CountdownEvent handler lets GetDataBegin wait until each of those calls
 * has signalled. CrawelWeb2 handles the dicw entries one by one, and after each batch AddUrls
 * lists the request URLs in a WebUrls form.
 */
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Windows.Forms;

namespace PelnoVia
{
    public partial class WebCrwl : UserControl
    {


        #region 多线程爬取网页

        /// <summary>
        /// The run stops with a message unless the active workbook has a WebCrawl_Model sheet. dic
        /// and dicw are cleared first so that keys from an earlier run are not processed again.
        /// </summary>
        private void GetDataBegin()
        {
            Workbook book = app.ActiveWorkbook;
            Worksheet sh = null;
            try
            {
                // Indexing Worksheets by a name that does not exist throws, which sends control to
                // the message below.
                sh = book.Worksheets["WebCrawl_Model"];
                sh.Activate();
            }
            catch (Exception)
            {
                MessageBox.Show("请先创建表 WebCrawl_Model", "创建表", MessageBoxButtons.OK);
                return;
            }

            Range range = sh.UsedRange;


            // With a multi-cell selection, only its overlap with the used range is scanned. A
            // single selected cell falls back to the whole used range.
            if (app.Selection.Cells.Count>1)
            {
                range = app.Intersect(range, app.Selection);
            }

            // Intersect gives null when the selection lies wholly outside the used range.
            if (range == null)
            {
                MessageBox.Show("所选单元格全部为空", "数据不规范", MessageBoxButtons.OK);
                return;
            }

            char[] cs = ",".ToCharArray();
            char[] fgf = "\\".ToCharArray();
            dic.Clear();
            dicw.Clear();
            foreach (Range range2 in range)
            {
                string str = "";
                if (range2.Comment != null)
                {
                    str = range2.Comment.Text();
                }
                // Example: the comment "u,n,//p,GBK,Get,q=1,Text" on B2 gives the key "u,Get,q=1"
                // and the entry "\n,//p,GBK,B2,Text". CrawelWeb reads part 1 of an entry as the
                // XPath, part 2 as the encoding, part 3 as the target cell and part 4 as the
                // output mode. Because array[6] is read, such a comment needs at least seven
                // comma-separated parts.
                if (pb.StrRepeatTimes(str, ",") > 3)
                {
                    string[] array = str.Split(cs);
                    string value = "";
                    for (int j = 1; j < array.Length - 3; j++)
                    {
                        value = value + array[j] + ",";
                    }
                    value = value + range2.Address[0, 0] + "," + array[6];
                    string key = array[0] + "," + array[4] + "," + array[5];
                    if (dic.ContainsKey(key))
                    {
                        // Cells that share the same URL, method and data are joined with
                        // backslashes, so one request fills all of them. Every stored value starts
                        // with a backslash.
                        dic[key] = dic[key] + "\\" + value;
                    }
                    else
                    {
                        dic[key] = "\\" + value;
                    }
                    continue;
                }

                //框架网页标识
                if (pb.StrRepeatTimes(str, ",") > 0)
                {
                    // Part 0 is the URL key and part 1 a cell on WebCrawl. For example, "u,C5" on
                    // D2 stores the entry "C5,D2" under the key "u".
                    string[] arrayw = str.Split(cs);
                    string key = arrayw[1] + "," + range2.Address[0, 0];
                    string value = arrayw[0];
                    if (dicw.ContainsKey(value))
                    {
                        dicw[value] = dicw[value] + "\\" + key;
                    }
                    else
                    {
                        dicw[value] = "\\" + key;
                    }
                }
                

            }

            // Requests run on pool threads, at most 100 at a time. Wait blocks until the countdown
            // reaches zero, so AddUrls edits the keys array only after the queued calls have
            // signalled.
            if (dic.Count > 0)
            {
                string[] keys = dic.Keys.ToArray();
                handler = new CountdownEvent(keys.Length);
                ThreadPool.SetMaxThreads(100, 100);
                for (int i = 0; i < keys.Length; i++)
                {
                    string url2 = keys[i];

                    ThreadPool.QueueUserWorkItem(new WaitCallback(CrawelWeb), url2);

                }
                handler.Wait();
                AddUrls(keys);
            }
            if (dicw.Count > 0)
            {
                string[] keys = dicw.Keys.ToArray();
                handler = new CountdownEvent(keys.Length);
                ThreadPool.SetMaxThreads(100, 100);
               
                for (int i = 0; i < keys.Length; i++)
                {
                    string url2 = keys[i];

                    // Here each URL is handled in turn on the calling thread, and CrawelWeb2 never
                    // touches the countdown.
                    CrawelWeb2(url2);

                }
                AddUrls(keys);
                
            }
            MessageBox.Show("任务完成", "任务完成", MessageBoxButtons.OK);

        }

        /// <summary>
        /// Rewrites the passed array in place to the trimmed text before the first comma, so the
        /// key "u,Get,q=1" is listed as "u". An already open WebUrls form is reused, so URLs from
        /// several runs collect in its list.
        /// </summary>
        private void AddUrls(string[] uris)
        {

            for (int i = 0; i < uris.Length; i++)
            {
                uris[i] = uris[i].Split(',')[0].Trim();
            }
            var form = System.Windows.Forms.Application.OpenForms["WebUrls"];
            WebUrls mainForm = null;
            if (form == null)
            {
                mainForm = new WebUrls();
            }
            else
            {
                mainForm = (WebUrls)form;
            }

            mainForm.urls.Items.AddRange(uris);
            mainForm.Show();
            
        }

        /// <summary>
        /// Returns at once for an unknown key. Otherwise it opens the URL and copies, for each
        /// stored pair, a WebCrawl cell value into a WebCrawl_Model cell.
        /// </summary>
        private void CrawelWeb2(string url)
        {
            char[] cs = ",".ToCharArray();
            char[] fgf = "\\".ToCharArray();
            var str = "";

            
            if (dicw.ContainsKey(url))
            {
                str = dicw[url];
            }
            else
            {
                return;
            }
            Workbook book = app.ActiveWorkbook;
            Worksheet data = book.Worksheets["WebCrawl"];
            Worksheet model = book.Worksheets["WebCrawl_Model"];


            //设置模板网址中带有变量'$A$1'valueFrom 单元格
            string pattens = "\\$[a-zA-Z]([a-zA-Z])?([a-zA-Z])?([a-zA-Z])?([a-zA-Z])?\\$\\d(\\d)?(\\d)?(\\d)?(\\d)?(\\d)?(\\d)?";
            // The pattern matches an absolute reference of one to five letters and one to seven
            // digits, such as $B$3. Only the first match is substituted, by the URL-escaped text
            // of that cell on WebCrawl, and Replace swaps every copy of that same reference.
            if (Regex.IsMatch(url, pattens))
            {
                var str3 = Regex.Matches(url, pattens)[0].ToString();
                var str4 = Uri.EscapeDataString(PblcDBOPT.GetString(data.Range[str3]));
                url = url.Replace(str3, str4);
            }
            

            this.BeginOpenWeb(url);
            model.Activate();

            var values = str.Split(fgf);
            for (int i = 0; i < values.Length; i++)
            {
                var values2 = values[i].Split(cs);
                // The leading backslash leaves an empty first part. Testing values2[0] first
                // short-circuits before values2[1] is indexed, so that part is skipped.
                if(values2[0].Length > 0 && values2[1].Length > 0) 
                model.Range[values2[1]].Value = data.Range[values2[0]].Value;
 
            }
        
        }

        /// <param name="param">url + 数据类型 + Post数据</param>
        public void CrawelWeb(object param)
        {



            char[] cs = ",".ToCharArray();
            char[] fgf = "\\".ToCharArray();
            // param is a dic key of the form "url,method,data": strs[1] picks POST or GET, and
            // strs[2] is the body or the query string.
            string[] strs = param.ToString().Split(cs);
            var url = strs[0];
            var str = "";
            if (dic.ContainsKey(param.ToString()))
            {
                // Substring drops the leading backslash so that the split below starts with a real
                // entry.
                str = dic[param.ToString()].Substring(1, dic[param.ToString()].Length - 1);
            }
            else
            {
                return;
            }
            Workbook book = app.ActiveWorkbook;
            Worksheet model = book.Worksheets["WebCrawl_Model"];


            //设置模板网址中带有变量'$A$1'valueFrom 单元格
            string pattens = "\\$[a-zA-Z]([a-zA-Z])?([a-zA-Z])?([a-zA-Z])?([a-zA-Z])?\\$\\d(\\d)?(\\d)?(\\d)?(\\d)?(\\d)?(\\d)?";
            if (Regex.IsMatch(url, pattens))
            {
                var str3 = Regex.Matches(url, pattens)[0].ToString();
                // Unlike CrawelWeb2, the referenced cell is read from WebCrawl_Model.
                var str4 = Uri.EscapeDataString(PblcDBOPT.GetString(model.Range[str3]));
                url = url.Replace(str3, str4);
            }

            var values = str.Split(fgf);
            Encoding encode = null;
            // Only the first entry's encoding applies to the whole page. Any value other than
            // "UTF-8" or "GBK" (code page 936) falls back to UTF-8.
            var encodeType = values[0].Split(cs)[2].Trim();
            switch (encodeType)
            {
                case "UTF-8":
                    encode = Encoding.UTF8;
                    break;
                case "GBK":
                    encode = Encoding.GetEncoding(936);
                    break;
                default:
                    encode = Encoding.UTF8;
                    break;
            }

            HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
            StreamReader sr = null;
            // The comparison is case-sensitive: only "Post" posts, and any other method sends a
            // GET.
            if (strs[1].Equals("Post"))
            {
                try
                {
                    sr = PostResponse(url, strs[2], encode);
                }
                catch (Exception)
                {
                    // PostResponse has shown the error; Signal keeps the countdown balanced.
                    handler.Signal();
                    return;
                }
            }
            else
            {
                if (strs[2].Length > 0)
                {
                    // For example, u with data q=1 is requested as u?q=1.
                    url = url + "?" + strs[2];
                }
                try
                {
                    var myreq = (HttpWebRequest)WebRequest.Create(url);
                    myreq.Timeout = 10000;
                    sr = new StreamReader(((HttpWebResponse)myreq.GetResponse()).GetResponseStream(), encode);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    // Each failing step signals before it returns, because a missed Signal would
                    // leave handler.Wait in GetDataBegin blocking.
                    handler.Signal();
                    return;
                }

            }
            try
            {
                // sr is null when the post got no success status.
                doc.Load(sr);
                sr.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                handler.Signal();
                return;
            }

            // Each entry fills one cell. The mode "OuterHtml" keeps the node's markup, and any
            // other mode stores its InnerText passed through pb.RegularWords2.
            for (int i = 0; i < values.Length; i++)
            {
                var values2 = values[i].Split(cs);
                var xpath = values2[1];
                var vs = values2;
                var vs4 = vs[4];
                var vscol = vs[3];
                try
                {
                    switch (vs4)
                    {
                        case "OuterHtml":
                            model.Range[vscol].Value2 = doc.DocumentNode.SelectSingleNode(xpath).OuterHtml;
                            break;
                        default:
                            model.Range[vscol].Value2 = pb.RegularWords2(doc.DocumentNode.SelectSingleNode(xpath).InnerText);
                            break;
                    }

                    // ClearFormats removes the fill that an earlier failed run may have left on
                    // the cell.
                    model.Range[vscol].ClearFormats();
                }
                catch (Exception)
                {
                    // When the XPath finds no node, SelectSingleNode returns null and the property
                    // access throws. The cell then gets the failure text and a fill colour
                    // instead.
                    model.Range[vscol].Value2 = "获取失败";
                    model.Range[vscol].Interior.Color = 65535;
                }
            }
            
            // This is the single signal for a request that reached parsing.
            handler.Signal();
        }




        #endregion


    }
}
