// Stand-in for the Windows text driver over a folder - the ACE/Jet text ISAM
// ("Provider=Microsoft.ACE.OLEDB.12.0;Data Source=FOLDER;Extended Properties='TEXT;HDR=YES;CharacterSet=..'") and the
// ODBC "Microsoft Text Driver (*.txt; *.csv)" with DBQ=FOLDER. Neither exists off Windows.
//
// The folder is the database and each *.csv / *.txt file in it is a table named by its file name ("a.csv", written
// [a.csv], a.csv or a#csv in the SQL). A file is loaded, when a statement names it, into an in-memory SQLite
// database (Debian's Mono.Data.Sqlite): first line = column names (HDR=YES), comma-delimited, "..." quoting, the
// given character set; a column whose values are all whole numbers becomes INTEGER, all numbers DOUBLE (a .NET double), otherwise
// TEXT; empty fields are NULL (as Jet reads them). A file changed on disk since it was loaded is loaded again.
// Jet SQL the add-in sends is translated where SQLite differs: "SELECT [DISTINCT] TOP n ..." -> "... LIMIT n",
// "SELECT cols INTO new FROM ..." -> "CREATE TABLE new AS SELECT cols FROM ...", unbracketed file names and the
// a#csv form -> [a.csv], "&" (string concatenation) -> "||".
// Statements that change data run in SQLite and are written back: a new table (CREATE TABLE, SELECT INTO) becomes
// a new file (its name, plus ".csv" when it has no .csv/.txt ending), INSERT rewrites the file, DROP TABLE deletes
// it. As in the text ISAM, UPDATE and DELETE of a file's rows are refused.
// Not covered: schema.ini, delimiters other than the comma, HDR=NO, Jet functions (Mid, Format, IIf is native to
// SQLite), #date# literals.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace TextDriver
{
    /// <summary>A folder of CSV/TXT files queried with SQL, as through the Windows text driver.</summary>
    public sealed class FolderDatabase : IDisposable
    {
        readonly SqliteConnection db;
        // table name (file name, or the name a statement created) -> time of the file when loaded
        readonly Dictionary<string, DateTime> loaded = new Dictionary<string, DateTime>(StringComparer.OrdinalIgnoreCase);

        public string Folder { get; }
        public Encoding Encoding { get; }

        /// <param name="folder">the folder whose files are the tables</param>
        /// <param name="characterSet">the driver's CharacterSet: a code page number (65001, 936), a name (UTF-8,
        /// GBK), ANSI/OEM (taken as 936, the code page of the add-in's Chinese Windows) or UNICODE; empty = UTF-8</param>
        public FolderDatabase(string folder, string characterSet) : this(folder, ParseCharacterSet(characterSet)) { }

        public FolderDatabase(string folder, Encoding encoding)
        {
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                throw new DirectoryNotFoundException("'" + folder + "' is not a valid path.  Make sure that the path name is spelled correctly and that you are connected to the server on which the file resides.");
            Folder = Path.GetFullPath(folder);
            Encoding = encoding ?? new UTF8Encoding(false);
            db = new SqliteConnection("Data Source=:memory:");
            db.Open();
        }

        public static Encoding ParseCharacterSet(string characterSet)
        {
            string cs = (characterSet ?? "").Trim();
            if (cs.Length == 0) return new UTF8Encoding(false);
            if (int.TryParse(cs, out int cp))
                return cp == 65001 ? new UTF8Encoding(false) : Encoding.GetEncoding(cp);
            switch (cs.ToUpperInvariant())
            {
                case "ANSI": case "OEM": return Encoding.GetEncoding(936);
                case "UNICODE": return Encoding.Unicode;
                case "UTF8": case "UTF-8": return new UTF8Encoding(false);
            }
            return Encoding.GetEncoding(cs);
        }

        /// <summary>Runs a statement. A SELECT gives its rows (recordsAffected = -1); any other statement gives null
        /// and the number of rows it changed, and its changes are written to the folder.</summary>
        public DataTable Run(string jetSql, out int recordsAffected)
        {
            string sql = TranslateSql(jetSql);
            LoadTablesNamedIn(sql);
            string verb = FirstWord(sql);
            if (verb == "SELECT" || verb == "WITH" || verb == "VALUES" || verb == "PRAGMA")
            {
                using (var cmd = new SqliteCommand(sql, db))
                using (var reader = cmd.ExecuteReader())
                {
                    recordsAffected = -1;
                    return DataStubs.ReaderTable.Read(reader);
                }
            }
            if (verb == "UPDATE")
                throw new InvalidOperationException("Updating data in a linked table is not supported by this ISAM.");
            if (verb == "DELETE")
                throw new InvalidOperationException("Deleting data in a linked table is not supported by this ISAM.");

            var before = new HashSet<string>(TableNames(), StringComparer.OrdinalIgnoreCase);
            using (var cmd = new SqliteCommand(sql, db))
                recordsAffected = cmd.ExecuteNonQuery();
            var after = new HashSet<string>(TableNames(), StringComparer.OrdinalIgnoreCase);

            foreach (var gone in before.Where(t => !after.Contains(t)))
            {
                string path = FileOf(gone);
                if (File.Exists(path)) File.Delete(path);
                loaded.Remove(gone);
            }
            var toWrite = after.Where(t => !before.Contains(t)).ToList();
            var m = Regex.Match(sql, @"^\s*(?:INSERT\s+INTO|ALTER\s+TABLE)\s+(\[[^\]]+\]|`[^`]+`|""[^""]+""|[^\s(]+)", RegexOptions.IgnoreCase);
            if (m.Success)
            {
                string target = Unquote(m.Groups[1].Value);
                if (after.Contains(target) && !toWrite.Contains(target, StringComparer.OrdinalIgnoreCase)) toWrite.Add(target);
            }
            foreach (var t in toWrite) WriteTable(t);
            if (recordsAffected < 0) recordsAffected = 0;
            return null;
        }

        /// <summary>Runs a SELECT and returns its rows.</summary>
        public DataTable Query(string jetSql)
        {
            var t = Run(jetSql, out _);
            if (t == null) throw new InvalidOperationException("The statement returned no rows: " + jetSql);
            return t;
        }

        /// <summary>Runs a statement that changes data; returns the rows affected.</summary>
        public int Execute(string jetSql)
        {
            Run(jetSql, out int n);
            return n < 0 ? 0 : n;
        }

        /// <summary>The table names of the folder (its *.csv and *.txt files).</summary>
        public IList<string> FileTables()
        {
            return Directory.GetFiles(Folder).Select(Path.GetFileName)
                .Where(f => f.EndsWith(".csv", StringComparison.OrdinalIgnoreCase) || f.EndsWith(".txt", StringComparison.OrdinalIgnoreCase))
                .OrderBy(f => f, StringComparer.OrdinalIgnoreCase).ToList();
        }

        public void Dispose() { db.Dispose(); }

        // ---- SQL translation -------------------------------------------------------------------------

        /// <summary>Jet text-driver SQL to SQLite SQL (see the file header).</summary>
        public static string TranslateSql(string jetSql)
        {
            string sql = (jetSql ?? "").Trim().TrimEnd(';').Trim();
            sql = MapPlain(sql, plain =>
            {
                plain = Regex.Replace(plain, @"([\w\-\u0080-\uFFFF]+)#(csv|txt)\b", "[$1.$2]", RegexOptions.IgnoreCase);
                plain = Regex.Replace(plain, @"(?<![\[\w.\-\u0080-\uFFFF])([\w\-\u0080-\uFFFF]+\.(?:csv|txt))(?![\]\w\u0080-\uFFFF])", "[$1]", RegexOptions.IgnoreCase);
                return plain.Replace("&", "||");
            }, bracket => Regex.Replace(bracket, @"#(csv|txt)\]$", ".$1]", RegexOptions.IgnoreCase));

            var top = Regex.Match(sql, @"^SELECT\s+(DISTINCT\s+)?TOP\s+(\d+)\s+", RegexOptions.IgnoreCase);
            string limit = null;
            if (top.Success)
            {
                limit = top.Groups[2].Value;
                sql = "SELECT " + top.Groups[1].Value + sql.Substring(top.Length);
            }
            var into = Regex.Match(sql, @"^SELECT\s+(.*?)\s+INTO\s+(\[[^\]]+\]|`[^`]+`|""[^""]+""|\S+)\s+FROM\s", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (into.Success)
                sql = "CREATE TABLE " + into.Groups[2].Value + " AS SELECT " + into.Groups[1].Value + " FROM " + sql.Substring(into.Length);
            if (limit != null) sql += " LIMIT " + limit;
            return sql;
        }

        // Applies 'plain' to the parts of the statement outside '...' literals and [..] `..` ".." names, and
        // 'bracket' to each [..] name.
        static string MapPlain(string sql, Func<string, string> plain, Func<string, string> bracket)
        {
            var sb = new StringBuilder();
            int i = 0, start = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                char close = c == '\'' ? '\'' : c == '[' ? ']' : c == '`' ? '`' : c == '"' ? '"' : '\0';
                if (close == '\0') { i++; continue; }
                sb.Append(plain(sql.Substring(start, i - start)));
                int j = i + 1;
                while (j < sql.Length)
                {
                    if (sql[j] == close)
                    {
                        if (close != ']' && j + 1 < sql.Length && sql[j + 1] == close) { j += 2; continue; }
                        break;
                    }
                    j++;
                }
                j = Math.Min(j + 1, sql.Length);
                string quoted = sql.Substring(i, j - i);
                sb.Append(c == '[' ? bracket(quoted) : quoted);
                i = start = j;
            }
            sb.Append(plain(sql.Substring(start)));
            return sb.ToString();
        }

        static string FirstWord(string sql)
        {
            var m = Regex.Match(sql, @"^\W*(\w+)");
            return m.Success ? m.Groups[1].Value.ToUpperInvariant() : "";
        }

        static string Unquote(string name)
        {
            if (name.Length >= 2 && (name[0] == '[' || name[0] == '`' || name[0] == '"')) return name.Substring(1, name.Length - 2);
            return name;
        }

        static string Quote(string name) => "[" + name.Replace("]", "]]") + "]";

        // ---- loading and writing files ---------------------------------------------------------------

        IEnumerable<string> TableNames()
        {
            var names = new List<string>();
            using (var cmd = new SqliteCommand("SELECT name FROM sqlite_master WHERE type='table'", db))
            using (var r = cmd.ExecuteReader())
                while (r.Read()) names.Add(r.GetString(0));
            return names;
        }

        string FileOf(string table)
        {
            bool hasExt = table.EndsWith(".csv", StringComparison.OrdinalIgnoreCase) || table.EndsWith(".txt", StringComparison.OrdinalIgnoreCase);
            return Path.Combine(Folder, hasExt ? table : table + ".csv");
        }

        void LoadTablesNamedIn(string sql)
        {
            foreach (string file in FileTables())
            {
                if (sql.IndexOf(file, StringComparison.OrdinalIgnoreCase) < 0) continue;
                DateTime stamp = File.GetLastWriteTimeUtc(Path.Combine(Folder, file));
                if (loaded.TryGetValue(file, out DateTime was) && was == stamp) continue;
                LoadFile(file);
                loaded[file] = stamp;
            }
        }

        void LoadFile(string file)
        {
            List<string[]> records;
            using (var reader = new StreamReader(Path.Combine(Folder, file), Encoding, true))
                records = ParseCsv(reader).ToList();
            string[] header = records.Count > 0 ? records[0] : new string[0];
            var names = new List<string>();
            var used = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < header.Length; i++)
            {
                string n = header[i].Trim();
                if (n.Length == 0) n = "F" + (i + 1);
                string u = n;
                for (int k = 1; used.Contains(u); k++) u = n + k;
                used.Add(u);
                names.Add(u);
            }
            var types = new string[names.Count];
            for (int c = 0; c < names.Count; c++)
            {
                bool allInt = true, allNum = true;
                for (int r = 1; r < records.Count; r++)
                {
                    string v = c < records[r].Length ? records[r][c] : "";
                    if (v.Length == 0) continue;
                    if (!long.TryParse(v, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out _)) allInt = false;
                    if (!double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out _)) { allNum = false; break; }
                }
                // Long digit strings (ids, phone numbers) with a leading zero stay text, as numbers would lose it.
                types[c] = allInt && allNum ? "INTEGER" : allNum ? "DOUBLE" : "TEXT";
                if (types[c] != "TEXT")
                    for (int r = 1; r < records.Count; r++)
                    {
                        string v = c < records[r].Length ? records[r][c] : "";
                        if (v.Length > 1 && v[0] == '0' && char.IsDigit(v[1])) { types[c] = "TEXT"; break; }
                    }
            }
            using (var tx = db.BeginTransaction())
            {
                using (var cmd = new SqliteCommand("DROP TABLE IF EXISTS " + Quote(file), db, tx)) cmd.ExecuteNonQuery();
                if (names.Count > 0)
                {
                    string cols = string.Join(", ", names.Select((n, i) => Quote(n) + " " + types[i]));
                    using (var cmd = new SqliteCommand("CREATE TABLE " + Quote(file) + " (" + cols + ")", db, tx)) cmd.ExecuteNonQuery();
                    string ins = "INSERT INTO " + Quote(file) + " VALUES (" + string.Join(", ", names.Select((n, i) => "@p" + i)) + ")";
                    using (var cmd = new SqliteCommand(ins, db, tx))
                    {
                        var ps = names.Select((n, i) => new SqliteParameter("@p" + i)).ToArray();
                        foreach (var p in ps) cmd.Parameters.Add(p);
                        for (int r = 1; r < records.Count; r++)
                        {
                            var rec = records[r];
                            if (rec.Length == 1 && rec[0].Length == 0) continue;   // blank line
                            for (int c = 0; c < names.Count; c++)
                            {
                                string v = c < rec.Length ? rec[c] : "";
                                ps[c].Value = v.Length == 0 ? (object)DBNull.Value
                                    : types[c] == "INTEGER" ? long.Parse(v, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture)
                                    : types[c] == "DOUBLE" ? double.Parse(v, NumberStyles.Float, CultureInfo.InvariantCulture)
                                    : (object)v;
                            }
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                tx.Commit();
            }
        }

        void WriteTable(string table)
        {
            string path = FileOf(table);
            using (var cmd = new SqliteCommand("SELECT * FROM " + Quote(table), db))
            using (var r = cmd.ExecuteReader())
            using (var w = new StreamWriter(path, false, Encoding))
            {
                w.NewLine = "\r\n";
                var names = Enumerable.Range(0, r.FieldCount).Select(r.GetName).ToList();
                w.WriteLine(string.Join(",", names.Select(CsvField)));
                var vals = new object[r.FieldCount];
                while (r.Read())
                {
                    r.GetValues(vals);
                    w.WriteLine(string.Join(",", vals.Select(v =>
                        v == null || v is DBNull ? "" : CsvField(Convert.ToString(v, CultureInfo.InvariantCulture)))));
                }
            }
            if (File.Exists(path)) loaded[Path.GetFileName(path)] = File.GetLastWriteTimeUtc(path);
        }

        static string CsvField(string s)
        {
            if (s.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0) return s;
            return "\"" + s.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>Comma-separated records with "..." quoting ("" inside quotes is a quote; quoted fields may
        /// hold line breaks).</summary>
        public static IEnumerable<string[]> ParseCsv(TextReader reader)
        {
            var fields = new List<string>();
            var sb = new StringBuilder();
            bool quoted = false, any = false;
            int ch;
            while ((ch = reader.Read()) >= 0)
            {
                char c = (char)ch;
                any = true;
                if (quoted)
                {
                    if (c == '"')
                    {
                        if (reader.Peek() == '"') { reader.Read(); sb.Append('"'); }
                        else quoted = false;
                    }
                    else sb.Append(c);
                }
                else if (c == '"') quoted = true;
                else if (c == ',') { fields.Add(sb.ToString()); sb.Clear(); }
                else if (c == '\r' || c == '\n')
                {
                    if (c == '\r' && reader.Peek() == '\n') reader.Read();
                    fields.Add(sb.ToString()); sb.Clear();
                    yield return fields.ToArray();
                    fields.Clear();
                    any = false;
                }
                else sb.Append(c);
            }
            if (any)
            {
                fields.Add(sb.ToString());
                yield return fields.ToArray();
            }
        }
    }
}
