/*
 * Describes one read or write request for a device, with the properties to read or write and a
 * callback for the results. The constructor starts both property lists empty.
 */
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public class BacnetReadWriteRequest
    {
        public BacnetReadWriteRequest()
        {
            this.RequestedPropertiesToRead = new List<BacnetProperty>();
            this.RequestedPropertiesToWrite = new List<BacnetProperty>();
            // The flag defaults to true, so a caller that wants it off must set it to false; an
            // object initializer can do this because it runs after the constructor.
            this.GetAllPropertiesFromController = true;
        }

        public BacnetDevice DeviceToSendRequest { get; set; }

        public IEnumerable<BacnetProperty> RequestedPropertiesToRead { get; set; }

        public System.Action<BacnetReadWriteRequestCallBackData> Callback { get; set; }

        public bool GetAllPropertiesFromController { get; set; }

        public IEnumerable<BacnetProperty> RequestedPropertiesToWrite { get; set; }
    }
}
