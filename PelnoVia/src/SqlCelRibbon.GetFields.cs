/*
 * Responds to a ribbon click by opening a FieldSlct window for the table named in column A of the
 * active row on the DBOPT sheet. Nothing happens if IsDBOPTIn returns false, and a Ctrl-click
 * plays a video instead. Every other path prompts the user and opens a TableFilter window.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    public partial class SqlCelRibbon
    {
        //////////////点击向库增加表，选择表后出现表的字段////////////////
        private void GetFields_Click(object sender, RibbonControlEventArgs e)
        {
            if (!IsDBOPTIn())
            {
                return;
            }
            if ((Control.ModifierKeys == Keys.Control))//按住Ctrl键打开经验视频
            {
                PblcDBOPT.PlayVedio("/向库增加表/选取字段.mp4", "选取字段");
                return;
            }
            //激活向库增加表工作表，弹出TableFilter窗体
            Excel.Application xap = Globals.ThisAddIn.Application;
            Excel.Worksheet Swh = xap.ActiveWorkbook.Worksheets["DBOPT"];
            // If another sheet is active, DBOPT is only activated here, and the code then falls
            // through to the prompt.
            if (xap.ActiveSheet != Swh)
            {
                Swh.Activate();
            }
            else if ((xap.Selection.Cells.Count == 1))
            {
                Excel.Range rn = xap.ActiveCell;
                // Row 1 is skipped, so a cell there also leads to the prompt.
                if (rn.Row > 1)
                {
                    if (PblcDBOPT.GetString(Swh.Cells[rn.Row, 1]).Length > 0)
                    {
                        // Selection moves to column A of the same row (D5 becomes A5) while screen
                        // updating is off.
                        xap.ScreenUpdating = false;
                        Swh.Cells[rn.Row, 1].Select();//选择已经沿用的表
                        xap.ScreenUpdating = true;
                        FieldSlct fs = new FieldSlct
                        {
                            TBName = PblcDBOPT.GetString(Swh.Cells[rn.Row, 1])//将ActiveCell:A接到子窗口
                        };
                        fs.Show();
                        // Returning here skips the prompt and the TableFilter window.
                        return;
                    }
                }
            }
            MessageBox.Show("请选择一个待选取字段的表！", "选择表", MessageBoxButtons.OK);
            TableFilter tf = new TableFilter();
            tf.Show();
        }
    }
}
