// Plain stand-in for SQL Server with the ERP's databases, which cannot be had on these machines.
// This file: what the server knows about its databases (one SQLite file per SQL Server database):
// their names, tables, views, columns with their declared types, identity columns.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    internal sealed class Catalog
    {
        public const string FileExtension = ".sqlite";

        private sealed class TableInfo
        {
            public string Name;
            public bool IsView;
            public List<string> Columns = new List<string>();
            public Dictionary<string, string> Types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            public string Identity;
        }

        private readonly object _lock = new object();
        private readonly string _folder;
        private Dictionary<string, string> _databases = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase); // name -> file
        private Dictionary<string, Dictionary<string, TableInfo>> _tables = new Dictionary<string, Dictionary<string, TableInfo>>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, string> _anyColumn = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private HashSet<string> _schemaPrefixes = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public Catalog(string folder)
        {
            _folder = folder;
            Reload();
        }

        public IEnumerable<string> DatabaseNames { get { lock (_lock) return _databases.Keys.ToList(); } }

        public string FileOf(string db) { lock (_lock) return _databases.TryGetValue(db, out var f) ? f : null; }

        public bool IsDatabase(string name) { lock (_lock) return name != null && _databases.ContainsKey(name); }

        public string CanonicalDb(string name)
        {
            lock (_lock) return _databases.Keys.FirstOrDefault(k => k.Equals(name, StringComparison.OrdinalIgnoreCase)) ?? name;
        }

        /// <summary>Reads the databases' tables and columns, through the given connection (which sees its own uncommitted DDL) or a fresh one.</summary>
        public void Reload(SqliteConnection through = null)
        {
            var dbs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var tables = new Dictionary<string, Dictionary<string, TableInfo>>(StringComparer.OrdinalIgnoreCase);
            var any = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var prefixes = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            if (Directory.Exists(_folder))
                foreach (var file in Directory.GetFiles(_folder, "*" + FileExtension).OrderBy(f => f))
                    dbs[Path.GetFileNameWithoutExtension(file)] = file;
            if (dbs.Count == 0) { lock (_lock) { _databases = dbs; _tables = tables; _anyColumn = any; _schemaPrefixes = prefixes; } return; }
            SqliteConnection con = through;
            bool own = false;
            try
            {
                var aliases = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase); // db name -> alias
                if (con == null)
                {
                    own = true;
                    string main = dbs.Keys.First();
                    con = new SqliteConnection("Data Source=" + dbs[main] + ";Version=3;Pooling=False");
                    con.Open();
                    foreach (var db in dbs.Keys.Skip(1))
                        Exec(con, "attach database '" + dbs[db].Replace("'", "''") + "' as \"" + db + "\"");
                }
                using (var cmd = con.CreateCommand())
                {
                    cmd.CommandText = "pragma database_list";
                    using (var r = cmd.ExecuteReader())
                        while (r.Read())
                        {
                            string alias = Convert.ToString(r.GetValue(1));
                            string file = r.IsDBNull(2) ? "" : Convert.ToString(r.GetValue(2));
                            var name = dbs.FirstOrDefault(d => SameFile(d.Value, file)).Key;
                            if (name != null && !aliases.ContainsKey(name)) aliases[name] = alias;
                        }
                }
                foreach (var db in dbs.Keys)
                {
                    var infos = new Dictionary<string, TableInfo>(StringComparer.OrdinalIgnoreCase);
                    tables[db] = infos;
                    if (!aliases.TryGetValue(db, out var alias)) continue;
                    var list = new List<Tuple<string, bool, string>>();
                    using (var cmd = con.CreateCommand())
                    {
                        cmd.CommandText = "select name, type, sql from \"" + alias + "\".sqlite_master where type in ('table','view') and name not like 'sqlite_%'";
                        using (var r = cmd.ExecuteReader())
                            while (r.Read()) list.Add(Tuple.Create(Convert.ToString(r.GetValue(0)), Convert.ToString(r.GetValue(1)) == "view", r.IsDBNull(2) ? "" : Convert.ToString(r.GetValue(2))));
                    }
                    foreach (var entry in list)
                    {
                        var info = new TableInfo { Name = entry.Item1, IsView = entry.Item2 };
                        using (var cmd = con.CreateCommand())
                        {
                            cmd.CommandText = "pragma \"" + alias + "\".table_info(\"" + entry.Item1.Replace("\"", "\"\"") + "\")";
                            using (var r = cmd.ExecuteReader())
                                while (r.Read())
                                {
                                    string col = Convert.ToString(r.GetValue(1));
                                    string type = r.IsDBNull(2) ? "" : Convert.ToString(r.GetValue(2));
                                    info.Columns.Add(col);
                                    info.Types[col] = type;
                                }
                        }
                        var m = Regex.Match(entry.Item3, @"[\(,]\s*[""\[]?([A-Za-z0-9_]+)[""\]]?\s+INTEGER\s+PRIMARY\s+KEY\s+AUTOINCREMENT", RegexOptions.IgnoreCase);
                        if (m.Success) info.Identity = m.Groups[1].Value;
                        infos[entry.Item1] = info;
                        int us = entry.Item1.IndexOf('_');
                        if (us > 0) prefixes.Add(entry.Item1.Substring(0, us));
                    }
                    if (infos.TryGetValue("_standin_viewtypes", out var vt))
                    {
                        infos.Remove("_standin_viewtypes");
                        using (var cmd = con.CreateCommand())
                        {
                            cmd.CommandText = "select cView, cColumn, cType from \"" + alias + "\"._standin_viewtypes";
                            using (var r = cmd.ExecuteReader())
                                while (r.Read())
                                {
                                    if (!infos.TryGetValue(Convert.ToString(r.GetValue(0)), out var view)) continue;
                                    string col = Convert.ToString(r.GetValue(1));
                                    if (view.Types.TryGetValue(col, out var ty) && string.IsNullOrEmpty(ty)) view.Types[col] = Convert.ToString(r.GetValue(2));
                                }
                        }
                    }
                    foreach (var info in infos.Values.OrderBy(i => i.IsView ? 1 : 0))
                        foreach (var col in info.Columns)
                            if (!any.ContainsKey(col) && !string.IsNullOrEmpty(info.Types[col])) any[col] = info.Types[col];
                }
            }
            finally
            {
                if (own) { con.Close(); con.Dispose(); }
            }
            lock (_lock)
            {
                _databases = dbs;
                _tables = tables;
                _anyColumn = any;
                _schemaPrefixes = prefixes;
            }
        }

        private static bool SameFile(string a, string b)
        {
            try { return string.Equals(Path.GetFullPath(a), Path.GetFullPath(b), StringComparison.Ordinal); }
            catch { return false; }
        }

        private static void Exec(SqliteConnection con, string sql)
        {
            using (var cmd = con.CreateCommand()) { cmd.CommandText = sql; cmd.ExecuteNonQuery(); }
        }

        private TableInfo Find(string db, string table)
        {
            lock (_lock)
            {
                if (db == null || table == null) return null;
                if (!_tables.TryGetValue(db, out var infos)) return null;
                return infos.TryGetValue(table, out var info) ? info : null;
            }
        }

        public bool Exists(string db, string table) => Find(db, table) != null;

        public bool ExistsAnywhere(string table)
        {
            lock (_lock) return _tables.Values.Any(t => t.ContainsKey(table));
        }

        public bool IsSchemaPrefix(string s) { lock (_lock) return _schemaPrefixes.Contains(s); }

        public List<string> Columns(string db, string table) => Find(db, table)?.Columns.ToList() ?? new List<string>();

        public string IdentityColumn(string db, string table) => Find(db, table)?.Identity;

        public string ColumnType(string db, string table, string column)
        {
            if (db == null)
            {
                lock (_lock)
                {
                    foreach (var name in _tables.Keys)
                    {
                        var t = Find(name, table);
                        if (t != null && t.Types.TryGetValue(column, out var ty)) return ty;
                    }
                }
                return null;
            }
            var info = Find(db, table);
            if (info == null) return null;
            return info.Types.TryGetValue(column, out var type) ? type : null;
        }

        public string AnyColumnType(string column)
        {
            lock (_lock) return _anyColumn.TryGetValue(column, out var t) ? t : null;
        }

        // ------------------------------------------------------------------ type names

        public static bool IsTextType(string type)
        {
            if (string.IsNullOrEmpty(type)) return false;
            string u = type.ToUpperInvariant();
            // uniqueidentifier and xml count as text here, while in SQL Server they are types of
            // their own.
            return u.Contains("CHAR") || u.Contains("TEXT") || u.Contains("CLOB") || u.Contains("SYSNAME") || u.Contains("UNIQUEIDENTIFIER") || u.Contains("XML");
        }

        public static int ScaleOf(string type)
        {
            var m = Regex.Match(type ?? "", @"\(\s*\d+\s*,\s*(\d+)\s*\)");
            return m.Success ? int.Parse(m.Groups[1].Value) : 0;
        }

        public static int ColumnLength(string type)
        {
            string u = (type ?? "").ToUpperInvariant();
            var m = Regex.Match(u, @"\(\s*(\d+)");
            if (IsTextType(u))
            {
                // A text type with no length, such as text or ntext, gives -1 here, while SQL
                // Server reports 16 for text and ntext and -1 only for the (max) types.
                if (!m.Success) return -1;
                int n = int.Parse(m.Groups[1].Value);
                return u.Contains("NCHAR") || u.Contains("NVARCHAR") ? n * 2 : n;
            }
            if (u.Contains("BIGINT")) return 8;
            if (u.Contains("SMALLINT")) return 2;
            if (u.Contains("TINYINT") || u.Contains("BIT")) return 1;
            if (u.Contains("INT")) return 4;
            if (u.Contains("DATETIME") || u.Contains("FLOAT") || u.Contains("MONEY")) return 8;
            // Every decimal or numeric column gets 17 bytes here, while SQL Server stores 5, 9, 13
            // or 17 bytes depending on the precision.
            if (u.Contains("DECIMAL") || u.Contains("NUMERIC")) return 17;
            return 4;
        }

        /// <summary>The output type a declared type name stands for, or null.</summary>
        public static OutColumn OutTypeOf(string type)
        {
            if (string.IsNullOrWhiteSpace(type)) return null;
            string u = type.ToUpperInvariant();
            // Scale is capped at 20 here, while SQL Server allows a scale of up to 38.
            if (u.Contains("DECIMAL") || u.Contains("NUMERIC")) return new OutColumn { Type = OutType.Decimal, Scale = (byte)Math.Min(20, ScaleOf(u)) };
            if (u.Contains("MONEY")) return new OutColumn { Type = OutType.Decimal, Scale = 4 };
            if (u.Contains("BIGINT")) return new OutColumn { Type = OutType.BigInt };
            if (u.Contains("INT")) return new OutColumn { Type = OutType.Int };
            if (u.Contains("BIT") || u == "BOOL" || u == "BOOLEAN") return new OutColumn { Type = OutType.Bit };
            if (u.Contains("FLOAT") || u.Contains("REAL") || u.Contains("DOUBLE")) return new OutColumn { Type = OutType.Float };
            if (u.Contains("DATE") || u.Contains("TIME")) return new OutColumn { Type = OutType.DateTime };
            if (IsTextType(u) || u.Contains("STRING")) return new OutColumn { Type = OutType.NVarChar };
            if (u.Contains("BINARY") || u.Contains("BLOB") || u.Contains("IMAGE")) return new OutColumn { Type = OutType.VarBinary };
            return null;
        }
    }
}
