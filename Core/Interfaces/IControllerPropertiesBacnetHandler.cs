using System;
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;

namespace Honeywell.CPOpen.Tool.ICS.Core.Interfaces
{
    /// <summary>
    /// Reads a controller's properties live.
    /// </summary>
    public interface IControllerPropertiesBacnetHandler
    {
        /// <summary>
        /// Reads properties of a discovered controller's device object; returns the request ids
        /// (none when the device was not discovered).
        /// </summary>
        List<int> ReadDeviceProperties(uint deviceInstance, IEnumerable<uint> propertyIds, Action<BacnetReadWriteRequestCallBackData> callback);
    }
}
