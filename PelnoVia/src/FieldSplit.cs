/*
 * Splits one column of a MySQL, SQL Server or Oracle table, or of a CSV/TXT file in a folder, into
 * several columns by cutting each value at a user-given delimiter. Loading the form fills the
 * table list. Choosing a table fills the field list. Choosing a field stores the table's
 * comma-terminated column list in FieldStr, which the database split methods later use to rebuild
 * the column order, so a field must be chosen before GetSplit_Click runs. Each split samples up to
 * 1000 values to find the most delimiters in one value, then adds columns named field1, field2 and
 * so on. Database tables are rebuilt into a randomly named copy that takes the original's place;
 * files are written batch by batch to a new file that the user may let replace the source.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    public partial class FieldSplit : Form
    {
        /// <summary>
        /// Shared helper whose Strsql and rs members are overwritten by each query in this form, so
        /// every method sets Strsql just before it runs a query.
        /// </summary>
        private Pblc pb;
        private ReadData rd;
        /// <summary>
        /// Column names of the selected table, each followed by a comma (for example "a,b,c,").
        /// SlctField_TextChanged fills it, and the database split methods cut it apart around the
        /// chosen field.
        /// </summary>
        private string FieldStr;
        private string TBName
        {
            get
            {
                // Reads column 1 of the active cell's row in the active worksheet, so the
                // preselected table is whatever name sits in the first cell of that row.
                Excel.Range cel = app.ActiveCell;
                Excel.Worksheet wsheet = app.ActiveSheet;
                return PblcDBOPT.GetString(wsheet.Cells[cel.Row, 1]);
            }
        }
        private string SlctTable
        {
            get
            {
                return SlctTB.Text.Trim();
            }
        }
        Excel.Application app;

        private int wid, hgt;
        /// <summary>
        /// Stays false until Load has recorded wid and hgt. This keeps Resize events raised earlier
        /// from clamping the form to a zero size while both fields are still 0.
        /// </summary>
        private bool kj;
        public FieldSplit()
        {
            pb = new Pblc();
            rd = new ReadData();
            app = Globals.ThisAddIn.Application;
            InitializeComponent();
        }

        private void FieldSplit_Load(object sender, EventArgs e)
        {
            // The size at load becomes the lower bound that FieldSplit_Resize enforces, and 1.3
            // times that size becomes the upper bound.
            wid = this.Width;
            hgt = this.Height;
            kj = true;
            List<string> LIST = new List<string>();
            // Each backend lists its user tables with its own catalog query. The MySQL and SQL
            // Server queries put pb.sDatabase into the text.
            if (PblcVar.ComputeType.Equals("Mysql"))
                pb.Strsql = "SELECT table_name FROM information_schema.tables WHERE table_schema='" + pb.sDatabase + "'";
            else if (PblcVar.ComputeType.Equals("Oracle"))
                pb.Strsql = "SELECT TABLE_NAME FROM USER_TABLES ORDER BY TABLE_NAME";
            else if (PblcVar.ComputeType.Equals("SqlServer"))
                pb.Strsql = "SELECT Name FROM " + pb.sDatabase + "..SysObjects Where XType='U' ORDER BY Name";
            // In folder mode the "tables" are the .csv files followed by the .txt files of
            // PblcVar.Folder, listed by file name only.
            if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                DirectoryInfo dir = new DirectoryInfo(PblcVar.Folder);
                FileInfo[] targetInfo;
                targetInfo = dir.GetFiles("*.csv");
                foreach (FileInfo t in targetInfo) LIST.Add(t.Name);
                targetInfo = dir.GetFiles("*.txt");
                foreach (FileInfo t in targetInfo) LIST.Add(t.Name);
            }
            else
            {
                // The first field of each returned row is taken as a table name.
                DataTable dt = pb.GetData(pb.Strsql, "", "");
                pb.rs = DataTableQuery.DataTableToRecordset(dt);
                while (!pb.rs.EOF)
                {
                    LIST.Add((string)pb.rs.Fields[0].Value);
                    pb.rs.MoveNext();
                }
                pb.CloseOdbc();
            }

            SlctTB.Items.Clear();
            SlctTB.Items.AddRange(LIST.ToArray());
            // If this changes the box's text, SlctTB_TextChanged runs and loads the fields of that
            // table.
            SlctTB.Text = TBName;

            // Half of each working-area dimension gives its centre, and subtracting half the
            // form's size from it centres the form.
            int width = SystemInformation.WorkingArea.Width / 2;

            int height = SystemInformation.WorkingArea.Height / 2;

            this.Top = height - this.Height / 2;

            this.Left = width - this.Width / 2;
        }

        private void SlctTB_TextChanged(object sender, EventArgs e)
        {
            // Empty text returns early, so clearing the box leaves the previous field list in
            // place.
            if (SlctTB.Text.Trim().Length == 0) return;
            List<string> LIST = new List<string>();
            // Each query returns no rows (LIMIT 0, WHERE 1=0) and is run only to read the column
            // names.
            if (PblcVar.ComputeType.Equals("Mysql"))
                pb.Strsql = "SELECT * FROM " + SlctTable + " LIMIT 0";
            else if (PblcVar.ComputeType.Equals("SqlServer"))
                pb.Strsql = "SELECT TOP 1 * FROM " + SlctTable + " WHERE 1=0";
            else if (PblcVar.ComputeType.Equals("Oracle"))
                pb.Strsql = "SELECT * FROM " + SlctTable + " WHERE 1 = 0";

            if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                // The path is the folder string joined directly to the file name, so
                // PblcVar.Folder is expected to end with a separator. Only the column names of the
                // returned table are used.
                DataTable dt = rd.CSVTODatatable3(PblcVar.Folder + SlctTable, 0, pb.CsvEncoding());
                for (int i = 0; i < dt.Columns.Count; i++) LIST.Add(dt.Columns[i].ColumnName);
            }
            else
            {
                DataTable dt = pb.GetData(pb.Strsql, "", "");
                pb.rs = DataTableQuery.DataTableToRecordset(dt);
                for (int i = 0; i < pb.rs.Fields.Count; i++) LIST.Add(pb.rs.Fields[i].Name);
                pb.CloseOdbc();
            }

            SlctField.Items.Clear();
            SlctField.Items.AddRange(LIST.ToArray());
        }

        private void SlctField_TextChanged(object sender, EventArgs e)
        {
            // Reset here so that names from a previously chosen table do not carry over into the
            // split methods.
            FieldStr = "";
            if (PblcVar.ComputeType.Equals("Mysql"))
                pb.Strsql = "SELECT * FROM " + SlctTB.Text.Trim() + " LIMIT 0";
            else if (PblcVar.ComputeType.Equals("SqlServer"))
                pb.Strsql = "SELECT TOP 1 * FROM " + SlctTB.Text.Trim() + " WHERE 1=0";
            else if (PblcVar.ComputeType.Equals("Oracle"))
                pb.Strsql = "SELECT * FROM " + SlctTB.Text.Trim() + " WHERE 1 = 0";
            if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                DataTable dt = rd.CSVTODatatable3(PblcVar.Folder + SlctTable, 0, pb.CsvEncoding());
                // Every name gets a trailing comma, including the last one. The split methods
                // depend on this when they search for ",field,".
                for (int i = 0; i < dt.Columns.Count; i++) FieldStr += dt.Columns[i].ColumnName + ",";
            }
            else
            {
                DataTable dt = pb.GetData(pb.Strsql, "", "");
                pb.rs = DataTableQuery.DataTableToRecordset(dt);
                for (int i = 0; i < pb.rs.Fields.Count; i++) FieldStr += pb.rs.Fields[i].Name + ",";
                pb.CloseOdbc();
            }
            // A column named after the field plus 1 to 4 and followed by a comma is taken as the
            // output of an earlier split. For field "tel", an existing "tel1," triggers this
            // branch.
            if (FieldStr.Contains(SlctField.Text + "1,") || FieldStr.Contains(SlctField.Text + "2,")
                || FieldStr.Contains(SlctField.Text + "3,") || FieldStr.Contains(SlctField.Text + "4,"))
            {
                MessageBox.Show("该字段已被分列，请先删除被分出来的列！", "已被分列", MessageBoxButtons.OK);
                // The form closes and DeleteCols opens, so the earlier split columns can be
                // removed before the field is split again.
                Close();
                DeleteCols del = new DeleteCols();
                del.Show();
            }
        }

        private void ExitMe_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Checks that the delimiter, table and field are filled, then hands off to the split
        /// method of the current backend. Any other ComputeType does nothing.
        /// </summary>
        private void GetSplit_Click(object sender, EventArgs e)
        {
            if (Spliter.Text.Length == 0)
            {
                MessageBox.Show("请输入分隔符！", "输入分隔符", MessageBoxButtons.OK);
                return;
            }
            if (SlctTB.Text.Length == 0)
            {
                MessageBox.Show("请选择表！", "选择表", MessageBoxButtons.OK);
                return;
            }
            if (SlctField.Text.Length == 0)
            {
                MessageBox.Show("请选择字段！", "选择字段", MessageBoxButtons.OK);
                return;
            }
            if (PblcVar.ComputeType.Equals("Mysql"))
                MysqlSplit();
            else if (PblcVar.ComputeType.Equals("SqlServer"))
                SqlServerSplit();
            else if (PblcVar.ComputeType.Equals("Oracle"))
                OracleSplit();
            else if (PblcVar.ComputeType.Equals("FolderPath"))
                FolderPathSplit();
        }
        /// <summary>
        /// SqlServer实现字段分列
        /// </summary>
        private void SqlServerSplit()
        {
            string str = Spliter.Text;
            // The delimiter goes into a one-element string array so that String.Split cuts at the
            // whole string, not at each of its characters.
            string[] delimiterChars = { str };

            string strFli = SlctField.Text;
            string strTBL = SlctTB.Text;
            #region 获取分列个数
            string fld = PblcDBOPT.QuoteName(strFli);
            pb.Strsql = "SELECT TOP 1000 " + fld + " FROM " + PblcDBOPT.QuoteName(strTBL);
            DataTable dt = pb.GetData(pb.Strsql, "", "");
            pb.rs = DataTableQuery.DataTableToRecordset(dt);
            // intCounts ends as the largest number of delimiters found in one sampled value. The
            // upper bound of the split array is one less than its length, so "a-b-c" with "-"
            // gives 2, and the output then has intCounts + 1 columns.
            int intCounts = 0;
            while (!pb.rs.EOF)
            {
                if (pb.rs.Fields[0].Value != null)
                {
                    string[] words = Convert.ToString(pb.rs.Fields[0].Value).Split(delimiterChars, StringSplitOptions.None);
                    intCounts = Math.Max(intCounts, words.GetUpperBound(0));
                }
                pb.rs.MoveNext();
            }
            pb.CloseOdbc();
            #endregion
            // When no sampled value contains the delimiter, nothing is changed and the method
            // returns.
            if (intCounts == 0)
            {
                MessageBox.Show("检测到 " + strFli + " 中无分隔符" + str + "！", "无效分隔符", MessageBoxButtons.OK);
                return;
            }
            else
            {
                // The function is dropped first so that CREATE FUNCTION does not fail when IndexOf
                // already exists.
                pb.DropFunction("IndexOf");
                // dbo.IndexOf returns the position of the posIndex-th occurrence of @value in
                // @str, each search starting one past the previous hit. It returns 0 as soon as
                // there are fewer occurrences than requested.
                pb.Strsql = "CREATE FUNCTION IndexOf(@str VARCHAR(1000),@value VARCHAR(50),@posIndex INT) RETURNS int " +
                    "AS BEGIN " + "DECLARE @pos int=0 " +
                    "DECLARE @i INT =0 " +
                    "WHILE(@i<@posindex) BEGIN SET @i=@i+1 set @pos=CHARINDEX(@value,@str,@pos+1) IF(@pos=0) RETURN 0 " +
                    "END " + "RETURN @pos " + "END";
                pb.UpdateSql(pb.Strsql, "");
                // The delimiter is the parameter @d; the length it takes out of the field is its
                // number of occurrences times its own length.
                string strSQL = "CASE WHEN len(" + fld + ")-len(replace(" + fld + ",@d,''))=0 THEN " + fld +
                        " ELSE REPLACE(LEFT(" + fld + ",dbo.IndexOf(" + fld + ",@d,1)+LEN(@d)-1),@d,'') END AS " + PblcDBOPT.QuoteName(strFli + "1") + ",";
                // Example "a-b-c" with "-": column 1 is LEFT up to position 2, "a-", with the
                // delimiter removed, giving "a". At i=1 there are more than 1 occurrences, so it
                // takes from position 3 a length of 4-2-1=1, giving "b". At i=2 there are exactly
                // 2, so it takes from position 5 to the end, giving "c". Rows with fewer
                // delimiters get '' in the extra columns.
                for (int i = 1; i <= intCounts; i++)
                {
                    strSQL += "CASE WHEN len(" + fld + ")-len(replace(" + fld + ",@d,''))>" + i +
                        "*LEN(@d) THEN SUBSTRING(" + fld + ",dbo.IndexOf(" + fld + ",@d," + i + ") + LEN(@d)" +
                        ",dbo.IndexOf(" + fld + ",@d," + (i + 1) + ")-dbo.IndexOf(" + fld + ",@d," + i + ")-LEN(@d)) WHEN len(" +
                        fld + ")-len(replace(" + fld + ",@d,''))=" + i + "*LEN(@d) THEN SUBSTRING(" + fld + ",dbo.IndexOf(" + fld + ",@d," + i +
                        ")+LEN(@d),1000) ELSE '' END AS " + PblcDBOPT.QuoteName(strFli + (i + 1)) + ",";
                }
                // Drops the trailing comma left by the last column expression.
                strSQL = strSQL.Substring(0, strSQL.Length - 1);
                // Searching for ",field," in a copy with a leading comma matches the name only as
                // a whole entry. The match index plus the name length ends just after the name, so
                // for FieldStr "a,b,c," and field "b", strPreColumns is "a,b" and the source
                // column is kept.
                string strPreColumns = FieldStr.Substring(0, ("," + FieldStr).IndexOf("," + strFli + ",") + strFli.Length);
                // The tail starts at the comma after the field, here ",c,". When the field is the
                // last column the tail is just ",", and trimming leaves it empty.
                string strLastColumns = FieldStr.Substring(("," + FieldStr).IndexOf("," + strFli + ",") + strFli.Length);
                if (strLastColumns.Length > 0)
                    strLastColumns = strLastColumns.Substring(0, strLastColumns.Length - 1);
                string strNewTBL = strTBL + pb.RandomStr(12);
                // Names taken from FieldStr go in unquoted, while the new column names and the
                // table names go through QuoteName.
                pb.Strsql = "SELECT " + strPreColumns + "," + strSQL + strLastColumns + " INTO " + PblcDBOPT.QuoteName(strNewTBL) + " FROM " + PblcDBOPT.QuoteName(strTBL);
                PblcDBOPT.ExecParams(pb.Strsql, "@d", str);
                // The original is dropped only after SELECT INTO has filled the copy. The copy,
                // named after the table plus 12 random characters, then takes the original's name.
                pb.DropTable(strTBL, "", "");
                PblcDBOPT.RenameTable(strNewTBL, strTBL);
                this.Close();
                string strMessage = "已经完成了字段分列！";
                string strTitle = "实现分列";
                MessageBoxButtons style = MessageBoxButtons.OK;
                DialogResult result = MessageBox.Show(strMessage, strTitle, style);
                return;

            }
        }

        /// <summary>
        /// Mysql实现字段分列
        /// </summary>
        private void MysqlSplit()
        {
            string str = Spliter.Text;
            string[] delimiterChars = { str };
            string strFli = SlctField.Text;
            string strTBL = SlctTB.Text;
            #region 获取分列个数
            string fld = PblcDBOPT.QuoteName(strFli);
            pb.Strsql = "SELECT " + fld + " FROM " + PblcDBOPT.QuoteName(strTBL) + " LIMIT 1000";
            DataTable dt = pb.GetData(pb.Strsql, "", "");
            pb.rs = DataTableQuery.DataTableToRecordset(dt);
            // Same count as in SqlServerSplit, taken over at most 1000 rows returned by LIMIT.
            int intCounts = 0;
            while (!pb.rs.EOF)
            {
                if (pb.rs.Fields[0].Value != null)
                {
                    string[] words = Convert.ToString(pb.rs.Fields[0].Value).Split(delimiterChars, StringSplitOptions.None);
                    intCounts = Math.Max(intCounts, words.GetUpperBound(0));
                }
                pb.rs.MoveNext();
            }
            pb.CloseOdbc();
            #endregion
            if (intCounts == 0)
            {
                MessageBox.Show("检测到 " + strFli + " 中无分隔符" + str + "！", "无效分隔符", MessageBoxButtons.OK);
                return;
            }
            else
            {
                // The delimiter is the parameter @d.
                string strSQL = "SUBSTRING_INDEX(" + fld + ",@d," + 1 + ") AS " + PblcDBOPT.QuoteName(strFli + "1") + ",";
                // Middle column i+1 starts after the first i pieces and one delimiter. Its length
                // is the length of the first i+1 pieces, minus that of the first i pieces, minus
                // the delimiter. For "a-b-c" with "-", i=1 starts at 1+1+1=3 with length 3-1-1=1,
                // giving "b".
                for (int i = 1; i < intCounts; i++)
                {
                    strSQL += "SUBSTRING(" + fld + ",CHAR_LENGTH(SUBSTRING_INDEX(" + fld + ",@d," + i +
                        ")) + CHAR_LENGTH(@d)+1,CHAR_LENGTH(SUBSTRING_INDEX(" + fld + ",@d," + (i + 1) +
                        "))-CHAR_LENGTH(SUBSTRING_INDEX(" + fld + ",@d," + i + "))-CHAR_LENGTH(@d)) AS " + PblcDBOPT.QuoteName(strFli + (i + 1)) + ",";
                }
                // The last column takes everything after the intCounts-th delimiter. For "a-b-c"
                // with intCounts 2, SUBSTRING_INDEX gives "a-b", so it starts at 3+1+1=5 and
                // yields "c". A value with fewer delimiters comes back whole from SUBSTRING_INDEX,
                // so the start lies past its end and the result is an empty string.
                strSQL += "SUBSTRING(" + fld + ",CHAR_LENGTH(SUBSTRING_INDEX(" + fld + ",@d," + intCounts +
                    "))+CHAR_LENGTH(@d)+1) AS " + PblcDBOPT.QuoteName(strFli + (intCounts + 1)) + ",";
                strSQL = strSQL.Substring(0, strSQL.Length - 1);
                string strPreColumns = FieldStr.Substring(0, ("," + FieldStr).IndexOf("," + strFli + ",") + strFli.Length);
                string strNextColumns = FieldStr.Substring(("," + FieldStr).IndexOf("," + strFli + ",") + strFli.Length);
                // Drops the trailing comma of the tail. When the field is last, the tail ","
                // becomes empty.
                if (strNextColumns.Substring(strNextColumns.Length - 1, 1).Equals(","))
                    strNextColumns = strNextColumns.Substring(0, strNextColumns.Length - 1);
                string strNewTBL = strTBL + pb.RandomStr(12);
                // MySQL's CREATE TABLE ... SELECT creates and fills the copy in one statement.
                // Only then is the original dropped and the copy renamed to its name.
                pb.Strsql = "CREATE TABLE " + PblcDBOPT.QuoteName(strNewTBL) + " SELECT " + strPreColumns + "," + strSQL + strNextColumns +
                    " FROM " + PblcDBOPT.QuoteName(strTBL);
                PblcDBOPT.ExecParams(pb.Strsql, "@d", str);
                pb.DropTable(strTBL, "", "");
                PblcDBOPT.RenameTable(strNewTBL, strTBL);
                this.Close();
                MessageBox.Show("已经完成了字段分列！", "实现分列", MessageBoxButtons.OK);
            }

        }
        private void OracleSplit()
        {
            string str = Spliter.Text;
            string[] delimiterChars = { str };

            string strFli = SlctField.Text;
            string strTBL = SlctTB.Text;
            #region 获取分列个数
            string fld = PblcDBOPT.QuoteName(strFli);
            // ROWNUM <= 1000 limits the sample in the same way as the other backends.
            pb.Strsql = "SELECT " + fld + " FROM " + PblcDBOPT.QuoteName(strTBL) + " WHERE ROWNUM <= 1000";
            DataTable dt = pb.GetData(pb.Strsql, "", "");
            pb.rs = DataTableQuery.DataTableToRecordset(dt);
            int intCounts = 0;
            while (!pb.rs.EOF)
            {
                if (pb.rs.Fields[0].Value != null)
                {
                    string[] words = Convert.ToString(pb.rs.Fields[0].Value).Split(delimiterChars, StringSplitOptions.None);
                    intCounts = Math.Max(intCounts, words.GetUpperBound(0));
                }
                pb.rs.MoveNext();
            }
            pb.CloseOdbc();
            #endregion
            if (intCounts == 0)
            {
                MessageBox.Show("检测到 " + strFli + " 中无分隔符" + str + "！", "无效分隔符", MessageBoxButtons.OK);
                return;
            }
            else
            {
                // Oracle takes no bind variable in CREATE TABLE, so the delimiter is written as a
                // literal with its quotes doubled; in the pattern its regex characters are escaped.
                // The i-th match is the i-th value with the delimiter after it, which REPLACE drops.
                string lit = str.Replace("'", "''");
                // The replacement \$0 puts a backslash in front of each matched special character,
                // so a delimiter "." becomes the pattern "\.".
                string pat = Regex.Replace(str, @"[\\^$.|?*+()\[\]{}]", @"\$0").Replace("'", "''");
                string strSQL = "";
                for (int i = 1; i <= intCounts + 1; i++)
                {
                    // For "a-b-c" with "-", matches 1 to 3 are "a-", "b-" and "c" (ended by $), so
                    // the columns become "a", "b" and "c".
                    strSQL += "REPLACE(REGEXP_SUBSTR(" + fld + ",'(.*?)(" + pat + "|$)',1," + i + "),'" + lit + "','') AS " + PblcDBOPT.QuoteName(strFli + i) + ",";
                }
                strSQL = strSQL.Substring(0, strSQL.Length - 1);
                string strPreColumns = FieldStr.Substring(0, ("," + FieldStr).IndexOf("," + strFli + ",") + strFli.Length);
                string strNextColumns = FieldStr.Substring(("," + FieldStr).IndexOf("," + strFli + ",") + strFli.Length);
                if (strNextColumns.Substring(strNextColumns.Length - 1, 1).Equals(","))
                    strNextColumns = strNextColumns.Substring(0, strNextColumns.Length - 1);
                // The temporary name is unquoted and starts with "A", so it begins with a letter.
                // After the original is dropped it is renamed to the quoted original name.
                string strNewTBL = "A" + pb.RandomStr(10);
                pb.Strsql = "CREATE TABLE " + strNewTBL + " AS SELECT " + strPreColumns + "," + strSQL + strNextColumns +
                    " FROM " + PblcDBOPT.QuoteName(strTBL);
                pb.UpdateOracle(pb.Strsql, "");
                pb.DropTable(strTBL, "", "");
                pb.Strsql = "ALTER TABLE " + strNewTBL + " RENAME TO " + PblcDBOPT.QuoteName(strTBL);
                pb.UpdateOracle(pb.Strsql, "");
                this.Close();
                MessageBox.Show("已经完成了字段分列！", "实现分列", MessageBoxButtons.OK);
            }
        }
        /// <summary>
        /// 取出Csv中某列分列后的结果并生成新的文件
        /// </summary>
        private void FolderPathSplit()
        {
            string str = Spliter.Text;
            string[] delimiterChars = { str };
            string strFli = SlctField.Text;
            string strTBL = SlctTB.Text;
            #region 获取分列个数
            int intCounts = 0;

            ReadData rdt = rd;
            string strFile = PblcVar.Folder + SlctTable;
            // Only the chosen column of at most 1000 rows is read to count delimiters.
            string[] strColumns = new string[] { strFli };
            int RowCount = 1000;
            Encoding decode = pb.CsvEncoding();

            DataTable dt = rdt.CSVTODatatable4(strFile, strColumns, RowCount, decode);

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string[] words = dt.Rows[i][0].ToString().Split(delimiterChars, StringSplitOptions.None);
                intCounts = Math.Max(intCounts, words.GetUpperBound(0));
            }
            #endregion
            if (intCounts == 0)
            {
                MessageBox.Show("检测到 " + strFli + " 中无分隔符" + str + "！", "无效分隔符", MessageBoxButtons.OK);
                return;
            }

            // The last four characters, taken to be ".csv" or ".txt", are replaced by "_", three
            // random characters and the extension. For example, "data.csv" becomes "data_" plus
            // three characters plus ".csv".
            string strNewFile = SlctTable;
            if (strNewFile.ToUpper().EndsWith(".CSV"))
                strNewFile = strNewFile.Substring(0, strNewFile.Length - 4) + "_" + pb.RandomStr(3) + ".csv";
            else
                strNewFile = strNewFile.Substring(0, strNewFile.Length - 4) + "_" + pb.RandomStr(3) + ".txt";

            // Total row count of the source. It serves only as the denominator of the progress
            // shown in the title bar.
            int Rows = rd.CountTB(strFile);
            int intRows = 0;
            string tname = "字段分列-";
            bool blnFirst = true;

            #region 用ReadBatch实现分批读取

            // Only this table's columns are used, and only to let pb.GetBatchDt pick the batch
            // size.
            dt = rd.CSVTODatatable3(PblcVar.Folder + SlctTable, 0, pb.CsvEncoding());   /*读取第一行以获取列名*/
            
            int BatchSize = pb.GetBatchDt(dt);                                      /*获取批量大小*/
            // The first call passes true and later calls pass false. The loop ends when a batch
            // comes back with no rows.
            dt = ReadBatch.CSVBatchTODT(PblcVar.Folder + SlctTable, BatchSize, pb.CsvEncoding(), true);
            while (dt.Rows.Count > 0)
            {
                // Column count before the new columns are added, so new column j sits at index
                // dcCounts + j.
                int dcCounts = dt.Columns.Count;
                /*增列*/
                for (int i = 0; i <= intCounts; i++)
                {
                    string strSQL = strFli;
                    // Each batch is a fresh table, so intCounts + 1 string columns, field1 up to
                    // field(intCounts+1), are added to every batch.
                    DataColumn dcNew = new DataColumn(strSQL + (i + 1), Type.GetType("System.String"));
                    dt.Columns.Add(dcNew);
                }
                DataColumn dc = dt.Columns[strFli];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string[] words = dt.Rows[i][dc].ToString().Split(delimiterChars, StringSplitOptions.None);
                    // A value with fewer pieces than new columns fills only the first ones, and
                    // the rest of that row's new columns stay unset.
                    int upper = Math.Min(words.GetUpperBound(0), intCounts);
                    //upper为写入文件中真实有效的列数 如果分列结果中词语的条数大于系统计算的分列个数
                    //那么该条系统将自动舍弃大于分列个数的分列结果
                    for (int j = 0; j <= upper; j++)
                    {
                        dt.Rows[i][dcCounts + j] = words[j];  /*写入数据*/
                    }
                }

                // Only the first batch passes true to SaveDataTable. Every later batch passes
                // false for the same new file.
                if (blnFirst)
                {
                    DataTrans.SaveDataTable(dt, SlctTable, strNewFile, true, null);
                    blnFirst = false;
                }
                else
                    DataTrans.SaveDataTable(dt, SlctTable, strNewFile, false, null);

                intRows++;
                // Progress is batches read × BatchSize × ReadBatch.BatchMultiplier, capped at
                // Rows. For example, 3000 of 10000 rows shows "30.00%".
                decimal value = Convert.ToDecimal(intRows * BatchSize * ReadBatch.BatchMultiplier);

                if (value > Rows) value = Rows;
                Text = tname + "-" + (value / Rows).ToString("0.00%");
                // Lets the form repaint its new title while the loop is still running.
                Application.DoEvents();
                dt = ReadBatch.CSVBatchTODT(PblcVar.Folder + SlctTable, BatchSize, pb.CsvEncoding(), false);
            }

            // Releases the reader that the batch calls opened.
            ReadBatch.CloseRead();
            #endregion

            // On Yes the source file is deleted and the new file is moved to its name. On No both
            // files stay in the folder.
            if (MessageBox.Show("已经将分列后的数据存于表" + strNewFile + "中，是否替换原表？",
                    "为尊重原数据友情提醒", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                if (File.Exists(PblcVar.Folder + SlctTable)) File.Delete(PblcVar.Folder + SlctTable);
                File.Move(PblcVar.Folder + strNewFile, PblcVar.Folder + SlctTable);
            }
            else
                PblcDBOPT.GetTables("AND TABLE_NAME ='" + strNewFile + "'");
            this.Close();
        }

        /// <summary>
        /// Keeps the form between its load size and 1.3 times that size. With a load height of 400,
        /// the height is held between 400 and 520.
        /// </summary>
        private void FieldSplit_Resize(object sender, EventArgs e)
        {
            if (kj)
            {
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
                if (this.Width < wid)
                {
                    this.Width = wid;
                }
            }
        }
    }
}
