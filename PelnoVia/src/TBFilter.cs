using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    /// <summary>
    /// 筛选：筛选表 TBName 的记录（未给出时取活动工作表 A1 的表名，即在筛选结果表上选中 D1“筛选”时），
    /// 或 ExcelTable 中的记录。条件为 字段 运算 值，条件之间可以“且”或“或”连接（不限于同一字段；“且”先于“或”结合）。
    /// 结果写入 FilterTable 工作表：A1 表名，B1 记录数，D1“筛选”，E1 条件；第2行为标题，第3行起为记录。
    /// 数据库中的值作为参数传入；文件夹中的表与 ExcelTable 在内存中筛选。
    /// </summary>
    public partial class TBFilter : Form
    {
        public string TBName;
        public DataTable ExcelTable;

        private Pblc pb = new Pblc();
        private ReadData rd = new ReadData();
        private Excel.Application app;

        // 一个条件：与前一条件的连接（"且"/"或"，第一个条件为空）、字段、运算、值
        private class Cond
        {
            public string Link;
            public string Field;
            public string Op;
            public string Value;
            public override string ToString()
            {
                return (Link.Length > 0 ? Link + " " : "") + Field + " " + Op + (NoValue(Op) ? "" : " " + Value);
            }
        }
        private readonly List<Cond> conds = new List<Cond>();

        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private Label label2;
        private Label label3;
        private ComboBox Link;
        private ComboBox Field;
        private ComboBox Operator;
        private TextBox Value;
        private Button AddCond;
        private ListBox Conditions;
        private Button DelCond;
        private Button Filter;
        private Button Cancel;

        public TBFilter()
        {
            app = Globals.ThisAddIn.Application;
            InitializeComponent();
        }

        private static bool NoValue(string op)
        {
            return op.Equals("为空") || op.Equals("不为空");
        }

        private void TBFilter_Load(object sender, EventArgs e)
        {
            int x = SystemInformation.WorkingArea.Width / 2;
            int y = SystemInformation.WorkingArea.Height / 2;
            this.Top = y - this.Height / 2;
            this.Left = x - this.Width / 2;
            List<string> list = new List<string>();
            if (ExcelTable != null)
            {
                foreach (DataColumn c in ExcelTable.Columns) list.Add(c.ColumnName);
                this.Text = "筛选-" + ExcelTable.TableName;
            }
            else
            {
                if (string.IsNullOrEmpty(TBName))
                {
                    Excel.Worksheet sheet = app.ActiveSheet;
                    TBName = PblcDBOPT.GetString(sheet.Cells[1, 1]);
                }
                if (TBName.Length == 0 || !pb.IsTablein(TBName, "", ""))
                {
                    MessageBox.Show("请选择一个待筛选的表！", "选择表", MessageBoxButtons.OK);
                    this.Close();
                    return;
                }
                this.Text = "筛选-" + TBName;
                DataTable dt;
                if (PblcVar.ComputeType.Equals("FolderPath"))
                {
                    dt = rd.CSVTODatatable3(PblcVar.Folder + TBName, 0, pb.CsvEncoding());
                }
                else
                {
                    if (PblcVar.ComputeType.Equals("Mysql")) pb.Strsql = "SELECT * FROM " + TBName + " LIMIT 0";
                    else pb.Strsql = "SELECT * FROM " + TBName + " WHERE 1 = 0";
                    dt = pb.GetData(pb.Strsql, "", "");
                }
                foreach (DataColumn c in dt.Columns) list.Add(c.ColumnName);
            }
            Field.Items.AddRange(list.ToArray());
            if (Field.Items.Count > 0) Field.SelectedIndex = 0;
            Operator.SelectedIndex = 0;
            Link.SelectedIndex = 0;
        }

        private void AddCond_Click(object sender, EventArgs e)
        {
            if (Field.SelectedItem == null)
            {
                MessageBox.Show("请选择字段！", "筛选", MessageBoxButtons.OK);
                return;
            }
            Cond c = new Cond
            {
                Link = conds.Count == 0 ? "" : Link.SelectedItem.ToString(),
                Field = Field.SelectedItem.ToString(),
                Op = Operator.SelectedItem.ToString(),
                Value = Value.Text
            };
            conds.Add(c);
            Conditions.Items.Add(c.ToString());
            Value.Clear();
        }

        private void DelCond_Click(object sender, EventArgs e)
        {
            int i = Conditions.SelectedIndex;
            if (i < 0) i = conds.Count - 1;
            if (i < 0) return;
            conds.RemoveAt(i);
            Conditions.Items.RemoveAt(i);
            // 第一个条件没有连接词
            if (conds.Count > 0 && conds[0].Link.Length > 0)
            {
                conds[0].Link = "";
                Conditions.Items[0] = conds[0].ToString();
            }
        }

        private void Filter_Click(object sender, EventArgs e)
        {
            if (ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/查看表/筛选.mp4", "筛选");
                return;
            }
            if (conds.Count == 0)
            {
                MessageBox.Show("请添加筛选条件！", "筛选", MessageBoxButtons.OK);
                return;
            }
            DataTable rslt;
            try
            {
                if (ExcelTable != null)
                {
                    rslt = FilterInMemory(ExcelTable);
                }
                else if (PblcVar.ComputeType.Equals("FolderPath"))
                {
                    rslt = FilterInMemory(rd.CSVTODatatable2(PblcVar.Folder + TBName, pb.CsvEncoding()));
                }
                else
                {
                    rslt = FilterInDB();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "筛选出错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (rslt == null) return;

            app.ScreenUpdating = false;
            PblcDBOPT.AddTable("FilterTable");
            Excel.Worksheet sheet = app.ActiveSheet;
            sheet.Cells[1, 1].Value = ExcelTable != null ? ExcelTable.TableName : TBName;
            sheet.Cells[1, 2].Value = "共" + rslt.Rows.Count + "条";
            sheet.Cells[1, 4].Value = "筛选";
            sheet.Cells[1, 4].Interior.Color = 6750156;
            sheet.Cells[1, 4].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
            sheet.Cells[1, 5].Value = string.Join(" ", conds.Select(c => c.ToString()));
            DataTableQuery.DTToExcel(rslt, sheet, sheet.Cells[2, 1]);
            sheet.Range[sheet.Cells[2, 1], sheet.Cells[2, Math.Max(1, rslt.Columns.Count)]].Interior.Color = 6750156;
            PblcDBOPT.Adjustcolumns(2);
            app.ScreenUpdating = true;
            // 选中 D1“筛选”时重新打开本窗口
            if (Globals.Ribbons != null && Globals.Ribbons.SqlCelRibbon != null)
            {
                Globals.Ribbons.SqlCelRibbon.FilterSheetEvents(sheet);
            }
        }

        /// <summary>数据库中筛选：SELECT * FROM 表 WHERE (条件)，值作为参数。</summary>
        private DataTable FilterInDB()
        {
            if (!Regex.IsMatch(TBName, @"^[\w.$#]+$")) //表名只允许标识符字符
            {
                MessageBox.Show("表名 " + TBName + " 无效！", "表名无效", MessageBoxButtons.OK);
                return null;
            }
            bool ora = PblcVar.ComputeType.Equals("Oracle");
            StringBuilder where = new StringBuilder();
            List<object> paras = new List<object>();
            for (int i = 0; i < conds.Count; i++)
            {
                Cond c = conds[i];
                if (i > 0) where.Append(c.Link.Equals("或") ? " OR " : " AND ");
                string f = PblcDBOPT.QuoteName(c.Field);
                string p = PblcDBOPT.ParamMark("p" + i);
                object v = c.Value;
                switch (c.Op)
                {
                    case "包含": where.Append(f + " LIKE " + p); v = "%" + c.Value + "%"; break;
                    case "不包含": where.Append(f + " NOT LIKE " + p); v = "%" + c.Value + "%"; break;
                    case "开头是": where.Append(f + " LIKE " + p); v = c.Value + "%"; break;
                    case "结尾是": where.Append(f + " LIKE " + p); v = "%" + c.Value; break;
                    case "为空": where.Append("(" + f + " IS NULL OR " + f + " = '')"); v = null; break;
                    case "不为空": where.Append("(" + f + " IS NOT NULL AND " + f + " <> '')"); v = null; break;
                    default:
                        where.Append(f + " " + c.Op + " " + p);
                        // 大小比较时数值按数值比较
                        if (!c.Op.Equals("=") && !c.Op.Equals("<>") && PblcDBOPT.IsNumeric(c.Value))
                        {
                            v = double.Parse(c.Value.Trim(), CultureInfo.InvariantCulture);
                        }
                        break;
                }
                if (!NoValue(c.Op))
                {
                    paras.Add(ora ? "p" + i : p);
                    paras.Add(v);
                }
            }
            string sql;
            if (PblcVar.ComputeType.Equals("Mysql"))
            {
                sql = "SELECT * FROM " + TBName + " WHERE (" + where + ") LIMIT 1048575";
            }
            else if (PblcVar.ComputeType.Equals("SqlServer"))
            {
                sql = "SELECT TOP 1048575 * FROM " + TBName + " WHERE (" + where + ")";
            }
            else
            {
                sql = "SELECT * FROM " + TBName + " WHERE (" + where + ") AND ROWNUM <= 1048575";
            }
            return PblcDBOPT.QueryParams(sql, paras.ToArray());
        }

        /// <summary>内存中筛选：“且”先结合，“或”连接各组。</summary>
        private DataTable FilterInMemory(DataTable src)
        {
            DataTable rslt = src.Clone();
            foreach (DataRow r in src.Rows)
            {
                bool any = false;
                bool group = true;
                for (int i = 0; i < conds.Count; i++)
                {
                    if (i > 0 && conds[i].Link.Equals("或"))
                    {
                        any = any || group;
                        group = true;
                    }
                    group = group && Match(Convert.ToString(r[conds[i].Field]), conds[i]);
                }
                if (any || group)
                {
                    rslt.ImportRow(r);
                }
            }
            return rslt;
        }

        private static bool Match(string s, Cond c)
        {
            string v = c.Value;
            switch (c.Op)
            {
                case "包含": return s.Contains(v);
                case "不包含": return !s.Contains(v);
                case "开头是": return s.StartsWith(v, StringComparison.Ordinal);
                case "结尾是": return s.EndsWith(v, StringComparison.Ordinal);
                case "为空": return s.Trim().Length == 0;
                case "不为空": return s.Trim().Length > 0;
            }
            int cmp;
            double a, b;
            if (double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out a) && double.TryParse(v.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out b))
            {
                cmp = a.CompareTo(b);
            }
            else
            {
                cmp = string.CompareOrdinal(s, v);
            }
            switch (c.Op)
            {
                case "=": return cmp == 0;
                case "<>": return cmp != 0;
                case ">": return cmp > 0;
                case ">=": return cmp >= 0;
                case "<": return cmp < 0;
                default: return cmp <= 0;
            }
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.Link = new System.Windows.Forms.ComboBox();
            this.Field = new System.Windows.Forms.ComboBox();
            this.Operator = new System.Windows.Forms.ComboBox();
            this.Value = new System.Windows.Forms.TextBox();
            this.AddCond = new System.Windows.Forms.Button();
            this.Conditions = new System.Windows.Forms.ListBox();
            this.DelCond = new System.Windows.Forms.Button();
            this.Filter = new System.Windows.Forms.Button();
            this.Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(66, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.Text = "字段";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(192, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.Text = "运算";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(266, 12);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(17, 12);
            this.label3.Text = "值";
            // 
            // Link
            // 
            this.Link.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Link.Items.AddRange(new object[] { "或", "且" });
            this.Link.Location = new System.Drawing.Point(12, 30);
            this.Link.Name = "Link";
            this.Link.Size = new System.Drawing.Size(48, 20);
            this.Link.TabIndex = 0;
            // 
            // Field
            // 
            this.Field.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Field.Location = new System.Drawing.Point(66, 30);
            this.Field.Name = "Field";
            this.Field.Size = new System.Drawing.Size(120, 20);
            this.Field.TabIndex = 1;
            // 
            // Operator
            // 
            this.Operator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Operator.Items.AddRange(new object[] { "=", "<>", ">", ">=", "<", "<=", "包含", "不包含", "开头是", "结尾是", "为空", "不为空" });
            this.Operator.Location = new System.Drawing.Point(192, 30);
            this.Operator.Name = "Operator";
            this.Operator.Size = new System.Drawing.Size(68, 20);
            this.Operator.TabIndex = 2;
            // 
            // Value
            // 
            this.Value.Location = new System.Drawing.Point(266, 30);
            this.Value.Name = "Value";
            this.Value.Size = new System.Drawing.Size(120, 21);
            this.Value.TabIndex = 3;
            // 
            // AddCond
            // 
            this.AddCond.Location = new System.Drawing.Point(392, 29);
            this.AddCond.Name = "AddCond";
            this.AddCond.Size = new System.Drawing.Size(75, 23);
            this.AddCond.TabIndex = 4;
            this.AddCond.Text = "添加条件";
            this.AddCond.UseVisualStyleBackColor = true;
            this.AddCond.Click += new System.EventHandler(this.AddCond_Click);
            // 
            // Conditions
            // 
            this.Conditions.ItemHeight = 12;
            this.Conditions.Location = new System.Drawing.Point(12, 60);
            this.Conditions.Name = "Conditions";
            this.Conditions.Size = new System.Drawing.Size(374, 112);
            this.Conditions.TabIndex = 5;
            // 
            // DelCond
            // 
            this.DelCond.Location = new System.Drawing.Point(392, 60);
            this.DelCond.Name = "DelCond";
            this.DelCond.Size = new System.Drawing.Size(75, 23);
            this.DelCond.TabIndex = 6;
            this.DelCond.Text = "删除条件";
            this.DelCond.UseVisualStyleBackColor = true;
            this.DelCond.Click += new System.EventHandler(this.DelCond_Click);
            // 
            // Filter
            // 
            this.Filter.Location = new System.Drawing.Point(392, 120);
            this.Filter.Name = "Filter";
            this.Filter.Size = new System.Drawing.Size(75, 23);
            this.Filter.TabIndex = 7;
            this.Filter.Text = "筛 选";
            this.Filter.UseVisualStyleBackColor = true;
            this.Filter.Click += new System.EventHandler(this.Filter_Click);
            // 
            // Cancel
            // 
            this.Cancel.Location = new System.Drawing.Point(392, 149);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(75, 23);
            this.Cancel.TabIndex = 8;
            this.Cancel.Text = "关 闭";
            this.Cancel.UseVisualStyleBackColor = true;
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // TBFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancel;
            this.ClientSize = new System.Drawing.Size(479, 184);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.Filter);
            this.Controls.Add(this.DelCond);
            this.Controls.Add(this.Conditions);
            this.Controls.Add(this.AddCond);
            this.Controls.Add(this.Value);
            this.Controls.Add(this.Operator);
            this.Controls.Add(this.Field);
            this.Controls.Add(this.Link);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TBFilter";
            this.ShowInTaskbar = false;
            this.Text = "筛选";
            this.Load += new System.EventHandler(this.TBFilter_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
