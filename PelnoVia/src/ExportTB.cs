/*
 * Exports one database table, named by TBName, to a file in the folder the user picks, as CSV,
 * TXT, XLSX, XML or JSON, with a chosen text encoding. Export_Click checks the inputs with
 * TestRegular, computes the batch size and sends the work to the exporter for the chosen format.
 * ExportCsvTxt and ExportByBatch read the table in windows of Batch rows, with a separate branch
 * for each of MySQL, SQL Server and Oracle. ExportCsvTxt adds every window to one file, while
 * ExportByBatch passes each window to a writer such as ExportExcel or ExportJson. The export
 * folder and the batch factor are saved back to the app settings whenever the user changes them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    public partial class ExportTB : Form
    {
        /// <summary>
        /// Shared database helper; its Strsql field holds the query text just before each call that
        /// runs it.
        /// </summary>
        private Pblc pb = new Pblc();
        /// <summary>
        /// Must be set by the caller before the form loads, because ExportTB_Load uses it for the
        /// caption and the default file name.
        /// </summary>
        public string TBName;
        /// <summary>
        /// Rows per query window: the base value from GetBatch multiplied by the factor control,
        /// set again on each export.
        /// </summary>
        private int Batch;                      // 批量值
        /// <summary>
        /// 初始化窗口大小
        /// </summary>
        private int wid;
        private int hgt;
        /// <summary>
        /// Stays false until Load has recorded wid and hgt, so ExportTB_Resize skips clamping for
        /// resize events raised during InitializeComponent.
        /// </summary>
        private bool kj;

        public ExportTB()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 窗口加载
        /// </summary>
        private void ExportTB_Load(object sender, EventArgs e)
        {
            // The size at load time becomes the minimum size, and 1.3 times it becomes the
            // maximum, in ExportTB_Resize.
            wid = this.Width;
            hgt = this.Height;
            kj = true;
            this.Text = "导出表-" + TBName;
            // In a DropDownList combo, setting Text only works for a listed item, so the items are
            // added before the default is chosen.
            FileFmrt.Items.AddRange(new object[] { "CSV", "TXT", "XLSX", "XML", "JSON" });
            FileFmrt.Text = "CSV";
            NewName.Text = TBName;
            Encodings.Items.AddRange(new object[] { "Default", "ASCII", "GBK", "UTF8" });
            Encodings.Text = "Default";
            // Restores the last folder saved by SlctFolder_Click.
            FolderPath.Text = ConfigMethod.GetAppsetting("ExpPath");
            // Setting Value also raises numericUpDown1_ValueChanged, which writes the same value
            // back to the settings; a stored value outside the 0.5–10 range makes this assignment
            // throw.
            numericUpDown1.Value = Convert.ToDecimal(ConfigMethod.GetAppsetting("ExportBatchParam"));
            //获取屏幕工作区的宽
            Int32 ScreenWidth = SystemInformation.WorkingArea.Width / 2;
            //获取屏幕工作区的高
            Int32 ScreenHeight = SystemInformation.WorkingArea.Height / 2;
            //纵坐标位置
            this.Top = ScreenHeight - this.Height / 2;
            //横坐标位置
            this.Left = ScreenWidth - this.Width / 2;
        }

        /// <summary>
        /// Opens a folder picker that starts at the saved export folder, or at the desktop when
        /// none is saved.
        /// </summary>
        private void SlctFolder_Click(object sender, EventArgs e)
        {
            String SelPath = ConfigMethod.GetAppsetting("ExpPath");
            if (SelPath.Length == 0)
                SelPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            FolderBrowserDialog selectFolder = new FolderBrowserDialog();
            // An invalid saved path must not stop the dialog from opening, so a failed assignment
            // is ignored and the dialog's default start folder is used.
            try { selectFolder.SelectedPath = SelPath; } catch { }
            if (selectFolder.ShowDialog() == DialogResult.OK)
            {
                FolderPath.Text = selectFolder.SelectedPath;
                // The choice is saved at once so the next export starts from this folder.
                ConfigMethod.ReviseAppsetting("ExpPath", selectFolder.SelectedPath, true);
            }
        }

        private void Export_Click(object sender, EventArgs e)
        {
            // Stops with no database work if the folder, format, name or encoding fails
            // validation.
            if (!TestRegular()) return;
            Batch = pb.GetBatch(TBName, "");
            // Scales the base batch by the factor and truncates to int; for example, a base of
            // 20000 with a factor of 1.5 gives 30000, and a factor of 0.5 gives 10000.
            Batch = (int)((decimal)Batch * this.numericUpDown1.Value);
            // The values matched here are the five items added to FileFmrt in ExportTB_Load; any
            // other text would export nothing yet still show the message below.
            switch (FileFmrt.Text)
            {
                case "CSV":
                    ExportAsCSV();
                    break;
                case "TXT":
                    ExportAsTXT();
                    break;
                case "XLSX":
                    ExportAsXLSX();
                    break;
                case "XML":
                    ExportAsXML();
                    break;
                case "JSON":
                    ExportAsJSON();
                    break;
            }
            // Reached only when the exporter returns; exceptions that ExportExcel and ExportJson
            // re-throw skip this message.
            MessageBox.Show("已导出表" + TBName, "导出表", MessageBoxButtons.OK);
        }

        /// <summary>
        /// 写csv、txt
        /// </summary>
        /// <param name="FileName"></param>
        private void ExportCsvTxt(string FileName)
        {
            // Writes the whole table to FileName one window at a time, using the branch that
            // matches PblcVar.ComputeType; any other engine name writes nothing.
            Int32 Cnt = 0;
            Int32 Num = 0;
            bool first = true;
            // Batches are added to the file in turn, so an older file with the same name is
            // removed first.
            if (File.Exists(FileName)) File.Delete(FileName);
            // The base caption is saved so that each progress update replaces the percentage
            // instead of adding another one.
            String Text = this.Text;
            if (PblcVar.ComputeType.Equals("Mysql"))                         //mysql 导出
            {
                pb.Strsql = "SELECT COUNT(1) FROM " + TBName;
                DataTable td = pb.DBToTB(pb.Strsql);
                Cnt = Convert.ToInt32(td.Rows[0][0]);
                // Num2 is the number of passes the loop below makes, Cnt/Batch+1; with Cnt 25000
                // and Batch 10000 that is 3 passes, shown as 33.33%, 66.67% and 100.00%.
                Int32 Num2 = (Cnt / Batch) + 1;
                while ((Num * Batch) <= Cnt)
                {
                    // MySQL LIMIT offset,count: Num 0 reads rows 0–9999, Num 1 reads 10000–19999,
                    // and so on, for Batch 10000.
                    pb.Strsql = "SELECT * FROM " + TBName + " LIMIT " + Num * Batch + "," + Batch;
                    td = pb.DBToTB(pb.Strsql);
                    if (first)
                    {
                        // True is passed only on the first window and false on later ones, so
                        // SaveDataTable can tell the first write to FileName from the writes that
                        // follow it.
                        DataTrans.SaveDataTable(td, FileName, FileName, true, Encode());
                        first = false;
                    }
                    else
                    {
                        DataTrans.SaveDataTable(td, FileName, FileName, false, Encode());
                    }
                    Num = Num + 1;
                    this.Text = Text + "_" + ((double)Num / Num2).ToString("0.00%");
                    // Lets the form repaint the new caption and handle input while the export loop
                    // runs on the UI thread.
                    Application.DoEvents();
                }
            }
            else if (PblcVar.ComputeType.Equals("SqlServer"))           //Sql server 导出
            {
                // Reads the row count from sysindexes (index id 0 for a heap, 1 for a clustered
                // index) without scanning the table; the name is quoted by doubling any single
                // quotes.
                pb.Strsql = "SELECT B.ROWS FROM SYSOBJECTS A INNER JOIN SYSINDEXES B ON A.ID = B.ID WHERE A.TYPE = 'u' AND B.INDID IN (0,1) AND A.NAME='" + (TBName ?? "").Replace("'", "''") + "'";
                DataTable td = pb.SqlDBToTB(pb.Strsql);
                Cnt = Convert.ToInt32(td.Rows[0][0]);
                // Tables no larger than one batch skip the numbering step and are read in a single
                // query below.
                if (Cnt > Batch)
                {
                    String Tp = "Tp_" + pb.RandomStr(12);
                    String Id = "id_" + pb.RandomStr(5);
                    // A non-empty result names a column of TBName that is used to number rows;
                    // when it is empty, a copy of the table with a new IDENTITY column numbered
                    // from 1 is made instead.
                    String S = pb.GetSqlIdent(TBName, "");
                    if (S.Length == 0)
                    {
                        pb.Strsql = "SELECT " + Id + "= IDENTITY(INT,1,1) ,* INTO " + Tp + " FROM " + TBName;
                        pb.UpdateSql(pb.Strsql);
                    }
                    else
                    {
                        // Reads the windows straight from the source table by its own column, so
                        // no copy is made and nothing is dropped afterwards.
                        Tp = TBName;
                        Id = S;
                        // The windows cover values of that column and not positions, so the loop
                        // runs up to its largest value.
                        pb.Strsql = "SELECT MAX(" + Id + ") FROM " + TBName;
                        Cnt = Convert.ToInt32(pb.SqlDBToTB(pb.Strsql).Rows[0][0]);
                    }
                    String Fields = "";
                    // A query that returns no rows still gives the column list; it lists only the
                    // source columns, so the added numbering column is not exported.
                    pb.Strsql = "SELECT * FROM " + TBName + " WHERE 1=0";
                    td = pb.SqlDBToTB(pb.Strsql);
                    for (Int32 i = 0; i < td.Columns.Count; i++)
                        Fields += td.Columns[i].ColumnName + ",";
                    if (Fields.Length > 0) Fields = Fields.Substring(0, Fields.Length - 1);
                    Int32 Num2 = (Cnt / Batch) + 1;
                    while ((Num * Batch) <= Cnt)
                    {
                        // Window Num covers numbers Num*Batch+1 to (Num+1)*Batch; with Batch 10000
                        // that is 1–10000, then 10001–20000.
                        pb.Strsql = String.Concat(new object[] { "SELECT ", Fields, " FROM ", Tp, " WHERE ", Id, " BETWEEN ", (Num * Batch) + 1, " AND ", (Num + 1) * Batch });
                        td = pb.SqlDBToTB(pb.Strsql);
                        if (first)
                        {
                            DataTrans.SaveDataTable(td, FileName, FileName, true, Encode());
                            first = false;
                        }
                        else
                        {
                            DataTrans.SaveDataTable(td, FileName, FileName, false, Encode());
                        }
                        Num = Num + 1;
                        this.Text = Text + "_" + ((double)Num / Num2).ToString("0.00%");
                        Application.DoEvents();
                    }
                    // Drops the numbered copy only when one was made; when the source table's own
                    // column was used, Tp equals TBName.
                    if (!TBName.Equals(Tp)) pb.DropTable(Tp);
                    return;
                }
                // Small table: read in one query and written in one call, using the delimiter that
                // DelimiterOf picks for this file name.
                pb.Strsql = "SELECT * FROM " + TBName;
                DataTrans.StringBilderToFile(DataTrans.DataTableToCsv(pb.SqlDBToTB(pb.Strsql), DataTrans.DelimiterOf(FileName)), FileName, Encode());
            }
            else if (PblcVar.ComputeType.Equals("Oracle"))                  // Oracle 导出
            {
                // Oracle has no cheap row count here, so the rows are counted in full.
                pb.Strsql = "SELECT COUNT(ROWNUM) FROM " + TBName;
                DataTable td = pb.OrclDBToTB(pb.Strsql);
                Cnt = Convert.ToInt32(td.Rows[0][0]);
                if (Cnt > Batch)
                {
                    // Random upper-case names for the copy and its numbering column, so that
                    // repeated exports do not reuse a table name.
                    String Tp = "TP_" + pb.RandomStr(12).ToUpper();
                    String Id = "ID_" + pb.RandomStr(5).ToUpper();
                    String Fields = "";
                    pb.Strsql = "SELECT * FROM " + TBName + " WHERE 1 =0";
                    td = pb.OrclDBToTB(pb.Strsql);
                    for (Int32 i = 0; i < td.Columns.Count; i++)
                        Fields += td.Columns[i].ColumnName + ",";
                    if (Fields.Length > 0) Fields = Fields.Substring(0, Fields.Length - 1);
                    // The copy stores ROWNUM as a real column, numbered 1 to n, so later windows
                    // can pick rows by range with BETWEEN.
                    pb.Strsql = "CREATE TABLE " + Tp + " AS SELECT " + Fields + ", ROWNUM " + Id + " FROM " + TBName;
                    pb.UpdateOracle(pb.Strsql);
                    Int32 Num2 = (Cnt / Batch) + 1;
                    while ((Num * Batch) <= Cnt)
                    {
                        // Same window bounds as in the SQL Server branch, here over the stored
                        // ROWNUM column.
                        pb.Strsql = String.Concat(new object[] { "SELECT ", Fields, " FROM ", Tp, " WHERE ", Id, " BETWEEN ", (Num * Batch) + 1, " AND ", (Num + 1) * Batch });
                        td = pb.OrclDBToTB(pb.Strsql);
                        if (first)
                        {
                            DataTrans.SaveDataTable(td, FileName, FileName, true, Encode());
                            first = false;
                        }
                        else
                        {
                            DataTrans.SaveDataTable(td, FileName, FileName, false, Encode());
                        }
                        Num = Num + 1;
                        this.Text = Text + "_" + ((double)Num / Num2).ToString("0.00%");
                        Application.DoEvents();
                    }
                    // The copy always has a random name here, so it is always dropped after the
                    // loop.
                    if (!TBName.Equals(Tp)) pb.DropTable(Tp);
                    return;
                }
                pb.Strsql = "SELECT * FROM " + TBName;
                DataTrans.StringBilderToFile(DataTrans.DataTableToCsv(pb.OrclDBToTB(pb.Strsql), DataTrans.DelimiterOf(FileName)), FileName, Encode());
                td = null;
            }
        }

        /// <summary>
        /// 写Excel
        /// </summary>
        /// <param name="table"></param>
        /// <param name="newName"></param>
        private void ExportExcel(DataTable table, String newName)
        {
            // Uses the Excel instance that hosts this add-in, so a new workbook appears in the
            // user's running Excel.
            Excel.Application ex = Globals.ThisAddIn.Application;
            // Turned back on in the finally block, even if SaveAs fails.
            ex.ScreenUpdating = false;//禁止Excel刷新，避免大量数据刷新闪屏。
            Excel.Workbook newBook = ex.Workbooks.Add(System.Reflection.Missing.Value);
            int cnt = newBook.Worksheets.Count;
            // Deletes from the last sheet down, so removing a sheet does not shift the index of
            // sheets still to be deleted; only sheet 1 remains.
            while (cnt > 1)
            {
                ((Excel.Worksheet)newBook.Worksheets.get_Item(cnt)).Delete();
                cnt--;
            }
            // The table becomes an ADO recordset so that CopyFromRecordset below can write all
            // rows in one call starting at A2, under the header names written into row 1.
            pb.rs = DataTableQuery.DataTableToRecordset(table);
            Excel.Worksheet wsh = (Excel.Worksheet)newBook.Worksheets.get_Item(1);
            //创建表头
            for (Int32 i = 0; i < pb.rs.Fields.Count; i++)
                wsh.Cells[1, i + 1].Value = pb.rs.Fields[i].Name;
            //填充数据
            wsh.Cells[2, 1].CopyFromRecordset(pb.rs);
            // The recordset is no longer needed once its data is on the sheet.
            pb.CloseOdbc();
            // From the last sheet column, End(xlToLeft) finds the last filled header cell, so only
            // the header cells of row 1 get the fill colour.
            wsh.Range[wsh.Cells[1, 1], wsh.Cells[1, 16384].End[Excel.XlDirection.xlToLeft]].Interior.Color = 6750156;

            PblcDBOPT.Adjustcolumns(1);
            // TestRegular has already rejected an empty folder, so p has at least one character
            // when the Substring below adds a trailing backslash.
            String p = FolderPath.Text.Trim().Replace("/", @"\");
            if (!p.Substring(p.Length - 1, 1).Equals(@"\")) p = p + @"\";
            // Closes an open workbook with the target name without saving, so it does not clash
            // with the workbook about to be saved under that name.
            if (PblcDBOPT.IsWorkbookOpen(newName))
                ex.Workbooks[newName].Close(false);
            String path = p + newName + ".XLSX";
            // Removing an existing file first lets SaveAs write the path without an overwrite
            // prompt.
            if (System.IO.File.Exists(path)) System.IO.File.Delete(path);
            try
            {
                newBook.SaveAs(path, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value,
                    System.Reflection.Missing.Value, Excel.XlSaveAsAccessMode.xlNoChange, System.Reflection.Missing.Value, System.Reflection.Missing.Value,
                    System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                newBook.Close(false, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            }
            catch (Exception ex1)
            {
                MessageBox.Show(ex1.Message);
                // The user sees the message, then the exception goes on to the caller, so
                // Export_Click does not report success.
                throw;
            }
            finally
            {
                ex.ScreenUpdating = true;
            }
        }

        /// <summary>
        /// 分批读取表，每批交给 write(批数据, 文件名)
        /// </summary>
        private void ExportByBatch(Action<DataTable, String> write)
        {
            // Each batch goes to its own file. The first is NewName, then NewName1, NewName2
            // and so on, with the batch index appended.
            Int32 Num = 0;
            Int32 Cnt = 0;
            // Batch file names are built from the trimmed text; TestRegular has checked
            // NewName.Text.
            String NewName = this.NewName.Text.Trim();
            // Base caption kept so progress updates replace the suffix instead of adding to it.
            String Text = this.Text;
            if (PblcVar.ComputeType.Equals("Mysql"))
            {
                pb.Strsql = "SELECT COUNT(1) FROM " + TBName;
                DataTable td = pb.DBToTB(pb.Strsql);
                Cnt = Convert.ToInt32(td.Rows[0][0]);
                // Same pass count and LIMIT windows as the MySQL branch of ExportCsvTxt, but each
                // window goes to write with its own name.
                Int32 Num2 = (Cnt / Batch) + 1;
                while ((Num * Batch) <= Cnt)
                {
                    pb.Strsql = "SELECT * FROM " + TBName + " LIMIT " + Num * Batch + "," + Batch;
                    td = pb.DBToTB(pb.Strsql);
                    if (Num == 0)
                    {
                        write(td, NewName);
                    }
                    else
                    {
                        write(td, NewName + Num);
                    }
                    Num = Num + 1;
                    this.Text = Text + "_" + ((double)Num / Num2).ToString("0.00%");
                }
            }
            else if (PblcVar.ComputeType.Equals("SqlServer"))
            {
                // Row count from sysindexes, with the table name quoted by doubling single quotes,
                // as in ExportCsvTxt.
                pb.Strsql = "SELECT B.ROWS FROM SYSOBJECTS A INNER JOIN SYSINDEXES B ON A.ID = B.ID WHERE A.TYPE = 'u' AND B.INDID IN (0,1) AND A.NAME='" + (TBName ?? "").Replace("'", "''") + "'";
                DataTable td = pb.SqlDBToTB(pb.Strsql);
                Cnt = Convert.ToInt32(td.Rows[0][0]);
                if (Cnt > Batch)
                {
                    String Tp = "Tp_" + pb.RandomStr(12);
                    String Id = "id_" + pb.RandomStr(5);
                    String S = pb.GetSqlIdent(TBName, "");
                    // No numbering column found: copy the table with an IDENTITY column numbered
                    // from 1; otherwise read TBName directly, using the column that GetSqlIdent
                    // returned.
                    if (S.Length == 0)
                    {
                        pb.Strsql = "SELECT " + Id + "= IDENTITY(INT,1,1) ,* INTO " + Tp + " FROM " + TBName;
                        pb.UpdateSql(pb.Strsql);
                    }
                    else
                    {
                        Tp = TBName;
                        Id = S;
                    }
                    String Fields = "";
                    // Only the column names matter here; since they come from the source table,
                    // any added numbering column is left out of the exported fields.
                    pb.Strsql = "SELECT TOP 1 * FROM " + TBName;
                    td = pb.SqlDBToTB(pb.Strsql);
                    for (Int32 i = 0; i < td.Columns.Count; i++)
                        Fields += td.Columns[i].ColumnName + ",";
                    if (Fields.Length > 0) Fields = Fields.Substring(0, Fields.Length - 1);
                    Int32 Num2 = (Cnt / Batch) + 1;
                    while ((Num * Batch) <= Cnt)
                    {
                        // Window Num selects numbers Num*Batch+1 to (Num+1)*Batch from Tp.
                        pb.Strsql = String.Concat(new object[] { "SELECT ", Fields, " FROM ", Tp, " WHERE ", Id, " BETWEEN ", (Num * Batch) + 1, " AND ", (Num + 1) * Batch });
                        td = pb.SqlDBToTB(pb.Strsql);
                        if (Num == 0)
                        {
                            write(td, NewName);
                        }
                        else
                        {
                            write(td, NewName + Num);
                        }
                        Num = Num + 1;
                        this.Text = Text + "_" + ((double)Num / Num2).ToString("0.00%");
                        Application.DoEvents();
                    }
                    // Drops the copy only when one was made in this call.
                    if (!TBName.Equals(Tp)) pb.DropTable(Tp);
                    return;
                }
                // A table no larger than one batch is passed to write whole, under the unnumbered
                // name.
                pb.Strsql = "SELECT * FROM " + TBName;
                td = pb.SqlDBToTB(pb.Strsql);
                write(td, NewName);
            }
            else if (PblcVar.ComputeType.Equals("Oracle"))
            {
                // Oracle path: counts rows, and when there are more than Batch it copies the table
                // with a stored ROWNUM column, reads ranges of it, and drops the copy.
                pb.Strsql = "SELECT COUNT(ROWNUM) FROM " + TBName;
                DataTable td = pb.OrclDBToTB(pb.Strsql);
                Cnt = Convert.ToInt32(td.Rows[0][0]);
                if (Cnt > Batch)
                {
                    String Tp = "TP_" + pb.RandomStr(12).ToUpper();
                    String Id = "ID_" + pb.RandomStr(5).ToUpper();
                    String Fields = "";
                    pb.Strsql = "SELECT * FROM " + TBName + " WHERE 1 =0";
                    td = pb.OrclDBToTB(pb.Strsql);
                    for (Int32 i = 0; i < td.Columns.Count; i++)
                        Fields += td.Columns[i].ColumnName + ",";
                    if (Fields.Length > 0) Fields = Fields.Substring(0, Fields.Length - 1);
                    pb.Strsql = "CREATE TABLE " + Tp + " AS SELECT " + Fields + ", ROWNUM " + Id + " FROM " + TBName;
                    pb.UpdateOracle(pb.Strsql);
                    Int32 Num2 = (Cnt / Batch) + 1;
                    while ((Num * Batch) <= Cnt)
                    {
                        pb.Strsql = String.Concat(new object[] { "SELECT ", Fields, " FROM ", Tp, " WHERE ", Id, " BETWEEN ", (Num * Batch) + 1, " AND ", (Num + 1) * Batch });
                        td = pb.OrclDBToTB(pb.Strsql);
                        if (Num == 0)
                        {
                            write(td, NewName);
                        }
                        else
                        {
                            write(td, NewName + Num);
                        }
                        Num = Num + 1;
                        this.Text = Text + "_" + ((double)Num / Num2).ToString("0.00%");
                        Application.DoEvents();
                    }
                    if (!TBName.Equals(Tp)) pb.DropTable(Tp);
                    return;
                }
                pb.Strsql = "SELECT * FROM " + TBName;
                td = pb.OrclDBToTB(pb.Strsql);
                write(td, NewName);
            }
        }

        /// <summary>
        /// 写Json文件
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="newName"></param>
        private void ExportJson(DataTable dt, String newName)
        {
            // Writes one table as a JSON array of row objects, serialized in chunks of TargetNum
            // rows. TestRegular has checked FolderPath before.
            String path = FolderPath.Text.Trim().Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
            // Makes sure the folder ends with a separator, so the file name is added as a child of
            // the folder.
            if (!path.EndsWith(Path.DirectorySeparatorChar.ToString())) path = path + Path.DirectorySeparatorChar;
            path = path + newName + ".txt";
            // The output is built one chunk at a time, so the whole table is never serialized into
            // a single string.
            Int32 TargetNum = 10000;
            // Clone copies only the schema, so NewDT starts empty with the same columns for
            // ImportRow.
            DataTable NewDT = dt.Clone();
            if (File.Exists(path)) System.IO.File.Delete(path);
            String StrJson = "";
            StrJson = "";
            try
            {
                // The array is opened here and closed with "]" on every path, so an empty table
                // yields "[]".
                File.AppendAllText(path, "[", Encode());
                for (Int32 i = 0; i < dt.Rows.Count; i++)
                {
                    NewDT.ImportRow(dt.Rows[i]);
                    // The first flush comes at i = 10000, after rows 0–10000 (10001 rows); later
                    // flushes at 20000, 30000 and so on each hold 10000 rows.
                    if (i % TargetNum == 0 && i > 0)
                    {
                        StrJson = JsonConvert.SerializeObject(NewDT);
                        // Puts each row object on its own line.
                        StrJson = StrJson.Replace("},{", "},\r\n{");
                        // Removes the outer brackets of this chunk's array, so that chunks join
                        // into the single array opened above.
                        if (StrJson.Length > 2) StrJson = StrJson.Substring(1, StrJson.Length - 2);
                        // Only chunks after the first (i > TargetNum) need a leading comma to
                        // continue the array.
                        File.AppendAllText(path, (i > TargetNum ? ",\r\n" : "") + StrJson + "\r\n", Encode());
                        NewDT.Rows.Clear();
                    }
                }
                // Example with 25000 rows: chunks flush at i=10000 and i=20000, and 4999 rows
                // remain for this final write.
                if (NewDT.Rows.Count > 0)
                {
                    StrJson = JsonConvert.SerializeObject(NewDT);
                    StrJson = StrJson.Replace("},{", "},\r\n{");
                    if (StrJson.Length > 2) StrJson = StrJson.Substring(1, StrJson.Length - 2);
                    // Adds a comma when earlier chunks were written, which is the case when the
                    // table has more rows than this remainder, then closes the array.
                    File.AppendAllText(path, (dt.Rows.Count > NewDT.Rows.Count ? ",\r\n" : "") + StrJson + "]", Encode());
                }
                else
                {
                    // Either the table was empty or the last row landed exactly on a flush, so
                    // only the closing bracket is left to write.
                    File.AppendAllText(path, "]", Encode());
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                // Re-thrown after the message so that the caller does not report success.
                throw;
            }
        }

        /// <summary>
        /// 返回编码格式
        /// </summary>
        /// <returns></returns>
        private System.Text.Encoding Encode()
        {
            // Maps the encoding combo's text to an Encoding; text not in the list falls back to
            // Default.
            switch (Encodings.Text)
            {
                case "Default":
                    // On .NET Framework, this is the system's ANSI code page.
                    return System.Text.Encoding.Default;
                case "ASCII":
                    return System.Text.Encoding.ASCII;
                case "GBK":
                    // Code page 936, which the list shows as GBK.
                    return System.Text.Encoding.GetEncoding(936);
                case "UTF8":
                    return System.Text.Encoding.UTF8;
                default:
                    return System.Text.Encoding.Default;
            }
        }

        /// <summary>
        /// 验证相关输入信息规范性
        /// </summary>
        /// <returns></returns>
        private Boolean TestRegular()
        {
            try
            {
                // The constructor only parses the path: it throws on an empty or malformed path
                // but does not require the folder to exist.
                new DirectoryInfo(FolderPath.Text.Trim());
            }
            catch (Exception)
            {
                MessageBox.Show("路径不规范", "路径规范性", MessageBoxButtons.OK);
                return false;
            }
            // Checks run in order and stop at the first failure, each with its own message.
            if (FileFmrt.Text.Trim().Length == 0)
            {
                MessageBox.Show("请选择一种待导出的文件格式", "文件格式", MessageBoxButtons.OK);
                return false;
            }
            else if (!pb.IsRegularWords(NewName.Text))
            {
                MessageBox.Show("请输入恰当的待导出表名", "导出表名", MessageBoxButtons.OK);
                return false;
            }
            if (Encodings.Text.Trim().Length == 0)
            {
                MessageBox.Show("请输入编码格式", "编码格式", MessageBoxButtons.OK);
                return false;
            }
            return true;
        }

        /// <summary>
        /// csv_->txt格式 文件格式改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FileFmrt_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reminds the user that TXT output uses the configured column delimiter, and shows its
            // current value.
            if (FileFmrt.Text.Equals("TXT")) MessageBox.Show("列分隔符为'" + ConfigMethod.GetAppsetting("ColDelimiter")
                + "'，您可以通过“数据库连接”下的“Folder”修改", "列分隔符", MessageBoxButtons.OK, MessageBoxIcon.Information
               );
        }

        private void ExportTB_Resize(object sender, EventArgs e)
        {
            // Ignores resize events raised before Load has recorded the starting size.
            if (!kj) return;
            // Limits the form to between its load-time size and 1.3 times that size; a starting
            // height of 170 allows up to 221.
            if (this.Height > hgt * 1.3) this.Height = Convert.ToInt32(hgt * 1.3);
            if (this.Width > wid * 1.3) this.Width = Convert.ToInt32(wid * 1.3);
            if (this.Height < hgt) this.Height = hgt;
            if (this.Width < wid) this.Width = wid;
        }

        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            // Saves every change right away, so the next time the form opens it starts with this
            // factor.
            ConfigMethod.ReviseAppsetting("ExportBatchParam", this.numericUpDown1.Value.ToString(), true);
        }
    }
}
