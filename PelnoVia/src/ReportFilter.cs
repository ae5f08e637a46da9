using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace PelnoVia
{
    /// <summary>
    /// 自助查询表 B 列（筛选）的值筛选：列出左侧字段的不重复值（同时存入 PblcVar.Fary，供“自定义”的 SelfDefine2 选用），
    /// 勾选的值写成条件（='北京' 或 IN ('北京','武汉')，空白为 IS NULL）存入活动单元格；全部勾选时清除条件。
    /// </summary>
    public class ReportFilter : Form
    {
        Microsoft.Office.Interop.Excel.Application app;
        Microsoft.Office.Interop.Excel.Range cell;
        Pblc pb = new Pblc();
        const string Blank = "(空白)";
        const int MaxValues = 10000;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label FieldName;
        private System.Windows.Forms.CheckBox SlctAll;
        private System.Windows.Forms.CheckedListBox ValueList;
        private System.Windows.Forms.Button Confirm;
        private System.Windows.Forms.Button SelfDefine;
        private System.Windows.Forms.Button CancelBtn;

        public ReportFilter()
        {
            app = Globals.ThisAddIn.Application;
            cell = app.ActiveCell;
            InitializeComponent();
        }

        private void ReportFilter_Load(object sender, EventArgs e)
        {
            // 两个筛选窗口只保留一个
            Form form = System.Windows.Forms.Application.OpenForms["SelfDefine2"];
            if (form != null)
            {
                form.Close();
            }
            string field = PblcDBOPT.GetString(cell.Offset[0, -1]).Trim();
            string tn = PblcDBOPT.GetString(cell.Worksheet.Cells[1, 1]).Trim();
            FieldName.Text = "字段：" + field;
            DataTable dt;
            try
            {
                if (PblcVar.ComputeType.Equals("FolderPath"))
                {
                    dt = new ReadData().CSVTODatatable5(PblcVar.Folder + tn, field, MaxValues, pb.CsvEncoding());
                }
                else
                {
                    dt = pb.GetData("SELECT DISTINCT " + PblcDBOPT.QuoteName(field) + " FROM " + tn, "", "");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                this.Close();
                return;
            }
            List<object> vals = dt.Rows.Cast<DataRow>().Select(r => r[0]).Take(MaxValues).ToList();
            vals.Sort(TBAsistQuery.KeyComparer.CompareValue);
            PblcVar.Fary.Clear();
            List<string> items = new List<string>();
            foreach (object v in vals)
            {
                string s = ValueText(v);
                if (s.Length == 0) s = Blank;
                if (items.Contains(s)) continue;
                items.Add(s);
                if (!s.Equals(Blank)) PblcVar.Fary[s] = s;
            }
            List<string> chosen = ParseCondition(PblcDBOPT.GetString(cell).Trim());
            foreach (string s in items)
            {
                ValueList.Items.Add(s, chosen == null || chosen.Contains(s));
            }
            SlctAll.Checked = chosen == null;
            this.Top = MousePosition.Y - 15;
            this.Left = MousePosition.X + 15;
        }

        private static string ValueText(object v)
        {
            if (v == null || v is DBNull) return "";
            if (v is DateTime) return ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss").Replace(" 00:00:00", "");
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        /// <summary>本窗口写出的条件中勾选的值；单元格为空（或条件由自定义写出）时为 null，即全部勾选。</summary>
        private static List<string> ParseCondition(string cond)
        {
            if (cond.Length == 0) return null;
            List<string> res = new List<string>();
            string body = cond;
            if (body.EndsWith("OR IS NULL"))
            {
                res.Add(Blank);
                body = body.Substring(0, body.Length - "OR IS NULL".Length).Trim();
            }
            if (body.Equals("IS NULL")) return res;
            if (body.StartsWith("IN (") && body.EndsWith(")"))
            {
                body = body.Substring(4, body.Length - 5);
            }
            else if (body.StartsWith("="))
            {
                body = body.Substring(1);
            }
            else
            {
                return null;
            }
            int i = 0;
            while (i < body.Length)
            {
                if (body[i] == '\'')
                {
                    int j = i + 1;
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    while (j < body.Length)
                    {
                        if (body[j] == '\'' && j + 1 < body.Length && body[j + 1] == '\'') { sb.Append('\''); j += 2; continue; }
                        if (body[j] == '\'') break;
                        sb.Append(body[j]);
                        j++;
                    }
                    res.Add(sb.ToString());
                    i = j + 1;
                }
                else if (body[i] == ',' || body[i] == ' ')
                {
                    i++;
                }
                else
                {
                    int j = body.IndexOf(',', i);
                    if (j < 0) j = body.Length;
                    res.Add(body.Substring(i, j - i).Trim());
                    i = j;
                }
            }
            return res;
        }

        private void SlctAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < ValueList.Items.Count; i++)
            {
                ValueList.SetItemChecked(i, SlctAll.Checked);
            }
        }

        private void Confirm_Click(object sender, EventArgs e)
        {
            List<string> chosen = ValueList.CheckedItems.Cast<object>().Select(o => o.ToString()).ToList();
            if (chosen.Count == 0)
            {
                MessageBox.Show("请至少选择一个值！", "筛选", MessageBoxButtons.OK);
                return;
            }
            string cond = "";
            if (chosen.Count < ValueList.Items.Count)
            {
                bool blank = chosen.Remove(Blank);
                // 全为数值时不加引号
                bool num = chosen.All(s => PblcDBOPT.IsNumeric(s));
                List<string> lits = chosen.Select(s => num ? s : "'" + s.Replace("'", "''") + "'").ToList();
                if (lits.Count == 1)
                {
                    cond = "=" + lits[0];
                }
                else if (lits.Count > 1)
                {
                    cond = "IN (" + string.Join(",", lits) + ")";
                }
                if (blank)
                {
                    cond = cond.Length == 0 ? "IS NULL" : cond + " OR IS NULL";
                }
            }
            PblcVar.Cancl = true;
            cell.Value = cond.Length == 0 ? "" : "'" + cond;
            PblcVar.Cancl = false;
            this.Close();
        }

        private void SelfDefine_Click(object sender, EventArgs e)
        {
            new SelfDefine2().Show();
        }

        private void CancelBtn_Click(object sender, EventArgs e)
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
            this.FieldName = new System.Windows.Forms.Label();
            this.SlctAll = new System.Windows.Forms.CheckBox();
            this.ValueList = new System.Windows.Forms.CheckedListBox();
            this.Confirm = new System.Windows.Forms.Button();
            this.SelfDefine = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // FieldName
            // 
            this.FieldName.AutoSize = true;
            this.FieldName.Location = new System.Drawing.Point(12, 9);
            this.FieldName.Name = "FieldName";
            this.FieldName.Size = new System.Drawing.Size(41, 12);
            this.FieldName.TabIndex = 0;
            this.FieldName.Text = "字段：";
            // 
            // SlctAll
            // 
            this.SlctAll.AutoSize = true;
            this.SlctAll.Location = new System.Drawing.Point(14, 30);
            this.SlctAll.Name = "SlctAll";
            this.SlctAll.Size = new System.Drawing.Size(48, 16);
            this.SlctAll.TabIndex = 1;
            this.SlctAll.Text = "全选";
            this.SlctAll.UseVisualStyleBackColor = true;
            this.SlctAll.Click += new System.EventHandler(this.SlctAll_Click);
            // 
            // ValueList
            // 
            this.ValueList.CheckOnClick = true;
            this.ValueList.FormattingEnabled = true;
            this.ValueList.Location = new System.Drawing.Point(12, 52);
            this.ValueList.Name = "ValueList";
            this.ValueList.Size = new System.Drawing.Size(230, 228);
            this.ValueList.TabIndex = 2;
            // 
            // Confirm
            // 
            this.Confirm.Location = new System.Drawing.Point(12, 290);
            this.Confirm.Name = "Confirm";
            this.Confirm.Size = new System.Drawing.Size(70, 23);
            this.Confirm.TabIndex = 3;
            this.Confirm.Text = "确 定";
            this.Confirm.UseVisualStyleBackColor = true;
            this.Confirm.Click += new System.EventHandler(this.Confirm_Click);
            // 
            // SelfDefine
            // 
            this.SelfDefine.Location = new System.Drawing.Point(92, 290);
            this.SelfDefine.Name = "SelfDefine";
            this.SelfDefine.Size = new System.Drawing.Size(70, 23);
            this.SelfDefine.TabIndex = 4;
            this.SelfDefine.Text = "自定义…";
            this.SelfDefine.UseVisualStyleBackColor = true;
            this.SelfDefine.Click += new System.EventHandler(this.SelfDefine_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.Location = new System.Drawing.Point(172, 290);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(70, 23);
            this.CancelBtn.TabIndex = 5;
            this.CancelBtn.Text = "取 消";
            this.CancelBtn.UseVisualStyleBackColor = true;
            this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // ReportFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(254, 323);
            this.Controls.Add(this.FieldName);
            this.Controls.Add(this.SlctAll);
            this.Controls.Add(this.ValueList);
            this.Controls.Add(this.Confirm);
            this.Controls.Add(this.SelfDefine);
            this.Controls.Add(this.CancelBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReportFilter";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "筛选条件";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.ReportFilter_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
