namespace PelnoVia
{
    partial class CSVPartFields
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListBox FieldsCollection;
        private System.Windows.Forms.CheckBox SlctAll;
        private System.Windows.Forms.Button View;
        private System.Windows.Forms.RadioButton Top1000Rows;
        private System.Windows.Forms.RadioButton AllRows;
        private System.Windows.Forms.GroupBox groupBox1;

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
            this.FieldsCollection = new System.Windows.Forms.ListBox();
            this.SlctAll = new System.Windows.Forms.CheckBox();
            this.View = new System.Windows.Forms.Button();
            this.Top1000Rows = new System.Windows.Forms.RadioButton();
            this.AllRows = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // FieldsCollection
            // 
            this.FieldsCollection.FormattingEnabled = true;
            this.FieldsCollection.ItemHeight = 12;
            this.FieldsCollection.Location = new System.Drawing.Point(3, 4);
            this.FieldsCollection.Name = "FieldsCollection";
            this.FieldsCollection.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.FieldsCollection.Size = new System.Drawing.Size(217, 184);
            this.FieldsCollection.TabIndex = 0;
            // 
            // SlctAll
            // 
            this.SlctAll.AutoSize = true;
            this.SlctAll.Location = new System.Drawing.Point(172, 196);
            this.SlctAll.Name = "SlctAll";
            this.SlctAll.Size = new System.Drawing.Size(48, 16);
            this.SlctAll.TabIndex = 1;
            this.SlctAll.Text = "全选";
            this.SlctAll.UseVisualStyleBackColor = true;
            this.SlctAll.CheckedChanged += new System.EventHandler(this.SlctAll_CheckedChanged);
            // 
            // View
            // 
            this.View.Location = new System.Drawing.Point(145, 224);
            this.View.Name = "View";
            this.View.Size = new System.Drawing.Size(75, 23);
            this.View.TabIndex = 2;
            this.View.Text = "查 看";
            this.View.UseVisualStyleBackColor = true;
            this.View.Click += new System.EventHandler(this.View_Click);
            // 
            // Top1000Rows
            // 
            this.Top1000Rows.AutoSize = true;
            this.Top1000Rows.Location = new System.Drawing.Point(7, 11);
            this.Top1000Rows.Name = "Top1000Rows";
            this.Top1000Rows.Size = new System.Drawing.Size(71, 16);
            this.Top1000Rows.TabIndex = 3;
            this.Top1000Rows.TabStop = true;
            this.Top1000Rows.Text = "前1000行";
            this.Top1000Rows.UseVisualStyleBackColor = true;
            // 
            // AllRows
            // 
            this.AllRows.AutoSize = true;
            this.AllRows.Location = new System.Drawing.Point(7, 36);
            this.AllRows.Name = "AllRows";
            this.AllRows.Size = new System.Drawing.Size(59, 16);
            this.AllRows.TabIndex = 4;
            this.AllRows.TabStop = true;
            this.AllRows.Text = "全部行";
            this.AllRows.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.Top1000Rows);
            this.groupBox1.Controls.Add(this.AllRows);
            this.groupBox1.Location = new System.Drawing.Point(3, 188);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(86, 59);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            // 
            // CSVPartFields
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(224, 250);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.View);
            this.Controls.Add(this.SlctAll);
            this.Controls.Add(this.FieldsCollection);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CSVPartFields";
            this.Text = "查看部分字段";
            this.Load += new System.EventHandler(this.CSVPartFields_Load);
            this.Resize += new System.EventHandler(this.CSVPartFields_Resize);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
