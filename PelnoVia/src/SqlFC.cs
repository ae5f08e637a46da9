using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace PelnoVia
{
    /// <summary>
    /// SQL Server helper used by SqlFAdd: runs a statement with parameters on the add-in's SQL Server connection
    /// (Pblc.SqlCnnStr: the saved connection or the DataSource settings).
    /// </summary>
    internal static class SqlFC
    {
        /// <summary>The first column of the result, as text (NULL gives null).</summary>
        public static List<string> QueryList(string sql, params SqlParameter[] parameters)
        {
            List<string> list = new List<string>();
            using (SqlConnection c = new SqlConnection(Pblc.SqlCnnStr("")))
            using (SqlCommand cmd = Command(sql, c, parameters))
            {
                c.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        list.Add(reader.IsDBNull(0) ? null : Convert.ToString(reader.GetValue(0)));
                    }
                }
            }
            return list;
        }

        /// <summary>The result as a table; names[i] (with or without "@") takes values[i].</summary>
        public static DataTable QueryDataTable(string sql, object[] names, object[] values)
        {
            names = names ?? new object[0];
            values = values ?? new object[0];
            if (names.Length != values.Length) throw new ArgumentException("参数名与参数值的个数不一致");
            SqlParameter[] parameters = new SqlParameter[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                string name = Convert.ToString(names[i]);
                parameters[i] = new SqlParameter(name.StartsWith("@") ? name : "@" + name, values[i] ?? DBNull.Value);
            }
            DataTable dt = new DataTable();
            using (SqlConnection c = new SqlConnection(Pblc.SqlCnnStr("")))
            using (SqlCommand cmd = Command(sql, c, parameters))
            using (SqlDataAdapter da = new SqlDataAdapter(cmd))
            {
                da.Fill(dt);
            }
            return dt;
        }

        /// <summary>Runs one or more statements (one batch, in a transaction); the rows affected.</summary>
        public static int MutilSql(string sql, params SqlParameter[] parameters)
        {
            using (SqlConnection c = new SqlConnection(Pblc.SqlCnnStr("")))
            {
                c.Open();
                using (SqlTransaction tran = c.BeginTransaction())
                using (SqlCommand cmd = Command(sql, c, parameters))
                {
                    cmd.Transaction = tran;
                    int n = cmd.ExecuteNonQuery();
                    tran.Commit();
                    return n;
                }
            }
        }

        /// <summary>The first column of the first row (null when there is no row).</summary>
        public static object QueryScalar(string sql, params SqlParameter[] parameters)
        {
            using (SqlConnection c = new SqlConnection(Pblc.SqlCnnStr("")))
            using (SqlCommand cmd = Command(sql, c, parameters))
            {
                c.Open();
                return cmd.ExecuteScalar();
            }
        }

        private static SqlCommand Command(string sql, SqlConnection c, SqlParameter[] parameters)
        {
            SqlCommand cmd = new SqlCommand(sql, c) { CommandTimeout = PblcVar.commandTimeout };
            if (parameters != null)
            {
                foreach (SqlParameter p in parameters)
                {
                    // A parameter object belongs to one command; a copy lets callers pass the same one twice
                    // (SqlFAdd.AllRows does).
                    cmd.Parameters.Add(((ICloneable)p).Clone());
                }
            }
            return cmd;
        }
    }
}
