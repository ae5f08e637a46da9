/*
 * Prepares the active workbook's WebCrawl sheet when a button is clicked, but only after
 * PrepareTest passes: it writes header labels into E1:J1 and fills column E from notes attached to
 * column C cells.
 */
namespace PelnoVia
{
    public partial class WebCrwl : System.Windows.Forms.UserControl
    {
        private void Prepare_Click(System.Object sender, System.EventArgs e)
        {
            if (!PrepareTest())
            {
                return ;
            }

            Microsoft.Office.Interop.Excel.Workbook workbook = app.ActiveWorkbook;
            Microsoft.Office.Interop.Excel.Worksheet xslSheet;
            try
            {
                // Looking up a missing sheet by name throws a COMException, which the catch turns
                // into a message and an early return.
                xslSheet = workbook.Worksheets["WebCrawl"];
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                System.Windows.Forms.MessageBox.Show("请先创建表 WebCrawl", "创建表", System.Windows.Forms.MessageBoxButtons.OK);
                return ;
            }

            xslSheet.Range["E1:J1"].set_Value(System.Type.Missing, new[] { "原Url", "Url左边", "拼接地址", "Url右边", "拼接预览", "拼接结果" });
            xslSheet.Range["E1:J1"].Interior.Color = 0x66FFCC;

            // Jumps up from the sheet's last row to the last non-empty cell in column C; an empty
            // column gives row 1, so the loop runs zero times.
            int nlast = xslSheet.Cells[1048576, 3].End[Microsoft.Office.Interop.Excel.XlDirection.xlUp].Row;
            if (nlast > 1)
            {
                xslSheet.Range[xslSheet.Cells[2, 5], xslSheet.Cells[nlast, 5]].HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignFill;
            }
            for (int ni = 2; ni <= nlast; ++ni)
            {
                // Rows without a note, or whose note has no comma, are skipped.
                var comment = xslSheet.Cells[ni, 3].Comment;
                if (comment == null)
                {
                    continue;
                }
                string text = comment.Text();
                int comma = text.IndexOf(",");
                if (comma < 0)
                {
                    continue;
                }
                // A note reading "abc,def" puts "abc" into column E; a leading comma writes an
                // empty string.
                xslSheet.Cells[ni, 5].Value = text.Substring(0, comma);
            }
        }
    }
}
