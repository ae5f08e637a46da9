/*
 * Decides whether a worksheet has one specific layout by checking the text and fill colour of five
 * fixed header cells.
 */
using Microsoft.Office.Interop.Excel;
using WorksheetFunction = Microsoft.Office.Interop.Excel.WorksheetFunction;

namespace PelnoVia
{
    partial class AsistQueryEvents
    {
        /// <summary>
        /// Returns true only when all five checks pass. The checks run in order and stop at the
        /// first mismatch.
        /// </summary>
        public static bool TestAistQuery(Worksheet sht)
        {
            // Row 2, columns A and B, must share one fill colour. Row 1, columns C to E, must
            // share another. Text matching is exact, so stray spaces fail.
            dynamic str = PblcDBOPT.GetString(sht.Cells[2, 1]).Equals("字段") && sht.Cells[2, 1].Interior.Color == 6750156;

            if (str)
            {
                str = PblcDBOPT.GetString(sht.Cells[2, 2]).Equals("筛选") && sht.Cells[2, 2].Interior.Color == 6750156;

                if (str)
                {
                    str = PblcDBOPT.GetString(sht.Cells[1, 3]).Equals("明细") && sht.Cells[1, 3].Interior.Color == 9420794;

                    if (str)
                    {
                        str = PblcDBOPT.GetString(sht.Cells[1, 4]).Equals("删除") && sht.Cells[1, 4].Interior.Color == 9420794;

                        if (str)
                        {
                            str = PblcDBOPT.GetString(sht.Cells[1, 5]).Equals("插入") && sht.Cells[1, 5].Interior.Color == 9420794;
                            if (str)
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            // Any failed check ends up here.
            return false;
        }
    }
}
