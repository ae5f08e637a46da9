/*
 * Reads a table name from column A of the active cell's row, writes that table's CSV info as a
 * header row plus data rows into a sheet added as "TableStructure", then formats it; Adjustcolumns
 * autofits and caps widths at 20.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Windows.Forms;
namespace PelnoVia
{
    partial class PblcDBOPT
    {
        static public void CSVTableStructure()
        {
            // Every return must restore ScreenUpdating, including the early exit below.
            app.ScreenUpdating = false;
            Microsoft.Office.Interop.Excel.Worksheet sheet = app.ActiveSheet;
            string sTable = GetString(sheet.Cells[app.ActiveCell.Row, 1]);
            if (!pb.IsTablein(sTable, "", ""))
            {
                MessageBox.Show("表 " + sTable + " 不存在！", "表不存在", MessageBoxButtons.OK);
                app.ScreenUpdating = true;
                return;
            }
            DataTable rSource = pb.GetCsvInf(sTable);
            AddTable("TableStructure");
            // Re-reads the active sheet after AddTable, so the writes go to whatever sheet is
            // active now.
            sheet = app.ActiveSheet;
            // One extra row holds column names; 3 rows by 4 columns gives a 4x4 array.
            string[,] rRange = new string[rSource.Rows.Count + 1, rSource.Columns.Count];
            for (int i = 0; i < rSource.Columns.Count; i++) rRange[0, i] = rSource.Columns[i].ColumnName;
            for (int i = 0; i < rSource.Rows.Count; i++)
                for (int j = 0; j < rSource.Columns.Count; j++)
                    rRange[1 + i, j] = rSource.Rows[i][j].ToString();
            // Upper bounds are zero-based, so adding 1 gives the 1-based extent: a 4x4 array fills
            // A1:D4.
            sheet.Range[sheet.Cells[1, 1], sheet.Cells[1 + rRange.GetUpperBound(0), 1 + rRange.GetUpperBound(1)]].Value = rRange;

            Adjustcolumns(1);
            sheet.Range["A1"].CurrentRegion.Borders.LineStyle = 1;
            sheet.Range["a1:d1"].Interior.Color = 6750156;
            sheet.Range["a1:d1"].EntireColumn.AutoFit();
            app.ScreenUpdating = true;

        }
        static public void Adjustcolumns(int sRow)
        {
            Microsoft.Office.Interop.Excel.Worksheet sheet = app.ActiveSheet;
            // Moves left from column 16384 to find the last filled cell in row sRow.
            int j = sheet.Cells[sRow, 16384].End[Microsoft.Office.Interop.Excel.XlDirection.xlToLeft].Column;
            sheet.Range["1:" + j].EntireColumn.AutoFit();
            for (int i = 1; i <= j; i++)
            {
                if (sheet.Cells[sRow, i].EntireColumn.ColumnWidth > 20) sheet.Cells[sRow, i].EntireColumn.ColumnWidth = 20;
            }
        }
    }
}
