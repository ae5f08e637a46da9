// Stand-in for Excel/VSTO in this project: Excel's pivot caches and pivot tables (empty until fields are
// placed, as Excel makes them), and charts/shapes (charts and pictures placed on the sheet, kept as a list
// with their position and size in points).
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
        public dynamic Recordset { get; set; }
        public dynamic Connection { get; set; }
        public XlCmdType CommandType { get; set; } = XlCmdType.xlCmdSql;
        public dynamic CommandText { get; set; }

        /// <summary>Makes a pivot table on this cache at TableDestination (a Range or an address such as "PIVOT!R1C1").
        /// As in Excel it stays empty until fields are placed, so nothing is written to the sheet.</summary>
        public PivotTable CreatePivotTable(object TableDestination, object TableName = null, object ReadData = null, object DefaultVersion = null)
        {
            Range dest = TableDestination as Range;
            if (dest == null)
                dest = book.ResolveReference(Convert.ToString(TableDestination, CultureInfo.InvariantCulture), (Worksheet)book.ActiveSheet);
            string name = CellValue.IsMissing(TableName) ? "PivotTable" + (dest.Sheet.Pivots.Count + 1) : Convert.ToString(TableName, CultureInfo.InvariantCulture);
            var pt = new PivotTable(this, name, dest.ItemAt(1, 1));
            dest.Sheet.Pivots.Add(pt);
            return pt;
        }
    }

    public class PivotTable
    {
        readonly PivotCache cache;
        internal PivotTable(PivotCache c, string name, Range destination) { cache = c; Name = name; TableRange1 = destination; }

        public string Name { get; set; }
        /// <summary>The table's cells: the destination cell while no field is placed.</summary>
        public Range TableRange1 { get; }
        public PivotCache PivotCache() => cache;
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
