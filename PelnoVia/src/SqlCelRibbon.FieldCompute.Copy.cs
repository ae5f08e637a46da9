using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace PelnoVia
{
    public partial class SqlCelRibbon : Microsoft.Office.Tools.Ribbon.RibbonBase
    {

        private void FieldCompute_Click(object sender, RibbonControlEventArgs e)
        {
            if (!IsDBOPTIn()) return;
            if(Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/向表增加数据/字段计算.mp4", "字段计算");
                return;
            }
            Worksheet sht = Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets["DBOPT"];
            if (Globals.ThisAddIn.Application.ActiveSheet != sht)
            {
                sht.Activate();
            }
            else
            {
                dynamic selection = Globals.ThisAddIn.Application.Selection;
                if (selection.Cells.Count == 1)
                {
                    Range curRng = Globals.ThisAddIn.Application.ActiveCell;
                    if (curRng.Row > 1 && PblcDBOPT.GetString(sht.Cells[curRng.Row, 1]).Length > 0)
                    {
                        Globals.ThisAddIn.Application.ScreenUpdating = false;
                        sht.Cells[curRng.Row, 1].Select(); //避免出现找不到对象的错误
                        new DltForm().Show(); //必须使这个句子有效，否则会出现“找不到对象”的错误，不知为什么
                        Globals.ThisAddIn.Application.ScreenUpdating = true;
                        new FieldCmpt().Show();
                        return;
                    }
                }
            }
            MessageBox.Show("请选择一个待计算字段的表！", "选择表", MessageBoxButtons.OK);
            new TableFilter().Show();
        }
    }
}
