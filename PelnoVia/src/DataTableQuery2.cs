/*
 * Computes grouped aggregates over a DataTable: each of the four query methods picks how many key
 * columns to use from the first empty name argument, groups the source rows by those string cells
 * with LINQ, and reduces one double column per group to a sum, average, maximum or minimum. The
 * query stays deferred until LinqToDataTable enumerates it, builds columns from the first result
 * object's properties and copies every result into a new DataTable. RegulateFields is applied
 * afterwards to such a table, swapping the generic column names for caller-supplied ones in place.
 * The class has no fields, so calls share no state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace PelnoVia
{
    /// <summary>
    /// Groups the rows of a DataTable by one to ten string columns and computes one double
    /// aggregate per group. Each query returns a new table whose key columns are named literally
    /// "t1" to "tN" and whose aggregate column is named "m". Those names come from the
    /// anonymous-type members below, not from the column names passed in.
    /// </summary>
    class DataTableQuery2
    {
        /// <summary>
        /// 求和
        /// </summary>
        public static DataTable QuerySum(DataTable csvtable, string sm, string t1, string t2 = "", string t3 = "", string t4 = "", string t5 = "", string t6 = ""
            , string t7 = "", string t8 = "", string t9 = "", string t10 = ""
            ) 
        {
            // Only the arguments before the first empty one are used: the first empty tN decides
            // the branch, so with t2 "" and t3 "Region" the rows are grouped by t1 alone and t3 is
            // ignored. Passing null for any tN that gets tested here throws
            // NullReferenceException, because Equals is called on the argument itself.
            if (t2.Equals("")) 
            {
                // Worked example with rows (A, 3), (A, 5) and (B, 2) grouped by t1. Sum gives A =
                // 8 and B = 2. Groups come out in the order their keys first appear in the source
                // rows.
                var query = from p in csvtable.AsEnumerable()
                            group p by new
                            {
                                // Field<string> throws ArgumentException if the table has no
                                // column of that name, and InvalidCastException if the column does
                                // not hold strings. Keys are compared with ordinary case-sensitive
                                // string equality, so "a" and "A" form separate groups. All rows
                                // whose key is DBNull fall into one group with a null key.
                                t1 = p.Field<string>(t1)
                            } into gr
                            select new
                            {
                                // Field<double> throws InvalidCastException when a row holds
                                // DBNull in column sm, or when the column type is not double.
                                // Because the query is deferred, that exception only surfaces
                                // inside LinqToDataTable.
                                t1 = gr.Key.t1,
                                m = gr.Sum(t => t.Field<double>(sm))
                            };
                // Enumerating the query here is what reads the source rows. Each call rescans
                // csvtable, and an empty csvtable gives a table with no columns at all.
                return LinqToDataTable(query);
            }
            else if (t3.Equals(""))
            {
                // Same as the single-column branch, with the key widened to two columns. A group
                // is one distinct (t1, t2) pair. For example, (A, X) and (A, Y) are two separate
                // result rows.
                var query = from p in csvtable.AsEnumerable()
                            group p by new
                            {
                                // The key here is an anonymous object with two members, and two
                                // keys match only when both members match. A DBNull cell comes
                                // back from Field<string> as null, which is a different key from
                                // an empty string, so rows (null, X) and ("", X) land in two
                                // separate groups.
                                t1 = p.Field<string>(t1),
                                t2 = p.Field<string>(t2)
                            } into gr
                            select new
                            {
                                // Each key member is lifted out into its own property because
                                // LinqToDataTable turns every top-level public property into one
                                // column. The projected object here therefore yields exactly three
                                // columns: t1, t2 and m.
                                t1 = gr.Key.t1,
                                t2 = gr.Key.t2,
                                m = gr.Sum(t => t.Field<double>(sm))
                            };
                // Every branch ends in LinqToDataTable, so the result's column order follows the
                // anonymous type's members: the key columns first, then "m".
                return LinqToDataTable(query);
            }
            else if (t4.Equals(""))
            {
                // Reached only when t2 and t3 are non-empty and t4 is empty. For example,
                // QuerySum(table, "Amount", "Region", "City", "Store") groups by those three
                // columns and sums Amount.
                var query = from p in csvtable.AsEnumerable()
                            group p by new
                            {
                                // The key members are read in order for each row, so when t1 names
                                // a missing column the ArgumentException comes from that lookup
                                // before t2 or t3 are touched. Passing one name twice, such as t1
                                // and t2 both "City", gives the same groups as grouping by "City"
                                // alone, but the result repeats the value in two columns.
                                t1 = p.Field<string>(t1),
                                t2 = p.Field<string>(t2),
                                t3 = p.Field<string>(t3),
                            } into gr
                            select new
                            {
                                // The result follows the order of the arguments, not of the source
                                // columns. Grouping by ("City", "Region") instead of ("Region",
                                // "City") forms the same groups with the two key columns swapped.
                                t1 = gr.Key.t1,
                                t2 = gr.Key.t2,
                                t3 = gr.Key.t3,
                                m = gr.Sum(t => t.Field<double>(sm))
                            };
                // With three keys the returned table has four columns, t1, t2, t3 and m, and one
                // row per distinct triple, so it never has more rows than csvtable.
                return LinqToDataTable(query);
            }
            else if (t5.Equals(""))
            {
                // The branch tests compare with the empty string only, so a name made of spaces
                // such as " " counts as a real column name and is looked up in the table, which
                // throws unless such a column exists.
                var query = from p in csvtable.AsEnumerable()
                            group p by new
                            {
                                // Field reads the cell through the row's column collection, so a
                                // name that differs only in case, such as "region", still finds a
                                // column named "Region" when no other column matches it.
                                t1 = p.Field<string>(t1),
                                t2 = p.Field<string>(t2),
                                t3 = p.Field<string>(t3),
                                t4 = p.Field<string>(t4),
                            } into gr
                            select new
                            {
                                // Sum adds a group's values with double arithmetic, so results can
                                // carry rounding error. For example, 0.1 and 0.2 add to
                                // 0.30000000000000004, not 0.3.
                                t1 = gr.Key.t1,
                                t2 = gr.Key.t2,
                                t3 = gr.Key.t3,
                                t4 = gr.Key.t4,
                                m = gr.Sum(t => t.Field<double>(sm))
                            };
                // Very large values raise no overflow exception. A double sum beyond the range
                // becomes positive or negative infinity, and a group holding both infinities sums
                // to NaN.
                return LinqToDataTable(query);
            }
            else if (t6.Equals(""))
            {
                // The grouping buffers every source row in a lookup before yielding its first
                // group, so memory use grows with the whole table, not with the number of groups.
                var query = from p in csvtable.AsEnumerable()
                            group p by new
                            {
                                // All keys are computed while that lookup is built, so a failing
                                // key lookup on any row stops the call before a single result row
                                // exists.
                                t1 = p.Field<string>(t1),
                                t2 = p.Field<string>(t2),
                                t3 = p.Field<string>(t3),
                                t4 = p.Field<string>(t4),
                                t5 = p.Field<string>(t5),
                            } into gr
                            select new
                            {
                                // Only the key members and m reach the result, and every other
                                // source column is dropped. Any column the caller needs next to
                                // the total has to be passed as one of the keys.
                                t1 = gr.Key.t1,
                                t2 = gr.Key.t2,
                                t3 = gr.Key.t3,
                                t4 = gr.Key.t4,
                                t5 = gr.Key.t5,
                                m = gr.Sum(t => t.Field<double>(sm))
                            };
                // The returned table is a new DataTable with its own rows, so clearing or editing
                // it leaves csvtable unchanged.
                return LinqToDataTable(query);
            }
            else if (t7.Equals(""))
            {
                // Six-key branch, taken when t1 to t6 are set and t7 is the first empty argument.
                var query = from p in csvtable.AsEnumerable()
                            group p by new
                            {
                                // Each Field call resolves its column by name again for every row,
                                // so six keys mean six name lookups per row on top of the value
                                // read.
                                t1 = p.Field<string>(t1),
                                t2 = p.Field<string>(t2),
                                t3 = p.Field<string>(t3),
                                t4 = p.Field<string>(t4),
                                t5 = p.Field<string>(t5),
                                t6 = p.Field<string>(t6),
                            } into gr
                            select new
                            {
                                // A group keyed ("N", "A", "1", "x", "y", "z") yields one result
                                // row holding those six strings in t1 to t6 and the group's total
                                // in m.
                                t1 = gr.Key.t1,
                                t2 = gr.Key.t2,
                                t3 = gr.Key.t3,
                                t4 = gr.Key.t4,
                                t5 = gr.Key.t5,
                                t6 = gr.Key.t6,
                                m = gr.Sum(t => t.Field<double>(sm))
                            };
                return LinqToDataTable(query);
            }
            else if (t8.Equals(""))
            {
                // Seven-key branch, taken when t8 is the first empty argument.
                var query = from p in csvtable.AsEnumerable()
                            group p by new
                            {
                                // Rows with DBNull in the same key columns share null in those
                                // members. They still group together as long as the rest of their
                                // key matches.
                                t1 = p.Field<string>(t1),
                                t2 = p.Field<string>(t2),
                                t3 = p.Field<string>(t3),
                                t4 = p.Field<string>(t4),
                                t5 = p.Field<string>(t5),
                                t6 = p.Field<string>(t6),
                                t7 = p.Field<string>(t7),
                            } into gr
                            select new
                            {
                                // A group's total covers only rows with exactly the same seven
                                // values. Rows that differ in any one key column, even only by
                                // case or a trailing space, are summed separately.
                                t1 = gr.Key.t1,
                                t2 = gr.Key.t2,
                                t3 = gr.Key.t3,
                                t4 = gr.Key.t4,
                                t5 = gr.Key.t5,
                                t6 = gr.Key.t6,
                                t7 = gr.Key.t7,
                                m = gr.Sum(t => t.Field<double>(sm))
                            };
                return LinqToDataTable(query);
            }
            else if (t9.Equals(""))
            {
                // Eight-key branch, taken when t9 is the first empty argument.
                var query = from p in csvtable.AsEnumerable()
                            group p by new
                            {
                                t1 = p.Field<string>(t1),
                                t2 = p.Field<string>(t2),
                                t3 = p.Field<string>(t3),
                                t4 = p.Field<string>(t4),
                                t5 = p.Field<string>(t5),
                                t6 = p.Field<string>(t6),
                                t7 = p.Field<string>(t7),
                                t8 = p.Field<string>(t8),
                            } into gr
                            select new
                            {
                                // With eight keys the result columns are t1 to t8 followed by m,
                                // nine in all, before RegulateFields gives them caller-chosen
                                // names.
                                t1 = gr.Key.t1,
                                t2 = gr.Key.t2,
                                t3 = gr.Key.t3,
                                t4 = gr.Key.t4,
                                t5 = gr.Key.t5,
                                t6 = gr.Key.t6,
                                t7 = gr.Key.t7,
                                t8 = gr.Key.t8,
                                m = gr.Sum(t => t.Field<double>(sm))
                            };
                return LinqToDataTable(query);
            }
            
            else if (t10.Equals(""))
            {
                // Nine-key branch, taken when t10 alone is empty.
                var query = from p in csvtable.AsEnumerable()
                            group p by new
                            {
                                t1 = p.Field<string>(t1),
                                t2 = p.Field<string>(t2),
                                t3 = p.Field<string>(t3),
                                t4 = p.Field<string>(t4),
                                t5 = p.Field<string>(t5),
                                t6 = p.Field<string>(t6),
                                t7 = p.Field<string>(t7),
                                t8 = p.Field<string>(t8),
                                t9 = p.Field<string>(t9),
                            } into gr
                            select new
                            {
                                // The anonymous type has ten properties here, nine keys and m, and
                                // LinqToDataTable builds one column from each.
                                t1 = gr.Key.t1,
                                t2 = gr.Key.t2,
                                t3 = gr.Key.t3,
                                t4 = gr.Key.t4,
                                t5 = gr.Key.t5,
                                t6 = gr.Key.t6,
                                t7 = gr.Key.t7,
                                t8 = gr.Key.t8,
                                t9 = gr.Key.t9,
                                m = gr.Sum(t => t.Field<double>(sm))
                            };
                return LinqToDataTable(query);
            }

            else
            {
                // This branch uses all ten columns. It runs whenever t10 is not empty, and every
                // earlier tN must also be non-empty to reach it.
                var query = from p in csvtable.AsEnumerable()
                            group p by new
                            {
                                // Ten is the upper limit. The signature stops at t10, so these
                                // methods cannot group by more columns than that.
                                t1 = p.Field<string>(t1),
                                t2 = p.Field<string>(t2),
                                t3 = p.Field<string>(t3),
                                t4 = p.Field<string>(t4),
                                t5 = p.Field<string>(t5),
                                t6 = p.Field<string>(t6),
                                t7 = p.Field<string>(t7),
                                t8 = p.Field<string>(t8),
                                t9 = p.Field<string>(t9),
                                t10 = p.Field<string>(t10),
                            } into gr
                            select new
                            {
                                t1 = gr.Key.t1,
                                t2 = gr.Key.t2,
                                t3 = gr.Key.t3,
                                t4 = gr.Key.t4,
                                t5 = gr.Key.t5,
                                t6 = gr.Key.t6,
                                t7 = gr.Key.t7,
                                t8 = gr.Key.t8,
                                t9 = gr.Key.t9,
                                t10 = gr.Key.t10,
                                m = gr.Sum(t => t.Field<double>(sm))
                            };
                // The ten-key result has eleven columns. If every source row has a distinct
                // ten-column key, the result has one row per source row and each m equals that
                // row's own value.
                return LinqToDataTable(query);
            }
        }

        /// <summary>
        /// 字段重命名
        /// </summary>
        public static DataTable RegulateFields(DataTable rttb, string cmtype, string sm, string t1, string t2, string t3, string t4, string t5, string t6, string t7, string t8, string t9, string t10)
        {
            // The columns are looked up by the literal names "m" and "t1" to "t10", not by the
            // argument values. For example, cmtype "Sum" with sm "Price" renames column "m" to
            // "Sum_Price". The indexer returns null for a name the table lacks, so a non-empty
            // argument without its matching column throws NullReferenceException. A null argument
            // throws on Length.
            if (sm.Length > 0) { rttb.Columns["m"].ColumnName = cmtype + "_" + sm; }
            // Renames run in order from t1 to t10 on the same table. A new name that is already in
            // use, such as t1 renamed to "t2" while column "t2" still exists, throws
            // DuplicateNameException. DataTable column names also match case-insensitively, so
            // "T2" collides with "t2" as well.
            if (t1.Length > 0) { rttb.Columns["t1"].ColumnName = t1; }
            // The renamed aggregate column keeps its new name during these steps, so a key name
            // equal to it collides too. With cmtype "Sum" and sm "Amount", passing t2 "Sum_Amount"
            // throws DuplicateNameException. With sm empty the column stays "m", so a key renamed
            // "m" collides instead.
            if (t2.Length > 0) { rttb.Columns["t2"].ColumnName = t2; }
            // Each lookup uses the names as they stand after the renames before it, so one column
            // can be renamed twice. In a two-key table, t1 "t3" turns column t1 into "t3", and a
            // non-empty t3 then finds that same column and renames it again.
            if (t3.Length > 0) { rttb.Columns["t3"].ColumnName = t3; }
            // Arguments are tested by Length, so an empty string leaves that column's generic name
            // in place. A caller can rename only some keys, for example t2 and t4, and keep the
            // rest.
            if (t4.Length > 0) { rttb.Columns["t4"].ColumnName = t4; }
            // The method always takes ten key names, even when the table has fewer key columns.
            // The unused ones must be passed as empty strings so that their lookups are skipped.
            if (t5.Length > 0) { rttb.Columns["t5"].ColumnName = t5; }
            if (t6.Length > 0) { rttb.Columns["t6"].ColumnName = t6; }
            if (t7.Length > 0) { rttb.Columns["t7"].ColumnName = t7; }
            if (t8.Length > 0) { rttb.Columns["t8"].ColumnName = t8; }
            if (t9.Length > 0) { rttb.Columns["t9"].ColumnName = t9; }
            // Only ColumnName changes. Each column keeps its type, values and position, so
            // renaming never reorders the table.
            if (t10.Length > 0) { rttb.Columns["t10"].ColumnName = t10; }
            // The table passed in is renamed in place and returned, so the caller's reference sees
            // the new names.
            return rttb;
        }

        /// <summary>
        /// 求平均
        /// </summary>
        public static DataTable QueryAvg(DataTable csvtable, string sm, string t1, string t2 = "", string t3 = "", string t4 = "", string t5 = "", string t6 = ""
            , string t7 = "", string t8 = "", string t9 = "", string t10 = ""
            )
        {
            // Average uses the same branch rule as QuerySum: the first empty tN ends the list of
            // key columns.
            if (t2.Equals(""))
            {
                // Every group holds at least one row, so Average never sees an empty sequence
                // here. Worked example with rows (A, 3), (A, 5) and (B, 2): A = 4 and B = 2. A NaN
                // value in column sm makes its group's average NaN.
                var query = from p in csvtable.AsEnumerable()
                            group p by new
                            {
                                // Keys are read exactly as in QuerySum, so the same column lookup
                                // and DBNull rules apply. Only the value placed in m differs.
                                t1 = p.Field<string>(t1)
                            } into gr
                            select new
                            {
                                // Average adds the group's values and divides by their count. Rows
                                // (A, 1), (A, 2) and (A, 4) give 7 / 3 = 2.3333333333333335.
                                t1 = gr.Key.t1,
                                m = gr.Average(t => t.Field<double>(sm))
                            };
                // The m column is typed double even when every input is a whole number, because
                // Average over doubles returns a double.
                return LinqToDataTable(query);
            }
            else if (t3.Equals(""))
            {
                // A group holding both positive and negative infinity in column sm averages to
                // NaN, because their sum is already NaN.
                var query = from p in csvtable.AsEnumerable()
                            group p by new
                            {
                                t1 = p.Field<string>(t1),
                                t2 = p.Field<string>(t2)
                            } into gr
                            select new
                            {
                                // Each row counts once. Rows (A, X, 10) and (A, X, 0) average to
                                // 5, whatever those rows stand for.
                                t1 = gr.Key.t1,
                                t2 = gr.Key.t2,
                                m = gr.Average(t => t.Field<double>(sm))
                            };
                // Averages from this table cannot be rolled up by averaging them again. Groups (A,
                // X) with 1, 1, 1 and (A, Y) with 4 give averages 1 and 4, whose mean is 2.5,
                // while the four rows together average 7 / 4 = 1.75. Regroup the source rows
                // instead.
                return LinqToDataTable(query);
            }
            else if (t4.Equals(""))
            {
                // Three-key average branch, taken when t4 is the first empty argument.
                var query = from p in csvtable.AsEnumerable()
                            group p by new
                            {
                                t1 = p.Field<string>(t1),
                                t2 = p.Field<string>(t2),
                                t3 = p.Field<string>(t3)
                            } into gr
                            select new
                            {
                                t1 = gr.Key.t1,
                                t2 = gr.Key.t2,
                                t3 = gr.Key.t3,
                                m = gr.Average(t => t.Field<double>(sm))
                            };
                // The returned table has columns t1, t2, t3 and m, with m now holding a mean
                // rather than a total. The cmtype passed to RegulateFields is the only part of the
                // final column name that tells the two apart.
                return LinqToDataTable(query);
            }
            else if (t5.Equals(""))
            {
                var query = from p in csvtable.AsEnumerable()
                            group p by new
                            {
                                t1 = p.Field<string>(t1),
                                t2 = p.Field<string>(t2),
                                t3 = p.Field<string>(t3),
                                t4 = p.Field<string>(t4)
                            } into gr
                            select new
                            {
                                t1 = gr.Key.t1,
                                t2 = gr.Key.t2,
                                t3 = gr.Key.t3,
                                t4 = gr.Key.t4,
                                m = gr.Average(t => t.Field<double>(sm))
                            };
                return LinqToDataTable(query);
            }
            else if (t6.Equals(""))
            {
                // Five keys are used when t6 is the first empty argument. The deferred query is
                // built here, and nothing is read until the return line.
                var query = from p in csvtable.AsEnumerable()
                            group p by new
                            {
                                t1 = p.Field<string>(t1),
                                t2 = p.Field<string>(t2),
                                t3 = p.Field<string>(t3),
                                t4 = p.Field<string>(t4),
                                t5 = p.Field<string>(t5)
                            } into gr
                            select new
                            {
                                t1 = gr.Key.t1,
                                t2 = gr.Key.t2,
                                t3 = gr.Key.t3,
                                t4 = gr.Key.t4,
                                t5 = gr.Key.t5,
                                m = gr.Average(t => t.Field<double>(sm))
                            };
                return LinqToDataTable(query);
            }
            else if (t7.Equals(""))
            {
                var query = from p in csvtable.AsEnumerable()
                            group p by new
                            {
                                t1 = p.Field<string>(t1),
                                t2 = p.Field<string>(t2),
                                t3 = p.Field<string>(t3),
                                t4 = p.Field<string>(t4),
                                t5 = p.Field<string>(t5),
                                t6 = p.Field<string>(t6)
                            } into gr
                            select new
                            {
                                t1 = gr.Key.t1,
                                t2 = gr.Key.t2,
                                t3 = gr.Key.t3,
                                t4 = gr.Key.t4,
                                t5 = gr.Key.t5,
                                t6 = gr.Key.t6,
                                m = gr.Average(t => t.Field<double>(sm))
                            };
                return LinqToDataTable(query);
            }
            else if (t8.Equals(""))
            {
                var query = from p in csvtable.AsEnumerable()
                            group p by new
                            {
                                t1 = p.Field<string>(t1),
                                t2 = p.Field<string>(t2),
                                t3 = p.Field<string>(t3),
                                t4 = p.Field<string>(t4),
                                t5 = p.Field<string>(t5),
                                t6 = p.Field<string>(t6),
                                t7 = p.Field<string>(t7)
                            } into gr
                            select new
                            {
                                t1 = gr.Key.t1,
                                t2 = gr.Key.t2,
                                t3 = gr.Key.t3,
                                t4 = gr.Key.t4,
                                t5 = gr.Key.t5,
                                t6 = gr.Key.t6,
                                t7 = gr.Key.t7,
                                m = gr.Average(t => t.Field<double>(sm))
                            };
                return LinqToDataTable(query);
            }
            else if (t9.Equals(""))
            {
                // Eight-key average branch. The mean for each distinct eight-value key is computed
                // from that key's own rows only.
                var query = from p in csvtable.AsEnumerable()
                            group p by new
                            {
                                t1 = p.Field<string>(t1),
                                t2 = p.Field<string>(t2),
                                t3 = p.Field<string>(t3),
                                t4 = p.Field<string>(t4),
                                t5 = p.Field<string>(t5),
                                t6 = p.Field<string>(t6),
                                t7 = p.Field<string>(t7),
                                t8 = p.Field<string>(t8)
                            } into gr
                            select new
                            {
                                t1 = gr.Key.t1,
                                t2 = gr.Key.t2,
                                t3 = gr.Key.t3,
                                t4 = gr.Key.t4,
                                t5 = gr.Key.t5,
                                t6 = gr.Key.t6,
                                t7 = gr.Key.t7,
                                t8 = gr.Key.t8,
                                m = gr.Average(t => t.Field<double>(sm))
                            };
                return LinqToDataTable(query);
            }

            else if (t10.Equals(""))
            {
                // Nine-key average branch, taken when only t10 is empty.
                var query = from p in csvtable.AsEnumerable()
                            group p by new
                            {
                                t1 = p.Field<string>(t1),
                                t2 = p.Field<string>(t2),
                                t3 = p.Field<string>(t3),
                                t4 = p.Field<string>(t4),
                                t5 = p.Field<string>(t5),
                                t6 = p.Field<string>(t6),
                                t7 = p.Field<string>(t7),
                                t8 = p.Field<string>(t8),
                                t9 = p.Field<string>(t9)
                            } into gr
                            select new
                            {
                                t1 = gr.Key.t1,
                                t2 = gr.Key.t2,
                                t3 = gr.Key.t3,
                                t4 = gr.Key.t4,
                                t5 = gr.Key.t5,
                                t6 = gr.Key.t6,
                                t7 = gr.Key.t7,
                                t8 = gr.Key.t8,
                                t9 = gr.Key.t9,
                                m = gr.Average(t => t.Field<double>(sm))
                            };
                return LinqToDataTable(query);
            }
            else
            {
                // All ten keys are used here. When every row has its own distinct key, each
                // average equals the single value of its row.
                var query = from p in csvtable.AsEnumerable()
                            group p by new
                            {
                                t1 = p.Field<string>(t1),
                                t2 = p.Field<string>(t2),
                                t3 = p.Field<string>(t3),
                                t4 = p.Field<string>(t4),
                                t5 = p.Field<string>(t5),
                                t6 = p.Field<string>(t6),
                                t7 = p.Field<string>(t7),
                                t8 = p.Field<string>(t8),
                                t9 = p.Field<string>(t9),
                                t10 = p.Field<string>(t10),
                            } into gr
                            select new
                            {
                                t1 = gr.Key.t1,
                                t2 = gr.Key.t2,
                                t3 = gr.Key.t3,
                                t4 = gr.Key.t4,
                                t5 = gr.Key.t5,
                                t6 = gr.Key.t6,
                                t7 = gr.Key.t7,
                                t8 = gr.Key.t8,
                                t9 = gr.Key.t9,
                                t10 = gr.Key.t10,
                                m = gr.Average(t => t.Field<double>(sm))
                            };
                // The result has eleven columns, t1 to t10 and m, with one row per distinct
                // ten-value key.
                return LinqToDataTable(query);
            }
        }

        /// <summary>
        /// 求最大值
        /// </summary>
        public static DataTable QueryMax(DataTable csvtable, string sm, string t1, string t2 = "", string t3 = "", string t4 = "", string t5 = "", string t6 = ""
            , string t7 = "", string t8 = "", string t9 = "", string t10 = ""
            )
        {
            // Max uses the same branch rule as QuerySum: the first empty tN ends the list of key
            // columns.
            if (t2.Equals(""))
            {
                // Worked example with rows (A, 3), (A, 5) and (B, 2): A = 5 and B = 2. Groups are
                // never empty, so Max does not throw for lack of elements. It still throws through
                // Field<double> if a row holds DBNull in column sm.
                var query = from p in csvtable.AsEnumerable()
                            group p by new
                            {
                                // Max starts from the first value of the group rather than from
                                // zero, so a group of negatives keeps its true largest value. For
                                // example, (A, -7) and (A, -2) give -2.
                                t1 = p.Field<string>(t1)
                            } into gr
                            select new
                            {
                                // Only the value is returned, and the result does not tell which
                                // row held it. With a tie such as (A, 5) and (A, 5), m is just 5.
                                t1 = gr.Key.t1,
                                m = gr.Max(t => t.Field<double>(sm))
                            };
                // m is a double column here as well, so a maximum read from whole numbers still
                // comes back as a double.
                return LinqToDataTable(query);
            }
            else if (t3.Equals(""))
            {
                // Two-key maximum branch, taken when t3 is the first empty argument.
                var query = from p in csvtable.AsEnumerable()
                            group p by new
                            {
                                t1 = p.Field<string>(t1),
                                t2 = p.Field<string>(t2)
                            } into gr
                            select new
                            {
                                // Each distinct (t1, t2) pair gets its own maximum. Rows (A, X,
                                // 3), (A, Y, 9) and (A, X, 4) give 4 for (A, X) and 9 for (A, Y).
                                t1 = gr.Key.t1,
                                t2 = gr.Key.t2,
                                m = gr.Max(t => t.Field<double>(sm))
                            };
                return LinqToDataTable(query);
            }
            else if (t4.Equals(""))
            {
                // Three-key maximum branch, taken when t4 is the first empty argument.
                var query = from p in csvtable.AsEnumerable()
                            group p by new
                            {
                                t1 = p.Field<string>(t1),
                                t2 = p.Field<string>(t2),
                                t3 = p.Field<string>(t3)
                            } into gr
                            select new
                            {
                                t1 = gr.Key.t1,
                                t2 = gr.Key.t2,
                                t3 = gr.Key.t3,
                                m = gr.Max(t => t.Field<double>(sm))
                            };
                // Unlike averages, maxima of ordinary numbers can be rolled up. The largest m
                // among this table's rows with t1 A equals the maximum over all source rows with
                // t1 A.
                return LinqToDataTable(query);
            }
            else if (t5.Equals(""))
            {
                var query = from p in csvtable.AsEnumerable()
                            group p by new
                            {
                                t1 = p.Field<string>(t1),
                                t2 = p.Field<string>(t2),
                                t3 = p.Field<string>(t3),
                                t4 = p.Field<string>(t4)
                            } into gr
                            select new
                            {
                                t1 = gr.Key.t1,
                                t2 = gr.Key.t2,
                                t3 = gr.Key.t3,
                                t4 = gr.Key.t4,
                                m = gr.Max(t => t.Field<double>(sm))
                            };
                return LinqToDataTable(query);
            }
            else if (t6.Equals(""))
            {
                // Five-key maximum branch, taken when t6 is the first empty argument.
                var query = from p in csvtable.AsEnumerable()
                            group p by new
                            {
                                t1 = p.Field<string>(t1),
                                t2 = p.Field<string>(t2),
                                t3 = p.Field<string>(t3),
                                t4 = p.Field<string>(t4),
                                t5 = p.Field<string>(t5)
                            } into gr
                            select new
                            {
                                t1 = gr.Key.t1,
                                t2 = gr.Key.t2,
                                t3 = gr.Key.t3,
                                t4 = gr.Key.t4,
                                t5 = gr.Key.t5,
                                m = gr.Max(t => t.Field<double>(sm))
                            };
                return LinqToDataTable(query);
            }
            else if (t7.Equals(""))
            {
                var query = from p in csvtable.AsEnumerable()
                            group p by new
                            {
                                t1 = p.Field<string>(t1),
                                t2 = p.Field<string>(t2),
                                t3 = p.Field<string>(t3),
                                t4 = p.Field<string>(t4),
                                t5 = p.Field<string>(t5),
                                t6 = p.Field<string>(t6)
                            } into gr
                            select new
                            {
                                t1 = gr.Key.t1,
                                t2 = gr.Key.t2,
                                t3 = gr.Key.t3,
                                t4 = gr.Key.t4,
                                t5 = gr.Key.t5,
                                t6 = gr.Key.t6,
                                m = gr.Max(t => t.Field<double>(sm))
                            };
                return LinqToDataTable(query);
            }
            else if (t8.Equals(""))
            {
                // Seven-key maximum branch, taken when t8 is the first empty argument.
                var query = from p in csvtable.AsEnumerable()
                            group p by new
                            {
                                t1 = p.Field<string>(t1),
                                t2 = p.Field<string>(t2),
                                t3 = p.Field<string>(t3),
                                t4 = p.Field<string>(t4),
                                t5 = p.Field<string>(t5),
                                t6 = p.Field<string>(t6),
                                t7 = p.Field<string>(t7)
                            } into gr
                            select new
                            {
                                t1 = gr.Key.t1,
                                t2 = gr.Key.t2,
                                t3 = gr.Key.t3,
                                t4 = gr.Key.t4,
                                t5 = gr.Key.t5,
                                t6 = gr.Key.t6,
                                t7 = gr.Key.t7,
                                m = gr.Max(t => t.Field<double>(sm))
                            };
                return LinqToDataTable(query);
            }
            else if (t9.Equals(""))
            {
                // Eight-key maximum branch, taken when t9 is the first empty argument.
                var query = from p in csvtable.AsEnumerable()
                            group p by new
                            {
                                t1 = p.Field<string>(t1),
                                t2 = p.Field<string>(t2),
                                t3 = p.Field<string>(t3),
                                t4 = p.Field<string>(t4),
                                t5 = p.Field<string>(t5),
                                t6 = p.Field<string>(t6),
                                t7 = p.Field<string>(t7),
                                t8 = p.Field<string>(t8)
                            } into gr
                            select new
                            {
                                t1 = gr.Key.t1,
                                t2 = gr.Key.t2,
                                t3 = gr.Key.t3,
                                t4 = gr.Key.t4,
                                t5 = gr.Key.t5,
                                t6 = gr.Key.t6,
                                t7 = gr.Key.t7,
                                t8 = gr.Key.t8,
                                m = gr.Max(t => t.Field<double>(sm))
                            };
                return LinqToDataTable(query);
            }

            else if (t10.Equals(""))
            {
                // Nine-key maximum branch, taken when only t10 is empty.
                var query = from p in csvtable.AsEnumerable()
                            group p by new
                            {
                                t1 = p.Field<string>(t1),
                                t2 = p.Field<string>(t2),
                                t3 = p.Field<string>(t3),
                                t4 = p.Field<string>(t4),
                                t5 = p.Field<string>(t5),
                                t6 = p.Field<string>(t6),
                                t7 = p.Field<string>(t7),
                                t8 = p.Field<string>(t8),
                                t9 = p.Field<string>(t9)
                            } into gr
                            select new
                            {
                                t1 = gr.Key.t1,
                                t2 = gr.Key.t2,
                                t3 = gr.Key.t3,
                                t4 = gr.Key.t4,
                                t5 = gr.Key.t5,
                                t6 = gr.Key.t6,
                                t7 = gr.Key.t7,
                                t8 = gr.Key.t8,
                                t9 = gr.Key.t9,
                                m = gr.Max(t => t.Field<double>(sm))
                            };
                return LinqToDataTable(query);
            }
            else
            {
                // Ten-key maximum branch, used when every key argument is set.
                var query = from p in csvtable.AsEnumerable()
                            group p by new
                            {
                                t1 = p.Field<string>(t1),
                                t2 = p.Field<string>(t2),
                                t3 = p.Field<string>(t3),
                                t4 = p.Field<string>(t4),
                                t5 = p.Field<string>(t5),
                                t6 = p.Field<string>(t6),
                                t7 = p.Field<string>(t7),
                                t8 = p.Field<string>(t8),
                                t9 = p.Field<string>(t9),
                                t10 = p.Field<string>(t10),
                            } into gr
                            select new
                            {
                                t1 = gr.Key.t1,
                                t2 = gr.Key.t2,
                                t3 = gr.Key.t3,
                                t4 = gr.Key.t4,
                                t5 = gr.Key.t5,
                                t6 = gr.Key.t6,
                                t7 = gr.Key.t7,
                                t8 = gr.Key.t8,
                                t9 = gr.Key.t9,
                                t10 = gr.Key.t10,
                                m = gr.Max(t => t.Field<double>(sm))
                            };
                // The result has eleven columns, t1 to t10 and m.
                return LinqToDataTable(query);
            }
        }

        /// <summary>
        /// 求最小
        /// </summary>
        public static DataTable QueryMin(DataTable csvtable, string sm, string t1, string t2 = "", string t3 = "", string t4 = "", string t5 = "", string t6 = ""
            , string t7 = "", string t8 = "", string t9 = "", string t10 = ""
            )
        {
            // Min uses the same branch rule as QuerySum: the first empty tN ends the list of key
            // columns.
            if (t2.Equals(""))
            {
                // Worked example with rows (A, 3), (A, 5) and (B, 2): A = 3 and B = 2. A NaN value
                // in column sm makes its group's minimum NaN.
                var query = from p in csvtable.AsEnumerable()
                            group p by new
                            {
                                // Keys are read exactly as in QuerySum, and only the aggregate
                                // placed in m differs.
                                t1 = p.Field<string>(t1)
                            } into gr
                            select new
                            {
                                // Min starts from the group's first value, so a mix of signs needs
                                // no special handling. For example, (A, -1) and (A, 4) give -1.
                                t1 = gr.Key.t1,
                                m = gr.Min(t => t.Field<double>(sm))
                            };
                // Like the maximum, the minimum can be rolled up by taking the smallest m of the
                // matching result rows, which does not work for the average.
                return LinqToDataTable(query);
            }
            else if (t3.Equals(""))
            {
                var query = from p in csvtable.AsEnumerable()
                            group p by new
                            {
                                t1 = p.Field<string>(t1),
                                t2 = p.Field<string>(t2)
                            } into gr
                            select new
                            {
                                // Each distinct (t1, t2) pair gets its own minimum. Rows (A, X,
                                // 3), (A, Y, 9) and (A, X, 4) give 3 for (A, X) and 9 for (A, Y).
                                t1 = gr.Key.t1,
                                t2 = gr.Key.t2,
                                m = gr.Min(t => t.Field<double>(sm))
                            };
                return LinqToDataTable(query);
            }
            else if (t4.Equals(""))
            {
                // Three-key minimum branch, taken when t4 is the first empty argument.
                var query = from p in csvtable.AsEnumerable()
                            group p by new
                            {
                                t1 = p.Field<string>(t1),
                                t2 = p.Field<string>(t2),
                                t3 = p.Field<string>(t3)
                            } into gr
                            select new
                            {
                                t1 = gr.Key.t1,
                                t2 = gr.Key.t2,
                                t3 = gr.Key.t3,
                                m = gr.Min(t => t.Field<double>(sm))
                            };
                return LinqToDataTable(query);
            }
            else if (t5.Equals(""))
            {
                var query = from p in csvtable.AsEnumerable()
                            group p by new
                            {
                                t1 = p.Field<string>(t1),
                                t2 = p.Field<string>(t2),
                                t3 = p.Field<string>(t3),
                                t4 = p.Field<string>(t4)
                            } into gr
                            select new
                            {
                                t1 = gr.Key.t1,
                                t2 = gr.Key.t2,
                                t3 = gr.Key.t3,
                                t4 = gr.Key.t4,
                                m = gr.Min(t => t.Field<double>(sm))
                            };
                return LinqToDataTable(query);
            }
            else if (t6.Equals(""))
            {
                // Five-key minimum branch, taken when t6 is the first empty argument.
                var query = from p in csvtable.AsEnumerable()
                            group p by new
                            {
                                t1 = p.Field<string>(t1),
                                t2 = p.Field<string>(t2),
                                t3 = p.Field<string>(t3),
                                t4 = p.Field<string>(t4),
                                t5 = p.Field<string>(t5)
                            } into gr
                            select new
                            {
                                t1 = gr.Key.t1,
                                t2 = gr.Key.t2,
                                t3 = gr.Key.t3,
                                t4 = gr.Key.t4,
                                t5 = gr.Key.t5,
                                m = gr.Min(t => t.Field<double>(sm))
                            };
                return LinqToDataTable(query);
            }
            else if (t7.Equals(""))
            {
                var query = from p in csvtable.AsEnumerable()
                            group p by new
                            {
                                t1 = p.Field<string>(t1),
                                t2 = p.Field<string>(t2),
                                t3 = p.Field<string>(t3),
                                t4 = p.Field<string>(t4),
                                t5 = p.Field<string>(t5),
                                t6 = p.Field<string>(t6)
                            } into gr
                            select new
                            {
                                t1 = gr.Key.t1,
                                t2 = gr.Key.t2,
                                t3 = gr.Key.t3,
                                t4 = gr.Key.t4,
                                t5 = gr.Key.t5,
                                t6 = gr.Key.t6,
                                m = gr.Min(t => t.Field<double>(sm))
                            };
                return LinqToDataTable(query);
            }
            else if (t8.Equals(""))
            {
                // Seven-key minimum branch, taken when t8 is the first empty argument.
                var query = from p in csvtable.AsEnumerable()
                            group p by new
                            {
                                t1 = p.Field<string>(t1),
                                t2 = p.Field<string>(t2),
                                t3 = p.Field<string>(t3),
                                t4 = p.Field<string>(t4),
                                t5 = p.Field<string>(t5),
                                t6 = p.Field<string>(t6),
                                t7 = p.Field<string>(t7)
                            } into gr
                            select new
                            {
                                t1 = gr.Key.t1,
                                t2 = gr.Key.t2,
                                t3 = gr.Key.t3,
                                t4 = gr.Key.t4,
                                t5 = gr.Key.t5,
                                t6 = gr.Key.t6,
                                t7 = gr.Key.t7,
                                m = gr.Min(t => t.Field<double>(sm))
                            };
                return LinqToDataTable(query);
            }
            else if (t9.Equals(""))
            {
                var query = from p in csvtable.AsEnumerable()
                            group p by new
                            {
                                t1 = p.Field<string>(t1),
                                t2 = p.Field<string>(t2),
                                t3 = p.Field<string>(t3),
                                t4 = p.Field<string>(t4),
                                t5 = p.Field<string>(t5),
                                t6 = p.Field<string>(t6),
                                t7 = p.Field<string>(t7),
                                t8 = p.Field<string>(t8)
                            } into gr
                            select new
                            {
                                t1 = gr.Key.t1,
                                t2 = gr.Key.t2,
                                t3 = gr.Key.t3,
                                t4 = gr.Key.t4,
                                t5 = gr.Key.t5,
                                t6 = gr.Key.t6,
                                t7 = gr.Key.t7,
                                t8 = gr.Key.t8,
                                m = gr.Min(t => t.Field<double>(sm))
                            };
                return LinqToDataTable(query);
            }

            else if (t10.Equals(""))
            {
                // Nine-key minimum branch, taken when only t10 is empty.
                var query = from p in csvtable.AsEnumerable()
                            group p by new
                            {
                                t1 = p.Field<string>(t1),
                                t2 = p.Field<string>(t2),
                                t3 = p.Field<string>(t3),
                                t4 = p.Field<string>(t4),
                                t5 = p.Field<string>(t5),
                                t6 = p.Field<string>(t6),
                                t7 = p.Field<string>(t7),
                                t8 = p.Field<string>(t8),
                                t9 = p.Field<string>(t9)
                            } into gr
                            select new
                            {
                                t1 = gr.Key.t1,
                                t2 = gr.Key.t2,
                                t3 = gr.Key.t3,
                                t4 = gr.Key.t4,
                                t5 = gr.Key.t5,
                                t6 = gr.Key.t6,
                                t7 = gr.Key.t7,
                                t8 = gr.Key.t8,
                                t9 = gr.Key.t9,
                                m = gr.Min(t => t.Field<double>(sm))
                            };
                return LinqToDataTable(query);
            }
            else
            {
                // Ten-key minimum branch, used when every key argument is set.
                var query = from p in csvtable.AsEnumerable()
                            group p by new
                            {
                                t1 = p.Field<string>(t1),
                                t2 = p.Field<string>(t2),
                                t3 = p.Field<string>(t3),
                                t4 = p.Field<string>(t4),
                                t5 = p.Field<string>(t5),
                                t6 = p.Field<string>(t6),
                                t7 = p.Field<string>(t7),
                                t8 = p.Field<string>(t8),
                                t9 = p.Field<string>(t9),
                                t10 = p.Field<string>(t10),
                            } into gr
                            select new
                            {
                                t1 = gr.Key.t1,
                                t2 = gr.Key.t2,
                                t3 = gr.Key.t3,
                                t4 = gr.Key.t4,
                                t5 = gr.Key.t5,
                                t6 = gr.Key.t6,
                                t7 = gr.Key.t7,
                                t8 = gr.Key.t8,
                                t9 = gr.Key.t9,
                                t10 = gr.Key.t10,
                                m = gr.Min(t => t.Field<double>(sm))
                            };
                // The result has eleven columns, t1 to t10 and m, with one minimum per distinct
                // ten-value key.
                return LinqToDataTable(query);
            }
        }
        /// <summary>
        /// 转换为DataTable
        /// </summary>
        public static DataTable LinqToDataTable<T>(IEnumerable<T> varlist)
        {
            // Works for any element type, but only public instance properties become columns.
            // Fields are ignored.
            DataTable dtReturn = new DataTable();
            // column names 
            PropertyInfo[] oProps = null;
            // A null sequence gives an empty table with no columns. An empty sequence gives the
            // same, since columns are only created from the first element. Callers should check
            // Columns.Count before looking up result columns by name.
            if (varlist == null) return dtReturn; foreach (T rec in varlist)
            {
                // Use reflection to get property names, to create table, Only first time, others  
                if (oProps == null)
                {
                    // The schema is taken from the runtime type of the first element and reused
                    // for every later row. If the first element is null, GetType throws
                    // NullReferenceException.
                    oProps = rec.GetType().GetProperties();
                    // This loop runs only during the first iteration, because oProps is no longer
                    // null afterwards. The schema therefore cannot change partway through the
                    // rows.
                    foreach (PropertyInfo pi in oProps)
                    {
                        // The declared property type decides the column type, not the runtime type
                        // of any value. A property declared as object gives an object column.
                        System.Type colType = pi.PropertyType;
                        // DataColumn does not accept Nullable<T> as its DataType, so a nullable
                        // property such as int? becomes an int column. Its null values are stored
                        // as DBNull below.
                        if ((colType.IsGenericType) && (colType.GetGenericTypeDefinition() == typeof(Nullable<>)))
                        {
                            // A Nullable<T> definition has exactly one generic argument, so index
                            // 0 yields T itself.
                            colType = colType.GetGenericArguments()[0];
                        }
                        // Each column is named after its property. For the query methods this
                        // gives "t1" to "tN" and "m", the names RegulateFields looks for when it
                        // renames the key columns.
                        dtReturn.Columns.Add(new DataColumn(pi.Name, colType));
                    }
                }
                // Every row is filled from the property list captured from the first element. Rows
                // are added in enumeration order, so the group order of the query is kept.
                DataRow dr = dtReturn.NewRow();
                // The PropertyInfo objects come from the first element's runtime type. A later
                // element whose type does not share their declaring type makes GetValue throw
                // TargetException. For the query methods' anonymous types, all elements share one
                // type.
                foreach (PropertyInfo pi in oProps)
                {
                    // A null property value is stored as DBNull.Value, because DataRow does not
                    // hold a CLR null. A group whose key column held DBNull in the source
                    // therefore comes back as DBNull here.
                    dr[pi.Name] = pi.GetValue(rec, null) == null ? DBNull.Value : pi.GetValue(rec, null);
                }
                // Adding the row checks column constraints. None are set here, so duplicate rows
                // are kept as they are.
                dtReturn.Rows.Add(dr);
            }
            // The returned table has no table name and no primary key. Its rows belong to this new
            // table alone, so later changes to the source data do not show up in it.
            return dtReturn;
        }

    }



}
