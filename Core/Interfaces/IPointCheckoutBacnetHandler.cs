using System;
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.ICS.Core.Interfaces
{
    /// <summary>
    /// Point checkout's BACnet work: reading a point's properties from the controller and writing them.
    /// </summary>
    public interface IPointCheckoutBacnetHandler
    {
        /// <summary>
        /// Reads point properties from the controller; returns the request ids (none when the device
        /// was not discovered).
        /// </summary>
        List<int> ReadPointProperties(uint deviceInstance, IEnumerable<BacnetProperty> properties, Action<BacnetReadWriteRequestCallBackData> callback);

        /// <summary>
        /// Writes each property's Value to the controller; the callback gets each property with the
        /// error class and code of its write (0 and 0 when written). False when the device was not
        /// discovered.
        /// </summary>
        bool WritePointProperties(uint deviceInstance, IEnumerable<BacnetProperty> properties, Action<BacnetReadWriteRequestCallBackData> callback);
    }
}
