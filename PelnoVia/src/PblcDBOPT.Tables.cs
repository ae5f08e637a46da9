using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    partial class PblcDBOPT
    {
        /// <summary>
        /// 获取表清单：DBOPT 的 A 列从第2行起列出当前连接的表（文件夹模式为其中的 CSV/TXT 文件），
        /// filter 为调用方给出的条件尾，如 " AND TABLE_NAME ='x'"；顺序按 B1 的排序规则。
        /// </summary>
        public static void GetTables(string filter)
        {
            ListTables(filter, null);
        }

        /// <summary>
        /// 表筛选：只列出表名与 pattern 相符的表（LIKE 模式，% 与 _ 为通配符，不区分大小写，值作为参数传入）。
        /// </summary>
        public static void GetTablesLike(string pattern)
        {
            ListTables("", pattern);
        }

        private static void ListTables(string filter, string like)
        {
            if (PblcVar.ComputeType.Equals(""))
            {
                MessageBox.Show("请连接数据库！", "连接数据库", MessageBoxButtons.OK);
                return;
            }
            if (!IsWorksheetIn("DBOPT"))
            {
                return;
            }
            filter = (filter ?? "").Trim();
            if (filter.Length > 0)
            {
                filter = " " + filter;
            }
            Excel.Worksheet sheet = app.ActiveWorkbook.Worksheets["DBOPT"];
            // B1 排序规则：表名升序（默认）或表名降序
            bool desc = GetString(sheet.Cells[1, 2]).Equals("表名降序");
            List<string> names = new List<string>();
            if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                DataTable files = new DataTable();
                files.Columns.Add("TABLE_NAME", typeof(string));
                foreach (string f in TableCopy.TableNames("FolderPath", ""))
                {
                    files.Rows.Add(f);
                }
                // 条件尾按 DataTable 的筛选表达式解释（TABLE_NAME ='x' 等），文件名不区分大小写
                string rowFilter = Regex.Replace(filter, @"^\s*AND\s+", "", RegexOptions.IgnoreCase);
                Regex likeRx = like == null ? null : new Regex("^" + Regex.Escape(like).Replace("%", ".*").Replace("_", ".") + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                foreach (DataRow r in files.Select(rowFilter))
                {
                    string n = Convert.ToString(r[0]);
                    if (likeRx == null || likeRx.IsMatch(n))
                    {
                        names.Add(n);
                    }
                }
                names.Sort(StringComparer.OrdinalIgnoreCase);
                if (desc)
                {
                    names.Reverse();
                }
            }
            else
            {
                string para = PblcVar.ComputeType.Equals("Oracle") ? ":tb" : "@tb";
                string sql;
                if (PblcVar.ComputeType.Equals("Mysql"))
                {
                    sql = "SELECT TABLE_NAME FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE()";
                }
                else if (PblcVar.ComputeType.Equals("SqlServer"))
                {
                    sql = "SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE = 'BASE TABLE'";
                }
                else
                {
                    sql = "SELECT TABLE_NAME FROM USER_TABLES WHERE 1 = 1";
                }
                sql += filter;
                if (like != null)
                {
                    sql += " AND UPPER(TABLE_NAME) LIKE UPPER(" + para + ")";
                }
                sql += " ORDER BY TABLE_NAME" + (desc ? " DESC" : "");
                DataTable dt = like == null ? QueryParams(sql) : QueryParams(sql, para.TrimStart(':'), like);
                foreach (DataRow r in dt.Rows)
                {
                    names.Add(Convert.ToString(r[0]));
                }
            }

            bool bolScreenUpdating = app.ScreenUpdating;
            app.ScreenUpdating = false;
            if (app.ActiveSheet != sheet)
            {
                sheet.Activate();
            }
            // 清除原表清单及其选项（A..G 列，第2行起）
            sheet.Range[sheet.Cells[2, 1], sheet.Cells[sheet.Rows.Count, 7]].Clear();
            if (names.Count > 0)
            {
                object[,] ary = new object[names.Count, 1];
                for (int i = 0; i < names.Count; i++)
                {
                    ary[i, 0] = names[i];
                }
                sheet.Range[sheet.Cells[2, 1], sheet.Cells[names.Count + 1, 1]].Value = ary;
                DrawTb();
            }
            sheet.Range["A:A"].EntireColumn.AutoFit();
            app.ScreenUpdating = bolScreenUpdating;
        }

        /// <summary>
        /// 添加结果表：名为 sheetName 的工作表已有时清空后使用，没有时添加在最后；之后它成为活动工作表。
        /// </summary>
        public static void AddTable(string sheetName)
        {
            Excel.Workbook book = app.ActiveWorkbook;
            if (!IsWorksheetIn(sheetName))
            {
                AddATable(sheetName);
            }
            Excel.Worksheet sheet = book.Worksheets[sheetName];
            sheet.Activate();
            sheet.Cells.Clear();
        }

        /// <summary>
        /// 查看行数：DBOPT 活动行 A 列的表的记录数。
        /// </summary>
        public static void ViewRows()
        {
            Excel.Worksheet sheet = app.ActiveWorkbook.Worksheets["DBOPT"];
            string TableName = GetString(sheet.Cells[app.ActiveCell.Row, 1]);
            if (!pb.IsTablein(TableName, "", ""))
            {
                MessageBox.Show("表 " + TableName + " 不存在！", "表不存在", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            long count;
            if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                // 首行为字段名
                count = Math.Max(0, rd.CountTB(PblcVar.Folder + TableName) - 1);
            }
            else
            {
                if (!Regex.IsMatch(TableName, @"^[\w.$#]+$")) //表名只允许标识符字符
                {
                    MessageBox.Show("表名 " + TableName + " 无效！", "表名无效", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                pb.Strsql = "SELECT COUNT(*) FROM " + TableName;
                count = Convert.ToInt64(pb.GetData(pb.Strsql, "", "").Rows[0][0]);
            }
            MessageBox.Show("表 " + TableName + " 共有 " + count + " 行记录。", "查看行数", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// 查看表结构：DBOPT 活动行 A 列的表的字段写入 TableStructure 工作表：字段名、数据类型、长度、允许为空。
        /// 双击 B 列把长度并入字符类型（Ass_BeforeDoubleClick）。
        /// </summary>
        public static void TableStructure()
        {
            Excel.Worksheet sheet = app.ActiveWorkbook.Worksheets["DBOPT"];
            string sTable = GetString(sheet.Cells[app.ActiveCell.Row, 1]);
            if (!pb.IsTablein(sTable, "", ""))
            {
                MessageBox.Show("表 " + sTable + " 不存在！", "表不存在", MessageBoxButtons.OK);
                return;
            }
            DataTable rSource;
            if (PblcVar.ComputeType.Equals("Mysql"))
            {
                rSource = QueryParams("SELECT COLUMN_NAME, DATA_TYPE, CHARACTER_MAXIMUM_LENGTH, IS_NULLABLE FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = @tb ORDER BY ORDINAL_POSITION", "@tb", sTable);
            }
            else if (PblcVar.ComputeType.Equals("SqlServer"))
            {
                rSource = QueryParams("SELECT COLUMN_NAME, DATA_TYPE, CHARACTER_MAXIMUM_LENGTH, IS_NULLABLE FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @tb ORDER BY ORDINAL_POSITION", "@tb", sTable);
            }
            else
            {
                rSource = QueryParams("SELECT COLUMN_NAME, DATA_TYPE, DATA_LENGTH, NULLABLE FROM USER_TAB_COLUMNS WHERE TABLE_NAME = :tb OR TABLE_NAME = UPPER(:tb2) ORDER BY COLUMN_ID", "tb", sTable, "tb2", sTable);
            }
            app.ScreenUpdating = false;
            AddTable("TableStructure");
            // AddTable changes the active sheet, so the reference is fetched again.
            sheet = app.ActiveSheet;
            object[,] rRange = new object[rSource.Rows.Count + 1, 4];
            string[] heads = new string[] { "字段名", "数据类型", "长度", "允许为空" };
            for (int j = 0; j < 4; j++) rRange[0, j] = heads[j];
            for (int i = 0; i < rSource.Rows.Count; i++)
            {
                rRange[1 + i, 0] = Convert.ToString(rSource.Rows[i][0]);
                rRange[1 + i, 1] = Convert.ToString(rSource.Rows[i][1]).ToUpper();
                rRange[1 + i, 2] = Convert.ToString(rSource.Rows[i][2]);
                string nullable = Convert.ToString(rSource.Rows[i][3]).ToUpper();
                rRange[1 + i, 3] = (nullable.Equals("YES") || nullable.Equals("Y")) ? "TRUE" : "FALSE";
            }
            sheet.Range[sheet.Cells[1, 1], sheet.Cells[rSource.Rows.Count + 1, 4]].Value = rRange;
            Adjustcolumns(1);
            sheet.Range["A1"].CurrentRegion.Borders.LineStyle = 1;
            sheet.Range["a1:d1"].Interior.Color = 6750156;
            sheet.Range["a1:d1"].EntireColumn.AutoFit();
            sheet.BeforeDoubleClick -= Ass_BeforeDoubleClick;
            sheet.BeforeDoubleClick += Ass_BeforeDoubleClick;
            app.ScreenUpdating = true;
        }

        /// <summary>
        /// 查询当前表（G1，或表行 F 列“SQL查询”）：打开 SQL 语句窗口并写好该表的查询语句。
        /// G1 时当前表为之前选中的表行（PblcVar.SlctAdd）。
        /// </summary>
        public static void SQLQuery()
        {
            Excel.Worksheet sheet = app.ActiveWorkbook.Worksheets["DBOPT"];
            Excel.Range cell = app.ActiveCell;
            if (cell.Row == 1 && PblcVar.SlctAdd.Length > 0)
            {
                cell = sheet.Range[PblcVar.SlctAdd];
            }
            string TableName = GetString(sheet.Cells[cell.Row, 1]);
            if (cell.Row == 1 || TableName.Length == 0)
            {
                MessageBox.Show("请选择一个待查询的表！", "选择表", MessageBoxButtons.OK);
                new TableFilter().Show();
                return;
            }
            string sql;
            if (PblcVar.ComputeType.Equals("SqlServer"))
            {
                sql = "SELECT TOP 1000 * FROM " + TableName;
            }
            else if (PblcVar.ComputeType.Equals("Oracle"))
            {
                sql = "SELECT * FROM " + TableName + " WHERE ROWNUM <= 1000";
            }
            else if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                sql = "SELECT TOP 1000 * FROM [" + TableName + "]";
            }
            else
            {
                sql = "SELECT * FROM " + TableName + " LIMIT 1000";
            }
            Form open = Application.OpenForms["ExcuteSql"];
            if (open != null)
            {
                open.Close();
            }
            new ExcuteSql { SqlText = sql }.Show();
        }

        public static bool IsNumeric(string text)
        {
            double d;
            return !string.IsNullOrEmpty(text) && double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d);
        }
    }
}
