/*
 * Opens the web-crawler tools from the ribbon and keeps their task pane shown only while a
 * matching sheet is active. A click either opens a fresh WebCrawVedio window when Ctrl is held, or
 * makes sure a task pane exists, runs CreateTableWebCrawler and shows the pane. All three handlers
 * address the pane as CustomTaskPanes[0], so they rely on it being the first pane in the add-in's
 * collection, and the activate and deactivate handlers need a pane to exist already.
 */
using System;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using ADODB;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Office.Core;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Microsoft.Office.Tools.Ribbon;
using System.Windows.Forms;
using Microsoft.Office.Interop.MSForms;
using PelnoVia;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Web;
using System.Security.Cryptography;
using MySql.Data.MySqlClient;
using System.Data.Common;
using System.IO.Compression;
using Microsoft.Scripting;
using Microsoft.Scripting.Hosting;
using IronPython.Hosting;
using IronPython.Runtime;
using Oracle.ManagedDataAccess.Client;
using HtmlAgilityPack;
using System.Net.Http;
using System.Data.SqlClient;
using System.Management;
using System.Data.Odbc;
using Excel = Microsoft.Office.Interop.Excel;


namespace PelnoVia
{
    public partial class SqlCelRibbon : RibbonBase
    {

        #region 网页爬虫

        private void Pachong_Click(object sender, RibbonControlEventArgs e)
        {
            // Returns before any window or pane is touched when IsDBOPTIn returns false.
            if (!IsDBOPTIn())
            {
                return;
            }
            if (System.Windows.Forms.Control.ModifierKeys == Keys.Control)
            {
                // With Ctrl held, any open window of that name is closed first, so only the new
                // instance stays open.
                Form pachong = System.Windows.Forms.Application.OpenForms["WebCrawVedio"];
                if (pachong != null)
                {
                    pachong.Close();
                }
                WebCrawVedio pachongForm = new WebCrawVedio();
                pachongForm.Show();
                return;
            }
            // A pane is added only when the add-in has none; otherwise the existing first pane is
            // reused.
            if (Globals.ThisAddIn.CustomTaskPanes.Count == 0)
            {
                Microsoft.Office.Tools.CustomTaskPane customW = Globals.ThisAddIn.CustomTaskPanes.Add(new WebCrwl(), "网页爬虫");
                // The pane starts hidden and is made visible only after CreateTableWebCrawler has
                // run.
                customW.Visible = false;
                customW.DockPosition = Microsoft.Office.Core.MsoCTPDockPosition.msoCTPDockPositionRight;
                customW.Width = 235;
            }
            else
            {
                Globals.ThisAddIn.CustomTaskPanes[0].Visible = true;
            }
            CreateTableWebCrawler();
            Globals.ThisAddIn.CustomTaskPanes[0].Visible = true;
        }

        private void WebScrawl_ActivateEvent()
        {
            if (!Globals.ThisAddIn.CustomTaskPanes[0].Visible)
            {
                Globals.ThisAddIn.CustomTaskPanes[0].Visible = true;
            }
        }

        private void WebScrawl_Deactivate()
        {
            Excel.Application app = Globals.ThisAddIn.Application;
            // The pane is hidden for any active sheet whose name lacks the substring; Contains
            // compares case-sensitively.
            if (!app.ActiveSheet.Name.Contains("WebCrawl"))
            {
                Globals.ThisAddIn.CustomTaskPanes[0].Visible = false;
            }

        }

        #endregion
    }
}
