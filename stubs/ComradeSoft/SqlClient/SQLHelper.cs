// Stand-in for the maker's SQL library (ComradeSoft.SqlClient.SQLHelper). The ERP's SQL Server
// database is stood in for by a SQLite file (Microsoft.Data.Sqlite) named by Config.ConnectionString;
// each T-SQL batch is split and rewritten by TSql, and GETDATE, ISNUMERIC and T-SQL LIKE patterns
// are registered on the connection. A helper opened by Open/TryOpen/TryTran keeps one connection,
// so #temp tables live across the calls made inside it; otherwise each call has its own.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ComradeSoft.Common;
using Microsoft.Data.Sqlite;

namespace ComradeSoft.SqlClient
{
    public class SQLHelper
    {
        SqliteConnection conn;
        SqliteTransaction tran;

        public bool IsAutoClose { get; set; } = true;

        public void Open()
        {
            if (conn == null) conn = Connect();
        }

        public void Close()
        {
            if (tran != null) { tran.Dispose(); tran = null; }
            if (conn != null) { conn.Dispose(); conn = null; }
        }

        public void BeginTransaction()
        {
            Open();
            tran = conn.BeginTransaction();
        }

        public void CommitTransaction()
        {
            tran?.Commit();
            tran = null;
        }

        public void RollbackTransaction()
        {
            tran?.Rollback();
            tran = null;
        }

        /// <summary>Runs body on one open connection, closed afterwards (reads see uncommitted rows
        /// anyway: SQLite has a single writer).</summary>
        public static void TryOpenUnCommitted(Action<SQLHelper> body)
        {
            new SQLHelper().TryOpen(body);
        }

        public void TryOpen(Action<SQLHelper> body)
        {
            bool mine = conn == null;
            Open();
            try { body(this); }
            finally { if (mine) Close(); }
        }

        /// <summary>Runs body in one transaction: committed when it returns, rolled back when it throws.</summary>
        public void TryTran(Action<SQLHelper> body)
        {
            bool mine = conn == null;
            bool outer = tran != null;
            Open();
            if (!outer) tran = conn.BeginTransaction();
            try
            {
                body(this);
                if (!outer) CommitTransaction();
            }
            catch
            {
                if (!outer) RollbackTransaction();
                throw;
            }
            finally { if (mine) Close(); }
        }

        public DataTable ExecuteDataTable(string sql, object param = null)
        {
            return Run(sql, param, out _).FirstOrDefault() ?? new DataTable();
        }

        public DataTable ExecuteDataTableUnCommitted(string sql, object param = null)
        {
            return ExecuteDataTable(sql, param);
        }

        public int ExecuteNonQuery(string sql, object param = null)
        {
            Run(sql, param, out int affected);
            return affected;
        }

        public object ExecuteScalar(string sql, object param = null)
        {
            var dt = Run(sql, param, out _).FirstOrDefault();
            return dt != null && dt.Rows.Count > 0 && dt.Columns.Count > 0 ? dt.Rows[0][0] : null;
        }

        public int ExecuteScalar_Int(string sql, object param = null) => DataConverter.ToInt(ExecuteScalar(sql, param));

        public string ExecuteScalar_String(string sql, object param = null) => DataConverter.ToString(ExecuteScalar(sql, param));

        public bool ExecuteScalar_Bool(string sql, object param = null) => DataConverter.ToBool(ExecuteScalar(sql, param));

        /// <summary>A new #temp table name, for SELECT .. INTO or a routine's @DataTable.</summary>
        public string GetTempTable()
        {
            return "#Tmp" + Guid.NewGuid().ToString("N");
        }

        /// <summary>Copies the rows of dt into a new #temp table with its columns; returns the name.</summary>
        public string DataTableToTempTable(DataTable dt)
        {
            string name = GetTempTable();
            var cols = dt.Columns.Cast<DataColumn>().ToList();
            WithConnection(c =>
            {
                Exec(c, "CREATE TEMP TABLE \"" + name + "\" (" + string.Join(", ", cols.Select(x => "[" + x.ColumnName + "] " + SqlType(x.DataType))) + ")", null);
                string insert = "INSERT INTO \"" + name + "\" VALUES (" + string.Join(", ", cols.Select((x, i) => "@p" + i)) + ")";
                foreach (DataRow row in dt.Rows)
                    Exec(c, insert, cols.Select((x, i) => new KeyValuePair<string, object>("p" + i, row[x])).ToDictionary(k => k.Key, k => k.Value));
                return 0;
            });
            return name;
        }

        /// <summary>A new #temp table with one text column Id holding the comma-separated values.</summary>
        public string CreateTmpTableByString(string values)
        {
            return CreateTmpTableByString((values ?? "").Split(',').ToList());
        }

        public string CreateTmpTableByString(List<string> values)
        {
            return WithConnection(c => CreateTmpTableOn(c, values));
        }

        internal string CreateTmpTableOn(SqliteConnection c, string values) => CreateTmpTableOn(c, (values ?? "").Split(',').ToList());

        internal string CreateTmpTableOn(SqliteConnection c, List<string> values)
        {
            string name = GetTempTable();
            Exec(c, "CREATE TEMP TABLE \"" + name + "\" (Id TEXT)", null);
            foreach (var v in (values ?? new List<string>()).Select(x => (x ?? "").Trim()).Where(x => x.Length > 0))
                Exec(c, "INSERT INTO \"" + name + "\" (Id) VALUES (@v)", new Dictionary<string, object> { ["v"] = v });
            return name;
        }

        /// <summary>Whether a table or view of that name exists (a #name among the temp tables).</summary>
        public bool CheckTable(string tableName)
        {
            var p = new Dictionary<string, object> { ["n"] = tableName };
            return WithConnection(c => Query(c, "SELECT 1 FROM sqlite_master WHERE type IN ('table','view') AND name = @n COLLATE NOCASE"
                + " UNION ALL SELECT 1 FROM sqlite_temp_master WHERE type = 'table' AND name = @n COLLATE NOCASE", p).Rows.Count > 0);
        }

        public bool CheckHasData(string table, string field, string value)
        {
            var p = new Dictionary<string, object> { ["v"] = value };
            return WithConnection(c => Query(c, "SELECT 1 FROM " + Quote(table) + " WHERE " + Quote(field) + " = @v LIMIT 1", p).Rows.Count > 0);
        }

        /// <summary>Page pageIndex (from 1) of the table ordered by orderField; total gets the row count.</summary>
        public DataTable GetPageTableList(string table, string orderField, string orderDir, int pageSize, int pageIndex, ref int total)
        {
            string from = " FROM " + Quote(table);
            string dir = string.Equals(orderDir, "DESC", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";
            int count = 0;
            var dt = WithConnection(c =>
            {
                count = DataConverter.ToInt(Query(c, "SELECT COUNT(*)" + from, null).Rows[0][0]);
                return Query(c, "SELECT *" + from + " ORDER BY " + Quote(orderField) + " " + dir + " LIMIT @size OFFSET @skip",
                    new Dictionary<string, object> { ["size"] = pageSize, ["skip"] = Math.Max(0, pageIndex - 1) * pageSize });
            });
            total = count;
            return dt;
        }

        static string Quote(string name) => name.StartsWith("#") ? "\"" + name + "\"" : "[" + name.Trim('[', ']') + "]";

        static string SqlType(Type t)
        {
            if (t == typeof(string)) return "TEXT";
            if (t == typeof(bool)) return "BIT";
            if (t == typeof(DateTime)) return "DATETIME";
            if (t == typeof(decimal) || t == typeof(double) || t == typeof(float)) return "DECIMAL";
            if (t == typeof(byte[])) return "BLOB";
            if (t.IsPrimitive) return "INTEGER";
            return "";
        }

        // ---- running SQL ----

        static SqliteConnection Connect()
        {
            string cs = Config.ConnectionString;
            var b = cs.Contains("=") ? new SqliteConnectionStringBuilder(cs) : new SqliteConnectionStringBuilder { DataSource = cs };
            b.Pooling = false;
            var c = new SqliteConnection(b.ToString());
            c.Open();
            // GETDATE here returns the local time as text in the form yyyy-MM-dd HH:mm:ss.fff,
            // whereas SQL Server's GETDATE returns a datetime value. Columns filled from it
            // therefore hold text, and they compare and sort as strings.
            c.CreateFunction("GETDATE", () => Now());
            // A lone currency sign such as '$' gives 0 here, because the invariant culture's
            // currency symbol is not '$'. SQL Server's ISNUMERIC gives 1 for it. Exponent forms
            // such as '1e5' give 1 in both.
            c.CreateFunction("ISNUMERIC", (object v) => v is long || v is double || decimal.TryParse(Convert.ToString(v, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out _) ? 1 : 0);
            c.CreateFunction("like", (string pattern, string value) => pattern == null || value == null ? null : (object)Like(value, pattern));
            c.CreateFunction("TSQL_ADD", (object a, object b) => Add(a, b));
            return c;
        }

        /// <summary>T-SQL '+': NULL if either side is NULL, two strings joined, else numbers added.</summary>
        static object Add(object a, object b)
        {
            if (a == null || a is DBNull || b == null || b is DBNull) return null;
            if (a is string sa && b is string sb) return sa + sb;
            if (a is string || b is string)
            {
                string xa = Convert.ToString(a, CultureInfo.InvariantCulture), xb = Convert.ToString(b, CultureInfo.InvariantCulture);
                if (long.TryParse(xa, NumberStyles.Integer, CultureInfo.InvariantCulture, out var ia) && long.TryParse(xb, NumberStyles.Integer, CultureInfo.InvariantCulture, out var ib)) return ia + ib;
            }
            // When one side is text, SQL Server converts it to the number's type and raises a
            // conversion error if that fails. Here, '1.5' + 1 skips the long branch, passes both
            // double parses and gives 2.5.
            if (a is long la && b is long lb) return la + lb;
            if (double.TryParse(Convert.ToString(a, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out var da)
                && double.TryParse(Convert.ToString(b, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out var db))
                return da + db;
            // Values that fail every numeric parse are joined as text, so 'abc' + 1 gives 'abc1'
            // here, where SQL Server raises a conversion error.
            return Convert.ToString(a, CultureInfo.InvariantCulture) + Convert.ToString(b, CultureInfo.InvariantCulture);
        }

        internal static string Now() => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");

        /// <summary>T-SQL LIKE: % and _ wildcards, [abc] / [^abc] character sets, case-insensitive.</summary>
        static bool Like(string value, string pattern)
        {
            var sb = new StringBuilder("^");
            for (int i = 0; i < pattern.Length; i++)
            {
                char ch = pattern[i];
                int close = ch == '[' ? pattern.IndexOf(']', i + 2) : -1;
                if (ch == '%') sb.Append(".*");
                else if (ch == '_') sb.Append('.');
                else if (close > 0)
                {
                    string set = pattern.Substring(i + 1, close - i - 1);
                    bool neg = set.StartsWith("^");
                    sb.Append(neg ? "[^" : "[").Append(Regex.Escape(neg ? set.Substring(1) : set).Replace("]", "\\]")).Append(']');
                    i = close;
                }
                else sb.Append(Regex.Escape(ch.ToString()));
            }
            return Regex.IsMatch(value, sb.Append('$').ToString(), RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }

        T WithConnection<T>(Func<SqliteConnection, T> work)
        {
            if (conn == null && !IsAutoClose) conn = Connect();
            if (conn != null) return work(conn);
            using var c = Connect();
            return work(c);
        }

        /// <summary>Runs each statement of the batch; returns the result sets, in order.</summary>
        List<DataTable> Run(string sql, object param, out int affected)
        {
            var vars = Params(param);
            var stmts = TSql.Parse(sql);
            int n = 0;
            var tables = WithConnection(c =>
            {
                var result = new List<DataTable>();
                foreach (var st in stmts)
                {
                    if (st.Kind == StmtKind.Declare)
                    {
                        foreach (var k in st.Toks.Where(k => k.K == TK.Param)) vars[k.T.TrimStart('@')] = null;
                    }
                    else if (st.Kind == StmtKind.Exec) DbRoutines.Exec(this, c, st.Toks, vars);
                    else if (st.Kind == StmtKind.SelectInto) n += SelectInto(c, st, vars);
                    else
                    {
                        var dt = Query(c, st.Text, vars, out int a);
                        if (dt != null) result.Add(dt);
                        else n += a;
                    }
                }
                return result;
            });
            affected = n;
            return tables;
        }

        /// <summary>SELECT .. INTO t: t is created with the result's columns and their declared types
        /// (so BIT, DATETIME and DECIMAL columns keep them), then filled.</summary>
        int SelectInto(SqliteConnection c, Stmt st, Dictionary<string, object> vars)
        {
            var cols = new List<string>();
            using (var cmd = Command(c, "SELECT * FROM (" + st.Text + ") LIMIT 0", vars))
            using (var reader = cmd.ExecuteReader())
            {
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    string type;
                    try { type = reader.GetDataTypeName(i); }
                    catch (Exception ex) when (ex is InvalidOperationException || ex is SqliteException) { type = ""; }
                    cols.Add("\"" + reader.GetName(i) + "\" " + (type == "BLOB" ? "" : type));
                }
            }
            Exec(c, "CREATE " + (st.Temp ? "TEMP " : "") + "TABLE " + st.Into + " (" + string.Join(", ", cols) + ")", null);
            Query(c, "INSERT INTO " + st.Into + " " + st.Text, vars, out int n);
            return n;
        }

        internal static Dictionary<string, object> Params(object param)
        {
            var d = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            if (param == null) return d;
            if (param is IEnumerable<KeyValuePair<string, object>> pairs)
            {
                foreach (var kv in pairs) d[kv.Key.TrimStart('@')] = kv.Value;
                return d;
            }
            foreach (var p in param.GetType().GetProperties())
                if (p.GetIndexParameters().Length == 0) d[p.Name.TrimStart('@')] = p.GetValue(param);
            return d;
        }

        internal void Exec(SqliteConnection c, string sql, Dictionary<string, object> vars) => Query(c, sql, vars, out _);

        internal DataTable Query(SqliteConnection c, string sql, Dictionary<string, object> vars) => Query(c, sql, vars, out _) ?? new DataTable();

        /// <summary>One SQLite statement; a DataTable when it yields columns, else null with the rows changed.</summary>
        internal DataTable Query(SqliteConnection c, string sql, Dictionary<string, object> vars, out int affected)
        {
            using var cmd = Command(c, sql, vars);
            using var reader = cmd.ExecuteReader();
            if (reader.FieldCount == 0)
            {
                affected = Math.Max(0, reader.RecordsAffected);
                return null;
            }
            affected = 0;
            return ReadTable(reader);
        }

        SqliteCommand Command(SqliteConnection c, string sql, Dictionary<string, object> vars)
        {
            var cmd = c.CreateCommand();
            cmd.CommandText = sql;
            if (tran != null && c == conn) cmd.Transaction = tran;
            foreach (Match m in Regex.Matches(sql, @"(?<![\w@])@(\w+)|'(?:[^']|'')*'|""[^""]*""|\[[^\]]*\]"))
            {
                if (!m.Groups[1].Success) continue;
                string name = m.Groups[1].Value;
                if (cmd.Parameters.Contains("@" + name)) continue;
                if (vars == null || !vars.TryGetValue(name, out var v)) throw new InvalidOperationException("Must declare the scalar variable \"@" + name + "\".");
                cmd.Parameters.AddWithValue("@" + name, DbValue(v));
            }
            return cmd;
        }

        internal static object DbValue(object v)
        {
            switch (v)
            {
                case null: return DBNull.Value;
                // Dates are sent as text and decimals as double, where SQL Server parameters would
                // keep their datetime and decimal types. A decimal with more than about 15
                // significant digits therefore reaches the database rounded.
                case DateTime d: return d.ToString("yyyy-MM-dd HH:mm:ss.fff");
                case decimal m: return (double)m;
                case Guid g: return g.ToString();
                case Enum e: return Convert.ToInt64(e);
                case char ch: return ch.ToString();
                default: return v;
            }
        }

        /// <summary>The reader's rows as a DataTable; a column's .NET type follows its declared SQL
        /// type (BIT bool, DATETIME DateTime, DECIMAL/NUMERIC decimal, INT long, CHAR string) or else
        /// its values; a column whose values don't fit is typed object.</summary>
        static DataTable ReadTable(SqliteDataReader reader)
        {
            int n = reader.FieldCount;
            var declared = new string[n];
            for (int i = 0; i < n; i++)
            {
                try { declared[i] = reader.GetDataTypeName(i); }
                catch (InvalidOperationException) { declared[i] = ""; }
            }
            var rows = new List<object[]>();
            while (reader.Read())
            {
                var values = new object[n];
                reader.GetValues(values);
                rows.Add(values);
            }
            var dt = new DataTable();
            for (int i = 0; i < n; i++)
            {
                string name = reader.GetName(i);
                if (string.IsNullOrEmpty(name)) name = "Column" + (i + 1);
                string unique = name;
                for (int k = 1; dt.Columns.Contains(unique); k++) unique = name + k;
                Type type = ColumnType(declared[i], rows.Select(r => r[i]));
                var converted = new object[rows.Count];
                try
                {
                    for (int r = 0; r < rows.Count; r++) converted[r] = Strict(rows[r][i], type);
                }
                catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
                {
                    type = typeof(object);
                }
                dt.Columns.Add(unique, type);
                if (type != typeof(object))
                    for (int r = 0; r < rows.Count; r++) rows[r][i] = converted[r];
            }
            dt.BeginLoadData();
            foreach (var r in rows) dt.Rows.Add(r);
            dt.EndLoadData();
            dt.AcceptChanges();
            return dt;
        }

        static object Strict(object v, Type type)
        {
            if (v is DBNull || type == typeof(object) || type.IsInstanceOfType(v)) return v;
            if (type == typeof(string)) return v is byte[]? throw new InvalidCastException() : DataConverter.ToString(v);
            if (type == typeof(DateTime)) return DataConverter.ToDate(v) ?? throw new FormatException();
            if (v is string s && !decimal.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out _)) throw new FormatException();
            if (type == typeof(long) && v is double d && d != Math.Floor(d)) throw new FormatException();
            return ExtensionHelper.ChangeType(v, type);
        }

        static Type ColumnType(string declared, IEnumerable<object> values)
        {
            string d = (declared ?? "").ToUpperInvariant();
            if (d == "BIT" || d.StartsWith("BOOL")) return typeof(bool);
            if (d.StartsWith("DATE") || d == "SMALLDATETIME") return typeof(DateTime);
            if (d.StartsWith("DECIMAL") || d.StartsWith("NUMERIC") || d.Contains("MONEY") || d == "REAL" || d == "FLOAT" || d == "DOUBLE") return typeof(decimal);
            if (d.Contains("INT") && d != "INTEGER") return typeof(long);
            if (d.Contains("CHAR")) return typeof(string);
            // INTEGER, TEXT, BLOB, NUM or nothing: SQLite's own names, also given for expressions, so the values decide.
            var kinds = values.Where(v => !(v is DBNull)).Select(v => v.GetType()).Distinct().ToList();
            if (kinds.Count == 0) return d == "INTEGER" ? typeof(long) : d == "NUM" ? typeof(decimal) : typeof(string);
            if (kinds.All(k => k == typeof(long))) return typeof(long);
            if (kinds.All(k => k == typeof(long) || k == typeof(double))) return typeof(decimal);
            if (kinds.All(k => k == typeof(string))) return typeof(string);
            if (kinds.All(k => k == typeof(byte[]))) return typeof(byte[]);
            return typeof(object);
        }
    }
}
