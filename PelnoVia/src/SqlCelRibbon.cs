/*
 * Handles the ribbon and worksheet events of an Excel add-in built around a sheet named DBOPT. On
 * load it clears a filter setting, activates the ribbon tab once when a config flag asks for it,
 * and sets a checkbox from another flag. Double-clicks on certain header cells, or on cells with
 * certain labels in columns 3 to 6, play a matching video. Selecting D1 opens or focuses a filter
 * form, and the rename button checks that DBOPT exists and is valid before it acts.
 */
namespace PelnoVia
{
    using System;
    using System.Windows.Forms;
    using Microsoft.Office.Interop.Excel;
    using Microsoft.Office.Tools.Ribbon;

    public partial class SqlCelRibbon : RibbonBase
    {
        private void SqlCel_Load(object sender, RibbonUIEventArgs e)
        {
            // The saved filter string is emptied on every load, so no filter carries over between
            // sessions.
            ConfigMethod.ReviseAppsetting("FilterStr", "", true);
            // ActivatePanel works as a one-shot flag: it is reset to "F" before RibbonLoad runs,
            // so the next load does not activate the tab again.
            if (ConfigMethod.GetAppsetting("ActivatePanel").Equals("T"))
            {
                tab1.RibbonUI.ActivateTab("tab1");
                ConfigMethod.ReviseAppsetting("ActivatePanel", "F", true);
                RibbonLoad();
            }

            // Only an exact "T" unchecks ApearStart, and any other stored value leaves it checked.
            if (ConfigMethod.GetAppsetting("StartOnly").Equals("T"))
            {
                ApearStart.Checked = false;
                return;
            }
            ApearStart.Checked = true;
        }

        // 工作面板激活

        private void MainPanel_Click(object sender, RibbonControlEventArgs e)
        {
            MainPanelClick();

        }

        private void Sht_SelectionChange(Range Target)
        {
            DBOPTEvents.DBOPT_SelectionChange(Target);
        }

        private void Sht_BeforeDoubleClick(Range Target, ref bool Cancel)
        {
            // The cell text is read up front but is only compared in the column branches under
            // default.
            string CellStr = PblcDBOPT.GetString(Target);
            // Address[0, 0] gives the address without dollar signs, e.g. "C1" rather than "$C$1",
            // which is the form the case labels match.
            switch (Target.Address[0, 0])
            {
                case ("A1"):
                    PblcDBOPT.PlayVedio("/查看表/查看整体表/查看所有表.mp4", "查看所有表");
                    Cancel = true;
                    break;
                // Unlike the other header cases, B1 leaves Cancel unchanged, so Excel's own
                // double-click handling still runs after the video starts.
                case ("B1"):
                    PblcDBOPT.PlayVedio("/查看表/查看整体表/排序规则.mp4", "排序规则");
                    break;
                case ("C1"):
                    PblcDBOPT.PlayVedio("/查看表/查看整体表/表筛选.mp4", "表筛选");
                    Cancel = true;
                    break;
                case ("D1"):
                    PblcDBOPT.PlayVedio("/跨表操作/表合并.mp4", "表合并");
                    Cancel = true;
                    break;
                case ("E1"):
                    PblcDBOPT.PlayVedio("/查看表/SQL语句/SQL语句.mp4", "SQL语句");
                    Cancel = true;
                    break;
                case ("G1"):
                    PblcDBOPT.PlayVedio("/查看表/SQL语句/SQL查询.mp4", "SQL查询");
                    Cancel = true;
                    break;
                // Other cells match on column plus exact text. For example, double-clicking D7
                // holding "自助查询" plays that video, while D7 holding any other text leaves Cancel
                // as it was.
                default:
                    switch (Target.Column)
                    {
                        case (3):
                            if (CellStr.Equals("查看前1000行"))
                            {
                                PblcDBOPT.PlayVedio("/查看表/查看表内信息/查看前1000行.mp4", "查看前1000行");
                                Cancel = true;
                            }
                            break;
                        case (4):
                            if (CellStr.Equals("自助查询")) {
                                PblcDBOPT.PlayVedio("/查看表/自助查询/自助查询.mp4", "自助查询");
                                Cancel = true;
                            }
                            break;
                        case (5):
                            if (CellStr.Equals("数据透视表")) {
                                PblcDBOPT.PlayVedio("/查看表/数据透视/数据透视表.mp4", "数据透视表");
                                Cancel = true;
                            }
                            break;
                        case (6):
                            if (CellStr.Equals("SQL查询")) {
                                PblcDBOPT.PlayVedio("/查看表/SQL语句/SQL查询.mp4", "SQL查询");
                                Cancel = true;
                            }
                            break;
                        default:
                            // Columns outside 3 to 6 explicitly let Excel's default double-click
                            // proceed.
                            Cancel = false;
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Both failures show the same prompt. The sheet-presence check runs first, so the lookup
        /// of Worksheets["DBOPT"] by name is only reached once that check has passed.
        /// </summary>
        private bool IsDBOPTIn()
        {
            if (!PblcDBOPT.IsWorksheetIn("DBOPT"))
            {
                MessageBox.Show("请先激活工作面板！", "工作面板", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            } if (!DBOPTEvents.TestDBOPT(Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets["DBOPT"]))
            {
                MessageBox.Show("请先激活工作面板！", "工作面板", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return true;
        }





        private static void FilterTb_SelectionChange(Range Target)
        {
            // Only D1 reacts. An open TBFilter form is found by name and brought forward instead
            // of opening a second one.
            if (Target.Address[0, 0].Equals("D1"))
            {
                Form form = System.Windows.Forms.Application.OpenForms["TBFilter"];
                if (form != null)
                {
                    form.Select();
                }
                else
                {
                    TBFilter TBFilter = new TBFilter();
                    TBFilter.Show();
                }
            }
            
        }

        //重命名表
        private void ReNameTB_Click(object sender, RibbonControlEventArgs e)
        {

            if (!IsDBOPTIn())
            {
                return;
            }
            // The equality test means only Ctrl on its own plays the video, while Ctrl+Shift falls
            // through to the normal rename path.
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/修改表/修改表名.mp4", "修改表名");
                return;
            }
            var App = Globals.ThisAddIn.Application;
            Microsoft.Office.Interop.Excel.Worksheet sht = App.ActiveWorkbook.Worksheets["DBOPT"];
            // When DBOPT is not the active sheet, it is only activated here, and the code then
            // falls through to the prompt below.
            if (App.ActiveSheet != sht)
            {
                sht.Activate();
            }
            else if(App.Selection.Cells.Count==1)
            {
                Microsoft.Office.Interop.Excel.Range TBac = App.ActiveCell;
                // Row 1 is skipped, and the row must have text in column A to count as a table
                // row.
                if(TBac.Row>1)
                {
                    if (PblcDBOPT.GetString(sht.Cells[TBac.Row, 1]).Length > 0)
                    {
                        // Column A and then column B of the row are selected with screen updates
                        // off. DltForm is shown non-modally, so ReNameTB runs right after it
                        // without waiting for the form to close.
                        App.ScreenUpdating = false;
                        sht.Cells[TBac.Row, 1].Select();
                        sht.Cells[TBac.Row, 2].Select();
                        DltForm dltForm = new DltForm();
                        dltForm.Show();
                        App.ScreenUpdating = true;
                        PblcDBOPT.ReNameTB();
                        return;
                    }
                }
            }
            // Reached when DBOPT was just activated, more than one cell is selected, or the active
            // cell is in row 1 or has an empty column A.
            MessageBox.Show("请选择一个需要修改表名的表！", "选择表", MessageBoxButtons.OK);
            TableFilter TableFilter = new TableFilter();
            TableFilter.Show();
        }
    }
}
