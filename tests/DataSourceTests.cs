using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PelnoVia;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Tests
{
    // 配置 ▸ Mysql / Oracle / Folder connect, and the tables are then listed on the work panel.
    public class DataSourceTests
    {
        static string[] PanelTables()
        {
            return Host.Ui(() =>
            {
                Host.Ribbon.MainPanel.PerformClick();
                Excel.Worksheet sheet = Host.Excel.Worksheets["DBOPT"];
                return Enumerable.Range(2, 5).Select(r => (string)sheet.Cells[r, 1].Text).Where(t => t != "").ToArray();
            });
        }

        [Fact]
        public void Mysql_WrongPasswordIsReportedAndNotSaved_ThenConnects()
        {
            Db.Exec("pv_src", "DROP TABLE IF EXISTS ta", "DROP TABLE IF EXISTS tb", "CREATE TABLE ta (id INT)", "CREATE TABLE tb (id INT)");
            Db.ConnectMysql("pv_src", "wrong");
            var state = Host.Ui(() =>
            {
                var form = Application.OpenForms["DBConnMysql"];
                var text = form.Controls.Find("ConnState", true)[0].Text;
                form.Dispose();
                return text;
            });
            Assert.Equal("连接失败！", state);
            Assert.DoesNotContain("Pwd=wrong", Host.Ui(() => ConfigMethod.GetAppsetting("MysqlConnStr")));

            Db.ConnectMysql("pv_src");
            Assert.Equal("Mysql", PblcVar.ComputeType);
            Assert.Equal(new[] { "ta", "tb" }, PanelTables().OrderBy(t => t));
        }

        [Fact]
        public void Oracle_ConnectsToTheStandIn()
        {
            Db.Exec("pv_ora", "DROP TABLE IF EXISTS T1", "CREATE TABLE T1 (ID INT)");
            Host.Ui(() =>
            {
                Host.Ribbon.Oracle2.PerformClick();
                var form = Application.OpenForms["DBConnOracle3"];
                Db.Set(form, "Server", "127.0.0.1");
                Db.Set(form, "Port", "3306");
                Db.Set(form, "DBQ", "pv_ora");
                Db.Set(form, "UID", "pelnovia");
                Db.Set(form, "PWD", "pelnovia");
                Db.Set(form, "AConnName", "pv_ora");
                Db.Click(form, "Confirm");
            });
            Assert.Equal("Oracle", PblcVar.ComputeType);
            Assert.Contains("T1", PanelTables());

            // A double click deletes the saved connection; it was the active one, so its source settings go too.
            Host.Reply = DialogResult.Yes;
            Host.Ui(() =>
            {
                Host.Ribbon.Oracle2.PerformClick();
                var form = Application.OpenForms["DBConnOracle3"];
                var names = (ListBox)form.Controls.Find("ConnNames", true)[0];
                names.SelectedItem = "pv_ora";
                typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(names, new object[] { System.EventArgs.Empty });
                form.Dispose();
            });
            Host.Reply = DialogResult.OK;
            Assert.Equal(new[] { "", "" }, Host.Ui(() => new[] { ConfigMethod.GetAppsetting("OracleConnName"), ConfigMethod.GetAppsetting("DataSource") }));
        }

        [Fact]
        public void Folder_FilesAreTheTables()
        {
            var dir = Path.Combine(Path.GetTempPath(), "pv_src_folder");
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "a.csv"), "id,name\n1,x\n");
            File.WriteAllText(Path.Combine(dir, "b.csv"), "id,v\n2,y\n");
            Db.ConnectFolder(dir);
            Assert.Equal("FolderPath", PblcVar.ComputeType);
            Assert.Equal(new[] { "a.csv", "b.csv" }, PanelTables().OrderBy(t => t));
        }
    }
}
