// Stand-in for Excel/VSTO in this project: Excel's Application, Workbooks, Workbook, Sheets and Worksheet
// over a plain in-memory model (one stable Worksheet object per sheet), with the sheet events raised as
// Excel raises them, and a few host-only members for the host window and tests (named Host*/Raise*).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using OfficeStandIn;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Carries Application.Application (C# forbids a member named as its own class).</summary>
    public abstract class _Application
    {
        public Application Application => (Application)this;
    }

    public class Application : _Application
    {
        internal readonly object Sync = new object();
        readonly Workbooks workbooks;
        internal Workbook activeWorkbook;
        internal Clip Clipboard;
        bool screenUpdating = true;

        /// <summary>A new Excel with no workbook open (call Workbooks.Add() for the usual Book1).</summary>
        public Application()
        {
            workbooks = new Workbooks(this);
            ActiveWindow = new Window(this);
            WorksheetFunction = new WorksheetFunction();
            COMAddIns = new Microsoft.Office.Core.COMAddIns();
            CommandBars = new Microsoft.Office.Core.CommandBars();
        }

        public dynamic Parent => this;
        public string Name => "Microsoft Excel";
        public string Version => "16.0";
        public string Caption { get; set; } = "Excel";

        public Workbooks Workbooks => workbooks;
        public Workbook ActiveWorkbook => activeWorkbook;
        internal Worksheet ActiveSheetInternal => activeWorkbook?.active;
        public dynamic ActiveSheet => ActiveSheetInternal;
        public Range ActiveCell => ActiveSheetInternal?.ActiveCellRange;
        public dynamic Selection => ActiveSheetInternal?.SelectionRange;
        public Sheets Worksheets => activeWorkbook?.Worksheets;
        public Sheets Sheets => activeWorkbook?.Sheets;
        public Window ActiveWindow { get; }
        public Chart ActiveChart { get; internal set; }
        public WorksheetFunction WorksheetFunction { get; }
        public Microsoft.Office.Core.COMAddIns COMAddIns { get; }
        public Microsoft.Office.Core.CommandBars CommandBars { get; }

        public bool ScreenUpdating
        {
            get => screenUpdating;
            set { screenUpdating = value; if (value) NotifyChanged(); }
        }
        public bool DisplayAlerts { get; set; } = true;
        public bool DisplayStatusBar { get; set; } = true;
        public bool DisplayFormulaBar { get; set; } = true;
        public bool RollZoom { get; set; }
        public XlCommentDisplayMode DisplayCommentIndicator { get; set; } = XlCommentDisplayMode.xlCommentIndicatorOnly;
        public XlDirection MoveAfterReturnDirection { get; set; } = XlDirection.xlDown;
        public string StandardFont { get; set; } = "等线";
        object statusBar = false;
        public dynamic StatusBar { get => statusBar; set { statusBar = value; NotifyChanged(); } }

        public XlCutCopyMode CutCopyMode
        {
            get => Clipboard == null ? 0 : Clipboard.IsCut ? XlCutCopyMode.xlCut : XlCutCopyMode.xlCopy;
            set { if ((int)value == 0) Clipboard = null; }
        }

        public Range Intersect(Range Arg1, Range Arg2, object Arg3 = null, object Arg4 = null, object Arg5 = null, object Arg6 = null,
            object Arg7 = null, object Arg8 = null, object Arg9 = null, object Arg10 = null, object Arg11 = null, object Arg12 = null,
            object Arg13 = null, object Arg14 = null, object Arg15 = null, object Arg16 = null, object Arg17 = null, object Arg18 = null,
            object Arg19 = null, object Arg20 = null, object Arg21 = null, object Arg22 = null, object Arg23 = null, object Arg24 = null,
            object Arg25 = null, object Arg26 = null, object Arg27 = null, object Arg28 = null, object Arg29 = null, object Arg30 = null)
        {
            var all = Ranges(Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15, Arg16, Arg17,
                Arg18, Arg19, Arg20, Arg21, Arg22, Arg23, Arg24, Arg25, Arg26, Arg27, Arg28, Arg29, Arg30);
            List<Rect> cur = all[0].Areas;
            for (int i = 1; i < all.Count; i++)
            {
                var next = new List<Rect>();
                foreach (var a in cur) foreach (var b in all[i].Areas) if (Rect.Intersect(a, b, out Rect x)) next.Add(x);
                cur = next;
                if (cur.Count == 0) return null;
            }
            return new Range(all[0].Sheet, cur);
        }

        public Range Union(Range Arg1, Range Arg2, object Arg3 = null, object Arg4 = null, object Arg5 = null, object Arg6 = null,
            object Arg7 = null, object Arg8 = null, object Arg9 = null, object Arg10 = null, object Arg11 = null, object Arg12 = null,
            object Arg13 = null, object Arg14 = null, object Arg15 = null, object Arg16 = null, object Arg17 = null, object Arg18 = null,
            object Arg19 = null, object Arg20 = null, object Arg21 = null, object Arg22 = null, object Arg23 = null, object Arg24 = null,
            object Arg25 = null, object Arg26 = null, object Arg27 = null, object Arg28 = null, object Arg29 = null, object Arg30 = null)
        {
            var all = Ranges(Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15, Arg16, Arg17,
                Arg18, Arg19, Arg20, Arg21, Arg22, Arg23, Arg24, Arg25, Arg26, Arg27, Arg28, Arg29, Arg30);
            return new Range(all[0].Sheet, all.SelectMany(r => r.Areas).ToList());
        }

        static List<Range> Ranges(params object[] args)
        {
            var list = new List<Range>();
            foreach (var a in args)
            {
                if (CellValue.IsMissing(a)) continue;
                if (!(a is Range r)) throw Errors.Com("Method of object '_Application' failed: the arguments must be ranges");
                list.Add(r);
            }
            if (list.Count < 2 || list.Any(r => r.Sheet != list[0].Sheet)) throw Errors.Com("Method of object '_Application' failed");
            return list;
        }

        /// <summary>No VBA runs here, so every macro is missing: Excel's error for a missing macro.</summary>
        public dynamic Run(object Macro = null, object Arg1 = null, object Arg2 = null, object Arg3 = null, object Arg4 = null, object Arg5 = null,
            object Arg6 = null, object Arg7 = null, object Arg8 = null, object Arg9 = null, object Arg10 = null, object Arg11 = null,
            object Arg12 = null, object Arg13 = null, object Arg14 = null, object Arg15 = null, object Arg16 = null, object Arg17 = null,
            object Arg18 = null, object Arg19 = null, object Arg20 = null, object Arg21 = null, object Arg22 = null, object Arg23 = null,
            object Arg24 = null, object Arg25 = null, object Arg26 = null, object Arg27 = null, object Arg28 = null, object Arg29 = null,
            object Arg30 = null)
        {
            throw Errors.Com("Cannot run the macro '" + Macro + "'. The macro may not be available in this workbook or all macros may be disabled.");
        }

        /// <summary>Answers queued by the host or a test (Type 8: a Range or an address string; Type 2: text;
        /// false means Cancel). With nothing queued, HostInputBoxHandler is asked; without one, returns false.</summary>
        public dynamic InputBox(string Prompt, object Title = null, object Default = null, object Left = null, object Top = null,
            object HelpFile = null, object HelpContextID = null, object Type = null)
        {
            int type = CellValue.IsMissing(Type) ? 2 : Convert.ToInt32(Type, CultureInfo.InvariantCulture);
            object answer;
            if (HostInputBoxAnswers.Count > 0) answer = HostInputBoxAnswers.Dequeue();
            else if (HostInputBoxHandler != null)
                answer = HostInputBoxHandler(Prompt, CellValue.IsMissing(Title) ? "Input" : Convert.ToString(Title), CellValue.IsMissing(Default) ? null : Default, type);
            else answer = false;
            if (answer is bool b && !b) return false;
            if (answer == null) return false;
            if ((type & 8) != 0 && answer is string addr)
                return activeWorkbook.ResolveReference(addr, ActiveSheetInternal);
            if ((type & 1) != 0 && !(answer is Range) && (type & 2) == 0)
                return Convert.ToDouble(answer, CultureInfo.InvariantCulture);
            if (type == 2 && !(answer is string)) return Convert.ToString(answer, CultureInfo.InvariantCulture);
            return answer;
        }

        /// <summary>Selects Reference (a Range or an address), activating its workbook and sheet.</summary>
        public void GoTo(object Reference = null, object Scroll = null)
        {
            Range target = Reference as Range;
            if (target == null && Reference is string s) target = activeWorkbook.ResolveReference(s, ActiveSheetInternal);
            if (target == null) return;
            target.Sheet.Book.Activate();
            target.Sheet.Activate();
            target.Select();
        }

        // ------------------------------------------------------------------ host-only

        /// <summary>Host-only: raised after any change of cells, sheets, selection or formats (the window refreshes).</summary>
        public event EventHandler HostModelChanged;

        /// <summary>Host-only: answers for InputBox, taken in order.</summary>
        public Queue<object> HostInputBoxAnswers { get; } = new Queue<object>();

        /// <summary>Host-only: asked by InputBox when no answer is queued: (prompt, title, default, type) -> answer or false.</summary>
        public Func<string, string, object, int, object> HostInputBoxHandler { get; set; }

        internal void NotifyChanged()
        {
            HostModelChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class Window
    {
        readonly Application app;
        internal Window(Application a) { app = a; }
        bool grid = true, headings = true, hs = true, vs = true, note = true; XlWindowView view = XlWindowView.xlNormalView;
        public bool DisplayGridlines { get => grid; set { grid = value; app.NotifyChanged(); } }
        public bool DisplayHeadings { get => headings; set { headings = value; app.NotifyChanged(); } }
        public bool DisplayHorizontalScrollBar { get => hs; set { hs = value; app.NotifyChanged(); } }
        public bool DisplayVerticalScrollBar { get => vs; set { vs = value; app.NotifyChanged(); } }
        /// <summary>Not a member of Excel's Window (it is on Application); the code sets it here (InnDisplay.cs).</summary>
        public bool DisplayNoteIndicator { get => note; set { note = value; app.NotifyChanged(); } }
        public XlWindowView View { get => view; set { view = value; app.NotifyChanged(); } }
        public bool DisplayWorkbookTabs { get; set; } = true;
        public bool DisplayZeros { get; set; } = true;
        public bool DisplayFormulas { get; set; }
    }

    public class WorksheetFunction
    {
        internal WorksheetFunction() { }

        /// <summary>SUM: numbers in ranges and arrays (text and logical values there are ignored); numbers,
        /// numeric text and logical values given directly.</summary>
        public double Sum(object Arg1, object Arg2 = null, object Arg3 = null, object Arg4 = null, object Arg5 = null, object Arg6 = null,
            object Arg7 = null, object Arg8 = null, object Arg9 = null, object Arg10 = null, object Arg11 = null, object Arg12 = null,
            object Arg13 = null, object Arg14 = null, object Arg15 = null, object Arg16 = null, object Arg17 = null, object Arg18 = null,
            object Arg19 = null, object Arg20 = null, object Arg21 = null, object Arg22 = null, object Arg23 = null, object Arg24 = null,
            object Arg25 = null, object Arg26 = null, object Arg27 = null, object Arg28 = null, object Arg29 = null, object Arg30 = null)
        {
            double sum = 0;
            foreach (var a in new[] { Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15, Arg16,
                Arg17, Arg18, Arg19, Arg20, Arg21, Arg22, Arg23, Arg24, Arg25, Arg26, Arg27, Arg28, Arg29, Arg30 })
            {
                if (CellValue.IsMissing(a)) continue;
                if (a is Range r)
                {
                    foreach (var area in r.Areas)
                        foreach (var (_, _, v) in r.Store.CellsIn(area))
                        {
                            if (v is CellError e) throw Errors.Com("Unable to get the Sum property of the WorksheetFunction class");
                            if (v is double d) sum += d; else if (v is DateTime dt) sum += dt.ToOADate();
                        }
                }
                else if (a is Array arr) { foreach (var v in arr) if (v is double d) sum += d; else if (v is int i) sum += i; }
                else if (a is bool b) sum += b ? 1 : 0;
                else if (a is string s)
                {
                    if (!double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double d))
                        throw Errors.Com("Unable to get the Sum property of the WorksheetFunction class");
                    sum += d;
                }
                else sum += Convert.ToDouble(a, CultureInfo.InvariantCulture);
            }
            return sum;
        }
    }

    public class Workbooks : IEnumerable
    {
        readonly Application app;
        internal readonly List<Workbook> List = new List<Workbook>();
        int counter;
        internal Workbooks(Application a) { app = a; }

        public Application Application => app;
        public int Count => List.Count;

        public Workbook this[object Index]
        {
            get
            {
                if (Index is string name)
                {
                    var wb = List.FirstOrDefault(w => string.Equals(w.Name, name, StringComparison.OrdinalIgnoreCase))
                          ?? List.FirstOrDefault(w => string.Equals(System.IO.Path.GetFileNameWithoutExtension(w.Name), name, StringComparison.OrdinalIgnoreCase) && w.Path.Length == 0);
                    return wb ?? throw Errors.BadIndex();
                }
                int i = Convert.ToInt32(Index, CultureInfo.InvariantCulture);
                if (i < 1 || i > List.Count) throw Errors.BadIndex();
                return List[i - 1];
            }
        }

        /// <summary>A new workbook with one sheet (Sheet1), made the active one.</summary>
        public Workbook Add(object Template = null)
        {
            var wb = new Workbook(app, "Book" + (++counter));
            wb.AddSheet(0, null);
            List.Add(wb);
            wb.Activate();
            return wb;
        }

        /// <summary>Opens a .xlsx/.xlsm (cell values of each sheet) or a .csv/.txt file, made the active workbook.</summary>
        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null, object Password = null,
            object WriteResPassword = null, object IgnoreReadOnlyRecommended = null, object Origin = null, object Delimiter = null,
            object Editable = null, object Notify = null, object Converter = null, object AddToMru = null, object Local = null, object CorruptLoad = null)
        {
            string full = System.IO.Path.GetFullPath(Filename);
            var open = List.FirstOrDefault(w => string.Equals(w.FullName, full, StringComparison.OrdinalIgnoreCase));
            if (open != null) { open.Activate(); return open; }
            if (!System.IO.File.Exists(full)) throw Errors.Com("Sorry, we couldn't find " + Filename + ". Is it possible it was moved, renamed or deleted?");
            var wb = new Workbook(app, System.IO.Path.GetFileName(full)) { Path = System.IO.Path.GetDirectoryName(full) };
            WorkbookFile.Load(wb, full);
            if (wb.SheetList.Count == 0) wb.AddSheet(0, null);
            wb.FileFormat = WorkbookFile.FormatOf(full);
            wb.Saved = true;
            List.Add(wb);
            wb.Activate();
            return wb;
        }

        public IEnumerator GetEnumerator() => List.ToList().GetEnumerator();
    }

    public class Workbook : _Workbook, WorkbookEvents_Event
    {
        readonly Application app;
        internal readonly List<Worksheet> SheetList = new List<Worksheet>();
        internal Worksheet active;
        readonly Sheets sheets;
        int sheetCounter;
        PivotCaches pivotCaches;
        Microsoft.Vbe.Interop.VBProject vbProject;

        internal Workbook(Application a, string name) { app = a; Name = name; sheets = new Sheets(this); }

        public Application Application => app;
        public dynamic Parent => app;
        public string Name { get; private set; }
        public string Path { get; internal set; } = "";
        public string FullName => Path.Length == 0 ? Name : System.IO.Path.Combine(Path, Name);
        public XlFileFormat FileFormat { get; internal set; } = XlFileFormat.xlOpenXMLWorkbook;
        public bool Saved { get; set; } = true;
        public XlDisplayDrawingObjects DisplayDrawingObjects { get; set; } = XlDisplayDrawingObjects.xlDisplayShapes;
        public Sheets Worksheets => sheets;
        public Sheets Sheets => sheets;
        public dynamic ActiveSheet => active;

        public event WorkbookEvents_SheetSelectionChangeEventHandler SheetSelectionChange;
        internal void RaiseSheetSelectionChange(Worksheet sh, Range target) => SheetSelectionChange?.Invoke(sh, target);

        public PivotCaches PivotCaches() => pivotCaches ?? (pivotCaches = new PivotCaches(this));

        /// <summary>The workbook's VBA project (code modules as text; see Vbe.cs).</summary>
        public Microsoft.Vbe.Interop.VBProject VBProject => vbProject ?? (vbProject = new Microsoft.Vbe.Interop.VBProject());

        public void Activate()
        {
            if (app.activeWorkbook == this) return;
            app.activeWorkbook = this;
            app.NotifyChanged();
        }

        /// <summary>Writes the workbook: .csv/.txt as text (the active sheet), anything else as .xlsx (values).</summary>
        public void SaveAs(object Filename = null, object FileFormat = null, object Password = null, object WriteResPassword = null,
            object ReadOnlyRecommended = null, object CreateBackup = null, XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlNoChange,
            object ConflictResolution = null, object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null, object Local = null)
        {
            string file = CellValue.IsMissing(Filename) ? FullName : Convert.ToString(Filename, CultureInfo.InvariantCulture);
            var fmt = CellValue.IsMissing(FileFormat) ? WorkbookFile.FormatOf(file) : (XlFileFormat)Convert.ToInt32(FileFormat, CultureInfo.InvariantCulture);
            if (!System.IO.Path.HasExtension(file)) file += WorkbookFile.ExtensionOf(fmt);
            string full = System.IO.Path.GetFullPath(file.Replace('\\', System.IO.Path.DirectorySeparatorChar));
            if (app.Workbooks.List.Any(w => w != this && string.Equals(w.FullName, full, StringComparison.OrdinalIgnoreCase)))
                throw Errors.Com("Cannot save as " + full + ": a workbook with that name is open");
            WorkbookFile.Save(this, full, fmt);
            Path = System.IO.Path.GetDirectoryName(full);
            Name = System.IO.Path.GetFileName(full);
            FileFormat = fmt;
            Saved = true;
            app.NotifyChanged();
        }

        public void Save()
        {
            if (Path.Length == 0) { SaveAs(System.IO.Path.Combine(Environment.CurrentDirectory, Name + ".xlsx")); return; }
            WorkbookFile.Save(this, FullName, FileFormat);
            Saved = true;
        }

        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            if (!CellValue.IsMissing(SaveChanges) && Convert.ToBoolean(SaveChanges))
            {
                if (!CellValue.IsMissing(Filename)) SaveAs(Filename); else Save();
            }
            app.Workbooks.List.Remove(this);
            if (app.activeWorkbook == this) app.activeWorkbook = app.Workbooks.List.LastOrDefault();
            if (app.Clipboard != null && app.Clipboard.Source.Book == this) app.Clipboard = null;
            app.NotifyChanged();
        }

        internal Worksheet AddSheet(int position, string name)
        {
            if (name == null)
            {
                do name = "Sheet" + (++sheetCounter);
                while (SheetList.Any(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase)));
            }
            var ws = new Worksheet(this, name);
            SheetList.Insert(Math.Max(0, Math.Min(position, SheetList.Count)), ws);
            if (active == null) active = ws;
            Saved = false;
            app.NotifyChanged();
            return ws;
        }

        internal void RemoveSheet(Worksheet ws)
        {
            if (SheetList.Count <= 1) throw Errors.Com("A workbook must contain at least one visible worksheet.");
            int i = SheetList.IndexOf(ws);
            if (active == ws)
            {
                var next = SheetList[i + 1 < SheetList.Count ? i + 1 : i - 1];
                ws.OnDeactivate();
                active = next;
                next.OnActivate();
            }
            SheetList.Remove(ws);
            ws.Deleted = true;
            if (app.Clipboard != null && app.Clipboard.Source == ws) app.Clipboard = null;
            Saved = false;
            app.NotifyChanged();
        }

        /// <summary>A Range from an address that may name a sheet ("Sheet2!A1:B3"), else on defaultSheet.</summary>
        internal Range ResolveReference(string text, Worksheet defaultSheet)
        {
            if (!A1.TryParse(text, out string sheetName, out var areas)) throw Errors.Com("Method 'Range' of object '_Worksheet' failed");
            Worksheet ws = defaultSheet ?? active;
            if (sheetName != null)
                ws = SheetList.FirstOrDefault(s => string.Equals(s.Name, sheetName, StringComparison.OrdinalIgnoreCase))
                     ?? throw Errors.Com("Method 'Range' of object '_Worksheet' failed");
            return new Range(ws, areas);
        }
    }

    public class Sheets : IEnumerable
    {
        readonly Workbook book;
        internal Sheets(Workbook b) { book = b; }

        public Application Application => book.Application;
        public dynamic Parent => book;
        public int Count => book.SheetList.Count;

        /// <summary>A sheet by name (any case) or by 1-based position.</summary>
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public dynamic this[object Index] => get_Item(Index);

        public dynamic get_Item(object Index)
        {
            if (Index is string name)
                return book.SheetList.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase)) ?? throw Errors.BadIndex();
            int i = Convert.ToInt32(Index, CultureInfo.InvariantCulture);
            if (i < 1 || i > book.SheetList.Count) throw Errors.BadIndex();
            return book.SheetList[i - 1];
        }

        /// <summary>New sheet(s) before the active sheet, or Before/After the given sheet; the last new sheet
        /// becomes active and is returned.</summary>
        public dynamic Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            int n = CellValue.IsMissing(Count) ? 1 : Convert.ToInt32(Count, CultureInfo.InvariantCulture);
            int pos;
            if (!CellValue.IsMissing(Before)) pos = ((Worksheet)Before).Index - 1;
            else if (!CellValue.IsMissing(After)) pos = ((Worksheet)After).Index;
            else pos = book.active != null ? book.active.Index - 1 : book.SheetList.Count;
            Worksheet last = null;
            for (int i = 0; i < n; i++) last = book.AddSheet(pos + i, null);
            book.Activate();
            last.Activate();
            return last;
        }

        public IEnumerator GetEnumerator() => book.SheetList.ToList().GetEnumerator();
    }

    public class Worksheet : _Worksheet, DocEvents_Event
    {
        internal readonly Workbook Book;
        internal readonly CellStore Store;
        internal bool Deleted;
        internal readonly List<PivotTable> Pivots = new List<PivotTable>();
        string name;
        Range selection, activeCell;
        Shapes shapes;
        Hyperlinks hyperlinks;
        public const double StandardWidthDefault = 8.38;

        internal Worksheet(Workbook book, string name)
        {
            Book = book; this.name = name;
            Store = new CellStore(book.Application.Sync);
        }

        public Application Application => Book.Application;
        public dynamic Parent => Book;

        public string Name
        {
            get => name;
            set
            {
                string v = value ?? "";
                if (v.Length == 0 || v.Length > 31 || v.IndexOfAny(new[] { '[', ']', ':', '*', '?', '/', '\\' }) >= 0 || v.StartsWith("'") || v.EndsWith("'"))
                    throw Errors.Com("You typed an invalid name for a sheet or chart.");
                if (Book.SheetList.Any(s => s != this && string.Equals(s.Name, v, StringComparison.OrdinalIgnoreCase)))
                    throw Errors.Com("That name is already taken. Try a different one.");
                name = v; Changed();
            }
        }

        public int Index
        {
            get { if (Deleted) throw Errors.Com("Object has been deleted"); return Book.SheetList.IndexOf(this) + 1; }
        }

        Rect Whole => new Rect(1, 1, A1.MaxRows, A1.MaxCols);
        public Range Cells => new Range(this, Whole, global::Microsoft.Office.Interop.Excel.Range.Kind.Cells);
        public Range Rows => new Range(this, Whole, global::Microsoft.Office.Interop.Excel.Range.Kind.Rows);
        public Range Columns => new Range(this, Whole, global::Microsoft.Office.Interop.Excel.Range.Kind.Columns);
        public Worksheet__Range Range => new Worksheet__Range(this);
        public Shapes Shapes => shapes ?? (shapes = new Shapes(this));
        /// <summary>A pivot table of the sheet by name or 1-based position.</summary>
        public PivotTable PivotTables(object Index) => Index is string n ? Pivots.First(p => p.Name == n) : Pivots[Convert.ToInt32(Index) - 1];
        public Hyperlinks Hyperlinks => hyperlinks ?? (hyperlinks = new Hyperlinks(this));
        public bool DisplayPageBreaks { get; set; }

        public Range get_Range(object Cell1, object Cell2 = null)
        {
            Range a = ToRange(Cell1);
            if (CellValue.IsMissing(Cell2)) return a;
            Range b = ToRange(Cell2);
            return new Range(this, CellStore.Union(a.First, b.First));
        }

        Range ToRange(object cell)
        {
            if (cell is Range r)
            {
                if (r.Sheet != this) throw Errors.Com("Method 'Range' of object '_Worksheet' failed");
                return r;
            }
            if (cell is string s) return ParseRange(s);
            throw Errors.Com("Method 'Range' of object '_Worksheet' failed");
        }

        internal Range ParseRange(string s)
        {
            if (!TryParseRange(s, out var r)) throw Errors.Com("Method 'Range' of object '_Worksheet' failed");
            return r;
        }

        internal bool TryParseRange(string s, out Range r)
        {
            r = null;
            if (!A1.TryParse(s, out string sheet, out var areas)) return false;
            if (sheet != null && !string.Equals(sheet, name, StringComparison.OrdinalIgnoreCase)) return false;
            r = new Range(this, areas);
            return true;
        }

        /// <summary>The block from the first to the last used cell (values, formats, comments); A1 when empty.</summary>
        public Range UsedRange
        {
            get
            {
                Rect? b = Store.ValueBounds(), p = Store.PropBounds();
                if (b.HasValue && p.HasValue) b = CellStore.Union(b.Value, p.Value); else if (!b.HasValue) b = p;
                return new Range(this, b ?? new Rect(1, 1, 1, 1));
            }
        }

        public void Activate()
        {
            if (Deleted) throw Errors.Com("Activate method of Worksheet class failed");
            var app = Application;
            Book.Activate();
            if (Book.active == this) return;
            var old = Book.active;
            Book.active = this;
            old?.OnDeactivate();
            OnActivate();
            app.NotifyChanged();
        }

        public void Select(object Replace = null) => Activate();

        public void Delete() => Book.RemoveSheet(this);

        /// <summary>Pastes the clipboard (Range.Copy/Cut) at Destination, or at the active cell of this (active) sheet.</summary>
        public void Paste(object Destination = null, object Link = null)
        {
            var clip = Application.Clipboard;
            if (clip == null) throw Errors.Com("Paste method of Worksheet class failed");
            Range dest;
            if (CellValue.IsMissing(Destination))
            {
                if (Application.ActiveSheetInternal != this) throw Errors.Com("Paste method of Worksheet class failed");
                dest = ActiveCellRange;
            }
            else dest = (Range)Destination;
            var pasted = clip.PasteTo(dest, XlPasteType.xlPasteAll);
            if (clip.IsCut) Application.Clipboard = null;
            if (Application.ActiveSheetInternal == pasted.Sheet) pasted.Sheet.SetSelection(pasted, pasted.ItemAt(1, 1));
        }

        // ------------------------------------------------------------------ events

        public event DocEvents_SelectionChangeEventHandler SelectionChange;
        public event DocEvents_BeforeDoubleClickEventHandler BeforeDoubleClick;
        public event DocEvents_ChangeEventHandler Change;
        public event DocEvents_DeactivateEventHandler Deactivate;
        /// <summary>The sheet's Activate event (DocEvents_Event.Activate), named as VSTO names it.</summary>
        public event DocEvents_ActivateEventHandler ActivateEvent;

        event DocEvents_ActivateEventHandler DocEvents_Event.Activate
        {
            add { ActivateEvent += value; }
            remove { ActivateEvent -= value; }
        }

        internal void OnActivate() => ActivateEvent?.Invoke();
        internal void OnDeactivate() => Deactivate?.Invoke();

        /// <summary>Host-only: a double-click on Target, as the host window reports it; Cancel tells the host
        /// whether a handler cancelled the default action (editing the cell).</summary>
        public void RaiseBeforeDoubleClick(Range Target, ref bool Cancel) => BeforeDoubleClick?.Invoke(Target, ref Cancel);

        /// <summary>Host-only: raises SelectionChange(Target) without changing the selection.</summary>
        public void RaiseSelectionChange(Range Target) => SelectionChange?.Invoke(Target);

        /// <summary>Host-only (also used by the model): raises Change(Target) and the host's refresh notice.</summary>
        public void RaiseChange(Range Target)
        {
            Book.Saved = false;
            Changed();
            Change?.Invoke(Target);
        }

        // ------------------------------------------------------------------ selection state

        internal Range SelectionRange => selection ?? (selection = new Range(this, new Rect(1, 1, 1, 1)));
        internal Range ActiveCellRange => activeCell ?? (activeCell = new Range(this, new Rect(1, 1, 1, 1)));

        internal void SetSelection(Range sel, Range active)
        {
            bool same = selection != null && selection.get_Address() == sel.get_Address();
            selection = sel; activeCell = active;
            Changed();
            if (!same)
            {
                SelectionChange?.Invoke(sel);
                Book.RaiseSheetSelectionChange(this, sel);
            }
        }

        internal void SetActiveCellOnly(Range cell) { activeCell = cell; Changed(); }

        internal void Changed()
        {
            if (Application.ScreenUpdating) Application.NotifyChanged();
        }

        // ------------------------------------------------------------------ cells

        internal void WriteCell(int r, int c, object v, bool parse)
        {
            if (parse && v is string && Equals(Store.GetProp(Props.NumberFormat, r, c), "@")) parse = false;
            Store.Set(r, c, CellValue.Normalize(v, parse));
        }

        internal double ColumnWidthOf(int c) => Store.ColumnWidths.TryGetValue(c, out double w) ? w : StandardWidthDefault;

        /// <summary>Row height in points: every row has the standard height of the 11-point 等线 font.</summary>
        public const double StandardHeightDefault = 14.25;

        /// <summary>A column's width in points: width in characters of 7 pixels plus 5 pixels of padding, 96 dpi.</summary>
        internal double ColumnPoints(int c)
        {
            double w = ColumnWidthOf(c);
            return w <= 0 ? 0 : Math.Round(w * 7 + 5) * 0.75;
        }

        internal void SetColumnWidth(int c, double w) { lock (Store.Sync) Store.ColumnWidths[c] = w; }

        /// <summary>Removes (dr/dc negative) or opens (positive) the cells of rect, moving the cells beyond it.</summary>
        internal void ShiftCells(Rect rect, int dr, int dc)
        {
            Store.Remap((r, c) =>
            {
                if (dr < 0 && c >= rect.C1 && c <= rect.C2)
                {
                    if (r >= rect.R1 && r <= rect.R2) return (false, r, c);
                    if (r > rect.R2) return (true, r + dr, c);
                }
                if (dc < 0 && r >= rect.R1 && r <= rect.R2)
                {
                    if (c >= rect.C1 && c <= rect.C2) return (false, r, c);
                    if (c > rect.C2) return (true, r, c + dc);
                }
                if (dr > 0 && c >= rect.C1 && c <= rect.C2 && r >= rect.R1)
                    return (r + dr <= A1.MaxRows, r + dr, c);
                if (dc > 0 && r >= rect.R1 && r <= rect.R2 && c >= rect.C1)
                    return (c + dc <= A1.MaxCols, r, c + dc);
                return (true, r, c);
            });
            if (rect.IsEntireColumns && dc != 0)
            {
                lock (Store.Sync)
                {
                    var old = Store.ColumnWidths.ToList(); Store.ColumnWidths.Clear();
                    foreach (var kv in old)
                    {
                        int c = kv.Key;
                        if (dc < 0 && c >= rect.C1 && c <= rect.C2) continue;
                        if (dc < 0 && c > rect.C2) c += dc;
                        if (dc > 0 && c >= rect.C1) c += dc;
                        if (c >= 1 && c <= A1.MaxCols) Store.ColumnWidths[c] = kv.Value;
                    }
                }
            }
        }

        internal void DeleteRows(int r1, int r2) => ShiftCells(new Rect(r1, 1, r2, A1.MaxCols), -(r2 - r1 + 1), 0);
        internal void DeleteColumns(int c1, int c2) => ShiftCells(new Rect(1, c1, A1.MaxRows, c2), 0, -(c2 - c1 + 1));
        internal void InsertRows(int r, int n) => ShiftCells(new Rect(r, 1, r + n - 1, A1.MaxCols), n, 0);
        internal void InsertColumns(int c, int n) => ShiftCells(new Rect(1, c, A1.MaxRows, c + n - 1), 0, n);

        public override string ToString() => "Worksheet " + name;
    }
}
