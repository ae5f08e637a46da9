using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace PelnoVia
{
    /// <summary>
    /// 导出表的各种格式，以及批量导出：TBNames 多于一个表时（功能区“批量导出”），“导出”按钮依次导出每个表，
    /// 文件名与表名相同，格式、编码、路径与批量系数取窗口上的设置。
    /// </summary>
    public partial class ExportTB
    {
        public List<string> TBNames = new List<string>();

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (TBNames.Count > 1)
            {
                this.Text = "批量导出-" + string.Join(",", TBNames);
                NewName.Text = "";
                NewName.Enabled = false;
                Export.Click -= Export_Click;
                Export.Click += BatchExport_Click;
            }
        }

        private void BatchExport_Click(object sender, EventArgs e)
        {
            foreach (string tb in TBNames)
            {
                TBName = tb;
                NewName.Text = tb;
                if (!TestRegular()) return;
                this.Text = "批量导出-" + tb;
                Batch = pb.GetBatch(TBName, "");
                Batch = (int)((decimal)Batch * this.numericUpDown1.Value);
                switch (FileFmrt.Text)
                {
                    case "CSV":
                        ExportAsCSV();
                        break;
                    case "TXT":
                        ExportAsTXT();
                        break;
                    case "XLSX":
                        ExportAsXLSX();
                        break;
                    case "XML":
                        ExportAsXML();
                        break;
                    case "JSON":
                        ExportAsJSON();
                        break;
                }
            }
            NewName.Text = "";
            this.Text = "批量导出-" + string.Join(",", TBNames);
            MessageBox.Show("已导出表" + string.Join(",", TBNames), "导出表", MessageBoxButtons.OK);
        }

        /// <summary>
        /// 导出路径下的文件：路径 + 文件名 + 扩展名
        /// </summary>
        private string ExportFileName(string newName, string ext)
        {
            string p = FolderPath.Text.Trim().Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
            if (!p.EndsWith(Path.DirectorySeparatorChar.ToString())) p = p + Path.DirectorySeparatorChar;
            return p + newName + ext;
        }

        private void ExportAsCSV()
        {
            ExportCsvTxt(ExportFileName(NewName.Text.Trim(), ".csv"));
        }

        private void ExportAsTXT()
        {
            ExportCsvTxt(ExportFileName(NewName.Text.Trim(), ".txt"));
        }

        /// <summary>
        /// 写xlsx：每批一个工作簿，第一个为 NewName，其后为 NewName1、NewName2……
        /// </summary>
        private void ExportAsXLSX()
        {
            ExportByBatch(ExportExcel);
        }

        /// <summary>
        /// 写json：每批一个文件，命名同 XLSX
        /// </summary>
        private void ExportAsJSON()
        {
            ExportByBatch(ExportJson);
        }

        /// <summary>
        /// 写xml文件：表的记录写为 路径\fileName.xml
        /// </summary>
        private void ExportXML(DataTable table, string fileName)
        {
            if (table.TableName.Length == 0) table.TableName = TBName;
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = Encode();
            settings.Indent = true;
            using (XmlWriter writer = XmlWriter.Create(ExportFileName(fileName, ".xml"), settings))
            {
                table.WriteXml(writer, XmlWriteMode.IgnoreSchema);
            }
        }

        /// <summary>
        /// 与 ExportAsXML 相同的分批读取：每批交给 write(批数据, 文件名)，第一批的文件名为 NewName，
        /// 其后为 NewName1、NewName2……；第一批以后没有记录的批次不再写文件。
        /// </summary>
        private void ExportByBatch(Action<DataTable, String> write)
        {
            Int32 Num = 0;
            Int32 Cnt = 0;
            String NewName = this.NewName.Text.Trim();
            String Text = this.Text;
            if (PblcVar.ComputeType.Equals("Mysql"))
            {
                pb.Strsql = "SELECT COUNT(1) FROM " + TBName;
                DataTable td = pb.DBToTB(pb.Strsql);
                Cnt = Convert.ToInt32(td.Rows[0][0]);
                Int32 Num2 = (Cnt / Batch) + 1;
                while ((Num * Batch) <= Cnt)
                {
                    pb.Strsql = "SELECT * FROM " + TBName + " LIMIT " + Num * Batch + "," + Batch;
                    td = pb.DBToTB(pb.Strsql);
                    if (Num == 0)
                    {
                        write(td, NewName);
                    }
                    else if (td.Rows.Count > 0)
                    {
                        write(td, NewName + Num);
                    }
                    Num = Num + 1;
                    this.Text = Text + "_" + ((double)Num / Num2).ToString("0.00%");
                    Application.DoEvents();
                }
            }
            else if (PblcVar.ComputeType.Equals("SqlServer"))
            {
                pb.Strsql = "SELECT B.ROWS FROM SYSOBJECTS A INNER JOIN SYSINDEXES B ON A.ID = B.ID WHERE A.TYPE = 'u' AND B.INDID IN (0,1) AND A.NAME='" + (TBName ?? "").Replace("'", "''") + "'";
                DataTable td = pb.SqlDBToTB(pb.Strsql);
                Cnt = Convert.ToInt32(td.Rows[0][0]);
                if (Cnt > Batch)
                {
                    String Tp = "Tp_" + pb.RandomStr(12);
                    String Id = "id_" + pb.RandomStr(5);
                    String S = pb.GetSqlIdent(TBName, "");
                    if (S.Length == 0)
                    {
                        pb.Strsql = "SELECT " + Id + "= IDENTITY(INT,1,1) ,* INTO " + Tp + " FROM " + TBName;
                        pb.UpdateSql(pb.Strsql);
                    }
                    else
                    {
                        Tp = TBName;
                        Id = S;
                    }
                    String Fields = "";
                    pb.Strsql = "SELECT * FROM " + TBName + " WHERE 1=0";
                    td = pb.SqlDBToTB(pb.Strsql);
                    for (Int32 i = 0; i < td.Columns.Count; i++)
                        Fields += td.Columns[i].ColumnName + ",";
                    if (Fields.Length > 0) Fields = Fields.Substring(0, Fields.Length - 1);
                    Int32 Num2 = (Cnt / Batch) + 1;
                    while ((Num * Batch) <= Cnt)
                    {
                        pb.Strsql = String.Concat(new object[] { "SELECT ", Fields, " FROM ", Tp, " WHERE ", Id, " BETWEEN ", (Num * Batch) + 1, " AND ", (Num + 1) * Batch });
                        td = pb.SqlDBToTB(pb.Strsql);
                        if (Num == 0)
                        {
                            write(td, NewName);
                        }
                        else if (td.Rows.Count > 0)
                        {
                            write(td, NewName + Num);
                        }
                        Num = Num + 1;
                        this.Text = Text + "_" + ((double)Num / Num2).ToString("0.00%");
                        Application.DoEvents();
                    }
                    if (!TBName.Equals(Tp)) pb.DropTable(Tp);
                    return;
                }
                pb.Strsql = "SELECT * FROM " + TBName;
                write(pb.SqlDBToTB(pb.Strsql), NewName);
            }
            else if (PblcVar.ComputeType.Equals("Oracle"))
            {
                pb.Strsql = "SELECT COUNT(ROWNUM) FROM " + TBName;
                DataTable td = pb.OrclDBToTB(pb.Strsql);
                Cnt = Convert.ToInt32(td.Rows[0][0]);
                if (Cnt > Batch)
                {
                    String Tp = "TP_" + pb.RandomStr(12).ToUpper();
                    String Id = "ID_" + pb.RandomStr(5).ToUpper();
                    String Fields = "";
                    pb.Strsql = "SELECT * FROM " + TBName + " WHERE 1 =0";
                    td = pb.OrclDBToTB(pb.Strsql);
                    for (Int32 i = 0; i < td.Columns.Count; i++)
                        Fields += td.Columns[i].ColumnName + ",";
                    if (Fields.Length > 0) Fields = Fields.Substring(0, Fields.Length - 1);
                    pb.Strsql = "CREATE TABLE " + Tp + " AS SELECT " + Fields + ", ROWNUM " + Id + " FROM " + TBName;
                    pb.UpdateOracle(pb.Strsql);
                    Int32 Num2 = (Cnt / Batch) + 1;
                    while ((Num * Batch) <= Cnt)
                    {
                        pb.Strsql = String.Concat(new object[] { "SELECT ", Fields, " FROM ", Tp, " WHERE ", Id, " BETWEEN ", (Num * Batch) + 1, " AND ", (Num + 1) * Batch });
                        td = pb.OrclDBToTB(pb.Strsql);
                        if (Num == 0)
                        {
                            write(td, NewName);
                        }
                        else if (td.Rows.Count > 0)
                        {
                            write(td, NewName + Num);
                        }
                        Num = Num + 1;
                        this.Text = Text + "_" + ((double)Num / Num2).ToString("0.00%");
                        Application.DoEvents();
                    }
                    if (!TBName.Equals(Tp)) pb.DropTable(Tp);
                    return;
                }
                pb.Strsql = "SELECT * FROM " + TBName;
                write(pb.OrclDBToTB(pb.Strsql), NewName);
            }
        }
    }
}
