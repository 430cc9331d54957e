// Plain stand-in for SQL Server with the ERP's databases, which cannot be had on these machines.
// This file: one client session — its SQLite connection (the login database as SQLite's main, every
// other database attached under its name), the current database, transactions, batch variables,
// and the small interpreter for the control statements (IF/ELSE, BEGIN/END, TRY/CATCH, DECLARE,
// SET, SELECT @v = …, USE, EXEC, MERGE).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>
    /// Runs one client's T-SQL batches on a SQLite connection: a batch is parsed into nodes,
    /// control statements are interpreted here, and every other statement is rewritten to SQLite
    /// SQL and run, its results and errors collected as events. Unlike SQL Server, any error ends
    /// the whole batch, TRY/CATCH included only where it encloses the failing statement, and only a
    /// few T-SQL features are covered: table variables, cursors, CREATE INDEX, dynamic EXEC and
    /// most stored procedures raise errors instead.
    /// </summary>
    internal sealed class TsqlException : Exception
    {
        public int Number;
        public byte State = 1;
        public byte Class = 16;
        public TsqlException(int number, string message, byte cls = 16) : base(message) { Number = number; Class = cls; }
    }

    internal enum EventKind { Columns, Done, Error, EnvDatabase, BeginTran, CommitTran, RollbackTran }

    internal sealed class ResultEvent
    {
        public EventKind Kind;
        public List<OutColumn> Columns;
        public List<object[]> Rows;
        public bool HasCount, IsError;
        public long Count;
        public ushort CurCmd;
        public TsqlException Error;
        public string NewValue, OldValue;

        public static ResultEvent MakeError(TsqlException e) => new ResultEvent { Kind = EventKind.Error, Error = e };
    }

    internal sealed class Variable
    {
        public object Value = DBNull.Value;
        public string Type;
    }

    internal sealed class Session : IDisposable
    {
        private sealed class ReturnSignal : Exception { }

        public readonly Server Server;
        public string MainDatabase { get; private set; }
        public string CurrentDatabase { get; private set; }
        public string LoginDatabase { get; private set; }
        public int TranCount { get; private set; }
        public long LastRowCount { get; private set; }
        public int LastErrorNumber { get; private set; }
        public TsqlException CaughtError { get; private set; }

        private SqliteConnection _con;
        private Dictionary<string, Variable> _vars = new Dictionary<string, Variable>(StringComparer.OrdinalIgnoreCase);
        private List<ResultEvent> _events = new List<ResultEvent>();
        private readonly List<string> _savepoints = new List<string>();
        private bool _fmtOnly;

        public Session(Server server, string database)
        {
            Server = server;
            var cat = server.Catalog;
            if (!cat.IsDatabase(database))
                throw new TsqlException(4060, "Database '" + database + "' does not exist.");
            MainDatabase = CurrentDatabase = LoginDatabase = cat.CanonicalDb(database);
            _con = Open(server, MainDatabase);
        }

        internal static SqliteConnection Open(Server server, string mainDb)
        {
            Functions.Register();
            var cat = server.Catalog;
            var con = new SqliteConnection("Data Source=" + cat.FileOf(mainDb) + ";Version=3;Pooling=False");
            con.Open();
            Execute(con, "pragma busy_timeout = 10000");
            Execute(con, "pragma synchronous = normal");
            foreach (var db in cat.DatabaseNames)
            {
                if (db.Equals(mainDb, StringComparison.OrdinalIgnoreCase)) continue;
                Execute(con, "attach database '" + cat.FileOf(db).Replace("'", "''") + "' as \"" + db + "\"");
            }
            return con;
        }

        private static void Execute(SqliteConnection con, string sql)
        {
            using (var cmd = con.CreateCommand())
            {
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }
        }

        public SqliteConnection Connection => _con;

        public void Dispose()
        {
            try { if (TranCount > 0) Execute(_con, "rollback"); } catch { }
            try { _con?.Close(); _con?.Dispose(); } catch { }
            _con = null;
        }

        public string DbAlias(string db) =>
            db.Equals(MainDatabase, StringComparison.OrdinalIgnoreCase) ? "main" : Server.Catalog.CanonicalDb(db);

        public string DbFromAlias(string alias) =>
            alias.Equals("main", StringComparison.OrdinalIgnoreCase) ? MainDatabase : Server.Catalog.CanonicalDb(alias);

        public bool IsStringVariable(string name)
        {
            if (!_vars.TryGetValue(name, out var v)) return false;
            if (v.Type != null) return Catalog.IsTextType(v.Type);
            return v.Value is string;
        }

        /// <summary>A pooled connection is reused: back to the login state.</summary>
        public void Reset()
        {
            if (TranCount > 0) { try { Execute(_con, "rollback"); } catch { } }
            TranCount = 0;
            _savepoints.Clear();
            CurrentDatabase = LoginDatabase;
            _vars.Clear();
            _fmtOnly = false;
            CaughtError = null;
        }

        // ------------------------------------------------------------------ transactions

        public bool BeginTransaction()
        {
            bool started = TranCount == 0;
            if (started) Execute(_con, "begin");
            TranCount++;
            return started;
        }

        public void CommitAll()
        {
            if (TranCount == 0) throw new TsqlException(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            SqliteCommit();
            TranCount = 0;
            _savepoints.Clear();
        }

        private void SqliteCommit()
        {
            try { Execute(_con, "commit"); }
            catch (SqliteException ex) when (ex.Message.Contains("no transaction is active")) { }
        }

        public void Rollback()
        {
            if (TranCount == 0) throw new TsqlException(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            try { Execute(_con, "rollback"); }
            catch (SqliteException ex) when (ex.Message.Contains("no transaction is active")) { }
            TranCount = 0;
            _savepoints.Clear();
        }

        public bool HasSavepoint(string name) => _savepoints.Any(s => s.Equals(name, StringComparison.OrdinalIgnoreCase));

        public void Savepoint(string name)
        {
            if (TranCount == 0) throw new TsqlException(628, "Cannot issue SAVE TRANSACTION when there is no active transaction.");
            Execute(_con, "savepoint \"" + name.Replace("\"", "") + "\"");
            _savepoints.Add(name);
        }

        public void RollbackToSavepoint(string name)
        {
            Execute(_con, "rollback to \"" + name.Replace("\"", "") + "\"");
        }

        // ------------------------------------------------------------------ batches

        public List<ResultEvent> ExecuteBatch(string sql, Dictionary<string, object> parameters)
        {
            _events = new List<ResultEvent>();
            _vars = new Dictionary<string, Variable>(StringComparer.OrdinalIgnoreCase);
            CaughtError = null;
            if (parameters != null)
                foreach (var p in parameters)
                    _vars[p.Key.TrimStart('@')] = ParameterVariable(p.Value);
            Server.Log("batch: " + sql.Trim());
            try
            {
                // SQL Server ends only the failing statement for most run-time errors, such as a
                // constraint violation, and goes on with the batch; here the first error stops the
                // batch. An open transaction is left open, since SET XACT_ABORT is ignored.
                var nodes = Parser.ParseBatch(sql);
                foreach (var n in nodes) Exec(n);
            }
            catch (ReturnSignal) { }
            catch (TsqlException e) { AddError(e); }
            catch (Exception e) { AddError(new TsqlException(50000, e.Message)); Server.Log("internal error: " + e); }
            return _events;
        }

        /// <summary>
        /// A parameter as a batch variable. A text that is exactly an integer binds as that integer,
        /// so that it compares with numbers as SQL Server's implicit conversion would (@art = 0);
        /// text columns turn it back into the same text. It stays a text for concatenation.
        /// </summary>
        private static Variable ParameterVariable(object value)
        {
            var v = Values.ToSqlite(value);
            if (v is string s && s.Length > 0 && s.Length < 19 && long.TryParse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out long l)
                && l.ToString(CultureInfo.InvariantCulture) == s)
                return new Variable { Value = l, Type = "nvarchar" };
            return new Variable { Value = v, Type = v is string ? "nvarchar" : null };
        }

        public List<ResultEvent> ExecuteProcedure(string name, List<KeyValuePair<string, object>> args)
        {
            _events = new List<ResultEvent>();
            try
            {
                CallProcedure(name, args.Select(a => new KeyValuePair<string, object>(a.Key, Values.ToSqlite(a.Value))).ToList());
            }
            catch (TsqlException e) { AddError(e); }
            catch (Exception e) { AddError(new TsqlException(50000, e.Message)); }
            return _events;
        }

        private void AddError(TsqlException e)
        {
            LastErrorNumber = e.Number;
            Server.Log("error " + e.Number + ": " + e.Message);
            _events.Add(ResultEvent.MakeError(e));
            _events.Add(new ResultEvent { Kind = EventKind.Done, IsError = true });
        }

        private void Exec(Node node)
        {
            switch (node)
            {
                case BlockNode b:
                    foreach (var n in b.Body) Exec(n);
                    break;
                case IfNode i:
                    if (EvalCondition(i.Condition)) Exec(i.Then);
                    else if (i.Else != null) Exec(i.Else);
                    break;
                case WhileNode w:
                    for (int guard = 0; EvalCondition(w.Condition); guard++)
                    {
                        if (guard > 100000) throw new TsqlException(50000, "WHILE loop did not end.");
                        Exec(w.Body);
                    }
                    break;
                case TryNode t:
                    try { Exec(t.Try); }
                    catch (TsqlException e)
                    {
                        var prev = CaughtError;
                        CaughtError = e;
                        LastErrorNumber = e.Number;
                        Server.Log("caught " + e.Number + ": " + e.Message);
                        try { Exec(t.Catch); }
                        finally { CaughtError = prev; }
                    }
                    break;
                case StmtNode s:
                    ExecStatement(s);
                    break;
            }
        }

        private void ExecStatement(StmtNode s)
        {
            var t = s.Tokens;
            if (t.Count == 0) return;
            switch (s.Kind)
            {
                case "use": Use(t); return;
                case "declare": Declare(t); return;
                case "set": Set(t); return;
                case "begin":
                    if (BeginTransaction()) _events.Add(new ResultEvent { Kind = EventKind.BeginTran });
                    return;
                case "commit":
                    if (TranCount == 0) throw new TsqlException(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
                    TranCount--;
                    if (TranCount == 0)
                    {
                        SqliteCommit();
                        _savepoints.Clear();
                        _events.Add(new ResultEvent { Kind = EventKind.CommitTran });
                    }
                    return;
                case "rollback":
                    {
                        string name = t.Count > 1 && !t[t.Count - 1].IsWord("tran") && !t[t.Count - 1].IsWord("transaction") && !t[t.Count - 1].IsWord("work") ? t[t.Count - 1].Text : null;
                        if (name != null && HasSavepoint(name)) { RollbackToSavepoint(name); return; }
                        Rollback();
                        _events.Add(new ResultEvent { Kind = EventKind.RollbackTran });
                        return;
                    }
                case "save":
                    Savepoint(t[t.Count - 1].Text);
                    return;
                case "exec":
                case "execute":
                    ExecCall(t);
                    return;
                // PRINT sends no message to the client here, WAITFOR does not wait, and
                // CHECKPOINT, DBCC, GRANT and REVOKE have no effect; SQL Server acts on all of
                // them.
                case "print":
                case "go":
                case "checkpoint":
                case "waitfor":
                case "dbcc":
                case "grant":
                case "revoke":
                    return;
                case "return":
                    throw new ReturnSignal();
                case "raiserror":
                case "throw":
                    Raise(t);
                    return;
                case "merge":
                    Merge(t);
                    return;
                // TRUNCATE TABLE runs as DELETE FROM, so rows are counted and IDENTITY columns are
                // not reseeded, unlike SQL Server's TRUNCATE, which resets the identity seed.
                case "truncate":
                    {
                        var del = new List<Token> { Lexer.Word("delete"), Lexer.Word("from") };
                        del.AddRange(t.Skip(2));
                        RunStatement(del, "delete");
                        return;
                    }
                case "create":
                case "drop":
                case "alter":
                    RunDdl(t);
                    return;
                case "select":
                    if (IsAssignmentSelect(t)) { AssignmentSelect(t); return; }
                    RunStatement(t, "select");
                    return;
                case "insert":
                case "update":
                case "delete":
                case "with":
                    RunStatement(t, s.Kind);
                    return;
                default:
                    throw new TsqlException(102, "Incorrect syntax near '" + t[0].Text + "' (not supported by the SQL Server stand-in).");
            }
        }

        // ------------------------------------------------------------------ statements

        private void Use(List<Token> t)
        {
            if (t.Count < 2) throw new TsqlException(102, "Incorrect syntax near 'use'.");
            string db = t[1].Text;
            if (!Server.Catalog.IsDatabase(db))
                throw new TsqlException(911, "Database '" + db + "' does not exist. Make sure that the name is entered correctly.");
            string old = CurrentDatabase;
            CurrentDatabase = Server.Catalog.CanonicalDb(db);
            _events.Add(new ResultEvent { Kind = EventKind.EnvDatabase, NewValue = CurrentDatabase, OldValue = old });
        }

        private void Declare(List<Token> t)
        {
            foreach (var item in Rewriter.SplitTop(t, 1, t.Count))
            {
                int s = item.Item1, e = item.Item2;
                if (s >= e || t[s].Kind != Tk.Var) throw new TsqlException(102, "Incorrect syntax near 'declare'.");
                string name = t[s].Text;
                int k = s + 1;
                if (k < e && t[k].IsWord("as")) k++;
                int eq = -1;
                for (int i = k; i < e; i++) if (t[i].IsOp("=")) { eq = i; break; }
                string type = Lexer.Render(t, k, eq >= 0 ? eq : e).ToLowerInvariant();
                if (type.StartsWith("table") || type.StartsWith("cursor"))
                    throw new TsqlException(50000, "DECLARE … " + type + " is not supported by the SQL Server stand-in.");
                var v = new Variable { Type = type };
                _vars[name] = v;
                if (eq >= 0) v.Value = EvalScalar(t.GetRange(eq + 1, e - eq - 1));
            }
        }

        /// <summary>
        /// These SET options are accepted and have no effect. NOCOUNT does not suppress row counts,
        /// ROWCOUNT does not limit rows, LOCK_TIMEOUT does not change the lock wait, and
        /// IDENTITY_INSERT is not needed here for explicit identity values, whereas SQL Server
        /// rejects such values while it is off.
        /// </summary>
        private static readonly HashSet<string> IgnoredSetOptions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "nocount", "xact_abort", "dateformat", "language", "ansi_nulls", "ansi_padding", "ansi_warnings", "ansi_null_dflt_on",
            "arithabort", "quoted_identifier", "concat_null_yields_null", "numeric_roundabort", "transaction", "no_browsetable",
            "lock_timeout", "deadlock_priority", "implicit_transactions", "textsize", "rowcount", "identity_insert", "datefirst",
            "statistics", "showplan_all", "showplan_text", "showplan_xml", "cursor_close_on_commit", "ansi_defaults", "context_info",
            "query_governor_cost_limit", "forceplan", "parseonly", "noexec", "arithignore", "fipsflagger", "offsets"
        };

        private void Set(List<Token> t)
        {
            if (t.Count < 2) return;
            if (t[1].Kind == Tk.Var)
            {
                string name = t[1].Text;
                if (!_vars.TryGetValue(name, out var v))
                    throw new TsqlException(137, "Must declare the scalar variable \"@" + name + "\".");
                if (t.Count < 3 || t[2].Kind != Tk.Op) throw new TsqlException(102, "Incorrect syntax near '@" + name + "'.");
                var expr = t.GetRange(3, t.Count - 3);
                string op = t[2].Text;
                if (op.Length == 2 && op[1] == '=')
                {
                    var e2 = new List<Token> { new Token(Tk.Var, name), new Token(Tk.Op, op.Substring(0, 1)), new Token(Tk.LP, "(") };
                    e2.AddRange(expr);
                    e2.Add(new Token(Tk.RP, ")"));
                    expr = e2;
                }
                v.Value = EvalScalar(expr);
                return;
            }
            if (t[1].IsWord("fmtonly"))
            {
                // Under FMTONLY, SQL Server returns only metadata and runs nothing; here selects
                // still run, and their rows are dropped afterwards.
                _fmtOnly = t.Count > 2 && t[2].IsWord("on");
                return;
            }
            if (t[1].Kind == Tk.Word && IgnoredSetOptions.Contains(t[1].Text)) return;
            throw new TsqlException(102, "Incorrect syntax near '" + t[1].Text + "' (SET option not supported by the SQL Server stand-in).");
        }

        private static bool IsAssignmentSelect(List<Token> t)
        {
            int k = 1;
            if (k < t.Count && (t[k].IsWord("distinct") || t[k].IsWord("all"))) k++;
            if (k < t.Count && t[k].IsWord("top"))
            {
                k++;
                if (k < t.Count && t[k].Kind == Tk.LP) k = Rewriter.MatchParen(t, k) + 1; else k++;
            }
            return k + 1 < t.Count && t[k].Kind == Tk.Var && t[k + 1].IsOp("=");
        }

        private void AssignmentSelect(List<Token> t)
        {
            int k = 1;
            while (k < t.Count && t[k].Kind != Tk.Var) k++;
            int end = Rewriter.FindTop(t, k, t.Count, "from", "where", "group", "order", "having", "union");
            if (end < 0) end = t.Count;
            var targets = new List<string>();
            var query = t.GetRange(0, k);
            var items = Rewriter.SplitTop(t, k, end);
            for (int i = 0; i < items.Count; i++)
            {
                int s = items[i].Item1;
                if (t[s].Kind != Tk.Var || !(s + 1 < t.Count && t[s + 1].IsOp("=")))
                    throw new TsqlException(141, "A SELECT statement that assigns a value to a variable must not be combined with data-retrieval operations.");
                if (!_vars.ContainsKey(t[s].Text)) throw new TsqlException(137, "Must declare the scalar variable \"@" + t[s].Text + "\".");
                targets.Add(t[s].Text);
                if (i > 0) query.Add(new Token(Tk.Comma, ","));
                query.AddRange(t.GetRange(s + 2, items[i].Item2 - s - 2));
            }
            query.AddRange(t.Skip(end));
            var r = Run(query, false);
            if (r.Rows.Count > 0)
            {
                var last = r.Rows[r.Rows.Count - 1];
                for (int i = 0; i < targets.Count && i < last.Length; i++) _vars[targets[i]].Value = last[i] ?? DBNull.Value;
            }
            LastRowCount = r.Rows.Count;
        }

        private object EvalScalar(List<Token> expr)
        {
            var q = new List<Token> { Lexer.Word("select") };
            q.AddRange(expr);
            var r = Run(q, false);
            return r.Rows.Count > 0 && r.Rows[0].Length > 0 ? (r.Rows[0][0] ?? DBNull.Value) : DBNull.Value;
        }

        private bool EvalCondition(List<Token> cond)
        {
            var q = new List<Token> { Lexer.Word("select"), Lexer.Word("case"), Lexer.Word("when"), new Token(Tk.LP, "(") };
            q.AddRange(cond);
            q.Add(new Token(Tk.RP, ")"));
            q.AddRange(new[] { Lexer.Word("then"), Lexer.Num("1"), Lexer.Word("else"), Lexer.Num("0"), Lexer.Word("end") });
            var r = Run(q, false);
            return r.Rows.Count > 0 && Convert.ToInt64(r.Rows[0][0], CultureInfo.InvariantCulture) == 1;
        }

        private void Raise(List<Token> t)
        {
            string msg = "User-defined error.";
            int number = 50000;
            // RAISERROR keeps only a literal message: severity, state and format arguments are
            // ignored, and the number is always 50000. It always throws, even at severity 10 or
            // below, which SQL Server treats as an informational message that does not raise an
            // error.
            if (t.Count > 1 && t[0].IsWord("raiserror"))
            {
                int s = t[1].Kind == Tk.LP ? 2 : 1;
                if (s < t.Count && t[s].Kind == Tk.Str) msg = t[s].Text;
            }
            else if (t.Count > 1)
            {
                var args = Rewriter.SplitTop(t, 1, t.Count);
                if (args.Count >= 2 && t[args[0].Item1].Kind == Tk.Num) number = int.Parse(t[args[0].Item1].Text, CultureInfo.InvariantCulture);
                if (args.Count >= 2 && t[args[1].Item1].Kind == Tk.Str) msg = t[args[1].Item1].Text;
            }
            else if (CaughtError != null) throw CaughtError;
            throw new TsqlException(number, msg);
        }

        // ------------------------------------------------------------------ procedures

        private void ExecCall(List<Token> t)
        {
            int k = 1;
            if (k + 1 < t.Count && t[k].Kind == Tk.Var && t[k + 1].IsOp("=")) k += 2;
            if (k >= t.Count) throw new TsqlException(102, "Incorrect syntax near 'exec'.");
            if (t[k].Kind == Tk.Str || t[k].Kind == Tk.LP)
                throw new TsqlException(50000, "EXEC of a string is not supported by the SQL Server stand-in.");
            int j = k + 1;
            while (j + 1 < t.Count && t[j].Kind == Tk.Dot && t[j + 1].IsName) j += 2;
            while (j < t.Count && t[j].Kind == Tk.Dot) j++;
            string name = t[j - 1].Text;
            var args = new List<KeyValuePair<string, object>>();
            foreach (var a in Rewriter.SplitTop(t, j, t.Count))
            {
                int s = a.Item1, e = a.Item2;
                if (e > s && t[e - 1].IsWord("output")) e--;
                string pname = null;
                if (e - s >= 3 && t[s].Kind == Tk.Var && t[s + 1].IsOp("=")) { pname = t[s].Text; s += 2; }
                object value;
                if (e - s == 1 && t[s].Kind == Tk.Str) value = t[s].Text;
                else if (e - s == 1 && t[s].Kind == Tk.Num) value = EvalScalar(t.GetRange(s, 1));
                else value = EvalScalar(t.GetRange(s, e - s));
                args.Add(new KeyValuePair<string, object>(pname, value));
            }
            CallProcedure(name, args);
        }

        private void CallProcedure(string name, List<KeyValuePair<string, object>> args)
        {
            // Only spGetAndUpdatePK and sp_reset_connection are known; every other procedure name
            // gives error 2812, as an undefined procedure would on SQL Server.
            string n = name.Contains('.') ? name.Substring(name.LastIndexOf('.') + 1) : name;
            n = n.Trim('[', ']');
            if (n.Equals("spGetAndUpdatePK", StringComparison.OrdinalIgnoreCase))
            {
                if (args.Count < 1) throw new TsqlException(201, "Procedure or function 'spGetAndUpdatePK' expects parameter '@cTabelle', which was not supplied.");
                string table = Convert.ToString(args[0].Value, CultureInfo.InvariantCulture);
                long key = Server.NextKey(this, CurrentDatabase, table);
                var col = new OutColumn { Name = "", Type = OutType.Int };
                // The new key is returned in one int column with no name.
                var rows = new List<object[]> { new object[] { (int)key } };
                _events.Add(new ResultEvent { Kind = EventKind.Columns, Columns = new List<OutColumn> { col }, Rows = rows });
                _events.Add(new ResultEvent { Kind = EventKind.Done, HasCount = true, Count = 1, CurCmd = 0xC1 });
                return;
            }
            // Here sp_reset_connection only undoes the session state that Reset keeps: the
            // transaction, savepoints, current database, variables and FMTONLY.
            if (n.Equals("sp_reset_connection", StringComparison.OrdinalIgnoreCase)) { Reset(); return; }
            throw new TsqlException(2812, "Could not find stored procedure '" + name + "'.");
        }

        /// <summary>max(key)+1 of the key column of a table (used by spGetAndUpdatePK).</summary>
        internal long MaxKey(string db, string table, out string keyColumn)
        {
            var cat = Server.Catalog;
            if (!cat.Exists(db, table)) throw new TsqlException(50000, "spGetAndUpdatePK: unknown table '" + table + "' in database '" + db + "'.");
            var cols = cat.Columns(db, table);
            keyColumn = cat.IdentityColumn(db, table)
                        ?? cols.FirstOrDefault(c => c.Equals("k" + table.Substring(1), StringComparison.OrdinalIgnoreCase))
                        ?? cols.FirstOrDefault(c => c.StartsWith("k", StringComparison.Ordinal))
                        ?? cols.First();
            var r = RunSql("select ifnull(max(\"" + keyColumn + "\"), 0) from \"" + DbAlias(db) + "\".\"" + table + "\"", null, false);
            return Convert.ToInt64(r.Rows[0][0], CultureInfo.InvariantCulture);
        }

        // ------------------------------------------------------------------ merge

        private void Merge(List<Token> t)
        {
            // merge [into] target [as] ta using source [as] sa on cond
            //   when matched then update set … | delete
            //   when not matched [by target] then insert (cols) values (…)
            int k = 1;
            // MERGE becomes one UPDATE, DELETE or INSERT per WHEN clause, run in order against the
            // table as earlier clauses left it. SQL Server matches the source once before any
            // action is taken, so results can differ, for example when a DELETE is followed by an
            // INSERT of the same keys.
            if (t[k].IsWord("into")) k++;
            int usingIdx = Rewriter.FindTop(t, k, t.Count, "using");
            int onIdx = Rewriter.FindTop(t, usingIdx + 1, t.Count, "on");
            int whenIdx = Rewriter.FindTop(t, onIdx + 1, t.Count, "when");
            if (usingIdx < 0 || onIdx < 0 || whenIdx < 0) throw new TsqlException(102, "Incorrect syntax near 'merge'.");
            var target = t.GetRange(k, usingIdx - k);
            var source = t.GetRange(usingIdx + 1, onIdx - usingIdx - 1);
            var cond = t.GetRange(onIdx + 1, whenIdx - onIdx - 1);
            var targetTable = new List<Token>(target);
            string targetAlias = null;
            if (targetTable.Count >= 2 && targetTable[targetTable.Count - 1].IsName && !(targetTable[targetTable.Count - 2].Kind == Tk.Dot))
            {
                targetAlias = targetTable[targetTable.Count - 1].Text;
                targetTable.RemoveAt(targetTable.Count - 1);
                if (targetTable.Count > 0 && targetTable[targetTable.Count - 1].IsWord("as")) targetTable.RemoveAt(targetTable.Count - 1);
            }
            long total = 0;
            int w = whenIdx;
            while (w >= 0 && w < t.Count)
            {
                int next = Rewriter.FindTop(t, w + 1, t.Count, "when");
                int end = next >= 0 ? next : t.Count;
                while (end > w && t[end - 1].Kind == Tk.Semi) end--;
                // Any extra AND condition between WHEN [NOT] MATCHED and THEN is skipped, so the
                // action applies to every matched or unmatched row. WHEN NOT MATCHED BY SOURCE is
                // treated like WHEN NOT MATCHED.
                bool notMatched = t[w + 1].IsWord("not");
                int then = Rewriter.FindTop(t, w, end, "then");
                var action = t.GetRange(then + 1, end - then - 1);
                if (!notMatched && action.Count > 0 && action[0].IsWord("update"))
                {
                    var q = new List<Token> { Lexer.Word("update") };
                    q.AddRange(targetTable);
                    if (targetAlias != null) { q.Add(Lexer.Word("as")); q.Add(Lexer.Word(targetAlias)); }
                    var setPart = action.Skip(1).ToList();
                    // strip the target alias from the assigned columns
                    for (int i = 0; i + 2 < setPart.Count; i++)
                        if (targetAlias != null && setPart[i].Text.Equals(targetAlias, StringComparison.OrdinalIgnoreCase) && setPart[i + 1].Kind == Tk.Dot && i + 3 < setPart.Count && setPart[i + 3].IsOp("=") &&
                            (i == 1 || setPart[i - 1].Kind == Tk.Comma || setPart[i - 1].IsWord("set")))
                            setPart.RemoveRange(i, 2);
                    q.AddRange(setPart);
                    q.Add(Lexer.Word("from"));
                    q.AddRange(source);
                    q.Add(Lexer.Word("where"));
                    q.AddRange(cond);
                    total += Run(q, false).Affected;
                }
                else if (!notMatched && action.Count > 0 && action[0].IsWord("delete"))
                {
                    var q = new List<Token> { Lexer.Word("delete"), Lexer.Word("from") };
                    q.AddRange(targetTable);
                    if (targetAlias != null) { q.Add(Lexer.Word("as")); q.Add(Lexer.Word(targetAlias)); }
                    q.Add(Lexer.Word("where")); q.Add(Lexer.Word("exists")); q.Add(new Token(Tk.LP, "("));
                    q.Add(Lexer.Word("select")); q.Add(Lexer.Num("1")); q.Add(Lexer.Word("from")); q.AddRange(source);
                    q.Add(Lexer.Word("where")); q.AddRange(cond); q.Add(new Token(Tk.RP, ")"));
                    total += Run(q, false).Affected;
                }
                else if (notMatched && action.Count > 0 && action[0].IsWord("insert"))
                {
                    int values = Rewriter.FindTop(action, 1, action.Count, "values");
                    var cols = action.GetRange(1, values - 1);
                    var vals = action.Skip(values + 1).ToList();
                    if (vals.Count >= 2 && vals[0].Kind == Tk.LP) vals = vals.GetRange(1, Rewriter.MatchParen(vals, 0) - 1);
                    var q = new List<Token> { Lexer.Word("insert"), Lexer.Word("into") };
                    q.AddRange(targetTable);
                    q.AddRange(cols);
                    q.Add(Lexer.Word("select"));
                    q.AddRange(vals);
                    q.Add(Lexer.Word("from"));
                    q.AddRange(source);
                    q.Add(Lexer.Word("where")); q.Add(Lexer.Word("not")); q.Add(Lexer.Word("exists")); q.Add(new Token(Tk.LP, "("));
                    q.Add(Lexer.Word("select")); q.Add(Lexer.Num("1")); q.Add(Lexer.Word("from")); q.AddRange(targetTable);
                    if (targetAlias != null) { q.Add(Lexer.Word("as")); q.Add(Lexer.Word(targetAlias)); }
                    q.Add(Lexer.Word("where")); q.AddRange(cond); q.Add(new Token(Tk.RP, ")"));
                    total += Run(q, false).Affected;
                }
                else throw new TsqlException(102, "MERGE clause not supported by the SQL Server stand-in.");
                w = next;
            }
            LastRowCount = total;
            // Clauses such as OUTPUT are not handled here, and the row count covers every clause
            // in one DONE token with the INSERT command code.
            _events.Add(new ResultEvent { Kind = EventKind.Done, HasCount = true, Count = total, CurCmd = 0xC3 });
        }

        // ------------------------------------------------------------------ running SQL

        internal sealed class QueryResult
        {
            public List<string> Names = new List<string>();
            public List<string> DeclTypes = new List<string>();
            public List<object[]> Rows = new List<object[]>();
            public long Affected;
            public int FieldCount;
        }

        private void RunDdl(List<Token> t)
        {
            var rw = new Rewriter(this);
            List<Token> outTokens = t.Count > 1 && t[0].IsWord("create") && t[1].IsWord("table") ? rw.RewriteCreateTable(t) : rw.Rewrite(t);
            // create index names are per database in SQLite: keep them unique by prefixing the table
            if (t.Count > 2 && t[0].IsWord("create") && (t[1].IsWord("index") || (t[2].IsWord("index"))))
                throw new TsqlException(50000, "CREATE INDEX is not supported by the SQL Server stand-in.");
            string sql = Lexer.Render(outTokens);
            // Under FMTONLY, DDL is skipped, but the catalog is still reloaded and a DONE token is
            // sent.
            if (!_fmtOnly) RunSql(sql, Binds(rw), false);
            if (t.Count > 2 && t[0].IsWord("create") && t[1].IsWord("view"))
            {
                RecordViewTypes(t, outTokens);
                if (!_fmtOnly) CreateViewTriggers(t, outTokens);
            }
            Server.Catalog.Reload(_con);
            _events.Add(new ResultEvent { Kind = EventKind.Done });
        }

        /// <summary>
        /// SQLite keeps no types for a view's computed columns: the types SQL Server would give them
        /// (from the T-SQL select list) are kept in the view's database, table _standin_viewtypes.
        /// </summary>
        private void RecordViewTypes(List<Token> t, List<Token> outTokens)
        {
            int asIdx = Rewriter.FindTop(t, 2, t.Count, "as");
            int outAs = Rewriter.FindTop(outTokens, 2, outTokens.Count, "as");
            if (asIdx < 0 || outAs < 0) return;
            var items = SelectAnalysis.Analyze(t.GetRange(asIdx + 1, t.Count - asIdx - 1), this);
            if (items == null) return;
            var name = outTokens.GetRange(2, outAs - 2);
            string alias = name.Count == 3 ? name[0].Text : DbAlias(CurrentDatabase);
            string view = name[name.Count - 1].Text;
            string table = "\"" + alias + "\"._standin_viewtypes";
            RunSql("create table if not exists " + table + " (cView text, cColumn text, cType text)", null, false);
            RunSql("delete from " + table + " where cView = @v", new Dictionary<string, object> { { "@v", view } }, false);
            foreach (var item in items)
                if (!string.IsNullOrEmpty(item.Name) && item.Type != null && !item.IsColumn)
                    RunSql("insert into " + table + " (cView, cColumn, cType) values (@v, @c, @t)",
                        new Dictionary<string, object> { { "@v", view }, { "@c", item.Name }, { "@t", item.Type } }, false);
        }

        /// <summary>
        /// SQL Server lets a view over one table (plain columns, maybe renamed) be written to; SQLite
        /// needs INSTEAD OF triggers for that, made here from the view's T-SQL select list.
        /// </summary>
        private void CreateViewTriggers(List<Token> t, List<Token> outTokens)
        {
            int asIdx = Rewriter.FindTop(t, 2, t.Count, "as");
            int outAs = Rewriter.FindTop(outTokens, 2, outTokens.Count, "as");
            if (asIdx < 0 || outAs < 0 || asIdx + 1 >= t.Count || !t[asIdx + 1].IsWord("select")) return;
            int end = t.Count;
            while (end > 0 && t[end - 1].Kind == Tk.Semi) end--;
            int fromIdx = Rewriter.FindTop(t, asIdx + 2, end, "from");
            if (fromIdx < 0) return;
            for (int i = fromIdx + 1; i < end; i++)
                if (!(t[i].IsName || t[i].Kind == Tk.Dot)) return;
            string baseTable = t[end - 1].Text;

            var view = new List<string>();
            var basis = new List<string>();
            int start = asIdx + 2;
            for (int i = start; i <= fromIdx; i++)
            {
                if (i < fromIdx && t[i].Kind != Tk.Comma) continue;
                var item = t.GetRange(start, i - start);
                if (item.Count == 1 && item[0].IsName) { view.Add(item[0].Text); basis.Add(item[0].Text); }
                else if (item.Count == 3 && item[0].IsName && item[1].IsWord("as") && item[2].IsName) { view.Add(item[2].Text); basis.Add(item[0].Text); }
                else return;
                start = i + 1;
            }

            var name = outTokens.GetRange(2, outAs - 2);
            string alias = name.Count == 3 ? name[0].Text : DbAlias(CurrentDatabase);
            string viewName = name[name.Count - 1].Text;
            string q(string n) => "\"" + n + "\"";
            string match = string.Join(" and ", basis.Select((b, i) => q(b) + " is old." + q(view[i])));
            // a column left out of an insert into the view gets the base column's default, not null
            var defaults = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var row in RunSql("pragma " + q(alias) + ".table_info(" + q(baseTable) + ")", null, true).Rows)
                if (row[4] != null && row[4] != DBNull.Value) defaults[Convert.ToString(row[1])] = Convert.ToString(row[4]);
            string value(string b, string v) => defaults.TryGetValue(b, out var d) ? "coalesce(new." + q(v) + ", " + d + ")" : "new." + q(v);
            string trigger(string art) => "create trigger " + q(alias) + "." + q(viewName + "_" + art) + " instead of " + art + " on " + q(viewName) + " begin ";
            RunSql(trigger("insert") + "insert into " + q(baseTable) + " (" + string.Join(", ", basis.Select(q)) + ") values ("
                + string.Join(", ", basis.Select((b, i) => value(b, view[i]))) + "); end", null, false);
            RunSql(trigger("update") + "update " + q(baseTable) + " set "
                + string.Join(", ", basis.Select((b, i) => q(b) + " = new." + q(view[i]))) + " where " + match + "; end", null, false);
            RunSql(trigger("delete") + "delete from " + q(baseTable) + " where " + match + "; end", null, false);
        }

        private Dictionary<string, object> Binds(Rewriter rw)
        {
            var binds = new Dictionary<string, object>();
            foreach (var p in rw.Parameters)
            {
                if (!_vars.TryGetValue(p, out var v))
                    throw new TsqlException(137, "Must declare the scalar variable \"@" + p + "\".");
                binds["@" + p] = v.Value ?? DBNull.Value;
            }
            return binds;
        }

        private QueryResult Run(List<Token> tokens, bool log)
        {
            var rw = new Rewriter(this);
            string sql = rw.RewriteToSql(tokens);
            return RunSql(sql, Binds(rw), true);
        }

        private void RunStatement(List<Token> t, string kind)
        {
            var rw = new Rewriter(this);
            string sql = rw.RewriteToSql(t);
            bool isSelect = kind == "select" || (kind == "with" && Rewriter.FindTop(t, 1, t.Count, "insert", "update", "delete") < 0);
            // Under FMTONLY, non-select statements are skipped entirely and send no DONE token;
            // SQL Server would still describe them.
            if (_fmtOnly && !isSelect) return;
            // the reader does not count the changed rows with RETURNING, nor those a view's INSTEAD OF
            // trigger writes (SQL Server counts the rows written through a view): count them all
            long total() => Convert.ToInt64(RunSql("select total_changes()", null, false).Rows[0][0], CultureInfo.InvariantCulture);
            long vorher = isSelect ? 0 : total();
            var r = RunSql(sql, Binds(rw), true);
            if (!isSelect)
            {
                r.Affected = total() - vorher;
            }
            ushort cmd = isSelect ? (ushort)0xC1 : kind == "insert" ? (ushort)0xC3 : kind == "update" ? (ushort)0xC5 : kind == "delete" ? (ushort)0xC4 : (ushort)0;
            if (r.FieldCount > 0)
            {
                var hints = SelectAnalysis.Analyze(t, this);
                var cols = new List<OutColumn>();
                for (int i = 0; i < r.FieldCount; i++)
                {
                    SelectAnalysis.Item hint = hints != null && hints.Count == r.FieldCount ? hints[i] : null;
                    OutColumn c = hint != null && hint.IsColumn
                        ? Catalog.OutTypeOf(r.DeclTypes[i]) ?? Catalog.OutTypeOf(hint.Type) ?? Values.FromValues(r.Rows, i)
                        : Catalog.OutTypeOf(hint?.Type) ?? Catalog.OutTypeOf(r.DeclTypes[i])
                          ?? (hint == null ? Catalog.OutTypeOf(Server.Catalog.AnyColumnType(r.Names[i])) : null) ?? Values.FromValues(r.Rows, i);
                    c.Name = hint != null ? hint.Name : r.Names[i];
                    Values.Finish(c, r.Rows, i);
                    cols.Add(c);
                }
                var rows = _fmtOnly ? new List<object[]>() : r.Rows;
                _events.Add(new ResultEvent { Kind = EventKind.Columns, Columns = cols, Rows = rows });
                long count = isSelect ? rows.Count : r.Affected;
                _events.Add(new ResultEvent { Kind = EventKind.Done, HasCount = true, Count = count, CurCmd = cmd });
                LastRowCount = count;
            }
            else
            {
                _events.Add(new ResultEvent { Kind = EventKind.Done, HasCount = true, Count = r.Affected, CurCmd = cmd });
                LastRowCount = r.Affected;
            }
        }

        internal QueryResult RunSql(string sql, Dictionary<string, object> binds, bool map)
        {
            Server.Log("  sqlite: " + sql);
            var res = new QueryResult();
            try
            {
                using (var cmd = _con.CreateCommand())
                {
                    cmd.CommandText = sql;
                    if (binds != null)
                        foreach (var b in binds) cmd.Parameters.Add(new SqliteParameter(b.Key, Values.ToSqlite(b.Value)));
                    var reader = cmd.ExecuteReader();
                    try
                    {
                        res.FieldCount = reader.FieldCount;
                        for (int i = 0; i < res.FieldCount; i++)
                        {
                            res.Names.Add(reader.GetName(i));
                            string decl = "";
                            try { decl = reader.GetDataTypeName(i) ?? ""; } catch { }
                            res.DeclTypes.Add(decl);
                        }
                        while (reader.Read())
                        {
                            var row = new object[res.FieldCount];
                            for (int i = 0; i < res.FieldCount; i++) row[i] = ReadValue(reader, i);
                            res.Rows.Add(row);
                        }
                    }
                    finally
                    {
                        reader.Close();
                    }
                    res.Affected = Math.Max(0, reader.RecordsAffected);
                }
            }
            catch (SqliteException ex)
            {
                throw MapError(ex, sql);
            }
            return res;
        }

        private static object ReadValue(SqliteDataReader r, int i)
        {
            if (r.IsDBNull(i)) return DBNull.Value;
            try { return r.GetValue(i); } catch { }
            try { return r.GetString(i); } catch { }
            try { return r.GetDouble(i); } catch { }
            try { return r.GetInt64(i); } catch { }
            return DBNull.Value;
        }

        private TsqlException MapError(SqliteException ex, string sql)
        {
            string msg = ex.Message ?? "";
            int nl = msg.LastIndexOf('\n');
            string detail = (nl >= 0 ? msg.Substring(nl + 1) : msg).Trim();
            Server.Log("  sqlite error: " + detail);
            System.Text.RegularExpressions.Match m;
            if ((m = System.Text.RegularExpressions.Regex.Match(detail, @"no such table: (\S+)")).Success)
                return new TsqlException(208, "Invalid object name '" + m.Groups[1].Value + "'.");
            if ((m = System.Text.RegularExpressions.Regex.Match(detail, @"no such column: (\S+)")).Success)
                return new TsqlException(207, "Invalid column name '" + m.Groups[1].Value + "'.");
            // SQLite UNIQUE and PRIMARY KEY failures both become 2627 with a PRIMARY KEY message.
            // SQL Server names the constraint, says UNIQUE KEY for unique constraints, and gives
            // 2601 for unique indexes.
            if ((m = System.Text.RegularExpressions.Regex.Match(detail, @"(UNIQUE|PRIMARY KEY) constraint failed: (.*)")).Success)
                return new TsqlException(2627, "Violation of PRIMARY KEY constraint. Cannot insert duplicate key (" + m.Groups[2].Value + ").", 14);
            if ((m = System.Text.RegularExpressions.Regex.Match(detail, @"NOT NULL constraint failed: (\S+)\.(\S+)")).Success)
                return new TsqlException(515, "Cannot insert the value NULL into column '" + m.Groups[2].Value + "', table '" + m.Groups[1].Value + "'; column does not allow nulls. INSERT fails.");
            // A lock wait ends after SQLite's 10-second busy_timeout, set in Open, and becomes
            // 1222. SQL Server waits without limit by default, and SET LOCK_TIMEOUT has no effect
            // here.
            if (detail.Contains("database is locked") || detail.Contains("database table is locked"))
                return new TsqlException(1222, "Lock request time out period exceeded.");
            if (detail.Contains("syntax error"))
                return new TsqlException(102, "Incorrect syntax (stand-in: " + detail + ").", 15);
            if (detail.Contains("Conversion failed"))
                return new TsqlException(241, detail);
            // Every SQLite error not matched above becomes a generic 50000, where SQL Server would
            // give a specific error number.
            return new TsqlException(50000, "Statement failed (stand-in: " + detail + ").");
        }
    }
}
