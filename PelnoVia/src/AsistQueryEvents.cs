/*
 * Keeps only the just-edited cell filled in column 5 from row 3 down, then recomputes through the
 * ComputeRC matching PblcVar.ComputeType. PblcVar.Cancl is a shared reentrancy flag: clearing
 * cells raises more change events, which return at once while it is set.
 */
using System;
using Microsoft.Office.Interop.Excel;

namespace PelnoVia
{
    partial class AsistQueryEvents
    {
        public static void AsistQuery_Change(Range Target)
        {
            if (PblcVar.Cancl) return;
            
            var Lastrow = TBAsistQuery.GetLastrow(startrow: 2, col: 1);
            var app = Globals.ThisAddIn.Application;
            var wsh = (Worksheet)app.ActiveSheet;
            // Only single-cell edits in column 5 between row 3 and the last row count.
            if (app.Selection.Cells.Count == 1 &&
                    app.Intersect(Target, wsh.Range[wsh.Cells[3, 5], wsh.Cells[Lastrow, 5]]) != null)
            {
                if (PblcDBOPT.GetString(Target).Length > 0)
                {
                    //구분값에 따라 지시서번호정리
                    for (int i = 3; i <= Lastrow; i++)
                    {
                        // Addresses are compared to keep the edited cell; editing E5 clears filled
                        // E3 and E7.
                        if (PblcDBOPT.GetString(wsh.Cells[i, 5]).Length > 0 && wsh.Cells[i, 5].Address != Target.Address)
                        {
                            PblcVar.Cancl = true;
                            wsh.Cells[i, 5].ClearContents();
                        }
                    }
                }
                // This runs even when the target was emptied; other compute types recompute
                // nothing.
                switch (PblcVar.ComputeType)
                {
                    case "Mysql":
                    case "SqlServer":
                    case "Oracle":
                        TBAsistQuery.ComputeRC();
                        break;
                    case "FolderPath":
                        // The CSV variant is used when folder mode is Inn or A1 fails IsTxtCommal.
                        if (PblcVar.FolderComputeType.Equals("Inn") || PblcDBOPT.IsTxtCommal(PblcDBOPT.GetString(wsh.Cells[1, 1])) == false)
                        {
                            TBAsistQueryCSV.ComputeRC();
                        }
                        else
                        {
                            TBAsistQuery.ComputeRC();
                        }
                        break;
                }
            }
            // Reset for every call that passes the early return, including edits outside column 5.
            PblcVar.Cancl = false;
        }


    }
}
