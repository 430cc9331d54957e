// Plain stand-in for SQL Server with the ERP's databases, which cannot be had on these machines.
// This file: T-SQL functions that SQLite lacks, registered on every connection (Mono.Data.Sqlite).
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    internal static class Functions
    {
        private static bool _registered;
        private static readonly object Lock = new object();

        public static void Register()
        {
            lock (Lock)
            {
                if (_registered) return;
                foreach (var t in typeof(Functions).GetNestedTypes(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public))
                    if (typeof(SqliteFunction).IsAssignableFrom(t)) SqliteFunction.RegisterFunction(t);
                _registered = true;
            }
        }

        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        private static bool IsNull(object v) => v == null || v is DBNull;

        private static string Text(object v) => IsNull(v) ? null : Values.ToText(v);

        private static DateTime? Date(object v)
        {
            if (IsNull(v)) return null;
            if (v is DateTime d0) return d0;
            if (v is long || v is double)
            {
                // a number is days since 1900-01-01, as in T-SQL
                return new DateTime(1900, 1, 1).AddDays(Convert.ToDouble(v, Inv));
            }
            var s = Text(v);
            if (Values.TryParseStored(s, out var d) || Values.TryParseDate(s, 121, out d)) return d;
            return null;
        }

        /// <summary>tsql_convert('type', value[, style]): CONVERT and CAST to types SQLite has no cast for.</summary>
        [SqliteFunction(Name = "tsql_convert", Arguments = -1, FuncType = FunctionType.Scalar)]
        public sealed class TsqlConvert : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                if (args.Length < 2) return new ArgumentException("convert needs a type and a value");
                string type = Convert.ToString(args[0], Inv).ToLowerInvariant();
                object v = args[1];
                int style = args.Length > 2 && !IsNull(args[2]) ? Convert.ToInt32(args[2], Inv) : 0;
                if (IsNull(v)) return DBNull.Value;
                string baseType = Regex.Replace(type, @"\(.*$", "").Trim();
                switch (baseType)
                {
                    case "datetime":
                    case "datetime2":
                    case "smalldatetime":
                    case "date":
                    case "datetimeoffset":
                        {
                            DateTime d;
                            if (v is string s)
                            {
                                if (!Values.TryParseDate(s, style, out d))
                                    return new FormatException("Conversion failed when converting date and/or time from character string.");
                            }
                            else
                            {
                                var dd = Date(v);
                                if (dd == null) return new FormatException("Conversion failed when converting date and/or time.");
                                d = dd.Value;
                            }
                            if (baseType == "date") d = d.Date;
                            return Values.FormatDate(d);
                        }
                    case "varchar":
                    case "nvarchar":
                    case "char":
                    case "nchar":
                    case "text":
                    case "ntext":
                    case "sysname":
                        {
                            string s;
                            if (v is string str && Values.TryParseStored(str, out var d) && Regex.IsMatch(str, @"^\d{4}-\d{2}-\d{2}"))
                                s = Values.FormatStyle(d, style == 0 && str.Length <= 10 ? 23 : style);
                            else if (v is double dbl) s = FormatFloat(dbl);
                            else s = Values.ToText(v);
                            var m = Regex.Match(type, @"\((\d+)\)");
                            int len = m.Success ? int.Parse(m.Groups[1].Value) : (type.Contains("(max)") ? int.MaxValue : 30);
                            if (s.Length > len) s = s.Substring(0, len);
                            return s;
                        }
                    case "int":
                    case "integer":
                    case "bigint":
                    case "smallint":
                    case "tinyint":
                        {
                            if (v is long) return v;
                            if (v is double d) return (long)Math.Truncate(d);
                            var s = Text(v).Trim();
                            if (long.TryParse(s, NumberStyles.Integer, Inv, out long l)) return l;
                            // A string such as '1.5' is truncated to 1 here, while SQL Server
                            // fails to convert a varchar with a decimal point to int; values
                            // outside the smallint or tinyint range also pass through unchanged,
                            // where SQL Server gives an overflow error.
                            if (double.TryParse(s, NumberStyles.Float, Inv, out double x)) return (long)Math.Truncate(x);
                            return new FormatException("Conversion failed when converting the varchar value '" + s + "' to data type int.");
                        }
                    case "bit":
                        {
                            if (v is long l) return l != 0 ? 1L : 0L;
                            if (v is double d) return d != 0 ? 1L : 0L;
                            var s = Text(v).Trim();
                            if (s.Equals("true", StringComparison.OrdinalIgnoreCase)) return 1L;
                            if (s.Equals("false", StringComparison.OrdinalIgnoreCase)) return 0L;
                            if (double.TryParse(s, NumberStyles.Float, Inv, out double x)) return x != 0 ? 1L : 0L;
                            return new FormatException("Conversion failed when converting the varchar value '" + s + "' to data type bit.");
                        }
                    case "decimal":
                    case "numeric":
                    case "money":
                    case "smallmoney":
                    case "float":
                    case "real":
                        {
                            double d;
                            if (v is long l) d = l;
                            else if (v is double x) d = x;
                            else if (!double.TryParse(Text(v).Trim().Replace(',', '.'), NumberStyles.Float, Inv, out d))
                                return new FormatException("Error converting data type varchar to numeric.");
                            if (baseType == "float" || baseType == "real") return d;
                            int scale = baseType.EndsWith("money") ? 4 : Catalog.ScaleOf(type);
                            // The result is a double rounded to the scale, while SQL Server
                            // returns an exact decimal value.
                            return Math.Round(d, scale, MidpointRounding.AwayFromZero);
                        }
                    case "varbinary":
                    case "binary":
                        // Text becomes its UTF-8 bytes here, while SQL Server uses the varchar's
                        // code page or, for nvarchar, UTF-16.
                        return v is byte[] ? v : Encoding.UTF8.GetBytes(Text(v));
                    default:
                        return v;
                }
            }

            private static string FormatFloat(double d)
            {
                if (Math.Abs(d - Math.Round(d)) < 1e-9 && Math.Abs(d) < 1e15) return ((long)Math.Round(d)).ToString(Inv);
                return d.ToString("0.############", Inv);
            }
        }

        [SqliteFunction(Name = "len", Arguments = 1, FuncType = FunctionType.Scalar)]
        public sealed class Len : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                if (IsNull(args[0])) return DBNull.Value;
                if (args[0] is byte[] b) return (long)b.Length;
                return (long)Text(args[0]).TrimEnd(' ').Length;
            }
        }

        [SqliteFunction(Name = "datalength", Arguments = 1, FuncType = FunctionType.Scalar)]
        public sealed class DataLength : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                if (IsNull(args[0])) return DBNull.Value;
                if (args[0] is byte[] b) return (long)b.Length;
                // Each character counts two bytes, as for nvarchar, even where SQL Server would
                // count a varchar at one byte per character.
                if (args[0] is string s) return (long)s.Length * 2;
                // Any other value gives 8 here, while SQL Server gives the storage size of its
                // type, such as 4 for int.
                return 8L;
            }
        }

        [SqliteFunction(Name = "charindex", Arguments = -1, FuncType = FunctionType.Scalar)]
        public sealed class CharIndex : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                if (args.Length < 2 || IsNull(args[0]) || IsNull(args[1])) return DBNull.Value;
                string needle = Text(args[0]), hay = Text(args[1]);
                int start = args.Length > 2 && !IsNull(args[2]) ? Math.Max(1, Convert.ToInt32(args[2], Inv)) : 1;
                if (start > hay.Length) return 0L;
                int idx = hay.IndexOf(needle, start - 1, StringComparison.OrdinalIgnoreCase);
                return (long)(idx + 1);
            }
        }

        [SqliteFunction(Name = "tsql_left", Arguments = 2, FuncType = FunctionType.Scalar)]
        public sealed class Left : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                if (IsNull(args[0]) || IsNull(args[1])) return DBNull.Value;
                string s = Text(args[0]);
                // A negative length is clamped to 0 here and gives an empty string, while SQL
                // Server raises an error for a negative length in LEFT.
                int n = Math.Max(0, Convert.ToInt32(args[1], Inv));
                return n >= s.Length ? s : s.Substring(0, n);
            }
        }

        [SqliteFunction(Name = "tsql_right", Arguments = 2, FuncType = FunctionType.Scalar)]
        public sealed class Right : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                if (IsNull(args[0]) || IsNull(args[1])) return DBNull.Value;
                string s = Text(args[0]);
                // A negative length is clamped to 0 here and gives an empty string, while SQL
                // Server raises an error for a negative length in RIGHT.
                int n = Math.Max(0, Convert.ToInt32(args[1], Inv));
                return n >= s.Length ? s : s.Substring(s.Length - n);
            }
        }

        [SqliteFunction(Name = "ceiling", Arguments = 1, FuncType = FunctionType.Scalar)]
        public sealed class Ceiling : SqliteFunction
        {
            /// <summary>
            /// Gives a double even for integer input, while SQL Server keeps the input's type, so
            /// CEILING of an int is an int there.
            /// </summary>
            public override object Invoke(object[] args) => IsNull(args[0]) ? (object)DBNull.Value : Math.Ceiling(Convert.ToDouble(args[0], Inv));
        }

        [SqliteFunction(Name = "floor", Arguments = 1, FuncType = FunctionType.Scalar)]
        public sealed class Floor : SqliteFunction
        {
            /// <summary>
            /// Gives a double even for integer input, while SQL Server keeps the input's type, so
            /// FLOOR of an int is an int there.
            /// </summary>
            public override object Invoke(object[] args) => IsNull(args[0]) ? (object)DBNull.Value : Math.Floor(Convert.ToDouble(args[0], Inv));
        }

        [SqliteFunction(Name = "newid", Arguments = 0, FuncType = FunctionType.Scalar)]
        public sealed class NewId : SqliteFunction
        {
            public override object Invoke(object[] args) => Guid.NewGuid().ToString().ToUpperInvariant();
        }

        [SqliteFunction(Name = "concat", Arguments = -1, FuncType = FunctionType.Scalar)]
        public sealed class Concat : SqliteFunction
        {
            public override object Invoke(object[] args) => string.Concat(args.Select(a => IsNull(a) ? "" : Text(a)));
        }

        [SqliteFunction(Name = "replicate", Arguments = 2, FuncType = FunctionType.Scalar)]
        public sealed class Replicate : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                if (IsNull(args[0]) || IsNull(args[1])) return DBNull.Value;
                // A negative count gives an empty string here, while SQL Server's REPLICATE
                // returns NULL.
                int n = Convert.ToInt32(args[1], Inv);
                var sb = new StringBuilder();
                for (int i = 0; i < n; i++) sb.Append(Text(args[0]));
                return sb.ToString();
            }
        }

        [SqliteFunction(Name = "space", Arguments = 1, FuncType = FunctionType.Scalar)]
        public sealed class Space : SqliteFunction
        {
            /// <summary>
            /// A negative count gives an empty string here, while SQL Server's SPACE returns NULL.
            /// </summary>
            public override object Invoke(object[] args) => IsNull(args[0]) ? (object)DBNull.Value : new string(' ', Math.Max(0, Convert.ToInt32(args[0], Inv)));
        }

        [SqliteFunction(Name = "year", Arguments = 1, FuncType = FunctionType.Scalar)]
        public sealed class Year : SqliteFunction
        {
            public override object Invoke(object[] args) { var d = Date(args[0]); return d == null ? (object)DBNull.Value : (long)d.Value.Year; }
        }

        [SqliteFunction(Name = "month", Arguments = 1, FuncType = FunctionType.Scalar)]
        public sealed class Month : SqliteFunction
        {
            public override object Invoke(object[] args) { var d = Date(args[0]); return d == null ? (object)DBNull.Value : (long)d.Value.Month; }
        }

        [SqliteFunction(Name = "day", Arguments = 1, FuncType = FunctionType.Scalar)]
        public sealed class Day : SqliteFunction
        {
            public override object Invoke(object[] args) { var d = Date(args[0]); return d == null ? (object)DBNull.Value : (long)d.Value.Day; }
        }

        [SqliteFunction(Name = "isdate", Arguments = 1, FuncType = FunctionType.Scalar)]
        public sealed class IsDate : SqliteFunction
        {
            public override object Invoke(object[] args) => IsNull(args[0]) ? 0L : (Values.TryParseDate(Text(args[0]), 0, out _) ? 1L : 0L);
        }

        private static string Part(object p)
        {
            string s = (Text(p) ?? "").ToLowerInvariant();
            switch (s)
            {
                case "yy": case "yyyy": case "year": return "year";
                case "qq": case "q": case "quarter": return "quarter";
                case "mm": case "m": case "month": return "month";
                case "dy": case "y": case "dayofyear": return "dayofyear";
                case "dd": case "d": case "day": return "day";
                case "wk": case "ww": case "week": return "week";
                case "dw": case "weekday": return "weekday";
                case "hh": case "hour": return "hour";
                case "mi": case "n": case "minute": return "minute";
                case "ss": case "s": case "second": return "second";
                case "ms": case "millisecond": return "millisecond";
                // An unknown part is returned as it stands, and each caller then treats it as day,
                // while SQL Server rejects it; "w" is not listed, so DATEPART(w, d) gives the day
                // here but the weekday in SQL Server.
                default: return s;
            }
        }

        [SqliteFunction(Name = "tsql_datediff", Arguments = 3, FuncType = FunctionType.Scalar)]
        public sealed class DateDiff : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                var a = Date(args[1]); var b = Date(args[2]);
                if (a == null || b == null) return DBNull.Value;
                DateTime x = a.Value, y = b.Value;
                switch (Part(args[0]))
                {
                    case "year": return (long)(y.Year - x.Year);
                    case "quarter": return (long)((y.Year - x.Year) * 4 + (y.Month - 1) / 3 - (x.Month - 1) / 3);
                    case "month": return (long)((y.Year - x.Year) * 12 + y.Month - x.Month);
                    case "week": return (long)Math.Floor(((y.Date - x.Date).TotalDays + (int)x.DayOfWeek) / 7.0);
                    case "hour": return (long)Math.Floor((new DateTime(y.Year, y.Month, y.Day, y.Hour, 0, 0) - new DateTime(x.Year, x.Month, x.Day, x.Hour, 0, 0)).TotalHours);
                    case "minute": return (long)Math.Floor((y.AddSeconds(-y.Second).AddMilliseconds(-y.Millisecond) - x.AddSeconds(-x.Second).AddMilliseconds(-x.Millisecond)).TotalMinutes);
                    case "second": return (long)Math.Floor((y.AddMilliseconds(-y.Millisecond) - x.AddMilliseconds(-x.Millisecond)).TotalSeconds);
                    case "millisecond": return (long)(y - x).TotalMilliseconds;
                    default: return (long)(y.Date - x.Date).TotalDays;
                }
            }
        }

        [SqliteFunction(Name = "tsql_dateadd", Arguments = 3, FuncType = FunctionType.Scalar)]
        public sealed class DateAdd : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                var d = Date(args[2]);
                if (d == null || IsNull(args[1])) return DBNull.Value;
                double n = Convert.ToDouble(args[1], Inv);
                DateTime r;
                switch (Part(args[0]))
                {
                    case "year": r = d.Value.AddYears((int)n); break;
                    case "quarter": r = d.Value.AddMonths((int)n * 3); break;
                    case "month": r = d.Value.AddMonths((int)n); break;
                    case "week": r = d.Value.AddDays(7 * (int)n); break;
                    case "hour": r = d.Value.AddHours((int)n); break;
                    case "minute": r = d.Value.AddMinutes((int)n); break;
                    case "second": r = d.Value.AddSeconds((int)n); break;
                    case "millisecond": r = d.Value.AddMilliseconds((int)n); break;
                    default: r = d.Value.AddDays((int)n); break;
                }
                return Values.FormatDate(r);
            }
        }

        [SqliteFunction(Name = "tsql_datepart", Arguments = 2, FuncType = FunctionType.Scalar)]
        public sealed class DatePart : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                var d = Date(args[1]);
                if (d == null) return DBNull.Value;
                var x = d.Value;
                switch (Part(args[0]))
                {
                    case "year": return (long)x.Year;
                    case "quarter": return (long)((x.Month - 1) / 3 + 1);
                    case "month": return (long)x.Month;
                    case "dayofyear": return (long)x.DayOfYear;
                    case "week": return (long)CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(x, CalendarWeekRule.FirstDay, DayOfWeek.Sunday);
                    // Sunday is always 1 here, as under SQL Server's default DATEFIRST of 7; SET
                    // DATEFIRST has no effect on this value.
                    case "weekday": return (long)x.DayOfWeek + 1;
                    case "hour": return (long)x.Hour;
                    case "minute": return (long)x.Minute;
                    case "second": return (long)x.Second;
                    case "millisecond": return (long)x.Millisecond;
                    default: return (long)x.Day;
                }
            }
        }

        [SqliteFunction(Name = "tsql_datename", Arguments = 2, FuncType = FunctionType.Scalar)]
        public sealed class DateName : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                var d = Date(args[1]);
                if (d == null) return DBNull.Value;
                switch (Part(args[0]))
                {
                    // Month and weekday names are always English (invariant culture) here, while
                    // SQL Server uses the session's language.
                    case "month": return d.Value.ToString("MMMM", Inv);
                    case "weekday": return d.Value.ToString("dddd", Inv);
                    default: return new DatePart().Invoke(args).ToString();
                }
            }
        }
    }
}
