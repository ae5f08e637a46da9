using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    public partial class InnCombineCells
    {
        /// <summary>
        /// 合并: joins the contents of the range in the address box, row by row, with the chosen separator (跳过空格
        /// leaves empty cells out), puts the text in the range's top-left cell and empties the other cells.
        /// </summary>
        private void Combine_Click(object sender, EventArgs e)
        {
            Excel.Range rng = InnPblc.SlctedRange(SlctAdd.Text);
            if (rng == null)
            {
                MessageBox.Show("请选择待合并的单元格区域", "选择区域", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (rng.Count < 2)
            {
                MessageBox.Show("请至少选择两个单元格", "选择区域", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            string splitor = CellSplitors.Text;
            List<string> parts = new List<string>();
            foreach (object[] row in InnPblc.GetArrayFromRange(rng))
            {
                foreach (object v in row)
                {
                    string text = v == null ? "" : Convert.ToString(v, CultureInfo.CurrentCulture);
                    if (skipBlanks.Checked && text.Trim().Length == 0) continue;
                    parts.Add(text);
                }
            }
            string combined = string.Join(splitor, parts);
            rng.ClearContents();
            Excel.Range first = (Excel.Range)rng.Cells[1, 1];
            first.Value2 = combined;
            first.Select();
        }
    }
}
