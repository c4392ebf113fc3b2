using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.Exceptions;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Utils;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Cache
{
    /// <summary>
    ///     This class supports caching of non volatile properties.
    /// </summary>
    public class NonVolatilePropertiesCache : INonVolatilePropertiesCache
    {
        #region Fields
        /// <summary>
        ///     LockObject for synchronization.
        /// </summary>
        private static readonly object LockForDeviceList = new object();

        /// <summary>
        ///     Coordinator that fetches and creates device child objects.
        /// </summary>
        private readonly IDeviceChildDetailsFillerCoordinator _deviceChildDetailsFillerCoordinator;

        /// <summary>
        /// Builds new devices, fills device-object properties, and raises OnDetailsInitialized,
        /// which this cache handles to copy the read-property-multiple flag.
        /// </summary>
        private readonly IDeviceObjectPropertiesInitializer _deviceObjectPropertiesInitializer;

        /// <summary>
        ///     Non Volatile Data cache container.
        /// </summary>
        private ConcurrentBag<BacnetDevice> _deviceCache;
        #endregion Fields

        #region Constructors
        /// <summary>
        ///     Initializes a new instance of the <see cref="NonVolatilePropertiesCache" /> class.
        /// </summary>
        public NonVolatilePropertiesCache(IDeviceChildDetailsFillerCoordinator deviceChildDetailsFillerCoordinator, IDeviceObjectPropertiesInitializer deviceObjectPropertiesInitializer)
        {
            _deviceChildDetailsFillerCoordinator = deviceChildDetailsFillerCoordinator;
            _deviceObjectPropertiesInitializer = deviceObjectPropertiesInitializer;
            _deviceCache = new ConcurrentBag<BacnetDevice>();

            // Subscribed here and never detached, so the initializer keeps this cache alive for as
            // long as it lives.
            _deviceObjectPropertiesInitializer.OnDetailsInitialized+=OnDetailsInitialized;
        }

        private void OnDetailsInitialized(object sender, CPOpen.Interfaces.Common.EventArgs<NonVolatileDetailsUpdater> args)
        {
            // Devices not in the cache are ignored, so details for a device removed or never added
            // change nothing.
            var device = GetDeviceFromCachedList(args.Value.DeviceInstance);
            if (device != null)
            {
                device.IsReadPropertyMultipleSupported=args.Value.IsReadPropertyMultipleSupported;
            }
        }
        #endregion Constructors

        #region Public Methods
        /// <summary>
        ///     Returns the device instances from cache.
        /// </summary>
        /// <param name="instanceId">The instance id.</param>
        /// <returns>Returns device instance if available in cache else null.</returns>
        public BacnetDevice GetDevice(uint instanceId)
        {
            // The lock is static, so every instance of this cache shares it; only GetDevice and
            // RemoveDeviceFromCache take it, the other members read the bag without it.
            lock (LockForDeviceList)
            {
                var devices = _deviceCache.FirstOrDefault(x => x.InstanceId == instanceId);

                if (devices == null)
                {
                    return null;
                }

                // Returns a copy so callers can change it without touching the cached device;
                // child objects and properties are not copied.
                var returnDevice = new BacnetDevice
                {
                    InstanceId = devices.InstanceId,
                    IsReadPropertyMultipleSupported = devices.IsReadPropertyMultipleSupported,
                    EndianType = devices.EndianType,
                    ModelName = devices.ModelName,
                    ObjectName = devices.ObjectName,
                    MessageSegmentation = devices.MessageSegmentation
                };

                return returnDevice;
            }
        }

        /// <summary>
        ///     Sets the device supports read property multiple.
        /// </summary>
        /// <param name="deviceInstance">The device instance id.</param>
        public void SetDeviceSupportsRpm(uint deviceInstance)
        {
            var device = _deviceCache.FirstOrDefault(x => x.InstanceId == deviceInstance);
            if (device == null)
            {
                return;
            }

            device.IsReadPropertyMultipleSupported = true;
        }

        /// <summary>
        /// Unlike the overload above, this one can also clear the flag.
        /// </summary>
        public void SetDeviceSupportsRpm(uint deviceInstance, bool isSupported)
        {
            var device = _deviceCache.FirstOrDefault(x => x.InstanceId == deviceInstance);
            if (device == null)
            {
                return;
            }

            device.IsReadPropertyMultipleSupported = isSupported;
        }

        /// <summary>
        ///     Sets the device endianness.
        /// </summary>
        /// <param name="deviceInstance">The device instance id.</param>
        /// <param name="endianType">The endian type.</param>
        public void SetEndianness(uint deviceInstance, Endian endianType)
        {
            var device = _deviceCache.FirstOrDefault(x => x.InstanceId == deviceInstance);
            if (device == null)
            {
                return;
            }

            device.EndianType = endianType;
        }

        /// <summary>
        /// An unknown device yields default(Endian), the enum's zero value, which cannot be told
        /// apart from a cached device that holds that value.
        /// </summary>
        public Endian GetEndianness(uint deviceInstance)
        {
            var device = _deviceCache.FirstOrDefault(x => x.InstanceId == deviceInstance);

            if (device == null)
            {
                return default(Endian);
            }

            return device.EndianType;
        }

        /// <summary>
        ///     The API shall be used to set the IsReadPropertyMultipleSupported flag of a BacnetDevice object.
        /// </summary>
        /// <param name="deviceInstance">Device instance identifier.</param>
        /// <param name="isRpmSupported">IsReadPropertyMultipleSupported flag value(true or false).</param>
        public void SetReadPropertyMultipleFlag(uint deviceInstance, bool isRpmSupported)
        {
            var device = _deviceCache.FirstOrDefault(x => x.InstanceId == deviceInstance);
            if (device != null)
            {
                device.IsReadPropertyMultipleSupported = isRpmSupported;
            }
        }

        /// <summary>
        ///     BacnetDevice holds no schedule children, so there is nothing to add the child to.
        /// </summary>
        public void AddScheduleChild(int deviceInstanceId, int scheduleInstanceId, BacnetObjectType bacnetObjectType, BacnetObject child)
        {
        }

        /// <summary>
        ///     The API shall be used to add BacnetDevice with instance id.
        /// </summary>
        /// <param name="deviceInstanceId">Device instance identifier.</param>
        public void AddDevice(uint deviceInstanceId)
        {
            // The check and the later Add are separate steps, so two threads adding the same id at
            // once can both pass and leave two entries; lookups then return whichever one the bag
            // yields first.
            if (_deviceCache.Any(x => x.InstanceId == deviceInstanceId))
            {
                return;
            }

            var device = CreateDevice(deviceInstanceId);

            // Adding new device.
            _deviceCache.Add(device);
        }
        #endregion Public Methods

        #region Private Methods
        /// <summary>
        ///     Creates the device.
        /// </summary>
        /// <param name="deviceInstanceId">The device instance id.</param>
        /// <returns>Returns device object.</returns>
        private BacnetDevice CreateDevice(uint deviceInstanceId)
        {
            // The initializer builds the device; this cache only stores it.
            var device = _deviceObjectPropertiesInitializer.Create(deviceInstanceId);

            return device;
        }

        private BacnetDevice GetDeviceFromCachedList(uint instanceId)
        {
            var bacnetDevice = _deviceCache.FirstOrDefault(x => x.InstanceId == instanceId);

            if (bacnetDevice == null)
            {
                return null;
            }

            return bacnetDevice;
        }
        #endregion Private Methods

        /// <summary>
        /// This method finds Filled Properties From the Cache.
        /// </summary>
        /// <param name="deviceInstanceId">Device Instance ID</param>
        /// <param name="bacnetProperty">bacnet Property List</param>
        /// <returns>Filled Properties</returns>
        public IEnumerable<BacnetProperty> GetFilledObjectsFromCache(uint deviceInstanceId, IEnumerable<BacnetProperty> bacnetProperty)
        {
            var bacnetDevice = GetDeviceFromCachedList(deviceInstanceId);

            if (bacnetDevice == null)
            {
                // A device missing from the cache is reported as offline, not as an empty result.
                throw new BacnetCommunicationFrameworkException("Device is offline");
            }

            var filledProperties = new List<BacnetProperty>();
            foreach (var tempProperty in bacnetProperty)
            {
                // Properties whose parent object is not a child of the device, or that have no
                // filled cached value, are left out, so the result can be shorter than the
                // request.
                var child = _deviceChildDetailsFillerCoordinator.GetChild(bacnetDevice, tempProperty.ParentBacnetObjectType, tempProperty.ParentObjectInstanceId);

                if (child != null)
                {
                    var cachedProperty = GetCachedProperty(child, tempProperty);

                    if (cachedProperty != null)
                    {
                        filledProperties.Add(cachedProperty);
                    }
                }
            }

            return filledProperties;
        }

        private static BacnetProperty GetCachedProperty(BacnetObject child, BacnetProperty tempProperty)
        {
            // Only properties already marked filled count as cached.
            return child.BacnetProperties.FirstOrDefault(x => x.PropertyId == tempProperty.PropertyId && x.IsFilled);
        }

        /// <summary>
        ///     Add Nonvolatile data to cache for device object
        /// </summary>
        /// <param name="bacnetProperties">Non Volatile Data</param>
        /// <param name="bacnetDevice"></param>
        public void AddPropertiesToCache(IEnumerable<BacnetProperty> bacnetProperties, BacnetDevice bacnetDevice)
        {
            // Only the instance id of the argument is used to check membership; the cached
            // device, not the argument, is passed on to the initializer.
            var device = GetDeviceFromCachedList(bacnetDevice.InstanceId);

            if (device == null)
            {
                return;
            }

            foreach (var nonVolatileData in bacnetProperties)
            {
                // The initializer receives the whole list once per device-type property, so a list
                // with two such entries initializes the device twice.
                if (nonVolatileData.ParentBacnetObjectType == BacnetObjectType.Device)
                {
                    _deviceObjectPropertiesInitializer.Initialize(device, bacnetProperties);
                }
            }
        }

        public void ClearDeviceCache()
        {
            // Replaces the bag instead of emptying it, so a caller still enumerating the old bag
            // is unaffected.
            _deviceCache = new ConcurrentBag<BacnetDevice>();
        }

        public bool RemoveDeviceFromCache(uint instanceId)
        {
            lock (LockForDeviceList)
            {
                // ConcurrentBag has no remove-by-value, so the bag is rebuilt from every device
                // except the matching ones; all duplicates of the id go at once.
                var remaining = _deviceCache.Where(x => x.InstanceId != instanceId).ToList();
                // True only when at least one device was dropped.
                var isRemoved = remaining.Count != _deviceCache.Count;
                _deviceCache = new ConcurrentBag<BacnetDevice>(remaining);

                return isRemoved;
            }
        }

        public void AddObjectsToDevice(IEnumerable<uint> objectIdList, BacnetDevice device, string modelName)
        {
            var devices = GetDeviceFromCachedList(device.InstanceId);

            if (devices == null)
            {
                return;
            }

            foreach (var objId in objectIdList)
            {
                // Each object id packs an object type and an instance number; both are pulled out
                // before the child is created.
                var objectType = (BacnetObjectType)BitOperationsHelper.GetObjectType(objId);
                var instanceId = BitOperationsHelper.GetInstanceId(objId);
                _deviceChildDetailsFillerCoordinator.CreateChild(devices, objectType, instanceId);
            }
        }

        public void Clear()
        {
            BacnetDevice temp;
            // Empties the existing bag in place, unlike ClearDeviceCache, which swaps in a new
            // one.
            while (_deviceCache.TryTake(out temp))
            {
            }
        }
    }
}
