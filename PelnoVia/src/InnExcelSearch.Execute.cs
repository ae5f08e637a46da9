using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    public partial class InnExcelSearch
    {
        /// <summary>
        /// 开始查询. The text is saved as the last query (as Ctrl+S does). With 筛选 or 自助查询 ticked the box holds
        /// the query area, a sheet such as "[Sheet1$]" (or a SELECT over sheets): 筛选 opens the record filter on its
        /// rows, 自助查询 writes its rows to a new sheet. Otherwise the text is SQL: the statements, split at ";",
        /// run in order ("--" lines are skipped); "select … -> [Out$]B2" writes the result there, a statement
        /// without "->" runs on the current data source.
        /// </summary>
        private void ExcuteNow_Click(object sender, EventArgs e)
        {
            string language = sqllanguage.Text.Trim();
            if (language.Length == 0)
            {
                MessageBox.Show("请填写" + SQLLguage.Text, "开始查询", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            ConfigMethod.ReviseAppsetting("ExcelLanguage", language, true);
            Cursor = Cursors.WaitCursor;
            try
            {
                if (Filter.Checked || AsistQuery.Checked)
                {
                    QueryArea(language);
                    return;
                }
                if (!TestLanguage(language)) return;
                foreach (string statement in Regex.Split(language, ";"))
                {
                    string aline = statement.Trim();
                    if (aline.Length == 0 || aline.StartsWith("--")) continue;
                    ExcuteAline(aline);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "报错啦！", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, 0);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>The rows of the query area (see ExcuteNow_Click), for 筛选 or 自助查询.</summary>
        private void QueryArea(string area)
        {
            string sql = area.TrimEnd(';').Trim();
            string name;
            if (sql.StartsWith("select", StringComparison.OrdinalIgnoreCase))
            {
                name = "查询结果";
            }
            else
            {
                name = sql.Trim('[', ']').TrimEnd('$');
                sql = "select * from [" + name + "$]";
            }
            System.Data.DataTable dt = sqlF.QueryExcelFromAnotherDB(sql, realPath);
            dt.TableName = name;
            if (Filter.Checked)
            {
                ExcelFilterTable = dt;
                var fmPointer = System.Windows.Forms.Application.OpenForms["TBFilter"];
                if (fmPointer != null)
                {
                    fmPointer.Close();
                }
                new TBFilter
                {
                    ExcelTable = ExcelFilterTable
                }.Show();
                return;
            }
            var wSheets = app.ActiveWorkbook.Worksheets;
            wSheets.Add(After: wSheets[wSheets.Count]);
            Worksheet sheet = (Worksheet)wSheets[wSheets.Count];
            Range start = sheet.Range["A1"];
            pb.DumpDataTableToExcel(dt, start);
            if (dt.Columns.Count > 0)
            {
                start.Resize[1, dt.Columns.Count].Interior.Color = CommonOP.ColorFromRGB(185, 234, 170);
            }
            sheet.Activate();
        }
    }
}
