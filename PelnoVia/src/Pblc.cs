using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Oracle.ManagedDataAccess.Client;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    /// <summary>
    /// 公共函数类：当前连接（PblcVar.ComputeType 为 "Mysql"、"SqlServer"、"Oracle" 或 "FolderPath"）上的查询与执行，
    /// ADO 记录集（Strsql / rs / Conn），以及字符串、Excel 小工具。
    /// 连接字符串参数 cnn 为 "" 时取当前连接（appSettings 的 MysqlConnStr / SqlConnStr / OracleConnStr，
    /// 其次是配置节 Mysql / SqlServer / Oracle 中名为 MysqlConnName / SqlConnName / OracleConnName 的连接，
    /// 最后是 DataSource / Server / DataBase / UID / PWD / EditCode）；类型参数 typ 为 "" 时取 PblcVar.ComputeType。
    /// </summary>
    internal class Pblc
    {
        #region 公共变量

        /// <summary>当前的 SQL 语句</summary>
        public string Strsql = "";

        /// <summary>当前记录集（RsOpen 打开的，或由 DataTableQuery.DataTableToRecordset 转换来的）</summary>
        public ADODB.Recordset rs;

        /// <summary>OpenDB / OpenMysql / OpenSql / OpenCSV 打开的 ADO 连接</summary>
        public ADODB.Connection Conn;

        // ExcMysql / ExcSql / ExcOracle 返回的读取器及其连接，由 CloseXXXClient 关闭
        private MySqlConnection mysqlReadCnn;
        private MySqlDataReader mysqlReader;
        private SqlConnection sqlReadCnn;
        private SqlDataReader sqlReader;
        private OracleConnection oracleReadCnn;
        private OracleDataReader oracleReader;

        // OpenMysqlClient / OpenSqlClient / OpenOracleClient 打开的常驻连接，RsopenXXX 在其上执行
        private MySqlConnection mysqlClient;
        private SqlConnection sqlClient;
        private OracleConnection oracleClient;

        /// <summary>
        /// One Random shared by every instance, so strings made in quick succession do not repeat
        /// the same seed. Random is not thread-safe, so all access goes through randomLock.
        /// </summary>
        private static readonly Random random = new Random();
        private static readonly object randomLock = new object();

        #endregion

        /// <summary>
        /// Each new instance rebuilds the shared PblcVar.CnnStrs map from the current configuration
        /// sections.
        /// </summary>
        public Pblc()
        {
            RefreshCnnStrs();
        }

        #region 连接字符串

        /// <summary>
        /// Reads an appSettings key. A thrown lookup and a null value both come back as "", so
        /// callers can test Length without null checks.
        /// </summary>
        private static string Setting(string key)
        {
            string v = null;
            try { v = ConfigMethod.GetAppsetting(key); } catch (Exception) { }
            return v ?? "";
        }

        /// <summary>写一个 appSettings 键；键不存在时新增，而不是像 ReviseAppsetting 那样抛出 NullReferenceException。</summary>
        private static void SetSetting(string key, string value)
        {
            // Both branches store "" in place of null, so a later Setting read never sees null.
            // Only the in-memory configuration changes here; ReviseConnectionSettings saves it
            // afterwards.
            if (PblcVar.cfg.AppSettings.Settings[key] == null)
                PblcVar.cfg.AppSettings.Settings.Add(key, value ?? "");
            else
                PblcVar.cfg.AppSettings.Settings[key].Value = value ?? "";
        }

        /// <summary>配置节 section 中名为 name 的连接字符串，没有时为 ""。</summary>
        private static string SectionConnStr(string section, string name)
        {
            // An empty name means no named connection is selected, so the section is not read at
            // all.
            if (string.IsNullOrEmpty(name)) return "";
            try
            {
                ConnSection sec = ConfigMethod.GetSection(section);
                if (sec == null) return "";
                foreach (DBConnElement e in sec.ElementCollection)
                {
                    // The name match is case-sensitive and the first element with that name wins.
                    // Any exception while reading the section also yields "".
                    if (e.ConnName.Equals(name)) return e.ConnStr;
                }
            }
            catch (Exception) { }
            return "";
        }

        /// <summary>
        /// 把三个配置节中的连接写入 PblcVar.CnnStrs，键为 "MYSQL!名称"、"SQL!名称"、"ORACLE!名称"，
        /// 文件夹为 "FOLDER"（PblcDBOPT.ExcWithDes 按这些键取连接）。
        /// </summary>
        private static void RefreshCnnStrs()
        {
            try
            {
                // Each row pairs a configuration section name with the key prefix used in
                // PblcVar.CnnStrs.
                string[,] map = { { "Mysql", "MYSQL" }, { "SqlServer", "SQL" }, { "Oracle", "ORACLE" } };
                for (int i = 0; i < map.GetLength(0); i++)
                {
                    ConnSection sec = ConfigMethod.GetSection(map[i, 0]);
                    if (sec == null) continue;
                    foreach (DBConnElement e in sec.ElementCollection)
                    {
                        // Key example: a connection named "Main DB" in section SqlServer is stored
                        // as "SQL!MAINDB", with spaces removed and letters uppercased. Entries are
                        // only added or overwritten here, never removed.
                        PblcVar.CnnStrs[(map[i, 1] + "!" + e.ConnName).Replace(" ", "").ToUpper()] = e.ConnStr;
                    }
                }
            }
            catch (Exception) { }
            // Set outside the try, so the folder entry exists even when reading the sections
            // failed.
            PblcVar.CnnStrs["FOLDER"] = PblcVar.Folder ?? "";
        }

        /// <summary>"k=v;k=v" 形式连接字符串中第一个出现的键（不区分大小写）的值，没有时为 ""。</summary>
        private static string CnnValue(string cnnStr, params string[] keys)
        {
            // Null or empty input gives "" without splitting.
            if (string.IsNullOrEmpty(cnnStr)) return "";
            foreach (string part in SplitCnn(cnnStr))
            {
                // eq <= 0 skips parts that have no '=' or an empty key, including the empty parts
                // that ";;" produces.
                int eq = part.IndexOf('=');
                if (eq <= 0) continue;
                // Runs of whitespace inside a key collapse to one space, so "User   ID" still
                // matches "User ID".
                string k = Regex.Replace(part.Substring(0, eq).Trim(), @"\s+", " ");
                // The first matching part in the string wins, not the first key in keys. For
                // "Uid=a;User=b" with keys ("User", "Uid"), the result is "a". The value is
                // everything after the first '=', so values that contain '=' stay whole.
                foreach (string key in keys)
                {
                    if (k.Equals(key, StringComparison.OrdinalIgnoreCase))
                    {
                        string v = part.Substring(eq + 1).Trim();
                        // Strips one pair of matching outer braces or quotes. For example,
                        // "Driver={X Driver}" gives "X Driver".
                        if (v.Length >= 2 && (v[0] == '{' && v[v.Length - 1] == '}' || v[0] == '\'' && v[v.Length - 1] == '\'' || v[0] == '"' && v[v.Length - 1] == '"'))
                            v = v.Substring(1, v.Length - 2);
                        return v;
                    }
                }
            }
            return "";
        }

        // 按 ";" 切分，括号（Oracle 描述符）和 {} 内的 ";" 不切
        private static IEnumerable<string> SplitCnn(string cnnStr)
        {
            // Parentheses and braces share one depth counter, and a closing bracket never drives
            // it below zero. For example, "Data Source=(DESCRIPTION=(A=1;B=2));User Id=u" splits
            // into two parts, not three.
            StringBuilder sb = new StringBuilder();
            int depth = 0;
            foreach (char c in cnnStr)
            {
                if (c == '(' || c == '{') depth++;
                else if ((c == ')' || c == '}') && depth > 0) depth--;
                if (c == ';' && depth == 0)
                {
                    yield return sb.ToString();
                    sb.Clear();
                }
                else sb.Append(c);
            }
            // A trailing part without ';' is still emitted, while a trailing ';' adds no empty
            // part.
            if (sb.Length > 0) yield return sb.ToString();
        }

        /// <summary>Mysql 连接字符串（MySql.Data 格式）</summary>
        internal static string MysqlCnnStr(string cnn)
        {
            // Lookup order: the explicit cnn, then MysqlConnStr, then the section connection named
            // by MysqlConnName, then the separate Server/DataBase/UID/PWD/EditCode keys. The
            // separate keys are used only when DataSource is "Mysql".
            string cs = cnn ?? "";
            if (cs.Length == 0) cs = Setting("MysqlConnStr");
            if (cs.Length == 0) cs = SectionConnStr("Mysql", Setting("MysqlConnName"));
            if (cs.Length == 0 && Setting("DataSource").Equals("Mysql"))
            {
                cs = "Server=" + Setting("Server") + ";Database=" + Setting("DataBase") + ";Uid=" + Setting("UID") + ";Pwd=" + Setting("PWD") + ";";
                if (Setting("EditCode").Length > 0) cs += "Charset=" + Setting("EditCode") + ";";
            }
            if (cs.Length == 0) throw new InvalidOperationException("没有可用的Mysql连接，请先设置数据库连接！");
            // 连接窗体未填字符集时保存的是 "Charset="，空值交给驱动会出错，去掉
            cs = Regex.Replace(cs, @"(?i)(^|;)\s*charset\s*=\s*(?=;|$)", "$1");
            // ODBC 形式的串（Driver={MySQL ODBC..};Server=..;Uid=..）去掉驱动名后 MySql.Data 可以识别
            string driver = CnnValue(cs, "Driver");
            // A Driver or Provider key triggers a rebuild that keeps only server, optional port,
            // database, user, password and charset. For example,
            // "Driver={X};Server=h;Database=d;User=u;Password=p;" becomes
            // "Server=h;Database=d;Uid=u;Pwd=p;".
            if (driver.Length > 0 || CnnValue(cs, "Provider").Length > 0)
            {
                cs = "Server=" + CnnValue(cs, "Server", "Host") + ";" +
                     (CnnValue(cs, "Port").Length > 0 ? "Port=" + CnnValue(cs, "Port") + ";" : "") +
                     "Database=" + CnnValue(cs, "Database", "DB") + ";Uid=" + CnnValue(cs, "Uid", "User", "User ID") +
                     ";Pwd=" + CnnValue(cs, "Pwd", "Password") + ";" +
                     (CnnValue(cs, "Charset").Length > 0 ? "Charset=" + CnnValue(cs, "Charset") + ";" : "");
            }
            return cs;
        }

        /// <summary>SqlServer 连接字符串（System.Data.SqlClient 格式）</summary>
        internal static string SqlCnnStr(string cnn)
        {
            // Same lookup order as MysqlCnnStr, using the SqlConnStr and SqlConnName keys and
            // DataSource "SqlServer".
            string cs = cnn ?? "";
            if (cs.Length == 0) cs = Setting("SqlConnStr");
            if (cs.Length == 0) cs = SectionConnStr("SqlServer", Setting("SqlConnName"));
            if (cs.Length == 0 && Setting("DataSource").Equals("SqlServer"))
            {
                cs = "Data Source=" + Setting("Server") + ";Initial Catalog=" + Setting("DataBase") + ";";
                // An empty UID selects Windows authentication instead of a user and password.
                cs += Setting("UID").Length == 0 ? "Integrated Security=SSPI;" : "User ID=" + Setting("UID") + ";Password=" + Setting("PWD") + ";";
            }
            if (cs.Length == 0) throw new InvalidOperationException("没有可用的SqlServer连接，请先设置数据库连接！");
            // OLE DB or ODBC strings are rebuilt. For example,
            // "Provider=P;Server=s;Database=d;Uid=u;Pwd=p" becomes "Data Source=s;Initial
            // Catalog=d;User ID=u;Password=p;". An empty user again selects Integrated Security.
            if (CnnValue(cs, "Provider").Length > 0 || CnnValue(cs, "Driver").Length > 0)
            {
                string uid = CnnValue(cs, "User ID", "Uid", "User");
                cs = "Data Source=" + CnnValue(cs, "Data Source", "Server") + ";Initial Catalog=" + CnnValue(cs, "Initial Catalog", "Database") + ";" +
                     (uid.Length == 0 ? "Integrated Security=SSPI;" : "User ID=" + uid + ";Password=" + CnnValue(cs, "Password", "Pwd") + ";");
            }
            return cs;
        }

        /// <summary>Oracle 连接字符串（Oracle.ManagedDataAccess 格式）。DBConnOracle3 保存的 ODBC 串
        /// "Driver={..};DBQ=server:port/db;UID=..;PWD=..;" 和 DBConnOracle2 的 "DSN=..;UID=..;PWD=..;" 都转换为 Data Source=..</summary>
        internal static string OracleCnnStr(string cnn)
        {
            string cs = cnn ?? "";
            if (cs.Length == 0) cs = Setting("OracleConnStr");
            if (cs.Length == 0) cs = SectionConnStr("Oracle", Setting("OracleConnName"));
            if (cs.Length == 0 && Setting("DataSource").Equals("Oracle"))
            {
                // Server and DataBase are joined as "server/database", and the "/" is left out
                // when DataBase is empty.
                cs = "Data Source=" + Setting("Server") + (Setting("DataBase").Length > 0 ? "/" + Setting("DataBase") : "") +
                     ";User Id=" + Setting("UID") + ";Password=" + Setting("PWD") + ";";
            }
            if (cs.Length == 0) throw new InvalidOperationException("没有可用的Oracle连接，请先设置数据库连接！");
            // DBQ takes priority. DSN is used only when the string has no Data Source, so a
            // managed string without DBQ passes through unchanged.
            string source = CnnValue(cs, "DBQ");
            if (source.Length == 0 && CnnValue(cs, "Data Source").Length == 0) source = CnnValue(cs, "DSN");
            if (source.Length > 0)
            {
                // Trace: "Driver={X};DBQ=srv/db;UID=u;PWD=p;" becomes "Data Source=srv/db;User
                // Id=u;Password=p;". Any other keys in the original string are dropped.
                cs = "Data Source=" + source + ";User Id=" + CnnValue(cs, "UID", "User ID", "User") + ";Password=" + CnnValue(cs, "PWD", "Password") + ";";
            }
            return cs;
        }

        /// <summary>"" 取 PblcVar.ComputeType；也接受 "MYSQL"、"SQL"、"ORACLE"、"FOLDER" 这类写法。</summary>
        private static string DbType(string typ)
        {
            // Unknown values are returned unchanged (not trimmed or case-folded), so the callers'
            // switch statements reach their default or throwing branches. "" stays "", which
            // ButtonDisable and ReviseDatabaseConnectTag treat as not connected.
            string t = string.IsNullOrEmpty(typ) ? (PblcVar.ComputeType ?? "") : typ;
            switch (t.Trim().ToUpper())
            {
                case "MYSQL": return "Mysql";
                case "SQLSERVER":
                case "SQL": return "SqlServer";
                case "ORACLE": return "Oracle";
                case "FOLDERPATH":
                case "FOLDER": return "FolderPath";
            }
            return t;
        }

        /// <summary>
        /// Expects the canonical names that DbType returns. "FolderPath" is not handled here, so
        /// callers must branch off folder mode before calling. The connection comes back unopened,
        /// and the caller owns and disposes it.
        /// </summary>
        internal static DbConnection NewConnection(string typ, string cnn)
        {
            switch (typ)
            {
                case "Mysql": return new MySqlConnection(MysqlCnnStr(cnn));
                case "SqlServer": return new SqlConnection(SqlCnnStr(cnn));
                case "Oracle": return new OracleConnection(OracleCnnStr(cnn));
            }
            throw new InvalidOperationException("未知的数据源类型：" + typ);
        }

        /// <summary>连接 c 上的命令：语句 sql、超时 PblcVar.commandTimeout，参数以 名称, 值 成对给出（名称原样，null 值为 DBNull）。</summary>
        internal static DbCommand NewCommand(DbConnection c, string sql, params object[] nameValues)
        {
            // The command belongs to c and inherits its provider, so the parameter naming (with
            // '@' for MySQL and SQL Server, bare names for Oracle) is the caller's to choose.
            DbCommand cmd = c.CreateCommand();
            cmd.CommandText = sql;
            cmd.CommandTimeout = PblcVar.commandTimeout;
            // Arguments are read as name/value pairs, and an odd trailing name is ignored. For
            // example, ("@tb", "x", "@col") adds only @tb. Every name must be a string, or the
            // cast throws.
            for (int i = 0; i + 1 < nameValues.Length; i += 2)
            {
                DbParameter p = cmd.CreateParameter();
                p.ParameterName = (string)nameValues[i];
                p.Value = nameValues[i + 1] ?? DBNull.Value;
                cmd.Parameters.Add(p);
            }
            return cmd;
        }

        /// <summary>
        /// Any type other than Mysql or SqlServer is treated as Oracle, and the cast throws if cmd
        /// came from a different provider. The connection is already open, so Fill leaves it open
        /// for the caller's using block to close.
        /// </summary>
        private static DataTable Fill(string typ, DbCommand cmd)
        {
            DbDataAdapter da;
            switch (typ)
            {
                case "Mysql": da = new MySqlDataAdapter((MySqlCommand)cmd); break;
                case "SqlServer": da = new SqlDataAdapter((SqlCommand)cmd); break;
                default: da = new OracleDataAdapter((OracleCommand)cmd); break;
            }
            using (da)
            {
                DataTable dt = new DataTable();
                da.Fill(dt);
                return dt;
            }
        }

        /// <summary>在 typ 类型的连接上执行带参数的查询（参数以 名称, 值 成对给出）。</summary>
        private static DataTable QueryTable(string typ, string cnn, string sql, params object[] nameValues)
        {
            // Opens a new connection for each call and disposes it on return, so nothing is shared
            // between calls. Exceptions propagate to the caller.
            using (DbConnection c = NewConnection(typ, cnn))
            {
                c.Open();
                using (DbCommand cmd = NewCommand(c, sql, nameValues))
                    return Fill(typ, cmd);
            }
        }

        /// <summary>
        /// Returns the row count that the driver reports. Like QueryTable, it uses its own
        /// short-lived connection.
        /// </summary>
        private static int ExecuteNonQuery(string typ, string cnn, string sql)
        {
            using (DbConnection c = NewConnection(typ, cnn))
            {
                c.Open();
                using (DbCommand cmd = NewCommand(c, sql))
                    return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>当前数据库名：Mysql 的 Database、SqlServer 的 Initial Catalog、Oracle 的用户（模式）名，文件夹模式为文件夹路径。</summary>
        public string sDatabase
        {
            // Each branch resolves the configured connection string, so the getter throws when the
            // current source has no connection. For Oracle, the user name is uppercased because it
            // is the schema name.
            get
            {
                switch (DbType(""))
                {
                    case "Mysql":
                        return CnnValue(MysqlCnnStr(""), "Database", "DB", "Initial Catalog");
                    case "SqlServer":
                        return CnnValue(SqlCnnStr(""), "Initial Catalog", "Database");
                    case "Oracle":
                        return CnnValue(OracleCnnStr(""), "User Id", "UID", "User").ToUpper();
                    case "FolderPath":
                        return PblcVar.Folder;
                }
                return "";
            }
        }

        #endregion

        #region 连接字符串解析与配置

        /// <summary>
        /// These parsers search a connection string for several alias keys. The first matching part
        /// of the string wins, and "" means no key was found.
        /// </summary>
        public string ParseServer(string connStr)
        {
            return CnnValue(connStr, "Server", "Data Source", "Host", "Address");
        }

        public string ParseDataBase(string connStr)
        {
            return CnnValue(connStr, "Database", "Initial Catalog", "DB");
        }

        public string ParseUid(string connStr)
        {
            return CnnValue(connStr, "Uid", "User ID", "User", "UserName");
        }

        public string ParsePwd(string connStr)
        {
            return CnnValue(connStr, "Pwd", "Password");
        }

        public string ParseEditCode(string connStr)
        {
            return CnnValue(connStr, "Charset", "Character Set", "CharacterSet");
        }

        /// <summary>保存当前数据源的设置：appSettings 的 DataSource、Server、DataBase、UID、PWD、EditCode。</summary>
        public void ReviseConnectionSettings(string dataSource, string server, string database, string uid, string pwd, string editCode)
        {
            // Only the in-memory appSettings change until Save. The section refresh and
            // RefreshCnnStrs come after the save so that both read the stored values.
            SetSetting("DataSource", dataSource);
            SetSetting("Server", server);
            SetSetting("DataBase", database);
            SetSetting("UID", uid);
            SetSetting("PWD", pwd);
            SetSetting("EditCode", editCode);
            PblcVar.cfg.Save();
            ConfigMethod.RefreshSection("appSettings");
            RefreshCnnStrs();
        }

        #endregion

        #region 功能区

        private static SqlCelRibbon Ribbon()
        {
            try
            {
                // Returns null when the ribbon collection is missing or reading it throws. Every
                // caller then skips its UI changes.
                return Globals.Ribbons == null ? null : Globals.Ribbons.SqlCelRibbon;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>当前连接显示在功能区“数据库连接”菜单的提示中，当前类型的连接按钮提示为“当前连接：…”。</summary>
        public void ReviseDatabaseConnectTag()
        {
            // Rebuilds PblcVar.CnnStrs first, so the tooltip and the key map reflect the same
            // configuration.
            RefreshCnnStrs();
            SqlCelRibbon rb = Ribbon();
            if (rb == null) return;
            string type = DbType("");
            string name = "";
            string detail = "";
            switch (type)
            {
                case "Mysql":
                    name = Setting("MysqlConnName");
                    detail = Setting("Server") + "/" + Setting("DataBase");
                    break;
                case "SqlServer":
                    name = Setting("SqlConnName");
                    detail = Setting("Server") + "/" + Setting("DataBase");
                    break;
                case "Oracle":
                    name = Setting("OracleConnName");
                    detail = Setting("Server") + "/" + Setting("DataBase");
                    break;
                case "FolderPath":
                    name = PblcVar.Folder;
                    break;
            }
            // Example: type Mysql, MysqlConnName "Main", Server "h", DataBase "d" gives
            // "当前连接：Mysql - Main (h/d)". With Server and DataBase both empty, detail is "/", which
            // trims to nothing, so the parentheses are left out.
            string tag = type.Length == 0 ? "当前未连接数据库" : "当前连接：" + type + (name.Length > 0 ? " - " + name : "") + (detail.Trim('/').Length > 0 ? " (" + detail + ")" : "");
            rb.DataBaseCnnt.ScreenTip = "数据库连接";
            rb.DataBaseCnnt.SuperTip = tag;
            // Only the button for the current type shows the full tag; the others keep their
            // generic tooltips.
            rb.MysqlDB2.ScreenTip = type.Equals("Mysql") ? tag : "连接到Mysql数据库";
            rb.SqlServer2.ScreenTip = type.Equals("SqlServer") ? tag : "连接到Sql Server数据库";
            rb.Oracle2.ScreenTip = type.Equals("Oracle") ? tag : "连接到Oracle数据库";
            rb.FolderPth2.ScreenTip = type.Equals("FolderPath") ? tag : "连接到一个文件夹";
        }

        // 功能区中操作表的组（“配置”和“打开”两组始终可用）
        private static IEnumerable<Microsoft.Office.Tools.Ribbon.RibbonGroup> TableGroups(SqlCelRibbon rb, bool modifyingOnly)
        {
            // With modifyingOnly false, all ten groups are returned; with true, only the last six,
            // which change data.
            if (!modifyingOnly)
            {
                yield return rb.group2;
                yield return rb.ViewTB;
                yield return rb.Export;
                yield return rb.ReadFiles;
            }
            yield return rb.ReviseTB;
            yield return rb.group3;
            yield return rb.group4;
            yield return rb.DataCopy;
            yield return rb.CrossTable;
            yield return rb.group5;
        }

        private static void SetGroupEnabled(Microsoft.Office.Tools.Ribbon.RibbonGroup group, bool enabled)
        {
            // Null groups are skipped, so a missing ribbon control does not stop the loop.
            if (group == null) return;
            foreach (Microsoft.Office.Tools.Ribbon.RibbonControl c in group.Items)
            {
                c.Enabled = enabled;
            }
        }

        /// <summary>启用功能区上操作表的按钮。</summary>
        public void ButtonAble()
        {
            // Enables all ten table groups regardless of the source or user power.
            SqlCelRibbon rb = Ribbon();
            if (rb == null) return;
            foreach (var g in TableGroups(rb, false)) SetGroupEnabled(g, true);
        }

        /// <summary>禁用当前状态下不可用的按钮：未连接任何数据源时禁用所有操作表的按钮，只读用户（PblcVar.UserPower）禁用修改类按钮。</summary>
        public void ButtonDisable()
        {
            SqlCelRibbon rb = Ribbon();
            if (rb == null) return;
            // This method only disables groups. When a source is set and PblcVar.UserPower is
            // false, nothing changes, and groups disabled earlier stay disabled until ButtonAble
            // runs.
            if (DbType("").Length == 0)
            {
                foreach (var g in TableGroups(rb, false)) SetGroupEnabled(g, false);
            }
            else if (PblcVar.UserPower)
            {
                foreach (var g in TableGroups(rb, true)) SetGroupEnabled(g, false);
            }
        }

        #endregion

        #region 查询到 DataTable

        /// <summary>在 Mysql 上查询</summary>
        public DataTable DBToTB(string sql, string cnn = "")
        {
            // Runs the SQL as given with no parameters. An empty cnn means the configured MySQL
            // connection.
            return QueryTable("Mysql", cnn, sql);
        }

        /// <summary>在 SqlServer 上查询</summary>
        public DataTable SqlDBToTB(string sql, string cnn = "")
        {
            return QueryTable("SqlServer", cnn, sql);
        }

        /// <summary>在 Oracle 上查询</summary>
        public DataTable OrclDBToTB(string sql, string cnn = "")
        {
            return QueryTable("Oracle", cnn, sql);
        }

        /// <summary>在当前数据源上查询；文件夹模式下 cnn 为文件夹（"" 为 PblcVar.Folder），SQL 经文本驱动执行。</summary>
        public DataTable GetData(string sql, string cnn = "", string typ = "")
        {
            // In folder mode, cnn is a folder path, not a connection string; otherwise it is
            // passed to the provider's connection string lookup.
            string t = DbType(typ);
            if (t.Equals("FolderPath"))
            {
                return SlctCSVToDataTable(sql, string.IsNullOrEmpty(cnn) ? PblcVar.Folder : cnn);
            }
            return QueryTable(t, cnn, sql);
        }

        /// <summary>经文本驱动在文件夹 folder 上执行 SELECT，文件名即表名。</summary>
        public DataTable SlctCSVToDataTable(string sql, string folder)
        {
            // The text driver gets the code page string from CsvEncodestr and is disposed as soon
            // as the query returns.
            using (TextDriver.FolderDatabase fdb = new TextDriver.FolderDatabase(folder, CsvEncodestr()))
            {
                return fdb.Query(sql);
            }
        }

        #endregion

        #region 执行（非查询）

        /// <summary>在当前数据源上执行非查询语句，返回受影响的行数；出错时提示错误并返回 -1。</summary>
        public int UpdateDB(string sql, string cnn = "", string typ = "")
        {
            // Any failure is shown in a message box and returns -1, so callers continue instead of
            // catching.
            try
            {
                return UpdateDirectly(sql, cnn, typ);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "执行出错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }
        }

        /// <summary>同 UpdateDB，但出错时抛出异常（调用方据此改用别的语句）。</summary>
        public int UpdateDirectly(string sql, string cnn = "", string typ = "")
        {
            string t = DbType(typ);
            if (t.Equals("FolderPath"))
            {
                // In folder mode, the statement runs through the text driver on the given folder,
                // or on PblcVar.Folder when cnn is empty.
                using (TextDriver.FolderDatabase fdb = new TextDriver.FolderDatabase(string.IsNullOrEmpty(cnn) ? PblcVar.Folder : cnn, CsvEncodestr()))
                {
                    return fdb.Execute(sql);
                }
            }
            return ExecuteNonQuery(t, cnn, sql);
        }

        /// <summary>
        /// These typed variants skip DbType and let exceptions propagate.
        /// </summary>
        public int UpdateMysql(string sql, string cnn = "")
        {
            return ExecuteNonQuery("Mysql", cnn, sql);
        }

        public int UpdateSql(string sql, string cnn = "")
        {
            return ExecuteNonQuery("SqlServer", cnn, sql);
        }

        public int UpdateOracle(string sql, string cnn = "")
        {
            return ExecuteNonQuery("Oracle", cnn, sql);
        }

        #endregion

        #region 读取器（保持连接，由 CloseXXXClient 关闭）

        public MySqlDataReader ExcMysql(string sql, string cnn = "")
        {
            // Closes any previous MySQL reader and its connection first, so an instance has at
            // most one MySQL reader open. The returned reader needs its connection open, so the
            // caller must finish reading before calling CloseMySqlClient.
            CloseMySqlClient();
            mysqlReadCnn = new MySqlConnection(MysqlCnnStr(cnn));
            mysqlReadCnn.Open();
            MySqlCommand cmd = new MySqlCommand(sql, mysqlReadCnn) { CommandTimeout = PblcVar.commandTimeout };
            mysqlReader = cmd.ExecuteReader();
            return mysqlReader;
        }

        public void CloseMySqlClient()
        {
            // The reader is closed before its connection, and both fields are cleared so a
            // repeated call does nothing.
            if (mysqlReader != null) { if (!mysqlReader.IsClosed) mysqlReader.Close(); mysqlReader = null; }
            if (mysqlReadCnn != null) { mysqlReadCnn.Close(); mysqlReadCnn.Dispose(); mysqlReadCnn = null; }
        }

        public SqlDataReader ExcSql(string sql, string cnn = "")
        {
            // Same pattern as ExcMysql: the previous SQL Server reader and connection are closed
            // before a new one is opened.
            CloseSqlClient();
            sqlReadCnn = new SqlConnection(SqlCnnStr(cnn));
            sqlReadCnn.Open();
            SqlCommand cmd = new SqlCommand(sql, sqlReadCnn) { CommandTimeout = PblcVar.commandTimeout };
            sqlReader = cmd.ExecuteReader();
            return sqlReader;
        }

        public void CloseSqlClient()
        {
            if (sqlReader != null) { if (!sqlReader.IsClosed) sqlReader.Close(); sqlReader = null; }
            if (sqlReadCnn != null) { sqlReadCnn.Close(); sqlReadCnn.Dispose(); sqlReadCnn = null; }
        }

        public OracleDataReader ExcOracle(string sql, string cnn = "")
        {
            // Same pattern as ExcMysql for Oracle.
            CloseOracleClient();
            oracleReadCnn = new OracleConnection(OracleCnnStr(cnn));
            oracleReadCnn.Open();
            OracleCommand cmd = new OracleCommand(sql, oracleReadCnn) { CommandTimeout = PblcVar.commandTimeout };
            oracleReader = cmd.ExecuteReader();
            return oracleReader;
        }

        public void CloseOracleClient()
        {
            if (oracleReader != null) { if (!oracleReader.IsClosed) oracleReader.Close(); oracleReader = null; }
            if (oracleReadCnn != null) { oracleReadCnn.Close(); oracleReadCnn.Dispose(); oracleReadCnn = null; }
        }

        #endregion

        #region 常驻连接（合并表时循环执行 INSERT ... SELECT）

        public void OpenMysqlClient()
        {
            // Disposes any previous resident connection before replacing it. This always uses the
            // configured connection (cnn "").
            if (mysqlClient != null) mysqlClient.Dispose();
            mysqlClient = new MySqlConnection(MysqlCnnStr(""));
            mysqlClient.Open();
        }

        public void RsopenMysql(string sql)
        {
            // Reopens when the connection is missing or not open, so a loop of statements reuses
            // one connection without reconnecting each time.
            if (mysqlClient == null || mysqlClient.State != ConnectionState.Open) OpenMysqlClient();
            using (MySqlCommand cmd = new MySqlCommand(sql, mysqlClient) { CommandTimeout = PblcVar.commandTimeout })
                cmd.ExecuteNonQuery();
        }

        public void OpenSqlClient()
        {
            if (sqlClient != null) sqlClient.Dispose();
            sqlClient = new SqlConnection(SqlCnnStr(""));
            sqlClient.Open();
        }

        public void RsopenSql(string sql)
        {
            // Same reuse rule as RsopenMysql, on the SQL Server resident connection.
            if (sqlClient == null || sqlClient.State != ConnectionState.Open) OpenSqlClient();
            using (SqlCommand cmd = new SqlCommand(sql, sqlClient) { CommandTimeout = PblcVar.commandTimeout })
                cmd.ExecuteNonQuery();
        }

        public void OpenOracleClient()
        {
            if (oracleClient != null) oracleClient.Dispose();
            oracleClient = new OracleConnection(OracleCnnStr(""));
            oracleClient.Open();
        }

        public void RsopenOracle(string sql)
        {
            // Same reuse rule as RsopenMysql, on the Oracle resident connection.
            if (oracleClient == null || oracleClient.State != ConnectionState.Open) OpenOracleClient();
            using (OracleCommand cmd = new OracleCommand(sql, oracleClient) { CommandTimeout = PblcVar.commandTimeout })
                cmd.ExecuteNonQuery();
        }

        #endregion

        #region ADO 连接与记录集

        /// <summary>
        /// The previous Conn is closed first. The timeout is set before Open, and Open passes empty
        /// user and password because the credentials are in the string; -1 is ADO's
        /// unspecified-options value.
        /// </summary>
        private void NewConn(string connStr)
        {
            CloseConn();
            Conn = new ADODB.ConnectionClass();
            Conn.ConnectionString = connStr;
            Conn.CommandTimeout = PblcVar.commandTimeout;
            Conn.Open("", "", "", -1);
        }

        private void CloseConn()
        {
            try
            {
                // State 0 is ADO's closed state. Errors while closing are swallowed so NewConn can
                // always go on.
                if (Conn != null && Conn.State != 0) Conn.Close();
            }
            catch (Exception) { }
        }

        /// <summary>按当前数据源打开 Conn；文件夹模式打开文本驱动，cnn 为文件夹（"" 为 PblcVar.Folder）。</summary>
        public void OpenDB(string cnn)
        {
            switch (DbType(""))
            {
                case "Mysql": OpenMysql(cnn); break;
                case "SqlServer": OpenSql(cnn); break;
                // Oracle goes through the OraOLEDB provider, prefixed to the managed-format string
                // that OracleCnnStr produces.
                case "Oracle": NewConn("Provider=OraOLEDB.Oracle;" + OracleCnnStr(cnn)); break;
                case "FolderPath": OpenCSV(string.IsNullOrEmpty(cnn) ? PblcVar.Folder : cnn, CsvEncodestr()); break;
                default: throw new InvalidOperationException("请先设置数据库连接！");
            }
        }

        /// <summary>经 MySQL ODBC 驱动打开 Conn</summary>
        public void OpenMysql(string cnn)
        {
            // MysqlCnnStr removes any Driver key, so exactly one ODBC driver name ends up in front
            // of the MySql.Data-format string.
            NewConn("Driver={MySQL ODBC 8.0 Unicode Driver};" + MysqlCnnStr(cnn));
        }

        /// <summary>经 SQL Server OLE DB 打开 Conn</summary>
        public void OpenSql(string cnn)
        {
            NewConn("Provider=SQLOLEDB;" + SqlCnnStr(cnn));
        }

        /// <summary>打开文件夹上的文本驱动（先 ACE OLE DB，失败再用 ODBC 文本驱动），charset 为代码页，如 65001、936。</summary>
        public void OpenCSV(string folder, string charset)
        {
            try
            {
                // HDR=YES treats the first line of each file as column names. The folder path is
                // inserted as is.
                NewConn("Provider=Microsoft.ACE.OLEDB.12.0;Data source=" + folder + ";Extended Properties='TEXT;HDR=YES;CharacterSet=" + charset + "';");
            }
            catch (Exception)
            {
                // Used only when the ACE provider fails to open, for example when it is not
                // installed.
                NewConn("Provider=MSDASQL;Driver={Microsoft Text Driver (*.txt; *.csv)};DBQ=" + folder + ";CharacterSet=" + charset + ";");
            }
        }

        /// <summary>在连接 c 上打开 SQL 的记录集，结果放在 this.rs（参数按值传入，调用方随后读 pb.rs）。</summary>
        public void RsOpen(ADODB.Recordset recordset, string sql, ADODB.Connection c)
        {
            try
            {
                // Closing errors are swallowed, so a broken old recordset does not block opening a
                // new one.
                if (recordset != null && recordset.State != 0) recordset.Close();
                if (rs != null && !ReferenceEquals(rs, recordset) && rs.State != 0) rs.Close();
            }
            catch (Exception) { }
            ADODB.Recordset r = new ADODB.RecordsetClass();
            // The recordset is static and read-only. If Open throws, rs still holds the previous
            // recordset, and the recordset argument itself is never reassigned.
            r.Open(sql, c, ADODB.CursorTypeEnum.adOpenStatic, ADODB.LockTypeEnum.adLockReadOnly, (int)ADODB.CommandTypeEnum.adCmdText);
            rs = r;
        }

        /// <summary>关闭 rs 与 Conn</summary>
        public void CloseOdbc()
        {
            try
            {
                // The recordset is closed before its connection.
                if (rs != null && rs.State != 0) rs.Close();
            }
            catch (Exception) { }
            CloseConn();
        }

        #endregion

        #region 表与字段

        /// <summary>表是否存在；文件夹模式下为 PblcVar.Folder 中的文件是否存在。</summary>
        public bool IsTablein(string tb, string cnn = "", string typ = "")
        {
            if (string.IsNullOrEmpty(tb)) return false;
            string t = DbType(typ);
            switch (t)
            {
                case "FolderPath":
                    // The path is plain concatenation, so the folder must already end with a path
                    // separator.
                    return File.Exists((string.IsNullOrEmpty(cnn) ? PblcVar.Folder : cnn) + tb);
                case "Mysql":
                    // DATABASE() limits the check to the schema of the current connection.
                    return Convert.ToInt64(QueryTable(t, cnn, "SELECT COUNT(1) FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = @tb", "@tb", tb).Rows[0][0]) > 0;
                case "SqlServer":
                    // This checks every schema of the current database, with no schema filter.
                    return Convert.ToInt64(QueryTable(t, cnn, "SELECT COUNT(1) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = @tb", "@tb", tb).Rows[0][0]) > 0;
                case "Oracle":
                    // Unquoted Oracle names are stored in uppercase, so both the exact and the
                    // uppercased name match. Oracle binds positionally by default, so each
                    // placeholder gets its own parameter with the same value.
                    return Convert.ToInt64(QueryTable(t, cnn, "SELECT COUNT(1) FROM USER_TABLES WHERE TABLE_NAME = :tb OR TABLE_NAME = UPPER(:tb2)", "tb", tb, "tb2", tb).Rows[0][0]) > 0;
            }
            throw new InvalidOperationException("请先设置数据库连接！");
        }

        /// <summary>字段是否在表中（不区分大小写）。</summary>
        public bool IsColumnin(string tb, string col)
        {
            string t = DbType("");
            DataTable dt;
            switch (t)
            {
                case "FolderPath":
                    // For files, the header row is compared after trimming, ignoring case.
                    return new ReadData().CSVTODatatable3(PblcVar.Folder + tb, 0, CsvEncoding()).Columns
                        .Cast<DataColumn>().Any(c => c.ColumnName.Trim().Equals(col.Trim(), StringComparison.OrdinalIgnoreCase));
                case "Mysql":
                    // Always uses the current type and the configured connection, unlike
                    // IsTablein, which takes cnn and typ.
                    dt = QueryTable(t, "", "SELECT COUNT(1) FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = @tb AND UPPER(COLUMN_NAME) = UPPER(@col)", "@tb", tb, "@col", col);
                    break;
                case "SqlServer":
                    dt = QueryTable(t, "", "SELECT COUNT(1) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @tb AND UPPER(COLUMN_NAME) = UPPER(@col)", "@tb", tb, "@col", col);
                    break;
                case "Oracle":
                    dt = QueryTable(t, "", "SELECT COUNT(1) FROM USER_TAB_COLUMNS WHERE (TABLE_NAME = :tb OR TABLE_NAME = UPPER(:tb2)) AND UPPER(COLUMN_NAME) = UPPER(:col)", "tb", tb, "tb2", tb, "col", col);
                    break;
                default:
                    throw new InvalidOperationException("请先设置数据库连接！");
            }
            return Convert.ToInt64(dt.Rows[0][0]) > 0;
        }

        /// <summary>SqlServer 表的标识列（IDENTITY）名，没有时为 ""。</summary>
        public string GetSqlIdent(string tb, string cnn = "")
        {
            // OBJECT_ID accepts schema-qualified names. A table without an identity column, or an
            // unknown table, returns no rows and so "".
            DataTable dt = QueryTable("SqlServer", cnn, "SELECT name FROM sys.identity_columns WHERE object_id = OBJECT_ID(@tb)", "@tb", tb);
            return dt.Rows.Count > 0 ? Convert.ToString(dt.Rows[0][0]) : "";
        }

        /// <summary>删除表（不存在时不做任何事）；文件夹模式下删除文件。</summary>
        public void DropTable(string tb, string cnn = "", string typ = "")
        {
            string t = DbType(typ);
            if (t.Equals("FolderPath"))
            {
                string path = (string.IsNullOrEmpty(cnn) ? PblcVar.Folder : cnn) + tb;
                if (File.Exists(path)) File.Delete(path);
                return;
            }
            // The existence check comes first, so dropping a missing table is not an error. The
            // table name is inserted into the statement as is.
            if (!IsTablein(tb, cnn, t)) return;
            ExecuteNonQuery(t, cnn, "DROP TABLE " + tb);
        }

        /// <summary>删除 SqlServer 中的函数（不存在时不做任何事）。</summary>
        public void DropFunction(string name)
        {
            // The type codes cover scalar, inline, table-valued and CLR scalar or table functions,
            // so views or procedures with the same name are left alone.
            DataTable dt = QueryTable("SqlServer", "", "SELECT COUNT(1) FROM sys.objects WHERE object_id = OBJECT_ID(@fn) AND type IN ('FN', 'IF', 'TF', 'FS', 'FT')", "@fn", name);
            if (Convert.ToInt64(dt.Rows[0][0]) > 0)
            {
                ExecuteNonQuery("SqlServer", "", "DROP FUNCTION " + name);
            }
        }

        /// <summary>以 tb 为基础的一个未被占用的表名：tb 本身，或 tb1、tb2……</summary>
        public string getAName(string tb, string cnn = "")
        {
            // The suffix is always added to the original name. Example: if "t" and "t1" exist, the
            // result is "t2".
            string name = tb;
            int i = 1;
            while (IsTablein(name, cnn, ""))
            {
                name = tb + i;
                i++;
            }
            return name;
        }

        private int ColumnCount(string tb, string cnn)
        {
            string t = DbType("");
            if (t.Equals("FolderPath"))
                return new ReadData().CSVTODatatable3((string.IsNullOrEmpty(cnn) ? PblcVar.Folder : cnn) + tb, 0, CsvEncoding()).Columns.Count;
            // WHERE 1 = 0 returns the columns with no rows, so only the schema is fetched.
            return QueryTable(t, cnn, "SELECT * FROM " + tb + " WHERE 1 = 0").Columns.Count;
        }

        /// <summary>导出表时每批的行数：每批约一百万个单元格，如 50 个字段每批 20000 行。</summary>
        public int GetBatch(string tb, string cnn = "")
        {
            // Example: 50 columns gives 1000000 / 50 = 20000 rows per batch.
            return CellsToRows(ColumnCount(tb, cnn));
        }

        /// <summary>按此列数读取时每批的行数（约一百万个单元格）。</summary>
        public int GetBatchDt(DataTable dt)
        {
            return CellsToRows(dt == null ? 0 : dt.Columns.Count);
        }

        private static int CellsToRows(int cols)
        {
            // Zero columns is treated as one, giving 1000000. More than a million columns still
            // gives 1, and 3 columns gives 333333.
            return Math.Max(1, 1000000 / Math.Max(1, cols));
        }

        /// <summary>CSV/TXT 表的结构：序号、字段名、数据类型（按前 1000 行推断）、示例值。</summary>
        public DataTable GetCsvInf(string file)
        {
            // Only the first 1000 data rows are read to infer the types.
            DataTable src = new ReadData().CSVTODatatable3(PblcVar.Folder + file, 1000, CsvEncoding());
            DataTable inf = new DataTable();
            inf.Columns.Add("序号", typeof(int));
            inf.Columns.Add("字段名", typeof(string));
            inf.Columns.Add("数据类型", typeof(string));
            inf.Columns.Add("示例值", typeof(string));
            for (int i = 0; i < src.Columns.Count; i++)
            {
                bool allInt = true, allNum = true, any = false;
                string sample = "";
                foreach (DataRow r in src.Rows)
                {
                    // Blank values are skipped, and the first non-blank value becomes the sample.
                    string v = Convert.ToString(r[i]).Trim();
                    if (v.Length == 0) continue;
                    if (!any) sample = v;
                    any = true;
                    if (!long.TryParse(v, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out _)) allInt = false;
                    // The first value that is not a number ends the scan, and the column becomes
                    // Text.
                    if (!double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out _)) { allNum = false; break; }
                }
                // Traces: "007" and "-5" give Integer; "1" and "2.5" give Double; "1" and "x" give
                // Text; a column with only blanks gives Text.
                string type = !any ? "Text" : allInt ? "Integer" : allNum ? "Double" : "Text";
                inf.Rows.Add(i + 1, src.Columns[i].ColumnName, type, sample);
            }
            return inf;
        }

        #endregion

        #region Excel 文件（OLE DB）

        internal static string ExcelCnnStr(string xlsPath)
        {
            // HDR=YES makes the first row the column names. IMEX=1 makes the ACE provider read
            // mixed-type columns as text.
            return "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + xlsPath + ";Extended Properties='Excel 12.0;HDR=YES;IMEX=1';";
        }

        /// <summary>工作簿中的表（工作表）信息，TABLE_NAME 列如 "Sheet1$"。</summary>
        public DataTable GetExcelInf(string xlsPath)
        {
            using (OleDbConnection c = new OleDbConnection(ExcelCnnStr(xlsPath)))
            {
                c.Open();
                // The fourth restriction is TABLE_TYPE, so only sheets and named ranges reported
                // as TABLE are listed.
                return c.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
            }
        }

        /// <summary>SELECT fields FROM [sheet] [WHERE where] [ORDER BY orderBy]，sheet 为 GetExcelInf 的 TABLE_NAME。</summary>
        public DataTable SlctExcelToDataTable(string xlsPath, string sheet, string fields, string where, string orderBy)
        {
            // Brackets and quotes are trimmed from both ends before the name is re-bracketed. For
            // example, "'Sheet1$'" becomes "[Sheet1$]". The fields, where and orderBy text is
            // inserted as is.
            string sql = "SELECT " + (string.IsNullOrEmpty(fields) ? "*" : fields) + " FROM [" + sheet.Trim('[', ']', '\'') + "]";
            if (!string.IsNullOrEmpty(where)) sql += " WHERE " + where;
            if (!string.IsNullOrEmpty(orderBy)) sql += " ORDER BY " + orderBy;
            using (OleDbConnection c = new OleDbConnection(ExcelCnnStr(xlsPath)))
            using (OleDbDataAdapter da = new OleDbDataAdapter(sql, c))
            {
                DataTable dt = new DataTable(sheet);
                // The adapter opens and closes the connection itself around Fill.
                da.Fill(dt);
                return dt;
            }
        }

        #endregion

        #region 工作表

        /// <summary>把 dt（首行为字段名）写入 target 左上角开始的区域。</summary>
        public void DumpDataTableToExcel(DataTable dt, Excel.Range target)
        {
            // Only the top-left cell of target is used; the written size is set by DTToExcel.
            Excel.Range start = target.Cells[1, 1];
            DataTableQuery.DTToExcel(dt, start.Worksheet, start);
        }

        /// <summary>活动工作表上以 address 为左上角、rows 行数据加一行表头、cols 列的区域。</summary>
        public Excel.Range GetExpandedTable(string address, int cols, int rows)
        {
            Excel.Worksheet sh = Globals.ThisAddIn.Application.ActiveSheet;
            Excel.Range start = sh.Range[address];
            // One extra row holds the header, and the size is at least 1 by 1. Example: "B2" with
            // cols 3 and rows 10 gives B2:D12.
            return start.Resize[Math.Max(1, rows + 1), Math.Max(1, cols)];
        }

        /// <summary>清空工作表的全部单元格。</summary>
        public static void ClearOrCreateTable(Excel.Worksheet sh)
        {
            // Clear removes both values and formats, not just contents.
            sh.Cells.Clear();
        }

        #endregion

        #region 编码

        /// <summary>文件夹中 CSV/TXT 文件的编码（PblcVar.CsvEncode：UTF-8、GBK、ANSI、Unicode 或代码页，"" 为 UTF-8）。</summary>
        public Encoding CsvEncoding()
        {
            // Names are compared in uppercase after trimming. "" and the UTF-8 forms give UTF-8
            // without a byte order mark. "ANSI" maps to code page 936, not the system default;
            // "DEFAULT" gives the system default.
            string e = (PblcVar.CsvEncode ?? "").Trim();
            switch (e.ToUpper())
            {
                case "":
                case "UTF8":
                case "UTF-8":
                case "65001":
                    return new UTF8Encoding(false);
                case "GBK":
                case "GB2312":
                case "ANSI":
                case "936":
                    return Encoding.GetEncoding(936);
                case "DEFAULT":
                    return Encoding.Default;
                case "UNICODE":
                case "UTF-16":
                    return Encoding.Unicode;
            }
            try
            {
                int cp;
                // Anything else is tried first as a code page number, then as an encoding name,
                // and an unknown value falls back to UTF-8.
                return int.TryParse(e, out cp) ? Encoding.GetEncoding(cp) : Encoding.GetEncoding(e);
            }
            catch (Exception)
            {
                return new UTF8Encoding(false);
            }
        }

        /// <summary>同一编码的代码页，作文本驱动的 CharacterSet（如 65001、936）。</summary>
        public string CsvEncodestr()
        {
            // Because it goes through CsvEncoding, names also become numbers: UTF-8 gives "65001",
            // GBK "936" and Unicode "1200".
            return CsvEncoding().CodePage.ToString(CultureInfo.InvariantCulture);
        }

        #endregion

        #region 字符串

        /// <summary>n 个随机的小写字母或数字</summary>
        public string RandomStr(int n)
        {
            const string chars = "abcdefghijklmnopqrstuvwxyz0123456789";
            // A negative n is treated as zero, giving an empty string.
            char[] buf = new char[Math.Max(0, n)];
            lock (randomLock)
            {
                for (int i = 0; i < buf.Length; i++) buf[i] = chars[random.Next(chars.Length)];
            }
            return new string(buf);
        }

        /// <summary>只含汉字、字母、数字或下划线（非空）</summary>
        public bool IsRegularWords(string s)
        {
            return !string.IsNullOrEmpty(s) && Regex.IsMatch(s, @"^[A-Za-z0-9_\u4e00-\u9fa5]+$");
        }

        /// <summary>去掉汉字、字母、数字、下划线以外的字符</summary>
        public string RegularWords(string s)
        {
            // A null input gives "" instead of throwing.
            return Regex.Replace(s ?? "", @"[^A-Za-z0-9_\u4e00-\u9fa5]", "");
        }

        /// <summary>网页节点文本：解码 HTML 实体，空白（含换行）合并为一个空格并去掉首尾空白</summary>
        public string RegularWords2(string s)
        {
            // Entities are decoded before whitespace is collapsed, so a decoded non-breaking space
            // is also merged into a single space.
            string t = System.Net.WebUtility.HtmlDecode(s ?? "");
            return Regex.Replace(t, @"\s+", " ").Trim();
        }

        /// <summary>作字段名、表名：非法字符换成下划线，去掉首尾下划线，如 "Sheet1$" 为 "Sheet1"、"sales data" 为 "sales_data"</summary>
        public string RegularWords3(string s)
        {
            // Each run of illegal characters becomes one underscore. For example, "a - b" gives
            // "a_b".
            return Regex.Replace(s ?? "", @"[^A-Za-z0-9_\u4e00-\u9fa5]+", "_").Trim('_');
        }

        /// <summary>是否为整数</summary>
        public bool IsStrNum(string s)
        {
            // Surrounding whitespace is ignored and a sign is optional. There is no length limit,
            // so the value may not fit in a long.
            return !string.IsNullOrEmpty(s) && Regex.IsMatch(s.Trim(), @"^[+-]?[0-9]+$");
        }

        /// <summary>把 s 中的 word（不区分大小写）换成大写</summary>
        public string ReplaceToUpper(string s, string word)
        {
            if (string.IsNullOrEmpty(s) || string.IsNullOrEmpty(word)) return s;
            // The word is escaped, so characters like '.' or '(' match literally. Matches inside
            // longer words are replaced too, so "from" in "fromage" gives "FROMage".
            return Regex.Replace(s, Regex.Escape(word), word.ToUpper(), RegexOptions.IgnoreCase);
        }

        /// <summary>sub 在 s 中出现的次数</summary>
        public int StrRepeatTimes(string s, string sub)
        {
            if (string.IsNullOrEmpty(s) || string.IsNullOrEmpty(sub)) return 0;
            int n = 0, i = 0;
            // Counting skips past each match, so matches do not overlap. For example, "aaaa" with
            // "aa" counts 2.
            while ((i = s.IndexOf(sub, i, StringComparison.Ordinal)) >= 0)
            {
                n++;
                i += sub.Length;
            }
            return n;
        }

        /// <summary>反转字符串</summary>
        public string StrReverse(string s)
        {
            // Null returns null. The reversal works on UTF-16 code units one by one.
            if (s == null) return null;
            char[] a = s.ToCharArray();
            Array.Reverse(a);
            return new string(a);
        }

        #endregion
    }
}
