// Stands in for SQLite.Net-PCL's SQLite.Net.Attributes and SQLiteNetExtensions.Attributes: the attributes 004 derives
// from. sqlite-net-pcl honours table, ignore and unique through their base types; it has no column defaults and no
// relationships, so Default and ForeignKey only mark the property.
using System;

namespace SQLite.Net.Attributes
{
    /// <summary>
    /// The table a class is stored in.
    /// </summary>
    public class TableAttribute : global::SQLite.TableAttribute
    {
        /// <summary>
        /// Names the table.
        /// </summary>
        public TableAttribute(string name)
            : base(name)
        {
        }
    }

    /// <summary>
    /// A property that is no column.
    /// </summary>
    public class IgnoreAttribute : global::SQLite.IgnoreAttribute
    {
    }

    /// <summary>
    /// A column whose values are unique.
    /// </summary>
    public class UniqueAttribute : global::SQLite.UniqueAttribute
    {
    }

    /// <summary>
    /// The column's default value when a table is created.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DefaultAttribute : Attribute
    {
        /// <summary>
        /// Takes the default from the property's value or from the given value.
        /// </summary>
        public DefaultAttribute(bool usePropertyValue, object value)
        {
        }
    }
}

namespace SQLiteNetExtensions.Attributes
{
    /// <summary>
    /// A column holding the key of a row of the foreign type's table.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ForeignKeyAttribute : Attribute
    {
        /// <summary>
        /// Names the type the key belongs to.
        /// </summary>
        public ForeignKeyAttribute(Type foreignType)
        {
        }
    }
}
