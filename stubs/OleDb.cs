// Stand-in for System.Data.OleDb's Jet provider (Mono has no OleDb): the members the program
// calls, over SQLite files through Mono.Data.Sqlite. "Data Source=x.mdb" names a SQLite file.
using System.Collections.Generic;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public static class OleDbSchemaGuid
    {
        public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
    }

    public class OleDbConnection
    {
        internal SqliteConnection sq;

        public OleDbConnection(string connStr)
        {
            DbConnectionStringBuilder b = new DbConnectionStringBuilder();
            b.ConnectionString = connStr;
            string path = b["Data Source"].ToString().Replace('\\', '/');
            sq = new SqliteConnection("Data Source=" + path + ";Version=3;FailIfMissing=True");
        }

        public void Open() { sq.Open(); }

        public void Close() { sq.Close(); }

        /// <summary>
        /// The schema GUID and restrictions are ignored here and only four columns come back,
        /// whereas OleDb filters rows by the restrictions and returns further columns such as
        /// DESCRIPTION.
        /// </summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            DataTable t = new DataTable("Tables");
            t.Columns.Add("TABLE_CATALOG");
            t.Columns.Add("TABLE_SCHEMA");
            t.Columns.Add("TABLE_NAME");
            t.Columns.Add("TABLE_TYPE");
            SqliteCommand c = new SqliteCommand("select name from sqlite_master where type = 'table' and name not like 'sqlite\\_%' escape '\\' order by name", sq);
            using (SqliteDataReader r = c.ExecuteReader())
                while (r.Read())
                    t.Rows.Add(null, null, r.GetString(0), "TABLE");
            return t;
        }
    }

    public class OleDbParameterCollection
    {
        internal List<object> values = new List<object>();

        public void AddWithValue(string name, object value) { values.Add(value); }
    }

    public class OleDbCommand
    {
        string sql;
        OleDbConnection conn;
        public OleDbParameterCollection Parameters = new OleDbParameterCollection();

        public OleDbCommand(string sql, OleDbConnection conn)
        {
            this.sql = sql;
            this.conn = conn;
        }

        SqliteCommand make()
        {
            // Jet's "select ... into T from S" is SQLite's "create table T as select ... from S"
            string s = Regex.Replace(sql, @"^\s*select\s+(.*?)\s+into\s+(\S+)\s+from\s",
                "create table $2 as select $1 from ", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            SqliteCommand c = new SqliteCommand(s, conn.sq);
            foreach (object v in Parameters.values)
            {
                SqliteParameter p = new SqliteParameter();
                p.Value = v;
                c.Parameters.Add(p);
            }
            return c;
        }

        public int ExecuteNonQuery() { return make().ExecuteNonQuery(); }

        public OleDbDataReader ExecuteReader() { return new OleDbDataReader(make().ExecuteReader()); }
    }

    public class OleDbDataReader
    {
        SqliteDataReader r;

        internal OleDbDataReader(SqliteDataReader r) { this.r = r; }

        public bool Read() { return r.Read(); }

        public void Close() { r.Close(); }

        public object this[int i] { get { return r[i]; } }
    }
}
