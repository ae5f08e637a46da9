/*
 * ViewAllRows reads a table name from column A of the given row on the DBOPT sheet and checks that
 * the table exists and that its name is valid. It then fills the AllRows sheet with up to 1048576
 * rows, taken from MySQL, SQL Server or Oracle, or from a CSV file in a folder. TableOptions
 * writes a five-item option menu beside the active cell.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using ADODB;
using System.Text.RegularExpressions;
using System.Net.NetworkInformation;
using Newtonsoft.Json.Linq;
using Excel2= Microsoft.Office.Interop.Excel;
using System.Runtime.Remoting.Contexts;
using System.Data.SqlClient;
using System.Data.OleDb;
using MySql.Data.MySqlClient;
using System.Security.Policy;
using System.Runtime.Remoting.Lifetime;
using System.Web.Caching;
using Oracle.ManagedDataAccess.Client;
using System.Xml.Schema;
using HtmlAgilityPack;
using System.Net.Http;
using System.Runtime.Remoting.Proxies;
using System.Drawing.Drawing2D;
using Newtonsoft.Json;
using System.Web;
using Excel3 = Microsoft.Office.Interop.Excel;
namespace PelnoVia
{
    partial class PblcDBOPT
    {
        /// <summary>
        /// 查看所有行数据
        /// sRow:选择单元格所在行 
        /// </summary>
        public static void ViewAllRows(int sRow)
        {
            Excel.Workbook book = app.ActiveWorkbook;
            string TableName = GetString(book.Worksheets["DBOPT"].Cells[sRow, 1]);//表名

            // Both checks return before screen updating is switched off, so there is nothing to
            // restore on these paths.
            if (!pb.IsTablein(TableName, "","")) //判断数据表是否存在
            {
                MessageBox.Show("表 " + TableName + " 不存在！", "表不存在", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Outside folder mode the name is joined straight into the SQL below, so only word
            // characters, dot, dollar and hash are accepted: "dbo.Orders" passes, while "Orders x"
            // fails on the space.
            if (!PblcVar.ComputeType.Equals("FolderPath") && TableName != null && !Regex.IsMatch(TableName, @"^[\w.$#]+$")) //表名只允许标识符字符
            {
                MessageBox.Show("表名 " + TableName + " 无效！", "表名无效", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Saved so the final line can restore the caller's setting, not simply turn it on.
            Boolean bolScreenUpdating = app.ScreenUpdating; //用来记录ScreenUpdating的旧值
            app.ScreenUpdating = false;//关闭屏幕刷新
            AddTable("AllRows");
            // The target is whatever sheet is active after AddTable; A1 gets the name, row 2 the
            // headers, and data starts at row 3.
            Excel.Worksheet Sheet = app.ActiveSheet;//当前工作表
            Sheet.Cells.Clear(); //清除所有单元格值
            Sheet.Cells[1, 1].Value = TableName;
            DataTable dt = null;
            if (PblcVar.ComputeType.Equals("Mysql"))
            {
                // 1048576 is the row count of one Excel worksheet; each dialect applies this cap
                // in its own syntax: LIMIT, TOP or ROWNUM.
                pb.Strsql = "SELECT * FROM " + TableName + " LIMIT " + 1048576;
                dt = pb.DBToTB(pb.Strsql, "");
            }
            else if (PblcVar.ComputeType.Equals("SqlServer"))
            {
                pb.Strsql = "SELECT TOP " + 1048576 + " * FROM " + TableName;
                dt = pb.SqlDBToTB(pb.Strsql, "");

            }
            else if (PblcVar.ComputeType.Equals("Oracle"))
            {
                pb.Strsql = "SELECT * FROM " + TableName + " WHERE ROWNUM<=" + 1048576;
                dt = pb.OrclDBToTB(pb.Strsql, "");
            }

            if (PblcVar.ComputeType.Equals("FolderPath"))
            {   //文件夹读取
                // The folder path and the file name are joined directly, and the CSV reader gets
                // the same row cap.
                dt = rd.CSVTODatatable3(PblcVar.Folder + TableName, 1048576, pb.CsvEncoding());
                DataTableQuery.DTToExcel(typeof(DataTableQuery), dt, Sheet, Sheet.Cells[2, 1]);
            }
            else if (dt.Rows.Count * dt.Columns.Count > 1000000)
            {
                //单元格值数太大，写入ReCordSet会出错，它将超出剪贴板大小的限制,它只能转换10万行41列，及单元格值数1000000
                DataTableQuery.DTToExcel(typeof(DataTableQuery), dt, Sheet, Sheet.Cells[2, 1]);
            }
            else
            {
                pb.rs = DataTableQuery.DataTableToRecordset(dt);
                // CopyFromRecordset copies only data, so field names are written into row 2 first.
                for (int i = 1; i <= pb.rs.Fields.Count; i++)
                    Sheet.Cells[2, i].Value = pb.rs.Fields[i - 1].Name; //列标头写入数据
                Sheet.Cells[3, 1].CopyFromRecordset(pb.rs);     //复制数据
                pb.CloseOdbc();
            }

            // End(xlToLeft) from column 16384 finds the last filled header cell, so only the
            // header row is colored.
            Excel.Range rgA = (Excel.Range)Sheet.Range[Sheet.Cells[2, 1], Sheet.Cells[2, 16384].End[Excel.XlDirection.xlToLeft]]; //标题行选择从单元格A2 到XFD2(作为按ctrl+左方向键，得到(Left)列缩进纪录
            rgA.Interior.Color = 6750156; //背景颜色
            Adjustcolumns(2);
            app.ScreenUpdating = bolScreenUpdating; //恢复ScreenUpdating旧值
        }


        /// <summary>
        /// 数据表扩展项 更多 、查看前1000行 、 自助查询 、 数据透视表、SQL查询
        /// </summary>
        public static void TableOptions()
        {
            app.ScreenUpdating = false;
            Excel.Worksheet sheet = app.ActiveSheet;
            // Clears B2:F1048576, which removes any earlier menu in those columns on any row.
            sheet.Range[sheet.Cells[2, 2], sheet.Cells[1048576, 6]].Clear();
            //A2                        B      C       D       E            F
            Excel.Range rg = sheet.Range[app.ActiveCell.Offset[0, 1], app.ActiveCell.Offset[0, 5]];
            rg.Value = new string[5]{ "更多…", "查看前1000行", "自助查询", "数据透视表", "SQL查询" };
            rg.Interior.Color = 11851260; //背景颜色
            rg.Borders.Color = PblcVar.borderColor; //边框线 淡蓝色
            rg.Borders.LineStyle = 1; //边框线连续
            rg.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter; //文本水平居中
            sheet.Range["B:F"].EntireColumn.AutoFit(); //执行自动调整列宽
            sheet.Range["G:G"].ColumnWidth = 60;
            // Screen updating is set to true here rather than restored to its earlier value.
            app.ScreenUpdating = true;
        }
    }
}
