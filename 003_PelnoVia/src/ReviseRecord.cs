using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace PelnoVia
{
    /// <summary>
    /// 修改记录：将表 TBName 中符合筛选条件的记录的指定字段值替换成指定的值。
    /// 条件的填写与删除记录（DelRecord）相同；数据库中执行 UPDATE（值作为参数传入），
    /// 文件夹模式下按批改写文件，存于新表后询问是否替换原表。
    /// </summary>
    public partial class ReviseRecord : Form
    {
        Pblc pb = new Pblc();
        ReadData rd = new ReadData();
        public string TBName;
        int CurrentRow = 1;
        List<string> li = new List<string>();
        // 数据库中各字段的数据类型（大写）
        Dictionary<string, string> colTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public ReviseRecord()
        {
            InitializeComponent();
        }
        int wid;
        int hgt;
        bool kj;

        private void ReviseRecord_Load(object sender, EventArgs e)
        {
            wid = this.Width;     //初始化窗口宽
            hgt = this.Height;     //初始化窗口高度

            kj = true;
            DataTable dt;
            if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                dt = rd.CSVTODatatable3(PblcVar.Folder + TBName, 0, pb.CsvEncoding());
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    li.Add(dt.Columns[i].ColumnName);
                }
            }
            else
            {
                if (PblcVar.ComputeType.Equals("Mysql"))
                {
                    dt = PblcDBOPT.QueryParams("SELECT COLUMN_NAME, DATA_TYPE FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = @tb ORDER BY ORDINAL_POSITION", "@tb", TBName);
                }
                else if (PblcVar.ComputeType.Equals("SqlServer"))
                {
                    dt = PblcDBOPT.QueryParams("SELECT COLUMN_NAME, DATA_TYPE FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @tb ORDER BY ORDINAL_POSITION", "@tb", TBName);
                }
                else
                {
                    dt = PblcDBOPT.QueryParams("SELECT COLUMN_NAME, DATA_TYPE FROM USER_TAB_COLUMNS WHERE TABLE_NAME = :tb ORDER BY COLUMN_ID", "tb", TBName);
                }
                foreach (DataRow r in dt.Rows)
                {
                    li.Add(Convert.ToString(r[0]));
                    colTypes[Convert.ToString(r[0])] = Convert.ToString(r[1]).ToUpper();
                }
            }
            ReviseField.Items.AddRange(li.ToArray());
            li.Add("");

            int CenterWidth = System.Windows.Forms.SystemInformation.WorkingArea.Width / 2;
            int CenterHeight = System.Windows.Forms.SystemInformation.WorkingArea.Height / 2;
            this.Top = CenterHeight - this.Height / 2;
            this.Left = CenterWidth - this.Width / 2;

            this.Text = "修改记录-" + TBName;
            Condition.Items.AddRange(GetList());
            Combination.Items.AddRange(new string[] {
     "AND",
     "OR",
     ""});
            Fields.Items.AddRange(li.ToArray());
        }
        private string[] GetList()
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
            ComboBox cbbox = (ComboBox)sender;
            string cstr = cbbox.Text;
            if (cstr.Length == 0)
            {
                return;
            }
            List<string> lst = new List<string>();
            if (PblcVar.ComputeType.Equals("Mysql"))
            {
                pb.Strsql = "SELECT DISTINCT(" + PblcDBOPT.QuoteName(cstr) + ") FROM " + PblcDBOPT.QuoteName(TBName) + " LIMIT 100";
                DataTable dt1 = pb.GetData(pb.Strsql, "", "");
                pb.rs = (ADODB.Recordset)PelnoVia.DataTableQuery.DataTableToRecordset(dt1);
                while (!pb.rs.EOF)
                {
                    lst.Add(Convert.ToString(pb.rs.Fields[0].Value));
                    pb.rs.MoveNext();
                }
            }
            else if (PblcVar.ComputeType.Equals("SqlServer"))
            {
                pb.Strsql = "SELECT TOP 100 * FROM (SELECT DISTINCT(" + PblcDBOPT.QuoteName(cstr) + ") FROM " + PblcDBOPT.QuoteName(TBName) + ") AS TB";
                DataTable dt2 = pb.GetData(pb.Strsql, "", "");
                pb.rs = (ADODB.Recordset)PelnoVia.DataTableQuery.DataTableToRecordset(dt2);
                while (!pb.rs.EOF)
                {
                    lst.Add(Convert.ToString(pb.rs.Fields[0].Value));
                    pb.rs.MoveNext();
                }
            }
            else if (PblcVar.ComputeType.Equals("Oracle"))
            {
                pb.Strsql = "SELECT * FROM (SELECT DISTINCT(" + PblcDBOPT.QuoteName(cstr) + ") FROM " + PblcDBOPT.QuoteName(TBName) + ") TB WHERE ROWNUM <= 100";
                DataTable dt3 = pb.GetData(pb.Strsql, "", "");
                pb.rs = (ADODB.Recordset)PelnoVia.DataTableQuery.DataTableToRecordset(dt3);
                while (!pb.rs.EOF)
                {
                    lst.Add(Convert.ToString(pb.rs.Fields[0].Value));
                    pb.rs.MoveNext();
                }
            }
            else if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                DataTable dt4 = rd.CSVTODatatable5(PblcVar.Folder + TBName, cstr, 500, pb.CsvEncoding());
                for (int i = 0; i < dt4.Rows.Count; i++)
                {
                    lst.Add(dt4.Rows[i][0].ToString());
                }
            }
            pb.CloseOdbc();
            ComboBox cbbo = null;
            int crow = (int)tableLayoutPanel.GetRow(cbbox);
            for (int i = 0; i <= 5; i++)
            {
                Control ctl = tableLayoutPanel.Controls[crow * 6 + i];
                if ((int)tableLayoutPanel.GetColumn(ctl) == 3)
                {
                    cbbo = (ComboBox)ctl;
                    break;
                }
            }

            cbbo.Items.Clear();
            cbbo.Items.AddRange(lst.ToArray());
        }

        private void AddRule_Click(object sender, EventArgs e)
        {
            AddControls();
        }
        private void AddControls()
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
            if (CurrentRow > 0)
            {
                for (int i = tableLayoutPanel.ColumnCount - 1; i >= 0; i--)
                {
                    tableLayoutPanel.Controls.RemoveAt(6 * (CurrentRow - 1) + i);
                }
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

        private void BeginRevise_Click(object sender, EventArgs e)
        {
            string fld = ReviseField.Text;
            if (fld.Length == 0)
            {
                MessageBox.Show("请选择待修改的字段", "选择字段", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (!TestRegular())
            {
                return;
            }
            string nv = NewValue.Text;
            Process.Text = "正在根据条件修改记录 ... ";
            Application.DoEvents();
            int num = GetLastRow();
            string str = "";
            List<object> ps = new List<object>();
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
                if (i == num - 1)
                {
                    a = "";
                }
                if (PblcVar.ComputeType.Equals("FolderPath"))
                {
                    str = str + l + DelRecord.GetWhereStr_FolderPath(c, f, v, TBName, rd, pb) + r + " " + a + " ";
                }
                else
                {
                    str = str + l + GetWhereParam(c, f, v, ps) + r + " " + a + " ";
                }
            }
            str = str.Trim();
            if (str.Length == 0)
            {
                if (MessageBox.Show("继续执行将修改整张表的记录，是否继续？", "修改整张表", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    Process.Text = "";
                    return;
                }
            }
            int dre = 0;
            if (PblcVar.ComputeType.Equals("FolderPath"))
            {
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
                PblcDBOPT.RewriteCsvTable(TBName, art, dt =>
                {
                    DataRow[] drs;
                    if (str.Length == 0)
                    {
                        drs = dt.Select();
                    }
                    else
                    {
                        // 比较大小的条件按数值比较：用数值副本列筛选，原列的文本不变
                        DataTable work = dt.Copy();
                        foreach (string cf in NumberFields(num))
                        {
                            work = DataTableQuery.DtColTypeChange(work, cf, "_temp_" + cf);
                            work.Columns.Remove(work.Columns[cf]);
                            work.Columns["_temp_" + cf].ColumnName = cf;
                        }
                        work.Columns.Add("_row_", typeof(int));
                        for (int k = 0; k < work.Rows.Count; k++)
                        {
                            work.Rows[k]["_row_"] = k;
                        }
                        DataRow[] hits = work.Select(str);
                        drs = new DataRow[hits.Length];
                        for (int k = 0; k < hits.Length; k++)
                        {
                            drs[k] = dt.Rows[(int)hits[k]["_row_"]];
                        }
                    }
                    foreach (DataRow row in drs)
                    {
                        row[fld] = nv;
                    }
                    dre += drs.Length;
                }, this);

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
            }
            else
            {
                string type = colTypes.ContainsKey(fld) ? colTypes[fld] : "";
                string mark = PblcDBOPT.ParamMark("p" + ps.Count);
                ps.Add(ParamValue(type, nv, true));
                pb.Strsql = "UPDATE " + PblcDBOPT.QuoteName(TBName) + " SET " + PblcDBOPT.QuoteName(fld) + " = " + mark + (str.Length > 0 ? " WHERE " + str : "");
                object[] nameValues = new object[ps.Count * 2];
                for (int i = 0; i < ps.Count; i++)
                {
                    nameValues[2 * i] = PblcDBOPT.ParamMark("p" + i).TrimStart(':');
                    nameValues[2 * i + 1] = ps[i];
                }
                try
                {
                    dre = PblcDBOPT.ExecParams(pb.Strsql, nameValues);
                }
                catch (Exception ex)
                {
                    Process.Text = "";
                    MessageBox.Show(ex.Message, "执行出错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            Process.Text = "DONE！已经修改了" + dre + "条记录";
        }

        // 条件中比较大小（大于、小于……）的字段
        private List<string> NumberFields(int num)
        {
            List<string> lst = new List<string>();
            for (int r = 0; r < num; r++)
            {
                ComboBox cbbox = null;
                ComboBox cbox = null;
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
                if (cbbox != null && cbox != null && (cbbox.Text.Contains("大于") || cbbox.Text.Contains("小于")) && !lst.Contains(cbox.Text))
                {
                    lst.Add(cbox.Text);
                }
            }
            return lst;
        }

        /// <summary>
        /// 参数值：字符类型的字段或非数字的文本按文本传入，数字按数值传入；
        /// nullIfEmpty 时非字符类型字段的空值为 NULL。
        /// </summary>
        private static object ParamValue(string type, string text, bool nullIfEmpty)
        {
            if (!type.Contains("CHAR") && !type.Contains("TEXT") && !type.Contains("CLOB"))
            {
                if (nullIfEmpty && text.Trim().Length == 0)
                {
                    return DBNull.Value;
                }
                if (DelRecord.IsNumericLiteral(text))
                {
                    return decimal.Parse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
                }
            }
            return text;
        }

        /// <summary>一个条件（条件词 字段名 检索词）：检索词作为参数加入 ps，返回带参数标记的条件。</summary>
        private string GetWhereParam(string ChooseStr, string FieldStr, string TextStr, List<object> ps)
        {
            string type = colTypes.ContainsKey(FieldStr) ? colTypes[FieldStr] : "";
            string f = PblcDBOPT.QuoteName(FieldStr);
            string m = PblcDBOPT.ParamMark("p" + ps.Count);
            string filter = "";
            switch (ChooseStr)
            {
                case ("等于"):
                    filter = f + " = " + m;
                    ps.Add(ParamValue(type, TextStr, false));
                    break;
                case ("不等于"):
                    filter = f + " <> " + m;
                    ps.Add(ParamValue(type, TextStr, false));
                    break;
                case ("大于"):
                    filter = f + " > " + m;
                    ps.Add(ParamValue(type, TextStr, false));
                    break;
                case ("大于或等于"):
                    filter = f + " >= " + m;
                    ps.Add(ParamValue(type, TextStr, false));
                    break;
                case ("小于"):
                    filter = f + " < " + m;
                    ps.Add(ParamValue(type, TextStr, false));
                    break;
                case ("小于或等于"):
                    filter = f + " <= " + m;
                    ps.Add(ParamValue(type, TextStr, false));
                    break;
                case ("开头是"):
                    filter = f + " LIKE " + m;
                    ps.Add(TextStr + "%");
                    break;
                case ("开头不是"):
                    filter = "(NOT " + f + " LIKE " + m + ")";
                    ps.Add(TextStr + "%");
                    break;
                case ("结尾是"):
                    filter = f + " LIKE " + m;
                    ps.Add("%" + TextStr);
                    break;
                case ("结尾不是"):
                    filter = "(NOT " + f + " LIKE " + m + ")";
                    ps.Add("%" + TextStr);
                    break;
                case ("包含"):
                    filter = f + " LIKE " + m;
                    ps.Add("%" + TextStr + "%");
                    break;
                case ("不包含"):
                    filter = "(NOT " + f + " LIKE " + m + ")";
                    ps.Add("%" + TextStr + "%");
                    break;
                default:
                    break;
            }
            return filter;
        }
        private int GetLastRow()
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
        private bool TestRegular()
        {
            int num = GetLastRow();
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

        private void ReviseRecord_Resize(object sender, EventArgs e)
        {
            if (this.kj)
            {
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
