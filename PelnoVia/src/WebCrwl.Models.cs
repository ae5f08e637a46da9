/*
 * Event handlers for an Excel add-in's web-crawl task pane. They hide the pane when another sheet
 * becomes active, export the "WebCrawl_Model" sheet to a new workbook, import a template workbook
 * into that sheet, and start data retrieval. The export copies the model sheet and clears the
 * contents of every cell that carries a comment before saving. The import overwrites the model
 * sheet with the first sheet of the chosen file.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Microsoft.Office.Interop.Excel;
using System.ComponentModel.Design;
using ADODB;
using MySql.Data.MySqlClient;


namespace PelnoVia
{
    public partial class WebCrwl : UserControl
    {

        /// <summary>
        /// Hides the first custom task pane when the newly active sheet's name does not contain
        /// "WebCrawl" (as SqlCelRibbon.WebScrawl_Deactivate).
        /// </summary>
        private void WebScrawl_Deactivate()
        {
                if (!app.ActiveSheet.Name.Contains("WebCrawl"))
                {
                    Globals.ThisAddIn.CustomTaskPanes[0].Visible = false;
                }
            
        }

        private void SvModel_Click(object sender, EventArgs e)
        {
            CreateTableWebCrawler();
            Microsoft.Office.Interop.Excel.Workbook book = app.ActiveWorkbook;
            Microsoft.Office.Interop.Excel.Worksheet sheet = null;
            try
            {
                // Indexing Worksheets by a name that does not exist throws, so the catch is the
                // check that the model sheet is present.
                sheet = book.Worksheets["WebCrawl_Model"];
            }
            catch (Exception e1)
            {
                MessageBox.Show("不存在表 WebCrawl_Model", "表不存在", MessageBoxButtons.OK);
                return;
            }
            app.ScreenUpdating = false;
            Microsoft.Office.Interop.Excel.Workbook tearsheet = app.Workbooks.Add();
            // The whole model sheet is pasted at A1 of the new workbook's first sheet.
            sheet.Cells.Copy(tearsheet.Worksheets[1].Cells[1, 1]);
            Microsoft.Office.Interop.Excel.Range range = null;
            // Every used cell with a comment is gathered into one union range so all of them are
            // cleared in a single call.
            foreach (Microsoft.Office.Interop.Excel.Range item in tearsheet.Worksheets[1].UsedRange)
            {
                if (item.Comment != null)
                {
                    if (range == null)
                    {
                        range = item;
                    }
                    else
                    {
                        range = app.Union(range, item);//单元格醒目标记添加到要删除的区域集合
                    }
                }
            }
            if (range != null)
            {
                // ClearContents removes values and formulas but leaves the comments and formatting
                // in place.
                range.ClearContents();
            }
            // Deleting from the last sheet down to index 2 keeps the remaining indexes valid and
            // leaves only the first sheet.
            for (int j = tearsheet.Worksheets.Count; j >= 2; j--)
            {
                app.ScreenUpdating = false;
                tearsheet.Worksheets[j].Delete();
                app.ScreenUpdating = true;
            }
            app.ScreenUpdating = true;
            SaveFileDialog sFD = new SaveFileDialog();
            sFD.Filter = "Excel文件|*.xlsx";
            // If the dialog is cancelled, the new workbook stays open without being saved.
            if (sFD.ShowDialog() == DialogResult.OK)
            {
                tearsheet.SaveAs(sFD.FileName);
            }
        }

        private void ImModel_Click(object sender, EventArgs e)
        {
            CreateModel();
            Microsoft.Office.Interop.Excel.Workbook book = app.ActiveWorkbook;
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Multiselect = false;//当前选择器为单选模式
            fileDialog.Title = "请选择模板";//窗口头部文字
            fileDialog.Filter = "Excel文件|*.xlsx";
            string file = "";
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                file = fileDialog.FileName;
            }
            else
            {
                // CreateModel has already run by the time a cancel returns here.
                return;
            }
            Microsoft.Office.Interop.Excel.Workbook wb = app.Workbooks.Open(file);
            Microsoft.Office.Interop.Excel.Worksheet w = book.Worksheets["WebCrawl_Model"];
            app.ScreenUpdating = false;
            // The template's first sheet is pasted over the model sheet starting at A1.
            wb.Worksheets[1].Cells.Copy(w.Cells[1, 1]);
            app.ScreenUpdating = true;
            // Passing false closes the template without saving changes to it.
            wb.Close(false);
        }

        private void GetData_Click(object sender, EventArgs e)
        {
            GetDataBegin();
        }
    }
}
