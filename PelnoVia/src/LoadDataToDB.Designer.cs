namespace PelnoVia
{
    partial class LoadDataToDB
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.FilePath = new System.Windows.Forms.TextBox();
            this.SlctFile = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.Encode = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.Splt = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.TBName = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.AllFields = new System.Windows.Forms.ListBox();
            this.AllFieldsDB = new System.Windows.Forms.ListBox();
            this.Process = new System.Windows.Forms.Label();
            this.BeginLoad = new System.Windows.Forms.Button();
            this.ExitMe = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "选择文件：";
            // 
            // FilePath
            // 
            this.FilePath.Location = new System.Drawing.Point(70, 8);
            this.FilePath.Name = "FilePath";
            this.FilePath.Size = new System.Drawing.Size(300, 21);
            this.FilePath.TabIndex = 1;
            this.FilePath.TextChanged += new System.EventHandler(this.FilePath_TextChanged);
            // 
            // SlctFile
            // 
            this.SlctFile.Location = new System.Drawing.Point(375, 7);
            this.SlctFile.Name = "SlctFile";
            this.SlctFile.Size = new System.Drawing.Size(30, 23);
            this.SlctFile.TabIndex = 2;
            this.SlctFile.Text = "...";
            this.SlctFile.UseVisualStyleBackColor = true;
            this.SlctFile.Click += new System.EventHandler(this.SlctFile_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "编码格式：";
            // 
            // Encode
            // 
            this.Encode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Encode.FormattingEnabled = true;
            this.Encode.Items.AddRange(new object[] {
            "UTF-8",
            "GBK",
            "Unicode"});
            this.Encode.Location = new System.Drawing.Point(70, 36);
            this.Encode.Name = "Encode";
            this.Encode.Size = new System.Drawing.Size(90, 20);
            this.Encode.TabIndex = 4;
            this.Encode.SelectedIndexChanged += new System.EventHandler(this.Encode_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(180, 40);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 5;
            this.label3.Text = "分隔符：";
            // 
            // Splt
            // 
            this.Splt.FormattingEnabled = true;
            this.Splt.Items.AddRange(new object[] {
            ",",
            "Tab",
            "|",
            ";"});
            this.Splt.Location = new System.Drawing.Point(235, 36);
            this.Splt.Name = "Splt";
            this.Splt.Size = new System.Drawing.Size(60, 20);
            this.Splt.TabIndex = 6;
            this.Splt.TextChanged += new System.EventHandler(this.Splt_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(5, 68);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 7;
            this.label4.Text = "目标表：";
            // 
            // TBName
            // 
            this.TBName.FormattingEnabled = true;
            this.TBName.Location = new System.Drawing.Point(70, 64);
            this.TBName.Name = "TBName";
            this.TBName.Size = new System.Drawing.Size(225, 20);
            this.TBName.TabIndex = 8;
            this.TBName.TextChanged += new System.EventHandler(this.TBName_TextChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(5, 94);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 9;
            this.label5.Text = "文件字段";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(205, 94);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(149, 12);
            this.label6.TabIndex = 10;
            this.label6.Text = "对应库表字段（点击修改）";
            // 
            // AllFields
            // 
            this.AllFields.FormattingEnabled = true;
            this.AllFields.ItemHeight = 12;
            this.AllFields.Location = new System.Drawing.Point(5, 110);
            this.AllFields.Name = "AllFields";
            this.AllFields.Size = new System.Drawing.Size(195, 196);
            this.AllFields.TabIndex = 11;
            this.AllFields.SelectedIndexChanged += new System.EventHandler(this.AllFields_SelectedIndexChanged);
            // 
            // AllFieldsDB
            // 
            this.AllFieldsDB.FormattingEnabled = true;
            this.AllFieldsDB.ItemHeight = 12;
            this.AllFieldsDB.Location = new System.Drawing.Point(205, 110);
            this.AllFieldsDB.Name = "AllFieldsDB";
            this.AllFieldsDB.Size = new System.Drawing.Size(200, 196);
            this.AllFieldsDB.TabIndex = 12;
            this.AllFieldsDB.Click += new System.EventHandler(this.AllFieldsDB_Click);
            this.AllFieldsDB.SelectedIndexChanged += new System.EventHandler(this.AllFields_SelectedIndexChanged);
            // 
            // Process
            // 
            this.Process.AutoSize = true;
            this.Process.Location = new System.Drawing.Point(5, 320);
            this.Process.Name = "Process";
            this.Process.Size = new System.Drawing.Size(0, 12);
            this.Process.TabIndex = 13;
            // 
            // BeginLoad
            // 
            this.BeginLoad.Location = new System.Drawing.Point(250, 315);
            this.BeginLoad.Name = "BeginLoad";
            this.BeginLoad.Size = new System.Drawing.Size(75, 23);
            this.BeginLoad.TabIndex = 14;
            this.BeginLoad.Text = "导入";
            this.BeginLoad.UseVisualStyleBackColor = true;
            this.BeginLoad.Click += new System.EventHandler(this.BeginLoad_Click);
            // 
            // ExitMe
            // 
            this.ExitMe.Location = new System.Drawing.Point(330, 315);
            this.ExitMe.Name = "ExitMe";
            this.ExitMe.Size = new System.Drawing.Size(75, 23);
            this.ExitMe.TabIndex = 15;
            this.ExitMe.Text = "取消";
            this.ExitMe.UseVisualStyleBackColor = true;
            this.ExitMe.Click += new System.EventHandler(this.ExitMe_Click);
            // 
            // LoadDataToDB
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(410, 345);
            this.Controls.Add(this.ExitMe);
            this.Controls.Add(this.BeginLoad);
            this.Controls.Add(this.Process);
            this.Controls.Add(this.AllFieldsDB);
            this.Controls.Add(this.AllFields);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.TBName);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.Splt);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.Encode);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.SlctFile);
            this.Controls.Add(this.FilePath);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoadDataToDB";
            this.Text = "导入数据";
            this.Load += new System.EventHandler(this.LoadDataToDB_Load);
            this.Resize += new System.EventHandler(this.LoadDataToDB_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox FilePath;
        private System.Windows.Forms.Button SlctFile;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox Encode;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox Splt;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox TBName;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        public System.Windows.Forms.ListBox AllFields;
        public System.Windows.Forms.ListBox AllFieldsDB;
        private System.Windows.Forms.Label Process;
        private System.Windows.Forms.Button BeginLoad;
        private System.Windows.Forms.Button ExitMe;
    }
}
