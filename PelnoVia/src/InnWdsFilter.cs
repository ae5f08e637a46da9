/*
 * Removes characters from each cell of the current Excel selection, using either a bracket class
 * built from the checkboxes and extra text, or a regular expression the user types in. place_Click
 * walks the selection row by row and hands each non-empty cell's Value2 text to MatchWords.
 * MatchWords builds its pattern once into the Pattern field and reuses it for the rest of the
 * cells, so place_Click must clear Pattern before the loop. regexp_CheckedChanged switches between
 * the two modes and fills regpattern, which MatchWords reads in regex mode.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using System.Text.RegularExpressions;

namespace PelnoVia
{
    /// <summary>
    /// Strips the chosen character classes, the extra characters or a regex match from every cell
    /// of the selection. Each row's joined result is written into that row's first cell.
    /// </summary>
    public class InnWdsFilter : Form
    {
        private System.ComponentModel.IContainer components;
        private CheckBox simbles;
        private CheckBox underline;
        private CheckBox space;
        private CheckBox numbers;
        private CheckBox english;
        private CheckBox words;
        private Button place;
        private CheckBox regexp;
        private TextBox addtxt;
        private Label additional;
        private TextBox regpattern;

        /// <summary>
        /// Cached pattern shared by place_Click and MatchWords; an empty string means "rebuild from
        /// the current options on the next cell".
        /// </summary>
        private string Pattern = "";

        public InnWdsFilter()
        {
            InitializeComponent();
        }

        private void InnWdsFilter_Load(object sender, EventArgs e)
        {
            // 汉字 is checked by default. The designer leaves regpattern visible, so it is hidden
            // here until regex mode is chosen.
            words.Checked = true;
            regpattern.Text = "";
            regpattern.Visible = false;
        }

        /// <summary>
        /// 功能：单元格选中区域的内容过滤
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void place_Click(object sender, EventArgs e)
        {
            // The application is fetched on each click, so the selection current at click time is
            // the one filtered.
            Excel.Application app = Globals.ThisAddIn.Application;
            if (app.Selection is Excel.Range)
            {
                string str = "";
                Excel.Range rng = app.Selection;
                // Sheet row that receives the joined text; it starts at the selection's top row
                // and advances once per row of rng.Rows.
                int row = rng.Row;
                // Cleared on each click so MatchWords rebuilds the pattern from the current
                // options on the first non-empty cell and reuses it for the rest.
                Pattern = "";
                try
                {
                foreach (Excel.Range ob in rng.Rows)
                {
                    foreach (Excel.Range cell in ob.Cells)
                    {
                        object o = cell.Value2;
                        // Empty cells add neither text nor a separator, so a row of "a", empty,
                        // "b" with no option matching gives "a_b".
                        if (o == null) continue;
                        // All options are passed on every call, but MatchWords only uses them
                        // while Pattern is empty, which is on the first non-empty cell of the
                        // click.
                        str += MatchWords(o.ToString(),
                            words.Checked, english.Checked, numbers.Checked
                            , space.Checked, underline.Checked, simbles.Checked,
                            addtxt.Text, regexp.Checked) + "_";
                    }
                    // Cleaned cells are joined with '_' and written over the row's first cell; the
                    // other cells keep their text. A row of "a1","b2" with 数字 checked becomes
                    // "a_b". The separator is added after filtering, so the underline option never
                    // removes it. A row of empty cells writes an empty string.
                    rng.Worksheet.Cells[row, rng.Column] = str.Length > 0 ? str.Substring(0, str.Length - 1) : "";
                    str = "";
                    ++row;
                }
                }
                catch (ArgumentException ex)
                {
                    // An invalid pattern makes the Regex call throw ArgumentException. Clearing
                    // Pattern lets the next click build it again from the options or from
                    // regpattern.
                    Pattern = "";
                    MessageBox.Show(ex.Message);
                }
            }
        }

        private string MatchWords(string word, bool words = false,
            bool english = false, bool numbers = false, bool space = false, bool underline = false, bool simbles = false,
            string addition = "", bool regchk = false)
        {
            if (Pattern.Equals(""))
            {
                // In regex mode the text is taken from regpattern as it is. If that text is empty,
                // Pattern stays empty, so it is re-read for every cell, and an empty regex removes
                // nothing.
                if (regchk)
                    Pattern = regpattern.Text;
                else
                {
                    string regexp = "";
                    if (words)
                    {
                        // Each option only adds to one bracket class. The addtxt text goes in
                        // with ], \, -, ^ and [ escaped, so they are matched literally.
                        regexp += @"\u4e00-\u9fa5";
                    }
                    if (english)
                    {
                        regexp += @"a-zA-Z";
                    }
                    if (numbers)
                    {
                        regexp += @"0-9";
                    }
                    if (space)
                    {
                        regexp += " ";
                    }
                    if (underline)
                    {
                        regexp += @"_";
                    }
                    if (simbles)
                    {
                        regexp += @"\p{P}";
                    }
                    if (addition.Length > 0)
                    {
                        // Backslashes are doubled first. If this ran after the other replacements,
                        // their added backslashes would be doubled too: "]" would become "\\]", a
                        // literal backslash followed by a class-closing bracket.
                        regexp += addition.Replace(@"\", @"\\").Replace("]", @"\]").Replace("-", @"\-").Replace("^", @"\^").Replace("[", @"\[");
                    }
                    Pattern = regexp.Length > 0 ? @"[" + regexp + @"]" : @"(?!)";
                }
            }
            if (!regchk)
            {
                string rslt = word;
                // Replacing each matched text across the whole string gives the same result as
                // stripping every character of the class.
                foreach (Match mc in Regex.Matches(word, Pattern))
                {
                    rslt = rslt.Replace(mc.ToString(), "");
                }
                return rslt;
            }
            else
                return Regex.Replace(word, Pattern, "");
        }

        /// <summary>
        /// 功能：若选择了正则匹配，则确定正则表达式，所选范围：Excel中value2指定的待处理字符串的二维数组
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void regexp_CheckedChanged(object sender, EventArgs e)
        {
            // Checking regex mode disables every class option, since the typed expression replaces
            // the built class entirely.
            if (regexp.Checked)
            {
                //禁用相关组件
                words.Enabled = false;
                english.Enabled = false;
                numbers.Enabled = false;
                space.Enabled = false;
                underline.Enabled = false;
                simbles.Enabled = false;
                additional.Enabled = false;
                addtxt.Enabled = false;
                //获取当前活动应用程序对象
                Excel.Application app = Globals.ThisAddIn.Application;
                //获取正则表达式
                try
                {
                    // Type 2 asks Excel for text. Cancel returns False instead of text, so the
                    // string assignment throws and the catch unchecks the box. That re-enters this
                    // handler and re-enables the options.
                    string rz = app.InputBox("请输入正则表达式：", "正则表达式", regpattern.Text,
                        Type: 2);
                    // regpattern stays editable. Because MatchWords reads its text whenever
                    // Pattern is empty, edits made in the box take effect on the next click.
                    regpattern.Text = rz;
                    //显示正则表达式输入框
                    regpattern.Visible = true;
                }
                catch (Exception)
                {
                    regexp.Checked = false;//恢复未选中状态
                    regpattern.Visible = false;
                }
            }
            else
            {
                //恢复相关组件
                words.Enabled = true;
                english.Enabled = true;
                numbers.Enabled = true;
                space.Enabled = true;
                underline.Enabled = true;
                simbles.Enabled = true;
                additional.Enabled = true;
                addtxt.Enabled = true;
                //隐藏正则表达式输入框
                regpattern.Visible = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires Load, place.Click and regexp.CheckedChanged; the class checkboxes have no handlers
        /// and are read only when 过 滤 is clicked.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InnWdsFilter));
            this.simbles = new System.Windows.Forms.CheckBox();
            this.underline = new System.Windows.Forms.CheckBox();
            this.space = new System.Windows.Forms.CheckBox();
            this.numbers = new System.Windows.Forms.CheckBox();
            this.english = new System.Windows.Forms.CheckBox();
            this.words = new System.Windows.Forms.CheckBox();
            this.place = new System.Windows.Forms.Button();
            this.regexp = new System.Windows.Forms.CheckBox();
            this.addtxt = new System.Windows.Forms.TextBox();
            this.additional = new System.Windows.Forms.Label();
            this.regpattern = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // simbles
            // 
            this.simbles.AutoSize = true;
            this.simbles.Location = new System.Drawing.Point(143, 40);
            this.simbles.Name = "simbles";
            this.simbles.Size = new System.Drawing.Size(48, 16);
            this.simbles.TabIndex = 11;
            this.simbles.Text = "符号";
            this.simbles.UseVisualStyleBackColor = true;
            // 
            // underline
            // 
            this.underline.AutoSize = true;
            this.underline.Location = new System.Drawing.Point(73, 40);
            this.underline.Name = "underline";
            this.underline.Size = new System.Drawing.Size(60, 16);
            this.underline.TabIndex = 10;
            this.underline.Text = "下划线";
            this.underline.UseVisualStyleBackColor = true;
            // 
            // space
            // 
            this.space.AutoSize = true;
            this.space.Location = new System.Drawing.Point(8, 40);
            this.space.Name = "space";
            this.space.Size = new System.Drawing.Size(48, 16);
            this.space.TabIndex = 9;
            this.space.Text = "空格";
            this.space.UseVisualStyleBackColor = true;
            // 
            // numbers
            // 
            this.numbers.AutoSize = true;
            this.numbers.Location = new System.Drawing.Point(143, 8);
            this.numbers.Name = "numbers";
            this.numbers.Size = new System.Drawing.Size(48, 16);
            this.numbers.TabIndex = 8;
            this.numbers.Text = "数字";
            this.numbers.UseVisualStyleBackColor = true;
            // 
            // english
            // 
            this.english.AutoSize = true;
            this.english.Location = new System.Drawing.Point(73, 8);
            this.english.Name = "english";
            this.english.Size = new System.Drawing.Size(48, 16);
            this.english.TabIndex = 7;
            this.english.Text = "英文";
            this.english.UseVisualStyleBackColor = true;
            // 
            // words
            // 
            this.words.AutoSize = true;
            this.words.Location = new System.Drawing.Point(8, 8);
            this.words.Name = "words";
            this.words.Size = new System.Drawing.Size(48, 16);
            this.words.TabIndex = 6;
            this.words.Text = "汉字";
            this.words.UseVisualStyleBackColor = true;
            // 
            // place
            // 
            this.place.Location = new System.Drawing.Point(126, 96);
            this.place.Name = "place";
            this.place.Size = new System.Drawing.Size(65, 23);
            this.place.TabIndex = 12;
            this.place.Text = "过 滤";
            this.place.UseVisualStyleBackColor = true;
            this.place.Click += new System.EventHandler(this.place_Click);
            // 
            // regexp
            // 
            this.regexp.AutoSize = true;
            this.regexp.Location = new System.Drawing.Point(8, 100);
            this.regexp.Name = "regexp";
            this.regexp.Size = new System.Drawing.Size(48, 16);
            this.regexp.TabIndex = 15;
            this.regexp.Text = "正则";
            this.regexp.UseVisualStyleBackColor = true;
            this.regexp.CheckedChanged += new System.EventHandler(this.regexp_CheckedChanged);
            // 
            // addtxt
            // 
            this.addtxt.Location = new System.Drawing.Point(52, 68);
            this.addtxt.Name = "addtxt";
            this.addtxt.Size = new System.Drawing.Size(66, 21);
            this.addtxt.TabIndex = 18;
            // 
            // additional
            // 
            this.additional.AutoSize = true;
            this.additional.Location = new System.Drawing.Point(6, 73);
            this.additional.Name = "additional";
            this.additional.Size = new System.Drawing.Size(41, 12);
            this.additional.TabIndex = 19;
            this.additional.Text = "附加：";
            // 
            // regpattern
            // 
            this.regpattern.Location = new System.Drawing.Point(56, 96);
            this.regpattern.Name = "regpattern";
            this.regpattern.Size = new System.Drawing.Size(62, 21);
            this.regpattern.TabIndex = 20;
            // 
            // InnWdsFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(198, 124);
            this.Controls.Add(this.regpattern);
            this.Controls.Add(this.additional);
            this.Controls.Add(this.addtxt);
            this.Controls.Add(this.regexp);
            this.Controls.Add(this.place);
            this.Controls.Add(this.simbles);
            this.Controls.Add(this.underline);
            this.Controls.Add(this.space);
            this.Controls.Add(this.numbers);
            this.Controls.Add(this.english);
            this.Controls.Add(this.words);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InnWdsFilter";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "过滤字符";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.InnWdsFilter_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
