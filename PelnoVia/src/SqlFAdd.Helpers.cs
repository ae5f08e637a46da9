using System;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Text;
using HtmlAgilityPack;
using HtmlDocument = HtmlAgilityPack.HtmlDocument;

namespace PelnoVia
{
    /// <summary>
    /// Private helpers of SqlFAdd.cs (the SQL Server calls and the web-page functions). The members for the Bridge
    /// are in SqlFAdd.Bridge.cs.
    /// </summary>
    partial class SqlFAdd
    {
        /// <summary>A SqlParameter "@name" with value (null as DBNull).</summary>
        private object Parameter(string name, object value)
        {
            return new SqlParameter(name.StartsWith("@") ? name : "@" + name, value ?? DBNull.Value);
        }

        /// <summary>An empty argument array (no parameter names or values).</summary>
        private object[] Array()
        {
            return new object[0];
        }

        /// <summary>The body of a GET request to url, to be read with charset.</summary>
        private StreamReader GetResponseStream(string url, Encoding charset)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = "GET";
            req.UserAgent = "Mozilla/5.0 (Windows NT 10.0; Win64; x64)";
            req.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            req.Timeout = 30000;
            HttpWebResponse res = (HttpWebResponse)req.GetResponse();
            // Reading to the end and closing the reader also closes the response.
            return new StreamReader(res.GetResponseStream(), charset ?? Encoding.UTF8);
        }

        /// <summary>
        /// The text of the first node at nodepath (an XPath such as "/html/body/div[2]"): its inner text, or with
        /// Inner false its outer HTML. Throws when no node matches (callers such as showNodes skip those).
        /// </summary>
        public string GetNode(HtmlDocument doc, string nodepath, bool Inner = true)
        {
            HtmlNode node = doc.DocumentNode.SelectSingleNode(nodepath);
            if (node == null) throw new ArgumentException("找不到节点：" + nodepath);
            return Inner ? node.InnerText : node.OuterHtml;
        }
    }
}
