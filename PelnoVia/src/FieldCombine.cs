using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    /// <summary>
    /// 字段合并（字段分列的反向）：把选中的多个字段按勾选的先后，用连接符合并成一个新的字段，同时保留原字段。
    /// Mysql、SqlServer、Oracle 为表增加新字段并写入合并的值；文件夹模式把结果存入新文件，再询问是否替换原表。
    /// </summary>
    public partial class FieldCombine : Form
    {
        private Pblc pb;
        private ReadData rd;
        // 按勾选的先后记录的字段
        private List<string> CheckedOrder;
        private string TBName
        {
            get
            {
                Excel.Range cel = app.ActiveCell;
                Excel.Worksheet wsheet = app.ActiveSheet;
                return PblcDBOPT.GetString(wsheet.Cells[cel.Row, 1]);
            }
        }
        private string SlctTable
        {
            get
            {
                return SlctTB.Text.Trim();
            }
        }
        Excel.Application app;

        private int wid, hgt;
        private bool kj;
        public FieldCombine()
        {
            pb = new Pblc();
            rd = new ReadData();
            CheckedOrder = new List<string>();
            app = Globals.ThisAddIn.Application;
            InitializeComponent();
        }

        private void FieldCombine_Load(object sender, EventArgs e)
        {
            wid = this.Width;
            hgt = this.Height;
            kj = true;
            List<string> LIST = new List<string>();
            if (PblcVar.ComputeType.Equals("Mysql"))
                pb.Strsql = "SELECT table_name FROM information_schema.tables WHERE table_schema=DATABASE()";
            else if (PblcVar.ComputeType.Equals("Oracle"))
                pb.Strsql = "SELECT TABLE_NAME FROM USER_TABLES ORDER BY TABLE_NAME";
            else if (PblcVar.ComputeType.Equals("SqlServer"))
                pb.Strsql = "SELECT Name FROM SysObjects Where XType='U' ORDER BY Name";
            if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                DirectoryInfo dir = new DirectoryInfo(PblcVar.Folder);
                foreach (FileInfo t in dir.GetFiles("*.csv")) LIST.Add(t.Name);
                foreach (FileInfo t in dir.GetFiles("*.txt")) LIST.Add(t.Name);
            }
            else
            {
                DataTable dt = pb.GetData(pb.Strsql, "", "");
                foreach (DataRow r in dt.Rows) LIST.Add(Convert.ToString(r[0]));
            }
            SlctTB.Items.Clear();
            SlctTB.Items.AddRange(LIST.ToArray());
            SlctTB.Text = TBName;

            int width = SystemInformation.WorkingArea.Width / 2;
            int height = SystemInformation.WorkingArea.Height / 2;
            this.Top = height - this.Height / 2;
            this.Left = width - this.Width / 2;
        }

        /// <summary>
        /// 表的字段：文件夹模式读文件的首行，其它读表的结构
        /// </summary>
        private List<string> TableFields(string tb)
        {
            List<string> LIST = new List<string>();
            DataTable dt;
            if (PblcVar.ComputeType.Equals("FolderPath"))
                dt = rd.CSVTODatatable3(PblcVar.Folder + tb, 0, pb.CsvEncoding());
            else
                dt = pb.GetData("SELECT * FROM " + PblcDBOPT.QuoteName(tb) + " WHERE 1 = 0", "", "");
            for (int i = 0; i < dt.Columns.Count; i++) LIST.Add(dt.Columns[i].ColumnName);
            return LIST;
        }

        private void SlctTB_TextChanged(object sender, EventArgs e)
        {
            SlctFields.Items.Clear();
            CheckedOrder.Clear();
            if (SlctTable.Length == 0) return;
            if (!SlctTB.Items.Contains(SlctTable)) return;
            SlctFields.Items.AddRange(TableFields(SlctTable).ToArray());
        }

        private void SlctFields_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            string fld = Convert.ToString(SlctFields.Items[e.Index]);
            CheckedOrder.Remove(fld);
            if (e.NewValue == CheckState.Checked) CheckedOrder.Add(fld);
            OrderLabel.Text = "合并顺序：" + string.Join(" " + Joiner.Text + " ", CheckedOrder);
        }

        private void ExitMe_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void GetCombine_Click(object sender, EventArgs e)
        {
            string newfld = NewField.Text.Trim();
            if (SlctTable.Length == 0)
            {
                MessageBox.Show("请选择表！", "选择表", MessageBoxButtons.OK);
                return;
            }
            if (CheckedOrder.Count < 2)
            {
                MessageBox.Show("请至少选择两个待合并的字段！", "选择字段", MessageBoxButtons.OK);
                return;
            }
            if (newfld.Length == 0)
            {
                MessageBox.Show("请填写要生成的新的字段名！", "新字段名", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (!pb.IsRegularWords(newfld))
            {
                MessageBox.Show("新字段名只能是字母、数字或下划线！", "新字段名", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (TableFields(SlctTable).Any(f => f.Equals(newfld, StringComparison.OrdinalIgnoreCase)))
            {
                MessageBox.Show("该字段在表中已存在", "字段已存在", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            try
            {
                if (PblcVar.ComputeType.Equals("FolderPath"))
                    FolderPathCombine(newfld);
                else
                    SqlCombine(newfld);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "字段合并", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Mysql、SqlServer、Oracle：增加新字段，写入 字段1 + 连接符 + 字段2 + ……（空值作空串），连接符作为参数传入
        /// </summary>
        private void SqlCombine(string newfld)
        {
            string tb = PblcDBOPT.QuoteName(SlctTable);
            string nf = PblcDBOPT.QuoteName(newfld);
            List<object> prms = new List<object>();
            List<string> parts = new List<string>();
            for (int i = 0; i < CheckedOrder.Count; i++)
            {
                string f = PblcDBOPT.QuoteName(CheckedOrder[i]);
                if (i > 0)
                {
                    // 每处连接符各用一个参数（Oracle 按位置绑定）
                    prms.Add(PblcDBOPT.ParamMark("p" + i).TrimStart(':'));
                    prms.Add(Joiner.Text);
                    parts.Add(PblcDBOPT.ParamMark("p" + i));
                }
                if (PblcVar.ComputeType.Equals("Mysql"))
                    parts.Add("IFNULL(" + f + ",'')");
                else if (PblcVar.ComputeType.Equals("SqlServer"))
                    parts.Add("ISNULL(CAST(" + f + " AS NVARCHAR(MAX)),'')");
                else
                    parts.Add(f);
            }
            string expr;
            if (PblcVar.ComputeType.Equals("Mysql"))
            {
                expr = "CONCAT(" + string.Join(",", parts) + ")";
                pb.Strsql = "ALTER TABLE " + tb + " ADD " + nf + " TEXT NULL";
            }
            else if (PblcVar.ComputeType.Equals("SqlServer"))
            {
                expr = string.Join(" + ", parts);
                pb.Strsql = "ALTER TABLE " + tb + " ADD " + nf + " NVARCHAR(MAX) NULL";
            }
            else
            {
                expr = string.Join(" || ", parts);
                pb.Strsql = "ALTER TABLE " + tb + " ADD (" + nf + " VARCHAR2(4000) NULL)";
            }
            pb.UpdateDirectly(pb.Strsql, "", "");
            pb.Strsql = "UPDATE " + tb + " SET " + nf + " = " + expr;
            PblcDBOPT.ExecParams(pb.Strsql, prms.ToArray());
            this.Close();
            MessageBox.Show("已经完成了字段合并！", "字段合并", MessageBoxButtons.OK);
        }

        /// <summary>
        /// 文件夹：分批读取原表，增加合并后的列并写入新文件，询问是否替换原表
        /// </summary>
        private void FolderPathCombine(string newfld)
        {
            string strTBL = SlctTable;
            string strFile = PblcVar.Folder + strTBL;
            string strNewFile = strTBL;
            if (strNewFile.ToUpper().EndsWith(".CSV"))
                strNewFile = strNewFile.Substring(0, strNewFile.Length - 4) + "_" + pb.RandomStr(3) + ".csv";
            else
                strNewFile = strNewFile.Substring(0, strNewFile.Length - 4) + "_" + pb.RandomStr(3) + ".txt";

            string joiner = Joiner.Text;
            PblcDBOPT.RewriteCsvTable(strTBL, strNewFile, dt =>
            {
                DataColumn dcNew = new DataColumn(newfld, typeof(System.String));
                dt.Columns.Add(dcNew);
                DataColumn[] srcs = CheckedOrder.Select(f => dt.Columns[f]).ToArray();
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    sb.Clear();
                    for (int j = 0; j < srcs.Length; j++)
                    {
                        if (j > 0) sb.Append(joiner);
                        sb.Append(dt.Rows[i][srcs[j]].ToString());
                    }
                    dt.Rows[i][dcNew] = sb.ToString();
                }
            }, this);
            this.Close();
            if (MessageBox.Show("已经将合并后的数据存于表" + strNewFile + "中，是否替换原表？",
                    "为尊重原数据友情提醒", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                if (File.Exists(strFile)) File.Delete(strFile);
                File.Move(PblcVar.Folder + strNewFile, strFile);
            }
            else
                PblcDBOPT.GetTables("AND TABLE_NAME ='" + strNewFile.Replace("'", "''") + "'");
        }

        private void FieldCombine_Resize(object sender, EventArgs e)
        {
            if (kj)
            {
                if (this.Height > hgt * 1.3) this.Height = Convert.ToInt32(hgt * 1.3);
                if (this.Width > wid * 1.3) this.Width = Convert.ToInt32(wid * 1.3);
                if (this.Height < hgt) this.Height = hgt;
                if (this.Width < wid) this.Width = wid;
            }
        }
    }
}
