/*
 * Builds lists of worksheet names in the workbook that the add-in's Excel application has active,
 * from a two-tab dialog. On the first tab, InsertNow_Click puts every other worksheet name into a
 * DataTable and sorts it. CtNwSheet then writes the names in a column on a newly added sheet, or
 * CtExsSheet writes them below a chosen cell of the active sheet, in both cases optionally with
 * back-button text at a given cell. DltCatalog_Click clears what those methods wrote. The second
 * tab passes the active sheet and the chosen options to NextSheetCatalog. CheckedChanged handlers
 * enable or grey out dependent inputs, and InnInsertCatalog_Load sets the defaults, which fires
 * those handlers.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using ADODB;
using Excel = Microsoft.Office.Interop.Excel;
using System.Data;

namespace PelnoVia
{
    /// <summary>
    /// 目录说明，表内插入目录，向某个单元格插入目录
    /// </summary>
    public partial class InnInsertCatalog : Form
    {
        /// <summary>
        /// Every handler reads the active workbook and sheet through this object when it runs, so
        /// the catalog goes to whatever is active at click time, not when the form opened.
        /// </summary>
        Microsoft.Office.Interop.Excel.Application app;

        public InnInsertCatalog()
        {
            // Set before InitializeComponent; the Load handler reads app.Selection, so app must
            // already be assigned by then.
            app = Globals.ThisAddIn.Application;
            InitializeComponent();

        }

        /// <summary>
        /// 创建返回按钮CheckBox的点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BackButton_CheckedChanged(object sender, EventArgs e)
        {
            // The three inputs matter only when a back button is requested; TestBeforeCreate
            // checks placeCell and ButtonName only under the same condition.
            if (BackButton.Checked == false) // 当返回按钮checkbox的checked状态为false时，整体禁用，变成灰色
            {
                InsertTopRow.Enabled = false;
                placeCell.Enabled = false;
                ButtonName.Enabled = false;
            }
            else  //  当返回按钮checkbox的checked状态为true时，整体激活，变白
            {
                InsertTopRow.Enabled = true;
                placeCell.Enabled = true;
                ButtonName.Enabled = true;
            }
        }

        /// <summary>
        /// 窗体激活时候的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InnInsertCatalog_Load(object sender, EventArgs e)
        {
            newATB.Checked = true; // 目录放置插入新表选项初始化为选中
            newTbName.Text = "目录";// 新表表名初始化为“目录”
            // Address[0, 0] asks for a relative address, so a selection of B3 gives "B3" rather
            // than "$B$3"; a multi-cell selection gives a range text such as "B3:C5".
            innerCellTxt.Text = app.Selection.Address[0, 0]; // 以已有工作表插入时选取当前选中的单元格
            // Setting Checked raises BackButton_CheckedChanged when the value changes, so the
            // back-button inputs come up enabled.
            BackButton.Checked = true; // 创建返回按钮选项初始化为选中
            InsertTopRow.Checked = true; // 在表头插入行选中
            placeCell.Text = "A1"; // 放置位置单元格地址初始值
            ButtonName.Text = "返回目录"; // 返回按钮显示文字初始值
            backAlso.Checked = true; // 同时返回链接目录选项初始化

            // This raises FindCells_CheckedChanged, which greys out the manual-address checkbox
            // and box until FindCells is cleared.
            FindCells.Checked = true; // 将选中单元格创建链接
        }

        /// <summary>
        /// 插入表内目录选择区域按钮的点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void slctInnerCell_Click(object sender, EventArgs e)
        {
            // Only switches the placement radio to the existing-sheet option; innerCellTxt keeps
            // whatever address it holds.
            innerCell.Checked = true; // 目录放置方式radio button选中已有工作表
        }

        /// <summary>
        /// 取消的按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Exit_Click(object sender, EventArgs e)
        {
            this.Close(); // 窗体关闭
        }

        /// <summary>
        ///创建按钮点击事件发生前的必要条件检验方法
        /// </summary>
        /// <returns>true 或 false</returns>
        private bool TestBeforeCreate() //创建按钮点击事件发生前的必要条件检验方法
        {
            //创建返回按钮checkbox的checked为真的情况下
            if (BackButton.Checked == true)
            {
                // Only an empty box is rejected; any non-empty text is passed on to Range[] later.
                if (placeCell.Text.Length == 0) //返回按钮的放置位置输入框未输入单元格位置时
                {
                    MessageBox.Show("请填写返回按钮放置位置", "放置位置",
                        MessageBoxButtons.OK, MessageBoxIcon.Information); // 对话框提示横幅信息
                    return false; // 校验返回false
                }

                if (ButtonName.Text.Length == 0) // 返回按钮显示文字输入框未输入文字时
                {
                    MessageBox.Show("请填写返回按钮显示的文字", "显示文字",
                        MessageBoxButtons.OK, MessageBoxIcon.Information); // 对话框提示横幅信息
                    return false; // 校验返回false
                }
            }
            return true;
        }

        /// <summary>
        /// 创建目录按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InsertNow_Click(object sender, EventArgs e)
        {
            // Validation covers only the back-button inputs; newTbName and innerCellTxt are used
            // as typed.
            if (TestBeforeCreate() == true) // 校验通过时才创建目录
            {
                string CatalogLocaionName; // 定义目录放置区域名称
                if (newATB.Checked == true) // 最上面选用新工作表选项为真时候
                {
                    CatalogLocaionName = newTbName.Text; // 目录放置区域为新工作表输入内容
                }
                else // 选用已有工作表时候
                {
                    // With the existing-sheet option, the active sheet's name is both the target
                    // and the name excluded from the list below.
                    CatalogLocaionName = app.ActiveSheet.Name; // 目录放置区域为当前活动的已有工作表
                }

                app.DisplayAlerts = false; // 关闭警告框
                // A one-column DataTable is used so that DefaultView.Sort can order the names
                // before they are written.
                System.Data.DataTable dts = new System.Data.DataTable(); // 声明与初始化dts数据表，缓存所有工作表，并按照名称排序
                dts.Columns.Add("Name");
                foreach (Worksheet ws in app.ActiveWorkbook.Worksheets)  // 循环每个工作表
                {
                    // Example: sheets "Sheet2", "Data" and "目录" with catalog name "目录" give two
                    // rows, which after sorting read Data, Sheet2.
                    if(ws.Name!= CatalogLocaionName) // 当工作表不为目录设置工作表时
                    {
                        dts.Rows.Add(ws.Name); // 将工作表添加到dts
                    }                    
                }
                // Counted before sorting; ToTable keeps the same rows, so the count still matches
                // the sorted table.
                int rows = dts.Rows.Count; // 取得数量
                dts.DefaultView.Sort = "Name"; // 排序以后的工作表存储到dts里面
                dts = dts.DefaultView.ToTable();

                if (newATB.Checked == true) // 最上面选用新工作表选项为真时候
                {
                    CtNwSheet(dts, rows, CatalogLocaionName); // 调用创建新表目录方法
                }
                else // 选用已有工作表时候
                {
                    Worksheet wsh;
                    try
                    {
                        // Indexing Worksheets with an unknown name throws a COM exception, which
                        // the catch turns into a message. Alerts are switched back on here because
                        // the normal restore below is skipped by the return.
                        wsh = app.Worksheets[CatalogLocaionName]; // 拿到放置目录的已有工作表
                    }
                    catch
                    {
                        app.DisplayAlerts = true;
                        MessageBox.Show("所指定的已有工作表名称错误！", "错误提示",
                            MessageBoxButtons.OK, MessageBoxIcon.Information); // 错误提示
                        return;
                    }
                    CtExsSheet(dts, rows); // 调用创建已有表目录方法
                }
                app.DisplayAlerts = true; // 开启警告框
                // Selects the cell named in saveToTxt on the catalog sheet; CtNwSheet writes its
                // names below this same address.
                app.Application.GoTo(app.ActiveWorkbook.Worksheets[CatalogLocaionName].Range[saveToTxt.Text]); // ctr+g选择到目录开始位置
            }
        }

        /// <summary>
        /// 删除目录按钮的点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DltCatalog_Click(object sender, EventArgs e)
        {
            app.DisplayAlerts = false; // 关闭警告框
            // Deletion locates the catalog from the current radio button, boxes and checkboxes, so
            // these must still match the values used at creation.
            if (newATB.Checked == true) // 目录在新建的工作表上
            {
                // Clears the whole used range of that sheet; the sheet itself is kept.
                var Ws = app.ActiveWorkbook.Sheets[newTbName.Text]; // 取到放置目录的工作表位置
                Ws.UsedRange.Clear(); // 清除该工作表内容
            }
            else if (app.ActiveWorkbook.Worksheets.Count > 1) // 目录在当前工作表上：只清除目录所在的单元格
            {
                // The names stand below the chosen cell as CtExsSheet wrote them (two rows below when
                // a top row was inserted), one for each other sheet; the back button at placeCell.
                Worksheet ws = app.ActiveSheet;
                // Example: innerCellTxt "B3", five worksheets, no top row inserted. Offset(1,0)
                // gives B4 and Resize(4,1) gives B4:B7. A top row inserted by CtExsSheet is not
                // removed.
                ws.Range[innerCellTxt.Text].Offset[InsertTopRow.Checked ? 2 : 1, 0].Resize[app.ActiveWorkbook.Worksheets.Count - 1, 1].Clear();
                if (BackButton.Checked == true)
                {
                    ws.Range[placeCell.Text].Clear();
                }
            }
            // Also reached for a single-worksheet workbook, where nothing was cleared, so the
            // success message appears either way.
            app.DisplayAlerts = true;//重新开启Excel警告框
            MessageBox.Show("目录删除成功！", "成功提醒",
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk); // 结果提示
            return;
        }

        /// <summary>
        /// 创建新工作表方法
        /// </summary>
        /// <param name="dts">存储所有工作表名称的dts</param>
        /// <param name="rows">dts行数</param>
        /// <param name="CatalogLocaionName">放置目录新工作表名称</param>
        private void CtNwSheet(System.Data.DataTable dts, int rows, string CatalogLocaionName)
        {
            Worksheet wh;
            try
            {
                // The lookup doubles as an existence test. If the sheet exists, only the message
                // is shown and nothing is written; the exception for a missing name leads into the
                // creation branch.
                wh = app.Worksheets[CatalogLocaionName]; // 获取指定新工作表
                MessageBox.Show("目录标签已存在！", "提示",
                    MessageBoxButtons.OK, MessageBoxIcon.Information); // 新工作表若已存在，则提示，取消后续步骤
            }
            catch
            {
                // Worksheets.Add takes (Before, After, Count, Type); ActiveSheet is passed as
                // After, so the new sheet is placed right after the active one.
                Worksheet ws = app.Worksheets.Add(Type.Missing, app.ActiveSheet, Type.Missing, Type.Missing);
                // 新工作表不存在，往当前选中工作表前面添加一个新工作表

                ws.Name = CatalogLocaionName;
                // 把表名改为目录
                if (BackButton.Checked == true)
                {
                    ws.Range[placeCell.Text].Value = ButtonName.Text;
                    // 创建返回按钮为true时，再“新建表”放置单元格里，创建文字为返回按钮上面的文字
                }
                int j;
                //从第二行开始循环创建目录，第一行用来创建返回按钮
                for (int i = 2; i <= rows + 1; i++)
                {
                    j = i - 2; // j是dts中循环的行数
                    // Range[...][i, 1] indexes from the top-left cell, where [1, 1] is that cell.
                    // With saveToTxt "A1" and three names, they land in A2, A3 and A4. With no
                    // other sheets the loop does not run.
                    ws.Range[saveToTxt.Text][i, 1].Value = dts.Rows[j]["Name"]; // 从i=2，j=0开始循环放入目录表
                }
            }
        }

        /// <summary>
        /// 创建已有表目录方法
        /// </summary>
        /// <param name="dts">存储所有工作表名称的dts</param>
        /// <param name="rows">dts行数</param>
        private void CtExsSheet(System.Data.DataTable dts, int rows)
        {
            Worksheet ws = app.ActiveSheet; // 拿到当前活动的已有工作表

            // The row is inserted before placeCell is written, so placeCell addresses the shifted
            // grid; an address in row 1 lands in the new empty row.
            if (InsertTopRow.Checked == true)
            {
                // “在最上面插入一行放置按钮”勾选动作为真时，插入一行，否则不插入
                ws.Rows[1].Insert(XlInsertShiftDirection.xlShiftDown); // 最上面行之前面插入一行
            }

            if (BackButton.Checked == true)
            {
                // 创建返回按钮为true时，再已选择工作表上放放置单元格里，创建文字为返回按钮上面的文字
                ws.Range[placeCell.Text].Value = ButtonName.Text;
            }

            int j; // j是dts中循环的行数
            if (InsertTopRow.Checked == true)
            {
                // With a top row, names start two rows below the chosen cell: "C2" and three names
                // give C4, C5 and C6. DltCatalog_Click's offset of 2 matches this.
                for (int i = 3; i <= rows + 2; i++)
                {
                    j = i - 3;
                    ws.Range[innerCellTxt.Text][i, 1].Value = dts.Rows[j]["Name"]; // 从i=3，j=0开始循环放入目录表
                }
            }
            else
            {
                // 未插入行时
                for (int i = 2; i <= rows + 1; i++)
                {
                    j = i - 2;
                    // Without the extra row, names start one row below: "C2" gives C3, C4 and C5.
                    ws.Range[innerCellTxt.Text][i, 1].Value = dts.Rows[j]["Name"];
                    // 从i=2，j=0开始循环放入目录表
                }
            }
        }

        /// <summary>
        /// Checking FindCells greys out the manual option. MatuallyInputAdd_CheckedChanged does the
        /// reverse for FindCells and the locate button, so from the UI at most one of the two can
        /// be checked.
        /// </summary>
        private void FindCells_CheckedChanged(object sender, EventArgs e)
        {
            if(FindCells.Checked == true)
            {
                MatuallyInputAdd.Enabled = false;
                adds.Enabled = false;
            }
            else
            {
                MatuallyInputAdd.Enabled = true;
                adds.Enabled = true;
            }          
        }

        private void MatuallyInputAdd_CheckedChanged(object sender, EventArgs e)
        {
            if (MatuallyInputAdd.Checked == true)
            {
                FindCells.Enabled = false;
                findCell.Enabled = false;
            }
            else
            {
                FindCells.Enabled = true;
                findCell.Enabled = true;
            }
        }
        private void slctSaveCell_Click(object sender, EventArgs e)
        {
            // Sets the first tab's placement radio to the existing-sheet option; saveToTxt is not
            // filled here.
            innerCell.Checked = true;
        }

        /// <summary>
        /// Returns true only when a target address is given, at least one way of picking cells is
        /// checked, and addresses are typed if manual input is chosen. Each failure shows its own
        /// message.
        /// </summary>
        private bool TestBeforeCreate2()
        {
            if (saveToTxt.Text.Length == 0)
            {
                MessageBox.Show("请选择目录保存到的单元格", "选择单元格",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            if (FindCells.Checked == false && MatuallyInputAdd.Checked == false)
            {
                MessageBox.Show("至少勾选一种需创建链接的单元格类型", "勾选类型",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            // Only emptiness is checked; the comma-separated addresses are not parsed here.
            if (MatuallyInputAdd.Checked == true && adds.Text.Length == 0)
            {
                MessageBox.Show("请手动输入需创建链接的单元格地址", "输入地址",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 创建按钮的点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InsertNow2_Click(object sender, EventArgs e)
        {
            // Manual input is used whenever FindCells is unchecked. These strings and
            // xlCellTypeFormulas are passed unchanged to NextSheetCatalog.
            string IC_WhichFind = FindCells.Checked == true ? "BySelected" : "ByUserInput";
            string insResultAdd = "InSameBookFiles";
            NextSheetCatalog(app.ActiveSheet, XlCellType.xlCellTypeFormulas, IC_WhichFind, insResultAdd,
                backAlso.Checked);
        }

        /// <summary>
        /// 查找链接单元格按钮的点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void findCell_Click(object sender, EventArgs e)
        {
            // OpenForms is indexed by form Name and returns null when no such form is open, so any
            // earlier InnCellsFind is closed before a new one opens.
            Form frm = System.Windows.Forms.Application.OpenForms["InnCellsFind"];
            this.WindowState = FormWindowState.Minimized;
            if (frm != null)
            {
                frm.Close();
            }
            // ShowDialog blocks until the finder closes; this form stays minimized meanwhile and
            // is restored on the next line.
            new InnCellsFind() { outer = true }.ShowDialog();
            this.WindowState = FormWindowState.Normal;
            // If FindCells was unchecked, this raises FindCells_CheckedChanged and greys out the
            // manual option again.
            FindCells.Checked = true;
        }
    }
}
