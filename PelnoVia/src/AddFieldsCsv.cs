/*
 * Adds a new column to a CSV or text table whose file name sits in column A of the active Excel
 * row, and writes the result to a new file. On confirm the form checks the name and rejects a
 * duplicate column. It then reads the source in batches through ReadBatch, fills the new column
 * with a fixed string or a running integer, and saves each batch through DataTrans. Progress is
 * shown in the title bar. Afterwards the user either replaces the original file or has the new
 * table registered through PblcDBOPT.GetTables.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace PelnoVia
{
    public partial class AddFieldsCsv : Form
    {
        Pblc pb = new Pblc();
        ReadData rd = new ReadData();
        int wid;//窗口宽度  
        int hgt;//窗口高度  
        /// <summary>
        /// Set only in Load, so the Resize clamp stays off until wid and hgt hold real sizes rather
        /// than zero.
        /// </summary>
        bool kj = false;
        public AddFieldsCsv()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Each access reads Excel again, so the name follows whichever row is active at that
        /// moment.
        /// </summary>
        string TBName
        {
            get
            {
                Microsoft.Office.Interop.Excel.Application ThisApplication = Globals.ThisAddIn.Application;
                // 获取当前活动单元格
                Microsoft.Office.Interop.Excel.Range currentCell = ThisApplication.ActiveCell;

                // 获取当前工作簿的当前工作表
                Microsoft.Office.Interop.Excel.Worksheet activeSheet;
                // 获取当前工作簿的当前工作表
                activeSheet = (Microsoft.Office.Interop.Excel.Worksheet)(ThisApplication.ActiveSheet);
                return PblcDBOPT.GetString(activeSheet.Cells[currentCell.Row, 1]);//选定区域首行第一格的值
            }
        }
        private void AddFieldsCsv_Load(object sender, EventArgs e)
        {
            wid = this.Width;
            hgt = this.Height;
            kj = true;


            AutoIncrse.Checked = false;
             
            // Centres the form in the working area; for a 1920x1040 area and a 238x154 form, Left
            // = 960 - 119 = 841 and Top = 520 - 77 = 443.
            Rectangle screenRect = System.Windows.Forms.SystemInformation.WorkingArea;

            int centerX = screenRect.Width / 2;
            int centerY = screenRect.Height / 2;

            int middleX = centerX - (this.Width / 2);

            int middleY = centerY - (this.Height / 2);

            this.Top = middleY;
            this.Left = middleX;
        }

        private void button1_Click(object sender, EventArgs e)
        {



            string fieldName = FieldName.Text.Trim();
            if (fieldName.Length==0)
            {
                MessageBox.Show("请填写字段名！",
                       "字段提示",
                       MessageBoxButtons.OK); return;   
            }

            string valStr = setValue.Text.Trim();//设置的值

            // Runs after the empty check, so a blank name gets the missing-name message instead.
            if (!pb.IsRegularWords(fieldName))
            {
                MessageBox.Show("字段名只能为数字、字母或下划线！",
                      "字段提示",
                      MessageBoxButtons.OK); return;
            }

            // This read is used only for its columns, to catch an existing field before any output
            // is written.
            DataTable dt = rd.CSVTODatatable3(PblcVar.Folder + TBName, 0, pb.CsvEncoding());

            if (dt.Columns.Contains(fieldName))
            {
                MessageBox.Show("表" + TBName + "中已经存在字段" + fieldName,
                      "字段已存在",
                      MessageBoxButtons.OK); return;
            }

            // Drops the last four characters and inserts "_" plus three random characters, so
            // "sales.csv" becomes "sales_XYZ.csv", where XYZ is the random part; any other name
            // gets ".txt".
            string tbName = TBName.Trim();
            if (TBName.ToLower().EndsWith(".csv"))
            {
                tbName = tbName.Substring(0, tbName.Length - 4) + "_" + pb.RandomStr(3) + ".csv";
            }
            else
            {
                tbName = tbName.Substring(0, tbName.Length - 4) + "_" + pb.RandomStr(3) + ".txt";
            }
            

            int total = rd.CountTB(PblcVar.Folder + TBName);//原表总行数

            int ix = 0;
            string t = "添加字段-";
            bool step1 = true;

            dt = rd.CSVTODatatable3(PblcVar.Folder + TBName, 0, pb.CsvEncoding());
            int batchsize = pb.GetBatchDt(dt);

            // The first batch read passes true and later reads pass false; CloseRead at the end
            // finishes the reading.
            dt = ReadBatch.CSVBatchTODT(PblcVar.Folder + TBName, batchsize,pb.CsvEncoding(), true);
            
            // Declared outside the loop so numbering carries across batches: batches of 500 rows
            // get 1..500, then 501..1000.
            int AutoIncreaseValue = 1;

            // If the first batch is empty, the else branch adds the column to that empty table and
            // saves it once, giving a file with only a header.
            if (dt.Rows.Count > 0)
            {// 判断是否存在批次读取
                while (dt.Rows.Count > 0)
                {
                    DataColumn dc = null;
                    if (AutoIncrse.Checked)
                    {   
                        dc = new DataColumn(fieldName, Type.GetType("System.Int32"));
                        dt.Columns.Add(dc);
                        for(int i=0;i<dt.Rows.Count;i++)
                        {
                            dt.Rows[i][dc] = AutoIncreaseValue;
                            AutoIncreaseValue = AutoIncreaseValue + 1;
                        }
                        
                    }
                    else
                    { 
                        dc = new DataColumn(fieldName, Type.GetType("System.String"));
                        dt.Columns.Add(dc); 
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            dt.Rows[i][dc] = valStr;
                        }
                    }

                   

                    if (step1)
                    {
                        // The first batch is saved with true and every later batch with false.
                        DataTrans.SaveDataTable(dt, TBName, tbName, true);
                        step1 = false;
                    }
                    else
                    {
                        DataTrans.SaveDataTable(dt, TBName, tbName, false);
                    }

                    ix++;
                    // Estimated rows done, capped at total: with batchsize 500, multiplier 2, ix 3
                    // and total 2500, 3000 is capped to 2500, which shows 100.00%.
                    decimal jdt = Convert.ToDecimal(ix * batchsize * ReadBatch.BatchMultiplier);
                    if (jdt > total)
                    {
                        jdt = total;
                    }
                    this.Text = t + (jdt / (decimal)total).ToString("0.00%") + "-" + TBName;
                    // Lets the title repaint between batches; it also handles user input while the
                    // work runs.
                    System.Windows.Forms.Application.DoEvents();
                    dt = ReadBatch.CSVBatchTODT(PblcVar.Folder + TBName, batchsize,pb.CsvEncoding(), false);
                }
            }
            else
            {
                DataColumn dc = null;
                if (AutoIncrse.Checked)
                {
                    dc = new DataColumn(fieldName, Type.GetType("System.Int32"));
                }
                else
                {
                    dc = new DataColumn(fieldName, Type.GetType("System.String"));
                }
                dt.Columns.Add(dc);
                DataTrans.SaveDataTable(dt, TBName, tbName, true);
            }
            ReadBatch.CloseRead();
            DialogResult dialogResult = MessageBox.Show("已添加了字段" + fieldName + "并将数据保存在表" + tbName + "中，是否替换原表？",
                "为尊重原数据友情提醒",
                MessageBoxButtons.YesNo);
            if (dialogResult == DialogResult.Yes)
            {
                //删除原表 
                if(System.IO.File.Exists(PblcVar.Folder + TBName))
                {
                    System.IO.File.Delete(PblcVar.Folder + TBName);
                }
                System.IO.File.Move(PblcVar.Folder + tbName, PblcVar.Folder + TBName);
            }
            else
            {
                // Single quotes are doubled so a name containing an apostrophe stays inside the
                // quoted filter value.
                PblcDBOPT.GetTables("AND TABLE_NAME ='" + tbName.Replace("'", "''") + "'");
            }
            Close();
        }

        private void AutoIncrse_CheckedChanged(object sender, EventArgs e)
        {
            // The fixed value is ignored when numbering, so its box is disabled.
            if(AutoIncrse.Checked)
            {
                setValue.Enabled = false;
            }
            else
            {
                setValue.Enabled = true;
            }
        }

        private void label1_Click(object sender, EventArgs e)
        {

        }

        private void AddFieldsCsv_Resize(object sender, EventArgs e)
        {
            if(kj)
            {
                // Keeps the size between the loaded size and 1.3 times it; for a height of 154 the
                // cap is Convert.ToInt32(200.2) = 200.
                if (this.Height > hgt * 1.3) this.Height = Convert.ToInt32(hgt * 1.3);
                if (this.Width > wid * 1.3) this.Width = Convert.ToInt32(wid * 1.3);
                if (this.Height < hgt) this.Height = hgt;
                if (this.Width < wid) this.Width = wid;
            }
            
        }
    }
}
