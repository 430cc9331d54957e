// Plain stand-in for SQL Server with the ERP's databases, which cannot be had on these machines.
// This file: splits a T-SQL batch into statements and the few control blocks the project uses
// (BEGIN … END, IF … ELSE, BEGIN TRY … END TRY BEGIN CATCH … END CATCH). Not a SQL parser: a
// statement is the run of tokens up to ';' or up to the next statement keyword at the top level.
using System;
using System.Collections.Generic;
using System.Linq;

namespace SqlServerStandIn
{
    internal abstract class Node { }

    internal sealed class StmtNode : Node
    {
        public List<Token> Tokens;
        public string Kind => Tokens.Count > 0 && Tokens[0].Kind == Tk.Word ? Tokens[0].Lower : "";
        public StmtNode(List<Token> tokens) { Tokens = tokens; }
        public override string ToString() => Lexer.Render(Tokens);
    }

    internal sealed class BlockNode : Node { public List<Node> Body = new List<Node>(); }

    internal sealed class IfNode : Node
    {
        public List<Token> Condition;
        public Node Then, Else;
    }

    internal sealed class WhileNode : Node
    {
        public List<Token> Condition;
        public Node Body;
    }

    internal sealed class TryNode : Node
    {
        public BlockNode Try = new BlockNode(), Catch = new BlockNode();
    }

    internal sealed class Parser
    {
        /// <summary>
        /// A GO token here only ends the statement before it and starts a new one; SQL Server has
        /// no GO keyword, because client tools treat that word as a batch separator and never send
        /// it to the server.
        /// </summary>
        private static readonly HashSet<string> StatementStart = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "select", "insert", "update", "delete", "merge", "use", "declare", "set", "if", "else", "begin", "end",
            "exec", "execute", "create", "drop", "alter", "truncate", "print", "return", "commit", "rollback",
            "while", "raiserror", "throw", "go", "save", "waitfor", "break", "continue", "grant", "revoke", "dbcc",
            "checkpoint", "open", "close", "fetch", "deallocate"
        };

        private readonly List<Token> _t;
        private int _p;

        public Parser(List<Token> tokens) { _t = tokens; }

        public static List<Node> ParseBatch(string sql)
        {
            var parser = new Parser(Lexer.Tokenize(sql));
            var list = new List<Node>();
            while (true)
            {
                parser.SkipSemis();
                if (parser.AtEnd) break;
                if (parser.Peek().IsWord("end") || parser.Peek().IsWord("else"))
                    throw new TsqlException(156, "Incorrect syntax near the keyword '" + parser.Peek().Text + "'.");
                list.Add(parser.ParseStatement());
            }
            return list;
        }

        private bool AtEnd => _p >= _t.Count;
        private Token Peek(int ahead = 0) => _p + ahead < _t.Count ? _t[_p + ahead] : null;
        private void SkipSemis() { while (!AtEnd && _t[_p].Kind == Tk.Semi) _p++; }

        private Node ParseStatement()
        {
            SkipSemis();
            var t = Peek();
            if (t == null) return new BlockNode();
            if (t.IsWord("begin"))
            {
                var next = Peek(1);
                if (next != null && next.IsWord("try")) return ParseTry();
                if (next != null && (next.IsWord("tran") || next.IsWord("transaction") || next.IsWord("distributed")))
                    return ParseSimple();
                _p++;
                var block = new BlockNode();
                while (true)
                {
                    SkipSemis();
                    if (AtEnd) throw new TsqlException(102, "Incorrect syntax near 'begin': missing 'end'.");
                    if (Peek().IsWord("end") && !(Peek(1) != null && (Peek(1).IsWord("try") || Peek(1).IsWord("catch")))) { _p++; break; }
                    block.Body.Add(ParseStatement());
                }
                return block;
            }
            if (t.IsWord("if") || t.IsWord("while"))
            {
                bool isIf = t.IsWord("if");
                _p++;
                var cond = new List<Token>();
                int depth = 0, caseDepth = 0;
                while (!AtEnd)
                {
                    var c = Peek();
                    if (c.Kind == Tk.LP) depth++;
                    else if (c.Kind == Tk.RP) depth--;
                    else if (depth == 0 && c.Kind == Tk.Word)
                    {
                        if (c.IsWord("case")) caseDepth++;
                        else if (c.IsWord("end") && caseDepth > 0) caseDepth--;
                        else if (caseDepth > 0) { }
                        else if (StatementStart.Contains(c.Text) && cond.Count > 0) break;
                    }
                    cond.Add(c);
                    _p++;
                }
                var body = ParseStatement();
                if (!isIf) return new WhileNode { Condition = cond, Body = body };
                var node = new IfNode { Condition = cond, Then = body };
                int save = _p;
                SkipSemis();
                if (!AtEnd && Peek().IsWord("else"))
                {
                    _p++;
                    node.Else = ParseStatement();
                }
                else _p = save;
                return node;
            }
            return ParseSimple();
        }

        private TryNode ParseTry()
        {
            _p += 2; // begin try
            var node = new TryNode();
            while (true)
            {
                SkipSemis();
                if (AtEnd) throw new TsqlException(102, "Incorrect syntax: missing 'end try'.");
                if (Peek().IsWord("end") && Peek(1) != null && Peek(1).IsWord("try")) { _p += 2; break; }
                node.Try.Body.Add(ParseStatement());
            }
            SkipSemis();
            if (!(Peek() != null && Peek().IsWord("begin") && Peek(1) != null && Peek(1).IsWord("catch")))
                throw new TsqlException(102, "Incorrect syntax: 'begin catch' expected after 'end try'.");
            _p += 2;
            while (true)
            {
                SkipSemis();
                if (AtEnd) throw new TsqlException(102, "Incorrect syntax: missing 'end catch'.");
                if (Peek().IsWord("end") && Peek(1) != null && Peek(1).IsWord("catch")) { _p += 2; break; }
                node.Catch.Body.Add(ParseStatement());
            }
            return node;
        }

        private StmtNode ParseSimple()
        {
            var first = Peek();
            string kind = first.Kind == Tk.Word ? first.Lower : "";
            var tokens = new List<Token> { first };
            _p++;
            if (kind == "use")
            {
                // use NAME
                if (!AtEnd && Peek().IsName) { tokens.Add(Peek()); _p++; }
                return new StmtNode(tokens);
            }
            if (kind == "begin" || kind == "commit" || kind == "rollback" || kind == "save")
            {
                // begin/commit/rollback/save [tran|transaction|work] [name]
                if (!AtEnd && (Peek().IsWord("distributed"))) { tokens.Add(Peek()); _p++; }
                if (!AtEnd && (Peek().IsWord("tran") || Peek().IsWord("transaction") || Peek().IsWord("work"))) { tokens.Add(Peek()); _p++; }
                if (!AtEnd && (Peek().Kind == Tk.Var || (Peek().IsName && !StatementStart.Contains(Peek().Text)))) { tokens.Add(Peek()); _p++; }
                return new StmtNode(tokens);
            }
            int depth = 0, caseDepth = 0;
            bool sawSet = false, sawValues = false, sawSelect = kind == "select", sawVerb = false;
            while (!AtEnd)
            {
                var t = Peek();
                if (t.Kind == Tk.Semi && depth == 0) { _p++; break; }
                if (t.Kind == Tk.LP) depth++;
                else if (t.Kind == Tk.RP) { if (depth == 0) break; depth--; }
                else if (depth == 0 && t.Kind == Tk.Word)
                {
                    string w = t.Lower;
                    if (w == "case") caseDepth++;
                    else if (w == "end" && caseDepth > 0) caseDepth--;
                    else if (caseDepth > 0) { }
                    else if (w == "values") sawValues = true;
                    else if (kind != "merge" && StatementStart.Contains(w))
                    {
                        var prev = tokens[tokens.Count - 1];
                        bool cont = false;
                        if (w == "select")
                        {
                            if (prev.IsWord("union") || prev.IsWord("all") || prev.IsWord("except") || prev.IsWord("intersect")) cont = true;
                            else if ((kind == "create" || kind == "alter") && prev.IsWord("as") && !sawSelect) { cont = true; sawSelect = true; }
                            else if (kind == "insert" && !sawValues && !sawSelect) { cont = true; sawSelect = true; }
                            else if (kind == "with" && !sawVerb) { cont = true; sawVerb = true; }
                        }
                        else if (w == "set")
                        {
                            if (kind == "update" && !sawSet) { cont = true; sawSet = true; }
                        }
                        else if (w == "insert" || w == "update" || w == "delete")
                        {
                            if (kind == "with" && !sawVerb) { cont = true; sawVerb = true; }
                        }
                        // Every other statement keyword at the top level ends the statement. So
                        // MERGE after a WITH clause, INSERT … EXEC, and a SELECT that feeds an
                        // INSERT written after a WITH clause are each split here, where SQL Server
                        // reads each as a single statement.
                        if (!cont) break;
                    }
                }
                tokens.Add(t);
                _p++;
            }
            return new StmtNode(tokens);
        }
    }
}
