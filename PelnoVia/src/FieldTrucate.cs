/*
 * Lets the user cut part of a text field in a table and either store it as a new column or only
 * preview it on an Excel sheet. On load the form takes the table name from column A of the active
 * cell's row and lists its columns. The columns come from an empty query for MySQL, SQL Server or
 * Oracle, or from a delimited file in a folder. The cut is Left, Right or Mid, and its start or
 * length is an arithmetic expression that may contain LEN() and FIND(text). For databases the
 * expression is rewritten into the engine's own string functions and run as SQL; for folder files
 * each batch of rows is computed in memory with DataTable.Compute. TestBeforeTruc must pass before
 * TrucTable or DispTrucOnly runs, and both close the form when they finish.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace PelnoVia
{
    public partial class FieldTrucate : Form
    {
        /// <summary>
        /// Creates the helper objects before InitializeComponent; the field list and most combo box
        /// items are only filled later by the Load handler.
        /// </summary>
        public FieldTrucate()
        {
            app = Globals.ThisAddIn.Application;
            tbname = string.Empty;
            pb = new Pblc();
            fields = new List<string>();
            rd = new ReadData();
            InitializeComponent();
        }

        /// <summary>
        /// Excel application of the hosting add-in, used to read the active sheet and cell and to
        /// reach the workbook's QueryTable sheet.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Application app;
        /// <summary>
        /// Table name, or for folder sources a file name that is appended to PblcVar.Folder; read
        /// in Load and used by every later query or file access.
        /// </summary>
        private string tbname;
        private Pblc pb;
        /// <summary>
        /// Column names of the source, gathered once in Load and offered in the CmpFld combo box.
        /// </summary>
        private List<string> fields;
        private ReadData rd;
        /// <summary>
        /// Form width and height recorded in Load; CmptType_SelectedIndexChanged and
        /// FieldTrucate_Resize size the form relative to them.
        /// </summary>
        private int wid;
        private int hgt;
        /// <summary>
        /// Stays false until Load has recorded wid and hgt, so resize events before then are
        /// ignored instead of clamping the form against sizes of zero.
        /// </summary>
        private bool kj;

        private void FieldTrucate_Load(object sender, EventArgs e)
        {
            wid = this.Width;
            hgt = this.Height;
            kj = true;
            ComboBox.ObjectCollection ct = CmptType.Items;
            Microsoft.Office.Interop.Excel.Worksheet n = app.ActiveSheet;
            ct.AddRange(new object[] {"Left", "Right", "Mid" });
            CmptType.Text = "Left";
            // The table name is read from column A of the row the active cell is on, so any cell
            // in that row selects the table.
            tbname = PblcDBOPT.GetString(n.Cells[app.ActiveCell.Row, 1]);
            // Each engine gets a query that returns columns but no rows, so only the schema is
            // fetched; for SQL Server the WHERE 1=0 keeps even TOP 1 empty.
            if (PblcVar.ComputeType.Equals("Mysql"))
            {
                pb.Strsql = "SELECT * FROM " + tbname + " LIMIT 0";
            }
            else if (PblcVar.ComputeType.Equals("SqlServer"))
            {
                pb.Strsql = "SELECT TOP 1 * FROM " + tbname + " WHERE 1=0";
            }
            else if (PblcVar.ComputeType.Equals("Oracle"))
            {
                pb.Strsql = "SELECT * FROM " + tbname + " WHERE 1 = 0";
            }
            // Folder sources skip SQL and take the column names from the DataTable built from the
            // file.
            if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                DataTable dtb2 = rd.CSVTODatatable3(PblcVar.Folder+tbname, 0, pb.CsvEncoding());
                for (int i = 0; i < dtb2.Columns.Count; i++)
                {
                    fields.Add(dtb2.Columns[i].ColumnName);
                }
            }
            else
            {
                // The empty result is turned into a recordset only to read its field names, and
                // the connection is closed once they are copied.
                DataTable dtb = pb.GetData(pb.Strsql, "", "");
                pb.rs = DataTableQuery.DataTableToRecordset(dtb);
                for (int i = 0; i < pb.rs.Fields.Count; i++)
                {
                    fields.Add(pb.rs.Fields[i].Name);
                }
                pb.CloseOdbc();
            }
            ComboBox.ObjectCollection cb = CmpFld.Items;
            cb.AddRange(fields.ToArray());
            ComboBox.ObjectCollection cp = TrucPosit.Items;
            // The position combos offer the two functions as starting text; the user edits around
            // them, for example FIND(-)+1 or LEN()-3.
            cp.AddRange(new object[] { "FIND()", "LEN()" });
            ComboBox.ObjectCollection cq = Leadpos.Items;
            cq.AddRange(new object[] { "FIND()", "LEN()" });
            // Centres the form on the primary screen's working area: half the area size minus half
            // the form size.
            int width = Screen.PrimaryScreen.WorkingArea.Width / 2;
            int height = Screen.PrimaryScreen.WorkingArea.Height / 2;
            this.Top = height - this.Height / 2;
            this.Left = width - this.Width / 2;
        }

        /// <summary>
        /// Checks the inputs in a fixed order, shows a message for the first problem found and
        /// returns false so nothing runs; true lets StartTruc_Click go on.
        /// </summary>
        private bool TestBeforeTruc()
        {
            if (cmpfld.Length == 0)
            {
                MessageBox.Show("请选择待截取的字段！", "选择字段", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            if (trucpos.Length == 0)
            {
                MessageBox.Show("请填写截取位置！", "截取位置", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            // Only Mid needs the lead count, since it takes a start and a length; Left and Right
            // use trucpos alone.
            if (cmptype.Equals("Mid") && leadpos.Length == 0)
            {
                MessageBox.Show("请填写向前位数！", "向前位数", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            // A new field name is needed only when the result is written back; preview mode writes
            // to a fixed column and skips these checks.
            if (!DispTruc.Checked)
            {
                if (newfld.Length == 0)
                {
                    MessageBox.Show("请填写要生成的新的字段名！", "新字段名", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
                // A leading digit is refused separately below; the name goes unquoted into the SQL
                // as the alias of the new column.
                if (!pb.IsRegularWords(newfld))
                {
                    MessageBox.Show("新字段名只能是字母、数字或下划线！", "新字段名", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
                if (Regex.IsMatch(newfld, @"^\d"))
                {
                    DialogResult dr = MessageBox.Show("新字段名不要以数字开头！", "新字段名", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
            #region 判断截取位置
            // The while with an unconditional break acts as an if: a LEN( must appear as the empty
            // form LEN(). For example 'LEN()-2' passes and 'LEN(X)-2' is refused.
            while (trucpos.ToUpper().Contains("LEN("))
            {
                if (!trucpos.ToUpper().Contains("LEN()"))
                {
                    MessageBox.Show("LEN函数的使用如下LEN()！", "LEN()函数", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
                break;
            }
            if (leadpos.ToUpper().Contains("LEN(") && cmptype.Equals("Mid"))
            {
                if (!leadpos.ToUpper().Contains("LEN()"))
                {
                    MessageBox.Show("LEN函数的使用如下LEN()！", "LEN()函数", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
            // FIND( needs at least one character before a closing parenthesis, because .+ requires
            // one; 'FIND()' is refused.
            if (trucpos.ToUpper().Contains("FIND(") && !Regex.IsMatch(trucpos.ToUpper(), @"FIND\(.+\)"))
            {
                MessageBox.Show("请在FIDN()函数的括号里面填写要查找的字符串！", "FIND()函数", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            // Same FIND check for the lead count, applied only for Mid; the loop with break
            // behaves as an if.
            if (leadpos.ToUpper().Contains("FIND(") && cmptype.Equals("Mid"))
            {
                while (true)
                {
                    if (!Regex.IsMatch(leadpos.ToUpper(), @"FIND\(.+\)"))
                    {
                        MessageBox.Show("请在FIDN()函数的括号里面填写要查找的字符串！", "FIND()函数", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                    break;
                }
            }
            // After the function checks, whatever else the expression holds must be plain
            // arithmetic.
            if (!IsPositionExpr(trucpos))
            {
                MessageBox.Show("截取位置只能由数字、运算符、括号、LEN()和FIND()组成！", "截取位置", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            if (cmptype.Equals("Mid") && !IsPositionExpr(leadpos))
            {
                MessageBox.Show("向前位数只能由数字、运算符、括号、LEN()和FIND()组成！", "向前位数", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            #endregion             
            return true;
        }

        /// <summary>
        /// Removes each FIND(...) up to its first closing parenthesis and each LEN(), then accepts
        /// the rest only if it holds digits, whitespace, + - * / parentheses and dots. For example
        /// 'FIND(-)+LEN()-2' leaves '+-2', which passes, while 'A+1' fails. An empty string passes
        /// here, but callers have already refused empty input.
        /// </summary>
        private bool IsPositionExpr(string expr)
        {
            string rest = Regex.Replace(expr.ToUpper(), @"FIND\(.+?(\))", "");
            rest = rest.Replace("LEN()", "");
            return Regex.IsMatch(rest, @"^[\d\s+\-*/().]*$");
        }
        /// <summary>
        /// Control values are read fresh on each access; only newfld is trimmed.
        /// </summary>
        private string newfld { get { return NewField.Text.Trim(); } }
        private string cmpfld { get { return CmpFld.Text; } }
        /// <summary>
        /// The position texts go through ReplaceToUpper for find( and len(; later checks look for
        /// the upper-case forms LEN() and FIND( with case-sensitive Contains, so they depend on
        /// this step.
        /// </summary>
        private string trucpos { get { return pb.ReplaceToUpper(pb.ReplaceToUpper(TrucPosit.Text, "find("), "len("); } }
        private string cmptype { get { return CmptType.Text; } }
        private string leadpos { get { return pb.ReplaceToUpper(pb.ReplaceToUpper(Leadpos.Text, "find("), "len("); } }

        /// <summary>
        /// Validates first; the checkbox then picks the preview (DispTrucOnly) over rewriting the
        /// table (TrucTable). The while with return behaves as an if/else.
        /// </summary>
        private void StartTruc_Click(object sender, EventArgs e)
        {
            if (TestBeforeTruc())
            {
                while (DispTruc.Checked)
                {
                    DispTrucOnly();
                    return;
                }
                TrucTable();
            }
        }
        /// <summary>
        /// Adds the cut value to the source as a new column named newfld. For databases it copies
        /// the table into a TP_ table with the extra column, drops the source and renames the copy
        /// to the source name, so the new column ends up last. For folder files it writes a new
        /// file batch by batch and then asks whether to replace the original.
        /// </summary>
        private void TrucTable()
        {
            string tes = "";
            // Name for the copy: TP_ plus ten random characters.
            string tbnm = "TP_" + pb.RandomStr(10);
            if (PblcVar.ComputeType.Equals("Mysql"))
            {
                // posstr turns LEN() and FIND(...) into MySQL functions; for example FIND(-)+1 on
                // field CODE becomes INSTR(CODE,'-')+1.
                string trpos = posstr(trucpos);
                if (cmptype.Equals("Left"))
                {                    
                    tes = "LEFT(" + cmpfld + "," + trpos + ")";
                }
                else if (cmptype.Equals("Right"))
                {                    
                    tes = "RIGHT(" + cmpfld + "," + trpos + ")";
                }
                else if (cmptype.Equals("Mid"))
                {
                    string ldpos = posstr(leadpos);                    
                    tes = "MID(" + cmpfld + "," + trpos + "," + ldpos + ")";
                }
                // MySQL creates the copy from SELECT *, so the old columns need not be listed. The
                // source is dropped only after the copy statement has run, then the copy takes its
                // name.
                pb.Strsql = "CREATE TABLE " + tbnm + " AS SELECT *," + tes + " AS " + newfld + " FROM "+ tbname;
                pb.UpdateMysql(pb.Strsql, "");
                pb.DropTable(tbname, "","");
                pb.Strsql = "ALTER TABLE " + tbnm + " RENAME TO "+ tbname;
                pb.UpdateMysql(pb.Strsql, "");
            }
            else if (PblcVar.ComputeType.Equals("SqlServer"))
            {
                string trpos = posstr(trucpos);                
                if (cmptype.Equals("Left"))
                {                    
                    tes = "LEFT(" + cmpfld + "," + trpos + ")";
                }
                else if (cmptype.Equals("Right"))
                {                    
                    tes = "RIGHT(" + cmpfld + "," + trpos + ")";
                }
                else if (cmptype.Equals("Mid"))
                {
                    string ldpos = posstr(leadpos);                    
                    // SUBSTRING(field, start, length) fits Mid directly: trpos is the start and
                    // the lead count is the length.
                    tes = "SUBSTRING(" + cmpfld + "," + trpos + "," + ldpos + ")";
                }
                // The column list is read from an empty query and joined with commas, then the
                // trailing comma is cut; for example 'ID,NAME,' becomes 'ID,NAME'.
                DataTable dtb = pb.SqlDBToTB("SELECT * FROM " + tbname + " WHERE 1=0", "");
                string fldname = "";
                for (int i = 0; i < dtb.Columns.Count;i++ )
                {
                    fldname = fldname + dtb.Columns[i].ColumnName + ",";
                }
                fldname = fldname.Substring(0, fldname.Length-1);
                // SELECT ... INTO creates tbnm with the old columns plus the cut value; sp_rename
                // gives it the source's name after the source is dropped.
                pb.Strsql = "SELECT "+fldname+","+ tes + " AS " + newfld + " INTO " +tbnm+" FROM " + tbname;
                pb.UpdateSql(pb.Strsql, "");
                pb.DropTable(tbname,"","");
                pb.Strsql = "SP_RENAME " + tbnm + "," + tbname;
                pb.UpdateSql(pb.Strsql,"");
            }
            else if (PblcVar.ComputeType.Equals("Oracle"))
            {
                string trpos = posstr(trucpos);                
                if (cmptype.Equals("Left"))
                {
                   // Oracle has no LEFT, so SUBSTR from position 1 is used, and the CASE returns
                   // the whole value when it is shorter than trpos. For example 3 on ABCDE gives
                   // ABC, and 3 on AB gives AB.
                   tes = "CASE WHEN LENGTH(" + cmpfld + ")<(" + trpos + ") THEN SUBSTR(" + cmpfld + ",1,LENGTH(" + cmpfld + ")) ELSE SUBSTR(" + cmpfld + ",1," + trpos + ") END ";
                }
                else if (cmptype.Equals("Right"))
                {                    
                    // Right is written as SUBSTR from LENGTH-n+1 to the end: with n=3 on ABCDE the
                    // start is 5-3+1=3, giving CDE.
                    tes = "SUBSTR(" + cmpfld + ",LENGTH(" + cmpfld + ")-(" + trpos + ")+1) ";
                }
                else if (cmptype.Equals("Mid"))
                {
                    string ldpos = posstr(leadpos);                    
                    tes = "SUBSTR(" + cmpfld + "," + trpos + "," + ldpos + ")";
                }
                string fldname = "";
                // Same column-list construction as the SQL Server branch, since CREATE TABLE ...
                // AS SELECT lists the columns explicitly here.
                DataTable dtb = pb.OrclDBToTB("SELECT * FROM " + tbname + " WHERE 1=0", "");
                for (int i = 0; i < dtb.Columns.Count; i++)
                {
                    fldname = fldname + dtb.Columns[i].ColumnName + ",";
                }
                fldname = fldname.Substring(0, fldname.Length - 1);
                pb.Strsql = "CREATE TABLE " + tbnm + " AS SELECT "+ fldname + "," + tes + " AS " + newfld + " FROM "+ tbname;
                pb.UpdateOracle(pb.Strsql, "");
                pb.DropTable(tbname,"","");
                pb.Strsql = "ALTER TABLE " + tbnm + " RENAME TO "+ tbname;
                pb.UpdateOracle(pb.Strsql, "");
            }
            else if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                // Result file name: the last four characters are taken as the extension and
                // replaced by an underscore, three random characters and .csv or .txt; for example
                // sales.csv becomes sales_xxx.csv and data.txt becomes data_xxx.txt.
                string rsltname = tbname.Trim();
                if (rsltname.ToUpper().EndsWith(".CSV"))
                {
                    rsltname = rsltname.Substring(0, rsltname.Length - 4) + "_" + pb.RandomStr(3) + ".csv";
                }
                else
                {
                    rsltname = rsltname.Substring(0, rsltname.Length - 4) + "_" + pb.RandomStr(3) + ".txt";
                }
                // Total row count, used only to compute the progress percent in the title bar.
                int count = rd.CountTB((PblcVar.Folder+tbname));
                int rpc = 0;
                string tit = this.Text;
                bool ksln = true;
                // A first read of the file feeds GetBatchDt, which gives the batch size;
                // CSVBatchTODT is then called with true for the first batch and false for each
                // later one.
                DataTable dtb = rd.CSVTODatatable3((PblcVar.Folder + tbname), 0,pb.CsvEncoding());
                int btrdt = pb.GetBatchDt(dtb);
                dtb = ReadBatch.CSVBatchTODT(PblcVar.Folder + tbname, btrdt,pb.CsvEncoding(), true);
                // trpoorg keeps the unchanged start expression; trpos and lspos are rewritten with
                // each row's numbers and reset after that row.
                string trpos = trucpos; string lspos = leadpos;
                string trpoorg = trpos;
                char[] lftdtlen = null;
                // A plain number needs no per-row work, so the Left/Right buffer is made once
                // here; its Length is the number of characters to take.
                if (pb.IsStrNum(trpos))
                {
                    lftdtlen = new char[Convert.ToInt32(trpos)];
                }

                // leadtype marks a plain-number lead count, which is then used unchanged for every
                // row.
                bool leadtype = false;
                if (pb.IsStrNum(lspos))
                {
                    leadtype = true;
                }
                char[] subc = null;
                // An empty DataTable serves only as an evaluator: Compute works out the arithmetic
                // strings once the functions have been replaced by numbers.
                DataTable cptb = new DataTable();
                // Each pass handles one batch; an empty batch ends the loop.
                while (dtb.Rows.Count > 0)
                {
                    // The new column is added on each pass, to the table returned for that batch.
                    DataColumn dc = new DataColumn(newfld, typeof(System.String));
                    dtb.Columns.Add(dc);
                    for (int i = 0; i < dtb.Rows.Count; i++)
                    {
                        DataRow dr = dtb.Rows[i];
                        StringBuilder s2 = new StringBuilder().Append(dr[cmpfld].ToString());
                        // Empty values get an empty result and skip all position work.
                        if (s2.Length > 0)
                        {
                            // When both functions are used, LEN() becomes this value's length,
                            // each FIND(text) becomes the 1-based position of text in the value,
                            // and the sum is computed. For example 'LEN()-FIND(-)' on AB-CD
                            // becomes 5-3=2.
                            if (trpoorg.Contains("LEN()") && trpoorg.Contains("FIND("))
                            {
                                int srtllen = s2.Length;
                                trpos = trpos.Replace("LEN()",srtllen.ToString());
                                // Each match is located again in the upper-cased expression to get
                                // its offset. The text between the first '(' and the final ')' is
                                // cut from the expression in its original case, and the call is
                                // replaced by IndexOf+1, which is 0 when the text is missing.
                                foreach (var regr in Regex.Matches(trpos.ToUpper(), @"FIND\(.+?(\))"))
                                {
                                    string regstr = regr.ToString();
                                    int x = trpos.ToUpper().IndexOf(regstr);
                                    string regstr2 = trpos.Substring(x, regstr.Length);
                                    regstr2 = regstr2.Substring(regstr2.IndexOf("(")).Substring(1);
                                    regstr2 = regstr2.Substring(0, regstr2.Length - 1);
                                    trpos = trpos.Remove(x, regstr.Length);                                    
                                    int i3 = s2.ToString().IndexOf(regstr2) + 1;
                                    trpos = trpos.Insert(x, i3.ToString());
                                }
                                // The computed count becomes the length of lftdtlen, 2 in the
                                // example above.
                                lftdtlen = new char[Convert.ToInt32(cptb.Compute(trpos, ""))];
                            }
                            else if (trpos.Contains("LEN()"))
                            {
                                int srtllen = s2.Length;
                                lftdtlen = new char[Convert.ToInt32(cptb.Compute(trpos.Replace("LEN()", srtllen.ToString()), ""))];
                            }
                            else if (trpos.Contains("FIND("))
                            {
                                foreach (var regr in Regex.Matches(trpos.ToUpper(), @"FIND\(.+?(\))"))
                                {
                                    string regstr = regr.ToString();
                                    int x = trpos.ToUpper().IndexOf(regstr);
                                    string regstr2 = trpos.Substring(x, regstr.Length);
                                    regstr2 = regstr2.Substring(regstr2.IndexOf("(")).Substring(1);
                                    regstr2 = regstr2.Substring(0, regstr2.Length - 1);
                                    trpos = trpos.Remove(x, regstr.Length);
                                    int i3 = s2.ToString().IndexOf(regstr2) + 1;
                                    trpos = trpos.Insert(x, i3.ToString());
                                }
                                lftdtlen = new char[Convert.ToInt32(cptb.Compute(trpos, ""))];
                            }
                            else if (lftdtlen == null)
                            {
                                lftdtlen = new char[Convert.ToInt32(cptb.Compute(trpos, ""))];
                            }
                            // Left: the count is capped at the value's length, and that many
                            // characters are copied from the start; 3 on ABCDE gives ABC, and 8 on
                            // AB gives AB.
                            if (cmptype.Equals("Left"))
                            {
                                if (lftdtlen.Length > s2.Length)
                                {
                                    subc = new char[s2.Length];
                                }
                                else
                                {
                                    // The clone gives an array of the wanted length to copy into,
                                    // leaving lftdtlen unchanged for the next row.
                                    subc = (char[])lftdtlen.Clone();
                                }
                                s2.CopyTo(0, subc, 0, subc.Length);
                                dr[newfld] = new string(subc);
                            }
                            else if (cmptype.Equals("Right"))
                            {
                                // Right: same cap, but the copy starts at length minus count; 3 on
                                // ABCDE starts at index 2 and gives CDE.
                                if (lftdtlen.Length > s2.Length)
                                {
                                    subc = new char[s2.Length];
                                }
                                else
                                {
                                    subc = (char[])lftdtlen.Clone();
                                }
                                s2.CopyTo(s2.Length - subc.Length, subc, 0, subc.Length);                                
                                dr[newfld] = new string(subc);
                            }
                            else if (cmptype.Equals("Mid"))
                            {
                                int inlen;
                                // The lead count is worked out like the start, unless it is a
                                // plain number.
                                if (!leadtype)
                                {
                                    if (lspos.Contains("LEN()") && lspos.Contains("FIND("))
                                    {
                                        int srtllen = s2.Length;
                                        lspos = lspos.Replace("LEN()",srtllen.ToString());
                                        foreach (var regr in Regex.Matches(lspos.ToUpper(), @"FIND\(.+?(\))"))
                                        {
                                            string regstr = regr.ToString();
                                            int x = lspos.ToUpper().IndexOf(regstr);
                                            string regstr2 = lspos.Substring(x, regstr.Length);
                                            regstr2 = regstr2.Substring(regstr2.IndexOf("(")).Substring(1);
                                            regstr2 = regstr2.Substring(0, regstr2.Length - 1);
                                            lspos = lspos.Remove(x, regstr.Length);
                                            int i3 = s2.ToString().IndexOf(regstr2) + 1;
                                            lspos = lspos.Insert(x, i3.ToString());
                                        }
                                    }
                                    else if (lspos.Contains("LEN()"))
                                    {
                                        int srtllen = s2.Length;
                                        lspos = lspos.Replace("LEN()", srtllen.ToString());
                                    }
                                    else if (lspos.Contains("FIND("))
                                    {
                                        foreach (var regr in Regex.Matches(lspos.ToUpper(), @"FIND\(.+?(\))"))
                                        {
                                            string regstr = regr.ToString();
                                            int x = lspos.ToUpper().IndexOf(regstr);
                                            string regstr2 = lspos.Substring(x, regstr.Length);
                                            regstr2 = regstr2.Substring(regstr2.IndexOf("(")).Substring(1);
                                            regstr2 = regstr2.Substring(0, regstr2.Length - 1);
                                            lspos = lspos.Remove(x, regstr.Length);
                                            int i3 = s2.ToString().IndexOf(regstr2) + 1;
                                            // In this branch only, a missing FIND text counts as
                                            // the value's length rather than 0.
                                            if (i3 == 0)
                                            {
                                                i3 = s2.Length;
                                            }
                                            lspos = lspos.Insert(x, i3.ToString());
                                        }
                                    }
                                }
                                // inlen is how many characters to take and outlen the 0-based
                                // start, one less than the 1-based trpos. If fewer characters
                                // remain than asked, inlen is cut to what remains, but not below
                                // 0. For example start 2 and count 3 on ABCDE take BCD, count 10
                                // takes BCDE, and start 7 takes nothing.
                                inlen = Convert.ToInt32(cptb.Compute(lspos, ""));
                                int outlen = Convert.ToInt32(cptb.Compute(trpos, "")) - 1;
                                if (s2.Length - outlen <= inlen)
                                {
                                    inlen = s2.Length - outlen;
                                    if (inlen < 0)
                                    {
                                        inlen = 0;
                                    }
                                }
                                subc = new char[inlen];                                
                                // Math.Min keeps the copy start inside the value when the start
                                // lies past its end.
                                s2.CopyTo(Math.Min(outlen, s2.Length), subc, 0, inlen);
                                dr[newfld] = new string(subc);
                            }
                        }
                        else
                        {
                            dr[newfld] = "";
                        }
                        // Per-row reset: trpos returns to the original expression and lspos is
                        // read again from the form, so the next row substitutes its own numbers.
                        subc = null;
                        s2 = null;
                        trpos = trpoorg;
                        lspos = leadpos;
                    }
                    // The first batch is saved with an extra true argument and later batches
                    // without it, all into rsltname.
                    if (ksln)
                    {
                        DataTrans.SaveDataTable(dtb, tbname, rsltname, true);
                        ksln = false;
                    }
                    else
                    {
                        DataTrans.SaveDataTable(dtb, tbname, rsltname);
                    }
                    // Progress is batches done times batch size times BatchMultiplier, capped at
                    // count; for example 3 batches of 1000 with multiplier 1 over 2500 rows shows
                    // 100.00%.
                    rpc++;
                    decimal r = Convert.ToDecimal(rpc * btrdt * ReadBatch.BatchMultiplier);
                    if (r > count)
                    {
                        r = (Decimal)count;
                    }
                    this.Text = tit + "-" + (r / count).ToString("0.00%");
                    // DoEvents lets the title update and the form repaint between batches.
                    Application.DoEvents();
                    dtb = ReadBatch.CSVBatchTODT(PblcVar.Folder + tbname, btrdt,pb.CsvEncoding(), false);
                }
                // The batched read is ended before the file is moved or deleted.
                ReadBatch.CloseRead();
                // The source is replaced only if the user agrees: it is deleted and the result
                // file is renamed to its name. Otherwise the result stays as a separate file and
                // GetTables is called with a filter on its name.
                if (MessageBox.Show("已经将修改后的数据存于表" + rsltname + "中，是否替换原表？", "为尊重原数据友情提醒", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    if (File.Exists(PblcVar.Folder + tbname))
                    {
                        File.Delete(PblcVar.Folder + tbname);
                    }
                    File.Move(PblcVar.Folder+rsltname, PblcVar.Folder + tbname);
                }
                else
                {
                    PblcDBOPT.GetTables("AND TABLE_NAME ='" + rsltname + "'");
                }
            }
            // The form closes before the completion message appears.
            Close();
            MessageBox.Show("已经完成了字段截取！", "字段截取", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Shows the cut value without changing the source. Results go to the sheet named
        /// QueryTable, which AddTable supplies, with the header in row 1 and values from row 2.
        /// Databases run a SELECT of the cut expression alone; folder files use the same per-row
        /// computation as TrucTable, writing one batch at a time.
        /// </summary>
        private void DispTrucOnly()
        {
            string tes = "";
            string tbnm = "TP_" + pb.RandomStr(10);
            DataTable dtq = new DataTable();
            PblcDBOPT.AddTable("QueryTable");
            Microsoft.Office.Interop.Excel.Worksheet qrys = app.ActiveWorkbook.Worksheets["QueryTable"];
            if (PblcVar.ComputeType.Equals("Mysql"))
            {
                string trpo = posstr(trucpos);
                if (cmptype.Equals("Left"))
                {
                    tes = "LEFT(" + cmpfld + "," + trpo + ")";
                }
                else if (cmptype.Equals("Right"))
                {
                    tes = "RIGHT(" + cmpfld + "," + trpo + ")";
                }
                else if (cmptype.Equals("Mid"))
                {
                    string ldpo = posstr(leadpos);
                    tes = "MID(" + cmpfld + "," + trpo + "," + ldpo + ")";
                }
                // Only the cut expression is selected, so the sheet gets a single column headed by
                // whatever name the engine gives the expression.
                pb.Strsql = "SELECT "+tes+" FROM " + tbname;
                dtq = pb.GetData(pb.Strsql, "","");
                pb.rs = DataTableQuery.DataTableToRecordset(dtq);
                // Recordset fields are 0-based while Excel cells are 1-based, hence i-1.
                for(int i = 1; i <= pb.rs.Fields.Count; i++)
                {
                    qrys.Cells[1, i].Value = pb.rs.Fields[i-1].Name;
                }
                qrys.Cells[2, 1].CopyFromRecordset(pb.rs);
                pb.CloseOdbc();
                // Colours the header row from A1 to its last filled cell, found by going left from
                // column 16384, the last column of a worksheet.
                qrys.Range[qrys.Cells[1, 1], qrys.Cells[1, 16384].End[Microsoft.Office.Interop.Excel.XlDirection.xlToLeft]].Interior.Color = 6750156;
                PblcDBOPT.Adjustcolumns(1);
            }
            else if (PblcVar.ComputeType.Equals("SqlServer"))
            {
                string trpo = posstr(trucpos);                
                if (cmptype.Equals("Left"))
                {
                    tes = "LEFT(" + cmpfld + "," + trpo + ")";
                }
                else if (cmptype.Equals("Right"))
                {
                    tes = "RIGHT(" + cmpfld + "," + trpo + ")";
                }
                else if (cmptype.Equals("Mid"))
                {
                    string ldpo = posstr(leadpos);                    
                    tes = "SUBSTRING(" + cmpfld + "," + trpo + "," + ldpo + ")";
                }
                pb.Strsql = "SELECT "+tes+" FROM " + tbname;
                dtq = pb.GetData(pb.Strsql, "", "");
                pb.rs = DataTableQuery.DataTableToRecordset(dtq);
                for (int i = 1; i <= pb.rs.Fields.Count; i++)
                {
                    qrys.Cells[1, i].Value = pb.rs.Fields[i-1].Name;
                }
                qrys.Cells[2, 1].CopyFromRecordset(pb.rs);
                pb.CloseOdbc();
                qrys.Range[qrys.Cells[1, 1], qrys.Cells[1, 16384].End[Microsoft.Office.Interop.Excel.XlDirection.xlToLeft]].Interior.Color = 6750156;
                PblcDBOPT.Adjustcolumns(1);
            }
            else if (PblcVar.ComputeType.Equals("Oracle"))
            {
                string trpo = posstr(trucpos);
                if (cmptype.Equals("Left"))
                {
                    tes = "CASE WHEN LENGTH(" + cmpfld + ")<(" + trpo + ") THEN SUBSTR(" + cmpfld + ",1,LENGTH(" + cmpfld + ")) ELSE SUBSTR(" + cmpfld + ",1,"+ trpo + ") END ";
                }
                else if (cmptype.Equals("Right"))
                {
                    tes = "SUBSTR(" + cmpfld + ",LENGTH(" + cmpfld + ")-(" + trpo + ")+1) ";
                }
                else if (cmptype.Equals("Mid"))
                {
                    string ldpo = posstr(leadpos);
                    tes = "SUBSTR(" + cmpfld + "," + trpo + "," + ldpo + ")";
                }
                pb.Strsql = "SELECT " + tes + " FROM " + tbname;
                dtq = pb.GetData(pb.Strsql, "", "");
                pb.rs = DataTableQuery.DataTableToRecordset(dtq);
                for (int i = 1; i <= pb.rs.Fields.Count; i++)
                {
                    qrys.Cells[1, i].Value = pb.rs.Fields[i-1].Name;
                }
                qrys.Cells[2, 1].CopyFromRecordset(pb.rs);
                pb.CloseOdbc();
                qrys.Range[qrys.Cells[1, 1], qrys.Cells[1, 16384].End[Microsoft.Office.Interop.Excel.XlDirection.xlToLeft]].Interior.Color = 6750156;
                PblcDBOPT.Adjustcolumns(1);
            }
            else if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                int count = rd.CountTB((PblcVar.Folder+tbname));
                int rpc = 0;
                string tit = this.Text;
                bool ksln = true;
                // Same batch setup as in TrucTable: a first read sizes the batches, then
                // CSVBatchTODT is called with true once and false afterwards.
                dtq = rd.CSVTODatatable3((PblcVar.Folder + tbname), 0,pb.CsvEncoding());
                int btrdt = pb.GetBatchDt(dtq);
                dtq = ReadBatch.CSVBatchTODT(PblcVar.Folder + tbname, btrdt,pb.CsvEncoding(), true);
                string trpos = trucpos; string lspos = leadpos;
                string trpoorg = trpos;
                char[] lftdtlen = null;
                if (pb.IsStrNum(trpos))
                {
                    lftdtlen = new char[Convert.ToInt32(trpos)];
                }

                bool leadtype = false;
                if (pb.IsStrNum(lspos))
                {
                    leadtype = true;
                }
                char[] subc = null;
                DataTable cptb = new DataTable();
                // qrytb holds one batch of results in a single TrucRslt column and is cleared
                // after each batch.
                DataTable qrytb = new DataTable();
                string rsltcnm = "TrucRslt";
                while (dtq.Rows.Count > 0)
                {
                    // The column is added only on the first pass because qrytb is reused across
                    // batches.
                    if (ksln)
                    {
                        qrytb.Columns.Add(new DataColumn(rsltcnm, typeof(System.String)));
                    }
                    for (int i = 0; i < dtq.Rows.Count; i++)
                    {
                        DataRow dr = dtq.Rows[i];
                        // Each source row gets a row in qrytb, filled with the cut value or an
                        // empty string.
                        DataRow qydr = qrytb.NewRow();
                        StringBuilder s2 = new StringBuilder().Append(dr[cmpfld].ToString());
                        if (s2.Length > 0)
                        {
                            // Start-expression handling matches TrucTable: LEN() and FIND(text)
                            // are replaced by this value's numbers, then computed.
                            if (trpoorg.Contains("LEN()") && trpoorg.Contains("FIND("))
                            {
                                int srtllen = s2.Length;
                                trpos = trpos.Replace("LEN()",srtllen.ToString());
                                foreach (var regr in Regex.Matches(trpos.ToUpper(), @"FIND\(.+?(\))"))
                                {
                                    string regstr = regr.ToString();
                                    int x = trpos.ToUpper().IndexOf(regstr);
                                    string regstr2 = trpos.Substring(x, regstr.Length);
                                    regstr2 = regstr2.Substring(regstr2.IndexOf("(")).Substring(1);
                                    regstr2 = regstr2.Substring(0, regstr2.Length - 1);
                                    trpos = trpos.Remove(x, regstr.Length);
                                    int i3 = s2.ToString().IndexOf(regstr2) + 1;
                                    trpos = trpos.Insert(x, i3.ToString());
                                }
                                lftdtlen = new char[Convert.ToInt32(cptb.Compute(trpos, ""))];
                            }
                            else if (trpos.Contains("LEN()"))
                            {
                                int srtllen = s2.Length;
                                lftdtlen = new char[Convert.ToInt32(cptb.Compute(trpos.Replace("LEN()", srtllen.ToString()), ""))];
                            }
                            else if (trpos.Contains("FIND("))
                            {
                                foreach (var regr in Regex.Matches(trpos.ToUpper(), @"FIND\(.+?(\))"))
                                {
                                    string regstr = regr.ToString();
                                    int x = trpos.ToUpper().IndexOf(regstr);
                                    string regstr2 = trpos.Substring(x, regstr.Length);
                                    regstr2 = regstr2.Substring(regstr2.IndexOf("(")).Substring(1);
                                    regstr2 = regstr2.Substring(0, regstr2.Length - 1);
                                    trpos = trpos.Remove(x, regstr.Length);
                                    int i3 = s2.ToString().IndexOf(regstr2) + 1;
                                    trpos = trpos.Insert(x, i3.ToString());
                                }
                                lftdtlen = new char[Convert.ToInt32(cptb.Compute(trpos, ""))];
                            }
                            else if (lftdtlen == null)
                            {
                                lftdtlen = new char[Convert.ToInt32(cptb.Compute(trpos, ""))];
                            }
                            if (cmptype.Equals("Left"))
                            {
                                if (lftdtlen.Length > s2.Length)
                                {
                                    subc = new char[s2.Length];
                                }
                                else
                                {
                                    subc = (char[])lftdtlen.Clone();
                                }
                                s2.CopyTo(0, subc, 0, subc.Length);
                                qydr[rsltcnm] = new string(subc);
                            }
                            else if (cmptype.Equals("Right"))
                            {
                                if (lftdtlen.Length > s2.Length)
                                {
                                    subc = new char[s2.Length];
                                }
                                else
                                {
                                    subc = (char[])lftdtlen.Clone();
                                }
                                s2.CopyTo(s2.Length - subc.Length, subc, 0, subc.Length);
                                qydr[rsltcnm] = new string(subc);
                            }
                            else if (cmptype.Equals("Mid"))
                            {
                                int inlen;
                                if (!leadtype)
                                {
                                    if (lspos.Contains("LEN()") && lspos.Contains("FIND("))
                                    {
                                        int srtllen = s2.Length;
                                        lspos = lspos.Replace("LEN()",srtllen.ToString());
                                        foreach (var regr in Regex.Matches(lspos.ToUpper(), @"FIND\(.+?(\))"))
                                        {
                                            string regstr = regr.ToString();
                                            int x = lspos.ToUpper().IndexOf(regstr);
                                            string regstr2 = lspos.Substring(x, regstr.Length);
                                            regstr2 = regstr2.Substring(regstr2.IndexOf("(")).Substring(1);
                                            regstr2 = regstr2.Substring(0, regstr2.Length - 1);
                                            lspos = lspos.Remove(x, regstr.Length);
                                            int i3 = s2.ToString().IndexOf(regstr2) + 1;
                                            lspos = lspos.Insert(x, i3.ToString());
                                        }
                                    }
                                    else if (lspos.Contains("LEN()"))
                                    {
                                        int srtllen = s2.Length;
                                        lspos = lspos.Replace("LEN()", srtllen.ToString());
                                    }
                                    else if (lspos.Contains("FIND("))
                                    {
                                        foreach (var regr in Regex.Matches(lspos.ToUpper(), @"FIND\(.+?(\))"))
                                        {
                                            string regstr = regr.ToString();
                                            int x = lspos.ToUpper().IndexOf(regstr);
                                            string regstr2 = lspos.Substring(x, regstr.Length);
                                            regstr2 = regstr2.Substring(regstr2.IndexOf("(")).Substring(1);
                                            regstr2 = regstr2.Substring(0, regstr2.Length - 1);
                                            lspos = lspos.Remove(x, regstr.Length);
                                            int i3 = s2.ToString().IndexOf(regstr2) + 1;
                                            // As in TrucTable, a missing FIND text in the lead
                                            // count counts as the value's length.
                                            if (i3 == 0)
                                            {
                                                i3 = s2.Length;
                                            }
                                            lspos = lspos.Insert(x, i3.ToString());
                                        }
                                    }
                                }
                                // Same clamping as in TrucTable: the count is cut to the
                                // characters left after the start, but not below 0.
                                inlen = Convert.ToInt32(cptb.Compute(lspos, ""));
                                int outlen = Convert.ToInt32(cptb.Compute(trpos, "")) - 1;
                                if (s2.Length - outlen <= inlen)
                                {
                                    inlen = s2.Length - outlen;
                                    if (inlen < 0)
                                    {
                                        inlen = 0;
                                    }
                                }
                                subc = new char[inlen];
                                s2.CopyTo(Math.Min(outlen, s2.Length), subc, 0, inlen);
                                qydr[rsltcnm] = new string(subc);
                            }
                        }
                        else
                        {
                            qydr[rsltcnm] = "";
                        }
                        qrytb.Rows.Add(qydr);
                        subc = null;
                        s2 = null;
                        trpos = trpoorg;
                        lspos = leadpos;
                    }
                    pb.rs = DataTableQuery.DataTableToRecordset(qrytb);
                    // The first batch writes the header and starts at A2; later batches go under
                    // the last filled cell of column A, found by going up from row 1048576, the
                    // last row of a worksheet.
                    if (ksln)
                    {                        
                        for (int i = 1; i <= pb.rs.Fields.Count; i++)
                        {
                            qrys.Cells[1, i].Value = pb.rs.Fields[i-1].Name;
                        }
                        qrys.Cells[2, 1].CopyFromRecordset(pb.rs);
                        ksln = false;
                    }
                    else
                    {
                        qrys.Range["A1048576", Type.Missing].End[Microsoft.Office.Interop.Excel.XlDirection.xlUp].Offset[1,0].CopyFromRecordset(pb.rs);
                    }
                    // Rows are cleared but the column is kept, so the next batch reuses the table.
                    qrytb.Rows.Clear();
                    rpc++;
                    decimal r = Convert.ToDecimal(rpc * btrdt * ReadBatch.BatchMultiplier);
                    if (r > count)
                    {
                        r = (Decimal)count;
                    }
                    this.Text = tit + "-" + (r / count).ToString("0.00%");
                    Application.DoEvents();
                    dtq = ReadBatch.CSVBatchTODT(PblcVar.Folder + tbname, btrdt,pb.CsvEncoding(), false);
                }
                ReadBatch.CloseRead();
            }
            Close();
            MessageBox.Show("已经完成了字段截取！", "字段截取", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Rewrites a position expression into SQL for the current engine: each LEN() becomes the
        /// engine's length function on cmpfld, and each FIND(text) becomes its search function,
        /// which returns a 1-based position or 0. For example for SQL Server 'FIND(-)+1' on field
        /// CODE gives CHARINDEX('-',CODE)+1, and 'LEN()-2' gives LEN(CODE)-2.
        /// </summary>
        private string posstr(string togetpos)
        {
            string realstr = togetpos;
            // Replaces the first LEN() on each pass until none is left; the five characters
            // removed are exactly LEN().
            while (realstr.ToUpper().Contains("LEN()"))
            {
                int x = realstr.ToUpper().IndexOf("LEN()");
                realstr = realstr.Remove(x, 5);
                if (PblcVar.ComputeType.Equals("Mysql"))
                {
                    realstr = realstr.Insert(x, "CHARACTER_LENGTH(" + cmpfld + ")");
                }
                else
                {
                    if (PblcVar.ComputeType.Equals("SqlServer"))
                    {
                        realstr = realstr.Insert(x, "LEN(" + cmpfld + ")");
                    }
                    else
                    {
                        if (PblcVar.ComputeType.Equals("Oracle"))
                        {
                            realstr = realstr.Insert(x, "LENGTH(" + cmpfld + ")");
                        }
                    }
                }
            }
            if (realstr.ToUpper().Contains("FIND("))
            {                
                string rplstr = realstr;
                // Matches come from an upper-cased copy, but each match's text is cut from realstr
                // at the same offset, so the search text keeps the user's case.
                foreach (var i in Regex.Matches(rplstr.ToUpper(), @"FIND\(.+?(\))"))
                {
                    string rep = i.ToString();
                    int x = realstr.ToUpper().IndexOf(rep);
                    string strin = realstr.Substring(x, rep.Length);
                    strin = strin.Substring(strin.IndexOf("(")).Substring(1);
                    strin = strin.Substring(0, strin.Length - 1);
                    // Single quotes are doubled so the text stays inside the SQL string literal;
                    // for MySQL backslashes are doubled too, since MySQL treats them as escapes in
                    // string literals.
                    strin = strin.Replace("'", "''");
                    realstr = realstr.Remove(x, rep.Length);
                    if (PblcVar.ComputeType.Equals("Mysql"))
                    {
                        realstr = realstr.Insert(x, "INSTR(" + cmpfld + ",'" + strin.Replace("\\", "\\\\") + "')");
                    }
                    else
                    {
                        if (PblcVar.ComputeType.Equals("SqlServer"))
                        {
                            realstr = realstr.Insert(x, "CHARINDEX('" + strin + "'," + cmpfld + ")");
                        }
                        else
                        {
                            if (PblcVar.ComputeType.Equals("Oracle"))
                            {
                                realstr = realstr.Insert(x, "INSTR(" + cmpfld + ",'" + strin + "')");
                            }
                            else
                            {
                                // For folder sources a fixed token is inserted in place of the
                                // call.
                                if (PblcVar.ComputeType.Equals("FolderPath"))
                                {
                                    realstr = realstr.Insert(x,"bjxzcy");
                                }
                            }
                        }
                    }
                }
            }
            return realstr;
        }

        /// <summary>
        /// Mid needs the extra lead-count box, so the form uses its full recorded width; other
        /// types shrink it by 130 and move the start button 130 further left.
        /// </summary>
        private void CmptType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (CmptType.Text.Equals("Mid"))
            {
                this.Width = wid;
                StartTruc.Left = wid - StartTruc.Width - 20;
            }
            else
            {
                this.Width = wid - 130;
                StartTruc.Left = wid - StartTruc.Width - 150;
            }
        }

        /// <summary>
        /// Keeps the height between hgt and 1.3 times hgt and the width at most 1.3 times wid; the
        /// width has no lower bound here. For example with hgt 400 the height stays within 400 to
        /// 520.
        /// </summary>
        private void FieldTrucate_Resize(object sender, EventArgs e)
        {
            if (!kj)
            {
                return;
            }
            if (this.Height > hgt * 1.3)
            {
                this.Height = Convert.ToInt32(hgt * 1.3);
            }
            if (this.Width > wid * 1.3)
            {
                this.Width = Convert.ToInt32(wid * 1.3);
            }
            if (this.Height < hgt)
            {
                this.Height = hgt;
            }
        }

        /// <summary>
        /// The new field name is only used when the table is rewritten, so the box is disabled in
        /// preview mode.
        /// </summary>
        private void DispTruc_CheckedChanged(object sender, EventArgs e)
        {
            if (DispTruc.Checked)
            {
                NewField.Enabled = false;
            }
            else
            {
                NewField.Enabled = true;
            }
        }
    }
}
