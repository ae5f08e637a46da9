using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace PelnoVia
{
    /// <summary>
    /// 修改字段：修改 DBOPT 活动行 A 列的表的字段名称、数据类型和是否允许为空。
    /// 数据库中逐个字段执行 ALTER 语句；文件夹模式下（CSV/TXT 无数据类型）改写文件的字段名行。
    /// </summary>
    public partial class AlterFields : Form
    {
        Pblc pb = new Pblc();
        Microsoft.Office.Interop.Excel.Application app;
        string TBName = "";
        // 各字段原来的名称、数据类型、是否允许为空
        List<string> oldNames = new List<string>();
        List<string> oldTypes = new List<string>();
        List<bool> oldNulls = new List<bool>();

        int wid = 0, hgt = 0;
        bool kj = false;//控件跟随窗体调整大小

        public AlterFields()
        {
            app = Globals.ThisAddIn.Application;
            InitializeComponent();
        }

        private void AlterFields_Load(object sender, EventArgs e)
        {
            wid = this.Width; hgt = this.Height;
            kj = true;
            //获取表名称
            Microsoft.Office.Interop.Excel.Worksheet sht = app.ActiveWorkbook.Worksheets["DBOPT"];
            TBName = PblcDBOPT.GetString(sht.Cells[app.ActiveCell.Row, 1]);
            this.Text = "修改字段-" + TBName;
            TBLabel.Text = "表名：" + TBName;
            DataTable dt;
            if (PblcVar.ComputeType.Equals("Mysql"))
            {
                dt = PblcDBOPT.QueryParams("SELECT COLUMN_NAME, COLUMN_TYPE, IS_NULLABLE FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = @tb ORDER BY ORDINAL_POSITION", "@tb", TBName);
                foreach (DataRow r in dt.Rows)
                {
                    AddField(Convert.ToString(r[0]), Convert.ToString(r[1]).ToUpper(), Convert.ToString(r[2]).ToUpper().Equals("YES"));
                }
            }
            else if (PblcVar.ComputeType.Equals("SqlServer"))
            {
                dt = PblcDBOPT.QueryParams("SELECT COLUMN_NAME, DATA_TYPE, CHARACTER_MAXIMUM_LENGTH, NUMERIC_PRECISION, NUMERIC_SCALE, IS_NULLABLE FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @tb ORDER BY ORDINAL_POSITION", "@tb", TBName);
                foreach (DataRow r in dt.Rows)
                {
                    string type = Convert.ToString(r[1]).ToUpper();
                    if (type.Contains("CHAR") || type.Contains("BINARY"))
                    {
                        string len = Convert.ToString(r[2]);
                        type += "(" + (len.Equals("-1") ? "MAX" : len) + ")";
                    }
                    else if (type.Equals("DECIMAL") || type.Equals("NUMERIC"))
                    {
                        type += "(" + r[3] + "," + r[4] + ")";
                    }
                    AddField(Convert.ToString(r[0]), type, Convert.ToString(r[5]).ToUpper().Equals("YES"));
                }
            }
            else if (PblcVar.ComputeType.Equals("Oracle"))
            {
                dt = PblcDBOPT.QueryParams("SELECT COLUMN_NAME, DATA_TYPE, DATA_LENGTH, DATA_PRECISION, DATA_SCALE, NULLABLE FROM USER_TAB_COLUMNS WHERE TABLE_NAME = :tb ORDER BY COLUMN_ID", "tb", TBName);
                foreach (DataRow r in dt.Rows)
                {
                    string type = Convert.ToString(r[1]).ToUpper();
                    if (type.Contains("CHAR") || type.Equals("RAW"))
                    {
                        type += "(" + r[2] + ")";
                    }
                    else if (type.Equals("NUMBER") && Convert.ToString(r[3]).Length > 0)
                    {
                        type += "(" + r[3] + "," + r[4] + ")";
                    }
                    AddField(Convert.ToString(r[0]), type, Convert.ToString(r[5]).ToUpper().Equals("Y"));
                }
            }
            else if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                //CSV、TXT 只有字段名
                dt = new ReadData().CSVTODatatable3(PblcVar.Folder + TBName, 0, pb.CsvEncoding());
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    AddField(dt.Columns[i].ColumnName, "", true);
                }
                DataType.Visible = false;
                AllowNull.Visible = false;
            }
            int x = System.Windows.Forms.SystemInformation.WorkingArea.Width / 2;
            int y = System.Windows.Forms.SystemInformation.WorkingArea.Height / 2;
            this.Top = y - this.Height / 2;
            this.Left = x - this.Width / 2;
        }

        private void AddField(string name, string type, bool nullable)
        {
            oldNames.Add(name);
            oldTypes.Add(type);
            oldNulls.Add(nullable);
            FieldsGrid.Rows.Add(name, name, type, nullable);
        }

        private void ExitMe_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #region 修改字段
        private void BeginAlter_Click(object sender, EventArgs e)
        {
            FieldsGrid.EndEdit();
            int n = oldNames.Count;
            string[] names = new string[n];
            string[] types = new string[n];
            bool[] nulls = new bool[n];
            HashSet<string> seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < n; i++)
            {
                DataGridViewRow row = FieldsGrid.Rows[i];
                names[i] = Convert.ToString(row.Cells["NewName"].Value).Trim();
                types[i] = Convert.ToString(row.Cells["DataType"].Value).Trim();
                nulls[i] = Convert.ToBoolean(row.Cells["AllowNull"].Value ?? false);
                if (names[i].Length == 0)
                {
                    MessageBox.Show("字段 " + oldNames[i] + " 的新字段名不能为空", "填写字段名", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                if (!seen.Add(names[i]))
                {
                    MessageBox.Show("字段名 " + names[i] + " 重复", "填写字段名", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                if (!PblcVar.ComputeType.Equals("FolderPath") && types[i].Length == 0)
                {
                    MessageBox.Show("字段 " + oldNames[i] + " 的数据类型不能为空", "填写数据类型", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }
            int changed = 0;
            Process.Text = "正在修改字段 ... ";
            Application.DoEvents();
            if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                for (int i = 0; i < n; i++)
                {
                    if (!names[i].Equals(oldNames[i])) changed++;
                }
                if (changed > 0)
                {
                    //改名后的数据先存入新文件，再替换原表
                    string OutTlb = TBName.Substring(0, TBName.Length - 4) + "_" + pb.RandomStr(3) + TBName.Substring(TBName.Length - 4);
                    PblcDBOPT.RewriteCsvTable(TBName, OutTlb, dt =>
                    {
                        for (int i = 0; i < n && i < dt.Columns.Count; i++)
                        {
                            dt.Columns[i].ColumnName = "\u0001" + i;//先改为临时名，避免新旧字段名互换时重名
                        }
                        for (int i = 0; i < n && i < dt.Columns.Count; i++)
                        {
                            dt.Columns[i].ColumnName = names[i];
                        }
                    }, this);
                    File.Delete(PblcVar.Folder + TBName);
                    File.Move(PblcVar.Folder + OutTlb, PblcVar.Folder + TBName);
                }
            }
            else
            {
                string tb = PblcDBOPT.QuoteName(TBName);
                try
                {
                    for (int i = 0; i < n; i++)
                    {
                        bool renamed = !names[i].Equals(oldNames[i]);
                        bool retyped = !types[i].Equals(oldTypes[i], StringComparison.OrdinalIgnoreCase);
                        bool renulled = nulls[i] != oldNulls[i];
                        if (!renamed && !retyped && !renulled) continue;
                        string nl = nulls[i] ? " NULL" : " NOT NULL";
                        if (PblcVar.ComputeType.Equals("Mysql"))
                        {
                            PblcDBOPT.ExecParams("ALTER TABLE " + tb + " CHANGE COLUMN " + PblcDBOPT.QuoteName(oldNames[i]) + " " + PblcDBOPT.QuoteName(names[i]) + " " + types[i] + nl);
                        }
                        else if (PblcVar.ComputeType.Equals("SqlServer"))
                        {
                            if (renamed)
                            {
                                PblcDBOPT.ExecParams("EXEC sp_rename @obj, @new, 'COLUMN'", "@obj", TBName + "." + oldNames[i], "@new", names[i]);
                            }
                            if (retyped || renulled)
                            {
                                PblcDBOPT.ExecParams("ALTER TABLE " + tb + " ALTER COLUMN " + PblcDBOPT.QuoteName(names[i]) + " " + types[i] + nl);
                            }
                        }
                        else if (PblcVar.ComputeType.Equals("Oracle"))
                        {
                            string col = PblcDBOPT.QuoteName(oldNames[i]);
                            if (renamed)
                            {
                                PblcDBOPT.ExecParams("ALTER TABLE " + tb + " RENAME COLUMN " + col + " TO " + PblcDBOPT.QuoteNewName(names[i]));
                                col = PblcDBOPT.QuoteNewName(names[i]);
                            }
                            //Oracle 不允许把已允许为空的字段再设为 NULL，只在变化时写出
                            if (retyped || renulled)
                            {
                                PblcDBOPT.ExecParams("ALTER TABLE " + tb + " MODIFY (" + col + (retyped ? " " + types[i] : "") + (renulled ? nl : "") + ")");
                            }
                        }
                        changed++;
                    }
                }
                catch (Exception ex)
                {
                    Process.Text = "";
                    MessageBox.Show(ex.Message, "修改出错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            this.Close();
            MessageBox.Show("已经完成了字段修改，共修改了" + changed + "个字段！", "修改字段", MessageBoxButtons.OK);
        }
        #endregion

        #region 窗体跟随调整
        private void AlterFields_Resize(object sender, EventArgs e)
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
        private Label TBLabel;
        private Label Process;
        private DataGridView FieldsGrid;
        private DataGridViewTextBoxColumn OldName;
        private DataGridViewTextBoxColumn NewName;
        private DataGridViewTextBoxColumn DataType;
        private DataGridViewCheckBoxColumn AllowNull;
        private Button BeginAlter;
        private Button ExitMe;

        private void InitializeComponent()
        {
            this.TBLabel = new System.Windows.Forms.Label();
            this.Process = new System.Windows.Forms.Label();
            this.FieldsGrid = new System.Windows.Forms.DataGridView();
            this.OldName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NewName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AllowNull = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.BeginAlter = new System.Windows.Forms.Button();
            this.ExitMe = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.FieldsGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // TBLabel
            // 
            this.TBLabel.AutoSize = true;
            this.TBLabel.Location = new System.Drawing.Point(5, 9);
            this.TBLabel.Name = "TBLabel";
            this.TBLabel.Size = new System.Drawing.Size(41, 12);
            this.TBLabel.TabIndex = 0;
            this.TBLabel.Text = "表名：";
            // 
            // Process
            // 
            this.Process.AutoSize = true;
            this.Process.Location = new System.Drawing.Point(250, 9);
            this.Process.Name = "Process";
            this.Process.Size = new System.Drawing.Size(0, 12);
            this.Process.TabIndex = 1;
            // 
            // FieldsGrid
            // 
            this.FieldsGrid.AllowUserToAddRows = false;
            this.FieldsGrid.AllowUserToDeleteRows = false;
            this.FieldsGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.FieldsGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.OldName,
            this.NewName,
            this.DataType,
            this.AllowNull});
            this.FieldsGrid.Location = new System.Drawing.Point(5, 30);
            this.FieldsGrid.Name = "FieldsGrid";
            this.FieldsGrid.RowTemplate.Height = 23;
            this.FieldsGrid.Size = new System.Drawing.Size(520, 260);
            this.FieldsGrid.TabIndex = 2;
            // 
            // OldName
            // 
            this.OldName.HeaderText = "原字段名";
            this.OldName.Name = "OldName";
            this.OldName.ReadOnly = true;
            this.OldName.Width = 130;
            // 
            // NewName
            // 
            this.NewName.HeaderText = "新字段名";
            this.NewName.Name = "NewName";
            this.NewName.Width = 130;
            // 
            // DataType
            // 
            this.DataType.HeaderText = "数据类型";
            this.DataType.Name = "DataType";
            this.DataType.Width = 130;
            // 
            // AllowNull
            // 
            this.AllowNull.HeaderText = "允许为空";
            this.AllowNull.Name = "AllowNull";
            this.AllowNull.Width = 80;
            // 
            // BeginAlter
            // 
            this.BeginAlter.Location = new System.Drawing.Point(319, 298);
            this.BeginAlter.Name = "BeginAlter";
            this.BeginAlter.Size = new System.Drawing.Size(100, 23);
            this.BeginAlter.TabIndex = 3;
            this.BeginAlter.Text = "确定修改";
            this.BeginAlter.UseVisualStyleBackColor = true;
            this.BeginAlter.Click += new System.EventHandler(this.BeginAlter_Click);
            // 
            // ExitMe
            // 
            this.ExitMe.Location = new System.Drawing.Point(425, 298);
            this.ExitMe.Name = "ExitMe";
            this.ExitMe.Size = new System.Drawing.Size(100, 23);
            this.ExitMe.TabIndex = 4;
            this.ExitMe.Text = "退 出";
            this.ExitMe.UseVisualStyleBackColor = true;
            this.ExitMe.Click += new System.EventHandler(this.ExitMe_Click);
            // 
            // AlterFields
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(530, 327);
            this.Controls.Add(this.TBLabel);
            this.Controls.Add(this.Process);
            this.Controls.Add(this.FieldsGrid);
            this.Controls.Add(this.BeginAlter);
            this.Controls.Add(this.ExitMe);
            this.MaximizeBox = false;
            this.Name = "AlterFields";
            this.Text = "修改字段";
            this.Load += new System.EventHandler(this.AlterFields_Load);
            this.Resize += new System.EventHandler(this.AlterFields_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.FieldsGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
