/*
 * Looks up province, city and district data from the sheet in sht against the 省市区对应高级检查 sheet and
 * tints the cells it resolves. The constructor takes the host Excel application and creates a
 * shared tooltip. The "..." button opens a range picker that is handed the slct text box.
 * matchNow_Click then walks the data rows, builds a cell address for each through error1.Matched,
 * and colours every resulting cell whose text lacks N/A. The row range, the lookup column and the
 * table width depend on slct's text and on whether H1 already holds the 检查结果 header.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    public partial class InnAreaMatch : Form
    {
        Microsoft.Office.Interop.Excel.Application app;
        /// <summary>
        /// Worksheet read and coloured by matchNow_Click; it must be set before that handler runs,
        /// because its first step reads H1 from it.
        /// </summary>
        Worksheet sht;
        Workbook WB;
        System.Data.DataTable districtData;
        /// <summary>
        /// One ToolTip shared by all six option buttons; each SetToolTip call replaces the text for
        /// that control only.
        /// </summary>
        ToolTip tip;
        public InnAreaMatch()
        {
            app = Globals.ThisAddIn.Application;
            tip = new ToolTip();
            InitializeComponent();
        }

        private void slctRegion_Click(object sender, EventArgs e)
        {
            // The form is hidden while the picker is open; ShowDialog blocks, so Show runs only
            // after the picker closes.
            this.Hide();
            XuanZeFanWei form = new XuanZeFanWei(slct);
            form.ShowDialog();
            this.Show();
        }

        private void matchNow_Click(object sender, EventArgs e)
        {
            // Row 1 holds headers, so data starts at row 2.
            int start = 2;
            int end = 0;
            string lookup = "";
            // Without the 检查结果 header the loop ends one row later and looks up column M; with it,
            // column P is used. For example, with 10 used rows, rows 2–11 are checked without the
            // header and rows 2–10 with it.
            if (sht.Range["h1"].Value2 != "检查结果")
            {//如果没有进行检查，那么列号如下：
                end = sht.UsedRange.Rows.Count + 2;
                lookup = "省市区对应高级检查!$M$1:$M$65535";
            }
            else
            {
                end = sht.UsedRange.Rows.Count + 1;
                lookup = "省市区对应高级检查!$P$1:$P$65535";
            }
            string tbarray = "";
            Range match;
            // An empty slct selects the wider L:T table, but the switch below then matches no
            // case, so nothing is coloured.
            if (slct.Text == "")
            {
                tbarray = "省市区对应高级检查!$L$1:$T$65535";
            }
            else
            {
                Range allData = sht.Range["a1:h1"].EntireRow;
                // EntireRow widens A1:H1 to all of row 1; if slct's text is not found there, the
                // handler returns before any colouring.
                Range tar = allData.Find(slct.Text);
                if (tar == null)
                {
                    return;
                }
                match = sht.get_Range(error1.Matched(tar.Address[false, false, XlReferenceStyle.xlA1, false, Type.Missing], "省市区对应高级检查!$K$1:$K$65535", "省市区对应高级检查!$K$1:$K$65535"), Type.Missing).EntireColumn;
                tbarray = "省市区对应高级检查!$L$1:$R$65535";
            }
            // slct.Text must equal one of these labels exactly. The 城市区号 case reads column F, the
            // same source column as 市.
            switch (slct.Text)
            {
                case "省":
                    for (int i = start; i < end; i++)
                    {
                        try
                        {
                            // The address is Matched's result with the row number appended; cells
                            // whose displayed text contains N/A keep their fill.
                            match = sht.get_Range(error1.Matched("e" + i, lookup, tbarray) + i, Type.Missing);
                            if (!match.Text.ToString().Contains("N/A"))
                            {
                                match.Interior.Color = error1.rgbbb(242, 255, 161);
                            }
                        }
                        catch (Exception er)
                        {
                            // A failure on one row only skips that row; the loop carries on with
                            // the next.
                            Console.WriteLine(er.Data);
                            continue;
                        }
                    }
                    break;
                case "市":
                    for (int i = start; i < end; i++)
                    {
                        try
                        {
                            match = sht.get_Range(error1.Matched("f" + i, lookup, tbarray) + i, Type.Missing);
                            if (!match.Text.ToString().Contains("N/A"))
                            {
                                match.Interior.Color = error1.rgbbb(242, 255, 161);
                            }
                        }
                        catch (Exception er)
                        {
                            Console.WriteLine(er.Data);
                            continue;
                        }
                    }
                    break;
                case "区县":
                    for (int i = start; i < end; i++)
                    {
                        try
                        {
                            match = sht.get_Range(error1.Matched("g" + i, lookup, tbarray) + i, Type.Missing);
                            if (!match.Text.ToString().Contains("N/A"))
                            {
                                match.Interior.Color = error1.rgbbb(242, 255, 161);
                            }
                        }
                        catch (Exception er)
                        {
                            Console.WriteLine(er.Data);
                            continue;
                        }
                    }
                    break;
                case "城市区号":
                    for (int i = start; i < end; i++)
                    {
                        try
                        {
                            match = sht.get_Range(error1.Matched("f" + i, lookup, tbarray) + i, Type.Missing);
                            if (!match.Text.ToString().Contains("N/A"))
                            {
                                match.Interior.Color = error1.rgbbb(242, 255, 161);
                            }
                        }
                        catch (Exception er)
                        {
                            Console.WriteLine(er.Data);
                            continue;
                        }

                    }
                    break;
            }
        }

        private string Matched(string code, string lookup, string tbarray)
        {
            // Builds an Excel formula. It returns "" when LOOKUP of code in lookup/tbarray fails;
            // otherwise it looks up a derived key. The key is the text before the first "-" when
            // code starts with "0" (so "010-1234" gives "010"), a MID cut when code contains 市, or
            // else code itself. The fourth argument repeats code, so {3} is also the cell
            // reference.
            return String.Format("IF(iferror(LOOKUP({0},{1},{2}),\"N/A\")=\"N/A\",\"\",iferror(LOOKUP(IF((MID({0},1,1)=\"0\"),LEFT({0},FIND(\"-\",{0},1)-1),IF((FIND(\"市\",{0},1)>0),MID({0},MATCH(\"市\",MID({0},1,FIND(\"市\",{0},1)),0)+2,999),{0})),{3},省市区对应高级检查!$K$1:$K$65535),\"\"))", code, lookup, tbarray, code);
        }

        private void pro_MouseHover(object sender, EventArgs e)
        {
            // The tooltip text is set on hover, so it applies from the first hover onward.
            tip.SetToolTip(pro, "选中市可匹配省");
        }

        private void thecity_MouseHover(object sender, EventArgs e)
        {
            tip.SetToolTip(thecity, "选中区县可匹配城市");
        }

        private void areaCode_MouseHover(object sender, EventArgs e)
        {
            tip.SetToolTip(areaCode, "选中城市可匹配区号");
        }

        private void distctCode_MouseHover(object sender, EventArgs e)
        {
            tip.SetToolTip(distctCode, "选中区县可匹配区县号码");
        }

        private void citycode_MouseHover(object sender, EventArgs e)
        {
            tip.SetToolTip(citycode, "选中城市可匹配城市号码");
        }

        private void post_MouseHover(object sender, EventArgs e)
        {
            tip.SetToolTip(post, "选中区县可匹配邮编");
        }
    }
}
