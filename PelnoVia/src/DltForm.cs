using System;
using System.Windows.Forms;

namespace PelnoVia
{
    /// <summary>
    /// 表按钮打开工具窗口之前显示的过渡窗口（不可见）：选中表行的 B 列“更多…”时 DBOPT 会弹出 MoreF
    /// （自助查询列弹出 AsistQueryChoice），这里先把这些弹出菜单关掉，使随后打开的工具窗口取到的是 DBOPT 上选中的表行，
    /// 然后自行关闭。
    /// </summary>
    public partial class DltForm : Form
    {
        public DltForm()
        {
            Name = "DltForm";
            ShowInTaskbar = false;
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            Size = new System.Drawing.Size(1, 1);
            Opacity = 0;
            Load += new EventHandler(DltForm_Load);
            Shown += new EventHandler(DltForm_Shown);
        }

        private void DltForm_Load(object sender, EventArgs e)
        {
            // 倒序遍历，关闭窗口会把它从 OpenForms 中移除
            for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
            {
                Form fm = Application.OpenForms[i];
                if (fm.Name.Equals("MoreF") || fm.Name.Equals("AsistQueryChoice"))
                {
                    fm.Close();
                }
            }
        }

        private void DltForm_Shown(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
