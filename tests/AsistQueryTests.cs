using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using PelnoVia;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Tests
{
    // 自助查询 and 数据透视表 on the MariaDB table pv_sales (database pv_asist) and on the folder table sales.csv.
    public class AsistQueryTests : IDisposable
    {
        const string Base = "pv_asist";
        const string Rows = "(1,'Beijing','A',10),(2,'Shanghai','A',20),(3,'Beijing','B',5),(4,'Wuhan','B',7),(5,'Beijing','A',1)";
        readonly string dir = Path.Combine(Path.GetTempPath(), "pv_asist_" + Guid.NewGuid().ToString("N").Substring(0, 8)) + "/";

        public AsistQueryTests()
        {
            Db.Exec(Base, "DROP TABLE IF EXISTS pv_sales", "CREATE TABLE pv_sales (id INT, city VARCHAR(20), kind VARCHAR(10), amount DECIMAL(10,2))",
                "INSERT INTO pv_sales VALUES " + Rows);
            Directory.CreateDirectory(dir);
            File.WriteAllText(dir + "sales.csv", "id,city,kind,amount\r\n" + Rows.Replace("),(", "\r\n").Trim('(', ')').Replace("'", "") + "\r\n");
            Host.Messages.Clear();
        }

        public void Dispose()
        {
            Host.Ui(() =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f is ReportFilter || f is AsistQueryChoice).ToList()) f.Close();
            });
            using (var cnn = new MySqlConnection(Db.Server))
            {
                cnn.Open();
                new MySqlCommand("DROP DATABASE IF EXISTS " + Base, cnn).ExecuteNonQuery();
            }
            Directory.Delete(dir, true);
        }

        static Excel.Worksheet Sheet(string name) => Host.Excel.ActiveWorkbook.Worksheets.Cast<Excel.Worksheet>().Single(s => s.Name == name);

        static void Select(string sheet, string address) => Host.Ui(() => { Sheet(sheet).Activate(); Sheet(sheet).Range[address].Select(); });

        static string[] Cells(string sheet, params string[] addresses) =>
            Host.Ui(() => addresses.Select(a => PblcDBOPT.GetString(Sheet(sheet).Range[a])).ToArray());

        // Connects, lists the tables on DBOPT and selects the table's row (A2) and then its cell in column D or E.
        static void OpenRow(bool folder, string dir, string column)
        {
            if (folder) Db.ConnectFolder(dir); else Db.ConnectMysql(Base);
            Host.Ui(() => Host.Ribbon.MainPanel.PerformClick());
            Host.Messages.Clear();
            Select("DBOPT", "A2");
            if (column != null) Select("DBOPT", column + "2");
        }

        // On the query sheet: aggregate 求和 on amount (E6), city as rows (C4).
        static void SumAmountByCity()
        {
            Select("AsistQuery", "E6");
            Host.Ui(() => Sheet("AsistQuery").Range["E6"].Value = "求和");
            Select("AsistQuery", "C4");
        }

        // Column B of a field: the value filter keeps the values but the one unchecked.
        static void Filter(string cell, string[] values, int uncheck)
        {
            Select("AsistQuery", cell);
            var filter = Host.Forms<ReportFilter>().Single();
            Host.Ui(() =>
            {
                var list = (CheckedListBox)filter.Controls.Find("ValueList", true)[0];
                Assert.Equal(values, list.Items.Cast<string>());
                list.SetItemChecked(uncheck, false);
                Db.Click(filter, "Confirm");
            });
        }

        static void FilterKindA() => Filter("B5", new[] { "A", "B" }, 1);

        [Fact]
        public void Mysql_QuerySheetGroupsFiltersAndGivesDetail()
        {
            OpenRow(false, dir, "D");
            Assert.Equal(new[] { "pv_sales", "字段", "id", "city", "kind", "amount", "插入" }, Cells("AsistQuery", "A1", "A2", "A3", "A4", "A5", "A6", "E1"));
            SumAmountByCity();
            Assert.Equal(new[] { "city", "Beijing", "16", "Wuhan", "7", "合计", "43" }, Cells("AsistQuery", "G1", "G2", "H2", "G4", "H4", "G5", "H5"));

            Filter("B4", new[] { "Beijing", "Shanghai", "Wuhan" }, 2);
            Assert.Equal("IN ('Beijing','Shanghai')", Cells("AsistQuery", "B4")[0]);
            Select("AsistQuery", "D5");    // kind as columns: a cross table of the filtered rows, each field's name in its own cell
            Assert.Equal(new[] { "kind", "A", "B", "合计", "city", "Beijing", "11", "5", "Shanghai", "20", "合计", "36" },
                Cells("AsistQuery", "G1", "H1", "I1", "J1", "G2", "G3", "H3", "I3", "G4", "H4", "G5", "J5"));

            Select("AsistQuery", "H3");   // double-click 11: the records behind it
            Host.Ui(() => { bool cancel = false; Sheet("AsistQuery").RaiseBeforeDoubleClick(Sheet("AsistQuery").Range["H3"], ref cancel); });
            Assert.Equal(new[] { "id", "1", "5", "" }, Cells("AsistDetail", "A1", "A2", "A3", "A4"));
            Assert.Empty(Host.Messages);

            Select("AsistQuery", "C1");   // 明细 shows the filtered records at G1; 插入 adds them to the table again
            Assert.Equal(new[] { "id", "1", "2", "3", "5", "" }, Cells("AsistQuery", "G1", "G2", "G3", "G4", "G5", "G6"));
            Host.Reply = DialogResult.Yes;
            Select("AsistQuery", "E1");
            Host.Reply = DialogResult.OK;
            Assert.Equal("插入进度: 数据插入完毕！共插入 4 条记录。", Host.Messages.Last());
            Assert.Equal(22, Convert.ToInt32(Db.Query(Base, "SELECT SUM(amount) FROM pv_sales WHERE id = 1 OR id = 5").Rows[0][0]));
        }

        [Fact]
        public void Folder_BothEnginesFillTheResult()
        {
            OpenRow(true, dir, "D");
            Host.Ui(() => Db.Click(Host.Forms<AsistQueryChoice>().Single(), "InnQuery"));
            Assert.Equal("Inn", PblcVar.FolderComputeType);
            Assert.Equal(new[] { "sales.csv", "amount", "转为数值" }, Cells("AsistQuery", "A1", "A6", "E1"));
            FilterKindA();
            SumAmountByCity();
            Assert.Equal(new[] { "city", "Beijing", "11", "Shanghai", "20", "合计", "31" }, Cells("AsistQuery", "G1", "G2", "H2", "G3", "H3", "G4", "H4"));

            // The SQL engine (text driver) on the same file.
            Select("DBOPT", "A2");
            Select("DBOPT", "D2");
            Host.Ui(() => Db.Click(Host.Forms<AsistQueryChoice>().Single(), "SqlQuery"));
            SumAmountByCity();
            Assert.Equal(new[] { "city", "Beijing", "16", "Wuhan", "7", "合计", "43" }, Cells("AsistQuery", "G1", "G2", "H2", "G4", "H4", "G5", "H5"));
            Assert.Empty(Host.Messages);

            // 插入 (E1) appends the rows pasted at G1 to the file; a value holding a comma is quoted.
            Host.Ui(() =>
            {
                Sheet("AsistQuery").Range["G1:J9"].Clear();
                Sheet("AsistQuery").Range["G1:J2"].Value = new object[,] { { "id", "city", "kind", "amount" }, { 6, "Xi'an, Shaanxi", "C", 2 } };
            });
            Host.Reply = DialogResult.Yes;
            Select("AsistQuery", "E1");
            Host.Reply = DialogResult.OK;
            Assert.Equal("6,\"Xi'an, Shaanxi\",C,2", File.ReadAllLines(dir + "sales.csv").Last());
            Host.Ui(() => { Sheet("AsistQuery").Range["G1:J2"].Clear(); Sheet("AsistQuery").Range["F9"].Select(); });
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void PivotTableAndChartOnTheTable(bool folder)
        {
            OpenRow(folder, dir, null);
            Host.Ui(() => Host.Ribbon.Pivot.PerformClick());
            // The pivot table PIVOT at PIVOT!R1C1, on a cache whose recordset holds the table's rows.
            Excel.PivotTable pivot = Host.Ui(() => Sheet("PIVOT").PivotTables("PIVOT"));
            Assert.Equal("$A$1", Host.Ui(() => pivot.TableRange1.Address));
            var rs = (ADODB.Recordset)Host.Ui(() => pivot.PivotCache().Recordset);
            Assert.Equal(new[] { "id", "city", "kind", "amount" }, Host.Ui(() => rs.Fields.Cast<ADODB.Field>().Select(f => f.Name).ToArray()));
            Assert.Equal(5, Host.Ui(() => rs.RecordCount));
            // 数据透视图: the same pivot table with a chart over it.
            Select("DBOPT", "A2");
            Host.Ui(() => Host.Ribbon.PivotGraph.PerformClick());
            Assert.Equal("$A$1", Host.Ui(() => Sheet("PIVOT").PivotTables("PIVOT").TableRange1.Address));
            Assert.Equal("$A$1:$C$18", Host.Ui(() => Sheet("PIVOT").Shapes.Cast<Excel.Shape>().Last().Chart.HostSourceData.Address));
            Assert.Empty(Host.Messages);
        }

        [Fact]
        public void Mistakes_AreReported()
        {
            // 插入 on the query sheet with nothing pasted at G1.
            OpenRow(false, dir, "D");
            Select("AsistQuery", "E1");
            // 数据透视表 on a table dropped after the list was made.
            Db.Exec(Base, "DROP TABLE pv_sales");
            Select("DBOPT", "A2");
            Host.Ui(() => Host.Ribbon.Pivot.PerformClick());
            Assert.Equal(new[] { "无待插入数据: 从单元格[G1]向下黏贴需要插入的数据，[G1]单元格不能为空！", "表不存在: 表 pv_sales 不存在！" }, Host.Messages);
        }
    }
}
