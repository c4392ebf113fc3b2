/*
 * Fills a BacnetObject's properties and supported services from a support XML file chosen by model
 * name and file name. Each list is parsed once per full file path, and a private copy is stored in
 * a cache. Every caller, including the first, gets fresh copies, so edits to one object's lists
 * never reach the cache or other objects. Parsing walks the XML reader and uses reflection, guided
 * by an IXmlReadHelper that names the element to match and maps each property to an attribute.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Cache.BacnetObjectDetailsFillers
{
    public class BacnetObjectDetailsFiller : IBacnetObjectDetailsFiller
    {
        /// <summary>
        /// Keys are full XML paths, and the stored lists are never handed out directly.
        /// </summary>
        private readonly Dictionary<string, List<BacnetProperty>> _filenNameToPropertiesCache;
        private readonly Dictionary<string, List<SupportedServiceInfo>> _filenNameToSupportedServiesCache;
        private readonly IXmlFilePathFinder _xmlFilePathFinder;

        public BacnetObjectDetailsFiller(IXmlFilePathFinder xmlFilePathFinder)
        {
            _xmlFilePathFinder = xmlFilePathFinder;
            _filenNameToPropertiesCache = new Dictionary<string, List<BacnetProperty>>();
            _filenNameToSupportedServiesCache = new Dictionary<string, List<SupportedServiceInfo>>();
        }

        public void FillDetailsFromXml(string modelName, DetailsFillerDependencies detailsFillerDependencies, BacnetObject bacnetObject)
        {
            string filename = GetXmlFileName(modelName, detailsFillerDependencies);

            if (_filenNameToPropertiesCache.ContainsKey(filename))
            {
                var properties = _filenNameToPropertiesCache[filename];
                // On a cache hit each call builds new instances, so callers cannot change the
                // cached entries.
                bacnetObject.BacnetProperties = properties.Select(GetNewBacnetProperty).ToList();
            }
            else
            {
                var dtos = GetDtosFromXml<BacnetProperty>(filename, detailsFillerDependencies.HelperForBacnetProperty);
                // On a cache miss the caller gets the parsed instances and the cache keeps its own
                // copies, so later edits by this caller stay out of every later copy.
                bacnetObject.BacnetProperties = dtos;
                _filenNameToPropertiesCache.Add(filename, dtos.Select(GetNewBacnetProperty).ToList());
            }

            if (_filenNameToSupportedServiesCache.ContainsKey(filename))
            {
                var list = _filenNameToSupportedServiesCache[filename];
                bacnetObject.ServicesSupported = list.Select(GetNewSupportedService).ToList();
            }
            else
            {
                var dtos = GetDtosFromXml<SupportedServiceInfo>(filename, detailsFillerDependencies.HelperForSupportedServices);
                bacnetObject.ServicesSupported = dtos;
                // Copies are stored here, so the first caller does not share the cached
                // instances.
                _filenNameToSupportedServiesCache.Add(filename, dtos.Select(GetNewSupportedService).ToList());
            }
        }

        /// <summary>
        /// Name is copied through ToArray, which throws ArgumentNullException if Name is null, for
        /// example when its attribute was missing from the XML.
        /// </summary>
        private static SupportedServiceInfo GetNewSupportedService(SupportedServiceInfo supportedServiceInfo)
        {
            return new SupportedServiceInfo
            {
                BitNumber = supportedServiceInfo.BitNumber,
                Name = new string(supportedServiceInfo.Name.ToArray()),
                IsSupported = supportedServiceInfo.IsSupported,
                PropertyId = supportedServiceInfo.PropertyId
            };
        }

        /// <summary>
        /// ToCharArray on a null Name throws NullReferenceException. ArrayIndex is copied even
        /// though the XML helpers do not map it.
        /// </summary>
        private static BacnetProperty GetNewBacnetProperty(BacnetProperty bacnetProperty)
        {
            return new BacnetProperty
            {
                ArrayIndex = bacnetProperty.ArrayIndex,
                IsReadOnly = bacnetProperty.IsReadOnly,
                Name = new string(bacnetProperty.Name.ToCharArray()),
                PropertyId = bacnetProperty.PropertyId,
                IsVolatile = bacnetProperty.IsVolatile
            };
        }

        /// <summary>
        /// A null or empty model places the file directly under the support root. For example,
        /// model "IPC", file "X.xml" and root R give R\IPC\X.xml, while an empty model gives
        /// R\X.xml.
        /// </summary>
        private string GetXmlFileName(string modelName, DetailsFillerDependencies detailsFillerDependencies)
        {
            if (string.IsNullOrEmpty(modelName))
            {
                // Path.Combine throws on null, so null is turned into an empty string, which
                // Combine then ignores.
                modelName = string.Empty;
            }

            string relativeFilePath = Path.Combine(modelName, detailsFillerDependencies.FileName);
            return Path.Combine(_xmlFilePathFinder.GetSupportFileXmlFilePath(), relativeFilePath);
        }

        /// <summary>
        /// Each element whose qualified name equals the helper's element name becomes one new T.
        /// Properties the helper does not map keep their defaults. A missing file makes
        /// XmlReader.Create throw to the caller, and nothing is cached.
        /// </summary>
        private static List<T> GetDtosFromXml<T>(string filename, IXmlReadHelper helper)
            where T : class, new()
        {
            var xmlReader = XmlReader.Create(filename);
            var list = new List<T>();
            var properties = typeof(T).GetProperties();
            var elementName = helper.GetElementName();

            while (xmlReader.Read())
            {
                // The comparison uses the qualified name, so the prefix must match exactly.
                if (xmlReader.NodeType != XmlNodeType.Element || xmlReader.Name != elementName)
                {
                    continue;
                }

                var dto = new T();
                foreach (var propInfo in properties)
                {
                    var propName = propInfo.Name;
                    if (helper.ContainsProperty(propName) == false)
                    {
                        continue;
                    }

                    var typeCode = Type.GetTypeCode(propInfo.PropertyType);
                    var elementNameOfProperty = helper.GetXmlElementName(propName);
                    // GetAttribute with a qualified name such as "d2p1:ReadOnly" returns null when
                    // the element lacks that attribute.
                    var attributeValue = xmlReader.GetAttribute(elementNameOfProperty);
                    // ChangeType applies the current culture. A null value stays null for string
                    // properties but throws InvalidCastException for value types, and a text like
                    // "1" for a bool throws FormatException.
                    var convertedValue = Convert.ChangeType(attributeValue, typeCode);
                    propInfo.SetValue(dto, convertedValue, null);
                }

                list.Add(dto);
            }

            return list;
        }
    }
}
