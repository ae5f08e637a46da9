/*
 * Lets the user pick columns from a source table, or from a CSV/text file, and copy only those
 * columns into a new table. On load the form reads the source's column names and fills the
 * multi-select list. For Mysql, SqlServer and Oracle it gets them from a query that returns no
 * rows. In folder mode it reads them from the file in PblcVar.Folder. NewTable_Click checks the
 * input with TestRegular, then runs a dialect-specific create-from-select, or streams the file in
 * batches into a new file, and refreshes the table list through PblcDBOPT.GetTables.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PelnoVia
{
    public class FieldSlct : Form
    {
        /// <summary>
        /// Source table name, or in folder mode a file name relative to PblcVar.Folder; Load and
        /// NewTable_Click both read it, so the caller must set it before showing the form.
        /// </summary>
        public String TBName;
        private Pblc pb = new Pblc();
        private ReadData rd = new ReadData();
        /// <summary>
        /// Size captured in Load; Resize keeps the window between this size and 1.3 times it.
        /// </summary>
        private int wid, hgt;
        private bool kj;

        private System.ComponentModel.IContainer components;

        private ListBox Fields;
        private Button Cancel;
        private Button NewTable;
        private TextBox NewTableName;
        private Label label1;

        /// <summary>
        /// Column names gathered in Load, in source order, then copied into the Fields list box.
        /// </summary>
        List<string> list = new List<string>();

        public FieldSlct()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Centers the form in the working area, e.g. an area 1920 wide and a form 250 wide gives
        /// Left = 960 - 125 = 835.
        /// </summary>
        private void FieldSlct_Load(object sender, EventArgs e)
        {
            wid = this.Width;
            hgt = this.Height;
            kj = true;
            int x = SystemInformation.WorkingArea.Width / 2;
            int y = SystemInformation.WorkingArea.Height / 2;
            this.Top = y - this.Height / 2;
            this.Left = x - this.Width / 2;

            this.Text = "选取字段-" + TBName;
            // Each dialect's query is built to return zero rows, so only column metadata comes
            // back.
            if (PblcVar.ComputeType.Equals("Mysql")) pb.Strsql = "SELECT * FROM " + TBName + " LIMIT 0";//Mysql 
            if (PblcVar.ComputeType.Equals("SqlServer")) pb.Strsql = "SELECT TOP 1 * FROM " + TBName +" WHERE 1=0";//sqlserver
            if (PblcVar.ComputeType.Equals("Oracle")) pb.Strsql = "SELECT * FROM " + TBName +" WHERE 1 = 0";//Oracle
            // The file is read into a DataTable only to take its column names.
            if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                DataTable dtCSV = rd.CSVTODatatable3(PblcVar.Folder + TBName, 0, pb.CsvEncoding());
                for (int i = 0; i < dtCSV.Columns.Count; i++)
                {
                    list.Add(dtCSV.Columns[i].ColumnName);
                }
            }
            else
            {
                DataTable dt = pb.GetData(pb.Strsql, "", "");
                pb.rs = DataTableQuery.DataTableToRecordset(dt);
                for (int i = 0; i < pb.rs.Fields.Count; i++)
                {
                    list.Add(pb.rs.Fields[i].Name);
                }
                pb.CloseOdbc();
            }
            Fields.Items.AddRange(list.ToArray());
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void NewTable_Click(object sender, EventArgs e)
        {
            if (!TestRegular()) return;

            String str = "";
            for (int i = 0; i < Fields.SelectedItems.Count; i++)
            {
                // Joins the selected names with commas; the trailing comma is cut off below, so
                // "a,b," becomes "a,b".
                str += Fields.SelectedItems[i] + ",";
            }

            if (str.Length > 0) str = str.Substring(0, str.Length - 1);

            String str1 = NewTableName.Text.Trim();

            if (PblcVar.ComputeType.Equals("Mysql")) //Mysql
            {
                pb.Strsql = "CREATE TABLE " + str1 + " SELECT " + str + " FROM " + TBName;
                pb.UpdateDB(pb.Strsql, "", "");
                PblcDBOPT.GetTables(" AND TABLE_NAME ='" + str1 + "'");
            }
            else if (PblcVar.ComputeType.Equals("SqlServer")) //sqlserver
            {
                pb.Strsql = "SELECT "+str +" INTO "+str1+" FROM " + TBName;
                pb.UpdateDB(pb.Strsql, "", "");
                PblcDBOPT.GetTables(" AND TABLE_NAME ='" + str1 + "'");
            }
            else if (PblcVar.ComputeType.Equals("Oracle")) //Oracle
            {
                pb.Strsql = "CREATE TABLE " + str1 + " AS SELECT " + str + " FROM " + TBName;
                pb.UpdateDB(pb.Strsql, "", "");
                // Oracle keeps unquoted names in upper case, so the lookup uses the upper-cased
                // name.
                PblcDBOPT.GetTables(" AND TABLE_NAME ='" + str1.ToUpper() + "'");
            }
            else
            {
                String tbName = str1;
                // A name without a .csv or .txt extension takes the source's kind, e.g. source
                // a.csv and name b gives b.csv, while source a.dat and name b gives b.txt.
                if (!str1.ToLower().EndsWith(".csv") && !str1.ToLower().EndsWith(".txt"))
                {
                    if (TBName.ToLower().EndsWith(".csv"))
                    {
                        tbName += ".csv";
                    }
                    else
                    {
                        tbName += ".txt"; //文本文件
                    }
                }

                // Total line count of the source, used only as the denominator of the progress
                // percentage.
                int csvCount = rd.CountTB(PblcVar.Folder + TBName); //csv 文件总行数
                int csvJishu = 0;
                string strText = "选取字段-";
                bool title = true;

                DataTable dt = rd.CSVTODatatable3(PblcVar.Folder + TBName, 0, pb.CsvEncoding());
                // Row count per batch, passed to every CSVBatchTODT2 call below.
                int DtCount = pb.GetBatchDt(dt);

                string[] fields = str.Split(',');

                // The first call passes true and later calls pass false; the loop ends when a
                // batch comes back empty, and CloseRead follows it.
                dt = ReadBatch.CSVBatchTODT2(PblcVar.Folder + TBName, fields, DtCount, pb.CsvEncoding(), true);
                while (dt.Rows.Count>0)
                {
                    // The true flag goes only with the first batch; every later batch is saved
                    // with false.
                    if (title)
                    {
                        DataTrans.SaveDataTable(dt, TBName, tbName, true, null);
                        title = false;
                    }
                    else
                    {
                        DataTrans.SaveDataTable(dt, TBName, tbName, false, null);
                    }

                    csvJishu++;
                    // Estimated rows done = batches × DtCount × BatchMultiplier, capped at
                    // csvCount so progress stops at 100%; e.g. 2 batches, DtCount 500, multiplier
                    // 2 and 3000 lines give 2000/3000 = 66.67%.
                    decimal dec = Convert.ToDecimal(csvJishu * DtCount * ReadBatch.BatchMultiplier);
                    if (dec > csvCount) dec = csvCount;
                    this.Text = strText + (dec / csvCount).ToString("0.00%") + "-" + TBName;
                    // Lets the title repaint while the loop holds the UI thread.
                    Application.DoEvents();

                    dt = ReadBatch.CSVBatchTODT2(PblcVar.Folder + TBName, fields, DtCount,
                        pb.CsvEncoding(), false);
                }
                
                ReadBatch.CloseRead();
                PblcDBOPT.GetTables(" AND TABLE_NAME ='" + tbName + "'");
            }
            this.Close();
        }

        //检查是否符合要求
        private bool TestRegular()
        {
            // Checks run in order, and the first failure shows a message and returns false: at
            // least one field is selected, the trimmed name is non-empty, it passes
            // IsRegularWords, and IsTablein does not report it.
            if (Fields.SelectedItems.Count == 0)
            {
                MessageBox.Show("请至少选择一个字段", "选择字段", MessageBoxButtons.OK);
                return false;
            }

            String str = NewTableName.Text.Trim();
            if (str.Length == 0)
            {
                MessageBox.Show("请输入待生成的新表名", "新表名", MessageBoxButtons.OK);
                return false;
            }
            if (!pb.IsRegularWords(str))
            {
                MessageBox.Show("输入的表名只能包含汉子字母数字或下划线", "表名不规范", MessageBoxButtons.OK);
                return false;
            }
            if (pb.IsTablein(str, "", ""))
            {
                MessageBox.Show("数据库中已存在表"+str, "表已存在", MessageBoxButtons.OK);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Clamps the size to between 1.0 and 1.3 times the load-time size; e.g. a load height of
        /// 300 allows 300 to 390. Until Load sets kj, it is false, so any resize before the base
        /// size is stored is ignored.
        /// </summary>
        private void FieldSlct_Resize(object sender, EventArgs e)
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
            this.NewTable = new System.Windows.Forms.Button();
            this.NewTableName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Fields
            // 
            this.Fields.FormattingEnabled = true;
            this.Fields.ItemHeight = 12;
            this.Fields.Location = new System.Drawing.Point(5, 4);
            this.Fields.Name = "Fields";
            this.Fields.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.Fields.Size = new System.Drawing.Size(223, 196);
            this.Fields.TabIndex = 0;
            // 
            // Cancel
            // 
            this.Cancel.Location = new System.Drawing.Point(154, 233);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(75, 23);
            this.Cancel.TabIndex = 35;
            this.Cancel.Text = "取消";
            this.Cancel.UseVisualStyleBackColor = true;
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // NewTable
            // 
            this.NewTable.Location = new System.Drawing.Point(4, 233);
            this.NewTable.Name = "NewTable";
            this.NewTable.Size = new System.Drawing.Size(75, 23);
            this.NewTable.TabIndex = 34;
            this.NewTable.Text = "生成新表";
            this.NewTable.UseVisualStyleBackColor = true;
            this.NewTable.Click += new System.EventHandler(this.NewTable_Click);
            // 
            // NewTableName
            // 
            this.NewTableName.Location = new System.Drawing.Point(52, 206);
            this.NewTableName.Name = "NewTableName";
            this.NewTableName.Size = new System.Drawing.Size(131, 21);
            this.NewTableName.TabIndex = 33;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 209);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 32;
            this.label1.Text = "新表名：";
            // 
            // FieldSlct
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(232, 261);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.NewTable);
            this.Controls.Add(this.NewTableName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.Fields);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FieldSlct";
            this.Text = "选取字段";
            this.Load += new System.EventHandler(this.FieldSlct_Load);
            this.Resize += new System.EventHandler(this.FieldSlct_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
