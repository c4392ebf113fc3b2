using System.Collections.Generic;
using Honeywell.CPOpen.Interfaces.Common.Command;
using Honeywell.CPOpen.Interfaces.Common.Constants;

namespace Honeywell.CPOpen.Interfaces.Common.EntityManager
{
    /// <summary>
    /// Most lookups come in pairs, one keyed by EntityEnum, PropertyEnum and AttributeEnum and one
    /// keyed by strings. LoadEntities takes an active entity, a file name, or a controller type
    /// with a double version.
    /// </summary>
    public interface IEntityManager
    {
        /// <summary>
        /// Loads the entitites from the given file into file. Also updates the active entity attribute values if the input file has any ordinal definition, which is viselevant to the
        /// current active entity's attributes, e.g. daylightsaving file, IsMigrated e.t.c.
        /// </summary>
        /// <param name="entityInfo">The active entity to load the entities into</param>
        /// <returns>Returns true if loading and parsing is successful</returns>
        bool LoadEntities(ActiveEntity entityInfo);

        /// <summary>
        /// Loads the entities from the given file. It would update the entities to be placed in, by looking at the terms to be updated in the file
        /// </summary>
        /// <param name="fileName">The file to load entities from</param>
        /// <returns>Returns true if loading and parsing is successful</returns>
        bool LoadEntities(string fileName);

        /// <summary>
        /// Takes no source argument, so the implementation decides where project entities come
        /// from. Returns bool like the LoadEntities overloads.
        /// </summary>
        bool LoadProjectEntities();

        /// <summary>
        /// Same shape as LoadProjectEntities, for library entities.
        /// </summary>
        bool LoadLibraryEntities();

        /// <summary>
        /// Gets the givent attribute based on the given entity type and name, property and attribute enum and reports
        /// error if the same could not be found.
        /// </summary>
        /// <param name="entityEnum">The entity type we are interested in</param>
        /// <param name="propertyEnum">The property we are interested in</param>
        /// <param name="attributeEnum">The required attribute</param>
        /// <returns>Returns the given attribute</returns>
        Attribute GetAttribute(EntityEnum entityEnum, PropertyEnum propertyEnum, AttributeEnum attributeEnum);

        /// <summary>
        /// Gets the attribute fetched from the attributes present in the latest XSD based on the parameters given
        /// </summary>
        /// <param name="entityName">The entity we are interested in</param>
        /// <param name="propertyName">The property we ar einterested in</param>
        /// <param name="attributeName">The required attribute</param>
        /// <returns>Returns the requested attribute</returns>
        Attribute GetAttribute(string entityName, string propertyName, string attributeName);

        /// <summary>
        /// Gets value of the attribute from the the given attribute name
        /// </summary>
        /// <param name="entityName">The entity we are interested in</param>
        /// <param name="propertyName">The property we ar einterested in</param>
        /// <param name="attributeName">The required attribute</param>
        /// <returns>Attribute value</returns>
        string GetAttributeValue(string entityName, string propertyName, string attributeName);

        /// <summary>
        /// Returns attribute value from the attributes present in the latest XSD based on the given parameters
        /// </summary>
        /// <param name="entityEnum">The entity we are interested in</param>
        /// <param name="propertyEnum">The property we are interested in</param>
        /// <param name="attributeEnum">The requird attribute</param>
        /// <returns>Returns attribute value</returns>
        string GetAttributeValue(EntityEnum entityEnum, PropertyEnum propertyEnum, AttributeEnum attributeEnum);

        /// <summary>
        /// Gets a collection of attributes given the entity and the property it has to fetch the collection for
        /// </summary>
        /// <param name="entityEnum">The entity type, we are interested in</param>
        /// <param name="propertyEnum">The property of interest</param>
        /// <returns>Returns an enumerator to all attributes present for the given entity and property combination.</returns>
        IEnumerable<Attribute> GetAttributeCollection(EntityEnum entityEnum, PropertyEnum propertyEnum);

        /// <summary>
        /// Loads the contoller entities either from the latest XSD or from a proper version XSD
        /// </summary>
        /// <param name="controllerTypes">The controller types to laod</param>
        /// <param name="controllerVersion">The controller version to load</param>
        /// <returns>Returns true if loading is successful</returns>
        bool LoadEntities(ControllerTypes controllerTypes, double controllerVersion);

        /// <summary>
        /// Gets the attribute properties of all the attributes present for the given entity name and given propery name
        /// </summary>
        /// <param name="entityName">The entity name of interest</param>
        /// <param name="propertyName">The property name of interest</param>
        /// <returns>Returns an enumerator to all attributes present for the given entity and property combination</returns>
        IEnumerable<Attribute> GetAttributeCollection(string entityName, string propertyName);

        /// <summary>
        /// Reads a property's own value rather than one of its attributes. It has only an
        /// enum-keyed form, unlike GetAttributeValue.
        /// </summary>
        string GetPropertyValue(EntityEnum entityName, PropertyEnum propertyName);
    }
}
