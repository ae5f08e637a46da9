/*
 * Drives the ribbon sort button for the DBOPT sheet. A Ctrl-click plays a tutorial video.
 * Otherwise, a single selected cell below row 1, on a row whose first column has text, leads to
 * DltForm and then FieldSort. Every other case shows a prompt and opens TableFilter.
 */
namespace PelnoVia
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using Microsoft.Office.Interop.Excel;
    using Microsoft.Office.Tools.Ribbon;

    public partial class SqlCelRibbon : RibbonBase
    {
        private void Sort_Click(object sender, RibbonControlEventArgs e)
        {
            if (!IsDBOPTIn())
            {
                return;
            }
            // Uses equality, so Ctrl combined with Shift or Alt does not count as a Ctrl-click.
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/修改表/排序.mp4", "排序");
            }
            else
            {
                Microsoft.Office.Interop.Excel.Application application = Globals.ThisAddIn.Application;
                Worksheet currentSht = application.ActiveWorkbook.Worksheets["DBOPT"];
                if ((bool)(application.ActiveSheet != currentSht))
                {
                    // There is no return here, so after switching sheets the user still gets the
                    // prompt and TableFilter below.
                    currentSht.Activate();
                }
                else if (((bool)(application.Selection.Cells.Count == 1)) && (application.ActiveCell.Row > 1))
                {
                    Range activeCell = application.ActiveCell;
                    if ((bool)(PblcDBOPT.GetString(currentSht.Cells[activeCell.Row, 1]).Length > 0))
                    {
                        // Screen updating is off only while the first cell of the row is selected
                        // and DltForm is shown, then turned back on before FieldSort opens.
                        application.ScreenUpdating = false;
                        currentSht.Cells[activeCell.Row, 1].Select();
                        new DltForm().Show();
                        application.ScreenUpdating = true;
                        new FieldSort().Show();
                        return;
                    }
                }
                MessageBox.Show("请选择一个待排序的表！", "选择表", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                new TableFilter().Show();
            }
        }
    }
}
