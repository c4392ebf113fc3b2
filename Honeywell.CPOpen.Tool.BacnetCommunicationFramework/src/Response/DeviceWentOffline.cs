/*
 * Holds one device instance id; the type only carries data and has no behaviour.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Response
{
    internal class DeviceWentOffline
    {
        public uint DeviceInstanceId { get; set; }
    }
}
