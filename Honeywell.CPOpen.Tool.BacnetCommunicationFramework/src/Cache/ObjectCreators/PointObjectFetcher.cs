/*
 * Finds or creates the BACnet point object (analog, binary or multi-state input, output and value)
 * with a given instance id on a device, and fills in a new object's properties from a per-type XML
 * file. The constructor builds a table that pairs each of the nine supported object types with a
 * lookup function and a create function. GetChild runs the lookup against the device's matching
 * point list and falls back to CreateChild when nothing is found. A create function builds the
 * object, appends it to the device list, then passes the device model name and the type's XML file
 * name to the injected details filler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Cache.ObjectCreators
{
    internal class PointObjectFetcher : IBacnetObjectFetcher
    {
        /// <summary>
        /// Injected collaborator that reads property and supported-service details from XML into
        /// each newly created object.
        /// </summary>
        private readonly IBacnetObjectDetailsFiller _bacnetObjectDetailsFiller;

        /// <summary>
        /// Maps each point type to the XML file its details are read from; GetXmlName reads it.
        /// </summary>
        private IDictionary<BacnetObjectType, string> _objectTypeToFileName;
        /// <summary>
        /// Dispatch table keyed by object type; each entry holds the lookup and create delegates
        /// for that type's point list on the device.
        /// </summary>
        private readonly Dictionary<BacnetObjectType, ObjectTypeToActionMap> _objectTypeToChildActionMap;

        public PointObjectFetcher(IBacnetObjectDetailsFiller bacnetObjectDetailsFiller)
        {
            _bacnetObjectDetailsFiller = bacnetObjectDetailsFiller;
            // Builds the file-name map; it has no dependency on the dispatch table, so the two can
            // be built in either order.
            FillObjectTypeToFileNameMap();
            _objectTypeToChildActionMap = new Dictionary<BacnetObjectType, ObjectTypeToActionMap>();
            // Registers each type once; Dictionary.Add throws on a repeated key, so registering
            // the same type twice would fail construction.
            FillMap(BacnetObjectType.AnalogOutput, RetrieveAoPointObject, CreateAoPointObject);
            FillMap(BacnetObjectType.AnalogInput, RetrieveAiPointObject, CreateAiPointObject);
            FillMap(BacnetObjectType.AnalogValue, RetrieveAvPointObject, CreateAvPointObject);
            FillMap(BacnetObjectType.BinaryInput, RetrieveBiPointObject, CreateBiPointObject);
            FillMap(BacnetObjectType.BinaryOutput, RetrieveBoPointObject, CreateBoPointObject);
            FillMap(BacnetObjectType.BinaryValue, RetrieveBvPointObject, CreateBvPointObject);
            FillMap(BacnetObjectType.MultiStateInput, RetrieveMiPointObject, CreateMiPointObject);
            FillMap(BacnetObjectType.MultiStateOutput, RetrieveMoPointObject, CreateMoPointObject);
            FillMap(BacnetObjectType.MultiStateValue, RetrieveMvPointObject, CreateMvPointObject);
        }

        /// <summary>
        /// Callers should check this first, because GetChild and CreateChild index the table
        /// directly and an unregistered type raises KeyNotFoundException.
        /// </summary>
        public bool DoesSupport(BacnetObjectType bacnetObjectType)
        {
            return _objectTypeToChildActionMap.ContainsKey(bacnetObjectType);
        }

        /// <summary>
        /// Looks up the existing object first so that repeated calls with the same type and id
        /// return the same instance instead of adding a second copy to the device. For example, a
        /// second GetChild(device, BinaryInput, 3) finds the object added by the first call and
        /// returns it.
        /// </summary>
        public BacnetObject GetChild(BacnetDevice device, BacnetObjectType bacnetObjectType, uint childInstanceId)
        {
            var bacnetObject = _objectTypeToChildActionMap[bacnetObjectType].Retreiver(device, childInstanceId);
            if (bacnetObject != null)
            {
                return bacnetObject;
            }
            return CreateChild(device, bacnetObjectType, childInstanceId);
        }

        /// <summary>
        /// Always builds and appends a new object, even if one with this instance id is already in
        /// the device's list; use GetChild to reuse an existing one.
        /// </summary>
        public BacnetObject CreateChild(BacnetDevice device, BacnetObjectType bacnetObjectType, uint childInstanceId)
        {
            // The requested type is passed through to the creator, so the new object records it
            // and the details filler receives the file for that same type.
            return _objectTypeToChildActionMap[bacnetObjectType].Creator(device, childInstanceId, bacnetObjectType);
        }

        /// <summary>
        /// Pairs one object type with its delegates and adds the pair to the dispatch table.
        /// </summary>
        private void FillMap(BacnetObjectType bacnetObjectType,
            Func<BacnetDevice, uint, BacnetObject> retriver,
            Func<BacnetDevice, uint, BacnetObjectType, BacnetObject> creator)
        {
            var objectTypeToActionMap = CreateObjectTypeToActionMap(retriver, creator);
            _objectTypeToChildActionMap.Add(bacnetObjectType, objectTypeToActionMap);
        }

        private static ObjectTypeToActionMap CreateObjectTypeToActionMap(
            Func<BacnetDevice, uint, BacnetObject> retriever,
            Func<BacnetDevice, uint, BacnetObjectType, BacnetObject> creater)
        {
            return new ObjectTypeToActionMap
            {
                Retreiver = retriever,
                Creator = creater
            };
        }

        private void FillObjectTypeToFileNameMap()
        {
            _objectTypeToFileName = new Dictionary<BacnetObjectType, string>
            {
                {BacnetObjectType.AnalogOutput, "AOPointProperties.xml"},
                {BacnetObjectType.AnalogInput, "AIPointProperties.xml"},
                {BacnetObjectType.AnalogValue, "AVPointProperties.xml"},
                {BacnetObjectType.BinaryInput, "BIPointProperties.xml"},
                {BacnetObjectType.BinaryOutput, "BOPointProperties.xml"},
                {BacnetObjectType.BinaryValue, "BVPointProperties.xml"},
                {BacnetObjectType.MultiStateValue, "MVPointProperties.xml"},
                {BacnetObjectType.MultiStateInput, "MIPointProperties.xml"},
                {BacnetObjectType.MultiStateOutput, "MOPointProperties.xml"},
            };
        }

        /// <summary>
        /// Creation pattern shared by every Create method: set the instance id and type, append the
        /// object to the device's list for that type, then fill details.
        /// </summary>
        private BacnetObject CreateAoPointObject(BacnetDevice device, uint instanceId,
            BacnetObjectType bacnetObjectType)
        {
            var analogOutputObject = new BacnetAnalogOutputObject {InstanceId = instanceId, BacnetObjectType = bacnetObjectType};
            // The object goes into the device list before its details are filled, so later lookups
            // by instance id return this same instance.
            device.AoPointObjects.Add(analogOutputObject);
            FillBacnetObjectDetails(bacnetObjectType, device, analogOutputObject);
            return analogOutputObject;
        }

        private static BacnetObject RetrieveAoPointObject(BacnetDevice bacnetDevice, uint pointInstanceId)
        {
            // FirstOrDefault returns the first object with a matching id, or null when none
            // matches, and that null sends GetChild on to creation.
            return bacnetDevice.AoPointObjects.FirstOrDefault(x => x.InstanceId == pointInstanceId);
        }

        private BacnetObject CreateAiPointObject(BacnetDevice device, uint instanceId,
            BacnetObjectType bacnetObjectType)
        {
            var pBacnetAnalogInputObject = new BacnetAnalogInputObject{ InstanceId = instanceId, BacnetObjectType = bacnetObjectType };
            device.AiPointObjects.Add(pBacnetAnalogInputObject);
            FillBacnetObjectDetails(bacnetObjectType, device, pBacnetAnalogInputObject);
            return pBacnetAnalogInputObject;
        }

        private static BacnetObject RetrieveAiPointObject(BacnetDevice bacnetDevice, uint pointInstanceId)
        {
            return bacnetDevice.AiPointObjects.FirstOrDefault(x => x.InstanceId == pointInstanceId);
        }

        private BacnetObject CreateAvPointObject(BacnetDevice device, uint instanceId,
            BacnetObjectType bacnetObjectType)
        {
            var pBacnetAnalogValueObject = new BacnetAanalogValueObject { InstanceId = instanceId, BacnetObjectType = bacnetObjectType};
            device.AvPointObjects.Add(pBacnetAnalogValueObject);
            FillBacnetObjectDetails(bacnetObjectType, device, pBacnetAnalogValueObject);
            return pBacnetAnalogValueObject;
        }

        /// <summary>
        /// When the device has no analog value list yet, creates an empty one and reports no match.
        /// The following CreateAvPointObject call can then append to it. Example: GetChild(device,
        /// AnalogValue, 5) with a null list creates the list, gets null, creates object 5, adds it
        /// and fills it from AVPointProperties.xml.
        /// </summary>
        private static BacnetObject RetrieveAvPointObject(BacnetDevice bacnetDevice, uint pointInstanceId)
        {
            if (bacnetDevice.AvPointObjects == null)
            {
                bacnetDevice.AvPointObjects = new List<BacnetAanalogValueObject>();
                return null;
            }
            return bacnetDevice.AvPointObjects.FirstOrDefault(x => x.InstanceId == pointInstanceId );
        }

        private BacnetObject CreateBoPointObject(BacnetDevice device, uint instanceId,
            BacnetObjectType bacnetObjectType)
        {
            var pBacnetBinaryOutputObject = new BacnetBinaryOutputObject{ InstanceId = instanceId, BacnetObjectType = bacnetObjectType };
            device.BoPointObjects.Add(pBacnetBinaryOutputObject);
            FillBacnetObjectDetails(bacnetObjectType, device, pBacnetBinaryOutputObject);
            return pBacnetBinaryOutputObject;
        }

        /// <summary>
        /// Same pattern as the analog value lookup: a null binary output list is replaced by an
        /// empty list and null is returned, so creation can append to it.
        /// </summary>
        private static BacnetObject RetrieveBoPointObject(BacnetDevice bacnetDevice, uint pointInstanceId)
        {
            if (bacnetDevice.BoPointObjects == null)
            {
                bacnetDevice.BoPointObjects = new List<BacnetBinaryOutputObject>();
                return null;
            }
            return bacnetDevice.BoPointObjects.FirstOrDefault(x => x.InstanceId== pointInstanceId ); 
        }

        private BacnetObject CreateBiPointObject(BacnetDevice device, uint instanceId,
            BacnetObjectType bacnetObjectType)
        {
            var pBacnetBinaryInputObject = new BacnetBinaryInputObject{ InstanceId = instanceId, BacnetObjectType = bacnetObjectType };
            device.BiPointObjects.Add(pBacnetBinaryInputObject);
            FillBacnetObjectDetails(bacnetObjectType, device, pBacnetBinaryInputObject);
            return pBacnetBinaryInputObject;
        }

        /// <summary>
        /// Unlike the analog value and binary output lookups, this one reads the list directly and
        /// does not create it when it is null.
        /// </summary>
        private static BacnetObject RetrieveBiPointObject(BacnetDevice bacnetDevice, uint pointInstanceId)
        {
            return bacnetDevice.BiPointObjects.FirstOrDefault(x => x.InstanceId == pointInstanceId);
        }

        private BacnetObject CreateBvPointObject(BacnetDevice device, uint instanceId,
            BacnetObjectType bacnetObjectType)
        {
            var pBacnetBinaryValueObject = new BacnetBinaryValueObject { InstanceId = instanceId, BacnetObjectType = bacnetObjectType};
            device.BvPointObjects.Add(pBacnetBinaryValueObject);
            FillBacnetObjectDetails(bacnetObjectType, device, pBacnetBinaryValueObject);
            return pBacnetBinaryValueObject;
        }

        private static BacnetObject RetrieveBvPointObject(BacnetDevice bacnetDevice, uint pointInstanceId)
        {
            return bacnetDevice.BvPointObjects.FirstOrDefault(x => x.InstanceId == pointInstanceId);
        }

        private BacnetObject CreateMoPointObject(BacnetDevice device, uint instanceId,
            BacnetObjectType bacnetObjectType)
        {
            var pBacnetMultiStateOutputObject = new BacnetMultiStateOutputObject{ InstanceId = instanceId, BacnetObjectType = bacnetObjectType};
            device.MoPointObjects.Add(pBacnetMultiStateOutputObject);
            FillBacnetObjectDetails(bacnetObjectType, device, pBacnetMultiStateOutputObject);
            return pBacnetMultiStateOutputObject;
        }

        private static BacnetObject RetrieveMoPointObject(BacnetDevice bacnetDevice, uint pointInstanceId)
        {
            return bacnetDevice.MoPointObjects.FirstOrDefault(x => x.InstanceId == pointInstanceId);
        }

        private BacnetObject CreateMiPointObject(BacnetDevice device, uint instanceId,
            BacnetObjectType bacnetObjectType)
        {
            var pBacnetMultiStateInputObject = new BacnetMultiStateInputObject { InstanceId = instanceId, BacnetObjectType = bacnetObjectType};
            device.MiPointObjects.Add(pBacnetMultiStateInputObject);
            FillBacnetObjectDetails(bacnetObjectType, device, pBacnetMultiStateInputObject);
            return pBacnetMultiStateInputObject;
        }

        private static BacnetObject RetrieveMiPointObject(BacnetDevice bacnetDevice, uint pointInstanceId)
        {
            return bacnetDevice.MiPointObjects.FirstOrDefault(x => x.InstanceId == pointInstanceId);
        }

        private BacnetObject CreateMvPointObject(BacnetDevice device, uint instanceId,
            BacnetObjectType bacnetObjectType)
        {
            var pBacnetMultiStateValueObject = new BacnetMultiStateValueObject { InstanceId = instanceId, BacnetObjectType = bacnetObjectType };
            device.MvPointObjects.Add(pBacnetMultiStateValueObject);
            FillBacnetObjectDetails(bacnetObjectType, device, pBacnetMultiStateValueObject);
            return pBacnetMultiStateValueObject;
        }

        private static BacnetObject RetrieveMvPointObject(BacnetDevice bacnetDevice, uint pointInstanceId)
        {
            return bacnetDevice.MvPointObjects.FirstOrDefault(x => x.InstanceId == pointInstanceId);
        }

        /// <summary>
        /// Builds a new set of filler dependencies for each object: the type's XML file name plus
        /// new point-specific helpers for reading properties and supported services.
        /// </summary>
        private void FillBacnetObjectDetails(BacnetObjectType bacnetObjectType, BacnetDevice device, BacnetObject bacnetObject)
        {
            var detailsFillerDependencies = new DetailsFillerDependencies
            {
                FileName = GetXmlName(bacnetObjectType),
                HelperForBacnetProperty = new BacnetObjectDetailsFillers.PointXmlReadHelperForBacnetProperty(),
                HelperForSupportedServices = new BacnetObjectDetailsFillers.PointXmlReadHelperForSupportedServices()
            };
            // The device model name is passed with the file name, so the details read can depend
            // on both the device model and the object type.
            _bacnetObjectDetailsFiller.FillDetailsFromXml(device.ModelName, detailsFillerDependencies,
                bacnetObject);
        }

        /// <summary>
        /// Returns the file mapped to the type, or the analog value file for any type that has no
        /// entry.
        /// </summary>
        private string GetXmlName(BacnetObjectType bacnetObjectType)
        {
            // The file-name map lists the same nine types that the constructor registers, so a
            // type that reached a creator through the dispatch table finds its own file here.
            if (_objectTypeToFileName.ContainsKey(bacnetObjectType))
            {
                return _objectTypeToFileName[bacnetObjectType];
            }
            return "AVPointProperties.xml";
        }
    }
}
