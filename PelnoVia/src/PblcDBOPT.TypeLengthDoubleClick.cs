/*
 * Handles a double-click on a non-empty column B cell: every row from 2 down to the first blank B
 * cell whose type mentions CHAR gets its column C length appended in parentheses.
 */
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Excel;
using Microsoft.Office.Tools;
using HtmlAgilityPack;

namespace PelnoVia
{
    partial class PblcDBOPT
    {
        private static void Ass_BeforeDoubleClick(Excel.Range Target, ref Boolean Cancel)
        {
            if (Target.Column == 2 && GetString(Target).Length > 0)
            {
                Excel.Worksheet wsk = app.ActiveSheet;
                int i = 2;
                while (GetString(wsk.Cells[i, 2]).Length > 0)
                {
                    string stype = GetString(wsk.Cells[i, 2]);
                    // Matching ignores case, and types already holding "(" are skipped, so a
                    // repeat double-click changes nothing; e.g. varchar with 20 in C becomes
                    // varchar(20).
                    if (stype.ToUpper().Contains("CHAR") && !stype.Contains("("))
                    {
                        wsk.Cells[i, 2].Value2 = stype + "(" + GetString(wsk.Cells[i, 3]) + ")";
                    }
                    i++;
                }
                // Cancelling stops Excel entering in-cell edit mode on the clicked cell.
                Cancel = true;
                wsk.Columns["B"].EntireColumn.AutoFit();
            }
        }
    }
}
