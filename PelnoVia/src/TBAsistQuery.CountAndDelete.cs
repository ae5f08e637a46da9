/*
 * Counts the filter rows marked by a fill colour on the AsistQuery sheet, and deletes records from
 * the table named in cell A1 that match the WHERE clause from GetWhereStr. If the compute type is
 * not "FolderPath", one SQL DELETE does the work. Otherwise the folder's CSV or text file is read
 * in batches. Matching rows are dropped in memory, and the kept rows are written to a new file
 * with a random suffix, which the user may then swap in for the original. DicContain tests whether
 * a dictionary value contains a substring.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using Excel = Microsoft.Office.Interop.Excel;
using System.IO;

namespace PelnoVia
{
    partial class TBAsistQuery
    {
        /// <summary>
        /// 计算筛选条件中设定的行数
        /// </summary>
        public static int ColCt()
        {
            Excel.Workbook wkb = app.ActiveWorkbook;
            dynamic AsistQuery = wkb.Worksheets["AsistQuery"];
            int ct = 0;
            // Scanning starts at row 3, and the upper bound from GetLastrow(1, 1) is evaluated
            // again on every iteration.
            for (int i = 3; i <= GetLastrow(1, 1); i++)
            {
                // Only column D cells whose fill colour equals exactly this value are counted.
                if (AsistQuery.Cells[i, 4].Interior.Color == 11655853)
                {
                    ct++;
                }
            }
            return ct;
        }

        private static bool DicContain(Dictionary<string, string> dic, string keystr, string containstr)
        {
            // An empty dictionary returns false before the indexer runs; otherwise keystr must be
            // present as a key.
            if (dic.Count == 0)
            {
                return false;
            }
            string cpstr = dic[keystr];
            if (cpstr != null && cpstr.Contains(containstr))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 删除符合条件的记录
        /// </summary>
        public static void GetDlt()
        {
            Excel.Workbook wkb = app.ActiveWorkbook;
            dynamic AsistQuery = wkb.Worksheets["AsistQuery"];
            string wstr = GetWhereStr();
            string tn = PblcDBOPT.GetString(AsistQuery.Cells[1, 1]).Trim();

            DialogResult dialogResult;
            // An empty where string means no filter, so the prompt warns that the whole table will
            // be cleared.
            if (wstr.Length == 0)
            {
                dialogResult = MessageBox.Show("该操作将清空表 " + tn + " 是否继续？", "清空表提醒", MessageBoxButtons.YesNo);
            }
            else
            {
                dialogResult = MessageBox.Show("该操作将根据筛选条件删除表 " + tn + " 中的数据，是否继续？", "删除数据提醒", MessageBoxButtons.YesNo);
            }
            if (dialogResult == DialogResult.No)
            {
                return;
            }

            if (!PblcVar.ComputeType.Equals("FolderPath"))
            {
                // The count returned by UpdateDB is the number reported to the user.
                pb.Strsql = "DELETE FROM " + tn + wstr;
                int a = pb.UpdateDB(pb.Strsql);
                MessageBox.Show("已经根据筛选条件删除了表 " + tn + " 中的" + a + "条记录", "删除数据提醒", MessageBoxButtons.OK);
            }
            else
            {
                // Folder mode asks a second time before clearing a whole file.
                if(wstr.Length==0 && MessageBox.Show("继续执行将清空整张表，是否继续？", "清空表", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return;
                }
                string ntn = tn;
                // The new name drops the last four characters, then appends "_", three random
                // characters and an extension. For example, "sales.csv" becomes "sales_abc.csv",
                // and any other name ends in ".txt".
                if (ntn.ToUpper().EndsWith(".CSV"))
                {
                    ntn = ntn.Substring(0, ntn.Length - 4) + "_" + pb.RandomStr(3)+".csv";
                }else
                {
                    ntn = ntn.Substring(0, ntn.Length - 4) + "_" + pb.RandomStr(3)+".txt";
                }
                // This total is used only for the progress percentage.
                int ct = rd.CountTB(PblcVar.Folder + tn);

                int i = 0;
                bool txtcsvbl = true;
                int dlt = 0;

                DataTable dt = rd.CSVTODatatable3(PblcVar.Folder + tn, 0, pb.CsvEncoding());
                int bct = pb.GetBatchDt(dt);

                // A double-size batch is tried first, with a fallback to the base size. If both
                // fail, BatchMultiplier is halved, the reader is closed, and the method returns so
                // the user can retry.
                try
                {
                    dt = ReadBatch.CSVBatchTODT(PblcVar.Folder + tn, (bct * 2), pb.CsvEncoding(), true);
                    bct = bct * 2;
                }
                catch (Exception)
                {
                    try
                    {
                        dt = ReadBatch.CSVBatchTODT(PblcVar.Folder + tn, bct, pb.CsvEncoding(), true);
                    }
                    catch (Exception arr)
                    {
                        ReadBatch.BatchMultiplier = ReadBatch.BatchMultiplier * 0.5;
                        ReadBatch.CloseRead();
                        MessageBox.Show(arr.Message + "\n数据加载失败，程序已自动降低了加载容量，请再次尝试删除记录！");
                        return;
                    }
                }

                // Removing the keyword leaves a bare condition that DataTable.Select accepts.
                wstr = wstr.Replace("WHERE", "").Trim();

                while (dt.Rows.Count > 0)
                {
                    // Each batch goes through a randomly named temporary .txt file, is re-read
                    // with SlctCSVToDataTable, and the temporary file is deleted before filtering.
                    StringBuilder csvsb = DataTrans.DataTableToCsv(dt, ",");
                    string tmpfile = pb.RandomStr(20) + ".txt";
                    DataTrans.StringBilderToFile(csvsb, PblcVar.Folder + tmpfile, pb.CsvEncoding());
                    dt = pb.SlctCSVToDataTable("SELECT * FROM " + tmpfile, PblcVar.Folder);
                    File.Delete(PblcVar.Folder + tmpfile);

                    if (wstr.Length == 0)
                    {
                        dt.Clear();
                    }
                    else
                    {
                        int dlti = dlt;
                        // The batch size is added here and the kept rows are subtracted below. For
                        // example, a batch of 500 with 120 kept adds 380 deleted.
                        dlt = dlti + dt.Rows.Count;

                        // Rows where the condition is false are kept; rows where it is true are
                        // the ones deleted.
                        DataRow[] rows = dt.Select("NOT (" + wstr + ")");
                        DataTable delTable = dt.Clone();
                        for (int index = 0; index < rows.Length; index++)
                        {
                            delTable.ImportRow(rows[index]);
                        }
                        dt = delTable;
                        dlt = dlt - dt.Rows.Count;
                    }

                    // Only the first save passes true; later batches use the other overload.
                    if (txtcsvbl) { DataTrans.SaveDataTable(dt, tn, ntn, true); txtcsvbl = false; }
                    else { DataTrans.SaveDataTable(dt, tn, ntn); }
                    i += 1;
                    decimal temp = i * bct;
                    // Progress is capped at the total. For example, with bct 1000 and ct 2500, the
                    // third batch gives 3000, which is capped to 2500, or 100.00%.
                    if (i * bct > ct)
                    {
                        temp = ct;
                    }
                    app.StatusBar = "正在删除记录" + "-" + (temp / ct).ToString("0.00%");
                    System.Windows.Forms.Application.DoEvents();

                    // The loop ends when this read returns an empty table.
                    dt = ReadBatch.CSVBatchTODT(PblcVar.Folder + tn, bct, pb.CsvEncoding(), false);
                }
                app.StatusBar = "";
                ReadBatch.CloseRead();
                if (MessageBox.Show("已经将修改后的数据存于表" + ntn + "中，是否替换原表？", "为尊重原数据友情提醒", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // The original is removed first because File.Move fails when the destination
                    // exists.
                    if (File.Exists(PblcVar.Folder + tn))
                    {
                        File.Delete(PblcVar.Folder + tn);
                    }
                    File.Move(PblcVar.Folder + ntn, PblcVar.Folder + tn);
                }
                MessageBox.Show("已经根据筛选条件删除了表 " + tn + " 中的" + dlt + "条记录", "删除数据提醒", MessageBoxButtons.OK);
            }
        }
    }
}
