using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;

namespace PelnoVia
{
    /// <summary>
    /// 复制表与跨表操作共用的函数：按数据源类型（"Mysql"、"SqlServer"、"Oracle"、"FolderPath"，标识符的引号见 PblcDBOPT.QuoteName(typ, name)）
    /// 列出某个连接中的表和字段，以及把一个表按批复制到另一个连接（跨服务器、跨数据源）。
    /// 连接参数 cnn 为连接字符串（"" 为当前连接）；文件夹类型时为文件夹路径（以分隔符结尾，"" 为 PblcVar.Folder）。
    /// </summary>
    internal static class TableCopy
    {
        /// <summary>文件夹路径，以分隔符结尾；"" 为 PblcVar.Folder。</summary>
        public static string FolderOf(string cnn)
        {
            string f = string.IsNullOrEmpty(cnn) ? PblcVar.Folder : cnn.Trim();
            if (f.Length > 0 && !f.EndsWith(Path.DirectorySeparatorChar.ToString()) && !f.EndsWith("/") && !f.EndsWith("\\"))
            {
                f += Path.DirectorySeparatorChar;
            }
            return f;
        }

        /// <summary>连接中的表名（按名称排序）；文件夹为其中的 CSV/TXT 文件名。</summary>
        public static List<string> TableNames(string typ, string cnn)
        {
            List<string> names = new List<string>();
            if (typ.Equals("FolderPath"))
            {
                string folder = FolderOf(cnn);
                if (Directory.Exists(folder))
                {
                    foreach (string f in Directory.GetFiles(folder))
                    {
                        string ext = Path.GetExtension(f).ToUpper();
                        if (ext.Equals(".CSV") || ext.Equals(".TXT"))
                        {
                            names.Add(Path.GetFileName(f));
                        }
                    }
                }
            }
            else
            {
                string sql;
                if (typ.Equals("Mysql")) sql = "SELECT TABLE_NAME FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE()";
                else if (typ.Equals("SqlServer")) sql = "SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE = 'BASE TABLE'";
                else sql = "SELECT TABLE_NAME FROM USER_TABLES";
                foreach (DataRow r in new Pblc().GetData(sql, cnn, typ).Rows)
                {
                    names.Add(Convert.ToString(r[0]));
                }
            }
            names.Sort(StringComparer.OrdinalIgnoreCase);
            return names;
        }

        /// <summary>表的字段名。</summary>
        public static List<string> FieldNames(string typ, string cnn, string tb)
        {
            Pblc pb = new Pblc();
            DataTable dt;
            if (typ.Equals("FolderPath"))
            {
                dt = new ReadData().CSVTODatatable3(FolderOf(cnn) + tb, 0, pb.CsvEncoding());
            }
            else
            {
                dt = pb.GetData("SELECT * FROM " + PblcDBOPT.QuoteName(typ, tb) + " WHERE 1 = 0", cnn, typ);
            }
            return dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToList();
        }

        /// <summary>表 tb 中字段 field 在 typ 中的字段类型（按该字段的 .NET 类型、长度与精度）。</summary>
        public static string FieldType(string typ, string cnn, string tb, string field)
        {
            using (DbConnection c = Pblc.NewConnection(typ, cnn))
            {
                c.Open();
                using (DbCommand cmd = c.CreateCommand())
                {
                    cmd.CommandText = "SELECT " + PblcDBOPT.QuoteName(typ, field) + " FROM " + PblcDBOPT.QuoteName(typ, tb) + " WHERE 1 = 0";
                    using (DbDataReader reader = cmd.ExecuteReader())
                    {
                        DataTable dt = new DataTable();
                        dt.Columns.Add(reader.GetName(0), reader.GetFieldType(0));
                        ColumnInfo col = DbSchema(reader, dt)[0];
                        return ColumnType(typ, col.Type, col.Size, col.Precision, col.Scale);
                    }
                }
            }
        }

        /// <summary>表是否存在：文件夹为文件是否存在，数据库为能否从该表查询。</summary>
        public static bool Exists(string typ, string cnn, string qualifiedTB)
        {
            if (typ.Equals("FolderPath"))
            {
                return File.Exists(FolderOf(cnn) + qualifiedTB);
            }
            try
            {
                new Pblc().GetData("SELECT * FROM " + qualifiedTB + " WHERE 1 = 0", cnn, typ);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 按 .NET 类型、长度、精度给出 typ 中的字段类型。size 为字符长度（未知时 0），precision/scale 为小数的精度与位数。
        /// </summary>
        public static string ColumnType(string typ, Type t, int size, int precision, int scale)
        {
            int k = typ.Equals("Mysql") ? 0 : typ.Equals("SqlServer") ? 1 : 2;
            if (t == typeof(bool)) return new[] { "TINYINT(1)", "BIT", "NUMBER(1)" }[k];
            if (t == typeof(byte) || t == typeof(sbyte) || t == typeof(short) || t == typeof(ushort) || t == typeof(int))
                return new[] { "INT", "INT", "NUMBER(10)" }[k];
            if (t == typeof(uint) || t == typeof(long) || t == typeof(ulong)) return new[] { "BIGINT", "BIGINT", "NUMBER(19)" }[k];
            if (t == typeof(float) || t == typeof(double)) return new[] { "DOUBLE", "FLOAT", "NUMBER" }[k];
            if (t == typeof(decimal))
            {
                int p = precision > 0 && precision <= 38 ? precision : 38;
                int s = scale >= 0 && scale <= p ? scale : Math.Min(10, p);
                return (k == 2 ? "NUMBER(" : "DECIMAL(") + p + "," + s + ")";
            }
            if (t == typeof(DateTime) || t == typeof(DateTimeOffset)) return new[] { "DATETIME", "DATETIME", "DATE" }[k];
            if (t == typeof(TimeSpan)) return new[] { "TIME", "TIME", "VARCHAR2(20)" }[k];
            if (t == typeof(byte[])) return new[] { "LONGBLOB", "VARBINARY(MAX)", "BLOB" }[k];
            if (t == typeof(Guid)) return new[] { "CHAR(36)", "UNIQUEIDENTIFIER", "VARCHAR2(36)" }[k];
            if (size > 0 && size <= 255) return new[] { "VARCHAR(", "NVARCHAR(", "VARCHAR2(" }[k] + size + ")";
            return new[] { "LONGTEXT", "NVARCHAR(MAX)", "CLOB" }[k];
        }

        /// <summary>
        /// 把 srcTyp/srcCnn 中的表 srcTB 复制为 dstTyp/dstCnn 中的新表 dstTB（数据库中按源字段的类型建表，文件夹中写 CSV/TXT 文件），
        /// 每批读写 Pblc.GetBatchDt 行；每写完一批调用 progress（已复制行数）。返回复制的行数。
        /// </summary>
        public static int Copy(string srcTyp, string srcCnn, string srcTB, string dstTyp, string dstCnn, string dstTB, Action<int> progress)
        {
            try
            {
                return CopyRows(srcTyp, srcCnn, srcTB, dstTyp, dstCnn, dstTB, progress);
            }
            catch (Exception)
            {
                // 复制失败时删除已建的目标表，以便改正后重新复制
                try
                {
                    if (dstTyp.Equals("FolderPath")) File.Delete(FolderOf(dstCnn) + dstTB);
                    else if (Exists(dstTyp, dstCnn, dstTB)) new Pblc().UpdateDirectly("DROP TABLE " + dstTB, dstCnn, dstTyp);
                }
                catch (Exception) { }
                throw;
            }
        }

        private static int CopyRows(string srcTyp, string srcCnn, string srcTB, string dstTyp, string dstCnn, string dstTB, Action<int> progress)
        {
            Pblc pb = new Pblc();
            ReadData rd = new ReadData();
            string[] dstFlds = null;
            int n = 0;
            bool first = true;
            if (srcTyp.Equals("FolderPath"))
            {
                string path = FolderOf(srcCnn) + srcTB;
                int batch = pb.GetBatchDt(rd.CSVTODatatable3(path, 0, pb.CsvEncoding()));
                DataTable dt = ReadBatch.CSVBatchTODT(path, batch, pb.CsvEncoding(), true);
                try
                {
                    while (first || dt.Rows.Count > 0)
                    {
                        // 文本表的空值为 NULL（与文本驱动相同）
                        foreach (DataRow r in dt.Rows)
                        {
                            for (int i = 0; i < dt.Columns.Count; i++)
                            {
                                if (r[i] is string s && s.Length == 0) r[i] = DBNull.Value;
                            }
                        }
                        if (first)
                        {
                            dstFlds = CreateTarget(dstTyp, dstCnn, dstTB, TextSchema(dt));
                            first = false;
                        }
                        n += WriteBatch(rd, dt, dstTyp, dstCnn, dstTB, dstFlds);
                        if (progress != null) progress(n);
                        dt = ReadBatch.CSVBatchTODT(path, batch, pb.CsvEncoding(), false);
                    }
                }
                finally
                {
                    ReadBatch.CloseRead();
                }
                return n;
            }
            using (DbConnection c = Pblc.NewConnection(srcTyp, srcCnn))
            {
                c.Open();
                using (DbCommand cmd = c.CreateCommand())
                {
                    cmd.CommandText = "SELECT * FROM " + PblcDBOPT.QuoteName(srcTyp, srcTB);
                    cmd.CommandTimeout = PblcVar.commandTimeout;
                    using (DbDataReader reader = cmd.ExecuteReader())
                    {
                        DataTable dt = new DataTable();
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            dt.Columns.Add(reader.GetName(i), reader.GetFieldType(i));
                        }
                        dstFlds = CreateTarget(dstTyp, dstCnn, dstTB, DbSchema(reader, dt));
                        int batch = pb.GetBatchDt(dt);
                        object[] values = new object[reader.FieldCount];
                        bool more = true;
                        while (more)
                        {
                            dt.Rows.Clear();
                            while (dt.Rows.Count < batch && (more = reader.Read()))
                            {
                                reader.GetValues(values);
                                dt.Rows.Add(values);
                            }
                            if (dt.Rows.Count == 0) break;
                            n += WriteBatch(rd, dt, dstTyp, dstCnn, dstTB, dstFlds);
                            if (progress != null) progress(n);
                        }
                    }
                }
            }
            return n;
        }

        // 一列的建表信息
        private class ColumnInfo
        {
            public string Name;
            public Type Type;
            public int Size;
            public int Precision;
            public int Scale = -1;
        }

        private static List<ColumnInfo> DbSchema(DbDataReader reader, DataTable dt)
        {
            List<ColumnInfo> cols = dt.Columns.Cast<DataColumn>().Select(c => new ColumnInfo { Name = c.ColumnName, Type = c.DataType }).ToList();
            DataTable schema = null;
            try { schema = reader.GetSchemaTable(); } catch (Exception) { }
            if (schema != null && schema.Rows.Count == cols.Count)
            {
                for (int i = 0; i < cols.Count; i++)
                {
                    DataRow r = schema.Rows[i];
                    cols[i].Size = Number(r, "ColumnSize");
                    cols[i].Precision = Number(r, "NumericPrecision");
                    if (schema.Columns.Contains("NumericScale") && !(r["NumericScale"] is DBNull)) cols[i].Scale = Number(r, "NumericScale");
                }
            }
            return cols;
        }

        private static int Number(DataRow r, string col)
        {
            if (!r.Table.Columns.Contains(col) || r[col] is DBNull) return 0;
            try { return Convert.ToInt32(r[col]); } catch (Exception) { return 0; }
        }

        // 文本表的字段类型按第一批数据推断：都是整数为 Int64，都是数字为 Double，否则为文本（最长 255 以内为 VARCHAR）
        private static List<ColumnInfo> TextSchema(DataTable dt)
        {
            List<ColumnInfo> cols = new List<ColumnInfo>();
            foreach (DataColumn c in dt.Columns)
            {
                bool any = false, allInt = true, allNum = true;
                int len = 0;
                foreach (DataRow r in dt.Rows)
                {
                    if (r[c] is DBNull) continue;
                    string v = Convert.ToString(r[c]).Trim();
                    any = true;
                    len = Math.Max(len, v.Length);
                    if (allInt && !long.TryParse(v, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out _)) allInt = false;
                    if (allNum && !double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out _)) allNum = false;
                }
                Type t = any && allInt ? typeof(long) : any && allNum ? typeof(double) : typeof(string);
                cols.Add(new ColumnInfo { Name = c.ColumnName, Type = t, Size = len <= 255 ? 255 : 0 });
            }
            return cols;
        }

        // 建目标表（文件夹不建，由第一批写入时生成文件），返回目标字段（已加引号）
        private static string[] CreateTarget(string typ, string cnn, string tb, List<ColumnInfo> cols)
        {
            if (typ.Equals("FolderPath"))
            {
                string path = FolderOf(cnn) + tb;
                if (File.Exists(path)) File.Delete(path);
                return cols.Select(c => c.Name).ToArray();
            }
            string[] flds = cols.Select(c => PblcDBOPT.QuoteName(typ, typ.Equals("Oracle") ? c.Name.ToUpper() : c.Name)).ToArray();
            string sql = "CREATE TABLE " + tb + " (" +
                string.Join(", ", cols.Select((c, i) => flds[i] + " " + ColumnType(typ, c.Type, c.Size, c.Precision, c.Scale))) + ")";
            new Pblc().UpdateDirectly(sql, cnn, typ);
            return flds;
        }

        private static int WriteBatch(ReadData rd, DataTable dt, string typ, string cnn, string tb, string[] flds)
        {
            if (typ.Equals("FolderPath"))
            {
                string folder = FolderOf(cnn);
                DataTrans.SaveDataTable(dt, tb, folder + tb, !File.Exists(folder + tb));
                return dt.Rows.Count;
            }
            return rd.TableBatchToDB(tb, dt, null, flds, cnn, typ);
        }
    }
}
