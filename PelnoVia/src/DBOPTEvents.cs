/*
 * Turns single-cell selections on a worksheet laid out as a database tool into commands, so cells
 * act as toolbar buttons, action links and input pickers. DBOPT_SelectionChange matches the
 * clicked cell first by address for the row 1 toolbar and then by column and cell text, and calls
 * PblcDBOPT, MoreFunc and the query classes or opens forms. The shared PblcVar.ComputeType picks
 * between the database variants ("Mysql", "SqlServer", "Oracle") and "FolderPath". FindCell picks
 * the cell that receives a value clicked in column F. TestDBOPT recognises the sheet from its
 * toolbar labels and fill colours.
 */
using System;
using System.Linq;
using System.Text;
using Excel = Microsoft.Office.Interop.Excel;
using System.Data;
using MySql.Data.MySqlClient;
using Oracle.ManagedDataAccess.Client;
using PelnoVia.Properties;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace PelnoVia
{
    internal class DBOPTEvents
    {

        /// <summary>
        /// Set once by the static constructor. Every handler in this class reads the Excel
        /// application through this field.
        /// </summary>
        private static Excel.Application app;
        /// <summary>
        /// The workbook that was active when the class was first used. It stays fixed after that,
        /// even if the user switches workbooks.
        /// </summary>
        private static Excel.Workbook WB;

        static DBOPTEvents()
        {
            app = Globals.ThisAddIn.Application;
            WB = app.ActiveWorkbook;
        }

        /// <summary>
        /// Runs the action for the clicked cell. On every path except one, it ends by recording the
        /// selection address, clearing PblcVar.Cancl and turning screen updating back on.
        /// </summary>
        public static void DBOPT_SelectionChange(Excel.Range Target)
        {
            Excel.Worksheet sht = WB.ActiveSheet;
            // CountLarge is used because a whole-sheet selection overflows an int count. Any
            // selection of more than one cell skips straight to the trailing updates.
            if (Convert.ToInt64(app.Selection.Cells.CountLarge) == 1)
            {
                if (Application.OpenForms.Count > 0)
                {
                    // Loops backwards because Close removes the form from OpenForms, which would
                    // shift the later indices during a forward loop.
                    for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                    {
                        Form fm = Application.OpenForms[i];
                        if (fm.Name.Equals("MoreF") || fm.Name.Equals("AsistQueryChoice"))
                        {
                            fm.Close();
                        }
                    }
                }
                // Reads the clicked cell's text once. An empty cell or an unreadable value gives
                // "", so the Equals checks below never see null.
                string str = GetString(Target);
                //工具栏点击按钮
                switch (Target.Address[0, 0])
                {
                    // Address[0, 0] is the relative address, such as "A1", so these cases match
                    // only the toolbar cells on row 1.
                    case "A1":
                        PblcDBOPT.GetAllTables();
                        break;
                    case "C1":
                        TableFilter fl = new TableFilter();
                        fl.Show();
                        break;
                    case "D1":
                        PblcDBOPT.CombineTables();
                        break;
                    case "E1":
                        ExcuteSql excf = new ExcuteSql();
                        excf.Show();
                        break;
                    case "F1":
                        MoreFunc.MoreProductWhole();
                        break;
                    case "J3":
                        // Starts the insert only when J3 holds that label. A ComputeType outside
                        // the four known values does nothing.
                        if (str.Equals("开始插入"))
                        {
                            if (PblcVar.ComputeType.Equals("Mysql") || PblcVar.ComputeType.Equals("SqlServer") || PblcVar.ComputeType.Equals("Oracle"))
                            {
                                MoreFunc.BegintoInsert();
                            }
                            else if (PblcVar.ComputeType.Equals("FolderPath"))
                            {
                                MoreFunc.BegintoInsert_FolderPath();
                            }
                        }
                        break;
                    case "G1":
                        if (str.Equals("查询当前表"))
                        {
                            PblcDBOPT.SQLQuery();
                        }
                        break;
                    default:
                        switch (Target.Column)
                        {
                            case 4:
                                #region
                                if (str.Equals("自助查询"))
                                {
                                    // Cancl stays true while the analysis runs and is cleared once
                                    // it returns.
                                    PblcVar.Cancl = true;
                                    switch (PblcVar.ComputeType)
                                    {
                                        case "Mysql":
                                        case "SqlServer":
                                        case "Oracle":
                                            TBAsistQuery.DataAnalyze(Target.Row);
                                            break;
                                        case "FolderPath":
                                            // For folder sources, the column A text of the same
                                            // row decides between showing the choice form and
                                            // running the CSV analysis directly.
                                            if (PblcDBOPT.IsTxtCommal(PblcDBOPT.GetString(sht.Cells[Target.Row, 1])))
                                            {
                                                new AsistQueryChoice().Show();
                                            }
                                            else
                                            {
                                                TBAsistQueryCSV.DataAnalyze(Target.Row);
                                            }
                                            break;
                                    }
                                    PblcVar.Cancl = false;
                                    break;
                                }
                                // The data-type picker applies only below the header row of a
                                // sheet whose D4 header is "数据类型", and only when the cell to the
                                // left and the cell above-left both hold text.
                                if (!GetString(sht.Cells[4, 4]).Equals("数据类型") || GetString(Target.Offset[0, -1]).Length <= 0 || GetString(Target.Offset[-1, -1]).Length <= 0 || Target.Row < 5)
                                {
                                    break;
                                }
                                // Finds the last used cell in column F, which holds the list of
                                // choices.
                                Excel.Range end4 = sht.Cells[1048576, 6].End[Excel.XlDirection.xlUp];
                                // Drops a trailing "..." entry so that it is not offered as a
                                // choice. For example, if F20 holds "...", the list becomes
                                // $F$5:$F$19.
                                if (GetString(end4).Equals("..."))
                                {
                                    end4 = end4.Offset[-1, 0];
                                }
                                // Deletes any existing rule first, because Validation.Add fails on
                                // a cell that already has one.
                                Target.Validation.Delete();
                                // The list source names the DBOPT sheet explicitly and uses an
                                // absolute address, so the rule keeps pointing at column F.
                                Target.Validation.Add(Excel.XlDVType.xlValidateList, Excel.XlDVAlertStyle.xlValidAlertStop, Excel.XlFormatConditionOperator.xlBetween, "=DBOPT!" + sht.Range[sht.Cells[5, 6], end4].Address[1, 1]);
                                break;
                            #endregion
                            case 2:
                                #region
                                if (str.Equals("更多…"))
                                {
                                    MoreF fm = new MoreF();
                                    fm.Show();
                                }
                                break;
                            #endregion
                            case 3:
                                #region
                                if (str.Equals("查看前1000行"))
                                {
                                    PblcDBOPT.ViewTop1000Rows(Target.Row);
                                    break;
                                }
                                // Everything below runs only on table-definition layouts, marked
                                // by "表名：" in either C3 or B4.
                                if (!GetString(sht.Cells[3, 3]).Equals("表名：") && !GetString(sht.Cells[4, 2]).Equals("表名："))
                                {
                                    break;
                                }
                                if (str.Equals("创建新表"))
                                {
                                    PblcDBOPT.NewATableNow();
                                    break;
                                }
                                // Rows up to 10 hold header content, so a click there never
                                // extends the table.
                                if (Target.Row <= 10 || str.Equals("创建新表"))
                                {
                                    break;
                                }
                                var xl = 0;
                                if (PblcVar.ComputeType.Equals("Mysql") || PblcVar.ComputeType.Equals("SqlServer") || PblcVar.ComputeType.Equals("Oracle"))
                                {
                                    // Borders the definition area from the header down to the
                                    // clicked row. Database layouts cover columns C–E, and folder
                                    // layouts cover only column C.
                                    MoreFunc.DrawTable(sht.Range["C4:E" + Target.Row]);
                                }
                                else if (PblcVar.ComputeType.Equals("FolderPath"))
                                {
                                    MoreFunc.DrawTable(sht.Range["C5:C" + Target.Row]);
                                }
                                // Clears every "创建新表" marker in column C, so only the one placed
                                // below remains.
                                for (var i = 3; i <= sht.Range["C1048576"].End[Excel.XlDirection.xlUp].Row; i++)
                                {
                                    if (GetString(sht.Cells[i, 3]) == "创建新表")
                                    {
                                        if (xl == 0)
                                        {
                                            xl = i;
                                        }
                                        sht.Cells[i, 3].Value = "";
                                    }
                                }
                                // LineStyle 1 is a continuous line. If the cell below the click
                                // has no left border, the table ends at the clicked row, and the
                                // marker goes one blank row after it. For example, a click on C12
                                // puts the marker in C14.
                                if (Target.Offset[1, 0].Borders[Excel.XlBordersIndex.xlEdgeLeft].LineStyle != 1)
                                {
                                    Target.Offset[2, 0].Value = "创建新表";
                                    // Returns instead of breaking, so the selection address, Cancl
                                    // and ScreenUpdating updates at the end of the method do not
                                    // run on this path.
                                    return;
                                }
                                // Otherwise finds the first row from 5 down whose column C cell
                                // has no continuous left border. The marker goes one row below
                                // that.
                                for (var i = 5; i < 1048576; i++)
                                {
                                    if (sht.Cells[i, 3].Borders[Excel.XlBordersIndex.xlEdgeLeft].LineStyle != 1)
                                    {
                                        xl = i;
                                        break;
                                    }
                                }
                                sht.Cells[xl + 1, 3].Value = "创建新表";
                                break;
                            #endregion
                            case 1:
                                #region
                                // Opens table options only for a non-empty name in column A
                                // between row 2 and the last used row, and never for a row whose
                                // column B holds the "更多…" link.
                                if (app.Intersect(Target, sht.Range[sht.Cells[2, 1], sht.Cells[1048576, 1].End[Excel.XlDirection.xlUp]]) != null && !GetString(Target.Offset[0, 1]).Equals("更多…") && GetString(Target).Length > 0)
                                {
                                    PblcDBOPT.TableOptions();
                                }
                                break;
                            #endregion
                            case 5:
                                #region
                                if (str.Equals("数据透视表"))
                                {
                                    PivotTable.CreatePivotTable();
                                    break;
                                }
                                // Uses the same guards as the column 4 picker, but the header is
                                // "允许为空" in E4.
                                if (!GetString(sht.Cells[4, 5]).Equals("允许为空") || GetString(Target.Offset[0, -1]).Length <= 0 || GetString(Target.Offset[-1, -1]).Length <= 0 || Target.Row < 5)
                                {
                                    break;
                                }
                                Target.Validation.Delete();
                                // A fixed two-item list, unlike the sheet-range list used for data
                                // types.
                                Target.Validation.Add(Excel.XlDVType.xlValidateList, Excel.XlDVAlertStyle.xlValidAlertStop, Excel.XlFormatConditionOperator.xlBetween, "TRUE,FALSE", Type.Missing);
                                break;
                            #endregion
                            case 6:
                                #region
                                if (str.Equals("SQL查询"))
                                {
                                    PblcDBOPT.SQLQuery();
                                    break;
                                }
                                // A non-empty click in column F copies that value into the next
                                // open slot chosen by FindCell. The "..." filler cell is never
                                // copied.
                                if (str.Length > 0)
                                {
                                    Excel.Range ran = FindCell();
                                    if (ran != null && str.Trim() != "...")
                                    {
                                        ran.Value = Target.Value;
                                    }
                                }
                                break;
                                #endregion
                        }
                        break;
                }
            }
            // Stored for use outside this handler, together with the reset of Cancl.
            PblcVar.SlctAdd = app.Selection.Address[0, 0];
            PblcVar.Cancl = false;
            app.ScreenUpdating = true;
        }


        /// <summary>
        /// Returns the cell value as text, with "" for an empty value. It also returns "" if
        /// reading or converting the value throws, so callers never handle exceptions from cell
        /// reads.
        /// </summary>
        private static string GetString(Excel.Range ran)
        {
            try
            {
                string strGet = Convert.ToString(ran.Value);
                if (string.IsNullOrEmpty(strGet))
                {
                    return "";
                }
                return strGet;
            }
            catch (Exception)
            {
                return "";
            }
        }
        /// <summary>
        /// Returns the next cell to fill in column E for a TRUE/FALSE value, or in column D for any
        /// other value. It returns null when no suitable slot exists.
        /// </summary>
        public static Excel.Range FindCell()
        {
            Excel.Worksheet sht = app.ActiveSheet;
            Excel.Range endcll = null;
            Excel.Range retcll = null;
            if (GetString(app.ActiveCell).ToUpper().Equals("TRUE") || GetString(app.ActiveCell).ToUpper().Equals("FALSE"))
            {
                // The start is the first empty cell below the last used cell of column E. The
                // checks below then require a name in column D on the same row, or else on the
                // next row.
                endcll = sht.Cells[1048576, 5].End[Excel.XlDirection.xlUp].Offset[1, 0];
                if (GetString(endcll.Offset[0, -1]).Length > 0)
                {
                    retcll = endcll;
                }
                else if (GetString(endcll.Offset[1, -1]).Length > 0)
                {
                    retcll = endcll.Offset[1, 0];
                }
                else if (GetString(endcll.Offset[0, -1].End[Excel.XlDirection.xlDown]).Length > 0)
                {
                    retcll = endcll.Offset[0, -1].End[Excel.XlDirection.xlDown].Offset[0, 1];
                }
            }
            else
            {
                // Same search one column to the left, with names in column C.
                endcll = sht.Cells[1048576, 4].End[Excel.XlDirection.xlUp].Offset[1, 0];
                if (GetString(endcll.Offset[0, -1]).Length > 0)
                {
                    retcll = endcll;
                }
                else if (GetString(endcll.Offset[1, -1]).Length > 0)
                {
                    retcll = endcll.Offset[1, 0];
                }
                else if (GetString(endcll.Offset[0, -1].End[Excel.XlDirection.xlDown]).Length > 0 && !GetString(endcll.Offset[0, -1].End[Excel.XlDirection.xlDown]).Equals("创建新表"))
                {
                    retcll = endcll.Offset[0, -1].End[Excel.XlDirection.xlDown].Offset[0, 1];
                }
            }
            // Rejects any slot whose cell above is empty, so values fill the column without gaps.
            // For example, with D5:D7 filled and names in C5:C9, the result is D8. If D7 were
            // empty, the result would be null.
            if (retcll != null && GetString(retcll.Offset[-1, 0]).Length == 0)
            {
                retcll = null;
            }
            return retcll;
        }
        /// <summary>
        /// Identifies the sheet by the texts in A1 and C1 through G1 and by the fill colours of A1
        /// and B1. The checks are nested, so the first mismatch returns false.
        /// </summary>
        public static bool TestDBOPT(Excel.Worksheet sht)
        {
            if (PblcDBOPT.GetString(sht.Cells[1, 1]).Equals("查看所有表"))
            {
                // The colour constants are compared exactly, so any change to the sheet's toolbar
                // fill makes the check fail.
                if (sht.Cells[1, 1].Interior.Color == 6750156)
                {
                    if (PblcDBOPT.GetString(sht.Cells[1, 3]).Equals("表筛选"))
                    {
                        if (sht.Cells[1, 2].Interior.Color == 11851260)
                        {
                            if (PblcDBOPT.GetString(sht.Cells[1, 4]).Equals("合并表") && PblcDBOPT.GetString(sht.Cells[1, 5]).Equals("SQL语句") && PblcDBOPT.GetString(sht.Cells[1, 6]).Equals("更多...") && PblcDBOPT.GetString(sht.Cells[1, 7]).Equals("查询当前表"))
                            {
                                return true;
                            }
                        }

                    }
                }

            }
            return false;

        }
    }
}
