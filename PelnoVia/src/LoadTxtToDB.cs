/*
 * Batch-loads Excel workbooks from a chosen folder into newly created database tables. The folder
 * comes from the BatchLoadPath app setting or from the folder dialog, which saves its choice back,
 * and the list shows the folder's .xlsx, .xls and .xlsm files. For each selected file, importExcel
 * loads a DataTable for each row that pb.GetExcelInf returns, names it, and turns its Boolean
 * columns into 0/1 integer columns. CreateTBFromDataTable then renames the columns and issues
 * CREATE TABLE, and rd.TableBatchToDB writes the rows. Name lengths and column types depend on
 * PblcVar.ComputeType.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace PelnoVia
{
    public partial class LoadTxtToDB : Form
    {
        Pblc pb = new Pblc ();
        private readonly ReadData rd = new ReadData();

        public LoadTxtToDB()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Normalises the typed path to forward slashes with one trailing slash, so file names can
        /// be appended directly; for example, C:\data becomes C:/data/, and an empty box gives "/".
        /// </summary>
        private string folderPath {
            get {
                string input = folder.Text.Trim().Replace(@"\", @"/");
                if (!input.EndsWith(@"/"))
                {
                    input += @"/";
                }
                return input;
            }
        }

        private void LoadTxtToDB_Load(object sender, EventArgs e)
        {
            // The list is filled from the saved path as soon as the form opens. The extension test
            // runs on the lowercased name, so Book.XLSX is listed under its original spelling.
            folder.Text = ConfigMethod.GetAppsetting("BatchLoadPath");
            DirectoryInfo dir = new DirectoryInfo(folderPath);
            List<String> allfiles = new List<string>();
            foreach (FileInfo f in dir.GetFiles("*.*"))
            {
                string fName = f.Name.ToLower().Trim();
                if (fName.EndsWith(".xlsx") || fName.EndsWith(".xls") || fName.EndsWith(".xlsm"))
                    allfiles.Add(f.Name);
            }
            AllFiles.Items.Clear();
            AllFiles.Items.AddRange(allfiles.ToArray());
        }

        private void SlctFolder_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
            String defaultDir = ConfigMethod.GetAppsetting("BatchLoadPath");
            if (defaultDir.Length > 0)
            {
                dialog.SelectedPath = defaultDir;
            }
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                folder.Text = dialog.SelectedPath;
                // Saving the choice makes it the dialog's starting folder next time and the folder
                // listed when the form loads.
                ConfigMethod.ReviseAppsetting("BatchLoadPath", dialog.SelectedPath, true);
                //加载文件
                DirectoryInfo dir = new DirectoryInfo(folderPath);
                List<String> allfiles = new List<string>();
                foreach (FileInfo f in dir.GetFiles("*.*"))
                {
                    string fName = f.Name.ToLower().Trim();
                    if (fName.EndsWith(".xlsx") || fName.EndsWith(".xls") || fName.EndsWith(".xlsm"))
                        allfiles.Add(f.Name);
                }
                AllFiles.Items.Clear();
                AllFiles.Items.AddRange(allfiles.ToArray());
            }
        }

        private void import_Click(object sender, EventArgs e)
        {
            // Files are imported one at a time in list order. importExcel overwrites the window
            // title to show progress, so the title is restored once every file is done.
            foreach (string txtName in AllFiles.SelectedItems)
            {
                importExcel(txtName);
            }
            this.Text = "批量导入Excel";
            MessageBox.Show(@"数据导入完毕！", @"导入完毕", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, 0);
        }

        /// <summary>
        /// 从Excel文件整写数据库表
        /// </summary>
        /// <param name="fileName"></param>
        private void importExcel(string fileName)
        {
            // The table-name prefix is the file name before its first dot, passed through
            // pb.RegularWords3 and cut to 9 characters. Every listed name ends in an Excel
            // extension, so IndexOf always finds a dot.
            DataTable dt = pb.GetExcelInf(folderPath + fileName);
            string filePrefix = pb.RegularWords3(fileName.Substring(0, fileName.IndexOf(".")));
            if (filePrefix.Length > 9)
            {
                filePrefix = filePrefix.Substring(0, 9);
            }

            foreach (DataRow row in dt.Rows)
            {
                string interval = row[2].ToString();
                this.Text = "批量导入-" + fileName + "_" + interval;
                // DoEvents lets the new title repaint while the UI thread is busy importing.
                Application.DoEvents();
                DataTable tbs = new DataTable();
                // A range whose load throws or returns no rows is skipped without a message, so no
                // empty table is created for it.
                try
                {
                    tbs = pb.SlctExcelToDataTable(folderPath + fileName, interval, "*", "", "");
                    if (tbs.Rows.Count == 0)
                    {
                        continue;
                    }
                }catch(Exception ex)
                {
                    continue;
                }

                string sheetPart = pb.RegularWords3(interval);
                string tbName = filePrefix + "_" + sheetPart;
                // Names are capped at 12 characters for Oracle and 25 otherwise. An empty name
                // becomes TB_ plus pb.RandomStr(3), and the A prefix for a leading digit is added
                // after the cap, so a name can run one character over it before pb.getAName. For
                // example, prefix 9box and part S1 give 9box_S1, then A9box_S1.
                if (PblcVar.ComputeType.Equals("Oracle"))
                {
                    if (tbName.Length > 12)
                    {
                        tbName = tbName.Substring(0, 12);
                    }
                    if (tbName.Length == 0)
                    {
                        tbName = "TB_" + pb.RandomStr(3);
                    }
                    if (Regex.IsMatch(tbName, @"^\d"))
                    {
                        tbName = "A" + tbName;
                    }
                    tbName = pb.getAName(tbName, "");
                }
                else
                {
                    if (tbName.Length > 25)
                    {
                        tbName = tbName.Substring(0, 25);
                    }
                    if (tbName.Length == 0)
                    {
                        tbName = "TB_" + pb.RandomStr(3);
                    }
                    if (Regex.IsMatch(tbName, @"^\d"))
                    {
                        tbName = "A" + tbName;
                    }
                    tbName = pb.getAName(tbName, "");
                }
                tbs.TableName = tbName;

                // Boolean columns are replaced first, so DBDataType sees int columns.
                // CreateTBFromDataTable renames the columns of tbs in place, so TableBatchToDB
                // receives the same names that CREATE TABLE used.
                tbs = ChangeBoolFlds(tbs);
                CreateTBFromDataTable(tbs);
                rd.TableBatchToDB(tbs.TableName, tbs, null, null, "", "");
            }
        }

        /// <summary>
        /// 修改True/False 字段
        /// 网上很多人说不能修改字段顺序
        /// 但是我默认，添加字段到最后面之后，其他字段 会自动填补上来，不需要修改需要移动
        /// 或者删除之后，自动填补上来不存在字段位置
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        private DataTable ChangeBoolFlds(DataTable table)
        {
            // For example, columns Name, Active (bool), Qty become Name, Active, Qty, Active_C
            // after Add, then Name, Active_C, Active, Qty after SetOrdinal, then Name, Active_C,
            // Qty after Remove. The int column then sits at index i, so the loop continues with
            // Qty. Add throws if a column named ColumnName_C already exists.
            for (int i = 0; i < table.Columns.Count; i++)
            {
                DataColumn col = table.Columns[i];
                if (col.DataType.ToString().Equals("System.Boolean"))
                {
                    DataColumn newFld = new DataColumn(col.ColumnName + "_C", typeof(int));
                    table.Columns.Add(newFld);
                    for(int j = 0; j < table.Rows.Count; j++)
                    {
                        // Only the texts true and false, in any case and with surrounding spaces
                        // trimmed, set 1 or 0; null and any other value leave the new cell DBNull.
                        DataRow dr = table.Rows[j];
                        //网上很多人说不能修改字段顺序
                        //但是我默认，添加字段到最后面之后，其他字段 会自动填补上来，不需要修改需要移动
                        //或者删除之后，自动填补上来不存在字段位置
                        if (dr[col].ToString().Trim().ToLower().Equals("true"))
                        {
                            table.Rows[j][newFld] = 1;
                        }else if (dr[col].ToString().Trim().ToLower().Equals("false")) {
                            table.Rows[j][newFld] = 0;
                        }
                    }
                    newFld.SetOrdinal(col.Ordinal);
                    table.Columns.Remove(col);
                }
            }
            return table;
        }

        private void CreateTBFromDataTable(DataTable dt)
        {
            string fields = "";
            List<String> flds = new List<string>();
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                // For text types DBDataType returns a bare VARCHAR, VARCHAR2 or NVARCHAR. All
                // three contain CHAR, which is the test that adds a length to the column
                // definition below.
                string fldType = DBDataType(dt.Columns[i].DataType.ToString());
                string fldName = pb.RegularWords3(dt.Columns[i].ColumnName);
                if (!keepFlds.Checked)
                {
                    fldName = "A_" + fldName;
                }
                string newStr = fldName;
                // Leading characters accepted by pb.IsStrNum are dropped one at a time, so 12ab
                // becomes 2ab and then ab; the scan stops at the first character that is not
                // accepted.
                for (int j = 0; j < fldName.Length; j++)
                {
                    if (pb.IsStrNum(fldName[j].ToString()))
                    {
                        newStr = fldName.Substring(j + 1);
                    }
                    else
                    {
                        break;
                    }
                }
                fldName = newStr;
                // Over-long names are cut to 12 characters for Oracle or 25 for other databases,
                // then get an underscore and pb.RandomStr(1) appended.
                if (PblcVar.ComputeType.Equals("Oracle"))
                {
                    //Oracle 表名最大是30位，
                    //但是我的连接 使用各种空格符好像 占用4位原来是30位的，所以改成12
                    if (fldName.Length > 12)
                    {
                        fldName = fldName.Substring(0, 12) + "_" + pb.RandomStr(1);
                    }
                }
                else
                {
                    if (fldName.Length > 25)
                    {
                        fldName = fldName.Substring(0, 25) + "_" + pb.RandomStr(1);
                    }
                }

                if (fldName.Length == 0)
                {
                    fldName = "FLD_" + pb.RandomStr(5);
                }

                // Each retry starts again from the base name, so suffixes never stack: a second
                // Qty becomes Qty_ plus a fresh pb.RandomStr(1) until the name is not in flds.
                // List<string>.Contains compares case-sensitively.
                string tFldName = fldName;
                while (flds.Contains(fldName))
                {
                    fldName = tFldName + "_" + pb.RandomStr(1);
                }

                flds.Add(fldName);
                // Renaming the DataTable column keeps the later batch insert aligned with the
                // table being created.
                dt.Columns[i].ColumnName = fldName;
                if (fldType.Contains("CHAR"))
                {
                    dt.Columns[i].MaxLength += 2;
                    fields += fldName + " " + fldType + "(" + MaxLen(dt, dt.Columns[i]) + ") NULL,";
                }
                else
                {
                    fields += fldName + " " + fldType + " NULL,";
                }
            }

            // Every column definition ends with a comma, and the last comma is cut here, giving
            // for example CREATE TABLE T(A_Name VARCHAR(10) NULL,A_Qty INT NULL).
            pb.Strsql = "CREATE TABLE " + dt.TableName + "(" + fields.Substring(0, fields.Length - 1) + ")";
            pb.UpdateDB(pb.Strsql, "", "");
        }

        /// <summary>
        /// Takes the longest string form of the column's values across all rows and doubles it. A
        /// column with no rows or only empty values counts as 16 and gives 32. For example, a
        /// longest value of hello gives 10.
        /// </summary>
        private int MaxLen(DataTable dt, DataColumn col)
        {
            int tMax = 0;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                tMax = Math.Max(dt.Rows[i][col].ToString().Length, tMax);
            }
            if (tMax == 0) { tMax = 16; }
            return tMax * 2;
        }

        /// <summary>
        /// Maps the DataColumn type's full name to a column type for the database named in
        /// PblcVar.ComputeType: Mysql, SqlServer or Oracle. Any other setting gives VARCHAR, and an
        /// unlisted .NET type falls to VARCHAR, or NVARCHAR on Oracle.
        /// </summary>
        private string DBDataType(string dataType)
        {
            if (PblcVar.ComputeType.Equals("Mysql"))
            {
                switch (dataType)
                {
                    case "System.Boolean":
                        return "TINYINT(1)";
                    case "System.Byte":
                        return "INT";
                    case "System.Char":
                        return "VARCHAR";
                    case "System.DateTime":
                        return "DATETIME";
                    case "System.Decimal":
                        return "Decimal";
                    case "System.Double":
                        return "DOUBLE";
                    case "System.Int16":
                        return "INT";
                    case "System.Int32":
                        return "INT";
                    case "System.Int64":
                        return "BIGINT";
                    case "System.SByte":
                        return "INT";
                    case "System.Single":
                        return "DOUBLE";
                    case "System.String":
                        return "VARCHAR";
                    case "System.UInt16":
                        return "INT";
                    case "System.UInt32":
                        return "INT";
                    case "System.UInt64":
                        return "BIGINT";
                    case "System.Object":
                        return "VARCHAR";
                    default:
                        return "VARCHAR";
                }
            }
            else if (PblcVar.ComputeType.Equals("SqlServer"))
            {
                switch (dataType)
                {
                    case "System.Boolean":
                        return "BIT";
                    case "System.Byte":
                        return "bit";
                    case "System.Char":
                        return "VARCHAR";
                    case "System.DateTime":
                        return "DATETIME";
                    case "System.Decimal":
                        return "Decimal";
                    case "System.Double":
                        return "FLOAT";
                    case "System.Int16":
                        return "INT";
                    case "System.Int32":
                        return "INT";
                    case "System.Int64":
                        return "BIGINT";
                    case "System.SByte":
                        return "INT";
                    case "System.Single":
                        return "FLOAT";
                    case "System.String":
                        return "VARCHAR";
                    case "System.UInt16":
                        return "INT";
                    case "System.UInt32":
                        return "INT";
                    case "System.UInt64":
                        return "BIGINT";
                    case "System.Object":
                        return "VARCHAR";
                    default:
                        return "VARCHAR";
                }
            }
            else if (PblcVar.ComputeType.Equals("Oracle"))
            {
                switch (dataType)
                {
                    case "System.Boolean":
                        return "NUMBER(1)";
                    case "System.Byte":
                        return "NUMBER(1)";
                    case "System.Char":
                        return "VARCHAR";
                    case "System.DateTime":
                        return "DATE";
                    case "System.Decimal":
                        return "Decimal";
                    case "System.Double":
                        return "Decimal";
                    case "System.Int16":
                        return "INT";
                    case "System.Int32":
                        return "INT";
                    case "System.Int64":
                        return "NUMBER";
                    case "System.SByte":
                        return "NUMBER";
                    case "System.Single":
                        return "NUMBER";
                    case "System.String":
                        return "VARCHAR2";
                    case "System.UInt16":
                        return "NUMBER";
                    case "System.UInt32":
                        return "NUMBER";
                    case "System.UInt64":
                        return "NUMBER";
                    case "System.Object":
                        return "VARCHAR2";
                    default:
                        return "NVARCHAR";
                }
            }
            else
            {
                return "VARCHAR";
            }
        }

        /// <summary>
        /// With MultiSimple selection each SetSelected call adds or removes one item, so these
        /// loops select or clear the whole list. Items reloaded after a folder change are not
        /// selected automatically, even while the box stays ticked.
        /// </summary>
        private void slctAll_CheckedChanged(object sender, EventArgs e)
        {
            if (slctAll.Checked)
            {
                for (int i = 0; i < AllFiles.Items.Count; i++)
                {
                    AllFiles.SetSelected(i, true);
                }
            }
            else
            {
                for (int i = 0; i < AllFiles.Items.Count; i++)
                {
                    AllFiles.SetSelected(i, false);
                }
            }
        }
    }
}
