using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    /// <summary>
    /// 数据转换：把一个文件，或一个文件夹中的 txt、csv、xlsx、xml、json 文件转换为 csv 或 txt 文件。
    /// 新文件与原文件同名、在同一文件夹；txt 按当前的分隔符（PblcVar.delimiter）读写，csv 用逗号（ReadData、DataTrans）。
    /// </summary>
    public partial class FileToCSV : Form
    {
        private int wid;
        private int hgt;
        private bool kj;
        Pblc pb = new Pblc();
        ReadData rd = new ReadData();

        public FileToCSV()
        {
            InitializeComponent();
        }

        private void FileToCSV_Load(object sender, EventArgs e)
        {
            wid = this.Width;
            hgt = this.Height;
            kj = true;
            ToCsv.Checked = true;
            if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                FilePath.Text = PblcVar.Folder;
            }
            int screenWidth = SystemInformation.WorkingArea.Width / 2;
            int screenHeight = SystemInformation.WorkingArea.Height / 2;
            this.Top = screenHeight - this.Height / 2;
            this.Left = screenWidth - this.Width / 2;
        }

        private void SlctFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.Description = "选择待转换文件所在的文件夹";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                FilePath.Text = dialog.SelectedPath;
            }
        }

        private void ConvertNow_Click(object sender, EventArgs e)
        {
            string path = FilePath.Text.Trim();
            List<string> files = new List<string>();
            if (path.Length > 0 && Directory.Exists(path))
            {
                string[] all = Directory.GetFiles(path);
                Array.Sort(all, StringComparer.OrdinalIgnoreCase);
                foreach (string f in all)
                {
                    if (IsConvertible(f))
                    {
                        files.Add(f);
                    }
                }
            }
            else if (path.Length > 0 && File.Exists(path) && IsConvertible(path))
            {
                files.Add(path);
            }
            else
            {
                MessageBox.Show("请选择待转换的文件或文件夹", "选择文件", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            string affix = ToCsv.Checked ? ".csv" : ".txt";
            List<string> newFiles = new List<string>();
            foreach (string f in files)
            {
                // 已是目标格式的文件不转换
                if (Path.GetExtension(f).Equals(affix, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                string newf = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(f)), Path.GetFileNameWithoutExtension(f) + affix);
                try
                {
                    DataTable dt = ReadFile(f);
                    DataTrans.SaveDataTable(dt, f, newf, true, pb.CsvEncoding());
                    newFiles.Add(Path.GetFileName(newf));
                }
                catch (Exception ex)
                {
                    MessageBox.Show("文件" + Path.GetFileName(f) + "转换失败：" + ex.Message, "数据转换", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            // 新文件在当前连接的文件夹中时，刷新 DBOPT 的表清单
            if (newFiles.Count > 0 && PblcVar.ComputeType.Equals("FolderPath") && SameFolder(Path.GetDirectoryName(Path.GetFullPath(files[0])), PblcVar.Folder))
            {
                PblcDBOPT.GetTables("");
            }
            Close();
            MessageBox.Show("完成了数据转换，产生了新文件" + string.Join(",", newFiles.ToArray()), "数据转换", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private static bool IsConvertible(string file)
        {
            switch (Path.GetExtension(file).ToUpper())
            {
                case ".TXT":
                case ".CSV":
                case ".XLSX":
                case ".XLS":
                case ".XML":
                case ".JSON":
                    return true;
                default:
                    return false;
            }
        }

        private static bool SameFolder(string a, string b)
        {
            if (string.IsNullOrEmpty(a) || string.IsNullOrEmpty(b)) return false;
            char[] ends = new char[] { '\\', '/' };
            return Path.GetFullPath(a).TrimEnd(ends).Equals(Path.GetFullPath(b).TrimEnd(ends), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 读入一个文件：首行（xlsx 为第一个工作表的首行）为字段名
        /// </summary>
        private DataTable ReadFile(string file)
        {
            switch (Path.GetExtension(file).ToUpper())
            {
                case ".XML":
                    DataSet ds = new DataSet();
                    ds.ReadXml(file);
                    return ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
                case ".JSON":
                    return JsonConvert.DeserializeObject<DataTable>(File.ReadAllText(file, pb.CsvEncoding()));
                case ".XLSX":
                case ".XLS":
                    return ReadWorkbook(file);
                default:
                    return rd.CSVTODatatable2(file, pb.CsvEncoding());
            }
        }

        private DataTable ReadWorkbook(string file)
        {
            Excel.Application app = Globals.ThisAddIn.Application;
            Excel.Workbook active = app.ActiveWorkbook;
            Excel.Workbook wb = app.Workbooks.Open(file);
            DataTable dt = new DataTable(Path.GetFileNameWithoutExtension(file));
            try
            {
                Excel.Worksheet ws = wb.Worksheets[1];
                object v = ws.UsedRange.Value2;
                object[,] ary = v as object[,];
                if (ary == null)
                {
                    ary = new object[,] { { v } };
                }
                int r0 = ary.GetLowerBound(0), c0 = ary.GetLowerBound(1);
                for (int c = c0; c <= ary.GetUpperBound(1); c++)
                {
                    string name = Convert.ToString(ary[r0, c]);
                    if (name.Length == 0 || dt.Columns.Contains(name))
                    {
                        name = "F" + (c - c0 + 1);
                    }
                    dt.Columns.Add(name);
                }
                for (int r = r0 + 1; r <= ary.GetUpperBound(0); r++)
                {
                    object[] vals = new object[dt.Columns.Count];
                    for (int c = c0; c <= ary.GetUpperBound(1); c++)
                    {
                        vals[c - c0] = Convert.ToString(ary[r, c]);
                    }
                    dt.Rows.Add(vals);
                }
            }
            finally
            {
                wb.Close(false);
                if (active != null)
                {
                    active.Activate();
                }
            }
            return dt;
        }

        private void FileToCSV_Resize(object sender, EventArgs e)
        {
            if (kj == false) return;
            if (this.Height > hgt * 1.3) this.Height = Convert.ToInt32(hgt * 1.3);
            if (this.Width > wid * 1.3) this.Width = Convert.ToInt32(wid * 1.3);
            if (this.Height < hgt) this.Height = hgt;
            if (this.Width < wid) this.Width = wid;
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox FilePath;
        private System.Windows.Forms.Button SlctFolder;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton ToCsv;
        private System.Windows.Forms.RadioButton ToTxt;
        private System.Windows.Forms.Button ConvertNow;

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
            this.SlctFolder = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ToCsv = new System.Windows.Forms.RadioButton();
            this.ToTxt = new System.Windows.Forms.RadioButton();
            this.ConvertNow = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "文件路径：";
            // 
            // FilePath
            // 
            this.FilePath.Location = new System.Drawing.Point(70, 5);
            this.FilePath.Name = "FilePath";
            this.FilePath.Size = new System.Drawing.Size(309, 21);
            this.FilePath.TabIndex = 1;
            // 
            // SlctFolder
            // 
            this.SlctFolder.Location = new System.Drawing.Point(379, 4);
            this.SlctFolder.Name = "SlctFolder";
            this.SlctFolder.Size = new System.Drawing.Size(35, 23);
            this.SlctFolder.TabIndex = 2;
            this.SlctFolder.Text = "...";
            this.SlctFolder.UseVisualStyleBackColor = true;
            this.SlctFolder.Click += new System.EventHandler(this.SlctFolder_Click);
            // 
            // ToCsv
            // 
            this.ToCsv.AutoSize = true;
            this.ToCsv.Location = new System.Drawing.Point(10, 16);
            this.ToCsv.Name = "ToCsv";
            this.ToCsv.Size = new System.Drawing.Size(65, 16);
            this.ToCsv.TabIndex = 0;
            this.ToCsv.TabStop = true;
            this.ToCsv.Text = "转为CSV";
            this.ToCsv.UseVisualStyleBackColor = true;
            // 
            // ToTxt
            // 
            this.ToTxt.AutoSize = true;
            this.ToTxt.Location = new System.Drawing.Point(100, 16);
            this.ToTxt.Name = "ToTxt";
            this.ToTxt.Size = new System.Drawing.Size(65, 16);
            this.ToTxt.TabIndex = 1;
            this.ToTxt.TabStop = true;
            this.ToTxt.Text = "转为TXT";
            this.ToTxt.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ToCsv);
            this.groupBox1.Controls.Add(this.ToTxt);
            this.groupBox1.Location = new System.Drawing.Point(10, 34);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(200, 40);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "转换为";
            // 
            // ConvertNow
            // 
            this.ConvertNow.Location = new System.Drawing.Point(339, 46);
            this.ConvertNow.Name = "ConvertNow";
            this.ConvertNow.Size = new System.Drawing.Size(75, 23);
            this.ConvertNow.TabIndex = 4;
            this.ConvertNow.Text = "转 换";
            this.ConvertNow.UseVisualStyleBackColor = true;
            this.ConvertNow.Click += new System.EventHandler(this.ConvertNow_Click);
            // 
            // FileToCSV
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 82);
            this.Controls.Add(this.ConvertNow);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.SlctFolder);
            this.Controls.Add(this.FilePath);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FileToCSV";
            this.Text = "数据转换";
            this.Load += new System.EventHandler(this.FileToCSV_Load);
            this.Resize += new System.EventHandler(this.FileToCSV_Resize);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
