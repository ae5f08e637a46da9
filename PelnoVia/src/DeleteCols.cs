using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace PelnoVia
{
    /// <summary>
    /// 删除字段：表为DBOPT上活动单元格所在行A列的表，从列表中选中（可多选）待删除的字段后删除。
    /// 数据库中执行 ALTER TABLE … DROP COLUMN；文件夹模式下把去掉这些列的数据写入新文件，再询问是否替换原表。
    /// </summary>
    public class DeleteCols : Form
    {
        private Microsoft.Office.Interop.Excel.Application app = Globals.ThisAddIn.Application;
        private Pblc pb = new Pblc();
        private ReadData rd = new ReadData();
        private string tbname = "";
        private int wid, hgt;
        private bool kj;

        private System.ComponentModel.IContainer components;

        private ListBox Fields;
        private Button Cancel;
        private Button DeleteFld;
        private Label label1;

        List<string> list = new List<string>();

        public DeleteCols()
        {
            this.InitializeComponent();
        }

        private void DeleteCols_Load(object sender, EventArgs e)
        {
            wid = this.Width;
            hgt = this.Height;
            kj = true;
            int x = SystemInformation.WorkingArea.Width / 2;
            int y = SystemInformation.WorkingArea.Height / 2;
            this.Top = y - this.Height / 2;
            this.Left = x - this.Width / 2;

            Microsoft.Office.Interop.Excel.Worksheet n = app.ActiveSheet;
            tbname = PblcDBOPT.GetString(n.Cells[app.ActiveCell.Row, 1]);
            this.Text = "删除字段-" + tbname;
            if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                DataTable dtCSV = rd.CSVTODatatable3(PblcVar.Folder + tbname, 0, pb.CsvEncoding());
                for (int i = 0; i < dtCSV.Columns.Count; i++)
                {
                    list.Add(dtCSV.Columns[i].ColumnName);
                }
            }
            else
            {
                if (PblcVar.ComputeType.Equals("Mysql")) pb.Strsql = "SELECT * FROM " + PblcDBOPT.QuoteName(tbname) + " LIMIT 0";
                if (PblcVar.ComputeType.Equals("SqlServer")) pb.Strsql = "SELECT TOP 1 * FROM " + PblcDBOPT.QuoteName(tbname) + " WHERE 1=0";
                if (PblcVar.ComputeType.Equals("Oracle")) pb.Strsql = "SELECT * FROM " + PblcDBOPT.QuoteName(tbname) + " WHERE 1 = 0";
                DataTable dt = pb.GetData(pb.Strsql, "", "");
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    list.Add(dt.Columns[i].ColumnName);
                }
            }
            Fields.Items.AddRange(list.ToArray());
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void DeleteFld_Click(object sender, EventArgs e)
        {
            if (!TestRegular()) return;
            List<string> dels = new List<string>();
            for (int i = 0; i < Fields.SelectedItems.Count; i++)
            {
                dels.Add(Fields.SelectedItems[i].ToString());
            }
            string str = string.Join(",", dels);
            string tb = PblcDBOPT.QuoteName(tbname);
            if (PblcVar.ComputeType.Equals("Mysql")) //Mysql：一条语句删除多列
            {
                pb.Strsql = "ALTER TABLE " + tb + " " + string.Join(", ", dels.Select(f => "DROP COLUMN " + PblcDBOPT.QuoteName(f)));
                if (pb.UpdateDB(pb.Strsql, "", "") < 0) return;
            }
            else if (PblcVar.ComputeType.Equals("SqlServer")) //sqlserver
            {
                pb.Strsql = "ALTER TABLE " + tb + " DROP COLUMN " + string.Join(", ", dels.Select(f => PblcDBOPT.QuoteName(f)));
                if (pb.UpdateDB(pb.Strsql, "", "") < 0) return;
            }
            else if (PblcVar.ComputeType.Equals("Oracle")) //Oracle：逐列删除
            {
                foreach (string f in dels)
                {
                    pb.Strsql = "ALTER TABLE " + tb + " DROP COLUMN " + PblcDBOPT.QuoteName(f);
                    if (pb.UpdateDB(pb.Strsql, "", "") < 0) return;
                }
            }
            else if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                DeleteCols_FolderPath(dels);
            }
            this.Close();
            MessageBox.Show("已经从表" + tbname + "中删除了字段" + str + "！", "删除字段", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// 文件夹模式：分批读取原表，去掉待删除的列后写入新表 表名_xxx，完成后询问是否替换原表。
        /// </summary>
        private void DeleteCols_FolderPath(List<string> dels)
        {
            string art = tbname.Trim();
            if (art.ToUpper().EndsWith(".CSV"))
            {
                art = art.Substring(0, art.Length - 4) + "_" + pb.RandomStr(3) + ".csv";
            }
            else
            {
                art = art.Substring(0, art.Length - 4) + "_" + pb.RandomStr(3) + ".txt";
            }
            string FilePath = PblcVar.Folder;
            PblcDBOPT.RewriteCsvTable(tbname, art, dt =>
            {
                foreach (string f in dels)
                {
                    if (dt.Columns.Contains(f)) dt.Columns.Remove(f);
                }
            }, this);
            if (MessageBox.Show("已经将修改后的数据存于表" + art + "中，是否替换原表？", "为尊重原数据友情提醒", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                if (File.Exists(FilePath + tbname))
                {
                    File.Delete(FilePath + tbname);
                }
                File.Move(FilePath + art, FilePath + tbname);
            }
            else
            {
                PblcDBOPT.GetTables("AND TABLE_NAME ='" + art + "'");
            }
        }

        //检查是否符合要求
        private bool TestRegular()
        {
            if (Fields.SelectedItems.Count == 0)
            {
                MessageBox.Show("请至少选择一个待删除的字段", "选择字段", MessageBoxButtons.OK);
                return false;
            }
            if (Fields.SelectedItems.Count == Fields.Items.Count)
            {
                MessageBox.Show("不能删除表中的全部字段，删除整张表请使用“批量删表”", "选择字段", MessageBoxButtons.OK);
                return false;
            }
            return true;
        }

        private void DeleteCols_Resize(object sender, EventArgs e)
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
            this.Fields = new System.Windows.Forms.ListBox();
            this.Cancel = new System.Windows.Forms.Button();
            this.DeleteFld = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(137, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "选择待删除的字段：";
            // 
            // Fields
            // 
            this.Fields.FormattingEnabled = true;
            this.Fields.ItemHeight = 12;
            this.Fields.Location = new System.Drawing.Point(5, 24);
            this.Fields.Name = "Fields";
            this.Fields.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.Fields.Size = new System.Drawing.Size(223, 196);
            this.Fields.TabIndex = 1;
            // 
            // DeleteFld
            // 
            this.DeleteFld.Location = new System.Drawing.Point(4, 228);
            this.DeleteFld.Name = "DeleteFld";
            this.DeleteFld.Size = new System.Drawing.Size(75, 23);
            this.DeleteFld.TabIndex = 2;
            this.DeleteFld.Text = "删除字段";
            this.DeleteFld.UseVisualStyleBackColor = true;
            this.DeleteFld.Click += new System.EventHandler(this.DeleteFld_Click);
            // 
            // Cancel
            // 
            this.Cancel.Location = new System.Drawing.Point(154, 228);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(75, 23);
            this.Cancel.TabIndex = 3;
            this.Cancel.Text = "取消";
            this.Cancel.UseVisualStyleBackColor = true;
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // DeleteCols
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(232, 256);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.DeleteFld);
            this.Controls.Add(this.Fields);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DeleteCols";
            this.Text = "删除字段";
            this.Load += new System.EventHandler(this.DeleteCols_Load);
            this.Resize += new System.EventHandler(this.DeleteCols_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
