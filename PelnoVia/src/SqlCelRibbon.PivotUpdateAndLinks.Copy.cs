/*
 * Ribbon click handlers for this partial class: one builds a pivot table from a row chosen on the
 * DBOPT sheet, and the others open windows or start an external process. The pivot and read-text
 * handlers first check IsDBOPTIn, and when Control is held they play a tutorial video instead of
 * acting. The window handlers close any open form found under the same name in
 * Application.OpenForms before showing a new instance.
 */
#region Using
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Tools.Excel;
using Microsoft.Office.Tools.Ribbon;
using Newtonsoft.Json.Linq;
using Excel = Microsoft.Office.Interop.Excel;
#endregion
namespace PelnoVia
{
    public partial class SqlCelRibbon : RibbonBase
    {
        #region 创建表 传数据
        private void Pivot_Click(object sender, RibbonControlEventArgs e)
        {
            if (!IsDBOPTIn()) { return; };

            if (Form.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/查看表/数据透视/数据透视表.mp4", "数据透视表");
                return;
            }

            Excel.Application myapp = Globals.ThisAddIn.Application;
            Excel.Worksheet mydbopt = (Excel.Worksheet)myapp.ActiveWorkbook.Worksheets["DBOPT"];
            // When another sheet is active, this only switches to DBOPT and then falls through to
            // the prompt below, so the user must select a row and click again.
            if (myapp.ActiveSheet != mydbopt) { mydbopt.Activate(); }
            else
            {
                // A pivot is built only for exactly one selected cell below the header row whose
                // column A is non-empty; for example, active cell C5 with text in A5 proceeds.
                // Every other case reaches the prompt.
                if (myapp.Selection.Cells.Count == 1)
                {
                    Excel.Range Rng = myapp.ActiveCell;
                    if (Rng.Row > 1)
                    {
                        if (PblcDBOPT.GetString(mydbopt.Cells[Rng.Row, 1]).Length > 0) { PivotTable.CreatePivotTable(); return; }
                    }
                }
            }
            MessageBox.Show("请选择一个待透视的表！", "选择表");
            // The filter window opens after the prompt is dismissed.
            new TableFilter().Show();//用于参考
        }
        #endregion

        #region SqlCel主菜单
        private void Vupdate_Click(object sender, RibbonControlEventArgs e)
        {
            // Closing the existing window first means the new one starts with fresh state instead
            // of bringing the old one forward.
            Form vupdate = Application.OpenForms["VersionUpdateFrm"];
            if (vupdate != null) { vupdate.Close(); }
            new VersionUpdateFrm().Show();
        }

        private void ConnectAuth_Click(object sender, RibbonControlEventArgs e)
        {
            Form windForm = Application.OpenForms["ConnectAuth"];
            if (windForm != null) { windForm.Close(); }
            new ConnectAuth().Show();
        }

        private void GetPrivilege_Click(object sender, RibbonControlEventArgs e)
        {
            Form windForm = Application.OpenForms["WinPrivilege"];
            if (windForm != null) { windForm.Close(); }
            new WinPrivilege().Show();
        }

        private void ReadOrigin_Click(object sender, RibbonControlEventArgs e)
        {
            if (!IsDBOPTIn()) { return; };
            if (Form.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/外部数据/读入文本.mp4", "读入文本");
                return;
            }
            Form windForm = Application.OpenForms["ReadRawData"];
            if (windForm != null) { windForm.Close(); }
            new ReadRawData().Show();
        }

        private void SqlCelWeb_Click(object sender, RibbonControlEventArgs e){ ProcessStart.StartSqlCel(); }

        #endregion

    }
}
