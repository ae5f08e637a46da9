using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace PelnoVia
{
    /// <summary>
    /// 复制字段：把表 TBName 中选定字段的值复制到一个新字段中。Mysql、SqlServer、Oracle 为表增加新字段
    /// （数据类型与是否允许为空同“添加字段”）并写入原字段的值；文件夹模式把结果存入新文件，再询问是否替换原表。
    /// </summary>
    public partial class DupField : Form
    {
        private int wid;
        private int hgt;
        private bool kj;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ComboBox SlctField;
        private System.Windows.Forms.TextBox FieldName;
        private System.Windows.Forms.ComboBox DataTypet;
        private System.Windows.Forms.ComboBox isNullabled;

        public string TBName;
        private Pblc pb = new Pblc();
        private ReadData rd = new ReadData();

        public DupField()
        {
            InitializeComponent();
        }

        private void DupField_Load(object sender, EventArgs e)
        {
            wid = this.Width;
            hgt = this.Height;
            kj = true;
            this.Text = "复制字段-" + TBName;
            List<string> fields = new List<string>();
            if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                DataTable dtb = rd.CSVTODatatable3(PblcVar.Folder + TBName, 0, pb.CsvEncoding());
                for (int i = 0; i < dtb.Columns.Count; i++)
                {
                    fields.Add(dtb.Columns[i].ColumnName);
                }
                DataTypet.Enabled = false;
                isNullabled.Enabled = false;
            }
            else
            {
                DataTable dtb = pb.GetData("SELECT * FROM " + PblcDBOPT.QuoteName(TBName) + " WHERE 1 = 0", "", "");
                for (int i = 0; i < dtb.Columns.Count; i++)
                {
                    fields.Add(dtb.Columns[i].ColumnName);
                }
            }
            SlctField.Items.AddRange(fields.ToArray());
            String[] DataTypes = null;
            if (PblcVar.ComputeType.Equals("Mysql"))
            {
                DataTypes = new String[] { "int", "varchar(10)", "varchar(30)", "varchar(50)", "varchar(100)", "varchar(300)", "varchar(600)",
            "bigint", "float", "double", "tinyint(1)", "date", "decimal"};
            }
            else if (PblcVar.ComputeType.Equals("SqlServer"))
            {
                DataTypes = new String[] { "int", "varchar(10)", "varchar(30)", "varchar(50)", "varchar(100)", "varchar(300)", "varchar(600)",
             "bigint", "real", "float", "tinyint", "date", "decimal" };
            }
            else if (PblcVar.ComputeType.Equals("Oracle"))
            {
                DataTypes = new String[] { "NUMBER", "VARCHAR2(10)", "VARCHAR2(30)", "VARCHAR2(50)",
                            "VARCHAR2(100)", "VARCHAR2(300)", "VARCHAR2(600)", "DATE"};
            }
            if (DataTypes != null)
            {
                DataTypet.Items.AddRange(DataTypes);
            }
            DataTypet.Text = "";
            isNullabled.Items.AddRange(new object[] { "True", "False" });
            isNullabled.Text = "True";
            var scree = System.Windows.Forms.SystemInformation.WorkingArea;
            this.Top = scree.Height / 2 - this.Height / 2;
            this.Left = scree.Width / 2 - this.Width / 2;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            string srcField = SlctField.Text.Trim();
            string FieldNames = FieldName.Text.Trim();
            if (srcField.Length == 0)
            {
                MessageBox.Show("请选择要复制的字段！", "字段提示", System.Windows.Forms.MessageBoxButtons.OK);
                return;
            }
            if (FieldNames.Length == 0)
            {
                MessageBox.Show("请填写字段名！", "字段提示", System.Windows.Forms.MessageBoxButtons.OK);
                return;
            }
            if (!pb.IsRegularWords(FieldNames))
            {
                MessageBox.Show("字段名只能为数字、字母或下划线！", "字段提示", System.Windows.Forms.MessageBoxButtons.OK);
                return;
            }
            if (pb.IsColumnin(TBName, FieldNames))
            {
                MessageBox.Show("该字段在表中已存在", "字段已存在", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                return;
            }
            if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                DupField_FolderPath(srcField, FieldNames);
                return;
            }
            if (DataTypet.Text.Trim().Length == 0)
            {
                MessageBox.Show("请选择数据类型！", "字段提示", System.Windows.Forms.MessageBoxButtons.OK);
                return;
            }
            DupField_Sql(srcField, FieldNames);
        }

        /// <summary>
        ///  复制字段 Mysql、SqlServer、Oracle：先以允许为空增加新字段，写入原字段的值，不允许为空时再改为 NOT NULL
        /// </summary>
        private void DupField_Sql(string srcField, string FieldNames)
        {
            string tb = PblcDBOPT.QuoteName(TBName);
            string nf = PblcDBOPT.QuoteName(FieldNames);
            string DataTypes = DataTypet.Text.Trim();
            bool nullable = Convert.ToBoolean(isNullabled.Text);
            try
            {
                if (PblcVar.ComputeType.Equals("Oracle"))
                {
                    pb.Strsql = "ALTER TABLE " + tb + " ADD (" + nf + " " + DataTypes + " NULL)";
                }
                else
                {
                    pb.Strsql = "ALTER TABLE " + tb + " ADD " + nf + " " + DataTypes + " NULL";
                }
                pb.UpdateDirectly(pb.Strsql, "", "");
                pb.Strsql = "UPDATE " + tb + " SET " + nf + " = " + PblcDBOPT.QuoteName(srcField);
                pb.UpdateDirectly(pb.Strsql, "", "");
                if (!nullable)
                {
                    if (PblcVar.ComputeType.Equals("SqlServer"))
                    {
                        pb.Strsql = "ALTER TABLE " + tb + " ALTER COLUMN " + nf + " " + DataTypes + " NOT NULL";
                    }
                    else
                    {
                        // Mysql 与 Oracle 同一语句
                        pb.Strsql = "ALTER TABLE " + tb + " MODIFY " + nf + " " + DataTypes + " NOT NULL";
                    }
                    pb.UpdateDirectly(pb.Strsql, "", "");
                }
                Close();
                MessageBox.Show("已经将字段 '" + srcField + "' 复制为字段 '" + FieldNames + "'", "复制字段提示", System.Windows.Forms.MessageBoxButtons.OK);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        ///  复制字段 文件夹：分批读取原表，增加新列并写入新文件，询问是否替换原表
        /// </summary>
        private void DupField_FolderPath(string srcField, string FieldNames)
        {
            string tbName = TBName.Trim();
            if (tbName.ToLower().EndsWith(".csv"))
            {
                tbName = tbName.Substring(0, tbName.Length - 4) + "_" + pb.RandomStr(3) + ".csv";
            }
            else
            {
                tbName = tbName.Substring(0, tbName.Length - 4) + "_" + pb.RandomStr(3) + ".txt";
            }
            PblcDBOPT.RewriteCsvTable(TBName, tbName, dt =>
            {
                DataColumn dc = new DataColumn(FieldNames, typeof(System.String));
                dt.Columns.Add(dc);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    dt.Rows[i][dc] = dt.Rows[i][srcField].ToString();
                }
            }, this);
            Close();
            if (MessageBox.Show("已复制了字段" + srcField + "为" + FieldNames + "并将数据保存在表" + tbName + "中，是否替换原表？",
                "为尊重原数据友情提醒", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                if (File.Exists(PblcVar.Folder + TBName))
                {
                    File.Delete(PblcVar.Folder + TBName);
                }
                File.Move(PblcVar.Folder + tbName, PblcVar.Folder + TBName);
            }
            else
            {
                PblcDBOPT.GetTables("AND TABLE_NAME ='" + tbName.Replace("'", "''") + "'");
            }
        }

        private void DupField_Resize(object sender, EventArgs e)
        {
            if (!kj)
            { return; }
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
            this.label4 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.SlctField = new System.Windows.Forms.ComboBox();
            this.FieldName = new System.Windows.Forms.TextBox();
            this.DataTypet = new System.Windows.Forms.ComboBox();
            this.isNullabled = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "复制字段：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "新字段名：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 88);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "数据类型：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 126);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 3;
            this.label4.Text = "允许为空：";
            // 
            // SlctField
            // 
            this.SlctField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SlctField.FormattingEnabled = true;
            this.SlctField.Location = new System.Drawing.Point(81, 9);
            this.SlctField.Name = "SlctField";
            this.SlctField.Size = new System.Drawing.Size(140, 20);
            this.SlctField.TabIndex = 4;
            // 
            // FieldName
            // 
            this.FieldName.Location = new System.Drawing.Point(81, 47);
            this.FieldName.Name = "FieldName";
            this.FieldName.Size = new System.Drawing.Size(140, 21);
            this.FieldName.TabIndex = 5;
            // 
            // DataTypet
            // 
            this.DataTypet.FormattingEnabled = true;
            this.DataTypet.Location = new System.Drawing.Point(81, 85);
            this.DataTypet.Name = "DataTypet";
            this.DataTypet.Size = new System.Drawing.Size(140, 20);
            this.DataTypet.TabIndex = 6;
            // 
            // isNullabled
            // 
            this.isNullabled.FormattingEnabled = true;
            this.isNullabled.Location = new System.Drawing.Point(81, 123);
            this.isNullabled.Name = "isNullabled";
            this.isNullabled.Size = new System.Drawing.Size(140, 20);
            this.isNullabled.TabIndex = 7;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(146, 156);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 8;
            this.button1.Text = "确 定";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // DupField
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(233, 187);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.isNullabled);
            this.Controls.Add(this.DataTypet);
            this.Controls.Add(this.FieldName);
            this.Controls.Add(this.SlctField);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DupField";
            this.Text = "复制字段";
            this.Load += new System.EventHandler(this.DupField_Load);
            this.Resize += new System.EventHandler(this.DupField_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
