using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    /// <summary>
    /// 网页爬虫任务窗格：“抓取标签”把网页的所有有值节点列在 WebCrawl 表的 A 列，每个单元格的批注记下
    /// 网址,序号,xpath,编码,请求方式,参数,文本类型；把需要的单元格（连同批注）放到模板表 WebCrawl_Model，
    /// “抓取数据”即按批注重新抓取这些节点（GetDataBegin），定时任务抓取后把模板存为附件发邮件（SendEmail）。
    /// </summary>
    public partial class WebCrwl
    {
        /// <summary>
        /// 抓取标签：请求网址（Get 或 Post，参数取 key1/val1、key2/val2），把每个有文本的节点写入 WebCrawl 表 A 列，
        /// 批注为 网址,序号,xpath,编码,请求方式,参数,文本类型。请求出错时请求方法已提示错误，这里不再继续。
        /// </summary>
        private void BrowseNow()
        {
            StreamReader sr = null;
            try
            {
                if (RequestType.Text.Equals("Post"))
                {
                    sr = PostResponseStream();
                }
                else
                {
                    sr = GetResponseStream();
                }
            }
            catch (Exception)
            {
                return;
            }
            doc = new HtmlAgilityPack.HtmlDocument();
            using (sr)
            {
                doc.Load(sr);
            }
            XpathList.Clear();
            Index = 0;
            Setxpath(doc.DocumentNode);

            CreateTableWebCrawler();
            Excel.Worksheet sht = app.ActiveWorkbook.Worksheets["WebCrawl"];
            app.ScreenUpdating = false;
            // 上次抓取的节点连同批注一起清除
            Excel.Range old = sht.Range[sht.Cells[2, 1], sht.Cells[1048576, 2]];
            old.ClearContents();
            old.ClearComments();
            List<ObjXpath> nodes = XpathList.FindAll(x => x.Value.Length > 0);//只显示有值的节点
            if (nodes.Count > 0)
            {
                string[,] values = new string[nodes.Count, 1];
                for (int i = 0; i < nodes.Count; i++)
                {
                    // 以 = 开头的文本加单引号，按文本存放
                    values[i, 0] = nodes[i].Value.StartsWith("=") ? "'" + nodes[i].Value : nodes[i].Value;
                }
                sht.Range[sht.Cells[2, 1], sht.Cells[nodes.Count + 1, 1]].Value = values;
                string url = Url.Text.Trim();
                string encode = Encodes.Text.Trim();
                string request = RequestType.Text.Trim();
                string post = PostStr();
                string textType = TextType.Text.Trim();
                for (int i = 0; i < nodes.Count; i++)
                {
                    sht.Cells[i + 2, 1].AddComment(string.Join(spliter, new string[] { url, nodes[i].id.ToString(), nodes[i].Key, encode, request, post, textType }));
                }
            }
            sht.Activate();
            app.ScreenUpdating = true;
        }

        /// <summary>
        /// 请求参数：key1=val1、key2=val2，键为空的一对不用
        /// </summary>
        private Dictionary<string, string> KeyValuePairs()
        {
            Dictionary<string, string> pairs = new Dictionary<string, string>();
            if (key1.Text.Trim().Length > 0)
            {
                pairs[key1.Text.Trim()] = val1.Text.Trim();
            }
            if (key2.Text.Trim().Length > 0)
            {
                pairs[key2.Text.Trim()] = val2.Text.Trim();
            }
            return pairs;
        }

        /// <summary>
        /// 模板表 WebCrawl_Model：没有时添加在最后，激活它时显示任务窗格，离开到其它表时隐藏
        /// </summary>
        private void CreateModel()
        {
            Excel.Workbook book = app.ActiveWorkbook;
            if (!PblcDBOPT.IsWorksheetIn("WebCrawl_Model"))
            {
                PblcDBOPT.AddATable("WebCrawl_Model");
                Excel.Worksheet model = book.Worksheets["WebCrawl_Model"];
                ((Excel.DocEvents_Event)model).Activate += new Excel.DocEvents_ActivateEventHandler(Mdl_ActivateEvent);
                model.Deactivate += new Excel.DocEvents_DeactivateEventHandler(WebScrawl_Deactivate);
                // 新表添加时已成为活动表，那时还没有接上激活事件
                Mdl_ActivateEvent();
            }
            book.Worksheets["WebCrawl_Model"].Activate();
        }

        /// <summary>
        /// 爬虫表 WebCrawl：没有时添加（SqlCelRibbon.AddWebCrawlSheet），激活它时显示任务窗格，离开时隐藏
        /// </summary>
        private void CreateTableWebCrawler()
        {
            if (SqlCelRibbon.AddWebCrawlSheet())
            {
                Excel.Worksheet sht = app.ActiveWorkbook.Worksheets["WebCrawl"];
                ((Excel.DocEvents_Event)sht).Activate += new Excel.DocEvents_ActivateEventHandler(WebScrawl_ActivateEvent);
                sht.Deactivate += new Excel.DocEvents_DeactivateEventHandler(WebScrawl_Deactivate);
                // 新表添加时已成为活动表，那时还没有接上激活事件
                WebScrawl_ActivateEvent();
            }
        }

        /// <summary>
        /// 发送邮件：定时任务保存的结果（tempFile）作附件，发件人、密码、SMTP服务器、收件人、抄送和主题取邮件设置（WebCrawMail），端口取 EmailPort（没有时为25）
        /// </summary>
        private void SendEmail()
        {
            string sender = ConfigMethod.GetAppsetting("EmailSender") ?? "";
            string pwd = ConfigMethod.GetAppsetting("EmailPwd") ?? "";
            string host = ConfigMethod.GetAppsetting("EmailType") ?? "";
            string reciever = ConfigMethod.GetAppsetting("EmailReciever") ?? "";
            string copyto = ConfigMethod.GetAppsetting("EmailCopyto") ?? "";
            string subject = ConfigMethod.GetAppsetting("EmailSubject") ?? "";
            int port;
            if (!int.TryParse(ConfigMethod.GetAppsetting("EmailPort"), out port))
            {
                port = 25;
            }
            char[] splt = new char[] { ';', ',', '；', '，' };
            using (MailMessage mail = new MailMessage())
            {
                mail.From = new MailAddress(sender.Trim());
                foreach (string to in reciever.Split(splt, StringSplitOptions.RemoveEmptyEntries))
                {
                    mail.To.Add(to.Trim());
                }
                foreach (string cc in copyto.Split(splt, StringSplitOptions.RemoveEmptyEntries))
                {
                    mail.CC.Add(cc.Trim());
                }
                mail.Subject = subject;
                mail.SubjectEncoding = Encoding.UTF8;
                mail.Body = subject + "：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm") + " 的抓取结果见附件。";
                mail.BodyEncoding = Encoding.UTF8;
                if (tempFile.Length > 0 && File.Exists(tempFile))
                {
                    mail.Attachments.Add(new Attachment(tempFile));
                }
                using (SmtpClient smtp = new SmtpClient(host.Trim(), port))
                {
                    smtp.DeliveryMethod = SmtpDeliveryMethod.Network;
                    smtp.Credentials = new NetworkCredential(sender.Trim(), pwd);
                    smtp.Send(mail);
                }
            }
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.Url = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.RequestType = new System.Windows.Forms.ComboBox();
            this.Encodes = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.TextType = new System.Windows.Forms.ComboBox();
            this.Details = new System.Windows.Forms.Button();
            this.OpenWeb = new System.Windows.Forms.Button();
            this.SearchResorc = new System.Windows.Forms.Button();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.key1 = new System.Windows.Forms.TextBox();
            this.key2 = new System.Windows.Forms.TextBox();
            this.val1 = new System.Windows.Forms.TextBox();
            this.val2 = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ShowModel = new System.Windows.Forms.Button();
            this.ImModel = new System.Windows.Forms.Button();
            this.SvModel = new System.Windows.Forms.Button();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.GetData = new System.Windows.Forms.Button();
            this.SaveData = new System.Windows.Forms.Button();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.Lables = new System.Windows.Forms.Button();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.Condit = new System.Windows.Forms.ComboBox();
            this.ConditValue = new System.Windows.Forms.ComboBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.UpNumber = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.DownNumber = new System.Windows.Forms.NumericUpDown();
            this.GetLabels = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.OrgCell = new System.Windows.Forms.Button();
            this.Slctadd = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.PasteCell = new System.Windows.Forms.Button();
            this.PasteAdd = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.Prepare = new System.Windows.Forms.Button();
            this.Preview = new System.Windows.Forms.Button();
            this.Combine = new System.Windows.Forms.Button();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.MailSetups = new System.Windows.Forms.Button();
            this.StartSchedule = new System.Windows.Forms.Button();
            this.StopSchedule = new System.Windows.Forms.Button();
            this.TimeSchedualStatus = new System.Windows.Forms.Label();
            this.OntimeWork = new System.Windows.Forms.Timer(this.components);
            this.DeleteFiles = new System.Windows.Forms.Timer(this.components);
            this.groupBox1.SuspendLayout();
            this.groupBox9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DownNumber)).BeginInit();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.Url);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.RequestType);
            this.groupBox1.Controls.Add(this.Encodes);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.TextType);
            this.groupBox1.Controls.Add(this.Details);
            this.groupBox1.Controls.Add(this.OpenWeb);
            this.groupBox1.Controls.Add(this.SearchResorc);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(225, 126);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "网页";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "网址：";
            // 
            // Url
            // 
            this.Url.Location = new System.Drawing.Point(45, 17);
            this.Url.Name = "Url";
            this.Url.Size = new System.Drawing.Size(172, 21);
            this.Url.TabIndex = 1;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 48);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 12);
            this.label5.TabIndex = 2;
            this.label5.Text = "请求：";
            // 
            // RequestType
            // 
            this.RequestType.FormattingEnabled = true;
            this.RequestType.Location = new System.Drawing.Point(45, 44);
            this.RequestType.Name = "RequestType";
            this.RequestType.Size = new System.Drawing.Size(70, 20);
            this.RequestType.TabIndex = 3;
            // 
            // Encodes
            // 
            this.Encodes.FormattingEnabled = true;
            this.Encodes.Location = new System.Drawing.Point(121, 44);
            this.Encodes.Name = "Encodes";
            this.Encodes.Size = new System.Drawing.Size(96, 20);
            this.Encodes.TabIndex = 4;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 74);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 12);
            this.label6.TabIndex = 5;
            this.label6.Text = "文本：";
            // 
            // TextType
            // 
            this.TextType.FormattingEnabled = true;
            this.TextType.Location = new System.Drawing.Point(45, 70);
            this.TextType.Name = "TextType";
            this.TextType.Size = new System.Drawing.Size(172, 20);
            this.TextType.TabIndex = 6;
            // 
            // Details
            // 
            this.Details.Location = new System.Drawing.Point(6, 96);
            this.Details.Name = "Details";
            this.Details.Size = new System.Drawing.Size(68, 23);
            this.Details.TabIndex = 7;
            this.Details.Text = "抓取标签";
            this.Details.UseVisualStyleBackColor = true;
            this.Details.Click += new System.EventHandler(this.Details_Click);
            // 
            // OpenWeb
            // 
            this.OpenWeb.Location = new System.Drawing.Point(78, 96);
            this.OpenWeb.Name = "OpenWeb";
            this.OpenWeb.Size = new System.Drawing.Size(68, 23);
            this.OpenWeb.TabIndex = 8;
            this.OpenWeb.Text = "打开网页";
            this.OpenWeb.UseVisualStyleBackColor = true;
            this.OpenWeb.Click += new System.EventHandler(this.OpenWeb_Click);
            // 
            // SearchResorc
            // 
            this.SearchResorc.Location = new System.Drawing.Point(150, 96);
            this.SearchResorc.Name = "SearchResorc";
            this.SearchResorc.Size = new System.Drawing.Size(68, 23);
            this.SearchResorc.TabIndex = 9;
            this.SearchResorc.Text = "搜索资源";
            this.SearchResorc.UseVisualStyleBackColor = true;
            this.SearchResorc.Click += new System.EventHandler(this.SearchResorc_Click);
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.splitContainer1);
            this.groupBox9.Location = new System.Drawing.Point(3, 132);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(225, 72);
            this.groupBox9.TabIndex = 1;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "参数（键 / 值）";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(3, 17);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.key1);
            this.splitContainer1.Panel1.Controls.Add(this.key2);
            this.splitContainer1.Panel2.Controls.Add(this.val1);
            this.splitContainer1.Panel2.Controls.Add(this.val2);
            this.splitContainer1.Size = new System.Drawing.Size(219, 52);
            this.splitContainer1.SplitterDistance = 95;
            this.splitContainer1.TabIndex = 0;
            // 
            // key1
            // 
            this.key1.Dock = System.Windows.Forms.DockStyle.Top;
            this.key1.Name = "key1";
            this.key1.Size = new System.Drawing.Size(95, 21);
            this.key1.TabIndex = 0;
            // 
            // key2
            // 
            this.key2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.key2.Name = "key2";
            this.key2.Size = new System.Drawing.Size(95, 21);
            this.key2.TabIndex = 1;
            // 
            // val1
            // 
            this.val1.Dock = System.Windows.Forms.DockStyle.Top;
            this.val1.Name = "val1";
            this.val1.Size = new System.Drawing.Size(120, 21);
            this.val1.TabIndex = 0;
            // 
            // val2
            // 
            this.val2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.val2.Name = "val2";
            this.val2.Size = new System.Drawing.Size(120, 21);
            this.val2.TabIndex = 1;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.ShowModel);
            this.groupBox2.Controls.Add(this.ImModel);
            this.groupBox2.Controls.Add(this.SvModel);
            this.groupBox2.Location = new System.Drawing.Point(3, 207);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(225, 48);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "模板";
            // 
            // ShowModel
            // 
            this.ShowModel.Location = new System.Drawing.Point(6, 18);
            this.ShowModel.Name = "ShowModel";
            this.ShowModel.Size = new System.Drawing.Size(68, 23);
            this.ShowModel.TabIndex = 0;
            this.ShowModel.Text = "显示模板";
            this.ShowModel.UseVisualStyleBackColor = true;
            this.ShowModel.Click += new System.EventHandler(this.ShowModel_Click);
            // 
            // ImModel
            // 
            this.ImModel.Location = new System.Drawing.Point(78, 18);
            this.ImModel.Name = "ImModel";
            this.ImModel.Size = new System.Drawing.Size(68, 23);
            this.ImModel.TabIndex = 1;
            this.ImModel.Text = "导入模板";
            this.ImModel.UseVisualStyleBackColor = true;
            this.ImModel.Click += new System.EventHandler(this.ImModel_Click);
            // 
            // SvModel
            // 
            this.SvModel.Location = new System.Drawing.Point(150, 18);
            this.SvModel.Name = "SvModel";
            this.SvModel.Size = new System.Drawing.Size(68, 23);
            this.SvModel.TabIndex = 2;
            this.SvModel.Text = "保存模板";
            this.SvModel.UseVisualStyleBackColor = true;
            this.SvModel.Click += new System.EventHandler(this.SvModel_Click);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.GetData);
            this.groupBox6.Controls.Add(this.SaveData);
            this.groupBox6.Location = new System.Drawing.Point(3, 258);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(150, 48);
            this.groupBox6.TabIndex = 3;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "数据";
            // 
            // GetData
            // 
            this.GetData.Location = new System.Drawing.Point(6, 18);
            this.GetData.Name = "GetData";
            this.GetData.Size = new System.Drawing.Size(68, 23);
            this.GetData.TabIndex = 0;
            this.GetData.Text = "抓取数据";
            this.GetData.UseVisualStyleBackColor = true;
            this.GetData.Click += new System.EventHandler(this.GetData_Click);
            // 
            // SaveData
            // 
            this.SaveData.Location = new System.Drawing.Point(78, 18);
            this.SaveData.Name = "SaveData";
            this.SaveData.Size = new System.Drawing.Size(68, 23);
            this.SaveData.TabIndex = 1;
            this.SaveData.Text = "保存数据";
            this.SaveData.UseVisualStyleBackColor = true;
            this.SaveData.Click += new System.EventHandler(this.SaveData_Click);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.Lables);
            this.groupBox5.Location = new System.Drawing.Point(156, 258);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(72, 48);
            this.groupBox5.TabIndex = 4;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "标签";
            // 
            // Lables
            // 
            this.Lables.Location = new System.Drawing.Point(6, 18);
            this.Lables.Name = "Lables";
            this.Lables.Size = new System.Drawing.Size(60, 23);
            this.Lables.TabIndex = 0;
            this.Lables.Text = "显示标签";
            this.Lables.UseVisualStyleBackColor = true;
            this.Lables.Click += new System.EventHandler(this.Lables_Click);
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.Condit);
            this.groupBox7.Controls.Add(this.ConditValue);
            this.groupBox7.Controls.Add(this.groupBox8);
            this.groupBox7.Controls.Add(this.GetLabels);
            this.groupBox7.Location = new System.Drawing.Point(3, 309);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(225, 100);
            this.groupBox7.TabIndex = 5;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "按条件选取（A列）";
            // 
            // Condit
            // 
            this.Condit.FormattingEnabled = true;
            this.Condit.Location = new System.Drawing.Point(6, 18);
            this.Condit.Name = "Condit";
            this.Condit.Size = new System.Drawing.Size(80, 20);
            this.Condit.TabIndex = 0;
            // 
            // ConditValue
            // 
            this.ConditValue.FormattingEnabled = true;
            this.ConditValue.Location = new System.Drawing.Point(92, 18);
            this.ConditValue.Name = "ConditValue";
            this.ConditValue.Size = new System.Drawing.Size(125, 20);
            this.ConditValue.TabIndex = 1;
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.label3);
            this.groupBox8.Controls.Add(this.UpNumber);
            this.groupBox8.Controls.Add(this.label4);
            this.groupBox8.Controls.Add(this.DownNumber);
            this.groupBox8.Location = new System.Drawing.Point(6, 42);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(140, 52);
            this.groupBox8.TabIndex = 2;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "偏移行数";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(4, 24);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "向上";
            // 
            // UpNumber
            // 
            this.UpNumber.Location = new System.Drawing.Point(33, 20);
            this.UpNumber.Name = "UpNumber";
            this.UpNumber.Size = new System.Drawing.Size(36, 21);
            this.UpNumber.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(71, 24);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 12);
            this.label4.TabIndex = 2;
            this.label4.Text = "向下";
            // 
            // DownNumber
            // 
            this.DownNumber.Location = new System.Drawing.Point(100, 20);
            this.DownNumber.Name = "DownNumber";
            this.DownNumber.Size = new System.Drawing.Size(36, 21);
            this.DownNumber.TabIndex = 3;
            // 
            // GetLabels
            // 
            this.GetLabels.Location = new System.Drawing.Point(152, 62);
            this.GetLabels.Name = "GetLabels";
            this.GetLabels.Size = new System.Drawing.Size(65, 23);
            this.GetLabels.TabIndex = 3;
            this.GetLabels.Text = "选取";
            this.GetLabels.UseVisualStyleBackColor = true;
            this.GetLabels.Click += new System.EventHandler(this.GetLabels_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.OrgCell);
            this.groupBox4.Controls.Add(this.Slctadd);
            this.groupBox4.Controls.Add(this.label2);
            this.groupBox4.Controls.Add(this.PasteCell);
            this.groupBox4.Controls.Add(this.PasteAdd);
            this.groupBox4.Location = new System.Drawing.Point(3, 412);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(225, 76);
            this.groupBox4.TabIndex = 6;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "复制单元格";
            // 
            // OrgCell
            // 
            this.OrgCell.Location = new System.Drawing.Point(6, 18);
            this.OrgCell.Name = "OrgCell";
            this.OrgCell.Size = new System.Drawing.Size(68, 23);
            this.OrgCell.TabIndex = 0;
            this.OrgCell.Text = "源单元格";
            this.OrgCell.UseVisualStyleBackColor = true;
            this.OrgCell.Click += new System.EventHandler(this.OrgCell_Click);
            // 
            // Slctadd
            // 
            this.Slctadd.Location = new System.Drawing.Point(80, 19);
            this.Slctadd.Name = "Slctadd";
            this.Slctadd.Size = new System.Drawing.Size(137, 21);
            this.Slctadd.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(80, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0, 12);
            this.label2.TabIndex = 2;
            // 
            // PasteCell
            // 
            this.PasteCell.Location = new System.Drawing.Point(6, 46);
            this.PasteCell.Name = "PasteCell";
            this.PasteCell.Size = new System.Drawing.Size(68, 23);
            this.PasteCell.TabIndex = 3;
            this.PasteCell.Text = "粘贴到";
            this.PasteCell.UseVisualStyleBackColor = true;
            this.PasteCell.Click += new System.EventHandler(this.PasteCell_Click);
            // 
            // PasteAdd
            // 
            this.PasteAdd.Location = new System.Drawing.Point(80, 47);
            this.PasteAdd.Name = "PasteAdd";
            this.PasteAdd.Size = new System.Drawing.Size(137, 21);
            this.PasteAdd.TabIndex = 4;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.Prepare);
            this.groupBox3.Controls.Add(this.Preview);
            this.groupBox3.Controls.Add(this.Combine);
            this.groupBox3.Location = new System.Drawing.Point(3, 491);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(225, 48);
            this.groupBox3.TabIndex = 7;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "拼接Url";
            // 
            // Prepare
            // 
            this.Prepare.Location = new System.Drawing.Point(6, 18);
            this.Prepare.Name = "Prepare";
            this.Prepare.Size = new System.Drawing.Size(68, 23);
            this.Prepare.TabIndex = 0;
            this.Prepare.Text = "准备";
            this.Prepare.UseVisualStyleBackColor = true;
            this.Prepare.Click += new System.EventHandler(this.Prepare_Click);
            // 
            // Preview
            // 
            this.Preview.Location = new System.Drawing.Point(78, 18);
            this.Preview.Name = "Preview";
            this.Preview.Size = new System.Drawing.Size(68, 23);
            this.Preview.TabIndex = 1;
            this.Preview.Text = "预览";
            this.Preview.UseVisualStyleBackColor = true;
            this.Preview.Click += new System.EventHandler(this.Preview_Click);
            // 
            // Combine
            // 
            this.Combine.Location = new System.Drawing.Point(150, 18);
            this.Combine.Name = "Combine";
            this.Combine.Size = new System.Drawing.Size(68, 23);
            this.Combine.TabIndex = 2;
            this.Combine.Text = "拼接";
            this.Combine.UseVisualStyleBackColor = true;
            this.Combine.Click += new System.EventHandler(this.Combine_Click);
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.MailSetups);
            this.groupBox10.Controls.Add(this.StartSchedule);
            this.groupBox10.Controls.Add(this.StopSchedule);
            this.groupBox10.Controls.Add(this.TimeSchedualStatus);
            this.groupBox10.Location = new System.Drawing.Point(3, 542);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(225, 70);
            this.groupBox10.TabIndex = 8;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "定时任务";
            // 
            // MailSetups
            // 
            this.MailSetups.Location = new System.Drawing.Point(6, 18);
            this.MailSetups.Name = "MailSetups";
            this.MailSetups.Size = new System.Drawing.Size(68, 23);
            this.MailSetups.TabIndex = 0;
            this.MailSetups.Text = "邮件设置";
            this.MailSetups.UseVisualStyleBackColor = true;
            this.MailSetups.Click += new System.EventHandler(this.MailSetups_Click);
            // 
            // StartSchedule
            // 
            this.StartSchedule.Location = new System.Drawing.Point(78, 18);
            this.StartSchedule.Name = "StartSchedule";
            this.StartSchedule.Size = new System.Drawing.Size(68, 23);
            this.StartSchedule.TabIndex = 1;
            this.StartSchedule.Text = "开启定时";
            this.StartSchedule.UseVisualStyleBackColor = true;
            this.StartSchedule.Click += new System.EventHandler(this.StartSchedule_Click);
            // 
            // StopSchedule
            // 
            this.StopSchedule.Location = new System.Drawing.Point(150, 18);
            this.StopSchedule.Name = "StopSchedule";
            this.StopSchedule.Size = new System.Drawing.Size(68, 23);
            this.StopSchedule.TabIndex = 2;
            this.StopSchedule.Text = "停止定时";
            this.StopSchedule.UseVisualStyleBackColor = true;
            this.StopSchedule.Click += new System.EventHandler(this.StopSchedule_Click);
            // 
            // TimeSchedualStatus
            // 
            this.TimeSchedualStatus.AutoSize = true;
            this.TimeSchedualStatus.Location = new System.Drawing.Point(6, 48);
            this.TimeSchedualStatus.Name = "TimeSchedualStatus";
            this.TimeSchedualStatus.Size = new System.Drawing.Size(0, 12);
            this.TimeSchedualStatus.TabIndex = 3;
            // 
            // OntimeWork
            // 
            this.OntimeWork.Interval = 60000;
            this.OntimeWork.Tick += new System.EventHandler(this.OntimeWork_Tick);
            // 
            // DeleteFiles
            // 
            this.DeleteFiles.Interval = 3600000;
            this.DeleteFiles.Tick += new System.EventHandler(this.DeleteFiles_Tick);
            // 
            // WebCrwl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox9);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox7);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox10);
            this.Name = "WebCrwl";
            this.Size = new System.Drawing.Size(232, 616);
            this.Load += new System.EventHandler(this.WebCrwl_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.groupBox9.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DownNumber)).EndInit();
            this.groupBox7.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
