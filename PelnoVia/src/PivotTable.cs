/*
 * Builds an Excel pivot table on a sheet named PIVOT from the table named in the DBOPT sheet, and
 * can also add a chart beside it. Each public method reads the table name from column 1 of the
 * active cell's row and checks with Pblc that the table exists. If it does not, the method shows a
 * message and returns before touching the workbook. CreatePivotTable2 lets Excel query a MySQL
 * ODBC source directly. CreatePivotTable and CreatePivotGraph load rows into an ADODB recordset,
 * chosen by PblcVar.ComputeType, and hand it to an external pivot cache.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Office.Interop.Excel;
using ADODB;
using System.Data.OleDb;
using System.Data;
using System.Configuration;
using System.Windows.Forms;
using System.IO;
namespace PelnoVia
{
    /// <summary>
    /// Holds only static members, so callers use it without creating an instance.
    /// </summary>
    class PivotTable
    {
        /// <summary>
        /// One ReadData instance shared by every call, used only to read non-text folder sources
        /// into a DataTable.
        /// </summary>
        static ReadData rd = new ReadData();

        /// <summary>
        /// Leaves data retrieval to Excel: the pivot cache holds an ODBC connection string and SQL
        /// text, and the rows are fetched when the pivot table is created.
        /// </summary>
        public static void CreatePivotTable2()
        {
            Microsoft.Office.Interop.Excel.Application excelApp = Globals.ThisAddIn.Application;
            Microsoft.Office.Interop.Excel.Workbook excelBook = excelApp.ActiveWorkbook;
            Microsoft.Office.Interop.Excel.Worksheet sheet = excelBook.Worksheets["DBOPT"];
            Microsoft.Office.Interop.Excel.Range rng = excelApp.ActiveCell;
            // The row comes from the active cell but the column is fixed, so an active cell at D5
            // reads the name from DBOPT!A5.
            string tabname = PblcDBOPT.GetString(sheet.Cells[rng.Row, 1]);
            Pblc pbl = new Pblc();
            if (!pbl.IsTablein(tabname, "", ""))
            {
                MessageBox.Show("表 " + tabname + " 不存在！", "表不存在", MessageBoxButtons.OK);
                return;
            }
            // Runs before the cache is created because CreatePivotTable below targets PIVOT!R1C1,
            // a reference into that sheet.
            PblcDBOPT.AddTable("PIVOT");//添加表
            PivotCache objCache;
            objCache = excelBook.PivotCaches().Create(Microsoft.Office.Interop.Excel.XlPivotTableSourceType.xlExternal, Type.Missing, Type.Missing);
            // Server, database, user, password and character set all come from the application's
            // appSettings keys, so every one of them must be configured.
            objCache.Connection = @"ODBC;DATABASE=" + System.Configuration.ConfigurationManager.AppSettings["DataBase"] + ";DESCRIPTION=Mysql3.5 ODBC;DSN=Mysql;OPTION=0;;PORT=0;SERVER=" + System.Configuration.ConfigurationManager.AppSettings["Server"] + ";UID=" + System.Configuration.ConfigurationManager.AppSettings["UID"] + ";PWD=" + System.Configuration.ConfigurationManager.AppSettings["PWD"] + ";Stmt=set names " + System.Configuration.ConfigurationManager.AppSettings["EditCode"];
            objCache.CommandType = Microsoft.Office.Interop.Excel.XlCmdType.xlCmdSql;
            // The table name is placed straight into the SQL text, so it must be a name the source
            // accepts as written.
            objCache.CommandText = "SELECT * FROM " + tabname;

            //create Pivot Table
            objCache.CreatePivotTable("PIVOT!R1C1", "PIVOT", Type.Missing, Type.Missing);
        }
        /// <summary>
        /// Gets rows for the selected table and passes them to Excel as an ADODB recordset instead
        /// of a connection string.
        /// </summary>
        public static void CreatePivotTable()
        {
            Microsoft.Office.Interop.Excel.Application excelApp = Globals.ThisAddIn.Application;
            Microsoft.Office.Interop.Excel.Workbook excelBook = excelApp.ActiveWorkbook;
            Microsoft.Office.Interop.Excel.Worksheet sheet = excelBook.Worksheets["DBOPT"];
            Microsoft.Office.Interop.Excel.Range rng = excelApp.ActiveCell;
            string tabname = PblcDBOPT.GetString(sheet.Cells[rng.Row, 1]);
            Pblc pbl = new Pblc();
            if (!pbl.IsTablein(tabname, "", ""))
            {
                MessageBox.Show("表 " + tabname + " 不存在！", "表不存在", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            ADODB.Connection Connection;
            ADODB.Recordset objrs = new ADODB.RecordsetClass();
            Connection = new ADODB.ConnectionClass();
            ADODB.Command objCmd;
            #region
            // Strsql is set on the Pblc instance and also passed in explicitly to whichever loader
            // the branch below picks.
            pbl.Strsql = "SELECT * FROM " + tabname;
            System.Data.DataTable objrs1 = null;
            // Database sources and non-text folder files end in a DataTable here. Text files in a
            // folder skip this block and are read through ADODB further down.
            if (PblcVar.ComputeType.Equals("Mysql"))
            {
                objrs1 = pbl.DBToTB(pbl.Strsql, "");
            }
            else if (PblcVar.ComputeType.Equals("SqlServer"))
            {
                objrs1 = pbl.SqlDBToTB(pbl.Strsql, "");
            }
            else if (PblcVar.ComputeType.Equals("Oracle"))
            {
                objrs1 = pbl.OrclDBToTB(pbl.Strsql, "");
            }
            else if (PblcVar.ComputeType.Equals("FolderPath") && !PblcDBOPT.IsTxtCommal(tabname))
            {
                // The file path is the folder followed directly by the table name, so
                // PblcVar.Folder needs its trailing separator.
                objrs1 = rd.CSVTODatatable2(PblcVar.Folder + tabname, pbl.CsvEncoding());
            }
            #endregion
            // Uses the same test as the last branch above with the result inverted, so exactly one
            // of the two folder paths runs.
            if (PblcVar.ComputeType.Equals("FolderPath") && PblcDBOPT.IsTxtCommal(tabname))
            {
                try
                {
                    // The ACE text provider treats the folder as the data source and each file in
                    // it as a table. HDR=YES takes column names from the first line.
                    Connection.ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data source=" + PblcVar.Folder + @";Extended Properties='TEXT;HDR=YES;CharacterSet=" + pbl.CsvEncodestr() + "';";
                    // Empty user ID and password, with -1 leaving the connect options unspecified.
                    Connection.Open("", "", "", -1);
                }
                catch (Exception)
                {
                    try
                    {
                        // Reached only when the ACE provider fails to open. It tries the ODBC text
                        // driver over the same folder and character set.
                        Connection.ConnectionString = "Provider=MSDASQL;Driver={Microsoft Text Driver (*.txt; *.csv)};DBQ=" + PblcVar.Folder + @";CharacterSet=" + pbl.CsvEncodestr() + ";";
                        Connection.Open("", "", "", -1);
                    }
                    catch (Exception ex)
                    {
                        // Shows the second failure's message and then rethrows, so the PIVOT sheet
                        // and cache steps are never reached.
                        DialogResult messggse = MessageBox.Show(ex.Message);
                        throw;
                    }
                }
                objCmd = new ADODB.CommandClass();
                objCmd.ActiveConnection = Connection;
                objCmd.CommandText = "SELECT * FROM " + tabname;
                objCmd.CommandType = ADODB.CommandTypeEnum.adCmdText;
                // ADO gives this timeout in seconds, which allows long reads of large text files.
                objCmd.CommandTimeout = 600;
                object r;
                objCmd.Execute(out r);
                objrs.ActiveConnection = Connection;
                // The recordset is opened from the same command object on the already open
                // connection.
                objrs.Open(objCmd, Type.Missing, ADODB.CursorTypeEnum.adOpenUnspecified, ADODB.LockTypeEnum.adLockUnspecified, -1);
            }
            else
            {
                // Converts the DataTable from the database or CSV branch into a recordset so both
                // paths feed the cache the same way.
                objrs = DataTableQuery.DataTableToRecordset(objrs1);
            }
            PblcDBOPT.AddTable("PIVOT");//添加表
            //声明一个透视缓存对象
            Microsoft.Office.Interop.Excel.PivotCache objCache;
            //创建对象实例
            objCache = excelBook.PivotCaches().Create(Microsoft.Office.Interop.Excel.XlPivotTableSourceType.xlExternal, Type.Missing, Type.Missing);
            // Supplying a recordset instead of a connection string makes Excel take the cache data
            // from these already fetched rows.
            objCache.Recordset = objrs;
            //create Pivot Table
            objCache.CreatePivotTable("PIVOT!R1C1", "PIVOT", Type.Missing, Type.Missing);
            Connection = null;
            objrs = null;
            objCmd = null;
        }
        /// <summary>
        /// 创建透视图
        /// </summary>
        public static void CreatePivotGraph()
        {
            Microsoft.Office.Interop.Excel.Application excelApp = Globals.ThisAddIn.Application;
            Microsoft.Office.Interop.Excel.Workbook excelBook = excelApp.ActiveWorkbook;
            Microsoft.Office.Interop.Excel.Worksheet sheet = excelBook.Worksheets["DBOPT"];
            Microsoft.Office.Interop.Excel.Range rng = excelApp.ActiveCell;

            // Takes the table name and checks for the table exactly as CreatePivotTable does.
            string tabname = PblcDBOPT.GetString(sheet.Cells[rng.Row, 1]);
            Pblc pbl = new Pblc();
            if (!pbl.IsTablein(tabname, "", ""))
            {
                MessageBox.Show("表 " + tabname + " 不存在！", "表不存在", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            ADODB.Connection Connection;
            ADODB.Recordset objrs = new ADODB.RecordsetClass();

            Connection = new ADODB.ConnectionClass();
            ADODB.Command objCmd;

            // The rows are fetched exactly as CreatePivotTable fetches them, through the same
            // ComputeType branches.
            pbl.Strsql = "SELECT * FROM " + tabname;
            System.Data.DataTable objrs1 = null;
            if (PblcVar.ComputeType.Equals("Mysql"))
            {
                objrs1 = pbl.DBToTB(pbl.Strsql, "");
            }
            else if (PblcVar.ComputeType.Equals("SqlServer"))
            {
                objrs1 = pbl.SqlDBToTB(pbl.Strsql, "");
            }
            else if (PblcVar.ComputeType.Equals("Oracle"))
            {
                objrs1 = pbl.OrclDBToTB(pbl.Strsql, "");
            }
            else if (PblcVar.ComputeType.Equals("FolderPath") && !PblcDBOPT.IsTxtCommal(tabname))
            {
                objrs1 = rd.CSVTODatatable2(PblcVar.Folder + tabname, pbl.CsvEncoding());
            }

            // Folder text files go through ACE with an ODBC text-driver fallback. As above, a
            // message is shown and the exception rethrown if both fail.
            if (PblcVar.ComputeType.Equals("FolderPath") && PblcDBOPT.IsTxtCommal(tabname))
            {
                try
                {
                    Connection.ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data source=" + PblcVar.Folder + @";Extended Properties='TEXT;HDR=YES;CharacterSet=" + pbl.CsvEncodestr() + "';";
                    Connection.Open("", "", "", -1);
                }
                catch (Exception)
                {
                    try
                    {
                        Connection.ConnectionString = "Provider=MSDASQL;Driver={Microsoft Text Driver (*.txt; *.csv)};DBQ=" + PblcVar.Folder + @";CharacterSet=" + pbl.CsvEncodestr() + ";";
                        Connection.Open("", "", "", -1);
                    }
                    catch (Exception ex)
                    {
                        DialogResult messggse = MessageBox.Show(ex.Message);
                        throw;
                    }
                }

                objCmd = new ADODB.CommandClass();
                objCmd.ActiveConnection = Connection;
                objCmd.CommandText = "SELECT * FROM " + tabname;
                objCmd.CommandType = ADODB.CommandTypeEnum.adCmdText;
                objCmd.CommandTimeout = 600;
                object r;
                objCmd.Execute(out r);

                objrs.ActiveConnection = Connection;
                objrs.Open(objCmd, Type.Missing, ADODB.CursorTypeEnum.adOpenUnspecified, ADODB.LockTypeEnum.adLockUnspecified, -1);
            }
            else
            {
                objrs = DataTableQuery.DataTableToRecordset(objrs1);
            }

            // The pivot table must exist on PIVOT before the chart step, which reads from the
            // active sheet.
            PblcDBOPT.AddTable("PIVOT");//添加表
            //声明一个透视缓存对象
            Microsoft.Office.Interop.Excel.PivotCache objCache;
            //创建对象实例
            objCache = excelBook.PivotCaches().Create(Microsoft.Office.Interop.Excel.XlPivotTableSourceType.xlExternal, Type.Missing, Type.Missing);
            objCache.Recordset = objrs;
            //create Pivot Table
            objCache.CreatePivotTable("PIVOT!R1C1", "PIVOT", Type.Missing, Type.Missing);

            // Drops the local references once the cache has taken the recordset. The chart step
            // below uses only excelApp.
            Connection = null;
            objrs = null;
            objCmd = null;

            //generate the pivot chart
            excelApp.ActiveSheet.Shapes.AddChart2(201, Microsoft.Office.Interop.Excel.XlChartType.xlColumnClustered).Select();
            // Selecting the new chart above makes it ActiveChart. Its source is a fixed A1:C18 on
            // whichever sheet is active at this point.
            excelApp.ActiveChart.SetSourceData(excelApp.ActiveSheet.Range["A1:C18"]);
        }
    }
}
