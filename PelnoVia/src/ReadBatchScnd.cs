/*
 * Reads a delimited text file a batch of lines at a time into DataTables through static fields,
 * either keeping every column or only the named fields. A call with first true opens the file,
 * takes the header as column names and saves the empty table in CloneTB. Later calls with first
 * false go on from the same reader and start from clones of that table. The chosen-field reader
 * also keeps its file-to-table column map and the header width for later calls. CloseRead releases
 * the file, but CloneTB and the map stay.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Linq;

namespace PelnoVia
{

    /// <summary>
    /// A second set of static batch readers with its own stream and column template, so a second
    /// file can be read while ReadBatch still holds another one open. It uses
    /// ReadBatch.BatchMultiplier.
    /// </summary>
    class ReadBatchScnd
    {
        /// <summary>
        /// Set on each call with first true and set back to null by CloseRead; every later call
        /// reads on from this position.
        /// </summary>
        public static FileStream fs = null;
        public static StreamReader sr = null;
        /// <summary>
        /// Starts as an empty table, so a call with first false before any first call returns a
        /// table with no columns rather than throwing.
        /// </summary>
        public static DataTable CloneTB = new DataTable();
        /// <summary>
        /// Only CSVBatchTODT2 uses this map. It is replaced by a new dictionary when a header is
        /// read, not cleared, so keys from a file with a wider header do not carry over.
        /// </summary>
        private static Dictionary<int, int> FldPos = new Dictionary<int, int>();
        /// <summary>
        /// Header field count for CSVBatchTODT2. It is kept apart because CloneTB holds only the
        /// chosen columns, so its column count can be smaller than the header.
        /// </summary>
        private static int FldCols = 0;
        //读取参与运算的列，read txt data
        public static DataTable CSVBatchTODT(string fileName, int Batch, Encoding encode, bool first)
        {
            // Scaled by the multiplier in ReadBatch, so changing that value affects both classes.
            Batch = Convert.ToInt32(Batch * ReadBatch.BatchMultiplier);
            bool disp0 = true;
            int iNumber = 0;
            DataTable dtCSV = new DataTable();
            if (first)
            {
                fs = new FileStream(fileName, System.IO.FileMode.Open, FileAccess.Read);
                sr = new StreamReader(fs, encode);
            }
            else
            {
                // Every line read from here on is data, and the column count from the saved header
                // decides how many fields make a row.
                dtCSV = CloneTB.Clone();
                iNumber = dtCSV.Columns.Count;
                disp0 = false;
            }
            string strLine = "";
            bool rowst = false;
            int precols = 0;
            int colct;
            int iRow = 1;
            string[] strArray;
            DataRow pr = null;
            char[] splt = PblcVar.delimiter;
            string findt = new string(PblcVar.delimiter) + "\"";
            bool conspdelimiter = PblcVar.Containsplt;
            if (fileName.Trim().ToUpper().EndsWith(".CSV"))
            {
                splt = ",".ToCharArray();
                findt = ",\"";
            }
            while ((strLine = sr.ReadLine()) != null)
            {
                if (conspdelimiter)
                {
                    // A line without the delimiter followed by a quote is split plainly; only
                    // lines that may hold quoted fields go to the quote-aware splitter.
                    if (!strLine.Contains(findt))
                    {
                        strArray = strLine.Split(splt);
                    }
                    else
                    {
                        strArray = ReadData.StrtoAry(strLine, splt);
                    }
                }
                else
                {
                    strArray = strLine.Split(splt);
                }

                if (disp0)
                {
                    disp0 = false;
                    iNumber = strArray.Length;
                    for (int j = 0; j < iNumber; j++)
                    {
                        DataColumn myDataColumn = new DataColumn(strArray[j]);
                        dtCSV.Columns.Add(myDataColumn);
                    }
                    CloneTB = dtCSV.Clone();
                }
                else
                {
                    if (!rowst)
                    {
                        pr = dtCSV.NewRow();
                        precols = strArray.Length;

                        // Fields past the header width are dropped, so a line with too many fields
                        // still becomes one row.
                        colct = Math.Min(precols, iNumber);
                        for (int j = 0; j < colct; j++)
                        {
                            pr[j] = strArray[j];
                        }
                        if (precols >= iNumber)
                        {
                            dtCSV.Rows.Add(pr);
                           
                        }
                        else
                        {
                            // The row is kept in pr and filled further from the next lines, and
                            // the batch cannot end until it is complete.
                            rowst = true;
                        }
                    }
                    else
                    {
                        for (int j = 0; j < strArray.Length; j++)
                        {
                            if (precols + j < iNumber)
                            {
                                // Each field of a continued line goes to the column after the last
                                // one filled. With 4 columns, a line of 3 fields and then a line
                                // of 2 fields fill columns 0 to 3, and the last field is dropped.
                                pr[precols + j] = strArray[j];
                            }
                        }
                        precols += strArray.Length;
                        if (precols >= iNumber)

                        {
                           
                            dtCSV.Rows.Add(pr);
                            rowst = false;
                        }
                    }

                }
                // Here the counter goes up before the test, so the stop comes after Batch lines,
                // the same count as in ReadBatch. This class keeps no running total.
                iRow += 1;
                // With Batch 3, a first call reads the header and two data lines and returns at
                // most two rows. A later call reads three data lines.
                if (iRow > Batch && !rowst)
                {
                    break;
                }
            }
            // An empty table means the reader was already at the end of the file. A row still held
            // back when the file ends is not added.
            return dtCSV;
        }
        //读取需要的字段
        public static DataTable CSVBatchTODT2(string fileName, string[] fields, int Batch, Encoding encode, bool first)
        {
            // Batch is used as given here, without BatchMultiplier.
            bool disp0 = true;
            int iNumber = 0;
            DataTable dtCSV = new DataTable();
            if (first)
            {
                fs = new FileStream(fileName, System.IO.FileMode.Open, FileAccess.Read);
                sr = new StreamReader(fs, encode);
            }
            else
            {
                dtCSV = CloneTB.Clone();
                iNumber = dtCSV.Columns.Count;
                disp0 = false;
            }
            string strLine = "";
            bool rowst = false;
            int precols = 0;
            int colct;
            int iRow = 1;
            int fldi = 0;
            // A map from file column to table column. It is filled when the header is read and
            // kept, with the header width, for calls with first false.
            Dictionary<int, int> fldpos = first ? new Dictionary<int, int>() : FldPos;
            if (!first)
            {
                // With header a,b,c and only a and c chosen, the table has 2 columns but FldCols
                // is 3, so a line needs 3 fields before its row is complete.
                iNumber = FldCols;
            }
            string[] strArray;
            DataRow pr = null;
            char[] splt = PblcVar.delimiter;
            string findt = new string(PblcVar.delimiter) + "\"";
            bool conspdelimiter = PblcVar.Containsplt;
            if (fileName.Trim().ToUpper().EndsWith(".CSV"))
            {
                splt = ",".ToCharArray();
                findt = ",\"";
            }
            while ((strLine = sr.ReadLine()) != null)
            {
                if (conspdelimiter)
                {
                    if (!strLine.Contains(findt))
                    {
                        strArray = strLine.Split(splt);
                    }
                    else
                    {
                        strArray = ReadData.StrtoAry(strLine, splt);
                    }
                }
                else

                {
                    strArray = strLine.Split(splt);
                }


                if (disp0)
                {
                    disp0 = false;
                    iNumber = strArray.Length;
                    fldi = 0;
                    for (int j = 0; j < iNumber; j++)
                    {
                        if (fields.Contains(strArray[j]))
                        {
                            // Only header names found in fields get a column, and they keep the
                            // file's order, not the order in fields. A name that appears twice in
                            // the header makes the column add throw.
                            fldpos[j] = fldi;
                            DataColumn myDataColumn = new DataColumn(strArray[j]);
                            dtCSV.Columns.Add(myDataColumn);
                            fldi += 1;
                        }
                    }
                    CloneTB = dtCSV.Clone();
                    // Saved so that later calls, which skip the header, can map fields the same
                    // way.
                    FldPos = fldpos;
                    FldCols = iNumber;
                    
                }
                else
                {
                    if (!rowst)
                    {
                        pr = dtCSV.NewRow();
                        precols = strArray.Length;

                        colct = Math.Min(precols, iNumber);
                        // These two steps leave colct equal to precols. Indexes at or past the
                        // header width are never keys in fldpos, so those fields are skipped.
                        colct = Math.Max(colct, precols);
                        for (int j = 0; j < colct; j++)
                        {
                            if (fldpos.ContainsKey(j))
                            {
                                pr[fldpos[j]] = strArray[j];
                            }
                        }
                        if (precols >= iNumber)
                        {
                            dtCSV.Rows.Add(pr);
                        }
                        else
                        {
                            rowst = true;
                        }
                    }
                    else
                    {
                        for (int j = 0; j < strArray.Length; j++)
                        {
                            // Positions carry on from the previous line, so a chosen column filled
                            // from a continued line is matched by its place in the file.
                            if (((precols + j) < iNumber) && fldpos.ContainsKey(precols + j))
                            {
                                pr[fldpos[precols + j]] = strArray[j];
                            }
                        }
                        precols += strArray.Length;
                        if (precols >= iNumber)

                        {
                            rowst = false;
                            dtCSV.Rows.Add(pr);
                        }
                    }
                }


                iRow += 1;

                if (iRow > Batch && !rowst)
                {
                    break;
                }
            }
            return dtCSV;

        }

        //关闭
        public static void CloseRead()
        {
            // The stream is closed before the reader that wraps it. Closing the reader then closes
            // the same stream again, which has no further effect.
            if (fs != null)
            {
                fs.Close();
                fs = null;
            }
            if (sr != null)
            {
                // Only the file handles are released. CloneTB, FldPos and FldCols keep the last
                // header's values until another call with first true replaces them.
                sr.Close();
                sr = null;
            }
        }
    }
}
