using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    public partial class SqlCelRibbon : Microsoft.Office.Tools.Ribbon.RibbonBase
    {
        private void CombineField_Click(object sender, RibbonControlEventArgs e){

        if (!IsDBOPTIn())
        {
            return;
        };
        if (Control.ModifierKeys == Keys.Control)   //ctrl+左键
        {
            PblcDBOPT.PlayVedio("/向表增加数据/字段合并.mp4", "字段合并");
            return;
        }

        Excel.Application exApp = Globals.ThisAddIn.Application;
        Excel.Worksheet dbopt = exApp.ActiveWorkbook.Worksheets["DBOPT"];

        if (exApp.ActiveSheet != dbopt)
        {
            dbopt.Activate();
        }
        else if (exApp.Selection.Cells.Count == 1)
        {
            Excel.Range selRngArea = exApp.ActiveCell;
            if (selRngArea.Row > 1)
            {
                if (PblcDBOPT.GetString(dbopt.Cells[selRngArea.Row, 1]).Length > 0)
                {
                    exApp.ScreenUpdating = false;
                    dbopt.Cells[selRngArea.Row, 1].Select();
                    DltForm dltForm = new DltForm();
                    dltForm.Show();
                    exApp.ScreenUpdating = true;
                    FieldCombine fieldCombine = new FieldCombine();
                    fieldCombine.Show();
                    return;
                }
            }
        }

        MessageBox.Show("请选择一个待合并字段的表！", "选择表", MessageBoxButtons.OK);
        TableFilter tableFilter = new TableFilter();

        tableFilter.Show();

        }
    }
}
