using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace PelnoVia
{
    /// <summary>
    /// 字段匹配：根据匹配条件（被匹配表字段 = 匹配表字段，可多个）把匹配表中的指定字段匹配到被匹配表的新字段中；
    /// 没有指定匹配字段时新字段为 0 或 1，0 表示匹配不到，1 表示匹配到。匹配到多条时取最大值。
    /// 文件夹中的表经文本驱动计算后重写被匹配表的文件。
    /// </summary>
    public partial class FieldsMatch : Form
    {
        private Pblc pb = new Pblc();
        private List<string[]> conds = new List<string[]>();
        private int wid, hgt;
        private bool kj;

        private System.ComponentModel.IContainer components;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private ComboBox TargetTB;
        private ComboBox SourceTB;
        private ComboBox TargetKey;
        private ComboBox SourceKey;
        private Button AddCondition;
        private ListBox Conditions;
        private ComboBox MatchField;
        private TextBox NewField;
        private Button Match;
        private Button Cancel;

        public FieldsMatch()
        {
            InitializeComponent();
        }

        private void FieldsMatch_Load(object sender, EventArgs e)
        {
            wid = this.Width;
            hgt = this.Height;
            kj = true;
            int x = SystemInformation.WorkingArea.Width / 2;
            int y = SystemInformation.WorkingArea.Height / 2;
            this.Top = y - this.Height / 2;
            this.Left = x - this.Width / 2;

            List<string> tables = TableCopy.TableNames(PblcVar.ComputeType, "");
            TargetTB.Items.AddRange(tables.ToArray());
            SourceTB.Items.AddRange(tables.ToArray());
            NewField.Text = "匹配结果";
            // DBOPT 上选中的表作为被匹配表
            Microsoft.Office.Interop.Excel.Application app = Globals.ThisAddIn.Application;
            Microsoft.Office.Interop.Excel.Worksheet sheet = app.ActiveSheet;
            if (sheet.Name.Equals("DBOPT") && app.ActiveCell.Row > 1)
            {
                string tb = PblcDBOPT.GetString(sheet.Cells[app.ActiveCell.Row, 1]).Trim();
                if (tables.Contains(tb)) TargetTB.Text = tb;
            }
        }

        private void TargetTB_SelectedIndexChanged(object sender, EventArgs e)
        {
            TargetKey.Items.Clear();
            TargetKey.Items.AddRange(TableCopy.FieldNames(PblcVar.ComputeType, "", TargetTB.Text).ToArray());
            ClearConditions();
        }

        private void SourceTB_SelectedIndexChanged(object sender, EventArgs e)
        {
            string[] flds = TableCopy.FieldNames(PblcVar.ComputeType, "", SourceTB.Text).ToArray();
            SourceKey.Items.Clear();
            SourceKey.Items.AddRange(flds);
            MatchField.Items.Clear();
            MatchField.Items.Add("");
            MatchField.Items.AddRange(flds);
            ClearConditions();
        }

        private void ClearConditions()
        {
            conds.Clear();
            Conditions.Items.Clear();
        }

        private void MatchField_SelectedIndexChanged(object sender, EventArgs e)
        {
            NewField.Text = MatchField.Text.Length > 0 ? MatchField.Text : "匹配结果";
        }

        private void AddCondition_Click(object sender, EventArgs e)
        {
            if (TargetKey.Text.Length == 0 || SourceKey.Text.Length == 0)
            {
                MessageBox.Show("请选择匹配条件两边的字段", "匹配条件", MessageBoxButtons.OK);
                return;
            }
            conds.Add(new string[] { TargetKey.Text, SourceKey.Text });
            Conditions.Items.Add(TargetKey.Text + " = " + SourceKey.Text);
        }

        // 双击删除条件
        private void Conditions_DoubleClick(object sender, EventArgs e)
        {
            int i = Conditions.SelectedIndex;
            if (i < 0) return;
            conds.RemoveAt(i);
            Conditions.Items.RemoveAt(i);
        }

        private void Match_Click(object sender, EventArgs e)
        {
            string typ = PblcVar.ComputeType;
            string tgt = TargetTB.Text;
            string src = SourceTB.Text;
            string mfld = MatchField.Text;
            string nfld = NewField.Text.Trim();
            if (tgt.Length == 0 || src.Length == 0)
            {
                MessageBox.Show("请选择被匹配表和匹配表", "字段匹配", MessageBoxButtons.OK);
                return;
            }
            if (conds.Count == 0)
            {
                MessageBox.Show("请添加匹配条件", "匹配条件", MessageBoxButtons.OK);
                return;
            }
            if (!pb.IsRegularWords(nfld))
            {
                MessageBox.Show("输入的字段名只能包含汉子字母数字或下划线", "字段名不规范", MessageBoxButtons.OK);
                return;
            }
            if (TargetKey.Items.Cast<object>().Any(f => f.ToString().Equals(nfld, StringComparison.OrdinalIgnoreCase)))
            {
                MessageBox.Show("表" + tgt + "中已存在字段" + nfld, "字段已存在", MessageBoxButtons.OK);
                return;
            }
            string t = PblcDBOPT.QuoteName(typ, tgt);
            string where = string.Join(" AND ", conds.Select(c => "s." + PblcDBOPT.QuoteName(typ, c[1]) + " = " + (typ.Equals("FolderPath") ? "t" : t) + "." + PblcDBOPT.QuoteName(typ, c[0])));
            string from = " FROM " + PblcDBOPT.QuoteName(typ, src) + " s WHERE " + where;
            string expr = mfld.Length > 0
                ? "(SELECT MAX(s." + PblcDBOPT.QuoteName(typ, mfld) + ")" + from + ")"
                : "CASE WHEN EXISTS (SELECT 1" + from + ") THEN 1 ELSE 0 END";
            string nf = PblcDBOPT.QuoteName(typ, typ.Equals("Oracle") ? nfld.ToUpper() : nfld);
            if (typ.Equals("FolderPath"))
            {
                DataTable dt;
                try
                {
                    dt = pb.GetData("SELECT t.*, " + expr + " AS " + nf + " FROM " + t + " t", "", "");
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "执行出错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                DataTrans.SaveDataTable(dt, tgt, tgt, true, null);
            }
            else
            {
                string ftype = mfld.Length > 0 ? TableCopy.FieldType(typ, "", src, mfld) : TableCopy.ColumnType(typ, typeof(int), 0, 0, 0);
                if (pb.UpdateDB("ALTER TABLE " + t + " ADD " + nf + " " + ftype, "", "") < 0) return;
                if (pb.UpdateDB("UPDATE " + t + " SET " + nf + " = " + expr, "", "") < 0) return;
            }
            MessageBox.Show("已将" + (mfld.Length > 0 ? "字段" + mfld : "匹配结果") + "匹配到表" + tgt + "的字段" + nfld, "字段匹配", MessageBoxButtons.OK);
            this.Close();
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void FieldsMatch_Resize(object sender, EventArgs e)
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
            this.TargetTB = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SourceTB = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.TargetKey = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.SourceKey = new System.Windows.Forms.ComboBox();
            this.AddCondition = new System.Windows.Forms.Button();
            this.Conditions = new System.Windows.Forms.ListBox();
            this.label5 = new System.Windows.Forms.Label();
            this.MatchField = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.NewField = new System.Windows.Forms.TextBox();
            this.Match = new System.Windows.Forms.Button();
            this.Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "被匹配表：";
            // 
            // TargetTB
            // 
            this.TargetTB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TargetTB.FormattingEnabled = true;
            this.TargetTB.Location = new System.Drawing.Point(80, 7);
            this.TargetTB.Name = "TargetTB";
            this.TargetTB.Size = new System.Drawing.Size(184, 20);
            this.TargetTB.TabIndex = 1;
            this.TargetTB.SelectedIndexChanged += new System.EventHandler(this.TargetTB_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 36);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "匹配表：";
            // 
            // SourceTB
            // 
            this.SourceTB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SourceTB.FormattingEnabled = true;
            this.SourceTB.Location = new System.Drawing.Point(80, 33);
            this.SourceTB.Name = "SourceTB";
            this.SourceTB.Size = new System.Drawing.Size(184, 20);
            this.SourceTB.TabIndex = 3;
            this.SourceTB.SelectedIndexChanged += new System.EventHandler(this.SourceTB_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(5, 62);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "匹配条件：";
            // 
            // TargetKey
            // 
            this.TargetKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TargetKey.FormattingEnabled = true;
            this.TargetKey.Location = new System.Drawing.Point(7, 80);
            this.TargetKey.Name = "TargetKey";
            this.TargetKey.Size = new System.Drawing.Size(95, 20);
            this.TargetKey.TabIndex = 5;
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
            // SourceKey
            // 
            this.SourceKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SourceKey.FormattingEnabled = true;
            this.SourceKey.Location = new System.Drawing.Point(121, 80);
            this.SourceKey.Name = "SourceKey";
            this.SourceKey.Size = new System.Drawing.Size(95, 20);
            this.SourceKey.TabIndex = 7;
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
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 10;
            this.label5.Text = "匹配字段：";
            // 
            // MatchField
            // 
            this.MatchField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.MatchField.FormattingEnabled = true;
            this.MatchField.Location = new System.Drawing.Point(80, 179);
            this.MatchField.Name = "MatchField";
            this.MatchField.Size = new System.Drawing.Size(184, 20);
            this.MatchField.TabIndex = 11;
            this.MatchField.SelectedIndexChanged += new System.EventHandler(this.MatchField_SelectedIndexChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(5, 208);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 12);
            this.label6.TabIndex = 12;
            this.label6.Text = "新字段名：";
            // 
            // NewField
            // 
            this.NewField.Location = new System.Drawing.Point(80, 205);
            this.NewField.Name = "NewField";
            this.NewField.Size = new System.Drawing.Size(184, 21);
            this.NewField.TabIndex = 13;
            // 
            // Match
            // 
            this.Match.Location = new System.Drawing.Point(7, 236);
            this.Match.Name = "Match";
            this.Match.Size = new System.Drawing.Size(75, 23);
            this.Match.TabIndex = 14;
            this.Match.Text = "匹配";
            this.Match.UseVisualStyleBackColor = true;
            this.Match.Click += new System.EventHandler(this.Match_Click);
            // 
            // Cancel
            // 
            this.Cancel.Location = new System.Drawing.Point(189, 236);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(75, 23);
            this.Cancel.TabIndex = 15;
            this.Cancel.Text = "取消";
            this.Cancel.UseVisualStyleBackColor = true;
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // FieldsMatch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(270, 266);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.TargetTB);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.SourceTB);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.TargetKey);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.SourceKey);
            this.Controls.Add(this.AddCondition);
            this.Controls.Add(this.Conditions);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.MatchField);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.NewField);
            this.Controls.Add(this.Match);
            this.Controls.Add(this.Cancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FieldsMatch";
            this.Text = "字段匹配";
            this.Load += new System.EventHandler(this.FieldsMatch_Load);
            this.Resize += new System.EventHandler(this.FieldsMatch_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
