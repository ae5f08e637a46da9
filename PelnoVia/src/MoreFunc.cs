/*
 * Static handlers for Office command bar buttons, mostly opening modeless forms, plus three that
 * act on the active worksheet. InsertDt lays out an insert template: the table name goes in E3, an
 * ignore-first-row choice in H3, and data is pasted from B5. BegintoInsert_FolderPath then reads
 * that template and appends the pasted rows to the CSV file of that name under PblcVar.Folder.
 * DropTB drops the table named in column A of the active row. All of them share the static Excel
 * application and helper objects below.
 */
using Microsoft.Office.Core;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;

namespace PelnoVia
{
    partial class MoreFunc
    {
        /// <summary>
        /// 引用Excel对象
        /// </summary>
        public static Excel.Application app = Globals.ThisAddIn.Application;
        /// <summary>
        /// 引用公共类对象
        /// </summary>
        public static Pblc pb = new Pblc();
        /// <summary>
        /// Used here only to read the target CSV back, so its column count can be checked before
        /// appending.
        /// </summary>
        public static ReadData rd = new ReadData();
        /// <summary>
        //  数据比对
        /// </summary>
        private static void TablesMatch(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            // Show opens the form modelessly, so the handler returns at once and Excel stays
            // usable; the same applies to every form-opening handler below.
            FieldsMatch fm = new FieldsMatch();
            fm.Show();
        }
        /// <summary>
        //  数据导入导出
        /// </summary>
        private static void DataMove(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            DBCopy2 dp = new DBCopy2();
            dp.Show();
        }
        /// <summary>
        //  数据包浏览
        /// </summary>
        private static void ViewCSV(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            ViesCSVFiles vc = new ViesCSVFiles();
            vc.Show();

        }
        /// <summary>
        //  数据重新取值
        /// </summary>
        private static void SDataClear(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            GetDataCleared gdc = new GetDataCleared();
            gdc.Show();
        }
        /// <summary>
        //  数据加载到本地数据库
        /// </summary>
        private static void LoadDataLocal(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            LoadDataToDB ldd = new LoadDataToDB();
            ldd.Show();
        }
        /// <summary>
        //  数据插入
        /// </summary>
        private static void InsertData(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            InsertDt();
        }
        /// <summary>
        /// The sheet layout built here is what BegintoInsert_FolderPath later reads: the table name
        /// in E3, the ignore-first-row choice in H3, and data from B5.
        /// </summary>
        public static void InsertDt()
        {
            Excel.Worksheet sheet = app.ActiveSheet;

            Excel.Range atv = app.ActiveCell;
            // The table name is read from column A of the active row before the clear below, which
            // would otherwise erase it whenever that row is 2 or lower.
            string ftn = PblcDBOPT.GetString(sheet.Cells[atv.Row, 1]);
            // Clears everything from A2 to the last cell of the sheet, so only row 1 survives.
            sheet.Range[sheet.Range["a2"], sheet.Cells[1048576, 16384]].Clear();
            sheet.Range["B3"].Value = "从B5向下黏贴";
            sheet.Range["D3"].Value = "要插入的表名：";
            sheet.Range["A:F"].EntireColumn.AutoFit();
            sheet.Range["G:G"].EntireColumn.ColumnWidth = 10;
            DrawTable(sheet.Range["E3"]);
            DrawTable(sheet.Range["H3"]);
            DrawTable(sheet.Range["J3"]);
            sheet.Range["J3"].Value = "开始插入";
            sheet.Range["J3"].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
            sheet.Range["J3"].Interior.Color = 14281213;
            sheet.Range["G3"].Value = "忽略首行：";
            sheet.Range["H3"].Validation.Delete();
            // Restricts H3 to the two-item list; BegintoInsert_FolderPath compares it with "是" to
            // decide whether row 5 is skipped.
            sheet.Range["H3"].Validation.Add(Excel.XlDVType.xlValidateList, Excel.XlDVAlertStyle.xlValidAlertStop,
                Excel.XlFormatConditionOperator.xlBetween, "是,否", Type.Missing);
            sheet.Range["H3"].Value = "否";
            if (app.ActiveCell.Address[0, 0] != "F1")//表示工作表处于未选择状态，会误将“是否局点Sheet表”当作表名取值
            {
                sheet.Range["E3"].Value = ftn;
            }
            sheet.Range["B5"].Value = "黏贴数据 ...";
            sheet.Range["B5"].Select();
        }
        /// <summary>
        //  数据插入开始
        /// </summary>
        public static void BegintoInsert_FolderPath()
        {
            // TestBeforeInsert returning true means the insert must not proceed.
            Excel.Worksheet sheet = app.ActiveSheet;
            if (TestBeforeInsert())
            {
                return;
            }
            // Finds the last filled cell in row 5 by moving left from the sheet's final column,
            // then subtracts 1 because data starts in column B; e.g. headers in B5:F5 give column
            // 6, so fdnum = 5.
            int fdnum = sheet.Cells[5, 16384].End[Excel.XlDirection.xlToLeft].Column - 1;
            // Reads the existing CSV only to count its columns, which must match the pasted width.
            DataTable dt2 = rd.CSVTODatatable3(PblcVar.Folder + PblcDBOPT.GetString(sheet.Cells[3, 5]), 0, pb.CsvEncoding());
            if (dt2.Columns.Count != fdnum)//表示读取的csv包不是完整包
            {
                MessageBox.Show("待插入数据的列数不等于表中的字段数！", "数据规范性", MessageBoxButtons.OK);
                return;
            }
            string tbname = PblcDBOPT.GetString(sheet.Cells[3, 5]);
            Excel.Range rgt = sheet.UsedRange;
            if (PblcDBOPT.GetString(sheet.Range["h3"]).Equals("是"))
            {
                // With the first row ignored, the block starts at B6; otherwise at B5.
                rgt = app.Intersect(rgt, sheet.Range[sheet.Range["B6"], sheet.Cells[1048576, 16384]]);
            }
            else
            {
                rgt = app.Intersect(rgt, sheet.Range[sheet.Range["B5"], sheet.Cells[1048576, 16384]]);
            }
            if (rgt == null)
            {
                MessageBox.Show("没有可插入的数据！", "缺少数据", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            else
            {
                // Narrows further to the contiguous block around B5, so unrelated cells elsewhere
                // on the sheet are not appended.
                rgt = app.Intersect(rgt, sheet.Range["B5"].CurrentRegion);
            }
            if (rgt == null)
            {
                MessageBox.Show("没有可插入的数据！", "缺少数据", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            StringBuilder strb = new StringBuilder();
            ////*先判断最后一行是否是空行，csv包不常有空行,excel转csv包也不会出现这种情况->删除数据末尾换行符
            using (FileStream fs = new FileStream(PblcVar.Folder + tbname, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                // The loop body runs at most once because of the break; it only serves to skip an
                // empty file, which gets no leading newline.
                long flg = fs.Length;
                long flg2 = 0;
                while (flg > flg2)
                {
                    byte[] bts = new byte[1];
                    // Checks the file's last byte; if it is not a line feed, a "\n" is queued
                    // first so the first appended row starts on its own line. It sits only in the
                    // first batch because the buffer is cleared after each write.
                    fs.Seek(-1, SeekOrigin.End);
                    fs.Read(bts, 0, 1);
                    if (!Encoding.Default.GetString(bts, 0, 1).Equals("\n"))
                    {
                        strb.Append("\n");
                    }
                    break;
                }
            }
            string dest = ",";
            // Files that are not comma-separated use the shared PblcVar.delimiter characters as
            // the separator.
            if (!PblcDBOPT.IsTxtCommal(tbname))//for Hive
            {
                dest = new string(PblcVar.delimiter);
            }
            if (rgt.Cells.Count > 1)
            {
                int clc = rgt.Columns.Count;
                int subnum = 5000;
                // Ceiling division into batches of 5000 rows; e.g. 12000 rows gives csvf = 3,
                // covering rows 1–5000, 5001–10000 and 10001–12000.
                int csvf = (rgt.Rows.Count + subnum - 1) / subnum;
                string rwss = "";
                for (int one = 1, lastpno = rgt.Rows.Count; one <= csvf; one++)
                {
                    if (one * subnum > rgt.Rows.Count)//最后一批数据
                    {
                        lastpno = rgt.Rows.Count;
                    }
                    else
                    {
                        lastpno = one * subnum;
                    }
                    // Pulls one batch of values in a single call; the array is indexed from 1 in
                    // both dimensions, matching the loops below.
                    Array varr = PblcDBOPT.ValueArray(sheet.Range[rgt.Cells[(one - 1) * subnum + 1, 1], rgt.Cells[lastpno, clc]].Value);
                    for (int i = 1; i <= varr.GetLength(0); i++)
                    {
                        rwss = "";
                        for (int j = 1; j <= clc; j++)
                        {
                            rwss += varr.GetValue(i, j) + dest;
                        }
                        // Every value is followed by the delimiter, so the trailing one is cut
                        // off; AppendLine then ends the row with Environment.NewLine.
                        rwss = rwss.Substring(0, rwss.Length - dest.Length);
                        strb.AppendLine(rwss);
                    }
                    // Each batch is appended and the buffer emptied, so memory holds at most 5000
                    // rows at a time.
                    File.AppendAllText(PblcVar.Folder + tbname, strb.ToString(), pb.CsvEncoding());
                    strb.Clear();
                    // Progress is one/csvf rounded to four places and shown as a percentage; e.g.
                    // 1 of 3 gives 0.3333, shown as "33.33%".
                    app.StatusBar = "已完成 " + ((Math.Round(((double)one) / ((double)csvf), 4).ToString("P")) + "");
                    // Lets Excel repaint the status bar and process messages between batches.
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            else
            {
                // A single cell is appended as its bare value, without a line terminator after it.
                strb.Append(PblcDBOPT.GetString(rgt));
                File.AppendAllText(PblcVar.Folder + tbname, strb.ToString(), pb.CsvEncoding());
            }
            MessageBox.Show("数据插入完毕！", "插入进度", MessageBoxButtons.OK);
            app.StatusBar = "";

        }
        /// <summary>
        /// 绘制选框
        /// </summary>
        /// <param name="ran"></param>
        public static void DrawTable(Excel.Range ran)
        {
            // Draws all six border lines of the range as continuous; InsertDt uses it to frame its
            // input cells E3 and H3 and the J3 cell.
            ran.Borders[Excel.XlBordersIndex.xlEdgeLeft].LineStyle = Excel.XlLineStyle.xlContinuous;
            ran.Borders[Excel.XlBordersIndex.xlEdgeTop].LineStyle = Excel.XlLineStyle.xlContinuous;
            ran.Borders[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Excel.XlLineStyle.xlContinuous;
            ran.Borders[Excel.XlBordersIndex.xlEdgeRight].LineStyle = Excel.XlLineStyle.xlContinuous;
            ran.Borders[Excel.XlBordersIndex.xlInsideHorizontal].LineStyle = Excel.XlLineStyle.xlContinuous;
            ran.Borders[Excel.XlBordersIndex.xlInsideVertical].LineStyle = Excel.XlLineStyle.xlContinuous;
        }
        /// <summary>
        //  数据添加新字段
        /// </summary>
        private static void AddCols(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            AddFieldsN dp = new AddFieldsN();
            dp.Show();
        }
        /// <summary>
        //  删除表
        /// </summary>
        public static void DeleteTable(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            DropTB();
        }
        public static void DropTB()
        {
            Excel.Worksheet sheet = app.ActiveSheet;
            Excel.Range atv = app.ActiveCell;
            // As in InsertDt, the table name is taken from column A of the active cell's row.
            string ftn = PblcDBOPT.GetString(sheet.Cells[atv.Row, 1]);
            if (pb.IsTablein(ftn, "", ""))
            {
                if (MessageBox.Show("确定删除表 " + ftn + " 吗？", "删除提示", MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    // After the table is dropped, the worksheet row that listed it is removed as
                    // well; on Cancel nothing changes.
                    pb.DropTable(ftn, "", "");
                    atv.EntireRow.Delete();
                }
            }
            else
            {
                // A name that IsTablein does not find is reported and nothing is deleted.
                MessageBox.Show(ftn + " 不存在！", "操作提示", MessageBoxButtons.OK);
                return;
            }
        }
        /// <summary>
        //  删除多列
        /// </summary>
        private static void DeleteCol(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            DeleteCols dp = new DeleteCols();
            dp.Show();
        }
        /// <summary>
        //  数据去重
        /// </summary>
        private static void RemoveDup(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            RemoveDupc dp = new RemoveDupc();
            dp.Show();
        }
        /// <summary>
        //  修改表中字段名 
        /// </summary>
        private static void RenameTBCol(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            AlterFields dp = new AlterFields();
            dp.Show();
        }

    }
}
