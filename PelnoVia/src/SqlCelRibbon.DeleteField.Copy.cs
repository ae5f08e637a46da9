/*
 * Runs the ribbon's delete-field button. A Ctrl-click plays a help video instead. Otherwise, if
 * the DBOPT sheet is active and one cell below row 1 is selected with a non-empty column A, it
 * opens DltForm and DeleteCols. Every other case shows a prompt and opens TableFilter.
 */
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    public partial class SqlCelRibbon : RibbonBase
    {
        private void DeleteField_Click(object sender, RibbonControlEventArgs e)
        {
            if (!IsDBOPTIn()) return;
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/删除数据/删除字段.mp4", "删除字段");
                return;
            }
            var exApp = Globals.ThisAddIn.Application;
            var dts = (Excel.Worksheet)exApp.ActiveWorkbook.Worksheets["DBOPT"];
            // When DBOPT was not active it is only activated, and control still falls through to
            // the prompt and TableFilter.
            if (exApp.ActiveSheet != dts)
            {
                dts.Activate();
            }
            else if (exApp.Selection.Cells.Count == 1 && exApp.ActiveCell.Row > 1)
            {
                var rng = exApp.ActiveCell;
                // A blank column A on the chosen row sends control to the prompt path.
                if (PblcDBOPT.GetString(dts.Cells[rng.Row, 1]).Length > 0)
                { 
                    exApp.ScreenUpdating = false;
                    // These two selections leave column B of that row selected before DltForm
                    // opens.
                    dts.Cells[rng.Row, 1].Select();
                    dts.Cells[rng.Row, 2].Select();
                    var d = new DltForm();
                    d.Show();
                    exApp.ScreenUpdating = true;
                    var f = new DeleteCols();
                    f.Show();
                    return;
                }
            }

            MessageBox.Show("请选择一个待删除字段的表！", "选择表", MessageBoxButtons.OK);
            var ff = new TableFilter();
            ff.Show();
        }
    }
}
