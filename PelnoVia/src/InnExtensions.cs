using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace PelnoVia
{
    /// <summary>
    /// The string helpers InnInputIdent calls (they came from a library, C0.Uti, that is not in the repo):
    /// s.inn() reads the first number in s; s.inn(i, n) the numbers of s from the i-th (1-based), n of them;
    /// s.inn(f) applies f to s seen as InnText, whose Take gives text; list.AddR(fill, n) pads a list of characters
    /// to n with fill; items.ToText(sep, start, n) joins n items from start.
    /// </summary>
    internal static class InnExtensions
    {
        /// <summary>The first run of digits in s as a number ("07" gives 7); FormatException when s holds none.</summary>
        public static int inn(this string s)
        {
            Match m = Regex.Match(s ?? "", @"\d+");
            if (!m.Success) throw new FormatException("没有数字：" + s);
            return int.Parse(m.Value);
        }

        /// <summary>The runs of digits of s from the start-th (1-based), length of them, joined: "07-21".inn(1, 1) is "07".</summary>
        public static string inn(this string s, int start, int length)
        {
            MatchCollection ms = Regex.Matches(s ?? "", @"\d+");
            return string.Concat(ms.Cast<Match>().Skip(Math.Max(start, 1) - 1).Take(Math.Max(length, 0)).Select(m => m.Value));
        }

        /// <summary>f applied to s.</summary>
        public static string inn(this string s, Func<InnText, string> f)
        {
            return f(new InnText(s ?? ""));
        }

        /// <summary>The characters of list, followed by those of fill until there are count of them: an empty list with "01" and 2 gives "01".</summary>
        public static IEnumerable<char> AddR(this List<char> list, string fill, int count)
        {
            List<char> result = new List<char>(list);
            for (int i = 0; result.Count < count && !string.IsNullOrEmpty(fill); i++)
            {
                result.Add(fill[(result.Count) % fill.Length]);
            }
            return result;
        }

        /// <summary>count items from start (0-based) joined with sep.</summary>
        public static string ToText<T>(this IEnumerable<T> items, string sep, int start, int count)
        {
            return string.Join(sep, items.Skip(start).Take(count));
        }
    }

    /// <summary>A string seen as its characters, whose Take gives text (for "{a.Take(4)}-…" in an interpolation).</summary>
    internal sealed class InnText : IEnumerable<char>
    {
        private readonly string text;

        public InnText(string text)
        {
            this.text = text;
        }

        /// <summary>The first count characters.</summary>
        public string Take(int count)
        {
            return text.Substring(0, Math.Min(Math.Max(count, 0), text.Length));
        }

        /// <summary>What follows the first count characters.</summary>
        public InnText Skip(int count)
        {
            return new InnText(text.Substring(Math.Min(Math.Max(count, 0), text.Length)));
        }

        public override string ToString()
        {
            return text;
        }

        public IEnumerator<char> GetEnumerator()
        {
            return text.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
