// Stand-in for the Dapfor.Net grid library, written for this project (see README, stand-ins):
// value formats of grid columns.
using System;
using System.ComponentModel;
using System.Globalization;

namespace Dapfor.Net.Formats
{
    /// <summary>Turns a cell value into its text and a typed text back into a value.</summary>
    public interface IFormat
    {
        string Format(object value);
        object Parse(string text, Type type);
    }

    /// <summary>Format by a .NET format string, e.g. "d" or "0.##".</summary>
    public class StringFormat : IFormat
    {
        public StringFormat(string format) { FormatString = format; }

        public string FormatString { get; set; }

        public string Format(object value)
        {
            if (value == null || value == DBNull.Value) return string.Empty;
            var f = value as IFormattable;
            if (f != null && !string.IsNullOrEmpty(FormatString)) return f.ToString(FormatString, CultureInfo.CurrentCulture);
            return value.ToString();
        }

        public object Parse(string text, Type type)
        {
            if (type == null || type == typeof(string) || type == typeof(object)) return text;
            if (string.IsNullOrEmpty(text)) return null;
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(DateTime) && !string.IsNullOrEmpty(FormatString))
            {
                DateTime d;
                if (DateTime.TryParseExact(text, FormatString, CultureInfo.CurrentCulture, DateTimeStyles.None, out d)) return d;
            }
            return TypeDescriptor.GetConverter(type).ConvertFromString(null, CultureInfo.CurrentCulture, text);
        }
    }
}
