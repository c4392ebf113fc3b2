/*
 * Reports whether a device, identified by instance id, is online.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public class DeviceStatus
    {
        public uint DeviceInstanceId { get; set; }
        public bool IsOnline { get; set; }
    }
}
