/*
 * Handles the ribbon's FirstPage button against the DBOPT sheet. Once that sheet is active, a
 * single selected cell whose row's column-A text is non-empty opens an EditTable form for that
 * table name in "FirstPage" mode. Every other path ends in a prompt and a TableFilter form.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;
using System.Windows.Forms;
using Microsoft.Scripting.Hosting;
namespace PelnoVia
{
    public partial class SqlCelRibbon
    {
        private void FirstPage_Click(object sender, RibbonControlEventArgs e)
        {
            if (!IsDBOPTIn()) { return; }
            Microsoft.Office.Interop.Excel.Application app = Globals.ThisAddIn.Application;
            Worksheet sheet = app.ActiveWorkbook.Worksheets["DBOPT"];
            // If another sheet is active, DBOPT is activated, but there is no return, so the
            // prompt and TableFilter still follow.
            if (app.ActiveSheet != sheet)
            {
                sheet.Activate();
            }
            else
            {
                if (app.Selection.Cells.Count == 1)
                {
                    Range cell = app.ActiveCell;
                    // Row 1 is excluded, so only rows from 2 down can name a table.
                    if (cell.Row > 1)
                    {
                        if (PblcDBOPT.GetString(sheet.Cells[cell.Row, 1]).Length > 0)
                        {
                            // The selection moves to column A of the same row while screen
                            // updating is paused.
                            app.ScreenUpdating = false;
                            sheet.Cells[cell.Row, 1].Select();
                            app.ScreenUpdating = true;
                            //调出编辑界面
                            EditTable editTable = new EditTable();
                            //将数据表名赋值给TBName
                            editTable.TBName = (string)PblcDBOPT.GetString(sheet.Cells[cell.Row, 1]);
                            //赋予之后要编辑什么字段
                            editTable.editType = "FirstPage";
                            //打开编辑界面
                            editTable.Show();
                            return;//不走下面的提示
                        }
                    }
                }
            }
            //如果上述条件不满足则提示打开表过滤界面
            MessageBox.Show("请选择一个待编辑的表！", "选择表");
            // Reached with several cells selected, with row 1 selected, or with column A empty.
            TableFilter tableFilter = new TableFilter();
            tableFilter.Show();
        }
    }
}
