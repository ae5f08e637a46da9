// Stand-in for Excel/VSTO in this project: Excel's pivot caches and pivot tables (shown in the sheet as
// rows grouped by the first text field with the sums of the numeric fields), and charts/shapes (charts and
// pictures placed on the sheet, kept as a list with their position and size in points).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using OfficeStandIn;

namespace Microsoft.Office.Interop.Excel
{
    public class PivotCaches : IEnumerable
    {
        readonly Workbook book;
        readonly List<PivotCache> list = new List<PivotCache>();
        internal PivotCaches(Workbook b) { book = b; }

        public int Count => list.Count;
        public PivotCache this[object Index] => list[Convert.ToInt32(Index) - 1];

        public PivotCache Create(XlPivotTableSourceType SourceType, object SourceData = null, object Version = null)
        {
            var pc = new PivotCache(book, SourceType, CellValue.IsMissing(SourceData) ? null : SourceData);
            list.Add(pc);
            return pc;
        }

        public IEnumerator GetEnumerator() => list.ToList().GetEnumerator();
    }

    public class PivotCache
    {
        readonly Workbook book;
        internal PivotCache(Workbook b, XlPivotTableSourceType type, object sourceData) { book = b; SourceType = type; SourceData = sourceData; }

        public XlPivotTableSourceType SourceType { get; }
        public dynamic SourceData { get; set; }
        /// <summary>An ADODB recordset (read through dynamic) or a DataTable; its rows are read when a table is made.</summary>
        public dynamic Recordset { get; set; }
        public dynamic Connection { get; set; }
        public XlCmdType CommandType { get; set; } = XlCmdType.xlCmdSql;
        public dynamic CommandText { get; set; }
        public int RecordCount { get; private set; }

        /// <summary>Makes a pivot table at TableDestination (a Range or an address such as "PIVOT!R1C1").
        /// A cache fed only by Connection/CommandText (ODBC) has no rows here: the table is left empty.</summary>
        public PivotTable CreatePivotTable(object TableDestination, object TableName = null, object ReadData = null, object DefaultVersion = null)
        {
            Range dest = TableDestination as Range;
            if (dest == null)
                dest = book.ResolveReference(Convert.ToString(TableDestination, CultureInfo.InvariantCulture), (Worksheet)book.ActiveSheet);
            string name = CellValue.IsMissing(TableName) ? "PivotTable" + (dest.Sheet.PivotCount + 1) : Convert.ToString(TableName, CultureInfo.InvariantCulture);
            var table = ReadSource();
            RecordCount = table?.Rows.Count ?? 0;
            var pt = new PivotTable(this, name, dest.ItemAt(1, 1), table);
            dest.Sheet.PivotCount++;
            pt.RefreshTable();
            return pt;
        }

        RecordTable ReadSource()
        {
            object rs = Recordset;
            if (rs != null) return RecordsetReader.Read(rs, int.MaxValue, true);
            if (SourceData is Range src)
            {
                var f = src.First; var t = new RecordTable();
                t.Names = Enumerable.Range(f.C1, f.Cols).Select(c => CellValue.Text(src.Store.Get(f.R1, c))).ToArray();
                for (int r = f.R1 + 1; r <= f.R2; r++)
                    t.Rows.Add(Enumerable.Range(f.C1, f.Cols).Select(c => src.Store.Get(r, c)).ToArray());
                return t;
            }
            return null;
        }
    }

    public class PivotTable
    {
        readonly PivotCache cache;
        readonly Range dest;
        readonly RecordTable data;

        internal PivotTable(PivotCache c, string name, Range destination, RecordTable table) { cache = c; Name = name; dest = destination; data = table; }

        public string Name { get; set; }
        public Range TableRange1 { get; private set; }
        public PivotCache PivotCache() => cache;
        /// <summary>The field grouped in rows, and the fields summed (filled in by RefreshTable).</summary>
        public string RowField { get; private set; }
        public string[] DataFields { get; private set; } = new string[0];

        static bool IsNumber(object v) => v is double || v is float || v is decimal || v is int || v is long || v is short || v is byte;

        /// <summary>Writes the table: a header row ("Row Labels", "Sum of X" ...), one row per distinct value of
        /// the row field (sorted, numbers first), and a "Grand Total" row.</summary>
        public bool RefreshTable()
        {
            var ws = dest.Sheet; int r0 = dest.Row, c0 = dest.Column;
            if (TableRange1 != null) TableRange1.ClearContents();
            if (data == null || data.Names.Length == 0) { TableRange1 = dest; return true; }
            int n = data.Names.Length;
            Func<int, bool> numeric = i => data.Rows.Any(r => r[i] != null && !(r[i] is DBNull)) && data.Rows.All(r => r[i] == null || r[i] is DBNull || IsNumber(r[i]));
            int rowField = Enumerable.Range(0, n).FirstOrDefault(i => !numeric(i));
            var sums = Enumerable.Range(0, n).Where(i => i != rowField && numeric(i)).ToList();
            bool count = sums.Count == 0;
            if (count) sums = new List<int> { n > 1 ? (rowField == 0 ? 1 : 0) : rowField };
            RowField = data.Names[rowField];
            DataFields = sums.Select(i => (count ? "Count of " : "Sum of ") + data.Names[i]).ToArray();

            var groups = new Dictionary<object, double[]>();
            var total = new double[sums.Count];
            foreach (var row in data.Rows)
            {
                object key = row[rowField] == null || row[rowField] is DBNull ? "(blank)" : CellValue.Normalize(row[rowField], false);
                if (!groups.TryGetValue(key, out var acc)) groups[key] = acc = new double[sums.Count];
                for (int j = 0; j < sums.Count; j++)
                {
                    object v = row[sums[j]];
                    double x = count ? (v == null || v is DBNull ? 0 : 1) : (v == null || v is DBNull ? 0 : Convert.ToDouble(v, CultureInfo.InvariantCulture));
                    acc[j] += x; total[j] += x;
                }
            }
            var keys = groups.Keys.OrderBy(k => k is double ? 0 : k is string s && s == "(blank)" ? 2 : 1)
                                  .ThenBy(k => k is double d ? d : 0).ThenBy(k => CellValue.Text(k), StringComparer.CurrentCulture).ToList();
            ws.WriteCell(r0, c0, "Row Labels", false);
            for (int j = 0; j < sums.Count; j++) ws.WriteCell(r0, c0 + 1 + j, DataFields[j], false);
            int r = r0 + 1;
            foreach (var k in keys)
            {
                ws.WriteCell(r, c0, k, false);
                for (int j = 0; j < sums.Count; j++) ws.WriteCell(r, c0 + 1 + j, groups[k][j], false);
                r++;
            }
            ws.WriteCell(r, c0, "Grand Total", false);
            for (int j = 0; j < sums.Count; j++) ws.WriteCell(r, c0 + 1 + j, total[j], false);
            TableRange1 = new Range(ws, new Rect(r0, c0, r, c0 + sums.Count));
            ws.Changed();
            return true;
        }
    }

    public class Shapes : IEnumerable
    {
        readonly Worksheet sheet;
        readonly List<Shape> list = new List<Shape>();
        internal Shapes(Worksheet s) { sheet = s; }

        public int Count => list.Count;
        public Shape this[object Index] => Index is string s ? list.First(x => x.Name == s) : list[Convert.ToInt32(Index) - 1];

        public Shape AddChart2(object Style = null, object XlChartType = null, object Left = null, object Top = null, object Width = null,
            object Height = null, object NewLayout = null)
        {
            var chart = new Chart(sheet) { ChartType = CellValue.IsMissing(XlChartType) ? global::Microsoft.Office.Interop.Excel.XlChartType.xlColumnClustered : (global::Microsoft.Office.Interop.Excel.XlChartType)Convert.ToInt32(XlChartType) };
            var sh = new Shape(sheet, "Chart " + (list.Count + 1), chart);
            list.Add(sh);
            sheet.Changed();
            return sh;
        }

        /// <summary>A picture from Filename at (Left, Top) in points; a Width or Height of -1 takes the image's
        /// own size (pixels at its resolution). LinkToFile and SaveWithDocument change nothing here.</summary>
        public Shape AddPicture(string Filename, object LinkToFile, object SaveWithDocument, object Left, object Top, object Width = null, object Height = null)
        {
            if (!System.IO.File.Exists(Filename)) throw Errors.Com("The specified file wasn't found.");
            double w, h;
            try
            {
                using (var img = System.Drawing.Image.FromFile(Filename))
                {
                    w = img.Width * 72.0 / (img.HorizontalResolution > 0 ? img.HorizontalResolution : 96);
                    h = img.Height * 72.0 / (img.VerticalResolution > 0 ? img.VerticalResolution : 96);
                }
            }
            catch (Exception ex) when (ex is OutOfMemoryException || ex is ArgumentException)
            {
                throw Errors.Com("Unable to get the AddPicture property of the Shapes class");
            }
            double Num(object o, double own) { double d = CellValue.IsMissing(o) ? -1 : Convert.ToDouble(o, CultureInfo.InvariantCulture); return d < 0 ? own : d; }
            var sh = new Shape(sheet, "Picture " + (++pictures), null)
            {
                Left = Num(Left, 0), Top = Num(Top, 0), Width = Num(Width, w), Height = Num(Height, h),
                HostPictureFile = System.IO.Path.GetFullPath(Filename),
            };
            list.Add(sh);
            sheet.Changed();
            return sh;
        }

        int pictures;

        internal void Remove(Shape sh) { list.Remove(sh); sheet.Changed(); }

        public IEnumerator GetEnumerator() => list.ToList().GetEnumerator();
    }

    public class Shape
    {
        readonly Worksheet sheet;
        internal Shape(Worksheet s, string name, Chart chart) { sheet = s; Name = name; Chart = chart; }
        public string Name { get; set; }
        public Chart Chart { get; }
        public double Left { get; set; }
        public double Top { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        /// <summary>Host-only: the picture's file (AddPicture).</summary>
        public string HostPictureFile { get; internal set; }

        public void Delete()
        {
            if (sheet.Application.ActiveChart == Chart && Chart != null) sheet.Application.ActiveChart = null;
            sheet.Shapes.Remove(this);
        }
        /// <summary>Selecting a chart's shape makes it Application.ActiveChart.</summary>
        public dynamic Select(object Replace = null)
        {
            sheet.Application.ActiveChart = Chart;
            return true;
        }
    }

    public class Chart
    {
        internal Chart(Worksheet s) { Parent = s; }
        public dynamic Parent { get; }
        public XlChartType ChartType { get; set; }
        /// <summary>The range last given to SetSourceData.</summary>
        public Range HostSourceData { get; private set; }
        public void SetSourceData(Range Source, object PlotBy = null) { HostSourceData = Source; ((Worksheet)Parent).Changed(); }
    }
}
