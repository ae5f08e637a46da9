using System;
using System.Windows.Forms;

namespace PelnoVia
{
    /// <summary>
    /// 逗号分隔的 CSV/TXT 表的自助查询方式（DBOPT 表行 D 列“自助查询”弹出，无边框，指针离开时关闭）：
    /// “内存计算”读入内存计算（PblcVar.FolderComputeType = "Inn"，TBAsistQueryCSV），
    /// “SQL计算”经文本驱动以 SQL 计算（PblcVar.FolderComputeType = "Sql"，TBAsistQuery）。
    /// </summary>
    public class AsistQueryChoice : Form
    {
        Microsoft.Office.Interop.Excel.Application app;
        int row;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button InnQuery;
        private System.Windows.Forms.Button SqlQuery;

        public AsistQueryChoice()
        {
            app = Globals.ThisAddIn.Application;
            // 表行为打开时 DBOPT 上的活动单元格所在行
            row = app.ActiveCell.Row;
            InitializeComponent();
        }

        private void AsistQueryChoice_Load(object sender, EventArgs e)
        {
            this.Top = MousePosition.Y - 15;
            this.Left = MousePosition.X - 30;
        }

        private void AsistQueryChoice_MouseLeave(object sender, EventArgs e)
        {
            var mx = MousePosition.X;
            var my = MousePosition.Y;
            if (mx < this.Left || my < this.Top || mx > this.Left + this.Width || my > this.Top + this.Height)
            {
                this.Close();
            }
        }

        private void InnQuery_Click(object sender, EventArgs e)
        {
            PblcVar.FolderComputeType = "Inn";
            this.Close();
            PblcVar.Cancl = true;
            TBAsistQueryCSV.DataAnalyze(row);
            PblcVar.Cancl = false;
        }

        private void SqlQuery_Click(object sender, EventArgs e)
        {
            PblcVar.FolderComputeType = "Sql";
            this.Close();
            PblcVar.Cancl = true;
            TBAsistQuery.DataAnalyze(row);
            PblcVar.Cancl = false;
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
            this.InnQuery = new System.Windows.Forms.Button();
            this.SqlQuery = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // InnQuery
            // 
            this.InnQuery.Location = new System.Drawing.Point(8, 7);
            this.InnQuery.Name = "InnQuery";
            this.InnQuery.Size = new System.Drawing.Size(75, 23);
            this.InnQuery.TabIndex = 0;
            this.InnQuery.Text = "内存计算";
            this.InnQuery.UseVisualStyleBackColor = true;
            this.InnQuery.Click += new System.EventHandler(this.InnQuery_Click);
            // 
            // SqlQuery
            // 
            this.SqlQuery.Location = new System.Drawing.Point(96, 7);
            this.SqlQuery.Name = "SqlQuery";
            this.SqlQuery.Size = new System.Drawing.Size(75, 23);
            this.SqlQuery.TabIndex = 1;
            this.SqlQuery.Text = "SQL计算";
            this.SqlQuery.UseVisualStyleBackColor = true;
            this.SqlQuery.Click += new System.EventHandler(this.SqlQuery_Click);
            // 
            // AsistQueryChoice
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.PaleGreen;
            this.ClientSize = new System.Drawing.Size(179, 37);
            this.Controls.Add(this.InnQuery);
            this.Controls.Add(this.SqlQuery);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "AsistQueryChoice";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "自助查询";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.AsistQueryChoice_Load);
            this.MouseLeave += new System.EventHandler(this.AsistQueryChoice_MouseLeave);
            this.ResumeLayout(false);
        }
    }
}
