/*
 * Click handler for a ribbon button that opens the field-split form for the table named in the
 * selected row of the DBOPT sheet. A Ctrl-click plays a tutorial video instead. Otherwise the
 * row's column A value must be found in the first column of a field-definition sheet. Any failed
 * check ends in a prompt and the table filter form.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;
using System.Data;
using System.Data.Odbc;
using Oracle.ManagedDataAccess.Client;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using System.Xml.XPath;
using System.Drawing.Imaging;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Management;
using System.Net.Http;
using System.Security.Cryptography;
using System.Xml.Serialization;
using ICSharpCode.SharpZipLib.Zip;
namespace PelnoVia
{
    public partial class SqlCelRibbon
    {
        private void SplitField_Click(object sender, RibbonControlEventArgs e)
        {
            if (!IsDBOPTIn()) { return; }
            int a = 0;
            int b = 0;
            bool c = false;
            // The modifier check runs before any workbook access, so a Ctrl-click never touches
            // the sheets.
            if (Control.ModifierKeys == Keys.Control) { PblcDBOPT.PlayVedio("/向表增加数据/字段分列.mp4", "字段分列"); return; }
            string siheet = "字段属性";
            Excel.Application app = Globals.ThisAddIn.Application;
            Excel.Worksheet sheet = app.ActiveWorkbook.Worksheets["DBOPT"];
            // When DBOPT is not active it is only activated, and control falls to the prompt at
            // the end, so a second click is needed.
            if (app.ActiveSheet != sheet) { sheet.Activate(); }
            else if (app.Selection.Count == 1)
            {
                Excel.Range r = app.ActiveCell;
                if (r.Row > 1)
                {
                    // The field-definition sheet name defaults to the literal above, but cell B50
                    // of the parameter sheet overrides it when that sheet exists.
                    if (PblcDBOPT.GetWorkSheet("宏参数", out Excel.Worksheet wt, false)) { siheet = wt.Cells[50, 2].Value; }
                    if (PblcDBOPT.GetWorkSheet(siheet, out wt, false))
                    {
                        if (siheet == "字段属性")
                        {
                            object[] o = PblcDBOPT.dictToAry(wt);
                            a = o.Length;
                            b = ((object[,])o[0]).Length;
                            c = PblcDBOPT.IsExistValueInAry(o, sheet.Cells[r.Row, 1].Value, 0);
                        }
                        else
                        {
                            int cot = wt.Cells[1, 1].End(Excel.XlDirection.xlToRight).Column;
                            // This walks back over empty header cells but stops at column 1, so
                            // cot is always at least 1.
                            while (cot > 1 && wt.Cells[1, cot].Value == null) { cot -= 1; }
                            object[,] dd = new object[cot, 2];
                            // Each row pairs a column's row-1 header with its row-3 value. For
                            // example, cot = 4 gives a 4×2 array.
                            for (int i = 1; i < cot + 1; i++) { dd[i - 1, 0] = wt.Cells[1, i].Value; dd[i - 1, 1] = wt.Cells[3, i].Value; }
                            a = dd.Length;
                            b = 2;
                            c = PblcDBOPT.IsExistValueInAry(dd, sheet.Cells[r.Row, 1].Value, 0);
                        }
                        if (c)
                        {
                            // Screen updating is off while the selection moves to column B of the
                            // matched row, then turns back on after DltForm is shown.
                            app.ScreenUpdating = false; sheet.Cells[r.Row, 1].Select(); sheet.Cells[r.Row, 2].Select();
                            DltForm fm = new DltForm(); fm.Show(); app.ScreenUpdating = true;
                            new FieldSplit().Show(); return;
                        }
                    }
                }
            }
            // This is reached by every path that does not return above, including a multi-cell
            // selection or the header row.
            MessageBox.Show("请选择一个待分裂字段的表！", "选择表", MessageBoxButtons.OK); new TableFilter().Show();
        }
    }
}
