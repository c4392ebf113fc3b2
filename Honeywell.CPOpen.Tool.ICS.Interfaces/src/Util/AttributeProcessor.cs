/*
 * Turns an object into a list of property models by reflection: each property marked with
 * PropertyDetailsAttribute becomes one model that joins the attribute's settings with the
 * property's name and current value.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util
{
    public static class AttributeProcessor
    {
        public static List<EntityPropertyModel> GetListOfEntityPropertyModel<T>(T dto)
        {
            var listOfEntityPropertyModel = new List<EntityPropertyModel>();
            // Uses the object's runtime type, not T, so properties of a derived type are included;
            // a null dto throws here.
            foreach (var pi in dto.GetType().GetRuntimeProperties())
            {
                var attr = pi.GetCustomAttribute(typeof(PropertyDetailsAttribute)) as PropertyDetailsAttribute;
                // Properties without the attribute are skipped, so an object with none gives an
                // empty list.
                if (attr != null)
                {
                    var entityPropertyModel = new EntityPropertyModel()
                    {
                        Source = attr.Source,
                        IsEditable = attr.IsEditable,
                        BacnetPropertyId = attr.BacnetPropertyId,
                        Name = pi.Name,
                        Value = pi.GetValue(dto),
                        ArrayIndex = attr.ArrayIndex
                    };
                    listOfEntityPropertyModel.Add(entityPropertyModel);
                }
            }

            return listOfEntityPropertyModel;
        }
    }
}
