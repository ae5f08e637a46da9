/*
 * Builds a grouped query from the settings on the "AsistQuery" sheet, runs it, and writes the
 * result from column G onward. Rows 3 to the last row list field names in column A. A row whose
 * column C fill is 14470546 becomes a GROUP BY column, and a row with a compute type in column E
 * wraps its field in that aggregate. The SQL shape depends on PblcVar.ComputeType, the table name
 * comes from A1, and GetWhereStr adds the filter. The resulting DataTable becomes a recordset that
 * is pasted under its field names, and a total row is added for SUM or COUNT.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Office.Tools;
using Microsoft.Office.Interop.Excel;
using System.Data;
using System.Windows.Forms;
using Microsoft.Office.Core;
using System.Drawing;

namespace PelnoVia
{
    partial class TBAsistQuery
    {
        public static void ComputeOnlyRow()
        {
            Workbook wb = app.ActiveWorkbook;
            Worksheet wSheet = wb.Worksheets["AsistQuery"];
            ConfigMethod.ReviseAppsetting("AssistCmpType", "行计算", true);
            int maxrow = GetLastrow(2, 1);
            string colum = "";                              //需要行计算的列加在这个变量
            string computecol = "";                         //需要行计算的公式加在这个变量
            string fields = "";
            string pfield = "";
            for (int i = 3; i <= maxrow; i++)
            {
                if (wSheet.Cells[i, 3].Interior.Color == 14470546)
                {
                    colum += wSheet.Cells[i, 1].Value + ",";   //获取要行计算的列
                }
                if (GetComputeType(wSheet.Cells[i, 5].Value).Length > 0)
                {
                    fields = PblcDBOPT.GetString(wSheet.Cells[i, 1]);
                    pfield = GetComputeType(PblcDBOPT.GetString(wSheet.Cells[i, 5]));
                    // Each aggregate is appended as type(field) plus a comma, while pfield and
                    // fields keep only the last row's values for later alias use.
                    computecol += pfield + "(" + fields + "),";
                }
            }
            if (colum.Length > 0)                           //说明已选择了行计算选项
            {
                app.ScreenUpdating = false;
                // Clears everything from column G to Excel's last column and row so that no cells
                // from an earlier result remain.
                wSheet.Range[wSheet.Cells[1, 7], wSheet.Cells[1048576, 16384]].Clear();
                // Drops the trailing comma left by the loop, e.g. "A,B," becomes "A,B".
                colum = colum.Substring(0, colum.Length - 1);
                if (computecol.Length > 0)
                {
                    computecol = computecol.Substring(0, computecol.Length - 1);
                    if (PblcVar.ComputeType.Equals("Mysql"))    //数据源类型为Mysql
                        pb.Strsql = "SELECT " + colum + "," + computecol + " FROM " + PblcDBOPT.GetString(wSheet.Cells[1, 1]) + GetWhereStr() + " GROUP BY " + colum;
                    else
                        if (PblcVar.ComputeType.Equals("SqlServer")||PblcVar.ComputeType.Equals ("FolderPath"))     //数据源类型为SqlServer
                        pb.Strsql = "SELECT " + colum + "," + computecol + " AS " + pfield + "_" + fields + " FROM " + PblcDBOPT.GetString(wSheet.Cells[1, 1]) + GetWhereStr() + " GROUP BY " + colum;
                    else
                        if (PblcVar.ComputeType.Equals("Oracle"))    //数据源类型为Oracle
                        pb.Strsql = "SELECT " + colum + "," + computecol + " FROM " + PblcDBOPT.GetString(wSheet.Cells[1, 1]) + GetWhereStr() + " GROUP BY " + colum; //假设Oracle支力 group by 
                }
                else
                    pb.Strsql = "SELECT " + colum  + " FROM " + wSheet.Cells[1, 1].Value +GetWhereStr() + " GROUP BY " + colum ;   //假设Access
                System.Data.DataTable dt=null;
                try
                {
                    dt = pb.GetData(pb.Strsql, "", "");
                    // 1048574 data rows plus the header row and the total row fill exactly Excel's
                    // 1048576 rows.
                    if (dt.Rows.Count > 1048574)                //超过1048574行表格就不太灵便了，将结果保存到本地
                    {
                        DialogResult result = MessageBox.Show("表格超出了Excel的容量限制！是否将其保存在本地？", "表格过大", MessageBoxButtons.YesNo);
                        if (result == DialogResult.Yes)
                            SavetoLocal(dt);
                        pb.CloseOdbc();
                        ChangeTargetColor();
                        app.ScreenUpdating = true;
                        return;
                    }
                    else
                        pb.rs=DataTableQuery.DataTableToRecordset(dt);
                }
                catch(Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    app.ScreenUpdating = true;
                    return;
                }
                // GetRows(-1) reads every record and leaves the cursor at the end, so MoveFirst is
                // needed before CopyFromRecordset.
                object[,] objaryReturn = (object[,])pb.rs.GetRows(-1);
                pb.rs.MoveFirst();
                for (int i = 0; i < pb.rs.Fields.Count; i++)
                    wSheet.Cells[1, 7 + i].Value = pb.rs.Fields[i].Name;
                wSheet.Cells[2, 7].CopyFromRecordset(pb.rs);
                // GetUpperBound is the count minus one, e.g. "A,B" gives 1, so the first aggregate
                // column sits at 7 + colcount + 1.
                int colcount = colum.Split(new char[] { ',' }).GetUpperBound(0);    //要行计算的列数
                // Only the start of computecol is tested, so the first aggregate decides whether a
                // total is written; the length check protects Substring(0, 5).
                if (computecol.Length >= 5 && (computecol.Trim().Substring(0, 3).Equals("SUM") || computecol.Trim().Substring(0, 5).Equals("COUNT")))      //要行计算的字段
                {
                    int unm = 0;
                    // Uses the lowest filled row across all group columns as the last data row.
                    for (int i = 0; i <= colcount; i++) unm = Math.Max(unm, wSheet.Cells[1048576, 7 + i].End[XlDirection.xlUp].Row);      //由于没有返回全部记录，须重新计算Sum
                    wSheet.Range[wSheet.Cells[unm + 1, 7], wSheet.Cells[unm + 1, 7 + colcount]].Value = "合计";
                    // Sums only the first aggregate column, from row 2 down to that last data row.
                    wSheet.Cells[unm + 1, 7 + colcount+1].Value = app.WorksheetFunction.Sum(wSheet.Range[wSheet.Cells[2, 7 + colcount +1], wSheet.Cells[unm, 7 + colcount+1]]); ;
                }
                wSheet.Range[wSheet.Cells[1, 7], wSheet.Cells[1, 7 + pb.rs.Fields.Count - 1]].Interior.Color = 14470546;
                pb.CloseOdbc();
                AdjustCols(1);
            }
            else
            {
                // With no group column selected, the output area is only cleared.
                wSheet.Range[wSheet.Cells[1, 7], wSheet.Cells[1048576, 16384]].Clear();
            }
            app.ScreenUpdating = true;
        }
    }
}
