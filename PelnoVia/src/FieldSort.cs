using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace PelnoVia
{
    /// <summary>
    /// 排序：把 DBOPT 活动行 A 列的表按最多三个字段升序或降序重新排列。
    /// 数据库中复制表结构为临时表，按序插入后替换原表；文件夹模式下读出整个文件排序后替换原文件
    /// （各值都是数字的字段按数值排序）。
    /// </summary>
    public partial class FieldSort : Form
    {
        Pblc pb = new Pblc();
        ReadData rd = new ReadData();
        Microsoft.Office.Interop.Excel.Application app;
        string TBName = "";

        int wid = 0, hgt = 0;
        bool kj = false;//控件跟随窗体调整大小

        public FieldSort()
        {
            app = Globals.ThisAddIn.Application;
            InitializeComponent();
        }

        private void FieldSort_Load(object sender, EventArgs e)
        {
            wid = this.Width; hgt = this.Height;
            kj = true;
            //获取表名称
            Microsoft.Office.Interop.Excel.Worksheet sht = app.ActiveWorkbook.Worksheets["DBOPT"];
            TBName = PblcDBOPT.GetString(sht.Cells[app.ActiveCell.Row, 1]);
            this.Text = "排序-" + TBName;
            List<string> li = new List<string>();
            if (PblcVar.ComputeType.Equals("Mysql"))
            {
                pb.Strsql = "SELECT * FROM " + PblcDBOPT.QuoteName(TBName) + " LIMIT 0";
            }
            else if (PblcVar.ComputeType.Equals("SqlServer"))
            {
                pb.Strsql = "SELECT TOP 1 * FROM " + PblcDBOPT.QuoteName(TBName) + " WHERE 1=0";
            }
            else if (PblcVar.ComputeType.Equals("Oracle"))
            {
                pb.Strsql = "SELECT * FROM " + PblcDBOPT.QuoteName(TBName) + " WHERE 1 = 0";
            }
            DataTable dt;
            if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                dt = rd.CSVTODatatable3(PblcVar.Folder + TBName, 0, pb.CsvEncoding());
            }
            else
            {
                dt = pb.GetData(pb.Strsql, "", "");
            }
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                li.Add(dt.Columns[i].ColumnName);
            }
            li.Add("");
            ComboBox[] flds = { Field1, Field2, Field3 };
            ComboBox[] ords = { Order1, Order2, Order3 };
            for (int i = 0; i < 3; i++)
            {
                flds[i].Items.AddRange(li.ToArray());
                ords[i].Items.AddRange(new string[] { "升序", "降序" });
                ords[i].SelectedIndex = 0;
            }
            int x = System.Windows.Forms.SystemInformation.WorkingArea.Width / 2;
            int y = System.Windows.Forms.SystemInformation.WorkingArea.Height / 2;
            this.Top = y - this.Height / 2;
            this.Left = x - this.Width / 2;
        }

        private void ExitMe_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #region 排序
        private void BeginSort_Click(object sender, EventArgs e)
        {
            List<string> fields = new List<string>();
            List<bool> descs = new List<bool>();
            ComboBox[] flds = { Field1, Field2, Field3 };
            ComboBox[] ords = { Order1, Order2, Order3 };
            for (int i = 0; i < 3; i++)
            {
                if (flds[i].Text.Length > 0 && !fields.Contains(flds[i].Text))
                {
                    fields.Add(flds[i].Text);
                    descs.Add(ords[i].Text.Equals("降序"));
                }
            }
            if (fields.Count == 0)
            {
                MessageBox.Show("请至少选择一个排序字段", "选择字段", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            Process.Text = "正在排序 ... ";
            Application.DoEvents();
            try
            {
                if (PblcVar.ComputeType.Equals("FolderPath"))
                {
                    SortFile(fields, descs);
                }
                else
                {
                    SortTable(fields, descs);
                }
            }
            catch (Exception ex)
            {
                Process.Text = "";
                MessageBox.Show(ex.Message, "排序出错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            this.Close();
            MessageBox.Show("已经完成了排序！", "排序", MessageBoxButtons.OK);
        }

        // 数据库：复制表结构为临时表，按序插入，删除原表后临时表改名为原表
        private void SortTable(List<string> fields, List<bool> descs)
        {
            string orderBy = "";
            for (int i = 0; i < fields.Count; i++)
            {
                orderBy += (i > 0 ? ", " : "") + PblcDBOPT.QuoteName(fields[i]) + (descs[i] ? " DESC" : " ASC");
            }
            string tmp = pb.getAName(TBName + "_sort", "");
            new Pblc2().CopyStruct(TBName, tmp);
            PblcDBOPT.ExecParams("INSERT INTO " + PblcDBOPT.QuoteName(tmp) + " SELECT * FROM " + PblcDBOPT.QuoteName(TBName) + " ORDER BY " + orderBy);
            pb.DropTable(TBName, "", "");
            PblcDBOPT.RenameTable(tmp, TBName);
        }

        // 文件夹：读出整个文件，按排序键排序后写入新文件，再替换原文件
        private void SortFile(List<string> fields, List<bool> descs)
        {
            DataTable dt = rd.CSVTODatatable2(PblcVar.Folder + TBName, pb.CsvEncoding());
            string sort = "";
            for (int i = 0; i < fields.Count; i++)
            {
                DataColumn src = dt.Columns[fields[i]];
                bool isnumb = true;
                foreach (DataRow r in dt.Rows)
                {
                    string v = Convert.ToString(r[src]).Trim();
                    if (v.Length > 0 && !PblcDBOPT.IsNumeric(v))
                    {
                        isnumb = false;
                        break;
                    }
                }
                DataColumn key = dt.Columns.Add("\u0001k" + i, isnumb ? typeof(decimal) : typeof(string));
                foreach (DataRow r in dt.Rows)
                {
                    string v = Convert.ToString(r[src]);
                    if (isnumb)
                    {
                        r[key] = v.Trim().Length == 0 ? (object)DBNull.Value : decimal.Parse(v.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        r[key] = v;
                    }
                }
                sort += (i > 0 ? ", " : "") + "[" + key.ColumnName + "]" + (descs[i] ? " DESC" : " ASC");
            }
            dt.DefaultView.Sort = sort;
            DataTable sorted = dt.DefaultView.ToTable();
            for (int i = 0; i < fields.Count; i++)
            {
                sorted.Columns.Remove("\u0001k" + i);
            }
            string OutTlb = TBName.Substring(0, TBName.Length - 4) + "_" + pb.RandomStr(3) + TBName.Substring(TBName.Length - 4);
            DataTrans.SaveDataTable(sorted, TBName, OutTlb, true);
            File.Delete(PblcVar.Folder + TBName);
            File.Move(PblcVar.Folder + OutTlb, PblcVar.Folder + TBName);
        }
        #endregion

        #region 窗体跟随调整
        private void FieldSort_Resize(object sender, EventArgs e)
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

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private Label label2;
        private Label label3;
        private ComboBox Field1;
        private ComboBox Field2;
        private ComboBox Field3;
        private ComboBox Order1;
        private ComboBox Order2;
        private ComboBox Order3;
        private Label Process;
        private Button BeginSort;
        private Button ExitMe;

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.Field1 = new System.Windows.Forms.ComboBox();
            this.Field2 = new System.Windows.Forms.ComboBox();
            this.Field3 = new System.Windows.Forms.ComboBox();
            this.Order1 = new System.Windows.Forms.ComboBox();
            this.Order2 = new System.Windows.Forms.ComboBox();
            this.Order3 = new System.Windows.Forms.ComboBox();
            this.Process = new System.Windows.Forms.Label();
            this.BeginSort = new System.Windows.Forms.Button();
            this.ExitMe = new System.Windows.Forms.Button();
            this.SuspendLayout();
            Label[] labels = { this.label1, this.label2, this.label3 };
            string[] texts = { "主要关键字：", "次要关键字：", "第三关键字：" };
            ComboBox[] flds = { this.Field1, this.Field2, this.Field3 };
            ComboBox[] ords = { this.Order1, this.Order2, this.Order3 };
            for (int i = 0; i < 3; i++)
            {
                labels[i].AutoSize = true;
                labels[i].Location = new System.Drawing.Point(5, 15 + i * 30);
                labels[i].Name = "label" + (i + 1);
                labels[i].Size = new System.Drawing.Size(77, 12);
                labels[i].TabIndex = 10 + i;
                labels[i].Text = texts[i];
                flds[i].DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                flds[i].FormattingEnabled = true;
                flds[i].Location = new System.Drawing.Point(85, 11 + i * 30);
                flds[i].Name = "Field" + (i + 1);
                flds[i].Size = new System.Drawing.Size(160, 20);
                flds[i].TabIndex = i * 2;
                ords[i].DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                ords[i].FormattingEnabled = true;
                ords[i].Location = new System.Drawing.Point(255, 11 + i * 30);
                ords[i].Name = "Order" + (i + 1);
                ords[i].Size = new System.Drawing.Size(70, 20);
                ords[i].TabIndex = i * 2 + 1;
            }
            // 
            // Process
            // 
            this.Process.AutoSize = true;
            this.Process.Location = new System.Drawing.Point(5, 110);
            this.Process.Name = "Process";
            this.Process.Size = new System.Drawing.Size(0, 12);
            this.Process.TabIndex = 13;
            // 
            // BeginSort
            // 
            this.BeginSort.Location = new System.Drawing.Point(150, 105);
            this.BeginSort.Name = "BeginSort";
            this.BeginSort.Size = new System.Drawing.Size(85, 23);
            this.BeginSort.TabIndex = 6;
            this.BeginSort.Text = "排 序";
            this.BeginSort.UseVisualStyleBackColor = true;
            this.BeginSort.Click += new System.EventHandler(this.BeginSort_Click);
            // 
            // ExitMe
            // 
            this.ExitMe.Location = new System.Drawing.Point(240, 105);
            this.ExitMe.Name = "ExitMe";
            this.ExitMe.Size = new System.Drawing.Size(85, 23);
            this.ExitMe.TabIndex = 7;
            this.ExitMe.Text = "退 出";
            this.ExitMe.UseVisualStyleBackColor = true;
            this.ExitMe.Click += new System.EventHandler(this.ExitMe_Click);
            // 
            // FieldSort
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(332, 136);
            for (int i = 0; i < 3; i++)
            {
                this.Controls.Add(labels[i]);
                this.Controls.Add(flds[i]);
                this.Controls.Add(ords[i]);
            }
            this.Controls.Add(this.Process);
            this.Controls.Add(this.BeginSort);
            this.Controls.Add(this.ExitMe);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FieldSort";
            this.Text = "排序";
            this.Load += new System.EventHandler(this.FieldSort_Load);
            this.Resize += new System.EventHandler(this.FieldSort_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
