namespace PelnoVia
{
    partial class GetFields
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
            this.PanelLayOut = new System.Windows.Forms.TableLayoutPanel();
            this.Fields = new System.Windows.Forms.ComboBox();
            this.AddField = new System.Windows.Forms.Button();
            this.DelField = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.NewTableName = new System.Windows.Forms.TextBox();
            this.NewTable = new System.Windows.Forms.Button();
            this.Cancel = new System.Windows.Forms.Button();
            this.PanelLayOut.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelLayOut
            // 
            this.PanelLayOut.AutoScroll = true;
            this.PanelLayOut.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.PanelLayOut.ColumnCount = 1;
            this.PanelLayOut.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 212F));
            this.PanelLayOut.Controls.Add(this.Fields, 0, 0);
            this.PanelLayOut.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.PanelLayOut.Location = new System.Drawing.Point(8, 33);
            this.PanelLayOut.Name = "PanelLayOut";
            this.PanelLayOut.RowCount = 6;
            this.PanelLayOut.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.PanelLayOut.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.PanelLayOut.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.PanelLayOut.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.PanelLayOut.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.PanelLayOut.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.PanelLayOut.Size = new System.Drawing.Size(198, 158);
            this.PanelLayOut.TabIndex = 25;
            // 
            // Fields
            // 
            this.Fields.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Fields.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Fields.FormattingEnabled = true;
            this.Fields.Location = new System.Drawing.Point(4, 4);
            this.Fields.Name = "Fields";
            this.Fields.Size = new System.Drawing.Size(206, 20);
            this.Fields.TabIndex = 0;
            // 
            // AddField
            // 
            this.AddField.Location = new System.Drawing.Point(8, 6);
            this.AddField.Name = "AddField";
            this.AddField.Size = new System.Drawing.Size(75, 23);
            this.AddField.TabIndex = 26;
            this.AddField.Text = "添加字段";
            this.AddField.UseVisualStyleBackColor = true;
            this.AddField.Click += new System.EventHandler(this.AddField_Click);
            // 
            // DelField
            // 
            this.DelField.Location = new System.Drawing.Point(89, 6);
            this.DelField.Name = "DelField";
            this.DelField.Size = new System.Drawing.Size(75, 23);
            this.DelField.TabIndex = 27;
            this.DelField.Text = "删除字段";
            this.DelField.UseVisualStyleBackColor = true;
            this.DelField.Click += new System.EventHandler(this.DelField_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 200);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 28;
            this.label1.Text = "新表名：";
            // 
            // NewTableName
            // 
            this.NewTableName.Location = new System.Drawing.Point(55, 197);
            this.NewTableName.Name = "NewTableName";
            this.NewTableName.Size = new System.Drawing.Size(100, 21);
            this.NewTableName.TabIndex = 29;
            // 
            // NewTable
            // 
            this.NewTable.Location = new System.Drawing.Point(8, 224);
            this.NewTable.Name = "NewTable";
            this.NewTable.Size = new System.Drawing.Size(75, 23);
            this.NewTable.TabIndex = 30;
            this.NewTable.Text = "生成新表";
            this.NewTable.UseVisualStyleBackColor = true;
            this.NewTable.Click += new System.EventHandler(this.NewTable_Click);
            // 
            // Cancel
            // 
            this.Cancel.Location = new System.Drawing.Point(131, 224);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(75, 23);
            this.Cancel.TabIndex = 31;
            this.Cancel.Text = "取消";
            this.Cancel.UseVisualStyleBackColor = true;
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // GetFields
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(213, 252);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.NewTable);
            this.Controls.Add(this.NewTableName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.DelField);
            this.Controls.Add(this.AddField);
            this.Controls.Add(this.PanelLayOut);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GetFields";
            this.Text = "选取字段";
            this.Load += new System.EventHandler(this.GetFields_Load);
            this.Resize += new System.EventHandler(this.GetFields_Resize);
            this.PanelLayOut.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TableLayoutPanel PanelLayOut;
        private System.Windows.Forms.ComboBox Fields;
        private System.Windows.Forms.Button AddField;
        private System.Windows.Forms.Button DelField;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox NewTableName;
        private System.Windows.Forms.Button NewTable;
        private System.Windows.Forms.Button Cancel;
    }
}
