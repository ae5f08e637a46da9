/*
 * Handles a ribbon click: on the DBOPT sheet, with one cell selected in a row whose first column
 * has text, it selects that row's cells and opens two forms; otherwise it shows a prompt and a
 * table filter form.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;
using System;
using System.Windows.Forms;

namespace PelnoVia {

	public partial class SqlCelRibbon : RibbonBase {
		
		private void ReplaceChars_Click(object sender, RibbonControlEventArgs e) {
			if (!IsDBOPTIn()) {
				return;
			}
			// Only Ctrl held alone matches; it plays a video instead of running the command.
			if (Control.ModifierKeys == Keys.Control) {
				PblcDBOPT.PlayVedio(@"/修改表/字符替换.mp4", "字符替换");
				return;
			}
			Microsoft.Office.Interop.Excel.Application application = Globals.ThisAddIn.Application;
			Worksheet dB_WS = (Worksheet)application.ActiveWorkbook.Worksheets["DBOPT"];
			// Switching to DBOPT still falls through to the prompt and filter form below.
			if (application.ActiveSheet != dB_WS) {
				dB_WS.Activate();
			} else if (application.Selection.Cells.Count == 1) {
				Microsoft.Office.Interop.Excel.Range activeCell = application.ActiveCell;
				// Row 1 is skipped, and column 1 must be non-empty.
				if (activeCell.Row > 1 && PblcDBOPT.GetString(dB_WS.Cells[activeCell.Row, 1]).Length > 0) {
					application.ScreenUpdating = false;
					((dynamic)dB_WS.Cells[activeCell.Row, 1]).Select();
					((dynamic)dB_WS.Cells[activeCell.Row, 2]).Select();
					new DltForm().Show();
					application.ScreenUpdating = true;
					new GetDataCleared().Show();
					return;
				}
			}
			MessageBox.Show("请选择一个待替换字符的表！", "选择表", MessageBoxButtons.OK);
			new TableFilter().Show();
		}
	}
}
