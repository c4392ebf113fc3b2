/*
 * Declares a cache of devices looked up by instance number, holding their objects, property
 * values, read-property-multiple support and byte order. GetFilledObjectsFromCache takes the
 * properties requested for a device and answers them from the cached data. Clear, ClearDeviceCache
 * and RemoveDeviceFromCache empty the cache or remove a single device.
 */
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public interface INonVolatilePropertiesCache
    {
        void AddDevice(uint instanceId);

        BacnetDevice GetDevice(uint instanceId);

        /// <summary>
        /// Unlike the other members, this one takes the device and schedule instances as int.
        /// </summary>
        void AddScheduleChild(int deviceInstanceId, int scheduleInstanceId, BacnetObjectType bacnetObjectType, BacnetObject child);
        
        IEnumerable<BacnetProperty> GetFilledObjectsFromCache(uint deviceInstanceId, IEnumerable<BacnetProperty> bacnetProperty);

        void AddPropertiesToCache(IEnumerable<BacnetProperty> bacnetProperties, BacnetDevice bacnetDevice);

        void ClearDeviceCache();

        bool RemoveDeviceFromCache(uint instanceId);

        void AddObjectsToDevice(IEnumerable<uint> objectIdList, BacnetDevice device, string modelName);

        void Clear();

        /// <summary>
        /// This overload takes no flag, while the next one sets support to the value given.
        /// </summary>
        void SetDeviceSupportsRpm(uint deviceInstance);
        
        void SetDeviceSupportsRpm(uint deviceInstance, bool isSupported);

        void SetEndianness(uint deviceInstance, Endian endianType);

        Endian GetEndianness(uint deviceInstance);

        void SetReadPropertyMultipleFlag(uint deviceInstance, bool isRpmSupported);
    }
}
