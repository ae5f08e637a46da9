/*
 * Handles a selection change on the query-assistant sheet, acting only when exactly one cell is
 * selected. Header cells B1 to E1 work as buttons, C2 and D2 mark whole columns, and rows 3 to the
 * last row of columns B to D work as a pick list. Each action goes either to TBAsistQuery or to
 * TBAsistQueryCSV, chosen by PblcVar.ComputeType and, for folder sources, by FolderComputeType and
 * the text in A1. Columns C and D are marked with two different fill colors, and a row can carry
 * only one of the two marks. PblcVar.Cancl is set to true while the handler runs, and the selected
 * address is stored when it ends.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace PelnoVia
{
    partial class AsistQueryEvents
    {
        public static void AsistQuery_SelectionChange(Microsoft.Office.Interop.Excel.Range Target)
        {
            // Set to true for the duration of the handler and set back to false at its end.
            PblcVar.Cancl = true;
            var app = Globals.ThisAddIn.Application;
            Microsoft.Office.Interop.Excel.Worksheet sheet = app.ActiveSheet;
            // Address[0, 0] gives a relative address with no dollar signs, for example "B1", so it
            // can be compared with the plain strings below; a multi-cell target gives a range such
            // as "B1:C2", which matches none of them.
            string celda = Target.Address[0, 0];

            // When more than one cell is selected, no action runs, but the address is still stored
            // and screen updating is still turned on below.
            if (app.Selection.Cells.Count == 1)
            {
                // Ultimaf is the upper row bound for the loops and ranges below, which all start
                // at row 3.
                int Ultimaf = TBAsistQuery.GetLastrow(2, 1);

                // This form is shown on every single-cell selection, before any branch is chosen.
                new DltForm().Show();

                if (celda == "B1")
                {
                    // The three database types use TBAsistQuery directly. Any ComputeType other
                    // than these and "FolderPath" makes the B1, C1 and D1 buttons do nothing.
                    if (PblcVar.ComputeType.Equals("Mysql") || PblcVar.ComputeType.Equals("SqlServer") || PblcVar.ComputeType.Equals("Oracle"))
                    {
                        TBAsistQuery.TransposeRC();
                    }
                    else if (PblcVar.ComputeType.Equals("FolderPath"))
                    {
                        // The CSV variant is used when FolderComputeType is "Inn" or when A1 fails
                        // IsTxtCommal. Because of short-circuiting, IsTxtCommal is not called when
                        // x is true.
                        bool x = PblcVar.FolderComputeType.Equals("Inn");

                        if (x || TBAsistQueryCSV.IsTxtCommal(PblcDBOPT.GetString(sheet.Cells[1, 1])) == false)
                        {
                            TBAsistQueryCSV.TransposeRC();
                        }
                        else
                        {
                            TBAsistQuery.TransposeRC();
                        }
                    }
                }
                else if (celda == "C1")
                {
                    if (PblcVar.ComputeType.Equals("Mysql") || PblcVar.ComputeType.Equals("SqlServer") || PblcVar.ComputeType.Equals("Oracle"))
                    {
                        TBAsistQuery.Detail();
                    }
                    else if (PblcVar.ComputeType.Equals("FolderPath"))
                    {
                        bool x = PblcVar.FolderComputeType.Equals("Inn");

                        if (x || TBAsistQueryCSV.IsTxtCommal(PblcDBOPT.GetString(sheet.Cells[1, 1])) == false)
                        {
                            TBAsistQueryCSV.Detail();
                        }
                        else
                        {
                            TBAsistQuery.Detail();
                        }
                    }
                }
                else if (celda == "D1")
                {
                    if (PblcVar.ComputeType.Equals("Mysql") || PblcVar.ComputeType.Equals("SqlServer") || PblcVar.ComputeType.Equals("Oracle"))
                    {
                        TBAsistQuery.GetDlt();
                    }
                    else if (PblcVar.ComputeType.Equals("FolderPath"))
                    {
                        bool x = PblcVar.FolderComputeType.Equals("Inn");

                        if (x || TBAsistQueryCSV.IsTxtCommal(PblcDBOPT.GetString(sheet.Cells[1, 1])) == false)
                        {
                            TBAsistQueryCSV.GetDlt();
                        }
                        else
                        {
                            TBAsistQuery.GetDlt();
                        }
                    }
                }
                else if (celda == "E1")
                {
                    if (PblcVar.ComputeType.Equals("Mysql") || PblcVar.ComputeType.Equals("SqlServer") || PblcVar.ComputeType.Equals("Oracle"))
                    {
                        TBAsistQuery.InsertInTo();
                    }
                    else
                    {
                        // Unlike B1 to D1, this else branch covers every type that is not one of
                        // the databases, not only "FolderPath", and it calls ChangeToNumber or
                        // InsertInto_FolderPath in place of an insert.
                        bool x = PblcVar.FolderComputeType.Equals("Inn");

                        if (x || TBAsistQueryCSV.IsTxtCommal(PblcDBOPT.GetString(sheet.Cells[1, 1])) == false)
                        {
                            TBAsistQueryCSV.ChangeToNumber();
                        }
                        else
                        {
                            TBAsistQuery.InsertInto_FolderPath();
                        }
                    }
                }

                else if (celda == "C2")
                {
                    // Fills column C in each row from 3 to Ultimaf whose column D cell does not
                    // already have the D color, so no row ends up with both marks. If Ultimaf is
                    // below 3, the loop does not run.
                    for (int i = 3; i <= Ultimaf; i++)
                    {
                        if (sheet.Cells[i, 4].Interior.Color != 11655853)
                        {
                            sheet.Cells[i, 3].Interior.Color = 14470546;
                        }
                    }

                }

                else if (celda == "D2")
                {
                    // The mirror of the C2 loop: it marks column D, skipping rows already marked
                    // in column C.
                    for (int i = 3; i <= Ultimaf; i++)
                    {

                        if (sheet.Cells[i, 3].Interior.Color != 14470546)
                        {
                            sheet.Cells[i, 4].Interior.Color = 11655853;
                        }
                    }
                }

                else if (app.Intersect(Target, sheet.Range[sheet.Cells[3, 3], sheet.Cells[Ultimaf, 3]]) != null)
                {
                    // A column C cell is marked only if it is not marked already and its column D
                    // neighbour is not marked. ComputeRC runs only after the color has been set.
                    if (Target.Interior.Color != 14470546)
                    {
                        if (Target.Offset[0, +1].Interior.Color != 11655853)
                        {
                            Target.Interior.Color = 14470546;

                            if (PblcVar.ComputeType.Equals("Mysql") || PblcVar.ComputeType.Equals("SqlServer") || PblcVar.ComputeType.Equals("Oracle"))
                            {
                                TBAsistQuery.ComputeRC();
                            }
                            else if (PblcVar.ComputeType.Equals("FolderPath"))
                            {
                                bool x = PblcVar.FolderComputeType.Equals("Inn");

                                if (x || TBAsistQueryCSV.IsTxtCommal(PblcDBOPT.GetString(sheet.Cells[1, 1])) == false)
                                {
                                    TBAsistQueryCSV.ComputeRC();
                                }
                                else
                                {
                                    TBAsistQuery.ComputeRC();
                                }
                            }
                        }
                    }
                }

                else if (app.Intersect(Target, sheet.Range[sheet.Cells[3, 2], sheet.Cells[Ultimaf, 2]]) != null)
                {
                    // Any selection in column B from row 3 to Ultimaf opens the filter form and
                    // does not change any marks.
                    new ReportFilter().Show();
                }

                else if (app.Intersect(Target, sheet.Range[sheet.Cells[3, 4], sheet.Cells[Ultimaf, 4]]) != null)
                {
                    // The mirror of the column C case: Offset[0, -1] checks the column C neighbour
                    // before this column D cell gets the D color.
                    if (Target.Interior.Color != 11655853)
                    {
                        if (Target.Offset[0, -1].Interior.Color != 14470546)
                        {
                            Target.Interior.Color = 11655853;

                            if (PblcVar.ComputeType.Equals("Mysql") || PblcVar.ComputeType.Equals("SqlServer") || PblcVar.ComputeType.Equals("Oracle"))
                            {
                                TBAsistQuery.ComputeRC();
                            }
                            else if (PblcVar.ComputeType.Equals("FolderPath"))
                            {
                                bool x = PblcVar.FolderComputeType.Equals("Inn");

                                if (x || TBAsistQueryCSV.IsTxtCommal(PblcDBOPT.GetString(sheet.Cells[1, 1])) == false)
                                {
                                    TBAsistQueryCSV.ComputeRC();
                                }
                                else
                                {
                                    TBAsistQuery.ComputeRC();
                                }
                            }
                        }
                    }
                }
            }

            // Stored for every selection, including multi-cell ones that took no action.
            PblcVar.AssSlctAdd = celda;
            PblcVar.Cancl = false;
            // Turned on at the end of every path, so screen updating is always enabled after the
            // handler returns.
            app.ScreenUpdating = true;

        }
    }
}
