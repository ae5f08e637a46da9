/*
 * Shows a small borderless tabbed menu inside an Excel add-in and routes each button press either
 * to a tutorial video or to a database or folder action. On Load the menu closes any earlier copy,
 * relabels two buttons by PblcVar.ComputeType and moves itself under the cursor. Hovering a tab
 * header selects that page, and the form's enter and leave handlers close the menu once the
 * pointer is outside its screen bounds. Each wired button handler tests ModifierKeys first: Ctrl
 * alone plays a video, and otherwise the handler closes the menu and runs its action, which may
 * call a PblcDBOPT or MoreFunc helper, show another form, or build a template on the active sheet.
 * Where behaviour differs, PblcVar.ComputeType picks the database branch (Mysql, SqlServer,
 * Oracle) or the FolderPath branch, and three handlers read a table name from the DBOPT sheet at
 * the active cell's row.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Windows.Forms;

namespace PelnoVia
{
    /// <summary>
    /// This is a borderless pop-up menu with four tabs: view, change, add and delete. It closes
    /// when the pointer leaves it. A click runs the action, and Ctrl+click plays that action's
    /// tutorial video.
    /// </summary>
    public class MoreF : Form
    {
        /// <summary>
        /// Only the Application object is stored here. ActiveCell, ActiveWorkbook and ActiveSheet
        /// are read from it inside each handler, so they reflect whatever Excel has active when the
        /// button is pressed, not when the menu was built.
        /// </summary>
        Microsoft.Office.Interop.Excel.Application app;

        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and the check in Dispose skips
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The tab control fills the whole client area except a 1 px margin. Because of this, its
        /// MouseLeave is routed to the form's own leave handler.
        /// </summary>
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage qry;
        private System.Windows.Forms.TabPage add;
        private System.Windows.Forms.TabPage rvs;
        private System.Windows.Forms.TabPage dlt;
        /// <summary>
        /// These are sixteen buttons, four on each tab page, laid out in a 2 x 2 grid at (10,7),
        /// (108,7), (10,36) and (108,36). Each Click is wired to its handler in
        /// InitializeComponent.
        /// </summary>
        private System.Windows.Forms.Button RenameTBCol;
        private System.Windows.Forms.Button ReNameTB;
        private System.Windows.Forms.Button LoadDataLocal;
        private System.Windows.Forms.Button CopyTable;
        private System.Windows.Forms.Button CopyStruct;
        private System.Windows.Forms.Button DeleteTable;
        private System.Windows.Forms.Button DeleteCol;
        private System.Windows.Forms.Button RemoveDup;
        private System.Windows.Forms.Button VRows;
        private System.Windows.Forms.Button TableStructure;
        private System.Windows.Forms.Button InsertData;
        private System.Windows.Forms.Button DistinctValue;
        private System.Windows.Forms.Button SDataClear;
        private System.Windows.Forms.Button DelRecords;
        private System.Windows.Forms.Button ReviseRecord;
        private System.Windows.Forms.Button ViewAllRows;

        public MoreF()
        {
            // The Excel application is captured once and used for the active sheet and cell.
            app = Globals.ThisAddIn.Application;
            // Position and button labels are not set here. Load sets them, because Load runs just
            // before the form is first shown.
            InitializeComponent();
        }

        #region 鼠标滑过
        private void add_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The tab order qry, rvs, add, dlt sets the index that a hover selects.
        /// </summary>
        private void tabControl1_MouseMove(object sender, MouseEventArgs e)
        {
            //遍历Tab页，如果鼠标当前在Tab页的范围中，将其设为选中Tab页
            //遍历每一个Tab页
            for (int i = 0; i < tabControl1.TabPages.Count; i++)
            {
                //如果鼠标在Tab页内
                if (tabControl1.GetTabRect(i).Contains(e.Location)) //e为MouseMove的MouseEventArgs参数
                {
                    // Setting SelectedIndex shows that page at once, so passing over a header
                    // switches tabs with no click. Moving over a page body matches no header
                    // rectangle and leaves the selection as it is.
                    this.tabControl1.SelectedIndex = i; //设置为选中
                    break;
                }
            }
        }

        private void MoreF_Load(object sender, EventArgs e)
        {
            // The OpenForms indexer returns the first open form named "MoreF". If that is an
            // earlier menu, it is closed so only one pop-up shows at a time.
            Form openNewForm = System.Windows.Forms.Application.OpenForms["MoreF"];
            // The this != check matters because the lookup can return this very form. Closing it
            // would shut the new menu instead of the old one.
            if (this != openNewForm && openNewForm != null)
            {
                ((MoreF)openNewForm)?.Close();
            }

            // In a CSV folder catalogue two buttons do different work, so their labels change to
            // match the branches in their click handlers.
            if (PblcVar.ComputeType.Equals("FolderPath"))
            {
                // ComputeType must already be set before the menu loads, since Equals is called on
                // it. A null value would throw here before the menu is positioned.
                TableStructure.Text = "部分字段";
                LoadDataLocal.Text = "创建新表";
            }
            else
            {
                // These are the same texts InitializeComponent sets, so for the database types
                // this branch only restores the defaults.
                TableStructure.Text = "查看表结构";
                LoadDataLocal.Text = "导入数据";
            }

            // The menu opens with the cursor 30 px in from its left edge and 15 px down from its
            // top. With a 197 x 95 client area, the pointer starts inside, so the bounds checks on
            // enter and leave do not close it at once.
            this.Top = MousePosition.Y - 15;
            // For a cursor at (500, 300) the form sits at Left 470 and Top 285. Being borderless,
            // its size equals the 197 x 95 client area, so it covers x 470 to 667 and y 285 to
            // 380.
            this.Left = MousePosition.X - 30;
        }

        private void MoreF_MouseLeave(object sender, EventArgs e)
        {
            // Top and Left of a top-level form and MousePosition are all screen coordinates, so
            // they compare directly without conversion.
            var t = this.Top;
            var l = this.Left;
            var h = this.Height;
            var w = this.Width;
            var mx = MousePosition.X;
            var my = MousePosition.Y;

            // MouseLeave also fires when the pointer moves from the form onto the tab control that
            // fills it. So the real screen position is checked against the form bounds, and the
            // menu closes only when the pointer is truly outside. A point exactly on the right or
            // bottom edge counts as inside.
            if (mx < l || my < t || mx > l + w || my > t + h)
            {
                // With Left 470 and Width 197, a pointer at x 667 keeps the menu open and one at x
                // 668 closes it.
                this.Close();
            }
        }

        /// <summary>
        /// Only the form's own MouseEnter is wired here. The tab control has no enter handler, so
        /// passing into the tab control does not run this check.
        /// </summary>
        private void MoreF_MouseEnter(object sender, EventArgs e)
        {
            var t = this.Top;
            var l = this.Left;
            var h = this.Height;
            var w = this.Width;
            var mx = MousePosition.X;
            var my = MousePosition.Y;

            // This uses the same bounds check as MouseLeave. An enter event that arrives while the
            // pointer is already outside the form closes it.
            if (mx < l || my < t || mx > l + w || my > t + h)
            {
                this.Close();
            }
        }
        #endregion

        #region 聚焦查询
        private void ViewAllRows_Click(object sender, EventArgs e)
        {
            // The test is equality with Keys.Control, so Ctrl+Shift or Ctrl+Alt runs the action
            // instead of the video.
            if (ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/查看表/查看表内信息/查看所有行.mp4", "查看所有行");
            }
            else
            {
                // Every action closes the menu first, then works on the table in the active cell's
                // row.
                this.Close();
                // Only the row number of the active cell is handed on, so the column the user had
                // selected makes no difference to this action.
                PblcDBOPT.ViewAllRows(app.ActiveCell.Row);
            }
        }

        private void TableStructure_Click(object sender, EventArgs e)
        {
            if (ModifierKeys == Keys.Control)
            {
                // In folder mode Ctrl+click on this button plays no video.
                if (!PblcVar.ComputeType.Equals("FolderPath"))
                {
                    PblcDBOPT.PlayVedio("/查看表/查看表内信息/查看表结构.mp4", "查看表结构");
                }
            }
            else
            {
                this.Close();
                // For a ComputeType outside these four values, the menu just closes and nothing
                // else happens.
                if (PblcVar.ComputeType.Equals("Mysql") || PblcVar.ComputeType.Equals("SqlServer") || PblcVar.ComputeType.Equals("Oracle"))
                {
                    PblcDBOPT.TableStructure();
                }
                else if (PblcVar.ComputeType.Equals("FolderPath"))
                {
                    // Show returns at once rather than waiting, so the new form stays open on its
                    // own after this menu has closed.
                    new CSVPartFields().Show();
                }
            }
        }

        private void VRows_Click(object sender, EventArgs e)
        {
            if (ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/查看表/查看表内信息/查看行数.mp4", "查看行数");
            }
            else
            {
                this.Close();
                // No argument is passed here, unlike ViewAllRows, which receives the active cell's
                // row.
                PblcDBOPT.ViewRows();
            }
        }

        private void ReNameTB_Click(object sender, EventArgs e)
        {
            if (ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/修改表/修改表名.mp4", "修改表名");
            }
            else
            {
                this.Close();
                PblcDBOPT.ReNameTB();
            }
        }

        private void RenameTBCol_Click(object sender, EventArgs e)
        {
            if (ModifierKeys == Keys.Control)
            {

                // CSV and SQL catalogues have separate tutorial videos.
                if (PblcVar.ComputeType.Equals("FolderPath"))
                {
                    PblcDBOPT.PlayVedio("/修改表/修改字段_csv.mp4", "修改字段");
                }
                else
                {
                    PblcDBOPT.PlayVedio("/修改表/修改字段_sql.mp4", "修改字段");
                }
            }
            else
            {
                this.Close();
                // AlterFields is opened with no table name set. This differs from the record forms
                // further down, which get TBName from the DBOPT sheet.
                new AlterFields().Show();
            }
        }

        private void SDataClear_Click(object sender, EventArgs e)
        {
            if (ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/修改表/字符替换.mp4", "字符替换");
            }
            else
            {
                this.Close();
                new GetDataCleared().Show();
            }
        }

        private void CopyStruct_Click(object sender, EventArgs e)
        {
            if (ModifierKeys == Keys.Control)
            {
                if (PblcVar.ComputeType.Equals("FolderPath"))
                {
                    PblcDBOPT.PlayVedio("/向库增加表/复制表结构_folder.mp4", "复制表结构");
                }
                else
                {
                    PblcDBOPT.PlayVedio("/向库增加表/复制表结构_sql.mp4", "复制表结构");
                }
            }
            else
            {
                this.Close();
                // The same call runs for folder and database types. Only the tutorial video
                // depends on ComputeType.
                PblcDBOPT.CopyStruct();
            }
        }

        private void CopyTable_Click(object sender, EventArgs e)
        {
            if (ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/复制表/同库复制.mp4", "同库复制");
            }
            else
            {
                this.Close();
                PblcDBOPT.CopyTable();
            }
        }

        private void LoadDataLocal_Click(object sender, EventArgs e)
        {
            if (ModifierKeys == Keys.Control)
            {
                if (PblcVar.ComputeType.Equals("FolderPath"))
                {
                    PblcDBOPT.PlayVedio("/向库增加表/创建新表_folder.mp4", "创建新表");
                }
                else
                {
                    PblcDBOPT.PlayVedio("/向库增加表/导入数据.mp4", "导入数据");
                }
            }
            else
            {
                this.Close();

                // The database types open the import form. A folder catalogue instead gets a
                // new-table template drawn on the active sheet.
                if (PblcVar.ComputeType.Equals("Mysql") || PblcVar.ComputeType.Equals("SqlServer") || PblcVar.ComputeType.Equals("Oracle"))
                {
                    new LoadDataToDB().Show();
                }
                else if (PblcVar.ComputeType.Equals("FolderPath"))
                {
                    // Screen updating is turned off only for the template build. It is turned back
                    // on at the end.
                    app.ScreenUpdating = false;
                    Worksheet fWorksheet = app.ActiveSheet;
                    // This clears columns A to G from row 2 down to 1048576, the last row of a
                    // worksheet, so the template starts empty. Row 1 is kept.
                    fWorksheet.Range[fWorksheet.Cells[2, 1], fWorksheet.Cells[1048576, 7]].Clear();
                    fWorksheet.Cells[3, 3].Validation.Delete();
                    // Excel refuses to add validation to a cell that already has some, so the
                    // Delete above must run first. C3 then only accepts CSV or TXT.
                    fWorksheet.Cells[3, 3].Validation.Add(Microsoft.Office.Interop.Excel.XlDVType.xlValidateList, Microsoft.Office.Interop.Excel.XlDVAlertStyle.xlValidAlertStop, Microsoft.Office.Interop.Excel.XlFormatConditionOperator.xlBetween, "CSV,TXT");
                    // The template places labels in column B and inputs in column C: file format
                    // at row 3, table name at row 4, a header at B6 above input rows 7 to 18, and
                    // text in C20.
                    fWorksheet.Cells[3, 2].Value = "文件格式：";
                    fWorksheet.Cells[3, 3].Value = "CSV";
                    fWorksheet.Cells[4, 2].Value = "表名：";
                    fWorksheet.Cells[6, 2].Value = "字段名：";
                    fWorksheet.Cells[20, 3].Value = "创建新表";
                    // Three separate blocks are drawn instead of one B3:C18 range. As a result,
                    // row 5 and cells B7:B18 get no table drawing.
                    MoreFunc.DrawTable(fWorksheet.Range["B3:C4"]);
                    MoreFunc.DrawTable(fWorksheet.Range["B6:C6"]);
                    MoreFunc.DrawTable(fWorksheet.Range["C7:C18"]);
                    // Columns G to Z get a fixed width first. A to Z are then auto-fitted to the
                    // labels written above.
                    fWorksheet.Range["G:Z"].EntireColumn.ColumnWidth = 8.38;
                    fWorksheet.Range["A:Z"].EntireColumn.AutoFit();
                    app.ScreenUpdating = true;
                }
            }
        }

        private void InsertData_Click(object sender, EventArgs e)
        {
            if (ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/向表增加数据/插入记录.mp4", "插入记录");
            }
            else
            {
                this.Close();
                MoreFunc.InsertDt();
            }
        }

        private void RemoveDup_Click(object sender, EventArgs e)
        {
            if (ModifierKeys == Keys.Control)
            {
                if (PblcVar.ComputeType.Equals("FolderPath"))
                {
                    PblcDBOPT.PlayVedio("/删除数据/删除重复项_folder.mp4", "删除重复项");
                }
                else
                {
                    PblcDBOPT.PlayVedio("/删除数据/删除重复项_sql.mp4", "删除重复项");
                }
            }
            else
            {
                this.Close();
                // As with CopyStruct, the action is the same for both catalogue types and only the
                // video branches on ComputeType.
                new RemoveDupc().Show();
            }
        }

        private void DeleteCol_Click(object sender, EventArgs e)
        {
            if (ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/删除数据/删除字段.mp4", "删除字段");
            }
            else
            {
                this.Close();
                new DeleteCols().Show();
            }
        }

        private void DeleteTable_Click(object sender, EventArgs e)
        {
            if (ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/删除数据/批量删表.mp4", "批量删表");
            }
            else
            {
                this.Close();
                DltTB();
            }
        }

        /// <summary>
        /// This private wrapper has no logic of its own. DeleteTable_Click reaches MoreFunc.DropTB
        /// through it.
        /// </summary>
        void DltTB()
        {
            MoreFunc.DropTB();
        }

        private void SDataClear_Click_1(object sender, EventArgs e)
        {
            this.Close();
            new GetDataCleared().Show();
        }

        private void qry_Click(object sender, EventArgs e)
        {

        }

        private void Filter_Click(object sender, EventArgs e)
        {

        }

        private static void FilterTb_SelectionChange(Microsoft.Office.Interop.Excel.Range Target)
        {
            // Address[0, 0] gives the address without $ signs, so only a selection of exactly the
            // single cell D1 matches. A range such as "D1:E2" does not. An open TBFilter is
            // brought forward rather than opened twice.
            if (Target.Address[0, 0].Equals("D1"))
            {
                Form openNewForm = System.Windows.Forms.Application.OpenForms["TBFilter"];
                if (openNewForm != null)
                {
                    openNewForm.Select();
                }
                else
                {
                    new TBFilter().Show();
                }
            }
        }

        private void DelRecords_Click(object sender, EventArgs e)
        {
            if (ModifierKeys == Keys.Control)
            {
                if (PblcVar.ComputeType.Equals("FolderPath"))
                {
                    PblcDBOPT.PlayVedio("/删除数据/删除记录_folder.mp4", "删除记录");
                }
                else
                {
                    PblcDBOPT.PlayVedio("/删除数据/删除记录_sql.mp4", "删除记录");
                }
            }
            else
            {
                // The active workbook must contain a sheet named DBOPT, because the Worksheets
                // indexer fails on a missing name. If it does, the exception comes before Close,
                // so the menu stays open.
                var wbk = app.ActiveWorkbook;
                // The table name is read from column A of the DBOPT sheet, at the row number of
                // the active cell. This holds even when another sheet is active. Unlike the other
                // buttons, the new form is shown before this menu closes.
                Worksheet myParsed = wbk.Worksheets["DBOPT"];
                Range u = app.ActiveCell;
                new DelRecord
                {
                    // With the active cell at F5 on any sheet, this passes DBOPT!A5 to GetString,
                    // and the result becomes the table name.
                    TBName = PblcDBOPT.GetString(myParsed.Cells[u.Row, 1])
                }.Show();
                this.Close();
            }
        }

        private void ReviseRecord_Click(object sender, EventArgs e)
        {
            if (ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/修改表/修改记录.mp4", "修改记录");
            }
            else
            {
                var wbk = app.ActiveWorkbook;
                Worksheet myParsed = wbk.Worksheets["DBOPT"];
                Range u = app.ActiveCell;
                new ReviseRecord
                {
                    // TBName is set in the object initializer, so it is already in place before
                    // Show starts the new form and raises its Load.
                    TBName = PblcDBOPT.GetString(myParsed.Cells[u.Row, 1])
                }.Show();
                this.Close();
            }
        }

        private void DistinctValue_Click(object sender, EventArgs e)
        {
            if (ModifierKeys == Keys.Control)
            {
                PblcDBOPT.PlayVedio("/查看表/查看表内信息/查看唯一值.mp4", "查看唯一值");
            }
            else
            {
                var wbk = app.ActiveWorkbook;
                Worksheet myParsed = wbk.Worksheets["DBOPT"];
                Range u = app.ActiveCell;
                new DistinctValues
                {
                    // This uses the same DBOPT row lookup as the two record handlers above. The
                    // three differ only in the form they open and the video they play.
                    TBName = PblcDBOPT.GetString(myParsed.Cells[u.Row, 1])
                }.Show();
                this.Close();
            }
        }
        #endregion

        /// <summary>
        /// components is disposed only when disposing is true, meaning a call through Dispose()
        /// rather than from the finalizer. base.Dispose then disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control tree, adding the pages in the order qry, rvs, add, dlt, so hover
        /// index 1 selects rvs even though its TabIndex is 2. SuspendLayout and ResumeLayout
        /// bracket the setup so layout runs once at the end. The MouseLeave of both the tab control
        /// and the form goes to MoreF_MouseLeave, and the form alone also gets Load and MouseEnter.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.qry = new System.Windows.Forms.TabPage();
            this.ViewAllRows = new System.Windows.Forms.Button();
            this.DistinctValue = new System.Windows.Forms.Button();
            this.VRows = new System.Windows.Forms.Button();
            this.TableStructure = new System.Windows.Forms.Button();
            this.rvs = new System.Windows.Forms.TabPage();
            this.ReviseRecord = new System.Windows.Forms.Button();
            this.SDataClear = new System.Windows.Forms.Button();
            this.RenameTBCol = new System.Windows.Forms.Button();
            this.ReNameTB = new System.Windows.Forms.Button();
            this.add = new System.Windows.Forms.TabPage();
            this.InsertData = new System.Windows.Forms.Button();
            this.LoadDataLocal = new System.Windows.Forms.Button();
            this.CopyTable = new System.Windows.Forms.Button();
            this.CopyStruct = new System.Windows.Forms.Button();
            this.dlt = new System.Windows.Forms.TabPage();
            this.DelRecords = new System.Windows.Forms.Button();
            this.DeleteTable = new System.Windows.Forms.Button();
            this.DeleteCol = new System.Windows.Forms.Button();
            this.RemoveDup = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.qry.SuspendLayout();
            this.rvs.SuspendLayout();
            this.add.SuspendLayout();
            this.dlt.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.qry);
            this.tabControl1.Controls.Add(this.rvs);
            this.tabControl1.Controls.Add(this.add);
            this.tabControl1.Controls.Add(this.dlt);
            this.tabControl1.Location = new System.Drawing.Point(1, 1);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(196, 94);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tabControl1_MouseMove);
            this.tabControl1.MouseLeave += new System.EventHandler(this.MoreF_MouseLeave);
            // 
            // qry
            // 
            this.qry.BackColor = System.Drawing.Color.PaleGreen;
            this.qry.Controls.Add(this.ViewAllRows);
            this.qry.Controls.Add(this.DistinctValue);
            this.qry.Controls.Add(this.VRows);
            this.qry.Controls.Add(this.TableStructure);
            this.qry.Location = new System.Drawing.Point(4, 22);
            this.qry.Name = "qry";
            this.qry.Padding = new System.Windows.Forms.Padding(3);
            this.qry.Size = new System.Drawing.Size(188, 68);
            this.qry.TabIndex = 0;
            this.qry.Text = "查";
            this.qry.Click += new System.EventHandler(this.qry_Click);
            // 
            // ViewAllRows
            // 
            this.ViewAllRows.Location = new System.Drawing.Point(10, 7);
            this.ViewAllRows.Name = "ViewAllRows";
            this.ViewAllRows.Size = new System.Drawing.Size(75, 23);
            this.ViewAllRows.TabIndex = 10;
            this.ViewAllRows.Text = "查看所有行";
            this.ViewAllRows.UseVisualStyleBackColor = true;
            this.ViewAllRows.Click += new System.EventHandler(this.ViewAllRows_Click);
            // 
            // DistinctValue
            // 
            this.DistinctValue.Location = new System.Drawing.Point(108, 36);
            this.DistinctValue.Name = "DistinctValue";
            this.DistinctValue.Size = new System.Drawing.Size(75, 23);
            this.DistinctValue.TabIndex = 9;
            this.DistinctValue.Text = "查看唯一值";
            this.DistinctValue.UseVisualStyleBackColor = true;
            this.DistinctValue.Click += new System.EventHandler(this.DistinctValue_Click);
            // 
            // VRows
            // 
            this.VRows.Location = new System.Drawing.Point(10, 36);
            this.VRows.Name = "VRows";
            this.VRows.Size = new System.Drawing.Size(75, 23);
            this.VRows.TabIndex = 8;
            this.VRows.Text = "查看行数";
            this.VRows.UseVisualStyleBackColor = true;
            this.VRows.Click += new System.EventHandler(this.VRows_Click);
            // 
            // TableStructure
            // 
            this.TableStructure.Location = new System.Drawing.Point(108, 7);
            this.TableStructure.Name = "TableStructure";
            this.TableStructure.Size = new System.Drawing.Size(75, 23);
            this.TableStructure.TabIndex = 7;
            this.TableStructure.Text = "查看表结构";
            this.TableStructure.UseVisualStyleBackColor = true;
            this.TableStructure.Click += new System.EventHandler(this.TableStructure_Click);
            // 
            // rvs
            // 
            this.rvs.BackColor = System.Drawing.Color.PaleGreen;
            this.rvs.Controls.Add(this.ReviseRecord);
            this.rvs.Controls.Add(this.SDataClear);
            this.rvs.Controls.Add(this.RenameTBCol);
            this.rvs.Controls.Add(this.ReNameTB);
            this.rvs.Location = new System.Drawing.Point(4, 22);
            this.rvs.Name = "rvs";
            this.rvs.Size = new System.Drawing.Size(188, 68);
            this.rvs.TabIndex = 2;
            this.rvs.Text = "改";
            // 
            // ReviseRecord
            // 
            this.ReviseRecord.Location = new System.Drawing.Point(108, 36);
            this.ReviseRecord.Name = "ReviseRecord";
            this.ReviseRecord.Size = new System.Drawing.Size(75, 23);
            this.ReviseRecord.TabIndex = 9;
            this.ReviseRecord.Text = "修改记录";
            this.ReviseRecord.UseVisualStyleBackColor = true;
            this.ReviseRecord.Click += new System.EventHandler(this.ReviseRecord_Click);
            // 
            // SDataClear
            // 
            this.SDataClear.Location = new System.Drawing.Point(10, 36);
            this.SDataClear.Name = "SDataClear";
            this.SDataClear.Size = new System.Drawing.Size(75, 23);
            this.SDataClear.TabIndex = 8;
            this.SDataClear.Text = "字符替换";
            this.SDataClear.UseVisualStyleBackColor = true;
            this.SDataClear.Click += new System.EventHandler(this.SDataClear_Click);
            // 
            // RenameTBCol
            // 
            this.RenameTBCol.Location = new System.Drawing.Point(108, 7);
            this.RenameTBCol.Name = "RenameTBCol";
            this.RenameTBCol.Size = new System.Drawing.Size(75, 23);
            this.RenameTBCol.TabIndex = 4;
            this.RenameTBCol.Text = "修改字段";
            this.RenameTBCol.UseVisualStyleBackColor = true;
            this.RenameTBCol.Click += new System.EventHandler(this.RenameTBCol_Click);
            // 
            // ReNameTB
            // 
            this.ReNameTB.Location = new System.Drawing.Point(10, 7);
            this.ReNameTB.Name = "ReNameTB";
            this.ReNameTB.Size = new System.Drawing.Size(75, 23);
            this.ReNameTB.TabIndex = 3;
            this.ReNameTB.Text = "修改表名";
            this.ReNameTB.UseVisualStyleBackColor = true;
            this.ReNameTB.Click += new System.EventHandler(this.ReNameTB_Click);
            // 
            // add
            // 
            this.add.BackColor = System.Drawing.Color.PaleGreen;
            this.add.Controls.Add(this.InsertData);
            this.add.Controls.Add(this.LoadDataLocal);
            this.add.Controls.Add(this.CopyTable);
            this.add.Controls.Add(this.CopyStruct);
            this.add.Location = new System.Drawing.Point(4, 22);
            this.add.Name = "add";
            this.add.Padding = new System.Windows.Forms.Padding(3);
            this.add.Size = new System.Drawing.Size(188, 68);
            this.add.TabIndex = 1;
            this.add.Text = "增";
            this.add.Click += new System.EventHandler(this.add_Click);
            // 
            // InsertData
            // 
            this.InsertData.Location = new System.Drawing.Point(108, 36);
            this.InsertData.Name = "InsertData";
            this.InsertData.Size = new System.Drawing.Size(75, 23);
            this.InsertData.TabIndex = 6;
            this.InsertData.Text = "插入数据";
            this.InsertData.UseVisualStyleBackColor = true;
            this.InsertData.Click += new System.EventHandler(this.InsertData_Click);
            // 
            // LoadDataLocal
            // 
            this.LoadDataLocal.Location = new System.Drawing.Point(10, 36);
            this.LoadDataLocal.Name = "LoadDataLocal";
            this.LoadDataLocal.Size = new System.Drawing.Size(75, 23);
            this.LoadDataLocal.TabIndex = 5;
            this.LoadDataLocal.Text = "导入数据";
            this.LoadDataLocal.UseVisualStyleBackColor = true;
            this.LoadDataLocal.Click += new System.EventHandler(this.LoadDataLocal_Click);
            // 
            // CopyTable
            // 
            this.CopyTable.Location = new System.Drawing.Point(108, 7);
            this.CopyTable.Name = "CopyTable";
            this.CopyTable.Size = new System.Drawing.Size(75, 23);
            this.CopyTable.TabIndex = 4;
            this.CopyTable.Text = "复制该表";
            this.CopyTable.UseVisualStyleBackColor = true;
            this.CopyTable.Click += new System.EventHandler(this.CopyTable_Click);
            // 
            // CopyStruct
            // 
            this.CopyStruct.Location = new System.Drawing.Point(10, 7);
            this.CopyStruct.Name = "CopyStruct";
            this.CopyStruct.Size = new System.Drawing.Size(75, 23);
            this.CopyStruct.TabIndex = 3;
            this.CopyStruct.Text = "复制表结构";
            this.CopyStruct.UseVisualStyleBackColor = true;
            this.CopyStruct.Click += new System.EventHandler(this.CopyStruct_Click);
            // 
            // dlt
            // 
            this.dlt.BackColor = System.Drawing.Color.PaleGreen;
            this.dlt.Controls.Add(this.DelRecords);
            this.dlt.Controls.Add(this.DeleteTable);
            this.dlt.Controls.Add(this.DeleteCol);
            this.dlt.Controls.Add(this.RemoveDup);
            this.dlt.Location = new System.Drawing.Point(4, 22);
            this.dlt.Name = "dlt";
            this.dlt.Size = new System.Drawing.Size(188, 68);
            this.dlt.TabIndex = 3;
            this.dlt.Text = "删";
            // 
            // DelRecords
            // 
            this.DelRecords.Location = new System.Drawing.Point(108, 36);
            this.DelRecords.Name = "DelRecords";
            this.DelRecords.Size = new System.Drawing.Size(75, 23);
            this.DelRecords.TabIndex = 6;
            this.DelRecords.Text = "删除记录";
            this.DelRecords.UseVisualStyleBackColor = true;
            this.DelRecords.Click += new System.EventHandler(this.DelRecords_Click);
            // 
            // DeleteTable
            // 
            this.DeleteTable.Location = new System.Drawing.Point(10, 36);
            this.DeleteTable.Name = "DeleteTable";
            this.DeleteTable.Size = new System.Drawing.Size(75, 23);
            this.DeleteTable.TabIndex = 5;
            this.DeleteTable.Text = "删除该表";
            this.DeleteTable.UseVisualStyleBackColor = true;
            this.DeleteTable.Click += new System.EventHandler(this.DeleteTable_Click);
            // 
            // DeleteCol
            // 
            this.DeleteCol.Location = new System.Drawing.Point(108, 7);
            this.DeleteCol.Name = "DeleteCol";
            this.DeleteCol.Size = new System.Drawing.Size(75, 23);
            this.DeleteCol.TabIndex = 4;
            this.DeleteCol.Text = "删除字段";
            this.DeleteCol.UseVisualStyleBackColor = true;
            this.DeleteCol.Click += new System.EventHandler(this.DeleteCol_Click);
            // 
            // RemoveDup
            // 
            this.RemoveDup.Location = new System.Drawing.Point(10, 7);
            this.RemoveDup.Name = "RemoveDup";
            this.RemoveDup.Size = new System.Drawing.Size(75, 23);
            this.RemoveDup.TabIndex = 3;
            this.RemoveDup.Text = "删除重复项";
            this.RemoveDup.UseVisualStyleBackColor = true;
            this.RemoveDup.Click += new System.EventHandler(this.RemoveDup_Click);
            // 
            // MoreF
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(197, 95);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "MoreF";
            this.Text = "MoreF";
            this.Load += new System.EventHandler(this.MoreF_Load);
            this.MouseEnter += new System.EventHandler(this.MoreF_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.MoreF_MouseLeave);
            this.tabControl1.ResumeLayout(false);
            this.qry.ResumeLayout(false);
            this.rvs.ResumeLayout(false);
            this.add.ResumeLayout(false);
            this.dlt.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
