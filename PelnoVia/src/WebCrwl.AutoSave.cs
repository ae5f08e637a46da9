/*
 * Exports the values of the WebCrawl_Model sheet to a timestamped workbook in the temp folder, and
 * handles the control's schedule buttons, temp-file cleanup and search window. SaveDataAuto copies
 * the sheet into a new workbook, deletes earlier exports with the same file-name prefix, caps
 * column widths through AdjustData, then saves to tempFile and closes the workbook. The start and
 * stop buttons run the OntimeWork timer with the interval field, and the DeleteFiles timer removes
 * temp files named after the configured email subject.
 */
namespace PelnoVia
{
    using Microsoft.Office.Interop.Excel;
    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public partial class WebCrwl : UserControl
    {
        private void SaveDataAuto()
        {
            Worksheet sheet = this.app.ActiveWorkbook.Worksheets["WebCrawl_Model"];
            Workbook workbook = this.app.Workbooks.Add(Type.Missing);
            sheet.Cells.Copy(Type.Missing);
            // Pasting values only leaves the export without formulas, so it no longer depends on
            // the source workbook.
            workbook.Worksheets[1].Cells[1, 1].PasteSpecial(XlPasteType.xlPasteValues);
            string tempPath = Path.GetTempPath();
            string info = "咪咕视频热点新闻爬取" + DateTime.Now.ToString("yyMMddhhmm") + ".xlsx";
            this.tempFile = tempPath + info;
            // Older exports are removed before SaveAs, so only the file saved in this call
            // remains.
            foreach (FileSystemInfo info2 in new DirectoryInfo(tempPath).GetFileSystemInfos())
            {
                if (info2.Name.Contains("咪咕视频热点新闻爬取"))
                {
                    File.Delete(info2.FullName);
                }
            }
            // This works on whichever sheet is active at this point, which comes after the
            // Workbooks.Add call above.
            this.AdjustData();
            workbook.SaveAs(this.tempFile, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            workbook.Close(false, Type.Missing, Type.Missing);
        }

        private void AdjustData()
        {
            Worksheet sheet = this.app.ActiveSheet;
            // Column 16384 is the last sheet column, so End(xlToLeft) finds the last used column
            // in row 1 and row 2; if those are 5 and 8, num is 8 and columns A to H are capped at
            // width 20.
            int num = Math.Max(sheet.Cells[1, 0x4000].End[XlDirection.xlToLeft].Column, sheet.Cells[2, 0x4000].End[XlDirection.xlToLeft].Column);
            sheet.Range["a:zz", Type.Missing].EntireColumn.AutoFit();
            for (int i = 0; i < num; i++)
            {
                if (sheet.Cells[1, i + 1].EntireColumn.ColumnWidth > 20)
                {
                    sheet.Cells[1, i + 1].EntireColumn.ColumnWidth = 20;
                }
            }
        }

        private void ClearCells()
        {
            Worksheet sheet = this.app.ActiveSheet;
            // Row 1 is kept and every row below it is cleared, across all columns.
            sheet.Range[sheet.Cells[2, 1], sheet.Cells[0x100000, 0x4000]].ClearContents();
        }

        private void DeleteFiles_Tick(object sender, EventArgs e)
        {
            // The timer is paused during the sweep; if a delete throws, it stays off.
            this.DeleteFiles.Enabled = false;
            string tempPath = Path.GetTempPath();
            string appsetting = ConfigMethod.GetAppsetting("EmailSubject");
            foreach (FileInfo info in new DirectoryInfo(tempPath).GetFiles())
            {
                // The length check stops an empty subject from matching every file name.
                if (info.Name.Contains(appsetting) && (appsetting.Length > 0))
                {
                    File.Delete(info.FullName);
                }
            }
            this.DeleteFiles.Enabled = true;
        }

        private void StartSchedule_Click(object sender, EventArgs e)
        {
            this.OntimeWork.Enabled = true;
            // The interval is set before Start, so the first tick uses it.
            this.OntimeWork.Interval = this.interval;
            this.OntimeWork.Start();
            this.TimeSchedualStatus.Text = "定时任务已开启";
            this.TimeSchedualStatus.ForeColor = Color.Red;
        }

        private void StopSchedule_Click(object sender, EventArgs e)
        {
            this.OntimeWork.Enabled = false;
            this.OntimeWork.Stop();
            this.TimeSchedualStatus.Text = "";
        }

        private void SearchResorc_Click(object sender, EventArgs e)
        {
            // Only one search window is kept open: an existing one is brought to the front.
            Form form = System.Windows.Forms.Application.OpenForms["WebSearch"];
            if (form == null)
            {
                new WebSearch().Show();
            }
            else
            {
                form.Activate();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
