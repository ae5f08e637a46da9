using Excel = Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    public partial class SqlCelRibbon
    {
        /// <summary>
        /// 爬虫表 WebCrawl 所在的工作表（已接上 Activate/Deactivate 事件）
        /// </summary>
        private Excel.Worksheet webCrawlSheet;

        /// <summary>
        /// 网页爬虫：爬虫表 WebCrawl 没有时添加在最后（A1:C1 为“节点内容”“标签”“选取”）并激活；激活它时显示任务窗格
        /// （WebScrawl_ActivateEvent），离开到名称不含 WebCrawl 的表时隐藏（WebScrawl_Deactivate）。
        /// </summary>
        private void CreateTableWebCrawler()
        {
            Excel.Workbook book = Globals.ThisAddIn.Application.ActiveWorkbook;
            AddWebCrawlSheet();
            Excel.Worksheet sheet = book.Worksheets["WebCrawl"];
            if (webCrawlSheet != sheet)
            {
                if (webCrawlSheet != null)
                {
                    ((Excel.DocEvents_Event)webCrawlSheet).Activate -= new Excel.DocEvents_ActivateEventHandler(WebScrawl_ActivateEvent);
                    webCrawlSheet.Deactivate -= new Excel.DocEvents_DeactivateEventHandler(WebScrawl_Deactivate);
                }
                webCrawlSheet = sheet;
                ((Excel.DocEvents_Event)webCrawlSheet).Activate += new Excel.DocEvents_ActivateEventHandler(WebScrawl_ActivateEvent);
                webCrawlSheet.Deactivate += new Excel.DocEvents_DeactivateEventHandler(WebScrawl_Deactivate);
            }
            sheet.Activate();
        }

        /// <summary>
        /// 爬虫表 WebCrawl 没有时添加在最后（A1:C1 为“节点内容”“标签”“选取”）；返回是否新添加了它。
        /// </summary>
        internal static bool AddWebCrawlSheet()
        {
            if (PblcDBOPT.IsWorksheetIn("WebCrawl"))
            {
                return false;
            }
            PblcDBOPT.AddATable("WebCrawl");
            Excel.Worksheet sht = Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets["WebCrawl"];
            sht.Range["A1:C1"].Value = new string[] { "节点内容", "标签", "选取" };
            sht.Range["A1:C1"].Interior.Color = 0x66FFCC;
            return true;
        }
    }
}
