/*
 * Two Excel add-in dialogs. The first lets the user target the active workbook or an external
 * Excel file, lists its sheets, and runs statements whose "->" suffix names a destination sheet
 * and cell. Results land in that sheet, which is created when missing or cleared when present. The
 * chosen file path and the statement text are kept in app settings and restored on load. The
 * second dialog checks that a code range and a courier are chosen, picks a lookup address from the
 * courier's name and reads the text response line by line. Both forms take the Excel Application
 * from the add-in's globals before building their controls.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json.Linq;

namespace PelnoVia
{
    public partial class InnExcelSearch : Form
    {
        /// <summary>
        /// Excel host application from the add-in; every worksheet read and write in this form goes
        /// through it, and realPath reads its active workbook on each access.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Application app;
        private IContainer components;
        /// <summary>
        /// Helper that lists a file's tables, sizes output ranges and writes result tables into
        /// cells.
        /// </summary>
        private Pblc pb;
        /// <summary>
        /// Runs query text either against a workbook file path or directly into a destination
        /// sheet.
        /// </summary>
        private SqlF sqlF;
        /// <summary>
        /// Static, so every instance of this form shares one table, which FilterTb_SelectionChange
        /// hands to each new TBFilter window.
        /// </summary>
        private static System.Data.DataTable ExcelFilterTable;

        #region 窗体控件
     

        private System.Windows.Forms.Label label1;

        private System.Windows.Forms.TextBox ExcelPath;

        private System.Windows.Forms.Button slctExcel;

        private System.Windows.Forms.CheckBox CurrentWorkbook;

        private System.Windows.Forms.ListBox AllTables;

        private System.Windows.Forms.GroupBox tables;

        private System.Windows.Forms.GroupBox SQLLguage;

        private System.Windows.Forms.TextBox sqllanguage;

        private System.Windows.Forms.Button ExcuteNow;

        private System.Windows.Forms.GroupBox groupBox2;

        private System.Windows.Forms.CheckBox AsistQuery;

        private System.Windows.Forms.CheckBox Filter;

       
        #endregion

        /// <summary>
        /// Path that queries read from: the trimmed text box, unless CurrentWorkbook is checked, in
        /// which case the active workbook's full path wins. It is recomputed on every read.
        /// </summary>
        private string realPath
        {
            get
            {
                var rlPth = ExcelPath.Text.Trim();
                if (CurrentWorkbook.Checked)
                {
                    rlPth = app.ActiveWorkbook.FullName;
                }
                return rlPth;
            }
        }

        public InnExcelSearch()
        {
            // The helpers must exist before InitializeComponent, because the Load handler it wires
            // checks CurrentWorkbook and so fires CurrentWorkbook_CheckedChanged, which uses app
            // and pb.
            app = Globals.ThisAddIn.Application;
            pb = new Pblc();
            sqlF = new SqlF();
            InitializeComponent();
        }

        /// <summary>
        /// Refills the sheet list from the chosen source. When checked, it lists the active
        /// workbook's worksheet names and locks the path controls. When unchecked, it unlocks them
        /// and, only if a path was typed, lists the file's tables. With an empty path the old list
        /// stays as it is.
        /// </summary>
        private void CurrentWorkbook_CheckedChanged(object sender, EventArgs e)
        {
            if (CurrentWorkbook.Checked)      //获取当前工作薄
            {
                ExcelPath.Enabled = false;
                slctExcel.Enabled = false;
                SQLLguage.Text = "SQL语句";
                var wb = app.ActiveWorkbook;
                AllTables.Items.Clear();
                foreach (Worksheet ws in wb.Worksheets)
                {
                    AllTables.Items.Add(ws.Name);
                }
            }
            else
            {
                ExcelPath.Enabled = true;
                slctExcel.Enabled = true;
                var reads = ExcelPath.Text.Trim();
                if (reads.Length > 0)
                {
                    var nDtb = pb.GetExcelInf(reads);
                    AllTables.Items.Clear();
                    for (int i = 0; i < nDtb.Rows.Count; i++)
                    {
                        // Table names from the file carry a trailing "$", which is stripped for
                        // display, so "Sheet1$" shows as "Sheet1". AllTables_SelectedIndexChanged
                        // adds the brackets and "$" back.
                        string tbnm = nDtb.Rows[i]["TABLE_NAME"].ToString();
                        if (tbnm.EndsWith("$"))
                        {
                            tbnm = tbnm.Substring(0, tbnm.Length - 1);
                        }
                        //剔除自动筛选
                        if (!tbnm.Contains("_FilterDatabase"))
                        {
                            AllTables.Items.Add(tbnm);
                        }
                    }
                }
                // In external-file mode, an active assist or filter option turns the text box into
                // a query-area box, so its caption changes and its content is cleared.
                if (AsistQuery.Checked || Filter.Checked)
                {
                    SQLLguage.Text = "查询区域";
                    sqllanguage.Text = "";
                }
            }
        }

        /// <summary>
        /// Opens a file picker in the folder of the last saved path, then saves the new choice and
        /// lists its tables. It uses the same "$" stripping and "_FilterDatabase" skipping as
        /// CurrentWorkbook_CheckedChanged.
        /// </summary>
        private void slctExcel_Click(object sender, EventArgs e)
        {
            var defusPath = ConfigMethod.GetAppsetting("ExcelPath");
            var fileName = defusPath.Replace("\\", "/");
            var curPath = "";
            // Drops everything up to each "/" until only the file name is left, e.g.
            // "C:/data/a.xlsx" becomes "a.xlsx".
            while (fileName.Contains("/"))
            {
                fileName = fileName.Substring(fileName.IndexOf("/") + 1, fileName.Length - fileName.IndexOf("/") - 1);
            }
            // With no saved path, fileName is also empty, so the desktop path passes through the
            // next step unchanged.
            if (defusPath.Length == 0)
            {
                defusPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            }
            if (fileName.Length > 0)
            {
                // Removes the file name to leave its folder, e.g. "C:\data\a.xlsx" becomes
                // "C:\data\".
                defusPath = defusPath.Replace(fileName, "");
            }
            defusPath = defusPath.Replace("\\", "/");
            // Ensures a trailing "/", so "C:/data" becomes "C:/data/".
            if (!defusPath.Substring(defusPath.Length - 1, 1).Equals("/"))
            {
                defusPath += "/";
            }
            var newFile = new OpenFileDialog();
            newFile.InitialDirectory = defusPath; //显示选择目录
            newFile.Multiselect = false;
            newFile.Title = "选择一个Excel文件"; //选择文件对话框的title
            newFile.Filter = "Excel文件|*.xlsx;*.xls";

            if (newFile.ShowDialog() == DialogResult.OK) //据判断路径正确性
            {
                curPath = newFile.FileName.Trim();
            }
            else
            {
                // On cancel, the path box, the saved setting and the sheet list stay as they were.
                return;
            }

            ExcelPath.Text = curPath;
            // Saving the full path here is what lets the next browse start in this file's folder.
            ConfigMethod.ReviseAppsetting("ExcelPath", curPath, true);
            var dtTable = pb.GetExcelInf(curPath);
            AllTables.Items.Clear();
            for (int i = 0; i < dtTable.Rows.Count; i++)
            {
                string Tbnm = dtTable.Rows[i]["TABLE_NAME"].ToString();
                if (Tbnm.EndsWith("$"))
                {
                    Tbnm = Tbnm.Substring(0, Tbnm.Length - 1);
                }
                if (!Tbnm.Contains("_FilterDatabase"))
                {
                    AllTables.Items.Add(Tbnm);
                }
            }
        }

        private void InnExcelSearch_Load(object sender, EventArgs e)
        {
            // Restores the last path and the statement text saved with Ctrl+S. Setting Checked to
            // true then fires CurrentWorkbook_CheckedChanged, which fills the list from the active
            // workbook.
            ExcelPath.Text = ConfigMethod.GetAppsetting("ExcelPath");
            sqllanguage.Text = ConfigMethod.GetAppsetting("ExcelLanguage");
            CurrentWorkbook.Checked = true;
        }

        /// <summary>
        /// Only checks text that contains "-&gt;" somewhere. Each non-blank ";"-separated statement
        /// must then contain "-&gt;" or start with "--". For example, "select * from
        /// [a$]-&gt;[b$]A1;select 1" fails on statement 2. Text without any "-&gt;" is always
        /// accepted.
        /// </summary>
        private bool TestLanguage(string language)
        {
            if (language.Contains("->"))
            {
                var lngs = Regex.Split(language, ";");
                for (int j = 0; j < lngs.Length; j++)
                {
                    // Line breaks and tabs are removed before the checks, so a statement that
                    // holds only whitespace counts as blank.
                    var temp = lngs[j].Replace("\n", "").Replace("\r", "").Replace("\t", "");//消除换行        
                    if (temp.Trim().Length == 0)
                    {
                        continue;
                    }
                    if (!(temp.Contains("->") || temp.StartsWith("--")))
                    {
                        var result = MessageBox.Show("第" + (j + 1) + "句没有指定输出位置！\n" + lngs[j], "", MessageBoxButtons.OK, MessageBoxIcon.None,
                            MessageBoxDefaultButton.Button1, 0);
                        return false;
                    }
                }
                return true;
            }
            return true;
        }

        /// <summary>
        /// Ctrl+S stores the trimmed statement text under ExcelLanguage, which the Load handler
        /// restores. Empty text is not stored, so the previous saved value stays.
        /// </summary>
        private void sqllanguage_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control) //当Ctrl被按下时 
            {
                switch ((e.KeyCode))
                {
                    case Keys.S: //且S也被按下时 
                        Cursor = Cursors.WaitCursor;
                        string language = sqllanguage.Text.Trim();
                        if (language.Length == 0)
                        {
                            Cursor = Cursors.Default;
                            return;
                        }
                        ConfigMethod.ReviseAppsetting("ExcelLanguage", language, true);
                        // Blocks the UI thread for 100 ms while the wait cursor is shown.
                        Thread.Sleep(100);
                        Cursor = Cursors.Default;
                        return;
                }
            }
        }

        /// <summary>
        /// 执行单行SQL语句
        /// </summary>
        /// <param name="aline"></param>
        private void ExcuteAline(string aline)
        {
            // A statement with "->" has its output written to a named sheet and cell. Any other
            // statement goes to PblcDBOPT.ExcWithNoDes.
            if (aline.Contains("->"))
            {
                ExcWithDes(aline);
            }
            else
            {
                PblcDBOPT.ExcWithNoDes(aline);
            }
        }

       

        /// <summary>
        /// Parses "query -&gt; [Sheet$]Cell" and writes the query's result at that cell. For
        /// example, "select * from [S1$] -&gt; [Out$]A1" gives the query "select * from [S1$]", the
        /// sheet "Out" and the range "A1". Text after a second "-&gt;" is ignored.
        /// </summary>
        private void ExcWithDes(string aline)
        {
           
            var sqlinfo = aline.Split(new string[] { "->" }, StringSplitOptions.None);
            var querysql = sqlinfo[0].Trim();
            var desArea = sqlinfo[1].Trim();
            // The destination must contain "$]". Without it, Substring throws, and because this is
            // above the try block, the exception reaches the caller.
            var desSht = desArea.Substring(0, desArea.IndexOf("$]")).Replace("[", "");
            var desRange = desArea.Substring(desArea.IndexOf("]") + 1, desArea.Length - desArea.IndexOf("]") - 1).Trim();
            int area = 0;
            // When "area" appears in the range text, everything after the first "=" must parse as
            // an int, and the cell address is the text before the first "[". A non-zero area makes
            // the paste range come from GetExpandedTable further down.
            if (desRange.Contains("area"))
            {
                area = int.Parse(desRange.Substring(desRange.IndexOf("=") + 1, desRange.Length - desRange.IndexOf("=") - 1)); 
                desRange = desRange.Substring(0, desRange.IndexOf("[")).Trim();
            }
            // Any empty piece ends the method without touching the workbook.
            if (querysql.Length == 0 || desArea.Length == 0 || desSht.Length == 0 || desRange.Length == 0)
            {
                return;
            }
            try
            {
                #region 判断工作表是否存在
                Worksheet alreadyTargetSht = null;
                var curSht = (Worksheet) app.ActiveWorkbook.ActiveSheet;
                var shtName = curSht.Name;
                var wSheets = app.ActiveWorkbook.Worksheets;
                foreach (Worksheet sheet in wSheets)
                {
                    // Exact, case-sensitive name match within the active workbook.
                    if (sheet.Name.Equals(desSht))
                    {
                        alreadyTargetSht = sheet;
                        break;
                    }
                }
                if (alreadyTargetSht == null)
                {
                    // The new sheet is added after the last one, so after the add it is the one at
                    // index Count.
                    wSheets.Add(After: wSheets[wSheets.Count]);
                    alreadyTargetSht = wSheets[wSheets.Count];
                    alreadyTargetSht.Name = desSht;
                }
                else
                {
                    Pblc.ClearOrCreateTable(alreadyTargetSht);
                }
                #endregion
                // Copy mode. The first space-separated token is the marker text to look for, and
                // the second is the mode. The query becomes the text after the first occurrence of
                // the mode token. If two spaces separate the tokens, the mode is empty and nothing
                // is copied.
                var csToDes = querysql.Contains("copytodes");
                if (csToDes)
                {
                    var qrsps = querysql.Split(' ');
                    var copyfrom = qrsps[1].Trim();
                    querysql = querysql.Substring(querysql.IndexOf(copyfrom) + copyfrom.Length, querysql.Length - querysql.IndexOf(copyfrom) - copyfrom.Length).Trim();
          
                    if (copyfrom.Length > 0)
                    {
                        var ignos = qrsps[0];
                        var allws = wSheets.Count;
                        Range tRange;
                        // Visits each worksheet except the destination, using 1-based COM indexes.
                        for (int i = 1; i <= allws; i++)
                        {
                            var singsht = (Worksheet)wSheets[i];
                            if (singsht.Name.Equals(alreadyTargetSht.Name)) continue;
                            tRange = singsht.UsedRange;
                            var rngRows = tRange.Rows.Count;
                            var rngClomns = tRange.Columns.Count;
                            var nmbrTopRows = rngRows;
                            var nmbrLeftClms = rngClomns;
                            // By default, the scan covers the whole used range. "all" limits it to
                            // 100 rows, "top" to 100 rows by 20 columns, and "onlynum" to 20 rows.
                            var nmbrSconds = 1;
                            if(copyfrom.Equals("all"))
                            {
                                nmbrTopRows = 100;
                                nmbrSconds = 4;
                            }

                            if(copyfrom.Equals("top"))
                            {
                                nmbrTopRows = 100;
                                nmbrLeftClms = 20;
                                nmbrSconds = 4;
                            }

                            if (copyfrom.Equals("onlynum"))
                            {
                                nmbrTopRows = 20;
                                nmbrSconds = 4;
                            }

                            for (int j = 1; j <= nmbrTopRows; j++)
                            {
                                for(int k = 1; k <= nmbrLeftClms; k++)
                                {

                                    if(copyfrom.Equals("only"))
                                    {
                                        // "only": on a match with at least one row below, copies
                                        // from the cell under the marker to the used range's last
                                        // row and column, and pastes at A1. The break only leaves
                                        // the column loop, so every later match on this sheet or
                                        // later sheets pastes over A1 again, and the last match
                                        // wins.
                                        if (ignos.Equals(singsht.Cells[j, k].Text.Trim()) && j + 1 <= rngRows)
                                        {
                                            singsht.Range[singsht.Cells[j + 1, k], singsht.Cells[rngRows, rngClomns]].Copy();
                                            alreadyTargetSht.Paste(alreadyTargetSht.Cells[1, 1]);
                                            app.CutCopyMode = XlCutCopyMode.xlCopy;
                                            break;
                                        }
                                    }
                                    else if(copyfrom.Equals("top"))
                                    {
                                        if (ignos.Equals(singsht.Cells[j, k].Text.Trim()) && j + 1 <= rngRows)
                                        {
                                            var ignostr = singsht.Cells[j, k].Value2;
                                            // The Value2 check keeps an empty marker from matching
                                            // blank cells, whose Text is also empty.
                                            if (ignostr == null || ignostr.ToString().Length == 0)
                                            {
                                                break;
                                            }
                                            // "top" copies from column 1, one row under the
                                            // marker, out to column 20. A marker at C5 on a 50-row
                                            // used range gives A6:T50.
                                            singsht.Range[singsht.Cells[j + 1, 1], singsht.Cells[rngRows, nmbrLeftClms]].Copy();
                                            alreadyTargetSht.Paste(alreadyTargetSht.Cells[1, 1]);
                                            app.CutCopyMode = XlCutCopyMode.xlCopy;
                                            break;
                                        }
                                    }
                                    else if(copyfrom.Equals("topfromx"))
                                    {
                                        if (ignos.Equals(singsht.Cells[j, k].Text.Trim()) && j + 1 <= rngRows)
                                        {
                                            var ignostr = singsht.Cells[j, k].Value2;
                                            if (ignostr == null || ignostr.ToString().Length == 0)
                                            {
                                                break;
                                            }

                                            var colum = k;

                                            // Walks left across adjacent cells that also hold the
                                            // marker, so the copy starts one row below, at the
                                            // leftmost cell of that run.
                                            while (colum >= 1 && singsht.Cells[j, colum].Text.Trim() == ignos)
                                            {
                                                colum--;
                                            }

                                            singsht.Range[singsht.Cells[j + 1, colum + 1], singsht.Cells[rngRows, nmbrLeftClms]].Copy();
                                            alreadyTargetSht.Paste(alreadyTargetSht.Cells[1, 1]);
                                            app.CutCopyMode = XlCutCopyMode.xlCopy;
                                            break;
                                        }
                                    }
                                    else if(copyfrom.Equals("all"))
                                    {
                                        if (ignos.Equals(singsht.Cells[j, k].Text.Trim()))
                                        {
                                            // "all" copies the whole block from A1 to the used
                                            // range's size once the marker is found anywhere in
                                            // the first 100 rows.
                                            var rawrange = singsht.UsedRange;
                                            var ROWS = rawrange.Rows.Count;
                                            var CLOMNS = rawrange.Columns.Count;
                                            singsht.Range[singsht.Cells[1, 1], singsht.Cells[ROWS, CLOMNS]].Copy();
                                            alreadyTargetSht.Paste(alreadyTargetSht.Cells[1, 1]);
                                            app.CutCopyMode = XlCutCopyMode.xlCopy;
                                            break;
                                        }
                                    }
                                    else if (copyfrom.Equals("onlynum"))
                                    {
                                        if (ignos.Equals(singsht.Cells[j, k].Text.Trim()))
                                        {
                                            singsht.Range[singsht.Cells[j + 1, k], singsht.Cells[rngRows, nmbrLeftClms]].Copy();
                                            alreadyTargetSht.Paste(alreadyTargetSht.Cells[1, 1]);
                                            app.CutCopyMode = XlCutCopyMode.xlCopy;
                                            break;
                                        }
                                    }
       
                                }

                            }
                            // These four modes stop after the first sheet other than the
                            // destination, whether or not the marker was found there. "only" goes
                            // on to every sheet.
                            if(copyfrom.Equals("top") || copyfrom.Equals("topfromx") || copyfrom.Equals("all") || copyfrom.Equals("onlynum"))
                            {
                                break;
                            }
                        }
                    }
                }
                
                #region 查询语句中包含数据库
                // Non-empty whenever CurrentWorkbook is checked or a path was typed. In that case
                // the query runs against that file, its table is written out and the method
                // returns. The sheet-level query below runs only when realPath is empty.
                if (realPath != null && realPath.Length > 0)
                {
                    var alDb = sqlF.QueryExcelFromAnotherDB(querysql, realPath);
                    var columnnum = alDb.Columns.Count;
                    var rownum = alDb.Rows.Count;
                    var range = pb.GetExpandedTable(desRange, columnnum, rownum);
                    // The header colour spans one cell fewer than the result's column count, but at
                    // least one cell. For example, 5 result columns colour 4 cells.
                    range.Offset[0, 0].Resize[1, Math.Max(alDb.Columns.Count - 1, 1)].Interior.Color = CommonOP.ColorFromRGB(185, 234, 170);
                    alreadyTargetSht.Range[desRange].Copy();
                    Range pasteRange;
                    if (area == 0)
                    {
                        // With no area, the paste block starts at the destination cell and matches
                        // the result's size. For example, 10 rows by 3 columns at A1 fills A1:C10.
                        pasteRange = alreadyTargetSht.Range[desRange].Resize[alDb.Rows.Count, alDb.Columns.Count];
                    }
                    else
                    {
                        pasteRange = pb.GetExpandedTable(desRange, alDb.Columns.Count, alDb.Rows.Count);
                    }
                    pb.DumpDataTableToExcel(alDb, pasteRange);
                    return;
                }
                #endregion

                // Runs the query straight into the destination sheet at desRange.
                sqlF.QueryExcelBySql(querysql, desRange, alreadyTargetSht);

                app.CutCopyMode = XlCutCopyMode.xlCopy;
            }
            catch (Exception ex)
            {
                // Errors are shown and not rethrown. A sheet already added or cleared, or data
                // already pasted, stays in the workbook.
                MessageBox.Show(ex.Message,"报错啦！", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, 0);
            }
        }

        /// <summary>
        /// Inserts the chosen sheet as "[Name$]" at the caret, e.g. "Sheet1" becomes "[Sheet1$]".
        /// Paste replaces any selected text, and the new text is then selected, so picking another
        /// sheet swaps it out. The null check covers the list being cleared.
        /// </summary>
        private void AllTables_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (AllTables.SelectedItem == null)
            {
                return;
            }
            var start = sqllanguage.SelectionStart;
            var curSQL = "[" + AllTables.SelectedItem.ToString() + "$]";//游标所在处插入文本
            sqllanguage.Paste(curSQL);
            sqllanguage.Select(start, curSQL.Length);
            sqllanguage.Focus();
        }


        /// <summary>
        /// AsistQuery and Filter exclude each other. Checking one unchecks the other, whose handler
        /// then finds nothing left to do. Unchecking both restores the SQL caption.
        /// </summary>
        private void AsistQuery_CheckedChanged(object sender, EventArgs e)
        {
            if(!AsistQuery.Checked && !Filter.Checked)
            {
                SQLLguage.Text = "SQL语句";
                return;
            }
            if (AsistQuery.Checked)
            {
                Filter.Checked = false;
                if (!CurrentWorkbook.Checked)
                {
                    SQLLguage.Text = "查询区域";
                    sqllanguage.Text = "";
                }
            }
        }

        private void Filter_CheckedChanged(object sender, EventArgs e)
        {
            if (!AsistQuery.Checked && !Filter.Checked)
            {
                SQLLguage.Text = "SQL语句";
                return;
            }
            if (Filter.Checked)
            {
                AsistQuery.Checked = false;
                if (!CurrentWorkbook.Checked)
                {
                    SQLLguage.Text = "查询区域";
                    sqllanguage.Text = "";
                }
            }
        }

        /// <summary>
        /// Reacts only when the selection's relative A1 address is exactly "D1", so a multi-cell
        /// selection such as "D1:E2" does nothing. An open TBFilter is brought forward instead of a
        /// second one being opened.
        /// </summary>
        private void FilterTb_SelectionChange(Range Target)
        {
            if(Target.Address[0,0,XlReferenceStyle.xlA1].Equals("D1"))
            {
                var fmPointer = System.Windows.Forms.Application.OpenForms["TBFilter"];
                if ((fmPointer) != null)
                {
                    fmPointer.Select();
                    return;
                }
                new TBFilter
                {
                    ExcelTable = ExcelFilterTable
                }.Show();
            }
        }

        /// <summary>
        /// Releases the designer's component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires their handlers. The Load, CheckedChanged and
        /// SelectedIndexChanged handlers attached here drive the list refresh and text insertion
        /// described above.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InnExcelSearch));
            this.label1 = new System.Windows.Forms.Label();
            this.ExcelPath = new System.Windows.Forms.TextBox();
            this.slctExcel = new System.Windows.Forms.Button();
            this.CurrentWorkbook = new System.Windows.Forms.CheckBox();
            this.AllTables = new System.Windows.Forms.ListBox();
            this.tables = new System.Windows.Forms.GroupBox();
            this.SQLLguage = new System.Windows.Forms.GroupBox();
            this.sqllanguage = new System.Windows.Forms.TextBox();
            this.ExcuteNow = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.AsistQuery = new System.Windows.Forms.CheckBox();
            this.Filter = new System.Windows.Forms.CheckBox();
            this.tables.SuspendLayout();
            this.SQLLguage.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "来自外部：";
            // 
            // ExcelPath
            // 
            this.ExcelPath.Location = new System.Drawing.Point(72, 17);
            this.ExcelPath.Name = "ExcelPath";
            this.ExcelPath.Size = new System.Drawing.Size(223, 21);
            this.ExcelPath.TabIndex = 1;
            // 
            // slctExcel
            // 
            this.slctExcel.Location = new System.Drawing.Point(297, 16);
            this.slctExcel.Name = "slctExcel";
            this.slctExcel.Size = new System.Drawing.Size(38, 23);
            this.slctExcel.TabIndex = 2;
            this.slctExcel.Text = "...";
            this.slctExcel.UseVisualStyleBackColor = true;
            this.slctExcel.Click += new System.EventHandler(this.slctExcel_Click);
            // 
            // CurrentWorkbook
            // 
            this.CurrentWorkbook.AutoSize = true;
            this.CurrentWorkbook.Location = new System.Drawing.Point(343, 19);
            this.CurrentWorkbook.Name = "CurrentWorkbook";
            this.CurrentWorkbook.Size = new System.Drawing.Size(84, 16);
            this.CurrentWorkbook.TabIndex = 3;
            this.CurrentWorkbook.Text = "当前工作簿";
            this.CurrentWorkbook.UseVisualStyleBackColor = true;
            this.CurrentWorkbook.CheckedChanged += new System.EventHandler(this.CurrentWorkbook_CheckedChanged);
            // 
            // AllTables
            // 
            this.AllTables.FormattingEnabled = true;
            this.AllTables.ItemHeight = 12;
            this.AllTables.Location = new System.Drawing.Point(5, 15);
            this.AllTables.Name = "AllTables";
            this.AllTables.ScrollAlwaysVisible = true;
            this.AllTables.Size = new System.Drawing.Size(230, 220);
            this.AllTables.TabIndex = 4;
            this.AllTables.SelectedIndexChanged += new System.EventHandler(this.AllTables_SelectedIndexChanged);
            // 
            // tables
            // 
            this.tables.Controls.Add(this.AllTables);
            this.tables.Location = new System.Drawing.Point(9, 60);
            this.tables.Name = "tables";
            this.tables.Size = new System.Drawing.Size(240, 240);
            this.tables.TabIndex = 5;
            this.tables.TabStop = false;
            this.tables.Text = "所有表";
            // 
            // SQLLguage
            // 
            this.SQLLguage.Controls.Add(this.sqllanguage);
            this.SQLLguage.Location = new System.Drawing.Point(255, 60);
            this.SQLLguage.Name = "SQLLguage";
            this.SQLLguage.Size = new System.Drawing.Size(439, 240);
            this.SQLLguage.TabIndex = 6;
            this.SQLLguage.TabStop = false;
            this.SQLLguage.Text = "SQL语句";
            // 
            // sqllanguage
            // 
            this.sqllanguage.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.sqllanguage.Location = new System.Drawing.Point(5, 15);
            this.sqllanguage.Multiline = true;
            this.sqllanguage.Name = "sqllanguage";
            this.sqllanguage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.sqllanguage.Size = new System.Drawing.Size(430, 220);
            this.sqllanguage.TabIndex = 0;
            this.sqllanguage.KeyDown += new System.Windows.Forms.KeyEventHandler(this.sqllanguage_KeyDown);
            // 
            // ExcuteNow
            // 
            this.ExcuteNow.Location = new System.Drawing.Point(600, 16);
            this.ExcuteNow.Name = "ExcuteNow";
            this.ExcuteNow.Size = new System.Drawing.Size(94, 29);
            this.ExcuteNow.TabIndex = 7;
            this.ExcuteNow.Text = "开始查询";
            this.ExcuteNow.UseVisualStyleBackColor = true;
            this.ExcuteNow.Click += new System.EventHandler(this.ExcuteNow_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.slctExcel);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.ExcelPath);
            this.groupBox2.Controls.Add(this.CurrentWorkbook);
            this.groupBox2.Location = new System.Drawing.Point(9, 4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(430, 47);
            this.groupBox2.TabIndex = 9;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "待查询的Excel文件";
            // 
            // AsistQuery
            // 
            this.AsistQuery.AutoSize = true;
            this.AsistQuery.Location = new System.Drawing.Point(447, 24);
            this.AsistQuery.Name = "AsistQuery";
            this.AsistQuery.Size = new System.Drawing.Size(72, 16);
            this.AsistQuery.TabIndex = 10;
            this.AsistQuery.Text = "自助查询";
            this.AsistQuery.UseVisualStyleBackColor = true;
            this.AsistQuery.CheckedChanged += new System.EventHandler(this.AsistQuery_CheckedChanged);
            // 
            // Filter
            // 
            this.Filter.AutoSize = true;
            this.Filter.Location = new System.Drawing.Point(528, 24);
            this.Filter.Name = "Filter";
            this.Filter.Size = new System.Drawing.Size(48, 16);
            this.Filter.TabIndex = 11;
            this.Filter.Text = "筛选";
            this.Filter.UseVisualStyleBackColor = true;
            this.Filter.CheckedChanged += new System.EventHandler(this.Filter_CheckedChanged);
            // 
            // InnExcelSearch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(697, 303);
            this.Controls.Add(this.Filter);
            this.Controls.Add(this.AsistQuery);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.ExcuteNow);
            this.Controls.Add(this.SQLLguage);
            this.Controls.Add(this.tables);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "InnExcelSearch";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Excel SQL查询";
            this.Load += new System.EventHandler(this.InnExcelSearch_Load);
            this.tables.ResumeLayout(false);
            this.SQLLguage.ResumeLayout(false);
            this.SQLLguage.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }

    public partial class InnExpress : Form
    {
        private Microsoft.Office.Interop.Excel.Application app;
        private IContainer components;
        private Worksheet sht;
        private Workbook WB;

        private SqlFAdd sqlfadd;
        private System.Windows.Forms.TextBox ExpressCodes;

        private System.Windows.Forms.Button slctRegion;

        private System.Windows.Forms.GroupBox groupBox1;

        private System.Windows.Forms.GroupBox groupBox2;

        private System.Windows.Forms.ComboBox ExpressCompany;

        private System.Windows.Forms.Button PlaceRslt;

        /// <summary>
        /// app is taken before the controls are built, matching InnExcelSearch.
        /// </summary>
        public InnExpress()
        {
            app = Globals.ThisAddIn.Application;
            this.sqlfadd = new SqlFAdd();
            this.InitializeComponent();
        }

        /// <summary>
        /// Stops at the first missing input and shows its message. Neither box is trimmed here, so
        /// whitespace alone counts as filled in.
        /// </summary>
        private bool TestBeforeSearch()
        {
            if (ExpressCodes.Text.Length == 0)
            {
                MessageBox.Show("请选择快递单号区域", "选择区域", MessageBoxButtons.OK, MessageBoxIcon.Asterisk,
                            MessageBoxDefaultButton.Button1, 0);
                return false;
            }
            if (ExpressCompany.Text.Length == 0)
            {
                MessageBox.Show("请选择快递公司", "选择快递公司", MessageBoxButtons.OK, MessageBoxIcon.Asterisk,
                           MessageBoxDefaultButton.Button1, 0);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Chooses the lookup address by the trimmed courier name. A name with no case returns null
        /// without sending any request.
        /// </summary>
        private String GetExpressStatus(String expressCode)
        {
            switch (ExpressCompany.Text.Trim())
            {
                case "申通":
                    return GetResponse("http://www.eee56.net/web/traceinfor_C.php?CID=1&phoneNumber=" + expressCode, Encoding.UTF8);
                case "圆通":
                    return GetResponse("http://www.eee56.net/web/traceinfor_C.php?CID=3&phoneNumber=" + expressCode, Encoding.UTF8);
                case "EMS":
                    return GetResponse("http://www.eee56.net/web/traceinfor_C.php?CID=9&phoneNumber=" + expressCode, Encoding.UTF8);
                case "顺丰":
                    return GetResponse("http://www.eee56.net/web/traceinfor_C.php?CID=22&phoneNumber=" + expressCode, Encoding.UTF8);
                case "韵达":
                    return GetResponse("http://www.eee56.net/web/traceinfor_C.php?CID=2&phoneNumber=" + expressCode, Encoding.UTF8);
                case "天天":
                    return GetResponse("http://www.eee56.net/web/traceinfor_C.php?CID=7&phoneNumber=" + expressCode, Encoding.UTF8);
                case "邮政":
                    return GetResponse("http://www.eee56.net/web/traceinfor_C.php?CID=21&phoneNumber=" + expressCode, Encoding.UTF8);
                case "中通":
                    return GetResponse("http://www.eee56.net/web/traceinfor_C.php?CID=6&phoneNumber=" + expressCode, Encoding.UTF8);
                case "EYB":
                    return GetResponse("http://www.eee56.net/web/traceinfor_C.php?CID=21&phoneNumber=" + expressCode, Encoding.UTF8);
            }
            return null;
        }

        /// <summary>
        /// Returns the trimmed response lines, each ending in "\n", up to but not including the
        /// first line containing "charset=utf-8". For example, "a", " b ", "&lt;meta
        /// charset=utf-8&gt;" gives "a\nb\n". Any exception yields null, including a response that
        /// ends before that marker: ReadLine then returns null, and the Contains call throws.
        /// </summary>
        private String GetResponse(string url, Encoding encode)
        {
            var response = new StringBuilder();
            try
            {
                var id = "id=YOUR_ID&password=YOUR_PASSWORD&";
                // A fixed parameter string is appended after an extra "&" to the lookup address.
                var req = (HttpWebRequest)WebRequest.Create(url + "&" + id);
                req.Credentials = CredentialCache.DefaultCredentials;
                var res = (HttpWebResponse)req.GetResponse();
                var st = new StreamReader(res.GetResponseStream(), encode);
                var line = st.ReadLine();
                // An empty response body returns null instead of an empty string.
                if (line == null)
                {
                    return null;
                }
                while (!line.Contains("charset=utf-8"))
                {
                    response.Append(line.Trim() + "\n");
                    line = st.ReadLine();
                }
                res.Close();
            }
            catch (Exception e)
            {
                return null;
            }
            return response.ToString();
        }

        /// <summary>
        /// Releases the designer's component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ExpressCompany uses DropDownList, so its Text, which GetExpressStatus switches on, can
        /// only be one of its items or empty.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InnExpress));
            this.ExpressCodes = new System.Windows.Forms.TextBox();
            this.slctRegion = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ExpressCompany = new System.Windows.Forms.ComboBox();
            this.PlaceRslt = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ExpressCodes
            // 
            this.ExpressCodes.Location = new System.Drawing.Point(6, 20);
            this.ExpressCodes.Name = "ExpressCodes";
            this.ExpressCodes.Size = new System.Drawing.Size(100, 21);
            this.ExpressCodes.TabIndex = 0;
            // 
            // slctRegion
            // 
            this.slctRegion.Location = new System.Drawing.Point(109, 19);
            this.slctRegion.Name = "slctRegion";
            this.slctRegion.Size = new System.Drawing.Size(31, 23);
            this.slctRegion.TabIndex = 1;
            this.slctRegion.Text = "...";
            this.slctRegion.UseVisualStyleBackColor = true;
            this.slctRegion.Click += new System.EventHandler(this.slctRegion_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ExpressCodes);
            this.groupBox1.Controls.Add(this.slctRegion);
            this.groupBox1.Location = new System.Drawing.Point(5, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(148, 55);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "快递单号区域";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.ExpressCompany);
            this.groupBox2.Location = new System.Drawing.Point(189, 4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(132, 55);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "快递公司";
            // 
            // ExpressCompany
            // 
            this.ExpressCompany.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ExpressCompany.FormattingEnabled = true;
            this.ExpressCompany.Location = new System.Drawing.Point(6, 20);
            this.ExpressCompany.Name = "ExpressCompany";
            this.ExpressCompany.Size = new System.Drawing.Size(120, 20);
            this.ExpressCompany.TabIndex = 0;
            // 
            // PlaceRslt
            // 
            this.PlaceRslt.Location = new System.Drawing.Point(256, 78);
            this.PlaceRslt.Name = "PlaceRslt";
            this.PlaceRslt.Size = new System.Drawing.Size(59, 23);
            this.PlaceRslt.TabIndex = 4;
            this.PlaceRslt.Text = "查 询";
            this.PlaceRslt.UseVisualStyleBackColor = true;
            this.PlaceRslt.Click += new System.EventHandler(this.PlaceRslt_Click);
            // 
            // InnExpress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(332, 108);
            this.Controls.Add(this.PlaceRslt);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InnExpress";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "快递查询";
            this.Load += new System.EventHandler(this.InnExpress_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

     
    }
}
