using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace PelnoVia
{
    /// <summary>
    /// 删除重复项：表为DBOPT上活动单元格所在行A列的表。选中的字段（或全部字段）的值都相同的记录视为重复，
    /// 每组只保留其中一条记录。文件夹模式下把去重后的数据写入新文件，再询问是否替换原表。
    /// </summary>
    public class RemoveDupc : Form
    {
        private Microsoft.Office.Interop.Excel.Application app = Globals.ThisAddIn.Application;
        private Pblc pb = new Pblc();
        private ReadData rd = new ReadData();
        private string tbname = "";
        private int wid, hgt;
        private bool kj;

        private System.ComponentModel.IContainer components;

        private ListBox Fields;
        private CheckBox AllFields;
        private Button Cancel;
        private Button RemoveDup;
        private Label label1;

        List<string> list = new List<string>();

        public RemoveDupc()
        {
            this.InitializeComponent();
        }

        private void RemoveDupc_Load(object sender, EventArgs e)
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
            this.Text = "删除重复项-" + tbname;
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

        //全部字段：选中或取消选中列表中的所有字段
        private void AllFields_CheckedChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < Fields.Items.Count; i++)
            {
                Fields.SetSelected(i, AllFields.Checked);
            }
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void RemoveDup_Click(object sender, EventArgs e)
        {
            if (Fields.SelectedItems.Count == 0)
            {
                MessageBox.Show("请至少选择一个字段", "选择字段", MessageBoxButtons.OK);
                return;
            }
            List<string> keys = new List<string>();
            for (int i = 0; i < Fields.SelectedItems.Count; i++)
            {
                keys.Add(Fields.SelectedItems[i].ToString());
            }
            int dre;
            if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                dre = RemoveDup_FolderPath(keys);
            }
            else
            {
                dre = RemoveDup_DB(keys);
            }
            if (dre < 0) return;
            this.Close();
            MessageBox.Show("已经删除了表" + tbname + "中的" + dre + "条重复记录！", "删除重复项", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// 数据库：SqlServer 经 ROW_NUMBER 的公用表表达式直接删除每组第一条以外的记录；Mysql 与 Oracle
        /// 把每组第一条记录存入临时表，清空原表后再写回，原表的结构不变。返回删除的记录数，出错时为 -1。
        /// </summary>
        private int RemoveDup_DB(List<string> keys)
        {
            string tb = PblcDBOPT.QuoteName(tbname);
            string part = string.Join(",", keys.Select(f => PblcDBOPT.QuoteName(f)));
            string cols = string.Join(",", list.Select(f => PblcDBOPT.QuoteName(f)));
            int before = Convert.ToInt32(pb.GetData("SELECT COUNT(1) FROM " + tb, "", "").Rows[0][0]);
            if (PblcVar.ComputeType.Equals("SqlServer"))
            {
                pb.Strsql = "WITH TP AS (SELECT ROW_NUMBER() OVER (PARTITION BY " + part + " ORDER BY " + part + ") AS RN FROM " + tb + ") DELETE FROM TP WHERE RN > 1";
                return pb.UpdateDB(pb.Strsql, "", "");
            }
            string tp = PblcVar.ComputeType.Equals("Oracle") ? "TP_" + pb.RandomStr(12).ToUpper() : "tp_" + pb.RandomStr(12);
            string rn = PblcDBOPT.QuoteName(PblcVar.ComputeType.Equals("Oracle") ? "RN_" + pb.RandomStr(5).ToUpper() : "rn_" + pb.RandomStr(5));
            pb.Strsql = "CREATE TABLE " + PblcDBOPT.QuoteName(tp) + " AS SELECT " + cols + " FROM (SELECT a.*, ROW_NUMBER() OVER (PARTITION BY "
                + part + " ORDER BY " + part + ") " + rn + " FROM " + tb + " a) b WHERE " + rn + " = 1";
            if (pb.UpdateDB(pb.Strsql, "", "") < 0) return -1;
            int kept = Convert.ToInt32(pb.GetData("SELECT COUNT(1) FROM " + PblcDBOPT.QuoteName(tp), "", "").Rows[0][0]);
            if (kept < before)
            {
                if (pb.UpdateDB("DELETE FROM " + tb, "", "") < 0) return -1;
                // 写回失败时保留临时表（其中为去重后的全部记录）
                if (pb.UpdateDB("INSERT INTO " + tb + " (" + cols + ") SELECT " + cols + " FROM " + PblcDBOPT.QuoteName(tp), "", "") < 0)
                {
                    PblcDBOPT.GetTables(" AND TABLE_NAME ='" + tp + "'");
                    return -1;
                }
            }
            pb.DropTable(tp, "", "");
            return before - kept;
        }

        /// <summary>
        /// 文件夹模式：分批读取原表，只写出选中字段的值组合第一次出现的记录到新表 表名_xxx，
        /// 完成后询问是否替换原表。返回删除的记录数。
        /// </summary>
        private int RemoveDup_FolderPath(List<string> keys)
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
            int dre = 0;
            HashSet<string> seen = new HashSet<string>();
            PblcDBOPT.RewriteCsvTable(tbname, art, dt =>
            {
                foreach (DataRow dr in dt.Rows.Cast<DataRow>().ToArray())
                {
                    string key = string.Join("\u0001", keys.Select(f => Convert.ToString(dr[f])));
                    if (!seen.Add(key))
                    {
                        dt.Rows.Remove(dr);
                        dre++;
                    }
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
            return dre;
        }

        private void RemoveDupc_Resize(object sender, EventArgs e)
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
            this.AllFields = new System.Windows.Forms.CheckBox();
            this.Fields = new System.Windows.Forms.ListBox();
            this.RemoveDup = new System.Windows.Forms.Button();
            this.Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(125, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "按以下字段判断重复：";
            // 
            // AllFields
            // 
            this.AllFields.AutoSize = true;
            this.AllFields.Location = new System.Drawing.Point(152, 4);
            this.AllFields.Name = "AllFields";
            this.AllFields.Size = new System.Drawing.Size(72, 16);
            this.AllFields.TabIndex = 1;
            this.AllFields.Text = "全部字段";
            this.AllFields.UseVisualStyleBackColor = true;
            this.AllFields.CheckedChanged += new System.EventHandler(this.AllFields_CheckedChanged);
            // 
            // Fields
            // 
            this.Fields.FormattingEnabled = true;
            this.Fields.ItemHeight = 12;
            this.Fields.Location = new System.Drawing.Point(5, 24);
            this.Fields.Name = "Fields";
            this.Fields.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.Fields.Size = new System.Drawing.Size(223, 196);
            this.Fields.TabIndex = 2;
            // 
            // RemoveDup
            // 
            this.RemoveDup.Location = new System.Drawing.Point(4, 228);
            this.RemoveDup.Name = "RemoveDup";
            this.RemoveDup.Size = new System.Drawing.Size(75, 23);
            this.RemoveDup.TabIndex = 3;
            this.RemoveDup.Text = "删重复项";
            this.RemoveDup.UseVisualStyleBackColor = true;
            this.RemoveDup.Click += new System.EventHandler(this.RemoveDup_Click);
            // 
            // Cancel
            // 
            this.Cancel.Location = new System.Drawing.Point(154, 228);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(75, 23);
            this.Cancel.TabIndex = 4;
            this.Cancel.Text = "取消";
            this.Cancel.UseVisualStyleBackColor = true;
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // RemoveDupc
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(232, 256);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.RemoveDup);
            this.Controls.Add(this.Fields);
            this.Controls.Add(this.AllFields);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RemoveDupc";
            this.Text = "删除重复项";
            this.Load += new System.EventHandler(this.RemoveDupc_Load);
            this.Resize += new System.EventHandler(this.RemoveDupc_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
