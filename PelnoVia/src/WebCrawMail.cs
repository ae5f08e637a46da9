/*
 * A mail-schedule settings dialog: on load it fills text boxes and a once/loop radio pair from
 * values read through ConfigMethod, then centres itself in the screen working area. Confirm writes
 * every field back under the same keys and closes, while Exit closes without saving. Typing a
 * sender address fills the server box with "smtp." plus the part after "@". After load, resizing
 * is held between the starting size and 1.3 times it.
 */
using Newtonsoft.Json;
using System;
using System.Web;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Win32;

namespace PelnoVia
{
    public class WebCrawMail : Form
    {
        /// <summary>
        /// Width and height captured at load; they are both the minimum size and the base for the
        /// 1.3 cap in the Resize handler.
        /// </summary>
        private int wid;
        private int hgt;
        /// <summary>
        /// Stays false until load, so Resize events raised while the designer code sets the size do
        /// nothing instead of clamping against zero stored sizes.
        /// </summary>
        private bool kj;
        private IContainer components;
        private TextBox TimeInterval;
        private Label label7;
        private TextBox EmailSubject;
        private Label label6;
        private Button ExitMe;
        private Button Confirm;
        private GroupBox groupBox2;
        private TextBox EmailCopyto;
        private Label label5;
        private TextBox EmailReciever;
        private Label label4;
        private GroupBox groupBox1;
        private TextBox EmailPwd;
        private Label label3;
        private TextBox EmailType;
        private Label label2;
        private TextBox EmailSender;
        private Label label1;
        private RadioButton OnceATime;
        private RadioButton StillLoop;
        public WebCrawMail()
        {
            InitializeComponent();
        }

        private void MailSetup_Load(object sender, EventArgs e)
        {
            wid = base.Width;
            hgt = base.Height;
            kj = true;
            EmailSender.Text = ConfigMethod.GetAppsetting("EmailSender");
            EmailPwd.Text = ConfigMethod.GetAppsetting("EmailPwd");
            EmailType.Text = ConfigMethod.GetAppsetting("EmailType");
            EmailReciever.Text = ConfigMethod.GetAppsetting("EmailReciever");
            EmailCopyto.Text = ConfigMethod.GetAppsetting("EmailCopyto");
            EmailSubject.Text = ConfigMethod.GetAppsetting("EmailSubject");
            TimeInterval.Text = ConfigMethod.GetAppsetting("TimeInterval");
            // Only the exact text "true" selects StillLoop; any other stored value selects
            // OnceATime.
            if (ConfigMethod.GetAppsetting("StillLoop").Equals("true"))
            {
                StillLoop.Checked = true;
            }
            else
            {
                OnceATime.Checked = true;
            }
            // Half the working area minus half the form gives the centred corner, e.g. height 1040
            // and form 336 give Top 520 - 168 = 352.
            int screenwidth = SystemInformation.WorkingArea.Width / 2;/** 得到屏幕工作区域宽度 */
            int screenheight = SystemInformation.WorkingArea.Height / 2;/** 得到屏幕工作区域高度 */
            //获得窗口左上角的位置
            this.Top = screenheight - this.Height / 2;/// 2是为了让 这个窗体 位于中间
            this.Left = screenwidth - this.Width / 2;/// 2是为了让 这个窗体 位于中间
        }

        private void ExitMe_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void Confirm_Click(object sender, EventArgs e)
        {
            ConfigMethod.ReviseAppsetting("EmailSender", EmailSender.Text, true);
            ConfigMethod.ReviseAppsetting("EmailPwd", EmailPwd.Text, true);
            ConfigMethod.ReviseAppsetting("EmailType", EmailType.Text, true);
            ConfigMethod.ReviseAppsetting("EmailReciever", EmailReciever.Text, true);
            ConfigMethod.ReviseAppsetting("EmailCopyto", EmailCopyto.Text, true);
            ConfigMethod.ReviseAppsetting("EmailSubject", EmailSubject.Text, true);
            ConfigMethod.ReviseAppsetting("TimeInterval", TimeInterval.Text, true);
            // Stored as the literal "true" or "false", the same form the load check compares
            // against.
            if (StillLoop.Checked)
            {
                ConfigMethod.ReviseAppsetting("StillLoop", "true", true);
            }
            else
            {
                ConfigMethod.ReviseAppsetting("StillLoop", "false", true);
            }
            Close();
        }

        private void EmailSender_TextChanged(object sender, EventArgs e)
        {
            string st = EmailSender.Text.Trim();
            if (st.Contains("@"))
            {
                Match m1 = Regex.Match(st, "@.*");// 以@开始 
                if (m1 != null)
                {
                    this.EmailType.Text = "smtp." + m1.ToString().Replace("@", ""); ;
                }
            }
        }

        private void WebCrawMail_Resize(object sender, EventArgs e)
        {
            if (!kj)
            {
                return;
            }
            // Caps each side at 1.3 times its starting size, e.g. a starting height of 336 allows
            // at most 436.8, which Convert.ToInt32 rounds to 437.
            if (base.Height > (double)hgt * 1.3)
            {
                base.Height = Convert.ToInt32((double)hgt * 1.3);
            }
            if ((double)base.Width > (double)wid * 1.3)
            {
                base.Width = Convert.ToInt32((double)wid * 1.3);
            }
            // The starting size is also the floor, so the form cannot shrink below it.
            if (base.Height < hgt)
            {
                base.Height = hgt;
            }
            if (base.Width < wid)
            {
                base.Width = wid;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout that also wires the Load, Resize, TextChanged and Click handlers the
        /// methods above depend on.
        /// </summary>
        private void InitializeComponent()
        {
            this.TimeInterval = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.EmailSubject = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.ExitMe = new System.Windows.Forms.Button();
            this.Confirm = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.EmailCopyto = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.EmailReciever = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.EmailPwd = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.EmailType = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.EmailSender = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.OnceATime = new System.Windows.Forms.RadioButton();
            this.StillLoop = new System.Windows.Forms.RadioButton();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // TimeInterval
            // 
            this.TimeInterval.Location = new System.Drawing.Point(105, 233);
            this.TimeInterval.Name = "TimeInterval";
            this.TimeInterval.Size = new System.Drawing.Size(77, 21);
            this.TimeInterval.TabIndex = 15;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(5, 238);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(101, 12);
            this.label7.TabIndex = 14;
            this.label7.Text = "定时间隔(毫秒)：";
            // 
            // EmailSubject
            // 
            this.EmailSubject.Location = new System.Drawing.Point(105, 197);
            this.EmailSubject.Name = "EmailSubject";
            this.EmailSubject.Size = new System.Drawing.Size(172, 21);
            this.EmailSubject.TabIndex = 13;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(5, 202);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(101, 12);
            this.label6.TabIndex = 12;
            this.label6.Text = "主题(同附件名)：";
            // 
            // ExitMe
            // 
            this.ExitMe.Location = new System.Drawing.Point(202, 266);
            this.ExitMe.Name = "ExitMe";
            this.ExitMe.Size = new System.Drawing.Size(75, 23);
            this.ExitMe.TabIndex = 11;
            this.ExitMe.Text = "退  出";
            this.ExitMe.UseVisualStyleBackColor = true;
            this.ExitMe.Click += new System.EventHandler(this.ExitMe_Click);
            // 
            // Confirm
            // 
            this.Confirm.Location = new System.Drawing.Point(8, 266);
            this.Confirm.Name = "Confirm";
            this.Confirm.Size = new System.Drawing.Size(75, 23);
            this.Confirm.TabIndex = 10;
            this.Confirm.Text = "确  定";
            this.Confirm.UseVisualStyleBackColor = true;
            this.Confirm.Click += new System.EventHandler(this.Confirm_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.EmailCopyto);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.EmailReciever);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Location = new System.Drawing.Point(2, 116);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(281, 72);
            this.groupBox2.TabIndex = 9;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "收件人设置(多人可用分号隔开)";
            // 
            // EmailCopyto
            // 
            this.EmailCopyto.Location = new System.Drawing.Point(68, 46);
            this.EmailCopyto.Name = "EmailCopyto";
            this.EmailCopyto.Size = new System.Drawing.Size(207, 21);
            this.EmailCopyto.TabIndex = 3;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(7, 51);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 2;
            this.label5.Text = "抄  送：";
            // 
            // EmailReciever
            // 
            this.EmailReciever.Location = new System.Drawing.Point(68, 17);
            this.EmailReciever.Name = "EmailReciever";
            this.EmailReciever.Size = new System.Drawing.Size(207, 21);
            this.EmailReciever.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(7, 21);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 0;
            this.label4.Text = "收件人：";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.EmailPwd);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.EmailType);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.EmailSender);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(2, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(281, 100);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "发件人设置";
            // 
            // EmailPwd
            // 
            this.EmailPwd.Location = new System.Drawing.Point(68, 45);
            this.EmailPwd.Name = "EmailPwd";
            this.EmailPwd.Size = new System.Drawing.Size(207, 21);
            this.EmailPwd.TabIndex = 2;
            this.EmailPwd.UseSystemPasswordChar = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 77);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "邮  箱：";
            // 
            // EmailType
            // 
            this.EmailType.Location = new System.Drawing.Point(68, 74);
            this.EmailType.Name = "EmailType";
            this.EmailType.Size = new System.Drawing.Size(207, 21);
            this.EmailType.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 49);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "密  码：";
            // 
            // EmailSender
            // 
            this.EmailSender.Location = new System.Drawing.Point(68, 16);
            this.EmailSender.Name = "EmailSender";
            this.EmailSender.Size = new System.Drawing.Size(207, 21);
            this.EmailSender.TabIndex = 1;
            this.EmailSender.TextChanged += new System.EventHandler(this.EmailSender_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "发件人：";
            // 
            // OnceATime
            // 
            this.OnceATime.AutoSize = true;
            this.OnceATime.Location = new System.Drawing.Point(186, 236);
            this.OnceATime.Name = "OnceATime";
            this.OnceATime.Size = new System.Drawing.Size(47, 16);
            this.OnceATime.TabIndex = 16;
            this.OnceATime.TabStop = true;
            this.OnceATime.Text = "一次";
            this.OnceATime.UseVisualStyleBackColor = true;
            // 
            // StillLoop
            // 
            this.StillLoop.AutoSize = true;
            this.StillLoop.Location = new System.Drawing.Point(234, 236);
            this.StillLoop.Name = "StillLoop";
            this.StillLoop.Size = new System.Drawing.Size(47, 16);
            this.StillLoop.TabIndex = 17;
            this.StillLoop.TabStop = true;
            this.StillLoop.Text = "循环";
            this.StillLoop.UseVisualStyleBackColor = true;
            // 
            // WebCrawMail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 297);
            this.Controls.Add(this.StillLoop);
            this.Controls.Add(this.OnceATime);
            this.Controls.Add(this.TimeInterval);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.EmailSubject);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.ExitMe);
            this.Controls.Add(this.Confirm);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WebCrawMail";
            this.Text = "定时邮件设置";
            this.Load += new System.EventHandler(this.MailSetup_Load);
            this.Resize += new System.EventHandler(this.WebCrawMail_Resize);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
