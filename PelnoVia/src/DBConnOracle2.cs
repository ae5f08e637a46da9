/*
 * Manages saved Oracle connections in a Windows Forms dialog. Load merges the active name and
 * string from app settings with the named strings of the "Oracle" config section into ConnDict,
 * then lists the names. Selecting a name parses its string into the user, password and data-source
 * boxes. Double-clicking deletes a name from the list and the section, and may reset the active
 * settings. Confirm saves only after TestConnect succeeds: it builds the string, stores it as
 * active and in the section, updates ConnDict, clears any "DBOPT" worksheet and closes.
 */
namespace PelnoVia
{
    using Microsoft.CSharp.RuntimeBinder;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    public partial class DBConnOracle2 : Form
    {
        private IContainer components = null;
        private Label ConnState;
        private TextBox AConnName;
        private TextBox PWD;
        private TextBox UID;
        private TextBox DSN;
        private Button ExitMe;
        private Button Confirm;
        private Button TestConnection;
        public Label DBQ;
        private Pblc pb = new Pblc();
        private ParseTNSNAMES parse = new ParseTNSNAMES();
        /// <summary>
        /// Maps each connection name to its stored string. Every list item's text is used directly
        /// as a key, so each list item must also be a key here.
        /// </summary>
        private Dictionary<string, string> ConnDict = new Dictionary<string, string>();
        private Label label6;
        private Label label5;
        private Label label7;
        private Label label4;
        private Label label3;
        private ListBox ConnNames;

        /// <summary>
        /// InitializeComponent creates the controls and attaches every handler, including Load and
        /// FormClosing.
        /// </summary>
        public DBConnOracle2()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Asks before deleting the selected name. The list is then rebuilt without it, in the same
        /// order as before.
        /// </summary>
        private void ConnNames_DoubleClick(object sender, EventArgs e)
        {
            if (this.ConnNames.SelectedItem == null)
            {
                return;
            }
            if (MessageBox.Show("是否删除连接  " + this.ConnNames.SelectedItem.ToString(), "删除连接", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // The name is read now because clearing the items below drops the selection.
                string item = this.ConnNames.SelectedItem.ToString();
                List<string> list = new List<string>();
                
                for (int i = 0; i < this.ConnNames.Items.Count; i++)
                {
                    // Items are compared by reference, so only the selected entry is dropped even
                    // if another item has equal text.
                    if (this.ConnNames.Items[i] != this.ConnNames.SelectedItem)
                    {
                        list.Add(this.ConnNames.Items[i].ToString());
                    }
                }
                this.ConnNames.Items.Clear();
                this.ConnNames.Items.AddRange(list.ToArray());
                // Only the first element whose name matches is removed. The loop stops right after
                // that, so enumeration does not continue over the changed collection.
                ConnSection section = ConfigMethod.GetSection("Oracle");
                foreach (DBConnElement element in section.ElementCollection)
                {
                    if (element.ConnName.Equals(item))
                    {
                        // Elements in the "Oracle" section are keyed by "Oracle" plus the
                        // connection name.
                        section.ElementCollection.Remove("Oracle" + item);
                        break;
                    }
                }
                // This reads the stored string before the possible reset below.
                string appsetting = ConfigMethod.GetAppsetting("OracleConnStr");
                bool isActive = ConfigMethod.GetAppsetting("OracleConnName").Equals(item);
                // Deleting the active saved connection also clears the stored active name and
                // connection string.
                if (isActive)
                {
                    ConfigMethod.ReviseAppsetting("OracleConnName", "", true);
                    ConfigMethod.ReviseAppsetting("OracleConnStr", "", true);
                }
                // Oracle's active source settings are cleared only when the deleted connection was
                // active and they hold the same user, password and data source as its string.
                if (isActive && ConfigMethod.GetAppsetting("DataSource").Equals("Oracle") && ConfigMethod.GetAppsetting("UID").Equals(this.parse.GetUidOra(appsetting)) && ConfigMethod.GetAppsetting("PWD").Equals(this.parse.GetPwdOra(appsetting)) && ConfigMethod.GetAppsetting("DataBase").Equals(this.parse.GetDSNOra(appsetting)))
                {
                    ConfigMethod.ReviseAppsetting("DataSource", "", true);
                    ConfigMethod.ReviseAppsetting("Server", "", true);
                    ConfigMethod.ReviseAppsetting("UID", "", true);
                    ConfigMethod.ReviseAppsetting("PWD", "", true);
                    ConfigMethod.ReviseAppsetting("EditCode", "", true);
                }
                // Selecting the first remaining item refills the fields; with an empty list they
                // keep their last values.
                if (this.ConnNames.Items.Count > 0)
                {
                    this.ConnNames.SetSelected(0, true);
                }
            }
        }

        /// <summary>
        /// Refills the edit boxes from the ConnDict string of the newly selected name.
        /// </summary>
        private void ConnNames_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.ConnNames.SelectedItem == null)
            {
                return;
            }
            string item = this.ConnNames.SelectedItem.ToString();
            // Each pattern is non-greedy up to the first ";". For example, "UID=.*?(;)" matches
            // "UID=u1;" in "DSN=db1;UID=u1;PWD=p1;".
            string pattern = "UID=.*?(;)";
            string str3 = "PWD=.*?(;)";
            string str4 = "DSN=.*?(;)";
            // An empty stored string leaves every field unchanged, including the name.
            string input = this.ConnDict[item];
            if (input.Length != 0)
            {
                this.AConnName.Text = item;
                // Each pattern needs a trailing semicolon, as Confirm_Click writes, e.g.
                // "DSN=db1;UID=u1;PWD=p1;". A missing key keeps that field's previous text.
                if (Regex.IsMatch(input, pattern))
                {
                    this.UID.Text = this.parse.GetUidOra(input);
                }
                if (Regex.IsMatch(input, str3))
                {
                    this.PWD.Text = this.parse.GetPwdOra(input);
                }
                if (Regex.IsMatch(input, str4))
                {
                    this.DSN.Text = this.parse.GetDSNOra(input);
                }
            }
        }

        /// <summary>
        /// Runs for every close, including the one at the end of Confirm_Click.
        /// </summary>
        private void DBConnOracle2_FormClosing(object sender, FormClosingEventArgs e)
        {
            // This only warns; closing is not cancelled.
            if (!this.TestConnExist())
            {
                MessageBox.Show("检测到没有设置一个可用的连接名", "设置连接", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Builds ConnDict and the list before centring the form.
        /// </summary>
        private void DBConnOracle2_Load(object sender, EventArgs e)
        {
            int width = SystemInformation.WorkingArea.Width;
            int height = SystemInformation.WorkingArea.Height;
            string appsetting = ConfigMethod.GetAppsetting("OracleConnName");
            string str3 = ConfigMethod.GetAppsetting("OracleConnStr");
            if (appsetting.Length > 0)
            {
                // The active connection is added first, so a same-named element from the section
                // below overwrites its string.
                this.ConnDict[appsetting] = str3;
            }
            foreach (DBConnElement element in ConfigMethod.GetSection("Oracle").ElementCollection)
            {
                this.ConnDict[element.ConnName] = element.ConnStr;
            }
            if (this.ConnDict.Count > 0)
            {
                // Selecting index 0 raises SelectedIndexChanged, which fills the boxes from the
                // first key's string.
                object[] items = this.ConnDict.Keys.ToArray<string>();
                this.ConnNames.Items.AddRange(items);
                this.ConnNames.SetSelected(0, true);
            }
            // This centres the form on the working area, e.g. a height of 1040 and a form height
            // of 230 give Top = 520 - 115 = 405.
            this.Top = (height / 2) - (base.Height / 2);
            this.Left = (width / 2) - (base.Width / 2);
        }

        private void ExitMe_Click(object sender, EventArgs e)
        {
            // The Exit button closes only when TestConnExist passes, unlike the window's close
            // box.
            if (!this.TestConnExist())
            {
                MessageBox.Show("没有设置一个可用的连接名", "设置连接", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                base.Close();
            }
        }

        /// <summary>
        /// Creates and places all controls and wires their events. ClientSize 0x141 by 0xc2 is 321
        /// by 194 pixels. The tab order runs TestConnection (34), Confirm (35), ExitMe (36). PWD
        /// masks its text with the system password character.
        /// </summary>
        private void InitializeComponent()
        {
            this.label5 = new Label();
            this.ConnNames = new ListBox();
            this.ConnState = new Label();
            this.label6 = new Label();
            this.AConnName = new TextBox();
            this.label7 = new Label();
            this.PWD = new TextBox();
            this.UID = new TextBox();
            this.label4 = new Label();
            this.label3 = new Label();
            this.DSN = new TextBox();
            this.DBQ = new Label();
            this.ExitMe = new Button();
            this.Confirm = new Button();
            this.TestConnection = new Button();
            base.SuspendLayout();
            this.label5.AutoSize = true;
            this.label5.Location = new Point(5, 8);
            this.label5.Name = "label5";
            this.label5.Size = new Size(0x35, 12);
            this.label5.TabIndex = 0x15;
            this.label5.Text = "连接名：";
            this.ConnNames.FormattingEnabled = true;
            this.ConnNames.ItemHeight = 12;
            this.ConnNames.Location = new Point(7, 0x20);
            this.ConnNames.Name = "ConnNames";
            this.ConnNames.Size = new Size(120, 0x7c);
            this.ConnNames.TabIndex = 0x14;
            this.ConnNames.SelectedIndexChanged += new EventHandler(this.ConnNames_SelectedIndexChanged);
            this.ConnNames.DoubleClick += new EventHandler(this.ConnNames_DoubleClick);
            this.ConnState.AutoSize = true;
            this.ConnState.Location = new Point(0x27, 0xac);
            this.ConnState.Name = "ConnState";
            this.ConnState.Size = new Size(0, 12);
            this.ConnState.TabIndex = 0x19;
            this.label6.AutoSize = true;
            this.label6.Location = new Point(5, 0xad);
            this.label6.Name = "label6";
            this.label6.Size = new Size(0x29, 12);
            this.label6.TabIndex = 0x18;
            this.label6.Text = "状态：";
            this.AConnName.Location = new Point(0xc1, 0x16);
            this.AConnName.Name = "AConnName";
            this.AConnName.Size = new Size(120, 0x15);
            this.AConnName.TabIndex = 0x1a;
            this.label7.AutoSize = true;
            this.label7.Location = new Point(0x86, 0x1a);
            this.label7.Name = "label7";
            this.label7.Size = new Size(0x35, 12);
            this.label7.TabIndex = 0x1f;
            this.label7.Text = "连接名：";
            this.PWD.Location = new Point(0xc1, 0x60);
            this.PWD.Name = "PWD";
            this.PWD.Size = new Size(120, 0x15);
            this.PWD.TabIndex = 30;
            this.PWD.UseSystemPasswordChar = true;
            this.UID.Location = new Point(0xc1, 0x3b);
            this.UID.Name = "UID";
            this.UID.Size = new Size(120, 0x15);
            this.UID.TabIndex = 0x1d;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(0x86, 0x65);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x35, 12);
            this.label4.TabIndex = 0x1c;
            this.label4.Text = "密  码：";
            this.label3.AutoSize = true;
            this.label3.Location = new Point(0x86, 0x40);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x35, 12);
            this.label3.TabIndex = 0x1b;
            this.label3.Text = "用户名：";
            this.DSN.Location = new Point(0xc1, 0x86);
            this.DSN.Name = "DSN";
            this.DSN.Size = new Size(120, 0x15);
            this.DSN.TabIndex = 0x21;
            this.DBQ.AutoSize = true;
            this.DBQ.Location = new Point(0x86, 0x8b);
            this.DBQ.Name = "DBQ";
            this.DBQ.Size = new Size(0x3b, 12);
            this.DBQ.TabIndex = 0x20;
            this.DBQ.Text = "DSN名称：";
            this.ExitMe.Location = new Point(0x10b, 0xa6);
            this.ExitMe.Name = "ExitMe";
            this.ExitMe.Size = new Size(0x2e, 0x17);
            this.ExitMe.TabIndex = 0x24;
            this.ExitMe.Text = "退出";
            this.ExitMe.UseVisualStyleBackColor = true;
            this.ExitMe.Click += new EventHandler(this.ExitMe_Click);
            this.Confirm.Location = new Point(0xc4, 0xa6);
            this.Confirm.Name = "Confirm";
            this.Confirm.Size = new Size(0x2e, 0x17);
            this.Confirm.TabIndex = 0x23;
            this.Confirm.Text = "确定";
            this.Confirm.UseVisualStyleBackColor = true;
            this.Confirm.Click += new EventHandler(this.Confirm_Click);
            this.TestConnection.Location = new Point(0x7d, 0xa6);
            this.TestConnection.Name = "TestConnection";
            this.TestConnection.Size = new Size(0x2e, 0x17);
            this.TestConnection.TabIndex = 0x22;
            this.TestConnection.Text = "测试";
            this.TestConnection.UseVisualStyleBackColor = true;
            this.TestConnection.Click += new EventHandler(this.TestConnection_Click);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x141, 0xc2);
            base.Controls.Add(this.ExitMe);
            base.Controls.Add(this.Confirm);
            base.Controls.Add(this.TestConnection);
            base.Controls.Add(this.DSN);
            base.Controls.Add(this.DBQ);
            base.Controls.Add(this.AConnName);
            base.Controls.Add(this.label7);
            base.Controls.Add(this.PWD);
            base.Controls.Add(this.UID);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.ConnState);
            base.Controls.Add(this.label6);
            base.Controls.Add(this.label5);
            base.Controls.Add(this.ConnNames);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "DBConnOracle2";
            this.Text = "Oracle数据库连接";
            base.FormClosing += new FormClosingEventHandler(this.DBConnOracle2_FormClosing);
            base.Load += new EventHandler(this.DBConnOracle2_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// The base Dispose runs on every call, but components is disposed only when disposing and
        /// it is not null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The result of TestConnect is discarded here, so no settings are changed.
        /// </summary>
        private void TestConnection_Click(object sender, EventArgs e)
        {
            this.TestConnect();
        }

        private void Confirm_Click(object sender, EventArgs e)
        {
            // Nothing is saved unless the test connection succeeds.
            if (this.TestConnect())
            {
                // AConnName is saved untrimmed, while the three connection values are trimmed.
                string str = this.AConnName.Text;
                // The format must match the UID/PWD/DSN patterns in
                // ConnNames_SelectedIndexChanged, each value ending in ";".
                string[] textArray1 = new string[] { "DSN=", this.DSN.Text.Trim(), ";UID=", this.UID.Text.Trim(), ";PWD=", this.PWD.Text.Trim(), ";" };
                string text = string.Concat(textArray1);
                // The active string and name are written before the section element. All three
                // hold the same string.
                ConfigMethod.ReviseAppsetting("OracleConnStr", text, true);
                ConfigMethod.ReviseAppsetting("OracleConnName", str, true);
                ConfigMethod.ReviseOraCnnElement("Oracle", "Oracle", str, text);
                PblcVar.ComputeType = "Oracle";
                ConfigMethod.ReviseAppsetting("ComputeType", "Oracle", true);
                this.pb.ReviseConnectionSettings("Oracle", "", this.DSN.Text.Trim(), this.UID.Text.Trim(), this.PWD.Text.Trim(), "");
                // This keeps reselection in sync with what was just saved.
                this.ConnDict[str] = text;
                this.pb.ButtonAble();
                this.pb.ReviseDatabaseConnectTag();
                this.pb.ButtonAble();
                this.pb.ButtonDisable();
                // The sheet is looked up by name only after checking that it exists.
                if (PblcDBOPT.IsWorksheetIn("DBOPT"))
                {
                    Globals.ThisAddIn.Application.Worksheets["DBOPT"].Activate();
                    // 0x100000 rows by 0x4000 columns is 1,048,576 x 16,384, the whole sheet grid,
                    // so all contents and formats are cleared.
                    Globals.ThisAddIn.Application.Worksheets["DBOPT"].Range[Globals.ThisAddIn.Application.Worksheets["DBOPT"].Cells[2, 1], Globals.ThisAddIn.Application.Worksheets["DBOPT"].Cells[0x100000, 0x4000]].Clear();
                }
                // Closing raises FormClosing, which checks TestConnExist again.
                base.Close();
            }
        }
    }
}
