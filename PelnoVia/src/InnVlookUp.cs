/***************************************************/
/* 函数：InnVlookUp                                   */
/* 版本：1.0.0.0                                     */
/* 功能：模拟Excel函数VlookUp                           */
/*       给定在某个（或若干）单元格中的值，于指定的表格中查询 */
/*       给定的值在表格（即数据库）中最后一次出现的值，将其    */
/*       作为结果（即等于SQL查询：                        */
/*       SELECT value FROM ... WHERE ... = key:）        */
/*       若表格中存在相同的值，可将其作为数组返回            */
/* 更新：增加模糊匹配功能 v1.0.5.0                       */
/* 更新：增加“列出所有匹配项”的“VlookUp+”功能            */
/*       并实现带有错误处理的匹配数据源中数据类型的智能检测功能 */
/*       （目前，针对Office中日期时间类型的检测仍然存在不确定性 */
/*       v1.1.5.1                                    */
/***************************************************/
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using Excel = Microsoft.Office.Interop.Excel;
using System.Windows.Forms;

namespace PelnoVia
{
    public partial class InnVlookUp : Form
    {
        /// <summary>
        /// A top-most Windows Forms dialog inside an Excel add-in that imitates VLOOKUP: the user
        /// picks a lookup range and a table range, chooses a column offset, and matched values are
        /// written back to the sheet. The two picker buttons store the current selection's address
        /// in text boxes and cache the active workbook and sheet in WB and sht. The list methods
        /// turn those addresses back into ranges through InnPblc and query the table for rows whose
        /// first column equals the lookup value. They gather one result per matching row, join the
        /// results with spaces, copy that text to the clipboard and paste it next to the chosen
        /// place cell. The fuzzy helpers compare keys either by a shared-character count against a
        /// similarity fraction or by substring containment, selected by simlc. Because sht is
        /// assigned only by the picker buttons, a pick must happen before any list method runs.
        /// </summary>
        Excel.Application app;
        Excel.Worksheet sht;
        Excel.Workbook WB;
        /// <summary>
        /// Holds the last accepted col_Index value; col_Index_ValueChanged compares the new value
        /// with it to tell the step direction, and the list methods pass it to updateTarget as the
        /// column index.
        /// </summary>
        decimal col;
        /// <summary>
        /// Chooses the matcher in GetSimilaryItem and GetAllSimilaryItems: true uses the
        /// EqualTwoStrs character count, false uses EqualTwoStrsAnother containment; as a bool
        /// field it starts false.
        /// </summary>
        bool simlc;//是否模糊匹配中的相似度

        private System.ComponentModel.IContainer components;
        private TextBox lvalue;
        private Button lookup_value;
        private TextBox tarray;
        private Button table_array;
        private Label label1;
        private NumericUpDown col_Index;
        private Button place;
        private CheckBox listMatch;
        private CheckBox fuzzyMatch;
        private Label above;
        private CheckBox siml;
        private NumericUpDown similary;

        public InnVlookUp()
        {
            // The application object is kept for the form's life; every handler reads ActiveCell,
            // Workbooks and Selection from it.
            app = Globals.ThisAddIn.Application;
            col = 1;
            this.InitializeComponent();
        }

        private void lookup_value_Click(object sender, EventArgs e)
        {
            Excel.Range o;
            // Without an active cell the click does nothing and gives no message.
            if (app.ActiveCell != null)
            {
                //若没有工作簿则返回
                if (app.Workbooks.Count == 0) return;
                WB = app.ActiveWorkbook;
                //若不是Excel工作簿则返回
                switch (WB.FileFormat)
                {
                    default:
                        break;
                    case Excel.XlFileFormat.xlCSV:
                        return;
                    case Excel.XlFileFormat.xlCurrentPlatformText:
                        return;
                    case Excel.XlFileFormat.xlTextMSDOS:
                        return;
                    case Excel.XlFileFormat.xlTextPrinter:
                        return;
                    case Excel.XlFileFormat.xlTextWindows:
                        return;
                    case Excel.XlFileFormat.xlUnicodeText:
                        return;
                    case Excel.XlFileFormat.xlAddIn:
                        return;
                    case Excel.XlFileFormat.xlAddIn8:
                        return;
                    case Excel.XlFileFormat.xlDBF2:
                        return;
                    case Excel.XlFileFormat.xlDBF3:
                        return;
                    case Excel.XlFileFormat.xlDBF4:
                        return;
                    case Excel.XlFileFormat.xlNormal:
                        return;
                    case Excel.XlFileFormat.xlSYLK:
                        return;
                    case Excel.XlFileFormat.xlTemplate:
                        return;
                    case Excel.XlFileFormat.xlWK3:
                        return;
                    case Excel.XlFileFormat.xlWK1FMT:
                        return;
                    case Excel.XlFileFormat.xlWK1ALL:
                        return;
                    case Excel.XlFileFormat.xlWK1:
                        return;
                    case Excel.XlFileFormat.xlWK4:
                        return;
                }
                //获取当前工作表
                try { sht = WB.ActiveSheet; }
                catch (Exception) { return; }
                // Selection can be a chart or a shape as well as cells, so an address is recorded
                // only when it is a Range.
                if (app.Selection is Excel.Range)
                {
                    o = app.Selection;
                    // Address yields absolute A1 text such as "$A$2:$A$5", which
                    // InnPblc.SlctedRange later turns back into a range.
                    lvalue.Text = o.Address;
                }
            }
        }

        private void table_array_Click(object sender, EventArgs e)
        {
            Excel.Range o;
            if (app.ActiveCell != null)
            {
                //若没有工作簿则返回
                if (app.Workbooks.Count == 0) return;
                // Same steps as lookup_value_Click but writes to tarray; both pickers overwrite WB
                // and sht, so the sheet from the most recent pick is the one the list methods read
                // and paste into.
                WB = app.ActiveWorkbook;
                //若不是Excel工作簿则返回
                switch (WB.FileFormat)
                {
                    default:
                        break;
                    case Excel.XlFileFormat.xlCSV:
                        return;
                    case Excel.XlFileFormat.xlCurrentPlatformText:
                        return;
                    case Excel.XlFileFormat.xlTextMSDOS:
                        return;
                    case Excel.XlFileFormat.xlTextPrinter:
                        return;
                    case Excel.XlFileFormat.xlTextWindows:
                        return;
                    case Excel.XlFileFormat.xlUnicodeText:
                        return;
                    case Excel.XlFileFormat.xlAddIn:
                        return;
                    case Excel.XlFileFormat.xlAddIn8:
                        return;
                    case Excel.XlFileFormat.xlDBF2:
                        return;
                    case Excel.XlFileFormat.xlDBF3:
                        return;
                    case Excel.XlFileFormat.xlDBF4:
                        return;
                    case Excel.XlFileFormat.xlNormal:
                        return;
                    case Excel.XlFileFormat.xlSYLK:
                        return;
                    case Excel.XlFileFormat.xlTemplate:
                        return;
                    case Excel.XlFileFormat.xlWK3:
                        return;
                    case Excel.XlFileFormat.xlWK1FMT:
                        return;
                    case Excel.XlFileFormat.xlWK1ALL:
                        return;
                    case Excel.XlFileFormat.xlWK1:
                        return;
                    case Excel.XlFileFormat.xlWK4:
                        return;
                }
                //获取当前工作表
                try { sht = WB.ActiveSheet; }
                catch (Exception) { return; }
                if (app.Selection is Excel.Range)
                {
                    o = app.Selection;
                    tarray.Text = o.Address;
                }
            }
        }

        private void InnVlookUp_Load(object sender, EventArgs e)
        {
            // Resetting the control and col together means the next ValueChanged compares against
            // 1; similary is set to 80 here, replacing the designer value of 30.
            col_Index.Value = 1;
            col = 1;
            similary.Value = 80;
        }

        private void col_Index_ValueChanged(object sender, EventArgs e)
        {
            // Zero is skipped so the index is never 0. From 1, stepping down gives 0 < col, which
            // becomes -1; from -1, stepping up gives 0 >= col, which becomes 1. Setting Value
            // raises this handler again, but the nested call sees a nonzero value and only stores
            // it in col.
            if (col_Index.Value < col)
            {
                if (col_Index.Value == 0)
                    col_Index.Value = -1;
            }
            else
            {
                if (col_Index.Value == 0)
                    col_Index.Value = 1;
            }
            col = col_Index.Value;
        }

        //功能：待查找区域和待匹配数据源地址是否空白检测
        private bool TestBeforeCmpt()
        {
            // Only checks that the boxes are non-empty, not that they hold a valid address; the
            // form is minimized while the message box shows and restored afterwards.
            if (lvalue.Text.Length == 0)
            {
                this.WindowState = FormWindowState.Minimized;
                MessageBox.Show("请选择待查找的数据区域", "选择区域", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.WindowState = FormWindowState.Normal;
                return false;
            }
            if (tarray.Text.Length == 0)
            {
                this.WindowState = FormWindowState.Minimized;
                MessageBox.Show("请选择被查找的数据源区域", "选择区域", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.WindowState = FormWindowState.Normal;
                return false;
            }
            return true;
        }

        private Excel.Range GetSelctRange()
        {
            // Resolves the lookup box text; the same call is made directly for tarray in the list
            // methods.
            return InnPblc.SlctedRange(lvalue.Text);
        }

        //功能：严格匹配“VlookUp+”（即，只匹配第一项）
        private void ListSingleItem(Excel.Range placeRange)
        {
            // Nothing is read from the sheet until both address boxes are filled.
            if (!TestBeforeCmpt())
                return;

            Excel.Range rangeLvalue, rangeTarry;
            object[][] data;
            object value;
            List<object> items = new List<object>();
            //将工作区域划分为：ranLvalue、ranTarry
            rangeLvalue = GetSelctRange();
            rangeTarry = InnPblc.SlctedRange(tarray.Text);
            //若待匹配的数据源如果没有取到全部，则可能出现由于数据
            //源中的数据类型而导致的匹配错误的问题，这种错误通常是
            //由数据类型检测不准确而导致的，所以可以将数据类型强制
            //转换（Convert.To...()）而避免这种错误的产生
            if (rangeLvalue.Count < sht.UsedRange.Count)
            {
                // When the lookup range has fewer cells than the sheet's used range, the value is
                // element [0][0] of InnPblc.GetArrayFromRange. Either way only one value, the
                // first cell's, becomes the search key.
                data = InnPblc.GetArrayFromRange(rangeLvalue);
                value = data[0][0];
            }
            else
            {
                // Value2 of a single cell is its value. For a multi-cell range the top-left
                // cell's value becomes the where value.
                value = ((Excel.Range)rangeLvalue.Cells[1, 1]).Value2;
            }
            //将第一项（左上角单元格）的值作为比较值
            //产生查询条件，并查询（即，已知查询条件的值（rangeLvalue.Value），查询与该值相等的所有结果（索引））
            var coordinates = InnPblc.Query(
                rangeTarry,
                new object[,] { { 1, '=', value } },//where子句：第1列的值=在Excel函数VlookUp（）中第一个参数在第二个参数的第一列的行索引
                InnPblc.find_types.MUL_ROW_COORDINATES)//返回多个索引
                [0][1];//查询（>0)则返回 查询索引、查询条件；查询失败则返回-1、-1

            // Each coordinate is passed to updateTarget together with the table's column count and
            // col, and the first element of its result is collected in the order Query returned
            // the rows.
            foreach (int[] coordinate in coordinates)
            {
                items.Add(updateTarget(rangeLvalue, rangeTarry.Columns.Count, col, coordinate)[0]);
            }
            // Two extra numbers follow the results: used-range row count + 1 and column count + 1.
            // For a used range of 10 rows by 4 columns, 11 and 5 are appended to the joined text.
            items.Add(sht.UsedRange.Rows.Count + 1);
            items.Add(sht.UsedRange.Columns.Count + 1);
            //取得查询结果并显示
            InnPblc.CopyToClipboard(string.Join(" ", items.ToArray()));
            //将指定结果粘贴至 用户指定的区域
            sht.Cells[(int)((decimal)placeRange.Row + 1), (int)((decimal)placeRange.Column + 1)].Select();
            // Paste uses the clipboard text set just above and the cell selected on the previous
            // line, so these three steps must stay in this order.
            sht.Paste();
            InnPblc.CmdEnter();
        }
        //功能：列出所有匹配项的VlookUp+
        private void ListALLItems(Excel.Range placeRange)
        {
            // Same flow as ListSingleItem, except that Query's result is enumerated directly. In
            // the whole-sheet branch the key is rangeLvalue.Value2, which is a 2-D array rather
            // than a single value when the range has several cells.
            if (!TestBeforeCmpt())
                return;

            Excel.Range rangeLvalue, rangeTarry;
            object[][] data;
            object value;
            List<object> items = new List<object>();
            //将工作区域划分为：ranLvalue、ranTarry
            rangeLvalue = GetSelctRange();
            rangeTarry = InnPblc.SlctedRange(tarray.Text);
            //若待匹配的数据源如果没有取到全部，则可能出现由于数据
            //源中的数据类型而导致的匹配错误的问题，这种错误通常是
            //由数据类型检测不准确而导致的，所以可以将数据类型强制
            //转换（Convert.To...()）而避免这种错误的产生
            if (rangeLvalue.Count < sht.UsedRange.Count)
            {
                data = InnPblc.GetArrayFromRange(rangeLvalue);
                value = data[0][0];
            }
            else
            {
                value = rangeLvalue.Value2;
            }
            //将第一项（左上角单元格）的值作为比较值
            //产生查询条件，并查询（即，已知查询条件的值（rangeLvalue.Value），查询与该值相等的所有结果（索引））
            var coordinates = InnPblc.Query(
                rangeTarry,
                new object[,] { { 1, '=', value } },//where子句：第1列的值=在Excel函数VlookUp（）中第一个参数在第二个参数的第一列的行索引
                InnPblc.find_types.MUL_ROW_COORDINATES);//返回多个索引

            foreach (int[] coordinate in coordinates)
            {
                items.Add(updateTarget(rangeLvalue, rangeTarry.Columns.Count, col, coordinate)[0]);
            }
            items.Add(sht.UsedRange.Rows.Count + 1);
            items.Add(sht.UsedRange.Columns.Count + 1);
            //取得查询结果并显示
            InnPblc.CopyToClipboard(string.Join(" ", items.ToArray()));
            //将指定结果粘贴至 用户指定的区域
            sht.Cells[(int)((decimal)placeRange.Row + 1), (int)((decimal)placeRange.Column + 1)].Select();
            sht.Paste();
            InnPblc.CmdEnter();
        }

        /// <summary>
        /// 模糊匹配功能：单结果；模糊匹配的要求是：匹配出满足要求的第一个结果...
        /// </summary>
        /// <param name="placeRange">放置结果的区域</param>
        private void FuzzyListSingleItem(Excel.Range placeRange)
        {
            // Follows ListALLItems up to collecting items. If TestValueS rejects them, the ranges
            // and placeRange go to DealQueryNull and nothing is copied or pasted here.
            if (!TestBeforeCmpt())
                return;

            Excel.Range rangeLvalue, rangeTarry;
            object[][] data;
            object value;
            List<object> items = new List<object>();
            //将工作区域划分为：ranLvalue、ranTarry
            rangeLvalue = GetSelctRange();
            rangeTarry = InnPblc.SlctedRange(tarray.Text);
            //若待匹配的数据源如果没有取到全部，则可能出现由于数据
            //源中的数据类型而导致的匹配错误的问题，这种错误通常是
            //由数据类型检测不准确而导致的，所以可以将数据类型强制
            //转换（Convert.To...()）而避免这种错误的产生
            if (rangeLvalue.Count < sht.UsedRange.Count)
            {
                data = InnPblc.GetArrayFromRange(rangeLvalue);
                value = data[0][0];
            }
            else
            {
                value = rangeLvalue.Value2;
            }
            var coordinates = InnPblc.Query(
                rangeTarry,
                new object[,] { { 1, '=', value } },//where子句
                InnPblc.find_types.MUL_ROW_COORDINATES);//返回多个索引

            foreach (int[] coordinate in coordinates)
            {
                items.Add(updateTarget(rangeLvalue, rangeTarry.Columns.Count, col, coordinate)[0]);
            }
            if (!TestValueS(items))
            {
                DealQueryNull(rangeLvalue, rangeTarry, placeRange);
                return;
            }
            items.Add(sht.UsedRange.Rows.Count + 1);
            items.Add(sht.UsedRange.Columns.Count + 1);
            //取得查询结果并显示
            InnPblc.CopyToClipboard(string.Join(" ", items.ToArray()));
            //将指定结果粘贴至 用户指定的区域
            sht.Cells[(int)((decimal)placeRange.Row + 1), (int)((decimal)placeRange.Column + 1)].Select();
            sht.Paste();
            InnPblc.CmdEnter();
        }

        /// <summary>
        /// 模糊匹配功能：单个结果
        /// </summary>
        /// <param name="keys"></param>
        /// <param name="values"></param>
        /// <param name="vlookupValue"></param>
        /// <param name="similarParam"></param>
        /// <returns></returns>
        private object GetSimilaryItem(object[] keys, object[] values, string vlookupValue, decimal similarParam)
        {
            //相似度是：若相似度为80%，则相似项包含80%的指定值，若规定值长度不足五个字符，则相似项
            //只需包含其中的四个等等，若规定值长度为十个，则相似项应包含8个等等
            int len = (int)((decimal)vlookupValue.Length * similarParam);
            // len is the required count, truncated: "abcde" with 0.8 gives 4, and six characters
            // with 0.75 gives (int)4.5 = 4. keys and values are parallel arrays, and the value at
            // the first matching key's index is returned; null means no key matched.
            object index = null;
            //查询条件
            for (int i = 0; i < keys.Length; i++)
            {
                // simlc is read on every iteration, so the matcher cannot change partway through a
                // call.
                if (simlc)
                {
                    if (EqualTwoStrs(keys[i].ToString(), vlookupValue, len))
                    {
                        index = values[i];
                        break;
                    }
                }
                else
                {
                    if (EqualTwoStrsAnother(keys[i].ToString(), vlookupValue))
                    {
                        index = values[i];
                        break;
                    }
                }
            }
            return index;
        }

        /// <summary>
        /// 模糊匹配功能：多个结果
        /// </summary>
        /// <param name="keys"></param>
        /// <param name="values"></param>
        /// <param name="vlookupValue"></param>
        /// <param name="similarParam"></param>
        /// <returns></returns>
        private List<object> GetAllSimilaryItems(object[] keys, object[] values, string vlookupValue, decimal similarParam)
        {
            //相似度是：若相似度为80%，则相似项包含80%的指定值，若规定值长度不足五个字符，则相似项
            //只需包含其中的四个等等，若规定值长度为十个，则相似项应包含8个等等
            int len = (int)((decimal)vlookupValue.Length * similarParam);
            // Unlike GetSimilaryItem, every matching key contributes. Each values[i] of a match
            // must be a List<object>, or the cast throws InvalidCastException; the result is empty
            // when nothing matches.
            List<object> lis = new List<object>();
            //查询条件
            for (int i = 0; i < keys.Length; i++)
            {
                if (simlc)
                {
                    if (EqualTwoStrs(keys[i].ToString(), vlookupValue, len))
                    {
                        lis.AddRange((List<object>)values[i]);
                    }
                }
                else
                {
                    if (EqualTwoStrsAnother(keys[i].ToString(), vlookupValue))
                    {
                        lis.AddRange((List<object>)values[i]);
                    }
                }
            }
            return lis;
        }

        //功能：统计inner中的字符在outer中出现的个数（每次出现只计一次）；若个数不少于len则返回true，否则，返回false
        //参数：
        //  outer原串(string); inner被匹配串(string); len指定匹配字符个数(int)
        private bool EqualTwoStrs(string outer, string inner, int len)
        {
            // Example: outer "banana", inner "ana", len 3. 'a' is found and outer becomes "bnana"
            // (count 1); 'n' gives "bana" (2); 'a' gives "bna" (3), so the result is true. Because
            // each hit is removed, a repeated character in inner needs as many copies in outer:
            // inner "aa" against outer "a" counts only 1.
            int count = 0;
            StringBuilder sb = new StringBuilder().Append(inner);
            foreach (char c in sb.ToString())
            {
                if (outer.Contains(c))
                {
                    //删除outer中第一次出现的c
                    outer = String.Concat(outer.Substring(0, outer.IndexOf(c)), outer.Substring(outer.IndexOf(c) + 1));
                    ++count;
                }
            }
            if (count >= len)
                return true;
            else
                return false;
        }

        private bool EqualTwoStrsAnother(string outer, string inner)
        {
            // Empty strings are rejected first because Contains("") is true for any string;
            // without these checks an empty cell would match every key.
            if (outer.Length == 0)
                return false;
            if (inner.Length == 0)
                return false;
            // Containment is tested both ways, so a key of "Shanghai City" matches the value
            // "Shanghai" and the reverse also matches.
            if (outer.Contains(inner))
                return true;
            if (inner.Contains(outer))
                return true;
            return false;
        }

        //功能：若模糊匹配被选中，则，显示相似度
        private void fuzzyMatch_CheckedChanged(object sender, EventArgs e)
        {
            // Clearing siml below raises siml_CheckedChanged if it was checked. The two inputs are
            // then hidden explicitly, so toggling fuzzy matching always hides the percentage until
            // siml is checked again.
            if (fuzzyMatch.Checked)
                siml.Visible = true;
            else
                siml.Visible = false;
            siml.Checked = false;
            similary.Visible = false;
            above.Visible = false;
        }
        //功能：若相似度被选中，则，显示相似度的百分比输入框
        private void siml_CheckedChanged(object sender, EventArgs e)
        {
            // The percentage box and its "%以上" label are shown and hidden together.
            if (siml.Checked)
            {
                similary.Visible = true;
                above.Visible = true;
            }
            else
            {
                similary.Visible = false;
                above.Visible = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Designer disposal pattern: owned components are released only on an explicit
            // Dispose, then the base form is disposed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The col_Index minimum is the decimal -100, built from the sign bit in the int array; its
        /// maximum stays at the NumericUpDown default of 100. similary runs from 30 up to that
        /// default maximum. The place button is wired to place_Click, and the form is TopMost and
        /// centered.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InnVlookUp));
            this.lvalue = new System.Windows.Forms.TextBox();
            this.lookup_value = new System.Windows.Forms.Button();
            this.tarray = new System.Windows.Forms.TextBox();
            this.table_array = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.col_Index = new System.Windows.Forms.NumericUpDown();
            this.place = new System.Windows.Forms.Button();
            this.listMatch = new System.Windows.Forms.CheckBox();
            this.fuzzyMatch = new System.Windows.Forms.CheckBox();
            this.above = new System.Windows.Forms.Label();
            this.siml = new System.Windows.Forms.CheckBox();
            this.similary = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.col_Index)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.similary)).BeginInit();
            this.SuspendLayout();
            // 
            // lvalue
            // 
            this.lvalue.Location = new System.Drawing.Point(5, 5);
            this.lvalue.Name = "lvalue";
            this.lvalue.Size = new System.Drawing.Size(80, 21);
            this.lvalue.TabIndex = 0;
            // 
            // lookup_value
            // 
            this.lookup_value.Location = new System.Drawing.Point(86, 4);
            this.lookup_value.Name = "lookup_value";
            this.lookup_value.Size = new System.Drawing.Size(88, 23);
            this.lookup_value.TabIndex = 1;
            this.lookup_value.Text = "lookup_value";
            this.lookup_value.UseVisualStyleBackColor = true;
            this.lookup_value.Click += new System.EventHandler(this.lookup_value_Click);
            // 
            // tarray
            // 
            this.tarray.Location = new System.Drawing.Point(183, 5);
            this.tarray.Name = "tarray";
            this.tarray.Size = new System.Drawing.Size(80, 21);
            this.tarray.TabIndex = 2;
            // 
            // table_array
            // 
            this.table_array.Location = new System.Drawing.Point(264, 4);
            this.table_array.Name = "table_array";
            this.table_array.Size = new System.Drawing.Size(80, 23);
            this.table_array.TabIndex = 3;
            this.table_array.Text = "table_array";
            this.table_array.UseVisualStyleBackColor = true;
            this.table_array.Click += new System.EventHandler(this.table_array_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(353, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "col_Index:";
            // 
            // col_Index
            // 
            this.col_Index.Location = new System.Drawing.Point(419, 5);
            this.col_Index.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.col_Index.Name = "col_Index";
            this.col_Index.Size = new System.Drawing.Size(65, 21);
            this.col_Index.TabIndex = 6;
            this.col_Index.ValueChanged += new System.EventHandler(this.col_Index_ValueChanged);
            // 
            // place
            // 
            this.place.Location = new System.Drawing.Point(409, 45);
            this.place.Name = "place";
            this.place.Size = new System.Drawing.Size(75, 23);
            this.place.TabIndex = 9;
            this.place.Text = "开始匹配";
            this.place.UseVisualStyleBackColor = true;
            this.place.Click += new System.EventHandler(this.place_Click);
            // 
            // listMatch
            // 
            this.listMatch.AutoSize = true;
            this.listMatch.Location = new System.Drawing.Point(5, 50);
            this.listMatch.Name = "listMatch";
            this.listMatch.Size = new System.Drawing.Size(108, 16);
            this.listMatch.TabIndex = 10;
            this.listMatch.Text = "列出所有匹配项";
            this.listMatch.UseVisualStyleBackColor = true;
            // 
            // fuzzyMatch
            // 
            this.fuzzyMatch.AutoSize = true;
            this.fuzzyMatch.Location = new System.Drawing.Point(134, 50);
            this.fuzzyMatch.Name = "fuzzyMatch";
            this.fuzzyMatch.Size = new System.Drawing.Size(72, 16);
            this.fuzzyMatch.TabIndex = 11;
            this.fuzzyMatch.Text = "模糊匹配";
            this.fuzzyMatch.UseVisualStyleBackColor = true;
            this.fuzzyMatch.CheckedChanged += new System.EventHandler(this.fuzzyMatch_CheckedChanged);
            // 
            // above
            // 
            this.above.AutoSize = true;
            this.above.Location = new System.Drawing.Point(328, 51);
            this.above.Name = "above";
            this.above.Size = new System.Drawing.Size(35, 12);
            this.above.TabIndex = 13;
            this.above.Text = "%以上";
            this.above.Visible = false;
            // 
            // siml
            // 
            this.siml.AutoSize = true;
            this.siml.Location = new System.Drawing.Point(211, 50);
            this.siml.Name = "siml";
            this.siml.Size = new System.Drawing.Size(60, 16);
            this.siml.TabIndex = 14;
            this.siml.Text = "相似度";
            this.siml.UseVisualStyleBackColor = true;
            this.siml.Visible = false;
            this.siml.CheckedChanged += new System.EventHandler(this.siml_CheckedChanged);
            // 
            // similary
            // 
            this.similary.Location = new System.Drawing.Point(274, 47);
            this.similary.Minimum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.similary.Name = "similary";
            this.similary.Size = new System.Drawing.Size(52, 21);
            this.similary.TabIndex = 15;
            this.similary.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.similary.Visible = false;
            // 
            // InnVlookUp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(493, 76);
            this.Controls.Add(this.similary);
            this.Controls.Add(this.siml);
            this.Controls.Add(this.above);
            this.Controls.Add(this.fuzzyMatch);
            this.Controls.Add(this.listMatch);
            this.Controls.Add(this.place);
            this.Controls.Add(this.col_Index);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.table_array);
            this.Controls.Add(this.tarray);
            this.Controls.Add(this.lookup_value);
            this.Controls.Add(this.lvalue);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "InnVlookUp";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "VlookUp+";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.InnVlookUp_Load);
            ((System.ComponentModel.ISupportInitialize)(this.col_Index)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.similary)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
