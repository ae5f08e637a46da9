// Stand-in for Excel/VSTO in this project: the VBA project of a workbook (Microsoft.Vbe.Interop, reached as
// Workbook.VBProject): VBProject.VBComponents with VBComponent and CodeModule. A code module is a plain in-memory
// list of text lines; nothing here runs VBA. The project declares _CodeModule and vbext_ComponentType itself
// (PelnoVia/src/Microsoft/Vbe/Interop), so component types are taken and given as their numbers
// (1 standard module, 2 class module, 3 form, 11 ActiveX designer, 100 document).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using OfficeStandIn;

namespace Microsoft.Vbe.Interop
{
    public class VBProject
    {
        internal VBProject()
        {
            VBComponents = new VBComponents();
            VBComponents.List.Add(new VBComponent(VBComponents, "ThisWorkbook", VBComponents.Document));
        }

        public VBComponents VBComponents { get; }
    }

    public class VBComponents : IEnumerable
    {
        internal const int StdModule = 1, ClassModule = 2, MSForm = 3, ActiveXDesigner = 11, Document = 100;
        internal readonly List<VBComponent> List = new List<VBComponent>();
        internal VBComponents() { }

        public int Count => List.Count;

        /// <summary>A component by name (any case) or by 1-based position.</summary>
        public VBComponent Item(object Index)
        {
            if (Index is string name)
                return List.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase)) ?? throw Errors.BadIndex();
            int i = Convert.ToInt32(Index, CultureInfo.InvariantCulture);
            if (i < 1 || i > List.Count) throw Errors.BadIndex();
            return List[i - 1];
        }

        /// <summary>A new empty module named Module1, Class1 or UserForm1 (the first free number). As in the VBE,
        /// document modules and designers cannot be added this way.</summary>
        public VBComponent Add(object ComponentType)
        {
            int type = Convert.ToInt32(ComponentType, CultureInfo.InvariantCulture);
            string stem;
            switch (type)
            {
                case StdModule: stem = "Module"; break;
                case ClassModule: stem = "Class"; break;
                case MSForm: stem = "UserForm"; break;
                default: throw new System.Runtime.InteropServices.COMException("Invalid procedure call or argument", unchecked((int)0x800A0005));
            }
            int n = 1;
            while (List.Any(c => string.Equals(c.Name, stem + n, StringComparison.OrdinalIgnoreCase))) n++;
            var comp = new VBComponent(this, stem + n, type);
            List.Add(comp);
            return comp;
        }

        /// <summary>Removes a module of this project; the document module (ThisWorkbook) cannot be removed.</summary>
        public void Remove(VBComponent VBComponent)
        {
            if (VBComponent == null || !List.Contains(VBComponent) || VBComponent.Type == Document)
                throw new System.Runtime.InteropServices.COMException("Invalid procedure call or argument", unchecked((int)0x800A0005));
            List.Remove(VBComponent);
        }

        public IEnumerator GetEnumerator() => List.ToList().GetEnumerator();
    }

    public class VBComponent
    {
        readonly VBComponents owner;
        string name;
        internal VBComponent(VBComponents o, string n, int type) { owner = o; name = n; Type = type; CodeModule = new CodeModule(this); }

        /// <summary>The vbext_ComponentType number (see the file header).</summary>
        public int Type { get; }
        public CodeModule CodeModule { get; }

        /// <summary>A valid VBA identifier (letter first, letters/digits/_, at most 31) not used by another component.</summary>
        public string Name
        {
            get => name;
            set
            {
                string v = value ?? "";
                if (!Regex.IsMatch(v, @"^[A-Za-z\p{L}][A-Za-z0-9_\p{L}]{0,30}$"))
                    throw new System.Runtime.InteropServices.COMException("Invalid property value", unchecked((int)0x800A017C));
                if (owner.List.Any(c => c != this && string.Equals(c.Name, v, StringComparison.OrdinalIgnoreCase)))
                    throw new System.Runtime.InteropServices.COMException("Name conflicts with existing module, project, or object library", unchecked((int)0x800A8018));
                name = v;
            }
        }
    }

    /// <summary>The text of one module as a list of lines (1-based, as the VBE counts them).</summary>
    public class CodeModule
    {
        readonly VBComponent component;
        internal readonly List<string> Text = new List<string>();
        internal CodeModule(VBComponent c) { component = c; }

        static readonly Regex Procedure = new Regex(
            @"^[ \t]*((Public|Private|Friend)[ \t]+)?(Static[ \t]+)?(Sub|Function|Property[ \t]+(Get|Let|Set))[ \t]+\w",
            RegexOptions.IgnoreCase);

        /// <summary>The component's name (setting it renames the component).</summary>
        public string Name { get => component.Name; set => component.Name = value; }

        public int CountOfLines => Text.Count;

        /// <summary>Lines before the first procedure (all lines when there is none).</summary>
        public int CountOfDeclarationLines
        {
            get
            {
                int i = Text.FindIndex(l => Procedure.IsMatch(l));
                return i < 0 ? Text.Count : i;
            }
        }

        static List<string> Split(string s)
        {
            var lines = Regex.Split(s ?? "", "\r\n|\n|\r").ToList();
            if (lines.Count > 0 && lines[lines.Count - 1].Length == 0) lines.RemoveAt(lines.Count - 1);
            return lines;
        }

        /// <summary>Inserts the text after the declaration lines, ahead of the first procedure.</summary>
        public void AddFromString(string String) => Text.InsertRange(CountOfDeclarationLines, Split(String));

        /// <summary>Lines[StartLine, Count]: Count lines from StartLine, joined with CR LF.</summary>
        public CodeModule__Lines Lines => new CodeModule__Lines(this);

        internal string get_Lines(int StartLine, int Count)
        {
            if (StartLine < 1 || Count < 0) throw BadArgument();
            if (StartLine > Text.Count) return "";
            return string.Join("\r\n", Text.Skip(StartLine - 1).Take(Count));
        }

        /// <summary>Removes Count lines from StartLine; later lines move up.</summary>
        public void DeleteLines(int StartLine, int Count = 1)
        {
            if (StartLine < 1 || Count < 0 || StartLine - 1 + Count > Text.Count) throw BadArgument();
            Text.RemoveRange(StartLine - 1, Count);
        }

        /// <summary>Searches from (StartLine, StartColumn) to (EndLine, EndColumn), 1-based; EndLine or EndColumn
        /// of -1 (or 0) means the end. On a match the four positions are set to the found text (EndColumn is the
        /// column after its last character) and true is returned. PatternSearch reads *, ?, # and [..] as VBA's
        /// Like does.</summary>
        public bool Find(string Target, ref int StartLine, ref int StartColumn, ref int EndLine, ref int EndColumn,
            bool WholeWord = false, bool MatchCase = false, bool PatternSearch = false)
        {
            if (string.IsNullOrEmpty(Target) || Text.Count == 0) return false;
            string pattern = PatternSearch ? LikeToRegex(Target) : Regex.Escape(Target);
            if (WholeWord) pattern = @"(?<![\w])" + pattern + @"(?![\w])";
            var re = new Regex(pattern, MatchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
            int l1 = Math.Max(1, StartLine), l2 = EndLine <= 0 ? Text.Count : Math.Min(EndLine, Text.Count);
            for (int l = l1; l <= l2; l++)
            {
                string line = Text[l - 1];
                int from = l == l1 ? Math.Max(0, StartColumn - 1) : 0;
                int to = l == l2 && EndColumn > 0 ? Math.Min(line.Length, EndColumn - 1) : line.Length;
                if (from > to) continue;
                var m = re.Match(line.Substring(0, to), from);
                if (!m.Success) continue;
                StartLine = l; EndLine = l;
                StartColumn = m.Index + 1; EndColumn = m.Index + m.Length + 1;
                return true;
            }
            return false;
        }

        static string LikeToRegex(string like)
        {
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < like.Length; i++)
            {
                char ch = like[i];
                switch (ch)
                {
                    case '*': sb.Append(".*"); break;
                    case '?': sb.Append('.'); break;
                    case '#': sb.Append(@"\d"); break;
                    case '[':
                        int close = like.IndexOf(']', i + 1);
                        if (close < 0) { sb.Append(@"\["); break; }
                        string set = like.Substring(i + 1, close - i - 1);
                        if (set.StartsWith("!")) set = "^" + set.Substring(1);
                        sb.Append('[').Append(set.Replace(@"\", @"\\")).Append(']');
                        i = close;
                        break;
                    default: sb.Append(Regex.Escape(ch.ToString())); break;
                }
            }
            return sb.ToString();
        }

        static Exception BadArgument() => new System.Runtime.InteropServices.COMException("Invalid procedure call or argument", unchecked((int)0x800A0005));
    }

    /// <summary>CodeModule.Lines[StartLine, Count].</summary>
    public sealed class CodeModule__Lines
    {
        readonly CodeModule owner; internal CodeModule__Lines(CodeModule m) { owner = m; }
        public string this[int StartLine, int Count] => owner.get_Lines(StartLine, Count);
    }
}
