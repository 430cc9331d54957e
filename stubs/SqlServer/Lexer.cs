// Plain stand-in for SQL Server with the ERP's databases, which cannot be had on these machines.
// This file: T-SQL tokens, and rendering tokens back into SQLite text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SqlServerStandIn
{
    internal enum Tk { Word, QIdent, Str, Num, Var, SysVar, Op, LP, RP, Comma, Dot, Semi, Blob, Raw }

    internal sealed class Token
    {
        public Tk Kind;
        public string Text;   // word/identifier text, string value (unescaped), operator, number
        public Token(Tk kind, string text) { Kind = kind; Text = text; }

        public bool IsWord(string w) => Kind == Tk.Word && string.Equals(Text, w, StringComparison.OrdinalIgnoreCase);
        public bool IsName => Kind == Tk.Word || Kind == Tk.QIdent;
        public string Lower => Text.ToLowerInvariant();
        public bool IsOp(string op) => Kind == Tk.Op && Text == op;
        public override string ToString() => Lexer.Render(new List<Token> { this });
        public Token Clone() => new Token(Kind, Text);
    }

    internal static class Lexer
    {
        public static List<Token> Tokenize(string sql)
        {
            var list = new List<Token>();
            int i = 0, n = sql.Length;
            while (i < n)
            {
                char c = sql[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '-' && i + 1 < n && sql[i + 1] == '-')
                {
                    while (i < n && sql[i] != '\n') i++;
                    continue;
                }
                if (c == '/' && i + 1 < n && sql[i + 1] == '*')
                {
                    int depth = 1; i += 2;
                    while (i < n && depth > 0)
                    {
                        if (sql[i] == '/' && i + 1 < n && sql[i + 1] == '*') { depth++; i += 2; }
                        else if (sql[i] == '*' && i + 1 < n && sql[i + 1] == '/') { depth--; i += 2; }
                        else i++;
                    }
                    continue;
                }
                // The N prefix is dropped here, so N'…' and '…' give the same Str token; SQL
                // Server types the first as nvarchar and the second as varchar.
                if ((c == 'N' || c == 'n') && i + 1 < n && sql[i + 1] == '\'') { i++; c = '\''; }
                if (c == '\'')
                {
                    var sb = new StringBuilder();
                    i++;
                    while (i < n)
                    {
                        if (sql[i] == '\'')
                        {
                            if (i + 1 < n && sql[i + 1] == '\'') { sb.Append('\''); i += 2; continue; }
                            i++; break;
                        }
                        sb.Append(sql[i++]);
                    }
                    // A string with no closing quote keeps the rest of the text as its value and
                    // adds no error; SQL Server rejects such a batch with an unclosed quotation
                    // mark error.
                    list.Add(new Token(Tk.Str, sb.ToString()));
                    continue;
                }
                if (c == '[')
                {
                    var sb = new StringBuilder();
                    i++;
                    while (i < n)
                    {
                        if (sql[i] == ']')
                        {
                            if (i + 1 < n && sql[i + 1] == ']') { sb.Append(']'); i += 2; continue; }
                            i++; break;
                        }
                        sb.Append(sql[i++]);
                    }
                    // An unclosed bracket likewise takes the rest of the text as the name without
                    // complaint, where SQL Server raises an error.
                    list.Add(new Token(Tk.QIdent, sb.ToString()));
                    continue;
                }
                // Double quotes always delimit an identifier here, as SQL Server does with
                // QUOTED_IDENTIFIER ON; with that setting OFF, SQL Server reads them as a string
                // literal instead.
                if (c == '"')
                {
                    var sb = new StringBuilder();
                    i++;
                    while (i < n)
                    {
                        if (sql[i] == '"')
                        {
                            if (i + 1 < n && sql[i + 1] == '"') { sb.Append('"'); i += 2; continue; }
                            i++; break;
                        }
                        sb.Append(sql[i++]);
                    }
                    list.Add(new Token(Tk.QIdent, sb.ToString()));
                    continue;
                }
                if (c == '0' && i + 1 < n && (sql[i + 1] == 'x' || sql[i + 1] == 'X'))
                {
                    int s = i + 2; i = s;
                    while (i < n && Uri.IsHexDigit(sql[i])) i++;
                    list.Add(new Token(Tk.Blob, sql.Substring(s, i - s)));
                    continue;
                }
                if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(sql[i + 1])))
                {
                    int s = i;
                    while (i < n && char.IsDigit(sql[i])) i++;
                    if (i < n && sql[i] == '.') { i++; while (i < n && char.IsDigit(sql[i])) i++; }
                    if (i < n && (sql[i] == 'e' || sql[i] == 'E') && i + 1 < n && (char.IsDigit(sql[i + 1]) || ((sql[i + 1] == '+' || sql[i + 1] == '-') && i + 2 < n && char.IsDigit(sql[i + 2]))))
                    {
                        i += 2;
                        while (i < n && char.IsDigit(sql[i])) i++;
                    }
                    list.Add(new Token(Tk.Num, sql.Substring(s, i - s)));
                    continue;
                }
                if (c == '@')
                {
                    bool sys = i + 1 < n && sql[i + 1] == '@';
                    int s = i + (sys ? 2 : 1);
                    i = s;
                    while (i < n && IsIdentChar(sql[i])) i++;
                    list.Add(new Token(sys ? Tk.SysVar : Tk.Var, sql.Substring(s, i - s)));
                    continue;
                }
                if (IsIdentStart(c))
                {
                    int s = i;
                    while (i < n && IsIdentChar(sql[i])) i++;
                    list.Add(new Token(Tk.Word, sql.Substring(s, i - s)));
                    continue;
                }
                switch (c)
                {
                    case '(': list.Add(new Token(Tk.LP, "(")); i++; continue;
                    case ')': list.Add(new Token(Tk.RP, ")")); i++; continue;
                    case ',': list.Add(new Token(Tk.Comma, ",")); i++; continue;
                    case '.': list.Add(new Token(Tk.Dot, ".")); i++; continue;
                    case ';': list.Add(new Token(Tk.Semi, ";")); i++; continue;
                }
                string two = i + 1 < n ? sql.Substring(i, 2) : "";
                if (two == "<>" || two == "!=" || two == "<=" || two == ">=" || two == "!<" || two == "!>" || two == "||" ||
                    two == "+=" || two == "-=" || two == "*=" || two == "/=" || two == "::")
                {
                    list.Add(new Token(Tk.Op, two)); i += 2; continue;
                }
                list.Add(new Token(Tk.Op, c.ToString()));
                i++;
            }
            return list;
        }

        private static bool IsIdentStart(char c) => char.IsLetter(c) || c == '_' || c == '#';
        private static bool IsIdentChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '#' || c == '$' || c == '@';

        /// <summary>Renders tokens as SQLite text.</summary>
        public static string Render(List<Token> tokens) => Render(tokens, 0, tokens.Count);

        public static string Render(List<Token> tokens, int start, int end)
        {
            var sb = new StringBuilder();
            Token prev = null;
            for (int i = start; i < end; i++)
            {
                var t = tokens[i];
                if (prev != null && NeedSpace(prev, t)) sb.Append(' ');
                switch (t.Kind)
                {
                    case Tk.QIdent: sb.Append('"').Append(t.Text.Replace("\"", "\"\"")).Append('"'); break;
                    case Tk.Str: sb.Append('\'').Append(t.Text.Replace("'", "''")).Append('\''); break;
                    case Tk.Var: sb.Append('@').Append(t.Text); break;
                    case Tk.SysVar: sb.Append("@@").Append(t.Text); break;
                    case Tk.Blob: sb.Append("x'").Append(t.Text.Length % 2 == 1 ? "0" + t.Text : t.Text).Append('\''); break;
                    default: sb.Append(t.Text); break;
                }
                prev = t;
            }
            return sb.ToString();
        }

        private static bool NeedSpace(Token prev, Token t)
        {
            if (t.Kind == Tk.Dot || prev.Kind == Tk.Dot) return false;
            if (t.Kind == Tk.Comma || t.Kind == Tk.RP || t.Kind == Tk.Semi) return false;
            if (prev.Kind == Tk.LP) return false;
            if (t.Kind == Tk.LP && (prev.Kind == Tk.Word)) return false;
            return true;
        }

        public static Token Word(string w) => new Token(Tk.Word, w);
        public static Token Str(string s) => new Token(Tk.Str, s);
        public static Token Num(string s) => new Token(Tk.Num, s);
        public static Token Raw(string s) => new Token(Tk.Raw, s);

        /// <summary>A value as a SQL literal token.</summary>
        public static Token Literal(object v)
        {
            if (v == null || v is DBNull) return Word("null");
            if (v is string s) return Str(s);
            if (v is bool b) return Num(b ? "1" : "0");
            if (v is double d) return Num(d.ToString("R", CultureInfo.InvariantCulture));
            if (v is decimal m) return Num(m.ToString(CultureInfo.InvariantCulture));
            if (v is DateTime dt) return Str(Values.FormatDate(dt));
            if (v is byte[] bytes)
            {
                var sb = new StringBuilder();
                foreach (var x in bytes) sb.Append(x.ToString("x2"));
                return new Token(Tk.Blob, sb.ToString());
            }
            return Num(Convert.ToString(v, CultureInfo.InvariantCulture));
        }
    }
}
