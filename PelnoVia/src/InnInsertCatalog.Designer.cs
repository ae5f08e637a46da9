namespace PelnoVia
{
    partial class InnInsertCatalog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InnInsertCatalog));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.AllTablesCatalog = new System.Windows.Forms.TabPage();
            this.DltCatalog = new System.Windows.Forms.Button();
            this.InsertNow = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ButtonName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.placeCell = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.InsertTopRow = new System.Windows.Forms.CheckBox();
            this.BackButton = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.slctInnerCell = new System.Windows.Forms.Button();
            this.innerCellTxt = new System.Windows.Forms.TextBox();
            this.innerCell = new System.Windows.Forms.RadioButton();
            this.newTbName = new System.Windows.Forms.TextBox();
            this.newATB = new System.Windows.Forms.RadioButton();
            this.InnerTableCatalog = new System.Windows.Forms.TabPage();
            this.DltCatalog2 = new System.Windows.Forms.Button();
            this.InsertNow2 = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.findCell = new System.Windows.Forms.Button();
            this.backAlso = new System.Windows.Forms.CheckBox();
            this.adds = new System.Windows.Forms.TextBox();
            this.MatuallyInputAdd = new System.Windows.Forms.CheckBox();
            this.FindCells = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.slctSaveCell = new System.Windows.Forms.Button();
            this.saveToTxt = new System.Windows.Forms.TextBox();
            this.tabControl1.SuspendLayout();
            this.AllTablesCatalog.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.InnerTableCatalog.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.AllTablesCatalog);
            this.tabControl1.Controls.Add(this.InnerTableCatalog);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(309, 279);
            this.tabControl1.TabIndex = 0;
            // 
            // AllTablesCatalog
            // 
            this.AllTablesCatalog.Controls.Add(this.DltCatalog);
            this.AllTablesCatalog.Controls.Add(this.InsertNow);
            this.AllTablesCatalog.Controls.Add(this.groupBox2);
            this.AllTablesCatalog.Controls.Add(this.groupBox1);
            this.AllTablesCatalog.Location = new System.Drawing.Point(4, 22);
            this.AllTablesCatalog.Name = "AllTablesCatalog";
            this.AllTablesCatalog.Padding = new System.Windows.Forms.Padding(3);
            this.AllTablesCatalog.Size = new System.Drawing.Size(301, 253);
            this.AllTablesCatalog.TabIndex = 0;
            this.AllTablesCatalog.Text = "总表目录";
            this.AllTablesCatalog.UseVisualStyleBackColor = true;
            // 
            // DltCatalog
            // 
            this.DltCatalog.Location = new System.Drawing.Point(213, 219);
            this.DltCatalog.Name = "DltCatalog";
            this.DltCatalog.Size = new System.Drawing.Size(75, 23);
            this.DltCatalog.TabIndex = 3;
            this.DltCatalog.Text = "删除目录";
            this.DltCatalog.UseVisualStyleBackColor = true;
            this.DltCatalog.Click += new System.EventHandler(this.DltCatalog_Click);
            // 
            // InsertNow
            // 
            this.InsertNow.Location = new System.Drawing.Point(14, 219);
            this.InsertNow.Name = "InsertNow";
            this.InsertNow.Size = new System.Drawing.Size(75, 23);
            this.InsertNow.TabIndex = 2;
            this.InsertNow.Text = "创建目录";
            this.InsertNow.UseVisualStyleBackColor = true;
            this.InsertNow.Click += new System.EventHandler(this.InsertNow_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.ButtonName);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.placeCell);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.InsertTopRow);
            this.groupBox2.Controls.Add(this.BackButton);
            this.groupBox2.Location = new System.Drawing.Point(14, 99);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(274, 113);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "返回按钮";
            // 
            // ButtonName
            // 
            this.ButtonName.Location = new System.Drawing.Point(115, 86);
            this.ButtonName.Name = "ButtonName";
            this.ButtonName.Size = new System.Drawing.Size(100, 21);
            this.ButtonName.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(40, 89);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 12);
            this.label3.TabIndex = 5;
            this.label3.Text = "文字显示为：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(215, 65);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "单元格";
            // 
            // placeCell
            // 
            this.placeCell.Location = new System.Drawing.Point(159, 62);
            this.placeCell.Name = "placeCell";
            this.placeCell.Size = new System.Drawing.Size(50, 21);
            this.placeCell.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(40, 65);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(113, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "按钮放置在每个表的";
            // 
            // InsertTopRow
            // 
            this.InsertTopRow.AutoSize = true;
            this.InsertTopRow.Location = new System.Drawing.Point(42, 42);
            this.InsertTopRow.Name = "InsertTopRow";
            this.InsertTopRow.Size = new System.Drawing.Size(204, 16);
            this.InsertTopRow.TabIndex = 1;
            this.InsertTopRow.Text = "在每个表最上面插入一行放置按钮";
            this.InsertTopRow.UseVisualStyleBackColor = true;
            // 
            // BackButton
            // 
            this.BackButton.AutoSize = true;
            this.BackButton.Location = new System.Drawing.Point(18, 20);
            this.BackButton.Name = "BackButton";
            this.BackButton.Size = new System.Drawing.Size(96, 16);
            this.BackButton.TabIndex = 0;
            this.BackButton.Text = "创建返回按钮";
            this.BackButton.UseVisualStyleBackColor = true;
            this.BackButton.CheckedChanged += new System.EventHandler(this.BackButton_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.slctInnerCell);
            this.groupBox1.Controls.Add(this.innerCellTxt);
            this.groupBox1.Controls.Add(this.innerCell);
            this.groupBox1.Controls.Add(this.newTbName);
            this.groupBox1.Controls.Add(this.newATB);
            this.groupBox1.Location = new System.Drawing.Point(14, 10);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(274, 78);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "目录保存到";
            // 
            // slctInnerCell
            // 
            this.slctInnerCell.Location = new System.Drawing.Point(219, 48);
            this.slctInnerCell.Name = "slctInnerCell";
            this.slctInnerCell.Size = new System.Drawing.Size(25, 19);
            this.slctInnerCell.TabIndex = 6;
            this.slctInnerCell.Text = "...";
            this.slctInnerCell.UseVisualStyleBackColor = true;
            this.slctInnerCell.Click += new System.EventHandler(this.slctInnerCell_Click);
            // 
            // innerCellTxt
            // 
            this.innerCellTxt.Location = new System.Drawing.Point(145, 47);
            this.innerCellTxt.Name = "innerCellTxt";
            this.innerCellTxt.Size = new System.Drawing.Size(100, 21);
            this.innerCellTxt.TabIndex = 3;
            // 
            // innerCell
            // 
            this.innerCell.AutoSize = true;
            this.innerCell.Location = new System.Drawing.Point(16, 48);
            this.innerCell.Name = "innerCell";
            this.innerCell.Size = new System.Drawing.Size(131, 16);
            this.innerCell.TabIndex = 2;
            this.innerCell.TabStop = true;
            this.innerCell.Text = "已有工作表单元格：";
            this.innerCell.UseVisualStyleBackColor = true;
            // 
            // newTbName
            // 
            this.newTbName.Location = new System.Drawing.Point(145, 19);
            this.newTbName.Name = "newTbName";
            this.newTbName.Size = new System.Drawing.Size(100, 21);
            this.newTbName.TabIndex = 1;
            // 
            // newATB
            // 
            this.newATB.AutoSize = true;
            this.newATB.Location = new System.Drawing.Point(16, 20);
            this.newATB.Name = "newATB";
            this.newATB.Size = new System.Drawing.Size(131, 16);
            this.newATB.TabIndex = 0;
            this.newATB.TabStop = true;
            this.newATB.Text = "新建工作表，表名：";
            this.newATB.UseVisualStyleBackColor = true;
            // 
            // InnerTableCatalog
            // 
            this.InnerTableCatalog.Controls.Add(this.DltCatalog2);
            this.InnerTableCatalog.Controls.Add(this.InsertNow2);
            this.InnerTableCatalog.Controls.Add(this.groupBox4);
            this.InnerTableCatalog.Controls.Add(this.groupBox3);
            this.InnerTableCatalog.Location = new System.Drawing.Point(4, 22);
            this.InnerTableCatalog.Name = "InnerTableCatalog";
            this.InnerTableCatalog.Padding = new System.Windows.Forms.Padding(3);
            this.InnerTableCatalog.Size = new System.Drawing.Size(301, 253);
            this.InnerTableCatalog.TabIndex = 1;
            this.InnerTableCatalog.Text = "表内目录";
            this.InnerTableCatalog.UseVisualStyleBackColor = true;
            // 
            // DltCatalog2
            // 
            this.DltCatalog2.Location = new System.Drawing.Point(213, 219);
            this.DltCatalog2.Name = "DltCatalog2";
            this.DltCatalog2.Size = new System.Drawing.Size(75, 23);
            this.DltCatalog2.TabIndex = 5;
            this.DltCatalog2.Text = "删除目录";
            this.DltCatalog2.UseVisualStyleBackColor = true;
            this.DltCatalog2.Click += new System.EventHandler(this.DltCatalog2_Click);
            // 
            // InsertNow2
            // 
            this.InsertNow2.Location = new System.Drawing.Point(14, 219);
            this.InsertNow2.Name = "InsertNow2";
            this.InsertNow2.Size = new System.Drawing.Size(75, 23);
            this.InsertNow2.TabIndex = 4;
            this.InsertNow2.Text = "创建目录";
            this.InsertNow2.UseVisualStyleBackColor = true;
            this.InsertNow2.Click += new System.EventHandler(this.InsertNow2_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.findCell);
            this.groupBox4.Controls.Add(this.backAlso);
            this.groupBox4.Controls.Add(this.adds);
            this.groupBox4.Controls.Add(this.MatuallyInputAdd);
            this.groupBox4.Controls.Add(this.FindCells);
            this.groupBox4.Location = new System.Drawing.Point(14, 70);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(274, 130);
            this.groupBox4.TabIndex = 2;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "为符合以下条件的单元格创建链接";
            // 
            // findCell
            // 
            this.findCell.Location = new System.Drawing.Point(159, 22);
            this.findCell.Name = "findCell";
            this.findCell.Size = new System.Drawing.Size(40, 21);
            this.findCell.TabIndex = 4;
            this.findCell.Text = "定位";
            this.findCell.UseVisualStyleBackColor = true;
            this.findCell.Click += new System.EventHandler(this.findCell_Click);
            // 
            // backAlso
            // 
            this.backAlso.AutoSize = true;
            this.backAlso.Location = new System.Drawing.Point(17, 104);
            this.backAlso.Name = "backAlso";
            this.backAlso.Size = new System.Drawing.Size(120, 16);
            this.backAlso.TabIndex = 3;
            this.backAlso.Text = "同时创建返回链接";
            this.backAlso.UseVisualStyleBackColor = true;
            // 
            // adds
            // 
            this.adds.Location = new System.Drawing.Point(44, 72);
            this.adds.Name = "adds";
            this.adds.Size = new System.Drawing.Size(220, 21);
            this.adds.TabIndex = 2;
            // 
            // MatuallyInputAdd
            // 
            this.MatuallyInputAdd.AutoSize = true;
            this.MatuallyInputAdd.Location = new System.Drawing.Point(17, 50);
            this.MatuallyInputAdd.Name = "MatuallyInputAdd";
            this.MatuallyInputAdd.Size = new System.Drawing.Size(228, 16);
            this.MatuallyInputAdd.TabIndex = 1;
            this.MatuallyInputAdd.Text = "手动输入单元格(多个地址用逗号隔开)";
            this.MatuallyInputAdd.UseVisualStyleBackColor = true;
            this.MatuallyInputAdd.CheckedChanged += new System.EventHandler(this.MatuallyInputAdd_CheckedChanged);
            // 
            // FindCells
            // 
            this.FindCells.AutoSize = true;
            this.FindCells.Location = new System.Drawing.Point(17, 25);
            this.FindCells.Name = "FindCells";
            this.FindCells.Size = new System.Drawing.Size(144, 16);
            this.FindCells.TabIndex = 0;
            this.FindCells.Text = "为选中单元格创建链接";
            this.FindCells.UseVisualStyleBackColor = true;
            this.FindCells.CheckedChanged += new System.EventHandler(this.FindCells_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.slctSaveCell);
            this.groupBox3.Controls.Add(this.saveToTxt);
            this.groupBox3.Location = new System.Drawing.Point(14, 10);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(174, 48);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "目录保存到";
            // 
            // slctSaveCell
            // 
            this.slctSaveCell.Location = new System.Drawing.Point(139, 20);
            this.slctSaveCell.Name = "slctSaveCell";
            this.slctSaveCell.Size = new System.Drawing.Size(25, 19);
            this.slctSaveCell.TabIndex = 6;
            this.slctSaveCell.Text = "...";
            this.slctSaveCell.UseVisualStyleBackColor = true;
            this.slctSaveCell.Click += new System.EventHandler(this.slctSaveCell_Click);
            // 
            // saveToTxt
            // 
            this.saveToTxt.Location = new System.Drawing.Point(9, 19);
            this.saveToTxt.Name = "saveToTxt";
            this.saveToTxt.Size = new System.Drawing.Size(156, 21);
            this.saveToTxt.TabIndex = 3;
            // 
            // InnInsertCatalog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(309, 279);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InnInsertCatalog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "插入目录";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.InnInsertCatalog_Load);
            this.tabControl1.ResumeLayout(false);
            this.AllTablesCatalog.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.InnerTableCatalog.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage AllTablesCatalog;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox innerCellTxt;
        private System.Windows.Forms.RadioButton innerCell;
        private System.Windows.Forms.TextBox newTbName;
        private System.Windows.Forms.RadioButton newATB;
        private System.Windows.Forms.TabPage InnerTableCatalog;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox BackButton;
        private System.Windows.Forms.Button slctInnerCell;
        private System.Windows.Forms.CheckBox InsertTopRow;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox placeCell;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button DltCatalog;
        private System.Windows.Forms.Button InsertNow;
        private System.Windows.Forms.TextBox ButtonName;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button slctSaveCell;
        private System.Windows.Forms.TextBox saveToTxt;
        private System.Windows.Forms.TextBox adds;
        private System.Windows.Forms.CheckBox MatuallyInputAdd;
        private System.Windows.Forms.CheckBox FindCells;
        private System.Windows.Forms.Button DltCatalog2;
        private System.Windows.Forms.Button InsertNow2;
        private System.Windows.Forms.CheckBox backAlso;
        private System.Windows.Forms.Button findCell;
    }
}
