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
            Condition.Items.AddRange(DelRecord.GetList());
            Combination.Items.AddRange(new string[] {
     "AND",
     "OR",
     ""});
            Fields.Items.AddRange(li.ToArray());
        }
        private void Fields_SelectedIndexChanged(object sender, EventArgs e)
        {
            DelRecord.FieldValues((ComboBox)sender, tableLayoutPanel, TBName, pb, rd, PblcDBOPT.QuoteName);
        }

        private void AddRule_Click(object sender, EventArgs e)
        {
            DelRecord.AddControls(tableLayoutPanel, ref CurrentRow, li, Fields_SelectedIndexChanged);
        }
        private void DelRule_Click(object sender, EventArgs e)
        {
            DelRecord.DelLastRule(tableLayoutPanel, ref CurrentRow);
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
            if (!DelRecord.TestRegular(tableLayoutPanel, CurrentRow))
            {
                return;
            }
            string nv = NewValue.Text;
            Process.Text = "正在根据条件修改记录 ... ";
            Application.DoEvents();
            int num = DelRecord.GetLastRow(tableLayoutPanel, CurrentRow);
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
                    str = str + l + GetRecordst.GetWhereStr(c, f, v, ParamValue(colTypes.ContainsKey(f) ? colTypes[f] : "", v, false), ps) + r + " " + a + " ";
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
                    DataRow[] drs = SelectRows(dt, str, NumberFields(num));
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
                string mark = PblcDBOPT.ParamMark("p" + ps.Count / 2);
                ps.Add(mark.TrimStart(':'));
                ps.Add(ParamValue(type, nv, true));
                pb.Strsql = "UPDATE " + PblcDBOPT.QuoteName(TBName) + " SET " + PblcDBOPT.QuoteName(fld) + " = " + mark + (str.Length > 0 ? " WHERE " + str : "");
                try
                {
                    dre = PblcDBOPT.ExecParams(pb.Strsql, ps.ToArray());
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
        internal static object ParamValue(string type, string text, bool nullIfEmpty)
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

        /// <summary>
        /// dt 中符合筛选条件 str（DataTable 的筛选表达式，"" 为全部）的行；numFlds 中的字段按数值比较：用数值副本列筛选，原列的文本不变。
        /// </summary>
        internal static DataRow[] SelectRows(DataTable dt, string str, IEnumerable<string> numFlds)
        {
            if (str.Length == 0)
            {
                return dt.Select();
            }
            DataTable work = dt.Copy();
            foreach (string cf in numFlds)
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
            DataRow[] drs = new DataRow[hits.Length];
            for (int k = 0; k < hits.Length; k++)
            {
                drs[k] = dt.Rows[(int)hits[k]["_row_"]];
            }
            return drs;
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
