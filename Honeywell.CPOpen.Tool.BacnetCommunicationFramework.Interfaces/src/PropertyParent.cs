/*
 * Identifies a property's parent object by type and instance.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public class PropertyParent
    {
        public BacnetObjectType BacnetObjectType { get; set; }
        public uint InstanceId { get; set; }
    }
}
