using System;
using System.Windows.Forms;

namespace PelnoVia
{
    /// <summary>
    /// 表筛选（DBOPT C1，以及各按钮“请选择…的表”之后）：按表名筛选工作面板的表清单。
    /// 筛选内容保存在 appSettings 的 FilterStr 中，下次打开时带出（功能区加载时清空）。
    /// </summary>
    public partial class TableFilter : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private TextBox FilterText;
        private Button Filter;
        private Button Cancel;

        public TableFilter()
        {
            InitializeComponent();
        }

        private void TableFilter_Load(object sender, EventArgs e)
        {
            // 一次只开一个表筛选窗口
            Form openNewForm = System.Windows.Forms.Application.OpenForms["TableFilter"];
            if (this != openNewForm && openNewForm != null)
            {
                openNewForm.Close();
            }
            int x = SystemInformation.WorkingArea.Width / 2;
            int y = SystemInformation.WorkingArea.Height / 2;
            this.Top = y - this.Height / 2;
            this.Left = x - this.Width / 2;
            FilterText.Text = ConfigMethod.GetAppsetting("FilterStr") ?? "";
            FilterText.SelectAll();
        }

        private bool PanelReady()
        {
            if (!PblcDBOPT.IsWorksheetIn("DBOPT"))
            {
                MessageBox.Show("请先激活工作面板！", "工作面板", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return true;
        }

        private void Filter_Click(object sender, EventArgs e)
        {
            if (ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/查看表/查看整体表/表筛选.mp4", "表筛选");
                return;
            }
            string str = FilterText.Text.Trim();
            if (str.Length == 0)
            {
                MessageBox.Show("请输入要筛选的表名！", "表筛选", MessageBoxButtons.OK);
                return;
            }
            if (!PanelReady())
            {
                return;
            }
            ConfigMethod.ReviseAppsetting("FilterStr", str, true);
            PblcDBOPT.GetTablesLike("%" + str + "%");
            this.Close();
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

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
            this.FilterText = new System.Windows.Forms.TextBox();
            this.Filter = new System.Windows.Forms.Button();
            this.Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "表名：";
            // 
            // FilterText
            // 
            this.FilterText.Location = new System.Drawing.Point(56, 13);
            this.FilterText.Name = "FilterText";
            this.FilterText.Size = new System.Drawing.Size(226, 21);
            this.FilterText.TabIndex = 2;
            // 
            // Filter
            // 
            this.Filter.Location = new System.Drawing.Point(80, 48);
            this.Filter.Name = "Filter";
            this.Filter.Size = new System.Drawing.Size(70, 23);
            this.Filter.TabIndex = 3;
            this.Filter.Text = "筛 选";
            this.Filter.UseVisualStyleBackColor = true;
            this.Filter.Click += new System.EventHandler(this.Filter_Click);
            // 
            // Cancel
            // 
            this.Cancel.Location = new System.Drawing.Point(156, 48);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(70, 23);
            this.Cancel.TabIndex = 5;
            this.Cancel.Text = "关 闭";
            this.Cancel.UseVisualStyleBackColor = true;
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // TableFilter
            // 
            this.AcceptButton = this.Filter;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancel;
            this.ClientSize = new System.Drawing.Size(296, 84);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.Filter);
            this.Controls.Add(this.FilterText);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TableFilter";
            this.ShowInTaskbar = false;
            this.Text = "表筛选";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.TableFilter_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
