/*
 * Opens a field-split form for a row of the DBOPT sheet, or plays a help video when Ctrl is held.
 * It needs the DBOPT sheet active and one cell selected below row 1 whose column A is non-empty.
 * Otherwise it shows a prompt and a TableFilter form, and any exception's message is displayed.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Microsoft.Office.Tools.Ribbon;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;
namespace PelnoVia
{
    public partial class SqlCelRibbon
    {
        private void SplitField_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                if( ! IsDBOPTIn())
                    return ;
                if (Control.ModifierKeys == Keys.Control)
                {
                    PblcDBOPT.PlayVedio("/向表增加数据/字段分列.mp4", "字段分列");
                    return;
                }

                var Exc =  Globals.ThisAddIn.Application;

                Excel.Worksheet TDDBOPTws = Exc.ActiveWorkbook.Worksheets["DBOPT"];

                // When DBOPT is not active it is only activated, so control still falls through to
                // the prompt and TableFilter below.
                if (Exc.ActiveSheet != TDDBOPTws)
                {
                    TDDBOPTws.Activate();
                }
                else if (Exc.Selection.Cells.Count == 1)
                {
                    Excel.Range rg = Exc.ActiveCell;
                    if (rg.Row > 1)
                    {
                        if (PblcDBOPT.GetString(TDDBOPTws.Cells[rg.Row, 1]).Length > 0)
                        {
                            // Screen updating stays off while the row's first and then second cell
                            // are selected and DltForm is shown.
                            Exc.ScreenUpdating = false;
                            TDDBOPTws.Cells[rg.Row, 1].Select();
                            TDDBOPTws.Cells[rg.Row, 2].Select();
                            DltForm ff = new DltForm();
                            ff.Show();
                            Exc.ScreenUpdating = true;
                            FieldSplit sepa = new FieldSplit();
                            sepa.Show();
                            // Returning here skips the prompt meant for unusable selections.
                            return;
                        }
                    }
                }

                MessageBox.Show("请选择一个待分裂字段的表！",
                    "选择表", MessageBoxButtons.OK);
                TableFilter tfsf = new TableFilter();
                tfsf.Show();

            }
            catch (Exception exce)
            {
                MessageBox.Show(exce.Message);
            }
        }
    }
}
