/*
 * Handles the JSON edit ribbon button. Once IsDBOPTIn passes, it makes the DBOPT sheet active. If
 * exactly one cell below row 1 is selected and column A of that row holds text, that text is
 * passed as the table name to an EditTable form opened in "JsonEdit" mode. Otherwise it shows a
 * prompt and opens a TableFilter form.
 */
using System;
using System.Data;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Microsoft.Office.Tools.Ribbon;
using RibbonEX = Microsoft.Office.Tools.Ribbon;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;
using Microsoft.Office.Tools.Excel;
using PhNum1;
using PhNum2;
using HtmlAgilityPack;
using IPLocator;
using System.Net.Http;
using Pipi;
using Microsoft.Scripting.Hosting;
using IronPython;
using LittleSql;



using IronPython.Hosting;

namespace PelnoVia
{
    public partial class SqlCelRibbon
    {
        /// <summary>
        ///  JSON专用编辑 
        /// </summary>
        private void JsonEdit_Click(object sender, RibbonControlEventArgs e)
        {
            if (!IsDBOPTIn()) { return; }

            var app = Globals.ThisAddIn.Application;

           

            Excel.Worksheet sheet1 = app.ActiveWorkbook.Worksheets["DBOPT"];

            // When another sheet is active, this click only activates DBOPT and then still falls
            // through to the prompt below.
            if (app.ActiveSheet != sheet1)
            {
                sheet1.Activate();
            }
            else if (app.Selection.Cells.Count == 1)
            {
                Excel.Range Trgt = app.ActiveCell;
               
                // Row 1 is excluded, so the header row is never taken as a table name.
                if (Trgt.Row > 1)
                {

                    if (PblcDBOPT.GetString(sheet1.Cells[Trgt.Row, 1]).Length > 0)
                    {

                        // Screen updating is off while the selection moves to column A of the same
                        // row.
                        app.ScreenUpdating = false;
                        sheet1.Cells[Trgt.Row, 1].Select();
                        app.ScreenUpdating = true;


                        EditTable form9 = new EditTable();
                        form9.TBName = PblcDBOPT.GetString(sheet1.Cells[Trgt.Row, 1]);

                        form9.editType = "JsonEdit";
                        form9.Show();

                        // Only this return skips the prompt; every other path reaches it.
                        return;
                    }
                }

            }



           

            MessageBox.Show("请选择一个待编辑的表！", "选择表", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, 0);
            new TableFilter().Show();

            
        }
    }
}
