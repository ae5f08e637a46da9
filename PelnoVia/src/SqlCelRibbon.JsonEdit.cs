/*
 * Opens an EditTable form in JSON edit mode for the table named in column A of the selected DBOPT
 * row. It only does so when DBOPT is already the active sheet and exactly one cell is selected.
 * Otherwise it prompts the user to pick a table and shows a TableFilter window.
 */
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using System;

namespace PelnoVia
{
    public partial class SqlCelRibbon : RibbonBase
    {

        private void JsonEdit_Click(object sender, RibbonControlEventArgs e)
        {
            if (!IsDBOPTIn()) return;
            var myExcel = Globals.ThisAddIn.Application;
            Worksheet DBOPT = myExcel.ActiveWorkbook.Worksheets["DBOPT"];
            // When DBOPT was not active it is just activated, and control still falls through to
            // the prompt and TableFilter below.
            if (myExcel.ActiveSheet != DBOPT)
            {
                DBOPT.Activate();//设置活动工作表                             
            }
            else if (myExcel.Selection.Cells.Count == 1)
            {
                Range rg;
                rg = myExcel.ActiveCell;                                 
                // Row 1 is excluded, and column A of the active row must be non-empty; e.g. active
                // cell C5 with text in A5 opens that name.
                if (rg.Row > 1 && PblcDBOPT.GetString(DBOPT.Cells[rg.Row, 1]).Length > 0)
                {
                    // Screen updating is turned off only while the selection moves to column A.
                    myExcel.ScreenUpdating = false;                 
                    DBOPT.Cells[rg.Row, 1].Select();
                    myExcel.ScreenUpdating = true;
                    EditTable editObj = new EditTable();
                    editObj.TBName = PblcDBOPT.GetString(DBOPT.Cells[rg.Row, 1]);
                    editObj.editType = "JsonEdit"; //将当前活动参数传递给操作界面             
                    editObj.Show();
                    // Returning here keeps the prompt and TableFilter from appearing after the
                    // editor opens.
                    return;
                }
            }                     
            MessageBox.Show("请选择一个待编辑的表！", "选择表", MessageBoxButtons.OK);
            TableFilter dlg = new TableFilter();
            dlg.Show();
        }
    }
}
