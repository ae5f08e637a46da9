/*
 * Ribbon event handlers for the DBOPT work sheet. Loading the ribbon resets filter and blank-skip
 * state, and can open the panel once through a stored flag. Double-clicks on the sheet's header
 * cells and label cells play tutorial videos. Actions that need the panel call IsDBOPTIn first,
 * which offers to open it if it is missing. Renaming a table acts on a single selected row of
 * DBOPT and otherwise falls back to the TableFilter form.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Excel;
using Microsoft.Office.Tools.Ribbon;
using Newtonsoft.Json;
using PelnoVia.Properties;
using LittleSql;
using BarcodeLib;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using ThoughtWorks.QRCode.Codec;
using Excel = Microsoft.Office.Interop.Excel;
using ADODB;
using HtmlAgilityPack;
using System.Web;
using System.Data.OleDb;
using OleDbConnection = System.Data.OleDb.OleDbConnection;
using Timer = System.Windows.Forms.Timer;
using Control = System.Windows.Forms.Control;

namespace PelnoVia
{
    public partial class SqlCelRibbon : RibbonBase
    {
        private void SqlCel_Load(object sender, RibbonUIEventArgs e)
        {
            // Clears any saved table filter text, so every session starts unfiltered.
            ConfigMethod.ReviseAppsetting("FilterStr", "", true);

            if (ConfigMethod.GetAppsetting("ActivatePanel").Equals("T"))
            {
                try
                {
                    SqlCel.RibbonUI.ActivateTab("tab1");
                    // The flag is set back to "F" before RibbonLoad runs, so the panel opens
                    // automatically only on the first load after something sets it to "T".
                    ConfigMethod.ReviseAppsetting("ActivatePanel", "F", true);
                    RibbonLoad();
                }
                catch (Exception ex)
                {

                }
            }
            // The ribbon checkbox and PblcVar.skipBlank are both set to true here, so the control
            // and the shared flag start out in agreement.
            skipBlank.Checked = true;
            PblcVar.skipBlank = true;
            InnPblc.DestroyUndo();
        }

        private void MainPanel_Click(object sender, RibbonControlEventArgs e)
        {
            MainPanelClick();
        }

        private void Sht_SelectionChange(Excel.Range Target)
        {
            DBOPTEvents.DBOPT_SelectionChange(Target);
        }
        private void Sht_BeforeDoubleClick(Excel.Range Target, ref bool Cancel)
        {
            var str = PblcDBOPT.GetString(Target);
            // Address[0, 0] gives the address without "$" signs, such as "A1", so the header cells
            // can be matched as plain strings.
            switch (Target.Address[0, 0])
            {
                // Setting Cancel to true stops Excel's own double-click handling, which would
                // otherwise enter cell edit mode.
                case "A1":
                    PblcDBOPT.PlayVedio("/查看表/查看整体表/查看所有表.mp4", "查看所有表");
                    Cancel = true;
                    break;
                case "B1":
                    PblcDBOPT.PlayVedio("/查看表/查看整体表/排序规则.mp4", "排序规则");
                    break;
                case "C1":
                    PblcDBOPT.PlayVedio("/查看表/查看整体表/表筛选.mp4", "表筛选");
                    Cancel = true;
                    break;
                case "D1":
                    PblcDBOPT.PlayVedio("/跨表操作/表合并.mp4", "表合并");
                    Cancel = true;
                    break;
                case "E1":
                    PblcDBOPT.PlayVedio("/查看表/SQL语句/SQL语句.mp4", "SQL语句");
                    Cancel = true;
                    break;
                case "G1":
                    PblcDBOPT.PlayVedio("/查看表/SQL语句/SQL查询.mp4", "SQL查询");
                    Cancel = true;
                    break;
                default:
                    // Outside the named header cells, a video plays only when the cell text
                    // exactly matches the label for that column. For example, a double-click in
                    // column 4 on "自助查询" plays that video, while any other text in that column
                    // leaves Cancel unchanged.
                    switch (Target.Column)
                    {
                        case 3:
                            if (str.Equals("查看前1000行"))
                            {
                                PblcDBOPT.PlayVedio("/查看表/查看表内信息/查看前1000行.mp4", "查看前1000行");
                                Cancel = true;
                            }

                            break;
                        case 4:
                            if (str.Equals("自助查询"))
                            {
                                PblcDBOPT.PlayVedio("/查看表/自助查询/自助查询.mp4", "自助查询");
                                Cancel = true;
                            }

                            break;
                        case 5:
                            if (str.Equals("数据透视表"))
                            {
                                PblcDBOPT.PlayVedio("/查看表/数据透视/数据透视表.mp4", "数据透视表");
                                Cancel = true;
                            }

                            break;
                        case 6:
                            if (str.Equals("SQL查询"))
                            {
                                PblcDBOPT.PlayVedio("/查看表/SQL语句/SQL查询.mp4", "SQL查询");
                                Cancel = true;
                            }
                            break;
                        default:
                            Cancel = false;
                            break;
                    }

                    break;
            }
        }

        private bool IsDBOPTIn()
        {
            // Two checks are made: first that the DBOPT sheet exists, then that TestDBOPT accepts
            // it. Either failure returns false, even when the user chooses to open the panel, so
            // the calling action stops.
            if (!PblcDBOPT.IsWorksheetIn("DBOPT"))
            {
                DialogResult dr = MessageBox.Show("是否立刻激活工作面板？", "工作面板", MessageBoxButtons.YesNo, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, 0);
                if (dr == DialogResult.Yes)
                    MainPanelClick();
                return false;
            }

            if (!DBOPTEvents.TestDBOPT(Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets["DBOPT"]))
            {
                DialogResult dr = MessageBox.Show("是否立刻激活工作面板？", "工作面板", MessageBoxButtons.YesNo, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, 0);
                if (dr == DialogResult.Yes)
                    MainPanelClick();
                return false;
            }
            return true;

        }

        private static void FilterTb_SelectionChange(Excel.Range Target)
        {
            if (Target.Address[0, 0].Equals("D1"))
            {
                // OpenForms is searched by the name "TBFilter", so selecting D1 again brings the
                // open filter form forward instead of creating a second one.
                var form = System.Windows.Forms.Application.OpenForms["TBFilter"];
                if (form != null)
                    form.Select();
                else
                {
                    TBFilter filterTb = new TBFilter();
                    filterTb.Show();
                }
            }

        }

        private void ReNameTB_Click(object sender, RibbonControlEventArgs e)
        {
            if (!IsDBOPTIn())
                return;
            // Holding Ctrl while clicking plays the rename tutorial video instead of renaming.
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/修改表/修改表名.mp4", "修改表名");
                return;
            }
            var app = Globals.ThisAddIn.Application;
            Excel.Worksheet dbOpt = app.ActiveWorkbook.Worksheets["DBOPT"];
            // If DBOPT is not the active sheet, it is only activated. The code then falls through
            // to the message and the TableFilter form below.
            if (dbOpt != app.ActiveSheet)
                dbOpt.Activate();
            else
            {
                // A rename needs exactly one selected cell, below the header row, in a row whose
                // column A is not empty.
                if (app.Selection.Cells.Count == 1)
                {
                    var acr = app.ActiveCell;
                    if (acr.Row > 1)
                    {
                        if (PblcDBOPT.GetString(dbOpt.Cells[acr.Row, 1]).Length > 0)
                        {
                            app.ScreenUpdating = false;

                            // Column A and then column B of the row are selected before DltForm
                            // opens, with screen updating off while this happens.
                            dbOpt.Cells[acr.Row, 1].Select();
                            dbOpt.Cells[acr.Row, 2].Select();
                            new DltForm().Show();
                            app.ScreenUpdating = true;
                            PblcDBOPT.ReNameTB();
                            return;
                        }
                    }
                }

            }
            // Reached whenever no valid single table row was chosen. The TableFilter form opens
            // after the message.
            MessageBox.Show("请选择一个需要修改表名的表！", "选择表", MessageBoxButtons.OK, MessageBoxIcon.None,
          MessageBoxDefaultButton.Button1, 0);
            TableFilter tableFilter = new TableFilter();
            tableFilter.Show();
        }
    }
}
