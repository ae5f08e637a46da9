using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    /// <summary>
    /// 数据包浏览：查看一个CSV或TXT文件前1000行或全部行的所有字段或部分字段（与 CSVPartFields 相同，
    /// 文件由路径选出，不必是当前文件夹中的表）。结果写入工作表 Top1000Rows 或 AllRows：
    /// 第1行为文件名，第2行为字段名，数据从第3行起。
    /// </summary>
    public partial class ViesCSVFiles : Form
    {
        Pblc pb;
        ReadData rd;
        private Microsoft.Office.Interop.Excel.Application app;
        private int wid;
        private int hgt;
        private bool kj;

        public ViesCSVFiles()
        {
            pb = new Pblc();
            rd = new ReadData();
            app = Globals.ThisAddIn.Application;
            InitializeComponent();
        }

        private void ViesCSVFiles_Load(object sender, EventArgs e)
        {
            wid = this.Width;
            hgt = this.Height;
            kj = true;
            Top1000Rows.Checked = true;
            int width = (SystemInformation.WorkingArea.Width) / 2;
            int height = (SystemInformation.WorkingArea.Height) / 2;
            this.Top = height - this.Height / 2;
            this.Left = width - this.Width / 2;
        }

        private void SlctFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Multiselect = false;
            openFileDialog.Title = "选择一个CSV或TXT文件";
            openFileDialog.Filter = "文本文件|*.csv;*.txt|所有文件|*.*";
            if (PblcVar.Folder != null && Directory.Exists(PblcVar.Folder))
            {
                openFileDialog.InitialDirectory = PblcVar.Folder;
            }
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                FilePath.Text = openFileDialog.FileName;
            }
        }

        /// <summary>
        /// 选定文件后列出它的字段（只读第一行）
        /// </summary>
        private void FilePath_TextChanged(object sender, EventArgs e)
        {
            FieldsCollection.Items.Clear();
            string path = FilePath.Text.Trim();
            if (path.Length == 0 || !File.Exists(path))
            {
                return;
            }
            System.Data.DataTable dt = rd.CSVTODatatable3(path, 0, pb.CsvEncoding());
            List<string> strings = new List<string>();
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                strings.Add(dt.Columns[i].ColumnName);
            }
            if (strings.Count > 0)
            {
                FieldsCollection.Items.AddRange(strings.ToArray());
            }
        }

        private void View_Click(object sender, EventArgs e)
        {
            string path = FilePath.Text.Trim();
            if (path.Length == 0 || !File.Exists(path))
            {
                MessageBox.Show("请选择一个CSV或TXT文件！", "选择文件", MessageBoxButtons.OK);
                return;
            }
            if (FieldsCollection.SelectedItems.Count == 0)
            {
                MessageBox.Show("请至少选择一个待查看的字段！", "选择字段", MessageBoxButtons.OK);
                return;
            }
            string[] flds = new string[FieldsCollection.SelectedItems.Count];
            for (int i = 0; i < FieldsCollection.SelectedItems.Count; i++)
            {
                flds[i] = FieldsCollection.SelectedItems[i].ToString();
            }
            bool top = Top1000Rows.Checked;
            System.Data.DataTable dataTable = null;
            if (top)
            {
                dataTable = rd.CSVTODatatable4(path, flds, 1000, pb.CsvEncoding());
            }
            else
            {
                dataTable = rd.CSVTODatatable(path, flds, pb.CsvEncoding());
            }
            pb.rs = dataTable.DataTableToRecordset();
            this.Close();
            app.ScreenUpdating = false;
            if (top)
            {
                PblcDBOPT.AddTable("Top1000Rows");
            }
            else
            {
                PblcDBOPT.AddTable("AllRows");
            }
            Worksheet worksheetr = app.ActiveSheet;
            worksheetr.Cells[1, 1].Value = Path.GetFileName(path);
            for (int j = 0; j < pb.rs.Fields.Count; j++)
            {
                worksheetr.Cells[2, j + 1].Value = pb.rs.Fields[j].Name;
            }
            worksheetr.Range[worksheetr.Cells[2, 1], worksheetr.Cells[2, 16384].End[XlDirection.xlToLeft]].Interior.Color = 6750156;
            worksheetr.Cells[3, 1].CopyFromRecordset(pb.rs);
            PblcDBOPT.Adjustcolumns(2);
            app.ScreenUpdating = true;
        }

        private void SlctAll_CheckedChanged(object sender, EventArgs e)
        {
            SlctAll slctAll = new SlctAll();
            slctAll.Slct(FieldsCollection);
        }

        private void ViesCSVFiles_Resize(object sender, EventArgs e)
        {
            if (kj == false)
            {
                return;
            }
            if (this.Height > hgt * 1.3)
            {
                this.Height = Convert.ToInt32(hgt * 1.3);
            }
            if (this.Width > wid * 1.3)
            {
                this.Width = Convert.ToInt32(wid * 1.3);
            }
            if (this.Height < hgt)
            {
                this.Height = hgt;
            }
            if (this.Width < wid)
            {
                this.Width = wid;
            }
        }

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox FilePath;
        private System.Windows.Forms.Button SlctFile;
        private System.Windows.Forms.ListBox FieldsCollection;
        private System.Windows.Forms.CheckBox SlctAll;
        private System.Windows.Forms.Button View;
        private System.Windows.Forms.RadioButton Top1000Rows;
        private System.Windows.Forms.RadioButton AllRows;
        private System.Windows.Forms.GroupBox groupBox1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.FilePath = new System.Windows.Forms.TextBox();
            this.SlctFile = new System.Windows.Forms.Button();
            this.FieldsCollection = new System.Windows.Forms.ListBox();
            this.SlctAll = new System.Windows.Forms.CheckBox();
            this.View = new System.Windows.Forms.Button();
            this.Top1000Rows = new System.Windows.Forms.RadioButton();
            this.AllRows = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 6;
            this.label1.Text = "文件：";
            // 
            // FilePath
            // 
            this.FilePath.Location = new System.Drawing.Point(44, 5);
            this.FilePath.Name = "FilePath";
            this.FilePath.Size = new System.Drawing.Size(141, 21);
            this.FilePath.TabIndex = 7;
            this.FilePath.TextChanged += new System.EventHandler(this.FilePath_TextChanged);
            // 
            // SlctFile
            // 
            this.SlctFile.Location = new System.Drawing.Point(185, 4);
            this.SlctFile.Name = "SlctFile";
            this.SlctFile.Size = new System.Drawing.Size(35, 23);
            this.SlctFile.TabIndex = 8;
            this.SlctFile.Text = "...";
            this.SlctFile.UseVisualStyleBackColor = true;
            this.SlctFile.Click += new System.EventHandler(this.SlctFile_Click);
            // 
            // FieldsCollection
            // 
            this.FieldsCollection.FormattingEnabled = true;
            this.FieldsCollection.ItemHeight = 12;
            this.FieldsCollection.Location = new System.Drawing.Point(3, 32);
            this.FieldsCollection.Name = "FieldsCollection";
            this.FieldsCollection.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.FieldsCollection.Size = new System.Drawing.Size(217, 184);
            this.FieldsCollection.TabIndex = 0;
            // 
            // SlctAll
            // 
            this.SlctAll.AutoSize = true;
            this.SlctAll.Location = new System.Drawing.Point(172, 224);
            this.SlctAll.Name = "SlctAll";
            this.SlctAll.Size = new System.Drawing.Size(48, 16);
            this.SlctAll.TabIndex = 1;
            this.SlctAll.Text = "全选";
            this.SlctAll.UseVisualStyleBackColor = true;
            this.SlctAll.CheckedChanged += new System.EventHandler(this.SlctAll_CheckedChanged);
            // 
            // View
            // 
            this.View.Location = new System.Drawing.Point(145, 252);
            this.View.Name = "View";
            this.View.Size = new System.Drawing.Size(75, 23);
            this.View.TabIndex = 2;
            this.View.Text = "查 看";
            this.View.UseVisualStyleBackColor = true;
            this.View.Click += new System.EventHandler(this.View_Click);
            // 
            // Top1000Rows
            // 
            this.Top1000Rows.AutoSize = true;
            this.Top1000Rows.Location = new System.Drawing.Point(7, 11);
            this.Top1000Rows.Name = "Top1000Rows";
            this.Top1000Rows.Size = new System.Drawing.Size(71, 16);
            this.Top1000Rows.TabIndex = 3;
            this.Top1000Rows.TabStop = true;
            this.Top1000Rows.Text = "前1000行";
            this.Top1000Rows.UseVisualStyleBackColor = true;
            // 
            // AllRows
            // 
            this.AllRows.AutoSize = true;
            this.AllRows.Location = new System.Drawing.Point(7, 36);
            this.AllRows.Name = "AllRows";
            this.AllRows.Size = new System.Drawing.Size(59, 16);
            this.AllRows.TabIndex = 4;
            this.AllRows.TabStop = true;
            this.AllRows.Text = "全部行";
            this.AllRows.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.Top1000Rows);
            this.groupBox1.Controls.Add(this.AllRows);
            this.groupBox1.Location = new System.Drawing.Point(3, 216);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(86, 59);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            // 
            // ViesCSVFiles
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(224, 278);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.View);
            this.Controls.Add(this.SlctAll);
            this.Controls.Add(this.FieldsCollection);
            this.Controls.Add(this.SlctFile);
            this.Controls.Add(this.FilePath);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ViesCSVFiles";
            this.Text = "数据包浏览";
            this.Load += new System.EventHandler(this.ViesCSVFiles_Load);
            this.Resize += new System.EventHandler(this.ViesCSVFiles_Resize);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
