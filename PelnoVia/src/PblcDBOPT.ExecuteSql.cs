/*
 * Runs user-typed SQL against MySQL, SQL Server, Oracle or a CSV folder connection and writes the
 * result into Excel. Both entry methods first pass the SQL through ResolveSql, which swaps
 * bracketed sheet!cell references for workbook text. They then run it through pb, load any reader
 * into a DataTable and turn that into pb.rs, which CopyFromRecordset consumes. ExcWithNoDes
 * refills the active sheet with headers, while ExcWithDes parses "->" parts to pick a named
 * connection and a target range. The static pb.Strsql and pb.rs carry the current SQL and result
 * between the steps of one call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using System.Text.RegularExpressions;
using System.Data.OleDb;
using ADODB;
using MySql.Data.MySqlClient;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Oracle.ManagedDataAccess.Client;

namespace PelnoVia
{
    partial class PblcDBOPT
    {
        #region 替换存储过程中符合规定的sql语句
        /// <summary>
        /// Replaces every THISTABLE keyword, matched in any case, with TbName while keeping the
        /// rest of sql in its own casing. The search runs on an uppercased copy, and both strings
        /// are edited at the same index. Example: "select * from ThisTable" with TbName "orders"
        /// finds index 14 and yields "select * from orders".
        /// </summary>
        private static string ReplaceSQLStr(string sql, string TbName)
        {

            //替换存储过程中关键字 THISTABLE，大小写不敏感，返回标准sql
            string sql2 = sql.ToUpper();
            while (sql2.Contains("THISTABLE"))
            {
                int idx = sql2.IndexOf("THISTABLE");
                // 9 is the length of THISTABLE; the copy gets the same edit so later IndexOf
                // positions still map onto sql.
                sql2 = sql2.Remove(idx, 9);
                sql2 = sql2.Insert(idx, TbName);
                sql = sql.Remove(idx, 9);
                sql = sql.Insert(idx, TbName);
            }
            return sql;
            
        }
        #endregion

        #region 查询填入当前SHEET
        /// <summary>
        /// 查询直接带入默认连接字符串，查询结果填入工作表
        /// </summary>
        /// <param name="aline"></param>
        public static int ExcWithNoDes(string aline)
        {

            // The SQL sits in pb.Strsql for the later steps; an empty line returns 0 before any
            // query runs.
            pb.Strsql = aline;

            if (pb.Strsql.Length == 0)
            {
                return 0;
            }

            ///默认执行， 创建链接，sql解析

            pb.Strsql = ResolveSql(pb.Strsql);

            DataTable dtTemp = new DataTable();
            int recordsAffected = 0;

            //判断查询类型 采用 SqlDataReader
            if (PblcVar.ComputeType.Equals("Mysql"))
            {

                // RecordsAffected is read before Load consumes the reader, and the client is
                // closed only after the rows are in dtTemp.
                MySqlDataReader mdr = pb.ExcMysql(pb.Strsql, "");
                recordsAffected = mdr.RecordsAffected;
                // 文件数据转换为datatable：
                dtTemp.Load(mdr);
                pb.CloseMySqlClient();
            }
            else if (PblcVar.ComputeType.Equals("SqlServer"))
            {
                SqlDataReader sdr = pb.ExcSql(pb.Strsql, "");
                recordsAffected = sdr.RecordsAffected;
                // 文件数据转换为datatable：
                dtTemp.Load(sdr);
                pb.CloseSqlClient();

            }
            else if (PblcVar.ComputeType.Equals("Oracle"))
            {
                OracleDataReader odr = pb.ExcOracle(pb.Strsql, "");
                recordsAffected = odr.RecordsAffected;
                // 文件数据转换为datatable：
                dtTemp.Load(odr);
                pb.CloseOracleClient();
            }

            // The folder type skips the readers above and opens pb.rs on pb.Conn. Every other type
            // gets pb.rs from dtTemp, which stays empty for an unrecognized ComputeType.
            if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                pb.OpenDB("");
                pb.RsOpen(pb.rs, pb.Strsql, pb.Conn);
            }
            else
            {
                // 文件数据转换为datatable：
                pb.rs = DataTableQuery.DataTableToRecordset(dtTemp);

            }


            /***** 填入数据 ********/
            if (pb.rs.Fields.Count > 0)
            {
                // Only a result with columns clears and refills the active sheet: field names go
                // in row 1 and data starts at A2.
                AddTable("QueryTable");
                Excel.Worksheet activeSheet = Globals.ThisAddIn.Application.ActiveSheet;
                activeSheet.Cells.Clear();

                for (int i = 1; i <= pb.rs.Fields.Count; i++)
                {
                    activeSheet.Cells[1, i].Value = pb.rs.Fields[i - 1].Name;
                }

                // CopyFromRecordset writes data only, which is why the header loop runs first.
                activeSheet.Cells[2, 1].CopyFromRecordset(pb.rs);

                // The header is colored from A1 to the last filled cell in row 1, found by jumping
                // left from column 16384, the last worksheet column.
                activeSheet.Range[activeSheet.Cells[1, 1], activeSheet.Cells[1, 16384].End[Excel.XlDirection.xlToLeft]].Interior.Color = 6750156;

                Adjustcolumns(1);
            }
            // For FolderPath, the rows the recordset holds are returned.
            if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                recordsAffected = pb.rs.RecordCount;
                pb.CloseOdbc();
                return recordsAffected;
            }
            else
            {
                // A SELECT reader usually reports -1, so a non-empty result returns its row count
                // instead. A statement that yields no rows keeps RecordsAffected, so an UPDATE
                // touching 3 rows returns 3.
                if (dtTemp.Rows.Count > 0)
                {
                    //此处返回执行后受影响的行数，非-1全部都是正确
                    //填入含数据的datatable，总的记录数
                    recordsAffected = dtTemp.Rows.Count;
                }

                return recordsAffected;
            }
        }

        #endregion

        #region 注释中带出目标链接字符串直接查询
        /// <summary>
        /// 注释后带出全局连接字符串，自动解析构造sql，填入指定工作表
        /// </summary>
        /// <param name="aline"></param>
        public static void ExcWithDes(string aline)
        {

            string readstr = aline;
            //注释解析规则： 带一个点，确定使用默认还是 全局连接字符串
            string[] astr = Regex.Split(readstr, @"->");
            // Example: "Mysql!db02 -> select * from t -> Sheet1!A1" splits into three trimmed
            // parts.
            for (int i = 0; i < astr.Length; i++)
            {
                astr[i] = astr[i].Trim();
            }

            string readCnnstr = "";
            string writesheet = "";
            string cnntype = "";

            #region 找连接，查询
            //带有两个！
            if (astr.Length >= 3)
            {
                // With three or more parts, the first names the connection, and its text before
                // "!" is the type unless it is a bare "FOLDER". "Mysql!db02" gives type "MYSQL"
                // and key "MYSQL!DB02". SQL Server keys must start with "SQL" to reach the SQL
                // branch below.
                cnntype = astr[0].ToUpper();

                if (!cnntype.Equals("FOLDER"))
                {
                    cnntype = cnntype.Substring(0, cnntype.IndexOf("!")).Trim().ToUpper();
                }

                // The key drops all spaces and is uppercased, so "Mysql! db02" and "MYSQL!DB02"
                // find the same entry.
                readCnnstr = PblcVar.CnnStrs[astr[0].Replace(" ", "").ToUpper()];
                pb.Strsql = astr[1];
                writesheet = astr[2];
            }
            else
            {
                // With two parts, "sql -> Sheet1!A1", the type comes from ComputeType and the
                // connection name from an app setting.
                cnntype = PblcVar.ComputeType.ToUpper();
                //只带一个::sql2->sheet01! A1
                if (cnntype.Equals("MYSQL"))
                {
                    //mysql select * from testTable  ->  mysqldb02 -> A1
                    readCnnstr = PblcVar.CnnStrs[cnntype + "!" + ConfigMethod.GetAppsetting("MysqlConnName").ToUpper()];
                }
                else if (cnntype.Equals("SQLSERVER"))
                {
                    // Renaming to "SQL" here and "FOLDER" below gives the values that the
                    // execution branches test.
                    cnntype = "SQL";
                    readCnnstr = PblcVar.CnnStrs[cnntype + "!" + ConfigMethod.GetAppsetting("SqlConnName").ToUpper()];
                }
                else if (cnntype.Equals("ORACLE"))
                {
                    readCnnstr = PblcVar.CnnStrs[cnntype + "!" + ConfigMethod.GetAppsetting("OracleConnName").ToUpper()];
                }
                else if (cnntype.Equals("FOLDERPATH"))
                {
                    cnntype = "FOLDER";
                    readCnnstr = PblcVar.CnnStrs["FOLDER"];
                }

                pb.Strsql = astr[0];
                writesheet = astr[1];

            }

            #endregion
            //sql解析
            pb.Strsql = ResolveSql(pb.Strsql);

            DataTable dtTemp = new DataTable();

            //判断查询类型
            if (cnntype.Equals("MYSQL"))
            {
                MySqlDataReader mdr = pb.ExcMysql(pb.Strsql, readCnnstr);
                int recordsAffected = mdr.RecordsAffected;
                // 文件数据转换为datatable：
                dtTemp.Load(mdr);
                pb.CloseMySqlClient();
            }
            else if (cnntype.Equals("SQL"))
            {
                SqlDataReader sdr = pb.ExcSql(pb.Strsql, readCnnstr);
                int recordsAffected = sdr.RecordsAffected;
                // 文件数据转换为datatable：
                dtTemp.Load(sdr);
                pb.CloseSqlClient();
            }
            else if (cnntype.Equals("ORACLE"))
            {
                OracleDataReader odr = pb.ExcOracle(pb.Strsql, readCnnstr);
                int recordsAffected = odr.RecordsAffected;
                // 文件数据转换为datatable：
                dtTemp.Load(odr);
                pb.CloseOracleClient();
            }
            // The folder type opens a CSV connection from readCnnstr with the encoding from
            // pb.CsvEncodestr, then opens pb.rs on it.
            if (cnntype.Equals("FOLDER"))
            {
                pb.OpenCSV(readCnnstr, pb.CsvEncodestr());
                pb.RsOpen(pb.rs, pb.Strsql, pb.Conn);
            }
            else
            {
                // 文件数据转换为datatable：
                pb.rs = DataTableQuery.DataTableToRecordset(dtTemp);
            }

            /***** 填入数据 ********/
            if (pb.rs.Fields.Count > 0)
            {
                Excel.Workbook dwib = app.ActiveWorkbook;
                // The target must contain "!": "Sheet1!B3" gives sheet "Sheet1" and range "B3".
                // Unlike ExcWithNoDes, no header row is written and the sheet is not cleared.
                string sheetname = writesheet.Substring(0, writesheet.IndexOf("!"));
                string writerange = writesheet.Replace(sheetname + "!", "");

                dwib.Worksheets[sheetname].Range[writerange].CopyFromRecordset(pb.rs);
            }

            // CloseOdbc runs for every connection type, not only the folder one.
            pb.CloseOdbc();
        }


        #endregion

        public static string ResolveSql(string sql)
        {

            // The pattern matches a bracketed reference with a letter right after "!" and a digit
            // later, such as "[Sheet1!B2]". Bracketed text without "!", like "[dbo]", is left
            // untouched.
            string txt = @"\[.+?(![a-zA-Z]).*?([0-9]).*?(\])";
            if (Regex.IsMatch(sql, txt))
            {

                // Matches come from the sql as passed in. "where id = [Sheet1!B2]" gives sheet
                // "Sheet1" and range "B2", and GetString's text for that range replaces every copy
                // of the reference.
                foreach (Match item in Regex.Matches(sql, txt))
                {
                    string stritem = item.ToString().Replace("[", "");

                    string del2 = "]";
                    stritem = stritem.Replace(del2, "");
                    stritem = stritem.Trim();
                    string sheet = Regex.Split(stritem, "!")[0].Trim();
                    string range = Regex.Split(stritem, "!")[1].Trim();

                    // The sheet is looked up by name in the active workbook.
                    string thestr = GetString(((Excel.Worksheet)app.ActiveWorkbook.Worksheets[sheet]).Range[range]);

                    sql = sql.Replace(item.ToString(), thestr);
                }
            }

            return sql;

        }
    }
}
