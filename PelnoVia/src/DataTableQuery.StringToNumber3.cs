/*
 * Turns text that reads as a plain decimal number in the column under the cell rn into decimal
 * values, working on the active sheet. The data runs from the row below rn down to the last filled
 * cell of that column. A single data cell is checked and set directly. A longer block is read into
 * an array, changed there and written back.
 */
using System;
using System.Data;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    internal partial class DataTableQuery
    {
        
        public static void StringToNumber3(Range rn)
        {
            Worksheet worksheet = Globals.ThisAddIn.Application.ActiveSheet;
            // Jumps up from the sheet's bottom row, 1048576, to find the last non-empty row of
            // rn's column.
            int lnh =Globals.ThisAddIn.Application.ActiveSheet.Cells[1048576, rn.Column].End(XlDirection.xlUp).Row;  //最終行
            if (lnh > 1)
            {
                // A one-cell range returns a scalar Value rather than an array, so this case
                // cannot share the array loop.
                if (lnh == rn.Offset[1, 0].Row) //1行目がデータ ラスト行が見出し
                {
                    // Accepts an optional sign with digits, digits plus a dot, or a leading dot:
                    // "-12.", ".5" and "+7" match, while "1e3" and "1,000" do not.
                    if (Regex.IsMatch(PblcDBOPT.GetString(rn.Offset[1, 0]), @"^[+-]?(([0-9]+$)|([0-9]+\.[0-9]*$)|(\.[0-9]+$))"))
                    {
                        rn.Offset[1, 0].Value = Convert.ToDecimal(PblcDBOPT.GetString(rn.Offset[1, 0]));
                    }
                }
                else
                {
                    // A multi-cell Value is a 1-based two-dimensional object array, with empty
                    // cells as null.
                    var cellformat = worksheet.Range[rn.Offset[1, 0], Globals.ThisAddIn.Application.ActiveSheet.Cells[lnh, rn.Column]].Value;
                    // The range is one column wide, so Length equals the row count.
                    for (int i = 1; i <= cellformat.Length; i++)
                    {
                        if (cellformat.GetValue(i, 1) != null && Regex.IsMatch(cellformat.GetValue(i, 1).ToString(), @"^[+-]?(([0-9]+$)|([0-9]+\.[0-9]*$)|(\.[0-9]+$))"))
                        {
                            cellformat.SetValue(Convert.ToDecimal(cellformat.GetValue(i, 1)), i, 1);
                        }
                    }
                    // Writes every value back in a single assignment.
                    worksheet.Range[rn.Offset[1, 0], Globals.ThisAddIn.Application.ActiveSheet.Cells[lnh, rn.Column]].Value = cellformat;
                }
            }
        }
    }
}
