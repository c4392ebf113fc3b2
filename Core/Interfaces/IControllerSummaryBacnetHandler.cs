using System;
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;

namespace Honeywell.CPOpen.Tool.ICS.Core.Interfaces
{
    /// <summary>
    /// The network screen's BACnet work besides discovery: the connection, the read mode of a
    /// controller and its device properties.
    /// </summary>
    public interface IControllerSummaryBacnetHandler
    {
        /// <summary>
        /// Restarts communication on the given local address, mask and UDP port; true when started.
        /// </summary>
        bool Reconnect(uint ipAddress, uint subnetMask, ushort port);

        /// <summary>
        /// Forgets the discovered devices of the communication layer.
        /// </summary>
        void ClearDevicesCache();

        /// <summary>
        /// Reads with ReadPropertyMultiple from a controller known to support it; otherwise asks the
        /// controller (protocol-services-supported) and sets the mode from its answer.
        /// </summary>
        void SetRpmFlag(uint deviceInstance, bool isKnownToSupportRpm);

        /// <summary>
        /// Reads properties of a discovered controller's device object; returns the request ids
        /// (none when the device was not discovered).
        /// </summary>
        List<int> ReadDeviceProperties(uint deviceInstance, IEnumerable<uint> propertyIds, Action<BacnetReadWriteRequestCallBackData> callback);
    }
}
