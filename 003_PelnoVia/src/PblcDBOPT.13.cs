using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Oracle.ManagedDataAccess.Client;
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
            if (PblcVar.ComputeType.Equals("Mysql"))
            {
                return "`" + name.Replace("`", "``") + "`";
            }
            if (PblcVar.ComputeType.Equals("SqlServer"))
            {
                return "[" + name.Replace("]", "]]") + "]";
            }
            if (PblcVar.ComputeType.Equals("Oracle"))
            {
                return "\"" + name.Replace("\"", "\"\"") + "\"";
            }
            return name;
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

        /// <summary>第 i 个参数在 SQL 中的写法：Oracle 为 :pi，其余为 @pi（参数名同此）。</summary>
        internal static string ParamMark(int i)
        {
            return (PblcVar.ComputeType.Equals("Oracle") ? ":p" : "@p") + i;
        }

        /// <summary>在当前连接上执行带参数的查询，参数以 名称, 值 成对给出。</summary>
        internal static DataTable QueryWithParams(string sql, params object[] nameValues)
        {
            return QueryParams(sql, nameValues);
        }

        /// <summary>在当前连接上执行带参数的非查询语句（参数以 名称, 值 成对给出），返回受影响的行数。</summary>
        internal static int ExecParams(string sql, params object[] nameValues)
        {
            DbConnection c;
            if (PblcVar.ComputeType.Equals("Mysql"))
            {
                c = new MySqlConnection(Pblc.MysqlCnnStr(""));
            }
            else if (PblcVar.ComputeType.Equals("SqlServer"))
            {
                c = new SqlConnection(Pblc.SqlCnnStr(""));
            }
            else
            {
                c = new OracleConnection(Pblc.OracleCnnStr(""));
            }
            using (c)
            {
                c.Open();
                using (DbCommand cmd = c.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.CommandTimeout = PblcVar.commandTimeout;
                    for (int i = 0; i + 1 < nameValues.Length; i += 2)
                    {
                        DbParameter p = cmd.CreateParameter();
                        p.ParameterName = (string)nameValues[i];
                        p.Value = nameValues[i + 1] ?? DBNull.Value;
                        cmd.Parameters.Add(p);
                    }
                    return cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
