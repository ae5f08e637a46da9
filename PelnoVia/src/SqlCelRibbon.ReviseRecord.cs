/*
 * Handles a ribbon click that opens a ReviseRecord form for a table named in the DBOPT sheet. If
 * IsDBOPTIn fails, nothing happens; a Ctrl-click plays a video instead. Every case that does not
 * open the form ends with a message and a TableFilter form.
 */
#pragma warning disable 1591

using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;

namespace PelnoVia
{
    public partial class SqlCelRibbon : RibbonBase
    {
        private void ReviseRecord_Click(object sender, RibbonControlEventArgs e)
        {
            if (!IsDBOPTIn()) return;
            // Exact equality, so Ctrl must be the only modifier held; Ctrl+Shift falls through to
            // the normal path.
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/修改表/修改记录.mp4", "修改记录");
                return;
            }
            Microsoft.Office.Interop.Excel.Application myApp = Globals.ThisAddIn.Application;
            Microsoft.Office.Interop.Excel.Worksheet DBOPTSht = myApp.ActiveWorkbook.Worksheets["DBOPT"];
            // If another sheet is active, DBOPT is activated and control still falls through to
            // the message and TableFilter below.
            if (myApp.ActiveSheet != DBOPTSht)
                DBOPTSht.Activate();
            else if (myApp.Selection.Cells.Count == 1)
            {
                Microsoft.Office.Interop.Excel.Range Irow = myApp.ActiveCell;
                // Row 1 is excluded, so only rows from 2 down can name a table.
                if (Irow.Row > 1)
                {
                    if (PblcDBOPT.GetString(DBOPTSht.Cells[Irow.Row, 1]).Length > 0)
                    {
                        myApp.ScreenUpdating = false;
                        // Moves the selection to column 1 of the same row, so a click in D5 leaves
                        // A5 selected.
                        DBOPTSht.Cells[Irow.Row, 1].Select();
                        myApp.ScreenUpdating = true;
                        ReviseRecord qrst = new ReviseRecord();
                        qrst.TBName = PblcDBOPT.GetString(DBOPTSht.Cells[Irow.Row, 1]);
                        qrst.Show();
                        return;
                    }
                }
            }
            // Reached on every path that did not return above.
            System.Windows.Forms.MessageBox.Show("请选择一个待查询的表！", "选择表");
            TableFilter tbfltr = new TableFilter();
            tbfltr.Show();
        }
    }
}
