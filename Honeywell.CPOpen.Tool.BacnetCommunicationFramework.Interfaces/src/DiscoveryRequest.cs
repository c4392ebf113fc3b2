/*
 * Describes which devices a discovery targets, through an all-devices flag, an instance range, a
 * group flag and an explicit list of instance numbers.
 */
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public class DiscoveryRequest
    {
        public bool DiscoverAllDevices { get; set; }

        public uint FromInstance { get; set; }

        public uint ToInstance { get; set; }

        public bool DiscoverGroup { get; set; }

        public IList<uint> DeviceList { get; set; }
    }
}
