namespace PelnoVia
{
    public partial class WebCrwl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Fills the header cells E1:J1 and, for each data row, writes into column E the part of
        /// the column C note before the first comma.
        /// </summary>
        private void Prepare_Click(System.Object sender, System.EventArgs e)
        {
            if (!PrepareTest())
            {
                return ;
            }

            Microsoft.Office.Interop.Excel.Workbook workbook = app.ActiveWorkbook;
            Microsoft.Office.Interop.Excel.Worksheet xslSheet = workbook.Worksheets["WebCrawl"];

            xslSheet.Range["E1:J1"].set_Value(System.Type.Missing, new[] { "原Url", "Url左边", "拼接地址", "Url右边", "拼接预览", "拼接结果" });
            xslSheet.Range["E1:J1"].Interior.Color = 0x66FFCC;

            // Row count is taken from column C, scanning up from the last sheet row, so blank
            // cells inside the column do not end the loop early.
            int nlast = xslSheet.Cells[1048576, 3].End[Microsoft.Office.Interop.Excel.XlDirection.xlUp].Row;
            if (nlast > 1)
            {
                xslSheet.Range[xslSheet.Cells[2, 5], xslSheet.Cells[nlast, 5]].HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignFill;
            }
            for (int ni = 2; ni <= nlast; ++ni)
            {
                // Each data row must carry a note containing a comma.
                string text = xslSheet.Cells[ni, 3].Comment.Text();
                xslSheet.Cells[ni, 5].Value = text.Substring(0, text.IndexOf(","));
            }
        }
    }
}
