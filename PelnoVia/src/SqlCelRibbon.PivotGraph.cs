/*
 * Handles the ribbon's pivot-chart button. After the IsDBOPTIn gate, a Ctrl-click plays a tutorial
 * video. Otherwise a pivot chart is built only when a single cell in a DBOPT table row is
 * selected, and any other state ends with a prompt and the table filter window.
 */
using System;
using System.IO.Compression;
using System.Text;
using System.Xml.Serialization;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;
using Newtonsoft.Json.Linq;
using System.Data;
using MySql.Data.MySqlClient;
using Oracle.ManagedDataAccess.Client;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using HtmlAgilityPack;


namespace PelnoVia
{
    public partial class SqlCelRibbon : RibbonBase
    {
        #region 数据透视图的事件处理
        private void PivotGraph_Click(object sender, RibbonControlEventArgs e)
        {
            if (!IsDBOPTIn()) return;
            if (System.Windows.Forms.Control.ModifierKeys == Keys.Control)
            {
                //按下Ctrl键，播放录像
                PblcDBOPT.PlayVedio(@"/查看表/数据透视/数据透视图.mp4", "数据透视图");
                return;
            }
            Excel.Application app = Globals.ThisAddIn.Application;
            // Looking up the sheet by name throws if the active workbook has no DBOPT sheet.
            Worksheet sh = app.ActiveWorkbook.Worksheets["DBOPT"];
            if (app.ActiveSheet != sh)
            {
                // Activating the sheet does not return, so control falls through to the prompt and
                // the filter window.
                sh.Activate();
            }
            else
            {
                //是否选中了一个表
                if (app.Selection.Cells.Count == 1)
                {
                    Excel.Range acr = app.ActiveCell;
                    // Row 1 is skipped, and a row counts as a table only when its column A is
                    // non-empty.
                    if (acr.Row > 1)
                        //如果是一个表,创建数据透视图
                        if (PblcDBOPT.GetString(sh.Cells[acr.Row, 1]) != "")
                        {
                            PivotTable.CreatePivotGraph();
                            return;
                        }
                }
            }
            //如果没有选中一个表，则显示表筛选窗口
            System.Windows.Forms.MessageBox.Show("请选择一个待透视的表！", "选择表", MessageBoxButtons.OK);
            new TableFilter().Show();
        }
        #endregion
    }
}
