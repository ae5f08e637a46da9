using System;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    public partial class SqlCelRibbon
    {
        // 事件已挂上的工作面板与筛选结果表；保存在字段里，事件随工作表对象一直有效
        private Excel.Worksheet dboptSheet;
        private Excel.Worksheet filterSheet;

        /// <summary>
        /// 工作面板：建立或刷新当前连接的 DBOPT 工作表并挂上它的事件，然后列出所有表（未连接时提示连接数据库）。
        /// </summary>
        private void MainPanelClick()
        {
            Excel.Application app = Globals.ThisAddIn.Application;
            bool bolScreenUpdating = app.ScreenUpdating;
            app.ScreenUpdating = false;
            DrawPanel();
            app.ScreenUpdating = bolScreenUpdating;
            PblcDBOPT.GetAllTables();
        }

        /// <summary>
        /// 启动时（ActivatePanel 为 "T"）：恢复上次保存的连接，建立工作面板；已连接时列出所有表，不弹出提示。
        /// </summary>
        private void RibbonLoad()
        {
            if (PblcVar.ComputeType.Equals(""))
            {
                string type = ConfigMethod.GetAppsetting("ComputeType") ?? "";
                if (type.Equals("FolderPath"))
                {
                    // FolderOnly 把文件夹保存为数据源的 Server，编码保存为 EditCode，TXT 分隔符保存为 ColDelimiter
                    string folder = ConfigMethod.GetAppsetting("Server") ?? "";
                    if (folder.Length > 0 && System.IO.Directory.Exists(folder))
                    {
                        PblcVar.Folder = folder;
                        PblcVar.CsvEncode = ConfigMethod.GetAppsetting("EditCode") ?? "";
                        PblcVar.delimiter = (ConfigMethod.GetAppsetting("ColDelimiter") ?? ",").ToCharArray();
                        PblcVar.ComputeType = type;
                    }
                }
                else if (type.Equals("Mysql") || type.Equals("SqlServer") || type.Equals("Oracle"))
                {
                    PblcVar.ComputeType = type;
                }
            }
            DrawPanel();
            if (!PblcVar.ComputeType.Equals(""))
            {
                try
                {
                    PblcDBOPT.GetTables("");
                }
                catch (Exception)
                {
                    // 保存的连接已不可用：面板留空，用户重新连接后再点“查看所有表”
                }
            }
        }

        /// <summary>
        /// DBOPT 工作表：没有时添加为第一个工作表；工具栏（第1行）不完整时重写；挂上 SelectionChange 与 BeforeDoubleClick；激活它。
        /// </summary>
        private void DrawPanel()
        {
            Excel.Application app = Globals.ThisAddIn.Application;
            if (app.ActiveWorkbook == null)
            {
                app.Workbooks.Add();
            }
            Excel.Workbook book = app.ActiveWorkbook;
            Excel.Worksheet sheet;
            if (PblcDBOPT.IsWorksheetIn("DBOPT"))
            {
                sheet = book.Worksheets["DBOPT"];
            }
            else
            {
                sheet = book.Worksheets.Add(Before: book.Worksheets[1]);
                sheet.Name = "DBOPT";
            }
            sheet.Activate();
            if (!DBOPTEvents.TestDBOPT(sheet))
            {
                sheet.Cells.Clear();
                Excel.Range bar = sheet.Range["A1:G1"];
                bar.Value = new string[7] { "查看所有表", "表名升序", "表筛选", "合并表", "SQL语句", "更多...", "查询当前表" };
                bar.Interior.Color = 6750156;
                bar.Borders.LineStyle = 1;
                bar.Borders.Color = PblcVar.borderColor;
                bar.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                // B1 排序规则
                sheet.Range["B1"].Interior.Color = 11851260;
                sheet.Range["B1"].Validation.Delete();
                sheet.Range["B1"].Validation.Add(Excel.XlDVType.xlValidateList, Excel.XlDVAlertStyle.xlValidAlertStop, Excel.XlFormatConditionOperator.xlBetween, "表名升序,表名降序");
                sheet.Range["A:G"].EntireColumn.AutoFit();
            }
            if (dboptSheet != sheet)
            {
                if (dboptSheet != null)
                {
                    dboptSheet.SelectionChange -= new Excel.DocEvents_SelectionChangeEventHandler(Sht_SelectionChange);
                    dboptSheet.BeforeDoubleClick -= new Excel.DocEvents_BeforeDoubleClickEventHandler(Sht_BeforeDoubleClick);
                }
                dboptSheet = sheet;
                dboptSheet.SelectionChange += new Excel.DocEvents_SelectionChangeEventHandler(Sht_SelectionChange);
                dboptSheet.BeforeDoubleClick += new Excel.DocEvents_BeforeDoubleClickEventHandler(Sht_BeforeDoubleClick);
            }
        }

        /// <summary>
        /// 筛选结果表（TBFilter 写出）：选中其 D1“筛选”时重新打开筛选窗口（FilterTb_SelectionChange）。
        /// </summary>
        internal void FilterSheetEvents(Excel.Worksheet sheet)
        {
            if (filterSheet == sheet)
            {
                return;
            }
            if (filterSheet != null)
            {
                filterSheet.SelectionChange -= new Excel.DocEvents_SelectionChangeEventHandler(FilterTb_SelectionChange);
            }
            filterSheet = sheet;
            filterSheet.SelectionChange += new Excel.DocEvents_SelectionChangeEventHandler(FilterTb_SelectionChange);
        }
    }
}
