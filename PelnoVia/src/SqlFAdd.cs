/*
 * Exposes helpers to Excel and VBA callers through COM: SQL Server metadata queries, conversion
 * between Excel ranges, COM arrays, ADO recordsets, delimited files and DataTables, HTML fetching
 * and XPath flattening, file download with a progress window, and running Excel macros by name.
 * Most parameters arrive as object and are cast inside each method to object[], object[,], Range
 * or DataTable. The HTML methods share the XpathList field: Setxpath appends to it recursively,
 * and showNodes and GetNodes clear it before each walk. ExcMoudle is the one path to
 * Application.Run, and Try and MultiThread call it for each macro array they are given.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.Win32;
using Office = Microsoft.Office;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using HtmlAgilityPack;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DataTable = System.Data.DataTable;
using HtmlDocument = HtmlAgilityPack.HtmlDocument;

namespace PelnoVia
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    partial class SqlFAdd
    {
        #region 内部调试专属
        /// <summary>
        /// 获取字段名（仅限开发者内部使用）已附加前缀名，如有需要去除表名前缀，请用字符串处理相关函数
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public string[] GetAllFields(string TableName)
        {
            List<string> list = new List<string>();
            // Joins each object to its columns by object_id and keeps the names of columns whose
            // object is named @T, leaving out identity and computed columns, which an ordinary
            // INSERT cannot write. The filter is on the bare name, so same-named tables in two
            // schemas yield the columns of both.
            string sql = "select F.[name] from sys.objects T join sys.all_columns F on T.object_id=F.object_id where T.[name]=@T " +
                    "and COLUMNPROPERTY(T.object_id, F.[name], 'IsIdentity')=0 and F.is_computed=0";
            try
            {
                // The table name travels as the parameter @T, so it is never pasted into the SQL
                // text.
                list = SqlFC.QueryList(sql, (SqlParameter)Parameter("T", TableName));
            }
            catch
            {
                // If QueryList throws, the same SQL text runs through SqlFC.QueryDataTable and
                // column 0 of each row is read as a string; an exception from this second attempt
                // goes to the caller.
                list = SqlFC.QueryDataTable(sql, Array(), Array()).Rows.ToQAX().GetCol<string>(0).ToList();
            }
            return list.ToArray();
        }
        /// <summary>
        /// sp_rename with two arguments renames the object named OrgName to NewName; NewName is the
        /// bare new name, and a column is addressed as table.column in OrgName.
        /// </summary>
        public void ReName(string OrgName, string NewName)
        {
            // The rename calls sp_rename directly, and both names are passed to sp_rename as parameters
            // rather than joined into the SQL text.
            SqlFC.MutilSql("exec sys.sp_rename @TableName ,@NewName",
           (SqlParameter)Parameter("TableName", OrgName),
           (SqlParameter)Parameter("NewName", NewName));
        }

        /// <summary>
        /// Returns a table's row count, first from partition metadata and, when that gives zero,
        /// from an exact count over the table.
        /// </summary>
        public int AllRows(string TableName)
        {
            SqlParameter parameterSql = (SqlParameter)Parameter("TableName", TableName);
            // index_id=0 selects heap partitions only, so a table with a clustered index (index_id
            // 1) matches nothing and SUM yields NULL. For a heap split over partitions, SUM adds
            // them up, e.g. 400 and 600 rows give 1000.
            string sql = $"select SUM(rows) from sys.partitions where index_id=0 and object_id=object_id(@TableName)";
            int res = convert.toint(SqlFC.QueryScalar(sql, parameterSql));
            // A zero here covers an empty heap as well as a table with no heap row in
            // sys.partitions; either way the exact count below settles it, and for an empty table
            // it is also 0.
            if (res == 0)
            {
                // A table name cannot be a parameter in FROM, so it is bracket-quoted with each ]
                // doubled: a]b becomes [a]]b].
                string safeName = (TableName ?? "").Replace("]", "]]");
                sql = $"select count(1) from [{safeName}]";
                res = convert.toint(SqlFC.QueryScalar(sql, parameterSql));
            }
            return res;
        }

        /// <summary>
        /// 典型的典型Excel全局替换函数，请自己开发个性化函数来取代
        /// </summary>
        /// <param name="arr"></param>
        /// <param name="range"></param>
        /// <param name="Virtical"></param>
        public void ArrayToExcel(object arr, object range, bool Virtical = true)
        {
            // The range must be an Excel Range COM object; its Parent worksheet is the sheet the
            // data is written to.
            Microsoft.Office.Interop.Excel.Range range2 = (Microsoft.Office.Interop.Excel.Range)range;
            object[,] arry = null;
            object[] arry2 = null;
            try
            {
                // A two-dimensional array is tried first; if that cast fails the argument is taken
                // as a one-dimensional array, and any other type makes the second cast throw out
                // of the method.
                arry = (object[,])arr;// 明确2维数组传入
            }
            catch (Exception)
            {
                arry2 = (object[])arr;//1维横向数组   传入
            }
            Worksheet sheet = range2.Parent;
            // Exactly one of arry and arry2 is set at this point; the 2D array goes to
            // DataTableQuery.ArrayToExcel and the 1D array to ArrayToExcel2, both with the
            // Virtical flag.
            if (arry != null) DataTableQuery.ArrayToExcel(arry, sheet, range2, Virtical);
            else DataTableQuery.ArrayToExcel2(arry2, sheet, range2, Virtical);
        }

        /// <summary>
        /// Builds a DataTable whose column names come from fieldsName and whose column types come
        /// from the dataType entry at the same index.
        /// </summary>
        public System.Data.DataTable ArrayToQax(object arr, object fieldsName, object dataType)//转储
        {
            object[,] arry = null;
            object[] arry2 = null;
            try
            {
                arry = (object[,])arr;
            }
            catch (Exception)
            {
                arry2 = (object[])arr;
            }

            // dataType must have at least as many entries as fieldsName, since type[i] is read for
            // every field.
            object[] fields = (object[])fieldsName;
            object[] type = (object[])dataType;
            DataTable dataTable1 = new DataTable();
            for (int i = 0; i < fields.Length; i++)
            {
                // Each type entry is a name inside the System namespace: "Int32" becomes
                // System.Int32, "String" becomes System.String, "Double" becomes System.Double.
                dataTable1.Columns.Add(new DataColumn(fields[i].ToString(), System.Type.GetType("System." + type[i].ToString())));
            }
            if (arry != null)
            {
                // The 2D array is read as [column, row]: dimension 0 indexes columns and dimension
                // 1 rows. The loops start at 0, so the array must be zero-based; a 3 by 5 array
                // (bounds 2 and 4) gives 5 rows of 3 cells.
                int rowcnt = arry.GetUpperBound(1);
                int colcnt = arry.GetUpperBound(0);
                for (var i = 0; i <= rowcnt; i++)
                {
                    DataRow dataRow = dataTable1.NewRow();
                    for (int j = 0; j <= colcnt; j++)
                    {
                        // dataRow[j] needs the table to have at least colcnt+1 columns, so
                        // fieldsName must name every column of the array.
                        dataRow[j] = arry[j, i];
                    }
                    dataTable1.Rows.Add(dataRow);
                }
            }
            else
            {
                // A 1D array becomes a single column: each element is one row written to column 0,
                // e.g. {"a","b","c"} gives three rows with one cell each.
                int colcnt = arry2.GetUpperBound(0);

                for (int j = 0; j <= colcnt; j++)
                {
                    DataRow dataRow = dataTable1.NewRow();
                    dataRow[0] = arry2[j];
                    dataTable1.Rows.Add(dataRow);
                }
            }
            return dataTable1;
        }

        /// <summary>
        /// Pastes an ADO recordset onto the sheet starting at the top-left cell of range,
        /// optionally under a header row of field names, and closes the recordset afterwards.
        /// </summary>
        public void RecordsetToExcel(object record, object range, bool pasteflds = false)
        {
            // Both are held as dynamic so the COM members Offset, Fields and CopyFromRecordset
            // bind at run time.
            dynamic dataRange = (Microsoft.Office.Interop.Excel.Range)range;
            dynamic rst = (ADODB.Recordset)record;
            bool isPaseFlds = pasteflds;
            if (isPaseFlds)
            {
                dynamic fld;
                var n = 0;
                // Field names go across the first row, one per column: with three fields and range
                // A1 they land in A1, B1 and C1.
                while (n < rst.Fields.Count)
                {
                    fld = rst.Fields[n];
                    Microsoft.Office.Interop.Excel.Range cell = dataRange.Offset[0, n];
                    cell.Value2 = fld.Name;
                    n = n + 1;
                }
                // The target then moves one row down so the data starts under the header, at A2 in
                // that example.
                dataRange = dataRange.Offset[1, 0];
            }
            // CopyFromRecordset writes from the recordset's current position to its end; the two
            // Type.Missing arguments leave the row and column limits unset.
            dataRange.CopyFromRecordset(rst, Type.Missing, Type.Missing);
            // State 1 is the ADO open state, so an open recordset is closed here and the caller
            // cannot keep reading it after this call.
            if (rst.State == 1) rst.Close();
        }

        #region 网页抓取及其处理需要的各种函数（支持软件内置VBA和外置.Net相关功能调用）

        /// <summary>
        /// Fetches a URL and returns the whole body as one string.
        /// </summary>
        public string GetWeb(string url, string encode = "utf8")//借用原来的准备两个接口
        {
            Encoding charset = null;
            // "utf8" in any letter case gives UTF-8; every other value, "UTF-8" included, gives
            // code page 936.
            if (encode.ToLower().Equals("utf8")) charset = Encoding.UTF8;
            else charset = Encoding.GetEncoding(936);
            StreamReader htmlData = GetResponseStream(url, charset);
            return htmlData.ReadToEnd();
        }
        /// <summary>
        /// Fetches a page, flattens its element nodes into XPath and text pairs, writes them to a
        /// new worksheet, and with showOuter adds the GetNode result for each listed XPath in
        /// column C.
        /// </summary>
        public void showNodes(string url, string encode = "utf8", bool showOuter = false)
        {
            Encoding charset = null;
            if (encode.ToLower().Equals("utf8")) charset = Encoding.UTF8;
            else charset = Encoding.GetEncoding(936);
            StreamReader htmlData = GetResponseStream(url, charset);
            HtmlDocument htmlDoc = new HtmlDocument();//添加引用HtmlAgilityPack，采用它更方便写下面的遍历函数
            htmlDoc.Load(htmlData);
            // Setxpath appends to the field XpathList, so it is cleared first to drop entries
            // gathered from an earlier document.
            XpathList.Clear();
            // Only the children of the document node are handed to Setxpath, which records their
            // descendants, so the top-level nodes themselves, such as the html element, do not
            // appear in the list.
            foreach (HtmlNode node in htmlDoc.DocumentNode.ChildNodes)//全转化为xpath表达式
            {
                Setxpath(node);
            }
            var app = Globals.ThisAddIn.Application;
            var wb = app.ActiveWorkbook;
            // Worksheets.Add inserts a new sheet and makes it active, so the writes to
            // app.ActiveSheet below land on sht.
            var sht = wb.Worksheets.Add() as Worksheet;
            var n = XpathList.Count;
            if (n > 0)//只显示有值的节点
            {
                List<string> key = new List<string>();//希望列
                List<string> value = new List<string>();//对应值
                foreach (var i in XpathList)
                {
                    // Pairs with empty text are dropped from both lists together, which keeps row
                    // i of column A matched with row i of column B.
                    if (i.Value.Length > 0)
                    {
                        key.Add(i.Key);
                        value.Add(i.Value);
                    }
                }
                n = key.Count;
                // Texts go down column A and their XPaths down column B, both starting at row 1.
                DataTableQuery.ArrayToExcel2(value.ToArray(), app.ActiveSheet, app.ActiveSheet.Range["A1"], true);
                DataTableQuery.ArrayToExcel2(key.ToArray(), app.ActiveSheet, app.ActiveSheet.Range["B1"], true);
            }
            if (showOuter)//如果显示所有节点
            {
                // r is the last filled row of column A, found with End(xlUp) from the sheet's
                // bottom cell; on an empty sheet this gives row 1.
                int r = sht.Cells[sht.Rows.Count, 1].End[XlDirection.xlUp].Row;
                for (int i = 1; i <= r; i++)//防止对表格中空白单元格调用HTML对象出错
                {
                    try
                    {
                        // Column B holds the XPath for the row and GetNode with Inner false fills
                        // column C; a row that throws is passed over and the loop goes on.
                        sht.Range["C" + i].Value = GetNode(htmlDoc, sht.Range["B" + i].Text, false);//只显示里面的文本即可
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        /// <summary>
        /// Walks the descendants of node depth-first, parent before children, adding for each child
        /// element its XPath and the text that pb.RegularWords2 returns for its InnerText. For html
        /// &gt; body &gt; p, called on html, body is added before p.
        /// </summary>
        private void Setxpath(HtmlNode node)//补上xpath=//
        {
            foreach (var n in node.ChildNodes)
            {
                // HtmlAgilityPack gives text and comment nodes XPaths containing #text or
                // #comment; such nodes are neither listed nor walked.
                if (!n.XPath.Contains("#"))//不纳入“#text”这样的非xpath格式描述字段
                {
                    XpathList.Add(new ObjXpath() { Key = n.XPath, Value = pb.RegularWords2(n.InnerText) });
                    var c = n.ChildNodes.Count;
                    // Recursion goes as deep as the markup is nested.
                    if (c > 0) Setxpath(n);
                }
            }
        }
        /// <summary>
        /// Returns the parsed HtmlDocument typed as object; GetNodes and IsNodeIn cast it back, so
        /// one download can serve many lookups.
        /// </summary>
        public object GetDoc(string url, string encode = "utf8")
        {
            Encoding charset = null;
            if (encode.ToLower().Equals("utf8")) charset = Encoding.UTF8;
            else charset = Encoding.GetEncoding(936);
            StreamReader htmlData = GetResponseStream(url, charset);
            HtmlDocument htmlDoc = new HtmlDocument();//添加引用HtmlAgilityPack，采用它更方便写下面的遍历函数
            htmlDoc.Load(htmlData);
            return htmlDoc;
        }

        /// <summary>
        /// Each call downloads and parses the page again before passing it to the HtmlDocument
        /// overload of GetNode; for several XPaths on one page, calling GetDoc once and reusing the
        /// document avoids repeat downloads.
        /// </summary>
        public string GetNode(string url, string nodepath, bool Inner = true, string encode = "utf8")//借用原来的准备两个接口
        {
            var html = (HtmlDocument)GetDoc(url, encode);
            string node = GetNode(html, nodepath, Inner);
            return node;
        }

        /// <summary>
        /// The dictionary is keyed by XPath, so a repeated XPath keeps the last value. Entries come
        /// from the shared XpathList, which is cleared first so only this document is used.
        /// </summary>
        public Scripting.Dictionary GetNodes(object doc, bool Inner=true)
        {
            // doc must be an HtmlDocument, such as the one GetDoc returns; any other object makes
            // this cast throw.
            var htmlDoc = (HtmlDocument)doc;
            XpathList.Clear();
            foreach (HtmlNode node in htmlDoc.DocumentNode.ChildNodes)//全转化为xpath表达式
            {
                Setxpath(node);
            }
            // Scripting.Dictionary is the COM dictionary type, so VBA callers can read the result
            // with its usual Item and Keys members.
            Scripting.Dictionary dic = new Scripting.Dictionary();
            var nodecnt = XpathList.Count;
            if (nodecnt > 0)
            {
                for (int i = 0; i < nodecnt; i++)
                {
                    var xpath = XpathList[i];
                    // Empty texts are left out, so nodecnt ends as the number of distinct XPaths
                    // with non-empty text: 10 list entries with 2 empty texts and 1 repeated key
                    // give 7.
                    if (xpath.Value.Length > 0) dic.set_Item(xpath.Key, xpath.Value);//默认前n个为普通节点（值非空有意义）
                }
                nodecnt = dic.Count;
            }
            // With Inner false every kept key is looked up again with GetNode(htmlDoc, key, false)
            // and its value replaced; with Inner true the texts stored by Setxpath are returned
            // unchanged.
            if (!Inner && nodecnt > 0)//如果希望挂上属性节点（如用于简化图片地址）也有望返回最全的HTML
            {
                List<string> list = new List<string>();
                foreach (string node in dic.Keys())
                {
                    list.Add(node);
                }
                // The keys are copied into a fixed array first, so the loop works from a stable
                // list while set_Item rewrites values; only existing keys are rewritten, so the
                // count does not change.
                var nodelist = list.ToArray();//缓冲一下产生一个数组
                for (int i = 0; i < nodelist.Length; i++)
                {
                    dic.set_Item(nodelist[i], GetNode(htmlDoc, nodelist[i], Inner));//挂载属性类节点（都是不出现在前面dic里）
                }
                dic.Keys();
            }
            return dic;
        }

        public bool IsNodeIn(object doc, string nodepath)
        {
            var htmlDoc = (HtmlDocument)doc;
            try
            {
                // SelectSingleNode returns null when nothing matches, so reading InnerText throws
                // and the catch answers false; a malformed XPath also throws and likewise gives
                // false.
                var text = htmlDoc.DocumentNode.SelectSingleNode(nodepath).InnerText;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion
        #endregion
        #region 文件操作
        /// <summary>
        /// Reads a delimited text file into a DataTable through one of four ReadData methods,
        /// picked by whether cols is given and whether rows is -1.
        /// </summary>
        public DataTable FileToQAX(string filepath, string ColDelimiter = ",", string encode = "utf8", int rows = -1, object cols = null, object types = null)//增加无字段标记的csv文件能生成qax的功能
        {
            // rows is -1 for no limit or a non-negative limit; any smaller value returns null
            // before the file is touched.
            if (rows < -1) return null;//不允许输入-1以外的负数
            Encoding charset = null;
            // "utf8" in any letter case gives UTF-8; anything else, "UTF-8" and "GBK" included,
            // gives Encoding.Default.
            if (encode.ToLower().Equals("utf8")) charset = Encoding.UTF8;
            else charset = Encoding.Default;
            var col = cols;//辅助作用
            var Type = types;//同上
            string[] cols1 = null;
            if (col != null)//默认筛选字段为空
            {
                // cols and types arrive as COM object arrays and are turned into string arrays
                // element by element with ToString, so a null element throws.
                var col2 = (object[])col;
                cols1 = new string[col2.Length];
                for (int i = 0; i < col2.Length; i++)
                {
                    cols1[i] = col2[i].ToString();
                }
            }
            string[] type1 = null;
            if (Type != null)//默认筛选字段为空
            {
                var type2 = (object[])Type;
                type1 = new string[type2.Length];
                for (int i = 0; i < type2.Length; i++)
                {
                    type1[i] = type2[i].ToString();
                }
            }
            // The delimiter is stored in the shared PblcVar.delimiter as a char array, one char
            // per character of ColDelimiter ("," gives one comma), before any reader method is
            // called.
            PblcVar.delimiter = ColDelimiter.ToCharArray();
            ReadData rd = new ReadData();
            // cols null with rows 100 picks CSVTODatatable3 with that limit; cols {"Id","Name"}
            // with rows -1 picks CSVTODatatable. type1 goes to all four and is null when types is
            // not given.
            if (col == null && rows == -1) return rd.CSVTODatatable2(filepath, charset, type1);
            else if (col == null && rows != -1) return rd.CSVTODatatable3(filepath, rows, charset, type1);
            else if (col != null && rows == -1) return rd.CSVTODatatable(filepath, cols1, charset, type1);
            else if (col != null && rows != -1) return rd.CSVTODatatable4(filepath, cols1, rows, charset, type1);
            else return null;
        }
        #endregion
        #region 数据转换
        /// <summary>
        /// Copies the values of an Excel range into a new DataTable, taking column names either
        /// from its first row or as col1, col2 and so on.
        /// </summary>
        public object RngToQAX(object range, bool FirstRowIsField = false, object dataType = null)
        {
            var rng = (Microsoft.Office.Interop.Excel.Range)range;
            // Range.Value on a block of cells gives a 1-based 2D array indexed [row, column], so
            // the upper bounds equal the row and column counts: A1:C4 gives 4 and 3.
            object[,] arr = rng.Value;
            DataTable dt = new DataTable();
            var rowcnt = arr.GetUpperBound(0);
            var colcnt = arr.GetUpperBound(1);
            object[] type = null;
            // When dataType is given it needs one type name per column, resolved as System.<name>
            // in the same way as in ArrayToQax.
            if(dataType!=null)
            type = (object[])dataType;

            if (FirstRowIsField)
            {
                for (int i = 1; i <= colcnt; i++)
                {
                    if(type==null)
                    dt.Columns.Add(new DataColumn(arr[1, i].ToString().Trim(), typeof(object)));
                    else dt.Columns.Add(new DataColumn(arr[1, i].ToString().Trim(), System.Type.GetType("System." + type[i-1].ToString())));

                }
                // Data starts at row 2 because row 1 holds the names, and cell [j, i] goes to
                // DataRow column i-1 to move from 1-based to 0-based; A1:C4 gives 3 data rows.
                for (int j = 2; j <= rowcnt; j++)
                {
                    DataRow dr = dt.NewRow();
                    for (int i = 1; i <= colcnt; i++)
                    {
                        dr[i - 1] = arr[j, i];
                    }
                    dt.Rows.Add(dr);
                }
            }
            else
            {
                for (int i = 1; i <= colcnt; i++)
                {
                    if (type == null)
                        dt.Columns.Add(new DataColumn("col" + i, typeof(object)));
                    else dt.Columns.Add(new DataColumn("col" + i, System.Type.GetType("System." + type[i - 1].ToString())));
                }
                for (int j = 1; j <= rowcnt; j++)
                {
                    DataRow dr = dt.NewRow();
                    for (int i = 1; i <= colcnt; i++)
                    {
                        dr[i - 1] = arr[j, i];
                    }
                    dt.Rows.Add(dr);
                }
            }
            return dt;
        }
        /// <summary>
        /// Writes a DataTable to a file as delimited text, building the text with
        /// DataTrans.DataTableToCsv and saving it with DataTrans.StringBilderToFile.
        /// </summary>
        public void QAXToFile(object qax, string filePath, string coldelimiter = ",", string encode = "utf8")
        {
            StringBuilder builder = DataTrans.DataTableToCsv((DataTable)qax, coldelimiter);
            Encoding charset = null;
            // Dashes are removed and case is ignored before the check, so "UTF-8", "utf-8" and
            // "utf8" all give UTF-8 and every other value gives Encoding.Default; FileToQAX does
            // not strip dashes.
            if (encode.ToLower().Replace("-", "").Equals("utf8")) charset = Encoding.UTF8;
            else charset = Encoding.Default;
            DataTrans.StringBilderToFile(builder, filePath, charset);
        }

        #endregion
        #region PowerSheel增强类

        /// <summary>
        /// Streams a URL to a local file while a VersionUpdate window shows a progress bar and a
        /// percentage label.
        /// </summary>
        public void Download(string URL, string FullName)//原网址func GetHTTPURL2(str$,str$)重构
        {
            // Show opens the window modeless, so the download loop keeps running on the calling
            // thread, and the DoEvents calls let the window repaint between chunks.
            VersionUpdate verup = new VersionUpdate();
            verup.Show();
            var progress = verup.downloadprogress;
            var label = verup.downloadlabel;
            verup.Text = FullName + " 下载中 ...";
            float x1 = 0f;
            try
            {
                HttpWebRequest wr = (HttpWebRequest)WebRequest.Create(URL);
                HttpWebResponse hr = (HttpWebResponse)wr.GetResponse();
                long max = hr.ContentLength;
                // ContentLength is -1 when the server sends no length, and then the progress bar
                // is left unset. The cast to int also limits sizes to about 2 GB.
                if (progress != null && max >= 0) progress.Maximum = (int)max;
                Stream stream = hr.GetResponseStream();
                // FileMode.Create overwrites any file already at FullName.
                Stream writeStream = new FileStream(FullName, FileMode.Create);
                long index = 0L;
                // Reads take up to 1,024,000 bytes at a time; a read may return fewer, and 0 marks
                // the end of the response.
                byte[] buff = new byte[1024000];
                int c = stream.Read(buff, 0, buff.Length);
                while (c > 0)
                {
                    // index is the running byte total and drives both the bar value and the
                    // percentage text.
                    index = c + index;
                    System.Windows.Forms.Application.DoEvents();
                    writeStream.Write(buff, 0, c);
                    if (progress != null && max >= 0) progress.Value = (int)index;
                    c = stream.Read(buff, 0, buff.Length);
                    // The fraction is rounded to 4 decimals and scaled to percent: 512,000 of
                    // 2,048,000 bytes gives 0.25 and so a label of 25%.
                    x1 = (float)Math.Round((float)(index / (float)max), 4) * 100.0f;
                    label.Text = "下载进度" + x1.ToString() + "%";
                    System.Windows.Forms.Application.DoEvents();
                }
                writeStream.Close();
                stream.Close();
            }
            catch (Exception ex)
            {
                // After the user closes the message, throw passes the original exception on to the
                // caller.
                MessageBox.Show("文件下载失败！\n" + ex.Message, "下载失败", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, 0);
                throw;
            }
            // The window is closed once the download has finished.
            verup.Close();
        }

        //因C#跟VBA的参数体系不尽相同：1:强制printReturn=true;2:Optional不能直接跳参数；3:实参有output和ref关键字的参数使用时必须加ref等
        #region Try Catch封装优化（须注意无参方式的Excel内部函数不能用此方式进行调用，必须要保留空对象格式）

        public void ExcMoudle(object Moudle)//终检与模型判断函数
        {
            // Runs one Excel macro through Application.Run. Element 0 of the array is the macro
            // name and the rest are its arguments; Run takes the name plus 30 optional arguments,
            // so each case passes the supplied ones in order and fills the rest with Type.Missing.
            try
            {
                var x = Globals.ThisAddIn.Application;
                object[] obj2 = (object[])Moudle;
                // The array length picks the case: {"Macro1", 5, "a"} has length 3, so Run gets
                // "Macro1", 5, "a" and then 28 Type.Missing values.
                switch (obj2.Length)//object[] 强制类型转换无效，只能用for循环或switch语句强行类转
                {
                    // Length 1 calls the macro with no arguments, all 30 slots Type.Missing.
                    case 1:
                        x.Run(obj2[0].ToString(),
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing);
                        break;

                    // Length 2 puts the single argument in the first slot and leaves 29 slots
                    // Type.Missing.
                    case 2:
                        x.Run(obj2[0].ToString(),
                            obj2[1],
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing);
                        break;

                    case 3:
                        x.Run(obj2[0].ToString(),
                            obj2[1],
                            obj2[2],
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing);
                        break;

                    case 4:
                        x.Run(obj2[0].ToString(),
                            obj2[1],
                            obj2[2],
                            obj2[3],
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing);
                        break;

                    case 5:
                        x.Run(obj2[0].ToString(),
                            obj2[1],
                            obj2[2],
                            obj2[3],
                            obj2[4],
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing);
                        break;

                    case 6:
                        x.Run(obj2[0].ToString(),
                            obj2[1],
                            obj2[2],
                            obj2[3],
                            obj2[4],
                            obj2[5],
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing);
                        break;

                    case 7:
                        x.Run(obj2[0].ToString(),
                            obj2[1],
                            obj2[2],
                            obj2[3],
                            obj2[4],
                            obj2[5],
                            obj2[6],
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing);
                        break;

                    case 8:
                        x.Run(obj2[0].ToString(),
                            obj2[1],
                            obj2[2],
                            obj2[3],
                            obj2[4],
                            obj2[5],
                            obj2[6],
                            obj2[7],
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing);
                        break;

                    case 9:
                        x.Run(obj2[0].ToString(),
                            obj2[1],
                            obj2[2],
                            obj2[3],
                            obj2[4],
                            obj2[5],
                            obj2[6],
                            obj2[7],
                            obj2[8],
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing);
                        break;

                    case 10:
                        x.Run(obj2[0].ToString(),
                            obj2[1],
                            obj2[2],
                            obj2[3],
                            obj2[4],
                            obj2[5],
                            obj2[6],
                            obj2[7],
                            obj2[8],
                            obj2[9],
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing);
                        break;

                    case 11:
                        x.Run(obj2[0].ToString(),
                            obj2[1],
                            obj2[2],
                            obj2[3],
                            obj2[4],
                            obj2[5],
                            obj2[6],
                            obj2[7],
                            obj2[8],
                            obj2[9],
                            obj2[10],
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing);
                        break;

                    case 12:
                        x.Run(obj2[0].ToString(),
                            obj2[1],
                            obj2[2],
                            obj2[3],
                            obj2[4],
                            obj2[5],
                            obj2[6],
                            obj2[7],
                            obj2[8],
                            obj2[9],
                            obj2[10],
                            obj2[11],
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing);
                        break;

                    case 13:
                        x.Run(obj2[0].ToString(),
                            obj2[1],
                            obj2[2],
                            obj2[3],
                            obj2[4],
                            obj2[5],
                            obj2[6],
                            obj2[7],
                            obj2[8],
                            obj2[9],
                            obj2[10],
                            obj2[11],
                            obj2[12],
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing);
                        break;

                    case 14:
                        x.Run(obj2[0].ToString(),
                            obj2[1],
                            obj2[2],
                            obj2[3],
                            obj2[4],
                            obj2[5],
                            obj2[6],
                            obj2[7],
                            obj2[8],
                            obj2[9],
                            obj2[10],
                            obj2[11],
                            obj2[12],
                            obj2[13],
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing);
                        break;

                    case 15:
                        x.Run(obj2[0].ToString(),
                            obj2[1],
                            obj2[2],
                            obj2[3],
                            obj2[4],
                            obj2[5],
                            obj2[6],
                            obj2[7],
                            obj2[8],
                            obj2[9],
                            obj2[10],
                            obj2[11],
                            obj2[12],
                            obj2[13],
                            obj2[14],
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing);
                        break;

                    case 16:
                        x.Run(obj2[0].ToString(),
                            obj2[1],
                            obj2[2],
                            obj2[3],
                            obj2[4],
                            obj2[5],
                            obj2[6],
                            obj2[7],
                            obj2[8],
                            obj2[9],
                            obj2[10],
                            obj2[11],
                            obj2[12],
                            obj2[13],
                            obj2[14],
                            obj2[15],
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing);
                        break;

                    case 17:
                        x.Run(obj2[0].ToString(),
                            obj2[1],
                            obj2[2],
                            obj2[3],
                            obj2[4],
                            obj2[5],
                            obj2[6],
                            obj2[7],
                            obj2[8],
                            obj2[9],
                            obj2[10],
                            obj2[11],
                            obj2[12],
                            obj2[13],
                            obj2[14],
                            obj2[15],
                            obj2[16],
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing);
                        break;

                    case 18:
                        x.Run(obj2[0].ToString(),
                            obj2[1],
                            obj2[2],
                            obj2[3],
                            obj2[4],
                            obj2[5],
                            obj2[6],
                            obj2[7],
                            obj2[8],
                            obj2[9],
                            obj2[10],
                            obj2[11],
                            obj2[12],
                            obj2[13],
                            obj2[14],
                            obj2[15],
                            obj2[16],
                            obj2[17],
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing);
                        break;

                    case 19:
                        x.Run(obj2[0].ToString(),
                            obj2[1],
                            obj2[2],
                            obj2[3],
                            obj2[4],
                            obj2[5],
                            obj2[6],
                            obj2[7],
                            obj2[8],
                            obj2[9],
                            obj2[10],
                            obj2[11],
                            obj2[12],
                            obj2[13],
                            obj2[14],
                            obj2[15],
                            obj2[16],
                            obj2[17],
                            obj2[18],
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing);
                        break;

                    case 20:
                        x.Run(obj2[0].ToString(),
                            obj2[1],
                            obj2[2],
                            obj2[3],
                            obj2[4],
                            obj2[5],
                            obj2[6],
                            obj2[7],
                            obj2[8],
                            obj2[9],
                            obj2[10],
                            obj2[11],
                            obj2[12],
                            obj2[13],
                            obj2[14],
                            obj2[15],
                            obj2[16],
                            obj2[17],
                            obj2[18],
                            obj2[19],
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing);
                        break;

                    case 21:
                        x.Run(obj2[0].ToString(),
                            obj2[1],
                            obj2[2],
                            obj2[3],
                            obj2[4],
                            obj2[5],
                            obj2[6],
                            obj2[7],
                            obj2[8],
                            obj2[9],
                            obj2[10],
                            obj2[11],
                            obj2[12],
                            obj2[13],
                            obj2[14],
                            obj2[15],
                            obj2[16],
                            obj2[17],
                            obj2[18],
                            obj2[19],
                            obj2[20],
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing);
                        break;

                    case 22:
                        x.Run(obj2[0].ToString(),
                            obj2[1],
                            obj2[2],
                            obj2[3],
                            obj2[4],
                            obj2[5],
                            obj2[6],
                            obj2[7],
                            obj2[8],
                            obj2[9],
                            obj2[10],
                            obj2[11],
                            obj2[12],
                            obj2[13],
                            obj2[14],
                            obj2[15],
                            obj2[16],
                            obj2[17],
                            obj2[18],
                            obj2[19],
                            obj2[20],
                            obj2[21],
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing);
                        break;

                    case 23:
                        x.Run(obj2[0].ToString(),
                            obj2[1],
                            obj2[2],
                            obj2[3],
                            obj2[4],
                            obj2[5],
                            obj2[6],
                            obj2[7],
                            obj2[8],
                            obj2[9],
                            obj2[10],
                            obj2[11],
                            obj2[12],
                            obj2[13],
                            obj2[14],
                            obj2[15],
                            obj2[16],
                            obj2[17],
                            obj2[18],
                            obj2[19],
                            obj2[20],
                            obj2[21],
                            obj2[22],
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing);
                        break;

                    case 24:
                        x.Run(obj2[0].ToString(),
                            obj2[1],
                            obj2[2],
                            obj2[3],
                            obj2[4],
                            obj2[5],
                            obj2[6],
                            obj2[7],
                            obj2[8],
                            obj2[9],
                            obj2[10],
                            obj2[11],
                            obj2[12],
                            obj2[13],
                            obj2[14],
                            obj2[15],
                            obj2[16],
                            obj2[17],
                            obj2[18],
                            obj2[19],
                            obj2[20],
                            obj2[21],
                            obj2[22],
                            obj2[23],
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing);
                        break;

                    case 25:
                        x.Run(obj2[0].ToString(),
                            obj2[1],
                            obj2[2],
                            obj2[3],
                            obj2[4],
                            obj2[5],
                            obj2[6],
                            obj2[7],
                            obj2[8],
                            obj2[9],
                            obj2[10],
                            obj2[11],
                            obj2[12],
                            obj2[13],
                            obj2[14],
                            obj2[15],
                            obj2[16],
                            obj2[17],
                            obj2[18],
                            obj2[19],
                            obj2[20],
                            obj2[21],
                            obj2[22],
                            obj2[23],
                            obj2[24],
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing);
                        break;

                    case 26:
                        x.Run(obj2[0].ToString(),
                            obj2[1],
                            obj2[2],
                            obj2[3],
                            obj2[4],
                            obj2[5],
                            obj2[6],
                            obj2[7],
                            obj2[8],
                            obj2[9],
                            obj2[10],
                            obj2[11],
                            obj2[12],
                            obj2[13],
                            obj2[14],
                            obj2[15],
                            obj2[16],
                            obj2[17],
                            obj2[18],
                            obj2[19],
                            obj2[20],
                            obj2[21],
                            obj2[22],
                            obj2[23],
                            obj2[24],
                            obj2[25],
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing);
                        break;

                    case 27:
                        x.Run(obj2[0].ToString(),
                            obj2[1],
                            obj2[2],
                            obj2[3],
                            obj2[4],
                            obj2[5],
                            obj2[6],
                            obj2[7],
                            obj2[8],
                            obj2[9],
                            obj2[10],
                            obj2[11],
                            obj2[12],
                            obj2[13],
                            obj2[14],
                            obj2[15],
                            obj2[16],
                            obj2[17],
                            obj2[18],
                            obj2[19],
                            obj2[20],
                            obj2[21],
                            obj2[22],
                            obj2[23],
                            obj2[24],
                            obj2[25],
                            obj2[26],
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing);
                        break;

                    case 28:
                        x.Run(obj2[0].ToString(),
                            obj2[1],
                            obj2[2],
                            obj2[3],
                            obj2[4],
                            obj2[5],
                            obj2[6],
                            obj2[7],
                            obj2[8],
                            obj2[9],
                            obj2[10],
                            obj2[11],
                            obj2[12],
                            obj2[13],
                            obj2[14],
                            obj2[15],
                            obj2[16],
                            obj2[17],
                            obj2[18],
                            obj2[19],
                            obj2[20],
                            obj2[21],
                            obj2[22],
                            obj2[23],
                            obj2[24],
                            obj2[25],
                            obj2[26],
                            obj2[27],
                            System.Type.Missing,
                            System.Type.Missing,
                            System.Type.Missing);
                        break;

                    case 29:
                        x.Run(obj2[0].ToString(),
                            obj2[1],
                            obj2[2],
                            obj2[3],
                            obj2[4],
                            obj2[5],
                            obj2[6],
                            obj2[7],
                            obj2[8],
                            obj2[9],
                            obj2[10],
                            obj2[11],
                            obj2[12],
                            obj2[13],
                            obj2[14],
                            obj2[15],
                            obj2[16],
                            obj2[17],
                            obj2[18],
                            obj2[19],
                            obj2[20],
                            obj2[21],
                            obj2[22],
                            obj2[23],
                            obj2[24],
                            obj2[25],
                            obj2[26],
                            obj2[27],
                            obj2[28],
                            System.Type.Missing,
                            System.Type.Missing);
                        break;

                    case 30:
                        x.Run(obj2[0].ToString(),
                            obj2[1],
                            obj2[2],
                            obj2[3],
                            obj2[4],
                            obj2[5],
                            obj2[6],
                            obj2[7],
                            obj2[8],
                            obj2[9],
                            obj2[10],
                            obj2[11],
                            obj2[12],
                            obj2[13],
                            obj2[14],
                            obj2[15],
                            obj2[16],
                            obj2[17],
                            obj2[18],
                            obj2[19],
                            obj2[20],
                            obj2[21],
                            obj2[22],
                            obj2[23],
                            obj2[24],
                            obj2[25],
                            obj2[26],
                            obj2[27],
                            obj2[28],
                            obj2[29],
                            System.Type.Missing);
                        break;

                    case 31:
                        // Length 31 passes the name and all 30 arguments, the most Run accepts, so
                        // no slot is left as Type.Missing.
                        x.Run(obj2[0].ToString(), obj2[1], obj2[2], obj2[3], obj2[4], obj2[5], obj2[6], obj2[7], obj2[8], obj2[9], obj2[10], obj2[11], obj2[12], obj2[13], obj2[14], obj2[15], obj2[16], obj2[17], obj2[18], obj2[19], obj2[20], obj2[21], obj2[22], obj2[23], obj2[24], obj2[25], obj2[26], obj2[27], obj2[28], obj2[29], obj2[30]);
                        break;

                    // Length 0 or more than 31 matches no case, so nothing runs and no error is
                    // raised.
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception, from the cast, an unknown macro or the macro itself, is shown in
                // a message box and not rethrown, so callers such as Try and MultiThread see the
                // call return normally.
                MessageBox.Show(ex.Message, "Err", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, 0);
            }
        }

        /// <summary>
        /// Runs up to three macro arrays in try, catch and finally roles, each through ExcMoudle.
        /// </summary>
        public void Try(object tryMoudle, object catchMoudel = null, object finnallyMoudle = null)//Err信息中心终检，跟VBA不同，C#必须强类型初始化，否则Excel和PowerSheel不能调用
        {
            // PblcVar.Err is reset so that a value left from an earlier call cannot trigger the
            // catch macro.
            PblcVar.Err = null;
            var ex = Globals.ThisAddIn.Application;
            try
            {
                ExcMoudle(tryMoudle);//终检
                // ExcMoudle catches its own exceptions and does not assign PblcVar.Err, so the
                // catch macro runs only when PblcVar.Err has been set by other means while the try
                // macro ran.
                if (catchMoudel != null && PblcVar.Err != null)//如果有错误且有New catch模型：模型判断
                {
                    ExcMoudle(catchMoudel);
                }
            }
            finally
            {
                // The finally macro runs after the try and catch steps whatever their outcome; a
                // null argument skips it.
                if (finnallyMoudle != null)
                {
                    ExcMoudle(finnallyMoudle);
                }
            }
        }

        #endregion
        #region 多线程封装优化
        /// <summary>
        /// 多线程封装优化
        /// </summary>
        /// <param name="Moudles"></param>
        /// <param name="WaitAll"></param>
        public void MultiThread(object Moudles, bool WaitAll = true)//匿名参数方式（无法调用EXCEL专用函数，此外还有可重入问题）
        {
            // Each element of Moudles is one macro array in the form ExcMoudle takes, e.g. two
            // elements {"MacroA"} and {"MacroB", 1} queue two work items.
            object[] mods = (object[])Moudles;
            // The countdown starts at the number of macros. Each one is signalled when its macro
            // finishes, so Wait returns once all have completed.
            handler = new CountdownEvent(mods.Length);
            // The work items capture this local rather than the handler field, so they signal the
            // event made for this call even if a later call replaces the field.
            CountdownEvent countdown = handler;
            for (int i = 0; i < mods.Length; i++)
            {
                // mods[i] is handed over as the work item's state o, so each item runs its own
                // array and does not read i after the loop has moved on.
                ThreadPool.QueueUserWorkItem(new WaitCallback(o =>
                {
                    try
                    {
                        ExcMoudle(o);
                    }
                    finally
                    {
                        if (WaitAll)
                        {
                            // Signal sits in finally so the count still drops if ExcMoudle throws;
                            // with WaitAll false nothing signals or waits, and the method returns
                            // as soon as every item is queued.
                            countdown.Signal();
                        }
                    }
                }), mods[i]);
            }
            if (WaitAll)
            {
                // Blocks the caller until every queued macro has finished; with an empty array the
                // count starts at 0, the event is already set and Wait returns at once.
                handler.Wait();
            }
        }
        #endregion
        #region 记录集数据透视增强函数
        public DataTable GetCols(object qax, bool distinct, object colNames)//返回前n列（或部分列）的QAX（可去重）
        {
            // colNames lists the columns to keep, in the order the result should have them; each
            // entry is turned into its text with ToString.
            object[] Names = (object[])colNames;
            var m = Names.Length;
            string[] n = new string[m];
            for (int i = 0; i < m; i++)
            {
                n[i] = Names[i].ToString();
            }
            var qax2 = (DataTable)qax;
            DataView dv = new DataView(qax2);
            // DataView.ToTable builds a new table with just those columns, leaving the source
            // unchanged; with distinct true, rows equal in all kept columns are merged, so rows
            // (1,x), (1,x), (2,y) give two rows.
            return dv.ToTable(distinct, n);
        }

        /// <summary>
        /// Combines two DataTables into qax1, which is changed in place and returned as the result.
        /// </summary>
        public DataTable QAXMerge(object qax1, object qax2, bool Vertical)//类似SQLServer SMO联合查询，但逻辑清晰得多，最大区别是无需主键及其唯一性＆SQL数据库访问机制
        {
            var qax = (DataTable)qax1;
            var dt = (DataTable)qax2;
            if (Vertical)//横结
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // With Vertical true the rows of qax2 are appended; ImportRow fills columns by
                    // name, so qax2 columns absent from qax1 are dropped and qax1 columns absent
                    // from qax2 stay null.
                    qax.ImportRow(dt.Rows[i]);
                }
            }
            else//纵结
            {
                int c1 = qax.Columns.Count;
                int c2 = dt.Columns.Count;

                int rc2 = dt.Rows.Count;
                // With Vertical false each qax2 column whose name is new to qax1 is added and
                // filled by row position, with no key matching: qax1 (Id, Name) and qax2 (Id,
                // Score), both 3 rows, give (Id, Name, Score), and qax2's Id is passed over
                // because that name exists.
                for (int i = 0; i < c2; i++)
                {
                    if (!qax.Columns.Contains(dt.Columns[i].ColumnName))//像SQLSever那样类SMO,无主键还不重复(实际重复与否只影响内存容量，反正最后才写入sheet)
                    {
                        qax.Columns.Add(dt.Columns[i].ColumnName, dt.Columns[i].DataType);
                        var c = qax.Columns.Count;
                        // qax1 needs at least as many rows as qax2, or Rows[j] runs past its end
                        // and throws; extra qax1 rows keep null in the new column.
                        for (int j = 0; j < rc2; j++)
                        {
                            qax.Rows[j][c - 1] = dt.Rows[j][i];
                        }
                    }
                }
            }
            return qax;
        }

        public DataTable QAXReplace(object qax, int colNum, string Org, string New)//模仿DataGridView的整列文本内容替换
        {
            var qax2 = (DataTable)qax;
            var rowCnt = qax2.Rows.Count;
            // colNum is a 0-based column index.
            DataColumn col = qax2.Columns[colNum];
            // Only String columns are rewritten; for any other column type the table comes back
            // unchanged.
            if (col.DataType.ToString().Contains("String"))
            {
                for (int j = 0; j < rowCnt; j++)
                {
                    DataRow dr = qax2.Rows[j];
                    // Each cell goes through ToString, so a DBNull cell becomes an empty string;
                    // Org must not be empty, since string.Replace rejects an empty old value.
                    // "a-b-c" with Org "-" and New "/" gives "a/b/c".
                    dr[col] = dr[col].ToString().Replace(Org, New);
                }
            }
            // The same table object that was passed in is returned, already changed.
            return qax2;
        }
        #endregion

        //TXT数据和程序管理类（对付大数据文件，先放弃）
        public string[] FileToArray(string FilePath, string Encoding = "utf8")//直接读取文件至数组
        {
            try
            {
                // Reads every line of the file into memory at once, with the encoding chosen by
                // Encode; a read error reaches the caller.
                return System.IO.File.ReadAllLines(FilePath, Encode(Encoding));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private Encoding Encode(string encoding)
        {
            // The match is case-sensitive, except that "utf8" in lowercase, the default value of
            // the parameter, is also matched.
            switch (encoding)
            {
                case ("Default"):
                    return Encoding.Default;
                case ("ASCII"):
                    return Encoding.ASCII;
                case ("GBK"):
                    // "GBK" maps to code page 936, while "gbk" or "UTF-8" fall to the default
                    // branch and give Encoding.Default.
                    return Encoding.GetEncoding(936);
                case ("UTF8"):
                case ("utf8"):
                    return Encoding.UTF8;
                default:
                    return Encoding.Default;
            }
        }
        #endregion

        #region 私有属性
        private Pblc pb = new Pblc();
        /// <summary>
        /// Holds one entry per element node in walk order; Setxpath only appends, so each walk
        /// starts with Clear, as in showNodes and GetNodes.
        /// </summary>
        List<ObjXpath> XpathList = new List<ObjXpath>();
        /// <summary>
        /// Replaced by MultiThread on every call.
        /// </summary>
        private CountdownEvent handler;//多线程函数所用到的匿名变量
        /// <summary>
        /// One entry of XpathList: Key is a node's XPath and Value the text Setxpath stored for it.
        /// </summary>
        private class ObjXpath
        {
            public string Key { get; set; }
            public string Value { get; set; }
        }
        #endregion
    }
}
