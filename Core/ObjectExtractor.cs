using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Honeywell.CPOpen.Tool.ICS.DAL.AttributeWrapper;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;

namespace Honeywell.CPOpen.Tool.ICS.Core
{
    /// <summary>
    /// Reads and fills the public properties of entities; a property marked CustomIgnore is no part of an entity.
    /// </summary>
    public class ObjectExtractor : IObjectExtractor
    {
        /// <summary>
        /// A new T with the named properties set from their text.
        /// </summary>
        public T ExtractObject<T>(IDictionary<string, string> propertyValues) where T : new()
        {
            var obj = new T();
            UpdateObject(propertyValues, obj);
            return obj;
        }

        /// <summary>
        /// Sets the named properties from their text (invariant culture); false when a name is unknown or a text
        /// does not convert, the other properties are set all the same.
        /// </summary>
        public bool UpdateObject<T>(IDictionary<string, string> propertyValues, T obj)
        {
            var updated = true;
            var properties = GetEntityProperties(obj).ToDictionary(x => x.Name);
            foreach (var pair in propertyValues)
            {
                PropertyInfo property;
                if (!properties.TryGetValue(pair.Key, out property))
                {
                    updated = false;
                    continue;
                }

                try
                {
                    property.SetValue(obj, FromText(pair.Value, property.PropertyType));
                }
                catch (Exception exception) when (exception is FormatException || exception is InvalidCastException
                    || exception is OverflowException || exception is ArgumentException)
                {
                    updated = false;
                }
            }

            return updated;
        }

        /// <summary>
        /// The entity's properties that carry the attribute on their own declaration.
        /// </summary>
        public IEnumerable<PropertyInfo> GetEntityPropertiesForAttribute<T, TAttribute>(T entity) where TAttribute : Attribute
        {
            return GetEntityProperties(entity).Where(x => x.IsDefined(typeof(TAttribute), false));
        }

        /// <summary>
        /// The readable and writable properties of the entity's own type.
        /// </summary>
        public IEnumerable<PropertyInfo> GetEntityProperties<T>(T entity)
        {
            return GetProperties(entity.GetType());
        }

        /// <summary>
        /// The readable and writable properties of T.
        /// </summary>
        public IEnumerable<PropertyInfo> GetTypeProperties<T>()
        {
            return GetProperties(typeof(T));
        }

        /// <summary>
        /// The properties of T that carry the attribute on their own declaration.
        /// </summary>
        public IEnumerable<PropertyInfo> GetTypePropertiesForAttribute<T, TAttribute>() where TAttribute : Attribute
        {
            return GetTypeProperties<T>().Where(x => x.IsDefined(typeof(TAttribute), false));
        }

        private static IEnumerable<PropertyInfo> GetProperties(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(x => x.CanRead && x.CanWrite && x.GetIndexParameters().Length == 0 && !x.IsDefined(typeof(CustomIgnoreAttribute), false));
        }

        private static object FromText(string text, Type type)
        {
            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (text == null || (target != type && text.Length == 0))
            {
                return null;
            }

            return target.IsEnum ? Enum.Parse(target, text, true) : Convert.ChangeType(text, target, CultureInfo.InvariantCulture);
        }
    }
}
