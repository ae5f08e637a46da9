using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    public partial class InnInsertCatalog
    {
        /// <summary>
        /// 表内目录 - 删除目录: clears the catalog that starts at the "目录保存到" cell of the active sheet (that cell and
        /// the filled cells below it, with their links).
        /// </summary>
        private void DltCatalog2_Click(object sender, EventArgs e)
        {
            if (saveToTxt.Text.Trim().Length == 0)
            {
                MessageBox.Show("请选择目录保存到的单元格", "选择单元格", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            Excel.Worksheet sheet = (Excel.Worksheet)app.ActiveSheet;
            Excel.Range anchor = (Excel.Range)sheet.Range[saveToTxt.Text.Trim()].Cells[1, 1];
            Excel.Range block = anchor;
            object below = anchor.Offset[1, 0].Value2;
            if (below != null && Convert.ToString(below).Length > 0)
            {
                block = sheet.Range[anchor, anchor.End[Excel.XlDirection.xlDown]];
            }
            app.DisplayAlerts = false;
            block.Clear();
            app.DisplayAlerts = true;
            MessageBox.Show("目录删除成功！", "成功提醒", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// 表内目录 - 创建目录: lists the cells to link — the selected ones (whichFind "BySelected", as 定位 leaves them)
        /// or the addresses typed in, separated by commas ("ByUserInput") — one a row down from the "目录保存到" cell,
        /// each entry showing the cell's text and linking to it; with backAlso every listed cell links back to its
        /// entry. resultAddress "InSameBookFiles" makes links inside this workbook; any other value is the file the
        /// links lead to. cellType names the kind of cells the catalog is for (the finder's choice); the cells
        /// themselves are the ones given.
        /// Links are added through the sheet's Hyperlinks collection, reached late-bound.
        /// </summary>
        private void NextSheetCatalog(Excel.Worksheet sheet, Excel.XlCellType cellType, string whichFind, string resultAddress, bool backAlso)
        {
            if (!TestBeforeCreate2()) return;
            List<Excel.Range> cells = new List<Excel.Range>();
            if (whichFind == "BySelected")
            {
                Excel.Range sel = app.Selection as Excel.Range;
                if (sel != null)
                {
                    foreach (Excel.Range c in sel.Cells)
                    {
                        cells.Add(c);
                    }
                }
            }
            else
            {
                foreach (string part in adds.Text.Split(new[] { ',', '，' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    try
                    {
                        cells.Add((Excel.Range)sheet.Range[part.Trim()].Cells[1, 1]);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("单元格地址有误：" + part, "输入地址", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
            }
            Excel.Range anchor = (Excel.Range)sheet.Range[saveToTxt.Text.Trim()].Cells[1, 1];
            // The catalog's own cells are not listed in it.
            cells.RemoveAll(c => c.Column == anchor.Column && c.Row >= anchor.Row && c.Row <= anchor.Row + cells.Count);
            if (cells.Count == 0)
            {
                MessageBox.Show("没有需创建链接的单元格", "创建目录", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            string file = resultAddress == "InSameBookFiles" ? "" : resultAddress;
            string sheetRef = "'" + sheet.Name.Replace("'", "''") + "'!";
            dynamic links = ((dynamic)sheet).Hyperlinks;
            app.DisplayAlerts = false;
            for (int k = 0; k < cells.Count; k++)
            {
                Excel.Range c = cells[k];
                Excel.Range entry = anchor.Offset[k, 0];
                string text = Convert.ToString(c.Text);
                if (string.IsNullOrEmpty(text)) text = c.Address[0, 0];
                links.Add(Anchor: entry, Address: file, SubAddress: sheetRef + c.Address[0, 0], ScreenTip: "转到 " + c.Address[0, 0], TextToDisplay: text);
                if (backAlso)
                {
                    links.Add(Anchor: c, Address: file, SubAddress: sheetRef + entry.Address[0, 0], ScreenTip: "返回目录", TextToDisplay: text);
                }
            }
            app.DisplayAlerts = true;
            anchor.Select();
        }
    }
}
