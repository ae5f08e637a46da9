/*
 * Auto-fits the active sheet's columns from sCol rightward, then caps at 20 any of them wider than
 * that, up to the last used cell in row sRow.
 */
using System;
using System.Security.Cryptography;
using System.Numerics;

using ADODB;
using System.Data.Common;
using System.Data.SqlClient;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Core = Microsoft.Office.Core;

 namespace PelnoVia
{

    partial class PblcDBOPT
    {
      
        public static void AdjustcolumnsRC(int sRow, int sCol)
        {
            Microsoft.Office.Interop.Excel.Worksheet currentSheet;
            currentSheet = app.ActiveSheet;
            currentSheet.Range[currentSheet.Cells[1, sCol], currentSheet.Cells[1, 16384]].EntireColumn.AutoFit();

            int i = sCol;
            // The bound is the last non-empty cell in row sRow, found by jumping left from the
            // sheet's final column.
            while (i <= currentSheet.Cells[sRow, 16384].End[
                    Microsoft.Office.Interop.Excel.XlDirection.xlToLeft].Column)
            {
                // An auto-fit width of 35 drops to 20, while 12 is left as it is.
                if (currentSheet.Cells[sRow, i].EntireColumn.ColumnWidth > 20)
                {
                    currentSheet.Cells[sRow, i].EntireColumn.ColumnWidth = 20;
                }
                i++;
            }

        }



    }
}
