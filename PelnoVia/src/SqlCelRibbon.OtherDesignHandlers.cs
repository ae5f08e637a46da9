/*
 * Handles the button clicks of the ribbon's tabs. Nearly every handler first checks whether Ctrl
 * alone is held; if it is, it plays a tutorial video through PblcDBOPT.PlayVedio and returns
 * without doing the button's work. Otherwise it either opens a form or calls a static helper on
 * InnPblc or InnOption. Handlers that open a form first close any open form found in
 * Application.OpenForms under the same name, then show a new one. Only FieldTruc and
 * CrossDataSource check IsDBOPTIn before anything else.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO.Compression;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using ADODB;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Win32;
using Newtonsoft.Json;
using District;

using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;

namespace PelnoVia
{
    public partial class SqlCelRibbon
    {
        /// <summary>
        /// Opens the field truncation form only when all of these hold: the DBOPT sheet is active,
        /// one cell is selected, it is below row 1, and column A of its row has text. For example,
        /// with B5 active on DBOPT and text in A5, it selects A5, shows DltForm, then shows
        /// FieldTrucate. Any failed check shows the prompt and opens TableFilter.
        /// </summary>
        private void FieldTruc_Click(object sender, RibbonControlEventArgs e)
        {
            // When IsDBOPTIn returns false, this returns before even the Ctrl video shortcut.
            if (!IsDBOPTIn())
            {
                return;
            }

            // ModifierKeys holds all pressed modifiers, so this equality is true for Ctrl alone;
            // Ctrl+Shift does not match.
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/向表增加数据/字段截取.mp4", "字段截取");
                return;
            }
            Excel.Application excelApp = Globals.ThisAddIn.Application;
            Excel.Worksheet workSheet = excelApp.ActiveWorkbook.Worksheets["DBOPT"];
            if (excelApp.ActiveSheet != workSheet)
            {
                // If another sheet was active, the handler only switches to DBOPT and falls
                // through to the prompt below, so the user must click again once DBOPT is showing.
                workSheet.Activate();
            }
            else
            {
                // A selection of several cells fails this test and ends at the prompt.
                if (excelApp.Selection.Cells.Count == 1)
                {
                    Excel.Range curRng = excelApp.ActiveCell;
                    // The cell must be in row 2 or below.
                    if (curRng.Row > 1)
                    {
                        // A row whose column A gives an empty string from PblcDBOPT.GetString is
                        // treated as having no table chosen.
                        if (PblcDBOPT.GetString(workSheet.Cells[curRng.Row, 1]).Length > 0)
                        {
                            // Screen updating stays off while column A is selected and DltForm is
                            // shown. It is turned back on before FieldTrucate opens, and the
                            // return skips the prompt.
                            excelApp.ScreenUpdating = false;
                            workSheet.Cells[curRng.Row, 1].Select();
                            new DltForm().Show();
                            excelApp.ScreenUpdating = true;
                            new FieldTrucate().Show();
                            return;
                        }
                    }
                }
            }
            // Reached by every path that did not return above, including the one that just
            // activated DBOPT.
            MessageBox.Show("请选择一个待截取字段的表！", "选择表", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, (MessageBoxOptions)0);
            new TableFilter().Show();
        }

        private void CrossDataSource_Click(object sender, RibbonControlEventArgs e)
        {
            if (!IsDBOPTIn())
            {
                return;
            }
            if (Control.ModifierKeys == Keys.Control)
            {
                // With Ctrl held, the video plays only when PblcVar.ComputeType is not
                // "FolderPath". Either way a Ctrl click returns without opening the copy form.
                if (!PblcVar.ComputeType.Equals("FolderPath"))
                {
                    PblcDBOPT.PlayVedio("/复制表/跨数据源.mp4", "跨数据源");
                }
                return;
            }
            // No open window is looked up or closed first, so each click shows another
            // DBCopyCrossType window.
            new DBCopyCrossType().Show();
        }

        /// <summary>
        /// Has no Ctrl video shortcut and no IsDBOPTIn check. A click always reopens the functions
        /// window.
        /// </summary>
        private void Funcs_Click(object sender, RibbonControlEventArgs e)
        {
            // OpenForms is searched by each form's Name property, so this finds the window only if
            // its Name equals "SqlCelFuncs"; otherwise the lookup returns null and nothing is
            // closed.
            Form form_SqlCelFuncs = Application.OpenForms["SqlCelFuncs"];
            if (form_SqlCelFuncs != null)
            {
                form_SqlCelFuncs.Close();
            }
            new SqlCelFuncs().Show();
        }

        private void fastCmpt_Click(object sender, RibbonControlEventArgs e)
        {
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/INN统计分析/快速统计.mp4", "快速统计");
                return;
            }

            // Closing the found window before creating a new one means a click replaces that
            // window rather than adding a second one with the same name.
            Form form_InnFastStatistics = Application.OpenForms["InnFastStatistics"];
            if (form_InnFastStatistics != null)
            {
                form_InnFastStatistics.Close();
            }

            try
            {
                new InnFastStatistics().Show();
            }
            catch (Exception ex)
            { }
        }

        private void ReadOutTxt_Click(object sender, RibbonControlEventArgs e)
        {
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/INN其它/读出文本.mp4", "读出文本");
                return;
            }

            // Same close-then-reopen pattern as fastCmpt_Click, keyed on the name "InnReadOut".
            Form form_InnReadOut = Application.OpenForms["InnReadOut"];
            if (form_InnReadOut != null)
            {
                form_InnReadOut.Close();
            }
            try
            {
                new InnReadOut().Show();
            }
            catch (Exception ex)
            { }
        }

        private void queStat_Click(object sender, RibbonControlEventArgs e)
        {
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/INN统计分析/顺序统计.mp4", "顺序统计");
                return;
            }

            Form form_InnQueStat = Application.OpenForms["InnQueStat"];
            if (form_InnQueStat != null)
            {
                form_InnQueStat.Close();
            }
            try
            {
                new InnQueStat().Show();
            }
            catch (Exception ex)
            { }
        }

        private void VlookUpPlus_Click(object sender, RibbonControlEventArgs e)
        {
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/INN统计分析/vlookup.mp4", "vlookup");
                return;
            }

            Form form_InnVlookUp = Application.OpenForms["InnVlookUp"];
            if (form_InnVlookUp != null)
            {
                form_InnVlookUp.Close();
            }
            try
            {
                new InnVlookUp().Show();
            }
            catch (Exception ex)
            { }
        }

        private void GetWords_Click(object sender, RibbonControlEventArgs e)
        {
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/INN字符处理/字符提取.mp4", "字符提取");
                return;
            }

            Form form_InnWithDraw = Application.OpenForms["InnWithDraw"];
            if (form_InnWithDraw != null)
            {
                form_InnWithDraw.Close();
            }
            try
            {
                new InnWithDraw().Show();
            }
            catch (Exception ex)
            { }
        }

        private void WdsFilter_Click(object sender, RibbonControlEventArgs e)
        {
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/INN字符处理/字符过滤.mp4", "字符过滤");
                return;
            }

            Form form_InnWdsFilter = Application.OpenForms["InnWdsFilter"];
            if (form_InnWdsFilter != null)
            {
                form_InnWdsFilter.Close();
            }
            new InnWdsFilter().Show();
        }

        /// <summary>
        /// Shares its tutorial video with NumToWd_Click. The conversion itself is done entirely by
        /// InnPblc.WdToNum.
        /// </summary>
        private void WdToNum_Click(object sender, RibbonControlEventArgs e)
        {
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/INN字符处理/字符转换.mp4", "字符转换");
                return;
            }
            InnPblc.WdToNum();
        }

        private void NumToWd_Click(object sender, RibbonControlEventArgs e)
        {
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/INN字符处理/字符转换.mp4", "字符转换");
                return;
            }
            InnPblc.NumToWd();
        }

        private void InputDateTime_Click(object sender, RibbonControlEventArgs e)
        {
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/INN字符处理/录入日期.mp4", "录入日期");
                return;
            }
            InnPblc.CalendarTool();
        }

        /// <summary>
        /// Has no Ctrl shortcut, so a Ctrl click also disables the calendar straight away.
        /// </summary>
        private void DisableCalender_Click(object sender, RibbonControlEventArgs e)
        {
            InnPblc.DisableCalendar();
        }

        private void unixTimestamp_Click(object sender, RibbonControlEventArgs e)
        {
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/INN字符处理/unix时间戳.mp4", "unix时间戳");
                return;
            }
            InnPblc.UnixTimeStamp();
        }

        private void NumToDate_Click(object sender, RibbonControlEventArgs e)
        {
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/INN字符处理/数字转日期.mp4", "数字转日期");
                return;
            }
            InnPblc.NumToDate();
        }

        private void fillBlank_Click(object sender, RibbonControlEventArgs e)
        {
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/INN字符处理/填充选区.mp4", "填充选区");
                return;
            }

            Form form_InnFillBlankCells = Application.OpenForms["InnFillBlankCells"];
            if (form_InnFillBlankCells != null)
            {
                form_InnFillBlankCells.Close();
            }
            new InnFillBlankCells().Show();
        }

        /// <summary>
        /// The three Truc* position handlers and the four pattern extractors below all play the
        /// same "字符截取" video on a Ctrl click.
        /// </summary>
        private void TrucLeft_Click(object sender, RibbonControlEventArgs e)
        {
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/INN字符处理/字符截取.mp4", "字符截取");
                return;
            }
            InnOption.TrucLeft();
        }

        private void TrucRight_Click(object sender, RibbonControlEventArgs e)
        {
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/INN字符处理/字符截取.mp4", "字符截取");
                return;
            }
            InnOption.TrucRight();
        }

        private void TrucMid_Click(object sender, RibbonControlEventArgs e)
        {
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/INN字符处理/字符截取.mp4", "字符截取");
                return;
            }
            InnOption.TrucMid();
        }

        private void WeeklyDate_Click(object sender, RibbonControlEventArgs e)
        {
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/INN字符处理/获取星期.mp4", "获取星期");
                return;
            }
            InnPblc.GetWeeklyDate();
        }

        private void TrucIP_Click(object sender, RibbonControlEventArgs e)
        {
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/INN字符处理/字符截取.mp4", "字符截取");
                return;
            }
            InnOption.TrucWd("(1\\d{2}|2[0-4]\\d|25[0-5]|[1-9]\\d|[1-9])\\.(1\\d{2}|2[0-4]\\d|25[0-5]|[1-9]\\d|\\d)\\.(1\\d{2}|2[0-4]\\d|25[0-5]|[1-9]\\d|\\d)\\.(1\\d{2}|2[0-4]\\d|25[0-5]|[1-9]\\d|\\d)", true);
        }

        private void TrucUrl_Click(object sender, RibbonControlEventArgs e)
        {
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/INN字符处理/字符截取.mp4", "字符截取");
                return;
            }
            InnOption.TrucWd("(((https?|ftp|file)://)|(www\\.))[-A-Za-z0-9+&@#/%?=~_|!:,.;]+[-A-Za-z0-9+&@#/%=~_|]", false);
        }

        private void TrucEmail_Click(object sender, RibbonControlEventArgs e)
        {
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/INN字符处理/字符截取.mp4", "字符截取");
                return;
            }
            InnOption.TrucWd("([a-zA-Z0-9_\\-\\.]+)@((?:[a-zA-Z0-9\\-]+\\.)+)([a-zA-Z0-9]+)", true);
        }

        private void TrucPhoneNum_Click(object sender, RibbonControlEventArgs e)
        {
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/INN字符处理/字符截取.mp4", "字符截取");
                return;
            }
            // The first alternative matches 11 digits starting with 1 and then 3, 4, 5, 7 or 8.
            // The second matches a 3–4 digit prefix, an optional hyphen and 7–8 digits. For
            // example, 010-12345678 matches through the second alternative.
            InnOption.TrucWd("(1[34578]\\d{9})|(((\\d{3})(\\d)?)(-)?\\d{7}(\\d)?)", true);
        }
    }
}
