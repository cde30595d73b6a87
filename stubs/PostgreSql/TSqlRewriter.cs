// Stand-in for SQL Server's T-SQL dialect: rewrites the text of every command (EF6's generated SQL and
// the product's raw T-SQL) into PostgreSQL in one literal-aware pass over its tokens.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Infrastructure.Interception;
using System.Linq;
using System.Text;
using Npgsql;
using NpgsqlTypes;

namespace PostgreSqlStandIn
{
    /// <summary>Rewrites the T-SQL of each Npgsql command just before it runs.</summary>
    public class TSqlInterceptor : DbCommandInterceptor
    {
        public override void NonQueryExecuting(DbCommand command, DbCommandInterceptionContext<int> interceptionContext) { Fix(command); }
        public override void ReaderExecuting(DbCommand command, DbCommandInterceptionContext<DbDataReader> interceptionContext) { Fix(command); }
        public override void ScalarExecuting(DbCommand command, DbCommandInterceptionContext<object> interceptionContext) { Fix(command); }

        private static void Fix(DbCommand command)
        {
            var npgsql = command as NpgsqlCommand;
            if (npgsql == null || string.IsNullOrEmpty(command.CommandText)) return;
            // An untyped NULL parameter is fine for SQL Server but PostgreSQL may not infer its type
            // ("@p0 IS NULL"): such parameters become the literal NULL.
            var nulls = npgsql.Parameters.Where(p => (p.Value == null || p.Value is DBNull) && p.NpgsqlDbType == NpgsqlDbType.Unknown
                                                     && p.Direction == ParameterDirection.Input && !string.IsNullOrEmpty(p.ParameterName)).ToList();
            command.CommandText = TSqlRewriter.Rewrite(command.CommandText,
                new HashSet<string>(nulls.Select(p => p.ParameterName.StartsWith("@") ? p.ParameterName : "@" + p.ParameterName), StringComparer.OrdinalIgnoreCase));
            foreach (var p in nulls) npgsql.Parameters.Remove(p);
            foreach (DbParameter p in command.Parameters)      // datetime2 ignores DateTime.Kind; timestamp refuses UTC
                if (p.Value is DateTime d && d.Kind == DateTimeKind.Utc) p.Value = DateTime.SpecifyKind(d, DateTimeKind.Unspecified);
        }
    }

    /// <summary>
    /// T-SQL to PostgreSQL: [x] -> "x" (lower case; "x" is kept); N'..' -> '..' (literals copied untouched);
    /// TOP n -> LIMIT n at the end of that SELECT; convert(datetime2, '..', 121) -> CAST('..' AS timestamp);
    /// INSERT/DELETE without INTO/FROM; EF's "SELECT [Id] ... WHERE @@ROWCOUNT > 0 AND [Id] = scope_identity()"
    /// -> RETURNING; SQL Server type names in CAST; COUNT/SUM keep T-SQL result types;
    /// CROSS/OUTER APPLY -> JOIN LATERAL; LIKE -> ILIKE (no case, as SQL Server's collation). Running it twice changes nothing more.
    /// </summary>
    public static class TSqlRewriter
    {
        private enum K { Space, Word, Number, Str, Ident, Sym }

        private struct Tok
        {
            public K Kind; public string Text, Name;   // Ident: Text is PostgreSQL-quoted, Name the bare name
            public Tok(K kind, string text, string name = null) { Kind = kind; Text = text; Name = name; }
            public string Upper { get { return Kind == K.Word || Kind == K.Sym ? Text.ToUpperInvariant() : ""; } }
        }

        private static readonly Dictionary<string, string> Types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "bit", "boolean" }, { "datetime2", "timestamp" }, { "datetime", "timestamp" }, { "smalldatetime", "timestamp" },
            { "datetimeoffset", "timestamptz" }, { "uniqueidentifier", "uuid" }, { "tinyint", "smallint" },
            { "nvarchar", "varchar" }, { "varchar", "varchar" }, { "nchar", "char" }, { "ntext", "text" }, { "varbinary", "bytea" },
            { "binary", "bytea" }, { "image", "bytea" }, { "money", "numeric" }, { "smallmoney", "numeric" },
        };

        private static readonly Dictionary<string, string> Functions = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "COUNT", "dbo.tsql_count" }, { "COUNT_BIG", "pg_catalog.count" }, { "SUM", "dbo.tsql_sum" },
        };

        /// <summary>What is pending at one parenthesis depth.</summary>
        private sealed class Level
        {
            public string Limit;        // TOP count of the SELECT at this depth, to write as LIMIT at its end
            public int Select;          // output position of that SELECT
            public bool AfterSetOp;     // that SELECT follows UNION/EXCEPT/INTERSECT
            public bool Wrap;           // it is one branch of a set operation: (SELECT ... LIMIT n)
            public bool Lateral;        // this parenthesis opened an OUTER APPLY subquery

            public void Close(StringBuilder sb)
            {
                if (Limit == null) return;
                int end = sb.Length;                              // LIMIT goes before trailing white space
                while (end > Select && char.IsWhiteSpace(sb[end - 1])) end--;
                sb.Insert(end, " LIMIT " + Limit + (Wrap ? ")" : ""));
                if (Wrap) sb.Insert(Select, "(");
                Limit = null; Wrap = false;
            }
        }

        private static readonly HashSet<string> SetOps = new HashSet<string> { "UNION", "EXCEPT", "INTERSECT", "ALL" };

        /// <param name="nullParameters">Parameter names (with @) to write as the literal NULL.</param>
        public static string Rewrite(string sql, ISet<string> nullParameters = null)
        {
            List<Tok> t = Tokenize(sql);
            var sb = new StringBuilder(sql.Length + 32);
            var levels = new List<Level> { new Level() };
            Level level = levels[0];
            bool insert = false, outerApply = false, onTrue = false;
            string prev = "";                         // previous significant token, upper case
            for (int i = 0; i < t.Count; i++)
            {
                Tok k = t[i];
                if (k.Kind == K.Space) { sb.Append(k.Text); continue; }
                int nx = Next(t, i);
                string w = k.Upper, next = nx < t.Count ? t[nx].Upper : "";
                if (onTrue && w != "AS")              // after OUTER APPLY (...) [AS] alias
                {
                    onTrue = false;
                    if (k.Kind == K.Ident || k.Kind == K.Word && prev == "AS") { sb.Append(k.Text).Append(" ON true"); prev = ""; continue; }
                    sb.Append(" ON true ");
                }
                if (k.Kind == K.Sym && w == "(")
                {
                    levels.Add(level = new Level { Lateral = outerApply }); outerApply = false; sb.Append('(');
                }
                else if (k.Kind == K.Sym && w == ")" && levels.Count > 1)
                {
                    level.Close(sb); onTrue = level.Lateral;
                    levels.RemoveAt(levels.Count - 1); level = levels[levels.Count - 1];
                    sb.Append(')');
                }
                else if (k.Kind == K.Sym && w == ";")
                {
                    level.Close(sb); insert = false; sb.Append(';');
                }
                else if (k.Kind == K.Word && nullParameters != null && nullParameters.Contains(k.Text))
                {
                    sb.Append("NULL");
                }
                else if (k.Kind != K.Word || prev == ".")
                {
                    sb.Append(k.Text);
                }
                else if (w == "TOP" && (prev == "SELECT" || prev == "DISTINCT") && nx < t.Count)
                {
                    int end = next == "(" ? Close(t, nx) : nx;
                    level.Limit = Text(t, next == "(" ? nx + 1 : nx, next == "(" ? end : end + 1).Trim();
                    level.Wrap = level.AfterSetOp;
                    i = end; continue;                // "TOP 5Id": the count is a Number token, Id follows
                }
                else if (w == "INSERT" || w == "DELETE")
                {
                    sb.Append(k.Text);
                    if (w == "INSERT") insert = levels.Count == 1;
                    string word = w == "INSERT" ? "INTO" : "FROM";
                    if (next != word && nx < t.Count && (t[nx].Kind == K.Ident || t[nx].Kind == K.Word)) sb.Append(' ').Append(word);
                }
                else if (w == "SELECT" && insert && levels.Count == 1 && Returning(t, i, sb, out int stop))
                {
                    i = stop - 1;                     // EF's generated-key read-back became RETURNING
                }
                else if (w == "SELECT")
                {
                    level.Select = sb.Length; level.AfterSetOp = SetOps.Contains(prev);
                    sb.Append(k.Text);
                }
                else if (SetOps.Contains(w) && w != "ALL")
                {
                    if (level.Limit != null) level.Wrap = true;   // EF: (SELECT TOP (1) .. ORDER BY .. UNION ALL SELECT TOP ..)
                    level.Close(sb);
                    sb.Append(k.Text);
                }
                else if (w == "CONVERT" && next == "(" && Convert(t, nx, sb, out int last))
                {
                    i = last;
                }
                else if (next == "(" && Functions.TryGetValue(w, out string function))
                {
                    sb.Append(function);
                }
                else if (prev == "AS" && (next == ")" || next == "(") && Types.TryGetValue(w, out string type))
                {
                    bool dropSize = next == "(" && (type == "bytea" || type.StartsWith("timestamp") ||
                                                    Text(t, nx, Close(t, nx) + 1).IndexOf("max", StringComparison.OrdinalIgnoreCase) >= 0);
                    if (dropSize) { i = Close(t, nx); if (type.EndsWith("char")) type = "text"; }
                    sb.Append(type);
                }
                else if (w == "LIKE")                 // SQL Server's usual collation compares without case
                {
                    sb.Append("ILIKE");
                }
                else if ((w == "CROSS" || w == "OUTER") && next == "APPLY")
                {
                    sb.Append(w == "CROSS" ? "CROSS JOIN LATERAL" : "LEFT JOIN LATERAL");
                    outerApply = w == "OUTER"; i = nx;
                }
                else
                {
                    sb.Append(k.Text);
                }
                prev = t[i].Upper;
            }
            level.Close(sb);
            if (onTrue) sb.Append(" ON true");
            return sb.ToString();
        }

        /// <summary>convert(datetime2, '...', 121) -> CAST('...' AS timestamp); false if the shape differs.</summary>
        private static bool Convert(List<Tok> t, int open, StringBuilder sb, out int last)
        {
            var s = new List<int>();
            for (int j = Next(t, open); j < t.Count && s.Count < 6; j = Next(t, j)) s.Add(j);
            last = s.Count == 6 ? s[5] : -1;
            if (last < 0 || t[s[0]].Kind != K.Word || t[s[1]].Text != "," || t[s[2]].Kind != K.Str
                || t[s[3]].Text != "," || t[s[4]].Kind != K.Number || t[s[5]].Text != ")") return false;
            string type;
            if (!Types.TryGetValue(t[s[0]].Text, out type)) type = t[s[0]].Text;
            sb.Append("CAST(").Append(t[s[2]].Text).Append(" AS ").Append(type).Append(')');
            return true;
        }

        /// <summary>
        /// At a depth-0 SELECT after an INSERT: if its WHERE reads @@ROWCOUNT, write RETURNING with the
        /// selected columns (aliased by their own names, as EF reads them) and stop at the statement's end.
        /// </summary>
        private static bool Returning(List<Tok> t, int select, StringBuilder sb, out int stop)
        {
            int depth = 0, from = -1;
            bool rowcount = false;
            for (stop = select; stop < t.Count; stop++)
            {
                string u = t[stop].Upper;
                if (u == "(") depth++;
                else if (u == ")") depth--;
                else if (depth == 0 && u == ";") break;
                else if (depth == 0 && u == "FROM" && from < 0) from = stop;
                else if (u == "@@ROWCOUNT") rowcount = true;
            }
            if (!rowcount || from < 0) return false;
            var columns = new List<string>();
            string column = null;
            for (int j = select + 1; j <= from; j++)
            {
                if (t[j].Kind == K.Ident) column = t[j].Name;
                else if ((t[j].Text == "," || j == from) && column != null)
                {
                    columns.Add("\"" + column.ToLowerInvariant() + "\" AS \"" + column + "\"");
                    column = null;
                }
            }
            sb.Append("RETURNING ").Append(string.Join(", ", columns));
            return true;
        }

        private static int Next(List<Tok> t, int i)
        {
            do i++; while (i < t.Count && t[i].Kind == K.Space);
            return i;
        }

        /// <summary>Index of the ")" that closes the "(" at <paramref name="open"/>.</summary>
        private static int Close(List<Tok> t, int open)
        {
            int depth = 0;
            for (int j = open; j < t.Count; j++)
            {
                if (t[j].Text == "(" && t[j].Kind == K.Sym) depth++;
                else if (t[j].Text == ")" && t[j].Kind == K.Sym && --depth == 0) return j;
            }
            return t.Count - 1;
        }

        private static string Text(List<Tok> t, int from, int to)
        {
            return string.Concat(t.Skip(from).Take(to - from).Select(k => k.Text));
        }

        private static List<Tok> Tokenize(string s)
        {
            var list = new List<Tok>();
            int i = 0, n = s.Length;
            while (i < n)
            {
                char c = s[i];
                int start = i;
                K kind;
                if (char.IsWhiteSpace(c)) { while (i < n && char.IsWhiteSpace(s[i])) i++; kind = K.Space; }
                else if (c == '-' && i + 1 < n && s[i + 1] == '-')      // -- x becomes /* x */ so a LIMIT may follow it
                {
                    while (i < n && s[i] != '\n') i++;
                    list.Add(new Tok(K.Space, "/*" + s.Substring(start + 2, i - start - 2).Replace("/*", "/ *").Replace("*/", "* /") + " */"));
                    continue;
                }
                else if (c == '/' && i + 1 < n && s[i + 1] == '*')
                {
                    int end = s.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = end < 0 ? n : end + 2; kind = K.Space;
                }
                else if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\''))
                {
                    if (c != '\'') start = ++i;                        // N'..' -> '..'
                    i = Quoted(s, i, '\'');
                    kind = K.Str;
                }
                else if (c == '[' || c == '"')
                {
                    i = Quoted(s, i, c == '[' ? ']' : '"');
                    string raw = s.Substring(start, i - start), inner = raw.Substring(1, Math.Max(0, raw.Length - 2));
                    if (c == '"') list.Add(new Tok(K.Ident, raw, inner.Replace("\"\"", "\"")));   // already PostgreSQL's: kept
                    else list.Add(new Tok(K.Ident, "\"" + inner.Replace("]]", "]").ToLowerInvariant().Replace("\"", "\"\"") + "\"", inner.Replace("]]", "]")));
                    continue;
                }
                else if (char.IsDigit(c)) { while (i < n && (char.IsDigit(s[i]) || s[i] == '.')) i++; kind = K.Number; }
                else if (char.IsLetter(c) || c == '_' || c == '@' || c == '#')
                {
                    while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '@' || s[i] == '#' || s[i] == '$')) i++;
                    kind = K.Word;
                }
                else { i++; kind = K.Sym; }
                list.Add(new Tok(kind, s.Substring(start, i - start)));
            }
            return list;
        }

        /// <summary>End (exclusive) of the quoted run opening at <paramref name="i"/>; a doubled closer escapes.</summary>
        private static int Quoted(string s, int i, char close)
        {
            for (i++; i < s.Length; i++)
            {
                if (s[i] != close) continue;
                if (i + 1 < s.Length && s[i + 1] == close) i++;
                else return i + 1;
            }
            return s.Length;
        }
    }
}
