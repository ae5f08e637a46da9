namespace PelnoVia
{
    partial class FileSplitOuter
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
            this.IgnoreFlds = new System.Windows.Forms.CheckBox();
            this.endLine = new System.Windows.Forms.TextBox();
            this.startLine = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.BeginSplit = new System.Windows.Forms.Button();
            this.equalSplit = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.FilePath = new System.Windows.Forms.TextBox();
            this.SlctFile = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.newFilename = new System.Windows.Forms.TextBox();
            this.FileNum = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.FileNum)).BeginInit();
            this.SuspendLayout();
            // 
            // IgnoreFlds
            // 
            this.IgnoreFlds.AutoSize = true;
            this.IgnoreFlds.Location = new System.Drawing.Point(203, 87);
            this.IgnoreFlds.Name = "IgnoreFlds";
            this.IgnoreFlds.Size = new System.Drawing.Size(72, 16);
            this.IgnoreFlds.TabIndex = 23;
            this.IgnoreFlds.Text = "忽略字段";
            this.IgnoreFlds.UseVisualStyleBackColor = true;
            // 
            // endLine
            // 
            this.endLine.Location = new System.Drawing.Point(171, 46);
            this.endLine.Name = "endLine";
            this.endLine.Size = new System.Drawing.Size(59, 21);
            this.endLine.TabIndex = 22;
            this.endLine.TextChanged += new System.EventHandler(this.endLine_TextChanged);
            // 
            // startLine
            // 
            this.startLine.Location = new System.Drawing.Point(58, 46);
            this.startLine.Name = "startLine";
            this.startLine.Size = new System.Drawing.Size(59, 21);
            this.startLine.TabIndex = 21;
            this.startLine.TextChanged += new System.EventHandler(this.startLine_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(122, 50);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 20;
            this.label3.Text = "结束行：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(9, 50);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 19;
            this.label4.Text = "起始行：";
            // 
            // BeginSplit
            // 
            this.BeginSplit.Location = new System.Drawing.Point(324, 80);
            this.BeginSplit.Name = "BeginSplit";
            this.BeginSplit.Size = new System.Drawing.Size(90, 23);
            this.BeginSplit.TabIndex = 18;
            this.BeginSplit.Text = "拆分文件";
            this.BeginSplit.UseVisualStyleBackColor = true;
            this.BeginSplit.Click += new System.EventHandler(this.BeginSplit_Click);
            // 
            // equalSplit
            // 
            this.equalSplit.AutoSize = true;
            this.equalSplit.Location = new System.Drawing.Point(10, 87);
            this.equalSplit.Name = "equalSplit";
            this.equalSplit.Size = new System.Drawing.Size(72, 16);
            this.equalSplit.TabIndex = 16;
            this.equalSplit.Text = "等分文件";
            this.equalSplit.UseVisualStyleBackColor = true;
            this.equalSplit.CheckedChanged += new System.EventHandler(this.equalSplit_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 24;
            this.label1.Text = "文件路径：";
            // 
            // FilePath
            // 
            this.FilePath.Location = new System.Drawing.Point(70, 5);
            this.FilePath.Name = "FilePath";
            this.FilePath.Size = new System.Drawing.Size(309, 21);
            this.FilePath.TabIndex = 25;
            // 
            // SlctFile
            // 
            this.SlctFile.Location = new System.Drawing.Point(379, 4);
            this.SlctFile.Name = "SlctFile";
            this.SlctFile.Size = new System.Drawing.Size(35, 23);
            this.SlctFile.TabIndex = 26;
            this.SlctFile.Text = "...";
            this.SlctFile.UseVisualStyleBackColor = true;
            this.SlctFile.Click += new System.EventHandler(this.SlctFile_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(236, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 27;
            this.label2.Text = "新文件名：";
            // 
            // newFilename
            // 
            this.newFilename.Location = new System.Drawing.Point(298, 46);
            this.newFilename.Name = "newFilename";
            this.newFilename.Size = new System.Drawing.Size(116, 21);
            this.newFilename.TabIndex = 28;
            // 
            // FileNum
            // 
            this.FileNum.Location = new System.Drawing.Point(88, 84);
            this.FileNum.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.FileNum.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
            this.FileNum.Name = "FileNum";
            this.FileNum.Size = new System.Drawing.Size(69, 21);
            this.FileNum.TabIndex = 29;
            this.FileNum.Value = new decimal(new int[] { 2, 0, 0, 0 });
            // 
            // FileSplitOuter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(419, 111);
            this.Controls.Add(this.FileNum);
            this.Controls.Add(this.newFilename);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.SlctFile);
            this.Controls.Add(this.FilePath);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.IgnoreFlds);
            this.Controls.Add(this.endLine);
            this.Controls.Add(this.startLine);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.BeginSplit);
            this.Controls.Add(this.equalSplit);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FileSplitOuter";
            this.Text = "拆分文件";
            this.Load += new System.EventHandler(this.FileSplitOuter_Load);
            this.Resize += new System.EventHandler(this.FileSplitOuter_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.FileNum)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox IgnoreFlds;
        private System.Windows.Forms.TextBox endLine;
        private System.Windows.Forms.TextBox startLine;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button BeginSplit;
        private System.Windows.Forms.CheckBox equalSplit;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox FilePath;
        private System.Windows.Forms.Button SlctFile;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox newFilename;
        private System.Windows.Forms.NumericUpDown FileNum;
    }
}
