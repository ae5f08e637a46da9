using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    public partial class InnVlookUp
    {
        /// <summary>
        /// 开始匹配: asks where the result goes, then runs the lookup the options ask for — 模糊匹配 (exact first,
        /// then similar keys; 相似度 sets how similar), 列出所有匹配项 (every match), or the first exact match.
        /// </summary>
        private void place_Click(object sender, EventArgs e)
        {
            if (!TestBeforeCmpt()) return;
            if (sht == null)
            {
                WB = app.ActiveWorkbook;
                sht = (Excel.Worksheet)app.ActiveSheet;
            }
            this.WindowState = FormWindowState.Minimized;
            Excel.Range placeRange = InnPblc.GetCmptRange("请选择结果放置的单元格", "放置位置", null, false);
            this.WindowState = FormWindowState.Normal;
            if (placeRange == null) return;
            simlc = fuzzyMatch.Checked && siml.Checked;
            try
            {
                if (fuzzyMatch.Checked)
                {
                    FuzzyListSingleItem(placeRange);
                }
                else if (listMatch.Checked)
                {
                    ListALLItems(placeRange);
                }
                else
                {
                    ListSingleItem(placeRange);
                }
            }
            catch (Exception ex)
            {
                this.WindowState = FormWindowState.Minimized;
                MessageBox.Show(ex.Message, "匹配出错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.WindowState = FormWindowState.Normal;
            }
        }

        /// <summary>
        /// The result cell of a match: coordinate is {row, column} of the matched key (the table's first column);
        /// col counts the table's columns from 1 as VLOOKUP does, or from the right when negative (-1 is the last
        /// column). Gives {text shown in that cell, its row, its column}.
        /// </summary>
        private dynamic updateTarget(Excel.Range lvalue, int tableColumns, decimal col, int[] coordinate)
        {
            int c = (int)col;
            if (c == 0 || Math.Abs(c) > tableColumns)
            {
                throw new ArgumentOutOfRangeException("col_Index", "列序号应在 1 到 " + tableColumns + " 或 -1 到 -" + tableColumns + " 之间");
            }
            int column = c > 0 ? coordinate[1] + c - 1 : coordinate[1] + tableColumns + c;
            Excel.Worksheet sheet = lvalue.Worksheet;
            Excel.Range cell = (Excel.Range)sheet.Cells[coordinate[0], column];
            return new object[] { Convert.ToString(cell.Text), coordinate[0], column };
        }

        /// <summary>True when the lookup found something: at least one item that is not empty.</summary>
        private bool TestValueS(List<object> items)
        {
            foreach (object item in items)
            {
                if (item != null && Convert.ToString(item, CultureInfo.InvariantCulture).Trim().Length > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The fuzzy step when the exact lookup found nothing: the key (top-left value of lvalue) is compared with
        /// every key in the table's first column — with 相似度, a key passes when it holds that share of the value's
        /// characters, otherwise when one contains the other — and the result column of the first passing row
        /// (列出所有匹配项: of every passing row, joined with spaces) is written to placeRange; "#N/A" when none passes.
        /// </summary>
        private void DealQueryNull(Excel.Range lvalue, Excel.Range table, Excel.Range placeRange)
        {
            object[][] look = InnPblc.GetArrayFromRange(lvalue);
            string vlookupValue = Convert.ToString(look[0][0], CultureInfo.InvariantCulture) ?? "";
            object[][] rows = InnPblc.GetArrayFromRange(table);
            int tableColumns = table.Columns.Count;
            object[] keys = new object[rows.Length];
            object[] values = new object[rows.Length];
            for (int i = 0; i < rows.Length; i++)
            {
                keys[i] = Convert.ToString(rows[i][0], CultureInfo.InvariantCulture) ?? "";
                object value = updateTarget(lvalue, tableColumns, col, new[] { table.Row + i, table.Column })[0];
                values[i] = listMatch.Checked ? (object)new List<object> { value } : value;
            }
            decimal similarParam = simlc ? similary.Value / 100m : 0m;
            object result;
            if (listMatch.Checked)
            {
                List<object> all = GetAllSimilaryItems(keys, values, vlookupValue, similarParam);
                result = all.Count > 0 ? string.Join(" ", all) : null;
            }
            else
            {
                result = GetSimilaryItem(keys, values, vlookupValue, similarParam);
            }
            Excel.Range target = (Excel.Range)placeRange.Cells[1, 1];
            target.Value2 = result ?? "#N/A";
            target.Select();
        }
    }
}
