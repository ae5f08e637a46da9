using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    /// <summary>
    /// 文件夹（CSV/TXT）表的自助查询，在内存中计算（PblcVar.FolderComputeType 为 "Inn"，或不是逗号分隔的 TXT 文件）：
    /// 表读入 DataTable，筛选条件经 DataTable.Select，分组与计算在内存中完成。AsistQuery 表的布局与 TBAsistQuery 相同，
    /// 只是 E1 为“转为数值”。
    /// </summary>
    internal static class TBAsistQueryCSV
    {
        private static Excel.Application app = Globals.ThisAddIn.Application;
        private static Pblc pb = new Pblc();
        private static ReadData rd = new ReadData();

        public static bool IsTxtCommal(string tableName)
        {
            return PblcDBOPT.IsTxtCommal(tableName);
        }

        private static Excel.Worksheet AsistSheet()
        {
            return app.ActiveWorkbook.Worksheets["AsistQuery"];
        }

        /// <summary>DBOPT 第 row 行的文件的自助查询表。</summary>
        public static void DataAnalyze(int row)
        {
            Excel.Worksheet dbopt = app.ActiveWorkbook.Worksheets["DBOPT"];
            string tn = PblcDBOPT.GetString(dbopt.Cells[row, 1]).Trim();
            if (!pb.IsTablein(tn, "", ""))
            {
                MessageBox.Show("表 " + tn + " 不存在！", "表不存在", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            DataTable head;
            try
            {
                head = rd.CSVTODatatable3(PblcVar.Folder + tn, 0, pb.CsvEncoding());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
            TBAsistQuery.BuildSheet(tn, head.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray(), "转为数值");
        }

        /// <summary>读入整张表（全为数值的列转为 Double），按 B 列的筛选条件筛选。</summary>
        private static DataTable LoadFiltered(string tn)
        {
            DataTable dt = LoadAll(rd.CSVTODatatable2(PblcVar.Folder + tn, pb.CsvEncoding()));
            string wstr = SelectStr(TBAsistQuery.GetWhereStr());
            if (wstr.Length == 0)
            {
                return dt;
            }
            DataTable res = dt.Clone();
            foreach (DataRow r in dt.Select(wstr))
            {
                res.ImportRow(r);
            }
            return res;
        }

        /// <summary>SQL 的 WHERE 条件改为 DataTable.Select 的写法（去掉 WHERE，引号外的 != 改为 &lt;&gt;）。</summary>
        private static string SelectStr(string where)
        {
            where = where.Trim();
            if (where.StartsWith("WHERE"))
            {
                where = where.Substring(5).Trim();
            }
            StringBuilder sb = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < where.Length; i++)
            {
                char ch = where[i];
                if (ch == '\'') quoted = !quoted;
                if (!quoted && ch == '!' && i + 1 < where.Length && where[i + 1] == '=')
                {
                    sb.Append("<>");
                    i++;
                    continue;
                }
                sb.Append(ch);
            }
            return sb.ToString();
        }

        /// <summary>行列计算（内存中）：按行字段、列字段分组计算 E 列的计算方式。</summary>
        public static void ComputeRC()
        {
            Excel.Worksheet sheet = AsistSheet();
            List<string> rowF, colF;
            string aggField, aggType;
            TBAsistQuery.ReadMarks(sheet, out rowF, out colF, out aggField, out aggType);
            if (rowF.Count == 0 && colF.Count == 0)
            {
                sheet.Range[sheet.Cells[1, 7], sheet.Cells[1048576, 16384]].Clear();
                return;
            }
            ConfigMethod.ReviseAppsetting("AssistCmpType", colF.Count == 0 ? "行计算" : "行列计算", true);
            string tn = PblcDBOPT.GetString(sheet.Cells[1, 1]);
            DataTable dt;
            try
            {
                dt = LoadFiltered(tn);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                app.ScreenUpdating = true;
                return;
            }
            List<string> keys = rowF.Concat(colF).ToList();
            DataTable grouped = new DataTable();
            foreach (string k in keys) grouped.Columns.Add(k, dt.Columns[k].DataType);
            if (aggType.Length > 0)
            {
                grouped.Columns.Add(aggType + "(" + aggField + ")", typeof(object));
            }
            var groups = new Dictionary<string, List<DataRow>>();
            var firsts = new Dictionary<string, object[]>();
            foreach (DataRow r in dt.Rows)
            {
                object[] kv = keys.Select(k => r[k]).ToArray();
                string ks = string.Join("\u0001", kv.Select(v => v is DBNull ? "\u0000" : Convert.ToString(v, CultureInfo.InvariantCulture)));
                List<DataRow> list;
                if (!groups.TryGetValue(ks, out list))
                {
                    groups[ks] = list = new List<DataRow>();
                    firsts[ks] = kv;
                }
                list.Add(r);
            }
            foreach (string ks in firsts.Keys.OrderBy(k => firsts[k], TBAsistQuery.KeyComparer.Instance))
            {
                object[] vals = firsts[ks];
                if (aggType.Length > 0)
                {
                    vals = vals.Concat(new object[] { Aggregate(groups[ks].Select(r => r[aggField]), aggType) }).ToArray();
                }
                grouped.Rows.Add(vals);
            }
            if (colF.Count == 0)
                TBAsistQuery.WriteRows(sheet, grouped, aggType);
            else
                TBAsistQuery.WriteCross(sheet, grouped, rowF, colF, aggType, aggField);
        }

        private static object Aggregate(IEnumerable<object> values, string aggType)
        {
            List<object> vals = values.Where(v => !(v is DBNull) && v != null && Convert.ToString(v).Length > 0).ToList();
            if (aggType.Equals("COUNT"))
            {
                return (double)vals.Count;
            }
            if (vals.Count == 0)
            {
                return DBNull.Value;
            }
            List<double> nums = new List<double>();
            bool allNum = true;
            foreach (object v in vals)
            {
                double d;
                if (double.TryParse(Convert.ToString(v, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out d)) nums.Add(d);
                else allNum = false;
            }
            switch (aggType)
            {
                case "SUM":
                    return nums.Sum();
                case "AVG":
                    return nums.Count == 0 ? (object)DBNull.Value : nums.Average();
                case "MAX":
                    return allNum ? (object)nums.Max() : vals.OrderBy(v => v, Comparer<object>.Create(TBAsistQuery.KeyComparer.CompareValue)).Last();
                case "MIN":
                    return allNum ? (object)nums.Min() : vals.OrderBy(v => v, Comparer<object>.Create(TBAsistQuery.KeyComparer.CompareValue)).First();
            }
            return DBNull.Value;
        }

        /// <summary>双击结果中的数值：构成它的明细记录输出到 AsistDetail 表。</summary>
        public static void GetDetail()
        {
            Excel.Worksheet sheet = AsistSheet();
            var conds = TBAsistQuery.DetailConditions(sheet, app.ActiveCell);
            DataTable dt;
            try
            {
                dt = TBAsistQuery.FilterRows(LoadFiltered(PblcDBOPT.GetString(sheet.Cells[1, 1])), conds);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
            TBAsistQuery.ShowDetail(dt);
        }

        /// <summary>行列转置：行标记与列标记互换后重新计算。</summary>
        public static void TransposeRC()
        {
            TBAsistQuery.SwapMarks();
            ComputeRC();
        }

        /// <summary>明细：符合筛选条件的全部记录自 G1 输出。</summary>
        public static void Detail()
        {
            Excel.Worksheet sheet = AsistSheet();
            ConfigMethod.ReviseAppsetting("AssistCmpType", "明细", true);
            DataTable dt;
            try
            {
                dt = LoadFiltered(PblcDBOPT.GetString(sheet.Cells[1, 1]));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
            TBAsistQuery.WriteDetail(sheet, dt);
        }

        /// <summary>删除符合筛选条件的记录：其余记录写入新表，再询问是否替换原表。</summary>
        public static void GetDlt()
        {
            Excel.Worksheet sheet = AsistSheet();
            string tn = PblcDBOPT.GetString(sheet.Cells[1, 1]).Trim();
            string wstr = SelectStr(TBAsistQuery.GetWhereStr());
            DialogResult dialogResult;
            if (wstr.Length == 0)
            {
                dialogResult = MessageBox.Show("该操作将清空表 " + tn + " 是否继续？", "清空表提醒", MessageBoxButtons.YesNo);
            }
            else
            {
                dialogResult = MessageBox.Show("该操作将根据筛选条件删除表 " + tn + " 中的数据，是否继续？", "删除数据提醒", MessageBoxButtons.YesNo);
            }
            if (dialogResult == DialogResult.No)
            {
                return;
            }
            DataTable raw;
            try
            {
                raw = rd.CSVTODatatable2(PblcVar.Folder + tn, pb.CsvEncoding());
                DataTable kept = raw.Clone();
                if (wstr.Length > 0)
                {
                    DataTable typed = LoadAll(raw);
                    DataRow[] keep = typed.Select("NOT (" + wstr + ")");
                    HashSet<DataRow> keepSet = new HashSet<DataRow>(keep);
                    for (int i = 0; i < raw.Rows.Count; i++)
                    {
                        if (keepSet.Contains(typed.Rows[i])) kept.ImportRow(raw.Rows[i]);
                    }
                }
                int dlt = raw.Rows.Count - kept.Rows.Count;
                string ext = Path.GetExtension(tn);
                string ntn = tn.Substring(0, tn.Length - ext.Length) + "_" + pb.RandomStr(3) + ext;
                DataTrans.SaveDataTable(kept, tn, ntn, true);
                if (MessageBox.Show("已经将修改后的数据存于表" + ntn + "中，是否替换原表？", "为尊重原数据友情提醒", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    if (File.Exists(PblcVar.Folder + tn))
                    {
                        File.Delete(PblcVar.Folder + tn);
                    }
                    File.Move(PblcVar.Folder + ntn, PblcVar.Folder + tn);
                }
                MessageBox.Show("已经根据筛选条件删除了表 " + tn + " 中的" + dlt + "条记录", "删除数据提醒", MessageBoxButtons.OK);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>raw 的类型化副本（全为数值的列为 Double），行序不变。</summary>
        private static DataTable LoadAll(DataTable raw)
        {
            DataTable dt = new DataTable();
            bool[] num = new bool[raw.Columns.Count];
            for (int j = 0; j < raw.Columns.Count; j++)
            {
                double d;
                num[j] = raw.Rows.Count > 0 && raw.Rows.Cast<DataRow>().All(r => Convert.ToString(r[j]).Trim().Length == 0
                    || double.TryParse(Convert.ToString(r[j]).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d));
                dt.Columns.Add(raw.Columns[j].ColumnName, num[j] ? typeof(double) : typeof(string));
            }
            foreach (DataRow r in raw.Rows)
            {
                dt.Rows.Add(Enumerable.Range(0, num.Length).Select(j =>
                {
                    string s = Convert.ToString(r[j]).Trim();
                    return num[j] ? (s.Length == 0 ? (object)DBNull.Value : double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture)) : r[j];
                }).ToArray());
            }
            return dt;
        }

        /// <summary>转为数值：结果区（G 列起）中全为数值文字的列，其值转为数值。</summary>
        public static void ChangeToNumber()
        {
            Excel.Worksheet sheet = AsistSheet();
            if (PblcDBOPT.GetString(sheet.Cells[1, 7]).Length == 0)
            {
                MessageBox.Show("[G1]起没有可转换的数据！", "无数据", MessageBoxButtons.OK);
                return;
            }
            int lastcol = sheet.Cells[1, 16384].End[Excel.XlDirection.xlToLeft].Column;
            app.ScreenUpdating = false;
            for (int c = 7; c <= lastcol; c++)
            {
                int lastrow = sheet.Cells[1048576, c].End[Excel.XlDirection.xlUp].Row;
                if (lastrow < 2) continue;
                Excel.Range rg = sheet.Range[sheet.Cells[2, c], sheet.Cells[lastrow, c]];
                object[,] vals;
                if (lastrow == 2)
                {
                    vals = new object[1, 1];
                    vals[0, 0] = sheet.Cells[2, c].Value;
                }
                else
                {
                    vals = rg.Value;
                }
                bool allNum = true;
                foreach (object v in vals)
                {
                    string s = Convert.ToString(v ?? "").Trim();
                    if (s.Length > 0 && !PblcDBOPT.IsNumeric(s)) { allNum = false; break; }
                }
                if (!allNum) continue;
                object[,] res = new object[vals.GetLength(0), 1];
                int i = 0;
                foreach (object v in vals)
                {
                    string s = Convert.ToString(v ?? "").Trim();
                    res[i++, 0] = s.Length == 0 ? null : (object)double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
                }
                rg.Value = res;
            }
            app.ScreenUpdating = true;
        }
    }
}
