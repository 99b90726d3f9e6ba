// Stand-in for SQL Server Management Objects (SMO), written from its callers (008, 011, 014, 025).
// The stand-in keeps its catalog and backup set headers as key=value lines; this reads and writes them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Microsoft.SqlServer.Management.Smo
{
    internal static class StandInText
    {
        public static string Format(IEnumerable<KeyValuePair<string, string>> values)
        {
            var text = new StringBuilder();
            foreach (var pair in values)
                text.Append(pair.Key).Append('=').Append(Escape(pair.Value)).Append('\n');
            return text.ToString();
        }

        public static Dictionary<string, string> Parse(string text)
        {
            var values = new Dictionary<string, string>(StringComparer.Ordinal);
            foreach (string line in text.Split('\n'))
            {
                int at = line.IndexOf('=');
                if (at > 0)
                    values[line.Substring(0, at)] = Unescape(line.Substring(at + 1));
            }
            return values;
        }

        public static string Escape(string value)
        {
            if (value == null)
                return string.Empty;
            return value.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("\t", "\\t");
        }

        public static string Unescape(string value)
        {
            var text = new StringBuilder(value.Length);
            for (int i = 0; i < value.Length; i++)
            {
                char c = value[i];
                if (c == '\\' && i + 1 < value.Length)
                {
                    char next = value[++i];
                    text.Append(next == 'n' ? '\n' : next == 'r' ? '\r' : next == 't' ? '\t' : next);
                }
                else
                    text.Append(c);
            }
            return text.ToString();
        }

        public static string Lsn(decimal value)
        {
            return value.ToString("0", CultureInfo.InvariantCulture);
        }

        public static decimal ToLsn(string value)
        {
            return string.IsNullOrEmpty(value) ? 0m : decimal.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        public static string Date(DateTime value)
        {
            return value.ToString("o", CultureInfo.InvariantCulture);
        }

        public static DateTime ToDate(string value)
        {
            return string.IsNullOrEmpty(value)
                ? DateTime.MinValue
                : DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        }

        public static Guid ToGuid(string value)
        {
            return string.IsNullOrEmpty(value) ? Guid.Empty : new Guid(value);
        }

        public static string Int(long value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public static long ToInt(string value)
        {
            return string.IsNullOrEmpty(value) ? 0L : long.Parse(value, CultureInfo.InvariantCulture);
        }
    }
}
