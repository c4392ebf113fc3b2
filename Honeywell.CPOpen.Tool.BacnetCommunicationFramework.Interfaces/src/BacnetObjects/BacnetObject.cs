/*
 * Holds the fields shared by every BACnet object here: identity, type, name, and the properties
 * and supported services read for it. The constructor sets both collections to empty lists so they
 * can be enumerated at once. They are exposed as IEnumerable, so callers add entries by replacing
 * the collection.
 */
using System.Collections.Generic;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects
{
    public class BacnetObject
    {
        public BacnetObject()
        {
            this.BacnetProperties = new List<BacnetProperty>();
            this.ServicesSupported = new List<SupportedServiceInfo>();
        }

        

        public bool IsPropertiesInitialized { get; set; }

        public uint ObjectId { get; set; }

        public BacnetObjectType BacnetObjectType { get; set; }

        public uint InstanceId { get; set; }

        public string ObjectName { get; set; }

        public IEnumerable<BacnetProperty> BacnetProperties { get; set; }
        
        public IEnumerable<SupportedServiceInfo> ServicesSupported { get; set; }
    }
}
