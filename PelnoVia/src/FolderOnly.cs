namespace PelnoVia
{
    /// <summary>
    /// Dialog that takes a folder as the data source: its CSV and TXT files are the tables.
    /// Confirm stores the folder, the file encoding and the TXT delimiter, then refreshes the
    /// ribbon and DBOPT the way DBConnOracle3 does after connecting.
    /// </summary>
    public class FolderOnly : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label ConnState;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox FolderPath;
        private System.Windows.Forms.Button Browse;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox CsvEncode;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox Delimiter;
        private System.Windows.Forms.CheckBox Containsplt;
        private System.Windows.Forms.Button ExitMe;
        private System.Windows.Forms.Button Confirm;

        /// <summary>
        /// The delimiters offered for TXT files, in the order of the Delimiter list. CSV files
        /// always split on commas.
        /// </summary>
        private static readonly char[] delimiters = new char[] { ',', '\t', '|', ';' };
        private Pblc pb = new Pblc();

        public FolderOnly()
        {
            this.InitializeComponent();
        }

        private void FolderOnly_Load(
          object sender,
          System.EventArgs e
        )
        {
            // Opens on the folder in use, if any.
            this.FolderPath.Text = PblcVar.Folder;
            this.CsvEncode.Items.AddRange(new object[] { "UTF-8", "GBK" });
            this.CsvEncode.Text = PblcVar.CsvEncode.Length > 0 ? PblcVar.CsvEncode : "UTF-8";
            this.Delimiter.Items.AddRange(new object[] { "逗号 ,", "制表符 Tab", "竖线 |", "分号 ;" });
            int index = PblcVar.delimiter.Length > 0 ? System.Array.IndexOf(delimiters, PblcVar.delimiter[0]) : 0;
            this.Delimiter.SelectedIndex = index < 0 ? 0 : index;
            this.Containsplt.Checked = PblcVar.Containsplt;
            // Centres the dialog on the screen's working area.
            int num1 = System.Windows.Forms.SystemInformation.WorkingArea.Width / 2;
            int num2 = System.Windows.Forms.SystemInformation.WorkingArea.Height / 2;
            this.Top = num2 - this.Height / 2;
            this.Left = num1 - this.Width / 2;
        }

        private void Browse_Click(
          object sender,
          System.EventArgs e
        )
        {
            using (System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                dialog.Description = "选择存放CSV或TXT文件的文件夹";
                if (System.IO.Directory.Exists(this.FolderPath.Text.Trim()))
                    dialog.SelectedPath = this.FolderPath.Text.Trim();
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    this.FolderPath.Text = dialog.SelectedPath;
            }
        }

        private void ExitMe_Click(
          object sender,
          System.EventArgs e
        )
        {
            this.Close();
        }

        private void Confirm_Click(
          object sender,
          System.EventArgs e
        )
        {
            string path = this.FolderPath.Text.Trim();
            // Nothing is stored for a folder that does not exist.
            if (path.Length == 0 || !System.IO.Directory.Exists(path))
            {
                this.ConnState.Text = "文件夹不存在！";
                this.ConnState.ForeColor = System.Drawing.Color.Red;
                return;
            }
            // Tables are addressed as PblcVar.Folder + file name, so the folder keeps a trailing
            // separator.
            string folder = System.IO.Path.GetFullPath(path);
            if (!folder.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                folder += System.IO.Path.DirectorySeparatorChar;
            PblcVar.Folder = folder;
            PblcVar.CsvEncode = this.CsvEncode.Text.Trim();
            PblcVar.delimiter = new char[] { delimiters[this.Delimiter.SelectedIndex < 0 ? 0 : this.Delimiter.SelectedIndex] };
            PblcVar.Containsplt = this.Containsplt.Checked;
            PblcVar.ComputeType = "FolderPath";
            ConfigMethod.ReviseAppsetting("ComputeType", "FolderPath", true);
            ConfigMethod.ReviseAppsetting("ColDelimiter", PblcVar.delimiter[0].ToString(), true);
            // Keeps the folder as the source's Server; this also refreshes PblcVar.CnnStrs, whose
            // key "FOLDER" PblcDBOPT.ExcWithDes looks up.
            this.pb.ReviseConnectionSettings("FolderPath", folder, "", "", "", PblcVar.CsvEncode);
            this.ConnState.Text = "连接成功！";
            this.ConnState.ForeColor = System.Drawing.Color.Black;
            this.pb.ButtonAble();
            this.pb.ReviseDatabaseConnectTag();
            this.pb.ButtonAble();
            this.pb.ButtonDisable();
            if (PblcDBOPT.IsWorksheetIn("DBOPT"))
            {
                Microsoft.Office.Interop.Excel.Worksheet activeSheet = Globals.ThisAddIn.Application.Worksheets["DBOPT"];
                activeSheet.Activate();
                activeSheet.Cells.Clear();
                // Clears the fill of every row below the toolbar row.
                activeSheet.Range[activeSheet.Cells[2, 1], activeSheet.Cells[1048576, 16384]].Interior.ColorIndex = 0;
            }
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ConnState = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.FolderPath = new System.Windows.Forms.TextBox();
            this.Browse = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.CsvEncode = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.Delimiter = new System.Windows.Forms.ComboBox();
            this.Containsplt = new System.Windows.Forms.CheckBox();
            this.ExitMe = new System.Windows.Forms.Button();
            this.Confirm = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.ConnState.AutoSize = true;
            this.ConnState.Location = new System.Drawing.Point(40, 130);
            this.ConnState.Name = "ConnState";
            this.ConnState.Size = new System.Drawing.Size(0, 12);
            this.ConnState.TabIndex = 30;
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 131);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 12);
            this.label6.TabIndex = 29;
            this.label6.Text = "状态：";
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 28;
            this.label1.Text = "文件夹：";
            this.FolderPath.Location = new System.Drawing.Point(70, 6);
            this.FolderPath.Name = "FolderPath";
            this.FolderPath.Size = new System.Drawing.Size(190, 21);
            this.FolderPath.TabIndex = 31;
            this.Browse.Location = new System.Drawing.Point(270, 5);
            this.Browse.Name = "Browse";
            this.Browse.Size = new System.Drawing.Size(46, 23);
            this.Browse.TabIndex = 32;
            this.Browse.Text = "浏览";
            this.Browse.UseVisualStyleBackColor = true;
            this.Browse.Click += new System.EventHandler(this.Browse_Click);
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 33;
            this.label2.Text = "编  码：";
            this.CsvEncode.FormattingEnabled = true;
            this.CsvEncode.Location = new System.Drawing.Point(70, 37);
            this.CsvEncode.Name = "CsvEncode";
            this.CsvEncode.Size = new System.Drawing.Size(120, 20);
            this.CsvEncode.TabIndex = 34;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 70);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 12);
            this.label3.TabIndex = 35;
            this.label3.Text = "TXT分隔：";
            this.Delimiter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Delimiter.FormattingEnabled = true;
            this.Delimiter.Location = new System.Drawing.Point(70, 67);
            this.Delimiter.Name = "Delimiter";
            this.Delimiter.Size = new System.Drawing.Size(120, 20);
            this.Delimiter.TabIndex = 36;
            this.Containsplt.AutoSize = true;
            this.Containsplt.Location = new System.Drawing.Point(70, 97);
            this.Containsplt.Name = "Containsplt";
            this.Containsplt.Size = new System.Drawing.Size(168, 16);
            this.Containsplt.TabIndex = 37;
            this.Containsplt.Text = "字段内含分隔符（带引号）";
            this.Containsplt.UseVisualStyleBackColor = true;
            this.ExitMe.Location = new System.Drawing.Point(270, 125);
            this.ExitMe.Name = "ExitMe";
            this.ExitMe.Size = new System.Drawing.Size(46, 23);
            this.ExitMe.TabIndex = 39;
            this.ExitMe.Text = "退出";
            this.ExitMe.UseVisualStyleBackColor = true;
            this.ExitMe.Click += new System.EventHandler(this.ExitMe_Click);
            this.Confirm.Location = new System.Drawing.Point(194, 125);
            this.Confirm.Name = "Confirm";
            this.Confirm.Size = new System.Drawing.Size(46, 23);
            this.Confirm.TabIndex = 38;
            this.Confirm.Text = "确定";
            this.Confirm.UseVisualStyleBackColor = true;
            this.Confirm.Click += new System.EventHandler(this.Confirm_Click);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(322, 152);
            this.Controls.Add(this.ExitMe);
            this.Controls.Add(this.Confirm);
            this.Controls.Add(this.Containsplt);
            this.Controls.Add(this.Delimiter);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.CsvEncode);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.Browse);
            this.Controls.Add(this.FolderPath);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ConnState);
            this.Controls.Add(this.label6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FolderOnly";
            this.Text = "文件夹连接";
            this.Load += new System.EventHandler(this.FolderOnly_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
