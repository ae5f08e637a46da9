/*
 * Starts sorting for a table listed on the workbook's DBOPT sheet. A Ctrl-click plays a help video
 * instead. If exactly one cell below row 1 on DBOPT is active and that row's column 1 is
 * non-empty, the row's first cell is selected and DltForm then FieldSort are shown; every other
 * case ends with a prompt and TableFilter.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;
using System.Net.Http;
using Microsoft.Office.Tools.Ribbon;

namespace PelnoVia
{
    public partial class SqlCelRibbon
    {
        private void Sort_Click(object sender, RibbonControlEventArgs e)
        {
            // Exits before any sheet access when IsDBOPTIn reports false.
            if (!IsDBOPTIn()) { return; }
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/修改表/排序.mp4","排序");
                return;
            }
            dynamic app = Globals.ThisAddIn.Application;
            Excel.Worksheet ds = app.ActiveWorkbook.Worksheets["DBOPT"];
            // There is no return after activating, so the prompt and TableFilter below still
            // appear.
            if (app.ActiveSheet != ds)
            {
                ds.Activate();
            }
            else
            {
                if (app.Selection.Cells.Count == 1)
                {
                    Excel.Range rng = app.ActiveCell;
                    if (rng.Row > 1)
                    {
                        if (PblcDBOPT.GetString(ds.Cells[rng.Row, 1]).Length > 0)
                        {
                            app.ScreenUpdating = false;
                            // For an active D5 this selects A5 before the forms open.
                            ds.Cells[rng.Row, 1].Select();
                            DltForm y = new DltForm();
                            y.Show();
                            app.ScreenUpdating = true;
                            FieldSort f = new FieldSort();
                            f.Show();
                            return;
                        }
                    }
                }
            }
            MessageBox.Show("请选择一个待排序的表！","选择表",MessageBoxButtons.OK);
            TableFilter t = new TableFilter();
            t.Show();
        }
    }
}
