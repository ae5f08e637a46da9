/*
 * Converts text cells on the "AsistQuery" sheet to numbers and writes DataTables and arrays to
 * worksheets. Each StringToNumber method finds the last used row under the header cell rn and
 * rewrites that column in one pass: StringToNumber first checks that the matching DataTable column
 * has a numeric type and converts to double, while StringToNumber2 always converts to decimal.
 * DTToExcel and ArrayToExcel2 build object[,] buffers and assign them to a resized range with one
 * Value2 call per buffer, clipping to the sheet's limits of 1048576 rows and 16384 columns.
 */
using System;
using System.Data;
using Microsoft.Office.Interop.Excel;
namespace PelnoVia
{
    internal partial class DataTableQuery
    {
        public static void StringToNumber(System.Data.DataTable dt, Range rn)
        {
            // The header text of rn is matched against DataTable column names by exact,
            // case-sensitive comparison.
            string s


 = PblcDBOPT.GetString(rn);
            bool bln = false;
            // The loop does not stop at a match, so if several columns share the name, the last
            // one's type sets bln.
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
                // End(xlUp) from the sheet's last row gives the last non-empty row in rn's column.
                int Row = wst.Cells[1048576, rn.Column].End[XlDirection.xlUp].Row;


                // Row 1 or less means nothing lies below row 1, so there is nothing to convert.
                if (Row > 1)
                {
                    // A single data cell needs its own path because a one-cell Value is a scalar,
                    // not an array.
                    if (Row == rn.Offset[1, 0].Row)
                    {
                        rn.Offset[1, 0].Value = Convert.ToDouble((object)rn.Offset[1, 0].Value);
                    }
                    else
                    {
                        // A multi-cell Value is a 1-based [rows, 1] array, so the index below
                        // starts at 1.
                        System.Array ky = wst.Range[rn.Offset[1, 0], wst.Cells[Row, rn.Column]].Value;
                        for (int i = 1; i <= ky.GetUpperBound(0); i++)
                            ky.SetValue(Convert.ToDouble(ky.GetValue(i, 1)), i, 1);
                        wst.Range[rn.Offset[1, 0], wst.Cells[Row, rn.Column]].Value = ky; 
                    }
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
                if (Row == rn.Offset[1, 0].Row)
                {
                    // The cell is read as a string and then parsed, so an empty or non-numeric
                    // value makes Convert.ToDecimal throw.
                    rn.Offset[1, 0].Value = Convert.ToDecimal(PblcDBOPT.GetString(rn.Offset[1, 0]));
                }
                else
                {
                    System.Array ky = wst.Range[rn.Offset[1, 0], wst.Cells[Row, rn.Column]].Value;
                    // The range has one column, so Length equals the row count.
                    for (int i = 1; i <= ky.Length; i++)
                        ky.SetValue(Convert.ToDecimal(ky.GetValue(i, 1)), i, 1);
                    wst.Range[rn.Offset[1, 0], wst.Cells[Row, rn.Column]].Value = ky;
                }
            }
        }

        /// <summary>
        /// DataTable 转为断开的（客户端、静态）ADODB 记录集，定位在第一行；null 视为空表。
        /// 调用方随后读 Fields、EOF、MoveNext，或用 Range.CopyFromRecordset 写入工作表。
        /// </summary>
        public static ADODB.Recordset DataTableToRecordset(System.Data.DataTable dt)
        {
            // A null table becomes an empty DataTable, so the caller still gets a recordset.
            return ADODB.Recordset.FromDataTable(dt ?? new System.Data.DataTable());
        }

        /// <summary>
        /// 把 dt 写入工作表 sh：字段名写在 topLeft 所在行，数据从下一行开始，按 object[,] 分块写入
        /// （用于记录集装不下的大表）。
        /// </summary>
        public static void DTToExcel(System.Data.DataTable dt, Worksheet sh, Range topLeft)
        {
            int row0 = topLeft.Row;
            int col0 = topLeft.Column;
            int cols = dt.Columns.Count;
            // With no columns there is no header to write and the chunk size would divide by zero.
            if (cols == 0) return;
            object[,] head = new object[1, cols];
            for (int j = 0; j < cols; j++) head[0, j] = dt.Columns[j].ColumnName;
            Range headRange = sh.Cells[row0, col0];
            headRange.Resize[1, cols].Value2 = head;

            // 每块约 20 万个单元格
            int chunk = Math.Max(1, 200000 / cols);
            // Data starts at row0 + 1, so only 1048576 - row0 rows fit; with row0 = 1 that is
            // 1048575 rows, and any extra rows are dropped.
            int total = Math.Min(dt.Rows.Count, 1048576 - row0);
            for (int start = 0; start < total; start += chunk)
            {
                int n = Math.Min(chunk, total - start);
                object[,] block = new object[n, cols];
                for (int i = 0; i < n; i++)
                {
                    DataRow r = dt.Rows[start + i];
                    for (int j = 0; j < cols; j++)
                    {
                        object v = r[j];
                        // DBNull is written as null so the cell stays empty.
                        block[i, j] = v is DBNull ? null : v;
                    }
                }
                // Each block is placed after the header row plus the rows already written.
                Range blockRange = sh.Cells[row0 + 1 + start, col0];
                blockRange.Resize[n, cols].Value2 = block;
            }
        }

        /// <summary>同上；第一个参数是调用方的类型（PblcDBOPT.ViewAllRows.cs 这样调用），不使用。</summary>
        public static void DTToExcel(Type callSite, System.Data.DataTable dt, Worksheet sh, Range topLeft)
        {
            // callSite is ignored, and the call passes straight to the four-argument overload.
            DTToExcel(dt, sh, topLeft);
        }

        /// <summary>一维数组写入工作表：Virtical 为 true 时从 rn 向下写一列，否则向右写一行。</summary>
        public static void ArrayToExcel2(Array arr, Worksheet Ass, Range rn, bool Virtical)
        {
            if (arr == null || arr.Length == 0) return;
            // Reading from the lower bound also handles arrays that do not start at 0.
            int lower = arr.GetLowerBound(0);
            int n = arr.Length;
            if (Virtical)
            {
                // Rows past the sheet end are dropped; for rn.Row = 1048570, at most 7 values are
                // written.
                n = Math.Min(n, 1048576 - rn.Row + 1);
                object[,] data = new object[n, 1];
                for (int i = 0; i < n; i++) data[i, 0] = arr.GetValue(lower + i);
                Range start = Ass.Cells[rn.Row, rn.Column];
                start.Resize[n, 1].Value2 = data;
            }
            else
            {
                // The row version clips the same way at column 16384.
                n = Math.Min(n, 16384 - rn.Column + 1);
                object[,] data = new object[1, n];
                for (int i = 0; i < n; i++) data[0, i] = arr.GetValue(lower + i);
                Range start = Ass.Cells[rn.Row, rn.Column];
                start.Resize[1, n].Value2 = data;
            }
        }
    }

    /// <summary>DataTable 的扩展方法（CSVPartFields 写作 dataTable.DataTableToRecordset()）。</summary>
    internal static class DataTableQueryExtensions
    {
        /// <summary>
        /// Extension-method form that forwards to DataTableQuery.DataTableToRecordset, including
        /// its handling of null.
        /// </summary>
        public static ADODB.Recordset DataTableToRecordset(this System.Data.DataTable dt)
        {
            return DataTableQuery.DataTableToRecordset(dt);
        }
    }
}
