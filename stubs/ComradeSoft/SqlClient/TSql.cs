// Stand-in for the maker's SQL library: the part that lets the project's T-SQL run on SQLite.
// It splits a T-SQL batch into statements and rewrites only the forms the project sends:
// WITH(NOLOCK) and dbo. dropped, #temp names as TEMP tables, N'..', ISNULL, '+' as the
// registered function TSQL_ADD (adds numbers, joins strings), TOP n as LIMIT n, SELECT .. INTO t as CREATE TABLE t AS SELECT,
// UPDATE/DELETE with a FROM clause, dbo.fn_GetOptionValue as a subquery; DECLARE and EXEC are
// left to SQLHelper.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ComradeSoft.SqlClient
{
    internal enum TK { Word, Str, Num, Param, Temp, Quoted, Sym }

    internal sealed class Tok
    {
        public TK K;
        public string T;
        public Tok(TK k, string t) { K = k; T = t; }

        public bool Is(string word) => (K == TK.Word && string.Equals(T, word, StringComparison.OrdinalIgnoreCase)) || (K == TK.Sym && T == word);

        /// <summary>An identifier without its quotes, for comparing names.</summary>
        public string Name => K == TK.Quoted ? T.Substring(1, T.Length - 2) : T;

        public override string ToString() => K == TK.Temp ? "\"" + T + "\"" : T;
    }

    internal enum StmtKind { Sql, Declare, Exec, SelectInto }

    internal sealed class Stmt
    {
        public StmtKind Kind;
        public List<Tok> Toks;
        public string Text;
        /// <summary>SELECT .. INTO: the new table and whether it is a #temp table; Text is the SELECT.</summary>
        public string Into;
        public bool Temp;
    }

    internal static class TSql
    {
        static readonly HashSet<string> Starters = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "SELECT", "INSERT", "UPDATE", "DELETE", "DECLARE", "EXEC", "EXECUTE", "CREATE", "DROP", "TRUNCATE", "ALTER" };
        static readonly HashSet<string> Hints = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "NOLOCK", "READUNCOMMITTED", "ROWLOCK", "UPDLOCK", "HOLDLOCK", "READPAST", "NOWAIT", "TABLOCK", "TABLOCKX", "PAGLOCK", "XLOCK" };
        static readonly HashSet<string> NotAlias = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "ON", "JOIN", "LEFT", "RIGHT", "INNER", "OUTER", "CROSS", "FULL", "WHERE", "GROUP", "ORDER", "UNION", "HAVING", "SET", "FROM" };

        /// <summary>The batch as statements, each rewritten for SQLite.</summary>
        public static List<Stmt> Parse(string sql)
        {
            var toks = Prepare(Lex(sql ?? ""));
            var list = new List<Stmt>();
            foreach (var part in Split(toks))
            {
                var st = new Stmt { Toks = part };
                if (part[0].Is("DECLARE")) st.Kind = StmtKind.Declare;
                else if (part[0].Is("EXEC") || part[0].Is("EXECUTE")) st.Kind = StmtKind.Exec;
                else
                {
                    var t = Rewrite(part);
                    int into = t[0].Is("SELECT") ? Find(t, "INTO", 1) : -1;
                    if (into > 0)
                    {
                        st.Kind = StmtKind.SelectInto;
                        st.Into = t[into + 1].ToString();
                        st.Temp = t[into + 1].K == TK.Temp;
                        t.RemoveRange(into, 2);
                    }
                    st.Text = Join(t);
                }
                list.Add(st);
            }
            return list;
        }

        public static string Join(IEnumerable<Tok> toks) => string.Join(" ", toks.Select(t => t.ToString()));

        static bool IdChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '$';

        public static List<Tok> Lex(string s)
        {
            var r = new List<Tok>();
            int i = 0, n = s.Length;
            while (i < n)
            {
                char c = s[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; continue; }
                if (c == '/' && i + 1 < n && s[i + 1] == '*') { int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal); i = e < 0 ? n : e + 2; continue; }
                if ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\'') { i++; continue; }
                if (c == '\'')
                {
                    int j = i + 1;
                    while (j < n && !(s[j] == '\'' && (j + 1 >= n || s[j + 1] != '\''))) j += s[j] == '\'' ? 2 : 1;
                    r.Add(new Tok(TK.Str, s.Substring(i, Math.Min(j + 1, n) - i)));
                    i = j + 1;
                    continue;
                }
                if (c == '[' || c == '"')
                {
                    int j = s.IndexOf(c == '[' ? ']' : '"', i + 1);
                    if (j < 0) j = n - 1;
                    r.Add(new Tok(TK.Quoted, s.Substring(i, j + 1 - i)));
                    i = j + 1;
                    continue;
                }
                if (c == '@' || c == '#')
                {
                    int j = i + 1;
                    while (j < n && (s[j] == c || IdChar(s[j]))) j++;
                    r.Add(new Tok(c == '@' ? TK.Param : TK.Temp, s.Substring(i, j - i)));
                    i = j;
                    continue;
                }
                if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
                {
                    int j = i;
                    while (j < n && (char.IsDigit(s[j]) || s[j] == '.')) j++;
                    r.Add(new Tok(TK.Num, s.Substring(i, j - i)));
                    i = j;
                    continue;
                }
                if (IdChar(c))
                {
                    int j = i;
                    while (j < n && IdChar(s[j])) j++;
                    r.Add(new Tok(TK.Word, s.Substring(i, j - i)));
                    i = j;
                    continue;
                }
                if (i + 1 < n && Array.IndexOf(new[] { "<>", "<=", ">=", "!=", "||", "!<", "!>", "==" }, s.Substring(i, 2)) >= 0)
                {
                    r.Add(new Tok(TK.Sym, s.Substring(i, 2)));
                    i += 2;
                    continue;
                }
                r.Add(new Tok(TK.Sym, c.ToString()));
                i++;
            }
            return r;
        }

        static int Close(List<Tok> t, int open)
        {
            int d = 0;
            for (int i = open; i < t.Count; i++)
            {
                if (t[i].Is("(")) d++;
                else if (t[i].Is(")") && --d == 0) return i;
            }
            return t.Count - 1;
        }

        /// <summary>Rewrites that don't depend on the statement: hints, dbo., ISNULL, '+', the option function.</summary>
        static List<Tok> Prepare(List<Tok> t)
        {
            var r = new List<Tok>();
            for (int i = 0; i < t.Count; i++)
            {
                var k = t[i];
                if (k.Is("WITH") && i + 2 < t.Count && t[i + 1].Is("(") && Hints.Contains(t[i + 2].T)) { i = Close(t, i + 1); continue; }
                if (k.Is("(") && i + 2 < t.Count && Hints.Contains(t[i + 1].T) && t[i + 2].Is(")")) { i += 2; continue; }
                if ((k.K == TK.Word || k.K == TK.Quoted) && k.Name.Equals("dbo", StringComparison.OrdinalIgnoreCase) && i + 1 < t.Count && t[i + 1].Is(".")) { i++; continue; }
                if (k.Is("ISNULL") && i + 1 < t.Count && t[i + 1].Is("(")) { r.Add(new Tok(TK.Word, "IFNULL")); continue; }
                if (k.Is("fn_GetOptionValue") && i + 1 < t.Count && t[i + 1].Is("("))
                {
                    int end = Close(t, i + 1);
                    var args = SplitComma(t.GetRange(i + 2, end - i - 2));
                    r.AddRange(OptionValue(args[0], args.Count > 1 ? args[1] : new List<Tok> { new Tok(TK.Num, "0") }));
                    i = end;
                    continue;
                }
                r.Add(k);
            }
            return r;
        }

        /// <summary>dbo.fn_GetOptionValue(name, branch): the option row of the branch, else of its nearest
        /// parent branch (EntBranch.ParentId), else the row of BranchId 0.</summary>
        static List<Tok> OptionValue(List<Tok> name, List<Tok> branch)
        {
            var r = Lex("(WITH RECURSIVE __b(Id, Lv) AS (SELECT CAST(");
            r.AddRange(branch);
            r.AddRange(Lex(" AS INTEGER), 0 UNION ALL SELECT E.ParentId, __b.Lv + 1 FROM EntBranch E JOIN __b ON E.BranchId = __b.Id WHERE E.ParentId IS NOT NULL AND __b.Lv < 20)"
                + " SELECT O.Data FROM ErpOptions O JOIN (SELECT Id, Lv FROM __b UNION ALL SELECT 0, 99) L ON O.BranchId = L.Id WHERE O.Name = "));
            r.AddRange(name);
            r.AddRange(Lex(" ORDER BY L.Lv LIMIT 1)"));
            return r;
        }

        static List<List<Tok>> SplitComma(List<Tok> t)
        {
            var parts = new List<List<Tok>> { new List<Tok>() };
            int d = 0;
            foreach (var k in t)
            {
                if (k.Is("(")) d++;
                else if (k.Is(")")) d--;
                if (d == 0 && k.Is(",")) { parts.Add(new List<Tok>()); continue; }
                parts[parts.Count - 1].Add(k);
            }
            return parts;
        }

        /// <summary>Splits a batch where T-SQL starts a new statement: at ';' or at a statement keyword
        /// outside parentheses (SELECT after UNION or inside INSERT .. SELECT stays).</summary>
        static List<List<Tok>> Split(List<Tok> t)
        {
            var r = new List<List<Tok>>();
            var cur = new List<Tok>();
            int d = 0;
            bool insertOpen = false;
            for (int i = 0; i < t.Count; i++)
            {
                var k = t[i];
                if (k.Is("(")) d++;
                else if (k.Is(")")) d--;
                if (d == 0 && k.Is(";"))
                {
                    if (cur.Count > 0) r.Add(cur);
                    cur = new List<Tok>();
                    continue;
                }
                if (d == 0 && k.K == TK.Word && Starters.Contains(k.T) && cur.Count > 0)
                {
                    var prev = cur[cur.Count - 1];
                    bool keep = k.Is("SELECT") && (prev.Is("UNION") || prev.Is("ALL") || prev.Is("EXCEPT") || prev.Is("INTERSECT") || insertOpen || cur[0].Is("CREATE"));
                    if (!keep)
                    {
                        r.Add(cur);
                        cur = new List<Tok>();
                    }
                }
                if (cur.Count == 0) insertOpen = k.Is("INSERT");
                else if (d == 0 && (k.Is("SELECT") || k.Is("VALUES"))) insertOpen = false;
                cur.Add(k);
            }
            if (cur.Count > 0) r.Add(cur);
            return r;
        }

        static List<Tok> Rewrite(List<Tok> t)
        {
            t = Alias(Plus(Top(t)));
            if (t[0].Is("UPDATE")) return Update(t);
            if (t[0].Is("DELETE") && t.Count > 2 && !t[1].Is("FROM")) return Delete(t);
            if (t[0].Is("INSERT"))
            {
                // INSERT INTO t (cols) (SELECT ..): SQLite takes the SELECT without its parentheses.
                int open = 1;
                while (open < t.Count && !(t[open].Is("(") && open + 1 < t.Count && t[open + 1].Is("SELECT") && (t[open - 1].Is(")") || Ident(t[open - 1]) && !t[open - 1].Is("EXISTS") && !t[open - 1].Is("IN") && !Lower.Contains(t[open - 1].T))))
                    open = t[open].Is("(") ? Close(t, open) + 1 : open + 1;
                if (open < t.Count && Close(t, open) == t.Count - 1)
                {
                    t.RemoveAt(t.Count - 1);
                    t.RemoveAt(open);
                }
            }
            return t;
        }

        /// <summary>SELECT [DISTINCT] TOP n / TOP (n) .. as .. LIMIT n at the end of that SELECT.</summary>
        static List<Tok> Top(List<Tok> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].Is("SELECT")) continue;
                int j = i + 1;
                if (j < t.Count && (t[j].Is("DISTINCT") || t[j].Is("ALL"))) j++;
                if (j >= t.Count || !t[j].Is("TOP")) continue;
                List<Tok> n;
                int after;
                if (t[j + 1].Is("(")) { int e = Close(t, j + 1); n = t.GetRange(j + 2, e - j - 2); after = e + 1; }
                else { n = new List<Tok> { t[j + 1] }; after = j + 2; }
                t.RemoveRange(j, after - j);
                int d = 0, end = t.Count;
                for (int x = j; x < t.Count; x++)
                {
                    if (t[x].Is("(")) d++;
                    else if (t[x].Is(")") && --d < 0) { end = x; break; }
                }
                var lim = new List<Tok> { new Tok(TK.Word, "LIMIT") };
                lim.AddRange(n);
                t.InsertRange(end, lim);
            }
            return t;
        }

        static readonly HashSet<string> Lower = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "SELECT", "WHEN", "THEN", "ELSE", "AND", "OR", "NOT", "SET", "WHERE", "ON", "LIKE", "BY", "HAVING", "DISTINCT", "BETWEEN", "IS", "CASE", "ALL" };
        static readonly string[] Compare = { "(", ",", "=", "<>", "<", ">", "<=", ">=", "!=" };

        static bool Ident(Tok k) => k.K == TK.Word || k.K == TK.Quoted || k.K == TK.Temp;

        static int Open(List<Tok> t, int close)
        {
            int d = 0;
            for (int i = close; i >= 0; i--)
            {
                if (t[i].Is(")")) d++;
                else if (t[i].Is("(") && --d == 0) return i;
            }
            return -1;
        }

        static int CaseEnd(List<Tok> t, int i, int step)
        {
            int d = 0;
            for (; i >= 0 && i < t.Count; i += step)
            {
                if (t[i].Is(step > 0 ? "CASE" : "END")) d++;
                else if (t[i].Is(step > 0 ? "END" : "CASE") && --d == 0) return i;
            }
            return -1;
        }

        static int OperandStart(List<Tok> t, int j)
        {
            if (j < 0) return -1;
            if (t[j].Is(")"))
            {
                int o = Open(t, j);
                return o > 0 && t[o - 1].K == TK.Word && !Lower.Contains(t[o - 1].T) && !t[o - 1].Is("IN") && !t[o - 1].Is("EXISTS") ? o - 1 : o;
            }
            if (t[j].Is("END")) return CaseEnd(t, j, -1);
            if (t[j].K == TK.Str || t[j].K == TK.Num || t[j].K == TK.Param) return j;
            if (!Ident(t[j]) || Lower.Contains(t[j].T)) return -1;
            while (j >= 2 && t[j - 1].Is(".") && Ident(t[j - 2])) j -= 2;
            return j;
        }

        static int OperandEnd(List<Tok> t, int j)
        {
            if (j >= t.Count) return -1;
            if (t[j].Is("(")) return Close(t, j);
            if (t[j].Is("CASE")) return CaseEnd(t, j, 1);
            if (t[j].K == TK.Str || t[j].K == TK.Num || t[j].K == TK.Param) return j;
            if (t[j].Is("-") && j + 1 < t.Count && t[j + 1].K == TK.Num) return j + 1;
            if (!Ident(t[j]) || Lower.Contains(t[j].T)) return -1;
            if (j + 1 < t.Count && t[j + 1].Is("(")) return Close(t, j + 1);
            while (j + 2 < t.Count && t[j + 1].Is(".") && Ident(t[j + 2])) j += 2;
            return j;
        }

        /// <summary>a + b as TSQL_ADD(a, b), where both operands can be told apart (a column, literal,
        /// parameter, call, CASE or parenthesis, with no * / % binding tighter beside them); else '+'
        /// stays, or becomes '||' next to a string literal.</summary>
        static List<Tok> Plus(List<Tok> t)
        {
            for (int i = 1; i < t.Count - 1; i++)
            {
                if (!t[i].Is("+")) continue;
                int ls = OperandStart(t, i - 1), re = OperandEnd(t, i + 1);
                bool before = ls == 0 || (ls > 0 && ((t[ls - 1].K == TK.Sym && Compare.Contains(t[ls - 1].T)) || (t[ls - 1].K == TK.Word && Lower.Contains(t[ls - 1].T))));
                bool after = re >= 0 && (re + 1 >= t.Count || !(t[re + 1].Is("*") || t[re + 1].Is("/") || t[re + 1].Is("%") || t[re + 1].Is(".")));
                if (ls < 0 || re < 0 || !before || !after)
                {
                    if (t[i - 1].K == TK.Str || t[i + 1].K == TK.Str) t[i] = new Tok(TK.Sym, "||");
                    continue;
                }
                var call = new List<Tok> { new Tok(TK.Word, "TSQL_ADD"), new Tok(TK.Sym, "(") };
                call.AddRange(t.GetRange(ls, i - ls));
                call.Add(new Tok(TK.Sym, ","));
                call.AddRange(t.GetRange(i + 1, re - i));
                call.Add(new Tok(TK.Sym, ")"));
                t.RemoveRange(ls, re - ls + 1);
                t.InsertRange(ls, call);
                i = ls + call.Count - 1;
            }
            return t;
        }

        static int Find(List<Tok> t, string word, int from, int to = -1)
        {
            int d = 0;
            if (to < 0) to = t.Count;
            for (int i = from; i < to; i++)
            {
                if (t[i].Is("(")) d++;
                else if (t[i].Is(")")) d--;
                else if (d == 0 && t[i].Is(word)) return i;
            }
            return -1;
        }

        static readonly HashSet<string> ListEnd = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "FROM", "INTO", "WHERE", "GROUP", "ORDER", "UNION", "EXCEPT", "INTERSECT", "HAVING", "LIMIT" };

        /// <summary>A select-list item that is a bare column (A.Col or Col) gets "AS Col", so the
        /// result column is named as the query spells it, as SQL Server names it.</summary>
        static List<Tok> Alias(List<Tok> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].Is("SELECT")) continue;
                int start = i + 1, d = 0;
                if (start < t.Count && (t[start].Is("DISTINCT") || t[start].Is("ALL"))) start++;
                for (int x = start; x <= t.Count; x++)
                {
                    bool end = x == t.Count || (d == 0 && (ListEnd.Contains(t[x].T) && t[x].K == TK.Word || t[x].Is(")")));
                    if (x < t.Count && t[x].Is("(")) d++;
                    else if (x < t.Count && t[x].Is(")") && d > 0) d--;
                    if (!end && !(d == 0 && t[x].Is(","))) continue;
                    int len = x - start;
                    var last = len > 0 ? t[x - 1] : null;
                    bool bare = (len == 1 || (len == 3 && t[start + 1].Is(".") && t[start].K != TK.Num))
                        && (last.K == TK.Word || last.K == TK.Quoted) && !last.Is("NULL") && !last.Is("DISTINCT");
                    if (bare)
                    {
                        t.InsertRange(x, new[] { new Tok(TK.Word, "AS"), last });
                        x += 2;
                    }
                    if (end) break;
                    start = x + 1;
                }
            }
            return t;
        }

        /// <summary>The FROM item that a T-SQL UPDATE/DELETE target names (by alias or table name):
        /// its table token and the name that qualifies its columns.</summary>
        static bool FindTarget(List<Tok> from, string target, out Tok table, out Tok reference)
        {
            table = reference = null;
            Tok byName = null, byNameRef = null;
            int d = 0;
            bool itemStart = true;
            for (int i = 0; i < from.Count; i++)
            {
                var k = from[i];
                if (k.Is("(")) { if (itemStart) { i = Close(from, i); itemStart = false; continue; } d++; }
                else if (k.Is(")")) d--;
                if (d != 0) continue;
                if (k.Is("JOIN") || k.Is(",")) { itemStart = true; continue; }
                if (!itemStart) continue;
                itemStart = false;
                int j = i;
                while (j + 2 < from.Count && from[j + 1].Is(".")) j += 2;
                var tab = from[j];
                int a = j + 1;
                if (a < from.Count && from[a].Is("AS")) a++;
                Tok alias = a < from.Count && (from[a].K == TK.Word || from[a].K == TK.Quoted) && !NotAlias.Contains(from[a].T) ? from[a] : null;
                if (alias != null && alias.Name.Equals(target, StringComparison.OrdinalIgnoreCase)) { table = tab; reference = alias; return true; }
                if (byName == null && tab.Name.Equals(target, StringComparison.OrdinalIgnoreCase)) { byName = tab; byNameRef = alias ?? tab; }
                i = alias != null ? a : j;
            }
            table = byName;
            reference = byNameRef;
            return table != null;
        }

        static Tok LastName(List<Tok> lhs) => lhs.Last(k => k.K == TK.Word || k.K == TK.Quoted || k.K == TK.Temp);

        /// <summary>UPDATE x SET .. FROM .. [WHERE ..] where x is an item of the FROM clause becomes an
        /// UPDATE of that table whose new values come from the FROM clause matched on rowid, so inner
        /// and outer joins keep their T-SQL meaning.</summary>
        static List<Tok> Update(List<Tok> t)
        {
            int iSet = Find(t, "SET", 1);
            if (iSet < 0) return t;
            int iFrom = Find(t, "FROM", iSet + 1);
            int iWhere = iFrom < 0 ? Find(t, "WHERE", iSet + 1) : Find(t, "WHERE", iFrom + 1);
            int setEnd = iFrom >= 0 ? iFrom : (iWhere >= 0 ? iWhere : t.Count);
            var cols = new List<Tok>();
            var vals = new List<List<Tok>>();
            foreach (var a in SplitComma(t.GetRange(iSet + 1, setEnd - iSet - 1)))
            {
                int eq = Find(a, "=", 0);
                cols.Add(LastName(a.GetRange(0, eq)));
                vals.Add(a.GetRange(eq + 1, a.Count - eq - 1));
            }
            var target = t.GetRange(1, iSet - 1);
            var tail = iWhere >= 0 ? t.GetRange(iWhere + 1, t.Count - iWhere - 1) : new List<Tok>();
            var r = new List<Tok>();
            if (iFrom < 0 || !FindTarget(t.GetRange(iFrom + 1, (iWhere >= 0 ? iWhere : t.Count) - iFrom - 1), LastName(target).Name, out var table, out var reference))
            {
                // A plain UPDATE, or a target outside the FROM clause: SQLite's own UPDATE .. FROM.
                r.AddRange(t.GetRange(0, iSet + 1));
                for (int i = 0; i < cols.Count; i++)
                {
                    if (i > 0) r.Add(new Tok(TK.Sym, ","));
                    r.Add(cols[i]);
                    r.Add(new Tok(TK.Sym, "="));
                    r.AddRange(vals[i]);
                }
                r.AddRange(t.Skip(setEnd));
                return r;
            }
            var from = t.GetRange(iFrom + 1, (iWhere >= 0 ? iWhere : t.Count) - iFrom - 1);
            var match = new List<Tok>(Lex("FROM"));
            match.AddRange(from);
            match.AddRange(Lex("WHERE"));
            match.Add(reference);
            match.AddRange(Lex(". rowid = __u.rowid"));
            if (tail.Count > 0)
            {
                match.AddRange(Lex("AND ("));
                match.AddRange(tail);
                match.Add(new Tok(TK.Sym, ")"));
            }
            r.Add(new Tok(TK.Word, "UPDATE"));
            r.Add(table);
            r.AddRange(Lex("AS __u SET"));
            if (cols.Count > 1) r.Add(new Tok(TK.Sym, "("));
            for (int i = 0; i < cols.Count; i++)
            {
                if (i > 0) r.Add(new Tok(TK.Sym, ","));
                r.Add(cols[i]);
            }
            if (cols.Count > 1) r.Add(new Tok(TK.Sym, ")"));
            r.AddRange(Lex("= ( SELECT"));
            for (int i = 0; i < vals.Count; i++)
            {
                if (i > 0) r.Add(new Tok(TK.Sym, ","));
                r.AddRange(vals[i]);
            }
            r.AddRange(match);
            r.AddRange(Lex(") WHERE EXISTS ( SELECT 1"));
            r.AddRange(match);
            r.Add(new Tok(TK.Sym, ")"));
            return r;
        }

        /// <summary>DELETE x FROM .. [WHERE ..] as DELETE FROM table WHERE rowid IN (SELECT x.rowid FROM .. WHERE ..).</summary>
        static List<Tok> Delete(List<Tok> t)
        {
            int iFrom = Find(t, "FROM", 1);
            if (iFrom < 0)
            {
                // DELETE t WHERE ..: FROM is optional in T-SQL.
                t.Insert(1, new Tok(TK.Word, "FROM"));
                return t;
            }
            int iWhere = Find(t, "WHERE", iFrom + 1);
            var from = t.GetRange(iFrom + 1, (iWhere >= 0 ? iWhere : t.Count) - iFrom - 1);
            if (!FindTarget(from, LastName(t.GetRange(1, iFrom - 1)).Name, out var table, out var reference)) return t;
            var r = Lex("DELETE FROM");
            r.Add(table);
            r.AddRange(Lex("WHERE rowid IN ( SELECT"));
            r.Add(reference);
            r.AddRange(Lex(". rowid FROM"));
            r.AddRange(t.Skip(iFrom + 1));
            r.Add(new Tok(TK.Sym, ")"));
            return r;
        }
    }
}
