using System;
using System.Data.Odbc;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace PelnoVia
{
    public partial class DBConnOracle2
    {
        /// <summary>An active Oracle connection name is stored in the settings.</summary>
        private bool TestConnExist()
        {
            return !ConfigMethod.GetAppsetting("OracleConnName").Equals("");
        }

        /// <summary>
        /// Opens the ODBC data source (DSN, UID, PWD as typed) and closes it again. Returns true only when the
        /// name passes IsRegularWords and the connection opens; the status label shows the result.
        /// </summary>
        private bool TestConnect()
        {
            this.ConnState.Text = "  ...  ";
            if (!this.pb.IsRegularWords(this.AConnName.Text))
            {
                MessageBox.Show("连接名请填写数字字母或下划线", "填写连接名", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            if (this.DSN.Text.Trim().Length == 0)
            {
                MessageBox.Show("请填写数据源名称(DSN)", "填写DSN", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            // DoEvents lets the "..." status repaint before the test blocks the UI thread.
            Application.DoEvents();
            Thread.Sleep(200);
            string cs = "DSN=" + this.DSN.Text.Trim() + ";UID=" + this.UID.Text.Trim() + ";PWD=" + this.PWD.Text.Trim() + ";";
            bool ok;
            try
            {
                using (OdbcConnection c = new OdbcConnection(cs))
                {
                    c.ConnectionTimeout = 10;
                    c.Open();
                    c.Close();
                }
                ok = true;
            }
            catch (Exception)
            {
                ok = false;
            }
            if (ok)
            {
                this.ConnState.Text = "连接成功！";
                this.ConnState.ForeColor = Color.Black;
                return true;
            }
            this.ConnState.Text = "连接失败！";
            this.ConnState.ForeColor = Color.Red;
            return false;
        }
    }
}
