// Stand-in for Excel/VSTO in this project: host-side helpers of the Excel stand-in - the clipboard of
// Range.Copy/Cut, reading an ADODB recordset (through dynamic) or a DataTable, and workbook files.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Interop.Excel;

namespace OfficeStandIn
{
    /// <summary>What Range.Copy/Cut put on the clipboard: the values and cell properties, relative to the top-left.</summary>
    internal sealed class Clip
    {
        public Worksheet Source;
        public bool IsCut;
        public List<Rect> SourceAreas;
        public int Rows, Cols;
        public bool EntireColumns;
        public readonly List<(int dr, int dc, object v)> Values = new List<(int, int, object)>();
        public readonly Dictionary<string, List<(int dr, int dc, object v)>> CellProps = new Dictionary<string, List<(int, int, object)>>();
        public readonly Dictionary<string, List<(Rect rel, object v)>> LayerProps = new Dictionary<string, List<(Rect, object)>>();
        public readonly Dictionary<int, double> Widths = new Dictionary<int, double>();

        public static Clip Take(Range range, bool cut)
        {
            var areas = range.Areas;
            var parts = new List<(Rect src, int offR, int offC)>();
            if (areas.Count == 1) parts.Add((areas[0], 0, 0));
            else if (areas.All(a => a.C1 == areas[0].C1 && a.C2 == areas[0].C2))
            {
                int off = 0; foreach (var a in areas.OrderBy(a => a.R1)) { parts.Add((a, off, 0)); off += a.Rows; }
            }
            else if (areas.All(a => a.R1 == areas[0].R1 && a.R2 == areas[0].R2))
            {
                int off = 0; foreach (var a in areas.OrderBy(a => a.C1)) { parts.Add((a, 0, off)); off += a.Cols; }
            }
            else throw Errors.Com("This action won't work on multiple selections.");

            var clip = new Clip { Source = range.Sheet, IsCut = cut, SourceAreas = areas.ToList() };
            clip.Rows = parts.Max(p => p.offR + p.src.Rows);
            clip.Cols = parts.Max(p => p.offC + p.src.Cols);
            clip.EntireColumns = areas.Count == 1 && areas[0].IsEntireColumns;
            var st = range.Store;
            foreach (var (src, offR, offC) in parts)
            {
                foreach (var (r, c, v) in st.CellsIn(src)) clip.Values.Add((r - src.R1 + offR, c - src.C1 + offC, v));
                foreach (var name in st.PropNames(_ => true))
                {
                    var p = st.Prop(name);
                    if (p == null) continue;
                    foreach (var (rect, v) in p.LayersIn(src).Select(kv => (kv.Key, kv.Value)))
                        Add(clip.LayerProps, name, (new Rect(rect.R1 - src.R1 + offR + 1, rect.C1 - src.C1 + offC + 1, rect.R2 - src.R1 + offR + 1, rect.C2 - src.C1 + offC + 1), v));
                    foreach (var kv in p.CellsIn(src))
                    {
                        int r = (int)(kv.Key >> 15), c = (int)(kv.Key & 0x7FFF);
                        Add(clip.CellProps, name, (r - src.R1 + offR, c - src.C1 + offC, kv.Value));
                    }
                }
                if (clip.EntireColumns)
                    for (int c = src.C1; c <= src.C2; c++)
                        if (st.ColumnWidths.TryGetValue(c, out double w)) clip.Widths[c - src.C1 + offC] = w;
            }
            return clip;
        }

        static void Add<T>(Dictionary<string, List<T>> d, string k, T v)
        {
            if (!d.TryGetValue(k, out var l)) d[k] = l = new List<T>();
            l.Add(v);
        }

        /// <summary>Pastes at the top-left cell of dest; returns the pasted range.</summary>
        public Range PasteTo(Range dest, XlPasteType type, bool skipBlanks = false, bool transpose = false)
        {
            var ws = dest.Sheet;
            int r0 = dest.Row, c0 = dest.Column;
            int rows = transpose ? Cols : Rows, cols = transpose ? Rows : Cols;
            var d = new Rect(r0, c0, r0 + rows - 1, c0 + cols - 1);
            if (!d.InSheet || r0 + rows - 1 > A1.MaxRows || c0 + cols - 1 > A1.MaxCols)
                throw Errors.Com("Microsoft Excel can't paste data here: the copy area and paste area aren't the same size.");
            Func<int, int, (int r, int c)> map = (dr, dc) => transpose ? (r0 + dc, c0 + dr) : (r0 + dr, c0 + dc);

            bool vals = type == XlPasteType.xlPasteAll || type == XlPasteType.xlPasteValues || type == XlPasteType.xlPasteValuesAndNumberFormats;
            bool fmts = type == XlPasteType.xlPasteAll || type == XlPasteType.xlPasteFormats;
            bool comments = type == XlPasteType.xlPasteAll || type == XlPasteType.xlPasteComments;
            bool validation = type == XlPasteType.xlPasteAll;
            bool widths = type == XlPasteType.xlPasteColumnWidths || (type == XlPasteType.xlPasteAll && EntireColumns);
            Func<string, bool> wanted = n => n == Props.Comment ? comments : n == Props.Validation ? validation
                : (fmts || (type == XlPasteType.xlPasteValuesAndNumberFormats && n == Props.NumberFormat));

            var st = ws.Store;
            if (IsCut)
            {
                foreach (var a in SourceAreas)
                {
                    foreach (var (r, c, _) in Source.Store.CellsIn(a)) Source.Store.Set(r, c, null);
                    foreach (var p in Source.Store.PropNames(_ => true)) Source.Store.SetProp(p, a, null);
                }
            }
            if (vals)
            {
                if (!skipBlanks) foreach (var (r, c, _) in st.CellsIn(d)) st.Set(r, c, null);
                foreach (var (dr, dc, v) in Values) { var (r, c) = map(dr, dc); st.Set(r, c, v); }
            }
            var names = new HashSet<string>(CellProps.Keys.Concat(LayerProps.Keys).Concat(st.PropNames(_ => true)));
            foreach (var name in names.Where(wanted))
            {
                if (!skipBlanks) st.SetProp(name, d, null);
                if (LayerProps.TryGetValue(name, out var layers))
                    foreach (var (rel, v) in layers)
                    {
                        var (ra, ca) = map(rel.R1 - 1, rel.C1 - 1); var (rb, cb) = map(rel.R2 - 1, rel.C2 - 1);
                        st.SetProp(name, new Rect(ra, ca, rb, cb), v);
                    }
                if (CellProps.TryGetValue(name, out var cells))
                    foreach (var (dr, dc, v) in cells)
                    {
                        var (r, c) = map(dr, dc);
                        object val = v is Comment cm ? cm.CloneFor(new Range(ws, new Rect(r, c, r, c))) : v;
                        st.SetProp(name, new Rect(r, c, r, c), val);
                    }
            }
            if (widths) foreach (var kv in Widths) ws.SetColumnWidth(c0 + kv.Key, kv.Value);
            var res = new Range(ws, d);
            if (IsCut && Source != ws) Source.RaiseChange(new Range(Source, SourceAreas));
            ws.RaiseChange(res);
            return res;
        }
    }

    /// <summary>Rows read from an ADODB recordset (reached only through dynamic), a DataTable, a DataView or an IDataReader.</summary>
    internal sealed class RecordTable
    {
        public string[] Names = new string[0];
        public List<object[]> Rows = new List<object[]>();
    }

    internal static class RecordsetReader
    {
        public static RecordTable Read(object data, int maxRows)
        {
            var t = new RecordTable();
            switch (data)
            {
                case null: throw Errors.Com("CopyFromRecordset method of Range class failed");
                case DataTable dt: return FromTable(dt, maxRows);
                case DataView dv: return FromTable(dv.ToTable(), maxRows);
                case DataSet ds when ds.Tables.Count > 0: return FromTable(ds.Tables[0], maxRows);
                case IDataReader rd:
                    t.Names = Enumerable.Range(0, rd.FieldCount).Select(rd.GetName).ToArray();
                    while (t.Rows.Count < maxRows && rd.Read()) { var row = new object[rd.FieldCount]; rd.GetValues(row); t.Rows.Add(row); }
                    return t;
            }
            dynamic rs = data;
            dynamic fields = rs.Fields;
            int n = (int)fields.Count;
            t.Names = new string[n];
            for (int i = 0; i < n; i++) t.Names[i] = Convert.ToString(Field(fields, i).Name);
            while (t.Rows.Count < maxRows && !(bool)rs.EOF)
            {
                var row = new object[n];
                for (int i = 0; i < n; i++) row[i] = (object)Field(fields, i).Value;
                t.Rows.Add(row);
                rs.MoveNext();
            }
            return t;
        }

        static dynamic Field(dynamic fields, int i)
        {
            try { return fields[i]; }
            catch (RuntimeBinderException) { return fields.Item(i); }
        }

        static RecordTable FromTable(DataTable dt, int maxRows)
        {
            var t = new RecordTable { Names = dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray() };
            foreach (DataRow r in dt.Rows) { if (t.Rows.Count >= maxRows) break; if (r.RowState != DataRowState.Deleted) t.Rows.Add(r.ItemArray); }
            return t;
        }
    }

    /// <summary>Reads and writes workbooks: .csv/.txt as text, otherwise a plain .xlsx holding the cell values.</summary>
    internal static class WorkbookFile
    {
        public static XlFileFormat FormatOf(string path)
        {
            switch (Path.GetExtension(path).ToLowerInvariant())
            {
                case ".csv": return XlFileFormat.xlCSV;
                case ".txt": return XlFileFormat.xlCurrentPlatformText;
                case ".xlsm": return XlFileFormat.xlOpenXMLWorkbookMacroEnabled;
                case ".xlam": return XlFileFormat.xlOpenXMLAddIn;
                case ".xla": return XlFileFormat.xlAddIn;
                case ".xls": return XlFileFormat.xlExcel8;
                default: return XlFileFormat.xlOpenXMLWorkbook;
            }
        }

        public static string ExtensionOf(XlFileFormat f)
        {
            switch (f)
            {
                case XlFileFormat.xlCSV: return ".csv";
                case XlFileFormat.xlCurrentPlatformText: case XlFileFormat.xlTextWindows: case XlFileFormat.xlTextMSDOS:
                case XlFileFormat.xlUnicodeText: case XlFileFormat.xlTextPrinter: return ".txt";
                case XlFileFormat.xlOpenXMLWorkbookMacroEnabled: return ".xlsm";
                case XlFileFormat.xlExcel8: return ".xls";
                default: return ".xlsx";
            }
        }

        static bool IsText(XlFileFormat f) => ExtensionOf(f) == ".csv" || ExtensionOf(f) == ".txt";

        public static void Save(Workbook wb, string path, XlFileFormat fmt)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            if (IsText(fmt))
            {
                var ws = (Worksheet)wb.ActiveSheet;
                char sep = fmt == XlFileFormat.xlCSV ? ',' : '\t';
                var sb = new StringBuilder();
                var used = ws.UsedRange; var u = used.First;
                for (int r = 1; r <= u.R2; r++)
                {
                    for (int c = 1; c <= u.C2; c++)
                    {
                        if (c > 1) sb.Append(sep);
                        string t = CellValue.Text(ws.Store.Get(r, c));
                        if (t.IndexOfAny(new[] { sep, '"', '\n', '\r' }) >= 0) t = "\"" + t.Replace("\"", "\"\"") + "\"";
                        sb.Append(t);
                    }
                    sb.Append("\r\n");
                }
                File.WriteAllText(path, sb.ToString(), fmt == XlFileFormat.xlUnicodeText ? Encoding.Unicode : new UTF8Encoding(true));
                return;
            }
            XNamespace ns = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
            XNamespace rel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
            XNamespace pr = "http://schemas.openxmlformats.org/package/2006/relationships";
            using (var fs = File.Create(path))
            using (var zip = new ZipArchive(fs, ZipArchiveMode.Create))
            {
                void Write(string name, XDocument doc)
                {
                    using (var s = zip.CreateEntry(name).Open()) doc.Save(s);
                }
                XNamespace ct = "http://schemas.openxmlformats.org/package/2006/content-types";
                var types = new XElement(ct + "Types",
                    new XElement(ct + "Default", new XAttribute("Extension", "rels"), new XAttribute("ContentType", "application/vnd.openxmlformats-package.relationships+xml")),
                    new XElement(ct + "Default", new XAttribute("Extension", "xml"), new XAttribute("ContentType", "application/xml")),
                    new XElement(ct + "Override", new XAttribute("PartName", "/xl/workbook.xml"), new XAttribute("ContentType", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml")));
                for (int i = 1; i <= wb.SheetList.Count; i++)
                    types.Add(new XElement(ct + "Override", new XAttribute("PartName", "/xl/worksheets/sheet" + i + ".xml"), new XAttribute("ContentType", "application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml")));
                Write("[Content_Types].xml", new XDocument(types));
                Write("_rels/.rels", new XDocument(new XElement(pr + "Relationships",
                    new XElement(pr + "Relationship", new XAttribute("Id", "rId1"), new XAttribute("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument"), new XAttribute("Target", "xl/workbook.xml")))));
                var sheetsEl = new XElement(ns + "sheets");
                var wbRels = new XElement(pr + "Relationships");
                for (int i = 1; i <= wb.SheetList.Count; i++)
                {
                    sheetsEl.Add(new XElement(ns + "sheet", new XAttribute("name", wb.SheetList[i - 1].Name), new XAttribute("sheetId", i), new XAttribute(rel + "id", "rId" + i)));
                    wbRels.Add(new XElement(pr + "Relationship", new XAttribute("Id", "rId" + i), new XAttribute("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet"), new XAttribute("Target", "worksheets/sheet" + i + ".xml")));
                }
                Write("xl/workbook.xml", new XDocument(new XElement(ns + "workbook", new XAttribute(XNamespace.Xmlns + "r", rel), sheetsEl)));
                Write("xl/_rels/workbook.xml.rels", new XDocument(wbRels));
                for (int i = 1; i <= wb.SheetList.Count; i++)
                {
                    var ws = wb.SheetList[i - 1];
                    var data = new XElement(ns + "sheetData");
                    XElement rowEl = null; int curRow = 0;
                    foreach (var (r, c, v) in ws.Store.CellsIn(new Rect(1, 1, A1.MaxRows, A1.MaxCols)))
                    {
                        if (r != curRow) { rowEl = new XElement(ns + "row", new XAttribute("r", r)); data.Add(rowEl); curRow = r; }
                        var cell = new XElement(ns + "c", new XAttribute("r", A1.ColName(c) + r));
                        switch (v)
                        {
                            case double d: cell.Add(new XElement(ns + "v", d.ToString("R", CultureInfo.InvariantCulture))); break;
                            case DateTime dt: cell.Add(new XElement(ns + "v", dt.ToOADate().ToString("R", CultureInfo.InvariantCulture))); break;
                            case bool b: cell.Add(new XAttribute("t", "b"), new XElement(ns + "v", b ? "1" : "0")); break;
                            case CellError e: cell.Add(new XAttribute("t", "e"), new XElement(ns + "v", e.Text)); break;
                            default: cell.Add(new XAttribute("t", "inlineStr"), new XElement(ns + "is", new XElement(ns + "t", new XAttribute(XNamespace.Xml + "space", "preserve"), CellValue.Text(v)))); break;
                        }
                        rowEl.Add(cell);
                    }
                    Write("xl/worksheets/sheet" + i + ".xml", new XDocument(new XElement(ns + "worksheet", data)));
                }
            }
        }

        public static void Load(Workbook wb, string path)
        {
            var fmt = FormatOf(path);
            if (IsText(fmt))
            {
                var ws = wb.AddSheet(0, Path.GetFileNameWithoutExtension(path).Length <= 31 ? Path.GetFileNameWithoutExtension(path) : null);
                char sep = fmt == XlFileFormat.xlCSV ? ',' : '\t';
                string text = File.ReadAllText(path);
                int r = 1;
                foreach (var row in ParseDelimited(text, sep))
                {
                    for (int c = 0; c < row.Count && c < A1.MaxCols; c++) ws.WriteCell(r, c + 1, row[c], true);
                    if (++r > A1.MaxRows) break;
                }
                return;
            }
            using (var zip = ZipFile(path))
            {
                XNamespace ns = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
                XNamespace rel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
                XDocument Doc(string name) { var e = zip.GetEntry(name); if (e == null) return null; using (var s = e.Open()) return XDocument.Load(s); }
                var shared = new List<string>();
                var sst = Doc("xl/sharedStrings.xml");
                if (sst != null) foreach (var si in sst.Root.Elements(ns + "si")) shared.Add(string.Concat(si.Descendants(ns + "t").Select(t => t.Value)));
                var rels = Doc("xl/_rels/workbook.xml.rels");
                var targets = rels?.Root.Elements().ToDictionary(e => (string)e.Attribute("Id"), e => (string)e.Attribute("Target")) ?? new Dictionary<string, string>();
                var book = Doc("xl/workbook.xml") ?? throw Errors.Com("The file format or file extension is not valid.");
                foreach (var sh in book.Root.Element(ns + "sheets").Elements(ns + "sheet"))
                {
                    var ws = wb.AddSheet(wb.SheetList.Count, (string)sh.Attribute("name"));
                    string target = targets.TryGetValue((string)sh.Attribute(rel + "id") ?? "", out var t) ? t : null;
                    if (target == null) continue;
                    target = target.StartsWith("/") ? target.Substring(1) : "xl/" + target;
                    var sd = Doc(target);
                    if (sd == null) continue;
                    foreach (var c in sd.Descendants(ns + "c"))
                    {
                        if (!A1.TryParse((string)c.Attribute("r"), out _, out var at)) continue;
                        string type = (string)c.Attribute("t") ?? "n";
                        string v = (string)c.Element(ns + "v");
                        object val;
                        switch (type)
                        {
                            case "s": val = v == null ? null : shared[int.Parse(v, CultureInfo.InvariantCulture)]; break;
                            case "inlineStr": val = string.Concat(c.Descendants(ns + "t").Select(x => x.Value)); break;
                            case "str": val = v; break;
                            case "b": val = v == "1"; break;
                            case "e": val = v == "#N/A" ? (object)CellError.NA : v; break;
                            default: val = v == null ? null : (object)double.Parse(v, CultureInfo.InvariantCulture); break;
                        }
                        ws.Store.Set(at[0].R1, at[0].C1, CellValue.Normalize(val, false));
                    }
                }
                if (wb.SheetList.Count > 0) wb.active = wb.SheetList[0];
            }
        }

        static ZipArchive ZipFile(string path)
        {
            try { return new ZipArchive(File.OpenRead(path), ZipArchiveMode.Read); }
            catch (InvalidDataException) { throw Errors.Com("Excel cannot open the file '" + Path.GetFileName(path) + "' because the file format or file extension is not valid."); }
        }

        internal static IEnumerable<List<string>> ParseDelimited(string text, char sep)
        {
            var row = new List<string>(); var cell = new StringBuilder(); bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char ch = text[i];
                if (quoted)
                {
                    if (ch == '"') { if (i + 1 < text.Length && text[i + 1] == '"') { cell.Append('"'); i++; } else quoted = false; }
                    else cell.Append(ch);
                }
                else if (ch == '"' && cell.Length == 0) quoted = true;
                else if (ch == sep) { row.Add(cell.ToString()); cell.Clear(); }
                else if (ch == '\r' || ch == '\n')
                {
                    if (ch == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
                    row.Add(cell.ToString()); cell.Clear(); yield return row; row = new List<string>();
                }
                else cell.Append(ch);
            }
            if (cell.Length > 0 || row.Count > 0) { row.Add(cell.ToString()); yield return row; }
        }
    }
}
