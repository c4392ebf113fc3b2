/*
 * Carries the results of one read or write request to its callback: the request id, the properties
 * involved and the device.
 */
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public class BacnetReadWriteRequestCallBackData
    {
        public int RequestId { get; set; }

        public IEnumerable<BacnetProperty> BacnetProperties { get; set; }

        public BacnetDevice BacnetDevice { get; set; }
    }
}
