using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    /// <summary>
    /// 区域公共方法 of the Inn* forms (InnCombineCells, InnIdentInfo, InnVlookUp): range addresses in the
    /// form "[Sheet1]A1:B5", the range picker, reading a range row by row, finding rows by where clauses,
    /// and the clipboard.
    /// </summary>
    internal static class InnPblc
    {
        public enum find_types
        {
            /// <summary>每个匹配行一个坐标 {行, 列}（工作表上的行号、条件列的列号）。</summary>
            MUL_ROW_COORDINATES
        }

        private static Excel.Application app
        {
            get { return Globals.ThisAddIn.Application; }
        }

        /// <summary>
        /// The range named by an address: "[Sheet1]A1:B5", "Sheet1!A1:B5", "'My sheet'!$A$1" or a plain
        /// "A1:B5" on the active sheet. Null when the sheet or the address does not exist.
        /// </summary>
        public static Excel.Range SlctedRange(string address)
        {
            if (string.IsNullOrWhiteSpace(address)) return null;
            string text = address.Trim();
            string sheetName = null, cells = text;
            Match m = Regex.Match(text, @"^\[(?<sheet>[^\]]+)\](?<cells>[^!]+)$");
            if (!m.Success) m = Regex.Match(text, @"^(?<sheet>.+)!(?<cells>[^!]+)$");
            if (m.Success)
            {
                sheetName = m.Groups["sheet"].Value;
                cells = m.Groups["cells"].Value;
                if (sheetName.Length > 1 && sheetName.StartsWith("'") && sheetName.EndsWith("'"))
                {
                    sheetName = sheetName.Substring(1, sheetName.Length - 2).Replace("''", "'");
                }
            }
            try
            {
                Excel.Worksheet sheet = null;
                if (sheetName == null)
                {
                    sheet = (Excel.Worksheet)app.ActiveSheet;
                }
                else
                {
                    foreach (Excel.Worksheet ws in app.ActiveWorkbook.Worksheets)
                    {
                        if (ws.Name.Equals(sheetName, StringComparison.OrdinalIgnoreCase))
                        {
                            sheet = ws;
                            break;
                        }
                    }
                }
                if (sheet == null) return null;
                return sheet.Range[cells.Replace("$", "")];
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Asks the user for a range (Excel's InputBox of type 8). defaultValue is shown in the box, or else the
        /// current selection. With allowMulti false only the top-left cell of the picked range is returned.
        /// Null when the user cancels.
        /// </summary>
        public static Excel.Range GetCmptRange(string prompt, string title, object defaultValue, bool allowMulti)
        {
            object def = defaultValue;
            if (def == null)
            {
                try
                {
                    dynamic selection = app.Selection;
                    def = "'" + ((string)selection.Worksheet.Name).Replace("'", "''") + "'!" + selection.Address[0, 0];
                }
                catch (Exception)
                {
                    def = null;
                }
            }
            object picked = app.InputBox(prompt, title, def, Type: 8);
            Excel.Range rng = picked as Excel.Range;
            if (rng == null) return null;
            if (!allowMulti && rng.Count > 1)
            {
                rng = (Excel.Range)rng.Cells[1, 1];
            }
            return rng;
        }

        /// <summary>The values (Value2) of range row by row: result[row][column], both 0-based.</summary>
        public static object[][] GetArrayFromRange(Excel.Range range)
        {
            object value = range.Value2;
            object[,] grid = value as object[,];
            if (grid == null)
            {
                return new object[][] { new object[] { value } };
            }
            int r0 = grid.GetLowerBound(0), c0 = grid.GetLowerBound(1);
            int rows = grid.GetLength(0), cols = grid.GetLength(1);
            object[][] result = new object[rows][];
            for (int i = 0; i < rows; i++)
            {
                result[i] = new object[cols];
                for (int j = 0; j < cols; j++)
                {
                    result[i][j] = grid[r0 + i, c0 + j];
                }
            }
            return result;
        }

        /// <summary>
        /// Finds the rows of range that meet every where clause {column, operator, value}: column is 1-based
        /// within range; operator is '=', '!' or "&lt;&gt;", '&gt;', '&lt;', "&gt;=", "&lt;=" or '~' (contains);
        /// a value that is an array (a multi-cell Value2) is compared by its top-left item. Text compares without
        /// case, as Excel's lookups do; numbers compare as numbers and rank below text.
        /// The result is enumerated as the coordinates {sheet row, sheet column of the first clause's column}
        /// of the matching rows, in order. Indexed, result[i] is {row of the i-th match, [its coordinate]};
        /// past the last match it is {-1, []}, so result[0][1] is the first match only.
        /// </summary>
        public static dynamic Query(Excel.Range range, object[,] where, find_types type)
        {
            object[][] data = GetArrayFromRange(range);
            int firstRow = range.Row, firstCol = range.Column;
            int w0 = where.GetLowerBound(0), clauses = where.GetLength(0);
            int keyCol = clauses > 0 ? Convert.ToInt32(where[w0, where.GetLowerBound(1)]) : 1;
            QueryResult result = new QueryResult();
            for (int i = 0; i < data.Length; i++)
            {
                bool ok = true;
                for (int k = 0; k < clauses && ok; k++)
                {
                    int c1 = where.GetLowerBound(1);
                    int col = Convert.ToInt32(where[w0 + k, c1]);
                    string op = Convert.ToString(where[w0 + k, c1 + 1]).Trim();
                    object value = where[w0 + k, c1 + 2];
                    object cell = col >= 1 && col <= data[i].Length ? data[i][col - 1] : null;
                    ok = Meets(cell, op, value);
                }
                if (ok)
                {
                    result.Add(new int[] { firstRow + i, firstCol + keyCol - 1 });
                }
            }
            return result;
        }

        /// <summary>Puts text on the Windows clipboard (as a copy from another program, it ends Excel's own copy mode).</summary>
        public static void CopyToClipboard(string text)
        {
            try
            {
                app.CutCopyMode = 0;
            }
            catch (Exception)
            {
            }
            string content = text ?? "";
            if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
            {
                Clipboard.SetDataObject(content, true);
                return;
            }
            Exception error = null;
            Thread t = new Thread(() =>
            {
                try { Clipboard.SetDataObject(content, true); }
                catch (Exception ex) { error = ex; }
            });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            t.Join();
            if (error != null) throw error;
        }

        /// <summary>Presses Enter in Excel, as the user does to confirm a paste.</summary>
        public static void CmdEnter()
        {
            try
            {
                SendKeys.SendWait("{ENTER}");
            }
            catch (Exception)
            {
            }
        }

        #region 比较

        private static bool Meets(object cell, string op, object value)
        {
            Array arr = value as Array;
            if (arr != null)
            {
                value = null;
                foreach (object v in arr)
                {
                    value = v;
                    break;
                }
            }
            if (op == "~")
            {
                string s = Convert.ToString(cell, CultureInfo.InvariantCulture) ?? "";
                string v = Convert.ToString(value, CultureInfo.InvariantCulture) ?? "";
                return s.IndexOf(v, StringComparison.OrdinalIgnoreCase) >= 0;
            }
            int cmp = Compare(cell, value);
            switch (op)
            {
                case "=": return cmp == 0;
                case "!":
                case "<>":
                case "!=": return cmp != 0;
                case ">": return cmp > 0;
                case "<": return cmp < 0;
                case ">=": return cmp >= 0;
                case "<=": return cmp <= 0;
            }
            throw new ArgumentException("不支持的比较符：" + op);
        }

        private static int Compare(object a, object b)
        {
            double x, y;
            bool an = IsNumber(a, out x), bn = IsNumber(b, out y);
            if (an && bn)
            {
                return x.CompareTo(y);
            }
            // As in Excel, a number ranks below any text.
            if (an && Text(b).Length > 0) return -1;
            if (bn && Text(a).Length > 0) return 1;
            string s = Text(a), t = Text(b);
            return string.Compare(s, t, StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsNumber(object v, out double d)
        {
            d = 0;
            if (v == null || v is string && ((string)v).Trim().Length == 0) return false;
            if (v is DateTime) { d = ((DateTime)v).ToOADate(); return true; }
            if (v is bool) return false;
            return double.TryParse(Convert.ToString(v, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out d);
        }

        private static string Text(object v)
        {
            if (v == null || v is DBNull) return "";
            return Convert.ToString(v, CultureInfo.InvariantCulture).Trim();
        }

        #endregion

        /// <summary>Query's result: the coordinates of the matches (see Query).</summary>
        public class QueryResult : IEnumerable<int[]>
        {
            private readonly List<int[]> coordinates = new List<int[]>();

            internal void Add(int[] coordinate)
            {
                coordinates.Add(coordinate);
            }

            /// <summary>{row of the i-th match, [its coordinate]}, or {-1, []} when there is none.</summary>
            public object[] this[int i]
            {
                get
                {
                    if (i < 0 || i >= coordinates.Count) return new object[] { -1, new List<int[]>() };
                    return new object[] { coordinates[i][0], new List<int[]> { coordinates[i] } };
                }
            }

            public IEnumerator<int[]> GetEnumerator()
            {
                return coordinates.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }
}
