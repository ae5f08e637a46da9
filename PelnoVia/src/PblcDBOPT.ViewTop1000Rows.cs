/*
 * Reads a table name from column A of the given row on the DBOPT sheet of the active workbook,
 * checks that the table exists, and then rebuilds a sheet named Top1000Rows with up to 1000 of its
 * rows. For database sources, the query text is built in each engine's own row-limit syntax. For a
 * folder source, a CSV file is read instead. Row 1 holds the table name, row 2 the column headers,
 * and the data sits below them. Screen updating is switched off while the sheet is filled.
 */
using ADODB;
using System;
using System.Data;
using Newtonsoft.Json;
using System.Drawing;
using System.Windows.Forms;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using Excel = Microsoft.Office.Interop.Excel;
using Workbook = Microsoft.Office.Interop.Excel.Workbook;
using Microsoft.Office.Interop.Excel;
namespace PelnoVia
{
    partial class PblcDBOPT
    {

        /// <summary>
        /// 起始行
        /// </summary>
        /// <param name="sRow"></param>
        public static void ViewTop1000Rows(int sRow)
        {
            Workbook xlBook = app.ActiveWorkbook;         
            string TableName = GetString(xlBook.Worksheets["DBOPT"].Cells[sRow, 1]);//当前的表名
            //判断表名是否存在
            if (!pb.IsTablein(TableName, "", ""))
            {
                // The method returns here before screen updating is switched off, so there is
                // nothing to restore.
                MessageBox.Show("表 " + TableName + " 不存在！", "表不存在",
                      MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            app.ScreenUpdating = false; //关闭屏幕走动       
            //添加表
            AddTable("Top1000Rows");
            //创建好表后，对该表进行操作
            Excel.Worksheet xlSheet = xlBook.Worksheets["Top1000Rows"];
            // Clearing first stops rows from a larger earlier result from staying below the new
            // ones.
            xlSheet.Cells.Clear(); //清除原有的内容
            xlSheet.Cells[1, 1].Value = TableName;//标记为表名
            System.Data.DataTable dt = null;
            //首先更改查询语句
            if (PblcVar.ComputeType.Equals("Mysql"))
            {
                // Each branch caps the result at 1000 rows; for any other ComputeType the query
                // text is left unchanged.
                pb.Strsql = "SELECT * FROM " + TableName + " LIMIT 1000";//查询语句
            }
            else if (PblcVar.ComputeType.Equals("SqlServer"))
            {
                pb.Strsql = "SELECT TOP 1000 * FROM " + TableName;//查询语句
            }
            else if (PblcVar.ComputeType.Equals("Oracle"))
            {
                pb.Strsql = "SELECT * FROM " + TableName + " WHERE ROWNUM <= 1000";//查询语句
            }
            //然后进行数据库查询
            if (PblcVar.ComputeType.Equals("FolderPath"))//CSV文件在当前的文件夹中，通过路径查看
            {
                try
                {
                    // The path is the folder string joined directly to the table name, with no
                    // separator added.
                    dt = rd.CSVTODatatable3(PblcVar.Folder + TableName, 1000, pb.CsvEncoding());
                }
                catch (Exception)
                {
                    // Screen updating is turned back on before the exception is rethrown, so Excel
                    // is not left frozen.
                    app.ScreenUpdating = true;
                    throw;
                }          
                DataTableQuery.DTToExcel(dt, xlSheet, xlSheet.Cells[2, 1]); //将结果导出到下一行，将列头也导出
            }
            else
            {
                try
                {
                    dt = pb.GetData(pb.Strsql, "", "");
                }
                catch (Exception)
                {
                    app.ScreenUpdating = true;
                    throw;
                }
                pb.rs = DataTableQuery.DataTableToRecordset(dt);//dt转Recordset  
                // Fields is zero-based, so sheet column k takes field k-1; for example, column 1
                // gets field 0.
                for (int k = 1; k <= pb.rs.Fields.Count; k++) //列头
                {
                    xlSheet.Cells[2, k].Value = pb.rs.Fields[k - 1].Name;
                }
                // CopyFromRecordset writes only the data, starting at A3 under the header row.
                xlSheet.Cells[3, 1].CopyFromRecordset(pb.rs); //将结果导出到下一行
                pb.CloseOdbc();//关闭DB连接
            }
            
            //颜色设置
            xlSheet.Range[xlSheet.Cells[2, 1], xlSheet.Cells[2, 16384].End[Excel.XlDirection.xlToLeft]].Interior.Color = 0x66FFCC;
            Adjustcolumns(2);
            app.ScreenUpdating = true;
        }
    }
}
