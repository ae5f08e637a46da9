namespace PelnoVia
{
    partial class SqlCelRibbon : Microsoft.Office.Tools.Ribbon.RibbonBase
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public SqlCelRibbon()
            : base(Globals.Factory.GetRibbonFactory())
        {
            InitializeComponent();
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SqlCelRibbon));
            this.SQLCEL = this.Factory.CreateRibbonTab();
            this.SqlCel框 = this.Factory.CreateRibbonGroup();
            this.Funcs = this.Factory.CreateRibbonButton();
            this.FieldTruc = this.Factory.CreateRibbonButton();
            this.ReadOutTxt = this.Factory.CreateRibbonButton();
            this.DBOP = this.Factory.CreateRibbonTab();
            this.DBData = this.Factory.CreateRibbonGroup();
            this.CrossDataSource = this.Factory.CreateRibbonButton();
            this.InnOP = this.Factory.CreateRibbonTab();
            this.StatAnaly = this.Factory.CreateRibbonGroup();
            this.fastCmpt = this.Factory.CreateRibbonButton();
            this.queStat = this.Factory.CreateRibbonButton();
            this.VlookUpPlus = this.Factory.CreateRibbonButton();
            this.WordHandle = this.Factory.CreateRibbonGroup();
            this.GetWords = this.Factory.CreateRibbonButton();
            this.WdsFilter = this.Factory.CreateRibbonButton();
            this.WdToNum = this.Factory.CreateRibbonButton();
            this.NumToWd = this.Factory.CreateRibbonButton();
            this.OtherFuncs = this.Factory.CreateRibbonGroup();
            this.InputDateTime = this.Factory.CreateRibbonButton();
            this.DisableCalender = this.Factory.CreateRibbonButton();
            this.unixTimestamp = this.Factory.CreateRibbonButton();
            this.NumToDate = this.Factory.CreateRibbonButton();
            this.fillBlank = this.Factory.CreateRibbonButton();
            this.OtherFunc = this.Factory.CreateRibbonGroup();
            this.TrucLeft = this.Factory.CreateRibbonButton();
            this.TrucRight = this.Factory.CreateRibbonButton();
            this.TrucMid = this.Factory.CreateRibbonButton();
            this.WeeklyDate = this.Factory.CreateRibbonButton();
            this.TrucIP = this.Factory.CreateRibbonButton();
            this.TrucUrl = this.Factory.CreateRibbonButton();
            this.TrucEmail = this.Factory.CreateRibbonButton();
            this.TrucPhoneNum = this.Factory.CreateRibbonButton();
            this.SQLCEL.SuspendLayout();
            this.SqlCel框.SuspendLayout();
            this.DBOP.SuspendLayout();
            this.DBData.SuspendLayout();
            this.InnOP.SuspendLayout();
            this.StatAnaly.SuspendLayout();
            this.WordHandle.SuspendLayout();
            this.OtherFuncs.SuspendLayout();
            this.OtherFunc.SuspendLayout();
            this.SuspendLayout();
            // 
            // SQLCEL
            // 
            this.SQLCEL.Groups.Add(this.SqlCel框);
            this.SQLCEL.Label = "数据库提取";
            this.SQLCEL.Name = "SQLCEL";
            // 
            // SqlCel框
            // 
            this.SqlCel框.Items.Add(this.Funcs);
            this.SqlCel框.Items.Add(this.FieldTruc);
            this.SqlCel框.Items.Add(this.ReadOutTxt);
            this.SqlCel框.Label = "SqlCel";
            this.SqlCel框.Name = "SqlCel框";
            // 
            // Funcs
            // 
            this.Funcs.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.Funcs.Image = global::PelnoVia.Properties.Resources.Functions;
            this.Funcs.Label = "SqlFunc";
            this.Funcs.Name = "Funcs";
            this.Funcs.ShowImage = true;
            this.Funcs.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.Funcs_Click);
            // 
            // FieldTruc
            // 
            this.FieldTruc.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.FieldTruc.Image = global::PelnoVia.Properties.Resources.TrucFields;
            this.FieldTruc.Label = "截取字段";
            this.FieldTruc.Name = "FieldTruc";
            this.FieldTruc.ShowImage = true;
            this.FieldTruc.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.FieldTruc_Click);
            // 
            // ReadOutTxt
            // 
            this.ReadOutTxt.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.ReadOutTxt.Image = global::PelnoVia.Properties.Resources.ReadOut;
            this.ReadOutTxt.Label = "读出文本";
            this.ReadOutTxt.Name = "ReadOutTxt";
            this.ReadOutTxt.ShowImage = true;
            this.ReadOutTxt.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ReadOutTxt_Click);
            // 
            // DBOP
            // 
            this.DBOP.Groups.Add(this.DBData);
            this.DBOP.Label = "数据库操作";
            this.DBOP.Name = "DBOP";
            // 
            // DBData
            // 
            this.DBData.Items.Add(this.CrossDataSource);
            this.DBData.Label = "数据管理";
            this.DBData.Name = "DBData";
            // 
            // CrossDataSource
            // 
            this.CrossDataSource.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.CrossDataSource.Image = global::PelnoVia.Properties.Resources.CopytoDB;
            this.CrossDataSource.Label = "跨数据源";
            this.CrossDataSource.Name = "CrossDataSource";
            this.CrossDataSource.ShowImage = true;
            this.CrossDataSource.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.CrossDataSource_Click);
            // 
            // InnOP
            // 
            this.InnOP.Groups.Add(this.StatAnaly);
            this.InnOP.Groups.Add(this.WordHandle);
            this.InnOP.Groups.Add(this.OtherFunc);
            this.InnOP.Groups.Add(this.OtherFuncs);
            this.InnOP.Label = "INN常用函数";
            this.InnOP.Name = "InnOP";
            // 
            // StatAnaly
            // 
            this.StatAnaly.Items.Add(this.fastCmpt);
            this.StatAnaly.Items.Add(this.queStat);
            this.StatAnaly.Items.Add(this.VlookUpPlus);
            this.StatAnaly.Label = "统计分析";
            this.StatAnaly.Name = "StatAnaly";
            // 
            // fastCmpt
            // 
            this.fastCmpt.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.fastCmpt.Image = global::PelnoVia.Properties.Resources.fastCmpt;
            this.fastCmpt.Label = "快速统计";
            this.fastCmpt.Name = "fastCmpt";
            this.fastCmpt.ShowImage = true;
            this.fastCmpt.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.fastCmpt_Click);
            // 
            // queStat
            // 
            this.queStat.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.queStat.Image = global::PelnoVia.Properties.Resources.queStat;
            this.queStat.Label = "顺序统计";
            this.queStat.Name = "queStat";
            this.queStat.ShowImage = true;
            this.queStat.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.queStat_Click);
            // 
            // VlookUpPlus
            // 
            this.VlookUpPlus.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.VlookUpPlus.Image = global::PelnoVia.Properties.Resources.VlookUp;
            this.VlookUpPlus.Label = "VlookUp";
            this.VlookUpPlus.Name = "VlookUpPlus";
            this.VlookUpPlus.ShowImage = true;
            this.VlookUpPlus.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.VlookUpPlus_Click);
            // 
            // WordHandle
            // 
            this.WordHandle.Items.Add(this.GetWords);
            this.WordHandle.Items.Add(this.WdsFilter);
            this.WordHandle.Items.Add(this.WdToNum);
            this.WordHandle.Items.Add(this.NumToWd);
            this.WordHandle.Label = "字符处理";
            this.WordHandle.Name = "WordHandle";
            // 
            // GetWords
            // 
            this.GetWords.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.GetWords.Image = global::PelnoVia.Properties.Resources.GetWord;
            this.GetWords.Label = "字符提取";
            this.GetWords.Name = "GetWords";
            this.GetWords.ShowImage = true;
            this.GetWords.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.GetWords_Click);
            // 
            // WdsFilter
            // 
            this.WdsFilter.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.WdsFilter.Image = ((System.Drawing.Image)(resources.GetObject("WdsFilter.Image")));
            this.WdsFilter.Label = "字符过滤";
            this.WdsFilter.Name = "WdsFilter";
            this.WdsFilter.ShowImage = true;
            this.WdsFilter.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.WdsFilter_Click);
            // 
            // WdToNum
            // 
            this.WdToNum.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.WdToNum.Image = global::PelnoVia.Properties.Resources.WdToNum;
            this.WdToNum.Label = "文转数";
            this.WdToNum.Name = "WdToNum";
            this.WdToNum.ShowImage = true;
            this.WdToNum.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.WdToNum_Click);
            // 
            // NumToWd
            // 
            this.NumToWd.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.NumToWd.Image = global::PelnoVia.Properties.Resources.NumToWd;
            this.NumToWd.Label = "数转文";
            this.NumToWd.Name = "NumToWd";
            this.NumToWd.ShowImage = true;
            this.NumToWd.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.NumToWd_Click);
            // 
            // OtherFuncs
            // 
            this.OtherFuncs.Items.Add(this.InputDateTime);
            this.OtherFuncs.Items.Add(this.DisableCalender);
            this.OtherFuncs.Items.Add(this.unixTimestamp);
            this.OtherFuncs.Items.Add(this.NumToDate);
            this.OtherFuncs.Items.Add(this.fillBlank);
            this.OtherFuncs.Label = "其它函数";
            this.OtherFuncs.Name = "OtherFuncs";
            // 
            // InputDateTime
            // 
            this.InputDateTime.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.InputDateTime.Image = global::PelnoVia.Properties.Resources.InputDateTime;
            this.InputDateTime.Label = "录入日期";
            this.InputDateTime.Name = "InputDateTime";
            this.InputDateTime.ShowImage = true;
            this.InputDateTime.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.InputDateTime_Click);
            // 
            // DisableCalender
            // 
            this.DisableCalender.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.DisableCalender.Image = global::PelnoVia.Properties.Resources.DisableCalender;
            this.DisableCalender.Label = "关闭日历";
            this.DisableCalender.Name = "DisableCalender";
            this.DisableCalender.ShowImage = true;
            this.DisableCalender.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DisableCalender_Click);
            // 
            // unixTimestamp
            // 
            this.unixTimestamp.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.unixTimestamp.Image = global::PelnoVia.Properties.Resources.UnixTimeStamp;
            this.unixTimestamp.Label = "unix时间戳";
            this.unixTimestamp.Name = "unixTimestamp";
            this.unixTimestamp.ShowImage = true;
            this.unixTimestamp.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.unixTimestamp_Click);
            // 
            // NumToDate
            // 
            this.NumToDate.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.NumToDate.Image = global::PelnoVia.Properties.Resources.NumToDate;
            this.NumToDate.Label = "数转日期";
            this.NumToDate.Name = "NumToDate";
            this.NumToDate.ShowImage = true;
            this.NumToDate.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.NumToDate_Click);
            // 
            // fillBlank
            // 
            this.fillBlank.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.fillBlank.Image = ((System.Drawing.Image)(resources.GetObject("fillBlank.Image")));
            this.fillBlank.Label = "填充选区";
            this.fillBlank.Name = "fillBlank";
            this.fillBlank.ShowImage = true;
            this.fillBlank.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.fillBlank_Click);
            // 
            // OtherFunc
            // 
            this.OtherFunc.Items.Add(this.TrucLeft);
            this.OtherFunc.Items.Add(this.TrucRight);
            this.OtherFunc.Items.Add(this.TrucMid);
            this.OtherFunc.Items.Add(this.WeeklyDate);
            this.OtherFunc.Items.Add(this.TrucIP);
            this.OtherFunc.Items.Add(this.TrucUrl);
            this.OtherFunc.Items.Add(this.TrucEmail);
            this.OtherFunc.Items.Add(this.TrucPhoneNum);
            this.OtherFunc.Label = "截取与获取";
            this.OtherFunc.Name = "OtherFunc";
            // 
            // TrucLeft
            // 
            this.TrucLeft.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.TrucLeft.Image = global::PelnoVia.Properties.Resources.TrucLeft;
            this.TrucLeft.Label = "左截取";
            this.TrucLeft.Name = "TrucLeft";
            this.TrucLeft.ShowImage = true;
            this.TrucLeft.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.TrucLeft_Click);
            // 
            // TrucRight
            // 
            this.TrucRight.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.TrucRight.Image = global::PelnoVia.Properties.Resources.TrucRight;
            this.TrucRight.Label = "右截取";
            this.TrucRight.Name = "TrucRight";
            this.TrucRight.ShowImage = true;
            this.TrucRight.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.TrucRight_Click);
            // 
            // TrucMid
            // 
            this.TrucMid.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.TrucMid.Image = global::PelnoVia.Properties.Resources.TrucMid;
            this.TrucMid.Label = "中间截";
            this.TrucMid.Name = "TrucMid";
            this.TrucMid.ShowImage = true;
            this.TrucMid.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.TrucMid_Click);
            // 
            // WeeklyDate
            // 
            this.WeeklyDate.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.WeeklyDate.Image = global::PelnoVia.Properties.Resources.WeeklyDate;
            this.WeeklyDate.Label = "获取星期";
            this.WeeklyDate.Name = "WeeklyDate";
            this.WeeklyDate.ShowImage = true;
            this.WeeklyDate.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.WeeklyDate_Click);
            // 
            // TrucIP
            // 
            this.TrucIP.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.TrucIP.Image = global::PelnoVia.Properties.Resources.GetIP;
            this.TrucIP.Label = "提取IP";
            this.TrucIP.Name = "TrucIP";
            this.TrucIP.ShowImage = true;
            this.TrucIP.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.TrucIP_Click);
            // 
            // TrucUrl
            // 
            this.TrucUrl.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.TrucUrl.Image = global::PelnoVia.Properties.Resources.GetURL;
            this.TrucUrl.Label = "提取Url";
            this.TrucUrl.Name = "TrucUrl";
            this.TrucUrl.ShowImage = true;
            this.TrucUrl.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.TrucUrl_Click);
            // 
            // TrucEmail
            // 
            this.TrucEmail.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.TrucEmail.Image = global::PelnoVia.Properties.Resources.GetEmail;
            this.TrucEmail.Label = "提取邮箱";
            this.TrucEmail.Name = "TrucEmail";
            this.TrucEmail.ShowImage = true;
            this.TrucEmail.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.TrucEmail_Click);
            // 
            // TrucPhoneNum
            // 
            this.TrucPhoneNum.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.TrucPhoneNum.Image = ((System.Drawing.Image)(resources.GetObject("TrucPhoneNum.Image")));
            this.TrucPhoneNum.Label = "提取电话号";
            this.TrucPhoneNum.Name = "TrucPhoneNum";
            this.TrucPhoneNum.ShowImage = true;
            this.TrucPhoneNum.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.TrucPhoneNum_Click);
            // 
            // SqlCelRibbon
            // 
            this.Name = "SqlCelRibbon";
            this.RibbonType = "Microsoft.Excel.Workbook, Microsoft.Excel.Worksheet, Microsoft.Excel.Chart";
            this.Tabs.Add(this.InnOP);
            this.Tabs.Add(this.DBOP);
            this.Tabs.Add(this.SQLCEL);
            this.Close += new System.EventHandler(this.SqlCelRibbon_Close);
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.SqlCelRibbon_Load);
            this.SQLCEL.ResumeLayout(false);
            this.SQLCEL.PerformLayout();
            this.SqlCel框.ResumeLayout(false);
            this.SqlCel框.PerformLayout();
            this.DBOP.ResumeLayout(false);
            this.DBOP.PerformLayout();
            this.DBData.ResumeLayout(false);
            this.DBData.PerformLayout();
            this.InnOP.ResumeLayout(false);
            this.InnOP.PerformLayout();
            this.StatAnaly.ResumeLayout(false);
            this.StatAnaly.PerformLayout();
            this.WordHandle.ResumeLayout(false);
            this.WordHandle.PerformLayout();
            this.OtherFuncs.ResumeLayout(false);
            this.OtherFuncs.PerformLayout();
            this.OtherFunc.ResumeLayout(false);
            this.OtherFunc.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        internal Microsoft.Office.Tools.Ribbon.RibbonTab SQLCEL;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup SqlCel框;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton Funcs;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton FieldTruc;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton ReadOutTxt;
        internal Microsoft.Office.Tools.Ribbon.RibbonTab DBOP;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup DBData;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton CrossDataSource;
        internal Microsoft.Office.Tools.Ribbon.RibbonTab InnOP;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup StatAnaly;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton fastCmpt;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton queStat;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton VlookUpPlus;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup WordHandle;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton GetWords;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton WdsFilter;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton WdToNum;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton NumToWd;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup OtherFuncs;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton InputDateTime;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton DisableCalender;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton unixTimestamp;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton NumToDate;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton fillBlank;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup OtherFunc;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton TrucLeft;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton TrucRight;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton TrucMid;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton WeeklyDate;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton TrucIP;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton TrucUrl;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton TrucEmail;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton TrucPhoneNum;
    }

    partial class ThisRibbonCollection
    {
        internal SqlCelRibbon SqlCelRibbon
        {
            get { return this.GetRibbon<SqlCelRibbon>(); }
        }
    }
}
