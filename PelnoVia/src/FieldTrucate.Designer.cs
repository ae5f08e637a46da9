namespace PelnoVia
{
    partial class FieldTrucate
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
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.TrucPosit = new System.Windows.Forms.ComboBox();
            this.TrucPos = new System.Windows.Forms.Label();
            this.Leadsize = new System.Windows.Forms.Label();
            this.Leadpos = new System.Windows.Forms.ComboBox();
            this.StartTruc = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.NewField = new System.Windows.Forms.TextBox();
            this.DispTruc = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // CmptType
            // 
            this.CmptType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmptType.FormattingEnabled = true;
            this.CmptType.Location = new System.Drawing.Point(6, 35);
            this.CmptType.Name = "CmptType";
            this.CmptType.Size = new System.Drawing.Size(121, 20);
            this.CmptType.TabIndex = 0;
            this.CmptType.SelectedIndexChanged += new System.EventHandler(this.CmptType_SelectedIndexChanged);
            // 
            // CmpFld
            // 
            this.CmpFld.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmpFld.FormattingEnabled = true;
            this.CmpFld.Location = new System.Drawing.Point(136, 35);
            this.CmpFld.Name = "CmpFld";
            this.CmpFld.Size = new System.Drawing.Size(140, 20);
            this.CmpFld.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(40, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "截取方式";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(178, 11);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "截取字段";
            // 
            // TrucPosit
            // 
            this.TrucPosit.FormattingEnabled = true;
            this.TrucPosit.Location = new System.Drawing.Point(285, 35);
            this.TrucPosit.Name = "TrucPosit";
            this.TrucPosit.Size = new System.Drawing.Size(121, 20);
            this.TrucPosit.TabIndex = 4;
            // 
            // TrucPos
            // 
            this.TrucPos.AutoSize = true;
            this.TrucPos.Location = new System.Drawing.Point(318, 11);
            this.TrucPos.Name = "TrucPos";
            this.TrucPos.Size = new System.Drawing.Size(53, 12);
            this.TrucPos.TabIndex = 5;
            this.TrucPos.Text = "截取位数";
            // 
            // Leadsize
            // 
            this.Leadsize.AutoSize = true;
            this.Leadsize.Location = new System.Drawing.Point(442, 11);
            this.Leadsize.Name = "Leadsize";
            this.Leadsize.Size = new System.Drawing.Size(53, 12);
            this.Leadsize.TabIndex = 7;
            this.Leadsize.Text = "向前位数";
            // 
            // Leadpos
            // 
            this.Leadpos.FormattingEnabled = true;
            this.Leadpos.Location = new System.Drawing.Point(415, 35);
            this.Leadpos.Name = "Leadpos";
            this.Leadpos.Size = new System.Drawing.Size(121, 20);
            this.Leadpos.TabIndex = 8;
            // 
            // StartTruc
            // 
            this.StartTruc.Location = new System.Drawing.Point(460, 127);
            this.StartTruc.Name = "StartTruc";
            this.StartTruc.Size = new System.Drawing.Size(75, 23);
            this.StartTruc.TabIndex = 9;
            this.StartTruc.Text = "开始截取";
            this.StartTruc.UseVisualStyleBackColor = true;
            this.StartTruc.Click += new System.EventHandler(this.StartTruc_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(4, 97);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(245, 48);
            this.label3.TabIndex = 11;
            this.label3.Text = "函数解释——\r\nLEN()：用于获取截取字段的长度\r\nFIND(str)：用于查找str在截取字段中的位置\r\n这两个函数可用于截取位置";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(4, 73);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(101, 12);
            this.label4.TabIndex = 12;
            this.label4.Text = "生成的新字段名：";
            // 
            // NewField
            // 
            this.NewField.Location = new System.Drawing.Point(104, 68);
            this.NewField.Name = "NewField";
            this.NewField.Size = new System.Drawing.Size(118, 21);
            this.NewField.TabIndex = 13;
            // 
            // DispTruc
            // 
            this.DispTruc.AutoSize = true;
            this.DispTruc.Location = new System.Drawing.Point(285, 73);
            this.DispTruc.Name = "DispTruc";
            this.DispTruc.Size = new System.Drawing.Size(72, 16);
            this.DispTruc.TabIndex = 14;
            this.DispTruc.Text = "显示截取";
            this.DispTruc.UseVisualStyleBackColor = true;
            this.DispTruc.CheckedChanged += new System.EventHandler(this.DispTruc_CheckedChanged);
            // 
            // FieldTrucate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(540, 158);
            this.Controls.Add(this.DispTruc);
            this.Controls.Add(this.NewField);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.StartTruc);
            this.Controls.Add(this.Leadpos);
            this.Controls.Add(this.Leadsize);
            this.Controls.Add(this.TrucPos);
            this.Controls.Add(this.TrucPosit);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.CmpFld);
            this.Controls.Add(this.CmptType);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FieldTrucate";
            this.Text = "字段截取";
            this.Load += new System.EventHandler(this.FieldTrucate_Load);
            this.Resize += new System.EventHandler(this.FieldTrucate_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ComboBox CmptType;
        private System.Windows.Forms.ComboBox CmpFld;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox TrucPosit;
        private System.Windows.Forms.Label TrucPos;
        private System.Windows.Forms.Label Leadsize;
        private System.Windows.Forms.ComboBox Leadpos;
        private System.Windows.Forms.Button StartTruc;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox NewField;
        private System.Windows.Forms.CheckBox DispTruc;
    }
}
