/*
 * Filters reflected properties by an attribute type and fetches a single attribute instance from
 * one property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.PacketDecoders.Coordinators
{
    internal static class ReflectionHelper
    {
        public static IEnumerable<PropertyInfo> GetPropertiesWithCustomType<TAttribute>(IEnumerable<PropertyInfo> properties)
        {
            // The filter passes inherit as false, while GetAttribute passes true.
            return properties.Where(x => x.GetCustomAttributes(typeof(TAttribute), false).Length > 0);
        }

        public static TAttribute GetAttribute<TAttribute>(PropertyInfo deviceConfigurationProperty) where TAttribute : Attribute
        {
            object value = deviceConfigurationProperty.GetCustomAttributes(typeof(TAttribute), true).FirstOrDefault();
            if (value != null)
            {
                return (TAttribute)value;
            }
            // With no match, default(TAttribute) is null because TAttribute is constrained to the
            // Attribute class.
            return default(TAttribute);
        }
    }
}
