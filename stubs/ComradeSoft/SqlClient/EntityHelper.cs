// Stand-in for the maker's SQL library (ComradeSoft.SqlClient.EntityHelper): reads and writes
// entity classes. An entity class is the table of its name; its public scalar properties are the
// columns unless marked [Field(false)]; [PK] names the key, assigned by the database when it is
// an identity ([PK(.., true)] or [Field(IsIdentity = true)]). Inserts return the new identity and
// set it on the entity; asked to, they also insert the entity's List<> properties, each child
// taking the parent's key value in its property of that name when it has none.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using ComradeSoft.Common;

namespace ComradeSoft.SqlClient
{
    public static class EntityHelper
    {
        sealed class Meta
        {
            public string Table;
            public List<PropertyInfo> Columns;
            public PropertyInfo Key;
            public HashSet<PropertyInfo> Identity;
            public List<PropertyInfo> Children;
        }

        static readonly ConcurrentDictionary<Type, Meta> Metas = new ConcurrentDictionary<Type, Meta>();

        static bool IsScalar(Type t)
        {
            t = Nullable.GetUnderlyingType(t) ?? t;
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime) || t == typeof(Guid) || t == typeof(byte[]);
        }

        static Meta Of(Type type) => Metas.GetOrAdd(type, t =>
        {
            var props = t.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.GetIndexParameters().Length == 0).ToList();
            var cols = props.Where(p => IsScalar(p.PropertyType) && p.GetCustomAttribute<FieldAttribute>()?.Exists != false).ToList();
            var pk = t.GetCustomAttribute<PKAttribute>();
            var key = pk == null ? null : cols.FirstOrDefault(p => p.Name.Equals(pk.KeyColumn, StringComparison.OrdinalIgnoreCase));
            var ident = new HashSet<PropertyInfo>(cols.Where(p => p.GetCustomAttribute<FieldAttribute>()?.IsIdentity == true));
            if (pk != null && pk.IsIdentity && key != null) ident.Add(key);
            var children = props.Where(p => p.PropertyType.IsGenericType && typeof(IList).IsAssignableFrom(p.PropertyType)
                && !IsScalar(p.PropertyType.GetGenericArguments()[0])).ToList();
            return new Meta { Table = t.Name, Columns = cols, Key = key, Identity = ident, Children = children };
        });

        static string Where(string where)
        {
            string w = (where ?? "").Trim();
            if (w.Length == 0 || w.StartsWith("WHERE", StringComparison.OrdinalIgnoreCase) || w.StartsWith("ORDER", StringComparison.OrdinalIgnoreCase)) return " " + w;
            return " WHERE " + w;
        }

        static Dictionary<string, object> Values(IEnumerable<PropertyInfo> props, object entity, string prefix)
        {
            return props.ToDictionary(p => prefix + p.Name, p => p.GetValue(entity));
        }

        /// <summary>Inserts the entity (or each entity of a list); returns the last identity
        /// assigned, or the key value when the table has no identity.</summary>
        public static object InsertByEntity<T>(this T entity, bool isChild = false, SQLHelper sqlHelper = null)
        {
            object result = null;
            (sqlHelper ?? new SQLHelper()).TryTran(h => result = Insert(entity, isChild, h));
            return result;
        }

        static object Insert(object entity, bool withChildren, SQLHelper h)
        {
            if (entity == null) return null;
            if (entity is IEnumerable list && !(entity is string))
            {
                object last = null;
                foreach (var item in list) last = Insert(item, withChildren, h);
                return last;
            }
            var m = Of(entity.GetType());
            var cols = m.Columns.Where(p => !m.Identity.Contains(p)).ToList();
            string sql = "INSERT INTO [" + m.Table + "] (" + string.Join(", ", cols.Select(p => "[" + p.Name + "]")) + ") VALUES ("
                + string.Join(", ", cols.Select(p => "@" + p.Name)) + ")";
            h.ExecuteNonQuery(sql, Values(cols, entity, ""));
            object id = m.Key?.GetValue(entity);
            if (m.Identity.Count > 0)
            {
                id = h.ExecuteScalar("SELECT last_insert_rowid()");
                foreach (var p in m.Identity.Where(p => p.CanWrite)) p.SetValue(entity, ExtensionHelper.ChangeType(id, p.PropertyType));
            }
            if (withChildren)
            {
                foreach (var cp in m.Children)
                {
                    if (!(cp.GetValue(entity) is IList items)) continue;
                    foreach (var child in items)
                    {
                        if (child == null) continue;
                        var fk = m.Key == null ? null : child.GetType().GetProperty(m.Key.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                        if (fk != null && fk.CanWrite && IsEmpty(fk.GetValue(child)))
                            fk.SetValue(child, ExtensionHelper.ChangeType(m.Key.GetValue(entity), fk.PropertyType));
                        Insert(child, true, h);
                    }
                }
            }
            return id;
        }

        static bool IsEmpty(object v) => v == null || (v is string s && s.Length == 0) || (v.GetType().IsValueType && v.Equals(Activator.CreateInstance(v.GetType())));

        /// <summary>UPDATE table SET (the properties of setValues) + where, whose @params come from whereParams.</summary>
        public static int UpdateEntity<T>(object setValues, string where, object whereParams, SQLHelper sqlHelper = null)
        {
            var m = Of(typeof(T));
            var sets = setValues.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0).ToList();
            var p = SQLHelper.Params(whereParams);
            foreach (var s in sets) p["__set_" + s.Name] = s.GetValue(setValues);
            string sql = "UPDATE [" + m.Table + "] SET " + string.Join(", ", sets.Select(s => "[" + s.Name + "] = @__set_" + s.Name)) + Where(where);
            return (sqlHelper ?? new SQLHelper()).ExecuteNonQuery(sql, p);
        }

        /// <summary>Writes every non-key column of the entity to the row of its key.</summary>
        public static int UpdateByEntity<T>(T entity)
        {
            var m = Of(entity.GetType());
            if (m.Key == null) throw new InvalidOperationException(m.Table + " has no [PK].");
            var cols = m.Columns.Where(p => p != m.Key && !m.Identity.Contains(p)).ToList();
            var p = Values(cols, entity, "");
            p["__key"] = m.Key.GetValue(entity);
            string sql = "UPDATE [" + m.Table + "] SET " + string.Join(", ", cols.Select(c => "[" + c.Name + "] = @" + c.Name)) + " WHERE [" + m.Key.Name + "] = @__key";
            return new SQLHelper().ExecuteNonQuery(sql, p);
        }

        public static List<T> GetListByWhere_NoLock<T>(string where, object param = null, SQLHelper sqlHelper = null) where T : new()
        {
            var dt = (sqlHelper ?? new SQLHelper()).ExecuteDataTable("SELECT * FROM [" + Of(typeof(T)).Table + "]" + Where(where), param);
            return GetListByDataTable<T>(dt);
        }

        public static T GetEntityByWhere_NoLock<T>(string where, object param = null, SQLHelper sqlHelper = null) where T : new()
        {
            return GetListByWhere_NoLock<T>(where, param, sqlHelper).FirstOrDefault();
        }

        public static T GetEntityByWhere<T>(string where) where T : new()
        {
            return GetEntityByWhere_NoLock<T>(where);
        }

        public static T GetEntityByField<T>(string field, object value) where T : new()
        {
            return GetEntityByWhere_NoLock<T>("WHERE [" + field.Trim('[', ']') + "] = @__value", new Dictionary<string, object> { ["__value"] = value });
        }

        public static T GetEntityById<T>(object id) where T : new()
        {
            var m = Of(typeof(T));
            if (m.Key == null) throw new InvalidOperationException(m.Table + " has no [PK].");
            return GetEntityByField<T>(m.Key.Name, id);
        }

        public static List<T> GetListByDataTable<T>(DataTable dt) where T : new()
        {
            var list = new List<T>();
            if (dt == null) return list;
            foreach (DataRow row in dt.Rows) list.Add((T)ExtensionHelper.ToObject(row, typeof(T), null));
            return list;
        }

        /// <summary>A table with a column for each scalar property of T and a row for each item.</summary>
        public static DataTable ConvertToDataTable<T>(List<T> list)
        {
            var m = Of(typeof(T));
            var dt = new DataTable(m.Table);
            foreach (var p in m.Columns) dt.Columns.Add(p.Name, Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType);
            foreach (var item in list ?? new List<T>())
                dt.Rows.Add(m.Columns.Select(p => p.GetValue(item) ?? DBNull.Value).ToArray());
            return dt;
        }
    }
}
