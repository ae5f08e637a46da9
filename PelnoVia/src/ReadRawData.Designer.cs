namespace PelnoVia
{
    partial class ReadRawData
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
            this.SlctaFile = new System.Windows.Forms.Button();
            this.FilePath = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.Encodings = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.ReadNow = new System.Windows.Forms.Button();
            this.alert = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // SlctaFile
            // 
            this.SlctaFile.Location = new System.Drawing.Point(301, 8);
            this.SlctaFile.Name = "SlctaFile";
            this.SlctaFile.Size = new System.Drawing.Size(35, 23);
            this.SlctaFile.TabIndex = 5;
            this.SlctaFile.Text = "...";
            this.SlctaFile.UseVisualStyleBackColor = true;
            this.SlctaFile.Click += new System.EventHandler(this.SlctaFile_Click);
            // 
            // FilePath
            // 
            this.FilePath.Location = new System.Drawing.Point(64, 9);
            this.FilePath.Name = "FilePath";
            this.FilePath.Size = new System.Drawing.Size(237, 21);
            this.FilePath.TabIndex = 4;
            this.FilePath.Click += new System.EventHandler(this.FilePath_Click);
            this.FilePath.TextChanged += new System.EventHandler(this.FilePath_TextChanged);
            this.FilePath.Leave += new System.EventHandler(this.FilePath_Leave);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "选择文件：";
            // 
            // Encodings
            // 
            this.Encodings.FormattingEnabled = true;
            this.Encodings.Location = new System.Drawing.Point(44, 47);
            this.Encodings.Name = "Encodings";
            this.Encodings.Size = new System.Drawing.Size(90, 20);
            this.Encodings.TabIndex = 15;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 14;
            this.label2.Text = "编码：";
            // 
            // ReadNow
            // 
            this.ReadNow.Location = new System.Drawing.Point(261, 45);
            this.ReadNow.Name = "ReadNow";
            this.ReadNow.Size = new System.Drawing.Size(75, 23);
            this.ReadNow.TabIndex = 18;
            this.ReadNow.Text = "读 入";
            this.ReadNow.UseVisualStyleBackColor = true;
            this.ReadNow.Click += new System.EventHandler(this.ReadNow_Click);
            // 
            // alert
            // 
            this.alert.AutoSize = true;
            this.alert.BackColor = System.Drawing.SystemColors.HighlightText;
            this.alert.ForeColor = System.Drawing.SystemColors.ButtonShadow;
            this.alert.Location = new System.Drawing.Point(67, 13);
            this.alert.Name = "alert";
            this.alert.Size = new System.Drawing.Size(137, 12);
            this.alert.TabIndex = 19;
            this.alert.Text = "路径中不要出现特殊字符";
            this.alert.Click += new System.EventHandler(this.alert_Click);
            // 
            // ReadRawData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(341, 73);
            this.Controls.Add(this.alert);
            this.Controls.Add(this.ReadNow);
            this.Controls.Add(this.Encodings);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.SlctaFile);
            this.Controls.Add(this.FilePath);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReadRawData";
            this.Text = "读取原始数据";
            this.Load += new System.EventHandler(this.ReadRawData_Load);
            this.Resize += new System.EventHandler(this.ReadRawData_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button SlctaFile;
        private System.Windows.Forms.TextBox FilePath;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox Encodings;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button ReadNow;
        private System.Windows.Forms.Label alert;
    }
}
