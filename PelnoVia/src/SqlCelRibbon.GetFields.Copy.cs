/*
 * Opens a field-picking form for the table named in column A of the active row on the workbook's
 * "DBOPT" sheet. A Ctrl-click plays a video instead. If the pick cannot be made, it shows a prompt
 * and opens a table filter form.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;
using System;
using System.Windows.Forms;
using SQL = System.Windows.Forms;

namespace PelnoVia
{
    public partial class SqlCelRibbon
    {
        private void GetFields_Click(object sender, RibbonControlEventArgs e)
        {
            if (!IsDBOPTIn()) return;

            // Exact equality means only Ctrl alone matches, so Ctrl+Shift falls through to the
            // normal path.
            if (SQL.Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio(@"/向库增加表/选取字段.mp4", "选取字段");
                return;
            }

            Microsoft.Office.Interop.Excel.Application app = Globals.ThisAddIn.Application;
            Worksheet DBOPTWS = app.ActiveWorkbook.Worksheets["DBOPT"];
            if (app.ActiveSheet != DBOPTWS)
            {
                DBOPTWS.Activate();
            }
            else if (app.Selection.Cells.Count == 1)
            {
                Range myRange = app.ActiveCell;
                // Row 1 never counts as a table row.
                if (myRange.Row > 1)
                {
                    if (PblcDBOPT.GetString(DBOPTWS.Cells[myRange.Row, 1]).Length > 0)
                    {
                        app.ScreenUpdating = false;
                        DBOPTWS.Cells[myRange.Row, 1].Select();
                        app.ScreenUpdating = true;
                        FieldSlct fc = new FieldSlct();
                        fc.TBName = PblcDBOPT.GetString(DBOPTWS.Cells[myRange.Row, 1]);
                        fc.Show();
                        return;
                    }
                }
            }
            // Reached when DBOPT was just activated, several cells are selected, row 1 is active,
            // or column A is empty.
            MessageBox.Show("请选择一个待选取字段的表！", "选择表", SQL.MessageBoxButtons.OK);
            TableFilter tb = new TableFilter();
            tb.Show();
        }
    }
}
