using System;
using System.Linq;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using PelnoVia;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Tests
{
    // The database pv_panel with two tables, made for these tests and dropped after them.
    public class PanelDb : IDisposable
    {
        public const string Name = "pv_panel";

        public PanelDb()
        {
            Db.Exec(Name,
                "DROP TABLE IF EXISTS pv_cities",
                "DROP TABLE IF EXISTS pv_people",
                "CREATE TABLE pv_people (id INT, name VARCHAR(20), city VARCHAR(20))",
                "INSERT INTO pv_people VALUES (1,'Ann','Beijing'),(2,'Bob','Shanghai'),(3,'Cai','Beijing'),(4,'Dan','Wuhan')",
                "CREATE TABLE pv_cities (city VARCHAR(20), people INT)",
                "INSERT INTO pv_cities VALUES ('Beijing',2),('Shanghai',1)");
        }

        public void Dispose()
        {
            using (var cnn = new MySqlConnection(Db.Server))
            {
                cnn.Open();
                new MySqlCommand("DROP DATABASE IF EXISTS " + Name, cnn).ExecuteNonQuery();
            }
        }
    }

    // The work panel DBOPT, its toolbar, the "more" menu and the record filter, through the
    // ribbon clicks and cell selections a user makes after connecting (配置 ▸ Mysql) to pv_panel.
    public class WorkPanelTests : IClassFixture<PanelDb>, IDisposable
    {
        public WorkPanelTests()
        {
            // 配置 ▸ Mysql, unless the add-in is connected to pv_panel already.
            if (!Host.Ui(() => PblcVar.ComputeType == "Mysql" && (ConfigMethod.GetAppsetting("MysqlConnStr") ?? "").Contains("Database=" + PanelDb.Name + ";")))
                Db.ConnectMysql(PanelDb.Name);
            Host.Ui(() => Host.Ribbon.MainPanel.PerformClick());
            Host.Messages.Clear();
        }

        public void Dispose()
        {
            Host.Ui(() =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f is TableFilter || f is ExcuteSql || f is MoreF || f is TBFilter).ToList())
                    f.Close();
            });
        }

        static Excel.Worksheet Sheet(string name) =>
            Host.Excel.ActiveWorkbook.Worksheets.Cast<Excel.Worksheet>().Single(s => s.Name == name);

        static string ActiveSheetName() => Host.Ui(() => Host.Excel.ActiveCell.Worksheet.Name);

        static string Cell(string sheet, string address) => Host.Ui(() => PblcDBOPT.GetString(Sheet(sheet).Range[address]));

        static string[] ColumnA(string sheet, int from, int to) =>
            Enumerable.Range(from, to - from + 1).Select(r => Cell(sheet, "A" + r)).ToArray();

        // A cell selected on DBOPT, as a user clicks it.
        static void Select(string address)
        {
            Host.Ui(() =>
            {
                Excel.Worksheet dbopt = Sheet("DBOPT");
                dbopt.Activate();
                dbopt.Range[address].Select();
            });
        }

        static T Open<T>() where T : Form => Host.Forms<T>().Single();

        [Fact]
        public void MainPanelListsTheTables()
        {
            Assert.Equal("DBOPT", ActiveSheetName());
            Assert.True(Host.Ui(() => DBOPTEvents.TestDBOPT(Sheet("DBOPT"))));
            Assert.Equal(new[] { "pv_cities", "pv_people", "" }, ColumnA("DBOPT", 2, 4));

            // The panel's events are attached: selecting a table row writes its options (from another cell, as
            // selecting the cell already selected is no change).
            Select("H2");
            Select("A3");
            Assert.Equal("更多…", Cell("DBOPT", "B3"));
            Assert.Equal("查看前1000行", Cell("DBOPT", "C3"));

            // Selecting the whole sheet (more cells than an int holds) is a multi-cell selection too.
            Select("A:XFD");
            Assert.Equal("更多…", Cell("DBOPT", "B3"));
        }

        [Fact]
        public void C1FiltersTheTableList()
        {
            Select("C1");
            var filter = Open<TableFilter>();
            Host.Ui(() =>
            {
                Db.Set(filter, "FilterText", "PEOPLE");
                Db.Click(filter, "Filter");
            });
            Assert.Equal(new[] { "pv_people", "" }, ColumnA("DBOPT", 2, 3));
            Assert.Empty(Host.Forms<TableFilter>());
            Assert.Equal("PEOPLE", Host.Ui(() => ConfigMethod.GetAppsetting("FilterStr")));

            // A1 lists all tables again.
            Select("A1");
            Assert.Equal(new[] { "pv_cities", "pv_people" }, ColumnA("DBOPT", 2, 3));
        }

        [Fact]
        public void E1RunsAStatement()
        {
            Select("E1");
            var editor = Open<ExcuteSql>();
            Host.Ui(() =>
            {
                editor.SqlText = "UPDATE pv_cities SET people = people + 10 WHERE city = 'Shanghai';\r\nSELECT city, people FROM pv_cities ORDER BY people DESC";
                Db.Click(editor, "Excute");
            });
            Assert.Equal(11, Convert.ToInt32(Db.Query(PanelDb.Name, "SELECT people FROM pv_cities WHERE city = 'Shanghai'").Rows[0][0]));
            Assert.Equal("QueryTable", ActiveSheetName());
            Assert.Equal(new[] { "city", "Shanghai", "Beijing", "" }, ColumnA("QueryTable", 1, 4));
            Assert.Equal("11", Cell("QueryTable", "B2"));
            Assert.Equal("已执行 2 条语句，返回或影响 3 行", Host.Ui(() => editor.Controls.Find("State", true)[0].Text));
            Assert.Empty(Host.Messages);
            Db.Exec(PanelDb.Name, "UPDATE pv_cities SET people = 1 WHERE city = 'Shanghai'");

            // On a folder of CSV files a SELECT reports the rows it returned.
            string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "pv_panel_e1");
            System.IO.Directory.CreateDirectory(dir);
            System.IO.File.WriteAllText(System.IO.Path.Combine(dir, "c.csv"), "id\n1\n2\n3\n");
            Db.ConnectFolder(dir);
            Host.Ui(() =>
            {
                editor.SqlText = "SELECT * FROM c.csv";
                Db.Click(editor, "Excute");
            });
            Assert.Equal("已执行 1 条语句，返回或影响 3 行", Host.Ui(() => editor.Controls.Find("State", true)[0].Text));
            System.IO.Directory.Delete(dir, true);
        }

        [Fact]
        public void ViewTop1000RowsShowsTheRows()
        {
            Select("A3");
            Select("C3");
            Assert.Equal("Top1000Rows", ActiveSheetName());
            Assert.Equal("pv_people", Cell("Top1000Rows", "A1"));
            Assert.Equal(new[] { "id", "name", "city" }, new[] { "A2", "B2", "C2" }.Select(a => Cell("Top1000Rows", a)));
            Assert.Equal(new[] { "1", "2", "3", "4", "" }, ColumnA("Top1000Rows", 3, 7));
            Assert.Equal("Wuhan", Cell("Top1000Rows", "C6"));
        }

        [Fact]
        public void MoreOpensMoreFAndItsButtonsWork()
        {
            Select("A3");
            Select("B3");
            var more = Open<MoreF>();
            Host.Ui(() => Db.Click(more, "TableStructure"));
            Assert.Empty(Host.Forms<MoreF>());
            Assert.Equal("TableStructure", ActiveSheetName());
            Assert.Equal(new[] { "字段名", "id", "name", "city", "" }, ColumnA("TableStructure", 1, 5));
            Assert.Equal("VARCHAR", Cell("TableStructure", "B3"));
            Assert.Equal("20", Cell("TableStructure", "C3"));

            // 查看行数 and 查看唯一值 from the same menu.
            Select("A3");
            Select("B3");
            Host.Ui(() => Db.Click(Open<MoreF>(), "VRows"));
            Assert.Contains("查看行数: 表 pv_people 共有 4 行记录。", Host.Messages);

            Select("A3");
            Select("B3");
            Host.Ui(() => Db.Click(Open<MoreF>(), "DistinctValue"));
            var distinct = Open<DistinctValues>();
            Host.Ui(() =>
            {
                ((ComboBox)distinct.Controls.Find("Fields", true)[0]).SelectedItem = "city";
                Db.Click(distinct, "View");
            });
            Assert.Equal(new[] { "city", "Beijing", "Shanghai", "Wuhan", "" }, ColumnA("DistinctValues", 2, 6));
            Assert.Equal("2", Cell("DistinctValues", "B3"));
        }

        [Fact]
        public void FilterKeepsOnlyMatchingRecords()
        {
            Select("A3");
            Host.Ui(() => Host.Ribbon.Filter.PerformClick());
            var filter = Open<TBFilter>();
            Host.Ui(() =>
            {
                ((ComboBox)filter.Controls.Find("Field", true)[0]).SelectedItem = "city";
                ((ComboBox)filter.Controls.Find("Operator", true)[0]).SelectedItem = "=";
                Db.Set(filter, "Value", "Beijing");
                Db.Click(filter, "AddCond");
                ((ComboBox)filter.Controls.Find("Link", true)[0]).SelectedItem = "或";
                ((ComboBox)filter.Controls.Find("Field", true)[0]).SelectedItem = "id";
                ((ComboBox)filter.Controls.Find("Operator", true)[0]).SelectedItem = ">";
                Db.Set(filter, "Value", "3");
                Db.Click(filter, "AddCond");
                ((ComboBox)filter.Controls.Find("Field", true)[0]).SelectedItem = "name";   // typed, not added: not applied
                ((ComboBox)filter.Controls.Find("Operator", true)[0]).SelectedItem = "=";
                Db.Set(filter, "Value", "Bob");
                Db.Click(filter, "Filter");
            });
            Assert.Equal("FilterTable", ActiveSheetName());
            Assert.Equal("pv_people", Cell("FilterTable", "A1"));
            Assert.Equal(new[] { "name", "Ann", "Cai", "Dan", "" }, Enumerable.Range(2, 5).Select(r => Cell("FilterTable", "B" + r)));
            Assert.Empty(Host.Messages);

            // D1 "筛选" on the result sheet opens the filter again, for the table in A1.
            Host.Ui(() => filter.Close());
            Host.Ui(() => Sheet("FilterTable").Range["D1"].Select());
            Assert.Equal("筛选-pv_people", Open<TBFilter>().Text);
        }

        [Fact]
        public void NoTableRowSelected_ShowsThePromptAndTableFilter()
        {
            Select("D7");
            Host.Ui(() => Host.Ribbon.Filter.PerformClick());
            Assert.Equal(new[] { "选择表: 请选择一个待筛选的表！" }, Host.Messages);
            Open<TableFilter>();
            Assert.Empty(Host.Forms<TBFilter>());
        }
    }
}
