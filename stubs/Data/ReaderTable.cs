// Stand-in helper (no outside counterpart): copies what a DbDataReader returns into a DataTable the way an
// ADO recordset presents it - every column kept, duplicate names allowed (the DataColumn gets a unique
// ColumnName, the name as the server gave it is kept in Caption), no constraints taken from the schema.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace DataStubs
{
    internal static class ReaderTable
    {
        /// <summary>Reads the current result of the reader into a new DataTable.</summary>
        public static DataTable Read(DbDataReader reader)
        {
            var table = new DataTable();
            int n = reader.FieldCount;
            var rows = new List<object[]>();
            while (reader.Read())
            {
                var values = new object[n];
                reader.GetValues(values);
                rows.Add(values);
            }
            var used = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < n; i++)
            {
                string name = reader.GetName(i);
                if (string.IsNullOrEmpty(name)) name = "F" + (i + 1);
                string unique = name;
                for (int k = 1; used.Contains(unique); k++) unique = name + k;
                used.Add(unique);
                var col = new DataColumn(unique, ColumnType(reader, rows, i)) { Caption = name };
                table.Columns.Add(col);
            }
            table.BeginLoadData();
            foreach (var values in rows) table.Rows.Add(values);
            table.EndLoadData();
            table.AcceptChanges();
            return table;
        }

        // The reader's declared type when every value fits it; SQLite, being dynamically typed, may mix
        // types in one column, which then becomes an object column.
        static Type ColumnType(DbDataReader reader, List<object[]> rows, int i)
        {
            Type declared = null;
            try { declared = reader.GetFieldType(i); } catch (Exception) { }
            Type seen = null;
            bool mixed = false;
            foreach (var r in rows)
            {
                object v = r[i];
                if (v == null || v is DBNull) continue;
                Type t = v.GetType();
                if (seen == null) seen = t;
                else if (seen != t) { mixed = true; break; }
            }
            if (mixed) return typeof(object);
            if (seen == null) return declared ?? typeof(object);
            return seen;
        }
    }
}
