/*
 * Part of an Excel add-in's task-pane control that filters cells, drives a browser window and runs
 * a timed job. GetLabels_Click scans a selection or column A and keeps each cell that passes a
 * text test chosen in the pane. For each kept cell it gathers the cell a set number of rows above
 * or below, shades that cell's right-hand neighbour, and pastes everything gathered under the last
 * filled row of a column further right. BeginOpenWeb either reuses an open browser form, waits for
 * its page and presses its copy button, or opens a new form. The timer handler gates each run with
 * DoesPrgContinue, runs four steps in order and re-arms itself from settings, with currentTime,
 * lastTime and JustLoaded carrying state between ticks.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Form = System.Windows.Forms.Form;
using System.Data;
using System.Net.Http;
using System.Text.RegularExpressions;
using HtmlAgilityPack;
using System.Linq;
using System.Text;
using MySql.Data.MySqlClient;
using System.Security.Cryptography;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PelnoVia
{
    public partial class WebCrwl : UserControl
    {
        /// <summary>
        /// Condit picks the test and ConditValue its operand. The operand 数字 (digits) or 字母
        /// (letters) stands for a character class, and any other text is matched literally.
        /// </summary>
        void GetLabels_Click(object sender, EventArgs e)
        {
            Microsoft.Office.Interop.Excel.Worksheet activeSht = app.ActiveSheet;
            Microsoft.Office.Interop.Excel.Range table = null;
            // With a multi-cell selection, only the part inside the used range is scanned.
            // Otherwise the used part of column A is scanned. If there is no overlap, Intersect
            // gives null and nothing is picked.
            if (app.Selection.Cells.Count > 1)
            {
                table = app.Intersect(app.Selection, activeSht.UsedRange);
            }
            else
            {
                table = app.Intersect(activeSht.UsedRange, activeSht.Range["A:A"]);
            }
            if (table == null)
            {
                MessageBox.Show("所选单元格全部为空", "数据不规范", MessageBoxButtons.OK);
                return;
            }
            Microsoft.Office.Interop.Excel.Range rng = null;
            string tem_re1 = @"^\d+$";
            string tem_re2 = @"\d";
            string tem_re3 = @"^[a-zA-Z]+$";
            string tem_re4 = @"[a-zA-Z]";
            string tem_Condit = Condit.Text;
            string tem_ConditValue = ConditValue.Text;
            int tem_move = 0;
            // UpNumber wins when both are set. Up gives a negative row move and down a positive
            // one; for example, UpNumber 2 gives -2, so a match in row 5 collects row 3.
            if (Convert.ToInt32(UpNumber.Value) > 0)
            {
                tem_move = -1 * Convert.ToInt32(UpNumber.Value);
            }
            else if (Convert.ToInt32(DownNumber.Value) > 0)
            {
                tem_move = Convert.ToInt32(DownNumber.Value);
            }
            else
            {
                tem_move = 0;
            }
            foreach (Microsoft.Office.Interop.Excel.Range cel in table)
            {
                bool isValidCell=false;
                string tem_str = PblcDBOPT.GetString(cel);
                // The four tests are separate ifs, but Condit holds one value, so at most one
                // applies. With 等于 (equals), digits needs the whole text to be digits and letters
                // needs it to be all Latin letters. An empty cell fails both, because each pattern
                // needs at least one character.
                if (tem_Condit.Equals("等于"))
                {
                    if (tem_ConditValue.Equals("数字"))
                    {
                        
                        if (Regex.IsMatch(tem_str, tem_re1))
                        {
                            isValidCell = true;
                        }
                    }
                    else if (tem_ConditValue.Equals("字母"))
                    {
                        
                        if (Regex.IsMatch(tem_str, tem_re3))
                        {
                            isValidCell = true;
                        }
                    }
                    else
                    {
                        
                        if (tem_str.Equals(tem_ConditValue))
                        {
                            isValidCell = true;
                        }
                    }
                }
                // 包含 (contains) passes when any digit, any Latin letter, or the literal text
                // occurs anywhere in the cell.
                if (tem_Condit.Equals("包含"))
                {
                    if (tem_ConditValue.Equals("数字"))
                    {
                        
                        if (Regex.IsMatch(tem_str, tem_re2))
                        {
                            isValidCell = true;
                        }

                    }
                    else if (tem_ConditValue.Equals("字母"))
                    {
                        
                        if (Regex.IsMatch(tem_str, tem_re4))
                        {
                            isValidCell = true;
                        }

                    }
                    else
                    {
                        if (tem_str.Contains(tem_ConditValue))
                        {
                            isValidCell = true;
                        }
                        
                    }
                }
                // 开头是 (starts with) tests only the first character for the classes, and the Length
                // checks keep Substring from throwing on empty text. For literal text the cell
                // must be strictly longer than the operand, so a cell equal to it does not pass.
                if (tem_Condit.Equals("开头是"))
                {
                    if (tem_ConditValue.Equals("数字"))
                    {
                        
                        if (tem_str.Length > 0 && Regex.IsMatch(tem_str.Substring(0, 1), tem_re2))
                        {
                            isValidCell = true;
                        }
                    }
                    else if (tem_ConditValue.Equals("字母"))
                    {
                        
                        if (tem_str.Length > 0 && Regex.IsMatch(tem_str.Substring(0, 1), tem_re4))
                        {
                            isValidCell = true;
                        }
                    }
                    else
                    {
                        if (tem_str.Length > tem_ConditValue.Length && tem_str.Substring(0, tem_ConditValue.Length).Equals(tem_ConditValue))
                        {
                            isValidCell = true;
                        }
                        
                    }
                }
                // 结尾是 (ends with) mirrors the start test on the last character. For example,
                // 'ab12' with operand '12' compares its last two characters and passes.
                if (tem_Condit.Equals("结尾是"))
                {
                    if (tem_ConditValue.Equals("数字"))
                    {
                        
                        if (tem_str.Length > 0 && Regex.IsMatch(tem_str.Substring(tem_str.Length - 1, 1), tem_re2))
                        {
                            isValidCell = true;
                        }
                    }
                    else if (tem_ConditValue.Equals("字母"))
                    {
                        
                        if (tem_str.Length > 0 && Regex.IsMatch(tem_str.Substring(tem_str.Length - 1, 1), tem_re4))
                        {
                            isValidCell = true;
                        }
                    }
                    else
                    {
                        if (tem_str.Length > tem_ConditValue.Length)
                        {
                            string tem_s1 = tem_str.Substring(tem_str.Length - tem_ConditValue.Length, tem_ConditValue.Length);
                            string tem_s2 = tem_ConditValue;
                            if (tem_s1.Equals(tem_s2))
                            {
                                isValidCell = true;
                            }
                        }
                        
                    }
                }
                // A cell whose move would go above row 1 has no cell to collect and is skipped.
                if (isValidCell && cel.Row + tem_move >= 1)
                {
                    if (rng == null)
                    {
                        // Offset moves the collected cell up (negative) or down (positive) by the
                        // chosen row count.
                        rng = cel.Offset[tem_move, 0];
                    }
                    else
                    {
                        rng = app.Union(rng, cel.Offset[tem_move, 0]);
                    }
                    // The shaded cell sits in the collected row, one column right of the matched
                    // cell.
                    cel.Offset[tem_move, 1].Interior.Color = PblcVar.lightBlue;
                }
            }
            if (rng != null)
            {
                // The target column leaves one empty column after the gathered block. A block in
                // column A, one column wide, gives 1 + 1 + 1 = column C.
                int tem_c = rng.Column + rng.Columns.Count + 1;

                // End(xlUp) from the sheet's last row finds the lowest filled cell in that column,
                // and Offset pastes one row below it, so repeated runs stack their results. In an
                // empty column End stops at row 1, so the paste starts at row 2.
                rng.Copy(activeSht.Cells[1048576, tem_c].End[Microsoft.Office.Interop.Excel.XlDirection.xlUp].Offset[1, 0]);
            }


        }
        /// <summary>
        /// Shows the add-in's first custom task pane when it is hidden.
        /// </summary>
        private void WebScrawl_ActivateEvent()
        {
            if (Globals.ThisAddIn.CustomTaskPanes[0].Visible == false)
            {
                Globals.ThisAddIn.CustomTaskPanes[0].Visible = true;
            }
        }

        private void OpenWeb_Click(object sender, EventArgs e)
        {
            BeginOpenWeb(Url.Text);
        }

        /// <summary>
        /// Only a form named WebBrowserOpen is looked up. An existing window navigates, waits and
        /// copies here, while a new window only gets its URL and is shown.
        /// </summary>
        private void BeginOpenWeb(string url)
        {

            Form WebBrowserOpenF = System.Windows.Forms.Application.OpenForms["WebBrowserOpen"];
            WebBrowserOpen WebBrowserOpenWin = null;
            if (WebBrowserOpenF != null)
            {
                WebBrowserOpenWin = (WebBrowserOpen)WebBrowserOpenF;//强制转换
                WebBrowserOpenWin.browseUrl = url;
                WebBrowserOpenWin.browser.Navigate(WebBrowserOpenWin.browseUrl);
                // DoEvents lets the browser load and the UI keep working on this thread while the
                // loop polls ReadyState.
                while (WebBrowserOpenWin.browser.ReadyState != WebBrowserReadyState.Complete)//加载未完成 继续
                {
                    System.Windows.Forms.Application.DoEvents();//把线程中的消息提前让出资源
                }
                // Messages keep being pumped in a timed loop before the window is focused and its
                // copy button is pressed.
                DateTime nowTime;
                nowTime = new DateTime();
                TimeSpan ts = DateTime.Now - nowTime;
                for (int i = 0; i <= 2; i++)
                {
                    while (ts.Milliseconds < 950)
                    {
                        ts = DateTime.Now - nowTime;
                        System.Windows.Forms.Application.DoEvents();
                    }
                }
                // The form and then its browser control get focus before PerformClick raises
                // CopyPage's Click as if the button were pressed.
                WebBrowserOpenWin.Select();
                WebBrowserOpenWin.Focus();
                WebBrowserOpenWin.browser.Focus();
                WebBrowserOpenWin.CopyPage.PerformClick();
            }
            else
            {
                WebBrowserOpenWin = new WebBrowserOpen();
                WebBrowserOpenWin.browseUrl = url;
                WebBrowserOpenWin.Show();
            }
        }

        /// <summary>
        /// Each click creates and shows a new WebCrawMail window without looking for one already
        /// open.
        /// </summary>
        private void MailSetups_Click(object sender, EventArgs e)
        {
            WebCrawMail webCrawMail = new WebCrawMail();
            webCrawMail.Show();
        }
        private void OntimeWork_Tick(object sender, EventArgs e)
        {
            currentTime = DateTime.Now;
            // Turning the timer off before the jobs stops a new tick from starting while a run is
            // still busy. A tick that comes too early turns it back on at once; after a run it is
            // turned back on in the finally block only when StillLoop is "true".
            OntimeWork.Enabled = false;  // this is here to stop more timer events occurring while were busy,
                                         // in case it takes more than 1 minute to perform the below tasks

            if (!DoesPrgContinue())
            {
                OntimeWork.Enabled = true;
                return;
            }
            // The steps run in this order. An exception in one skips the rest and is shown in a
            // message box, and finally still runs, so the timer state is restored.
            try
            {
                GetDataBegin();
                SaveDataAuto();
                SendEmail();
                ClearCells();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // StillLoop must equal the exact string true. Any other value stops the schedule
                // and clears the status label.
                if (ConfigMethod.GetAppsetting("StillLoop").Equals("true"))
                {
                    OntimeWork.Enabled = true;  //re-enable the timer
                }
                else
                {
                    OntimeWork.Enabled = false;
                    TimeSchedualStatus.Text = "";

                }
                // A missing or unparsable TimeInterval yields 0, which leaves the timer's current
                // Interval unchanged.
                if (interval > 0)
                {
                    OntimeWork.Interval = interval; //re-instate the timer
                }
            }
            // lastTime is set after every run that passed the gate, including one that threw, but
            // not when the tick returned early.
            lastTime = DateTime.Now;
        }
        /// <summary>
        /// Reads TimeInterval from settings on each use; it is treated as milliseconds by the timer
        /// and by DoesPrgContinue. Any conversion failure returns 0.
        /// </summary>
        private int interval
        {
            get
            {
                try
                {
                    return Convert.ToInt32(ConfigMethod.GetAppsetting("TimeInterval"));
                }
                catch (Exception)
                {
                    return 0;
                }

            }

        }
        /// <summary>
        /// The first call after load passes at once and clears JustLoaded. Later calls pass when
        /// the time since the last run exceeds the interval less 1000 ms; for example, with an
        /// interval of 60000, 59500 ms elapsed passes and 58000 does not. With an interval of 0 the
        /// threshold is -1000, so every tick passes.
        /// </summary>
        private bool DoesPrgContinue()
        {

            if (JustLoaded == false)
            {
                if (Convert.ToInt64((currentTime - lastTime).TotalMilliseconds) > (interval - 1000))//-1秒 把误差消除
                {
                    return true;
                }
                else
                    return false;
            }
            else
            {//程序刚刚跑1次 不需要判断
                JustLoaded = false;
                return true;
            }
        }
    }
}
