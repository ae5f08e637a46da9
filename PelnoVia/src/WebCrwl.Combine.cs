/*
 * Adds three button handlers for the "WebCrawl" worksheet and the active sheet. One rebuilds each
 * column C cell's note from columns F, G and H plus the old note's tail. The other two let the
 * user pick a source range and a target range, and the second pick copies source to target on the
 * active sheet.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using System.Drawing.Imaging;
using ADODB;
using DataTable = System.Data.DataTable;
using Microsoft.Win32;

namespace PelnoVia
{
    public partial class WebCrwl : System.Windows.Forms.UserControl
    {
        private void Combine_Click(object sender, EventArgs e)
        {
            if(!TestPreviewRegular())
            	return;
            Workbook wkb = app.ActiveWorkbook;
            Worksheet wsht = wkb.Worksheets["WebCrawl"];
            // Finds the last filled row in column C by jumping up from the sheet's last row,
            // 1048576; row 1 is skipped as a header.
            int xrow = wsht.Cells[1048576,3].End[XlDirection.xlUp].Row;
            for (int i = 2; i <= xrow; i++)
            {
                // Keeps the old note from its first comma to the end. For example, "old,12" yields
                // ",12", and the new note becomes F+G+H+",12". A note without a comma, or no note,
                // throws here.
                var rCol = wsht.Cells[i, 3].Comment.Text().Substring(wsht.Cells[i, 3].Comment.Text().IndexOf(","), wsht.Cells[i, 3].Comment.Text().Length - wsht.Cells[i, 3].Comment.Text().IndexOf(","));
                wsht.Cells[i, 3].ClearComments();
                wsht.Cells[i, 3].AddComment(PblcDBOPT.GetString(wsht.Cells[i, 6]) + PblcDBOPT.GetString(wsht.Cells[i, 7]) + PblcDBOPT.GetString(wsht.Cells[i, 8]) + rCol);
            }
            MessageBox.Show("完成拼接", "完成拼接", MessageBoxButtons.OK);
        }

        private void OrgCell_Click(object sender, EventArgs e)
        {
            Microsoft.Office.Interop.Excel.Range rg = null;
            try
            {
                // Type 8 makes the prompt return a Range; cancelling makes the assignment fail, so
                // the user sees the message and nothing changes.
                rg = app.InputBox("选取待复制的单元格",Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing, 8);
            }
            catch (System.Exception err)
            {
                MessageBox.Show(err.Message);
                return;
            }
            // Passing 0,0 gives a relative address such as "B3" with no dollar signs.
            this.Slctadd.Text = rg.Address[0, 0, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing];
        }

		private void PasteCell_Click(object sender, System.EventArgs e)
		{
			Microsoft.Office.Interop.Excel.Range rg = null;
			try
			{
				rg = app.InputBox("选取复制到的单元格",Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing, 8);
			}
			catch (System.Exception err)
			{
				MessageBox.Show(err.Message);
				return;
			}
			this.PasteAdd.Text = rg.Address[0, 0, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing] ;
			// The copy needs a source address from OrgCell_Click; both addresses are read against
			// the sheet active now.
			if(this.Slctadd.Text.Trim().Length > 0)
			{
				try
				{
					Microsoft.Office.Interop.Excel.Worksheet sht = app.ActiveSheet;
					sht.Range[ this.Slctadd.Text.Trim()].Copy(sht.Range[ this.PasteAdd.Text]);
				}
				catch (System.Exception err)
				{
					MessageBox.Show(err.Message);
				}
			}
		}
    }
}
