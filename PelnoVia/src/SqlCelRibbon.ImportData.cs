/*
 * Handles a ribbon button: when the IsDBOPTIn check passes, it plays a help video if Ctrl is held,
 * and otherwise opens LoadDataToDB, first showing DltForm when the active DBOPT row qualifies.
 */
using System;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    public partial class SqlCelRibbon
    {
        #region PelnoVia源代码
        private void ImportDt_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {

            if (!IsDBOPTIn())
                return;
            // Holding Ctrl plays the video instead of importing, except when ComputeType is
            // "FolderPath"; either way the handler stops here.
            if (Control.ModifierKeys == Keys.Control)
            {
                if (!PblcVar.ComputeType.Equals("FolderPath"))
                    PblcDBOPT.PlayVedio("/向库增加表/导入数据.mp4", "导入数据");
                return;
            }
            Excel.Application ExclApp = Globals.ThisAddIn.Application;
            Excel.Worksheet ExclSheet = ExclApp.ActiveWorkbook.Worksheets["DBOPT"];
            if (ExclApp.ActiveSheet != ExclSheet)
                ExclSheet.Activate();//让DBOPT工作表处在激活状态
            // Read after activation, so the cell is on DBOPT.
            Excel.Range reCll = ExclApp.ActiveCell;
            ExclApp.ScreenUpdating = false;
            // Only rows below row 1 with non-empty column A qualify, e.g. row 5 with text in A5
            // selects A5 then B5.
            if (PblcDBOPT.GetString(ExclSheet.Cells[reCll.Row, 1]).Length > 0 && reCll.Row > 1)
            {
                ExclSheet.Cells[reCll.Row, 1].Select();
                ExclSheet.Cells[reCll.Row, 2].Select();
                new DltForm().Show();
            }
            ExclApp.ScreenUpdating = true;
            // Shown whether or not DltForm was.
            new LoadDataToDB().Show();

        }
        #endregion
    }
}
