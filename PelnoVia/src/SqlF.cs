using System;
using System.Data;
using System.Data.OleDb;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    /// <summary>
    /// SQL over Excel workbooks (InnExcelSearch): the sheets of a saved workbook are the tables, named as in
    /// Jet/ACE SQL, e.g. "select * from [Sheet1$] where 金额 > 100". The workbook is read through the ACE OLE DB
    /// provider, as Pblc.GetExcelInf lists its sheets; row 1 of a sheet holds the field names.
    /// </summary>
    public class SqlF
    {
        /// <summary>Runs sql over the sheets of the Excel file at path; the result table.</summary>
        public DataTable QueryExcelFromAnotherDB(string sql, string path)
        {
            if (string.IsNullOrWhiteSpace(sql)) throw new ArgumentException("SQL语句为空");
            if (string.IsNullOrWhiteSpace(path)) throw new ArgumentException("没有指定Excel文件");
            using (OleDbConnection c = new OleDbConnection(Pblc.ExcelCnnStr(path.Trim())))
            using (OleDbCommand cmd = new OleDbCommand(sql, c) { CommandTimeout = PblcVar.commandTimeout })
            using (OleDbDataAdapter da = new OleDbDataAdapter(cmd))
            {
                DataTable dt = new DataTable();
                da.Fill(dt);
                return dt;
            }
        }

        /// <summary>
        /// Runs sql over the sheets of the active workbook (as last saved) and writes the result, field names in
        /// the first row, from address on sheet.
        /// </summary>
        public void QueryExcelBySql(string sql, string address, Excel.Worksheet sheet)
        {
            Excel.Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;
            string path = wb == null ? "" : wb.FullName;
            if (string.IsNullOrEmpty(path) || !System.IO.File.Exists(path))
            {
                throw new InvalidOperationException("请先保存当前工作簿，再用SQL查询它的工作表");
            }
            DataTable dt = QueryExcelFromAnotherDB(sql, path);
            Excel.Range start = sheet.Range[address];
            DataTableQuery.DTToExcel(dt, sheet, start);
        }
    }
}
