/*
 * Ribbon click handlers for copying tables and cross-table work. Each one first checks IsDBOPTIn,
 * and when Ctrl is held it plays a tutorial video through PblcDBOPT.PlayVedio instead of acting.
 * Copying a table needs the DBOPT sheet active with one filled, non-header cell selected before
 * DltForm is shown and CopyTable runs. Field matching opens FieldsMatch, and merging needs the
 * DBOPT sheet active before CombineTables runs.
 */
using Microsoft.Office.Tools.Ribbon;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    public partial class SqlCelRibbon : Microsoft.Office.Tools.Ribbon.RibbonBase
    {

        private void DupINDB_Click(object sender, RibbonControlEventArgs e)
        {
            if (!IsDBOPTIn()) { return; }
            // The check is exact equality, so Ctrl together with Shift or Alt counts as not Ctrl
            // and runs the copy path.
            if (System.Windows.Forms.Control.ModifierKeys != Keys.Control)//不按下ctrl的时候
            {

                Excel.Application XL = Globals.ThisAddIn.Application;
                //判断是否在tq表
                Excel.Worksheet DBsheet = XL.ActiveWorkbook.Worksheets["DBOPT"];
                // If another sheet is active, DBOPT is only activated, and control falls through
                // to the prompt and TableFilter below.
                if (XL.ActiveSheet != DBsheet) { DBsheet.Activate(); }
                else
                {
                    if (XL.Selection.Cells.Count==1)//有1个单元格处于被选中状态
                    {
                        Excel.Range i = XL.ActiveCell;
                        if (i.Row > 1)//不是标题行
                        {
                            // Column 1 of the active row must hold text; if this or any earlier
                            // check fails, control reaches the prompt below.
                            if (PblcDBOPT.GetString(DBsheet.Cells[i.Row, 1]).Length > 0)//并且当前行已填内容
                            {
                                XL.ScreenUpdating = false;

                                DBsheet.Cells[i.Row, 1].Select();
                                DBsheet.Cells[i.Row, 2].Select();
                                DltForm frm = new DltForm();
                                frm.Show();
                                // Screen updating is turned back on after the form is shown and
                                // before CopyTable runs.
                                XL.ScreenUpdating = true;
                                PblcDBOPT.CopyTable();
                                return;
                            }
                        }
                    }
                    
                    
                }
                System.Windows.Forms.MessageBox.Show("请选择一个待复制的表！", "选择表");
                // TableFilter is opened after the prompt to let a table be chosen.
                TableFilter TFfrm=new TableFilter();
                TFfrm.Show();

            }
            else
            {

                PblcDBOPT.PlayVedio(@"/复制表/同库复制.mp4", "同库复制");

            }
        }

        private void FieldMatch_Click(object sender, RibbonControlEventArgs e)
        {
            if (!IsDBOPTIn()) { return; }
            if (System.Windows.Forms.Control.ModifierKeys == Keys.Control)//按下ctrl
            {
                // A ComputeType of "FolderPath" or "Mysql" picks the mysql video, and any other
                // value picks the ora one.
                if (PblcVar.ComputeType.Equals("FolderPath") || PblcVar.ComputeType.Equals("Mysql"))
                {
                    PblcDBOPT.PlayVedio(@"/跨表操作/字段匹配_mysql.mp4", "字段匹配");
                }
                else { PblcDBOPT.PlayVedio(@"/跨表操作/字段匹配_ora.mp4", "字段匹配"); }
                    
            }
            else
            {
                FieldsMatch frm = new FieldsMatch();
                frm.Show();
            }
        }

        private void TableMerge_Click(object sender, RibbonControlEventArgs e)
        {
            if (!IsDBOPTIn()) { return; }
            if (System.Windows.Forms.Control.ModifierKeys == Keys.Control)//按下ctrl
            {
                PblcDBOPT.PlayVedio(@"/跨表操作/表合并.mp4", "表合并");
            }
            else
            {
                Excel.Application XL = Globals.ThisAddIn.Application;
                // If another sheet is active, the handler switches to DBOPT, asks for at least two
                // tables and returns without merging.
                if (XL.ActiveSheet != XL.ActiveWorkbook.Worksheets["DBOPT"])
                {
                    XL.ActiveWorkbook.Worksheets["DBOPT"].Activate();
                    System.Windows.Forms.MessageBox.Show("请至少选中两个待合并的表！", "选择表");
                    return;
                }
                PblcDBOPT.CombineTables();
            }
        }
    }
}
