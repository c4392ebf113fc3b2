using System;
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.ICS.Core.Interfaces
{
    /// <summary>
    /// The point summary's BACnet work on a controller's points. Callbacks run one at a time, in the
    /// order the answers arrive, off the stack's thread; a property that failed or timed out carries
    /// its error class and code.
    /// </summary>
    public interface IPointSummaryBacnetHandler
    {
        /// <summary>
        /// Reads point properties; the non-volatile ones may come from the communication layer's cache.
        /// Returns the request ids (none when the device was not discovered).
        /// </summary>
        List<int> ReadPointProperties(uint deviceInstance, IEnumerable<BacnetProperty> properties, Action<BacnetReadWriteRequestCallBackData> callback);

        /// <summary>
        /// Reads point properties from the controller, none from the cache.
        /// </summary>
        List<int> RefreshPointProperties(uint deviceInstance, IEnumerable<BacnetProperty> properties, Action<BacnetReadWriteRequestCallBackData> callback);

        /// <summary>
        /// Reads the priority array of each point (object type and instance), from which its mode
        /// (manual or auto) follows.
        /// </summary>
        List<int> ReadMode(uint deviceInstance, IEnumerable<BacnetObject> points, Action<BacnetReadWriteRequestCallBackData> callback);

        /// <summary>
        /// Relinquishes the tool's command of each point: writes Null to its present value. False
        /// when the device was not discovered.
        /// </summary>
        bool RelinquishControl(uint deviceInstance, IEnumerable<BacnetObject> points, Action<BacnetReadWriteRequestCallBackData> callback);
    }
}
