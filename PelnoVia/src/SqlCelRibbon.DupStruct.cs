/*
 * Handles a ribbon button that acts only when IsDBOPTIn passes: with Ctrl held it plays a clip
 * chosen by PblcVar.ComputeType, otherwise it calls PblcDBOPT.CopyStruct for the row selected on
 * the DBOPT sheet. Any click that fails the selection checks ends with a prompt and a TableFilter
 * form.
 */
namespace PelnoVia
{
    using Microsoft.Office.Interop.Excel;
    using Microsoft.Office.Tools.Ribbon;
    using System;
    using System.Windows.Forms;

    public partial class SqlCelRibbon : RibbonBase
    {
        private void DupStruct_Click(object sender, RibbonControlEventArgs e)
        {
            if (this.IsDBOPTIn())
            {
                Worksheet worksheet;
                if (Control.ModifierKeys == Keys.Control)
                {
                    if (PblcVar.ComputeType.Equals("FolderPath"))
                    {
                        PblcDBOPT.PlayVedio(@"/向库增加表/复制表结构_folder.mp4", "复制表结构");
                    }
                    else
                    {
                        PblcDBOPT.PlayVedio(@"/向库增加表/复制表结构_sql.mp4", "复制表结构");
                    }
                }
                else
                {
                    Microsoft.Office.Interop.Excel.Application application = Globals.ThisAddIn.Application;
                    // If another sheet is active, DBOPT is only activated, and control falls
                    // through to the prompt below without copying.
                    if (application.ActiveSheet != (worksheet = application.ActiveWorkbook.Worksheets["DBOPT"]))
                    {
                        worksheet.Activate();
                    }
                    else if (application.Selection.Cells.Count == 1)
                    {
                        Range activeCell = application.ActiveCell;
                        if (activeCell.Row > 1)
                        {
                            // Column 1 of the active row must hold text; for example, a cell at
                            // row 5 needs Cells[5,1] non-empty, and row 1 is never accepted.
                            if (PblcDBOPT.GetString(worksheet.Cells[activeCell.Row, 1]).Length > 0)
                            {
                                // Screen updating stays off while the selection moves to column 2
                                // of the row and DltForm opens, and it is restored before
                                // CopyStruct runs.
                                application.ScreenUpdating = false;
                                worksheet.Cells[activeCell.Row, 1].Select();
                                worksheet.Cells[activeCell.Row, 2].Select();
                                new DltForm().Show();
                                application.ScreenUpdating = true;
                                PblcDBOPT.CopyStruct();
                                return;
                            }
                        }
                    }
                    MessageBox.Show("请选择一个待复制表结构的表！", "选择表", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                    new TableFilter().Show();
                }
            }
        }
    }
}
