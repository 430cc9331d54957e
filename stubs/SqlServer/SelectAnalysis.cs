// Plain stand-in for SQL Server with the ERP's databases, which cannot be had on these machines.
// This file: reads the select list of a T-SQL statement to give each result column the name and
// type SQL Server would give it (cast/convert targets, count → int, column types from the catalog;
// an expression without alias has no name). SQLite knows declared types only of plain columns.
using System;
using System.Collections.Generic;
using System.Linq;

namespace SqlServerStandIn
{
    /// <summary>
    /// Works out the name and a type for each result column of a statement from its tokens.
    /// Parenthesized derived tables are analyzed first, innermost first, and their column types go
    /// into a per-thread map that is cleared when Analyze ends. The top-level select list, or an
    /// OUTPUT clause, is then split into items. Each item is typed from a literal, a known
    /// function, a derived or catalog column, or arithmetic. A star item, an unsplittable list or
    /// any exception makes the whole result null.
    /// </summary>
    internal static class SelectAnalysis
    {
        internal sealed class Item
        {
            public string Name;
            public string Type;
            public bool IsColumn;
        }

        // derived tables of the statement being analyzed: alias -> column name -> type
        [ThreadStatic] private static Dictionary<string, Dictionary<string, string>> _derived;

        public static List<Item> Analyze(List<Token> t, Session s)
        {
            try
            {
                _derived = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
                // ( select … ) [as] alias: the derived table's column types, innermost first
                for (int i = t.Count - 1; i >= 0; i--)
                {
                    if (t[i].Kind != Tk.LP || i + 1 >= t.Count || !t[i + 1].IsWord("select")) continue;
                    int close = Rewriter.MatchParen(t, i);
                    int a = close + 1;
                    if (a < t.Count && t[a].IsWord("as")) a++;
                    if (a >= t.Count || !t[a].IsName) continue;
                    var items = AnalyzeInner(t.GetRange(i + 1, close - i - 1), s);
                    if (items == null) continue;
                    var cols = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    foreach (var it in items) if (!string.IsNullOrEmpty(it.Name) && it.Type != null && !cols.ContainsKey(it.Name)) cols[it.Name] = it.Type;
                    _derived[t[a].Text] = cols;
                }
                return AnalyzeInner(t, s);
            }
            catch (Exception) { return null; }
            finally { _derived = null; }
        }

        private static List<Item> AnalyzeInner(List<Token> t, Session s)
        {
            int n = t.Count;
            while (n > 0 && t[n - 1].Kind == Tk.Semi) n--;
            int sel;
            if (t[0].IsWord("insert") || t[0].IsWord("update") || t[0].IsWord("delete"))
                return Output(t, n);
            sel = Rewriter.FindTop(t, 0, n, "select");
            if (sel < 0) return null;
            int k = sel + 1;
            if (k < n && (t[k].IsWord("distinct") || t[k].IsWord("all"))) k++;
            if (k < n && t[k].IsWord("top"))
            {
                k++;
                if (k < n && t[k].Kind == Tk.LP) k = Rewriter.MatchParen(t, k) + 1; else k++;
                if (k < n && t[k].IsWord("percent")) k++;
                if (k + 1 < n && t[k].IsWord("with") && t[k + 1].IsWord("ties")) k += 2;
            }
            int end = Rewriter.FindTop(t, k, n, "from", "into", "where", "union", "order", "group", "having", "except", "intersect", "option");
            if (end < 0) end = n;
            var res = new List<Item>();
            foreach (var it in Rewriter.SplitTop(t, k, end))
            {
                var item = ItemOf(t, it.Item1, it.Item2, s);
                if (item == null) return null;
                res.Add(item);
            }
            return res;
        }

        private static List<Item> Output(List<Token> t, int n)
        {
            int o = Rewriter.FindTop(t, 0, n, "output");
            if (o < 0) return null;
            int end = Rewriter.FindTop(t, o + 1, n, "values", "select", "where", "from", "default");
            if (end < 0) end = n;
            var res = new List<Item>();
            foreach (var it in Rewriter.SplitTop(t, o + 1, end))
            {
                var last = t[it.Item2 - 1];
                res.Add(new Item { Name = last.Text, Type = null, IsColumn = true });
            }
            return res;
        }

        private static Item ItemOf(List<Token> t, int s, int e, Session ses)
        {
            if (e <= s) return null;
            // * or x.*
            if (t[e - 1].IsOp("*") && (e - s == 1 || t[e - 2].Kind == Tk.Dot)) return null;
            string alias = null;
            if (e - s >= 3 && t[e - 2].IsWord("as") && (t[e - 1].IsName || t[e - 1].Kind == Tk.Str)) { alias = t[e - 1].Text; e -= 2; }
            else if (e - s >= 2 && (t[e - 1].IsName || t[e - 1].Kind == Tk.Str) && t[e - 2].Kind != Tk.Dot && EndsExpression(t[e - 2]) && !IsKeyword(t[e - 1]))
            { alias = t[e - 1].Text; e -= 1; }
            else if (e - s >= 3 && (t[s].IsName || t[s].Kind == Tk.Str) && t[s + 1].IsOp("=")) { alias = t[s].Text; s += 2; }
            string type = TypeOf(t, s, e, ses);
            string name = alias;
            if (name == null)
            {
                bool chain = true;
                for (int i = s; i < e; i++)
                {
                    bool expectName = (i - s) % 2 == 0;
                    if (expectName ? !t[i].IsName : t[i].Kind != Tk.Dot) { chain = false; break; }
                }
                name = chain ? t[e - 1].Text : "";
            }
            bool isColumn = t[s].IsName && (e - s) % 2 == 1 && Enumerable.Range(s, e - s).All(i => (i - s) % 2 == 0 ? t[i].IsName : t[i].Kind == Tk.Dot)
                            && !(e - s == 1 && t[s].IsWord("null"));
            return new Item { Name = name, Type = type, IsColumn = isColumn };
        }

        private static bool EndsExpression(Token x) =>
            (x.IsName && !IsKeyword(x)) || x.Kind == Tk.RP || x.Kind == Tk.Str || x.Kind == Tk.Num || x.Kind == Tk.Var || x.IsWord("end") || x.IsWord("null");

        private static readonly HashSet<string> Keywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "and", "or", "not", "in", "is", "like", "between", "case", "when", "then", "else", "end", "as", "from", "select", "distinct", "null", "exists"
        };

        private static bool IsKeyword(Token x) => x.Kind == Tk.Word && Keywords.Contains(x.Text);

        private static string TypeOf(List<Token> t, int s, int e, Session ses)
        {
            if (e <= s) return null;
            if (e - s == 1)
            {
                var x = t[s];
                switch (x.Kind)
                {
                    case Tk.Str: return "nvarchar";
                    case Tk.Num:
                        if (x.Text.Contains('e') || x.Text.Contains('E')) return "float";
                        // Precision is fixed at 38 here. SQL Server sizes a decimal literal to its
                        // digits, so 1.25 is numeric(3,2) there.
                        if (x.Text.Contains('.')) return "decimal(38," + (x.Text.Length - x.Text.IndexOf('.') - 1) + ")";
                        // Every integer literal gives int here. SQL Server types an integer
                        // literal beyond the int range as numeric.
                        return "int";
                    case Tk.Var: return null;
                    case Tk.Word:
                        if (x.IsWord("null")) return null;
                        if (x.IsWord("current_timestamp")) return "datetime";
                        break;
                }
            }
            if (t[s].IsOp("-") || t[s].IsOp("+")) return TypeOf(t, s + 1, e, ses);
            // a whole parenthesized expression or scalar subquery
            if (t[s].Kind == Tk.LP && Rewriter.MatchParen(t, s) == e - 1)
            {
                if (s + 1 < e && t[s + 1].IsWord("select"))
                {
                    var inner = t.GetRange(s + 1, e - s - 2);
                    var items = AnalyzeInner(inner, ses);
                    return items != null && items.Count > 0 ? items[0].Type : null;
                }
                return TypeOf(t, s + 1, e - 1, ses);
            }
            // case … end
            if (t[s].IsWord("case"))
            {
                int depth = 0, caseDepth = 0;
                for (int i = s + 1; i < e; i++)
                {
                    if (t[i].Kind == Tk.LP) depth++;
                    else if (t[i].Kind == Tk.RP) depth--;
                    else if (depth == 0 && t[i].IsWord("case")) caseDepth++;
                    else if (depth == 0 && t[i].IsWord("end")) { if (caseDepth == 0) break; caseDepth--; }
                    else if (depth == 0 && caseDepth == 0 && (t[i].IsWord("then") || t[i].IsWord("else")))
                    {
                        int j = Rewriter.FindTop(t, i + 1, e, "when", "else", "end");
                        if (j < 0) j = e - 1;
                        var ty = TypeOf(t, i + 1, j, ses);
                        // Here the first branch with a known type decides. SQL Server takes the
                        // result type with the highest data type precedence among the branches.
                        if (ty != null) return ty;
                    }
                }
                return null;
            }
            // function call covering the whole expression
            if (t[s].Kind == Tk.Word && s + 1 < e && t[s + 1].Kind == Tk.LP && Rewriter.MatchParen(t, s + 1) == e - 1)
            {
                string f = t[s].Lower;
                int open = s + 1, close = e - 1;
                var args = Rewriter.SplitTop(t, open + 1, close);
                switch (f)
                {
                    case "cast":
                        {
                            int asIdx = -1, depth = 0;
                            for (int i = open + 1; i < close; i++)
                            {
                                if (t[i].Kind == Tk.LP) depth++;
                                else if (t[i].Kind == Tk.RP) depth--;
                                else if (depth == 0 && t[i].IsWord("as")) asIdx = i;
                            }
                            return asIdx < 0 ? null : Lexer.Render(t, asIdx + 1, close).Replace(" ", "");
                        }
                    case "convert":
                    case "try_convert":
                        return args.Count > 0 ? Lexer.Render(t, args[0].Item1, args[0].Item2).Replace(" ", "") : null;
                    case "count": return "int";
                    case "count_big": return "bigint";
                    case "isnull":
                    case "coalesce":
                    case "max":
                    case "min":
                    case "sum":
                    case "abs":
                    case "round":
                    case "nullif":
                    case "avg":
                    case "floor":
                    case "ceiling":
                        foreach (var a in args)
                        {
                            var ty = TypeOf(t, a.Item1, a.Item2, ses);
                            if (ty != null) return ty;
                            // For coalesce the first typed argument wins here. SQL Server uses the
                            // highest-precedence type among all its arguments.
                            if (f != "isnull" && f != "coalesce") break;
                        }
                        return null;
                    case "iif":
                        // Only the true value's type counts here. SQL Server weighs both result
                        // values by precedence.
                        return args.Count > 1 ? TypeOf(t, args[1].Item1, args[1].Item2, ses) : null;
                    case "len":
                    case "datalength":
                    case "charindex":
                    case "datediff":
                    case "year":
                    case "month":
                    case "day":
                    case "datepart":
                    case "error_number":
                    case "error_severity":
                    case "error_state":
                    case "error_line":
                    case "col_length":
                    case "object_id":
                        return "int";
                    case "getdate":
                    // Both give datetime here. SQL Server returns datetime2(7) for sysdatetime and
                    // the date argument's type for dateadd.
                    case "sysdatetime":
                    case "getutcdate":
                    case "dateadd":
                        return "datetime";
                    case "scope_identity":
                        return "decimal(38,0)";
                    case "ltrim":
                    case "rtrim":
                    case "trim":
                    case "upper":
                    case "lower":
                    case "left":
                    case "right":
                    case "substring":
                    case "replace":
                    case "concat":
                    // newid is typed nvarchar here. SQL Server returns uniqueidentifier.
                    case "newid":
                    case "error_message":
                    case "error_procedure":
                    case "datename":
                    case "db_name":
                    case "str":
                    case "format":
                        return "nvarchar";
                    default:
                        return null;
                }
            }
            // a column
            if (t[s].IsName && (e - s) % 2 == 1)
            {
                bool chain = true;
                for (int i = s; i < e; i++)
                {
                    bool expectName = (i - s) % 2 == 0;
                    if (expectName ? !t[i].IsName : t[i].Kind != Tk.Dot) { chain = false; break; }
                }
                if (chain)
                {
                    string col = t[e - 1].Text;
                    if (e - s == 3 && _derived != null && _derived.TryGetValue(t[s].Text, out var dcols) && dcols.TryGetValue(col, out var dty))
                        return dty;
                    if (e - s >= 3)
                    {
                        string table = t[e - 3].Text;
                        string schema = e - s >= 5 ? t[e - 5].Text : null;
                        if (schema != null && !schema.Equals("dbo", StringComparison.OrdinalIgnoreCase)) table = schema + "_" + table;
                        var ty = ses.Server.Catalog.ColumnType(null, table, col);
                        if (ty != null) return ty;
                    }
                    return ses.Server.Catalog.AnyColumnType(col);
                }
            }
            // arithmetic: + - * / % at the top level
            var operands = new List<Tuple<int, int>>();
            var ops = new List<string>();
            int depth2 = 0, start = s;
            for (int i = s; i < e; i++)
            {
                var x = t[i];
                if (x.Kind == Tk.LP) depth2++;
                else if (x.Kind == Tk.RP) depth2--;
                else if (depth2 == 0 && i > start && x.Kind == Tk.Op && (x.Text == "+" || x.Text == "-" || x.Text == "*" || x.Text == "/" || x.Text == "%" || x.Text == "||"))
                {
                    operands.Add(Tuple.Create(start, i));
                    ops.Add(x.Text);
                    start = i + 1;
                }
                else if (depth2 == 0 && x.Kind == Tk.Word && IsKeyword(x)) return null;
            }
            if (operands.Count == 0) return null;
            operands.Add(Tuple.Create(start, e));
            var types = operands.Select(o => TypeOf(t, o.Item1, o.Item2, ses)).ToList();
            if (types.Any(ty => ty != null && Catalog.IsTextType(ty))) return "nvarchar";
            if (types.Any(ty => ty == null)) return null;
            var outs = types.Select(Catalog.OutTypeOf).ToList();
            if (outs.Any(o => o == null)) return null;
            if (outs.Any(o => o.Type == OutType.Float)) return "float";
            // Decimal arithmetic always gets precision 38 and a scale of at least 2 here. SQL
            // Server derives both from the operands and the operator.
            if (outs.Any(o => o.Type == OutType.Decimal)) return "decimal(38," + Math.Max(2, (int)outs.Max(o => o.Type == OutType.Decimal ? o.Scale : 0)) + ")";
            if (outs.Any(o => o.Type == OutType.DateTime)) return "datetime";
            if (outs.All(o => o.Type == OutType.Int || o.Type == OutType.Bit)) return "int";
            if (outs.All(o => o.Type == OutType.Int || o.Type == OutType.BigInt || o.Type == OutType.Bit)) return "bigint";
            return null;
        }
    }
}
