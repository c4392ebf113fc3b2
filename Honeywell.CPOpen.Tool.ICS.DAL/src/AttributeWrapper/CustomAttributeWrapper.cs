// sqlite-net-pcl knows the primary key, auto-increment and not-null markers only by their exact types, so these
// three names are the library's own attributes rather than subclasses of them.
global using CustomAutoIncrementAttribute = SQLite.AutoIncrementAttribute;
global using CustomNotNullAttribute = SQLite.NotNullAttribute;
global using CustomPrimaryKeyAttribute = SQLite.PrimaryKeyAttribute;
using System;
using SQLite.Net.Attributes;
using SQLiteNetExtensions.Attributes;

namespace Honeywell.CPOpen.Tool.ICS.DAL.AttributeWrapper
{
    /// <summary>
    /// Wraps the SQLite.Net marker so models reference this namespace rather than the library
    /// attribute directly.
    /// </summary>
    public class CustomDefaultAttribute : DefaultAttribute
    {
        /// <summary>
        /// Passing true with a null value makes the column default come from the property's current
        /// value.
        /// </summary>
        public CustomDefaultAttribute()
            : base(true, null)
        {
        }

        public CustomDefaultAttribute(bool usePropertyValue, object value)
            : base(usePropertyValue, value)
        {
        }
    }

    /// <summary>
    /// The foreign type names the table whose key this column points to, for SQLiteNetExtensions
    /// relationships.
    /// </summary>
    internal class CustomForeignKeyAttribute : ForeignKeyAttribute
    {
        public CustomForeignKeyAttribute(Type foreignType)
            : base(foreignType)
        {
        }
    }

    public class CustomIgnoreAttribute : IgnoreAttribute
    { }

    internal class CustomTableAttribute : TableAttribute
    {
        public CustomTableAttribute(string name)
            : base(name)
        {
        }
    }
}
