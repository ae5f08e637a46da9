/*
 * Shows a list of web addresses in a small window: selecting an entry copies its text into the box
 * below, and double-clicking passes that text to Process.Start, so the operating system shell
 * opens it with its registered handler, such as the default browser. The window size is recorded
 * on Load, and every later resize is held between that size and 1.3 times it.
 */
using System;
using System.Windows.Forms;
namespace PelnoVia
{
    public partial class WebUrls : Form
    {
        private int wid;                                                                //窗口加载大小宽度
        private int hgt;                                                                //窗口加载大小高度
        /// <summary>
        /// Resize can fire while the form is still being built, before Load has filled wid and hgt;
        /// both are 0 then and would give an upper bound of 0, so the clamp waits for this flag.
        /// </summary>
        private bool kj = false;                                                        //标识窗体加载是否完成，完成后允许调整窗体大小
        public WebUrls()
        {
            InitializeComponent();
        }
        private void WebUrls_Load(object sender, EventArgs e)                           //窗体加载,保存窗口加载时的大小，变化时参照加载时大小判定是否需要调整大小
        {
            wid = this.Width;
            hgt = this.Height;
            kj = true;
        }
        private void urls_DoubleClick(object sender, EventArgs e)                       //网址列表双击打开选择的网址
        {
            // A double click on empty space leaves nothing selected, and this check stops
            // SelectedItem from being read as null.
            if (urls.SelectedItems.Count>0)
            {
                System.Diagnostics.Process.Start(urls.SelectedItem.ToString());
            }
        }
        private void urls_SelectedIndexChanged(object sender, EventArgs e)              //选择的网址改变时
        {
            if (urls.SelectedItems.Count > 0)
            {
                righturl.Text = urls.SelectedItem.ToString();                           //在列表框下方显示选择的网址
            }
        }
        private void WebUrls_Resize(object sender, EventArgs e)                         //调整窗口大小时将窗口大小限制在加载大小与其1.3倍之间
        {
            if(!kj)                                                                     //如果窗口加载未完成直接返回
            {
                return;
            }
            // Example: a load height of 237 gives a cap of 308.1, which Convert.ToInt32 rounds to
            // 308. Setting Height here raises Resize again, and the new value then passes every
            // check.
            if (this.Height>hgt*1.3)                                                    //高度不能超出自动加载初始化高度的1.3倍
            {
                this.Height =Convert.ToInt32(hgt*1.3);
            }
            if(this.Width>wid*1.3)                                                      //宽度不能超出自动加载初始化宽度的1.3倍
            {
                this.Width = Convert.ToInt32(wid * 1.3);
            }
            if(this.Height<hgt)                                                         //高度不能小于窗口自动加载初始化高度
            {
                this.Height = hgt;
            }
            if (this.Width < wid)                                                       //宽度不能小于窗口自动加载初始化宽度
            {
                this.Width = wid;
            }
        }
    }
}
