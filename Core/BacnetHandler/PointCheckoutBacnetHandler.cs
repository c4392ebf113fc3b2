using System;
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;

namespace Honeywell.CpOpen.Tool.ICS.Core.BacnetHandler
{
    /// <summary>
    /// Reads and writes the properties of the point being checked out.
    /// </summary>
    public class PointCheckoutBacnetHandler : BacnetHandlerBase, IPointCheckoutBacnetHandler
    {
        /// <summary>
        /// Takes the sender the reads and writes go through.
        /// </summary>
        public PointCheckoutBacnetHandler(IAsynchronousBacnetRequestSender requestSender)
            : base(requestSender)
        {
        }

        /// <summary>
        /// Reads point properties from the controller.
        /// </summary>
        public List<int> ReadPointProperties(uint deviceInstance, IEnumerable<BacnetProperty> properties, Action<BacnetReadWriteRequestCallBackData> callback)
        {
            return Read(deviceInstance, properties, true, callback);
        }

        /// <summary>
        /// Writes each property's Value to the controller.
        /// </summary>
        public bool WritePointProperties(uint deviceInstance, IEnumerable<BacnetProperty> properties, Action<BacnetReadWriteRequestCallBackData> callback)
        {
            return Write(deviceInstance, properties, callback);
        }
    }
}
