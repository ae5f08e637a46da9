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
            ExportByBatch(FirstOrFilled(ExportExcel));
        }

        /// <summary>
        /// 写json：每批一个文件，命名同 XLSX
        /// </summary>
        private void ExportAsJSON()
        {
            ExportByBatch(FirstOrFilled(ExportJson));
        }

        /// <summary>
        /// 写xml：每批一个文件，命名同 XLSX
        /// </summary>
        private void ExportAsXML()
        {
            ExportByBatch(ExportXML);
        }

        /// <summary>
        /// XLSX 与 JSON 第一批以后没有记录的批次不再写文件
        /// </summary>
        private Action<DataTable, String> FirstOrFilled(Action<DataTable, String> write)
        {
            String first = NewName.Text.Trim();
            return (td, name) => { if (name == first || td.Rows.Count > 0) write(td, name); };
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
    }
}
