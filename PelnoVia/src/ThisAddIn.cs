using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;
using Tools = Microsoft.Office.Tools;
using Microsoft.Office.Tools.Excel;
using ADODB;
using MySql.Data.MySqlClient;
using System.Net.Http;
using System.Management;
using Microsoft.Scripting.Hosting;
using IronPython;

namespace PelnoVia
{
    public partial class ThisAddIn
    {
        /// <summary>
        /// Startup handler wired in InternalStartup; it does no work, so the add-in needs no setup
        /// before ribbon commands run.
        /// </summary>
        private void ThisAddIn_Startup(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Shutdown handler wired in InternalStartup; nothing is released here, so no cleanup runs
        /// when Excel unloads the add-in.
        /// </summary>
        private void ThisAddIn_Shutdown(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// The add-in's automation object, made on the first request and handed out on every
        /// later one, so all callers share it.
        /// </summary>
        private SqlFAdd automationObject;

        /// <summary>
        /// What Excel hands out as COMAddIns.Item("PelnoVia").Object: the add-in's API for other
        /// programs (Bridge.AddInFuncs, VBA, PowerShell), one cached SqlFAdd.
        /// </summary>
        protected override object RequestComAddInAutomationService()
        {
            if (automationObject == null)
            {
                automationObject = new SqlFAdd();
            }
            return automationObject;
        }

        #region VSTO 生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InternalStartup()
        {
            // Both handlers must be attached here, since VSTO calls only InternalStartup and would
            // otherwise never raise them.
            this.Startup += new System.EventHandler(ThisAddIn_Startup);
            this.Shutdown += new System.EventHandler(ThisAddIn_Shutdown);
        }

        #endregion
    }
}
