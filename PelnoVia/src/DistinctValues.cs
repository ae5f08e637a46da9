using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    /// <summary>
    /// 查看唯一值（MoreF）：表 TBName 中所选字段的不重复值及每个值的记录数，写入 DistinctValues 工作表
    /// （A1 为表名.字段名，第2行为标题，第3行起为数据）。
    /// </summary>
    public partial class DistinctValues : Form
    {
        public string TBName;
        private Pblc pb = new Pblc();
        private ReadData rd = new ReadData();
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private ComboBox Fields;
        private Button View;
        private Button Cancel;

        public DistinctValues()
        {
            InitializeComponent();
        }

        private void DistinctValues_Load(object sender, EventArgs e)
        {
            int x = SystemInformation.WorkingArea.Width / 2;
            int y = SystemInformation.WorkingArea.Height / 2;
            this.Top = y - this.Height / 2;
            this.Left = x - this.Width / 2;
            this.Text = "查看唯一值-" + TBName;
            if (!pb.IsTablein(TBName, "", ""))
            {
                MessageBox.Show("表 " + TBName + " 不存在！", "表不存在", MessageBoxButtons.OK);
                this.Close();
                return;
            }
            // 只取字段名：Mysql 用 LIMIT 0，SqlServer 与 Oracle 用恒假条件，文件夹读首行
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
            foreach (DataColumn c in dt.Columns)
            {
                Fields.Items.Add(c.ColumnName);
            }
            if (Fields.Items.Count > 0)
            {
                Fields.SelectedIndex = 0;
            }
        }

        private void View_Click(object sender, EventArgs e)
        {
            if (Fields.SelectedItem == null)
            {
                MessageBox.Show("请选择一个字段！", "选择字段", MessageBoxButtons.OK);
                return;
            }
            string field = Fields.SelectedItem.ToString();
            DataTable rslt = new DataTable();
            rslt.Columns.Add(field, typeof(object));
            rslt.Columns.Add("记录数", typeof(long));
            if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                DataTable dt = rd.CSVTODatatable2(PblcVar.Folder + TBName, pb.CsvEncoding());
                foreach (var g in dt.AsEnumerable().GroupBy(r => Convert.ToString(r[field])).OrderBy(g => g.Key, StringComparer.Ordinal))
                {
                    rslt.Rows.Add(g.Key, (long)g.Count());
                }
            }
            else
            {
                // 表名直接拼入语句，只允许标识符字符
                if (!Regex.IsMatch(TBName, @"^[\w.$#]+$"))
                {
                    MessageBox.Show("表名 " + TBName + " 无效！", "表名无效", MessageBoxButtons.OK);
                    return;
                }
                string f = PblcDBOPT.QuoteName(field);
                pb.Strsql = "SELECT " + f + ", COUNT(*) FROM " + TBName + " GROUP BY " + f + " ORDER BY " + f;
                DataTable dt = pb.GetData(pb.Strsql, "", "");
                foreach (DataRow r in dt.Rows)
                {
                    rslt.Rows.Add(r[0], Convert.ToInt64(r[1]));
                }
            }
            Excel.Application app = Globals.ThisAddIn.Application;
            app.ScreenUpdating = false;
            PblcDBOPT.AddTable("DistinctValues");
            Excel.Worksheet sheet = app.ActiveSheet;
            sheet.Cells[1, 1].Value = TBName + "." + field;
            DataTableQuery.DTToExcel(rslt, sheet, sheet.Cells[2, 1]);
            sheet.Range["A2:B2"].Interior.Color = 6750156;
            PblcDBOPT.Adjustcolumns(2);
            app.ScreenUpdating = true;
            this.Close();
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
            this.Fields = new System.Windows.Forms.ComboBox();
            this.View = new System.Windows.Forms.Button();
            this.Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "字段：";
            // 
            // Fields
            // 
            this.Fields.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Fields.FormattingEnabled = true;
            this.Fields.Location = new System.Drawing.Point(59, 13);
            this.Fields.Name = "Fields";
            this.Fields.Size = new System.Drawing.Size(180, 20);
            this.Fields.TabIndex = 1;
            // 
            // View
            // 
            this.View.Location = new System.Drawing.Point(59, 46);
            this.View.Name = "View";
            this.View.Size = new System.Drawing.Size(75, 23);
            this.View.TabIndex = 2;
            this.View.Text = "查 看";
            this.View.UseVisualStyleBackColor = true;
            this.View.Click += new System.EventHandler(this.View_Click);
            // 
            // Cancel
            // 
            this.Cancel.Location = new System.Drawing.Point(164, 46);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(75, 23);
            this.Cancel.TabIndex = 3;
            this.Cancel.Text = "关 闭";
            this.Cancel.UseVisualStyleBackColor = true;
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // DistinctValues
            // 
            this.AcceptButton = this.View;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancel;
            this.ClientSize = new System.Drawing.Size(256, 82);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.View);
            this.Controls.Add(this.Fields);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DistinctValues";
            this.ShowInTaskbar = false;
            this.Text = "查看唯一值";
            this.Load += new System.EventHandler(this.DistinctValues_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
