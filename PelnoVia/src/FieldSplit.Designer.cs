namespace PelnoVia
{
    partial class FieldSplit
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
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.SlctTB = new System.Windows.Forms.ComboBox();
            this.SlctField = new System.Windows.Forms.ComboBox();
            this.Spliter = new System.Windows.Forms.TextBox();
            this.GetSplit = new System.Windows.Forms.Button();
            this.ExitMe = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "选择表：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 65);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "选择字段：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 114);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "分隔符：";
            // 
            // SlctTB
            // 
            this.SlctTB.FormattingEnabled = true;
            this.SlctTB.Location = new System.Drawing.Point(83, 16);
            this.SlctTB.Name = "SlctTB";
            this.SlctTB.Size = new System.Drawing.Size(186, 20);
            this.SlctTB.TabIndex = 3;
            this.SlctTB.TextChanged += new System.EventHandler(this.SlctTB_TextChanged);
            // 
            // SlctField
            // 
            this.SlctField.FormattingEnabled = true;
            this.SlctField.Location = new System.Drawing.Point(83, 62);
            this.SlctField.Name = "SlctField";
            this.SlctField.Size = new System.Drawing.Size(186, 20);
            this.SlctField.TabIndex = 4;
            this.SlctField.TextChanged += new System.EventHandler(this.SlctField_TextChanged);
            // 
            // Spliter
            // 
            this.Spliter.Location = new System.Drawing.Point(83, 111);
            this.Spliter.Name = "Spliter";
            this.Spliter.Size = new System.Drawing.Size(186, 21);
            this.Spliter.TabIndex = 5;
            // 
            // GetSplit
            // 
            this.GetSplit.Location = new System.Drawing.Point(12, 151);
            this.GetSplit.Name = "GetSplit";
            this.GetSplit.Size = new System.Drawing.Size(75, 23);
            this.GetSplit.TabIndex = 6;
            this.GetSplit.Text = "分 列";
            this.GetSplit.UseVisualStyleBackColor = true;
            this.GetSplit.Click += new System.EventHandler(this.GetSplit_Click);
            // 
            // ExitMe
            // 
            this.ExitMe.Location = new System.Drawing.Point(194, 151);
            this.ExitMe.Name = "ExitMe";
            this.ExitMe.Size = new System.Drawing.Size(75, 23);
            this.ExitMe.TabIndex = 7;
            this.ExitMe.Text = "退 出";
            this.ExitMe.UseVisualStyleBackColor = true;
            this.ExitMe.Click += new System.EventHandler(this.ExitMe_Click);
            // 
            // FieldSplit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 183);
            this.Controls.Add(this.ExitMe);
            this.Controls.Add(this.GetSplit);
            this.Controls.Add(this.Spliter);
            this.Controls.Add(this.SlctField);
            this.Controls.Add(this.SlctTB);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FieldSplit";
            this.Text = "字段分列";
            this.Load += new System.EventHandler(this.FieldSplit_Load);
            this.Resize += new System.EventHandler(this.FieldSplit_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox SlctTB;
        private System.Windows.Forms.ComboBox SlctField;
        private System.Windows.Forms.TextBox Spliter;
        private System.Windows.Forms.Button GetSplit;
        private System.Windows.Forms.Button ExitMe;
    }
}
