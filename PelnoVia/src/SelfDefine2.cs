/*
 * Edits a filter condition that is kept as text in the active Excel cell. On Load the cell text
 * has its connectors upper-cased and is cut into one condition at a time. Each condition is mapped
 * back to an operator name, a value and bracket flags, and SetValues places them in a dialog row.
 * Rows live in a five-column TableLayoutPanel whose Controls collection is read by index row * 5 +
 * column, and CurrentRow counts the rows, so AddControls, DelRule and every lookup must keep that
 * order. On confirm, TestRegular checks brackets and blanks, then GetWhereStr turns each filled
 * row back into text and the result is written to the cell.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;
using PelnoVia.Properties;

namespace PelnoVia
{
    /// <summary>
    /// This dialog builds a filter condition for the active cell, one row per comparison, with
    /// optional brackets and AND/OR connectors. It also reads back the condition already stored in
    /// that cell.
    /// </summary>
    public class SelfDefine2 : Form
    {
        /// <summary>
        /// The Excel application taken from the add-in. Load reads ActiveCell and Confirm writes
        /// ActiveCell, each at the moment it runs, so the cell written is whichever cell is active
        /// when OK is pressed.
        /// </summary>
        Microsoft.Office.Interop.Excel.Application app;
        /// <summary>
        /// The number of rule rows now in the panel, counting the designer's row 0, and also the
        /// row index the next AddControls call fills. AddControls raises it and DelRule lowers it,
        /// and every row * 5 lookup in this class stays below CurrentRow * 5.
        /// </summary>
        int CurrentRow;
        /// <summary>
        /// A sorted copy of the keys of PblcVar.Fary, filled once in Load and offered only in row
        /// 0's value list.
        /// </summary>
        List<string> GetDiclist;
        /// <summary>
        /// The form size captured in Load. Resize uses it as the minimum, and 1.3 times it as the
        /// maximum.
        /// </summary>
        int wid, hgt;
        /// <summary>
        /// Stays false until Load has captured wid and hgt. While it is false, Resize returns
        /// without clamping.
        /// </summary>
        bool kj;

        /// <summary>
        /// Disposed in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button DelRule;
        private System.Windows.Forms.Button AddRule;
        /// <summary>
        /// Holds the rule rows, five columns each: left bracket, operator, value, right bracket and
        /// connector.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Button CancelBtn;
        private System.Windows.Forms.Button ConfirmBtn;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// A one-row header with the same five column widths as tableLayoutPanel, so its labels sit
        /// above the rule columns.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        /// <summary>
        /// leftComma and rightComma are the bracket checkboxes of row 0, and they show "(" and ")"
        /// rather than commas.
        /// </summary>
        private System.Windows.Forms.CheckBox leftComma;
        /// <summary>
        /// Row 0's operator list. It is filled in Load from GetList and, being a DropDownList,
        /// accepts only those names.
        /// </summary>
        private System.Windows.Forms.ComboBox Condition;
        /// <summary>
        /// Row 0's value box. It is editable, so the user may type a value or pick a sorted key
        /// from GetDiclist.
        /// </summary>
        private System.Windows.Forms.ComboBox Values;
        private System.Windows.Forms.CheckBox rightComma;
        /// <summary>
        /// Row 0's connector list, filled in Load with AND, OR and a blank.
        /// </summary>
        private System.Windows.Forms.ComboBox Combination;

        /// <summary>
        /// This re-applies ShowScrollBar on every message the panel receives. AutoScroll would
        /// otherwise bring the hidden bar back after each layout.
        /// </summary>
        private class SubWindow : NativeWindow
        {
            /// <summary>
            /// The scroll bar selector that is passed unchanged to ShowScrollBar on every message.
            /// </summary>
            private int m_Horz;
            /// <summary>
            /// The show flag that is passed to ShowScrollBar; zero hides the bar.
            /// </summary>
            private int m_Show;
            public SubWindow(int p_Horz, int p_Show)
            {
                m_Horz = p_Horz;
                m_Show = p_Show;
            }
            /// <summary>
            /// ShowScrollBar runs before the base handler, so the bar state is forced again ahead
            /// of whatever the message would do.
            /// </summary>
            protected override void WndProc(ref Message m_Msg)
            {
                ShowScrollBar(m_Msg.HWnd, m_Horz, m_Show);
                base.WndProc(ref m_Msg);
            }
        }
        
        /// <summary>
        /// Win32 ShowScrollBar: bar chooses the horizontal, vertical or both bars, and show
        /// non-zero shows while zero hides.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern int ShowScrollBar(IntPtr hWnd, int bar, int show);
        /// <summary>
        /// Subclasses the window behind p_ControlHandle through AssignHandle, so from then on its
        /// messages pass through SubWindow.WndProc. No reference to the SubWindow is kept here.
        /// </summary>
        static void SetScrollBar(IntPtr p_ControlHandle, int p_Horz, int p_Show)
        {
            SubWindow objSubWindow = new SubWindow(p_Horz, p_Show);
            objSubWindow.AssignHandle(p_ControlHandle);
        }


        /// <summary>
        /// app must be set before Load reads the active cell. CurrentRow starts at 1 because the
        /// designer already builds row 0, and GetDiclist exists before Load adds to it.
        /// </summary>
        public SelfDefine2()
        {
            app = Globals.ThisAddIn.Application;
            CurrentRow = 1;
            GetDiclist = new List<string>();
            InitializeComponent();
        }

        /// <summary>
        /// Appends one blank rule row with the default 等于 and AND.
        /// </summary>
        private void AddRule_Click(object sender, EventArgs e)
        {
            AddControls();
        }

        /// <summary>
        /// Builds the five controls for row CurrentRow and adds them in column order, then advances
        /// CurrentRow. The operator and connector boxes are DropDownLists, so only listed items can
        /// be chosen. The value box is editable and lists the Fary keys in dictionary order, not
        /// sorted as in row 0.
        /// </summary>
        private void AddControls()
        {
            System.Windows.Forms.CheckBox LeftBrace = new System.Windows.Forms.CheckBox();
            LeftBrace.Text = "(";
            System.Windows.Forms.CheckBox RightBrace = new System.Windows.Forms.CheckBox();
            RightBrace.Text = ")";
            System.Windows.Forms.ComboBox ConditionBox = new System.Windows.Forms.ComboBox();
            // These names must match the cases in GetWhereStr and the results of GetFilterType, or
            // a row cannot be written out or read back.
            ConditionBox.Items.AddRange(GetList());
            ConditionBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            System.Windows.Forms.ComboBox ValueBox = new System.Windows.Forms.ComboBox();
            ValueBox.Items.AddRange(PblcVar.Fary.Keys.ToArray());
            System.Windows.Forms.ComboBox CondBox = new System.Windows.Forms.ComboBox();
            // The blank entry lets a row end without a connector, which TestRegular accepts only
            // on the last filled row.
            CondBox.Items.AddRange(new object[] { "AND", "OR", "" });
            CondBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            LeftBrace.Dock = System.Windows.Forms.DockStyle.Fill;
            RightBrace.Dock = System.Windows.Forms.DockStyle.Fill;
            // Setting Anchor after Dock clears the Fill dock, so both bracket checkboxes end up
            // anchored to the top of their cell.
            LeftBrace.Anchor = System.Windows.Forms.AnchorStyles.Top;
            RightBrace.Anchor = System.Windows.Forms.AnchorStyles.Top;
            ConditionBox.Dock = System.Windows.Forms.DockStyle.Fill;
            // On a DropDownList, setting Text selects the matching item. 等于 is in the list, so the
            // new row starts with it selected.
            ConditionBox.Text = "等于";
            ValueBox.Dock = System.Windows.Forms.DockStyle.Fill;
            CondBox.Dock = System.Windows.Forms.DockStyle.Fill;
            CondBox.Text = "AND";

            // The designer supplies six 25px row styles. From CurrentRow 6 onward a style is
            // appended so new rows keep the same height.
            if (CurrentRow > 5)
            {
                tableLayoutPanel.RowCount = CurrentRow;
                tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            }
            
            // The five Add calls run in column order 0 to 4, which puts the row's controls at
            // Controls indexes CurrentRow * 5 to CurrentRow * 5 + 4.
            tableLayoutPanel.Controls.Add(LeftBrace);
            tableLayoutPanel.SetRow(LeftBrace, CurrentRow);
            tableLayoutPanel.SetColumn(LeftBrace, 0);
            this.tableLayoutPanel.Controls.Add(ConditionBox);
            this.tableLayoutPanel.SetRow(ConditionBox, CurrentRow);
            this.tableLayoutPanel.SetColumn(ConditionBox, 1);
            this.tableLayoutPanel.Controls.Add(ValueBox);
            this.tableLayoutPanel.SetRow(ValueBox, CurrentRow);
            this.tableLayoutPanel.SetColumn(ValueBox, 2);
            tableLayoutPanel.Controls.Add(RightBrace);
            tableLayoutPanel.SetRow(RightBrace, CurrentRow);
            tableLayoutPanel.SetColumn(RightBrace, 3);
            tableLayoutPanel.Controls.Add(CondBox);
            tableLayoutPanel.SetRow(CondBox, CurrentRow);
            tableLayoutPanel.SetColumn(CondBox, 4);
            CurrentRow++;
        }

        /// <summary>
        /// Twelve operator names plus a blank. The blank lets a user clear a row's operator, and
        /// TestRegular then rejects that row if it is still counted.
        /// </summary>
        private string[] GetList()
        {
            return new string[] { "等于", "不等于", "大于", "大于或等于", "小于", "小于或等于", "开头是", "开头不是", "结尾是", "结尾不是", "包含", "不包含", "" };
        }

        /// <summary>
        /// Closes without writing anything to the cell.
        /// </summary>
        private void CancelBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void SelfDefine2_Load(object sender, EventArgs e)
        {
            // The size at load is the lower bound for resizing. kj is set only here, so resizes
            // raised before Load are not clamped against zero.
            wid = this.Width;
            hgt = this.Height;
            kj = true;
            // Only one of the two filter dialogs stays open at a time.
            Form form = System.Windows.Forms.Application.OpenForms["ReportFilter"];
            if (form != null)
            {
                ((ReportFilter)form).Close();
            }
            // Bar 0 is SB_HORZ and show 0 hides it, so only the horizontal bar is suppressed and
            // the rows can still scroll vertically.
            SetScrollBar(tableLayoutPanel.Handle, 0, 0);
            int width = SystemInformation.WorkingArea.Width / 2;
            int height = SystemInformation.WorkingArea.Height / 2;
            // The form is centred vertically. The left edge sits at mid-screen minus three
            // quarters of the width: with a 1920px working area and a 396px form, 960 - 297 = 663.
            this.Top = height - this.Height / 2;
            this.Left = width - (int)(0.75 * this.Width);
            Condition.Items.AddRange(this.GetList());
            // Only the dictionary keys are used; they become the value suggestions for row 0.
            Array array = (from pair in PblcVar.Fary
                           select pair.Key).ToArray<string>();
            // Array.Sort on strings uses the default culture-aware comparer.
            Array.Sort(array);
            for (int i = 0; i < array.Length; i++)
            {
                GetDiclist.Add(array.GetValue(i).ToString());
            }
            // With an empty dictionary, Values keeps an empty list but stays editable.
            if (GetDiclist.Count > 0)
            {
                Values.Items.AddRange(GetDiclist.ToArray());
            }
            Combination.Items.AddRange(new object[] { "AND", "OR", "" });
            // The stored text has no field names, because ConfirmBtn_Click passes an empty field
            // to GetWhereStr.
            string WholeString = PblcDBOPT.GetString(app.ActiveCell).Trim();
            // Connectors are upper-cased first, because the parser below only recognises " AND "
            // and " OR " in capitals.
            WholeString = this.ReplaceToUpper(WholeString, " AND ");
            WholeString = this.ReplaceToUpper(WholeString, " OR ");
            // An empty cell, or text containing a comma, is not parsed. The dialog opens with the
            // default 等于 / AND row.
            if (WholeString.Length == 0 || WholeString.Contains(","))
            {
                Condition.Text = "等于";
                Combination.Text = "AND";
                return;
            }
            // rightRow is the dialog row being filled; last and next are the bracket flags of the
            // current condition; combo is its connector; num is where the text is cut.
            int rightRow = 0;
            string item = "";
            string combword = "";
            string combo = "";
            string current = "";
            bool last = false;
            bool next = false;
            int num = 0;
            // Each pass takes one condition off the front of the text and fills one dialog row.
            // With the field name already removed, "='x' AND >2" gives row 0 = 等于 / x / AND, then
            // row 1 = 大于 / 2.
            while (WholeString.Length > 0)
            {
                num = 0;
                last = false;
                next = false;
                combo = "";
                // num is the cut point for this condition. "(" and ")" set the bracket flags. A
                // space ends the condition when the word before it is AND or OR. The last
                // character ends it otherwise.
                for (int i = 0; i < WholeString.Length; i++)
                {
                    string Str0 = WholeString.Substring(i, 1);
                    if (Str0.Equals("("))
                    {
                        // The scan goes on past "(". If "(" is the final character, the
                        // end-of-text branch is skipped and the num == 0 fallback below takes
                        // over.
                        last = true;
                        continue;
                    }
                    if (Str0.Equals(")"))
                    {
                        next = true;
                        // current is everything after this ")". Its first word decides whether a
                        // connector follows.
                        current = WholeString.Substring(i + 1, WholeString.Length - i - 1).Trim();
                        combword = GetHeadWord(current);
                        if (combword.Equals("AND"))
                        {
                            // The cut goes just past the first " AND " left in the text (5
                            // characters), taking the connector with this condition.
                            num = WholeString.IndexOf(" AND ") + 5;
                            combo = combword;
                            break;
                        }
                        if (combword.Equals("OR"))
                        {
                            // " OR " is 4 characters, so the cut lands just past the connector.
                            num = WholeString.IndexOf(" OR ") + 4;
                            combo = combword;
                            break;
                        }
                        // A ")" with no connector after it ends the text, so this condition takes
                        // everything that is left.
                        num = WholeString.Length;
                        break;
                    }
                    else if (Str0.Equals(" "))
                    {
                        // current is everything before this space. Its last word is checked for a
                        // connector, for example "='x' AND" gives AND, while "='x'" gives "'x'"
                        // and the scan continues.
                        current = WholeString.Substring(0, i).Trim();
                        combword = GetBackWord(current);
                        if (combword.Equals("AND") || combword.Equals("OR"))
                        {
                            combo = combword;
                            // The cut goes just past the space that follows the connector.
                            num = i + 1;
                            break;
                        }
                    }
                    else if (i == WholeString.Length - 1)
                    {
                        num = WholeString.Length;
                        break;
                    }
                    
                }
                // If no branch set a cut, the whole remainder is one condition. This keeps num
                // above zero so the loop always shrinks the text.
                if (num == 0)
                {
                    num = WholeString.Length;
                }
                // Brackets and connector words are stripped here because they are already carried
                // by last, next and combo.
                item = WholeString.Substring(0, num).Replace("(", "").Replace(")", "").Replace("AND", "").Replace("OR", "").Trim();
                // The remainder is trimmed, so the next pass starts at the next condition's first
                // character.
                WholeString = WholeString.Substring(num, WholeString.Length - num).Trim();
                SetValues(rightRow, last, GetFilterType(item), GetFilterValue(item), next, combo);
                rightRow++;
            }
        }

        /// <summary>
        /// Returns CellStr with every case spelling of ReplaceStr replaced by its upper-case form.
        /// Text shorter than the pattern comes back unchanged.
        /// </summary>
        private string ReplaceToUpper(string CellStr, string ReplaceStr)
        {
            string cellup = CellStr.ToUpper();
            string replup = ReplaceStr.ToUpper();
            if(cellup.Length < replup.Length)
            {
                return CellStr;
            }
            // Each pass lower-cases the upper copy up to the end of the match, so the next search
            // finds the following occurrence. Every spelling found, such as " and " or " And ", is
            // replaced in CellStr. For example, "=1 and >2" becomes "=1 AND >2".
            while (true)
            {
                if (!cellup.Contains(replup))
                {
                    break;
                }
                // j is found in the upper copy and used as a position in CellStr as well, to pick
                // out the original spelling.
                int j = cellup.IndexOf(replup);
                string Str = cellup.Substring(0, j + ReplaceStr.Length);
                string Str1 = cellup.Substring(j + ReplaceStr.Length, cellup.Length - j - ReplaceStr.Length);
                cellup = Str.ToLower() + Str1;
                // replwd is the spelling found at j. String.Replace swaps every occurrence of that
                // exact spelling at once, and later passes catch any other spellings.
                string replwd =CellStr.Substring(j, ReplaceStr.Length);
                CellStr = CellStr.Replace(replwd, replup);
            }
            return CellStr;
        }

        /// <summary>
        /// 括号文字串中末尾连接关系词
        /// </summary>
        /// <param name="CellStr">括号组成的文字串</param>
        /// <returns>关系词AND OR 或空格</returns>
        private string GetBackWord(string CellStr)
        {
            string resultStr = "";
            string result = "";
            // This returns the last word, cut at a space, bracket, "!" or "=". If the text ends
            // with one of these, the slice is empty and the whole text is returned instead.
            for (int i = CellStr.Length; i >= 1; i--)
            {
                result = (CellStr.Substring(i - 1, 1));
                if (result.Equals(" ") || result.Equals("(") || result.Equals(")") || result.Equals("!") || result.Equals("="))
                {
                    resultStr = CellStr.Substring(i, CellStr.Length - i);
                    break;
                }
            }
            if (resultStr.Length == 0)
            {
                resultStr = CellStr.Substring(0, CellStr.Length);
            }
            return resultStr.Trim();
        }
        /// <summary>
        /// 括号文字串中首端连接关系词
        /// </summary>
        /// <param name="CellStr">括号组成的文字串</param>
        /// <returns>关系词AND OR 或空格</returns>
        private string GetHeadWord(string CellStr)
        {
            string resultStr = "";
            string result = "";
            // This returns the first word, cut at a space, bracket, "!" or "=". If the text starts
            // with one of these, or has none, the whole text is returned.
            for (int i = 0; i < CellStr.Length; i++)
            {
                result = (CellStr.Substring(i, 1));
                if (result.Equals(" ") || result.Equals("(") || result.Equals(")") || result.Equals("!") || result.Equals("="))
                {
                    resultStr = CellStr.Substring(0, i);
                    break;
                }
            }
            if (resultStr.Length == 0)
            {
                resultStr = CellStr.Substring(0, CellStr.Length);
            }
            return resultStr.Trim();
        }
        /// <summary>
        /// Fills one dialog row from parsed parts. The RightRow argument only separates row 0 from
        /// the rest, because later rows always go to the row that AddControls has just made. The
        /// checkboxes are only ever set, never cleared.
        /// </summary>
        private void SetValues(int RightRow, bool CheckedLeft, string ConditStr, string ValStr, bool CheckedRight, string CombStr)
        {
            // Row 0 is the designer-built row, so its named fields are set directly instead of
            // creating controls.
            if (RightRow == 0)
            {
                if (CheckedLeft)
                {
                    leftComma.Checked = true;
                }
                if (CheckedRight)
                {
                    rightComma.Checked = true;
                }
                Condition.Text = ConditStr;
                Values.Text = ValStr;
                Combination.Text = CombStr;
                return;
            }

            AddControls();
            // AddControls has just advanced CurrentRow, so CurrentRow - 1 is the row it created.
            RightRow = CurrentRow - 1;
            // Each row adds its five controls in column order, so Controls[row * 5 + column] finds
            // a cell. Adding or removing controls in any other order breaks this lookup everywhere
            // it is used.
            System.Windows.Forms.CheckBox LeftBrace = (System.Windows.Forms.CheckBox)tableLayoutPanel.Controls[RightRow * 5];
            System.Windows.Forms.ComboBox ConditionBox = (System.Windows.Forms.ComboBox)tableLayoutPanel.Controls[RightRow * 5 + 1];
            System.Windows.Forms.ComboBox ValueBox = (System.Windows.Forms.ComboBox)tableLayoutPanel.Controls[RightRow * 5 + 2];
            System.Windows.Forms.CheckBox RightBrace = (System.Windows.Forms.CheckBox)tableLayoutPanel.Controls[RightRow * 5 + 3];
            System.Windows.Forms.ComboBox CondBox = (System.Windows.Forms.ComboBox)tableLayoutPanel.Controls[RightRow * 5 + 4];
            if (CheckedLeft)
            {
                LeftBrace.Checked = true;
            }
            if (CheckedRight)
            {
                RightBrace.Checked = true;
            }
            ConditionBox.Text = ConditStr;
            ValueBox.Text = ValStr;
            CondBox.Text = CombStr;
        }

        /// <summary>
        /// Removes the five controls of the last row, that is row CurrentRow - 1, along with any
        /// row style that AddControls appended for it.
        /// </summary>
        private void DelRule_Click(object sender, EventArgs e)
        {
            // This can also remove the designer-built row 0, leaving CurrentRow at 0.
            if (CurrentRow > 0)
            {
                // ColumnCount is 5, so with CurrentRow 3 this removes indexes 14, 13, 12, 11 and
                // 10, which are row 2's controls.
                for (int i = this.tableLayoutPanel.ColumnCount - 1; i >= 0; i--)
                {
                    // Columns are removed from the highest index down, so the lower indexes of the
                    // same row stay valid while removing.
                    this.tableLayoutPanel.Controls.RemoveAt(5 * (CurrentRow - 1) + i);
                }
                // This mirrors AddControls, which only appended styles for rows beyond the
                // designer's six.
                if (CurrentRow > 6)
                {
                    // Drops the style at index CurrentRow - 1 and shrinks RowCount to match. The
                    // new last style is then set back to 25px absolute.
                    tableLayoutPanel.RowStyles.RemoveAt(CurrentRow - 1);
                    tableLayoutPanel.RowCount = CurrentRow - 1;
                    tableLayoutPanel.RowStyles[tableLayoutPanel.RowCount - 1].SizeType = System.Windows.Forms.SizeType.Absolute;
                    tableLayoutPanel.RowStyles[tableLayoutPanel.RowCount - 1].Height = 25F;
                }
                CurrentRow--;
            }
        }

        /// <summary>
        /// Writes to the cell only after TestRegular passes; on failure the dialog stays open with
        /// its message shown. Rows after the last filled row are ignored.
        /// </summary>
        private void ConfirmBtn_Click(object sender, EventArgs e)
        {
            if (!this.TestRegular())
            {
                return;
            }
            // The count of rows up to the last non-blank one, so trailing blank rows are neither
            // validated nor written.
            int ColCount = GetLastRow();
            string FinalStr = "";
            for (int i = 0; i < ColCount; i++)
            {
                System.Windows.Forms.CheckBox LeftBrace = (System.Windows.Forms.CheckBox)tableLayoutPanel.Controls[i * 5];
                System.Windows.Forms.ComboBox ConditionBox = (System.Windows.Forms.ComboBox)tableLayoutPanel.Controls[i * 5 + 1];
                System.Windows.Forms.ComboBox ValueBox = (System.Windows.Forms.ComboBox)tableLayoutPanel.Controls[i * 5 + 2];
                System.Windows.Forms.CheckBox RightBrace = (System.Windows.Forms.CheckBox)tableLayoutPanel.Controls[i * 5 + 3];
                System.Windows.Forms.ComboBox CondBox = (System.Windows.Forms.ComboBox)tableLayoutPanel.Controls[i * 5 + 4];
                string BraceStr = ""; //左括号
                string RBraceStr = ""; //右括号
                bool location = LeftBrace.Checked;

                if (location) //左括号加上
                {
                    BraceStr = LeftBrace.Text;
                }
                if (RightBrace.Checked)
                {
                    RBraceStr = RightBrace.Text;
                }

                // These locals shadow the row-0 fields Condition and Combination inside this loop.
                string Condition = ConditionBox.Text; //筛选条件
                string Value = ValueBox.Text; //筛选值
                string Combination = CondBox.Text; //关系 AND
                // The last row never writes a connector, whatever its box shows.
                if (i == ColCount - 1)
                {
                    Combination = "";
                }
                // Rows 等于 / 5 / AND and 包含 / ab give "=5 AND " and then "=5 AND  LIKE '%ab%'  ",
                // which is trimmed before writing.
                string[] FinalArray = new string[] { FinalStr, BraceStr, GetWhereStr(Condition, "", Value), RBraceStr, " ", Combination, " " };
                FinalStr = string.Concat(FinalArray);
            }
            // The field name is left out of each condition, so the cell stores only operators and
            // values, in the form the Load parser reads back. The leading apostrophe makes Excel
            // keep the result as text.
            app.ActiveCell.set_Value(Type.Missing, "'" + FinalStr.Trim());
            this.Close();
        }

        /// <summary>
        /// Strips quotes, operators, brackets and the NOT and LIKE words. For example "NOT  LIKE
        /// '%ab%'" becomes %ab% and then ab, because it has no =, &gt; or &lt;.
        /// </summary>
        private string GetFilterValue(string CompStr)
        {
            string word = CompStr.Replace("'", "").Replace("=", "").Replace(">", "").Replace("<", "").Replace("!", "").Replace("NOT ", "").Replace("LIKE ", "").Replace(")", "").Replace("(", "").Trim();
            // Wildcards are removed only for LIKE forms. A comparison value keeps any % or ? the
            // user typed.
            if (!CompStr.Contains("=") && !CompStr.Contains(">") && !CompStr.Contains("<"))
            {
                word = word.Replace("%", "").Replace("?", "").Trim();
            }
            return word;
        }

        /// <summary>
        /// Maps one condition's text back to the operator name that GetWhereStr would have written
        /// it from. Text it does not recognise gives "".
        /// </summary>
        private string GetFilterType(string CompStr)
        {
            if (CompStr.Length >= 2)
            {
                // Two-character operators are tested before one-character ones, so ">=" is not
                // read as ">". Input shorter than two characters yields an empty type.
                string Str = CompStr.Trim().Substring(0, 2);
                if (Str.Equals(">="))
                {
                    return "大于或等于";
                }
                if (Str.Equals("<="))
                {
                    return "小于或等于";
                }
                if (Str.Equals("!="))
                {
                    return "不等于";
                }
                if (Str.Contains("="))
                {
                    return "等于";
                }
                if (Str.Contains(">"))
                {
                    return "大于";
                }
                if (Str.Contains("<"))
                {
                    return "小于";
                }
                // Reached only when the first two characters hold no =, > or <, as with text
                // beginning "LI" or "NO".
                if (CompStr.ToUpper().Contains("LIKE"))
                {
                    string value = CompStr.Trim().Replace(")","").Replace("(","");
                    // Negative forms arrive as "NOT  LIKE '%x%'". Cutting "NOT " and then "LIKE"
                    // leaves "%x%", and % at both ends means 不包含.
                    if (value.ToUpper().Substring(0,3).Equals("NOT"))
                    {
                        value = value.Substring(4).Trim().Replace("'", "").Trim();
                        value = value.Substring(4).Trim();
                        if (value.Substring(value.Length - 1).Equals("%") && value.Substring(0, 1).Equals("%"))
                        {
                            return "不包含";
                        }
                        if (value.Substring(value.Length - 1).Equals("%"))
                        {
                            return "开头不是";
                        }
                        if (value.Substring(0, 1).Equals("%"))
                        {
                            return "结尾不是";
                        }
                        return "";
                    }
                    // "LIKE 'x%'" becomes "x%". A trailing % only means 开头是, a leading % only
                    // means 结尾是, and % at both ends means 包含.
                    value = value.Substring(4).Trim().Replace("'", "").Trim();
                    if (value.Substring(value.Length - 1).Equals("%") && value.Substring(0, 1).Equals("%"))
                    {
                        return "包含";
                    }
                    if (value.Substring(value.Length - 1).Equals("%"))
                    {
                        return "开头是";
                    }
                    if (value.Substring(0, 1).Equals("%"))
                    {
                        return "结尾是";
                    }
                    return "";
                }
            }
            return "";
        }

        /// <summary>
        /// Builds one condition's text from an operator name, a field and a value. ConfirmBtn_Click
        /// always passes an empty field, so "大于" with 5 gives "&gt;5".
        /// </summary>
        private string GetWhereStr(string ChooseStr, string FieldStr, string TextStr)
        {
            string Str = "";
            // Numeric values are written bare and text values in single quotes, for example Qty=5
            // against Qty='abc'. Negative LIKE forms are wrapped in "(NOT ... )". An unknown or
            // empty condition yields an empty string.
            switch (ChooseStr)
            {
                case "等于":
                    if (PblcDBOPT.IsNumeric(TextStr))
                    {
                        Str = FieldStr + "=" + TextStr;
                        return Str;
                    }
                    Str = FieldStr + "='" + TextStr + "'";
                    return Str;
                case "不等于":
                    if (PblcDBOPT.IsNumeric(TextStr))
                    {
                        Str = FieldStr + "!=" + TextStr;
                        return Str;
                    }
                    Str = FieldStr + "!='" + TextStr + "'";
                    return Str;
                case "大于":
                    if (PblcDBOPT.IsNumeric(TextStr))
                    {
                        Str = FieldStr + ">" + TextStr;
                        return Str;
                    }
                    Str = FieldStr + ">'" + TextStr + "'";
                    return Str;
                case "大于或等于":
                    if (PblcDBOPT.IsNumeric(TextStr))
                    {
                        Str = FieldStr + ">=" + TextStr;
                        return Str;
                    }
                    Str = FieldStr + ">='" + TextStr + "'";
                    return Str;
                case "小于":
                    if (PblcDBOPT.IsNumeric(TextStr))
                    {
                        Str = FieldStr + "<" + TextStr;
                        return Str;
                    }
                    Str = FieldStr + "<'" + TextStr + "'";
                    return Str;
                case "小于或等于":
                    if (PblcDBOPT.IsNumeric(TextStr))
                    {
                        Str = FieldStr + "<=" + TextStr;
                        return Str;
                    }
                    Str = FieldStr + "<='" + TextStr + "'";
                    return Str;
                // The LIKE forms always quote the value, whether or not it is numeric. The value
                // is inserted as typed, so a % or ? the user enters stays in the pattern.
                case "开头是":
                    Str = FieldStr + " LIKE '" + TextStr + "%'";
                    return Str;
                case "开头不是":
                    Str = "(NOT " + FieldStr + " LIKE '" + TextStr + "%')";
                    return Str;
                case "结尾是":
                    Str = FieldStr + " LIKE '%" + TextStr + "'";
                    return Str;
                case "结尾不是":
                    Str = "(NOT " + FieldStr + " LIKE '%" + TextStr + "')";
                    return Str;
                case "包含":
                    Str = FieldStr + " LIKE '%" + TextStr + "%'";
                    return Str;
                case "不包含":
                    Str = "(NOT " + FieldStr + " LIKE '%" + TextStr + "%')";
                    return Str;
            }
            return Str;
        }

        /// <summary>
        /// Rows are scanned from the last one down, and the first row with anything set decides the
        /// count.
        /// </summary>
        private int GetLastRow()
        {
            // This returns the number of rows up to the last one with any input, and 0 when all
            // rows are blank. Rows from AddControls start with 等于 and AND, so they count as filled
            // unless both are cleared.
            for (int j = CurrentRow - 1; j >= 0; j--)
            {
                for (int i = 0; i < 4; i++)
                {
                    System.Windows.Forms.CheckBox LeftBrace = (System.Windows.Forms.CheckBox)tableLayoutPanel.Controls[j * 5];
                    System.Windows.Forms.ComboBox ConditionBox = (System.Windows.Forms.ComboBox)tableLayoutPanel.Controls[j * 5 + 1];
                    System.Windows.Forms.ComboBox ValueBox = (System.Windows.Forms.ComboBox)tableLayoutPanel.Controls[j * 5 + 2];
                    System.Windows.Forms.CheckBox RightBrace = (System.Windows.Forms.CheckBox)tableLayoutPanel.Controls[j * 5 + 3];
                    System.Windows.Forms.ComboBox CondBox = (System.Windows.Forms.ComboBox)tableLayoutPanel.Controls[j * 5 + 4];
                    // A row counts as filled when either bracket is checked or any of its three
                    // boxes has text.
                    if (LeftBrace.Checked || ConditionBox.Text.Length > 0 || ValueBox.Text.Length > 0 || RightBrace.Checked || CondBox.Text.Length > 0)
                    {
                        return j + 1;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Runs two passes over rows 0 to GetLastRow - 1: bracket pairing first, then completeness.
        /// It shows one message and returns false at the first problem it finds.
        /// </summary>
        private bool TestRegular()
        {
            int Lastrow = GetLastRow();
            bool bol = false;
            int row = 0;
            while (row < Lastrow)
            {
                System.Windows.Forms.CheckBox LeftBrace = (System.Windows.Forms.CheckBox)tableLayoutPanel.Controls[row * 5];
                System.Windows.Forms.CheckBox RightBrace = (System.Windows.Forms.CheckBox)tableLayoutPanel.Controls[row * 5 + 3];
                // A fresh checkbox matches neither bracket, so a row with no bracket skips both
                // tests below.
                System.Windows.Forms.CheckBox Brace = new System.Windows.Forms.CheckBox();
                // Left takes precedence, so a row with both brackets checked goes down the left
                // path and is closed by its own ")" when j equals row.
                if (LeftBrace.Checked)
                {
                    Brace = LeftBrace;
                }
                else if (RightBrace.Checked)
                {
                    Brace = RightBrace;
                }

                // A ")" with no open "(" before it fails at once.
                if (Brace == RightBrace)
                {
                    System.Windows.Forms.MessageBox.Show("括号不对称", "括号对称", System.Windows.Forms.MessageBoxButtons.OK);
                    return false;
                }
                if (Brace == LeftBrace)
                {
                    // An open "(" must be closed by a ")" on the same row or a later one before
                    // another "(" appears. Nesting is never accepted.
                    for (int j = row; j < Lastrow; j++)
                    {
                        LeftBrace = (System.Windows.Forms.CheckBox)this.tableLayoutPanel.Controls[j * 5];
                        RightBrace = (System.Windows.Forms.CheckBox)this.tableLayoutPanel.Controls[j * 5 + 3];
                        if (LeftBrace.Checked && j > row)
                        {
                            System.Windows.Forms.MessageBox.Show("括号不对称", "括号对称", System.Windows.Forms.MessageBoxButtons.OK);
                            return false;
                        }
                        if (RightBrace.Checked)
                        {
                            // Scanning resumes after the closing row, so with "(" on row 0 and ")"
                            // on row 2, row 1 is skipped and the next check is row 3.
                            row = j;
                            bol = true;
                            break;
                        }
                    }
                    if (!bol)
                    {
                        System.Windows.Forms.MessageBox.Show("括号不对称", "括号对称", System.Windows.Forms.MessageBoxButtons.OK);
                        return false;
                    }
                    // Reset so that the next "(" has to find its own ")".
                    bol = false;
                }
                row++;
            }
            // Completeness pass: each counted row needs an operator and, in most cases, a value
            // and a connector.
            for (int j = 0; j < Lastrow; j++)
            {
                System.Windows.Forms.ComboBox ConditionBox = (System.Windows.Forms.ComboBox)tableLayoutPanel.Controls[j * 5 + 1];
                System.Windows.Forms.ComboBox ValueBox = (System.Windows.Forms.ComboBox)tableLayoutPanel.Controls[j * 5 + 2];
                System.Windows.Forms.ComboBox CondBox = (System.Windows.Forms.ComboBox)tableLayoutPanel.Controls[j * 5 + 4];
                if (ConditionBox.Text.Length == 0)
                {
                    System.Windows.Forms.MessageBox.Show("条件填写不完整", "条件完整", System.Windows.Forms.MessageBoxButtons.OK);
                    return false;
                }
                // A blank value is accepted for every condition containing 等于, which also covers
                // 不等于, 大于或等于 and 小于或等于.
                if (!ConditionBox.Text.Contains("等于") && ValueBox.Text.Length == 0)
                {
                    System.Windows.Forms.MessageBox.Show("条件填写不完整", "条件完整", System.Windows.Forms.MessageBoxButtons.OK);
                    return false;
                }
                // Every row except the last needs a connector.
                if (j < Lastrow - 1 && CondBox.Text.Length == 0)
                {
                    System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show("条件填写不完整", "条件完整", System.Windows.Forms.MessageBoxButtons.OK);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Clamps the form between its load size and 1.3 times that size.
        /// </summary>
        private void SelfDefine2_Resize(object sender, EventArgs e)
        {
            if (!kj)
            {
                return;
            }
            // The form may grow to 1.3 times its load size. A 396px width gives a limit of
            // Convert.ToInt32(514.8) = 515.
            if (this.Height > hgt*1.3)
            {
                this.Height = Convert.ToInt32(hgt*1.3);
            }
            if (this.Width > wid*1.3)
            {
                this.Width = Convert.ToInt32(wid*1.3);
            }
            // With a 247px load height, any smaller height is set back to 247.
            if (this.Height < hgt)
            {
               this.Height = hgt;
            }
            if (this.Width < wid)
            {
                this.Width = wid;
            }
        }

        /// <summary>
        /// Disposes the component container when it is set, then the form and its controls through
        /// the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds both panels, the buttons and the hint label, and wires Load, Resize and the
        /// button clicks. Row 0's five controls are added in column order 0 to 4, which starts the
        /// row * 5 + column indexing. The rule panel starts with six 25px rows and hides its
        /// horizontal bar from Load onward.
        /// </summary>
        private void InitializeComponent()
        {
            this.DelRule = new System.Windows.Forms.Button();
            this.AddRule = new System.Windows.Forms.Button();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.leftComma = new System.Windows.Forms.CheckBox();
            this.Condition = new System.Windows.Forms.ComboBox();
            this.Values = new System.Windows.Forms.ComboBox();
            this.rightComma = new System.Windows.Forms.CheckBox();
            this.Combination = new System.Windows.Forms.ComboBox();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.ConfirmBtn = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.tableLayoutPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();

            this.DelRule.Location = new System.Drawing.Point(101, 2);
            this.DelRule.Name = "DelRule";
            this.DelRule.Size = new System.Drawing.Size(80, 23);
            this.DelRule.TabIndex = 14;
            this.DelRule.Text = "删除条件";
            this.DelRule.UseVisualStyleBackColor = true;
            this.DelRule.Click += new System.EventHandler(this.DelRule_Click);

            this.AddRule.Location = new System.Drawing.Point(4, 2);
            this.AddRule.Name = "AddRule";
            this.AddRule.Size = new System.Drawing.Size(80, 23);
            this.AddRule.TabIndex = 13;
            this.AddRule.Text = "添加条件";
            this.AddRule.UseVisualStyleBackColor = true;
            this.AddRule.Click += new System.EventHandler(this.AddRule_Click);

            this.tableLayoutPanel.AutoScroll = true;
            this.tableLayoutPanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel.ColumnCount = 5;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 94F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 108F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 39F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 98F));
            this.tableLayoutPanel.Controls.Add(this.leftComma, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.Condition, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.Values, 2, 0);
            this.tableLayoutPanel.Controls.Add(this.rightComma, 3, 0);
            this.tableLayoutPanel.Controls.Add(this.Combination, 4, 0);
            this.tableLayoutPanel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tableLayoutPanel.Location = new System.Drawing.Point(4, 53);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 6;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(370, 158);
            this.tableLayoutPanel.TabIndex = 12;

            this.leftComma.AutoSize = true;
            this.leftComma.Location = new System.Drawing.Point(4, 4);
            this.leftComma.Name = "leftComma";
            this.leftComma.Size = new System.Drawing.Size(30, 16);
            this.leftComma.TabIndex = 0;
            this.leftComma.Text = "(";
            this.leftComma.UseVisualStyleBackColor = true;

            this.Condition.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Condition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Condition.FormattingEnabled = true;
            this.Condition.Location = new System.Drawing.Point(42, 4);
            this.Condition.Name = "Condition";
            this.Condition.Size = new System.Drawing.Size(88, 20);
            this.Condition.TabIndex = 1;

            this.Values.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Values.FormattingEnabled = true;
            this.Values.Location = new System.Drawing.Point(137, 4);
            this.Values.Name = "Values";
            this.Values.Size = new System.Drawing.Size(102, 20);
            this.Values.TabIndex = 2;

            this.rightComma.AutoSize = true;
            this.rightComma.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rightComma.Location = new System.Drawing.Point(246, 4);
            this.rightComma.Name = "rightComma";
            this.rightComma.Size = new System.Drawing.Size(33, 19);
            this.rightComma.TabIndex = 3;
            this.rightComma.Text = ")";
            this.rightComma.UseVisualStyleBackColor = true;

            this.Combination.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Combination.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Combination.FormattingEnabled = true;
            this.Combination.Location = new System.Drawing.Point(286, 4);
            this.Combination.Name = "Combination";
            this.Combination.Size = new System.Drawing.Size(92, 20);
            this.Combination.TabIndex = 4;

            this.CancelBtn.Location = new System.Drawing.Point(299, 217);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(75, 23);
            this.CancelBtn.TabIndex = 17;
            this.CancelBtn.Text = "取 消";
            this.CancelBtn.UseVisualStyleBackColor = true;
            this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);

            this.ConfirmBtn.Location = new System.Drawing.Point(187, 217);
            this.ConfirmBtn.Name = "ConfirmBtn";
            this.ConfirmBtn.Size = new System.Drawing.Size(75, 23);
            this.ConfirmBtn.TabIndex = 16;
            this.ConfirmBtn.Text = "确 定";
            this.ConfirmBtn.UseVisualStyleBackColor = true;
            this.ConfirmBtn.Click += new System.EventHandler(this.ConfirmBtn_Click);

            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 215);
            this.label1.MaximumSize = new System.Drawing.Size(130, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(125, 24);
            this.label1.TabIndex = 15;
            this.label1.Text = "可用 ? 代表单个字符 % 代表任意多个字符";

            this.tableLayoutPanel1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 94F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 108F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 39F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 98F));
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label3, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label4, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.label5, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.label6, 4, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(4, 32);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(370, 22);
            this.tableLayoutPanel1.TabIndex = 18;

            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 1);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(31, 20);
            this.label2.TabIndex = 0;
            this.label2.Text = "(";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(42, 1);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(88, 20);
            this.label3.TabIndex = 1;
            this.label3.Text = "条件";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            this.label4.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(137, 1);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(102, 20);
            this.label4.TabIndex = 2;
            this.label4.Text = "值";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            this.label5.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(246, 1);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(33, 20);
            this.label5.TabIndex = 3;
            this.label5.Text = ")";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            this.label6.AutoSize = true;
            this.label6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label6.Location = new System.Drawing.Point(286, 1);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(92, 20);
            this.label6.TabIndex = 4;
            this.label6.Text = "连接";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(380, 247);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.ConfirmBtn);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.DelRule);
            this.Controls.Add(this.AddRule);
            this.Controls.Add(this.tableLayoutPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelfDefine2";
            this.Text = "自定义筛选方式";
            this.Load += new System.EventHandler(this.SelfDefine2_Load);
            this.Resize += new System.EventHandler(this.SelfDefine2_Resize);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
