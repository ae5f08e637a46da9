using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace PelnoVia
{
    /// <summary>
    /// 表连接：先生成两个表（DBOPT 上选中的表为左表，另选右表）的笛卡儿积，再按连接条件（左表字段 = 右表字段，可多个）
    /// 筛选记录，结果生成新表。右表中与左表同名的字段加后缀 _1（_2……）。文件夹中的表经文本驱动计算后写成新文件。
    /// </summary>
    public partial class TBJoin : Form
    {
        public string TBName;
        private Pblc pb = new Pblc();
        private List<string> leftFlds = new List<string>();
        private List<string> rightFlds = new List<string>();
        private List<string[]> conds = new List<string[]>();
        private int wid, hgt;
        private bool kj;

        private System.ComponentModel.IContainer components;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label LeftTB;
        private ComboBox RightTB;
        private ComboBox LeftKey;
        private ComboBox RightKey;
        private Button AddCondition;
        private ListBox Conditions;
        private TextBox NewTableName;
        private Button Join;
        private Button Cancel;

        public TBJoin()
        {
            InitializeComponent();
        }

        private void TBJoin_Load(object sender, EventArgs e)
        {
            wid = this.Width;
            hgt = this.Height;
            kj = true;
            int x = SystemInformation.WorkingArea.Width / 2;
            int y = SystemInformation.WorkingArea.Height / 2;
            this.Top = y - this.Height / 2;
            this.Left = x - this.Width / 2;

            this.Text = "表连接-" + TBName;
            LeftTB.Text = TBName;
            leftFlds = TableCopy.FieldNames(PblcVar.ComputeType, "", TBName);
            LeftKey.Items.AddRange(leftFlds.ToArray());
            RightTB.Items.AddRange(TableCopy.TableNames(PblcVar.ComputeType, "").ToArray());
        }

        private void RightTB_SelectedIndexChanged(object sender, EventArgs e)
        {
            rightFlds = TableCopy.FieldNames(PblcVar.ComputeType, "", RightTB.Text);
            RightKey.Items.Clear();
            RightKey.Items.AddRange(rightFlds.ToArray());
            conds.Clear();
            Conditions.Items.Clear();
        }

        private void AddCondition_Click(object sender, EventArgs e)
        {
            if (LeftKey.Text.Length == 0 || RightKey.Text.Length == 0)
            {
                MessageBox.Show("请选择连接条件两边的字段", "连接条件", MessageBoxButtons.OK);
                return;
            }
            conds.Add(new string[] { LeftKey.Text, RightKey.Text });
            Conditions.Items.Add(LeftKey.Text + " = " + RightKey.Text);
        }

        // 双击删除条件
        private void Conditions_DoubleClick(object sender, EventArgs e)
        {
            int i = Conditions.SelectedIndex;
            if (i < 0) return;
            conds.RemoveAt(i);
            Conditions.Items.RemoveAt(i);
        }

        private void Join_Click(object sender, EventArgs e)
        {
            string typ = PblcVar.ComputeType;
            string right = RightTB.Text;
            string newTB = NewTableName.Text.Trim();
            if (right.Length == 0)
            {
                MessageBox.Show("请选择待连接的表", "表连接", MessageBoxButtons.OK);
                return;
            }
            if (conds.Count == 0)
            {
                MessageBox.Show("请添加连接条件", "连接条件", MessageBoxButtons.OK);
                return;
            }
            if (typ.Equals("FolderPath"))
            {
                // 新文件沿用左表的类型
                string ext = TBName.ToLower().EndsWith(".csv") ? ".csv" : ".txt";
                if (newTB.ToLower().EndsWith(".csv") || newTB.ToLower().EndsWith(".txt"))
                {
                    ext = newTB.Substring(newTB.Length - 4);
                    newTB = newTB.Substring(0, newTB.Length - 4);
                }
                if (!pb.IsRegularWords(newTB))
                {
                    MessageBox.Show("输入的表名只能包含汉子字母数字或下划线", "表名不规范", MessageBoxButtons.OK);
                    return;
                }
                newTB += ext;
            }
            else
            {
                if (newTB.Length == 0)
                {
                    MessageBox.Show("请输入待生成的新表名", "新表名", MessageBoxButtons.OK);
                    return;
                }
                if (!pb.IsRegularWords(newTB))
                {
                    MessageBox.Show("输入的表名只能包含汉子字母数字或下划线", "表名不规范", MessageBoxButtons.OK);
                    return;
                }
                if (typ.Equals("Oracle")) newTB = newTB.ToUpper();
            }
            if (pb.IsTablein(newTB, "", ""))
            {
                MessageBox.Show("数据库中已存在表" + newTB, "表已存在", MessageBoxButtons.OK);
                return;
            }

            // 字段：左表全部字段，右表字段与已有字段同名时加后缀
            List<string> cols = new List<string>();
            HashSet<string> used = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (string f in leftFlds)
            {
                cols.Add("a." + PblcDBOPT.QuoteName(typ, f));
                used.Add(f);
            }
            foreach (string f in rightFlds)
            {
                string alias = f;
                for (int i = 1; used.Contains(alias); i++) alias = f + "_" + i;
                used.Add(alias);
                cols.Add("b." + PblcDBOPT.QuoteName(typ, f) + (alias.Equals(f) ? "" : " AS " + PblcDBOPT.QuoteName(typ, alias)));
            }
            string select = "SELECT " + string.Join(", ", cols);
            string from = " FROM " + PblcDBOPT.QuoteName(typ, TBName) + " a, " + PblcDBOPT.QuoteName(typ, right) + " b WHERE " +
                string.Join(" AND ", conds.Select(c => "a." + PblcDBOPT.QuoteName(typ, c[0]) + " = b." + PblcDBOPT.QuoteName(typ, c[1])));
            string dst = PblcDBOPT.QuoteName(typ, newTB);
            if (typ.Equals("Mysql"))
            {
                if (pb.UpdateDB("CREATE TABLE " + dst + " " + select + from, "", "") < 0) return;
            }
            else if (typ.Equals("SqlServer"))
            {
                if (pb.UpdateDB(select + " INTO " + dst + from, "", "") < 0) return;
            }
            else if (typ.Equals("Oracle"))
            {
                if (pb.UpdateDB("CREATE TABLE " + dst + " AS " + select + from, "", "") < 0) return;
            }
            else
            {
                DataTable dt;
                try
                {
                    dt = pb.GetData(select + from, "", "");
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "执行出错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                DataTrans.SaveDataTable(dt, TBName, newTB, true, null);
            }
            PblcDBOPT.GetTables(" AND TABLE_NAME ='" + newTB + "'");
            this.Close();
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void TBJoin_Resize(object sender, EventArgs e)
        {
            if (!kj) return;
            if (this.Height > hgt * 1.3) this.Height = Convert.ToInt32(hgt * 1.3);
            if (this.Width > wid * 1.3) this.Width = Convert.ToInt32(wid * 1.3);
            if (this.Height < hgt) this.Height = hgt;
            if (this.Width < wid) this.Width = wid;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.LeftTB = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.RightTB = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.LeftKey = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.RightKey = new System.Windows.Forms.ComboBox();
            this.AddCondition = new System.Windows.Forms.Button();
            this.Conditions = new System.Windows.Forms.ListBox();
            this.label5 = new System.Windows.Forms.Label();
            this.NewTableName = new System.Windows.Forms.TextBox();
            this.Join = new System.Windows.Forms.Button();
            this.Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "左表：";
            // 
            // LeftTB
            // 
            this.LeftTB.AutoSize = true;
            this.LeftTB.Location = new System.Drawing.Point(80, 10);
            this.LeftTB.Name = "LeftTB";
            this.LeftTB.Size = new System.Drawing.Size(0, 12);
            this.LeftTB.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 36);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "右表：";
            // 
            // RightTB
            // 
            this.RightTB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.RightTB.FormattingEnabled = true;
            this.RightTB.Location = new System.Drawing.Point(80, 33);
            this.RightTB.Name = "RightTB";
            this.RightTB.Size = new System.Drawing.Size(184, 20);
            this.RightTB.TabIndex = 3;
            this.RightTB.SelectedIndexChanged += new System.EventHandler(this.RightTB_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(5, 62);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "连接条件：";
            // 
            // LeftKey
            // 
            this.LeftKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.LeftKey.FormattingEnabled = true;
            this.LeftKey.Location = new System.Drawing.Point(7, 80);
            this.LeftKey.Name = "LeftKey";
            this.LeftKey.Size = new System.Drawing.Size(95, 20);
            this.LeftKey.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(106, 83);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(11, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "=";
            // 
            // RightKey
            // 
            this.RightKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.RightKey.FormattingEnabled = true;
            this.RightKey.Location = new System.Drawing.Point(121, 80);
            this.RightKey.Name = "RightKey";
            this.RightKey.Size = new System.Drawing.Size(95, 20);
            this.RightKey.TabIndex = 7;
            // 
            // AddCondition
            // 
            this.AddCondition.Location = new System.Drawing.Point(220, 79);
            this.AddCondition.Name = "AddCondition";
            this.AddCondition.Size = new System.Drawing.Size(44, 22);
            this.AddCondition.TabIndex = 8;
            this.AddCondition.Text = "添加";
            this.AddCondition.UseVisualStyleBackColor = true;
            this.AddCondition.Click += new System.EventHandler(this.AddCondition_Click);
            // 
            // Conditions
            // 
            this.Conditions.FormattingEnabled = true;
            this.Conditions.ItemHeight = 12;
            this.Conditions.Location = new System.Drawing.Point(7, 106);
            this.Conditions.Name = "Conditions";
            this.Conditions.Size = new System.Drawing.Size(257, 64);
            this.Conditions.TabIndex = 9;
            this.Conditions.DoubleClick += new System.EventHandler(this.Conditions_DoubleClick);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(5, 182);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 10;
            this.label5.Text = "新表名：";
            // 
            // NewTableName
            // 
            this.NewTableName.Location = new System.Drawing.Point(80, 179);
            this.NewTableName.Name = "NewTableName";
            this.NewTableName.Size = new System.Drawing.Size(184, 21);
            this.NewTableName.TabIndex = 11;
            // 
            // Join
            // 
            this.Join.Location = new System.Drawing.Point(7, 210);
            this.Join.Name = "Join";
            this.Join.Size = new System.Drawing.Size(75, 23);
            this.Join.TabIndex = 12;
            this.Join.Text = "生成新表";
            this.Join.UseVisualStyleBackColor = true;
            this.Join.Click += new System.EventHandler(this.Join_Click);
            // 
            // Cancel
            // 
            this.Cancel.Location = new System.Drawing.Point(189, 210);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(75, 23);
            this.Cancel.TabIndex = 13;
            this.Cancel.Text = "取消";
            this.Cancel.UseVisualStyleBackColor = true;
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // TBJoin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(270, 240);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.LeftTB);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.RightTB);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.LeftKey);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.RightKey);
            this.Controls.Add(this.AddCondition);
            this.Controls.Add(this.Conditions);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.NewTableName);
            this.Controls.Add(this.Join);
            this.Controls.Add(this.Cancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TBJoin";
            this.Text = "表连接";
            this.Load += new System.EventHandler(this.TBJoin_Load);
            this.Resize += new System.EventHandler(this.TBJoin_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
