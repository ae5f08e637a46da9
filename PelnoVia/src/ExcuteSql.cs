using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace PelnoVia
{
    /// <summary>
    /// SQL语句（DBOPT E1）：在当前连接（文件夹模式为文本驱动）上执行输入的语句，多条以分号分隔。
    /// 有结果集的语句结果写入 QueryTable 工作表（PblcDBOPT.ExcWithNoDes）；
    /// 写成“语句 -> 工作表!单元格”或“连接 -> 语句 -> 工作表!单元格”的，结果写到指定位置（PblcDBOPT.ExcWithDes）。
    /// </summary>
    public partial class ExcuteSql : Form
    {
        private System.ComponentModel.IContainer components = null;
        private TextBox SqlBox;
        private Button Excute;
        private Label State;

        public ExcuteSql()
        {
            InitializeComponent();
        }

        /// <summary>编辑框中的语句</summary>
        public string SqlText
        {
            get { return SqlBox.Text; }
            set { SqlBox.Text = value; }
        }

        private void ExcuteSql_Load(object sender, EventArgs e)
        {
            int x = SystemInformation.WorkingArea.Width / 2;
            int y = SystemInformation.WorkingArea.Height / 2;
            this.Top = y - this.Height / 2;
            this.Left = x - this.Width / 2;
            this.Text = "SQL语句 - " + PblcVar.ComputeType;
        }

        /// <summary>按分号切分语句，引号内的分号不切。</summary>
        private static List<string> SplitSql(string text)
        {
            List<string> list = new List<string>();
            StringBuilder sb = new StringBuilder();
            char quote = '\0';
            foreach (char c in text)
            {
                if (quote != '\0')
                {
                    if (c == quote) quote = '\0';
                }
                else if (c == '\'' || c == '"' || c == '`')
                {
                    quote = c;
                }
                else if (c == ';')
                {
                    if (sb.ToString().Trim().Length > 0) list.Add(sb.ToString().Trim());
                    sb.Clear();
                    continue;
                }
                sb.Append(c);
            }
            if (sb.ToString().Trim().Length > 0) list.Add(sb.ToString().Trim());
            return list;
        }

        private void Excute_Click(object sender, EventArgs e)
        {
            if (ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/查看表/SQL语句/SQL语句.mp4", "SQL语句");
                return;
            }
            if (PblcVar.ComputeType.Equals(""))
            {
                MessageBox.Show("请连接数据库！", "连接数据库", MessageBoxButtons.OK);
                return;
            }
            List<string> sqls = SplitSql(SqlBox.Text);
            if (sqls.Count == 0)
            {
                MessageBox.Show("请输入SQL语句！", "SQL语句", MessageBoxButtons.OK);
                return;
            }
            int done = 0;
            int rows = 0;
            foreach (string sql in sqls)
            {
                try
                {
                    if (sql.Contains("->"))
                    {
                        PblcDBOPT.ExcWithDes(sql);
                    }
                    else
                    {
                        int n = PblcDBOPT.ExcWithNoDes(sql);
                        if (n > 0) rows += n;
                    }
                    done++;
                }
                catch (Exception ex)
                {
                    Globals.ThisAddIn.Application.ScreenUpdating = true;
                    State.Text = "第 " + (done + 1) + " 条语句出错";
                    MessageBox.Show("第 " + (done + 1) + " 条语句执行出错：\r\n" + ex.Message, "SQL语句出错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            State.Text = "已执行 " + done + " 条语句，返回或影响 " + rows + " 行";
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
            this.SqlBox = new System.Windows.Forms.TextBox();
            this.Excute = new System.Windows.Forms.Button();
            this.State = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // SqlBox
            // 
            this.SqlBox.AcceptsReturn = true;
            this.SqlBox.AcceptsTab = true;
            this.SqlBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.SqlBox.Font = new System.Drawing.Font("Consolas", 10F);
            this.SqlBox.Location = new System.Drawing.Point(8, 8);
            this.SqlBox.Multiline = true;
            this.SqlBox.Name = "SqlBox";
            this.SqlBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.SqlBox.Size = new System.Drawing.Size(464, 220);
            this.SqlBox.TabIndex = 0;
            this.SqlBox.WordWrap = false;
            // 
            // Excute
            // 
            this.Excute.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Excute.Location = new System.Drawing.Point(397, 236);
            this.Excute.Name = "Excute";
            this.Excute.Size = new System.Drawing.Size(75, 23);
            this.Excute.TabIndex = 1;
            this.Excute.Text = "执 行";
            this.Excute.UseVisualStyleBackColor = true;
            this.Excute.Click += new System.EventHandler(this.Excute_Click);
            // 
            // State
            // 
            this.State.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.State.AutoSize = true;
            this.State.Location = new System.Drawing.Point(8, 241);
            this.State.Name = "State";
            this.State.Size = new System.Drawing.Size(300, 12);
            this.State.TabIndex = 3;
            // 
            // ExcuteSql
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(480, 266);
            this.Controls.Add(this.State);
            this.Controls.Add(this.Excute);
            this.Controls.Add(this.SqlBox);
            this.MinimumSize = new System.Drawing.Size(300, 200);
            this.Name = "ExcuteSql";
            this.ShowInTaskbar = false;
            this.Text = "SQL语句";
            this.Load += new System.EventHandler(this.ExcuteSql_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
