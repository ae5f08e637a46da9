/*
 * A dialog that splits the table held by the open EditTable form into new files in PblcVar.Folder,
 * either by a page range, by a line range, or into FileNum roughly equal parts. The text-changed
 * handlers clear the other mode's boxes. The equal-split checkbox disables both range modes.
 * BeginSplit_Click validates through TestBeforeSplit and dispatches to one split method. Page
 * splits take pages from editTable.sbdic, keyed from 1, and remove each page once copied. An equal
 * split with no pages in memory streams the source file line by line instead. Each path that
 * writes output closes this dialog, sets EditTable.IsSaved to false and closes EditTable.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace PelnoVia
{
    public partial class FileSplit : Form
    {
        /// <summary>
        /// Form width captured on Load; FileSplit_Resize keeps the width between this and 1.3 times
        /// this.
        /// </summary>
        private int wid;
        private int hgt;
        /// <summary>
        /// Set only in FileSplit_Load, so Resize events raised earlier, such as the one from
        /// setting ClientSize in InitializeComponent, skip clamping while wid and hgt are still
        /// zero.
        /// </summary>
        private bool kj;
        private IContainer components;
        private Label label1;
        private Label label2;
        private TextBox startPg;
        private TextBox endPg;
        private CheckBox equalSplit;
        private Button BeginSplit;
        private TextBox endLine;
        private TextBox startLine;
        private Label label3;
        private Label label4;
        private CheckBox IgnoreFlds;
        private NumericUpDown FileNum;
        /// <summary>
        /// Supplies IsStrNum for dispatching and CsvEncoding, the encoding used for every file read
        /// and written here.
        /// </summary>
        private Pblc pb = new Pblc();
        /// <summary>
        /// Used only to count the table's pages when EditTable has no pages loaded in sbdic.
        /// </summary>
        private ReadData rd = new ReadData();

        public FileSplit()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores the designed size for resize clamping and disables FileNum until equal split is
        /// chosen. It then centres the form on the working area: with a 1920x1040 area and a
        /// 264x176 form, Left = 960 - 132 = 828 and Top = 520 - 88 = 432.
        /// </summary>
        private void FileSplit_Load(object sender, EventArgs e)
        {
            wid = this.Width;
            hgt = this.Height;
            kj = true;
            FileNum.Enabled = false;
            int num = SystemInformation.WorkingArea.Width / 2;
            int num2 = SystemInformation.WorkingArea.Height / 2;
            this.Top = num2 - this.Height / 2;
            this.Left = num - this.Width / 2;
        }

        /// <summary>
        /// Checking empties and disables all four range boxes, so only the equal-split branch of
        /// BeginSplit_Click can match. Unchecking re-enables them but does not restore their text.
        /// </summary>
        private void equalSplit_CheckedChanged(object sender, EventArgs e)
        {
            if (equalSplit.Checked)
            {
                startLine.Enabled = false;
                endLine.Enabled = false;
                startPg.Enabled = false;
                endPg.Enabled = false;
                startLine.Text = "";
                endLine.Text = "";
                startPg.Text = "";
                endPg.Text = "";
                // Must follow the clears above: emptying a range box can raise its TextChanged
                // handler, which disables FileNum.
                FileNum.Enabled = true;
            }
            else
            {
                startLine.Enabled = true;
                endLine.Enabled = true;
                startPg.Enabled = true;
                endPg.Enabled = true;
                FileNum.Enabled = false;
            }
        }

        /// <summary>
        /// Returns false only when a pair is partly filled or holds non-numeric text. Each pair is
        /// checked only if either of its boxes has text, and then both must be numeric. In
        /// equal-split mode, or with every box empty, it returns true.
        /// </summary>
        private bool TestBeforeSplit()
        {
            if (!equalSplit.Checked)
            {
                if (startPg.Text.Length > 0 || endPg.Text.Length > 0)
                {
                    if (!PblcDBOPT.IsNumeric(startPg.Text))
                    {
                        MessageBox.Show("起始页和结束页应为数字", "填写数字", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                    if (!PblcDBOPT.IsNumeric(endPg.Text))
                    {
                        MessageBox.Show("起始页和结束页应为数字", "填写数字", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                }
                if (startLine.Text.Length > 0 || endLine.Text.Length > 0)
                {
                    if (!PblcDBOPT.IsNumeric(startLine.Text))
                    {
                        MessageBox.Show("起始行和结束行应为数字", "填写数字", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                    if (!PblcDBOPT.IsNumeric(endLine.Text))
                    {
                        MessageBox.Show("起始行和结束行应为数字", "填写数字", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Equal split takes priority, then the page range, then the line range. If no pair is
        /// fully numeric, nothing happens.
        /// </summary>
        private void BeginSplit_Click(object sender, EventArgs e)
        {
            if (TestBeforeSplit())
            {
                if (equalSplit.Checked)
                {
                    EqualSplitFiles();
                }
                else if (pb.IsStrNum(startPg.Text) && pb.IsStrNum(endPg.Text))
                {
                    SplitSpecificPage();
                }
                else if (pb.IsStrNum(startLine.Text) && pb.IsStrNum(endLine.Text))
                {
                    SplitSpecificLine();
                }
            }
        }

        /// <summary>
        /// Copies pages startPage..endPage, inclusive, from sbdic into one output file.
        /// </summary>
        private void SplitSpecificPage()
        {
            int startPage = Convert.ToInt32(startPg.Text);
            int endPage = Convert.ToInt32(endPg.Text);
            if (startPage > endPage)
            {
                MessageBox.Show("起始页不可以大于结束页", "填写页数", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            EditTable editTable = (EditTable)Application.OpenForms["EditTable"];
            // Valid pages run from 1 to sbdic.Count; a null sbdic reports 0 as the upper bound and
            // aborts.
            if (editTable.sbdic == null || startPage < 1 || endPage > editTable.sbdic.Count)
            {
                MessageBox.Show("页数应在1到" + (editTable.sbdic == null ? 0 : editTable.sbdic.Count) + "之间", "填写页数", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            StringBuilder newSb = new StringBuilder();
            // A header line is prepended only when the range starts after page 1 and IgnoreFlds is
            // unchecked.
            if (startPage > 1 && !IgnoreFlds.Checked)
            {
                newSb.AppendLine(editTable.flds);
            }
            for (int i = startPage; i <= endPage; i++)
            {
                if (i == endPage)
                {
                    string last = editTable.sbdic[i].ToString();
                    // Drops one trailing CRLF from the final page so the output does not end with
                    // an empty line.
                    if (last.Length >= 2 && last.Substring(last.Length - 2).Equals("\r\n"))
                    {
                        last = last.Substring(0, last.Length - 2);
                    }
                    newSb.Append(last);
                    editTable.sbdic.Remove(i);
                    last = null;
                }
                else
                {
                    newSb.Append(editTable.sbdic[i]);
                    editTable.sbdic.Remove(i);
                }
            }
            // Every copied page has already been removed; the whole dictionary is then released.
            editTable.sbdic = null;
            string tarFile = editTable.TBName.Trim();
            if (tarFile.ToUpper().EndsWith(".CSV"))
            {
                // For "data.csv" with pages 3 to 5 this gives "data_3_5.csv". Any other name loses
                // its last four characters and gets ".txt", so "log.txt" becomes "log_3_5.txt".
                tarFile = tarFile.Substring(0, tarFile.Length - 4) + "_" + startPage + "_" + endPage + ".csv";
            }
            else
            {
                object[] array = new object[6]
                {
                    tarFile.Substring(0, tarFile.Length - 4),
                    "_",
                    startPage,
                    "_",
                    endPage,
                    ".txt"
                };
                tarFile = string.Concat(array);
            }
            DataTrans.StringBilderToFile(newSb, PblcVar.Folder + tarFile, pb.CsvEncoding());
            this.Close();
            // The flag is cleared before EditTable is closed.
            editTable.IsSaved = false;
            editTable.Close();
            DialogResult dialogResult = MessageBox.Show("完成了文件拆分，产生了新文件" + tarFile, "文件拆分", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Splits into credates parts. The file is streamed when EditTable has no pages in memory;
        /// otherwise pages are divided from sbdic.
        /// </summary>
        private void EqualSplitFiles()
        {
            int credates = (int)FileNum.Value;
            if (credates < 2)
            {
                MessageBox.Show("等分文件个数需是大于1的整数", "等分文件", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            EditTable editTable = (EditTable)Application.OpenForms["EditTable"];
            string pn = editTable.TBName.Trim();
            // Base name for the output files; it assumes a four-character extension such as
            // ".csv".
            string fileName = pn.Substring(0, pn.Length - 4);
            if (editTable.sbdic == null)
            {
                long PageNum = rd.CountTB(PblcVar.Folder + pn);
                // Tables counted below 3 are rejected before any file is opened.
                if (PageNum < 3)
                {
                    MessageBox.Show("文件太小不支持均分", "文件太小", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                else
                {
                    PageNum++;
                    // Lines per part: a count of 10 becomes 11, and 11 / 3 parts gives ceil(3.67)
                    // = 4.
                    long Num = (long)Math.Ceiling((decimal)PageNum / (decimal)credates);
                    long sRnum = 0L;
                    int filecount = 0;
                    string oriText = this.Text;
                    using (FileStream pf = new FileStream(PblcVar.Folder + pn, FileMode.Open, FileAccess.Read))
                    using (StreamReader objReader = new StreamReader(pf, pb.CsvEncoding()))
                    {
                        string sLine = "";
                        StringBuilder sb = new StringBuilder();
                        while ((sLine = objReader.ReadLine()) != null)
                        {
                            sb.AppendLine(sLine);
                            sRnum++;
                            // sRnum counts only lines read from the source, so a header added
                            // below does not count toward Num.
                            if (sRnum != Num)
                            {
                                continue;
                            }
                            if (pn.ToUpper().EndsWith(".CSV"))
                            {
                                // pn is reassigned here, but each generated name keeps the
                                // original extension, so the EndsWith test still picks the right
                                // suffix on later parts.
                                pn = fileName + "_" + filecount + ".csv";
                            }
                            else
                            {
                                object[] array = new object[4] { fileName, "_", filecount, ".txt" };
                                pn = string.Concat(array);
                            }
                            DataTrans.StringBilderToFile(sb, PblcVar.Folder + pn, pb.CsvEncoding());
                            sb.Clear();
                            if (!IgnoreFlds.Checked)
                            {
                                // Each following part starts with the header line unless
                                // IgnoreFlds is checked.
                                sb.Append(editTable.flds + "\r\n");
                            }
                            filecount++;
                            // Shows progress in the title, e.g. 1 of 3 parts written appends
                            // "-33.33%".
                            this.Text = oriText + "-" + ((decimal)filecount / (decimal)credates).ToString("0.00%");
                            sRnum = 0L;
                        }
                        if (sb.Length > 0 && !sb.ToString().Equals(editTable.flds + "\r\n"))
                        {
                            if (pn.ToUpper().EndsWith(".CSV"))
                            {
                                pn = fileName + "_" + filecount + ".csv";
                            }
                            else
                            {
                                pn = fileName + "_" + filecount + ".txt";
                            }
                            DataTrans.StringBilderToFile(sb, PblcVar.Folder + pn, pb.CsvEncoding());
                        }
                    }
                }
            }
            else
            {
                int PageNums = editTable.sbdic.Count;
                if (PageNums == 1)
                {
                    MessageBox.Show("仅支持大于1页的文件拆分", "无需拆分", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                if (credates > PageNums)
                {
                    MessageBox.Show("拆分文件个数不能大于页数", "拆分文件", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // Integer pages per part; the last part also takes the remainder. For 10 pages in
                // 3 parts: 1-3, 4-6 and 7-10.
                int Page = PageNums / credates;
                for (int h = 0; h < credates; h++)
                {
                    int start = h * Page + 1;
                    int end = (h + 1) * Page;
                    StringBuilder sbOut = new StringBuilder();
                    // Only parts after the first get the header line, and only when IgnoreFlds is
                    // unchecked.
                    if (start > 1 && !IgnoreFlds.Checked)
                    {
                        sbOut.Append(editTable.flds + "\r\n");
                    }
                    if (h == credates - 1)
                    {
                        end = PageNums;
                    }
                    for (int i = start; i <= end; i++)
                    {
                        if (i == end)
                        {
                            // The last page of each part is passed through DataTrans.TrucTail
                            // before being appended.
                            sbOut.Append(DataTrans.TrucTail(editTable.sbdic[i]));
                            editTable.sbdic.Remove(i);
                        }
                        else
                        {
                            sbOut.Append(editTable.sbdic[i]);
                            editTable.sbdic.Remove(i);
                        }
                    }
                    string exportName = string.Empty;
                    // Names the part with its zero-based index h, e.g. "data_0.csv"; non-CSV names
                    // get ".txt".
                    exportName = ((!pn.ToUpper().EndsWith(".CSV")) ? (pn.Substring(0, pn.Length - 4) + "_" + h + ".txt") : (pn.Substring(0, pn.Length - 4) + "_" + h + ".csv"));
                    DataTrans.StringBilderToFile(sbOut, PblcVar.Folder + exportName, pb.CsvEncoding());
                    // Lets the form process pending messages between parts.
                    Application.DoEvents();
                }
            }
            this.Close();
            editTable.IsSaved = false;
            editTable.Close();
            MessageBox.Show("完成了文件拆分", "文件拆分", MessageBoxButtons.OK);
        }

        private void startLine_TextChanged(object sender, EventArgs e)
        {
            Line_TextChanged();
        }

        private void endLine_TextChanged(object sender, EventArgs e)
        {
            Line_TextChanged();
        }

        /// <summary>
        /// Editing either line box empties both page boxes and disables FileNum, so a line range is
        /// not mixed with a page range or an equal split.
        /// </summary>
        private void Line_TextChanged()
        {
            startPg.Text = "";
            endPg.Text = "";
            FileNum.Enabled = false;
        }

        /// <summary>
        /// Mirror of Line_TextChanged: editing either page box empties both line boxes and disables
        /// FileNum.
        /// </summary>
        private void Pg_TextChanged()
        {
            startLine.Text = "";
            endLine.Text = "";
            FileNum.Enabled = false;
        }

        private void startPg_TextChanged(object sender, EventArgs e)
        {
            Pg_TextChanged();
        }

        private void endPg_TextChanged(object sender, EventArgs e)
        {
            Pg_TextChanged();
        }

        /// <summary>
        /// Keeps the form between its loaded size and 1.3 times that size. A 264x176 form allows up
        /// to 343x229 (264*1.3 = 343.2 and 176*1.3 = 228.8, rounded).
        /// </summary>
        private void FileSplit_Resize(object sender, EventArgs e)
        {
            if (kj)
            {
                int hgtMax = (int)Math.Round((double)hgt * 1.3);
                int widMax = (int)Math.Round((double)wid * 1.3);
                if (this.Height > hgtMax)
                {
                    this.Height = hgtMax;
                }
                if (this.Width > widMax)
                {
                    this.Width = widMax;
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

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout and event wiring. FileNum is limited to 2 to 1000 with a default of 2,
        /// and its initialisation is bracketed by BeginInit and EndInit. IgnoreFlds has no handler
        /// and is read only when splitting.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.startPg = new System.Windows.Forms.TextBox();
            this.endPg = new System.Windows.Forms.TextBox();
            this.equalSplit = new System.Windows.Forms.CheckBox();
            this.BeginSplit = new System.Windows.Forms.Button();
            this.endLine = new System.Windows.Forms.TextBox();
            this.startLine = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.IgnoreFlds = new System.Windows.Forms.CheckBox();
            this.FileNum = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)FileNum).BeginInit();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 50);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "起始页：";
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(127, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "结束页：";
            System.Windows.Forms.TextBox textBox = this.startPg;
            System.Drawing.Point location = new System.Drawing.Point(52, 46);
            textBox.Location = location;
            textBox.Name = "startPg";
            textBox.Size = new System.Drawing.Size(59, 21);
            textBox.TabIndex = 2;
            textBox.TextChanged += new System.EventHandler(startPg_TextChanged);
            System.Windows.Forms.TextBox textBox2 = this.endPg;
            location = new System.Drawing.Point(176, 46);
            textBox2.Location = location;
            textBox2.Name = "endPg";
            textBox2.Size = new System.Drawing.Size(59, 21);
            textBox2.TabIndex = 3;
            textBox2.TextChanged += new System.EventHandler(endPg_TextChanged);
            this.equalSplit.AutoSize = true;
            System.Windows.Forms.CheckBox checkBox = this.equalSplit;
            location = new System.Drawing.Point(5, 80);
            checkBox.Location = location;
            checkBox.Name = "equalSplit";
            checkBox.Size = new System.Drawing.Size(72, 16);
            checkBox.TabIndex = 4;
            checkBox.Text = "等分文件";
            checkBox.UseVisualStyleBackColor = true;
            checkBox.CheckedChanged += new System.EventHandler(equalSplit_CheckedChanged);
            System.Windows.Forms.Button beginSplit = this.BeginSplit;
            location = new System.Drawing.Point(160, 109);
            beginSplit.Location = location;
            beginSplit.Name = "BeginSplit";
            beginSplit.Size = new System.Drawing.Size(75, 23);
            beginSplit.TabIndex = 6;
            beginSplit.Text = "确 定";
            beginSplit.UseVisualStyleBackColor = true;
            beginSplit.Click += new System.EventHandler(BeginSplit_Click);
            System.Windows.Forms.TextBox textBox3 = this.endLine;
            location = new System.Drawing.Point(177, 7);
            textBox3.Location = location;
            textBox3.Name = "endLine";
            textBox3.Size = new System.Drawing.Size(59, 21);
            textBox3.TabIndex = 10;
            textBox3.TextChanged += new System.EventHandler(endLine_TextChanged);
            System.Windows.Forms.TextBox textBox4 = this.startLine;
            location = new System.Drawing.Point(53, 7);
            textBox4.Location = location;
            textBox4.Name = "startLine";
            textBox4.Size = new System.Drawing.Size(59, 21);
            textBox4.TabIndex = 9;
            textBox4.TextChanged += new System.EventHandler(startLine_TextChanged);
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(128, 11);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 8;
            this.label3.Text = "结束行：";
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(4, 11);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 7;
            this.label4.Text = "起始行：";
            this.IgnoreFlds.AutoSize = true;
            System.Windows.Forms.CheckBox ignoreFlds = this.IgnoreFlds;
            location = new System.Drawing.Point(5, 113);
            ignoreFlds.Location = location;
            ignoreFlds.Name = "IgnoreFlds";
            ignoreFlds.Size = new System.Drawing.Size(72, 16);
            ignoreFlds.TabIndex = 11;
            ignoreFlds.Text = "忽略字段";
            ignoreFlds.UseVisualStyleBackColor = true;
            System.Windows.Forms.NumericUpDown fileNum = this.FileNum;
            location = new System.Drawing.Point(79, 76);
            fileNum.Location = location;
            fileNum.Maximum = new decimal(new int[4] { 1000, 0, 0, 0 });
            fileNum.Minimum = new decimal(new int[4] { 2, 0, 0, 0 });
            fileNum.Name = "FileNum";
            fileNum.Size = new System.Drawing.Size(69, 21);
            fileNum.TabIndex = 12;
            fileNum.Value = new decimal(new int[4] { 2, 0, 0, 0 });
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(248, 137);
            base.Controls.Add(FileNum);
            base.Controls.Add(IgnoreFlds);
            base.Controls.Add(endLine);
            base.Controls.Add(startLine);
            base.Controls.Add(label3);
            base.Controls.Add(label4);
            base.Controls.Add(BeginSplit);
            base.Controls.Add(equalSplit);
            base.Controls.Add(endPg);
            base.Controls.Add(startPg);
            base.Controls.Add(label2);
            base.Controls.Add(label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            base.Name = "FileSplit";
            this.Text = "文件分割";
            base.Load += new System.EventHandler(FileSplit_Load);
            base.Resize += new System.EventHandler(FileSplit_Resize);
            ((System.ComponentModel.ISupportInitialize)FileNum).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
