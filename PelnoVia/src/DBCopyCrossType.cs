using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace PelnoVia
{
    /// <summary>
    /// 跨数据源：在 Mysql、SqlServer、Oracle 与文件夹（CSV/TXT 表）之间复制表。源与目标各选一个数据源类型和一个已保存的连接
    /// （配置节 Mysql / SqlServer / Oracle 中的连接名；文件夹为路径），勾选源中的表，按源字段类型在目标中建同名表并按批写入。
    /// </summary>
    public partial class DBCopyCrossType : Form
    {
        private static readonly string[] Types = { "Mysql", "SqlServer", "Oracle", "FolderPath" };
        private Dictionary<string, Dictionary<string, string>> cnns = new Dictionary<string, Dictionary<string, string>>();
        private string slctTB = "";
        private int wid, hgt;
        private bool kj;

        private System.ComponentModel.IContainer components;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private ComboBox SrcType;
        private ComboBox SrcConn;
        private Button SrcFolder;
        private CheckedListBox SrcTables;
        private ComboBox DstType;
        private ComboBox DstConn;
        private Button DstFolder;
        private Button CopyTB;
        private Button Cancel;

        public DBCopyCrossType()
        {
            InitializeComponent();
        }

        private void DBCopyCrossType_Load(object sender, EventArgs e)
        {
            wid = this.Width;
            hgt = this.Height;
            kj = true;
            int x = SystemInformation.WorkingArea.Width / 2;
            int y = SystemInformation.WorkingArea.Height / 2;
            this.Top = y - this.Height / 2;
            this.Left = x - this.Width / 2;

            foreach (string t in Types)
            {
                Dictionary<string, string> d = new Dictionary<string, string>();
                if (!t.Equals("FolderPath"))
                {
                    ConnSection section = ConfigMethod.GetSection(t);
                    if (section != null)
                    {
                        foreach (DBConnElement element in section.ElementCollection)
                        {
                            d[element.ConnName] = element.ConnStr;
                        }
                    }
                }
                cnns[t] = d;
            }
            SrcType.Items.AddRange(Types);
            DstType.Items.AddRange(Types);

            // 默认源为当前连接，勾选 DBOPT 上选中的表
            Microsoft.Office.Interop.Excel.Application app = Globals.ThisAddIn.Application;
            Microsoft.Office.Interop.Excel.Worksheet sheet = app.ActiveSheet;
            if (sheet.Name.Equals("DBOPT") && app.ActiveCell.Row > 1)
            {
                slctTB = PblcDBOPT.GetString(sheet.Cells[app.ActiveCell.Row, 1]).Trim();
            }
            if (Array.IndexOf(Types, PblcVar.ComputeType) >= 0)
            {
                SrcType.Text = PblcVar.ComputeType;
                SrcConn.Text = PblcVar.ComputeType.Equals("FolderPath") ? PblcVar.Folder : CurrentConnName(PblcVar.ComputeType);
            }
        }

        // 当前连接名
        private static string CurrentConnName(string typ)
        {
            string key = typ.Equals("Mysql") ? "MysqlConnName" : typ.Equals("SqlServer") ? "SqlConnName" : "OracleConnName";
            try
            {
                return ConfigMethod.GetAppsetting(key) ?? "";
            }
            catch (Exception)
            {
                return "";
            }
        }

        // 连接名（文件夹为路径）对应的连接串；未知时为 null
        private string CnnOf(string typ, string conn)
        {
            if (typ.Equals("FolderPath"))
            {
                return conn.Length > 0 && Directory.Exists(conn) ? TableCopy.FolderOf(conn) : null;
            }
            if (cnns.ContainsKey(typ) && cnns[typ].ContainsKey(conn)) return cnns[typ][conn];
            return null;
        }

        // 切换数据源类型时列出该类型的连接
        private static void FillConns(ComboBox conn, Button folder, Dictionary<string, string> names, string typ)
        {
            conn.Items.Clear();
            conn.Text = "";
            folder.Visible = typ.Equals("FolderPath");
            foreach (string n in names.Keys)
            {
                conn.Items.Add(n);
            }
        }

        private void SrcType_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillConns(SrcConn, SrcFolder, cnns[SrcType.Text], SrcType.Text);
        }

        private void DstType_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillConns(DstConn, DstFolder, cnns[DstType.Text], DstType.Text);
        }

        // 源连接确定后列出其中的表
        private void SrcConn_TextChanged(object sender, EventArgs e)
        {
            SrcTables.Items.Clear();
            string typ = SrcType.Text;
            string cnn = CnnOf(typ, SrcConn.Text.Trim());
            if (cnn == null) return;
            try
            {
                foreach (string tb in TableCopy.TableNames(typ, cnn))
                {
                    SrcTables.Items.Add(tb, tb.Equals(slctTB));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "连接出错", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void SrcFolder_Click(object sender, EventArgs e)
        {
            SlctFolder(SrcConn);
        }

        private void DstFolder_Click(object sender, EventArgs e)
        {
            SlctFolder(DstConn);
        }

        private static void SlctFolder(ComboBox conn)
        {
            FolderBrowserDialog selectFolder = new FolderBrowserDialog();
            try { selectFolder.SelectedPath = conn.Text.Length > 0 ? conn.Text : PblcVar.Folder; } catch { }
            if (selectFolder.ShowDialog() == DialogResult.OK)
            {
                conn.Text = selectFolder.SelectedPath;
            }
        }

        private void CopyTB_Click(object sender, EventArgs e)
        {
            string srcTyp = SrcType.Text;
            string dstTyp = DstType.Text;
            string srcCnn = Array.IndexOf(Types, srcTyp) >= 0 ? CnnOf(srcTyp, SrcConn.Text.Trim()) : null;
            string dstCnn = Array.IndexOf(Types, dstTyp) >= 0 ? CnnOf(dstTyp, DstConn.Text.Trim()) : null;
            if (srcCnn == null)
            {
                MessageBox.Show("请选择源数据源及其连接", "跨数据源", MessageBoxButtons.OK);
                return;
            }
            if (SrcTables.CheckedItems.Count == 0)
            {
                MessageBox.Show("请至少选择一个待复制的表", "跨数据源", MessageBoxButtons.OK);
                return;
            }
            if (dstCnn == null)
            {
                MessageBox.Show("请选择目标数据源及其连接", "跨数据源", MessageBoxButtons.OK);
                return;
            }
            string title = this.Text;
            List<string> copied = new List<string>();
            List<string> existed = new List<string>();
            foreach (object item in SrcTables.CheckedItems)
            {
                string tb = item.ToString();
                string name = tb;
                if (srcTyp.Equals("FolderPath") && !dstTyp.Equals("FolderPath"))
                {
                    name = Path.GetFileNameWithoutExtension(tb);
                }
                else if (dstTyp.Equals("FolderPath") && !srcTyp.Equals("FolderPath"))
                {
                    name = tb + ".csv";
                }
                if (dstTyp.Equals("Oracle")) name = name.ToUpper();
                string dst = dstTyp.Equals("FolderPath") ? name : PblcDBOPT.QuoteName(dstTyp, name);
                if (TableCopy.Exists(dstTyp, dstCnn, dst))
                {
                    existed.Add(name);
                    continue;
                }
                try
                {
                    TableCopy.Copy(srcTyp, srcCnn, tb, dstTyp, dstCnn, dst, n =>
                    {
                        this.Text = title + "-" + tb + "-已复制" + n + "行";
                        Application.DoEvents();
                    });
                }
                catch (Exception ex)
                {
                    this.Text = title;
                    MessageBox.Show("复制表" + tb + "出错：" + ex.Message, "执行出错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                copied.Add(name);
            }
            this.Text = title;
            string msg = "已复制" + copied.Count + "个表" + (copied.Count > 0 ? "：" + string.Join(",", copied) : "");
            if (existed.Count > 0) msg += "\r\n目标中已存在的表未复制：" + string.Join(",", existed);
            MessageBox.Show(msg, "跨数据源", MessageBoxButtons.OK);
            if (copied.Count > 0 && dstTyp.Equals(PblcVar.ComputeType) && DstConn.Text.Trim().Equals(dstTyp.Equals("FolderPath") ? PblcVar.Folder : CurrentConnName(dstTyp)))
            {
                // 复制到当前连接时刷新 DBOPT 的表清单
                foreach (string n in copied) PblcDBOPT.GetTables(" AND TABLE_NAME ='" + n + "'");
            }
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void DBCopyCrossType_Resize(object sender, EventArgs e)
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
            this.SrcType = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SrcConn = new System.Windows.Forms.ComboBox();
            this.SrcFolder = new System.Windows.Forms.Button();
            this.SrcTables = new System.Windows.Forms.CheckedListBox();
            this.label3 = new System.Windows.Forms.Label();
            this.DstType = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.DstConn = new System.Windows.Forms.ComboBox();
            this.DstFolder = new System.Windows.Forms.Button();
            this.CopyTB = new System.Windows.Forms.Button();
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
            this.label1.Text = "源数据源：";
            // 
            // SrcType
            // 
            this.SrcType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SrcType.FormattingEnabled = true;
            this.SrcType.Location = new System.Drawing.Point(80, 7);
            this.SrcType.Name = "SrcType";
            this.SrcType.Size = new System.Drawing.Size(150, 20);
            this.SrcType.TabIndex = 1;
            this.SrcType.SelectedIndexChanged += new System.EventHandler(this.SrcType_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 36);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "源连接：";
            // 
            // SrcConn
            // 
            this.SrcConn.FormattingEnabled = true;
            this.SrcConn.Location = new System.Drawing.Point(80, 33);
            this.SrcConn.Name = "SrcConn";
            this.SrcConn.Size = new System.Drawing.Size(150, 20);
            this.SrcConn.TabIndex = 3;
            this.SrcConn.TextChanged += new System.EventHandler(this.SrcConn_TextChanged);
            // 
            // SrcFolder
            // 
            this.SrcFolder.Location = new System.Drawing.Point(234, 32);
            this.SrcFolder.Name = "SrcFolder";
            this.SrcFolder.Size = new System.Drawing.Size(30, 22);
            this.SrcFolder.TabIndex = 4;
            this.SrcFolder.Text = "...";
            this.SrcFolder.UseVisualStyleBackColor = true;
            this.SrcFolder.Visible = false;
            this.SrcFolder.Click += new System.EventHandler(this.SrcFolder_Click);
            // 
            // SrcTables
            // 
            this.SrcTables.CheckOnClick = true;
            this.SrcTables.FormattingEnabled = true;
            this.SrcTables.Location = new System.Drawing.Point(7, 60);
            this.SrcTables.Name = "SrcTables";
            this.SrcTables.Size = new System.Drawing.Size(257, 164);
            this.SrcTables.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(5, 236);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 12);
            this.label3.TabIndex = 6;
            this.label3.Text = "目标数据源：";
            // 
            // DstType
            // 
            this.DstType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DstType.FormattingEnabled = true;
            this.DstType.Location = new System.Drawing.Point(80, 233);
            this.DstType.Name = "DstType";
            this.DstType.Size = new System.Drawing.Size(150, 20);
            this.DstType.TabIndex = 7;
            this.DstType.SelectedIndexChanged += new System.EventHandler(this.DstType_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(5, 262);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 8;
            this.label4.Text = "目标连接：";
            // 
            // DstConn
            // 
            this.DstConn.FormattingEnabled = true;
            this.DstConn.Location = new System.Drawing.Point(80, 259);
            this.DstConn.Name = "DstConn";
            this.DstConn.Size = new System.Drawing.Size(150, 20);
            this.DstConn.TabIndex = 9;
            // 
            // DstFolder
            // 
            this.DstFolder.Location = new System.Drawing.Point(234, 258);
            this.DstFolder.Name = "DstFolder";
            this.DstFolder.Size = new System.Drawing.Size(30, 22);
            this.DstFolder.TabIndex = 10;
            this.DstFolder.Text = "...";
            this.DstFolder.UseVisualStyleBackColor = true;
            this.DstFolder.Visible = false;
            this.DstFolder.Click += new System.EventHandler(this.DstFolder_Click);
            // 
            // CopyTB
            // 
            this.CopyTB.Location = new System.Drawing.Point(7, 292);
            this.CopyTB.Name = "CopyTB";
            this.CopyTB.Size = new System.Drawing.Size(75, 23);
            this.CopyTB.TabIndex = 11;
            this.CopyTB.Text = "复制";
            this.CopyTB.UseVisualStyleBackColor = true;
            this.CopyTB.Click += new System.EventHandler(this.CopyTB_Click);
            // 
            // Cancel
            // 
            this.Cancel.Location = new System.Drawing.Point(189, 292);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(75, 23);
            this.Cancel.TabIndex = 12;
            this.Cancel.Text = "取消";
            this.Cancel.UseVisualStyleBackColor = true;
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // DBCopyCrossType
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(270, 322);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.SrcType);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.SrcConn);
            this.Controls.Add(this.SrcFolder);
            this.Controls.Add(this.SrcTables);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.DstType);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.DstConn);
            this.Controls.Add(this.DstFolder);
            this.Controls.Add(this.CopyTB);
            this.Controls.Add(this.Cancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DBCopyCrossType";
            this.Text = "跨数据源";
            this.Load += new System.EventHandler(this.DBCopyCrossType_Load);
            this.Resize += new System.EventHandler(this.DBCopyCrossType_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
