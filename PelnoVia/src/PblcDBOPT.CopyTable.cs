using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    partial class PblcDBOPT
    {
        /// <summary>
        /// 同库复制：把 DBOPT 活动行 A 列的表复制到原数据库，新表名为原表名+“_dup”（文件夹中为 x_dup.csv / x_dup.txt），
        /// 然后把新表加入 DBOPT 表清单。
        /// </summary>
        public static void CopyTable()
        {
            Worksheet sheet = app.ActiveWorkbook.Worksheets["DBOPT"];
            string tb = GetString(sheet.Cells[app.ActiveCell.Row, 1]).Trim();
            if (tb.Length == 0)
            {
                MessageBox.Show("请选择一个待复制的表！", "选择表", MessageBoxButtons.OK);
                return;
            }
            string newTB;
            if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                string ext = Path.GetExtension(tb);
                newTB = tb.Substring(0, tb.Length - ext.Length) + "_dup" + ext;
            }
            else if (PblcVar.ComputeType.Equals("Oracle"))
            {
                newTB = (tb + "_dup").ToUpper();
            }
            else
            {
                newTB = tb + "_dup";
            }
            if (PblcVar.ComputeType.Equals("FolderPath") ? pb.IsTablein(newTB, "", "") : TableCopy.Exists(PblcVar.ComputeType, "", QuoteName(PblcVar.ComputeType, newTB)))
            {
                MessageBox.Show("数据库中已存在表" + newTB, "表已存在", MessageBoxButtons.OK);
                return;
            }
            string src = QuoteName(PblcVar.ComputeType, tb);
            string dst = QuoteName(PblcVar.ComputeType, newTB);
            int ok = 0;
            if (PblcVar.ComputeType.Equals("Mysql"))
            {
                // LIKE 保留主键、索引与自增属性
                ok = pb.UpdateDB("CREATE TABLE " + dst + " LIKE " + src, "", "");
                if (ok >= 0) ok = pb.UpdateDB("INSERT INTO " + dst + " SELECT * FROM " + src, "", "");
            }
            else if (PblcVar.ComputeType.Equals("SqlServer"))
            {
                ok = pb.UpdateDB("SELECT * INTO " + dst + " FROM " + src, "", "");
            }
            else if (PblcVar.ComputeType.Equals("Oracle"))
            {
                ok = pb.UpdateDB("CREATE TABLE " + dst + " AS SELECT * FROM " + src, "", "");
            }
            else if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                File.Copy(PblcVar.Folder + tb, PblcVar.Folder + newTB);
            }
            if (ok < 0) return;
            GetTables(" AND TABLE_NAME ='" + newTB + "'");
        }
    }
}
