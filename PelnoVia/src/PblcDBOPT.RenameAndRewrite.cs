using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    partial class PblcDBOPT
    {
        /// <summary>
        /// 修改表名：DBOPT 活动行 A 列的表改名。新表名在输入框中填写（默认为原表名）；
        /// 文件夹模式下重命名文件（新表名不带 .csv/.txt 时沿用原扩展名）。完成后 DBOPT 只列出新表。
        /// </summary>
        public static void ReNameTB()
        {
            Excel.Worksheet sheet = app.ActiveWorkbook.Worksheets["DBOPT"];
            int row = app.ActiveCell.Row;
            string oldName = GetString(sheet.Cells[row, 1]);
            if (row < 2 || oldName.Length == 0)
            {
                MessageBox.Show("请选择一个需要修改表名的表！", "选择表", MessageBoxButtons.OK);
                return;
            }
            object answer = app.InputBox("请输入表 " + oldName + " 的新表名：", "修改表名", oldName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, 2);
            if (answer is bool)//取消
            {
                return;
            }
            string newName = Convert.ToString(answer).Trim();
            if (newName.Length == 0)
            {
                MessageBox.Show("新表名不能为空！", "修改表名", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                string ext = Path.GetExtension(oldName);
                if (!newName.ToUpper().EndsWith(".CSV") && !newName.ToUpper().EndsWith(".TXT"))
                {
                    newName += ext;
                }
            }
            if (newName.Equals(oldName))
            {
                return;
            }
            if (pb.IsTablein(newName, "", ""))
            {
                MessageBox.Show("表 " + newName + " 已经存在，请换一个表名！", "修改表名", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            RenameTable(oldName, newName);
            GetTables(" AND TABLE_NAME ='" + newName.Replace("'", "''") + "'");
            MessageBox.Show("已经将表 " + oldName + " 修改为 " + newName, "修改表名", MessageBoxButtons.OK);
        }

        /// <summary>表 oldName 改名为 newName；文件夹模式下重命名文件。</summary>
        internal static void RenameTable(string oldName, string newName)
        {
            if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                File.Move(PblcVar.Folder + oldName, PblcVar.Folder + newName);
            }
            else if (PblcVar.ComputeType.Equals("SqlServer"))
            {
                ExecParams("EXEC sp_rename @old, @new", "@old", oldName, "@new", newName);
            }
            else
            {
                // Mysql 与 Oracle 同一语句；Oracle 的新表名为普通标识符时不加引号（按 Oracle 规则转为大写）
                ExecParams("ALTER TABLE " + QuoteName(oldName) + " RENAME TO " + QuoteNewName(newName));
            }
        }

        /// <summary>
        /// 文件夹模式：把表 tb 按批读出（ReadBatch），每批经 change 修改后写入 outTb（DataTrans，第一批新建文件并写字段名行），
        /// 进度显示在 frm 的标题上。
        /// </summary>
        internal static void RewriteCsvTable(string tb, string outTb, Action<DataTable> change, Form frm)
        {
            int total = rd.CountTB(PblcVar.Folder + tb);
            DataTable dt = rd.CSVTODatatable3(PblcVar.Folder + tb, 0, pb.CsvEncoding());
            int lines = pb.GetBatchDt(dt);
            string title = frm.Text;
            int m = 0;
            bool first = true;
            try
            {
                dt = ReadBatch.CSVBatchTODT(PblcVar.Folder + tb, lines, pb.CsvEncoding(), true);
                while (first || dt.Rows.Count > 0)
                {
                    change(dt);
                    DataTrans.SaveDataTable(dt, tb, outTb, first);
                    first = false;
                    m++;
                    decimal a = Convert.ToDecimal(m * lines * ReadBatch.BatchMultiplier);
                    if (a > total)
                    {
                        a = total;
                    }
                    frm.Text = title + "-" + (total == 0 ? 1 : a / total).ToString("0.00%");
                    Application.DoEvents();
                    dt = ReadBatch.CSVBatchTODT(PblcVar.Folder + tb, lines, pb.CsvEncoding(), false);
                }
            }
            finally
            {
                ReadBatch.CloseRead();
                frm.Text = title;
            }
        }

        /// <summary>按当前数据源给表名或字段名加引号：Mysql `x`，SqlServer [x]，Oracle "x"；文件夹模式不变。</summary>
        internal static string QuoteName(string name)
        {
            if (PblcVar.ComputeType.Equals("Mysql") || PblcVar.ComputeType.Equals("SqlServer") || PblcVar.ComputeType.Equals("Oracle"))
            {
                return QuoteName(PblcVar.ComputeType, name);
            }
            return name;
        }

        /// <summary>按类型给表名或字段名加引号：Mysql `x`，SqlServer [x]，Oracle "x"，文件夹 [x]。</summary>
        internal static string QuoteName(string typ, string name)
        {
            switch (typ)
            {
                case "Mysql":
                    return "`" + name.Replace("`", "``") + "`";
                case "Oracle":
                    return "\"" + name.Replace("\"", "\"\"") + "\"";
                default:
                    return "[" + name.Replace("]", "]]") + "]";
            }
        }

        /// <summary>用户填写的新名称：Oracle 中的普通标识符不加引号，其余同 QuoteName。</summary>
        internal static string QuoteNewName(string name)
        {
            if (PblcVar.ComputeType.Equals("Oracle") && Regex.IsMatch(name, @"^[A-Za-z][\w$#]*$"))
            {
                return name;
            }
            return QuoteName(name);
        }

        /// <summary>SQL 中参数 name 的写法：Oracle 为 :name，其它为 @name（表名、字段名的引号见 QuoteName）。</summary>
        internal static string ParamMark(string name)
        {
            return (PblcVar.ComputeType.Equals("Oracle") ? ":" : "@") + name;
        }

        /// <summary>
        /// 在当前连接上执行带参数的查询，参数以 名称, 值 成对给出；名称原样交给驱动，
        /// 即 Mysql、SqlServer 为 @名称，Oracle 为不带冒号的名称（ParamMark(名称).TrimStart(':')）。
        /// </summary>
        internal static DataTable QueryParams(string sql, params object[] nameValues)
        {
            return RunParams(sql, nameValues, cmd =>
            {
                DataTable dt = new DataTable();
                using (DbDataReader r = cmd.ExecuteReader())
                {
                    dt.Load(r);
                }
                return dt;
            });
        }

        /// <summary>在当前连接上执行带参数的非查询语句（参数同 QueryParams），返回受影响的行数。</summary>
        internal static int ExecParams(string sql, params object[] nameValues)
        {
            return RunParams(sql, nameValues, cmd => cmd.ExecuteNonQuery());
        }

        // 在当前连接上打开连接，建好带参数的命令交给 run
        private static T RunParams<T>(string sql, object[] nameValues, Func<DbCommand, T> run)
        {
            using (DbConnection c = Pblc.NewConnection(PblcVar.ComputeType, ""))
            {
                c.Open();
                using (DbCommand cmd = Pblc.NewCommand(c, sql, nameValues))
                {
                    return run(cmd);
                }
            }
        }
    }
}
