using System;
using System.Data;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    partial class MoreFunc
    {
        /// <summary>
        //  数据插入开始（Mysql、SqlServer、Oracle）：把 InsertDt 模板上从 B5（忽略首行时从 B6）向下黏贴的数据
        //  按列的顺序插入 E3 中的表，每批 5000 行（参数化的 INSERT，ReadData.TableBatchToDB）
        /// </summary>
        public static void BegintoInsert()
        {
            Excel.Worksheet sheet = app.ActiveSheet;
            if (TestBeforeInsert())
            {
                return;
            }
            string tbname = PblcDBOPT.GetString(sheet.Cells[3, 5]);
            // 与 BegintoInsert_FolderPath 相同：第5行从 B 列起的列数即黏贴的字段数
            int fdnum = sheet.Cells[5, 16384].End[Excel.XlDirection.xlToLeft].Column - 1;
            DataTable dt2 = pb.GetData("SELECT * FROM " + PblcDBOPT.QuoteName(tbname) + " WHERE 1 = 0", "", "");
            if (dt2.Columns.Count != fdnum)
            {
                MessageBox.Show("待插入数据的列数不等于表中的字段数！", "数据规范性", MessageBoxButtons.OK);
                return;
            }
            Excel.Range rgt = sheet.UsedRange;
            if (PblcDBOPT.GetString(sheet.Range["h3"]).Equals("是"))
            {
                rgt = app.Intersect(rgt, sheet.Range[sheet.Range["B6"], sheet.Cells[1048576, 16384]]);
            }
            else
            {
                rgt = app.Intersect(rgt, sheet.Range[sheet.Range["B5"], sheet.Cells[1048576, 16384]]);
            }
            if (rgt != null)
            {
                rgt = app.Intersect(rgt, sheet.Range["B5"].CurrentRegion);
            }
            if (rgt == null)
            {
                MessageBox.Show("没有可插入的数据！", "缺少数据", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            string[] flds = new string[dt2.Columns.Count];
            DataTable dt = new DataTable();
            for (int j = 0; j < flds.Length; j++)
            {
                flds[j] = dt2.Columns[j].ColumnName;
                dt.Columns.Add(flds[j], typeof(object));
            }
            int clc = Math.Min(rgt.Columns.Count, flds.Length);
            int subnum = 5000;
            int csvf = (rgt.Rows.Count + subnum - 1) / subnum;
            int total = 0;
            try
            {
                for (int one = 1, lastpno; one <= csvf; one++)
                {
                    lastpno = Math.Min(one * subnum, rgt.Rows.Count);
                    object val = sheet.Range[rgt.Cells[(one - 1) * subnum + 1, 1], rgt.Cells[lastpno, clc]].Value;
                    object[,] varr = val as object[,];
                    if (varr == null)
                    {
                        varr = new object[,] { { val } };
                    }
                    int r0 = varr.GetLowerBound(0), c0 = varr.GetLowerBound(1);
                    for (int i = r0; i <= varr.GetUpperBound(0); i++)
                    {
                        DataRow dr = dt.NewRow();
                        for (int j = 0; j < clc; j++)
                        {
                            // 空单元格插入 NULL
                            object v = varr[i, c0 + j];
                            dr[j] = v == null || (v is string && ((string)v).Length == 0) ? DBNull.Value : v;
                        }
                        dt.Rows.Add(dr);
                    }
                    total += rd.TableBatchToDB(PblcDBOPT.QuoteName(tbname), dt, flds, QuotedNames(flds), "", "");
                    dt.Rows.Clear();
                    app.StatusBar = "已完成 " + Math.Round(((double)one) / ((double)csvf), 4).ToString("P");
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                app.StatusBar = "";
                MessageBox.Show("已插入 " + total + " 行，插入出错：" + ex.Message, "插入进度", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            MessageBox.Show("数据插入完毕！", "插入进度", MessageBoxButtons.OK);
            app.StatusBar = "";
        }

        private static string[] QuotedNames(string[] flds)
        {
            string[] q = new string[flds.Length];
            for (int i = 0; i < flds.Length; i++)
            {
                q[i] = PblcDBOPT.QuoteName(flds[i]);
            }
            return q;
        }

        /// <summary>
        /// 插入前检查 InsertDt 画出的模板：E3 要填写存在的表名，B5 起要黏贴了数据。不可插入时提示并返回 true。
        /// </summary>
        private static bool TestBeforeInsert()
        {
            Excel.Worksheet sheet = app.ActiveSheet;
            string tbname = PblcDBOPT.GetString(sheet.Cells[3, 5]);
            if (tbname.Length == 0)
            {
                MessageBox.Show("请在E3中填写要插入的表名！", "插入记录", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return true;
            }
            if (!pb.IsTablein(tbname, "", ""))
            {
                MessageBox.Show(tbname + " 不存在！", "插入记录", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return true;
            }
            string b5 = PblcDBOPT.GetString(sheet.Range["B5"]);
            if (b5.Length == 0 || b5.Equals("黏贴数据 ..."))
            {
                MessageBox.Show("请从B5向下黏贴要插入的数据！", "缺少数据", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return true;
            }
            return false;
        }
    }
}
