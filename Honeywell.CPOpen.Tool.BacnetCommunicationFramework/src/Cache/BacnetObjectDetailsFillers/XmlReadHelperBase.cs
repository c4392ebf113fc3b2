/*
 * Shared base for the XML read helpers. Subclass constructors fill the property-to-attribute map
 * and the element name, and GetDtosFromXml queries them through these methods.
 */
using System.Collections.Generic;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Cache.BacnetObjectDetailsFillers
{
    public class XmlReadHelperBase
    {
        protected Dictionary<string,string> PropertyNameToXmlElementNameMap;
        protected string ObjectXmlElementName;
        
        public string GetElementName()
        {
            return this.ObjectXmlElementName;
        }
        
        public bool ContainsProperty(string propName)
        {
            return PropertyNameToXmlElementNameMap.ContainsKey(propName);
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unmapped name, so callers check ContainsProperty
        /// first, as GetDtosFromXml does.
        /// </summary>
        public string GetXmlElementName(string name)
        {
            return PropertyNameToXmlElementNameMap[name];
        }
    }
}
