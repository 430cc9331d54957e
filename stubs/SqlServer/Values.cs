// Plain stand-in for SQL Server with the ERP's databases, which cannot be had on these machines.
// This file: values — result column types, the conversions of SQLite values into them, dates as
// text 'yyyy-MM-dd HH:mm:ss.fff', and parsing of the date strings that the statements carry.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    /// <summary>
    /// Converts values between SQLite's storage forms and typed result columns. ToSqlite turns .NET
    /// parameters into the integer, double, text or blob forms SQLite binds, and writes dates as
    /// fixed-format text. TryParseDate and FormatStyle imitate CONVERT between dates and strings by
    /// style number. FromValues picks a column type from a column's non-null values. Finish then
    /// converts each value with TryConvert, widening the type along Fallback until every value
    /// fits, and moves long text or long byte arrays to the Max types.
    /// </summary>
    internal enum OutType { Int, BigInt, Bit, Float, Decimal, DateTime, NVarChar, NVarCharMax, VarBinary, VarBinaryMax }

    internal sealed class OutColumn
    {
        public string Name;
        public OutType Type;
        public byte Scale;
        public OutColumn Clone() => (OutColumn)MemberwiseClone();
    }

    internal static class Values
    {
        public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static string FormatDate(DateTime d) => d.ToString(DateFormat, Inv);

        /// <summary>A parameter or variable value as SQLite binds it.</summary>
        public static object ToSqlite(object v)
        {
            switch (v)
            {
                case null: return DBNull.Value;
                case DBNull _: return DBNull.Value;
                case DateTime d: return FormatDate(d);
                case DateTimeOffset o: return FormatDate(o.DateTime);
                // Decimals are bound as double here, so digits beyond double precision are lost,
                // unlike SQL Server's exact decimal.
                case decimal m: return (double)m;
                case bool b: return b ? 1L : 0L;
                case int i: return (long)i;
                case short s: return (long)s;
                case byte by: return (long)by;
                case float f: return (double)f;
                case Guid g: return g.ToString();
                case TimeSpan ts: return ts.ToString();
                default: return v;
            }
        }

        private static readonly string[] DateFormats =
        {
            "yyyy-MM-dd HH:mm:ss.fff", "yyyy-MM-dd HH:mm:ss.ff", "yyyy-MM-dd HH:mm:ss.f", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm",
            "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss.fff", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.fffffff", "yyyy-MM-dd HH:mm:ss.fffffff",
            "yyyyMMdd", "yyyyMMdd HH:mm:ss"
        };

        /// <summary>Parses the stored form and ISO forms.</summary>
        public static bool TryParseStored(string s, out DateTime d)
        {
            return DateTime.TryParseExact(s.Trim(), DateFormats, Inv, DateTimeStyles.AllowWhiteSpaces, out d);
        }

        /// <summary>Parses a date string the way CONVERT(datetime, s, style) would, leniently.</summary>
        public static bool TryParseDate(string s, int style, out DateTime d)
        {
            d = default(DateTime);
            if (s == null) return false;
            s = s.Trim();
            if (s.Length == 0) { d = new DateTime(1900, 1, 1); return true; }
            // year first: y-m-d, or y-d-m for the day-first styles when the string is not ISO
            var m = Regex.Match(s, @"^(\d{4})[-./](\d{1,2})[-./](\d{1,2})(?:[ T](\d{1,2}):(\d{2})(?::(\d{2})(?:[.,](\d{1,7}))?)?\s*(AM|PM|am|pm)?)?$");
            if (m.Success)
            {
                int y = int.Parse(m.Groups[1].Value), a = int.Parse(m.Groups[2].Value), b = int.Parse(m.Groups[3].Value);
                bool dayFirstStyle = style == 103 || style == 104 || style == 105 || style == 3 || style == 4 || style == 5;
                int month = a, day = b;
                if ((dayFirstStyle && b <= 12) || a > 12) { month = b; day = a; }
                return Build(y, month, day, m.Groups[4], m.Groups[5], m.Groups[6], m.Groups[7], m.Groups[8], out d);
            }
            m = Regex.Match(s, @"^(\d{1,2})[-./](\d{1,2})[-./](\d{2,4})(?:[ T](\d{1,2}):(\d{2})(?::(\d{2})(?:[.,](\d{1,7}))?)?\s*(AM|PM|am|pm)?)?$");
            if (m.Success)
            {
                int a = int.Parse(m.Groups[1].Value), b = int.Parse(m.Groups[2].Value), y = int.Parse(m.Groups[3].Value);
                if (y < 100) y += y < 50 ? 2000 : 1900;
                // '/' without a British style is the US form (DateTime.ToString() of the invariant culture)
                bool monthFirst = style == 101 || style == 110 || style == 1 || style == 10 || (s.Contains("/") && style != 103 && style != 3);
                int month = monthFirst ? a : b, day = monthFirst ? b : a;
                if (month > 12 && day <= 12) { int x = month; month = day; day = x; }
                return Build(y, month, day, m.Groups[4], m.Groups[5], m.Groups[6], m.Groups[7], m.Groups[8], out d);
            }
            if (Regex.IsMatch(s, @"^\d{8}$"))
                return DateTime.TryParseExact(s, "yyyyMMdd", Inv, DateTimeStyles.None, out d);
            if (DateTime.TryParse(s, Inv, DateTimeStyles.AllowWhiteSpaces, out d)) return true;
            if (DateTime.TryParse(s, CultureInfo.GetCultureInfo("de-DE"), DateTimeStyles.AllowWhiteSpaces, out d)) return true;
            return DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out d);
        }

        private static bool Build(int y, int mo, int da, Group h, Group mi, Group se, Group fr, Group ampm, out DateTime d)
        {
            d = default(DateTime);
            try
            {
                int hour = h.Success ? int.Parse(h.Value) : 0;
                int minute = mi.Success ? int.Parse(mi.Value) : 0;
                int second = se.Success ? int.Parse(se.Value) : 0;
                double frac = fr.Success ? double.Parse("0." + fr.Value, Inv) : 0;
                if (ampm.Success)
                {
                    bool pm = ampm.Value.Equals("PM", StringComparison.OrdinalIgnoreCase);
                    if (pm && hour < 12) hour += 12;
                    if (!pm && hour == 12) hour = 0;
                }
                // The fraction is rounded to whole milliseconds, so .002 stays .002, whereas SQL
                // Server's datetime rounds to steps of 1/300 second and would give .003.
                d = new DateTime(y, mo, da, hour, minute, second).AddMilliseconds(Math.Round(frac * 1000));
                return true;
            }
            catch (ArgumentOutOfRangeException) { return false; }
        }

        public static string FormatStyle(DateTime d, int style)
        {
            switch (style)
            {
                case 1: return d.ToString("MM/dd/yy", Inv);
                case 101: return d.ToString("MM/dd/yyyy", Inv);
                case 2: return d.ToString("yy.MM.dd", Inv);
                case 102: return d.ToString("yyyy.MM.dd", Inv);
                case 3: return d.ToString("dd/MM/yy", Inv);
                case 103: return d.ToString("dd/MM/yyyy", Inv);
                case 4: return d.ToString("dd.MM.yy", Inv);
                case 104: return d.ToString("dd.MM.yyyy", Inv);
                case 5: return d.ToString("dd-MM-yy", Inv);
                case 105: return d.ToString("dd-MM-yyyy", Inv);
                case 10: return d.ToString("MM-dd-yy", Inv);
                case 110: return d.ToString("MM-dd-yyyy", Inv);
                case 11: return d.ToString("yy/MM/dd", Inv);
                case 111: return d.ToString("yyyy/MM/dd", Inv);
                case 12: return d.ToString("yyMMdd", Inv);
                case 112: return d.ToString("yyyyMMdd", Inv);
                case 8: case 108: case 24: return d.ToString("HH:mm:ss", Inv);
                case 20: case 120: return d.ToString("yyyy-MM-dd HH:mm:ss", Inv);
                case 21: case 121: case 25: return d.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv);
                case 23: return d.ToString("yyyy-MM-dd", Inv);
                case 126: case 127: return d.ToString("yyyy-MM-ddTHH:mm:ss.fff", Inv);
                // Style numbers this switch does not know land here rather than raising an error
                // as SQL Server does. After the two replaces, a single-digit day or hour keeps
                // only one space before it, where SQL Server's style 0 pads both to two
                // characters.
                default: return d.ToString("MMM d yyyy h:mmtt", Inv).Replace(" ", "  ").Replace("  ", " ");
            }
        }

        // ------------------------------------------------------------------ result typing

        /// <summary>The type the values alone suggest.</summary>
        public static OutColumn FromValues(List<object[]> rows, int col)
        {
            bool anyLong = false, anyDouble = false, anyString = false, anyBytes = false, anyBool = false, anyDecimal = false, anyDate = false;
            bool allInt32 = true;
            int scale = 0;
            foreach (var r in rows)
            {
                var v = r[col];
                switch (v)
                {
                    case null: case DBNull _: break;
                    case long l: anyLong = true; if (l < int.MinValue || l > int.MaxValue) allInt32 = false; break;
                    case int _: case short _: case byte _: anyLong = true; break;
                    case double _: case float _: anyDouble = true; break;
                    case decimal m: anyDecimal = true; scale = Math.Max(scale, (decimal.GetBits(m)[3] >> 16) & 0xFF); break;
                    case bool _: anyBool = true; break;
                    case DateTime _: anyDate = true; break;
                    case byte[] _: anyBytes = true; break;
                    default: anyString = true; break;
                }
            }
            if (anyString) return new OutColumn { Type = OutType.NVarChar };
            if (anyBytes) return new OutColumn { Type = anyLong || anyDouble ? OutType.NVarChar : OutType.VarBinary };
            if (anyDate) return new OutColumn { Type = anyLong || anyDouble ? OutType.NVarChar : OutType.DateTime };
            if (anyDouble) return new OutColumn { Type = OutType.Float };
            if (anyDecimal) return new OutColumn { Type = OutType.Decimal, Scale = (byte)Math.Min(scale, 20) };
            if (anyLong) return new OutColumn { Type = allInt32 ? OutType.Int : OutType.BigInt };
            if (anyBool) return new OutColumn { Type = OutType.Bit };
            return new OutColumn { Type = OutType.NVarChar };
        }

        private static OutType? Fallback(OutType t)
        {
            switch (t)
            {
                case OutType.Bit: return OutType.Int;
                case OutType.Int: return OutType.BigInt;
                case OutType.BigInt: return OutType.Float;
                case OutType.Decimal: return OutType.Float;
                case OutType.Float: return OutType.NVarChar;
                case OutType.DateTime: return OutType.NVarChar;
                case OutType.VarBinary: return OutType.NVarChar;
                default: return null;
            }
        }

        /// <summary>Converts the column's values into the wanted type, falling back to wider types.</summary>
        public static void Finish(OutColumn c, List<object[]> rows, int col)
        {
            while (true)
            {
                var converted = new object[rows.Count];
                bool ok = true;
                for (int i = 0; i < rows.Count && ok; i++)
                {
                    var v = rows[i][col];
                    if (v == null || v is DBNull) { converted[i] = DBNull.Value; continue; }
                    ok = TryConvert(v, c, out converted[i]);
                }
                if (ok)
                {
                    for (int i = 0; i < rows.Count; i++) rows[i][col] = converted[i];
                    if (c.Type == OutType.NVarChar && rows.Any(r => r[col] is string s && s.Length > 4000)) c.Type = OutType.NVarCharMax;
                    if (c.Type == OutType.VarBinary && rows.Any(r => r[col] is byte[] b && b.Length > 8000)) c.Type = OutType.VarBinaryMax;
                    return;
                }
                var next = Fallback(c.Type);
                if (next == null) { c.Type = OutType.NVarChar; continue; }
                c.Type = next.Value;
                if (c.Type == OutType.Decimal) c.Scale = 4;
            }
        }

        public static bool TryConvert(object v, OutColumn c, out object result)
        {
            result = null;
            try
            {
                switch (c.Type)
                {
                    case OutType.Int:
                        {
                            if (!TryInteger(v, out long l) || l < int.MinValue || l > int.MaxValue) return false;
                            result = (int)l; return true;
                        }
                    case OutType.BigInt:
                        {
                            if (!TryInteger(v, out long l)) return false;
                            result = l; return true;
                        }
                    case OutType.Bit:
                        {
                            if (v is bool b) { result = b; return true; }
                            if (v is string s)
                            {
                                s = s.Trim();
                                if (s.Equals("true", StringComparison.OrdinalIgnoreCase) || s == "1") { result = true; return true; }
                                if (s.Equals("false", StringComparison.OrdinalIgnoreCase) || s == "0") { result = false; return true; }
                                return false;
                            }
                            if (!TryDouble(v, out double d)) return false;
                            result = d != 0; return true;
                        }
                    case OutType.Float:
                        {
                            if (!TryDouble(v, out double d)) return false;
                            result = d; return true;
                        }
                    case OutType.Decimal:
                        {
                            decimal m;
                            if (v is decimal dm) m = dm;
                            else if (v is string s) { if (!decimal.TryParse(s.Trim(), NumberStyles.Float, Inv, out m)) return false; }
                            else if (v is bool bb) m = bb ? 1 : 0;
                            else if (v is DateTime || v is byte[]) return false;
                            else
                            {
                                double d = Convert.ToDouble(v, Inv);
                                if (double.IsNaN(d) || double.IsInfinity(d) || Math.Abs(d) > 7.9e27) return false;
                                m = (decimal)d;
                            }
                            // The limit starts at 7.9e27 and drops tenfold per scale digit, so
                            // scale 4 rejects magnitudes of 7.9e23 and above, far short of the 38
                            // digits SQL Server's decimal holds.
                            decimal limit = 7.9e27m;
                            for (int i = 0; i < c.Scale; i++) limit /= 10;
                            if (Math.Abs(m) >= limit) return false;
                            result = Math.Round(m, c.Scale, MidpointRounding.AwayFromZero); return true;
                        }
                    case OutType.DateTime:
                        {
                            if (v is DateTime dt) { result = dt; return true; }
                            if (v is string s && (TryParseStored(s, out var d) || TryParseDate(s, 121, out d)))
                            {
                                if (d.Year < 1753) return false;
                                result = d; return true;
                            }
                            return false;
                        }
                    case OutType.NVarChar:
                    case OutType.NVarCharMax:
                        result = ToText(v); return true;
                    case OutType.VarBinary:
                    case OutType.VarBinaryMax:
                        if (v is byte[] bytes) { result = bytes; return true; }
                        if (v is string str) { result = Encoding.UTF8.GetBytes(str); return true; }
                        return false;
                }
            }
            catch (Exception) { return false; }
            return false;
        }

        public static string ToText(object v)
        {
            switch (v)
            {
                case string s: return s;
                case double d: return d.ToString("R", Inv);
                case float f: return ((double)f).ToString("R", Inv);
                case decimal m: return m.ToString(Inv);
                case DateTime dt: return FormatDate(dt);
                case bool b: return b ? "1" : "0";
                case byte[] bytes: return "0x" + string.Concat(bytes.Select(x => x.ToString("X2")));
                default: return Convert.ToString(v, Inv);
            }
        }

        private static bool TryInteger(object v, out long l)
        {
            l = 0;
            switch (v)
            {
                case long x: l = x; return true;
                case int x: l = x; return true;
                case short x: l = x; return true;
                case byte x: l = x; return true;
                case bool b: l = b ? 1 : 0; return true;
                case double d: if (Math.Abs(d - Math.Round(d)) > 1e-9 || Math.Abs(d) > 9.2e18) return false; l = (long)Math.Round(d); return true;
                case decimal m: if (m != decimal.Truncate(m)) return false; l = (long)m; return true;
                case string s: return long.TryParse(s.Trim(), NumberStyles.Integer, Inv, out l);
                default: return false;
            }
        }

        private static bool TryDouble(object v, out double d)
        {
            d = 0;
            switch (v)
            {
                case double x: d = x; return true;
                case float x: d = x; return true;
                case long x: d = x; return true;
                case int x: d = x; return true;
                case decimal x: d = (double)x; return true;
                case bool b: d = b ? 1 : 0; return true;
                case string s: return double.TryParse(s.Trim(), NumberStyles.Float, Inv, out d);
                default: return false;
            }
        }
    }
}
