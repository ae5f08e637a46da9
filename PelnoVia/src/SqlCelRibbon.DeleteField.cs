/*
 * Starts deleting fields from a table listed on the DBOPT sheet when the ribbon button is clicked.
 * A Ctrl-click plays a help video instead. Otherwise DBOPT must be active, with one cell selected
 * in a row that names a table, before the deletion forms open. Every other case ends in a prompt
 * and the table filter form.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Excel = Microsoft.Office.Interop.Excel;
using System.Data.OleDb;
using ADODB;
using System.Net.NetworkInformation;
using Oracle.ManagedDataAccess.Client;
using System.Web;
using System.Management;

namespace PelnoVia
{
    public partial class SqlCelRibbon
    {
        //删除字段
        private void DeleteField_Click(object sender, RibbonControlEventArgs e)
        {

            if (!IsDBOPTIn())
            {
                return;
            }

            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/删除数据/删除字段.mp4", "删除字段");
                return;
            }

            var app = Globals.ThisAddIn.Application;

            Excel.Worksheet sthDBOPT = app.ActiveWorkbook.Worksheets["DBOPT"];
            // Switching to DBOPT here does not continue on to deletion, so the user must click
            // again.
            if (app.ActiveSheet != sthDBOPT)
            {
                sthDBOPT.Activate();
            }
            else if (app.Selection.Cells.Count == 1)
            {
                Excel.Range activeCell = app.ActiveCell;
                // Row 1 is skipped, and column A must be non-empty; for example, row 5 with a name
                // in A5 qualifies.
                if (activeCell.Row > 1 && (PblcDBOPT.GetString(sthDBOPT.Cells[activeCell.Row, 1]).Length > 0))
                {
                    // Screen updating stays off while the selection moves to column A and then B
                    // of that row.
                    app.ScreenUpdating = false;
                    sthDBOPT.Cells[activeCell.Row, 1].Select();
                    sthDBOPT.Cells[activeCell.Row, 2].Select();
                    DltForm sth = new DltForm();
                    sth.Show();
                    app.ScreenUpdating = true;

                    DeleteCols frm = new DeleteCols();
                    frm.Show();
                    return;
                }
            }
            // Reached whenever no valid table row was chosen, including right after switching
            // sheets.
            MessageBox.Show("请选择一个待删除字段的表！", "选择表", MessageBoxButtons.OK);
            TableFilter frm1 = new TableFilter();
            frm1.Show();


        }
    }
}
