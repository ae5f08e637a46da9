using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace PelnoVia
{
    /// <summary>
    /// 字段计算：字段与字段或字段与数字加减乘除，或字段与文本拼接，结果存入一个新字段。
    /// 表为 DBOPT 上活动行 A 列的表。Mysql、SqlServer、Oracle 为表增加新字段并写入计算结果（数字与文本作为参数传入，
    /// 除数为 0 或为空时结果为空）；文件夹模式把结果存入新文件，再询问是否替换原表。
    /// </summary>
    public partial class FieldCmpt : Form
    {
        public FieldCmpt()
        {
            app = Globals.ThisAddIn.Application;
            tbname = string.Empty;
            pb = new Pblc();
            fields = new List<string>();
            rd = new ReadData();
            InitializeComponent();
        }

        private Microsoft.Office.Interop.Excel.Application app;
        private string tbname;
        private Pblc pb;
        private List<string> fields;
        private ReadData rd;
        private int wid;
        private int hgt;
        private bool kj;

        private const string FldFld = "字段与字段";
        private const string FldNum = "字段与数字";
        private const string FldTxt = "字段与文本";
        private const string TxtAfter = "字段&文本";
        private const string TxtBefore = "文本&字段";

        private void FieldCmpt_Load(object sender, EventArgs e)
        {
            wid = this.Width;
            hgt = this.Height;
            kj = true;
            Microsoft.Office.Interop.Excel.Worksheet n = app.ActiveSheet;
            tbname = PblcDBOPT.GetString(n.Cells[app.ActiveCell.Row, 1]);
            this.Text = "字段计算-" + tbname;
            if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                DataTable dtb2 = rd.CSVTODatatable3(PblcVar.Folder + tbname, 0, pb.CsvEncoding());
                for (int i = 0; i < dtb2.Columns.Count; i++)
                {
                    fields.Add(dtb2.Columns[i].ColumnName);
                }
            }
            else
            {
                DataTable dtb = pb.GetData("SELECT * FROM " + PblcDBOPT.QuoteName(tbname) + " WHERE 1 = 0", "", "");
                for (int i = 0; i < dtb.Columns.Count; i++)
                {
                    fields.Add(dtb.Columns[i].ColumnName);
                }
            }
            CmpFld.Items.AddRange(fields.ToArray());
            CmptType.Items.AddRange(new object[] { FldFld, FldNum, FldTxt });
            CmptType.Text = FldFld;
            int width = Screen.PrimaryScreen.WorkingArea.Width / 2;
            int height = Screen.PrimaryScreen.WorkingArea.Height / 2;
            this.Top = height - this.Height / 2;
            this.Left = width - this.Width / 2;
        }

        private string cmptype { get { return CmptType.Text; } }
        private string cmpfld { get { return CmpFld.Text; } }
        private string oprt { get { return Oprt.Text; } }
        private string operand { get { return Operand.Text; } }
        private string newfld { get { return NewField.Text.Trim(); } }

        // 计算方式改变：字段与字段时第二个运算对象从字段中选，其它时填写数字或文本
        private void CmptType_SelectedIndexChanged(object sender, EventArgs e)
        {
            Oprt.Items.Clear();
            Operand.Items.Clear();
            Operand.Text = "";
            if (cmptype.Equals(FldTxt))
            {
                Oprt.Items.AddRange(new object[] { TxtAfter, TxtBefore });
                Oprt.Text = TxtAfter;
                label3.Text = "拼接文本";
            }
            else
            {
                Oprt.Items.AddRange(new object[] { "+", "-", "*", "/" });
                Oprt.Text = "+";
                if (cmptype.Equals(FldFld))
                {
                    Operand.Items.AddRange(fields.ToArray());
                    label3.Text = "计算字段";
                }
                else
                {
                    label3.Text = "数字";
                }
            }
        }

        private bool TestBeforeCmpt()
        {
            if (cmpfld.Length == 0)
            {
                MessageBox.Show("请选择参与计算的字段！", "选择字段", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            if (oprt.Length == 0)
            {
                MessageBox.Show("请选择运算符！", "运算符", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            if (cmptype.Equals(FldFld) && !fields.Contains(operand))
            {
                MessageBox.Show("请选择参与计算的第二个字段！", "选择字段", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            if (cmptype.Equals(FldNum) && !double.TryParse(operand.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double num))
            {
                MessageBox.Show("请填写参与计算的数字！", "数字", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            if (cmptype.Equals(FldTxt) && operand.Length == 0)
            {
                MessageBox.Show("请填写要拼接的文本！", "拼接文本", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            if (newfld.Length == 0)
            {
                MessageBox.Show("请填写要生成的新的字段名！", "新字段名", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            if (!pb.IsRegularWords(newfld))
            {
                MessageBox.Show("新字段名只能是字母、数字或下划线！", "新字段名", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            if (Regex.IsMatch(newfld, @"^\d"))
            {
                MessageBox.Show("新字段名不要以数字开头！", "新字段名", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            if (fields.Exists(f => f.Equals(newfld, StringComparison.OrdinalIgnoreCase)))
            {
                MessageBox.Show("该字段在表中已存在", "字段已存在", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            return true;
        }

        private void StartCmpt_Click(object sender, EventArgs e)
        {
            if (!TestBeforeCmpt())
            {
                return;
            }
            try
            {
                if (PblcVar.ComputeType.Equals("FolderPath"))
                {
                    CmptFolderPath();
                }
                else
                {
                    CmptTable();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "字段计算", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // 参与数值计算的字段：SqlServer 先转为 FLOAT，以免字符字段的 + 成为拼接
        private string NumExpr(string fld)
        {
            string f = PblcDBOPT.QuoteName(fld);
            if (PblcVar.ComputeType.Equals("SqlServer"))
            {
                return "CAST(" + f + " AS FLOAT)";
            }
            return f;
        }

        // 参与拼接的字段：空值作空串
        private string TxtExpr(string fld)
        {
            string f = PblcDBOPT.QuoteName(fld);
            if (PblcVar.ComputeType.Equals("Mysql"))
            {
                return "IFNULL(" + f + ",'')";
            }
            if (PblcVar.ComputeType.Equals("SqlServer"))
            {
                return "ISNULL(CAST(" + f + " AS NVARCHAR(MAX)),'')";
            }
            return f;
        }

        /// <summary>
        /// Mysql、SqlServer、Oracle：增加新字段（数值为 DOUBLE / FLOAT / NUMBER，文本为 TEXT / NVARCHAR(MAX) / VARCHAR2(4000)），
        /// 再写入计算结果
        /// </summary>
        private void CmptTable()
        {
            string tb = PblcDBOPT.QuoteName(tbname);
            string nf = PblcDBOPT.QuoteName(newfld);
            string expr;
            string typ;
            object[] prms = new object[0];
            if (cmptype.Equals(FldTxt))
            {
                prms = new object[] { PblcDBOPT.ParamMark("p0").TrimStart(':'), operand };
                string a = TxtExpr(cmpfld);
                string b = PblcDBOPT.ParamMark("p0");
                if (oprt.Equals(TxtBefore))
                {
                    string c = a; a = b; b = c;
                }
                if (PblcVar.ComputeType.Equals("Mysql"))
                {
                    expr = "CONCAT(" + a + "," + b + ")";
                    typ = "TEXT";
                }
                else if (PblcVar.ComputeType.Equals("SqlServer"))
                {
                    expr = a + " + " + b;
                    typ = "NVARCHAR(MAX)";
                }
                else
                {
                    expr = a + " || " + b;
                    typ = "VARCHAR2(4000)";
                }
            }
            else
            {
                string b;
                if (cmptype.Equals(FldFld))
                {
                    b = NumExpr(operand);
                }
                else
                {
                    prms = new object[] { PblcDBOPT.ParamMark("p0").TrimStart(':'), double.Parse(operand.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture) };
                    b = PblcDBOPT.ParamMark("p0");
                }
                if (oprt.Equals("/"))
                {
                    // 除数为 0 时结果为空
                    b = "NULLIF(" + b + ",0)";
                }
                expr = NumExpr(cmpfld) + " " + oprt + " " + b;
                if (PblcVar.ComputeType.Equals("Mysql"))
                    typ = "DOUBLE";
                else if (PblcVar.ComputeType.Equals("SqlServer"))
                    typ = "FLOAT";
                else
                    typ = "NUMBER";
            }
            if (PblcVar.ComputeType.Equals("Oracle"))
            {
                pb.Strsql = "ALTER TABLE " + tb + " ADD (" + nf + " " + typ + " NULL)";
            }
            else
            {
                pb.Strsql = "ALTER TABLE " + tb + " ADD " + nf + " " + typ + " NULL";
            }
            pb.UpdateDirectly(pb.Strsql, "", "");
            pb.Strsql = "UPDATE " + tb + " SET " + nf + " = " + expr;
            PblcDBOPT.ExecParams(pb.Strsql, prms);
            Close();
            MessageBox.Show("已经完成了字段计算！", "字段计算", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        // 一行的计算结果（文件夹模式）：不是数字或除数为 0 时为空
        private string CmptValue(DataRow dr)
        {
            string a = dr[cmpfld].ToString();
            if (cmptype.Equals(FldTxt))
            {
                return oprt.Equals(TxtBefore) ? operand + a : a + operand;
            }
            string bs = cmptype.Equals(FldFld) ? dr[operand].ToString() : operand;
            if (!double.TryParse(a.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double x)
                || !double.TryParse(bs.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double y))
            {
                return "";
            }
            double r;
            switch (oprt)
            {
                case "+": r = x + y; break;
                case "-": r = x - y; break;
                case "*": r = x * y; break;
                default:
                    if (y == 0) return "";
                    r = x / y;
                    break;
            }
            return r.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 文件夹：分批读取原表，增加结果列并写入新文件，询问是否替换原表
        /// </summary>
        private void CmptFolderPath()
        {
            string rsltname = tbname.Trim();
            if (rsltname.ToUpper().EndsWith(".CSV"))
            {
                rsltname = rsltname.Substring(0, rsltname.Length - 4) + "_" + pb.RandomStr(3) + ".csv";
            }
            else
            {
                rsltname = rsltname.Substring(0, rsltname.Length - 4) + "_" + pb.RandomStr(3) + ".txt";
            }
            PblcDBOPT.RewriteCsvTable(tbname, rsltname, dtb =>
            {
                DataColumn dc = new DataColumn(newfld, typeof(System.String));
                dtb.Columns.Add(dc);
                for (int i = 0; i < dtb.Rows.Count; i++)
                {
                    dtb.Rows[i][dc] = CmptValue(dtb.Rows[i]);
                }
            }, this);
            Close();
            if (MessageBox.Show("已经将计算后的数据存于表" + rsltname + "中，是否替换原表？", "为尊重原数据友情提醒", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                if (File.Exists(PblcVar.Folder + tbname))
                {
                    File.Delete(PblcVar.Folder + tbname);
                }
                File.Move(PblcVar.Folder + rsltname, PblcVar.Folder + tbname);
            }
            else
            {
                PblcDBOPT.GetTables("AND TABLE_NAME ='" + rsltname.Replace("'", "''") + "'");
            }
        }

        private void FieldCmpt_Resize(object sender, EventArgs e)
        {
            if (!kj)
            {
                return;
            }
            if (this.Height > hgt * 1.3)
            {
                this.Height = Convert.ToInt32(hgt * 1.3);
            }
            if (this.Width > wid * 1.3)
            {
                this.Width = Convert.ToInt32(wid * 1.3);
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
