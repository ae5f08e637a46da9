namespace PelnoVia
{
    /// <summary>
    /// Dialog that edits saved SqlServer connections, tests one, and stores it as the active data
    /// source. Same layout and save steps as DBConnOracle3; the strings are the ones
    /// DefConnection.DefSqlConn and DefSqlWindowLogConn build.
    /// </summary>
    public class DBConnSql : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label ConnState;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox ConnNames;
        private System.Windows.Forms.CheckBox WindowsLogin;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox AConnName;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox PWD;
        private System.Windows.Forms.TextBox UID;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox Server;
        private System.Windows.Forms.TextBox Port;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox DataBase;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button ExitMe;
        private System.Windows.Forms.Button Confirm;
        private System.Windows.Forms.Button TestConnection;

        private System.Collections.Generic.Dictionary<string, string> d = new System.Collections.Generic.Dictionary<string, string>();
        private Pblc pb = new Pblc();

        public DBConnSql()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Reads one key of a stored string such as "Server=h,1433;Database=db;Uid=u;Pwd=p".
        /// Keys are matched without regard to case; the first key found wins, "" when none is.
        /// </summary>
        private static string ConnValue(string ConnStr, params string[] keys)
        {
            System.Data.Common.DbConnectionStringBuilder builder = new System.Data.Common.DbConnectionStringBuilder();
            try
            {
                builder.ConnectionString = ConnStr;
            }
            catch (System.ArgumentException)
            {
                return "";
            }
            foreach (string key in keys)
            {
                object value;
                if (builder.TryGetValue(key, out value))
                    return System.Convert.ToString(value);
            }
            return "";
        }

        private void DBConnSql_Load(
          object sender,
          System.EventArgs e
        )
        {
            this.Port.Text = "1433";
            string appsetting = ConfigMethod.GetAppsetting("SqlConnName");
            string appsetting2 = ConfigMethod.GetAppsetting("SqlConnStr");
            // The active connection is entered first. A section element with the same name
            // replaces its string.
            if (appsetting.Length > 0)
                this.d[appsetting] = appsetting2;
            foreach (DBConnElement element in ConfigMethod.GetSection("SqlServer").ElementCollection)
                this.d[element.ConnName] = element.ConnStr;
            if (this.d.Count > 0)
            {
                System.Windows.Forms.ListBox.ObjectCollection items1 = this.ConnNames.Items;
                object[] items2 = System.Linq.Enumerable.ToArray<string>(this.d.Keys);
                items1.AddRange(items2);
                // SetSelected raises SelectedIndexChanged, which fills the fields from the first
                // entry, overwriting the default port.
                this.ConnNames.SetSelected(0, true);
            }
            // Centres the dialog on the screen's working area.
            int num1 = System.Windows.Forms.SystemInformation.WorkingArea.Width / 2;
            int num2 = System.Windows.Forms.SystemInformation.WorkingArea.Height / 2;
            this.Top = num2 - this.Height / 2;
            this.Left = num1 - this.Width / 2;
        }

        private void ConnNames_SelectedIndexChanged(
          object sender,
          System.EventArgs e
        )
        {
            if (this.ConnNames.SelectedItem == null)
                return;
            string key = this.ConnNames.SelectedItem.ToString();
            string ConnStr = this.d[key];
            // An entry with an empty string leaves the fields showing whatever they held before.
            if (ConnStr.Length == 0)
                return;
            this.AConnName.Text = key;
            // A port is kept in the server part, as in "Server=h,1433".
            string server = ConnValue(ConnStr, "Server", "Data Source");
            int comma = server.IndexOf(',');
            this.Server.Text = comma < 0 ? server : server.Substring(0, comma);
            this.Port.Text = comma < 0 ? "1433" : server.Substring(comma + 1);
            this.DataBase.Text = ConnValue(ConnStr, "Database", "Initial Catalog");
            // A Windows-login string carries no Uid or Pwd.
            this.WindowsLogin.Checked = ConnValue(ConnStr, "Integrated Security").Length > 0;
            this.UID.Text = ConnValue(ConnStr, "Uid", "User ID");
            this.PWD.Text = ConnValue(ConnStr, "Pwd", "Password");
        }

        private void WindowsLogin_CheckedChanged(
          object sender,
          System.EventArgs e
        )
        {
            this.UID.Enabled = !this.WindowsLogin.Checked;
            this.PWD.Enabled = !this.WindowsLogin.Checked;
        }

        /// <summary>
        /// The server with the port appended after a comma, the form SqlClient reads; the server
        /// alone when the port is left empty.
        /// </summary>
        private string ServerAndPort()
        {
            string port = this.Port.Text.Trim();
            return port.Length == 0 ? this.Server.Text.Trim() : this.Server.Text.Trim() + "," + port;
        }

        private void TestConnection_Click(
          object sender,
          System.EventArgs e
        )
        {
            this.TestConnect();
        }

        /// <summary>
        /// Returns true only when the name passes IsRegularWords and TestSql succeeds. The
        /// status label shows the result.
        /// </summary>
        private bool TestConnect()
        {
            this.ConnState.Text = "  ...  ";
            if (!this.pb.IsRegularWords(this.AConnName.Text))
            {
                int num = (int)System.Windows.Forms.MessageBox.Show("连接名请填写数字字母或下划线", "填写连接名", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                return false;
            }
            // DoEvents lets the "..." status repaint before the test call blocks the UI thread.
            System.Windows.Forms.Application.DoEvents();
            System.Threading.Thread.Sleep(200);
            TestConnect testConnect = new TestConnect();
            // TestSql tells the two login modes apart only by this flag; Windows login passes an
            // empty Uid and Pwd, as DefConnection.DefSqlWindowLogConn does.
            PblcVar.WindowsLog = this.WindowsLogin.Checked;
            string uid = this.WindowsLogin.Checked ? "" : this.UID.Text.Trim();
            string pwd = this.WindowsLogin.Checked ? "" : this.PWD.Text.Trim();
            if (testConnect.TestSql(this.ServerAndPort(), this.DataBase.Text.Trim(), uid, pwd))
            {
                this.ConnState.Text = "连接成功！";
                this.ConnState.ForeColor = System.Drawing.Color.Black;
            }
            else
            {
                this.ConnState.Text = "连接失败！";
                this.ConnState.ForeColor = System.Drawing.Color.Red;
                return false;
            }
            return true;
        }

        private void ExitMe_Click(
          object sender,
          System.EventArgs e
        )
        {
            // Exit closes only once an active connection name is stored in the settings.
            if (!this.TestConnExist())
            {
                int num = (int)System.Windows.Forms.MessageBox.Show("没有设置一个可用的连接名", "设置连接", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
            else
                this.Close();
        }

        private bool TestConnExist()
        {
            return !ConfigMethod.GetAppsetting("SqlConnName").Equals("");
        }

        private void DBConnSql_FormClosing(
          object sender,
          System.Windows.Forms.FormClosingEventArgs e
        )
        {
            // This only warns. e.Cancel is never set, so the form still closes.
            if (this.TestConnExist())
                return;
            int num = (int)System.Windows.Forms.MessageBox.Show("检测到没有设置一个可用的连接名", "设置连接", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
        }

        private void Confirm_Click(
          object sender,
          System.EventArgs e
        )
        {
            // Confirm runs the test again, so nothing is saved unless the name check and the
            // connection both succeed.
            if (!this.TestConnect())
                return;
            string text = this.AConnName.Text;
            string str1 = this.ServerAndPort();
            string str2 = this.DataBase.Text.Trim();
            string str3 = this.WindowsLogin.Checked ? "" : this.UID.Text.Trim();
            string str4 = this.WindowsLogin.Checked ? "" : this.PWD.Text.Trim();
            // The same strings DefConnection saves. With SqlLogType "source" the Data Source /
            // Initial Catalog key style replaces Server / Database.
            bool source = "source".Equals(ConfigMethod.GetAppsetting("SqlLogType"));
            string str6;
            if (this.WindowsLogin.Checked)
                str6 = source
                    ? "Integrated Security=SSPI;Persist Security Info=true;Initial Catalog=" + str2 + ";Data Source=" + str1 + ";"
                    : "Server=" + str1 + ";Database=" + str2 + ";Integrated Security=SSPI;Persist Security Info=true;";
            else
                str6 = source
                    ? "Data Source=" + str1 + ";Initial Catalog=" + str2 + ";User ID=" + str3 + ";Password=" + str4 + ";"
                    : "Server=" + str1 + ";Database=" + str2 + ";Uid=" + str3 + ";Pwd=" + str4;
            ConfigMethod.ReviseAppsetting("SqlConnStr", str6, true);
            ConfigMethod.ReviseAppsetting("SqlConnName", text, true);
            ConfigMethod.ReviseOraCnnElement("SqlServer", "SqlServer", text, str6);
            PblcVar.ComputeType = "SqlServer";
            ConfigMethod.ReviseAppsetting("ComputeType", "SqlServer", true);
            // ReviseConnectionSettings also refreshes PblcVar.CnnStrs from the sections, which puts
            // this connection under the key "SQL!NAME" that PblcDBOPT.ExcWithDes looks up.
            this.pb.ReviseConnectionSettings("SqlServer", str1, str2, str3, str4, "");
            // Keeps d in step with the saved string, so reselecting the name shows the new values.
            this.d[text] = str6;
            this.pb.ButtonAble();
            this.pb.ReviseDatabaseConnectTag();
            this.pb.ButtonAble();
            this.pb.ButtonDisable();
            if (PblcDBOPT.IsWorksheetIn("DBOPT"))
            {
                Microsoft.Office.Interop.Excel.Worksheet activeSheet = Globals.ThisAddIn.Application.Worksheets["DBOPT"];
                activeSheet.Activate();
                activeSheet.Cells.Clear();
                // Clears the fill of every row below the toolbar row.
                activeSheet.Range[activeSheet.Cells[2, 1], activeSheet.Cells[1048576, 16384]].Interior.ColorIndex = 0;
            }
            this.Close();
        }

        private void ConnNames_DoubleClick(
          object sender,
          System.EventArgs e
        )
        {
            if (this.ConnNames.SelectedItem == null)
                return;
            string str = this.ConnNames.SelectedItem.ToString();
            if (System.Windows.Forms.MessageBox.Show("是否删除连接  " + str, "删除连接", System.Windows.Forms.MessageBoxButtons.YesNo) != System.Windows.Forms.DialogResult.Yes)
                return;
            string ConnStr = this.d[str];
            this.ConnNames.Items.Remove(this.ConnNames.SelectedItem);
            this.d.Remove(str);
            PblcVar.CnnStrs.Remove("SQL!" + str.ToUpper());
            ConnSection section = ConfigMethod.GetSection("SqlServer");
            if (section.ElementCollection.Get("SqlServer" + str) != null)
            {
                section.ElementCollection.Remove("SqlServer" + str);
                PblcVar.cfg.Save();
                ConfigMethod.RefreshSection("SqlServer");
            }
            if (ConfigMethod.GetAppsetting("SqlConnName").Equals(str))
            {
                ConfigMethod.ReviseAppsetting("SqlConnName", "", true);
                ConfigMethod.ReviseAppsetting("SqlConnStr", "", true);
            }
            // The stored Server and UID are cleared only when they belong to the deleted entry.
            if (ConfigMethod.GetAppsetting("DataSource").Equals("SqlServer") && ConfigMethod.GetAppsetting("Server").Equals(ConnValue(ConnStr, "Server", "Data Source")) && ConfigMethod.GetAppsetting("UID").Equals(ConnValue(ConnStr, "Uid", "User ID")))
            {
                ConfigMethod.ReviseAppsetting("DataSource", "", true);
                ConfigMethod.ReviseAppsetting("Server", "", true);
                ConfigMethod.ReviseAppsetting("DataBase", "", true);
                ConfigMethod.ReviseAppsetting("UID", "", true);
                ConfigMethod.ReviseAppsetting("PWD", "", true);
                ConfigMethod.ReviseAppsetting("EditCode", "", true);
            }
            // With no entries left the fields keep their old values. Otherwise the first entry is
            // selected to refill them.
            if (this.ConnNames.Items.Count <= 0)
                return;
            this.ConnNames.SetSelected(0, true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ConnState = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.ConnNames = new System.Windows.Forms.ListBox();
            this.WindowsLogin = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.AConnName = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.PWD = new System.Windows.Forms.TextBox();
            this.UID = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.Server = new System.Windows.Forms.TextBox();
            this.Port = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.DataBase = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.ExitMe = new System.Windows.Forms.Button();
            this.Confirm = new System.Windows.Forms.Button();
            this.TestConnection = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.ConnState.AutoSize = true;
            this.ConnState.Location = new System.Drawing.Point(40, 225);
            this.ConnState.Name = "ConnState";
            this.ConnState.Size = new System.Drawing.Size(0, 12);
            this.ConnState.TabIndex = 30;
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 226);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 12);
            this.label6.TabIndex = 29;
            this.label6.Text = "状态：";
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 28;
            this.label1.Text = "连接名：";
            this.ConnNames.FormattingEnabled = true;
            this.ConnNames.ItemHeight = 12;
            this.ConnNames.Location = new System.Drawing.Point(8, 25);
            this.ConnNames.Name = "ConnNames";
            this.ConnNames.Size = new System.Drawing.Size(120, 184);
            this.ConnNames.TabIndex = 27;
            this.ConnNames.SelectedIndexChanged += new System.EventHandler(this.ConnNames_SelectedIndexChanged);
            this.ConnNames.DoubleClick += new System.EventHandler(this.ConnNames_DoubleClick);
            this.WindowsLogin.AutoSize = true;
            this.WindowsLogin.Location = new System.Drawing.Point(195, 97);
            this.WindowsLogin.Name = "WindowsLogin";
            this.WindowsLogin.Size = new System.Drawing.Size(96, 16);
            this.WindowsLogin.TabIndex = 38;
            this.WindowsLogin.Text = "Windows登录";
            this.WindowsLogin.UseVisualStyleBackColor = true;
            this.WindowsLogin.CheckedChanged += new System.EventHandler(this.WindowsLogin_CheckedChanged);
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(134, 98);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(53, 12);
            this.label8.TabIndex = 37;
            this.label8.Text = "身  份：";
            this.AConnName.Location = new System.Drawing.Point(195, 4);
            this.AConnName.Name = "AConnName";
            this.AConnName.Size = new System.Drawing.Size(120, 21);
            this.AConnName.TabIndex = 31;
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(134, 8);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(53, 12);
            this.label7.TabIndex = 36;
            this.label7.Text = "连接名：";
            this.PWD.Location = new System.Drawing.Point(195, 65);
            this.PWD.Name = "PWD";
            this.PWD.Size = new System.Drawing.Size(120, 21);
            this.PWD.TabIndex = 35;
            this.PWD.UseSystemPasswordChar = true;
            this.UID.Location = new System.Drawing.Point(195, 34);
            this.UID.Name = "UID";
            this.UID.Size = new System.Drawing.Size(120, 21);
            this.UID.TabIndex = 34;
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(134, 68);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 33;
            this.label4.Text = "密  码：";
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(134, 36);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 32;
            this.label3.Text = "用户名：";
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(134, 129);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 39;
            this.label2.Text = "服务器：";
            this.Server.Location = new System.Drawing.Point(195, 125);
            this.Server.Name = "Server";
            this.Server.Size = new System.Drawing.Size(120, 21);
            this.Server.TabIndex = 40;
            this.Port.Location = new System.Drawing.Point(195, 157);
            this.Port.Name = "Port";
            this.Port.Size = new System.Drawing.Size(120, 21);
            this.Port.TabIndex = 42;
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(134, 160);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 41;
            this.label5.Text = "端口号：";
            this.DataBase.Location = new System.Drawing.Point(195, 189);
            this.DataBase.Name = "DataBase";
            this.DataBase.Size = new System.Drawing.Size(120, 21);
            this.DataBase.TabIndex = 44;
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(134, 192);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(53, 12);
            this.label9.TabIndex = 43;
            this.label9.Text = "数据库：";
            this.ExitMe.Location = new System.Drawing.Point(270, 220);
            this.ExitMe.Name = "ExitMe";
            this.ExitMe.Size = new System.Drawing.Size(46, 23);
            this.ExitMe.TabIndex = 47;
            this.ExitMe.Text = "退出";
            this.ExitMe.UseVisualStyleBackColor = true;
            this.ExitMe.Click += new System.EventHandler(this.ExitMe_Click);
            this.Confirm.Location = new System.Drawing.Point(194, 220);
            this.Confirm.Name = "Confirm";
            this.Confirm.Size = new System.Drawing.Size(46, 23);
            this.Confirm.TabIndex = 46;
            this.Confirm.Text = "确定";
            this.Confirm.UseVisualStyleBackColor = true;
            this.Confirm.Click += new System.EventHandler(this.Confirm_Click);
            this.TestConnection.Location = new System.Drawing.Point(114, 220);
            this.TestConnection.Name = "TestConnection";
            this.TestConnection.Size = new System.Drawing.Size(46, 23);
            this.TestConnection.TabIndex = 45;
            this.TestConnection.Text = "测试";
            this.TestConnection.UseVisualStyleBackColor = true;
            this.TestConnection.Click += new System.EventHandler(this.TestConnection_Click);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(322, 247);
            this.Controls.Add(this.ExitMe);
            this.Controls.Add(this.Confirm);
            this.Controls.Add(this.TestConnection);
            this.Controls.Add(this.DataBase);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.Port);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.Server);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.WindowsLogin);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.AConnName);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.PWD);
            this.Controls.Add(this.UID);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.ConnState);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ConnNames);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DBConnSql";
            this.Text = "SqlServer数据库连接";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DBConnSql_FormClosing);
            this.Load += new System.EventHandler(this.DBConnSql_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
