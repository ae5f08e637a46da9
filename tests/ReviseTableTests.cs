using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PelnoVia;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Tests
{
    // The 修改表 group: each test connects, lists the tables on DBOPT (工作面板), selects the table's row,
    // clicks the ribbon button, fills the form that opens and checks the database or the CSV file.
    public class ReviseTableTests
    {
        const string D = "pv_revise";

        static string NewFolder(params string[] fileAndText)
        {
            string dir = Path.Combine(Path.GetTempPath(), "pv_revise_" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(dir);
            for (int i = 0; i + 1 < fileAndText.Length; i += 2)
                File.WriteAllText(Path.Combine(dir, fileAndText[i]), fileAndText[i + 1]);
            return dir;
        }

        // 工作面板, then the table's row on DBOPT is selected.
        static void SelectTable(string tb)
        {
            Host.Ui(() =>
            {
                Host.Ribbon.MainPanel.PerformClick();
                int row = Enumerable.Range(2, 200).First(r => A(r) == tb);
                Dbopt().Range["A" + row].Select();
            });
        }

        static Excel.Worksheet Dbopt() => (Excel.Worksheet)(object)Host.Excel.ActiveWorkbook.Worksheets["DBOPT"];
        static string A(int row) => Convert.ToString((object)Dbopt().Range["A" + row].Value2);

        static T Open<T>(Action click) where T : Form
        {
            Host.Ui(click);
            return Host.Forms<T>().Last();
        }

        static Control Find(Form f, string name) => f.Controls.Find(name, true)[0];
        static void Pick(Form f, string name, string item) => ((ComboBox)Find(f, name)).SelectedItem = item;
        static void Click(Form f, string name) => Host.Ui(() => ((Button)Find(f, name)).PerformClick());
        static string Rows(string sql) => string.Join(";", Db.Query(D, sql).Rows.Cast<System.Data.DataRow>().Select(r => string.Join(",", r.ItemArray)));

        [Fact]
        public void RenameTable_MysqlAndFolder()
        {
            Db.Exec(D, "DROP TABLE IF EXISTS rn_old", "DROP TABLE IF EXISTS rn_new", "CREATE TABLE rn_old (id INT)", "INSERT INTO rn_old VALUES (7)");
            Db.ConnectMysql(D);
            SelectTable("rn_old");
            Host.Excel.HostInputBoxAnswers.Enqueue("rn_new");
            Host.Ui(() => Host.Ribbon.ReNameTB.PerformClick());
            Assert.Equal("7", Rows("SELECT * FROM rn_new"));
            Assert.Equal(0, Db.Query(D, "SHOW TABLES LIKE 'rn_old'").Rows.Count);
            Assert.Equal("rn_new", Host.Ui(() => A(2)));

            string dir = NewFolder("a.csv", "x\r\n1\r\n");
            Db.ConnectFolder(dir);
            SelectTable("a.csv");
            Host.Excel.HostInputBoxAnswers.Enqueue("b");
            Host.Ui(() => Host.Ribbon.ReNameTB.PerformClick());
            Assert.Equal("x\r\n1\r\n", File.ReadAllText(Path.Combine(dir, "b.csv")));
            Assert.False(File.Exists(Path.Combine(dir, "a.csv")));
        }

        [Fact]
        public void AlterFields_RenamesRetypesAndRefusesEmptyName()
        {
            Db.Exec(D, "DROP TABLE IF EXISTS af_t", "CREATE TABLE af_t (id INT, nm VARCHAR(10))", "INSERT INTO af_t VALUES (1,'ab')");
            Db.ConnectMysql(D);
            SelectTable("af_t");
            var f = Open<AlterFields>(() => Host.Ribbon.ReviseField.PerformClick());
            var grid = (DataGridView)Find(f, "FieldsGrid");
            Host.Ui(() => grid.Rows[1].Cells["NewName"].Value = "");
            Click(f, "BeginAlter");
            Assert.Contains("填写字段名: 字段 nm 的新字段名不能为空", Host.Messages);
            Host.Ui(() => { grid.Rows[1].Cells["NewName"].Value = "name"; grid.Rows[1].Cells["DataType"].Value = "VARCHAR(30)"; grid.Rows[1].Cells["AllowNull"].Value = false; });
            Click(f, "BeginAlter");
            Assert.Equal("name,varchar(30),NO", Rows("SELECT COLUMN_NAME, COLUMN_TYPE, IS_NULLABLE FROM information_schema.COLUMNS WHERE TABLE_SCHEMA='pv_revise' AND TABLE_NAME='af_t' AND ORDINAL_POSITION=2"));
            Assert.Equal("1,ab", Rows("SELECT id, name FROM af_t"));

            string dir = NewFolder("f.csv", "a,b\r\n1,2\r\n");
            Db.ConnectFolder(dir);
            SelectTable("f.csv");
            f = Open<AlterFields>(() => Host.Ribbon.ReviseField.PerformClick());
            Host.Ui(() => ((DataGridView)Find(f, "FieldsGrid")).Rows[0].Cells["NewName"].Value = "c");
            Click(f, "BeginAlter");
            Assert.Equal("c,b\r\n1,2\r\n", File.ReadAllText(Path.Combine(dir, "f.csv")));
        }

        [Fact]
        public void Sort_MysqlAndFolder()
        {
            Db.Exec(D, "DROP TABLE IF EXISTS st_t", "CREATE TABLE st_t (k VARCHAR(5), n INT)", "INSERT INTO st_t VALUES ('a',2),('b',10),('c',1)");
            Db.ConnectMysql(D);
            SelectTable("st_t");
            var f = Open<FieldSort>(() => Host.Ribbon.Sort.PerformClick());
            Click(f, "BeginSort");
            Assert.Contains("选择字段: 请至少选择一个排序字段", Host.Messages);
            Host.Ui(() => { Pick(f, "Field1", "n"); Pick(f, "Order1", "降序"); });
            Click(f, "BeginSort");
            Assert.Equal("b,10;a,2;c,1", Rows("SELECT * FROM st_t"));

            string dir = NewFolder("s.csv", "k,n\r\na,2\r\nb,10\r\nc,1\r\n");
            Db.ConnectFolder(dir);
            SelectTable("s.csv");
            f = Open<FieldSort>(() => Host.Ribbon.Sort.PerformClick());
            Host.Ui(() => Pick(f, "Field1", "n"));
            Click(f, "BeginSort");
            Assert.Equal("k,n\r\nc,1\r\na,2\r\nb,10\r\n", File.ReadAllText(Path.Combine(dir, "s.csv")));
        }

        [Fact]
        public void ReviseRecord_UpdatesMatchingRecords()
        {
            Db.Exec(D, "DROP TABLE IF EXISTS rr_t", "CREATE TABLE rr_t (nm VARCHAR(5), score INT, grade VARCHAR(5))", "INSERT INTO rr_t VALUES ('a',90,''),('b',70,''),('c',85,'')");
            Db.ConnectMysql(D);
            SelectTable("rr_t");
            var f = Open<ReviseRecord>(() => Host.Ribbon.ReviseRecord.PerformClick());
            Click(f, "BeginRevise");
            Assert.Contains("选择字段: 请选择待修改的字段", Host.Messages);
            Host.Ui(() => { Pick(f, "ReviseField", "grade"); Find(f, "NewValue").Text = "A'1"; Pick(f, "Fields", "score"); Pick(f, "Condition", "大于或等于"); Find(f, "Values").Text = "80"; });
            Click(f, "BeginRevise");
            Assert.Equal("a,A'1;b,;c,A'1", Rows("SELECT nm, grade FROM rr_t ORDER BY nm"));

            string dir = NewFolder("r.csv", "nm,score,grade\r\na,90,\r\nb,70,\r\nc,85,\r\n");
            Db.ConnectFolder(dir);
            SelectTable("r.csv");
            f = Open<ReviseRecord>(() => Host.Ribbon.ReviseRecord.PerformClick());
            Host.Ui(() => { Pick(f, "ReviseField", "grade"); Find(f, "NewValue").Text = "A"; Pick(f, "Fields", "score"); Pick(f, "Condition", "大于"); Find(f, "Values").Text = "80"; });
            Host.Reply = DialogResult.Yes;
            try { Click(f, "BeginRevise"); } finally { Host.Reply = DialogResult.OK; }
            Assert.Equal("nm,score,grade\r\na,90,A\r\nb,70,\r\nc,85,A\r\n", File.ReadAllText(Path.Combine(dir, "r.csv")));
        }

        [Fact]
        public void ReplaceChars_MysqlAndFolder()
        {
            Db.Exec(D, "DROP TABLE IF EXISTS rc_t", "CREATE TABLE rc_t (id INT, tel VARCHAR(20))", "INSERT INTO rc_t VALUES (1,'\"138\"'),(2,'\"139\"')");
            Db.ConnectMysql(D);
            SelectTable("rc_t");
            var f = Open<GetDataCleared>(() => Host.Ribbon.ReplaceChars.PerformClick());
            Assert.Equal("rc_t", Host.Ui(() => Find(f, "TBToClea").Text));
            Host.Ui(() => ((ListBox)Find(f, "FieldsToClear")).SetSelected(1, true));
            Click(f, "BeginToClear");
            Assert.Equal("1,138;2,139", Rows("SELECT * FROM rc_t ORDER BY id"));

            // Only the chosen column changes, not el, whose name ends tel's.
            string dir = NewFolder("c.csv", "id,tel,el\r\n1,13-8,a-b\r\n2,13-9,c-d\r\n");
            Db.ConnectFolder(dir);
            SelectTable("c.csv");
            f = Open<GetDataCleared>(() => Host.Ribbon.ReplaceChars.PerformClick());
            Host.Ui(() => { ((ListBox)Find(f, "FieldsToClear")).SetSelected(1, true); Find(f, "SelfDefine").Text = "-"; });
            Host.Reply = DialogResult.Yes;
            try { Click(f, "BeginToClear"); } finally { Host.Reply = DialogResult.OK; }
            Assert.Equal("id,tel,el\r\n1,138,a-b\r\n2,139,c-d\r\n", File.ReadAllText(Path.Combine(dir, "c.csv")));
        }

        [Fact]
        public void EditTable_FirstPageAndJson_Mysql()
        {
            Db.Exec(D, "DROP TABLE IF EXISTS et_t", "CREATE TABLE et_t (id INT, nm VARCHAR(10))", "INSERT INTO et_t VALUES (1,'a'),(2,'b')");
            Db.ConnectMysql(D);
            SelectTable("et_t");
            var f = Open<EditTable>(() => Host.Ribbon.FirstPage.PerformClick());
            Host.Ui(() => { var dt = (System.Data.DataTable)((DataGridView)Find(f, "EditGrid")).DataSource; dt.Rows[0]["nm"] = "x"; dt.Rows[1].Delete(); dt.Rows.Add(3, "c"); });
            Click(f, "SaveTB");
            Assert.Equal("1,x;3,c", Rows("SELECT * FROM et_t ORDER BY id"));
            Host.Ui(() => f.Close());

            SelectTable("et_t");
            f = Open<EditTable>(() => Host.Ribbon.JsonEdit.PerformClick());
            Host.Ui(() => Find(f, "EditBox").Text = "[{\"id\":1,\"nm\":\"y\"},{\"id\":3,\"nm\":\"c\"},{\"id\":4,\"nm\":null}]");
            Click(f, "SaveTB");
            Host.Ui(() => f.Close());
            Assert.Equal("1,y;3,c;4,", Rows("SELECT * FROM et_t ORDER BY id"));
        }

        [Fact]
        public void EditTable_FirstPageAndJson_Folder()
        {
            string dir = NewFolder("e.csv", "id,nm\r\n1,a\r\n2,b\r\n");
            Db.ConnectFolder(dir);
            SelectTable("e.csv");
            var f = Open<EditTable>(() => Host.Ribbon.FirstPage.PerformClick());
            Assert.Equal("id,nm", f.flds);
            Host.Ui(() => Find(f, "EditBox").Text = "id,nm\r\n1,a\r\n2,z");
            Click(f, "SaveTB");
            Host.Ui(() => f.Close());
            Assert.Equal("id,nm\r\n1,a\r\n2,z\r\n", File.ReadAllText(Path.Combine(dir, "e.csv")));

            SelectTable("e.csv");
            f = Open<EditTable>(() => Host.Ribbon.JsonEdit.PerformClick());
            Assert.Contains("\"nm\": \"z\"", Host.Ui(() => Find(f, "EditBox").Text));
            Host.Ui(() => Find(f, "EditBox").Text = "[{\"id\":\"1\",\"nm\":\"a,b\"}]");
            Click(f, "SaveTB");
            Host.Ui(() => f.Close());
            Assert.Equal("id,nm\r\n1,\"a,b\"\r\n", File.ReadAllText(Path.Combine(dir, "e.csv")));

            // 拆分文件 from the editor: a page range outside the loaded pages is refused.
            SelectTable("e.csv");
            f = Open<EditTable>(() => Host.Ribbon.FirstPage.PerformClick());
            Click(f, "SplitFile");
            var split = Host.Forms<FileSplit>().Single();
            Host.Messages.Clear();
            Host.Ui(() => { Find(split, "startPg").Text = "0"; Find(split, "endPg").Text = "1"; });
            Click(split, "BeginSplit");
            Assert.Equal(new[] { "填写页数: 页数应在1到1之间" }, Host.Messages);
            Host.Ui(() => { split.Close(); f.Close(); });
        }
    }
}
