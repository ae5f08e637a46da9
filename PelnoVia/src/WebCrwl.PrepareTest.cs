/*
 * Checks, before a crawl test, that the active workbook's WebCrawl_Model sheet is usable: each
 * cell in column C from row 2 to the last filled one must carry a comment whose text before the
 * first comma contains "http". It shows a message and returns false at the first failure, true
 * otherwise.
 */
using System;
using System.Windows.Forms;

using Microsoft.Office.Interop.Excel;
using System.Net.Http;
using Newtonsoft.Json;
using HtmlAgilityPack;
using VBIDE= Microsoft.Vbe.Interop;
using Microsoft.Office.Core;
using System.Security.Policy;
using Microsoft.Win32;
namespace PelnoVia
{
    public partial class WebCrwl : UserControl
    {
		bool PrepareTest()
        {
            Workbook currentWorkbook = app.ActiveWorkbook;
            Worksheet modelWorksheet = null;

            try
            {
                // Indexing Worksheets by a missing name throws, so the catch turns that into a
                // prompt to create the sheet.
                modelWorksheet = currentWorkbook.Worksheets["WebCrawl_Model"];
            }
            catch (Exception)
            {
                MessageBox.Show("请先创建表 WebCrawl_Model", "创建表", MessageBoxButtons.OK);
                return false;
            }

            // End(xlUp) from the sheet's last row finds the lowest non-empty cell in column C, so
            // with only a header the loop never runs.
            int max = modelWorksheet.Cells[1048576, 3].End(XlDirection.xlUp).Row;
            for(int i = 2;i <= max;i++)
            {
                if (modelWorksheet.Cells[i,3].Comment == null)
                {
                    MessageBox.Show("单元格" + modelWorksheet.Cells[i, 3].Address(0, 0) + "无批注！", "数据不规范", MessageBoxButtons.OK);
                    return false;
                }
                string text = (string)modelWorksheet.Cells[i, 3].Comment.Text();
                if (!text.Contains(","))
                {
                    MessageBox.Show("批注不规范，建议使用SqlCel自动生成的批注", "数据不规范", MessageBoxButtons.OK);
                    return false;
                }
                // The comparison is case-insensitive.
                if (!text.Substring(0, text.IndexOf(",")).ToLower().Contains("http"))
                {
                    MessageBox.Show("网址不规范", "数据不规范", MessageBoxButtons.OK);
                    return false;
                }
            }

            return true;
        }
    }
}
