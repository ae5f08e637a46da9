/*
 * Moves tabular data into Excel worksheets through the add-in's Excel application.
 * DataTableToArray2 turns a DataTable into an object array indexed [column, row]. ArrayToExcel in
 * vertical mode transposes such an array back, so each record becomes a sheet row, and writes it
 * in blocks of at most 65536 rows. DtColTypeChange works on a copy of a table and adds a decimal
 * version of one column beside it.
 */
using ADODB;
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json;
using System;
using System.Data;
using System.Dynamic;
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Oracle.ManagedDataAccess.Client;
using Application = Microsoft.Office.Interop.Excel.Application;
using DataTable = System.Data.DataTable;

namespace PelnoVia
{
    partial class DataTableQuery

    {
      /// <summary>
      /// 数组到单元表
      /// </summary>
      public static void ArrayToExcel(Array arr,Worksheet Ass,Range rn, bool Virtical)
        {
            Application excelApp = Globals.ThisAddIn.Application;
            // Row counts the first dimension and Column the second; for arrays from
            // DataTableToArray2 these are fields and records, so in vertical mode Column becomes
            // the number of sheet rows.
            int Row = arr.GetUpperBound(0) + 1;


            int Column = arr.GetUpperBound(1) + 1;
            if (!Virtical)
            {
                // Horizontal mode writes the array unchanged, so its first index becomes the sheet
                // row.
                rn.Resize[Row, Column].Value = arr;
            }
            else
            {
                int MaxRow = 65536;

                int MaxPage;
                // MaxPage is the ceiling of Column / 65536; for example 70000 records give 70000 /
                // 65536 = 1, plus 1 for the remainder, so 2 pages.
                if(Column % MaxRow==0)
                {
                    MaxPage = Column / MaxRow;
                }
                else
                {
                    MaxPage = (Column / MaxRow)+1;
                }
             
                // The clamp comes after MaxPage is computed, so the break statements below end the
                // work once a page would start at or past Column.
                if (Column > 1048576)
                {
                    Column = 1048576; //超出蛋频道100万会出错！
                }
                bool Isnew = true;
                int rows = 0;//新的Array的为行==arr行数
                string[,] strArr =null;
                int rowNumber=0;
                for (int s = 0; s < MaxPage; s++)
                {
                    
                    if(Column < MaxRow)
                    {
                        rowNumber =Column;
                    }
                    else
                    {
                        // Trace for Column = 70000: page 0 takes 65536 rows, and page 1 has 131072
                        // > 70000 and 65536 < 70000, so it takes 70000 - 65536 = 4464 rows.
                        if ((s+1) * MaxRow <= Column)
                        {
                            rowNumber =MaxRow;
                           
    
                        }
                        else if ((s + 1) * MaxRow > Column && s*MaxRow < Column)
                        {
                            rowNumber = Column - (s*MaxRow);

                        }
                        else
                        {
                            break;
                        }
                    }
             
                    // The page buffer is indexed [record, field], which transposes the source
                    // array's [field, record] layout.
                    strArr = new string[rowNumber, Row];

                    rows = 0;
                    for (int d = (s * MaxRow); d < ((s+1)* MaxRow); d++) //蛋行
                    {
                        if (d >= Column)
                        {
                            break;
                        }
                       
                        for (int c = 0; c < Row; c++) //蛋列
                        {
                          
                            // Values that begin with "=" after leading spaces get an apostrophe,
                            // so Excel stores them as text instead of evaluating them as formulas.
                            if (arr.GetValue(c, d).ToString().TrimStart().StartsWith("="))
                            {

                                strArr[rows, c] = "'"+ arr.GetValue(c, d).ToString();// str指定文本类型
                            }
                            else
                            {
                                 
                                strArr[rows, c] = arr.GetValue(c, d).ToString();
                                
                            }
                          
                         }
                        
                        rows += 1;
                    }

                      //Array转换  
              
                    if (Isnew)
                    {
                        // The first page goes at rn. Later pages follow directly below it.
                        rn.Resize[rowNumber, Row].Value = strArr;
                        Isnew = false;
                    }
                    else
                    {
                        // The next page starts directly below the rows written by the previous
                        // pages, counted from rn.
                        int rns = rn.Row + (s * MaxRow) - 1;
                        
                        // The net start row is rn.Row + s * 65536; with rn on row 2, page 1 starts
                        // at row 65538, directly under page 0.
                        rns += 1;
                        Ass.Cells[rns, rn.Column].Resize[rowNumber, Row].Value = strArr; //这里竖着
                    }

                }
            }
        }
   /// <summary>
   /// DataTable对象转换为C#二维数组Object[,]　　      
   /// </summary>
        public static object[,] DataTableToArray2(DataTable dt)
        {
            int rows = dt.Rows.Count;//DataTable行数
            int cols = dt.Columns.Count;//DataTable列数
            // The first index is the column and the second the row, the layout that ArrayToExcel's
            // vertical mode expects.
            object[,] array = new object[cols, rows];//新的object数组

            for (int j = 0; j< rows;j++)
            {
                for (int i = 0; i < cols; i++)
                {
                    array[i, j] = dt.Rows[j][i];
                }
            }

            return array;
        }

    /// <summary>
/// 字段类型转换
/// </summary>
 public static DataTable DtColTypeChange(DataTable dt, string colname, string newcol)
        {
            // All changes go to the copy, so the caller's table is left as it was.
            DataTable dta = dt.Copy();
            DataColumn mycol = null;
            for (int i = 0; i < dta.Columns.Count; i++)
            {
                // The match is exact and case-sensitive; if no column matches, mycol stays null.
                if (dta.Columns[i].ColumnName.Equals(colname))
                {
                    mycol = dta.Columns[i];
                    break;
                }
            }

            DataColumn mcol = new DataColumn(newcol, System.Type.GetType("System.Decimal"));
            try
            {
                // Add throws when newcol duplicates an existing column name; the message is shown
                // and the exception is rethrown.
                dta.Columns.Add(mcol);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "字段异常", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                throw;
            }
            if (mycol != null)
            {
                // The new column takes the old column's position and pushes it one place right;
                // the old column is kept. If no column matched, the new column stays last with no
                // values filled.
                mcol.SetOrdinal(mycol.Ordinal);
                for (int i = 0; i < dta.Rows.Count; i++)
                {

                    DataRow row = dta.Rows[i];
                    // Strings such as "-12", "3." and ".5" match. "1e3", "1,000" and the empty
                    // text of a DBNull do not, so they become 0. Digit strings beyond the decimal
                    // range make Convert.ToDecimal throw.
                    bool IsNumber = Regex.IsMatch(row[mycol].ToString(), @"^[+-]?(([0-9]+$)|([0-9]+\.[0-9]*$)|(\.[0-9]+$))");
                    if (IsNumber)
                    {
                        row[mcol] = Convert.ToDecimal(row[mycol].ToString());
                    }
                    else
                    {
                        row[mcol] = 0;
                    }
                }
            }
            return dta;
        }
    }
}
