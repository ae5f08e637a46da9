namespace PelnoVia
{
    partial class FieldCombine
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
            this.label4 = new System.Windows.Forms.Label();
            this.SlctTB = new System.Windows.Forms.ComboBox();
            this.SlctFields = new System.Windows.Forms.CheckedListBox();
            this.Joiner = new System.Windows.Forms.TextBox();
            this.NewField = new System.Windows.Forms.TextBox();
            this.OrderLabel = new System.Windows.Forms.Label();
            this.GetCombine = new System.Windows.Forms.Button();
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
            this.label2.Location = new System.Drawing.Point(12, 52);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "选择字段：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 180);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "连接符：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 213);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 3;
            this.label4.Text = "新字段名：";
            // 
            // SlctTB
            // 
            this.SlctTB.FormattingEnabled = true;
            this.SlctTB.Location = new System.Drawing.Point(83, 16);
            this.SlctTB.Name = "SlctTB";
            this.SlctTB.Size = new System.Drawing.Size(186, 20);
            this.SlctTB.TabIndex = 4;
            this.SlctTB.TextChanged += new System.EventHandler(this.SlctTB_TextChanged);
            // 
            // SlctFields
            // 
            this.SlctFields.CheckOnClick = true;
            this.SlctFields.FormattingEnabled = true;
            this.SlctFields.Location = new System.Drawing.Point(83, 49);
            this.SlctFields.Name = "SlctFields";
            this.SlctFields.Size = new System.Drawing.Size(186, 100);
            this.SlctFields.TabIndex = 5;
            this.SlctFields.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.SlctFields_ItemCheck);
            // 
            // OrderLabel
            // 
            this.OrderLabel.AutoSize = true;
            this.OrderLabel.Location = new System.Drawing.Point(12, 156);
            this.OrderLabel.Name = "OrderLabel";
            this.OrderLabel.Size = new System.Drawing.Size(65, 12);
            this.OrderLabel.TabIndex = 6;
            this.OrderLabel.Text = "合并顺序：";
            // 
            // Joiner
            // 
            this.Joiner.Location = new System.Drawing.Point(83, 177);
            this.Joiner.Name = "Joiner";
            this.Joiner.Size = new System.Drawing.Size(186, 21);
            this.Joiner.TabIndex = 7;
            // 
            // NewField
            // 
            this.NewField.Location = new System.Drawing.Point(83, 210);
            this.NewField.Name = "NewField";
            this.NewField.Size = new System.Drawing.Size(186, 21);
            this.NewField.TabIndex = 8;
            // 
            // GetCombine
            // 
            this.GetCombine.Location = new System.Drawing.Point(12, 245);
            this.GetCombine.Name = "GetCombine";
            this.GetCombine.Size = new System.Drawing.Size(75, 23);
            this.GetCombine.TabIndex = 9;
            this.GetCombine.Text = "合 并";
            this.GetCombine.UseVisualStyleBackColor = true;
            this.GetCombine.Click += new System.EventHandler(this.GetCombine_Click);
            // 
            // ExitMe
            // 
            this.ExitMe.Location = new System.Drawing.Point(194, 245);
            this.ExitMe.Name = "ExitMe";
            this.ExitMe.Size = new System.Drawing.Size(75, 23);
            this.ExitMe.TabIndex = 10;
            this.ExitMe.Text = "退 出";
            this.ExitMe.UseVisualStyleBackColor = true;
            this.ExitMe.Click += new System.EventHandler(this.ExitMe_Click);
            // 
            // FieldCombine
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 277);
            this.Controls.Add(this.ExitMe);
            this.Controls.Add(this.GetCombine);
            this.Controls.Add(this.NewField);
            this.Controls.Add(this.Joiner);
            this.Controls.Add(this.OrderLabel);
            this.Controls.Add(this.SlctFields);
            this.Controls.Add(this.SlctTB);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FieldCombine";
            this.Text = "字段合并";
            this.Load += new System.EventHandler(this.FieldCombine_Load);
            this.Resize += new System.EventHandler(this.FieldCombine_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox SlctTB;
        private System.Windows.Forms.CheckedListBox SlctFields;
        private System.Windows.Forms.TextBox Joiner;
        private System.Windows.Forms.TextBox NewField;
        private System.Windows.Forms.Label OrderLabel;
        private System.Windows.Forms.Button GetCombine;
        private System.Windows.Forms.Button ExitMe;
    }
}
