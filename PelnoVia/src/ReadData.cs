using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using MySql.Data.MySqlClient;
using Oracle.ManagedDataAccess.Client;

namespace PelnoVia
{
    /// <summary>
    /// 读取文件夹中的 CSV/TXT 表。首行为字段名；.csv 文件按逗号分隔，其它文件按 PblcVar.delimiter 分隔；
    /// PblcVar.Containsplt 为真时，含“分隔符+引号”的行按引号规则切分（与 ReadBatch 相同）。
    /// 字段数不足的行与下一行拼成一条记录，空行跳过。
    /// types 为各列（取列时按所取的列）类型名，如 "Int32"、"Double"、"DateTime"，空为 String。
    /// </summary>
    internal class ReadData
    {
        #region 读取到 DataTable

        /// <summary>读取指定的列的全部行</summary>
        public DataTable CSVTODatatable(string path, string[] cols, Encoding enc, string[] types = null)
        {
            return ReadTable(path, cols, -1, enc, types);
        }

        /// <summary>读取全部行</summary>
        public DataTable CSVTODatatable2(string path, Encoding enc, string[] types = null)
        {
            return ReadTable(path, null, -1, enc, types);
        }

        /// <summary>读取前 rows 行（0 只读字段名）</summary>
        public DataTable CSVTODatatable3(string path, int rows, Encoding enc, string[] types = null)
        {
            return ReadTable(path, null, rows, enc, types);
        }

        /// <summary>读取指定的列的前 rows 行</summary>
        public DataTable CSVTODatatable4(string path, string[] cols, int rows, Encoding enc, string[] types = null)
        {
            return ReadTable(path, cols, rows, enc, types);
        }

        /// <summary>字段 col 的不重复值（最多 rows 个，按出现顺序）</summary>
        public DataTable CSVTODatatable5(string path, string col, int rows, Encoding enc)
        {
            DataTable dt = new DataTable();
            using (StreamReader sr = new StreamReader(path, enc ?? new UTF8Encoding(false), true))
            {
                char[] splt = Delimiter(path);
                string[] header = ReadRecord(sr, splt, 0);
                if (header == null) throw new InvalidDataException("文件 " + path + " 为空！");
                int idx = ColumnIndex(header, col, path);
                dt.Columns.Add(header[idx]);
                HashSet<string> seen = new HashSet<string>();
                string[] rec;
                while ((rows < 0 || dt.Rows.Count < rows) && (rec = ReadRecord(sr, splt, header.Length)) != null)
                {
                    string v = rec[idx];
                    if (seen.Add(v)) dt.Rows.Add(v);
                }
            }
            return dt;
        }

        private DataTable ReadTable(string path, string[] cols, int rows, Encoding enc, string[] types)
        {
            DataTable dt = new DataTable(Path.GetFileName(path));
            using (StreamReader sr = new StreamReader(path, enc ?? new UTF8Encoding(false), true))
            {
                char[] splt = Delimiter(path);
                string[] header = ReadRecord(sr, splt, 0);
                if (header == null) return dt;
                int[] idx;
                if (cols == null)
                {
                    idx = Enumerable.Range(0, header.Length).ToArray();
                }
                else
                {
                    idx = cols.Select(c => ColumnIndex(header, c, path)).ToArray();
                }
                Type[] tps = new Type[idx.Length];
                for (int i = 0; i < idx.Length; i++)
                {
                    tps[i] = ColumnType(types, i);
                    dt.Columns.Add(new DataColumn(header[idx[i]], tps[i]));
                }
                string[] rec;
                dt.BeginLoadData();
                while ((rows < 0 || dt.Rows.Count < rows) && (rec = ReadRecord(sr, splt, header.Length)) != null)
                {
                    object[] vals = new object[idx.Length];
                    for (int i = 0; i < idx.Length; i++)
                    {
                        vals[i] = ConvertValue(rec[idx[i]], tps[i]);
                    }
                    dt.Rows.Add(vals);
                }
                dt.EndLoadData();
            }
            return dt;
        }

        private static Type ColumnType(string[] types, int i)
        {
            if (types == null || i >= types.Length || string.IsNullOrEmpty(types[i])) return typeof(string);
            string name = types[i].Trim();
            Type t = Type.GetType(name.StartsWith("System.") ? name : "System." + name, false, true);
            if (t == null) throw new ArgumentException("无法识别的数据类型：" + name);
            return t;
        }

        private static object ConvertValue(string v, Type t)
        {
            if (t == typeof(string)) return v;
            if (v == null || v.Trim().Length == 0) return DBNull.Value;
            v = v.Trim();
            if (t == typeof(DateTime))
            {
                DateTime d;
                if (DateTime.TryParse(v, CultureInfo.CurrentCulture, DateTimeStyles.None, out d)) return d;
                return DateTime.Parse(v, CultureInfo.InvariantCulture);
            }
            if (t == typeof(bool))
            {
                if (v == "1") return true;
                if (v == "0") return false;
            }
            return Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
        }

        private static int ColumnIndex(string[] header, string col, string path)
        {
            int i = Array.IndexOf(header, col);
            if (i >= 0) return i;
            string c = (col ?? "").Trim();
            for (i = 0; i < header.Length; i++)
            {
                if (header[i].Trim().Equals(c, StringComparison.OrdinalIgnoreCase)) return i;
            }
            throw new ArgumentException("字段 " + col + " 不在 " + Path.GetFileName(path) + " 中！");
        }

        private static char[] Delimiter(string path)
        {
            if (path.Trim().ToUpper().EndsWith(".CSV")) return new char[] { ',' };
            return PblcVar.delimiter != null && PblcVar.delimiter.Length > 0 ? PblcVar.delimiter : new char[] { ',' };
        }

        private static string[] SplitLine(string line, char[] splt)
        {
            if (PblcVar.Containsplt)
            {
                string findt = new string(PblcVar.delimiter) + "\"";
                if (line.Contains(findt) || line.StartsWith("\"")) return StrtoAry(line, splt);
            }
            return line.Split(splt);
        }

        /// <summary>
        /// 读一条记录：fields 为 0 时读一行（表头）；否则字段数不足 fields 的行与后面的行拼接，
        /// 多出的字段舍去，不足的补 ""。文件结束返回 null。
        /// </summary>
        private static string[] ReadRecord(StreamReader sr, char[] splt, int fields)
        {
            string line;
            do
            {
                line = sr.ReadLine();
                if (line == null) return null;
            } while (line.Length == 0);
            List<string> rec = new List<string>(SplitLine(line, splt));
            if (fields == 0) return rec.ToArray();
            while (rec.Count < fields && sr.Peek() >= 0)
            {
                line = sr.ReadLine();
                if (line == null) break;
                if (line.Length == 0) continue;
                rec.AddRange(SplitLine(line, splt));
            }
            while (rec.Count < fields) rec.Add("");
            if (rec.Count > fields) rec.RemoveRange(fields, rec.Count - fields);
            return rec.ToArray();
        }

        #endregion

        #region 行数

        /// <summary>文件的行数（含字段名行）</summary>
        public int CountTB(string path)
        {
            long n = 0;
            bool pending = false;
            byte[] buf = new byte[1 << 20];
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                int read;
                while ((read = fs.Read(buf, 0, buf.Length)) > 0)
                {
                    for (int i = 0; i < read; i++)
                    {
                        if (buf[i] == (byte)'\n') { n++; pending = false; }
                        else pending = true;
                    }
                }
            }
            if (pending) n++;
            return (int)Math.Min(n, int.MaxValue);
        }

        #endregion

        #region 写入数据库

        /// <summary>
        /// 把 dt 的行插入表 tbName（按参数化的 INSERT，在一个事务中）。srcFlds 为 dt 中的列，dbFlds 为表中对应的字段，
        /// 为 null 时两者都取 dt 的全部列名。cnn、typ 为 "" 时取当前连接；文件夹模式下追加到 PblcVar.Folder 中的文件。
        /// </summary>
        public int TableBatchToDB(string tbName, DataTable dt, string[] srcFlds, string[] dbFlds, string cnn, string typ)
        {
            if (dt == null || dt.Rows.Count == 0) return 0;
            string[] src = srcFlds ?? dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray();
            string[] dst = dbFlds ?? src;
            if (src.Length != dst.Length) throw new ArgumentException("字段个数不一致！");
            string t = string.IsNullOrEmpty(typ) ? PblcVar.ComputeType : typ;

            if (t.Equals("FolderPath"))
            {
                DataTable outTb = new DataTable(tbName);
                foreach (string d in dst) outTb.Columns.Add(d, typeof(object));
                foreach (DataRow r in dt.Rows) outTb.Rows.Add(src.Select(s => r[s]).ToArray());
                string folder = string.IsNullOrEmpty(cnn) ? PblcVar.Folder : cnn;
                DataTrans.SaveDataTable(outTb, tbName, folder + tbName, !File.Exists(folder + tbName));
                return dt.Rows.Count;
            }

            DbConnection c;
            string prefix;
            switch (t)
            {
                case "Mysql":
                    c = new MySqlConnection(Pblc.MysqlCnnStr(cnn));
                    prefix = "@";
                    break;
                case "SqlServer":
                    c = new SqlConnection(Pblc.SqlCnnStr(cnn));
                    prefix = "@";
                    break;
                case "Oracle":
                    c = new OracleConnection(Pblc.OracleCnnStr(cnn));
                    prefix = ":";
                    break;
                default:
                    throw new InvalidOperationException("请先设置数据库连接！");
            }
            int n = 0;
            using (c)
            {
                c.Open();
                using (DbTransaction tx = c.BeginTransaction())
                using (DbCommand cmd = c.CreateCommand())
                {
                    cmd.Transaction = tx;
                    cmd.CommandTimeout = PblcVar.commandTimeout;
                    cmd.CommandText = "INSERT INTO " + tbName + " (" + string.Join(",", dst) + ") VALUES (" +
                                      string.Join(",", Enumerable.Range(0, dst.Length).Select(i => prefix + "p" + i)) + ")";
                    DbParameter[] ps = new DbParameter[dst.Length];
                    for (int i = 0; i < dst.Length; i++)
                    {
                        ps[i] = cmd.CreateParameter();
                        ps[i].ParameterName = (prefix == ":" ? "" : prefix) + "p" + i;
                        cmd.Parameters.Add(ps[i]);
                    }
                    foreach (DataRow r in dt.Rows)
                    {
                        for (int i = 0; i < src.Length; i++) ps[i].Value = r[src[i]] ?? DBNull.Value;
                        n += cmd.ExecuteNonQuery();
                    }
                    tx.Commit();
                }
            }
            return n;
        }

        #endregion

        #region 切分

        /// <summary>
        /// 按分隔符切分一行，引号内的分隔符不切；字段两端的引号去掉，"" 为一个引号。
        /// 例如 a,"b,c","d""e" 切为 a、b,c、d"e。
        /// </summary>
        public static string[] StrtoAry(string line, char[] delimiter)
        {
            List<string> fields = new List<string>();
            if (line == null) return fields.ToArray();
            StringBuilder sb = new StringBuilder();
            bool inQuote = false;
            bool fieldStart = true;
            for (int i = 0; i < line.Length; i++)
            {
                char ch = line[i];
                if (inQuote)
                {
                    if (ch == '"')
                    {
                        if (i + 1 < line.Length && line[i + 1] == '"')
                        {
                            sb.Append('"');
                            i++;
                        }
                        else inQuote = false;
                    }
                    else sb.Append(ch);
                }
                else if (Array.IndexOf(delimiter, ch) >= 0)
                {
                    fields.Add(sb.ToString());
                    sb.Clear();
                    fieldStart = true;
                    continue;
                }
                else if (ch == '"' && fieldStart)
                {
                    inQuote = true;
                }
                else sb.Append(ch);
                fieldStart = false;
            }
            fields.Add(sb.ToString());
            return fields.ToArray();
        }

        #endregion
    }
}
