using System;
using Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    public partial class InnAreaMatch
    {
        /// <summary>
        /// Takes the workbook and the sheet to check (the active one) and the region table.
        /// </summary>
        private void InnAreaMatch_Load(object sender, EventArgs e)
        {
            WB = app.ActiveWorkbook;
            sht = (Worksheet)app.ActiveSheet;
            districtData = District.INNDistrict.DistrictTable();
        }
    }
}
