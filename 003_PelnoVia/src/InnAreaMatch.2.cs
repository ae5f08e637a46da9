using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    public partial class InnAreaMatch
    {
        /// <summary>
        /// Takes the workbook and the sheet to check (the active one) and the region table; warns when the workbook
        /// lacks the reference sheet "省市区对应高级检查" that the match reads.
        /// </summary>
        private void InnAreaMatch_Load(object sender, EventArgs e)
        {
            WB = app.ActiveWorkbook;
            sht = (Worksheet)app.ActiveSheet;
            districtData = District.INNDistrict.DistrictTable();
            bool found = false;
            foreach (Worksheet ws in WB.Worksheets)
            {
                if (ws.Name.Equals("省市区对应高级检查"))
                {
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                MessageBox.Show("当前工作簿中没有工作表“省市区对应高级检查”，无法进行匹配", "省市区匹配", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
