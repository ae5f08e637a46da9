/*
 * Creates a header-only CSV or TXT table file in PblcVar.Folder from a field list on the active
 * sheet. Column C holds the format in row 3, the table name in row 4 and the field names from row
 * 6 down. Each is checked first, and any failure shows a message and stops before a file is
 * written. Afterwards the sheet is cleared below row 2 and the new file name is put in A2.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Oracle.ManagedDataAccess.Client;
using ADODB;
using Excel = global::Microsoft.Office.Interop.Excel;
namespace PelnoVia
{
    internal partial class PblcDBOPT
    {
        private static void NewATableNow_FolderPath()
        {
            // Despite its name, this variable holds the whole active worksheet, not a single cell.
            Excel.Worksheet cell = app.ActiveSheet;
            if (!(GetString(cell.Cells[3, 3]).ToUpper().Equals("CSV") || GetString(cell.Cells[3, 3]).ToUpper().Equals("TXT")))
            {
                MessageBox.Show("请选择CSV或TXT格式文件！", "选择文件格式", MessageBoxButtons.OK);
                return;
            }
            //完整性
            foreach (Excel.Range s in cell.Range[cell.Cells[6, 3], cell.Cells[app.ActiveCell.End[Excel.XlDirection.xlUp].Row, 3]])
            { 
                string s1 = GetString(s);
                // The trimmed name is written back to the sheet, so the header line uses it too.
                if (s1.StartsWith(" ") || s1.EndsWith(" "))
                {
                    s.Value2 = s1.Trim();
                    s1 = s1.Trim();
                }

                if (s1.Length == 0)
                {
                    MessageBox.Show("检测到数据不完整","完整性提示", MessageBoxButtons.OK);
                    return;
                }
                else if (!pb.IsRegularWords(s1))
                {
                    MessageBox.Show("字段只可以输入汉字字母数字或下划线！", "字段不规范", MessageBoxButtons.OK);
                    return;
                }
            }
            if (GetString(cell.Cells[4, 3]).Length == 0)
            {
                MessageBox.Show("请填写表名！", "完整性提示", MessageBoxButtons.OK);
                return;
            }
            else if (!pb.IsRegularWords(GetString(cell.Cells[4, 3])))
            {
                MessageBox.Show("表名只可以输入汉字字母数字或下划线！", "表名不规范", MessageBoxButtons.OK);
                return;
            }
            string fgf = "";
            // The extension is passed with a leading dot, for example ".csv". When this is true,
            // fields are joined with commas; otherwise they are joined with PblcVar.delimiter.
            if (IsTxtCommal("." + GetString(cell.Cells[3, 3])) == true)
            {
                // The last row comes from End(xlUp) of the active cell, so the active cell's
                // position sets how many rows are read.
                for (var a = 6; a <= app.ActiveCell.End[Excel.XlDirection.xlUp].Row; a++)
                {
                    fgf += GetString(cell.Cells[a, 3]) + ",";
                }
            }
            else
            {
                for (var b = 6; b <= app.ActiveCell.End[Excel.XlDirection.xlUp].Row; b++)
                {
                    fgf += GetString(cell.Cells[b, 3]) + new string(PblcVar.delimiter);
                }
            }
            // This drops the trailing separator: fields id and name give "id,name," and then
            // "id,name\r\n".
            if (fgf.EndsWith(","))
            {
                fgf = fgf.Substring(0, fgf.Length - 1) + "\r\n";
            }
            else
            {
                fgf = fgf.Substring(0, fgf.Length - PblcVar.delimiter.Length) + "\r\n";
            }
            string b1 = GetString(cell.Cells[4, 3]);
            if (GetString(cell.Cells[3, 3]).ToUpper().Equals("CSV"))
            {
                b1 += ".csv";
            }
            else if (GetString(cell.Cells[3, 3]).ToUpper().Equals("TXT"))
            {
                b1 += ".txt";
            }

            // The old file is deleted first because AppendAllText would otherwise add to its
            // existing content.
            if (File.Exists(PblcVar.Folder + b1))
            {
                File.Delete(PblcVar.Folder + b1);
            }
            File.AppendAllText(PblcVar.Folder + b1, fgf);

            // This clears every column from row 3 to the sheet's last row.
            cell.Range[cell.Cells[3, 1], cell.Cells[1048576, 16384]].Clear();
            cell.Cells[2, 1].Value = b1;
            return;
        }
    }
}
