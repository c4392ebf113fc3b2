using System;
using System.Collections.Generic;
using Honeywell.CPOpen.Interfaces.Common;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Cache
{
    /// <summary>
    /// Builds device objects and fills their properties, then announces the result through
    /// OnDetailsInitialized.
    /// </summary>
    public interface IDeviceObjectPropertiesInitializer
    {
        /// <summary>
        /// Creates method to create a bacnetdevice
        /// </summary>
        /// <param name="deviceInstanceId"></param>
        /// <returns></returns>
        BacnetDevice Create(uint deviceInstanceId);
        /// <summary>
        /// This method is used to initialize the bacnet device
        /// </summary>
        /// <param name="bacnetDevice"></param>
        /// <param name="bacnetProperties"></param>
        void Initialize(BacnetDevice bacnetDevice, IEnumerable<BacnetProperty> bacnetProperties);

        /// <summary>
        /// This event is raised when the device is initialized.
        /// </summary>
        event EventHandler<EventArgs<NonVolatileDetailsUpdater>> OnDetailsInitialized;
    }
}
