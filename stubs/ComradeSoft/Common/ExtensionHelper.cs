// Stand-in for the maker's common library (ComradeSoft.Common.ExtensionHelper): the Comrade_*
// extension methods that turn data rows into objects and join column or property values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace ComradeSoft.Common
{
    public static class ExtensionHelper
    {
        /// <summary>A new T whose writable properties take the row's columns of the same name
        /// (case-insensitive), converted to the property type.</summary>
        public static T Comrade_ToObject<T>(this DataRow row) where T : new()
        {
            return (T)ToObject(row, typeof(T), null);
        }

        /// <summary>One T per row; map gives column name -> property name, other columns go to the
        /// property of their own name.</summary>
        public static List<T> Comrade_ToListObject<T>(this DataTable dt, Dictionary<string, string> map) where T : new()
        {
            var list = new List<T>();
            if (dt == null) return list;
            foreach (DataRow row in dt.Rows) list.Add((T)ToObject(row, typeof(T), map));
            return list;
        }

        /// <summary>The column's non-empty values joined with sep.</summary>
        public static string Comrade_Join(this DataTable dt, string column, string sep = ",")
        {
            if (dt == null || !dt.Columns.Contains(column)) return "";
            return string.Join(sep, dt.Rows.Cast<DataRow>().Select(r => DataConverter.ToString(r[column])).Where(s => s != ""));
        }

        /// <summary>The property's non-empty values joined with sep; distinct drops repeats.</summary>
        public static string Comrade_Join<T>(this IEnumerable<T> items, string property, string sep, bool distinct)
        {
            if (items == null) return "";
            var values = new List<string>();
            foreach (var item in items)
            {
                if (item == null) continue;
                var p = item.GetType().GetProperty(property, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                object v = p != null ? p.GetValue(item) : item.GetType().GetField(property, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase)?.GetValue(item);
                string s = DataConverter.ToString(v);
                if (s == "" || (distinct && values.Contains(s))) continue;
                values.Add(s);
            }
            return string.Join(sep, values);
        }

        internal static object ToObject(DataRow row, Type type, Dictionary<string, string> map)
        {
            object obj = Activator.CreateInstance(type);
            foreach (DataColumn col in row.Table.Columns)
            {
                string name = map != null && map.TryGetValue(col.ColumnName, out var mapped) ? mapped : col.ColumnName;
                var p = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (p == null || !p.CanWrite || p.GetIndexParameters().Length > 0) continue;
                object v = row[col];
                if (v is DBNull) v = null;
                p.SetValue(obj, ChangeType(v, p.PropertyType));
            }
            return obj;
        }

        /// <summary>Converts a database or JSON value to the given type; null gives the type's default.</summary>
        internal static object ChangeType(object v, Type t)
        {
            Type u = Nullable.GetUnderlyingType(t);
            bool nullable = u != null || !t.IsValueType;
            Type b = u ?? t;
            if (v == null || v is DBNull || (v is string s0 && s0.Length == 0 && b != typeof(string)))
                return nullable ? null : Activator.CreateInstance(t);
            if (b.IsInstanceOfType(v)) return v;
            if (b == typeof(string)) return DataConverter.ToString(v);
            if (b == typeof(bool)) return DataConverter.ToBool(v);
            if (b == typeof(DateTime))
            {
                var d = DataConverter.ToDate(v);
                return d.HasValue ? d.Value : (nullable ? null : (object)DateTime.MinValue);
            }
            if (b == typeof(decimal)) return DataConverter.ToDecimal(v);
            if (b == typeof(Guid)) return Guid.Parse(v.ToString());
            if (b.IsEnum) return v is string es ? Enum.Parse(b, es, true) : Enum.ToObject(b, DataConverter.ToLong(v));
            if (b == typeof(byte[])) return v is string bs ? Convert.FromBase64String(bs) : v;
            if (b == typeof(double) || b == typeof(float))
                return Convert.ChangeType(DataConverter.ToDecimal(v), b, CultureInfo.InvariantCulture);
            if (b.IsPrimitive) return Convert.ChangeType(DataConverter.ToLong(v), b, CultureInfo.InvariantCulture);
            return Convert.ChangeType(v, b, CultureInfo.InvariantCulture);
        }
    }
}
