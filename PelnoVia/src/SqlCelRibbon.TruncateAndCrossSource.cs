/*
 * Ribbon button handlers for truncating a table's fields and copying across data sources, plus a
 * start-up toggle and disposal of the designer's components. Both action handlers stop at once if
 * IsDBOPTIn returns false. Holding Ctrl on those buttons plays a tutorial video instead of acting.
 * Field truncation works from the DBOPT worksheet: the user must select one cell in a data row
 * there whose column A is non-empty. Otherwise the handler shows a prompt and opens TableFilter.
 */
using Microsoft.Office.Tools.Ribbon;
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using MySql.Data.MySqlClient;
using Microsoft.Win32;
using Application = Microsoft.Office.Interop.Excel.Application;
using System.Management;
using Oracle.ManagedDataAccess;
using Oracle.ManagedDataAccess.Client;
using static PelnoVia.ConfigMethod;
using static PelnoVia.Globals;

namespace PelnoVia
{
    public partial class SqlCelRibbon : RibbonBase
    {
        protected override void Dispose(bool disposing)
        {
            // Components are released only when disposing is true; base disposal runs in both
            // cases.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void FieldTruc_Click(object sender, RibbonControlEventArgs e)
        {
            if (!IsDBOPTIn()) return;
            if (Control.ModifierKeys == Keys.Control)//按下键
            {
                PblcDBOPT.PlayVedio("/向表增加数据/字段截取.mp4", "字段截取");
                return;
            }
            Microsoft.Office.Interop.Excel.Application xl = Globals.ThisAddIn.Application;
            Microsoft.Office.Interop.Excel.Worksheet sheetB = xl.ActiveWorkbook.Worksheets["DBOPT"];
            // When another sheet is active, DBOPT is only activated and control drops to the
            // prompt below, so the user must click again with a cell selected there.
            if (xl.ActiveSheet != sheetB)
            {
                sheetB.Activate();
            }
            else
            {
                if (xl.Selection.Cells.Count == 1)
                {
                    Microsoft.Office.Interop.Excel.Range rngSelected = xl.ActiveCell;
                    // Row 1 is excluded and column A of the chosen row must hold text; for
                    // example, a click on D5 proceeds only when A5 is non-empty.
                    if (rngSelected.Row > 1)
                    {
                        if (PblcDBOPT.GetString(sheetB.Cells[rngSelected.Row, 1]).Length > 0)
                        {
                            xl.ScreenUpdating = false;
                            // The selection moves to column A of the same row, so D5 becomes A5,
                            // before DltForm and FieldTrucate open.
                            sheetB.Cells[rngSelected.Row, 1].Select();//Select函数必须在激活的sheet图上执行
                            DltForm M_DltForm = new DltForm();//输入3；负责保存和读取DBOPT的查询信息
                            M_DltForm.Show();

                            xl.ScreenUpdating =true;
                            FieldTrucate M_FieldTrucate = new FieldTrucate();
                            M_FieldTrucate.Show();
                            return;
                        }
                    }
                }
            }
            MessageBox.Show("请选择一个待截取字段的表！", "选择表", MessageBoxButtons.OK);
            TableFilter M_TableFilter = new TableFilter();
            M_TableFilter.Show();
        }

        private void CrossDataSource_Click(object sender, RibbonControlEventArgs e)
        {
            if (!IsDBOPTIn()) return;
            if (Control.ModifierKeys == Keys.Control)//按下键
            {
                // In FolderPath mode a Ctrl-click does nothing, and the copy form does not open
                // either.
                if (!PblcVar.ComputeType.Equals("FolderPath")) PblcDBOPT.PlayVedio("/复制表/跨数据源.mp4", "跨数据源");
                return;
            }
            DBCopyCrossType DBCopyCrossType = new DBCopyCrossType();
            DBCopyCrossType.Show();
        }


        private void ApearStart_Click(object sender, RibbonControlEventArgs e)
        {
            // The two settings are always written as opposites: checked stores StartOnly F and
            // LoginAlert T, and unchecked the reverse.
            if (ApearStart.Checked)
            {
                ReviseAppsetting("StartOnly", "F", true);
                ReviseAppsetting("LoginAlert", "T", true);
            }
            else
            {
                ReviseAppsetting("StartOnly", "T", true);
                ReviseAppsetting("LoginAlert", "F", true);
            }
        }
    }
}
