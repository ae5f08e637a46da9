namespace PelnoVia
{
    partial class AddFieldsCsv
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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.FieldName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.setValue = new System.Windows.Forms.TextBox();
            this.AutoIncrse = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // FieldName
            // 
            this.FieldName.Location = new System.Drawing.Point(70, 10);
            this.FieldName.Name = "FieldName";
            this.FieldName.Size = new System.Drawing.Size(140, 21);
            this.FieldName.TabIndex = 6;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "字段名：";
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(135, 85);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 9;
            this.button1.Text = "确 定";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 51);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(47, 12);
            this.label3.TabIndex = 10;
            this.label3.Text = "赋值=：";
            // 
            // setValue
            // 
            this.setValue.Location = new System.Drawing.Point(70, 48);
            this.setValue.Name = "setValue";
            this.setValue.Size = new System.Drawing.Size(140, 21);
            this.setValue.TabIndex = 11;
            // 
            // AutoIncrse
            // 
            this.AutoIncrse.AutoSize = true;
            this.AutoIncrse.Location = new System.Drawing.Point(14, 89);
            this.AutoIncrse.Name = "AutoIncrse";
            this.AutoIncrse.Size = new System.Drawing.Size(60, 16);
            this.AutoIncrse.TabIndex = 12;
            this.AutoIncrse.Text = "自增长";
            this.AutoIncrse.UseVisualStyleBackColor = true;
            this.AutoIncrse.CheckedChanged += new System.EventHandler(this.AutoIncrse_CheckedChanged);
            // 
            // AddFieldsCsv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(222, 115);
            this.Controls.Add(this.AutoIncrse);
            this.Controls.Add(this.setValue);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.FieldName);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddFieldsCsv";
            this.Text = "添加字段";
            this.Load += new System.EventHandler(this.AddFieldsCsv_Load);
            this.Resize += new System.EventHandler(this.AddFieldsCsv_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.TextBox FieldName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox setValue;
        private System.Windows.Forms.CheckBox AutoIncrse;
    }
}
