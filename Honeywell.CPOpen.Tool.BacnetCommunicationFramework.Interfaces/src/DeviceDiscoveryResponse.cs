/*
 * Reports one discovered device, by its instance number, to a discovery callback.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public class DeviceDiscoveryResponse
    {
        public uint InstanceId { get; set; }
    }
}
