// Stand-in for Excel/VSTO in this project: Excel's Range over the in-memory sheet, with the COM indexed
// properties (Offset, Resize, End, Item, Address) as small indexer types, and End(dir)/Address(r,c)
// also callable as methods through dynamic.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Globalization;
using System.Linq;
using OfficeStandIn;

namespace Microsoft.Office.Interop.Excel
{
    public class Range : DynamicObject, IEnumerable
    {
        internal enum Kind { Cells, Rows, Columns }

        internal readonly Worksheet Sheet;
        internal readonly List<Rect> Areas;
        internal readonly Kind kind;

        internal Range(Worksheet sheet, Rect rect, Kind k = Kind.Cells) : this(sheet, new List<Rect> { rect }, k) { }

        internal Range(Worksheet sheet, List<Rect> areas, Kind k = Kind.Cells)
        {
            foreach (var a in areas) if (!a.InSheet) throw Errors.Com("Application-defined or object-defined error");
            Sheet = sheet; Areas = areas; kind = k;
        }

        internal Rect First => Areas[0];
        internal CellStore Store => Sheet.Store;
        Range Make(Rect r, Kind k = Kind.Cells) => new Range(Sheet, r, k);

        // ------------------------------------------------------------------ geometry

        public Application Application => Sheet.Application;
        public dynamic Parent => Sheet;
        public Worksheet Worksheet => Sheet;
        public int Row => First.R1;
        public int Column => First.C1;

        public int Count => checked((int)(long)CountLarge);

        public object CountLarge
        {
            get
            {
                switch (kind)
                {
                    case Kind.Rows: return (long)First.Rows;
                    case Kind.Columns: return (long)First.Cols;
                    default: long n = 0; foreach (var a in Areas) n += a.Count; return n;
                }
            }
        }

        /// <summary>Distance in points from the left edge of column A to the left edge of the range.</summary>
        public dynamic Left
        {
            get { double x = 0; for (int c = 1; c < First.C1; c++) x += Sheet.ColumnPoints(c); return x; }
        }

        /// <summary>Distance in points from the top of row 1 to the top of the range.</summary>
        public dynamic Top => (First.R1 - 1) * Worksheet.StandardHeightDefault;

        public Range Cells => new Range(Sheet, Areas, Kind.Cells);
        public Range Rows => new Range(Sheet, Areas, Kind.Rows);
        public Range Columns => new Range(Sheet, Areas, Kind.Columns);
        public Range EntireRow => new Range(Sheet, Areas.Select(a => new Rect(a.R1, 1, a.R2, A1.MaxCols)).ToList(), Kind.Rows);
        public Range EntireColumn => new Range(Sheet, Areas.Select(a => new Rect(1, a.C1, A1.MaxRows, a.C2)).ToList(), Kind.Columns);

        static int ToInt(object o)
        {
            if (o is string s && int.TryParse(s, out int i)) return i;
            return Convert.ToInt32(o, CultureInfo.InvariantCulture);
        }

        Range CellAt(int r, int c) => Make(new Rect(r, c, r, c));

        /// <summary>The default member: Cells[row, col] relative to the top-left cell, Cells[n] counting across
        /// rows, Rows[n], Columns[n] or Columns["B"]. Setting it sets the cell's Value.</summary>
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public dynamic this[object RowIndex, object ColumnIndex = null]
        {
            get { return Item[RowIndex, ColumnIndex]; }
            set { Item[RowIndex, ColumnIndex].Value = value; }
        }

        public Range__Item Item => new Range__Item(this);

        internal Range ItemAt(object RowIndex, object ColumnIndex)
        {
            var f = First;
            if (RowIndex is string addr && CellValue.IsMissing(ColumnIndex) && kind == Kind.Cells)
            {
                var sub = Sheet.ParseRange(addr);
                return new Range(Sheet, sub.Areas.Select(a => new Rect(a.R1 + f.R1 - 1, a.C1 + f.C1 - 1, a.R2 + f.R1 - 1, a.C2 + f.C1 - 1)).ToList());
            }
            if (kind == Kind.Columns && CellValue.IsMissing(ColumnIndex))
            {
                int c = RowIndex is string letters && A1.ColNumber(letters.Trim()) > 0 ? A1.ColNumber(letters.Trim()) : ToInt(RowIndex);
                if (RowIndex is string spec && spec.Contains(":") && Sheet.TryParseRange(spec, out var cols))
                    return new Range(Sheet, cols.Areas, Kind.Columns);
                return Make(new Rect(f.R1, f.C1 + c - 1, f.R2, f.C1 + c - 1), Kind.Columns);
            }
            if (kind == Kind.Rows && CellValue.IsMissing(ColumnIndex))
            {
                if (RowIndex is string spec && spec.Contains(":") && Sheet.TryParseRange(spec, out var rows))
                    return new Range(Sheet, rows.Areas, Kind.Rows);
                int r = ToInt(RowIndex);
                return Make(new Rect(f.R1 + r - 1, f.C1, f.R1 + r - 1, f.C2), Kind.Rows);
            }
            if (CellValue.IsMissing(ColumnIndex))
            {
                int n = ToInt(RowIndex) - 1;
                int w = f.Cols;
                return CellAt(f.R1 + n / w, f.C1 + n % w);
            }
            return CellAt(f.R1 + ToInt(RowIndex) - 1, f.C1 + ToInt(ColumnIndex) - 1);
        }

        public Range__Offset Offset => new Range__Offset(this);

        public Range get_Offset(object RowOffset = null, object ColumnOffset = null)
        {
            int dr = CellValue.IsMissing(RowOffset) ? 0 : ToInt(RowOffset);
            int dc = CellValue.IsMissing(ColumnOffset) ? 0 : ToInt(ColumnOffset);
            if (Areas.Any(a => a.R1 + dr < 1 || a.C1 + dc < 1)) throw Errors.Com("Application-defined or object-defined error");
            return new Range(Sheet, Areas.Select(a => new Rect(a.R1 + dr, a.C1 + dc, a.R2 + dr, a.C2 + dc)).ToList(), kind);
        }

        public Range__Resize Resize => new Range__Resize(this);

        public Range get_Resize(object RowSize = null, object ColumnSize = null)
        {
            var f = First;
            int rows = CellValue.IsMissing(RowSize) ? f.Rows : ToInt(RowSize);
            int cols = CellValue.IsMissing(ColumnSize) ? f.Cols : ToInt(ColumnSize);
            if (rows < 1 || cols < 1) throw Errors.Com("Application-defined or object-defined error");
            return Make(new Rect(f.R1, f.C1, f.R1 + rows - 1, f.C1 + cols - 1));
        }

        public Range__End End => new Range__End(this);

        /// <summary>Ctrl+arrow from the top-left cell: to the end of the filled block, else to the next
        /// filled cell, else to the sheet edge.</summary>
        public Range get_End(XlDirection Direction)
        {
            int r = First.R1, c = First.C1;
            var st = Store;
            switch (Direction)
            {
                case XlDirection.xlUp:
                    if (st.Has(r, c) && r > 1 && st.Has(r - 1, c)) { while (r > 1 && st.Has(r - 1, c)) r--; }
                    else { int n = st.NextInCol(c, r, -1); r = n > 0 ? n : 1; }
                    break;
                case XlDirection.xlDown:
                    if (st.Has(r, c) && r < A1.MaxRows && st.Has(r + 1, c)) { while (r < A1.MaxRows && st.Has(r + 1, c)) r++; }
                    else { int n = st.NextInCol(c, r, 1); r = n > 0 ? n : A1.MaxRows; }
                    break;
                case XlDirection.xlToLeft:
                    if (st.Has(r, c) && c > 1 && st.Has(r, c - 1)) { while (c > 1 && st.Has(r, c - 1)) c--; }
                    else { int n = st.NextInRow(r, c, -1); c = n > 0 ? n : 1; }
                    break;
                case XlDirection.xlToRight:
                    if (st.Has(r, c) && c < A1.MaxCols && st.Has(r, c + 1)) { while (c < A1.MaxCols && st.Has(r, c + 1)) c++; }
                    else { int n = st.NextInRow(r, c, 1); c = n > 0 ? n : A1.MaxCols; }
                    break;
                default: throw Errors.Com("End method of Range class failed");
            }
            return CellAt(r, c);
        }

        public Range__Address Address => new Range__Address(this);

        public string get_Address(object RowAbsolute = null, object ColumnAbsolute = null, XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1,
            object External = null, object RelativeTo = null)
        {
            bool ra = CellValue.IsMissing(RowAbsolute) || Convert.ToBoolean(RowAbsolute, CultureInfo.InvariantCulture);
            bool ca = CellValue.IsMissing(ColumnAbsolute) || Convert.ToBoolean(ColumnAbsolute, CultureInfo.InvariantCulture);
            string body = string.Join(",", Areas.Select(a => ReferenceStyle == XlReferenceStyle.xlR1C1 ? A1.R1C1(a) : A1.Address(a, ra, ca)));
            if (!CellValue.IsMissing(External) && Convert.ToBoolean(External, CultureInfo.InvariantCulture))
                return "[" + Sheet.Book.Name + "]" + Sheet.Name + "!" + body;
            return body;
        }

        public Range CurrentRegion
        {
            get
            {
                var st = Store; var r = First; r = new Rect(r.R1, r.C1, r.R1, r.C1);
                bool grown = true;
                while (grown)
                {
                    grown = false;
                    int c1 = Math.Max(1, r.C1 - 1), c2 = Math.Min(A1.MaxCols, r.C2 + 1);
                    int r1 = Math.Max(1, r.R1 - 1), r2 = Math.Min(A1.MaxRows, r.R2 + 1);
                    if (r.R1 > 1 && st.AnyInRow(r.R1 - 1, c1, c2)) { r.R1--; grown = true; }
                    if (r.R2 < A1.MaxRows && st.AnyInRow(r.R2 + 1, c1, c2)) { r.R2++; grown = true; }
                    if (r.C1 > 1 && st.AnyInCol(r.C1 - 1, r1, r2)) { r.C1--; grown = true; }
                    if (r.C2 < A1.MaxCols && st.AnyInCol(r.C2 + 1, r1, r2)) { r.C2++; grown = true; }
                }
                return Make(r);
            }
        }

        // ------------------------------------------------------------------ values

        public dynamic Value
        {
            get { return ReadValues(false); }
            set { WriteValues(value, true); }
        }

        public dynamic Value2
        {
            get { return ReadValues(true); }
            set { WriteValues(value, true); }
        }

        public void set_Value(object RangeValueDataType = null, object value = null) => WriteValues(value, true);

        public dynamic get_Value(object RangeValueDataType = null) => ReadValues(false);

        object ReadValues(bool v2)
        {
            var f = First;
            Func<object, object> conv = v2 ? (Func<object, object>)CellValue.ForValue2 : CellValue.ForValue;
            if (f.Rows == 1 && f.Cols == 1) return conv(Store.Get(f.R1, f.C1));
            if (f.Count > 50_000_000) throw new OutOfMemoryException("Range too large to read as an array");
            var arr = (object[,])Array.CreateInstance(typeof(object), new[] { f.Rows, f.Cols }, new[] { 1, 1 });
            foreach (var (r, c, v) in Store.CellsIn(f)) arr[r - f.R1 + 1, c - f.C1 + 1] = conv(v);
            return arr;
        }

        /// <summary>Writes a scalar to every cell, or a 2-D array (any lower bound) / 1-D array (one row)
        /// into the cells from the top-left; cells beyond a larger array get #N/A, as in Excel.</summary>
        internal void WriteValues(object value, bool parse)
        {
            if (value is Range src) value = src.ReadValues(false);
            if (value is Array arr && !(value is byte[]))
            {
                var f = First;
                int rows, cols, lr, lc; bool oneD = arr.Rank == 1;
                if (oneD) { rows = 1; cols = arr.Length; lr = 0; lc = arr.GetLowerBound(0); }
                else { rows = arr.GetLength(0); cols = arr.GetLength(1); lr = arr.GetLowerBound(0); lc = arr.GetLowerBound(1); }
                for (int i = 0; i < f.Rows; i++)
                    for (int j = 0; j < f.Cols; j++)
                    {
                        int si = rows == 1 ? 0 : i, sj = cols == 1 ? 0 : j;
                        object v;
                        if (si >= rows || sj >= cols) v = CellError.NA;
                        else v = oneD ? arr.GetValue(lc + sj) : arr.GetValue(lr + si, lc + sj);
                        Sheet.WriteCell(f.R1 + i, f.C1 + j, v, parse);
                    }
            }
            else
            {
                foreach (var a in Areas)
                {
                    if (a.Count > 5_000_000 && CellValue.Normalize(value, false) == null)
                    { foreach (var (r, c, _) in Store.CellsIn(a)) Store.Set(r, c, null); continue; }
                    if (a.Count > 5_000_000) throw Errors.Com("Not enough memory");
                    for (int r = a.R1; r <= a.R2; r++)
                        for (int c = a.C1; c <= a.C2; c++) Sheet.WriteCell(r, c, value, parse);
                }
            }
            Sheet.RaiseChange(this);
        }

        public dynamic Text
        {
            get
            {
                var f = First;
                if (f.Rows == 1 && f.Cols == 1) return CellValue.Text(Store.Get(f.R1, f.C1));
                string first = null; bool same = true;
                for (int r = f.R1; r <= f.R2 && same; r++)
                    for (int c = f.C1; c <= f.C2 && same; c++)
                    {
                        string t = CellValue.Text(Store.Get(r, c));
                        if (first == null) first = t; else if (first != t) same = false;
                        if (f.Count > 100000) { same = false; }
                    }
                return same ? first : null;
            }
        }

        public int CopyFromRecordset(object Data, object MaxRows = null, object MaxColumns = null)
        {
            int maxRows = CellValue.IsMissing(MaxRows) ? int.MaxValue : ToInt(MaxRows);
            int maxCols = CellValue.IsMissing(MaxColumns) ? int.MaxValue : ToInt(MaxColumns);
            var table = RecordsetReader.Read(Data, maxRows);
            int r = First.R1, n = 0;
            foreach (var row in table.Rows)
            {
                for (int j = 0; j < row.Length && j < maxCols; j++) Sheet.WriteCell(r, First.C1 + j, row[j], false);
                r++; n++;
            }
            if (n > 0) Sheet.RaiseChange(Make(new Rect(First.R1, First.C1, First.R1 + n - 1, First.C1 + Math.Max(1, Math.Min(table.Names.Length, maxCols)) - 1)));
            return n;
        }

        // ------------------------------------------------------------------ formats

        public Interior Interior => new Interior(this);
        public Borders Borders => new Borders(this);
        public Validation Validation => new Validation(this);

        public Comment Comment => Store.GetProp(Props.Comment, First.R1, First.C1) as Comment;

        public Comment AddComment(object Text = null)
        {
            if (Comment != null) throw Errors.Com("Application-defined or object-defined error");
            var cm = new Comment(CellAt(First.R1, First.C1), CellValue.IsMissing(Text) ? "" : Convert.ToString(Text, CultureInfo.InvariantCulture));
            Store.SetProp(Props.Comment, new Rect(First.R1, First.C1, First.R1, First.C1), cm);
            Sheet.Changed();
            return cm;
        }

        public void ClearComments() { foreach (var a in Areas) Store.SetProp(Props.Comment, a, null); Sheet.Changed(); }

        public dynamic HorizontalAlignment
        {
            get => UniformProp(Props.HAlign) ?? (int)XlHAlign.xlHAlignGeneral;
            set => SetProp(Props.HAlign, Convert.ToInt32(value));
        }

        public dynamic NumberFormatLocal
        {
            get => UniformProp(Props.NumberFormat) ?? "G/通用格式";
            set => SetProp(Props.NumberFormat, Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        internal void SetProp(string name, object v) { foreach (var a in Areas) Store.SetProp(name, a, v); Sheet.Changed(); }

        internal object UniformProp(string name, Func<Rect, IEnumerable<(int r, int c)>> cellsOf = null)
        {
            object first = null; bool any = false; long seen = 0;
            foreach (var a in Areas)
                foreach (var (r, c) in cellsOf != null ? cellsOf(a) : CellsOfArea(a))
                {
                    var v = Store.GetProp(name, r, c);
                    if (!any) { first = v; any = true; }
                    else if (!Equals(first, v)) return DBNull.Value;
                    if (++seen > 200000) return first;
                }
            return first;
        }

        static IEnumerable<(int, int)> CellsOfArea(Rect a)
        {
            for (int r = a.R1; r <= a.R2; r++) for (int c = a.C1; c <= a.C2; c++) yield return (r, c);
        }

        public dynamic ColumnWidth
        {
            get
            {
                double? w = null;
                for (int c = First.C1; c <= First.C2; c++)
                {
                    double x = Sheet.ColumnWidthOf(c);
                    if (w == null) w = x; else if (w != x) return null;
                }
                return w;
            }
            set
            {
                double w = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                if (w < 0 || w > 255) throw Errors.Com("Unable to set the ColumnWidth property of the Range class");
                foreach (var a in Areas) for (int c = a.C1; c <= a.C2; c++) Sheet.SetColumnWidth(c, w);
                Sheet.Changed();
            }
        }

        /// <summary>Column widths fitted to the longest text in each column (wide characters count double).</summary>
        public dynamic AutoFit()
        {
            if (kind == Kind.Rows) return true;
            foreach (var a in Areas)
            {
                var rect = kind == Kind.Columns ? new Rect(1, a.C1, A1.MaxRows, a.C2) : a;
                var widths = new Dictionary<int, double>();
                foreach (var (r, c, v) in Store.CellsIn(rect))
                {
                    double len = 0; foreach (char ch in CellValue.Text(v)) len += ch > 0x2E80 ? 2 : 1;
                    widths[c] = Math.Max(widths.TryGetValue(c, out double o) ? o : 0, Math.Min(255, len + 0.71));
                }
                foreach (var kv in widths) Sheet.SetColumnWidth(kv.Key, kv.Value);
            }
            Sheet.Changed();
            return true;
        }

        public dynamic BorderAround(object LineStyle = null, XlBorderWeight Weight = XlBorderWeight.xlThin,
            XlColorIndex ColorIndex = XlColorIndex.xlColorIndexAutomatic, object Color = null)
        {
            var b = Borders;
            foreach (var idx in new[] { XlBordersIndex.xlEdgeLeft, XlBordersIndex.xlEdgeTop, XlBordersIndex.xlEdgeBottom, XlBordersIndex.xlEdgeRight })
            {
                var e = b[idx];
                e.LineStyle = CellValue.IsMissing(LineStyle) ? (object)(int)XlLineStyle.xlContinuous : LineStyle;
                e.Weight = (int)Weight;
                if (!CellValue.IsMissing(Color)) e.Color = Color;
            }
            return true;
        }

        // ------------------------------------------------------------------ clearing

        public dynamic Clear()
        {
            foreach (var a in Areas)
            {
                foreach (var (r, c, _) in Store.CellsIn(a)) Store.Set(r, c, null);
                foreach (var p in Store.PropNames(_ => true)) Store.SetProp(p, a, null);
            }
            Sheet.RaiseChange(this);
            return true;
        }

        public dynamic ClearContents()
        {
            foreach (var a in Areas) foreach (var (r, c, _) in Store.CellsIn(a)) Store.Set(r, c, null);
            Sheet.RaiseChange(this);
            return true;
        }

        public dynamic ClearFormats()
        {
            foreach (var a in Areas) foreach (var p in Store.PropNames(Props.IsFormat)) Store.SetProp(p, a, null);
            Sheet.Changed();
            return true;
        }

        // ------------------------------------------------------------------ selection

        public dynamic Select()
        {
            if (Sheet.Application.ActiveSheetInternal != Sheet) throw Errors.Com("Select method of Range class failed");
            Sheet.SetSelection(this, CellAt(First.R1, First.C1));
            return true;
        }

        public dynamic Activate()
        {
            if (Sheet.Application.ActiveSheetInternal != Sheet) throw Errors.Com("Activate method of Range class failed");
            var sel = Sheet.SelectionRange;
            if (First.Count == 1 && Areas.Count == 1 && sel != null && sel.Areas.Any(a => a.Contains(First.R1, First.C1)))
                Sheet.SetActiveCellOnly(this);
            else
                Sheet.SetSelection(this, CellAt(First.R1, First.C1));
            return true;
        }

        // ------------------------------------------------------------------ clipboard

        public dynamic Copy(object Destination = null)
        {
            var clip = Clip.Take(this, false);
            if (CellValue.IsMissing(Destination)) { Sheet.Application.Clipboard = clip; return true; }
            clip.PasteTo((Range)Destination, XlPasteType.xlPasteAll);
            return true;
        }

        public dynamic Cut(object Destination = null)
        {
            var clip = Clip.Take(this, true);
            if (CellValue.IsMissing(Destination)) { Sheet.Application.Clipboard = clip; return true; }
            clip.PasteTo((Range)Destination, XlPasteType.xlPasteAll);
            return true;
        }

        public dynamic PasteSpecial(XlPasteType Paste = XlPasteType.xlPasteAll, XlPasteSpecialOperation Operation = XlPasteSpecialOperation.xlPasteSpecialOperationNone,
            object SkipBlanks = null, object Transpose = null)
        {
            var clip = Sheet.Application.Clipboard;
            if (clip == null) throw Errors.Com("PasteSpecial method of Range class failed");
            bool skip = !CellValue.IsMissing(SkipBlanks) && Convert.ToBoolean(SkipBlanks);
            bool transpose = !CellValue.IsMissing(Transpose) && Convert.ToBoolean(Transpose);
            var dest = clip.PasteTo(this, Paste, skip, transpose);
            if (Sheet.Application.ActiveSheetInternal == Sheet) Sheet.SetSelection(dest, dest.ItemAt(1, 1));
            return true;
        }

        // ------------------------------------------------------------------ structure

        public dynamic Delete(object Shift = null)
        {
            var a = First;
            if (a.IsEntireRows) Sheet.DeleteRows(a.R1, a.R2);
            else if (a.IsEntireColumns) Sheet.DeleteColumns(a.C1, a.C2);
            else
            {
                bool left = !CellValue.IsMissing(Shift) && Convert.ToInt32(Shift) == (int)XlDeleteShiftDirection.xlShiftToLeft;
                Sheet.ShiftCells(a, left ? 0 : -a.Rows, left ? -a.Cols : 0);
            }
            Sheet.RaiseChange(this);
            return true;
        }

        public dynamic Insert(object Shift = null, object CopyOrigin = null)
        {
            var a = First;
            if (a.IsEntireRows) Sheet.InsertRows(a.R1, a.Rows);
            else if (a.IsEntireColumns) Sheet.InsertColumns(a.C1, a.Cols);
            else
            {
                bool right = !CellValue.IsMissing(Shift) && Convert.ToInt32(Shift) == (int)XlInsertShiftDirection.xlShiftToRight;
                Sheet.ShiftCells(a, right ? 0 : a.Rows, right ? a.Cols : 0);
            }
            Sheet.RaiseChange(this);
            return true;
        }

        // ------------------------------------------------------------------ search

        /// <summary>Finds the first cell after After (default: the top-left cell, which is looked at last)
        /// whose text contains What (LookAt xlPart, the default) or equals it (xlWhole); null if none.</summary>
        public Range Find(object What, object After = null, object LookIn = null, object LookAt = null, object SearchOrder = null,
            XlSearchDirection SearchDirection = XlSearchDirection.xlNext, object MatchCase = null, object MatchByte = null, object SearchFormat = null)
        {
            string what = Convert.ToString(What is Range wr ? wr.ReadValues(false) : What, CultureInfo.InvariantCulture) ?? "";
            bool whole = !CellValue.IsMissing(LookAt) && Convert.ToInt32(LookAt) == (int)XlLookAt.xlWhole;
            bool matchCase = !CellValue.IsMissing(MatchCase) && Convert.ToBoolean(MatchCase);
            bool byCols = !CellValue.IsMissing(SearchOrder) && Convert.ToInt32(SearchOrder) == (int)XlSearchOrder.xlByColumns;
            var cells = new List<(int r, int c, object v)>();
            foreach (var a in Areas) cells.AddRange(Store.CellsIn(a));
            cells.Sort((x, y) => byCols ? (x.c != y.c ? x.c.CompareTo(y.c) : x.r.CompareTo(y.r)) : (x.r != y.r ? x.r.CompareTo(y.r) : x.c.CompareTo(y.c)));
            if (SearchDirection == XlSearchDirection.xlPrevious) cells.Reverse();
            var after = CellValue.IsMissing(After) ? CellAt(First.R1, First.C1) : (Range)After;
            int ar = after.Row, ac = after.Column;
            Func<(int r, int c, object v), bool> isAfter = x =>
            {
                int k1 = byCols ? x.c : x.r, k2 = byCols ? x.r : x.c, a1 = byCols ? ac : ar, a2 = byCols ? ar : ac;
                int cmp = k1 != a1 ? k1.CompareTo(a1) : k2.CompareTo(a2);
                return SearchDirection == XlSearchDirection.xlPrevious ? cmp < 0 : cmp > 0;
            };
            var ordered = cells.Where(isAfter).Concat(cells.Where(x => !isAfter(x)));
            var cmpType = matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            foreach (var x in ordered)
            {
                string t = CellValue.Text(x.v);
                if (whole ? string.Equals(t, what, cmpType) : t.IndexOf(what, cmpType) >= 0) return CellAt(x.r, x.c);
            }
            return null;
        }

        // ------------------------------------------------------------------ enumeration

        public IEnumerator GetEnumerator()
        {
            foreach (var a in Areas)
            {
                if (kind == Kind.Rows) { for (int r = a.R1; r <= a.R2; r++) yield return Make(new Rect(r, a.C1, r, a.C2)); }
                else if (kind == Kind.Columns) { for (int c = a.C1; c <= a.C2; c++) yield return Make(new Rect(a.R1, c, a.R2, c)); }
                else
                {
                    for (int r = a.R1; r <= a.R2; r++)
                        for (int c = a.C1; c <= a.C2; c++) yield return CellAt(r, c);
                }
            }
        }

        // ------------------------------------------------------------------ late-bound method forms

        /// <summary>Lets End(dir), Address(r, c, ...), Offset(r, c), Resize(r, c) and Item(r, c) be called as
        /// methods through dynamic, as COM allows for indexed properties.</summary>
        public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
        {
            object Arg(int i) => i < args.Length ? args[i] : null;
            switch (binder.Name)
            {
                case "End": result = get_End((XlDirection)Convert.ToInt32(Arg(0))); return true;
                case "Address":
                    result = get_Address(Arg(0), Arg(1), Arg(2) == null || Arg(2) is System.Reflection.Missing ? XlReferenceStyle.xlA1 : (XlReferenceStyle)Convert.ToInt32(Arg(2)), Arg(3), Arg(4));
                    return true;
                case "Offset": result = get_Offset(Arg(0), Arg(1)); return true;
                case "Resize": result = get_Resize(Arg(0), Arg(1)); return true;
                case "Item": result = ItemAt(Arg(0), Arg(1)); return true;
            }
            result = null; return false;
        }

        public override string ToString() => "Range " + Sheet.Name + "!" + get_Address(false, false);
    }

    /// <summary>Range.Offset[r, c].</summary>
    public sealed class Range__Offset
    {
        readonly Range owner; internal Range__Offset(Range r) { owner = r; }
        public Range this[object RowOffset = null, object ColumnOffset = null] => owner.get_Offset(RowOffset, ColumnOffset);
    }

    /// <summary>Range.Resize[rows, cols].</summary>
    public sealed class Range__Resize
    {
        readonly Range owner; internal Range__Resize(Range r) { owner = r; }
        public Range this[object RowSize = null, object ColumnSize = null] => owner.get_Resize(RowSize, ColumnSize);
    }

    /// <summary>Range.End[direction].</summary>
    public sealed class Range__End
    {
        readonly Range owner; internal Range__End(Range r) { owner = r; }
        public Range this[XlDirection Direction] => owner.get_End(Direction);
    }

    /// <summary>Range.Item[r, c].</summary>
    public sealed class Range__Item
    {
        readonly Range owner; internal Range__Item(Range r) { owner = r; }
        public dynamic this[object RowIndex, object ColumnIndex = null]
        {
            get { return owner.ItemAt(RowIndex, ColumnIndex); }
            set { owner.ItemAt(RowIndex, ColumnIndex).Value = value; }
        }
    }

    /// <summary>Range.Address: Address[rowAbs, colAbs, ...] or the bare property, which reads as the absolute
    /// address ("$A$1") and compares by text.</summary>
    public sealed class Range__Address
    {
        readonly Range owner; internal Range__Address(Range r) { owner = r; }
        public string this[object RowAbsolute = null, object ColumnAbsolute = null, XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1,
            object External = null, object RelativeTo = null] => owner.get_Address(RowAbsolute, ColumnAbsolute, ReferenceStyle, External, RelativeTo);
        public override string ToString() => owner.get_Address();
        public static implicit operator string(Range__Address a) => a?.ToString();
        public override bool Equals(object obj) => obj != null && obj.ToString() == ToString();
        public override int GetHashCode() => ToString().GetHashCode();
        public static bool operator ==(Range__Address a, Range__Address b) => (string)a == (string)b;
        public static bool operator !=(Range__Address a, Range__Address b) => !(a == b);
        public static bool operator ==(Range__Address a, string b) => (string)a == b;
        public static bool operator !=(Range__Address a, string b) => !(a == b);
        public static bool operator ==(string a, Range__Address b) => a == (string)b;
        public static bool operator !=(string a, Range__Address b) => !(a == b);
        public static string operator +(Range__Address a, string b) => (string)a + b;
        public static string operator +(string a, Range__Address b) => a + (string)b;
    }

    /// <summary>Worksheet.Range[cell1, cell2].</summary>
    public sealed class Worksheet__Range
    {
        readonly Worksheet owner; internal Worksheet__Range(Worksheet w) { owner = w; }
        public Range this[object Cell1, object Cell2 = null] => owner.get_Range(Cell1, Cell2);
    }
}
