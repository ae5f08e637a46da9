using System.Text.RegularExpressions;

namespace PelnoVia
{
    /// <summary>
    /// 解析保存的 Oracle 连接字符串："Driver={驱动};DBQ=server:port/db;UID=u;PWD=p;"（DBConnOracle3）
    /// 或 "DSN=d;UID=u;PWD=p;"（DBConnOracle2）。取不到的部分为 ""。
    /// </summary>
    internal class ParseTNSNAMES
    {
        private static string Key(string connStr, string key)
        {
            if (string.IsNullOrEmpty(connStr)) return "";
            Match m = Regex.Match(connStr, @"(?:^|;)\s*" + key + @"\s*=\s*(\{[^}]*\}|[^;]*)", RegexOptions.IgnoreCase);
            if (!m.Success) return "";
            string v = m.Groups[1].Value.Trim();
            if (v.StartsWith("{") && v.EndsWith("}")) v = v.Substring(1, v.Length - 2);
            return v;
        }

        /// <summary>驱动名（花括号内）</summary>
        public string GetDriver(string connStr)
        {
            return Key(connStr, "Driver");
        }

        /// <summary>DBQ 中 ":" 之前的服务器（没有 ":" 时为 "/" 之前）</summary>
        public string GetServer(string connStr)
        {
            string dbq = Key(connStr, "DBQ");
            Match m = Regex.Match(dbq, @"^([^:/]*)");
            return m.Groups[1].Value.Trim();
        }

        /// <summary>DBQ 中 ":" 与 "/" 之间的端口</summary>
        public string GetPortNum(string connStr)
        {
            Match m = Regex.Match(Key(connStr, "DBQ"), @":\s*([^/]*)");
            return m.Success ? m.Groups[1].Value.Trim() : "";
        }

        /// <summary>DBQ 中 "/" 之后的服务名</summary>
        public string GetDBQ(string connStr)
        {
            string dbq = Key(connStr, "DBQ");
            int i = dbq.IndexOf('/');
            return i >= 0 ? dbq.Substring(i + 1).Trim() : "";
        }

        public string GetUidOra(string connStr)
        {
            return Key(connStr, "UID");
        }

        public string GetUid(string connStr)
        {
            return GetUidOra(connStr);
        }

        public string GetPwdOra(string connStr)
        {
            return Key(connStr, "PWD");
        }

        public string GetDSNOra(string connStr)
        {
            return Key(connStr, "DSN");
        }
    }
}
