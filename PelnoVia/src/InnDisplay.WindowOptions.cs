using System;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    public partial class InnDisplay
    {
        // Window.DisplayWorkbookTabs/DisplayZeros/DisplayFormulas, Application.RollZoom and
        // Worksheet.DisplayPageBreaks are reached late-bound (dynamic), as Excel's automation allows.

        /// <summary>
        /// Shows Excel's current settings: the boxes are ticked as the settings stand (setting them raises their
        /// handlers, which write back the same values) and the Enter directions are listed 上/下/左/右, in the order
        /// EnterDirection_SelectedIndexChanged reads them.
        /// </summary>
        private void InnDisplay_Load(object sender, EventArgs e)
        {
            Excel.Window win = app.ActiveWindow;
            dynamic lateWin = win;
            dynamic lateApp = app;
            horizontalScroll.Checked = win.DisplayHorizontalScrollBar;
            verticalScroll.Checked = win.DisplayVerticalScrollBar;
            hvtitles.Checked = win.DisplayHeadings;
            tableGrid.Checked = win.DisplayGridlines;
            PageDisp.Checked = win.View == Excel.XlWindowView.xlPageLayoutView;
            statusBar.Checked = app.DisplayStatusBar;
            editBar.Checked = app.DisplayFormulaBar;
            TryRead(() => tablesLable.Checked = (bool)lateWin.DisplayWorkbookTabs);
            TryRead(() => displayZores.Checked = (bool)lateWin.DisplayZeros);
            TryRead(() => displayFunctions.Checked = (bool)lateWin.DisplayFormulas);
            TryRead(() => mouseShrink.Checked = (bool)lateApp.RollZoom);
            TryRead(() => pageDispach.Checked = (bool)app.ActiveSheet.DisplayPageBreaks);
            switch (app.DisplayCommentIndicator)
            {
                case Excel.XlCommentDisplayMode.xlNoIndicator:
                    dontdisplayCmmt.Checked = true;
                    break;
                case Excel.XlCommentDisplayMode.xlCommentAndIndicator:
                    displayCmmt.Checked = true;
                    break;
                default:
                    hovetoDisplay.Checked = true;
                    break;
            }
            EnterDirection.Items.Clear();
            EnterDirection.Items.AddRange(new object[] { "上", "下", "左", "右" });
            switch (app.MoveAfterReturnDirection)
            {
                case Excel.XlDirection.xlUp: EnterDirection.SelectedIndex = 0; break;
                case Excel.XlDirection.xlToLeft: EnterDirection.SelectedIndex = 2; break;
                case Excel.XlDirection.xlToRight: EnterDirection.SelectedIndex = 3; break;
                default: EnterDirection.SelectedIndex = 1; break;
            }
        }

        /// <summary>A setting this Excel cannot report leaves its box as the designer set it.</summary>
        private static void TryRead(Action read)
        {
            try
            {
                read();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>鼠标悬停显示: comments show only as their indicator until the mouse rests on the cell.</summary>
        private void hovetoDisplay_CheckedChanged(object sender, EventArgs e)
        {
            if (this.hovetoDisplay.Checked == true)
            {
                app.ActiveWindow.DisplayNoteIndicator = true;
                app.DisplayCommentIndicator = Excel.XlCommentDisplayMode.xlCommentIndicatorOnly;
            }
        }

        /// <summary>智能鼠标缩放: rolling the mouse wheel zooms instead of scrolling.</summary>
        private void mouseShrink_CheckedChanged(object sender, EventArgs e)
        {
            dynamic lateApp = app;
            lateApp.RollZoom = this.mouseShrink.Checked;
        }

        /// <summary>工作表标签: the sheet tabs of the workbook window.</summary>
        private void tablesLable_CheckedChanged(object sender, EventArgs e)
        {
            dynamic lateWin = app.ActiveWindow;
            lateWin.DisplayWorkbookTabs = this.tablesLable.Checked;
        }

        /// <summary>分页符: the page breaks of the active sheet.</summary>
        private void pageDispach_CheckedChanged(object sender, EventArgs e)
        {
            app.ActiveSheet.DisplayPageBreaks = this.pageDispach.Checked;
        }

        private void verticalScroll_CheckedChanged(object sender, EventArgs e)
        {
            app.ActiveWindow.DisplayVerticalScrollBar = this.verticalScroll.Checked;
        }

        private void tableGrid_CheckedChanged(object sender, EventArgs e)
        {
            app.ActiveWindow.DisplayGridlines = this.tableGrid.Checked;
        }

        /// <summary>显示零值: cells holding 0 show it (unticked they look empty).</summary>
        private void displayZores_CheckedChanged(object sender, EventArgs e)
        {
            dynamic lateWin = app.ActiveWindow;
            lateWin.DisplayZeros = this.displayZores.Checked;
        }

        /// <summary>显示公式: cells show their formulas instead of the results.</summary>
        private void displayFunctions_CheckedChanged(object sender, EventArgs e)
        {
            dynamic lateWin = app.ActiveWindow;
            lateWin.DisplayFormulas = this.displayFunctions.Checked;
        }
    }
}
