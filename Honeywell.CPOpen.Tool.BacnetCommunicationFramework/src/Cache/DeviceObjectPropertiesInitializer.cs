/*
 * Builds BacnetDevice objects and fills them from a list of read properties. The constructor sets
 * up a map from property type to handler. Initialize walks the properties and runs the handler for
 * each one whose id is in the map, skipping all others. Model and object names are copied onto the
 * device. The protocol-services value is not stored; instead one flag position is checked and, if
 * it is set, reported to subscribers of OnDetailsInitialized as a NonVolatileDetailsUpdater.
 */
using System;
using System.Collections.Generic;
using Honeywell.CPOpen.Interfaces.Common;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using BacnetPropertyType = Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetPropertyType;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Cache
{
    public class DeviceObjectPropertiesInitializer : IDeviceObjectPropertiesInitializer
    {
        /// <summary>
        /// Holds three entries: ModelName, ObjectName and ProtocolServicesSupported. Adding a
        /// property handler means adding an entry here in FillProps.
        /// </summary>
        private Dictionary<BacnetPropertyType, Action<BacnetProperty, BacnetDevice>> _propertyToMethodMap;

        public DeviceObjectPropertiesInitializer()
        {
            FillProps();
        }

        /// <summary>
        /// Sets only InstanceId; the names are filled later by Initialize.
        /// </summary>
        public BacnetDevice Create(uint deviceInstanceId)
        {
            var device = new BacnetDevice { InstanceId = deviceInstanceId };
            return device;
        }

        public void Initialize(BacnetDevice bacnetDevice, IEnumerable<BacnetProperty> bacnetProperties)
        {
            foreach (var propertyData in bacnetProperties)
            {
                // PropertyId is cast through int to the enum, so an id with no handler is simply
                // not found in the map and is ignored.
                var propertyType = (BacnetPropertyType)(int)propertyData.PropertyId;
                if (_propertyToMethodMap.ContainsKey(propertyType))
                {
                    _propertyToMethodMap[propertyType].Invoke(propertyData, bacnetDevice);
                }
            }
        }

        public event EventHandler<EventArgs<NonVolatileDetailsUpdater>> OnDetailsInitialized;

        public void InvokeOnUpdateDetails(EventArgs<NonVolatileDetailsUpdater> e)
        {
            // Copying the delegate to a local first means that a handler removed between the null
            // check and the call cannot cause a null invocation.
            var eventHandler = OnDetailsInitialized;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
        }

        private void FillProps()
        {
            _propertyToMethodMap = new Dictionary<BacnetPropertyType, Action<BacnetProperty, BacnetDevice>>
            {
                { BacnetPropertyType.ModelName, HandleModelName },
                { BacnetPropertyType.ObjectName, HandleObjectName },
                { BacnetPropertyType.ProtocolServicesSupported, HandleProtocolServices }
            };
        }

        private void HandleProtocolServices(BacnetProperty protocolServicesproperty, BacnetDevice bacnetDevice)
        {
            if (protocolServicesproperty.Value == null)
            {
                return;
            }

            var arrayOfChar = protocolServicesproperty.Value.ToCharArray();
            // Value is read as a string of '0' and '1' characters, and index 14 is the flag that
            // sets IsReadPropertyMultipleSupported. The length must be more than 15, so a
            // 40-character value with '1' at index 14 raises the event, while a 15-character value
            // never does.
            if (arrayOfChar.Length > 15 && arrayOfChar[14] == '1')
            {
                var details = new NonVolatileDetailsUpdater { DeviceInstance = bacnetDevice.InstanceId, IsReadPropertyMultipleSupported = true };
                InvokeOnUpdateDetails(new EventArgs<NonVolatileDetailsUpdater> { Value = details });
            }
        }

        private static void HandleObjectName(BacnetProperty nameProperty, BacnetDevice bacnetDevice)
        {
            bacnetDevice.ObjectName = nameProperty.Value;
        }

        private static void HandleModelName(BacnetProperty modelNameproperty, BacnetDevice bacnetDevice)
        {
            bacnetDevice.ModelName = modelNameproperty.Value;
        }
    }

    /// <summary>
    /// Carries a device instance id and whether that device accepts read-property-multiple. In this
    /// code only HandleProtocolServices creates it, and always with the flag set to true.
    /// </summary>
    public class NonVolatileDetailsUpdater
    {
        public bool IsReadPropertyMultipleSupported { get; set; }

        public uint DeviceInstance { get; set; }
    }
}
