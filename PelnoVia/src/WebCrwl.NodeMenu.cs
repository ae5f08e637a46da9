/*
 * Backs the cell-menu handlers of the WebCrwl control, which work on the active Excel cell, the
 * cell to its right and a comma-separated cell comment. Delete removes every column-C entry from
 * row 2 down whose text and note match the active cell, closing the gaps, and then drops the
 * "Mycellproduct" command bar. View copies the third comment field into the right-hand cell.
 * Revise does the reverse, writing the right-hand cell's text back into that field. Both Delete
 * and its matching loop compare notes through NoteText.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Excel=Microsoft.Office.Interop.Excel;
using Newtonsoft.Json.Linq;
using System.Management;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Microsoft.Office.Core;
using HtmlAgilityPack;

namespace PelnoVia
{
    //url内容获取器
    public partial class WebCrwl : UserControl
    {
        //delete
        private void DelNode(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            // The text and note of the active cell are read once, before any row is cleared, so
            // they stay the key for the whole scan.
            Excel.Range  c = this.app.ActiveCell;
            c.get_Offset(0, 1).ClearFormats();
            Excel.Worksheet sh = ((Excel.Worksheet)this.app.ActiveSheet);
            string url = PblcDBOPT.GetString(c);
            string note = NoteText(c);
            // Going up from the sheet's last row in column C finds the last filled row. On an
            // empty column this lands on row 1, so the loop does not run.
            int Maxrow = (int)sh.Cells[1048576,3 ].End[Excel.XlDirection.xlUp].Row;
            for (int brow = 2; brow <= Maxrow; brow++)
            {
                // A row matches only when both its text and its note text equal the active cell's
                // before the delete; a missing note counts as no note text.
                if (PblcDBOPT.GetString(sh.Cells[brow, 3]).Equals(url) && NoteText((Excel.Range)sh.Cells[brow, 3]) == note)
                {
                    sh.Cells[brow, 3].Clear();
                    // A match on the last row is only cleared, because no rows below it need
                    // shifting.
                    if (Maxrow > brow)
                    {
                        // Shifts the rows below up by one to close the gap; the moved-up row is
                        // checked again and Maxrow follows the shift.
                        sh.Range[sh.Cells[brow + 1, 3], sh.Cells[Maxrow, 3]].Cut(sh.Cells[brow, 3]);
                        Maxrow--;
                        brow--;
                    }
                }
            }
            // Any failure while removing the command bar, such as no bar by that name, is
            // swallowed.
            try
            {
                Microsoft.Office.Core.CommandBars commandsp = this.app.CommandBars;
                Microsoft.Office.Core.CommandBar commandbarnamef=commandsp["Mycellproduct"];
                commandbarnamef.Delete();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns null when the cell has no comment, so cells without comments compare equal to
        /// one another.
        /// </summary>
        private static string NoteText(Excel.Range r)
        {
            return r.Comment == null ? null : r.Comment.Text();
        }

        //view
        private void ViewNode(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            char[] splitvalue = ",".ToCharArray();
            Excel.Range  c = this.app.ActiveCell;
            // For a comment "a,b,c,d", the right-hand cell gets "c". A comment with only two
            // fields throws at index 2, and the catch ignores it.
            if (c.Comment != null)
            {
                string cmt = c.Comment.Text();
                if (cmt.Contains(","))
                {
                    try
                    {
                        string[] celsourceO = cmt.Split(splitvalue);
                        c.get_Offset(0, 1).Value2 = celsourceO[2];
                    }
                    catch (System.Exception)
                    { }
                }
            }
        }

        //revise
        private void ReviseNode(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            string spilt=",";
            char[] splitvalue = spilt.ToCharArray();
             Excel.Range c = this.app.ActiveCell;
            // The right-hand cell must hold at least two "/" characters, or a warning is shown and
            // nothing changes.
            int iii = pb.StrRepeatTimes(PblcDBOPT.GetString(c.get_Offset(0, 1)), "/");
            if (iii < 2)
            {
                 Excel.Range  fcel = c;
                object c1 = 0;
                int c2 = 1;
                Excel.Range kv = fcel.get_Offset(c1, c2);
                object k1 = 0;
                object k2 = 0;
                Excel.XlReferenceStyle k3 = Excel.XlReferenceStyle.xlA1;
                object k4 = Type.Missing;
                object k5 = Type.Missing;
                // Passing false for both absolute flags gives a relative A1 address such as "D5".
                string warns = kv.get_Address(k1, k2, k3, k4, k5) + "单元格的标签不是正常的标签";
                string capt = "数据规范";
                System.Windows.Forms.MessageBox.Show(warns, capt, System.Windows.Forms.MessageBoxButtons.OK);
                return;
            }
                if (c.Comment != null)
                {
                    // Exactly three commas means four fields. For example, "a,b,c,d" with a
                    // right-hand cell of "x/y/z" becomes "a,b,x/y/z,d".
                    if (pb.StrRepeatTimes(c.Comment.Text(), ",") == 3)
                    {
                        string[] celsource = c.Comment.Text().Split(splitvalue);
                        celsource[2] = PblcDBOPT.GetString(c.get_Offset(0, 1));
                        c.ClearComments();
                        c.AddComment(String.Join(",", celsource));
                    }
                    else
                    {
                        MessageBox.Show("请检查所选单元格的注释是否规范", "数据规范", System.Windows.Forms.MessageBoxButtons.OK);
                    }
                }
            // This message follows whenever the slash check passed, including when the cell has no
            // comment.
            MessageBox.Show("修改成功", "修改成功", System.Windows.Forms.MessageBoxButtons.OK);
            return;
            }
        private void ShowModel_Click(object sender, EventArgs e)
        {

            CreateModel();
        }
        private void Mdl_ActivateEvent()
        {
            // Shows the add-in's first custom task pane if it is hidden.
            if (!Globals.ThisAddIn.CustomTaskPanes[0].Visible)
            {
                Globals.ThisAddIn.CustomTaskPanes[0].Visible = true;
            }
        }
    }
}
