using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelnoVia
{
    /// <summary>
    /// 选择范围 of InnAreaMatch: picks what the match works on — 省, 市, 区县 or 城市区号, the headers InnAreaMatch
    /// looks for in row 1 of the sheet — and writes the choice into the caller's box.
    /// </summary>
    public partial class XuanZeFanWei : Form
    {
        private readonly TextBox target;
        private ListBox ranges;
        private Button Confirm;
        private Button Cancel;

        public XuanZeFanWei(TextBox target)
        {
            this.target = target;
            InitializeComponent();
        }

        private void XuanZeFanWei_Load(object sender, EventArgs e)
        {
            ranges.Items.AddRange(new object[] { "省", "市", "区县", "城市区号" });
            // The current choice of the caller stays selected.
            int i = ranges.Items.IndexOf(target.Text.Trim());
            ranges.SelectedIndex = i >= 0 ? i : 0;
        }

        private void Confirm_Click(object sender, EventArgs e)
        {
            if (ranges.SelectedItem == null)
            {
                MessageBox.Show("请选择一个范围", "选择范围", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            target.Text = ranges.SelectedItem.ToString();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void InitializeComponent()
        {
            this.ranges = new ListBox();
            this.Confirm = new Button();
            this.Cancel = new Button();
            this.SuspendLayout();
            this.ranges.Location = new Point(12, 12);
            this.ranges.Name = "ranges";
            this.ranges.Size = new Size(150, 88);
            this.ranges.DoubleClick += new EventHandler(this.Confirm_Click);
            this.Confirm.Location = new Point(12, 108);
            this.Confirm.Name = "Confirm";
            this.Confirm.Size = new Size(70, 23);
            this.Confirm.Text = "确定";
            this.Confirm.Click += new EventHandler(this.Confirm_Click);
            this.Cancel.Location = new Point(92, 108);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new Size(70, 23);
            this.Cancel.Text = "取消";
            this.Cancel.Click += new EventHandler(this.Cancel_Click);
            this.AcceptButton = this.Confirm;
            this.CancelButton = this.Cancel;
            this.ClientSize = new Size(174, 143);
            this.Controls.Add(this.ranges);
            this.Controls.Add(this.Confirm);
            this.Controls.Add(this.Cancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "XuanZeFanWei";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "选择范围";
            this.Load += new EventHandler(this.XuanZeFanWei_Load);
            this.ResumeLayout(false);
        }
    }
}
