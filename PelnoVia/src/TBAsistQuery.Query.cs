using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    /// <summary>
    /// 自助查询表 AsistQuery：A1 表名，B1 转置、C1 明细、D1 删除、E1 插入；第 2 行 字段 / 筛选 / 行 / 列 / 计算；
    /// 自第 3 行起 A 列为字段，B 列为筛选条件，C 列标记为行（14470546），D 列标记为列（11655853），E 列为计算方式。
    /// 结果自 G1 起输出。
    /// </summary>
    partial class TBAsistQuery
    {
        private static Excel.Application app = Globals.ThisAddIn.Application;
        private static Pblc pb = new Pblc();
        private static ReadData rd = new ReadData();

        internal const int RowColor = 14470546;      //行标记
        internal const int ColColor = 11655853;      //列标记
        internal static readonly string[] ComputeNames = new string[] { "求和", "计数", "平均值", "最大值", "最小值" };

        /// <summary>AsistQuery 表 col 列最后一个非空单元格的行号，不小于 startrow。</summary>
        public static int GetLastrow(int startrow, int col)
        {
            Excel.Worksheet sheet = app.ActiveWorkbook.Worksheets["AsistQuery"];
            int row = sheet.Cells[1048576, col].End[Excel.XlDirection.xlUp].Row;
            return Math.Max(row, startrow);
        }

        /// <summary>
        /// B 列各字段的筛选条件（如 ="北京"、IN ('a','b')、>100、LIKE '%x%' AND !=3，字段名已省去）
        /// 补上字段名后以 AND 连接，返回 " WHERE ..."；没有条件时返回 ""。
        /// </summary>
        internal static string GetWhereStr()
        {
            Excel.Worksheet sheet = app.ActiveWorkbook.Worksheets["AsistQuery"];
            int lastrow = Math.Max(GetLastrow(2, 1), GetLastrow(2, 2));
            List<string> conds = new List<string>();
            for (int i = 3; i <= lastrow; i++)
            {
                string field = PblcDBOPT.GetString(sheet.Cells[i, 1]).Trim();
                string cond = PblcDBOPT.GetString(sheet.Cells[i, 2]).Trim();
                if (field.Length > 0 && cond.Length > 0)
                {
                    conds.Add("(" + AddField(field, cond) + ")");
                }
            }
            if (conds.Count == 0)
            {
                return "";
            }
            return " WHERE " + string.Join(" AND ", conds);
        }

        /// <summary>在条件中每个比较（开头、“(”、AND、OR 之后）前补上字段名；引号内的文字与 IN 列表中的值不变。</summary>
        private static string AddField(string field, string cond)
        {
            StringBuilder sb = new StringBuilder();
            bool expectField = true, inList = false;
            int i = 0;
            while (i < cond.Length)
            {
                char ch = cond[i];
                if (ch == '\'')
                {
                    int j = i + 1;
                    while (j < cond.Length)
                    {
                        if (cond[j] == '\'' && j + 1 < cond.Length && cond[j + 1] == '\'') { j += 2; continue; }
                        if (cond[j] == '\'') break;
                        j++;
                    }
                    j = Math.Min(j, cond.Length - 1);
                    if (expectField) sb.Append(field + " = ");
                    sb.Append(cond, i, j - i + 1);
                    expectField = false;
                    i = j + 1;
                    continue;
                }
                if (char.IsWhiteSpace(ch) || ch == ',' || ch == ')')
                {
                    sb.Append(ch);
                    i++;
                    continue;
                }
                if (ch == '(')
                {
                    sb.Append(ch);
                    expectField = !inList;
                    i++;
                    continue;
                }
                if ("<>=!".IndexOf(ch) >= 0)
                {
                    int j = i;
                    while (j < cond.Length && "<>=!".IndexOf(cond[j]) >= 0) j++;
                    if (expectField) sb.Append(field + " ");
                    sb.Append(cond, i, j - i);
                    expectField = false;
                    i = j;
                    continue;
                }
                int k = i;
                while (k < cond.Length && !char.IsWhiteSpace(cond[k]) && "()',<>=!".IndexOf(cond[k]) < 0) k++;
                if (k == i) k = i + 1;
                string word = cond.Substring(i, k - i);
                string up = word.ToUpper();
                if (up == "AND" || up == "OR")
                {
                    expectField = true;
                }
                else if (up == "NOT" || up == "LIKE" || up == "IN" || up == "IS" || up == "BETWEEN")
                {
                    if (expectField) sb.Append(field + " ");
                    expectField = false;
                }
                else if (expectField)
                {
                    // 只写了一个值时按“等于”
                    sb.Append(field + " = ");
                    expectField = false;
                }
                inList = up == "IN";
                sb.Append(word);
                i = k;
            }
            return sb.ToString();
        }

        /// <summary>E 列的计算方式对应的 SQL 聚合函数：求和 SUM、计数 COUNT、平均值 AVG、最大值 MAX、最小值 MIN；其它为 ""。</summary>
        internal static string GetComputeType(object value)
        {
            string s = Convert.ToString(value ?? "").Trim();
            switch (s.ToUpper())
            {
                case "求和":
                case "SUM":
                    return "SUM";
                case "计数":
                case "COUNT":
                    return "COUNT";
                case "平均值":
                case "平均":
                case "AVG":
                    return "AVG";
                case "最大值":
                case "最大":
                case "MAX":
                    return "MAX";
                case "最小值":
                case "最小":
                case "MIN":
                    return "MIN";
            }
            return "";
        }

        /// <summary>结果超出 Excel 容量时保存为本地 CSV 文件。</summary>
        internal static void SavetoLocal(DataTable dt)
        {
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.Filter = "CSV文件|*.csv|文本文件|*.txt";
                sfd.FileName = PblcDBOPT.GetString(app.ActiveWorkbook.Worksheets["AsistQuery"].Cells[1, 1]).Replace(".", "_") + "_查询结果.csv";
                if (sfd.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                DataTrans.StringBilderToFile(DataTrans.DataTableToCsv(dt, ","), sfd.FileName, pb.CsvEncoding());
                MessageBox.Show("查询结果已保存到 " + sfd.FileName, "保存结果", MessageBoxButtons.OK);
            }
        }

        /// <summary>计算未能输出结果时，撤销刚刚加在活动单元格上的行或列标记。</summary>
        internal static void ChangeTargetColor()
        {
            Excel.Range target = app.ActiveCell;
            if (target.Worksheet.Name != "AsistQuery" || target.Row < 3)
            {
                return;
            }
            if ((target.Column == 3 && target.Interior.Color == RowColor) || (target.Column == 4 && target.Interior.Color == ColColor))
            {
                target.Interior.Pattern = Excel.XlPattern.xlPatternNone;
            }
        }

        /// <summary>读取行标记、列标记的字段和第一个计算方式。</summary>
        internal static void ReadMarks(Excel.Worksheet sheet, out List<string> rowF, out List<string> colF, out string aggField, out string aggType)
        {
            rowF = new List<string>();
            colF = new List<string>();
            aggField = "";
            aggType = "";
            int maxrow = GetLastrow(2, 1);
            for (int i = 3; i <= maxrow; i++)
            {
                string name = PblcDBOPT.GetString(sheet.Cells[i, 1]);
                if (name.Length == 0) continue;
                if (sheet.Cells[i, 3].Interior.Color == RowColor) rowF.Add(name);
                if (sheet.Cells[i, 4].Interior.Color == ColColor) colF.Add(name);
                string t = GetComputeType(sheet.Cells[i, 5].Value);
                if (t.Length > 0 && aggType.Length == 0)
                {
                    aggField = name;
                    aggType = t;
                }
            }
        }

        /// <summary>
        /// 行列计算：只有行标记时按行分组（ComputeOnlyRow）；有列标记时按行字段、列字段分组，
        /// 列字段的取值展开为结果的列（交叉表）。
        /// </summary>
        public static void ComputeRC()
        {
            Excel.Worksheet sheet = app.ActiveWorkbook.Worksheets["AsistQuery"];
            List<string> rowF, colF;
            string aggField, aggType;
            ReadMarks(sheet, out rowF, out colF, out aggField, out aggType);
            if (colF.Count == 0)
            {
                ComputeOnlyRow();
                return;
            }
            ConfigMethod.ReviseAppsetting("AssistCmpType", "行列计算", true);
            string tn = PblcDBOPT.GetString(sheet.Cells[1, 1]);
            string keys = string.Join(",", rowF.Concat(colF).Select(f => PblcDBOPT.QuoteName(f)));
            pb.Strsql = "SELECT " + keys + (aggType.Length > 0 ? "," + aggType + "(" + PblcDBOPT.QuoteName(aggField) + ") AS " + aggType + "_VALUE" : "")
                + " FROM " + tn + GetWhereStr() + " GROUP BY " + keys;
            DataTable dt;
            try
            {
                dt = pb.GetData(pb.Strsql, "", "");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                app.ScreenUpdating = true;
                return;
            }
            WriteCross(sheet, dt, rowF, colF, aggType, aggField);
        }

        /// <summary>
        /// 交叉表输出：dt 依次为行字段、列字段和计算值。第 1..列字段数 行为列字段的取值（左侧为列字段名），
        /// 有行字段时其下一行为行字段名，再往下左侧为行字段的取值；
        /// 求和、计数时加“合计”行与“合计”列。
        /// </summary>
        internal static void WriteCross(Excel.Worksheet sheet, DataTable dt, List<string> rowF, List<string> colF, string aggType, string aggField)
        {
            int nr = rowF.Count, nc = colF.Count;
            bool hasAgg = dt.Columns.Count > nr + nc;
            var rowKeys = new Dictionary<string, object[]>();
            var colKeys = new Dictionary<string, object[]>();
            var cells = new Dictionary<string, object>();
            foreach (DataRow r in dt.Rows)
            {
                object[] rk = Enumerable.Range(0, nr).Select(i => r[i]).ToArray();
                object[] ck = Enumerable.Range(nr, nc).Select(i => r[i]).ToArray();
                string rs = KeyOf(rk), cs = KeyOf(ck);
                if (!rowKeys.ContainsKey(rs)) rowKeys[rs] = rk;
                if (!colKeys.ContainsKey(cs)) colKeys[cs] = ck;
                if (hasAgg) cells[rs + "\u0002" + cs] = r[nr + nc];
            }
            List<string> rows = rowKeys.Keys.OrderBy(k => rowKeys[k], KeyComparer.Instance).ToList();
            List<string> cols = colKeys.Keys.OrderBy(k => colKeys[k], KeyComparer.Instance).ToList();
            int L = Math.Max(nr, 1), top = nc + (nr > 0 ? 1 : 0);
            bool total = aggType.Equals("SUM") || aggType.Equals("COUNT");
            if (7 + L + cols.Count + (total ? 1 : 0) > 16384 || top + rows.Count + 1 > 1048576)
            {
                DialogResult result = MessageBox.Show("表格超出了Excel的容量限制！是否将其保存在本地？", "表格过大", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                    SavetoLocal(dt);
                ChangeTargetColor();
                app.ScreenUpdating = true;
                return;
            }
            int height = top + rows.Count + (total ? 1 : 0);
            int width = L + cols.Count + (total ? 1 : 0);
            object[,] arr = new object[height, width];
            string label = aggType.Length > 0 ? ComputeNames[new[] { "SUM", "COUNT", "AVG", "MAX", "MIN" }.ToList().IndexOf(aggType)] + "项:" + aggField : "";
            for (int k = 0; k < nc; k++)
            {
                arr[k, L - 1] = colF[k];
                for (int j = 0; j < cols.Count; j++) arr[k, L + j] = CellValueOf(colKeys[cols[j]][k]);
            }
            if (nr > 0)
            {
                for (int i = 0; i < nr; i++) arr[top - 1, i] = rowF[i];
            }
            if (arr[0, 0] == null) arr[0, 0] = label;
            if (total) arr[nc - 1, width - 1] = "合计";
            double[] colSum = new double[cols.Count];
            for (int r = 0; r < rows.Count; r++)
            {
                object[] rk = rowKeys[rows[r]];
                if (nr == 0) arr[top + r, 0] = label;
                for (int i = 0; i < nr; i++) arr[top + r, i] = CellValueOf(rk[i]);
                double rowSum = 0;
                for (int j = 0; j < cols.Count; j++)
                {
                    object v;
                    if (cells.TryGetValue(rows[r] + "\u0002" + cols[j], out v))
                    {
                        arr[top + r, L + j] = CellValueOf(v);
                        double d;
                        if (v != null && !(v is DBNull) && double.TryParse(Convert.ToString(v, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                        {
                            rowSum += d;
                            colSum[j] += d;
                        }
                    }
                }
                if (total) arr[top + r, width - 1] = rowSum;
            }
            if (total)
            {
                for (int i = 0; i < L; i++) arr[height - 1, i] = "合计";
                for (int j = 0; j < cols.Count; j++) arr[height - 1, L + j] = colSum[j];
                arr[height - 1, width - 1] = colSum.Sum();
            }
            app.ScreenUpdating = false;
            sheet.Range[sheet.Cells[1, 7], sheet.Cells[1048576, 16384]].Clear();
            sheet.Range[sheet.Cells[1, 7], sheet.Cells[height, 7 + width - 1]].Value = arr;
            sheet.Range[sheet.Cells[1, 7], sheet.Cells[top, 7 + width - 1]].Interior.Color = RowColor;
            sheet.Range[sheet.Cells[1, 7], sheet.Cells[height, 7 + L - 1]].Interior.Color = RowColor;
            AdjustCols(nc);
            app.ScreenUpdating = true;
        }

        /// <summary>只有行字段时的输出（与 ComputeOnlyRow 相同）：G1 起为字段名，其下为各组；求和、计数时加“合计”行。</summary>
        internal static void WriteRows(Excel.Worksheet sheet, DataTable dt, string aggType)
        {
            int cols = dt.Columns.Count;
            bool total = aggType.Equals("SUM") || aggType.Equals("COUNT");
            if (dt.Rows.Count > 1048574)
            {
                DialogResult result = MessageBox.Show("表格超出了Excel的容量限制！是否将其保存在本地？", "表格过大", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                    SavetoLocal(dt);
                ChangeTargetColor();
                app.ScreenUpdating = true;
                return;
            }
            int height = 1 + dt.Rows.Count + (total ? 1 : 0);
            object[,] arr = new object[height, cols];
            for (int j = 0; j < cols; j++) arr[0, j] = dt.Columns[j].ColumnName;
            double sum = 0;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                for (int j = 0; j < cols; j++) arr[1 + i, j] = CellValueOf(dt.Rows[i][j]);
                double d;
                if (total && double.TryParse(Convert.ToString(dt.Rows[i][cols - 1], CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out d)) sum += d;
            }
            if (total)
            {
                for (int j = 0; j < cols - 1; j++) arr[height - 1, j] = "合计";
                arr[height - 1, cols - 1] = sum;
            }
            app.ScreenUpdating = false;
            sheet.Range[sheet.Cells[1, 7], sheet.Cells[1048576, 16384]].Clear();
            sheet.Range[sheet.Cells[1, 7], sheet.Cells[height, 7 + cols - 1]].Value = arr;
            sheet.Range[sheet.Cells[1, 7], sheet.Cells[1, 7 + cols - 1]].Interior.Color = RowColor;
            AdjustCols(1);
            app.ScreenUpdating = true;
        }

        private static object CellValueOf(object v)
        {
            if (v == null || v is DBNull) return null;
            if (v is decimal || v is long || v is int || v is short || v is float || v is ulong || v is uint || v is byte || v is sbyte || v is ushort)
                return Convert.ToDouble(v, CultureInfo.InvariantCulture);
            return v;
        }

        private static string KeyOf(object[] key)
        {
            return string.Join("\u0001", key.Select(v => v == null || v is DBNull ? "\u0000" : Convert.ToString(v, CultureInfo.InvariantCulture)));
        }

        /// <summary>分组取值的排序：数值按大小，其余按文字，空值在后。</summary>
        internal sealed class KeyComparer : IComparer<object[]>
        {
            internal static readonly KeyComparer Instance = new KeyComparer();

            public int Compare(object[] a, object[] b)
            {
                for (int i = 0; i < Math.Min(a.Length, b.Length); i++)
                {
                    int c = CompareValue(a[i], b[i]);
                    if (c != 0) return c;
                }
                return a.Length.CompareTo(b.Length);
            }

            internal static int CompareValue(object x, object y)
            {
                bool nx = x == null || x is DBNull, ny = y == null || y is DBNull;
                if (nx || ny) return nx == ny ? 0 : (nx ? 1 : -1);
                double dx, dy;
                if (double.TryParse(Convert.ToString(x, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out dx)
                    && double.TryParse(Convert.ToString(y, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out dy))
                    return dx.CompareTo(dy);
                if (x is DateTime && y is DateTime) return ((DateTime)x).CompareTo((DateTime)y);
                return string.Compare(Convert.ToString(x), Convert.ToString(y), StringComparison.CurrentCulture);
            }
        }

        /// <summary>行列转置：行标记与列标记互换后重新计算。</summary>
        public static void TransposeRC()
        {
            SwapMarks();
            ComputeRC();
        }

        internal static void SwapMarks()
        {
            Excel.Worksheet sheet = app.ActiveWorkbook.Worksheets["AsistQuery"];
            int maxrow = GetLastrow(2, 1);
            for (int i = 3; i <= maxrow; i++)
            {
                bool r = sheet.Cells[i, 3].Interior.Color == RowColor;
                bool c = sheet.Cells[i, 4].Interior.Color == ColColor;
                sheet.Cells[i, 3].Interior.Pattern = Excel.XlPattern.xlPatternNone;
                sheet.Cells[i, 4].Interior.Pattern = Excel.XlPattern.xlPatternNone;
                if (c) sheet.Cells[i, 3].Interior.Color = RowColor;
                if (r) sheet.Cells[i, 4].Interior.Color = ColColor;
            }
        }

        /// <summary>DBOPT 第 row 行的表的自助查询表（经 SQL 计算）。</summary>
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
                if (PblcVar.ComputeType.Equals("FolderPath"))
                    head = rd.CSVTODatatable3(PblcVar.Folder + tn, 0, pb.CsvEncoding());
                else
                    head = pb.GetData("SELECT * FROM " + tn + " WHERE 1 = 0", "", "");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
            BuildSheet(tn, head.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray(), "插入");
        }

        /// <summary>建立 AsistQuery 表并接上它的事件；e1 为 E1 按钮的文字。</summary>
        internal static void BuildSheet(string tn, string[] fields, string e1)
        {
            bool upd = app.ScreenUpdating;
            app.ScreenUpdating = false;
            if (PblcDBOPT.IsWorksheetIn("AsistQuery"))
            {
                DetachEvents(app.ActiveWorkbook.Worksheets["AsistQuery"]);
            }
            PblcDBOPT.AddTable("AsistQuery");
            Excel.Worksheet sheet = app.ActiveWorkbook.Worksheets["AsistQuery"];
            int last = Math.Max(3, fields.Length + 2);
            sheet.Cells[1, 1].Value = tn;
            sheet.Cells[1, 1].Interior.Color = 11851260;
            Excel.Range bar = sheet.Range["B1:E1"];
            bar.Value = new string[] { "转置", "明细", "删除", e1 };
            bar.Interior.Color = 9420794;
            bar.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
            sheet.Range["A2:E2"].Value = new string[] { "字段", "筛选", "行", "列", "计算" };
            sheet.Range["A2:B2"].Interior.Color = 6750156;
            sheet.Range["C2"].Interior.Color = RowColor;
            sheet.Range["D2"].Interior.Color = ColColor;
            sheet.Range["E2"].Interior.Color = 6750156;
            sheet.Range["A2:E2"].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
            if (fields.Length > 0)
            {
                object[,] ary = new object[fields.Length, 1];
                for (int i = 0; i < fields.Length; i++) ary[i, 0] = fields[i];
                sheet.Range[sheet.Cells[3, 1], sheet.Cells[fields.Length + 2, 1]].Value = ary;
                Excel.Range cmp = sheet.Range[sheet.Cells[3, 5], sheet.Cells[fields.Length + 2, 5]];
                cmp.Validation.Delete();
                cmp.Validation.Add(Excel.XlDVType.xlValidateList, Excel.XlDVAlertStyle.xlValidAlertStop, Excel.XlFormatConditionOperator.xlBetween, string.Join(",", ComputeNames));
            }
            Excel.Range all = sheet.Range[sheet.Cells[1, 1], sheet.Cells[last, 5]];
            all.Borders.LineStyle = 1;
            all.Borders.Color = PblcVar.borderColor;
            sheet.Range["A:E"].EntireColumn.AutoFit();
            sheet.Range["B:B"].ColumnWidth = 20;
            AttachEvents(sheet);
            app.ScreenUpdating = upd;
        }

        internal static void AttachEvents(Excel.Worksheet sheet)
        {
            DetachEvents(sheet);
            sheet.Change += new Excel.DocEvents_ChangeEventHandler(AsistQueryEvents.AsistQuery_Change);
            sheet.SelectionChange += new Excel.DocEvents_SelectionChangeEventHandler(AsistQueryEvents.AsistQuery_SelectionChange);
            sheet.BeforeDoubleClick += new Excel.DocEvents_BeforeDoubleClickEventHandler(AsistQueryEvents.AsistQuery_BeforeDoubleClick);
        }

        private static void DetachEvents(Excel.Worksheet sheet)
        {
            sheet.Change -= new Excel.DocEvents_ChangeEventHandler(AsistQueryEvents.AsistQuery_Change);
            sheet.SelectionChange -= new Excel.DocEvents_SelectionChangeEventHandler(AsistQueryEvents.AsistQuery_SelectionChange);
            sheet.BeforeDoubleClick -= new Excel.DocEvents_BeforeDoubleClickEventHandler(AsistQueryEvents.AsistQuery_BeforeDoubleClick);
        }

        /// <summary>明细：按筛选条件查询表的全部字段，自 G1 输出。</summary>
        public static void Detail()
        {
            Excel.Worksheet sheet = app.ActiveWorkbook.Worksheets["AsistQuery"];
            ConfigMethod.ReviseAppsetting("AssistCmpType", "明细", true);
            string tn = PblcDBOPT.GetString(sheet.Cells[1, 1]);
            DataTable dt;
            try
            {
                dt = pb.GetData("SELECT * FROM " + tn + GetWhereStr(), "", "");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
            WriteDetail(sheet, dt);
        }

        internal static void WriteDetail(Excel.Worksheet sheet, DataTable dt)
        {
            if (dt.Rows.Count > 1048574)
            {
                DialogResult result = MessageBox.Show("表格超出了Excel的容量限制！是否将其保存在本地？", "表格过大", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                    SavetoLocal(dt);
                return;
            }
            app.ScreenUpdating = false;
            sheet.Range[sheet.Cells[1, 7], sheet.Cells[1048576, 16384]].Clear();
            DataTableQuery.DTToExcel(dt, sheet, sheet.Cells[1, 7]);
            if (dt.Columns.Count > 0)
                sheet.Range[sheet.Cells[1, 7], sheet.Cells[1, 7 + dt.Columns.Count - 1]].Interior.Color = RowColor;
            AdjustCols(1);
            app.ScreenUpdating = true;
        }

        /// <summary>
        /// 结果中双击的数值所对应的各字段取值：行字段取该行左侧的值，列字段取该列上方的值；“合计”行、列不加条件。
        /// </summary>
        internal static List<KeyValuePair<string, object>> DetailConditions(Excel.Worksheet sheet, Excel.Range target)
        {
            List<string> rowF, colF;
            string aggField, aggType;
            ReadMarks(sheet, out rowF, out colF, out aggField, out aggType);
            var conds = new List<KeyValuePair<string, object>>();
            int nr = rowF.Count, nc = colF.Count;
            bool rowTotal = nr > 0 && Enumerable.Range(0, nr).All(i => PblcDBOPT.GetString(sheet.Cells[target.Row, 7 + i]).Equals("合计"));
            if (!rowTotal)
            {
                for (int i = 0; i < nr; i++) conds.Add(new KeyValuePair<string, object>(rowF[i], sheet.Cells[target.Row, 7 + i].Value));
            }
            if (nc > 0 && !PblcDBOPT.GetString(sheet.Cells[nc, target.Column]).Equals("合计"))
            {
                for (int k = 0; k < nc; k++) conds.Add(new KeyValuePair<string, object>(colF[k], sheet.Cells[k + 1, target.Column].Value));
            }
            return conds;
        }

        /// <summary>双击结果中的数值：查询构成它的明细记录，输出到 AsistDetail 表。</summary>
        public static void GetDetail()
        {
            Excel.Worksheet sheet = app.ActiveWorkbook.Worksheets["AsistQuery"];
            Excel.Range target = app.ActiveCell;
            string tn = PblcDBOPT.GetString(sheet.Cells[1, 1]);
            var conds = DetailConditions(sheet, target);
            string where = GetWhereStr();
            DataTable dt;
            try
            {
                if (PblcVar.ComputeType.Equals("FolderPath"))
                {
                    dt = pb.GetData("SELECT * FROM " + tn + where, "", "");
                    dt = FilterRows(dt, conds);
                }
                else
                {
                    StringBuilder sql = new StringBuilder("SELECT * FROM " + tn + where);
                    List<object> paras = new List<object>();
                    for (int i = 0; i < conds.Count; i++)
                    {
                        sql.Append(where.Length == 0 && i == 0 ? " WHERE " : " AND ");
                        object v = conds[i].Value;
                        if (v == null || v is DBNull)
                        {
                            sql.Append(PblcDBOPT.QuoteName(conds[i].Key) + " IS NULL");
                            continue;
                        }
                        sql.Append(PblcDBOPT.QuoteName(conds[i].Key) + " = " + PblcDBOPT.ParamMark("p" + i));
                        paras.Add(PblcDBOPT.ParamMark("p" + i).TrimStart(':'));
                        paras.Add(v);
                    }
                    dt = PblcDBOPT.QueryParams(sql.ToString(), paras.ToArray());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
            ShowDetail(dt);
        }

        /// <summary>只保留各字段取值与 conds 相同的行（数值按数值比较）。</summary>
        internal static DataTable FilterRows(DataTable dt, List<KeyValuePair<string, object>> conds)
        {
            DataTable res = dt.Clone();
            foreach (DataRow r in dt.Rows)
            {
                if (conds.All(c => KeyComparer.CompareValue(EmptyAsNull(r[c.Key]), EmptyAsNull(c.Value)) == 0))
                {
                    res.ImportRow(r);
                }
            }
            return res;
        }

        private static object EmptyAsNull(object v)
        {
            if (v == null || v is DBNull) return null;
            if (v is string && ((string)v).Length == 0) return null;
            return v;
        }

        internal static void ShowDetail(DataTable dt)
        {
            app.ScreenUpdating = false;
            PblcDBOPT.AddTable("AsistDetail");
            Excel.Worksheet detail = app.ActiveSheet;
            DataTableQuery.DTToExcel(dt, detail, detail.Cells[1, 1]);
            if (dt.Columns.Count > 0)
                detail.Range[detail.Cells[1, 1], detail.Cells[1, dt.Columns.Count]].Interior.Color = 6750156;
            detail.Range["A:A"].EntireColumn.AutoFit();
            app.ScreenUpdating = true;
        }

        /// <summary>
        /// 插入：把自 G1 起粘贴的数据（G1 行为字段名）插入表中，值作为参数。
        /// </summary>
        public static void InsertInTo()
        {
            Excel.Worksheet sheet = app.ActiveWorkbook.Worksheets["AsistQuery"];
            ConfigMethod.ReviseAppsetting("AssistCmpType", "插入", true);
            if (PblcDBOPT.GetString(sheet.Cells[1, 7]).Length == 0)
            {
                MessageBox.Show("从单元格[G1]向下黏贴需要插入的数据，[G1]单元格不能为空！", "无待插入数据", MessageBoxButtons.OK);
                return;
            }
            string tbnm = PblcDBOPT.GetString(sheet.Cells[1, 1]);
            if (MessageBox.Show("是否将数据插入表 " + tbnm + " 中？", "数据插入前提示", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return;
            }
            int lastcol = sheet.Cells[1, 16384].End[Excel.XlDirection.xlToLeft].Column;
            int tcot = lastcol - 6;
            DataTable head = pb.GetData("SELECT * FROM " + tbnm + " WHERE 1 = 0", "", "");
            if (head.Columns.Count != tcot)
            {
                MessageBox.Show("待插入数据的列数不等于表中的字段数！", "数据规范性", MessageBoxButtons.OK);
                return;
            }
            int lastrow = 1;
            for (int c = 7; c <= lastcol; c++) lastrow = Math.Max(lastrow, sheet.Cells[1048576, c].End[Excel.XlDirection.xlUp].Row);
            if (lastrow < 2)
            {
                MessageBox.Show("没有可插入的数据！", "缺少数据", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            string[] names = new string[tcot];
            for (int j = 0; j < tcot; j++) names[j] = PblcDBOPT.GetString(sheet.Cells[1, 7 + j]).Trim();
            string sql = "INSERT INTO " + tbnm + " (" + string.Join(",", names.Select(n => PblcDBOPT.QuoteName(n))) + ") VALUES ("
                + string.Join(",", Enumerable.Range(0, tcot).Select(j => PblcDBOPT.ParamMark("p" + j))) + ")";
            object raw = sheet.Range[sheet.Cells[2, 7], sheet.Cells[lastrow, lastcol]].Value;
            object[,] values = raw as object[,] ?? new object[,] { { raw } };   //只有一个单元格时 Value 不是数组
            int n = 0;
            try
            {
                for (int i = values.GetLowerBound(0); i <= values.GetUpperBound(0); i++)
                {
                    object[] paras = new object[tcot * 2];
                    bool empty = true;
                    for (int j = 0; j < tcot; j++)
                    {
                        object v = values[i, values.GetLowerBound(1) + j];
                        if (v is string && ((string)v).Length == 0) v = null;
                        if (v != null) empty = false;
                        paras[2 * j] = PblcDBOPT.ParamMark("p" + j).TrimStart(':');
                        paras[2 * j + 1] = v;
                    }
                    if (empty) continue;
                    n += PblcDBOPT.ExecParams(sql, paras);
                    if (n % 500 == 0)
                    {
                        app.StatusBar = "已插入 " + n + " 条记录";
                        System.Windows.Forms.Application.DoEvents();
                    }
                }
            }
            catch (Exception ex)
            {
                app.StatusBar = "";
                MessageBox.Show(ex.Message + "\n已插入 " + n + " 条记录。", "插入出错", MessageBoxButtons.OK);
                return;
            }
            app.StatusBar = "";
            MessageBox.Show("数据插入完毕！共插入 " + n + " 条记录。", "插入进度", MessageBoxButtons.OK);
        }
    }
}
