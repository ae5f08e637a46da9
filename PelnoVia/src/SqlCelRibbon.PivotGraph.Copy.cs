/*
 * Builds a pivot chart from a table row chosen on the DBOPT sheet by handing off to
 * PivotTable.CreatePivotGraph; any other selection prompts the user and opens TableFilter.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Text;
using MIL = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;
using Office = Microsoft.Office.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Web;
using Microsoft.Office.Core;
using Excel = Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using System.IO.Compression;
using MySql.Data.MySqlClient;
using Oracle.ManagedDataAccess.Client;
using HtmlAgilityPack;
using Newtonsoft.Json.Converters;



namespace PelnoVia
{
    public partial class SqlCelRibbon : RibbonBase
    {
        void PivotGraph_Click(Object sender, RibbonControlEventArgs e)
        {
            if (!IsDBOPTIn())
            {
                return;
            }
            // Ctrl-click plays a help video instead of running the command.
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio(@"/查看表/数据透视/数据透视图.mp4", "数据透视图");
                return;
            }
            dynamic PvtSht, App, PvtTbl;
            App = Globals.ThisAddIn.Application;
            PvtSht = App.ActiveWorkbook.Worksheets["DBOPT"];
            // If another sheet is active, this only switches to DBOPT and then falls to the
            // prompt, so a second click is needed.
            if (App.ActiveSheet != PvtSht)
            {
                PvtSht.Activate();
            }
            else if (App.Selection.Cells.Count == 1)
            {
                PvtTbl = App.ActiveCell;
                // Row 1 is skipped. For example, active cell C5 proceeds only when A5 holds text.
                if (PvtTbl.Row > 1 && PblcDBOPT.GetString(PvtSht.Cells[PvtTbl.Row, 1]).Length > 0)
                {
                    PivotTable.CreatePivotGraph();
                    return;
                }
            }
            // Reached for multi-cell selections, row 1, rows with empty column A, and after
            // switching sheets.
            MessageBox.Show("请选择一个待透视的表！", "选择表", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, 0);
            (new TableFilter()).Show();
        }
    }
}
