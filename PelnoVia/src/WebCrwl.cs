/*
 * Fetches a web page for an Excel add-in and turns its HTML into a flat list of XPath/text pairs.
 * A GET request appends the pairs from KeyValuePairs() to the URL as a query string, while a POST
 * sends the same pairs as a form body built by PostStr(). Either request is decoded with the
 * Encoding that GetEncoding() reads from the Encodes combo box. Setxpath then walks the parsed
 * nodes recursively and fills XpathList, numbering entries through the shared Index field. The
 * Load handler seeds the combo boxes and leaves the OntimeWork timer disabled.
 */
using System;
using System.Net;
using System.Windows.Forms;
using System.Runtime.InteropServices.ComTypes;
using Outlook = Microsoft.Office.Interop.Outlook;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;
using HtmlAgilityPack;
using Microsoft.Office.Tools.Ribbon;
using System.Threading;
using System.Collections.Generic;
using static PelnoVia.ConfigMethod;
using System.Management;
using System.Globalization;
using Timer = System.Windows.Forms.Timer;
using System.Net.Http;
namespace PelnoVia
{
    public partial class WebCrwl : UserControl
    {
        Excel.Application app;
        Pblc pb;
        HtmlAgilityPack.HtmlDocument doc;
        /// <summary>
        /// Filled by Setxpath; each entry's id comes from Index, so the list and Index must be
        /// reset together to restart numbering from zero.
        /// </summary>
        List<ObjXpath> XpathList = new List<ObjXpath>();
        const string spliter = ",";
        const string outerSpliter = @"\";
        /// <summary>
        /// Next id handed out by Setxpath; it grows by one for each node added to XpathList.
        /// </summary>
        int Index = 0;
        Dictionary<string, string> dic = new Dictionary<string, string>();
        Dictionary<string, string> dicw = new Dictionary<string, string>();
        CountdownEvent handler;
        DateTime lastTime = DateTime.Now;
        DateTime currentTime = DateTime.Now;
        bool JustLoaded = true;
        string tempFile = "";
        System.ComponentModel.IContainer components;
        TextBox Url;
        Label label1;
        Button ShowModel;
        Button ImModel;
        Button SvModel;
        GroupBox groupBox1;
        GroupBox groupBox2;
        GroupBox groupBox3;
        Button Combine;
        Button Preview;
        Button Prepare;
        GroupBox groupBox4;
        Button PasteCell;
        TextBox PasteAdd;
        Label label2;
        Button OrgCell;
        TextBox Slctadd;
        Button Lables;
        Button Details;
        GroupBox groupBox5;
        GroupBox groupBox6;
        ComboBox Encodes;
        Button SaveData;
        GroupBox groupBox7;
        ComboBox ConditValue;
        Button GetLabels;
        GroupBox groupBox8;
        NumericUpDown DownNumber;
        Label label4;
        NumericUpDown UpNumber;
        Label label3;
        ComboBox Condit;
        GroupBox groupBox9;
        TextBox key1;
        SplitContainer splitContainer1;
        TextBox val2;
        TextBox key2;
        TextBox val1;
        ComboBox RequestType;
        Label label5;
        ComboBox TextType;
        Label label6;
        Button OpenWeb;
        GroupBox groupBox10;
        Button MailSetups;
        Button StopSchedule;
        Button StartSchedule;
        Timer DeleteFiles;
        public Timer OntimeWork;
        Label TimeSchedualStatus;
        Button SearchResorc;
        public Button GetData;
        public WebCrwl()
        {
            // The host Excel application is captured before InitializeComponent builds the child
            // controls.
            app = Globals.ThisAddIn.Application;
            pb = new Pblc();
            doc = new HtmlAgilityPack.HtmlDocument();
            InitializeComponent();
        }

        private void WebCrwl_Load(object sender, EventArgs e)
        {
            // Restores the last browsed URL from the app settings.
            Url.Text = ConfigMethod.GetAppsetting("BrowseUrl");
            Encodes.Items.AddRange(new string[] { "UTF-8", "GBK" });
            Encodes.Text = "UTF-8";
            // Match conditions are equals, contains, starts with and ends with; the value options
            // are digits, letters or empty.
            Condit.Items.AddRange(new string[] { "等于", "包含", "开头是", "结尾是" });
            Condit.Text = "等于";
            ConditValue.Items.AddRange(new string[] { "数字", "字母","" });
            ConditValue.Text = "数字";
            RequestType.Items.AddRange(new string[] { "Get", "Post" });
            RequestType.Text = "Get";
            TextType.Items.AddRange(new string[] { "InnerText", "OuterHtml" });
            TextType.Text = "InnerText";
            // Only a positive interval overrides the timer's designer interval; the timer stays
            // disabled after load, so nothing runs on schedule until it is enabled.
            if (interval > 0){          
                OntimeWork.Interval = interval;
            }          
            OntimeWork.Enabled = false;
        }

        private void Details_Click(object sender, EventArgs e)
        {
            BrowseNow();
        }
        /// <summary>
        /// Post请求
        /// </summary>
        private StreamReader PostResponse(string url, string postData, Encoding encode)
        {
            // Maps the Encoding to a charset label by equality: code page 936 gives "GBK", and any
            // encoding other than UTF-8 or 936 is also labelled "UTF-8".
            string enco = "";
            if (encode == Encoding.UTF8)
            {
                enco = "UTF-8";
            }
            else if (encode == Encoding.GetEncoding(936))
            {
                enco = "GBK";
            }
            else
            {
                enco = "UTF-8";
            }
            try
            {
                // The TLS 1.0–1.2 setting is process-wide through ServicePointManager, so it
                // affects every later request in the add-in, not just this one.
                if (url.ToLower().StartsWith("https"))
                {
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;
                }
                // postData is sent unchanged, as JSON content carrying the charset label chosen
                // above.
                HttpContent _poststr = new StringContent(postData);
                _poststr.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                _poststr.Headers.ContentType.CharSet = enco;
                // Timeout is 10 seconds; .Result blocks the calling (UI) thread until the response
                // arrives or the timeout fires.
                HttpClient httpClient = new HttpClient() { Timeout = TimeSpan.FromMilliseconds(10000) };
                System.Net.Http.HttpResponseMessage _res = httpClient.PostAsync(url, _poststr).Result;
                // A non-success status falls through to return null, so callers must check for
                // null; exceptions are shown in a message box and rethrown.
                if (_res.IsSuccessStatusCode)
                {
                    return new StreamReader(_res.Content.ReadAsStreamAsync().Result);
                }
            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message);
                throw;
            }
            return null;

        }
        private string HttpPost(string url, string postStr, Encoding encode)
        {
            string str;
            try
            {
                // The same encoding turns the post string into bytes and decodes the reply, so
                // both sides are assumed to share it.
                WebClient web = new WebClient() { Encoding = encode };
                byte[] bytes = encode.GetBytes(postStr);
                //设置header
                web.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
                web.Headers.Add("ContentLength", bytes.Length.ToString(CultureInfo.InvariantCulture));
                byte[] data = web.UploadData(url, "POST", bytes);
                str = encode.GetString(data);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                throw;
            }
            return str;

        }
        /// <summary>
        /// 获取网页编码
        /// </summary>
        private Encoding GetEncoding()
        {
            Encoding encode = null;
            switch (Encodes.Text.Trim())
            {
                case "UTF-8":
                    encode = Encoding.UTF8;
                    break;
                case "GBK":
                    encode = Encoding.GetEncoding(936);
                    break;
                default:
                    try
                    {
                        encode = Encoding.GetEncoding(Encodes.Text.Trim());
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                        throw;
                    }
                    break;
            }
            return encode;
        }
        /// <summary>
        /// Get请求
        /// </summary>
        private StreamReader GetResponseStream()
        {
            string url = Url.Text.Trim();
            Encoding encode = null;
            HttpWebResponse response = null;
            StreamReader sr = null;
            Dictionary<string, string> dic = KeyValuePairs();
            StringBuilder strb = new StringBuilder();
            if (dic.Count > 0)
            {
                int j = 0;
                foreach (string key in dic.Keys)
                {
                    if (j > 0)
                    {
                        strb.AppendFormat("&{0}={1}", key, dic[key]);
                    }
                    else
                    {
                        strb.AppendFormat("?{0}={1}", key, dic[key]);
                    }
                    j++;
                }
                url += strb.ToString();

            }
            try
            {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                // Timeout is in milliseconds (10 s). GetResponse throws a WebException for error
                // statuses, which is shown and rethrown here.
                req.Timeout = 10000;//毫秒
                response = (HttpWebResponse)req.GetResponse();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                throw;
            }
            try
            {
                // The response is decoded with the encoding picked in the combo box, not any
                // charset the server declares.
                encode = GetEncoding();
                sr = new StreamReader(response.GetResponseStream(), encode);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                throw;
            }
            // The caller owns the returned reader and the response stream under it, and must
            // dispose them.
            return sr;
        }
        /// <summary>
        /// Post请求
        /// </summary>
        private StreamReader PostResponseStream()
        {

            string url = Url.Text.Trim();
            Encoding encode = null;
            HttpWebRequest req = null;
            StreamReader sr = null;

            // Called outside the try so that a bad encoding name is reported once, by GetEncoding
            // itself.
            encode = GetEncoding();
            try
            {
                req = (HttpWebRequest)WebRequest.Create(url);
                req.Method = "POST";
                req.ContentType = "application/x-www-form-urlencoded";
                // ContentLength is the encoded byte count, not the character count; for example,
                // two Chinese characters in GBK are 4 bytes.
                byte[] data = encode.GetBytes(PostStr());
                req.ContentLength = data.Length;
                using (Stream stream = req.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
                sr = new StreamReader(((HttpWebResponse)req.GetResponse()).GetResponseStream(), encode);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                throw;
            }
            return sr;
        }
        /// <summary>
        /// Post提交的字符串
        /// </summary>
        private string PostStr()
        {
            // Same joining as the GET query but with no leading "?", e.g. {a:1, b:2} gives
            // "a=1&b=2", and an empty dictionary gives "".
            Dictionary<string, string> dic = KeyValuePairs();
            StringBuilder strb = new StringBuilder();
            if (dic.Count > 0)
            {
                int j = 0;
                foreach (string key in dic.Keys)
                {
                    if (j > 0)
                    {
                        strb.AppendFormat("&{0}={1}", key, dic[key]);
                    }
                    else
                    {
                        strb.AppendFormat("{0}={1}", key, dic[key]);
                    }
                    j++;
                }
            }

            return strb.ToString();
        }

        /// <summary>
        /// xpath集合
        /// </summary>
        private void Setxpath(HtmlNode node)
        {
            // Depth-first pre-order: a node is added before its children, so ids follow document
            // order. For example, a div followed by its child p get consecutive ids n and n+1.
            foreach (var item in node.ChildNodes)
            {
                // HtmlAgilityPack gives text and comment nodes XPaths such as ".../#text[1]", so
                // they are skipped together with anything under them.
                if (!item.XPath.Contains("#"))
                {
                    // Value is the node's full inner text, including all descendants, passed
                    // through pb.RegularWords2.
                    XpathList.Add(new ObjXpath() { id = Index, Key = item.XPath, Value = pb.RegularWords2(item.InnerText) });
                    Index++;
                    if (item.ChildNodes.Count > 0)
                    {
                        Setxpath(item);
                    }
                }

            }

        }
    }
}
