// Stand-in for Excel/VSTO in this project: cell formatting objects of Excel (Interior, Borders, Border),
// comments and data validation, stored as cell properties of the in-memory sheet; and a sheet's hyperlinks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using OfficeStandIn;

namespace OfficeStandIn
{
    internal static class Props
    {
        public const string Comment = "Comment", Validation = "Validation", HAlign = "HAlign", NumberFormat = "NumberFormat",
            InteriorColor = "Interior.Color", InteriorPattern = "Interior.Pattern";
        public static bool IsFormat(string name) => name != Comment && name != Validation;

        /// <summary>Excel's default 56-colour palette (ColorIndex 1..56), as BGR colour numbers.</summary>
        public static readonly int[] Palette = BuildPalette();
        static int[] BuildPalette()
        {
            int[] rgb = {
                0x000000,0xFFFFFF,0xFF0000,0x00FF00,0x0000FF,0xFFFF00,0xFF00FF,0x00FFFF,0x800000,0x008000,0x000080,0x808000,
                0x800080,0x008080,0xC0C0C0,0x808080,0x9999FF,0x993366,0xFFFFCC,0xCCFFFF,0x660066,0xFF8080,0x0066CC,0xCCCCFF,
                0x000080,0xFF00FF,0xFFFF00,0x00FFFF,0x800080,0x800000,0x008080,0x0000FF,0x00CCFF,0xCCFFFF,0xCCFFCC,0xFFFF99,
                0x99CCFF,0xFF99CC,0xCC99FF,0xFFCC99,0x3366FF,0x33CCCC,0x99CC00,0xFFCC00,0xFF9900,0xFF6600,0x666699,0x969696,
                0x003366,0x339966,0x003300,0x333300,0x993300,0x993366,0x333399,0x333333 };
            return rgb.Select(x => ((x >> 16) & 0xFF) | (x & 0xFF00) | ((x & 0xFF) << 16)).ToArray();
        }
    }
}

namespace Microsoft.Office.Interop.Excel
{
    public class Interior
    {
        readonly Range range;
        internal Interior(Range r) { range = r; }

        /// <summary>The fill colour (BGR number, read back as a double); 16777215 when the cells have no fill.</summary>
        public dynamic Color
        {
            get
            {
                var v = range.UniformProp(Props.InteriorColor);
                if (v is DBNull) return v;
                return v == null ? 16777215.0 : Convert.ToDouble(v, CultureInfo.InvariantCulture);
            }
            set
            {
                range.SetProp(Props.InteriorColor, Convert.ToDouble(value, CultureInfo.InvariantCulture));
                range.SetProp(Props.InteriorPattern, (int)XlPattern.xlPatternSolid);
            }
        }

        public dynamic ColorIndex
        {
            get
            {
                var v = range.UniformProp(Props.InteriorColor);
                if (v is DBNull) return v;
                if (v == null) return (int)XlColorIndex.xlColorIndexNone;
                int i = Array.IndexOf(Props.Palette, (int)Convert.ToDouble(v, CultureInfo.InvariantCulture));
                return i >= 0 ? i + 1 : (int)XlColorIndex.xlColorIndexNone;
            }
            set
            {
                int i = Convert.ToInt32(value, CultureInfo.InvariantCulture);
                // 0 is taken as no fill too: the add-in clears the panel's colours with ColorIndex = 0.
                if (i == 0 || i == (int)XlColorIndex.xlColorIndexNone || i == (int)XlColorIndex.xlColorIndexAutomatic) { Pattern = (int)XlPattern.xlPatternNone; return; }
                if (i < 1 || i > 56) throw Errors.Com("Unable to set the ColorIndex property of the Interior class");
                Color = Props.Palette[i - 1];
            }
        }

        public dynamic Pattern
        {
            get { var v = range.UniformProp(Props.InteriorPattern); return v ?? (int)XlPattern.xlPatternNone; }
            set
            {
                int p = Convert.ToInt32(value, CultureInfo.InvariantCulture);
                if (p == (int)XlPattern.xlPatternNone) { range.SetProp(Props.InteriorColor, null); range.SetProp(Props.InteriorPattern, null); }
                else range.SetProp(Props.InteriorPattern, p);
            }
        }
    }

    /// <summary>One border of a range. Borders are kept as the left and top edge of each cell, so the right
    /// edge of A1 is the left edge of B1.</summary>
    public class Border
    {
        readonly Range range; readonly XlBordersIndex index;
        internal Border(Range r, XlBordersIndex i) { range = r; index = i; }

        IEnumerable<(string edge, Rect rect)> Parts()
        {
            foreach (var a in range.Areas)
            {
                switch (index)
                {
                    case XlBordersIndex.xlEdgeLeft: yield return ("BL", new Rect(a.R1, a.C1, a.R2, a.C1)); break;
                    case XlBordersIndex.xlEdgeRight: if (a.C2 < A1.MaxCols) yield return ("BL", new Rect(a.R1, a.C2 + 1, a.R2, a.C2 + 1)); break;
                    case XlBordersIndex.xlEdgeTop: yield return ("BT", new Rect(a.R1, a.C1, a.R1, a.C2)); break;
                    case XlBordersIndex.xlEdgeBottom: if (a.R2 < A1.MaxRows) yield return ("BT", new Rect(a.R2 + 1, a.C1, a.R2 + 1, a.C2)); break;
                    case XlBordersIndex.xlInsideVertical: if (a.C2 > a.C1) yield return ("BL", new Rect(a.R1, a.C1 + 1, a.R2, a.C2)); break;
                    case XlBordersIndex.xlInsideHorizontal: if (a.R2 > a.R1) yield return ("BT", new Rect(a.R1 + 1, a.C1, a.R2, a.C2)); break;
                }
            }
        }

        object Read(string attr, object none)
        {
            object first = null; bool any = false;
            foreach (var (edge, rect) in Parts())
            {
                long n = 0;
                for (int r = rect.R1; r <= rect.R2 && n < 100000; r++)
                    for (int c = rect.C1; c <= rect.C2 && n < 100000; c++, n++)
                    {
                        var v = range.Store.GetProp(edge + "." + attr, r, c);
                        if (!any) { first = v; any = true; } else if (!Equals(first, v)) return DBNull.Value;
                    }
            }
            return first ?? none;
        }

        void Write(string attr, object v)
        {
            foreach (var (edge, rect) in Parts()) range.Store.SetProp(edge + "." + attr, rect, v);
            range.Sheet.Changed();
        }

        public dynamic LineStyle
        {
            get => Read("LineStyle", (int)XlLineStyle.xlLineStyleNone);
            set
            {
                int s = Convert.ToInt32(value, CultureInfo.InvariantCulture);
                Write("LineStyle", s == (int)XlLineStyle.xlLineStyleNone ? null : (object)s);
            }
        }

        public dynamic Color
        {
            get => Read("Color", 0.0);
            set => Write("Color", Convert.ToDouble(value, CultureInfo.InvariantCulture));
        }

        public dynamic Weight
        {
            get => Read("Weight", (int)XlBorderWeight.xlThin);
            set => Write("Weight", Convert.ToInt32(value, CultureInfo.InvariantCulture));
        }
    }

    public class Borders : IEnumerable
    {
        readonly Range range;
        internal Borders(Range r) { range = r; }
        static readonly XlBordersIndex[] all = { XlBordersIndex.xlEdgeLeft, XlBordersIndex.xlEdgeTop, XlBordersIndex.xlEdgeBottom,
            XlBordersIndex.xlEdgeRight, XlBordersIndex.xlInsideVertical, XlBordersIndex.xlInsideHorizontal };

        public Border this[XlBordersIndex Index] => new Border(range, Index);
        public int Count => all.Length;

        public dynamic LineStyle
        {
            get { object v = null; foreach (var i in all) { var x = (object)this[i].LineStyle; if (v == null) v = x; else if (!Equals(v, x)) return DBNull.Value; } return v; }
            set { foreach (var i in all) this[i].LineStyle = value; }
        }

        public dynamic Color
        {
            get => this[XlBordersIndex.xlEdgeLeft].Color;
            set { foreach (var i in all) this[i].Color = value; }
        }

        public dynamic Weight
        {
            get => this[XlBordersIndex.xlEdgeLeft].Weight;
            set { foreach (var i in all) this[i].Weight = value; }
        }

        public IEnumerator GetEnumerator() { foreach (var i in all) yield return this[i]; }
    }

    public class Comment
    {
        string text;
        internal Comment(Range parent, string text) { Parent = parent; this.text = text ?? ""; }

        public Range Parent { get; }
        public bool Visible { get; set; }
        public string Author { get; set; } = Environment.UserName;

        /// <summary>Text() reads the comment; Text(s) replaces it; Text(s, start) inserts at start (1-based),
        /// Text(s, start, true) overwrites from start.</summary>
        public string Text(object Text = null, object Start = null, object Overwrite = null)
        {
            if (!CellValue.IsMissing(Text))
            {
                string s = Convert.ToString(Text, CultureInfo.InvariantCulture) ?? "";
                if (CellValue.IsMissing(Start)) text = s;
                else
                {
                    int at = Math.Max(0, Math.Min(text.Length, Convert.ToInt32(Start) - 1));
                    bool over = !CellValue.IsMissing(Overwrite) && Convert.ToBoolean(Overwrite);
                    text = over ? text.Substring(0, at) + s + (at + s.Length < text.Length ? text.Substring(at + s.Length) : "")
                                : text.Insert(at, s);
                }
                Parent.Sheet.Changed();
            }
            return text;
        }

        public void Delete() => Parent.ClearComments();

        internal Comment CloneFor(Range cell) => new Comment(cell, text) { Visible = Visible, Author = Author };
    }

    public class Validation
    {
        internal sealed class Rule
        {
            public XlDVType Type; public int Operator; public string Formula1;
        }

        readonly Range range;
        internal Validation(Range r) { range = r; }

        Rule First => range.Store.GetProp(Props.Validation, range.Row, range.Column) as Rule;
        Rule Need => First ?? throw Errors.Com("Application-defined or object-defined error");

        public void Add(XlDVType Type, object AlertStyle = null, object Operator = null, object Formula1 = null, object Formula2 = null)
        {
            foreach (var a in range.Areas)
                if (a.Count <= 100000)
                    for (int r = a.R1; r <= a.R2; r++)
                        for (int c = a.C1; c <= a.C2; c++)
                            if (range.Store.GetProp(Props.Validation, r, c) != null) throw Errors.Com("Application-defined or object-defined error");
            var rule = new Rule
            {
                Type = Type,
                Operator = CellValue.IsMissing(Operator) ? (int)XlFormatConditionOperator.xlBetween : Convert.ToInt32(Operator),
                Formula1 = CellValue.IsMissing(Formula1) ? null : Convert.ToString(Formula1, CultureInfo.InvariantCulture),
            };
            if (Type == XlDVType.xlValidateList && string.IsNullOrEmpty(rule.Formula1)) throw Errors.Com("Application-defined or object-defined error");
            range.SetProp(Props.Validation, rule);
        }

        public void Delete() => range.SetProp(Props.Validation, null);

        public int Type => (int)Need.Type;
        public int Operator => Need.Operator;

        /// <summary>Host-only: the choices of a list validation on the first cell ("a,b" or a range reference
        /// like "=Sheet!$A$1:$A$9"), or null when the cell has no list validation.</summary>
        public string[] HostListItems()
        {
            var rule = First;
            if (rule == null || rule.Type != XlDVType.xlValidateList || rule.Formula1 == null) return null;
            string f = rule.Formula1.Trim();
            if (f.StartsWith("="))
            {
                try
                {
                    var src = range.Sheet.Book.ResolveReference(f.Substring(1), range.Sheet);
                    var list = new List<string>();
                    foreach (Range c in src.Cells) { string t = (string)c.Text; if (t.Length > 0) list.Add(t); if (list.Count > 1000) break; }
                    return list.ToArray();
                }
                catch (Exception) { return new string[0]; }
            }
            return f.Split(',').Select(x => x.Trim()).ToArray();
        }
    }

    /// <summary>Worksheet.Hyperlinks: the links of the sheet, one per anchor cell (a new one replaces the old).</summary>
    public class Hyperlinks : IEnumerable
    {
        readonly Worksheet sheet;
        readonly List<Hyperlink> list = new List<Hyperlink>();
        internal Hyperlinks(Worksheet s) { sheet = s; }

        public int Count => list.Count;

        /// <summary>Links the top-left cell of Anchor; TextToDisplay is written into that cell (read as typed
        /// input); without it an empty cell shows the address.</summary>
        public dynamic Add(object Anchor, string Address, object SubAddress = null, object ScreenTip = null, object TextToDisplay = null)
        {
            if (!(Anchor is Range anchor) || anchor.Sheet != sheet) throw Errors.Com("Add method of Hyperlinks class failed");
            var cell = anchor.ItemAt(1, 1);
            string Text(object o) => CellValue.IsMissing(o) ? null : Convert.ToString(o, CultureInfo.InvariantCulture);
            var link = new Hyperlink(cell, Address ?? "", Text(SubAddress) ?? "", Text(ScreenTip), Text(TextToDisplay));
            list.RemoveAll(h => h.Range.Row == cell.Row && h.Range.Column == cell.Column);
            list.Add(link);
            string shown = link.TextToDisplay;
            if (shown == null && sheet.Store.Get(cell.Row, cell.Column) == null)
                shown = link.Address.Length > 0 ? link.Address : link.SubAddress;
            if (shown != null) sheet.WriteCell(cell.Row, cell.Column, shown, true);
            sheet.Changed();
            return link;
        }

        public IEnumerator GetEnumerator() => list.ToList().GetEnumerator();
    }

    public class Hyperlink
    {
        internal Hyperlink(Range cell, string address, string subAddress, string screenTip, string text)
        { Range = cell; Address = address; SubAddress = subAddress; ScreenTip = screenTip; TextToDisplay = text; }

        public Range Range { get; }
        public string Name => TextToDisplay ?? (Address.Length > 0 ? Address : SubAddress);
        public string Address { get; set; }
        public string SubAddress { get; set; }
        public string ScreenTip { get; set; }
        public string TextToDisplay { get; set; }
    }
}
