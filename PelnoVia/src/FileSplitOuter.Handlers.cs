using System;
using System.IO;
using System.Windows.Forms;

namespace PelnoVia
{
    public partial class FileSplitOuter
    {
        /// <summary>
        /// 选择待拆分的文件，路径写入 FilePath
        /// </summary>
        private void SlctFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Multiselect = false;
            openFileDialog.Title = "选择一个待拆分的文件";
            openFileDialog.Filter = "文本文件|*.csv;*.txt|所有文件|*.*";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                FilePath.Text = openFileDialog.FileName;
            }
        }

        /// <summary>
        /// 拆分文件：等分为 FileNum 份（文件名_0、文件名_1…），或把起始行到结束行写入新文件名；
        /// 新文件与原文件在同一文件夹，扩展名相同。
        /// </summary>
        private void BeginSplit_Click(object sender, EventArgs e)
        {
            FileFullName = FilePath.Text.Trim();
            if (FileFullName.Length == 0 || !File.Exists(FileFullName))
            {
                MessageBox.Show("请选择一个待拆分的文件", "选择文件", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (!TestBeforeSplit())
            {
                return;
            }
            folderPath = Path.GetDirectoryName(Path.GetFullPath(FileFullName)) + Path.DirectorySeparatorChar;
            TBName = Path.GetFileNameWithoutExtension(FileFullName);
            affix = Path.GetExtension(FileFullName);
            // 第一行为字段行，拆出的各部分都以它开头（勾选“忽略字段”时除外）
            using (StreamReader sr = new StreamReader(FileFullName, pb.CsvEncoding()))
            {
                flds = sr.ReadLine() ?? "";
            }
            if (equalSplit.Checked)
            {
                EqualSplitFiles();
            }
            else if (pb.IsStrNum(startLine.Text.Trim()) && pb.IsStrNum(endLine.Text.Trim()))
            {
                SplitSpecificLine();
            }
        }
    }
}
