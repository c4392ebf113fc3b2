/*
 * Turns entities into per-property ChangedItem records, each tagged with the entity's integer
 * primary key. IObjectExtractor supplies the properties. The key is the first property marked with
 * CustomPrimaryKeyAttribute that is not also marked with CustomIgnoreAttribute. Compare emits only
 * the properties whose string forms differ between two instances, while GetEntityValues emits
 * every property of one instance.
 */
using System.Reflection;
using Honeywell.CPOpen.Tool.ICS.DAL.AttributeWrapper;
using Honeywell.CPOpen.Tool.ICS.DAL.Interfaces;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;
using System.Collections.Generic;
using System.Linq;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;

namespace Honeywell.CPOpen.Tool.ICS.DAL.Database
{
    public class EntityComparer : IEntityComparer
    {
        private readonly IObjectExtractor _objectExtractor;

        public EntityComparer(IObjectExtractor objectExtractor)
        {
            _objectExtractor = objectExtractor;
        }

        /// <summary>
        /// Both public methods call GetValue on this result, so an entity type needs such a key
        /// property.
        /// </summary>
        private PropertyInfo GetPrimaryKey<T>(T entity)
        {
            return _objectExtractor
                .GetEntityPropertiesForAttribute<T, CustomPrimaryKeyAttribute>(entity)
                .FirstOrDefault(
                    p => !p.CustomAttributes.Any(cad => cad.AttributeType == typeof (CustomIgnoreAttribute)));
        }

        public IList<ChangedItem> Compare<T>(T oldValue, T newValue)
        {
            var toReturn = new List<ChangedItem>();

            // The property list comes from oldValue and is then read from newValue too, so both
            // must share those properties.
            var properties = _objectExtractor.GetEntityProperties(oldValue);
            // Unboxing to int needs the key to hold an int. Any other type throws
            // InvalidCastException.
            var entityId = (int)GetPrimaryKey(oldValue).GetValue(oldValue, null);

            foreach (var propertyInfo in properties)
            {
                var oldValue1 = propertyInfo.GetValue(oldValue, null) == null
                    ? null
                    : propertyInfo.GetValue(oldValue, null).ToString();
                var newValue1 = propertyInfo.GetValue(newValue, null) == null
                    ? null
                    : propertyInfo.GetValue(newValue, null).ToString();

                // Values are compared as strings, and null matches only null. A decimal 1.0
                // against 1.00 counts as a change, because the ToString results differ.
                if (oldValue1 == newValue1)
                {
                    continue;
                }

                var propertyName = propertyInfo.Name;

                // Only the new value and the property name are kept, not the old value.
                toReturn.Add(new ChangedItem
                {
                    PropertyName = propertyName,
                    PropertyNewValue = newValue1,
                    EntityId = entityId
                });
            }
            return toReturn;
        }

        public IList<ChangedItem> GetEntityValues<T>(T newValue)
        {
            var toReturn = new List<ChangedItem>();

            var properties = _objectExtractor.GetEntityProperties(newValue);

            // Unlike Compare, every property is emitted, null ones included.
            var entityId = (int)GetPrimaryKey(newValue).GetValue(newValue, null);

            foreach (var propertyInfo in properties)
            {
                var newValue1 = propertyInfo.GetValue(newValue, null) == null ? null : propertyInfo.GetValue(newValue, null).ToString();
                var propertyName = propertyInfo.Name;

                toReturn.Add(new ChangedItem
                {
                    PropertyName = propertyName,
                    PropertyNewValue = newValue1,
                    EntityId = entityId
                });
            }
            return toReturn;
        }
    }
}
