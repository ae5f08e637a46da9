using System;
using System.Data;
using Microsoft.Office.Interop.Excel;
namespace PelnoVia
{
    internal partial class DataTableQuery
    {
        /// <summary>
        /// Converts the text values below the header cell rn on sheet "AsistQuery" to doubles, but
        /// only when the DataTable column whose name matches the header text has a numeric
        /// DataType.
        /// </summary>
        public static void StringToNumber(System.Data.DataTable dt, Range rn)
        {
            string s


 = PblcDBOPT.GetString(rn);
            bool bln = false;
            // The loop doesn't break, so if several columns share the header's name, the last
            // match decides; with no match bln stays false and nothing is converted.
            for (int i = 0; i <= dt.Columns.Count - 1; i++)
            {
                if (dt.Columns[i].ColumnName.Equals(s))
                {
                    switch (dt.Columns[i].DataType.ToString())
                    {
                        case "System.Decimal":
                            bln = true;
                            break;
                        case "System.Double":
                            bln = true;
                            break;
                        case "System.Int16":
                            bln = true;
                            break;
                        case "System.Int32":
                            bln = true;
                            break;
                        case "System.Int64":
                            bln = true;
                            break;
                        case "System.Single":
                            bln = true;
                            break;
                        case "System.UInt16":
                            bln = true;
                            break;
                        case "System.UInt32":
                            bln = true;
                            break;
                        case "System.UInt64":
                            bln = true;
                            break;
                        default:
                            bln = false;
                            break;
                    }
                }
            }

            if (bln)
            {
                Workbook wk = Globals.ThisAddIn.Application.ActiveWorkbook;
                Worksheet wst = wk.Worksheets["AsistQuery"];
                // 1048576 is the last row of an .xlsx sheet; End(xlUp) from there finds the last
                // non-empty cell in the header's column.
                int Row = wst.Cells[1048576, rn.Column].End[XlDirection.xlUp].Row;


                // Row 1 or less means nothing sits below the header, so there is nothing to
                // convert.
                if (Row > 1)
                {
                    // A multi-cell Range.Value comes back as a 1-based two-dimensional array,
                    // hence the (i, 1) indexing.
                    System.Array ky = wst.Range[rn.Offset[1, 0], wst.Cells[Row, rn.Column]].Value;
                    for (int i = 1; i <= ky.GetUpperBound(0); i++)
                        ky.SetValue(Convert.ToDouble(ky.GetValue(i, 1)), i, 1);
                    wst.Range[rn.Offset[1, 0], wst.Cells[Row, rn.Column]].Value = ky; 
                }
            }
        }

        public static void StringToNumber2(Range rn)
        {
            Workbook wk = Globals.ThisAddIn.Application.ActiveWorkbook;
            Worksheet wst = wk.Worksheets["AsistQuery"];
            int Row = wst.Cells[1048576, rn.Column].End[XlDirection.xlUp].Row;
            if (Row > 1)
            {
                // With a single data cell, Value is a scalar rather than an array, so that cell is
                // converted on its own.
                if (Row == rn.Offset[1, 0].Row)
                {
                    rn.Offset[1, 0].Value = Convert.ToDecimal(PblcDBOPT.GetString(rn.Offset[1, 0]));
                }
                else
                {
                    System.Array ky = wst.Range[rn.Offset[1, 0], wst.Cells[Row, rn.Column]].Value;
                    // The range is one column wide, so Length equals the row count.
                    for (int i = 1; i <= ky.Length; i++)
                        ky.SetValue(Convert.ToDecimal(ky.GetValue(i, 1)), i, 1);
                    wst.Range[rn.Offset[1, 0], wst.Cells[Row, rn.Column]].Value = ky;
                }
            }
        }
    }
}
