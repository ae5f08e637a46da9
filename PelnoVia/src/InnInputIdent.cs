/*
 * A single-line entry form for an identity number that writes it into the selected Excel cells. On
 * Load the district table is fetched, which the region lookup depends on. Pressing Enter
 * normalises the text (spaces removed, uppercased) and, for 15 or 18 characters, fills the label
 * with region, age, adult status and gender, or "无效身份证号码" when SHARED.CheckIDCard rejects it. The
 * button stores the raw text in the Excel selection as text. It then moves the selection below.
 */
using District;
using Microsoft.Office.Tools.Excel;
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace PelnoVia
{
    public partial class InnInputIdent : Form
    {
        /// <summary>
        /// Rows with Code, ProvinceName, CityName and AreaName; null until Load runs, so city
        /// cannot be read before then.
        /// </summary>
        DataTable district;
        /// <summary>
        /// True for 18-character numbers, false for 15. It is updated only by an Enter press.
        /// </summary>
        bool longIdent = true;
        public InnInputIdent()
        {
            InitializeComponent();
        }

        #region 实例计算属性
        /// <summary>
        /// 去掉空格转成大写的code
        /// </summary>
        string code { get { return identCode.Text.Replace(" ", "").ToUpper(); } }
        /// <summary>
        /// 获取身份证描述
        /// </summary>
        string describe { get { return Describe.Text; } }
        /// <summary>
        /// 获取位数
        /// </summary>
        string size { get { return code.Length + "位"; } }
        /// <summary>
        /// 获取行政区划
        /// </summary>
        string city { get {
                // Matches the first six characters against Code; FirstOrDefault gives null when no
                // row matches, which interpolation prints as empty. The province is dropped when
                // it is "市辖区", or when longIdent is true and the city is "市辖区".
                return district.AsEnumerable().Where(a => a.Field<string>("Code") == code.Substring(0, 6))
                    .Select(b => string.Join("", String.Equals(b.Field<string>("ProvinceName"), "市辖区") || longIdent && String.Equals(b.Field<string>("CityName"), "市辖区") ? "" : b.Field<string>("ProvinceName"),
                            string.IsNullOrEmpty(b.Field<string>("CityName")) ? "" : b.Field<string>("CityName"),
                            string.IsNullOrEmpty(b.Field<string>("AreaName")) ? "" : b.Field<string>("AreaName")))
                    .FirstOrDefault();
            } }
        /// <summary>
        /// 获取国家或地区
        /// </summary>
        string country { get { return code.Substring(0, 1) == "7" ? "国际" : "中华人民共和国"; } }
        /// <summary>
        /// 获取年龄
        /// </summary>
        int age
        {
            get
            {
                // Any exception while parsing or subtracting dates makes the age 1900 instead of
                // propagating.
                try { return (new DateTime(birthYear.inn(), birthDay.inn(1, 1).inn(), 1) - (Convert.ToDateTime(code.Substring(14).inn(a => $"{a.Take(4)}-{a.Skip(4).ToList().AddR("01", 2).ToText("", 0, 2)}-{a.Skip(6).ToText("", 0, 2)}"), DateTimeFormatInfo.InvariantInfo) - Convert.ToDateTime(code.Substring(6, 8).inn(a => $"{a.Take(4)}-{a.Skip(4).ToList().AddR("01", 2).ToText("", 0, 2)}-{a.Skip(6).ToText("", 0, 2)}"), DateTimeFormatInfo.InvariantInfo))).Year; }
                catch { return 1900; }
            }
        }
        /// <summary>
        /// 获取出生年
        /// </summary>
        string birthYear { get
            {
                // 15-character numbers hold a two-digit year, so "85" becomes "1985"; otherwise
                // four digits start at index 6, or at 7 for codes beginning with "7".
                return code.Length == 15 ? "19" + code.Substring(6, 2) : code.Substring(0, 1) == "7" ? code.Substring(7, 4) : code.Substring(6, 4);
            }
        }
        /// <summary>
        /// 获取出生日
        /// </summary>
        string birthDay { get
            {
                // For an 18-character code "11010519900307…" this gives "03-07".
                return (code.Substring(0, 1) == "7" ? code.Substring(11, 2) : code.Substring(10, 2)) + "-" + (code.Substring(0, 1) == "7" ? code.Substring(13, 2) : code.Substring(12, 2));
            }
        }
        /// <summary>
        /// 获取性别
        /// </summary>
        string gender { get
            {
                // An odd last sequence digit gives 男 and an even one gives 女.
                return int.Parse(code.Length == 15 ? code.Substring(14, 1) : code.Substring(0, 1) == "7" ? code.Substring(17, 1) : code.Substring(16, 1)) % 2 == 1 ? "男" : "女";
            }
        }
        /// <summary>
        /// 描述是否与当前号码一致
        /// </summary>
        bool ident { get { return (
                SHARED.CheckIDCard(code) ? $"{city}　{age}岁　{(age < 18 ? "未" : "已")}成年　{gender}"
                : "无效身份证号码"
            ) == Describe.Text; } }
        #endregion
        #region 函数
        /// <summary>
        /// Colours the birth-date digits green, then puts the caret at the end.
        /// </summary>
        void setupBirthDayFont()
        {
            if (longIdent) identCode.Select(6, 8); else identCode.Select(6, 6);
            identCode.SelectionColor = Color.Green;
            // Selecting past the last character collapses the selection to the end so typing
            // continues there.
            identCode.Select(code.Length, 1);
        }
        void setupQueFont()
        {
            if (longIdent) identCode.Select(14, 3); else identCode.Select(12, 3);
            identCode.SelectionColor = Color.Black;
            identCode.Select(code.Length, 1);
        }
        void setupIdentFont()
        {
            identCode.Select(17, 1);
            identCode.SelectionColor = Color.Red;
            identCode.Select(code.Length, 1);
        }
        #endregion
        #region 事件
        private void InnInputIdent_Load(object sender, EventArgs e)
        {
            Describe.Text = size;
            district = INNDistrict.DistrictTable();
        }
        /// <summary>
        /// Setting NumberFormatLocal to "@" first keeps Excel from turning the digits into a number
        /// and losing precision.
        /// </summary>
        private void input_Click(object sender, EventArgs e)
        {
            var ctrl = Globals.ThisAddIn.Application;
            var rng = (Microsoft.Office.Interop.Excel.Range)ctrl.Selection;
            rng.NumberFormatLocal = "@";
            rng.Value[Type.Missing] = identCode.Text;
            // Moves to the cell just under the written range, ready for the next entry.
            rng.Cells[1, Type.Missing].Offset[rng.Rows.Count, 0].Select();
        }
        private void identCode_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == Convert.ToChar((int)Keys.Enter))
            {
                // Other lengths only show the count, e.g. "12位".
                if (code.Length == 15 || code.Length == 18)
                {
                    Describe.Text = SHARED.CheckIDCard(code) ?
                        $"{city}　{age}岁　{(age < 18 ? "未" : "已")}成年　{gender}" : "无效身份证号码";
                    // longIdent is set after the description is built, so city reads the value
                    // from the previous Enter press.
                    if (code.Length == 15) { longIdent = false; }
                    else { longIdent = true; }
                }
                else Describe.Text = size;
                if (ident) identCode.Text = identCode.Text.Replace(" ", "").ToUpper();
            }
        }
        #endregion
    }
}
