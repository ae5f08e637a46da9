// Stand-in for ADODB (Microsoft ActiveX Data Objects 2.x, the COM library the add-in reaches through its interop
// assembly): Connection/ConnectionClass, Command/CommandClass, Recordset/RecordsetClass, Fields, Field and the enums
// the add-in names. No COM: a Recordset is a cursor over a System.Data.DataTable (public property Table, current row
// Position) and Connection.Open hands the connection string on by its kind:
//   MySQL       "Driver={MySQL ODBC ..};Server=;Port=;Database=;Uid=;Pwd=;Charset=" (ODBC keys mapped), "Provider=MySQLProv"
//               or a plain "Server=..;Database=..;Uid=..;Pwd=.."                      -> MySql.Data (MariaDB here)
//   SQL Server  "Provider=SQLOLEDB|SQLNCLI*|MSOLEDBSQL", "Driver={SQL Server..}", or "Data Source=..;Initial Catalog=.."
//                                                                                   -> System.Data.SqlClient
//   Oracle      "Provider=OraOLEDB.Oracle|MSDAORA", "Driver={..Oracle..}" with DBQ=host:port/service
//                                                                                   -> the Oracle.ManagedDataAccess stand-in
//   text files  "Provider=Microsoft.ACE.OLEDB.12.0|Microsoft.Jet.OLEDB.4.0;Data Source=FOLDER;Extended Properties='TEXT;..CharacterSet=..'"
//               or "Driver={Microsoft Text Driver (*.txt; *.csv)};DBQ=FOLDER;CharacterSet=.."  -> TextDriver.FolderDatabase
//   A DSN= string (no driver) is refused: there is no ODBC administrator to look it up in.
// Results are read whole (a static, client-side cursor); statements that return no rows give a closed Recordset.
// Errors are the underlying provider's exceptions (MySqlException, SqlException, OracleException, ...).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using MySql.Data.MySqlClient;
using Oracle.ManagedDataAccess.Client;
using TextDriver;

namespace ADODB
{
    public enum ObjectStateEnum { adStateClosed = 0, adStateOpen = 1, adStateConnecting = 2, adStateExecuting = 4, adStateFetching = 8 }
    public enum CommandTypeEnum { adCmdUnspecified = -1, adCmdText = 1, adCmdTable = 2, adCmdStoredProc = 4, adCmdUnknown = 8, adCmdFile = 256, adCmdTableDirect = 512 }
    public enum CursorTypeEnum { adOpenUnspecified = -1, adOpenForwardOnly = 0, adOpenKeyset = 1, adOpenDynamic = 2, adOpenStatic = 3 }
    public enum LockTypeEnum { adLockUnspecified = -1, adLockReadOnly = 1, adLockPessimistic = 2, adLockOptimistic = 3, adLockBatchOptimistic = 4 }
    public enum ExecuteOptionEnum { adOptionUnspecified = -1, adAsyncExecute = 16, adAsyncFetch = 32, adAsyncFetchNonBlocking = 64, adExecuteNoRecords = 128, adExecuteStream = 1024, adExecuteRecord = 2048 }
    public enum CursorLocationEnum { adUseNone = 1, adUseServer = 2, adUseClient = 3 }

    /// <summary>ADO Connection.</summary>
    public class Connection
    {
        DbConnection db;
        FolderDatabase folder;

        public string ConnectionString { get; set; } = "";
        public int CommandTimeout { get; set; } = 30;
        public int ConnectionTimeout { get; set; } = 15;
        public CursorLocationEnum CursorLocation { get; set; } = CursorLocationEnum.adUseServer;
        public int State => folder != null || (db != null && db.State == ConnectionState.Open) ? 1 : 0;
        /// <summary>The provider connection that took the work (MySqlConnection, SqlConnection, OracleConnection), or null.</summary>
        public DbConnection ProviderConnection => db;
        /// <summary>The folder database, when the connection string named the text driver.</summary>
        public FolderDatabase FolderDatabase => folder;

        public void Open(string ConnectionString = "", string UserID = "", string Password = "", int Options = -1)
        {
            if (State == 1) throw new InvalidOperationException("Operation is not allowed when the object is open.");
            if (!string.IsNullOrEmpty(ConnectionString)) this.ConnectionString = ConnectionString;
            var keys = ParseConnectionString(this.ConnectionString);
            if (!string.IsNullOrEmpty(UserID)) keys["uid"] = UserID;
            if (!string.IsNullOrEmpty(Password)) keys["pwd"] = Password;
            string provider = Get(keys, "provider").ToLowerInvariant();
            string driver = Get(keys, "driver").ToLowerInvariant();
            string ext = Get(keys, "extended properties").ToLowerInvariant();

            if (driver.Contains("text driver") || driver.Contains("*.csv") ||
                ((provider.Contains("ace.oledb") || provider.Contains("jet.oledb")) && ext.StartsWith("text")))
            {
                string dir = Get(keys, "dbq", "defaultdir", "data source");
                string cs = Get(keys, "characterset");
                if (cs.Length == 0) { var m = Regex.Match(ext, @"characterset\s*=\s*([^;]+)"); if (m.Success) cs = m.Groups[1].Value.Trim(); }
                folder = new FolderDatabase(dir, cs);
                return;
            }
            DbConnection conn;
            if (provider.Contains("oraoledb") || provider.Contains("msdaora") || driver.Contains("oracle") || driver.Contains("oradb"))
                conn = new OracleConnection(ToOracle(keys));
            else if (provider.StartsWith("sqloledb") || provider.StartsWith("sqlncli") || provider.StartsWith("msoledbsql") ||
                     driver.Contains("sql server") || driver.Contains("sql native") ||
                     (driver.Length == 0 && !provider.Contains("mysql") && (keys.ContainsKey("initial catalog") || keys.ContainsKey("data source"))))
                conn = new SqlConnection(ToSqlServer(keys));
            else if (driver.Contains("mysql") || provider.Contains("mysql") || keys.ContainsKey("server"))
                conn = new MySqlConnection(ToMySql(keys));
            else if (keys.ContainsKey("dsn"))
                throw new ArgumentException("[Microsoft][ODBC Driver Manager] Data source name not found and no default driver specified (DSN=" + Get(keys, "dsn") + ")");
            else
                throw new ArgumentException("Provider cannot be found. It may not be properly installed. (" + this.ConnectionString + ")");
            try { conn.Open(); }
            catch { conn.Dispose(); throw; }
            db = conn;
        }

        public void Close()
        {
            if (State == 0) throw new InvalidOperationException("Operation is not allowed when the object is closed.");
            db?.Dispose(); db = null;
            folder?.Dispose(); folder = null;
        }

        /// <summary>Runs a statement; a row-returning one gives an open Recordset, any other a closed one.</summary>
        public Recordset Execute(string CommandText, out object RecordsAffected, int Options = -1)
        {
            var table = Run(CommandText, Options, CommandTimeout, out int affected);
            RecordsAffected = affected;
            var rs = new RecordsetClass();
            if (table != null) rs.Attach(table, this);
            return rs;
        }

        public Recordset Execute(string CommandText)
        {
            return Execute(CommandText, out _, -1);
        }

        /// <summary>Runs a statement and gives its rows as a DataTable (null when it returns none).</summary>
        public DataTable Run(string sql, int options, int timeout, out int recordsAffected)
        {
            if (State == 0) throw new InvalidOperationException("Operation is not allowed when the object is closed.");
            int type = options == -1 ? -1 : options & 0x30F;   // the CommandTypeEnum bits, without ExecuteOptionEnum's
            if (type == (int)CommandTypeEnum.adCmdTable || type == (int)CommandTypeEnum.adCmdTableDirect) sql = "SELECT * FROM " + sql;
            if (folder != null) return folder.Run(sql, out recordsAffected);
            using (var cmd = db.CreateCommand())
            {
                cmd.CommandText = sql;
                cmd.CommandTimeout = timeout;
                if (type == (int)CommandTypeEnum.adCmdStoredProc) cmd.CommandType = CommandType.StoredProcedure;
                using (var reader = cmd.ExecuteReader())
                {
                    DataTable table = null;
                    if (reader.FieldCount > 0) table = DataStubs.ReaderTable.Read(reader);
                    while (reader.NextResult()) { }
                    reader.Close();
                    recordsAffected = reader.RecordsAffected;
                    return table;
                }
            }
        }

        // ---- connection strings ----------------------------------------------------------------------

        /// <summary>Splits "k=v;k='v';k={v}" into lower-cased keys (inner spaces kept) and values.</summary>
        public static Dictionary<string, string> ParseConnectionString(string cs)
        {
            var d = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            cs = cs ?? "";
            int i = 0;
            while (i < cs.Length)
            {
                int eq = cs.IndexOf('=', i);
                if (eq < 0) break;
                string key = Regex.Replace(cs.Substring(i, eq - i).Trim(' ', ';', '\t', '\r', '\n'), @"\s+", " ").ToLowerInvariant();
                int j = eq + 1;
                while (j < cs.Length && cs[j] == ' ') j++;
                var sb = new StringBuilder();
                if (j < cs.Length && (cs[j] == '\'' || cs[j] == '"' || cs[j] == '{'))
                {
                    char close = cs[j] == '{' ? '}' : cs[j];
                    j++;
                    while (j < cs.Length && cs[j] != close) sb.Append(cs[j++]);
                    j++;
                    while (j < cs.Length && cs[j] != ';') j++;
                }
                else
                {
                    int depth = 0;   // an Oracle descriptor holds '=' and ';'-free parentheses
                    while (j < cs.Length && (depth > 0 || cs[j] != ';'))
                    {
                        if (cs[j] == '(') depth++; else if (cs[j] == ')') depth--;
                        sb.Append(cs[j++]);
                    }
                }
                if (key.Length > 0) d[key] = sb.ToString().Trim();
                i = j + 1;
            }
            return d;
        }

        static string Get(Dictionary<string, string> keys, params string[] names)
        {
            foreach (var n in names) if (keys.TryGetValue(n, out var v) && v != null) return v;
            return "";
        }

        /// <summary>ODBC / OLE DB MySQL keys to MySql.Data keys.</summary>
        public static string ToMySql(Dictionary<string, string> keys)
        {
            var b = new MySqlConnectionStringBuilder { SslMode = MySqlSslMode.None };
            string server = Get(keys, "server", "host", "data source");
            var hp = Regex.Match(server, @"^(.*?)(?:[:,](\d+))?$");
            b.Server = hp.Groups[1].Value.Length > 0 ? hp.Groups[1].Value : "localhost";
            string port = Get(keys, "port");
            if (port.Length == 0 && hp.Groups[2].Success) port = hp.Groups[2].Value;
            if (port.Length > 0 && uint.TryParse(port, out uint p) && p > 0) b.Port = p;
            string dbn = Get(keys, "database", "db", "initial catalog");
            if (dbn.Length > 0) b.Database = dbn;
            b.UserID = Get(keys, "uid", "user", "user id", "username");
            b.Password = Get(keys, "pwd", "password");
            string charset = Get(keys, "charset", "character set");
            if (charset.Length == 0)
            {
                var m = Regex.Match(Get(keys, "stmt"), @"set\s+names\s+'?(\w+)", RegexOptions.IgnoreCase);
                if (m.Success) charset = m.Groups[1].Value;
            }
            if (charset.Length > 0) b.CharacterSet = charset;
            return b.ConnectionString;
        }

        /// <summary>OLE DB / ODBC SQL Server keys to System.Data.SqlClient keys.</summary>
        public static string ToSqlServer(Dictionary<string, string> keys)
        {
            var b = new SqlConnectionStringBuilder { DataSource = Get(keys, "data source", "server", "address", "addr") };
            string dbn = Get(keys, "initial catalog", "database");
            if (dbn.Length > 0) b.InitialCatalog = dbn;
            string sec = Get(keys, "integrated security", "trusted_connection").ToLowerInvariant();
            if (sec == "sspi" || sec == "true" || sec == "yes") b.IntegratedSecurity = true;
            else
            {
                b.UserID = Get(keys, "user id", "uid", "user");
                b.Password = Get(keys, "password", "pwd");
            }
            string timeout = Get(keys, "connect timeout", "connection timeout");
            if (int.TryParse(timeout, out int t)) b.ConnectTimeout = t;
            return b.ConnectionString;
        }

        /// <summary>OLE DB / ODBC Oracle keys to an Oracle.ManagedDataAccess connection string.</summary>
        public static string ToOracle(Dictionary<string, string> keys)
        {
            return "Data Source=" + Get(keys, "dbq", "data source", "server") + ";User Id=" + Get(keys, "uid", "user id", "user") +
                   ";Password=" + Get(keys, "pwd", "password");
        }
    }

    public class ConnectionClass : Connection { }

    /// <summary>ADO Command: text (or a table / procedure name) run on its ActiveConnection.</summary>
    public class Command
    {
        public Connection ActiveConnection { get; set; }
        public string CommandText { get; set; } = "";
        public CommandTypeEnum CommandType { get; set; } = CommandTypeEnum.adCmdUnknown;
        public int CommandTimeout { get; set; } = 30;

        public Recordset Execute(out object RecordsAffected, ref object Parameters, int Options = -1)
        {
            if (ActiveConnection == null) throw new InvalidOperationException("The connection cannot be used to perform this operation. It is either closed or invalid in this context.");
            var table = ActiveConnection.Run(CommandText, Options != -1 ? Options : (int)CommandType, CommandTimeout, out int affected);
            RecordsAffected = affected;
            var rs = new RecordsetClass();
            if (table != null) rs.Attach(table, ActiveConnection);
            return rs;
        }

        public Recordset Execute(out object RecordsAffected)
        {
            object parameters = Type.Missing;
            return Execute(out RecordsAffected, ref parameters, -1);
        }
    }

    public class CommandClass : Command { }

    /// <summary>ADO Recordset: a static cursor over a DataTable.</summary>
    public class Recordset
    {
        DataTable table;
        int position;
        bool open;

        /// <summary>The rows behind the recordset (for Range.CopyFromRecordset and pivot caches).</summary>
        public DataTable Table => table;
        /// <summary>The current row, 0-based; equal to the row count at EOF.</summary>
        public int Position
        {
            get { CheckOpen(); return position; }
            set { CheckOpen(); position = Math.Max(-1, Math.Min(value, table.Rows.Count)); }
        }

        /// <summary>Connection, connection string or null (ADO's Variant).</summary>
        public object ActiveConnection { get; set; }
        public CursorLocationEnum CursorLocation { get; set; } = CursorLocationEnum.adUseServer;
        public CursorTypeEnum CursorType { get; set; } = CursorTypeEnum.adOpenForwardOnly;
        public LockTypeEnum LockType { get; set; } = LockTypeEnum.adLockReadOnly;
        public object Source { get; set; }
        public int State => open ? 1 : 0;

        /// <summary>An open, disconnected recordset over a copy of the table's rows (what the add-in's
        /// DataTableToRecordset builds). A null table gives a closed recordset.</summary>
        public static Recordset FromDataTable(DataTable table)
        {
            var rs = new RecordsetClass { CursorLocation = CursorLocationEnum.adUseClient, CursorType = CursorTypeEnum.adOpenStatic };
            if (table != null) rs.Attach(table.Copy(), null);
            return rs;
        }

        internal void Attach(DataTable t, Connection conn)
        {
            table = t;
            position = 0;
            open = true;
            if (conn != null) ActiveConnection = conn;
        }

        public void Open(object Source, object ActiveConnection, CursorTypeEnum CursorType = CursorTypeEnum.adOpenUnspecified,
                         LockTypeEnum LockType = LockTypeEnum.adLockUnspecified, int Options = -1)
        {
            if (open) throw new InvalidOperationException("Operation is not allowed when the object is open.");
            if (Source == null || Source == Type.Missing) Source = this.Source;
            if (ActiveConnection != null && ActiveConnection != Type.Missing && !(ActiveConnection is DBNull)) this.ActiveConnection = ActiveConnection;
            if (CursorType != CursorTypeEnum.adOpenUnspecified) this.CursorType = CursorType;
            if (LockType != LockTypeEnum.adLockUnspecified) this.LockType = LockType;

            string sql; int options = Options; int timeout = 30;
            Connection conn;
            if (Source is Command cmd)
            {
                sql = cmd.CommandText;
                if (options == -1) options = (int)cmd.CommandType;
                timeout = cmd.CommandTimeout;
                conn = cmd.ActiveConnection ?? AsConnection(this.ActiveConnection);
            }
            else
            {
                sql = Source as string ?? throw new ArgumentException("Arguments are of the wrong type, are out of acceptable range, or are in conflict with one another.");
                conn = AsConnection(this.ActiveConnection);
                if (conn != null) timeout = conn.CommandTimeout;
            }
            if (conn == null) throw new InvalidOperationException("The connection cannot be used to perform this operation. It is either closed or invalid in this context.");
            this.Source = Source is Command c2 ? (object)c2.CommandText : sql;
            var t = conn.Run(sql, options, timeout, out _);
            if (t != null) Attach(t, conn);
        }

        public void Open(object Source)
        {
            Open(Source, Type.Missing);
        }

        static Connection AsConnection(object o)
        {
            if (o is Connection c) return c;
            if (o is string s && s.Length > 0) { var n = new ConnectionClass(); n.Open(s); return n; }
            return null;
        }

        public void Close()
        {
            if (!open) throw new InvalidOperationException("Operation is not allowed when the object is closed.");
            open = false;
        }

        void CheckOpen()
        {
            if (!open) throw new InvalidOperationException("Operation is not allowed when the object is closed.");
        }

        public bool EOF { get { CheckOpen(); return position >= table.Rows.Count; } }
        public bool BOF { get { CheckOpen(); return position < 0 || table.Rows.Count == 0; } }
        public int RecordCount { get { CheckOpen(); return table.Rows.Count; } }
        public Fields Fields { get { CheckOpen(); return new Fields(this); } }

        public void MoveFirst() { CheckOpen(); position = 0; }
        public void MoveLast() { CheckOpen(); position = table.Rows.Count - 1; }
        public void MoveNext()
        {
            CheckOpen();
            if (position >= table.Rows.Count) throw new InvalidOperationException("Either BOF or EOF is True, or the current record has been deleted. Requested operation requires a current record.");
            position++;
        }
        public void MovePrevious()
        {
            CheckOpen();
            if (position < 0) throw new InvalidOperationException("Either BOF or EOF is True, or the current record has been deleted. Requested operation requires a current record.");
            position--;
        }

        /// <summary>Rows from the current one on (Rows = -1: all), as object[field, row]; the cursor moves past them.</summary>
        public object GetRows(int Rows = -1, object Start = null, object Fields = null)
        {
            CheckOpen();
            if (position < 0) position = 0;
            int left = Math.Max(0, table.Rows.Count - position);
            if (left == 0) throw new InvalidOperationException("Either BOF or EOF is True, or the current record has been deleted. Requested operation requires a current record.");
            int n = Rows < 0 ? left : Math.Min(Rows, left);
            int nf = table.Columns.Count;
            var result = new object[nf, n];
            for (int r = 0; r < n; r++)
            {
                var row = table.Rows[position + r];
                for (int f = 0; f < nf; f++) result[f, r] = row[f];
            }
            position += n;
            return result;
        }

        internal DataRow CurrentRow
        {
            get
            {
                if (position < 0 || position >= table.Rows.Count)
                    throw new InvalidOperationException("Either BOF or EOF is True, or the current record has been deleted. Requested operation requires a current record.");
                return table.Rows[position];
            }
        }
    }

    public class RecordsetClass : Recordset { }

    public class Fields : IEnumerable
    {
        readonly Recordset rs;
        internal Fields(Recordset rs) { this.rs = rs; }
        public int Count => rs.Table.Columns.Count;
        /// <summary>By position (0-based) or by name.</summary>
        public Field this[object Index] => Find(Index);
        Field Find(object Index)
        {
            DataColumn col = null;
            if (Index is string name)
            {
                col = rs.Table.Columns.Cast<DataColumn>().FirstOrDefault(c => string.Equals(c.Caption, name, StringComparison.OrdinalIgnoreCase))
                      ?? (rs.Table.Columns.Contains(name) ? rs.Table.Columns[name] : null);
            }
            else
            {
                int i = Convert.ToInt32(Index, CultureInfo.InvariantCulture);
                if (i >= 0 && i < Count) col = rs.Table.Columns[i];
            }
            if (col == null) throw new IndexOutOfRangeException("Item cannot be found in the collection corresponding to the requested name or ordinal.");
            return new Field(rs, col);
        }
        public IEnumerator GetEnumerator()
        {
            foreach (DataColumn c in rs.Table.Columns) yield return new Field(rs, c);
        }
    }

    public class Field
    {
        readonly Recordset rs;
        readonly DataColumn col;
        internal Field(Recordset rs, DataColumn col) { this.rs = rs; this.col = col; }
        /// <summary>The column name as the source gave it (duplicates allowed, as in ADO).</summary>
        public string Name => string.IsNullOrEmpty(col.Caption) ? col.ColumnName : col.Caption;
        /// <summary>The current row's value; NULL is DBNull.Value, as COM VT_NULL arrives in .NET.</summary>
        public object Value
        {
            get => rs.CurrentRow[col];
            set => rs.CurrentRow[col] = value ?? DBNull.Value;
        }
        public Type DataType => col.DataType;
    }
}
