using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace PelnoVia
{
    /// <summary>
    /// 跨库复制（BetweenServers 为 false，也是 MoreFunc.DataMove“数据导入导出”打开的方式）：把 DBOPT 活动行的表复制到
    /// 同一服务器的另一个数据库（Oracle 为另一个用户模式，文件夹为另一个文件夹）。
    /// 跨服务器（BetweenServers 为 true）：复制到另一个已保存连接（配置中同类型的连接名）所指的数据库，按批读写。
    /// </summary>
    public partial class DBCopy2 : Form
    {
        public bool BetweenServers;
        private string TBName;
        private Pblc pb = new Pblc();
        private Dictionary<string, string> cnns = new Dictionary<string, string>();
        private int wid, hgt;
        private bool kj;

        private System.ComponentModel.IContainer components;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label SourceTB;
        private ComboBox Target;
        private Button SlctFolder;
        private TextBox NewTableName;
        private Button CopyTB;
        private Button Cancel;

        public DBCopy2()
        {
            InitializeComponent();
        }

        private void DBCopy2_Load(object sender, EventArgs e)
        {
            wid = this.Width;
            hgt = this.Height;
            kj = true;
            int x = SystemInformation.WorkingArea.Width / 2;
            int y = SystemInformation.WorkingArea.Height / 2;
            this.Top = y - this.Height / 2;
            this.Left = x - this.Width / 2;

            Microsoft.Office.Interop.Excel.Application app = Globals.ThisAddIn.Application;
            Microsoft.Office.Interop.Excel.Worksheet sheet = app.ActiveSheet;
            TBName = PblcDBOPT.GetString(sheet.Cells[app.ActiveCell.Row, 1]).Trim();
            this.Text = (BetweenServers ? "跨服务器-" : "跨库复制-") + TBName;
            SourceTB.Text = TBName;
            NewTableName.Text = PblcVar.ComputeType.Equals("Oracle") ? TBName.ToUpper() : TBName;

            if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                // 文件夹中的表复制到另一个文件夹
                label2.Text = "目标文件夹：";
                SlctFolder.Visible = true;
                Target.DropDownStyle = ComboBoxStyle.Simple;
            }
            else if (BetweenServers)
            {
                label2.Text = "目标连接：";
                ConnSection section = ConfigMethod.GetSection(PblcVar.ComputeType);
                if (section != null)
                {
                    foreach (DBConnElement element in section.ElementCollection)
                    {
                        cnns[element.ConnName] = element.ConnStr;
                        Target.Items.Add(element.ConnName);
                    }
                }
            }
            else
            {
                label2.Text = "目标库：";
                string sql;
                if (PblcVar.ComputeType.Equals("Mysql"))
                    sql = "SELECT SCHEMA_NAME FROM information_schema.SCHEMATA WHERE SCHEMA_NAME <> DATABASE() AND SCHEMA_NAME NOT IN ('information_schema','mysql','performance_schema','sys') ORDER BY SCHEMA_NAME";
                else if (PblcVar.ComputeType.Equals("SqlServer"))
                    sql = "SELECT name FROM sys.databases WHERE name <> DB_NAME() AND database_id > 4 ORDER BY name";
                else
                    sql = "SELECT USERNAME FROM ALL_USERS WHERE USERNAME <> USER ORDER BY USERNAME";
                try
                {
                    foreach (DataRow r in pb.GetData(sql, "", "").Rows)
                    {
                        Target.Items.Add(Convert.ToString(r[0]));
                    }
                }
                catch (Exception)
                {
                    // 无权读取库清单时由用户输入库名
                }
            }
        }

        private void SlctFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog selectFolder = new FolderBrowserDialog();
            try { selectFolder.SelectedPath = PblcVar.Folder; } catch { }
            if (selectFolder.ShowDialog() == DialogResult.OK)
            {
                Target.Text = selectFolder.SelectedPath;
            }
        }

        private void CopyTB_Click(object sender, EventArgs e)
        {
            string target = Target.Text.Trim();
            string newTB = NewTableName.Text.Trim();
            string type = PblcVar.ComputeType;
            if (target.Length == 0)
            {
                MessageBox.Show(label2.Text.TrimEnd('：') + "不能为空", "复制表", MessageBoxButtons.OK);
                return;
            }
            if (newTB.Length == 0)
            {
                MessageBox.Show("请输入待生成的新表名", "新表名", MessageBoxButtons.OK);
                return;
            }
            if (type.Equals("FolderPath"))
            {
                string ext = Path.GetExtension(TBName);
                if (newTB.ToLower().EndsWith(".csv") || newTB.ToLower().EndsWith(".txt"))
                {
                    ext = Path.GetExtension(newTB);
                    newTB = newTB.Substring(0, newTB.Length - ext.Length);
                }
                if (!pb.IsRegularWords(newTB))
                {
                    MessageBox.Show("输入的表名只能包含汉子字母数字或下划线", "表名不规范", MessageBoxButtons.OK);
                    return;
                }
                newTB += ext;
                string folder = TableCopy.FolderOf(target);
                if (!Directory.Exists(folder))
                {
                    MessageBox.Show("文件夹不存在！", "复制表", MessageBoxButtons.OK);
                    return;
                }
                if (File.Exists(folder + newTB))
                {
                    MessageBox.Show("目标文件夹中已存在表" + newTB, "表已存在", MessageBoxButtons.OK);
                    return;
                }
                File.Copy(PblcVar.Folder + TBName, folder + newTB);
            }
            else
            {
                if (!pb.IsRegularWords(newTB))
                {
                    MessageBox.Show("输入的表名只能包含汉子字母数字或下划线", "表名不规范", MessageBoxButtons.OK);
                    return;
                }
                if (type.Equals("Oracle")) newTB = newTB.ToUpper();
                string src = PblcDBOPT.QuoteName(type, TBName);
                if (BetweenServers)
                {
                    if (!cnns.ContainsKey(target))
                    {
                        MessageBox.Show("请选择一个已保存的目标连接", "目标连接", MessageBoxButtons.OK);
                        return;
                    }
                    string cnn = cnns[target];
                    string dst = PblcDBOPT.QuoteName(type, newTB);
                    if (TableCopy.Exists(type, cnn, dst))
                    {
                        MessageBox.Show("目标库中已存在表" + newTB, "表已存在", MessageBoxButtons.OK);
                        return;
                    }
                    string title = this.Text;
                    try
                    {
                        TableCopy.Copy(type, "", TBName, type, cnn, dst, n =>
                        {
                            this.Text = title + "-已复制" + n + "行";
                            Application.DoEvents();
                        });
                    }
                    catch (Exception ex)
                    {
                        this.Text = title;
                        MessageBox.Show(ex.Message, "执行出错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                else
                {
                    // 同一服务器：库名.表名（SqlServer 为 库名..表名，取默认架构）
                    string dst = PblcDBOPT.QuoteName(type, target) + (type.Equals("SqlServer") ? ".." : ".") + PblcDBOPT.QuoteName(type, newTB);
                    if (TableCopy.Exists(type, "", dst))
                    {
                        MessageBox.Show("目标库中已存在表" + newTB, "表已存在", MessageBoxButtons.OK);
                        return;
                    }
                    int ok;
                    if (type.Equals("Mysql"))
                    {
                        ok = pb.UpdateDB("CREATE TABLE " + dst + " LIKE " + src, "", "");
                        if (ok >= 0) ok = pb.UpdateDB("INSERT INTO " + dst + " SELECT * FROM " + src, "", "");
                    }
                    else if (type.Equals("SqlServer"))
                    {
                        ok = pb.UpdateDB("SELECT * INTO " + dst + " FROM " + src, "", "");
                    }
                    else
                    {
                        ok = pb.UpdateDB("CREATE TABLE " + dst + " AS SELECT * FROM " + src, "", "");
                    }
                    if (ok < 0) return;
                }
            }
            MessageBox.Show("已将表" + TBName + "复制到" + target + "中的" + newTB, this.Text, MessageBoxButtons.OK);
            this.Close();
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void DBCopy2_Resize(object sender, EventArgs e)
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
            this.SourceTB = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.Target = new System.Windows.Forms.ComboBox();
            this.SlctFolder = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.NewTableName = new System.Windows.Forms.TextBox();
            this.CopyTB = new System.Windows.Forms.Button();
            this.Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "源表：";
            // 
            // SourceTB
            // 
            this.SourceTB.AutoSize = true;
            this.SourceTB.Location = new System.Drawing.Point(80, 12);
            this.SourceTB.Name = "SourceTB";
            this.SourceTB.Size = new System.Drawing.Size(0, 12);
            this.SourceTB.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "目标库：";
            // 
            // Target
            // 
            this.Target.FormattingEnabled = true;
            this.Target.Location = new System.Drawing.Point(80, 37);
            this.Target.Name = "Target";
            this.Target.Size = new System.Drawing.Size(150, 20);
            this.Target.TabIndex = 3;
            // 
            // SlctFolder
            // 
            this.SlctFolder.Location = new System.Drawing.Point(234, 36);
            this.SlctFolder.Name = "SlctFolder";
            this.SlctFolder.Size = new System.Drawing.Size(30, 22);
            this.SlctFolder.TabIndex = 4;
            this.SlctFolder.Text = "...";
            this.SlctFolder.UseVisualStyleBackColor = true;
            this.SlctFolder.Visible = false;
            this.SlctFolder.Click += new System.EventHandler(this.SlctFolder_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(5, 70);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 5;
            this.label3.Text = "新表名：";
            // 
            // NewTableName
            // 
            this.NewTableName.Location = new System.Drawing.Point(80, 67);
            this.NewTableName.Name = "NewTableName";
            this.NewTableName.Size = new System.Drawing.Size(150, 21);
            this.NewTableName.TabIndex = 6;
            // 
            // CopyTB
            // 
            this.CopyTB.Location = new System.Drawing.Point(7, 100);
            this.CopyTB.Name = "CopyTB";
            this.CopyTB.Size = new System.Drawing.Size(75, 23);
            this.CopyTB.TabIndex = 7;
            this.CopyTB.Text = "复制";
            this.CopyTB.UseVisualStyleBackColor = true;
            this.CopyTB.Click += new System.EventHandler(this.CopyTB_Click);
            // 
            // Cancel
            // 
            this.Cancel.Location = new System.Drawing.Point(189, 100);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(75, 23);
            this.Cancel.TabIndex = 8;
            this.Cancel.Text = "取消";
            this.Cancel.UseVisualStyleBackColor = true;
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // DBCopy2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(270, 131);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.SourceTB);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.Target);
            this.Controls.Add(this.SlctFolder);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.NewTableName);
            this.Controls.Add(this.CopyTB);
            this.Controls.Add(this.Cancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DBCopy2";
            this.Text = "跨库复制";
            this.Load += new System.EventHandler(this.DBCopy2_Load);
            this.Resize += new System.EventHandler(this.DBCopy2_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
