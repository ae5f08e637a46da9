/*
 * Handles the revise-record ribbon button by opening a ReviseRecord window for the table named in
 * column 1 of the selected DBOPT row, or playing a tutorial when Ctrl is held. Without a usable
 * selection it shows a prompt and opens TableFilter instead.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;
using System;
using System.Data;
using System.Windows.Forms;
namespace PelnoVia
{
    public partial class SqlCelRibbon
    {
        private void ReviseRecord_Click(object sender, RibbonControlEventArgs e)
        {
            // 检查是否在DBOPT表中
            if (IsDBOPTIn() == false) { return; }

            //如果按下Ctrl键则播放教学视频
            if (Control.ModifierKeys == Keys.Control)
            {
                // Only Ctrl alone matches here, since ModifierKeys must equal Keys.Control
                // exactly; Ctrl+Shift skips the video.
                PblcDBOPT.PlayVedio(@"/修改表/修改记录.mp4","修改记录");
                return;
            }

            Microsoft.Office.Interop.Excel.Application App = Globals.ThisAddIn.Application;
            Worksheet OTsht = App.ActiveWorkbook.Worksheets["DBOPT"];
            // Activating the sheet does not return, so control falls through to the prompt and
            // TableFilter below.
            if (App.ActiveSheet != OTsht) { OTsht.Activate(); }      //如果现在不在系统表，转到系统表            
            else 
            { 
                 if(App.Selection.Cells.Count == 1)  //当前突显了一个单元格时
                {
                    Range ActvCell = App.ActiveCell;
                    if (ActvCell.Row > 1)                       //如果不是在第一行
                    {
                        // An empty column-1 cell means the row has no table name; selecting B5
                        // reads A5.
                        if(PblcDBOPT.GetString(OTsht.Cells[ActvCell.Row,1]).Length > 0)
                        {
                            App.ScreenUpdating = false;
                            OTsht.Cells[ActvCell.Row, 1].Select();  //跳到要修改的表所在行
                            App.ScreenUpdating = true;
                            (new ReviseRecord() { TBName = PblcDBOPT.GetString(OTsht.Cells[ActvCell.Row, 1]) }).Show();         //打开修改记录窗口
                            return;
                        }                        
                    }                    
                }                
            }


            // Reached on every path that neither played the video nor opened ReviseRecord.
            MessageBox.Show("请选择一个待查询的表！", "选择表", MessageBoxButtons.OK, MessageBoxIcon.None);

            (new TableFilter()).Show();

        }

    }
}
