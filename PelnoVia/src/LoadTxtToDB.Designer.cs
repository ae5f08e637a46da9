namespace PelnoVia
{
    partial class LoadTxtToDB
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoadTxtToDB));
            this.SlctFolder = new System.Windows.Forms.Button();
            this.folder = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.AllFiles = new System.Windows.Forms.ListBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.import = new System.Windows.Forms.Button();
            this.slctAll = new System.Windows.Forms.CheckBox();
            this.keepFlds = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // SlctFolder
            // 
            this.SlctFolder.Location = new System.Drawing.Point(245, 9);
            this.SlctFolder.Name = "SlctFolder";
            this.SlctFolder.Size = new System.Drawing.Size(31, 23);
            this.SlctFolder.TabIndex = 5;
            this.SlctFolder.Text = "...";
            this.SlctFolder.UseVisualStyleBackColor = true;
            this.SlctFolder.Click += new System.EventHandler(this.SlctFolder_Click);
            // 
            // folder
            // 
            this.folder.Location = new System.Drawing.Point(79, 10);
            this.folder.Name = "folder";
            this.folder.Size = new System.Drawing.Size(165, 21);
            this.folder.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "选择文件夹：";
            // 
            // AllFiles
            // 
            this.AllFiles.FormattingEnabled = true;
            this.AllFiles.ItemHeight = 12;
            this.AllFiles.Location = new System.Drawing.Point(4, 17);
            this.AllFiles.Name = "AllFiles";
            this.AllFiles.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.AllFiles.Size = new System.Drawing.Size(284, 208);
            this.AllFiles.TabIndex = 6;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.AllFiles);
            this.groupBox1.Location = new System.Drawing.Point(6, 59);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(292, 231);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "至少选择一个待导入的文件";
            // 
            // import
            // 
            this.import.Location = new System.Drawing.Point(219, 296);
            this.import.Name = "import";
            this.import.Size = new System.Drawing.Size(75, 23);
            this.import.TabIndex = 8;
            this.import.Text = "导入";
            this.import.UseVisualStyleBackColor = true;
            this.import.Click += new System.EventHandler(this.import_Click);
            // 
            // slctAll
            // 
            this.slctAll.AutoSize = true;
            this.slctAll.Location = new System.Drawing.Point(250, 42);
            this.slctAll.Name = "slctAll";
            this.slctAll.Size = new System.Drawing.Size(48, 16);
            this.slctAll.TabIndex = 9;
            this.slctAll.Text = "全选";
            this.slctAll.UseVisualStyleBackColor = true;
            this.slctAll.CheckedChanged += new System.EventHandler(this.slctAll_CheckedChanged);
            // 
            // keepFlds
            // 
            this.keepFlds.AutoSize = true;
            this.keepFlds.Location = new System.Drawing.Point(6, 300);
            this.keepFlds.Name = "keepFlds";
            this.keepFlds.Size = new System.Drawing.Size(84, 16);
            this.keepFlds.TabIndex = 10;
            this.keepFlds.Text = "保留原字段";
            this.keepFlds.UseVisualStyleBackColor = true;
            // 
            // LoadTxtToDB
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(303, 324);
            this.Controls.Add(this.keepFlds);
            this.Controls.Add(this.slctAll);
            this.Controls.Add(this.import);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.SlctFolder);
            this.Controls.Add(this.folder);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoadTxtToDB";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "批量导入Excel";
            this.Load += new System.EventHandler(this.LoadTxtToDB_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button SlctFolder;
        private System.Windows.Forms.TextBox folder;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox AllFiles;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button import;
        private System.Windows.Forms.CheckBox slctAll;
        private System.Windows.Forms.CheckBox keepFlds;
    }
}
