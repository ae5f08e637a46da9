using System;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    partial class MoreFunc
    {
        // 选中 F1 之前选中的地址（DBOPT_SelectionChange 在菜单弹出之后才把 PblcVar.SlctAdd 改为 F1）
        private static string prevSlctAdd = "";

        /// <summary>
        /// DBOPT F1“更多...”：整库功能的弹出菜单。菜单是临时的 CommandBar“MoreProductWhole”，各按钮的 Click 接到
        /// 本类的处理方法上，并在鼠标处弹出。操作某个表的项（添加字段、删除表、删除多列、数据去重、修改字段名）
        /// 作用于选中 F1 之前选中的表行，没有选中表行时提示并打开表筛选。
        /// </summary>
        public static void MoreProductWhole()
        {
            prevSlctAdd = PblcVar.SlctAdd;
            CommandBars bars = app.CommandBars;
            try
            {
                bars["MoreProductWhole"].Delete();
            }
            catch (Exception)
            {
            }
            // 5 = msoBarPopup, 1 = msoControlButton
            CommandBar bar = bars.Add("MoreProductWhole", 5, false, true);
            AddButton(bar, "数据比对", TablesMatch, false);
            AddButton(bar, "数据导入导出", DataMove, false);
            AddButton(bar, "数据包浏览", ViewCSV, false);
            AddButton(bar, "数据重新取值", SDataClear, true);
            AddButton(bar, "数据加载到本地数据库", LoadDataLocal, false);
            AddButton(bar, "数据插入", InsertData, false);
            AddButton(bar, "添加字段", AddCols, true);
            AddButton(bar, "删除表", DeleteTable, true);
            AddButton(bar, "删除多列", DeleteCol, true);
            AddButton(bar, "数据去重", RemoveDup, true);
            AddButton(bar, "修改字段名", RenameTBCol, true);

            bar.ShowPopup();
        }

        private static void AddButton(CommandBar bar, string caption, _CommandBarButtonEvents_ClickEventHandler handler, bool needTable)
        {
            CommandBarButton btn = (CommandBarButton)bar.Controls.Add(1, Temporary: true);
            btn.Caption = caption;
            if (needTable)
            {
                btn.Click += (CommandBarButton ctrl, ref bool cancelDefault) =>
                {
                    if (SelectPrevTable())
                    {
                        handler(ctrl, ref cancelDefault);
                    }
                };
            }
            else
            {
                btn.Click += handler;
            }
        }

        /// <summary>选中 F1 之前选中的 DBOPT 表行的 A 列；没有这样的表行时提示并打开表筛选。</summary>
        private static bool SelectPrevTable()
        {
            Excel.Worksheet sheet = app.ActiveSheet;
            Excel.Range prev = null;
            try
            {
                if (prevSlctAdd.Length > 0) prev = sheet.Range[prevSlctAdd];
            }
            catch (Exception)
            {
            }
            if (!sheet.Name.Equals("DBOPT") || prev == null || prev.Cells.Count != 1 || prev.Row < 2 || PblcDBOPT.GetString(sheet.Cells[prev.Row, 1]).Length == 0)
            {
                MessageBox.Show("请先选择一个表！", "选择表", MessageBoxButtons.OK);
                new TableFilter().Show();
                return false;
            }
            sheet.Cells[prev.Row, 1].Select();
            return true;
        }
    }
}
