using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using PelnoVia;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Tests
{
    // The 删除数据 and 导出 groups, from the ribbon with the table's row selected on DBOPT.
    // Each job runs on MariaDB and, where the code has that branch, on a folder of CSV files.
    public class DeleteExportTests
    {
        static string Dir(string name) => Path.Combine(Path.GetTempPath(), name);

        // Makes the tables ("t:a,b/1,x/2,y" = table t, header a,b, two rows) in database `name` or as CSV
        // files in a new folder, connects the add-in to it and lists the tables on DBOPT.
        static void Start(bool folder, string name, params string[] tables)
        {
            Host.Messages.Clear();
            if (folder)
            {
                if (Directory.Exists(Dir(name))) Directory.Delete(Dir(name), true);
                Directory.CreateDirectory(Dir(name));
                foreach (var t in tables)
                    File.WriteAllText(Path.Combine(Dir(name), t.Split(':')[0] + ".csv"), string.Join("\r\n", t.Split(':')[1].Split('/')) + "\r\n");
                Db.ConnectFolder(Dir(name));
            }
            else
            {
                var sql = new List<string> { "DROP DATABASE `" + name + "`", "CREATE DATABASE `" + name + "`", "USE `" + name + "`" };
                foreach (var t in tables)
                {
                    var lines = t.Split(':')[1].Split('/');
                    sql.Add("CREATE TABLE " + t.Split(':')[0] + " (" + string.Join(",", lines[0].Split(',').Select(c => c + " VARCHAR(20)")) + ")");
                    foreach (var row in lines.Skip(1))
                        sql.Add("INSERT INTO " + t.Split(':')[0] + " VALUES ('" + row.Replace(",", "','") + "')");
                }
                Db.Exec(name, sql.ToArray());
                Db.ConnectMysql(name);
            }
            Host.Ui(() => Host.Ribbon.MainPanel.PerformClick());
        }

        static string Tb(bool folder, string t) => folder ? t + ".csv" : t;

        // The tables listed in column A of DBOPT.
        static string[] Listed() => Host.Ui(() =>
        {
            var sheet = Host.Excel.ActiveWorkbook.Worksheets["DBOPT"] as Excel.Worksheet;
            return Enumerable.Range(2, 50).Select(r => PblcDBOPT.GetString(sheet.Cells[r, 1] as Excel.Range)).Where(s => s.Length > 0).ToArray();
        });

        // Selects the DBOPT rows of the given tables (adjacent rows).
        static void Select(params string[] tables)
        {
            Host.Ui(() =>
            {
                var sheet = Host.Excel.ActiveWorkbook.Worksheets["DBOPT"] as Excel.Worksheet;
                sheet.Activate();
                var rows = Enumerable.Range(2, 50).Where(r => tables.Contains(PblcDBOPT.GetString(sheet.Cells[r, 1] as Excel.Range))).ToList();
                Assert.Equal(tables.Length, rows.Count);
                sheet.Range["A" + rows.Min() + ":A" + rows.Max()].Select();
            });
        }

        // The table read back: header, then the rows sorted.
        static string[] Read(bool folder, string name, string t)
        {
            if (folder)
            {
                var lines = File.ReadAllLines(Path.Combine(Dir(name), t + ".csv"));
                return lines.Take(1).Concat(lines.Skip(1).OrderBy(l => l)).ToArray();
            }
            var dt = Db.Query(name, "SELECT * FROM " + t);
            return new[] { string.Join(",", dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName)) }
                .Concat(dt.Rows.Cast<DataRow>().Select(r => string.Join(",", r.ItemArray)).OrderBy(l => l)).ToArray();
        }

        static bool Exists(bool folder, string name, string t) => folder ? File.Exists(Path.Combine(Dir(name), t + ".csv"))
            : Db.Query(name, "SELECT 1 FROM information_schema.TABLES WHERE TABLE_SCHEMA = '" + name + "' AND TABLE_NAME = '" + t + "'").Rows.Count == 1;

        static T Ctl<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        static void Choose(Form form, params string[] fields)
        {
            var list = Ctl<ListBox>(form, "Fields");
            foreach (var f in fields) list.SetSelected(list.Items.IndexOf(f), true);
        }

        [Theory, InlineData(false), InlineData(true)]
        public void DeleteFieldDropsChosenColumns(bool folder)
        {
            Host.Reply = DialogResult.Yes;
            Start(folder, "pv_delcols", "t:a,b,c/1,x,p/2,y,q");
            Select(Tb(folder, "t"));
            Host.Ui(() =>
            {
                Host.Ribbon.DeleteField.PerformClick();
                var form = Host.Forms<DeleteCols>().Single();
                Choose(form, "b", "c");
                Db.Click(form, "DeleteFld");
            });
            Assert.Equal(new[] { "a", "1", "2" }, Read(folder, "pv_delcols", "t"));
            Assert.Contains("删除字段: 已经从表" + Tb(folder, "t") + "中删除了字段b,c！", Host.Messages);
        }

        [Theory, InlineData(false), InlineData(true)]
        public void DltRecordDeletesMatchingRows(bool folder)
        {
            Host.Reply = DialogResult.Yes;
            Start(folder, "pv_delrec", "t:a,b/1,x/2,y/3,x");
            Select(Tb(folder, "t"));
            Host.Ui(() =>
            {
                Host.Ribbon.DltRecord.PerformClick();
                var form = Host.Forms<DelRecord>().Single();
                Db.Set(form, "Fields", "b");
                Db.Set(form, "Condition", "等于");
                Db.Set(form, "Values", "x");
                Db.Click(form, "BeginDel");
                form.Close();
            });
            Assert.Equal(new[] { "a,b", "2,y" }, Read(folder, "pv_delrec", "t"));

            // The form opens with the last delete's condition, 不等于 as well (the folder saves it as <>).
            string restored = Host.Ui(() =>
            {
                Host.Ribbon.DltRecord.PerformClick();
                var form = Host.Forms<DelRecord>().Single();
                Db.Set(form, "Condition", "不等于");
                Db.Set(form, "Values", "y");
                Db.Click(form, "BeginDel");
                form.Close();
                Host.Ribbon.DltRecord.PerformClick();
                form = Host.Forms<DelRecord>().Single();
                string condition = form.Controls.Find("Condition", true)[0].Text;
                form.Close();
                return condition;
            });
            Assert.Equal("不等于", restored);
            Assert.Equal(new[] { "a,b", "2,y" }, Read(folder, "pv_delrec", "t"));
        }

        [Theory, InlineData(false), InlineData(true)]
        public void RemoveDupKeepsOneRowPerKey(bool folder)
        {
            Host.Reply = DialogResult.Yes;
            Start(folder, "pv_deldup", "t:a,b,c/1,x,p/1,x,p/1,y,p/1,x,p");
            Select(Tb(folder, "t"));
            Host.Ui(() =>
            {
                Host.Ribbon.RemoveDup.PerformClick();
                var form = Host.Forms<RemoveDupc>().Single();
                Choose(form, "a", "b");
                Db.Click(form, "RemoveDup");
            });
            Assert.Equal(new[] { "a,b,c", "1,x,p", "1,y,p" }, Read(folder, "pv_deldup", "t"));
            Assert.Contains("删除重复项: 已经删除了表" + Tb(folder, "t") + "中的2条重复记录！", Host.Messages);
        }

        [Theory, InlineData(false), InlineData(true)]
        public void BatchDropTBDropsSelectedTablesOnlyWhenConfirmed(bool folder)
        {
            Start(folder, "pv_deltb", "t1:a/1", "t2:a/2", "t3:a/3");
            Select(Tb(folder, "t1"), Tb(folder, "t2"));
            Host.Reply = DialogResult.No;
            Host.Ui(() => Host.Ribbon.BatchDropTB.PerformClick());
            Assert.True(Exists(folder, "pv_deltb", "t1") && Exists(folder, "pv_deltb", "t2"));

            Select(Tb(folder, "t1"), Tb(folder, "t2"));
            Host.Reply = DialogResult.OK;
            Host.Ui(() => Host.Ribbon.BatchDropTB.PerformClick());
            Assert.False(Exists(folder, "pv_deltb", "t1") || Exists(folder, "pv_deltb", "t2"));
            Assert.True(Exists(folder, "pv_deltb", "t3"));
            Assert.Contains("删除提示: 确定删除表 " + Tb(folder, "t1") + " 吗？", Host.Messages);
            Assert.Equal(new[] { Tb(folder, "t3") }, Listed());
        }

        [Fact]
        public void ExportTBWritesEachFormat()
        {
            Host.Reply = DialogResult.OK;
            var dir = Dir("pv_exp_out");
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            Directory.CreateDirectory(dir);
            // 配置 ▸ Folder saves the TXT delimiter '|'; the next start restores it with the folder.
            Host.Ui(() =>
            {
                Host.Ribbon.FolderPth2.PerformClick();
                var folderForm = Application.OpenForms["FolderOnly"];
                Db.Set(folderForm, "FolderPath", dir);
                Ctl<ComboBox>(folderForm, "Delimiter").SelectedIndex = 2;
                Db.Click(folderForm, "Confirm");
                PblcVar.delimiter = new[] { ',' };
                PblcVar.ComputeType = "";
                ConfigMethod.ReviseAppsetting("ActivatePanel", "T", true);
            });
            Host.Restart();
            Assert.Equal('|', PblcVar.delimiter[0]);
            Start(false, "pv_exp", "t:a,b/1,x/2,y");
            Db.Exec("pv_exp", "CREATE TABLE TX (A VARCHAR(9), B VARCHAR(9))", "INSERT INTO TX VALUES ('1','x')");
            Select("t");
            Host.Ui(() => Host.Ribbon.ExportTB.PerformClick());
            void Export(string fmt) => Host.Ui(() =>
            {
                var form = Host.Forms<ExportTB>().Single();
                Db.Set(form, "FolderPath", dir);
                Db.Set(form, "FileFmrt", fmt);
                Db.Click(form, "Export");
            });
            string F(string file) => Path.Combine(dir, file);

            Export("CSV");
            Assert.Equal(new[] { "a,b", "1,x", "2,y" }, File.ReadAllLines(F("t.csv")));
            Export("TXT");
            Assert.Contains("列分隔符: 列分隔符为'|'，您可以通过“数据库连接”下的“Folder”修改", Host.Messages);
            Assert.Equal(new[] { "a|b", "1|x", "2|y" }, File.ReadAllLines(F("t.txt")));
            Export("XML");
            Assert.Equal(new[] { "x", "y" }, XDocument.Load(F("t.xml")).Descendants("b").Select(e => e.Value));
            Export("JSON");
            Assert.Contains("{\"a\":\"2\",\"b\":\"y\"}", File.ReadAllText(F("t.txt")));
            Assert.StartsWith("[", File.ReadAllText(F("t.txt")));
            Export("XLSX");
            Assert.Equal("y", Host.Ui(() =>
            {
                Excel.Workbook book = Host.Excel.Workbooks.Open(F("t.XLSX"));
                string v = PblcDBOPT.GetString((book.Worksheets[1] as Excel.Worksheet).Cells[3, 2] as Excel.Range);
                book.Close(false);
                return v;
            }));
            Host.Ui(() => Host.Forms<ExportTB>().Single().Close());
            Assert.Contains("导出表: 已导出表t", Host.Messages);

            // JSON is written in chunks of 10000 rows; with more rows they still make one array.
            Db.Exec("pv_exp", "CREATE TABLE big (n INT)", "INSERT INTO big SELECT seq FROM seq_1_to_10002");
            Host.Ui(() => Host.Ribbon.MainPanel.PerformClick());
            Select("big");
            Host.Ui(() => Host.Ribbon.ExportTB.PerformClick());
            Export("JSON");
            Host.Ui(() => Host.Forms<ExportTB>().Single().Close());
            Assert.Equal(10002, Newtonsoft.Json.Linq.JArray.Parse(File.ReadAllText(F("big.txt"))).Count);

            // The one-query path of the Oracle stand-in writes the same delimiter.
            Host.Ui(() =>
            {
                Host.Ribbon.Oracle2.PerformClick();
                var ora = Application.OpenForms["DBConnOracle3"];
                foreach (var kv in new[] { "Server:127.0.0.1", "Port:3306", "DBQ:pv_exp", "UID:pelnovia", "PWD:pelnovia", "AConnName:pv_exp" })
                    Db.Set(ora, kv.Split(':')[0], kv.Split(':')[1]);
                Db.Click(ora, "Confirm");
                Host.Ribbon.MainPanel.PerformClick();
            });
            Select("TX");
            Host.Ui(() => Host.Ribbon.ExportTB.PerformClick());
            Export("TXT");
            Host.Ui(() =>
            {
                Host.Forms<ExportTB>().Single().Close();
                PblcVar.delimiter = new[] { ',' };
                ConfigMethod.ReviseAppsetting("ColDelimiter", ",", true);
            });
            Assert.Equal(new[] { "A|B", "1|x" }, File.ReadAllLines(F("TX.txt")));
        }

        [Fact]
        public void BatchExpExportsSelectedTables()
        {
            Host.Reply = DialogResult.OK;
            Start(false, "pv_expbatch", "t1:a/1", "t2:a/2", "t3:a/3");
            var dir = Dir("pv_expbatch_out");
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            Directory.CreateDirectory(dir);
            Select("t1", "t2");
            Host.Ui(() =>
            {
                Host.Ribbon.BatchExp.PerformClick();
                var form = Host.Forms<ExportTB>().Single();
                Db.Set(form, "FolderPath", dir);
                Db.Set(form, "FileFmrt", "CSV");
                Db.Click(form, "Export");
                form.Close();
            });
            Assert.Equal(new[] { "a", "1" }, File.ReadAllLines(Path.Combine(dir, "t1.csv")));
            Assert.Equal(new[] { "a", "2" }, File.ReadAllLines(Path.Combine(dir, "t2.csv")));
            Assert.False(File.Exists(Path.Combine(dir, "t3.csv")));
            Assert.Contains("导出表: 已导出表t1,t2", Host.Messages);
        }

        [Fact]
        public void MistakesShowTheirMessages()
        {
            Host.Reply = DialogResult.OK;
            Start(false, "pv_delmiss", "t:a,b/1,x");
            Host.Ui(() =>
            {
                var sheet = Host.Excel.ActiveWorkbook.Worksheets["DBOPT"] as Excel.Worksheet;
                (sheet.Cells[40, 1] as Excel.Range).Select();
                Host.Ribbon.DeleteField.PerformClick();
                foreach (var f in Host.Forms<TableFilter>()) f.Close();
            });
            Assert.Contains("选择表: 请选择一个待删除字段的表！", Host.Messages);

            Select("t");
            Host.Ui(() =>
            {
                Host.Ribbon.DeleteField.PerformClick();
                var form = Host.Forms<DeleteCols>().Single();
                Db.Click(form, "DeleteFld");
                Choose(form, "a", "b");
                Db.Click(form, "DeleteFld");
                form.Close();
            });
            Assert.Contains("选择字段: 请至少选择一个待删除的字段", Host.Messages);
            Assert.Contains("选择字段: 不能删除表中的全部字段，删除整张表请使用“批量删表”", Host.Messages);

            Select("t");
            Host.Ui(() =>
            {
                Host.Ribbon.ExportTB.PerformClick();
                var form = Host.Forms<ExportTB>().Single();
                Db.Set(form, "FolderPath", Dir("pv_delmiss_out"));
                Db.Set(form, "NewName", "t 1");
                Db.Click(form, "Export");
                form.Close();
            });
            Assert.Contains("导出表名: 请输入恰当的待导出表名", Host.Messages);
            Assert.DoesNotContain("导出表: 已导出表t", Host.Messages);
            Assert.Equal(new[] { "a,b", "1,x" }, Read(false, "pv_delmiss", "t"));

            // A folder's tables are files already: 导出表 opens no form.
            Start(true, "pv_delmiss", "t:a,b/1,x");
            Select("t.csv");
            Host.Ui(() => Host.Ribbon.ExportTB.PerformClick());
            Assert.Equal(new[] { "导出表: 文件夹中的表已是文件，无需导出！" }, Host.Messages);
            Assert.Empty(Host.Forms<ExportTB>());
        }
    }
}
