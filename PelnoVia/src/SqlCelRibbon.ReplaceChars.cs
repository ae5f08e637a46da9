/*
 * Handles the ribbon button for replacing characters in a table listed on the DBOPT worksheet. It
 * does nothing unless DBOPT exists, and holding Ctrl plays a help video instead. If the user has
 * selected one cell in a filled data row on DBOPT, it opens DltForm and then GetDataCleared. In
 * every other case it asks for a table and opens TableFilter.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using ADODB;
using Newtonsoft.Json.Linq;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Excel;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Win32;
using System.Net.NetworkInformation;
using Newtonsoft.Json;
using MySql.Data.MySqlClient;
using Oracle.ManagedDataAccess.Client;
using System.Management;
using System.Xml.XPath;
using Application = Microsoft.Office.Interop.Excel.Application;
using PelnoVia;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Net.Http;
using Zip = System.IO.Compression;
using System.Web;
using static PelnoVia.PblcDBOPT;
using Microsoft.Scripting.Ast;


namespace PelnoVia
{
    public partial class SqlCelRibbon
    {

        private void ReplaceChars_Click(object sender, RibbonControlEventArgs e)
        {
            //先判断DBOPT工作表是否存在，如果不存在则返回
            if (!IsDBOPTIn()) //判断DBOPT表是否存在
            {
                return;
            }
            //判断是否按下Ctrl键
            if (Control.ModifierKeys == Keys.Control)
            {
                PlayVedio("/修改表/字符替换.mp4", "字符替换");
                return;
            }

            Excel.Application xlapp = Globals.ThisAddIn.Application;
            Excel.Worksheet dbopt = xlapp.ActiveWorkbook.Worksheets["DBOPT"];
            // When another sheet is active, DBOPT is only activated, and control then falls
            // through to the prompt and TableFilter below.
            if (xlapp.ActiveSheet != dbopt)
            {
                dbopt.Activate();
            }
            else if (xlapp.Selection.Cells.Count == 1)  //如果在DBOPT表中选中单个单元格
            {
                Excel.Range r1 = xlapp.ActiveCell;  //记录选中单元格
                // Row 1 is the header, so a row counts only if its first column holds a non-empty
                // string.
                if (r1.Row > 1) //不是标题行，按照表名处理
                {
                    if (GetString(dbopt.Cells[r1.Row, 1]).Length > 0)
                    {
                        // Screen updating stays off while column A and then column B of the row
                        // are selected and DltForm opens, and it is turned back on before
                        // GetDataCleared opens.
                        xlapp.ScreenUpdating = false;
                        dbopt.Cells[r1.Row, 1].Select();
                        dbopt.Cells[r1.Row, 2].Select();
                        new DltForm().Show();
                        xlapp.ScreenUpdating = true;
                        new GetDataCleared().Show();

                        return;
                    }

                };
                
            }
            // This is reached after a multi-cell selection, the header row, an empty first column,
            // or switching to DBOPT.
            MessageBox.Show("请选择一个待替换字符的表！", "选择表", MessageBoxButtons.OK);
            new TableFilter().Show();
        }



    }
}
