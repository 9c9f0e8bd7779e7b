// Stand-in for the maker's common library (ComradeSoft.Common.DataConverter): lenient value
// conversions; ToDecimal, ToInt, ToLong and ToDateNoNull also serve as extension methods on object.
using System;
using System.Globalization;

namespace ComradeSoft.Common
{
    public static class DataConverter
    {
        static bool IsNull(object o) => o == null || o is DBNull;

        public static string ToString(object o, string def = "")
        {
            if (IsNull(o)) return def;
            if (o is DateTime d) return d.ToString("yyyy-MM-dd HH:mm:ss");
            if (o is IFormattable f) return f.ToString(null, CultureInfo.InvariantCulture);
            return o.ToString();
        }

        public static decimal ToDecimal(this object o)
        {
            if (IsNull(o)) return 0m;
            if (o is bool b) return b ? 1m : 0m;
            if (o is IConvertible && !(o is string))
            {
                try { return Convert.ToDecimal(o, CultureInfo.InvariantCulture); } catch { return 0m; }
            }
            return decimal.TryParse(o.ToString().Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out var v) ? v : 0m;
        }

        public static int ToInt(this object o, int def = 0)
        {
            long v = ToLong(o, def);
            return v > int.MaxValue || v < int.MinValue ? def : (int)v;
        }

        public static long ToLong(this object o, long def = 0)
        {
            if (IsNull(o)) return def;
            if (o is bool b) return b ? 1 : 0;
            if (o is long l) return l;
            if (o is int i) return i;
            if (o is IConvertible && !(o is string))
            {
                try { return Convert.ToInt64(o, CultureInfo.InvariantCulture); } catch { return def; }
            }
            string s = o.ToString().Trim();
            if (long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var v)) return v;
            if (decimal.TryParse(s, NumberStyles.Number, CultureInfo.InvariantCulture, out var d)) return (long)decimal.Truncate(d);
            return def;
        }

        public static DateTime? ToDate(object o)
        {
            if (IsNull(o)) return null;
            if (o is DateTime d) return d;
            string s = o.ToString().Trim();
            if (s.Length == 0) return null;
            if (DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out var v)) return v;
            if (DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out v)) return v;
            if (DateTime.TryParseExact(s, new[] { "yyyyMMddHHmmss", "yyyyMMdd" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out v)) return v;
            return null;
        }

        /// <summary>Like ToDate, but an empty or unreadable value gives DateTime.MinValue.</summary>
        public static DateTime ToDateNoNull(this object o)
        {
            return ToDate(o) ?? DateTime.MinValue;
        }

        public static bool ToBool(object o)
        {
            if (IsNull(o)) return false;
            if (o is bool b) return b;
            string s = o.ToString().Trim();
            if (bool.TryParse(s, out var v)) return v;
            if (decimal.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out var d)) return d != 0;
            return s == "是" || s.Equals("Y", StringComparison.OrdinalIgnoreCase) || s.Equals("yes", StringComparison.OrdinalIgnoreCase);
        }
    }
}
