/*
 * Checks the WebCrawl sheet of the active workbook before a preview, stopping with a message and
 * false at the first problem. Column C sets the last data row, and columns F and G must end on
 * that row. Each row from 2 on must have column E containing columns F and H, and column G holding
 * an absolute cell address.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using HtmlAgilityPack;
using Excel = Microsoft.Office.Interop.Excel;
using System.Text.RegularExpressions;

namespace PelnoVia
{
    public partial class WebCrwl : UserControl
    {
        private bool TestPreviewRegular()
        {
            Excel.Workbook thisWorkbook = app.ActiveWorkbook;
            Excel.Worksheet thisWorksheet = null;
            // Looking up a missing sheet name throws, so the catch reports the sheet as absent.
            try
            {
                thisWorksheet = thisWorkbook.Worksheets["WebCrawl"];//sheet名
            }
            catch (Exception)
            {
                MessageBox.Show("请先创建表 WebCrawl_Model", "创建表", MessageBoxButtons.OK);
                return false;
            }

            // Going up from row 1,048,576 finds the last filled cell in column C; a result of 1
            // means nothing is filled below row 1.
            int lastRow = thisWorksheet.Cells[1048576, 3]
                .End[Excel.XlDirection.xlUp].Row;
            if (lastRow == 1)
            {
                MessageBox.Show("请将待拼接的数据填入C列！", "数据不完整", MessageBoxButtons.OK);
                return false;
            }
            if (thisWorksheet.Cells[1048576, 6]
                .End[Excel.XlDirection.xlUp].Row != lastRow)
            {
                MessageBox.Show("Url左边填写不完整", "数据不完整", MessageBoxButtons.OK);
                return false;
            }
            if (thisWorksheet.Cells[1048576, 7]
                .End[Excel.XlDirection.xlUp].Row != lastRow)
            {
                MessageBox.Show("拼接地址填写不完整", "数据不完整", MessageBoxButtons.OK);
                return false;
            }
            for (int i = 2; i <= lastRow; i++)
            {
                if (!PblcDBOPT.GetString(thisWorksheet.Cells[i, 5]).Contains(
                    PblcDBOPT.GetString(thisWorksheet.Cells[i, 6])))
                {
                    MessageBox.Show("原Url需包含Url左边", "数据不规范", MessageBoxButtons.OK);
                    return false;
                }
                if (!PblcDBOPT.GetString(thisWorksheet.Cells[i, 5]).Contains(
                    PblcDBOPT.GetString(thisWorksheet.Cells[i, 8])))
                {
                    MessageBox.Show("原Url需包含Url右边", "数据不规范", MessageBoxButtons.OK);
                    return false;
                }
                // The pattern takes a dollar sign, one to five letters, a dollar sign and one to
                // seven digits, so $A$1 or $AB$120 pass while A1 or $A1 fail.
                if (!Regex.IsMatch(PblcDBOPT.GetString(thisWorksheet.Cells[i, 7]), "^\\$[a-zA-Z]([a-zA-Z])?([a-zA-Z])?([a-zA-Z])?([a-zA-Z])?\\$\\d(\\d)?(\\d)?(\\d)?(\\d)?(\\d)?(\\d)?$"))
                {
                    MessageBox.Show("请在" + thisWorksheet.Cells[i, 7].Address[0, 0] + "单元格填入拼接地址如$A$1", "拼接地址", MessageBoxButtons.OK);
                    // Selecting the failing cell points the user at the entry to correct.
                    thisWorksheet.Cells[i, 7].Select();
                    return false;
                }
            }

            return true;
        }
    }
}
