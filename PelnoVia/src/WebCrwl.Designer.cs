namespace PelnoVia
{
    using System;
    using System.Data;
    using System.IO.IsolatedStorage;
    using System.Management;
    using System.Net.Sockets;
    using System.Text;
    using System.Windows.Forms;
    using ADODB;
    using Excel = Microsoft.Office.Interop.Excel;
    using Microsoft.Office.Interop.Excel;
    using Microsoft.Office.Interop.Excel;
    using System.Net.Http;
    using HtmlAgilityPack;

    public partial class WebCrwl : System.Windows.Forms.UserControl
    {
        //엑셀샘플실행
        private void Preview_Click(object sender, EventArgs e)
        {
            if (!this.TestPreviewRegular()) { return; }
            Excel.Workbook wb = app.ActiveWorkbook;
            Excel.Worksheet ws_opt = wb.Worksheets["WebCrawl"];
            int i = ws_opt.Cells[1048576, 3].End[Excel.XlDirection.xlUp].Row;
            for (int j = 2; j <= i; j++)
            {
                ws_opt.Cells[j, 10].Value = PblcDBOPT.GetString(ws_opt.Cells[j, 6]) + PblcDBOPT.GetString(ws_opt.Cells[j, 7]) + PblcDBOPT.GetString(ws_opt.Cells[j, 8]);
                ws_opt.Cells[j, 9].Value = PblcDBOPT.GetString(ws_opt.Cells[j, 6]) + Uri.EscapeDataString(PblcDBOPT.GetString(ws_opt.Range[PblcDBOPT.GetString(ws_opt.Cells[j, 7])])) + PblcDBOPT.GetString(ws_opt.Cells[j, 8]);
            }
        }
    }
}
