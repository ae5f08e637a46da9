/*
 * Handles a ribbon click that opens an editor for the table named in column A of the current row
 * of the DBOPT worksheet. A single selected cell below row 1 on DBOPT whose row has a non-empty
 * column A opens EditTable in "FirstPage" mode. Every other path shows a message box and opens
 * TableFilter.
 */
namespace PelnoVia
{
    using Microsoft.Office.Interop.Excel;
    using Microsoft.Office.Tools.Ribbon;
    using System;
    using System.Windows.Forms;

    public partial class SqlCelRibbon : RibbonBase
    {
        private void FirstPage_Click(object sender, RibbonControlEventArgs e)
        {
            // Nothing happens unless IsDBOPTIn reports true.
            if (!this.IsDBOPTIn())
            {
                return;
            }
            Microsoft.Office.Interop.Excel.Application application = Globals.ThisAddIn.Application;
            // Activating DBOPT does not return, so control still reaches the message box and
            // TableFilter below.
            if (application.ActiveWorkbook.Worksheets["DBOPT"] != application.ActiveSheet)
            {
                ((Worksheet)application.ActiveWorkbook.Worksheets["DBOPT"]).Activate();
            }
            else if ((application.Selection.Cells.Count == 1) && (application.ActiveCell.Row > 1))
            {
                Range activeCell = application.ActiveCell;
                // An empty column A in this row falls through to the message box.
                if (PblcDBOPT.GetString(((Worksheet)application.ActiveWorkbook.Worksheets["DBOPT"]).Cells[activeCell.Row, 1]).Length > 0)
                {
                    // Moves the selection to column A of the same row with screen updating
                    // switched off around the move.
                    application.ScreenUpdating = false;
                    ((Worksheet)application.ActiveWorkbook.Worksheets["DBOPT"]).Cells[activeCell.Row, 1].Select();
                    application.ScreenUpdating = true;
                    new EditTable {
                        TBName = (string)PblcDBOPT.GetString(((Worksheet)application.ActiveWorkbook.Worksheets["DBOPT"]).Cells[activeCell.Row, 1]),
                        editType = "FirstPage"
                    }.Show();
                    // Returning here is the only path that skips the message box and TableFilter.
                    return;
                }
            }
            MessageBox.Show("请选择一个待编辑的表！", "选择表", MessageBoxButtons.OK);
            new TableFilter().Show();
        }
    }
}
