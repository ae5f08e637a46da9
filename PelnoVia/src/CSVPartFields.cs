/*
 * Lets the user choose columns from a delimited text file and copies them into a new Excel sheet,
 * either the first 1000 rows or all rows. The file is named in the cell to the left of the active
 * cell. Load reads the file through rd.CSVTODatatable3 and fills the multi-select list with the
 * column names it finds. View_Click turns the selection into one of two things, depending on what
 * PblcDBOPT.IsTxtCommal returns for the file name: a DataTable converted to an ADODB recordset, or
 * an SQL SELECT run over a connection that pb opens. Both routes leave the rows in pb.rs, which is
 * written to the sheet and then closed.
 */
using ADODB;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    public partial class CSVPartFields : Form
    {
        /// <summary>
        /// Holds the SQL text, recordset and connection that View_Click fills, reads back and
        /// closes within one click.
        /// </summary>
        Pblc pb;
        ReadData rd;
        private Microsoft.Office.Interop.Excel.Application app;
        public CSVPartFields()
        {
            pb = new Pblc();
            rd = new ReadData();
            app = Globals.ThisAddIn.Application;
            InitializeComponent();
        }
        private string FileName
        {
            // Reads the cell one column left of the active cell, so the form only works when the
            // active cell sits beside a file name; every path is built as PblcVar.Folder plus this
            // name.
            get { return  PblcDBOPT.GetString(app.ActiveCell.Offset[0,-1]); }
        }
        private int wid;
        private int hgt;
        /// <summary>
        /// Stays false until Load runs, so resizes raised while InitializeComponent sets ClientSize
        /// are not clamped against wid and hgt that are still 0.
        /// </summary>
        private bool kj;
        private void CSVPartFields_Load(object sender, EventArgs e)
        {
            wid = this.Width;
            hgt = this.Height;
            kj = true;
            System.Data.DataTable dt = rd.CSVTODatatable3(PblcVar.Folder+ FileName, 0, pb.CsvEncoding());
            List<string> strings = new List<string>();
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                strings.Add(dt.Columns[i].ColumnName);
            }
            if(strings.Count > 0)
            {
                FieldsCollection.Items.AddRange(strings.ToArray());
            } 
            Top1000Rows.Checked = true;
            int width = (SystemInformation.WorkingArea.Width) / 2;
            int height = (SystemInformation.WorkingArea.Height) / 2;
            // Centres the window on the working area; with a 1920x1040 area and a 300x290 window,
            // Left = 960 - 150 = 810 and Top = 520 - 145 = 375.
            this.Top = height - this.Height / 2;
            this.Left = width - this.Width / 2;
        }

        private void View_Click(object sender, EventArgs e)
        {
            if (FieldsCollection.SelectedItems.Count == 0)
            {
                MessageBox.Show("请至少选择一个待查看的字段！", "选择字段", MessageBoxButtons.OK);
                return;
            }
            string strFd = "";
            for (int i = 0; i < FieldsCollection.SelectedItems.Count; i++)
            {
                strFd = strFd + FieldsCollection.SelectedItems[i] + ",";
            }
            // Drops the trailing comma: selecting a and b builds "a,b," and leaves "a,b".
            strFd = strFd.Substring(0, strFd.Length - 1);
            string strName = FileName;
            // Brackets each field for the SQL route and doubles any ] inside a name, so "a,b"
            // becomes "[a],[b]" and a name x]y becomes [x]]y].
            string sqlFd = "[" + strFd.Replace("]", "]]").Replace(",", "],[") + "]";
            string sqlName = "[" + strName.Replace("]", "]]") + "]";
            System.Data.DataTable dataTable = null;
            // The four branches cover every mix of row choice and IsTxtCommal result, so exactly
            // one runs; the first and third fill dataTable, while the second and fourth only set
            // pb.Strsql for the query below.
            if (Top1000Rows.Checked == true && !PblcDBOPT.IsTxtCommal(strName))
            {
                dataTable = rd.CSVTODatatable4(PblcVar.Folder+ strName, strFd.Split(','), 1000, pb.CsvEncoding());
            }
            else if (Top1000Rows.Checked == true && PblcDBOPT.IsTxtCommal(strName))
            {
                pb.Strsql = "SELECT TOP 1000 " + sqlFd + " FROM " + sqlName;
            }
            else if (Top1000Rows.Checked != true && !PblcDBOPT.IsTxtCommal(strName))
            {
                dataTable = rd.CSVTODatatable(PblcVar.Folder+ strName, strFd.Split(','), pb.CsvEncoding());
            }
            else if (Top1000Rows.Checked != true && PblcDBOPT.IsTxtCommal(strName))
            {
                pb.Strsql = "SELECT " + sqlFd + " FROM " + sqlName;
            }
            if (!PblcDBOPT.IsTxtCommal(strName))
            {
                // Converts the table so both routes end with their rows in pb.rs for the sheet
                // writes that follow.
                pb.rs = dataTable.DataTableToRecordset();
            }
            else
            {
                pb.OpenCSV(PblcVar.Folder, pb.CsvEncodestr());
                pb.RsOpen(pb.rs, pb.Strsql, pb.Conn);
            }
            this.Close();
            // Screen updating stays off while the sheet is built and is turned back on only after
            // the columns are adjusted.
            app.ScreenUpdating = false;
            if (Top1000Rows.Checked == true)
            {
                PblcDBOPT.AddTable("Top1000Rows");
            }
            else
            {
                PblcDBOPT.AddTable("AllRows");
            }
            Worksheet worksheetr = app.ActiveSheet;
            worksheetr.Cells[1, 1].Value = strName;
            for (int j = 0; j < pb.rs.Fields.Count; j++)
            {
                worksheetr.Cells[2, j + 1].Value = pb.rs.Fields[j].Name;
            }
            // Colours row 2 from column A to the last filled header cell, which End(xlToLeft)
            // finds by starting from column 16384.
            worksheetr.Range[worksheetr.Cells[2, 1], worksheetr.Cells[2, 16384].End[Microsoft.Office.Interop.Excel.XlDirection.xlToLeft]].Interior.Color = 6750156;
            // Rows start at row 3, under the file name in A1 and the field names in row 2.
            worksheetr.Cells[3, 1].CopyFromRecordset(pb.rs);
            pb.CloseOdbc();
            PblcDBOPT.Adjustcolumns(2);
            app.ScreenUpdating = true;
        }

        private void SlctAll_CheckedChanged(object sender, EventArgs e)
        {
            SlctAll slctAll = new SlctAll();
            // Runs on every change of the box, checked or unchecked, and hands over the list box
            // itself.
            slctAll.Slct(FieldsCollection);
        }

        private void CSVPartFields_Resize(object sender, EventArgs e)
        {
            if (kj == false)
            {
                return;
            }
            // Holds the window between its loaded size and 1.3 times that size; with hgt 290 the
            // cap is Convert.ToInt32(377.0) = 377.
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
