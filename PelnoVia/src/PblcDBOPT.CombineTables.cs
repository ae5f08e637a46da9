/*
 * Merges several same-shaped tables, listed in the DBOPT sheet's first column, into one new table
 * named "combined_" plus a random suffix, and then shows only that name in the list. For MySQL,
 * Oracle and SQL Server it compares the column names of each source, creates an empty copy of the
 * first table's structure and inserts every source table's rows into it. For a folder of CSV or
 * text files it checks the header columns and then appends the files byte by byte into a new file,
 * keeping only the first file's header. BomLength supports that copy by finding where a file's
 * text starts, so its header line can be skipped exactly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data;
using Microsoft.Office.Interop.Excel;
using System.IO;

namespace PelnoVia
{
    partial class PblcDBOPT
    {
        //合并表
        public static void CombineTables()
        {
            Workbook workbook = app.ActiveWorkbook;
            Worksheet dboptWst = workbook.Worksheets["DBOPT"];
            string slctAdd = PblcVar.SlctAdd;//选中的地址
            Range range = dboptWst.Range[slctAdd];//选中的表格清单
            // The selection must start in column A and be one column wide, because each cell there
            // holds one table name or file path.
            if (range.Column != 1 || range.Columns.Count > 1)
            {
                System.Windows.Forms.MessageBox.Show("请至少选中两个待合并的表！", "选择表", MessageBoxButtons.OK);
                return;
            }
            // A single cell passes the column check but leaves nothing to merge, so it is rejected
            // separately.
            if (range.Cells.Count == 1)
            {
                MessageBox.Show("只选中了一个单元格，无需合并！");
                return;
            }
            string slctTbFlds = "";//选择表的字段集合
            // The name is regenerated later until no table or file with that name exists, so a
            // clash never overwrites an existing table.
            string combnedTblName = "combined_" + pb.RandomStr(10);//新建组合表名称
            System.Data.DataTable _dataTable = null;
            if (PblcVar.ComputeType.Equals("Mysql"))
            {
                foreach (Range _cell in range)
                {
                    string tbFlds = "";
                    // LIMIT 0 returns no rows but still gives the column names, which are all this
                    // loop needs.
                    pb.Strsql = "SELECT * FROM " + GetString(_cell) + " LIMIT 0";
                    _dataTable = pb.DBToTB(pb.Strsql);
                    for (int ct = 0; ct < _dataTable.Columns.Count; ct++)//检查所有表字段是否一致，否则报错，返回
                    {
                        tbFlds += _dataTable.Columns[ct].ColumnName;
                    }
                    // Each table's column names, joined in order, must equal the previous table's;
                    // the first table only sets the reference string.
                    if (slctTbFlds.Length > 0 && !slctTbFlds.Equals(tbFlds))
                    {
                        MessageBox.Show("检测到所选表并非同类型因此表无法合并！");
                        return;
                    }
                    else slctTbFlds = tbFlds;
                }
                while (pb.IsTablein(combnedTblName))
                {
                    combnedTblName = "combined_" + pb.RandomStr(10);
                }
                // The new table copies the first table's structure but none of its rows, so the
                // first table's rows are added by the insert loop below together with the others.
                pb.Strsql = "CREATE TABLE " + combnedTblName + " SELECT * FROM " + range.Item[1, 1].Value + " LIMIT 0";
                pb.UpdateMysql(pb.Strsql);
                pb.OpenMysqlClient();
                foreach (Range _cell in range)
                {
                    // Rows are appended in the order the cells appear in the selection.
                    pb.Strsql = "INSERT INTO " + combnedTblName + " SELECT * FROM " + _cell.Value + "";
                    pb.RsopenMysql(pb.Strsql);
                }
            }
            else if (PblcVar.ComputeType.Equals("Oracle"))
            {
                foreach (Range _cell in range)
                {
                    string tbFlds = "";
                    // WHERE 1 = 0 matches no rows, so this returns only the column layout.
                    pb.Strsql = "SELECT * FROM " + GetString(_cell) + " WHERE 1 = 0";
                    _dataTable = pb.OrclDBToTB(pb.Strsql);
                    for (int ct = 0; ct < _dataTable.Columns.Count; ct++)//检查所有表字段是否一致，否则报错，返回
                    {
                        tbFlds += _dataTable.Columns[ct].ColumnName;
                    }
                    if (slctTbFlds.Length > 0 && !slctTbFlds.Equals(tbFlds))
                    {
                        MessageBox.Show("检测到所选表并非同类型因此表无法合并！");
                        return;
                    }
                    else slctTbFlds = tbFlds;
                }
                while (pb.IsTablein(combnedTblName)) combnedTblName = "combined_" + pb.RandomStr(10);
                // The name is upper-cased after the existence check and before the CREATE
                // statement.
                combnedTblName = combnedTblName.ToUpper();
                pb.Strsql = "CREATE TABLE " + combnedTblName + " AS SELECT * FROM " + range.Item[1, 1].Value + " WHERE 1 = 0";
                pb.UpdateOracle(pb.Strsql);
                pb.OpenOracleClient();
                foreach (Range _cell in range)
                {
                    pb.Strsql = "INSERT INTO " + combnedTblName + " SELECT * FROM " + _cell.Value;
                    pb.RsopenOracle(pb.Strsql);
                }
            }
            else if (PblcVar.ComputeType.Equals("SqlServer"))
            {
                foreach (Range _cell in range)
                {
                    string tbFlds = "";
                    // TOP 1 returns at most one row; only the column names are used for the
                    // comparison.
                    pb.Strsql = "SELECT TOP 1 * FROM " + GetString(_cell);
                    _dataTable = pb.SqlDBToTB(pb.Strsql);
                    for (int ct = 0; ct < _dataTable.Columns.Count; ct++)//检查所有表字段是否一致，否则报错，返回
                    {
                        tbFlds += _dataTable.Columns[ct].ColumnName;
                    }
                    if (slctTbFlds.Length > 0 && !slctTbFlds.Equals(tbFlds))
                    {
                        MessageBox.Show("检测到所选表并非同类型因此表无法合并！");
                        return;
                    }
                    else slctTbFlds = tbFlds;
                }
                while (pb.IsTablein(combnedTblName)) combnedTblName = "combined_" + pb.RandomStr(10);
                // SELECT INTO with a false condition creates the target table with the source's
                // columns but no rows.
                pb.Strsql = "SELECT * INTO " + combnedTblName + " FROM " + range.Item[1, 1].Value + " WHERE 1=0";
                pb.UpdateSql(pb.Strsql);
                pb.OpenSqlClient();
                foreach (Range _cell in range)
                {
                    pb.Strsql = "INSERT INTO " + combnedTblName + " SELECT * FROM " + _cell.Value;
                    pb.RsopenSql(pb.Strsql);
                }
            }
            else if (PblcVar.ComputeType.Equals("FolderPath"))//文件夹型表，源数据仍然是表路径
            {
                // Unlike the database branches, every file's header is collected first, so the
                // checks can tell a different number of columns from merely different names.
                List<string> tbFldsList = new List<string>();//检查是否所有表字段列一致，完全一致
                List<int> fldCtList = new List<int>();
                foreach (Range _cell in range)
                {
                    string tbFlds = "";
                    _dataTable = rd.CSVTODatatable3(PblcVar.Folder + GetString(_cell), 0, pb.CsvEncoding());
                    for (int ct = 0; ct < _dataTable.Columns.Count; ct++)
                    {
                        tbFlds += _dataTable.Columns[ct].ColumnName;
                    }
                    tbFldsList.Add(tbFlds);
                    fldCtList.Add(_dataTable.Columns.Count);
                }
                bool flds=true;
                // Every entry is compared with the first one; one mismatch is enough to flag the
                // set.
                for (int ct = 0; ct < tbFldsList.Count; ct++)
                {
                    if (!tbFldsList[ct].Equals(tbFldsList[0]))
                    {
                        flds = false;
                        break;
                    }
                }
                bool fldct = true;
                for (int ct = 0; ct < fldCtList.Count; ct++)
                {
                    if (fldCtList[ct] != fldCtList[0])
                    {
                        fldct = false;
                        break;
                    }
                }
                // A different column count always stops the merge, because appended rows would not
                // line up.
                if (!fldct)
                { System.Windows.Forms.MessageBox.Show("检测到所选表字段个数不同因此表无法合并！"); return; }

                // With equal counts but different names the user decides; choosing No cancels the
                // merge, and choosing Yes keeps the first file's header.
                if (!flds && MessageBox.Show("检测到所选表的字段并不完全相同但字段个数相同是否继续合并？", "字段不同",MessageBoxButtons.YesNo,MessageBoxIcon.Asterisk)==DialogResult.No) 
                { return; }
                while (pb.IsTablein(combnedTblName)) combnedTblName = "combined_" + pb.RandomStr(10);
                string _filePath = GetString(range[1, 1]);
                string combnedFilePath = "";
                // The first file's extension, .csv or .txt, decides the extension of the combined
                // file; only these two give the output a path.
                if (_filePath.ToLower().Trim().EndsWith(".csv"))
                {
                    combnedTblName += ".csv";
                    combnedFilePath = PblcVar.Folder + combnedTblName;
                }
                else if (_filePath.ToLower().Trim().EndsWith(".txt"))
                {
                    combnedTblName += ".txt";
                    combnedFilePath = PblcVar.Folder + combnedTblName;
                }
                // isFirst is set once for the whole merge, while isFirstFila is reset for each
                // file.
                bool isFirst = true;//第一张表写入表头
                bool isFirstFila = true;//其余表跳过表头行
                using (FileStream foldPathComb = new FileStream(combnedFilePath, FileMode.Create))
                {
                    // A 40 MiB buffer (1024 × 40960 bytes) copies each file in large raw chunks
                    // instead of parsing rows.
                    byte[] readspace = new byte[1024 * 40960];
                    int readLength = 0;
                    foreach (Range _cell in range)
                    {
                        isFirstFila = true;
                        using (FileStream fs = new FileStream(PblcVar.Folder + GetString(_cell), FileMode.Open, FileAccess.Read))
                        {
                            StreamReader sr = new StreamReader(fs, pb.CsvEncoding());
                            if (isFirst)
                            {
                                string _line1 = sr.ReadLine();
                                // Moving the stream past the BOM and the header bytes leaves it on
                                // the header's line break. For example, a UTF-8 BOM (3 bytes) plus
                                // "id,name" (7 bytes) gives position 10. The raw copy then starts
                                // with that line break, which separates the header from the data.
                                fs.Position = BomLength(fs, sr.CurrentEncoding) + pb.CsvEncoding().GetBytes(_line1).Length;
                                // The header is written without its line break, because the copied
                                // bytes that follow begin with one.
                                foldPathComb.Write(pb.CsvEncoding().GetBytes(_line1), 0, pb.CsvEncoding().GetBytes(_line1).Length);
                                isFirst = false;
                            }
                            // This only runs for later files: after the first file's header is
                            // handled its position is no longer 0, so that header is not skipped
                            // twice.
                            if (isFirstFila && fs.Position == 0 && fs.Length > 0)
                            {
                                string _line2 = sr.ReadLine();
                                // The same offset rule skips this file's header. Its line break is
                                // kept and ends the previous file's last row, whose trailing line
                                // break was trimmed.
                                fs.Position = BomLength(fs, sr.CurrentEncoding) + pb.CsvEncoding().GetBytes(_line2).Length;
                                isFirstFila = false;
                            }
                            while (fs.Position < fs.Length)
                            {
                                readLength = fs.Read(readspace, 0, readspace.Length);
                                // On the chunk that reaches the end of the file, up to two
                                // trailing CR or LF bytes are dropped. This keeps a blank line
                                // from appearing between two files' rows.
                                if (readLength >= 2 && fs.Position == fs.Length)
                                {
                                    if (readspace[readLength - 1] == 0x0A || readspace[readLength - 1] == 0x0D) readLength--;
                                    if (readspace[readLength - 1] == 0x0A || readspace[readLength - 1] == 0x0D) readLength--;
                                }
                                foldPathComb.Write(readspace, 0, readLength);
                            }
                            sr.Dispose();
                            fs.Dispose();
                        }
                    }
                    foldPathComb.Dispose();
                }
            }
            // Rows 2 and below in columns A to G of the list are cleared, so the combined table's
            // name, with its extension in the folder case, is the only entry left.
            dboptWst.Range[dboptWst.Cells[2, 1], dboptWst.Cells[dboptWst.Rows.Count, 7]].Clear();
            dboptWst.Cells[2,1].Value=combnedTblName;
            // DrawTb then redraws the sheet around the new entry.
            DrawTb();
        }

        //文件开头字节顺序标记的长度，无则为0
        private static int BomLength(FileStream fs, Encoding enc)
        {
            // The preamble is the byte order mark the encoding writes; an encoding without one
            // yields an empty array and a length of 0.
            byte[] bom = enc.GetPreamble();
            if (bom.Length == 0 || fs.Length < bom.Length) return 0;
            // The caller's position is saved and restored, so the check reads the file head
            // without moving its place in the stream.
            long pos = fs.Position;
            fs.Position = 0;
            byte[] head = new byte[bom.Length];
            int n = fs.Read(head, 0, head.Length);
            fs.Position = pos;
            // The BOM's length is returned only when the first bytes match it exactly; otherwise
            // the text starts at byte 0.
            return n == bom.Length && head.SequenceEqual(bom) ? bom.Length : 0;
        }
    }
}
