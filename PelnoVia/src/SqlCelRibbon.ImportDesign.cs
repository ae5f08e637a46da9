#pragma warning disable 1591

using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelnoVia {
    
    
    public partial class SqlCelRibbon : Microsoft.Office.Tools.Ribbon.RibbonBase {
        
        /// <summary>
        /// The tab shows its groups in the order they are added: DBOPT, then group2, then group1.
        /// </summary>
        internal Microsoft.Office.Tools.Ribbon.RibbonTab SqlTab;
        
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup DBOPT;
        
        internal Microsoft.Office.Tools.Ribbon.RibbonButton TableFilter;
        
        internal Microsoft.Office.Tools.Ribbon.RibbonButton FieldMove;
        
        internal Microsoft.Office.Tools.Ribbon.RibbonButton FieldSplit;
        
        internal Microsoft.Office.Tools.Ribbon.RibbonButton SetValue;
        
        internal Microsoft.Office.Tools.Ribbon.RibbonButton FormulaImport;
        
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup group2;
        
        internal Microsoft.Office.Tools.Ribbon.RibbonButton NwInsert;
        
        internal Microsoft.Office.Tools.Ribbon.RibbonButton DltInsert;
        
        internal Microsoft.Office.Tools.Ribbon.RibbonButton ColumnInsert;
        
        internal Microsoft.Office.Tools.Ribbon.RibbonButton ExcelImport;
        
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup group1;
        
        internal Microsoft.Office.Tools.Ribbon.RibbonButton Test;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1818:DoNotConcatenateStringsInsideLoops")]
        public SqlCelRibbon() : base(Globals.Factory.GetRibbonFactory()) {
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.SqlCelRibbon_Load);
            // The constructor finishes before Office raises Load, so the controls this call
            // creates already exist when SqlCelRibbon_Load runs.
            InitializeComponent();
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1818:DoNotConcatenateStringsInsideLoops")]
        private void InitializeComponent() {
            this.SqlTab = this.Factory.CreateRibbonTab();
            this.DBOPT = this.Factory.CreateRibbonGroup();
            this.TableFilter = this.Factory.CreateRibbonButton();
            this.FieldMove = this.Factory.CreateRibbonButton();
            this.FieldSplit = this.Factory.CreateRibbonButton();
            this.SetValue = this.Factory.CreateRibbonButton();
            this.FormulaImport = this.Factory.CreateRibbonButton();
            this.group2 = this.Factory.CreateRibbonGroup();
            this.NwInsert = this.Factory.CreateRibbonButton();
            this.DltInsert = this.Factory.CreateRibbonButton();
            this.ColumnInsert = this.Factory.CreateRibbonButton();
            this.ExcelImport = this.Factory.CreateRibbonButton();
            this.group1 = this.Factory.CreateRibbonGroup();
            this.Test = this.Factory.CreateRibbonButton();
            this.SqlTab.SuspendLayout();
            this.DBOPT.SuspendLayout();
            this.group2.SuspendLayout();
            this.group1.SuspendLayout();
            this.SuspendLayout();
            // 
            // SqlTab
            // 
            this.SqlTab.Groups.Add(this.DBOPT);
            this.SqlTab.Groups.Add(this.group2);
            this.SqlTab.Groups.Add(this.group1);
            this.SqlTab.Label = "SqlCel";
            this.SqlTab.Name = "SqlTab";
            // 
            // DBOPT
            // 
            this.DBOPT.Items.Add(this.TableFilter);
            this.DBOPT.Items.Add(this.FieldMove);
            this.DBOPT.Items.Add(this.SetValue);
            this.DBOPT.Items.Add(this.FormulaImport);
            this.DBOPT.Items.Add(this.FieldSplit);
            this.DBOPT.Label = "增减字段";
            this.DBOPT.Name = "DBOPT";
            // 
            // TableFilter
            // 
            this.TableFilter.Label = "表筛选";
            this.TableFilter.Name = "TableFilter";
            this.TableFilter.ShowImage = true;
            this.TableFilter.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.TableFilter_Click);
            // 
            // FieldMove
            // 
            this.FieldMove.Label = "字段迁移";
            this.FieldMove.Name = "FieldMove";
            this.FieldMove.ShowImage = true;
            this.FieldMove.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.FieldMove_Click);
            // 
            // FieldSplit
            // 
            this.FieldSplit.Label = "字段拆分";
            this.FieldSplit.Name = "FieldSplit";
            this.FieldSplit.ShowImage = true;
            this.FieldSplit.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.FieldSplit_Click);
            // 
            // SetValue
            // 
            this.SetValue.Label = "字段赋值";
            this.SetValue.Name = "SetValue";
            this.SetValue.ShowImage = true;
            this.SetValue.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.SetValue_Click);
            // 
            // FormulaImport
            // 
            this.FormulaImport.Label = "加工工式导入";
            this.FormulaImport.Name = "FormulaImport";
            this.FormulaImport.ShowImage = true;
            this.FormulaImport.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.FormulaImport_Click);
            // 
            // group2
            // 
            this.group2.Items.Add(this.NwInsert);
            this.group2.Items.Add(this.DltInsert);
            this.group2.Items.Add(this.ColumnInsert);
            this.group2.Items.Add(this.ExcelImport);
            this.group2.Label = "入库";
            this.group2.Name = "group2";
            // 
            // NwInsert
            // 
            this.NwInsert.Label = "内网入库";
            this.NwInsert.Name = "NwInsert";
            this.NwInsert.ShowImage = true;
            this.NwInsert.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.NwInsert_Click);
            // 
            // DltInsert
            // 
            this.DltInsert.Label = "DLT入库";
            this.DltInsert.Name = "DltInsert";
            this.DltInsert.ShowImage = true;
            this.DltInsert.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DltInsert_Click);
            // 
            // ColumnInsert
            // 
            this.ColumnInsert.Label = "列入库";
            this.ColumnInsert.Name = "ColumnInsert";
            this.ColumnInsert.ShowImage = true;
            this.ColumnInsert.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ColumnInsert_Click);
            // 
            // ExcelImport
            // 
            this.ExcelImport.Label = "Excel文件自动建表";
            this.ExcelImport.Name = "ExcelImport";
            this.ExcelImport.ShowImage = true;
            this.ExcelImport.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ExcelImport_Click);
            // 
            // group1
            // 
            this.group1.Items.Add(this.Test);
            this.group1.Label = "测试";
            this.group1.Name = "group1";
            // 
            // Test
            // 
            this.Test.Label = "测试";
            this.Test.Name = "Test";
            this.Test.ShowImage = true;
            this.Test.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.Test_Click);
            // 
            // SqlCelRibbon
            // 
            this.Name = "SqlCelRibbon";
            this.RibbonType = "Microsoft.Excel.Workbook";
            this.Tabs.Add(this.SqlTab);
            this.SqlTab.ResumeLayout(false);
            this.SqlTab.PerformLayout();
            this.DBOPT.ResumeLayout(false);
            this.DBOPT.PerformLayout();
            this.group2.ResumeLayout(false);
            this.group2.PerformLayout();
            this.group1.ResumeLayout(false);
            this.group1.PerformLayout();
            this.ResumeLayout(false);

        }
        
        #region Designer 生成的代码   
                        
        #endregion


        private void CombineField_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            // The method returns without any message when IsDBOPTIn reports false.
            if (PblcDBOPT.IsDBOPTIn() == false) return;
            // Holding Ctrl while clicking only plays the help video and skips the command.
            if (Control.ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio(@"/向表增加数据/字段合并.mp4", "字段合并");
                return;
            }
            Excel.Application appExcel = Globals.ThisAddIn.Application;
            Excel.Worksheet wsDBOPT = appExcel.ActiveWorkbook.Worksheets["DBOPT"];
            // When another sheet is active, this branch only switches to DBOPT, and the click
            // still ends in the prompt below.
            if (appExcel.ActiveSheet != wsDBOPT)
            {
                wsDBOPT.Activate();
            }
            else
            {
                if (appExcel.Selection.Cells.Count == 1)
                {
                    var ActCell = appExcel.ActiveCell;
                    if (ActCell.Row > 1)
                    {
                        // Column A of the chosen row must hold text; for example, if D5 is the
                        // active cell, A5 must not be blank.
                        if (PblcDBOPT.GetString(wsDBOPT.Cells[ActCell.Row, 1]).Length > 0)
                        {
                            // Screen updating stays off while column A is selected and DltForm
                            // opens, and it is turned back on before FieldCombine is shown.
                            appExcel.ScreenUpdating = false;
                            wsDBOPT.Cells[ActCell.Row, 1].Select();
                            new DltForm().Show();
                            appExcel.ScreenUpdating = true;
                            new FieldCombine().Show();
                            return;
                        }
                    }
                }
            }

            // This runs whenever any of the checks above fails.
            MessageBox.Show("请选择一个待合并字段的表！", "选择表");
            new TableFilter().Show();
        }

    }
}

#pragma warning restore 1591
