namespace PelnoVia
{
    partial class GetRecordst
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
            this.Process = new System.Windows.Forms.Label();
            this.ExitMe = new System.Windows.Forms.Button();
            this.NewTable = new System.Windows.Forms.Button();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.leftComma = new System.Windows.Forms.CheckBox();
            this.Combination = new System.Windows.Forms.ComboBox();
            this.rightComma = new System.Windows.Forms.CheckBox();
            this.Values = new System.Windows.Forms.ComboBox();
            this.Condition = new System.Windows.Forms.ComboBox();
            this.Fields = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.DelRule = new System.Windows.Forms.Button();
            this.AddRule = new System.Windows.Forms.Button();
            this.NewTableName = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tableLayoutPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Process
            // 
            this.Process.AutoSize = true;
            this.Process.Location = new System.Drawing.Point(410, 7);
            this.Process.Name = "Process";
            this.Process.Size = new System.Drawing.Size(0, 12);
            this.Process.TabIndex = 1011;
            // 
            // ExitMe
            // 
            this.ExitMe.Location = new System.Drawing.Point(502, 222);
            this.ExitMe.Name = "ExitMe";
            this.ExitMe.Size = new System.Drawing.Size(100, 23);
            this.ExitMe.TabIndex = 1010;
            this.ExitMe.Text = "取消";
            this.ExitMe.UseVisualStyleBackColor = true;
            this.ExitMe.Click += new System.EventHandler(this.ExitMe_Click);
            // 
            // NewTable
            // 
            this.NewTable.Location = new System.Drawing.Point(308, 222);
            this.NewTable.Name = "NewTable";
            this.NewTable.Size = new System.Drawing.Size(100, 23);
            this.NewTable.TabIndex = 1009;
            this.NewTable.Text = "生成新表";
            this.NewTable.UseVisualStyleBackColor = true;
            this.NewTable.Click += new System.EventHandler(this.NewTable_Click);
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.AutoScroll = true;
            this.tableLayoutPanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel.ColumnCount = 6;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 38F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 147F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 105F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 142F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 38F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 161F));
            this.tableLayoutPanel.Controls.Add(this.leftComma, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.Combination, 5, 0);
            this.tableLayoutPanel.Controls.Add(this.rightComma, 4, 0);
            this.tableLayoutPanel.Controls.Add(this.Values, 3, 0);
            this.tableLayoutPanel.Controls.Add(this.Condition, 2, 0);
            this.tableLayoutPanel.Controls.Add(this.Fields, 1, 0);
            this.tableLayoutPanel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tableLayoutPanel.Location = new System.Drawing.Point(5, 52);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 6;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(607, 158);
            this.tableLayoutPanel.TabIndex = 1006;
            // 
            // leftComma
            // 
            this.leftComma.AutoSize = true;
            this.leftComma.Dock = System.Windows.Forms.DockStyle.Fill;
            this.leftComma.Location = new System.Drawing.Point(4, 4);
            this.leftComma.Name = "leftComma";
            this.leftComma.Size = new System.Drawing.Size(32, 19);
            this.leftComma.TabIndex = 0;
            this.leftComma.Text = "(";
            this.leftComma.UseVisualStyleBackColor = true;
            // 
            // Combination
            // 
            this.Combination.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Combination.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Combination.FormattingEnabled = true;
            this.Combination.Location = new System.Drawing.Point(479, 4);
            this.Combination.Name = "Combination";
            this.Combination.Size = new System.Drawing.Size(155, 20);
            this.Combination.TabIndex = 5;
            // 
            // rightComma
            // 
            this.rightComma.AutoSize = true;
            this.rightComma.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rightComma.Location = new System.Drawing.Point(440, 4);
            this.rightComma.Name = "rightComma";
            this.rightComma.Size = new System.Drawing.Size(32, 19);
            this.rightComma.TabIndex = 4;
            this.rightComma.Text = ")";
            this.rightComma.UseVisualStyleBackColor = true;
            // 
            // Values
            // 
            this.Values.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Values.FormattingEnabled = true;
            this.Values.Location = new System.Drawing.Point(297, 4);
            this.Values.Name = "Values";
            this.Values.Size = new System.Drawing.Size(136, 20);
            this.Values.TabIndex = 3;
            // 
            // Condition
            // 
            this.Condition.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Condition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Condition.FormattingEnabled = true;
            this.Condition.Location = new System.Drawing.Point(191, 4);
            this.Condition.Name = "Condition";
            this.Condition.Size = new System.Drawing.Size(99, 20);
            this.Condition.TabIndex = 2;
            // 
            // Fields
            // 
            this.Fields.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Fields.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Fields.FormattingEnabled = true;
            this.Fields.Location = new System.Drawing.Point(43, 4);
            this.Fields.Name = "Fields";
            this.Fields.Size = new System.Drawing.Size(141, 20);
            this.Fields.TabIndex = 1;
            this.Fields.SelectedIndexChanged += new System.EventHandler(this.Fields_SelectedIndexChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel1.ColumnCount = 6;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 38F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 147F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 105F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 142F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 38F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 161F));
            this.tableLayoutPanel1.Controls.Add(this.label1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label6, 5, 0);
            this.tableLayoutPanel1.Controls.Add(this.label5, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.label4, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.label3, 2, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(5, 32);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(607, 22);
            this.tableLayoutPanel1.TabIndex = 1005;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(43, 1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(141, 20);
            this.label1.TabIndex = 1003;
            this.label1.Text = "字段";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 1);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 20);
            this.label2.TabIndex = 1002;
            this.label2.Text = "(";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(479, 1);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(155, 20);
            this.label6.TabIndex = 1007;
            this.label6.Text = "连接";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(440, 1);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(32, 20);
            this.label5.TabIndex = 1006;
            this.label5.Text = ")";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(297, 1);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(136, 20);
            this.label4.TabIndex = 1005;
            this.label4.Text = "值";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(191, 1);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(99, 20);
            this.label3.TabIndex = 1004;
            this.label3.Text = "条件";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // DelRule
            // 
            this.DelRule.Location = new System.Drawing.Point(107, 3);
            this.DelRule.Name = "DelRule";
            this.DelRule.Size = new System.Drawing.Size(100, 23);
            this.DelRule.TabIndex = 1008;
            this.DelRule.Text = "删除条件";
            this.DelRule.UseVisualStyleBackColor = true;
            this.DelRule.Click += new System.EventHandler(this.DelRule_Click);
            // 
            // AddRule
            // 
            this.AddRule.Location = new System.Drawing.Point(4, 3);
            this.AddRule.Name = "AddRule";
            this.AddRule.Size = new System.Drawing.Size(100, 23);
            this.AddRule.TabIndex = 1007;
            this.AddRule.Text = "添加条件";
            this.AddRule.UseVisualStyleBackColor = true;
            this.AddRule.Click += new System.EventHandler(this.AddRule_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(5, 227);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(53, 12);
            this.label7.TabIndex = 1012;
            this.label7.Text = "新表名：";
            // 
            // NewTableName
            // 
            this.NewTableName.Location = new System.Drawing.Point(58, 223);
            this.NewTableName.Name = "NewTableName";
            this.NewTableName.Size = new System.Drawing.Size(180, 21);
            this.NewTableName.TabIndex = 1013;
            // 
            // GetRecordst
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(616, 251);
            this.Controls.Add(this.Process);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.NewTableName);
            this.Controls.Add(this.ExitMe);
            this.Controls.Add(this.NewTable);
            this.Controls.Add(this.tableLayoutPanel);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.DelRule);
            this.Controls.Add(this.AddRule);
            this.Name = "GetRecordst";
            this.Text = "选取记录";
            this.Load += new System.EventHandler(this.GetRecordst_Load);
            this.Resize += new System.EventHandler(this.GetRecordst_Resize);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label Process;
        private System.Windows.Forms.Button ExitMe;
        private System.Windows.Forms.Button NewTable;
        private System.Windows.Forms.TextBox NewTableName;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.CheckBox leftComma;
        private System.Windows.Forms.ComboBox Combination;
        private System.Windows.Forms.CheckBox rightComma;
        private System.Windows.Forms.ComboBox Values;
        private System.Windows.Forms.ComboBox Condition;
        private System.Windows.Forms.ComboBox Fields;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button DelRule;
        private System.Windows.Forms.Button AddRule;
    }
}
