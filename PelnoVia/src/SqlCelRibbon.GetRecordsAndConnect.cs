/*
 * Ribbon click handlers that open record-selection and database-connection forms and start other
 * programs. Holding exactly Ctrl on most of these buttons plays a video through
 * PblcDBOPT.PlayVedio instead of running the action. Record selection works only from the DBOPT
 * sheet, where column A of the chosen row gives the table name passed to GetRecordst. Otherwise
 * the user gets a message and a TableFilter form.
 */
using System;
using Microsoft.Office.Tools.Ribbon;
using System.Windows.Forms;
using System.Linq;
using ADODB;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    public partial class SqlCelRibbon
    {

        private void GetRecords_Click(object sender, RibbonControlEventArgs e)
        {
            if (!IsDBOPTIn())
                return;
            // The check is an equality test on ModifierKeys, so Ctrl with Shift or Alt still runs
            // the normal action.
            if (Control.ModifierKeys == Keys.Control)
            {

                PblcDBOPT.PlayVedio("/向库增加表/选取记录.mp4", "选取记录");
                return;
            }
            
            var app = Globals.ThisAddIn.Application;
            // 查找系统设置表
            Excel.Worksheet DBOPT = app.ActiveWorkbook.Worksheets["DBOPT"];
            // If another sheet is active, this click only switches to DBOPT and then falls through
            // to the message and TableFilter form below, so a second click is needed.
            if (app.ActiveSheet != DBOPT)
            {
                DBOPT.Activate();
            }
            else
            {
                if (app.Selection.Cells.Count == 1)
                {
                    Excel.Range rg = app.ActiveCell;
                    // Row 1 is never taken as a table, and column A of the active row must be
                    // non-empty; for example, a click in C5 with "Orders" in A5 selects table
                    // Orders.
                    if (rg.Row > 1 && PblcDBOPT.GetString(DBOPT.Cells[rg.Row, 1]).Length > 0)
                    {
                        // The selection moves to column A with screen updating off, so a cell such
                        // as C5 becomes A5 without a visible jump.
                        app.ScreenUpdating = false;
                        DBOPT.Cells[rg.Row, 1].Select();
                        app.ScreenUpdating = true;
                        GetRecordst fo = new GetRecordst();
                        fo.TBName = PblcDBOPT.GetString(DBOPT.Cells[rg.Row, 1]);
                        fo.Show();
                        
                        // Returning here skips the fallback message.
                        return;
                    }
                }
            }

            // Reached when DBOPT was just activated, the selection holds more than one cell, or
            // the row is 1 or has an empty column A.
            MessageBox.Show("请选择一个待选取字段的表！", "选择表", MessageBoxButtons.OK);
            TableFilter fo1 = new TableFilter();
            fo1.Show();
        }

        private void MysqlDB2_Click(object sender, RibbonControlEventArgs e)
        {

            if (Control.ModifierKeys == Keys.Control)
            {

                PblcDBOPT.PlayVedio("/数据库连接/mysql_conn.mp4", "Mysql数据库连接");
                return;
            }

            // Any open form with this name is closed before a new one is shown.
            Form fi = Application.OpenForms["DBConnMysql"];
            if (fi != null)
                fi.Close();
            new DBConnMysql().Show();
        }

        private void SqlServer2_Click(object sender, RibbonControlEventArgs e)
        {

            if (Control.ModifierKeys == Keys.Control)
            {

                PblcDBOPT.PlayVedio("/数据库连接/sqlserver_conn.mp4", "SqlServer数据库连接");
                return;
            }

            Form fi = Application.OpenForms["DBConnSql"];
            if (fi != null)
                fi.Close();
            new DBConnSql().Show();
        }

        private void Oracle2_Click(object sender, RibbonControlEventArgs e)
        {

            if (Control.ModifierKeys == Keys.Control)
            {

                PblcDBOPT.PlayVedio("/数据库连接/oracle_conn.mp4", "Oracle数据库连接");
                return;
            }

            Form fi = Application.OpenForms["DBConnOracle3"];
            if (fi != null)
                fi.Close();
            new DBConnOracle3().Show();
        }



        private void FolderPth2_Click(object sender, RibbonControlEventArgs e)
        {

            if (Control.ModifierKeys == Keys.Control)
            {

                PblcDBOPT.PlayVedio("/数据库连接/folder_conn.mp4", "文件夹连接");
                return;
            }

            // No open FolderOnly form is closed first, so each click adds another window.
            new FolderOnly().Show();
        }

 



        /// <summary>
        /// These launchers have no Ctrl video branch and call ProcessStart directly.
        /// </summary>
        private void OutLook2_Click(object sender, RibbonControlEventArgs e)
        {
            ProcessStart.StartOutlook();
        }

        private void Word2_Click(object sender, RibbonControlEventArgs e)
        {
            ProcessStart.StartWord();
        }

        private void PPT2_Click(object sender, RibbonControlEventArgs e)
        {
            ProcessStart.StartPPT();
        }

        private void Notepad2_Click(object sender, RibbonControlEventArgs e)
        {
            ProcessStart.StartNotepad();
        }

        private void Baidu2_Click(object sender, RibbonControlEventArgs e)
        {
            ProcessStart.StartBaidu();
        }

        private void ExcelHome2_Click(object sender, RibbonControlEventArgs e)
        {
            ProcessStart.StartExcelHome();
        }

        private void Eling_Click(object sender, RibbonControlEventArgs e)
        {
            ProcessStart.StartEling();
        }
    }
}
