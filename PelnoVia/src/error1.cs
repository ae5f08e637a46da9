using System;
using System.Globalization;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    /// <summary>Lookups and colours of InnAreaMatch (省市区对应检查).</summary>
    internal static class error1
    {
        /// <summary>
        /// What the worksheet formula InnAreaMatch.Matched builds computes, done directly: the value of the cell at
        /// address on the active sheet is looked up in the range lookup (e.g. "省市区对应高级检查!$M$1:$M$65535") and the
        /// text of the same row of table (its first column) is returned. Before the lookup a key starting with "0"
        /// is cut at its first "-" ("010-1234" looks up "010"); a key not found that holds "市" is tried again with
        /// the text after the last "市". Gives "" when nothing matches, as the formula does.
        /// </summary>
        public static string Matched(string address, string lookup, string table)
        {
            Excel.Worksheet sht = (Excel.Worksheet)Globals.ThisAddIn.Application.ActiveSheet;
            string key = Text(sht.Range[address.Replace("$", "")].Value2);
            if (key.Length == 0) return "";
            if (key.StartsWith("0") && key.Contains("-"))
            {
                key = key.Substring(0, key.IndexOf("-"));
            }
            Excel.Range lookupRange = InnPblc.SlctedRange(lookup);
            Excel.Range tableRange = InnPblc.SlctedRange(table);
            if (lookupRange == null || tableRange == null) return "";
            object[][] keys = InnPblc.GetArrayFromRange(lookupRange);
            int row = Find(keys, key);
            if (row < 0 && key.Contains("市") && !key.EndsWith("市"))
            {
                row = Find(keys, key.Substring(key.LastIndexOf("市") + 1));
            }
            if (row < 0 || row >= tableRange.Rows.Count) return "";
            return Text(((Excel.Range)tableRange.Cells[row + 1, 1]).Value2);
        }

        /// <summary>The colour as Excel stores it (Interior.Color), as VBA's RGB().</summary>
        public static int rgbbb(int r, int g, int b)
        {
            return CommonOP.ColorFromRGB(r, g, b);
        }

        private static int Find(object[][] keys, string key)
        {
            for (int i = 0; i < keys.Length; i++)
            {
                if (keys[i].Length > 0 && Text(keys[i][0]).Equals(key, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        private static string Text(object v)
        {
            if (v == null) return "";
            return Convert.ToString(v, CultureInfo.InvariantCulture).Trim();
        }
    }
}
