/*
 * Starts the field-copy form for the table named in column A of the selected DBOPT row. A
 * Ctrl-click plays a help video instead. If DBOPT is not active, or the selection is not one cell
 * on a usable row, the user gets a prompt and the table filter.
 */
namespace PelnoVia
{
	public partial class SqlCelRibbon : Microsoft.Office.Tools.Ribbon.RibbonBase
	{
		private void DupFld_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
		{
			if (!IsDBOPTIn())
				return;
			// The equality test matches only Ctrl held alone, so Ctrl+Shift falls through to the
			// normal path.
			if (System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Control)
			{
				PblcDBOPT.PlayVedio("/向表增加数据/复制字段.mp4", "复制字段");
				return;
			};
			dynamic application = Globals.ThisAddIn.Application;
			dynamic dBOPTSheet = application.ActiveWorkbook.Worksheets["DBOPT"];
			// Activating DBOPT does not return, so the prompt below still appears.
			if (application.ActiveSheet != dBOPTSheet)
			{
				dBOPTSheet.Activate();
			}
			else if (application.Selection.Cells.Count == 1)
			{
				dynamic activeCell = application.ActiveCell;
				// For example, one cell at row 5 with a table name in A5 qualifies, but row 1
				// never does.
				if (activeCell.Row > 1 && PblcDBOPT.GetString(dBOPTSheet.Cells[activeCell.Row, 1]).Length > 0)
				{
					application.ScreenUpdating = false;
					dBOPTSheet.Cells[activeCell.Row, 1].Select();
					dBOPTSheet.Cells[activeCell.Row, 2].Select();
					new DltForm().Show();
					application.ScreenUpdating = true;
					DupField dupField = new DupField();
					dupField.TBName = PblcDBOPT.GetString(dBOPTSheet.Cells[activeCell.Row, 1]);
					dupField.Show();
					return;
				}
			};
			// Reached for a multi-cell selection, an empty column A, or row 1.
			System.Windows.Forms.MessageBox.Show("请选择一个待复制字段的表！", "选择表", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None, System.Windows.Forms.MessageBoxDefaultButton.Button1);
			new TableFilter().Show();
		}
	}
}
