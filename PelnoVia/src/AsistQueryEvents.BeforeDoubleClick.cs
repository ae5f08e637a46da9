/*
 * Handles a double-click on the assist query sheet. Double-clicking C2 or D2 clears the fill from
 * rows 3 to the last row of that column. Double-clicking a cell in that range with the expected
 * fill colour clears its fill and recomputes through TBAsistQuery or TBAsistQueryCSV, depending on
 * PblcVar.ComputeType and FolderComputeType. A non-empty numeric cell beyond the counted area
 * fetches details instead. PblcVar.Cancl is raised while this runs and lowered at the end.
 */
using System;
using Microsoft.Office.Interop.Excel;
using MySql.Data.MySqlClient;
using Oracle.ManagedDataAccess.Client;
using System.Data.SqlClient;

namespace PelnoVia
{
    partial class AsistQueryEvents
    {
        /// <summary>
        /// 双击EXCEL单元格后，判断状态并触发后续查询、返回动作：辅助查询的SQL配置区部分
        /// </summary>
        /// <param name="Target">单击单元格对象</param>
        /// <param name="Cancel">双击单元格功能取消，如果为 True，则双击单元格后，不再触发单元格编辑状态</param>
        public static void AsistQuery_BeforeDoubleClick(Range Target, ref bool Cancel)
        {
            PblcVar.Cancl = true;
            Microsoft.Office.Interop.Excel.Application app = Globals.ThisAddIn.Application;
            Worksheet asist_wks = app.ActiveSheet;
            // Rows 3 through lastrow bound both the reset loops and the column C and D hit ranges;
            // if lastrow is below 3 the loops do nothing.
            int lastrow = TBAsistQuery.GetLastrow(2, 1);
            //------以下是对点击单元格进行遍历处理
            if (Target.Address[0, 0].Equals("C2"))//第2列进行重置
            {
                for (int i = 3; i <= lastrow; i++)
                {
                    asist_wks.Cells[i, 3].Interior.Pattern = XlPattern.xlPatternNone;
                }
                // Setting Cancel stops Excel from entering in-cell edit mode on the header cell.
                Cancel = true;
            }
            else if (Target.Address[0, 0].Equals("D2"))//第3列进行重置
            {
                for (int i = 3; i <= lastrow; i++)
                {
                    asist_wks.Cells[i, 4].Interior.Pattern = XlPattern.xlPatternNone;
                }
                Cancel = true;
            }
            else if (app.Intersect(Target, asist_wks.Range[asist_wks.Cells[3, 3], asist_wks.Cells[lastrow, 3]]) != null)//第2列单元格进行选定
            {
                // Only a cell with this exact fill colour acts, and its fill is cleared before
                // recomputation runs; any other colour leaves Cancel false, so Excel starts
                // editing.
                if (Target.Interior.Color == 14470546)
                {
                    Target.Interior.Pattern = XlPattern.xlPatternNone;
                    // Any other ComputeType value clears the fill but recomputes nothing.
                    if (PblcVar.ComputeType.Equals("Mysql") || PblcVar.ComputeType.Equals("SqlServer") || PblcVar.ComputeType.Equals("Oracle"))
                    {
                        TBAsistQuery.ComputeRC();
                    }
                    else if (PblcVar.ComputeType.Equals("FolderPath"))
                    {
                        // For folder sources, the CSV engine is used when FolderComputeType is
                        // "Inn" or A1's text fails IsTxtCommal; otherwise the database-style
                        // engine is used.
                        if (PblcVar.FolderComputeType.Equals("Inn") || PblcDBOPT.IsTxtCommal(PblcDBOPT.GetString(asist_wks.Cells[1, 1])) == false)
                        {
                            TBAsistQueryCSV.ComputeRC();
                        }
                        else
                        {
                            TBAsistQuery.ComputeRC();
                        }
                    }
                    Cancel = true;
                }
            }
            else if (app.Intersect(Target, asist_wks.Range[asist_wks.Cells[3, 4], asist_wks.Cells[lastrow, 4]]) != null)//第3列单元格进行选定
            {
                // Column D checks its own colour value but otherwise follows the same steps as
                // column C.
                if (Target.Interior.Color == 11655853)
                {
                    Target.Interior.Pattern = XlPattern.xlPatternNone;
                    if (PblcVar.ComputeType.Equals("Mysql") || PblcVar.ComputeType.Equals("SqlServer") || PblcVar.ComputeType.Equals("Oracle"))
                    {
                        TBAsistQuery.ComputeRC();
                    }
                    else if (PblcVar.ComputeType.Equals("FolderPath"))
                    {
                        if (PblcVar.FolderComputeType.Equals("Inn") || PblcDBOPT.IsTxtCommal(PblcDBOPT.GetString(asist_wks.Cells[1, 1])) == false)
                        {
                            TBAsistQueryCSV.ComputeRC();
                        }
                        else
                        {
                            TBAsistQuery.ComputeRC();
                        }
                    }
                    Cancel = true;
                }
            }
            else if (PblcDBOPT.GetString(Target).Length > 0 && PblcDBOPT.IsNumeric(PblcDBOPT.GetString(Target)) && Target.Row > TBAsistQuery.ColCt() + 1 - 1 && Target.Column > TBAsistQuery.RowCt() + 7 - 1)//最后一列多行进行选定，返回上下行SQL字符串
            {
                if (PblcVar.ComputeType.Equals("Mysql") || PblcVar.ComputeType.Equals("SqlServer") || PblcVar.ComputeType.Equals("Oracle"))
                {
                    TBAsistQuery.GetDetail();
                }
                else
                {
                    // Any non-database ComputeType reaches here; Cancel is not set, so editing
                    // still starts after GetDetail.
                    if (PblcVar.FolderComputeType.Equals("Inn") || PblcDBOPT.IsTxtCommal(PblcDBOPT.GetString(asist_wks.Cells[1, 1])) == false)
                    {
                        TBAsistQueryCSV.GetDetail();
                    }
                    else
                    {
                        TBAsistQuery.GetDetail();
                    }
                }
            }
            // Cancl is lowered only when the method reaches its end, after every branch has run.
            PblcVar.Cancl = false;
            app.ScreenUpdating = true;
        }
    }
}
