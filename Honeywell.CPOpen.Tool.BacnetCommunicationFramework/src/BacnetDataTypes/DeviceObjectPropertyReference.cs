/*
 * Names a device property by object id, property id, array index and device id, all as plain
 * settable values.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes
{
    internal class DeviceObjectPropertyReference
    {
        public ulong ObjectId { get; set; }
        public ulong PropertyId { get; set; }
        public int ArrayIndex { get; set; }
        public int DeviceId { get; set; }
    }
}
