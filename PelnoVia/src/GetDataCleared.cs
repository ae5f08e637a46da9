/*
 * A WinForms dialog that replaces one character or string with another in the chosen columns of
 * one table, working against MySQL, SQL Server, Oracle or a folder of delimited text files, as
 * picked by PblcVar.ComputeType. Loading fills the table list, preselects the table named in the
 * cell left of Excel's active cell and lists its columns; picking another table relists them. The
 * replace button builds the search and replacement text, then either rebuilds a database table
 * through tempTable (create with REPLACE, drop the original, rename) or streams the file in
 * batches into a new file that may then take the original's place. Queries pass through the shared
 * pb.Strsql and pb.rs, so each step sets them before use. Paired checkboxes and text boxes clear
 * one another so each value has a single source.
 */
using ADODB;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace PelnoVia
{
    public partial class GetDataCleared : Form
    {
        /// <summary>
        /// pb carries the SQL text and recordset shared across methods, rd reads the text files,
        /// and app is the Excel instance whose active cell names the starting table.
        /// </summary>
        Pblc pb;
        ReadData rd;
        Microsoft.Office.Interop.Excel.Application app;

        /// <summary>
        /// wid and hgt keep the size at Load as resize bounds; kj stays false until then, so resize
        /// events raised inside InitializeComponent are not clamped against zero sizes.
        /// </summary>
        int wid = 0, hgt = 0;
        bool kj = false;//控件跟随窗体调整大小

        public GetDataCleared()
        {
            pb = new Pblc();
            rd = new ReadData();
            app = Globals.ThisAddIn.Application;
            InitializeComponent();
        }

        /// <summary>
        /// A ComputeType matching none of the four names leaves both lists empty.
        /// </summary>
        private void GetDataCleared_Load(object sender, EventArgs e)
        {
            wid = this.Width; hgt = this.Height;
            kj = true;
            if (PblcVar.ComputeType.Equals("Mysql"))
            {
                Mysql_Load();
            }
            else if (PblcVar.ComputeType.Equals("SqlServer"))//SqlServer 
            {
                SqlServer_Load();
            }
            else if (PblcVar.ComputeType.Equals("Oracle"))//Oracle
            {
                Oracle_Load();
            }
            else if(PblcVar.ComputeType.Equals("FolderPath"))//CSV批量文本数据
            {
                FolderPath_Load();
            }
            // Setting these defaults fires their CheckedChanged handlers, which clear the partner
            // boxes, so the form starts as double quote replaced by empty text.
            DbQuotation.Checked = true;
            NullValue.Checked = true;
            // Centres on the working area; for a 1920x1040 area and a 300x400 form, Top = 520 -
            // 200 = 320 and Left = 960 - 150 = 810.
            int x = System.Windows.Forms.SystemInformation.WorkingArea.Width / 2;
            int y = System.Windows.Forms.SystemInformation.WorkingArea.Height / 2;
            this.Top = y - this.Height / 2;
            this.Left = x - this.Width / 2;
        }
        #region Mysql
        private void Mysql_Load()
        {
            // Lists every table of the schema pb.sDatabase, read row by row from the recordset
            // until EOF.
            pb.Strsql = "SELECT table_name FROM information_schema.tables WHERE table_schema='" + pb.sDatabase + "'";
            DataTable dt = pb.GetData(pb.Strsql, "", "");
            pb.rs = DataTableQuery.DataTableToRecordset(dt);
            ArrayList lst = new ArrayList();
            while (!pb.rs.EOF)
            {
                lst.Add(pb.rs.Fields[0].Value);
                pb.rs.MoveNext();
            }
            TBToClea.Items.AddRange(lst.ToArray());
            // Cleared so the combo shows no table when the active-cell check below returns early.
            TBToClea.Text = "";
            ////获取表名称
            Microsoft.Office.Interop.Excel.Range rg = app.ActiveCell;
            string tlb = "";
            // Column A is rejected because get_Offset(0, -1) needs a cell to the left; for active
            // cell C5 the table name comes from B5.
            if (rg.get_Address(0, 0, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing).Equals("F1") || rg.Column == 1) return;
            tlb = PblcDBOPT.GetString(rg.get_Offset(0, -1));
            TBToClea.Text = tlb;
            if (tlb.Length == 0) return;

            //取出表结构
            pb.Strsql = "SELECT * FROM " + tlb+" LIMIT 0";
            // LIMIT 0 returns no rows, but the result still carries every column, so Fields yields
            // the names.
            dt = pb.GetData(pb.Strsql,"","");
            pb.rs = DataTableQuery.DataTableToRecordset(dt);
            lst.Clear();
            for (int i = 0; i < pb.rs.Fields.Count; i++)
            {
                lst.Add(pb.rs.Fields[i].Name);
            }
            FieldsToClear.Items.Clear();
            FieldsToClear.Items.AddRange(lst.ToArray());
        }
        #endregion

        #region Oracle
        private void Oracle_Load()
        {
            // USER_TABLES holds only tables owned by the connected user, listed alphabetically.
            pb.Strsql = "SELECT TABLE_NAME FROM USER_TABLES ORDER BY TABLE_NAME";
            DataTable dt = pb.GetData(pb.Strsql, "", "");
            pb.rs = DataTableQuery.DataTableToRecordset(dt);
            ArrayList lst = new ArrayList();
            while (!pb.rs.EOF)
            {
                lst.Add(pb.rs.Fields[0].Value);
                pb.rs.MoveNext();
            }
            TBToClea.Items.AddRange(lst.ToArray());
            TBToClea.Text = "";

            ////获取表名称
            Microsoft.Office.Interop.Excel.Range rg = app.ActiveCell;
            string tlb = "";
            if (rg.get_Address(0, 0, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing).Equals("F1")) return;
            tlb = PblcDBOPT.GetString(rg.get_Offset(0, -1));
            TBToClea.Text = tlb;
            if (tlb.Length == 0) return;

            //取出表结构
            pb.Strsql = "SELECT * FROM " + tlb + " WHERE 1 = 0";
            // WHERE 1 = 0 matches nothing, yet the result keeps the column layout used for the
            // names.
            dt = pb.GetData(pb.Strsql, "", "");
            pb.rs = DataTableQuery.DataTableToRecordset(dt);
            lst.Clear();
            for (int i = 0; i < pb.rs.Fields.Count; i++)
            {
                lst.Add(pb.rs.Fields[i].Name);
            }
            FieldsToClear.Items.Clear();
            FieldsToClear.Items.AddRange(lst.ToArray());

        }
        #endregion

        #region 双引号与单引号 联动取消
        /// <summary>
        /// Double quote, single quote and the custom text form a one-of-three choice. Clearing
        /// SelfDefine fires its TextChanged with empty text, which does nothing, so the handlers do
        /// not bounce back and forth.
        /// </summary>
        private void DbQuotation_CheckedChanged(object sender, EventArgs e)
        {
            if (DbQuotation.Checked)
            {
                SgQuotation.Checked=false;
                SelfDefine.Text = "";
            }
        }

        private void ExitMe_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The quote handlers act only when a box becomes checked, so unchecking them here sets off
        /// no further changes.
        /// </summary>
        private void SelfDefine_TextChanged(object sender, EventArgs e)
        {
            if (SelfDefine.Text.Length > 0)
            {
                SgQuotation.Checked = false;
                DbQuotation.Checked = false;
            }
        }

        private void SgQuotation_CheckedChanged(object sender, EventArgs e)
        {
            if (SgQuotation.Checked)
            {
                DbQuotation.Checked = false;
                SelfDefine.Text = "";
            }
        }
        #endregion

        #region 全选与全清
        /// <summary>
        /// FieldsToClear uses MultiSimple selection, so SetSelected adds or drops each item without
        /// touching the others.
        /// </summary>
        private void SlctAll_CheckedChanged(object sender, EventArgs e)
        {
            if (SlctAll.Checked)//全选
            {
                for (int i = 0; i < FieldsToClear.Items.Count; i++)
                {
                    FieldsToClear.SetSelected(i, true);
                }
            }
            else//全清
            {
                for (int i = 0; i < FieldsToClear.Items.Count; i++)
                {
                    FieldsToClear.SetSelected(i, false);
                }
            }
        }
        #endregion

        #region 表下拉选择事件
        /// <summary>
        /// Relists columns for the chosen table with a query returning at most one row; the column
        /// names come from the result's layout.
        /// </summary>
        private void TBToClea_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (TBToClea.Text.Length == 0) return;
            string tlb = TBToClea.Text;
            ArrayList arrlst = new ArrayList();
            if (PblcVar.ComputeType.Equals("Mysql"))
            {
                pb.Strsql = "SELECT * FROM "+tlb+" LIMIT 1";
            }
            else if (PblcVar.ComputeType.Equals("SqlServer"))
            {
                pb.Strsql = "SELECT TOP 1 * FROM " + tlb + " WHERE 1=0";
            }
            else if (PblcVar.ComputeType.Equals("Oracle"))
            {
                //取出表结构
                pb.Strsql = "SELECT * FROM " + tlb + " WHERE 1 = 0";
            }
            // A plain if rather than else-if: in folder mode the table name is a file under
            // PblcVar.Folder, read with the encoding from pb.CsvEncoding, and pb.Strsql is left
            // unused.
            if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                DataTable Datatable = rd.CSVTODatatable3(PblcVar.Folder + tlb, 0,pb.CsvEncoding());
                for (int i = 0; i < Datatable.Columns.Count; i++)
                {
                    arrlst.Add(Datatable.Columns[i].ColumnName);
                }               
            }
            else
            {
                DataTable dt = pb.GetData(pb.Strsql, "", "");
                pb.rs = DataTableQuery.DataTableToRecordset(dt);
                for (int i = 0; i < pb.rs.Fields.Count; i++)
                {
                    arrlst.Add(pb.rs.Fields[i].Name);
                }
                pb.CloseOdbc();
            }
            // An empty result keeps the previous column list rather than blanking it.
            if (arrlst.Count > 0)
            {
                FieldsToClear.Items.Clear();
                FieldsToClear.Items.AddRange(arrlst.ToArray());
            }
        }
        #endregion

        #region 清洗 99
        /// <summary>
        /// The search text wbz is set by whichever source is active; later checks win, but the
        /// linked handlers keep only one active.
        /// </summary>
        private void BeginToClear_Click(object sender, EventArgs e)
        {
            //获取表名
            string tlb = TBToClea.Text.Trim();
            //获取文本中待替换的字符何值
            string wbz = "";
            if (DbQuotation.Checked)
            {
                wbz = "\"";
            }
            if (SgQuotation.Checked)
            {
                wbz = "'";
            }
            if (SelfDefine.Text.Length > 0)
            {
                wbz = SelfDefine.Text;
                //取出Chr()值，即ASCII表中的字符
                if(wbz.ToUpper().Contains("CHR("))
                {
                    ASCIIEncoding ascii = new ASCIIEncoding();
                    byte[] bytLs = new byte[1];
                    bytLs[0] = System.Convert.ToByte(wbz.ToUpper().Replace("CHR(", "").Replace(")", ""));
                    wbz = ascii.GetString(bytLs);
                }
            }
            //获取文本要修改成的值
            string WBZNew = "";
            if (NullValue.Checked)
            {
                WBZNew = "";
            }
            if (Space.Checked)
            {
                WBZNew = " ";
            }
            // The replacement may mix plain text with several Chr(n) tokens. The chained Replace
            // brings every mixed-case spelling to "CHR(" because the regex is case-sensitive.
            if (SelfDefine2.Text.Length > 0)
            {
                WBZNew= SelfDefine2.Text.Replace("CHr(", "CHR(").Replace("ChR(", "CHR(").Replace("cHR(", "CHR(").Replace("chR(", "CHR(").Replace("cHr(", "CHR(").Replace("Chr(", "CHR(").Replace("chr(", "CHR(");
                if (WBZNew.Contains("CHR("))
                {
                    ASCIIEncoding ascii = new ASCIIEncoding();
                    // The lazy pattern ends each match at the first ")": "a chr(65)b" becomes "a
                    // CHR(65)b", matches "CHR(65)" and gives "a Ab". Replace swaps every identical
                    // token at once, so a repeated match finds nothing left and changes nothing.
                    IEnumerator enumerator = Regex.Matches(WBZNew, @"CHR\(.*?(\))").GetEnumerator();
                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            Match match = (Match)enumerator.Current;
                            byte[] bytLs = new byte[1];
                            bytLs[0] = System.Convert.ToByte(match.ToString().Replace("CHR(", "").Replace(")", ""));
                            string repsChr = ascii.GetString(bytLs);
                            WBZNew= WBZNew.Replace(match.ToString(), repsChr);
                        }
                    }
                    finally
                    {
                        // Mirrors what foreach does with an enumerator, disposing it if it
                        // implements IDisposable.
                        IDisposable disposable = enumerator as IDisposable;
                        if (disposable != null)
                        {
                            disposable.Dispose();
                        }
                    }
                }
            }
            // Only the database paths embed the text in SQL string literals, so only they get
            // quote escaping; the file path replaces the raw text.
            if (!PblcVar.ComputeType.Equals("FolderPath"))
            {
                wbz = SqlText(wbz);
                WBZNew = SqlText(WBZNew);
            }

            if (PblcVar.ComputeType.Equals("Mysql"))//Mysql
            {
                // Maps each column to its data type so that only types containing "char" (char,
                // varchar, nvarchar and the like) get REPLACE. Unselected and non-text columns are
                // copied as they are, keeping every column in list order.
                Dictionary<string, string> dassdict = new Dictionary<string, string>();
                pb.Strsql = "SELECT COLUMN_NAME,DATA_TYPE FROM information_schema.columns WHERE table_name='" + tlb.Replace("'", "''") + "'";
                DataTable dt = pb.GetData(pb.Strsql, "", "");
                pb.rs = DataTableQuery.DataTableToRecordset(dt);
                while (!pb.rs.EOF)
                {
                    dassdict[(string)pb.rs.Fields[0].Value] = (string)pb.rs.Fields[1].Value;
                    pb.rs.MoveNext();
                }
                pb.CloseOdbc();
                string nameLr = "";
                for (int i = 0; i < FieldsToClear.Items.Count; i++)
                {
                    // The dictionary indexer throws KeyNotFoundException if a listed field has no
                    // catalog entry under exactly that name.
                    if (FieldsToClear.GetSelected(i)&& (dassdict[FieldsToClear.Items[i].ToString()].ToLower()).Contains("char"))
                    {
                        nameLr += "REPLACE(" + FieldsToClear.Items[i].ToString() + ",'" + wbz + "','" + WBZNew + "') AS " + FieldsToClear.Items[i].ToString() + ",";
                    }
                    else
                    {
                        nameLr += FieldsToClear.Items[i].ToString() + ",";
                    }
                }
                // The trailing comma is trimmed only when some column was rewritten. Fields a
                // (varchar, selected) and b (int) give "REPLACE(a,'x','y') AS a,b". With no
                // rewritten column the method returns before any table is touched.
                if (nameLr.Contains("REPLACE("))
                {
                    nameLr = nameLr.Substring(0, nameLr.Length - 1);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("请至少选择一个待修改的字段", "选择字段", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    return;
                }
                // Order matters: clear any leftover tempTable, build it from the rewritten SELECT,
                // drop the original, then give tempTable the original name.
                pb.DropTable("tempTable", "", "");
                pb.Strsql = "CREATE TABLE tempTable SELECT " + nameLr + " FROM " + tlb;
                pb.UpdateDB(pb.Strsql, "", "");
                pb.DropTable(tlb, "", "");
                pb.Strsql = "ALTER TABLE tempTable RENAME TO " + tlb;
                pb.UpdateDB(pb.Strsql, "", "");
            }
            else if (PblcVar.ComputeType.Equals("SqlServer"))//SqlServer 
            {
                Dictionary<string, string> dassdict = new Dictionary<string, string>();
                pb.Strsql = "SELECT COLUMN_NAME,DATA_TYPE FROM information_schema.columns WHERE table_name='" + tlb.Replace("'", "''") + "'";
                DataTable dt = pb.GetData(pb.Strsql, "", "");
                pb.rs = DataTableQuery.DataTableToRecordset(dt);
                while (!pb.rs.EOF)
                {
                    dassdict[(string)pb.rs.Fields[0].Value] = (string)pb.rs.Fields[1].Value;
                    pb.rs.MoveNext();
                }
                pb.CloseOdbc();
                string nameLr = "";
                for (int i = 0; i < FieldsToClear.Items.Count; i++)
                {
                    if (FieldsToClear.GetSelected(i) && (dassdict[FieldsToClear.Items[i].ToString()].ToLower()).Contains("char"))
                    {
                        nameLr += "REPLACE(" + FieldsToClear.Items[i].ToString() + ",'" + wbz + "','" + WBZNew + "') AS " + FieldsToClear.Items[i].ToString() + ",";
                    }
                    else
                    {
                        nameLr += FieldsToClear.Items[i].ToString() + ",";
                    }
                }
                if (nameLr.Contains("REPLACE("))
                {
                    nameLr = nameLr.Substring(0, nameLr.Length - 1);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("请至少选择一个待修改的字段", "选择字段", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    return;
                }
                pb.DropTable("tempTable", "", "");
                // SELECT INTO creates tempTable, and SP_RENAME then gives it the original table's
                // name.
                pb.Strsql = "SELECT " + nameLr + " INTO tempTable FROM " + tlb;
                pb.UpdateDB(pb.Strsql, "", "");
                pb.DropTable(tlb, "", "");
                pb.Strsql = "SP_RENAME 'tempTable','" + tlb.Replace("'", "''") + "'";
                pb.UpdateDB(pb.Strsql, "", "");
            }
            else if (PblcVar.ComputeType.Equals("Oracle"))//Oracle
            {
                Dictionary<string, string> dassdict = new Dictionary<string, string>();
                // user_tab_cols is Oracle's per-user column catalog; VARCHAR2, NVARCHAR2 and CHAR
                // all contain "char" once lowered.
                pb.Strsql = "SELECT COLUMN_NAME,DATA_TYPE FROM user_tab_cols WHERE table_name='" + tlb.Replace("'", "''") + "'";
                DataTable dt = pb.GetData(pb.Strsql, "", "");
                pb.rs = DataTableQuery.DataTableToRecordset(dt);
                while (!pb.rs.EOF)
                {
                    dassdict[(string)pb.rs.Fields[0].Value] = (string)pb.rs.Fields[1].Value;
                    pb.rs.MoveNext();
                }
                pb.CloseOdbc();
                string nameLr = "";
                for (int i = 0; i < FieldsToClear.Items.Count; i++)
                {
                    if (FieldsToClear.GetSelected(i) && (dassdict[FieldsToClear.Items[i].ToString()].ToLower()).Contains("char"))
                    {
                        nameLr += "REPLACE(" + FieldsToClear.Items[i].ToString() + ",'" + wbz + "','" + WBZNew + "') AS " + FieldsToClear.Items[i].ToString() + ",";
                    }
                    else
                    {
                        nameLr += FieldsToClear.Items[i].ToString() + ",";
                    }
                }
                if (nameLr.Contains("REPLACE("))
                {
                    nameLr = nameLr.Substring(0, nameLr.Length - 1);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("请至少选择一个待修改的字段", "选择字段", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    return;
                }
                pb.DropTable("tempTable", "", "");
                pb.Strsql = "CREATE TABLE tempTable AS SELECT " + nameLr + " FROM " + tlb;
                pb.UpdateDB(pb.Strsql, "", "");
                pb.DropTable(tlb, "", "");
                pb.Strsql = "ALTER TABLE tempTable RENAME TO " + tlb;
                pb.UpdateDB(pb.Strsql, "", "");
            }
            else if (PblcVar.ComputeType.Equals("FolderPath"))//FolderPath
            {
                // selectField is a comma list such as "a,b,". An empty list means nothing is
                // selected and stops the run.
                string selectField = "";
                for (int i = 0; i < FieldsToClear.SelectedItems.Count; i++)
                {
                    selectField += FieldsToClear.SelectedItems[i] + ",";
                }
                if (selectField.Length == 0)
                {
                    System.Windows.Forms.MessageBox.Show("请至少选择一个待替换的字段", "选择字段", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    return;
                }
                // The output name puts "_" plus pb.RandomStr(3) before the last four characters;
                // "data.csv" keeps .csv, while any other file is written with .txt.
                string OutTlb = tlb.Trim();
                if (OutTlb.ToUpper().EndsWith(".CSV"))//目标表
                {
                    OutTlb = OutTlb.Substring(0, OutTlb.Length - 4)+"_"+pb.RandomStr(3)+ ".csv";
                }
                else
                {
                    OutTlb = OutTlb.Substring(0, OutTlb.Length - 4) + "_" + pb.RandomStr(3) + ".txt";
                }
                //远程读取行数、初始化进度条
                int co_RemoteRow = rd.CountTB(PblcVar.Folder + tlb);
                int m = 0;        //已插入行
                string str = this.Text;        //窗体标题文本
                bool first = true;
                // The first full read only sizes the batch through pb.GetBatchDt. CSVBatchTODT is
                // called with true once and with false after that, and the loop ends on an empty
                // batch.
                DataTable dataTable = rd.CSVTODatatable3(PblcVar.Folder + tlb, 0,pb.CsvEncoding());
                int ReadDTCout = pb.GetBatchDt(dataTable);
                dataTable = ReadBatch.CSVBatchTODT(PblcVar.Folder + tlb, ReadDTCout,pb.CsvEncoding(),true);
                while (dataTable.Rows.Count > 0)
                {
                    DataColumn colDelte = null;             //建立删除列对象
                    DataRow row = null;//新建待修改行对象
                    for (int j = 0; j < dataTable.Columns.Count; j++)//遍历整个表格取出含有指定字段的列对象
                    {
                        // Wrapping both sides in commas makes the test exact: ",a,b," contains
                        // ",a," but not ",ab,".
                        if (("," + selectField).Contains("," + dataTable.Columns[j].ColumnName+","))//判断是否含有指定字段数据
                        {
                            colDelte = dataTable.Columns[j];//取出指定字段列对象
                            for (int i = 0; i < dataTable.Rows.Count; i++)//逐一便遍历行，修改指定的值
                            {
                                row = dataTable.Rows[i];//取出单个行对象
                                // Skipped when wbz is empty, since String.Replace throws
                                // ArgumentException on an empty search string.
                                if (wbz.Length > 0) row[colDelte] = row[colDelte].ToString().Replace(wbz, WBZNew);
                            }
                        }
                    }
                    // Only the first batch goes to SaveDataTable with the flag true; every later
                    // batch passes false.
                    if (first)
                    {
                        DataTrans.SaveDataTable(dataTable, tlb, OutTlb, true);
                        first = false;
                    }
                    else
                    {
                        DataTrans.SaveDataTable(dataTable, tlb, OutTlb, false); 
                    }
                    m++;
                    // Rows done are estimated and capped at the total. With m = 2, ReadDTCout =
                    // 5000, a multiplier of 1 and 40000 rows, the title shows 25.00%.
                    decimal a = Convert.ToDecimal(m * ReadDTCout * ReadBatch.BatchMultiplier);
                    //程度条显示已读行的百分比
                    if (a > co_RemoteRow)
                    {
                        a = co_RemoteRow;
                    }
                    this.Text = str + "-" + (a / co_RemoteRow).ToString("0.00%");
                    // Lets the window repaint the new title while the loop keeps the UI thread
                    // busy.
                    System.Windows.Forms.Application.DoEvents();
                    dataTable = ReadBatch.CSVBatchTODT(PblcVar.Folder + tlb, ReadDTCout,pb.CsvEncoding(),false);
                }
                ReadBatch.CloseRead();
                //替换原表
                if (System.Windows.Forms.MessageBox.Show("已经将修改后的数据存于表"+OutTlb+"中，是否替换原表？", "为尊重原数据友情提醒", System.Windows.Forms.MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    //重命名新表，更新语句 
                    if (File.Exists(PblcVar.Folder + tlb))//源表是否存在是则删除
                    {
                        File.Delete(PblcVar.Folder + tlb);
                    }
                    File.Move(PblcVar.Folder + OutTlb, PblcVar.Folder + tlb);
                }
                else//另存到新表
                {
                    PblcDBOPT.GetTables("AND TABLE_NAME ='" + OutTlb + "'");
                }
            }
            // The form closes before the completion message. An early return above skips both the
            // close and the message.
            this.Close();
            System.Windows.Forms.MessageBox.Show("已经完成了字符替换！", "完成替换", System.Windows.Forms.MessageBoxButtons.OK);
        }
        #endregion

        /// <summary>
        /// MySQL needs backslashes doubled before quotes become \', or the added backslash would
        /// itself be doubled: a'b\c becomes a\'b\\c. Other engines double the quote: O'Neil becomes
        /// O''Neil.
        /// </summary>
        private static string SqlText(string s)
        {
            if (PblcVar.ComputeType.Equals("Mysql"))
            {
                return s.Replace("\\", "\\\\").Replace("'", "\\'");
            }
            return s.Replace("'", "''");
        }

        #region 'NULL与空格 联动取消
        /// <summary>
        /// Empty text, space and custom text form the same one-of-three choice for the replacement
        /// value as the quote controls do for the search value.
        /// </summary>
        private void NullValue_CheckedChanged(object sender, EventArgs e)
        {
            if (NullValue.Checked)
            {
                Space.Checked = false;
                SelfDefine2.Text = "";
            }
        }

        private void Space_CheckedChanged(object sender, EventArgs e)
        {
            if (Space.Checked)
            {
                NullValue.Checked = false;
                SelfDefine2.Text = "";
            }
        }

        /// <summary>
        /// Setting the checkboxes false runs their handlers, but they act only when checked, so the
        /// typed text stays.
        /// </summary>
        private void SelfDefine2_TextChanged(object sender, EventArgs e)
        {
            if (SelfDefine2.Text.Length > 0)
            {
                NullValue.Checked = false;
                Space.Checked = false;
            }
        }
        #endregion

        #region 窗体跟随调整
        /// <summary>
        /// Keeps the form between its size at load and 1.3 times that size. For hgt = 400, heights
        /// above 520 snap back to 520 and heights under 400 to 400.
        /// </summary>
        private void GetDataCleared_Resize(object sender, EventArgs e)
        {
            if (kj)//窗体跟随放大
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

        #endregion

    }
}
