using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace PelnoVia
{
    /// <summary>
    /// 选取记录：按条件（与删除记录相同的条件行：括号、字段、条件、值、连接）把表 TBName 中符合条件的记录生成新表。
    /// 数据库中为 CREATE TABLE … SELECT（值作为参数传入）；文件夹模式按批读取文件，把符合条件的行写入新文件。
    /// </summary>
    public partial class GetRecordst : Form
    {
        Pblc pb = new Pblc();
        ReadData rd = new ReadData();
        public string TBName;
        List<string> li = new List<string>();
        // 数据库表各字段的类型，用来决定值按数字还是按文本比较
        Dictionary<string, Type> fldTypes = new Dictionary<string, Type>();
        // 条件行：每行依次为 左括号、字段、条件、值、右括号、连接
        List<Control[]> rules = new List<Control[]>();
        int wid;
        int hgt;
        bool kj;

        public GetRecordst()
        {
            InitializeComponent();
            rules.Add(new Control[] { leftComma, Fields, Condition, Values, rightComma, Combination });
        }

        private void GetRecordst_Load(object sender, EventArgs e)
        {
            wid = this.Width;     //初始化窗口宽
            hgt = this.Height;     //初始化窗口高度
            kj = true;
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
                if (PblcVar.ComputeType.Equals("Mysql"))
                {
                    pb.Strsql = "SELECT * FROM " + PblcDBOPT.QuoteName(TBName) + " LIMIT 0";
                }
                else if (PblcVar.ComputeType.Equals("SqlServer"))
                {
                    pb.Strsql = "SELECT TOP 1 * FROM " + PblcDBOPT.QuoteName(TBName) + " WHERE 1=0";
                }
                else
                {
                    pb.Strsql = "SELECT * FROM " + PblcDBOPT.QuoteName(TBName) + " WHERE 1 = 0";
                }
                DataTable dt = pb.GetData(pb.Strsql, "", "");
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    li.Add(dt.Columns[i].ColumnName);
                    fldTypes[dt.Columns[i].ColumnName] = dt.Columns[i].DataType;
                }
                li.Add("");
            }

            int CenterWidth = System.Windows.Forms.SystemInformation.WorkingArea.Width / 2;
            int CenterHeight = System.Windows.Forms.SystemInformation.WorkingArea.Height / 2;
            this.Top = CenterHeight - this.Height / 2;
            this.Left = CenterWidth - this.Width / 2;

            this.Text = "选取记录-" + TBName;
            Condition.Items.AddRange(DelRecord.GetList());
            Combination.Items.AddRange(new string[] { "AND", "OR", "" });
            Fields.Items.AddRange(li.ToArray());
        }

        //选择字段后，值的下拉列表为该字段的不重复值
        private void Fields_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cbbox = (ComboBox)sender;
            string cstr = cbbox.Text;
            if (cstr.Length == 0)
            {
                return;
            }
            List<string> lst = new List<string>();
            if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                DataTable dt4 = rd.CSVTODatatable5(PblcVar.Folder + TBName, cstr, 500, pb.CsvEncoding());
                for (int i = 0; i < dt4.Rows.Count; i++)
                {
                    lst.Add(dt4.Rows[i][0].ToString());
                }
            }
            else
            {
                string f = PblcDBOPT.QuoteName(cstr);
                string t = PblcDBOPT.QuoteName(TBName);
                if (PblcVar.ComputeType.Equals("Mysql"))
                {
                    pb.Strsql = "SELECT DISTINCT " + f + " FROM " + t + " LIMIT 100";
                }
                else if (PblcVar.ComputeType.Equals("SqlServer"))
                {
                    pb.Strsql = "SELECT DISTINCT TOP 100 " + f + " FROM " + t;
                }
                else
                {
                    pb.Strsql = "SELECT * FROM (SELECT DISTINCT " + f + " FROM " + t + ") TB WHERE ROWNUM <= 100";
                }
                DataTable dt1 = pb.GetData(pb.Strsql, "", "");
                for (int i = 0; i < dt1.Rows.Count; i++)
                {
                    lst.Add(Convert.ToString(dt1.Rows[i][0]));
                }
            }
            foreach (Control[] rule in rules)
            {
                if (rule[1] == cbbox)
                {
                    ComboBox value = (ComboBox)rule[3];
                    value.Items.Clear();
                    value.Items.AddRange(lst.ToArray());
                    break;
                }
            }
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
            boxleft.Text = "(";
            boxright.Text = ")";
            boxleft.Dock = DockStyle.Fill;
            boxright.Dock = DockStyle.Fill;
            field.Dock = DockStyle.Fill;
            value.Dock = DockStyle.Fill;
            condit.Dock = DockStyle.Fill;
            comb.Dock = DockStyle.Fill;
            condit.Items.AddRange(DelRecord.GetList());
            condit.DropDownStyle = ComboBoxStyle.DropDownList;
            comb.Items.AddRange(new string[] { "AND", "OR", "" });
            comb.DropDownStyle = ComboBoxStyle.DropDownList;
            field.Items.AddRange(li.ToArray());
            field.DropDownStyle = ComboBoxStyle.DropDownList;
            field.SelectedIndexChanged += new EventHandler(Fields_SelectedIndexChanged);

            int row = rules.Count;
            //默认增加一行
            if (row > 5)
            {
                tableLayoutPanel.RowCount = row + 1;
                tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 25));
            }
            Control[] rule = new Control[] { boxleft, field, condit, value, boxright, comb };
            for (int j = 0; j < rule.Length; j++)
            {
                tableLayoutPanel.Controls.Add(rule[j], j, row);
            }
            rules.Add(rule);
        }

        private void DelRule_Click(object sender, EventArgs e)
        {
            if (rules.Count > 0)
            {
                foreach (Control ctl in rules[rules.Count - 1])
                {
                    tableLayoutPanel.Controls.Remove(ctl);
                }
                rules.RemoveAt(rules.Count - 1);
                if (rules.Count > 5)
                {
                    tableLayoutPanel.RowStyles.RemoveAt(rules.Count);
                    tableLayoutPanel.RowCount = rules.Count;
                }
            }
        }

        private void ExitMe_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void NewTable_Click(object sender, EventArgs e)
        {
            if (!TestRegular())
            {
                return;
            }
            string str1 = NewTableName.Text.Trim();
            int num = GetLastRow();
            Process.Text = "正在根据条件选取记录 ... ";
            Application.DoEvents();
            if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                NewTable_FolderPath(str1, num);
                return;
            }

            List<object> pars = new List<object>();
            string str = "";
            for (int i = 0; i < num; i++)
            {
                Control[] rule = rules[i];
                string l = ((CheckBox)rule[0]).Checked ? "(" : "";
                string r = ((CheckBox)rule[4]).Checked ? ")" : "";
                string a = i == num - 1 ? "" : rule[5].Text;
                Type t;
                object val = fldTypes.TryGetValue(rule[1].Text, out t) && IsNumericType(t) ? ReviseRecord.ParamValue("", rule[3].Text, false) : rule[3].Text;
                str = str + l + GetWhereStr(rule[2].Text, rule[1].Text, rule[3].Text, val, pars) + r + " " + a + " ";
            }
            str = str.Trim();
            string where = str.Length > 0 ? " WHERE " + str : "";
            string tb = PblcDBOPT.QuoteName(TBName);
            try
            {
                if (PblcVar.ComputeType.Equals("Mysql"))
                {
                    PblcDBOPT.ExecParams("CREATE TABLE " + PblcDBOPT.QuoteName(str1) + " SELECT * FROM " + tb + where, pars.ToArray());
                }
                else if (PblcVar.ComputeType.Equals("SqlServer"))
                {
                    PblcDBOPT.ExecParams("SELECT * INTO " + PblcDBOPT.QuoteName(str1) + " FROM " + tb + where, pars.ToArray());
                }
                else if (PblcVar.ComputeType.Equals("Oracle"))
                {
                    // Oracle 的建表语句不接受参数：先建空表，再插入符合条件的记录
                    str1 = str1.ToUpper();
                    PblcDBOPT.ExecParams("CREATE TABLE " + PblcDBOPT.QuoteName(str1) + " AS SELECT * FROM " + tb + " WHERE 1 = 0");
                    PblcDBOPT.ExecParams("INSERT INTO " + PblcDBOPT.QuoteName(str1) + " SELECT * FROM " + tb + where, pars.ToArray());
                }
            }
            catch (Exception ex)
            {
                Process.Text = "";
                MessageBox.Show(ex.Message, "执行出错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            PblcDBOPT.GetTables(" AND TABLE_NAME ='" + str1 + "'");
            this.Close();
        }

        private void NewTable_FolderPath(string str1, int num)
        {
            string tbName = str1;
            // 没有写扩展名时沿用原表的类型
            if (!str1.ToLower().EndsWith(".csv") && !str1.ToLower().EndsWith(".txt"))
            {
                tbName += TBName.ToLower().EndsWith(".csv") ? ".csv" : ".txt";
            }
            // 大于、小于类条件：字段的值（前1000个不重复值）都是数字且检索值是数字时按数字比较
            HashSet<string> numFlds = new HashSet<string>();
            string str = "";
            for (int i = 0; i < num; i++)
            {
                Control[] rule = rules[i];
                string f = rule[1].Text;
                string c = rule[2].Text;
                string v = rule[3].Text;
                bool numb = false;
                if ((c.Contains("大于") || c.Contains("小于")) && DelRecord.IsNumericLiteral(v))
                {
                    numb = true;
                    DataTable dv = rd.CSVTODatatable5(PblcVar.Folder + TBName, f, 1000, pb.CsvEncoding());
                    for (int k = 0; k < dv.Rows.Count; k++)
                    {
                        if (!DelRecord.IsNumericLiteral(dv.Rows[k][0].ToString()))
                        {
                            numb = false;
                            break;
                        }
                    }
                    if (numb)
                    {
                        numFlds.Add(f);
                    }
                }
                string l = ((CheckBox)rule[0]).Checked ? "(" : "";
                string r = ((CheckBox)rule[4]).Checked ? ")" : "";
                string a = i == num - 1 ? "" : rule[5].Text;
                str = str + l + DelRecord.GetWhereStr_FolderPath(c, f, v, TBName, rd, pb) + r + " " + a + " ";
            }
            str = str.Trim();

            try
            {
                PblcDBOPT.RewriteCsvTable(TBName, tbName, dt =>
                {
                    HashSet<DataRow> hits = new HashSet<DataRow>(ReviseRecord.SelectRows(dt, str, numFlds));
                    foreach (DataRow dr in dt.Select())
                    {
                        if (!hits.Contains(dr))
                        {
                            dt.Rows.Remove(dr);
                        }
                    }
                }, this);
            }
            catch (Exception ex)
            {
                Process.Text = "";
                MessageBox.Show(ex.Message, "执行出错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            PblcDBOPT.GetTables(" AND TABLE_NAME ='" + tbName + "'");
            this.Close();
        }

        // 数据库条件：字段加引号，值作为参数（名称, 值 成对加入 pars）；比较的值为 val，LIKE 类为 TextStr 加通配符
        internal static string GetWhereStr(string ChooseStr, string FieldStr, string TextStr, object val, List<object> pars)
        {
            string col = PblcDBOPT.QuoteName(FieldStr);
            string name = "p" + (pars.Count / 2);
            string p = PblcDBOPT.ParamMark(name);
            string filter = "";
            switch (ChooseStr)
            {
                case ("等于"):
                    filter = col + " = " + p;
                    break;
                case ("不等于"):
                    filter = col + " <> " + p;
                    break;
                case ("大于"):
                    filter = col + " > " + p;
                    break;
                case ("大于或等于"):
                    filter = col + " >= " + p;
                    break;
                case ("小于"):
                    filter = col + " < " + p;
                    break;
                case ("小于或等于"):
                    filter = col + " <= " + p;
                    break;
                case ("开头是"):
                    filter = col + " LIKE " + p;
                    val = TextStr + "%";
                    break;
                case ("开头不是"):
                    filter = "(NOT " + col + " LIKE " + p + ")";
                    val = TextStr + "%";
                    break;
                case ("结尾是"):
                    filter = col + " LIKE " + p;
                    val = "%" + TextStr;
                    break;
                case ("结尾不是"):
                    filter = "(NOT " + col + " LIKE " + p + ")";
                    val = "%" + TextStr;
                    break;
                case ("包含"):
                    filter = col + " LIKE " + p;
                    val = "%" + TextStr + "%";
                    break;
                case ("不包含"):
                    filter = "(NOT " + col + " LIKE " + p + ")";
                    val = "%" + TextStr + "%";
                    break;
                default:
                    return "";
            }
            pars.Add(p.TrimStart(':'));
            pars.Add(val);
            return filter;
        }

        private static bool IsNumericType(Type t)
        {
            return t == typeof(byte) || t == typeof(sbyte) || t == typeof(short) || t == typeof(ushort) || t == typeof(int) || t == typeof(uint)
                || t == typeof(long) || t == typeof(ulong) || t == typeof(float) || t == typeof(double) || t == typeof(decimal);
        }

        // 最后一个填写了内容的条件行数
        private int GetLastRow()
        {
            for (int i = rules.Count - 1; i >= 0; i--)
            {
                Control[] rule = rules[i];
                if (((CheckBox)rule[0]).Checked || rule[1].Text.Length > 0 || rule[2].Text.Length > 0 || rule[3].Text.Length > 0 || ((CheckBox)rule[4]).Checked || rule[5].Text.Length > 0)
                {
                    return i + 1;
                }
            }
            return 0;
        }

        //检查是否符合要求
        private bool TestRegular()
        {
            int num = GetLastRow();
            //包含的括号相同
            bool open = false;
            for (int i = 0; i < num; i++)
            {
                if (((CheckBox)rules[i][0]).Checked)
                {
                    if (open)
                    {
                        MessageBox.Show("括号不对称", "括号对称", MessageBoxButtons.OK);
                        return false;
                    }
                    open = true;
                }
                if (((CheckBox)rules[i][4]).Checked)
                {
                    if (!open)
                    {
                        MessageBox.Show("括号不对称", "括号对称", MessageBoxButtons.OK);
                        return false;
                    }
                    open = false;
                }
            }
            if (open)
            {
                MessageBox.Show("括号不对称", "括号对称", MessageBoxButtons.OK);
                return false;
            }
            //条件信息完整
            for (int i = 0; i < num; i++)
            {
                Control[] rule = rules[i];
                if (rule[1].Text.Length == 0 || rule[2].Text.Length == 0 || (!rule[2].Text.Contains("等于") && rule[3].Text.Length == 0) || (i < num - 1 && rule[5].Text.Length == 0))
                {
                    MessageBox.Show("条件填写不完整", "条件完整", MessageBoxButtons.OK);
                    return false;
                }
            }
            string str = NewTableName.Text.Trim();
            if (str.Length == 0)
            {
                MessageBox.Show("请输入待生成的新表名", "新表名", MessageBoxButtons.OK);
                return false;
            }
            string name = str;
            if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                if (str.ToLower().EndsWith(".csv") || str.ToLower().EndsWith(".txt"))
                {
                    name = str.Substring(0, str.Length - 4);
                }
                else
                {
                    str += TBName.ToLower().EndsWith(".csv") ? ".csv" : ".txt";
                }
            }
            if (!pb.IsRegularWords(name))
            {
                MessageBox.Show("输入的表名只能包含汉子字母数字或下划线", "表名不规范", MessageBoxButtons.OK);
                return false;
            }
            if (pb.IsTablein(str, "", ""))
            {
                MessageBox.Show("数据库中已存在表" + str, "表已存在", MessageBoxButtons.OK);
                return false;
            }
            return true;
        }

        private void GetRecordst_Resize(object sender, EventArgs e)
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
