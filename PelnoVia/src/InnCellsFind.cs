using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    /// <summary>
    /// 查找单元格: finds the cells of the active sheet whose text holds (or, with 单元格匹配, equals) the text given
    /// and selects them all. InnInsertCatalog opens it (定位) to choose the cells its in-sheet catalog links to;
    /// with outer set the form closes once the cells are selected.
    /// </summary>
    public partial class InnCellsFind : Form
    {
        public bool outer;

        private Excel.Application app;
        private Label label1;
        private TextBox findWhat;
        private CheckBox wholeCell;
        private Button FindAll;
        private Button Exit;
        private Label result;

        public InnCellsFind()
        {
            app = Globals.ThisAddIn.Application;
            InitializeComponent();
        }

        private void FindAll_Click(object sender, EventArgs e)
        {
            string what = findWhat.Text.Trim();
            if (what.Length == 0)
            {
                MessageBox.Show("请填写要查找的内容", "查找内容", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            Excel.Worksheet sht = (Excel.Worksheet)app.ActiveSheet;
            Excel.Range used = sht.UsedRange;
            object[][] data = InnPblc.GetArrayFromRange(used);
            int r0 = used.Row, c0 = used.Column;
            List<string> found = new List<string>();
            for (int i = 0; i < data.Length; i++)
            {
                for (int j = 0; j < data[i].Length; j++)
                {
                    string text = Convert.ToString(data[i][j], CultureInfo.InvariantCulture) ?? "";
                    bool hit = wholeCell.Checked
                        ? text.Trim().Equals(what, StringComparison.OrdinalIgnoreCase)
                        : text.IndexOf(what, StringComparison.OrdinalIgnoreCase) >= 0;
                    if (hit)
                    {
                        found.Add(((Excel.Range)sht.Cells[r0 + i, c0 + j]).Address[0, 0]);
                    }
                }
            }
            if (found.Count == 0)
            {
                result.Text = "没有找到单元格";
                return;
            }
            sht.Range[string.Join(",", found)].Select();
            result.Text = "找到并选中了 " + found.Count + " 个单元格";
            if (outer)
            {
                Close();
            }
        }

        private void Exit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.findWhat = new TextBox();
            this.wholeCell = new CheckBox();
            this.FindAll = new Button();
            this.Exit = new Button();
            this.result = new Label();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "查找内容：";
            this.findWhat.Location = new Point(80, 12);
            this.findWhat.Name = "findWhat";
            this.findWhat.Size = new Size(190, 21);
            this.wholeCell.AutoSize = true;
            this.wholeCell.Location = new Point(80, 40);
            this.wholeCell.Name = "wholeCell";
            this.wholeCell.Text = "单元格匹配";
            this.FindAll.Location = new Point(114, 66);
            this.FindAll.Name = "FindAll";
            this.FindAll.Size = new Size(75, 23);
            this.FindAll.Text = "查找全部";
            this.FindAll.Click += new EventHandler(this.FindAll_Click);
            this.Exit.Location = new Point(195, 66);
            this.Exit.Name = "Exit";
            this.Exit.Size = new Size(75, 23);
            this.Exit.Text = "关闭";
            this.Exit.Click += new EventHandler(this.Exit_Click);
            this.result.AutoSize = true;
            this.result.Location = new Point(12, 98);
            this.result.Name = "result";
            this.result.Text = "";
            this.AcceptButton = this.FindAll;
            this.CancelButton = this.Exit;
            this.ClientSize = new Size(284, 120);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.findWhat);
            this.Controls.Add(this.wholeCell);
            this.Controls.Add(this.FindAll);
            this.Controls.Add(this.Exit);
            this.Controls.Add(this.result);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InnCellsFind";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "查找单元格";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
