using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    /// <summary>
    /// The handlers that SqlCelRibbon.Designer.cs wires and the first commit does not hold. They
    /// follow their built neighbours (DeleteField_Click, GetFields_Click, DupFld_Click) and the
    /// sibling buttons of the "more" menu (MoreF): Ctrl+click plays the tutorial; otherwise the
    /// DBOPT sheet must be active with one cell selected on a table row (row > 1, column A not
    /// empty); the row is selected and the tool opens. Any other case shows the prompt and opens
    /// TableFilter.
    /// </summary>
    public partial class SqlCelRibbon
    {
        /// <summary>
        /// The common check of the table buttons. When DBOPT is not the active sheet it is only
        /// activated. With one cell selected on a table row, A{row} (and B{row} when selectB) is
        /// selected, DltForm is shown when showDltForm, and the table name is returned. Otherwise
        /// the prompt and TableFilter are shown and null is returned.
        /// </summary>
        private string PickDBOPTTable(string prompt, bool selectB, bool showDltForm)
        {
            Excel.Application app = Globals.ThisAddIn.Application;
            Excel.Worksheet dbopt = app.ActiveWorkbook.Worksheets["DBOPT"];
            if (app.ActiveSheet != dbopt)
            {
                dbopt.Activate();
            }
            else if (app.Selection.Cells.Count == 1)
            {
                Excel.Range cell = app.ActiveCell;
                if (cell.Row > 1 && PblcDBOPT.GetString(dbopt.Cells[cell.Row, 1]).Length > 0)
                {
                    app.ScreenUpdating = false;
                    dbopt.Cells[cell.Row, 1].Select();
                    if (selectB)
                    {
                        dbopt.Cells[cell.Row, 2].Select();
                    }
                    if (showDltForm)
                    {
                        new DltForm().Show();
                    }
                    app.ScreenUpdating = true;
                    return PblcDBOPT.GetString(dbopt.Cells[cell.Row, 1]);
                }
            }
            MessageBox.Show(prompt, "选择表", MessageBoxButtons.OK);
            new TableFilter().Show();
            return null;
        }

        /// <summary>
        /// The table rows of the current selection on DBOPT (row > 1, column A not empty), from the
        /// bottom up. When DBOPT is not the active sheet it is only activated and the list is
        /// empty.
        /// </summary>
        private List<int> SelectedDBOPTRows()
        {
            List<int> rows = new List<int>();
            Excel.Application app = Globals.ThisAddIn.Application;
            Excel.Worksheet dbopt = app.ActiveWorkbook.Worksheets["DBOPT"];
            if (app.ActiveSheet != dbopt)
            {
                dbopt.Activate();
                return rows;
            }
            Excel.Range selection = app.Selection;
            foreach (Excel.Range cell in selection.Cells)
            {
                if (cell.Row > 1 && !rows.Contains(cell.Row) && PblcDBOPT.GetString(dbopt.Cells[cell.Row, 1]).Length > 0)
                {
                    rows.Add(cell.Row);
                }
            }
            rows.Sort();
            rows.Reverse();
            return rows;
        }

        // Closes an open form of that name, so only the new one stays.
        private static void CloseOpenForm(string name)
        {
            Form open = System.Windows.Forms.Application.OpenForms[name];
            if (open != null)
            {
                open.Close();
            }
        }

        #region 查看表
        //筛选
        private void Filter_Click(object sender, RibbonControlEventArgs e)
        {
            if (!IsDBOPTIn()) return;
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/查看表/筛选.mp4", "筛选");
                return;
            }
            string tb = PickDBOPTTable("请选择一个待筛选的表！", false, false);
            if (tb == null) return;
            CloseOpenForm("TBFilter");
            new TBFilter { TBName = tb }.Show();
        }
        #endregion

        #region 修改表
        //修改字段
        private void ReviseField_Click(object sender, RibbonControlEventArgs e)
        {
            if (!IsDBOPTIn()) return;
            if (Control.ModifierKeys == Keys.Control)
            {
                if (PblcVar.ComputeType.Equals("FolderPath"))
                {
                    PblcDBOPT.PlayVedio("/修改表/修改字段_csv.mp4", "修改字段");
                }
                else
                {
                    PblcDBOPT.PlayVedio("/修改表/修改字段_sql.mp4", "修改字段");
                }
                return;
            }
            if (PickDBOPTTable("请选择一个待修改字段的表！", true, true) == null) return;
            new AlterFields().Show();
        }

        //编辑表
        private void EditTB_Click(object sender, RibbonControlEventArgs e)
        {
            if (!IsDBOPTIn()) return;
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/修改表/编辑表.mp4", "编辑表");
                return;
            }
            string tb = PickDBOPTTable("请选择一个待编辑的表！", false, false);
            if (tb == null) return;
            new EditTable { TBName = tb, editType = "FirstPage" }.Show();
        }
        #endregion

        #region 向库增加表
        //创建新表：在DBOPT上画出建表模板，填好后点击"创建新表"（DBOPTEvents → PblcDBOPT.NewATableNow）
        private void NewATB_Click(object sender, RibbonControlEventArgs e)
        {
            if (!IsDBOPTIn()) return;
            if (Control.ModifierKeys == Keys.Control)
            {
                if (PblcVar.ComputeType.Equals("FolderPath"))
                {
                    PblcDBOPT.PlayVedio("/向库增加表/创建新表_folder.mp4", "创建新表");
                }
                else
                {
                    PblcDBOPT.PlayVedio("/向库增加表/创建新表_sql.mp4", "创建新表");
                }
                return;
            }
            Excel.Application app = Globals.ThisAddIn.Application;
            Excel.Worksheet sheet = app.ActiveWorkbook.Worksheets["DBOPT"];
            if (app.ActiveSheet != sheet)
            {
                sheet.Activate();
            }
            app.ScreenUpdating = false;
            sheet.Range[sheet.Cells[2, 1], sheet.Cells[1048576, 7]].Clear();
            if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                // The same template as the "more" menu's 创建新表 (MoreF.LoadDataLocal_Click):
                // C3 format, C4 table name, field names down column C from row 7.
                sheet.Cells[3, 3].Validation.Delete();
                sheet.Cells[3, 3].Validation.Add(Excel.XlDVType.xlValidateList, Excel.XlDVAlertStyle.xlValidAlertStop, Excel.XlFormatConditionOperator.xlBetween, "CSV,TXT");
                sheet.Cells[3, 2].Value = "文件格式：";
                sheet.Cells[3, 3].Value = "CSV";
                sheet.Cells[4, 2].Value = "表名：";
                sheet.Cells[6, 2].Value = "字段名：";
                sheet.Cells[20, 3].Value = "创建新表";
                MoreFunc.DrawTable(sheet.Range["B3:C4"]);
                MoreFunc.DrawTable(sheet.Range["B6:C6"]);
                MoreFunc.DrawTable(sheet.Range["C7:C18"]);
            }
            else
            {
                // Database template read by DBOPTEvents: C3 "表名：" with the name in D3; row 4 the
                // headers 字段名 / 数据类型 (D4) / 允许为空 (E4); fields from row 5 down; column F
                // from row 5 the data types offered in column D's dropdown (F4 stays empty: DBOPTEvents
                // copies any clicked column-F value into the next type cell).
                string[] types;
                if (PblcVar.ComputeType.Equals("SqlServer"))
                {
                    types = new string[] { "INT", "BIGINT", "FLOAT", "DECIMAL(18,2)", "NVARCHAR(50)", "NVARCHAR(255)", "NVARCHAR(MAX)", "DATE", "DATETIME" };
                }
                else if (PblcVar.ComputeType.Equals("Oracle"))
                {
                    types = new string[] { "NUMBER", "NUMBER(18,2)", "VARCHAR2(50)", "VARCHAR2(255)", "CLOB", "DATE", "TIMESTAMP" };
                }
                else
                {
                    types = new string[] { "INT", "BIGINT", "DOUBLE", "DECIMAL(18,2)", "VARCHAR(50)", "VARCHAR(255)", "TEXT", "DATE", "DATETIME" };
                }
                sheet.Cells[3, 3].Value = "表名：";
                sheet.Cells[4, 3].Value = "字段名";
                sheet.Cells[4, 4].Value = "数据类型";
                sheet.Cells[4, 5].Value = "允许为空";
                for (int i = 0; i < types.Length; i++)
                {
                    sheet.Cells[5 + i, 6].Value = types[i];
                }
                sheet.Cells[20, 3].Value = "创建新表";
                MoreFunc.DrawTable(sheet.Range["C3:D3"]);
                MoreFunc.DrawTable(sheet.Range["C4:E18"]);
            }
            sheet.Range["G:Z"].EntireColumn.ColumnWidth = 8.38;
            sheet.Range["A:Z"].EntireColumn.AutoFit();
            app.ScreenUpdating = true;
        }
        #endregion

        #region 向表增加数据
        //添加字段
        private void AddField2_Click(object sender, RibbonControlEventArgs e)
        {
            if (!IsDBOPTIn()) return;
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/向表增加数据/添加字段.mp4", "添加字段");
                return;
            }
            if (PickDBOPTTable("请选择一个待添加字段的表！", true, true) == null) return;
            if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                new AddFieldsCsv().Show();
            }
            else
            {
                new AddFieldsN().Show();
            }
        }

        //插入记录：画出黏贴模板，J3"开始插入"写入（DBOPTEvents → MoreFunc.BegintoInsert）
        private void InsertDt_Click(object sender, RibbonControlEventArgs e)
        {
            if (!IsDBOPTIn()) return;
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/向表增加数据/插入记录.mp4", "插入记录");
                return;
            }
            if (PickDBOPTTable("请选择一个待插入记录的表！", false, false) == null) return;
            MoreFunc.InsertDt();
        }
        #endregion

        #region 复制表、跨表操作
        //跨库复制
        private void BetweenDB_Click(object sender, RibbonControlEventArgs e)
        {
            if (!IsDBOPTIn()) return;
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/复制表/跨库复制.mp4", "跨库复制");
                return;
            }
            if (PickDBOPTTable("请选择一个待复制的表！", true, true) == null) return;
            CloseOpenForm("DBCopy2");
            new DBCopy2().Show();
        }

        //跨服务器
        private void BetweenService_Click(object sender, RibbonControlEventArgs e)
        {
            if (!IsDBOPTIn()) return;
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/复制表/跨服务器.mp4", "跨服务器");
                return;
            }
            if (PickDBOPTTable("请选择一个待复制的表！", true, true) == null) return;
            CloseOpenForm("DBCopy2");
            new DBCopy2 { BetweenServers = true }.Show();
        }

        //表连接
        private void TBCombine_Click(object sender, RibbonControlEventArgs e)
        {
            if (!IsDBOPTIn()) return;
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/跨表操作/表连接.mp4", "表连接");
                return;
            }
            string tb = PickDBOPTTable("请选择一个待连接的表！", true, true);
            if (tb == null) return;
            new TBJoin { TBName = tb }.Show();
        }
        #endregion

        #region 删除数据
        //删除记录
        private void DltRecord_Click(object sender, RibbonControlEventArgs e)
        {
            if (!IsDBOPTIn()) return;
            if (Control.ModifierKeys == Keys.Control)
            {
                if (PblcVar.ComputeType.Equals("FolderPath"))
                {
                    PblcDBOPT.PlayVedio("/删除数据/删除记录_folder.mp4", "删除记录");
                }
                else
                {
                    PblcDBOPT.PlayVedio("/删除数据/删除记录_sql.mp4", "删除记录");
                }
                return;
            }
            string tb = PickDBOPTTable("请选择一个待删除记录的表！", false, false);
            if (tb == null) return;
            new DelRecord { TBName = tb }.Show();
        }

        //删重复项
        private void RemoveDup_Click(object sender, RibbonControlEventArgs e)
        {
            if (!IsDBOPTIn()) return;
            if (Control.ModifierKeys == Keys.Control)
            {
                if (PblcVar.ComputeType.Equals("FolderPath"))
                {
                    PblcDBOPT.PlayVedio("/删除数据/删除重复项_folder.mp4", "删除重复项");
                }
                else
                {
                    PblcDBOPT.PlayVedio("/删除数据/删除重复项_sql.mp4", "删除重复项");
                }
                return;
            }
            if (PickDBOPTTable("请选择一个待删除重复项的表！", true, true) == null) return;
            new RemoveDupc().Show();
        }

        //批量删表：选中的每个表行，从下往上逐个确认删除（MoreFunc.DropTB 删除活动行的表）
        private void BatchDropTB_Click(object sender, RibbonControlEventArgs e)
        {
            if (!IsDBOPTIn()) return;
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/删除数据/批量删表.mp4", "批量删表");
                return;
            }
            List<int> rows = SelectedDBOPTRows();
            if (rows.Count == 0)
            {
                MessageBox.Show("请选择待删除的表！", "选择表", MessageBoxButtons.OK);
                new TableFilter().Show();
                return;
            }
            Excel.Worksheet dbopt = Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets["DBOPT"];
            foreach (int row in rows)
            {
                dbopt.Cells[row, 1].Select();
                MoreFunc.DropTB();
            }
        }
        #endregion

        #region 导出
        //导出表
        private void ExportTB_Click(object sender, RibbonControlEventArgs e)
        {
            if (!IsDBOPTIn()) return;
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/导出/导出表.mp4", "导出表");
                return;
            }
            if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                MessageBox.Show("文件夹中的表已是文件，无需导出！", "导出表", MessageBoxButtons.OK);
                return;
            }
            string tb = PickDBOPTTable("请选择一个待导出的表！", false, false);
            if (tb == null) return;
            new ExportTB { TBName = tb }.Show();
        }

        //批量导出：DBOPT上选中的表，经导出表窗口（ExportTB）逐个导出
        private void BatchExp_Click(object sender, RibbonControlEventArgs e)
        {
            if (!IsDBOPTIn()) return;
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/导出/批量导出.mp4", "批量导出");
                return;
            }
            List<int> rows = SelectedDBOPTRows();
            if (rows.Count == 0)
            {
                MessageBox.Show("请选择待导出的表！", "选择表", MessageBoxButtons.OK);
                new TableFilter().Show();
                return;
            }
            Excel.Worksheet dbopt = Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets["DBOPT"];
            List<string> names = new List<string>();
            rows.Reverse();
            foreach (int row in rows)
            {
                names.Add(PblcDBOPT.GetString(dbopt.Cells[row, 1]));
            }
            new ExportTB { TBName = names[0], TBNames = names }.Show();
        }
        #endregion

        #region 外部数据
        //数据转换
        private void ToCSV_Click(object sender, RibbonControlEventArgs e)
        {
            if (!IsDBOPTIn()) return;
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/外部数据/数据转换.mp4", "数据转换");
                return;
            }
            CloseOpenForm("FileToCSV");
            new FileToCSV().Show();
        }

        //拆分文件
        private void ViewCSV_Click(object sender, RibbonControlEventArgs e)
        {
            if (!IsDBOPTIn()) return;
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/外部数据/拆分文件.mp4", "拆分文件");
                return;
            }
            CloseOpenForm("FileSplitOuter");
            new FileSplitOuter().Show();
        }
        #endregion
    }
}
