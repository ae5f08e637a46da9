using System;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    public partial class InnExpress
    {
        /// <summary>Lists the couriers GetExpressStatus knows and proposes the current selection as the number range.</summary>
        private void InnExpress_Load(object sender, EventArgs e)
        {
            WB = app.ActiveWorkbook;
            sht = (Worksheet)app.ActiveSheet;
            ExpressCompany.Items.Clear();
            ExpressCompany.Items.AddRange(new object[] { "申通", "圆通", "中通", "韵达", "顺丰", "EMS", "天天", "邮政", "EYB" });
            try
            {
                Range sel = app.Selection;
                ExpressCodes.Text = "[" + sel.Worksheet.Name + "]" + sel.Address[0, 0];
            }
            catch (Exception)
            {
                ExpressCodes.Text = "";
            }
        }

        /// <summary>Picks the cells holding the tracking numbers.</summary>
        private void slctRegion_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
            string address = sqlfadd.GetCmptRange("请选择快递单号所在的区域", "选择区域", ExpressCodes.Text.Length > 0 ? ExpressCodes.Text : null, true);
            this.WindowState = FormWindowState.Normal;
            if (address != null)
            {
                ExpressCodes.Text = address;
            }
        }

        /// <summary>
        /// 查询: looks up every tracking number in the range with the chosen courier and writes the tracking record
        /// into the cell right of the number ("查询失败" when the service gives nothing). Empty cells are skipped.
        /// </summary>
        private void PlaceRslt_Click(object sender, EventArgs e)
        {
            if (!TestBeforeSearch()) return;
            Range codes = InnPblc.SlctedRange(ExpressCodes.Text);
            if (codes == null)
            {
                MessageBox.Show("快递单号区域不存在：" + ExpressCodes.Text, "选择区域", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            Cursor = Cursors.WaitCursor;
            int done = 0, failed = 0;
            try
            {
                foreach (Range cell in codes.Cells)
                {
                    string code = Convert.ToString(cell.Value2, CultureInfo.InvariantCulture);
                    if (string.IsNullOrWhiteSpace(code)) continue;
                    string status = GetExpressStatus(code.Trim());
                    Range place = cell.Offset[0, 1];
                    if (string.IsNullOrEmpty(status))
                    {
                        place.Value2 = "查询失败";
                        failed++;
                    }
                    else
                    {
                        place.Value2 = status.Trim();
                        done++;
                    }
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
            MessageBox.Show("查询完成：成功 " + done + " 个，失败 " + failed + " 个", "快递查询", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
    }
}
