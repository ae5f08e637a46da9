/*
 * Lets the user pick a text file and an encoding, reads every line of it, registers a table named
 * after the file through PblcDBOPT.AddATable, and writes the lines into column A of the active
 * Excel worksheet. The rows are written in batches of 10000. The chosen path is stored in the
 * "RawDataPath" app setting and put back into the box on load. Load must run before Resize does
 * anything, because Load records the base size and sets kj. The alert label sits over the path box
 * and acts as a hint while the box is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using System.IO;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    public partial class ReadRawData : Form
    {
        /// <summary>
        /// Base width and height, captured in Load; Resize keeps the form between 1x and 1.3x of
        /// these.
        /// </summary>
        int wid, hgt;
        /// <summary>
        /// Stays false until Load has recorded the base size, so Resize events raised earlier do
        /// not clamp the form against zero sizes.
        /// </summary>
        private bool kj;

        public ReadRawData()
        {
            InitializeComponent();
        }

        private void ReadRawData_Load(object sender, EventArgs e)
        {
            wid = this.Width;
            hgt = this.Height;
            kj = true;

            // These strings must match the case labels in Encode.
            Encodings.Items.AddRange(new string[] { "Default", "ASCII", "GBK", "UTF8" });
            Encodings.Text = "Default";
            // Offset one pixel inside FilePath so the label looks like placeholder text in the
            // box.
            alert.Top = FilePath.Top + 1;
            alert.Left = FilePath.Left + 1;


            FilePath.Text = ConfigMethod.GetAppsetting("RawDataPath");
            // Centres the form on the primary working area: for a width of 1920, w = 960 and Left
            // = 960 - Width/2.
            int w = Screen.PrimaryScreen.WorkingArea.Width / 2;
            int h = Screen.PrimaryScreen.WorkingArea.Height / 2;
            this.Top = h - this.Height / 2;
            this.Left = w - this.Width / 2;
        }

        private void SlctaFile_Click(object sender, EventArgs e)
        {
            string initPath = ConfigMethod.GetAppsetting("RawDataPath");
            initPath = initPath.Replace("/", "\\");
            String FileName = initPath;
            while (FileName.Contains(@"\")) FileName = FileName.Substring(FileName.IndexOf(@"\") + 1, FileName.Length - FileName.IndexOf(@"\") - 1);
            if (initPath.Length == 0) initPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            else initPath = initPath.Replace(FileName, "");
            string selectPath = initPath;
            initPath = selectPath.Trim();
            // The dialog's initial directory gets a trailing backslash.
            if (!initPath.Substring(initPath.Length - 1, 1).Equals(@"\")) initPath = initPath + @"\";
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.InitialDirectory = initPath;
            openFileDialog.Multiselect = false;
            openFileDialog.Title = "选择一个文件";

            string path = "";

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                path = openFileDialog.FileName;
            }
            else return;
            FilePath.Text = path;
            ConfigMethod.ReviseAppsetting("RawDataPath", path, true);
        }

        private void ReadNow_Click(object sender, EventArgs e)
        {
            // Backslashes become slashes; a path with no slash at all is rejected as not selected.
            String getPath = FilePath.Text.Trim().Replace("\\", "/");
            if (getPath.Length == 0 || !getPath.Contains("/"))
            {
                MessageBox.Show("请选择一个待读入的文件", "选择文件", MessageBoxButtons.OK);
                return;
            }

            Pblc p1 = new Pblc();

            // Reversing, cutting at the first slash and reversing back yields the file name; the
            // text before the first dot becomes the table name, e.g. "C:/data/sales.v2.txt" gives
            // "sales".
            string rawgetPath = p1.StrReverse(getPath);
            int start = 0, length = rawgetPath.IndexOf("/");
            String tablename = rawgetPath.Substring(start, length);
            tablename = p1.StrReverse(tablename);
            if (tablename.Contains("."))
            {
                tablename = tablename.Substring(0, tablename.IndexOf("."));
            }

            tablename = p1.RegularWords(tablename).Trim();

            String[] Lines = null;
            try
            {
                // On a read failure the message is shown and nothing is created or written.
                Lines = File.ReadAllLines(getPath, Encode());
            }
            catch (Exception ee)
            {
                DialogResult res = MessageBox.Show(ee.Message);
                return;
            }


            PblcDBOPT.AddATable(tablename);


            Excel.Application excel = Globals.ThisAddIn.Application;
            Excel.Worksheet ws = excel.ActiveSheet;
            int limit = Lines.Length;
            // Lines beyond Excel's 1048576-row worksheet limit are dropped.
            if (limit > 1048576) limit = 1048576;

            //每次写入1个sheet的1%
            int perperRun = 10000;
            // Number of full 10000-row batches: 25000 lines give 2 batches plus a 5000-line
            // remainder.
            int times = limit / perperRun;
            string[,] arrayPre = null ;
            int abc = 0;
            bool ifFirst = true;
            for (int i = 0; i < times; i++)
            {
                arrayPre = new string[perperRun, 1];
                abc = 0;
                for (int j = i * perperRun; j < (i+1) * perperRun; j++)
                {
                    if (j > 1048576) break;
                    // Lines starting with "=" after leading whitespace get an apostrophe, so Excel
                    // keeps them as text instead of evaluating a formula.
                    if (Lines[j].TrimStart(new char[] { }).StartsWith("="))
                    {
                        arrayPre[abc, 0] = "'" + Lines[j];
                    }
                    else
                    {
                        arrayPre[abc, 0] = Lines[j];
                    }

                    abc++;
                }
                if (ifFirst)
                {
                    // Assigning a two-dimensional array to a resized range writes the whole batch
                    // in one COM call.
                    ws.Cells[1, 1].Resize[perperRun, 1].Value = arrayPre;
                    ifFirst = false;
                }
                else
                {
                    // Later batches are placed directly under the previous batch, starting at row
                    // i * perperRun + 1.
                    ws.Cells[i * perperRun + 1, 1].Resize[perperRun, 1].Value = arrayPre;
                }
                

                
            }

            // Holds the remaining lines; when the count is an exact multiple of 10000 it has zero
            // rows and nothing is written.
            arrayPre = new string[limit - perperRun*times,1];
            abc = 0;
            for (int j = (perperRun) * times; j < limit; j++)
            {
                if (j > 1048576) break;
                if (Lines[j].TrimStart(new char[] { }).StartsWith("="))
                {
                    arrayPre[abc, 0] = "'" + Lines[j];
                }
                else
                {
                    arrayPre[abc, 0] = Lines[j];
                }

                abc++;
            }
            // ifFirst is still true here only when the file had fewer than 10000 lines, so the
            // remainder starts at row 1.
            if (ifFirst && arrayPre.Length > 0)
            {
                ws.Cells[1, 1].Resize[arrayPre.Length, 1].Value = arrayPre;
                ifFirst = false;
            }
            else if (arrayPre.Length > 0)
            {
                ws.Cells[perperRun * times + 1, 1].Resize[arrayPre.Length, 1].Value = arrayPre;
            }

            // The form closes once all rows are written.
            Close();
        } 

        private Encoding Encode()
        {
            // Unrecognised text falls back to the system default; 936 is the GBK code page.
            switch (Encodings.Text)
            {
                case "Default":
                    return Encoding.Default;
                case "ASCII":
                    return Encoding.ASCII;
                case "GBK":
                    return Encoding.GetEncoding(936);
                case "UTF8":
                    return Encoding.UTF8;
                default:
                    return Encoding.Default;
            }
        }

        private void alert_Click(object sender, EventArgs e)
        {
            // Clicking the hint hides it and hands focus to the path box underneath.
            alert.Visible = false;
            FilePath.Focus();
        }

        private void FilePath_TextChanged(object sender, EventArgs e)
        {
            // The hint reappears whenever the box is emptied.
            alert.Visible = FilePath.Text.Length < 1;
        }

        private void FilePath_Click(object sender, EventArgs e)
        {
            alert.Visible = false;
        }

        private void FilePath_Leave(object sender, EventArgs e)
        {
            alert.Visible = FilePath.Text.Length < 1;
        }

        private void ReadRawData_Resize(object sender, EventArgs e)
        {
            if (!kj) return;
            // Growth is capped at 1.3 times the base size, e.g. a base height of 112 caps at 146.
            if (this.Height > hgt * 1.3)
            {
                this.Height = Convert.ToInt32(hgt*1.3);
            }
            if (this.Width > wid * 1.3)
            {
                this.Width = Convert.ToInt32(wid*1.3);
            }
            if (this.Height < hgt)
            {
                this.Height = hgt;
            }
            if (this.Width < wid)
            {
                this.Width = wid;
            }
        }
    }
}
