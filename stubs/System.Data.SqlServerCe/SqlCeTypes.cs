// Part of the SQL Server Compact 3.5 replacement: the SQL CE column types and the CLR types that
// their values have, converted from what SQLite stored.
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Data.SqlServerCe
{
    internal static class SqlCeTypes
    {
        private static readonly string[] DateFormats = { "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss.FFFFFFFK", "yyyy-MM-dd HH:mm:ss.FFFFFFFK" };
        private static readonly Regex IsoDate = new Regex(@"^\d{4}-\d{2}-\d{2}([ T]\d{2}:\d{2}(:\d{2}(\.\d+)?)?)?$");

        /// <summary>Base type name without the CE_ prefix and arguments, upper case.</summary>
        public static string BaseName(string declType)
        {
            if (string.IsNullOrEmpty(declType))
                return "";
            string t = declType.Trim().ToUpperInvariant();
            int p = t.IndexOf('(');
            if (p >= 0) t = t.Substring(0, p).Trim();
            if (t.StartsWith("CE_")) t = t.Substring(3);
            return t;
        }

        public static bool IsText(string type)
        {
            Type t = ClrType(type);
            return t == typeof(string);
        }

        public static bool IsLong(string declType)
        {
            string t = BaseName(declType);
            return t == "NTEXT" || t == "TEXT" || t == "IMAGE";
        }

        /// <summary>The CLR type of a declared SQL CE column type; null when unknown.</summary>
        public static Type ClrType(string declType)
        {
            switch (BaseName(declType))
            {
                case "INT": case "INTEGER": return typeof(int);
                case "BIGINT": return typeof(long);
                case "SMALLINT": return typeof(short);
                case "TINYINT": return typeof(byte);
                case "BIT": return typeof(bool);
                case "FLOAT": case "DOUBLE": case "DOUBLE_PRECISION": return typeof(double);
                case "REAL": return typeof(float);
                case "NUMERIC": case "DECIMAL": case "MONEY": return typeof(decimal);
                case "NVARCHAR": case "NCHAR": case "NTEXT": case "VARCHAR": case "CHAR": case "TEXT":
                case "NATIONAL_CHARACTER_VARYING": case "NATIONAL_CHAR_VARYING": case "NATIONAL_CHARACTER": case "NATIONAL_CHAR":
                case "CHARACTER_VARYING": case "CHAR_VARYING": case "CHARACTER":
                    return typeof(string);
                case "DATETIME": case "DATE": case "DATETIME2": case "SMALLDATETIME": case "DATETIMEOFFSET": return typeof(DateTime);
                case "IMAGE": case "VARBINARY": case "BINARY": case "ROWVERSION": case "BLOB": return typeof(byte[]);
                case "UNIQUEIDENTIFIER": return typeof(Guid);
                default: return null;
            }
        }

        public static DbType DbTypeOf(Type t)
        {
            if (t == typeof(int)) return DbType.Int32;
            if (t == typeof(long)) return DbType.Int64;
            if (t == typeof(short)) return DbType.Int16;
            if (t == typeof(byte)) return DbType.Byte;
            if (t == typeof(bool)) return DbType.Boolean;
            if (t == typeof(double)) return DbType.Double;
            if (t == typeof(float)) return DbType.Single;
            if (t == typeof(decimal)) return DbType.Decimal;
            if (t == typeof(DateTime)) return DbType.DateTime;
            if (t == typeof(byte[])) return DbType.Binary;
            if (t == typeof(Guid)) return DbType.Guid;
            if (t == typeof(string)) return DbType.String;
            return DbType.Object;
        }

        /// <summary>
        /// Converts a value as SQLite stored it (long, double, string, byte[]) to the CLR type of
        /// its column; without a declared type (expressions, aggregates) integers that fit are
        /// Int32 and ISO date texts DateTime. A value that cannot be read as the type is DBNull.
        /// </summary>
        public static object Convert(object raw, Type t)
        {
            if (raw == null || raw is DBNull)
                return DBNull.Value;
            if (t == null)
            {
                if (raw is long && (long)raw >= int.MinValue && (long)raw <= int.MaxValue)
                    return (int)(long)raw;
                return raw;
            }
            if (t.IsInstanceOfType(raw))
                return raw;
            CultureInfo inv = CultureInfo.InvariantCulture;
            try
            {
                if (t == typeof(string))
                {
                    if (raw is double) return ((double)raw).ToString("R", inv);
                    if (raw is byte[]) return Encoding.UTF8.GetString((byte[])raw);
                    return System.Convert.ToString(raw, inv);
                }
                if (t == typeof(bool))
                {
                    string s = raw as string;
                    if (s == null) return System.Convert.ToDouble(raw, inv) != 0;
                    s = s.Trim();
                    bool b;
                    if (bool.TryParse(s, out b)) return b;
                    return double.Parse(s, NumberStyles.Float, inv) != 0;
                }
                if (t == typeof(DateTime))
                {
                    string s = raw as string;
                    if (s == null) return DBNull.Value;
                    DateTime d;
                    if (DateTime.TryParseExact(s.Trim(), DateFormats, inv, DateTimeStyles.None, out d)) return d;
                    if (DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out d)) return d;
                    if (DateTime.TryParse(s, inv, DateTimeStyles.None, out d)) return d;
                    return DBNull.Value;
                }
                if (t == typeof(byte[]))
                    return raw is string ? (object)Encoding.UTF8.GetBytes((string)raw) : DBNull.Value;
                if (t == typeof(Guid))
                    return raw is byte[] ? new Guid((byte[])raw) : new Guid(raw.ToString());
                if (raw is string)
                {
                    string s = ((string)raw).Trim();
                    bool b;
                    if (bool.TryParse(s, out b)) raw = b ? 1 : 0;
                    else
                    {
                        decimal dec;
                        if (decimal.TryParse(s, NumberStyles.Float, inv, out dec)) raw = dec;
                        else if (decimal.TryParse(s, NumberStyles.Float, CultureInfo.CurrentCulture, out dec)) raw = dec;
                        else raw = double.Parse(s, NumberStyles.Float, inv);
                    }
                }
                if ((t == typeof(int) || t == typeof(long) || t == typeof(short) || t == typeof(byte)) && (raw is double || raw is decimal))
                    raw = Math.Round(System.Convert.ToDecimal(raw, inv));
                return System.Convert.ChangeType(raw, t, inv);
            }
            catch (FormatException) { return DBNull.Value; }
            catch (InvalidCastException) { return DBNull.Value; }
            catch (OverflowException) { return DBNull.Value; }
            catch (ArgumentException) { return DBNull.Value; }
        }

        /// <summary>Undeclared texts in ISO date form (MAX of a datetime column) are DateTime.</summary>
        public static bool LooksLikeDate(object raw)
        {
            return raw is string && IsoDate.IsMatch((string)raw);
        }
    }
}
