/*
 * Reads a delimited text file in batches of lines into DataTables, keeping the open FileStream and
 * StreamReader in static fields so each call continues where the previous one stopped. A call with
 * first set opens the file, turns its first line into column names and saves that schema in
 * CloneTB. Later calls with first cleared copy CloneTB and treat every line as data. Two readers
 * split on a character delimiter and two on a regular-expression pattern, and one of each pair
 * keeps only the columns named in a given list. CloseRead ends the sequence by releasing the
 * reader and resetting the line count.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Linq;
using System.Text.RegularExpressions;
using ADODB;

namespace PelnoVia
{
    class ReadBatch
    {
        /// <summary>
        /// Shared open file for the current batch sequence; set by any reader called with first set
        /// and released by CloseRead.
        /// </summary>
        public static FileStream fs = null;
        /// <summary>
        /// Reader over fs that all four readers continue from, so only one file can be read in
        /// batches at a time.
        /// </summary>
        public static StreamReader sr = null;
        /// <summary>
        /// Empty copy of the header columns; calls with first cleared start from a clone of it, and
        /// it is null until a call with first set has run.
        /// </summary>
        public static DataTable CloneTB = null;
        /// <summary>
        /// Scales the batch size passed to every reader; for example 1000 with a multiplier of 1.5
        /// gives 1500 lines per call.
        /// </summary>
        public static double BatchMultiplier = 1;
        /// <summary>
        /// Maps a column index in the file to a column index in the output table. It is filled only
        /// from the header by the chosen-field readers, which clear it first, and is shared
        /// between them.
        /// </summary>
        public static Dictionary<int, int> fldpos = new Dictionary<int, int>();
        /// <summary>
        /// Running count of lines read across calls, raised on every line except the one at which a
        /// batch stops; CloseRead sets it back to zero.
        /// </summary>
        public static long rowsct = 0;
        //读取参与运算的列，read txt data
        public static DataTable CSVBatchTODT(string fileName, int Batch, Encoding encode, bool first)
        {
            // Convert.ToInt32 rounds to the nearest whole number, with halves going to the even
            // one: 5 times 0.5 gives 2.5 and so 2. A result of zero or less still lets one line,
            // or one complete row, through, because the stop test runs after each line.
            Batch = Convert.ToInt32(Batch * BatchMultiplier);
            bool disp0 = true;
            int iNumber = 0;
            DataTable dtCSV = new DataTable();
            // With first set the file is opened and the first line becomes the header; otherwise
            // the schema comes from CloneTB and every line read is data.
            if (first)
            {
                fs = new FileStream(fileName, System.IO.FileMode.Open, FileAccess.Read);
                sr = new StreamReader(fs, encode);
            }
            else
            {
                dtCSV = CloneTB.Clone();
                // iNumber is the field count a row needs before it is added; on later calls it is
                // the header's column count.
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
            // A .csv name always splits on commas and ignores the configured delimiter. The quote
            // check in findt uses the comma as well.
            if (fileName.Trim().ToUpper().EndsWith(".CSV"))
            {
                splt = ",".ToCharArray();
                findt = ",\"";
            }
            // ReadLine returns null at end of file, which ends the loop and returns whatever rows
            // were gathered, possibly none; a row still held back at that point is not added.
            while ((strLine = sr.ReadLine()) != null)
            {
                if (conspdelimiter)
                {
                    // Only a line containing the delimiter followed by a double quote goes to
                    // ReadData.StrtoAry; any other line is split plainly on the delimiter
                    // characters.
                    strArray = strLine.Contains(findt) ? ReadData.StrtoAry(strLine, splt) : strLine.Split(splt);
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
                        // Each header field becomes a text column; a header holding the same name
                        // twice makes the column add throw, since names in a DataTable must be
                        // unique.
                        DataColumn myDataColumn = new DataColumn(strArray[j]);
                        dtCSV.Columns.Add(myDataColumn);
                    }
                    // The schema is saved before any data row is added, so later calls get the
                    // columns with no rows.
                    CloneTB = dtCSV.Clone();
                }
                else
                {

                    if (!rowst)
                    {
                        pr = dtCSV.NewRow();
                        precols = strArray.Length;

                        // Fields beyond the header count are dropped: with four columns, the line
                        // a,b,c,d,e fills four columns and ignores e.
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
                            // The row is held back until enough fields arrive. The batch does not
                            // end while a row is held back.
                            rowst = true;
                        }
                    }
                    else
                    {
                        // The next line's fields fill the columns after those already set. With
                        // four columns, a,b held back and then c,d,e gives a,b,c,d with e dropped,
                        // so a field broken across lines ends up as two separate columns.
                        for (int j = 0; j < strArray.Length; j++)
                        {
                            if (precols + j < iNumber)
                            {
                                pr[precols + j] = strArray[j];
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

                // iRow counts physical lines, header and continuation lines included. The batch
                // stops after the Batch-th line unless a row is held back, in which case reading
                // goes on until that row is complete.
                if (iRow >= Batch && !rowst)
                {
                    break;
                }
                else
                {
                    iRow++;
                    rowsct++;
                }
            }


            return dtCSV;
        }

        /// <summary>
        /// Same batching and row joining as CSVBatchTODT, but the delimiter is the
        /// regular-expression pattern splt, applied alike to every file name with no special case
        /// for .csv.
        /// </summary>
        public static DataTable LoadCSVBatchTODT(string fileName, string splt, int Batch, Encoding encode, bool first)
        {
            Batch = Convert.ToInt32(Batch * BatchMultiplier);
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
            string[] strArray;
            DataRow pr = null;
            // Regex.Unescape turns a pattern such as \t into a real tab before the quote is
            // appended, so findt can be matched as plain text.
            string findt = Regex.Unescape(splt) + "\"";
            bool conspdelimiter = PblcVar.Containsplt;
            while ((strLine = sr.ReadLine()) != null)
            {
                if (conspdelimiter)
                {
                    // The quote-aware path takes every character of the unescaped splt as a separate delimiter,
                    // while the plain path splits on the whole pattern. A delimiter of more than
                    // one character is therefore treated differently on the two paths.
                    strArray = strLine.Contains(findt) ? ReadData.StrtoAry(strLine, Regex.Unescape(splt).ToCharArray()) : System.Text.RegularExpressions.Regex.Split(strLine, splt);
                }
                else
                {
                    // Regex.Split treats splt as a pattern, so characters such as | or . must be
                    // escaped by the caller to split on them literally.
                    strArray = System.Text.RegularExpressions.Regex.Split(strLine, splt);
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
                            rowst = true;
                        }

                    }
                    else
                    {
                        for (int j = 0; j < strArray.Length; j++)
                        {
                            if (precols + j < iNumber)
                            {
                                pr[precols + j] = strArray[j];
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





                if (iRow >= Batch && !rowst)
                {
                    break;
                }
                else
                {
                    iRow++;
                    rowsct++;
                }
            }


            return dtCSV;

        }

        //读取需要的字段
        public static DataTable CSVBatchTODT2(string fileName, string[] fields, int Batch, Encoding encode, bool first)
        {
            Batch = Convert.ToInt32(Batch * BatchMultiplier);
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
                    strArray = strLine.Contains(findt) ? ReadData.StrtoAry(strLine, splt) : strLine.Split(splt);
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
                    // fldpos and fldi are rebuilt only here, from the header; later calls with
                    // first cleared reuse the map left by this call.
                    fldpos.Clear();
                    for (int j = 0; j < iNumber; j++)
                    {
                        if (fields.Contains(strArray[j]))
                        {
                            // Example: header a,b,c,d with fields b,d maps file column 1 to output
                            // column 0 and file column 3 to output column 1.
                            fldpos[j] = fldi;
                            DataColumn myDataColumn = new DataColumn(strArray[j]);
                            dtCSV.Columns.Add(myDataColumn);
                            fldi += 1;
                        }
                    }
                    CloneTB = dtCSV.Clone();
                }
                else
                {
                    if (!rowst)
                    {
                        pr = dtCSV.NewRow();
                        precols = strArray.Length;

                        // Together these two lines leave colct equal to precols, so every field of
                        // the line is visited; fields past the header count are skipped because
                        // fldpos has no key for them.
                        colct = Math.Max(precols, iNumber);
                        colct = Math.Min(colct, precols);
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
                            // Continuation fields keep their file position as precols + j, so the
                            // same map decides which of them are kept.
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

                if (iRow >= Batch && !rowst)
                {
                    break;
                }
                else
                {
                    iRow++;
                    rowsct++;
                }

            }
            return dtCSV;
        }

        /// <summary>
        /// Combines the pattern-based splitting of LoadCSVBatchTODT with the field selection of
        /// CSVBatchTODT2, and shares fldpos with the latter.
        /// </summary>
        public static DataTable LoadCSVBatchTODT2(string fileName, string[] fields, string splt, int Batch, Encoding encode, bool first)
        {
            double batchnow = Batch * ReadBatch.BatchMultiplier;
            Batch = Convert.ToInt32(batchnow);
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

            string[] strArray;
            DataRow pr = null;
            string findt = Regex.Unescape(splt) + "\"";
            bool conspdelimiter = PblcVar.Containsplt;
            while ((strLine = sr.ReadLine()) != null)
            {
                if (conspdelimiter)
                {
                    strArray = strLine.Contains(findt) ? ReadData.StrtoAry(strLine, Regex.Unescape(splt).ToCharArray()) : System.Text.RegularExpressions.Regex.Split(strLine, splt);
                }
                else
                {
                    strArray = System.Text.RegularExpressions.Regex.Split(strLine, splt);
                }
                if (disp0)
                {
                    disp0 = false;
                    iNumber = strArray.Length;
                    fldi = 0;
                    fldpos.Clear();
                    for (int j = 0; j < iNumber; j++)
                    {
                        if (fields.Contains(strArray[j]))
                        {
                            fldpos[j] = fldi;
                            DataColumn myDataColumn = new DataColumn(strArray[j]);
                            dtCSV.Columns.Add(myDataColumn);
                            fldi += 1;
                        }
                    }
                    CloneTB = dtCSV.Clone();
                }
                else
                {
                    if (!rowst)
                    {
                        pr = dtCSV.NewRow();
                        precols = strArray.Length;
                        // As in CSVBatchTODT2, Min followed by Max leaves colct equal to precols.
                        colct = Math.Min(precols, iNumber);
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

                if (iRow >= Batch && !rowst)
                {
                    break;
                }
                else
                {
                    iRow++;
                    rowsct++;
                }
            }
            return dtCSV;

        }
        //关闭
        public static void CloseRead()
        {
            // Each field is checked for null, so calling this when nothing is open does nothing
            // beyond resetting rowsct.
            if (fs != null)
            {
                fs.Close();
                fs = null;
            }
            if (sr != null)
            {
                sr.Close();
                sr = null;
            }
            rowsct = 0;
        }

    }
}
