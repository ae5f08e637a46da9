/*
 * Appends the rows pasted on the AsistQuery sheet, from G2 downward, to the CSV file in
 * PblcVar.Folder whose name is in A1. It first requires G1 to be filled and asks for confirmation.
 * It then checks that the sheet's field count matches the file's column count. Rows are written in
 * blocks of 5,000, and each block is appended to the file before the next one is read from the
 * sheet.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    partial class TBAsistQuery
    {
        /// <summary>
        /// 将数据插入数据表
        /// </summary>
        public static void InsertInto_FolderPath()
        {
            dynamic wk = app.ActiveWorkbook;
            Worksheet dt = wk.Worksheets["AsistQuery"];
            int s;
            ConfigMethod.ReviseAppsetting("AssistCmpType", "插入", true);
            if (PblcDBOPT.GetString(dt.Cells[1, 7]).Length == 0)
            {
                MessageBox.Show("从单元格[G1]向下黏贴需要插入的数据，[G1]单元格不能为空！", "无待插入数据", MessageBoxButtons.OK);
                return;
            }
            string tbnm = PblcDBOPT.GetString(dt.Cells[1, 1]);
            if (MessageBox.Show("是否将数据插入表 " + tbnm + " 中？", "数据插入前提示", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return;
            }

            //判断插入数据的列数是否与表结构相同
            int tcot = dt.Cells[1, 16384].End[XlDirection.xlToLeft].Column - 6; //表的列数
            if (rd.CSVTODatatable3(PblcVar.Folder + tbnm, 0, pb.CsvEncoding()).Columns.Count != tcot)
            {
                MessageBox.Show("待插入数据的列数不等于表中的字段数！", "数据规范性", MessageBoxButtons.OK);
                return;
            }
            Range rg = dt.UsedRange;//使用过的区域
            // Keeps only the block around G1 that lies inside the used range, starting at row 2 so
            // the G1 header row is never exported.
            Range rgi = app.Intersect(dt.Cells[1, 7].CurrentRegion, rg, dt.Range[dt.Cells[2, 7], dt.Cells[1048576, 16384]]);
            if (rgi == null)
            {
                MessageBox.Show("没有可插入的数据！", "缺少数据", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            //输出数据
            StringBuilder m_strBuilder = new StringBuilder();
            using (FileStream fs = new FileStream(PblcVar.Folder + tbnm, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                // The file's last byte is checked so that the first appended row starts on a new
                // line; an empty file gets no leading break.
                if (fs.Length > 0)
                {
                    byte[] b = new byte[1];
                    fs.Seek(-1, SeekOrigin.End);
                    fs.Read(b, 0, 1);
                    if (!Encoding.Default.GetString(b, 0, 1).Equals("\n"))
                    {
                        m_strBuilder.Append("\n");
                    }
                }
            }
            if (rgi.Cells.Count > 1)
            {
                int m_columncountR = rgi.Columns.Count;//获取已使用的列数
                int step = 5000; //循环块大小为5,000行
                // Ceiling division: 12,001 rows give 3 blocks, and the last block ends at s =
                // 12,001.
                int pagecountI = (rgi.Rows.Count + step - 1) / step; //最大行数/循环块大小为每块多少个循环
                string strLine = "";
                for (int curpage = 1; curpage <= pagecountI; curpage++)
                {
                    if (curpage * step > rgi.Rows.Count)
                    {
                        s = rgi.Rows.Count;
                    }
                    else
                    {
                        s = curpage * step;
                    }
                    // The rgi indices are relative to rgi's top-left cell, so block 2 covers data
                    // rows 5,001 to 10,000.
                    Array myValues = PblcDBOPT.ValueArray(dt.Range[rgi[(curpage - 1) * step + 1, 1], rgi[s, m_columncountR]].Value);
                    for (int i = 1; i <= myValues.GetLength(0); i++)
                    {
                        strLine = "";
                        for (int j = 1; j <= m_columncountR; j++)
                        {
                            // Values are joined with commas; a value holding a comma, quote or line
                            // break is quoted as a CSV field.
                            strLine = strLine + DataTrans.Field(Convert.ToString(myValues.GetValue(i, j)), ",") + ",";
                        }
                        // Drops the comma added after the last field.
                        strLine = strLine.Substring(0, strLine.Length - 1);
                        m_strBuilder.AppendLine(strLine);
                    }
                    // The leading line break, if any, is written with the first block; clearing
                    // the builder keeps only one block in memory.
                    File.AppendAllText(PblcVar.Folder + tbnm, m_strBuilder.ToString(), pb.CsvEncoding());
                    m_strBuilder.Clear();
                    // Progress counts finished blocks, not rows, and DoEvents lets the window
                    // repaint between blocks.
                    app.StatusBar = "已完成 " + Math.Round((double)curpage / (double)pagecountI, 4).ToString("P");
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            else
            {
                // A single cell is appended without a line ending.
                m_strBuilder.Append(DataTrans.Field(PblcDBOPT.GetString(rgi), ","));
                File.AppendAllText(PblcVar.Folder + tbnm, m_strBuilder.ToString(), pb.CsvEncoding());
            }
            MessageBox.Show("数据插入完毕！", "插入进度", MessageBoxButtons.OK);
            app.StatusBar = "";
        }
    }
}
