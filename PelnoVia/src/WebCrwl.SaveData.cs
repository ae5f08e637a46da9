/*
 * Two button handlers for an Excel add-in control. The first copies the third comma-separated
 * field of each column-A cell comment on sheet "WebCrawl" into column B. The second calls
 * CreateTableWebCrawler, copies sheet "WebCrawl_Model" as values into a new workbook and saves it
 * to a path the user picks. Each shows a message box and stops if its sheet is absent.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Web;
using System.Windows.Forms;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Excel;
using Microsoft.Win32;
using Newtonsoft.Json;


namespace PelnoVia
{
	public partial class WebCrwl : UserControl
	{
		
		private void Lables_Click(object sender, EventArgs e)
		{
			Microsoft.Office.Interop.Excel.Workbook activeWorkbook = this.app.ActiveWorkbook;
			Microsoft.Office.Interop.Excel.Worksheet worksheet = null;
			try
			{
				worksheet = activeWorkbook.Worksheets["WebCrawl"];
				worksheet.Activate();
			}
			catch (Exception)
			{
				MessageBox.Show("不存在表 WebCrawl", "表不存在", MessageBoxButtons.OK);
				return;
			}
			// Finds the last used row by jumping up from the sheet's final row in column A; a
			// result of 1 means only the header row exists.
			int num = (int)worksheet.Cells[1048576, 1].End[XlDirection.xlUp].Row;
			if (num == 1)
			{
				return;
			}
			char[] separator = ",".ToCharArray();
			for (int i = 2; i <= num; i++)
			{
				if (worksheet.Cells[i, 1].Comment != null)
				{
					string[] array = worksheet.Cells[i, 1].Comment.Text().Split(separator);
					try
					{
						// A comment with fewer than three fields throws here, and the empty catch
						// skips that row.
						worksheet.Cells[i, 2].Value2 = array[2];
					}
					catch (Exception)
					{
					}
				}
			}
		}

		private void SaveData_Click(object sender, EventArgs e)
		{
			this.CreateTableWebCrawler();
			Microsoft.Office.Interop.Excel.Workbook activeWorkbook = this.app.ActiveWorkbook;
			Microsoft.Office.Interop.Excel.Worksheet worksheet = null;
			try
			{
				worksheet = activeWorkbook.Worksheets["WebCrawl_Model"];
			}
			catch (Exception)
			{
				MessageBox.Show("不存在表 WebCrawl_Model", "表不存在", MessageBoxButtons.OK);
				return;
			}
			Microsoft.Office.Interop.Excel.Workbook workbook = this.app.Workbooks.Add(Type.Missing);
			worksheet.Cells.Copy(Type.Missing);
			// Pasting values only drops formulas, so the saved file holds the computed results.
			workbook.Worksheets[1].Cells[1, 1].PasteSpecial(Microsoft.Office.Interop.Excel.XlPasteType.xlPasteValues);
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.Filter = "Excel文件|*.xlsx";
			// If the dialog is cancelled, the new workbook stays open unsaved.
			if (saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				workbook.SaveAs(saveFileDialog.FileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
			}
		}


	}
}
