/*
 * Static helpers for an Excel add-in that check for a database connection before listing tables,
 * draw borders on the active sheet, read cells as strings, wrap cell values in arrays, look up
 * sheets and workbooks by name, and delete a sheet. The static constructor runs once, before any
 * method is used; it stores the add-in's Excel application and creates Pblc and ReadData instances
 * shared by the class. Most methods act on whichever workbook or sheet is active when they are
 * called.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Microsoft.Office.Interop.Excel;
using ADODB;

namespace PelnoVia
{
    partial class PblcDBOPT
    {
        private static Microsoft.Office.Interop.Excel.Application app;
        private static Pblc pb;
        private static ReadData rd;
        static PblcDBOPT()
        {
            app = Globals.ThisAddIn.Application;
            pb = new Pblc();
            rd = new ReadData();
        }
        /// <summary>
        /// 获取所有表
        /// </summary>
        public static void GetAllTables()
        {
            // An empty ComputeType is treated as no connection, so the user is prompted and
            // GetTables is never reached.
            if (PblcVar.ComputeType.Equals(""))
            {
                MessageBox.Show("请连接数据库！", "连接数据库", MessageBoxButtons.OK);
                return;
            }


            GetTables("");
        }
        /// <summary>
        /// 画表格
        /// </summary>
        public static void DrawTb()
        {
            Microsoft.Office.Interop.Excel.Worksheet wsh = (Microsoft.Office.Interop.Excel.Worksheet)app.ActiveSheet;
            int row = wsh.Rows.Count;
            int I = wsh.Range["A" + row].get_End(Microsoft.Office.Interop.Excel.XlDirection.xlUp).Row;
            if (I>=2)
            {
                // Column G (six columns right of A) from row 2 down to the last filled row of
                // column A; if A1:A10 hold data, this is G2:G10.
                Microsoft.Office.Interop.Excel.Range o = wsh.Range[wsh.Cells[2, 1].Offset[0, 6], wsh.Range["A" + 1048576].get_End(Microsoft.Office.Interop.Excel.XlDirection.xlUp).get_Offset(0, 6)];

                o.Borders.LineStyle = XlLineStyle.xlContinuous;
                o.BorderAround(XlLineStyle.xlContinuous, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexNone, Color.Brown.ToArgb());
                // Setting the color on all borders after BorderAround also recolors the outline it
                // just drew.
                o.Borders.Color = PblcVar.borderColor;
                o.ColumnWidth = 60;
                // The same rows in column A only, e.g. A2:A10, get the same borders.
                Microsoft.Office.Interop.Excel.Range p = wsh.Range[wsh.Cells[2, 1], wsh.Range["A" + row].get_End(Microsoft.Office.Interop.Excel.XlDirection.xlUp)];
                p.Borders.LineStyle = XlLineStyle.xlContinuous;
                p.Borders.Color = PblcVar.borderColor;
            }
        }
        /// <summary>
        /// 获取单元格值
        /// </summary>
        public static string GetString(Microsoft.Office.Interop.Excel.Range ran)
        {
            try
            {
                // An empty cell gives a null Value, which converts to an empty string; any COM
                // error below also yields "".
                string str = Convert.ToString(ran.Value);
                if (String.IsNullOrEmpty(str))
                {
                    return "";
                }
                return str;
            }
            catch (Exception)
            {
                return "";
            }
        }
        /// <summary>
        /// 区域的 Value 作为从 1 开始的二维数组；单个单元格的 Value 不是数组，放进 1×1 的数组
        /// </summary>
        public static Array ValueArray(object value)
        {
            Array ary = value as Array;
            if (ary == null)
            {
                // Lower bounds of 1 let callers index a single cell as [1,1], the same way as a
                // multi-cell Value.
                ary = Array.CreateInstance(typeof(object), new[] { 1, 1 }, new[] { 1, 1 });
                ary.SetValue(value, 1, 1);
            }
            return ary;
        }
        public static bool IsWorksheetIn(string SheetName)
        {
            foreach (Worksheet SheetName1 in app.ActiveWorkbook.Worksheets)
            {
                // The match is exact and case-sensitive.
                if (((Worksheet)SheetName1).Name.Equals(SheetName))
                {
                    return true;
                }
            }
            return false;
        }
        public static bool IsWorksheetInWB(Workbook WB, string SheetName)
        {
            foreach (Worksheet SheetName1 in WB.Worksheets)
            {
                if (((Worksheet)SheetName1).Name.Equals(SheetName))
                {
                    return true;
                }
            }
            return false;
        }
        public static bool IsWorkbookOpen(string FileName)
        {
            for (int I = 1; I <= app.Workbooks.Count; I++)
            {
                // Strips ".xlsx" or ".XLSX" from both names, so "Book1" matches an open
                // "Book1.xlsx"; other extensions are left in place.
                if (app.Workbooks[I].Name.Replace(".xlsx", "").Replace(".XLSX", "").Equals(FileName.Replace(".xlsx", "").Replace(".XLSX", "")))
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// 删除工作表
        /// </summary>
        public static void DeleteTable(string SheetName)
        {
          
            Microsoft.Office.Interop.Excel.Workbook workbook = app.ActiveWorkbook;
            
            // Excel cannot delete a workbook's only sheet, so nothing is done.
            if (workbook.Worksheets.Count == 1)
            {
                return;
            }
            foreach (Microsoft.Office.Interop.Excel.Worksheet _Worksheet in workbook.Worksheets)
            {
                if (_Worksheet.Name.Equals(SheetName))
                {
                    // Alerts are turned off so Delete does not ask the user to confirm, then
                    // turned back on.
                    app.DisplayAlerts = false;
                    _Worksheet.Delete();
                    app.DisplayAlerts = true;
                }
            }
        }
    }
}
