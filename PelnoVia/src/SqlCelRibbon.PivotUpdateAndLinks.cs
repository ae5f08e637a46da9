/*
 * Handles ribbon buttons: pivoting a listed table, reading text, opening the version, connection
 * and privilege forms, and starting the web tool. The pivot and read-text handlers first return
 * unless IsDBOPTIn passes, and with only Ctrl held they play a tutorial video instead of acting.
 * The form handlers look up an open form by name, close it if found, then show a fresh instance.
 */
using System;
using System.Data;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;
using System.Windows.Forms;
using ADODB;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Management;
using System.Security.Cryptography;

namespace PelnoVia {
    public partial class SqlCelRibbon {

        #region 表清单
              
        private void Pivot_Click ( object sender, RibbonControlEventArgs e ) {
            if (!IsDBOPTIn()) {
                return;
            }
            //判断是否按下Control键，执行相关指导
            if (Control.ModifierKeys == Keys.Control) {
                PblcDBOPT.PlayVedio("/查看表/数据透视/数据透视表.mp4", "数据透视表");
                return;
            }
            Excel.Application app = Globals.ThisAddIn.Application;
            //判断是否在表明清单里单击和数据透视
            Excel.Worksheet dsb = app.ActiveWorkbook.Worksheets["DBOPT"];
            // When another sheet is active, this only activates DBOPT and still falls through to
            // the prompt and filter form below.
            if ( app.ActiveSheet != dsb ) {
                dsb.Activate();
            } else if ( app.Selection.Cells.Count == 1 ) {
                Excel.Range rng = app.ActiveCell;
                // Row 1 is skipped, so the header row never counts as a table choice.
                if ( rng.Row > 1 ) {
                    // Only rows with a non-empty column A value are pivoted, whatever column the
                    // active cell is in.
                    if (PblcDBOPT.GetString(dsb.Cells[rng.Row, 1]).Length > 0) {
                        PivotTable.CreatePivotTable();
                        return;
                    }
                }
            }
            // Reached on every path that did not create a pivot table.
            MessageBox.Show("请选择一个待透视的表！", "选择表", MessageBoxButtons.OK );
            // 弹出选择表窗体
            new TableFilter().Show();
        }

        #endregion

        #region 版本更新
        private void Vupdate_Click ( object sender, RibbonControlEventArgs e ) {
            //关闭当前VersionUpdate窗体，重新生成。
            Form VersionUpdateForm = Application.OpenForms["VersionUpdateFrm"];
            // Closing first leaves a single form of this name open after the new one is shown.
            if ( VersionUpdateForm != null ) {
                VersionUpdateForm.Close();
            }
            new VersionUpdateFrm().Show();
        }
        #endregion

        #region 服务链接        
        private void ConnectAuth_Click ( object sender, RibbonControlEventArgs e ) {
            //关闭当前ConnectAuth窗体，重新生成。
            Form ConnectAuth = Application.OpenForms["ConnectAuth"];
            if ( ConnectAuth != null ) {
                ConnectAuth.Close();
            }
            new ConnectAuth().Show();
        }

        #endregion

        #region 我的权限
        private void GetPrivilege_Click ( object sender, RibbonControlEventArgs e ) {
            //关闭当前WinPrivilege窗体，重新生成。
            Form WinPrivilege = Application.OpenForms["WinPrivilege"];
            if ( WinPrivilege != null ) {
                WinPrivilege.Close();
            }
            new WinPrivilege().Show();
        }
        #endregion

        #region 读入文本
        private void ReadOrigin_Click ( object sender, RibbonControlEventArgs e ) {
            if (!IsDBOPTIn()) {
                return;
            }
            //判断是否按下Control键，执行相关指导
            if (Control.ModifierKeys == Keys.Control) {
                PblcDBOPT.PlayVedio("/外部数据/读入文本.mp4", "读入文本");
                return;
            }
            // Same close-then-recreate pattern, applied only after the IsDBOPTIn and Ctrl checks
            // pass.
            Form ReadRawData = Application.OpenForms["ReadRawData"];
            if ( ReadRawData != null ) {
                ReadRawData.Close();
            }
            new ReadRawData().Show();
        }
        #endregion

        #region
        private void SqlCelWeb_Click ( object sender, RibbonControlEventArgs e ) {
            ProcessStart.StartSqlCel();
        }
        #endregion

    }
}
