// Plain stand-in for SQL Server with the ERP's databases, which cannot be had on these machines.
// This file: the textual rewrites that turn one T-SQL statement of the project into SQLite.
// Each rule is a small pass over the tokens; the list of rules is in Rules below.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    internal sealed class Rewriter
    {
        /// <summary>The rules, in the order they run (also the documentation of what is rewritten).</summary>
        public static readonly string[] Rules =
        {
            "[name] and \"name\" -> \"name\"; N'text' -> 'text' (lexer)",
            "table hints: with (nolock) / (nolock) -> removed",
            "db.schema.table -> alias.table where the current database is SQLite's main and every other database is attached under its name; db..table likewise",
            "schema other than dbo: Schema.tTable -> Schema_tTable (same name scheme as the seed), after FROM/JOIN without alias -> Schema_tTable as tTable; dbo. -> removed",
            "db.schema.table.column and schema.table.column -> table.column",
            "unqualified table names after FROM/JOIN/INTO/UPDATE -> currentdb.table when the current database is not SQLite's main",
            "isnull( -> ifnull(; substring( -> substr(; left(/right( -> tsql_left(/tsql_right(; count_big( -> count(",
            "getdate(), current_timestamp, sysdatetime() -> local time text 'yyyy-MM-dd HH:mm:ss.fff'; getutcdate() -> UTC",
            "convert(type, x[, style]) -> tsql_convert('type', x[, style])",
            "cast(x as int) -> cast(x as integer); as float/real -> as real; as decimal(p,s)/money -> round(cast(x as real), s); as (n)varchar/char/date/datetime/bit -> tsql_convert('type', x)",
            "datediff/dateadd/datepart/datename(part, ...) -> tsql_datediff/...('part', ...)",
            "error_number() … error_procedure() -> the caught error's values; @@trancount, @@rowcount, @@error, @@spid, @@version -> literals",
            "scope_identity(), @@identity -> last_insert_rowid()",
            "col_length('t','c'), object_id('t'), db_name() -> literals from the catalog",
            "select [distinct] top n / top (n) ... -> ... limit n (wrapped in a subquery before a union)",
            "output inserted.x, ... -> returning x, ...",
            "a + b where one side is a string (literal, c-prefixed or text column, string function, string variable) -> a || b",
            "update T set ... from T join X on c ... where w -> update T set ... from X ... where c and w; qualified set targets -> column name",
            "insert into T values/select without a column list, T with an identity column -> the non-identity columns listed",
            "@Name -> @name (parameters bind case-insensitively)",
            "!< / !> -> >= / <=",
            "create table: identity(1,1) -> integer primary key autoincrement; decimal/numeric/money -> REAL affinity (declared 'REAL DECIMAL(p,s)'); (max) dropped; text columns collate nocase; default getdate() -> default local time; clustered/on [PRIMARY] dropped",
        };

        private static readonly HashSet<string> KnownSchemas = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "Verkauf", "Rechnung", "Kunde", "Artikel", "Lager", "Versand", "Einkauf", "Lieferant", "Report", "Sync",
            "Pos", "Ticketsystem", "Global", "Amazon", "Fulfillment", "Shop", "Mahnwesen", "Zahlung", "Lieferschein"
        };

        private static readonly HashSet<string> TablePositionWords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "from", "join", "into", "update", "table", "using", "view", "delete", "apply"
        };

        private static readonly HashSet<string> ClauseWords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "select", "from", "where", "group", "order", "having", "on", "set", "values", "join", "into", "union", "update", "using", "returning", "limit"
        };

        public const string NowLocal = "strftime('%Y-%m-%d %H:%M:%f','now','localtime')";
        public const string NowUtc = "strftime('%Y-%m-%d %H:%M:%f','now')";

        private readonly Session _s;
        private readonly Catalog _cat;
        public readonly HashSet<string> Parameters = new HashSet<string>();

        public Rewriter(Session session)
        {
            _s = session;
            _cat = session.Server.Catalog;
        }

        // ------------------------------------------------------------------ entry points

        public List<Token> Rewrite(List<Token> input)
        {
            var t = input.Select(x => x.Clone()).ToList();
            StripHints(t);
            ResolveNames(t);
            Functions(t);
            Top(t);
            Output(t);
            Concat(t);
            if (t.Count > 0 && t[0].IsWord("update")) { UpdateFrom(t); SetTargets(t); }
            if (t.Count > 0 && t[0].IsWord("insert")) InsertColumnList(t);
            Variables(t);
            Operators(t);
            return t;
        }

        public string RewriteToSql(List<Token> input) => Lexer.Render(Rewrite(input));

        // ------------------------------------------------------------------ helpers

        public static int MatchParen(List<Token> t, int open)
        {
            int depth = 0;
            for (int i = open; i < t.Count; i++)
            {
                if (t[i].Kind == Tk.LP) depth++;
                else if (t[i].Kind == Tk.RP) { depth--; if (depth == 0) return i; }
            }
            return t.Count - 1;
        }

        public static int MatchParenBack(List<Token> t, int close)
        {
            int depth = 0;
            for (int i = close; i >= 0; i--)
            {
                if (t[i].Kind == Tk.RP) depth++;
                else if (t[i].Kind == Tk.LP) { depth--; if (depth == 0) return i; }
            }
            return 0;
        }

        /// <summary>Index of the first top-level (depth 0 relative to start) word among words, or -1.</summary>
        public static int FindTop(List<Token> t, int start, int end, params string[] words)
        {
            int depth = 0, caseDepth = 0;
            for (int i = start; i < end && i < t.Count; i++)
            {
                var x = t[i];
                if (x.Kind == Tk.LP) depth++;
                else if (x.Kind == Tk.RP) { depth--; if (depth < 0) return -1; }
                else if (depth == 0 && x.Kind == Tk.Word)
                {
                    if (x.IsWord("case")) caseDepth++;
                    else if (x.IsWord("end") && caseDepth > 0) caseDepth--;
                    if (caseDepth == 0 || x.IsWord("case"))
                        foreach (var w in words) if (x.IsWord(w)) return i;
                }
            }
            return -1;
        }

        /// <summary>Splits [start,end) at top-level commas.</summary>
        public static List<Tuple<int, int>> SplitTop(List<Token> t, int start, int end)
        {
            var res = new List<Tuple<int, int>>();
            int depth = 0, s = start;
            for (int i = start; i < end; i++)
            {
                if (t[i].Kind == Tk.LP) depth++;
                else if (t[i].Kind == Tk.RP) depth--;
                else if (t[i].Kind == Tk.Comma && depth == 0) { res.Add(Tuple.Create(s, i)); s = i + 1; }
            }
            if (end > s) res.Add(Tuple.Create(s, end));
            return res;
        }

        private static Token NameToken(string name)
        {
            return Regex.IsMatch(name, "^[A-Za-z_][A-Za-z0-9_]*$") ? Lexer.Word(name) : new Token(Tk.QIdent, name);
        }

        private bool IsSchema(string s) => s.Equals("dbo", StringComparison.OrdinalIgnoreCase) || KnownSchemas.Contains(s) || _cat.IsSchemaPrefix(s);

        // ------------------------------------------------------------------ rules

        private static readonly HashSet<string> Hints = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "nolock", "readuncommitted", "readcommitted", "rowlock", "updlock", "holdlock", "tablock", "tablockx",
            "paglock", "nowait", "readpast", "xlock", "serializable", "repeatableread", "forceseek", "index", "noexpand"
        };

        /// <summary>
        /// Table hints such as nolock or updlock change locking in SQL Server; in this stub they
        /// are removed, so they have no effect at all.
        /// </summary>
        private static void StripHints(List<Token> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (t[i].Kind == Tk.LP && i + 1 < t.Count && t[i + 1].Kind == Tk.Word && Hints.Contains(t[i + 1].Text))
                {
                    int close = MatchParen(t, i);
                    bool withWord = i > 0 && t[i - 1].IsWord("with");
                    bool afterName = i > 0 && (t[i - 1].IsName) && !withWord;
                    if (withWord || (afterName && !(i + 2 < t.Count && t[i + 2].Kind == Tk.LP)))
                    {
                        int from = withWord ? i - 1 : i;
                        t.RemoveRange(from, close - from + 1);
                        i = from - 1;
                    }
                }
            }
        }

        private void ResolveNames(List<Token> t)
        {
            var clause = new List<string> { "" };
            for (int i = 0; i < t.Count; i++)
            {
                var tok = t[i];
                if (tok.Kind == Tk.LP) { clause.Add(""); continue; }
                if (tok.Kind == Tk.RP) { if (clause.Count > 1) clause.RemoveAt(clause.Count - 1); continue; }
                if (!tok.IsName) continue;
                if (i > 0 && t[i - 1].Kind == Tk.Dot) continue;
                if (tok.Kind == Tk.Word && ClauseWords.Contains(tok.Text)) { clause[clause.Count - 1] = tok.Lower; }

                var parts = new List<string> { tok.Text };
                int j = i + 1;
                while (j < t.Count && t[j].Kind == Tk.Dot)
                {
                    if (j + 1 < t.Count && t[j + 1].IsName) { parts.Add(t[j + 1].Text); j += 2; }
                    else if (j + 1 < t.Count && t[j + 1].Kind == Tk.Dot) { parts.Add(""); j += 1; }
                    else if (j + 1 < t.Count && t[j + 1].IsOp("*")) { parts.Add("*"); j += 2; break; }
                    else break;
                }
                bool isFunc = j < t.Count && t[j].Kind == Tk.LP;
                var prev = i > 0 ? t[i - 1] : null;
                bool tablePos = prev != null && ((prev.Kind == Tk.Word && TablePositionWords.Contains(prev.Text)) ||
                                                 (prev.Kind == Tk.Comma && clause[clause.Count - 1] == "from"));
                if (tablePos) isFunc = false;
                var repl = ResolveChain(parts, tablePos, isFunc, out string implicitAlias);
                if (repl != null && implicitAlias != null && prev != null && (prev.IsWord("from") || prev.IsWord("join") || prev.Kind == Tk.Comma))
                {
                    // Schema.tTable without alias is named tTable in the statement: keep that name
                    var next = j < t.Count ? t[j] : null;
                    bool hasAlias = next != null && (next.IsWord("as") || (next.IsName && !AliasStop.Contains(next.Text)));
                    if (!hasAlias) { repl.Add(Lexer.Word("as")); repl.Add(NameToken(implicitAlias)); }
                }
                if (repl != null)
                {
                    t.RemoveRange(i, j - i);
                    t.InsertRange(i, repl);
                    i += repl.Count - 1;
                }
                else i = j - 1;
            }
        }

        private static readonly HashSet<string> AliasStop = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "inner", "left", "right", "full", "cross", "join", "outer", "on", "where", "group", "order", "having", "union",
            "except", "intersect", "set", "values", "select", "from", "with", "limit", "returning", "output", "when", "using", "option"
        };

        private List<Token> ResolveChain(List<string> parts, bool tablePos, bool isFunc, out string implicitAlias)
        {
            implicitAlias = null;
            int n = parts.Count;
            string cur = _s.CurrentDatabase;
            bool curIsMain = cur.Equals(_s.MainDatabase, StringComparison.OrdinalIgnoreCase);
            if (n == 1)
            {
                if (tablePos && !isFunc && !curIsMain && _cat.Exists(cur, parts[0]))
                    return new List<Token> { NameToken(_cat.CanonicalDb(cur)), new Token(Tk.Dot, "."), NameToken(parts[0]) };
                return null;
            }
            int k = 0;
            string db = null;
            if (n >= 3 && _cat.IsDatabase(parts[0])) { db = parts[0]; k = 1; }
            else if (n >= 3 && !isFunc && (parts[1] == "" || parts[1].Equals("dbo", StringComparison.OrdinalIgnoreCase) || KnownSchemas.Contains(parts[1])) &&
                     !IsSchema(parts[0]))
            {
                throw new TsqlException(208, "Invalid object name '" + string.Join(".", parts) + "'.");
            }
            string schema = null;
            if (n - k >= 2)
            {
                string s = parts[k];
                if (s == "") { schema = "dbo"; k++; }
                else if (s.Equals("dbo", StringComparison.OrdinalIgnoreCase)) { schema = "dbo"; k++; }
                else if (IsSchema(s) && (db != null || tablePos || n - k >= 3 || isFunc || _cat.ExistsAnywhere(s + "_" + parts[k + 1])))
                { schema = s; k++; }
            }
            if (db == null && schema == null) return null;
            var rest = parts.Skip(k).ToList();
            if (rest.Count == 0) return null;
            string table = schema == null || schema.Equals("dbo", StringComparison.OrdinalIgnoreCase) ? rest[0] : schema + "_" + rest[0];
            if (isFunc) return new List<Token> { NameToken(rest[rest.Count - 1]) };
            if (rest.Count == 1)
            {
                string alias = null;
                if (db != null) alias = _s.DbAlias(db);
                else if (!curIsMain && _cat.Exists(cur, table)) alias = _s.DbAlias(cur);
                var res = new List<Token>();
                if (alias != null) { res.Add(NameToken(alias)); res.Add(new Token(Tk.Dot, ".")); }
                res.Add(NameToken(table));
                if (!table.Equals(rest[0], StringComparison.OrdinalIgnoreCase)) implicitAlias = rest[0];
                return res;
            }
            if (rest.Count == 2)
            {
                // a column of a table in another schema: the FROM item carries the plain table name as alias
                return new List<Token>
                {
                    NameToken(rest[0]), new Token(Tk.Dot, "."),
                    rest[1] == "*" ? new Token(Tk.Op, "*") : NameToken(rest[1])
                };
            }
            return null;
        }

        private void Functions(List<Token> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                var x = t[i];
                if (x.Kind == Tk.SysVar)
                {
                    string v = x.Lower;
                    Token r;
                    switch (v)
                    {
                        case "identity": r = Lexer.Raw("last_insert_rowid()"); break;
                        case "rowcount": r = Lexer.Num(_s.LastRowCount.ToString(CultureInfo.InvariantCulture)); break;
                        case "trancount": r = Lexer.Num(_s.TranCount.ToString(CultureInfo.InvariantCulture)); break;
                        case "error": r = Lexer.Num((_s.LastErrorNumber).ToString(CultureInfo.InvariantCulture)); break;
                        // In this stub @@spid is always 51, unlike SQL Server, which returns the
                        // ID of the current session.
                        case "spid": r = Lexer.Num("51"); break;
                        case "version": r = Lexer.Str("Microsoft SQL Server 2019 (stand-in on SQLite)"); break;
                        case "servername": r = Lexer.Str("SQLSTANDIN"); break;
                        // In this stub @@fetch_status is always -1, unlike SQL Server, which
                        // reports the result of the last cursor fetch.
                        case "fetch_status": r = Lexer.Num("-1"); break;
                        case "language": r = Lexer.Str("us_english"); break;
                        default: throw new TsqlException(137, "Must declare the scalar variable \"@@" + x.Text + "\".");
                    }
                    t[i] = r;
                    continue;
                }
                if (x.Kind != Tk.Word) continue;
                if (x.IsWord("current_timestamp") && !(i > 0 && t[i - 1].Kind == Tk.Dot)) { t[i] = Lexer.Raw(NowLocal); continue; }
                if (i + 1 >= t.Count || t[i + 1].Kind != Tk.LP) continue;
                if (i > 0 && t[i - 1].Kind == Tk.Dot) continue;
                int close = MatchParen(t, i + 1);
                string f = x.Lower;
                switch (f)
                {
                    // SQL Server's ISNULL gives the type of its first argument and converts the
                    // replacement to it; SQLite's ifnull does no such conversion.
                    case "isnull": x.Text = "ifnull"; break;
                    case "substring": x.Text = "substr"; break;
                    case "count_big": x.Text = "count"; break;
                    case "left": x.Text = "tsql_left"; break;
                    case "right": x.Text = "tsql_right"; break;
                    // SQL Server returns a datetime value here; this stub puts in SQLite text with
                    // millisecond precision, so comparisons and arithmetic on it work on that
                    // text.
                    case "getdate":
                    case "sysdatetime":
                    case "getutcdate":
                    case "sysutcdatetime":
                        t.RemoveRange(i, close - i + 1);
                        t.Insert(i, Lexer.Raw(f.Contains("utc") ? NowUtc : NowLocal));
                        break;
                    case "scope_identity":
                        t.RemoveRange(i, close - i + 1);
                        t.Insert(i, Lexer.Raw("last_insert_rowid()"));
                        break;
                    // In this stub any argument to db_name is dropped and the current database is
                    // always returned, unlike SQL Server, which returns the database with the
                    // given ID.
                    case "db_name":
                        t.RemoveRange(i, close - i + 1);
                        t.Insert(i, Lexer.Str(_cat.CanonicalDb(_s.CurrentDatabase)));
                        break;
                    // In this stub these always give 'dbo', unlike SQL Server, which returns the
                    // actual user or login name.
                    case "user_name":
                    case "suser_sname":
                    case "suser_name":
                    case "current_user":
                        t.RemoveRange(i, close - i + 1);
                        t.Insert(i, Lexer.Str("dbo"));
                        break;
                    case "error_number":
                    case "error_message":
                    case "error_severity":
                    case "error_state":
                    case "error_line":
                    case "error_procedure":
                        {
                            var e = _s.CaughtError;
                            object v = null;
                            if (e != null)
                            {
                                if (f == "error_number") v = (long)e.Number;
                                else if (f == "error_message") v = e.Message;
                                else if (f == "error_severity") v = (long)e.Class;
                                else if (f == "error_state") v = (long)e.State;
                                else if (f == "error_line") v = 1L;
                            }
                            t.RemoveRange(i, close - i + 1);
                            t.Insert(i, Lexer.Literal(v));
                            break;
                        }
                    case "col_length":
                    case "object_id":
                        {
                            var args = SplitTop(t, i + 2, close);
                            object v = null;
                            if (args.Count >= 1 && t[args[0].Item1].Kind == Tk.Str)
                            {
                                var obj = ObjectName(t[args[0].Item1].Text);
                                obj = Tuple.Create(obj.Item1 ?? _s.CurrentDatabase, obj.Item2);
                                // In this stub the ID is a hash of the lower-cased table name, and
                                // any type argument such as 'U' is ignored; SQL Server returns the
                                // real object ID and filters by the given type.
                                if (f == "object_id")
                                {
                                    if (_cat.Exists(obj.Item1, obj.Item2)) v = (long)(Math.Abs(obj.Item2.ToLowerInvariant().GetHashCode()) % 1000000000 + 1);
                                }
                                else if (args.Count >= 2 && t[args[1].Item1].Kind == Tk.Str)
                                {
                                    var type = _cat.ColumnType(obj.Item1, obj.Item2, t[args[1].Item1].Text);
                                    if (type != null) v = (long)Catalog.ColumnLength(type);
                                }
                            }
                            t.RemoveRange(i, close - i + 1);
                            t.Insert(i, Lexer.Literal(v));
                            break;
                        }
                    case "convert":
                        {
                            int comma = -1, depth = 0;
                            for (int k = i + 2; k < close; k++)
                            {
                                if (t[k].Kind == Tk.LP) depth++;
                                else if (t[k].Kind == Tk.RP) depth--;
                                else if (t[k].Kind == Tk.Comma && depth == 0) { comma = k; break; }
                            }
                            if (comma < 0) break;
                            string type = Lexer.Render(t, i + 2, comma).Replace(" ", "").ToLowerInvariant();
                            t.RemoveRange(i, comma - i);
                            t.InsertRange(i, new[] { Lexer.Word("tsql_convert"), new Token(Tk.LP, "("), Lexer.Str(type) });
                            break;
                        }
                    case "cast":
                        {
                            int asIdx = -1, depth = 0;
                            for (int k = i + 2; k < close; k++)
                            {
                                if (t[k].Kind == Tk.LP) depth++;
                                else if (t[k].Kind == Tk.RP) depth--;
                                else if (depth == 0 && t[k].IsWord("as")) asIdx = k;
                            }
                            if (asIdx < 0) break;
                            string type = Lexer.Render(t, asIdx + 1, close).Replace(" ", "").ToLowerInvariant();
                            var expr = t.GetRange(i + 2, asIdx - (i + 2));
                            var repl = CastReplacement(type, expr);
                            t.RemoveRange(i, close - i + 1);
                            t.InsertRange(i, repl);
                            break;
                        }
                    case "datediff":
                    case "dateadd":
                    case "datepart":
                    case "datename":
                        {
                            x.Text = "tsql_" + f;
                            if (t[i + 2].IsName && i + 3 < t.Count && t[i + 3].Kind == Tk.Comma)
                                t[i + 2] = Lexer.Str(t[i + 2].Lower);
                            break;
                        }
                }
            }
        }

        private static Tuple<string, string> ObjectName(string name)
        {
            var parts = name.Split('.').Select(p => p.Trim('[', ']', '"')).ToList();
            string db = null;
            if (parts.Count >= 3) { db = parts[0]; parts = parts.Skip(1).ToList(); }
            string table = parts.Count >= 2
                ? (parts[0].Equals("dbo", StringComparison.OrdinalIgnoreCase) || parts[0] == "" ? parts[1] : parts[0] + "_" + parts[1])
                : parts[0];
            return Tuple.Create(db, table);
        }

        private List<Token> CastReplacement(string type, List<Token> expr)
        {
            var res = new List<Token>();
            string baseType = Regex.Replace(type, @"\(.*$", "");
            switch (baseType)
            {
                // SQL Server raises a conversion error for a string such as '1.5' or 'abc' cast to
                // int; after this rewrite SQLite gives 1 and 0 instead.
                case "int":
                case "integer":
                case "bigint":
                case "smallint":
                case "tinyint":
                    res.Add(Lexer.Word("cast")); res.Add(new Token(Tk.LP, "(")); res.AddRange(expr);
                    res.Add(Lexer.Word("as")); res.Add(Lexer.Word("integer")); res.Add(new Token(Tk.RP, ")"));
                    return res;
                case "float":
                case "real":
                    res.Add(Lexer.Word("cast")); res.Add(new Token(Tk.LP, "(")); res.AddRange(expr);
                    res.Add(Lexer.Word("as")); res.Add(Lexer.Word("real")); res.Add(new Token(Tk.RP, ")"));
                    return res;
                case "decimal":
                case "numeric":
                case "money":
                case "smallmoney":
                    {
                        // SQL Server computes decimal and money values exactly; here they become
                        // floating-point values rounded to the scale, for example 4 places for
                        // money.
                        int scale = baseType.EndsWith("money") ? 4 : Catalog.ScaleOf(type);
                        res.Add(Lexer.Word("round")); res.Add(new Token(Tk.LP, "("));
                        res.Add(Lexer.Word("cast")); res.Add(new Token(Tk.LP, "(")); res.AddRange(expr);
                        res.Add(Lexer.Word("as")); res.Add(Lexer.Word("real")); res.Add(new Token(Tk.RP, ")"));
                        res.Add(new Token(Tk.Comma, ",")); res.Add(Lexer.Num(scale.ToString(CultureInfo.InvariantCulture)));
                        res.Add(new Token(Tk.RP, ")"));
                        return res;
                    }
                default:
                    res.Add(Lexer.Word("tsql_convert")); res.Add(new Token(Tk.LP, "("));
                    res.Add(Lexer.Str(type)); res.Add(new Token(Tk.Comma, ","));
                    res.AddRange(expr); res.Add(new Token(Tk.RP, ")"));
                    return res;
            }
        }

        private static void Top(List<Token> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].IsWord("select")) continue;
                int k = i + 1;
                if (k < t.Count && (t[k].IsWord("distinct") || t[k].IsWord("all"))) k++;
                if (!(k < t.Count && t[k].IsWord("top"))) continue;
                List<Token> count;
                int after;
                if (k + 1 < t.Count && t[k + 1].Kind == Tk.LP)
                {
                    int close = MatchParen(t, k + 1);
                    count = t.GetRange(k + 2, close - (k + 2));
                    after = close + 1;
                }
                else
                {
                    count = new List<Token> { t[k + 1] };
                    after = k + 2;
                }
                // SQL Server returns n percent of the rows for PERCENT and adds tied rows for WITH
                // TIES; this stub drops both, so n is always used as a plain row count.
                if (after < t.Count && t[after].IsWord("percent")) after++;
                if (after + 1 < t.Count && t[after].IsWord("with") && t[after + 1].IsWord("ties")) after += 2;
                t.RemoveRange(k, after - k);
                // end of this select: closing paren of its level, ';', end, or a set operator
                int depth = 0, end = t.Count;
                bool setOp = false;
                for (int j = i + 1; j < t.Count; j++)
                {
                    if (t[j].Kind == Tk.LP) depth++;
                    else if (t[j].Kind == Tk.RP) { if (depth == 0) { end = j; break; } depth--; }
                    else if (depth == 0 && t[j].Kind == Tk.Semi) { end = j; break; }
                    else if (depth == 0 && (t[j].IsWord("union") || t[j].IsWord("except") || t[j].IsWord("intersect"))) { end = j; setOp = true; break; }
                }
                var limit = new List<Token> { Lexer.Word("limit") };
                limit.AddRange(count);
                t.InsertRange(end, limit);
                if (setOp)
                {
                    t.Insert(end + limit.Count, new Token(Tk.RP, ")"));
                    t.InsertRange(i, new[] { Lexer.Word("select"), new Token(Tk.Op, "*"), Lexer.Word("from"), new Token(Tk.LP, "(") });
                }
            }
        }

        private static void Output(List<Token> t)
        {
            int o = FindTop(t, 0, t.Count, "output");
            if (o < 0) return;
            int end = FindTop(t, o + 1, t.Count, "values", "select", "where", "from", "default");
            if (end < 0) end = t.Count;
            var items = t.GetRange(o + 1, end - (o + 1));
            if (FindTop(items, 0, items.Count, "into") >= 0)
                throw new TsqlException(50000, "OUTPUT … INTO is not supported by the SQL Server stand-in.");
            t.RemoveRange(o, end - o);
            var ret = new List<Token> { Lexer.Word("returning") };
            for (int i = 0; i < items.Count; i++)
            {
                // Once inserted. and deleted. are stripped, SQLite's RETURNING gives the new
                // values after an UPDATE; in SQL Server, deleted.x gives the old value.
                if ((items[i].IsWord("inserted") || items[i].IsWord("deleted")) && i + 1 < items.Count && items[i + 1].Kind == Tk.Dot) { i++; continue; }
                ret.Add(items[i]);
            }
            int semi = t.Count;
            while (semi > 0 && t[semi - 1].Kind == Tk.Semi) semi--;
            t.InsertRange(semi, ret);
        }

        // --- string concatenation

        private static readonly HashSet<string> StringFunctions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "ltrim", "rtrim", "trim", "upper", "lower", "tsql_left", "tsql_right", "substr", "replace", "concat", "str", "char",
            "nchar", "space", "replicate", "format", "quotename", "tsql_datename", "newid"
        };

        private bool IsStringy(List<Token> t, int s, int e)
        {
            if (s >= e) return false;
            var first = t[s];
            if (e - s == 1)
            {
                if (first.Kind == Tk.Str) return true;
                if (first.Kind == Tk.Var) return _s.IsStringVariable(first.Text);
            }
            if (first.Kind == Tk.LP)
            {
                int close = MatchParen(t, s);
                if (close == e - 1) return ExpressionIsStringy(t, s + 1, close);
                return false;
            }
            if (first.Kind == Tk.Word && s + 1 < e && t[s + 1].Kind == Tk.LP)
            {
                string f = first.Lower;
                int close = MatchParen(t, s + 1);
                if (StringFunctions.Contains(f)) return true;
                if (f == "tsql_convert")
                {
                    var a = t[s + 2];
                    return a.Kind == Tk.Str && Regex.IsMatch(a.Text, "^(n?var)?n?char|^n?text|^sysname|^uniqueidentifier", RegexOptions.IgnoreCase);
                }
                if (f == "ifnull" || f == "coalesce" || f == "nullif" || f == "max" || f == "min" || f == "iif")
                {
                    foreach (var arg in SplitTop(t, s + 2, close))
                        if (ExpressionIsStringy(t, arg.Item1, arg.Item2)) return true;
                }
                return false;
            }
            if (first.IsName)
            {
                // a column: its declared type, else the ERP's naming (c… = text)
                int last = e - 1;
                if (!t[last].IsName) return false;
                string col = t[last].Text;
                string type = _cat.AnyColumnType(col);
                if (type != null) return Catalog.IsTextType(type);
                return Regex.IsMatch(col, "^c[A-Z0-9_]");
            }
            return false;
        }

        private bool ExpressionIsStringy(List<Token> t, int s, int e)
        {
            // stringy when one of its top-level operands is
            int i = s;
            while (i < e)
            {
                int end = OperandEnd(t, i, e);
                if (end <= i) { i++; continue; }
                if (IsStringy(t, i, end)) return true;
                i = end;
                if (i < e && !(t[i].IsOp("+"))) return false;
                i++;
            }
            return false;
        }

        private static bool EndsOperand(Token x) =>
            x.IsName || x.Kind == Tk.Str || x.Kind == Tk.Num || x.Kind == Tk.RP || x.Kind == Tk.Var || x.Kind == Tk.SysVar || x.Kind == Tk.Raw;

        private static int OperandStart(List<Token> t, int end)
        {
            int k = end - 1;
            if (k < 0) return -1;
            var x = t[k];
            if (x.Kind == Tk.RP)
            {
                int open = MatchParenBack(t, k);
                if (open > 0 && t[open - 1].Kind == Tk.Word && !IsOperatorWord(t[open - 1])) return open - 1;
                return open;
            }
            if (x.IsName)
            {
                if (x.IsWord("end")) return -1;
                while (k - 2 >= 0 && t[k - 1].Kind == Tk.Dot && t[k - 2].IsName) k -= 2;
                return k;
            }
            if (x.Kind == Tk.Str || x.Kind == Tk.Num || x.Kind == Tk.Var || x.Kind == Tk.SysVar || x.Kind == Tk.Raw) return k;
            return -1;
        }

        private static int OperandEnd(List<Token> t, int start, int limit)
        {
            int k = start;
            if (k >= limit) return -1;
            var x = t[k];
            if (x.Kind == Tk.LP) return MatchParen(t, k) + 1;
            if (x.Kind == Tk.Word && k + 1 < limit && t[k + 1].Kind == Tk.LP && !IsOperatorWord(x)) return MatchParen(t, k + 1) + 1;
            if (x.IsName)
            {
                if (IsOperatorWord(x)) return -1;
                k++;
                while (k + 1 < limit && t[k].Kind == Tk.Dot && (t[k + 1].IsName)) k += 2;
                return k;
            }
            if (x.Kind == Tk.Str || x.Kind == Tk.Num || x.Kind == Tk.Var || x.Kind == Tk.SysVar || x.Kind == Tk.Raw) return k + 1;
            return -1;
        }

        private static readonly HashSet<string> OperatorWords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "and", "or", "not", "in", "exists", "like", "between", "is", "case", "when", "then", "else", "end", "select", "from",
            "where", "on", "as", "set", "values", "null"
        };

        private static bool IsOperatorWord(Token x) => x.Kind == Tk.Word && OperatorWords.Contains(x.Text);

        /// <summary>
        /// SQL Server adds '1' + 2 as numbers (3) because int takes precedence over varchar; here
        /// any stringy operand turns the whole chain into ||, giving '12'. When no operand is
        /// recognised as a string, SQLite's + treats 'a' + 'b' as numbers, whereas SQL Server would
        /// concatenate them.
        /// </summary>
        private void Concat(List<Token> t)
        {
            // find binary '+' with their operands, group chains, turn a chain with a string operand into ||
            var plus = new List<int>();
            var spans = new Dictionary<int, Tuple<int, int, int, int>>();
            for (int i = 1; i < t.Count - 1; i++)
            {
                if (!t[i].IsOp("+")) continue;
                if (!EndsOperand(t[i - 1]) || IsOperatorWord(t[i - 1]) && !t[i - 1].IsWord("end")) continue;
                int ls = OperandStart(t, i);
                int re = OperandEnd(t, i + 1, t.Count);
                if (ls < 0 || re < 0) continue;
                plus.Add(i);
                spans[i] = Tuple.Create(ls, i, i + 1, re);
            }
            var done = new HashSet<int>();
            foreach (int p in plus)
            {
                if (done.Contains(p)) continue;
                var chain = new List<int> { p };
                int cur = p;
                while (true)
                {
                    int next = spans[cur].Item4;
                    if (spans.ContainsKey(next)) { chain.Add(next); cur = next; } else break;
                }
                foreach (var c in chain) done.Add(c);
                bool stringy = false;
                foreach (var c in chain)
                {
                    var sp = spans[c];
                    if (IsStringy(t, sp.Item1, sp.Item2) || IsStringy(t, sp.Item3, sp.Item4)) { stringy = true; break; }
                }
                if (stringy) foreach (var c in chain) t[c] = new Token(Tk.Op, "||");
            }
        }

        // --- update … from

        private static readonly string[] JoinWords = { "inner", "left", "right", "full", "cross", "join", "outer" };

        private void UpdateFrom(List<Token> t)
        {
            int set = FindTop(t, 1, t.Count, "set");
            if (set < 0) return;
            int from = FindTop(t, set + 1, t.Count, "from");
            if (from < 0) return;
            int where = FindTop(t, from + 1, t.Count, "where");
            int ret = FindTop(t, from + 1, t.Count, "returning");
            int fromEnd = where >= 0 ? where : (ret >= 0 ? ret : t.Count);
            while (fromEnd > from + 1 && t[fromEnd - 1].Kind == Tk.Semi) fromEnd--;
            var target = t.GetRange(1, set - 1);
            // first from item: name chain [as] [alias]
            int p = from + 1;
            if (p >= fromEnd || !t[p].IsName) return;
            int chainEnd = p + 1;
            while (chainEnd + 1 < fromEnd && t[chainEnd].Kind == Tk.Dot && t[chainEnd + 1].IsName) chainEnd += 2;
            var item = t.GetRange(p, chainEnd - p);
            int q = chainEnd;
            string alias = null;
            if (q < fromEnd && t[q].IsWord("as")) q++;
            if (q < fromEnd && t[q].IsName && !JoinWords.Any(w => t[q].IsWord(w)) && !t[q].IsWord("where")) { alias = t[q].Text; q++; }
            string targetText = Lexer.Render(target).ToLowerInvariant();
            string itemText = Lexer.Render(item).ToLowerInvariant();
            string LastPart(string s) => s.Contains('.') ? s.Substring(s.LastIndexOf('.') + 1) : s;
            bool sameTable = alias == null && (targetText == itemText || LastPart(targetText.Trim('"')) == LastPart(itemText.Trim('"')));
            bool aliasTarget = alias != null && targetText.Trim('"') == alias.ToLowerInvariant();
            if (!sameTable && !aliasTarget) return;

            var newTarget = new List<Token>(item);
            if (alias != null) { newTarget.Add(Lexer.Word("as")); newTarget.Add(NameToken(alias)); }
            var rest = t.GetRange(q, fromEnd - q);
            List<Token> newFrom;
            List<Token> extraCond = null;
            if (rest.Count == 0) newFrom = new List<Token>();
            else if (rest[0].Kind == Tk.Comma) newFrom = rest.Skip(1).ToList();
            else
            {
                int j = 0;
                while (j < rest.Count && JoinWords.Any(w => rest[j].IsWord(w))) j++;
                // The ON condition of any join type, LEFT included, is moved into WHERE, so rows
                // of the target with no match are not updated; in SQL Server, UPDATE … FROM T LEFT
                // JOIN X updates them too.
                int on = FindTop(rest, j, rest.Count, "on");
                if (on < 0) { newFrom = rest.Skip(j).ToList(); }
                else
                {
                    int condEnd = FindTop(rest, on + 1, rest.Count, JoinWords);
                    if (condEnd < 0) condEnd = rest.Count;
                    newFrom = rest.GetRange(j, on - j);
                    extraCond = rest.GetRange(on + 1, condEnd - (on + 1));
                    newFrom.AddRange(rest.Skip(condEnd));
                }
            }
            var result = new List<Token> { t[0] };
            result.AddRange(newTarget);
            result.AddRange(t.GetRange(set, from - set));
            if (newFrom.Count > 0) { result.Add(Lexer.Word("from")); result.AddRange(newFrom); }
            var whereTokens = where >= 0 ? t.GetRange(where + 1, (ret >= 0 && ret > where ? ret : t.Count) - (where + 1)) : new List<Token>();
            while (whereTokens.Count > 0 && whereTokens[whereTokens.Count - 1].Kind == Tk.Semi) whereTokens.RemoveAt(whereTokens.Count - 1);
            if (extraCond != null || whereTokens.Count > 0)
            {
                result.Add(Lexer.Word("where"));
                if (extraCond != null)
                {
                    result.Add(new Token(Tk.LP, "(")); result.AddRange(extraCond); result.Add(new Token(Tk.RP, ")"));
                    if (whereTokens.Count > 0) result.Add(Lexer.Word("and"));
                }
                if (whereTokens.Count > 0) { result.Add(new Token(Tk.LP, "(")); result.AddRange(whereTokens); result.Add(new Token(Tk.RP, ")")); }
            }
            if (ret >= 0) result.AddRange(t.Skip(ret));
            t.Clear();
            t.AddRange(result);
        }

        private static void SetTargets(List<Token> t)
        {
            int set = FindTop(t, 1, t.Count, "set");
            if (set < 0) return;
            int end = FindTop(t, set + 1, t.Count, "from", "where", "returning");
            if (end < 0) end = t.Count;
            var items = SplitTop(t, set + 1, end);
            for (int k = items.Count - 1; k >= 0; k--)
            {
                int s = items[k].Item1;
                int e = s;
                while (e + 2 < items[k].Item2 && t[e + 1].Kind == Tk.Dot && t[e + 2].IsName) e += 2;
                if (e > s && e + 1 < t.Count && (t[e + 1].IsOp("=") || t[e + 1].Kind == Tk.Op && t[e + 1].Text.EndsWith("=")))
                    t.RemoveRange(s, e - s);
            }
            // compound assignment a += b
            for (int i = set + 1; i < t.Count; i++)
            {
                if (t[i].Kind == Tk.Op && (t[i].Text == "+=" || t[i].Text == "-=" || t[i].Text == "*=" || t[i].Text == "/=") && i > 0 && t[i - 1].IsName)
                {
                    string op = t[i].Text.Substring(0, 1);
                    var col = t[i - 1];
                    t[i] = new Token(Tk.Op, "=");
                    t.Insert(i + 1, col.Clone());
                    t.Insert(i + 2, new Token(Tk.Op, op));
                }
            }
        }

        private void InsertColumnList(List<Token> t)
        {
            int p = 1;
            if (p < t.Count && t[p].IsWord("into")) p++;
            if (p >= t.Count || !t[p].IsName) return;
            int chainEnd = p + 1;
            while (chainEnd + 1 < t.Count && t[chainEnd].Kind == Tk.Dot && t[chainEnd + 1].IsName) chainEnd += 2;
            if (chainEnd >= t.Count) return;
            var next = t[chainEnd];
            if (!(next.IsWord("values") || next.IsWord("select") || next.IsWord("returning"))) return;
            string db, table;
            if (chainEnd - p == 3) { db = _s.DbFromAlias(t[p].Text); table = t[p + 2].Text; }
            else { db = _cat.Exists(_s.MainDatabase, t[p].Text) ? _s.MainDatabase : _s.CurrentDatabase; table = t[p].Text; }
            var ident = _cat.IdentityColumn(db, table);
            if (ident == null) return;
            var cols = _cat.Columns(db, table).Where(c => !c.Equals(ident, StringComparison.OrdinalIgnoreCase)).ToList();
            var list = new List<Token> { new Token(Tk.LP, "(") };
            for (int i = 0; i < cols.Count; i++)
            {
                if (i > 0) list.Add(new Token(Tk.Comma, ","));
                list.Add(NameToken(cols[i]));
            }
            list.Add(new Token(Tk.RP, ")"));
            t.InsertRange(chainEnd, list);
        }

        private void Variables(List<Token> t)
        {
            foreach (var x in t)
            {
                if (x.Kind == Tk.Var)
                {
                    x.Text = x.Text.ToLowerInvariant();
                    Parameters.Add(x.Text);
                }
            }
        }

        private static void Operators(List<Token> t)
        {
            foreach (var x in t)
            {
                if (x.Kind == Tk.Op && x.Text == "!<") x.Text = ">=";
                else if (x.Kind == Tk.Op && x.Text == "!>") x.Text = "<=";
            }
        }

        // ------------------------------------------------------------------ create table

        public List<Token> RewriteCreateTable(List<Token> input)
        {
            var t = input.Select(x => x.Clone()).ToList();
            ResolveNames(t);
            int open = -1;
            for (int i = 0; i < t.Count; i++) if (t[i].Kind == Tk.LP) { open = i; break; }
            if (open < 0) return t;
            int close = MatchParen(t, open);
            var items = SplitTop(t, open + 1, close);
            var defs = new List<List<Token>>();
            string identity = null;
            var pkCols = new List<string>();
            foreach (var it in items)
            {
                var d = t.GetRange(it.Item1, it.Item2 - it.Item1);
                if (d.Count == 0) continue;
                defs.Add(d);
                for (int k = 0; k < d.Count; k++) if (d[k].IsWord("identity")) identity = d[0].Text;
            }
            var outDefs = new List<List<Token>>();
            foreach (var d in defs)
            {
                bool isConstraint = d[0].IsWord("constraint") || d[0].IsWord("primary") || d[0].IsWord("unique") || d[0].IsWord("foreign") || d[0].IsWord("check") || d[0].IsWord("index");
                if (isConstraint)
                {
                    var c = new List<Token>(d);
                    if (c[0].IsWord("constraint")) c.RemoveRange(0, 2);
                    c.RemoveAll(x => x.IsWord("clustered") || x.IsWord("nonclustered"));
                    // SQL Server creates the index for an inline INDEX definition; in this stub
                    // that definition is dropped.
                    if (c.Count > 0 && c[0].IsWord("index")) continue;
                    if (c.Count > 1 && c[0].IsWord("primary") && identity != null)
                    {
                        int lp = c.FindIndex(x => x.Kind == Tk.LP);
                        var cols = c.Skip(lp + 1).Where(x => x.IsName && !x.IsWord("asc") && !x.IsWord("desc")).Select(x => x.Text).ToList();
                        if (cols.Count == 1 && cols[0].Equals(identity, StringComparison.OrdinalIgnoreCase)) continue;
                        // SQL Server would make these columns the primary key; here they become a
                        // UNIQUE constraint, because the identity column holds SQLite's primary
                        // key.
                        c.RemoveRange(0, 2);
                        c.Insert(0, Lexer.Word("unique"));
                    }
                    outDefs.Add(c);
                    continue;
                }
                outDefs.Add(ColumnDefinition(d));
            }
            var res = t.GetRange(0, open + 1);
            for (int i = 0; i < outDefs.Count; i++)
            {
                if (i > 0) res.Add(new Token(Tk.Comma, ","));
                res.AddRange(outDefs[i]);
            }
            res.Add(new Token(Tk.RP, ")"));
            return res;
        }

        private List<Token> ColumnDefinition(List<Token> d)
        {
            var res = new List<Token> { d[0] };
            int i = 1;
            // type name: words, optional (args)
            var typeWords = new List<string>();
            while (i < d.Count && d[i].IsName && !IsColumnKeyword(d[i])) { typeWords.Add(d[i].Text); i++; }
            string args = "";
            if (i < d.Count && d[i].Kind == Tk.LP)
            {
                int close = MatchParen(d, i);
                args = Lexer.Render(d, i, close + 1).Replace(" ", "");
                i = close + 1;
            }
            string type = string.Join(" ", typeWords);
            string upper = type.ToUpperInvariant();
            bool identity = d.Any(x => x.IsWord("identity"));
            if (args.Equals("(max)", StringComparison.OrdinalIgnoreCase)) args = "";
            if (identity)
            {
                res.Add(Lexer.Raw("INTEGER PRIMARY KEY AUTOINCREMENT"));
            }
            else if (upper == "DECIMAL" || upper == "NUMERIC" || upper == "MONEY" || upper == "SMALLMONEY")
            {
                // The declared type contains REAL, so SQLite stores these values as floating point
                // and does not keep the exact precision and scale that SQL Server keeps.
                res.Add(Lexer.Raw("REAL " + upper + args));
            }
            else res.Add(Lexer.Raw(upper + args));
            bool text = Catalog.IsTextType(upper);
            bool collate = false;
            for (; i < d.Count; i++)
            {
                var x = d[i];
                if (x.IsWord("identity"))
                {
                    // The seed and increment of identity(seed, increment) are skipped here, so
                    // AUTOINCREMENT always starts at 1 with a step of 1, unlike SQL Server, which
                    // uses the given values.
                    if (i + 1 < d.Count && d[i + 1].Kind == Tk.LP) i = MatchParen(d, i + 1);
                    continue;
                }
                if (identity && (x.IsWord("primary") || x.IsWord("key") || x.IsWord("clustered") || x.IsWord("nonclustered"))) continue;
                if (x.IsWord("clustered") || x.IsWord("nonclustered")) continue;
                if (x.IsWord("constraint") && i + 1 < d.Count) { i++; continue; }
                // Any named collation becomes NOCASE, even a case-sensitive one such as a _CS_
                // collation in SQL Server. SQLite's NOCASE folds only ASCII letters, so unlike SQL
                // Server's case-insensitive collations it does not treat Ä and ä as equal.
                if (x.IsWord("collate") && i + 1 < d.Count) { i++; res.Add(Lexer.Raw("COLLATE NOCASE")); collate = true; continue; }
                if (x.IsWord("default"))
                {
                    res.Add(x);
                    int j = i + 1;
                    var expr = new List<Token>();
                    if (j < d.Count && d[j].Kind == Tk.LP) { int c = MatchParen(d, j); expr = d.GetRange(j, c - j + 1); i = c; }
                    else if (j + 1 < d.Count && d[j].Kind == Tk.Word && d[j + 1].Kind == Tk.LP) { int c = MatchParen(d, j + 1); expr = d.GetRange(j, c - j + 1); i = c; }
                    else if (j < d.Count && d[j].IsOp("-") && j + 1 < d.Count) { expr = d.GetRange(j, 2); i = j + 1; }
                    else if (j < d.Count) { expr = new List<Token> { d[j] }; i = j; }
                    string rendered = Lexer.Render(expr).ToLowerInvariant().Replace(" ", "");
                    if (rendered.Contains("getdate()") || rendered.Contains("current_timestamp") || rendered.Contains("sysdatetime()"))
                        res.Add(Lexer.Raw("(" + NowLocal + ")"));
                    else if (expr.Count == 1 && (expr[0].Kind == Tk.Num || expr[0].Kind == Tk.Str || expr[0].IsWord("null"))) res.AddRange(expr);
                    else { res.Add(new Token(Tk.LP, "(")); res.AddRange(expr); res.Add(new Token(Tk.RP, ")")); }
                    continue;
                }
                res.Add(x);
            }
            if (text && !collate) res.Add(Lexer.Raw("COLLATE NOCASE"));
            return res;
        }

        private static bool IsColumnKeyword(Token x) =>
            x.IsWord("not") || x.IsWord("null") || x.IsWord("identity") || x.IsWord("primary") || x.IsWord("default") ||
            x.IsWord("constraint") || x.IsWord("collate") || x.IsWord("unique") || x.IsWord("references") || x.IsWord("check");
    }
}
