/*
 * Provides a small, always-on-top dialog inside an Excel add-in that changes Excel display
 * options. Each checkbox, radio button or combo box handler writes its new value straight into the
 * Excel object model through the Application object taken in the constructor. The settings have
 * three scopes: the active window (headings, scroll bar, view, note indicator), the active
 * workbook (drawing objects), and the whole application (status bar, formula bar, comment mode,
 * Enter direction). Radio buttons are grouped by their GroupBox, so each group acts as one
 * exclusive choice.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    public partial class InnDisplay : Form
    {
        //定义活动的Excel对象
        Excel.Application app;
        public InnDisplay()
        {
            
            InitializeComponent();
            // The application is taken once, but each handler reads ActiveWindow when it runs, so
            // changes go to whichever window is active at that moment.
            app= Globals.ThisAddIn.Application;
        }

        /// <summary>
        /// Each toggle writes to Excel at once; nothing waits for the dialog to close.
        /// </summary>
        private void horizontalScroll_CheckedChanged(object sender, EventArgs e)
        {
            //设置Excel的显示属性
            app.ActiveWindow.DisplayHorizontalScrollBar = this.horizontalScroll.Checked;
        }
        private void hvtitles_CheckedChanged(object sender, EventArgs e)
        {
            // DisplayHeadings covers both row numbers and column letters, so one checkbox switches
            // both.
            app.ActiveWindow.DisplayHeadings = this.hvtitles.Checked;
        }
        private void statusBar_CheckedChanged(object sender, EventArgs e)
        {
            // The status bar and formula bar are application-wide, unlike the ActiveWindow
            // settings, so they affect every open workbook.
            app.DisplayStatusBar = this.statusBar.Checked;
        }
        private void editBar_CheckedChanged(object sender, EventArgs e)
        {
            // Like the status bar, the formula bar setting is application-wide.
            app.DisplayFormulaBar = this.editBar.Checked;
        }
        private void functionsBar_CheckedChanged(object sender, EventArgs e)
        {
        }
        private void PageDisp_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking always switches to normal view, whatever view was active before.
            app.ActiveWindow.View=this.PageDisp.Checked?  Excel.XlWindowView.xlPageLayoutView:Excel.XlWindowView.xlNormalView;
        }
        private void displayCmmt_CheckedChanged(object sender, EventArgs e)
        {
            // Radio buttons raise CheckedChanged both for the button being checked and for the one
            // being cleared, so the guard acts only on the newly checked option; otherwise the
            // cleared button's event would undo the choice.
            if (this.displayCmmt.Checked == true)
            {
                app.ActiveWindow.DisplayNoteIndicator = true;
                // Two settings change together: the window's note indicator flag and the
                // application-wide comment mode, which here shows both the comment and its
                // indicator.
                app.DisplayCommentIndicator = Excel.XlCommentDisplayMode.xlCommentAndIndicator;
            }
        }
        private void dontdisplayCmmt_CheckedChanged(object sender, EventArgs e)
        {
            // Same guard: only the newly checked option writes to Excel.
            if (this.dontdisplayCmmt.Checked == true)
            {
                // Both settings are switched off together, so neither the indicator nor the
                // comment text appears.
                app.ActiveWindow.DisplayNoteIndicator = false;
                app.DisplayCommentIndicator = Excel.XlCommentDisplayMode.xlNoIndicator;
            }
        }
        private void displayObjects_CheckedChanged(object sender, EventArgs e)
        {
            // DisplayDrawingObjects is a workbook property, so this applies to every sheet of the
            // active workbook and not just the active one. The guard ignores the event raised by
            // the radio button being cleared.
            if (this.displayObjects.Checked == true)
                app.ActiveWorkbook.DisplayDrawingObjects = Excel.XlDisplayDrawingObjects.xlDisplayShapes;
        }
        private void hideObjects_CheckedChanged(object sender, EventArgs e)
        {
            if (this.hideObjects.Checked == true)
            {
                // xlHide hides the drawing objects on every sheet of the active workbook until
                // displayObjects is chosen again.
                app.ActiveWorkbook.DisplayDrawingObjects = Excel.XlDisplayDrawingObjects.xlHide;
            }
        }
        private void displayErrs_CheckedChanged(object sender, EventArgs e)
        {
            if (this.displayErrs.Checked)
            {
                app.StandardFont = "宋体";
                app.StandardFont = "仿宋";
                app.StandardFont = "楷体_GB2312";
                app.ActiveWindow.DisplayGridlines = false;
                app.ActiveWindow.DisplayGridlines = true;
            }
            else
            {
                app.StandardFont = "Arial";
                app.StandardFont = "Courier";
                app.ActiveWindow.DisplayGridlines = false;
                app.ActiveWindow.DisplayGridlines = true;
            }
        }
        private void EnterDirection_SelectedIndexChanged(object sender, EventArgs e)
        {
            Excel.XlDirection direction = Excel.XlDirection.xlUp;
            // Index order must match the combo box items: 0 up, 1 down, 2 left, 3 right. Any other
            // index, such as -1 when nothing is selected, keeps the xlUp default set above.
            switch (this.EnterDirection.SelectedIndex)
            {
                case 0:
                    direction = Excel.XlDirection.xlUp;
                    break;
                case 1:
                    direction = Excel.XlDirection.xlDown;
                    break;
                case 2:
                    direction = Excel.XlDirection.xlToLeft;
                    break;
                case 3:
                    direction = Excel.XlDirection.xlToRight;
                    break;
            }
            // app.Application returns the same Application object, so this is an application-wide
            // setting. Excel uses the direction only while its MoveAfterReturn option is on.
            app.Application.MoveAfterReturnDirection = direction;
        }

        protected override void Dispose(bool disposing)
        {
            // components stays null when the designer added no components.
            if (disposing && (components != null))
            {
                // This runs only when disposing is true, because on the finalizer path other
                // managed objects must not be touched.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InnDisplay));
            this.tableDisplay = new System.Windows.Forms.GroupBox();
            this.EnterDirection = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.mouseShrink = new System.Windows.Forms.CheckBox();
            this.PageDisp = new System.Windows.Forms.CheckBox();
            this.functionsBar = new System.Windows.Forms.CheckBox();
            this.tablesLable = new System.Windows.Forms.CheckBox();
            this.editBar = new System.Windows.Forms.CheckBox();
            this.statusBar = new System.Windows.Forms.CheckBox();
            this.pageDispach = new System.Windows.Forms.CheckBox();
            this.hvtitles = new System.Windows.Forms.CheckBox();
            this.horizontalScroll = new System.Windows.Forms.CheckBox();
            this.verticalScroll = new System.Windows.Forms.CheckBox();
            this.tableGrid = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.displayErrs = new System.Windows.Forms.CheckBox();
            this.displayZores = new System.Windows.Forms.CheckBox();
            this.displayFunctions = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.dontdisplayCmmt = new System.Windows.Forms.RadioButton();
            this.hovetoDisplay = new System.Windows.Forms.RadioButton();
            this.displayCmmt = new System.Windows.Forms.RadioButton();
            this.objectDisplay = new System.Windows.Forms.GroupBox();
            this.hideObjects = new System.Windows.Forms.RadioButton();
            this.displayObjects = new System.Windows.Forms.RadioButton();
            this.tableDisplay.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.objectDisplay.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableDisplay
            // 
            this.tableDisplay.Controls.Add(this.EnterDirection);
            this.tableDisplay.Controls.Add(this.label1);
            this.tableDisplay.Controls.Add(this.mouseShrink);
            this.tableDisplay.Controls.Add(this.PageDisp);
            this.tableDisplay.Controls.Add(this.functionsBar);
            this.tableDisplay.Controls.Add(this.tablesLable);
            this.tableDisplay.Controls.Add(this.editBar);
            this.tableDisplay.Controls.Add(this.statusBar);
            this.tableDisplay.Controls.Add(this.pageDispach);
            this.tableDisplay.Controls.Add(this.hvtitles);
            this.tableDisplay.Controls.Add(this.horizontalScroll);
            this.tableDisplay.Controls.Add(this.verticalScroll);
            this.tableDisplay.Controls.Add(this.tableGrid);
            this.tableDisplay.Location = new System.Drawing.Point(3, 3);
            this.tableDisplay.Name = "tableDisplay";
            this.tableDisplay.Size = new System.Drawing.Size(349, 139);
            this.tableDisplay.TabIndex = 0;
            this.tableDisplay.TabStop = false;
            this.tableDisplay.Text = "工作表显示";
            // 
            // EnterDirection
            // 
            this.EnterDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.EnterDirection.FormattingEnabled = true;
            this.EnterDirection.Location = new System.Drawing.Point(240, 108);
            this.EnterDirection.Name = "EnterDirection";
            this.EnterDirection.Size = new System.Drawing.Size(37, 20);
            this.EnterDirection.TabIndex = 14;
            this.EnterDirection.SelectedIndexChanged += new System.EventHandler(this.EnterDirection_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(278, 112);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 13;
            this.label1.Text = "Enter方向";
            // 
            // mouseShrink
            // 
            this.mouseShrink.AutoSize = true;
            this.mouseShrink.Location = new System.Drawing.Point(119, 112);
            this.mouseShrink.Name = "mouseShrink";
            this.mouseShrink.Size = new System.Drawing.Size(96, 16);
            this.mouseShrink.TabIndex = 11;
            this.mouseShrink.Text = "智能鼠标缩放";
            this.mouseShrink.UseVisualStyleBackColor = true;
            this.mouseShrink.CheckedChanged += new System.EventHandler(mouseShrink_CheckedChanged);
            // 
            // PageDisp
            // 
            this.PageDisp.AutoSize = true;
            this.PageDisp.Location = new System.Drawing.Point(6, 112);
            this.PageDisp.Name = "PageDisp";
            this.PageDisp.Size = new System.Drawing.Size(72, 16);
            this.PageDisp.TabIndex = 9;
            this.PageDisp.Text = "页面布局";
            this.PageDisp.UseVisualStyleBackColor = true;
            this.PageDisp.CheckedChanged += new System.EventHandler(PageDisp_CheckedChanged);
            // 
            // functionsBar
            // 
            this.functionsBar.AutoSize = true;
            this.functionsBar.Location = new System.Drawing.Point(119, 80);
            this.functionsBar.Name = "functionsBar";
            this.functionsBar.Size = new System.Drawing.Size(60, 16);
            this.functionsBar.TabIndex = 8;
            this.functionsBar.Text = "功能区";
            this.functionsBar.UseVisualStyleBackColor = true;
            this.functionsBar.CheckedChanged += new System.EventHandler(functionsBar_CheckedChanged);
            // 
            // tablesLable
            // 
            this.tablesLable.AutoSize = true;
            this.tablesLable.Location = new System.Drawing.Point(6, 80);
            this.tablesLable.Name = "tablesLable";
            this.tablesLable.Size = new System.Drawing.Size(84, 16);
            this.tablesLable.TabIndex = 7;
            this.tablesLable.Text = "工作表标签";
            this.tablesLable.UseVisualStyleBackColor = true;
            this.tablesLable.CheckedChanged += new System.EventHandler(tablesLable_CheckedChanged);
            // 
            // editBar
            // 
            this.editBar.AutoSize = true;
            this.editBar.Location = new System.Drawing.Point(240, 50);
            this.editBar.Name = "editBar";
            this.editBar.Size = new System.Drawing.Size(60, 16);
            this.editBar.TabIndex = 6;
            this.editBar.Text = "编辑栏";
            this.editBar.UseVisualStyleBackColor = true;
            this.editBar.CheckedChanged += new System.EventHandler(editBar_CheckedChanged);
            // 
            // statusBar
            // 
            this.statusBar.AutoSize = true;
            this.statusBar.Location = new System.Drawing.Point(119, 50);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(60, 16);
            this.statusBar.TabIndex = 5;
            this.statusBar.Text = "状态栏";
            this.statusBar.UseVisualStyleBackColor = true;
            this.statusBar.CheckedChanged += new System.EventHandler(statusBar_CheckedChanged);
            // 
            // pageDispach
            // 
            this.pageDispach.AutoSize = true;
            this.pageDispach.Location = new System.Drawing.Point(240, 80);
            this.pageDispach.Name = "pageDispach";
            this.pageDispach.Size = new System.Drawing.Size(60, 16);
            this.pageDispach.TabIndex = 4;
            this.pageDispach.Text = "分页符";
            this.pageDispach.UseVisualStyleBackColor = true;
            this.pageDispach.CheckedChanged += new System.EventHandler(pageDispach_CheckedChanged);
            // 
            // hvtitles
            // 
            this.hvtitles.AutoSize = true;
            this.hvtitles.Location = new System.Drawing.Point(6, 50);
            this.hvtitles.Name = "hvtitles";
            this.hvtitles.Size = new System.Drawing.Size(78, 16);
            this.hvtitles.TabIndex = 3;
            this.hvtitles.Text = "行/列标题";
            this.hvtitles.UseVisualStyleBackColor = true;
            this.hvtitles.CheckedChanged += new System.EventHandler(hvtitles_CheckedChanged);
            // 
            // horizontalScroll
            // 
            this.horizontalScroll.AutoSize = true;
            this.horizontalScroll.Location = new System.Drawing.Point(240, 20);
            this.horizontalScroll.Name = "horizontalScroll";
            this.horizontalScroll.Size = new System.Drawing.Size(84, 16);
            this.horizontalScroll.TabIndex = 2;
            this.horizontalScroll.Text = "横向滚动条";
            this.horizontalScroll.UseVisualStyleBackColor = true;
            this.horizontalScroll.CheckedChanged += new System.EventHandler(horizontalScroll_CheckedChanged);
            // 
            // verticalScroll
            // 
            this.verticalScroll.AutoSize = true;
            this.verticalScroll.Location = new System.Drawing.Point(119, 20);
            this.verticalScroll.Name = "verticalScroll";
            this.verticalScroll.Size = new System.Drawing.Size(84, 16);
            this.verticalScroll.TabIndex = 1;
            this.verticalScroll.Text = "纵向滚动条";
            this.verticalScroll.UseVisualStyleBackColor = true;
            this.verticalScroll.CheckedChanged += new System.EventHandler(verticalScroll_CheckedChanged);
            // 
            // tableGrid
            // 
            this.tableGrid.AutoSize = true;
            this.tableGrid.Location = new System.Drawing.Point(6, 20);
            this.tableGrid.Name = "tableGrid";
            this.tableGrid.Size = new System.Drawing.Size(60, 16);
            this.tableGrid.TabIndex = 0;
            this.tableGrid.Text = "网格线";
            this.tableGrid.UseVisualStyleBackColor = true;
            this.tableGrid.CheckedChanged += new System.EventHandler(tableGrid_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.displayErrs);
            this.groupBox1.Controls.Add(this.displayZores);
            this.groupBox1.Controls.Add(this.displayFunctions);
            this.groupBox1.Location = new System.Drawing.Point(3, 148);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(109, 100);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "单元格显示";
            // 
            // displayErrs
            // 
            this.displayErrs.AutoSize = true;
            this.displayErrs.Location = new System.Drawing.Point(11, 76);
            this.displayErrs.Name = "displayErrs";
            this.displayErrs.Size = new System.Drawing.Size(84, 16);
            this.displayErrs.TabIndex = 2;
            this.displayErrs.Text = "显示错误值";
            this.displayErrs.UseVisualStyleBackColor = true;
            this.displayErrs.CheckedChanged += new System.EventHandler(displayErrs_CheckedChanged);
            // 
            // displayZores
            // 
            this.displayZores.AutoSize = true;
            this.displayZores.Location = new System.Drawing.Point(11, 48);
            this.displayZores.Name = "displayZores";
            this.displayZores.Size = new System.Drawing.Size(72, 16);
            this.displayZores.TabIndex = 1;
            this.displayZores.Text = "显示零值";
            this.displayZores.UseVisualStyleBackColor = true;
            this.displayZores.CheckedChanged += new System.EventHandler(displayZores_CheckedChanged);
            // 
            // displayFunctions
            // 
            this.displayFunctions.AutoSize = true;
            this.displayFunctions.Location = new System.Drawing.Point(11, 21);
            this.displayFunctions.Name = "displayFunctions";
            this.displayFunctions.Size = new System.Drawing.Size(72, 16);
            this.displayFunctions.TabIndex = 0;
            this.displayFunctions.Text = "显示公式";
            this.displayFunctions.UseVisualStyleBackColor = true;
            this.displayFunctions.CheckedChanged += new System.EventHandler(displayFunctions_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.dontdisplayCmmt);
            this.groupBox2.Controls.Add(this.hovetoDisplay);
            this.groupBox2.Controls.Add(this.displayCmmt);
            this.groupBox2.Location = new System.Drawing.Point(122, 148);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(109, 100);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "批注显示";
            // 
            // dontdisplayCmmt
            // 
            this.dontdisplayCmmt.AutoSize = true;
            this.dontdisplayCmmt.Location = new System.Drawing.Point(6, 76);
            this.dontdisplayCmmt.Name = "dontdisplayCmmt";
            this.dontdisplayCmmt.Size = new System.Drawing.Size(59, 16);
            this.dontdisplayCmmt.TabIndex = 2;
            this.dontdisplayCmmt.TabStop = true;
            this.dontdisplayCmmt.Text = "不显示";
            this.dontdisplayCmmt.UseVisualStyleBackColor = true;
            this.dontdisplayCmmt.CheckedChanged += new System.EventHandler(dontdisplayCmmt_CheckedChanged);
            // 
            // hovetoDisplay
            // 
            this.hovetoDisplay.AutoSize = true;
            this.hovetoDisplay.Location = new System.Drawing.Point(6, 48);
            this.hovetoDisplay.Name = "hovetoDisplay";
            this.hovetoDisplay.Size = new System.Drawing.Size(95, 16);
            this.hovetoDisplay.TabIndex = 1;
            this.hovetoDisplay.TabStop = true;
            this.hovetoDisplay.Text = "鼠标悬停显示";
            this.hovetoDisplay.UseVisualStyleBackColor = true;
            this.hovetoDisplay.CheckedChanged += new System.EventHandler(this.hovetoDisplay_CheckedChanged);
            // 
            // displayCmmt
            // 
            this.displayCmmt.AutoSize = true;
            this.displayCmmt.Location = new System.Drawing.Point(6, 21);
            this.displayCmmt.Name = "displayCmmt";
            this.displayCmmt.Size = new System.Drawing.Size(47, 16);
            this.displayCmmt.TabIndex = 0;
            this.displayCmmt.TabStop = true;
            this.displayCmmt.Text = "显示";
            this.displayCmmt.UseVisualStyleBackColor = true;
            this.displayCmmt.CheckedChanged += new System.EventHandler(displayCmmt_CheckedChanged);
            // 
            // objectDisplay
            // 
            this.objectDisplay.Controls.Add(this.hideObjects);
            this.objectDisplay.Controls.Add(this.displayObjects);
            this.objectDisplay.Location = new System.Drawing.Point(241, 148);
            this.objectDisplay.Name = "objectDisplay";
            this.objectDisplay.Size = new System.Drawing.Size(109, 100);
            this.objectDisplay.TabIndex = 3;
            this.objectDisplay.TabStop = false;
            this.objectDisplay.Text = "对象显示";
            // 
            // hideObjects
            // 
            this.hideObjects.AutoSize = true;
            this.hideObjects.Location = new System.Drawing.Point(6, 65);
            this.hideObjects.Name = "hideObjects";
            this.hideObjects.Size = new System.Drawing.Size(95, 16);
            this.hideObjects.TabIndex = 1;
            this.hideObjects.TabStop = true;
            this.hideObjects.Text = "隐藏所有对象";
            this.hideObjects.UseVisualStyleBackColor = true;
            this.hideObjects.CheckedChanged += new System.EventHandler(hideObjects_CheckedChanged);
            // 
            // displayObjects
            // 
            this.displayObjects.AutoSize = true;
            this.displayObjects.Location = new System.Drawing.Point(6, 28);
            this.displayObjects.Name = "displayObjects";
            this.displayObjects.Size = new System.Drawing.Size(95, 16);
            this.displayObjects.TabIndex = 0;
            this.displayObjects.TabStop = true;
            this.displayObjects.Text = "显示所有对象";
            this.displayObjects.UseVisualStyleBackColor = true;
            this.displayObjects.CheckedChanged += new System.EventHandler(displayObjects_CheckedChanged);
            // 
            // InnDisplay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(357, 251);
            this.Controls.Add(this.objectDisplay);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.tableDisplay);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InnDisplay";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Excel显示设置";
            this.TopMost = true;
            this.Load += new System.EventHandler(InnDisplay_Load);
            this.tableDisplay.ResumeLayout(false);
            this.tableDisplay.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.objectDisplay.ResumeLayout(false);
            this.objectDisplay.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private IContainer components;
        /// <summary>
        /// Holds the window, application and sheet toggles in the upper part of the dialog.
        /// </summary>
        private GroupBox tableDisplay;
        private CheckBox horizontalScroll;
        private CheckBox verticalScroll;
        private CheckBox tableGrid;
        private CheckBox hvtitles;
        private CheckBox editBar;
        private CheckBox statusBar;
        private CheckBox pageDispach;
        private CheckBox mouseShrink;
        private CheckBox PageDisp;
        private CheckBox functionsBar;
        private CheckBox tablesLable;
        private GroupBox groupBox1;
        private CheckBox displayFunctions;
        private CheckBox displayZores;
        private CheckBox displayErrs;
        /// <summary>
        /// Holds the three comment-display radio buttons. Because they share this GroupBox,
        /// checking one clears the others, which is what makes the Checked guards in their handlers
        /// needed.
        /// </summary>
        private GroupBox groupBox2;
        private RadioButton dontdisplayCmmt;
        private RadioButton hovetoDisplay;
        private RadioButton displayCmmt;
        /// <summary>
        /// Separate GroupBox, so this show/hide pair is exclusive only within itself and is
        /// independent of the comment options.
        /// </summary>
        private GroupBox objectDisplay;
        private RadioButton hideObjects;
        private RadioButton displayObjects;
        /// <summary>
        /// Uses the DropDownList style, so only listed items can be picked. SelectedIndex is mapped
        /// to a direction by position, so the order of its items matters.
        /// </summary>
        private ComboBox EnterDirection;
        private Label label1;
    }
}
