/*
 * Holds a device's display name together with its unique device identifier.
 */
namespace Honeywell.CPOpen.Tool.ICS.Presentation.Common
{
    public class DeviceInformation
    {
        public string DeviceName { get; set; }
        public string UniqueDeviceId { get; set; }
    }
}
