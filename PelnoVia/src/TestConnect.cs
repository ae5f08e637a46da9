using System;
using System.Data.SqlClient;
using MySql.Data.MySqlClient;
using Oracle.ManagedDataAccess.Client;

namespace PelnoVia
{
    /// <summary>
    /// 测试数据库连接：打开再关闭一个连接，成功返回 true，失败（静默）返回 false。
    /// </summary>
    internal class TestConnect
    {
        private const int TimeoutSeconds = 10;

        public bool TestConnMysql(string server, string port, string database, string uid, string pwd, string charset)
        {
            MySqlConnectionStringBuilder b = new MySqlConnectionStringBuilder();
            b.Server = server;
            uint p;
            if (uint.TryParse((port ?? "").Trim(), out p) && p > 0) b.Port = p;
            b.Database = database ?? "";
            b.UserID = uid ?? "";
            b.Password = pwd ?? "";
            if (!string.IsNullOrEmpty(charset)) b.CharacterSet = charset;
            b.ConnectionTimeout = TimeoutSeconds;
            return Test(() => new MySqlConnection(b.ConnectionString));
        }

        /// <summary>PblcVar.WindowsLog 为 true 时用 Windows 身份验证（uid、pwd 不用）。</summary>
        public bool TestSql(string server, string database, string uid, string pwd)
        {
            SqlConnectionStringBuilder b = new SqlConnectionStringBuilder();
            b.DataSource = server;
            b.InitialCatalog = database ?? "";
            if (PblcVar.WindowsLog)
            {
                b.IntegratedSecurity = true;
            }
            else
            {
                b.UserID = uid ?? "";
                b.Password = pwd ?? "";
            }
            b.ConnectTimeout = TimeoutSeconds;
            return Test(() => new SqlConnection(b.ConnectionString));
        }

        /// <summary>
        /// 用描述符连接 Oracle：useServiceName 为 true 时按服务名 serviceName，useSid 为 true 时按 SID sid。
        /// </summary>
        public bool TestOrcl(string host, string port, bool useServiceName, string serviceName, bool useSid, string sid, string uid, string pwd)
        {
            string connectData = useServiceName || !useSid ? "(SERVICE_NAME = " + serviceName + ")" : "(SID = " + sid + ")";
            string cs = "DATA SOURCE=(DESCRIPTION = (ADDRESS = (PROTOCOL = TCP)(HOST = " + host + ")(PORT = " + port + "))(CONNECT_DATA =(SERVER = DEDICATED)" + connectData + "));USER ID=" + uid + ";PASSWORD=" + pwd + ";";
            return Test(() => new OracleConnection(cs));
        }

        /// <summary>
        /// DBConnOracle3 的连接（Driver={驱动};DBQ=server:port/db;UID=..;PWD=..）。托管客户端不经 ODBC 驱动，
        /// 用 DBQ 的同一个地址 server:port/db 直接连接。
        /// </summary>
        public bool TestOracle3(string driver, string server, string port, string dbq, string uid, string pwd)
        {
            string source = server.Trim() + (string.IsNullOrEmpty(port) ? "" : ":" + port.Trim()) + "/" + dbq.Trim();
            string cs = "Data Source=" + source + ";User Id=" + uid + ";Password=" + pwd + ";";
            return Test(() => new OracleConnection(cs));
        }

        private bool Test(Func<System.Data.Common.DbConnection> create)
        {
            try
            {
                using (System.Data.Common.DbConnection c = create())
                {
                    c.Open();
                    c.Close();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
