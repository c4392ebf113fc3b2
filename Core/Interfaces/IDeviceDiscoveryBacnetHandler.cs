using System;
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;

namespace Honeywell.CPOpen.Tool.ICS.Core.Interfaces
{
    /// <summary>
    /// Finds the controllers on the BACnet network (Who-Is / I-Am).
    /// </summary>
    public interface IDeviceDiscoveryBacnetHandler
    {
        /// <summary>
        /// Raised for each I-Am, one at a time, off the stack's thread; the device is then known to
        /// the other handlers.
        /// </summary>
        event EventHandler<DeviceDiscoveryResponse> IamReceived;

        /// <summary>
        /// Sends a Who-Is to every device.
        /// </summary>
        void DiscoverAll();

        /// <summary>
        /// Sends a Who-Is to one device.
        /// </summary>
        void Discover(uint deviceInstance);

        /// <summary>
        /// Sends a Who-Is to the devices of an instance range.
        /// </summary>
        void DiscoverRange(uint fromInstance, uint toInstance);

        /// <summary>
        /// The instances that answered since the last <see cref="ClearDiscoveredDevices"/>.
        /// </summary>
        List<uint> GetDiscoveredDevices();

        /// <summary>
        /// Forgets the devices discovered so far (the communication layer's cache stays).
        /// </summary>
        void ClearDiscoveredDevices();
    }
}
