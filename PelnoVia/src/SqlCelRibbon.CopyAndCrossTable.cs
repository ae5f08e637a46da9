/*
 * Handles three ribbon buttons for copying a table within one database, matching fields and
 * merging tables. Each handler stops when IsDBOPTIn() returns false, and clicking with only Ctrl
 * held plays a tutorial video instead of running the action. The copy and merge handlers act only
 * from the worksheet named "DBOPT"; if another sheet is active they switch to it first.
 */
using System;
using System.Data;
using Microsoft.Office.Tools.Ribbon;
using Excel = Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PelnoVia.Properties;
using Microsoft.Office.Interop.Excel;
using Oracle.ManagedDataAccess.Client;
using Oracle.ManagedDataAccess.Types;
using System.Security.Cryptography;
using System.Management;

namespace PelnoVia
{
    public partial class SqlCelRibbon
    {
        private void DupINDB_Click(object sender, RibbonControlEventArgs e)
        {
            if (!IsDBOPTIn()) return;

            //当按住Ctrl键的时候，弹出视频
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/复制表/同库复制.mp4", "同库复制");
                return;
            }
            // The lookup by name assumes the active workbook has a sheet named "DBOPT".
            Excel._Worksheet sheetOPT = Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets["DBOPT"];
            Excel._Worksheet activeSheet = Globals.ThisAddIn.Application.ActiveSheet;
            if (sheetOPT != activeSheet)
            {
                //重新激活DBOPT表
                sheetOPT.Activate();
            }
            else
            {
                // The copy runs only for one selected cell below the header row whose column-1
                // cell is non-empty; e.g. selecting B5 with a name in A5 qualifies, while A1 or a
                // multi-cell range falls through to the prompt below.
                if (Globals.ThisAddIn.Application.Selection.Cells.Count == 1)
                {
                    Excel.Range r = Globals.ThisAddIn.Application.ActiveCell;
                    if (r.Row > 1)
                    {
                        //在DBOPT表中根据选中的表名设置默认的表名
                        if (PblcDBOPT.GetString(sheetOPT.Cells[r.Row, 1]).Length > 0)
                        {
                            // Screen updating is off while the selection moves and the form opens,
                            // and is switched back on before CopyTable runs.
                            Globals.ThisAddIn.Application.ScreenUpdating = false;
                            sheetOPT.Cells[r.Row, 1].Select();

                            //选中该单元格
                            sheetOPT.Cells[r.Row, 2].Select();

                            new DltForm().Show();

                            //复原
                            Globals.ThisAddIn.Application.ScreenUpdating = true;
                            //根据单元格的内容生成sql脚本，检验脚本的正确性
                            PblcDBOPT.CopyTable();
                            return;
                        }
                    }
                }
            }
            // Reached when DBOPT was not active or the selection did not qualify; the TableFilter
            // window opens after the prompt.
            MessageBox.Show("请选择一个待复制的表！", "选择表",
                                MessageBoxButtons.OK);

            //弹出表复制窗口
            new TableFilter().Show();
        }

        private void FieldMatch_Click(object sender, RibbonControlEventArgs e)
        {
            if (!IsDBOPTIn()) return;

            if (Control.ModifierKeys == Keys.Control)
            {
                // The Mysql tutorial also serves ComputeType "FolderPath"; any other value gets
                // the Oracle one.
                if (PblcVar.ComputeType.Equals("FolderPath") || PblcVar.ComputeType.Equals("Mysql"))
                {
                    PblcDBOPT.PlayVedio("/跨表操作/字段匹配_mysql.mp4", "字段匹配");
                }
                else
                {
                    PblcDBOPT.PlayVedio("/跨表操作/字段匹配_ora.mp4", "字段匹配");
                }
                
                return;
            }
            new FieldsMatch().Show();
        }

        private void TableMerge_Click(object sender, RibbonControlEventArgs e)
        {
            if (!IsDBOPTIn()) return;
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/跨表操作/表合并.mp4", "表合并");
                return;
            }
            Excel._Worksheet sheetOPT = Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets["DBOPT"];
            Excel._Worksheet activeSheet = Globals.ThisAddIn.Application.ActiveSheet;
            // CombineTables is called only while DBOPT is active; otherwise DBOPT is activated and
            // the user is asked to select at least two tables.
            if (sheetOPT != activeSheet)
            {
                sheetOPT.Activate();
                MessageBox.Show("请至少选中两个待合并的表！", "选择表",
                                MessageBoxButtons.OK);
                
                return;
            }
            PblcDBOPT.CombineTables();
        }
    }
}
