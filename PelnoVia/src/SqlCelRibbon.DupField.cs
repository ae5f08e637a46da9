/*
 * Handles a ribbon click that passes an IsDBOPTIn gate, then either plays a help video when Ctrl
 * is held or opens a DupField form for the table named in column 1 of the active row on the DBOPT
 * sheet. Any other case shows a prompt and a TableFilter form.
 */
#pragma warning disable CS1591

namespace PelnoVia
{
    using System;
    using System.Linq;
    using System.Management;
    using System.Text;
    using System.Windows.Forms;
    using Microsoft.Office.Interop.Excel;
    using Microsoft.Office.Tools.Ribbon;

    public partial class SqlCelRibbon : RibbonBase
    {
        private void DupFld_Click(object sender, RibbonControlEventArgs e)
        {
            if (!IsDBOPTIn())
            {
                return;
            }
            // Equality means Ctrl must be the only modifier held, so Ctrl+Shift falls through to
            // the normal path.
            if (System.Windows.Forms.Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/向表增加数据/复制字段.mp4", "复制字段");
                return;
            }
            var epplication = Globals.ThisAddIn.Application;
            Worksheet dbopt = epplication.ActiveWorkbook.Worksheets["DBOPT"];
            if (epplication.ActiveSheet != dbopt)
            {
                // Activating DBOPT does not return, so control still reaches the prompt and
                // TableFilter below.
                dbopt.Activate();
            }
            else
            {
                if (epplication.Selection.Cells.Count == 1)
                {
                    Range cell = epplication.ActiveCell;
                    // Row 1 is excluded, and a lower row counts only if its column 1 text is
                    // non-empty.
                    if (cell.Row > 1)
                    {
                        if (PblcDBOPT.GetString(dbopt.Cells[cell.Row, 1]).Length > 0)
                        {
                            // Screen updating is off while the row's cells are selected and
                            // DltForm is shown, then restored before DupField opens.
                            epplication.ScreenUpdating = false;
                            dbopt.Cells[cell.Row, 1].Select();
                            dbopt.Cells[cell.Row, 2].Select();
                            new DltForm().Show();
                            epplication.ScreenUpdating = true;
                            new DupField()
                            {
                                TBName = (string)PblcDBOPT.GetString(dbopt.Cells[cell.Row, 1]),
                            }.Show();

                            return;
                        }
                    }
                }
            }
            MessageBox.Show("请选择一个待复制字段的表！", "选择表", MessageBoxButtons.OK);
            new TableFilter().Show();
        }
    }
}

#pragma warning restore CS1591
