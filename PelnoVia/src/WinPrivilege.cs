/*
 * Lets the user pick a usage term of one month, half a year, one year or three years, shows its
 * price and opens a purchase page for that term. The monthly price is fetched once from a web
 * service over HTTP, read from the JSON field "sqlprice", and cached. If anything fails, a fixed
 * value of 5 is used. Each term's price is a multiple of that monthly price. On Load the form
 * records its size, selects the one-year option, which sets the first price, and centres itself in
 * the screen's working area.
 */
using System;
using System.Text;
using System.Windows.Forms;
namespace PelnoVia
{
    public partial class WinPrivilege : Form
    {
        /// <summary>
        /// 0 means the price has not been fetched yet. A fetched value of 0 leaves it at 0, so the
        /// next read fetches again.
        /// </summary>
        private int tpprice=0;                                                      //当前sqlcel相应时段的价格
        private int wid=0;                                                          //窗口加载大小宽度     
        private int hgt=0;                                                          //窗口加载大小高度
        private bool kj = false;                                                    //标识窗体加载是否完成，完成后允许调整窗体大小
        public WinPrivilege()
        {
            InitializeComponent();
        }
        private void WinPrivilege_Load(object sender, EventArgs e)                  //窗体加载，保存窗口加载大小值
        {
            wid = this.Width;
            hgt = this.Height;
            kj = true;
            // The radio button starts unchecked, so setting it raises CheckedChanged, and the
            // handler calls SetPrice. This first price read makes the blocking web request on the
            // UI thread.
            OneYear.Checked = true;                                                 //初始化选择权限和价格
            // Example: a working area 1920 wide gives x = 960, and a window 190 wide then gets
            // Left = 960 - 95 = 865. The same is done vertically.
            int x = System.Windows.Forms.SystemInformation.WorkingArea.Width / 2;
            int y = System.Windows.Forms.SystemInformation.WorkingArea.Height / 2;
            this.Top = y - this.Height / 2;
            this.Left = x - this.Width / 2;
        }
        private int price                                                           //sqlcel时价
        {
            get
            {
                if (tpprice == 0)                                                   //价格变量初始化
                {
                    // Any exception, such as no network, a non-success response or a body that is
                    // not a JSON object and so fails the cast, is caught and replaced by the fixed
                    // price.
                    try
                    {
                        System.Net.HttpWebRequest hp = (System.Net.HttpWebRequest)System.Net.WebRequest.Create("http://price.example/price.action");//获取价格
                        hp.Method = "GET";
                        Newtonsoft.Json.Linq.JObject obj = (Newtonsoft.Json.Linq.JObject)Newtonsoft.Json.JsonConvert.DeserializeObject(new System.IO.StreamReader(((System.Net.HttpWebResponse)hp.GetResponse()).GetResponseStream(), System.Text.Encoding.UTF8).ReadToEnd());
                        tpprice = Convert.ToInt32(obj["sqlprice"]);
                    }
                    catch (Exception)
                    {
                        tpprice = 5;
                    }
                    return tpprice;
                }
                else
                {
                    return tpprice;
                }
            }
        }
        /// <summary>
        /// Multiplies the monthly price by 1, 6, 12 or 36 and appends the currency sign. With a
        /// price of 5 this gives 5¥, 30¥, 60¥ and 180¥. A label matching none of the four cases
        /// returns "".
        /// </summary>
        private string PrivilegeStr(string labelstr)                                //获取相应选择权限时长价格
        {
            string pricestr = "";
            switch (labelstr)
            {
                case "一月":
                    pricestr =  price.ToString()+"¥";
                    break;
                case "半年":
                    pricestr =  (price * 6).ToString() + "¥";
                    break;
                case "一年":
                    pricestr =  (price * 12).ToString() + "¥";
                    break;
                case "三年":
                    pricestr =  (price * 3 * 12).ToString() + "¥";
                    break;
            }
            return pricestr;
        }
        /// <summary>
        /// Checking one radio button unchecks the others in the same group box, and each of them
        /// raises CheckedChanged. SetPrice can therefore run more than once per click, but it
        /// always shows the term that is currently checked.
        /// </summary>
        private void SetPrice()                                                     //刷新价格显示
        {
            if (OneMonth.Checked)
            {
                Price.Text = PrivilegeStr("一月");
            }
            else if (HalfYear.Checked)
            {
                Price.Text = PrivilegeStr("半年");
            }
            else if (OneYear.Checked)
            {
                Price.Text = PrivilegeStr("一年");
            }
            else if(ThreeYears.Checked)
            {
                Price.Text = PrivilegeStr("三年");
            }
        }
        private void OneMonth_CheckedChanged(object sender, EventArgs e)            //选中一月使用权限时价格改变
        {
            SetPrice();
        }
        private void HalfYear_CheckedChanged(object sender, EventArgs e)            //选中半年使用权限时价格改变
        {
            SetPrice();
        }
        private void OneYear_CheckedChanged(object sender, EventArgs e)             //选中一年使用权限时价格改变
        {
            SetPrice();
        }
        private void ThreeYears_CheckedChanged(object sender, EventArgs e)          //选中三年使用权限时价格改变
        {
            SetPrice();
        }
        /// <summary>
        /// The four options share one group box, so at most one is checked. If none is checked,
        /// nothing is opened.
        /// </summary>
        private void WinNow_Click(object sender, EventArgs e)                       //点击购买按钮
        {
            if (HalfYear.Checked)
            {
                System.Diagnostics.Process.Start("https://store.example/item?id=halfyear");
            }
            else if (OneYear.Checked)
            {
                System.Diagnostics.Process.Start("https://store.example/item?id=oneyear");
            }
            else if (OneMonth.Checked)
            {
                System.Diagnostics.Process.Start("https://store.example/item?id=onemonth");
            }
            else if(ThreeYears.Checked)
            {
                System.Diagnostics.Process.Start("https://store.example/item?id=threeyears");
            }
        }
        /// <summary>
        /// Uses the same clamp as the URL list window: between the Load size and 1.3 times it,
        /// waiting for kj so that the zero sizes held before Load are never applied.
        /// </summary>
        private void WinPrivilege_Resize(object sender, EventArgs e)                //调整窗口大小时将窗口大小限制在加载大小与其1.3倍之间
        {
            if (!kj)                                                                //如果窗口加载未完成直接返回
            {
                return;
            }
            if (this.Height > hgt * 1.3)                                            //高度不能超出自动加载初始化高度的1.3倍
            {
                this.Height = Convert.ToInt32(hgt * 1.3);
            }
            if (this.Width > wid * 1.3)                                             //宽度不能超出自动加载初始化宽度的1.3倍
            {
                this.Width = Convert.ToInt32(wid * 1.3);
            }
            if (this.Height < hgt)                                                  //高度不能小于窗口自动加载初始化高度
            {
                this.Height = hgt;
            }
            if (this.Width < wid)                                                   //宽度不能小于窗口自动加载初始化宽度
            {
                this.Width = wid;
            }
        }
    }
}
