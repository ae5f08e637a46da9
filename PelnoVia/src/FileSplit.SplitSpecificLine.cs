using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace PelnoVia
{
    public partial class FileSplit
    {
        /// <summary>
        /// 按行拆分: writes lines startLine..endLine (1-based; line 1 is the field names) of the open table's file
        /// into a new file name_start_end.csv (or .txt) in the folder. The field names go first when the range starts
        /// after line 1, unless 忽略字段 is ticked. The file is read from disk line by line, so the loaded pages of the
        /// editor are left as they are.
        /// </summary>
        private void SplitSpecificLine()
        {
            long startNum = Convert.ToInt64(startLine.Text);
            long endNum = Convert.ToInt64(endLine.Text);
            if (startNum < 1 || startNum > endNum)
            {
                MessageBox.Show("起始行应不小于1且不大于结束行", "填写行数", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            EditTable editTable = (EditTable)Application.OpenForms["EditTable"];
            string pn = editTable.TBName.Trim();
            string source = PblcVar.Folder + pn;
            string tarFile = pn.Substring(0, pn.Length - 4) + "_" + startNum + "_" + endNum + (pn.ToUpper().EndsWith(".CSV") ? ".csv" : ".txt");
            StringBuilder newSb = new StringBuilder();
            if (startNum > 1 && !IgnoreFlds.Checked)
            {
                newSb.AppendLine(editTable.flds);
            }
            long lineNum = 0L;
            long taken = 0L;
            using (FileStream pf = new FileStream(source, FileMode.Open, FileAccess.Read))
            using (StreamReader objReader = new StreamReader(pf, pb.CsvEncoding()))
            {
                string sLine;
                while ((sLine = objReader.ReadLine()) != null)
                {
                    lineNum++;
                    if (lineNum < startNum) continue;
                    if (lineNum > endNum) break;
                    newSb.AppendLine(sLine);
                    taken++;
                }
            }
            if (taken == 0)
            {
                MessageBox.Show("文件只有 " + lineNum + " 行，起始行超出了文件", "填写行数", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // No empty line at the end of the new file, as SplitSpecificPage writes it.
            DataTrans.StringBilderToFile(new StringBuilder(DataTrans.TrucTail(newSb)), PblcVar.Folder + tarFile, pb.CsvEncoding());
            this.Close();
            MessageBox.Show("完成了文件拆分，产生了新文件" + tarFile, "文件拆分", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
    }
}
