/*
 * Lets the user pick columns of the table named in TBName and copy them into a new table. Load
 * reads the column names with a query that returns no rows, then offers them, plus a blank entry,
 * in every combo box of the layout panel. AddField and DelField grow and shrink that stack of
 * boxes, with CurrentRow tracking it. NewTable_Click runs TestRegular, joins the chosen names up
 * to the last filled box, and issues a MySQL or SQL Server copy statement chosen by
 * PblcVar.ComputeType. Resize keeps the form between its loaded size and 1.3 times that size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PelnoVia
{
    public partial class GetFields : Form
    {

     
        /// <summary>
        /// Win32 ShowScrollBar; bar 0 is SB_HORZ, and show 0 hides that bar.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)] private static extern int ShowScrollBar(System.IntPtr hWnd, int bar, int show);
        /// <summary>
        /// Must be set before the form loads, because Load puts it into the caption and the column
        /// query.
        /// </summary>
        public string TBName;
        /// <summary>
        /// Attaches a SubWindow to the handle so the scroll bar setting is reapplied on every
        /// message rather than set once.
        /// </summary>
        private static void SetScrollBar(IntPtr p_ControlHandle, int p_Horz, int p_Show)
        {
            SubWindow w = new SubWindow(p_Horz, p_Show);
            w.AssignHandle(p_ControlHandle);
        }
        class SubWindow : NativeWindow
        {
            private int m_Horz;
            private int m_Show;
            public SubWindow(int p_Horz, int p_Show)
            {
                m_Horz = p_Horz;
                m_Show = p_Show;
            }
            /// <summary>
            /// Hides the bar before each message is processed, so a horizontal bar that the panel's
            /// AutoScroll shows again, since its 212-pixel column is wider than the 198-pixel
            /// panel, is removed again.
            /// </summary>
            protected override void WndProc(ref Message m_Msg)
            {
                ShowScrollBar(m_Msg.HWnd, m_Horz, m_Show);
                base.WndProc(ref m_Msg);
            }
        }
        /// <summary>
        /// Form size captured in Load; Resize holds the form between these values and 1.3 times
        /// them.
        /// </summary>
        int wid;
        int hgt;
        /// <summary>
        /// Stays false until Load has stored wid and hgt, so resize events raised while the
        /// designer sets ClientSize are not clamped against sizes of zero.
        /// </summary>
        bool kj;
        Pblc pb = new Pblc();
        List<string> list = new List<string>();
        /// <summary>
        /// Row that the next added combo box goes into, and also the number of combo boxes in the
        /// panel; it starts at 1 because the designer's Fields box holds row 0.
        /// </summary>
        int CurrentRow = 1;
        public GetFields()
        {
            InitializeComponent();
        }

        private void GetFields_Load(object sender, EventArgs e)
        {
            wid = this.Width;
            hgt = this.Height;
            kj = true;
            SetScrollBar(this.PanelLayOut.Handle, 0, 0);
            int intTop;
            int intLeft;

            // Centers the form in the working area: with a working area 1040 pixels high and a
            // form 290 high, Top is 520 - 145 = 375.
            intTop = SystemInformation.WorkingArea.Height / 2;
            intLeft = SystemInformation.WorkingArea.Width / 2;
            this.Top = intTop - this.Height/2;
            this.Left = intLeft - this.Width/2;

            this.Text = "选取字段-" + TBName;
           
            if (PblcVar.ComputeType.Equals("Mysql"))
            {
                // Both queries return no rows; only the names of the result's columns are read.
                pb.Strsql = "SELECT * FROM " + TBName + " LIMIT 0";
                pb.OpenMysql("");
            }
            else if (PblcVar.ComputeType.Equals("SqlServer"))
            {
                pb.Strsql = "SELECT TOP 1 * FROM " + TBName + " WHERE 1=0";
                pb.OpenSql("");
            }
            pb.RsOpen(pb.rs, pb.Strsql, pb.Conn);
            for (int i = 0; i < pb.rs.Fields.Count; i++)
            {
                list.Add(pb.rs.Fields[i].Name);
            }
            pb.CloseOdbc();
            // The blank entry lets a box be left empty; empty boxes after the last filled one are
            // ignored by GetLastRow.
            list.Add("");
            Fields.Items.AddRange(list.ToArray());

        }

        private void AddField_Click(object sender, EventArgs e)
        {
            ComboBox c = new ComboBox();
            c.Dock = DockStyle.Fill;
            c.Anchor = AnchorStyles.Top | AnchorStyles.Bottom |AnchorStyles.Left | AnchorStyles.Right;
            c.Items.AddRange(list.ToArray());
            c.DropDownStyle = ComboBoxStyle.DropDownList;
            // The designer made six 25-pixel rows (0 to 5); from the seventh box on, each new row
            // gets a row style of the same height.
            if (CurrentRow > 5)
            {
                PanelLayOut.RowCount = CurrentRow;
                PanelLayOut.RowStyles.Add(new RowStyle(SizeType.Absolute, 25));
            }
                
            PanelLayOut.Controls.Add(c);
            PanelLayOut.SetRow(c, CurrentRow);
            PanelLayOut.SetColumn(c, 0);
            CurrentRow += 1;
        }
        private void DelField_Click(object sender, EventArgs e)
        {
            if (CurrentRow > 0)
            {
                // Removes the last box by its index in Controls, which matches its row only
                // because boxes are added in row order. At CurrentRow 1 this removes Fields itself
                // and leaves 0, which TestRegular rejects.
                PanelLayOut.Controls.RemoveAt(CurrentRow - 1);
                // Only rows that AddField added beyond the first six have their styles removed.
                if (CurrentRow > 6)
                { 
                    PanelLayOut.RowStyles.RemoveAt(CurrentRow - 1);
                    PanelLayOut.RowCount = CurrentRow - 1;
                    PanelLayOut.RowStyles[PanelLayOut.RowCount - 1].SizeType = SizeType.Absolute;
                    PanelLayOut.RowStyles[PanelLayOut.RowCount - 1].Height = 25;
                }
                CurrentRow -= 1;
            }
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void NewTable_Click(object sender, EventArgs e)
        {
            if (!TestRegular())
            {
                return;
            }
            int iLast = GetLastRow();
            string strFields = "";
            // Example: boxes reading id, name and blank give iLast 2, and strFields becomes
            // "id,name" once the trailing comma is cut.
            for (int i = 0; i < iLast; i++)
            {
                ComboBox cb = (ComboBox)PanelLayOut.Controls[i];
                strFields = strFields + cb.Text.Trim() + ",";
            }
            if (strFields.Length > 0)
            {
                strFields = strFields.Substring(0, strFields.Length - 1);
            }
            // Both statements create the new table with the chosen columns and copy their rows
            // from TBName.
            if (PblcVar.ComputeType.Equals("Mysql"))
            {
                pb.Strsql = "CREATE TABLE " + NewTableName.Text.Trim() + " SELECT " + strFields + " FROM " + TBName;
                pb.OpenMysql("");
            }
            else if (PblcVar.ComputeType.Equals("SqlServer"))
            {
                pb.Strsql = "SELECT " + strFields + " INTO " + NewTableName.Text.Trim() + " FROM " + TBName;
                pb.OpenSql("");
            }
            pb.RsOpen(pb.rs, pb.Strsql, pb.Conn);
            PblcDBOPT.GetTables( " AND TABLE_NAME ='" + NewTableName.Text.Trim() + "'");
            Close();
        }

        //获取最后一个有内容的行
        private int GetLastRow()
        {
            int i = 0;
            // Walks back from the last box and returns the 1-based position of the last non-blank
            // one, or 0 if every box is blank or none exist; boxes a, blank, b, blank with
            // CurrentRow 4 return 3.
            for (int iRow = CurrentRow; iRow >= 1; iRow--)
            {
                ComboBox cb = (ComboBox)PanelLayOut.Controls[iRow - 1];
                if (cb.Text.Trim().Length > 0)
                {
                    i = iRow;
                    break;
                }
            }
            return i;
        }

        //判断表名和字段是否符合要求
        private bool TestRegular()
        {
            // Checks run in order: at least one field, a non-empty name, IsRegularWords, IsTablein
            // returning false, then no gaps. The first failure shows its message and stops.
            if (this.CurrentRow == 0 || GetLastRow() == 0)
            {
                MessageBox.Show("请至少输入一个字段", "输入字段", MessageBoxButtons.OK);
                return false;
            }
            string strTBName = NewTableName.Text.Trim();
            string strShowName = strTBName;
            if (strTBName.Length == 0)
            {
                MessageBox.Show("请输入待生成的新表名", "新表名", MessageBoxButtons.OK);
                return false;
            }
            if (!pb.IsRegularWords(strTBName))
            {
                MessageBox.Show("输入的表名只能包含汉子字母数字或下划线", "表名不规范", MessageBoxButtons.OK);
                return false;
            }
            if (pb.IsTablein(strTBName, "", ""))
            {
                MessageBox.Show("数据库中已存在表" + strShowName, "表已存在", MessageBoxButtons.OK);
                return false;
            }
            // A blank box before iLast is a gap; with a, blank, b, the box at index 1 fails here.
            int iLast = GetLastRow();
            for (int i = 0; i < iLast; i++)
            {
                ComboBox cb = (ComboBox)PanelLayOut.Controls[i];
                if (cb.Text.Length == 0)
                {
                    MessageBox.Show("请不要间隔输入字段", "输入字段", MessageBoxButtons.OK);
                    return false;
                }
            }
            return true;
        }

        private void GetFields_Resize(object sender, EventArgs e)
        {
            if (kj)
            { 
                // With hgt 290 the height is capped at 377; with wid 229, 297.7 rounds to 298.
                if (this.Height > hgt * 1.3)
                {
                    this.Height = Convert.ToInt32(hgt * 1.3);
                }
                if (this.Width > wid * 1.3)
                {
                    this.Width = Convert.ToInt32(wid * 1.3);
                }
                if (this.Height < hgt)
                {
                    this.Height = hgt;
                }
                if (this.Width < wid)
                {
                    this.Width = wid;
                }
            }
        }


    }
}
