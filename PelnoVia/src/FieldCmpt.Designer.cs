namespace PelnoVia
{
    partial class FieldCmpt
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
            this.CmptType = new System.Windows.Forms.ComboBox();
            this.CmpFld = new System.Windows.Forms.ComboBox();
            this.Oprt = new System.Windows.Forms.ComboBox();
            this.Operand = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.NewField = new System.Windows.Forms.TextBox();
            this.StartCmpt = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // CmptType
            // 
            this.CmptType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmptType.FormattingEnabled = true;
            this.CmptType.Location = new System.Drawing.Point(6, 35);
            this.CmptType.Name = "CmptType";
            this.CmptType.Size = new System.Drawing.Size(100, 20);
            this.CmptType.TabIndex = 0;
            this.CmptType.SelectedIndexChanged += new System.EventHandler(this.CmptType_SelectedIndexChanged);
            // 
            // CmpFld
            // 
            this.CmpFld.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmpFld.FormattingEnabled = true;
            this.CmpFld.Location = new System.Drawing.Point(115, 35);
            this.CmpFld.Name = "CmpFld";
            this.CmpFld.Size = new System.Drawing.Size(130, 20);
            this.CmpFld.TabIndex = 1;
            // 
            // Oprt
            // 
            this.Oprt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Oprt.FormattingEnabled = true;
            this.Oprt.Location = new System.Drawing.Point(254, 35);
            this.Oprt.Name = "Oprt";
            this.Oprt.Size = new System.Drawing.Size(80, 20);
            this.Oprt.TabIndex = 2;
            // 
            // Operand
            // 
            this.Operand.FormattingEnabled = true;
            this.Operand.Location = new System.Drawing.Point(343, 35);
            this.Operand.Name = "Operand";
            this.Operand.Size = new System.Drawing.Size(130, 20);
            this.Operand.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(30, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "计算方式";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(155, 11);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 5;
            this.label2.Text = "计算字段";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(272, 11);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 12);
            this.label5.TabIndex = 6;
            this.label5.Text = "运算符";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(380, 11);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 7;
            this.label3.Text = "计算字段";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(4, 73);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(101, 12);
            this.label4.TabIndex = 8;
            this.label4.Text = "生成的新字段名：";
            // 
            // NewField
            // 
            this.NewField.Location = new System.Drawing.Point(104, 68);
            this.NewField.Name = "NewField";
            this.NewField.Size = new System.Drawing.Size(141, 21);
            this.NewField.TabIndex = 9;
            // 
            // StartCmpt
            // 
            this.StartCmpt.Location = new System.Drawing.Point(398, 67);
            this.StartCmpt.Name = "StartCmpt";
            this.StartCmpt.Size = new System.Drawing.Size(75, 23);
            this.StartCmpt.TabIndex = 10;
            this.StartCmpt.Text = "开始计算";
            this.StartCmpt.UseVisualStyleBackColor = true;
            this.StartCmpt.Click += new System.EventHandler(this.StartCmpt_Click);
            // 
            // FieldCmpt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(480, 100);
            this.Controls.Add(this.StartCmpt);
            this.Controls.Add(this.NewField);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.Operand);
            this.Controls.Add(this.Oprt);
            this.Controls.Add(this.CmpFld);
            this.Controls.Add(this.CmptType);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FieldCmpt";
            this.Text = "字段计算";
            this.Load += new System.EventHandler(this.FieldCmpt_Load);
            this.Resize += new System.EventHandler(this.FieldCmpt_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ComboBox CmptType;
        private System.Windows.Forms.ComboBox CmpFld;
        private System.Windows.Forms.ComboBox Oprt;
        private System.Windows.Forms.ComboBox Operand;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox NewField;
        private System.Windows.Forms.Button StartCmpt;
    }
}
