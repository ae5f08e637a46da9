using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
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
        /// Shows Excel's range picker (InputBox of type 8) and returns the
        /// picked address as "[Sheet]A1:C3", or null when the user cancels. The default shown is
        /// defaultstr, or else the current selection. With slct the picked range is selected
        /// afterwards.
        /// </summary>
        public string GetCmptRange(string prmt, string tlt, object defaultstr = null, bool slct = true)
        {
            Excel.Range picked = InnPblc.GetCmptRange(prmt, tlt, defaultstr, true);
            if (picked == null) return null;
            if (slct)
            {
                ((Excel._Worksheet)picked.Worksheet).Activate();
                picked.Select();
            }
            return "[" + picked.Worksheet.Name + "]" + picked.Address[0, 0];
        }

        /// <summary>
        /// The same picker, returning the picked Range, defaulting to defaultStr or the
        /// current selection; null when cancelled.
        /// </summary>
        public Excel.Range GetPlaceRange(object defaultStr = null)
        {
            return InnPblc.GetCmptRange("请选择输出位置", "选择位置", defaultStr, true);
        }

        /// <summary>
        /// The numbers of the range, row by row; text that reads as a number
        /// counts, every other cell (text, empty, logical, date) is left out. A range without
        /// numbers gives an empty array.
        /// </summary>
        public double[] GetDoubleRng(string slctRngStr)
        {
            return CellValues(ResolveRange(slctRngStr))
                .Select(ToNumber).Where(d => d.HasValue).Select(d => d.Value).ToArray();
        }

        /// <summary>
        /// One entry per cell, row by row: the number, or null.
        /// </summary>
        public object[] GetDoubleRng_Na(string slctRngStr)
        {
            return CellValues(ResolveRange(slctRngStr))
                .Select(v => { double? d = ToNumber(v); return d.HasValue ? (object)d.Value : null; }).ToArray();
        }

        /// <summary>
        /// The cell values row by row, empty cells as null.
        /// </summary>
        public object[] getObjectRng_Na(string slctRngStr)
        {
            return CellValues(ResolveRange(slctRngStr)).ToArray();
        }

        /// <summary>
        /// Whether the text is a number, by the add-in's own test (Pblc.IsStrNum).
        /// </summary>
        public bool IsStrNum(string str)
        {
            return pb.IsStrNum(str);
        }

        /// <summary>
        /// The range at the address as a DataTable, through RngToQAX (row 1 as column names
        /// when FirstRowIsField; dataType names a System type per column, e.g. "Double").
        /// </summary>
        public DataTable RngToDt(string range, bool FirstRowIsField = false, object dataType = null)
        {
            return (DataTable)RngToQAX(ResolveRange(range), FirstRowIsField, dataType);
        }

        #endregion

        #region 工作簿与输出

        /// <summary>
        /// Activates the active workbook (the first open one if none is active,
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
        /// Adds the sheet after the last one of WB and activates it; a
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
        /// Writes the list down from the top-left cell of rn, one entry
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

        /// <summary>ListToExcel at the active cell.</summary>
        public void arrToRange(object[] list, string dlmt)
        {
            ListToExcel(list, App.ActiveCell, dlmt);
        }

        /// <summary>The numbers down from the active cell.</summary>
        public void NumToExcel(double[] list)
        {
            if (list == null) return;
            ListToExcel(list.Cast<object>().ToArray(), App.ActiveCell, null);
        }

        /// <summary>
        /// Writes a result into the first empty column of sht: the name rsltName in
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
        /// Puts the picture file on sht at its first empty column, named picName.
        /// </summary>
        public void PicToExcel(string picPath, Excel.Worksheet sht, string picName)
        {
            if (!File.Exists(picPath)) throw new FileNotFoundException("图片文件不存在", picPath);
            dynamic shapes = ((dynamic)sht).Shapes;
            dynamic at = sht.Cells[1, NextEmptyColumn(sht)];
            // msoFalse (0) = not linked, msoTrue (-1) = saved with the workbook; -1 sizes keep the
            // picture's own size.
            dynamic pic = shapes.AddPicture(Path.GetFullPath(picPath), 0, -1, at.Left, at.Top, -1, -1);
            pic.Name = picName;
        }

        /// <summary>
        /// A message box: button names the buttons ("OK", "OKCancel", "YesNo",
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
        /// The two-sample Wilcoxon rank-sum test (Mann–Whitney U): the numbers of the two ranges are
        /// ranked together (ties get their average rank). Rows (统计量, 值, 说明): N1, N2, R1, R2,
        /// MeanRank1, MeanRank2, U1, U2, U, W, Z, P. Z and P use the normal approximation with the
        /// tie correction; P is two-sided.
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
        /// True when a code module of the workbook (the active one when
        /// WorkbookName is null) defines procName, as a Python "def procName(" or a VBA
        /// "Sub/Function procName".
        /// </summary>
        public bool IsProcIn(string procName, string WorkbookName = null)
        {
            return FindProcModule(Book(WorkbookName), procName) != null;
        }

        /// <summary>
        /// Appends codeStr at the end of the module (created as a standard module when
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

        /// <summary>AppendCode with the text of the file (encoding utf8, gbk or unicode).</summary>
        public void AppendFile(string filePath, string WorkbookName = null, string MoudleName = "pyfuncs", string encode = "utf8")
        {
            Encoding encoding = (encode ?? "").ToLower() switch { "utf8" => Encoding.UTF8, "gbk" => Encoding.GetEncoding("GBK"), "unicode" => Encoding.Unicode, _ => Encoding.Default };
            AppendCode(File.ReadAllText(filePath, encoding), WorkbookName, MoudleName);
        }

        /// <summary>Deletes every line of the module; a missing module is left alone.</summary>
        public void ClearMoudle(string WorkbookName = null, string MoudleName = "pyfuncs")
        {
            dynamic component = FindComponent(Book(WorkbookName), MoudleName);
            if (component == null) return;
            dynamic module = component.CodeModule;
            int count = module.CountOfLines;
            if (count > 0) module.DeleteLines(1, count);
        }

        /// <summary>Removes the module from the workbook's project, if it is there.</summary>
        public void DeleteMoudle(string WorkbookName = null, string MoudleName = "pyfuncs")
        {
            Excel.Workbook wb = Book(WorkbookName);
            dynamic component = FindComponent(wb, MoudleName);
            if (component != null) ((dynamic)wb).VBProject.VBComponents.Remove(component);
        }

        /// <summary>
        /// Adds a module of the type "Std", "Class", "MSForm", "ActiveXDesigner" or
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
        /// Runs the code module of the active workbook that defines ProcName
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
            return InnPblc.SlctedRange(address) ?? throw new ArgumentException("找不到区域 " + address);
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
            dynamic component = ((dynamic)wb).VBProject.VBComponents.Add(kind);
            component.Name = name;
            return component;
        }

        /// <summary>The whole text of a code module ("" when empty).</summary>
        private static string ModuleText(dynamic module)
        {
            int count = module.CountOfLines;
            if (count == 0) return "";
            return (string)module.Lines[1, count];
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
