/*
 * Lets the user build a delete filter as rows of six controls (open paren, field, condition,
 * value, close paren, AND/OR) in tableLayoutPanel, then removes the records that match. On load it
 * reads the table's column names. When the last saved delete was on the same table, it parses the
 * saved WHERE text back into rows through GetHeadWord, GetBackWord, GetFilterType, GetFilterValue
 * and SetValues. On delete, GetLastRow and TestRegular check the rows and each row becomes SQL or
 * DataTable filter text. That text either runs as a DELETE on MySQL, SQL Server or Oracle, or is
 * applied batch by batch to a CSV/text file that is written under a new name. The routines that
 * read rows find a row's controls at Controls indices row*6 to row*6+5, so AddControls and
 * DelLastRule must add and remove rows as whole six-control blocks, with CurrentRow holding the
 * row count.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Data.OleDb;
using System.Data.Odbc;
using MySql.Data.MySqlClient;
using System.Diagnostics;
using System.IO;
using System.Data.SqlClient;
namespace PelnoVia
{
    public partial class DelRecord : Form
    {
        /// <summary>
        /// Shared query helper: each database step writes pb.Strsql, then reads through pb.GetData
        /// into pb.rs and closes with pb.CloseOdbc, so one query's text and recordset are
        /// overwritten by the next.
        /// </summary>
        Pblc pb = new Pblc();
        ReadData rd = new ReadData();
        /// <summary>
        /// Must be set by the caller before the form loads; it is put directly into SQL text and,
        /// for folder sources, appended to PblcVar.Folder as a file name.
        /// </summary>
        public string TBName;
        /// <summary>
        /// Number of condition rows now in the panel, which is also the row index the next
        /// AddControls call fills; it starts at 1 because the designer already places one row at
        /// row 0.
        /// </summary>
        int CurrentRow = 1;
        /// <summary>
        /// Column names offered in every Fields combo; for database sources an empty entry is
        /// appended last so a row's field can be cleared.
        /// </summary>
        List<string> li = new List<string>();
        public DelRecord()
        {
            InitializeComponent();
        }
        /// <summary>
        /// wid and hgt record the size at load, and DelRecord_Resize keeps the form between that
        /// size and 130% of it.
        /// </summary>
        int wid;
        int hgt;
        /// <summary>
        /// Stays false until Load has recorded wid and hgt, so Resize events raised before then do
        /// not clamp the form to a zero size.
        /// </summary>
        bool kj;

        private void DelRecord_Load(object sender, EventArgs e)
        {
            wid = this.Width;     //初始化窗口宽
            hgt = this.Height;     //初始化窗口高度

            kj = true;
            // Each database query is written to return no rows, so the call only yields the
            // table's columns; the folder branch below reads the file instead.
            if (PblcVar.ComputeType.Equals("Mysql"))
            {
                pb.Strsql = "SELECT * FROM " + TBName + " LIMIT 0";

            }
            else if (PblcVar.ComputeType.Equals("SqlServer"))
            {
                pb.Strsql = "SELECT TOP 1 * FROM " + TBName + " WHERE 1=0";
            }
            else if (PblcVar.ComputeType.Equals("Oracle"))
            {
                pb.Strsql = "SELECT * FROM " + TBName + " WHERE 1 = 0";
            }
            // Separate from the chain above: a folder source takes its column names from the table
            // built by CSVTODatatable3, and every other source from the schema-only query.
            if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                DataTable dt = rd.CSVTODatatable3(PblcVar.Folder + TBName, 0, pb.CsvEncoding());
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    li.Add(dt.Columns[i].ColumnName);
                }
            }
            else
            {
                DataTable dt = pb.GetData(pb.Strsql, "", "");
                pb.rs = DataTableQuery.DataTableToRecordset(dt);
                for (int i = 0; i < pb.rs.Fields.Count; i++)
                {
                    li.Add(pb.rs.Fields[i].Name);
                }
                // The blank entry is added only on the database path, so folder sources have no
                // empty field choice.
                li.Add("");
                pb.CloseOdbc();
            }

            // user32 只在 Windows 上有；别处接管面板的窗口句柄会使其失效
            if (Environment.OSVersion.Platform == PlatformID.Win32NT) SetScrollBar(tableLayoutPanel.Handle, 0, 0);

            // Centres the form on the working area; for example, a working area 1920 wide and a
            // form 632 wide give Left = 960 - 316 = 644.
            int CenterWidth = System.Windows.Forms.SystemInformation.WorkingArea.Width / 2;
            int CenterHeight = System.Windows.Forms.SystemInformation.WorkingArea.Height / 2;
            this.Top = CenterHeight - this.Height / 2;
            this.Left = CenterWidth - this.Width / 2;

            this.Text = "删除记录-" + TBName;
            // Uses the same GetList labels as rows added later, so text restored by SetValues can
            // match an item.
            Condition.Items.AddRange(GetList());
            Combination.Items.AddRange(new string[] {
     "AND",
     "OR",
     ""});
            Fields.Items.AddRange(li.ToArray());

            //获取上次选项（删除记录的情况）
            string dbsqlwhere = "";
            // The saved filter is restored only when the last delete ran on this same table;
            // otherwise dbsqlwhere stays empty and the form opens with one blank row.
            if (TBName.Equals(ConfigMethod.GetAppsetting("DelRecordTB")))
            {
                dbsqlwhere = ConfigMethod.GetAppsetting("DelRecordWhere");
                // Puts the connector words into the uppercase form the parser below compares
                // against (" AND ", " OR ", "AND", "OR").
                dbsqlwhere = pb.ReplaceToUpper(dbsqlwhere, " AND ");
                dbsqlwhere = pb.ReplaceToUpper(dbsqlwhere, " OR ");

            }
            if (dbsqlwhere.Length == 0)
            {
                return;
            }

            // i0 is the row being restored: row 0 is the designer row, and SetValues creates each
            // later row.
            int i0 = 0;
            string s;
            string cfg = "";
            string con = "";
            string lc = "";
            string left = "";
            string dbq = "";
            string dbr = "";
            bool ckl = false;   //窗口左边是否有括号
            bool ckr = false;   //窗口右边是否有括号
            // Each pass cuts one condition off the front of dbsqlwhere: ds is the cut length, lc
            // the field name, dbr the connector after it, and ckl and ckr the parentheses found.
            // For example, "PRICE >= 10 AND NAME LIKE '%x%'" first yields lc "PRICE", dbr "AND",
            // ds 16 and dbc ">= 10", and then the rest yields lc "NAME" and dbc "LIKE '%x%'" up to
            // the end.
            while (dbsqlwhere.Length > 0)
            {
                int ds = 0;
                ckl = false;
                ckr = false;
                lc = "";
                dbr = "";
                // Walks characters until a cut point is known. A "(" only sets ckl. A ")" ends the
                // condition, and the word after it decides whether the cut runs past that AND/OR.
                // A space looks at the word just before it: AND/OR ends the condition there, and
                // otherwise the first such word is kept as the field name.
                for (int i = 0; i < dbsqlwhere.Length; i++)
                {
                    s = dbsqlwhere.Substring(i, 1);
                    switch (s)
                    {
                        case "(":
                            ckl = true;
                            break;
                        case ")":
                            ckr = true;
                            left = dbsqlwhere.Substring(i + 1, dbsqlwhere.Length - i - 1).Trim();
                            cfg = GetHeadWord(left);
                            if (cfg.Equals("AND"))
                            {
                                ds = dbsqlwhere.IndexOf(" AND ") + 5;
                                dbr = cfg;
                                break;
                            }
                            else if (cfg.Equals("OR"))
                            {
                                ds = dbsqlwhere.IndexOf(" OR ") + 4;
                                dbr = cfg;
                                break;
                            }
                            else
                            {
                                ds = dbsqlwhere.Length;
                                break;
                            }
                        case " ":
                            left = dbsqlwhere.Substring(0, i).Trim();
                            cfg = GetBackWord(left);
                            if (cfg.Equals("AND") || cfg.Equals("OR"))
                            {
                                dbr = cfg;
                                ds = i + 1;
                            }
                            else if (lc.Length == 0)
                            {
                                lc = cfg;
                            }
                            break;
                        default:
                            break;
                    }
                    // If the last character is reached with no connector found, the whole
                    // remainder is one condition.
                    if (i == dbsqlwhere.Length - 1)
                    {
                        ds = dbsqlwhere.Length;
                    }
                    if (ds != 0)
                    {
                        break;
                    }
                }
                // Removes the field name and parentheses, then the connector words, leaving only
                // operator and value text, such as ">= 10" or "LIKE '%x%'".
                cfg = dbsqlwhere.Substring(0, ds).Replace(lc, "").Replace("(", "");
                con = ")";
                dbq = "";
                string dbc = cfg.Replace(con, dbq);
                dbc = dbc.Replace("AND", "").Replace("OR", "").Trim();
                // The cut part is dropped, and the trimmed remainder feeds the next pass; the loop
                // ends when nothing is left.
                dbsqlwhere = dbsqlwhere.Substring(ds, dbsqlwhere.Length - ds).Trim();

                SetValues(i0, ckl, lc, GetFilterType(dbc), GetFilterValue(dbc), ckr, dbr);
                i0 = i0 + 1;

            }
        }
        /// <summary>
        /// Returns the compared value by deleting quotes, comparison signs, "NOT ", "LIKE " and
        /// parentheses; for example, "= 100" gives "100".
        /// </summary>
        private string GetFilterValue(string CompStr)
        {
            //=100
            string dbc = CompStr.Replace("'", "").Replace("=", "").Replace(">", "").Replace("<", "").Replace("!", "").Replace("NOT ", "").Replace("LIKE ", "").Replace(")", "").Replace("(", "").Trim();
            // The % and ? wildcards are removed only when there is no =, > or <, i.e. for LIKE
            // forms: "LIKE '%x%'" gives "x".
            if (!CompStr.Contains("=") && !CompStr.Contains(">") && !CompStr.Contains("<"))
            {
                dbc = dbc.Replace("%", "").Replace("?", "").Trim();
            }
            return dbc;
        }
        /// <summary>
        /// Maps the operator text left by the Load parser back to a GetList label, or "" for
        /// anything it does not recognise or for text under two characters.
        /// </summary>
        private string GetFilterType(string CompStr)
        {
            if (CompStr.Length < 2)
            {
                return "";
            }
            string cfg = CompStr.Trim().Substring(0, 2);

            // The two-character checks must come first, because the single-character Contains
            // tests below would also match ">=", "<=" and "<>".
            if (cfg.Equals(">="))
            {
                return "大于或等于";
            }
            else if (cfg.Equals("<="))
            {
                return "小于或等于";
            }
            else if (cfg.Equals("!=") || cfg.Equals("<>"))
            {
                return "不等于";
            }
            else if (cfg.Contains("="))
            {
                return "等于";
            }
            else if (cfg.Contains(">"))
            {
                return "大于";
            }
            else if (cfg.Contains("<"))
            {
                return "小于";
            }
            else if (CompStr.ToUpper().Contains("LIKE"))
            {
                // For LIKE forms, the wildcard position picks the label: % at both ends means
                // contains, a trailing % means starts with, and a leading % means ends with.
                string con = CompStr.Trim().Replace(")", "").Replace("(", "");
                if (con.ToUpper().Substring(0, 3).Equals("NOT"))
                {
                    // Drops four characters, then trims and removes quotes, then drops four more;
                    // for example, "NOT LIKE '%x%'" becomes "LIKE %x%" and then "%x%", giving
                    // "不包含".
                    con = con.Substring(4).Trim().Replace("'", "").Trim();
                    con = con.Substring(4).Trim();
                    if (con.Substring(con.Length - 1).Equals("%") && con.Substring(0, 1).Equals("%"))
                    {
                        return "不包含";
                    }
                    else if (con.Substring(con.Length - 1).Equals("%"))
                    {
                        return "开头不是";
                    }
                    else if (con.Substring(0, 1).Equals("%"))
                    {
                        return "结尾不是";
                    }
                    else
                    {
                        return "";
                    }
                }
                else
                {
                    // Drops the four characters of "LIKE", then quotes: "LIKE 'ab%'" becomes
                    // "ab%", giving "开头是".
                    con = con.Substring(4).Trim().Replace("'", "").Trim();
                    if (con.Substring(con.Length - 1).Equals("%") && con.Substring(0, 1).Equals("%"))
                    {
                        return "包含";
                    }
                    else if (con.Substring(con.Length - 1).Equals("%"))
                    {
                        return "开头是";
                    }
                    else if (con.Substring(0, 1).Equals("%"))
                    {
                        return "结尾是";
                    }
                    else
                    {
                        return "";
                    }
                }
            }
            else
            {
                return "";
            }


        }
        /// <summary>
        /// Fills row RightRow with restored values, first appending a new row through AddControls
        /// for any row after the first. Inside the row's six-control block, each control is
        /// identified by its column, not its position, because the designer adds row 0's controls
        /// in a different column order.
        /// </summary>
        private void SetValues(int RightRow, bool CheckedLeft, string FieldStr, string ConditStr, string ValStr, bool CheckedRight, string CombStr)
        {
            CheckBox boxleft = null;
            ComboBox cbbox = null;
            ComboBox cbbo = null;
            ComboBox cbb = null;
            CheckBox boxright = null;
            ComboBox cbbag = null;
            if (RightRow > 0)
            {
                AddControls(tableLayoutPanel, ref CurrentRow, li, Fields_SelectedIndexChanged);
            }
            for (int i = 0; i <= 5; i++)
            {
                Control ctl = tableLayoutPanel.Controls[RightRow * 6 + i];
                switch (tableLayoutPanel.GetColumn(ctl))
                {
                    case (0):
                        boxleft = (CheckBox)ctl;
                        break;
                    case (1):
                        cbbox = (ComboBox)ctl;
                        break;
                    case (2):
                        cbbo = (ComboBox)ctl;
                        break;
                    case (3):
                        cbb = (ComboBox)ctl;
                        break;
                    case (4):
                        boxright = (CheckBox)ctl;
                        break;
                    case (5):
                        cbbag = (ComboBox)ctl;
                        break;
                    default:
                        break;
                }
            }
            // Checkboxes are only ever set to checked here, never cleared; new rows start
            // unchecked.
            if (CheckedLeft)
            {
                boxleft.Checked = true;
            }
            if (CheckedRight)
            {
                boxright.Checked = true;
            }
            // The field is set before the value: when this text selects an item,
            // SelectedIndexChanged reloads the row's value list through FieldValues, and the value
            // text is applied after that reload.
            cbbox.Text = FieldStr;
            cbbo.Text = ConditStr;
            cbb.Text = ValStr;
            cbbag.Text = CombStr;
        }
        /// <summary>
        /// Returns the last word of CellStr, splitting on space, parentheses, "!" and "=". For
        /// example, "PRICE &gt;= 10 AND" gives "AND". When the last character is itself a
        /// separator, the whole trimmed string comes back, so "PRICE &gt;=" gives "PRICE &gt;=".
        /// </summary>
        private string GetBackWord(string CellStr)
        {
            string cfg = "";
            string ss = "";
            for (int i = CellStr.Length; i >= 1; i--)
            {
                ss = CellStr.Substring(i - 1, 1);
                if (ss.Equals(" ") || ss.Equals("(") || ss.Equals(")") || ss.Equals("!") || ss.Equals("="))
                {
                    cfg = CellStr.Substring(i, CellStr.Length - i);
                    break;
                }
            }
            if (cfg.Length == 0)
            {
                cfg = CellStr.Substring(0, CellStr.Length);
            }
            return cfg.Trim();
        }
        /// <summary>
        /// Returns the first word of CellStr with the same separators as GetBackWord; for example,
        /// "AND NAME LIKE 'a%'" gives "AND". If the first character is a separator, or there is
        /// none, the whole trimmed string is returned.
        /// </summary>
        private string GetHeadWord(string CellStr)
        {
            string cfg = "";
            string ss = "";
            for (int i = 0; i < CellStr.Length; i++)
            {
                ss = CellStr.Substring(i, 1);
                if (ss.Equals(" ") || ss.Equals("(") || ss.Equals(")") || ss.Equals("!") || ss.Equals("="))
                {
                    cfg = CellStr.Substring(0, i);
                    break;
                }
            }
            if (cfg.Length == 0)
            {
                cfg = CellStr.Substring(0, CellStr.Length);
            }
            return cfg.Trim();
        }
        /// <summary>
        /// Condition labels shared by every Condition combo; the exact strings must match the case
        /// labels in GetWhereStr, GetWhereStr_FolderPath and GetFilterType, and the trailing ""
        /// lets a condition be cleared.
        /// </summary>
        internal static string[] GetList()
        {
            return new string[] {
     "等于",
     "不等于",
     "大于",
     "大于或等于",
     "小于",
     "小于或等于",
     "开头是",
     "开头不是",
     "结尾是",
     "结尾不是",
     "包含",
     "不包含",""};
        }

        private void Fields_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The identity function passes field and table names into the SQL unchanged.
            FieldValues((ComboBox)sender, tableLayoutPanel, TBName, pb, rd, s => s);
        }
        // 值的下拉列表为所选字段的不重复值；q 给 SQL 中的字段名、表名加引号
        internal static void FieldValues(ComboBox cbbox, TableLayoutPanel tableLayoutPanel, string TBName, Pblc pb, ReadData rd, Func<string, string> q)
        {
            // With no field chosen it returns at once, leaving the row's value list as it was.
            string cstr = cbbox.Text;
            if (cstr.Length == 0)
            {
                return;
            }
            List<string> lst = new List<string>();
            if (PblcVar.ComputeType.Equals("Mysql"))
            {
                // Each database branch asks for at most 100 distinct values of the field and reads
                // the first column of every row returned.
                pb.Strsql = "SELECT DISTINCT(" + q(cstr) + ") FROM " + q(TBName) + " LIMIT 100";
                DataTable dt1 = pb.GetData(pb.Strsql, "", "");
                pb.rs = PelnoVia.DataTableQuery.DataTableToRecordset(dt1);
                while (!pb.rs.EOF)
                {
                    lst.Add(Convert.ToString(pb.rs.Fields[0].Value));
                    pb.rs.MoveNext();
                }
            }
            else if (PblcVar.ComputeType.Equals("SqlServer"))
            {
                pb.Strsql = "SELECT TOP 100 * FROM (SELECT DISTINCT(" + q(cstr) + ") FROM " + q(TBName) + ") AS TB";
                DataTable dt2 = pb.GetData(pb.Strsql, "", "");
                pb.rs = PelnoVia.DataTableQuery.DataTableToRecordset(dt2);
                while (!pb.rs.EOF)
                {
                    lst.Add(Convert.ToString(pb.rs.Fields[0].Value));
                    pb.rs.MoveNext();
                }
            }
            else if (PblcVar.ComputeType.Equals("Oracle"))
            {
                pb.Strsql = "SELECT * FROM (SELECT DISTINCT(" + q(cstr) + ") FROM " + q(TBName) + ") TB WHERE ROWNUM <= 100";
                DataTable dt3 = pb.GetData(pb.Strsql, "", "");
                pb.rs = PelnoVia.DataTableQuery.DataTableToRecordset(dt3);
                while (!pb.rs.EOF)
                {
                    lst.Add(Convert.ToString(pb.rs.Fields[0].Value));
                    pb.rs.MoveNext();
                }
            }
            else if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                // For folder sources the field and the number 500 are passed to CSVTODatatable5,
                // and the first column of every returned row is used.
                DataTable dt4 = rd.CSVTODatatable5(PblcVar.Folder + TBName, cstr, 500, pb.CsvEncoding());
                for (int i = 0; i < dt4.Rows.Count; i++)
                {
                    lst.Add(dt4.Rows[i][0].ToString());
                }
            }
            pb.CloseOdbc();
            ComboBox cbbo = null;
            // Finds the row of the combo that raised the event, then the column-3 (value) control
            // inside that row's six-control block.
            int crow = tableLayoutPanel.GetRow(cbbox);
            for (int i = 0; i <= 5; i++)
            {
                Control ctl = tableLayoutPanel.Controls[crow * 6 + i];
                if (tableLayoutPanel.GetColumn(ctl) == 3)
                {
                    cbbo = (ComboBox)ctl;
                    break;
                }
            }

            // Replaces the value list; with no connection to a known source type, lst is empty and
            // the list is just cleared.
            cbbo.Items.Clear();
            cbbo.Items.AddRange(lst.ToArray());
        }

        private void AddRule_Click(object sender, EventArgs e)
        {
            AddControls(tableLayoutPanel, ref CurrentRow, li, Fields_SelectedIndexChanged);
        }
        /// <summary>
        /// Builds one row of six controls at row CurrentRow and then increments CurrentRow. The
        /// controls are added in column order 0 to 5, so the new row occupies the next six Controls
        /// indices. The handler passed in is attached to the field combo so choosing a field fills
        /// that row's values.
        /// </summary>
        internal static void AddControls(TableLayoutPanel tableLayoutPanel, ref int CurrentRow, List<string> li, EventHandler Fields_SelectedIndexChanged)
        {
            CheckBox boxleft = new CheckBox();
            CheckBox boxright = new CheckBox();
            ComboBox field = new ComboBox();
            ComboBox value = new ComboBox();
            ComboBox condit = new ComboBox();
            ComboBox comb = new ComboBox();
            //单元格操作
            boxleft.Text = "(";
            boxright.Text = ")";
            boxleft.Anchor = AnchorStyles.Top;
            boxright.Anchor = AnchorStyles.Top; ;

            boxleft.Dock = DockStyle.Fill;
            boxright.Dock = DockStyle.Fill;
            field.Dock = DockStyle.Fill;
            value.Dock = DockStyle.Fill;
            condit.Dock = DockStyle.Fill;
            comb.Dock = DockStyle.Fill;
            condit.Items.AddRange(GetList());
            // Condition, connector and field are drop-down lists, so only listed entries can be
            // chosen; the value combo stays editable for free text.
            condit.DropDownStyle = ComboBoxStyle.DropDownList;
            comb.Items.AddRange(new string[] {
     "AND",
     "OR",
     ""});
            comb.DropDownStyle = ComboBoxStyle.DropDownList;
            field.Items.AddRange(li.ToArray());
            field.DropDownStyle = ComboBoxStyle.DropDownList;
            field.SelectedIndexChanged += new EventHandler(Fields_SelectedIndexChanged);

            //默认增加一行
            if (CurrentRow > 5)
            {
                // The designer sizes six rows at 25 pixels; from the seventh row on, another
                // 25-pixel RowStyle is added so the scrolling panel keeps the same row height.
                tableLayoutPanel.RowCount = CurrentRow;
                tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 25));
            }
            //控价添加
            tableLayoutPanel.Controls.Add(boxleft);
            tableLayoutPanel.SetRow(boxleft, CurrentRow);
            tableLayoutPanel.SetColumn(boxleft, 0);

            tableLayoutPanel.Controls.Add(field);
            tableLayoutPanel.SetRow(field, CurrentRow);
            tableLayoutPanel.SetColumn(field, 1);

            tableLayoutPanel.Controls.Add(condit);
            tableLayoutPanel.SetRow(condit, CurrentRow);
            tableLayoutPanel.SetColumn(condit, 2);

            tableLayoutPanel.Controls.Add(value);
            tableLayoutPanel.SetRow(value, CurrentRow);
            tableLayoutPanel.SetColumn(value, 3);

            tableLayoutPanel.Controls.Add(boxright);
            tableLayoutPanel.SetRow(boxright, CurrentRow);
            tableLayoutPanel.SetColumn(boxright, 4);

            tableLayoutPanel.Controls.Add(comb);
            tableLayoutPanel.SetRow(comb, CurrentRow);
            tableLayoutPanel.SetColumn(comb, 5);
            //增加行
            CurrentRow += 1;
        }
        private void DelRule_Click(object sender, EventArgs e)
        {
            DelLastRule(tableLayoutPanel, ref CurrentRow);
        }
        /// <summary>
        /// Removes the last row's six controls, working from the highest index down so the
        /// remaining indices do not shift mid-loop. For example, CurrentRow 3 removes Controls[17]
        /// to Controls[12]. Row 0 can also be removed, leaving CurrentRow 0, and the next
        /// AddControls then fills row 0.
        /// </summary>
        internal static void DelLastRule(TableLayoutPanel tableLayoutPanel, ref int CurrentRow)
        {
            if (CurrentRow > 0)
            {
                for (int i = tableLayoutPanel.ColumnCount - 1; i >= 0; i--)
                {
                    tableLayoutPanel.Controls.RemoveAt(6 * (CurrentRow - 1) + i);
                }
                // Extra RowStyles exist only beyond the designer's six rows, so only then is a
                // style removed and RowCount shrunk, with the new last row set back to 25 pixels.
                if (CurrentRow > 6)
                {
                    tableLayoutPanel.RowStyles.RemoveAt(CurrentRow - 1);
                    tableLayoutPanel.RowCount = CurrentRow - 1;
                    tableLayoutPanel.RowStyles[tableLayoutPanel.RowCount - 1].SizeType = SizeType.Absolute;
                    tableLayoutPanel.RowStyles[tableLayoutPanel.RowCount - 1].Height = 25;
                }
                CurrentRow -= 1;
            }
        }

        private void ExitMe_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void BeginDel_Click(object sender, EventArgs e)
        {
            // Nothing runs unless the parentheses balance and every filled row is complete.
            if (!TestRegular(tableLayoutPanel, CurrentRow))
            {
                return;
            }
            Process.Text = "正在根据条件删除记录 ... ";
            // Lets the status label repaint before the possibly long delete blocks the UI thread.
            Application.DoEvents();
            // Trailing blank rows are ignored; blank rows between filled ones are counted and
            // would already have been rejected by TestRegular.
            int num = GetLastRow(tableLayoutPanel, CurrentRow);
            string str = "";
            for (int i = 0; i < num; i++)
            {
                CheckBox boxleft = null;
                ComboBox field = null;
                ComboBox condit = null;
                ComboBox value = null;
                CheckBox boxright = null;
                ComboBox comb = null;
                for (int j = 0; j <= 5; j++)
                {
                    Control ctl = tableLayoutPanel.Controls[i * 6 + j];
                    switch (tableLayoutPanel.GetColumn(ctl))
                    {
                        case (0):
                            boxleft = (CheckBox)ctl;
                            break;
                        case (1):
                            field = (ComboBox)ctl;
                            break;
                        case (2):
                            condit = (ComboBox)ctl;
                            break;
                        case (3):
                            value = (ComboBox)ctl;
                            break;
                        case (4):
                            boxright = (CheckBox)ctl;
                            break;
                        case (5):
                            comb = (ComboBox)ctl;
                            break;
                        default:
                            break;
                    }
                }
                string l = "";
                string r = "";
                if (boxleft.Checked)
                {
                    l = boxleft.Text;
                }
                if (boxright.Checked)
                {
                    r = boxright.Text;
                }
                string f = field.Text;
                string c = condit.Text;
                string v = value.Text;
                string a = comb.Text;
                // The last row's connector is dropped so the clause cannot end in AND/OR. Each row
                // adds l + condition + r + " " + connector + " ". For example, rows "( PRICE >= 10
                // AND" and "NAME contains x )" give "(PRICE >= 10 AND NAME LIKE '%x%')  ".
                if (i == num - 1)
                {
                    a = "";
                }
                if (PblcVar.ComputeType.Equals("Mysql") || PblcVar.ComputeType.Equals("SqlServer") || PblcVar.ComputeType.Equals("Oracle"))
                {
                    str = str + l + GetWhereStr(c, f, v) + r + " " + a + " ";
                }
                else if (PblcVar.ComputeType.Equals("FolderPath"))
                {
                    str = str + l + GetWhereStr_FolderPath(c, f, v, TBName, rd, pb) + r + " " + a + " ";
                }
            }
            int dre = 0;
            if (PblcVar.ComputeType.Equals("Mysql") || PblcVar.ComputeType.Equals("SqlServer") || PblcVar.ComputeType.Equals("Oracle"))
            {
                // str is empty only when no row has anything filled in, because every processed
                // row appends at least two spaces; that case asks before deleting every row of the
                // table.
                if (str.Length == 0)
                {
                    if (MessageBox.Show("继续执行将清空整张表，是否继续？", "清空表", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        pb.Strsql = "DELETE FROM " + TBName;
                    }
                    else
                    {
                        Process.Text = "";
                        return;
                    }
                }
                else
                {
                    pb.Strsql = "DELETE FROM " + TBName + " WHERE " + str;
                }
                // The value returned by UpdateDB is shown later as the number of deleted records.
                dre = pb.UpdateDB(pb.Strsql, "", "");
            }
            else if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                if (str.Length == 0)
                {
                    // Answering No returns before any file is read or written.
                    if (MessageBox.Show("继续执行将清空整张表，是否继续？", "清空表", MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        return;
                    }
                }
                // The output name keeps the input name minus its last four characters, then adds
                // "_", three characters from pb.RandomStr and ".csv", or ".txt" for any other
                // extension; for example, "orders.csv" becomes "orders_" + three characters +
                // ".csv".
                string art = TBName.Trim();
                if (art.ToUpper().EndsWith(".CSV"))
                {
                    art = art.Substring(0, art.Length - 4) + "_" + pb.RandomStr(3) + ".csv";
                }
                else
                {
                    art = art.Substring(0, art.Length - 4) + "_" + pb.RandomStr(3) + ".txt";
                }
                string FilePath = PblcVar.Folder;
                // trecs is the total record count, used for the progress percentage and, when the
                // whole file is cleared, as the deleted count.
                int trecs = rd.CountTB(PblcVar.Folder + TBName);
                int per = 0;
                string ps = this.Text;
                bool hc = true;
                int tint = 0;
                DataTable dt = rd.CSVTODatatable3(PblcVar.Folder + TBName, 0, pb.CsvEncoding());

                // GetBatchDt turns the sample table into a batch size. The first read tries twice
                // that size and keeps the doubled size if it works; if not, it retries at the base
                // size. A second failure halves ReadBatch.BatchMultiplier, releases the reader and
                // asks the user to try again.
                int lines = pb.GetBatchDt(dt);
                try
                {
                    // Only this first read passes true; every later read in the loop passes false,
                    // and CloseRead ends the sequence.
                    dt = ReadBatch.CSVBatchTODT(PblcVar.Folder + TBName, lines * 2, pb.CsvEncoding(), true);
                    lines = lines * 2;
                }
                catch (Exception)
                {
                    try
                    {
                        dt = ReadBatch.CSVBatchTODT(FilePath + TBName, lines, pb.CsvEncoding(), true);
                    }
                    catch (Exception ex2)
                    {
                        ReadBatch.BatchMultiplier = ReadBatch.BatchMultiplier * 0.5;
                        ReadBatch.CloseRead();
                        MessageBox.Show(ex2.Message + "\n数据加载失败，程序已自动降低了加载容量，请再次尝试删除记录！");
                        return;
                    }
                }
                // Each pass filters one batch, writes what is kept, and reads the next; the loop
                // ends when a read returns no rows.
                while (dt.Rows.Count > 0)
                {
                    ComboBox cbbox = null;
                    ComboBox cbox = null;
                    // For every row whose condition contains "大于" or "小于" (the four ordering
                    // labels), that column is rebuilt through DtColTypeChange under a temporary
                    // name. The original is then removed and the new column renamed back, so the
                    // filter text still finds it by its original name.
                    for (int r = 0; r < num; r++)
                    {
                        for (int i = 0; i <= 5; i++)
                        {
                            Control ctl = tableLayoutPanel.Controls[r * 6 + i];
                            switch (tableLayoutPanel.GetColumn(ctl))
                            {
                                case 2:
                                    cbbox = (ComboBox)ctl;
                                    break;
                                case 1:
                                    cbox = (ComboBox)ctl;
                                    break;
                                default:
                                    break;
                            }
                        }
                        if (cbbox != null && cbox != null && (cbbox.Text.Contains("大于") || cbbox.Text.Contains("小于")))
                        {
                            dt = PelnoVia.DataTableQuery.DtColTypeChange(dt, cbox.Text, "_temp_" + cbox.Text);
                            dt.Columns.Remove(dt.Columns[cbox.Text]);
                            dt.Columns["_temp_" + cbox.Text].ColumnName = cbox.Text;
                        }
                    }
                    // With no filter, every row of the batch is dropped.
                    if (str.Length == 0)
                    {
                        dt.Clear();
                    }
                    else
                    {
                        tint = tint + dt.Rows.Count;
                        // Select keeps rows that do not match the filter, and these are copied
                        // into a table with the same schema. tint adds the batch size and
                        // subtracts the kept count; for example, 1000 read and 970 kept adds 30
                        // deleted.
                        DataRow[] drs = dt.Select("NOT (" + str + ")");
                        System.Data.DataTable woek = dt.Clone();
                        for (int i = 0; i < drs.Length; i++)
                        {
                            woek.ImportRow(drs[i]);
                        }
                        dt = woek;
                        tint = tint - dt.Rows.Count;
                    }
                    // hc marks the first batch: only that write calls SaveDataTable without the
                    // false argument, and every later batch passes false.
                    if (hc)
                    {
                        PelnoVia.DataTrans.SaveDataTable(dt, TBName, art);
                        hc = false;
                    }
                    else
                    {
                        PelnoVia.DataTrans.SaveDataTable(dt, TBName, art, false);
                    }
                    per += 1;
                    // Estimated rows done = batches × batch size × BatchMultiplier, capped at
                    // trecs. For example, 3 batches of 2000 with multiplier 1 against 5000 records
                    // gives 6000, capped to 5000, so "100.00%".
                    decimal prog = Convert.ToDecimal(per * lines * ReadBatch.BatchMultiplier);
                    if (prog > trecs)
                    {
                        prog = trecs;
                    }
                    // Progress is appended to the title saved in ps, so the title does not grow
                    // from one batch to the next.
                    this.Text = ps + "-" + (prog / trecs).ToString("0.00%");
                    Application.DoEvents();
                    dt = ReadBatch.CSVBatchTODT(FilePath + TBName, lines, pb.CsvEncoding(), false);
                }
                if (str.Length == 0)
                {
                    dre = trecs;
                }
                else
                {
                    dre = tint;
                }
                ReadBatch.CloseRead();

                // Yes replaces the original file with the new one by deleting it and renaming; No
                // leaves both and passes a TABLE_NAME filter for the new file to
                // PblcDBOPT.GetTables.
                if (MessageBox.Show("已经将修改后的数据存于表" + art + "中，是否替换原表？", "为尊重原数据友情提醒", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    if (File.Exists(FilePath + TBName))
                    {
                        File.Delete(FilePath + TBName);
                    }
                    File.Move(FilePath + art, FilePath + TBName);
                }
                else
                {
                    PblcDBOPT.GetTables("AND TABLE_NAME ='" + art + "'");
                }
                // Restores the batch multiplier from the "BatchParam" setting, undoing any halving
                // done on a failed load.
                ReadBatch.BatchMultiplier = System.Convert.ToDouble(ConfigMethod.GetAppsetting("BatchParam"));
            }
            Process.Text = "DONE！已经删除了" + dre + "条记录";
            // The filter text and table name are saved only when this point is reached, so
            // cancelled or failed runs leave the last saved filter unchanged.
            ConfigMethod.ReviseAppsetting("DelRecordWhere", str, true);
            ConfigMethod.ReviseAppsetting("DelRecordTB", TBName, true);
        }
        /// <summary>
        /// Builds one row's DataTable.Select expression for folder sources. Single quotes in the
        /// value are doubled so they stay inside the quoted literal. The column counts as numeric
        /// only when every value returned by CSVTODatatable5 (called with 1000) matches the number
        /// pattern; an empty sample also leaves it numeric.
        /// </summary>
        internal static string GetWhereStr_FolderPath(string ChooseStr, string FieldStr, string TextStr, string TBName, ReadData rd, Pblc pb)
        {
            TextStr = TextStr.Replace("'", "''");
            DataTable dt = rd.CSVTODatatable5(PblcVar.Folder + TBName, FieldStr, 1000, pb.CsvEncoding());
            bool isnumb = true;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (!Regex.IsMatch(dt.Rows[i][0].ToString(), @"^[+-]?(([0-9]+$)|([0-9]+\.[0-9]*$)|(\.[0-9]+$))"))
                {
                    isnumb = false;
                    break;
                }
            }

            string func = "";
            switch (ChooseStr)
            {
                case ("等于"):
                    func = FieldStr + " = '" + TextStr + "'";
                    break;
                case ("不等于"):
                    func = FieldStr + " <> '" + TextStr + "'";
                    break;
                case ("大于"):
                    // Ordering comparisons use a bare number only when both the column and the
                    // typed value are numeric: "10" on a numeric column gives "PRICE > 10",
                    // otherwise "PRICE > '10'". Equal and not-equal are always quoted.
                    if (isnumb && IsNumericLiteral(TextStr))
                    {
                        func = FieldStr + " > " + TextStr + "";
                    }
                    else
                    {
                        func = FieldStr + " > '" + TextStr + "'";
                    }
                    break;
                case ("大于或等于"):
                    if (isnumb && IsNumericLiteral(TextStr))
                    {
                        func = FieldStr + " >= " + TextStr + "";
                    }
                    else
                    {
                        func = FieldStr + " >= '" + TextStr + "'";
                    }
                    break;
                case ("小于"):
                    if (isnumb && IsNumericLiteral(TextStr))
                    {
                        func = FieldStr + " < " + TextStr + "";
                    }
                    else
                    {
                        func = FieldStr + " < '" + TextStr + "'";
                    }
                    break;
                case ("小于或等于"):
                    if (isnumb && IsNumericLiteral(TextStr))
                    {
                        func = FieldStr + " <= " + TextStr + "";
                    }
                    else
                    {
                        func = FieldStr + " <= '" + TextStr + "'";
                    }
                    break;
                // Starts with, ends with and contains put % after, before or around the value; the
                // NOT forms are wrapped in their own parentheses. An unknown label returns "".
                case ("开头是"):
                    func = FieldStr + " LIKE '" + TextStr + "%'";
                    break;
                case ("开头不是"):
                    func = "(NOT " + FieldStr + " LIKE '" + TextStr + "%')";
                    break;
                case ("结尾是"):
                    func = FieldStr + " LIKE '%" + TextStr + "'";
                    break;
                case ("结尾不是"):
                    func = "(NOT " + FieldStr + " LIKE '%" + TextStr + "')";
                    break;
                case ("包含"):
                    func = FieldStr + " LIKE '%" + TextStr + "%'";
                    break;
                case ("不包含"):
                    func = "(NOT " + FieldStr + " LIKE '%" + TextStr + "%')";
                    break;
                default:
                    break;
            }
            return func;
        }
        /// <summary>
        /// Builds one row's SQL condition for database sources. The column's DATA_TYPE is looked up
        /// first: MySQL and SQL Server filter by schema or catalog pb.sDatabase, while Oracle reads
        /// user_tab_cols. If several rows come back, the last one's type is kept; if none do, type
        /// stays "" and only the value decides quoting.
        /// </summary>
        private string GetWhereStr(string ChooseStr, string FieldStr, string TextStr)   //filter (条件词  字段名  检索词)
        {
            TextStr = TextStr.Replace("'", "''");
            string filter = "";
            string type = "";

            if (PblcVar.ComputeType.Equals("Mysql"))
            {
                pb.Strsql = "SELECT DATA_TYPE FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_SCHEMA = '" + pb.sDatabase + "' AND TABLE_NAME ='" + TBName + "' AND COLUMN_NAME = '" + FieldStr + "'";
            }
            else if (PblcVar.ComputeType.Equals("SqlServer"))
            {
                pb.Strsql = "SELECT DATA_TYPE FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_CATALOG = '" + pb.sDatabase + "' AND TABLE_NAME ='" + TBName + "' AND COLUMN_NAME = '" + FieldStr + "'";
            }
            else if (PblcVar.ComputeType.Equals("Oracle"))
            {
                pb.Strsql = "SELECT DATA_TYPE FROM user_tab_cols WHERE TABLE_NAME ='" + TBName + "' AND COLUMN_NAME = '" + FieldStr + "'";
            }
            DataTable dt = pb.GetData(pb.Strsql, "", "");
            pb.rs = PelnoVia.DataTableQuery.DataTableToRecordset(dt);
            while (!pb.rs.EOF)
            {
                type = (string)pb.rs.Fields[0].Value;
                pb.rs.MoveNext();
            }
            pb.CloseOdbc();
            type = type.ToUpper();
            switch (ChooseStr)
            {
                case ("等于"):
                    if (PblcVar.ComputeType.Equals("FolderPath"))
                    {
                        filter = FieldStr + " = '" + TextStr + "'";
                        break;
                    }
                    else
                    {
                        // A value is quoted when the type contains "CHAR" or the text is not a
                        // plain number: an INT column with "10" gives "PRICE = 10", and a VARCHAR
                        // column with "10" gives "PRICE = '10'". Not-equal is written as "!=" on
                        // this path.
                        if (type.Contains("CHAR") || !IsNumericLiteral(TextStr))
                        {
                            filter = FieldStr + " = '" + TextStr + "'";
                            break;
                        }
                        else
                        {
                            filter = FieldStr + " = " + TextStr + "";
                            break;
                        }
                    }
                case ("不等于"):
                    if (PblcVar.ComputeType.Equals("FolderPath"))
                    {
                        filter = FieldStr + " <> '" + TextStr + "'";
                        break;
                    }
                    else
                    {
                        if (type.Contains("CHAR") || !IsNumericLiteral(TextStr))
                        {
                            filter = FieldStr + " != '" + TextStr + "'";
                            break;
                        }
                        else
                        {
                            filter = FieldStr + " != " + TextStr + "";
                            break;
                        }
                    }
                case ("大于"):
                    if (type.Contains("CHAR") || !IsNumericLiteral(TextStr))
                    {
                        filter = FieldStr + " > '" + TextStr + "'";
                        break;
                    }
                    else
                    {
                        filter = FieldStr + " > " + TextStr + "";
                        break;
                    }
                case ("大于或等于"):
                    if (type.Contains("CHAR") || !IsNumericLiteral(TextStr))
                    {
                        filter = FieldStr + " >= '" + TextStr + "'";
                        break;
                    }
                    else
                    {
                        filter = FieldStr + " >= " + TextStr + "";
                        break;
                    }
                case ("小于"):
                    if (type.Contains("CHAR") || !IsNumericLiteral(TextStr))
                    {
                        filter = FieldStr + " < '" + TextStr + "'";
                        break;
                    }
                    else
                    {
                        filter = FieldStr + " < " + TextStr + "";
                        break;
                    }
                case ("小于或等于"):
                    if (type.Contains("CHAR") || !IsNumericLiteral(TextStr))
                    {
                        filter = FieldStr + " <= '" + TextStr + "'";
                        break;
                    }
                    else
                    {
                        filter = FieldStr + " <= " + TextStr + "";
                        break;
                    }
                case ("开头是"):
                    filter = FieldStr + " LIKE '" + TextStr + "%'";
                    break;
                case ("开头不是"):
                    filter = "(NOT " + FieldStr + " LIKE '" + TextStr + "%')";
                    break;
                case ("结尾是"):
                    filter = FieldStr + " LIKE '%" + TextStr + "'";
                    break;
                case ("结尾不是"):
                    filter = "(NOT " + FieldStr + " LIKE '%" + TextStr + "')";
                    break;
                case ("包含"):
                    filter = FieldStr + " LIKE '%" + TextStr + "%'";
                    break;
                case ("不包含"):
                    filter = "(NOT " + FieldStr + " LIKE '%" + TextStr + "%')";
                    break;
                default:
                    break;
            }
            return filter;
        }
        /// <summary>
        /// True when the trimmed text is an optional sign followed by digits, digits with a point
        /// and optional decimals, or a point followed by digits; "+12", "3." and ".5" pass, while
        /// "", "1e5" and "1,000" fail. The \z anchor rejects a trailing newline, which $ would
        /// accept.
        /// </summary>
        internal static bool IsNumericLiteral(string TextStr)
        {
            return Regex.IsMatch(TextStr.Trim(), @"^[+-]?(([0-9]+)|([0-9]+\.[0-9]*)|(\.[0-9]+))\z");
        }
        /// <summary>
        /// Scans rows from the bottom up and returns the 1-based count up to the last row with any
        /// filled cell, or 0 when all rows are blank. For example, with CurrentRow 4 and only rows
        /// 0 and 1 filled, it returns 2.
        /// </summary>
        internal static int GetLastRow(TableLayoutPanel tableLayoutPanel, int CurrentRow)
        {
            for (int i = CurrentRow - 1; i >= 0; i--)
            {
                CheckBox boxleft = null;
                ComboBox field = null;
                ComboBox condit = null;
                ComboBox value = null;
                CheckBox boxright = null;
                ComboBox comb = null;
                for (int j = 0; j <= 5; j++)
                {
                    Control ctl = tableLayoutPanel.Controls[i * 6 + j];
                    switch (tableLayoutPanel.GetColumn(ctl))
                    {
                        case (0):
                            boxleft = (CheckBox)ctl;
                            break;
                        case (1):
                            field = (ComboBox)ctl;
                            break;
                        case (2):
                            condit = (ComboBox)ctl;
                            break;
                        case (3):
                            value = (ComboBox)ctl;
                            break;
                        case (4):
                            boxright = (CheckBox)ctl;
                            break;
                        case (5):
                            comb = (ComboBox)ctl;
                            break;
                        default:
                            break;
                    }
                }
                if (boxleft.Checked || field.Text.Length > 0 || condit.Text.Length > 0 || value.Text.Length > 0 || boxright.Checked || comb.Text.Length > 0)
                {
                    return i + 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// Checks parentheses, then completeness, showing a message and returning false at the
        /// first problem.
        /// </summary>
        internal static bool TestRegular(TableLayoutPanel tableLayoutPanel, int CurrentRow)
        {
            int num = GetLastRow(tableLayoutPanel, CurrentRow);
            //包含的括号相同
            bool chk = false;
            for (int i = 0; i < num; i++)
            {
                CheckBox boxleft = null;
                CheckBox boxright = null;
                for (int j = 0; j <= 5; j++)
                {
                    Control ctl = tableLayoutPanel.Controls[i * 6 + j];
                    switch (tableLayoutPanel.GetColumn(ctl))
                    {
                        case (0):
                            boxleft = (CheckBox)ctl;
                            break;
                        case (4):
                            boxright = (CheckBox)ctl;
                            break;
                        default:
                            break;
                    }
                }
                // A row with "(" starts a group, even if ")" is checked too. A row with only ")"
                // outside a group is rejected.
                CheckBox c = new CheckBox();
                if (boxleft.Checked)
                {
                    c = boxleft;
                }
                else if (boxright.Checked)
                {
                    c = boxright;
                }
                if (c == boxright)
                {
                    MessageBox.Show("括号不对称", "括号对称", MessageBoxButtons.OK);
                    return false;
                }
                else if (c == boxleft)
                {
                    // From the opening row onward, another "(" before a ")" is rejected, so groups
                    // cannot nest. The first ")" closes the group, and the scan resumes after that
                    // row. An opening row that also has ")" closes its own group. For example,
                    // "(", blank, ")" passes, while "(", "(" fails.
                    for (int k = i; k < num; k++)
                    {
                        for (int j = 0; j <= 5; j++)
                        {
                            Control ctl = tableLayoutPanel.Controls[k * 6 + j];
                            switch (tableLayoutPanel.GetColumn(ctl))
                            {
                                case (0):
                                    boxleft = (CheckBox)ctl;
                                    break;
                                case (4):
                                    boxright = (CheckBox)ctl;
                                    break;
                                default:
                                    break;
                            }
                        }
                        if (boxleft.Checked && k > i)
                        {
                            MessageBox.Show("括号不对称", "括号对称", MessageBoxButtons.OK);
                            return false;
                        }
                        else if (boxright.Checked)
                        {
                            i = k;
                            chk = true;
                            break;
                        }
                    }
                    if (!chk)
                    {
                        MessageBox.Show("括号不对称", "括号对称", MessageBoxButtons.OK);
                        return false;
                    }
                    chk = false;
                }
            }

            //删除条件信息完整
            for (int i = 0; i < num; i++)
            {
                ComboBox field = null;
                ComboBox condit = null;
                ComboBox value = null;
                ComboBox comb = null;
                for (int j = 0; j <= 5; j++)
                {
                    Control ctl = tableLayoutPanel.Controls[i * 6 + j];
                    switch (tableLayoutPanel.GetColumn(ctl))
                    {
                        case (1):
                            field = (ComboBox)ctl;
                            break;
                        case (2):
                            condit = (ComboBox)ctl;
                            break;
                        case (3):
                            value = (ComboBox)ctl;
                            break;
                        case (5):
                            comb = (ComboBox)ctl;
                            break;
                        default:
                            break;
                    }
                }
                // Field and condition are required on every counted row, and the connector on
                // every row except the last.
                if (field.Text.Length == 0)
                {
                    MessageBox.Show("条件填写不完整", "条件完整", MessageBoxButtons.OK);
                    return false;
                }
                if (condit.Text.Length == 0)
                {
                    MessageBox.Show("条件填写不完整", "条件完整", MessageBoxButtons.OK);
                    return false;
                }
                // The value may be empty only for labels containing "等于", which covers equal, not
                // equal, at least and at most.
                if (!condit.Text.Contains("等于") && value.Text.Length == 0)
                {
                    MessageBox.Show("条件填写不完整", "条件完整", MessageBoxButtons.OK);
                    return false;
                }
                if (i < num - 1 && comb.Text.Length == 0)
                {
                    MessageBox.Show("条件填写不完整", "条件完整", MessageBoxButtons.OK);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Subclasses a window so every message it receives first re-applies ShowScrollBar with the
        /// stored bar and show values, then gets default handling; this keeps the scroll bar in the
        /// forced state even after the panel would show it again.
        /// </summary>
        private sealed class SubWindow : NativeWindow
        {
            private int m_Horz;
            private int m_Show;
            public SubWindow(int p_Horz, int p_Show)
            {
                this.m_Horz = p_Horz;
                this.m_Show = p_Show;
            }
            protected override void WndProc(ref Message m_Msg)
            {
                DelRecord.ShowScrollBar(m_Msg.HWnd, m_Horz, m_Show);
                base.WndProc(ref m_Msg);
            }
        }

        /// <summary>
        /// Win32 ShowScrollBar: with the arguments used here, bar 0 is the horizontal bar and show
        /// 0 hides it.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern int ShowScrollBar(IntPtr hWnd, int bar, int show);
        /// <summary>
        /// Attaches a SubWindow to the panel's handle so that the panel's horizontal scroll bar
        /// stays hidden.
        /// </summary>
        private static void SetScrollBar(IntPtr p_ControlHandle, int p_Horz, int p_Show)
        {
            SubWindow l_NativeWindow = new SubWindow(p_Horz, p_Show);
            l_NativeWindow.AssignHandle(p_ControlHandle);
        }

        private void DelRecord_Resize(object sender, EventArgs e)
        {
            if (this.kj)
            {
                // Keeps the form between its load size and 130% of it. For example, a load width
                // of 632 allows up to 822, since 632 × 1.3 = 821.6 and Convert.ToInt32 rounds it.
                if (this.Height > this.hgt * 1.3)
                {
                    this.Height = Convert.ToInt32(this.hgt * 1.3);     //设置窗口最大高度
                }
                if (this.Width > this.wid * 1.3)
                {
                    this.Width = Convert.ToInt32(this.wid * 1.3);       //设置窗口最大宽
                }

                if (this.Height < this.hgt)
                {
                    this.Height = this.hgt;       //设置窗口最小高度
                }
                if (this.Width < this.wid)
                {
                    this.Width = this.wid;     //设置窗口最小宽
                }
            }
        }
    }
}
