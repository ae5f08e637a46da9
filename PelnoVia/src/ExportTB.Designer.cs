namespace PelnoVia
{
    partial class ExportTB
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

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.FolderPath = new System.Windows.Forms.TextBox();
            this.SlctFolder = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.FileFmrt = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.NewName = new System.Windows.Forms.TextBox();
            this.Export = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.Encodings = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "导出路径：";
            // 
            // FolderPath
            // 
            this.FolderPath.Location = new System.Drawing.Point(63, 6);
            this.FolderPath.Name = "FolderPath";
            this.FolderPath.Size = new System.Drawing.Size(243, 21);
            this.FolderPath.TabIndex = 1;
            // 
            // SlctFolder
            // 
            this.SlctFolder.Location = new System.Drawing.Point(306, 5);
            this.SlctFolder.Name = "SlctFolder";
            this.SlctFolder.Size = new System.Drawing.Size(31, 23);
            this.SlctFolder.TabIndex = 2;
            this.SlctFolder.Text = "...";
            this.SlctFolder.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.SlctFolder.UseVisualStyleBackColor = true;
            this.SlctFolder.Click += new System.EventHandler(this.SlctFolder_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 45);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "导出格式：";
            // 
            // FileFmrt
            // 
            this.FileFmrt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FileFmrt.FormattingEnabled = true;
            this.FileFmrt.Location = new System.Drawing.Point(63, 41);
            this.FileFmrt.Name = "FileFmrt";
            this.FileFmrt.Size = new System.Drawing.Size(100, 20);
            this.FileFmrt.TabIndex = 4;
            this.FileFmrt.SelectedIndexChanged += new System.EventHandler(this.FileFmrt_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 79);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 12);
            this.label3.TabIndex = 5;
            this.label3.Text = "导出文件名：";
            // 
            // NewName
            // 
            this.NewName.Location = new System.Drawing.Point(75, 75);
            this.NewName.Name = "NewName";
            this.NewName.Size = new System.Drawing.Size(128, 21);
            this.NewName.TabIndex = 6;
            // 
            // Export
            // 
            this.Export.Location = new System.Drawing.Point(262, 102);
            this.Export.Name = "Export";
            this.Export.Size = new System.Drawing.Size(75, 23);
            this.Export.TabIndex = 7;
            this.Export.Text = "导 出";
            this.Export.UseVisualStyleBackColor = true;
            this.Export.Click += new System.EventHandler(this.Export_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(179, 44);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 12);
            this.label4.TabIndex = 8;
            this.label4.Text = "编码：";
            // 
            // Encodings
            // 
            this.Encodings.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Encodings.FormattingEnabled = true;
            this.Encodings.Location = new System.Drawing.Point(214, 41);
            this.Encodings.Name = "Encodings";
            this.Encodings.Size = new System.Drawing.Size(106, 20);
            this.Encodings.TabIndex = 9;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(218, 78);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 10;
            this.label5.Text = "批量系数：";
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.DecimalPlaces = 1;
            this.numericUpDown1.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            this.numericUpDown1.Location = new System.Drawing.Point(280, 74);
            this.numericUpDown1.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.numericUpDown1.Minimum = new decimal(new int[] { 5, 0, 0, 65536 });
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(55, 21);
            this.numericUpDown1.TabIndex = 11;
            this.numericUpDown1.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
            // 
            // ExportTB
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(339, 129);
            this.Controls.Add(this.numericUpDown1);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.Encodings);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.Export);
            this.Controls.Add(this.NewName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.FileFmrt);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.SlctFolder);
            this.Controls.Add(this.FolderPath);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportTB";
            this.Text = "导出表";
            this.Load += new System.EventHandler(this.ExportTB_Load);
            this.Resize += new System.EventHandler(this.ExportTB_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox FolderPath;
        private System.Windows.Forms.Button SlctFolder;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox FileFmrt;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox NewName;
        private System.Windows.Forms.Button Export;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox Encodings;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
    }
}
