namespace PelnoVia
{
    partial class GetDataCleared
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
            this.TBToClea = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.FieldsToClear = new System.Windows.Forms.ListBox();
            this.BeginToClear = new System.Windows.Forms.Button();
            this.ExitMe = new System.Windows.Forms.Button();
            this.SlctAll = new System.Windows.Forms.CheckBox();
            this.SelfDefine = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.SgQuotation = new System.Windows.Forms.CheckBox();
            this.DbQuotation = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.NullValue = new System.Windows.Forms.CheckBox();
            this.Space = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.SelfDefine2 = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "待修改的表：";
            // 
            // TBToClea
            // 
            this.TBToClea.CausesValidation = false;
            this.TBToClea.FormattingEnabled = true;
            this.TBToClea.Location = new System.Drawing.Point(78, 9);
            this.TBToClea.Name = "TBToClea";
            this.TBToClea.Size = new System.Drawing.Size(186, 20);
            this.TBToClea.TabIndex = 1;
            this.TBToClea.SelectedIndexChanged += new System.EventHandler(this.TBToClea_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 39);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "待修改的字段：";
            // 
            // FieldsToClear
            // 
            this.FieldsToClear.FormattingEnabled = true;
            this.FieldsToClear.ItemHeight = 12;
            this.FieldsToClear.Location = new System.Drawing.Point(9, 60);
            this.FieldsToClear.Name = "FieldsToClear";
            this.FieldsToClear.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.FieldsToClear.Size = new System.Drawing.Size(254, 160);
            this.FieldsToClear.TabIndex = 3;
            // 
            // BeginToClear
            // 
            this.BeginToClear.Location = new System.Drawing.Point(9, 321);
            this.BeginToClear.Name = "BeginToClear";
            this.BeginToClear.Size = new System.Drawing.Size(75, 23);
            this.BeginToClear.TabIndex = 10;
            this.BeginToClear.Text = "替换字符";
            this.BeginToClear.UseVisualStyleBackColor = true;
            this.BeginToClear.Click += new System.EventHandler(this.BeginToClear_Click);
            // 
            // ExitMe
            // 
            this.ExitMe.Location = new System.Drawing.Point(181, 321);
            this.ExitMe.Name = "ExitMe";
            this.ExitMe.Size = new System.Drawing.Size(75, 23);
            this.ExitMe.TabIndex = 11;
            this.ExitMe.Text = "退 出";
            this.ExitMe.UseVisualStyleBackColor = true;
            this.ExitMe.Click += new System.EventHandler(this.ExitMe_Click);
            // 
            // SlctAll
            // 
            this.SlctAll.AutoSize = true;
            this.SlctAll.Location = new System.Drawing.Point(220, 39);
            this.SlctAll.Name = "SlctAll";
            this.SlctAll.Size = new System.Drawing.Size(48, 16);
            this.SlctAll.TabIndex = 12;
            this.SlctAll.Text = "全选";
            this.SlctAll.UseVisualStyleBackColor = true;
            this.SlctAll.CheckedChanged += new System.EventHandler(this.SlctAll_CheckedChanged);
            // 
            // SelfDefine
            // 
            this.SelfDefine.Font = new System.Drawing.Font("宋体", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.SelfDefine.Location = new System.Drawing.Point(159, 245);
            this.SelfDefine.Name = "SelfDefine";
            this.SelfDefine.Size = new System.Drawing.Size(55, 20);
            this.SelfDefine.TabIndex = 8;
            this.SelfDefine.TextChanged += new System.EventHandler(this.SelfDefine_TextChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("宋体", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.Location = new System.Drawing.Point(215, 250);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(50, 10);
            this.label5.TabIndex = 9;
            this.label5.Text = "(可Chr值)";
            // 
            // SgQuotation
            // 
            this.SgQuotation.AutoSize = true;
            this.SgQuotation.Font = new System.Drawing.Font("宋体", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.SgQuotation.Location = new System.Drawing.Point(66, 248);
            this.SgQuotation.Name = "SgQuotation";
            this.SgQuotation.Size = new System.Drawing.Size(54, 14);
            this.SgQuotation.TabIndex = 6;
            this.SgQuotation.Text = "单引号";
            this.SgQuotation.UseVisualStyleBackColor = true;
            this.SgQuotation.CheckedChanged += new System.EventHandler(this.SgQuotation_CheckedChanged);
            // 
            // DbQuotation
            // 
            this.DbQuotation.AutoSize = true;
            this.DbQuotation.Font = new System.Drawing.Font("宋体", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.DbQuotation.Location = new System.Drawing.Point(10, 248);
            this.DbQuotation.Name = "DbQuotation";
            this.DbQuotation.Size = new System.Drawing.Size(54, 14);
            this.DbQuotation.TabIndex = 5;
            this.DbQuotation.Text = "双引号";
            this.DbQuotation.UseVisualStyleBackColor = true;
            this.DbQuotation.CheckedChanged += new System.EventHandler(this.DbQuotation_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 229);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(89, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "待替换的字符：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("宋体", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new System.Drawing.Point(119, 249);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(45, 10);
            this.label4.TabIndex = 7;
            this.label4.Text = "自定义：";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(9, 273);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 12);
            this.label6.TabIndex = 13;
            this.label6.Text = "替换成：";
            // 
            // NullValue
            // 
            this.NullValue.AutoSize = true;
            this.NullValue.Font = new System.Drawing.Font("宋体", 7F);
            this.NullValue.Location = new System.Drawing.Point(10, 295);
            this.NullValue.Name = "NullValue";
            this.NullValue.Size = new System.Drawing.Size(44, 14);
            this.NullValue.TabIndex = 14;
            this.NullValue.Text = "空值";
            this.NullValue.UseVisualStyleBackColor = true;
            this.NullValue.CheckedChanged += new System.EventHandler(this.NullValue_CheckedChanged);
            // 
            // Space
            // 
            this.Space.AutoSize = true;
            this.Space.Font = new System.Drawing.Font("宋体", 7F);
            this.Space.Location = new System.Drawing.Point(66, 295);
            this.Space.Name = "Space";
            this.Space.Size = new System.Drawing.Size(44, 14);
            this.Space.TabIndex = 15;
            this.Space.Text = "空格";
            this.Space.UseVisualStyleBackColor = true;
            this.Space.CheckedChanged += new System.EventHandler(this.Space_CheckedChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("宋体", 7F);
            this.label7.Location = new System.Drawing.Point(119, 295);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(45, 10);
            this.label7.TabIndex = 16;
            this.label7.Text = "自定义：";
            // 
            // SelfDefine2
            // 
            this.SelfDefine2.Location = new System.Drawing.Point(159, 290);
            this.SelfDefine2.Name = "SelfDefine2";
            this.SelfDefine2.Size = new System.Drawing.Size(55, 21);
            this.SelfDefine2.TabIndex = 17;
            this.SelfDefine2.TextChanged += new System.EventHandler(this.SelfDefine2_TextChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("宋体", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label8.Location = new System.Drawing.Point(215, 297);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(50, 10);
            this.label8.TabIndex = 18;
            this.label8.Text = "(可Chr值)";
            // 
            // GetDataCleared
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(268, 353);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.SelfDefine2);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.Space);
            this.Controls.Add(this.NullValue);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.SlctAll);
            this.Controls.Add(this.ExitMe);
            this.Controls.Add(this.BeginToClear);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.SelfDefine);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.SgQuotation);
            this.Controls.Add(this.DbQuotation);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.FieldsToClear);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.TBToClea);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GetDataCleared";
            this.Text = "字符替换";
            this.Load += new System.EventHandler(this.GetDataCleared_Load);
            this.Resize += new System.EventHandler(this.GetDataCleared_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListBox FieldsToClear;
        private System.Windows.Forms.Button BeginToClear;
        private System.Windows.Forms.Button ExitMe;
        private System.Windows.Forms.CheckBox SlctAll;
        private System.Windows.Forms.TextBox SelfDefine;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox SgQuotation;
        private System.Windows.Forms.CheckBox DbQuotation;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox TBToClea;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox NullValue;
        private System.Windows.Forms.CheckBox Space;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox SelfDefine2;
        private System.Windows.Forms.Label label8;
    }
}
