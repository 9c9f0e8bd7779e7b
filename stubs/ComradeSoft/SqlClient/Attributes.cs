// Stand-in for the maker's SQL library (ComradeSoft.SqlClient PK/Field attributes): an entity
// class maps to the table of its name; [PK] names the key column and whether the database
// assigns it; every public scalar property is a column unless marked [Field(false)].
using System;

namespace ComradeSoft.SqlClient
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class PKAttribute : Attribute
    {
        public PKAttribute(string keyColumn, bool isIdentity = false)
        {
            KeyColumn = keyColumn;
            IsIdentity = isIdentity;
        }

        public string KeyColumn { get; }
        public bool IsIdentity { get; }
    }

    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public class FieldAttribute : Attribute
    {
        public FieldAttribute(bool exists)
        {
            Exists = exists;
        }

        /// <summary>False: the property is no column of the table.</summary>
        public bool Exists { get; }
        public string Description { get; set; }
        public bool IsRequired { get; set; }
        public bool IsIdentity { get; set; }
    }
}
