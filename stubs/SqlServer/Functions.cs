// SQL Server stand-in used by the tests and the example (this is not SQL Server).
// Functions.cs: the T-SQL built-in functions that SQLite lacks or does differently, registered
// on each SQLite connection as tsql_* functions, the TSQL collation (case-insensitive, trailing
// spaces ignored, as SQL Server's default collations), and SQLite error messages mapped to
// SQL Server's error numbers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>
    /// Registers the tsql_* scalar functions and the TSQL collation on a SQLite connection, and
    /// turns SQLite errors into SQL Server error numbers. Each function is wrapped by F. F turns
    /// DBNull arguments into null and stores any thrown SqlError in the thread's LastError. Map
    /// returns that stored error before it tries to read the SQLite message.
    /// </summary>
    public static class Functions
    {
        [ThreadStatic] public static SqlError LastError;
        static readonly Dictionary<string, SqlType> typeCache = new Dictionary<string, SqlType>();
        static readonly Dictionary<string, Regex> likeCache = new Dictionary<string, Regex>();
        static readonly Random rnd = new Random();

        static object N(object v) => v is DBNull ? null : v;

        static void F(SqliteConnection c, string name, Func<object[], object> f, bool deterministic = true)
        {
            c.CreateFunction<object>(name, args =>
            {
                for (int i = 0; i < args.Length; i++) args[i] = N(args[i]);
                try { return SqlType.Store(f(args)); }
                catch (SqlError e) { LastError = e; throw; }
                catch (Exception e) when (!(e is SqliteException)) { LastError = new SqlError(8114, e.Message); throw; }
            }, deterministic);
        }

        static bool AnyNull(object[] a, int n) { for (int i = 0; i < n && i < a.Length; i++) if (a[i] == null) return true; return false; }
        static string S(object v) => SqlType.ToText(v);
        static long L(object v) => v is long l ? l : (long)Math.Truncate(SqlType.ToDouble(v));
        static DateTime D(object v) => SqlType.ToDateTime(v);

        public static void Register(SqliteConnection c)
        {
            c.CreateCollation("TSQL", (a, b) => string.Compare(a.TrimEnd(' '), b.TrimEnd(' '), StringComparison.OrdinalIgnoreCase));
            F(c, "tsql_now", a => SqlType.FormatDate(DateTime.Now), false);
            F(c, "tsql_utcnow", a => SqlType.FormatDate(DateTime.UtcNow), false);
            F(c, "tsql_newid", a => Guid.NewGuid().ToString().ToUpperInvariant(), false);
            // The seed argument is ignored and a new value is drawn on every call, so each row
            // gets its own number. In SQL Server, RAND() gives one value for all rows of a query,
            // and RAND(seed) repeats its sequence.
            F(c, "tsql_rand", a => { lock (rnd) return rnd.NextDouble(); }, false);
            F(c, "tsql_len", a => a[0] == null ? null : (object)(long)S(a[0]).TrimEnd(' ').Length);
            F(c, "tsql_substring", a =>
            {
                if (AnyNull(a, 3)) return null;
                string s = S(a[0]); long start = L(a[1]), len = L(a[2]);
                if (len < 0) throw new SqlError(537, "Invalid length parameter passed to the substring function.");
                long from = Math.Max(1, start), to = Math.Min(s.Length, start + len - 1);
                return to < from ? "" : s.Substring((int)from - 1, (int)(to - from + 1));
            });
            F(c, "tsql_left", a => AnyNull(a, 2) ? null : S(a[0]).Substring(0, (int)Math.Min(S(a[0]).Length, Math.Max(0, L(a[1])))));
            F(c, "tsql_right", a => { if (AnyNull(a, 2)) return null; string s = S(a[0]); int n = (int)Math.Min(s.Length, Math.Max(0, L(a[1]))); return s.Substring(s.Length - n); });
            F(c, "tsql_charindex", a =>
            {
                if (AnyNull(a, 2)) return null;
                string find = S(a[0]), s = S(a[1]);
                int start = a.Length > 2 && a[2] != null ? (int)Math.Max(1, L(a[2])) : 1;
                if (find.Length == 0 || start > s.Length) return 0L;
                return (long)(s.IndexOf(find, start - 1, StringComparison.OrdinalIgnoreCase) + 1);
            });
            F(c, "tsql_patindex", a =>
            {
                if (AnyNull(a, 2)) return null;
                string p = S(a[0]);
                // The pattern's outer % signs are stripped and the match is not anchored, so 'abc'
                // is found at position 2 in 'xabc'. SQL Server's PATINDEX gives 0 for a pattern
                // without % that does not cover the whole string.
                var rx = LikeRegex(p, null, false);
                var m = rx.Match(S(a[1]));
                return m.Success ? m.Index + 1L : 0L;
            });
            F(c, "tsql_replace", a => AnyNull(a, 3) ? null : S(a[1]).Length == 0 ? S(a[0]) : S(a[0]).Replace(S(a[1]), S(a[2]), StringComparison.OrdinalIgnoreCase));
            F(c, "tsql_reverse", a => a[0] == null ? null : new string(S(a[0]).Reverse().ToArray()));
            F(c, "tsql_replicate", a => AnyNull(a, 2) || L(a[1]) < 0 ? null : string.Concat(Enumerable.Repeat(S(a[0]), (int)L(a[1]))));
            F(c, "tsql_stuff", a =>
            {
                if (AnyNull(a, 3)) return null;
                string s = S(a[0]); long start = L(a[1]), len = L(a[2]);
                if (start < 1 || start > s.Length || len < 0) return null;
                int cut = (int)Math.Min(len, s.Length - start + 1);
                return s.Substring(0, (int)start - 1) + (a.Length > 3 ? S(a[3]) ?? "" : "") + s.Substring((int)start - 1 + cut);
            });
            F(c, "tsql_str", a =>
            {
                if (a[0] == null) return null;
                int len = a.Length > 1 && a[1] != null ? (int)L(a[1]) : 10, dec = a.Length > 2 && a[2] != null ? (int)L(a[2]) : 0;
                string s = Math.Round(SqlType.ToDouble(a[0]), dec, MidpointRounding.AwayFromZero).ToString("F" + dec, CultureInfo.InvariantCulture);
                return s.Length > len ? new string('*', len) : s.PadLeft(len);
            });
            F(c, "tsql_concat", a => string.Concat(a.Select(x => S(x) ?? "")));
            F(c, "tsql_math", a =>
            {
                if (a[1] == null) return null;
                string op = S(a[0]);
                if (a[1] is long l && (op == "ceiling" || op == "floor")) return l;
                double x = SqlType.ToDouble(a[1]);
                switch (op)
                {
                    case "sign": return a[1] is long li ? (object)(long)Math.Sign(li) : Math.Sign(x);
                    case "ceiling": return Math.Ceiling(x);
                    case "floor": return Math.Floor(x);
                    case "sqrt": return Math.Sqrt(x);
                    case "exp": return Math.Exp(x);
                    case "log": return Math.Log(x);
                    default: return Math.Log10(x);
                }
            });
            F(c, "tsql_power", a =>
            {
                if (AnyNull(a, 2)) return null;
                double r = Math.Pow(SqlType.ToDouble(a[0]), SqlType.ToDouble(a[1]));
                return a[0] is long ? (object)(long)r : r;
            });
            F(c, "tsql_round", a =>
            {
                if (AnyNull(a, 2)) return null;
                int n = (int)L(a[1]); bool trunc = a.Length > 2 && a[2] != null && L(a[2]) != 0;
                double x = SqlType.ToDouble(a[0]), f = Math.Pow(10, n);
                double r = trunc ? Math.Truncate(x * f) / f : Math.Round(x * f, MidpointRounding.AwayFromZero) / f;
                return a[0] is long ? (object)(long)r : r;
            });
            F(c, "tsql_dateadd", a =>
            {
                if (AnyNull(a, 3)) return null;
                var d = D(a[2]); long n = L(a[1]);
                return S(a[0]) switch
                {
                    "year" => d.AddYears((int)n), "quarter" => d.AddMonths((int)n * 3), "month" => d.AddMonths((int)n),
                    "day" or "dayofyear" or "weekday" => d.AddDays(n), "week" => d.AddDays(n * 7), "hour" => d.AddHours(n),
                    "minute" => d.AddMinutes(n), "second" => d.AddSeconds(n), _ => d.AddMilliseconds(n)
                };
            });
            F(c, "tsql_datediff", a =>
            {
                if (AnyNull(a, 3)) return null;
                DateTime x = D(a[1]), y = D(a[2]);
                switch (S(a[0]))
                {
                    case "year": return (long)(y.Year - x.Year);
                    case "quarter": return (long)((y.Year - x.Year) * 4 + (y.Month - 1) / 3 - (x.Month - 1) / 3);
                    case "month": return (long)((y.Year - x.Year) * 12 + y.Month - x.Month);
                    case "day": case "dayofyear": case "weekday": return (long)(y.Date - x.Date).TotalDays;
                    case "week": return (long)((y.Date.AddDays(-(int)y.DayOfWeek) - x.Date.AddDays(-(int)x.DayOfWeek)).TotalDays / 7);
                    case "hour": return (long)Math.Floor((Trunc(y, TimeSpan.TicksPerHour) - Trunc(x, TimeSpan.TicksPerHour)).TotalHours + 0.5);
                    case "minute": return (long)Math.Round((Trunc(y, TimeSpan.TicksPerMinute) - Trunc(x, TimeSpan.TicksPerMinute)).TotalMinutes);
                    case "second": return (long)Math.Round((Trunc(y, TimeSpan.TicksPerSecond) - Trunc(x, TimeSpan.TicksPerSecond)).TotalSeconds);
                    default: return (long)Math.Round((y - x).TotalMilliseconds);
                }
            });
            F(c, "tsql_datepart", a => a[1] == null ? null : (object)DatePart(S(a[0]), D(a[1])));
            F(c, "tsql_datename", a =>
            {
                if (a[1] == null) return null;
                var d = D(a[1]);
                // Month and weekday names are always English here. SQL Server's DATENAME follows
                // the session language set by SET LANGUAGE.
                return S(a[0]) switch
                {
                    "month" => d.ToString("MMMM", CultureInfo.InvariantCulture),
                    "weekday" => d.DayOfWeek.ToString(),
                    _ => DatePart(S(a[0]), d).ToString(CultureInfo.InvariantCulture)
                };
            });
            F(c, "tsql_eomonth", a => { if (a[0] == null) return null; var d = D(a[0]); return SqlType.FormatDate(new DateTime(d.Year, d.Month, 1).AddMonths(1).AddDays(-1)); });
            F(c, "tsql_isdate", a => a[0] is string s && SqlType.TryParseDate(s, out _) ? 1L : 0L);
            // A leading $ is the only currency sign accepted, and a lone '-' or '.' gives 0. SQL
            // Server's ISNUMERIC returns 1 for these and for other currency symbols.
            F(c, "tsql_isnumeric", a => a[0] is long || a[0] is double ? 1L : a[0] is string s && double.TryParse(s.Trim().TrimStart('$'), NumberStyles.Float, CultureInfo.InvariantCulture, out _) ? 1L : 0L);
            F(c, "tsql_convert", a => Convert(a, false));
            F(c, "tsql_tryconvert", a => Convert(a, true));
            F(c, "tsql_dt", a => a[0] == null ? null : SqlType.DateTime.Coerce(a[0], -1, a[0] is string ? null : SqlType.Float));
            F(c, "tsql_num", a => Num(a[0]));
            F(c, "tsql_add", a =>
            {
                if (AnyNull(a, 2)) return null;
                if (a[0] is string && a[1] is string) return (string)a[0] + (string)a[1];
                object x = Num(a[0]), y = Num(a[1]);
                return x is long lx && y is long ly ? (object)(lx + ly) : SqlType.ToDouble(x) + SqlType.ToDouble(y);
            });
            F(c, "tsql_like", a =>
            {
                if (AnyNull(a, 2)) return null;
                string esc = a.Length > 2 ? S(a[2]) : null;
                return LikeRegex(S(a[1]), esc, true).IsMatch(S(a[0])) ? 1L : 0L;
            });
        }

        static DateTime Trunc(DateTime d, long unit) => new DateTime(d.Ticks - d.Ticks % unit);

        static long DatePart(string part, DateTime d)
        {
            switch (part)
            {
                case "year": return d.Year;
                case "quarter": return (d.Month - 1) / 3 + 1;
                case "month": return d.Month;
                case "dayofyear": return d.DayOfYear;
                case "day": return d.Day;
                // Week and weekday treat Sunday as the first day, as SQL Server does with its
                // us_english default of DATEFIRST 7. SET DATEFIRST, which moves both values in SQL
                // Server, has no effect in this stub.
                case "week": { int jan1 = (int)new DateTime(d.Year, 1, 1).DayOfWeek; return (d.DayOfYear + jan1 - 1) / 7 + 1; }
                case "weekday": return (int)d.DayOfWeek + 1;
                case "hour": return d.Hour;
                case "minute": return d.Minute;
                case "second": return d.Second;
                default: return d.Millisecond;
            }
        }

        /// <summary>
        /// 'true' and 'false' give 1 and 0, and text such as '1.5' gives a double. SQL Server
        /// raises error 245 when converting such text to int, for example in '1.5' + 1.
        /// </summary>
        static object Num(object v)
        {
            if (!(v is string s)) return v;
            s = s.Trim();
            if (s.Length == 0) return 0L;
            if (s.Equals("true", StringComparison.OrdinalIgnoreCase)) return 1L;
            if (s.Equals("false", StringComparison.OrdinalIgnoreCase)) return 0L;
            if (long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var l)) return l;
            if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var d)) return d;
            throw new SqlError(245, $"Conversion failed when converting the varchar value '{s}' to data type int.");
        }

        /// <summary>tsql_convert(value, 'target type', style, 'source type code').</summary>
        static object Convert(object[] a, bool tryOnly)
        {
            if (a[0] == null) return null;
            var to = ParseType(S(a[1]));
            int style = a.Length > 2 && a[2] != null ? (int)L(a[2]) : -1;
            SqlType from = a.Length > 3 ? FromCode(S(a[3])) : null;
            try { return to.Coerce(a[0], style, from); }
            catch (SqlError) when (tryOnly) { return null; }
        }

        static SqlType ParseType(string text)
        {
            lock (typeCache)
            {
                if (typeCache.TryGetValue(text, out var t)) return t;
                var m = Regex.Match(text, @"^(\w+)(?:\((\w+)(?:,(\d+))?\))?$");
                int x = -2, y = -2;
                if (m.Groups[2].Success) x = m.Groups[2].Value == "max" ? -1 : int.Parse(m.Groups[2].Value);
                if (m.Groups[3].Success) y = int.Parse(m.Groups[3].Value);
                t = SqlType.FromName(m.Groups[1].Value, x, y);
                return typeCache[text] = t;
            }
        }

        static SqlType FromCode(string code)
        {
            var parts = code.Split(':');
            switch (parts[0])
            {
                case "decimal": return SqlType.Decimal(38, int.Parse(parts[1]));
                case "string": return SqlType.Str(int.Parse(parts[1]));
                case "unknown": return null;
                default: return SqlType.FromName(parts[0] == "guid" ? "uniqueidentifier" : parts[0]);
            }
        }

        /// <summary>A LIKE pattern as a regular expression (%, _, [set], [^set], ESCAPE; case-insensitive).</summary>
        static Regex LikeRegex(string pattern, string escape, bool anchored)
        {
            string key = (anchored ? "1" : "0") + (escape ?? "") + "\u0001" + pattern;
            lock (likeCache)
            {
                if (likeCache.TryGetValue(key, out var cached)) return cached;
                var sb = new StringBuilder(anchored ? "^" : "");
                string p = anchored ? pattern : pattern.Trim('%');
                for (int i = 0; i < p.Length; i++)
                {
                    char ch = p[i];
                    if (escape != null && escape.Length > 0 && ch == escape[0] && i + 1 < p.Length) { sb.Append(Regex.Escape(p[++i].ToString())); continue; }
                    if (ch == '%') sb.Append(".*");
                    else if (ch == '_') sb.Append('.');
                    else if (ch == '[')
                    {
                        int end = p.IndexOf(']', i + 1);
                        if (end < 0) { sb.Append("\\["); continue; }
                        string set = p.Substring(i + 1, end - i - 1);
                        bool neg = set.StartsWith("^");
                        if (neg) set = set.Substring(1);
                        sb.Append('[').Append(neg ? "^" : "").Append(set.Replace("\\", "\\\\").Replace("[", "\\[")).Append(']');
                        i = end;
                    }
                    else sb.Append(Regex.Escape(ch.ToString()));
                }
                if (anchored) sb.Append(" *$");
                var rx = new Regex(sb.ToString(), RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant);
                if (likeCache.Count > 2000) likeCache.Clear();
                return likeCache[key] = rx;
            }
        }

        /// <summary>A SQLite error as the SQL Server error a client would see.</summary>
        public static SqlError Map(SqliteException e, string db)
        {
            if (LastError != null) { var le = LastError; LastError = null; return le; }
            var m = Regex.Match(e.Message, @"'(.*)'\.?$", RegexOptions.Singleline);
            string msg = m.Success ? m.Groups[1].Value : e.Message;
            Match x;
            if ((x = Regex.Match(msg, @"^no such table: (?:main\.)?(.+)$")).Success) return new SqlError(208, $"Invalid object name '{x.Groups[1].Value}'.");
            if ((x = Regex.Match(msg, @"^no such column: (.+)$")).Success) return new SqlError(207, $"Invalid column name '{x.Groups[1].Value.Split('.').Last()}'.");
            if ((x = Regex.Match(msg, @"^ambiguous column name: (.+)$")).Success) return new SqlError(209, $"Ambiguous column name '{x.Groups[1].Value.Split('.').Last()}'.");
            if ((x = Regex.Match(msg, @"^(?:UNIQUE|PRIMARY KEY) constraint failed: ([^.]+)\.(.+)$")).Success)
                return new SqlError(2627, $"Violation of PRIMARY KEY or UNIQUE KEY constraint. Cannot insert duplicate key in object 'dbo.{x.Groups[1].Value.Split('~')[0]}' ({x.Groups[2].Value}).", 14);
            if ((x = Regex.Match(msg, @"^NOT NULL constraint failed: ([^.]+)\.(.+)$")).Success)
                return new SqlError(515, $"Cannot insert the value NULL into column '{x.Groups[2].Value}', table '{db}.dbo.{x.Groups[1].Value.Split('~')[0]}'; column does not allow nulls. INSERT fails.");
            if (msg.Contains("syntax error")) return new SqlError(102, "Incorrect syntax (stand-in SQLite translation): " + msg, 15);
            return new SqlError(50000, "Stand-in SQLite error: " + msg);
        }
    }
}
