// Stand-in for Oracle's managed client, Oracle.ManagedDataAccess.Client (ODP.NET; no net48 package is served and no
// Oracle server can be had). It hands everything on to MariaDB through MySql.Data and, after opening, sets
// SET SESSION sql_mode='ORACLE' so that Oracle SQL (ROWNUM, FROM DUAL, NVL, VARCHAR2, ...) runs there.
//
// Connection-string mapping (OracleConnection.ToMySqlConnectionString):
//   Data Source = host:port/service | host/service | //host:port/service | a TNS descriptor
//                 (DESCRIPTION=(ADDRESS=(PROTOCOL=TCP)(HOST=h)(PORT=p))(CONNECT_DATA=(SERVICE_NAME=s)))  (SID= too)
//     -> Server=host; Port=port (as given: point the add-in's Oracle settings at MariaDB's port, normally 3306;
//        a data source without a port gets 3306); Database=service (the service name / SID is the MariaDB schema)
//   User Id -> Uid, Password -> Pwd; everything else (Pooling, Connection Timeout, DBA Privilege, ...) is dropped.
//   A bare TNS alias cannot be resolved (no tnsnames.ora here): Open throws OracleException ORA-12154.
// Parameters: ":name" placeholders become "@name" for MySql.Data.
// Transactions are run as SQL by the stand-in itself: [SET TRANSACTION ISOLATION LEVEL x;] START TRANSACTION, then
//   COMMIT or ROLLBACK (MySql.Data's own BEGIN would be read as a PL/SQL block in sql_mode=ORACLE, and it sends an
//   empty isolation level for IsolationLevel.Unspecified). A transaction left open is rolled back on Dispose.
// Oracle's data dictionary views that the add-in reads (USER_TABLES, USER_TAB_COLUMNS, USER_TAB_COLS, ALL_USERS,
//   USER_SEQUENCES, USER_TRIGGERS) do not exist in MariaDB: where the SQL names one after FROM, JOIN or a comma it is
//   replaced by a subquery over information_schema for the current schema, with Oracle's column names and values
//   (DATA_TYPE as Oracle's VARCHAR2/NUMBER/DATE/CLOB/..., NULLABLE 'Y'/'N'); see DictionaryViews.
// Errors from MariaDB surface as OracleException with the server's error number.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using MySql.Data.MySqlClient;

namespace Oracle.ManagedDataAccess.Client
{
    public sealed class OracleConnection : DbConnection
    {
        string connectionString = "";
        internal MySqlConnection Inner;

        public OracleConnection() { }
        public OracleConnection(string connectionString) { this.connectionString = connectionString ?? ""; }

        public override string ConnectionString
        {
            get => connectionString;
            set { if (State == ConnectionState.Open) throw new InvalidOperationException("Connection is open."); connectionString = value ?? ""; }
        }
        public override string Database => Inner?.Database ?? ParseDataSource(GetKey(connectionString, "data source")).Item3 ?? "";
        public override string DataSource => GetKey(connectionString, "data source") ?? "";
        public override string ServerVersion => Inner?.ServerVersion ?? "";
        public override ConnectionState State => Inner == null ? ConnectionState.Closed : Inner.State;
        public override int ConnectionTimeout => Inner?.ConnectionTimeout ?? 15;

        public override void Open()
        {
            if (State == ConnectionState.Open) throw new InvalidOperationException("Connection is already open.");
            var inner = new MySqlConnection(ToMySqlConnectionString(connectionString));
            try
            {
                inner.Open();
                using (var cmd = new MySqlCommand("SET SESSION sql_mode='ORACLE'", inner)) cmd.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                inner.Dispose();
                throw OracleException.From(ex);
            }
            Inner = inner;
        }

        public override void Close()
        {
            if (Inner != null)
            {
                if (Transaction != null) { try { Transaction.Rollback(); } catch (OracleException) { } Transaction = null; }
                Inner.Close(); Inner.Dispose(); Inner = null;
            }
        }

        public override void ChangeDatabase(string databaseName) => Inner.ChangeDatabase(databaseName);
        internal OracleTransaction Transaction;

        public new OracleTransaction BeginTransaction() => (OracleTransaction)BeginDbTransaction(IsolationLevel.ReadCommitted);

        /// <summary>Starts a transaction with SQL of its own (see the file header); Unspecified is Oracle's default, read committed.</summary>
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            if (Inner == null) throw new InvalidOperationException("Connection must be open for this operation");
            if (Transaction != null) throw new InvalidOperationException("Connection is already part of a local or a distributed transaction");
            string level;
            switch (isolationLevel)
            {
                case IsolationLevel.Unspecified: level = null; break;
                case IsolationLevel.ReadUncommitted: level = "READ UNCOMMITTED"; break;
                case IsolationLevel.ReadCommitted: level = "READ COMMITTED"; break;
                case IsolationLevel.RepeatableRead: level = "REPEATABLE READ"; break;
                case IsolationLevel.Serializable: level = "SERIALIZABLE"; break;
                default: throw new ArgumentException("Isolation level " + isolationLevel + " is not supported", nameof(isolationLevel));
            }
            if (level != null) Run("SET TRANSACTION ISOLATION LEVEL " + level);
            Run("START TRANSACTION");
            return Transaction = new OracleTransaction(this, isolationLevel == IsolationLevel.Unspecified ? IsolationLevel.ReadCommitted : isolationLevel);
        }

        internal void Run(string sql)
        {
            using (var cmd = new MySqlCommand(sql, Inner))
                try { cmd.ExecuteNonQuery(); }
                catch (MySqlException ex) { throw OracleException.From(ex); }
        }
        public new OracleCommand CreateCommand() => new OracleCommand { Connection = this };
        protected override DbCommand CreateDbCommand() => CreateCommand();

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }

        /// <summary>The MySql.Data connection string that an Oracle connection string is mapped to (see the file header).</summary>
        public static string ToMySqlConnectionString(string oracleConnectionString)
        {
            string ds = GetKey(oracleConnectionString, "data source") ?? "";
            var (host, port, schema) = ParseDataSource(ds);
            if (host == null)
                throw new OracleException(12154, "ORA-12154: TNS:could not resolve the connect identifier specified (" + ds + ")");
            var b = new MySqlConnectionStringBuilder
            {
                Server = host,
                Port = (uint)(port ?? 3306),
                UserID = GetKey(oracleConnectionString, "user id") ?? "",
                Password = GetKey(oracleConnectionString, "password") ?? "",
                CharacterSet = "utf8mb4",
                SslMode = MySqlSslMode.None,
            };
            if (!string.IsNullOrEmpty(schema)) b.Database = schema;
            return b.ConnectionString;
        }

        /// <summary>Host, port and service name of an Oracle data source; host null when it is a bare alias.</summary>
        public static (string, int?, string) ParseDataSource(string ds)
        {
            ds = (ds ?? "").Trim();
            if (ds.StartsWith("("))
            {
                string Part(string key)
                {
                    var m = Regex.Match(ds, @"\(\s*" + key + @"\s*=\s*([^)\s]+)\s*\)", RegexOptions.IgnoreCase);
                    return m.Success ? m.Groups[1].Value : null;
                }
                string p = Part("PORT");
                return (Part("HOST"), p == null ? (int?)null : int.Parse(p), Part("SERVICE_NAME") ?? Part("SID"));
            }
            var ez = Regex.Match(ds, @"^(?://)?([^:/\s]+)(?::(\d+))?(?:/([^:/\s]+))?(?::\w+)?$");
            if (ez.Success && (ez.Groups[2].Success || ez.Groups[3].Success))
                return (ez.Groups[1].Value, ez.Groups[2].Success ? int.Parse(ez.Groups[2].Value) : (int?)null,
                        ez.Groups[3].Success ? ez.Groups[3].Value : null);
            return (null, null, null);
        }

        // Reads one key of a "k=v;k=v" string; values may hold parentheses with '=' and quotes.
        internal static string GetKey(string cs, string key)
        {
            foreach (var kv in SplitPairs(cs ?? ""))
                if (string.Equals(Regex.Replace(kv.Key, @"\s+", " ").Trim(), key, StringComparison.OrdinalIgnoreCase) ||
                    (key == "user id" && kv.Key.Trim().Equals("uid", StringComparison.OrdinalIgnoreCase)) ||
                    (key == "password" && kv.Key.Trim().Equals("pwd", StringComparison.OrdinalIgnoreCase)))
                    return kv.Value.Trim();
            return null;
        }

        static IEnumerable<KeyValuePair<string, string>> SplitPairs(string cs)
        {
            int i = 0;
            while (i < cs.Length)
            {
                int eq = cs.IndexOf('=', i);
                if (eq < 0) yield break;
                string key = cs.Substring(i, eq - i).Trim().TrimStart(';').Trim();
                int j = eq + 1;
                while (j < cs.Length && cs[j] == ' ') j++;
                var sb = new StringBuilder();
                if (j < cs.Length && (cs[j] == '"' || cs[j] == '\''))
                {
                    char q = cs[j++];
                    while (j < cs.Length && cs[j] != q) sb.Append(cs[j++]);
                    j++;
                    while (j < cs.Length && cs[j] != ';') j++;
                }
                else
                {
                    int depth = 0;
                    while (j < cs.Length && (depth > 0 || cs[j] != ';'))
                    {
                        if (cs[j] == '(') depth++;
                        else if (cs[j] == ')') depth--;
                        sb.Append(cs[j++]);
                    }
                }
                yield return new KeyValuePair<string, string>(key, sb.ToString());
                i = j + 1;
            }
        }
    }

    /// <summary>A transaction begun by OracleConnection.BeginTransaction; ends with COMMIT or ROLLBACK sent as SQL.</summary>
    public sealed class OracleTransaction : DbTransaction
    {
        OracleConnection conn;
        readonly IsolationLevel level;
        internal OracleTransaction(OracleConnection conn, IsolationLevel level) { this.conn = conn; this.level = level; }
        public override IsolationLevel IsolationLevel => level;
        protected override DbConnection DbConnection => conn;
        public new OracleConnection Connection => conn;
        public override void Commit() => End("COMMIT");
        public override void Rollback() => End("ROLLBACK");

        void End(string sql)
        {
            if (conn == null || conn.Transaction != this || conn.Inner == null)
                throw new InvalidOperationException("The transaction has already been committed or rolled back, or its connection is closed");
            var c = conn;
            conn.Transaction = null; conn = null;
            c.Run(sql);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && conn != null && conn.Transaction == this && conn.Inner != null)
            {
                try { End("ROLLBACK"); } catch (OracleException) { }
            }
            base.Dispose(disposing);
        }
    }

    public sealed class OracleCommand : DbCommand
    {
        readonly OracleParameterCollection parameters = new OracleParameterCollection();

        public OracleCommand() { }
        public OracleCommand(string cmdText) { CommandText = cmdText; }
        public OracleCommand(string cmdText, OracleConnection conn) { CommandText = cmdText; Connection = conn; }

        public override string CommandText { get; set; } = "";
        public override int CommandTimeout { get; set; } = 0;
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public bool BindByName { get; set; }
        public new OracleConnection Connection { get; set; }
        protected override DbConnection DbConnection { get => Connection; set => Connection = (OracleConnection)value; }
        public new OracleTransaction Transaction { get; set; }
        protected override DbTransaction DbTransaction { get => Transaction; set => Transaction = (OracleTransaction)value; }
        public new OracleParameterCollection Parameters => parameters;
        protected override DbParameterCollection DbParameterCollection => parameters;

        public override void Cancel() { }
        public override void Prepare() { }
        public new OracleParameter CreateParameter() => new OracleParameter();
        protected override DbParameter CreateDbParameter() => CreateParameter();

        MySqlCommand Build()
        {
            if (Connection == null || Connection.Inner == null)
                throw new InvalidOperationException("Connection must be open for this operation");
            string sql = CommandText ?? "";
            if (CommandType == CommandType.TableDirect) sql = "SELECT * FROM " + sql;
            var cmd = new MySqlCommand { Connection = Connection.Inner, CommandTimeout = CommandTimeout };
            if (CommandType == CommandType.StoredProcedure) { cmd.CommandType = CommandType.StoredProcedure; cmd.CommandText = sql; }
            else
            {
                sql = DictionaryViews.Rewrite(sql);
                cmd.CommandText = parameters.Count > 0 ? Regex.Replace(sql, @"(?<![:\w]):(\w+)", "@$1") : sql;
            }
            foreach (OracleParameter p in parameters)
            {
                string name = (p.ParameterName ?? "").TrimStart(':', '@');
                cmd.Parameters.Add(new MySqlParameter("@" + name, p.Value ?? DBNull.Value) { Direction = p.Direction });
            }
            return cmd;
        }

        public new OracleDataReader ExecuteReader() => ExecuteReader(CommandBehavior.Default);
        public new OracleDataReader ExecuteReader(CommandBehavior behavior)
        {
            var cmd = Build();
            try { return new OracleDataReader(cmd.ExecuteReader(behavior)); }
            catch (MySqlException ex) { throw OracleException.From(ex); }
        }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => ExecuteReader(behavior);

        public override int ExecuteNonQuery()
        {
            using (var cmd = Build())
                try { return cmd.ExecuteNonQuery(); }
                catch (MySqlException ex) { throw OracleException.From(ex); }
        }

        public override object ExecuteScalar()
        {
            using (var cmd = Build())
                try { return cmd.ExecuteScalar(); }
                catch (MySqlException ex) { throw OracleException.From(ex); }
        }
    }

    /// <summary>Forward-only reader over the MariaDB result.</summary>
    public sealed class OracleDataReader : DbDataReader
    {
        readonly MySqlDataReader r;
        internal OracleDataReader(MySqlDataReader inner) { r = inner; }

        public override object this[int ordinal] => r[ordinal];
        public override object this[string name] => r[name];
        public override int Depth => r.Depth;
        public override int FieldCount => r.FieldCount;
        public override bool HasRows => r.HasRows;
        public override bool IsClosed => r.IsClosed;
        public override int RecordsAffected => r.RecordsAffected;
        public override bool GetBoolean(int i) => r.GetBoolean(i);
        public override byte GetByte(int i) => r.GetByte(i);
        public override long GetBytes(int i, long o, byte[] b, int bo, int len) => r.GetBytes(i, o, b, bo, len);
        public override char GetChar(int i) => r.GetChar(i);
        public override long GetChars(int i, long o, char[] b, int bo, int len) => r.GetChars(i, o, b, bo, len);
        public override string GetDataTypeName(int i) => r.GetDataTypeName(i);
        public override DateTime GetDateTime(int i) => r.GetDateTime(i);
        public override decimal GetDecimal(int i) => r.GetDecimal(i);
        public override double GetDouble(int i) => r.GetDouble(i);
        public override IEnumerator GetEnumerator() => new DbEnumerator(this, false);
        public override Type GetFieldType(int i) => r.GetFieldType(i);
        public override float GetFloat(int i) => r.GetFloat(i);
        public override Guid GetGuid(int i) => r.GetGuid(i);
        public override short GetInt16(int i) => r.GetInt16(i);
        public override int GetInt32(int i) => r.GetInt32(i);
        public override long GetInt64(int i) => r.GetInt64(i);
        public override string GetName(int i) => r.GetName(i);
        public override int GetOrdinal(string name) => r.GetOrdinal(name);
        public override DataTable GetSchemaTable() => r.GetSchemaTable();
        public override string GetString(int i) => r.GetString(i);
        public override object GetValue(int i) => r.GetValue(i);
        public override int GetValues(object[] values) => r.GetValues(values);
        public override bool IsDBNull(int i) => r.IsDBNull(i);
        public override bool NextResult() => r.NextResult();
        public override bool Read() => r.Read();
        public override void Close() => r.Close();
        protected override void Dispose(bool disposing) { if (disposing) r.Dispose(); base.Dispose(disposing); }
    }

    public sealed class OracleDataAdapter : DbDataAdapter
    {
        public OracleDataAdapter() { }
        public OracleDataAdapter(OracleCommand selectCommand) { SelectCommand = selectCommand; }
        public OracleDataAdapter(string selectCommandText, OracleConnection selectConnection)
        { SelectCommand = new OracleCommand(selectCommandText, selectConnection); }
        public OracleDataAdapter(string selectCommandText, string selectConnectionString)
        { SelectCommand = new OracleCommand(selectCommandText, new OracleConnection(selectConnectionString)); }

        public new OracleCommand SelectCommand { get => (OracleCommand)base.SelectCommand; set => base.SelectCommand = value; }
    }

    public sealed class OracleParameter : DbParameter
    {
        public OracleParameter() { }
        public OracleParameter(string parameterName, object value) { ParameterName = parameterName; Value = value; }

        public override DbType DbType { get; set; } = DbType.String;
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; } = "";
        public override int Size { get; set; }
        public override string SourceColumn { get; set; } = "";
        public override bool SourceColumnNullMapping { get; set; }
        public override object Value { get; set; }
        public override void ResetDbType() { DbType = DbType.String; }
    }

    public sealed class OracleParameterCollection : DbParameterCollection
    {
        readonly List<OracleParameter> items = new List<OracleParameter>();

        public OracleParameter Add(string name, object value) { var p = new OracleParameter(name, value); items.Add(p); return p; }
        public OracleParameter Add(OracleParameter p) { items.Add(p); return p; }
        public override int Add(object value) { items.Add((OracleParameter)value); return items.Count - 1; }
        public override void AddRange(Array values) { foreach (var v in values) Add(v); }
        public override void Clear() => items.Clear();
        public override bool Contains(object value) => items.Contains(value as OracleParameter);
        public override bool Contains(string value) => IndexOf(value) >= 0;
        public override void CopyTo(Array array, int index) => ((ICollection)items).CopyTo(array, index);
        public override int Count => items.Count;
        public override IEnumerator GetEnumerator() => items.GetEnumerator();
        public override int IndexOf(object value) => items.IndexOf(value as OracleParameter);
        public override int IndexOf(string parameterName)
            => items.FindIndex(p => string.Equals(p.ParameterName?.TrimStart(':'), parameterName?.TrimStart(':'), StringComparison.OrdinalIgnoreCase));
        public override void Insert(int index, object value) => items.Insert(index, (OracleParameter)value);
        public override bool IsFixedSize => false;
        public override bool IsReadOnly => false;
        public override bool IsSynchronized => false;
        public override void Remove(object value) => items.Remove(value as OracleParameter);
        public override void RemoveAt(int index) => items.RemoveAt(index);
        public override void RemoveAt(string parameterName) => items.RemoveAt(IndexOf(parameterName));
        public override object SyncRoot => items;
        protected override DbParameter GetParameter(int index) => items[index];
        protected override DbParameter GetParameter(string parameterName) => items[IndexOf(parameterName)];
        protected override void SetParameter(int index, DbParameter value) => items[index] = (OracleParameter)value;
        protected override void SetParameter(string parameterName, DbParameter value) => items[IndexOf(parameterName)] = (OracleParameter)value;
        public new OracleParameter this[int index] { get => items[index]; set => items[index] = value; }
        public new OracleParameter this[string name] { get => items[IndexOf(name)]; set => items[IndexOf(name)] = value; }
    }

    /// <summary>Oracle's data dictionary views the add-in reads, as subqueries over MariaDB's information_schema
    /// for the current schema (DATABASE()), with Oracle's column names.</summary>
    internal static class DictionaryViews
    {
        const string OracleType =
            "CASE WHEN DATA_TYPE = 'varchar' THEN 'VARCHAR2' WHEN DATA_TYPE = 'char' THEN 'CHAR' " +
            "WHEN DATA_TYPE IN ('decimal','int','bigint','smallint','tinyint','mediumint','double','float') THEN 'NUMBER' " +
            "WHEN DATA_TYPE IN ('date','datetime') THEN 'DATE' WHEN DATA_TYPE = 'timestamp' THEN 'TIMESTAMP(6)' " +
            "WHEN DATA_TYPE LIKE '%text' THEN 'CLOB' WHEN DATA_TYPE LIKE '%blob' THEN 'BLOB' " +
            "WHEN DATA_TYPE IN ('varbinary','binary') THEN 'RAW' ELSE UPPER(DATA_TYPE) END";

        const string Columns =
            "(SELECT TABLE_NAME, COLUMN_NAME, " + OracleType + " AS DATA_TYPE, " +
            "CASE WHEN DATA_TYPE IN ('varchar','char','varbinary','binary') THEN CHARACTER_MAXIMUM_LENGTH " +
            "WHEN DATA_TYPE IN ('date','datetime') THEN 7 WHEN DATA_TYPE = 'timestamp' THEN 11 " +
            "WHEN CHARACTER_MAXIMUM_LENGTH IS NOT NULL THEN 4000 ELSE 22 END AS DATA_LENGTH, " +
            "CASE WHEN DATA_TYPE IN ('double','float') THEN NULL ELSE NUMERIC_PRECISION END AS DATA_PRECISION, " +
            "CASE WHEN DATA_TYPE IN ('double','float') THEN NULL ELSE NUMERIC_SCALE END AS DATA_SCALE, " +
            "CASE WHEN IS_NULLABLE = 'YES' THEN 'Y' ELSE 'N' END AS NULLABLE, ORDINAL_POSITION AS COLUMN_ID " +
            "FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE())";

        static readonly Dictionary<string, string> Views = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["USER_TABLES"] = "(SELECT TABLE_NAME, TABLE_ROWS AS NUM_ROWS FROM information_schema.TABLES " +
                              "WHERE TABLE_SCHEMA = DATABASE() AND TABLE_TYPE = 'BASE TABLE')",
            ["USER_TAB_COLUMNS"] = Columns,
            ["USER_TAB_COLS"] = Columns,
            // USER: Oracle's current user (the schema here), so that "WHERE USERNAME <> USER" reads as in Oracle.
            // MariaDB's own schemas are not users of the Oracle stand-in.
            ["ALL_USERS"] = "(SELECT SCHEMA_NAME AS USERNAME, DATABASE() AS \"USER\" FROM information_schema.SCHEMATA " +
                            "WHERE SCHEMA_NAME NOT IN ('information_schema','mysql','performance_schema','sys'))",
            ["USER_SEQUENCES"] = "(SELECT TABLE_NAME AS SEQUENCE_NAME FROM information_schema.TABLES " +
                                 "WHERE TABLE_SCHEMA = DATABASE() AND TABLE_TYPE = 'SEQUENCE')",
            ["USER_TRIGGERS"] = "(SELECT TRIGGER_NAME, EVENT_OBJECT_TABLE AS TABLE_NAME, EVENT_MANIPULATION AS TRIGGERING_EVENT, " +
                                "'ENABLED' AS STATUS FROM information_schema.TRIGGERS WHERE TRIGGER_SCHEMA = DATABASE())",
        };

        // A view name standing as a table: after FROM, JOIN or a comma, not qualified further ("X.col").
        static readonly Regex Name = new Regex(
            @"(?<=\b(?:FROM|JOIN)\s+|,\s*)(?:SYS\.|PUBLIC\.)?(" + string.Join("|", Views.Keys) + @")\b(?!\s*\.)(?<alias>\s+(?:AS\s+)?(?<word>\w+))?",
            RegexOptions.IgnoreCase);

        static readonly HashSet<string> NotAliases = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "WHERE", "ORDER", "GROUP", "HAVING", "UNION", "MINUS", "INTERSECT", "EXCEPT", "JOIN", "INNER", "LEFT", "RIGHT",
            "FULL", "CROSS", "NATURAL", "ON", "USING", "CONNECT", "START", "FETCH", "LIMIT", "FOR", "OFFSET", "WINDOW",
        };

        /// <summary>The SQL with the views replaced; string literals and quoted names are left as they are.</summary>
        public static string Rewrite(string sql)
        {
            if (sql.IndexOf("USER_", StringComparison.OrdinalIgnoreCase) < 0 && sql.IndexOf("ALL_USERS", StringComparison.OrdinalIgnoreCase) < 0)
                return sql;
            var parts = Regex.Split(sql, @"('(?:[^']|'')*'|""[^""]*""|`[^`]*`)");
            for (int i = 0; i < parts.Length; i += 2)
                parts[i] = Name.Replace(parts[i], m =>
                {
                    string name = m.Groups[1].Value, alias = m.Groups["alias"].Value;
                    bool aliased = m.Groups["word"].Success && !NotAliases.Contains(m.Groups["word"].Value);
                    return Views[name] + (aliased ? "" : " " + name.ToUpperInvariant()) + alias;
                });
            return string.Concat(parts);
        }
    }

    public sealed class OracleException : DbException
    {
        public int Number { get; }
        public OracleException(int number, string message, Exception inner = null) : base(message, inner) { Number = number; }
        internal static OracleException From(MySqlException ex) => new OracleException(ex.Number, ex.Message, ex);
        public override int ErrorCode => Number;
    }
}

// `using` lines in the add-in name these namespaces without using a type from them; a namespace that holds no
// type does not exist for the compiler, so each gets one internal marker.
namespace Oracle.ManagedDataAccess.Types { internal static class NamespaceMarker { } }
namespace Oracle.DataAccess.Client { internal static class NamespaceMarker { } }
