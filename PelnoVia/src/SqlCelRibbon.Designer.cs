namespace PelnoVia
{
    public partial class SqlCelRibbon : Microsoft.Office.Tools.Ribbon.RibbonBase
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 设计器所需的构造函数。
        /// </summary>
        public SqlCelRibbon()
            : base(Globals.Factory.GetRibbonFactory())
        {
            InitializeComponent();
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.tab1 = this.Factory.CreateRibbonTab();
            this.group1 = this.Factory.CreateRibbonGroup();
            this.DataBaseCnnt = this.Factory.CreateRibbonMenu();
            this.MysqlDB2 = this.Factory.CreateRibbonButton();
            this.SqlServer2 = this.Factory.CreateRibbonButton();
            this.Oracle2 = this.Factory.CreateRibbonButton();
            this.FolderPth2 = this.Factory.CreateRibbonButton();
            this.group2 = this.Factory.CreateRibbonGroup();
            this.MainPanel = this.Factory.CreateRibbonButton();
            this.ViewTB = this.Factory.CreateRibbonGroup();
            this.PivotGraph = this.Factory.CreateRibbonSplitButton();
            this.Pivot = this.Factory.CreateRibbonButton();
            this.Filter = this.Factory.CreateRibbonButton();
            this.ReviseTB = this.Factory.CreateRibbonGroup();
            this.ReNameTB = this.Factory.CreateRibbonButton();
            this.ReviseField = this.Factory.CreateRibbonButton();
            this.Sort = this.Factory.CreateRibbonButton();
            this.ReviseRecord = this.Factory.CreateRibbonButton();
            this.ReplaceChars = this.Factory.CreateRibbonButton();
            this.splitButton2 = this.Factory.CreateRibbonSplitButton();
            this.JsonEdit = this.Factory.CreateRibbonButton();
            this.FirstPage = this.Factory.CreateRibbonButton();
            this.group3 = this.Factory.CreateRibbonGroup();
            this.NewATB = this.Factory.CreateRibbonButton();
            this.GetFields = this.Factory.CreateRibbonButton();
            this.GetRecords = this.Factory.CreateRibbonButton();
            this.DupStruct = this.Factory.CreateRibbonButton();
            this.ImportDt = this.Factory.CreateRibbonButton();
            this.group4 = this.Factory.CreateRibbonGroup();
            this.AddField2 = this.Factory.CreateRibbonSplitButton();
            this.DupFld = this.Factory.CreateRibbonButton();
            this.SplitField = this.Factory.CreateRibbonButton();
            this.FolderPath = this.Factory.CreateRibbonButton();
            this.InsertDt = this.Factory.CreateRibbonButton();
            this.FieldCompute = this.Factory.CreateRibbonButton();
            this.FieldTruc = this.Factory.CreateRibbonButton();
            this.DataCopy = this.Factory.CreateRibbonGroup();
            this.DupINDB = this.Factory.CreateRibbonButton();
            this.BetweenDB = this.Factory.CreateRibbonButton();
            this.BetweenService = this.Factory.CreateRibbonSplitButton();
            this.CrossDataSource = this.Factory.CreateRibbonButton();
            this.CrossTable = this.Factory.CreateRibbonGroup();
            this.FieldMatch = this.Factory.CreateRibbonButton();
            this.TableMerge = this.Factory.CreateRibbonButton();
            this.TBCombine = this.Factory.CreateRibbonButton();
            this.group5 = this.Factory.CreateRibbonGroup();
            this.DeleteField = this.Factory.CreateRibbonButton();
            this.DltRecord = this.Factory.CreateRibbonButton();
            this.RemoveDup = this.Factory.CreateRibbonButton();
            this.BatchDropTB = this.Factory.CreateRibbonButton();
            this.Export = this.Factory.CreateRibbonGroup();
            this.ExportTB = this.Factory.CreateRibbonButton();
            this.BatchExp = this.Factory.CreateRibbonButton();
            this.ReadFiles = this.Factory.CreateRibbonGroup();
            this.ToCSV = this.Factory.CreateRibbonButton();
            this.ViewCSV = this.Factory.CreateRibbonButton();
            this.ReadOrigin = this.Factory.CreateRibbonButton();
            this.Pachong = this.Factory.CreateRibbonButton();
            this.group6 = this.Factory.CreateRibbonGroup();
            this.GetPrivilege = this.Factory.CreateRibbonButton();
            this.SqlCelWeb = this.Factory.CreateRibbonButton();
            this.menu1 = this.Factory.CreateRibbonMenu();
            this.ApearStart = this.Factory.CreateRibbonCheckBox();
            this.OutLook2 = this.Factory.CreateRibbonButton();
            this.Word2 = this.Factory.CreateRibbonButton();
            this.PPT2 = this.Factory.CreateRibbonButton();
            this.Notepad2 = this.Factory.CreateRibbonButton();
            this.Baidu2 = this.Factory.CreateRibbonButton();
            this.ExcelHome2 = this.Factory.CreateRibbonButton();
            this.Eling = this.Factory.CreateRibbonButton();
            this.Vupdate = this.Factory.CreateRibbonButton();
            this.ConnectAuth = this.Factory.CreateRibbonButton();
            this.tab1.SuspendLayout();
            this.group1.SuspendLayout();
            this.group2.SuspendLayout();
            this.ViewTB.SuspendLayout();
            this.ReviseTB.SuspendLayout();
            this.group3.SuspendLayout();
            this.group4.SuspendLayout();
            this.DataCopy.SuspendLayout();
            this.CrossTable.SuspendLayout();
            this.group5.SuspendLayout();
            this.Export.SuspendLayout();
            this.ReadFiles.SuspendLayout();
            this.group6.SuspendLayout();
            this.SuspendLayout();
            // 
            // tab1
            // 
            this.tab1.Groups.Add(this.group1);
            this.tab1.Groups.Add(this.group2);
            this.tab1.Groups.Add(this.ViewTB);
            this.tab1.Groups.Add(this.ReviseTB);
            this.tab1.Groups.Add(this.group3);
            this.tab1.Groups.Add(this.group4);
            this.tab1.Groups.Add(this.DataCopy);
            this.tab1.Groups.Add(this.CrossTable);
            this.tab1.Groups.Add(this.group5);
            this.tab1.Groups.Add(this.Export);
            this.tab1.Groups.Add(this.ReadFiles);
            this.tab1.Groups.Add(this.group6);
            this.tab1.KeyTip = "Y";
            this.tab1.Label = "SqlCel";
            this.tab1.Name = "tab1";
            this.tab1.Position = this.Factory.RibbonPosition.AfterOfficeId("TabHome");
            // 
            // group1
            // 
            this.group1.Items.Add(this.DataBaseCnnt);
            this.group1.Label = "配置";
            this.group1.Name = "group1";
            // 
            // DataBaseCnnt
            // 
            this.DataBaseCnnt.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.DataBaseCnnt.Image = global::PelnoVia.Properties.Resources.lianjieshujuku2;
            this.DataBaseCnnt.Items.Add(this.MysqlDB2);
            this.DataBaseCnnt.Items.Add(this.SqlServer2);
            this.DataBaseCnnt.Items.Add(this.Oracle2);
            this.DataBaseCnnt.Items.Add(this.FolderPth2);
            this.DataBaseCnnt.Label = "数据库连接";
            this.DataBaseCnnt.Name = "DataBaseCnnt";
            this.DataBaseCnnt.ShowImage = true;
            // 
            // MysqlDB2
            // 
            this.MysqlDB2.Image = global::PelnoVia.Properties.Resources.MySql;
            this.MysqlDB2.Label = "Mysql";
            this.MysqlDB2.Name = "MysqlDB2";
            this.MysqlDB2.ScreenTip = "连接到Mysql数据库";
            this.MysqlDB2.ShowImage = true;
            this.MysqlDB2.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.MysqlDB2_Click);
            // 
            // SqlServer2
            // 
            this.SqlServer2.Image = global::PelnoVia.Properties.Resources.SQLServer;
            this.SqlServer2.Label = "SqlServer";
            this.SqlServer2.Name = "SqlServer2";
            this.SqlServer2.ScreenTip = "连接到Sql Server数据库";
            this.SqlServer2.ShowImage = true;
            this.SqlServer2.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.SqlServer2_Click);
            // 
            // Oracle2
            // 
            this.Oracle2.Image = global::PelnoVia.Properties.Resources.Oracle;
            this.Oracle2.Label = "Oracle";
            this.Oracle2.Name = "Oracle2";
            this.Oracle2.ScreenTip = "连接到Oracle数据库";
            this.Oracle2.ShowImage = true;
            this.Oracle2.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.Oracle2_Click);
            // 
            // FolderPth2
            // 
            this.FolderPth2.Image = global::PelnoVia.Properties.Resources.FolderPath;
            this.FolderPth2.Label = "Folder";
            this.FolderPth2.Name = "FolderPth2";
            this.FolderPth2.ScreenTip = "连接到一个文件夹";
            this.FolderPth2.ShowImage = true;
            this.FolderPth2.SuperTip = "将文件夹视作数据库，将其中的CSV和TXT文件视作表";
            this.FolderPth2.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.FolderPth2_Click);
            // 
            // group2
            // 
            this.group2.Items.Add(this.MainPanel);
            this.group2.Label = "工作台";
            this.group2.Name = "group2";
            // 
            // MainPanel
            // 
            this.MainPanel.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.MainPanel.Image = global::PelnoVia.Properties.Resources.YongHuJieMian;
            this.MainPanel.Label = "工作面板";
            this.MainPanel.Name = "MainPanel";
            this.MainPanel.ScreenTip = "调出工作面板";
            this.MainPanel.ShowImage = true;
            this.MainPanel.SuperTip = "只有先调出工作面板后才可以使用SqlCel的其它功能";
            this.MainPanel.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.MainPanel_Click);
            // 
            // ViewTB
            // 
            this.ViewTB.Items.Add(this.PivotGraph);
            this.ViewTB.Items.Add(this.Filter);
            this.ViewTB.Label = "查看表";
            this.ViewTB.Name = "ViewTB";
            // 
            // PivotGraph
            // 
            this.PivotGraph.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.PivotGraph.Image = global::PelnoVia.Properties.Resources.PivoTable;
            this.PivotGraph.Items.Add(this.Pivot);
            this.PivotGraph.Label = "数据透视图";
            this.PivotGraph.Name = "PivotGraph";
            this.PivotGraph.ScreenTip = "数据透视图";
            this.PivotGraph.SuperTip = "根据所选表同时生成数据透视图和数据透视表";
            this.PivotGraph.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.PivotGraph_Click);
            // 
            // Pivot
            // 
            this.Pivot.Image = global::PelnoVia.Properties.Resources.PivoTable;
            this.Pivot.Label = "数据透视表";
            this.Pivot.Name = "Pivot";
            this.Pivot.ScreenTip = "数据透视表";
            this.Pivot.ShowImage = true;
            this.Pivot.SuperTip = "根据所选表生成一个数据透视表";
            this.Pivot.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.Pivot_Click);
            // 
            // Filter
            // 
            this.Filter.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.Filter.Image = global::PelnoVia.Properties.Resources.agt_action_success;
            this.Filter.Label = "筛选";
            this.Filter.Name = "Filter";
            this.Filter.ScreenTip = "筛选表";
            this.Filter.ShowImage = true;
            this.Filter.SuperTip = "筛选指定的表，与自助查询的筛选功能的区别在于该功能的筛选条件支持多个字段间的或连接";
            this.Filter.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.Filter_Click);
            // 
            // ReviseTB
            // 
            this.ReviseTB.Items.Add(this.ReNameTB);
            this.ReviseTB.Items.Add(this.ReviseField);
            this.ReviseTB.Items.Add(this.Sort);
            this.ReviseTB.Items.Add(this.ReviseRecord);
            this.ReviseTB.Items.Add(this.ReplaceChars);
            this.ReviseTB.Items.Add(this.splitButton2);
            this.ReviseTB.Label = "修改表";
            this.ReviseTB.Name = "ReviseTB";
            // 
            // ReNameTB
            // 
            this.ReNameTB.Image = global::PelnoVia.Properties.Resources.ReName;
            this.ReNameTB.Label = "修改表名";
            this.ReNameTB.Name = "ReNameTB";
            this.ReNameTB.ScreenTip = "修改表名";
            this.ReNameTB.ShowImage = true;
            this.ReNameTB.SuperTip = "修改指定表的名称";
            this.ReNameTB.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ReNameTB_Click);
            // 
            // ReviseField
            // 
            this.ReviseField.Image = global::PelnoVia.Properties.Resources.ReviseField;
            this.ReviseField.Label = "修改字段";
            this.ReviseField.Name = "ReviseField";
            this.ReviseField.ScreenTip = "修改字段";
            this.ReviseField.ShowImage = true;
            this.ReviseField.SuperTip = "可修改指定表的字段名称、数据类型和是否允许为空值";
            this.ReviseField.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ReviseField_Click);
            // 
            // Sort
            // 
            this.Sort.Image = global::PelnoVia.Properties.Resources.Paixu;
            this.Sort.Label = "排序";
            this.Sort.Name = "Sort";
            this.Sort.ScreenTip = "字段排序";
            this.Sort.ShowImage = true;
            this.Sort.SuperTip = "跟据指定字段进行升序或降序排列";
            this.Sort.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.Sort_Click);
            // 
            // ReviseRecord
            // 
            this.ReviseRecord.Image = global::PelnoVia.Properties.Resources.ReviseRecord;
            this.ReviseRecord.Label = "修改记录";
            this.ReviseRecord.Name = "ReviseRecord";
            this.ReviseRecord.ScreenTip = "修改记录";
            this.ReviseRecord.ShowImage = true;
            this.ReviseRecord.SuperTip = "将符合筛选条件的记录对应的字段值替换成指定的值";
            this.ReviseRecord.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ReviseRecord_Click);
            // 
            // ReplaceChars
            // 
            this.ReplaceChars.Image = global::PelnoVia.Properties.Resources.ReplaceChars;
            this.ReplaceChars.Label = "字符替换";
            this.ReplaceChars.Name = "ReplaceChars";
            this.ReplaceChars.ScreenTip = "字段的字符替换";
            this.ReplaceChars.ShowImage = true;
            this.ReplaceChars.SuperTip = "将指定字段中的特定字符替换成设定的字符，常用于清洗数据";
            this.ReplaceChars.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ReplaceChars_Click);
            // 
            // splitButton2
            // 
            this.splitButton2.Image = global::PelnoVia.Properties.Resources.FirstPage;
            this.splitButton2.Items.Add(this.JsonEdit);
            this.splitButton2.Items.Add(this.FirstPage);
            this.splitButton2.Label = "编辑表";
            this.splitButton2.Name = "splitButton2";
            this.splitButton2.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.EditTB_Click);
            // 
            // JsonEdit
            // 
            this.JsonEdit.Image = global::PelnoVia.Properties.Resources.Chosed;
            this.JsonEdit.Label = "Json编辑";
            this.JsonEdit.Name = "JsonEdit";
            this.JsonEdit.ShowImage = true;
            this.JsonEdit.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.JsonEdit_Click);
            // 
            // FirstPage
            // 
            this.FirstPage.Image = global::PelnoVia.Properties.Resources.FirstPage;
            this.FirstPage.Label = "查看第一页";
            this.FirstPage.Name = "FirstPage";
            this.FirstPage.ShowImage = true;
            this.FirstPage.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.FirstPage_Click);
            // 
            // group3
            // 
            this.group3.Items.Add(this.NewATB);
            this.group3.Items.Add(this.GetFields);
            this.group3.Items.Add(this.GetRecords);
            this.group3.Items.Add(this.DupStruct);
            this.group3.Items.Add(this.ImportDt);
            this.group3.Label = "向库增加表";
            this.group3.Name = "group3";
            // 
            // NewATB
            // 
            this.NewATB.Image = global::PelnoVia.Properties.Resources.NewTB;
            this.NewATB.Label = "创建新表";
            this.NewATB.Name = "NewATB";
            this.NewATB.ScreenTip = "自助建表";
            this.NewATB.ShowImage = true;
            this.NewATB.SuperTip = "辅助用户在数据库中创建一个新的表";
            this.NewATB.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.NewATB_Click);
            // 
            // GetFields
            // 
            this.GetFields.Image = global::PelnoVia.Properties.Resources.GetFields;
            this.GetFields.Label = "选取字段";
            this.GetFields.Name = "GetFields";
            this.GetFields.ScreenTip = "选取字段";
            this.GetFields.ShowImage = true;
            this.GetFields.SuperTip = "选取表中的部分字段并根据设定的表名生成一个新表";
            this.GetFields.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.GetFields_Click);
            // 
            // GetRecords
            // 
            this.GetRecords.Image = global::PelnoVia.Properties.Resources.GetRecords;
            this.GetRecords.Label = "选取记录";
            this.GetRecords.Name = "GetRecords";
            this.GetRecords.ShowImage = true;
            this.GetRecords.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.GetRecords_Click);
            // 
            // DupStruct
            // 
            this.DupStruct.Image = global::PelnoVia.Properties.Resources.Status;
            this.DupStruct.Label = "复制表结构";
            this.DupStruct.Name = "DupStruct";
            this.DupStruct.ScreenTip = "复制表结构";
            this.DupStruct.ShowImage = true;
            this.DupStruct.SuperTip = "将一个表的表结构复制到另一个表，生成新表的表名为原表名+“_struct”";
            this.DupStruct.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DupStruct_Click);
            // 
            // ImportDt
            // 
            this.ImportDt.Image = global::PelnoVia.Properties.Resources.ImportDt;
            this.ImportDt.Label = "导入数据";
            this.ImportDt.Name = "ImportDt";
            this.ImportDt.ScreenTip = "向数据库导入数据";
            this.ImportDt.ShowImage = true;
            this.ImportDt.SuperTip = "辅助用户向数据库导入csv或txt文件，可支持导入文件的部分字段，如发现有乱码请尝试更换编码格式。";
            this.ImportDt.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ImportDt_Click);
            // 
            // group4
            // 
            this.group4.Items.Add(this.AddField2);
            this.group4.Items.Add(this.SplitField);
            this.group4.Items.Add(this.FolderPath);
            this.group4.Items.Add(this.InsertDt);
            this.group4.Items.Add(this.FieldCompute);
            this.group4.Items.Add(this.FieldTruc);
            this.group4.Label = "向表增加数据";
            this.group4.Name = "group4";
            // 
            // AddField2
            // 
            this.AddField2.Image = global::PelnoVia.Properties.Resources.AddField;
            this.AddField2.Items.Add(this.DupFld);
            this.AddField2.Label = "添加字段";
            this.AddField2.Name = "AddField2";
            this.AddField2.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.AddField2_Click);
            // 
            // DupFld
            // 
            this.DupFld.Image = global::PelnoVia.Properties.Resources.AddField;
            this.DupFld.Label = "复制字段";
            this.DupFld.Name = "DupFld";
            this.DupFld.ShowImage = true;
            this.DupFld.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DupFld_Click);
            // 
            // SplitField
            // 
            this.SplitField.Image = global::PelnoVia.Properties.Resources.LieFenge;
            this.SplitField.Label = "字段分列";
            this.SplitField.Name = "SplitField";
            this.SplitField.ScreenTip = "字段分列";
            this.SplitField.ShowImage = true;
            this.SplitField.SuperTip = "将指定字段根据设定的分隔符分成多个新的字段同时保留原字段";
            this.SplitField.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.SplitField_Click);
            // 
            // FolderPath
            // 
            this.FolderPath.Image = global::PelnoVia.Properties.Resources.Connection;
            this.FolderPath.Label = "字段合并";
            this.FolderPath.Name = "FolderPath";
            this.FolderPath.ScreenTip = "字段合并";
            this.FolderPath.ShowImage = true;
            this.FolderPath.SuperTip = "将多个字段和字段间的连接符合并成一个新的字段，同时保留原字段";
            this.FolderPath.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.CombineField_Click);
            // 
            // InsertDt
            // 
            this.InsertDt.Image = global::PelnoVia.Properties.Resources.AddNewRecord;
            this.InsertDt.Label = "插入记录";
            this.InsertDt.Name = "InsertDt";
            this.InsertDt.ScreenTip = "插入数据";
            this.InsertDt.ShowImage = true;
            this.InsertDt.SuperTip = "向表中增加记录";
            this.InsertDt.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.InsertDt_Click);
            // 
            // FieldCompute
            // 
            this.FieldCompute.Image = global::PelnoVia.Properties.Resources.FieldCompute3;
            this.FieldCompute.Label = "字段计算";
            this.FieldCompute.Name = "FieldCompute";
            this.FieldCompute.ScreenTip = "字段计算";
            this.FieldCompute.ShowImage = true;
            this.FieldCompute.SuperTip = "字段与字段或字段与数字加减乘除或字段与文本拼接";
            this.FieldCompute.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.FieldCompute_Click);
            // 
            // FieldTruc
            // 
            this.FieldTruc.Image = global::PelnoVia.Properties.Resources.Truncate;
            this.FieldTruc.Label = "字段截取";
            this.FieldTruc.Name = "FieldTruc";
            this.FieldTruc.ScreenTip = "截取字段中的部分字符";
            this.FieldTruc.ShowImage = true;
            this.FieldTruc.SuperTip = "用Left、Right、Mid截取字段的部分字符";
            this.FieldTruc.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.FieldTruc_Click);
            // 
            // DataCopy
            // 
            this.DataCopy.Items.Add(this.DupINDB);
            this.DataCopy.Items.Add(this.BetweenDB);
            this.DataCopy.Items.Add(this.BetweenService);
            this.DataCopy.Label = "复制表";
            this.DataCopy.Name = "DataCopy";
            // 
            // DupINDB
            // 
            this.DupINDB.Image = global::PelnoVia.Properties.Resources.DupDB;
            this.DupINDB.Label = "同库复制";
            this.DupINDB.Name = "DupINDB";
            this.DupINDB.ScreenTip = "同库复制表";
            this.DupINDB.ShowImage = true;
            this.DupINDB.SuperTip = "将表复制到原数据库，生成新表的表名为原表名+“_dup”";
            this.DupINDB.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DupINDB_Click);
            // 
            // BetweenDB
            // 
            this.BetweenDB.Image = global::PelnoVia.Properties.Resources.BetweenDB;
            this.BetweenDB.Label = "跨库复制";
            this.BetweenDB.Name = "BetweenDB";
            this.BetweenDB.ScreenTip = "跨库复制表";
            this.BetweenDB.ShowImage = true;
            this.BetweenDB.SuperTip = "在同一个服务器下将一个数据库中的表复制到另一个数据库中";
            this.BetweenDB.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.BetweenDB_Click);
            // 
            // BetweenService
            // 
            this.BetweenService.Image = global::PelnoVia.Properties.Resources.BetweenService;
            this.BetweenService.Items.Add(this.CrossDataSource);
            this.BetweenService.Label = "跨服务器";
            this.BetweenService.Name = "BetweenService";
            this.BetweenService.ScreenTip = "跨服务器复制表";
            this.BetweenService.SuperTip = "将一个服务器某数据库中的表复制到另一个服务器指定的数据库中";
            this.BetweenService.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.BetweenService_Click);
            // 
            // CrossDataSource
            // 
            this.CrossDataSource.Label = "跨数据源";
            this.CrossDataSource.Name = "CrossDataSource";
            this.CrossDataSource.ScreenTip = "跨越不同数据源复制表";
            this.CrossDataSource.ShowImage = true;
            this.CrossDataSource.SuperTip = "可在Mysql、SqlServer、Oracle之间复制表";
            this.CrossDataSource.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.CrossDataSource_Click);
            // 
            // CrossTable
            // 
            this.CrossTable.Items.Add(this.FieldMatch);
            this.CrossTable.Items.Add(this.TableMerge);
            this.CrossTable.Items.Add(this.TBCombine);
            this.CrossTable.Label = "跨表操作";
            this.CrossTable.Name = "CrossTable";
            // 
            // FieldMatch
            // 
            this.FieldMatch.Image = global::PelnoVia.Properties.Resources.FieldMatch;
            this.FieldMatch.Label = "字段匹配";
            this.FieldMatch.Name = "FieldMatch";
            this.FieldMatch.ScreenTip = "字段匹配";
            this.FieldMatch.ShowImage = true;
            this.FieldMatch.SuperTip = "根据匹配条件将一个表中的指定字段匹配到另一个表，如果没有指定该字段则在另一个表中的匹配结果为0或1，0表示匹配不到1表示匹配到";
            this.FieldMatch.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.FieldMatch_Click);
            // 
            // TableMerge
            // 
            this.TableMerge.Image = global::PelnoVia.Properties.Resources.TBMerge;
            this.TableMerge.Label = "表合并";
            this.TableMerge.Name = "TableMerge";
            this.TableMerge.ScreenTip = "合并表";
            this.TableMerge.ShowImage = true;
            this.TableMerge.SuperTip = "将多个字段相同的表合并成一个新的表";
            this.TableMerge.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.TableMerge_Click);
            // 
            // TBCombine
            // 
            this.TBCombine.Image = global::PelnoVia.Properties.Resources.TableJoin;
            this.TBCombine.Label = "表连接";
            this.TBCombine.Name = "TBCombine";
            this.TBCombine.ScreenTip = "两个表连接";
            this.TBCombine.ShowImage = true;
            this.TBCombine.SuperTip = "先生成两个表的笛卡儿积，然后根据连接条件筛选记录，当数据量较大时该功能处理效率较低，尽量用字段匹配功能替代。此时如果把库里的表转为CSV文件再计算，速度会提升百倍。";
            this.TBCombine.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.TBCombine_Click);
            // 
            // group5
            // 
            this.group5.Items.Add(this.DeleteField);
            this.group5.Items.Add(this.DltRecord);
            this.group5.Items.Add(this.RemoveDup);
            this.group5.Items.Add(this.BatchDropTB);
            this.group5.Label = "删除数据";
            this.group5.Name = "group5";
            // 
            // DeleteField
            // 
            this.DeleteField.Image = global::PelnoVia.Properties.Resources.Remove_Column_2_;
            this.DeleteField.Label = "删除字段";
            this.DeleteField.Name = "DeleteField";
            this.DeleteField.ScreenTip = "删除字段";
            this.DeleteField.ShowImage = true;
            this.DeleteField.SuperTip = "将指定的字段从表中删除";
            this.DeleteField.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DeleteField_Click);
            // 
            // DltRecord
            // 
            this.DltRecord.Image = global::PelnoVia.Properties.Resources.Delete;
            this.DltRecord.Label = "删除记录";
            this.DltRecord.Name = "DltRecord";
            this.DltRecord.ScreenTip = "删除记录";
            this.DltRecord.ShowImage = true;
            this.DltRecord.SuperTip = "将符合筛选条件的记录从表中删除";
            this.DltRecord.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DltRecord_Click);
            // 
            // RemoveDup
            // 
            this.RemoveDup.Image = global::PelnoVia.Properties.Resources.RemoveDup2;
            this.RemoveDup.Label = "删重复项";
            this.RemoveDup.Name = "RemoveDup";
            this.RemoveDup.ScreenTip = "删除重复项";
            this.RemoveDup.ShowImage = true;
            this.RemoveDup.SuperTip = "删除指定表中的重复记录只保留其中一条记录";
            this.RemoveDup.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.RemoveDup_Click);
            // 
            // BatchDropTB
            // 
            this.BatchDropTB.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.BatchDropTB.Image = global::PelnoVia.Properties.Resources.Clear;
            this.BatchDropTB.Label = "批量删表";
            this.BatchDropTB.Name = "BatchDropTB";
            this.BatchDropTB.ScreenTip = "批量删除表";
            this.BatchDropTB.ShowImage = true;
            this.BatchDropTB.SuperTip = "将选中的表从数据库中批量删除";
            this.BatchDropTB.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.BatchDropTB_Click);
            // 
            // Export
            // 
            this.Export.Items.Add(this.ExportTB);
            this.Export.Items.Add(this.BatchExp);
            this.Export.Label = "导出";
            this.Export.Name = "Export";
            // 
            // ExportTB
            // 
            this.ExportTB.Image = global::PelnoVia.Properties.Resources.ExpTB;
            this.ExportTB.Label = "导出表";
            this.ExportTB.Name = "ExportTB";
            this.ExportTB.ScreenTip = "导出表";
            this.ExportTB.ShowImage = true;
            this.ExportTB.SuperTip = "将数据库中的表导出为csv、txt、xlsx、xml或json";
            this.ExportTB.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ExportTB_Click);
            // 
            // BatchExp
            // 
            this.BatchExp.Image = global::PelnoVia.Properties.Resources.BatchExp;
            this.BatchExp.Label = "批量导出";
            this.BatchExp.Name = "BatchExp";
            this.BatchExp.ScreenTip = "批量导出表";
            this.BatchExp.ShowImage = true;
            this.BatchExp.SuperTip = "将选中的表批量导出为csv、txt、xlsx、xml或json";
            this.BatchExp.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.BatchExp_Click);
            // 
            // ReadFiles
            // 
            this.ReadFiles.Items.Add(this.ToCSV);
            this.ReadFiles.Items.Add(this.ViewCSV);
            this.ReadFiles.Items.Add(this.ReadOrigin);
            this.ReadFiles.Items.Add(this.Pachong);
            this.ReadFiles.Label = "外部数据";
            this.ReadFiles.Name = "ReadFiles";
            // 
            // ToCSV
            // 
            this.ToCSV.Image = global::PelnoVia.Properties.Resources.ToCSV;
            this.ToCSV.Label = "数据转换";
            this.ToCSV.Name = "ToCSV";
            this.ToCSV.ScreenTip = "转为CSV";
            this.ToCSV.ShowImage = true;
            this.ToCSV.SuperTip = "可将txt,csv,xlsx,xml和json等格式的文件转换为csv或txt格式的文件";
            this.ToCSV.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ToCSV_Click);
            // 
            // ViewCSV
            // 
            this.ViewCSV.Image = global::PelnoVia.Properties.Resources.ViewCSV;
            this.ViewCSV.Label = "拆分文件";
            this.ViewCSV.Name = "ViewCSV";
            this.ViewCSV.ScreenTip = "查看CSV或TXT";
            this.ViewCSV.ShowImage = true;
            this.ViewCSV.SuperTip = "查看CSV或TXT文件前1000行或全部行的所有字段或部分字段";
            this.ViewCSV.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ViewCSV_Click);
            // 
            // ReadOrigin
            // 
            this.ReadOrigin.Image = global::PelnoVia.Properties.Resources.ReadOrigin;
            this.ReadOrigin.Label = "读入文本";
            this.ReadOrigin.Name = "ReadOrigin";
            this.ReadOrigin.ScreenTip = "将外部源数据读入当前工作簿";
            this.ReadOrigin.ShowImage = true;
            this.ReadOrigin.SuperTip = "将外部txt、log日志等源数据逐行快速读入当前工作簿中";
            this.ReadOrigin.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ReadOrigin_Click);
            // 
            // Pachong
            // 
            this.Pachong.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.Pachong.Image = global::PelnoVia.Properties.Resources.pachong;
            this.Pachong.Label = "网页爬虫";
            this.Pachong.Name = "Pachong";
            this.Pachong.ScreenTip = "抓取网页指定标签的数据";
            this.Pachong.ShowImage = true;
            this.Pachong.SuperTip = "先把页面的所有标签都抓下来，然后把以后需要抓取的标签在模板中记录并保存。拼接Url主要在搜索资源库时用到";
            this.Pachong.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.Pachong_Click);
            // 
            // group6
            // 
            this.group6.Items.Add(this.GetPrivilege);
            this.group6.Items.Add(this.SqlCelWeb);
            this.group6.Items.Add(this.menu1);
            this.group6.Label = "打开";
            this.group6.Name = "group6";
            // 
            // GetPrivilege
            // 
            this.GetPrivilege.Image = global::PelnoVia.Properties.Resources.Rights;
            this.GetPrivilege.Label = "权限申请";
            this.GetPrivilege.Name = "GetPrivilege";
            this.GetPrivilege.ShowImage = true;
            this.GetPrivilege.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.GetPrivilege_Click);
            // 
            // SqlCelWeb
            // 
            this.SqlCelWeb.Image = global::PelnoVia.Properties.Resources.SqlCelWeb;
            this.SqlCelWeb.Label = "帮助文档";
            this.SqlCelWeb.Name = "SqlCelWeb";
            this.SqlCelWeb.ShowImage = true;
            this.SqlCelWeb.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.SqlCelWeb_Click);
            // 
            // menu1
            // 
            this.menu1.Items.Add(this.ApearStart);
            this.menu1.Items.Add(this.OutLook2);
            this.menu1.Items.Add(this.Word2);
            this.menu1.Items.Add(this.PPT2);
            this.menu1.Items.Add(this.Notepad2);
            this.menu1.Items.Add(this.Baidu2);
            this.menu1.Items.Add(this.ExcelHome2);
            this.menu1.Items.Add(this.Eling);
            this.menu1.Items.Add(this.Vupdate);
            this.menu1.Items.Add(this.ConnectAuth);
            this.menu1.Label = "更多";
            this.menu1.Name = "menu1";
            // 
            // ApearStart
            // 
            this.ApearStart.Label = "显示启动";
            this.ApearStart.Name = "ApearStart";
            this.ApearStart.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ApearStart_Click);
            // 
            // OutLook2
            // 
            this.OutLook2.Image = global::PelnoVia.Properties.Resources.MS_Outlook;
            this.OutLook2.Label = "Outlook";
            this.OutLook2.Name = "OutLook2";
            this.OutLook2.ShowImage = true;
            this.OutLook2.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.OutLook2_Click);
            // 
            // Word2
            // 
            this.Word2.Image = global::PelnoVia.Properties.Resources.MS_Word;
            this.Word2.Label = "Word";
            this.Word2.Name = "Word2";
            this.Word2.ShowImage = true;
            this.Word2.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.Word2_Click);
            // 
            // PPT2
            // 
            this.PPT2.Image = global::PelnoVia.Properties.Resources.MS_Powerpoint;
            this.PPT2.Label = "PPT";
            this.PPT2.Name = "PPT2";
            this.PPT2.ShowImage = true;
            this.PPT2.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.PPT2_Click);
            // 
            // Notepad2
            // 
            this.Notepad2.Image = global::PelnoVia.Properties.Resources.Notepad;
            this.Notepad2.Label = "记事本";
            this.Notepad2.Name = "Notepad2";
            this.Notepad2.ShowImage = true;
            this.Notepad2.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.Notepad2_Click);
            // 
            // Baidu2
            // 
            this.Baidu2.Image = global::PelnoVia.Properties.Resources.BAIDU_LG;
            this.Baidu2.Label = "百度";
            this.Baidu2.Name = "Baidu2";
            this.Baidu2.ShowImage = true;
            this.Baidu2.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.Baidu2_Click);
            // 
            // ExcelHome2
            // 
            this.ExcelHome2.Image = global::PelnoVia.Properties.Resources.Excelhome;
            this.ExcelHome2.Label = "ExcelHome";
            this.ExcelHome2.Name = "ExcelHome2";
            this.ExcelHome2.ShowImage = true;
            this.ExcelHome2.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ExcelHome2_Click);
            // 
            // Eling
            // 
            this.Eling.Image = global::PelnoVia.Properties.Resources.Eling;
            this.Eling.Label = "Excel精灵";
            this.Eling.Name = "Eling";
            this.Eling.ShowImage = true;
            this.Eling.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.Eling_Click);
            // 
            // Vupdate
            // 
            this.Vupdate.Image = global::PelnoVia.Properties.Resources.Vupdate;
            this.Vupdate.Label = "版本更新";
            this.Vupdate.Name = "Vupdate";
            this.Vupdate.ShowImage = true;
            this.Vupdate.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.Vupdate_Click);
            // 
            // ConnectAuth
            // 
            this.ConnectAuth.Image = global::PelnoVia.Properties.Resources.ConnectAuth;
            this.ConnectAuth.Label = "联系作者";
            this.ConnectAuth.Name = "ConnectAuth";
            this.ConnectAuth.ShowImage = true;
            this.ConnectAuth.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ConnectAuth_Click);
            // 
            // SqlCelRibbon
            // 
            this.Name = "SqlCelRibbon";
            this.RibbonType = "Microsoft.Excel.Workbook";
            this.Tabs.Add(this.tab1);
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.SqlCel_Load);
            this.tab1.ResumeLayout(false);
            this.tab1.PerformLayout();
            this.group1.ResumeLayout(false);
            this.group1.PerformLayout();
            this.group2.ResumeLayout(false);
            this.group2.PerformLayout();
            this.ViewTB.ResumeLayout(false);
            this.ViewTB.PerformLayout();
            this.ReviseTB.ResumeLayout(false);
            this.ReviseTB.PerformLayout();
            this.group3.ResumeLayout(false);
            this.group3.PerformLayout();
            this.group4.ResumeLayout(false);
            this.group4.PerformLayout();
            this.DataCopy.ResumeLayout(false);
            this.DataCopy.PerformLayout();
            this.CrossTable.ResumeLayout(false);
            this.CrossTable.PerformLayout();
            this.group5.ResumeLayout(false);
            this.group5.PerformLayout();
            this.Export.ResumeLayout(false);
            this.Export.PerformLayout();
            this.ReadFiles.ResumeLayout(false);
            this.ReadFiles.PerformLayout();
            this.group6.ResumeLayout(false);
            this.group6.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        internal Microsoft.Office.Tools.Ribbon.RibbonTab tab1;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup group1;
        internal Microsoft.Office.Tools.Ribbon.RibbonMenu DataBaseCnnt;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton MysqlDB2;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton SqlServer2;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton Oracle2;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton FolderPth2;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup group2;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton MainPanel;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup ViewTB;
        internal Microsoft.Office.Tools.Ribbon.RibbonSplitButton PivotGraph;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton Pivot;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton Filter;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup ReviseTB;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton ReNameTB;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton ReviseField;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton Sort;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton ReviseRecord;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton ReplaceChars;
        internal Microsoft.Office.Tools.Ribbon.RibbonSplitButton splitButton2;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton JsonEdit;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton FirstPage;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup group3;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton NewATB;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton GetFields;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton GetRecords;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton DupStruct;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton ImportDt;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup group4;
        internal Microsoft.Office.Tools.Ribbon.RibbonSplitButton AddField2;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton DupFld;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton SplitField;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton FolderPath;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton InsertDt;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton FieldCompute;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton FieldTruc;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup DataCopy;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton DupINDB;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton BetweenDB;
        internal Microsoft.Office.Tools.Ribbon.RibbonSplitButton BetweenService;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton CrossDataSource;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup CrossTable;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton FieldMatch;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton TableMerge;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton TBCombine;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup group5;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton DeleteField;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton DltRecord;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton RemoveDup;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton BatchDropTB;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup Export;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton ExportTB;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton BatchExp;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup ReadFiles;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton ToCSV;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton ViewCSV;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton ReadOrigin;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton Pachong;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup group6;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton GetPrivilege;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton SqlCelWeb;
        internal Microsoft.Office.Tools.Ribbon.RibbonMenu menu1;
        internal Microsoft.Office.Tools.Ribbon.RibbonCheckBox ApearStart;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton OutLook2;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton Word2;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton PPT2;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton Notepad2;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton Baidu2;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton ExcelHome2;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton Eling;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton Vupdate;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton ConnectAuth;
    }

    partial class ThisRibbonCollection
    {
        internal SqlCelRibbon SqlCelRibbon
        {
            get { return this.GetRibbon<SqlCelRibbon>(); }
        }
    }
}
