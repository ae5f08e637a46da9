/*
 * Handlers for ribbon buttons. Holding only Ctrl while clicking the record, connection or folder
 * buttons plays a tutorial video instead of running the action. The record button opens a record
 * picker for the table named in column A of the selected row on the DBOPT sheet. If no table is
 * selected, it falls back to a table filter form. The connection buttons close any open form with
 * the same name before showing a new one. The Outlook, Word, PowerPoint, Notepad and web buttons
 * hand off to ProcessStart.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;
using System.Data;
using Newtonsoft.Json.Linq;
using MySql.Data.MySqlClient;
using System.Linq;
using HtmlAgilityPack;
using Oracle.DataAccess.Client;

namespace PelnoVia
{
    public partial class SqlCelRibbon : Microsoft.Office.Tools.Ribbon.RibbonBase
    {
        private void GetRecords_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            // Stop at once if IsDBOPTIn reports false, before anything reads the DBOPT sheet.
            if (!IsDBOPTIn()) { return; }

            // The test is equality, so Ctrl combined with Shift or Alt does not count as the video
            // shortcut.
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/向库增加表/选取记录.mp4", "选取记录");
                return;
            }
            var ThAp = Globals.ThisAddIn.Application;
            Excel.Worksheet ObjSht = ThAp.ActiveWorkbook.Worksheets["DBOPT"];
            // When another sheet is active, this only switches to DBOPT. Control then drops past
            // the else branch to the prompt and the table filter form.
            if (ThAp.ActiveSheet != ObjSht)
            {
                ObjSht.Activate();
            }
            else
            {
                // A picker opens only when exactly one cell is selected, it sits below the header
                // row, and column A of its row holds a non-empty table name. Every other case ends
                // at the prompt below.
                if (ThAp.Selection.Cells.Count == 1)
                {
                    Excel.Range Rg = ThAp.ActiveCell;
                    if (Rg.Row > 1)
                    {
                        if (PblcDBOPT.GetString(ObjSht.Cells[Rg.Row, 1]).Length > 0)
                        {
                            // Screen updating is off only around the selection change and is
                            // turned back on before the form is shown.
                            ThAp.ScreenUpdating = false;
                            ObjSht.Cells[Rg.Row, 1].Select();     // 有时只选取了单元格值，而未选取整行单击
                            ThAp.ScreenUpdating = true;

                            // The table name is read again from column A of the active row and
                            // passed to the form through TBName.
                            GetRecordst FrmG = new GetRecordst
                            {
                                TBName = PblcDBOPT.GetString(ObjSht.Cells[Rg.Row, 1])        // 表名字
                            };
                            FrmG.Show();

                            return;
                        }
                    }
                }
            }

            // Reached after the sheet switch or after any failed selection check. The user is told
            // to pick a table and a TableFilter form is opened.
            MessageBox.Show("请选择一个待选取字段的表！", "选择表"); ;
            new TableFilter().Show();
        }

        private void MysqlDB2_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/数据库连接/mysql_conn.mp4", "Mysql数据库连接");
                return;
            }
            // Application.OpenForms looks forms up by their Name. At most one matching instance is
            // closed, and a fresh one is always created, so reopening resets the form.
            Form openedform = Application.OpenForms["DBConnMysql"];
            if (openedform != null) { openedform.Close(); }

            new DBConnMysql().Show();
        }

        private void SqlServer2_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/数据库连接/sqlserver_conn.mp4", "SqlServer数据库连接");
                return;
            }
            Form openedform = Application.OpenForms["DBConnSql"];
            if (openedform != null) { openedform.Close(); }

            new DBConnSql().Show();
        }

        private void Oracle2_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/数据库连接/oracle_conn.mp4", "Oracle数据库连接");
                return;
            }
            Form openedform = Application.OpenForms["DBConnOracle"];
            if (openedform != null) { openedform.Close(); }

            new DBConnOracle().Show();
        }

        private void FolderPth2_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/数据库连接/folder_conn.mp4", "文件夹连接");
                return;
            }

            // Unlike the connection handlers, this opens a new FolderOnly form without closing any
            // existing one.
            new FolderOnly().Show();
        }

        /// <summary>
        /// These launcher handlers have no Ctrl video shortcut. Each calls its ProcessStart method
        /// directly.
        /// </summary>
        private void OutLook2_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            ProcessStart.StartOutlook();
        }

        private void Word2_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            ProcessStart.StartWord();
        }

        private void PPT2_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            ProcessStart.StartPPT();
        }

        private void Notepad2_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            ProcessStart.StartNotepad();
        }

        private void Baidu2_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            ProcessStart.StartBaidu();
        }

        private void ExcelHome2_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            ProcessStart.StartExcelHome();
        }
    }
}
