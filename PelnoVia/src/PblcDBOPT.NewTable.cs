using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    partial class PblcDBOPT
    {
        /// <summary>
        /// 创建新表（DBOPT 建表模板上的“创建新表”）。文件夹模式按 NewATableNow_FolderPath 建文件；
        /// 数据库模式读 SqlCelRibbon.NewATB_Click 画出的模板：D3 表名，第4行为表头，第5行起 C 列字段名、
        /// D 列数据类型、E 列允许为空（FALSE 为 NOT NULL），建好后 DBOPT 列出新表。
        /// </summary>
        public static void NewATableNow()
        {
            if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                NewATableNow_FolderPath();
                return;
            }
            if (!PblcVar.ComputeType.Equals("Mysql") && !PblcVar.ComputeType.Equals("SqlServer") && !PblcVar.ComputeType.Equals("Oracle"))
            {
                MessageBox.Show("请连接数据库！", "连接数据库", MessageBoxButtons.OK);
                return;
            }
            Excel.Worksheet sht = app.ActiveSheet;
            bool orcl = PblcVar.ComputeType.Equals("Oracle");
            List<string> flds = new List<string>();
            //完整性：字段从第5行往下，到空行或“创建新表”为止
            for (int r = 5; r < 1048576; r++)
            {
                string fld = GetString(sht.Cells[r, 3]);
                if (fld.Trim().Length == 0 || fld.Equals("创建新表"))
                {
                    break;
                }
                if (!fld.Equals(fld.Trim()))
                {
                    sht.Cells[r, 3].Value2 = fld.Trim();
                    fld = fld.Trim();
                }
                if (!pb.IsRegularWords(fld))
                {
                    MessageBox.Show("字段只可以输入汉字字母数字或下划线！", "字段不规范", MessageBoxButtons.OK);
                    return;
                }
                string typ = GetString(sht.Cells[r, 4]).Trim();
                if (typ.Length == 0)
                {
                    MessageBox.Show("检测到数据不完整", "完整性提示", MessageBoxButtons.OK);
                    return;
                }
                if (!Regex.IsMatch(typ, @"^[A-Za-z][A-Za-z0-9_ ]*(\(\s*(\d+|MAX)\s*(,\s*\d+\s*)?\))?$", RegexOptions.IgnoreCase))
                {
                    MessageBox.Show("数据类型 " + typ + " 不规范！", "数据类型不规范", MessageBoxButtons.OK);
                    return;
                }
                string nul = GetString(sht.Cells[r, 5]).Trim().ToUpper().Equals("FALSE") ? " NOT NULL" : " NULL";
                flds.Add(QuoteName(orcl ? fld.ToUpper() : fld) + " " + typ + nul);
            }
            if (flds.Count == 0)
            {
                MessageBox.Show("检测到数据不完整", "完整性提示", MessageBoxButtons.OK);
                return;
            }
            string tb = GetString(sht.Cells[3, 4]).Trim();
            if (tb.Length == 0)
            {
                MessageBox.Show("请填写表名！", "完整性提示", MessageBoxButtons.OK);
                return;
            }
            else if (!pb.IsRegularWords(tb))
            {
                MessageBox.Show("表名只可以输入汉字字母数字或下划线！", "表名不规范", MessageBoxButtons.OK);
                return;
            }
            if (orcl)
            {
                tb = tb.ToUpper();
            }
            pb.Strsql = "CREATE TABLE " + QuoteName(tb) + " (" + string.Join(", ", flds) + ")";
            if (pb.UpdateDB(pb.Strsql, "", "") < 0)
            {
                return;
            }
            // 清除模板，DBOPT 只列出新表
            sht.Range[sht.Cells[3, 1], sht.Cells[1048576, 16384]].Clear();
            GetTables(" AND TABLE_NAME ='" + tb + "'");
        }

        /// <summary>
        /// 复制表结构：DBOPT 活动行 A 列的表，按输入的新表名复制为一张空表（数据库为 Pblc2.CopyStruct，
        /// 文件夹模式为只有字段名行的同类型文件），之后 DBOPT 列出新表。
        /// </summary>
        public static void CopyStruct()
        {
            Excel.Worksheet sheet = app.ActiveWorkbook.Worksheets["DBOPT"];
            int row = app.ActiveCell.Row;
            string tb = GetString(sheet.Cells[row, 1]);
            if (row == 1 || tb.Length == 0)
            {
                MessageBox.Show("请选择一个待复制表结构的表！", "选择表", MessageBoxButtons.OK);
                return;
            }
            if (!pb.IsTablein(tb, "", ""))
            {
                MessageBox.Show("表 " + tb + " 不存在！", "表不存在", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            bool folder = PblcVar.ComputeType.Equals("FolderPath");
            string srcName = folder ? Path.GetFileNameWithoutExtension(tb) : tb;
            object answer = app.InputBox("请输入新表名：", "复制表结构", srcName + "_struct", Type: 2);
            if (answer is bool)
            {
                return; //取消
            }
            string newName = Convert.ToString(answer).Trim();
            string ext = "";
            if (folder)
            {
                // 没有写扩展名时沿用原表的类型
                ext = Path.GetExtension(newName).ToLower();
                if (ext.Equals(".csv") || ext.Equals(".txt"))
                {
                    newName = newName.Substring(0, newName.Length - 4);
                }
                else
                {
                    ext = Path.GetExtension(tb).ToLower();
                }
            }
            if (newName.Length == 0)
            {
                MessageBox.Show("请输入待生成的新表名", "新表名", MessageBoxButtons.OK);
                return;
            }
            if (!pb.IsRegularWords(newName))
            {
                MessageBox.Show("表名只可以输入汉字字母数字或下划线！", "表名不规范", MessageBoxButtons.OK);
                return;
            }
            newName += ext;
            if (pb.IsTablein(newName, "", ""))
            {
                MessageBox.Show("数据库中已存在表" + newName, "表已存在", MessageBoxButtons.OK);
                return;
            }
            if (folder)
            {
                DataTable dt = rd.CSVTODatatable3(PblcVar.Folder + tb, 0, pb.CsvEncoding());
                DataTrans.SaveDataTable(dt, tb, newName, true);
            }
            else
            {
                // Oracle 的表名不加引号时为大写
                if (PblcVar.ComputeType.Equals("Oracle"))
                {
                    newName = newName.ToUpper();
                }
                new Pblc2().CopyStruct(tb, newName);
            }
            GetTables(" AND TABLE_NAME ='" + newName + "'");
        }
    }
}
