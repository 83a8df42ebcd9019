// SQL Server stand-in used by the tests and the example (this is not SQL Server).
// Types.cs: the SQL Server data types the stand-in knows, and how values move between
// SQLite storage (long, double, string, byte[], null), .NET values and T-SQL types.
using System;
using System.Globalization;
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
    public enum TK { Unknown, Bit, TinyInt, SmallInt, Int, BigInt, Decimal, Money, Float, Real, DateTime, Date, String, Binary, Guid }

    /// <summary>A T-SQL type: kind plus length (characters or bytes, -1 = max), precision and scale.</summary>
    public sealed class SqlType
    {
        public readonly TK Kind;
        public readonly int Length;
        public readonly byte Prec, Scale;
        public readonly bool Unicode;

        public SqlType(TK kind, int length = 0, byte prec = 0, byte scale = 0, bool unicode = true)
        { Kind = kind; Length = length; Prec = prec; Scale = scale; Unicode = unicode; }

        public static readonly SqlType Unknown = new SqlType(TK.Unknown), Bit = new SqlType(TK.Bit),
            TinyInt = new SqlType(TK.TinyInt), SmallInt = new SqlType(TK.SmallInt), Int = new SqlType(TK.Int),
            BigInt = new SqlType(TK.BigInt), Float = new SqlType(TK.Float), Real = new SqlType(TK.Real),
            DateTime = new SqlType(TK.DateTime), Date = new SqlType(TK.Date), Guid = new SqlType(TK.Guid),
            Money = new SqlType(TK.Money, 0, 19, 4), NVarChar = new SqlType(TK.String, 4000),
            VarChar = new SqlType(TK.String, 8000, 0, 0, false), NVarCharMax = new SqlType(TK.String, -1),
            VarBinaryMax = new SqlType(TK.Binary, -1);

        public static SqlType Decimal(int p, int s) => new SqlType(TK.Decimal, 0, (byte)Math.Min(38, Math.Max(1, p)), (byte)Math.Min(Math.Max(0, s), 38));
        public static SqlType Str(int len, bool unicode = true) => new SqlType(TK.String, len, 0, 0, unicode);

        public bool IsString => Kind == TK.String;
        public bool IsInteger => Kind == TK.Bit || Kind == TK.TinyInt || Kind == TK.SmallInt || Kind == TK.Int || Kind == TK.BigInt;
        public bool IsExact => IsInteger || Kind == TK.Decimal || Kind == TK.Money;
        public bool IsNumeric => IsExact || Kind == TK.Float || Kind == TK.Real;
        public bool IsDate => Kind == TK.DateTime || Kind == TK.Date;

        /// <summary>Storage class used in the SQLite table definition.</summary>
        public string SqliteDecl => IsInteger ? "INTEGER" : IsNumeric ? "REAL" : Kind == TK.Binary ? "BLOB" : Kind == TK.Unknown ? "" : "TEXT";

        /// <summary>Short text form, used as an argument of the conversion functions.</summary>
        public string Code => Kind switch
        {
            TK.Decimal => "decimal:" + Scale,
            TK.String => "string:" + Length,
            _ => Kind.ToString().ToLowerInvariant()
        };

        public override string ToString() => Kind switch
        {
            TK.Decimal => $"decimal({Prec},{Scale})",
            TK.String => (Unicode ? "nvarchar(" : "varchar(") + (Length < 0 ? "max" : Length.ToString()) + ")",
            TK.Binary => "varbinary(" + (Length < 0 ? "max" : Length.ToString()) + ")",
            TK.Guid => "uniqueidentifier",
            _ => Kind.ToString().ToLowerInvariant()
        };

        /// <summary>The type named by a T-SQL data type reference.</summary>
        public static SqlType From(DataTypeReference dt)
        {
            if (dt == null) return Unknown;
            var ps = (dt as ParameterizedDataTypeReference)?.Parameters;
            int P(int i, int def)
            {
                if (ps == null || ps.Count <= i) return def;
                if (ps[i] is MaxLiteral || string.Equals(ps[i].Value, "max", StringComparison.OrdinalIgnoreCase)) return -1;
                return int.TryParse(ps[i].Value, out var v) ? v : def;
            }
            string name = dt is SqlDataTypeReference s ? s.SqlDataTypeOption.ToString() : dt.Name?.BaseIdentifier?.Value ?? "";
            return FromName(name, P(0, -2), P(1, -2));
        }

        /// <summary>The type for a type name such as "varchar" with up to two size arguments (-2 = not given).</summary>
        public static SqlType FromName(string name, int a = -2, int b = -2)
        {
            switch (name.ToLowerInvariant())
            {
                case "bit": return Bit;
                case "tinyint": return TinyInt;
                case "smallint": return SmallInt;
                case "int": case "integer": return Int;
                case "bigint": return BigInt;
                case "decimal": case "numeric": case "dec": return Decimal(a == -2 ? 18 : a, b == -2 ? 0 : b);
                case "money": return Money;
                case "smallmoney": return new SqlType(TK.Money, 0, 10, 4);
                case "float": return a != -2 && a <= 24 ? Real : Float;
                case "real": return Real;
                // The smalldatetime, datetime2 and datetimeoffset types all become plain datetime
                // here, so a datetimeoffset value keeps only its local clock time (see Store) and
                // loses its offset, unlike SQL Server, which keeps each of these as its own type.
                case "datetime": case "smalldatetime": case "datetime2": case "datetimeoffset": return DateTime;
                case "date": return Date;
                case "char": case "varchar": return Str(a == -2 ? (name.ToLowerInvariant() == "char" ? 1 : 30) : a, false);
                case "nchar": case "nvarchar": case "sysname": return Str(a == -2 ? (name.ToLowerInvariant() == "sysname" ? 128 : name.ToLowerInvariant() == "nchar" ? 1 : 30) : a, true);
                case "text": return Str(-1, false);
                case "ntext": case "xml": return Str(-1, true);
                case "time": return Str(16, false);
                case "binary": case "varbinary": case "timestamp": case "rowversion": return new SqlType(TK.Binary, a == -2 ? 8000 : a);
                case "image": return VarBinaryMax;
                case "uniqueidentifier": return Guid;
                // An unrecognised type name gives Unknown here, so values pass through Coerce
                // unchanged, while SQL Server rejects a data type it cannot find.
                default: return Unknown;
            }
        }

        static int Rank(TK k) => k switch
        {
            TK.DateTime => 10, TK.Date => 9, TK.Float => 8, TK.Real => 7, TK.Decimal => 6, TK.Money => 5,
            TK.BigInt => 4, TK.Int => 3, TK.SmallInt => 2, TK.TinyInt => 1, TK.Bit => 0, _ => -1
        };

        /// <summary>The result type of an arithmetic operation or of CASE/ISNULL/UNION branches.</summary>
        public static SqlType Combine(SqlType a, SqlType b, string op = null)
        {
            if (a.Kind == TK.Unknown) return b;
            if (b.Kind == TK.Unknown) return a;
            if (a.IsString && b.IsString)
                return new SqlType(TK.String, a.Length < 0 || b.Length < 0 ? -1 : op == "+" ? Math.Min(8000, a.Length + b.Length) : Math.Max(a.Length, b.Length), 0, 0, a.Unicode || b.Unicode);
            if (a.IsString) return b;
            if (b.IsString) return a;
            if ((a.Kind == TK.Decimal || a.Kind == TK.Money) && (b.IsExact) || (b.Kind == TK.Decimal || b.Kind == TK.Money) && a.IsExact)
            {
                int sa = a.IsInteger ? 0 : a.Scale, sb = b.IsInteger ? 0 : b.Scale;
                int s = op == "*" ? sa + sb : op == "/" ? Math.Max(6, sa + (b.IsInteger ? 10 : b.Prec) + 1) : Math.Max(sa, sb);
                if (a.Kind == TK.Money && b.Kind == TK.Money && op != "*" && op != "/") return Money;
                // The result here always has precision 38 and a scale of at most 12, whereas SQL
                // Server works out both precision and scale from the operands' own precision and
                // scale.
                return Decimal(38, Math.Min(s, 12));
            }
            var r = Rank(a.Kind) >= Rank(b.Kind) ? a : b;
            if (r.Kind == TK.Bit && op != null) return Int;
            return r;
        }

        // ---- values ----

        public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
        static readonly string[] DateFormats = {
            "yyyy-MM-dd HH:mm:ss.fff", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyyMMdd", "yyyyMMdd HH:mm:ss",
            "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.fff", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy/MM/dd", "yyyy/MM/dd HH:mm:ss",
            "yyyy-M-d", "yyyy-M-d H:m:s", "yyyy/M/d", "yyyy/M/d H:m:s", "yyyy-M-d H:m", "yyyy.MM.dd", "MM/dd/yyyy", "M/d/yyyy", "M/d/yyyy H:mm:ss", "M/d/yyyy h:mm:ss tt",
            "yyyy-MM-dd HH:mm:ss.FFFFFFF", "HH:mm:ss", "HH:mm" };

        public static bool TryParseDate(string s, out DateTime d)
        {
            s = s.Trim();
            if (System.DateTime.TryParseExact(s, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out d)) return true;
            return System.DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out d);
        }

        public static string FormatDate(DateTime d) => d.ToString(DateFormat, CultureInfo.InvariantCulture);

        /// <summary>A .NET or SQLite value as a SQLite storage value (long, double, string, byte[] or null).</summary>
        public static object Store(object v)
        {
            switch (v)
            {
                case null: case DBNull _: return null;
                case bool b: return b ? 1L : 0L;
                case byte or sbyte or short or ushort or int or uint or long: return Convert.ToInt64(v);
                case ulong u: return (long)u;
                case float or double: return Convert.ToDouble(v);
                // Decimal and money values are kept as SQLite doubles, so digits beyond about 15
                // significant figures are lost, unlike SQL Server's exact decimal arithmetic.
                case decimal m: return (double)m;
                case DateTime d: return FormatDate(d);
                case DateTimeOffset o: return FormatDate(o.DateTime);
                case Guid g: return g.ToString().ToUpperInvariant();
                case TimeSpan t: return t.ToString();
                case char c: return c.ToString();
                default: return v;
            }
        }

        /// <summary>Converts a storage value to this type's storage form (as an assignment or CAST would).</summary>
        public object Coerce(object v, int style = -1, SqlType from = null)
        {
            v = Store(v);
            if (v == null || Kind == TK.Unknown) return v;
            switch (Kind)
            {
                case TK.Bit:
                    if (v is string bs) { bs = bs.Trim(); if (bs.Equals("true", StringComparison.OrdinalIgnoreCase)) return 1L; if (bs.Equals("false", StringComparison.OrdinalIgnoreCase)) return 0L; }
                    return ToDouble(v) != 0 ? 1L : 0L;
                case TK.TinyInt: case TK.SmallInt: case TK.Int: case TK.BigInt:
                    {
                        if (v is long) return v;
                        if (v is string si && long.TryParse(si.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var l)) return l;
                        if (v is string sd && from != null && from.IsDate) return (long)Math.Floor(ToDateTime(sd).Subtract(new DateTime(1900, 1, 1)).TotalDays);
                        return (long)Math.Truncate(ToDouble(v));
                    }
                case TK.Decimal: case TK.Money: return Math.Round(ToDouble(v), Scale, MidpointRounding.AwayFromZero);
                case TK.Float: case TK.Real: return ToDouble(v);
                case TK.DateTime: case TK.Date:
                    {
                        // Numbers are accepted for date as well as datetime here, counted as days
                        // from 1900-01-01, while SQL Server refuses an explicit conversion from
                        // int to date.
                        DateTime d = v is string ds ? ToDateTime(ds) : new DateTime(1900, 1, 1).AddDays(ToDouble(v));
                        return FormatDate(Kind == TK.Date ? d.Date : d);
                    }
                case TK.Guid:
                    if (v is byte[] gb && gb.Length == 16) return new System.Guid(gb).ToString().ToUpperInvariant();
                    if (System.Guid.TryParse(v.ToString(), out var g)) return g.ToString().ToUpperInvariant();
                    throw new SqlError(8169, "Conversion failed when converting from a character string to uniqueidentifier.");
                case TK.Binary:
                    // A number becomes the 8 little-endian bytes of a long here, while SQL Server
                    // gives the big-endian bytes of the source type's own size; for example, 1
                    // becomes 01 00 00 00 00 00 00 00 here and 0x00000001 as an int in SQL Server.
                    return v is byte[] ? v : v is string bstr ? (Unicode ? Encoding.Unicode : Tds.Ansi).GetBytes(bstr) : BitConverter.GetBytes(Convert.ToInt64(v)).AsSpan().ToArray();
                case TK.String:
                    {
                        string s = ToText(v, style, from);
                        if (Length > 0 && s.Length > Length) s = s.Substring(0, Length);
                        return s;
                    }
            }
            return v;
        }

        public static double ToDouble(object v)
        {
            switch (v)
            {
                case long l: return l;
                case double d: return d;
                case string s:
                    s = s.Trim();
                    if (s.Length == 0) return 0;
                    if (double.TryParse(s.TrimStart('$'), NumberStyles.Float, CultureInfo.InvariantCulture, out var r)) return r;
                    throw new SqlError(245, $"Conversion failed when converting the varchar value '{s}' to data type int.");
                case byte[] b: return b.Length >= 8 ? BitConverter.ToInt64(b, 0) : b.Length >= 4 ? BitConverter.ToInt32(b, 0) : b.Length > 0 ? b[0] : 0;
                default: return Convert.ToDouble(v, CultureInfo.InvariantCulture);
            }
        }

        public static DateTime ToDateTime(object v)
        {
            if (v is string s)
            {
                if (TryParseDate(s, out var d)) return d;
                throw new SqlError(241, "Conversion failed when converting date and/or time from character string.");
            }
            return new DateTime(1900, 1, 1).AddDays(ToDouble(v));
        }

        static readonly string[] Months = { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec" };

        /// <summary>Text form of a value, as CONVERT(varchar, value, style) gives it.</summary>
        public static string ToText(object v, int style = -1, SqlType from = null)
        {
            switch (v)
            {
                case null: return null;
                case string s when from != null && from.IsDate && TryParseDate(s, out var d): return FormatDate(d, style, from.Kind == TK.Date);
                case string s: return s;
                case long l: return l.ToString(CultureInfo.InvariantCulture);
                case double dbl:
                    if (from != null && (from.Kind == TK.Decimal || from.Kind == TK.Money))
                        return ((decimal)dbl).ToString("F" + (from.Kind == TK.Money && style != 2 ? 2 : from.Scale), CultureInfo.InvariantCulture);
                    return dbl.ToString("0.############", CultureInfo.InvariantCulture);
                case byte[] b: return Tds.Ansi.GetString(b);
                default: return Convert.ToString(v, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>CONVERT style formatting of a date.</summary>
        public static string FormatDate(DateTime d, int style, bool dateOnly = false)
        {
            string f;
            switch (style)
            {
                case 1: f = "MM/dd/yy"; break;
                case 101: f = "MM/dd/yyyy"; break;
                case 2: f = "yy.MM.dd"; break;
                case 102: f = "yyyy.MM.dd"; break;
                case 3: f = "dd/MM/yy"; break;
                case 103: f = "dd/MM/yyyy"; break;
                case 4: f = "dd.MM.yy"; break;
                case 104: f = "dd.MM.yyyy"; break;
                case 5: f = "dd-MM-yy"; break;
                case 105: f = "dd-MM-yyyy"; break;
                case 8: case 108: case 24: f = "HH:mm:ss"; break;
                case 10: f = "MM-dd-yy"; break;
                case 110: f = "MM-dd-yyyy"; break;
                case 11: f = "yy/MM/dd"; break;
                case 111: f = "yyyy/MM/dd"; break;
                case 12: f = "yyMMdd"; break;
                case 112: f = "yyyyMMdd"; break;
                case 14: case 114: f = "HH:mm:ss:fff"; break;
                case 20: case 120: f = "yyyy-MM-dd HH:mm:ss"; break;
                case 21: case 25: case 121: f = "yyyy-MM-dd HH:mm:ss.fff"; break;
                case 23: f = "yyyy-MM-dd"; break;
                case 126: case 127: f = "yyyy-MM-ddTHH:mm:ss.fff"; break;
                default:
                    if (dateOnly) return d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                    // style 0/100: "Jan  1 2020 12:00AM"
                    int h = d.Hour % 12 == 0 ? 12 : d.Hour % 12;
                    return $"{Months[d.Month - 1]} {d.Day,2} {d.Year} {h,2}:{d.Minute:00}{(d.Hour < 12 ? "AM" : "PM")}";
            }
            return d.ToString(f, CultureInfo.InvariantCulture);
        }

        /// <summary>Converts a storage value to the .NET value SqlClient will see for this type.</summary>
        public object ToClr(object v)
        {
            v = Coerce(v);
            if (v == null) return null;
            switch (Kind)
            {
                case TK.Bit: return (long)v != 0;
                case TK.TinyInt: return (byte)(long)v;
                case TK.SmallInt: return (short)(long)v;
                // The narrowing casts wrap out-of-range values without a check, so 2147483648
                // comes back as -2147483648, where SQL Server raises an arithmetic overflow error.
                case TK.Int: return unchecked((int)(long)v);
                case TK.BigInt: return (long)v;
                case TK.Decimal: case TK.Money: return Math.Round((decimal)(double)v, Scale, MidpointRounding.AwayFromZero);
                case TK.Float: return (double)v;
                case TK.Real: return (float)(double)v;
                case TK.DateTime: case TK.Date: return ToDateTime(v);
                case TK.Guid: return new System.Guid((string)v);
                case TK.Binary: return (byte[])v;
                default: return ToText(v);
            }
        }

        /// <summary>A type for values whose type could not be told from the query (resolved from the data).</summary>
        public static SqlType FromValues(System.Collections.Generic.IEnumerable<object> values)
        {
            TK k = TK.Unknown; bool big = false; int len = 0;
            foreach (var v in values)
            {
                switch (v)
                {
                    case null: break;
                    case long l: if (l > int.MaxValue || l < int.MinValue) big = true; if (k == TK.Unknown) k = TK.Int; break;
                    case double _: if (k != TK.String && k != TK.Binary) k = TK.Float; break;
                    case byte[] b: k = TK.Binary; len = Math.Max(len, b.Length); break;
                    default: k = TK.String; len = Math.Max(len, v.ToString().Length); break;
                }
            }
            if (k == TK.Unknown || k == TK.Int) return big ? BigInt : Int;
            if (k == TK.String) return Str(len > 4000 ? -1 : 4000);
            if (k == TK.Binary) return new SqlType(TK.Binary, len > 8000 ? -1 : 8000);
            return Float;
        }
    }

    /// <summary>An error reported to the client as an ERROR token.</summary>
    public class SqlError : Exception
    {
        public readonly int Number, Class, State;
        public SqlError(int number, string message, int cls = 16, int state = 1) : base(message) { Number = number; Class = cls; State = state; }
    }
}
