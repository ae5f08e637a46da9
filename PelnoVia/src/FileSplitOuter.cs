/*
 * Splits a text/CSV file into new files, either by copying an inclusive range of line numbers into
 * one named file or by cutting it into a chosen number of roughly equal parts. SplitSpecificLine
 * and EqualSplitFiles read the source through a StreamReader using pb.CsvEncoding(), build output
 * in a StringBuilder and hand it to DataTrans writers. Both rely on the shared fields
 * FileFullName, folderPath, TBName, affix and flds for paths, names, extension and the header
 * line. The equalSplit checkbox switches which inputs are enabled. TestBeforeSplit only checks
 * that the line fields are numeric.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace PelnoVia
{
    public partial class FileSplitOuter : Form
    {
        /// <summary>
        /// Width and height captured at load; Resize uses them as the minimum and, times 1.3, as
        /// the maximum.
        /// </summary>
        private int wid;//窗口宽度
        private int hgt;//窗口高度
        private Boolean kj; //窗口可不可以改变大小

        Pblc pb = new Pblc();
        string FileFullName = "";
        ReadData rd = new ReadData();
        /// <summary>
        /// Header line that is re-inserted at the top of each later part unless IgnoreFlds is
        /// checked.
        /// </summary>
        string flds = "";//第一行记录字段行
        /// <summary>
        /// Joined to output names by plain concatenation, so it must already end with a path
        /// separator.
        /// </summary>
        string folderPath = "";//文件夹路径
        string TBName = "";//文件名
        string affix = "";//拓展名

        public FileSplitOuter()
        {
            InitializeComponent();
        }
        private void FileSplitOuter_Load(object sender, EventArgs e)
        {
            wid = this.Width;//宽度赋值
            hgt = this.Height;//高度复制
            kj = true;//允许可变
            // The form opens in range mode, so the part-count control starts disabled.
            FileNum.Enabled = false;

            int screenWidth = SystemInformation.WorkingArea.Width / 2;//可用计算机工作区宽度
            int screenHeight = SystemInformation.WorkingArea.Height / 2;//可用计算机工作区高度
            // Centres the window in half the working-area size, e.g. a 1920-wide area and a
            // 435-wide window give Left = 960 - 217 = 743.
            this.Top = screenHeight - this.Height / 2;//窗口居于屏幕中间位置
            this.Left = screenWidth - this.Width / 2;//窗口居于屏幕中间位置

        }

        private void equalSplit_CheckedChanged(object sender, EventArgs e)
        {
            if (equalSplit.Checked)
            {
                startLine.Enabled = false;
                endLine.Enabled = false;
                newFilename.Enabled = false;
                // Clearing these boxes can raise their TextChanged handlers, which disable
                // FileNum, so FileNum is enabled only after they are cleared.
                startLine.Text = "";
                endLine.Text = "";
                FileNum.Enabled = true;
            }
            else
            {
                startLine.Enabled = true;
                endLine.Enabled = true;
                newFilename.Enabled = true;
                FileNum.Enabled = false;
            }
        }

        /// <summary>
        /// 拆分之前先检查必填项
        /// </summary>
        /// <returns></returns>
        private Boolean TestBeforeSplit()
        {
            // Equal-split mode needs no line numbers; in range mode the check only applies when
            // either box has text, and then both must be numeric.
            if (equalSplit.Checked)
            {
                return true;
            }
            else
            {
                if (startLine.Text.Length > 0 || endLine.Text.Length > 0)
                {
                    if (!PblcDBOPT.IsNumeric(startLine.Text) || !PblcDBOPT.IsNumeric(endLine.Text))
                    {
                        DialogResult ds = MessageBox.Show("起始行和结束行应为数字", "填写数字", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }

                    return true;
                }
                return true;
            }
        }

        /// <summary>
        /// 拆分指定行的文件
        /// </summary>
        private void SplitSpecificLine()
        {
            // Line numbers are 1-based and inclusive, matching the counter i that starts at 1
            // below.
            long st = Convert.ToInt64(startLine.Text.Trim());
            string ed = endLine.Text.Trim();
            long end = Convert.ToInt64(ed);
            if (st > end)
            {
                DialogResult dr = MessageBox.Show("起始行不可以大于结束行", "填写行数", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            FileFullName = FilePath.Text.Trim();
            StringBuilder str = new StringBuilder();

            string nf = newFilename.Text.Trim();
            string newf = "";
            // Case-insensitive extension check, e.g. "part" with affix ".csv" becomes "part.csv",
            // while "PART.CSV" is kept as is.
            if (!nf.ToUpper().EndsWith(affix.ToUpper()))
            {
                newf = nf + affix;
            }
            else
            {
                newf = nf;
            }

            if(st > 1) { 
                if (!IgnoreFlds.Checked)
                {
                    str.AppendLine(flds);
                }
            }
            
            FileStream fs = new FileStream(FileFullName, FileMode.Open, FileAccess.Read);
            StreamReader sr = new StreamReader(fs, pb.CsvEncoding());//设置编码

            string line = "";
            // Every 200000 collected lines the buffer is flushed; filepathexit stays true until
            // the first flush, so the first write creates the file and later ones go to the append
            // writer.
            int cntout = 200000;//每次向文本写多少行
            long i = 1;
            long j = 0;
            bool filepathexit = true;
            while ((line = sr.ReadLine()) != null)
            {
                if (i >= st && i <= end) { 
                    str.AppendLine(line);
                    j++;
                    if (j % cntout == 0)
                    {
                        if (filepathexit)
                        {
                            DataTrans.StringBilderToFile(str, folderPath + newf, pb.CsvEncoding()); //写入文件
                            filepathexit = false;
                        }
                        else
                        {
                            DataTrans.StringBilderToFile2(str, folderPath + newf, pb.CsvEncoding());//append 方式写入文件
                        }
                    }
                }
                // Stops reading once the end line is reached instead of scanning the rest of the
                // file.
                if (i >= end) { break; }
                i++;
            }
            sr.Close();
            sr = null;
            fs.Close();
            fs = null;

            // Writes whatever remains, choosing create or append by whether a flush already
            // happened.
            if (str.Length > 0) {
                if (filepathexit)
                {
                    DataTrans.StringBilderToFile(str, folderPath + newf, pb.CsvEncoding()); //写入文件
                }
                else
                {
                    DataTrans.StringBilderToFile2(str, folderPath + newf, pb.CsvEncoding());//append 方式写入文件
                }
            }
            
            Close();
            MessageBox.Show("完成了文件拆分，产生了新文件" + newf,"文件拆分", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// 把文件按行均匀分拆为指定份数
        /// </summary>
        private void EqualSplitFiles()
        {
            int fileNum = (int)FileNum.Value;
            if (fileNum < 2)
            {
                MessageBox.Show("等分文件个数需是大于1的整数", "等分文件", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            long linecount = rd.CountTB(FileFullName);
            // CountTB's result below 3 is rejected as too small to divide.
            if (linecount < 3)
            {
                MessageBox.Show("文件太小不支持均分", "文件太小", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            linecount++;
            // Lines per part, rounded up after adding one to the count, e.g. count 9 and 3 parts
            // give ceil(10 / 3) = 4.
            long cnt = (long)Math.Ceiling((decimal)linecount / fileNum);//每个文件写多少行
            long j = 0;
            int k = 0;

            string pertext = this.Text;
            using (FileStream fs = new FileStream(FileFullName, FileMode.Open, FileAccess.Read))
            {
                StreamReader sr = new StreamReader(fs, pb.CsvEncoding());//设置编码
                string line = "";
                StringBuilder str = new StringBuilder();
                while ((line = sr.ReadLine()) != null)
                {
                    str.AppendLine(line);
                    j++;
                    // j counts only lines read from the source, so the header added after a flush
                    // is not counted and later parts hold the header plus cnt lines.
                    if (j == cnt)
                    {
                        // Parts are numbered from zero, e.g. TBName "data" gives data_0, data_1
                        // and so on, each with affix.
                        string newf = TBName + "_" + k + affix;
                        DataTrans.StringBilderToFile(str, folderPath + newf, pb.CsvEncoding()); //写入文件
                        str.Clear();
                        if (!IgnoreFlds.Checked)
                        {
                            str.AppendLine(flds);
                        }
                        k++;
                        // Progress in the title bar, e.g. k = 1 of 3 parts shows "33.33%".
                        this.Text = pertext + "-" + ((decimal)k / fileNum).ToString("0.00%");//反馈处理进度
                        j = 0;
                    }
                }
                // A remainder holding only the header line re-added after the last flush is not
                // written as an extra part.
                if (str.Length > 0 && !str.ToString().Equals(flds + "\r\n"))
                {
                    string newf = TBName + "_" + k + affix;
                    DataTrans.StringBilderToFile(str, folderPath + newf, pb.CsvEncoding());//将余下的写入文件
                }
                sr.Dispose();
                fs.Dispose();
            }//关闭文件流

            Close();
            MessageBox.Show("完成了文件拆分", "文件拆分", MessageBoxButtons.OK);
            return;
        }

        private void startLine_TextChanged(object sender, EventArgs e)
        {
            Line_TextChanged();
        }

        private void endLine_TextChanged(object sender, EventArgs e)
        {
            Line_TextChanged();
        }

        private void Line_TextChanged()
        {
            // Typing a line number switches the part-count control off.
            FileNum.Enabled = false;
        }

        /// <summary>
        /// 窗口缩放的时候
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FileSplitOuter_Resize(object sender, EventArgs e)
        {
            // Keeps the window between its load size and 1.3 times it, e.g. a load height of 150
            // allows 150 to 195.
            if (kj == false) return;//禁止改变大小
            if (this.Height > hgt * 1.3) this.Height = Convert.ToInt32(hgt * 1.3);//最大高度
            if (this.Width > wid * 1.3) this.Width = Convert.ToInt32(wid * 1.3);//最大宽度
            if (this.Height < hgt) this.Height = hgt; //最小高度
            if (this.Width < wid) this.Width = wid;
        }

    }

}
