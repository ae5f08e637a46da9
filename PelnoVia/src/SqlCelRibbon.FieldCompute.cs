/*
 * Opens the field-compute form for the table row selected on the DBOPT sheet, or plays a help
 * video when Ctrl is held; any other selection ends with a prompt and a table filter form.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using I = System.IO.Directory;
using F = System.IO.File;
using P = System.IO.Path;
using X = System.Xml;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Core;
using Microsoft.Office.Tools.Ribbon;

namespace PelnoVia
{
    public partial class SqlCelRibbon
    {
        private void FieldCompute_Click(object sender, RibbonControlEventArgs e)
        {
            if (IsDBOPTIn())
            {   
                // An exact match, so Ctrl held together with Shift takes the normal path.
                if (Control.ModifierKeys == Keys.Control)
                {
                    PblcDBOPT.PlayVedio(@"/向表增加数据/字段计算.mp4", @"字段计算");
                }
                else
                {
                    Excel.Application ea = Globals.ThisAddIn.Application;
                    Excel.Worksheet dO = ea.ActiveWorkbook.Worksheets["DBOPT"];
                    // Activating DBOPT here still falls through to the prompt below.
                    if (ea.ActiveSheet != dO) { dO.Activate(); }
                    else if (ea.Selection.Cells.Count == 1)
                    {
                        Excel.Range r = ea.ActiveCell;
                        // Row 1 never counts as a table row.
                        if (r.Row > 1)
                        {
                            if (PblcDBOPT.GetString(dO.Cells[r.Row,1]).Length > 0)
                            {
                                ea.ScreenUpdating = false;
                                // Moves the selection to column 1 of the same row, e.g. D7 becomes
                                // A7.
                                dO.Cells[r.Row,1].Select();
                                new DltForm().Show() ; ea.ScreenUpdating = true;
                                new FieldCmpt().Show();
                                return;
                            }
                        }
                    }
                    // Reached on a multi-cell selection, row 1, or an empty column-1 cell.
                    MessageBox.Show(@"请选择一个待计算字段的表！", @"选择表");
                    new TableFilter().Show();
                }
            }
        }
    }
}
