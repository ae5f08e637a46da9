/*
 * Reduces DataTable rows grouped by five to ten string columns to one record per group, holding
 * the key values plus the smallest decimal in column ctcol. Each GroupKeyOfN reads col1 through
 * colN of a row into a key. The matching MinPerGroupOfN takes a grouping keyed by that same type,
 * copies fields t1 through tN in order and appends the minimum. Both halves read the column fields
 * of be, so those fields must keep the same column names while rows are grouped and reduced.
 */
using System.Linq;
using System.Data;
using New_SqlCel_Filter_with_AddIn.provider;
using System.IO.Compression;
using Newtonsoft.Json;
using Excel = Microsoft.Office.Interop.Excel;
using ADODB;

using System.Windows.Forms;

namespace PelnoVia
{
    partial class DataTableQuery
    {
        private sealed partial class be
        {
            /// <summary>
            /// Copies the five key parts unchanged and takes Min of ctcol over the group's rows;
            /// for example, a group whose rows hold 4.5 and 2.0 yields 2.0. Field&lt;decimal&gt;
            /// throws on a DBNull cell, so every row in the group needs a value in ctcol.
            /// </summary>
            internal ag<string, string, string, string, string, decimal> MinPerGroupOf5(IGrouping<g<string, string, string, string, string>, DataRow> p)
            {
                return new ag<string, string, string, string, string, decimal>(
                    p.Key.t1, p.Key.t2, p.Key.t3, p.Key.t4, p.Key.t5,
                    p.Min(t => t.Field<decimal>(ctcol)));
            }

            /// <summary>
            /// Field&lt;string&gt; returns null for a DBNull cell instead of throwing, so a missing
            /// text value becomes a null key part rather than an error.
            /// </summary>
            internal h<string, string, string, string, string, string> GroupKeyOf6(DataRow t)
            {
                return new h<string, string, string, string, string, string>(
                    t.Field<string>(col1), t.Field<string>(col2), t.Field<string>(col3),
                    t.Field<string>(col4), t.Field<string>(col5), t.Field<string>(col6));
            }

            /// <summary>
            /// Key parts are passed in their original order, t1 first, so result field n still
            /// corresponds to column coln.
            /// </summary>
            internal ah<string, string, string, string, string, string, decimal> MinPerGroupOf6(IGrouping<h<string, string, string, string, string, string>, DataRow> p)
            {
                return new ah<string, string, string, string, string, string, decimal>(
                    p.Key.t1, p.Key.t2, p.Key.t3, p.Key.t4, p.Key.t5, p.Key.t6,
                    p.Min(t => t.Field<decimal>(ctcol)));
            }

            /// <summary>
            /// Follows the six-column key with col7 appended; a grouping keyed this way is reduced
            /// by MinPerGroupOf7, whose parameter type matches it.
            /// </summary>
            internal j<string, string, string, string, string, string, string> GroupKeyOf7(DataRow t)
            {
                return new j<string, string, string, string, string, string, string>(
                    t.Field<string>(col1), t.Field<string>(col2), t.Field<string>(col3),
                    t.Field<string>(col4), t.Field<string>(col5), t.Field<string>(col6),
                    t.Field<string>(col7));
            }

            /// <summary>
            /// A grouping produced by GroupBy never has zero rows, so Min always finds a value
            /// here; an empty sequence would make Min throw.
            /// </summary>
            internal ai<string, string, string, string, string, string, string, decimal> MinPerGroupOf7(IGrouping<j<string, string, string, string, string, string, string>, DataRow> p)
            {
                return new ai<string, string, string, string, string, string, string, decimal>(
                    p.Key.t1, p.Key.t2, p.Key.t3, p.Key.t4, p.Key.t5, p.Key.t6, p.Key.t7,
                    p.Min(t => t.Field<decimal>(ctcol)));
            }

            /// <summary>
            /// Eight columns read as strings in order col1 to col8; a key column that holds
            /// non-string data makes Field&lt;string&gt; throw an invalid cast.
            /// </summary>
            internal k<string, string, string, string, string, string, string, string> GroupKeyOf8(DataRow t)
            {
                return new k<string, string, string, string, string, string, string, string>(
                    t.Field<string>(col1), t.Field<string>(col2), t.Field<string>(col3),
                    t.Field<string>(col4), t.Field<string>(col5), t.Field<string>(col6),
                    t.Field<string>(col7), t.Field<string>(col8));
            }

            /// <summary>
            /// Same reduction as the smaller arities: eight key parts copied, then the group's
            /// lowest ctcol value.
            /// </summary>
            internal aj<string, string, string, string, string, string, string, string, decimal> MinPerGroupOf8(IGrouping<k<string, string, string, string, string, string, string, string>, DataRow> p)
            {
                return new aj<string, string, string, string, string, string, string, string, decimal>(
                    p.Key.t1, p.Key.t2, p.Key.t3, p.Key.t4, p.Key.t5, p.Key.t6, p.Key.t7, p.Key.t8,
                    p.Min(t => t.Field<decimal>(ctcol)));
            }

            /// <summary>
            /// Nine-column key, built the same way, pairing with MinPerGroupOf9.
            /// </summary>
            internal l<string, string, string, string, string, string, string, string, string> GroupKeyOf9(DataRow t)
            {
                return new l<string, string, string, string, string, string, string, string, string>(
                    t.Field<string>(col1), t.Field<string>(col2), t.Field<string>(col3),
                    t.Field<string>(col4), t.Field<string>(col5), t.Field<string>(col6),
                    t.Field<string>(col7), t.Field<string>(col8), t.Field<string>(col9));
            }

            /// <summary>
            /// Result carries the nine key parts and the group's minimum ctcol value as its last
            /// field.
            /// </summary>
            internal ak<string, string, string, string, string, string, string, string, string, decimal> MinPerGroupOf9(IGrouping<l<string, string, string, string, string, string, string, string, string>, DataRow> p)
            {
                return new ak<string, string, string, string, string, string, string, string, string, decimal>(
                    p.Key.t1, p.Key.t2, p.Key.t3, p.Key.t4, p.Key.t5, p.Key.t6, p.Key.t7, p.Key.t8, p.Key.t9,
                    p.Min(t => t.Field<decimal>(ctcol)));
            }

            /// <summary>
            /// Largest key here, with col10 appended; grouping by more columns than this needs
            /// another key type.
            /// </summary>
            internal m<string, string, string, string, string, string, string, string, string, string> GroupKeyOf10(DataRow t)
            {
                return new m<string, string, string, string, string, string, string, string, string, string>(
                    t.Field<string>(col1), t.Field<string>(col2), t.Field<string>(col3),
                    t.Field<string>(col4), t.Field<string>(col5), t.Field<string>(col6),
                    t.Field<string>(col7), t.Field<string>(col8), t.Field<string>(col9),
                    t.Field<string>(col10));
            }

            /// <summary>
            /// Ten key parts copied in order, then the lowest decimal from ctcol across the group's
            /// rows.
            /// </summary>
            internal al<string, string, string, string, string, string, string, string, string, string, decimal> MinPerGroupOf10(IGrouping<m<string, string, string, string, string, string, string, string, string, string>, DataRow> p)
            {
                return new al<string, string, string, string, string, string, string, string, string, string, decimal>(
                    p.Key.t1, p.Key.t2, p.Key.t3, p.Key.t4, p.Key.t5, p.Key.t6, p.Key.t7, p.Key.t8, p.Key.t9, p.Key.t10,
                    p.Min(t => t.Field<decimal>(ctcol)));
            }
        }
    }
}
