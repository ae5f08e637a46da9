// Stand-in for Excel/VSTO in this project: the host program's in-memory cell store behind the
// Microsoft.Office.Interop.Excel classes (addresses, sparse cells, formats). Host-only helpers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;

namespace OfficeStandIn
{
    /// <summary>A rectangle of cells, 1-based and inclusive.</summary>
    internal struct Rect
    {
        public int R1, C1, R2, C2;
        public Rect(int r1, int c1, int r2, int c2)
        {
            R1 = Math.Min(r1, r2); R2 = Math.Max(r1, r2);
            C1 = Math.Min(c1, c2); C2 = Math.Max(c1, c2);
        }
        public int Rows => R2 - R1 + 1;
        public int Cols => C2 - C1 + 1;
        public long Count => (long)Rows * Cols;
        public bool Contains(int r, int c) => r >= R1 && r <= R2 && c >= C1 && c <= C2;
        public bool IsEntireRows => C1 == 1 && C2 == A1.MaxCols;
        public bool IsEntireColumns => R1 == 1 && R2 == A1.MaxRows;
        public static bool Intersect(Rect a, Rect b, out Rect r)
        {
            r = new Rect(Math.Max(a.R1, b.R1), Math.Max(a.C1, b.C1), Math.Min(a.R2, b.R2), Math.Min(a.C2, b.C2));
            return Math.Max(a.R1, b.R1) <= Math.Min(a.R2, b.R2) && Math.Max(a.C1, b.C1) <= Math.Min(a.C2, b.C2);
        }
        public bool InSheet => R1 >= 1 && C1 >= 1 && R2 <= A1.MaxRows && C2 <= A1.MaxCols;
        public override string ToString() => A1.Address(this, false, false);
    }

    /// <summary>A1-style addresses and the sheet limits (Excel 2007 and later).</summary>
    internal static class A1
    {
        public const int MaxRows = 1048576, MaxCols = 16384;

        public static string ColName(int c)
        {
            var sb = new StringBuilder();
            while (c > 0) { int m = (c - 1) % 26; sb.Insert(0, (char)('A' + m)); c = (c - 1) / 26; }
            return sb.ToString();
        }

        public static int ColNumber(string letters)
        {
            int n = 0;
            foreach (char ch in letters.ToUpperInvariant())
            {
                if (ch < 'A' || ch > 'Z') return -1;
                n = n * 26 + (ch - 'A' + 1);
                if (n > MaxCols) return -1;
            }
            return n;
        }

        public static string Address(Rect r, bool rowAbs, bool colAbs)
        {
            string ra = rowAbs ? "$" : "", ca = colAbs ? "$" : "";
            if (r.IsEntireColumns && !(r.IsEntireRows))
                return ca + ColName(r.C1) + ":" + ca + ColName(r.C2);
            if (r.IsEntireRows && !r.IsEntireColumns)
                return ra + r.R1 + ":" + ra + r.R2;
            if (r.IsEntireRows && r.IsEntireColumns)
                return ra + "1:" + ra + MaxRows;
            string a = ca + ColName(r.C1) + ra + r.R1;
            if (r.Rows == 1 && r.Cols == 1) return a;
            return a + ":" + ca + ColName(r.C2) + ra + r.R2;
        }

        public static string R1C1(Rect r)
        {
            string a = "R" + r.R1 + "C" + r.C1;
            if (r.Rows == 1 && r.Cols == 1) return a;
            return a + ":R" + r.R2 + "C" + r.C2;
        }

        /// <summary>Parses "A1", "$B$3:C4", "A:F", "3:5", "C5", "R1C1", "Sheet1!A1", "'My sheet'!A1:B2",
        /// and comma-separated lists of these. Returns false for anything else.</summary>
        public static bool TryParse(string text, out string sheet, out List<Rect> areas)
        {
            sheet = null; areas = new List<Rect>();
            if (string.IsNullOrWhiteSpace(text)) return false;
            string s = text.Trim();
            if (s.StartsWith("=")) s = s.Substring(1).Trim();
            foreach (string part0 in s.Split(','))
            {
                string part = part0.Trim();
                int bang = part.LastIndexOf('!');
                if (bang >= 0)
                {
                    string sh = part.Substring(0, bang).Trim();
                    if (sh.Length >= 2 && sh[0] == '\'' && sh[sh.Length - 1] == '\'') sh = sh.Substring(1, sh.Length - 2).Replace("''", "'");
                    int rb = sh.LastIndexOf(']');
                    if (rb >= 0) sh = sh.Substring(rb + 1);
                    sheet = sh;
                    part = part.Substring(bang + 1);
                }
                string[] ends = part.Split(':');
                if (ends.Length > 2) return false;
                if (!TryRef(ends[0], out int r1, out int c1, out bool wholeRow1, out bool wholeCol1)) return false;
                int r2 = r1, c2 = c1; bool wholeRow2 = wholeRow1, wholeCol2 = wholeCol1;
                if (ends.Length == 2 && !TryRef(ends[1], out r2, out c2, out wholeRow2, out wholeCol2)) return false;
                if (wholeRow1 != wholeRow2 || wholeCol1 != wholeCol2) return false;
                if ((wholeRow1 || wholeCol1) && ends.Length == 1) return false;
                if (wholeRow1) { c1 = 1; c2 = MaxCols; }
                if (wholeCol1) { r1 = 1; r2 = MaxRows; }
                areas.Add(new Rect(r1, c1, r2, c2));
            }
            return areas.Count > 0;
        }

        static bool TryRef(string t, out int r, out int c, out bool wholeRow, out bool wholeCol)
        {
            r = c = 0; wholeRow = wholeCol = false;
            t = t.Trim().Replace("$", "");
            if (t.Length == 0) return false;
            // R1C1 form
            if ((t[0] == 'R' || t[0] == 'r') && t.Length > 1 && char.IsDigit(t[1]))
            {
                int ci = t.IndexOfAny(new[] { 'C', 'c' });
                if (ci > 1 && int.TryParse(t.Substring(1, ci - 1), out int rr) && int.TryParse(t.Substring(ci + 1), out int cc)
                    && rr >= 1 && rr <= MaxRows && cc >= 1 && cc <= MaxCols)
                { r = rr; c = cc; return true; }
            }
            int i = 0;
            while (i < t.Length && char.IsLetter(t[i])) i++;
            string letters = t.Substring(0, i), digits = t.Substring(i);
            if (letters.Length == 0)
            {
                if (!int.TryParse(digits, NumberStyles.None, CultureInfo.InvariantCulture, out r) || r < 1 || r > MaxRows) return false;
                wholeRow = true; return true;
            }
            c = ColNumber(letters);
            if (c < 1) return false;
            if (digits.Length == 0) { wholeCol = true; return true; }
            if (!int.TryParse(digits, NumberStyles.None, CultureInfo.InvariantCulture, out r) || r < 1 || r > MaxRows) return false;
            return true;
        }
    }

    /// <summary>Excel's error values as stored in a cell (Value returns the CVErr code as an int).</summary>
    internal sealed class CellError
    {
        public readonly int Code; public readonly string Text;
        CellError(int code, string text) { Code = code; Text = text; }
        public static readonly CellError NA = new CellError(-2146826246, "#N/A");
    }

    internal static class Errors
    {
        public static COMException Com(string message) => new COMException(message, unchecked((int)0x800A03EC));
        public static COMException BadIndex() => new COMException("Invalid index. (Exception from HRESULT: 0x8002000B (DISP_E_BADINDEX))", unchecked((int)0x8002000B));
    }

    /// <summary>One format-like property (fill colour, comment, validation, ...) of the cells of a sheet:
    /// values set per cell, or per large rectangle (a "layer"); the most recent setting wins.</summary>
    internal sealed class PropStore
    {
        struct Entry { public object Value; public long Seq; }
        sealed class Layer { public Rect Rect; public object Value; public long Seq; }
        readonly Dictionary<long, Entry> cells = new Dictionary<long, Entry>();
        readonly List<Layer> layers = new List<Layer>();
        static long seq;
        const long LayerThreshold = 20000;

        public static long Key(int r, int c) => ((long)r << 15) | (uint)c;
        static void Unkey(long k, out int r, out int c) { r = (int)(k >> 15); c = (int)(k & 0x7FFF); }

        public object Get(int r, int c)
        {
            Entry best = default(Entry); bool have = cells.TryGetValue(Key(r, c), out best);
            if (!have) best.Seq = -1;
            for (int i = layers.Count - 1; i >= 0; i--)
            {
                var l = layers[i];
                if (l.Seq <= best.Seq) break;
                if (l.Rect.Contains(r, c)) return l.Value;
            }
            return have ? best.Value : null;
        }

        public void Set(Rect rect, object value)
        {
            long s = ++seq;
            if (rect.Count <= LayerThreshold)
            {
                for (int r = rect.R1; r <= rect.R2; r++)
                    for (int c = rect.C1; c <= rect.C2; c++)
                    {
                        if (value == null && layers.Count == 0) cells.Remove(Key(r, c));
                        else cells[Key(r, c)] = new Entry { Value = value, Seq = s };
                    }
            }
            else
            {
                var drop = new List<long>();
                foreach (var kv in cells) { Unkey(kv.Key, out int r, out int c); if (rect.Contains(r, c)) drop.Add(kv.Key); }
                foreach (var k in drop) cells.Remove(k);
                layers.RemoveAll(l => Rect.Intersect(l.Rect, rect, out Rect x) && x.R1 == l.Rect.R1 && x.R2 == l.Rect.R2 && x.C1 == l.Rect.C1 && x.C2 == l.Rect.C2);
                if (value != null || layers.Count > 0) layers.Add(new Layer { Rect = rect, Value = value, Seq = s });
            }
        }

        public bool IsEmpty => cells.Count == 0 && layers.Count == 0;

        /// <summary>Cells of rect whose value is set (per cell), with the value in force.</summary>
        public List<KeyValuePair<long, object>> CellsIn(Rect rect)
        {
            var res = new List<KeyValuePair<long, object>>();
            foreach (var kv in cells)
            {
                Unkey(kv.Key, out int r, out int c);
                if (rect.Contains(r, c)) { var v = Get(r, c); if (v != null) res.Add(new KeyValuePair<long, object>(kv.Key, v)); }
            }
            return res;
        }

        /// <summary>Large rectangles set inside or across rect, clipped to it (in order).</summary>
        public List<KeyValuePair<Rect, object>> LayersIn(Rect rect)
        {
            var res = new List<KeyValuePair<Rect, object>>();
            foreach (var l in layers) if (Rect.Intersect(l.Rect, rect, out Rect x)) res.Add(new KeyValuePair<Rect, object>(x, l.Value));
            return res;
        }

        public Rect? PerCellBounds()
        {
            bool any = false; int r1 = int.MaxValue, c1 = int.MaxValue, r2 = 0, c2 = 0;
            foreach (var kv in cells)
            {
                if (kv.Value.Value == null) continue;
                Unkey(kv.Key, out int r, out int c); any = true;
                r1 = Math.Min(r1, r); c1 = Math.Min(c1, c); r2 = Math.Max(r2, r); c2 = Math.Max(c2, c);
            }
            return any ? new Rect(r1, c1, r2, c2) : (Rect?)null;
        }

        /// <summary>Moves per-cell entries (insert/delete of rows or columns); map returns false to drop.</summary>
        public void Remap(Func<int, int, (bool keep, int r, int c)> map)
        {
            var old = new List<KeyValuePair<long, Entry>>(cells);
            cells.Clear();
            foreach (var kv in old)
            {
                Unkey(kv.Key, out int r, out int c);
                var m = map(r, c);
                if (m.keep) cells[Key(m.r, m.c)] = kv.Value;
            }
        }
    }

    /// <summary>The values of one worksheet: sparse, with sorted row/column indexes for End and CurrentRegion.</summary>
    internal sealed class CellStore
    {
        readonly Dictionary<long, object> values = new Dictionary<long, object>();
        readonly Dictionary<int, List<int>> rowsByCol = new Dictionary<int, List<int>>();
        readonly Dictionary<int, List<int>> colsByRow = new Dictionary<int, List<int>>();
        readonly Dictionary<string, PropStore> props = new Dictionary<string, PropStore>();
        public readonly Dictionary<int, double> ColumnWidths = new Dictionary<int, double>();
        public readonly object Sync;

        public CellStore(object sync) { Sync = sync; }

        public static long Key(int r, int c) => PropStore.Key(r, c);

        public object Get(int r, int c)
        {
            lock (Sync) return values.TryGetValue(Key(r, c), out object v) ? v : null;
        }

        public bool Has(int r, int c) { lock (Sync) return values.ContainsKey(Key(r, c)); }

        public void Set(int r, int c, object v)
        {
            lock (Sync)
            {
                long k = Key(r, c);
                if (v == null)
                {
                    if (values.Remove(k)) { RemoveSorted(rowsByCol, c, r); RemoveSorted(colsByRow, r, c); }
                }
                else
                {
                    if (!values.ContainsKey(k)) { AddSorted(rowsByCol, c, r); AddSorted(colsByRow, r, c); }
                    values[k] = v;
                }
            }
        }

        static void AddSorted(Dictionary<int, List<int>> idx, int key, int x)
        {
            if (!idx.TryGetValue(key, out var list)) idx[key] = list = new List<int>();
            if (list.Count == 0 || list[list.Count - 1] < x) { list.Add(x); return; }
            int i = list.BinarySearch(x);
            if (i < 0) list.Insert(~i, x);
        }

        static void RemoveSorted(Dictionary<int, List<int>> idx, int key, int x)
        {
            if (!idx.TryGetValue(key, out var list)) return;
            int i = list.BinarySearch(x);
            if (i >= 0) list.RemoveAt(i);
            if (list.Count == 0) idx.Remove(key);
        }

        /// <summary>Nearest filled position in a line before (dir -1) or after (dir +1) pos, or 0.</summary>
        int Nearest(Dictionary<int, List<int>> idx, int line, int pos, int dir)
        {
            lock (Sync)
            {
                if (!idx.TryGetValue(line, out var list) || list.Count == 0) return 0;
                int i = list.BinarySearch(pos);
                if (dir > 0) { int j = i >= 0 ? i + 1 : ~i; return j < list.Count ? list[j] : 0; }
                else { int j = i >= 0 ? i - 1 : ~i - 1; return j >= 0 ? list[j] : 0; }
            }
        }

        public int NextInCol(int c, int r, int dir) => Nearest(rowsByCol, c, r, dir);
        public int NextInRow(int r, int c, int dir) => Nearest(colsByRow, r, c, dir);

        bool AnyIn(Dictionary<int, List<int>> idx, int line, int from, int to)
        {
            lock (Sync)
            {
                if (!idx.TryGetValue(line, out var list)) return false;
                int i = list.BinarySearch(from);
                if (i >= 0) return true;
                i = ~i;
                return i < list.Count && list[i] <= to;
            }
        }
        public bool AnyInRow(int r, int c1, int c2) => r >= 1 && r <= A1.MaxRows && AnyIn(colsByRow, r, c1, c2);
        public bool AnyInCol(int c, int r1, int r2) => c >= 1 && c <= A1.MaxCols && AnyIn(rowsByCol, c, r1, r2);

        /// <summary>Filled cells inside rect, row by row.</summary>
        public List<(int r, int c, object v)> CellsIn(Rect rect)
        {
            var res = new List<(int, int, object)>();
            lock (Sync)
            {
                if (rect.Count <= values.Count * 4L)
                {
                    for (int r = rect.R1; r <= rect.R2; r++)
                        for (int c = rect.C1; c <= rect.C2; c++)
                            if (values.TryGetValue(Key(r, c), out object v)) res.Add((r, c, v));
                    return res;
                }
                var rows = new List<int>();
                foreach (var kv in colsByRow) if (kv.Key >= rect.R1 && kv.Key <= rect.R2) rows.Add(kv.Key);
                rows.Sort();
                foreach (int r in rows)
                    foreach (int c in colsByRow[r])
                        if (c >= rect.C1 && c <= rect.C2) res.Add((r, c, values[Key(r, c)]));
            }
            return res;
        }

        public Rect? ValueBounds()
        {
            lock (Sync)
            {
                if (values.Count == 0) return null;
                int r1 = int.MaxValue, r2 = 0, c1 = int.MaxValue, c2 = 0;
                foreach (var kv in colsByRow) { r1 = Math.Min(r1, kv.Key); r2 = Math.Max(r2, kv.Key); }
                foreach (var kv in rowsByCol) { c1 = Math.Min(c1, kv.Key); c2 = Math.Max(c2, kv.Key); }
                return new Rect(r1, c1, r2, c2);
            }
        }

        public int LastRowInCol(int c) { lock (Sync) return rowsByCol.TryGetValue(c, out var l) && l.Count > 0 ? l[l.Count - 1] : 0; }
        public int LastColInRow(int r) { lock (Sync) return colsByRow.TryGetValue(r, out var l) && l.Count > 0 ? l[l.Count - 1] : 0; }

        // ---- properties (fill, borders, comments, validation, alignment, number format) ----

        public object GetProp(string name, int r, int c)
        {
            lock (Sync) return props.TryGetValue(name, out var p) ? p.Get(r, c) : null;
        }

        public void SetProp(string name, Rect rect, object v)
        {
            lock (Sync)
            {
                if (!props.TryGetValue(name, out var p)) { if (v == null) return; props[name] = p = new PropStore(); }
                p.Set(rect, v);
            }
        }

        public IEnumerable<string> PropNames(Func<string, bool> filter)
        {
            lock (Sync) { var l = new List<string>(); foreach (var k in props.Keys) if (filter(k)) l.Add(k); return l; }
        }

        public PropStore Prop(string name) { lock (Sync) return props.TryGetValue(name, out var p) ? p : null; }

        public Rect? PropBounds()
        {
            lock (Sync)
            {
                Rect? b = null;
                foreach (var p in props.Values) { var pb = p.PerCellBounds(); if (pb.HasValue) b = b.HasValue ? Union(b.Value, pb.Value) : pb; }
                return b;
            }
        }

        public static Rect Union(Rect a, Rect b) => new Rect(Math.Min(a.R1, b.R1), Math.Min(a.C1, b.C1), Math.Max(a.R2, b.R2), Math.Max(a.C2, b.C2));

        /// <summary>Moves every cell (values and per-cell properties); map returns keep=false to drop a cell.</summary>
        public void Remap(Func<int, int, (bool keep, int r, int c)> map)
        {
            lock (Sync)
            {
                var old = new List<KeyValuePair<long, object>>(values);
                values.Clear(); rowsByCol.Clear(); colsByRow.Clear();
                foreach (var kv in old)
                {
                    int r = (int)(kv.Key >> 15), c = (int)(kv.Key & 0x7FFF);
                    var m = map(r, c);
                    if (m.keep) Set(m.r, m.c, kv.Value);
                }
                foreach (var p in props.Values) p.Remap(map);
            }
        }
    }

    /// <summary>Conversions between .NET values and what an Excel cell holds.</summary>
    internal static class CellValue
    {
        /// <summary>What a cell stores for a value written by code: numbers as double, "" and DBNull as empty.
        /// With parse=true a string is read as Excel reads typed input ("12" becomes 12, "'12" stays text).</summary>
        public static object Normalize(object v, bool parse)
        {
            switch (v)
            {
                case null: return null;
                case DBNull _: return null;
                case System.Reflection.Missing _: return null;
                case string s:
                    if (s.Length == 0) return null;
                    if (!parse) return s;
                    if (s[0] == '\'') return s.Length > 1 ? s.Substring(1) : null;
                    if (LooksNumeric(s) && double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double d)) return d;
                    if (string.Equals(s, "TRUE", StringComparison.OrdinalIgnoreCase)) return true;
                    if (string.Equals(s, "FALSE", StringComparison.OrdinalIgnoreCase)) return false;
                    return s;
                case char ch: return ch.ToString();
                case bool _: return v;
                case DateTime _: return v;
                case CellError _: return v;
                case double _: return v;
                case float f: return (double)f;
                case decimal m: return (double)m;
                case byte _: case sbyte _: case short _: case ushort _: case int _: case uint _: case long _: case ulong _:
                    return Convert.ToDouble(v, CultureInfo.InvariantCulture);
                case TimeSpan ts: return ts.TotalDays;
                case Guid g: return g.ToString("B").ToUpperInvariant();
                case byte[] _: return null;
                default: return v.ToString();
            }
        }

        static bool LooksNumeric(string s)
        {
            s = s.Trim();
            if (s.Length == 0 || s.Length > 40) return false;
            int i = 0; bool digits = false;
            if (s[i] == '+' || s[i] == '-') i++;
            while (i < s.Length && char.IsDigit(s[i]) && s[i] < 128) { i++; digits = true; }
            if (i < s.Length && s[i] == '.') { i++; while (i < s.Length && char.IsDigit(s[i]) && s[i] < 128) { i++; digits = true; } }
            if (!digits) return false;
            if (i < s.Length && (s[i] == 'e' || s[i] == 'E'))
            {
                i++; if (i < s.Length && (s[i] == '+' || s[i] == '-')) i++;
                bool ed = false; while (i < s.Length && char.IsDigit(s[i]) && s[i] < 128) { i++; ed = true; }
                if (!ed) return false;
            }
            return i == s.Length;
        }

        /// <summary>Range.Value of one cell.</summary>
        public static object ForValue(object stored) => stored is CellError e ? (object)e.Code : stored;

        /// <summary>Range.Value2 of one cell: dates as serial numbers.</summary>
        public static object ForValue2(object stored)
        {
            if (stored is DateTime dt) return dt.ToOADate();
            return ForValue(stored);
        }

        /// <summary>Range.Text of one cell (General format).</summary>
        public static string Text(object stored)
        {
            switch (stored)
            {
                case null: return "";
                case string s: return s;
                case bool b: return b ? "TRUE" : "FALSE";
                case CellError e: return e.Text;
                case DateTime dt: return dt.TimeOfDay == TimeSpan.Zero ? dt.ToString("yyyy/M/d", CultureInfo.InvariantCulture) : dt.ToString("yyyy/M/d H:mm", CultureInfo.InvariantCulture);
                case double d: return General(d);
                default: return Convert.ToString(stored, CultureInfo.InvariantCulture);
            }
        }

        public static string General(double d)
        {
            if (d == Math.Floor(d) && Math.Abs(d) < 1e11) return d.ToString("0", CultureInfo.InvariantCulture);
            double a = Math.Abs(d);
            if (a >= 1e11 || (a < 1e-9 && a > 0)) return d.ToString("0.#####E+00", CultureInfo.InvariantCulture);
            string s = d.ToString("G10", CultureInfo.InvariantCulture);
            if (s.Contains("E")) s = d.ToString("0.#########", CultureInfo.InvariantCulture);
            return s;
        }

        public static bool IsMissing(object o) => o == null || o is System.Reflection.Missing;
    }
}
