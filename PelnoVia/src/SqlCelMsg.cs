/*
 * Pages through a list of tips one at a time. The current position is kept only in the app setting
 * "tiplimit", and the count in "tiptotal". The previous and next handlers rewrite that setting,
 * read it back through the limit property and pass it to queryTips. Load does the same but passes
 * "1" as the second argument instead of "0". The checkbox saves an opt-out flag.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics;


namespace PelnoVia
{
    public partial class SqlCelMsg : Form
    {
        Pblc pb = new Pblc();

        public string greed = "Welcome to SqlCel !!!";

        public SqlCelMsg()
        {
            InitializeComponent();
        }
        
        private void replyAuthor_Click(object sender, EventArgs e)
        {
            new WriteToAuthor().Show();
        }

        /// <summary>
        /// Re-reads both settings on every access and returns 0 once the stored position reaches
        /// the total. For example, tiplimit 5 with tiptotal 5 yields 0, while 3 with 5 yields 3.
        /// </summary>
        int limit
        {
            get 
            {

                int limit = Convert.ToInt32(ConfigMethod.GetAppsetting("tiplimit"));
                int total = Convert.ToInt32(ConfigMethod.GetAppsetting("tiptotal"));

                if (limit >= total)
                {
                    return 0;
                }

                return limit;
            }
        }

        int totaltips
        {
            get
            {
                return Convert.ToInt32(ConfigMethod.GetAppsetting("tiptotal"));
            }
        }

        private void SqlCelMsg_Load(object sender, EventArgs e)
        {
            queryTips(limit.ToString(), "1");
        }

        private void previoustip_Click(object sender, EventArgs e)
        {
            // At position 0 the handler only disables the previous button and returns, so no query
            // runs.
            if (limit > 0)
            {
                ConfigMethod.ReviseAppsetting("tiplimit", (limit - 1).ToString(), true);
                previoustip.Enabled = true; nexttip.Enabled = true;
            }
            else 
            { 
                previoustip.Enabled = false; 
                nexttip.Enabled = true; 
                return; 
            }

            // limit is read again here, so it reflects the value just written.
            queryTips(limit.ToString(), "0");
        }

        private void nexttip_Click(object sender, EventArgs e)
        {
            // At the last position (4 when the total is 5) the setting stays unchanged and the
            // same position is queried again with next disabled.
            if (limit >= totaltips-1)
            {
                nexttip.Enabled = false;
                previoustip.Enabled = true;
            }
            else
            {
                ConfigMethod.ReviseAppsetting("tiplimit", (limit + 1).ToString(), true);
                previoustip.Enabled = true; nexttip.Enabled = true;
            }

            queryTips(limit.ToString(), "0");
        }

        private void queryTips(string limit , string total)
        {
            loader.qr.gsj(this, MethodBase.GetCurrentMethod(), 3879392, 230, 3879360 ,32 , 16776358 , 16162092, 144).gtk(this, new object[] { this, limit, total });
        }

        private void noalert_CheckedChanged(object sender, EventArgs e)
        {
            if (noalert.Checked)
            {
                ConfigMethod.ReviseAppsetting("notips", "T", true);
                // The opt-out time is stored in DateTime's default string form. Unchecking writes
                // only "F" and leaves this value in place.
                ConfigMethod.ReviseAppsetting("LastTipDate", DateTime.Now.ToString(), true);
            }
            else
            {
                ConfigMethod.ReviseAppsetting("notips", "F", true);
            }
        }

        private void QQ_Click(object sender, EventArgs e)
        {
            Process.Start("http://wpa.qq.com/msgrd?v=1&uin=100000000");
        }
    }
}
