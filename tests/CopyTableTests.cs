using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Tests
{
    // 复制表 and 跨表操作: each job from its ribbon button on MariaDB (pv_copy, with pv_copy2 as the other
    // database and pv_copy_ora behind the Oracle stand-in) and on a folder of CSV files.
    public class CopyTableTests
    {
        const string DB = "pv_copy", DB2 = "pv_copy2", ORA = "pv_copy_ora";

        static Excel.Worksheet Dbopt => Host.Excel.ActiveWorkbook.Worksheets.Cast<Excel.Worksheet>().Single(s => s.Name == "DBOPT");

        static string A(int row) => PelnoVia.PblcDBOPT.GetString(Dbopt.Range["A" + row]);

        // 工作面板, then the table's row (or the rows from table to last) selected on DBOPT.
        static void Select(string table, string last = null) => Host.Ui(() =>
        {
            Host.Ribbon.MainPanel.PerformClick();
            Dbopt.Activate();
            int row = 2;
            while (!table.Equals(A(row))) Assert.True(++row < 300, table + " not listed");
            int end = row;
            while (last != null && !last.Equals(A(end))) Assert.True(++end < 300, last + " not listed");
            Dbopt.Range["A" + row + ":A" + end].Select();
        });

        static void Mysql(string table, params string[] sqls)
        {
            Db.Exec(DB2, "SELECT 1");
            Db.Exec(DB, new[] { "DROP TABLE IF EXISTS " + table, "DROP TABLE IF EXISTS " + table + "_dup" }.Concat(sqls).ToArray());
            Db.ConnectMysql(DB);
            Select(table);
        }

        static string Folder(params string[] fileCsv)
        {
            string dir = Path.Combine(Path.GetTempPath(), "pv_copy_" + Guid.NewGuid().ToString("N").Substring(0, 8)) + "/";
            Directory.CreateDirectory(dir);
            for (int i = 0; i < fileCsv.Length; i += 2) File.WriteAllText(dir + fileCsv[i], fileCsv[i + 1]);
            Db.ConnectFolder(dir);
            Select(fileCsv[0]);
            return dir;
        }

        // 配置 ▸ Oracle (the stand-in over MariaDB): saves the connection named after the schema.
        static void ConnectOracle(string schema) => Host.Ui(() =>
        {
            Host.Ribbon.Oracle2.PerformClick();
            Form f = Application.OpenForms["DBConnOracle3"];
            string[] v = { "OracleDrivers", "Oracle", "Server", "127.0.0.1", "Port", "3306", "DBQ", schema, "UID", "pelnovia", "PWD", "pelnovia", "AConnName", schema };
            for (int i = 0; i < v.Length; i += 2) Db.Set(f, v[i], v[i + 1]);
            Db.Click(f, "Confirm");
        });

        static string[] Lines(string path) => File.ReadAllLines(path).Where(l => l.Length > 0).ToArray();

        static string Col(string db, string sql) =>
            string.Join("|", Db.Query(db, sql).Rows.Cast<System.Data.DataRow>().Select(r => string.Join(",", r.ItemArray)));

        // Clicks the button and fills the form it opened: name=value pairs (a name "!x" clicks button x,
        // "+x" checks item x of a CheckedListBox).
        static void Run(RibbonControl button, string form, params string[] steps) => Host.Ui(() =>
        {
            button.GetType().GetMethod("PerformClick", Type.EmptyTypes).Invoke(button, null);
            if (form.Length == 0) return;
            Form f = Application.OpenForms[form];
            Assert.NotNull(f);
            for (int i = 0; i < steps.Length; i += 2)
            {
                Control c = f.Controls.Find(steps[i].TrimStart('!', '+'), true)[0];
                if (steps[i][0] == '!') ((Button)c).PerformClick();
                else if (steps[i][0] == '+') ((CheckedListBox)c).SetItemChecked(((CheckedListBox)c).Items.IndexOf(steps[i + 1]), true);
                else if (c is ComboBox cb && cb.DropDownStyle == ComboBoxStyle.DropDownList) cb.SelectedIndex = cb.FindStringExact(steps[i + 1]);
                else c.Text = steps[i + 1];
            }
        });

        [Fact]
        public void DupInDb()
        {
            Mysql("t29", "CREATE TABLE t29 (id INT PRIMARY KEY, name VARCHAR(9))", "INSERT INTO t29 VALUES (1,'a'),(2,'b')");
            Run(Host.Ribbon.DupINDB, "");
            Assert.Equal("1,a|2,b", Col(DB, "SELECT * FROM t29_dup ORDER BY id"));
            Assert.Contains("t29_dup", Host.Ui(() => Enumerable.Range(2, 50).Select(A).ToList()));

            Db.Exec(ORA, "DROP TABLE IF EXISTS T29", "DROP TABLE IF EXISTS T29_DUP", "CREATE TABLE T29 (ID INT, NAME VARCHAR(9))", "INSERT INTO T29 VALUES (7,'o')",
                "CREATE OR REPLACE VIEW USER_TABLES AS SELECT TABLE_NAME FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE() AND TABLE_TYPE = 'BASE TABLE'");
            ConnectOracle(ORA);
            Select("T29");
            Run(Host.Ribbon.DupINDB, "");
            Assert.Equal("7,o", Col(ORA, "SELECT * FROM T29_DUP"));

            string dir = Folder("t29.csv", "id,name\r\n1,a\r\n");
            Run(Host.Ribbon.DupINDB, "");
            Assert.Equal(new[] { "id,name", "1,a" }, Lines(dir + "t29_dup.csv"));
        }

        [Fact]
        public void BetweenDbAndServers()
        {
            Db.Exec(DB2, "DROP TABLE IF EXISTS t30", "DROP TABLE IF EXISTS t30s");
            Db.ConnectMysql(DB2);   // saves the connection pv_copy2 for 跨服务器
            Mysql("t30", "CREATE TABLE t30 (id INT, v DECIMAL(8,2), d DATE)", "INSERT INTO t30 VALUES (1,2.50,'2024-01-02'),(2,NULL,NULL)");
            Run(Host.Ribbon.BetweenDB, "DBCopy2", "Target", DB2, "!CopyTB", "");
            Assert.Equal("1,2.50,2024-01-02|2,,", Col(DB2, "SELECT id, v, DATE_FORMAT(d, '%Y-%m-%d') FROM t30 ORDER BY id"));

            Select("t30");
            Run(Host.Ribbon.BetweenService, "DBCopy2", "Target", DB2, "NewTableName", "t30s", "!CopyTB", "");
            Assert.Equal("1,2.50,2024-01-02|2,,", Col(DB2, "SELECT id, v, DATE_FORMAT(d, '%Y-%m-%d') FROM t30s ORDER BY id"));
            Assert.Equal("decimal(8,2)", Col(DB2, "SELECT COLUMN_TYPE FROM information_schema.COLUMNS WHERE TABLE_SCHEMA='pv_copy2' AND TABLE_NAME='t30s' AND COLUMN_NAME='v'"));

            string dir = Folder("t30.csv", "id\r\n5\r\n");
            string other = dir + "other/";
            Directory.CreateDirectory(other);
            Run(Host.Ribbon.BetweenDB, "DBCopy2", "Target", other, "!CopyTB", "");
            Assert.Equal(new[] { "id", "5" }, Lines(other + "t30.csv"));
        }

        [Fact]
        public void CrossDataSource()
        {
            Db.Exec(ORA, "DROP TABLE IF EXISTS T31");
            ConnectOracle(ORA);
            Mysql("t31", "CREATE TABLE t31 (id INT, name VARCHAR(20), amount DOUBLE)", "INSERT INTO t31 VALUES (1,'张三',1.5),(2,NULL,NULL)");
            string dir = Path.Combine(Path.GetTempPath(), "pv_copy_" + Guid.NewGuid().ToString("N").Substring(0, 8)) + "/";
            Directory.CreateDirectory(dir);
            Run(Host.Ribbon.CrossDataSource, "DBCopyCrossType", "DstType", "FolderPath", "DstConn", dir, "!CopyTB", "");
            Assert.Equal(new[] { "id,name,amount", "1,张三,1.5", "2,," }, Lines(dir + "t31.csv"));
            Host.Messages.Clear();
            Run(Host.Ribbon.CrossDataSource, "DBCopyCrossType", "DstType", "Oracle", "DstConn", ORA, "!CopyTB", "");
            Assert.Equal(new[] { "跨数据源: 已复制1个表：T31" }, Host.Messages.ToArray());
            Assert.Equal("1,张三,1.5|2,,", Col(ORA, "SELECT ID, NAME, AMOUNT FROM T31 ORDER BY ID"));
        }

        [Fact]
        public void FieldMatch()
        {
            Db.Exec(DB, "DROP TABLE IF EXISTS c32", "CREATE TABLE c32 (cid INT, city VARCHAR(9))", "INSERT INTO c32 VALUES (1,'京'),(2,'沪')");
            Mysql("p32", "CREATE TABLE p32 (id INT, cid INT)", "INSERT INTO p32 VALUES (1,2),(2,1),(3,9)");
            Run(Host.Ribbon.FieldMatch, "FieldsMatch", "TargetTB", "p32", "SourceTB", "c32", "TargetKey", "cid", "SourceKey", "cid", "!AddCondition", "",
                "MatchField", "city", "!Match", "");
            Run(Host.Ribbon.FieldMatch, "FieldsMatch", "TargetTB", "p32", "SourceTB", "c32", "TargetKey", "cid", "SourceKey", "cid", "!AddCondition", "",
                "NewField", "found", "!Match", "");
            Assert.Equal("1,沪,1|2,京,1|3,,0", Col(DB, "SELECT id, city, found FROM p32 ORDER BY id"));

            string dir = Folder("p32.csv", "id,cid\r\n1,2\r\n3,9\r\n", "c32.csv", "cid,city\r\n1,京\r\n2,沪\r\n");
            Run(Host.Ribbon.FieldMatch, "FieldsMatch", "TargetTB", "p32.csv", "SourceTB", "c32.csv", "TargetKey", "cid", "SourceKey", "cid", "!AddCondition", "",
                "MatchField", "city", "!Match", "");
            Assert.Equal(new[] { "id,cid,city", "1,2,沪", "3,9," }, Lines(dir + "p32.csv"));
        }

        [Fact]
        public void TableMerge()
        {
            Db.Exec(DB, "DROP TABLE IF EXISTS t33b", "CREATE TABLE t33b (id INT, name VARCHAR(9))", "INSERT INTO t33b VALUES (3,'c')");
            Mysql("t33a", "CREATE TABLE t33a (id INT, name VARCHAR(9))", "INSERT INTO t33a VALUES (1,'a'),(2,'b')");
            Select("t33a", "t33b");
            Run(Host.Ribbon.TableMerge, "");
            string merged = Host.Ui(() => A(2));
            Assert.StartsWith("combined_", merged);
            Assert.Equal("1,a|2,b|3,c", Col(DB, "SELECT * FROM " + merged + " ORDER BY id"));
            Db.Exec(DB, "DROP TABLE " + merged);

            // t33c.csv starts with a UTF-8 byte-order mark, which is not copied with its header.
            string dir = Folder("t33a.csv", "id,name\r\n1,a\r\n", "t33b.csv", "id,name\r\n3,c\r\n", "t33c.csv", "\uFEFFid,name\r\n4,d\r\n");
            Select("t33a.csv", "t33c.csv");
            Run(Host.Ribbon.TableMerge, "");
            merged = Host.Ui(() => A(2));
            Assert.Equal(new[] { "id,name", "1,a", "3,c", "4,d" }, Lines(dir + merged));
        }

        [Fact]
        public void TableJoin()
        {
            Db.Exec(DB, "DROP TABLE IF EXISTS s34", "DROP TABLE IF EXISTS j34", "CREATE TABLE s34 (id INT, score INT)", "INSERT INTO s34 VALUES (1,90),(1,80),(3,70)");
            Mysql("t34", "CREATE TABLE t34 (id INT, name VARCHAR(9))", "INSERT INTO t34 VALUES (1,'a'),(2,'b')");
            Run(Host.Ribbon.TBCombine, "TBJoin", "RightTB", "s34", "LeftKey", "id", "RightKey", "id", "!AddCondition", "", "NewTableName", "j34", "!Join", "");
            Assert.Equal("1,a,1,80|1,a,1,90", Col(DB, "SELECT id, name, id_1, score FROM j34 ORDER BY score"));

            string dir = Folder("t34.csv", "id,name\r\n1,a\r\n2,b\r\n", "s34.csv", "id,score\r\n2,60\r\n");
            Run(Host.Ribbon.TBCombine, "TBJoin", "RightTB", "s34.csv", "LeftKey", "id", "RightKey", "id", "!AddCondition", "", "NewTableName", "j34", "!Join", "");
            Assert.Equal(new[] { "id,name,id_1,score", "2,b,2,60" }, Lines(dir + "j34.csv"));
        }

        // Mistakes the forms check for: a copy whose name is taken, and a match without a condition.
        [Fact]
        public void Mistakes()
        {
            Mysql("t35", "CREATE TABLE t35 (id INT)", "CREATE TABLE t35_dup (id INT)");
            Host.Messages.Clear();
            Run(Host.Ribbon.DupINDB, "");
            Run(Host.Ribbon.FieldMatch, "FieldsMatch", "TargetTB", "t35", "SourceTB", "t35_dup", "!Match", "");
            Host.Ui(() => Application.OpenForms["FieldsMatch"].Close());
            Assert.Equal(new[] { "表已存在: 数据库中已存在表t35_dup", "匹配条件: 请添加匹配条件" }, Host.Messages.ToArray());
        }
    }
}
