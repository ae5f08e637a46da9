/*
 * Handles a ribbon button click. With Ctrl held it may play a help video; otherwise it switches to
 * the DBOPT worksheet, may open DltForm for the active row, and then opens LoadDataToDB.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Office.Tools.Ribbon;
using System.Windows.Forms;
using Newtonsoft.Json;
using ADODB;
using System.Data.OleDb;
using MySql.Data.MySqlClient;
using LittleSql;
using System.Data.Odbc;
using Microsoft.Office.Interop.Excel;
using Oracle.DataAccess.Client;
using HtmlAgilityPack;
using Microsoft.Scripting.Hosting;
using IronPython.Hosting;
using IronPython.Runtime;
using AxWMPLib;
using matrix_chat_csharp;
using System.Security.Cryptography;

namespace PelnoVia
{
    public partial class SqlCelRibbon
    {
        private void ImportDt_Click(object sender, RibbonControlEventArgs e)
        {
            // When IsDBOPTIn returns false, neither branch runs.
            if (!IsDBOPTIn()) return;
            if (Control.ModifierKeys == Keys.Control)
            {
                // A Ctrl-click does nothing when PblcVar.ComputeType is "FolderPath".
                if (!PblcVar.ComputeType.Equals("FolderPath")) PblcDBOPT.PlayVedio("/向库增加表/导入数据.mp4", "导入数据");
            }
            else
            {
                Microsoft.Office.Interop.Excel.Application app = Globals.ThisAddIn.Application;
                Microsoft.Office.Interop.Excel.Worksheet DBOPTws = app.ActiveWorkbook.Worksheets["DBOPT"];//定位DBOPT
                if (app.ActiveSheet != DBOPTws) DBOPTws.Activate();
                Microsoft.Office.Interop.Excel.Range ActStr = app.ActiveCell;//获取激活的单元格
                app.ScreenUpdating = false;
                // DltForm opens only when column A of the active row has text and the row is below
                // row 1. An active cell on row 1 skips it even if A1 is filled.
                if (PblcDBOPT.GetString(DBOPTws.Cells[ActStr.Row, 1]).Length > 0 && ActStr.Row - 1 > 0)
                {
                    // Selecting column A and then column B leaves column B of that row selected
                    // when DltForm opens.
                    DBOPTws.Cells[ActStr.Row, 1].Select();
                    DBOPTws.Cells[ActStr.Row, 2].Select();
                    new DltForm().Show();
                }
                app.ScreenUpdating = true;
                // LoadDataToDB is shown on every non-Ctrl click, after screen updating is turned
                // back on.
                new LoadDataToDB().Show();
            }
        }
    }
}
