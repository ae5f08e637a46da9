using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Tests
{
    // 向表增加数据: each job from its ribbon button with the table's row selected on DBOPT, on MariaDB and on a
    // folder of CSV files (the folder forms write a new file and ask whether it replaces the table: answered Yes).
    public class AddDataTests : IDisposable
    {
        const string DB = "pv_adddata";
        readonly System.Collections.Generic.List<string> dirs = new System.Collections.Generic.List<string>();

        public void Dispose() { foreach (string d in dirs) Directory.Delete(d, true); }

        static Excel.Worksheet Dbopt => (Excel.Worksheet)(object)Host.Excel.ActiveWorkbook.Worksheets["DBOPT"];
        static string Cell(Excel.Worksheet s, string a) => Convert.ToString((object)s.Range[a].Value);

        // 工作面板, then the table's row selected on DBOPT.
        static void Select(string table) => Host.Ui(() =>
        {
            Host.Ribbon.MainPanel.PerformClick();
            Dbopt.Activate();
            int row = 2;
            while (!table.Equals(Cell(Dbopt, "A" + row))) Assert.True(++row < 300, table + " not listed");
            Dbopt.Range["A" + row].Select();
        });

        static void Mysql(string table, params string[] sqls)
        {
            Db.Exec(DB, new[] { "DROP TABLE IF EXISTS " + table }.Concat(sqls).ToArray());
            Db.ConnectMysql(DB);
            Select(table);
        }

        string Folder(string file, string csv)
        {
            string dir = Path.Combine(Path.GetTempPath(), "pv_adddata_" + Guid.NewGuid().ToString("N").Substring(0, 8)) + "/";
            Directory.CreateDirectory(dir);
            dirs.Add(dir);
            File.WriteAllText(dir + file, csv);
            Db.ConnectFolder(dir);
            Select(file);
            return dir;
        }

        static string[] Lines(string path) => File.ReadAllLines(path).Where(l => l.Length > 0).ToArray();

        static string Col(string sql) =>
            string.Join("|", Db.Query(DB, sql).Rows.Cast<System.Data.DataRow>().Select(r => Convert.ToString(r[0])));

        // Clicks the button and fills the form it opened: name=value pairs (a name "!x" clicks button x,
        // "+x" checks item x of a CheckedListBox); message boxes answered with reply.
        static void Run(Action click, string form, DialogResult reply, params string[] steps)
        {
            Host.Reply = reply;
            try
            {
                Host.Ui(() =>
                {
                    click();
                    if (form.Length == 0) return;
                    Form f = Application.OpenForms[form];
                    Assert.NotNull(f);
                    for (int i = 0; i < steps.Length; i += 2)
                    {
                        Control c = f.Controls.Find(steps[i].TrimStart('!', '+'), true)[0];
                        if (steps[i][0] == '!') ((Button)c).PerformClick();
                        else if (steps[i][0] == '+') ((CheckedListBox)c).SetItemChecked(((CheckedListBox)c).Items.IndexOf(steps[i + 1]), true);
                        else if (c is CheckBox chk) chk.Checked = bool.Parse(steps[i + 1]);
                        else if (c is ComboBox cb && cb.DropDownStyle == ComboBoxStyle.DropDownList) cb.SelectedIndex = cb.FindStringExact(steps[i + 1]);
                        else c.Text = steps[i + 1];
                    }
                });
            }
            finally { Host.Reply = DialogResult.OK; }
        }

        static void Run(Action click, string form, params string[] steps) => Run(click, form, DialogResult.Yes, steps);

        [Fact]
        public void AddField()
        {
            Mysql("t22", "CREATE TABLE t22 (id INT)", "INSERT INTO t22 VALUES (1)");
            Run(Host.Ribbon.AddField2.PerformClick, "AddFieldsN", "FieldName", "memo", "DataTypet", "varchar(30)", "!button1", "");
            Assert.Equal("", Col("SELECT COALESCE(memo,'') FROM t22"));

            string dir = Folder("t22.csv", "id\r\n1\r\n2\r\n");
            Run(Host.Ribbon.AddField2.PerformClick, "AddFieldsCsv", "FieldName", "memo", "setValue", "x", "!button1", "");
            Assert.Equal(new[] { "id,memo", "1,x", "2,x" }, Lines(dir + "t22.csv"));
        }

        [Fact]
        public void DupField()
        {
            Mysql("t23", "CREATE TABLE t23 (id INT, name VARCHAR(20))", "INSERT INTO t23 VALUES (1,'a'),(2,'b')");
            Run(Host.Ribbon.DupFld.PerformClick, "DupField", "SlctField", "name", "FieldName", "name2", "DataTypet", "varchar(30)", "isNullabled", "False", "!button1", "");
            Assert.Equal("a|b", Col("SELECT name2 FROM t23 ORDER BY id"));
            Assert.Equal("NO", Col("SELECT IS_NULLABLE FROM information_schema.COLUMNS WHERE TABLE_SCHEMA='" + DB + "' AND TABLE_NAME='t23' AND COLUMN_NAME='name2'"));

            string dir = Folder("t23.csv", "id,name\r\n1,a\r\n");
            Run(Host.Ribbon.DupFld.PerformClick, "DupField", "SlctField", "name", "FieldName", "name2", "!button1", "");
            Assert.Equal(new[] { "id,name,name2", "1,a,a" }, Lines(dir + "t23.csv"));
        }

        // 字段分列 on the DBOPT row's table; Chinese text splits by characters; on a folder the table chosen in the form is split.
        [Fact]
        public void SplitField()
        {
            Mysql("t24", "CREATE TABLE t24 (id INT, names VARCHAR(9), name VARCHAR(20))", "INSERT INTO t24 VALUES (1,'u','北京/上海'),(2,'v','c/d')");
            Run(Host.Ribbon.SplitField.PerformClick, "FieldSplit", "SlctField", "name", "Spliter", "/", "!GetSplit", "");
            Assert.Equal("u:北京/上海:北京,上海|v:c/d:c,d", Col("SELECT CONCAT_WS(':',names,name,CONCAT(name1,',',name2)) FROM t24 ORDER BY id"));
            // A delimiter of two characters, one of them a quote, splits as a whole.
            Mysql("t24q", "CREATE TABLE t24q (id INT, name VARCHAR(20))", "INSERT INTO t24q VALUES (1,'a'';b'';c')");
            Run(Host.Ribbon.SplitField.PerformClick, "FieldSplit", "SlctField", "name", "Spliter", "';", "!GetSplit", "");
            Assert.Equal("a,b,c", Col("SELECT CONCAT_WS(',',name1,name2,name3) FROM t24q"));
            Assert.Equal("5", Col("SELECT COUNT(*) FROM information_schema.COLUMNS WHERE TABLE_SCHEMA='" + DB + "' AND TABLE_NAME='t24q'"));

            string dir = Folder("t24.csv", "id,name\r\n1,a-b\r\n");
            File.WriteAllText(dir + "u24.csv", "id,name\r\n1,c-d\r\n");
            Run(Host.Ribbon.SplitField.PerformClick, "FieldSplit", "SlctTB", "u24.csv", "SlctField", "name", "Spliter", "-", "!GetSplit", "");
            Assert.Equal(new[] { "id,name,name1,name2", "1,c-d,c,d" }, Lines(dir + "u24.csv"));
        }

        [Fact]
        public void CombineField()
        {
            Mysql("t25", "CREATE TABLE t25 (id INT, a VARCHAR(9), b VARCHAR(9))", "INSERT INTO t25 VALUES (1,'x','y'),(2,'p',NULL)");
            Run(Host.Ribbon.FolderPath.PerformClick, "FieldCombine", "+SlctFields", "b", "+SlctFields", "a", "Joiner", "-", "NewField", "ba", "!GetCombine", "");
            Assert.Equal("y-x|-p", Col("SELECT ba FROM t25 ORDER BY id"));

            string dir = Folder("t25.csv", "id,a,b\r\n1,x,y\r\n");
            Run(Host.Ribbon.FolderPath.PerformClick, "FieldCombine", "+SlctFields", "a", "+SlctFields", "id", "Joiner", "/", "NewField", "ai", "!GetCombine", "");
            Assert.Equal(new[] { "id,a,b,ai", "1,x,y,x/1" }, Lines(dir + "t25.csv"));
        }

        // 插入记录 draws the paste template on DBOPT; the rows pasted from B5 go in when J3 "开始插入" is clicked.
        static void Paste(object[,] rows) => Host.Ui(() =>
        {
            Assert.Equal("开始插入", Cell(Dbopt, "J3"));
            Dbopt.Range["B5"].Resize[rows.GetLength(0), rows.GetLength(1)].Value = rows;
            Dbopt.Range["J3"].Select();
        });

        [Fact]
        public void InsertRecords()
        {
            Mysql("t26", "CREATE TABLE t26 (id INT, name VARCHAR(20))", "INSERT INTO t26 VALUES (1,'a')");
            Run(Host.Ribbon.InsertDt.PerformClick, "", DialogResult.OK);
            Assert.Equal("t26", Host.Ui(() => Cell(Dbopt, "E3")));
            Host.Messages.Clear();
            Paste(new object[,] { { 2, "b" }, { 3, null } });
            Assert.Contains("插入进度: 数据插入完毕！", Host.Messages);
            Assert.Equal("1a|2b|3", Col("SELECT CONCAT(id,COALESCE(name,'')) FROM t26 ORDER BY id"));

            string dir = Folder("t26.csv", "id,name\r\n1,a\r\n");
            Run(Host.Ribbon.InsertDt.PerformClick, "", DialogResult.OK);
            Paste(new object[,] { { 2, "b" } });
            Assert.Equal(new[] { "id,name", "1,a", "2,b" }, Lines(dir + "t26.csv"));
        }

        [Fact]
        public void ComputeField()
        {
            Mysql("t27", "CREATE TABLE t27 (id INT, q INT, p DOUBLE)", "INSERT INTO t27 VALUES (1,2,1.5),(2,4,0)");
            Run(Host.Ribbon.FieldCompute.PerformClick, "FieldCmpt", "CmptType", "字段与字段", "CmpFld", "q", "Oprt", "/", "Operand", "p", "NewField", "r", "!StartCmpt", "");
            Assert.Equal("1.3333|", Col("SELECT ROUND(r,4) FROM t27 ORDER BY id"));
            Run(Host.Ribbon.FieldCompute.PerformClick, "FieldCmpt", "CmptType", "字段与文本", "CmpFld", "id", "Oprt", "文本&字段", "Operand", "No.", "NewField", "code", "!StartCmpt", "");
            Assert.Equal("No.1|No.2", Col("SELECT code FROM t27 ORDER BY id"));

            string dir = Folder("t27.csv", "id,q\r\n1,3\r\n2,x\r\n");
            Run(Host.Ribbon.FieldCompute.PerformClick, "FieldCmpt", "CmptType", "字段与数字", "CmpFld", "q", "Oprt", "*", "Operand", "2.5", "NewField", "r", "!StartCmpt", "");
            Assert.Equal(new[] { "id,q,r", "1,3,7.5", "2,x," }, Lines(dir + "t27.csv"));
        }

        [Fact]
        public void TruncateField()
        {
            Mysql("t28", "CREATE TABLE t28 (id INT, name VARCHAR(20))", "INSERT INTO t28 VALUES (1,'abcdef')");
            Run(Host.Ribbon.FieldTruc.PerformClick, "FieldTrucate", "CmptType", "Left", "CmpFld", "name", "TrucPosit", "3", "NewField", "l3", "!StartTruc", "");
            Assert.Equal("abc", Col("SELECT l3 FROM t28"));

            // On a folder FIND() and Mid's start count from 1, and LEN() is each row's own, as on the database.
            string dir = Folder("t28.csv", "id,name\r\n1,AB-1234\r\n2,XY-56\r\n");
            Run(Host.Ribbon.FieldTruc.PerformClick, "FieldTrucate", "CmptType", "Mid", "CmpFld", "name", "TrucPosit", "4", "Leadpos", "LEN()-FIND(-)-1", "NewField", "m", "!StartTruc", "");
            Assert.Equal(new[] { "id,name,m", "1,AB-1234,123", "2,XY-56,5" }, Lines(dir + "t28.csv"));
            Select("t28.csv");
            Run(Host.Ribbon.FieldTruc.PerformClick, "FieldTrucate", "CmptType", "Left", "CmpFld", "name", "TrucPosit", "LEN()-1", "NewField", "l", "!StartTruc", "");
            Assert.Equal(new[] { "id,name,m,l", "1,AB-1234,123,AB-123", "2,XY-56,5,XY-5" }, Lines(dir + "t28.csv"));
            Select("t28.csv");   // a position that is a sum alone
            Run(Host.Ribbon.FieldTruc.PerformClick, "FieldTrucate", "CmptType", "Left", "CmpFld", "name", "TrucPosit", "1+1", "NewField", "l2", "!StartTruc", "");
            Assert.Equal(new[] { "AB", "XY" }, Lines(dir + "t28.csv").Skip(1).Select(l => l.Split(',')[4]));
            Select("t28.csv");   // 显示截取 shows the same on the sheet QueryTable
            Run(Host.Ribbon.FieldTruc.PerformClick, "FieldTrucate", "CmptType", "Right", "CmpFld", "name", "TrucPosit", "LEN()-FIND(-)", "DispTruc", "True", "!StartTruc", "");
            Assert.Equal("TrucRslt|1234|56", Host.Ui(() => string.Join("|", new[] { "A1", "A2", "A3" }.Select(a => Cell((Excel.Worksheet)(object)Host.Excel.ActiveWorkbook.Worksheets["QueryTable"], a)))));
        }

        // Harmless mistakes each form checks for, with their messages; nothing changes in the table.
        [Fact]
        public void Mistakes_GiveTheirMessages()
        {
            Mysql("t29", "CREATE TABLE t29 (id INT, name VARCHAR(20))", "INSERT INTO t29 VALUES (1,'a')");
            Host.Messages.Clear();
            Run(Host.Ribbon.DupFld.PerformClick, "DupField", DialogResult.OK, "FieldName", "x", "!button1", "");
            Run(Host.Ribbon.FolderPath.PerformClick, "FieldCombine", DialogResult.OK, "+SlctFields", "id", "NewField", "x", "!GetCombine", "");
            Run(Host.Ribbon.FieldCompute.PerformClick, "FieldCmpt", DialogResult.OK, "CmptType", "字段与数字", "CmpFld", "id", "Operand", "abc", "NewField", "x", "!StartCmpt", "");
            Run(Host.Ribbon.FieldTruc.PerformClick, "FieldTrucate", DialogResult.OK, "TrucPosit", "2", "NewField", "x", "!StartTruc", "");
            Run(Host.Ribbon.InsertDt.PerformClick, "", DialogResult.OK);
            Host.Ui(() => Dbopt.Range["J3"].Select());
            Host.Ui(() => { foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) if (f.Name.StartsWith("Field") || f.Name == "DupField" || f.Name == "TableFilter") f.Close(); });
            Assert.Equal(new[]
            {
                "字段提示: 请选择要复制的字段！",
                "选择字段: 请至少选择两个待合并的字段！",
                "数字: 请填写参与计算的数字！",
                "选择字段: 请选择待截取的字段！",
                "缺少数据: 请从B5向下黏贴要插入的数据！",
            }, Host.Messages.ToArray());
            Assert.Equal("id,name", string.Join(",", Db.Query(DB, "SELECT * FROM t29").Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName)));
        }
    }
}
