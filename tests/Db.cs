using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

namespace Tests
{
    // Test data in MariaDB (127.0.0.1, account of tests/mariadb-start), and connecting the add-in the way a
    // user does: the ribbon's 配置 menu and its form.
    public static class Db
    {
        public const string Server = "Server=127.0.0.1;Port=3306;Uid=pelnovia;Pwd=pelnovia;CharSet=utf8mb4;";

        public static void Exec(string database, params string[] sqls)
        {
            using (var cnn = new MySqlConnection(Server))
            {
                cnn.Open();
                foreach (var sql in new[] { "CREATE DATABASE IF NOT EXISTS `" + database + "`", "USE `" + database + "`" }.Concat(sqls))
                    new MySqlCommand(sql, cnn).ExecuteNonQuery();
            }
        }

        public static DataTable Query(string database, string sql)
        {
            var dt = new DataTable();
            using (var cnn = new MySqlConnection(Server + "Database=" + database + ";"))
                new MySqlDataAdapter(sql, cnn).Fill(dt);
            return dt;
        }

        // 配置 ▸ Mysql: fills the form and confirms it.
        public static void ConnectMysql(string database, string password = "pelnovia")
        {
            Host.Ui(() =>
            {
                Host.Ribbon.MysqlDB2.PerformClick();
                var form = Application.OpenForms["DBConnMysql"];
                Set(form, "Server", "127.0.0.1");
                Set(form, "Port", "3306");
                Set(form, "UID", "pelnovia");
                Set(form, "PWD", password);
                Set(form, "DataBase", database);
                Set(form, "AConnName", database);
                Click(form, "Confirm");
            });
        }

        // 配置 ▸ Folder: the folder's CSV/TXT files become the tables.
        public static void ConnectFolder(string folder)
        {
            Host.Ui(() =>
            {
                Host.Ribbon.FolderPth2.PerformClick();
                var form = Application.OpenForms["FolderOnly"];
                Set(form, "FolderPath", Path.GetFullPath(folder));
                Click(form, "Confirm");
            });
        }

        public static void Set(Control form, string name, string text)
        {
            form.Controls.Find(name, true)[0].Text = text;
        }

        public static void Click(Control form, string name)
        {
            ((Button)form.Controls.Find(name, true)[0]).PerformClick();
        }
    }
}
