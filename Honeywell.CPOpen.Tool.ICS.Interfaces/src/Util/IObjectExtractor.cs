/*
 * Builds or updates objects of type T from string-to-string dictionaries, and lists their
 * properties as PropertyInfo, optionally only those carrying a given attribute type.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util
{
    public interface IObjectExtractor
    {
        /// <summary>
        /// new() lets an implementation construct T itself; UpdateObject instead fills an existing
        /// instance and returns a bool.
        /// </summary>
        T ExtractObject<T>(IDictionary<string, string> propertyValues) where T : new();

        bool UpdateObject<T>(IDictionary<string, string> propertyValues, T obj);

        IEnumerable<PropertyInfo> GetEntityPropertiesForAttribute<T, TAttribute>(T entity)
            where TAttribute : System.Attribute;

        IEnumerable<PropertyInfo> GetEntityProperties<T>(T entity);

        IEnumerable<PropertyInfo> GetTypeProperties<T>();

        IEnumerable<PropertyInfo> GetTypePropertiesForAttribute<T, TAttribute>() where TAttribute : System.Attribute;
    }
}
