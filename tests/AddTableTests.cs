using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Tests
{
    // 向库增加表 group: 创建新表, 选取字段, 选取记录, 复制表结构, 导入数据.
    public class AddTableTests
    {
        const string D = "pv_addtb";

        static void Reset(params string[] sqls)
        {
            Db.Exec(D, "DROP TABLE IF EXISTS nt1, pick_f, pick_r, src_s, imp, src");
            Db.Exec(D, "CREATE TABLE src (id INT, name VARCHAR(20), city VARCHAR(20))",
                "INSERT INTO src VALUES (1,'张三','北京'),(2,'李四','上海'),(3,'王五','北京'),(4,'赵六','广州')");
            Db.Exec(D, sqls);
            Db.ConnectMysql(D);
            Host.Ui(() => Host.Ribbon.MainPanel.PerformClick());
        }

        static Excel.Worksheet Dbopt => Host.Excel.ActiveWorkbook.Worksheets.Cast<Excel.Worksheet>().First(w => w.Name == "DBOPT");

        static string Cell(string address) { object v = Dbopt.Range[address].Value; return Convert.ToString(v); }

        static void Put(params string[] addressValues)
        {
            for (int i = 0; i + 1 < addressValues.Length; i += 2) Dbopt.Range[addressValues[i]].Value = addressValues[i + 1];
        }

        // Selects the DBOPT row of the table, as a user clicks it.
        static void SelectTable(string name)
        {
            for (int r = 2; r < 200; r++)
                if (Cell("A" + r) == name) { Dbopt.Range["A" + r].Select(); return; }
            throw new Exception(name + " not listed on DBOPT");
        }

        static Form Open(string name) => Application.OpenForms[name];
        static T Ctl<T>(Control f, string name) where T : Control => (T)f.Controls.Find(name, true)[0];

        static void UserClick(Control c) =>
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });

        static string Cols(string tb) => string.Join(",", Db.Query(D, "SELECT COLUMN_NAME, COLUMN_TYPE, IS_NULLABLE FROM information_schema.COLUMNS WHERE TABLE_SCHEMA='" + D + "' AND TABLE_NAME='" + tb + "' ORDER BY ORDINAL_POSITION")
            .Rows.Cast<System.Data.DataRow>().Select(r => r[0] + " " + r[1] + " " + r[2]));

        [Fact]
        public void NewTableFromTemplate()
        {
            Reset();
            Host.Ui(() =>
            {
                Host.Ribbon.NewATB.PerformClick();
                Put("D3", "nt1", "C5", "id", "D5", "INT", "E5", "FALSE", "C6", "名称", "D6", "VARCHAR(50)");
                Dbopt.Range["C20"].Select();
            });
            Assert.Equal("id int(11) NO,名称 varchar(50) YES", Cols("nt1"));
            Assert.Equal("nt1", Host.Ui(() => Cell("A2")));
        }

        [Fact]
        public void PickFields()
        {
            Reset();
            Host.Ui(() =>
            {
                SelectTable("src");
                Host.Ribbon.GetFields.PerformClick();
                var f = Open("FieldSlct");
                var lb = Ctl<ListBox>(f, "Fields");
                lb.SetSelected(lb.Items.IndexOf("id"), true);
                lb.SetSelected(lb.Items.IndexOf("city"), true);
                Db.Set(f, "NewTableName", "pick_f");
                Db.Click(f, "NewTable");
            });
            Assert.Equal("id int(11) YES,city varchar(20) YES", Cols("pick_f"));
            Assert.Equal(4L, Db.Query(D, "SELECT COUNT(*) FROM pick_f").Rows[0][0]);
        }

        [Fact]
        public void PickRecords()
        {
            Reset();
            Host.Ui(() =>
            {
                SelectTable("src");
                Host.Ribbon.GetRecords.PerformClick();
                var f = Open("GetRecordst");
                Ctl<ComboBox>(f, "Fields").SelectedItem = "city";
                Ctl<ComboBox>(f, "Condition").SelectedItem = "等于";
                Ctl<ComboBox>(f, "Values").Text = "北京";
                Ctl<ComboBox>(f, "Combination").SelectedItem = "OR";
                Db.Click(f, "AddRule");
                var row = Ctl<TableLayoutPanel>(f, "tableLayoutPanel").Controls.Cast<Control>().Skip(6).ToList();
                ((ComboBox)row[1]).SelectedItem = "id";
                ((ComboBox)row[2]).SelectedItem = "大于";
                row[3].Text = "3";
                Db.Set(f, "NewTableName", "pick_r");
                Db.Click(f, "NewTable");
            });
            Assert.Equal("1,3,4", string.Join(",", Db.Query(D, "SELECT id FROM pick_r ORDER BY id").Rows.Cast<System.Data.DataRow>().Select(r => r[0])));
            Assert.Equal("pick_r", Host.Ui(() => Cell("A2")));
        }

        [Fact]
        public void CopyStructure()
        {
            Reset();
            Host.Ui(() =>
            {
                SelectTable("src");
                Host.Excel.HostInputBoxAnswers.Enqueue("src_s");
                Host.Ribbon.DupStruct.PerformClick();
            });
            Assert.Equal(Cols("src"), Cols("src_s"));
            Assert.Equal(0L, Db.Query(D, "SELECT COUNT(*) FROM src_s").Rows[0][0]);
        }

        [Fact]
        public void ImportCsvWithMapping()
        {
            Reset("CREATE TABLE imp (id INT, nm VARCHAR(20), amt DECIMAL(10,2))");
            string csv = Path.Combine(Path.GetTempPath(), "pv_addtb_imp.csv");
            File.WriteAllText(csv, "编号,name,AMT,extra\r\n1,甲,2.5,x\r\n2,乙,,y\r\n");
            Host.Messages.Clear();
            Host.Ui(() =>
            {
                SelectTable("imp");
                Host.Ribbon.ImportDt.PerformClick();
                var f = Open("LoadDataToDB");
                Db.Set(f, "FilePath", csv);
                var db = Ctl<ListBox>(f, "AllFieldsDB");
                Assert.Equal(new object[] { "", "", "amt", "" }, db.Items.Cast<object>().ToArray());
                foreach (var (pos, fld) in new[] { (0, "id"), (1, "nm") })
                {
                    db.SelectedIndex = pos;
                    UserClick(db);
                    Ctl<ComboBox>(Open("FieldsList"), "AllFlds").SelectedItem = fld;
                }
                Db.Click(f, "BeginLoad");
                f.Close();
            });
            Assert.Equal("1 甲 2.50|2 乙 ", string.Join("|", Db.Query(D, "SELECT id, nm, amt FROM imp ORDER BY id").Rows.Cast<System.Data.DataRow>().Select(r => r[0] + " " + r[1] + " " + r[2])));
            Assert.Contains("导入完毕: 数据导入完毕！共导入2条记录", Host.Messages);
        }

        [Fact]
        public void FolderJobs()
        {
            string dir = Path.Combine(Path.GetTempPath(), "pv_addtb_folder");
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "f.csv"), "id,city\r\n1,北京\r\n2,上海\r\n3,北京\r\n");
            File.WriteAllText(Path.Combine(dir, "in.txt"), "B,c,A\r\n2,x,1\r\n,y,5\r\n");
            Db.ConnectFolder(dir);
            Host.Ui(() =>
            {
                Host.Ribbon.MainPanel.PerformClick();
                Host.Ribbon.NewATB.PerformClick();
                Put("C4", "nf", "C6", "a", "C7", "b");
                Dbopt.Range["C20"].Select();

                Host.Ribbon.MainPanel.PerformClick();
                SelectTable("f.csv");
                Host.Ribbon.GetRecords.PerformClick();
                var f = Open("GetRecordst");
                Ctl<ComboBox>(f, "Fields").SelectedItem = "city";
                Ctl<ComboBox>(f, "Condition").SelectedItem = "等于";
                Ctl<ComboBox>(f, "Values").Text = "北京";
                Db.Set(f, "NewTableName", "fr");
                Db.Click(f, "NewTable");

                SelectTable("fr.csv");
                Host.Excel.HostInputBoxAnswers.Enqueue("fs");
                Host.Ribbon.DupStruct.PerformClick();

                Host.Ribbon.MainPanel.PerformClick();
                SelectTable("nf.csv");
                Host.Ribbon.ImportDt.PerformClick();
                var l = Open("LoadDataToDB");
                Db.Set(l, "FilePath", Path.Combine(dir, "in.txt"));
                Db.Click(l, "BeginLoad");
                l.Close();
            });
            Assert.Equal("a,b\r\n1,2\r\n5,\r\n", File.ReadAllText(Path.Combine(dir, "nf.csv")));
            Assert.Equal("id,city\r\n1,北京\r\n3,北京\r\n", File.ReadAllText(Path.Combine(dir, "fr.csv")));
            Assert.Equal("id,city\r\n", File.ReadAllText(Path.Combine(dir, "fs.csv")));
        }

        [Fact]
        public void MistakesAreReported()
        {
            Reset();
            Host.Messages.Clear();
            Host.Ui(() =>
            {
                Host.Ribbon.NewATB.PerformClick();
                Put("D3", "nt1", "C5", "a-b", "D5", "INT");
                Dbopt.Range["C20"].Select();

                Host.Ribbon.MainPanel.PerformClick();
                SelectTable("src");
                Host.Excel.HostInputBoxAnswers.Enqueue("src");
                Host.Ribbon.DupStruct.PerformClick();

                SelectTable("src");
                Host.Ribbon.GetRecords.PerformClick();
                var f = Open("GetRecordst");
                Ctl<CheckBox>(f, "rightComma").Checked = true;
                Db.Click(f, "NewTable");
                f.Close();
            });
            Assert.Equal(new[] { "字段不规范: 字段只可以输入汉字字母数字或下划线！", "表已存在: 数据库中已存在表src", "括号对称: 括号不对称" }, Host.Messages);
            Assert.Equal("", Cols("nt1"));
        }
    }
}
