/*
 * Tidies and inspects the "AsistQuery" sheet of the active workbook: AdjustCols autofits one row's
 * columns and then caps their width, and RowCt counts rows whose third-column cell has one
 * particular fill colour.
 */
using System;
using System.Text;
using Excel = Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json;
using Point = System.Drawing.Point;
using System.Net.Http.Headers;

namespace PelnoVia
{
    partial class TBAsistQuery
    {
        public static void AdjustCols(int sRow)
        {
            Excel.Workbook workbook = app.ActiveWorkbook;
            Excel.Worksheet TheWorksheet = workbook.Worksheets["AsistQuery"];

            TheWorksheet.Range[TheWorksheet.Cells[sRow, 7], TheWorksheet.Cells[sRow, 100]].EntireColumn.AutoFit();

            Excel.Range lastUsedCell;
            // When column 99 of the row is empty, jumping left from column 100 finds the last
            // filled cell; otherwise column 100 itself is taken as the end.
            if (PblcDBOPT.GetString(TheWorksheet.Cells[sRow, 99]).Length == 0)
            {
                lastUsedCell = TheWorksheet.Cells[sRow, 100].End[Excel.XlDirection.xlToLeft];
            }
            else
            {
                lastUsedCell = TheWorksheet.Cells[sRow, 100];
            }
            
            // Starts at column 1, so columns 1 to 6, which were not autofitted, are capped too; a
            // width of 35 becomes 20.
            for (int i = 1; i <= lastUsedCell.Column; i++)
            {
                if (TheWorksheet.Cells[sRow, i].EntireColumn.ColumnWidth > 20)
                {
                    TheWorksheet.Cells[sRow, i].ColumnWidth = 20;
                }
            }
        }

        public static int RowCt()
        {
            Excel.Workbook workbook = app.ActiveWorkbook;
            Excel.Worksheet TheWorksheet = workbook.Worksheets["AsistQuery"];
            int RowCt = 0;

            // Rows 1 and 2 are skipped, and the upper bound is recomputed on each pass.
            for (int i = 3; i <= GetLastrow(1,1); i++)
            {
                // Only an exact colour match is counted.
                if (TheWorksheet.Cells[i, 3].Interior.Color == 14470546)
                {
                    RowCt = RowCt + 1;
                }
            }

            return RowCt;
        }

        
    }
}
