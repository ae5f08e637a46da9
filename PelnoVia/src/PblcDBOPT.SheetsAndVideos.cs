/*
 * Adds worksheets to the active Excel workbook and finds the add-in's install and training-video
 * folders. Both folder lookups check an app setting first, fall back to registry values under
 * HKEY_CURRENT_USER, and write what they find back into the setting so later calls can skip the
 * registry. PlayVedio depends on vedioPath: an empty result makes it offer a download link fetched
 * from a web service instead of playing a file.
 */
namespace PelnoVia
{
    using HtmlAgilityPack;
    using Microsoft.CSharp.RuntimeBinder;
    using MySql.Data.MySqlClient;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Oracle.ManagedDataAccess.Client;
    using System;
    using System.Data;
    using System.Diagnostics;
    using System.IO;
    using System.Net;
    using System.Runtime.CompilerServices;
    using System.Security.AccessControl;
    using System.Text;
    using System.Windows.Forms;
    using Microsoft.Office.Interop.Excel;
    using Microsoft.VisualStudio.Tools.Applications.Runtime;
    using Microsoft.Win32;
    using DataTable = System.Data.DataTable;

    internal partial class PblcDBOPT
    {
        public static void AddATable(string TBName)
        {
            Workbook activeWorkbook = app.ActiveWorkbook;
            int i = 1;
            string str = TBName;
            // Excel sheet names are limited to 31 characters, so longer names are cut to that
            // length, before the check for a taken name and with the counter included.
            if (TBName.Length > 0x1f)
            {
                TBName = TBName.Substring(0, 0x1f);
            }
            while (IsWorksheetIn(TBName))
            {
                // Each retry rebuilds the name from the untruncated original and cuts the prefix
                // to leave room for the counter. For example, if "Sales" is taken, "Sales1" is
                // tried, then "Sales2". A taken 31-character name becomes its first 30 characters
                // plus "1".
                TBName = str.Substring(0, Math.Min(str.Length, 0x1f - i.ToString().Length)) + i;
                i++;
            }
            // Worksheets is 1-based, so index Count is the last sheet and the new sheet is
            // appended at the end.
            Worksheet after = (Worksheet) activeWorkbook.Worksheets.Add(After: activeWorkbook.Worksheets[activeWorkbook.Worksheets.Count]);
            after.Name = TBName;
        }

        public static bool IsTxtCommal(string TBName)
        {
            // Gives false only when the source is a folder, the name ends in .txt in any case, and
            // the delimiter is not exactly ",". For example, "data.txt" with ';' gives false,
            // while "data.csv" gives true.
            return (!PblcVar.ComputeType.Equals("FolderPath") || !TBName.Trim().ToUpper().EndsWith(".TXT") || (new string(PblcVar.delimiter) == ","));
        }

        public static void PlayVedio(string innPath, string tlt)
        {
            string vedioPath = PblcDBOPT.vedioPath;
            if (vedioPath.Length != 0)
            {
                // innPath is appended directly to the folder, so the separator must be part of one
                // of the two strings.
                if (File.Exists(vedioPath + innPath))
                {
                    VedioPlayer player = new VedioPlayer {
                        url = vedioPath + innPath,
                        tlt = tlt
                    };
                    player.Show();
                }
                else
                {
                    MessageBox.Show("找不到视频" + innPath + "!", "视频不存在", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            else
            {
                if (MessageBox.Show("您没有安装SqlCel培训视频，是否立刻下载安装？", "安装视频", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    HttpWebRequest request = (HttpWebRequest) WebRequest.Create("http://training.example/app/vedioUrl.action");
                    request.Method = "GET";
                    StreamReader reader = new StreamReader(((HttpWebResponse) request.GetResponse()).GetResponseStream(), Encoding.UTF8);
                    string strA = reader.ReadToEnd();
                    string downloadUrl = Convert.ToString(((JObject) JsonConvert.DeserializeObject(strA))["vediourl"]);
                    Uri downloadUri;
                    // Only an absolute http or https address is opened with Process.Start; any
                    // other value in "vediourl" is ignored without a message.
                    if (Uri.TryCreate(downloadUrl, UriKind.Absolute, out downloadUri) && ((downloadUri.Scheme == Uri.UriSchemeHttp) || (downloadUri.Scheme == Uri.UriSchemeHttps)))
                    {
                        Process.Start(downloadUri.AbsoluteUri);
                    }
                }
            }
        }

        public static string SqlCelInstallPath()
        {
            string str2 = ConfigMethod.GetAppsetting("SqlCelInstallPath");
            if (str2.Length == 0)
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\Excel\Addins\PelnoVia", RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.ExecuteKey);
                if (key != null)
                {
                    str2 = key.GetValue("Manifest").ToString().Trim().Replace(@"\", "/").Replace("file:///", "");
                    Pblc pblc = new Pblc();
                    // Reversing, dropping everything up to the first slash and reversing back
                    // removes the last path segment. For example, "C:/Apps/PelnoVia/PelnoVia.vsto"
                    // becomes "C:/Apps/PelnoVia".
                    str2 = pblc.StrReverse(str2);
                    int index = str2.IndexOf("/");
                    str2 = str2.Substring(index + 1, (str2.Length - index) - 1);
                    str2 = pblc.StrReverse(str2);
                }
                else
                {
                    // This fallback key's Paths value is used whole, with no segment stripped.
                    key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\PelnoVia", RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.ExecuteKey);
                    str2 = key.GetValue("Paths").ToString().Replace(@"\", "/").Replace("file:///", "").Trim();
                }
                ConfigMethod.ReviseAppsetting("SqlCelInstallPath", str2, true);
            }
            return str2;
        }

        public static string vedioPath
        {
            get
            {
                // A stored folder that no longer exists is skipped, so the registry is read again.
                string appsetting = ConfigMethod.GetAppsetting("VedioPath");
                if ((appsetting.Length > 0) && Directory.Exists(appsetting))
                {
                    return appsetting;
                }
                RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\SqlCelTraining", true);
                try
                {
                    // A missing key or value causes a null dereference here, which the catch turns
                    // into an empty path.
                    appsetting = key.GetValue("Paths").ToString();
                }
                catch (Exception)
                {
                    return "";
                }
                if (!Directory.Exists(appsetting))
                {
                    return "";
                }
                ConfigMethod.ReviseAppsetting("VedioPath", appsetting, true);
                return appsetting;
            }
        }
    }
}
