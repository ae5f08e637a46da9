using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace PelnoVia
{
    /// <summary>DataRow helpers used by SqlFAdd.GetAllFields: rows.ToQAX().GetCol&lt;T&gt;(i).</summary>
    internal static class QAXExtensions
    {
        /// <summary>The rows as a sequence.</summary>
        public static IEnumerable<DataRow> ToQAX(this DataRowCollection rows)
        {
            return rows.Cast<DataRow>();
        }

        /// <summary>The values of column col (0-based) of rows, converted to T; a NULL gives default(T).</summary>
        public static IEnumerable<T> GetCol<T>(this IEnumerable<DataRow> rows, int col)
        {
            foreach (DataRow row in rows)
            {
                object v = row[col];
                if (v == null || v is DBNull)
                {
                    yield return default(T);
                }
                else if (v is T)
                {
                    yield return (T)v;
                }
                else
                {
                    Type t = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
                    yield return (T)Convert.ChangeType(v, t);
                }
            }
        }
    }
}
