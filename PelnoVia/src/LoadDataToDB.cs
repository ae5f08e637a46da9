using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    /// <summary>
    /// 导入数据：把 csv/txt 文件（可选编码与分隔符）按批导入库中已有的表。AllFields 为文件的字段，AllFieldsDB 为逐项对应的
    /// 库表字段（同名的自动对应；点击一项用 FieldsList 修改，空为不导入该字段），只导入有对应的字段。
    /// 目标表默认为 DBOPT 上选中的表行。
    /// </summary>
    public partial class LoadDataToDB : Form
    {
        Pblc pb = new Pblc();
        ReadData rd = new ReadData();
        // 目标表的字段
        List<string> dbFlds = new List<string>();
        bool syncing = false;
        int wid;
        int hgt;
        bool kj;

        public LoadDataToDB()
        {
            InitializeComponent();
        }

        private void LoadDataToDB_Load(object sender, EventArgs e)
        {
            wid = this.Width;
            hgt = this.Height;
            kj = true;
            int CenterWidth = System.Windows.Forms.SystemInformation.WorkingArea.Width / 2;
            int CenterHeight = System.Windows.Forms.SystemInformation.WorkingArea.Height / 2;
            this.Top = CenterHeight - this.Height / 2;
            this.Left = CenterWidth - this.Width / 2;

            Encode.SelectedIndex = 0;
            Splt.Text = ",";
            // 目标表：DBOPT 上列出的表，选中表行时默认为该表
            Excel.Application app = Globals.ThisAddIn.Application;
            if (PblcDBOPT.IsWorksheetIn("DBOPT"))
            {
                Excel.Worksheet sheet = app.ActiveWorkbook.Worksheets["DBOPT"];
                int last = sheet.Cells[1048576, 1].End[Excel.XlDirection.xlUp].Row;
                for (int i = 2; i <= last; i++)
                {
                    string tb = PblcDBOPT.GetString(sheet.Cells[i, 1]);
                    if (tb.Length > 0)
                    {
                        TBName.Items.Add(tb);
                    }
                }
                if (app.ActiveSheet == sheet && app.ActiveCell.Row > 1)
                {
                    TBName.Text = PblcDBOPT.GetString(sheet.Cells[app.ActiveCell.Row, 1]);
                }
            }
        }

        private void SlctFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "文本文件(*.csv;*.txt)|*.csv;*.txt|所有文件(*.*)|*.*";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                FilePath.Text = dialog.FileName;
            }
        }

        private void FilePath_TextChanged(object sender, EventArgs e)
        {
            // csv 文件按逗号分隔
            if (FilePath.Text.Trim().ToLower().EndsWith(".csv") && !Splt.Text.Equals(","))
            {
                Splt.Text = ",";
                return;
            }
            LoadFields();
        }

        private void Encode_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadFields();
        }

        private void Splt_TextChanged(object sender, EventArgs e)
        {
            LoadFields();
        }

        private void TBName_TextChanged(object sender, EventArgs e)
        {
            dbFlds.Clear();
            string tb = TBName.Text.Trim();
            try
            {
                if (tb.Length > 0 && pb.IsTablein(tb, "", ""))
                {
                    DataTable dt;
                    if (PblcVar.ComputeType.Equals("FolderPath"))
                    {
                        dt = rd.CSVTODatatable3(PblcVar.Folder + tb, 0, pb.CsvEncoding());
                    }
                    else if (PblcVar.ComputeType.Equals("Mysql"))
                    {
                        dt = pb.GetData("SELECT * FROM " + PblcDBOPT.QuoteName(tb) + " LIMIT 0", "", "");
                    }
                    else if (PblcVar.ComputeType.Equals("SqlServer"))
                    {
                        dt = pb.GetData("SELECT TOP 1 * FROM " + PblcDBOPT.QuoteName(tb) + " WHERE 1=0", "", "");
                    }
                    else
                    {
                        dt = pb.GetData("SELECT * FROM " + PblcDBOPT.QuoteName(tb) + " WHERE 1 = 0", "", "");
                    }
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        dbFlds.Add(dt.Columns[i].ColumnName);
                    }
                }
            }
            catch (Exception)
            {
                dbFlds.Clear();
            }
            MatchFields();
        }

        private Encoding FileEncoding()
        {
            switch (Encode.Text)
            {
                case "GBK":
                    return Encoding.GetEncoding(936);
                case "Unicode":
                    return Encoding.Unicode;
                default:
                    return new UTF8Encoding(false);
            }
        }

        // ReadBatch.LoadCSVBatchTODT 所用的分隔符（正则表达式）
        private string SpltPattern()
        {
            string s = Splt.Text;
            if (s.Equals("Tab") || s.Equals("\\t") || s.Equals("\t"))
            {
                return "\t";
            }
            return Regex.Escape(s.Length == 0 ? "," : s);
        }

        private string[] SplitLine(string line, string splt)
        {
            if (PblcVar.Containsplt && line.Contains(splt + "\""))
            {
                return ReadData.StrtoAry(line, splt.ToCharArray());
            }
            return Regex.Split(line, splt);
        }

        //读取文件的字段（首行）
        private void LoadFields()
        {
            AllFields.Items.Clear();
            string path = FilePath.Text.Trim();
            if (File.Exists(path))
            {
                try
                {
                    using (StreamReader sr = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), FileEncoding()))
                    {
                        string line = sr.ReadLine();
                        if (line != null)
                        {
                            AllFields.Items.AddRange(SplitLine(line, SpltPattern()));
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "读取文件", MessageBoxButtons.OK);
                }
            }
            MatchFields();
        }

        //同名（不区分大小写）的库表字段自动对应
        private void MatchFields()
        {
            AllFieldsDB.Items.Clear();
            foreach (object f in AllFields.Items)
            {
                string fld = f.ToString().Trim();
                string match = dbFlds.FirstOrDefault(d => d.Trim().Equals(fld, StringComparison.OrdinalIgnoreCase));
                AllFieldsDB.Items.Add(match ?? "");
            }
        }

        //点击字段，弹出库表字段列表修改对应
        private void AllFieldsDB_Click(object sender, EventArgs e)
        {
            ListBox lb = (ListBox)sender;
            int pos = lb.SelectedIndex;
            if (pos < 0 || pos >= AllFields.Items.Count)
            {
                return;
            }
            if (dbFlds.Count == 0)
            {
                MessageBox.Show("请选择一个待导入数据的表！", "选择表", MessageBoxButtons.OK);
                return;
            }
            Form open = Application.OpenForms["FieldsList"];
            if (open != null)
            {
                open.Close();
            }
            FieldsList fl = new FieldsList();
            fl.list.AddRange(dbFlds);
            fl.list.Add("");
            fl.pos = pos;
            fl.Show();
        }

        //两个列表同步选中
        private void AllFields_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (syncing) return;
            syncing = true;
            ListBox other = sender == AllFields ? AllFieldsDB : AllFields;
            int idx = ((ListBox)sender).SelectedIndex;
            if (idx < other.Items.Count)
            {
                other.SelectedIndex = idx;
            }
            syncing = false;
        }

        private void BeginLoad_Click(object sender, EventArgs e)
        {
            string path = FilePath.Text.Trim();
            if (!File.Exists(path))
            {
                MessageBox.Show("请选择待导入的文件！", "选择文件", MessageBoxButtons.OK);
                return;
            }
            string tb = TBName.Text.Trim();
            if (tb.Length == 0 || !pb.IsTablein(tb, "", ""))
            {
                MessageBox.Show("数据库中不存在表" + tb, "表不存在", MessageBoxButtons.OK);
                return;
            }
            // 文件字段位置 → 库表字段
            List<int> srcPos = new List<int>();
            List<string> dst = new List<string>();
            for (int i = 0; i < AllFields.Items.Count && i < AllFieldsDB.Items.Count; i++)
            {
                string d = AllFieldsDB.Items[i].ToString();
                if (d.Length == 0)
                {
                    continue;
                }
                if (dst.Contains(d))
                {
                    MessageBox.Show("库表字段" + d + "只能对应一个文件字段！", "字段对应", MessageBoxButtons.OK);
                    return;
                }
                srcPos.Add(i);
                dst.Add(d);
            }
            if (dst.Count == 0)
            {
                MessageBox.Show("请至少为一个文件字段选择对应的库表字段！", "字段对应", MessageBoxButtons.OK);
                return;
            }
            bool folder = PblcVar.ComputeType.Equals("FolderPath");
            // 文件夹中的表按其全部字段的顺序追加，未对应的字段为空
            List<string> outFlds = folder ? new List<string>(dbFlds) : dst;
            string splt = SpltPattern();
            Encoding enc = FileEncoding();
            int lines = Math.Max(1, 1000000 / Math.Max(1, AllFields.Items.Count));
            int trecs = Math.Max(1, rd.CountTB(path));
            int per = 0;
            int n = 0;
            string ps = "导入数据-" + tb;
            Process.Text = "正在导入数据 ... ";
            Application.DoEvents();
            try
            {
                DataTable dt = ReadBatch.LoadCSVBatchTODT(path, splt, lines, enc, true);
                while (dt.Rows.Count > 0)
                {
                    DataTable outTb = new DataTable(tb);
                    foreach (string f in outFlds)
                    {
                        outTb.Columns.Add(f, typeof(object));
                    }
                    foreach (DataRow dr in dt.Rows)
                    {
                        object[] vals = new object[outFlds.Count];
                        for (int j = 0; j < outFlds.Count; j++)
                        {
                            int k = dst.IndexOf(outFlds[j]);
                            object v = k >= 0 && srcPos[k] < dt.Columns.Count ? dr[srcPos[k]] : null;
                            if (v == null || v is DBNull || v.ToString().Length == 0)
                            {
                                v = folder ? (object)"" : DBNull.Value;
                            }
                            vals[j] = v;
                        }
                        outTb.Rows.Add(vals);
                    }
                    n += rd.TableBatchToDB(tb, outTb, null, null, "", "");
                    per += 1;
                    decimal prog = Convert.ToDecimal(per * lines * ReadBatch.BatchMultiplier);
                    if (prog > trecs)
                    {
                        prog = trecs;
                    }
                    this.Text = ps + "-" + (prog / trecs).ToString("0.00%");
                    Application.DoEvents();
                    dt = ReadBatch.LoadCSVBatchTODT(path, splt, lines, enc, false);
                }
            }
            catch (Exception ex)
            {
                Process.Text = "";
                MessageBox.Show(ex.Message + "\n已导入" + n + "条记录", "导入出错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            finally
            {
                ReadBatch.CloseRead();
            }
            this.Text = "导入数据";
            Process.Text = "DONE！已经导入了" + n + "条记录";
            MessageBox.Show("数据导入完毕！共导入" + n + "条记录", "导入完毕", MessageBoxButtons.OK);
        }

        private void ExitMe_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void LoadDataToDB_Resize(object sender, EventArgs e)
        {
            if (!kj) return;
            if (this.Height > hgt * 1.3) this.Height = Convert.ToInt32(hgt * 1.3);
            if (this.Width > wid * 1.3) this.Width = Convert.ToInt32(wid * 1.3);
            if (this.Height < hgt) this.Height = hgt;
            if (this.Width < wid) this.Width = wid;
        }
    }
}
