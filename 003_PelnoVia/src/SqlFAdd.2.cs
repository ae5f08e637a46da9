using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Scripting.Hosting;
using Microsoft.Vbe.Interop;
using Excel = Microsoft.Office.Interop.Excel;
using MessageBox = System.Windows.Forms.MessageBox;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;

namespace PelnoVia
{
    /// <summary>
    /// The members that other programs reach through the Bridge (Bridge.AddInFuncs): the add-in
    /// hands this object out from ThisAddIn.RequestComAddInAutomationService, and the Bridge calls
    /// it late-bound. It is public because a late-bound caller, COM's IDispatch as well as the C#
    /// runtime binder, sees only public members of a public class.
    /// Range addresses are strings in the add-in's own form "[Sheet]A1:C3", or Excel's
    /// "Sheet!A1:C3" / "'My sheet'!$A$1:$C$3", or a plain "A1:C3" on the active sheet.
    /// </summary>
    public partial class SqlFAdd
    {
        private Excel.Application App
        {
            get { return Globals.ThisAddIn.Application; }
        }

        private readonly RunPython python = new RunPython();

        #region 区域与数值

        /// <summary>
        /// 接收用户的输入区域：shows Excel's range picker (InputBox of type 8) and returns the
        /// picked address as "[Sheet]A1:C3", or null when the user cancels. The default shown is
        /// defaultstr, or else the current selection. With slct the picked range is selected
        /// afterwards.
        /// </summary>
        public string GetCmptRange(string prmt, string tlt, object defaultstr = null, bool slct = true)
        {
            Excel.Range picked = PickRange(prmt, tlt, defaultstr ?? SelectionAddress());
            if (picked == null) return null;
            if (slct)
            {
                ((Excel._Worksheet)picked.Worksheet).Activate();
                picked.Select();
            }
            return "[" + picked.Worksheet.Name + "]" + picked.Address[0, 0];
        }

        /// <summary>
        /// 打开一个地址菜单并返回一个地址的Range: the same picker, defaulting to defaultStr or the
        /// active cell; null when cancelled.
        /// </summary>
        public Excel.Range GetPlaceRange(object defaultStr = null)
        {
            object def = defaultStr;
            if (def == null && App.ActiveCell != null)
                def = "[" + App.ActiveCell.Worksheet.Name + "]" + App.ActiveCell.Address[0, 0];
            return PickRange("请选择输出位置", "选择位置", def);
        }

        /// <summary>
        /// 将区域转变为浮点数组: the numbers of the range, row by row; text that reads as a number
        /// counts, every other cell (text, empty, logical, date) is left out. A range without
        /// numbers gives an empty array.
        /// </summary>
        public double[] GetDoubleRng(string slctRngStr)
        {
            return CellValues(ResolveRange(slctRngStr))
                .Select(ToNumber).Where(d => d.HasValue).Select(d => d.Value).ToArray();
        }

        /// <summary>
        /// 获取区域内数字（将非数字置为null）: one entry per cell, row by row: the number, or null.
        /// </summary>
        public object[] GetDoubleRng_Na(string slctRngStr)
        {
            return CellValues(ResolveRange(slctRngStr))
                .Select(v => { double? d = ToNumber(v); return d.HasValue ? (object)d.Value : null; }).ToArray();
        }

        /// <summary>
        /// 将区域由对应的值转变为按数组顺序返回: the cell values row by row, empty cells as null.
        /// </summary>
        public object[] getObjectRng_Na(string slctRngStr)
        {
            return CellValues(ResolveRange(slctRngStr)).ToArray();
        }

        /// <summary>
        /// 判断字符串是否为数字类型: the add-in's own test (Pblc.IsStrNum).
        /// </summary>
        public bool IsStrNum(string str)
        {
            return pb.IsStrNum(str);
        }

        /// <summary>
        /// 将区域转变为DataTable: the range at the address, through RngToQAX (row 1 as column names
        /// when FirstRowIsField; dataType names a System type per column, e.g. "Double").
        /// </summary>
        public DataTable RngToDt(string range, bool FirstRowIsField = false, object dataType = null)
        {
            return (DataTable)RngToQAX(ResolveRange(range), FirstRowIsField, dataType);
        }

        #endregion

        #region 工作簿与输出

        /// <summary>
        /// 激活当前WorkBook: activates the active workbook (the first open one if none is active,
        /// a new one if none is open), so that later calls have a workbook to work on.
        /// </summary>
        public void ActivateWB()
        {
            Excel.Workbook wb = App.ActiveWorkbook;
            if (wb == null)
                wb = App.Workbooks.Count > 0 ? App.Workbooks[1] : App.Workbooks.Add();
            ((dynamic)wb).Activate();
        }

        /// <summary>获取当前活动工作簿</summary>
        public Excel.Workbook ActiveWB()
        {
            return App.ActiveWorkbook;
        }

        /// <summary>
        /// 新建工作表，指定工作表名: adds the sheet after the last one of WB and activates it; a
        /// sheet of that name that already exists is activated instead.
        /// </summary>
        public void AddSheet(Excel.Workbook WB, string shtName)
        {
            Excel.Worksheet sheet = FindSheet(WB, shtName);
            if (sheet == null)
            {
                sheet = (Excel.Worksheet)WB.Worksheets.Add(After: WB.Worksheets[WB.Worksheets.Count]);
                sheet.Name = shtName;
            }
            ((Excel._Worksheet)sheet).Activate();
        }

        /// <summary>
        /// 输出区域直接指定Range对象: writes the list down from the top-left cell of rn, one entry
        /// per row. An entry that is an array or list fills the cells of its row; a text entry is
        /// split at dlmt ("a:1" gives a | 1, parts that read as numbers are written as numbers).
        /// </summary>
        public void ListToExcel(object[] list, Excel.Range rn, string dlmt = ":")
        {
            if (list == null || list.Length == 0 || rn == null) return;
            object[,] grid = ToGrid(list, dlmt);
            Excel.Range start = (Excel.Range)rn.Cells[1, 1];
            ArrayToExcel(grid, start, false);
        }

        /// <summary>将对象数组复制到区域: ListToExcel at the active cell.</summary>
        public void arrToRange(object[] list, string dlmt)
        {
            ListToExcel(list, App.ActiveCell, dlmt);
        }

        /// <summary>输出数值: the numbers down from the active cell.</summary>
        public void NumToExcel(double[] list)
        {
            if (list == null) return;
            ListToExcel(list.Cast<object>().ToArray(), App.ActiveCell, null);
        }

        /// <summary>
        /// 指定结果表工作表: writes a result into the first empty column of sht: the name rsltName in
        /// row 1 when headLine, then the list one entry per row (an array entry fills its row).
        /// </summary>
        public void ListRsltToExcel(object[] list, Excel.Worksheet sht, string rsltName, bool headLine = true)
        {
            if (sht == null) return;
            int col = NextEmptyColumn(sht);
            var rows = new List<object>();
            if (headLine) rows.Add(rsltName);
            if (list != null) rows.AddRange(list);
            if (rows.Count == 0) return;
            ArrayToExcel(ToGrid(rows.ToArray(), null), (Excel.Range)sht.Cells[1, col], false);
        }

        /// <summary>
        /// 输出图片: puts the picture file on sht at its first empty column, named picName; an older
        /// picture of that name is replaced.
        /// </summary>
        public void PicToExcel(string picPath, Excel.Worksheet sht, string picName)
        {
            if (!File.Exists(picPath)) throw new FileNotFoundException("图片文件不存在", picPath);
            dynamic shapes = ((dynamic)sht).Shapes;
            foreach (dynamic old in shapes)
            {
                if (old.Name == picName) { old.Delete(); break; }
            }
            dynamic at = sht.Cells[1, NextEmptyColumn(sht)];
            // msoFalse (0) = not linked, msoTrue (-1) = saved with the workbook; -1 sizes keep the
            // picture's own size.
            dynamic pic = shapes.AddPicture(Path.GetFullPath(picPath), 0, -1, at.Left, at.Top, -1, -1);
            pic.Name = picName;
        }

        /// <summary>
        /// 消息框: a message box. button names the buttons ("OK", "OKCancel", "YesNo",
        /// "YesNoCancel", "RetryCancel", "AbortRetryIgnore"), ico the icon ("Information",
        /// "Warning", "Error", "Question", ...). Returns the button pressed, e.g. "OK" or "Yes".
        /// </summary>
        public string Msg(string prmt, string title, string button = null, string ico = null)
        {
            MessageBoxButtons buttons;
            if (!Enum.TryParse(button ?? "OK", true, out buttons)) buttons = MessageBoxButtons.OK;
            MessageBoxIcon icon;
            if (!Enum.TryParse(ico ?? "None", true, out icon)) icon = MessageBoxIcon.None;
            return MessageBox.Show(prmt, title, buttons, icon).ToString();
        }

        #endregion

        #region 非参数检验

        /// <summary>
        /// 两独立样本威尔科克逊检验 (rank-sum / Mann–Whitney U): the numbers of the two ranges are
        /// ranked together (ties get their average rank). Rows (统计量, 值, 说明): N1, N2, R1, R2,
        /// MeanRank1, MeanRank2, U1, U2, U, W, Z, P, P_Corrected and, without ties and with
        /// N1+N2 ≤ 50, P_Exact. Z and P use the normal approximation with the tie correction,
        /// P_Corrected adds the 0.5 continuity correction; every P is two-sided.
        /// </summary>
        public DataTable WilcoxonRank(string slctRngStr1, string slctRngStr2)
        {
            double[] x = GetDoubleRng(slctRngStr1);
            double[] y = GetDoubleRng(slctRngStr2);
            if (x.Length == 0) throw new ArgumentException("样本1（" + slctRngStr1 + "）中没有数值");
            if (y.Length == 0) throw new ArgumentException("样本2（" + slctRngStr2 + "）中没有数值");

            int n1 = x.Length, n2 = y.Length, n = n1 + n2;
            double tieSum;
            double[] ranks = AverageRanks(x.Concat(y).ToArray(), out tieSum);
            double r1 = ranks.Take(n1).Sum();
            double r2 = n * (n + 1) / 2.0 - r1;
            double u1 = r1 - n1 * (n1 + 1) / 2.0;
            double u2 = (double)n1 * n2 - u1;
            double mu = n1 * n2 / 2.0;
            double variance = n1 * n2 / 12.0 * ((n + 1) - tieSum / ((double)n * (n - 1)));
            if (variance <= 0) throw new ArgumentException("两个样本的数值全部相同，无法检验");
            double sigma = Math.Sqrt(variance);
            double z = (u1 - mu) / sigma;
            double zc = Math.Max(0, Math.Abs(u1 - mu) - 0.5) / sigma;

            var dt = new DataTable("WilcoxonRank");
            dt.Columns.Add("统计量", typeof(string));
            dt.Columns.Add("值", typeof(double));
            dt.Columns.Add("说明", typeof(string));
            dt.Rows.Add("N1", n1, "样本1个数");
            dt.Rows.Add("N2", n2, "样本2个数");
            dt.Rows.Add("R1", r1, "样本1秩和");
            dt.Rows.Add("R2", r2, "样本2秩和");
            dt.Rows.Add("MeanRank1", r1 / n1, "样本1平均秩");
            dt.Rows.Add("MeanRank2", r2 / n2, "样本2平均秩");
            dt.Rows.Add("U1", u1, "样本1的U = R1 - N1(N1+1)/2");
            dt.Rows.Add("U2", u2, "样本2的U = N1·N2 - U1");
            dt.Rows.Add("U", Math.Min(u1, u2), "Mann-Whitney U");
            dt.Rows.Add("W", r1, "Wilcoxon W（样本1秩和）");
            dt.Rows.Add("Z", z, "正态近似（含结校正）");
            dt.Rows.Add("P", Erfc(Math.Abs(z) / Math.Sqrt(2)), "双侧P值（正态近似）");
            dt.Rows.Add("P_Corrected", Erfc(zc / Math.Sqrt(2)), "双侧P值（连续性校正）");
            if (tieSum == 0 && n <= 50)
                dt.Rows.Add("P_Exact", ExactRankSumP(n1, n2, Math.Min(u1, u2)), "双侧精确P值");
            return dt;
        }

        /// <summary>Ranks from 1, ties averaged; tieSum = Σ(t³ − t) over the tie groups.</summary>
        private static double[] AverageRanks(double[] values, out double tieSum)
        {
            int[] order = Enumerable.Range(0, values.Length).OrderBy(i => values[i]).ToArray();
            var ranks = new double[values.Length];
            tieSum = 0;
            for (int i = 0; i < order.Length;)
            {
                int j = i;
                while (j + 1 < order.Length && values[order[j + 1]] == values[order[i]]) j++;
                double rank = (i + 1 + j + 1) / 2.0;
                for (int k = i; k <= j; k++) ranks[order[k]] = rank;
                double t = j - i + 1;
                tieSum += t * t * t - t;
                i = j + 1;
            }
            return ranks;
        }

        /// <summary>
        /// Two-sided exact p of U for samples without ties: 2·P(U ≤ u), from the counts of the
        /// arrangements of n1 and n2 ranks (count(i,j,u) = count(i−1,j,u−j) + count(i,j−1,u)).
        /// </summary>
        private static double ExactRankSumP(int n1, int n2, double u)
        {
            int max = n1 * n2;
            // prev[j] holds the counts for i−1, cur[j] for i, each indexed by U.
            var prev = new double[n2 + 1][];
            for (int j = 0; j <= n2; j++) { prev[j] = new double[max + 1]; prev[j][0] = 1; }
            for (int i = 1; i <= n1; i++)
            {
                var cur = new double[n2 + 1][];
                cur[0] = new double[max + 1];
                cur[0][0] = 1;
                for (int j = 1; j <= n2; j++)
                {
                    cur[j] = new double[max + 1];
                    for (int k = 0; k <= i * j; k++)
                        cur[j][k] = (k >= j ? prev[j][k - j] : 0) + cur[j - 1][k];
                }
                prev = cur;
            }
            double[] counts = prev[n2];
            double total = counts.Sum();
            double below = 0;
            for (int k = 0; k <= Math.Floor(u); k++) below += counts[k];
            return Math.Min(1.0, 2 * below / total);
        }

        /// <summary>Complementary error function (Numerical Recipes' erfcc, relative error &lt; 1.2e-7).</summary>
        private static double Erfc(double x)
        {
            double z = Math.Abs(x);
            double t = 1.0 / (1.0 + 0.5 * z);
            double ans = t * Math.Exp(-z * z - 1.26551223 + t * (1.00002368 + t * (0.37409196 + t * (0.09678418 +
                t * (-0.18628806 + t * (0.27886807 + t * (-1.13520398 + t * (1.48851587 +
                t * (-0.82215223 + t * 0.17087277)))))))));
            return x >= 0 ? ans : 2.0 - ans;
        }

        #endregion

        #region 代码模块（工作簿的VBProject）

        /// <summary>
        /// 检验工作簿中是否有指定的函数: true when a code module of the workbook (the active one when
        /// WorkbookName is null) defines procName, as a Python "def procName(" or a VBA
        /// "Sub/Function procName".
        /// </summary>
        public bool IsProcIn(string procName, string WorkbookName = null)
        {
            return FindProcModule(Book(WorkbookName), procName) != null;
        }

        /// <summary>
        /// 添加代码: appends codeStr at the end of the module (created as a standard module when
        /// missing).
        /// </summary>
        public void AppendCode(string codeStr, string WorkbookName = null, string MoudleName = "pyfuncs")
        {
            Excel.Workbook wb = Book(WorkbookName);
            dynamic component = FindComponent(wb, MoudleName) ?? AddComponent(wb, MoudleName, "Std");
            dynamic module = component.CodeModule;
            string old = ModuleText(module);
            string code = (codeStr ?? "").Replace("\r\n", "\n").TrimEnd('\n');
            // AddFromString puts text ahead of the first procedure, so the module is rewritten
            // whole to keep the new code last.
            if (old.Length > 0)
            {
                module.DeleteLines(1, (int)module.CountOfLines);
                code = old.Replace("\r\n", "\n").TrimEnd('\n') + "\n" + code;
            }
            module.AddFromString(code);
        }

        /// <summary>添加代码文件: AppendCode with the text of the file (encoding utf8, gbk or unicode).</summary>
        public void AppendFile(string filePath, string WorkbookName = null, string MoudleName = "pyfuncs", string encode = "utf8")
        {
            AppendCode(File.ReadAllText(filePath, RunPython.GetEncoding(encode)), WorkbookName, MoudleName);
        }

        /// <summary>清空模块代码: deletes every line of the module; a missing module is left alone.</summary>
        public void ClearMoudle(string WorkbookName = null, string MoudleName = "pyfuncs")
        {
            dynamic component = FindComponent(Book(WorkbookName), MoudleName);
            if (component == null) return;
            dynamic module = component.CodeModule;
            int count = module.CountOfLines;
            if (count > 0) module.DeleteLines(1, count);
        }

        /// <summary>删除模块: removes the module from the workbook's project, if it is there.</summary>
        public void DeleteMoudle(string WorkbookName = null, string MoudleName = "pyfuncs")
        {
            Excel.Workbook wb = Book(WorkbookName);
            dynamic component = FindComponent(wb, MoudleName);
            if (component != null) ((dynamic)wb).VBProject.VBComponents.Remove(component);
        }

        /// <summary>
        /// 新建模块: adds a module of the type "Std", "Class", "MSForm", "ActiveXDesigner" or
        /// "Document"; a module of that name that exists already is kept.
        /// </summary>
        public void AddMoudle(string MoudleName = "pyfuncs", string type = "Std", string WorkbookName = null)
        {
            Excel.Workbook wb = Book(WorkbookName);
            if (FindComponent(wb, MoudleName) == null) AddComponent(wb, MoudleName, type);
        }

        #endregion

        #region Python

        /// <summary>
        /// 调用Python函数: runs the code module of the active workbook that defines ProcName
        /// (see IsProcIn) and calls the function with the arguments given; the Bridge always
        /// sends 30 slots, so trailing nulls are dropped. A Python list or tuple comes back as
        /// object[].
        /// </summary>
        public object Run(string ProcName, object obj1 = null, object obj2 = null, object obj3 = null, object obj4 = null, object obj5 = null, object obj6 = null, object obj7 = null, object obj8 = null, object obj9 = null, object obj10 = null, object obj11 = null, object obj12 = null, object obj13 = null, object obj14 = null, object obj15 = null, object obj16 = null, object obj17 = null, object obj18 = null, object obj19 = null, object obj20 = null, object obj21 = null, object obj22 = null, object obj23 = null, object obj24 = null, object obj25 = null, object obj26 = null, object obj27 = null, object obj28 = null, object obj29 = null, object obj30 = null)
        {
            var args = new List<object> { obj1, obj2, obj3, obj4, obj5, obj6, obj7, obj8, obj9, obj10, obj11, obj12, obj13, obj14, obj15, obj16, obj17, obj18, obj19, obj20, obj21, obj22, obj23, obj24, obj25, obj26, obj27, obj28, obj29, obj30 };
            while (args.Count > 0 && args[args.Count - 1] == null) args.RemoveAt(args.Count - 1);

            dynamic component = FindProcModule(App.ActiveWorkbook, ProcName);
            if (component == null) throw new MissingMemberException("工作簿的代码模块中没有函数 " + ProcName);
            var scope = (ScriptScope)Compile(ModuleText(component.CodeModule));
            object function = scope.GetVariable(ProcName);
            object result = scope.Engine.Operations.Invoke(function, args.ToArray());
            if (result is IList list && !(result is Array))
                return list.Cast<object>().ToArray();
            return result;
        }

        /// <summary>编译并执行Python代码，返回其作用域（ScriptScope）.</summary>
        public object Compile(string pyCode)
        {
            return python.Compile(pyCode);
        }

        /// <summary>从文件中编译并执行Python脚本，返回其作用域（ScriptScope）.</summary>
        public object CompileFile(string filePath, string encode = "utf8")
        {
            return python.CompileFile(filePath, encode);
        }

        /// <summary>以命令行方式运行Python脚本，返回脚本的输出.</summary>
        public string RunFile(string filePath, object parameters = null)
        {
            return python.RunFile(filePath, parameters, true, true);
        }

        #endregion

        #region 内部辅助

        /// <summary>The range an address string names (see the class summary).</summary>
        private Excel.Range ResolveRange(string address)
        {
            if (string.IsNullOrWhiteSpace(address)) throw new ArgumentException("区域地址为空");
            string text = address.Trim();
            Excel.Workbook wb = App.ActiveWorkbook;
            string sheetName = null, cells = text;
            Match m;
            if ((m = Regex.Match(text, @"^\[(?<book>[^\]]+)\](?<sheet>.+)!(?<cells>[^!]+)$")).Success)
            {
                wb = App.Workbooks[m.Groups["book"].Value];
                sheetName = m.Groups["sheet"].Value;
                cells = m.Groups["cells"].Value;
            }
            else if ((m = Regex.Match(text, @"^\[(?<sheet>[^\]]+)\](?<cells>[^!]+)$")).Success
                  || (m = Regex.Match(text, @"^(?<sheet>.+)!(?<cells>[^!]+)$")).Success)
            {
                sheetName = m.Groups["sheet"].Value;
                cells = m.Groups["cells"].Value;
            }
            Excel.Worksheet sheet;
            if (sheetName == null) sheet = (Excel.Worksheet)App.ActiveSheet;
            else
            {
                if (sheetName.Length > 1 && sheetName.StartsWith("'") && sheetName.EndsWith("'"))
                    sheetName = sheetName.Substring(1, sheetName.Length - 2).Replace("''", "'");
                sheet = FindSheet(wb, sheetName);
                if (sheet == null) throw new ArgumentException("找不到工作表 " + sheetName + "（" + address + "）");
            }
            return sheet.Range[cells.Replace("$", "")];
        }

        /// <summary>The values of the range row by row (a single cell gives one value).</summary>
        private static IEnumerable<object> CellValues(Excel.Range rng)
        {
            object value = rng.Value;
            if (value is Array arr && arr.Rank == 2)
            {
                for (int r = arr.GetLowerBound(0); r <= arr.GetUpperBound(0); r++)
                    for (int c = arr.GetLowerBound(1); c <= arr.GetUpperBound(1); c++)
                        yield return arr.GetValue(r, c);
            }
            else yield return value;
        }

        /// <summary>A cell value as a number: numbers, and text that reads as one; else null.</summary>
        private static double? ToNumber(object v)
        {
            switch (v)
            {
                case null: return null;
                case bool _: return null;
                case DateTime _: return null;
                case string s:
                    double d;
                    if (double.TryParse(s.Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out d)
                        || double.TryParse(s.Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out d))
                        return d;
                    return null;
                case IConvertible c when v is double || v is float || v is decimal || v is int || v is long
                                         || v is short || v is byte || v is uint || v is ulong || v is ushort || v is sbyte:
                    return c.ToDouble(CultureInfo.InvariantCulture);
                default: return null;
            }
        }

        /// <summary>One row per entry: arrays and lists spread over their row, text split at dlmt.</summary>
        private static object[,] ToGrid(object[] list, string dlmt)
        {
            var rows = new List<object[]>();
            foreach (object item in list)
            {
                if (item is string s)
                {
                    if (!string.IsNullOrEmpty(dlmt) && s.Contains(dlmt))
                        rows.Add(s.Split(new[] { dlmt }, StringSplitOptions.None).Select(p => (object)(ToNumber(p) ?? (object)p)).ToArray());
                    else rows.Add(new object[] { s });
                }
                else if (item is IEnumerable seq)
                    rows.Add(seq.Cast<object>().ToArray());
                else rows.Add(new[] { item });
            }
            int width = Math.Max(1, rows.Max(r => r.Length));
            var grid = new object[rows.Count, width];
            for (int r = 0; r < rows.Count; r++)
                for (int c = 0; c < rows[r].Length; c++)
                    grid[r, c] = rows[r][c];
            return grid;
        }

        /// <summary>The first column right of the used range (column 1 on an empty sheet).</summary>
        private static int NextEmptyColumn(Excel.Worksheet sht)
        {
            Excel.Range used = sht.UsedRange;
            if (used.Count == 1 && used.Value == null) return used.Column;
            return used.Column + used.Columns.Count;
        }

        private static Excel.Worksheet FindSheet(Excel.Workbook wb, string name)
        {
            foreach (object o in wb.Worksheets)
            {
                var sheet = o as Excel.Worksheet;
                if (sheet != null && string.Equals(sheet.Name, name, StringComparison.OrdinalIgnoreCase)) return sheet;
            }
            return null;
        }

        private string SelectionAddress()
        {
            dynamic selection = App.Selection;
            if (selection == null) return null;
            try { return "[" + selection.Worksheet.Name + "]" + selection.Address[0, 0]; }
            catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException) { return null; }
        }

        /// <summary>Excel's range picker (InputBox type 8); null when cancelled.</summary>
        private Excel.Range PickRange(string prompt, string title, object def)
        {
            string shown = def as string;
            // The picker takes Excel's own form: "[Sheet]A1" becomes "'Sheet'!A1".
            if (shown != null)
            {
                Match m = Regex.Match(shown, @"^\[(?<sheet>[^\]]+)\](?<cells>[^!]+)$");
                if (m.Success) def = "'" + m.Groups["sheet"].Value.Replace("'", "''") + "'!" + m.Groups["cells"].Value;
            }
            object picked = App.InputBox(prompt, title, def, Type: 8);
            return picked as Excel.Range;
        }

        private Excel.Workbook Book(string WorkbookName)
        {
            Excel.Workbook wb = string.IsNullOrEmpty(WorkbookName) ? App.ActiveWorkbook : App.Workbooks[WorkbookName];
            if (wb == null) throw new InvalidOperationException("没有打开的工作簿");
            return wb;
        }

        private static dynamic FindComponent(Excel.Workbook wb, string name)
        {
            dynamic components = ((dynamic)wb).VBProject.VBComponents;
            foreach (dynamic component in components)
            {
                if (string.Equals((string)component.Name, name, StringComparison.OrdinalIgnoreCase)) return component;
            }
            return null;
        }

        private static dynamic AddComponent(Excel.Workbook wb, string name, string type)
        {
            vbext_ComponentType kind;
            switch ((type ?? "Std").ToLower())
            {
                case "std": case "module": kind = vbext_ComponentType.vbext_ct_StdModule; break;
                case "class": kind = vbext_ComponentType.vbext_ct_ClassModule; break;
                case "msform": case "form": kind = vbext_ComponentType.vbext_ct_MSForm; break;
                case "activexdesigner": case "designer": kind = vbext_ComponentType.vbext_ct_ActiveXDesigner; break;
                case "document": kind = vbext_ComponentType.vbext_ct_Document; break;
                default: throw new ArgumentException("未知的模块类型 " + type + "（Std、Class、MSForm、ActiveXDesigner、Document）");
            }
            object components = ((dynamic)wb).VBProject.VBComponents;
            dynamic component = ((dynamic)components).Add((dynamic)ComponentTypeFor(components, kind));
            component.Name = name;
            return component;
        }

        /// <summary>
        /// The type argument in the form VBComponents.Add takes: Excel's COM object takes the VBE
        /// enum, which this project declares itself (Microsoft/Vbe/Interop); a managed collection may
        /// declare its own enum or take the number.
        /// </summary>
        private static object ComponentTypeFor(object components, vbext_ComponentType kind)
        {
            var add = components.GetType().GetMethods()
                .FirstOrDefault(m => m.Name == "Add" && m.GetParameters().Length >= 1);
            Type wanted = add == null ? null : add.GetParameters()[0].ParameterType;
            if (wanted == null || wanted == typeof(vbext_ComponentType) || wanted == typeof(object)) return kind;
            if (wanted.IsEnum) return Enum.ToObject(wanted, (int)kind);
            return Convert.ChangeType((int)kind, wanted, CultureInfo.InvariantCulture);
        }

        /// <summary>The whole text of a code module ("" when empty).</summary>
        private static string ModuleText(dynamic module)
        {
            int count = module.CountOfLines;
            if (count == 0) return "";
            // Lines is an indexed property: Excel's object answers Lines[1, n] late-bound; a managed
            // module may offer it as get_Lines(1, n) or, as the project's own _CodeModule
            // declaration does, as an indexer named Lines.
            try { return (string)module.Lines[1, count]; }
            catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException) { }
            try { return (string)module.get_Lines(1, count); }
            catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException) { }
            return (string)module[1, count];
        }

        /// <summary>The component whose code defines procName (Python def or VBA Sub/Function).</summary>
        private static dynamic FindProcModule(Excel.Workbook wb, string procName)
        {
            if (wb == null || string.IsNullOrWhiteSpace(procName)) return null;
            string name = Regex.Escape(procName.Trim());
            var python = new Regex(@"^[ \t]*def[ \t]+" + name + @"[ \t]*\(", RegexOptions.Multiline);
            var vba = new Regex(@"^[ \t]*((Public|Private|Friend)[ \t]+)?(Static[ \t]+)?(Sub|Function)[ \t]+" + name + @"\b",
                RegexOptions.Multiline | RegexOptions.IgnoreCase);
            foreach (dynamic component in ((dynamic)wb).VBProject.VBComponents)
            {
                string text = ModuleText(component.CodeModule);
                if (python.IsMatch(text) || vba.IsMatch(text)) return component;
            }
            return null;
        }

        #endregion
    }
}
