/*
 * Builds MySQL, SQL Server and Oracle connection strings and tests each through TestConnect. A
 * string is passed to ConfigMethod.ReviseOraCnnElement only after a successful test, under a
 * section named for its database type. UseConn goes the other way: it finds a saved string by name
 * in that section and writes it, its name and ComputeType to app settings. It also sets
 * PblcVar.ComputeType and passes parsed parts to ReviseConnectionSettings. The section names
 * "Mysql", "SqlServer" and "Oracle" are shared by both paths and must stay in step.
 */
using System;
using System.Linq;

using MySql.Data.MySqlClient;
using System.Data.SqlClient;
using System.Windows.Forms;

using ADODB;
using Newtonsoft.Json.Linq;
using System.Text.RegularExpressions;

namespace PelnoVia
{
  #region 系统已有连接字符串的增删改查方法
  internal class DefConnection
  {
    TestConnect tst = new TestConnect();
    Pblc pb = new Pblc();
    public bool DefMysqlConn(string connName, string Server,string  Database,string Uid,string Pwd,string Port= "3306" ,string Chartset= "utf8")
    {
      // Port and Chartset default to 3306 and utf8, giving for example
      // "Server=h;Port=3306;Database=d;Uid=u;Pwd=p;Charset=utf8".
      string ConnStr = "Server=" + Server + ";" + "Port=" + Port + ";" + "Database=" + Database + ";" + "Uid=" + Uid + ";" + "Pwd=" + Pwd + ";" + "Charset=" + Chartset;
      if (tst.TestConnMysql(Server, Port, Database, Uid, Pwd, Chartset))
      {
        ConfigMethod.ReviseOraCnnElement("Mysql", "Mysql", connName, ConnStr);//新增连接字符串
        return true;
      }
      else
        return false;
    }
    public bool DefSqlConn(string connName, string Server, string Database, string Uid, string Pwd)
    {
      string ConnStr = "Server=" + Server + ";" + "Database=" + Database + ";" + "Uid=" + Uid + ";" + "Pwd=" + Pwd;
      // When the SqlLogType setting equals "source" (case-sensitive), the Data Source/Initial
      // Catalog keyword style replaces the Server=/Database= form, e.g. "Data Source=h;Initial
      // Catalog=d;User ID=u;Password=p;".
      if (ConfigMethod.GetAppsetting("SqlLogType").Equals("source"))
      {
        ConnStr = "Data Source=" + Server + ";" + "Initial Catalog=" + Database + ";"+ "User ID=" + Uid + ";" + "Password=" + Pwd + ";";
      }
      // The flag is set before the test; the integrated-security method below sets it to true and
      // passes empty credentials instead.
      PblcVar.WindowsLog = false;
      if (tst.TestSql(Server, Database, Uid, Pwd))
      {
        ConfigMethod.ReviseOraCnnElement("SqlServer", "SqlServer", connName, ConnStr);//新增连接字符串
        return true;
      }
      else
        return false;
    }
    public bool DefSqlWindowLogConn(string connName, string Server, string Database)
    {
      // Both keyword styles carry "Integrated Security=SSPI", which UseConn checks to skip parsing
      // a user id and password.
      string ConnStr = "Server=" + Server + ";" + "Database=" + Database + ";" + "Integrated Security=SSPI;Persist Security Info=true;";
      if (ConfigMethod.GetAppsetting("SqlLogType").Equals("source"))
      {
        ConnStr = "Integrated Security=SSPI;Persist Security Info=true;Initial Catalog=" + Database + ";Data Source=" + Server + ";";
      }
      PblcVar.WindowsLog = true;
      if (tst.TestSql(Server, Database, "", ""))
      {
        ConfigMethod.ReviseOraCnnElement("SqlServer", "SqlServer", connName, ConnStr);//新增连接字符串
        return true;
      }
      else
        return false;
    }
    public bool DefOracleConn(string connName, string Host, string Port, string Server,  string Uid , string Pwd  )
    {
      // Server becomes the SERVICE_NAME in a TNS-style descriptor; UseConn later recovers the
      // service name, user and password from this exact layout with regexes.
      string ConnStr = "DATA SOURCE=(DESCRIPTION = (ADDRESS = (PROTOCOL = TCP)(HOST = " + Host + ")(PORT = " + Port + "))(CONNECT_DATA =(SERVER = DEDICATED)(SERVICE_NAME = " + Server + ")));USER ID=" + Uid + ";PASSWORD=" + Pwd + ";";
      if (tst.TestOrcl(Host, Port, true, Server, false, "", Uid, Pwd))
      {
        ConfigMethod.ReviseOraCnnElement("Oracle","Oracle", connName, ConnStr);//新增连接字符串
        return true;
      }
      else
        return false;

    }
    public bool UseConn(string sourceType, string connName)
    {
      bool f = false;
      ConnSection section = null;

      // sourceType is lowercased, so only "mysql", "sql" and "oracle" select a branch and any
      // other value leaves f false. Connection names are compared case-sensitively.
      if (sourceType.ToLower().Equals("mysql"))
      {
        section =ConfigMethod.GetSection("Mysql");
        if (section != null)
        {
          foreach (DBConnElement s in section.ElementCollection)
          {
            if (s.ConnName.Equals(connName))
            {
              String ConnStr = s.ConnStr;//查找的数据连接字符串
              PblcVar.ComputeType = "Mysql";//数据库类型
              ConfigMethod.ReviseAppsetting("MysqlConnName", connName, true);//保存配置文件
              ConfigMethod.ReviseAppsetting("MysqlConnStr", ConnStr, true);//保存配置文件
              ConfigMethod.ReviseAppsetting("ComputeType", "Mysql", true);
              pb.ReviseConnectionSettings("Mysql", pb.ParseServer(ConnStr), pb.ParseDataBase(ConnStr), pb.ParseUid(ConnStr), pb.ParsePwd(ConnStr), pb.ParseEditCode(ConnStr));//修改配置文件
              f = true;
              break;
            }
          }
        } 
      }

      if (sourceType.ToLower().Equals("sql"))
      {
        section = ConfigMethod.GetSection("SqlServer");
        if (section != null)
        {
          foreach (DBConnElement s in section.ElementCollection)
          {
            if (s.ConnName.Equals(connName))
            {
              String ConnStr = s.ConnStr;//查找的数据连接字符串
              PblcVar.ComputeType = "SqlServer";//数据库类型
              ConfigMethod.ReviseAppsetting("SqlConnName", connName, true);//保存配置文件
              ConfigMethod.ReviseAppsetting("SqlConnStr", ConnStr, true);//保存配置文件
              ConfigMethod.ReviseAppsetting("ComputeType", "SqlServer", true);
              // Strings saved by DefSqlWindowLogConn contain this marker in either keyword style,
              // so empty strings are passed for the credentials.
              if (ConnStr.Contains("Integrated Security=SSPI"))
              {//windows身份认证
                pb.ReviseConnectionSettings("SqlServer", pb.ParseServer(ConnStr), pb.ParseDataBase(ConnStr), "", "", "");
              }
              else
              {
                pb.ReviseConnectionSettings("SqlServer", pb.ParseServer(ConnStr), pb.ParseDataBase(ConnStr), pb.ParseUid(ConnStr), pb.ParsePwd(ConnStr), "");//修改配置文件
              }
              f = true;
              break;
            }
          }

        }
      }

      if (sourceType.ToLower().Equals("oracle"))
      {
        section = ConfigMethod.GetSection("Oracle");
        if (section != null)
        {
          foreach (DBConnElement s in section.ElementCollection)
          {
            if (s.ConnName.Equals(connName))
            {
              String ConnStr = s.ConnStr;
              PblcVar.ComputeType = "Oracle";//数据库类型
              ConfigMethod.ReviseAppsetting("OracleConnStr", ConnStr, true);//保存配置文件
              ConfigMethod.ReviseAppsetting("OracleConnName", connName, true);//保存配置文件
              ConfigMethod.ReviseAppsetting("ComputeType", "Oracle", true);
              // Each pattern matches its keyword up to the nearest ")" or ";", and the Replace
              // chain then strips the keyword, "=" and the delimiter. For example, "SERVICE_NAME =
              // orcl)" yields "orcl" and "USER ID=app;" yields "app". A missing keyword gives an
              // empty match, so an empty value is passed on.
              string myPatternServer = "SERVICE_NAME" + @".*?(" + "\\)" + ")";
              string myPatternUid = "USER ID" + @".*?(" + ";" + ")";
              string myPatternPwd = "PASSWORD" + @".*?(" + ";" + ")";

              string server = Regex.Match(ConnStr, myPatternServer).ToString();
              string uid = Regex.Match(ConnStr, myPatternUid).ToString();
              string pwd = Regex.Match(ConnStr, myPatternPwd).ToString();
              pb.ReviseConnectionSettings("Oracle", server.Replace("SERVICE_NAME", "").Replace("=", "").Replace(")", "").Trim(), "", uid.Replace("USER ID", "").Replace("=", "").Replace(";", "").Trim(), pwd.Replace("PASSWORD", "").Replace("=", "").Replace(";", "").Trim(), "");//修改配置文件
              f = true;
            }
          }
        }
      }
      // This call runs whether or not a matching connection was found.
      pb.ReviseDatabaseConnectTag();
      return f;
      
    }
  }
  #endregion
}
