/*
 * Filters the text held in ThisAddIn.CelString down to chosen characters and writes the result
 * into Excel's active cell. In checkbox mode, MatchWords builds one regex character class from the
 * ticked categories plus the escaped extra characters, then concatenates every single-character
 * match. In regex mode it uses a pattern typed into Excel's InputBox and joins whole matches with
 * " ; ". The built pattern is cached in the Pattern field, and regexp_CheckedChanged switches
 * which inputs are enabled for each mode.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    public partial class InnWithDraw : Form
    {
        public InnWithDraw()
        {
            InitializeComponent();
        }

        private void place_Click(object sender, EventArgs e)
        {
            Excel.Range rng;
            string Regrex;
            try
            {
                // The checkbox states are passed in as arguments, so inside MatchWords the names
                // words, english and so on refer to these bools, not to the controls.
                Regrex = MatchWords (ThisAddIn.CelString,words.Checked,english.Checked,numbers.Checked,space.Checked,underline.Checked,simbles.Checked,addtxt.Text,regexp.Checked);
            }
            catch (ArgumentException ex)
            {
                // Clearing the cached pattern makes the next click rebuild it from the current
                // inputs instead of reusing the pattern that made Regex throw.
                Pattern = "";
                MessageBox.Show(ex.Message);
                return;
            }
            ThisAddIn.CelString = Regrex;
            // An Excel cell holds at most 32767 characters, and 32766 kept characters plus the
            // ellipsis give exactly that. CelString, set above, keeps the untruncated result.
            if (Regrex.Length > 32767) {
                Regrex = Regrex.Substring(0, 32766) + @"…";
            }
            rng = Globals.ThisAddIn.Application.ActiveCell;
            rng.Value = Regrex;
            this.Close();
        }

        private void InnWithDraw_Load(object sender, EventArgs e)
        {
            words.Checked = true;
            regpattern.Text = "";
            regpattern.Visible = false;
        }

        String Pattern = "";
        private string MatchWords(string word, bool words = false, bool english = false, bool numbers = false, bool space = false, bool underline = false, bool simbles = false,string addition = "",bool regchk = false)
        {
            // The pattern is built only while the cache is empty, so a non-empty Pattern left from
            // an earlier click is reused as is.
            if (Pattern.Equals("")) {
                if (regchk)
                {
                    Pattern = regpattern.Text;
                }
                else
                {

                    string selected = "";
                    if (words) { selected += @"\u4e00-\u9fa5"; }
                    if (english) selected += @"a-zA-Z";
                    if (numbers) selected += @"0-9";
                    if (space) selected += "" + " ";
                    if (underline) selected += @"_";
                    if (simbles) selected += @"\p{P}";
                    // The extra text goes inside the brackets with ], \, -, ^ and [ escaped, so they
                    // are matched literally.
                    if (addition.Length > 0) selected += addition.Replace(@"\", @"\\").Replace("]", @"\]").Replace("-", @"\-").Replace("^", @"\^").Replace("[", @"\[");

                    // With only numbers and underline ticked this gives [0-9_]. With nothing
                    // ticked and no extra text it gives [], which .NET rejects with an
                    // ArgumentException that place_Click catches.
                    Pattern = "[" + selected + "]";
                }
            }
            string str = "";
            // For example, the pattern \d+ on a1b22 yields "1 ; 22"; the trailing separator is
            // cut, so a single match has none.
            if (regchk)
            {
                foreach (Match m in Regex.Matches(word, Pattern))
                {
                    str = str + m + " ; ";
                }
                if (str.EndsWith(" ; ")) {
                    str = str.Substring(0, str.Length - 3);
                }
            }
            else
            {
                foreach (Match m in Regex.Matches(word, Pattern))
                {
                    str = str + m;
                }
            }
            return str;
        }

        private void regexp_CheckedChanged(object sender, EventArgs e)
        {
            if (regexp.Checked)
            {
                words.Enabled = false;
                english.Enabled = false;
                numbers.Enabled = false;
                space.Enabled = false;
                underline.Enabled = false;
                simbles.Enabled = false;
                additional.Enabled = false;
                addtxt.Enabled = false;

                //输入正则表达式校验数据
                Microsoft.Office.Interop.Excel.Application excelApp = Globals.ThisAddIn.Application;
                try
                {
                    string input = excelApp.InputBox("请输入正则表达式：", "正则表达式", regpattern.Text, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, 2);
                    regpattern.Text = input;
                    regpattern.Visible = true;
                }
                catch (Exception)
                {
                    // Unchecking here raises CheckedChanged again, so the else branch runs and
                    // re-enables the checkbox inputs after a failed InputBox call or assignment.
                    regexp.Checked = false;
                    regpattern.Visible = false;
                }
            }
            else
            {
                words.Enabled = true;
                english.Enabled = true;
                numbers.Enabled = true;
                space.Enabled = true;
                underline.Enabled = true;
                simbles.Enabled = true;
                additional.Enabled = true;
                addtxt.Enabled = true;
                regpattern.Visible = false;
            }
        }
    }
}
