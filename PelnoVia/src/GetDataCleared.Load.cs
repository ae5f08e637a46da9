using System;
using System.Collections;
using System.Data;

namespace PelnoVia
{
    public partial class GetDataCleared
    {
        #region SqlServer
        private void SqlServer_Load()
        {
            pb.Strsql = "SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE = 'BASE TABLE' ORDER BY TABLE_NAME";
            DataTable dt = pb.GetData(pb.Strsql, "", "");
            pb.rs = DataTableQuery.DataTableToRecordset(dt);
            ArrayList lst = new ArrayList();
            while (!pb.rs.EOF)
            {
                lst.Add(pb.rs.Fields[0].Value);
                pb.rs.MoveNext();
            }
            TBToClea.Items.AddRange(lst.ToArray());
            TBToClea.Text = "";
            ////获取表名称
            Microsoft.Office.Interop.Excel.Range rg = app.ActiveCell;
            string tlb = "";
            if (rg.get_Address(0, 0, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing).Equals("F1")) return;
            tlb = PblcDBOPT.GetString(rg.get_Offset(0, -1));
            TBToClea.Text = tlb;
            if (tlb.Length == 0) return;

            //取出表结构
            pb.Strsql = "SELECT TOP 1 * FROM " + PblcDBOPT.QuoteName(tlb) + " WHERE 1=0";
            dt = pb.GetData(pb.Strsql, "", "");
            pb.rs = DataTableQuery.DataTableToRecordset(dt);
            lst.Clear();
            for (int i = 0; i < pb.rs.Fields.Count; i++)
            {
                lst.Add(pb.rs.Fields[i].Name);
            }
            FieldsToClear.Items.Clear();
            FieldsToClear.Items.AddRange(lst.ToArray());
        }
        #endregion

        #region FolderPath
        private void FolderPath_Load()
        {
            //文件夹中的CSV、TXT文件即表
            ArrayList lst = new ArrayList(TableCopy.TableNames("FolderPath", ""));
            TBToClea.Items.AddRange(lst.ToArray());
            TBToClea.Text = "";
            ////获取表名称
            Microsoft.Office.Interop.Excel.Range rg = app.ActiveCell;
            string tlb = "";
            if (rg.get_Address(0, 0, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing).Equals("F1")) return;
            tlb = PblcDBOPT.GetString(rg.get_Offset(0, -1));
            TBToClea.Text = tlb;
            if (tlb.Length == 0) return;

            //取出字段名（首行）
            DataTable dt = rd.CSVTODatatable3(PblcVar.Folder + tlb, 0, pb.CsvEncoding());
            lst.Clear();
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                lst.Add(dt.Columns[i].ColumnName);
            }
            FieldsToClear.Items.Clear();
            FieldsToClear.Items.AddRange(lst.ToArray());
        }
        #endregion
    }
}
