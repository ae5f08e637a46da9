using System.Windows.Forms;

namespace PelnoVia
{
    /// <summary>
    /// 全选：列表中有未选中的项时全部选中，否则全部取消选中。
    /// </summary>
    public class SlctAll
    {
        public void Slct(ListBox list)
        {
            bool all = list.SelectedItems.Count == list.Items.Count;
            list.BeginUpdate();
            for (int i = 0; i < list.Items.Count; i++)
            {
                list.SetSelected(i, !all);
            }
            list.EndUpdate();
        }
    }
}
