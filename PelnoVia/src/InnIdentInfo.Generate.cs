using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    public partial class InnIdentInfo
    {
        /// <summary>Picks the column of identity-card numbers; a range on another sheet is written "Sheet!A2:A20".</summary>
        private void ChooseRange_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
            Excel.Range rg = InnPblc.GetCmptRange("请选择身份证号码所在的一列", "选择区域", null, true);
            this.WindowState = FormWindowState.Normal;
            if (rg == null) return;
            string address = rg.get_Address(0, 0, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
            Excel.Worksheet picked = rg.Worksheet;
            slct.Text = sht != null && picked.Name == sht.Name ? address : picked.Name + "!" + address;
        }

        /// <summary>
        /// Writes the chosen facts of each number in the column — 省/市/区县 (as the preview shows them), 性别, 年龄
        /// (full years today), 生日, 邮编, 区号 — into new columns inserted to the right of it, so nothing is
        /// overwritten. A first cell that is not a valid number is taken as the header row and gets the column
        /// names. Invalid numbers get "无效号码" in the first new column.
        /// </summary>
        private void GetInfoNow_Click(object sender, EventArgs e)
        {
            if (rgin.Length == 0)
            {
                MessageBox.Show("请选择身份证号码所在的区域", "选择区域", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (!TestBeforeGenerate()) return;
            Excel.Range rg = rgin.Contains("!")
                ? WB.Worksheets[rgin.Split('!')[0]].Range[rgin.Split('!')[1]]
                : sht.Range[rgin];

            List<string> heads = new List<string>();
            if (provincec) heads.Add("省");
            if (cityc) heads.Add("省市");
            if (districtc) heads.Add("省市区");
            if (genderc) heads.Add("性别");
            if (agec) heads.Add("年龄");
            if (birthdayc) heads.Add("生日");
            if (postcodec) heads.Add("邮编");
            if (areacodec) heads.Add("区号");

            object[][] codes = InnPblc.GetArrayFromRange(rg);
            int n = codes.Length;
            object[,] output = new object[n, heads.Count];
            for (int i = 0; i < n; i++)
            {
                string code = Convert.ToString(codes[i][0], CultureInfo.InvariantCulture);
                code = (code ?? "").Replace(" ", "").Trim().ToUpper();
                if (!SHARED.CheckIDCard(code))
                {
                    if (i == 0)
                    {
                        for (int k = 0; k < heads.Count; k++) output[0, k] = heads[k];
                    }
                    else if (code.Length > 0)
                    {
                        output[i, 0] = "无效号码";
                    }
                    continue;
                }
                string[] facts = Facts(code);
                int col = 0;
                if (provincec) output[i, col++] = facts[0];
                if (cityc) output[i, col++] = facts[1];
                if (districtc) output[i, col++] = facts[2];
                if (genderc) output[i, col++] = facts[3];
                if (agec) output[i, col++] = int.Parse(facts[4]);
                if (birthdayc) output[i, col++] = facts[5];
                if (postcodec) output[i, col++] = facts[6];
                if (areacodec) output[i, col++] = facts[7];
            }

            Excel.Worksheet target = rg.Worksheet;
            int firstRow = rg.Row, nextCol = rg.Column + 1;
            Excel.Range newCols = target.Range[target.Cells[1, nextCol], target.Cells[1, nextCol + heads.Count - 1]].EntireColumn;
            newCols.Insert(Excel.XlInsertShiftDirection.xlShiftToRight);
            Excel.Range place = target.Range[target.Cells[firstRow, nextCol], target.Cells[firstRow + n - 1, nextCol + heads.Count - 1]];
            // Postcodes, area codes and birthdays stay text ("025" keeps its 0).
            place.NumberFormatLocal = "@";
            place.Value2 = output;
            MessageBox.Show("已提取 " + n + " 行的信息", "提取信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// The facts of a valid number: province; province，city; province，city，district (the listed names, 市辖区
        /// left out); sex; age; birthday yyyy-MM-dd; postcode; area code.
        /// </summary>
        private string[] Facts(string code)
        {
            DataRow row = District.INNDistrict.Find(districtData, code);
            string province = row == null ? "" : row["ProvinceName"].ToString();
            string cityName = row == null ? "" : row["CityName"].ToString();
            string area = row == null ? "" : row["AreaName"].ToString();
            if (cityName == "市辖区") cityName = "";
            string cityText = string.Join("，", new[] { province, cityName }).Trim('，');
            string districtText = string.Join("，", new[] { province, cityName, area }).Replace("，，", "，").Trim('，');

            string birth = code.Length == 18 ? code.Substring(6, 8) : "19" + code.Substring(6, 6);
            DateTime birthday = DateTime.ParseExact(birth, "yyyyMMdd", CultureInfo.InvariantCulture);
            DateTime today = DateTime.Today;
            int years = today.Year - birthday.Year;
            if (today.Month < birthday.Month || today.Month == birthday.Month && today.Day < birthday.Day) years--;
            int sexDigit = code.Length == 18 ? code[16] - '0' : code[14] - '0';

            return new[]
            {
                province,
                cityText,
                districtText,
                sexDigit % 2 == 1 ? "男" : "女",
                years.ToString(CultureInfo.InvariantCulture),
                birthday.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                row == null ? "" : row["PostCode"].ToString(),
                row == null ? "" : row["AreaCode"].ToString()
            };
        }
    }
}
