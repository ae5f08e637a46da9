using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;

namespace PelnoVia
{
    /// <summary>
    /// DataTable 与文本文件之间的转换：按批写入 CSV/TXT 表，StringBuilder 写文件。
    /// .csv 文件用逗号分隔，其它文件用 PblcVar.delimiter 的第一个字符；含分隔符、引号或换行的值加引号（"" 为一个引号）。
    /// </summary>
    internal static class DataTrans
    {
        /// <summary>
        /// 把 dt 写入表 destTB（文件夹中的文件名，或完整路径）。first 为 true 时新建（覆盖）文件并写字段名行；
        /// 为 false 时追加数据行（文件不存在或为空时先写字段名行）。srcTB 为数据来源的表，destTB 没有
        /// .csv/.txt 扩展名时沿用它的类型。enc 为 null 时取当前文件夹编码。
        /// </summary>
        public static void SaveDataTable(DataTable dt, string srcTB, string destTB, bool first = false, Encoding enc = null)
        {
            string path = TablePath(destTB);
            if (!HasTableExt(path) && HasTableExt(srcTB ?? ""))
            {
                path += Path.GetExtension(srcTB.Trim());
            }
            if (enc == null) enc = new Pblc().CsvEncoding();
            string delim = DelimiterOf(path);
            bool header = first || !File.Exists(path) || new FileInfo(path).Length == 0;
            StringBuilder sb = DataTableToCsv(dt, delim, header);
            using (StreamWriter sw = new StreamWriter(path, !first, enc))
            {
                sw.Write(sb.ToString());
            }
        }

        /// <summary>dt 转为文本：字段名行加数据行，每行以回车换行结束；delim 为 "" 时用逗号。</summary>
        public static StringBuilder DataTableToCsv(DataTable dt, string delim)
        {
            return DataTableToCsv(dt, delim, true);
        }

        private static StringBuilder DataTableToCsv(DataTable dt, string delim, bool header)
        {
            if (string.IsNullOrEmpty(delim)) delim = ",";
            StringBuilder sb = new StringBuilder();
            if (dt == null) return sb;
            int n = dt.Columns.Count;
            if (header)
            {
                for (int i = 0; i < n; i++)
                {
                    if (i > 0) sb.Append(delim);
                    sb.Append(Field(dt.Columns[i].ColumnName, delim));
                }
                sb.Append("\r\n");
            }
            foreach (DataRow r in dt.Rows)
            {
                if (r.RowState == DataRowState.Deleted) continue;
                for (int i = 0; i < n; i++)
                {
                    if (i > 0) sb.Append(delim);
                    sb.Append(Field(ValueText(r[i]), delim));
                }
                sb.Append("\r\n");
            }
            return sb;
        }

        /// <summary>sb 写入文件（覆盖）</summary>
        public static void StringBilderToFile(StringBuilder sb, string path, Encoding enc)
        {
            using (StreamWriter sw = new StreamWriter(path, false, enc ?? new UTF8Encoding(false)))
            {
                sw.Write(sb.ToString());
            }
        }

        /// <summary>sb 追加到文件末尾</summary>
        public static void StringBilderToFile2(StringBuilder sb, string path, Encoding enc)
        {
            using (StreamWriter sw = new StreamWriter(path, true, enc ?? new UTF8Encoding(false)))
            {
                sw.Write(sb.ToString());
            }
        }

        /// <summary>去掉末尾的换行（回车换行、换行或回车），使文件不以空行结束。</summary>
        public static string TrucTail(StringBuilder sb)
        {
            if (sb == null) return "";
            int len = sb.Length;
            if (len > 0 && sb[len - 1] == '\n') len--;
            if (len > 0 && sb[len - 1] == '\r') len--;
            return sb.ToString(0, len);
        }

        private static string TablePath(string tb)
        {
            string t = (tb ?? "").Trim();
            return Path.IsPathRooted(t) ? t : PblcVar.Folder + t;
        }

        private static bool HasTableExt(string name)
        {
            string n = name.Trim().ToLower();
            return n.EndsWith(".csv") || n.EndsWith(".txt");
        }

        internal static string DelimiterOf(string path)
        {
            if (path.Trim().ToLower().EndsWith(".csv")) return ",";
            return PblcVar.delimiter != null && PblcVar.delimiter.Length > 0 ? PblcVar.delimiter[0].ToString() : ",";
        }

        private static string ValueText(object v)
        {
            if (v == null || v is DBNull) return "";
            if (v is DateTime d)
                return d.TimeOfDay == TimeSpan.Zero ? d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            if (v is bool b) return b ? "1" : "0";
            if (v is byte[] bytes) return Convert.ToBase64String(bytes);
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        internal static string Field(string s, string delim)
        {
            if (s.IndexOf(delim, StringComparison.Ordinal) < 0 && s.IndexOf('"') < 0 && s.IndexOf('\r') < 0 && s.IndexOf('\n') < 0)
                return s;
            return "\"" + s.Replace("\"", "\"\"") + "\"";
        }
    }
}
