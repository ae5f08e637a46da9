namespace PelnoVia
{
    partial class WinPrivilege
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.OneYear = new System.Windows.Forms.RadioButton();
            this.HalfYear = new System.Windows.Forms.RadioButton();
            this.OneMonth = new System.Windows.Forms.RadioButton();
            this.Price = new System.Windows.Forms.Label();
            this.WinNow = new System.Windows.Forms.Button();
            this.ThreeYears = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ThreeYears);
            this.groupBox1.Controls.Add(this.OneYear);
            this.groupBox1.Controls.Add(this.HalfYear);
            this.groupBox1.Controls.Add(this.OneMonth);
            this.groupBox1.Location = new System.Drawing.Point(9, 11);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(156, 94);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "可供选择的权限";
            // 
            // OneYear
            // 
            this.OneYear.AutoSize = true;
            this.OneYear.Location = new System.Drawing.Point(15, 68);
            this.OneYear.Name = "OneYear";
            this.OneYear.Size = new System.Drawing.Size(47, 16);
            this.OneYear.TabIndex = 2;
            this.OneYear.TabStop = true;
            this.OneYear.Text = "一年";
            this.OneYear.UseVisualStyleBackColor = true;
            this.OneYear.CheckedChanged += new System.EventHandler(this.OneYear_CheckedChanged);
            // 
            // HalfYear
            // 
            this.HalfYear.AutoSize = true;
            this.HalfYear.Location = new System.Drawing.Point(99, 25);
            this.HalfYear.Name = "HalfYear";
            this.HalfYear.Size = new System.Drawing.Size(47, 16);
            this.HalfYear.TabIndex = 1;
            this.HalfYear.TabStop = true;
            this.HalfYear.Text = "半年";
            this.HalfYear.UseVisualStyleBackColor = true;
            this.HalfYear.CheckedChanged += new System.EventHandler(this.HalfYear_CheckedChanged);
            // 
            // OneMonth
            // 
            this.OneMonth.AutoSize = true;
            this.OneMonth.Location = new System.Drawing.Point(15, 25);
            this.OneMonth.Name = "OneMonth";
            this.OneMonth.Size = new System.Drawing.Size(47, 16);
            this.OneMonth.TabIndex = 0;
            this.OneMonth.TabStop = true;
            this.OneMonth.Text = "一月";
            this.OneMonth.UseVisualStyleBackColor = true;
            this.OneMonth.CheckedChanged += new System.EventHandler(this.OneMonth_CheckedChanged);
            // 
            // Price
            // 
            this.Price.AutoSize = true;
            this.Price.Location = new System.Drawing.Point(13, 123);
            this.Price.Name = "Price";
            this.Price.Size = new System.Drawing.Size(0, 12);
            this.Price.TabIndex = 1;
            // 
            // WinNow
            // 
            this.WinNow.Location = new System.Drawing.Point(90, 119);
            this.WinNow.Name = "WinNow";
            this.WinNow.Size = new System.Drawing.Size(75, 23);
            this.WinNow.TabIndex = 2;
            this.WinNow.Text = "获取权限";
            this.WinNow.UseVisualStyleBackColor = true;
            this.WinNow.Click += new System.EventHandler(this.WinNow_Click);
            // 
            // ThreeYears
            // 
            this.ThreeYears.AutoSize = true;
            this.ThreeYears.Location = new System.Drawing.Point(99, 68);
            this.ThreeYears.Name = "ThreeYears";
            this.ThreeYears.Size = new System.Drawing.Size(47, 16);
            this.ThreeYears.TabIndex = 3;
            this.ThreeYears.TabStop = true;
            this.ThreeYears.Text = "三年";
            this.ThreeYears.UseVisualStyleBackColor = true;
            this.ThreeYears.CheckedChanged += new System.EventHandler(this.ThreeYears_CheckedChanged);
            // 
            // WinPrivilege
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(174, 146);
            this.Controls.Add(this.WinNow);
            this.Controls.Add(this.Price);
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WinPrivilege";
            this.Text = "SqlCel使用权限";
            this.Load += new System.EventHandler(this.WinPrivilege_Load);
            this.Resize += new System.EventHandler(this.WinPrivilege_Resize);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton OneYear;
        private System.Windows.Forms.RadioButton HalfYear;
        private System.Windows.Forms.RadioButton OneMonth;
        private System.Windows.Forms.Label Price;
        private System.Windows.Forms.Button WinNow;
        private System.Windows.Forms.RadioButton ThreeYears;
    }
}
